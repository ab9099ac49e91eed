/*
 * Dispatches everything an agent can do with an inventory item. UseItem applies the effect of
 * using one item, chosen by its invItemName. TargetObject carries out items that need a chosen
 * object or agent, CombineItems handles dropping one item onto another, and
 * EquipArmor/UnequipArmor apply and revert armor effects and stat modifiers. Each entry point
 * fills the shared gc reference through MyStart and reads the GameController's agent, object, item
 * and player lists. Many effects split on gc.serverPlayer: the server changes the world directly,
 * while a client forwards the use through objectMult and only updates its own item count and UI.
 * DetermineHealthChange and GiveFollowersHealth serve every healing item, and UseItemAnim flashes
 * the used slot for a local player.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFunctions
{
    /// <summary>
    /// Shared GameController reference, null until MyStart fills it; methods that read gc call
    /// MyStart first, except GiveFollowersHealth, which assigns it directly, and AddToWaterPistol,
    /// which goes through agent.gc instead.
    /// </summary>
    GameController gc;
    /// <summary>
    /// Lazily caches the GameController singleton; once gc is set, further calls do nothing, so it
    /// can be called at the top of every entry point.
    /// </summary>
    public void MyStart()
    {
        if (gc == null)
            gc = GameController.gameController;
    }

    /// <summary>
    /// Applies the effect of using an item for the given agent. Guard checks run first and may
    /// return early; the switch on invItemName then handles each item, and afterwards any cop bot
    /// accosting the agent is told about the item. Items whose effect needs a target only open the
    /// targeting cursor here, and TargetObject carries out the effect once a target is picked.
    /// </summary>
    public void UseItem(InvItem item, Agent agent)
    {


        MyStart();

        // Ghosts are refused before anything else, so no stats are counted and no cop bot is
        // notified.
        if (agent.ghost)
        {
            gc.audioHandler.Play(agent, "CantDo");
            return;
        }

        // The CantInteract trait blocks every item except those whose itemType is "Food"; the test
        // is on itemType, not on the Food category used in DetermineHealthChange.
        if (agent.statusEffects.hasTrait("CantInteract") == true && item.itemType != "Food")
        {
            agent.SayDialogue("CantInteract");

            gc.audioHandler.Play(agent, "CantDo");
            return;
        }

        // Ownership is verified only for the local player; calls for remote or AI agents go
        // straight to the effect.
        if (agent.localPlayer == true)
        {
            // An item the inventory does not hold is still accepted when it is the equipped
            // special ability of the same name; anything else returns silently, with no sound or
            // dialogue.
            if (agent.inventory.HasItem(item.invItemName) == false)
            {
                if (agent.inventory.equippedSpecialAbility != null)
                {
                    if (agent.inventory.equippedSpecialAbility.invItemName != item.invItemName)
                    {
                        return;

                    }
                } else
                {
                    return;
                }
            }


            // The used flag makes each item count toward itemsUsed at most once, however many
            // times it is used. The stat is kept only for players (isPlayer > 0), and isPlayer is
            // the index into endStats.
            if (item.Categories.Contains("Usable") || item.itemType == "Consumable")
            {
                if (!item.used)
                {
                    item.used = true;
                    if (agent.isPlayer > 0)
                    {
                        gc.sessionData.endStats[agent.isPlayer].itemsUsed++;
                    }
                } 
            }

        }

        // Names with no case fall through the switch with no effect, but still reach the cop bot
        // notification at the end.
        string myType = item.invItemName;

        switch (myType)
        {
            // Targeted items only toggle the targeting cursor; the effect and the item cost happen
            // in TargetObject once a target is chosen.
            case "AmmoStealer":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Blinds every non-player agent. A client forwards the use to the server with the
            // item's net id and name instead of changing other agents itself; the server adds
            // BadVision to every agent with isPlayer == 0 and plays the sound.
            case "Blindenizer":


                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent otherAgent = gc.agentList[j];
                        if (otherAgent.isPlayer == 0)
                        {
                            otherAgent.statusEffects.AddStatusEffect("BadVision");
                        }
                    }
                    gc.audioHandler.Play(agent, "UseBlindenizer");
                }

                // Cost and screen feedback happen only where agent.localPlayer is true, on server
                // and client alike, so the owner pays once; the fade and screen effect are spawned
                // through gc.playerAgent rather than through the user.
                if (agent.localPlayer)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                    gc.playerAgent.objectMult.SpawnScreenEffect("Blindenizer");
                    UseItemAnim(item, agent);
                }
                break;
            case "BodySwapper":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Removes the nearest corpse under the user. distPickup starts at 100 and shrinks to
            // each closer match, so the closest qualifying body wins, and a body must also be
            // within half a tile. Corpses that already disappeared, fell into a hole or are only
            // faking death are skipped.
            case "BodyVanisher":
                float distPickup = 100;
                Agent body = null;
                for (int j = 0; j < gc.agentList.Count; j++)
                {
                    Agent otherAgent = gc.agentList[j];

                    if (otherAgent.dead == true && otherAgent.disappeared == false && otherAgent.FellInHole() == false && otherAgent.fakeDead == false)
                    {
                        float dist = Vector2.Distance(agent.tr.position, otherAgent.tr.position);
                        // Both bounds apply: with two corpses 0.2 and then 0.1 away, both inside
                        // half a tile, the first sets distPickup to 0.2 and the second replaces
                        // it, leaving body as the one 0.1 away.
                        if (dist < gc.tileSize/2 && dist < distPickup)
                        {

                            distPickup = dist;
                            body = otherAgent;

                        }
                    }

                }
                // With no corpse in reach nothing happens at all: no sound, no dialogue and no
                // item spent.
                if (body != null)
                {
                    // The server vanishes the body, marks bodyVanished, shows a NoAnim indicator
                    // and a spawn particle, and in multiplayer repeats Disappear through
                    // objectMult; a client only forwards the use.
                    if (gc.serverPlayer)
                    {
                        if (body != null)
                        {
                            body.statusEffects.Disappear();
                            body.bodyVanished = true;
                            gc.spawnerMain.SpawnStateIndicator(body, "NoAnim");

                            body.SpawnParticleEffect("Spawn", body.tr.position);

                            if (gc.multiplayerMode)
                            {
                                body.objectMult.Disappear();
                            }

                            gc.audioHandler.Play(agent, "SpawnOnClients");
                        }
                    }
                    else
                    {
                        agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                    }

                    if (agent.localPlayer)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                        UseItemAnim(item, agent);
                    }
                }
               
                break;
            // The whole use is dropping one unit at the agent; no sound or dialogue is played
            // here.
            case "Boombox":
                agent.inventory.DropItemAmount(item, 1);
                break;
            // Haunts the building the user stands in. It requires an indoor tile, an indoor object
            // in the same chunk that can own a Haunting danger, and no ghost that started in that
            // chunk; the server then spawns ghosts near the chunk's residents plus the danger,
            // while a client forwards the use.
            case "BooUrn":
                if (gc.tileInfo.IsIndoors(agent.tr.position))
                {

                    // pTileData.chunkID names the user's chunk; every later search compares
                    // startingChunk or chunkID against it.
                    TileData pTileData = gc.tileInfo.GetTileData(agent.tr.position);
                    ObjectReal goodOwnerChunk = null;
                    for (int j = 0; j < gc.objectRealList.Count; j++)
                    {
                        ObjectReal otherObject = gc.objectRealList[j];
                        // The owner object must have no danger or danger helper yet and a real
                        // starting chunk, and must itself be indoors; the first such object in
                        // objectRealList is used.
                        if (otherObject.startingChunk == pTileData.chunkID && otherObject.hasDanger == false && otherObject.dangerHelper == null && otherObject.hasStartingChunkReal == true)
                        {
                            if (gc.tileInfo.IsIndoors(otherObject.tr.position))
                            {
                                goodOwnerChunk = otherObject;
                                break;
                            }
                        }
                    }

                    bool foundAnyGhosts = false;
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent otherAgent = gc.agentList[j];
                        if (otherAgent.startingChunk == pTileData.chunkID && otherAgent.ghost == true)
                        {
                            foundAnyGhosts = true;
                            break;
                        }
                    }

                    // Both conditions gate the use; failing either goes to the refusal branch
                    // below, which only speaks when ghosts were the reason.
                    if (goodOwnerChunk != null && foundAnyGhosts == false)
                    {
                        if (!gc.serverPlayer)
                        {
                            agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                        }
                        else
                        {
                            // Ghost count depends on the chunk's shape: 2 by default, 3 for shape
                            // 5 and 4 for any shape above 5. If no chunk matches, chunkShape stays
                            // 0 and 2 are wanted; when several chunks share the id, the last one
                            // wins.
                            int chunkShape = 0;
                            int numGhostsDesired = 2;
                            foreach (Chunk chunkObject in gc.loadLevel.levelChunks)
                            {
                                if (chunkObject.chunkID == pTileData.chunkID)
                                {
                                    chunkShape = chunkObject.shape;
                                }
                            }
                            if (chunkShape == 5)
                            {
                                numGhostsDesired = 3;
                            } else if (chunkShape > 5)
                            {
                                numGhostsDesired = 4;
                            }

                            // Candidates are living agents that started in this chunk and are
                            // still standing indoors inside it. Owned agents (ownerID != 0) are
                            // collected first; unowned ones are appended only if the owned ones
                            // fall short of numGhostsDesired.
                            List<Agent> nonGhosts = new List<Agent>();


                            for (int j = 0; j < gc.agentList.Count; j++)
                            {
                                Agent otherAgent = gc.agentList[j];
                                if (otherAgent.startingChunk == pTileData.chunkID && otherAgent.ownerID != 0 && otherAgent.dead == false && gc.tileInfo.GetTileData(otherAgent.tr.position).chunkID == otherAgent.startingChunk && gc.tileInfo.IsIndoors(otherAgent.tr.position))
                                {
                                    nonGhosts.Add(otherAgent);
                                }
                            }

                            if (nonGhosts.Count < numGhostsDesired)
                            {
                                for (int j = 0; j < gc.agentList.Count; j++)
                                {
                                    Agent otherAgent = gc.agentList[j];
                                    if (otherAgent.startingChunk == pTileData.chunkID && otherAgent.ownerID == 0 && otherAgent.dead == false && gc.tileInfo.GetTileData(otherAgent.tr.position).chunkID == otherAgent.startingChunk && gc.tileInfo.IsIndoors(otherAgent.tr.position))
                                    {
                                        nonGhosts.Add(otherAgent);
                                    }
                                }
                            }

                            // Caps the count to the candidates found: wanting 4 with one owned and
                            // one unowned resident gives 2 ghosts, one near each.
                            if (nonGhosts.Count < numGhostsDesired)
                            {
                                numGhostsDesired = nonGhosts.Count;
                            }

                            // Every candidate is kept awake and gets a brain update next tick,
                            // including those beyond numGhostsDesired that get no ghost of their
                            // own.
                            for (int j = 0; j < nonGhosts.Count; j++)
                            {
                                nonGhosts[j].cantSleep = true;
                                nonGhosts[j].brainUpdate.activeNextUpdate = true;
                            }


                            // With no residents at all, one ghost still spawns 0.96 to 1.28 units
                            // from the user. Each ghost has a 66 percent chance of a filled
                            // inventory, and both owner ids are reset to 0.
                            if (numGhostsDesired == 0)
                            {
                                Agent ghost2 = gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.96f, 1.28f, true), agent, "Ghost", "BooUrn", agent);
                                if (gc.percentChance(66))
                                {
                                    ghost2.inventory.FillAgent();
                                }
                                ghost2.initialOwnerID = 0;
                                ghost2.ownerID = 0;

                            }
                            else
                            {
                                // Ghosts go to the first numGhostsDesired candidates, so owned
                                // residents are haunted before unowned ones.
                                for (int j = 0; j < numGhostsDesired; j++)
                                {
                                    // An exception while spawning one ghost is swallowed, so the
                                    // remaining ghosts are still attempted.
                                    try
                                    {
                                        Agent target = nonGhosts[j];
                                        Agent ghost = gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(target.tr.position, target, 0.96f, 1.28f, true), agent, "Ghost", "BooUrn", target);
                                        if (gc.percentChance(66))
                                        {
                                            ghost.inventory.FillAgent();
                                        }
                                        ghost.initialOwnerID = 0;
                                        ghost.ownerID = 0;
                                    } catch
                                    {
                                    }
                                }
                            }


                            // The danger is spawned on the owner object found earlier and then
                            // moved to the chunk's transform position, with curPosition updated to
                            // match; if SpawnDanger returns null the move is skipped.
                            Danger ghostDanger = gc.spawnerMain.SpawnDanger(goodOwnerChunk, "Haunting", "ChunkSizePlus");
                            if (ghostDanger != null)
                            {
                                foreach (Chunk chunkObject in gc.loadLevel.levelChunks)
                                {
                                    if (chunkObject.chunkID == pTileData.chunkID)
                                    {
                                        ghostDanger.tr.position = chunkObject.transform.position;
                                        ghostDanger.curPosition = (Vector2)ghostDanger.tr.position;
                                    }
                                }
                            }
                        }
                        // The local player pays for the urn whether this machine is the server or
                        // a client.
                        if (agent.localPlayer)
                        {
                            item.database.SubtractFromItemCount(item, 1);
                            UseItemAnim(item, agent);
                            gc.audioHandler.Play(agent, "UseBooUrn");
                        }
                    }
                    else
                    {
                        // Refusal when there is no owner object or the chunk already has ghosts;
                        // only the ghost case gets the CantUseBooUrn2 line, both play CantDo, and
                        // only for the local player.
                        if (agent.localPlayer)
                        {
                            if (foundAnyGhosts == true)
                                agent.SayDialogue("CantUseBooUrn2");

                            gc.audioHandler.Play(agent, "CantDo");
                        }
                    }
                } else
                {
                    if (agent.localPlayer)
                    {
                        agent.SayDialogue("CantUseBooUrn");

                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }
                
                break;
            // Toggles hiding: entering needs the agent to be neither under a box nor invisible,
            // and any other state calls ExitBox. The box is not consumed.
            case "CardboardBox":
                if (agent.underBox == false && agent.invisible == false)
                {
                    gc.audioHandler.Play(agent, "BeginCombine");
                    agent.statusEffects.EnterBox();
                } else
                {
                    gc.audioHandler.Play(agent, "BeginCombine");
                    agent.statusEffects.ExitBox(false);
                }
                break;
            // Lights oil near the user. A client forwards the use; the server probes the eight
            // neighbouring positions and, if any is in line of sight and FireSpreadOil succeeds
            // there, makes noise and plays the sound. No item count is subtracted in this case.
            case "CigaretteLighter":

                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                } else
                {

                    bool setSomethingOnFire = false;
                    // Two rings are tried: tryNum 0 probes 0.96 units away, tryNum 1 probes 0.48.
                    // For an agent at (2, 3) the first ring checks (2, 3.96), (2, 2.04), (2.96,
                    // 3), (1.04, 3) and the four diagonals such as (2.96, 3.96).
                    for (int tryNum = 0; tryNum < 2; tryNum++)
                    {
                        float yChange = 0.96f;
                        if (tryNum == 1)
                        {
                            yChange = 0.48f;
                        }

                        // Each probe needs line of sight before FireSpreadOil is called, because
                        // && stops at the first false; all eight probes of a ring run even after
                        // one succeeds, so several oil tiles can ignite in one use.
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x, agent.tr.position.y + yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x, agent.tr.position.y + yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }

                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x, agent.tr.position.y - yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x, agent.tr.position.y - yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y + yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y + yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y - yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + yChange, agent.tr.position.y - yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y + yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y + yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y - yChange, 0)) && gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - yChange, agent.tr.position.y - yChange, 0)), agent))
                        {
                            setSomethingOnFire = true;
                        }

                        // The break leaves the ring loop, so the nearer ring is only tried when
                        // the outer ring lit nothing.
                        if (setSomethingOnFire)
                        {
                            gc.spawnerMain.SpawnNoise(agent.tr.position, 0.0f, null, null, agent);
                            gc.OwnCheckPosition(agent, agent.tr.position);
                            gc.audioHandler.Play(agent, "UseCigaretteLighter");
                            break;
                        }

                    }

                    // Only after both rings fail does the server report the refusal.
                    if (!setSomethingOnFire)
                    {
                        agent.SayDialogue("CantUseCigaretteLighter");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }

                break;
            // Smoking needs a CigaretteLighter or Blowtorch in the same item database as the
            // cigarettes; the lighter itself is not used up.
            case "Cigarettes":
                if (item.database.HasItem("CigaretteLighter") == true || item.database.HasItem("Blowtorch") == true)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    agent.statusEffects.AddStatusEffectSpecial(item.statusEffect, agent, agent, false);
                    gc.audioHandler.Play(agent, "UseCigarettes");
                    agent.SayDialogue("CigaretteSmoked");
                    UseItemAnim(item, agent);
                } else
                {
                    agent.SayDialogue("CigaretteNeedLighter");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            case "Cocaine":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseCocaine");
                UseItemAnim(item, agent);
                break;
            // Only the first content is applied, through a coroutine on statusEffects so it takes
            // hold after a delay; an empty cocktail does nothing and is not spent.
            case "Cocktail":
                if (item.contents.Count > 0)
                {
                    agent.statusEffects.StartCoroutine(agent.statusEffects.AddStatusEffectDelayed(item.contents[0], agent));
                    item.database.SubtractFromItemCount(item, 1);
                    gc.audioHandler.Play(agent, "UseDrink");
                    agent.SayDialogue("DrankDrink");
                    UseItemAnim(item, agent);
                }
                break;
            case "Cologne":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseCologne");
                UseItemAnim(item, agent);
                break;
            case "CritterUpper":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;

            // AI agents always swallow the pill; a player only does when preventStatusEffects is
            // set, otherwise the agent refuses and the CantDo sound plays only for a local player.
            case "CyanidePill":
                if (agent.preventStatusEffects || agent.isPlayer == 0)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    agent.statusEffects.AddStatusEffectSpecial(item.statusEffect, agent, agent, false);
                    gc.audioHandler.Play(agent, "UseFood");
                    UseItemAnim(item, agent);
                } else
                {
                    agent.SayDialogue("WontEatCyanide");
                    if (agent.isPlayer > 0 && agent.localPlayer)
                    {
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }
                break;
            case "Antidote":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Requests a package delivery. Refusals come in order: six or more deliveries made,
            // deliveries started but no DeliverPackage effect active, no free inventory slot, then
            // the ATM state. The app is never subtracted here.
            case "DeliveryApp":
                if (agent.deliveriesMade >= 6)
                {
                    agent.SayDialogue("DeliveriesDone");
                    gc.audioHandler.Play(agent, "CantDo");
                } else if (agent.startedDeliveries == true && !agent.statusEffects.hasStatusEffect("DeliverPackage"))
                {
                    agent.SayDialogue("DeliveriesDone2");
                    gc.audioHandler.Play(agent, "CantDo");
                } else
                {

                    if (!agent.inventory.hasEmptySlot())
                    {
                        gc.audioHandler.Play(agent, "CantDo");
                        agent.SayDialogue("InventoryFull");
                    } else
                    {

                        // Only the first ATMMachine in objectRealList is considered; with none,
                        // the agent reports the ATM as destroyed.
                        ATMMachine atmMachine = null;
                        for (int j = 0; j < agent.gc.objectRealList.Count; j++)
                        {
                            ObjectReal otherObject = agent.gc.objectRealList[j];
                            if (otherObject.objectName == "ATMMachine")
                            {
                                atmMachine = otherObject.GetComponent<ATMMachine>();
                                break;
                            }
                        }

                        if (atmMachine != null)
                        {

                            if (atmMachine.destroyed)
                            {
                                gc.audioHandler.Play(agent, "CantDo");
                                agent.SayDialogue("NoDeliveryATMDestroyed");
                            } else if (atmMachine.functional == false)
                            {
                                gc.audioHandler.Play(agent, "CantDo");
                                agent.SayDialogue("NoDeliveryATMBusted");
                            }
                            else if (atmMachine.readyForDelivery == true)
                            {
                                gc.audioHandler.Play(agent, "CantDo");
                                if (!agent.statusEffects.hasStatusEffect("DeliverPackage"))
                                {
                                    agent.SayDialogue("OtherPlayerDelivering");
                                } else
                                {
                                    agent.SayDialogue("NoDeliveryATMReady");
                                }
                            } else
                            {
                                // FindDeliveryAgent may return null, in which case nothing further
                                // happens and no feedback is given; otherwise the courier paths
                                // toward the user with the AtATM purpose.
                                Agent finder = atmMachine.FindDeliveryAgent(agent, true, false);
                                if (finder != null)
                                {
                                    finder.pathfindingAI.FindPathDist(agent.tr.position, agent, "AtATM", 0, false);
                                }
                            }
                        } else
                        {
                            gc.audioHandler.Play(agent, "CantDo");
                            agent.SayDialogue("NoDeliveryATMDestroyed");
                        }
                    }
                }

                break;
            // Ends a possession. The server runs DepossessStart directly and broadcasts Depossess;
            // a client sends DepossessStart once and sets possessingChanging, so repeated presses
            // do not send again. Nothing happens during recentlyPossessed, and when not possessing
            // the press is passed on as a special ability press.
            case "Depossessor":
                if (agent.possessing == true)
                {
                    if (agent.statusEffects.recentlyPossessed == false)
                    {
                        if (gc.serverPlayer)
                        {
                            agent.statusEffects.DepossessStart(item, false);
                            agent.objectMult.SpecialAbility("Depossess");
                        }
                        else
                        {
                            if (!agent.possessingChanging)
                            {
                                agent.objectMult.SpecialAbility("DepossessStart");
                                agent.possessingChanging = true;
                            }
                        }
                    }
                } else
                {
                    agent.statusEffects.PressedSpecialAbility();
                }
                break;
            // The pill is spent first; electronic agents skip the status effect, but every user
            // still has rechargeables topped up through RechargeRechargeable.
            case "ElectroPill":
                item.database.SubtractFromItemCount(item, 1);
                if (agent.electronic == false)
                {
                    agent.statusEffects.AddStatusEffect(item.statusEffect);
                }
                agent.statusEffects.RechargeRechargeable();
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Only one stimulator may run at a time across all players, checked through each
            // player's oma.explosiveStimulatorRunning flag.
            case "ExplosiveStimulator":
                bool somebodyElseRunning = false;
                for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
                    if (gc.playerAgentList[j].oma.explosiveStimulatorRunning == true)
                    {
                        somebodyElseRunning = true;
                        break;
                    }
                }

                if (somebodyElseRunning == true)
                {
                    agent.SayDialogue("CantUseExplosiveStimulator");
                    gc.audioHandler.Play(agent, "CantDo");
                } else
                {
                    // Collects every object marked canExplosiveStimulate within 10 units of the
                    // user, then shuffles them so the coroutine reaches them in random order.
                    List<PlayfieldObject> objs = new List<PlayfieldObject>();
                    for (int j = 0; j < gc.objectRealList.Count; j++)
                    {
                        ObjectReal sObject = gc.objectRealList[j];
                        if (sObject.canExplosiveStimulate == true && Vector2.Distance(agent.tr.position, sObject.tr.position) < 10)
                        {
                            objs.Add(sObject);
                        }
                    }

                    // Fisher–Yates shuffle: slot j swaps with a random index from j up to Count −
                    // 1, since Random.Range with int arguments excludes the upper bound. With
                    // three objects, slot 0 draws from 0..2, slot 1 from 1..2, and slot 2 keeps
                    // what is left.
                    for (int j = 0; j < objs.Count; j++)
                    {
                        PlayfieldObject temp = objs[j];
                        int rand = UnityEngine.Random.Range(j, objs.Count);
                        objs[j] = objs[rand];
                        objs[rand] = temp;
                    }
                    // With no object in range the item is kept and, for a local player, refused;
                    // otherwise the server starts UseExplosiveStimulator with the shuffled list
                    // and a client forwards the use.
                    if (objs.Count > 0)
                    {
                        if (gc.serverPlayer)
                        {
                            agent.StartCoroutine(agent.agentInteractions.UseExplosiveStimulator(agent, objs));
                        } else
                        {
                            agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                        }
                        if (agent.localPlayer)
                        {
                            item.database.SubtractFromItemCount(item, 1);
                            UseItemAnim(item, agent);
                            gc.audioHandler.Play(agent, "UseExplosiveStimulator");
                        }

                    } else
                    {
                        if (agent.localPlayer)
                        {
                            agent.SayDialogue("CantUseExplosiveStimulator2");
                            gc.audioHandler.Play(agent, "CantDo");
                        }
                    }
                }
                break;
            // Caps fireworks in the world: every Item named Fireworks in gc.itemList counts, and a
            // drop is allowed only while fewer than 10 exist, so with 9 down one more is allowed
            // and the next is refused.
            case "Fireworks":

                int amount = 0;
                for (int j = 0; j < gc.itemList.Count; j++)
                {
                    Item otherItem = gc.itemList[j];
                    if (otherItem.itemName == "Fireworks")
                    {
                        amount++;
                    }
                }

                if (amount < 10)
                {
                    agent.inventory.DropItemAmount(item, 1);
                } else
                {
                    agent.SayDialogue("CantUseFireworks");
                    gc.audioHandler.Play(agent, "CantDo");
                }

                break;
            // Heals by DetermineHealthChange. Electronic agents and those healed only by oil or
            // blood are refused, as is an agent whose health equals healthMax exactly.
            case "FirstAidKit":
                if (agent.electronic == true)
                {
                    agent.SayDialogue("CantHealFirstAid");
                    gc.audioHandler.Play(agent, "CantDo");
                } else
                {
                    if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                    {
                        agent.SayDialogue("OnlyOilGivesHealth");
                        gc.audioHandler.Play(agent, "CantDo");

                    } else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                    {
                        agent.SayDialogue("OnlyBloodGivesHealth2");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        if (agent.health == agent.healthMax)
                        {
                            agent.SayDialogue("HealthFullCantUseItem");
                            gc.audioHandler.Play(agent, "CantDo");
                        } else
                        {
                            // The same finalHealthChange is passed on to followers when the agent
                            // has either follower-health trait; GiveFollowersHealth halves it
                            // unless the stronger trait is present.
                            int finalHealthChange = DetermineHealthChange(item, agent);
                            agent.statusEffects.ChangeHealth(finalHealthChange);
                            if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                            {
                                GiveFollowersHealth(agent, finalHealthChange);
                            }
                            item.database.SubtractFromItemCount(item, 1);
                            gc.audioHandler.Play(agent, "Heal");
                            UseItemAnim(item, agent);
                        }
                    }
                }


                break;
            // Drinks the flask's contents and empties it; the flask itself is not subtracted, so
            // it stays as an empty container. An empty flask does nothing.
            case "Flask":
                if (item.contents.Count > 0)
                {

                    item.addStatusEffectFromContents(agent, agent);
                    item.contents.Clear();
                    gc.audioHandler.Play(agent, "UseDrink");
                    UseItemAnim(item, agent);
                }

                break;
            // In a streaming world the phone enters a building instead. Otherwise, if the agent
            // may take more followers, one phone is spent and two agents of the user's own type,
            // or of the piloted type when in a mech, spawn 0.32 to 0.96 units away. When no more
            // followers are allowed nothing happens.
            case "FriendPhone":
                if (gc.streamingWorld)
                {
                    gc.streamingWorldController.EnterBuilding(agent);
                } else
                {
                    if (agent.CanHaveMoreFollowers(true))
                    {
                        item.database.SubtractFromItemCount(item, 1);
                        for (int j = 0; j < 2; j++)
                        {
                            string intrusionType = agent.agentName;
                            if (agent.mechFilled)
                            {
                                intrusionType = agent.statusEffects.agentInMech;
                            }
                            gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f, true), agent, intrusionType, "FriendPhone", agent);

                        }
                        UseItemAnim(item, agent);
                    }
                }


                break;
            // Refusals are checked in a fixed order: oil healer, blood healer, electronic,
            // cannibal healer, then full health. HotFud, HamSandwich, Banana and BaconCheeseburger
            // use the same order.
            case "Fud":
                
                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");


                }
                else if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    } else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseFood");
                        UseItemAnim(item, agent);
                    }
                }
                break;
            case "HotFud":

                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseFood");
                        UseItemAnim(item, agent);
                    }
                }
                break;
            // Blocked silently while a possession or depossession has just happened.
            case "MechTransformItem":
                if (agent.statusEffects.recentlyPossessed == false && agent.statusEffects.recentlyDepossessed == false)
                {
                    agent.statusEffects.PressedMechTransform();
                }
                break;
            // For oil-healing agents invItemCount is the oil left. Missing health is divided by
            // div to get the oil needed: 1.5 normally, 3 with OilRestoresMoreHealth or the super
            // special ability.
            case "OilContainer":
                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    int neededHealth = (int)(agent.healthMax - agent.health);
                    int invAmount = item.invItemCount;
                    float div = 1.5f;
                    if (agent.statusEffects.hasTrait("OilRestoresMoreHealth") || agent.oma.superSpecialAbility == true)
                    {
                        div = 3;
                    }

                    // Worked example: healthMax 100, health 70, div 1.5 gives 30 / 1.5 = 20 units
                    // needed. With 12 units held (12 <= 20) health rises by 12 × 1.5 = 18 and the
                    // container empties; with 25 held, ChangeHealth receives healthMax and 25 − 20
                    // = 5 units remain. A result of 0 after the cast counts as full health.
                    neededHealth = (int)((float)neededHealth / div);
                    if (neededHealth <= 0)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");

                    }
                    else
                    {
                        if (invAmount > 0)
                        {
                            if (neededHealth >= invAmount)
                            {

                                agent.statusEffects.ChangeHealth(((float)invAmount * div));

                                item.invItemCount = 0;
                            }
                            else if (neededHealth < invAmount)
                            {
                                agent.statusEffects.ChangeHealth(agent.healthMax);

                                item.invItemCount -= neededHealth;
                            }
                            gc.audioHandler.Play(agent, "OilChangeHealth");
                        }
                    }

                }
                else
                {
                    // Without the trait the container pours oil. A client forwards the use; the
                    // rest runs only on the server, and only if SpillLiquid placed oil.
                    if (!gc.serverPlayer)
                    {
                        agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                    }
                    else if (gc.tileInfo.SpillLiquid(agent.tr.position, "Oil", false))
                    {
                        if (gc.serverPlayer)
                        {
                            gc.spawnerMain.SpawnNoise((Vector2)agent.tr.position, 0.0f, null, null, agent);
                            gc.OwnCheckPosition(agent, agent.tr.position);
                            // hasSpreadOil is cleared on every fire after a spill.
                            for (int j = 0; j < gc.firesList.Count; j++)
                            {
                                gc.firesList[j].hasSpreadOil = false;
                            }
                        }

                        // One unit of oil is spent through the gun's SubtractBullets unless the
                        // InfiniteAmmo challenge is on; once the count reaches 0 the agent
                        // switches to fists.
                        if (agent.localPlayer)
                        {
                            if (gc.challenges.Contains("InfiniteAmmo") == false)
                            {
                                agent.gun.SubtractBullets(1, item);
                            }
                            gc.mainGUI.invInterface.DirtySlots();

                            gc.audioHandler.Play(agent, "PourOil");
                            if (item.invItemCount <= 0)
                            {
                                if (!gc.serverPlayer && agent.isPlayer > 0)
                                {
                                    agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", item.invItemName, "Item", agent.objectNetID, "", "");
                                }
                                agent.inventory.EquipWeapon(agent.inventory.fist);
                            }
                        }
                        // In multiplayer the server tells clients about the spill through
                        // CallRpcAgentSpillOil with the pour position.
                        if (gc.multiplayerMode)
                        {
                            if (gc.serverPlayer)
                            {
                                agent.objectMult.CallRpcAgentSpillOil(agent.tr.position);
                            }
                        }
                    }
                }


                break;
            case "Giantizer":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Agents with NoTechSkill are refused before the target cursor opens; TargetObject
            // does the hacking.
            case "HackingTool":
                if (agent.statusEffects.hasTrait("NoTechSkill"))
                {
                    agent.SayDialogue("CantUseTech");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    item.invInterface.ShowOrHideTarget(item);
                }
                break;
            case "HamSandwich":

                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");


                }
                else if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseFood");
                        UseItemAnim(item, agent);
                    }
                }
                break;
            case "Haterator":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Same shape as Blindenizer: the server gives every non-player agent HearingBlocked, a
            // client forwards, and only the local player pays.
            case "HearingBlocker":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent otherAgent = gc.agentList[j];
                        if (otherAgent.isPlayer == 0)
                        {
                            otherAgent.statusEffects.AddStatusEffect("HearingBlocked");
                        }
                    }
                    gc.audioHandler.Play(agent, "UseEarwarpWhistle");
                }

                if (agent.localPlayer)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    UseItemAnim(item, agent);
                }
                break;
            // Spawns a Hologram agent at the user's exact position with no server or client split,
            // then spends one item.
            case "HologramItem":
                gc.spawnerMain.SpawnAgent(agent.tr.position, agent, "Hologram", "Hologram", agent);
                item.database.SubtractFromItemCount(item, 1);
                UseItemAnim(item, agent);
                break;
            case "Hypnotizer":
                item.invInterface.ShowOrHideTarget(item);
                break;
            case "Hypnotizer2":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Opens the FreeItems menu: the personal version in coop or four-player, the shared
            // one otherwise. The teleporter is not subtracted here.
            case "ItemTeleporter":


                if (gc.fourPlayerMode || gc.coopMode)
                {
                    agent.mainGUI.ShowScrollingMenuPersonal("FreeItems", null);
                } else
                {
                    agent.mainGUI.ShowScrollingMenu("FreeItems", null, agent);
                }
                break;
            case "KillerThrower":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Laptop calls ShowTarget rather than ShowOrHideTarget, so pressing it again does not
            // close the cursor.
            case "Laptop":
                item.invInterface.ShowTarget(item);
                break;
            // Resets the memories of non-player agents. A client forwards; the server works in
            // three passes, each guarded per agent so one failing agent is logged and skipped
            // instead of aborting the rest. Only the local player pays and sees the screen effect.
            case "MemoryEraser":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent otherAgent = gc.agentList[j];
                        try
                        {
                            if (otherAgent.isPlayer == 0)
                            {
                                // Agents with an employer, bodyguarded agents and mind-controlled
                                // agents keep their relationships; the same filter is repeated in
                                // the second pass.
                                if (!otherAgent.hasEmployer)
                                {
                                    if (otherAgent.oma.bodyGuarded == false)
                                    {
                                        if (otherAgent.oma.mindControlled == false)
                                        {
                                            otherAgent.relationships.ResetAllRelationships();
                                        }
                                    }
                                }
                            }
                        } catch
                        {
                            Debug.LogError("MemoryEraser Error 1: " + otherAgent);
                        }
                    }

                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        Agent otherAgent = gc.agentList[j];
                        try
                        {
                            if (otherAgent.isPlayer == 0 && !otherAgent.hasEmployer && otherAgent.oma.bodyGuarded == false && otherAgent.oma.mindControlled == false)
                            {
                                // Second pass: each eligible agent pairs with every other agent,
                                // players included, reverting the relationship in both directions
                                // and rebuilding it from the original setup, so a list of n agents
                                // gives roughly n × n pair updates.
                                for (int k = 0; k < gc.agentList.Count; k++)
                                {
                                    Agent otherAgent2 = gc.agentList[k];
                                    try
                                    {
                                        if (otherAgent2 != otherAgent)
                                        {
                                            // memoryErasing is set on both agents around the
                                            // revert and reset calls and cleared when they finish;
                                            // failures in SetupRelationshipOriginal alone are
                                            // swallowed.
                                            otherAgent.memoryErasing = true;
                                            otherAgent2.memoryErasing = true;
                                            otherAgent.relationships.GetRelationship(otherAgent2).RevertRelationship(true);
                                            otherAgent2.relationships.GetRelationship(otherAgent).RevertRelationship(true);
                                            try
                                            {
                                                otherAgent2.relationships.SetupRelationshipOriginal(otherAgent);
                                                otherAgent.relationships.SetupRelationshipOriginal(otherAgent2);
                                            } catch
                                            {

                                            }
                                            otherAgent.memoryErasing = false;
                                            otherAgent2.memoryErasing = false;
                                        }

                                    } catch
                                    {
                                        Debug.LogError("MemoryEraser Error 3: " + otherAgent + " - " + otherAgent2);
                                    }
                                }

                                // Shapeshifters come out of the reset hating every player at level
                                // 5.
                                if (otherAgent.shapeShifter == true)
                                {
                                    for (int k = 0; k < gc.playerAgentList.Count; k++)
                                    {
                                        otherAgent.relationships.SetRelHate(gc.playerAgentList[k], 5);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("MemoryEraser Error 2: " + otherAgent);
                        }
                    }

                    // Third pass reapplies NiceSmelling to players who have that effect, after the
                    // resets above.
                    for (int j = 0; j < gc.playerAgentList.Count; j++)
                    {
                        if (gc.playerAgentList[j].statusEffects.hasStatusEffect("NiceSmelling"))
                        {
                            gc.playerAgentList[j].statusEffects.ApplyNiceSmelling();
                        }
                    }

                    gc.audioHandler.Play(agent, "UseMemoryEraser");
                }

                if (agent.localPlayer)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                    gc.playerAgent.objectMult.SpawnScreenEffect("Blindenizer");
                    UseItemAnim(item, agent);
                }
                break;
            // Caps monkeys in play at 15 units: each MonkeyBarrel item in the world counts 3 and
            // each living Diminutive Gorilla counts 1. With 4 barrels and 2 such gorillas the
            // total is 14 and the drop goes ahead; a fifth barrel makes 15 and refuses.
            case "MonkeyBarrel":
                int numMonkeys = 0;
                for (int j = 0; j < gc.itemList.Count; j++)
                {
                    Item otherItem = gc.itemList[j];
                    if (otherItem.itemName == "MonkeyBarrel")
                    {
                        numMonkeys += 3;
                    }
                }

                for (int j = 0; j < gc.agentList.Count; j++)
                {
                    Agent otherAgent = gc.agentList[j];
                    if (otherAgent.agentName == "Gorilla" && otherAgent.statusEffects.hasTrait("Diminutive") && !otherAgent.dead)
                        numMonkeys++;
                }

                if (numMonkeys < 15)
                {
                    agent.inventory.DropItemAmount(item, 1);
                }
                else
                {
                    agent.SayDialogue("CantUseMonkeyBarrel");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            // Raises zombies at the nearest Gravestone. closestDist starts at 9999, so with no
            // gravestone it stays above 6 and the use is refused; otherwise four Zombie agents
            // spawn 1.28 to 2.56 units from the stone. When the agent cannot take more followers
            // nothing happens.
            case "Necronomicon":
                if (agent.CanHaveMoreFollowers(true))
                {
                    ObjectReal closestGraveStone = null;
                    float closestDist = 9999;
                    for (int j = 0; j < gc.objectRealList.Count; j++)
                    {
                        ObjectReal otherObject = gc.objectRealList[j];
                        if (gc.objectRealList[j].objectName == "Gravestone")
                        {
                            float dist2 = Vector2.Distance(otherObject.curPosition, agent.curPosition);
                            if (dist2 < closestDist)
                            {
                                closestGraveStone = otherObject;
                                closestDist = dist2;
                            }
                        }
                    }

                    if (closestDist < 6)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                        for (int j = 0; j < 4; j++)
                        {
                            gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(closestGraveStone.curPosition, agent, 1.28f, 2.56f, true), agent, "Zombie", "Necronomicon", agent);
                        }
                        UseItemAnim(item, agent);
                        gc.audioHandler.Play(agent, "UseNecronomicon");
                    }
                    else
                    {
                        agent.SayDialogue("CantUseNecronomicon");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }
                    
                break;
            // Newspaper and Note open the same big image with the same arguments and are not
            // consumed.
            case "Newspaper":
                agent.mainGUI.ShowBigImage("Newspaper Text", "BaconCheeseburger", null, null);
                break;
            case "Note":
                agent.mainGUI.ShowBigImage("Newspaper Text", "BaconCheeseburger", null, null);
                break;
            // Teleports far away. FindRandLocation is retried up to 10 times until a spot at least
            // 20 units away appears; if the final result is Vector3.zero, a second round accepts
            // 10 units, and a third takes whatever the tenth attempt returns. Vector3.zero marks
            // no location found.
            case "QuickEscapeTeleporter":
                Vector3 newLocation = Vector3.zero;

                int numLoops = 0;
                do
                {

                    newLocation = gc.tileInfo.FindRandLocation(agent, false, true);
                    numLoops++;
                } while (Vector2.Distance(newLocation, agent.tr.position) < 20 && numLoops < 10);
                if (newLocation == Vector3.zero)
                {
                    numLoops = 0;

                    do
                    {

                        newLocation = gc.tileInfo.FindRandLocation(agent, false, true);
                        numLoops++;
                    } while (Vector2.Distance(newLocation, agent.tr.position) < 10 && numLoops < 10);

                    if (newLocation == Vector3.zero)
                    {
                        numLoops = 0;

                        do
                        {

                            newLocation = gc.tileInfo.FindRandLocation(agent, false, true);
                            numLoops++;
                        } while (numLoops < 10);
                    }
                }

                // If every round failed the agent teleports in place; the item is still spent.
                if (newLocation == Vector3.zero)
                {
                    newLocation = agent.tr.position;
                }

                agent.Teleport(newLocation);
                // Setting fastLerpTime to 1 speeds the camera's catch-up after the jump.
                agent.agentCamera.fastLerpTime = 1;
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "Spawn");
                gc.spawnerMain.SpawnStatusText(agent, "UseItem", item.invItemName, "Item");

                UseItemAnim(item, agent);
                break;
            // Same as the other status consumables except that no sound is played.
            case "RagePoison":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                UseItemAnim(item, agent);
                break;
            case "RemoteControl":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Refused only when a Resurrection effect with infinite time is already active; a
            // timed Resurrection does not block a new shampoo.
            case "ResurrectionShampoo":
                bool goodToShampoo = true;

                for (int j = 0; j < agent.statusEffects.StatusEffectList.Count; j++)
                {
                    StatusEffect effect = agent.statusEffects.StatusEffectList[j];
                    if (effect.statusEffectName == "Resurrection")
                    {
                        if (effect.infiniteTime == true)
                        {
                            goodToShampoo = false;
                        }
                    }
                }

                if (goodToShampoo == true)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    agent.statusEffects.AddStatusEffect(item.statusEffect);
                    gc.audioHandler.Play(agent, "UseDrink");
                    UseItemAnim(item, agent);
                }
                else
                {
                    agent.SayDialogue("CantUseResurrectionShampoo");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            case "Shrinker":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Detonates slave helmets tied to this remote. A local player with zero charges is
            // refused first. A client forwards, pays unless it is a Slavemaster or has Enslave
            // while not possessing, and returns. The server first looks for a matching helmet
            // lying in the world, then for wearers whose owners include the user.
            case "SlaveHelmetRemote":

                if (item.invItemCount == 0 && agent.localPlayer)
                {
                    agent.SayDialogue("NeedsRecharge");

                    gc.audioHandler.Play(agent, "CantDo");

                    return;
                }

                bool detonatedHelmet = false;


                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                    // Slavemasters and Enslave users who are not possessing skip this subtraction;
                    // on the server path their charge is handled after a detonation, below.
                    if ((agent.agentName == "Slavemaster" || agent.statusEffects.hasSpecialAbility("Enslave")) && agent.possessing == false)
                    {
                    } else
                    {
                        item.database.SubtractFromItemCount(item, 1);
                    }
                    return;
                } else
                {
                    if (agent.localPlayer)
                    {
                        if ((agent.agentName == "Slavemaster" || agent.statusEffects.hasSpecialAbility("Enslave")) && agent.possessing == false)
                        {
                        }
                        else
                        {
                            item.database.SubtractFromItemCount(item, 1);
                        }
                    }

                    // Helmets lying in the world share the remote's tiedToItemCode, and a code of
                    // 0 never matches. Only the first match explodes, Big with
                    // BiggerSlaveHelmetExplosions or a Slavemaster's super ability, Normal
                    // otherwise.
                    foreach (KeyValuePair<int, Item> kvp in gc.itemDic)
                    {
                        if (kvp.Value.invItem.tiedToItemCode == item.tiedToItemCode && item.tiedToItemCode != 0)
                        {
                            if (agent.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (agent.oma.superSpecialAbility == true && agent.agentName == "Slavemaster"))
                            {
                                gc.spawnerMain.SpawnExplosion(agent, kvp.Value.tr.position, "Big");
                            }
                            else
                            {
                                gc.spawnerMain.SpawnExplosion(agent, kvp.Value.tr.position, "Normal");
                            }


                            kvp.Value.DestroyMe();
                            detonatedHelmet = true;
                            break;
                        }
                    }
                }

                if (detonatedHelmet == false)
                {
                    // Fallback when no world helmet matched: every agent holding a SlaveHelmet and
                    // listing the user among its slaveOwners is killed, with the helmet destroyed
                    // and the kill credited to the user.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent tocheck = gc.agentList[i];
                        InvItem helmet = tocheck.inventory.FindItem("SlaveHelmet");
                        if (helmet != null)
                        {
                            if (tocheck.slaveOwners.Contains(agent))
                            {
                                // hadAttackHelmet separates a helmet worn on the head from one
                                // only carried: the worn case spawns no explosion here, while the
                                // carried case below spawns one at the victim.
                                bool hadAttackHelmet = false;

                                if (tocheck.inventory.equippedArmorHead != null)
                                {
                                    if (tocheck.slaveOwners.Count > 0)
                                    {
                                        if (tocheck.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
                                        {
                                            // A victim with Resurrection turns hateful toward the
                                            // user, a Slave gets the WanderFar goal, and the
                                            // helmet is unequipped before it is destroyed.
                                            if (tocheck.statusEffects.hasStatusEffect("Resurrection"))
                                            {
                                                tocheck.relationships.SetRel(agent, "Hateful");
                                                tocheck.relationships.SetRelHate(agent, 5);

                                                if (tocheck.agentName == "Slave")
                                                {
                                                    tocheck.SetDefaultGoal("WanderFar");
                                                }
                                                tocheck.inventory.UnequipArmorHead();
                                            }
                                            tocheck.inventory.DestroyItem(helmet);
                                            tocheck.lastHitByAgent = agent;
                                            tocheck.justHitByAgent2 = agent;
                                            tocheck.deathKiller = agent.agentName;

                                            // zombieWhenDead is cleared before the -200 health
                                            // change, the same order UnequipArmor uses for a
                                            // helmet detonation.
                                            tocheck.zombieWhenDead = false;
                                            Debug.Log("Slave Helmet Explosion 3: " + agent + " - " + tocheck);

                                            // On the server, remote players in multiplayer take
                                            // the damage through CallRpcChangeHealthFromServer;
                                            // everyone else is changed directly.
                                            if (gc.serverPlayer)
                                            {
                                                if (tocheck.isPlayer > 0 && !tocheck.localPlayer && gc.multiplayerMode)
                                                {
                                                    tocheck.objectMult.CallRpcChangeHealthFromServer(-200);
                                                } else
                                                {
                                                    tocheck.statusEffects.ChangeHealth(-200);
                                                }

                                            } else
                                            {
                                                tocheck.statusEffects.ChangeHealth(-200);
                                            }

                                            hadAttackHelmet = true;
                                            detonatedHelmet = true;
                                        }
                                    }
                                }

                                if (hadAttackHelmet == false)
                                {
                                    if (tocheck.statusEffects.hasStatusEffect("Resurrection"))
                                    {
                                        tocheck.inventory.UnequipArmorHead();
                                        tocheck.relationships.SetRel(agent, "Hateful");
                                        tocheck.relationships.SetRelHate(agent, 5);
                                    }
                                    tocheck.lastHitByAgent = agent;
                                    tocheck.justHitByAgent2 = agent;
                                    tocheck.deathKiller = agent.agentName;
                                    tocheck.inventory.DestroyItem(helmet);
                                    tocheck.zombieWhenDead = false;
                                    Debug.Log("Slave Helmet Explosion 4: " + agent + " - " + tocheck);

                                    if (gc.serverPlayer)
                                    {
                                        if (tocheck.isPlayer > 0 && !tocheck.localPlayer && gc.multiplayerMode)
                                        {
                                            tocheck.objectMult.CallRpcChangeHealthFromServer(-200);
                                        }
                                        else
                                        {
                                            tocheck.statusEffects.ChangeHealth(-200);
                                        }
                                    }
                                    else
                                    {
                                        tocheck.statusEffects.ChangeHealth(-200);
                                    }


                                    if (agent.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (agent.oma.superSpecialAbility == true && agent.agentName == "Slavemaster"))                                
                                    {
                                        gc.spawnerMain.SpawnExplosion(agent, tocheck.tr.position, "Big");
                                    } else
                                    {
                                        gc.spawnerMain.SpawnExplosion(agent, tocheck.tr.position, "Normal");
                                    }
                                    detonatedHelmet = true;
                                }

                                // Every matching victim loses all owners, and the change is sent
                                // through the first player's objectMult.
                                tocheck.ClearSlaveOwners();
                                gc.playerAgent.objectMult.ChangeSlaveOwners(tocheck);
                            }
                        }
                    }
                }

                // Slavemasters and Enslave users pay a charge only after a successful detonation.
                // A local one holding exactly 1 has its count set to 0 instead of subtracted,
                // leaving a remote with zero charges that the NeedsRecharge check at the top
                // refuses; a remote user is charged by RPC.
                if (detonatedHelmet == true)
                {
                    if ((agent.agentName == "Slavemaster" || agent.statusEffects.hasSpecialAbility("Enslave")) && agent.possessing == false)
                    {
                        if (agent.localPlayer)
                        {
                            if (item.invItemCount == 1)
                            {
                                item.invItemCount = 0;
                            }
                            else
                            {
                                item.database.SubtractFromItemCount(item, 1);
                            }
                        }
                        else
                        {
                            agent.objectMult.CallRpcSubtractFromItemCount("SlaveHelmetRemote", 1);
                        }
                    }
                } else
                {
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            // Frees the user from their own worn SlaveHelmet. If it has owners, each owner and the
            // wearer become hateful toward each other, the slave is freed, the first SlaveHelmet
            // in the inventory is destroyed and owners are cleared and synced. A worn helmet
            // without owners only gets CantRemoveSlaveHelmet2; wearing none gives
            // CantRemoveSlaveHelmet with the CantDo sound. The remover is not subtracted here.
            case "SlaveHelmetRemover":

                bool helmetRemoved = false;
                bool usedHelmet = false;

                if (agent.inventory.equippedArmorHead != null && agent.inventory.equippedArmorHead.invItemName == "SlaveHelmet" )
                {
                    usedHelmet = true;

                    if (agent.slaveOwners.Count > 0)
                    {
                        helmetRemoved = true;
                        foreach (Agent a in agent.slaveOwners)
                        {
                            a.relationships.SetRel(agent, "Hateful");
                            a.relationships.SetRelHate(agent, 5);
                            agent.relationships.SetRel(a, "Hateful");
                        }
                        agent.agentInteractions.FreeSlave(agent);
                        for (int j = 0; j < agent.inventory.InvItemList.Count; j++)
                        {
                            InvItem helmet = agent.inventory.InvItemList[j];
                            if (helmet.invItemName == "SlaveHelmet")
                            {
                                agent.inventory.DestroyItem(helmet);
                                break;
                            }
                        }
                        agent.ClearSlaveOwners();
                        gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
                    } else
                    {
                        agent.SayDialogue("CantRemoveSlaveHelmet2");
                    }

                }

                if (helmetRemoved == false && usedHelmet == false)
                {
                    agent.SayDialogue("CantRemoveSlaveHelmet");

                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            case "Steroids":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // A filled syringe is spent and its contents applied; the contents become identified
            // unless the agent blocks status effects. An empty syringe does nothing.
            case "Syringe":

                if (item.contents.Count > 0)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    item.addStatusEffectFromContents(agent, agent);
                    if (agent.preventStatusEffects == false)
                    {
                        agent.statusEffects.IdentifySyringe(item.contents[0]);
                    }
                    gc.audioHandler.Play(agent, "UseSyringe");
                    UseItemAnim(item, agent);
                }

                break;
            // Shorter form of the escape teleporter: one round of up to 10 tries for a spot 20
            // units away, then the last result is used unless it is the zero vector.
            case "Teleporter":
                Vector3 newLocation3 = Vector3.zero;

                // numLoops was declared in the QuickEscapeTeleporter case; C# scopes a switch
                // section's locals to the whole switch block, so it is reused here and has to be
                // reset to 0.
                numLoops = 0;
                do
                {
                    newLocation3 = gc.tileInfo.FindRandLocation(agent);
                    numLoops++;
                } while (Vector2.Distance(newLocation3, agent.tr.position) < 20 && numLoops < 10);
                if (newLocation3 == Vector3.zero)
                {
                    newLocation3 = agent.tr.position;
                }
                agent.Teleport(newLocation3);
                agent.agentCamera.fastLerpTime = 1;
                item.database.SubtractFromItemCount(item, 1);
                agent.SpawnParticleEffect("Spawn", agent.tr.position, false);
                gc.audioHandler.Play(agent, "Spawn");
                UseItemAnim(item, agent);
                break;
            // Agents who cannot attack, Doctors and those barred from weapons are refused.
            // Otherwise a bomb is dropped only while fewer than 10 TimeBomb items exist in the
            // world.
            case "TimeBomb":

                if (agent.statusEffects.hasTrait("CantAttack") || agent.agentName == "Doctor" || agent.statusEffects.hasTrait("CantUseWeapons"))
                {
                    agent.SayDialogue("CantAttack");
                    if (agent.isPlayer > 0 && agent.localPlayer)
                    {
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                } else
                {

                    int numBombs = 0;

                    for (int j = 0; j < gc.itemList.Count; j++)
                    {
                        Item otherItem = gc.itemList[j];
                        if (otherItem.itemName == "TimeBomb")
                        {
                            numBombs++;
                        }
                    }

                    if (numBombs < 10)
                    {
                        agent.inventory.DropItemAmount(item, 1);
                    } else
                    {
                        agent.SayDialogue("CantUseTimeBomb");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }

                break;
            // Remote bombs use the same attack restrictions as TimeBomb, but the world cap is 20.
            // For a non-local agent only OwnCheckPosition runs; the local player drops the bomb
            // and, on the server, calls OwnCheckPosition unless NPCsDontNoticeRemoteBombs or a
            // Demolitionist's super ability applies. A client forwards the use.
            case "RemoteBomb":

                if (agent.statusEffects.hasTrait("CantAttack") || agent.agentName == "Doctor" || agent.statusEffects.hasTrait("CantUseWeapons"))
                {
                    agent.SayDialogue("CantAttack");
                    if (agent.isPlayer > 0 && agent.localPlayer)
                    {
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                } else
                {
                    if (!agent.localPlayer)
                    {
                        gc.OwnCheckPosition(agent, agent.tr.position);
                    }
                    else
                    {
                        int numBombs = 0;

                        for (int j = 0; j < gc.itemList.Count; j++)
                        {
                            Item otherItem = gc.itemList[j];
                            if (otherItem.itemName == "RemoteBomb")
                            {
                                numBombs++;
                            }
                        }

                        if (numBombs < 20)
                        {
                            agent.inventory.DropItemAmount(item, 1);
                            if (gc.serverPlayer)
                            {
                                if (agent.statusEffects.hasTrait("NPCsDontNoticeRemoteBombs") || (agent.oma.superSpecialAbility == true && agent.agentName == "Demolitionist"))
                                {
                                }
                                else
                                {
                                    gc.OwnCheckPosition(agent, agent.tr.position);
                                }
                            }
                            else
                            {
                                agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                            }
                        }
                        else
                        {
                            // The refusal reuses the TimeBomb dialogue.
                            agent.SayDialogue("CantUseTimeBomb");
                            gc.audioHandler.Play(agent, "CantDo");
                        }
                    }
                }
                break;

            // Shares the one-at-a-time rule and the shuffle with ExplosiveStimulator, but targets
            // RemoteBomb items in the world flagged cantPickUp. The trigger itself is never
            // subtracted.
            case "BombTrigger":
                // somebodyElseRunning was declared in the ExplosiveStimulator case and is reused
                // through the switch's shared scope, so it is reset here.
                somebodyElseRunning = false;
                for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
                    if (gc.playerAgentList[j].oma.explosiveStimulatorRunning == true)
                    {
                        somebodyElseRunning = true;
                        break;
                    }
                }

                if (somebodyElseRunning == true)
                {
                    agent.SayDialogue("CantUseExplosiveStimulator");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                else
                {
                    List<PlayfieldObject> objs = new List<PlayfieldObject>();
                    for (int j = 0; j < gc.itemList.Count; j++)
                    {
                        Item sObject = gc.itemList[j];
                        if (sObject.itemName == "RemoteBomb" && sObject.cantPickUp == true)
                        {
                            objs.Add(sObject);
                        }
                    }

                    for (int j = 0; j < objs.Count; j++)
                    {
                        PlayfieldObject temp = objs[j];
                        int rand = UnityEngine.Random.Range(j, objs.Count);
                        objs[j] = objs[rand];
                        objs[rand] = temp;
                    }
                    if (objs.Count > 0)
                    {
                        if (gc.serverPlayer)
                        {
                            agent.StartCoroutine(agent.agentInteractions.UseBombTrigger(agent, objs));
                        }
                        else
                        {
                            agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                        }
                        if (agent.localPlayer)
                        {
                            gc.audioHandler.Play(agent, "UseExplosiveStimulator");
                        }

                    }
                    else
                    {
                        if (agent.localPlayer)
                        {
                            agent.SayDialogue("CantUseBombTrigger");
                            gc.audioHandler.Play(agent, "CantDo");
                        }
                    }
                }
                break;
            case "WalkieTalkie":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // Moves the agent 1.28 units ahead. The helper transform is placed 1.28 along the
            // agent's local x axis, and its world position becomes the target, so the direction
            // follows the agent's rotation.
            case "WallBypasser":
                Vector3 wallCheckPosition = new Vector3(1.28f, 0, 0);
                agent.agentHelperTr.localPosition = wallCheckPosition;
                Vector3 teleportPosition = agent.agentHelperTr.position;
                TileData myTile = gc.tileInfo.GetTileData(agent.agentHelperTr.position);

                // The destination must overlap nothing and its tile must have no wall material;
                // otherwise nothing happens and no feedback is given.
                if (!gc.tileInfo.IsOverlapping(teleportPosition, "Anything") && myTile.wallMaterial == wallMaterialType.None)
                {
                    agent.SpawnParticleEffect("Spawn", agent.tr.position);
                    agent.Teleport(new Vector3(teleportPosition.x, teleportPosition.y, agent.tr.position.z), false, true);
                    agent.rb.velocity = Vector2.zero;
                    // Thief tool traits may keep the item: the stronger trait rolls DetermineLuck
                    // with base 80, the weaker with base 40, and a success skips the subtraction.
                    bool consumeItem = true;
                    if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
                    {
                        if (gc.percentChance(agent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
                        {
                            consumeItem = false;
                        }
                    } else if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract"))
                    {
                        if (gc.percentChance(agent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
                        {
                            consumeItem = false;
                        }
                    }

                    if (consumeItem)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                    }

                    agent.SpawnParticleEffect("Spawn", agent.tr.position, false);
                    gc.audioHandler.Play(agent, "Spawn");
                    UseItemAnim(item, agent);

                    if (gc.levelType == "Tutorial")
                    {
                        gc.tutorial.OutOfWallBypassers();
                    }
                }

                break;
            // Ends the level for the party. Gameplay buttons are locked, player one (not
            // necessarily the user) vanishes and is marked fakeDead, as is player two in coop or
            // four-player and players three and four in four-player, then the next level loads
            // after a delay.
            case "WarpZoner":
                Agent t = gc.playerAgent;
                Agent u = gc.playerAgent2;
                Agent v = gc.playerAgent3;
                Agent w = gc.playerAgent4;
                gc.playerControl.SetCantPressGameplayButtons("All", 1);
                gc.spawnerMain.SpawnParticleEffect("Spawn", t.tr.position, 0);
                gc.audioHandler.Play(agent, "Spawn");
                t.statusEffects.Disappear();
                t.fakeDead = true;
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    gc.spawnerMain.SpawnParticleEffect("Spawn", u.tr.position, 0);
                    gc.audioHandler.Play(agent, "Spawn");
                    u.statusEffects.Disappear();
                    u.fakeDead = true;

                    if (gc.fourPlayerMode)
                    {
                        gc.spawnerMain.SpawnParticleEffect("Spawn", v.tr.position, 0);
                        gc.audioHandler.Play(agent, "Spawn");
                        v.statusEffects.Disappear();
                        v.fakeDead = true;
                        gc.spawnerMain.SpawnParticleEffect("Spawn", w.tr.position, 0);
                        gc.audioHandler.Play(agent, "Spawn");
                        w.statusEffects.Disappear();
                        w.fakeDead = true;
                    }
                }
               
                item.database.SubtractFromItemCount(item, 1);
                UseItemAnim(item, agent);
                gc.loadLevel.StartCoroutine(gc.loadLevel.NextLevelDelayed());
                break;
            // Alcohol heals like food but is refused only for oil and blood healers; electronic
            // and cannibal agents can still drink. Each drink is counted per player index, and a
            // local player reaching bartenderUnlockAmount unlocks Bartender.
            case "Whiskey":

                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseDrink");
                        UseItemAnim(item, agent);
                        gc.sessionData.drankAlcoholicBeverages[agent.isPlayer]++;
                        if (agent.localPlayer == true && gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] >= gc.unlocks.bartenderUnlockAmount)
                        {
                            gc.unlocks.DoUnlock("Bartender", "Agent");
                        }
                    }

                }
                break;
            case "Beer":
                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseDrink");
                        UseItemAnim(item, agent);

                        gc.sessionData.drankAlcoholicBeverages[agent.isPlayer]++;
                        if (agent.localPlayer == true && gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] >= gc.unlocks.bartenderUnlockAmount)
                        {
                            gc.unlocks.DoUnlock("Bartender", "Agent");
                        }
                    }
                }
                break;
            // Banana heals and adds a BananaPeel to the inventory or drops it; in the tutorial,
            // QuickHealth is called.
            case "Banana":

                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");


                }
                else if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                } else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    } else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        item.database.AddItemOrDrop("BananaPeel", 1);
                        gc.audioHandler.Play(agent, "UseFood");
                        UseItemAnim(item, agent);

                        if (gc.levelType == "Tutorial")
                        {
                            gc.tutorial.QuickHealth();
                        }
                    }
                }

                break;
            case "BaconCheeseburger":

                if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");


                }
                else if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        gc.audioHandler.Play(agent, "UseFood");
                        UseItemAnim(item, agent);

                        if (gc.levelType == "Tutorial")
                        {
                            gc.tutorial.QuickHealth();
                        }

                    }
                }

                break;
            // Blood bags need BloodRestoresHealth or MedicalProfessional; electronic and oil
            // agents are refused first. Blood drinkers hear the drink sound, medics the syringe
            // sound.
            case "BloodBag":

                if (agent.electronic == true)
                {
                    agent.SayDialogue("OnlyChargeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");


                }
                else if (agent.statusEffects.hasTrait("OilRestoresHealth"))
                {
                    agent.SayDialogue("OnlyOilGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else if (agent.statusEffects.hasTrait("BloodRestoresHealth") == false && agent.statusEffects.hasTrait("MedicalProfessional") == false)
                {
                    agent.SayDialogue("NeedDoctorForBloodBag");
                    gc.audioHandler.Play(agent, "CantDo");

                }
                else
                {
                    if (agent.health == agent.healthMax)
                    {
                        agent.SayDialogue("HealthFullCantUseItem");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                    else
                    {
                        int finalHealthChange = DetermineHealthChange(item, agent);
                        agent.statusEffects.ChangeHealth(finalHealthChange);
                        if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                        {
                            GiveFollowersHealth(agent, finalHealthChange);
                        }
                        item.database.SubtractFromItemCount(item, 1);
                        if (agent.statusEffects.hasTrait("BloodRestoresHealth") == true)
                        {
                            gc.audioHandler.Play(agent, "UseDrink");
                        } else
                        {
                            gc.audioHandler.Play(agent, "UseSyringe");
                        }
                        UseItemAnim(item, agent);

                    }
                }
                break;
        }

        // Runs after every case that did not return early, refusals included: the agent whose
        // agentID equals copBotAccosting is told through its security beams that this item was
        // dropped. A value of -1 skips it.
        if (agent.copBotAccosting != -1)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].agentID == agent.copBotAccosting)
                {
                    gc.agentList[i].agentSecurityBeams.DroppedItem(item, agent);
                }
            }
        }
    }

    /// <summary>
    /// Works out the health an item heals for this agent. The item's healthChange is scaled for
    /// banana lovers, for food while a MiniFridge is held, and by the LowHealth and
    /// DoctorsMoreImportant challenges, then truncated toward zero by the int cast.
    /// </summary>
    public int DetermineHealthChange(InvItem item, Agent agent)
    {
        MyStart();

        float healthChange = (float)item.healthChange;
        string myType = item.invItemName;

        // BananaLover2 quadruples and BananaLover doubles; with both, only the stronger applies
        // because of the else.
        if (myType == "Banana")
        {
            if (agent.statusEffects.hasTrait("BananaLover2"))
            {
                healthChange *= 4;

            } else  if (agent.statusEffects.hasTrait("BananaLover"))
            {
                healthChange *= 2;

            }
        }

        if (item.Categories.Contains("Food") && agent.inventory.HasItem("MiniFridge"))
        {
            healthChange *= 1.2f;
        }

        // The two challenge divisors stack. A Food item with healthChange 20, a MiniFridge and
        // both challenges gives 20 × 1.2 = 24, then 12, then 4.8, returned as 4.
        if (gc.challenges.Contains("LowHealth"))
        {
            if (item.Categories.Contains("Health") || item.Categories.Contains("Food") || item.Categories.Contains("Alcohol"))
            {
                healthChange /= 2f;
            }
        }

        if (gc.challenges.Contains("DoctorsMoreImportant"))
        {
            if (item.Categories.Contains("Health") || item.Categories.Contains("Food") || item.Categories.Contains("Alcohol"))
            {
                healthChange /= 2.5f;
            }
        }


        return (int)healthChange;
    }

    /// <summary>
    /// Passes part of a heal to followers. The server heals each living agent whose employer is the
    /// user and who stands within 8 tiles of them; a client sends the amount to the server instead.
    /// </summary>
    public void GiveFollowersHealth(Agent agent, int healthNum)
    {
        gc = GameController.gameController;
        if (gc.serverPlayer)
        {
            for (int j = 0; j < gc.agentList.Count; j++)
            {
                Agent otherAgent = gc.agentList[j];
                if (otherAgent.employer == agent && !otherAgent.dead && Vector2.Distance(otherAgent.employer.tr.position, otherAgent.tr.position) < gc.tileSize * 8)
                {
                    // HealthItemsGiveFollowersExtraHealth2 passes the full amount; otherwise
                    // integer division halves it, so 15 becomes 7 and 1 becomes 0.
                    if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                    {
                        otherAgent.statusEffects.ChangeHealth(healthNum);
                    }
                    else
                    {
                        otherAgent.statusEffects.ChangeHealth(healthNum / 2);
                    }
                }
            }
        } else
        {
            agent.objectMult.CallCmdGiveFollowersHealth(healthNum);
        }
    }

    /// <summary>
    /// Plays the use animation over the item's inventory slot, for a local player only. A slotNum
    /// of -1 means the item is not in a slot and nothing plays.
    /// </summary>
    public void UseItemAnim(InvItem item, Agent agent)
    {
        if (agent.localPlayer)
        {
            MyStart();
            if (item.slotNum != -1)
            {
                InvSlot slot = agent.mainGUI.invInterface.Slots[item.slotNum];
                // Keyboard players always see it over the slot; controller players only while the
                // inventory is open.
                if (agent.controllerType == "Keyboard")
                {
                    gc.spawnerMain.SpawnUIAnim("UseItem", slot.tr.position, slot.itemImage.sprite, agent.mainGUI);
                }
                else
                {
                    if (agent.mainGUI.openedInventory)
                    {
                        gc.spawnerMain.SpawnUIAnim("UseItem", slot.tr.position, slot.itemImage.sprite, agent.mainGUI);
                    }

                    // For slots numbered 20 and up with the inventory closed, the animation plays
                    // over Slots[slotNum + 5] instead.
                    if (item.slotNum >= 20)
                    {

                        if (agent.controllerType == "Keyboard" || !agent.mainGUI.openedInventory)
                        {
                            InvSlot slot2 = agent.mainGUI.invInterface.Slots[item.slotNum + 5];
                            gc.spawnerMain.SpawnUIAnim("UseItem", slot2.tr.position, slot2.itemImage.sprite, agent.mainGUI);
                        }
                    } 
                }

            }
        }
    }


    /// <summary>
    /// Turns a water pistol into a loaded projectile weapon: the status effect is appended to
    /// contents and the count set to 5 shots. The CombineItems caller clears contents first, so the
    /// new effect is the only one there.
    /// </summary>
    public void AddToWaterPistol(InvItem myItem, Agent agent, string myStatusEffect, bool identifiedContents, bool filledExternally)
    {
        myItem.contents.Add(myStatusEffect);
        myItem.identifiedContents = identifiedContents;
        myItem.itemType = "WeaponProjectile";
        myItem.isWeapon = true;
        myItem.invItemCount = 5;
    
        // Only external fills show a pickup status text and refresh the inventory slots; combining
        // in the inventory skips both.
        if (filledExternally)
        {
            agent.gc.spawnerMain.SpawnStatusText(agent, "ItemPickup", myStatusEffect, "WaterPistol", "ItemPickUpCocktailIdentified");
            agent.mainGUI.invInterface.DirtySlots();
        }
    }

    /// <summary>
    /// Applies an armor piece: each content becomes a status effect, and each positive stat
    /// modifier is added to the agent's current modifier. Zero or negative modifiers are ignored;
    /// UnequipArmor reverses the same positive ones.
    /// </summary>
    public void EquipArmor(InvItem item, Agent agent)
    {

        MyStart();

        for (int i = 0; i < item.contents.Count; i++)
        {
            agent.statusEffects.AddStatusEffect(item.contents[i], false, true);
        }


        if (item.speedMod > 0)
        {
            agent.SetSpeed(agent.speedStatMod + item.speedMod);
        }

        if (item.enduranceMod > 0)
        {
            agent.SetEndurance(agent.enduranceStatMod + item.enduranceMod);
        }

        if (item.accuracyMod > 0)
        {
            agent.SetAccuracy(agent.accuracyStatMod + item.accuracyMod);
        }

        if (item.strengthMod > 0)
        {
            agent.SetStrength(agent.strengthStatMod + item.strengthMod);
        }


    }

    /// <summary>
    /// Reverts an armor piece. Removing a SlaveHelmet that has owners, while wasPossessing is
    /// false, first destroys the paired remote and the helmet and detonates it on the wearer; then,
    /// for any armor, content effects not also provided by the other armor slot are removed and
    /// positive stat modifiers subtracted.
    /// </summary>
    public void UnequipArmor(InvItem item, Agent agent)
    {
        MyStart();
        string myType = item.invItemName;

        if (myType == "SlaveHelmet")
        {
            if (agent.slaveOwners.Count > 0)
            {
                if (agent.wasPossessing == false)
                {
                    agent.DestroySlaveHelmetRemote(item.tiedToItemCode);
                    agent.inventory.DestroyItem(item);

                    Agent killer = null;
                    Agent causer = null;
                    if (agent.slaveOwners.Count > 0)
                    {
                        Debug.Log("Slave Helmet Explosion 2: " + agent + " - " + agent.slaveOwners[0]);
                    } else
                    {
                        Debug.Log("Slave Helmet Explosion 2: " + agent);
                    }

                    // Unless destroySlaveHelmetNoCauser is set, the first owner is the killer, and
                    // is also the explosion's causer when the wearer is alive or was last hit by
                    // that owner; otherwise causer stays null.
                    if (agent.destroySlaveHelmetNoCauser == false)
                    {
                        killer = agent.slaveOwners[0];

                        if (agent.dead == false || agent.lastHitByAgent == agent.slaveOwners[0])
                    {
                        causer = agent.slaveOwners[0];
                    }
                    }



                    if (killer != null)
                    {
                        agent.lastHitByAgent = killer;
                        agent.justHitByAgent2 = killer;
                        agent.deathKiller = killer.agentName;
                    }

                    // A living wearer gets -200 health with zombieWhenDead cleared, and the
                    // explosion is Big when the killer has BiggerSlaveHelmetExplosions or is a
                    // Slavemaster with the super ability.
                    if (agent.dead == false)
                    {
                        agent.zombieWhenDead = false;
                        agent.statusEffects.ChangeHealth(-200);

                        bool detonatedBig = false;

                        if (killer != null)
                        {
                            if (killer.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (killer.oma.superSpecialAbility == true && killer.agentName == "Slavemaster"))
                            {
                                gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Big");
                                detonatedBig = true;
                            }
                        }

                        if (detonatedBig == false)
                        {
                            gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Normal");
                        }

                        // If the wearer is Invincible, AI owners mark them with a Huge Targeted
                        // danger and become hateful, the wearer turns neutral toward AI owners and
                        // hateful toward player owners, and the slave is freed.
                        if (agent.statusEffects.hasTrait("Invincible"))
                        {

                            foreach (Agent a in agent.slaveOwners)
                            {
                                if (a.isPlayer == 0)
                                {
                                    a.gc.spawnerMain.SpawnDanger(a, "Targeted", "Huge", agent);
                                    a.relationships.SetRel(agent, "Hateful");
                                    a.relationships.SetRelHate(agent, 5);
                                    agent.relationships.SetRel(a, "Neutral");
                                }
                                else
                                {
                                    agent.relationships.SetRel(a, "Hateful");
                                    agent.relationships.SetRelHate(a, 5);
                                }
                            }
                            agent.agentInteractions.FreeSlave(agent);
                        }
                    } else
                    {
                        // An already dead wearer gets only the explosion, with the first owner
                        // passed as the last argument.
                        Agent owner = null;
                        if (agent.slaveOwners.Count > 0)
                        {
                            owner = agent.slaveOwners[0];
                        }
                        agent.zombieWhenDead = false;
                        if (killer != null && (killer.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (killer.oma.superSpecialAbility == true && killer.agentName == "Slavemaster")))
                        {
                            gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Big", true, -1, false, true, null, owner);
                        } else
                        {
                            gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Normal", false, -1, false, true, null, owner);
                        }
                    }


                    // A local player wearer has the inventory closed after the detonation.
                    if (agent.isPlayer > 0)
                    {
                        if (agent.localPlayer)
                            agent.mainGUI.HideInventory();
                    }


                    // Owners are cleared and the change sent through the first player's
                    // objectMult.
                    agent.ClearSlaveOwners();
                    gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
                }

            }

        }

        if (agent != null)
        {

            // An effect stays when the other armor slot's item also lists it: removing a helmet
            // that shares an effect with worn body armor keeps that effect active. Other effects
            // are removed.
            for (int i = 0; i < item.contents.Count; i++)
            {
                bool remove = true;
                if (item.isArmor == true)
                {
                    if (agent.inventory.equippedArmorHead != null)
                    {
                        if (agent.inventory.equippedArmorHead.contents.Contains(item.contents[i]) == true)
                        {
                            remove = false;
                        }
                    }
                }
                if (item.isArmorHead == true)
                {
                    if (agent.inventory.equippedArmor != null)
                    {
                        if (agent.inventory.equippedArmor.contents.Contains(item.contents[i]) == true)
                        {
                            remove = false;
                        }
                    }
                }

                if (remove == true)
                {
                    agent.statusEffects.RemoveStatusEffect(item.contents[i], false);
                }
            }

            // These subtract exactly what EquipArmor added, since both act only on the item's
            // positive modifiers.
            if (item.speedMod > 0)
            {
                agent.SetSpeed(agent.speedStatMod - item.speedMod);
            }

            if (item.enduranceMod > 0)
            {
                agent.SetEndurance(agent.enduranceStatMod - item.enduranceMod);
            }

            if (item.accuracyMod > 0)
            {
                agent.SetAccuracy(agent.accuracyStatMod - item.accuracyMod);
            }

            if (item.strengthMod > 0)
            {
                agent.SetStrength(agent.strengthStatMod - item.strengthMod);
            }
        }
    }

    /// <summary>
    /// Decides whether an item can act on a targeted object and, when combineType is "Combine",
    /// performs the action; any other combineType only reports validity. The first rule that
    /// matches returns true, and an object more than 15 units away always returns false.
    /// </summary>
    public bool TargetObject(InvItem item, Agent agent, PlayfieldObject otherObject, string combineType)
    {
        MyStart();

        if (Vector2.Distance(agent.curPosition, (Vector2)otherObject.curPosition) > 15)
        {
            return false;
        }


        bool canUseHackingTool = false;

        // Butler bots and empty mechs reject every item.
        if (otherObject.playfieldObjectType == "Agent")
        {
            if (otherObject.playfieldObjectAgent.butlerBot || otherObject.playfieldObjectAgent.mechEmpty == true)
            {
                return false;
            }
            // Hacking tools can target an agent that has slave owners, or a hackable electronic,
            // killer robot or cop bot AI; either way the agent must be alive.
            if (otherObject.playfieldObjectAgent.slaveOwners.Count > 0 || ((otherObject.playfieldObjectAgent.electronic == true || otherObject.playfieldObjectAgent.killerRobot == true || otherObject.playfieldObjectAgent.copBot == true) && otherObject.hackable == true && otherObject.playfieldObjectAgent.isPlayer == 0))
            {
                if (otherObject.playfieldObjectAgent.dead == false)
                {
                    canUseHackingTool = true;
                }
            }
        }

        // && binds tighter than ||, so the target is a hackable, functional ObjectReal or a
        // hackable agent, and in both cases must be free of interaction and fire.
        if (item.invItemName == "Laptop" && (otherObject.hackable == true && otherObject.functional == true && otherObject.isObjectReal == true || canUseHackingTool == true) && otherObject.interactingAgent == null && otherObject.fire == null && otherObject.someoneInteracting == false && (otherObject.interactingAgent == null))
        {
            if (combineType == "Combine")
            {
                // Security is alerted unless the user is a Hacker with the super ability or has
                // HackImmediate.
                bool alertSecurity = true;
                if (agent.agentName == "Hacker" && agent.oma.superSpecialAbility == true)
                {
                    alertSecurity = false;
                }
                else if (agent.statusEffects.hasTrait("HackImmediate"))
                {
                    alertSecurity = false;
                }
                if (canUseHackingTool == true)
                {
                    item.invInterface.HideTarget();
                    otherObject.InteractFar(agent);
                    otherObject.playfieldObjectAgent.agentInteractions.LaptopHack(otherObject.playfieldObjectAgent, agent);
                    // By the same precedence, cop bots, or electronic agents that are not killer
                    // robots, start following the user, show a Search indicator unless battling or
                    // fleeing, and say GettingHacked; killer robots are hacked without that
                    // reaction.
                    if ((otherObject.playfieldObjectAgent.copBot == true || otherObject.playfieldObjectAgent.electronic == true && otherObject.playfieldObjectAgent.killerRobot == false) && (alertSecurity == true))
                    {
                        Agent securityTarget = otherObject.playfieldObjectAgent;
                        securityTarget.job = "Follow";
                        securityTarget.jobCode = jobType.Follow;
                        securityTarget.SetFollowing(agent);
                        securityTarget.relationships.StartCoroutine(securityTarget.relationships.StopFollowing("Hack", agent));
                        if (securityTarget.brain.Goals[0].goalCode != goalType.Battle && securityTarget.brain.Goals[0].goalCode != goalType.Flee)
                        {
                            gc.spawnerMain.SpawnStateIndicator(securityTarget, "Search");
                        }
                        securityTarget.SayDialogue("GettingHacked");
                    }
                } else
                {
                    item.invInterface.HideTarget();
                    otherObject.InteractFar(agent);
                    ((ObjectReal)otherObject).LaptopHack(agent);
                }
            }

            return true;
        }

        // Same rules as the laptop except fire is not checked, and the tool is recorded in
        // interactingUsingItem.
        if (item.invItemName == "HackingTool" && (otherObject.hackable == true && otherObject.functional == true && otherObject.isObjectReal == true || canUseHackingTool == true) && otherObject.interactingAgent == null && otherObject.someoneInteracting == false)
        {
            if (combineType == "Combine")
            {
                bool alertSecurity = true;
                if (agent.agentName == "Hacker" && agent.oma.superSpecialAbility == true)
                {
                    alertSecurity = false;
                } else if (agent.statusEffects.hasTrait("HackImmediate"))
                {
                    alertSecurity = false;
                }
                if (canUseHackingTool == true)
                {
                    item.invInterface.HideTarget();
                    otherObject.InteractFar(agent);
                    otherObject.playfieldObjectAgent.agentInteractions.HackingToolHack(otherObject.playfieldObjectAgent, agent);
                    agent.interactingUsingItem = item;
                    if ((otherObject.playfieldObjectAgent.copBot == true || otherObject.playfieldObjectAgent.electronic == true && otherObject.playfieldObjectAgent.killerRobot == false) && (alertSecurity == true))
                    {
                        Agent securityTarget = otherObject.playfieldObjectAgent;
                        securityTarget.job = "Follow";
                        securityTarget.jobCode = jobType.Follow;
                        securityTarget.SetFollowing(agent);
                        securityTarget.relationships.StartCoroutine(securityTarget.relationships.StopFollowing("Hack", agent));
                        if (securityTarget.brain.Goals[0].goalCode != goalType.Battle && securityTarget.brain.Goals[0].goalCode != goalType.Flee)
                        {
                            gc.spawnerMain.SpawnStateIndicator(securityTarget, "Search");
                        }
                        securityTarget.SayDialogue("GettingHacked");
                    }
                } else
                {
                    item.invInterface.HideTarget();
                    otherObject.InteractFar(agent);
                    ((ObjectReal)otherObject).HackingToolHack(agent);
                    agent.interactingUsingItem = item;
                }
            }

            return true;
        }

        // Remote controls work only on hackable, functional ObjectReal objects: the object's name
        // is shown in world space and its switch link is operated. The remote is not consumed.
        if (item.invItemName == "RemoteControl" && otherObject.hackable == true && otherObject.functional == true && otherObject.isObjectReal == true)
        {
            if (combineType == "Combine")
            {
                Debug.Log("Hacked!");

                item.invInterface.HideTarget();

                agent.worldSpaceGUI.ShowObjectNameDisplay();
                agent.worldSpaceGUI.objectNameDisplayText.text = otherObject.GetComponent<ObjectReal>().objectRealRealName;

                otherObject.GetComponent<ObjectReal>().SwitchLinkOperate(null, null, agent);
            }

            return true;
        }

         // Hypnotizer needs a living, visible AI agent other than the user that is neither
         // Friendly nor Aligned toward them and does not resist mind control; one Hypnotizer from
         // the user's database is spent. A target failing any test falls through to later rules
         // and finally false.
         if (item.invItemName == "Hypnotizer" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (agent != otherAgent)
            {
                if (otherAgent.dead == false)
                {
                    Relationship rel = otherAgent.relationships.GetRelationship(agent);
                    if (otherAgent.isPlayer == 0)
                    {
                        if (rel.relType != "Friendly" && rel.relType != "Aligned" && otherAgent.preventsMindControl == false && otherAgent.invisible == false)
                        {
                            if (combineType == "Combine")
                            {
                                item.invInterface.HideTarget();
                                item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("Hypnotizer"), 1);
                                otherAgent.agentInteractions.UseHypnotizer(otherAgent, agent);

                            }

                            return true;
                        }
                    }



                }

            }



        }


        // Hypnotizer2 differs only in accepting Friendly targets; Aligned ones are still refused.
        if (item.invItemName == "Hypnotizer2" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (agent != otherAgent)
            {
                if (otherAgent.dead == false)
                {
                    Relationship rel = otherAgent.relationships.GetRelationship(agent);
                    if (otherAgent.isPlayer == 0)
                    {
                        if (rel.relType != "Aligned" && otherAgent.preventsMindControl == false && otherAgent.invisible == false)
                        {
                            if (combineType == "Combine")
                            {
                                item.invInterface.HideTarget();
                                item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("Hypnotizer2"), 1);
                                otherAgent.agentInteractions.UseHypnotizer2(otherAgent, agent);

                            }

                            return true;
                        }
                    }



                }

            }



        }

        // Body swapping needs a living, visible AI agent other than the user that is not a
        // prisoner and can be mind controlled, with Aliens allowed regardless. Thief tool traits
        // may spare the item with the same 80 and 40 luck rolls as WallBypasser.
        if (item.invItemName == "BodySwapper" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (agent != otherAgent)
            {
                if (otherAgent.dead == false && otherAgent.prisoner == 0)
                {
                    Relationship rel = otherAgent.relationships.GetRelationship(agent);
                    if (otherAgent.isPlayer == 0)
                    {
                        if (otherAgent.preventsMindControl == false || otherAgent.agentName == "Alien")
                        {
                            if (otherAgent.invisible == false)
                            {
                                if (combineType == "Combine")
                                {
                                    item.invInterface.HideTarget();
                                    bool consumeItem = true;
                                    if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
                                    {
                                        if (gc.percentChance(agent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
                                        {
                                            consumeItem = false;
                                        }
                                    }
                                    else if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract"))
                                    {
                                        if (gc.percentChance(agent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
                                        {
                                            consumeItem = false;
                                        }
                                    }

                                    if (consumeItem)
                                    {
                                        item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("BodySwapper"), 1);
                                    }


                                    otherAgent.agentInteractions.UseBodySwapper(otherAgent, agent);

                                }

                                return true;
                            }

                        }
                    }



                }

            }



        }

        // Haterator has no self or relationship check: any living, visible AI agent that allows
        // mind control is valid.
        if (item.invItemName == "Haterator" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (otherAgent.isPlayer == 0)
            {
                if (otherAgent.preventsMindControl == false && otherAgent.invisible == false && otherAgent.dead == false)
                {
                    if (combineType == "Combine")
                    {
                        item.invInterface.HideTarget();
                        item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("Haterator"), 1);
                        otherAgent.agentInteractions.UseHaterator(otherAgent, agent);

                    }

                    return true;
                }

            }
        }

        // Walkie-talkies need an ordinary AI target: not an enforcer, prisoner, invisible or
        // Mayor. The use also needs an enforcer AI within 17 units of the user; without one the
        // agent refuses, but the target still counts as valid and true is returned.
        if (item.invItemName == "WalkieTalkie" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (agent != otherAgent)
            {
                if (otherAgent.dead == false)
                {
                    Relationship rel = otherAgent.relationships.GetRelationship(agent);
                    if (otherAgent.isPlayer == 0)
                    {
                        if (otherAgent.enforcer == false && otherAgent.prisoner == 0 && otherAgent.invisible == false && otherAgent.agentName != "Mayor")
                        {
                            if (combineType == "Combine")
                            {
                                List<Agent> securityAgents = new List<Agent>();
                                for (int j = 0; j < gc.agentList.Count; j++)
                                {
                                    Agent otherAgent2 = gc.agentList[j];
                                    if (otherAgent2.enforcer == true && otherAgent2.isPlayer == 0 && Vector2.Distance(otherAgent2.tr.position, agent.tr.position) < 17)
                                    {
                                        securityAgents.Add(otherAgent2);
                                    }
                                }
                                if (securityAgents.Count > 0)
                                {
                                    item.invInterface.HideTarget();
                                    item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("WalkieTalkie"), 1);
                                    otherAgent.agentInteractions.UseWalkieTalkie(otherAgent, agent);
                                } else
                                {
                                    agent.SayDialogue("CantUseWalkieTalkie");
                                    gc.audioHandler.Play(agent, "CantDo");
                                }

                            }

                            return true;
                        }

                    }
                }

            }
        }

        // Takes all ammo from an AI agent holding a projectile weapon and gives a quarter of its
        // fill ratio to each of the user's refillable real guns. A target at 6 of 12 shots gives
        // 0.5, so a gun with maxAmmo 30 gains (int)(30 × 0.125) = 3, capped at its maximum.
        if (item.invItemName == "AmmoStealer" && otherObject.playfieldObjectType == "Agent" && otherObject.someoneInteracting == false)
        {
            Agent otherAgent = (Agent)otherObject;
            if (otherAgent.inventory.equippedWeapon.itemType == "WeaponProjectile" && otherAgent.invisible == false && otherAgent.dead == false && otherAgent != agent && otherAgent.isPlayer == 0)
            {
                if (combineType == "Combine")
                {
                    otherAgent.agentInteractions.UseAmmoStealer(otherAgent, agent);
                    InvItem otherAgentsGun = otherAgent.inventory.equippedWeapon;
                    float percent = (float)otherAgentsGun.invItemCount / (float)otherAgentsGun.maxAmmo;
                    otherAgent.inventory.SubtractFromItemCount(otherAgentsGun, otherAgentsGun.invItemCount);
                    foreach (InvItem gun in agent.agentInvDatabase.InvItemList)
                    {
                        if (gun.itemType == "WeaponProjectile" && gun.noRefills == false && !gun.Categories.Contains("NotRealWeapons"))
                        {
                            int extraAmmo = (int)(gun.maxAmmo * (percent / 4));
                            gc.mainGUI.invInterface.DirtySlots();
                            gun.invItemCount += extraAmmo;
                            if (gun.invItemCount > gun.maxAmmo)
                            {
                                gun.invItemCount = gun.maxAmmo;
                            }
                        }
                    }

                    gc.audioHandler.Play(otherObject, "Hack");
                    otherAgent.SpawnParticleEffect("Spawn", otherObject.tr.position);
                    item.invInterface.HideTarget();
                    item.database.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AmmoStealer"), 1);
                }

                return true;
            }
        }


        return false;



    }

    /// <summary>
    /// Decides whether item can combine with otherItem and, for combineType "Combine", performs it.
    /// Rules are tried in order and the first match returns true; false means no combination
    /// applies.
    /// </summary>
    public bool CombineItems(InvItem item, Agent agent, InvItem otherItem, int slotNum, string combineType)
    {
        MyStart();

        // Identical stackable items are accepted, syringes only when their first contents match.
        // This method just plays the sound for controllers and puts the dragged item back; it
        // moves no counts.
        if (item.invItemName == otherItem.invItemName && item.stackable == true)
        {
            if (item.invItemName == "Syringe")
            {
                if (item.contents[0] != otherItem.contents[0])
                {
                    return false;
                }
             
            }

            if (combineType == "Combine")
            {
                if (agent.controllerType != "Keyboard")
                {
                    gc.audioHandler.Play(agent, "BeginCombine");
                }
                otherItem.agent.mainGUI.invInterface.PutDraggedItemBack();
            }
            return true;
        }

        // Silencers fit projectile weapons that do not have one yet, except the listed names; one
        // Silencer is spent.
        if (item.invItemName == "Silencer" && otherItem.itemType == "WeaponProjectile" && otherItem.contents.Contains("Silencer") == false && item.invItemName != "TranquilizerGun" && otherItem.invItemName != "TranquilizerGun" && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer" && otherItem.invItemName != "Flamethrower" && otherItem.invItemName != "GhostGibber" && otherItem.invItemName != "LeafBlower" && otherItem.invItemName != "FireExtinguisher" && otherItem.invItemName != "ResearchGun")
        {
            if (combineType == "Combine")
            {
                otherItem.contents.Add("Silencer");
                agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("Silencer"), 1);
              

                agent.mainGUI.invInterface.HideDraggedItem();
                agent.mainGUI.invInterface.HideTarget();

                gc.audioHandler.Play(agent, "CombineItem");
            }

            return true;
        }

        // Loads a syringe or a drug consumable into a water pistol, replacing whatever it held.
        // Controllers load the first WaterPistol found in the inventory rather than item.
        if (item.invItemName == "WaterPistol")
        {
            if (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs")))
            {
                if (combineType == "Combine")
                {
                    item.contents.Clear();


                    InvItem usableWaterPistol = item;
                    if (agent.controllerType != "Keyboard")
                    {
                        usableWaterPistol = agent.inventory.FindItem("WaterPistol");
                    }

                    // Syringe and cocktail contents go in unidentified; a drug's own statusEffect
                    // goes in identified.
                    if (otherItem.invItemName == "Syringe" || otherItem.invItemName == "Cocktail")
                    {
                        AddToWaterPistol(usableWaterPistol, agent, otherItem.contents[0], false, false);
                    }
                    else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))
                    {
                        AddToWaterPistol(usableWaterPistol, agent, otherItem.statusEffect, true, false);
                    }


                    // Armor, charged items and non-thrown weapons use invItemCount for something
                    // other than stack size (the doublers below set it to 200 and guns gain ammo
                    // through it), so they are destroyed whole; anything else loses one from the
                    // stack. FoodProcessor, AmmoProcessor, BombMaker, DrinkMixer and
                    // PortableSellOMatic consume their input the same way.
                    if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges == true || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
                    {
                        agent.agentInvDatabase.DestroyItem(otherItem);
                    }
                    else
                    {
                        agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
                    }

                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");
                }
                return true;
            }
        }

        // Identifies a syringe's first content unless the agent has IdentifyScience or that
        // content is already in gc.syringesIdentified. item is always the wand in this rule, so
        // otherItem2 is the syringe.
        if (item.invItemName == "IdentifyWand" && otherItem.invItemName == "Syringe" && agent.statusEffects.hasTrait("IdentifyScience") == false)
        {
            bool goodToCombine = true;
            InvItem otherItem2;
            if (item.invItemName == "IdentifyWand")
            {
                otherItem2 = otherItem;
            } else
            {
                otherItem2 = item;
            }

            if (gc.syringesIdentified.Contains(otherItem2.contents[0]))
            {
                goodToCombine = false;
            }

            if (goodToCombine)
            {
                if (combineType == "Combine")
                {
                    agent.statusEffects.IdentifySyringe(otherItem2.contents[0]);
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("IdentifyWand"), 1);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");
                }
                return true;
            }
        }

        // Marks an unidentified cocktail as identified; an already identified one falls through.
        // One wand is spent.
        if (item.invItemName == "IdentifyWand" && otherItem.invItemName == "Cocktail")
        {
            InvItem otherItem3;
            if (item.invItemName == "IdentifyWand")
            {
                otherItem3 = otherItem;
            }
            else
            {
                otherItem3 = item;
            }

            if (otherItem3.identifiedContents == false)
            {
                if (combineType == "Combine")
                {
                    otherItem3.identifiedContents = true;
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("IdentifyWand"), 1);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");
                }
                return true;
            }
        }

        // Adds AccuracyMod once per weapon. If item is itself flagged isWeapon it records the mod
        // and goes into slotNum through ReplaceItem; otherwise the target weapon records it and
        // one AccuracyMod is spent.
        if (item.invItemName == "AccuracyMod" && otherItem.itemType == "WeaponProjectile" && otherItem.contents.Contains("AccuracyMod") == false && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer" && otherItem.invItemName != "ResearchGun")
        {
            if (combineType == "Combine")
            {
                if (item.isWeapon == true)
                {
                    item.contents.Add("AccuracyMod");
                    agent.inventory.ReplaceItem(agent.mainGUI.invInterface.draggedInvItem, slotNum);
                    agent.mainGUI.invInterface.HideDraggedItem();
                }
                else if (otherItem.isWeapon == true)
                {
                    otherItem.contents.Add("AccuracyMod");
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AccuracyMod"), 1);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");

                }
                if (gc.levelType == "Tutorial")
                {
                    gc.tutorial.CombineItems();
                }
            }

            return true;
        }

        // Raises maxAmmo and itemValue by 40 percent, truncated: maxAmmo 12 becomes (int)16.8 = 16
        // and itemValue 50 becomes 70. The contents check keeps the mod from going on the same
        // weapon twice.
        if (item.invItemName == "AmmoCapacityMod" && otherItem.itemType == "WeaponProjectile" && otherItem.contents.Contains("AmmoCapacityMod") == false && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer" && item.invItemName != "OilContainer" && item.invItemName != "Taser" && otherItem.invItemName != "Taser" && item.invItemName != "ResearchGun" && otherItem.invItemName != "ResearchGun")
        {
            if (combineType == "Combine")
            {
                if (item.isWeapon == true)
                {
                    item.contents.Add("AmmoCapacityMod");
                    agent.inventory.ReplaceItem(agent.mainGUI.invInterface.draggedInvItem, slotNum);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    item.maxAmmo = (int)(item.maxAmmo * 1.4f);
                    item.itemValue = (int)(item.itemValue * 1.4f);
                }
                else if (otherItem.isWeapon == true)
                {
                    otherItem.contents.Add("AmmoCapacityMod");
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AmmoCapacityMod"), 1);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");
                    otherItem.maxAmmo = (int)(otherItem.maxAmmo * 1.4f);
                    otherItem.itemValue = (int)(otherItem.itemValue * 1.4f);
                }
            }

            return true;
        }

        // Rate-of-fire mods skip weapons that are already rapidFire.
        if (item.invItemName == "RateOfFireMod" && otherItem.itemType == "WeaponProjectile" && otherItem.contents.Contains("RateOfFireMod") == false && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer" && item.invItemName != "Taser" && otherItem.invItemName != "Taser" && item.rapidFire == false && otherItem.rapidFire == false && item.invItemName != "ResearchGun" && otherItem.invItemName != "ResearchGun")
        {
            if (combineType == "Combine")
            {
                if (item.isWeapon == true)
                {
                    item.contents.Add("RateOfFireMod");
                    agent.inventory.ReplaceItem(agent.mainGUI.invInterface.draggedInvItem, slotNum);
                    agent.mainGUI.invInterface.HideDraggedItem();
                }
                else if (otherItem.isWeapon == true)
                {
                    otherItem.contents.Add("RateOfFireMod");
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("RateOfFireMod"), 1);
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();

                    gc.audioHandler.Play(agent, "CombineItem");
                }

            }

            return true;
        }

        // Rubber bullets fit only Pistol, Shotgun, MachineGun and Revolver; other guns fall
        // through to later rules.
        if (item.invItemName == "RubberBulletsMod" && otherItem.itemType == "WeaponProjectile" && otherItem.contents.Contains("RubberBulletsMod") == false)
        {
            if (item.invItemName == "Pistol" || item.invItemName == "Shotgun" || item.invItemName == "MachineGun" || item.invItemName == "Revolver" || otherItem.invItemName == "Pistol" || otherItem.invItemName == "Shotgun" || otherItem.invItemName == "MachineGun" || otherItem.invItemName == "Revolver")
            {
                if (combineType == "Combine")
                {
                    if (item.isWeapon == true)
                    {
                        item.contents.Add("RubberBulletsMod");
                        agent.inventory.ReplaceItem(agent.mainGUI.invInterface.draggedInvItem, slotNum);
                        agent.mainGUI.invInterface.HideDraggedItem();
                    }
                    else if (otherItem.isWeapon == true)
                    {
                        otherItem.contents.Add("RubberBulletsMod");
                        agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("RubberBulletsMod"), 1);
                        agent.mainGUI.invInterface.HideDraggedItem();
                        agent.mainGUI.invInterface.HideTarget();

                        gc.audioHandler.Play(agent, "CombineItem");
                    }

                }

                return true;
            }
        }

        // Turns a syringe or drug into a new Cocktail. A Cocktail that passes the drug test is
        // refused with CantDo. The source is unequipped if equipped, then consumed; the mixer
        // itself is not spent.
        if (item.invItemName == "DrinkMixer")
        {
            if (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs")))
            {

                if (combineType == "Combine")
                {

                    if (otherItem.invItemName == "Cocktail")
                    {
                        gc.audioHandler.Play(agent, "CantDo");

                    } else
                    {

                        if (agent.agentInvDatabase.equippedWeapon == otherItem)
                        {
                            agent.agentInvDatabase.UnequipWeapon();
                        }
                        else if (agent.agentInvDatabase.equippedArmor == otherItem)
                        {
                            agent.agentInvDatabase.UnequipArmor();
                        }
                        else if (agent.agentInvDatabase.equippedArmorHead == otherItem)
                        {
                            agent.agentInvDatabase.UnequipArmorHead();
                        }


                        if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges == true || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
                        {
                            agent.agentInvDatabase.DestroyItem(otherItem);
                        }
                        else
                        {
                            agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
                        }

                        // SetupDetails runs before the contents are set; contents are then cleared
                        // and refilled with the single effect.
                        InvItem itemPut = new InvItem();
                        itemPut.invItemName = "Cocktail";

                        itemPut.invItemCount = 1;
                        itemPut.contents.Clear();
                        itemPut.SetupDetails(false);



                        if (otherItem.invItemName == "Syringe")
                        {
                            itemPut.contents.Clear();

                            itemPut.contents.Add(otherItem.contents[0]);

                            // A syringe's effect counts as identified when it is already in
                            // gc.syringesIdentified, the agent has IdentifyScience, or the syringe
                            // itself was identified.
                            if (gc.syringesIdentified.Contains(otherItem.contents[0]) || agent.statusEffects.hasTrait("IdentifyScience") || otherItem.identifiedContents)
                            {
                                itemPut.identifiedContents = true;
                            }

                        }
                        else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))
                        {
                            itemPut.contents.Clear();
                            itemPut.contents.Add(otherItem.statusEffect);
                            itemPut.identifiedContents = true;
                        }

                        agent.inventory.AddItemOrDrop(itemPut);

                        gc.audioHandler.Play(agent, "CombineItem");
                    }
                }
                return true;
            }
        }

        // Grinds a droppable, non-food, non-quest item with nonzero value into one Fud; Money and
        // BananaPeel are excluded. One processor is spent unless the NoLimits challenge is on.
        if (item.invItemName == "FoodProcessor" && !otherItem.Categories.Contains("Food") && otherItem.questItem == false && otherItem.invItemName != "Money" && otherItem.invItemName != "BananaPeel" && item != otherItem && otherItem.CantDrop(agent) == false && otherItem.itemValue != 0)
        {
            if (combineType == "Combine")
            {

                InvItem invItem2 = agent.agentInvDatabase.FindItem("FoodProcessor");
                InvItem otherItem2;
                if (item.invItemName == "FoodProcessor")
                {
                    otherItem2 = otherItem;
                } else
                {
                    otherItem2 = item;
                }
                if (agent.agentInvDatabase.equippedWeapon == otherItem2)
                {
                    agent.agentInvDatabase.UnequipWeapon();
                }
                else if (agent.agentInvDatabase.equippedArmor == otherItem2)
                {
                    agent.agentInvDatabase.UnequipArmor();
                }
                else if (agent.agentInvDatabase.equippedArmorHead == otherItem2)
                {
                    agent.agentInvDatabase.UnequipArmorHead();
                }


                if (otherItem2.isArmor || otherItem2.isArmorHead ||otherItem2.hasCharges == true || (otherItem2.isWeapon && otherItem2.itemType != "WeaponThrown"))
                {
                    agent.agentInvDatabase.DestroyItem(otherItem2);
                } else
                {
                    agent.agentInvDatabase.SubtractFromItemCount(otherItem2, 1);
                }

                if (gc.challenges.Contains("NoLimits")  == false)
                {
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("FoodProcessor"), 1);
                }


                // invItem2 was looked up before the subtraction and is read after it; once its
                // count is 0 or less the drag and target UI are hidden.
                if (invItem2.invItemCount <= 0)
                {
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();
                }

                InvItem food = new InvItem();
                food.invItemName = "Fud";

                food.invItemCount = 1;
                food.contents.Clear();
                food.SetupDetails(false);

                if (otherItem.invItemName == "FoodProcessor")
                {
                    agent.inventory.AddItemOrDrop(food);
                    agent.mainGUI.invInterface.HideDraggedItem();

                }
                else
                {
                    agent.inventory.AddItemOrDrop(food);
                }
                gc.audioHandler.Play(agent, "CombineItem");
            }

            return true;
        }

        // Turns an item into ammo for every refillable real gun. Without such a gun the agent
        // refuses and nothing is consumed.
        if (item.invItemName == "AmmoProcessor" && item.itemType != "WeaponProjectile" && otherItem.questItem == false && otherItem.invItemName != "Money" && item != otherItem && otherItem.CantDrop(agent) == false && otherItem.itemValue != 0)
        {
            if (combineType == "Combine")
            {

                bool hasRightGun = false;

                foreach (InvItem gun in agent.agentInvDatabase.InvItemList)
                {
                    if (gun.itemType == "WeaponProjectile" && gun.noRefills == false && !gun.Categories.Contains("NotRealWeapons"))
                    {
                        hasRightGun = true;

                        break;
                    }
                }

                if (hasRightGun)
                {
                    InvItem invItem2 = agent.agentInvDatabase.FindItem("AmmoProcessor");
                    InvItem otherItem2;
                    if (item.invItemName == "AmmoProcessor")
                    {
                        otherItem2 = otherItem;
                    }
                    else
                    {
                        otherItem2 = item;
                    }
                    if (agent.agentInvDatabase.equippedWeapon == otherItem2)
                    {
                        agent.agentInvDatabase.UnequipWeapon();
                    }
                    else if (agent.agentInvDatabase.equippedArmor == otherItem2)
                    {
                        agent.agentInvDatabase.UnequipArmor();
                    }
                    else if (agent.agentInvDatabase.equippedArmorHead == otherItem2)
                    {
                        agent.agentInvDatabase.UnequipArmorHead();
                    }


                    if (otherItem2.isArmor || otherItem2.isArmorHead || otherItem2.hasCharges == true || (otherItem2.isWeapon && otherItem2.itemType != "WeaponThrown"))
                    {
                        agent.agentInvDatabase.DestroyItem(otherItem2);
                    }
                    else
                    {
                        agent.agentInvDatabase.SubtractFromItemCount(otherItem2, 1);
                    }

                    if (gc.challenges.Contains("NoLimits") == false)
                    {
                        agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AmmoProcessor"), 1);
                    }

                
                    if (invItem2.invItemCount <= 0)
                    {
                        agent.mainGUI.invInterface.HideDraggedItem();
                        agent.mainGUI.invInterface.HideTarget();
                    }
                    // The input's value over 150, clamped to 0..1, is the refill fraction. Value
                    // 75 gives 0.5, so a 12-shot gun gains 6; value 300 clamps to 1 and fills it;
                    // value 5 gives 0.4 shots, cast to 0 and raised to the minimum of 1.
                    float val = Mathf.Clamp01(((float)otherItem2.itemValue / (float)150));
                    // slotNumThis tracks the position in InvItemList and rises for every item, so
                    // EquipItemAnim plays on the gun just refilled.
                    int slotNumThis = 0;
                    foreach (InvItem gun in agent.agentInvDatabase.InvItemList)
                    {
                        if (gun.itemType == "WeaponProjectile" && gun.noRefills == false && !gun.Categories.Contains("NotRealWeapons"))
                        {
                            int extraAmmo = Mathf.Clamp((int)(gun.maxAmmo * val), 1, 1000);
                            gc.mainGUI.invInterface.DirtySlots();
                            gun.invItemCount += extraAmmo;
                            if (gun.invItemCount > gun.maxAmmo)
                            {
                                gun.invItemCount = gun.maxAmmo;
                            }
                            agent.agentInvDatabase.StartCoroutine(agent.agentInvDatabase.EquipItemAnim(agent.agentInvDatabase.InvItemList[slotNumThis]));
                        }
           
                        slotNumThis++;
                    }
                    

                    if (otherItem.invItemName == "AmmoProcessor")
                    {
                        agent.mainGUI.invInterface.HideDraggedItem();
                    }
                    gc.audioHandler.Play(agent, "CombineItem");
                } else
                {
                    agent.SayDialogue("CantUseAmmoProcessor");
                    gc.audioHandler.Play(agent, "CantDo");
                    agent.mainGUI.invInterface.HideDraggedItem();
                    agent.mainGUI.invInterface.HideTarget();
                }
                
            }

            return true;
        }

        // Converts item value into remote bombs. The BombMaker's invItemCount stores progress: the
        // input's determineMoneyCost value is added and every full 100 makes one RemoteBomb. With
        // 40 stored and 130 added, 170 makes one bomb and leaves 70.
        if (item.invItemName == "BombMaker" && otherItem.questItem == false && otherItem.invItemName != "Money" && otherItem.invItemName != "RemoteBomb" && otherItem.invItemName != "BombTrigger" && item != otherItem && otherItem.CantDrop(agent) == false && otherItem.itemValue != 0 && item != otherItem)
        {
            if (combineType == "Combine")
            {

                InvItem otherItem2;
                InvItem invItem2 = agent.agentInvDatabase.FindItem("BombMaker");
                if (item.invItemName == "BombMaker")
                {
                    otherItem2 = otherItem;
                } else
                {
                    otherItem2 = item;
                }
                if (agent.agentInvDatabase.equippedWeapon == otherItem2)
                {
                    agent.agentInvDatabase.UnequipWeapon();
                }
                else if (agent.agentInvDatabase.equippedArmor == otherItem2)
                {
                    agent.agentInvDatabase.UnequipArmor();
                }
                else if (agent.agentInvDatabase.equippedArmorHead == otherItem2)
                {
                    agent.agentInvDatabase.UnequipArmorHead();
                }


                if (otherItem2.isArmor || otherItem2.isArmorHead || otherItem2.hasCharges == true || (otherItem2.isWeapon && otherItem2.itemType != "WeaponThrown"))
                {
                    agent.agentInvDatabase.DestroyItem(otherItem2);
                }
                else
                {
                    agent.agentInvDatabase.SubtractFromItemCount(otherItem2, 1);
                }

                int numMade = 0;
                
                int bombCount = invItem2.invItemCount;
                bombCount += agent.determineMoneyCost(otherItem2, otherItem2.itemValue, "BombMaker");

                while (bombCount >= 100)
                {
                    bombCount -= 100;
                    numMade++;
                }

                invItem2.invItemCount = bombCount;

 
                for (int i = 0; i < numMade; i++)
                {

                    InvItem bomb = new InvItem();
                    bomb.invItemName = "RemoteBomb";

                    bomb.invItemCount = 1;
                    bomb.contents.Clear();
                    bomb.SetupDetails(false);
                    if (otherItem.invItemName == "BombMaker")
                    {
                        agent.inventory.AddItemOrDrop(bomb);
                    }
                    else
                    {
                        agent.inventory.AddItemOrDrop(bomb);
                    }

                }


                gc.audioHandler.Play(agent, "CombineItem");
            }

            return true;
        }


        // Sells an item on the spot for Money worth determineMoneyCostSelling. If the item is the
        // agent's bigQuestTarget1 the quest points are added, directly on the server or by command
        // from a client.
        if (item.invItemName == "PortableSellOMatic" && otherItem.questItem == false && otherItem.invItemName != "Money" && otherItem.itemValue != 0 && item != otherItem && otherItem.CantDrop(agent) == false)
        {
            if (combineType == "Combine")
            {

                if (agent.agentInvDatabase.equippedWeapon == otherItem)
                {
                        agent.agentInvDatabase.UnequipWeapon();
                }
                else if (agent.agentInvDatabase.equippedArmor == otherItem)
                {
                        agent.agentInvDatabase.UnequipArmor();
                } else if (agent.agentInvDatabase.equippedArmorHead == otherItem)
                {
                    agent.agentInvDatabase.UnequipArmorHead();
                }
                    


                if (otherItem.invItemName == agent.oma.bigQuestTarget1)
                {

                    if (gc.serverPlayer)
                    {
                        gc.quests.AddBigQuestPoints(agent, otherItem, "SellItem");
                    }
                    else
                    {
                        gc.playerAgent.objectMult.CallCmdAddBigQuestPoints("SellItem");
                    }
                }

                if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges == true || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
                {
                    agent.agentInvDatabase.DestroyItem(otherItem);
                }
                else
                {
                    agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
                }


                InvItem itemPut = new InvItem();
                itemPut.invItemName = "Money";

                itemPut.invItemCount = agent.determineMoneyCostSelling(otherItem, otherItem.itemValue, "PortableSellOMatic");
                itemPut.ItemSetup();


                agent.inventory.AddItemOrDrop(itemPut);

                gc.audioHandler.Play(agent, "BuyItem");
            }

            return true;
        }

        // Sets an armor piece's count to 200, not double its current value. Armor whose initCount
        // is 1 is refused.
        if (item.invItemName == "ArmorDurabilityDoubler")
        {
            if (otherItem.isArmor || otherItem.isArmorHead)
            {
                if (otherItem.initCount != 1)
                { 
                if (combineType == "Combine")
                {

                    otherItem.invItemCount = 200;
                    agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("ArmorDurabilityDoubler"),  1);

                    if (item.invItemName == "ArmorDurabilityDoubler")
                    {
                        agent.mainGUI.invInterface.HideDraggedItem();
                        agent.mainGUI.invInterface.HideTarget();
                    } else
                    {
                        agent.mainGUI.invInterface.PutDraggedItemBack();
                    }
                    gc.audioHandler.Play(agent, "CombineItem");
                }

                return true;
                }
            }
        }

        // Sets a melee weapon's count to 200, with no check on its current value.
        if (item.invItemName == "MeleeDurabilityDoubler" && otherItem.itemType == "WeaponMelee")
        {
            if (combineType == "Combine")
            {

                otherItem.invItemCount = 200;
                agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("MeleeDurabilityDoubler"), 1);
                agent.mainGUI.invInterface.HideDraggedItem();
                agent.mainGUI.invInterface.HideTarget();

                gc.audioHandler.Play(agent, "CombineItem");
            }

            return true;
        }


        // No rule matched, so the two items do not combine.
        return false;

    }
}
