/*
 * Serializes server-to-client remote calls for session events, world chunk streaming and
 * level-load state on an ObjectMult object. Every method has the same shape. It refuses to run
 * unless NetworkServer is active, then builds a NetworkWriter holding the UNET message header, a
 * per-call identifier constant and this object's netId. It appends the arguments in a fixed order
 * and passes the writer to SendRPCInternal to reach clients, or to SendTargetRPCInternal for
 * Target calls meant for one connection. No state is kept between calls; each writer is created
 * and sent inside a single method, and the receiving side must read fields in exactly the order
 * they are written here.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Sends one chunk's item data: the chunk's grid position and ID as packed integers, then two
    /// float arrays and a string array. Each array is written with its own count, so the write
    /// succeeds whatever their lengths are relative to each other.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataItem(int chunkPosX, int chunkPosY, int chunkID, float[] xArray, float[] yArray, string[] itemNameArray)
    {
        // These calls may only start on the server. On a client this logs an error and returns
        // without sending or throwing, so the caller gets no signal beyond the log.
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataItem called on client.");
            return;
        }

        // A fresh writer per call; nothing is buffered or reused between sends.
        NetworkWriter writer = new NetworkWriter();
        // Reserves the two-byte length slot at the head of the UNET message. It is written as zero
        // and filled in when the message is finished on the send path, so it must stay the first
        // thing written.
        writer.Write((short)0);
        // Target calls further down also use MsgType.Rpc, so the message type alone does not
        // separate the two kinds; the identifier on the next line does.
        writer.Write((short)MsgType.Rpc);
        // The kRpc constant identifies this call. The receiver uses it to pick the handler that
        // decodes the remaining bytes, so it must match what that handler expects.
        writer.WritePackedUInt32((uint)kRpcRpcStreamingLoadChunkWorldDataItem);
        // The netId tells the receiver which networked object instance the call belongs to.
        // GetComponent runs on every send, and the object must carry a NetworkIdentity for this
        // line to succeed.
        writer.Write(GetComponent<NetworkIdentity>().netId);
        // Signed ints are cast to uint before packing. A small non-negative value stays compact: 0
        // to 240 take one byte. A negative coordinate such as -1 becomes 4294967295 and takes the
        // widest five-byte form, and the reader must cast it back to int to recover -1.
        writer.WritePackedUInt32((uint)chunkPosX);
        writer.WritePackedUInt32((uint)chunkPosY);
        writer.WritePackedUInt32((uint)chunkID);
        // Each array helper writes a count followed by the elements. The x array, y array and name
        // array go out in this order and are framed separately.
        Unity.GeneratedNetworkCode._WriteArraySingle_None(writer, xArray);
        Unity.GeneratedNetworkCode._WriteArraySingle_None(writer, yArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, itemNameArray);
        // Passes channel index 0. SendRPCInternal sends the finished writer to clients rather than
        // to one chosen connection, unlike SendTargetRPCInternal used further down.
        SendRPCInternal(writer, 0, "RpcStreamingLoadChunkWorldDataItem");
    }

    /// <summary>
    /// Same layout as the item variant, except that the coordinate arrays hold ints and the third
    /// array holds one bool per entry. Changing an array's element type changes its bytes on the
    /// wire, so the reader would have to change with it.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataLight(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataLight called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStreamingLoadChunkWorldDataLight);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)chunkPosX);
        writer.WritePackedUInt32((uint)chunkPosY);
        writer.WritePackedUInt32((uint)chunkID);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, xArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(writer, destroyedArray);
        SendRPCInternal(writer, 0, "RpcStreamingLoadChunkWorldDataLight");
    }

    /// <summary>
    /// Header plus three packed ints and nothing else. No arrays follow, so a reader for this
    /// identifier must not try to read any.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataUnmodified(int chunkPosX, int chunkPosY, int chunkID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataUnmodified called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStreamingLoadChunkWorldDataUnmodified);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)chunkPosX);
        writer.WritePackedUInt32((uint)chunkPosY);
        writer.WritePackedUInt32((uint)chunkID);
        SendRPCInternal(writer, 0, "RpcStreamingLoadChunkWorldDataUnmodified");
    }

    /// <summary>
    /// Sends a chunk ID and its world position. The ID is packed and therefore variable in width;
    /// the Vector2 that follows is two raw four-byte floats, which the reader can locate only after
    /// unpacking the ID.
    /// </summary>
    public void CallRpcStreamingLoadedChunk(int chunkID, Vector2 chunkWorldPos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStreamingLoadedChunk called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStreamingLoadedChunk);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)chunkID);
        // Vector2 goes out as x then y, 8 bytes in total.
        writer.Write(chunkWorldPos);
        SendRPCInternal(writer, 0, "RpcStreamingLoadedChunk");
    }

    /// <summary>
    /// Byte layout identical to CallRpcStreamingLoadedChunk. Only the kRpc constant differs, and it
    /// is the sole thing telling the receiver which of the two handlers to run.
    /// </summary>
    public void CallRpcStreamingDestroyedChunk(int chunkID, Vector2 chunkWorldPos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStreamingDestroyedChunk called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStreamingDestroyedChunk);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)chunkID);
        writer.Write(chunkWorldPos);
        SendRPCInternal(writer, 0, "RpcStreamingDestroyedChunk");
    }

    /// <summary>
    /// Sends an object ID and a value code as packed uints, followed by a bool. What a given
    /// valueCode means is decided by the receiving handler, not here.
    /// </summary>
    public void CallRpcModifyStreamingObjectRealBool(int streamingChunkObjectID, int valueCode, bool newVal)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcModifyStreamingObjectRealBool called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcModifyStreamingObjectRealBool);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)streamingChunkObjectID);
        writer.WritePackedUInt32((uint)valueCode);
        // The bool goes last as a single byte.
        writer.Write(newVal);
        SendRPCInternal(writer, 0, "RpcModifyStreamingObjectRealBool");
    }

    /// <summary>
    /// Writes a bool followed by a length-prefixed string. Swapping the two Write calls without
    /// changing the reader would make it misread both fields.
    /// </summary>
    public void CallRpcCantPressGameplayButtons(bool cantPress, string myType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCantPressGameplayButtons called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcCantPressGameplayButtons);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(cantPress);
        writer.Write(myType);
        SendRPCInternal(writer, 0, "RpcCantPressGameplayButtons");
    }

    /// <summary>
    /// The colour number travels as a packed uint; values 0 to 240 take one byte, and a negative
    /// value would expand to five bytes.
    /// </summary>
    public void CallRpcClearPlayerData(int playerColor)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcClearPlayerData called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcClearPlayerData);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)playerColor);
        SendRPCInternal(writer, 0, "RpcClearPlayerData");
    }

    /// <summary>
    /// The byte selector is widened to uint and packed rather than written as a raw byte. Every
    /// byte value fits, and 0 to 240 cost one byte on the wire. CallRpcSetString uses the same
    /// selector encoding.
    /// </summary>
    public void CallRpcSetBool(byte boolType, bool setting)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetBool called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcSetBool);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)boolType);
        writer.Write(setting);
        SendRPCInternal(writer, 0, "RpcSetBool");
    }

    /// <summary>
    /// String counterpart of CallRpcSetBool: a packed selector, then a length-prefixed string.
    /// </summary>
    public void CallRpcSetString(byte stringType, string setting)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetString called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcSetString);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)stringType);
        writer.Write(setting);
        SendRPCInternal(writer, 0, "RpcSetString");
    }

    /// <summary>
    /// Payload is a single string after the header.
    /// </summary>
    public void CallRpcDisconnectNotify(string playerUniqueID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDisconnectNotify called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcDisconnectNotify);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playerUniqueID);
        SendRPCInternal(writer, 0, "RpcDisconnectNotify");
    }

    /// <summary>
    /// Same payload as CallRpcDisconnectNotify. The distinct kRpc constant is the only difference
    /// on the wire.
    /// </summary>
    public void CallRpcDisconnectNotify2(string playerUniqueID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDisconnectNotify2 called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcDisconnectNotify2);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playerUniqueID);
        SendRPCInternal(writer, 0, "RpcDisconnectNotify2");
    }

    /// <summary>
    /// The player ID string comes first, then methodUsed as a packed uint. A negative methodUsed
    /// would expand to five bytes and must be cast back when read.
    /// </summary>
    public void CallRpcSuccessfulReconnect(string playerUniqueID, int methodUsed)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSuccessfulReconnect called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcSuccessfulReconnect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playerUniqueID);
        writer.WritePackedUInt32((uint)methodUsed);
        SendRPCInternal(writer, 0, "RpcSuccessfulReconnect");
    }

    /// <summary>
    /// Header-only call. Nothing is appended after the netId, so the identifier constant is the
    /// whole content of the message.
    /// </summary>
    public void CallRpcServerQuit()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcServerQuit called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcServerQuit);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer, 0, "RpcServerQuit");
    }

    /// <summary>
    /// Header-only, like CallRpcServerQuit.
    /// </summary>
    public void CallRpcStartEndingCinematic()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStartEndingCinematic called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStartEndingCinematic);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer, 0, "RpcStartEndingCinematic");
    }

    /// <summary>
    /// Header-only; it differs from CallRpcStartEndingCinematic only in its kRpc constant.
    /// </summary>
    public void CallRpcStartEndingCinematic2()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStartEndingCinematic2 called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcStartEndingCinematic2);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer, 0, "RpcStartEndingCinematic2");
    }

    /// <summary>
    /// Header-only broadcast with no arguments.
    /// </summary>
    public void CallRpcDoOnStartHost()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDoOnStartHost called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcDoOnStartHost);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer, 0, "RpcDoOnStartHost");
    }

    /// <summary>
    /// The spawn position is a Vector3, written after the header as three raw floats, 12 bytes in
    /// total.
    /// </summary>
    public void CallRpcDoOnStartClient(Vector3 spawnPosition)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDoOnStartClient called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kRpcRpcDoOnStartClient);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(spawnPosition);
        SendRPCInternal(writer, 0, "RpcDoOnStartClient");
    }

    /// <summary>
    /// Target call that goes to targetConnection alone instead of to clients in general. It writes
    /// the agent's NetworkInstanceId directly, then an array of instance IDs with its own count.
    /// </summary>
    public void CallTargetRetrieveAllSlaveOwners(NetworkConnection targetConnection, NetworkInstanceId myAgentID, NetworkInstanceId[] slaveOwnerArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveAllSlaveOwners called on client.");
            return;
        }
        // A ULocalConnectionToServer is the host's client-side link to its own server, not a
        // connection to a client. Targeting it is refused with a log entry and nothing is sent.
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveAllSlaveOwners called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveAllSlaveOwners);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myAgentID);
        Unity.GeneratedNetworkCode._WriteArrayNetworkInstanceId_None(writer, slaveOwnerArray);
        // SendTargetRPCInternal delivers the writer only over targetConnection, on channel 0.
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveAllSlaveOwners");
    }

    /// <summary>
    /// Same shape as CallTargetRetrieveAllSlaveOwners, but the list after the agent ID holds
    /// strings.
    /// </summary>
    public void CallTargetRetrieveTraits(NetworkConnection targetConnection, NetworkInstanceId myAgentID, string[] traitArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveTraits called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveTraits called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveTraits);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myAgentID);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, traitArray);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveTraits");
    }

    /// <summary>
    /// Only a short array follows the header. Each entry is a signed 16-bit value, so only values
    /// from -32768 to 32767 can be sent in it.
    /// </summary>
    public void CallTargetRetrieveUsedChunks(NetworkConnection targetConnection, short[] usedChunksArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveUsedChunks called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveUsedChunks called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveUsedChunks);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        Unity.GeneratedNetworkCode._WriteArrayInt16_None(writer, usedChunksArray);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveUsedChunks");
    }

    /// <summary>
    /// Sends the whole level-load snapshot in one writer. The Stuff3, Stuff4 and Stuff5 variants
    /// below carry exactly these fields in the same order, split across three messages. Stuff3
    /// holds gameState through changedLakeColorByteArray, Stuff4 holds waterArray through
    /// windowPositionsEWArray, and Stuff5 holds simpleObjectArray through hasLakes.
    /// </summary>
    public void CallTargetRetrieveLoadLevelStuff(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveLoadLevelStuff);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        // gameState is written first as a packed uint, the same position it holds in Stuff3.
        writer.WritePackedUInt32((uint)gameState);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, destroyedWallArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, lakeArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, lakeLightArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, changedLakeColorArray);
        // The byte array uses WriteBytesFull, which writes a length prefix and then the raw bytes.
        // The Vector2 arrays around it use the array helper instead, so the reader must use the
        // matching byte reader at exactly this position.
        writer.WriteBytesFull(changedLakeColorByteArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, waterArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, oilArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, oozeArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, doorPositionsArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, windowPositionsNSArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, windowPositionsEWArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, simpleObjectArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, simpleObjectPositionArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, bushShakingArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, lightsOffArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, challengesArray)
            ;
        // Four scalars close the message in fixed order: seed string, bool, four-byte float, bool.
        writer.Write(userSetSeed);
        writer.Write(charactersExceed);
        writer.Write(stockPrice);
        writer.Write(hasLakes);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveLoadLevelStuff");
    }

    /// <summary>
    /// First part of the split load: gameState, the wall and lake Vector2 arrays, and the lake
    /// colour bytes, written in the same order and encoding as the single-message version.
    /// </summary>
    public void CallTargetRetrieveLoadLevelStuff3(NetworkConnection targetConnection, int gameState, Vector2[] destroyedWallArray, Vector2[] lakeArray, Vector2[] lakeLightArray, Vector2[] changedLakeColorArray, byte[] changedLakeColorByteArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff3 called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff3 called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveLoadLevelStuff3);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)gameState);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, destroyedWallArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, lakeArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, lakeLightArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, changedLakeColorArray);
        writer.WriteBytesFull(changedLakeColorByteArray);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveLoadLevelStuff3");
    }

    /// <summary>
    /// Second part of the split load: six Vector2 arrays and no scalars. Each array is counted
    /// separately, so any of them may be empty on its own.
    /// </summary>
    public void CallTargetRetrieveLoadLevelStuff4(NetworkConnection targetConnection, Vector2[] waterArray, Vector2[] oilArray, Vector2[] oozeArray, Vector2[] doorPositionsArray, Vector2[] windowPositionsNSArray, Vector2[] windowPositionsEWArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff4 called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff4 called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveLoadLevelStuff4);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, waterArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, oilArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, oozeArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, doorPositionsArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, windowPositionsNSArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, windowPositionsEWArray);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveLoadLevelStuff4");
    }

    /// <summary>
    /// Third part of the split load: the object, bush, light and challenge lists, followed by the
    /// same four closing scalars as the single-message version.
    /// </summary>
    public void CallTargetRetrieveLoadLevelStuff5(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff5 called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff5 called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveLoadLevelStuff5);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, simpleObjectArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, simpleObjectPositionArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, bushShakingArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, lightsOffArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, challengesArray);
        writer.Write(userSetSeed);
        writer.Write(charactersExceed);
        writer.Write(stockPrice);
        writer.Write(hasLakes);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveLoadLevelStuff5");
    }

    /// <summary>
    /// Same fields as Stuff5 plus two trailing arrays. The bytes up to hasLakes are laid out
    /// exactly as in Stuff5, and the chunk data comes only after them.
    /// </summary>
    public void CallTargetRetrieveLoadLevelStuff5Streaming(NetworkConnection targetConnection, string[] simpleObjectArray, Vector2[] simpleObjectPositionArray, Vector2[] bushShakingArray, int[] lightsOffArray, string[] challengesArray, string userSetSeed, bool charactersExceed, float stockPrice, bool hasLakes, int[] chunkIDArray, Vector2[] worldChunkPosArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff5Streaming called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetRetrieveLoadLevelStuff5Streaming called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetRetrieveLoadLevelStuff5Streaming);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, simpleObjectArray);
        // Object positions go out as a separate Vector2 array after the name array, each with its
        // own count.
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, simpleObjectPositionArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, bushShakingArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, lightsOffArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(writer, challengesArray);
        writer.Write(userSetSeed);
        writer.Write(charactersExceed);
        writer.Write(stockPrice);
        writer.Write(hasLakes);
        // Chunk IDs go out as an int array, then chunk world positions as a Vector2 array. The two
        // are framed independently, so their counts are not checked against each other here.
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(writer, chunkIDArray);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(writer, worldChunkPosArray);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetRetrieveLoadLevelStuff5Streaming");
    }

    /// <summary>
    /// Header-only Target call. The identifier alone is the message, and it goes only to
    /// targetConnection.
    /// </summary>
    public void CallTargetGotAllQuests(NetworkConnection targetConnection)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetGotAllQuests called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetGotAllQuests called on connection to server");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)MsgType.Rpc);
        writer.WritePackedUInt32((uint)kTargetRpcTargetGotAllQuests);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendTargetRPCInternal(targetConnection, writer, 0, "TargetGotAllQuests");
    }
}
