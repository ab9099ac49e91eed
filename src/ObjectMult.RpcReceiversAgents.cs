/*
 * Unpacks incoming client RPC calls for ObjectMult. Each static handler receives the target
 * behaviour and a NetworkReader positioned at that call's arguments, checks that a network client
 * is running in this process, reads the arguments and passes them to the ObjectMult instance
 * method of the same name. The handlers keep no state of their own, and the reader is the only
 * thing that flows through them. The reader is consumed strictly in sequence, so each handler's
 * reads must match, in order and encoding, what the sending side wrote. When no client is active,
 * the handler only logs an error and leaves the instance untouched.
 */
using UnityEngine;
using UnityEngine.Networking;
using Unity;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Every handler below follows this shape. It checks NetworkClient.active, then casts obj to
	/// ObjectMult, which throws InvalidCastException if the behaviour is some other type, and
	/// forwards the decoded arguments. The packed uint is cast to int unchecked, so a transmitted
	/// 4294967295 arrives as -1 rather than throwing.
	/// </summary>
	protected static void InvokeRpcRpcSetStrengthBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		// NetworkClient.active is false when this process runs no client, so a server-only process
		// rejects the call here instead of applying it.
		if (!NetworkClient.active)
		{
			// Only logs. Nothing is read from the reader and no instance method runs.
			Debug.LogError((object)"RPC RpcSetStrengthBackup called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetStrengthBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Takes one packed integer, like the other stat setters nearby.
	/// </summary>
	protected static void InvokeRpcRpcSetAccuracy(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetAccuracy called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetAccuracy((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetAccuracyBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetAccuracyBackup called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetAccuracyBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Same single packed-int layout as the other stat setters; only the target method differs.
	/// </summary>
	protected static void InvokeRpcRpcSetEndurance(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetEndurance called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetEndurance((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetEnduranceBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetEnduranceBackup called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetEnduranceBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Speed and its backup take the same one-integer layout as strength, accuracy and endurance.
	/// </summary>
	protected static void InvokeRpcRpcSetSpeed(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetSpeed called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetSpeed((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetSpeedBackup(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetSpeedBackup called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetSpeedBackup((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a full 4-byte float with ReadSingle instead of a packed integer, so fractional values
	/// survive. Reading a packed int here would misalign every field that follows.
	/// </summary>
	protected static void InvokeRpcRpcChangePlayerHealthBar(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangePlayerHealthBar called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangePlayerHealthBar(reader.ReadSingle());
		}
	}

	/// <summary>
	/// Also reads a float, while RpcChangeHealthFromServer below reads a packed integer, so the two
	/// must stay paired with matching writers.
	/// </summary>
	protected static void InvokeRpcRpcChangeHealth(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangeHealth called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangeHealth(reader.ReadSingle());
		}
	}

	/// <summary>
	/// Health arrives as a packed integer here, which drops any fraction, unlike the float in
	/// RpcChangeHealth.
	/// </summary>
	protected static void InvokeRpcRpcChangeHealthFromServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangeHealthFromServer called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangeHealthFromServer((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcChangeHealthMax(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangeHealthMax called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangeHealthMax((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// C# evaluates arguments left to right, so the Vector2 (two floats) is consumed before the
	/// packed int. Swapping the parameters would swap the reads as well.
	/// </summary>
	protected static void InvokeRpcRpcDamageSimpleObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDamageSimpleObject called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDamageSimpleObject(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// ReadString takes a length-prefixed string, and the whole string is passed to RpcAddTrait.
	/// </summary>
	protected static void InvokeRpcRpcAddTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAddTrait called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAddTrait(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcRemoveTrait(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveTrait called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveTrait(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads six fields in this order: string, network id, bool, network id, bool, packed int. Each
	/// network id is followed by its own flag, so reordering any pair would hand ids and flags to
	/// the wrong parameters.
	/// </summary>
	protected static void InvokeRpcRpcAddStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAddStatusEffect called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Uses the same first five fields as RpcAddStatusEffect but has no trailing integer, so the
	/// two handlers cannot share a reader layout.
	/// </summary>
	protected static void InvokeRpcRpcAddStatusEffectSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAddStatusEffectSpecial called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAddStatusEffectSpecial(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Here the bool comes before the network id, the reverse of the id-then-bool pairs in the add
	/// handlers.
	/// </summary>
	protected static void InvokeRpcRpcRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveStatusEffect called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads network id, packed int, bool. RpcRemoveShakedownPerson below reads the same first two
	/// fields without the bool.
	/// </summary>
	protected static void InvokeRpcRpcAddShakedownPerson(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAddShakedownPerson called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAddShakedownPerson(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcRemoveShakedownPerson(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveShakedownPerson called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveShakedownPerson(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Takes no arguments, so the reader is never touched; the call itself carries all the meaning.
	/// </summary>
	protected static void InvokeRpcRpcEnterBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcEnterBox called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcEnterBox();
		}
	}

	protected static void InvokeRpcRpcExitBox(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcExitBox called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcExitBox();
		}
	}

	/// <summary>
	/// Reads two Vector3 values (three floats each) and then two booleans, in that order.
	/// </summary>
	protected static void InvokeRpcRpcTeleport(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcTeleport called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcTeleport(reader.ReadVector3(), reader.ReadVector3(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// The two teleport-effect handlers and RpcTeleportToLocation each read one Vector3 position.
	/// </summary>
	protected static void InvokeRpcRpcTeleportEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcTeleportEffects called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcTeleportEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcRpcTeleportReturnEffects(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcTeleportReturnEffects called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcTeleportReturnEffects(reader.ReadVector3());
		}
	}

	protected static void InvokeRpcRpcTeleportToLocation(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcTeleportToLocation called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcTeleportToLocation(reader.ReadVector3());
		}
	}

	/// <summary>
	/// Takes a single packed integer, cast to int unchecked like the stat setters.
	/// </summary>
	protected static void InvokeRpcRpcGib(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcGib called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcGib((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// RpcDisappear and its two variants below take no arguments and differ only in which instance
	/// method they call.
	/// </summary>
	protected static void InvokeRpcRpcDisappear(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDisappear called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDisappear();
		}
	}

	protected static void InvokeRpcRpcDisappearNoDead(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDisappearNoDead called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDisappearNoDead();
		}
	}

	protected static void InvokeRpcRpcDisappearWarZoneSpecial(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDisappearWarZoneSpecial called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDisappearWarZoneSpecial();
		}
	}

	/// <summary>
	/// Reads four booleans, passed by position alone, so their order must match the sender exactly;
	/// nothing else in the data tells them apart.
	/// </summary>
	protected static void InvokeRpcRpcSetupDeath(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetupDeath called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetupDeath(reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcRespawnAsGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRespawnAsGhost called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRespawnAsGhost();
		}
	}

	/// <summary>
	/// Takes one packed integer, while RpcRespawnAsGhost above takes none.
	/// </summary>
	protected static void InvokeRpcRpcReturnFromGhost(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcReturnFromGhost called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcReturnFromGhost((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Takes one network id, which RpcResurrectFromKnockout uses to look up its object.
	/// </summary>
	protected static void InvokeRpcRpcResurrectFromKnockout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcResurrectFromKnockout called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcResurrectFromKnockout(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads bool, packed int, bool. The integer sits between the two flags.
	/// </summary>
	protected static void InvokeRpcRpcResurrect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcResurrect called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcResurrect(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcFellInHole(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcFellInHole called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcFellInHole();
		}
	}

	protected static void InvokeRpcRpcFellInHoleReturnNPC(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcFellInHoleReturnNPC called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcFellInHoleReturnNPC();
		}
	}

	/// <summary>
	/// Reads two Vector2 arrays in turn through the array reader helper. The second array starts
	/// only after the first is fully consumed, and two booleans and a network id follow.
	/// </summary>
	protected static void InvokeRpcRpcDestroyWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDestroyWall called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDestroyWall(GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// The four tile handlers from here to RpcRemoveFloor each read one Vector2 position and
	/// nothing else.
	/// </summary>
	protected static void InvokeRpcRpcBuildWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcBuildWall called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcBuildWall(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcRemoveWall(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveWall called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveWall(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcBuildFloor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcBuildFloor called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcBuildFloor(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcRemoveFloor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveFloor called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveFloor(reader.ReadVector2());
		}
	}

	/// <summary>
	/// Reads the position first and then a string naming what to build.
	/// </summary>
	protected static void InvokeRpcRpcBuildObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcBuildObject called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcBuildObject(reader.ReadVector2(), reader.ReadString());
		}
	}

	/// <summary>
	/// Identifies the object by network id instead of by position, unlike the build and tile
	/// handlers above.
	/// </summary>
	protected static void InvokeRpcRpcRemoveObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRemoveObject called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRemoveObject(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a Vector2 and then a string. RpcSpillOoze and RpcAgentSpillOil below read only the
	/// Vector2.
	/// </summary>
	protected static void InvokeRpcRpcSpillLiquid(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSpillLiquid called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSpillLiquid(reader.ReadVector2(), reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSpillOoze(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSpillOoze called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSpillOoze(reader.ReadVector2());
		}
	}

	protected static void InvokeRpcRpcAgentSpillOil(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAgentSpillOil called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAgentSpillOil(reader.ReadVector2());
		}
	}

	/// <summary>
	/// Reads two packed integers in sequence; their order decides which parameter gets which value.
	/// </summary>
	protected static void InvokeRpcRpcDestroyWindow(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcDestroyWindow called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcDestroyWindow((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a string and then a bool.
	/// </summary>
	protected static void InvokeRpcRpcSay(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSay called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSay(reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Adds a network id after the same string-and-bool pair that RpcSay uses.
	/// </summary>
	protected static void InvokeRpcRpcSayDialogue(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSayDialogue called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSayDialogue(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads three strings in a row and then a packed integer. The strings are told apart only by
	/// position.
	/// </summary>
	protected static void InvokeRpcRpcSendChatAnnouncement(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSendChatAnnouncement called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSendChatAnnouncement(reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// The two chat-message handlers each read one string.
	/// </summary>
	protected static void InvokeRpcRpcSendChatMessage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSendChatMessage called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSendChatMessage(reader.ReadString());
		}
	}

	protected static void InvokeRpcRpcSendChatMessageEmote(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSendChatMessageEmote called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSendChatMessageEmote(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads an entire string array through the array helper, and RpcLoadedMutators receives it as
	/// one argument.
	/// </summary>
	protected static void InvokeRpcRpcLoadedMutators(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcLoadedMutators called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcLoadedMutators(GeneratedNetworkCode._ReadArrayString_None(reader));
		}
	}

	/// <summary>
	/// Reads network id, packed int, bool, in the same layout as RpcAddShakedownPerson.
	/// </summary>
	protected static void InvokeRpcRpcSetRel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetRel called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetRel(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
		}
	}

	protected static void InvokeRpcRpcStopMindControl(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcStopMindControl called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcStopMindControl(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Takes a packed integer, while the matching Off handler below takes no arguments.
	/// </summary>
	protected static void InvokeRpcRpcSetGangMugging(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetGangMugging called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetGangMugging((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeRpcRpcSetGangMuggingOff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetGangMuggingOff called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetGangMuggingOff();
		}
	}

	/// <summary>
	/// The CopBot accosting on and off handlers take no arguments.
	/// </summary>
	protected static void InvokeRpcRpcSetCopBotAccosting(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetCopBotAccosting called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetCopBotAccosting();
		}
	}

	protected static void InvokeRpcRpcSetCopBotAccostingOff(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcSetCopBotAccostingOff called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcSetCopBotAccostingOff();
		}
	}

	/// <summary>
	/// Reads a network id and then a packed integer.
	/// </summary>
	protected static void InvokeRpcRpcPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcPlayObjectAnim called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcPlayObjectAnim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Takes no arguments.
	/// </summary>
	protected static void InvokeRpcRpcAgentFlash(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAgentFlash called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAgentFlash();
		}
	}

	/// <summary>
	/// The packed value is narrowed unchecked to byte, which keeps only the low 8 bits. Values 0 to
	/// 255 pass unchanged, but 300 becomes 44 (300 minus 256).
	/// </summary>
	protected static void InvokeRpcRpcScreenEffect(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcScreenEffect called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcScreenEffect((byte)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a Vector2 array and then a string.
	/// </summary>
	protected static void InvokeRpcRpcChangeLakeColor(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangeLakeColor called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangeLakeColor(GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads the same Vector2 array, then a length-prefixed byte array from ReadBytesAndSize
	/// instead of a string.
	/// </summary>
	protected static void InvokeRpcRpcChangeLakeColor2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcChangeLakeColor2 called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcChangeLakeColor2(GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize());
		}
	}

	/// <summary>
	/// Takes no arguments.
	/// </summary>
	protected static void InvokeRpcRpcAcceptQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcAcceptQuest called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcAcceptQuest();
		}
	}

	/// <summary>
	/// Reads string, packed int, network id, string. The two strings sit at opposite ends of the
	/// message.
	/// </summary>
	protected static void InvokeRpcRpcPlayQuestNotification(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcPlayQuestNotification called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcPlayQuestNotification(reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId(), reader.ReadString());
		}
	}

	/// <summary>
	/// Takes one string.
	/// </summary>
	protected static void InvokeRpcRpcUpdateQuest(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcUpdateQuest called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcUpdateQuest(reader.ReadString());
		}
	}

	/// <summary>
	/// Reads network id, string, bool.
	/// </summary>
	protected static void InvokeRpcRpcCreateBigQuestMarker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcCreateBigQuestMarker called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcCreateBigQuestMarker(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// Takes only a network id, the same leading field RpcCreateBigQuestMarker reads.
	/// </summary>
	protected static void InvokeRpcRpcRecreateQuestMarker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"RPC RpcRecreateQuestMarker called on server.");
		}
		else
		{
			((ObjectMult)(object)obj).RpcRecreateQuestMarker(reader.ReadNetworkId());
		}
	}
}
