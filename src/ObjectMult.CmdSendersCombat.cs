/*
 * Sends combat actions from this client to the server as UNet commands: projectile attacks, held
 * attacks, throws, melee hits and bullet hits, each with a player form and an NPC form. Every
 * CallCmd method follows the same three-way path. If no client is active, it logs an error and
 * does nothing. On a host, where the process is both server and client, it calls the matching Cmd
 * method directly. Otherwise it writes a command message (header, command hash, this object's
 * netId, then the arguments in a fixed order) and hands it to SendCommandInternal. The server-side
 * reader for each command must read the fields in the same order and with the same encodings as
 * written here, so changing one side alone corrupts every field after the change.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Asks the server to fire projectiles for the NPC whose ID is myAgentID, with one or more aim
    /// positions and bullet IDs. The two arrays are written independently by generated array
    /// writers, and nothing here checks that aimPosition and bulletNetID have matching lengths.
    /// </summary>
    public void CallCmdNPCAttackProjectilePosMore(NetworkInstanceId myAgentID, Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
    {
        // NetworkClient.active is false when no client is running in this process, for example on
        // a dedicated server. The method then only logs and returns, so neither the local Cmd
        // method nor any network send happens.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdNPCAttackProjectilePosMore called on server.");
            return;
        }
        // On a host the command runs in the same process, so it is invoked directly with no
        // serialization. The Cmd method therefore receives the caller's own array instances rather
        // than arrays rebuilt from bytes.
        if (base.isServer)
        {
            CmdNPCAttackProjectilePosMore(myAgentID, aimPosition, specialAbility, silenced, rubber, bulletNetID);
            return;
        }
        // The message header starts with a zero short that serves as a length placeholder. UNet's
        // message finishing step, reached through SendCommandInternal, overwrites it with the real
        // size once all fields are written.
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        // 5 is the UNet message type for commands. The receiving side uses it to treat the rest of
        // the payload as a command call.
        networkWriter.Write((short)5);
        // The command hash selects which Cmd handler the server runs. It is written packed, so the
        // field's width depends on the hash value.
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCAttackProjectilePosMore);
        // The netId of this object's NetworkIdentity lets the server find the matching ObjectMult
        // instance on which to run the command. The explicit agent ID that follows is a separate
        // value naming the NPC that acts.
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        // Field order from here on is the wire contract. The agent ID, then the aim array, three
        // flags and the bullet ID array must be read back in exactly this sequence.
        networkWriter.Write(myAgentID);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.Write(silenced);
        networkWriter.Write(rubber);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, bulletNetID);
        // Channel 0 is the channel used for every command in this file. The string name is passed
        // along for UNet's diagnostics and does not affect routing, which uses the hash.
        SendCommandInternal(networkWriter, 0, "CmdNPCAttackProjectilePosMore");
    }
    /// <summary>
    /// The player form of the multi-projectile attack. It writes the same fields as the NPC form
    /// but without an agent ID, so the message starts directly with the aim array after the netId.
    /// </summary>
    public void CallCmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackProjectilePosMore called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdAttackProjectilePosMore(aimPosition, specialAbility, silenced, rubber, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectilePosMore);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.Write(silenced);
        networkWriter.Write(rubber);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdAttackProjectilePosMore");
    }
    /// <summary>
    /// Tells the server that a held attack has stopped. The message carries no arguments, only the
    /// header, command hash and netId.
    /// </summary>
    public void CallCmdStopHoldAttack()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopHoldAttack called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdStopHoldAttack();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopHoldAttack);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdStopHoldAttack");
    }
    /// <summary>
    /// Sends the current aim point of a held attack as one Vector2. Each call produces one message;
    /// nothing here limits how often it is called.
    /// </summary>
    public void CallCmdSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendHoldAttackAimPoint called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdSendHoldAttackAimPoint(myAimPoint);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSendHoldAttackAimPoint);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAimPoint);
        SendCommandInternal(networkWriter, 0, "CmdSendHoldAttackAimPoint");
    }
    /// <summary>
    /// Asks the server to throw the named item toward aimPosition over throwDist. The string goes
    /// first, so a change to its encoding shifts every later field.
    /// </summary>
    public void CallCmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdThrowItem called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdThrowItem(itemName, aimPosition, itemNetID, noMoreLeft, throwDist);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdThrowItem);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(aimPosition);
        // itemNetID is an int sent as a packed unsigned value. A small ID such as 100 takes a
        // single byte, while a negative ID such as -1 becomes 4294967295 after the cast and takes
        // the largest packed size. The reader must cast back to int to recover the sign.
        networkWriter.WritePackedUInt32((uint)itemNetID);
        networkWriter.Write(noMoreLeft);
        // throwDist is written as a plain float, not packed. This is the last field of the player
        // throw message.
        networkWriter.Write(throwDist);
        SendCommandInternal(networkWriter, 0, "CmdThrowItem");
    }
    /// <summary>
    /// NPC form of the throw. The agent ID is inserted between the netId and itemName, and all
    /// other fields keep the player form's order and encodings.
    /// </summary>
    public void CallCmdNPCThrowItem(NetworkInstanceId myAgentID, string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdNPCThrowItem called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdNPCThrowItem(myAgentID, itemName, aimPosition, itemNetID, noMoreLeft, throwDist);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdNPCThrowItem);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(itemName);
        networkWriter.Write(aimPosition);
        networkWriter.WritePackedUInt32((uint)itemNetID);
        networkWriter.Write(noMoreLeft);
        networkWriter.Write(throwDist);
        SendCommandInternal(networkWriter, 0, "CmdNPCThrowItem");
    }
    /// <summary>
    /// Reports that this player's melee attack hit another agent. It sends the target ID, the
    /// position to knock it to, the knockback strength, the target's position and the attacker's
    /// velocity, in that order.
    /// </summary>
    public void CallCmdMeleeHitAgent(NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitAgent(otherAgentNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitAgent);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(knockToPosition);
        // knockBackStrength travels packed like other ints. A strength of 0 costs one byte, and a
        // negative strength round-trips only if the reader casts the unsigned value back to int.
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        // myVelocity is the last field for this command. The tick-end bullet commands below are
        // the only hit messages that leave velocity out.
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitAgent");
    }
    /// <summary>
    /// NPC form of the agent melee hit. myAgentNetID comes before otherAgentNetID, so the two IDs
    /// must not be swapped on the reading side, since both have the same type and a swap would not
    /// fail to parse.
    /// </summary>
    public void CallCmdMeleeHitAgentNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitAgentNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitAgentNPC(myAgentNetID, otherAgentNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitAgentNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentNetID);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitAgentNPC");
    }
    /// <summary>
    /// Reports a melee hit against another agent's melee. Its payload has the same layout as
    /// CallCmdMeleeHitAgent, and the distinct command hash is what tells the server which handler
    /// to run.
    /// </summary>
    public void CallCmdMeleeHitMelee(NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitMelee called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitMelee(otherAgentNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitMelee);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitMelee");
    }
    /// <summary>
    /// NPC form of the melee-against-melee hit. It uses the same six-field layout as
    /// CallCmdMeleeHitAgentNPC and is told apart only by its hash.
    /// </summary>
    public void CallCmdMeleeHitMeleeNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitMeleeNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitMeleeNPC(myAgentNetID, otherAgentNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitMeleeNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentNetID);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitMeleeNPC");
    }
    /// <summary>
    /// Reports a melee hit on a world object identified only by its network ID. No knockback or
    /// position data is sent.
    /// </summary>
    public void CallCmdMeleeHitObjectReal(NetworkInstanceId otherObjectNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitObjectReal called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitObjectReal(otherObjectNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitObjectReal);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherObjectNetID);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitObjectReal");
    }
    /// <summary>
    /// NPC form of the object melee hit, with the acting agent's ID first and then the object's ID.
    /// </summary>
    public void CallCmdMeleeHitObjectRealNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherObjectNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitObjectRealNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitObjectRealNPC(myAgentNetID, otherObjectNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitObjectRealNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentNetID);
        networkWriter.Write(otherObjectNetID);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitObjectRealNPC");
    }
    /// <summary>
    /// Reports a melee hit on an item. The layout matches the agent melee hit, with the item's ID
    /// and position in place of the other agent's.
    /// </summary>
    public void CallCmdMeleeHitItem(NetworkInstanceId itemNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 itemPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitItem called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitItem(itemNetID, knockToPosition, knockBackStrength, itemPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitItem);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(itemPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitItem");
    }
    /// <summary>
    /// NPC form of the item melee hit. The agent ID comes first, then the same five fields as the
    /// player form.
    /// </summary>
    public void CallCmdMeleeHitItemNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId itemNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 itemPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitItemNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitItemNPC(myAgentNetID, itemNetID, knockToPosition, knockBackStrength, itemPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitItemNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentNetID);
        networkWriter.Write(itemNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(itemPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitItemNPC");
    }
    /// <summary>
    /// Reports a melee hit on a wall given by its Vector2 position. This differs from
    /// CallCmdBulletHitWall, which names the wall by NetworkInstanceId.
    /// </summary>
    public void CallCmdMeleeHitWall(Vector2 wallPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitWall called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitWall(wallPos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wallPos);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitWall");
    }
    /// <summary>
    /// NPC form of the wall melee hit: the agent ID, then the wall position.
    /// </summary>
    public void CallCmdMeleeHitWallNPC(NetworkInstanceId myAgentNetID, Vector2 wallPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitWallNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitWallNPC(myAgentNetID, wallPos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitWallNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentNetID);
        networkWriter.Write(wallPos);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitWallNPC");
    }
    /// <summary>
    /// Sends follow-up data for a melee hit on an agent: the target's ID and a melee type string.
    /// The string's value is passed through as is and not checked here.
    /// </summary>
    public void CallCmdMeleeHitAftermath(NetworkInstanceId otherAgentNetID, string meleeType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitAftermath called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdMeleeHitAftermath(otherAgentNetID, meleeType);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitAftermath);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(meleeType);
        SendCommandInternal(networkWriter, 0, "CmdMeleeHitAftermath");
    }
    /// <summary>
    /// Reports that this player's bullet hit another agent. The packed bulletNetID sits between the
    /// target ID and the knockback data, and the knockback fields follow the same layout as the
    /// melee hits.
    /// </summary>
    public void CallCmdBulletHitAgent(NetworkInstanceId otherAgentNetID, int bulletNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitAgent(otherAgentNetID, bulletNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitAgent);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        // bulletNetID uses the same packed int-to-unsigned encoding as the other int fields, so
        // the reader must decode it with the packed reader, not a fixed four-byte read.
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitAgent");
    }
    /// <summary>
    /// NPC form of the bullet agent hit. myAgentID is the shooter and otherAgentNetID the target,
    /// and both precede the bullet ID.
    /// </summary>
    public void CallCmdBulletHitAgentNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherAgentNetID, int bulletNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitAgentNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitAgentNPC(myAgentID, otherAgentNetID, bulletNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitAgentNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(otherAgentNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        networkWriter.Write(myVelocity);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitAgentNPC");
    }
    /// <summary>
    /// Reports a bullet hit whose damage is given as tickEndDamage, sent right after the bullet ID.
    /// Unlike the regular bullet hit, no attacker velocity is sent, so the message ends with
    /// otherAgentPos.
    /// </summary>
    public void CallCmdBulletHitAgentTickEnd(NetworkInstanceId otherAgentNetID, int bulletNetID, int tickEndDamage, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitAgentTickEnd called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitAgentTickEnd(otherAgentNetID, bulletNetID, tickEndDamage, knockToPosition, knockBackStrength, otherAgentPos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitAgentTickEnd);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        // tickEndDamage is packed like the other ints. A damage of 12 fits in one byte, and a
        // negative damage grows to the largest packed size.
        networkWriter.WritePackedUInt32((uint)tickEndDamage);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitAgentTickEnd");
    }
    /// <summary>
    /// NPC form of the tick-end bullet hit. The agent ID comes first, and the rest follows the
    /// player form's order, still without velocity.
    /// </summary>
    public void CallCmdBulletHitAgentTickEndNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherAgentNetID, int bulletNetID, int tickEndDamage, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitAgentTickEndNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitAgentTickEndNPC(myAgentID, otherAgentNetID, bulletNetID, tickEndDamage, knockToPosition, knockBackStrength, otherAgentPos);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitAgentTickEndNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(otherAgentNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        networkWriter.WritePackedUInt32((uint)tickEndDamage);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint)knockBackStrength);
        networkWriter.Write(otherAgentPos);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitAgentTickEndNPC");
    }
    /// <summary>
    /// Reports a bullet hit on a world object, sending only the object's ID and the packed bullet
    /// ID.
    /// </summary>
    public void CallCmdBulletHitObjectReal(NetworkInstanceId otherObjectNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitObjectReal called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitObjectReal(otherObjectNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitObjectReal);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherObjectNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitObjectReal");
    }
    /// <summary>
    /// NPC form of the object bullet hit: the shooter's agent ID, then the object ID and bullet ID.
    /// </summary>
    public void CallCmdBulletHitObjectRealNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherObjectNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitObjectRealNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitObjectRealNPC(myAgentID, otherObjectNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitObjectRealNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(otherObjectNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitObjectRealNPC");
    }
    /// <summary>
    /// Reports a bullet hit on an item, sending only the item's ID and the bullet ID, with no
    /// knockback data, unlike the melee item hit.
    /// </summary>
    public void CallCmdBulletHitItem(NetworkInstanceId itemNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitItem called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitItem(itemNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitItem);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitItem");
    }
    /// <summary>
    /// NPC form of the item bullet hit, with the agent ID written before the item ID.
    /// </summary>
    public void CallCmdBulletHitItemNPC(NetworkInstanceId myAgentID, NetworkInstanceId itemNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitItemNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitItemNPC(myAgentID, itemNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitItemNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(itemNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitItemNPC");
    }
    /// <summary>
    /// Reports a bullet hitting a fire, identified by its NetworkInstanceId, together with the
    /// bullet ID.
    /// </summary>
    public void CallCmdBulletHitFire(NetworkInstanceId fireNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitFire called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitFire(fireNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitFire);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(fireNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitFire");
    }
    /// <summary>
    /// NPC form of the fire bullet hit. The layout is the agent ID, the fire ID, then the packed
    /// bullet ID.
    /// </summary>
    public void CallCmdBulletHitFireNPC(NetworkInstanceId myAgentID, NetworkInstanceId fireNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitFireNPC called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitFireNPC(myAgentID, fireNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitFireNPC);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.Write(fireNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        SendCommandInternal(networkWriter, 0, "CmdBulletHitFireNPC");
    }
    /// <summary>
    /// Reports a bullet hitting a wall identified by NetworkInstanceId rather than by position.
    /// Only the player form of this command appears here.
    /// </summary>
    public void CallCmdBulletHitWall(NetworkInstanceId wallNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitWall called on server.");
            return;
        }
        if (base.isServer)
        {
            CmdBulletHitWall(wallNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitWall);
        networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wallNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        // Like every sender in this file, it hands the writer to SendCommandInternal only after
        // all fields are written, since the length placeholder is filled in at that point.
        SendCommandInternal(networkWriter, 0, "CmdBulletHitWall");
    }
}
