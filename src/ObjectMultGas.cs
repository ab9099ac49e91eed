/*
 * Syncs ten SyncVar fields from server to clients, using the same flag bits in boolsPack2 and byte
 * fields in intsPack5 as ObjectMultFire, with its own cache fields. Its first four fields differ:
 * destroying, gasParticlesPosition, gasEffect and particlesFading take dirty bits 1 to 8.
 * OnSerialize writes the base data, then either all fields on spawn or a dirty mask followed by
 * each changed field, and OnDeserialize must read them back in that same order.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultGas : ObjectMultPlayfield
{
	/// <summary>
	/// Reads bit 0 of boolsPack2 and stores the result in _functional on both get and set.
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
			// Clearing bit 0 with ~1 and OR-ing in the bool keeps the other flags; for example,
			// boolsPack2 = 9 set to false gives 8. The Network setter flags dirty bit 64 when the
			// word changes.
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
			// Bit 1: the 0 or 1 from Convert.ToUInt32 is shifted left by one into the bit the mask
			// just cleared.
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

	public bool noHighlighting
	{
		get
		{
			this._noHighlighting = ((this.boolsPack2 >> 4 & 1u) != 0u);
			return (this.boolsPack2 >> 4 & 1u) != 0u;
		}
		set
		{
			// Bit 4; the bits above it stay as they were.
			this.NetworkboolsPack2 = Convert.ToUInt32((this.boolsPack2 & 4294967279u) | Convert.ToUInt32(value) << 4);
			this._noHighlighting = value;
		}
	}

	/// <summary>
	/// Byte 0 of intsPack5; the mask limits reads to 0–255.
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
			// The value goes in unmasked, so only 0–255 leaves the neighbouring fields intact. 256
			// sets bit 8 and changes startingChunk, and a negative value fills all higher bits
			// through sign extension.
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
			// Clears bits 8–15 and ORs in value << 8; for example, startingChunk = 5 contributes
			// 0x500.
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
			// Bits 16–23: startingSector = 2 contributes 0x20000, and values over 255 spill into
			// hazardDamage.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744073692839935uL) | (ulong)((long)value) << 16);
			this._startingSector = value;
		}
	}

	public int hazardDamage
	{
		get
		{
			this._hazardDamage = (int)(this.intsPack5 >> 24 & 255uL);
			return (int)(this.intsPack5 >> 24) & 255;
		}
		set
		{
			// Bits 24–31; a value over 255 reaches bit 32 and above, which no property here
			// decodes.
			this.NetworkintsPack5 = ((this.intsPack5 & 18446744069431361535uL) | (ulong)((long)value) << 24);
			this._hazardDamage = value;
		}
	}

	private void UNetVersion()
	{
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
			// Dirty bit 1. SetSyncVar assigns and flags the bit only when the new value differs,
			// so writing the same value raises no dirty bit.
			base.SetSyncVar<bool>(value, ref this.destroying, 1U);
		}
	}

	public Vector3 NetworkgasParticlesPosition
	{
		get
		{
			return this.gasParticlesPosition;
		}
		[param: In]
		set
		{
			base.SetSyncVar<Vector3>(value, ref this.gasParticlesPosition, 2U);
		}
	}

	public string NetworkgasEffect
	{
		get
		{
			return this.gasEffect;
		}
		[param: In]
		set
		{
			base.SetSyncVar<string>(value, ref this.gasEffect, 4U);
		}
	}

	public bool NetworkparticlesFading
	{
		get
		{
			return this.particlesFading;
		}
		[param: In]
		set
		{
			base.SetSyncVar<bool>(value, ref this.particlesFading, 8U);
		}
	}

	/// <summary>
	/// intsPack travels under dirty bit 16 but has no decoding property in this class.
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
	/// The result is true when data was written: always for forceAll, otherwise when a field here
	/// was dirty or base.OnSerialize returned true.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool flag = base.OnSerialize(writer, forceAll);
		// Full state for spawn: all ten fields with no mask, in the order the initialState branch
		// of OnDeserialize reads them.
		if (forceAll)
		{
			writer.Write(this.destroying);
			writer.Write(this.gasParticlesPosition);
			writer.Write(this.gasEffect);
			writer.Write(this.particlesFading);
			writer.WritePackedUInt64(this.intsPack);
			writer.WritePackedUInt64(this.intsPack5);
			writer.WritePackedUInt32(this.boolsPack2);
			writer.Write(this.objectName);
			writer.Write(this.startingChunkRealDescription);
			writer.Write(this.startingPosition);
			return true;
		}
		// flag2 tracks whether the mask has gone out, so it is written exactly once, ahead of the
		// first dirty value.
		bool flag2 = false;
		if ((base.syncVarDirtyBits & 1U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.destroying);
		}
		if ((base.syncVarDirtyBits & 2U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.gasParticlesPosition);
		}
		if ((base.syncVarDirtyBits & 4U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			// Delta order follows the bit values (1, then 2, 4, 8 and so on), which is also the
			// order in which OnDeserialize tests them.
			writer.Write(this.gasEffect);
		}
		if ((base.syncVarDirtyBits & 8U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.particlesFading);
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
		// When no bit from 1 to 512 is dirty, the mask is written anyway, because OnDeserialize
		// reads one unconditionally.
		if (!flag2)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return flag2 || flag;
	}

	/// <summary>
	/// Base data is read first to match OnSerialize; reading in any other order would misalign
	/// every later field.
	/// </summary>
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		if (initialState)
		{
			// Assigns the backing fields directly, so the client raises no dirty bits and the
			// underscore caches refresh only on the next property read.
			this.destroying = reader.ReadBoolean();
			this.gasParticlesPosition = reader.ReadVector3();
			this.gasEffect = reader.ReadString();
			this.particlesFading = reader.ReadBoolean();
			this.intsPack = reader.ReadPackedUInt64();
			this.intsPack5 = reader.ReadPackedUInt64();
			this.boolsPack2 = reader.ReadPackedUInt32();
			this.objectName = reader.ReadString();
			this.startingChunkRealDescription = reader.ReadString();
			this.startingPosition = reader.ReadVector2();
			return;
		}
		// Mask example: 5 (1 + 4) updates destroying and gasEffect only.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			this.destroying = reader.ReadBoolean();
		}
		if ((num & 2) != 0)
		{
			this.gasParticlesPosition = reader.ReadVector3();
		}
		if ((num & 4) != 0)
		{
			this.gasEffect = reader.ReadString();
		}
		if ((num & 8) != 0)
		{
			this.particlesFading = reader.ReadBoolean();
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

	/// <summary>
	/// Only forwards to the base hook.
	/// </summary>
	public override void PreStartClient()
	{
		base.PreStartClient();
	}

	[SyncVar]
	public bool destroying;

	[SyncVar]
	public Vector3 gasParticlesPosition;

	[SyncVar]
	public string gasEffect;

	[SyncVar]
	public bool particlesFading;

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
	/// Copies kept by the packed properties. They are not synced, so they can lag behind boolsPack2
	/// and intsPack5 after an update until the property is read.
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
