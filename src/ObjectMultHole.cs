/*
 * Replicates this object's state through seven UNET sync variables, using the same bit layout and
 * wire order as ObjectMultGeneric. Five flags share bits 0–4 of boolsPack2, and four byte-sized
 * integers share intsPack5. Each packing property works by masking and shifting, and it assigns
 * through a Network* setter so that the changed field is flagged dirty. OnSerialize emits either
 * all fields or a mask plus the dirty fields, and OnDeserialize must read them in that exact
 * order.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The dirty bits 1 to 64 follow field declaration order and must stay aligned across setters,
/// writer and reader.
/// </summary>
public class ObjectMultHole : ObjectMultPlayfield
{
	private void UNetVersion()
	{
	}

	[SyncVar]
	public string objectHoleType;

	[SyncVar]
	public ulong intsPack;

	/// <summary>
	/// Byte layout: questNum bits 0–7, startingChunk 8–15, startingSector 16–23, hazardDamage
	/// 24–31.
	/// </summary>
	[SyncVar]
	public ulong intsPack5;

	/// <summary>
	/// Bit layout: functional 0, hackable 1, interactable 2, someoneInteracting 3, noHighlighting
	/// 4.
	/// </summary>
	[SyncVar]
	public uint boolsPack2;

	[SyncVar]
	public string objectName;

	[SyncVar]
	public string startingChunkRealDescription;

	[SyncVar]
	public Vector2 startingPosition;

	/// <summary>
	/// Local copies that are updated only by the packed properties; they are not sent over the
	/// network.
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

	public bool functional
	{
		get
		{
			this._functional = ((this.boolsPack2 & 1u) != 0u);
			return (this.boolsPack2 & 1u) != 0u;
		}
		set
		{
			// Example: boolsPack2 = 0 and functional = true give (0 & ~1) | 1 = 1; going through
			// NetworkboolsPack2 sets dirty bit 8.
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
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967293u) | (Convert.ToUInt32(value) << 1));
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
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967291u) | (Convert.ToUInt32(value) << 2));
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
			// Bit 3: with boolsPack2 = 1 and value true, (1 & ~8) | 8 = 9.
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967287u) | (Convert.ToUInt32(value) << 3));
			this._someoneInteracting = value;
		}
	}

	public bool noHighlighting
	{
		get
		{
			this._noHighlighting = ((this.boolsPack2 >> 4 & 1u) != 0u);
			return (this.boolsPack2 >> 4 & 1u) != 0u;
		}
		set
		{
			// Clearing bit 4 first lets false overwrite a previous true.
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967279u) | (Convert.ToUInt32(value) << 4));
			this._noHighlighting = value;
		}
	}

	public int questNum
	{
		get
		{
			this._questNum = (int)(this.intsPack5 & 255UL);
			return (int)(this.intsPack5 & 255UL);
		}
		set
		{
			// The value is ORed in untrimmed, so only 0..255 leaves startingChunk and the other
			// bytes intact.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073709551360UL) | (ulong)((long)value));
			this._questNum = value;
		}
	}

	public int startingChunk
	{
		get
		{
			this._startingChunk = (int)(this.intsPack5 >> 8 & 255UL);
			return (int)(this.intsPack5 >> 8 & 255UL);
		}
		set
		{
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073709486335UL) | (ulong)((long)value << 8));
			this._startingChunk = value;
		}
	}

	public int startingSector
	{
		get
		{
			this._startingSector = (int)(this.intsPack5 >> 16 & 255UL);
			return (int)(this.intsPack5 >> 16) & 255;
		}
		set
		{
			// Example: intsPack5 = 773 and startingSector = 2 give 773 | (2 << 16) = 131845, and
			// startingChunk still reads 3.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073692839935UL) | (ulong)((long)value << 16));
			this._startingSector = value;
		}
	}

	public int hazardDamage
	{
		get
		{
			this._hazardDamage = (int)(this.intsPack5 >> 24 & 255UL);
			return (int)(this.intsPack5 >> 24) & 255;
		}
		set
		{
			// Mask ~0xFF000000 empties bits 24–31, and the higher bits stay unchanged.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744069431361535UL) | (ulong)((long)value << 24));
			this._hazardDamage = value;
		}
	}

	public string NetworkobjectHoleType
	{
		get
		{
			return this.objectHoleType;
		}
		[param: In]
		set
		{
			base.SetSyncVar<string>(value, ref this.objectHoleType, 1U);
		}
	}

	public ulong NetworkintsPack
	{
		get
		{
			return this.intsPack;
		}
		[param: In]
		set
		{
			base.SetSyncVar<ulong>(value, ref this.intsPack, 2U);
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
			// Dirty bit 4 is shared by all four packed integers, so changing any of them resends
			// the whole ulong.
			base.SetSyncVar<ulong>(value, ref this.intsPack5, 4U);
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
			base.SetSyncVar<uint>(value, ref this.boolsPack2, 8U);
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
			base.SetSyncVar<string>(value, ref this.objectName, 16U);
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
			base.SetSyncVar<string>(value, ref this.startingChunkRealDescription, 32U);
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
			base.SetSyncVar<Vector2>(value, ref this.startingPosition, 64U);
		}
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// Base data comes first on the wire, matching the base.OnDeserialize call on the reader
		// side.
		bool result = base.OnSerialize(writer, forceAll);
		if (forceAll)
		{
			writer.Write(this.objectHoleType);
			writer.WritePackedUInt64(this.intsPack);
			writer.WritePackedUInt64(this.intsPack5);
			writer.WritePackedUInt32(this.boolsPack2);
			writer.Write(this.objectName);
			writer.Write(this.startingChunkRealDescription);
			writer.Write(this.startingPosition);
			// The full snapshot always reports a change.
			return true;
		}
		// The mask is written lazily, before the first dirty field, and it is never written twice.
		bool flag = false;
		if ((base.syncVarDirtyBits & 1U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.Write(this.objectHoleType);
		}
		if ((base.syncVarDirtyBits & 2U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.WritePackedUInt64(this.intsPack);
		}
		if ((base.syncVarDirtyBits & 4U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.WritePackedUInt64(this.intsPack5);
		}
		if ((base.syncVarDirtyBits & 8U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.WritePackedUInt32(this.boolsPack2);
		}
		if ((base.syncVarDirtyBits & 16U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.Write(this.objectName);
		}
		if ((base.syncVarDirtyBits & 32U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.Write(this.startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 64U) != 0U)
		{
			if (!flag)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag = true;
			}
			writer.Write(this.startingPosition);
		}
		// A clean object still sends its mask so that the reader's unconditional ReadPackedUInt32
		// stays in step.
		if (!flag)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		// Reports a change if this class wrote any field or the base did.
		return flag || result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		// Initial state carries no mask and reads all fields in the forceAll order.
		if (initialState)
		{
			this.objectHoleType = reader.ReadString();
			this.intsPack = reader.ReadPackedUInt64();
			this.intsPack5 = reader.ReadPackedUInt64();
			this.boolsPack2 = reader.ReadPackedUInt32();
			this.objectName = reader.ReadString();
			this.startingChunkRealDescription = reader.ReadString();
			this.startingPosition = reader.ReadVector2();
			return;
		}
		// Each set bit selects one field, tested in the same ascending order the writer used.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			this.objectHoleType = reader.ReadString();
		}
		if ((num & 2) != 0)
		{
			this.intsPack = reader.ReadPackedUInt64();
		}
		if ((num & 4) != 0)
		{
			this.intsPack5 = reader.ReadPackedUInt64();
		}
		if ((num & 8) != 0)
		{
			this.boolsPack2 = reader.ReadPackedUInt32();
		}
		if ((num & 16) != 0)
		{
			this.objectName = reader.ReadString();
		}
		if ((num & 32) != 0)
		{
			this.startingChunkRealDescription = reader.ReadString();
		}
		if ((num & 64) != 0)
		{
			this.startingPosition = reader.ReadVector2();
		}
	}

	/// <summary>
	/// Adds nothing beyond the base call.
	/// </summary>
	public override void PreStartClient()
	{
		base.PreStartClient();
	}
}
