// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// The client's view of the session: its ready connection, local players and spawned objects.
using System.Collections.Generic;
using UnityEngine.Networking.NetworkSystem;

namespace UnityEngine.Networking
{
	public delegate GameObject SpawnDelegate(Vector3 position, NetworkHash128 assetId);

	public delegate void UnSpawnDelegate(GameObject spawned);

	public class ClientScene
	{
		static List<PlayerController> s_LocalPlayers = new List<PlayerController>();
		static NetworkConnection s_ReadyConnection;
		static bool s_IsReady;
		static Dictionary<NetworkInstanceId, NetworkIdentity> s_Objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
		static Dictionary<NetworkHash128, SpawnDelegate> s_SpawnHandlers = new Dictionary<NetworkHash128, SpawnDelegate>();
		static Dictionary<NetworkHash128, UnSpawnDelegate> s_UnspawnHandlers = new Dictionary<NetworkHash128, UnSpawnDelegate>();

		public static List<PlayerController> localPlayers { get { return s_LocalPlayers; } }

		public static bool ready { get { return s_IsReady; } }

		public static NetworkConnection readyConnection { get { return s_ReadyConnection; } }

		public static Dictionary<NetworkInstanceId, NetworkIdentity> objects { get { return s_Objects; } }

		internal static void Shutdown()
		{
			s_Objects.Clear();
			s_LocalPlayers = new List<PlayerController>();
			s_ReadyConnection = null;
			s_IsReady = false;
		}

		// Starts the host's own client and connects it to the server in this process.
		public static NetworkClient ConnectLocalServer()
		{
			LocalClient newClient = new LocalClient();
			NetworkServer.ActivateLocalClientScene();
			newClient.InternalConnectLocalServer();
			return newClient;
		}

		internal static void InternalAddPlayer(NetworkIdentity view, short playerControllerId)
		{
			while (playerControllerId >= s_LocalPlayers.Count)
			{
				s_LocalPlayers.Add(new PlayerController());
			}
			PlayerController newPlayer = new PlayerController(view.gameObject, playerControllerId);
			s_LocalPlayers[playerControllerId] = newPlayer;
			if (s_ReadyConnection != null)
			{
				s_ReadyConnection.SetPlayerController(newPlayer);
			}
		}

		public static bool AddPlayer(short playerControllerId)
		{
			return AddPlayer(null, playerControllerId);
		}

