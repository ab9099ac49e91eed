// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// The base of the game's networked components: the weaver's hooks (SendCommandInternal,
// SendRPCInternal, SendTargetRPCInternal, the delegate tables that RegisterCommandDelegate and
// RegisterRpcDelegate fill), SyncVar dirty bits, and the overridable callbacks.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour
	{
		[NonSerialized] uint m_SyncVarDirtyBits;
		[NonSerialized] internal float m_LastSendTime;
		[NonSerialized] NetworkIdentity m_MyView;

		public bool localPlayerAuthority { get { return myView.localPlayerAuthority; } }

		public bool isServer { get { return myView.isServer; } }

		public bool isClient { get { return myView.isClient; } }

		public bool isLocalPlayer { get { return myView.isLocalPlayer; } }

		public bool hasAuthority { get { return myView.hasAuthority; } }

		public NetworkInstanceId netId { get { return myView.netId; } }

		public NetworkConnection connectionToServer { get { return myView.connectionToServer; } }

		public NetworkConnection connectionToClient { get { return myView.connectionToClient; } }

		public short playerControllerId { get { return myView.playerControllerId; } }

		protected uint syncVarDirtyBits { get { return m_SyncVarDirtyBits; } }

		internal uint syncVarDirtyBitsInternal { get { return m_SyncVarDirtyBits; } }

		NetworkIdentity myView
		{
			get
			{
				if (m_MyView == null)
				{
					m_MyView = GetComponent<NetworkIdentity>();
					if (m_MyView == null)
					{
						Debug.LogError("There is no NetworkIdentity on this object. Please add one.");
					}
				}
				return m_MyView;
			}
		}

		public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

		internal enum UNetInvokeType
		{
			Command,
			ClientRpc,
			SyncEvent,
			SyncList
		}

		class Invoker
		{
			public UNetInvokeType invokeType;
			public Type invokeClass;
			public CmdDelegate invokeFunction;
		}

		static Dictionary<int, Invoker> s_CmdHandlerDelegates = new Dictionary<int, Invoker>();

		// A command goes to the server. The host's commands are called directly by the weaver's
		// Call methods; from the local client one arrives here and runs on the server at once.
		protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
		{
			if (!isLocalPlayer && !hasAuthority)
			{
				Debug.LogWarning("Trying to send command for object without authority.");
				return;
			}
			if (ClientScene.readyConnection == null)
			{
				Debug.LogError("Send command attempted with no client running [client=" + connectionToServer + "].");
				return;
			}
			writer.FinishMessage();
			ClientScene.readyConnection.SendWriter(writer, channelId);
		}

		// An RPC goes from the server to every ready observer of this object.
		protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
		{
			if (!isServer)
			{
				Debug.LogWarning("ClientRpc call on un-spawned object");
				return;
			}
			writer.FinishMessage();
			NetworkServer.SendWriterToReady(gameObject, writer, channelId);
		}

		// A target RPC goes from the server to one client connection.
		protected void SendTargetRPCInternal(NetworkConnection conn, NetworkWriter writer, int channelId, string rpcName)
		{
			if (!isServer)
			{
				Debug.LogWarning("TargetRpc call on un-spawned object");
				return;
			}
			if (conn == null)
			{
				Debug.LogError("TargetRpc " + rpcName + " has no connection to send to");
				return;
			}
			writer.FinishMessage();
			conn.SendWriter(writer, channelId);
		}

		// The first registration of a hash stands; a later one for the same hash is ignored.
		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			RegisterDelegate(invokeClass, cmdHash, func, UNetInvokeType.Command);
		}

		protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			RegisterDelegate(invokeClass, cmdHash, func, UNetInvokeType.ClientRpc);
		}

		static void RegisterDelegate(Type invokeClass, int cmdHash, CmdDelegate func, UNetInvokeType invokeType)
		{
			if (s_CmdHandlerDelegates.ContainsKey(cmdHash))
			{
				return;
			}
			Invoker inv = new Invoker();
			inv.invokeType = invokeType;
			inv.invokeClass = invokeClass;
			inv.invokeFunction = func;
			s_CmdHandlerDelegates[cmdHash] = inv;
		}

		internal static bool GetInvokerForHash(int cmdHash, UNetInvokeType invokeType, out Type invokeClass, out CmdDelegate invokeFunction)
		{
			Invoker invoker;
			if (s_CmdHandlerDelegates.TryGetValue(cmdHash, out invoker) && invoker != null && invoker.invokeType == invokeType)
			{
				invokeClass = invoker.invokeClass;
				invokeFunction = invoker.invokeFunction;
				return true;
			}
			invokeClass = null;
			invokeFunction = null;
			return false;
		}

		internal static string GetCmdHashHandlerName(int cmdHash)
		{
			Invoker invoker;
			if (s_CmdHandlerDelegates.TryGetValue(cmdHash, out invoker))
			{
				return invoker.invokeType + ":" + invoker.invokeFunction.Method.Name;
			}
			return cmdHash.ToString();
		}

		// Stores a SyncVar's new value and marks its bit dirty when the value changed.
		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
		{
			bool changed = false;
			if (value == null)
			{
				if (fieldValue != null)
				{
					changed = true;
				}
			}
			else
			{
				changed = !value.Equals(fieldValue);
			}
			if (changed)
			{
				SetDirtyBit(dirtyBit);
				fieldValue = value;
			}
		}

		public void SetDirtyBit(uint dirtyBit)
		{
			m_SyncVarDirtyBits |= dirtyBit;
		}

		public void ClearAllDirtyBits()
		{
			// In this stub only the bits are cleared; UNet's ClearAllDirtyBits also stamps
			// m_LastSendTime with Time.time, which UNetUpdate here does itself after calling it.
			m_SyncVarDirtyBits = 0;
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
		{
			if (!initialState)
			{
				writer.WritePackedUInt32(0);
			}
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState)
		{
			if (!initialState)
			{
				reader.ReadPackedUInt32();
			}
		}

		public virtual void PreStartClient()
		{
		}

		public virtual void OnNetworkDestroy()
		{
		}

		public virtual void OnStartServer()
		{
		}

		public virtual void OnStartClient()
		{
		}

		public virtual void OnStartLocalPlayer()
		{
		}

		public virtual void OnStartAuthority()
		{
		}

		public virtual void OnStopAuthority()
		{
		}

		public virtual bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initialize)
		{
			return false;
		}

		public virtual void OnSetLocalVisibility(bool vis)
		{
		}

		public virtual bool OnCheckObserver(NetworkConnection conn)
		{
			return true;
		}

		public virtual int GetNetworkChannel()
		{
			// The [NetworkSettings] attribute is read here at run time; in UNet this base method
			// returns Channels.DefaultReliable and the 0.1 interval, and the weaver's generated
			// overrides supply the attribute's values.
			NetworkSettingsAttribute settings = (NetworkSettingsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(NetworkSettingsAttribute), true);
			return settings == null ? Channels.DefaultReliable : settings.channel;
		}

		public virtual float GetNetworkSendInterval()
		{
			NetworkSettingsAttribute settings = (NetworkSettingsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(NetworkSettingsAttribute), true);
			return settings == null ? 0.1f : settings.sendInterval;
		}
	}
}
