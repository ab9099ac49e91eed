/*
 * Builds ObjectMult's entries in UNET's shared handler table, once per process. The static
 * constructor gives each static kCmd, kRpc and kTargetRpc field a fixed integer, then right away
 * registers, under that same integer, the static Invoke method that unpacks that message.
 * Client-to-server commands go in first through RegisterCommandDelegate. Server-to-client Rpcs and
 * the single-connection TargetRpcs follow through RegisterRpcDelegate. Every call names
 * typeof(ObjectMult) as the receiving component class. A closing call records the script name and
 * channel for the CRC check. Nothing here sends or handles a message; later dispatch only looks up
 * what this code stores.
 */
using Rewired;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Runs once per process, before the first ObjectMult is created or any static member of it is
    /// read. So the handler table holds these entries only from that point on. Every entry goes
    /// into one table that UNET shares across all NetworkBehaviour types and keys by the integer ID
    /// alone. A later registration of an ID already in that table is ignored without error, so a
    /// clash with any other class keeps whichever was registered first. Any exception thrown in
    /// this constructor leaves the type unusable for the rest of the process.
    /// </summary>
    static ObjectMult()
    {
        // The number is the wire identity of this command, not the method name. Peers running
        // different builds must agree on every value. A value the receiving side lacks finds no
        // receiver, and UNET logs an error and drops the message. Renaming the field or the
        // handler must keep the number exactly as it is.
        kCmdCmdProvideWalkingToServer = -1245200475;
        // Each pair of lines sets the static ID field and then registers it. The field must be
        // assigned first because the call reads it. The typeof argument decides which component on
        // a receiving object gets the call. The handler is a static method of the shared delegate
        // shape, taking that component and a reader. It must read arguments in the same order and
        // types the sender wrote them, or every later field comes out wrong.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideWalkingToServer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdProvideWalkingToServer));
        // 361686926 is positive, while the walking ID above is negative. The sign means nothing to
        // the lookup, which matches the whole 32-bit value for equality. Any int from int.MinValue
        // to int.MaxValue is an ordinary key. A new ID therefore needs no particular range, only a
        // value that no other registration in the process already holds.
        kCmdCmdProvideRotationToServer = 361686926;
        // Every handler here has the same delegate type, so pairing an ID with the wrong Invoke
        // method still compiles. The mistake shows only as the wrong handler running and reading a
        // payload laid out for another call. When editing a line, check that the name after kCmd
        // matches the name after Invoke.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideRotationToServer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdProvideRotationToServer));
        // Nothing in the call links 209907054 to the text of kCmdCmdProvideInfluenceAngleToServer
        // or of its Invoke method. The names only help a reader pair a field with its handler.
        // Dispatch uses just the integer and the delegate passed beside it, so renaming either
        // member leaves the wire behaviour unchanged, as long as the number and the delegate
        // target stay together.
        kCmdCmdProvideInfluenceAngleToServer = 209907054;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdProvideInfluenceAngleToServer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdProvideInfluenceAngleToServer));
        // The melee attack commands come in object and position forms, each split into a player
        // command and an NPC command. That gives four keys: 1299706556, -9086055, -994583561 and
        // -195205062. None is derived from another, so editing one leaves the other three where
        // they are. A peer that sends the position form reaches only the position reader.
        kCmdCmdAttackMeleeObject = 1299706556;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackMeleeObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackMeleeObject));
        kCmdCmdNPCAttackMeleeObject = -9086055;
        // The NPC form is a distinct key from the player form above it. The two are dispatched
        // independently, and a message sent under one ID always runs that ID's handler, whichever
        // form the sender meant.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCAttackMeleeObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCAttackMeleeObject));
        // C# allows only one static constructor per class across all of its partial declarations.
        // Every further registration for ObjectMult therefore has to go inside this one body, and
        // a second static ObjectMult() in another part of the class would not compile.
        kCmdCmdAttackMeleePos = -994583561;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackMeleePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackMeleePos));
        // In this name NPC comes before the verb, as in kCmdCmdNPCAttackMeleeObject. In
        // kCmdCmdAttackProjectileObjectNPC further down, it comes after the noun. A search for
        // every NPC form of a command has to try both spellings, because the fields and Invoke
        // methods are named exactly as they stand.
        kCmdCmdNPCAttackMeleePos = -195205062;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCAttackMeleePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCAttackMeleePos));
        // 2142008127 lies 5,475,520 below int.MaxValue (2147483647 - 2142008127), and -2059895006
        // on the next entry is close to the negative end. Both are plain int literals that fit the
        // key type. An ID written beyond either end would not compile as an int literal; it would
        // not quietly wrap round to another key.
        kCmdCmdAttackProjectileObject = 2142008127;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectileObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackProjectileObject));
        kCmdCmdAttackProjectileObjectNPC = -2059895006;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectileObjectNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackProjectileObjectNPC));
        // The four projectile position keys, 1466425940, 2142144497, 1954272998 and -1049933879,
        // are registered in the order plain, NPC, NPC More, plain More. Lookup does not depend on
        // that order, so regrouping these lines changes nothing on the wire. What matters is that
        // each More form keeps its own Invoke method, and that this method reads what its own
        // sender writes.
        kCmdCmdAttackProjectilePos = 1466425940;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectilePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackProjectilePos));
        kCmdCmdNPCAttackProjectilePos = 2142144497;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCAttackProjectilePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCAttackProjectilePos));
        // The delegate wraps a static method, so no ObjectMult instance has to exist while this
        // constructor runs, and a static constructor has none to offer. The receiving component is
        // handed to the handler only when a message for this key is dispatched.
        kCmdCmdNPCAttackProjectilePosMore = 1954272998;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCAttackProjectilePosMore, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCAttackProjectilePosMore));
        kCmdCmdAttackProjectilePosMore = -1049933879;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAttackProjectilePosMore, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAttackProjectilePosMore));
        // The hold attack commands, -580299048 for stopping and 68322377 for the aim point, have
        // Rpc entries of the same names in the second block, at -2006381522 and 1904903071. A
        // command and its same-named Rpc are two keys with two handlers. Changing the argument
        // list of one leaves the other reading its old layout.
        kCmdCmdStopHoldAttack = -580299048;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopHoldAttack, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopHoldAttack));
        // Every call in this constructor passes typeof(ObjectMult) rather than the base class
        // ObjectMultPlayfield, so these entries belong to this class alone. A component that is
        // only an ObjectMultPlayfield is not of the registered class and is not chosen to run
        // them.
        kCmdCmdSendHoldAttackAimPoint = 68322377;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSendHoldAttackAimPoint, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSendHoldAttackAimPoint));
        // The throw commands ThrowItem and NPCThrowItem have no Rpc of the same name. The Rpc
        // block holds ThrowItemAtObject and ThrowItemAtPos instead. The names do not line up one
        // to one across the two blocks, so a command's client-side counterpart cannot be found by
        // matching suffixes; the link, if any, lies in the handlers.
        kCmdCmdThrowItem = -1995189142;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdThrowItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdThrowItem));
        kCmdCmdNPCThrowItem = -1788712377;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCThrowItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCThrowItem));
        // Each hit target below comes in a player form and an NPC form, with one exception noted
        // by its name alone. Every form is its own entry, so adding a target needs both IDs
        // registered on server and clients. A form left unregistered is dropped with an error when
        // it arrives.
        kCmdCmdMeleeHitAgent = -792571497;
        // MeleeHitAgent and MeleeHitAgentNPC are -792571497 and -2062163510. Here NPC follows the
        // noun, unlike NPCThrowItem above, and the two values share no pattern. The NPC ID of any
        // pair has to be read from its own line; it cannot be worked out from the player ID.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitAgent));
        kCmdCmdMeleeHitAgentNPC = -2062163510;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitAgentNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitAgentNPC));
        // The melee against melee pair, -781542394 and 88329467, follows the same rule: a message
        // under either number runs only the Invoke method registered with that number. Removing
        // just one of the two registrations leaves the other working, and makes the removed form
        // fail when it arrives.
        kCmdCmdMeleeHitMelee = -781542394;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitMelee, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitMelee));
        kCmdCmdMeleeHitMeleeNPC = 88329467;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitMeleeNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitMeleeNPC));
        // No Rpc is named after the ObjectReal commands; the Rpc block has MeleeHitObjectFake at
        // 755666488 instead. Real and Fake are separate names with separate keys, and nothing
        // links them during dispatch.
        kCmdCmdMeleeHitObjectReal = 506918443;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitObjectReal, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitObjectReal));
        kCmdCmdMeleeHitObjectRealNPC = 502400182;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitObjectRealNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitObjectRealNPC));
        // MeleeHitItem at -856599999 and MeleeHitWall at -856200968 are 399,031 apart, close
        // enough to mistype one for the other. Swapping them would register valid keys for the
        // wrong handlers without any error, so a changed value here is worth checking against both
        // lines.
        kCmdCmdMeleeHitItem = -856599999;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitItem));
        kCmdCmdMeleeHitItemNPC = 1725180128;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitItemNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitItemNPC));
        kCmdCmdMeleeHitWall = -856200968;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitWall));
        kCmdCmdMeleeHitWallNPC = 727810761;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitWallNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitWallNPC));
        // MeleeHitAftermath has no NPC form. It is the only melee hit name that also has an Rpc of
        // the same name, at 317224800, so it is the one name in this group registered on both
        // kinds, with two readers to keep in step.
        kCmdCmdMeleeHitAftermath = -1076284298;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMeleeHitAftermath, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMeleeHitAftermath));
        // The bullet hit entries follow the same player and NPC pairing as the melee hits, and the
        // wall entry here has no NPC partner. Each pair member reads its own arguments, so the two
        // forms cannot be merged without changing both the IDs and the readers together.
        kCmdCmdBulletHitAgent = -1271286877;
        // BulletHitAgent at -1271286877 and BulletHitAgentNPC at 114340926 open the bullet group.
        // No bullet hit name appears in the Rpc block. Every entry from here down to the wall
        // command is therefore a command only, read by its command handler alone.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitAgent));
        kCmdCmdBulletHitAgentNPC = 114340926;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitAgentNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitAgentNPC));
        // The TickEnd forms add two more keys, 1958974683 and -200759290, beside the plain agent
        // hit pair. A sender that picks TickEnd reaches a different reader from the plain form.
        // Each of the four agent hit handlers must read exactly the fields its own sender writes,
        // however alike the forms look.
        kCmdCmdBulletHitAgentTickEnd = 1958974683;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitAgentTickEnd, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitAgentTickEnd));
        kCmdCmdBulletHitAgentTickEndNPC = -200759290;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitAgentTickEndNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitAgentTickEndNPC));
        kCmdCmdBulletHitObjectReal = 478608287;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitObjectReal, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitObjectReal));
        kCmdCmdBulletHitObjectRealNPC = -1071867198;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitObjectRealNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitObjectRealNPC));
        // BulletHitItem, BulletHitFire and BulletHitWall sit at -1287684427, -1287783976 and
        // -1287285396, all within 498,580 of each other. Close values are still unrelated keys.
        // Swapping two of them between lines compiles and registers cleanly, but hands each
        // message to the wrong reader.
        kCmdCmdBulletHitItem = -1287684427;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitItem));
        kCmdCmdBulletHitItemNPC = 1241200620;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitItemNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitItemNPC));
        kCmdCmdBulletHitFire = -1287783976;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitFire, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitFire));
        kCmdCmdBulletHitFireNPC = -1724463639;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitFireNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitFireNPC));
        // BulletHitWall is the one bullet hit target here without an NPC partner. An NPC wall form
        // sent on the wire would need its own new ID and Invoke method, registered on every peer
        // like the other NPC entries.
        kCmdCmdBulletHitWall = -1287285396;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBulletHitWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBulletHitWall));
        // The three touch commands have no Rpc counterparts. 187572348 and the two consecutive
        // values below are each read only through their own command handlers, and no Rpc key
        // depends on them.
        kCmdCmdAgentTouchAgent = 187572348;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentTouchAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentTouchAgent));
        kCmdCmdAgentTouchAgent2 = 1519775542;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentTouchAgent2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentTouchAgent2));
        // This ID differs by one from the one above. Each is still a separate key, and the lookup
        // gives their closeness no meaning. Changing either one alone breaks only its own message.
        kCmdCmdAgentTouchAgent3 = 1519775543;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentTouchAgent3, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentTouchAgent3));
        // DestroyObjectSimple is registered on both kinds: -457485572 here and -1325038746 in the
        // Rpc block. DestroyHoistingObject at -528158359 is a command only. A client that receives
        // the Rpc runs InvokeRpcRpcDestroyObjectSimple, never the command handler, even though the
        // names share a suffix.
        kCmdCmdDestroyObjectSimple = -457485572;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyObjectSimple, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyObjectSimple));
        kCmdCmdDestroyHoistingObject = -528158359;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyHoistingObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyHoistingObject));
        // AgentJump has an Rpc twin at 261918478, but AgentJumpBattle at 729994236 does not. A
        // change to the Battle payload involves only its sender and InvokeCmdCmdAgentJumpBattle;
        // no Rpc reader is named for it.
        kCmdCmdAgentJump = 1854849572;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentJump, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentJump));
        kCmdCmdAgentJumpBattle = 729994236;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentJumpBattle, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentJumpBattle));
        // GoUnderwater and LandOnLand are commands with no same-named Rpc. Their IDs, 1497989462
        // and -1048037628, still sit in the same table as every Rpc ID, so a new Rpc must avoid
        // these values as well.
        kCmdCmdGoUnderwater = 1497989462;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdGoUnderwater, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdGoUnderwater));
        kCmdCmdLandOnLand = -1048037628;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdLandOnLand, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdLandOnLand));
        // KnockBack is on both kinds: 236556588 as a command and -1356374506 as an Rpc. The two
        // readers are separate methods, InvokeCmdCmdKnockBack and InvokeRpcRpcKnockBack, and an
        // argument added to one is not seen by the other.
        kCmdCmdKnockBack = 236556588;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdKnockBack, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdKnockBack));
        // The interact commands are Interact, InteractSimpleObject, InteractFar, StopInteract and
        // StopInteractSimpleObject. Only InteractFar and StopInteract reuse their names in the Rpc
        // block. The other Rpc interact names, such as InteractSuccess and InteractFail, have no
        // command of the same name.
        kCmdCmdInteract = 1793492677;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdInteract, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdInteract));
        kCmdCmdInteractSimpleObject = 301403894;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdInteractSimpleObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdInteractSimpleObject));
        kCmdCmdInteractFar = 547248658;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdInteractFar, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdInteractFar));
        // StopInteract is 2145317223 here, 2,166,424 below int.MaxValue, and -2066217923 in the
        // Rpc block. The two are separate keys even though the names match after the prefix.
        kCmdCmdStopInteract = 2145317223;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopInteract, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopInteract));
        kCmdCmdStopInteractSimpleObject = -1567975784;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopInteractSimpleObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopInteractSimpleObject));
        // BecomeHidden and BecomeNotHidden are two commands, -1331311776 and -1251936025, not one
        // command carrying a flag. The Rpc block registers BecomeHidden only, at -1247879626; no
        // Rpc is named BecomeNotHidden.
        kCmdCmdBecomeHidden = -1331311776;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBecomeHidden, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBecomeHidden));
        kCmdCmdBecomeNotHidden = -1251936025;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBecomeNotHidden, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBecomeNotHidden));
        // NPCPickUp has only an NPC form, with no plain PickUp command beside it, so this is the
        // one key for that message. The start and stop operating commands that follow are commands
        // only, with no Rpc of either name.
        kCmdCmdNPCPickUp = 1719160366;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdNPCPickUp, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdNPCPickUp));
        kCmdCmdStartOperating = 915015758;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartOperating, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStartOperating));
        kCmdCmdStopOperating = -1054416848;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopOperating, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopOperating));
        // Each object action variant has its own key and reader: plain at 935687012, then the
        // forms named for an extra string, float, object ID, and object ID with float. A sender
        // must choose the variant whose reader expects the value it writes. The table offers no
        // fallback from one variant to another.
        kCmdCmdObjectAction = 935687012;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectAction, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdObjectAction));
        kCmdCmdObjectActionExtraString = 781812285;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraString, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdObjectActionExtraString));
        kCmdCmdObjectActionExtraFloat = -1926690128;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraFloat, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdObjectActionExtraFloat));
        kCmdCmdObjectActionExtraObjectID = -2002182202;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraObjectID, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdObjectActionExtraObjectID));
        kCmdCmdObjectActionExtraObjectIDAndFloat = -1881955157;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdObjectActionExtraObjectIDAndFloat, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdObjectActionExtraObjectIDAndFloat));
        // SpecialAbility is a command here and an Rpc at 1337997526. The Rpc block adds
        // StopSpecialAbility at -53737736, which has no command. AddSpecialAbility further down is
        // yet another command, at -260845181.
        kCmdCmdSpecialAbility = -1530887296;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpecialAbility, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpecialAbility));
        // EnslaveAnnoy, ClientUseItem, GiveFollowersHealth, AgentGoHere and AgentAttack are
        // commands with no same-named Rpc. AgentGoHere's 6473070 is small beside its neighbours,
        // but it is as much a key in the shared table as any other, and no later command or Rpc
        // may reuse it.
        kCmdCmdEnslaveAnnoy = 1603808876;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEnslaveAnnoy, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdEnslaveAnnoy));
        kCmdCmdClientUseItem = -433486912;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdClientUseItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdClientUseItem));
        kCmdCmdGiveFollowersHealth = 819316625;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdGiveFollowersHealth, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdGiveFollowersHealth));
        kCmdCmdAgentGoHere = 6473070;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentGoHere, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentGoHere));
        kCmdCmdAgentAttack = -159377730;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentAttack, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentAttack));
        // TakeItemFromChest, TakeItemFromShop and TakeItemFromAgent each have a same-named Rpc, at
        // 1753011608, -1882636929 and 1751134620. The Rpc block also registers
        // MakeChestNonInteractable between the chest and shop entries; that key has no command of
        // its name.
        kCmdCmdTakeItemFromChest = 359502510;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromChest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTakeItemFromChest));
        kCmdCmdTakeItemFromShop = -1511946839;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromShop, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTakeItemFromShop));
        kCmdCmdTakeItemFromAgent = 357625522;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTakeItemFromAgent));
        // SpawnExplosion pairs with an Rpc at 117823615. The two explosion hit commands that
        // follow have none. The Rpc block's SpawnParticleEffect at -379599731 is an unrelated name
        // with its own key.
        kCmdCmdSpawnExplosion = 1543906089;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnExplosion, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnExplosion));
        kCmdCmdExplosionHitObject = 3753708;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExplosionHitObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdExplosionHitObject));
        // The numbered form is a separate message with its own ID and handler. Both forms must
        // stay registered while any peer may still send the first.
        kCmdCmdExplosionHitObject2 = 116364998;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExplosionHitObject2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdExplosionHitObject2));
        // The fire commands FireAddTimesDamaged, DestroyFire, SpawnFire and SpawnFireSimple, and
        // SpawnGas after them, have no same-named Rpc. SpawnFire at -1112192606 and
        // SpawnFireSimple at -1775688204 are two keys. A sender picks one reader or the other by
        // the ID it writes, not by anything inside the payload.
        kCmdCmdFireAddTimesDamaged = 1383004907;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFireAddTimesDamaged, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFireAddTimesDamaged));
        kCmdCmdDestroyFire = 1015320161;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyFire, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyFire));
        kCmdCmdSpawnFire = -1112192606;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnFire, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnFire));
        kCmdCmdSpawnFireSimple = -1775688204;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnFireSimple, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnFireSimple));
        kCmdCmdSpawnGas = -1005707795;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnGas, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnGas));
        // In the item commands from here to HideGun, these names also appear in the Rpc block:
        // AddItem, TakeItemFromPlayer, DestroyInvItem, DestroyInvItemByName, the three equip
        // forms, the two unequip forms and HideGun. The rest, such as GiveItem, DropItem and the
        // spill commands, have no Rpc of their names.
        kCmdCmdMakeNonFunctional = -1811476045;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMakeNonFunctional, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMakeNonFunctional));
        kCmdCmdDestroyItemFromClient = -1319269901;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyItemFromClient, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyItemFromClient));
        // The player start commands for items and traits, 144052467 and -1141199862, are separate
        // from AddItem at 1522954469 and AddTrait at -22956420. Each has its own reader, so a
        // change to a start payload does not reach the single item or single trait readers.
        kCmdCmdAddItemsPlayerStart = 144052467;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddItemsPlayerStart, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddItemsPlayerStart));
        kCmdCmdAddTraitsPlayerStart = -1141199862;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddTraitsPlayerStart, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddTraitsPlayerStart));
        kCmdCmdAddItem = 1522954469;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddItem));
        kCmdCmdGiveItem = -1778623917;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdGiveItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdGiveItem));
        // TakeItemFromPlayer and TakeItemFromPlayerFail are two keys, -1364564780 and -693819886.
        // The Rpc block has only TakeItemFromPlayer, at -1115455702, so the Fail form exists on
        // the command kind alone.
        kCmdCmdTakeItemFromPlayer = -1364564780;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromPlayer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTakeItemFromPlayer));
        kCmdCmdTakeItemFromPlayerFail = -693819886;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTakeItemFromPlayerFail, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTakeItemFromPlayerFail));
        kCmdCmdDropItem = 790232881;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDropItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDropItem));
        // SpillItem and SpillMultipleItems have separate keys and readers. The Rpc spill names,
        // SpillLiquid, SpillOoze and AgentSpillOil, are unrelated to them for dispatch.
        kCmdCmdSpillItem = 1376201392;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpillItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpillItem));
        kCmdCmdSpillMultipleItems = -885969773;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpillMultipleItems, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpillMultipleItems));
        // DestroyInvItem at 756882073 and DestroyInvItemByName at -1704401029 are both mirrored in
        // the Rpc block, at -669200401 and 1466221649. The ByName forms are separate messages: a
        // sender using the ByName ID reaches the ByName reader on each kind, never the plain one.
        kCmdCmdDestroyInvItem = 756882073;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyInvItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyInvItem));
        kCmdCmdDestroyInvItemByName = -1704401029;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyInvItemByName, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyInvItemByName));
        kCmdCmdDepleteMelee = 1969038282;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDepleteMelee, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDepleteMelee));
        // The three equip commands map one to one onto Rpcs of the same names: EquipItem to
        // -1256411746, EquipItemWithContent to -670188459 and EquipTossItem to -600192807. A new
        // variant sent on both kinds needs two registrations with two distinct values.
        kCmdCmdEquipItem = 336519348;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEquipItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdEquipItem));
        kCmdCmdEquipItemWithContent = 454156159;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEquipItemWithContent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdEquipItemWithContent));
        kCmdCmdEquipTossItem = 1108377839;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEquipTossItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdEquipTossItem));
        // UnequipArmor and UnequipArmorHead are distinct keys on both kinds; the Head form is not
        // a parameter of the plain one. Their Rpc values are -374657491 and -1493134931.
        kCmdCmdUnequipArmor = -458089641;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdUnequipArmor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdUnequipArmor));
        kCmdCmdUnequipArmorHead = -1122444841;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdUnequipArmorHead, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdUnequipArmorHead));
        // HideGun pairs with the Rpc 2058771865. IdentifySyringe, FillWaterPistol and
        // DestroyExtraLight sit near that Rpc in the second block but have no commands here.
        kCmdCmdHideGun = -710517201;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdHideGun, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdHideGun));
        // Each stat has a plain and a Backup command, four stats giving eight entries. The Rpc
        // block mirrors them with eight more. A Backup entry is dispatched independently of its
        // plain partner, so both numbers must stay fixed on every build.
        kCmdCmdSetStrength = -1811152940;
        // SetStrength is -1811152940 here and 685390398 as an Rpc. SetStrengthBackup is
        // -1180749130 here and 212759968 there. One stat thus uses four keys and four Invoke
        // methods, and a change to what is sent for it has to reach each of those readers that
        // carries it.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetStrength, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetStrength));
        kCmdCmdSetStrengthBackup = -1180749130;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetStrengthBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetStrengthBackup));
        // A Backup value is not the plain value plus any fixed offset. Plain and Backup differ by
        // 630,403,810 for strength (1811152940 - 1180749130) and by 652,200,162 for accuracy
        // (1439209332 - 787009170).
        kCmdCmdSetAccuracy = -1439209332;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetAccuracy, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetAccuracy));
        kCmdCmdSetAccuracyBackup = -787009170;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetAccuracyBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetAccuracyBackup));
        // Endurance and speed complete the set, with gaps of 989,295,330 and 435,610,338 between
        // plain and Backup. Each of the eight values has to be copied exactly, because none can be
        // rebuilt from another.
        kCmdCmdSetEndurance = -1722108716;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetEndurance, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetEndurance));
        kCmdCmdSetEnduranceBackup = -732813386;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetEnduranceBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetEnduranceBackup));
        kCmdCmdSetSpeed = -1667518060;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetSpeed, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetSpeed));
        kCmdCmdSetSpeedBackup = -1231907722;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetSpeedBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetSpeedBackup));
        // The command and Rpc for the same health change are two separate entries, here
        // -1968337093 and, further down, -1884904943. Both must exist on every peer: the command
        // is handled only on the server and the Rpc only on clients.
        kCmdCmdChangeHealth = -1968337093;
        // The health sets do not mirror each other. The command side has ChangeHealth and
        // ChangeHealthNPC. The Rpc side has ChangeHealth and ChangeHealthFromServer at 1259546750,
        // which has no command, and no NPC Rpc at all.
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangeHealth, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdChangeHealth));
        kCmdCmdChangeHealthNPC = 458232230;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangeHealthNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdChangeHealthNPC));
        // ChangePlayerHealthBar is mirrored by the Rpc 136970785, which is separate from the Rpc
        // ChangeHealth. The health bar and health messages are therefore different keys on each
        // kind, each with its own reader.
        kCmdCmdChangePlayerHealthBar = 631915575;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangePlayerHealthBar, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdChangePlayerHealthBar));
        // ChangeHealthMax at 458231849 and ChangeHealthNPC at 458232230 differ by only 381. Typing
        // one where the other belongs would register without error and send max health messages to
        // the NPC health reader, or the reverse.
        kCmdCmdChangeHealthMax = 458231849;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdChangeHealthMax, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdChangeHealthMax));
        // DamageObject and DamageObjectNPC are commands only. DamageSimpleObject at -1894371729
        // also has an Rpc at -1645262651, so of the three damage names only the simple one has a
        // reader on the Rpc kind.
        kCmdCmdDamageObject = 2011274397;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDamageObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDamageObject));
        kCmdCmdDamageObjectNPC = -1213107964;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDamageObjectNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDamageObjectNPC));
        kCmdCmdDamageSimpleObject = -1894371729;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDamageSimpleObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDamageSimpleObject));
        // AddSpecialAbility is a command only. AddTrait and RemoveTrait pair with Rpcs at
        // -74341294 and 895944549. RetrieveTraits at 1759799504 pairs instead with the TargetRpc
        // kTargetRpcTargetRetrieveTraits at -802987901, not with a plain Rpc.
        kCmdCmdAddSpecialAbility = -260845181;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddSpecialAbility, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddSpecialAbility));
        kCmdCmdAddTrait = -22956420;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddTrait, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddTrait));
        kCmdCmdRemoveTrait = -1600598789;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveTrait, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRemoveTrait));
        kCmdCmdRetrieveTraits = 1759799504;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveTraits, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveTraits));
        // AddStatusEffect has a player command at 152648693 and an NPC command at -813075796. The
        // Rpc block has one AddStatusEffect, at -1106235041, plus AddStatusEffectSpecial at
        // -510120358. RemoveStatusEffect pairs one to one: 1976739990 with -2069118228.
        kCmdCmdAddStatusEffect = 152648693;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddStatusEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddStatusEffect));
        kCmdCmdAddStatusEffectNPC = -813075796;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddStatusEffectNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddStatusEffectNPC));
        kCmdCmdRemoveStatusEffect = 1976739990;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveStatusEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRemoveStatusEffect));
        // BecomeSuperSpecial and SetSuperSpecial are two commands with no Rpc of either name. The
        // Rpc block's shakedown pair has no commands, so these neighbouring groups do not mirror
        // one another.
        kCmdCmdBecomeSuperSpecial = 374056436;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBecomeSuperSpecial, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBecomeSuperSpecial));
        kCmdCmdSetSuperSpecial = -827668783;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetSuperSpecial, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetSuperSpecial));
        // EnterBox and ExitBox pair with Rpcs at -934195656 and -169242424. Entering and leaving
        // are separate messages on both kinds, so each direction has its own reader on each side.
        kCmdCmdEnterBox = -882810782;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdEnterBox, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdEnterBox));
        kCmdCmdExitBox = 1356435806;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExitBox, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdExitBox));
        // The three teleport commands, plain, Effects and ReturnEffects, each have a same-named
        // Rpc: -188492400, 2026166610 and -519863806. The Rpc block adds TeleportToLocation at
        // 223438080, which no command shares.
        kCmdCmdTeleport = -137107526;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTeleport, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTeleport));
        kCmdCmdTeleportEffects = -1009916952;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTeleportEffects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTeleportEffects));
        kCmdCmdTeleportReturnEffects = -24919016;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdTeleportReturnEffects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdTeleportReturnEffects));
        // Gib pairs with the Rpc -1644657093. Of the disappear commands, only Disappear and
        // DisappearNoDead reuse their names on the Rpc kind; DisappearEndOfLevel and MechDisappear
        // do not. The Rpc block adds DisappearWarZoneSpecial, which no command shares.
        kCmdCmdGib = -553893423;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdGib, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdGib));
        kCmdCmdDisappearEndOfLevel = 1729604262;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDisappearEndOfLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDisappearEndOfLevel));
        kCmdCmdDisappear = -916500236;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDisappear, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDisappear));
        kCmdCmdDisappearNoDead = -278238247;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDisappearNoDead, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDisappearNoDead));
        kCmdCmdMechDisappear = -1409976073;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMechDisappear, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMechDisappear));
        // SetupDeath has a plain command and an NPC command but one Rpc, 1776568092.
        // DieAfterKnockout at 2109753573 is a command only, 37,730,074 below int.MaxValue.
        kCmdCmdSetupDeath = -382175546;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetupDeath, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetupDeath));
        kCmdCmdSetupDeathNPC = 566688315;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetupDeathNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetupDeathNPC));
        kCmdCmdDieAfterKnockout = 2109753573;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDieAfterKnockout, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDieAfterKnockout));
        // RespawnAsGhost, ReturnFromGhost, ResurrectFromKnockout and Resurrect each have a
        // same-named Rpc: 806300122, 1446996912, -1323750720 and 149192924. ReturnFromGhost2 has
        // no Rpc form, so the Rpc side has one return key where the command side has two.
        kCmdCmdRespawnAsGhost = -2062584700;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRespawnAsGhost, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRespawnAsGhost));
        // The second form is its own entry, not a retry of the first. Each keeps its own number
        // and handler, and dropping either breaks peers that still send it.
        kCmdCmdReturnFromGhost = -1589086650;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdReturnFromGhost, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdReturnFromGhost));
        kCmdCmdReturnFromGhost2 = -2017045844;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdReturnFromGhost2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdReturnFromGhost2));
        kCmdCmdResurrectFromKnockout = -828805930;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdResurrectFromKnockout, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdResurrectFromKnockout));
        kCmdCmdResurrect = 1742124018;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdResurrect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdResurrect));
        // FellInHole pairs with the Rpc -1497502711, and the Rpc block adds FellInHoleReturnNPC at
        // 687231368 without a command. FreeSlave and RetrieveUsedChunks are commands only, though
        // RetrieveUsedChunks has a TargetRpc with the same suffix at 574305057.
        kCmdCmdFellInHole = 638720947;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFellInHole, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFellInHole));
        kCmdCmdFreeSlave = -1183555556;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFreeSlave, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFreeSlave));
        kCmdCmdRetrieveUsedChunks = -411742994;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveUsedChunks, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveUsedChunks));
        // The building commands are DestroyWall plus build and remove pairs for walls, floors and
        // objects. All seven names are registered again as Rpcs, so each has one command reader
        // and one Rpc reader, fourteen keys in all.
        kCmdCmdDestroyWall = 1015818741;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDestroyWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDestroyWall));
        kCmdCmdBuildWall = -2139683159;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBuildWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBuildWall));
        kCmdCmdRemoveWall = -328653507;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRemoveWall));
        kCmdCmdBuildFloor = -1921037555;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBuildFloor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBuildFloor));
        kCmdCmdRemoveFloor = -1613693191;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveFloor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRemoveFloor));
        kCmdCmdBuildObject = 825646174;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBuildObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBuildObject));
        kCmdCmdRemoveObject = 1763386866;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRemoveObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRemoveObject));
        // SayDialogue and the three chat commands pair with Rpcs at -1001051554, 1593664332,
        // -407405854 and 126587830. The Rpc block also has Say at -1644645786, a key separate from
        // SayDialogue, with no command of its own.
        kCmdCmdSayDialogue = 797372404;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSayDialogue, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSayDialogue));
        kCmdCmdSendChatAnnouncement = -1576958346;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSendChatAnnouncement, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSendChatAnnouncement));
        kCmdCmdSendChatMessage = 851477880;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSendChatMessage, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSendChatMessage));
        kCmdCmdSendChatMessageEmote = 1250932448;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSendChatMessageEmote, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSendChatMessageEmote));
        // The four OwnCheck commands, for position, plain, wall and slave owners, have no Rpc of
        // any OwnCheck name. The slave owner names on the other kinds are ChangeSlaveOwners as an
        // Rpc and RetrieveAllSlaveOwners as a TargetRpc, each its own key.
        kCmdCmdOwnCheckPosition = -1982220806;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOwnCheckPosition, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdOwnCheckPosition));
        kCmdCmdOwnCheck = -1440417359;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOwnCheck, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdOwnCheck));
        kCmdCmdOwnCheckWall = -1226326245;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOwnCheckWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdOwnCheckWall));
        kCmdCmdOwnCheckSlaveOwners = 1145559654;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOwnCheckSlaveOwners, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdOwnCheckSlaveOwners));
        // FollowerAlert is a command only. MindControl at 796969404 has no Rpc of that name.
        // StopMindControl pairs with the Rpc 1022933316, and StopAgentsUnderMindControl is a
        // command only. The Rpc block's SetMindControlOpponent and its Null form have no commands.
        kCmdCmdFollowerAlert = 1277357231;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFollowerAlert, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFollowerAlert));
        kCmdCmdMindControl = 796969404;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdMindControl, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdMindControl));
        kCmdCmdStopMindControl = -2013150246;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopMindControl, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopMindControl));
        kCmdCmdStopAgentsUnderMindControl = -1687200174;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStopAgentsUnderMindControl, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStopAgentsUnderMindControl));
        // SpawnNoise, SpawnAgent and SpawnAssassins are commands only, with no Rpcs of those
        // names.
        kCmdCmdSpawnNoise = -110673618;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnNoise, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnNoise));
        kCmdCmdSpawnAgent = -122921703;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnAgent));
        kCmdCmdSpawnAssassins = -1884010590;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSpawnAssassins, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSpawnAssassins));
        // PlayObjectAnim, AgentFlash and ScreenEffect each pair with an Rpc of the same name, at
        // 77911785, -474435312 and 738822402.
        kCmdCmdPlayObjectAnim = 1503994259;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdPlayObjectAnim, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdPlayObjectAnim));
        kCmdCmdAgentFlash = 1661788346;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAgentFlash, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAgentFlash));
        kCmdCmdScreenEffect = 655390252;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdScreenEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdScreenEffect));
        // This plain form, -48002047, has no plain Rpc of its name. Its counterpart is the
        // TargetRpc at -111861580, and the two values are unrelated. The TargetRpc block also has
        // a 5Streaming form, which has no command.
        kCmdCmdRetrieveLoadLevelStuff = -48002047;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveLoadLevelStuff, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveLoadLevelStuff));
        // These three IDs follow each other by one, as do the matching TargetRpc IDs further down.
        // Each is looked up on its own, so none of them can be derived from another when a new
        // variant is added. A new entry needs its own value checked against the whole shared
        // table.
        kCmdCmdRetrieveLoadLevelStuff3 = -1488063406;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveLoadLevelStuff3, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveLoadLevelStuff3));
        kCmdCmdRetrieveLoadLevelStuff4 = -1488063405;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveLoadLevelStuff4, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveLoadLevelStuff4));
        kCmdCmdRetrieveLoadLevelStuff5 = -1488063404;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveLoadLevelStuff5, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveLoadLevelStuff5));
        // AcceptQuest pairs with the Rpc 1815520309. CompleteQuest and AddBigQuestPoints have no
        // same-named Rpc. The other quest Rpcs, such as UpdateQuest and PlayQuestNotification,
        // have no commands.
        kCmdCmdAcceptQuest = -681023029;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAcceptQuest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAcceptQuest));
        kCmdCmdCompleteQuest = -533339142;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCompleteQuest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCompleteQuest));
        kCmdCmdAddBigQuestPoints = 160961175;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdAddBigQuestPoints, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdAddBigQuestPoints));
        // FinishLevel pairs with the Rpc -1765323220, and FinishLevelRealMult has no Rpc. The Rpc
        // block adds FinishLevelAll at 1130558421 with no command, so the finish level names
        // differ between the kinds.
        kCmdCmdFinishLevel = 33100738;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFinishLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFinishLevel));
        kCmdCmdFinishLevelRealMult = 967095760;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFinishLevelRealMult, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFinishLevelRealMult));
        // LoadSavedClient pairs with the Rpc 1655839335. Each side reads only its own key.
        kCmdCmdLoadSavedClient = -1380244227;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdLoadSavedClient, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdLoadSavedClient));
        kCmdCmdCharacterSelected = -1575741131;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCharacterSelected, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCharacterSelected));
        // The initial and custom character selection forms are four separate commands. The Rpc
        // side has only the plain and custom forms, so there the initial forms have no Rpc of
        // their own.
        kCmdCmdCharacterSelectedCustom = -1417472762;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCharacterSelectedCustom, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCharacterSelectedCustom));
        kCmdCmdCharacterSelectedInitial = -171573169;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCharacterSelectedInitial, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCharacterSelectedInitial));
        kCmdCmdCharacterSelectedInitialCustom = -716324704;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCharacterSelectedInitialCustom, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCharacterSelectedInitialCustom));
        // ForceShowCharacterSelect and ForceHideCharacterSelect pair with Rpcs at 1511929922 and
        // -187710627. CheckIfOnHomeBaseCharacterSelect at -1106686720 has no plain Rpc, but it has
        // a TargetRpc with the same suffix at 1144708595.
        kCmdCmdForceShowCharacterSelect = 1789441644;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdForceShowCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdForceShowCharacterSelect));
        kCmdCmdForceHideCharacterSelect = 89801095;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdForceHideCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdForceHideCharacterSelect));
        kCmdCmdCheckIfOnHomeBaseCharacterSelect = -1106686720;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCheckIfOnHomeBaseCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCheckIfOnHomeBaseCharacterSelect));
        // The name is spelled FinalCheckBeforSceneChange here and in the Rpc block, while the Rpc
        // cancel entry spells it CancelFinalCheckBeforeSceneChange. A text search for one spelling
        // misses the other. Pairing fields with Invoke methods has to use each name exactly as it
        // stands.
        kCmdCmdFinalCheckBeforSceneChange = -1044470281;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdFinalCheckBeforSceneChange, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdFinalCheckBeforSceneChange));
        // PlayerReady has a counterpart on both other kinds, while ReadyForObjects has only the
        // TargetRpc -478219956 and no plain Rpc.
        kCmdCmdPlayerReady = -752155565;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdPlayerReady, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdPlayerReady));
        kCmdCmdReadyForObjects = 1658778271;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdReadyForObjects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdReadyForObjects));
        // SwitchCameraAtExit pairs with the Rpc 2108598511. SwitchCameraForNetworkVisibility has
        // no Rpc.
        kCmdCmdSwitchCameraAtExit = 1859489433;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSwitchCameraAtExit, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSwitchCameraAtExit));
        kCmdCmdSwitchCameraForNetworkVisibility = 144627391;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSwitchCameraForNetworkVisibility, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSwitchCameraForNetworkVisibility));
        // DemoOver is a command only. GetContinues has no Rpc of its name; the Rpc block's
        // GiveContinues at -260286122 is a different name with its own key.
        kCmdCmdDemoOver = 2079585766;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDemoOver, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDemoOver));
        kCmdCmdGetContinues = -1959793915;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdGetContinues, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdGetContinues));
        // QuitToMainMenu pairs with the Rpc 1559181479, and the Rpc block adds
        // QuitToMainMenuThisAgent at -2131285472. ExitLevel is a command only.
        kCmdCmdQuitToMainMenu = -1309703343;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdQuitToMainMenu, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdQuitToMainMenu));
        kCmdCmdExitLevel = -2126309801;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdExitLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdExitLevel));
        kCmdCmdStartWithFollowers = -1263946116;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartWithFollowers, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStartWithFollowers));
        // Four follower start commands, each with its own ID. They are told apart only by the
        // number on the wire, so each of their handlers must read exactly what its sender writes.
        kCmdCmdStartWithFollowers2 = -527623882;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartWithFollowers2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStartWithFollowers2));
        kCmdCmdStartWithFollowersBodyguard = -972517593;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartWithFollowersBodyguard, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStartWithFollowersBodyguard));
        kCmdCmdStartWithFollowersMech = 1138139289;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStartWithFollowersMech, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStartWithFollowersMech));
        // BodyguardedDialogue pairs with the Rpc -1626685803. RetrieveSyringes pairs with the
        // TargetRpc 2083997090 rather than with a plain Rpc.
        kCmdCmdBodyguardedDialogue = -759132629;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdBodyguardedDialogue, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdBodyguardedDialogue));
        kCmdCmdRetrieveSyringes = -388534609;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdRetrieveSyringes, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdRetrieveSyringes));
        // The single StreamingLoadChunkWorldData command, 1610867720, has no Rpc of exactly its
        // name. The Rpc block splits that name into eight entries ending in WallObject, Wall,
        // Floor, Object, Agent, Item, Light and Unmodified. Another kind added on the Rpc side
        // needs a new Rpc key, while this command key stays as it is.
        kCmdCmdStreamingLoadChunkWorldData = 1610867720;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdStreamingLoadChunkWorldData, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdStreamingLoadChunkWorldData));
        // OpenQuestSheet and CloseQuestSheet are commands only. Opening and closing are separate
        // keys with separate readers.
        kCmdCmdOpenQuestSheet = -857618218;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdOpenQuestSheet, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdOpenQuestSheet));
        kCmdCmdCloseQuestSheet = 1760646726;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdCloseQuestSheet, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdCloseQuestSheet));
        // The command and Rpc setters for bool and string each carry one fixed ID. Whatever the
        // payload names, it all arrives under that one number, so their readers must handle every
        // payload shape sent through them.
        kCmdCmdSetBool = 361343997;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetBool, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetBool));
        kCmdCmdSetString = -149366684;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetString, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetString));
        // DontDisconnectMe, PingServer and SetMayorTurnover are the last commands registered, and
        // none has an Rpc of its name. The disconnect names on the Rpc kind, DisconnectNotify and
        // its 2 form, are unrelated keys.
        kCmdCmdDontDisconnectMe = -395361516;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdDontDisconnectMe, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdDontDisconnectMe));
        kCmdCmdPingServer = -638957532;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdPingServer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdPingServer));
        kCmdCmdSetMayorTurnover = 600905030;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMult), kCmdCmdSetMayorTurnover, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeCmdCmdSetMayorTurnover));
        // From here on, entries go through RegisterRpcDelegate instead of RegisterCommandDelegate.
        // UNET stores the kind of each entry and refuses an incoming message whose kind does not
        // match. A command ID registered here, or an Rpc ID registered above, would fail on
        // arrival even though it compiles. A Command runs on the server after a client sends it;
        // an Rpc runs on clients after the server sends it. The block above holds 210 command
        // entries and this block 196 Rpc entries.
        kRpcRpcAttackMeleeObject = -1601751642;
        // The four attack Rpcs, -1601751642, 1874301261, -316378475 and 598872766, have no NPC
        // forms, although the command block registers an NPC variant of each of them. The Rpc side
        // therefore has fewer attack keys than the command side.
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackMeleeObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAttackMeleeObject));
        kRpcRpcAttackMeleePos = 1874301261;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackMeleePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAttackMeleePos));
        kRpcRpcAttackProjectileObject = -316378475;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectileObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAttackProjectileObject));
        kRpcRpcAttackProjectilePos = 598872766;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectilePos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAttackProjectilePos));
        // Some Rpcs have no command of the same name. Only the server sends Rpcs, so an Rpc needs
        // no matching client command to be registered here.
        kRpcRpcStartedFireGhostBlaster = 1454896648;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStartedFireGhostBlaster, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStartedFireGhostBlaster));
        // AttackProjectilePosMore is one Rpc key, 49492787, while the command block has a plain
        // form and an NPC form of that name.
        kRpcRpcAttackProjectilePosMore = 49492787;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAttackProjectilePosMore, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAttackProjectilePosMore));
        kRpcRpcStopHoldAttack = -2006381522;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopHoldAttack, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopHoldAttack));
        kRpcRpcSendHoldAttackAimPoint = 1904903071;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSendHoldAttackAimPoint, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSendHoldAttackAimPoint));
        // The throw Rpcs split by target, object at 239721158 and position at 1373372461. The
        // command block splits throws by sender instead, into ThrowItem and NPCThrowItem. The two
        // blocks divide throw messages along different lines.
        kRpcRpcThrowItemAtObject = 239721158;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcThrowItemAtObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcThrowItemAtObject));
        kRpcRpcThrowItemAtPos = 1373372461;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcThrowItemAtPos, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcThrowItemAtPos));
        kRpcRpcMeleeHitObjectFake = 755666488;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcMeleeHitObjectFake, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcMeleeHitObjectFake));
        kRpcRpcMeleeHitAftermath = 317224800;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcMeleeHitAftermath, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcMeleeHitAftermath));
        kRpcRpcDestroyObjectSimple = -1325038746;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyObjectSimple, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyObjectSimple));
        kRpcRpcStopBushShaking = 287806420;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopBushShaking, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopBushShaking));
        kRpcRpcAgentJump = 261918478;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAgentJump, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAgentJump));
        kRpcRpcKnockBack = -1356374506;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcKnockBack, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcKnockBack));
        kRpcRpcTurnOffLights = 223161642;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTurnOffLights, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTurnOffLights));
        // InteractSuccess answers to no command name, while StopInteract below mirrors a command.
        // InteractSuccessSimpleObject at -1317963111 is a key separate from InteractSuccess, with
        // its own reader.
        kRpcRpcInteractSuccess = 486739688;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccess, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractSuccess));
        kRpcRpcStopInteract = -2066217923;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopInteract, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopInteract));
        kRpcRpcInteractSuccessSimpleObject = -1317963111;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccessSimpleObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractSuccessSimpleObject));
        kRpcRpcBecomeHidden = -1247879626;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcBecomeHidden, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcBecomeHidden));
        // Three success replies for loading items, each with its own ID. A client tells them apart
        // only by that number, so the handler chosen decides how the payload is read.
        kRpcRpcInteractSuccessLoadItemsFromChest = -1095241435;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccessLoadItemsFromChest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractSuccessLoadItemsFromChest));
        kRpcRpcInteractSuccessLoadItemsFromInventory = 629830016;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccessLoadItemsFromInventory, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractSuccessLoadItemsFromInventory));
        kRpcRpcInteractSuccessLoadItemsFromChestAndInventory = -1873242358;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractSuccessLoadItemsFromChestAndInventory, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractSuccessLoadItemsFromChestAndInventory));
        // InteractFail at -131728807 and InteractFar at -1251175300 differ by a few letters in
        // name but are unrelated numbers. Confusing the two names in an edit would register a
        // valid key for the wrong reader.
        kRpcRpcInteractFail = -131728807;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractFail, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractFail));
        kRpcRpcInteractFar = -1251175300;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcInteractFar, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcInteractFar));
        // ObjectActionAll at -544794361 is a key of its own beside ObjectAction at 1019119162, and
        // the command block has no All form.
        kRpcRpcObjectActionAll = -544794361;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionAll, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionAll));
        kRpcRpcObjectAction = 1019119162;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectAction, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectAction));
        kRpcRpcObjectActionExtraString = 1881238951;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraString, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionExtraString));
        kRpcRpcObjectActionExtraFloat = -90109434;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraFloat, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionExtraFloat));
        // The Rpc side has two object action shapes that the command side lacks, float with string
        // and object ID with float. Each shape is its own ID, and its reader must match what the
        // server writes for that shape.
        kRpcRpcObjectActionExtraFloatAndString = -1997683358;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraFloatAndString, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionExtraFloatAndString));
        kRpcRpcObjectActionExtraObjectID = -2015110992;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraObjectID, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionExtraObjectID));
        kRpcRpcObjectActionExtraObjectIDAndFloat = 1801704341;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcObjectActionExtraObjectIDAndFloat, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcObjectActionExtraObjectIDAndFloat));
        kRpcRpcStopSpecialAbility = -53737736;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopSpecialAbility, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopSpecialAbility));
        kRpcRpcSpecialAbility = 1337997526;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpecialAbility, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpecialAbility));
        // ItemFunction and ChangeSlaveOwners are Rpcs with no command names. ItemFunction at
        // 546026480 is not tied by value to ClientUseItem or to any other command key.
        kRpcRpcItemFunction = 546026480;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcItemFunction, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcItemFunction));
        kRpcRpcChangeSlaveOwners = -1150525886;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeSlaveOwners, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeSlaveOwners));
        kRpcRpcTakeItemFromChest = 1753011608;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromChest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTakeItemFromChest));
        kRpcRpcMakeChestNonInteractable = -383611345;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcMakeChestNonInteractable, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcMakeChestNonInteractable));
        kRpcRpcTakeItemFromShop = -1882636929;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromShop, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTakeItemFromShop));
        kRpcRpcTakeItemFromAgent = 1751134620;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTakeItemFromAgent));
        // SpawnExplosion and SpawnParticleEffect are separate Rpc keys, so the particle reader
        // never runs for explosion messages, nor the reverse.
        kRpcRpcSpawnExplosion = 117823615;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnExplosion, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpawnExplosion));
        kRpcRpcSpawnParticleEffect = -379599731;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnParticleEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpawnParticleEffect));
        kRpcRpcDestroyQuestMarker = 980087687;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyQuestMarker, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyQuestMarker));
        kRpcRpcSubtractFromItemCount = -735378375;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSubtractFromItemCount, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSubtractFromItemCount));
        // AddItem at -2723761 is a small negative number beside the others, yet still an ordinary
        // key. Its command twin is 1522954469.
        kRpcRpcAddItem = -2723761;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddItem));
        kRpcRpcTakeItemFromPlayer = -1115455702;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTakeItemFromPlayer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTakeItemFromPlayer));
        kRpcRpcDestroyInvItem = -669200401;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyInvItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyInvItem));
        kRpcRpcDestroyInvItemByName = 1466221649;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyInvItemByName, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyInvItemByName));
        kRpcRpcEquipItem = -1256411746;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEquipItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcEquipItem));
        kRpcRpcEquipItemWithContent = -670188459;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEquipItemWithContent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcEquipItemWithContent));
        kRpcRpcEquipTossItem = -600192807;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEquipTossItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcEquipTossItem));
        kRpcRpcUnequipArmor = -374657491;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnequipArmor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnequipArmor));
        kRpcRpcUnequipArmorHead = -1493134931;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnequipArmorHead, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnequipArmorHead));
        // IdentifySyringe has no command name. The other syringe names are RetrieveSyringes as a
        // command and TargetRetrieveSyringes as a TargetRpc, three keys in all for that word.
        kRpcRpcIdentifySyringe = 769414878;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcIdentifySyringe, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcIdentifySyringe));
        kRpcRpcHideGun = 2058771865;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcHideGun, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcHideGun));
        // FillWaterPistol and DestroyExtraLight are Rpcs only. Each stat Rpc that follows is
        // mirrored by a command of the same name.
        kRpcRpcFillWaterPistol = -1623982618;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFillWaterPistol, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFillWaterPistol));
        kRpcRpcDestroyExtraLight = -1044346437;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyExtraLight, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyExtraLight));
        // The Rpc forms of the stat setters carry IDs unrelated to the command forms of the same
        // name. Commands and Rpcs share one table, so a command and its same-named Rpc must never
        // use the same number, or the second registration would be ignored.
        kRpcRpcSetStrength = 685390398;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetStrength, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetStrength));
        kRpcRpcSetStrengthBackup = 212759968;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetStrengthBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetStrengthBackup));
        kRpcRpcSetAccuracy = 1057334006;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetAccuracy, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetAccuracy));
        kRpcRpcSetAccuracyBackup = 606499928;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetAccuracyBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetAccuracyBackup));
        kRpcRpcSetEndurance = -1638676566;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetEndurance, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetEndurance));
        kRpcRpcSetEnduranceBackup = -483704308;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetEnduranceBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetEnduranceBackup));
        kRpcRpcSetSpeed = -1718902934;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetSpeed, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetSpeed));
        kRpcRpcSetSpeedBackup = 1636977100;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetSpeedBackup, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetSpeedBackup));
        // ChangePlayerHealthBar comes before ChangeHealth here, while the command block lists
        // ChangeHealth first. The order differs without effect, because each key stands alone.
        kRpcRpcChangePlayerHealthBar = 136970785;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangePlayerHealthBar, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangePlayerHealthBar));
        kRpcRpcChangeHealth = -1884904943;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeHealth, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeHealth));
        // ChangeHealthFromServer at 1259546750 has no command, so this Rpc key is the only way it
        // is read. ChangeHealthMax follows and mirrors the command 458231849.
        kRpcRpcChangeHealthFromServer = 1259546750;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeHealthFromServer, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeHealthFromServer));
        kRpcRpcChangeHealthMax = -800651885;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeHealthMax, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeHealthMax));
        kRpcRpcDamageSimpleObject = -1645262651;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDamageSimpleObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDamageSimpleObject));
        // AddTrait and RemoveTrait mirror commands of the same names. Their Rpc values, -74341294
        // and 895944549, share nothing with the command values -22956420 and -1600598789.
        kRpcRpcAddTrait = -74341294;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddTrait, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddTrait));
        kRpcRpcRemoveTrait = 895944549;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveTrait, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveTrait));
        // A single AddStatusEffect Rpc stands opposite both the player and NPC commands.
        // AddStatusEffectSpecial at -510120358 is a further Rpc key with no command.
        kRpcRpcAddStatusEffect = -1106235041;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddStatusEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddStatusEffect));
        kRpcRpcAddStatusEffectSpecial = -510120358;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddStatusEffectSpecial, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddStatusEffectSpecial));
        kRpcRpcRemoveStatusEffect = -2069118228;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveStatusEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveStatusEffect));
        // The shakedown pair is Rpc only, add at 550213473 and remove at 1383759540, each with its
        // own reader.
        kRpcRpcAddShakedownPerson = 550213473;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddShakedownPerson, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddShakedownPerson));
        kRpcRpcRemoveShakedownPerson = 1383759540;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveShakedownPerson, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveShakedownPerson));
        kRpcRpcEnterBox = -934195656;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEnterBox, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcEnterBox));
        kRpcRpcExitBox = -169242424;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcExitBox, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcExitBox));
        kRpcRpcTeleport = -188492400;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTeleport, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTeleport));
        kRpcRpcTeleportEffects = 2026166610;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTeleportEffects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTeleportEffects));
        kRpcRpcTeleportReturnEffects = -519863806;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTeleportReturnEffects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTeleportReturnEffects));
        // TeleportToLocation is Rpc only, and its key is separate from Teleport at -188492400. A
        // client picks the reader by the number the server writes.
        kRpcRpcTeleportToLocation = 223438080;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcTeleportToLocation, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcTeleportToLocation));
        kRpcRpcGib = -1644657093;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcGib, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcGib));
        // Disappear and DisappearNoDead mirror commands; DisappearWarZoneSpecial at 1595688163 has
        // none. DisappearNoDead's Rpc value, -1537121981, is only 1,841 away from
        // StreamingLoadChunkWorldDataUnmodified at -1537120140 further down, close enough to be
        // mistyped for it.
        kRpcRpcDisappear = 1785535966;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDisappear, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDisappear));
        kRpcRpcDisappearNoDead = -1537121981;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDisappearNoDead, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDisappearNoDead));
        kRpcRpcDisappearWarZoneSpecial = 1595688163;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDisappearWarZoneSpecial, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDisappearWarZoneSpecial));
        // SetupDeath has one Rpc, 1776568092, opposite the plain and NPC commands. RespawnAsGhost
        // and ReturnFromGhost follow, each mirroring a command; the ReturnFromGhost2 command has
        // no Rpc twin.
        kRpcRpcSetupDeath = 1776568092;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetupDeath, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetupDeath));
        kRpcRpcRespawnAsGhost = 806300122;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRespawnAsGhost, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRespawnAsGhost));
        kRpcRpcReturnFromGhost = 1446996912;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcReturnFromGhost, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcReturnFromGhost));
        kRpcRpcResurrectFromKnockout = -1323750720;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcResurrectFromKnockout, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcResurrectFromKnockout));
        kRpcRpcResurrect = 149192924;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcResurrect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcResurrect));
        // FellInHoleReturnNPC at 687231368 is an Rpc only, a key separate from FellInHole at
        // -1497502711.
        kRpcRpcFellInHole = -1497502711;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFellInHole, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFellInHole));
        kRpcRpcFellInHoleReturnNPC = 687231368;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFellInHoleReturnNPC, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFellInHoleReturnNPC));
        // The seven build and remove Rpcs mirror the commands of the same names. BuildWall at
        // 562353043 and RemoveWall at 1830090131 are unrelated values, and so are the floor pair,
        // 237706083 and 882850147.
        kRpcRpcDestroyWall = -782605217;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyWall));
        kRpcRpcBuildWall = 562353043;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcBuildWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcBuildWall));
        kRpcRpcRemoveWall = 1830090131;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveWall));
        kRpcRpcBuildFloor = 237706083;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcBuildFloor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcBuildFloor));
        kRpcRpcRemoveFloor = 882850147;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveFloor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveFloor));
        kRpcRpcBuildObject = -972777784;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcBuildObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcBuildObject));
        kRpcRpcRemoveObject = 1846819016;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRemoveObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRemoveObject));
        // SpillLiquid, SpillOoze and AgentSpillOil are Rpcs only, and DestroyWindow after them has
        // no command either.
        kRpcRpcSpillLiquid = -2042716157;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpillLiquid, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpillLiquid));
        kRpcRpcSpillOoze = -216555118;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpillOoze, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpillOoze));
        kRpcRpcAgentSpillOil = 1494503654;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAgentSpillOil, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAgentSpillOil));
        kRpcRpcDestroyWindow = -456893115;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDestroyWindow, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDestroyWindow));
        // Say at -1644645786 and Gib at -1644657093 differ by 11,307, another close pair with
        // unrelated names. SayDialogue and the three chat Rpcs after it each mirror a command.
        kRpcRpcSay = -1644645786;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSay, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSay));
        kRpcRpcSayDialogue = -1001051554;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSayDialogue, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSayDialogue));
        kRpcRpcSendChatAnnouncement = 1593664332;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSendChatAnnouncement, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSendChatAnnouncement));
        kRpcRpcSendChatMessage = -407405854;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSendChatMessage, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSendChatMessage));
        kRpcRpcSendChatMessageEmote = 126587830;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSendChatMessageEmote, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSendChatMessageEmote));
        // LoadedMutators and SetRel are Rpcs only. StopMindControl follows as the one mind control
        // name registered on both kinds.
        kRpcRpcLoadedMutators = -558094501;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcLoadedMutators, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcLoadedMutators));
        kRpcRpcSetRel = 1347929212;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetRel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetRel));
        kRpcRpcStopMindControl = 1022933316;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopMindControl, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopMindControl));
        // GangMugging and CopBotAccosting each use two Rpc keys, one for on and one for off,
        // instead of a flag inside one message. A client can read an off message only if the Off
        // key is registered, so removing either half leaves that change unreadable.
        kRpcRpcSetGangMugging = -1285246038;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetGangMugging, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetGangMugging));
        kRpcRpcSetGangMuggingOff = 868804965;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetGangMuggingOff, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetGangMuggingOff));
        kRpcRpcSetCopBotAccosting = -304917613;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetCopBotAccosting, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetCopBotAccosting));
        kRpcRpcSetCopBotAccostingOff = 55301340;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetCopBotAccostingOff, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetCopBotAccostingOff));
        kRpcRpcPlayObjectAnim = 77911785;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayObjectAnim, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcPlayObjectAnim));
        kRpcRpcAgentFlash = -474435312;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAgentFlash, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAgentFlash));
        kRpcRpcScreenEffect = 738822402;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcScreenEffect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcScreenEffect));
        kRpcRpcChangeLakeColor = -2077124801;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeLakeColor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeLakeColor));
        // The second lake colour Rpc is a separate entry with its own layout. Both stay registered
        // so that either message can still be read.
        kRpcRpcChangeLakeColor2 = 33640659;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeLakeColor2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeLakeColor2));
        // AcceptQuest mirrors its command. The five quest Rpcs after it, from
        // PlayQuestNotification to UpdateQuestObjectStreamingSwap, have no commands.
        kRpcRpcAcceptQuest = 1815520309;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAcceptQuest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAcceptQuest));
        kRpcRpcPlayQuestNotification = -1321720876;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayQuestNotification, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcPlayQuestNotification));
        kRpcRpcUpdateQuest = 613372180;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUpdateQuest, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUpdateQuest));
        kRpcRpcCreateBigQuestMarker = 1928553885;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCreateBigQuestMarker, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCreateBigQuestMarker));
        kRpcRpcRecreateQuestMarker = 1214519240;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRecreateQuestMarker, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRecreateQuestMarker));
        kRpcRpcUpdateQuestObjectStreamingSwap = -104710558;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUpdateQuestObjectStreamingSwap, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUpdateQuestObjectStreamingSwap));
        // The unlock Rpcs are five separate keys: Unlock, UnlockEarly, UnlockAll, UnlockAllEarly
        // and UnlockProgressAll. Early and All are not flags inside one message. Each combination
        // has its own reader, and a sender chooses among them by ID.
        kRpcRpcUnlock = 1413288681;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnlock, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnlock));
        kRpcRpcUnlockEarly = 313622010;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnlockEarly, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnlockEarly));
        kRpcRpcUnlockAll = -281241096;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnlockAll, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnlockAll));
        kRpcRpcUnlockAllEarly = -152631221;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnlockAllEarly, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnlockAllEarly));
        kRpcRpcUnlockProgressAll = -1194439285;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcUnlockProgressAll, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcUnlockProgressAll));
        // AddNuggets, AddSkillPoints, AddToStatInt and AddToStatBool are Rpcs only. The int and
        // bool forms of AddToStat are two keys, so a sender must pick the key whose reader expects
        // the type it writes.
        kRpcRpcAddNuggets = 633764001;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddNuggets, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddNuggets));
        kRpcRpcAddSkillPoints = 956645848;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddSkillPoints, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddSkillPoints));
        kRpcRpcAddToStatInt = -866659772;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddToStatInt, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddToStatInt));
        kRpcRpcAddToStatBool = -1096856779;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAddToStatBool, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAddToStatBool));
        // The three election Rpcs have no commands, and neither do the level feeling, falling bomb
        // and clock Rpcs that follow them.
        kRpcRpcChangeElectionPoints = 1540210961;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeElectionPoints, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeElectionPoints));
        kRpcRpcChangeMainElectionScore = -542290453;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcChangeMainElectionScore, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcChangeMainElectionScore));
        kRpcRpcGiveMissionElectionBonus = 429897328;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcGiveMissionElectionBonus, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcGiveMissionElectionBonus));
        kRpcRpcLevelFeelingEvent = -103631779;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcLevelFeelingEvent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcLevelFeelingEvent));
        kRpcRpcSpawnBombFalling = -1532510097;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSpawnBombFalling, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSpawnBombFalling));
        kRpcRpcEndLevelFeeling = -1508488498;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcEndLevelFeeling, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcEndLevelFeeling));
        kRpcRpcStopClock = -727678105;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStopClock, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStopClock));
        // WaitForEveryoneToFinishLevelTimeout, FinishLevel and FinishLevelAll are three Rpc keys,
        // and only FinishLevel mirrors a command.
        kRpcRpcWaitForEveryoneToFinishLevelTimeout = -414209787;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcWaitForEveryoneToFinishLevelTimeout, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcWaitForEveryoneToFinishLevelTimeout));
        kRpcRpcFinishLevel = -1765323220;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFinishLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFinishLevel));
        kRpcRpcFinishLevelAll = 1130558421;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFinishLevelAll, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFinishLevelAll));
        kRpcRpcLoadSavedClient = 1655839335;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcLoadSavedClient, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcLoadSavedClient));
        // CharacterSelected and CharacterSelectedCustom mirror the commands -1575741131 and
        // -1417472762. CharactersExceed at -1605809117 has no command.
        kRpcRpcCharacterSelected = -182232033;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCharacterSelected, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCharacterSelected));
        kRpcRpcCharacterSelectedCustom = -318046096;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCharacterSelectedCustom, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCharacterSelectedCustom));
        kRpcRpcCharactersExceed = -1605809117;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCharactersExceed, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCharactersExceed));
        kRpcRpcForceShowCharacterSelect = 1511929922;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcForceShowCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcForceShowCharacterSelect));
        kRpcRpcForceHideCharacterSelect = -187710627;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcForceHideCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcForceHideCharacterSelect));
        // FinalCheckBeforSceneChange mirrors its command, and the cancel entry after it has none.
        // LevelTransition at -1119918604 and RealAwake are Rpcs only.
        kRpcRpcFinalCheckBeforSceneChange = -1445262771;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFinalCheckBeforSceneChange, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFinalCheckBeforSceneChange));
        kRpcRpcCancelFinalCheckBeforeSceneChange = -635627092;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCancelFinalCheckBeforeSceneChange, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCancelFinalCheckBeforeSceneChange));
        kRpcRpcLevelTransition = -1119918604;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcLevelTransition, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcLevelTransition));
        // PlayerReady is the one name registered on all three kinds: command -752155565, Rpc
        // 1744387773 and TargetRpc 1623679360. Each of those numbers reaches its own Invoke
        // method.
        kRpcRpcPlayerReady = 1744387773;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcPlayerReady, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcPlayerReady));
        kRpcRpcRealAwake = 1051226306;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRealAwake, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRealAwake));
        kRpcRpcSwitchCameraAtExit = 2108598511;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSwitchCameraAtExit, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSwitchCameraAtExit));
        kRpcRpcAllDead = 233534112;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcAllDead, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcAllDead));
        kRpcRpcSuicide = -715449559;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSuicide, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSuicide));
        kRpcRpcGiveContinues = -260286122;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcGiveContinues, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcGiveContinues));
        // FadeOut, NextLevel, ContinueGame, FloorComplete and RestartGame are Rpcs only, each a
        // separate key with its own reader.
        kRpcRpcFadeOut = 54738989;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFadeOut, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFadeOut));
        kRpcRpcNextLevel = -1132466548;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcNextLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcNextLevel));
        kRpcRpcContinueGame = 2077582622;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcContinueGame, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcContinueGame));
        kRpcRpcFloorComplete = 417220128;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcFloorComplete, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcFloorComplete));
        kRpcRpcRestartGame = 2002979356;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcRestartGame, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcRestartGame));
        kRpcRpcQuitToMainMenu = 1559181479;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcQuitToMainMenu, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcQuitToMainMenu));
        kRpcRpcQuitToMainMenuThisAgent = -2131285472;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcQuitToMainMenuThisAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcQuitToMainMenuThisAgent));
        kRpcRpcBodyguardedDialogue = -1626685803;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcBodyguardedDialogue, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcBodyguardedDialogue));
        // SetMindControlOpponentNull is a key of its own, -1576811214, not a null value sent under
        // -630191861. Which of the two a client runs depends only on the ID the server writes.
        kRpcRpcSetMindControlOpponent = -630191861;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetMindControlOpponent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetMindControlOpponent));
        kRpcRpcSetMindControlOpponentNull = -1576811214;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetMindControlOpponentNull, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetMindControlOpponentNull));
        // Each kind of streamed chunk data is sent under its own Rpc ID, and the loaded and
        // destroyed notices below are separate again. A client matches payload to reader only by
        // that ID, so the set here must match what the server sends, one entry per kind.
        kRpcRpcStreamingLoadChunkWorldDataWallObject = -625991237;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataWallObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataWallObject));
        kRpcRpcStreamingLoadChunkWorldDataWall = 885950300;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataWall, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataWall));
        kRpcRpcStreamingLoadChunkWorldDataFloor = 1679286458;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataFloor, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataFloor));
        kRpcRpcStreamingLoadChunkWorldDataObject = 766540881;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataObject, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataObject));
        kRpcRpcStreamingLoadChunkWorldDataAgent = 1674510259;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataAgent, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataAgent));
        kRpcRpcStreamingLoadChunkWorldDataItem = 885551269;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataItem, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataItem));
        kRpcRpcStreamingLoadChunkWorldDataLight = 1684730308;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataLight, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataLight));
        kRpcRpcStreamingLoadChunkWorldDataUnmodified = -1537120140;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadChunkWorldDataUnmodified, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadChunkWorldDataUnmodified));
        // StreamingLoadedChunk and StreamingDestroyedChunk are separate from the eight data kinds
        // above and from each other. ModifyStreamingObjectRealBool at 138191786 is one more
        // streaming key with no command.
        kRpcRpcStreamingLoadedChunk = -344356213;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingLoadedChunk, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingLoadedChunk));
        kRpcRpcStreamingDestroyedChunk = -541720623;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStreamingDestroyedChunk, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStreamingDestroyedChunk));
        kRpcRpcModifyStreamingObjectRealBool = 138191786;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcModifyStreamingObjectRealBool, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcModifyStreamingObjectRealBool));
        // CantPressGameplayButtons and ClearPlayerData are Rpcs only. The SetBool and SetString
        // Rpcs after them, at -1164334233 and -1742297778, mirror the commands 361343997 and
        // -149366684.
        kRpcRpcCantPressGameplayButtons = 707117281;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcCantPressGameplayButtons, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcCantPressGameplayButtons));
        kRpcRpcClearPlayerData = 757371475;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcClearPlayerData, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcClearPlayerData));
        kRpcRpcSetBool = -1164334233;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetBool, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetBool));
        kRpcRpcSetString = -1742297778;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSetString, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSetString));
        // DisconnectNotify at 151822442, its 2 form, SuccessfulReconnect and ServerQuit are Rpcs
        // only. The one command with a disconnect name, DontDisconnectMe, is a separate key.
        kRpcRpcDisconnectNotify = 151822442;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDisconnectNotify, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDisconnectNotify));
        // The second disconnect notice is a separate message with its own number. Both must stay
        // registered on clients, since the server may send either.
        kRpcRpcDisconnectNotify2 = 411528456;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDisconnectNotify2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDisconnectNotify2));
        kRpcRpcSuccessfulReconnect = -2079916456;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcSuccessfulReconnect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcSuccessfulReconnect));
        kRpcRpcServerQuit = -1094564521;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcServerQuit, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcServerQuit));
        kRpcRpcStartEndingCinematic = 2099072185;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStartEndingCinematic, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStartEndingCinematic));
        // Like the other numbered variants, this is its own entry; the suffix in the name has no
        // effect on lookup. Only the number ties the sender to this handler.
        kRpcRpcStartEndingCinematic2 = 646728345;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcStartEndingCinematic2, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcStartEndingCinematic2));
        // DoOnStartHost and DoOnStartClient are two keys, each with its own reader, rather than
        // one message with a role flag. They are the last plain Rpcs before the TargetRpc entries.
        kRpcRpcDoOnStartHost = -738809541;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDoOnStartHost, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDoOnStartHost));
        kRpcRpcDoOnStartClient = -1472590178;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kRpcRpcDoOnStartClient, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcRpcDoOnStartClient));
        // TargetRpc entries also go through RegisterRpcDelegate, because they arrive as Rpc
        // messages addressed to one connection and are looked up under the Rpc kind. Their
        // handlers are the InvokeRpcTarget methods. With these 15 entries the class puts 210 + 196
        // + 15 = 421 keys into the shared table, and each must be unique across every networked
        // type in the process.
        kTargetRpcTargetRetrieveAllSlaveOwners = -212937004;
        // The TargetRpc fields start with kTargetRpcTarget, but their handlers start with
        // InvokeRpcTarget. Pairing a field with its handler therefore means matching the text
        // after Target in each. RetrieveAllSlaveOwners at -212937004 has no command of that name.
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveAllSlaveOwners, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveAllSlaveOwners));
        kTargetRpcTargetRetrieveTraits = -802987901;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveTraits, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveTraits));
        kTargetRpcTargetRetrieveUsedChunks = 574305057;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveUsedChunks, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveUsedChunks));
        // The plain TargetRetrieveLoadLevelStuff at -111861580 is unrelated in value to the
        // consecutive 3, 4 and 5 forms below. The same holds on the command kind, where the run of
        // consecutive values also starts only at the 3 form.
        kTargetRpcTargetRetrieveLoadLevelStuff = -111861580;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveLoadLevelStuff, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveLoadLevelStuff));
        // Consecutive like the matching command IDs, but a separate key space only in name. The
        // command and TargetRpc entries share one table, and their values here do not overlap with
        // the command block.
        kTargetRpcTargetRetrieveLoadLevelStuff3 = 827258367;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveLoadLevelStuff3, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveLoadLevelStuff3));
        kTargetRpcTargetRetrieveLoadLevelStuff4 = 827258368;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveLoadLevelStuff4, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveLoadLevelStuff4));
        kTargetRpcTargetRetrieveLoadLevelStuff5 = 827258369;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveLoadLevelStuff5, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveLoadLevelStuff5));
        // The Streaming form is a separate entry from the plain fifth form, so each needs its own
        // handler and argument layout. Sending one under the other's ID would have the handler
        // read the wrong payload.
        kTargetRpcTargetRetrieveLoadLevelStuff5Streaming = 1376875361;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveLoadLevelStuff5Streaming, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveLoadLevelStuff5Streaming));
        // GotAllQuests at 2097197864 and RetrieveQuests at -885976017 are TargetRpcs with no
        // commands of those names. The quest names on the command kind are different ones, such as
        // AcceptQuest and CompleteQuest.
        kTargetRpcTargetGotAllQuests = 2097197864;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetGotAllQuests, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetGotAllQuests));
        kTargetRpcTargetRetrieveQuests = -885976017;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveQuests, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveQuests));
        // CheckIfOnHomeBaseCharacterSelect mirrors the command -1106686720. PlayerReady here is
        // the third key for that name, after the command and the Rpc.
        kTargetRpcTargetCheckIfOnHomeBaseCharacterSelect = 1144708595;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetCheckIfOnHomeBaseCharacterSelect, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetCheckIfOnHomeBaseCharacterSelect));
        kTargetRpcTargetPlayerReady = 1623679360;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetPlayerReady, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetPlayerReady));
        // ReadyForObjects mirrors the command 1658778271 on the TargetRpc kind only.
        // SetNewCharacterEveryLevel at -1691967438 has no command.
        kTargetRpcTargetReadyForObjects = -478219956;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetReadyForObjects, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetReadyForObjects));
        kTargetRpcTargetSetNewCharacterEveryLevel = -1691967438;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetSetNewCharacterEveryLevel, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetSetNewCharacterEveryLevel));
        // RetrieveSyringes is the last registration through RegisterRpcDelegate, and it pairs with
        // the command -388534609. Only the CRC record follows it.
        kTargetRpcTargetRetrieveSyringes = 2083997090;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMult), kTargetRpcTargetRetrieveSyringes, new NetworkBehaviour.CmdDelegate(ObjectMult.InvokeRpcTargetRetrieveSyringes));
        // Records this script name with channel 0 for UNET's script CRC check. When that check is
        // on, client and server compare these records on connect, so both builds must register the
        // same name and the same channel. The string is matched as text and does not follow a
        // rename of the class.
        NetworkCRC.RegisterBehaviour("ObjectMult", 0);
    }
}