		public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId)
		{
			// Only a negative id is refused here; UNet also refuses an id above
			// PlayerController.MaxPlayersPerClient.
			if (playerControllerId < 0)
			{
				Debug.LogError("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " is negative");
				return false;
			}
			if (readyConn == null)
			{
				if (!s_IsReady)
				{
					Debug.LogError("Must call AddPlayer() with a connection the first time to become ready.");
					return false;
				}
			}
			else
			{
				s_IsReady = true;
				s_ReadyConnection = readyConn;
			}
			if (s_ReadyConnection == null || !s_ReadyConnection.isConnected)
			{
				Debug.LogError("ClientScene::AddPlayer: no ready connection to the server");
				return false;
			}
			if (playerControllerId < s_LocalPlayers.Count && s_LocalPlayers[playerControllerId].IsValid && s_LocalPlayers[playerControllerId].gameObject != null)
			{
				Debug.LogWarning("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
				return false;
			}
			return s_ReadyConnection.Send(MsgType.AddPlayer, new IntegerMessage(playerControllerId));
		}

		public static bool Ready(NetworkConnection conn)
		{
			if (s_IsReady)
			{
				Debug.LogError("A connection has already been set as ready. There can only be one.");
				return false;
			}
			// A null connection just gives false here, without the error UNet logs for it.
			if (conn == null)
			{
				return false;
			}
			conn.Send(MsgType.Ready, new EmptyMessage());
			s_IsReady = true;
			s_ReadyConnection = conn;
			s_ReadyConnection.isReady = true;
			return true;
		}

		internal static void SetNotReady()
		{
			s_IsReady = false;
		}

		internal static void HandleClientDisconnect(NetworkConnection conn)
		{
			if (conn != null && s_ReadyConnection == conn && s_IsReady)
			{
				s_IsReady = false;
				s_ReadyConnection = null;
			}
		}

		public static void RegisterSpawnHandler(NetworkHash128 assetId, SpawnDelegate spawnHandler, UnSpawnDelegate unspawnHandler)
		{
			if (spawnHandler == null || unspawnHandler == null)
			{
				Debug.LogError("RegisterSpawnHandler custom spawn function null for " + assetId);
				return;
			}
			s_SpawnHandlers[assetId] = spawnHandler;
			s_UnspawnHandlers[assetId] = unspawnHandler;
		}

		internal static bool InvokeUnSpawnHandler(NetworkHash128 assetId, GameObject obj)
		{
			UnSpawnDelegate handler;
			if (s_UnspawnHandlers.TryGetValue(assetId, out handler) && handler != null)
			{
				handler(obj);
				return true;
			}
			return false;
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

		internal static void SetLocalObject(NetworkInstanceId netId, NetworkIdentity uv)
		{
			if (uv == null)
			{
				s_Objects.Remove(netId);
				return;
			}
			s_Objects[netId] = uv;
		}

		public static void DestroyAllClientObjects()
		{
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (uv != null && uv.gameObject != null)
				{
					// Without an unspawn handler, every object is destroyed here, scene objects
					// included; UNet instead deactivates scene objects and keeps them to be reset.
					if (!InvokeUnSpawnHandler(uv.assetId, uv.gameObject))
					{
						Object.Destroy(uv.gameObject);
					}
				}
			}
			s_Objects.Clear();
		}

		internal static void RegisterSystemHandlers(NetworkClient client, bool localClient)
		{
			// Only the local client gets handlers for destroy, hide and spawn, and both kinds get
			// the Rpc handler. UNet also registers spawn, destroy, SyncVar, SyncEvent and
			// ownership handlers for a remote client, so a remote client here gets none of those
			// messages handled.
			if (localClient)
			{
				client.RegisterHandlerSafe(MsgType.ObjectDestroy, OnLocalClientObjectDestroy);
				client.RegisterHandlerSafe(MsgType.ObjectHide, OnLocalClientObjectHide);
				client.RegisterHandlerSafe(MsgType.ObjectSpawn, OnLocalClientObjectSpawn);
			}
			client.RegisterHandlerSafe(MsgType.Rpc, OnRPCMessage);
		}

		static void OnLocalClientObjectDestroy(NetworkMessage netMsg)
		{
			NetworkInstanceId netId = new NetworkInstanceId((uint)netMsg.ReadMessage<IntegerMessage>().value);
			s_Objects.Remove(netId);
		}

		static void OnLocalClientObjectHide(NetworkMessage netMsg)
		{
			NetworkInstanceId netId = new NetworkInstanceId((uint)netMsg.ReadMessage<IntegerMessage>().value);
			NetworkIdentity uv;
			if (s_Objects.TryGetValue(netId, out uv) && uv != null)
			{
				uv.OnSetLocalVisibility(false);
			}
		}

		static void OnLocalClientObjectSpawn(NetworkMessage netMsg)
		{
			NetworkInstanceId netId = new NetworkInstanceId((uint)netMsg.ReadMessage<IntegerMessage>().value);
			NetworkIdentity uv;
			if (s_Objects.TryGetValue(netId, out uv) && uv != null)
			{
				uv.OnSetLocalVisibility(true);
			}
		}

		// An Rpc or TargetRpc from the server: find the object by netId and run the registered
		// delegate for the hash on it.
		static void OnRPCMessage(NetworkMessage netMsg)
		{
			int cmdHash = (int)netMsg.reader.ReadPackedUInt32();
			NetworkInstanceId netId = netMsg.reader.ReadNetworkId();
			NetworkIdentity uv;
			if (s_Objects.TryGetValue(netId, out uv) && uv != null)
			{
				uv.HandleRPC(cmdHash, netMsg.reader);
				return;
			}
			Debug.LogWarning("Could not find target object with netId:" + netId + " for RPC call " + NetworkBehaviour.GetCmdHashHandlerName(cmdHash));
		}
	}
}
