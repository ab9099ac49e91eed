/*
 * Carries ObjectMult's replicated state and combat commands over Unity's UNET high-level
 * networking API. The properties in the SyncVar region wrap the replicated fields, so assigning
 * through them marks one dirty bit per field and queues the new value for the next state sync to
 * clients. Each static InvokeCmd handler is a server-side entry point for one command. It runs
 * only when a server is active, reads its arguments from the NetworkReader in the order the sender
 * wrote them, casts the behaviour to ObjectMult and calls the matching Cmd method. The two
 * observer overrides hand every visibility decision to DoRebuildObservers and DoCheckObserver.
 */
using Steamworks;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine;

public partial class ObjectMult : ObjectMultPlayfield
{
    #region UNET Stuff

    private void UNetVersion() { }

    #endregion

    /// <summary>
    /// UNET calls this when the object's observer set is rebuilt and passes in the HashSet to fill.
    /// Returning true makes UNET use that set instead of its default visibility rules, and false
    /// leaves the default in place. All logic is forwarded to DoRebuildObservers, with initial
    /// passed through so the first build can be told apart from later rebuilds.
    /// </summary>
    public override bool OnRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
    {
        return DoRebuildObservers(observers, initial);
    }

    /// <summary>
    /// UNET asks this when a connection may start observing the object, and a false result keeps
    /// the object hidden from that connection. The answer comes entirely from DoCheckObserver.
    /// </summary>
    public override bool OnCheckObserver(NetworkConnection newObserver)
    {
        return DoCheckObserver(newObserver);
    }

    private List<Vector2> destroyingWallsPos = new List<Vector2>();
    private List<Vector2> destroyingWallsObjectPos = new List<Vector2>();
    private List<CSteamID> steamFriendList = new List<CSteamID>();

    public List<Agent> pauseEndLevelCountdowns = new List<Agent>();

    private int timeLimitForPing = 30;

    #region SyncVar

    /// <summary>
    /// Every property in this region reads its field directly but writes through the
    /// NetworkBehaviour SetSyncVar. That call stores the value and raises the given dirty bit only
    /// when the new value differs from the stored one, so assigning an equal value sends nothing.
    /// Assigning the backing field itself skips the dirty bit, and the change is not marked for
    /// sending. Mask 1u is bit 0.
    /// </summary>
    public ulong NetworkintsPack
    {
        get { return intsPack; }
        set { base.SetSyncVar(value, ref intsPack, 1u); }
    }

    public ulong NetworkintsPack5
    {
        get { return intsPack5; }
        // The masks are consecutive powers of two, one per field: 2u is bit 1, 4u is bit 2, and so
        // on up to 1073741824u, which is bit 30 for bigQuestObjectCount. Giving two fields the
        // same mask would make them share one dirty flag, so a change to one could not be told
        // apart from a change to the other.
        set { base.SetSyncVar(value, ref intsPack5, 2u); }
    }

    public uint NetworkboolsPack2
    {
        get { return boolsPack2; }
        set { base.SetSyncVar(value, ref boolsPack2, 4u); }
    }


    /// <summary>
    /// Strings are compared by value, so setting an identical string leaves bit 3 (8u) clean. Going
    /// from null to null is also no change.
    /// </summary>
    public string NetworkobjectName
    {
        get { return objectName; }
        set { base.SetSyncVar(value, ref objectName, 8u); }
    }

    public string NetworkstartingChunkRealDescription
    {
        get { return startingChunkRealDescription; }
        set { base.SetSyncVar(value, ref startingChunkRealDescription, 16u); }
    }

    /// <summary>
    /// Vector2.Equals compares each component exactly, unlike the approximate == operator, so even
    /// a tiny float drift in startingPosition marks bit 5 (32u) dirty.
    /// </summary>
    public Vector2 NetworkstartingPosition
    {
        get { return startingPosition; }
        set { base.SetSyncVar(value, ref startingPosition, 32u); }
    }

    public ulong NetworkintsPack2
    {
        get { return intsPack2; }
        set { base.SetSyncVar(value, ref intsPack2, 64u); }
    }

    public ulong NetworkintsPack3
    {
        get { return intsPack3; }
        set { base.SetSyncVar(value, ref intsPack3, 128u); }
    }

    public ulong NetworkintsPack4
    {
        get { return intsPack4; }
        set { base.SetSyncVar(value, ref intsPack4, 256u); }
    }

