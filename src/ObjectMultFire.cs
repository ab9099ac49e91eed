/*
 * Holds ten UNET SyncVar fields and keeps them in step between server and clients. Five flags live
 * in bits 0–4 of boolsPack2 and four small integers in bytes 0–3 of intsPack5. Their properties
 * decode the packed word on each read and re-encode it through the Network-prefixed setters, each
 * of which gives SetSyncVar its own dirty bit from 1 to 512. OnSerialize and OnDeserialize handle
 * the base class's data first, then either every field or only the dirty ones, in one fixed order
 * that both must share.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultFire : ObjectMultPlayfield
{
	/// <summary>
	/// Bit 0 of boolsPack2. Every get and set also copies the result into _functional.
	/// </summary>
	public bool functional
	{
		get
		{
			this._functional = ((this.boolsPack2 & 1u) != 0u);
			return (this.boolsPack2 & 1u) != 0u;
		}
		set
		{
			// The mask clears bit 0 alone and the OR sets it from the bool, where true is 1; for
			// example, with boolsPack2 = 6, setting true gives 7. Writing through
			// NetworkboolsPack2 is what flags dirty bit 64 for sending.
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967294u) | Convert.ToUInt32(value));
			this._functional = value;
		}
	}

	public bool hackable
	{
		get
		{
			this._hackable = ((this.boolsPack2 >> 1 & 1u) != 0u);
			return (this.boolsPack2 >> 1 & 1u) != 0u;
		}
		set
		{
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967293u) | Convert.ToUInt32(value) << 1);
			this._hackable = value;
		}
	}

	public bool interactable
	{
		get
		{
			this._interactable = ((this.boolsPack2 >> 2 & 1u) != 0u);
			return (this.boolsPack2 >> 2 & 1u) != 0u;
		}
		set
		{
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967291u) | Convert.ToUInt32(value) << 2);
			this._interactable = value;
		}
	}

	public bool someoneInteracting
	{
		get
		{
			this._someoneInteracting = ((this.boolsPack2 >> 3 & 1u) != 0u);
			return (this.boolsPack2 >> 3 & 1u) != 0u;
		}
		set
		{
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967287u) | Convert.ToUInt32(value) << 3);
			this._someoneInteracting = value;
		}
	}

	/// <summary>
	/// Bit 4, the highest flag used here; bits 5–31 pass through every setter unchanged.
	/// </summary>
	public bool noHighlighting
	{
		get
		{
			this._noHighlighting = ((this.boolsPack2 >> 4 & 1u) != 0u);
			return (this.boolsPack2 >> 4 & 1u) != 0u;
		}
		set
		{
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967279u) | Convert.ToUInt32(value) << 4);
			this._noHighlighting = value;
		}
	}

	/// <summary>
	/// Byte 0 of intsPack5, so a read always returns 0–255.
	/// </summary>
	public int questNum
	{
		get
		{
			this._questNum = (int)(this.intsPack5 & 255uL);
			return (int)(this.intsPack5 & 255uL);
		}
		set
		{
			// The mask clears only the low 8 bits and the value is not masked, so out-of-range
			// input spills upward. For example, questNum = 300 (0x12C) also sets bit 8, the low
			// bit of startingChunk, and a negative value sign-extends and sets every higher bit.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073709551360uL) | (ulong)((long)value));
			this._questNum = value;
		}
	}

	public int startingChunk
	{
		get
		{
			this._startingChunk = (int)(this.intsPack5 >> 8 & 255uL);
			return (int)(this.intsPack5 >> 8 & 255uL);
		}
		set
		{
			// Clears bits 8–15, then ORs in the shifted value; for example, startingChunk = 3 adds
			// 0x300. Values above 255 reach into startingSector.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073709486335uL) | (ulong)((long)value) << 8);
			this._startingChunk = value;
		}
	}

	public int startingSector
	{
		get
		{
			this._startingSector = (int)(this.intsPack5 >> 16 & 255uL);
			return (int)(this.intsPack5 >> 16) & 255;
		}
		set
		{
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073692839935uL) | (ulong)((long)value) << 16);
			this._startingSector = value;
		}
	}

	/// <summary>
	/// Bits 24–31; none of the four setters touches bits 32–63 of intsPack5.
	/// </summary>
	public int hazardDamage
	{
		get
		{
			this._hazardDamage = (int)(this.intsPack5 >> 24 & 255uL);
			return (int)(this.intsPack5 >> 24) & 255;
		}
		set
		{
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744069431361535uL) | (ulong)((long)value) << 24);
			this._hazardDamage = value;
		}
	}

	private void UNetVersion()
	{
	}

	/// <summary>
	/// SetSyncVar stores the value and, when it differs, raises the given dirty bit (1 here) so the
	/// next delta update includes it. Assigning burningObjectID directly skips that.
	/// </summary>
	public NetworkInstanceId NetworkburningObjectID
	{
		get
		{
			return this.burningObjectID;
		}
		[param: In]
		set
		{
			base.SetSyncVar<NetworkInstanceId>(value, ref this.burningObjectID, 1U);
		}
	}

	public bool Networkdestroying
	{
		get
		{
			return this.destroying;
		}
		[param: In]
		set
		{
			base.SetSyncVar<bool>(value, ref this.destroying, 2U);
		}
	}

	public int NetworktimesDamaged
	{
		get
		{
			return this.timesDamaged;
		}
		[param: In]
		set
		{
			base.SetSyncVar<int>(value, ref this.timesDamaged, 4U);
		}
	}

	public Vector3 NetworkfireParticlesPosition
	{
		get
		{
			return this.fireParticlesPosition;
		}
		[param: In]
		set
		{
			base.SetSyncVar<Vector3>(value, ref this.fireParticlesPosition, 8U);
		}
	}

	/// <summary>
	/// intsPack has no decoding property in this class; it is only stored and sent under dirty bit
	/// 16.
	/// </summary>
	public ulong NetworkintsPack
	{
		get
		{
			return this.intsPack;
		}
		[param: In]
		set
		{
			base.SetSyncVar<ulong>(value, ref this.intsPack, 16U);
		}
	}

	public ulong NetworkintsPack5
	{
		get
		{
			return this.intsPack5;
		}
		[param: In]
		set
		{
			base.SetSyncVar<ulong>(value, ref this.intsPack5, 32U);
		}
	}

	public uint NetworkboolsPack2
	{
		get
		{
			return this.boolsPack2;
		}
		[param: In]
		set
		{
			base.SetSyncVar<uint>(value, ref this.boolsPack2, 64U);
		}
	}

	public string NetworkobjectName
	{
		get
		{
			return this.objectName;
		}
		[param: In]
		set
		{
			base.SetSyncVar<string>(value, ref this.objectName, 128U);
		}
	}

	public string NetworkstartingChunkRealDescription
	{
		get
		{
			return this.startingChunkRealDescription;
		}
		[param: In]
		set
		{
			base.SetSyncVar<string>(value, ref this.startingChunkRealDescription, 256U);
		}
	}

	public Vector2 NetworkstartingPosition
	{
		get
		{
			return this.startingPosition;
		}
		[param: In]
		set
		{
			base.SetSyncVar<Vector2>(value, ref this.startingPosition, 512U);
		}
	}

	/// <summary>
	/// Returns true if anything was written: always on forceAll, otherwise when a field here was
	/// dirty or the base wrote data.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool flag = base.OnSerialize(writer, forceAll);
		// Spawn path: every field goes out in fixed order with no mask, and the initialState
		// branch of OnDeserialize reads it back.
		if (forceAll)
		{
			writer.Write(this.burningObjectID);
			writer.Write(this.destroying);
			writer.WritePackedUInt32((uint)this.timesDamaged);
			writer.Write(this.fireParticlesPosition);
			writer.WritePackedUInt64(this.intsPack);
			writer.WritePackedUInt64(this.intsPack5);
			writer.WritePackedUInt32(this.boolsPack2);
			writer.Write(this.objectName);
			writer.Write(this.startingChunkRealDescription);
			writer.Write(this.startingPosition);
			return true;
		}
		// flag2 makes the dirty mask appear once, right before the first dirty value.
		bool flag2 = false;
		if ((base.syncVarDirtyBits & 1U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.burningObjectID);
		}
		if ((base.syncVarDirtyBits & 2U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.destroying);
		}
		if ((base.syncVarDirtyBits & 4U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// A negative timesDamaged is sent as a large uint and cast back to the same int on
			// read; for example, -1 travels as 4294967295.
			writer.WritePackedUInt32((uint)this.timesDamaged);
		}
		if ((base.syncVarDirtyBits & 8U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.fireParticlesPosition);
		}
		if ((base.syncVarDirtyBits & 16U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack);
		}
		if ((base.syncVarDirtyBits & 32U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt64(this.intsPack5);
		}
		if ((base.syncVarDirtyBits & 64U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32(this.boolsPack2);
		}
		if ((base.syncVarDirtyBits & 128U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.objectName);
		}
		if ((base.syncVarDirtyBits & 256U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 512U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.startingPosition);
		}
		// Even when none of bits 1–512 is dirty, the mask is still written, so OnDeserialize
		// always has one to read.
		if (!flag2)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return flag2 || flag;
	}

	/// <summary>
	/// Reads in exactly OnSerialize's order, base data first; a change to the order in one method
	/// must be made in the other.
	/// </summary>
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		if (initialState)
		{
			// Fields are set directly, not through the Network setters, so nothing is marked dirty
			// on the receiving side.
			this.burningObjectID = reader.ReadNetworkId();
			this.destroying = reader.ReadBoolean();
			this.timesDamaged = (int)reader.ReadPackedUInt32();
			this.fireParticlesPosition = reader.ReadVector3();
			this.intsPack = reader.ReadPackedUInt64();
			this.intsPack5 = reader.ReadPackedUInt64();
			this.boolsPack2 = reader.ReadPackedUInt32();
			this.objectName = reader.ReadString();
			this.startingChunkRealDescription = reader.ReadString();
			this.startingPosition = reader.ReadVector2();
			return;
		}
		// Applies only the flagged fields; for example, a mask of 96 (32 + 64) updates intsPack5
		// and boolsPack2 and leaves the rest unchanged.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			this.burningObjectID = reader.ReadNetworkId();
		}
		if ((num & 2) != 0)
		{
			this.destroying = reader.ReadBoolean();
		}
		if ((num & 4) != 0)
		{
			this.timesDamaged = (int)reader.ReadPackedUInt32();
		}
		if ((num & 8) != 0)
		{
			this.fireParticlesPosition = reader.ReadVector3();
		}
		if ((num & 16) != 0)
		{
			this.intsPack = reader.ReadPackedUInt64();
		}
		if ((num & 32) != 0)
		{
			this.intsPack5 = reader.ReadPackedUInt64();
		}
		if ((num & 64) != 0)
		{
			this.boolsPack2 = reader.ReadPackedUInt32();
		}
		if ((num & 128) != 0)
		{
			this.objectName = reader.ReadString();
		}
		if ((num & 256) != 0)
		{
			this.startingChunkRealDescription = reader.ReadString();
		}
		if ((num & 512) != 0)
		{
			this.startingPosition = reader.ReadVector2();
		}
	}

	public override void PreStartClient()
	{
		base.PreStartClient();
	}

	[SyncVar]
	public NetworkInstanceId burningObjectID;

	[SyncVar]
	public bool destroying;

	[SyncVar]
	public int timesDamaged;

	[SyncVar]
	public Vector3 fireParticlesPosition;

	[SyncVar]
	public ulong intsPack;

	[SyncVar]
	public ulong intsPack5;

	[SyncVar]
	public uint boolsPack2;

	[SyncVar]
	public string objectName;

	[SyncVar]
	public string startingChunkRealDescription;

	[SyncVar]
	public Vector2 startingPosition;

	/// <summary>
	/// Cache copies written by the packed properties and not serialized, so after a network update
	/// they can differ from boolsPack2 and intsPack5 until the property is read.
	/// </summary>
	public bool _functional;

	public bool _hackable;

	public bool _interactable;

	public bool _someoneInteracting;

	public bool _noHighlighting;

	public int _questNum;

	public int _startingChunk;

	public int _startingSector;

	public int _hazardDamage;
}
