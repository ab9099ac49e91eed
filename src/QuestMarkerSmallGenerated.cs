/*
 * Exposes the four synced fields of QuestMarkerSmall (questMarkerID, markerName, minimapBig,
 * controlledByServer) through Network properties, and reads and writes those fields over the
 * network. Each setter goes through SetSyncVar with its own bit: 1, 2, 4 and 8. OnSerialize sends
 * either all four fields or a dirty mask followed by only the flagged fields. OnDeserialize reads
 * back in the same order with the same bit meanings. A field added or reordered in one place must
 * be matched in the setters, the writer and the reader.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The UNet weaver output for QuestMarkerSmall's SyncVars: a Network setter per field that marks its dirty bit, and the serialisers that send the dirty fields to clients in declaration order.
/// </summary>
public partial class QuestMarkerSmall : NetworkBehaviour
{
	public NetworkInstanceId NetworkquestMarkerID
	{
		get
		{
			return questMarkerID;
		}
		[param: In]
		set
		{
			// Assigning through this property rather than the field is what sets bit 1; a direct
			// write to questMarkerID is not flagged for sending.
			SetSyncVar(value, ref questMarkerID, 1u);
		}
	}

	public string NetworkmarkerName
	{
		get
		{
			return markerName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref markerName, 2u);
		}
	}

	public bool NetworkminimapBig
	{
		get
		{
			return minimapBig;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref minimapBig, 4u);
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
			SetSyncVar(value, ref controlledByServer, 8u);
		}
	}

	/// <summary>
	/// A full write has no mask, matching OnDeserialize's initialState branch, which reads four
	/// values straight. Otherwise the mask is written once, before the first dirty field. Example:
	/// with bits 2 and 8 dirty, the writer sends mask 10, then markerName, then controlledByServer,
	/// and returns true.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		if (forceAll)
		{
			writer.Write(questMarkerID);
			writer.Write(markerName);
			writer.Write(minimapBig);
			writer.Write(controlledByServer);
			return true;
		}
		bool result = false;
		if ((base.syncVarDirtyBits & 1u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(questMarkerID);
		}
		if ((base.syncVarDirtyBits & 2u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(markerName);
		}
		if ((base.syncVarDirtyBits & 4u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(minimapBig);
		}
		if ((base.syncVarDirtyBits & 8u) != 0)
		{
			if (!result)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				result = true;
			}
			writer.Write(controlledByServer);
		}
		// Even when nothing is dirty the mask (0) is still written, so the reader's
		// ReadPackedUInt32 always has a value; false reports that no field changed.
		if (!result)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		if (initialState)
		{
			questMarkerID = reader.ReadNetworkId();
			markerName = reader.ReadString();
			minimapBig = reader.ReadBoolean();
			controlledByServer = reader.ReadBoolean();
			return;
		}
		// The mask is tested bit by bit in the writer's order, so each value read lines up with
		// the field that was written.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			questMarkerID = reader.ReadNetworkId();
		}
		if ((num & 2) != 0)
		{
			markerName = reader.ReadString();
		}
		if ((num & 4) != 0)
		{
			minimapBig = reader.ReadBoolean();
		}
		if ((num & 8) != 0)
		{
			controlledByServer = reader.ReadBoolean();
		}
	}
}
