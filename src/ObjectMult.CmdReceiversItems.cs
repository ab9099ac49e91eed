/*
 * Unpacks command messages on the server and passes their arguments to the matching Cmd methods on
 * an ObjectMult instance, covering destruction, movement, interaction, object actions, fire, gas,
 * explosions and inventory items. Every static handler has the same two-step shape. First it
 * checks NetworkServer.active; if the process is not acting as server, it logs an error and
 * returns without reading anything. Otherwise it casts the behaviour to ObjectMult and reads each
 * argument from the NetworkReader in turn. C# evaluates call arguments left to right, so the read
 * order is the parameter order, and the sending side must write values in exactly that order with
 * the same types. No state is kept here, and all effects happen inside the Cmd methods.
 */
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Each handler takes a behaviour and a reader, the shape of a UNET command delegate. The cast
	/// in the else branch throws InvalidCastException if the behaviour is not an ObjectMult. Reads
	/// a Vector2 and then a bool.
	/// </summary>
	protected static void InvokeCmdCmdDestroyObjectSimple(NetworkBehaviour obj, NetworkReader reader)
	{
		// The result is stored in a local before the test. The same guard opens every handler
		// below, so a non-server that reaches one of them only gets a log line and no Cmd method
		// runs.
		bool flag = !NetworkServer.active;
		if (flag)
		{
			// The message names the command, so the log shows which one reached a non-server;
			// nothing is read from the reader on this path.
			Debug.LogError("Command CmdDestroyObjectSimple called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyObjectSimple(reader.ReadVector2(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads a network id and then a bool. This differs from the previous handler only in naming
	/// the object by id rather than by a Vector2.
	/// </summary>
	protected static void InvokeCmdCmdDestroyHoistingObject(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDestroyHoistingObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyHoistingObject(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// CmdAgentJump carries only a bool, while the battle variant below carries one network id and
	/// no bool, so the two payloads cannot be decoded by each other's handler.
	/// </summary>
	protected static void InvokeCmdCmdAgentJump(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAgentJump called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentJump(reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdAgentJumpBattle(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAgentJumpBattle called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentJumpBattle(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Parameterless commands such as this one and CmdLandOnLand never touch the reader, so any
	/// bytes it holds are left unread.
	/// </summary>
	protected static void InvokeCmdCmdGoUnderwater(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdGoUnderwater called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGoUnderwater();
		}
	}

	protected static void InvokeCmdCmdLandOnLand(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdLandOnLand called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdLandOnLand();
		}
	}

	/// <summary>
	/// Reads four values in this order: id, quaternion, a packed uint cast to int, and a Vector2.
	/// Under the default unchecked conversion, a packed value above int.MaxValue wraps to a
	/// negative int; for example, 4294967295 becomes -1.
	/// </summary>
	protected static void InvokeCmdCmdKnockBack(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdKnockBack called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdKnockBack(reader.ReadNetworkId(), reader.ReadQuaternion(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
		}
	}

	/// <summary>
	/// CmdInteract and CmdInteractFar both send a single id, and CmdInteractSimpleObject sends a
	/// Vector2 instead. Only the handler chosen decides which Cmd method receives the value.
	/// </summary>
	protected static void InvokeCmdCmdInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdInteract called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdInteractSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdInteractSimpleObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteractSimpleObject(reader.ReadVector2());
		}
	}

	protected static void InvokeCmdCmdInteractFar(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdInteractFar called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdInteractFar(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// The stop handlers mirror the interact ones: an id for agents and objects, and a Vector2 for
	/// the simple-object form.
	/// </summary>
	protected static void InvokeCmdCmdStopInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdStopInteract called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdStopInteractSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdStopInteractSimpleObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopInteractSimpleObject(reader.ReadVector2());
		}
	}

	/// <summary>
	/// CmdBecomeHidden and CmdBecomeNotHidden carry no arguments, so the call alone is the whole
	/// message.
	/// </summary>
	protected static void InvokeCmdCmdBecomeHidden(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdBecomeHidden called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBecomeHidden();
		}
	}

	protected static void InvokeCmdCmdBecomeNotHidden(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdBecomeNotHidden called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdBecomeNotHidden();
		}
	}

	/// <summary>
	/// Reads two ids back to back. The first read becomes the first parameter, so swapping them on
	/// the sending side would pass the ids in the wrong roles without any error.
	/// </summary>
	protected static void InvokeCmdCmdNPCPickUp(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdNPCPickUp called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdNPCPickUp(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// CmdStartOperating and CmdStopOperating take no arguments and never touch the reader.
	/// </summary>
	protected static void InvokeCmdCmdStartOperating(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdStartOperating called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStartOperating();
		}
	}

	protected static void InvokeCmdCmdStopOperating(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdStopOperating called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdStopOperating();
		}
	}

	/// <summary>
	/// The ObjectAction family shares a prefix of an id followed by a string. The variants below
	/// add extras after that prefix: a second string, a float, a second id, or an id followed by a
	/// float.
	/// </summary>
	protected static void InvokeCmdCmdObjectAction(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdObjectAction called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectAction(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Both strings are read with ReadString, so only their order on the wire tells them apart.
	/// </summary>
	protected static void InvokeCmdCmdObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdObjectActionExtraString called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraString(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdObjectActionExtraFloat called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdObjectActionExtraObjectID(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdObjectActionExtraObjectID called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraObjectID(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads an id, a string, a second id and then a float, with the float last, matching the
	/// parameter list.
	/// </summary>
	protected static void InvokeCmdCmdObjectActionExtraObjectIDAndFloat(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdObjectActionExtraObjectIDAndFloat called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdObjectActionExtraObjectIDAndFloat(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadSingle());
		}
	}

	/// <summary>
	/// Unlike the ObjectAction family, this handler reads the string before the id.
	/// </summary>
	protected static void InvokeCmdCmdSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpecialAbility called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpecialAbility(reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads an id and then a bool, the same layout as CmdDestroyHoistingObject.
	/// </summary>
	protected static void InvokeCmdCmdEnslaveAnnoy(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdEnslaveAnnoy called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEnslaveAnnoy(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads a packed int first and then a string.
	/// </summary>
	protected static void InvokeCmdCmdClientUseItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdClientUseItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdClientUseItem((int)reader.ReadPackedUInt32(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads a single packed uint cast to int, which follows the same wrap rule as the other packed
	/// values.
	/// </summary>
	protected static void InvokeCmdCmdGiveFollowersHealth(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdGiveFollowersHealth called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGiveFollowersHealth((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads three values in this order: id, Vector2 and string.
	/// </summary>
	protected static void InvokeCmdCmdAgentGoHere(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAgentGoHere called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentGoHere(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads two ids, the same layout as CmdNPCPickUp, so their order carries their meaning.
	/// </summary>
	protected static void InvokeCmdCmdAgentAttack(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAgentAttack called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAgentAttack(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// The chest, shop and agent handlers each read an id and then a string. The shop form alone
	/// adds a trailing bool.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdTakeItemFromChest called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromChest(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdTakeItemFromShop called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromShop(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdTakeItemFromAgent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromAgent(reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads six values. The third is a packed uint narrowed to byte, which keeps only its low 8
	/// bits: 300 arrives as 44, and only 0 to 255 pass through unchanged. The two bools sit in the
	/// fourth and sixth places, separated by a packed int.
	/// </summary>
	protected static void InvokeCmdCmdSpawnExplosion(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpawnExplosion called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnExplosion(reader.ReadNetworkId(), reader.ReadVector2(), (byte)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads an id and then a packed int, the same layout as CmdFireAddTimesDamaged.
	/// </summary>
	protected static void InvokeCmdCmdExplosionHitObject(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdExplosionHitObject called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExplosionHitObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// After the same id and int as CmdExplosionHitObject, this reads a Vector3, another packed
	/// int, another Vector3 and a Vector2.
	/// </summary>
	protected static void InvokeCmdCmdExplosionHitObject2(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdExplosionHitObject2 called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdExplosionHitObject2(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), reader.ReadVector3(), reader.ReadVector2());
		}
	}

	/// <summary>
	/// Reads an id and a packed int, with the int cast from the packed uint as elsewhere.
	/// </summary>
	protected static void InvokeCmdCmdFireAddTimesDamaged(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdFireAddTimesDamaged called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdFireAddTimesDamaged(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads an id followed by a bool.
	/// </summary>
	protected static void InvokeCmdCmdDestroyFire(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDestroyFire called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyFire(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads the Vector2 first and the id second, unlike most handlers here, then a bool, a packed
	/// int and two more bools.
	/// </summary>
	protected static void InvokeCmdCmdSpawnFire(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpawnFire called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnFire(reader.ReadVector2(), reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads a position and a packed int, with no id.
	/// </summary>
	protected static void InvokeCmdCmdSpawnFireSimple(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpawnFireSimple called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnFireSimple(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// The string array is read by GeneratedNetworkCode._ReadArrayString_None after the id and the
	/// position. How length and null arrays are encoded is left to that helper.
	/// </summary>
	protected static void InvokeCmdCmdSpawnGas(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpawnGas called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpawnGas(reader.ReadNetworkId(), reader.ReadVector2(), GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	/// <summary>
	/// Reads a single network id.
	/// </summary>
	protected static void InvokeCmdCmdMakeNonFunctional(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdMakeNonFunctional called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdMakeNonFunctional(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a single network id, the same layout as the previous handler.
	/// </summary>
	protected static void InvokeCmdCmdDestroyItemFromClient(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDestroyItemFromClient called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyItemFromClient(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads two arrays, strings then ints, each on its own; nothing here checks that their lengths
	/// match.
	/// </summary>
	protected static void InvokeCmdCmdAddItemsPlayerStart(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAddItemsPlayerStart called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddItemsPlayerStart(GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader));
		}
	}

	/// <summary>
	/// Reads one string array followed by four packed ints in fixed positions.
	/// </summary>
	protected static void InvokeCmdCmdAddTraitsPlayerStart(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAddTraitsPlayerStart called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddTraitsPlayerStart(GeneratedNetworkCode._ReadArrayString_None(reader), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// This is the longest single-item payload: sixteen values mixing packed ints, two strings, a
	/// string array, two int arrays and five bools. CmdGiveItem, CmdTakeItemFromPlayer, CmdDropItem
	/// and CmdSpillItem reuse this run after the leading packed int, so a change to the item layout
	/// must be made in each of them and on every sender.
	/// </summary>
	protected static void InvokeCmdCmdAddItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdAddItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdAddItem((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Adds one packed int before the shared item run, and a network id plus a bool after it.
	/// </summary>
	protected static void InvokeCmdCmdGiveItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdGiveItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdGiveItem((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Same layout as CmdGiveItem, except for a packed int placed between the trailing id and the
	/// final bool.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromPlayer(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdTakeItemFromPlayer called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromPlayer((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads a single network id.
	/// </summary>
	protected static void InvokeCmdCmdTakeItemFromPlayerFail(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdTakeItemFromPlayerFail called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdTakeItemFromPlayerFail(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Starts with two packed ints and a bool before the shared fields, and ends with a Vector2 and
	/// a bool.
	/// </summary>
	protected static void InvokeCmdCmdDropItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDropItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDropItem((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Same sixteen-value layout as CmdAddItem, in the same order, so a message written for one
	/// decodes cleanly for the other.
	/// </summary>
	protected static void InvokeCmdCmdSpillItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpillItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpillItem((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads eighteen values, all arrays except two bools in the tenth and eleventh places. Each
	/// array is read on its own, so nothing here requires them to have equal lengths.
	/// </summary>
	protected static void InvokeCmdCmdSpillMultipleItems(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdSpillMultipleItems called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdSpillMultipleItems(GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader));
		}
	}

	/// <summary>
	/// CmdDestroyInvItem names its target by a packed int, while CmdDestroyInvItemByName below uses
	/// a string.
	/// </summary>
	protected static void InvokeCmdCmdDestroyInvItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDestroyInvItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyInvItem((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdDestroyInvItemByName(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDestroyInvItemByName called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDestroyInvItemByName(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads an id and then a packed int.
	/// </summary>
	protected static void InvokeCmdCmdDepleteMelee(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdDepleteMelee called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdDepleteMelee(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a string and then a bool.
	/// </summary>
	protected static void InvokeCmdCmdEquipItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdEquipItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipItem(reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Inserts a string array between the name and the bool of CmdEquipItem's layout.
	/// </summary>
	protected static void InvokeCmdCmdEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdEquipItemWithContent called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipItemWithContent(reader.ReadString(), GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Reads two strings and then an id, and only the order of the strings distinguishes them.
	/// </summary>
	protected static void InvokeCmdCmdEquipTossItem(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdEquipTossItem called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdEquipTossItem(reader.ReadString(), reader.ReadString(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// CmdUnequipArmor, CmdUnequipArmorHead and CmdHideGun below carry no arguments and never touch
	/// the reader.
	/// </summary>
	protected static void InvokeCmdCmdUnequipArmor(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdUnequipArmor called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdUnequipArmor();
		}
	}

	protected static void InvokeCmdCmdUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdUnequipArmorHead called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdUnequipArmorHead();
		}
	}

	protected static void InvokeCmdCmdHideGun(NetworkBehaviour obj, NetworkReader reader)
	{
		bool flag = !NetworkServer.active;
		if (flag)
		{
			Debug.LogError("Command CmdHideGun called on client.");
		}
		else
		{
			((ObjectMult)obj).CmdHideGun();
		}
	}
}
