/*
 * Sends level, character-selection, quest and session commands from this player object to the
 * server, and every sender uses the same three-way branch. When no network client is active, the
 * call only logs an error and runs nothing. When this object is on the server, the matching Cmd
 * method runs directly in-process with the same arguments and nothing is serialized; this includes
 * a host that is also a client. Otherwise a new NetworkWriter gets a fixed header: a zero short,
 * the short 5, the packed kCmd identifier and this object's netId. The arguments follow in
 * parameter order, and the writer goes to SendCommandInternal on channel 0. No state is kept
 * between calls, and each remote send builds its own writer.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;
using UnityEngine.Analytics;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// The payload ends right after the netId because there are no arguments, so the server can act
    /// only on state it already holds for this object.
    /// </summary>
    public void CallCmdRetrieveLoadLevelStuff5()
    {
        // The client-active test comes before isServer, so a server object with no active client
        // logs and skips the command instead of running it locally. Swapping the two tests would
        // let that case run the command body directly.
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdRetrieveLoadLevelStuff5 called on server.");
        }
        else if (isServer)
        {
            // On this path the command body runs synchronously, before this method returns. On a
            // remote client it runs only after the message reaches the server, so callers must not
            // assume the command's effects exist locally once the call returns.
            CmdRetrieveLoadLevelStuff5();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            // Header fields are read back by position, so these two shorts must keep this width
            // and order. Every sender in this class writes the same pair.
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            // Packing makes small identifier values take fewer bytes. The kCmd constant is the
            // only part of the header that differs between senders, so a copied sender that keeps
            // the wrong constant sends the wrong command.
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdRetrieveLoadLevelStuff5);
            // The NetworkIdentity is looked up on every call rather than cached. Its netId tells
            // the receiver which networked object the command is meant for.
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            // The writer is used once and then dropped. Each new call allocates a fresh one, so
            // two sends never share buffer state.
            this.SendCommandInternal(networkWriter, 0, "CmdRetrieveLoadLevelStuff5");
        }
    }

    /// <summary>
    /// This is a header-only message. Which quest gets accepted cannot come from this call, so it
    /// must already be known on the server side for this object.
    /// </summary>
    public void CallCmdAcceptQuest()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAcceptQuest called on server.");
        }
        else if (isServer)
        {
            // A host accepts the quest immediately within this call, with no serialization step in
            // between.
            CmdAcceptQuest();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdAcceptQuest);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdAcceptQuest");
        }
    }

    /// <summary>
    /// The wire shape is identical to CallCmdAcceptQuest. Only the kCmd identifier and the name
    /// string differ, so those two values alone keep accepting and completing apart.
    /// </summary>
    public void CallCmdCompleteQuest()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCompleteQuest called on server.");
        }
        else if (isServer)
        {
            CmdCompleteQuest();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCompleteQuest);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdCompleteQuest");
        }
    }

    /// <summary>
    /// The single string argument is written after the netId. On the host path the same string
    /// reference is handed straight to the command.
    /// </summary>
    public void CallCmdAddBigQuestPoints(string pointsType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdAddBigQuestPoints called on server.");
        }
        else if (isServer)
        {
            CmdAddBigQuestPoints(pointsType);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdAddBigQuestPoints);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            // The string is the whole payload. The reader must read exactly one string after the
            // netId for the message to line up.
            networkWriter.Write(pointsType);
            this.SendCommandInternal(networkWriter, 0, "CmdAddBigQuestPoints");
        }
    }

    /// <summary>
    /// This is a header-only message. A remote client gets nothing back from this method, which
    /// returns as soon as SendCommandInternal does.
    /// </summary>
    public void CallCmdFinishLevel()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdFinishLevel called on server.");
        }
        else if (isServer)
        {
            CmdFinishLevel();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdFinishLevel);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdFinishLevel");
        }
    }

    /// <summary>
    /// The message shape is the same as CallCmdFinishLevel and only the identifier differs. Which
    /// of the two senders a caller picks is the sole thing that decides which server command runs.
    /// </summary>
    public void CallCmdFinishLevelRealMult()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdFinishLevelRealMult called on server.");
        }
        else if (isServer)
        {
            CmdFinishLevelRealMult();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdFinishLevelRealMult);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdFinishLevelRealMult");
        }
    }

    /// <summary>
    /// Sends a saved character as a name, three string arrays and a flag. On the host path the
    /// command receives the caller's own array instances, so any change it makes to them is visible
    /// to the caller. A remote server instead works on arrays rebuilt from the message bytes.
    /// </summary>
    public void CallCmdLoadSavedClient(string characterName, string[] traitArray, string[] statusEffectArray, string[] invItemArray, bool superSpecial)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdLoadSavedClient called on server.");
        }
        else if (isServer)
        {
            CmdLoadSavedClient(characterName, traitArray, statusEffectArray, invItemArray, superSpecial);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdLoadSavedClient);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(characterName);
            // Each array goes through its own generated writer even though all three are string[].
            // The reader must use the matching readers in this same order: traits, then status
            // effects, then inventory items.
            Unity.GeneratedNetworkCode.WriteSavedTraitArray(networkWriter, traitArray);
            Unity.GeneratedNetworkCode.WriteSavedStatusEffectArray(networkWriter, statusEffectArray);
            Unity.GeneratedNetworkCode.WriteSavedInvItemArray(networkWriter, invItemArray);
            // The bool is written after all three arrays. Its position in the message therefore
            // shifts with the encoded size of those arrays, and it can only be read once they have
            // been consumed.
            networkWriter.Write(superSpecial);
            this.SendCommandInternal(networkWriter, 0, "CmdLoadSavedClient");
        }
    }

    /// <summary>
    /// Two fields follow the netId: characterName first, then finishedBigQuest.
    /// </summary>
    public void CallCmdCharacterSelected(string characterName, bool finishedBigQuest)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCharacterSelected called on server.");
        }
        else if (isServer)
        {
            // A host passes both values through unchanged; nothing is encoded or checked here.
            CmdCharacterSelected(characterName, finishedBigQuest);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCharacterSelected);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(characterName);
            networkWriter.Write(finishedBigQuest);
            this.SendCommandInternal(networkWriter, 0, "CmdCharacterSelected");
        }
    }

    /// <summary>
    /// This is the largest payload in the class: twelve strings, a bool, two string arrays, four
    /// ints and a final string, all written strictly in parameter order with no field tags.
    /// </summary>
    public void CallCmdCharacterSelectedCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, string[] statusEffectArray, int strength, int endurance, int accuracy, int speed, string bigQuest)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCharacterSelectedCustom called on server.");
        }
        else if (isServer)
        {
            // The host path passes all twenty arguments positionally. Reordering the parameters
            // means this call, the writes below and the receiving command all have to change
            // together.
            CmdCharacterSelectedCustom(characterName, realName, bodyType, bodyColorName, myHairType, hairColorName, facialHair, skinColorName, legsColorName, eyesType, eyesColorName, startingHeadPiece, exceededPoints, traitArray, statusEffectArray, strength, endurance, accuracy, speed, bigQuest);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCharacterSelectedCustom);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            // The twelve appearance and identity strings go out back to back. Inserting, removing
            // or reordering one shifts every later field for the reader, including the arrays and
            // stats.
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
            // exceededPoints sits between the strings and the arrays. Moving it would make the
            // reader take string bytes as a bool.
            networkWriter.Write(exceededPoints);
            // These are the Custom array writers, separate from the Saved writers in
            // CallCmdLoadSavedClient and the InitialCustom writer further down. Each pairing of
            // writer and reader has to match.
            Unity.GeneratedNetworkCode.WriteCustomTraitArray(networkWriter, traitArray);
            Unity.GeneratedNetworkCode.WriteCustomStatusEffectArray(networkWriter, statusEffectArray);
            // Each stat is cast from int to uint before packing, which is an unchecked
            // reinterpretation. For example, a strength of 5 is written as 5, while -1 becomes
            // 4294967295, takes the largest packed size, and only comes back as -1 if the reader
            // casts back to int.
            networkWriter.WritePackedUInt32((uint) strength);
            networkWriter.WritePackedUInt32((uint) endurance);
            networkWriter.WritePackedUInt32((uint) accuracy);
            networkWriter.WritePackedUInt32((uint) speed);
            // bigQuest is the last field, after the four packed stats.
            networkWriter.Write(bigQuest);
            this.SendCommandInternal(networkWriter, 0, "CmdCharacterSelectedCustom");
        }
    }

    /// <summary>
    /// The wire shape is identical to CallCmdCharacterSelected, with the name followed by the flag.
    /// The kCmd constant is the only thing that decides which of the two server commands runs.
    /// </summary>
    public void CallCmdCharacterSelectedInitial(string characterName, bool finishedBigQuest)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCharacterSelectedInitial called on server.");
        }
        else if (isServer)
        {
            CmdCharacterSelectedInitial(characterName, finishedBigQuest);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCharacterSelectedInitial);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(characterName);
            networkWriter.Write(finishedBigQuest);
            this.SendCommandInternal(networkWriter, 0, "CmdCharacterSelectedInitial");
        }
    }

    /// <summary>
    /// Mirrors CallCmdCharacterSelectedCustom but has no status-effect array. After exceededPoints
    /// comes a single trait array, then the four stats and bigQuest.
    /// </summary>
    public void CallCmdCharacterSelectedInitialCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, int strength, int endurance, int accuracy, int speed, string bigQuest)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCharacterSelectedInitialCustom called on server.");
        }
        else if (isServer)
        {
            // A host forwards nineteen arguments positionally. This count is one fewer than the
            // custom sender's because the status-effect array is missing.
            CmdCharacterSelectedInitialCustom(characterName, realName, bodyType, bodyColorName, myHairType, hairColorName, facialHair, skinColorName, legsColorName, eyesType, eyesColorName, startingHeadPiece, exceededPoints, traitArray, strength, endurance, accuracy, speed, bigQuest);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCharacterSelectedInitialCustom);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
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
            networkWriter.Write(exceededPoints);
            // This sender has its own InitialCustom array writer. No status-effect array follows
            // it, so the stats begin right after the trait array, one field earlier than in the
            // custom sender.
            Unity.GeneratedNetworkCode.WriteInitialCustomTraitArray(networkWriter, traitArray);
            // The stats use the same int-to-uint packing as the custom sender. A negative stat
            // wraps to a large unsigned value on the wire and costs the maximum packed size.
            networkWriter.WritePackedUInt32((uint) strength);
            networkWriter.WritePackedUInt32((uint) endurance);
            networkWriter.WritePackedUInt32((uint) accuracy);
            networkWriter.WritePackedUInt32((uint) speed);
            networkWriter.Write(bigQuest);
            this.SendCommandInternal(networkWriter, 0, "CmdCharacterSelectedInitialCustom");
        }
    }

    /// <summary>
    /// floorName is the only payload and is written directly after the netId.
    /// </summary>
    public void CallCmdForceShowCharacterSelect(string floorName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdForceShowCharacterSelect called on server.");
        }
        else if (isServer)
        {
            // A host shows the selection through the command body in this same call, with
            // floorName passed as given.
            CmdForceShowCharacterSelect(floorName);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdForceShowCharacterSelect);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(floorName);
            this.SendCommandInternal(networkWriter, 0, "CmdForceShowCharacterSelect");
        }
    }

    /// <summary>
    /// This is a header-only message. Nothing in these senders links it to
    /// CallCmdForceShowCharacterSelect, tracks whether selection is showing, or enforces
    /// show-before-hide.
    /// </summary>
    public void CallCmdForceHideCharacterSelect()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdForceHideCharacterSelect called on server.");
        }
        else if (isServer)
        {
            CmdForceHideCharacterSelect();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdForceHideCharacterSelect);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdForceHideCharacterSelect");
        }
    }

    /// <summary>
    /// This is a header-only message and the method returns void. No result of the check comes back
    /// to the caller from here, either on a host or on a remote client.
    /// </summary>
    public void CallCmdCheckIfOnHomeBaseCharacterSelect()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCheckIfOnHomeBaseCharacterSelect called on server.");
        }
        else if (isServer)
        {
            CmdCheckIfOnHomeBaseCharacterSelect();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCheckIfOnHomeBaseCharacterSelect);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdCheckIfOnHomeBaseCharacterSelect");
        }
    }

    /// <summary>
    /// The name is used exactly as spelled. The kCmd constant, the string given to
    /// SendCommandInternal and the Cmd method all share this spelling, so renaming one means
    /// renaming all three.
    /// </summary>
    public void CallCmdFinalCheckBeforSceneChange()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdFinalCheckBeforSceneChange called on server.");
        }
        else if (isServer)
        {
            CmdFinalCheckBeforSceneChange();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdFinalCheckBeforSceneChange);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdFinalCheckBeforSceneChange");
        }
    }

    /// <summary>
    /// Health is sent as a float and the ghost flag as a bool, in that order after the netId.
    /// </summary>
    public void CallCmdPlayerReady(float myHealth, bool myGhost)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdPlayerReady called on server.");
        }
        else if (isServer)
        {
            CmdPlayerReady(myHealth, myGhost);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdPlayerReady);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            // The float is written unpacked, so it has a fixed width regardless of value, unlike
            // the packed ints elsewhere in this class.
            networkWriter.Write(myHealth);
            networkWriter.Write(myGhost);
            this.SendCommandInternal(networkWriter, 0, "CmdPlayerReady");
        }
    }

    /// <summary>
    /// This is a header-only message. On a host the command runs inside this call, so any setup the
    /// command depends on has to be done before calling it.
    /// </summary>
    public void CallCmdReadyForObjects()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdReadyForObjects called on server.");
        }
        else if (isServer)
        {
            CmdReadyForObjects();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdReadyForObjects);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdReadyForObjects");
        }
    }

    /// <summary>
    /// A header-only camera command. This sender does nothing to the local camera; on a remote
    /// client only the message is sent.
    /// </summary>
    public void CallCmdSwitchCameraAtExit()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSwitchCameraAtExit called on server.");
        }
        else if (isServer)
        {
            CmdSwitchCameraAtExit();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSwitchCameraAtExit);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdSwitchCameraAtExit");
        }
    }

    /// <summary>
    /// myPlayerColor is packed after the int-to-uint cast. Small non-negative values take fewer
    /// bytes, and a negative value wraps to a large unsigned number just as the stats do.
    /// </summary>
    public void CallCmdSwitchCameraForNetworkVisibility(int myPlayerColor)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSwitchCameraForNetworkVisibility called on server.");
        }
        else if (isServer)
        {
            CmdSwitchCameraForNetworkVisibility(myPlayerColor);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSwitchCameraForNetworkVisibility);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.WritePackedUInt32((uint) myPlayerColor);
            this.SendCommandInternal(networkWriter, 0, "CmdSwitchCameraForNetworkVisibility");
        }
    }

    /// <summary>
    /// A header-only message. On a host, whatever CmdDemoOver changes has already happened by the
    /// time this method returns.
    /// </summary>
    public void CallCmdDemoOver()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdDemoOver called on server.");
        }
        else if (isServer)
        {
            CmdDemoOver();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDemoOver);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdDemoOver");
        }
    }

    /// <summary>
    /// Returns void and waits for nothing. On a remote client the call is finished as soon as
    /// SendCommandInternal returns, with no count of continues delivered back here.
    /// </summary>
    public void CallCmdGetContinues()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdGetContinues called on server.");
        }
        else if (isServer)
        {
            CmdGetContinues();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdGetContinues);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdGetContinues");
        }
    }

    /// <summary>
    /// This sender changes no local scene or state on a remote client. Its only effect there is the
    /// outgoing command.
    /// </summary>
    public void CallCmdQuitToMainMenu()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdQuitToMainMenu called on server.");
        }
        else if (isServer)
        {
            CmdQuitToMainMenu();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdQuitToMainMenu);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdQuitToMainMenu");
        }
    }

    /// <summary>
    /// Shares its wire shape with every other header-only sender. The kCmd identifier is the only
    /// difference from CallCmdQuitToMainMenu on the wire.
    /// </summary>
    public void CallCmdExitLevel()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdExitLevel called on server.");
        }
        else if (isServer)
        {
            CmdExitLevel();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdExitLevel);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdExitLevel");
        }
    }

    /// <summary>
    /// This is one of four follower-start senders: plain, 2, Bodyguard and Mech. None carries
    /// arguments, so which variant runs depends only on which sender is called.
    /// </summary>
    public void CallCmdStartWithFollowers()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStartWithFollowers called on server.");
        }
        else if (isServer)
        {
            CmdStartWithFollowers();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdStartWithFollowers);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStartWithFollowers");
        }
    }

    /// <summary>
    /// Carries no payload. The server can tell it apart from CallCmdStartWithFollowers only by its
    /// identifier.
    /// </summary>
    public void CallCmdStartWithFollowers2()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStartWithFollowers2 called on server.");
        }
        else if (isServer)
        {
            CmdStartWithFollowers2();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdStartWithFollowers2);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStartWithFollowers2");
        }
    }

    /// <summary>
    /// The bodyguard variant sends the same empty payload, with its own kCmd constant as the only
    /// difference.
    /// </summary>
    public void CallCmdStartWithFollowersBodyguard()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStartWithFollowersBodyguard called on server.");
        }
        else if (isServer)
        {
            CmdStartWithFollowersBodyguard();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdStartWithFollowersBodyguard);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStartWithFollowersBodyguard");
        }
    }

    /// <summary>
    /// The mech variant has the same header-only layout as the other three follower senders.
    /// </summary>
    public void CallCmdStartWithFollowersMech()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStartWithFollowersMech called on server.");
        }
        else if (isServer)
        {
            CmdStartWithFollowersMech();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdStartWithFollowersMech);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdStartWithFollowersMech");
        }
    }

    /// <summary>
    /// A header-only message. Any dialogue content has to come from server-side state, because none
    /// is sent from here.
    /// </summary>
    public void CallCmdBodyguardedDialogue()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdBodyguardedDialogue called on server.");
        }
        else if (isServer)
        {
            CmdBodyguardedDialogue();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdBodyguardedDialogue);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdBodyguardedDialogue");
        }
    }

    /// <summary>
    /// A header-only message. On a host it runs directly, and on a remote client nothing is
    /// retrieved locally by this method.
    /// </summary>
    public void CallCmdRetrieveSyringes()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdRetrieveSyringes called on server.");
        }
        else if (isServer)
        {
            CmdRetrieveSyringes();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdRetrieveSyringes);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdRetrieveSyringes");
        }
    }

    /// <summary>
    /// Chunk coordinates are sent as two packed values, X before Y. A negative coordinate such as
    /// -3 becomes 4294967293 after the uint cast and is only -3 again if it is read back into an
    /// int.
    /// </summary>
    public void CallCmdStreamingLoadChunkWorldData(int chunkPosX, int chunkPosY)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdStreamingLoadChunkWorldData called on server.");
        }
        else if (isServer)
        {
            // A host passes the int coordinates straight through, so the wrap described above only
            // affects the remote path.
            CmdStreamingLoadChunkWorldData(chunkPosX, chunkPosY);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdStreamingLoadChunkWorldData);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.WritePackedUInt32((uint) chunkPosX);
            networkWriter.WritePackedUInt32((uint) chunkPosY);
            this.SendCommandInternal(networkWriter, 0, "CmdStreamingLoadChunkWorldData");
        }
    }

    /// <summary>
    /// Open and close are separate header-only commands. Nothing in these senders tracks whether
    /// the sheet is already open, so sending either one twice in a row is not prevented here.
    /// </summary>
    public void CallCmdOpenQuestSheet()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdOpenQuestSheet called on server.");
        }
        else if (isServer)
        {
            CmdOpenQuestSheet();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdOpenQuestSheet);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdOpenQuestSheet");
        }
    }

    /// <summary>
    /// This is the closing counterpart, with the same empty payload and only its kCmd identifier
    /// differing.
    /// </summary>
    public void CallCmdCloseQuestSheet()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdCloseQuestSheet called on server.");
        }
        else if (isServer)
        {
            CmdCloseQuestSheet();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdCloseQuestSheet);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdCloseQuestSheet");
        }
    }

    /// <summary>
    /// boolType is a byte widened to uint for packing, so all 256 selector values fit and none
    /// wrap. setting follows it as a plain bool.
    /// </summary>
    public void CallCmdSetBool(byte boolType, bool setting)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSetBool called on server.");
        }
        else if (isServer)
        {
            CmdSetBool(boolType, setting);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSetBool);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            // Unlike the int arguments elsewhere, this widening never changes the value: 200 stays
            // 200.
            networkWriter.WritePackedUInt32((uint) boolType);
            networkWriter.Write(setting);
            this.SendCommandInternal(networkWriter, 0, "CmdSetBool");
        }
    }

    /// <summary>
    /// Uses the same selector encoding as CallCmdSetBool, a byte packed as uint, followed by the
    /// string value.
    /// </summary>
    public void CallCmdSetString(byte stringType, string setting)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSetString called on server.");
        }
        else if (isServer)
        {
            CmdSetString(stringType, setting);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSetString);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.WritePackedUInt32((uint) stringType);
            networkWriter.Write(setting);
            this.SendCommandInternal(networkWriter, 0, "CmdSetString");
        }
    }

    /// <summary>
    /// playerUniqueID is written as ordinary string data after the netId. The host path hands it to
    /// the command without any encoding.
    /// </summary>
    public void CallCmdDontDisconnectMe(string playerUniqueID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdDontDisconnectMe called on server.");
        }
        else if (isServer)
        {
            CmdDontDisconnectMe(playerUniqueID);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdDontDisconnectMe);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(playerUniqueID);
            this.SendCommandInternal(networkWriter, 0, "CmdDontDisconnectMe");
        }
    }

    /// <summary>
    /// Carries no timestamp or token, so nothing in the message itself could pair it with a
    /// particular reply.
    /// </summary>
    public void CallCmdPingServer()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdPingServer called on server.");
        }
        else if (isServer)
        {
            CmdPingServer();
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdPingServer);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            this.SendCommandInternal(networkWriter, 0, "CmdPingServer");
        }
    }

    /// <summary>
    /// myTurnover travels as one string after the netId, in the same layout as the other
    /// single-string senders in this class.
    /// </summary>
    public void CallCmdSetMayorTurnover(string myTurnover)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError((object)"Command function CmdSetMayorTurnover called on server.");
        }
        else if (isServer)
        {
            CmdSetMayorTurnover(myTurnover);
        }
        else
        {
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short) 5);
            networkWriter.WritePackedUInt32((uint) ObjectMult.kCmdCmdSetMayorTurnover);
            networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(myTurnover);
            this.SendCommandInternal(networkWriter, 0, "CmdSetMayorTurnover");
        }
    }
}
