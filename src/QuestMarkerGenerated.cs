/*
 * Keeps twelve QuestMarker fields in step from server to clients. Each Network property setter
 * hands its new value to SetSyncVar along with a distinct power-of-two bit. OnSerialize then
 * writes either every field, or a dirty mask followed by only the fields whose bits are set.
 * OnDeserialize reads back in exactly the same order and with the same types. The bit, the write
 * call and the read call for a field must match in both methods, or every field after it is read
 * from the wrong bytes.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The UNet weaver output for QuestMarker's SyncVars: a Network setter per field that marks its dirty bit, and the serialisers that send the dirty fields to clients in declaration order.
/// </summary>
public partial class QuestMarker : NetworkBehaviour
{
	public int NetworkquestNum
	{
		get
		{
			return questNum;
		}
		[param: In]
		set
		{
			// Bit 1 is this field's slot in syncVarDirtyBits, and OnSerialize tests the same
			// value. Each property owns a unique power of two, doubling up to 2048, so a new field
			// would need the next free bit.
			SetSyncVar(value, ref questNum, 1u);
		}
	}

	public bool Networkgiver
	{
		get
		{
			return giver;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref giver, 2u);
		}
	}

	public bool Networkender
	{
		get
		{
			return ender;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref ender, 4u);
		}
	}

	public bool Networktarget
	{
		get
		{
			return target;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref target, 8u);
		}
	}

	public bool NetworknonQuestObject
	{
		get
		{
			return nonQuestObject;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref nonQuestObject, 16u);
		}
	}

	public bool NetworknonQuestAgent
	{
		get
		{
			return nonQuestAgent;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref nonQuestAgent, 32u);
		}
	}

	public string NetworkhomeBaseMarkerType
	{
		get
		{
			return homeBaseMarkerType;
		}
		[param: In]
		set
		{
			// The string field uses bit 64 and is sent with writer.Write(string) and read back
			// with ReadString.
			SetSyncVar(value, ref homeBaseMarkerType, 64u);
		}
	}

	public NetworkInstanceId NetworkmyObjectID
	{
		get
		{
			return myObjectID;
		}
		[param: In]
		set
		{
			// The three IDs that follow use bits 256, 512 and 1024, in the same order as their
			// write and read calls.
			SetSyncVar(value, ref myObjectID, 128u);
		}
	}

	public NetworkInstanceId NetworkquestMarkerSmallID
	{
		get
		{
			return questMarkerSmallID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref questMarkerSmallID, 256u);
		}
	}

	public NetworkInstanceId NetworkquestMarkerSmall2ID
	{
		get
		{
			return questMarkerSmall2ID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref questMarkerSmall2ID, 512u);
		}
	}

	public NetworkInstanceId NetworkquestMarkerTextID
	{
		get
		{
			return questMarkerTextID;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref questMarkerTextID, 1024u);
		}
	}

	public bool NetworkcontrolledByServer
	{
		get
		{
			return controlledByServer;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref controlledByServer, 2048u);
		}
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// With forceAll, every field goes out in declaration order with no mask in front. This is
		// the layout that OnDeserialize expects when initialState is true.
		if (forceAll)
		{
			// questNum is cast to uint so it can be packed, and the reader casts it back to int.
			// For example, -1 is sent as 4294967295 and comes back as -1.
			writer.WritePackedUInt32((uint)questNum);
			writer.Write(giver);
			writer.Write(ender);
			writer.Write(target);
			writer.Write(nonQuestObject);
			writer.Write(nonQuestAgent);
			writer.Write(homeBaseMarkerType);
			writer.Write(myObjectID);
			writer.Write(questMarkerSmallID);
			writer.Write(questMarkerSmall2ID);
			writer.Write(questMarkerTextID);
			writer.Write(controlledByServer);
			return true;
		}
		// result records whether the mask has been written yet, so the mask goes out just once,
		// ahead of the first dirty field.
		bool result = false;
		if ((base.syncVarDirtyBits & 1u) != 0)
		{
			if (!result)
			{
				// The whole syncVarDirtyBits value is sent as the mask. For example, with giver
				// and homeBaseMarkerType dirty the mask is 66 (2 + 64), followed by giver's bool
				// and then the string.
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.WritePackedUInt32((uint)questNum);
		}
		if ((base.syncVarDirtyBits & 2u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(giver);
		}
		if ((base.syncVarDirtyBits & 4u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(ender);
		}
		if ((base.syncVarDirtyBits & 8u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(target);
		}
		if ((base.syncVarDirtyBits & 16u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(nonQuestObject);
		}
		if ((base.syncVarDirtyBits & 32u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(nonQuestAgent);
		}
		if ((base.syncVarDirtyBits & 64u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(homeBaseMarkerType);
		}
		if ((base.syncVarDirtyBits & 128u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(myObjectID);
		}
		if ((base.syncVarDirtyBits & 256u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(questMarkerSmallID);
		}
		if ((base.syncVarDirtyBits & 512u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(questMarkerSmall2ID);
		}
		if ((base.syncVarDirtyBits & 1024u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(questMarkerTextID);
		}
		if ((base.syncVarDirtyBits & 2048u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(controlledByServer);
		}
		// When no bit is set, a mask is still written so the reader always finds one to read. The
		// method then returns false.
		if (!result)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		// The initial state is read as one block, in the same order and with the same types that
		// the forceAll branch writes.
		if (initialState)
		{
			questNum = (int)reader.ReadPackedUInt32();
			giver = reader.ReadBoolean();
			ender = reader.ReadBoolean();
			target = reader.ReadBoolean();
			nonQuestObject = reader.ReadBoolean();
			nonQuestAgent = reader.ReadBoolean();
			homeBaseMarkerType = reader.ReadString();
			myObjectID = reader.ReadNetworkId();
			questMarkerSmallID = reader.ReadNetworkId();
			questMarkerSmall2ID = reader.ReadNetworkId();
			questMarkerTextID = reader.ReadNetworkId();
			controlledByServer = reader.ReadBoolean();
			return;
		}
		// The mask is read as a packed uint and cast to int, then tested bit by bit in the
		// writer's order. Only the fields that are flagged are consumed from the stream.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			questNum = (int)reader.ReadPackedUInt32();
		}
		if ((num & 2) != 0)
		{
			giver = reader.ReadBoolean();
		}
		if ((num & 4) != 0)
		{
			ender = reader.ReadBoolean();
		}
		if ((num & 8) != 0)
		{
			target = reader.ReadBoolean();
		}
		if ((num & 16) != 0)
		{
			nonQuestObject = reader.ReadBoolean();
		}
		if ((num & 32) != 0)
		{
			nonQuestAgent = reader.ReadBoolean();
		}
		if ((num & 64) != 0)
		{
			homeBaseMarkerType = reader.ReadString();
		}
		if ((num & 128) != 0)
		{
			myObjectID = reader.ReadNetworkId();
		}
		if ((num & 256) != 0)
		{
			questMarkerSmallID = reader.ReadNetworkId();
		}
		if ((num & 512) != 0)
		{
			questMarkerSmall2ID = reader.ReadNetworkId();
		}
		if ((num & 1024) != 0)
		{
			questMarkerTextID = reader.ReadNetworkId();
		}
		// 2048 is the highest bit, so nothing beyond controlledByServer is read.
		if ((num & 2048) != 0)
		{
			controlledByServer = reader.ReadBoolean();
		}
	}
}
