/*
 * Sends server-to-single-client remote calls for this networked object through UNET's TargetRpc
 * mechanism. Each method first checks that it runs on an active server and that the target is not
 * the local connection to the server. It then writes a message header, the RPC's id constant, this
 * object's netId and the arguments, and passes the writer to SendTargetRPCInternal on channel 0.
 * The receiving code must read the fields back in exactly the order they were written. Calls share
 * no state, since each one builds its own NetworkWriter.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Sends one quest's fields to one client, with totalNumQuests carried alongside them in the
	/// same message.
	/// </summary>
	public void CallTargetRetrieveQuests(NetworkConnection targetConnection, int totalNumQuests, string questType, NetworkInstanceId questGiverID, NetworkInstanceId questEnderID, NetworkInstanceId questTarget1ID, NetworkInstanceId questTarget2ID, NetworkInstanceId questTarget3ID, string questTargetName1, string questTargetName2, string questTargetName3, string startingItemName, string rewardItemName, string targetItemName, int questSlotNum, int startingItemCount, int rewardItemCount, int chunkTarget, int chosenChunkID, int triggerPoint, int extraVar)
	{
		// Only the server may send a TargetRpc, so on a client the call logs an error and sends
		// nothing.
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetRetrieveQuests called on client.");
			return;
		}
		// A ULocalConnectionToServer is a client's own link to the host rather than a client to
		// deliver to, so it is refused.
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetRetrieveQuests called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		// Two shorts open the message header, followed by the packed RPC id and this object's
		// netId, which is the form SendTargetRPCInternal is given.
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetRetrieveQuests);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Ints are cast to uint before packing, so a negative value such as -1 goes out as
		// 4294967295, and the reader must cast it back to recover -1.
		networkWriter.WritePackedUInt32((uint)totalNumQuests);
		// The strings, netIds and packed counts follow in a fixed order, and changing that order
		// without changing the reader corrupts every later field.
		networkWriter.Write(questType);
		networkWriter.Write(questGiverID);
		networkWriter.Write(questEnderID);
		networkWriter.Write(questTarget1ID);
		networkWriter.Write(questTarget2ID);
		networkWriter.Write(questTarget3ID);
		networkWriter.Write(questTargetName1);
		networkWriter.Write(questTargetName2);
		networkWriter.Write(questTargetName3);
		networkWriter.Write(startingItemName);
		networkWriter.Write(rewardItemName);
		networkWriter.Write(targetItemName);
		networkWriter.WritePackedUInt32((uint)questSlotNum);
		networkWriter.WritePackedUInt32((uint)startingItemCount);
		networkWriter.WritePackedUInt32((uint)rewardItemCount);
		networkWriter.WritePackedUInt32((uint)chunkTarget);
		networkWriter.WritePackedUInt32((uint)chosenChunkID);
		networkWriter.WritePackedUInt32((uint)triggerPoint);
		networkWriter.WritePackedUInt32((uint)extraVar);
		// The call is sent on channel 0, and the string labels it.
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetRetrieveQuests");
	}

	/// <summary>
	/// Carries nothing beyond the header and netId, so the client learns only that the call
	/// arrived.
	/// </summary>
	public void CallTargetCheckIfOnHomeBaseCharacterSelect(NetworkConnection targetConnection)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetCheckIfOnHomeBaseCharacterSelect called on client.");
			return;
		}
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetCheckIfOnHomeBaseCharacterSelect called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetCheckIfOnHomeBaseCharacterSelect);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetCheckIfOnHomeBaseCharacterSelect");
	}

	/// <summary>
	/// Like the call above, this sends no arguments, and the RPC id alone tells the client which
	/// handler to run.
	/// </summary>
	public void CallTargetPlayerReady(NetworkConnection targetConnection)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetPlayerReady called on client.");
			return;
		}
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetPlayerReady called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetPlayerReady);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetPlayerReady");
	}

	/// <summary>
	/// Also argument-free, distinguished from the other empty calls only by its id constant.
	/// </summary>
	public void CallTargetReadyForObjects(NetworkConnection targetConnection)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetReadyForObjects called on client.");
			return;
		}
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetReadyForObjects called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetReadyForObjects);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetReadyForObjects");
	}

	/// <summary>
	/// Sends four character names, one per player slot, in slot order from player 1 to player 4.
	/// </summary>
	public void CallTargetSetNewCharacterEveryLevel(NetworkConnection targetConnection, string player1Char, string player2Char, string player3Char, string player4Char)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetSetNewCharacterEveryLevel called on client.");
			return;
		}
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetSetNewCharacterEveryLevel called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetSetNewCharacterEveryLevel);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(player1Char);
		networkWriter.Write(player2Char);
		networkWriter.Write(player3Char);
		networkWriter.Write(player4Char);
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetSetNewCharacterEveryLevel");
	}

	public void CallTargetRetrieveSyringes(NetworkConnection targetConnection, string[] colorArray, string[] effectArray)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"TargetRPC Function TargetRetrieveSyringes called on client.");
			return;
		}
		if (targetConnection is ULocalConnectionToServer)
		{
			Debug.LogError((object)"TargetRPC Function TargetRetrieveSyringes called on connection to server");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kTargetRpcTargetRetrieveSyringes);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Both arrays are written by generated helpers, colorArray first, and the reader must take
		// them in that order.
		Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, colorArray);
		Unity.GeneratedNetworkCode._WriteArrayStringArray_None(networkWriter, effectArray);
		base.SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetRetrieveSyringes");
	}
}
