// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// The network identity of a game object: its netId once spawned, its observers, who owns it,
// and the dispatch of commands and RPCs to its NetworkBehaviours.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
	public sealed class NetworkIdentity : MonoBehaviour
	{
		bool m_ServerOnly;
		bool m_LocalPlayerAuthority;
		NetworkHash128 m_AssetId;

		[NonSerialized] NetworkInstanceId m_NetId;
		[NonSerialized] bool m_IsClient;
		[NonSerialized] bool m_IsServer;
		[NonSerialized] bool m_HasAuthority;
		[NonSerialized] bool m_IsLocalPlayer;
		[NonSerialized] short m_PlayerId = -1;
		[NonSerialized] bool m_Reset;
		[NonSerialized] NetworkConnection m_ConnectionToServer;
		[NonSerialized] NetworkConnection m_ConnectionToClient;
		[NonSerialized] NetworkConnection m_ClientAuthorityOwner;
		[NonSerialized] List<NetworkConnection> m_Observers;
		[NonSerialized] HashSet<int> m_ObserverConnections;
		[NonSerialized] NetworkBehaviour[] m_NetworkBehaviours;

		public bool isClient { get { return m_IsClient; } }

		public bool isServer { get { return m_IsServer && NetworkServer.active; } }

		public bool hasAuthority { get { return m_HasAuthority; } }

		public NetworkInstanceId netId { get { return m_NetId; } }

		public bool serverOnly { get { return m_ServerOnly; } set { m_ServerOnly = value; } }

		public bool localPlayerAuthority { get { return m_LocalPlayerAuthority; } set { m_LocalPlayerAuthority = value; } }

		public NetworkConnection clientAuthorityOwner { get { return m_ClientAuthorityOwner; } }

		public bool isLocalPlayer { get { return m_IsLocalPlayer; } }

		public short playerControllerId { get { return m_PlayerId; } }

		public NetworkConnection connectionToServer { get { return m_ConnectionToServer; } }

		public NetworkConnection connectionToClient { get { return m_ConnectionToClient; } }

		// A prefab built in code has no imported asset GUID: its id then comes from its name, the
		// same for the prefab and its clones.
		public NetworkHash128 assetId
		{
			get
			{
				if (!m_AssetId.IsValid())
				{
					string baseName = gameObject.name;
					while (baseName.EndsWith("(Clone)"))
					{
						baseName = baseName.Substring(0, baseName.Length - "(Clone)".Length).TrimEnd();
					}
					m_AssetId = NetworkHash128.FromName(baseName);
				}
				return m_AssetId;
			}
		}

		public void SetDynamicAssetId(NetworkHash128 newAssetId)
		{
			if (!m_AssetId.IsValid() || m_AssetId.Equals(newAssetId))
			{
				m_AssetId = newAssetId;
			}
			else
			{
				Debug.LogWarning("SetDynamicAssetId object already has an assetId <" + m_AssetId + ">");
			}
		}

		public ReadOnlyCollection<NetworkConnection> observers
		{
			get
			{
				if (m_Observers == null)
				{
					return null;
				}
				return new ReadOnlyCollection<NetworkConnection>(m_Observers);
			}
		}

		internal List<NetworkConnection> observerList { get { return m_Observers; } }

		internal NetworkBehaviour[] NetworkBehaviours
		{
			get
			{
				if (m_NetworkBehaviours == null)
				{
					m_NetworkBehaviours = GetComponents<NetworkBehaviour>();
				}
				return m_NetworkBehaviours;
			}
		}

		internal void SetConnectionToClient(NetworkConnection conn, short newPlayerControllerId)
		{
			m_PlayerId = newPlayerControllerId;
			m_ConnectionToClient = conn;
		}

		internal void SetConnectionToServer(NetworkConnection conn)
		{
			m_ConnectionToServer = conn;
		}

		internal void MarkForReset()
		{
			m_Reset = true;
		}

		// A pooled object that was unspawned starts afresh when spawned again.
		internal void ResetIfMarked()
		{
			if (!m_Reset)
			{
				return;
			}
			m_Reset = false;
			m_IsServer = false;
			m_IsClient = false;
			m_HasAuthority = false;
			m_NetId = new NetworkInstanceId(0);
			m_IsLocalPlayer = false;
			m_ConnectionToServer = null;
			m_ConnectionToClient = null;
			m_PlayerId = -1;
			m_NetworkBehaviours = null;
			ClearObservers();
			m_ClientAuthorityOwner = null;
		}

		internal void OnStartServer(bool allowNonZeroNetId)
		{
			if (m_IsServer)
			{
				return;
			}
			m_IsServer = true;
			m_HasAuthority = !m_LocalPlayerAuthority;
			m_Observers = new List<NetworkConnection>();
			m_ObserverConnections = new HashSet<int>();
			m_NetworkBehaviours = null;
			if (m_NetId.IsEmpty())
			{
				m_NetId = NetworkServer.GetNextNetworkId();
			}
			else if (!allowNonZeroNetId)
			{
				Debug.LogError("Object has non-zero netId " + netId + " for " + gameObject);
				return;
			}
			NetworkServer.SetLocalObjectOnServer(m_NetId, this);
			// Unlike UNet, which catches and logs an exception from each behaviour's
			// OnStartServer, this stub lets the first one escape, so later behaviours and the
			// client and authority steps below are skipped.
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				comp.OnStartServer();
			}
			if (NetworkClient.active && NetworkServer.localClientActive)
			{
				ClientScene.SetLocalObject(m_NetId, this);
				OnStartClient();
			}
			if (m_HasAuthority)
			{
				foreach (NetworkBehaviour comp in NetworkBehaviours)
				{
					comp.OnStartAuthority();
				}
			}
		}

		internal void OnStartClient()
		{
			if (!m_IsClient)
			{
				m_IsClient = true;
			}
			// UNet catches and logs an exception from PreStartClient or OnStartClient here; this
			// stub does not, so the behaviours after a failing one are not started.
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				comp.PreStartClient();
				comp.OnStartClient();
			}
		}

		internal void SetLocalPlayer(short localPlayerControllerId)
		{
			m_IsLocalPlayer = true;
			m_PlayerId = localPlayerControllerId;
			bool originAuthority = m_HasAuthority;
			if (m_LocalPlayerAuthority)
			{
				m_HasAuthority = true;
			}
			m_ConnectionToServer = ClientScene.readyConnection;
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				comp.OnStartLocalPlayer();
				if (m_LocalPlayerAuthority && !originAuthority)
				{
					comp.OnStartAuthority();
				}
			}
		}

		internal void OnNetworkDestroy()
		{
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				if (comp != null)
				{
					comp.OnNetworkDestroy();
				}
			}
			m_IsServer = false;
		}

		internal void OnSetLocalVisibility(bool vis)
		{
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				comp.OnSetLocalVisibility(vis);
			}
		}

		internal bool OnCheckObserver(NetworkConnection conn)
		{
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				if (!comp.OnCheckObserver(conn))
				{
					return false;
				}
			}
			return true;
		}

		internal void AddObserver(NetworkConnection conn)
		{
			if (m_Observers == null)
			{
				Debug.LogError("AddObserver for " + gameObject + " observer list is null");
				return;
			}
			if (m_ObserverConnections.Contains(conn.connectionId))
			{
				return;
			}
			m_Observers.Add(conn);
			m_ObserverConnections.Add(conn.connectionId);
			conn.AddToVisList(this);
		}

		internal void RemoveObserver(NetworkConnection conn)
		{
			if (m_Observers == null)
			{
				return;
			}
			m_Observers.Remove(conn);
			m_ObserverConnections.Remove(conn.connectionId);
			conn.RemoveFromVisList(this, false);
		}

		internal void RemoveObserverInternal(NetworkConnection conn)
		{
			if (m_Observers != null)
			{
				m_Observers.Remove(conn);
				m_ObserverConnections.Remove(conn.connectionId);
			}
		}

		internal void ClearObservers()
		{
			if (m_Observers != null)
			{
				foreach (NetworkConnection conn in m_Observers)
				{
					conn.RemoveFromVisList(this, true);
				}
				m_Observers.Clear();
				m_ObserverConnections.Clear();
			}
		}

		// Asks the behaviours who may see this object (OnRebuildObservers); without an answer,
		// every ready connection does when initialising. The owner always sees it.
		public void RebuildObservers(bool initialize)
		{
			if (m_Observers == null)
			{
				return;
			}
			bool changed = false;
			bool result = false;
			HashSet<NetworkConnection> newObservers = new HashSet<NetworkConnection>();
			HashSet<NetworkConnection> oldObservers = new HashSet<NetworkConnection>(m_Observers);
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				result |= comp.OnRebuildObservers(newObservers, initialize);
			}
			if (!result)
			{
				if (initialize)
				{
					foreach (NetworkConnection conn in NetworkServer.connections)
					{
						if (conn != null && conn.isReady)
						{
							AddObserver(conn);
						}
					}
				}
				return;
			}
			foreach (NetworkConnection conn in newObservers)
			{
				if (conn == null || !conn.isReady)
				{
					continue;
				}
				if (initialize || !oldObservers.Contains(conn))
				{
					conn.AddToVisList(this);
					changed = true;
				}
			}
			foreach (NetworkConnection conn in oldObservers)
			{
				if (!newObservers.Contains(conn))
				{
					conn.RemoveFromVisList(this, false);
					changed = true;
				}
			}
			if (initialize)
			{
				// The host's own client keeps the object even when it is hidden from it.
				NetworkConnection localConn = NetworkServer.localConnection;
				if (localConn != null && !newObservers.Contains(localConn))
				{
					OnSetLocalVisibility(false);
				}
			}
			if (changed)
			{
				m_Observers = new List<NetworkConnection>();
				m_ObserverConnections.Clear();
				foreach (NetworkConnection conn in newObservers)
				{
					if (conn != null && conn.isReady)
					{
						m_Observers.Add(conn);
						m_ObserverConnections.Add(conn.connectionId);
					}
				}
			}
		}

		internal void HandleCommand(int cmdHash, NetworkReader reader)
		{
			HandleRemoteCall(cmdHash, reader, NetworkBehaviour.UNetInvokeType.Command, "Command");
		}

		internal void HandleRPC(int cmdHash, NetworkReader reader)
		{
			HandleRemoteCall(cmdHash, reader, NetworkBehaviour.UNetInvokeType.ClientRpc, "RPC");
		}

		void HandleRemoteCall(int cmdHash, NetworkReader reader, NetworkBehaviour.UNetInvokeType invokeType, string what)
		{
			if (gameObject == null)
			{
				Debug.LogWarning(what + " [" + NetworkBehaviour.GetCmdHashHandlerName(cmdHash) + "] received for deleted object [netId=" + netId + "]");
				return;
			}
			System.Type invokeClass;
			NetworkBehaviour.CmdDelegate invokeFunction;
			if (!NetworkBehaviour.GetInvokerForHash(cmdHash, invokeType, out invokeClass, out invokeFunction))
			{
				Debug.LogError("Found no receiver for incoming " + what + " [" + NetworkBehaviour.GetCmdHashHandlerName(cmdHash) + "] on " + gameObject + ",  the server and client should have the same NetworkBehaviour instances [netId=" + netId + "].");
				return;
			}
			foreach (NetworkBehaviour comp in NetworkBehaviours)
			{
				if (comp.GetType() == invokeClass || comp.GetType().IsSubclassOf(invokeClass))
				{
					invokeFunction(comp, reader);
					return;
				}
			}
			Debug.LogError("Found no behaviour for incoming " + what + " [" + NetworkBehaviour.GetCmdHashHandlerName(cmdHash) + "] on " + gameObject + " [netId=" + netId + "].");
		}

		// Sends each behaviour's changed SyncVars (OnSerialize) to the observers that are not
		// the host's own client, then clears the dirty bits.
		internal void UNetUpdate()
		{
			NetworkBehaviour[] behaviours = NetworkBehaviours;
			for (int i = 0; i < behaviours.Length; i++)
			{
				NetworkBehaviour comp = behaviours[i];
				if (comp == null || comp.syncVarDirtyBitsInternal == 0)
				{
					continue;
				}
				if (Time.time - comp.m_LastSendTime < comp.GetNetworkSendInterval())
				{
					continue;
				}
				// UNet gathers every behaviour dirty on the same channel into one UpdateVars
				// message per channel; this stub sends a separate message for each dirty
				// behaviour.
				NetworkWriter writer = new NetworkWriter();
				writer.StartMessage(MsgType.UpdateVars);
				writer.Write(netId);
				bool wroteData = comp.OnSerialize(writer, false);
				comp.ClearAllDirtyBits();
				comp.m_LastSendTime = Time.time;
				if (!wroteData || m_Observers == null)
				{
					continue;
				}
				writer.FinishMessage();
				foreach (NetworkConnection conn in m_Observers)
				{
					if (conn.isReady && !(conn is ULocalConnectionToClient))
					{
						conn.SendWriter(writer, comp.GetNetworkChannel());
					}
				}
			}
		}

		// A spawned object that is destroyed leaves the server's tables.
		void OnDestroy()
		{
			if (m_IsServer && NetworkServer.active)
			{
				NetworkServer.DestroyObject(this, false);
			}
		}

		// Once a frame: the server's SyncVar updates, then each client's incoming messages.
		public static void UNetStaticUpdate()
		{
			NetworkServer.Update();
			NetworkClient.UpdateClients();
			NetworkManager.UpdateScene();
		}
	}
}
