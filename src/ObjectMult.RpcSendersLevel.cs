/*
 * Builds and sends server-side RPC messages from the ObjectMult object for level flow, character
 * selection, game end, opponent control and chunk streaming. Each method first checks
 * NetworkServer.active. On a client it logs an error and returns without sending anything.
 * Otherwise it fills a new NetworkWriter with two fixed shorts, its own packed kRpc constant, this
 * object's netId and then its arguments in parameter order. It passes that buffer to
 * SendRPCInternal with channel 0 and the RPC's name. Every writer is local, so the methods share
 * no state and may be called in any order; only the byte layout of each message links it to its
 * reader.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield {
    /// <summary>
    /// Sends a signed score change. The int is cast to uint for packed writing, so -3 goes out as
    /// 4294967293, and only a cast back to int after reading gives -3 again.
    /// </summary>
    public void CallRpcChangeMainElectionScore(int numPoints) {
        // The guard runs before any writer is made, so a call on a client costs only the log line
        // and puts nothing on the network.
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcChangeMainElectionScore called on client.");
            return;
        }
        // Each call makes its own writer, so no buffer is shared or reused between RPCs and one
        // call cannot spill bytes into another's payload.
        NetworkWriter networkWriter = new NetworkWriter();
        // These two shorts form a fixed header that every sender in this class writes first, in
        // this order; changing them in one method alone would set that message apart from all the
        // others.
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        // The kRpc constant selects which RPC the receiver runs. It is cast to uint and written
        // packed, so it has to equal the constant the receiving side looks up.
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcChangeMainElectionScore);
        // netId names the object the RPC is meant for. GetComponent returns null when the
        // GameObject has no NetworkIdentity, and reading netId then throws a
        // NullReferenceException before anything is sent.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Packed writing keeps small values short: 0 to 240 take one byte. Negative input becomes
        // a large uint and takes the longest form.
        networkWriter.WritePackedUInt32((uint)numPoints);
        // The finished buffer goes to SendRPCInternal with channel 0 and the same name text that
        // the guard's error log uses.
        this.SendRPCInternal(networkWriter, 0, "RpcChangeMainElectionScore");
    }

    /// <summary>
    /// This call takes no arguments. The payload ends right after netId, so the hash constant and
    /// the target object are all the receiver gets.
    /// </summary>
    public void CallRpcGiveMissionElectionBonus() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcGiveMissionElectionBonus called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcGiveMissionElectionBonus);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcGiveMissionElectionBonus");
    }

    /// <summary>
    /// eventNum is cast to uint and packed, like numPoints above. The receiver gets the bit pattern
    /// back and must cast it to int to recover a negative number.
    /// </summary>
    public void CallRpcLevelFeelingEvent(int eventNum) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcLevelFeelingEvent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcLevelFeelingEvent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)eventNum);
        this.SendRPCInternal(networkWriter, 0, "RpcLevelFeelingEvent");
    }

    /// <summary>
    /// After netId, bombPos is written as its three float components with no packing, so this
    /// payload has the same size for every position.
    /// </summary>
    public void CallRpcSpawnBombFalling(Vector3 bombPos) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcSpawnBombFalling called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcSpawnBombFalling);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(bombPos);
        this.SendRPCInternal(networkWriter, 0, "RpcSpawnBombFalling");
    }

    /// <summary>
    /// The end-of-level, clock and finish senders from here on share the argument-free layout. They
    /// differ only in their hash constant and name string.
    /// </summary>
    public void CallRpcEndLevelFeeling() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcEndLevelFeeling called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcEndLevelFeeling);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcEndLevelFeeling");
    }

    public void CallRpcStopClock() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStopClock called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStopClock);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcStopClock");
    }

    /// <summary>
    /// The payload carries no timeout length, only the header, hash constant and netId.
    /// </summary>
    public void CallRpcWaitForEveryoneToFinishLevelTimeout() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcWaitForEveryoneToFinishLevelTimeout called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcWaitForEveryoneToFinishLevelTimeout);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcWaitForEveryoneToFinishLevelTimeout");
    }

    /// <summary>
    /// CallRpcFinishLevel and CallRpcFinishLevelAll below send identical bytes except for their
    /// hash constant, so that constant alone decides which of the two runs.
    /// </summary>
    public void CallRpcFinishLevel() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcFinishLevel called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcFinishLevel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcFinishLevel");
    }

    public void CallRpcFinishLevelAll() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcFinishLevelAll called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcFinishLevelAll);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcFinishLevelAll");
    }

    /// <summary>
    /// Sends a saved character as a name and three string arrays. All three arrays go through the
    /// same array writer one after another, so the receiver can tell them apart only by their fixed
    /// order: traits, status effects, then inventory items.
    /// </summary>
    public void CallRpcLoadSavedClient(string characterName, string[] traitArray, string[] statusEffectArray, string[] invItemArray) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcLoadSavedClient called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcLoadSavedClient);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(characterName);
        // Each _WriteArrayString_None call writes one whole array. Because all three share a type,
        // swapping two of these lines would swap, for example, traits with items at the receiver
        // without any error.
        Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, traitArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, statusEffectArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, invItemArray);
        this.SendRPCInternal(networkWriter, 0, "RpcLoadSavedClient");
    }

    /// <summary>
    /// The name is followed by finishedBigQuest, which is written as a single byte.
    /// </summary>
    public void CallRpcCharacterSelected(string characterName, bool finishedBigQuest) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcCharacterSelected called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcCharacterSelected);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(characterName);
        networkWriter.Write(finishedBigQuest);
        this.SendRPCInternal(networkWriter, 0, "RpcCharacterSelected");
    }

    /// <summary>
    /// Sends a full custom character in one message: twelve strings, one bool, two string arrays,
    /// four packed ints and a last string, all in parameter order.
    /// </summary>
    public void CallRpcCharacterSelectedCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, string[] statusEffectArray, int strength, int endurance, int accuracy, int speed, string bigQuest) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcCharacterSelectedCustom called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcCharacterSelectedCustom);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // All twelve strings have the same type, so a reader that takes any two in the wrong order
        // would put hair color into skin color, for example, without failing. This write order is
        // the layout the reader has to match.
        networkWriter.Write(characterName);
        networkWriter.Write(realName);
        networkWriter.Write(bodyType);
        networkWriter.Write(bodyColorName);
        networkWriter.Write(myHairType);
        networkWriter.Write(hairColorName);
        networkWriter.Write(facialHair);
        networkWriter.Write(skinColorName);
        networkWriter.Write(legsColorName);
        networkWriter.Write(eyesType);
        networkWriter.Write(eyesColorName);
        networkWriter.Write(startingHeadPiece);
        // exceededPoints sits between the last appearance string and the trait array, and it is
        // written as one byte.
        networkWriter.Write(exceededPoints);
        Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, traitArray);
        Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, statusEffectArray);
        // The stats are packed like other ints, so a strength of 3 takes one byte. A negative stat
        // becomes a large uint that only a cast back to int restores.
        networkWriter.WritePackedUInt32((uint)strength);
        networkWriter.WritePackedUInt32((uint)endurance);
        networkWriter.WritePackedUInt32((uint)accuracy);
        networkWriter.WritePackedUInt32((uint)speed);
        // bigQuest comes after the four stats and closes the payload, while characterName opens
        // it.
        networkWriter.Write(bigQuest);
        this.SendRPCInternal(networkWriter, 0, "RpcCharacterSelectedCustom");
    }

    /// <summary>
    /// Only the single exceeds flag follows the header, written as one byte.
    /// </summary>
    public void CallRpcCharactersExceed(bool exceeds) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcCharactersExceed called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcCharactersExceed);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(exceeds);
        this.SendRPCInternal(networkWriter, 0, "RpcCharactersExceed");
    }

    /// <summary>
    /// Show and hide are separate argument-free RPCs rather than one RPC with a flag, so each call
    /// picks its effect by hash constant alone.
    /// </summary>
    public void CallRpcForceShowCharacterSelect() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcForceShowCharacterSelect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcForceShowCharacterSelect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcForceShowCharacterSelect");
    }

    public void CallRpcForceHideCharacterSelect() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcForceHideCharacterSelect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcForceHideCharacterSelect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcForceHideCharacterSelect");
    }

    /// <summary>
    /// This call pairs with CallRpcCancelFinalCheckBeforeSceneChange below. Both send only the
    /// header, the hash constant and netId, and their names differ in spelling.
    /// </summary>
    public void CallRpcFinalCheckBeforSceneChange() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcFinalCheckBeforSceneChange called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcFinalCheckBeforSceneChange);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcFinalCheckBeforSceneChange");
    }

    public void CallRpcCancelFinalCheckBeforeSceneChange() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcCancelFinalCheckBeforeSceneChange called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcCancelFinalCheckBeforeSceneChange);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcCancelFinalCheckBeforeSceneChange");
    }

    /// <summary>
    /// Like the other flow RPCs, it is dropped with only a log entry when called on a client.
    /// </summary>
    public void CallRpcLevelTransition() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcLevelTransition called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcLevelTransition);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcLevelTransition");
    }

    /// <summary>
    /// The payload has no player id, only this ObjectMult's netId, so the message itself does not
    /// say which player became ready.
    /// </summary>
    public void CallRpcPlayerReady() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcPlayerReady called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcPlayerReady);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcPlayerReady");
    }

    public void CallRpcRealAwake() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcRealAwake called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcRealAwake);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcRealAwake");
    }

    /// <summary>
    /// This is an argument-free message, so the receiver must already know the exit and camera
    /// involved.
    /// </summary>
    public void CallRpcSwitchCameraAtExit() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcSwitchCameraAtExit called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcSwitchCameraAtExit);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcSwitchCameraAtExit");
    }

    /// <summary>
    /// suicided is sent as one byte and is the only data after the header.
    /// </summary>
    public void CallRpcAllDead(bool suicided) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcAllDead called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcAllDead);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(suicided);
        this.SendRPCInternal(networkWriter, 0, "RpcAllDead");
    }

    /// <summary>
    /// demoOver is the only argument and is written as a single byte after netId.
    /// </summary>
    public void CallRpcSuicide(bool demoOver) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcSuicide called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcSuicide);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(demoOver);
        this.SendRPCInternal(networkWriter, 0, "RpcSuicide");
    }

    /// <summary>
    /// setContinues is cast to uint and packed, so a count of 2 takes one byte, while a negative
    /// count is sent in the longest form.
    /// </summary>
    public void CallRpcGiveContinues(int setContinues) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcGiveContinues called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcGiveContinues);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)setContinues);
        this.SendRPCInternal(networkWriter, 0, "RpcGiveContinues");
    }

    /// <summary>
    /// Fade-out, next-level, continue and floor-complete each send the bare header, hash constant
    /// and netId, with no level or timing data.
    /// </summary>
    public void CallRpcFadeOut() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcFadeOut called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcFadeOut);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcFadeOut");
    }

    public void CallRpcNextLevel() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcNextLevel called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcNextLevel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcNextLevel");
    }

    public void CallRpcContinueGame() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcContinueGame called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcContinueGame);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcContinueGame");
    }

    public void CallRpcFloorComplete() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcFloorComplete called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcFloorComplete);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcFloorComplete");
    }

    /// <summary>
    /// myLevel travels packed right after netId and nothing follows it. Level 12 takes one byte.
    /// </summary>
    public void CallRpcRestartGame(int myLevel) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcRestartGame called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcRestartGame);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)myLevel);
        this.SendRPCInternal(networkWriter, 0, "RpcRestartGame");
    }

    public void CallRpcQuitToMainMenu() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcQuitToMainMenu called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcQuitToMainMenu);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcQuitToMainMenu");
    }

    /// <summary>
    /// Sends the same argument-free layout as CallRpcQuitToMainMenu, so only the hash constant
    /// tells the two apart.
    /// </summary>
    public void CallRpcQuitToMainMenuThisAgent() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcQuitToMainMenuThisAgent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcQuitToMainMenuThisAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcQuitToMainMenuThisAgent");
    }

    /// <summary>
    /// bodyguardedNeed is the only argument, written as one string after netId.
    /// </summary>
    public void CallRpcBodyguardedDialogue(string bodyguardedNeed) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcBodyguardedDialogue called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcBodyguardedDialogue);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(bodyguardedNeed);
        this.SendRPCInternal(networkWriter, 0, "RpcBodyguardedDialogue");
    }

    /// <summary>
    /// agentID is a NetworkInstanceId, the same kind of value as this object's netId just before
    /// it. The payload therefore holds two ids in a row: the target object first, then the
    /// opponent.
    /// </summary>
    public void CallRpcSetMindControlOpponent(NetworkInstanceId agentID) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcSetMindControlOpponent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcSetMindControlOpponent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        this.SendRPCInternal(networkWriter, 0, "RpcSetMindControlOpponent");
    }
    /// <summary>
    /// Clearing the opponent has its own RPC with no id in the payload, instead of a value sent
    /// through the call above.
    /// </summary>
    public void CallRpcSetMindControlOpponentNull() {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcSetMindControlOpponentNull called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcSetMindControlOpponentNull);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendRPCInternal(networkWriter, 0, "RpcSetMindControlOpponentNull");
    }

    /// <summary>
    /// Sends one chunk's walls and objects together. Chunk position and ID come first as packed
    /// ints. Then come four wall arrays (integer x, integer y, destroyed flag, material) and four
    /// object arrays (float x, float y, destroyed flag, damage total).
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataWallObject(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, wallMaterialType[] wallTypeArray, float[] xArray2, float[] yArray2, bool[] destroyedArray2, int[] damageTotalArray2) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataWallObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStreamingLoadChunkWorldDataWallObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Chunk coordinates are packed like other ints, so a negative chunk position becomes a
        // large uint and takes the longest encoding. chunkID follows the two coordinates.
        networkWriter.WritePackedUInt32((uint)chunkPosX);
        networkWriter.WritePackedUInt32((uint)chunkPosY);
        networkWriter.WritePackedUInt32((uint)chunkID);
        // Each array is written on its own, so nothing here makes xArray, yArray, destroyedArray
        // and wallTypeArray the same length. Keeping them parallel is up to the caller, and a
        // reader can match entries only by position.
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, xArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, destroyedArray);
        Unity.GeneratedNetworkCode._WriteArraywallMaterialType_None(networkWriter, wallTypeArray);
        // The object group switches to float coordinates written with the Single writer, so
        // swapping these lines with the int ones above would change the byte layout as well as the
        // meaning.
        Unity.GeneratedNetworkCode._WriteArraySingle_None(networkWriter, xArray2);
        Unity.GeneratedNetworkCode._WriteArraySingle_None(networkWriter, yArray2);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, destroyedArray2);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, damageTotalArray2);
        this.SendRPCInternal(networkWriter, 0, "RpcStreamingLoadChunkWorldDataWallObject");
    }

    /// <summary>
    /// This is the wall-only form of the message above: the same header, the same chunk fields and
    /// the same first four arrays, without the object group.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataWall(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, wallMaterialType[] wallTypeArray) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataWall called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStreamingLoadChunkWorldDataWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)chunkPosX);
        networkWriter.WritePackedUInt32((uint)chunkPosY);
        networkWriter.WritePackedUInt32((uint)chunkID);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, xArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, destroyedArray);
        Unity.GeneratedNetworkCode._WriteArraywallMaterialType_None(networkWriter, wallTypeArray);
        this.SendRPCInternal(networkWriter, 0, "RpcStreamingLoadChunkWorldDataWall");
    }

    /// <summary>
    /// The floor layout mirrors the wall one, but it ends with floorMaterialType values written
    /// through their own array writer.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataFloor(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, floorMaterialType[] floorTypeArray) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataFloor called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStreamingLoadChunkWorldDataFloor);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)chunkPosX);
        networkWriter.WritePackedUInt32((uint)chunkPosY);
        networkWriter.WritePackedUInt32((uint)chunkID);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, xArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, destroyedArray);
        Unity.GeneratedNetworkCode._WriteArrayfloorMaterialType_None(networkWriter, floorTypeArray);
        this.SendRPCInternal(networkWriter, 0, "RpcStreamingLoadChunkWorldDataFloor");
    }

    /// <summary>
    /// This object-only form sends float positions, destroyed flags and damage totals, matching the
    /// second group of the combined wall-and-object message.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataObject(int chunkPosX, int chunkPosY, int chunkID, float[] xArray, float[] yArray, bool[] destroyedArray, int[] damageTotalArray) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStreamingLoadChunkWorldDataObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)chunkPosX);
        networkWriter.WritePackedUInt32((uint)chunkPosY);
        networkWriter.WritePackedUInt32((uint)chunkID);
        Unity.GeneratedNetworkCode._WriteArraySingle_None(networkWriter, xArray);
        Unity.GeneratedNetworkCode._WriteArraySingle_None(networkWriter, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, destroyedArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, damageTotalArray);
        this.SendRPCInternal(networkWriter, 0, "RpcStreamingLoadChunkWorldDataObject");
    }

    /// <summary>
    /// Agent chunk data holds integer positions and a dead flag for each entry. As in the other
    /// streaming calls, the three arrays are written independently and are told apart only by their
    /// order.
    /// </summary>
    public void CallRpcStreamingLoadChunkWorldDataAgent(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] deadArray) {
        if (!NetworkServer.active) {
            Debug.LogError("RPC Function RpcStreamingLoadChunkWorldDataAgent called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kRpcRpcStreamingLoadChunkWorldDataAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)chunkPosX);
        networkWriter.WritePackedUInt32((uint)chunkPosY);
        networkWriter.WritePackedUInt32((uint)chunkID);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, xArray);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, yArray);
        Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, deadArray);
        this.SendRPCInternal(networkWriter, 0, "RpcStreamingLoadChunkWorldDataAgent");
    }
}
