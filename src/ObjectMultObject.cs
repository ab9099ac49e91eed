/*
 * Keeps an object's state in step between a UNet server and its clients, and passes visual changes
 * on the object to the client-side copies. The server writes state through the Network-prefixed
 * setters or the bit-packed properties, and each write raises a dirty bit. OnSerialize then sends
 * either every field or only the dirty ones, and OnDeserialize reads them back in the same order.
 * Small integers and flags share three packed fields, intsPack5, intsPack6 and boolsPack2, which
 * the properties slice apart with shifts and masks. Server-side wrappers such as SetObjectSprite
 * call CallRpc methods that build a message by hand, and the static constructor registers Invoke
 * handlers that unpack that message on each client and pass it on, mostly to objectReal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

#pragma warning disable 618

/// <summary>
/// Sync-var deltas go out on channel 3, no more often than every 0.1 seconds. GetNetworkChannel
/// returns the same 3 and has to stay in line with this attribute.
/// </summary>
[NetworkSettings(channel = 3, sendInterval = 0.1f)]
public class ObjectMultObject : ObjectMultPlayfield
{
	/// <summary>
	/// The declaration order of these SyncVars sets their dirty bits: objectFloat1 is 1u, and each
	/// field after it doubles the bit, up to vector2_4 at 0x40000000. That makes 31 fields, so the
	/// one-bit masks in the Network properties, the write order in OnSerialize and the read order
	/// in OnDeserialize all depend on this order. Moving, adding or removing a field means changing
	/// all three places together.
	/// </summary>
	[SyncVar] public float objectFloat1; [SyncVar] public float objectFloat2; [SyncVar] public string objectString1; [SyncVar] public string objectString2; [SyncVar] public ulong intsPack; [SyncVar] public ulong intsPack5; [SyncVar] public ulong intsPack6; [SyncVar] public uint boolsPack2; [SyncVar] public string objectName; [SyncVar] public string startingChunkRealDescription; [SyncVar] public Vector2 startingPosition; [SyncVar] public string chestItem1; [SyncVar] public string chestItem2; [SyncVar] public string chestItem3; [SyncVar] public Vector2 startingBoxColliderSize; [SyncVar] public Vector2 startingBoxColliderOffset; [SyncVar] public Vector2 startingSpriteBoxColliderSize; [SyncVar] public Vector2 startingSpriteBoxColliderOffset; [SyncVar] public Vector2 startingObjectSpritePosition; [SyncVar] public float damageTotal; [SyncVar] public NetworkInstanceId objectAgentID; [SyncVar] public string startingObjectSprite; [SyncVar] public NetworkInstanceId trapSwitch; [SyncVar] public NetworkInstanceId networkInstanceId2; [SyncVar] public NetworkInstanceId networkInstanceId3; [SyncVar] public Color color1; [SyncVar] public NetworkInstanceId networkInstanceId1; [SyncVar] public Vector2 vector2_1; [SyncVar] public Vector2 vector2_2; [SyncVar] public Vector2 vector2_3; [SyncVar] public Vector2 vector2_4;

#pragma warning disable 0414
	/// <summary>
	/// These underscore fields are local mirrors and are never synced. A packed property refreshes
	/// its mirror each time it is read or written, so a mirror holds only the value from the last
	/// access on this machine. A client that receives a new pack keeps a stale mirror until the
	/// property is read again.
	/// </summary>
	public bool _functional; public bool _hackable; public bool _interactable; public bool _someoneInteracting; public bool _noHighlighting; public int _questNum; public int _startingChunk; public int _startingSector; public int _hazardDamage; public bool _bool5; public bool _usedObject; public bool _questChest; public bool _noLight; public bool _fireProof; public bool _damageAccumulates; public bool _hasParticleEffect; public bool _onFire; public bool _destroyed; public bool _cantMakeFollowersAttack; public bool _bool1; public bool _bool2; public bool _bool3; public bool _bool4; public bool _shiftedS; public int _damageThreshold; public int _prisonObject; public int _owner; public int _direction; public int _objectInt1; public int _objectInt2; public int _objectInt3; public int _objectInt4; public int _objectInt5; public int _objectInt6; public int _objectInt7; public int _objectInt8;
#pragma warning restore 0414

	/// <summary>
	/// Clears the particle and fire flags on ora and empties its three chest item strings. The
	/// strings are assigned through the Network setters, which route through SetSyncVar so the
	/// change is flagged for the next delta.
	/// </summary>
	public void RevertAllVars ()
	{
		ora.hasParticleEffect = false;
		ora.onFire = false;

		ora.NetworkchestItem1 = "";
		ora.NetworkchestItem2 = "";
		ora.NetworkchestItem3 = "";
	}

	/// <summary>
	/// A host runs as both server and client, so it receives its own ClientRpc too. The
	/// gc.serverPlayer check keeps the host from acting on it, and the null check covers a client
	/// that has no objectReal.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyLightReal ()
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.DestroyLightReal ();
		}
	}

	/// <summary>
	/// Converts the effect name to a small integer so the RPC sends a packed number and not a
	/// string. effectNum starts at 0, so any name other than "FlashingRepeatedly" is also sent as
	/// 0, and clients then play FlashingRepeatedly for it.
	/// </summary>
	public void PlayObjectSpriteEffect (string effectType)
	{
		int effectNum = 0;

		if (effectType == "FlashingRepeatedly")
			effectNum = 0;
		
		// Only a multiplayer server sends the effect. In any other mode this call does nothing.
		if (gc.multiplayerMode && gc.serverPlayer)
			CallRpcPlayObjectSpriteEffect (effectNum);
	}

	[ClientRpc]
	public void RpcPlayObjectSpriteEffect (int effectNum)
	{
		bool startFirst = false;
		string effectType = "";

		// Reverses the sender's mapping. Code 0 becomes "FlashingRepeatedly", and any other code
		// leaves the empty string, which is still passed to objectReal.
		if (effectNum == 0)
			effectType = "FlashingRepeatedly";
		
		if (!gc.serverPlayer && startFirst == false && objectReal != null)
		{
			objectReal.PlayObjectSpriteEffect (effectType);
		}
	}

	public void SetObjectSprite (string newSprite)
	{
		// Unlike the other wrappers, this one also waits for gc.loadComplete. Sprite changes made
		// before loading finishes are not relayed.
		if (gc.multiplayerMode && gc.serverPlayer && this.gc.loadComplete)
			CallRpcSetObjectSprite (newSprite);
	}

	[ClientRpc]
	public void RpcSetObjectSprite (string newSprite)
	{
		// Objects whose objectReal is named "Counter" never take a sprite from this RPC, and
		// neither does the host.
		if (!gc.serverPlayer && objectReal != null && objectReal.objectName != "Counter")
		{
			objectReal.SetObjectSprite (newSprite);
		}
	}

	/// <summary>
	/// The server-side entry point. The sprite name and a Vector3 position are written into the RPC
	/// in that order, and InvokeRpcRpcAddAttachmentImage reads them back in the same order.
	/// </summary>
	public void AddAttachmentImage (string newSprite, Vector3 pos)
	{
		if (gc.multiplayerMode && gc.serverPlayer)
			CallRpcAddAttachmentImage (newSprite, pos);
	}

	[ClientRpc]
	public void RpcAddAttachmentImage (string newSprite, Vector3 pos)
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.AddAttachmentImage (newSprite, pos);
		}
	}

	/// <summary>
	/// Takes no arguments, so the RPC message carries only the RPC id and the object's netId.
	/// </summary>
	public void RemoveAttachmentImage ()
	{
		if (gc.multiplayerMode && gc.serverPlayer)
			CallRpcRemoveAttachmentImage ();
	}

	[ClientRpc]
	public void RpcRemoveAttachmentImage ()
	{
		if (!gc.serverPlayer && objectReal != null)
		{
			objectReal.RemoveAttachmentImage ();
		}
	}

	/// <summary>
	/// type is a key, not display text. It is looked up under the "Dialogue" category with
	/// gc.nameDB.GetName, and the text that comes back is spawned over objectReal, flagged as
	/// important when importantText is true.
	/// </summary>
	[ClientRpc]
	public void RpcSayDialogueObject (string type, bool importantText)
	{
		if (!gc.serverPlayer)
			gc.spawnerMain.SpawnTalkText (objectReal, gc.nameDB.GetName (type, "Dialogue"), importantText);
	}
    
	/// <summary>
	/// Passes the observer rebuild to DoRebuildObservers, so the rules on which connections see
	/// this object live in one shared helper.
	/// </summary>
	public override bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
	{
		return DoRebuildObservers(observers, initial);
	}

	/// <summary>
	/// Passes the per-connection visibility check to DoCheckObserver, using the same helper
	/// approach as OnRebuildObservers.
	/// </summary>
	public override bool OnCheckObserver(NetworkConnection newObserver)
	{
		return DoCheckObserver(newObserver);
	}
	
    /// <summary>
    /// Turns a compass string into a code from 0 to 8: "" is 0, then N, S, E, W, NE, NW, SE and SW
    /// are 1 to 8. For example, "NE" gives 5. The match is exact and case-sensitive, so "ne" or any
    /// unknown string also gives 0. Every code fits in the 8-bit direction slot of intsPack5.
    /// </summary>
    public int convertDirectionToInt (String myType)
	{
		switch (myType)
		{
		case "":
			return 0;

		case "N":
			return 1;

		case "S":
			return 2;

		case "E":
			return 3;
				
		case "W":
			return 4;

		case "NE":
			return 5;
				
		case "NW":
			return 6;

		case "SE":
			return 7;
			
		case "SW":
			return 8;
			
		default:
			return 0;
		}
	}

	/// <summary>
	/// The inverse of convertDirectionToInt: 7 gives "SE". Code 0 and any number outside 1 to 8
	/// give "", so an unknown string run through both methods comes back as "".
	/// </summary>
	public String convertIntToDirection (int myType)
	{
		switch (myType)
		{
		case 0:
			return "";
			
		case 1:
			return "N";
			
		case 2:
			return "S";
				
		case 3:
			return "E";
					
		case 4:
			return "W";
				
		case 5:
			return "NE";
					
		case 6:
			return "NW";
				
		case 7:
			return "SE";
				
		case 8:
			return "SW";
				
		default:
			return "";
		}
	}

	/// <summary>
	/// Each flag is one bit of boolsPack2: functional is bit 0, hackable 1, interactable 2, and so
	/// on up to shiftedS at bit 19. The getter masks out its bit. The setter clears the bit, ORs in
	/// the new value, and writes the result through NetworkboolsPack2 so the whole pack is marked
	/// dirty. For example, with boolsPack2 = 1, setting hackable to true gives (1 &amp; ~2) | (1
	/// &lt;&lt; 1) = 3, and dirty bit 0x80 is raised.
	/// </summary>
	public bool functional { get { _functional = (boolsPack2 & (1 <<  0)) != 0; return (boolsPack2 & (1 <<  0)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  0)) | (System.Convert.ToUInt32(value) <<  0));  _functional = value; } }

	public bool hackable { get { _hackable = (boolsPack2 & (1 <<  1)) != 0; return (boolsPack2 & (1 <<  1)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  1)) | (System.Convert.ToUInt32(value) <<  1));  _hackable = value; } }

	public bool interactable { get { _interactable = (boolsPack2 & (1 <<  2)) != 0; return (boolsPack2 & (1 <<  2)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  2)) | (System.Convert.ToUInt32(value) <<  2));  _interactable = value; } }

	public bool someoneInteracting { get { _someoneInteracting = (boolsPack2 & (1 <<  3)) != 0; return (boolsPack2 & (1 <<  3)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  3)) | (System.Convert.ToUInt32(value) <<  3));  _someoneInteracting = value; } }

	public bool noHighlighting { get { _noHighlighting = (boolsPack2 & (1 <<  4)) != 0; return (boolsPack2 & (1 <<  4)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  4)) | (System.Convert.ToUInt32(value) <<  4));  _noHighlighting = value; } }

	/// <summary>
	/// intsPack5 holds eight 8-bit slots: questNum (bits 0–7), startingChunk, startingSector,
	/// hazardDamage, damageThreshold, prisonObject, owner and direction (bits 56–63). The setter
	/// does not mask value, so the value must already fit in 0 to 255. For example, setting
	/// startingChunk to 5 when intsPack5 is 0x0A03 clears bits 8–15 to give 0x0003, then ORs in 5
	/// &lt;&lt; 8 to give 0x0503. Reading it back gives (0x0503 &gt;&gt; 8) &amp; 0xff = 5.
	/// </summary>
	public int questNum { get { _questNum = (int)((intsPack5 >> ( 0)) & (ulong) 0xff); return (int)((intsPack5 >> ( 0)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff <<  0) | ((ulong) value << 0);  _questNum = value; } }

	public int startingChunk { get { _startingChunk = (int)((intsPack5 >> ( 8)) & (ulong) 0xff); return (int)((intsPack5 >> ( 8)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff <<  8) | ((ulong) value << 8);  _startingChunk = value; } }

	public int startingSector { get { _startingSector = (int)((intsPack5 >> (16)) & (ulong) 0xff); return (int)((intsPack5 >> (16)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 16) | ((ulong) value << 16);  _startingSector = value; } }

	public int hazardDamage { get { _hazardDamage = (int)((intsPack5 >> (24)) & (ulong) 0xff); return (int)((intsPack5 >> (24)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 24) | ((ulong) value << 24);  _hazardDamage = value; } }

	public bool bool5 { get { _bool5 = (boolsPack2 & (1 <<  5)) != 0; return (boolsPack2 & (1 <<  5)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  5)) | (System.Convert.ToUInt32(value) <<  5));  _bool5 = value; } }

	public bool usedObject { get { _usedObject = (boolsPack2 & (1 <<  6)) != 0; return (boolsPack2 & (1 <<  6)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  6)) | (System.Convert.ToUInt32(value) <<  6));  _usedObject = value; } }

	public bool questChest { get { _questChest = (boolsPack2 & (1 <<  7)) != 0; return (boolsPack2 & (1 <<  7)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  7)) | (System.Convert.ToUInt32(value) <<  7));  _questChest = value; } }

	public bool noLight { get { _noLight = (boolsPack2 & (1 <<  8)) != 0; return (boolsPack2 & (1 <<  8)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  8)) | (System.Convert.ToUInt32(value) <<  8));  _noLight = value; } }

	public bool fireProof { get { _fireProof = (boolsPack2 & (1 <<  9)) != 0; return (boolsPack2 & (1 <<  9)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 <<  9)) | (System.Convert.ToUInt32(value) <<  9));  _fireProof = value; } }

	public bool damageAccumulates { get { _damageAccumulates = (boolsPack2 & (1 << 10)) != 0; return (boolsPack2 & (1 << 10)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 10)) | (System.Convert.ToUInt32(value) << 10));  _damageAccumulates = value; } }

	public bool hasParticleEffect { get { _hasParticleEffect = (boolsPack2 & (1 << 11)) != 0; return (boolsPack2 & (1 << 11)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 11)) | (System.Convert.ToUInt32(value) << 11));  _hasParticleEffect = value; } }

	public bool onFire { get { _onFire = (boolsPack2 & (1 << 12)) != 0; return (boolsPack2 & (1 << 12)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 12)) | (System.Convert.ToUInt32(value) << 12));  _onFire = value; } }

	public bool destroyed { get { _destroyed = (boolsPack2 & (1 << 13)) != 0; return (boolsPack2 & (1 << 13)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 13)) | (System.Convert.ToUInt32(value) << 13));  _destroyed = value; } }

	public bool cantMakeFollowersAttack { get { _cantMakeFollowersAttack = (boolsPack2 & (1 << 14)) != 0; return (boolsPack2 & (1 << 14)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 14)) | (System.Convert.ToUInt32(value) << 14));  _cantMakeFollowersAttack = value; } }

	public bool bool1 { get { _bool1 = (boolsPack2 & (1 << 15)) != 0; return (boolsPack2 & (1 << 15)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 15)) | (System.Convert.ToUInt32(value) << 15));  _bool1 = value; } }

	public bool bool2 { get { _bool2 = (boolsPack2 & (1 << 16)) != 0; return (boolsPack2 & (1 << 16)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 16)) | (System.Convert.ToUInt32(value) << 16));  _bool2 = value; } }

	public bool bool3 { get { _bool3 = (boolsPack2 & (1 << 17)) != 0; return (boolsPack2 & (1 << 17)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 17)) | (System.Convert.ToUInt32(value) << 17));  _bool3 = value; } }

	public bool bool4 { get { _bool4 = (boolsPack2 & (1 << 18)) != 0; return (boolsPack2 & (1 << 18)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 18)) | (System.Convert.ToUInt32(value) << 18));  _bool4 = value; } }

	public bool shiftedS { get { _shiftedS = (boolsPack2 & (1 << 19)) != 0; return (boolsPack2 & (1 << 19)) != 0; } set { NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1 << 19)) | (System.Convert.ToUInt32(value) << 19));  _shiftedS = value; } }

	public int damageThreshold { get { _damageThreshold = (int)((intsPack5 >> (32)) & (ulong) 0xff); return (int)((intsPack5 >> (32)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 32) | ((ulong) value << 32);  _damageThreshold = value; } }

	public int prisonObject { get { _prisonObject = (int)((intsPack5 >> (40)) & (ulong) 0xff); return (int)((intsPack5 >> (40)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 40) | ((ulong) value << 40);  _prisonObject = value; } }

	public int owner { get { _owner = (int)((intsPack5 >> (48)) & (ulong) 0xff); return (int)((intsPack5 >> (48)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 48) | ((ulong) value << 48);  _owner = value; } }

	public int direction { get { _direction = (int)((intsPack5 >> (56)) & (ulong) 0xff); return (int)((intsPack5 >> (56)) & (ulong) 0xff); } set { NetworkintsPack5 = intsPack5 & ~((ulong) 0xff << 56) | ((ulong) value << 56);  _direction = value; } }

	/// <summary>
	/// intsPack6 holds objectInt1 to objectInt8 as bytes 0 to 7, from the low end upward. The 0 to
	/// 255 rule of intsPack5 applies here too. Any change resends the whole 64-bit pack under dirty
	/// bit 0x40.
	/// </summary>
	public int objectInt1 { get { _objectInt1 = (int)((intsPack6 >> ( 0)) & (ulong) 0xff); return (int)((intsPack6 >> ( 0)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff <<  0) | ((ulong) value << 0);  _objectInt1 = value; } }

	public int objectInt2 { get { _objectInt2 = (int)((intsPack6 >> ( 8)) & (ulong) 0xff); return (int)((intsPack6 >> ( 8)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff <<  8) | ((ulong) value << 8);  _objectInt2 = value; } }

	public int objectInt3 { get { _objectInt3 = (int)((intsPack6 >> (16)) & (ulong) 0xff); return (int)((intsPack6 >> (16)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 16) | ((ulong) value << 16);  _objectInt3 = value; } }

	public int objectInt4 { get { _objectInt4 = (int)((intsPack6 >> (24)) & (ulong) 0xff); return (int)((intsPack6 >> (24)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 24) | ((ulong) value << 24);  _objectInt4 = value; } }

	public int objectInt5 { get { _objectInt5 = (int)((intsPack6 >> (32)) & (ulong) 0xff); return (int)((intsPack6 >> (32)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 32) | ((ulong) value << 32);  _objectInt5 = value; } }

	public int objectInt6 { get { _objectInt6 = (int)((intsPack6 >> (40)) & (ulong) 0xff); return (int)((intsPack6 >> (40)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 40) | ((ulong) value << 40);  _objectInt6 = value; } }

	public int objectInt7 { get { _objectInt7 = (int)((intsPack6 >> (48)) & (ulong) 0xff); return (int)((intsPack6 >> (48)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 48) | ((ulong) value << 48);  _objectInt7 = value; } }

	public int objectInt8 { get { _objectInt8 = (int)((intsPack6 >> (56)) & (ulong) 0xff); return (int)((intsPack6 >> (56)) & (ulong) 0xff); } set { NetworkintsPack6 = intsPack6 & ~((ulong) 0xff << 56) | ((ulong) value << 56);  _objectInt8 = value; } }
	
	/// <summary>
	/// The base class writes its data first, and OnDeserialize reads the base first as well, so
	/// both sides see the same layout. The return value tells UNet whether anything was written.
	/// </summary>
	public override bool OnSerialize (NetworkWriter writer, bool forceAll)
	{
		bool baseWrote = base.OnSerialize(writer, forceAll);
		// The initial or full state writes all 31 fields in declaration order with no dirty mask
		// ahead of them. It returns true, and OnDeserialize reads this case without a mask.
		if (forceAll)
		{
			writer.Write(objectFloat1);
			writer.Write(objectFloat2);
			writer.Write(objectString1);
			writer.Write(objectString2);
			writer.WritePackedUInt64(intsPack);
			writer.WritePackedUInt64(intsPack5);
			writer.WritePackedUInt64(intsPack6);
			writer.WritePackedUInt32(boolsPack2);
			writer.Write(objectName);
			writer.Write(startingChunkRealDescription);
			writer.Write(startingPosition);
			writer.Write(chestItem1);
			writer.Write(chestItem2);
			writer.Write(chestItem3);
			writer.Write(startingBoxColliderSize);
			writer.Write(startingBoxColliderOffset);
			writer.Write(startingSpriteBoxColliderSize);
			writer.Write(startingSpriteBoxColliderOffset);
			writer.Write(startingObjectSpritePosition);
			writer.Write(damageTotal);
			writer.Write(objectAgentID);
			writer.Write(startingObjectSprite);
			writer.Write(trapSwitch);
			writer.Write(networkInstanceId2);
			writer.Write(networkInstanceId3);
			writer.Write(color1);
			writer.Write(networkInstanceId1);
			writer.Write(vector2_1);
			writer.Write(vector2_2);
			writer.Write(vector2_3);
			writer.Write(vector2_4);
			return true;
		}
		// In a delta, the dirty mask is written once, just before the first dirty field.
		// wroteSyncVar records whether that has happened yet, so each later block skips the mask
		// and writes only its field.
		bool wroteSyncVar = false;
		// Each block checks the same one-bit mask that the matching Network setter passes to
		// SetSyncVar. For example, a changed chestItem2 sets 0x1000, and only that string follows
		// the mask.
		if ((base.syncVarDirtyBits & 1u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectFloat1);
		}
		if ((base.syncVarDirtyBits & 2u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectFloat2);
		}
		if ((base.syncVarDirtyBits & 4u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectString1);
		}
		if ((base.syncVarDirtyBits & 8u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectString2);
		}
		if ((base.syncVarDirtyBits & 0x10u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt64(intsPack);
		}
		if ((base.syncVarDirtyBits & 0x20u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt64(intsPack5);
		}
		if ((base.syncVarDirtyBits & 0x40u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt64(intsPack6);
		}
		if ((base.syncVarDirtyBits & 0x80u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.WritePackedUInt32(boolsPack2);
		}
		if ((base.syncVarDirtyBits & 0x100u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectName);
		}
		if ((base.syncVarDirtyBits & 0x200u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingChunkRealDescription);
		}
		if ((base.syncVarDirtyBits & 0x400u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingPosition);
		}
		if ((base.syncVarDirtyBits & 0x800u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(chestItem1);
		}
		if ((base.syncVarDirtyBits & 0x1000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(chestItem2);
		}
		if ((base.syncVarDirtyBits & 0x2000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(chestItem3);
		}
		if ((base.syncVarDirtyBits & 0x4000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingBoxColliderSize);
		}
		if ((base.syncVarDirtyBits & 0x8000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingBoxColliderOffset);
		}
		if ((base.syncVarDirtyBits & 0x10000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingSpriteBoxColliderSize);
		}
		if ((base.syncVarDirtyBits & 0x20000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingSpriteBoxColliderOffset);
		}
		if ((base.syncVarDirtyBits & 0x40000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingObjectSpritePosition);
		}
		if ((base.syncVarDirtyBits & 0x80000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(damageTotal);
		}
		if ((base.syncVarDirtyBits & 0x100000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(objectAgentID);
		}
		if ((base.syncVarDirtyBits & 0x200000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(startingObjectSprite);
		}
		if ((base.syncVarDirtyBits & 0x400000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(trapSwitch);
		}
		if ((base.syncVarDirtyBits & 0x800000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(networkInstanceId2);
		}
		if ((base.syncVarDirtyBits & 0x1000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(networkInstanceId3);
		}
		if ((base.syncVarDirtyBits & 0x2000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(color1);
		}
		if ((base.syncVarDirtyBits & 0x4000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(networkInstanceId1);
		}
		if ((base.syncVarDirtyBits & 0x8000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(vector2_1);
		}
		if ((base.syncVarDirtyBits & 0x10000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(vector2_2);
		}
		if ((base.syncVarDirtyBits & 0x20000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(vector2_3);
		}
		if ((base.syncVarDirtyBits & 0x40000000u) != 0u)
		{
			if (!wroteSyncVar)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				wroteSyncVar = true;
			}
			writer.Write(vector2_4);
		}
		
		// When no field is dirty, the mask is still written. OnDeserialize always reads a mask in
		// the delta case, and without this it would misread the stream.
		if (!wroteSyncVar)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		// wroteSyncVar stays false when nothing here was dirty, so the method reports a write only
		// if this class or the base actually changed.
		return wroteSyncVar | baseWrote;
	}
	
	/// <summary>
	/// Reads the base class first, to mirror OnSerialize. Fields are assigned directly, not through
	/// the Network setters, so a receiving client raises no dirty bits of its own. The underscore
	/// mirrors are not updated here.
	/// </summary>
	public override void OnDeserialize (NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		// initialState pairs with forceAll on the sender. Every field is read in the fixed order,
		// and no mask comes first.
		if (initialState)
		{
			objectFloat1 = reader.ReadSingle();
			objectFloat2 = reader.ReadSingle();
			objectString1 = reader.ReadString();
			objectString2 = reader.ReadString();
			intsPack = reader.ReadPackedUInt64();
			intsPack5 = reader.ReadPackedUInt64();
			intsPack6 = reader.ReadPackedUInt64();
			boolsPack2 = reader.ReadPackedUInt32();
			objectName = reader.ReadString();
			startingChunkRealDescription = reader.ReadString();
			startingPosition = reader.ReadVector2();
			chestItem1 = reader.ReadString();
			chestItem2 = reader.ReadString();
			chestItem3 = reader.ReadString();
			startingBoxColliderSize = reader.ReadVector2();
			startingBoxColliderOffset = reader.ReadVector2();
			startingSpriteBoxColliderSize = reader.ReadVector2();
			startingSpriteBoxColliderOffset = reader.ReadVector2();
			startingObjectSpritePosition = reader.ReadVector2();
			damageTotal = reader.ReadSingle();
			objectAgentID = reader.ReadNetworkId();
			startingObjectSprite = reader.ReadString();
			trapSwitch = reader.ReadNetworkId();
			networkInstanceId2 = reader.ReadNetworkId();
			networkInstanceId3 = reader.ReadNetworkId();
			color1 = reader.ReadColor();
			networkInstanceId1 = reader.ReadNetworkId();
			vector2_1 = reader.ReadVector2();
			vector2_2 = reader.ReadVector2();
			vector2_3 = reader.ReadVector2();
			vector2_4 = reader.ReadVector2();
			return;
		}
		// The mask the sender wrote. Each bit below is tested in ascending order, matching the
		// write order, so a stream with mask 0x21 holds objectFloat1 and then intsPack5.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1) != 0)
		{
			objectFloat1 = reader.ReadSingle();
		}
		if ((num & 2) != 0)
		{
			objectFloat2 = reader.ReadSingle();
		}
		if ((num & 4) != 0)
		{
			objectString1 = reader.ReadString();
		}
		if ((num & 8) != 0)
		{
			objectString2 = reader.ReadString();
		}
		if ((num & 16) != 0)
		{
			intsPack = reader.ReadPackedUInt64();
		}
		if ((num & 32) != 0)
		{
			intsPack5 = reader.ReadPackedUInt64();
		}
		if ((num & 64) != 0)
		{
			intsPack6 = reader.ReadPackedUInt64();
		}
		if ((num & 128) != 0)
		{
			boolsPack2 = reader.ReadPackedUInt32();
		}
		if ((num & 256) != 0)
		{
			objectName = reader.ReadString();
		}
		if ((num & 512) != 0)
		{
			startingChunkRealDescription = reader.ReadString();
		}
		if ((num & 1024) != 0)
		{
			startingPosition = reader.ReadVector2();
		}
		if ((num & 2048) != 0)
		{
			chestItem1 = reader.ReadString();
		}
		if ((num & 4096) != 0)
		{
			chestItem2 = reader.ReadString();
		}
		if ((num & 8192) != 0)
		{
			chestItem3 = reader.ReadString();
		}
		if ((num & 16384) != 0)
		{
			startingBoxColliderSize = reader.ReadVector2();
		}
		if ((num & 32768) != 0)
		{
			startingBoxColliderOffset = reader.ReadVector2();
		}
		if ((num & 65536) != 0)
		{
			startingSpriteBoxColliderSize = reader.ReadVector2();
		}
		if ((num & 131072) != 0)
		{
			startingSpriteBoxColliderOffset = reader.ReadVector2();
		}
		if ((num & 262144) != 0)
		{
			startingObjectSpritePosition = reader.ReadVector2();
		}
		if ((num & 524288) != 0)
		{
			damageTotal = reader.ReadSingle();
		}
		if ((num & 1048576) != 0)
		{
			objectAgentID = reader.ReadNetworkId();
		}
		if ((num & 2097152) != 0)
		{
			startingObjectSprite = reader.ReadString();
		}
		if ((num & 4194304) != 0)
		{
			trapSwitch = reader.ReadNetworkId();
		}
		if ((num & 8388608) != 0)
		{
			networkInstanceId2 = reader.ReadNetworkId();
		}
		if ((num & 16777216) != 0)
		{
			networkInstanceId3 = reader.ReadNetworkId();
		}
		if ((num & 33554432) != 0)
		{
			color1 = reader.ReadColor();
		}
		if ((num & 67108864) != 0)
		{
			networkInstanceId1 = reader.ReadNetworkId();
		}
		if ((num & 134217728) != 0)
		{
			vector2_1 = reader.ReadVector2();
		}
		if ((num & 268435456) != 0)
		{
			vector2_2 = reader.ReadVector2();
		}
		if ((num & 536870912) != 0)
		{
			vector2_3 = reader.ReadVector2();
		}
		if ((num & 1073741824) != 0)
		{
			vector2_4 = reader.ReadVector2();
		}
	}
	/// <summary>
	/// Declares the constructor explicitly and takes no action. State is set up by field defaults
	/// and the static constructor.
	/// </summary>
	public ObjectMultObject ()
	{
	}
	
	/// <summary>
	/// Runs once per type. It sets the fixed RPC ids and maps each id to its Invoke handler, so
	/// incoming RPC messages on clients find the right method. The CallRpc methods send the same
	/// ids, so an id must never change on only one side.
	/// </summary>
	static ObjectMultObject ()
	{
		kRpcRpcDestroyLightReal = 1497763198;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcDestroyLightReal, new CmdDelegate (InvokeRpcRpcDestroyLightReal));
		kRpcRpcPlayObjectSpriteEffect = -195793555;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcPlayObjectSpriteEffect, new CmdDelegate (InvokeRpcRpcPlayObjectSpriteEffect));
		kRpcRpcSetObjectSprite = -802674846;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcSetObjectSprite, new CmdDelegate (InvokeRpcRpcSetObjectSprite));
		kRpcRpcAddAttachmentImage = -1068629349;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcAddAttachmentImage, new CmdDelegate (InvokeRpcRpcAddAttachmentImage));
		kRpcRpcRemoveAttachmentImage = -1074443568;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcRemoveAttachmentImage, new CmdDelegate (InvokeRpcRpcRemoveAttachmentImage));
		kRpcRpcSayDialogueObject = 1973902334;
		RegisterRpcDelegate (typeof(ObjectMultObject), kRpcRpcSayDialogueObject, new CmdDelegate (InvokeRpcRpcSayDialogueObject));
		// Registers this behaviour's name with channel 3 for UNet's CRC check, which compares the
		// script sets of server and client when they connect.
		NetworkCRC.RegisterBehaviour ("ObjectMultObject", 3);
	}

	/// <summary>
	/// Runs on a client when the RPC message arrives. It refuses to run with no active client, then
	/// casts the target and calls the Rpc body, which itself skips the host.
	/// </summary>
	protected static void InvokeRpcRpcDestroyLightReal (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcDestroyLightReal called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcDestroyLightReal ();
	}
	
	/// <summary>
	/// The effect code arrives as a packed uint and is cast back to int, mirroring
	/// CallRpcPlayObjectSpriteEffect.
	/// </summary>
	protected static void InvokeRpcRpcPlayObjectSpriteEffect (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcPlayObjectSpriteEffect called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcPlayObjectSpriteEffect ((int)reader.ReadPackedUInt32());
	}
	
	protected static void InvokeRpcRpcSetObjectSprite (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcSetObjectSprite called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcSetObjectSprite (reader.ReadString());
	}
	
	/// <summary>
	/// Argument reads must follow the write order of CallRpcAddAttachmentImage: the string first,
	/// then the Vector3.
	/// </summary>
	protected static void InvokeRpcRpcAddAttachmentImage (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcAddAttachmentImage called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcAddAttachmentImage (reader.ReadString(), reader.ReadVector3 ());
	}
	
	protected static void InvokeRpcRpcRemoveAttachmentImage (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcRemoveAttachmentImage called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcRemoveAttachmentImage ();
	}
	
	/// <summary>
	/// Reads the dialogue key and then the importance flag, the order in which
	/// CallRpcSayDialogueObject writes them.
	/// </summary>
	protected static void InvokeRpcRpcSayDialogueObject (NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError ("RPC RpcSayDialogueObject called on server.");
			return;
		}
		((ObjectMultObject)obj).RpcSayDialogueObject (reader.ReadString(), reader.ReadBoolean());
	}
	/// <summary>
	/// Builds the RPC message by hand. If no server is active, it logs an error and sends nothing.
	/// </summary>
	public void CallRpcDestroyLightReal ()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcDestroyLightReal called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		// Reserves two bytes for the message length, which is filled in when the message is
		// finished inside SendRPCInternal.
		writer.Write((short)0);
		// 2 is UNet's message type for a ClientRpc.
		writer.Write((short)2);
		// The RPC id tells the receiver which registered Invoke handler to call.
		writer.WritePackedUInt32((uint)kRpcRpcDestroyLightReal);
		// The netId lets each client find its own copy of this object to run the RPC on.
		writer.Write(GetComponent<NetworkIdentity>().netId);
		// RPCs go out on channel 0, not on channel 3, which the sync vars use.
		SendRPCInternal(writer, 0, "RpcDestroyLightReal");
	}
	
	public void CallRpcPlayObjectSpriteEffect (int effectNum)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcPlayObjectSpriteEffect called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		writer.Write((short)0);
		writer.Write((short)2);
		writer.WritePackedUInt32((uint)kRpcRpcPlayObjectSpriteEffect);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		// Arguments follow the netId, in the order the matching Invoke handler reads them.
		writer.WritePackedUInt32((uint)effectNum);
		SendRPCInternal(writer, 0, "RpcPlayObjectSpriteEffect");
	}
	
	public void CallRpcSetObjectSprite (string newSprite)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcSetObjectSprite called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		writer.Write((short)0);
		writer.Write((short)2);
		writer.WritePackedUInt32((uint)kRpcRpcSetObjectSprite);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		writer.Write(newSprite);
		SendRPCInternal(writer, 0, "RpcSetObjectSprite");
	}
	
	public void CallRpcAddAttachmentImage (string newSprite, Vector3 pos)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcAddAttachmentImage called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		writer.Write((short)0);
		writer.Write((short)2);
		writer.WritePackedUInt32((uint)kRpcRpcAddAttachmentImage);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		writer.Write(newSprite);
		// pos is written after newSprite, and the handler depends on that order.
		writer.Write(pos);
		SendRPCInternal(writer, 0, "RpcAddAttachmentImage");
	}
	
	public void CallRpcRemoveAttachmentImage ()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcRemoveAttachmentImage called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		writer.Write((short)0);
		writer.Write((short)2);
		writer.WritePackedUInt32((uint)kRpcRpcRemoveAttachmentImage);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(writer, 0, "RpcRemoveAttachmentImage");
	}
	
	public void CallRpcSayDialogueObject (string type, bool importantText)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError ("RPC Function RpcSayDialogueObject called on client.");
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		writer.Write((short)0);
		writer.Write((short)2);
		writer.WritePackedUInt32((uint)kRpcRpcSayDialogueObject);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		writer.Write(type);
		// importantText is written after type, and InvokeRpcRpcSayDialogueObject reads them in
		// that order.
		writer.Write(importantText);
		SendRPCInternal(writer, 0, "RpcSayDialogueObject");
	}
	
	/// <summary>
	/// RPC ids are static and are set only in the static constructor, and the CallRpc methods and
	/// the handler registration share them.
	/// </summary>
	private static int kRpcRpcDestroyLightReal;
	
	private static int kRpcRpcPlayObjectSpriteEffect;
	
	private static int kRpcRpcSetObjectSprite;
	
	private static int kRpcRpcAddAttachmentImage;
	
	private static int kRpcRpcRemoveAttachmentImage;
	
	private static int kRpcRpcSayDialogueObject;
	
	/// <summary>
	/// Has to agree with the channel in the NetworkSettings attribute and in
	/// NetworkCRC.RegisterBehaviour.
	/// </summary>
	public override int GetNetworkChannel ()
	{
		return 3;
	}
	
	private void UNetVersion()
	{
	}
	/// <summary>
	/// Every Network property below writes its field through SetSyncVar with that field's one-bit
	/// mask. UNet's SetSyncVar raises the bit only when the new value differs, so writing the same
	/// value again triggers no delta. Assigning a SyncVar field directly on the server skips the
	/// dirty bit, so the change is not sent until a full serialize.
	/// </summary>
	public float NetworkobjectFloat1
	{
		get { return objectFloat1; }
		[param: In]
		set { SetSyncVar(value, ref objectFloat1, 1u); }
	}
	public float NetworkobjectFloat2
	{
		get { return objectFloat2; }
		[param: In]
		set { SetSyncVar(value, ref objectFloat2, 2u); }
	}
	public string NetworkobjectString1
	{
		get { return objectString1; }
		[param: In]
		set { SetSyncVar(value, ref objectString1, 4u); }
	}
	public string NetworkobjectString2
	{
		get { return objectString2; }
		[param: In]
		set { SetSyncVar(value, ref objectString2, 8u); }
	}
	public ulong NetworkintsPack
	{
		get { return intsPack; }
		[param: In]
		set { SetSyncVar(value, ref intsPack, 16u); }
	}
	public ulong NetworkintsPack5
	{
		get { return intsPack5; }
		[param: In]
		set { SetSyncVar(value, ref intsPack5, 32u); }
	}
	public ulong NetworkintsPack6
	{
		get { return intsPack6; }
		[param: In]
		set { SetSyncVar(value, ref intsPack6, 64u); }
	}
	/// <summary>
	/// The packed flag properties all write through this setter, so a change to any one of the 20
	/// flags resends the whole uint under bit 0x80.
	/// </summary>
	public uint NetworkboolsPack2
	{
		get { return boolsPack2; }
		[param: In]
		set { SetSyncVar(value, ref boolsPack2, 128u); }
	}
	public string NetworkobjectName
	{
		get { return objectName; }
		[param: In]
		set { SetSyncVar(value, ref objectName, 256u); }
	}
	public string NetworkstartingChunkRealDescription
	{
		get { return startingChunkRealDescription; }
		[param: In]
		set { SetSyncVar(value, ref startingChunkRealDescription, 512u); }
	}
	public Vector2 NetworkstartingPosition
	{
		get { return startingPosition; }
		[param: In]
		set { SetSyncVar(value, ref startingPosition, 1024u); }
	}
	public string NetworkchestItem1
	{
		get { return chestItem1; }
		[param: In]
		set { SetSyncVar(value, ref chestItem1, 2048u); }
	}
	public string NetworkchestItem2
	{
		get { return chestItem2; }
		[param: In]
		set { SetSyncVar(value, ref chestItem2, 4096u); }
	}
	public string NetworkchestItem3
	{
		get { return chestItem3; }
		[param: In]
		set { SetSyncVar(value, ref chestItem3, 8192u); }
	}
	public Vector2 NetworkstartingBoxColliderSize
	{
		get { return startingBoxColliderSize; }
		[param: In]
		set { SetSyncVar(value, ref startingBoxColliderSize, 16384u); }
	}
	public Vector2 NetworkstartingBoxColliderOffset
	{
		get { return startingBoxColliderOffset; }
		[param: In]
		set { SetSyncVar(value, ref startingBoxColliderOffset, 32768u); }
	}
	public Vector2 NetworkstartingSpriteBoxColliderSize
	{
		get { return startingSpriteBoxColliderSize; }
		[param: In]
		set { SetSyncVar(value, ref startingSpriteBoxColliderSize, 65536u); }
	}
	public Vector2 NetworkstartingSpriteBoxColliderOffset
	{
		get { return startingSpriteBoxColliderOffset; }
		[param: In]
		set { SetSyncVar(value, ref startingSpriteBoxColliderOffset, 131072u); }
	}
	public Vector2 NetworkstartingObjectSpritePosition
	{
		get { return startingObjectSpritePosition; }
		[param: In]
		set { SetSyncVar(value, ref startingObjectSpritePosition, 262144u); }
	}
	public float NetworkdamageTotal
	{
		get { return damageTotal; }
		[param: In]
		set { SetSyncVar(value, ref damageTotal, 524288u); }
	}
	public NetworkInstanceId NetworkobjectAgentID
	{
		get { return objectAgentID; }
		[param: In]
		set { SetSyncVar(value, ref objectAgentID, 1048576u); }
	}
	public string NetworkstartingObjectSprite
	{
		get { return startingObjectSprite; }
		[param: In]
		set { SetSyncVar(value, ref startingObjectSprite, 2097152u); }
	}
	public NetworkInstanceId NetworktrapSwitch
	{
		get { return trapSwitch; }
		[param: In]
		set { SetSyncVar(value, ref trapSwitch, 4194304u); }
	}
	public NetworkInstanceId NetworknetworkInstanceId2
	{
		get { return networkInstanceId2; }
		[param: In]
		set { SetSyncVar(value, ref networkInstanceId2, 8388608u); }
	}
	public NetworkInstanceId NetworknetworkInstanceId3
	{
		get { return networkInstanceId3; }
		[param: In]
		set { SetSyncVar(value, ref networkInstanceId3, 16777216u); }
	}
	public Color Networkcolor1
	{
		get { return color1; }
		[param: In]
		set { SetSyncVar(value, ref color1, 33554432u); }
	}
	public NetworkInstanceId NetworknetworkInstanceId1
	{
		get { return networkInstanceId1; }
		[param: In]
		set { SetSyncVar(value, ref networkInstanceId1, 67108864u); }
	}
	public Vector2 Networkvector2_1
	{
		get { return vector2_1; }
		[param: In]
		set { SetSyncVar(value, ref vector2_1, 134217728u); }
	}
	public Vector2 Networkvector2_2
	{
		get { return vector2_2; }
		[param: In]
		set { SetSyncVar(value, ref vector2_2, 268435456u); }
	}
	public Vector2 Networkvector2_3
	{
		get { return vector2_3; }
		[param: In]
		set { SetSyncVar(value, ref vector2_3, 536870912u); }
	}
	public Vector2 Networkvector2_4
	{
		get { return vector2_4; }
		[param: In]
		set { SetSyncVar(value, ref vector2_4, 1073741824u); }
	}
	/// <summary>
	/// Adds nothing to the base class's client start-up.
	/// </summary>
	public override void PreStartClient()
	{
		 base.PreStartClient();
	}
}
