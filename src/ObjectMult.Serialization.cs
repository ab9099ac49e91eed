/*
 * Sends ObjectMult's 31 synchronized fields across the network and reads them back. OnSerialize
 * writes them on the sending side, and OnDeserialize reads them in the same order on the receiving
 * side; each method lets the base class handle its own part first. On the first send every field
 * goes out with no mask. After that a 32-bit dirty mask is written, and only the fields whose bit
 * is set follow it, so both methods must use the same bit-to-field mapping and the same field
 * order. The file also holds a hand-built coroutine that waits until the referenced player object
 * exists locally, then marks it as a Guard big-quest target, clears competing guard targets and
 * gives it a map marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Returns true when data the receiver must apply was written: either the base class reported a
    /// change or at least one of this class's dirty bits was set. The base writes before this
    /// class, so OnDeserialize must call the base before reading its own fields.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // The base result is kept here; a full send returns true anyway, but a delta send ORs it
        // with this class's own result at the end.
        bool flag = base.OnSerialize(writer, forceAll);
        // forceAll covers the initial send: every field is written in bit order (bit 1 first, bit
        // 1073741824 last) with no mask, matching the initialState branch of OnDeserialize
        // exactly.
        if (forceAll)
        {
            writer.WritePackedUInt64(this.intsPack);
            writer.WritePackedUInt64(this.intsPack5);
            writer.WritePackedUInt32(this.boolsPack2);
            writer.Write(this.objectName);
            writer.Write(this.startingChunkRealDescription);
            writer.Write(this.startingPosition);
            writer.WritePackedUInt64(this.intsPack2);
            writer.WritePackedUInt64(this.intsPack3);
            writer.WritePackedUInt64(this.intsPack4);
            writer.WritePackedUInt64(this.intsPack6);
            writer.WritePackedUInt32(this.boolsPack);
            writer.Write(this.equippedWeapon);
            writer.Write(this.employerID);
            writer.Write(this.followingID);
            writer.Write(this.opponentID);
            writer.Write(this.randomSeedLetter);
            // randomSeedNum is an int sent as a packed uint. In C#'s default unchecked context a
            // negative value wraps (-1 becomes 4294967295) and the (int) cast on read restores it,
            // though large or negative values take more packed bytes.
            writer.WritePackedUInt32((uint)this.randomSeedNum);
            writer.Write(this.serverVersion);
            writer.Write(this.multPos);
            writer.Write(this.gameCode);
            writer.Write(this.bigQuestTarget1);
            writer.Write(this.bigQuestTarget2);
            writer.Write(this.originalName);
            writer.Write(this.playerUniqueID);
            writer.Write(this.agentName);
            writer.Write(this.assignedObjectRealID);
            writer.WritePackedUInt32((uint)this.currentHealth);
            writer.Write(this.bodyType);
            writer.Write(this.realName);
            writer.WritePackedUInt32((uint)this.playerUniqueNum);
            writer.WritePackedUInt32((uint)this.bigQuestObjectCount);
            // A full send always reports that data was written, whatever the base returned.
            return true;
        }
        // flag2 records whether the mask has gone out yet. The mask must come before the first
        // dirty field and be written only once, so every block below checks flag2 before writing
        // its field.
        bool flag2 = false;
        // Each bit selects one field, in the same order as the full send. Example:
        // syncVarDirtyBits = 72 (8 + 64) writes the mask 72, then objectName, then intsPack2, and
        // nothing else.
        if ((base.syncVarDirtyBits & 1U) != 0U)
        {
            if (!flag2)
            {
                // The whole mask is written, not just this bit, so the reader knows in advance
                // every field that follows.
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack);
        }
        if ((base.syncVarDirtyBits & 2U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack5);
        }
        if ((base.syncVarDirtyBits & 4U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32(this.boolsPack2);
        }
        if ((base.syncVarDirtyBits & 8U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.objectName);
        }
        if ((base.syncVarDirtyBits & 16U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.startingChunkRealDescription);
        }
        if ((base.syncVarDirtyBits & 32U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.startingPosition);
        }
        if ((base.syncVarDirtyBits & 64U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack2);
        }
        if ((base.syncVarDirtyBits & 128U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack3);
        }
        if ((base.syncVarDirtyBits & 256U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack4);
        }
        if ((base.syncVarDirtyBits & 512U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt64(this.intsPack6);
        }
        if ((base.syncVarDirtyBits & 1024U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32(this.boolsPack);
        }
        if ((base.syncVarDirtyBits & 2048U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.equippedWeapon);
        }
        if ((base.syncVarDirtyBits & 4096U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.employerID);
        }
        if ((base.syncVarDirtyBits & 8192U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.followingID);
        }
        if ((base.syncVarDirtyBits & 16384U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.opponentID);
        }
        if ((base.syncVarDirtyBits & 32768U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.randomSeedLetter);
        }
        if ((base.syncVarDirtyBits & 65536U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32((uint)this.randomSeedNum);
        }
        if ((base.syncVarDirtyBits & 131072U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.serverVersion);
        }
        if ((base.syncVarDirtyBits & 262144U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.multPos);
        }
        if ((base.syncVarDirtyBits & 524288U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.gameCode);
        }
        if ((base.syncVarDirtyBits & 1048576U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.bigQuestTarget1);
        }
        if ((base.syncVarDirtyBits & 2097152U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.bigQuestTarget2);
        }
        if ((base.syncVarDirtyBits & 4194304U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.originalName);
        }
        if ((base.syncVarDirtyBits & 8388608U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.playerUniqueID);
        }
        if ((base.syncVarDirtyBits & 16777216U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.agentName);
        }
        if ((base.syncVarDirtyBits & 33554432U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.assignedObjectRealID);
        }
        if ((base.syncVarDirtyBits & 67108864U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            // currentHealth uses the same int-to-uint cast as randomSeedNum, so negative values
            // still come back intact.
            writer.WritePackedUInt32((uint)this.currentHealth);
        }
        if ((base.syncVarDirtyBits & 134217728U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.bodyType);
        }
        if ((base.syncVarDirtyBits & 268435456U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.realName);
        }
        if ((base.syncVarDirtyBits & 536870912U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32((uint)this.playerUniqueNum);
        }
        if ((base.syncVarDirtyBits & 1073741824U) != 0U)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32((uint)this.bigQuestObjectCount);
        }
        // With none of the tested bits set, the mask is still written, because OnDeserialize
        // always reads a mask on non-initial updates; without it the reader would consume the next
        // bytes as a mask.
        if (!flag2)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        // Example: no dirty bits and a base result of false returns false, so this update carries
        // no changes from either level.
        return flag2 || flag;
    }

    /// <summary>
    /// Reads exactly what OnSerialize wrote for the matching mode, with initialState pairing with
    /// forceAll. The base reads first, mirroring the write order; reading a field out of order or
    /// skipping one would shift every later read.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        // Full state arrives with no mask, so all 31 fields are read unconditionally in send
        // order.
        if (initialState)
        {
            this.intsPack = reader.ReadPackedUInt64();
            this.intsPack5 = reader.ReadPackedUInt64();
            this.boolsPack2 = reader.ReadPackedUInt32();
            this.objectName = reader.ReadString();
            this.startingChunkRealDescription = reader.ReadString();
            this.startingPosition = reader.ReadVector2();
            this.intsPack2 = reader.ReadPackedUInt64();
            this.intsPack3 = reader.ReadPackedUInt64();
            this.intsPack4 = reader.ReadPackedUInt64();
            this.intsPack6 = reader.ReadPackedUInt64();
            this.boolsPack = reader.ReadPackedUInt32();
            this.equippedWeapon = reader.ReadString();
            this.employerID = reader.ReadNetworkId();
            this.followingID = reader.ReadNetworkId();
            this.opponentID = reader.ReadNetworkId();
            this.randomSeedLetter = reader.ReadString();
            // The (int) cast undoes the uint cast made on write.
            this.randomSeedNum = (int)reader.ReadPackedUInt32();
            this.serverVersion = reader.ReadString();
            this.multPos = reader.ReadVector2();
            this.gameCode = reader.ReadString();
            this.bigQuestTarget1 = reader.ReadString();
            this.bigQuestTarget2 = reader.ReadString();
            this.originalName = reader.ReadString();
            this.playerUniqueID = reader.ReadString();
            this.agentName = reader.ReadString();
            this.assignedObjectRealID = reader.ReadNetworkId();
            this.currentHealth = (int)reader.ReadPackedUInt32();
            this.bodyType = reader.ReadString();
            this.realName = reader.ReadString();
            this.playerUniqueNum = (int)reader.ReadPackedUInt32();
            this.bigQuestObjectCount = (int)reader.ReadPackedUInt32();
            return;
        }
        // The mask comes back as an int; the highest bit tested, 1073741824 (1 << 30), still fits
        // as a positive value. Fields whose bit is clear keep their current values.
        int num = (int)reader.ReadPackedUInt32();
        // Bits are tested in ascending order, the same order in which OnSerialize wrote the
        // fields.
        if ((num & 1) != 0)
        {
            this.intsPack = reader.ReadPackedUInt64();
        }
        if ((num & 2) != 0)
        {
            this.intsPack5 = reader.ReadPackedUInt64();
        }
        if ((num & 4) != 0)
        {
            this.boolsPack2 = reader.ReadPackedUInt32();
        }
        if ((num & 8) != 0)
        {
            this.objectName = reader.ReadString();
        }
        if ((num & 16) != 0)
        {
            this.startingChunkRealDescription = reader.ReadString();
        }
        if ((num & 32) != 0)
        {
            this.startingPosition = reader.ReadVector2();
        }
        if ((num & 64) != 0)
        {
            this.intsPack2 = reader.ReadPackedUInt64();
        }
        if ((num & 128) != 0)
        {
            this.intsPack3 = reader.ReadPackedUInt64();
        }
        if ((num & 256) != 0)
        {
            this.intsPack4 = reader.ReadPackedUInt64();
        }
        if ((num & 512) != 0)
        {
            this.intsPack6 = reader.ReadPackedUInt64();
        }
        if ((num & 1024) != 0)
        {
            this.boolsPack = reader.ReadPackedUInt32();
        }
        if ((num & 2048) != 0)
        {
            this.equippedWeapon = reader.ReadString();
        }
        if ((num & 4096) != 0)
        {
            this.employerID = reader.ReadNetworkId();
        }
        if ((num & 8192) != 0)
        {
            this.followingID = reader.ReadNetworkId();
        }
        if ((num & 16384) != 0)
        {
            this.opponentID = reader.ReadNetworkId();
        }
        if ((num & 32768) != 0)
        {
            this.randomSeedLetter = reader.ReadString();
        }
        if ((num & 65536) != 0)
        {
            this.randomSeedNum = (int)reader.ReadPackedUInt32();
        }
        if ((num & 131072) != 0)
        {
            this.serverVersion = reader.ReadString();
        }
        if ((num & 262144) != 0)
        {
            this.multPos = reader.ReadVector2();
        }
        if ((num & 524288) != 0)
        {
            this.gameCode = reader.ReadString();
        }
        if ((num & 1048576) != 0)
        {
            this.bigQuestTarget1 = reader.ReadString();
        }
        if ((num & 2097152) != 0)
        {
            this.bigQuestTarget2 = reader.ReadString();
        }
        if ((num & 4194304) != 0)
        {
            this.originalName = reader.ReadString();
        }
        if ((num & 8388608) != 0)
        {
            this.playerUniqueID = reader.ReadString();
        }
        if ((num & 16777216) != 0)
        {
            this.agentName = reader.ReadString();
        }
        if ((num & 33554432) != 0)
        {
            this.assignedObjectRealID = reader.ReadNetworkId();
        }
        if ((num & 67108864) != 0)
        {
            this.currentHealth = (int)reader.ReadPackedUInt32();
        }
        if ((num & 134217728) != 0)
        {
            this.bodyType = reader.ReadString();
        }
        if ((num & 268435456) != 0)
        {
            this.realName = reader.ReadString();
        }
        if ((num & 536870912) != 0)
        {
            this.playerUniqueNum = (int)reader.ReadPackedUInt32();
        }
        if ((num & 1073741824) != 0)
        {
            this.bigQuestObjectCount = (int)reader.ReadPackedUInt32();
        }
    }

    /// <summary>
    /// Adds nothing beyond the base class's client start-up step.
    /// </summary>
    public override void PreStartClient()
    {
        base.PreStartClient();
    }

    /// <summary>
    /// The guard form of RpcCreateBigQuestMarker, run as a coroutine by GuardQuestMarkerRoutine.
    /// </summary>
    private IEnumerator RpcCreateBigQuestMarker2(NetworkInstanceId myPlayerID, string questMarkerType, bool extraVar)
    {
        // Starting at state 0 means no work happens here; the checks and the lookup run on the
        // first MoveNext call, and the fields set below carry the arguments to that call.
        GuardQuestMarkerRoutine routine = new GuardQuestMarkerRoutine(0);
        routine.owner = this;
        routine.myPlayerID = myPlayerID;
        routine.questMarkerType = questMarkerType;
        routine.extraVar = extraVar;
        return routine;
    }

    /// <summary>
    /// Hand-written iterator used as a coroutine: state 0 runs the entry checks, state 1 retries
    /// the object lookup after a yield, and -1 means running or finished. It only ever yields null,
    /// so under Unity's StartCoroutine each retry waits one frame.
    /// </summary>
    private sealed class GuardQuestMarkerRoutine : IEnumerator<object>, IEnumerator, IDisposable
    {
        /// <summary>
        /// An initialState of 0 marks a fresh routine; RpcCreateBigQuestMarker2 always passes 0.
        /// </summary>
        [DebuggerHidden]
        public GuardQuestMarkerRoutine(int initialState)
        {
            state = initialState;
        }

        /// <summary>
        /// The routine holds nothing that needs releasing, so Dispose does nothing.
        /// </summary>
        [DebuggerHidden]
        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// Each call sets state to -1 before doing its work. A call that returns false therefore
        /// leaves the routine finished, and any later call hits the default case and returns false.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            int num = state;
            ObjectMult objectMult = owner;
            GameObject gameObject;
            switch (num)
            {
                case 0:
                    state = -1;
                    // Stops at once unless three things hold: the marker type is "Guard", the
                    // local player's agent has the "Guard" big quest, and myPlayerID is a valid
                    // id. Both string comparisons are exact and case-sensitive.
                    if (!(questMarkerType == "Guard") || !(objectMult.gc.playerAgent.bigQuest == "Guard") || !(myPlayerID != NetworkInstanceId.Invalid))
                    {
                        return false;
                    }
                    gameObject = null;
                    // FindLocalObject returns null while the object with this id is not present on
                    // this client.
                    gameObject = ClientScene.FindLocalObject(myPlayerID);
                    break;
                // Resumed after a null yield: the lookup is repeated, since the object may have
                // arrived since the last step.
                case 1:
                    state = -1;
                    gameObject = ClientScene.FindLocalObject(myPlayerID);
                    break;
                default:
                    return false;
            }
            // Not found yet: yield null and come back in state 1. There is no retry limit, so the
            // routine keeps polling until the object appears or its runner stops it.
            if (gameObject == null)
            {
                current = null;
                state = 1;
                return true;
            }
            // Written on every path that finds the object, before the target agent is marked; the
            // value "x" is used as it stands.
            objectMult.gc.playerAgent.oma.NetworkbigQuestTarget1 = "x";
            Agent component = gameObject.GetComponent<Agent>();
            // extraVar picks the path: true only flags this agent as a kill target, while false
            // also makes it the only guard target.
            if (extraVar)
            {
                component.guardTargetKill = true;
            }
            else
            {
                component.bigQuestMarkerMustBeDiscovered = true;
                component.guardTargetKill = true;
                // Every other agent flagged as a guard target loses both flags, and if any such
                // agent exists, this one's marker no longer needs discovering. Example: the list
                // [A (guardTarget), B = this agent] leaves A cleared and B with guardTargetKill
                // true but bigQuestMarkerMustBeDiscovered false.
                for (int j = 0; j < objectMult.gc.agentList.Count; j++)
                {
                    Agent agent = objectMult.gc.agentList[j];
                    if (agent.oma.guardTarget && agent != component)
                    {
                        agent.guardTargetKill = false;
                        agent.oma.guardTarget = false;
                        component.bigQuestMarkerMustBeDiscovered = false;
                    }
                }
            }
            // The Contains check keeps the agent in the list at most once, even if the routine
            // runs again for the same agent.
            if (!objectMult.gc.quests.bigQuestObjectList.Contains(component))
            {
                objectMult.gc.quests.bigQuestObjectList.Add(component);
            }
            // The quest and marker flags are all set before SpawnNewMapMarker is called.
            component.isBigQuestObject = true;
            component.bigQuestType = "Guard";
            component.showBigQuestMarker = true;
            component.bigQuestMarkerAlwaysSeen = true;
            component.SpawnNewMapMarker();
            // The counter goes up on every completed run, including runs for an agent that was
            // already in the list.
            component.bigQuestObjectCountTotalTemp++;
            // Returning false ends the routine; state is already -1.
            return false;
        }

        /// <summary>
        /// Both Current accessors return the same field, which this routine only ever sets to null.
        /// </summary>
        object IEnumerator<object>.Current
        {
            [DebuggerHidden]
            get
            {
                return current;
            }
        }

        /// <summary>
        /// Rewinding is not supported; to run the logic again, create a new routine through
        /// RpcCreateBigQuestMarker2.
        /// </summary>
        [DebuggerHidden]
        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            [DebuggerHidden]
            get
            {
                return current;
            }
        }

        /// <summary>
        /// 0 = not started, 1 = waiting to retry the lookup, -1 = running or finished.
        /// </summary>
        private int state;

        private object current;

        public string questMarkerType;

        /// <summary>
        /// The ObjectMult that created the routine; its gc member gives access to the player agent,
        /// the agent list and the quest list.
        /// </summary>
        public ObjectMult owner;

        public NetworkInstanceId myPlayerID;

        /// <summary>
        /// When true, other guard targets are left untouched and the marker's discovery flag is not
        /// set.
        /// </summary>
        public bool extraVar;
    }
}
