/*
 * Turns item, fire, gas, explosion and equipment requests on this object into commands that run on
 * the server. Every method takes the same three-way path. With no active client it logs an error
 * and drops the request. On a host (isServer) it calls the matching Cmd method directly
 * in-process. Otherwise it serializes a fixed header, the method's kCmd hash, this object's netId
 * and then each argument in parameter order into a NetworkWriter, and passes that writer to
 * SendCommandInternal on channel 0. The server must read the fields back in exactly that order and
 * encoding, so adding, removing or reordering a parameter means changing both ends together.
 */
using Pathfinding;
using Rewired;
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Asks the server to handle an explosion hitting another object. The two IDs in the payload
    /// play different roles: this object's netId, written first, finds the component that runs the
    /// command, while objectID names the object that was hit.
    /// </summary>
    public void CallCmdExplosionHitObject2(UnityEngine.Networking.NetworkInstanceId objectID, int explosionNetID, UnityEngine.Vector3 knockToPosition, int knockBackStrength, UnityEngine.Vector3 otherObjectPos, UnityEngine.Vector2 myVelocity)
    {
        // NetworkClient.active is false when no client runs in this process, so the command has no
        // route; the request is logged and discarded instead of being run locally.
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            // The message names the Cmd method, so the log shows exactly which command was
            // dropped; the method then returns with no other effect.
            UnityEngine.Debug.LogError((object) "Command function CmdExplosionHitObject2 called on server.");
            return;
        }
        // On a host the server is this same process, so the Cmd body runs at once with the
        // original arguments and nothing is serialized or sent.
        if (isServer)
        {
            // Arguments pass straight through here; Vector3 and Vector2 are structs and arrive as
            // copies, so only reference-type arguments such as arrays are shared with the caller.
            CmdExplosionHitObject2(objectID, explosionNetID, knockToPosition, knockBackStrength, otherObjectPos, myVelocity);
            return;
        }
        // Remote-client path: a new writer is built on each call, so no buffer contents carry over
        // from one command to the next.
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        // Both header shorts are written identically in every method in this file and must come
        // before the command hash.
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        // The hash tells the receiver which Cmd method to invoke; it is written packed, so its
        // byte length depends on its value.
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdExplosionHitObject2);
        // This object's own netId locates the target instance on the server and always comes
        // before any argument.
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        // Signed ints are cast to uint for packed encoding and cast back to int on reading, so
        // negative values still round-trip: -1 becomes 4294967295 on the wire and -1 again after
        // the cast, though it needs more bytes than a small positive value like 3.
        networkWriter.WritePackedUInt32((uint) explosionNetID);
        networkWriter.Write(knockToPosition);
        networkWriter.WritePackedUInt32((uint) knockBackStrength);
        networkWriter.Write(otherObjectPos);
        networkWriter.Write(myVelocity);
        // Every command in this file uses channel 0, and the name passed here matches the command
        // whose hash was written at the start.
        SendCommandInternal(networkWriter, 0, "CmdExplosionHitObject2");
    }

    /// <summary>
    /// Sends a fire's network ID and a count to the server. myTimes goes through the same
    /// int-to-uint packed encoding as the other ints, so its sign survives.
    /// </summary>
    public void CallCmdFireAddTimesDamaged(UnityEngine.Networking.NetworkInstanceId fireID, int myTimes)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdFireAddTimesDamaged called on server.");
            return;
        }
        if (isServer)
        {
            CmdFireAddTimesDamaged(fireID, myTimes);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdFireAddTimesDamaged);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(fireID);
        networkWriter.WritePackedUInt32((uint) myTimes);
        SendCommandInternal(networkWriter, 0, "CmdFireAddTimesDamaged");
    }

    /// <summary>
    /// Asks the server to remove the fire identified by fireID. puttingOut travels as a single bool
    /// after the ID, for the server-side handler to use.
    /// </summary>
    public void CallCmdDestroyFire(UnityEngine.Networking.NetworkInstanceId fireID, bool puttingOut)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDestroyFire called on server.");
            return;
        }
        if (isServer)
        {
            CmdDestroyFire(fireID, puttingOut);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDestroyFire);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(fireID);
        networkWriter.Write(puttingOut);
        SendCommandInternal(networkWriter, 0, "CmdDestroyFire");
    }

    /// <summary>
    /// Requests a fire at firePos. burningObjectID and noObject are always both written, and
    /// nothing here checks that they agree, so the server receives an ID even when noObject is
    /// true.
    /// </summary>
    public void CallCmdSpawnFire(UnityEngine.Vector2 firePos, UnityEngine.Networking.NetworkInstanceId burningObjectID, bool noObject, int fireNetID, bool oilFire, bool neverGoOut)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdSpawnFire called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnFire(firePos, burningObjectID, noObject, fireNetID, oilFire, neverGoOut);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSpawnFire);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        // Vectors are written as fixed-size float components, unlike the packed ints, so their
        // wire size never varies.
        networkWriter.Write(firePos);
        networkWriter.Write(burningObjectID);
        networkWriter.Write(noObject);
        // fireNetID is packed like the other ints and sits between the two object-related fields
        // and the two fire flags.
        networkWriter.WritePackedUInt32((uint) fireNetID);
        networkWriter.Write(oilFire);
        networkWriter.Write(neverGoOut);
        SendCommandInternal(networkWriter, 0, "CmdSpawnFire");
    }

    /// <summary>
    /// Lighter form of the fire request that carries only a position and a fire net ID, so the
    /// payload holds two fields after the netId.
    /// </summary>
    public void CallCmdSpawnFireSimple(UnityEngine.Vector2 firePos, int fireNetID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdSpawnFireSimple called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnFireSimple(firePos, fireNetID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSpawnFireSimple);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(firePos);
        networkWriter.WritePackedUInt32((uint) fireNetID);
        SendCommandInternal(networkWriter, 0, "CmdSpawnFireSimple");
    }

    /// <summary>
    /// Requests gas at gasPos, tied to gasObjectID. The contents array uses the shared string-array
    /// helper in GeneratedNetworkCode, the same one every string[] in this file uses, so its format
    /// has to match the server's reader.
    /// </summary>
    public void CallCmdSpawnGas(UnityEngine.Networking.NetworkInstanceId gasObjectID, UnityEngine.Vector2 gasPos, string[] gasContentsArray)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdSpawnGas called on server.");
            return;
        }
        if (isServer)
        {
            // On the host the Cmd method gets the caller's own array object, not a copy, so any
            // change the Cmd body makes to it shows up for the caller. On the remote path the
            // caller's array stays on the client and the server cannot change it.
            CmdSpawnGas(gasObjectID, gasPos, gasContentsArray);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSpawnGas);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(gasObjectID);
        networkWriter.Write(gasPos);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, gasContentsArray);
        SendCommandInternal(networkWriter, 0, "CmdSpawnGas");
    }

    /// <summary>
    /// Single-argument object command. The remote payload is the header, the hash, this netId and
    /// objectID.
    /// </summary>
    public void CallCmdMakeNonFunctional(UnityEngine.Networking.NetworkInstanceId objectID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdMakeNonFunctional called on server.");
            return;
        }
        if (isServer)
        {
            CmdMakeNonFunctional(objectID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdMakeNonFunctional);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        SendCommandInternal(networkWriter, 0, "CmdMakeNonFunctional");
    }

    /// <summary>
    /// Asks the server to destroy the item named by itemID, a NetworkInstanceId. The inventory
    /// commands further down use an int itemNetID instead.
    /// </summary>
    public void CallCmdDestroyItemFromClient(UnityEngine.Networking.NetworkInstanceId itemID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDestroyItemFromClient called on server.");
            return;
        }
        if (isServer)
        {
            CmdDestroyItemFromClient(itemID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDestroyItemFromClient);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(itemID);
        SendCommandInternal(networkWriter, 0, "CmdDestroyItemFromClient");
    }

    /// <summary>
    /// Sends item names and their net IDs as two separate arrays. Nothing here checks that their
    /// lengths match, so pairing itemArray[i] with itemNetIDArray[i] is up to the caller.
    /// </summary>
    public void CallCmdAddItemsPlayerStart(string[] itemArray, int[] itemNetIDArray)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdAddItemsPlayerStart called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddItemsPlayerStart(itemArray, itemNetIDArray);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdAddItemsPlayerStart);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, itemArray);
        // The int array goes through the Int32-array helper after the string array, so the reader
        // must take names first and IDs second.
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, itemNetIDArray);
        SendCommandInternal(networkWriter, 0, "CmdAddItemsPlayerStart");
    }

    /// <summary>
    /// Sends a trait-name array and then four stat values, each a packed int, in the order
    /// strength, endurance, accuracy, speed.
    /// </summary>
    public void CallCmdAddTraitsPlayerStart(string[] traitArray, int strength, int endurance, int accuracy, int speed)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdAddTraitsPlayerStart called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddTraitsPlayerStart(traitArray, strength, endurance, accuracy, speed);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdAddTraitsPlayerStart);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, traitArray);
        // All four stats share one encoding, so swapping two writes without changing the reader
        // would silently mix up the stats instead of failing.
        networkWriter.WritePackedUInt32((uint) strength);
        networkWriter.WritePackedUInt32((uint) endurance);
        networkWriter.WritePackedUInt32((uint) accuracy);
        networkWriter.WritePackedUInt32((uint) speed);
        SendCommandInternal(networkWriter, 0, "CmdAddTraitsPlayerStart");
    }

    /// <summary>
    /// Sends a full item description. Its field order, from itemNetID through canHaveExtraAmmo, is
    /// the exact layout of CmdSpillItem and sits inside CmdGiveItem, CmdTakeItemFromPlayer and
    /// CmdDropItem with extra fields inserted. A change to one layout usually has to be repeated in
    /// the others and in each reader.
    /// </summary>
    public void CallCmdAddItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdAddItem called on server.");
            return;
        }
        if (isServer)
        {
            // The host path passes all sixteen arguments in the same order as the serialized
            // payload below.
            CmdAddItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdAddItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        // itemName and itemType are both strings in the writer's own string encoding. They sit at
        // different places in the payload, and only their position tells them apart.
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint) itemCount);
        // The three arrays go contents, chunks, sectors in that order. specificChunk and
        // specificSector are sent later as single ints, apart from these arrays.
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint) slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint) tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint) specificChunk);
        networkWriter.WritePackedUInt32((uint) specificSector);
        networkWriter.Write(canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdAddItem");
    }

    /// <summary>
    /// Carries the same item fields as CmdAddItem, with amountAfterDrop placed first after the
    /// netId and otherAgentID inserted just before canHaveExtraAmmo to name the other agent
    /// involved.
    /// </summary>
    public void CallCmdGiveItem(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, UnityEngine.Networking.NetworkInstanceId otherAgentID, bool canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdGiveItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdGiveItem(amountAfterDrop, itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, otherAgentID, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdGiveItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        // Here amountAfterDrop comes before itemNetID, whereas CmdAddItem starts directly with
        // itemNetID.
        networkWriter.WritePackedUInt32((uint) amountAfterDrop);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint) itemCount);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint) slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint) tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint) specificChunk);
        networkWriter.WritePackedUInt32((uint) specificSector);
        // otherAgentID sits between specificSector and canHaveExtraAmmo; its position must stay in
        // step with the reader.
        networkWriter.Write(otherAgentID);
        networkWriter.Write(canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdGiveItem");
    }

    /// <summary>
    /// Extends the CmdGiveItem layout with stoleItemCount, giving nineteen arguments. The first
    /// seventeen match CmdGiveItem field for field, through otherAgentID.
    /// </summary>
    public void CallCmdTakeItemFromPlayer(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, UnityEngine.Networking.NetworkInstanceId otherAgentID, int stoleItemCount, bool canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdTakeItemFromPlayer called on server.");
            return;
        }
        if (isServer)
        {
            CmdTakeItemFromPlayer(amountAfterDrop, itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, otherAgentID, stoleItemCount, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdTakeItemFromPlayer);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint) amountAfterDrop);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint) itemCount);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint) slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint) tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint) specificChunk);
        networkWriter.WritePackedUInt32((uint) specificSector);
        networkWriter.Write(otherAgentID);
        // stoleItemCount, the one field CmdGiveItem lacks, goes after otherAgentID and before
        // canHaveExtraAmmo.
        networkWriter.WritePackedUInt32((uint) stoleItemCount);
        networkWriter.Write(canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdTakeItemFromPlayer");
    }

    /// <summary>
    /// Counterpart of CmdTakeItemFromPlayer that carries only the other agent's ID.
    /// </summary>
    public void CallCmdTakeItemFromPlayerFail(UnityEngine.Networking.NetworkInstanceId otherAgentID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdTakeItemFromPlayerFail called on server.");
            return;
        }
        if (isServer)
        {
            CmdTakeItemFromPlayerFail(otherAgentID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdTakeItemFromPlayerFail);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        SendCommandInternal(networkWriter, 0, "CmdTakeItemFromPlayerFail");
    }

    /// <summary>
    /// Largest payload here, with twenty arguments. amountToDrop, amountAfterDrop and
    /// actionsAfterDrop come before the CmdAddItem fields, and teleportingItemLocation is inserted
    /// before canHaveExtraAmmo.
    /// </summary>
    public void CallCmdDropItem(int amountToDrop, int amountAfterDrop, bool actionsAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, UnityEngine.Vector2 teleportingItemLocation, bool canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDropItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdDropItem(amountToDrop, amountAfterDrop, actionsAfterDrop, itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, teleportingItemLocation, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDropItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        // amountToDrop and amountAfterDrop are packed ints written back to back, so their order is
        // the only thing the reader has to tell them apart.
        networkWriter.WritePackedUInt32((uint) amountToDrop);
        networkWriter.WritePackedUInt32((uint) amountAfterDrop);
        networkWriter.Write(actionsAfterDrop);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint) itemCount);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint) slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint) tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint) specificChunk);
        networkWriter.WritePackedUInt32((uint) specificSector);
        // teleportingItemLocation is always written, whatever its value, as a fixed-size Vector2.
        networkWriter.Write(teleportingItemLocation);
        networkWriter.Write(canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdDropItem");
    }

    /// <summary>
    /// Uses exactly the CmdAddItem field layout, sixteen arguments in the same order, and differs
    /// only in the command hash and name.
    /// </summary>
    public void CallCmdSpillItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdSpillItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpillItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSpillItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        networkWriter.Write(itemName);
        networkWriter.WritePackedUInt32((uint) itemCount);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        networkWriter.WritePackedUInt32((uint) slotNumber);
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        networkWriter.Write(itemType);
        networkWriter.Write(isWeapon);
        networkWriter.WritePackedUInt32((uint) tiedToItemCode);
        networkWriter.Write(identifiedContents);
        networkWriter.WritePackedUInt32((uint) specificChunk);
        networkWriter.WritePackedUInt32((uint) specificSector);
        networkWriter.Write(canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdSpillItem");
    }

    /// <summary>
    /// Batch form of the spill request. Most per-item fields become arrays, each written whole by a
    /// GeneratedNetworkCode helper, while notNew and puttingBack stay single bools for the whole
    /// call. Contents travel in three separate string arrays.
    /// </summary>
    public void CallCmdSpillMultipleItems(int[] itemNetID, string[] itemName, int[] itemCount, string[] contentsArray, string[] contentsArray2, string[] contentsArray3, int[] chunksArray, int[] sectorsArray, int[] slotNumber, bool notNew, bool puttingBack, string[] itemType, bool[] isWeapon, int[] tiedToItemCode, bool[] identifiedContents, int[] specificChunk, int[] specificSector, bool[] canHaveExtraAmmo)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdSpillMultipleItems called on server.");
            return;
        }
        if (isServer)
        {
            // The host call hands over every array by reference, so the Cmd body works on the
            // caller's arrays themselves.
            CmdSpillMultipleItems(itemNetID, itemName, itemCount, contentsArray, contentsArray2, contentsArray3, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSpillMultipleItems);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        // Each array is written on its own in parameter order. Nothing here checks that the arrays
        // have equal lengths, so keeping index i of every array about the same item is the
        // caller's job.
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, itemNetID);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, itemName);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, itemCount);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray2);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, contentsArray3);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, chunksArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, sectorsArray);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, slotNumber);
        // These two scalars sit between the slotNumber array and the itemType array, partway
        // through the arrays.
        networkWriter.Write(notNew);
        networkWriter.Write(puttingBack);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, itemType);
        // bool[] uses its own Boolean-array helper, separate from the Int32 and String ones;
        // swapping helpers would change the wire format.
        GeneratedNetworkCode._Write_System_002EBoolean_005B_005D(networkWriter, isWeapon);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, tiedToItemCode);
        GeneratedNetworkCode._Write_System_002EBoolean_005B_005D(networkWriter, identifiedContents);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, specificChunk);
        GeneratedNetworkCode._Write_System_002EInt32_005B_005D(networkWriter, specificSector);
        GeneratedNetworkCode._Write_System_002EBoolean_005B_005D(networkWriter, canHaveExtraAmmo);
        SendCommandInternal(networkWriter, 0, "CmdSpillMultipleItems");
    }

    /// <summary>
    /// Identifies the inventory item by its int net ID, sent packed.
    /// </summary>
    public void CallCmdDestroyInvItem(int itemNetID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDestroyInvItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdDestroyInvItem(itemNetID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDestroyInvItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint) itemNetID);
        SendCommandInternal(networkWriter, 0, "CmdDestroyInvItem");
    }

    /// <summary>
    /// Identifies the inventory item by a name string instead of an ID.
    /// </summary>
    public void CallCmdDestroyInvItemByName(string invItemName)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDestroyInvItemByName called on server.");
            return;
        }
        if (isServer)
        {
            CmdDestroyInvItemByName(invItemName);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDestroyInvItemByName);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(invItemName);
        SendCommandInternal(networkWriter, 0, "CmdDestroyInvItemByName");
    }

    /// <summary>
    /// Sends the target agent's ID and then a packed amount.
    /// </summary>
    public void CallCmdDepleteMelee(UnityEngine.Networking.NetworkInstanceId agentID, int amount)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdDepleteMelee called on server.");
            return;
        }
        if (isServer)
        {
            CmdDepleteMelee(agentID, amount);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDepleteMelee);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.WritePackedUInt32((uint) amount);
        SendCommandInternal(networkWriter, 0, "CmdDepleteMelee");
    }

    /// <summary>
    /// Asks the server to equip an item by name; sfx is a bool written after the name.
    /// </summary>
    public void CallCmdEquipItem(string itemName, bool sfx)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdEquipItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdEquipItem(itemName, sfx);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdEquipItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(sfx);
        SendCommandInternal(networkWriter, 0, "CmdEquipItem");
    }

    /// <summary>
    /// Like CmdEquipItem, but a string array of contents sits between the name and the sfx flag,
    /// and the reader must take it from that middle position.
    /// </summary>
    public void CallCmdEquipItemWithContent(string itemName, string[] itemContent, bool sfx)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdEquipItemWithContent called on server.");
            return;
        }
        if (isServer)
        {
            CmdEquipItemWithContent(itemName, itemContent, sfx);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdEquipItemWithContent);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        GeneratedNetworkCode._Write_System_002EString_005B_005D(networkWriter, itemContent);
        networkWriter.Write(sfx);
        SendCommandInternal(networkWriter, 0, "CmdEquipItemWithContent");
    }

    /// <summary>
    /// Sends two strings in a row, itemName then spriteName, so only their order tells them apart;
    /// the hoisting object's ID follows.
    /// </summary>
    public void CallCmdEquipTossItem(string itemName, string spriteName, UnityEngine.Networking.NetworkInstanceId hoistingObjectID)
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdEquipTossItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdEquipTossItem(itemName, spriteName, hoistingObjectID);
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdEquipTossItem);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(spriteName);
        networkWriter.Write(hoistingObjectID);
        SendCommandInternal(networkWriter, 0, "CmdEquipTossItem");
    }

    /// <summary>
    /// Takes no arguments, so the remote payload is only the header, the hash and this object's
    /// netId; the host path still calls CmdUnequipArmor directly.
    /// </summary>
    public void CallCmdUnequipArmor()
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdUnequipArmor called on server.");
            return;
        }
        if (isServer)
        {
            CmdUnequipArmor();
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdUnequipArmor);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdUnequipArmor");
    }

    /// <summary>
    /// Same shape as CallCmdUnequipArmor, differing only in the hash and name.
    /// </summary>
    public void CallCmdUnequipArmorHead()
    {
        if (!UnityEngine.Networking.NetworkClient.active)
        {
            UnityEngine.Debug.LogError((object) "Command function CmdUnequipArmorHead called on server.");
            return;
        }
        if (isServer)
        {
            CmdUnequipArmorHead();
            return;
        }
        UnityEngine.Networking.NetworkWriter networkWriter = new UnityEngine.Networking.NetworkWriter();
        networkWriter.Write((short) 0);
        networkWriter.Write((short) 5);
        networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdUnequipArmorHead);
        networkWriter.Write(GetComponent<UnityEngine.Networking.NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdUnequipArmorHead");
    }
}
