/*
 * Client-to-server command senders for one networked object, covering gameplay world events such
 * as death and revival, wall, floor and object edits, chat, ownership checks, mind control, noise,
 * spawning and level-load requests. Every public method follows one pattern: it drops the call
 * with an error log when no client is active, runs the matching Cmd method directly when this
 * instance is also the server, and otherwise serializes a command message and sends it. Each
 * message holds a length placeholder, the message type 5, a per-command id, this object's netId
 * and the arguments in order. No state is shared between calls.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Pathfinding;
using Rewired;

public partial class ObjectMult : ObjectMultPlayfield
{
    

    /// <summary>
    /// Sends the knockout-death command, which carries no payload. The host check must come after
    /// the client check. On a pure server, NetworkClient.active is false, so the call is logged and
    /// dropped rather than run locally.
    /// </summary>
    public void CallCmdDieAfterKnockout()
    {
        // Without an active client there is no connection to send on, so the call ends here. It
        // neither sends nor runs the Cmd method.
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdDieAfterKnockout called on server.");
            return;
        }
        // On a host, where client and server share this process, the Cmd method runs in place.
        // Nothing is serialized, so arguments reach it exactly as passed, including reference
        // types such as arrays.
        if (base.isServer)
        {
            CmdDieAfterKnockout();
            return;
        }
        
        // A fresh writer is built for every call. No buffer is reused between commands, so two
        // calls cannot interleave their bytes.
        NetworkWriter networkWriter = new NetworkWriter();
        // Reserves two bytes for the message length. SendCommandInternal finishes the message and
        // writes the real size over this zero, so nothing may be written before it.
        networkWriter.Write((short)0);
        // 5 is UNET's command message type, which routes the message to command handling on the
        // server.
        networkWriter.Write((short)5);
        // The command id is written packed, so small ids take one byte. The receiver uses it to
        // choose which Cmd method to invoke.
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDieAfterKnockout);
        // This object's netId tells the server which spawned instance the command targets.
        // GetComponent is looked up on every call.
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // Hands the finished buffer to the client connection on channel index 0. The name string
        // is used for diagnostics, not for dispatch.
        base.SendCommandInternal(networkWriter, 0, "CmdDieAfterKnockout");
    }

    /// <summary>
    /// Same header-only layout as the knockout command. Only the command id differs, so a send is
    /// just id plus netId.
    /// </summary>
    public void CallCmdRespawnAsGhost()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRespawnAsGhost called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRespawnAsGhost();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRespawnAsGhost);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdRespawnAsGhost");
    }

    /// <summary>
    /// The single int payload follows the header. The host path passes the int unchanged, while the
    /// remote path packs it.
    /// </summary>
    public void CallCmdReturnFromGhost(int myHealth)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdReturnFromGhost called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdReturnFromGhost(myHealth);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdReturnFromGhost);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The int is reinterpreted as uint before packing. For example, myHealth 100 packs to one
        // byte. A negative value such as -1 becomes 4294967295 and takes five bytes; the bits
        // survive, so a reader casting back to int sees -1.
        networkWriter.WritePackedUInt32((uint)myHealth);
        base.SendCommandInternal(networkWriter, 0, "CmdReturnFromGhost");
    }

    /// <summary>
    /// Payload order is agent id, then health. The receiver reads fields sequentially, so swapping
    /// these writes would misread both.
    /// </summary>
    public void CallCmdReturnFromGhost2(NetworkInstanceId myAgentID, int myHealth)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdReturnFromGhost2 called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdReturnFromGhost2(myAgentID, myHealth);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdReturnFromGhost2);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // A NetworkInstanceId is written through the writer's own overload, as its numeric id.
        networkWriter.Write(myAgentID);
        networkWriter.WritePackedUInt32((uint)myHealth);
        base.SendCommandInternal(networkWriter, 0, "CmdReturnFromGhost2");
    }

    public void CallCmdResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdResurrectFromKnockout called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdResurrectFromKnockout(myAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdResurrectFromKnockout);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdResurrectFromKnockout");
    }

    /// <summary>
    /// Three fields follow the header in this order: bool, packed int, bool. Any change to the
    /// parameter list must change this write sequence the same way.
    /// </summary>
    public void CallCmdResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdResurrect called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdResurrect(wasKnockedOut, agentHealth, isZombie);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdResurrect);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // Each bool takes one byte. They sit on either side of the packed health, whose length
        // varies, so position alone does not find the second bool.
        networkWriter.Write(wasKnockedOut);
        networkWriter.WritePackedUInt32((uint)agentHealth);
        networkWriter.Write(isZombie);
        base.SendCommandInternal(networkWriter, 0, "CmdResurrect");
    }

    /// <summary>
    /// Header-only command, identical in shape to the other parameterless senders here.
    /// </summary>
    public void CallCmdFellInHole()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdFellInHole called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdFellInHole();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdFellInHole);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdFellInHole");
    }

    /// <summary>
    /// One agent id after the header. This layout matches the other single-id senders, which differ
    /// only in command id.
    /// </summary>
    public void CallCmdFreeSlave(NetworkInstanceId myAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdFreeSlave called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdFreeSlave(myAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdFreeSlave);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdFreeSlave");
    }

    /// <summary>
    /// Header-only request. Any reply would come through separate server-to-client traffic, not
    /// through this method.
    /// </summary>
    public void CallCmdRetrieveUsedChunks()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRetrieveUsedChunks called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRetrieveUsedChunks();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRetrieveUsedChunks);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdRetrieveUsedChunks");
    }

    /// <summary>
    /// The only sender with array payloads. Wall positions come first, then object positions, then
    /// two bools and the agent id.
    /// </summary>
    public void CallCmdDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdDestroyWall called on server.");
            return;
        }
        if (base.isServer)
        {
            // On the host the same array instances reach CmdDestroyWall. Any change the command
            // makes to them is visible to the caller, unlike the remote path, which sends a copy
            // of the contents.
            CmdDestroyWall(wallPos, objectPos, burntDown, makeNoise, myAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDestroyWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // The two arrays go through separate static helpers on Unity.GeneratedNetworkCode. Their
        // encoding, including for null or empty arrays, is decided there and not in this method.
        Unity.GeneratedNetworkCode.WriteWallPositions(networkWriter, wallPos);
        Unity.GeneratedNetworkCode.WriteObjectPositions(networkWriter, objectPos);
        networkWriter.Write(burntDown);
        networkWriter.Write(makeNoise);
        networkWriter.Write(myAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdDestroyWall");
    }

    /// <summary>
    /// A single Vector2 after the header. The build and remove senders for walls and floors all
    /// share this layout.
    /// </summary>
    public void CallCmdBuildWall(Vector2 pos)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdBuildWall called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBuildWall(pos);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBuildWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // A Vector2 is written as two 4-byte floats, so the position arrives with its exact float
        // values and no rounding to a grid.
        networkWriter.Write(pos);
        base.SendCommandInternal(networkWriter, 0, "CmdBuildWall");
    }

    /// <summary>
    /// Byte-for-byte the same as the wall-build message apart from the command id.
    /// </summary>
    public void CallCmdRemoveWall(Vector2 pos)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRemoveWall called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRemoveWall(pos);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRemoveWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        base.SendCommandInternal(networkWriter, 0, "CmdRemoveWall");
    }

    /// <summary>
    /// The floor build sender shares the position-only layout. The command id alone tells it apart
    /// from the wall senders.
    /// </summary>
    public void CallCmdBuildFloor(Vector2 pos)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdBuildFloor called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBuildFloor(pos);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBuildFloor);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        base.SendCommandInternal(networkWriter, 0, "CmdBuildFloor");
    }

    /// <summary>
    /// Same layout as the floor build sender. Only the id differs.
    /// </summary>
    public void CallCmdRemoveFloor(Vector2 pos)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRemoveFloor called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRemoveFloor(pos);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRemoveFloor);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        base.SendCommandInternal(networkWriter, 0, "CmdRemoveFloor");
    }

    /// <summary>
    /// Position first, then name. A mismatched order would make the receiver read the name's bytes
    /// as float data.
    /// </summary>
    public void CallCmdBuildObject(Vector2 pos, string objectName)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdBuildObject called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBuildObject(pos, objectName);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBuildObject);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        // The string is written by the writer's string overload, so its encoding and any length
        // limit belong to NetworkWriter.
        networkWriter.Write(objectName);
        base.SendCommandInternal(networkWriter, 0, "CmdBuildObject");
    }

    /// <summary>
    /// Takes the object's network id rather than a position, so the target must already be a
    /// spawned networked object.
    /// </summary>
    public void CallCmdRemoveObject(NetworkInstanceId objectNetID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRemoveObject called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRemoveObject(objectNetID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRemoveObject);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectNetID);
        base.SendCommandInternal(networkWriter, 0, "CmdRemoveObject");
    }

    /// <summary>
    /// The string, bool and id go in parameter order. The speaking agent is sent explicitly and is
    /// separate from this object's netId in the header.
    /// </summary>
    public void CallCmdSayDialogue(string type, bool importantText, NetworkInstanceId agentNetID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSayDialogue called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSayDialogue(type, importantText, agentNetID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSayDialogue);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(type);
        networkWriter.Write(importantText);
        networkWriter.Write(agentNetID);
        base.SendCommandInternal(networkWriter, 0, "CmdSayDialogue");
    }

    /// <summary>
    /// Three strings then one packed int. The int follows the same uint reinterpretation as the
    /// other int fields, so negatives cost five bytes.
    /// </summary>
    public void CallCmdSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSendChatAnnouncement called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSendChatAnnouncement(myMessage, myMessage2, myMessage3, myMessage4);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSendChatAnnouncement);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        networkWriter.Write(myMessage2);
        networkWriter.Write(myMessage3);
        // For example, 3 packs to one byte and 300 to two.
        networkWriter.WritePackedUInt32((uint)myMessage4);
        base.SendCommandInternal(networkWriter, 0, "CmdSendChatAnnouncement");
    }

    /// <summary>
    /// One string after the header. The emote variant below has the identical layout and a
    /// different id.
    /// </summary>
    public void CallCmdSendChatMessage(string myMessage)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSendChatMessage called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSendChatMessage(myMessage);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSendChatMessage);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        base.SendCommandInternal(networkWriter, 0, "CmdSendChatMessage");
    }

    /// <summary>
    /// The layout matches the plain chat sender. The receiver distinguishes the two only by command
    /// id.
    /// </summary>
    public void CallCmdSendChatMessageEmote(string myMessage)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSendChatMessageEmote called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSendChatMessageEmote(myMessage);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSendChatMessageEmote);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        base.SendCommandInternal(networkWriter, 0, "CmdSendChatMessageEmote");
    }

    /// <summary>
    /// Position as two floats, then the strike count packed.
    /// </summary>
    public void CallCmdOwnCheckPosition(Vector2 myPosition, int strikes)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdOwnCheckPosition called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdOwnCheckPosition(myPosition, strikes);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdOwnCheckPosition);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myPosition);
        networkWriter.WritePackedUInt32((uint)strikes);
        base.SendCommandInternal(networkWriter, 0, "CmdOwnCheckPosition");
    }

    /// <summary>
    /// One id plus three packed ints, in the order check number, strikes, fire id.
    /// </summary>
    public void CallCmdOwnCheck(NetworkInstanceId affectedGameObjectID, int ownCheckNum, int strikes, int fireID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdOwnCheck called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdOwnCheck(affectedGameObjectID, ownCheckNum, strikes, fireID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdOwnCheck);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(affectedGameObjectID);
        networkWriter.WritePackedUInt32((uint)ownCheckNum);
        networkWriter.WritePackedUInt32((uint)strikes);
        // fireID is packed like the other ints. A value of 0 takes one byte, while a negative
        // value takes the full five.
        networkWriter.WritePackedUInt32((uint)fireID);
        base.SendCommandInternal(networkWriter, 0, "CmdOwnCheck");
    }

    /// <summary>
    /// Same trailing three ints as the object check, but a wall position replaces the object id.
    /// The header id is the only other thing telling the two apart.
    /// </summary>
    public void CallCmdOwnCheckWall(Vector2 wallPos, int ownCheckNum, int strikes, int fireID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdOwnCheckWall called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdOwnCheckWall(wallPos, ownCheckNum, strikes, fireID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdOwnCheckWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wallPos);
        networkWriter.WritePackedUInt32((uint)ownCheckNum);
        networkWriter.WritePackedUInt32((uint)strikes);
        networkWriter.WritePackedUInt32((uint)fireID);
        base.SendCommandInternal(networkWriter, 0, "CmdOwnCheckWall");
    }

    /// <summary>
    /// Single-id layout. The id names the affected agent, separate from the sender's netId.
    /// </summary>
    public void CallCmdOwnCheckSlaveOwners(NetworkInstanceId slaveID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdOwnCheckSlaveOwners called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdOwnCheckSlaveOwners(slaveID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdOwnCheckSlaveOwners);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(slaveID);
        base.SendCommandInternal(networkWriter, 0, "CmdOwnCheckSlaveOwners");
    }

    /// <summary>
    /// Single-id layout, shared with the mind-control senders below.
    /// </summary>
    public void CallCmdFollowerAlert(NetworkInstanceId otherAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdFollowerAlert called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdFollowerAlert(otherAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdFollowerAlert);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdFollowerAlert");
    }

    /// <summary>
    /// Same bytes as the follower alert apart from the command id.
    /// </summary>
    public void CallCmdMindControl(NetworkInstanceId otherAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdMindControl called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMindControl(otherAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMindControl);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdMindControl");
    }

    /// <summary>
    /// Identical layout to the start command. A start and a stop for the same agent differ only in
    /// id.
    /// </summary>
    public void CallCmdStopMindControl(NetworkInstanceId otherAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdStopMindControl called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdStopMindControl(otherAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopMindControl);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdStopMindControl");
    }

    /// <summary>
    /// Header-only. It names no target agent, so whatever the command affects must be found from
    /// this object on the receiving side.
    /// </summary>
    public void CallCmdStopAgentsUnderMindControl()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdStopAgentsUnderMindControl called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdStopAgentsUnderMindControl();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopAgentsUnderMindControl);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdStopAgentsUnderMindControl");
    }

    /// <summary>
    /// The longest argument list here, with seven fields in order. Three network ids sit among a
    /// vector, a float, a string and a bool, so the write order is the only thing that tells the
    /// ids apart on arrival.
    /// </summary>
    public void CallCmdSpawnNoise(Vector2 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSpawnNoise called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSpawnNoise(noisePos, noiseVolume, sourceObjectID, noiseType, searchAgentSourceID, dontAttract, targetAgentID);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpawnNoise);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(noisePos);
        // The float volume is written as raw 4 bytes, not packed, so fractional volumes arrive
        // unchanged.
        networkWriter.Write(noiseVolume);
        networkWriter.Write(sourceObjectID);
        networkWriter.Write(noiseType);
        networkWriter.Write(searchAgentSourceID);
        networkWriter.Write(dontAttract);
        networkWriter.Write(targetAgentID);
        base.SendCommandInternal(networkWriter, 0, "CmdSpawnNoise");
    }

    /// <summary>
    /// Location, source agent id, then two strings. The agent type must be written before the spawn
    /// type, as the receiver reads them in that order.
    /// </summary>
    public void CallCmdSpawnAgent(Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSpawnAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSpawnAgent(spawnLocation, cameFromAgentID, agentType, spawnType);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpawnAgent);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(spawnLocation);
        networkWriter.Write(cameFromAgentID);
        networkWriter.Write(agentType);
        networkWriter.Write(spawnType);
        base.SendCommandInternal(networkWriter, 0, "CmdSpawnAgent");
    }

    /// <summary>
    /// A single packed int. A debt of 0 to 240 fits in one byte.
    /// </summary>
    public void CallCmdSpawnAssassins(int myDebt)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdSpawnAssassins called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSpawnAssassins(myDebt);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpawnAssassins);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)myDebt);
        base.SendCommandInternal(networkWriter, 0, "CmdSpawnAssassins");
    }

    /// <summary>
    /// Object id, then the animation number as a packed int.
    /// </summary>
    public void CallCmdPlayObjectAnim(NetworkInstanceId objectID, int animNum)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdPlayObjectAnim called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdPlayObjectAnim(objectID, animNum);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdPlayObjectAnim);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.WritePackedUInt32((uint)animNum);
        base.SendCommandInternal(networkWriter, 0, "CmdPlayObjectAnim");
    }

    /// <summary>
    /// Header-only command, identical in shape to the other parameterless senders.
    /// </summary>
    public void CallCmdAgentFlash()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdAgentFlash called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdAgentFlash();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentFlash);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdAgentFlash");
    }

    /// <summary>
    /// The byte is widened to uint and packed rather than written as a raw byte.
    /// </summary>
    public void CallCmdScreenEffect(byte effectNameByte)
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdScreenEffect called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdScreenEffect(effectNameByte);
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdScreenEffect);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // Values 0 to 240 pack to one byte, and 241 to 255 take two. For example, 250 costs two
        // bytes, where a raw byte write would cost one.
        networkWriter.WritePackedUInt32((uint)effectNameByte);
        base.SendCommandInternal(networkWriter, 0, "CmdScreenEffect");
    }

    /// <summary>
    /// First of three header-only load-level requests. The three differ only in command id.
    /// </summary>
    public void CallCmdRetrieveLoadLevelStuff()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRetrieveLoadLevelStuff called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRetrieveLoadLevelStuff();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRetrieveLoadLevelStuff);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdRetrieveLoadLevelStuff");
    }

    /// <summary>
    /// Same layout as the previous request. The server distinguishes them by id alone.
    /// </summary>
    public void CallCmdRetrieveLoadLevelStuff3()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRetrieveLoadLevelStuff3 called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRetrieveLoadLevelStuff3();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRetrieveLoadLevelStuff3);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdRetrieveLoadLevelStuff3");
    }

    /// <summary>
    /// Last of the three load-level requests, again header-only.
    /// </summary>
    public void CallCmdRetrieveLoadLevelStuff4()
    {
        if (!NetworkClient.active)
        {
            
            Debug.LogError("Command function CmdRetrieveLoadLevelStuff4 called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdRetrieveLoadLevelStuff4();
            return;
        }
        
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRetrieveLoadLevelStuff4);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        base.SendCommandInternal(networkWriter, 0, "CmdRetrieveLoadLevelStuff4");
    }
}
