/*
 * Receives this class's ClientRpc messages. Each static InvokeRpc handler gets the target
 * NetworkBehaviour and a NetworkReader holding one message. With no active client it drops the
 * message and logs an error. Otherwise it reads the payload field by field and passes it to the
 * ObjectMult instance method of the same name. Integers arrive through ReadPackedUInt32 and a
 * cast, arrays through the Unity.GeneratedNetworkCode _ReadArray helpers, and object references as
 * NetworkInstanceId values that the instance methods resolve themselves. Warning 618, the
 * obsolete-member warning, is silenced for the whole file.
 */
#pragma warning disable 618
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System.Net.Sockets;
using Random = UnityEngine.Random;
public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Every handler in this class keeps one rule: values are read in exactly the order and with
    /// exactly the types the sender wrote them. C# evaluates call arguments left to right, so each
    /// argument list is the wire layout. Swapping two arguments of the same type, such as two
    /// bools, still compiles but hands each one the other's value. Changing a type shifts every
    /// field after it.
    /// </summary>
    protected static void InvokeRpcRpcAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
    {
        // NetworkClient.active is false only when no client runs in this process. A dedicated
        // server therefore logs and drops the call, while a host, which runs a local client, still
        // executes the handler.
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackMeleeObject called on server.");
            // Returning here happens before any read, so the payload is left unconsumed and the
            // instance method is never reached.
            return;
        }
        ((ObjectMult)obj).RpcAttackMeleeObject((NetworkInstanceId)reader.ReadNetworkId(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Same layout as RpcAttackMeleeObject, with a Vector2 position in place of the target id:
    /// position, then two bools.
    /// </summary>
    protected static void InvokeRpcRpcAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackMeleePos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackMeleePos((Vector2)reader.ReadVector2(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Seven fields: target id, three bools, a packed int, a string and a second packed int. The
    /// three bools are positional, so the sender must write them in the instance method's parameter
    /// order.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectileObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectileObject((NetworkInstanceId)reader.ReadNetworkId(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (string)reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Position variant of the projectile handler. It has the same first six fields with a Vector2
    /// in place of the id, and no trailing int.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectilePos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectilePos((Vector2)reader.ReadVector2(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (string)reader.ReadString());
    }

    /// <summary>
    /// Carries no payload, so the reader is never touched.
    /// </summary>
    protected static void InvokeRpcRpcStartedFireGhostBlaster(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStartedFireGhostBlaster called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStartedFireGhostBlaster();
    }

    /// <summary>
    /// Reads an array of Vector2 positions, three bools, then an int array, each array through its
    /// own helper.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectilePosMore called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectilePosMore(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcStopHoldAttack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStopHoldAttack called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStopHoldAttack();
    }

    /// <summary>
    /// A single Vector2 aim point.
    /// </summary>
    protected static void InvokeRpcRpcSendHoldAttackAimPoint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendHoldAttackAimPoint called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSendHoldAttackAimPoint((Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// Target id only.
    /// </summary>
    protected static void InvokeRpcRpcThrowItemAtObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcThrowItemAtObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcThrowItemAtObject((NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Vector2 position only.
    /// </summary>
    protected static void InvokeRpcRpcThrowItemAtPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcThrowItemAtPos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcThrowItemAtPos((Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// Target id only.
    /// </summary>
    protected static void InvokeRpcRpcMeleeHitObjectFake(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcMeleeHitObjectFake called on server.");
            return;
        }
        ((ObjectMult)obj).RpcMeleeHitObjectFake((NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Target id followed by one string.
    /// </summary>
    protected static void InvokeRpcRpcMeleeHitAftermath(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcMeleeHitAftermath called on server.");
            return;
        }
        ((ObjectMult)obj).RpcMeleeHitAftermath((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString());
    }

    /// <summary>
    /// Vector2 then one bool.
    /// </summary>
    protected static void InvokeRpcRpcDestroyObjectSimple(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyObjectSimple called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDestroyObjectSimple((Vector2)reader.ReadVector2(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Vector2 only.
    /// </summary>
    protected static void InvokeRpcRpcStopBushShaking(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStopBushShaking called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStopBushShaking((Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// One bool only.
    /// </summary>
    protected static void InvokeRpcRpcAgentJump(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAgentJump called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAgentJump((bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Five fields, each of a different type: rotation, float, bool, id and position. Since no two
    /// neighbours share a type, a reorder on one side would read misaligned bytes rather than
    /// merely swap values.
    /// </summary>
    protected static void InvokeRpcRpcKnockBack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcKnockBack called on server.");
            return;
        }
        ((ObjectMult)obj).RpcKnockBack((Quaternion)reader.ReadQuaternion(), (float)reader.ReadSingle(), (bool)reader.ReadBoolean(), (NetworkInstanceId)reader.ReadNetworkId(), (Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// The (int) cast of ReadPackedUInt32's uint result is unchecked by default, so a stored value
    /// above int.MaxValue comes back negative: 4294967295 reads as -1. The bool follows.
    /// </summary>
    protected static void InvokeRpcRpcTurnOffLights(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTurnOffLights called on server.");
            return;
        }
        ((ObjectMult)obj).RpcTurnOffLights((int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Target id, two packed ints and a string. The two ints share a type, so only the sender keeps
    /// their order.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccess(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccess called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccess((NetworkInstanceId)reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (string)reader.ReadString());
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcStopInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStopInteract called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStopInteract();
    }

    /// <summary>
    /// Vector2 only.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccessSimpleObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccessSimpleObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccessSimpleObject((Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// No payload. The instance method then filters further by gc.serverPlayer and the player
    /// agent.
    /// </summary>
    protected static void InvokeRpcRpcBecomeHidden(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcBecomeHidden called on server.");
            return;
        }
        ((ObjectMult)obj).RpcBecomeHidden();
    }

    /// <summary>
    /// Ten fields matching RpcInteractSuccessLoadItemsFromChest: id, two ints, item names, two bool
    /// arrays (stealable, then quest item), counts, then two string arrays. The first string array
    /// binds to contentsArray, which the chest method loads; the second binds to invContentsArray.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccessLoadItemsFromChest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccessLoadItemsFromChest called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccessLoadItemsFromChest((NetworkInstanceId)reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string)reader.ReadString());
    }

    /// <summary>
    /// Uses the same ten-field layout as the chest handler. Here the instance method loads the
    /// second string array, invContentsArray.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccessLoadItemsFromInventory(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccessLoadItemsFromInventory called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccessLoadItemsFromInventory((NetworkInstanceId)reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string)reader.ReadString());
    }

    /// <summary>
    /// Thirteen fields: id, two ints, and the chest trio of names, stealable and quest flags. The
    /// inventory trio follows in the same shape, then counts, chest contents, inventory contents
    /// and the talk string. Each trio has two bool arrays in a row, and the counts apply only to
    /// the inventory side.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccessLoadItemsFromChestAndInventory(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccessLoadItemsFromChestAndInventory called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccessLoadItemsFromChestAndInventory((NetworkInstanceId)reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (bool[])Unity.GeneratedNetworkCode._ReadArrayBoolean_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (string)reader.ReadString());
    }

    /// <summary>
    /// Target id only; the instance method uses it just for logging.
    /// </summary>
    protected static void InvokeRpcRpcInteractFail(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractFail called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractFail((NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Target id and the tempNoOperating flag.
    /// </summary>
    protected static void InvokeRpcRpcInteractFar(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractFar called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractFar((NetworkInstanceId)reader.ReadNetworkId(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// The action and extraString are two strings in a row, action first. The float and then the
    /// extra id follow, matching the argument order of the router's CallRpcObjectActionAll call.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionAll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionAll called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionAll((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (string)reader.ReadString(), (float)reader.ReadSingle(), (NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Target id and action name, the shape the router uses when no extras are set.
    /// </summary>
    protected static void InvokeRpcRpcObjectAction(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectAction called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectAction((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString());
    }

    /// <summary>
    /// Action then extraString, both strings, so their order depends on position alone.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionExtraString called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionExtraString((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (string)reader.ReadString());
    }

    /// <summary>
    /// The float follows the action name.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionExtraFloat called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionExtraFloat((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (float)reader.ReadSingle());
    }

    /// <summary>
    /// Here the float comes before the string, the reverse of RpcObjectActionAll's order, because
    /// each handler follows its own method's signature.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraFloatAndString(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionExtraFloatAndString called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionExtraFloatAndString((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (float)reader.ReadSingle(), (string)reader.ReadString());
    }

    /// <summary>
    /// Two ids separated by the action string: target first, extra object last.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraObjectID(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionExtraObjectID called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionExtraObjectID((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Target id, action, extra id and float, in the order the router passes them to
    /// CallRpcObjectActionExtraObjectIDAndFloat.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraObjectIDAndFloat(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcObjectActionExtraObjectIDAndFloat called on server.");
            return;
        }
        ((ObjectMult)obj).RpcObjectActionExtraObjectIDAndFloat((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (NetworkInstanceId)reader.ReadNetworkId(), (float)reader.ReadSingle());
    }

    /// <summary>
    /// A single string.
    /// </summary>
    protected static void InvokeRpcRpcStopSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStopSpecialAbility called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStopSpecialAbility((string)reader.ReadString());
    }

    /// <summary>
    /// Action, affected id (Invalid when there is none) and extraString, in the order
    /// SpecialAbility passes them to CallRpcSpecialAbility.
    /// </summary>
    protected static void InvokeRpcRpcSpecialAbility(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpecialAbility called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSpecialAbility((string)reader.ReadString(), (NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString());
    }

    /// <summary>
    /// One string only.
    /// </summary>
    protected static void InvokeRpcRpcItemFunction(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcItemFunction called on server.");
            return;
        }
        ((ObjectMult)obj).RpcItemFunction((string)reader.ReadString());
    }

    /// <summary>
    /// One id followed by an array of ids, read through the NetworkInstanceId array helper.
    /// </summary>
    protected static void InvokeRpcRpcChangeSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeSlaveOwners called on server.");
            return;
        }
        ((ObjectMult)obj).RpcChangeSlaveOwners((NetworkInstanceId)reader.ReadNetworkId(), (NetworkInstanceId[])Unity.GeneratedNetworkCode._ReadArrayNetworkInstanceId_None(reader));
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    protected static void InvokeRpcRpcTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTakeItemFromChest called on server.");
            return;
        }
        ((ObjectMult)obj).RpcTakeItemFromChest((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString());
    }

    /// <summary>
    /// Id only.
    /// </summary>
    protected static void InvokeRpcRpcMakeChestNonInteractable(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcMakeChestNonInteractable called on server.");
            return;
        }
        ((ObjectMult)obj).RpcMakeChestNonInteractable((NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// Id, string and a bool; RpcTakeItemFromAgent below has the same fields without the bool.
    /// </summary>
    protected static void InvokeRpcRpcTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTakeItemFromShop called on server.");
            return;
        }
        ((ObjectMult)obj).RpcTakeItemFromShop((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    protected static void InvokeRpcRpcTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTakeItemFromAgent called on server.");
            return;
        }
        ((ObjectMult)obj).RpcTakeItemFromAgent((NetworkInstanceId)reader.ReadNetworkId(), (string)reader.ReadString());
    }

    /// <summary>
    /// The third field is read as a packed uint and cast to byte, which keeps only the low eight
    /// bits in an unchecked context, so 300 arrives as 44. One bool, a packed int and two more
    /// bools follow.
    /// </summary>
    protected static void InvokeRpcRpcSpawnExplosion(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnExplosion called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSpawnExplosion((NetworkInstanceId)reader.ReadNetworkId(), (Vector2)reader.ReadVector2(), (byte)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// String first, then position.
    /// </summary>
    protected static void InvokeRpcRpcSpawnParticleEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnParticleEffect called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSpawnParticleEffect((string)reader.ReadString(), (Vector2)reader.ReadVector2());
    }

    /// <summary>
    /// Id only.
    /// </summary>
    protected static void InvokeRpcRpcDestroyQuestMarker(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyQuestMarker called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDestroyQuestMarker((NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// String and a packed int.
    /// </summary>
    protected static void InvokeRpcRpcSubtractFromItemCount(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSubtractFromItemCount called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSubtractFromItemCount((string)reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Seventeen fields: int, string, int, a string array, two int arrays, int, two bools, string,
    /// bool, int, bool, two ints and two bools. The runs of same-typed fields are where a
    /// misordered argument would still compile.
    /// </summary>
    protected static void InvokeRpcRpcAddItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAddItem called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAddItem((int)reader.ReadPackedUInt32(), (string)reader.ReadString(), (int)reader.ReadPackedUInt32(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (string)reader.ReadString(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Nineteen fields. After one leading int, the next fifteen match RpcAddItem's first fifteen
    /// exactly. The tail is an id, an int and a bool, where RpcAddItem ends with two bools.
    /// </summary>
    protected static void InvokeRpcRpcTakeItemFromPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTakeItemFromPlayer called on server.");
            return;
        }
        ((ObjectMult)obj).RpcTakeItemFromPlayer((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (string)reader.ReadString(), (int)reader.ReadPackedUInt32(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (int[])Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (bool)reader.ReadBoolean(), (string)reader.ReadString(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (NetworkInstanceId)reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Packed int only; the name-based variant below takes a string instead.
    /// </summary>
    protected static void InvokeRpcRpcDestroyInvItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyInvItem called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDestroyInvItem((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One string only.
    /// </summary>
    protected static void InvokeRpcRpcDestroyInvItemByName(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyInvItemByName called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDestroyInvItemByName((string)reader.ReadString());
    }

    /// <summary>
    /// String then bool.
    /// </summary>
    protected static void InvokeRpcRpcEquipItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcEquipItem called on server.");
            return;
        }
        ((ObjectMult)obj).RpcEquipItem((string)reader.ReadString(), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// RpcEquipItem's layout with a string array inserted between the name and the bool.
    /// </summary>
    protected static void InvokeRpcRpcEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcEquipItemWithContent called on server.");
            return;
        }
        ((ObjectMult)obj).RpcEquipItemWithContent((string)reader.ReadString(), (string[])Unity.GeneratedNetworkCode._ReadArrayString_None(reader), (bool)reader.ReadBoolean());
    }

    /// <summary>
    /// Two strings then an id.
    /// </summary>
    protected static void InvokeRpcRpcEquipTossItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcEquipTossItem called on server.");
            return;
        }
        ((ObjectMult)obj).RpcEquipTossItem((string)reader.ReadString(), (string)reader.ReadString(), (NetworkInstanceId)reader.ReadNetworkId());
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcUnequipArmor(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUnequipArmor called on server.");
            return;
        }
        ((ObjectMult)obj).RpcUnequipArmor();
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUnequipArmorHead called on server.");
            return;
        }
        ((ObjectMult)obj).RpcUnequipArmorHead();
    }

    /// <summary>
    /// One string only.
    /// </summary>
    protected static void InvokeRpcRpcIdentifySyringe(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcIdentifySyringe called on server.");
            return;
        }
        ((ObjectMult)obj).RpcIdentifySyringe((string)reader.ReadString());
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcHideGun(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcHideGun called on server.");
            return;
        }
        ((ObjectMult)obj).RpcHideGun();
    }

    /// <summary>
    /// One string only.
    /// </summary>
    protected static void InvokeRpcRpcFillWaterPistol(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcFillWaterPistol called on server.");
            return;
        }
        ((ObjectMult)obj).RpcFillWaterPistol((string)reader.ReadString());
    }

    /// <summary>
    /// No payload.
    /// </summary>
    protected static void InvokeRpcRpcDestroyExtraLight(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyExtraLight called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDestroyExtraLight();
    }

    /// <summary>
    /// A single packed int, cast to int like the others.
    /// </summary>
    protected static void InvokeRpcRpcSetStrength(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetStrength called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSetStrength((int)reader.ReadPackedUInt32());
    }

}
