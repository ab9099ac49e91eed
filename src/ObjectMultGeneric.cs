/*
 * Keeps seven synchronised fields for this object and replicates them through UNET's OnSerialize
 * and OnDeserialize hooks. Five flags are packed as bits 0–4 of boolsPack2 and four small integers
 * as bytes 0–3 of intsPack5. The unpacking properties read those bits and write them back through
 * the Network* setters, so each change also sets that field's dirty bit. OnSerialize writes either
 * every field or a dirty mask followed by only the changed fields. OnDeserialize reads them back,
 * so both methods must keep the same field order and bit numbers.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Each SyncVar owns one dirty bit in declaration order (1, 2, 4, 8, 16, 32, 64), and those same
/// numbers link the Network* setters, OnSerialize and OnDeserialize.
/// </summary>
public class ObjectMultGeneric : ObjectMultPlayfield
{
	private void UNetVersion()
	{
	}

	[SyncVar]
	public string objectHoleType;

	[SyncVar]
	public ulong intsPack;

	/// <summary>
	/// Packs four 8-bit values: questNum in bits 0–7, startingChunk in 8–15, startingSector in
	/// 16–23 and hazardDamage in 24–31.
	/// </summary>
	[SyncVar]
	public ulong intsPack5;

	/// <summary>
	/// Holds the flags functional (bit 0), hackable (1), interactable (2), someoneInteracting (3)
	/// and noHighlighting (4).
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
	/// The underscore fields are unsynchronised copies, refreshed only when a packed property is
	/// read or written; OnDeserialize does not touch them, so they can lag behind the packed
	/// fields.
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
			// The mask clears bit 0 and the flag is ORed back in; assigning through
			// NetworkboolsPack2 instead of the field is what marks dirty bit 8. Example:
			// boolsPack2 = 6, value true gives (6 & ~1) | 1 = 7.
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
			// Same pattern on bit 1: with boolsPack2 = 7 and value false, (7 & ~2) | 0 = 5.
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
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967279u) | (Convert.ToUInt32(value) << 4));
			this._noHighlighting = value;
		}
	}

	public int questNum
	{
		get
		{
			// Only the low byte is returned, so the result is always in 0..255.
			this._questNum = (int)(this.intsPack5 & 255UL);
			return (int)(this.intsPack5 & 255UL);
		}
		set
		{
			// The mask clears bits 0–7, but value is not trimmed, so a value above 255 spills into
			// the next fields and a negative one is sign-extended through the long cast into all
			// upper bits.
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
			// Example: intsPack5 = 5 (questNum 5) and startingChunk = 3 give (5 & ~0xFF00) | (3 <<
			// 8) = 773, which still reads back questNum 5 and startingChunk 3.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073709486335UL) | (ulong)((long)value << 8));
			this._startingChunk = value;
		}
	}

	public int startingSector
	{
		get
		{
			this._startingSector = (int)(this.intsPack5 >> 16 & 255UL);
			// Shifting first and masking the int gives the same byte as the 64-bit form on the
			// line above.
			return (int)(this.intsPack5 >> 16) & 255;
		}
		set
		{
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
			// The mask clears bits 24–31 before the shifted value is ORed in.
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
			// SetSyncVar stores the value and sets dirty bit 1 only when it differs from the
			// current one.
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
		// Base state is written first, so the reader's base.OnDeserialize consumes it before these
		// fields.
		bool result = base.OnSerialize(writer, forceAll);
		// The full path writes no mask, only all seven fields in a fixed order, and it must match
		// the initialState branch of OnDeserialize.
		if (forceAll)
		{
			writer.Write(this.objectHoleType);
			writer.WritePackedUInt64(this.intsPack);
			writer.WritePackedUInt64(this.intsPack5);
			writer.WritePackedUInt32(this.boolsPack2);
			writer.Write(this.objectName);
			writer.Write(this.startingChunkRealDescription);
			writer.Write(this.startingPosition);
			return true;
		}
		// flag records whether the mask has been written; it goes out once, just before the first
		// dirty field, so the reader always finds the mask ahead of any value.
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
		// With nothing dirty the mask is still written, because the non-initial path of
		// OnDeserialize always reads one mask.
		if (!flag)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return flag || result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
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
		// Fields are assigned directly rather than through the Network* setters, so receiving an
		// update sets no dirty bits here.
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
	/// Only forwards to the base class.
	/// </summary>
	public override void PreStartClient()
	{
		base.PreStartClient();
	}
}