    public ulong NetworkintsPack6
    {
        get { return intsPack6; }
        set { base.SetSyncVar(value, ref intsPack6, 512u); }
    }

    public uint NetworkboolsPack
    {
        get { return boolsPack; }
        set { base.SetSyncVar(value, ref boolsPack, 1024u); }
    }

    public string NetworkequippedWeapon
    {
        get { return equippedWeapon; }
        set { base.SetSyncVar(value, ref equippedWeapon, 2048u); }
    }

    /// <summary>
    /// NetworkInstanceId values compare by their numeric Value, so reassigning the same id leaves
    /// bit 12 (4096u) clean.
    /// </summary>
    public NetworkInstanceId NetworkemployerID
    {
        get { return employerID; }
        set { base.SetSyncVar(value, ref employerID, 4096u); }
    }

    public NetworkInstanceId NetworkfollowingID
    {
        get { return followingID; }
        set { base.SetSyncVar(value, ref followingID, 8192u); }
    }

    public NetworkInstanceId NetworkopponentID
    {
        get { return opponentID; }
        set { base.SetSyncVar(value, ref opponentID, 16384u); }
    }

    public string NetworkrandomSeedLetter
    {
        get { return randomSeedLetter; }
        set { base.SetSyncVar(value, ref randomSeedLetter, 32768u); }
    }

    public int NetworkrandomSeedNum
    {
        get { return randomSeedNum; }
        set { base.SetSyncVar(value, ref randomSeedNum, 65536u); }
    }

    public string NetworkserverVersion
    {
        get { return serverVersion; }
        set { base.SetSyncVar(value, ref serverVersion, 131072u); }
    }

    public Vector2 NetworkmultPos
    {
        get { return multPos; }
        set { base.SetSyncVar(value, ref multPos, 262144u); }
    }

    public string NetworkgameCode
    {
        get { return gameCode; }
        set { base.SetSyncVar(value, ref gameCode, 524288u); }
    }

    public string NetworkbigQuestTarget1
    {
        get { return bigQuestTarget1; }
        set { base.SetSyncVar(value, ref bigQuestTarget1, 1048576u); }
    }

    public string NetworkbigQuestTarget2
    {
        get { return bigQuestTarget2; }
        set { base.SetSyncVar(value, ref bigQuestTarget2, 2097152u); }
    }

    public string NetworkoriginalName
    {
        get { return originalName; }
        set { base.SetSyncVar(value, ref originalName, 4194304u); }
    }

    public string NetworkplayerUniqueID
    {
        get { return playerUniqueID; }
        set { base.SetSyncVar(value, ref playerUniqueID, 8388608u); }
    }

    public string NetworkagentName
    {
        get { return agentName; }
        set { base.SetSyncVar(value, ref agentName, 16777216u); }
    }

    public NetworkInstanceId NetworkassignedObjectRealID
    {
        get { return assignedObjectRealID; }
        set { base.SetSyncVar(value, ref assignedObjectRealID, 33554432u); }
    }

    /// <summary>
    /// Mask 67108864u is 1 &lt;&lt; 26, the slot for currentHealth. A change of one hit point is
    /// enough to mark it dirty.
    /// </summary>
    public int NetworkcurrentHealth
    {
        get { return currentHealth; }
        set { base.SetSyncVar(value, ref currentHealth, 67108864u); }
    }

    public string NetworkbodyType
    {
        get { return bodyType; }
        set { base.SetSyncVar(value, ref bodyType, 134217728u); }
    }

    public string NetworkrealName
    {
        get { return realName; }
        set { base.SetSyncVar(value, ref realName, 268435456u); }
    }

    public int NetworkplayerUniqueNum
    {
        get { return playerUniqueNum; }
        set { base.SetSyncVar(value, ref playerUniqueNum, 536870912u); }
    }

    public int NetworkbigQuestObjectCount
    {
        get { return bigQuestObjectCount; }
        set { base.SetSyncVar(value, ref bigQuestObjectCount, 1073741824u); }
    }


