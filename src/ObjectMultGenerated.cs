/*
 * Turns server-side calls on the ObjectMult component into client RPC messages, one CallRpc method
 * per remote call. Each method refuses to run unless the network server is active. It then builds
 * a fresh NetworkWriter with the same two-short header, the RPC's identifying constant and this
 * object's netId, appends its arguments in parameter order, and hands the buffer to
 * SendRPCInternal on channel 0. No state is shared between calls: each writer is created, filled
 * and sent inside one method. The bytes carry no field names, so whatever reads these messages
 * must consume every field in exactly the order and encoding written here.
 */
using Unity;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Sends an RPC with nothing after the header, the RPC constant and this object's netId, so the
    /// receiver can tell what to do only from which constant was written.
    /// </summary>
    public void CallRpcBecomeHidden()
    {
        // Only the server may send these messages. On a client the call logs an error and returns
        // without writing or sending anything, and the caller gets no exception or return value
        // that shows the refusal.
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcBecomeHidden called on client.");
            return;
        }
        // A new writer is made for each call, so bytes from one RPC never end up in another RPC's
        // buffer.
        NetworkWriter networkWriter = new NetworkWriter();
        // The two shorts form the message header. The zero holds a slot for the message length,
        // and the second value is the message type that the receiving side reads before anything
        // else.
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        // The packed RPC constant follows the header so the receiver can choose the matching
        // handler before it reads any arguments. A wrong constant would send this payload to
        // another RPC's reader, and that reader would then misparse every field after it.
        networkWriter.WritePackedUInt32((uint)kRpcRpcBecomeHidden);
        // The netId tells receivers which networked object runs the call. GetComponent returns
        // null when the GameObject has no NetworkIdentity, and reading netId from that null then
        // throws, so this component must sit on an object that has one.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Hands the filled writer to SendRPCInternal on channel index 0, the channel that every
        // method here uses, together with the RPC's name.
        SendRPCInternal(networkWriter, 0, "RpcBecomeHidden");
    }

    /// <summary>
    /// Sends chest data after a successful interaction. The fields go out as myNetID, the two team
    /// sizes, six arrays and then talkString. The inventory variant below has the same shape but
    /// uses its own array writers, so the reading side must not mix the two.
    /// </summary>
    public void CallRpcInteractSuccessLoadItemsFromChest(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractSuccessLoadItemsFromChest called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccessLoadItemsFromChest);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        // Ints are cast to uint and written packed. A value from 0 to 240 fits in one byte, so a
        // team size of 3 costs one byte. A negative value such as -1 becomes 4294967295 and takes
        // five bytes, and the reader has to cast it back to int to recover -1.
        networkWriter.WritePackedUInt32((uint)teamSize);
        networkWriter.WritePackedUInt32((uint)otherTeamSize);
        // Each array goes through its own GeneratedNetworkCode writer, picked per parameter. The
        // reading side must use the matching reader for each array, in this same sequence.
        GeneratedNetworkCode._WriteArrayString_None(networkWriter, itemArray);
        GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, stealableArray);
        GeneratedNetworkCode._WriteArrayBoolean_ChestQuestItems(networkWriter, questItemArray);
        GeneratedNetworkCode._WriteArrayInt32_ChestInvItemCounts(networkWriter, invItemCountArray);
        GeneratedNetworkCode._WriteArrayString_ChestContents(networkWriter, contentsArray);
        GeneratedNetworkCode._WriteArrayString_ChestInvContents(networkWriter, invContentsArray);
        // talkString is written after all six arrays, so it can only be read once every array has
        // been consumed.
        networkWriter.Write(talkString);
        SendRPCInternal(networkWriter, 0, "RpcInteractSuccessLoadItemsFromChest");
    }

    /// <summary>
    /// Same field order as the chest variant: myNetID, team sizes, the item, stealable, quest-item,
    /// count, contents and inventory-contents arrays, then talkString.
    /// </summary>
    public void CallRpcInteractSuccessLoadItemsFromInventory(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractSuccessLoadItemsFromInventory called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccessLoadItemsFromInventory);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        networkWriter.WritePackedUInt32((uint)teamSize);
        networkWriter.WritePackedUInt32((uint)otherTeamSize);
        // Inventory-specific writers are used from here on. The chest and inventory messages may
        // therefore be encoded differently even though their argument types are the same.
        GeneratedNetworkCode._WriteArrayString_InventoryItems(networkWriter, itemArray);
        GeneratedNetworkCode._WriteArrayBoolean_InventoryStealable(networkWriter, stealableArray);
        GeneratedNetworkCode._WriteArrayBoolean_InventoryQuestItems(networkWriter, questItemArray);
        GeneratedNetworkCode._WriteArrayInt32_InventoryInvItemCounts(networkWriter, invItemCountArray);
        GeneratedNetworkCode._WriteArrayString_InventoryContents(networkWriter, contentsArray);
        GeneratedNetworkCode._WriteArrayString_InventoryInvContents(networkWriter, invContentsArray);
        networkWriter.Write(talkString);
        SendRPCInternal(networkWriter, 0, "RpcInteractSuccessLoadItemsFromInventory");
    }

    /// <summary>
    /// Carries two sets of item, stealable and quest-item arrays, chest side first and then the inv
    /// arrays. These are followed by the count, contents and inventory-contents arrays and
    /// talkString, nine arrays in all.
    /// </summary>
    public void CallRpcInteractSuccessLoadItemsFromChestAndInventory(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, string[] invItemArray, bool[] invStealableArray, bool[] invQuestItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractSuccessLoadItemsFromChestAndInventory called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccessLoadItemsFromChestAndInventory);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        networkWriter.WritePackedUInt32((uint)teamSize);
        networkWriter.WritePackedUInt32((uint)otherTeamSize);
        // No array lengths are compared here. Each array is written with whatever length it has,
        // and that length is independent of the others.
        GeneratedNetworkCode._WriteArrayString_BothItems(networkWriter, itemArray);
        GeneratedNetworkCode._WriteArrayBoolean_BothStealable(networkWriter, stealableArray);
        GeneratedNetworkCode._WriteArrayBoolean_BothQuestItems(networkWriter, questItemArray);
        GeneratedNetworkCode._WriteArrayString_BothInvItems(networkWriter, invItemArray);
        GeneratedNetworkCode._WriteArrayBoolean_BothInvStealable(networkWriter, invStealableArray);
        GeneratedNetworkCode._WriteArrayBoolean_BothInvQuestItems(networkWriter, invQuestItemArray);
        GeneratedNetworkCode._WriteArrayInt32_BothInvItemCounts(networkWriter, invItemCountArray);
        GeneratedNetworkCode._WriteArrayString_BothContents(networkWriter, contentsArray);
        GeneratedNetworkCode._WriteArrayString_BothInvContents(networkWriter, invContentsArray);
        networkWriter.Write(talkString);
        SendRPCInternal(networkWriter, 0, "RpcInteractSuccessLoadItemsFromChestAndInventory");
    }

    /// <summary>
    /// Reports a failed interaction. Only myNetID follows this object's netId.
    /// </summary>
    public void CallRpcInteractFail(NetworkInstanceId myNetID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractFail called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractFail);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        SendRPCInternal(networkWriter, 0, "RpcInteractFail");
    }

    /// <summary>
    /// Same layout as RpcInteractFail plus one bool at the end, which the writer emits as a single
    /// byte.
    /// </summary>
    public void CallRpcInteractFar(NetworkInstanceId myNetID, bool tempNoOperating)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractFar called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractFar);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        networkWriter.Write(tempNoOperating);
        SendRPCInternal(networkWriter, 0, "RpcInteractFar");
    }

    /// <summary>
    /// The widest object-action message, carrying objectID, myAction, extraString, extraFloat and
    /// extraObjectID. The narrower ObjectAction methods below send subsets of these fields under
    /// their own RPC constants, so each reader knows from the constant exactly which fields follow.
    /// </summary>
    public void CallRpcObjectActionAll(NetworkInstanceId objectID, string myAction, string extraString, float extraFloat, NetworkInstanceId extraObjectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionAll called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionAll);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // objectID is a second NetworkInstanceId, separate from the header netId, and the two may
        // refer to different objects.
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraString);
        networkWriter.Write(extraFloat);
        networkWriter.Write(extraObjectID);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionAll");
    }

    /// <summary>
    /// The smallest object action: only objectID and the action string follow the header.
    /// </summary>
    public void CallRpcObjectAction(NetworkInstanceId objectID, string myAction)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectAction called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectAction);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        SendRPCInternal(networkWriter, 0, "RpcObjectAction");
    }

    /// <summary>
    /// Same as RpcObjectAction plus extraString written after the action string.
    /// </summary>
    public void CallRpcObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionExtraString called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraString);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraString);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionExtraString");
    }

    /// <summary>
    /// Adds a float after the action string. Floats are written at full four-byte width rather than
    /// packed, so the value arrives bit-for-bit.
    /// </summary>
    public void CallRpcObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionExtraFloat called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraFloat);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraFloat);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionExtraFloat");
    }

    /// <summary>
    /// The float comes before the string here, which is the reverse of the order of the extras in
    /// RpcObjectActionAll. One parsing routine cannot serve both messages.
    /// </summary>
    public void CallRpcObjectActionExtraFloatAndString(NetworkInstanceId objectID, string myAction, float extraFloat, string extraString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionExtraFloatAndString called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraFloatAndString);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraFloat);
        networkWriter.Write(extraString);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionExtraFloatAndString");
    }

    /// <summary>
    /// Adds a second NetworkInstanceId after the action string.
    /// </summary>
    public void CallRpcObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionExtraObjectID called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraObjectID);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraObjectID);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionExtraObjectID");
    }

    /// <summary>
    /// The extra object id comes before the float, following the parameter order.
    /// </summary>
    public void CallRpcObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcObjectActionExtraObjectIDAndFloat called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraObjectIDAndFloat);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraObjectID);
        networkWriter.Write(extraFloat);
        SendRPCInternal(networkWriter, 0, "RpcObjectActionExtraObjectIDAndFloat");
    }

    /// <summary>
    /// Only the action string follows the header.
    /// </summary>
    public void CallRpcStopSpecialAbility(string myAction)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcStopSpecialAbility called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStopSpecialAbility);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAction);
        SendRPCInternal(networkWriter, 0, "RpcStopSpecialAbility");
    }

    /// <summary>
    /// Writes the action string first, then the affected object's id, then the extra string.
    /// </summary>
    public void CallRpcSpecialAbility(string myAction, NetworkInstanceId affectedObjectID, string extraString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSpecialAbility called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSpecialAbility);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAction);
        networkWriter.Write(affectedObjectID);
        networkWriter.Write(extraString);
        SendRPCInternal(networkWriter, 0, "RpcSpecialAbility");
    }

    /// <summary>
    /// Carries only the item name.
    /// </summary>
    public void CallRpcItemFunction(string myItemName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcItemFunction called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcItemFunction);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myItemName);
        SendRPCInternal(networkWriter, 0, "RpcItemFunction");
    }

    /// <summary>
    /// Writes myAgentID, then the full slaveOwnerArray through a dedicated array writer.
    /// </summary>
    public void CallRpcChangeSlaveOwners(NetworkInstanceId myAgentID, NetworkInstanceId[] slaveOwnerArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeSlaveOwners called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeSlaveOwners);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        // The whole array is written on every call, so message size grows with the array's length.
        GeneratedNetworkCode._WriteArrayNetworkInstanceId_SlaveOwners(networkWriter, slaveOwnerArray);
        SendRPCInternal(networkWriter, 0, "RpcChangeSlaveOwners");
    }

    /// <summary>
    /// Writes chestID, then itemName.
    /// </summary>
    public void CallRpcTakeItemFromChest(NetworkInstanceId chestID, string itemName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTakeItemFromChest called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromChest);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(chestID);
        networkWriter.Write(itemName);
        SendRPCInternal(networkWriter, 0, "RpcTakeItemFromChest");
    }

    /// <summary>
    /// Only the chest id follows the header.
    /// </summary>
    public void CallRpcMakeChestNonInteractable(NetworkInstanceId chestID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcMakeChestNonInteractable called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcMakeChestNonInteractable);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(chestID);
        SendRPCInternal(networkWriter, 0, "RpcMakeChestNonInteractable");
    }

    /// <summary>
    /// Writes agentID and itemName, then specialDatabase as a one-byte bool at the end.
    /// </summary>
    public void CallRpcTakeItemFromShop(NetworkInstanceId agentID, string itemName, bool specialDatabase)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTakeItemFromShop called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromShop);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(itemName);
        networkWriter.Write(specialDatabase);
        SendRPCInternal(networkWriter, 0, "RpcTakeItemFromShop");
    }

    /// <summary>
    /// Same layout as RpcTakeItemFromChest, an id followed by a name. Receivers can tell the two
    /// apart only by the RPC constant.
    /// </summary>
    public void CallRpcTakeItemFromAgent(NetworkInstanceId agentID, string itemName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTakeItemFromAgent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(itemName);
        SendRPCInternal(networkWriter, 0, "RpcTakeItemFromAgent");
    }

    /// <summary>
    /// Spawns an explosion. Writes the agent id, position, type byte, immediate-hit flag, explosion
    /// net id and two flags, in parameter order.
    /// </summary>
    public void CallRpcSpawnExplosion(NetworkInstanceId agentID, UnityEngine.Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID, bool mustHitOnServer, bool mustSpawnOnClients)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSpawnExplosion called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSpawnExplosion);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        // The Vector2 is written as two full floats, x then y.
        networkWriter.Write(explosionPos);
        // The byte is widened to uint and packed. Types 0 to 240 take one byte and 241 to 255 take
        // two, so the reader must read a packed uint and narrow it back to byte.
        networkWriter.WritePackedUInt32((uint)explosionTypeByte);
        networkWriter.Write(immediateHit);
        // explosionNetID is a plain int, written packed, not a NetworkInstanceId like agentID.
        networkWriter.WritePackedUInt32((uint)explosionNetID);
        networkWriter.Write(mustHitOnServer);
        networkWriter.Write(mustSpawnOnClients);
        SendRPCInternal(networkWriter, 0, "RpcSpawnExplosion");
    }

    /// <summary>
    /// Writes the effect name, then its Vector2 position as two floats.
    /// </summary>
    public void CallRpcSpawnParticleEffect(string effectName, UnityEngine.Vector2 effectPos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSpawnParticleEffect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSpawnParticleEffect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(effectName);
        networkWriter.Write(effectPos);
        SendRPCInternal(networkWriter, 0, "RpcSpawnParticleEffect");
    }

    /// <summary>
    /// Carries a single NetworkInstanceId.
    /// </summary>
    public void CallRpcDestroyQuestMarker(NetworkInstanceId questMarkerObjectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyQuestMarker called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyQuestMarker);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(questMarkerObjectID);
        SendRPCInternal(networkWriter, 0, "RpcDestroyQuestMarker");
    }

    /// <summary>
    /// Writes the item name, then the amount as a packed uint.
    /// </summary>
    public void CallRpcSubtractFromItemCount(string itemName, int amount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSubtractFromItemCount called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSubtractFromItemCount);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        // A negative amount becomes a large uint and takes five bytes; for example, -2 is written
        // as 4294967294.
        networkWriter.WritePackedUInt32((uint)amount);
        SendRPCInternal(networkWriter, 0, "RpcSubtractFromItemCount");
    }

    /// <summary>
    /// Adds an item with 17 arguments, all written in parameter order. The three arrays sit between
    /// itemCount and slotNumber, and fromClient comes just before the final canHaveExtraAmmo.
    /// </summary>
    public void CallRpcAddItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool fromClient, bool canHaveExtraAmmo)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddItem called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // The int fields itemNetID, itemCount, slotNumber, tiedToItemCode, specificChunk and
        // specificSector are all packed. For example, slot 5 takes one byte, while -1 takes five.
        networkWriter.WritePackedUInt32((uint)itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint)itemCount);
        // The contents, chunks and sectors arrays use AddItem-specific writers, and readers must
        // use the readers that match them.
        GeneratedNetworkCode._WriteArrayString_AddItemContents(networkWriter, contentsArray);
        GeneratedNetworkCode._WriteArrayInt32_AddItemChunks(networkWriter, chunksArray);
        GeneratedNetworkCode._WriteArrayInt32_AddItemSectors(networkWriter, sectorsArray);
        // slotNumber follows the arrays, so it can only be read after all three arrays have been
        // consumed.
        networkWriter.WritePackedUInt32((uint)slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint)tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint)specificChunk);
        networkWriter.WritePackedUInt32((uint)specificSector);
        networkWriter.Write(fromClient);
        networkWriter.Write(canHaveExtraAmmo);
        SendRPCInternal(networkWriter, 0, "RpcAddItem");
    }

    /// <summary>
    /// Follows RpcAddItem's layout with two differences. It starts with amountAfterDrop, and in
    /// place of fromClient it writes otherAgentID and stoleItemCount before canHaveExtraAmmo.
    /// </summary>
    public void CallRpcTakeItemFromPlayer(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, NetworkInstanceId otherAgentID, int stoleItemCount, bool canHaveExtraAmmo)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTakeItemFromPlayer called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Because amountAfterDrop comes first, every shared field sits later than it does in
        // RpcAddItem, so that message's decoding cannot be reused for this one.
        networkWriter.WritePackedUInt32((uint)amountAfterDrop);
        networkWriter.WritePackedUInt32((uint)itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint)itemCount);
        // Uses TakeItem-specific array writers, not the AddItem ones, even though the argument
        // types match.
        GeneratedNetworkCode._WriteArrayString_TakeItemContents(networkWriter, contentsArray);
        GeneratedNetworkCode._WriteArrayInt32_TakeItemChunks(networkWriter, chunksArray);
        GeneratedNetworkCode._WriteArrayInt32_TakeItemSectors(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint)slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint)tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint)specificChunk);
        networkWriter.WritePackedUInt32((uint)specificSector);
        // otherAgentID is written as a NetworkInstanceId, and stoleItemCount follows it as a
        // packed int.
        networkWriter.Write(otherAgentID);
        networkWriter.WritePackedUInt32((uint)stoleItemCount);
        networkWriter.Write(canHaveExtraAmmo);
        SendRPCInternal(networkWriter, 0, "RpcTakeItemFromPlayer");
    }

    /// <summary>
    /// Identifies the item only by its packed itemNetID.
    /// </summary>
    public void CallRpcDestroyInvItem(int itemNetID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyInvItem called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyInvItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)itemNetID);
        SendRPCInternal(networkWriter, 0, "RpcDestroyInvItem");
    }

    /// <summary>
    /// Identifies the item by its name string instead of by a net id.
    /// </summary>
    public void CallRpcDestroyInvItemByName(string invItemName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyInvItemByName called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyInvItemByName);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(invItemName);
        SendRPCInternal(networkWriter, 0, "RpcDestroyInvItemByName");
    }

    /// <summary>
    /// Writes the item name, then sfx as a one-byte bool.
    /// </summary>
    public void CallRpcEquipItem(string itemName, bool sfx)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcEquipItem called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcEquipItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(sfx);
        SendRPCInternal(networkWriter, 0, "RpcEquipItem");
    }

    /// <summary>
    /// The content array sits between the name and the sfx flag, so the flag can be read only after
    /// the whole array.
    /// </summary>
    public void CallRpcEquipItemWithContent(string itemName, string[] itemContent, bool sfx)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcEquipItemWithContent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcEquipItemWithContent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        // The array goes through a writer specific to this RPC, and the reader must use the
        // matching reader.
        GeneratedNetworkCode._WriteArrayString_EquipItemContent(networkWriter, itemContent);
        networkWriter.Write(sfx);
        SendRPCInternal(networkWriter, 0, "RpcEquipItemWithContent");
    }

    /// <summary>
    /// Writes two strings, the item name and then the sprite name, followed by the hoisting
    /// object's id.
    /// </summary>
    public void CallRpcEquipTossItem(string itemName, string spriteName, NetworkInstanceId hoistingObjectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcEquipTossItem called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcEquipTossItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(spriteName);
        networkWriter.Write(hoistingObjectID);
        SendRPCInternal(networkWriter, 0, "RpcEquipTossItem");
    }

    /// <summary>
    /// Nothing follows this object's netId, so the RPC constant alone tells receivers what to do.
    /// </summary>
    public void CallRpcUnequipArmor()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUnequipArmor called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnequipArmor);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcUnequipArmor");
    }
}
