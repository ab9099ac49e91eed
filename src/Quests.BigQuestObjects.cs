/*
 * Decides whether a playfield object is a target of some player's big quest, and tags it as one.
 * CheckIfBigQuestObject walks gc.playerAgentList and switches on each qualifying player's bigQuest
 * string. The matching case tests the object's name or flags. A hit adds the object once to
 * bigQuestObjectList, sets isBigQuestObject and bigQuestType, and often writes "x" through
 * NetworkbigQuestTarget1 for the players on that quest. The Athlete, Vampire, Guard and
 * Firefighter cases first choose a level target on the server, reseeding UnityEngine.Random from
 * the level seed, the endless-level index and the player number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{
    #region CheckIfBigQuestObject
    /// <summary>
    /// Returns true as soon as one player's case claims myObject, so players later in
    /// gc.playerAgentList are not examined in that call. A case that breaks passes control on to
    /// the next player. Claiming changes the object and bigQuestObjectList, so this is not a pure
    /// test. Returns false when no player claims the object, or early from the default case.
    /// </summary>
    public bool CheckIfBigQuestObject(PlayfieldObject myObject)
    {
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            Agent player = gc.playerAgentList[i];
            // A player is considered when it is the local player, or always when this instance is
            // the server. CanHaveBigQuest gates the rest, but a player whose bigQuest is "Bouncer"
            // passes whatever CanHaveBigQuest returns.
            if ((player.localPlayer || gc.serverPlayer) && (CanHaveBigQuest(player) || player.bigQuest == "Bouncer"))
            {
                // The switch compares strings exactly, and any quest name not listed below falls
                // to the default case.
                switch (player.bigQuest)
                {
                    // A player with no big quest contributes nothing, and the loop moves on to the
                    // next player.
                    case "":
                    {
                        break;
                    }
                    // The names are crossed: a Gangbanger player's targets are agents named
                    // GangbangerB, and the GangbangerB case below targets agents named Gangbanger.
                    // The cast to Agent relies on objects with that name being agents.
                    case "Gangbanger":
                    {
                        if (!(myObject.objectName == "GangbangerB")) break;
                        Agent objectAgent = (Agent)myObject;
                        // Player-controlled agents (isPlayer nonzero) and agents already carrying
                        // an optional quest are not claimed, and the loop moves on to the next
                        // player.
                        if (objectAgent.isPlayer != 0 || objectAgent.hasOptionalQuest) break;
                        // The Contains check keeps bigQuestObjectList free of duplicates when this
                        // method runs again for the same object.
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        // On a machine where this player is not the local one, the object is
                        // flagged noBigQuestMarker, so no marker is shown for a quest that belongs
                        // to another player.
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        // The value "x" only has to be non-empty. The Athlete, Vampire, Guard,
                        // Firefighter and default cases compare bigQuestTarget1 with "" to decide
                        // whether selection or setup still has to run.
                        player.oma.NetworkbigQuestTarget1 = "x";
                        // Copies the same value to every player with the same bigQuest, this
                        // player included, so all holders of the quest see a target as set.
                        for (int j = 0; j < gc.playerAgentList.Count; j++)
                        {
                            if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                            {
                                gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                            }
                        }
                        return true;
                    }
                    // Mirror of the Gangbanger case with the names swapped: here agents named
                    // Gangbanger are the targets.
                    case "GangbangerB":
                    {
                        if (!(myObject.objectName == "Gangbanger")) break;
                        Agent objectAgent = (Agent)myObject;
                        if (objectAgent.isPlayer != 0 || objectAgent.hasOptionalQuest) break;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        player.oma.NetworkbigQuestTarget1 = "x";
                        for (int j = 0; j < gc.playerAgentList.Count; j++)
                        {
                            if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                            {
                                gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                            }
                        }
                        return true;
                    }
                    // Any of the eight listed agent kinds can become a MechPilot target. Which
                    // ones qualify depends on load state and network role, tested next.
                    case "MechPilot":
                    {
                        if (!(myObject.objectName == "Gangbanger" || myObject.objectName == "GangbangerB" || myObject.objectName == "Mafia" || myObject.objectName == "DrugDealer" || myObject.objectName == "Cannibal" || myObject.objectName == "Slavemaster" || myObject.objectName == "Thief" || myObject.objectName == "Vampire")) break;
                        Agent objectAgent = (Agent)myObject;
                        // The agent must not be a player, and rescueForQuest must be null. Beyond
                        // that, one of four cases must hold: a local player while
                        // gc.loadCompleteReally is still false; a non-local player with an agent
                        // that is not a warZoneAgent; a local player on a client with the object
                        // already marked isBigQuestObject; or an agent already flagged
                        // mechPilotTarget. Example: on the server after loading, a local MechPilot
                        // gets through only with an agent that already has mechPilotTarget set.
                        if (objectAgent.isPlayer == 0 && ((player.localPlayer && !gc.loadCompleteReally) || ((!player.localPlayer && !objectAgent.warZoneAgent) || ((player.localPlayer && !gc.serverPlayer && myObject.isBigQuestObject) || objectAgent.mechPilotTarget))) && objectAgent.rescueForQuest == null)
                        {
                            // Clients report the match but change nothing. The list, the flags,
                            // the weapon swap and the marker below are handled only on the server.
                            if (!gc.serverPlayer)
                            {
                                return true;
                            }
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            // Setting mechPilotTarget lets later calls for this agent pass the
                            // condition above through its last case, even after loading completes.
                            objectAgent.mechPilotTarget = true;
                            objectAgent.wontFlee = true;
                            // Only non-prisoners are rearmed. Any equipped weapon other than the
                            // bare "Fist" is destroyed and a random weapon is added. Pickup sounds
                            // are switched off around AddRandWeapon and back on afterwards, so the
                            // swap makes no pickup sound.
                            if (objectAgent.prisoner == 0)
                            {
                                if (objectAgent.agentInvDatabase.equippedWeapon.invItemName != "Fist")
                                {
                                    objectAgent.agentInvDatabase.DestroyItem(objectAgent.agentInvDatabase.equippedWeapon);
                                }
                                objectAgent.inventory.DontPlayPickupSounds(true);
                                objectAgent.inventory.AddRandWeapon();
                                objectAgent.inventory.DontPlayPickupSounds(false);
                            }
                            // Scans all players for a local one holding the MechPilot quest. Only
                            // then are the marker display flags set on this machine.
                            bool mechPilotIsLocalPlayer = false;
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == "MechPilot" && gc.playerAgentList[j].localPlayer)
                                {
                                    mechPilotIsLocalPlayer = true;
                                    break;
                                }
                            }
                            // hideMarker ends up true when the agent has no questObjectMarker yet,
                            // or when its marker has colorInvis set. In either case a big quest
                            // marker is arranged below. An agent with a visible marker skips this
                            // block.
                            bool hideMarker = false;
                            if (objectAgent.questObjectMarker == null)
                            {
                                hideMarker = true;
                            }
                            else if (objectAgent.questObjectMarker.colorInvis)
                            {
                                hideMarker = true;
                            }
                            if (hideMarker)
                            {
                                // showBigQuestMarker, bigQuestMarkerAlwaysSeen and
                                // bigQuestMarkerMustBeDiscovered are set together, and only when
                                // the MechPilot player is local here.
                                if (mechPilotIsLocalPlayer)
                                {
                                    myObject.showBigQuestMarker = true;
                                    myObject.bigQuestMarkerAlwaysSeen = true;
                                    myObject.bigQuestMarkerMustBeDiscovered = true;
                                }
                                // In multiplayer the marker is also requested by RPC through the
                                // local player's objectMult, naming the agent by objectNetID, so
                                // the other machines can create it.
                                if (gc.multiplayerMode)
                                {
                                    Debug.Log("MULT " + myObject);
                                    gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(myObject.objectNetID, "MechPilot", false);
                                }
                            }
                            player.oma.NetworkbigQuestTarget1 = "x";
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                            return true;
                        }
                        break;
                    }
                    // Only imprisoned gorillas count: an agent with prisoner 0 is rejected, as are
                    // player agents and agents with an optional quest.
                    case "Gorilla":
                    {
                        if (!(myObject.objectName == "Gorilla")) break;
                        Agent objectAgent = (Agent)myObject;
                        if (objectAgent.prisoner == 0 || objectAgent.isPlayer != 0 || objectAgent.hasOptionalQuest) break;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        player.oma.NetworkbigQuestTarget1 = "x";
                        // Unlike the Gangbanger cases, the copy to other players on this quest
                        // runs only on a multiplayer server. In single player only this player's
                        // value is set.
                        if (gc.serverPlayer && gc.multiplayerMode)
                        {
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                        }
                        return true;
                    }
                    // A Thief's targets are objects named ChestBasic or Safe without an optional
                    // quest. The name test comes before the cast to ObjectReal.
                    case "Thief":
                    {
                        if (!(myObject.objectName == "ChestBasic" || myObject.objectName == "Safe")) break;
                        ObjectReal objectObject = (ObjectReal)myObject;
                        if (myObject.hasOptionalQuest) break;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        // Here the other players' values are written only on a multiplayer server,
                        // before this player's own value is set below.
                        if (gc.serverPlayer && gc.multiplayerMode)
                        {
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                        }
                        player.oma.NetworkbigQuestTarget1 = "x";
                        return true;
                    }
                    // The Athlete target is an object kind rather than a single object. The server
                    // picks one breakable object name per player, and every object with that name
                    // is then claimed.
                    case "Athlete":
                    {
                        #region Athlete
                        // Selection runs only on the server, and only while this player's
                        // bigQuestTarget1 is still empty. Once a name is stored, later calls skip
                        // straight to the name comparison.
                        if (player.oma.bigQuestTarget1 == "" && gc.serverPlayer)
                        {
                            List<string> objectNames = new List<string> { };
                            List<int> objectCounts = new List<int> { };
                            // Builds parallel lists. objectNames holds each distinct name of a breakable
                            // object without an optional quest, and objectCounts holds that name's count
                            // at the same index.
                            for (int j = 0; j < gc.objectRealList.Count; j++)
                            {
                                ObjectReal objectObject = gc.objectRealList[j];
                                if (objectObject.breakForAthleteQuest && !objectObject.hasOptionalQuest)
                                {
                                    if (!objectNames.Contains(objectObject.objectName))
                                    {
                                        objectNames.Add(objectObject.objectName);
                                        objectCounts.Add(1);
                                    }
                                    else
                                    {
                                        // The name was seen before, so the loop finds its index
                                        // and increments the matching count. Names are unique in
                                        // objectNames, so exactly one entry is incremented.
                                        for (int k = 0; k < objectNames.Count; k++)
                                        {
                                            if (objectNames[k] == objectObject.objectName)
                                            {
                                                objectCounts[k]++;
                                            }
                                        }
                                    }
                                }
                            }
                            // With no breakable candidates the target stays empty, and no object
                            // is claimed for this Athlete player.
                            if (objectNames.Count > 0)
                            {
                                // Reseeding makes the pick repeatable. The seed is the level's
                                // randomSeedNum plus the endless-level index plus the player's
                                // isPlayer value; for example, 1000 + 3 + 1 gives 1004 for
                                // isPlayer 1, and 1005 for isPlayer 2. InitState resets the shared
                                // UnityEngine.Random state, so later random draws elsewhere also
                                // follow from this seed.
                                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + player.isPlayer);
                                bool foundThing = false;
                                int tries = 0;
                                // Three passes, each of up to 100 random draws, loosen the allowed
                                // count: first 3 to 12 objects, then 2 to 16, then at least 1.
                                // Each draw writes its name to the target at once, so a failed
                                // pass leaves its last draw there until the next pass overwrites
                                // it. Example: with Lamp at 5 and Toilet at 20, the first pass
                                // keeps drawing until Lamp comes up, a one-in-two chance each
                                // draw.
                                do
                                {
                                    // Range with int arguments excludes its upper bound, so pick
                                    // is always a valid index from 0 to objectNames.Count - 1.
                                    int pick = UnityEngine.Random.Range(0, objectNames.Count);
                                    player.oma.NetworkbigQuestTarget1 = objectNames[pick];
                                    if (objectCounts[pick] >= 3 && objectCounts[pick] <= 12)
                                    {
                                        foundThing = true;
                                    }
                                    tries++;
                                }
                                while (!foundThing && tries < 100);
                                if (!foundThing)
                                {
                                    tries = 0;
                                    do
                                    {
                                        // Second pass, reached only when no name in the 3 to 12
                                        // range was drawn in 100 tries. A name with a count of 2
                                        // or 14 would now be accepted.
                                        int pick = UnityEngine.Random.Range(0, objectNames.Count);
                                        player.oma.NetworkbigQuestTarget1 = objectNames[pick];
                                        if (objectCounts[pick] >= 2 && objectCounts[pick] <= 16)
                                        {
                                            foundThing = true;
                                        }
                                        tries++;
                                    }
                                    while (!foundThing && tries < 100);
                                    if (!foundThing)
                                    {
                                        tries = 0;
                                        do
                                        {
                                            // Every entry in objectCounts is at least 1, so this
                                            // last pass accepts its first draw. The final target
                                            // may then be a single object or a name with a very
                                            // large count.
                                            int pick = UnityEngine.Random.Range(0, objectNames.Count);
                                            player.oma.NetworkbigQuestTarget1 = objectNames[pick];
                                            if (objectCounts[pick] >= 1)
                                            {
                                                foundThing = true;
                                            }
                                            tries++;
                                        }
                                        while (!foundThing && tries < 100);
                                    }
                                }
                            }
                        }
                        // Any object whose name equals the stored target is claimed, on server and
                        // client alike. The empty check keeps objects from matching before a name
                        // has been chosen.
                        if (myObject.objectName == player.oma.bigQuestTarget1 && player.oma.bigQuestTarget1 != "")
                        {
                            ObjectReal objectObject = (ObjectReal)myObject;
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            Debug.Log("Jock Object: " + myObject);
                            return true;
                        }
                        #endregion
                        break;
                    }
                    // Soldiers target generators, named Generator or Generator2, that carry no
                    // optional quest.
                    case "Soldier":
                    {
                        if ((!(myObject.objectName == "Generator") && !(myObject.objectName == "Generator2")) || myObject.hasOptionalQuest) break;
                        ObjectReal objectObject = (ObjectReal)myObject;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        player.oma.NetworkbigQuestTarget1 = "x";
                        if (gc.serverPlayer && gc.multiplayerMode)
                        {
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                        }
                        return true;
                    }
                    // RobotPlayer targets are PowerBox objects without an optional quest. The
                    // network copy follows the Soldier case.
                    case "RobotPlayer":
                    {
                        if (!(myObject.objectName == "PowerBox") || myObject.hasOptionalQuest) break;
                        ObjectReal objectObject = (ObjectReal)myObject;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        player.oma.NetworkbigQuestTarget1 = "x";
                        if (gc.serverPlayer && gc.multiplayerMode)
                        {
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                        }
                        return true;
                    }
                    // The Vampire case picks one secret werewolf per level on the server, then
                    // claims only agents that carry the secretWerewolf flag.
                    case "Vampire":
                    {
                        #region Vampire
                        List<Agent> werewolfCandidates = new List<Agent> { };
                        bool foundVampire = false;
                        // Runs at most once per level, because gc.loadLevel.setSecretWerewolf is
                        // set at the end of this block whether or not a werewolf was found. It
                        // also needs the server and an empty target for this player.
                        if (player.oma.bigQuestTarget1 == "" && gc.serverPlayer && !gc.loadLevel.setSecretWerewolf)
                        {
                            // Levels containing a mayor get no secret werewolf. The flag below is
                            // still set, so selection is not retried.
                            if (!gc.loadLevel.LevelContainsMayor())
                            {
                                for (int j = 0; j < gc.agentList.Count; j++)
                                {
                                    Agent agent = gc.agentList[j];
                                    // A candidate is a living non-player agent that is not an
                                    // object agent, rioter, ghost, inhuman, beast, zombified or
                                    // hidden. It must also not already be a secret werewolf or an
                                    // arsonist, must not be named Assassin, Custom or Vampire, and
                                    // must have a real starting chunk. Candidates for which
                                    // QuestInvolvementFull returns true are then skipped.
                                    if (agent.isPlayer == 0 && !agent.dead && (!agent.objectAgent && !agent.oma.rioter && !agent.ghost) && (!agent.inhuman && !agent.beast && !agent.zombified && !agent.oma.hidden) && (!agent.oma.secretWerewolf && agent.agentName != "Assassin" && agent.agentName != "Custom") && (!agent.arsonist && agent.hasStartingChunkReal && agent.agentName != "Vampire"))
                                    {
                                        if (!agent.QuestInvolvementFull())
                                        {
                                            werewolfCandidates.Add(agent);
                                        }
                                    }
                                    else if (agent.oma.secretWerewolf)
                                    {
                                        // An agent that fails the filter only because it is
                                        // already a secret werewolf is registered as the target,
                                        // and counts as found so no new one is picked.
                                        if (!bigQuestObjectList.Contains(agent))
                                        {
                                            bigQuestObjectList.Add(agent);
                                        }
                                        if (!player.localPlayer)
                                        {
                                            agent.noBigQuestMarker = true;
                                        }
                                        agent.isBigQuestObject = true;
                                        agent.bigQuestType = player.bigQuest;
                                        // noBigQuestMarker is forced on whichever player is local,
                                        // so the werewolf stays unmarked for everyone, a local
                                        // Vampire player included.
                                        agent.noBigQuestMarker = true;
                                        foundVampire = true;
                                    }
                                }
                                // A new werewolf is chosen only when none exists yet and there is
                                // at least one candidate. With no candidates, this block leaves
                                // the player's target untouched.
                                if (!foundVampire && werewolfCandidates.Count > 0)
                                {
                                    // Seeded the same way as the Athlete pick, so with the same
                                    // level seed, endless-level index, player number and candidate
                                    // list, the same candidate is chosen.
                                    UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + player.isPlayer);
                                    int pick = UnityEngine.Random.Range(0, werewolfCandidates.Count);
                                    Agent werewolf = werewolfCandidates[pick];
                                    werewolf.oma.secretWerewolf = true;
                                    player.oma.NetworkbigQuestTarget1 = "x";
                                    if (!bigQuestObjectList.Contains(werewolf))
                                    {
                                        bigQuestObjectList.Add(werewolf);
                                    }
                                    if (!player.localPlayer)
                                    {
                                        werewolf.noBigQuestMarker = true;
                                    }
                                    werewolf.isBigQuestObject = true;
                                    werewolf.bigQuestType = player.bigQuest;
                                    werewolf.noBigQuestMarker = true;
                                    Debug.Log("Secret Werewolf: " + werewolf);
                                }
                            }
                            Debug.Log("Set Secret Werewolf");
                            gc.loadLevel.setSecretWerewolf = true;
                        }
                        // Only agents carrying the secretWerewolf flag are claimed, whether the
                        // flag was set in this call or earlier. Other objects fall through to the
                        // next player.
                        if (myObject.isAgent)
                        {
                            Agent agentObject = (Agent)myObject;
                            if (agentObject.oma.secretWerewolf)
                            {
                                return true;
                            }
                        }
                        #endregion
                        break;
                    }
                    // The Guard case claims agents marked guardTargetKill outright. Otherwise, on
                    // the server, it may first choose one guardTarget agent before checking the
                    // object.
                    case "Guard":
                    {
                        if (!myObject.isAgent) break;
                        Agent agentObject2 = (Agent)myObject;
                        // A guardTargetKill agent is claimed with its marker shown and always
                        // seen. Unlike the guardTarget path below, it is also added to
                        // bigQuestObjectList.
                        if (agentObject2.guardTargetKill)
                        {
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            myObject.showBigQuestMarker = true;
                            myObject.bigQuestMarkerAlwaysSeen = true;
                            player.oma.NetworkbigQuestTarget1 = "x";
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                            return true;
                        }
                        #region Guard target selection
                        // Up to three passes try to pick a guard target, each looser than the
                        // last. Pass 0 accepts only modProtectsProperty 0 and excludes agents in
                        // any main quest's target, giver or ender chunk. Pass 1 also accepts
                        // modProtectsProperty 2. Pass 2 further allows agents in a main quest's
                        // target chunk. guardCandidates gathers eligible agents, and guardChunks
                        // gathers their distinct starting chunks.
                        List<Agent> guardCandidates = new List<Agent> { };
                        List<int> guardChunks = new List<int> { };
                        bool guardTargetCheckDone = false;
                        for (int j = 0; j < 3; j++)
                        {
                            // A pass is skipped once an existing guard target was found, once any
                            // pass has gathered candidates, once this player has a target, or on a
                            // client. So at most one pass gathers candidates.
                            if (guardTargetCheckDone || guardCandidates.Count != 0 || player.oma.bigQuestTarget1 != "" || !gc.serverPlayer)
                            {
                                continue;
                            }
                            // No guard target is chosen on levels with a mayor, on WarZone levels
                            // with levelTheme 2, or on Lockdown and Ooze levels.
                            if (!gc.loadLevel.LevelContainsMayor() && !(gc.levelFeeling == "WarZone" && gc.levelTheme == 2) && gc.levelFeeling != "Lockdown" && gc.levelFeeling != "Ooze")
                            {
                                base.StartCoroutine(InitialGuardTargetCheck());
                                for (int k = 0; k < gc.agentList.Count; k++)
                                {
                                    Agent agent = gc.agentList[k];
                                    // A candidate must be a living non-player agent with an owner
                                    // (ownerID nonzero) and a real starting chunk that is not a
                                    // SlaveShop. It must not be an object agent, rioter, ghost,
                                    // inhuman, beast, zombified, hidden, arsonist, secret werewolf
                                    // or existing guard target, and must not be named Assassin,
                                    // Custom, Cannibal, Guard, Guard2 or Bouncer.
                                    // modProtectsProperty must be 0, or 2 from the second pass on.
                                    if (agent.isPlayer == 0 && !agent.dead && (!agent.objectAgent && !agent.oma.rioter && !agent.ghost) && (!agent.inhuman && !agent.beast && !agent.zombified && !agent.oma.hidden) && (!agent.oma.guardTarget && agent.agentName != "Assassin" && agent.agentName != "Custom") && (!(agent.agentName == "Cannibal") && !(agent.agentName == "Guard") && agent.agentName != "Guard2") && !(agent.agentName == "Bouncer") && (!agent.arsonist && !agent.oma.secretWerewolf && agent.hasStartingChunkReal && agent.startingChunkRealDescription != "SlaveShop") && agent.ownerID != 0 && (agent.oma.modProtectsProperty == 0 || (agent.oma.modProtectsProperty == 2 && j > 0)))
                                    {
                                        if (!agent.QuestInvolvementFull())
                                        {
                                            bool isAMainQuestTarget = false;
                                            // Passes 0 and 1 reject agents whose starting chunk is
                                            // any main quest's target, giver or ender chunk.
                                            if (j == 0 || j == 1)
                                            {
                                                foreach (Quest mainQuest in gc.quests.mainQuestList)
                                                {
                                                    if (mainQuest.chunkTarget == agent.startingChunk || mainQuest.chunkQuestGiver == agent.startingChunk || mainQuest.chunkQuestEnder == agent.startingChunk)
                                                    {
                                                        isAMainQuestTarget = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else if (j == 2)
                                            {
                                                // The last pass drops the target-chunk test and
                                                // keeps only giver and ender chunks off limits.
                                                foreach (Quest mainQuest in gc.quests.mainQuestList)
                                                {
                                                    if (mainQuest.chunkQuestGiver == agent.startingChunk || mainQuest.chunkQuestEnder == agent.startingChunk)
                                                    {
                                                        isAMainQuestTarget = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (isAMainQuestTarget)
                                            {
                                                // continue moves on to the next agent, so an agent
                                                // tied to a main quest chunk is neither a candidate
                                                // nor counted in guardChunks.
                                                continue;
                                            }
                                            guardCandidates.Add(agent);
                                            // guardChunks records distinct starting chunks. It is
                                            // used below to require that candidates are spread
                                            // over enough chunks.
                                            if (!guardChunks.Contains(agent.startingChunk))
                                            {
                                                guardChunks.Add(agent.startingChunk);
                                            }
                                        }
                                    }
                                    else if (agent.oma.guardTarget)
                                    {
                                        // An agent that already has guardTarget means a target
                                        // exists. Its flags and marker are set again unless
                                        // spawnedBigQuestMarkerRecently is set.
                                        // guardTargetCheckDone then blocks both the random pick
                                        // and any later pass.
                                        if (!agent.spawnedBigQuestMarkerRecently)
                                        {
                                            player.oma.NetworkbigQuestTarget1 = "x";
                                            agent.isBigQuestObject = true;
                                            agent.bigQuestType = player.bigQuest;
                                            bool guardIsLocalPlayer = false;
                                            for (int l = 0; l < gc.playerAgentList.Count; l++)
                                            {
                                                if (gc.playerAgentList[l].bigQuest == "Guard" && gc.playerAgentList[l].localPlayer)
                                                {
                                                    guardIsLocalPlayer = true;
                                                    break;
                                                }
                                            }
                                            if (guardIsLocalPlayer)
                                            {
                                                agent.showBigQuestMarker = true;
                                                agent.bigQuestMarkerAlwaysSeen = true;
                                                agent.bigQuestMarkerMustBeDiscovered = true;
                                                // SpawnNewMapMarker is called only on a machine
                                                // whose local player holds the Guard quest.
                                                agent.SpawnNewMapMarker();
                                            }
                                            if (gc.multiplayerMode)
                                            {
                                                Debug.Log("MULT " + agent);
                                                gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(agent.objectNetID, "Guard", false);
                                            }
                                        }
                                        guardTargetCheckDone = true;
                                    }
                                    else if (agent.guardTargetKill && gc.multiplayerMode)
                                    {
                                        // Agents with guardTargetKill get their marker created on
                                        // the other machines by RPC during the scan. The kill
                                        // target itself is claimed by the branch at the top of
                                        // this case.
                                        Debug.Log("SETGUARD " + agent);
                                        gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(agent.objectNetID, "Guard", false);
                                    }
                                }
                                // The pick needs at least one candidate chunk. When
                                // guardTargetCheck is true, the bar rises to at least 3 distinct
                                // chunks when levelTheme is not 2, or at least 2 when it is 2.
                                // Example: with guardTargetCheck true, candidates over 2 chunks
                                // are enough on a theme 2 level but not on others. If this test
                                // fails after candidates were gathered, no later pass runs, since
                                // guardCandidates is no longer empty.
                                if (!guardTargetCheckDone && guardChunks.Count > 0 && (guardChunks.Count >= 3 || !guardTargetCheck || gc.levelTheme == 2) && (guardChunks.Count >= 2 || !guardTargetCheck || gc.levelTheme != 2))
                                {
                                    UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + player.isPlayer);
                                    // The pick is uniform over candidates, not over chunks, so a
                                    // chunk holding more candidates is more likely to supply the
                                    // target.
                                    int randomAgent = UnityEngine.Random.Range(0, guardCandidates.Count);
                                    Agent agent = guardCandidates[randomAgent];
                                    agent.oma.guardTarget = true;
                                    player.oma.NetworkbigQuestTarget1 = "x";
                                    agent.isBigQuestObject = true;
                                    agent.bigQuestType = player.bigQuest;
                                    bool agentIsLocalPlayer = false;
                                    for (int l = 0; l < gc.playerAgentList.Count; l++)
                                    {
                                        if (gc.playerAgentList[l].bigQuest == "Guard" && gc.playerAgentList[l].localPlayer)
                                        {
                                            agentIsLocalPlayer = true;
                                            break;
                                        }
                                    }
                                    if (agentIsLocalPlayer)
                                    {
                                        agent.showBigQuestMarker = true;
                                        agent.bigQuestMarkerAlwaysSeen = true;
                                        agent.bigQuestMarkerMustBeDiscovered = true;
                                        agent.SpawnNewMapMarker();
                                    }
                                    if (gc.serverPlayer)
                                    {
                                        // BecomeFriendlyWithAlliesAllInChunk is called with the
                                        // chosen agent and this player.
                                        agent.agentInteractions.BecomeFriendlyWithAlliesAllInChunk(agent, player);
                                    }
                                    if (gc.multiplayerMode)
                                    {
                                        Debug.Log("MULT");
                                        gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(agent.objectNetID, "Guard", false);
                                    }
                                    Debug.Log("Guard Target: " + agent);
                                }
                            }
                            Debug.Log("Set Guard Target");
                        }
                        // Only agents with oma.guardTarget are claimed here, and this path does
                        // not add them to bigQuestObjectList.
                        if (myObject.isAgent && ((Agent)myObject).oma.guardTarget)
                        {
                            return true;
                        }
                        #endregion
                        break;
                    }
                    // Assassins claim non-player agents flagged assassinTarget or
                    // assassinTargetExtra, in both cases with the marker shown and always seen.
                    case "Assassin":
                    {
                        if (!myObject.isAgent) break;
                        if (myObject.oma.assassinTarget)
                        {
                            Agent agentObject2 = (Agent)myObject;
                            if (agentObject2.isPlayer != 0) break;
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            myObject.showBigQuestMarker = true;
                            myObject.bigQuestMarkerAlwaysSeen = true;
                            player.oma.NetworkbigQuestTarget1 = "x";
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                            return true;
                        }
                        // assassinTargetExtra agents are handled the same way as the main target.
                        // A player agent with either flag breaks to the next player.
                        if (myObject.oma.assassinTargetExtra)
                        {
                            Agent agentObject2 = (Agent)myObject;
                            if (agentObject2.isPlayer != 0) break;
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            myObject.showBigQuestMarker = true;
                            myObject.bigQuestMarkerAlwaysSeen = true;
                            player.oma.NetworkbigQuestTarget1 = "x";
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                            return true;
                        }
                        break;
                    }
                    // Bouncer targets are non-player agents flagged bodyGuarded. This case is
                    // reachable even when CanHaveBigQuest rejects the player, because of the
                    // Bouncer exception in the player test.
                    case "Bouncer":
                    {
                        if (!myObject.isAgent || !myObject.oma.bodyGuarded) break;
                        Agent agentObject2 = (Agent)myObject;
                        if (agentObject2.isPlayer != 0) break;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        myObject.showBigQuestMarker = true;
                        myObject.bigQuestMarkerAlwaysSeen = true;
                        player.oma.NetworkbigQuestTarget1 = "x";
                        for (int j = 0; j < gc.playerAgentList.Count; j++)
                        {
                            if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                            {
                                gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                            }
                        }
                        return true;
                    }
                    // A Courier claims either a non-player agent carrying a courier package, or an
                    // ATMMachine whose readyForDelivery is set.
                    case "Courier":
                    {
                        if (myObject.isAgent)
                        {
                            if (!myObject.oma.hasCourierPackage) break;
                            Agent agentObject2 = (Agent)myObject;
                            if (agentObject2.isPlayer != 0) break;
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.bigQuestType = player.bigQuest;
                            myObject.showBigQuestMarker = true;
                            myObject.bigQuestMarkerAlwaysSeen = true;
                            player.oma.NetworkbigQuestTarget1 = "x";
                            for (int j = 0; j < gc.playerAgentList.Count; j++)
                            {
                                if (gc.playerAgentList[j].bigQuest == player.bigQuest)
                                {
                                    gc.playerAgentList[j].oma.NetworkbigQuestTarget1 = "x";
                                }
                            }
                            return true;
                        }
                        else
                        {
                            // The cast relies on an object named ATMMachine being an ATMMachine.
                            // This branch shows the marker but, unlike the agent branch, writes no
                            // player's NetworkbigQuestTarget1.
                            if (!(myObject.objectName == "ATMMachine") || !((ATMMachine)myObject).readyForDelivery) break;
                            if (!bigQuestObjectList.Contains(myObject))
                            {
                                bigQuestObjectList.Add(myObject);
                            }
                            if (!player.localPlayer)
                            {
                                myObject.noBigQuestMarker = true;
                            }
                            myObject.isBigQuestObject = true;
                            myObject.showBigQuestMarker = true;
                            myObject.bigQuestMarkerAlwaysSeen = true;
                            myObject.bigQuestType = player.bigQuest;
                            return true;
                        }
                    }
                    case "Scientist":
                    {
                        // Only crates whose supplyCrate is "Scientist" count. Other crates fall
                        // through, and no player's target string is written.
                        if (!(myObject.objectName == "Crate") || !(((Crate)myObject).supplyCrate == "Scientist")) break;
                        if (!bigQuestObjectList.Contains(myObject))
                        {
                            bigQuestObjectList.Add(myObject);
                        }
                        if (!player.localPlayer)
                        {
                            myObject.noBigQuestMarker = true;
                        }
                        myObject.isBigQuestObject = true;
                        myObject.bigQuestType = player.bigQuest;
                        return true;
                    }
                    // Firefighter setup runs at most once per level on the server. It registers
                    // any existing arsonist and sets needArsonist and arsonistAppearance on the
                    // player. After that, only agents with the arsonist flag are claimed.
                    case "Firefighter":
                    {
                        #region Firefighter
                        List<Agent> arsonistCandidates = new List<Agent> { };
                        bool foundArsonist = false;
                        if (player.oma.bigQuestTarget1 == "" && gc.serverPlayer && !gc.loadLevel.setArsonist)
                        {
                            if (!gc.loadLevel.LevelContainsMayor())
                            {
                                for (int j = 0; j < gc.agentList.Count; j++)
                                {
                                    Agent agent = gc.agentList[j];
                                    // Eligible agents are living non-players with ownerID 0 and
                                    // startingChunk 0. They must not be object agents, rioters,
                                    // ghosts, inhuman, beasts, zombified, hidden, arsonists,
                                    // secret werewolves, enforcers or upperCrusty, nor named
                                    // Assassin or Custom. Those whose QuestInvolvementFull returns
                                    // false go into arsonistCandidates.
                                    if (agent.isPlayer == 0 && !agent.dead && (!agent.objectAgent && !agent.oma.rioter && !agent.ghost) && (!agent.inhuman && !agent.beast && !agent.zombified && !agent.oma.hidden) && (!agent.arsonist && !agent.oma.secretWerewolf && agent.ownerID == 0 && agent.startingChunk == 0) && (!agent.enforcer && !agent.upperCrusty && agent.agentName != "Assassin" && agent.agentName != "Custom"))
                                    {
                                        if (!agent.QuestInvolvementFull())
                                        {
                                            arsonistCandidates.Add(agent);
                                        }
                                    }
                                    else if (agent.arsonist)
                                    {
                                        // An agent that is already an arsonist is registered and
                                        // kept unmarked for every player, as the secret werewolf
                                        // is.
                                        if (!bigQuestObjectList.Contains(agent))
                                        {
                                            bigQuestObjectList.Add(agent);
                                        }
                                        if (!player.localPlayer)
                                        {
                                            agent.noBigQuestMarker = true;
                                        }
                                        agent.isBigQuestObject = true;
                                        agent.bigQuestType = player.bigQuest;
                                        agent.noBigQuestMarker = true;
                                        foundArsonist = true;
                                    }
                                }
                                if (!gc.loadLevel.LevelContainsMayor())
                                {
                                    // With the same seed formula as the other picks,
                                    // arsonistAppearance is drawn from 20 to 74, since the int
                                    // Range excludes its upper bound. needArsonist is set to 1 on
                                    // this player.
                                    UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + player.isPlayer);
                                    player.needArsonist = 1;
                                    player.arsonistAppearance = UnityEngine.Random.Range(20, 75);
                                }
                            }
                            // setArsonist is set even on mayor levels, so this setup does not
                            // repeat within the level.
                            gc.loadLevel.setArsonist = true;
                        }
                        // Only agents with the arsonist flag are claimed, and other objects pass
                        // on to the next player.
                        if (myObject.isAgent && ((Agent)myObject).arsonist)
                        {
                            return true;
                        }
                        #endregion
                        break;
                    }
                    default:
                    {
                        // For any other quest name with an empty target, the player's target is
                        // set to "x" and the method returns false at once. Later players in the
                        // list are not checked in this call.
                        if (player.oma.bigQuestTarget1 == "")
                        {
                            player.oma.NetworkbigQuestTarget1 = "x";
                            return false;
                        }
                        break;
                    }
                }
            }
        }
        // Reached when no player's case claimed the object.
        return false;
    }
    #endregion
}
