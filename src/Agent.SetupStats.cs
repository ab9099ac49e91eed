/*
 * Builds an agent's whole starting state in one long pass. First it reseeds Unity's random
 * generator, settles the super special flag and the NewCharacterEveryLevel pool, and uses
 * restoringSessionData to decide whether the large if/else chain over agentName runs or saved
 * session data supplies the values instead. Shared steps then run for every agent: challenge
 * items, health, categories, big quest, head piece, stat retrieval from gc.sessionData or
 * gc.sessionDataBig, endless loadouts, and finally default goal, tile and dialogue lookups. Fields
 * such as mechFilled, firefighter and inventory.startingHeadPiece are reset near the top so that
 * values from earlier calls do not leak into the type branches. Many later steps read flags that
 * those branches set.
 */
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// Sets up this agent's stats, traits, items, look and default behaviour for its agentName. The
    /// order is fixed: reseed the random generator, apply the super special upgrade, build the
    /// new-character pool and decide whether saved data will be restored. When not restoring, apply
    /// the per-type defaults. Then health, categories, big quest and head piece are set, saved
    /// stats and endless loadouts are pulled, and goals and dialogue are filled in. A non-empty
    /// transformationType skips stat retrieval and loadouts.
    /// </summary>
    public void SetupAgentStats(string transformationType)
    {
        // In a streaming world the seed uses streamingChunkObjectID. For players that ID is
        // reassigned only after this, so the seed here uses the value it held before.
        if (gc.streamingWorld)
        {
            // Reseeds Unity's global generator, so an agent in the same run and level makes the
            // same random choices each time. For example, randomSeedNum 5000, curLevelEndless 3
            // and streamingChunkObjectID 42 give seed 5045. Every later UnityEngine.Random call is
            // affected, including the character draw further down.
            UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
        }
        else
        {
            // Outside a streaming world, agentID takes the place of the chunk ID in the sum. For
            // example, randomSeedNum 5000, curLevelEndless 3 and agentID 7 give seed 5010. Agents
            // with different IDs in the same level therefore draw different sequences, and the
            // same three values always give the same seed.
            UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agentID);
        }
        // This reset runs before the player check below. A dummy ends up with the flag only if the
        // SuperSpecialCharacters branch sets it again during this same call.
        if (isDummy)
        {
            // Dummies start without the upgrade and regain it only through the quest check below.
            oma.superSpecialAbility = false;
        }
        // NPCs skip this block entirely, so for them oma.superSpecialAbility keeps the value it
        // held on entry. The Gorilla, Guard, Scientist, Soldier, Thief, WerewolfB and Zombie
        // branches below read that value.
        if (isPlayer != 0 || isDummy)
        {
            // Under NewCharacterEveryLevel in multiplayer this check is skipped.
            if (!(gc.challenges.Contains("NewCharacterEveryLevel") && gc.multiplayerMode))
            {
                // For a player that is not a dummy, this block can only set the flag. Nothing in
                // this method clears it, so a value set by an earlier setup of the same agent
                // stays set.
                if (gc.challenges.Contains("SuperSpecialCharacters"))
                {
                    // Granted when the local player or dummy has finished this character's big
                    // quest, or when the agent has canHaveSuperSpecialAbility and is not
                    // possessing.
                    if ((gc.unlocks.isBigQuestCompleted(agentName) && (localPlayer || isDummy)) || (canHaveSuperSpecialAbility && !possessing))
                    {
                        // The flag must be set before the name swap and the type branches, because
                        // they read it later in this same call.
                        oma.superSpecialAbility = true;
                        // A client reports the flag to the server through a command. The server
                        // already holds it locally.
                        if (!gc.serverPlayer)
                        {
                            objectMult.CallCmdSetSuperSpecial(isSuperSpecial: true);
                        }
                    }
                }
            }
        }
        // Upgraded characters use a separate type name, and that name selects the Cop2, Guard2 or
        // UpperCruster branch below. Only these three types are swapped. The big quest maps them
        // back to the base name further down.
        if (oma.superSpecialAbility && !possessing)
        {
            // With the flag set, a Hobo becomes UpperCruster here. The UpperCruster branch then
            // runs instead of the Hobo branch, giving that branch's stats, traits and 300 Money.
            // Every other name passes through the chain unchanged.
            if (agentName == "Cop")
            {
                agentName = "Cop2";
            }
            else if (agentName == "Guard")
            {
                agentName = "Guard2";
            }
            else if (agentName == "Hobo")
            {
                agentName = "UpperCruster";
            }
        }
        // This is set outside the per-type block, so a restored Hologram, which skips that block,
        // still gets the flag.
        if (agentName == "Hologram")
        {
            hologram = true;
        }
        // Cleared before the type branches, since MechFilled and MechEmpty set these. The Custom
        // branch and the ape head rule read them.
        mechFilled = false;
        mechEmpty = false;
        if (gc.streamingWorld && isPlayer != 0)
        {
            // Set after seeding, so it only affects later uses of the ID. For example, player 3
            // becomes 100000003.
            streamingChunkObjectID = 100000000 + isPlayer;
        }
        // The hitbox is set up once. It is skipped only when the agent is invisible and this is
        // the server.
        if (!agentHitboxScript.didSetup && (!invisible || !gc.serverPlayer))
        {
            agentHitboxScript.Start2();
        }
        // Both inventories must exist before any start item is added below.
        if (!inventory.createdInventory)
        {
            // Because of the createdInventory check, each agent's inventory is built only once. A
            // later setup, such as a transformation or possession, reuses the same inventory, and
            // the start items below are added to whatever it already holds.
            inventory.CreateInventory();
        }
        // The casts make this Unity's overloaded comparison, so a destroyed specialInvDatabase
        // also counts as null and is skipped.
        if ((UnityEngine.Object)specialInvDatabase != (UnityEngine.Object)null && !specialInvDatabase.createdInventory)
        {
            specialInvDatabase.CreateInventory();
        }
        // This is set before the per-type block rather than at the end, so it is already true for
        // everything that runs later in this call.
        setupStats = true;
        if (agentName != "Custom")
        {
            // The lookup is skipped for Custom because the Custom branch assigns agentRealName
            // from customCharacterData. When restoring, that branch does not run, so a Custom
            // agent keeps the real name it had on entry.
            agentRealName = gc.nameDB.GetName(agentName, "Agent");
        }
        // The first character is recorded only while it is empty or null, so later setups keep the
        // first value. Custom characters store the display name instead of "Custom".
        if (objectMult.firstCharacter == "" || objectMult.firstCharacter == null)
        {
            if (agentName == "Custom")
            {
                // agentRealName for a Custom agent is only taken from customCharacterData further
                // down, so this reads the value it held before this call.
                objectMult.firstCharacter = agentRealName;
            }
            else
            {
                objectMult.firstCharacter = agentName;
            }
        }
        if (isPlayer > 0 && gc.debugMode && !possessing)
        {
            StartCoroutine(TestStatusEffect());
        }
        // A fresh spawn hides its health bar at 1. Transform and possession keep the current
        // value.
        if (!transforming && !possessing && !wasPossessing)
        {
            cantShowHealthBar = 1f;
        }
        // Eyes start white. Custom, ShapeShifter and Zombie set their own colour afterwards.
        agentHitboxScript.GetColorFromString("White", "Eyes");
        // This starts false, so any agent that fails every restore condition below gets its type
        // defaults from the agentName chain.
        bool restoringSessionData = false;
        if (gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            // The pool is built once, when it is empty. A daily run takes every agent unlock,
            // locked or not, minus a fixed exclusion list. Otherwise only unlocked agents are
            // taken, minus the three upgraded variants.
            if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Count == 0)
            {
                // The pool gets one entry per matching unlock. If the same unlockName appears in
                // more than one unlock, it is added more than once, and each List.Remove further
                // down takes out only one copy.
                foreach (Unlock unlock in gc.sessionDataBig.unlocks)
                {
                    if (gc.sessionDataBig.dailyRun)
                    {
                        // For example, in a daily run an unlocked Cop and a locked Gorilla both
                        // enter the pool. Guard, Bouncer and MechPilot never do, whatever their
                        // unlocked flag.
                        if (unlock.unlockType == "Agent" && unlock.unlockName != "Cop2" && unlock.unlockName != "Guard2" && unlock.unlockName != "UpperCruster" && unlock.unlockName != "Bouncer" && unlock.unlockName != "Courier" && unlock.unlockName != "Alien" && unlock.unlockName != "Guard" && unlock.unlockName != "Demolitionist" && unlock.unlockName != "MechPilot")
                        {
                            gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                        }
                    }
                    else if (unlock.unlockType == "Agent" && unlock.unlocked && unlock.unlockName != "Cop2" && unlock.unlockName != "Guard2" && unlock.unlockName != "UpperCruster")
                    {
                        // Outside a daily run only the three upgraded variants are excluded, so
                        // Guard, Bouncer, Courier and the rest enter the pool once they are
                        // unlocked.
                        gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                    }
                }
            }
            // On a fresh session the starting character leaves the pool so it is not drawn again
            // next level. With restored data it is already gone.
            if (!gc.sessionData.gotData)
            {
                // List.Remove deletes only the first match and returns false without throwing when
                // the name is absent. A name already swapped to Cop2, Guard2 or UpperCruster is
                // never in the pool, so removing it does nothing.
                gc.sessionData.availableAgentsNewCharacterEveryLevel.Remove(agentName);
            }
        }
        // Restoring is considered for a local player, for an NPC carried from the previous level
        // on the server, or when this colour's session slot is filled.
        if ((isPlayer > 0 && localPlayer) || (gc.serverPlayer && npcFromPreviousLevel > 0) || gc.sessionData.filled[playerColor])
        {
            // Session data must exist, or a client must be restoring its own main player agent.
            if (gc.sessionData.gotData || (gc.clientRestoringCharacter && (UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent))
            {
                // Transformation and possession keep the current body's live state instead of
                // restoring.
                if (!(transforming || possessing || wasPossessing))
                {
                    // Restoring means the per-type block below is skipped entirely. Stats, traits
                    // and items then come from the session data retrieval further down.
                    restoringSessionData = true;
                    // In four-player mode players still get their type defaults. Their saved stats
                    // are overlaid later by RetrieveStats when that player's slot is active.
                    if (gc.fourPlayerMode && isPlayer > 0)
                    {
                        restoringSessionData = false;
                    }
                    // With NewCharacterEveryLevel, a restored player gets a freshly drawn
                    // character instead. Restoring is then turned off so the new type's defaults
                    // apply.
                    if ((isPlayer > 0 || playerColor != 0) && gc.challenges.Contains("NewCharacterEveryLevel"))
                    {
                        // Only single-player, or loading a saved game, draws a character here. In
                        // other multiplayer cases agentName is kept as given.
                        if (!gc.multiplayerMode || gc.saveGame.loadingSavedGame)
                        {
                            // The candidates are the agents both in the remaining pool and in the
                            // unlock list. A daily run ignores the unlocked flag, as when the pool
                            // was built.
                            List<string> availableAgents = new List<string>();
                            // The candidate list is rebuilt on every draw, while the pool itself
                            // lives in gc.sessionData and is carried between setups.
                            foreach (Unlock unlock2 in gc.sessionDataBig.unlocks)
                            {
                                if (gc.sessionDataBig.dailyRun)
                                {
                                    if (unlock2.unlockType == "Agent" && gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock2.unlockName))
                                    {
                                        availableAgents.Add(unlock2.unlockName);
                                    }
                                }
                                else if (unlock2.unlockType == "Agent" && unlock2.unlocked && gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock2.unlockName))
                                {
                                    availableAgents.Add(unlock2.unlockName);
                                }
                            }
                            // Random.Range excludes its upper bound, so every index is reachable.
                            // With an empty list, Range(0, 0) returns 0 and the indexer throws
                            // ArgumentOutOfRangeException, so the pool and unlocks must share at
                            // least one agent.
                            agentName = availableAgents[UnityEngine.Random.Range(0, availableAgents.Count)];
                            // Repeats the super special check for the newly drawn character, since
                            // the earlier check ran for the old name.
                            if (gc.challenges.Contains("SuperSpecialCharacters"))
                            {
                                // This check can only set the flag. A player whose previous
                                // character had the upgrade keeps it for the drawn character, even
                                // when the drawn character's big quest is not completed.
                                if ((gc.unlocks.isBigQuestCompleted(agentName) && (localPlayer || isDummy)) || (canHaveSuperSpecialAbility && !possessing))
                                {
                                    oma.superSpecialAbility = true;
                                    if (!gc.serverPlayer)
                                    {
                                        objectMult.CallCmdSetSuperSpecial(isSuperSpecial: true);
                                    }
                                }
                            }
                            // The upgrade swap runs after the draw because the pool never holds
                            // Cop2, Guard2 or UpperCruster.
                            if (oma.superSpecialAbility && !possessing)
                            {
                                if (agentName == "Cop")
                                {
                                    agentName = "Cop2";
                                }
                                else if (agentName == "Guard")
                                {
                                    agentName = "Guard2";
                                }
                                else if (agentName == "Hobo")
                                {
                                    agentName = "UpperCruster";
                                }
                            }
                            // This replaces the real name looked up before the draw, so the
                            // displayed name matches the drawn, and possibly swapped, agentName.
                            agentRealName = gc.nameDB.GetName(agentName, "Agent");
                            // The drawn name leaves the pool so later draws avoid it. It stays
                            // only for player 4 in a three-player four-player session.
                            if (!gc.fourPlayerMode || !gc.sessionDataBig.threePlayer || isPlayer != 4)
                            {
                                // For example, with fourPlayerMode and threePlayer both set,
                                // player 4's draw stays in the pool. Any other player, or player 4
                                // in a full four-player session, removes it.
                                gc.sessionData.availableAgentsNewCharacterEveryLevel.Remove(agentName);
                            }
                        }
                        // This is cleared for every player who reaches this challenge check,
                        // whether or not a draw happened above.
                        restoringSessionData = false;
                    }
                }
            }
        }
        // Challenge start items go only to fresh characters: not when restoring, and not once
        // session data exists. HasItem stops a second copy.
        if (!restoringSessionData)
        {
            // Besides the Sandbox challenge, gc.oneTimeVersion also enables this teleporter start
            // item.
            if (gc.challenges.Contains("Sandbox") || gc.oneTimeVersion)
            {
                // Three guards keep this to a single copy: the agent must be a player, must not
                // already hold one, and session data must be empty.
                if (isPlayer != 0 && !inventory.HasItem("ItemTeleporter") && !gc.sessionData.gotData)
                {
                    inventory.AddItemPlayerStart("ItemTeleporter");
                }
            }
            // Robot agents are excluded from this start item. Otherwise the checks match the
            // teleporter rule above.
            if (gc.challenges.Contains("RocketLaunchers") && isPlayer != 0 && agentName != "Robot" && !inventory.HasItem("RocketLauncher") && !gc.sessionData.gotData)
            {
                inventory.AddItemPlayerStart("RocketLauncher");
            }
        }
        // FullHealth applies to everyone and leaves halfEndurance untouched. HalfHealth halves
        // only NPCs and possessing players. Without either challenge both flags are cleared.
        if (gc.challenges.Contains("FullHealth"))
        {
            normalEndurance = true;
        }
        else if (gc.challenges.Contains("HalfHealth") && (isPlayer == 0 || possessing))
        {
            // HalfHealth is checked only when FullHealth is absent, so FullHealth takes priority
            // when both challenges are on.
            halfEndurance = true;
            normalEndurance = false;
        }
        else
        {
            halfEndurance = false;
            normalEndurance = false;
        }
        // Reset before the type branches so a previous type's firefighter flag or head piece does
        // not carry over.
        firefighter = false;
        // Because of this reset, the Soldier and Worker branches, which fill only an empty head
        // piece, always choose one on a non-restoring setup.
        inventory.startingHeadPiece = "";
        // The whole per-type block is skipped when restoring, because those values come from
        // session data.
        if (!restoringSessionData)
        {
            // Custom takes its stats, ability, quest, traits, items and looks from
            // customCharacterData instead of fixed values. Each later step here relies on the
            // earlier ones, for example the Depossessor and item checks that read the ability and
            // traits just given.
            if (agentName == "Custom")
            {
                agentRealName = customCharacterData.characterName;
                SetStrength(customCharacterData.strength);
                SetEndurance(customCharacterData.endurance);
                SetAccuracy(customCharacterData.accuracy);
                SetSpeed(customCharacterData.speed);
                // An empty or null ability means none. LaserGun is withheld under NoGuns.
                if (customCharacterData.specialAbility != "" && customCharacterData.specialAbility != null && (!(customCharacterData.specialAbility == "LaserGun") || !gc.challenges.Contains("NoGuns")))
                {
                    // For example, a custom LaserGun ability is dropped under NoGuns. Any other
                    // non-empty ability is given regardless of NoGuns.
                    statusEffects.GiveSpecialAbility(customCharacterData.specialAbility);
                }
                // The big quest is not replaced while possessing or after possessing.
                if (customCharacterData.bigQuest != "" && customCharacterData.bigQuest != null && !possessing && !wasPossessing)
                {
                    // When the custom quest is empty or null, bigQuest keeps its current value.
                    // The big quest step near the end skips Custom agents entirely, so only this
                    // line can set a Custom agent's quest.
                    bigQuest = customCharacterData.bigQuest;
                }
                // Traits are not reapplied on transformation, so the new body does not get
                // duplicates.
                if (!transforming && !wasTransforming)
                {
                    foreach (string trait in customCharacterData.traits)
                    {
                        statusEffects.AddTrait(trait);
                    }
                }
                // The Depossessor is given once, and shapeShifter marks it. Dummies always get
                // one.
                if (statusEffects.hasSpecialAbility("Possess") && (!shapeShifter || isDummy))
                {
                    // Setting shapeShifter after the grant stops a later setup of the same agent
                    // from adding another Depossessor. The ShapeShifter and Mafia branches read
                    // the same flag.
                    inventory.AddItemPlayerStart("Depossessor");
                    shapeShifter = true;
                }
                // The transform item is given only while the agent is not already a mech body.
                // Dummies always get it.
                if (statusEffects.hasSpecialAbility("MechTransform") && ((!mechEmpty && !mechFilled) || isDummy))
                {
                    // mechFilled and mechEmpty were cleared near the top and are set only by the
                    // Mech branches, which never run together with Custom. In this call the second
                    // part of the test is therefore always true, and the item depends only on the
                    // MechTransform ability.
                    inventory.AddItemPlayerStart("MechTransformItem");
                }
                // The Scientist and Courier quests are exclusive here. Each gives its quest tool,
                // but not to a body reached through possession or transformation.
                if (bigQuest == "Scientist" && !wasPossessing && !wasTransforming)
                {
                    inventory.AddItemPlayerStart("ResearchGun");
                }
                else if (bigQuest == "Courier" && !wasPossessing && !wasTransforming)
                {
                    inventory.AddItemPlayerStart("DeliveryApp");
                }
                // A custom Bodyguard gets the same two items as the Bouncer kit, unless this body
                // was reached through possession or transformation.
                if (statusEffects.hasTrait("Bodyguard") && !wasPossessing && !wasTransforming)
                {
                    inventory.AddItemPlayerStart("BodyguardTether");
                    inventory.AddItemPlayerStart("BloodTransfusionKit");
                }
                // Revenue starts only for a real player in their own body.
                if (statusEffects.hasTrait("Shakedowner") || statusEffects.hasTrait("Shakedowner2"))
                {
                    // For example, a custom NPC with Shakedowner keeps the trait but gets no
                    // Revenue, because isPlayer is 0.
                    if (!isDummy && !possessing && !wasPossessing && isPlayer != 0)
                    {
                        statusEffects.AddStatusEffect("Revenue", false, true);
                    }
                }
                // Items are added in list order, so the BombMaker handling below sees any
                // BombTrigger already added by an earlier entry in the same list.
                foreach (string item in customCharacterData.items)
                {
                    // Custom items use count -1, the same as endless loadout items.
                    inventory.AddItemPlayerStart(item, -1);
                    // The slave helmet remote is set to 3 charges for a player in their own body.
                    if (item == "SlaveHelmetRemote" && isPlayer != 0 && !possessing)
                    {
                        InvItem invItem = inventory.FindItem("SlaveHelmetRemote");
                        if (invItem != null)
                        {
                            // The count is set to 3 whatever count AddItemPlayerStart produced,
                            // and every SlaveHelmetRemote entry in the list sets the found item to
                            // 3 again.
                            invItem.invItemCount = 3;
                        }
                    }
                    // The rest of the loop handles BombMaker only. It adds a trigger when none is
                    // held, plus one remote bomb, for players and dummies outside possession.
                    if (!(item == "BombMaker"))
                    {
                        continue;
                    }
                    if (isPlayer != 0 || isDummy)
                    {
                        if (!possessing)
                        {
                            if (!inventory.HasItem("BombTrigger"))
                            {
                                // Because HasItem is checked first, two BombMaker entries give one
                                // trigger but two remote bombs.
                                inventory.AddItemPlayerStart("BombTrigger");
                            }
                            inventory.AddItemPlayerStart("RemoteBomb");
                        }
                    }
                }
                // Body, legs and eyes are coloured from the stored names, replacing the white eyes
                // set near the top.
                agentHitboxScript.GetColorFromString(customCharacterData.bodyColorName, "Body");
                agentHitboxScript.GetColorFromString(customCharacterData.legsColorName, "Legs");
                agentHitboxScript.GetColorFromString(customCharacterData.eyesColorName, "Eyes");
                inventory.startingHeadPiece = customCharacterData.startingHeadPiece;
                // hairType and hairColorName are stored on agentHitboxScript before the oma
                // conversion below, which reads hairType.
                agentHitboxScript.hairType = customCharacterData.hairType;
                agentHitboxScript.hairColorName = customCharacterData.hairColorName;
                agentHitboxScript.GetColorFromString(customCharacterData.hairColorName, "Hair");
                agentHitboxScript.skinColorName = customCharacterData.skinColorName;
                agentHitboxScript.GetColorFromString(customCharacterData.skinColorName, "Skin");
                agentHitboxScript.facialHairType = customCharacterData.facialHair;
                // Facial hair always takes the hair colour and colour name.
                agentHitboxScript.facialHairColorName = agentHitboxScript.hairColorName;
                agentHitboxScript.facialHairColor = agentHitboxScript.hairColor;
                // Hair and facial hair are also kept as ints on oma. "None" or an empty string
                // leaves the facial hair objects inactive.
                if (agentHitboxScript.hairType != "")
                {
                    // With an empty hair type, oma.hairType keeps its previous value instead of
                    // being converted.
                    oma.hairType = oma.convertHairTypeToInt(agentHitboxScript.hairType);
                }
                if (agentHitboxScript.facialHairType != "" && agentHitboxScript.facialHairType != "None")
                {
                    agentHitboxScript.facialHair.gameObject.SetActive(value: true);
                    agentHitboxScript.facialHairWB.gameObject.SetActive(value: true);
                    oma.facialHairType = oma.convertFacialHairTypeToInt(agentHitboxScript.facialHairType);
                }
                if (!gc.serverPlayer && localPlayer)
                {
                    oma.skinColor = oma.convertColorToInt("X");
                }
                // Both run after hair and head piece are assigned, since they depend on them.
                agentHitboxScript.SetUsesNewHead();
                agentHitboxScript.SetCantShowHairUnderHeadPiece();
            }
            else if (agentName == "Alien")
            {
                SetStrength(0);
                SetEndurance(2);
                SetAccuracy(0);
                SetSpeed(2);
                // MindControl is given only when dcContentReady is set.
                if (gc.dcContentReady)
                {
                    // Without dcContentReady, an Alien gets no special ability from this branch.
                    statusEffects.GiveSpecialAbility("MindControl");
                }
                statusEffects.AddTrait("AttacksOneDamage");
                statusEffects.AddTrait("CantSpeakEnglish");
                statusEffects.AddTrait("HardToShoot");
                statusEffects.AddTrait("FireproofSkin");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                AddDesire("Money");
                usesNewHead = true;
                preventsMindControl = true;
                cantChallengeToFight = true;
                beast = true;
                cantCannibalize = true;
                agentHitboxScript.legsColor = legsColorGrey;
                // Category lists are cleared before three entries are added. Their order decides
                // category1 to category3.
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                agentCategories.Add("Movement");
            }
            else if (agentName == "Assassin")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("InvisibleLimitedItem");
                statusEffects.AddTrait("Backstabber");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                inventory.AddItemPlayerStart("Sword");
                // The second argument is the item count, so this adds a stack of 10. Calls without
                // it use AddItemPlayerStart's default count.
                inventory.AddItemPlayerStart("Shuriken", 10);
                inventory.AddItemPlayerStart("HearingBlocker");
                inventory.AddItemPlayerStart("QuickEscapeTeleporter");
                cantChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorGrey;
                agentCategories.Clear();
                agentCategories.Add("Stealth");
                agentCategories.Add("Melee");
                agentCategories.Add("Movement");
                // This flag makes the three entries above be copied into category1 to category3,
                // and the list cleared, near the end of this method.
                setInitialCategories = true;
            }
            else if (agentName == "Athlete")
            {
                SetStrength(3);
                SetEndurance(3);
                SetAccuracy(0);
                SetSpeed(2);
                statusEffects.GiveSpecialAbility("Charge");
                statusEffects.AddTrait("DestructionXP");
                statusEffects.AddTrait("NoTechSkill");
                statusEffects.AddTrait("BadTrader");
                statusEffects.AddTrait("Loud");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                AddDesire("Food");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("BaseballBat");
                inventory.AddItemPlayerStart("Steroids");
                canChallengeToFight = true;
                // Color32 takes byte components, and byte.MaxValue as the last one makes the legs
                // colour fully opaque.
                agentHitboxScript.legsColor = new Color32(135, 135, 135, byte.MaxValue);
                agentCategories.Clear();
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                agentCategories.Add("Movement");
                setInitialCategories = true;
            }
            else if (agentName == "Bartender")
            {
                SetStrength(1);
                SetEndurance(2);
                SetAccuracy(2);
                SetSpeed(1);
                statusEffects.AddTrait("ServeDrinks");
                statusEffects.AddTrait("Likeable");
                statusEffects.AddTrait("MoreFollowers");
                statusEffects.AddTrait("IdentifyScience");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 2;
                AddDesire("Alcohol");
                AddDesire("Sex");
                inventory.AddItemPlayerStart("DrinkMixer");
                inventory.AddItemPlayerStart("Whiskey");
                inventory.AddItemPlayerStart("Beer");
                inventory.AddItemPlayerStart("Hypnotizer2", 3);
                inventory.AddItemPlayerStart("Haterator", 3);
                inventory.AddItemPlayerStart("Cigarettes", 3);
                SetupSpecialInvDatabase();
                agentHitboxScript.legsColor = legsColorGrey;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Guns");
                agentCategories.Add("Trade");
                setInitialCategories = true;
            }
            else if (agentName == "Bouncer")
            {
                // Only endurance changes in the tutorial. Strength, accuracy and speed match every
                // other Bouncer.
                SetStrength(2);
                // The tutorial Bouncer gets endurance 5 instead of 3.
                if (gc.levelType == "Tutorial")
                {
                    SetEndurance(5);
                }
                else
                {
                    SetEndurance(3);
                }
                SetAccuracy(2);
                SetSpeed(1);
                if (gc.dcContentReady)
                {
                    statusEffects.GiveSpecialAbility("Stomp");
                }
                // Bodyguard is for players in their own body outside HomeBase, or for dummies.
                if ((isPlayer != 0 && !possessing && gc.levelType != "HomeBase") || isDummy)
                {
                    // For example, a player Bouncer in HomeBase gets DontHitAligned below but not
                    // Bodyguard, while a dummy gets both.
                    statusEffects.AddTrait("Bodyguard");
                }
                if (isPlayer != 0 || isDummy)
                {
                    statusEffects.AddTrait("DontHitAligned");
                }
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("ScareEnemiesEasier");
                statusEffects.AddTrait("ChanceToSlowEnemies");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                dontLeavePost = true;
                // Bouncer sets no modVigilant, so it keeps its value from before this call, and
                // the owner rule near the end also skips Bouncers.
                AddJob("Bribe", 5);
                AddDesire("Weapons");
                inventory.AddItemPlayerStart("BodyguardTether");
                inventory.AddItemPlayerStart("BloodTransfusionKit");
                inventory.AddItemPlayerStart("MiniFridge");
                inventory.AddItemPlayerStart("BaseballBat");
                // A goal set before setup, such as one placed in the level, is kept. Only an empty
                // goal or "None" is replaced.
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Guard");
                }
                canChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorPurple;
                agentCategories.Clear();
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                // Like Alien, Bouncer fills the list without setting setInitialCategories.
                agentCategories.Add("Guns");
            }
            else if (agentName == "Businessman")
            {
                SetStrength(2);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(2);
                // For example, an NPC Businessman never gets Addict, and neither does a player in
                // HomeBase, while a dummy always does.
                if ((gc.levelType != "HomeBase" || isDummy) && (isPlayer != 0 || isDummy))
                {
                    statusEffects.AddTrait("Addict");
                }
                statusEffects.AddTrait("IdentifyScience");
                statusEffects.AddTrait("StatusEffectsLonger");
                statusEffects.AddTrait("CanBorrowMoney");
                statusEffects.AddTrait("GoodTrader");
                modMeleeSkill = 0;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddDesire("Sex");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                // Money goes through the same start-item path, with 300 as its count.
                inventory.AddItemPlayerStart("Money", 300);
                inventory.AddItemPlayerStart("Cocaine");
                inventory.AddItemPlayerStart("CigaretteLighter");
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Trade");
                agentCategories.Add("Guns");
                setInitialCategories = true;
            }
            else if (agentName == "ButlerBot")
            {
                SetStrength(0);
                SetEndurance(90);
                SetAccuracy(0);
                SetSpeed(3);
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("Electronic");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                // ButlerBot, CopBot and RobotPlayer set moneyTier to 0. Ghost uses 13, and Mayor
                // and UpperCruster use 11.
                moneyTier = 0;
                butlerBot = true;
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("RobotClean");
                }
                AddDesire("Supplies");
                AddDesire("Technology");
                agentHitboxScript.legsColor = new Color32(64, 87, 111, byte.MaxValue);
                inhuman = true;
                usesNewHead = true;
                dontChangeRelationships = true;
                cantChallengeToFight = true;
            }
            else if (agentName == "Cannibal")
            {
                SetStrength(2);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.GiveSpecialAbility("Cannibalize");
                statusEffects.AddTrait("CannibalizeRestoresHealth");
                statusEffects.AddTrait("Suspicious");
                statusEffects.AddTrait("NoFollowers");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 2;
                modVigilant = 2;
                inventory.AddItemPlayerStart("Axe");
                inventory.AddItemPlayerStart("BearTrap", 5);
                cantChallengeToFight = true;
                // Interval line-of-sight checks are turned on except for war zone agents and in
                // HomeBase.
                if (!warZoneAgent && gc.levelType != "HomeBase")
                {
                    losCheckAtIntervals = true;
                }
                agentCategories.Clear();
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                agentCategories.Add("Movement");
                setInitialCategories = true;
                agentHitboxScript.legsColor = legsColorBlue;
            }
            else if (agentName == "Clerk")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(2);
                SetSpeed(1);
                modMeleeSkill = 0;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("Beer");
                inventory.AddItemPlayerStart("HamSandwich");
                agentHitboxScript.legsColor = legsColorGrey;
                // Only a Clerk whose starting chunk is a MovieTheater calls
                // SetupSpecialInvDatabase. Other Clerks keep just their three start items.
                if (startingChunkRealDescription == "MovieTheater")
                {
                    SetupSpecialInvDatabase();
                }
            }
            else if (agentName == "Comedian")
            {
                SetStrength(1);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.GiveSpecialAbility("Joke");
                statusEffects.AddTrait("KnockbackMore");
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                inventory.AddItemPlayerStart("Cocaine");
                inventory.AddItemPlayerStart("BaconCheeseburger");
                inventory.AddItemPlayerStart("Whiskey");
                inventory.AddItemPlayerStart("Cigarettes");
                agentHitboxScript.legsColor = legsColorBlue;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                setInitialCategories = true;
            }
            else if (agentName == "Cop")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                // Handcuffs go only to players and dummies, so NPC Cops get no special ability
                // here, though every Cop still gets enforcer and TheLaw.
                if (isPlayer != 0 || isDummy)
                {
                    statusEffects.GiveSpecialAbility("Handcuffs");
                }
                enforcer = true;
                statusEffects.AddTrait("TheLaw");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 0;
                // modLeashes is set to 1 here, and the owner-or-guard rule near the end may set it
                // to 1 again.
                modLeashes = 1;
                AddJob("IgnoreCrimes", 5);
                AddDesire("Weapons");
                AddDesire("Supplies");
                inventory.AddItemPlayerStart("PoliceBaton");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("GrenadeDizzy");
                inventory.startingHeadPiece = "CopHat";
                canChallengeToFight = true;
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    // Only unowned Cops get Wander. Owned ones fall through to the owner rules
                    // further down.
                    if (ownerID == 0)
                    {
                        SetDefaultGoal("Wander");
                    }
                }
                // gc.chineseVersion selects a different fixed legs colour. The Cop2 branch makes
                // the same choice.
                if (gc.chineseVersion)
                {
                    agentHitboxScript.legsColor = new Color32(97, 18, 105, byte.MaxValue);
                }
                else
                {
                    agentHitboxScript.legsColor = legsColorDarkBlue;
                }
                agentCategories.Clear();
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else if (agentName == "Cop2")
            {
                // A transforming Cop2 keeps its current stats, traits and items. Only jobs,
                // desires, hat, colours and categories are refreshed.
                if (!transforming)
                {
                    SetStrength(2);
                    SetEndurance(3);
                    SetAccuracy(3);
                    SetSpeed(2);
                    if (isPlayer != 0 || isDummy)
                    {
                        statusEffects.GiveSpecialAbility("Handcuffs");
                    }
                    enforcer = true;
                    statusEffects.AddTrait("TheLaw");
                    modMeleeSkill = 2;
                    modGunSkill = 2;
                    modToughness = 1;
                    modVigilant = 3;
                }
                // Jobs and desires are added on every Cop2 setup, whether or not it is
                // transforming.
                AddJob("IgnoreCrimes", 5);
                AddDesire("Weapons");
                AddDesire("Supplies");
                if (!transforming)
                {
                    inventory.AddItemPlayerStart("PoliceBaton");
                    inventory.AddItemPlayerStart("Pistol");
                    inventory.AddItemPlayerStart("GrenadeDizzy");
                }
                // Unlike the stats above, the hat is always assigned, so a transforming Cop2 still
                // switches to Cop2Hat.
                inventory.startingHeadPiece = "Cop2Hat";
                canChallengeToFight = true;
                if (gc.chineseVersion)
                {
                    agentHitboxScript.legsColor = new Color32(97, 18, 105, byte.MaxValue);
                }
                else
                {
                    agentHitboxScript.legsColor = legsColorDarkBlue;
                }
                agentCategories.Clear();
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else if (agentName == "CopBot")
            {
                // CopBot gets no special ability and no start items from this branch, only stats,
                // traits and flags.
                SetStrength(2);
                SetEndurance(0);
                SetAccuracy(3);
                SetSpeed(0);
                enforcer = true;
                statusEffects.AddTrait("TheLaw");
                statusEffects.AddTrait("Electronic");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                moneyTier = 0;
                copBot = true;
                // Only the CopBot and Robot branches set hackable.
                hackable = true;
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Wander");
                }
                AddDesire("Supplies");
                AddDesire("Technology");
                agentHitboxScript.legsColor = new Color32(64, 87, 111, byte.MaxValue);
                inhuman = true;
                usesNewHead = true;
                wontFlee = true;
                cantChallengeToFight = true;
                ambientAudio = "CopBotCam";
            }
            else if (agentName == "Courier")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(0);
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                statusEffects.AddTrait("RollerSkates");
                statusEffects.AddTrait("DontTriggerFloorHazards");
                // A Courier gets DeliveryApp here, and a Custom character with the Courier quest
                // gets the same item.
                inventory.AddItemPlayerStart("DeliveryApp");
                inventory.AddItemPlayerStart("WalkieTalkie");
                inventory.AddItemPlayerStart("QuickEscapeTeleporter");
                agentHitboxScript.legsColor = legsColorLightBrown;
                agentCategories.Clear();
                agentCategories.Add("Movement");
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                setInitialCategories = true;
            }
            else if (agentName == "Demolitionist")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.AddTrait("ExplosionsDontDamageCauser");
                statusEffects.AddTrait("DestructionXP");
                statusEffects.AddTrait("TechExpert");
                // Demolitionist always gets BombMaker, BombTrigger and RemoteBomb together,
                // without the HasItem check that the Custom and loadout paths use.
                inventory.AddItemPlayerStart("BombMaker");
                inventory.AddItemPlayerStart("BombTrigger");
                inventory.AddItemPlayerStart("RemoteBomb");
                inventory.AddItemPlayerStart("LandMine", 3);
                inventory.AddItemPlayerStart("DoorDetonator", 3);
                inventory.AddItemPlayerStart("ExplosiveStimulator");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 1;
                modVigilant = 0;
                agentHitboxScript.legsColor = legsColorLightBrown;
                agentCategories.Clear();
                agentCategories.Add("Trade");
                agentCategories.Add("Defense");
                agentCategories.Add("Guns");
                setInitialCategories = true;
            }
            else if (agentName == "Doctor")
            {
                SetStrength(0);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.GiveSpecialAbility("ChloroformHankie");
                statusEffects.AddTrait("CantUseWeapons");
                statusEffects.AddTrait("MedicalProfessional");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                AddJob("Heal", 5);
                AddDesire("Supplies");
                AddDesire("Technology");
                inventory.AddItemPlayerStart("TranquilizerGun");
                inventory.AddItemPlayerStart("FirstAidKit");
                inventory.AddItemPlayerStart("HearingBlocker", 3);
                inventory.startingHeadPiece = "DoctorHeadLamp";
                agentHitboxScript.legsColor = legsColorGrey;
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                agentCategories.Add("Social");
                setInitialCategories = true;
            }
            else if (agentName == "DrugDealer")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(3);
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 0;
                statusEffects.AddTrait("IdentifyScience");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Cocaine");
                inventory.AddItemPlayerStart("Steroids");
                // Three separate calls add three Syringes, each with the default count, instead of
                // one call with a count of 3.
                inventory.AddItemPlayerStart("Syringe");
                inventory.AddItemPlayerStart("Syringe");
                inventory.AddItemPlayerStart("Syringe");
                SetupSpecialInvDatabase();
                agentHitboxScript.legsColor = legsColorBlue;
                // DrugDealer is the only branch that sets combat.canTakeDrugs and
                // oma.mustBeGuilty.
                combat.canTakeDrugs = true;
                oma.mustBeGuilty = true;
            }
            else if (agentName == "Firefighter")
            {
                SetStrength(1);
                SetEndurance(2);
                SetAccuracy(1);
                SetSpeed(2);
                statusEffects.AddTrait("FightsFires");
                statusEffects.AddTrait("FireproofSkin");
                statusEffects.AddTrait("FireExtinguishXP");
                statusEffects.AddTrait("MoreFollowers");
                statusEffects.GiveSpecialAbility("WaterCannon");
                modMeleeSkill = 1;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                AddDesire("Supplies");
                inventory.startingHeadPiece = "FireHelmet";
                inventory.AddItemPlayerStart("FireExtinguisher");
                inventory.AddItemPlayerStart("Flamethrower");
                inventory.AddItemPlayerStart("OilContainer");
                inventory.AddItemPlayerStart("CigaretteLighter");
                inventory.AddItemPlayerStart("MolotovCocktail");
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Movement");
                agentCategories.Add("Social");
                // firefighter is cleared before the type branches, so only a Firefighter setup
                // leaves it true.
                firefighter = true;
                canChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorRed;
            }
            else if (agentName == "Gangbanger")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                statusEffects.AddTrait("HatesBlahds");
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 0;
                AddJob("Recruit", 5);
                AddDesire("Weapons");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Knife");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("FriendPhone", 2);
                inventory.AddItemPlayerStart("Boombox");
                inventory.startingHeadPiece = "HatBlue";
                canChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorBlue;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                setInitialCategories = true;
            }
            else if (agentName == "GangbangerB")
            {
                // GangbangerB matches Gangbanger except for its hate trait, hat and legs colour.
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                statusEffects.AddTrait("HatesCrepes");
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 0;
                AddJob("Recruit", 5);
                AddDesire("Weapons");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Knife");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("FriendPhone", 2);
                inventory.AddItemPlayerStart("Boombox");
                inventory.startingHeadPiece = "HatRed";
                canChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorRed;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                setInitialCategories = true;
            }
            else if (agentName == "Ghost")
            {
                SetStrength(2);
                SetEndurance(3);
                SetAccuracy(0);
                SetSpeed(0);
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 1;
                modVigilant = 0;
                moneyTier = 13;
                AddDesire("Weird");
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Wander");
                }
                ghost = true;
                objectSprite.agentColorDirty = true;
                cantChallengeToFight = true;
                // The item collider is turned off for ghosts.
                agentItemColliderTr.gameObject.SetActive(value: false);
            }
            else if (agentName == "Gorilla")
            {
                SetStrength(3);
                SetEndurance(3);
                SetAccuracy(0);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("Lunge");
                statusEffects.AddTrait("CantSpeakEnglish");
                statusEffects.AddTrait("Unlikeable");
                statusEffects.AddTrait("CantUseGuns");
                statusEffects.AddTrait("MoreFollowers");
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("HatesScientist");
                statusEffects.AddTrait("BananaLover");
                // A Gorilla gets FollowersExtraHealth only with the upgrade. For an NPC the flag
                // is whatever it held on entry, because the upgrade check runs only for players
                // and dummies.
                if (oma.superSpecialAbility)
                {
                    statusEffects.AddTrait("FollowersExtraHealth");
                }
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 2;
                modVigilant = 0;
                AddJob("Recruit", 5);
                AddDesire("Money");
                inventory.AddItemPlayerStart("Banana", 2);
                if (startingChunkRealDescription == "Mall")
                {
                    SetupSpecialInvDatabase();
                }
                cantChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorDarkGrey;
                usesNewHead = true;
                beast = true;
                cantCannibalize = true;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else if (agentName == "Guard")
            {
                SetStrength(2);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                // These traits and the super special value apply only when dcContentReady is set.
                if (gc.dcContentReady)
                {
                    statusEffects.AddTrait("OwnersNotHostile");
                    if (isPlayer != 0 || isDummy)
                    {
                        statusEffects.AddTrait("DontHitAligned");
                    }
                    if (oma.superSpecialAbility)
                    {
                        hardToSeeFromDistance = 2.5f;
                    }
                }
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 2;
                AddJob("Bribe", 5);
                AddDesire("Weapons");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("Knife");
                inventory.AddItemPlayerStart("KillProfiterAmmo", 1);
                inventory.startingHeadPiece = "Sunglasses";
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Guard");
                }
                canChallengeToFight = true;
                agentCategories.Clear();
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                agentHitboxScript.legsColor = legsColorDarkGrey;
            }
            else if (agentName == "Guard2")
            {
                // Guard2 is the Guard kit with endurance 2, accuracy 3 and speed 2 instead of 1, 2
                // and 1. Strength, traits, items, goal and categories match.
                SetStrength(2);
                SetEndurance(2);
                SetAccuracy(3);
                SetSpeed(2);
                if (gc.dcContentReady)
                {
                    statusEffects.AddTrait("OwnersNotHostile");
                    if (isPlayer != 0 || isDummy)
                    {
                        statusEffects.AddTrait("DontHitAligned");
                    }
                    if (oma.superSpecialAbility)
                    {
                        hardToSeeFromDistance = 2.5f;
                    }
                }
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 2;
                AddJob("Bribe", 5);
                AddDesire("Weapons");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("Knife");
                inventory.AddItemPlayerStart("KillProfiterAmmo", 1);
                inventory.startingHeadPiece = "Sunglasses";
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Guard");
                }
                canChallengeToFight = true;
                agentCategories.Clear();
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                agentHitboxScript.legsColor = legsColorDarkGrey;
            }
            else if (agentName == "Hacker")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(2);
                statusEffects.GiveSpecialAbility("Laptop");
                statusEffects.AddTrait("TechExpert");
                statusEffects.AddTrait("KnockbackMore");
                modMeleeSkill = 0;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddJob("Hack", 5);
                inventory.AddItemPlayerStart("Translator");
                inventory.AddItemPlayerStart("QuickEscapeTeleporter");
                inventory.AddItemPlayerStart("HologramItem", 3);
                if (gc.version == "Alpha E3")
                {
                    inventory.AddItemPlayerStart("BaseballBat");
                    inventory.AddItemPlayerStart("Pistol");
                }
                // gc.oneTimeVersion adds these three stacks on top of the normal Hacker kit, and
                // the block after the type chain adds more items to every agent under the same
                // flag.
                if (gc.oneTimeVersion)
                {
                    inventory.AddItemPlayerStart("MolotovCocktail", 5);
                    inventory.AddItemPlayerStart("RagePoison", 2);
                    inventory.AddItemPlayerStart("FriendPhone", 5);
                }
                inventory.startingHeadPiece = "HackerGlasses";
                agentHitboxScript.legsColor = legsColorBlue;
                agentCategories.Clear();
                agentCategories.Add("Stealth");
                agentCategories.Add("Defense");
                agentCategories.Add("Movement");
                setInitialCategories = true;
            }
            else if (agentName == "Hobo")
            {
                // The tutorial Hobo has all zero stats and no traits, jobs or desires.
                if (gc.levelType == "Tutorial")
                {
                    SetStrength(0);
                    SetEndurance(0);
                    SetAccuracy(0);
                    SetSpeed(0);
                    modMeleeSkill = 0;
                    modGunSkill = 0;
                    modToughness = 0;
                    modVigilant = 0;
                    agentHitboxScript.legsColor = legsColorBrown;
                }
                else
                {
                    SetStrength(0);
                    SetEndurance(1);
                    SetAccuracy(1);
                    SetSpeed(1);
                    // Outside the tutorial, Hobo and UpperCruster share MoreSkillPoints2 and
                    // MoreTraitChoices. UpperCruster always gets IncreaseStatEvery2Levels, while a
                    // possessing Hobo does not.
                    statusEffects.AddTrait("MoreSkillPoints2");
                    statusEffects.AddTrait("MoreTraitChoices");
                    // A possessing Hobo does not get the stat growth trait.
                    if (!possessing)
                    {
                        statusEffects.AddTrait("IncreaseStatEvery2Levels");
                    }
                    modMeleeSkill = 0;
                    modGunSkill = 0;
                    modToughness = 0;
                    modVigilant = 0;
                    AddJob("Ruckus", 5);
                    AddDesire("Food");
                    AddDesire("Drugs");
                    AddDesire("Alcohol");
                    inventory.AddItemPlayerStart("Whiskey");
                    agentHitboxScript.legsColor = legsColorBrown;
                    // Unlike the Cannibal branch, this does not check warZoneAgent before turning
                    // on interval sight checks.
                    if (gc.levelType != "HomeBase")
                    {
                        losCheckAtIntervals = true;
                    }
                }
            }
            else if (agentName == "Hologram")
            {
                // hologram was already set before restoring was decided, so setting it again here
                // changes nothing.
                hologram = true;
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(0);
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                preventsMindControl = true;
                preventStatusEffects = true;
                inhuman = true;
                cantChallengeToFight = true;
            }
            else if (agentName == "Mafia")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                // Shakedown traits and Revenue are withheld once shapeShifter is set. Dummies
                // still get the traits.
                if (!shapeShifter || isDummy)
                {
                    statusEffects.AddTrait("Shakedowner");
                    statusEffects.AddTrait("MustPayCops");
                }
                statusEffects.AddTrait("Mugger");
                statusEffects.AddTrait("MafiaAligned");
                statusEffects.AddTrait("MoreFollowers");
                // The Revenue grant here checks shapeShifter rather than possession, and excludes
                // dummies and NPCs. The first-level payout after the type chain reads this effect.
                if (!isDummy && !shapeShifter && isPlayer != 0)
                {
                    statusEffects.AddStatusEffect("Revenue", false, true);
                }
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                inventory.AddItemPlayerStart("BaseballBat");
                inventory.AddItemPlayerStart("MiniFridge");
                inventory.AddItemPlayerStart("FriendPhone", 2);
                inventory.startingHeadPiece = "Fedora";
                canChallengeToFight = true;
                agentHitboxScript.legsColor = legsColorDarkGrey;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                setInitialCategories = true;
            }
            else if (agentName == "Mayor")
            {
                SetStrength(0);
                SetEndurance(3);
                SetAccuracy(0);
                SetSpeed(2);
                statusEffects.AddTrait("UpperCrusty");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                // Mayor and UpperCruster both get mustFlee and moneyTier 11. isMayor is set only
                // in this branch.
                mustFlee = true;
                moneyTier = 11;
                inventory.AddItemPlayerStart("Whiskey");
                SetupSpecialInvDatabase();
                agentHitboxScript.legsColor = legsColorGrey;
                inventory.startingHeadPiece = "MayorHat";
                isMayor = true;
            }
            else if (agentName == "MechPilot")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("MechTransform");
                // On transformation a MechPilot keeps its ability, stats and items but skips these
                // two traits.
                if (!transforming)
                {
                    statusEffects.AddTrait("BadTrader");
                    statusEffects.AddTrait("KnockbackMore");
                }
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                canGoBetweenLevels = true;
                AddJob("Recruit", 5);
                AddDesire("Money");
                inventory.AddItemPlayerStart("OilContainer");
                agentHitboxScript.legsColor = legsColorDarkGrey;
                usesNewHead = false;
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                agentCategories.Add("Trade");
                setInitialCategories = true;
                // The item is added unconditionally here, unlike the Custom path with
                // MechTransform, which goes through the mech state check.
                inventory.AddItemPlayerStart("MechTransformItem");
            }
            else if (agentName == "MechFilled")
            {
                // The ape head rule near the end checks only mechEmpty, so a filled mech can still
                // switch to the new head on those levels.
                mechFilled = true;
                SetStrength(4);
                SetEndurance(4);
                SetAccuracy(4);
                SetSpeed(0);
                if (!gc.challenges.Contains("NoGuns"))
                {
                    statusEffects.GiveSpecialAbility("LaserGun");
                }
                statusEffects.AddTrait("OilRestoresHealth");
                statusEffects.AddTrait("BigCollider");
                statusEffects.AddTrait("MechHateTrait");
                statusEffects.AddTrait("CopsDontCare");
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("Loud");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 2;
                modVigilant = 0;
                preventsMindControl = true;
                agentHitboxScript.legsColor = AgentHitbox.skinMech;
                wontFlee = true;
                cantChallengeToFight = true;
                // The mech weapon is created and filled to its initCount here instead of through
                // the player-start path.
                inventory.mechWeapon = new InvItem();
                // SetupDetails must run before initCount is read on the next line.
                inventory.mechWeapon.SetupDetails(false);
                inventory.mechWeapon.invItemCount = inventory.mechWeapon.initCount;
                // Pickup sounds are muted just around this AddItem and turned back on right after.
                inventory.DontPlayPickupSounds(yesNo: true);
                inventory.AddItem(inventory.mechWeapon);
                inventory.DontPlayPickupSounds(yesNo: false);
            }
            else if (agentName == "MechEmpty")
            {
                // MechEmpty has the laser, stats and traits of a filled mech, minus MechHateTrait.
                // It also sets accuracy 0, blocks status effects and gets no mech weapon.
                mechEmpty = true;
                SetStrength(4);
                SetEndurance(4);
                SetAccuracy(0);
                SetSpeed(0);
                if (!gc.challenges.Contains("NoGuns"))
                {
                    statusEffects.GiveSpecialAbility("LaserGun");
                }
                statusEffects.AddTrait("OilRestoresHealth");
                statusEffects.AddTrait("BigCollider");
                statusEffects.AddTrait("CopsDontCare");
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("Loud");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 2;
                modVigilant = 0;
                preventsMindControl = true;
                preventStatusEffects = true;
                agentHitboxScript.legsColor = AgentHitbox.skinMech;
                usesNewHead = true;
                cantChallengeToFight = true;
            }
            else if (agentName == "Musician")
            {
                SetStrength(0);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 0;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddJob("Ruckus", 5);
                AddDesire("Food");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.startingHeadPiece = "Headphones";
            }
            else if (agentName == "ObjectAgent")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(0);
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                objectAgent = true;
                cantChallengeToFight = true;
            }
            else if (agentName == "OfficeDrone")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(2);
                SetSpeed(1);
                statusEffects.AddTrait("MoreFollowers");
                modMeleeSkill = 0;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Pistol");
                inventory.AddItemPlayerStart("Beer");
                inventory.AddItemPlayerStart("HamSandwich");
                agentHitboxScript.legsColor = legsColorGrey;
            }
            else if (agentName == "ResistanceLeader")
            {
                SetStrength(0);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(2);
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                dontLeavePost = true;
                // ResistanceLeader sets no modVigilant, traits or items, so those keep their
                // earlier values. The owner rule near the end may raise vigilance to 2.
                agentHitboxScript.legsColor = new Color32(68, 0, 68, byte.MaxValue);
            }
            else if (agentName == "Robot")
            {
                SetStrength(3);
                SetEndurance(90);
                SetAccuracy(90);
                SetSpeed(90);
                statusEffects.AddTrait("KnockbackLess2");
                statusEffects.AddTrait("Electronic");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 3;
                modVigilant = 0;
                killerRobot = true;
                hackable = true;
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("RobotFollow");
                }
                AddDesire("Supplies");
                AddDesire("Technology");
                agentHitboxScript.legsColor = new Color32(22, 70, 83, byte.MaxValue);
                // After the type chain, the server starts SpawnDangerMajorMinorLate for non-dummy
                // agents with this flag.
                hasDangerMajorMinor = true;
                // A dead robot gets no light. The light is parented to the robot, so it follows
                // it.
                if (!dead)
                {
                    // The light is spawned at the robot's position, with a fixed Z rotation of 270
                    // degrees and tr as its parent, and is stored in extraLight.
                    extraLight = UnityEngine.Object.Instantiate(gc.spawnerMain.lightRobotPrefab, tr.position, Quaternion.Euler(0f, 0f, 270f), tr);
                }
                inhuman = true;
                usesNewHead = true;
                dontStopForDanger = true;
                cantChallengeToFight = true;
                // NPC robots are marked importantToClient.
                if (isPlayer == 0)
                {
                    importantToClient = true;
                }
            }
            else if (agentName == "RobotPlayer")
            {
                SetStrength(2);
                SetEndurance(2);
                SetAccuracy(2);
                SetSpeed(2);
                statusEffects.GiveSpecialAbility("PowerSap");
                // Rechargeable uses the same player and HomeBase test as the Businessman's Addict
                // trait.
                if ((gc.levelType != "HomeBase" || isDummy) && (isPlayer != 0 || isDummy))
                {
                    statusEffects.AddTrait("Rechargeable");
                }
                statusEffects.AddTrait("Electronic");
                statusEffects.AddTrait("ExplosionsDontDamageCauser");
                statusEffects.AddTrait("ExplosionsBreakEverything");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                moneyTier = 0;
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Wander");
                }
                AddDesire("Supplies");
                AddDesire("Technology");
                inventory.AddItemPlayerStart("RocketLauncher");
                inventory.AddItemPlayerStart("Sledgehammer");
                inventory.AddItemPlayerStart("Beer", 5);
                agentHitboxScript.legsColor = new Color32(100, 150, 150, byte.MaxValue);
                inhuman = true;
                usesNewHead = true;
                wontFlee = true;
                cantChallengeToFight = true;
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                setInitialCategories = true;
            }
            else if (agentName == "Scientist")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(1);
                statusEffects.AddTrait("TechExpert");
                statusEffects.AddTrait("IdentifyScience");
                statusEffects.AddTrait("HatesGorilla");
                statusEffects.AddTrait("KnockbackMore");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                AddDesire("Technology");
                AddDesire("Supplies");
                inventory.AddItemPlayerStart("ResearchGun");
                inventory.AddItemPlayerStart("LeafBlower");
                inventory.AddItemPlayerStart("ShrinkRay");
                inventory.AddItemPlayerStart("FreezeRay");
                inventory.AddItemPlayerStart("WaterPistol");
                inventory.AddItemPlayerStart("GhostBlaster");
                inventory.AddItemPlayerStart("Giantizer", 2);
                inventory.AddItemPlayerStart("RagePoison", 3);
                // Super special Scientists get extra stacks on top of the normal kit, including a
                // second Giantizer and RagePoison entry.
                if (oma.superSpecialAbility)
                {
                    inventory.AddItemPlayerStart("CritterUpper", 3);
                    inventory.AddItemPlayerStart("CyanidePill", 3);
                    inventory.AddItemPlayerStart("ElectroPill", 3);
                    inventory.AddItemPlayerStart("Giantizer", 3);
                    inventory.AddItemPlayerStart("RagePoison", 3);
                    inventory.AddItemPlayerStart("KillerThrower", 3);
                    inventory.AddItemPlayerStart("Shrinker", 3);
                    inventory.AddItemPlayerStart("Steroids", 3);
                }
                agentHitboxScript.legsColor = legsColorGrey;
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Guns");
                agentCategories.Add("Stealth");
                setInitialCategories = true;
            }
            else if (agentName == "ShapeShifter")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("Possess");
                // Naked, Diminutive and NoFollowers go only on the original body, not on a
                // possessed one.
                if (!wasPossessing && !possessing)
                {
                    statusEffects.AddTrait("Naked", actuallyGive: true);
                    statusEffects.AddTrait("Diminutive", actuallyGive: true);
                    statusEffects.AddTrait("NoFollowers");
                }
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                // Shirt and trousers are hidden, and the red eyes set next replace the white ones
                // set near the top.
                agentHitboxScript.SetShirtless(isShirtless: true);
                agentHitboxScript.SetPantsless(isPantsless: true);
                agentHitboxScript.legsColor = legsColorGrey;
                agentHitboxScript.GetColorFromString("Red", "Eyes");
                cantChallengeToFight = true;
                if (!shapeShifter || isDummy)
                {
                    inventory.AddItemPlayerStart("Depossessor");
                    shapeShifter = true;
                }
            }
            else if (agentName == "Shopkeeper")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(3);
                SetSpeed(1);
                statusEffects.AddTrait("ArtOfTheDeal");
                statusEffects.AddTrait("GoodTrader");
                // The tutorial Shopkeeper keeps its skill modifiers as they were.
                if (gc.levelType != "Tutorial")
                {
                    modMeleeSkill = 1;
                    modGunSkill = 1;
                    modToughness = 1;
                    modVigilant = 1;
                }
                AddJob("Recruit", 5);
                AddDesire("Supplies");
                AddDesire("Technology");
                AddDesire("Weapons");
                inventory.AddItemPlayerStart("PortableSellOMatic");
                inventory.AddItemPlayerStart("Shotgun");
                inventory.AddItemPlayerStart("MiniFridge");
                inventory.AddItemPlayerStart("FreeItemVoucher");
                SetupSpecialInvDatabase();
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    // The choice between Guard and CuriousObject is random, so it uses the
                    // generator seeded above.
                    SetDefaultGoal(gc.Choose("Guard", "CuriousObject"));
                }
                agentHitboxScript.legsColor = legsColorLightBrown;
                agentCategories.Clear();
                agentCategories.Add("Trade");
                agentCategories.Add("Guns");
                agentCategories.Add("Social");
                setInitialCategories = true;
            }
            else if (agentName == "Slave")
            {
                SetStrength(2);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(2);
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                canGoBetweenLevels = true;
                AddDesire("Food");
                inventory.startingHeadPiece = "SlaveHelmet";
                if (defaultGoal == "" || defaultGoal == "None")
                {
                    SetDefaultGoal("Guard");
                }
                agentHitboxScript.legsColor = legsColorCyan;
            }
            else if (agentName == "Slavemaster")
            {
                SetStrength(1);
                SetEndurance(1);
                SetAccuracy(2);
                SetSpeed(1);
                statusEffects.GiveSpecialAbility("Enslave");
                // The secret hate trait is skipped for super special players and while possessing.
                if ((isPlayer != 0 || isDummy) && !possessing && !oma.superSpecialAbility)
                {
                    // For example, an upgraded player Slavemaster gets no RandomPeopleSecretHate,
                    // and an NPC never gets it.
                    statusEffects.AddTrait("RandomPeopleSecretHate");
                }
                statusEffects.AddTrait("MoreFollowers");
                statusEffects.AddTrait("OperateSlowly");
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 1;
                modVigilant = 1;
                AddJob("Purchase", 5);
                AddDesire("Weapons");
                inventory.AddItemPlayerStart("Taser");
                inventory.AddItemPlayerStart("SlaveHelmetRemote");
                inventory.AddItemPlayerStart("Axe");
                canChallengeToFight = true;
                // A player Slavemaster's remote starts with 3 charges.
                if (isPlayer != 0 && !possessing)
                {
                    InvItem remoteItem = inventory.FindItem("SlaveHelmetRemote");
                    if (remoteItem != null)
                    {
                        remoteItem.invItemCount = 3;
                    }
                }
                agentHitboxScript.legsColor = legsColorDarkGrey;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Defense");
                agentCategories.Add("Guns");
                setInitialCategories = true;
            }
            else if (agentName == "Soldier")
            {
                SetStrength(2);
                SetEndurance(1);
                if (oma.superSpecialAbility)
                {
                    // Only accuracy depends on the upgrade. Every other Soldier stat is fixed.
                    SetAccuracy(4);
                }
                else
                {
                    SetAccuracy(3);
                }
                SetSpeed(1);
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 2;
                modVigilant = 1;
                statusEffects.AddTrait("RegenerateHealthWhenLow");
                AddJob("Recruit", 5);
                AddDesire("Weapons");
                AddDesire("Supplies");
                canChallengeToFight = true;
                // Players and dummies get the fixed helmet. NPCs draw from a table keyed by the
                // scenario difficulty, where "Empty" means no head piece.
                if (inventory.startingHeadPiece == "" || inventory.startingHeadPiece == null)
                {
                    if (isPlayer != 0 || isDummy)
                    {
                        inventory.startingHeadPiece = "SoldierHelmet";
                    }
                    else
                    {
                        // If the table lookup throws, the catch leaves the NPC with no head piece.
                        try
                        {
                            // The table name is "SoldierArmor" followed by the result of
                            // gc.FindScenarioDifficulty, looked up in the "AgentWeapons" list.
                            string headPiece = gc.rnd.RandomSelect("SoldierArmor" + gc.FindScenarioDifficulty(this), "AgentWeapons");
                            if (headPiece != "Empty")
                            {
                                inventory.startingHeadPiece = headPiece;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                inventory.AddItemPlayerStart("MachineGun");
                inventory.AddItemPlayerStart("Grenade", 5);
                inventory.AddItemPlayerStart("DoorDetonator", 3);
                inventory.AddItemPlayerStart("LandMine", 3);
                inventory.AddItemPlayerStart("KillProfiterAmmo", 1);
                if (startingChunkRealDescription == "Mall")
                {
                    SetupSpecialInvDatabase();
                }
                agentHitboxScript.legsColor = legsColorSoldier;
                agentCategories.Clear();
                agentCategories.Add("Guns");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else if (agentName == "Thief")
            {
                SetStrength(1);
                SetEndurance(0);
                SetAccuracy(1);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("StealingGlove");
                statusEffects.AddTrait("HonorAmongThieves");
                statusEffects.AddTrait("Suspicious");
                statusEffects.AddTrait("HardToShoot");
                modMeleeSkill = 1;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                AddJob("Lockpick", 5);
                AddDesire("Supplies");
                inventory.AddItemPlayerStart("Crowbar");
                if (oma.superSpecialAbility)
                {
                    // With the upgrade, a Thief gets single SkeletonKey and SafeCrackingTool items
                    // instead of three Lockpicks and three SafeBusters.
                    inventory.AddItemPlayerStart("SkeletonKey", 1);
                    inventory.AddItemPlayerStart("SafeCrackingTool", 1);
                }
                else
                {
                    inventory.AddItemPlayerStart("Lockpick", 3);
                    inventory.AddItemPlayerStart("SafeBuster", 3);
                }
                inventory.AddItemPlayerStart("CardboardBox", 3);
                inventory.AddItemPlayerStart("WallBypasser", 5);
                inventory.AddItemPlayerStart("WindowCutter", 3);
                inventory.startingHeadPiece = "ThiefHat";
                agentHitboxScript.legsColor = legsColorDarkGrey;
                SetupSpecialInvDatabase();
                agentCategories.Clear();
                agentCategories.Add("Stealth");
                agentCategories.Add("Defense");
                agentCategories.Add("Movement");
                setInitialCategories = true;
            }
            else if (agentName == "UpperCruster")
            {
                // As the upgraded Hobo, UpperCruster gets the Hobo traits plus UpperCrusty, 300
                // Money and three WalkieTalkies, and it has no tutorial case.
                SetStrength(0);
                SetEndurance(2);
                SetAccuracy(0);
                SetSpeed(2);
                statusEffects.AddTrait("UpperCrusty");
                statusEffects.AddTrait("MoreSkillPoints2");
                statusEffects.AddTrait("MoreTraitChoices");
                statusEffects.AddTrait("IncreaseStatEvery2Levels");
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                mustFlee = true;
                moneyTier = 11;
                AddJob("Ruckus", 5);
                AddDesire("Food");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Money", 300);
                inventory.AddItemPlayerStart("WalkieTalkie", 3);
                if (startingChunkRealDescription == "Mall")
                {
                    SetupSpecialInvDatabase();
                }
                agentHitboxScript.legsColor = legsColorGrey;
            }
            else if (agentName == "Vampire")
            {
                SetStrength(2);
                SetEndurance(1);
                SetAccuracy(1);
                SetSpeed(3);
                statusEffects.GiveSpecialAbility("Bite");
                statusEffects.AddTrait("BloodRestoresHealth");
                statusEffects.AddTrait("InvisibleToCameras");
                statusEffects.AddTrait("WerewolfAwareness");
                modMeleeSkill = 1;
                modGunSkill = 2;
                modToughness = 1;
                modVigilant = 0;
                AddDesire("Weird");
                AddDesire("Sex");
                canChallengeToFight = true;
                inventory.AddItemPlayerStart("Cologne", 1);
                inventory.AddItemPlayerStart("BloodBag", 2);
                agentHitboxScript.legsColor = legsColorDarkGrey;
                if (gc.levelType != "HomeBase")
                {
                    losCheckAtIntervals = true;
                }
                agentCategories.Clear();
                agentCategories.Add("Stealth");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else if (agentName == "Werewolf")
            {
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(0);
                statusEffects.GiveSpecialAbility("WerewolfTransform");
                if (!transforming)
                {
                    statusEffects.AddTrait("NoFollowers");
                    statusEffects.AddTrait("BadTrader");
                    statusEffects.AddTrait("KnockbackMore");
                }
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 0;
                modVigilant = 0;
                canGoBetweenLevels = true;
                AddJob("Recruit", 5);
                AddDesire("Money");
                inventory.AddItemPlayerStart("HamSandwich", 1);
                agentHitboxScript.legsColor = legsColorDarkGrey;
                usesNewHead = false;
                // originalWerewolf is never cleared in this method, so a later setup of this agent
                // as WerewolfB still reads it as true.
                originalWerewolf = true;
                agentCategories.Clear();
                agentCategories.Add("Defense");
                agentCategories.Add("Stealth");
                agentCategories.Add("Trade");
                setInitialCategories = true;
            }
            else if (agentName == "WerewolfB")
            {
                // Super special raises strength from 5 to 7 and speed from 7 to 9. Endurance is 0
                // for an original werewolf or a player unless super special, and 4 otherwise.
                if (oma.superSpecialAbility)
                {
                    SetStrength(7);
                }
                else
                {
                    SetStrength(5);
                }
                // For example, a player WerewolfB without the upgrade gets strength 5, endurance 0
                // and speed 7. An NPC that was not an original werewolf gets endurance 4. With the
                // upgrade the values are 7, 4 and 9.
                if ((originalWerewolf || isPlayer != 0) && !oma.superSpecialAbility)
                {
                    SetEndurance(0);
                }
                else
                {
                    SetEndurance(4);
                }
                SetAccuracy(0);
                if (oma.superSpecialAbility)
                {
                    SetSpeed(9);
                }
                else
                {
                    SetSpeed(7);
                }
                statusEffects.GiveSpecialAbility("WerewolfLunge");
                if (oma.superSpecialAbility)
                {
                    // Only the upgraded form gets ResistDamageLarge, and it is added as a status
                    // effect rather than a trait.
                    statusEffects.AddStatusEffect("ResistDamageLarge");
                }
                statusEffects.AddTrait("Bloodlust");
                statusEffects.AddTrait("LongLunge");
                statusEffects.AddTrait("CantInteract");
                statusEffects.AddTrait("CantSpeakEnglish");
                statusEffects.AddTrait("Unlikeable");
                statusEffects.AddTrait("CantUseWeapons2");
                statusEffects.AddTrait("KnockbackLess2");
                statusEffects.AddTrait("KnockWeapons");
                modMeleeSkill = 2;
                modGunSkill = 2;
                modToughness = 2;
                modVigilant = 0;
                canGoBetweenLevels = true;
                preventsMindControl = true;
                AddJob("Recruit", 5);
                AddDesire("Money");
                agentHitboxScript.legsColor = new Color32(108, 108, 108, byte.MaxValue);
                usesNewHead = true;
                beast = true;
                wontFlee = true;
            }
            else if (agentName == "Worker")
            {
                SetStrength(2);
                SetEndurance(1);
                SetAccuracy(0);
                SetSpeed(1);
                modMeleeSkill = 1;
                modGunSkill = 1;
                modToughness = 0;
                modVigilant = 0;
                AddJob("Recruit", 5);
                AddDesire("Supplies");
                AddDesire("Alcohol");
                inventory.AddItemPlayerStart("Wrench");
                inventory.AddItemPlayerStart("Saw");
                canChallengeToFight = true;
                // This is the same head piece rule as the Soldier's, with HardHat for players and
                // dummies and a WorkerArmor table for NPCs.
                if (inventory.startingHeadPiece == "" || inventory.startingHeadPiece == null)
                {
                    if (isPlayer != 0 || isDummy)
                    {
                        inventory.startingHeadPiece = "HardHat";
                    }
                    else
                    {
                        try
                        {
                            string headPiece = gc.rnd.RandomSelect("WorkerArmor" + gc.FindScenarioDifficulty(this), "AgentWeapons");
                            if (headPiece != "Empty")
                            {
                                inventory.startingHeadPiece = headPiece;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                agentHitboxScript.legsColor = legsColorBlue;
            }
            else if (agentName == "Wrestler")
            {
                SetStrength(3);
                SetEndurance(3);
                SetAccuracy(0);
                SetSpeed(0);
                statusEffects.GiveSpecialAbility("Toss");
                statusEffects.AddTrait("NoTechSkill");
                statusEffects.AddTrait("KnockbackLess");
                statusEffects.AddTrait("Loud");
                modMeleeSkill = 2;
                modGunSkill = 0;
                modToughness = 2;
                modVigilant = 0;
                if (gc.levelType != "HomeBase" || isPlayer != 0 || isDummy)
                {
                    // CodPiece goes through AddStartingArmor. Only NPC Wrestlers in HomeBase go
                    // without it.
                    inventory.AddStartingArmor("CodPiece");
                }
                inventory.AddItemPlayerStart("Steroids");
                agentHitboxScript.legsColor = legsColorGrey;
                agentHitboxScript.SetShirtless(isShirtless: true);
                agentCategories.Clear();
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                agentCategories.Add("Social");
                setInitialCategories = true;
            }
            else if (agentName == "Zombie")
            {
                // The three flags come from all players, not from this agent alone, so an NPC
                // zombie takes its stats from the party's characters and traits.
                bool superZombie = false;
                bool zombiesStronger = false;
                bool zombiesFaster = false;
                // Any player Zombie with the upgrade makes every zombie super. ZombiesStronger and
                // ZombiesFaster on any player raise normal zombies.
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].agentName == "Zombie" && gc.playerAgentList[i].oma.superSpecialAbility)
                    {
                        superZombie = true;
                    }
                    if (gc.playerAgentList[i].statusEffects.hasTrait("ZombiesStronger"))
                    {
                        zombiesStronger = true;
                    }
                    if (gc.playerAgentList[i].statusEffects.hasTrait("ZombiesFaster"))
                    {
                        zombiesFaster = true;
                    }
                }
                // In multiplayer the server also checks the queued next characters for an upgraded
                // Zombie. The catch skips entries where the two queue lists differ in length.
                if (gc.multiplayerMode && gc.serverPlayer)
                {
                    int charIndex = 0;
                    while (charIndex < gc.networkManagerB.nextCharacter.Count)
                    {
                        try
                        {
                            if (gc.networkManagerB.nextCharacter[charIndex] == "Zombie" && gc.networkManagerB.nextCharacterSuperSpecial[charIndex] && gc.challenges.Contains("SuperSpecialCharacters"))
                            {
                                superZombie = true;
                            }
                        }
                        catch
                        {
                        }
                        charIndex++;
                    }
                }
                if (isPlayer != 0 && oma.superSpecialAbility)
                {
                    superZombie = true;
                }
                // For example, a super zombie gets 3/2/0/2 for strength, endurance, accuracy and
                // speed. A normal one gets 2/0/0/0, with strength 3 under ZombiesStronger and
                // speed 2 under ZombiesFaster.
                if (superZombie)
                {
                    SetStrength(3);
                    SetEndurance(2);
                    SetAccuracy(0);
                    SetSpeed(2);
                }
                else
                {
                    if (zombiesStronger)
                    {
                        SetStrength(3);
                    }
                    else
                    {
                        SetStrength(2);
                    }
                    SetEndurance(0);
                    SetAccuracy(0);
                    if (zombiesFaster)
                    {
                        SetSpeed(2);
                    }
                    else
                    {
                        SetSpeed(0);
                    }
                }
                statusEffects.GiveSpecialAbility("ZombieSpit");
                statusEffects.AddTrait("Zombify");
                statusEffects.AddTrait("FleshFeast");
                // EveryoneHatesZombie is dropped under ZombiesWelcome. All the other zombie traits
                // are fixed.
                if (!gc.challenges.Contains("ZombiesWelcome"))
                {
                    statusEffects.AddTrait("EveryoneHatesZombie");
                }
                statusEffects.AddTrait("DontHitOwnKind");
                statusEffects.AddTrait("ZombieArmy");
                statusEffects.AddTrait("CantSpeakEnglish");
                statusEffects.AddTrait("CantUseGuns");
                statusEffects.AddTrait("ResistBulletsTrait");
                // agentOriginalName is kept unless it is empty or a placeholder "Playerr" name.
                // The general rename further down skips zombies, so a zombified agent keeps its
                // former name.
                if (agentOriginalName == "" || agentOriginalName == null || agentOriginalName.Contains("Playerr"))
                {
                    agentOriginalName = "Zombie";
                }
                objectSprite.agentColorDirty = true;
                canGoBetweenLevels = true;
                modMeleeSkill = 0;
                modGunSkill = 0;
                modToughness = 3;
                modVigilant = 0;
                // modLeashes 99 is later replaced by 1 when the agent has an owner or a Guard goal
                // and was not carried from the previous level.
                modLeashes = 99;
                AddJob("Recruit", 5);
                AddDesire("Weapons");
                AddDesire("Drugs");
                AddDesire("Alcohol");
                // Yellow eyes replace the white ones set near the top.
                agentHitboxScript.GetColorFromString("Yellow", "Eyes");
                agentHitboxScript.legsColor = legsColorZombie;
                cantChallengeToFight = true;
                // zombified is read near the end of this method, where zombified NPCs get no map
                // marker.
                zombified = true;
                agentCategories.Clear();
                agentCategories.Add("Social");
                agentCategories.Add("Melee");
                agentCategories.Add("Defense");
                setInitialCategories = true;
            }
            else
            {
                // Any unlisted agentName gets all-zero stats and nothing else.
                SetStrength(0);
                SetEndurance(0);
                SetAccuracy(0);
                SetSpeed(0);
            }
        }
        // Runs even when restoring, so every agent in a streaming world gets another FriendPhone
        // on each setup.
        if (gc.streamingWorld)
        {
            inventory.AddItemPlayerStart("FriendPhone");
        }
        if (gc.oneTimeVersion)
        {
            inventory.AddItemPlayerStart("Money", 500);
            inventory.AddItemPlayerStart("Beer", 5);
            inventory.AddItemPlayerStart("Banana", 5);
            inventory.AddItemPlayerStart("FirstAidKit", 5);
        }
        // Start money and revenue are paid only on the first actual level, to local players.
        if (gc.sessionDataBig.curLevelActual == 1 && isPlayer != 0 && localPlayer)
        {
            // curLevelActual must be exactly 1, so these payouts happen only on the first level,
            // for each local player.
            if (statusEffects.hasTrait("MoneyAtLevelStart") || statusEffects.hasTrait("MoneyAtLevelStart2"))
            {
                AddMoneyAtPlayerStart();
            }
            if (statusEffects.hasStatusEffect("Revenue"))
            {
                AddRevenueAtPlayerStart();
            }
        }
        // Categories are discarded for transformed or possessed bodies and under
        // NewCharacterEveryLevel. Otherwise they are copied only when the type branch set
        // setInitialCategories. Types that fill agentCategories without that flag keep the list as
        // it is.
        if (transforming || possessing || gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            setInitialCategories = false;
        }
        else if (setInitialCategories)
        {
            // The list is read by position, so the first three entries become category1 to
            // category3 in order. With fewer than three entries the indexer throws. The catch
            // keeps the slots already assigned and leaves the rest as they were.
            try
            {
                category1 = agentCategories[0];
                category2 = agentCategories[1];
                category3 = agentCategories[2];
            }
            catch
            {
            }
            // Cleared after copying, so the next setup starts from an empty list.
            agentCategories.Clear();
        }
        // The test trait is added only to players.
        if (gc.testAddTrait != "" && isPlayer != 0)
        {
            // gc.testAddTrait is added after the type branch and after the restore decision, so
            // restored players get it too.
            statusEffects.AddTrait(gc.testAddTrait);
        }
        // Agents restored by the streaming world keep their health. Others start full.
        if (!streamingModified)
        {
            // This runs after every stat setter above, so health starts at whatever healthMax they
            // left.
            health = healthMax;
        }
        if (gc.serverPlayer)
        {
            // The int cast truncates, so for example a healthMax of 37.9 gives 37.
            currentHealth = (int)healthMax;
        }
        if (gc.serverPlayer && hasDangerMajorMinor && !isDummy)
        {
            StartCoroutine(SpawnDangerMajorMinorLate());
        }
        // On the server, NPCs or possessing players that are not already UpperCrusty and have no
        // employer can gain the trait. This needs levelTheme 4 or higher, and the level must still
        // be loading unless possessing. The trait is added when their type is listed in the
        // UptownAgent table.
        if (gc.serverPlayer && (isPlayer == 0 || possessing) && !isDummy && gc.levelTheme >= 4 && !statusEffects.hasTrait("UpperCrusty") && (!gc.loadComplete || possessing) && employer == null)
        {
            // The loop stops at the first element whose rName equals agentName, so this step adds
            // the trait at most once. An agentName missing from the table adds nothing.
            for (int j = 0; j < gc.rnd.randomListTableStatic["UptownAgent"].elementList.Count; j++)
            {
                if (gc.rnd.randomListTableStatic["UptownAgent"].elementList[j].rName == agentName)
                {
                    statusEffects.AddTrait("UpperCrusty");
                    break;
                }
            }
        }
        if (agentName != "Zombie")
        {
            // Every non-zombie setup overwrites agentOriginalName with the current type name, so
            // after a transformation it holds the new type.
            agentOriginalName = agentName;
        }
        // Only real players in their own, untransformed body get a big quest. Free, demo and
        // arcade modes never do.
        if (agentName != "Custom" && !agentName.Contains("Playerr") && isPlayer != 0 && !possessing && !transforming && !gc.freeVersion && !gc.demoMode && !gc.arcadeMode)
        {
            // An existing quest is kept, but the upgraded variants are always mapped back to their
            // base quest.
            if (bigQuest == "" || bigQuest == null)
            {
                // bigQuest takes the type name only when it is empty. Cop2, Guard2 and
                // UpperCruster are then overwritten with their base names even if a quest was
                // already set.
                bigQuest = agentName;
            }
            if (agentName == "Cop2")
            {
                bigQuest = "Cop";
            }
            else if (agentName == "Guard2")
            {
                bigQuest = "Guard";
            }
            else if (agentName == "UpperCruster")
            {
                bigQuest = "Hobo";
            }
            Debug.Log("Set BigQuest: " + bigQuest);
        }
        // On ape levels, or under GorillaTown outside HomeBase, ordinary NPCs switch to the new
        // head. Empty mechs never do, and under GorillaTown inhuman agents don't either.
        if ((gc.levelFeeling == "PlanetOfApes" && isPlayer == 0 && !isDummy && !mechEmpty) || (gc.challenges.Contains("GorillaTown") && gc.levelType != "HomeBase" && isPlayer == 0 && !isDummy && !inhuman && !mechEmpty))
        {
            // For example, an NPC Robot, which is inhuman, switches heads on an ape level but not
            // under GorillaTown.
            usesNewHead = true;
        }
        // The buff display is chosen by which player slot this agent fills. If none matches,
        // buffDisplay keeps its earlier value before AddSpecialAbility runs.
        if (isPlayer > 0 && localPlayer && inventory.equippedSpecialAbility != null)
        {
            if ((UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent)
            {
                // Player 2 is matched only in coop or four-player mode, and players 3 and 4 only
                // in four-player mode.
                inventory.buffDisplay = gc.nonClickableGUI.GetComponentInChildren<BuffDisplay>();
            }
            else if ((gc.coopMode || gc.fourPlayerMode) && (UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent2)
            {
                inventory.buffDisplay = gc.nonClickableGUI2.GetComponentInChildren<BuffDisplay>();
            }
            else if (gc.fourPlayerMode && (UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent3)
            {
                inventory.buffDisplay = gc.nonClickableGUI3.GetComponentInChildren<BuffDisplay>();
            }
            else if (gc.fourPlayerMode && (UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent4)
            {
                inventory.buffDisplay = gc.nonClickableGUI4.GetComponentInChildren<BuffDisplay>();
            }
            inventory.buffDisplay.AddSpecialAbility();
        }
        if (gc.multiplayerMode)
        {
            // In multiplayer the networked head piece replaces the type's head piece when it is
            // not empty.
            string multHeadPiece = oma.convertIntToArmorHead(oma.startingHeadPiece);
            // oma.startingHeadPiece is converted back from its int form. An empty result leaves
            // the type's head piece in place.
            if (multHeadPiece != "" && multHeadPiece != null)
            {
                inventory.startingHeadPiece = multHeadPiece;
            }
        }
        // The start head piece is added only when nothing is worn, except that DummyAgent always
        // gets it.
        if (inventory.startingHeadPiece != "" && (inventory.equippedArmorHead == null || base.name == "DummyAgent"))
        {
            // base.name is the GameObject's name, so the DummyAgent exception depends on that
            // exact name.
            inventory.AddStartingHeadPiece(inventory.startingHeadPiece);
        }
        if (isPlayer != 0 || playerColor != 0)
        {
            Debug.Log("Player Info: " + this + " - " + agentName + " - " + playerColor + " - " + localPlayer + " - " + playerUniqueID + " - " + UID);
        }
        // Saved stats are pulled in priority order, and the first match wins. First the online
        // colour slot, then the local player slot, then a carried-over NPC, and last the initial
        // stats saved for players 1 to 4. Transformations, ex-possessors and agents flagged
        // dontRetrieveSessionData skip all of it, including loadouts.
        if (transformationType == "" && !wasPossessing && !dontRetrieveSessionData)
        {
            if (gc.multiplayerMode && playerColor != 0 && (gc.sessionData.gotData || (gc.clientRestoringCharacter && (UnityEngine.Object)this == (UnityEngine.Object)gc.playerAgent)) && gc.sessionData.filled[playerColor])
            {
                // Online players are matched by colour slot first, even when isPlayer is also set.
                gc.sessionData.RetrieveStats(playerColor);
            }
            else if (isPlayer > 0 && gc.sessionData.gotData && localPlayer && (!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[isPlayer - 1]))
            {
                // fourPlayerActive is zero-based, so player 1 reads index 0 and player 4 reads
                // index 3.
                gc.sessionData.RetrieveStats(isPlayer);
            }
            else if ((npcFromPreviousLevel > 0) && !transforming && !possessing)
            {
                // The NPC overload also receives this agent. Bodies that are transforming or
                // possessing are left alone.
                gc.sessionData.RetrieveStats(npcFromPreviousLevel, this);
            }
            else if (isPlayer == 1 && gc.sessionDataBig.hairType[1] != null && gc.sessionDataBig.hairType[1] != "")
            {
                // A non-empty hairType slot for the player is the condition for using these
                // initial stats.
                gc.sessionDataBig.RetrieveInitialStats(isPlayer);
            }
            else if (isPlayer == 2 && gc.sessionDataBig.hairType[2] != null && gc.sessionDataBig.hairType[2] != "")
            {
                gc.sessionDataBig.RetrieveInitialStats(isPlayer);
            }
            else if (gc.fourPlayerMode)
            {
                // Players 3 and 4 are considered only in four-player mode.
                if (isPlayer == 3 && gc.sessionDataBig.hairType[3] != null && gc.sessionDataBig.hairType[3] != "")
                {
                    gc.sessionDataBig.RetrieveInitialStats(isPlayer);
                }
                else if (isPlayer == 4 && gc.sessionDataBig.hairType[4] != null && gc.sessionDataBig.hairType[4] != "")
                {
                    gc.sessionDataBig.RetrieveInitialStats(isPlayer);
                }
            }
            // Loadout items apply from endless level 1 on, except to placeholder "Playerr" agents.
            // Each player's list is copied to its loadoutsForMachine list and then cleared, so a
            // second setup in the same level adds nothing.
            if (gc.sessionDataBig.curLevelEndless >= 1 && !agentName.Contains("Playerr"))
            {
                if (isPlayer == 1)
                {
                    // For example, if the loadout lists an item the player already holds, AddItem
                    // adds that item's rewardCount. An item not held is added through the
                    // player-start path with count -1.
                    for (int k = 0; k < gc.sessionDataBig.loadouts1.Count; k++)
                    {
                        bool canAdd = true;
                        InvItem existingItem = inventory.FindItem(gc.sessionDataBig.loadouts1[k]);
                        // An item already held that CantDrop reports as undroppable is not added
                        // again.
                        if (existingItem != null && existingItem.CantDrop(this))
                        {
                            canAdd = false;
                        }
                        if (canAdd)
                        {
                            // For an item already held, its rewardCount is added through AddItem.
                            // A new item uses the player-start path with count -1.
                            if (existingItem != null)
                            {
                                inventory.AddItem(gc.sessionDataBig.loadouts1[k], existingItem.rewardCount);
                            }
                            else
                            {
                                inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts1[k], -1);
                            }
                            // BombMaker needs a BombTrigger. One is added only when none is held,
                            // so repeated loadouts do not stack triggers.
                            if (gc.sessionDataBig.loadouts1[k] == "BombMaker" && !inventory.HasItem("BombTrigger"))
                            {
                                inventory.AddItemPlayerStart("BombTrigger");
                            }
                        }
                    }
                    // The copy covers the whole list, including entries skipped above as
                    // undroppable.
                    for (int l = 0; l < gc.sessionDataBig.loadouts1.Count; l++)
                    {
                        gc.sessionDataBig.loadoutsForMachine1.Add(gc.sessionDataBig.loadouts1[l]);
                    }
                    // Because the list is cleared here, each loadout applies once. RetrieveStats
                    // has already run above, so these items are added on top of the restored
                    // inventory.
                    gc.sessionDataBig.loadouts1.Clear();
                }
                if (isPlayer == 2)
                {
                    // Same as the player 1 loadout, for player 2's lists.
                    for (int m = 0; m < gc.sessionDataBig.loadouts2.Count; m++)
                    {
                        bool canAdd = true;
                        InvItem existingItem = inventory.FindItem(gc.sessionDataBig.loadouts2[m]);
                        if (existingItem != null && existingItem.CantDrop(this))
                        {
                            canAdd = false;
                        }
                        if (canAdd)
                        {
                            if (existingItem != null)
                            {
                                inventory.AddItem(gc.sessionDataBig.loadouts2[m], existingItem.rewardCount);
                            }
                            else
                            {
                                inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts2[m], -1);
                            }
                            if (gc.sessionDataBig.loadouts2[m] == "BombMaker" && !inventory.HasItem("BombTrigger"))
                            {
                                inventory.AddItemPlayerStart("BombTrigger");
                            }
                        }
                    }
                    for (int n = 0; n < gc.sessionDataBig.loadouts2.Count; n++)
                    {
                        gc.sessionDataBig.loadoutsForMachine2.Add(gc.sessionDataBig.loadouts2[n]);
                    }
                    gc.sessionDataBig.loadouts2.Clear();
                }
                if (gc.fourPlayerMode)
                {
                    // Players 3 and 4 have loadout lists only in four-player mode.
                    if (isPlayer == 3)
                    {
                        // Same as the player 1 loadout, for player 3's lists.
                        for (int i = 0; i < gc.sessionDataBig.loadouts3.Count; i++)
                        {
                            bool canAdd = true;
                            InvItem existingItem = inventory.FindItem(gc.sessionDataBig.loadouts3[i]);
                            if (existingItem != null && existingItem.CantDrop(this))
                            {
                                canAdd = false;
                            }
                            if (canAdd)
                            {
                                if (existingItem != null)
                                {
                                    inventory.AddItem(gc.sessionDataBig.loadouts3[i], existingItem.rewardCount);
                                }
                                else
                                {
                                    inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts3[i], -1);
                                }
                                if (gc.sessionDataBig.loadouts3[i] == "BombMaker" && !inventory.HasItem("BombTrigger"))
                                {
                                    inventory.AddItemPlayerStart("BombTrigger");
                                }
                            }
                        }
                        for (int j = 0; j < gc.sessionDataBig.loadouts3.Count; j++)
                        {
                            gc.sessionDataBig.loadoutsForMachine3.Add(gc.sessionDataBig.loadouts3[j]);
                        }
                        gc.sessionDataBig.loadouts3.Clear();
                    }
                    if (isPlayer == 4)
                    {
                        // Same as the player 1 loadout, for player 4's lists.
                        for (int i = 0; i < gc.sessionDataBig.loadouts4.Count; i++)
                        {
                            bool canAdd = true;
                            InvItem existingItem = inventory.FindItem(gc.sessionDataBig.loadouts4[i]);
                            if (existingItem != null && existingItem.CantDrop(this))
                            {
                                canAdd = false;
                            }
                            if (canAdd)
                            {
                                if (existingItem != null)
                                {
                                    inventory.AddItem(gc.sessionDataBig.loadouts4[i], existingItem.rewardCount);
                                }
                                else
                                {
                                    inventory.AddItemPlayerStart(gc.sessionDataBig.loadouts4[i], -1);
                                }
                                if (gc.sessionDataBig.loadouts4[i] == "BombMaker" && !inventory.HasItem("BombTrigger"))
                                {
                                    inventory.AddItemPlayerStart("BombTrigger");
                                }
                            }
                        }
                        for (int j = 0; j < gc.sessionDataBig.loadouts4.Count; j++)
                        {
                            gc.sessionDataBig.loadoutsForMachine4.Add(gc.sessionDataBig.loadouts4[j]);
                        }
                        gc.sessionDataBig.loadouts4.Clear();
                    }
                }
            }
        }
        if (agentName == "Custom")
        {
            // SetUsesNewHead runs again for Custom after stats and loadouts, including restored
            // setups where the Custom branch did not run.
            agentHitboxScript.SetUsesNewHead();
        }
        // A fresh online player gets test items and the player-start items chosen in the lobby.
        // Custom characters also get their lobby traits.
        if (gc.multiplayerMode && playerColor != 0 && !possessing && !wasPossessing && !transforming && !gc.sessionData.gotData)
        {
            // Since gotData must be false, these lobby items and traits are given only before any
            // session data exists.
            inventory.AddAgentTestItems();
            objectMult.AddItemsPlayerStart();
            if (agentName == "Custom")
            {
                objectMult.AddTraitsPlayerStart();
            }
        }
        // A patroller reverses its route half the time, but only when it is the only agent in its
        // chunk on the same positive patrolNum.
        if (defaultGoal == "Patrol")
        {
            bool onlyPatroller = true;
            int i = 0;
            while (i < gc.agentList.Count)
            {
                // The loop scans every agent in gc.agentList and skips this one by reference.
                if (gc.agentList[i].startingChunk == startingChunk && gc.agentList[i].patrolNum > 0 && gc.agentList[i].patrolNum == patrolNum && gc.agentList[i].defaultGoal == "Patrol" && !(gc.agentList[i] == this))
                {
                    onlyPatroller = false;
                }
                i++;
            }
            // percentChance(50) is the left operand of &&, so it is always called, even when
            // another patroller has already ruled out reversing.
            if (gc.percentChance(50) && onlyPatroller)
            {
                reversePatrol = true;
            }
        }
        // Agents that protect property have toughness at least 1.
        if (oma.modProtectsProperty > 0 && modToughness == 0)
        {
            // This also runs for restored agents, so any agent with modProtectsProperty above 0
            // ends with toughness of at least 1.
            modToughness = 1;
        }
        // Owned agents default to vigilance 2, except Bouncers and Musicians.
        if (ownerID > 0 && modVigilant == 0 && agentName != "Bouncer" && agentName != "Musician")
        {
            modVigilant = 2;
        }
        // Owned agents and guards get leash 1, unless carried from the previous level.
        if ((ownerID > 0 || defaultGoal == "Guard") && npcFromPreviousLevel == 0)
        {
            // Agents carried from an earlier level keep their restored leash value.
            modLeashes = 1;
        }
        if (defaultGoal == "" || defaultGoalCode == goalType.ListenToJokeNPC)
        {
            // SetBedAndChair starts for agents with no goal, checked before the defaulting below
            // fills one in, and for agents with the ListenToJokeNPC goal code.
            StartCoroutine(SetBedAndChair());
        }
        // Dummy and backup agents skip goal, tile and dialogue setup.
        if (base.name != "DummyAgent" && !base.name.Contains("BackupAgent"))
        {
            if (defaultGoal == "" || defaultGoal == "None")
            {
                if (ownerID > 0)
                {
                    SetDefaultGoal(gc.Choose("Guard", "CuriousObject"));
                    // In a hideout the random choice between Guard and CuriousObject is drawn a
                    // second time.
                    if (startingChunkReal != null && startingChunkRealDescription == "Hideout")
                    {
                        SetDefaultGoal(gc.Choose("Guard", "CuriousObject"));
                    }
                }
                else if (ownerID == 0 && gc.tileInfo.IsIndoors(tr.position))
                {
                    // Unowned indoor agents idle or inspect objects. Outdoors on a Square level
                    // they wander far. Otherwise they idle.
                    SetDefaultGoal(gc.Choose("Idle", "CuriousObject"));
                }
                else if (ownerID == 0 && gc.levelShape == 0)
                {
                    SetDefaultGoal("WanderFar");
                }
                else
                {
                    SetDefaultGoal("Idle");
                }
            }
            // curTileData is read again from the current position on every setup. arenaBattler is
            // set true here but never cleared.
            curTileData = gc.tileInfo.GetTileData(tr.position);
            if (curTileData.arenaFloor)
            {
                arenaBattler = true;
            }
            // Dialogue lines are looked up by key, for example "Cop_Strike1" for a Cop.
            annoyedGetOut = gc.nameDB.GetName(agentName + "_AnnoyedGetOut", "Dialogue");
            // The key is built from the final agentName, so an upgraded Cop reads its lines under
            // Cop2.
            strike1 = gc.nameDB.GetName(agentName + "_Strike1", "Dialogue");
            strike2 = gc.nameDB.GetName(agentName + "_Strike2", "Dialogue");
            strike2Owner = gc.nameDB.GetName(agentName + "_Strike2Owner", "Dialogue");
            // mugMayor uses one fixed key, whatever the agent type.
            mugMayor = gc.nameDB.GetName("NA_MugMayor", "Dialogue");
        }
        // The renderer is refreshed only after all the colour, head and hair changes in this call.
        objectSprite.RefreshRenderer();
        // Only plain NPCs that are not zombified get a map marker.
        if (isPlayer == 0 && playerColor == 0 && !zombified)
        {
            SpawnNewMapMarker();
        }
        if (isPlayer > 0 && localPlayer)
        {
            // Only local players refresh the health text, and this happens after health was set
            // above.
            healthBar.UpdateHealthText();
        }
    }
}