    /// <summary>
    /// This is the pattern every receiver below repeats. When no server is running in this process,
    /// the message is logged as an error and dropped, so the Cmd body runs only on the server. The
    /// cast to ObjectMult expects the command to target an ObjectMult instance, and any other
    /// NetworkBehaviour type would throw InvalidCastException.
    /// </summary>
    protected static void InvokeCmdCmdProvideWalkingToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdProvideWalkingToServer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdProvideWalkingToServer(reader.ReadBoolean());
    }

    /// <summary>
    /// ReadPackedUInt32 reads a variable-length unsigned value, and the unchecked cast back to int
    /// restores negatives. For example, a packed 4294967206 becomes -90 after the cast.
    /// </summary>
    protected static void InvokeCmdCmdProvideRotationToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdProvideRotationToServer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdProvideRotationToServer((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The influence angle uses the same packed-unsigned-then-cast path as the rotation, so
    /// negative angles round-trip the same way.
    /// </summary>
    protected static void InvokeCmdCmdProvideInfluenceAngleToServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdProvideInfluenceAngleToServer called on client.");
            return;
        }
        ((ObjectMult)obj).CmdProvideInfluenceAngleToServer((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// C# evaluates arguments left to right, so the first ReadBoolean fills the first bool
    /// parameter and the second fills the second. Reordering these reads, or the parameters of
    /// CmdAttackMeleeObject, without changing the writer shifts every later value.
    /// </summary>
    protected static void InvokeCmdCmdAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackMeleeObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackMeleeObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    /// <summary>
    /// The NPC variant reads an extra NetworkInstanceId ahead of the shared arguments. Here two ids
    /// come before a single bool, in the parameter order of CmdNPCAttackMeleeObject.
    /// </summary>
    protected static void InvokeCmdCmdNPCAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdNPCAttackMeleeObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdNPCAttackMeleeObject(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// This has the same layout as the object version, except that a Vector2 position takes the
    /// place of the target id.
    /// </summary>
    protected static void InvokeCmdCmdAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackMeleePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackMeleePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    /// <summary>
    /// The stream order is id, then position, then one bool, which is one bool fewer than the
    /// player form reads.
    /// </summary>
    protected static void InvokeCmdCmdNPCAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdNPCAttackMeleePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdNPCAttackMeleePos(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadBoolean());
    }

    /// <summary>
    /// The payload is an id, three bools, a packed int and a length-prefixed string, read last. The
    /// writer has to append these in exactly this order for each value to land in the right
    /// parameter.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectileObject called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectileObject(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// There are seven values in all: two ids, three bools, a packed int and a string, read in that
    /// order.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectileObjectNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectileObjectNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectileObjectNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// A Vector2 replaces the target id, and the three bools, packed int and string follow as in
    /// the object form.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectilePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectilePos(reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// The id comes first, then the position, and then the same three-bool, int and string tail as
    /// the player position form.
    /// </summary>
    protected static void InvokeCmdCmdNPCAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdNPCAttackProjectilePos called on client.");
            return;
        }
        ((ObjectMult)obj).CmdNPCAttackProjectilePos(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// _ReadArrayVector2_None and _ReadArrayInt32_None each take a whole array off the stream in
    /// one step. The three bools sit between the two arrays, so the stream order is id, positions,
    /// three bools, then ints.
    /// </summary>
    protected static void InvokeCmdCmdNPCAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdNPCAttackProjectilePosMore called on client.");
            return;
        }
        ((ObjectMult)obj).CmdNPCAttackProjectilePosMore(reader.ReadNetworkId(), Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// The player form drops the leading id but keeps the same order of arrays around the bools.
    /// </summary>
    protected static void InvokeCmdCmdAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackProjectilePosMore called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAttackProjectilePosMore(Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadBoolean(), Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// This command carries no payload, so the reader is left untouched and only the server guard
    /// and dispatch run.
    /// </summary>
    protected static void InvokeCmdCmdStopHoldAttack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopHoldAttack called on client.");
            return;
        }
        ((ObjectMult)obj).CmdStopHoldAttack();
    }

    /// <summary>
    /// The single Vector2 is the whole payload.
    /// </summary>
    protected static void InvokeCmdCmdSendHoldAttackAimPoint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendHoldAttackAimPoint called on client.");
            return;
        }
        ((ObjectMult)obj).CmdSendHoldAttackAimPoint(reader.ReadVector2());
    }

    /// <summary>
    /// The string comes first here, unlike the projectile commands where it comes last. The stream
    /// is string, Vector2, packed int, bool, then a 32-bit float from ReadSingle.
    /// </summary>
    protected static void InvokeCmdCmdThrowItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdThrowItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdThrowItem(reader.ReadString(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadSingle());
    }

    /// <summary>
    /// The NPC form prepends one id to the same five-value layout as CmdThrowItem.
    /// </summary>
    protected static void InvokeCmdCmdNPCThrowItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdNPCThrowItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdNPCThrowItem(reader.ReadNetworkId(), reader.ReadString(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadSingle());
    }

    /// <summary>
    /// The melee-hit commands for agents, melee and items share a layout of id, Vector2, packed int
    /// and two more Vector2 values.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitAgent(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// The extra leading id makes six reads, in the parameter order of CmdMeleeHitAgentNPC.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitAgentNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitAgentNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitAgentNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// This has the same layout as CmdMeleeHitAgent, so both writers must serialize their values
    /// identically.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitMelee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitMelee called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitMelee(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    protected static void InvokeCmdCmdMeleeHitMeleeNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitMeleeNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitMeleeNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// Only the struck object's id travels with this command.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitObjectReal called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitObjectReal(reader.ReadNetworkId());
    }

    /// <summary>
    /// Two ids are read, the first in the slot where the other NPC variants put their extra id.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitObjectRealNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitObjectRealNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitObjectRealNPC(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// This has the same five-value layout as the agent and melee hit commands.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitItem(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    protected static void InvokeCmdCmdMeleeHitItemNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitItemNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitItemNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// The wall is addressed by a position alone, not by a network id.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitWall(reader.ReadVector2());
    }

    protected static void InvokeCmdCmdMeleeHitWallNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitWallNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitWallNPC(reader.ReadNetworkId(), reader.ReadVector2());
    }

    /// <summary>
    /// The string is read after the id, which reverses the string-last order of the projectile
    /// commands.
    /// </summary>
    protected static void InvokeCmdCmdMeleeHitAftermath(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleeHitAftermath called on client.");
            return;
        }
        ((ObjectMult)obj).CmdMeleeHitAftermath(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Bullet hits interleave packed ints with vectors: id, int, Vector2, int, Vector2, Vector2.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitAgent(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// The NPC form adds a leading id to the agent bullet layout, making seven reads.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitAgentNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitAgentNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitAgentNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// The tick-end form has a different arrangement: id, int, int, Vector2, int, Vector2. Copying
    /// the CmdBulletHitAgent layout here would misalign every value after the id.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitAgentTickEnd(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitAgentTickEnd called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitAgentTickEnd(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
    }

    protected static void InvokeCmdCmdBulletHitAgentTickEndNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitAgentTickEndNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitAgentTickEndNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2());
    }

    /// <summary>
    /// Bullet hits on objects, items, fire and walls carry just an id and one packed int.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitObjectReal(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitObjectReal called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitObjectReal(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The NPC form of each of these adds a leading id, giving id, id, then a packed int.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitObjectRealNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitObjectRealNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitObjectRealNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// This matches the object bullet layout exactly.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitItem called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitItem(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdBulletHitItemNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitItemNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitItemNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Fire targets are also addressed by id followed by one packed int.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitFire called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitFire(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdBulletHitFireNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitFireNPC called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitFireNPC(reader.ReadNetworkId(), reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// CmdBulletHitWall takes an id, whereas the melee wall command takes a position.
    /// </summary>
    protected static void InvokeCmdCmdBulletHitWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBulletHitWall called on client.");
            return;
        }
        ((ObjectMult)obj).CmdBulletHitWall(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The simplest touch command carries only one id.
    /// </summary>
    protected static void InvokeCmdCmdAgentTouchAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentTouchAgent called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentTouchAgent(reader.ReadNetworkId());
    }

    /// <summary>
    /// The second touch form reads id, Vector2, packed int, Vector2, Vector2, the same layout as
    /// the melee hit commands.
    /// </summary>
    protected static void InvokeCmdCmdAgentTouchAgent2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentTouchAgent2 called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentTouchAgent2(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadVector2());
    }

    /// <summary>
    /// This differs from CmdAgentTouchAgent2 by a float read just before the last Vector2, so the
    /// stream is id, Vector2, int, Vector2, float, Vector2.
    /// </summary>
    protected static void InvokeCmdCmdAgentTouchAgent3(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentTouchAgent3 called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentTouchAgent3(reader.ReadNetworkId(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadVector2(), reader.ReadSingle(), reader.ReadVector2());
    }

    #endregion
}
