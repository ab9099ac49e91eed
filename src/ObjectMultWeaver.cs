/*
 * Turns server-side calls on an ObjectMult into UNet RPC messages, and turns RPC and TargetRpc
 * messages that arrive on a client back into calls on the ObjectMult they address. Each CallRpc
 * sender reads its static hash field when it runs. It writes that hash after a fixed two-short
 * header and this object's netId, appends its arguments and gives the writer to SendRPCInternal.
 * Each Invoke receiver takes a reader whose next bytes are the arguments and reads them one by one
 * inside the argument list of the target call. A message is labelled only by its hash, and its
 * fields only by their position. A sender and its receiver therefore have to agree on the hash
 * value and on the exact sequence and type of every field. A mismatch shifts every later read.
 */
using UnityEngine;
using UnityEngine.Networking;
using Unity;

/// <summary>
/// The rest of the UNet weaver output for ObjectMult: the hash fields that the static constructor in
/// ObjectMult.HandlerRegistration.cs assigns and registers, the CallRpc senders that ObjectMultGenerated.cs and the
/// other pieces lack, and the Invoke receivers that the constructor registers and no piece declares.
/// Each sender writes the header, the hash, the netId and its arguments in order; each receiver
/// checks the side, reads the arguments in that order and calls the method.
/// </summary>
public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Hash ids for the client-to-server Cmd methods, one static int per method. Because they are
    /// static, every ObjectMult instance shares the same value. Ids travel as a packed uint, so two
    /// methods holding the same id could not be told apart by whoever dispatches on it.
    /// </summary>
    private static int kCmdCmdProvideWalkingToServer;
    private static int kCmdCmdProvideRotationToServer;
    private static int kCmdCmdProvideInfluenceAngleToServer;
    private static int kCmdCmdAttackMeleeObject;
    private static int kCmdCmdNPCAttackMeleeObject;
    private static int kCmdCmdAttackMeleePos;
    private static int kCmdCmdNPCAttackMeleePos;
    private static int kCmdCmdAttackProjectileObject;
    private static int kCmdCmdAttackProjectileObjectNPC;
    private static int kCmdCmdAttackProjectilePos;
    private static int kCmdCmdNPCAttackProjectilePos;
    private static int kCmdCmdNPCAttackProjectilePosMore;
    private static int kCmdCmdAttackProjectilePosMore;
    private static int kCmdCmdStopHoldAttack;
    private static int kCmdCmdSendHoldAttackAimPoint;
    private static int kCmdCmdThrowItem;
    private static int kCmdCmdNPCThrowItem;
    private static int kCmdCmdMeleeHitAgent;
    private static int kCmdCmdMeleeHitAgentNPC;
    private static int kCmdCmdMeleeHitMelee;
    private static int kCmdCmdMeleeHitMeleeNPC;
    private static int kCmdCmdMeleeHitObjectReal;
    private static int kCmdCmdMeleeHitObjectRealNPC;
    private static int kCmdCmdMeleeHitItem;
    private static int kCmdCmdMeleeHitItemNPC;
    private static int kCmdCmdMeleeHitWall;
    private static int kCmdCmdMeleeHitWallNPC;
    private static int kCmdCmdMeleeHitAftermath;
    private static int kCmdCmdBulletHitAgent;
    private static int kCmdCmdBulletHitAgentNPC;
    private static int kCmdCmdBulletHitAgentTickEnd;
    private static int kCmdCmdBulletHitAgentTickEndNPC;
    private static int kCmdCmdBulletHitObjectReal;
    private static int kCmdCmdBulletHitObjectRealNPC;
    private static int kCmdCmdBulletHitItem;
    private static int kCmdCmdBulletHitItemNPC;
    private static int kCmdCmdBulletHitFire;
    private static int kCmdCmdBulletHitFireNPC;
    private static int kCmdCmdBulletHitWall;
    private static int kCmdCmdAgentTouchAgent;
    private static int kCmdCmdAgentTouchAgent2;
    private static int kCmdCmdAgentTouchAgent3;
    private static int kCmdCmdDestroyObjectSimple;
    private static int kCmdCmdDestroyHoistingObject;
    private static int kCmdCmdAgentJump;
    private static int kCmdCmdAgentJumpBattle;
    private static int kCmdCmdGoUnderwater;
    private static int kCmdCmdLandOnLand;
    private static int kCmdCmdKnockBack;
    private static int kCmdCmdInteract;
    private static int kCmdCmdInteractSimpleObject;
    private static int kCmdCmdInteractFar;
    private static int kCmdCmdStopInteract;
    private static int kCmdCmdStopInteractSimpleObject;
    private static int kCmdCmdBecomeHidden;
    private static int kCmdCmdBecomeNotHidden;
    private static int kCmdCmdNPCPickUp;
    private static int kCmdCmdStartOperating;
    private static int kCmdCmdStopOperating;
    private static int kCmdCmdObjectAction;
    private static int kCmdCmdObjectActionExtraString;
    private static int kCmdCmdObjectActionExtraFloat;
    private static int kCmdCmdObjectActionExtraObjectID;
    private static int kCmdCmdObjectActionExtraObjectIDAndFloat;
    private static int kCmdCmdSpecialAbility;
    private static int kCmdCmdEnslaveAnnoy;
    private static int kCmdCmdClientUseItem;
    private static int kCmdCmdGiveFollowersHealth;
    private static int kCmdCmdAgentGoHere;
    private static int kCmdCmdAgentAttack;
    private static int kCmdCmdTakeItemFromChest;
    private static int kCmdCmdTakeItemFromShop;
    private static int kCmdCmdTakeItemFromAgent;
    private static int kCmdCmdSpawnExplosion;
    private static int kCmdCmdExplosionHitObject;
    private static int kCmdCmdExplosionHitObject2;
    private static int kCmdCmdFireAddTimesDamaged;
    private static int kCmdCmdDestroyFire;
    private static int kCmdCmdSpawnFire;
    private static int kCmdCmdSpawnFireSimple;
    private static int kCmdCmdSpawnGas;
    private static int kCmdCmdMakeNonFunctional;
    private static int kCmdCmdDestroyItemFromClient;
    private static int kCmdCmdAddItemsPlayerStart;
    private static int kCmdCmdAddTraitsPlayerStart;
    private static int kCmdCmdAddItem;
    private static int kCmdCmdGiveItem;
    private static int kCmdCmdTakeItemFromPlayer;
    private static int kCmdCmdTakeItemFromPlayerFail;
    private static int kCmdCmdDropItem;
    private static int kCmdCmdSpillItem;
    private static int kCmdCmdSpillMultipleItems;
    private static int kCmdCmdDestroyInvItem;
    private static int kCmdCmdDestroyInvItemByName;
    private static int kCmdCmdDepleteMelee;
    private static int kCmdCmdEquipItem;
    private static int kCmdCmdEquipItemWithContent;
    private static int kCmdCmdEquipTossItem;
    private static int kCmdCmdUnequipArmor;
    private static int kCmdCmdUnequipArmorHead;
    private static int kCmdCmdHideGun;
    private static int kCmdCmdSetStrength;
    private static int kCmdCmdSetStrengthBackup;
    private static int kCmdCmdSetAccuracy;
    private static int kCmdCmdSetAccuracyBackup;
    private static int kCmdCmdSetEndurance;
    private static int kCmdCmdSetEnduranceBackup;
    private static int kCmdCmdSetSpeed;
    private static int kCmdCmdSetSpeedBackup;
    private static int kCmdCmdChangeHealth;
    private static int kCmdCmdChangeHealthNPC;
    private static int kCmdCmdChangePlayerHealthBar;
    private static int kCmdCmdChangeHealthMax;
    private static int kCmdCmdDamageObject;
    private static int kCmdCmdDamageObjectNPC;
    private static int kCmdCmdDamageSimpleObject;
    private static int kCmdCmdAddSpecialAbility;
    private static int kCmdCmdAddTrait;
    private static int kCmdCmdRemoveTrait;
    private static int kCmdCmdRetrieveTraits;
    private static int kCmdCmdAddStatusEffect;
    private static int kCmdCmdAddStatusEffectNPC;
    private static int kCmdCmdRemoveStatusEffect;
    private static int kCmdCmdBecomeSuperSpecial;
    private static int kCmdCmdSetSuperSpecial;
    private static int kCmdCmdEnterBox;
    private static int kCmdCmdExitBox;
    private static int kCmdCmdTeleport;
    private static int kCmdCmdTeleportEffects;
    private static int kCmdCmdTeleportReturnEffects;
    private static int kCmdCmdGib;
    private static int kCmdCmdDisappearEndOfLevel;
    private static int kCmdCmdDisappear;
    private static int kCmdCmdDisappearNoDead;
    private static int kCmdCmdMechDisappear;
    private static int kCmdCmdSetupDeath;
    private static int kCmdCmdSetupDeathNPC;
    private static int kCmdCmdDieAfterKnockout;
    private static int kCmdCmdRespawnAsGhost;
    private static int kCmdCmdReturnFromGhost;
    private static int kCmdCmdReturnFromGhost2;
    private static int kCmdCmdResurrectFromKnockout;
    private static int kCmdCmdResurrect;
    private static int kCmdCmdFellInHole;
    private static int kCmdCmdFreeSlave;
    private static int kCmdCmdRetrieveUsedChunks;
    private static int kCmdCmdDestroyWall;
    private static int kCmdCmdBuildWall;
    private static int kCmdCmdRemoveWall;
    private static int kCmdCmdBuildFloor;
    private static int kCmdCmdRemoveFloor;
    private static int kCmdCmdBuildObject;
    private static int kCmdCmdRemoveObject;
    private static int kCmdCmdSayDialogue;
    private static int kCmdCmdSendChatAnnouncement;
    private static int kCmdCmdSendChatMessage;
    private static int kCmdCmdSendChatMessageEmote;
    private static int kCmdCmdOwnCheckPosition;
    private static int kCmdCmdOwnCheck;
    private static int kCmdCmdOwnCheckWall;
    private static int kCmdCmdOwnCheckSlaveOwners;
    private static int kCmdCmdFollowerAlert;
    private static int kCmdCmdMindControl;
    private static int kCmdCmdStopMindControl;
    private static int kCmdCmdStopAgentsUnderMindControl;
    private static int kCmdCmdSpawnNoise;
    private static int kCmdCmdSpawnAgent;
    private static int kCmdCmdSpawnAssassins;
    private static int kCmdCmdPlayObjectAnim;
    private static int kCmdCmdAgentFlash;
    private static int kCmdCmdScreenEffect;
    private static int kCmdCmdRetrieveLoadLevelStuff;
    private static int kCmdCmdRetrieveLoadLevelStuff3;
    private static int kCmdCmdRetrieveLoadLevelStuff4;
    private static int kCmdCmdRetrieveLoadLevelStuff5;
    private static int kCmdCmdAcceptQuest;
    private static int kCmdCmdCompleteQuest;
    private static int kCmdCmdAddBigQuestPoints;
    private static int kCmdCmdFinishLevel;
    private static int kCmdCmdFinishLevelRealMult;
    private static int kCmdCmdLoadSavedClient;
    private static int kCmdCmdCharacterSelected;
    private static int kCmdCmdCharacterSelectedCustom;
    private static int kCmdCmdCharacterSelectedInitial;
    private static int kCmdCmdCharacterSelectedInitialCustom;
    private static int kCmdCmdForceShowCharacterSelect;
    private static int kCmdCmdForceHideCharacterSelect;
    private static int kCmdCmdCheckIfOnHomeBaseCharacterSelect;
    private static int kCmdCmdFinalCheckBeforSceneChange;
    private static int kCmdCmdPlayerReady;
    private static int kCmdCmdReadyForObjects;
    private static int kCmdCmdSwitchCameraAtExit;
    private static int kCmdCmdSwitchCameraForNetworkVisibility;
    private static int kCmdCmdDemoOver;
    private static int kCmdCmdGetContinues;
    private static int kCmdCmdQuitToMainMenu;
    private static int kCmdCmdExitLevel;
    private static int kCmdCmdStartWithFollowers;
    private static int kCmdCmdStartWithFollowers2;
    private static int kCmdCmdStartWithFollowersBodyguard;
    private static int kCmdCmdStartWithFollowersMech;
    private static int kCmdCmdBodyguardedDialogue;
    private static int kCmdCmdRetrieveSyringes;
    private static int kCmdCmdStreamingLoadChunkWorldData;
    private static int kCmdCmdOpenQuestSheet;
    private static int kCmdCmdCloseQuestSheet;
    private static int kCmdCmdSetBool;
    private static int kCmdCmdSetString;
    private static int kCmdCmdDontDisconnectMe;
    private static int kCmdCmdPingServer;
    private static int kCmdCmdSetMayorTurnover;
    /// <summary>
    /// Hash ids for the server-to-client Rpc methods. Each CallRpc sender below reads one of these
    /// at send time, so the field must already hold its final value before the first call. A value
    /// that is still unset at that point is what gets sent.
    /// </summary>
    private static int kRpcRpcAttackMeleeObject;
    private static int kRpcRpcAttackMeleePos;
    private static int kRpcRpcAttackProjectileObject;
    private static int kRpcRpcAttackProjectilePos;
    private static int kRpcRpcStartedFireGhostBlaster;
    private static int kRpcRpcAttackProjectilePosMore;
    private static int kRpcRpcStopHoldAttack;
    private static int kRpcRpcSendHoldAttackAimPoint;
    private static int kRpcRpcThrowItemAtObject;
    private static int kRpcRpcThrowItemAtPos;
    private static int kRpcRpcMeleeHitObjectFake;
    private static int kRpcRpcMeleeHitAftermath;
    private static int kRpcRpcDestroyObjectSimple;
    private static int kRpcRpcStopBushShaking;
    private static int kRpcRpcAgentJump;
    private static int kRpcRpcKnockBack;
    private static int kRpcRpcTurnOffLights;
    private static int kRpcRpcInteractSuccess;
    private static int kRpcRpcStopInteract;
    private static int kRpcRpcInteractSuccessSimpleObject;
    private static int kRpcRpcBecomeHidden;
    private static int kRpcRpcInteractSuccessLoadItemsFromChest;
    private static int kRpcRpcInteractSuccessLoadItemsFromInventory;
    private static int kRpcRpcInteractSuccessLoadItemsFromChestAndInventory;
    private static int kRpcRpcInteractFail;
    private static int kRpcRpcInteractFar;
    private static int kRpcRpcObjectActionAll;
    private static int kRpcRpcObjectAction;
    private static int kRpcRpcObjectActionExtraString;
    private static int kRpcRpcObjectActionExtraFloat;
    private static int kRpcRpcObjectActionExtraFloatAndString;
    private static int kRpcRpcObjectActionExtraObjectID;
    private static int kRpcRpcObjectActionExtraObjectIDAndFloat;
    private static int kRpcRpcStopSpecialAbility;
    private static int kRpcRpcSpecialAbility;
    private static int kRpcRpcItemFunction;
    private static int kRpcRpcChangeSlaveOwners;
    private static int kRpcRpcTakeItemFromChest;
    private static int kRpcRpcMakeChestNonInteractable;
    private static int kRpcRpcTakeItemFromShop;
    private static int kRpcRpcTakeItemFromAgent;
    private static int kRpcRpcSpawnExplosion;
    private static int kRpcRpcSpawnParticleEffect;
    private static int kRpcRpcDestroyQuestMarker;
    private static int kRpcRpcSubtractFromItemCount;
    private static int kRpcRpcAddItem;
    private static int kRpcRpcTakeItemFromPlayer;
    private static int kRpcRpcDestroyInvItem;
    private static int kRpcRpcDestroyInvItemByName;
    private static int kRpcRpcEquipItem;
    private static int kRpcRpcEquipItemWithContent;
    private static int kRpcRpcEquipTossItem;
    private static int kRpcRpcUnequipArmor;
    private static int kRpcRpcUnequipArmorHead;
    private static int kRpcRpcIdentifySyringe;
    private static int kRpcRpcHideGun;
    private static int kRpcRpcFillWaterPistol;
    private static int kRpcRpcDestroyExtraLight;
    private static int kRpcRpcSetStrength;
    private static int kRpcRpcSetStrengthBackup;
    private static int kRpcRpcSetAccuracy;
    private static int kRpcRpcSetAccuracyBackup;
    private static int kRpcRpcSetEndurance;
    private static int kRpcRpcSetEnduranceBackup;
    private static int kRpcRpcSetSpeed;
    private static int kRpcRpcSetSpeedBackup;
    private static int kRpcRpcChangePlayerHealthBar;
    private static int kRpcRpcChangeHealth;
    private static int kRpcRpcChangeHealthFromServer;
    private static int kRpcRpcChangeHealthMax;
    private static int kRpcRpcDamageSimpleObject;
    private static int kRpcRpcAddTrait;
    private static int kRpcRpcRemoveTrait;
    private static int kRpcRpcAddStatusEffect;
    private static int kRpcRpcAddStatusEffectSpecial;
    private static int kRpcRpcRemoveStatusEffect;
    private static int kRpcRpcAddShakedownPerson;
    private static int kRpcRpcRemoveShakedownPerson;
    private static int kRpcRpcEnterBox;
    private static int kRpcRpcExitBox;
    private static int kRpcRpcTeleport;
    private static int kRpcRpcTeleportEffects;
    private static int kRpcRpcTeleportReturnEffects;
    private static int kRpcRpcTeleportToLocation;
    private static int kRpcRpcGib;
    private static int kRpcRpcDisappear;
    private static int kRpcRpcDisappearNoDead;
    private static int kRpcRpcDisappearWarZoneSpecial;
    private static int kRpcRpcSetupDeath;
    private static int kRpcRpcRespawnAsGhost;
    private static int kRpcRpcReturnFromGhost;
    private static int kRpcRpcResurrectFromKnockout;
    private static int kRpcRpcResurrect;
    private static int kRpcRpcFellInHole;
    private static int kRpcRpcFellInHoleReturnNPC;
    private static int kRpcRpcDestroyWall;
    private static int kRpcRpcBuildWall;
    private static int kRpcRpcRemoveWall;
    private static int kRpcRpcBuildFloor;
    private static int kRpcRpcRemoveFloor;
    private static int kRpcRpcBuildObject;
    private static int kRpcRpcRemoveObject;
    private static int kRpcRpcSpillLiquid;
    private static int kRpcRpcSpillOoze;
    private static int kRpcRpcAgentSpillOil;
    private static int kRpcRpcDestroyWindow;
    private static int kRpcRpcSay;
    private static int kRpcRpcSayDialogue;
    private static int kRpcRpcSendChatAnnouncement;
    private static int kRpcRpcSendChatMessage;
    private static int kRpcRpcSendChatMessageEmote;
    private static int kRpcRpcLoadedMutators;
    private static int kRpcRpcSetRel;
    private static int kRpcRpcStopMindControl;
    private static int kRpcRpcSetGangMugging;
    private static int kRpcRpcSetGangMuggingOff;
    private static int kRpcRpcSetCopBotAccosting;
    private static int kRpcRpcSetCopBotAccostingOff;
    private static int kRpcRpcPlayObjectAnim;
    private static int kRpcRpcAgentFlash;
    private static int kRpcRpcScreenEffect;
    private static int kRpcRpcChangeLakeColor;
    private static int kRpcRpcChangeLakeColor2;
    private static int kRpcRpcAcceptQuest;
    private static int kRpcRpcPlayQuestNotification;
    private static int kRpcRpcUpdateQuest;
    private static int kRpcRpcCreateBigQuestMarker;
    private static int kRpcRpcRecreateQuestMarker;
    private static int kRpcRpcUpdateQuestObjectStreamingSwap;
    private static int kRpcRpcUnlock;
    private static int kRpcRpcUnlockEarly;
    private static int kRpcRpcUnlockAll;
    private static int kRpcRpcUnlockAllEarly;
    private static int kRpcRpcUnlockProgressAll;
    private static int kRpcRpcAddNuggets;
    private static int kRpcRpcAddSkillPoints;
    private static int kRpcRpcAddToStatInt;
    private static int kRpcRpcAddToStatBool;
    private static int kRpcRpcChangeElectionPoints;
    private static int kRpcRpcChangeMainElectionScore;
    private static int kRpcRpcGiveMissionElectionBonus;
    private static int kRpcRpcLevelFeelingEvent;
    private static int kRpcRpcSpawnBombFalling;
    private static int kRpcRpcEndLevelFeeling;
    private static int kRpcRpcStopClock;
    private static int kRpcRpcWaitForEveryoneToFinishLevelTimeout;
    private static int kRpcRpcFinishLevel;
    private static int kRpcRpcFinishLevelAll;
    private static int kRpcRpcLoadSavedClient;
    private static int kRpcRpcCharacterSelected;
    private static int kRpcRpcCharacterSelectedCustom;
    private static int kRpcRpcCharactersExceed;
    private static int kRpcRpcForceShowCharacterSelect;
    private static int kRpcRpcForceHideCharacterSelect;
    private static int kRpcRpcFinalCheckBeforSceneChange;
    private static int kRpcRpcCancelFinalCheckBeforeSceneChange;
    private static int kRpcRpcLevelTransition;
    private static int kRpcRpcPlayerReady;
    private static int kRpcRpcRealAwake;
    private static int kRpcRpcSwitchCameraAtExit;
    private static int kRpcRpcAllDead;
    private static int kRpcRpcSuicide;
    private static int kRpcRpcGiveContinues;
    private static int kRpcRpcFadeOut;
    private static int kRpcRpcNextLevel;
    private static int kRpcRpcContinueGame;
    private static int kRpcRpcFloorComplete;
    private static int kRpcRpcRestartGame;
    private static int kRpcRpcQuitToMainMenu;
    private static int kRpcRpcQuitToMainMenuThisAgent;
    private static int kRpcRpcBodyguardedDialogue;
    private static int kRpcRpcSetMindControlOpponent;
    private static int kRpcRpcSetMindControlOpponentNull;
    private static int kRpcRpcStreamingLoadChunkWorldDataWallObject;
    private static int kRpcRpcStreamingLoadChunkWorldDataWall;
    private static int kRpcRpcStreamingLoadChunkWorldDataFloor;
    private static int kRpcRpcStreamingLoadChunkWorldDataObject;
    private static int kRpcRpcStreamingLoadChunkWorldDataAgent;
    private static int kRpcRpcStreamingLoadChunkWorldDataItem;
    private static int kRpcRpcStreamingLoadChunkWorldDataLight;
    private static int kRpcRpcStreamingLoadChunkWorldDataUnmodified;
    private static int kRpcRpcStreamingLoadedChunk;
    private static int kRpcRpcStreamingDestroyedChunk;
    private static int kRpcRpcModifyStreamingObjectRealBool;
    private static int kRpcRpcCantPressGameplayButtons;
    private static int kRpcRpcClearPlayerData;
    private static int kRpcRpcSetBool;
    private static int kRpcRpcSetString;
    private static int kRpcRpcDisconnectNotify;
    private static int kRpcRpcDisconnectNotify2;
    private static int kRpcRpcSuccessfulReconnect;
    private static int kRpcRpcServerQuit;
    private static int kRpcRpcStartEndingCinematic;
    private static int kRpcRpcStartEndingCinematic2;
    private static int kRpcRpcDoOnStartHost;
    private static int kRpcRpcDoOnStartClient;
    /// <summary>
    /// Hash ids for the TargetRpc methods, which address one connection rather than every client.
    /// Their receivers below take that connection from ClientScene.readyConnection instead of
    /// reading it from the stream.
    /// </summary>
    private static int kTargetRpcTargetRetrieveAllSlaveOwners;
    private static int kTargetRpcTargetRetrieveTraits;
    private static int kTargetRpcTargetRetrieveUsedChunks;
    private static int kTargetRpcTargetRetrieveLoadLevelStuff;
    private static int kTargetRpcTargetRetrieveLoadLevelStuff3;
    private static int kTargetRpcTargetRetrieveLoadLevelStuff4;
    private static int kTargetRpcTargetRetrieveLoadLevelStuff5;
    private static int kTargetRpcTargetRetrieveLoadLevelStuff5Streaming;
    private static int kTargetRpcTargetGotAllQuests;
    private static int kTargetRpcTargetRetrieveQuests;
    private static int kTargetRpcTargetCheckIfOnHomeBaseCharacterSelect;
    private static int kTargetRpcTargetPlayerReady;
    private static int kTargetRpcTargetReadyForObjects;
    private static int kTargetRpcTargetSetNewCharacterEveryLevel;
    private static int kTargetRpcTargetRetrieveSyringes;

    /// <summary>
    /// No arguments follow the netId, so the whole message is the header, the hash and the netId.
    /// The client learns which object to act on from the netId and what to do from the hash alone.
    /// </summary>
    public void CallRpcAcceptQuest()
    {
        // The guard runs before anything is allocated. On a pure client NetworkServer.active is
        // false, so the call logs and returns without sending or throwing, and the caller gets no
        // sign that nothing went out. On a host the server is active too, so the call proceeds.
        if (!NetworkServer.active)
        {
            // The error text names the RPC, so the stray client-side call site can be traced.
            // Every sender uses the same wording with its own name.
            Debug.LogError((object)"RPC Function RpcAcceptQuest called on client.");
            return;
        }
        // A new writer is made for each call and is never stored, so the bytes of one message
        // cannot mix with those of another.
        NetworkWriter networkWriter = new NetworkWriter();
        // Every sender opens with the same two shorts, 0 then 2. Each short is written at a fixed
        // two bytes, so the packed hash always starts at byte 4 of the writer.
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        // The int hash is cast to uint and written in packed form, where smaller values take fewer
        // bytes. A negative hash such as -1 becomes 4294967295 and takes the longest packed form,
        // and an (int) cast on the far side restores -1.
        networkWriter.WritePackedUInt32((uint)kRpcRpcAcceptQuest);
        // The netId is read from the NetworkIdentity on every call rather than cached, so the id
        // sent is whatever the identity holds at the moment of sending.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // The writer goes to NetworkBehaviour.SendRPCInternal on channel 0. Every sender here uses
        // channel 0, so all of these RPCs share whatever delivery settings that channel is
        // configured with.
        SendRPCInternal(networkWriter, 0, "RpcAcceptQuest");
    }

    /// <summary>
    /// nuggetNum goes out packed. A negative value such as -5 is sent as 4294967291 and comes back
    /// as -5 only if the reader casts the packed uint back to int.
    /// </summary>
    public void CallRpcAddNuggets(int nuggetNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddNuggets called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddNuggets);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)nuggetNum);
        SendRPCInternal(networkWriter, 0, "RpcAddNuggets");
    }

    /// <summary>
    /// Only the id of the agent travels, not the agent, so the receiving side gets a number it
    /// still has to match to an object. shookDownNum is packed and playSound is a single byte after
    /// it.
    /// </summary>
    public void CallRpcAddShakedownPerson(NetworkInstanceId myAgentID, int shookDownNum, bool playSound)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddShakedownPerson called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddShakedownPerson);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.WritePackedUInt32((uint)shookDownNum);
        networkWriter.Write(playSound);
        SendRPCInternal(networkWriter, 0, "RpcAddShakedownPerson");
    }

    /// <summary>
    /// Write(string) puts the text's length ahead of it. That lets a string of any content be
    /// followed cleanly by the packed extraNum.
    /// </summary>
    public void CallRpcAddSkillPoints(string pointsType, int extraNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddSkillPoints called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddSkillPoints);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pointsType);
        networkWriter.WritePackedUInt32((uint)extraNum);
        SendRPCInternal(networkWriter, 0, "RpcAddSkillPoints");
    }

    /// <summary>
    /// Two NetworkInstanceId arguments sit in this layout with bools between them. Swapping
    /// causingAgentID and cameFromClient at a call site would still serialize without complaint,
    /// because both have the same type. The last field, specificTime, is a packed int.
    /// </summary>
    public void CallRpcAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent, int specificTime)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddStatusEffect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddStatusEffect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(statusEffectName);
        networkWriter.Write(causingAgentID);
        networkWriter.Write(showText);
        networkWriter.Write(cameFromClient);
        networkWriter.Write(dontPrevent);
        networkWriter.WritePackedUInt32((uint)specificTime);
        SendRPCInternal(networkWriter, 0, "RpcAddStatusEffect");
    }

    /// <summary>
    /// Same fields as CallRpcAddStatusEffect up to dontPrevent, but without the trailing
    /// specificTime and under a hash of its own. The two messages are told apart only by that hash.
    /// </summary>
    public void CallRpcAddStatusEffectSpecial(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient, bool dontPrevent)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddStatusEffectSpecial called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddStatusEffectSpecial);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(statusEffectName);
        networkWriter.Write(causingAgentID);
        networkWriter.Write(showText);
        networkWriter.Write(cameFromClient);
        networkWriter.Write(dontPrevent);
        SendRPCInternal(networkWriter, 0, "RpcAddStatusEffectSpecial");
    }

    /// <summary>
    /// The bool is written as one fixed byte rather than packed, and it comes after the
    /// length-prefixed statName.
    /// </summary>
    public void CallRpcAddToStatBool(string statName, bool trueFalse)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddToStatBool called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddToStatBool);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(statName);
        networkWriter.Write(trueFalse);
        SendRPCInternal(networkWriter, 0, "RpcAddToStatBool");
    }

    /// <summary>
    /// A negative numPoints still round-trips. For example, -3 is sent as the uint 4294967293 and
    /// becomes -3 again through an (int) cast on read.
    /// </summary>
    public void CallRpcAddToStatInt(string statName, int numPoints)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddToStatInt called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddToStatInt);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(statName);
        networkWriter.WritePackedUInt32((uint)numPoints);
        SendRPCInternal(networkWriter, 0, "RpcAddToStatInt");
    }

    /// <summary>
    /// A single string argument. CallRpcRemoveTrait writes an identical layout, so only the hash
    /// decides whether the client adds or removes the trait.
    /// </summary>
    public void CallRpcAddTrait(string traitName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAddTrait called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAddTrait);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(traitName);
        SendRPCInternal(networkWriter, 0, "RpcAddTrait");
    }

    /// <summary>
    /// With no payload, every message this sends for a given object is the same bytes: the header
    /// shorts, this hash and that object's netId.
    /// </summary>
    public void CallRpcAgentFlash()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAgentFlash called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAgentFlash);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcAgentFlash");
    }

    /// <summary>
    /// stomping is the whole payload and costs a single byte after the netId.
    /// </summary>
    public void CallRpcAgentJump(bool stomping)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAgentJump called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAgentJump);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(stomping);
        SendRPCInternal(networkWriter, 0, "RpcAgentJump");
    }

    /// <summary>
    /// Write(Vector2) puts out x and y as two raw floats, so pos arrives at full float precision
    /// with no rounding to a grid.
    /// </summary>
    public void CallRpcAgentSpillOil(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAgentSpillOil called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAgentSpillOil);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcAgentSpillOil");
    }

    /// <summary>
    /// The target is named by its network id. CallRpcAttackMeleePos puts a Vector2 in the same slot
    /// instead, and both end with the same two bools in the same order.
    /// </summary>
    public void CallRpcAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAttackMeleeObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackMeleeObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(attackObjectID);
        networkWriter.Write(specialAbility);
        networkWriter.Write(specialLunge);
        SendRPCInternal(networkWriter, 0, "RpcAttackMeleeObject");
    }

    /// <summary>
    /// aimPosition takes eight bytes as two floats, where CallRpcAttackMeleeObject sends a packed
    /// id in that slot. specialAbility and specialLunge follow in the same order as there.
    /// </summary>
    public void CallRpcAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAttackMeleePos called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackMeleePos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.Write(specialLunge);
        SendRPCInternal(networkWriter, 0, "RpcAttackMeleePos");
    }

    /// <summary>
    /// Seven fields after the netId. bulletNetID and NPCAngle are packed ints, so a negative angle
    /// takes the longest packed form while a small positive one takes fewer bytes.
    /// bulletStatusEffect sits between them as a length-prefixed string.
    /// </summary>
    public void CallRpcAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect, int NPCAngle)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAttackProjectileObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectileObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(attackObjectID);
        networkWriter.Write(specialAbility);
        networkWriter.Write(silenced);
        networkWriter.Write(rubber);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        networkWriter.Write(bulletStatusEffect);
        networkWriter.WritePackedUInt32((uint)NPCAngle);
        SendRPCInternal(networkWriter, 0, "RpcAttackProjectileObject");
    }

    /// <summary>
    /// Same fields as CallRpcAttackProjectileObject, except that the target is a Vector2 and no
    /// NPCAngle follows bulletStatusEffect.
    /// </summary>
    public void CallRpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAttackProjectilePos called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectilePos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.Write(silenced);
        networkWriter.Write(rubber);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        networkWriter.Write(bulletStatusEffect);
        SendRPCInternal(networkWriter, 0, "RpcAttackProjectilePos");
    }

    /// <summary>
    /// The arrays go through the GeneratedNetworkCode helpers, not NetworkWriter methods.
    /// aimPosition and bulletNetID are written independently, so nothing here makes their lengths
    /// match, and any pairing by index has to be kept by the caller.
    /// </summary>
    public void CallRpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcAttackProjectilePosMore called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectilePosMore);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.Write(silenced);
        networkWriter.Write(rubber);
        GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, bulletNetID);
        SendRPCInternal(networkWriter, 0, "RpcAttackProjectilePosMore");
    }

    /// <summary>
    /// A single position. The object that built the floor is known only from the netId written
    /// before it.
    /// </summary>
    public void CallRpcBuildFloor(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcBuildFloor called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcBuildFloor);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcBuildFloor");
    }

    /// <summary>
    /// objectName follows pos as a length-prefixed string, so the Vector2 always sits at a fixed
    /// eight bytes ahead of it.
    /// </summary>
    public void CallRpcBuildObject(Vector2 pos, string objectName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcBuildObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcBuildObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        networkWriter.Write(objectName);
        SendRPCInternal(networkWriter, 0, "RpcBuildObject");
    }

    /// <summary>
    /// Byte for byte, the payload matches CallRpcBuildFloor, CallRpcRemoveFloor and
    /// CallRpcRemoveWall: one Vector2. Only the hash picks which action runs, so a wrong hash value
    /// would run a different one without any error.
    /// </summary>
    public void CallRpcBuildWall(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcBuildWall called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcBuildWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcBuildWall");
    }

    /// <summary>
    /// The message names two objects: this object through the netId in the header, and myAgentID as
    /// its only argument.
    /// </summary>
    public void CallRpcChangeElectionPoints(NetworkInstanceId myAgentID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeElectionPoints called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeElectionPoints);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        SendRPCInternal(networkWriter, 0, "RpcChangeElectionPoints");
    }

    /// <summary>
    /// The float goes out as four raw bytes, so a fractional value such as 12.5 arrives unchanged.
    /// CallRpcChangeHealthFromServer and CallRpcChangeHealthMax send ints instead.
    /// </summary>
    public void CallRpcChangeHealth(float healthMax)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeHealth called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeHealth);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(healthMax);
        SendRPCInternal(networkWriter, 0, "RpcChangeHealth");
    }

    /// <summary>
    /// healthNum is packed, so zero and small positive values take the shortest form, and a
    /// negative value takes the longest.
    /// </summary>
    public void CallRpcChangeHealthFromServer(int healthNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeHealthFromServer called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeHealthFromServer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)healthNum);
        SendRPCInternal(networkWriter, 0, "RpcChangeHealthFromServer");
    }

    /// <summary>
    /// Here healthMax is an int and is packed. In CallRpcChangeHealth the parameter of the same
    /// name is a float written as four raw bytes.
    /// </summary>
    public void CallRpcChangeHealthMax(int healthMax)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeHealthMax called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeHealthMax);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)healthMax);
        SendRPCInternal(networkWriter, 0, "RpcChangeHealthMax");
    }

    /// <summary>
    /// One colour string follows the whole position array, so a single lakeColor applies to every
    /// entry of lakeArray in this message.
    /// </summary>
    public void CallRpcChangeLakeColor(Vector2[] lakeArray, string lakeColor)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeLakeColor called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeLakeColor);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, lakeArray);
        networkWriter.Write(lakeColor);
        SendRPCInternal(networkWriter, 0, "RpcChangeLakeColor");
    }

    /// <summary>
    /// WriteBytesFull puts the byte count ahead of the bytes, so the reader can take exactly that
    /// many. Nothing ties the length of lakeArrayByte to that of lakeArray, so any one-to-one
    /// pairing is the caller's to keep.
    /// </summary>
    public void CallRpcChangeLakeColor2(Vector2[] lakeArray, byte[] lakeArrayByte)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangeLakeColor2 called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeLakeColor2);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, lakeArray);
        networkWriter.WriteBytesFull(lakeArrayByte);
        SendRPCInternal(networkWriter, 0, "RpcChangeLakeColor2");
    }

    /// <summary>
    /// myHealth is sent as a raw float, so partial values reach the client's health bar unrounded.
    /// </summary>
    public void CallRpcChangePlayerHealthBar(float myHealth)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcChangePlayerHealthBar called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangePlayerHealthBar);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myHealth);
        SendRPCInternal(networkWriter, 0, "RpcChangePlayerHealthBar");
    }

    /// <summary>
    /// Three fields in order: a NetworkInstanceId, a length-prefixed string and a one-byte bool.
    /// </summary>
    public void CallRpcCreateBigQuestMarker(NetworkInstanceId myPlayerID, string questMarkerType, bool extraVar)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcCreateBigQuestMarker called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcCreateBigQuestMarker);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myPlayerID);
        networkWriter.Write(questMarkerType);
        networkWriter.Write(extraVar);
        SendRPCInternal(networkWriter, 0, "RpcCreateBigQuestMarker");
    }

    /// <summary>
    /// The object is named only by objectPos; no network id is sent for it. damageVal follows as a
    /// packed int, so negative values take the longest form.
    /// </summary>
    public void CallRpcDamageSimpleObject(Vector2 objectPos, int damageVal)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDamageSimpleObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDamageSimpleObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectPos);
        networkWriter.WritePackedUInt32((uint)damageVal);
        SendRPCInternal(networkWriter, 0, "RpcDamageSimpleObject");
    }

    /// <summary>
    /// Like CallRpcDamageSimpleObject, this addresses the object by position alone.
    /// destroyingDisappear adds a single byte.
    /// </summary>
    public void CallRpcDestroyObjectSimple(Vector2 objectPos, bool destroyingDisappear)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyObjectSimple called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyObjectSimple);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectPos);
        networkWriter.Write(destroyingDisappear);
        SendRPCInternal(networkWriter, 0, "RpcDestroyObjectSimple");
    }

    /// <summary>
    /// The array read helpers take no count, so each array must carry its own length in the stream.
    /// That lets wallPos and objectPos differ in size, for example three walls and no objects. The
    /// two bools and myAgentID follow them.
    /// </summary>
    public void CallRpcDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyWall called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, wallPos);
        GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, objectPos);
        networkWriter.Write(burntDown);
        networkWriter.Write(makeNoise);
        networkWriter.Write(myAgentID);
        SendRPCInternal(networkWriter, 0, "RpcDestroyWall");
    }

    /// <summary>
    /// The window is addressed by two packed ints rather than a Vector2, so posX and posY stay
    /// integral. A negative coordinate takes the longest packed form.
    /// </summary>
    public void CallRpcDestroyWindow(int posX, int posY)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDestroyWindow called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDestroyWindow);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)posX);
        networkWriter.WritePackedUInt32((uint)posY);
        SendRPCInternal(networkWriter, 0, "RpcDestroyWindow");
    }

    /// <summary>
    /// No payload. Calling it twice sends two identical messages, because nothing here remembers
    /// that the object has already disappeared.
    /// </summary>
    public void CallRpcDisappear()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDisappear called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDisappear);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcDisappear");
    }

    /// <summary>
    /// The bytes are the same as CallRpcDisappear apart from the hash. The client tells the two
    /// apart only by which hash it finds.
    /// </summary>
    public void CallRpcDisappearNoDead()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcDisappearNoDead called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDisappearNoDead);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcDisappearNoDead");
    }

    /// <summary>
    /// This sender records no state of its own; it only broadcasts. Keeping CallRpcEnterBox and
    /// CallRpcExitBox paired is up to the code that calls them.
    /// </summary>
    public void CallRpcEnterBox()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcEnterBox called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcEnterBox);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcEnterBox");
    }

    /// <summary>
    /// Counterpart to CallRpcEnterBox, with the same empty payload under a different hash.
    /// </summary>
    public void CallRpcExitBox()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcExitBox called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcExitBox);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcExitBox");
    }

    /// <summary>
    /// Only the hash and netId are sent. No hole position or depth travels with it.
    /// </summary>
    public void CallRpcFellInHole()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcFellInHole called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcFellInHole);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcFellInHole");
    }

    /// <summary>
    /// Same empty payload as CallRpcFellInHole, under a separate hash, so the client can take a
    /// different path for it.
    /// </summary>
    public void CallRpcFellInHoleReturnNPC()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcFellInHoleReturnNPC called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcFellInHoleReturnNPC);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcFellInHoleReturnNPC");
    }

    /// <summary>
    /// A single length-prefixed string. The client gets the effect's name rather than any index
    /// into a table.
    /// </summary>
    public void CallRpcFillWaterPistol(string myStatusEffect)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcFillWaterPistol called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcFillWaterPistol);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myStatusEffect);
        SendRPCInternal(networkWriter, 0, "RpcFillWaterPistol");
    }

    /// <summary>
    /// gibType is packed, so small non-negative type values take fewer bytes than large or negative
    /// ones.
    /// </summary>
    public void CallRpcGib(int gibType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcGib called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcGib);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)gibType);
        SendRPCInternal(networkWriter, 0, "RpcGib");
    }

    /// <summary>
    /// Carries only the effect name as a string. Which syringe it applies to has to follow from the
    /// object named by the netId.
    /// </summary>
    public void CallRpcIdentifySyringe(string myEffect)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcIdentifySyringe called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcIdentifySyringe);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myEffect);
        SendRPCInternal(networkWriter, 0, "RpcIdentifySyringe");
    }

    /// <summary>
    /// Two packed ints sit between an id and a string: teamSize, then otherTeamSize. Swapping them
    /// at a call site would go unnoticed, because both have the same type.
    /// </summary>
    public void CallRpcInteractSuccess(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string talkString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractSuccess called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccess);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        networkWriter.WritePackedUInt32((uint)teamSize);
        networkWriter.WritePackedUInt32((uint)otherTeamSize);
        networkWriter.Write(talkString);
        SendRPCInternal(networkWriter, 0, "RpcInteractSuccess");
    }

    /// <summary>
    /// The simple object is named by its position only, with no id, matching how the other
    /// simple-object senders address it.
    /// </summary>
    public void CallRpcInteractSuccessSimpleObject(Vector2 objectPos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcInteractSuccessSimpleObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccessSimpleObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectPos);
        SendRPCInternal(networkWriter, 0, "RpcInteractSuccessSimpleObject");
    }

    /// <summary>
    /// myAngle goes out as four raw floats (16 bytes), so the full rotation is sent rather than one
    /// angle. strength, offset, the other agent's id and myVelocity follow in that order.
    /// </summary>
    public void CallRpcKnockBack(Quaternion myAngle, float strength, bool offset, NetworkInstanceId otherAgentNetID, Vector2 myVelocity)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcKnockBack called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKnockBack);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAngle);
        networkWriter.Write(strength);
        networkWriter.Write(offset);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(myVelocity);
        SendRPCInternal(networkWriter, 0, "RpcKnockBack");
    }

    /// <summary>
    /// The whole list of names goes in one message under one hash. Its count travels in the stream
    /// ahead of the strings.
    /// </summary>
    public void CallRpcLoadedMutators(string[] challengesArray)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcLoadedMutators called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcLoadedMutators);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        GeneratedNetworkCode._WriteArrayString_None(networkWriter, challengesArray);
        SendRPCInternal(networkWriter, 0, "RpcLoadedMutators");
    }

    /// <summary>
    /// objectID may be a different object from the one whose netId heads the message. animNum is
    /// packed after it.
    /// </summary>
    public void CallRpcPlayObjectAnim(NetworkInstanceId objectID, int animNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcPlayObjectAnim called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayObjectAnim);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.WritePackedUInt32((uint)animNum);
        SendRPCInternal(networkWriter, 0, "RpcPlayObjectAnim");
    }

    /// <summary>
    /// Mixed layout: a string, a packed int, an id and a second string. The two strings sit at
    /// opposite ends, each with its own length prefix.
    /// </summary>
    public void CallRpcPlayQuestNotification(string notificationType, int myQuestNum, NetworkInstanceId myPlayerID, string extraString)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcPlayQuestNotification called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayQuestNotification);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(notificationType);
        networkWriter.WritePackedUInt32((uint)myQuestNum);
        networkWriter.Write(myPlayerID);
        networkWriter.Write(extraString);
        SendRPCInternal(networkWriter, 0, "RpcPlayQuestNotification");
    }

    /// <summary>
    /// A single id. The object that should get the marker is named explicitly rather than taken
    /// from the netId in the header.
    /// </summary>
    public void CallRpcRecreateQuestMarker(NetworkInstanceId objectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRecreateQuestMarker called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRecreateQuestMarker);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        SendRPCInternal(networkWriter, 0, "RpcRecreateQuestMarker");
    }

    /// <summary>
    /// The same one-Vector2 payload as CallRpcBuildFloor. The hash alone turns building into
    /// removal.
    /// </summary>
    public void CallRpcRemoveFloor(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveFloor called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveFloor);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcRemoveFloor");
    }

    /// <summary>
    /// Unlike CallRpcBuildObject, which sends a position and a name, removal names the object by
    /// its network id.
    /// </summary>
    public void CallRpcRemoveObject(NetworkInstanceId objectNetID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectNetID);
        SendRPCInternal(networkWriter, 0, "RpcRemoveObject");
    }

    /// <summary>
    /// An agent id followed by a packed amount. A negative shakedownAmount still round-trips
    /// through the uint cast.
    /// </summary>
    public void CallRpcRemoveShakedownPerson(NetworkInstanceId myAgentID, int shakedownAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveShakedownPerson called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveShakedownPerson);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        networkWriter.WritePackedUInt32((uint)shakedownAmount);
        SendRPCInternal(networkWriter, 0, "RpcRemoveShakedownPerson");
    }

    /// <summary>
    /// A shorter layout than CallRpcAddStatusEffect: the name, showText and cameFromClient, with no
    /// causing agent and no time.
    /// </summary>
    public void CallRpcRemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveStatusEffect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveStatusEffect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(statusEffectName);
        networkWriter.Write(showText);
        networkWriter.Write(cameFromClient);
        SendRPCInternal(networkWriter, 0, "RpcRemoveStatusEffect");
    }

    /// <summary>
    /// Same single-string layout as CallRpcAddTrait, so the hash is the only thing that separates
    /// adding from removing.
    /// </summary>
    public void CallRpcRemoveTrait(string traitName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveTrait called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveTrait);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(traitName);
        SendRPCInternal(networkWriter, 0, "RpcRemoveTrait");
    }

    /// <summary>
    /// Same one-Vector2 payload as CallRpcBuildWall. The client's action depends only on which hash
    /// is found.
    /// </summary>
    public void CallRpcRemoveWall(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRemoveWall called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRemoveWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcRemoveWall");
    }

    /// <summary>
    /// No payload. Everything the client needs has to come from the object named by the netId.
    /// </summary>
    public void CallRpcRespawnAsGhost()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcRespawnAsGhost called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRespawnAsGhost);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcRespawnAsGhost");
    }

    /// <summary>
    /// A bool, a packed int, then a bool. agentHealth sits between the two flags, so a reader that
    /// took the bools first would misread all three.
    /// </summary>
    public void CallRpcResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcResurrect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcResurrect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wasKnockedOut);
        networkWriter.WritePackedUInt32((uint)agentHealth);
        networkWriter.Write(isZombie);
        SendRPCInternal(networkWriter, 0, "RpcResurrect");
    }

    /// <summary>
    /// A single agent id. It may name a different object from the one in the header.
    /// </summary>
    public void CallRpcResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcResurrectFromKnockout called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcResurrectFromKnockout);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAgentID);
        SendRPCInternal(networkWriter, 0, "RpcResurrectFromKnockout");
    }

    /// <summary>
    /// myHealth is packed, so small positive health values take the fewest bytes.
    /// </summary>
    public void CallRpcReturnFromGhost(int myHealth)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcReturnFromGhost called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcReturnFromGhost);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)myHealth);
        SendRPCInternal(networkWriter, 0, "RpcReturnFromGhost");
    }

    /// <summary>
    /// The dialogue text goes first as a length-prefixed string, followed by importantText as a
    /// single byte.
    /// </summary>
    public void CallRpcSay(string myDialogue, bool importantText)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSay called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSay);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myDialogue);
        networkWriter.Write(importantText);
        SendRPCInternal(networkWriter, 0, "RpcSay");
    }

    /// <summary>
    /// type and importantText come before myNetID. Apart from the trailing id, the layout matches
    /// CallRpcSay.
    /// </summary>
    public void CallRpcSayDialogue(string type, bool importantText, NetworkInstanceId myNetID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSayDialogue called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSayDialogue);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(type);
        networkWriter.Write(importantText);
        networkWriter.Write(myNetID);
        SendRPCInternal(networkWriter, 0, "RpcSayDialogue");
    }

    /// <summary>
    /// The byte is widened to uint and packed. Any value from 0 to 255 fits, and the receiving side
    /// has to narrow it back to a byte.
    /// </summary>
    public void CallRpcScreenEffect(byte effectNameByte)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcScreenEffect called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcScreenEffect);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)effectNameByte);
        SendRPCInternal(networkWriter, 0, "RpcScreenEffect");
    }

    /// <summary>
    /// Three strings and then a packed int. Each string has its own length prefix, so the text can
    /// hold anything without disturbing myMessage4.
    /// </summary>
    public void CallRpcSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSendChatAnnouncement called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendChatAnnouncement);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        networkWriter.Write(myMessage2);
        networkWriter.Write(myMessage3);
        networkWriter.WritePackedUInt32((uint)myMessage4);
        SendRPCInternal(networkWriter, 0, "RpcSendChatAnnouncement");
    }

    /// <summary>
    /// Only the text is sent. The sender is identified by the netId in the header, not by anything
    /// in the message.
    /// </summary>
    public void CallRpcSendChatMessage(string myMessage)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSendChatMessage called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendChatMessage);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        SendRPCInternal(networkWriter, 0, "RpcSendChatMessage");
    }

    /// <summary>
    /// The same single-string layout as CallRpcSendChatMessage. The hash tells the client to treat
    /// the text as an emote.
    /// </summary>
    public void CallRpcSendChatMessageEmote(string myMessage)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSendChatMessageEmote called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendChatMessageEmote);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myMessage);
        SendRPCInternal(networkWriter, 0, "RpcSendChatMessageEmote");
    }

    /// <summary>
    /// myAimPoint is sent as two raw floats. Each call sends a separate message, so frequent calls
    /// mean as many messages.
    /// </summary>
    public void CallRpcSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSendHoldAttackAimPoint called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendHoldAttackAimPoint);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myAimPoint);
        SendRPCInternal(networkWriter, 0, "RpcSendHoldAttackAimPoint");
    }

    /// <summary>
    /// accuracyNum is packed. CallRpcSetAccuracyBackup sends the same layout under its own hash,
    /// and only that hash separates them.
    /// </summary>
    public void CallRpcSetAccuracy(int accuracyNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetAccuracy called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetAccuracy);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)accuracyNum);
        SendRPCInternal(networkWriter, 0, "RpcSetAccuracy");
    }

    /// <summary>
    /// Identical payload to CallRpcSetAccuracy, so the hash alone decides whether the main or the
    /// backup value changes on the client.
    /// </summary>
    public void CallRpcSetAccuracyBackup(int accuracyNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetAccuracyBackup called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetAccuracyBackup);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)accuracyNum);
        SendRPCInternal(networkWriter, 0, "RpcSetAccuracyBackup");
    }

    /// <summary>
    /// No payload. Turning the state off takes the separate CallRpcSetCopBotAccostingOff rather
    /// than a bool argument.
    /// </summary>
    public void CallRpcSetCopBotAccosting()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetCopBotAccosting called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetCopBotAccosting);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcSetCopBotAccosting");
    }

    /// <summary>
    /// The off counterpart to CallRpcSetCopBotAccosting, with the same empty payload under a
    /// different hash.
    /// </summary>
    public void CallRpcSetCopBotAccostingOff()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetCopBotAccostingOff called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetCopBotAccostingOff);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcSetCopBotAccostingOff");
    }

    /// <summary>
    /// enduranceNum is packed. The backup variant below has the same bytes after the hash.
    /// </summary>
    public void CallRpcSetEndurance(int enduranceNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetEndurance called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetEndurance);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)enduranceNum);
        SendRPCInternal(networkWriter, 0, "RpcSetEndurance");
    }

    /// <summary>
    /// The same packed int as CallRpcSetEndurance, distinguished only by its hash.
    /// </summary>
    public void CallRpcSetEnduranceBackup(int enduranceNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetEnduranceBackup called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetEnduranceBackup);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)enduranceNum);
        SendRPCInternal(networkWriter, 0, "RpcSetEnduranceBackup");
    }

    /// <summary>
    /// myGang is packed. Switching the state off uses CallRpcSetGangMuggingOff, which takes no
    /// argument.
    /// </summary>
    public void CallRpcSetGangMugging(int myGang)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetGangMugging called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetGangMugging);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)myGang);
        SendRPCInternal(networkWriter, 0, "RpcSetGangMugging");
    }

    /// <summary>
    /// Carries no gang number, so the off message cannot name which gang it refers to; only the
    /// object's netId is present.
    /// </summary>
    public void CallRpcSetGangMuggingOff()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetGangMuggingOff called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetGangMuggingOff);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcSetGangMuggingOff");
    }

    /// <summary>
    /// The other agent's id, a packed relationship type, then a bool. relType travels as a number,
    /// so both ends must agree on what each value means.
    /// </summary>
    public void CallRpcSetRel(NetworkInstanceId otherAgentID, int relType, bool justHitByAgent3)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetRel called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetRel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        networkWriter.WritePackedUInt32((uint)relType);
        networkWriter.Write(justHitByAgent3);
        SendRPCInternal(networkWriter, 0, "RpcSetRel");
    }

    /// <summary>
    /// speedNum is packed. CallRpcSetSpeedBackup writes the same layout under another hash.
    /// </summary>
    public void CallRpcSetSpeed(int speedNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetSpeed called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetSpeed);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)speedNum);
        SendRPCInternal(networkWriter, 0, "RpcSetSpeed");
    }

    /// <summary>
    /// Same layout as CallRpcSetSpeed. Only the hash tells the client to update the backup value.
    /// </summary>
    public void CallRpcSetSpeedBackup(int speedNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetSpeedBackup called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetSpeedBackup);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)speedNum);
        SendRPCInternal(networkWriter, 0, "RpcSetSpeedBackup");
    }

    /// <summary>
    /// Four bools, one byte each, in a fixed order: knockedOut, arrested, resurrect, noSFX.
    /// Swapping any two at a call site would still serialize without complaint.
    /// </summary>
    public void CallRpcSetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSetupDeath called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetupDeath);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(knockedOut);
        networkWriter.Write(arrested);
        networkWriter.Write(resurrect);
        networkWriter.Write(noSFX);
        SendRPCInternal(networkWriter, 0, "RpcSetupDeath");
    }

    /// <summary>
    /// A Vector2 followed by the liquid's name as a string, so the liquid type travels as text
    /// rather than as a code.
    /// </summary>
    public void CallRpcSpillLiquid(Vector2 pos, string liquidType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSpillLiquid called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSpillLiquid);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        networkWriter.Write(liquidType);
        SendRPCInternal(networkWriter, 0, "RpcSpillLiquid");
    }

    /// <summary>
    /// Only a position, with no liquid name, unlike CallRpcSpillLiquid.
    /// </summary>
    public void CallRpcSpillOoze(Vector2 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcSpillOoze called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSpillOoze);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcSpillOoze");
    }

    /// <summary>
    /// No payload. The hash alone marks the start of the event on the object named by the netId.
    /// </summary>
    public void CallRpcStartedFireGhostBlaster()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcStartedFireGhostBlaster called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStartedFireGhostBlaster);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcStartedFireGhostBlaster");
    }

    /// <summary>
    /// The bush is named by position only, as two raw floats. No object id is sent.
    /// </summary>
    public void CallRpcStopBushShaking(Vector2 objectPos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcStopBushShaking called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStopBushShaking);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectPos);
        SendRPCInternal(networkWriter, 0, "RpcStopBushShaking");
    }

    /// <summary>
    /// No payload, so the client has to know from its own state which hold attack to stop.
    /// </summary>
    public void CallRpcStopHoldAttack()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcStopHoldAttack called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStopHoldAttack);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcStopHoldAttack");
    }

    /// <summary>
    /// A single id naming the other agent. The controlling agent is the object named in the header.
    /// </summary>
    public void CallRpcStopMindControl(NetworkInstanceId otherAgentID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcStopMindControl called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcStopMindControl);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        SendRPCInternal(networkWriter, 0, "RpcStopMindControl");
    }

    /// <summary>
    /// Both positions are Vector3, three raw floats each, so together they take 24 bytes.
    /// bringOthers and enteringBuilding follow as one byte each.
    /// </summary>
    public void CallRpcTeleport(Vector3 pos, Vector3 oldPos, bool bringOthers, bool enteringBuilding)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTeleport called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTeleport);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        networkWriter.Write(oldPos);
        networkWriter.Write(bringOthers);
        networkWriter.Write(enteringBuilding);
        SendRPCInternal(networkWriter, 0, "RpcTeleport");
    }

    /// <summary>
    /// One Vector3 as three floats. The effect position is sent explicitly rather than taken from
    /// the object's transform on the client.
    /// </summary>
    public void CallRpcTeleportEffects(Vector3 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTeleportEffects called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTeleportEffects);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcTeleportEffects");
    }

    /// <summary>
    /// Same single-Vector3 layout as CallRpcTeleportEffects under its own hash.
    /// </summary>
    public void CallRpcTeleportReturnEffects(Vector3 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTeleportReturnEffects called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTeleportReturnEffects);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcTeleportReturnEffects");
    }

    /// <summary>
    /// The throw target is named by id. CallRpcThrowItemAtPos sends a Vector2 instead.
    /// </summary>
    public void CallRpcThrowItemAtObject(NetworkInstanceId attackObjectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcThrowItemAtObject called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcThrowItemAtObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(attackObjectID);
        SendRPCInternal(networkWriter, 0, "RpcThrowItemAtObject");
    }

    /// <summary>
    /// Sends an aim point as two floats rather than a target id. This is the position-based
    /// counterpart to CallRpcThrowItemAtObject.
    /// </summary>
    public void CallRpcThrowItemAtPos(Vector2 aimPosition)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcThrowItemAtPos called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcThrowItemAtPos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(aimPosition);
        SendRPCInternal(networkWriter, 0, "RpcThrowItemAtPos");
    }

    /// <summary>
    /// chunkID is packed, and onlyIndoors follows it as one byte.
    /// </summary>
    public void CallRpcTurnOffLights(int chunkID, bool onlyIndoors)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcTurnOffLights called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTurnOffLights);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)chunkID);
        networkWriter.Write(onlyIndoors);
        SendRPCInternal(networkWriter, 0, "RpcTurnOffLights");
    }

    /// <summary>
    /// Two strings, name then type. CallRpcUnlockAll, CallRpcUnlockAllEarly and CallRpcUnlockEarly
    /// send exactly the same layout, and only their hashes differ.
    /// </summary>
    public void CallRpcUnlock(string unlockName, string unlockType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUnlock called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnlock);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(unlockName);
        networkWriter.Write(unlockType);
        SendRPCInternal(networkWriter, 0, "RpcUnlock");
    }

    /// <summary>
    /// Same two-string payload as CallRpcUnlock. The hash alone selects this variant on the client.
    /// </summary>
    public void CallRpcUnlockAll(string unlockName, string unlockType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUnlockAll called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnlockAll);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(unlockName);
        networkWriter.Write(unlockType);
        SendRPCInternal(networkWriter, 0, "RpcUnlockAll");
    }

    /// <summary>
    /// Same two-string payload again, distinguished only by the kRpcRpcUnlockAllEarly hash.
    /// </summary>
    public void CallRpcUnlockAllEarly(string unlockName, string unlockType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUnlockAllEarly called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnlockAllEarly);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(unlockName);
        networkWriter.Write(unlockType);
        SendRPCInternal(networkWriter, 0, "RpcUnlockAllEarly");
    }

    /// <summary>
    /// The last of the four two-string unlock senders. The hash is the only thing that separates it
    /// from the others.
    /// </summary>
    public void CallRpcUnlockEarly(string unlockName, string unlockType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUnlockEarly called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnlockEarly);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(unlockName);
        networkWriter.Write(unlockType);
        SendRPCInternal(networkWriter, 0, "RpcUnlockEarly");
    }

    /// <summary>
    /// newState is sent as free text, so both ends must agree on the strings used.
    /// </summary>
    public void CallRpcUpdateQuest(string newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUpdateQuest called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateQuest);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(newState);
        SendRPCInternal(networkWriter, 0, "RpcUpdateQuest");
    }

    /// <summary>
    /// Two ids, questTargetObjectID first and then objectID. They have the same type, so swapping
    /// them at a call site would serialize without complaint.
    /// </summary>
    public void CallRpcUpdateQuestObjectStreamingSwap(NetworkInstanceId questTargetObjectID, NetworkInstanceId objectID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError((object)"RPC Function RpcUpdateQuestObjectStreamingSwap called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateQuestObjectStreamingSwap);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(questTargetObjectID);
        networkWriter.Write(objectID);
        SendRPCInternal(networkWriter, 0, "RpcUpdateQuestObjectStreamingSwap");
    }

    /// <summary>
    /// The cast assumes obj is an ObjectMult. Any other NetworkBehaviour passed in would throw
    /// InvalidCastException before the string is read.
    /// </summary>
    protected static void InvokeRpcRpcDisconnectNotify2(NetworkBehaviour obj, NetworkReader reader)
    {
        // On a dedicated server NetworkClient.active is false, so the message is logged and
        // dropped without reading anything. On a host the client is active, so it runs there as
        // well.
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDisconnectNotify2 called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDisconnectNotify2(reader.ReadString());
    }

    /// <summary>
    /// Reads exactly one Vector3, three floats. Those must be the next bytes in the reader.
    /// </summary>
    protected static void InvokeRpcRpcDoOnStartClient(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDoOnStartClient called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDoOnStartClient(reader.ReadVector3());
    }

    /// <summary>
    /// Reads nothing from the reader, so it relies on the message carrying no arguments.
    /// </summary>
    protected static void InvokeRpcRpcDoOnStartHost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDoOnStartHost called on server.");
            return;
        }
        ((ObjectMult)obj).RpcDoOnStartHost();
    }

    /// <summary>
    /// No reads. Whatever the message holds beyond its header is ignored.
    /// </summary>
    protected static void InvokeRpcRpcServerQuit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcServerQuit called on server.");
            return;
        }
        ((ObjectMult)obj).RpcServerQuit();
    }

    /// <summary>
    /// No reads. The call depends only on which object the message reached.
    /// </summary>
    protected static void InvokeRpcRpcStartEndingCinematic(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStartEndingCinematic called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStartEndingCinematic();
    }

    /// <summary>
    /// Same empty read as RpcStartEndingCinematic, registered under its own hash.
    /// </summary>
    protected static void InvokeRpcRpcStartEndingCinematic2(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStartEndingCinematic2 called on server.");
            return;
        }
        ((ObjectMult)obj).RpcStartEndingCinematic2();
    }

    /// <summary>
    /// C# evaluates arguments left to right, so the string is read before the packed int. The (int)
    /// cast turns a packed value such as 4294967295 back into -1.
    /// </summary>
    protected static void InvokeRpcRpcSuccessfulReconnect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSuccessfulReconnect called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSuccessfulReconnect(reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// No connection is read from the stream. ClientScene.readyConnection, this client's own
    /// connection, fills the first parameter.
    /// </summary>
    protected static void InvokeRpcTargetCheckIfOnHomeBaseCharacterSelect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetCheckIfOnHomeBaseCharacterSelect called on server.");
            return;
        }
        ((ObjectMult)obj).TargetCheckIfOnHomeBaseCharacterSelect(ClientScene.readyConnection);
    }

    /// <summary>
    /// Like every TargetRpc receiver here, this passes ClientScene.readyConnection and reads
    /// nothing else.
    /// </summary>
    protected static void InvokeRpcTargetGotAllQuests(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetGotAllQuests called on server.");
            return;
        }
        ((ObjectMult)obj).TargetGotAllQuests(ClientScene.readyConnection);
    }

    /// <summary>
    /// No arguments beyond the connection, which comes from ClientScene.readyConnection rather than
    /// from the message.
    /// </summary>
    protected static void InvokeRpcTargetPlayerReady(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetPlayerReady called on server.");
            return;
        }
        ((ObjectMult)obj).TargetPlayerReady(ClientScene.readyConnection);
    }

    /// <summary>
    /// Reads nothing. The connection argument is filled from ClientScene.readyConnection.
    /// </summary>
    protected static void InvokeRpcTargetReadyForObjects(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetReadyForObjects called on server.");
            return;
        }
        ((ObjectMult)obj).TargetReadyForObjects(ClientScene.readyConnection);
    }

    /// <summary>
    /// Reads a single id, then an id array whose length comes from the stream. The single id is
    /// read first because C# evaluates the arguments in order.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveAllSlaveOwners(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveAllSlaveOwners called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveAllSlaveOwners(ClientScene.readyConnection, reader.ReadNetworkId(), GeneratedNetworkCode._ReadArrayNetworkInstanceId_None(reader));
    }

    /// <summary>
    /// Twenty-one reads, run strictly left to right. The first six follow the same sequence as
    /// TargetRetrieveLoadLevelStuff3, the next six Vector2 arrays the same as
    /// TargetRetrieveLoadLevelStuff4, and the last nine the same as TargetRetrieveLoadLevelStuff5.
    /// A single type mismatch anywhere shifts every read after it.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveLoadLevelStuff(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveLoadLevelStuff(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize(), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadString(), reader.ReadBoolean(), reader.ReadSingle(), reader.ReadBoolean());
    }

    /// <summary>
    /// A packed int, four Vector2 arrays, then a length-prefixed byte array read by
    /// ReadBytesAndSize, in exactly that sequence.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveLoadLevelStuff3(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff3 called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveLoadLevelStuff3(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBytesAndSize());
    }

    /// <summary>
    /// Six Vector2 arrays back to back. Each array's length comes from the stream, so they may
    /// differ in size.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveLoadLevelStuff4(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff4 called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveLoadLevelStuff4(ClientScene.readyConnection, GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader));
    }

    /// <summary>
    /// Nine reads: a string array, two Vector2 arrays, an int array, another string array, then a
    /// string, a bool, a float and a bool, in that order.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveLoadLevelStuff5(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff5 called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveLoadLevelStuff5(ClientScene.readyConnection, GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadString(), reader.ReadBoolean(), reader.ReadSingle(), reader.ReadBoolean());
    }

    /// <summary>
    /// The same nine reads as TargetRetrieveLoadLevelStuff5, followed by an int array and a Vector2
    /// array. A sender must write the extra two after the shared nine.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveLoadLevelStuff5Streaming(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveLoadLevelStuff5Streaming called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveLoadLevelStuff5Streaming(ClientScene.readyConnection, GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader), reader.ReadString(), reader.ReadBoolean(), reader.ReadSingle(), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayInt32_None(reader), GeneratedNetworkCode._ReadArrayVector2_None(reader));
    }

    /// <summary>
    /// Twenty reads in order: a packed int, a string, five ids, six strings and then seven packed
    /// ints. Each int is cast back from uint, so negative values survive.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveQuests(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveQuests called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveQuests(ClientScene.readyConnection, (int)reader.ReadPackedUInt32(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Two string arrays read back to back. Each array carries its own length in the stream.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveSyringes(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveSyringes called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveSyringes(ClientScene.readyConnection, GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// An id, then a string array. The id is read first because argument evaluation is left to
    /// right.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveTraits(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveTraits called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveTraits(ClientScene.readyConnection, reader.ReadNetworkId(), GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// The chunk ids arrive as an Int16 array, so each one fits in the short range of -32768 to
    /// 32767.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveUsedChunks(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetRetrieveUsedChunks called on server.");
            return;
        }
        ((ObjectMult)obj).TargetRetrieveUsedChunks(ClientScene.readyConnection, GeneratedNetworkCode._ReadArrayInt16_None(reader));
    }

    /// <summary>
    /// Four strings read in order. They share a type, so a sender writing them in a different order
    /// would go undetected.
    /// </summary>
    protected static void InvokeRpcTargetSetNewCharacterEveryLevel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetSetNewCharacterEveryLevel called on server.");
            return;
        }
        ((ObjectMult)obj).TargetSetNewCharacterEveryLevel(ClientScene.readyConnection, reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString());
    }
}
