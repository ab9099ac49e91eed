/*
 * Turns incoming RPC messages for ObjectMult into calls on its handlers for unlocks, stats,
 * elections, character selection, level and scene flow, mind control and world-chunk streaming.
 * Each method takes the target NetworkBehaviour and a NetworkReader positioned at the message
 * body. It refuses to run when no client is active in this process; otherwise it casts the target
 * to ObjectMult and forwards the values it reads. Arguments are read inline in the call, and C#
 * evaluates them left to right, so read order is the wire order the sender must have written. No
 * state is kept between calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Pathfinding;
using UnityEngine.Networking;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;
using Rewired;
using Unity;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Reads two network ids, first then second, and passes them in that order to
    /// RpcUpdateQuestObjectStreamingSwap; swapping the reads would swap which object the handler
    /// receives first.
    /// </summary>
    protected static void InvokeRpcRpcUpdateQuestObjectStreamingSwap(NetworkBehaviour obj, NetworkReader reader)
    {
        // NetworkClient.active is false when no client runs in this process, as on a dedicated
        // server; a host has an active local client, so the handler still runs there.
        if (!NetworkClient.active)
        {
            // The message is logged and dropped without reading anything from the reader, so the
            // handler is never entered with a partly read payload.
            Debug.LogError((object)"RPC RpcUpdateQuestObjectStreamingSwap called on server.");
        }
        else
            ((ObjectMult)obj).RpcUpdateQuestObjectStreamingSwap(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Both strings are forwarded exactly as read; no null or empty check is made here, so any such
    /// value reaches RpcUnlock unchanged.
    /// </summary>
    protected static void InvokeRpcRpcUnlock(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcUnlock called on server.");
        }
        else
            ((ObjectMult)obj).RpcUnlock(reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Same two-string layout as RpcUnlock: the first string read is the first parameter, the
    /// second string the second.
    /// </summary>
    protected static void InvokeRpcRpcUnlockEarly(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcUnlockEarly called on server.");
        }
        else
            ((ObjectMult)obj).RpcUnlockEarly(reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Also two strings in a fixed order; all five unlock invokers here share this layout, so only
    /// the message being dispatched decides which handler runs.
    /// </summary>
    protected static void InvokeRpcRpcUnlockAll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcUnlockAll called on server.");
        }
        else
            ((ObjectMult)obj).RpcUnlockAll(reader.ReadString(), reader.ReadString());
    }

    protected static void InvokeRpcRpcUnlockAllEarly(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcUnlockAllEarly called on server.");
        }
        else
            ((ObjectMult)obj).RpcUnlockAllEarly(reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Two strings, read and forwarded in order, like the other unlock messages above.
    /// </summary>
    protected static void InvokeRpcRpcUnlockProgressAll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcUnlockProgressAll called on server.");
        }
        else
            ((ObjectMult)obj).RpcUnlockProgressAll(reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// The amount travels as an unsigned 32-bit value and is cast to int in the default unchecked
    /// context, so a negative amount round-trips: -5 sent as its bit pattern arrives as 4294967291
    /// and the cast gives back -5.
    /// </summary>
    protected static void InvokeRpcRpcAddNuggets(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcAddNuggets called on server.");
        }
        else
            ((ObjectMult)obj).RpcAddNuggets((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A string first, then the packed amount; the int cast turns any value above 2147483647 into a
    /// negative number, for example 2147483648 becomes -2147483648.
    /// </summary>
    protected static void InvokeRpcRpcAddSkillPoints(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcAddSkillPoints called on server.");
        }
        else
            ((ObjectMult)obj).RpcAddSkillPoints(reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Uses the same string-then-packed-int layout as RpcAddSkillPoints, so both reads must stay in
    /// this order for the value to land in the right parameter.
    /// </summary>
    protected static void InvokeRpcRpcAddToStatInt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcAddToStatInt called on server.");
        }
        else
            ((ObjectMult)obj).RpcAddToStatInt(reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// A stat name string followed by one boolean; the boolean is read only after the whole string.
    /// </summary>
    protected static void InvokeRpcRpcAddToStatBool(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcAddToStatBool called on server.");
        }
        else
            ((ObjectMult)obj).RpcAddToStatBool(reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// The only argument is a network id; it is passed on as an id, and any lookup of the object it
    /// names happens inside RpcChangeElectionPoints.
    /// </summary>
    protected static void InvokeRpcRpcChangeElectionPoints(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcChangeElectionPoints called on server.");
        }
        else
            ((ObjectMult)obj).RpcChangeElectionPoints(reader.ReadNetworkId());
    }

    /// <summary>
    /// A single packed value cast to int, with the same wraparound above 2147483647 as the other
    /// integer reads in this file.
    /// </summary>
    protected static void InvokeRpcRpcChangeMainElectionScore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcChangeMainElectionScore called on server.");
        }
        else
            ((ObjectMult)obj).RpcChangeMainElectionScore((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// No payload: the reader is not touched after the client check, so any bytes following are
    /// ignored by this invoker.
    /// </summary>
    protected static void InvokeRpcRpcGiveMissionElectionBonus(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcGiveMissionElectionBonus called on server.");
        }
        else
            ((ObjectMult)obj).RpcGiveMissionElectionBonus();
    }

    /// <summary>
    /// Passes one packed int to RpcLevelFeelingEvent; what each value selects is decided by that
    /// handler.
    /// </summary>
    protected static void InvokeRpcRpcLevelFeelingEvent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcLevelFeelingEvent called on server.");
        }
        else
            ((ObjectMult)obj).RpcLevelFeelingEvent((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads one Vector3 as three floats in x, y, z order and hands it to RpcSpawnBombFalling as
    /// its only argument.
    /// </summary>
    protected static void InvokeRpcRpcSpawnBombFalling(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSpawnBombFalling called on server.");
        }
        else
            ((ObjectMult)obj).RpcSpawnBombFalling(reader.ReadVector3());
    }

    protected static void InvokeRpcRpcEndLevelFeeling(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcEndLevelFeeling called on server.");
        }
        else
            ((ObjectMult)obj).RpcEndLevelFeeling();
    }

    /// <summary>
    /// Argument-free like RpcEndLevelFeeling above: only the client check and the cast to
    /// ObjectMult happen before the call.
    /// </summary>
    protected static void InvokeRpcRpcStopClock(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStopClock called on server.");
        }
        else
            ((ObjectMult)obj).RpcStopClock();
    }

    /// <summary>
    /// No arguments are read; the handler receives no data beyond the fact that the message
    /// arrived.
    /// </summary>
    protected static void InvokeRpcRpcWaitForEveryoneToFinishLevelTimeout(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcWaitForEveryoneToFinishLevelTimeout called on server.");
        }
        else
            ((ObjectMult)obj).RpcWaitForEveryoneToFinishLevelTimeout();
    }

    protected static void InvokeRpcRpcFinishLevel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcFinishLevel called on server.");
        }
        else
            ((ObjectMult)obj).RpcFinishLevel();
    }

    /// <summary>
    /// Carries no payload, like RpcFinishLevel just above.
    /// </summary>
    protected static void InvokeRpcRpcFinishLevelAll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcFinishLevelAll called on server.");
        }
        else
            ((ObjectMult)obj).RpcFinishLevelAll();
    }

    /// <summary>
    /// One string followed by three string arrays, read one after another by the same array reader;
    /// their meaning follows the parameter order RpcLoadSavedClient declares.
    /// </summary>
    protected static void InvokeRpcRpcLoadSavedClient(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcLoadSavedClient called on server.");
        }
        else
            ((ObjectMult)obj).RpcLoadSavedClient(reader.ReadString(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// A string then a boolean, read in that order; reversing them would misread the bytes.
    /// </summary>
    protected static void InvokeRpcRpcCharacterSelected(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcCharacterSelected called on server.");
        }
        else
            ((ObjectMult)obj).RpcCharacterSelected(reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// Twenty arguments in a fixed sequence: twelve strings, one boolean, two string arrays, four
    /// packed ints cast to int, and a final string. Because each value is read where it appears in
    /// the call, adding, removing or reordering a parameter requires the sender to change in step;
    /// otherwise every later value is read from the wrong bytes.
    /// </summary>
    protected static void InvokeRpcRpcCharacterSelectedCustom(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcCharacterSelectedCustom called on server.");
        }
        else
            ((ObjectMult)obj).RpcCharacterSelectedCustom(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// A single boolean is the whole payload.
    /// </summary>
    protected static void InvokeRpcRpcCharactersExceed(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcCharactersExceed called on server.");
        }
        else
            ((ObjectMult)obj).RpcCharactersExceed(reader.ReadBoolean());
    }

    /// <summary>
    /// No arguments; showing and hiding the character select are separate messages rather than one
    /// message with a flag.
    /// </summary>
    protected static void InvokeRpcRpcForceShowCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcForceShowCharacterSelect called on server.");
        }
        else
            ((ObjectMult)obj).RpcForceShowCharacterSelect();
    }

    protected static void InvokeRpcRpcForceHideCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcForceHideCharacterSelect called on server.");
        }
        else
            ((ObjectMult)obj).RpcForceHideCharacterSelect();
    }

    /// <summary>
    /// No arguments; the matching cancel message, RpcCancelFinalCheckBeforeSceneChange, also
    /// carries no payload.
    /// </summary>
    protected static void InvokeRpcRpcFinalCheckBeforSceneChange(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcFinalCheckBeforSceneChange called on server.");
        }
        else
            ((ObjectMult)obj).RpcFinalCheckBeforSceneChange();
    }

    protected static void InvokeRpcRpcCancelFinalCheckBeforeSceneChange(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcCancelFinalCheckBeforeSceneChange called on server.");
        }
        else
            ((ObjectMult)obj).RpcCancelFinalCheckBeforeSceneChange();
    }

    /// <summary>
    /// Argument-free, like each scene-flow invoker from here to RpcPlayerReady.
    /// </summary>
    protected static void InvokeRpcRpcLevelTransition(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcLevelTransition called on server.");
        }
        else
            ((ObjectMult)obj).RpcLevelTransition();
    }

    protected static void InvokeRpcRpcPlayerReady(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcPlayerReady called on server.");
        }
        else
            ((ObjectMult)obj).RpcPlayerReady();
    }

    /// <summary>
    /// Nothing is read; only the client check and the cast stand before the call.
    /// </summary>
    protected static void InvokeRpcRpcRealAwake(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcRealAwake called on server.");
        }
        else
            ((ObjectMult)obj).RpcRealAwake();
    }

    protected static void InvokeRpcRpcSwitchCameraAtExit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSwitchCameraAtExit called on server.");
        }
        else
            ((ObjectMult)obj).RpcSwitchCameraAtExit();
    }

    /// <summary>
    /// One boolean, forwarded as read.
    /// </summary>
    protected static void InvokeRpcRpcAllDead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcAllDead called on server.");
        }
        else
            ((ObjectMult)obj).RpcAllDead(reader.ReadBoolean());
    }

    /// <summary>
    /// One boolean, the same layout as RpcAllDead.
    /// </summary>
    protected static void InvokeRpcRpcSuicide(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSuicide called on server.");
        }
        else
            ((ObjectMult)obj).RpcSuicide(reader.ReadBoolean());
    }

    /// <summary>
    /// A count read as a packed unsigned value and cast to int before it reaches RpcGiveContinues.
    /// </summary>
    protected static void InvokeRpcRpcGiveContinues(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcGiveContinues called on server.");
        }
        else
            ((ObjectMult)obj).RpcGiveContinues((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcFadeOut(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcFadeOut called on server.");
        }
        else
            ((ObjectMult)obj).RpcFadeOut();
    }

    /// <summary>
    /// No payload is read for this message.
    /// </summary>
    protected static void InvokeRpcRpcNextLevel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcNextLevel called on server.");
        }
        else
            ((ObjectMult)obj).RpcNextLevel();
    }

    protected static void InvokeRpcRpcContinueGame(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcContinueGame called on server.");
        }
        else
            ((ObjectMult)obj).RpcContinueGame();
    }

    protected static void InvokeRpcRpcFloorComplete(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcFloorComplete called on server.");
        }
        else
            ((ObjectMult)obj).RpcFloorComplete();
    }

    /// <summary>
    /// One packed int, cast to int, is the only argument passed to RpcRestartGame.
    /// </summary>
    protected static void InvokeRpcRpcRestartGame(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcRestartGame called on server.");
        }
        else
            ((ObjectMult)obj).RpcRestartGame((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcQuitToMainMenu(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcQuitToMainMenu called on server.");
        }
        else
            ((ObjectMult)obj).RpcQuitToMainMenu();
    }

    /// <summary>
    /// No arguments; unlike RpcQuitToMainMenu it targets this ObjectMult instance in its name, but
    /// the invoker does the same work for both.
    /// </summary>
    protected static void InvokeRpcRpcQuitToMainMenuThisAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcQuitToMainMenuThisAgent called on server.");
        }
        else
            ((ObjectMult)obj).RpcQuitToMainMenuThisAgent();
    }

    /// <summary>
    /// A single string, forwarded without checks.
    /// </summary>
    protected static void InvokeRpcRpcBodyguardedDialogue(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcBodyguardedDialogue called on server.");
        }
        else
            ((ObjectMult)obj).RpcBodyguardedDialogue(reader.ReadString());
    }

    /// <summary>
    /// A network id is read and passed on unresolved.
    /// </summary>
    protected static void InvokeRpcRpcSetMindControlOpponent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSetMindControlOpponent called on server.");
        }
        else
            ((ObjectMult)obj).RpcSetMindControlOpponent(reader.ReadNetworkId());
    }

    /// <summary>
    /// Clearing the opponent is its own argument-free message, so the cleared case never has to be
    /// encoded as an id.
    /// </summary>
    protected static void InvokeRpcRpcSetMindControlOpponentNull(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSetMindControlOpponentNull called on server.");
        }
        else
            ((ObjectMult)obj).RpcSetMindControlOpponentNull();
    }

    /// <summary>
    /// Three packed ints, then eight arrays in this order: int, int, bool, wallMaterialType, float,
    /// float, bool, int. The first seven values match RpcStreamingLoadChunkWorldDataWall's layout,
    /// and the last four arrays extend it.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataWallObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataWallObject called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataWallObject((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArraywallMaterialType_None(reader), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// Three packed ints followed by int, int, bool and wallMaterialType arrays, the shared prefix
    /// of the wall-object message above.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataWall(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataWall called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataWall((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArraywallMaterialType_None(reader));
    }

    /// <summary>
    /// Same shape as the wall message, but the last array is read with the floorMaterialType reader
    /// instead of the wall one.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataFloor(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataFloor called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataFloor((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayfloorMaterialType_None(reader));
    }

    /// <summary>
    /// Three packed ints then float, float, bool and int arrays; here the first two arrays are
    /// floats rather than ints.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataObject called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataObject((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// Three packed ints and int, int, bool arrays, the same layout
    /// RpcStreamingLoadChunkWorldDataLight uses below.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataAgent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataAgent called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataAgent((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader));
    }

    /// <summary>
    /// Three packed ints, two float arrays and a string array, the only chunk message here with
    /// string data.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataItem called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataItem((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArraySingle_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataLight(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataLight called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataLight((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader));
    }

    /// <summary>
    /// Only the three packed ints and no arrays, the smallest of the chunk messages.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadChunkWorldDataUnmodified(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadChunkWorldDataUnmodified called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadChunkWorldDataUnmodified((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One packed int followed by a Vector2, which is read as two floats.
    /// </summary>
    protected static void InvokeRpcRpcStreamingLoadedChunk(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingLoadedChunk called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingLoadedChunk((int)reader.ReadPackedUInt32(), reader.ReadVector2());
    }

    /// <summary>
    /// The same int-then-Vector2 layout as RpcStreamingLoadedChunk.
    /// </summary>
    protected static void InvokeRpcRpcStreamingDestroyedChunk(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcStreamingDestroyedChunk called on server.");
        }
        else
            ((ObjectMult)obj).RpcStreamingDestroyedChunk((int)reader.ReadPackedUInt32(), reader.ReadVector2());
    }

    /// <summary>
    /// Two packed ints, then a boolean, forwarded in read order.
    /// </summary>
    protected static void InvokeRpcRpcModifyStreamingObjectRealBool(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcModifyStreamingObjectRealBool called on server.");
        }
        else
            ((ObjectMult)obj).RpcModifyStreamingObjectRealBool((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// A boolean first and then a string, the reverse of RpcCharacterSelected's order, so these
    /// reads must not be swapped.
    /// </summary>
    protected static void InvokeRpcRpcCantPressGameplayButtons(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcCantPressGameplayButtons called on server.");
        }
        else
            ((ObjectMult)obj).RpcCantPressGameplayButtons(reader.ReadBoolean(), reader.ReadString());
    }

    /// <summary>
    /// One packed int is the only value RpcClearPlayerData receives.
    /// </summary>
    protected static void InvokeRpcRpcClearPlayerData(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcClearPlayerData called on server.");
        }
        else
            ((ObjectMult)obj).RpcClearPlayerData((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The key arrives as a packed unsigned value and the byte cast keeps only its low 8 bits, so
    /// 300 arrives as 44, and any value of 256 or more maps onto a smaller key.
    /// </summary>
    protected static void InvokeRpcRpcSetBool(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSetBool called on server.");
        }
        else
            ((ObjectMult)obj).RpcSetBool((byte)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// Same byte-key truncation as RpcSetBool, followed by a string value.
    /// </summary>
    protected static void InvokeRpcRpcSetString(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcSetString called on server.");
        }
        else
            ((ObjectMult)obj).RpcSetString((byte)reader.ReadPackedUInt32(), reader.ReadString());
    }

    /// <summary>
    /// A single string is read and passed to RpcDisconnectNotify.
    /// </summary>
    protected static void InvokeRpcRpcDisconnectNotify(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"RPC RpcDisconnectNotify called on server.");
        }
        else
            ((ObjectMult)obj).RpcDisconnectNotify(reader.ReadString());
    }
}
