/*
 * Turns remote command calls for ObjectMult into direct method calls, in both directions. The
 * static InvokeCmd handlers run on the server: each one takes a NetworkBehaviour and a
 * NetworkReader, reads the arguments in a fixed order and calls the matching Cmd method on that
 * object. The CallCmd methods run on a client: each one either calls its Cmd method directly when
 * this instance is also the server, or packs a header, a command id, this object's netId and the
 * arguments into a NetworkWriter and passes it to SendCommandInternal. For any command, the order
 * and types the sender writes must match the order and types its handler reads, because the reader
 * has no field names to realign on.
 */
using Unity;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Every server-side invoker follows the same pattern: it refuses to run unless the server is
	/// active, casts the receiving behaviour to ObjectMult, and forwards to the Cmd method. If obj
	/// is not an ObjectMult, the cast throws InvalidCastException instead of logging an error.
	/// </summary>
	protected static void InvokeCmdCmdAgentFlash(NetworkBehaviour obj, NetworkReader reader)
	{
		// This guard keeps a command body from running on a process with no active server. The
		// call is logged and dropped, and nothing is read from the reader.
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAgentFlash called on client.");
			return;
		}
		((ObjectMult)obj).CmdAgentFlash();
	}

	/// <summary>
	/// The screen effect arrives as a packed unsigned integer and is narrowed to a byte, so only
	/// its low 8 bits reach CmdScreenEffect. For example, a sent value of 300 arrives as 44 (300 -
	/// 256).
	/// </summary>
	protected static void InvokeCmdCmdScreenEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdScreenEffect called on client.");
			return;
		}
		((ObjectMult)obj).CmdScreenEffect((byte)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff called on client.");
			return;
		}
		((ObjectMult)obj).CmdRetrieveLoadLevelStuff();
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff3(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff3 called on client.");
			return;
		}
		((ObjectMult)obj).CmdRetrieveLoadLevelStuff3();
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff4(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff4 called on client.");
			return;
		}
		((ObjectMult)obj).CmdRetrieveLoadLevelStuff4();
	}

	protected static void InvokeCmdCmdRetrieveLoadLevelStuff5(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveLoadLevelStuff5 called on client.");
			return;
		}
		((ObjectMult)obj).CmdRetrieveLoadLevelStuff5();
	}

	protected static void InvokeCmdCmdAcceptQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAcceptQuest called on client.");
			return;
		}
		((ObjectMult)obj).CmdAcceptQuest();
	}

	protected static void InvokeCmdCmdCompleteQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCompleteQuest called on client.");
			return;
		}
		((ObjectMult)obj).CmdCompleteQuest();
	}

	/// <summary>
	/// The whole payload is a single string. It is passed on exactly as ReadString returns it.
	/// </summary>
	protected static void InvokeCmdCmdAddBigQuestPoints(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdAddBigQuestPoints called on client.");
			return;
		}
		((ObjectMult)obj).CmdAddBigQuestPoints(reader.ReadString());
	}

	protected static void InvokeCmdCmdFinishLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinishLevel called on client.");
			return;
		}
		((ObjectMult)obj).CmdFinishLevel();
	}

	protected static void InvokeCmdCmdFinishLevelRealMult(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinishLevelRealMult called on client.");
			return;
		}
		((ObjectMult)obj).CmdFinishLevelRealMult();
	}

	/// <summary>
	/// Reads a string, then three string arrays through the shared array reader, then a bool. The
	/// sender must write the fields in this order; if it swaps two of the arrays, the handler still
	/// reads them but passes each to the wrong parameter.
	/// </summary>
	protected static void InvokeCmdCmdLoadSavedClient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdLoadSavedClient called on client.");
			return;
		}
		((ObjectMult)obj).CmdLoadSavedClient(reader.ReadString(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadBoolean());
	}

	protected static void InvokeCmdCmdCharacterSelected(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelected called on client.");
			return;
		}
		((ObjectMult)obj).CmdCharacterSelected(reader.ReadString(), reader.ReadBoolean());
	}

	/// <summary>
	/// Reads twenty values in order: twelve strings, a bool, two string arrays, four integers sent
	/// as packed unsigned values, and a final string. C# evaluates the arguments left to right, so
	/// each read fills the next parameter. If one field is added or dropped on the sending side,
	/// every value after it shifts.
	/// </summary>
	protected static void InvokeCmdCmdCharacterSelectedCustom(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedCustom called on client.");
			return;
		}
		((ObjectMult)obj).CmdCharacterSelectedCustom(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadString());
	}

	protected static void InvokeCmdCmdCharacterSelectedInitial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedInitial called on client.");
			return;
		}
		((ObjectMult)obj).CmdCharacterSelectedInitial(reader.ReadString(), reader.ReadBoolean());
	}

	/// <summary>
	/// Uses nearly the same layout as the Custom variant, but with one string array instead of two,
	/// so it reads nineteen values: twelve strings, a bool, one array, four integers and a string.
	/// A message written in the Custom layout would not decode correctly here.
	/// </summary>
	protected static void InvokeCmdCmdCharacterSelectedInitialCustom(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCharacterSelectedInitialCustom called on client.");
			return;
		}
		((ObjectMult)obj).CmdCharacterSelectedInitialCustom(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayString_None(reader), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadString());
	}

	protected static void InvokeCmdCmdForceShowCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdForceShowCharacterSelect called on client.");
			return;
		}
		((ObjectMult)obj).CmdForceShowCharacterSelect(reader.ReadString());
	}

	protected static void InvokeCmdCmdForceHideCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdForceHideCharacterSelect called on client.");
			return;
		}
		((ObjectMult)obj).CmdForceHideCharacterSelect();
	}

	protected static void InvokeCmdCmdCheckIfOnHomeBaseCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCheckIfOnHomeBaseCharacterSelect called on client.");
			return;
		}
		((ObjectMult)obj).CmdCheckIfOnHomeBaseCharacterSelect();
	}

	protected static void InvokeCmdCmdFinalCheckBeforSceneChange(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdFinalCheckBeforSceneChange called on client.");
			return;
		}
		((ObjectMult)obj).CmdFinalCheckBeforSceneChange();
	}

	/// <summary>
	/// The float is read first and the bool second, matching the order of the CmdPlayerReady
	/// parameters.
	/// </summary>
	protected static void InvokeCmdCmdPlayerReady(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPlayerReady called on client.");
			return;
		}
		((ObjectMult)obj).CmdPlayerReady(reader.ReadSingle(), reader.ReadBoolean());
	}

	protected static void InvokeCmdCmdReadyForObjects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdReadyForObjects called on client.");
			return;
		}
		((ObjectMult)obj).CmdReadyForObjects();
	}

	protected static void InvokeCmdCmdSwitchCameraAtExit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSwitchCameraAtExit called on client.");
			return;
		}
		((ObjectMult)obj).CmdSwitchCameraAtExit();
	}

	/// <summary>
	/// The integer travels as a packed unsigned value and is cast back to int here. If the sender
	/// cast a negative int to uint, the cast restores it: -1 goes out as 4294967295 and comes back
	/// as -1.
	/// </summary>
	protected static void InvokeCmdCmdSwitchCameraForNetworkVisibility(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSwitchCameraForNetworkVisibility called on client.");
			return;
		}
		((ObjectMult)obj).CmdSwitchCameraForNetworkVisibility((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdDemoOver(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDemoOver called on client.");
			return;
		}
		((ObjectMult)obj).CmdDemoOver();
	}

	protected static void InvokeCmdCmdGetContinues(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdGetContinues called on client.");
			return;
		}
		((ObjectMult)obj).CmdGetContinues();
	}

	protected static void InvokeCmdCmdQuitToMainMenu(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdQuitToMainMenu called on client.");
			return;
		}
		((ObjectMult)obj).CmdQuitToMainMenu();
	}

	protected static void InvokeCmdCmdExitLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdExitLevel called on client.");
			return;
		}
		((ObjectMult)obj).CmdExitLevel();
	}

	protected static void InvokeCmdCmdStartWithFollowers(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowers called on client.");
			return;
		}
		((ObjectMult)obj).CmdStartWithFollowers();
	}

	protected static void InvokeCmdCmdStartWithFollowers2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowers2 called on client.");
			return;
		}
		((ObjectMult)obj).CmdStartWithFollowers2();
	}

	protected static void InvokeCmdCmdStartWithFollowersBodyguard(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowersBodyguard called on client.");
			return;
		}
		((ObjectMult)obj).CmdStartWithFollowersBodyguard();
	}

	protected static void InvokeCmdCmdStartWithFollowersMech(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStartWithFollowersMech called on client.");
			return;
		}
		((ObjectMult)obj).CmdStartWithFollowersMech();
	}

	protected static void InvokeCmdCmdBodyguardedDialogue(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBodyguardedDialogue called on client.");
			return;
		}
		((ObjectMult)obj).CmdBodyguardedDialogue();
	}

	protected static void InvokeCmdCmdRetrieveSyringes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRetrieveSyringes called on client.");
			return;
		}
		((ObjectMult)obj).CmdRetrieveSyringes();
	}

	/// <summary>
	/// Both integers are read with the same packed decoding. The first one read becomes the first
	/// argument, because the arguments are evaluated in order.
	/// </summary>
	protected static void InvokeCmdCmdStreamingLoadChunkWorldData(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdStreamingLoadChunkWorldData called on client.");
			return;
		}
		((ObjectMult)obj).CmdStreamingLoadChunkWorldData((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdOpenQuestSheet(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOpenQuestSheet called on client.");
			return;
		}
		((ObjectMult)obj).CmdOpenQuestSheet();
	}

	protected static void InvokeCmdCmdCloseQuestSheet(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCloseQuestSheet called on client.");
			return;
		}
		((ObjectMult)obj).CmdCloseQuestSheet();
	}

	/// <summary>
	/// The first value is narrowed to a byte before it reaches CmdSetBool, so the selector only
	/// covers 0 to 255. The bool follows it in the stream.
	/// </summary>
	protected static void InvokeCmdCmdSetBool(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetBool called on client.");
			return;
		}
		((ObjectMult)obj).CmdSetBool((byte)reader.ReadPackedUInt32(), reader.ReadBoolean());
	}

	/// <summary>
	/// Uses the same byte selector as CmdSetBool, followed by a string rather than a bool.
	/// </summary>
	protected static void InvokeCmdCmdSetString(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetString called on client.");
			return;
		}
		((ObjectMult)obj).CmdSetString((byte)reader.ReadPackedUInt32(), reader.ReadString());
	}

	protected static void InvokeCmdCmdDontDisconnectMe(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDontDisconnectMe called on client.");
			return;
		}
		((ObjectMult)obj).CmdDontDisconnectMe(reader.ReadString());
	}

	protected static void InvokeCmdCmdPingServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPingServer called on client.");
			return;
		}
		((ObjectMult)obj).CmdPingServer();
	}

	protected static void InvokeCmdCmdSetMayorTurnover(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetMayorTurnover called on client.");
			return;
		}
		((ObjectMult)obj).CmdSetMayorTurnover(reader.ReadString());
	}

	/// <summary>
	/// Every client-side caller follows the same three-way pattern: it logs and returns when no
	/// client is active, calls the command body directly when this instance is also the server, and
	/// otherwise serializes the call and sends it.
	/// </summary>
	public void CallCmdProvideWalkingToServer(bool isWalking)
	{
		// A process with no active client has no connection to send a command over, so the call is
		// logged and dropped.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdProvideWalkingToServer called on server.");
			return;
		}
		// On a host, the command body runs at once in this process. Nothing is serialized, so the
		// arguments reach the command exactly as passed.
		if (base.isServer)
		{
			CmdProvideWalkingToServer(isWalking);
			return;
		}
		// The message starts with two shorts, then the packed command id, then this object's
		// netId, then the arguments. Every sender in this file writes the header the same way.
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		// The command id is what the receiving side uses to pick the handler. The netId that
		// follows identifies which networked object the command is for.
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideWalkingToServer);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// The bool is the only payload field. The receiving side must read exactly one bool after
		// the netId.
		networkWriter.Write(isWalking);
		// The message is sent on channel 0 under the command name. The name only labels the
		// message and does not select the handler.
		base.SendCommandInternal(networkWriter, 0, "CmdProvideWalkingToServer");
	}

	public void CallCmdProvideRotationToServer(int myRotation)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdProvideRotationToServer called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdProvideRotationToServer(myRotation);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideRotationToServer);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// The rotation is written as a packed unsigned value. Negative ints survive the round trip
		// only if the receiving side casts back to int, for example -90 becomes 4294967206 on the
		// wire.
		networkWriter.WritePackedUInt32((uint)myRotation);
		base.SendCommandInternal(networkWriter, 0, "CmdProvideRotationToServer");
	}

	public void CallCmdProvideInfluenceAngleToServer(int myInfluence)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdProvideInfluenceAngleToServer called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdProvideInfluenceAngleToServer(myInfluence);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideInfluenceAngleToServer);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Written the same way as the rotation, so a negative influence angle depends on that same
		// cast back to int on the receiving side.
		networkWriter.WritePackedUInt32((uint)myInfluence);
		base.SendCommandInternal(networkWriter, 0, "CmdProvideInfluenceAngleToServer");
	}

	/// <summary>
	/// Sends the target object's network id first, followed by the two flags in parameter order.
	/// </summary>
	public void CallCmdAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAttackMeleeObject called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdAttackMeleeObject(attackObjectID, specialAbility, specialLunge);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackMeleeObject);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(attackObjectID);
		networkWriter.Write(specialAbility);
		networkWriter.Write(specialLunge);
		base.SendCommandInternal(networkWriter, 0, "CmdAttackMeleeObject");
	}

	/// <summary>
	/// The NPC variant writes the attacking agent's id before the target's id. Both ids have the
	/// same type, so if the receiving side swaps them, it reads both without error but gets them
	/// backwards.
	/// </summary>
	public void CallCmdNPCAttackMeleeObject(NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialLunge)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdNPCAttackMeleeObject called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdNPCAttackMeleeObject(myAgentID, attackObjectID, specialLunge);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCAttackMeleeObject);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		networkWriter.Write(attackObjectID);
		networkWriter.Write(specialLunge);
		base.SendCommandInternal(networkWriter, 0, "CmdNPCAttackMeleeObject");
	}

	/// <summary>
	/// Melee aimed at a position writes a Vector2 where the object variant writes a target id. The
	/// two flags follow in the same order as before.
	/// </summary>
	public void CallCmdAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAttackMeleePos called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdAttackMeleePos(aimPosition, specialAbility, specialLunge);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackMeleePos);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(aimPosition);
		networkWriter.Write(specialAbility);
		networkWriter.Write(specialLunge);
		base.SendCommandInternal(networkWriter, 0, "CmdAttackMeleePos");
	}

	/// <summary>
	/// The agent id comes first, then the aim position, then only a lunge flag; this variant has no
	/// special-ability flag.
	/// </summary>
	public void CallCmdNPCAttackMeleePos(NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialLunge)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdNPCAttackMeleePos called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdNPCAttackMeleePos(myAgentID, aimPosition, specialLunge);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCAttackMeleePos);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		networkWriter.Write(aimPosition);
		networkWriter.Write(specialLunge);
		base.SendCommandInternal(networkWriter, 0, "CmdNPCAttackMeleePos");
	}

	/// <summary>
	/// Field order is the target id, three bools (special ability, silenced, rubber), the bullet id
	/// as a packed unsigned value, and the status-effect string. The three bools must be read back
	/// in this same order, since nothing marks which bool is which.
	/// </summary>
	public void CallCmdAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAttackProjectileObject called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdAttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectileObject);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(attackObjectID);
		networkWriter.Write(specialAbility);
		networkWriter.Write(silenced);
		networkWriter.Write(rubber);
		// The bullet id uses the same int-to-packed-uint encoding as the rotation, so a negative
		// id needs a cast back to int on the receiving side.
		networkWriter.WritePackedUInt32((uint)bulletNetID);
		// The status-effect string is the last field. A receiving side that stops reading early
		// leaves it unread rather than corrupting the earlier fields.
		networkWriter.Write(bulletStatusEffect);
		base.SendCommandInternal(networkWriter, 0, "CmdAttackProjectileObject");
	}

	/// <summary>
	/// Uses the same layout as CallCmdAttackProjectileObject, except that the acting agent's id is
	/// written before the target id.
	/// </summary>
	public void CallCmdAttackProjectileObjectNPC(NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAttackProjectileObjectNPC called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdAttackProjectileObjectNPC(myAgentID, attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectileObjectNPC);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		networkWriter.Write(attackObjectID);
		networkWriter.Write(specialAbility);
		networkWriter.Write(silenced);
		networkWriter.Write(rubber);
		networkWriter.WritePackedUInt32((uint)bulletNetID);
		networkWriter.Write(bulletStatusEffect);
		base.SendCommandInternal(networkWriter, 0, "CmdAttackProjectileObjectNPC");
	}

	/// <summary>
	/// Uses the projectile-object layout with a Vector2 aim position in place of the target id. The
	/// three flags, the bullet id and the status string follow in the same order.
	/// </summary>
	public void CallCmdAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAttackProjectilePos called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdAttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectilePos);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(aimPosition);
		networkWriter.Write(specialAbility);
		networkWriter.Write(silenced);
		networkWriter.Write(rubber);
		networkWriter.WritePackedUInt32((uint)bulletNetID);
		networkWriter.Write(bulletStatusEffect);
		base.SendCommandInternal(networkWriter, 0, "CmdAttackProjectilePos");
	}

	/// <summary>
	/// Uses the same layout as CallCmdAttackProjectilePos, except that the acting agent's id is
	/// written first, so the receiving side reads one extra id before the Vector2.
	/// </summary>
	public void CallCmdNPCAttackProjectilePos(NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdNPCAttackProjectilePos called on server.");
			return;
		}
		if (base.isServer)
		{
			CmdNPCAttackProjectilePos(myAgentID, aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCAttackProjectilePos);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		networkWriter.Write(aimPosition);
		networkWriter.Write(specialAbility);
		networkWriter.Write(silenced);
		networkWriter.Write(rubber);
		networkWriter.WritePackedUInt32((uint)bulletNetID);
		networkWriter.Write(bulletStatusEffect);
		base.SendCommandInternal(networkWriter, 0, "CmdNPCAttackProjectilePos");
	}
}
