// Runs a hosted session through the UNet stand-in (stubs/UnityEngine.Networking), the way every
// game session runs: the game's SyncListLongWrapper serialisation, and a host whose RPCs,
// commands and spawns reach the registered delegates.
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

[Collection("Engine")]
public class UNetSessionTests
{
	public class PingBehaviour : NetworkBehaviour
	{
		public const int kRpcPing = 1001;
		public const int kCmdPing = 1002;
		public string received = "";

		static PingBehaviour()
		{
			NetworkBehaviour.RegisterRpcDelegate(typeof(PingBehaviour), kRpcPing, InvokeRpcPing);
			NetworkBehaviour.RegisterCommandDelegate(typeof(PingBehaviour), kCmdPing, InvokeCmdPing);
		}

		static void InvokeRpcPing(NetworkBehaviour obj, NetworkReader reader)
		{
			((PingBehaviour)obj).received += "rpc " + reader.ReadString() + " " + (int)reader.ReadPackedUInt32() + ";";
		}

		static void InvokeCmdPing(NetworkBehaviour obj, NetworkReader reader)
		{
			((PingBehaviour)obj).received += "cmd " + reader.ReadVector2().x + ";";
		}

		public void CallRpcPing(string text, int number)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write((short)MsgType.Rpc);
			writer.WritePackedUInt32((uint)kRpcPing);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.Write(text);
			writer.WritePackedUInt32((uint)number);
			SendRPCInternal(writer, 0, "RpcPing");
		}

		public void CallCmdPing(Vector2 point)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write((short)MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdPing);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.Write(point);
			SendCommandInternal(writer, 0, "CmdPing");
		}
	}

	[Fact]
	public void SyncListLongWrapperRoundTripsNegativeValues()
	{
		SyncListLongWrapper list = new SyncListLongWrapper();
		list.Add(new LongWrapper(-1));
		list.Add(new LongWrapper(long.MaxValue));
		list.Add(new LongWrapper(240));
		NetworkWriter writer = new NetworkWriter();
		list.OnSerializeAll(writer);
		SyncListLongWrapper copy = new SyncListLongWrapper();
		copy.OnDeserializeAll(new NetworkReader(writer.ToArray()));
		Assert.Equal(3, copy.Count);
		Assert.Equal(-1, copy[0].value);
		Assert.Equal(long.MaxValue, copy[1].value);
		Assert.Equal(240, copy[2].value);
	}

	[Fact]
	public void HostDeliversRpcsCommandsAndSpawns()
	{
		Engine.Reset();
		NetworkClient.ShutdownAll();
		NetworkServer.Reset();
		try
		{
			GameObject prefab = Engine.CreatePrefab("PingPlayer", typeof(NetworkIdentity), typeof(PingBehaviour));
			prefab.GetComponent<NetworkIdentity>().localPlayerAuthority = true;
			NetworkManager manager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			manager.playerPrefab = prefab;
			Engine.Step();

			manager.StartHost();
			Assert.True(NetworkServer.active);
			Assert.True(NetworkClient.active);
			Engine.Step();

			// The host's client connected, became ready and got its player.
			GameObject player = ClientScene.localPlayers[0].gameObject;
			PingBehaviour ping = player.GetComponent<PingBehaviour>();
			Assert.True(ping.isServer && ping.isClient && ping.isLocalPlayer);
			Assert.Same(player, NetworkServer.FindLocalObject(ping.netId));
			Assert.Same(player, ClientScene.FindLocalObject(ping.netId));

			// An RPC reaches the host's client on the next network update.
			ping.CallRpcPing("hello", 300);
			Assert.Equal("", ping.received);
			Engine.Step();
			Assert.Equal("rpc hello 300;", ping.received);

			// A command from the local client runs on the server at once.
			ping.received = "";
			ping.CallCmdPing(new Vector2(4f, 5f));
			Assert.Equal("cmd 4;", ping.received);

			// Spawn gives the next netId; unspawn takes it out of both tables.
			GameObject other = Object.Instantiate(prefab);
			NetworkServer.Spawn(other);
			NetworkInstanceId otherId = other.GetComponent<NetworkIdentity>().netId;
			Assert.Equal(ping.netId.Value + 1, otherId.Value);
			Assert.Same(other, ClientScene.FindLocalObject(otherId));
			NetworkServer.UnSpawn(other);
			Assert.Null(NetworkServer.FindLocalObject(otherId));

			manager.StopHost();
			Assert.False(NetworkServer.active);
			Assert.False(NetworkClient.active);
		}
		finally
		{
			NetworkClient.ShutdownAll();
			NetworkServer.Reset();
			Engine.Reset();
		}
	}
}
