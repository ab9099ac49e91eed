// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// Clients. The host's LocalClient talks to the server in the same process; a client that tries
// to connect to another address loses the connection (there are no remote peers here).
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
	public class NetworkClient
	{
		static List<NetworkClient> s_Clients = new List<NetworkClient>();
		static bool s_IsActive;

		internal Dictionary<short, NetworkMessageDelegate> m_Handlers = new Dictionary<short, NetworkMessageDelegate>();
		internal NetworkConnection m_Connection;
		protected int m_ClientId = -1;
		string m_ServerIp = "";
		int m_ServerPort;
		bool m_PendingConnectFailure;


		public static bool active { get { return s_IsActive; } }

		public NetworkClient()
		{
			s_Clients.Add(this);
		}

		public NetworkConnection connection { get { return m_Connection; } }

		public virtual bool isConnected { get { return m_Connection != null && m_Connection.isConnected; } }

		internal static void SetActive(bool state)
		{
			s_IsActive = state;
		}

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			m_Handlers[msgType] = handler;
		}

		internal void RegisterHandlerSafe(short msgType, NetworkMessageDelegate handler)
		{
			if (!m_Handlers.ContainsKey(msgType))
			{
				m_Handlers[msgType] = handler;
			}
		}

		// No remote server can be reached: the attempt ends as a lost connection on the next
		// network update (Disconnect handler, then NetworkManager.OnClientDisconnect).
		public void Connect(string serverIp, int serverPort)
		{
			m_ServerIp = serverIp;
			m_ServerPort = serverPort;
			ConnectUnreachable();
		}

		public void Connect(MatchInfo matchInfo)
		{
			m_ServerIp = matchInfo == null ? "" : matchInfo.address;
			m_ServerPort = matchInfo == null ? 0 : matchInfo.port;
			ConnectUnreachable();
		}

		void ConnectUnreachable()
		{
			ClientScene.RegisterSystemHandlers(this, false);
			m_Connection = new NetworkConnection();
			m_Connection.Initialize(m_ServerIp, 0, 1);
			m_Connection.m_Connected = false;
			m_Connection.SetHandlers(m_Handlers);
			m_ClientId = s_Clients.IndexOf(this);
			SetActive(true);
			m_PendingConnectFailure = true;
			NetworkUpdater.Ensure();
		}

		internal virtual void Update()
		{
			if (m_PendingConnectFailure)
			{
				m_PendingConnectFailure = false;
				Debug.LogError("Client could not connect to " + m_ServerIp + ":" + m_ServerPort + " (no route to the host)");
				NetworkConnection conn = m_Connection;
				if (conn != null)
				{
					conn.m_Connected = false;
					conn.InvokeHandlerNoData(MsgType.Disconnect);
				}
			}
		}

		public virtual void Disconnect()
		{
			m_PendingConnectFailure = false;
			if (m_Connection != null)
			{
				m_Connection.Disconnect();
				m_Connection = null;
			}
		}

		public void Shutdown()
		{
			Disconnect();
			s_Clients.Remove(this);
			if (s_Clients.Count == 0)
			{
				SetActive(false);
			}
		}

		public static void ShutdownAll()
		{
			while (s_Clients.Count != 0)
			{
				s_Clients[0].Shutdown();
			}
			s_Clients = new List<NetworkClient>();
			s_IsActive = false;
			ClientScene.Shutdown();
		}

		// Round-trip time in milliseconds; the local link has none.
		public int GetRTT()
		{
			return 0;
		}

		internal static void UpdateClients()
		{
			foreach (NetworkClient client in new List<NetworkClient>(s_Clients))
			{
				client.Update();
			}
		}
	}

	// The host's client: messages from the server wait in a queue and are handled on the next
	// network update, as in the engine.
	internal sealed class LocalClient : NetworkClient
	{
		struct InternalMsg
		{
			public byte[] buffer;
			public int numBytes;
			public int channelId;
		}

		List<InternalMsg> m_InternalMsgs = new List<InternalMsg>();
		bool m_Connected;

		public override bool isConnected { get { return m_Connected; } }

		internal void InternalConnectLocalServer()
		{
			m_Connection = new ULocalConnectionToServer();
			m_Connection.SetHandlers(m_Handlers);
			m_Connection.Initialize("localServer", -1, 0);
			m_ClientId = NetworkServer.AddLocalClient(this);
			m_Connected = true;
			SetActive(true);
			ClientScene.RegisterSystemHandlers(this, true);
			// The client's own Connect message, handled on the next update.
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(MsgType.Connect);
			writer.FinishMessage();
			InvokeBytesOnClient(writer.ToArray(), writer.Position, 0);
			NetworkUpdater.Ensure();
		}

		internal void AddLocalPlayer(PlayerController localPlayer)
		{
			localPlayer.unetView.SetLocalPlayer(localPlayer.playerControllerId);
			ClientScene.InternalAddPlayer(localPlayer.unetView, localPlayer.playerControllerId);
		}

		internal void InvokeBytesOnClient(byte[] buffer, int numBytes, int channelId)
		{
			byte[] copy = new byte[numBytes];
			System.Array.Copy(buffer, copy, numBytes);
			InternalMsg msg;
			msg.buffer = copy;
			msg.numBytes = numBytes;
			msg.channelId = channelId;
			m_InternalMsgs.Add(msg);
		}

		internal override void Update()
		{
			if (m_InternalMsgs.Count == 0)
			{
				return;
			}
			List<InternalMsg> msgs = m_InternalMsgs;
			m_InternalMsgs = new List<InternalMsg>();
			foreach (InternalMsg msg in msgs)
			{
				if (m_Connection == null)
				{
					break;
				}
				m_Connection.HandleBytes(msg.buffer, msg.numBytes, msg.channelId);
			}
		}

		// The server dropped the host's client.
		internal void LoseConnection()
		{
			if (!m_Connected)
			{
				return;
			}
			m_Connected = false;
			m_InternalMsgs.Clear();
			if (m_Connection != null)
			{
				m_Connection.m_Connected = false;
				ClientScene.HandleClientDisconnect(m_Connection);
				m_Connection.InvokeHandlerNoData(MsgType.Disconnect);
			}
		}

		public override void Disconnect()
		{
			ClientScene.HandleClientDisconnect(m_Connection);
			if (m_Connected)
			{
				m_Connected = false;
				m_InternalMsgs.Clear();
				NetworkServer.RemoveLocalClient(NetworkServer.localConnection);
			}
			if (m_Connection != null)
			{
				m_Connection.m_Connected = false;
				m_Connection = null;
			}
		}
	}

	// Runs the network update once a frame: server state updates and client message queues.
	internal sealed class NetworkUpdater : MonoBehaviour
	{
		static NetworkUpdater s_Instance;

		internal static void Ensure()
		{
			if (s_Instance != null)
			{
				return;
			}
			GameObject go = new GameObject("NetworkUpdater");
			Object.DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<NetworkUpdater>();
		}

		void Update()
		{
			NetworkIdentity.UNetStaticUpdate();
		}
	}
}
