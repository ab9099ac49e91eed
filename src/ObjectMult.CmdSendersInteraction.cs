/*
 * Sends agent, interaction, item and explosion commands from this networked object toward the
 * server, and every sender follows one shape. Each CallCmd method logs an error and does nothing
 * when no network client is active. On a host, where isServer is true, it calls the matching Cmd
 * method on this same object directly, so nothing is serialized. Otherwise it fills a
 * NetworkWriter with a header of two shorts, the packed command id, this object's netId and then
 * the arguments in a fixed order, and passes it to SendCommandInternal on channel 0. The receiving
 * side must read the arguments in exactly that order.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
#pragma warning disable 109
    /// <summary>
    /// Sends only otherAgentID after the header. The second and third touch senders below extend
    /// this same layout with knockback data, and the third adds an angle on top of that.
    /// </summary>
    public void CallCmdAgentTouchAgent(NetworkInstanceId otherAgentID)
    {
        // NetworkClient.active is false when no client runs in this process, as on a server
        // without a local player.
        if (!NetworkClient.active)
        {
            // Returning here means the Cmd method is not run even though this process may be the
            // server. Server-only code therefore has to call the Cmd method itself rather than
            // going through this sender.
            Debug.LogError((object)"Command function CmdAgentTouchAgent called on server.");
            return;
        }
        // On a host the server lives in this same process, so the Cmd method is invoked in place
        // instead of being sent. Its effects happen before this call returns, and it receives the
        // original argument values rather than decoded copies.
        if (isServer)
        {
            this.CmdAgentTouchAgent(otherAgentID);
        }
        else
        {
            // A new writer is built for each call, so no bytes from an earlier command can end up
            // in this message.
            NetworkWriter networkWriter = new NetworkWriter();
            // The leading short 0 and the short 5, which is UNet's MsgType.Command value, form the
            // header. Every sender in this class writes that header the same way.
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            // The packed command id tells the receiver which handler decodes the remaining bytes.
            // Each sender uses its own kCmd constant, so two senders must not share one.
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentTouchAgent);
            // This object's netId comes before the arguments so the server can find the same
            // object on its side and dispatch the command to it.
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            // Arguments follow in parameter order. Adding, removing or reordering a Write here
            // without matching the reading side would shift every later field.
            networkWriter.Write(otherAgentID);
            // Channel index 0 is Channels.DefaultReliable in UNet, so the command goes over the
            // reliable channel.
            this.SendCommandInternal(networkWriter, 0, "CmdAgentTouchAgent");
        }
    }

    /// <summary>
    /// Adds knockback data to the touch command: a target position, a strength, the other agent's
    /// position and this agent's velocity, written in that order after otherAgentID.
    /// </summary>
    public void CallCmdAgentTouchAgent2(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentTouchAgent2 called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdAgentTouchAgent2(otherAgentID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentTouchAgent2);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(otherAgentID);
            // Each Vector2 is written as its x and y floats.
            networkWriter.Write(knockToPosition);
            // The cast to uint keeps the bits of knockBackStrength. A strength of 5 goes out as 5
            // in one packed byte, while -1 would go out as 4294967295 and take five bytes.
            networkWriter.WritePackedUInt32((uint)knockBackStrength);
            networkWriter.Write(otherAgentPos);
            networkWriter.Write(myVelocity);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentTouchAgent2");
        }
    }

    /// <summary>
    /// Matches the second touch sender except for specificAngle. It sits between otherAgentPos and
    /// myVelocity in the byte stream, so the server must read it at that same point.
    /// </summary>
    public void CallCmdAgentTouchAgent3(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, float specificAngle, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentTouchAgent3 called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdAgentTouchAgent3(otherAgentID, knockToPosition, knockBackStrength, otherAgentPos, specificAngle, myVelocity);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentTouchAgent3);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(otherAgentID);
            networkWriter.Write(knockToPosition);
            networkWriter.WritePackedUInt32((uint)knockBackStrength);
            networkWriter.Write(otherAgentPos);
            // specificAngle is a plain float and is written at full width, not packed.
            networkWriter.Write(specificAngle);
            networkWriter.Write(myVelocity);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentTouchAgent3");
        }
    }

    /// <summary>
    /// Names the object by its position rather than by a netId, so the server side has to locate
    /// the object from objectPos alone.
    /// </summary>
    public void CallCmdDestroyObjectSimple(Vector2 objectPos, bool destroyingDisappear)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdDestroyObjectSimple called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdDestroyObjectSimple(objectPos, destroyingDisappear);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDestroyObjectSimple);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectPos);
            // The bool is written as a single byte.
            networkWriter.Write(destroyingDisappear);
            this.SendCommandInternal(networkWriter, 0, "CmdDestroyObjectSimple");
        }
    }

    /// <summary>
    /// Passes an explicit myObjectID beside the sender's own netId from the header, so the message
    /// can name an object other than the one sending it.
    /// </summary>
    public void CallCmdDestroyHoistingObject(NetworkInstanceId myObjectID, bool doDisappear)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdDestroyHoistingObject called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdDestroyHoistingObject(myObjectID, doDisappear);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDestroyHoistingObject);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myObjectID);
            networkWriter.Write(doDisappear);
            this.SendCommandInternal(networkWriter, 0, "CmdDestroyHoistingObject");
        }
    }

    /// <summary>
    /// The stomping flag is the only argument after the header and netId.
    /// </summary>
    public void CallCmdAgentJump(bool stomping)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentJump called on server.");
            return;
        }
        if (isServer)
        {
            // On a host the jump is handled before this method returns. On a client, the call only
            // queues a message.
            this.CmdAgentJump(stomping);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentJump);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(stomping);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentJump");
        }
    }

    /// <summary>
    /// Carries a separate myAgentID even though the sender's netId is already in the message, so
    /// the server receives both ids.
    /// </summary>
    public void CallCmdAgentJumpBattle(NetworkInstanceId myAgentID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentJumpBattle called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdAgentJumpBattle(myAgentID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentJumpBattle);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myAgentID);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentJumpBattle");
        }
    }

    /// <summary>
    /// Takes no arguments. The command id and this object's netId alone carry the request.
    /// </summary>
    public void CallCmdGoUnderwater()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdGoUnderwater called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdGoUnderwater();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdGoUnderwater);
            // Nothing follows the netId, so the message ends here.
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdGoUnderwater");
        }
    }

    /// <summary>
    /// Like CallCmdGoUnderwater, this sends no data beyond the command id and netId.
    /// </summary>
    public void CallCmdLandOnLand()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdLandOnLand called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdLandOnLand();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdLandOnLand);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdLandOnLand");
        }
    }

    /// <summary>
    /// Sends the other agent's netId, this agent's rotation, a damage amount and this agent's
    /// velocity, in that order.
    /// </summary>
    public void CallCmdKnockBack(NetworkInstanceId otherAgentNetID, Quaternion myAngle, int damageAmount, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdKnockBack called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdKnockBack(otherAgentNetID, myAngle, damageAmount, myVelocity);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdKnockBack);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(otherAgentNetID);
            // The Quaternion is written whole as four floats, so the receiver gets the full
            // rotation rather than a single angle.
            networkWriter.Write(myAngle);
            // damageAmount uses the packed form. A damage of 30 takes one byte, while 1000 takes
            // two.
            networkWriter.WritePackedUInt32((uint)damageAmount);
            networkWriter.Write(myVelocity);
            this.SendCommandInternal(networkWriter, 0, "CmdKnockBack");
        }
    }

    /// <summary>
    /// Sends myNetID after the header. CallCmdInteractFar and CallCmdStopInteract build the same
    /// byte layout and differ only in the command id.
    /// </summary>
    public void CallCmdInteract(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdInteract called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdInteract(myNetID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdInteract);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myNetID);
            this.SendCommandInternal(networkWriter, 0, "CmdInteract");
        }
    }

    /// <summary>
    /// Position-based counterpart of CallCmdInteract. Only the Vector2 follows the netId.
    /// </summary>
    public void CallCmdInteractSimpleObject(Vector2 objectPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdInteractSimpleObject called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdInteractSimpleObject(objectPos);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdInteractSimpleObject);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectPos);
            this.SendCommandInternal(networkWriter, 0, "CmdInteractSimpleObject");
        }
    }

    /// <summary>
    /// Has the same layout as CallCmdInteract, so only kCmdCmdInteractFar tells the two apart on
    /// the receiving side.
    /// </summary>
    public void CallCmdInteractFar(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdInteractFar called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdInteractFar(myNetID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdInteractFar);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myNetID);
            this.SendCommandInternal(networkWriter, 0, "CmdInteractFar");
        }
    }

    /// <summary>
    /// Ends an interaction named by id. CallCmdStopInteractSimpleObject is the form that names it
    /// by position.
    /// </summary>
    public void CallCmdStopInteract(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStopInteract called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdStopInteract(myNetID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopInteract);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myNetID);
            this.SendCommandInternal(networkWriter, 0, "CmdStopInteract");
        }
    }

    /// <summary>
    /// Position-based counterpart of CallCmdStopInteract, mirroring CallCmdInteractSimpleObject.
    /// </summary>
    public void CallCmdStopInteractSimpleObject(Vector2 objectPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStopInteractSimpleObject called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdStopInteractSimpleObject(objectPos);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopInteractSimpleObject);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectPos);
            this.SendCommandInternal(networkWriter, 0, "CmdStopInteractSimpleObject");
        }
    }

    /// <summary>
    /// Carries no data, so the change it requests rests only on which command id arrives.
    /// </summary>
    public void CallCmdBecomeHidden()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdBecomeHidden called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdBecomeHidden();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBecomeHidden);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdBecomeHidden");
        }
    }

    /// <summary>
    /// The inverse of CallCmdBecomeHidden. On a host, calls to the two run in the order they are
    /// made, because each executes immediately.
    /// </summary>
    public void CallCmdBecomeNotHidden()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdBecomeNotHidden called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdBecomeNotHidden();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBecomeNotHidden);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdBecomeNotHidden");
        }
    }

    /// <summary>
    /// Sends two ids, the agent first and the item second. Swapping these Write calls would swap
    /// their meaning on the server.
    /// </summary>
    public void CallCmdNPCPickUp(NetworkInstanceId agentID, NetworkInstanceId itemID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdNPCPickUp called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdNPCPickUp(agentID, itemID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCPickUp);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(itemID);
            this.SendCommandInternal(networkWriter, 0, "CmdNPCPickUp");
        }
    }

    /// <summary>
    /// Sends no arguments. On a host, CmdStartOperating runs before this call returns, but on a
    /// client it only queues a message, so callers cannot assume the server state has already
    /// changed.
    /// </summary>
    public void CallCmdStartOperating()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStartOperating called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdStartOperating();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStartOperating);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStartOperating");
        }
    }

    /// <summary>
    /// Pairs with CallCmdStartOperating and likewise sends only the header, command id and netId.
    /// </summary>
    public void CallCmdStopOperating()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStopOperating called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdStopOperating();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopOperating);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStopOperating");
        }
    }

    /// <summary>
    /// Sends a target object id and then an action string. The whole string is written on each
    /// call, so longer action names make a larger message.
    /// </summary>
    public void CallCmdObjectAction(NetworkInstanceId objectID, string myAction)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdObjectAction called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdObjectAction(objectID, myAction);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectAction);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            networkWriter.Write(myAction);
            this.SendCommandInternal(networkWriter, 0, "CmdObjectAction");
        }
    }

    /// <summary>
    /// Adds a second string after myAction. The two strings are told apart only by position, so the
    /// action must stay first.
    /// </summary>
    public void CallCmdObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdObjectActionExtraString called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdObjectActionExtraString(objectID, myAction, extraString);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraString);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            networkWriter.Write(myAction);
            networkWriter.Write(extraString);
            this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraString");
        }
    }

    /// <summary>
    /// ObjectAction variant that carries one extra full-width float after the action string.
    /// </summary>
    public void CallCmdObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdObjectActionExtraFloat called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdObjectActionExtraFloat(objectID, myAction, extraFloat);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraFloat);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            networkWriter.Write(myAction);
            networkWriter.Write(extraFloat);
            this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraFloat");
        }
    }

    /// <summary>
    /// ObjectAction variant that carries a second object id after the action string.
    /// </summary>
    public void CallCmdObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdObjectActionExtraObjectID called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdObjectActionExtraObjectID(objectID, myAction, extraObjectID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraObjectID);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            networkWriter.Write(myAction);
            networkWriter.Write(extraObjectID);
            this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraObjectID");
        }
    }

    /// <summary>
    /// Combines the two previous variants. The extra object id is written before the extra float,
    /// and the receiver must read them in that order.
    /// </summary>
    public void CallCmdObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdObjectActionExtraObjectIDAndFloat called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdObjectActionExtraObjectIDAndFloat(objectID, myAction, extraObjectID, extraFloat);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraObjectIDAndFloat);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            networkWriter.Write(myAction);
            networkWriter.Write(extraObjectID);
            networkWriter.Write(extraFloat);
            this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraObjectIDAndFloat");
        }
    }

    /// <summary>
    /// Unlike the ObjectAction senders, this writes the action string before the object id, so the
    /// two layouts are not interchangeable.
    /// </summary>
    public void CallCmdSpecialAbility(string myAction, NetworkInstanceId affectedObjectID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSpecialAbility called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdSpecialAbility(myAction, affectedObjectID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpecialAbility);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myAction);
            networkWriter.Write(affectedObjectID);
            this.SendCommandInternal(networkWriter, 0, "CmdSpecialAbility");
        }
    }

    /// <summary>
    /// Sends the target agent's id followed by a one-byte bool flag.
    /// </summary>
    public void CallCmdEnslaveAnnoy(NetworkInstanceId agentNetID, bool legallyEnslaving)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdEnslaveAnnoy called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdEnslaveAnnoy(agentNetID, legallyEnslaving);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdEnslaveAnnoy);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentNetID);
            networkWriter.Write(legallyEnslaving);
            this.SendCommandInternal(networkWriter, 0, "CmdEnslaveAnnoy");
        }
    }

    /// <summary>
    /// itemNetID is an int rather than a NetworkInstanceId, so it is written packed. The uint cast
    /// keeps the bits of negative values, turning -1 into 4294967295.
    /// </summary>
    public void CallCmdClientUseItem(int itemNetID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdClientUseItem called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdClientUseItem(itemNetID, itemName);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdClientUseItem);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.WritePackedUInt32((uint)itemNetID);
            networkWriter.Write(itemName);
            this.SendCommandInternal(networkWriter, 0, "CmdClientUseItem");
        }
    }

    /// <summary>
    /// healthNum is written packed, so an amount of 240 or less fits in one byte.
    /// </summary>
    public void CallCmdGiveFollowersHealth(int healthNum)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdGiveFollowersHealth called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdGiveFollowersHealth(healthNum);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdGiveFollowersHealth);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.WritePackedUInt32((uint)healthNum);
            this.SendCommandInternal(networkWriter, 0, "CmdGiveFollowersHealth");
        }
    }

    /// <summary>
    /// Sends an agent id, a destination Vector2 and a jobType string, in that order.
    /// </summary>
    public void CallCmdAgentGoHere(NetworkInstanceId agentID, Vector2 goPos, string jobType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentGoHere called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdAgentGoHere(agentID, goPos, jobType);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentGoHere);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(goPos);
            networkWriter.Write(jobType);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentGoHere");
        }
    }

    /// <summary>
    /// Sends two ids, the acting agent first and then the enemy.
    /// </summary>
    public void CallCmdAgentAttack(NetworkInstanceId agentID, NetworkInstanceId enemyID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAgentAttack called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdAgentAttack(agentID, enemyID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentAttack);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(enemyID);
            this.SendCommandInternal(networkWriter, 0, "CmdAgentAttack");
        }
    }

    /// <summary>
    /// Names the chest by id and the item by string.
    /// </summary>
    public void CallCmdTakeItemFromChest(NetworkInstanceId chestID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdTakeItemFromChest called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdTakeItemFromChest(chestID, itemName);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromChest);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(chestID);
            networkWriter.Write(itemName);
            this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromChest");
        }
    }

    /// <summary>
    /// specialDatabase is written last, after the item name.
    /// </summary>
    public void CallCmdTakeItemFromShop(NetworkInstanceId agentID, string itemName, bool specialDatabase)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdTakeItemFromShop called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdTakeItemFromShop(agentID, itemName, specialDatabase);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromShop);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(itemName);
            networkWriter.Write(specialDatabase);
            this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromShop");
        }
    }

    /// <summary>
    /// Uses the same layout as CallCmdTakeItemFromChest, with an agent's id in place of the
    /// chest's.
    /// </summary>
    public void CallCmdTakeItemFromAgent(NetworkInstanceId agentID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdTakeItemFromAgent called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdTakeItemFromAgent(agentID, itemName);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromAgent);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(itemName);
            this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromAgent");
        }
    }

    /// <summary>
    /// Carries six arguments, the most of any sender here. The byte and the int go out packed,
    /// while each bool takes a single byte.
    /// </summary>
    public void CallCmdSpawnExplosion(NetworkInstanceId agentID, Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID, bool mustHitOnServer)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSpawnExplosion called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdSpawnExplosion(agentID, explosionPos, explosionTypeByte, immediateHit, explosionNetID, mustHitOnServer);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpawnExplosion);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(agentID);
            networkWriter.Write(explosionPos);
            // explosionTypeByte widens to uint unchanged. Values up to 240 take one packed byte,
            // and 241 to 255 take two.
            networkWriter.WritePackedUInt32((uint)explosionTypeByte);
            networkWriter.Write(immediateHit);
            // explosionNetID is written packed, in the same form CallCmdExplosionHitObject uses
            // for its explosionNetID.
            networkWriter.WritePackedUInt32((uint)explosionNetID);
            networkWriter.Write(mustHitOnServer);
            this.SendCommandInternal(networkWriter, 0, "CmdSpawnExplosion");
        }
    }

    /// <summary>
    /// Sends the hit object's id, then the explosion number as a packed int.
    /// </summary>
    public void CallCmdExplosionHitObject(NetworkInstanceId objectID, int explosionNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdExplosionHitObject called on server.");
            return;
        }
        if (isServer)
        {
            this.CmdExplosionHitObject(objectID, explosionNetID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdExplosionHitObject);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(objectID);
            // A negative explosionNetID would be sent as its uint bit pattern in five bytes.
            networkWriter.WritePackedUInt32((uint)explosionNetID);
            this.SendCommandInternal(networkWriter, 0, "CmdExplosionHitObject");
        }
    }
#pragma warning restore 109
}
