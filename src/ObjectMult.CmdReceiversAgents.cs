/*
 * Decodes commands that clients send to the server and forwards each one to the matching Cmd
 * method on this ObjectMult. Every static handler has the command-delegate shape
 * UnityEngine.Networking expects: it takes the receiving behaviour and a NetworkReader positioned
 * at the serialized arguments. Each handler refuses to run unless a server is active. It then
 * casts the behaviour to ObjectMult and reads the arguments straight into the call. The reader is
 * consumed in sequence and C# evaluates arguments left to right, so the read order in each call is
 * the wire layout and must match the order the sender wrote the fields.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.Networking;
using TwitchChatter;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Reads one packed unsigned integer and casts it to int. In the default unchecked context a
    /// received 4294967291 becomes -5, so a negative value survives only if the sender wrote its
    /// unsigned bit pattern.
    /// </summary>
    protected static void InvokeCmdCmdSetStrength(NetworkBehaviour obj, NetworkReader reader)
    {
        // NetworkServer.active is false in a process that is only a client. In that case the
        // handler logs an error and returns before reading the payload or touching the object.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetStrength called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetStrength((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Same wire layout as the CmdSetStrength handler: a single packed integer cast to int, with
    /// the same server-only guard.
    /// </summary>
    protected static void InvokeCmdCmdSetStrengthBackup(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetStrengthBackup called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetStrengthBackup((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The cast to ObjectMult throws InvalidCastException if this delegate is ever invoked with
    /// another NetworkBehaviour type. It must therefore only serve ObjectMult instances.
    /// </summary>
    protected static void InvokeCmdCmdSetAccuracy(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetAccuracy called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetAccuracy((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One packed integer, decoded exactly like its CmdSetAccuracy counterpart above, so both
    /// senders must write the value the same way.
    /// </summary>
    protected static void InvokeCmdCmdSetAccuracyBackup(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetAccuracyBackup called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetAccuracyBackup((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Single packed integer payload. Values up to 127 take one byte on the wire, and larger ones
    /// take more bytes under the packed encoding.
    /// </summary>
    protected static void InvokeCmdCmdSetEndurance(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetEndurance called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetEndurance((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Mirrors the CmdSetEndurance handler field for field. Changing one layout without the other's
    /// sender would desynchronise only that command.
    /// </summary>
    protected static void InvokeCmdCmdSetEnduranceBackup(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetEnduranceBackup called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetEnduranceBackup((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a single packed integer. Nothing else is read, so trailing bytes in the message are
    /// left unconsumed.
    /// </summary>
    protected static void InvokeCmdCmdSetSpeed(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetSpeed called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetSpeed((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Same one-integer layout as the CmdSetSpeed handler, guarded so it only runs where a server
    /// is active.
    /// </summary>
    protected static void InvokeCmdCmdSetSpeedBackup(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetSpeedBackup called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetSpeedBackup((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads four fields in order: int, string, int and byte. The last field is narrowed with a
    /// plain cast that keeps only the low eight bits, so a packed 300 arrives as 44.
    /// </summary>
    protected static void InvokeCmdCmdChangeHealth(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeHealth called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangeHealth((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (byte)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads seven fields in fixed order: network id, int, string, int, byte, a second network id
    /// and a string. The ids are NetworkInstanceId values, so CmdChangeHealthNPC receives
    /// identifiers, not object references. The two ids are told apart only by position.
    /// </summary>
    protected static void InvokeCmdCmdChangeHealthNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeHealthNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangeHealthNPC(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (byte)reader.ReadPackedUInt32(), reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// ReadSingle takes a fixed four-byte float rather than a packed value. The sender must write a
    /// float here, or every later byte would be misread.
    /// </summary>
    protected static void InvokeCmdCmdChangePlayerHealthBar(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangePlayerHealthBar called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangePlayerHealthBar(reader.ReadSingle());
    }

    /// <summary>
    /// Single packed integer, cast to int with the same unchecked wraparound as the other integer
    /// handlers.
    /// </summary>
    protected static void InvokeCmdCmdChangeHealthMax(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeHealthMax called on client.");
            return;
        }
        ((ObjectMult)obj).CmdChangeHealthMax((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A network id followed by a packed integer. The id is read first because it was written
    /// first.
    /// </summary>
    protected static void InvokeCmdCmdDamageObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamageObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDamageObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Two network ids read back to back, then an integer. Only their order distinguishes which id
    /// fills which parameter, so the sender's order must be kept.
    /// </summary>
    protected static void InvokeCmdCmdDamageObjectNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamageObjectNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDamageObjectNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A Vector2 position followed by a packed integer. The target is identified by coordinates
    /// instead of a network id.
    /// </summary>
    protected static void InvokeCmdCmdDamageSimpleObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamageSimpleObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDamageSimpleObject(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a single string, with no further fields.
    /// </summary>
    protected static void InvokeCmdCmdAddSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddSpecialAbility called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAddSpecialAbility(reader.ReadString());
    }

    /// <summary>
    /// Single string argument, same layout as CmdAddSpecialAbility and CmdRemoveTrait.
    /// </summary>
    protected static void InvokeCmdCmdAddTrait(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddTrait called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAddTrait(reader.ReadString());
    }

    /// <summary>
    /// Shares the one-string layout of CmdAddTrait, so the two differ only in which registered
    /// command hash routes to them.
    /// </summary>
    protected static void InvokeCmdCmdRemoveTrait(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveTrait called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveTrait(reader.ReadString());
    }

    /// <summary>
    /// Reads only a network id and passes it on unresolved.
    /// </summary>
    protected static void InvokeCmdCmdRetrieveTraits(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRetrieveTraits called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRetrieveTraits(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads five fields: string, network id, two booleans and a packed integer. The two booleans
    /// are positional, so swapping them at the sender silently swaps their meaning here.
    /// </summary>
    protected static void InvokeCmdCmdAddStatusEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddStatusEffect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Same five fields as the CmdAddStatusEffect handler, preceded by an extra leading network id.
    /// The leading id must be written before the string.
    /// </summary>
    protected static void InvokeCmdCmdAddStatusEffectNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddStatusEffectNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAddStatusEffectNPC(reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A string followed by one boolean.
    /// </summary>
    protected static void InvokeCmdCmdRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveStatusEffect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// Takes no arguments, so the reader is never consumed. Any payload bytes are ignored.
    /// </summary>
    protected static void InvokeCmdCmdBecomeSuperSpecial(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBecomeSuperSpecial called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBecomeSuperSpecial();
    }

    /// <summary>
    /// Reads one boolean. ReadBoolean consumes a single byte.
    /// </summary>
    protected static void InvokeCmdCmdSetSuperSpecial(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetSuperSpecial called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetSuperSpecial(reader.ReadBoolean());
    }

    /// <summary>
    /// Parameterless command, so only the server guard and the cast run before the call.
    /// </summary>
    protected static void InvokeCmdCmdEnterBox(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdEnterBox called on client.");
            return;
        }
        ((ObjectMult)obj).CmdEnterBox();
    }

    /// <summary>
    /// No payload is read. It pairs with the CmdEnterBox handler in shape.
    /// </summary>
    protected static void InvokeCmdCmdExitBox(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExitBox called on client.");
            return;
        }
        ((ObjectMult)obj).CmdExitBox();
    }

    /// <summary>
    /// Reads two Vector3 values and then two booleans. The first Vector3 fills the first parameter,
    /// so the two positions must be written in the same order.
    /// </summary>
    protected static void InvokeCmdCmdTeleport(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTeleport called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTeleport(reader.ReadVector3(), reader.ReadVector3(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    /// <summary>
    /// Single Vector3 argument.
    /// </summary>
    protected static void InvokeCmdCmdTeleportEffects(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTeleportEffects called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTeleportEffects(reader.ReadVector3());
    }

    /// <summary>
    /// Same single-Vector3 layout as the CmdTeleportEffects handler.
    /// </summary>
    protected static void InvokeCmdCmdTeleportReturnEffects(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTeleportReturnEffects called on client.");
            return;
        }
        ((ObjectMult)obj).CmdTeleportReturnEffects(reader.ReadVector3());
    }

    /// <summary>
    /// One packed integer cast to int.
    /// </summary>
    protected static void InvokeCmdCmdGib(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdGib called on client.");
            return;
        }
        ((ObjectMult)obj).CmdGib((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Takes no arguments. The handler only checks for an active server and dispatches.
    /// </summary>
    protected static void InvokeCmdCmdDisappearEndOfLevel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDisappearEndOfLevel called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDisappearEndOfLevel();
    }

    /// <summary>
    /// No fields are read, and the call goes straight to CmdDisappear on the cast object.
    /// </summary>
    protected static void InvokeCmdCmdDisappear(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDisappear called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDisappear();
    }

    /// <summary>
    /// Parameterless, like the other disappear handlers, so their payloads never diverge.
    /// </summary>
    protected static void InvokeCmdCmdDisappearNoDead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDisappearNoDead called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDisappearNoDead();
    }

    /// <summary>
    /// Reads nothing from the message.
    /// </summary>
    protected static void InvokeCmdCmdMechDisappear(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMechDisappear called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMechDisappear();
    }

    /// <summary>
    /// Three booleans in a row, each one byte and distinguished only by position.
    /// </summary>
    protected static void InvokeCmdCmdSetupDeath(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetupDeath called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetupDeath(reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    /// <summary>
    /// Same three booleans as the CmdSetupDeath handler, preceded by a network id.
    /// </summary>
    protected static void InvokeCmdCmdSetupDeathNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetupDeathNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSetupDeathNPC(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    /// <summary>
    /// No arguments are decoded.
    /// </summary>
    protected static void InvokeCmdCmdDieAfterKnockout(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDieAfterKnockout called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDieAfterKnockout();
    }

    /// <summary>
    /// Parameterless dispatch guarded by the server check.
    /// </summary>
    protected static void InvokeCmdCmdRespawnAsGhost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRespawnAsGhost called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRespawnAsGhost();
    }

    /// <summary>
    /// A single packed integer.
    /// </summary>
    protected static void InvokeCmdCmdReturnFromGhost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReturnFromGhost called on client.");
            return;
        }
        ((ObjectMult)obj).CmdReturnFromGhost((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A network id followed by a packed integer, unlike CmdReturnFromGhost, which carries only the
    /// integer.
    /// </summary>
    protected static void InvokeCmdCmdReturnFromGhost2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReturnFromGhost2 called on client.");
            return;
        }
        ((ObjectMult)obj).CmdReturnFromGhost2(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads one network id.
    /// </summary>
    protected static void InvokeCmdCmdResurrectFromKnockout(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdResurrectFromKnockout called on client.");
            return;
        }
        ((ObjectMult)obj).CmdResurrectFromKnockout(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a boolean, a packed integer and a boolean. The integer sits between the two flags, so
    /// the sender must interleave them the same way.
    /// </summary>
    protected static void InvokeCmdCmdResurrect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdResurrect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdResurrect(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// No arguments.
    /// </summary>
    protected static void InvokeCmdCmdFellInHole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFellInHole called on client.");
            return;
        }
        ((ObjectMult)obj).CmdFellInHole();
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeCmdCmdFreeSlave(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFreeSlave called on client.");
            return;
        }
        ((ObjectMult)obj).CmdFreeSlave(reader.ReadNetworkId());
    }

    /// <summary>
    /// Nothing is read from the reader before dispatch.
    /// </summary>
    protected static void InvokeCmdCmdRetrieveUsedChunks(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRetrieveUsedChunks called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRetrieveUsedChunks();
    }

    /// <summary>
    /// Reads two Vector2 arrays through Unity.GeneratedNetworkCode._ReadArrayVector2_None. Each
    /// array is read completely before the next begins. Two booleans and a network id follow them.
    /// </summary>
    protected static void InvokeCmdCmdDestroyWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDestroyWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdDestroyWall(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// A single Vector2 position.
    /// </summary>
    protected static void InvokeCmdCmdBuildWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBuildWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBuildWall(reader.ReadVector2());
    }

    /// <summary>
    /// Same one-Vector2 layout as the CmdBuildWall handler.
    /// </summary>
    protected static void InvokeCmdCmdRemoveWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveWall(reader.ReadVector2());
    }

    /// <summary>
    /// Reads one Vector2, as the wall handlers do.
    /// </summary>
    protected static void InvokeCmdCmdBuildFloor(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBuildFloor called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBuildFloor(reader.ReadVector2());
    }

    /// <summary>
    /// One Vector2 argument, the same shape as CmdBuildFloor.
    /// </summary>
    protected static void InvokeCmdCmdRemoveFloor(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveFloor called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveFloor(reader.ReadVector2());
    }

    /// <summary>
    /// A Vector2 position followed by a string. The position is read first.
    /// </summary>
    protected static void InvokeCmdCmdBuildObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBuildObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBuildObject(reader.ReadVector2(), reader.ReadString());
    }

    /// <summary>
    /// Identifies its target by network id rather than by position, unlike CmdBuildObject.
    /// </summary>
    protected static void InvokeCmdCmdRemoveObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemoveObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdRemoveObject(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a string, a boolean and a network id, in that order.
    /// </summary>
    protected static void InvokeCmdCmdSayDialogue(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSayDialogue called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSayDialogue(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads three strings followed by a packed integer. The strings are distinguished only by
    /// their order.
    /// </summary>
    protected static void InvokeCmdCmdSendChatAnnouncement(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendChatAnnouncement called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSendChatAnnouncement(reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a single string and forwards it unchanged.
    /// </summary>
    protected static void InvokeCmdCmdSendChatMessage(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendChatMessage called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSendChatMessage(reader.ReadString());
    }

    /// <summary>
    /// Same single-string layout as CmdSendChatMessage.
    /// </summary>
    protected static void InvokeCmdCmdSendChatMessageEmote(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendChatMessageEmote called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSendChatMessageEmote(reader.ReadString());
    }

    /// <summary>
    /// A Vector2 followed by one packed integer.
    /// </summary>
    protected static void InvokeCmdCmdOwnCheckPosition(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOwnCheckPosition called on client.");
            return;
        }
        ((ObjectMult)obj).CmdOwnCheckPosition(reader.ReadVector2(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A network id followed by three packed integers, each cast to int independently.
    /// </summary>
    protected static void InvokeCmdCmdOwnCheck(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOwnCheck called on client.");
            return;
        }
        ((ObjectMult)obj).CmdOwnCheck(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Same three trailing integers as the CmdOwnCheck handler, but preceded by a Vector2 instead
    /// of a network id.
    /// </summary>
    protected static void InvokeCmdCmdOwnCheckWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOwnCheckWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdOwnCheckWall(reader.ReadVector2(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads one network id.
    /// </summary>
    protected static void InvokeCmdCmdOwnCheckSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOwnCheckSlaveOwners called on client.");
            return;
        }
        ((ObjectMult)obj).CmdOwnCheckSlaveOwners(reader.ReadNetworkId());
    }

    /// <summary>
    /// Single network id argument.
    /// </summary>
    protected static void InvokeCmdCmdFollowerAlert(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFollowerAlert called on client.");
            return;
        }
        ((ObjectMult)obj).CmdFollowerAlert(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a network id and passes it to CmdMindControl.
    /// </summary>
    protected static void InvokeCmdCmdMindControl(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMindControl called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMindControl(reader.ReadNetworkId());
    }

    /// <summary>
    /// One network id, the same layout as CmdMindControl.
    /// </summary>
    protected static void InvokeCmdCmdStopMindControl(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopMindControl called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopMindControl(reader.ReadNetworkId());
    }

    /// <summary>
    /// Takes no arguments, so only the guard and the cast run.
    /// </summary>
    protected static void InvokeCmdCmdStopAgentsUnderMindControl(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopAgentsUnderMindControl called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopAgentsUnderMindControl();
    }

    /// <summary>
    /// Reads seven fields: Vector2, float, network id, string, network id, boolean and network id.
    /// The three ids are told apart only by their position among the other fields.
    /// </summary>
    protected static void InvokeCmdCmdSpawnNoise(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnNoise called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnNoise(reader.ReadVector2(), reader.ReadSingle(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a Vector2, a network id and two strings. The two strings are positional.
    /// </summary>
    protected static void InvokeCmdCmdSpawnAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnAgent(reader.ReadVector2(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// A single packed integer cast to int.
    /// </summary>
    protected static void InvokeCmdCmdSpawnAssassins(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnAssassins called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSpawnAssassins((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A network id followed by a packed integer, the same layout as CmdDamageObject.
    /// </summary>
    protected static void InvokeCmdCmdPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayObjectAnim called on client.");
            return;
        }
        ((ObjectMult)obj).CmdPlayObjectAnim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }
}
