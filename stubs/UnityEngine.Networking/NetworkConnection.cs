// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// Connections. Only the two ends of the host's own link exist: ULocalConnectionToClient on the
// server side and ULocalConnectionToServer on the client side. Bytes sent to the server are
// handled at once; bytes sent to the local client wait in its queue until the next network update.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkConnection
	{
		public int hostId = -1;
		public int connectionId = -1;
		public bool isReady;
		public string address;
		public float lastMessageTime;

		List<PlayerController> m_PlayerControllers = new List<PlayerController>();
		HashSet<NetworkIdentity> m_VisList = new HashSet<NetworkIdentity>();
		HashSet<NetworkInstanceId> m_ClientOwnedObjects;
		Dictionary<short, NetworkMessageDelegate> m_MessageHandlers;
		internal bool m_Connected;

		public List<PlayerController> playerControllers { get { return m_PlayerControllers; } }

		public HashSet<NetworkInstanceId> clientOwnedObjects { get { return m_ClientOwnedObjects; } }

		internal HashSet<NetworkIdentity> visList { get { return m_VisList; } }

		public bool isConnected { get { return m_Connected; } }

		public virtual void Initialize(string networkAddress, int networkHostId, int networkConnectionId)
		{
			address = networkAddress;
			hostId = networkHostId;
			connectionId = networkConnectionId;
			m_Connected = true;
		}

		internal void SetHandlers(Dictionary<short, NetworkMessageDelegate> handlers)
		{
			m_MessageHandlers = handlers;
		}

		public bool InvokeHandlerNoData(short msgType)
		{
			return InvokeHandler(msgType, null, 0);
		}

		public bool InvokeHandler(short msgType, NetworkReader reader, int channelId)
		{
			NetworkMessageDelegate handler;
			if (m_MessageHandlers != null && m_MessageHandlers.TryGetValue(msgType, out handler))
			{
				NetworkMessage msg = new NetworkMessage();
				msg.msgType = msgType;
				msg.conn = this;
				msg.reader = reader;
				msg.channelId = channelId;
				handler(msg);
				return true;
			}
			return false;
		}

		// Reads the frames in a buffer (length, type, body) and calls the handler of each.
		internal void HandleBytes(byte[] buffer, int numBytes, int channelId)
		{
			NetworkReader reader = new NetworkReader(buffer, numBytes);
			while (reader.Position < numBytes)
			{
				ushort sz = reader.ReadUInt16();
				short msgType = reader.ReadInt16();
				byte[] body = reader.ReadBytes(sz);
				lastMessageTime = Time.time;
				if (!InvokeHandler(msgType, new NetworkReader(body), channelId))
				{
					Debug.LogError("Unknown message ID " + msgType + " connId:" + connectionId);
					break;
				}
			}
		}

		public virtual bool Send(short msgType, MessageBase msg)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(msgType);
			msg.Serialize(writer);
			writer.FinishMessage();
			return SendWriter(writer, Channels.DefaultReliable);
		}

		public virtual bool SendWriter(NetworkWriter writer, int channelId)
		{
			return SendBytes(writer.ToArray(), writer.Position, channelId);
		}

		public virtual bool SendBytes(byte[] bytes, int numBytes, int channelId)
		{
			// This base drops the bytes and reports failure, unlike UNet's NetworkConnection,
			// which queues them on the channel for the transport; only the two local subclasses
			// below deliver anything.
			return false;
		}

		public virtual void Disconnect()
		{
			// Unlike UNet, no transport disconnect is made here: the connection is only marked
			// down and ClientScene is told.
			address = "";
			isReady = false;
			m_Connected = false;
			ClientScene.HandleClientDisconnect(this);
		}

		internal void SetPlayerController(PlayerController player)
		{
			while (player.playerControllerId >= m_PlayerControllers.Count)
			{
				m_PlayerControllers.Add(new PlayerController());
			}
			m_PlayerControllers[player.playerControllerId] = player;
		}

		internal bool GetPlayerController(short playerControllerId, out PlayerController playerController)
		{
			playerController = null;
			if (playerControllerId < 0 || playerControllerId >= m_PlayerControllers.Count)
			{
				return false;
			}
			if (m_PlayerControllers[playerControllerId] != null && m_PlayerControllers[playerControllerId].IsValid)
			{
				playerController = m_PlayerControllers[playerControllerId];
				return true;
			}
			return false;
		}

		internal void AddToVisList(NetworkIdentity uv)
		{
			m_VisList.Add(uv);
			NetworkServer.ShowForConnection(uv, this);
		}

		internal void RemoveFromVisList(NetworkIdentity uv, bool isDestroyed)
		{
			m_VisList.Remove(uv);
			if (!isDestroyed)
			{
				NetworkServer.HideForConnection(uv, this);
			}
		}

		internal void RemoveObservers()
		{
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(m_VisList))
			{
				uv.RemoveObserverInternal(this);
			}
			m_VisList.Clear();
		}

		internal void AddOwnedObject(NetworkIdentity obj)
		{
			if (m_ClientOwnedObjects == null)
			{
				m_ClientOwnedObjects = new HashSet<NetworkInstanceId>();
			}
			m_ClientOwnedObjects.Add(obj.netId);
		}

		internal void RemoveOwnedObject(NetworkIdentity obj)
		{
			if (m_ClientOwnedObjects != null)
			{
				m_ClientOwnedObjects.Remove(obj.netId);
			}
		}

		public override string ToString()
		{
			// The channel count is fixed at 0 in this stub; UNet prints the number of channels the
			// connection has.
			return string.Format("hostId: {0} connectionId: {1} isReady: {2} channel count: {3}", hostId, connectionId, isReady, 0);
		}
	}

	// The server's end of the host's link to its own client.
	public class ULocalConnectionToClient : NetworkConnection
	{
		LocalClient m_LocalClient;

		internal ULocalConnectionToClient(LocalClient localClient)
		{
			address = "localClient";
			m_LocalClient = localClient;
		}

		internal LocalClient localClient { get { return m_LocalClient; } }

		public override bool SendBytes(byte[] bytes, int numBytes, int channelId)
		{
			m_LocalClient.InvokeBytesOnClient(bytes, numBytes, channelId);
			return true;
		}

		// Dropping the host's own client: the server forgets it and the local client is told.
		public override void Disconnect()
		{
			bool wasConnected = isConnected;
			base.Disconnect();
			if (wasConnected)
			{
				NetworkServer.RemoveConnectionAndNotify(this);
				m_LocalClient.LoseConnection();
			}
		}
	}

	// The local client's end of the host's link to its own server.
	public class ULocalConnectionToServer : NetworkConnection
	{
		internal ULocalConnectionToServer()
		{
			address = "localServer";
		}

		public override bool SendBytes(byte[] bytes, int numBytes, int channelId)
		{
			if (numBytes <= 0)
			{
				Debug.LogError("LocalConnection:SendBytes cannot send zero bytes");
				return false;
			}
			return NetworkServer.InvokeBytes(this, bytes, numBytes, channelId);
		}
	}
}
