/*
 * Re-evaluates every quest in mainQuestList against the live world state held by gc, including
 * agents, world objects, ground items, player inventories and relationships, and records each
 * outcome through SetQuestProgress. The questType string picks a branch with its own rules. Many
 * branches build their target list only once, guarded by quest.createdLists, and use triggerPoint,
 * triggerPoint2, triggerPoint3 and lostItemBuffer as per-quest state that carries over between
 * calls. Most branches start StartCompletedCoroutine when a quest without a quest giver completes,
 * and failures usually go through StartFailedCoroutine. After the switch, any quest with a giver
 * can still fail because the giver or ender died or because every player is hostile to the giver.
 * Quest markers are created and destroyed as targets move between objects, ground items and
 * inventories, and the server pushes podium changes to clients with an RPC.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{
    /// <summary>
    /// Takes no input and returns nothing; it rewrites quest status from scratch on each call, so
    /// an open objective gets "Accepted" again every time rather than once. No branch removes a
    /// quest from the list, so a quest that is already Completed or Failed is still evaluated on
    /// later calls, and the giver checks after the switch run for every quest whatever its branch
    /// did.
    /// </summary>
    public void QuestUpdate()
    {
        // An alias for this; every status, marker and coroutine call below goes through it.
        Quests questsScript = this;
        List<Quest> questList = mainQuestList;
        // Count is read again before each pass, so the bound always reflects the list as it stands
        // at that step.
        int questIndex = 0;
        while (questIndex < questList.Count)
        {
            Quest quest = questList[questIndex];
            string questType = quest.questType;
            // The match is on exact strings, so a misspelled or unknown type reaches default and
            // gets only the quest giver checks after the switch.
            switch (questType)
            {
                case "Kill":
                    {
                        // Kill: questTarget1 must hold an Agent, otherwise the cast throws
                        // InvalidCastException and the rest of the quests are not evaluated on
                        // this call.
                        Agent agent = (Agent)quest.questTarget1;
                        // The target still counts as alive while it is not dead, is set to
                        // resurrect without being a zombie, or is teleporting, unless it is
                        // zombified. A zombified target always passes. For example, dead with
                        // resurrect true and zombified false stays open, while dead with resurrect
                        // true and zombified true completes.
                        if ((!agent.dead || (agent.resurrect && !agent.zombified) || agent.teleporting) && !agent.zombified)
                        {
                            break;
                        }
                        // The kill is credited below only when the last agent to hit the target is
                        // one of the players. If it was an NPC or nothing, quest.player keeps
                        // whatever value it already had.
                        questsScript.SetQuestProgress(quest, "Completed");
                        if (agent.lastHitByAgent != null)
                        {
                            int playerIndex = 0;
                            // This scan does not stop at the first match. Because the player list
                            // should hold each agent once, the result is the same as stopping at
                            // the match.
                            while (playerIndex < gc.playerAgentList.Count)
                            {
                                if (agent.lastHitByAgent == gc.playerAgentList[playerIndex])
                                {
                                    quest.player = gc.playerAgentList[playerIndex];
                                }
                                playerIndex++;
                            }
                        }
                        // Only quests without a giver start the completion coroutine here. Quests
                        // with a giver just stay Completed in this pass.
                        if (quest.questGiver == null)
                        {
                            questsScript.StartCompletedCoroutine(quest);
                        }
                        break;
                    }
                case "KillAll":
                    {
                        // KillAll: the target agent only identifies which owner group must be
                        // wiped out. Its own death is checked like any other member's.
                        Agent agent = (Agent)quest.questTarget1;
                        bool agentsRemaining = false;
                        int ownerID = 0;
                        // An ownerID of 0 is treated as unset, so the group falls back to the
                        // initial owner. For example, ownerID 0 with initialOwnerID 5 makes the
                        // quest track owner 5.
                        if (agent.ownerID == 0)
                        {
                            ownerID = agent.initialOwnerID;
                        }
                        else
                        {
                            ownerID = agent.ownerID;
                        }
                        int agentIndex = 0;
                        while (agentIndex < gc.agentList.Count)
                        {
                            Agent otherAgent = gc.agentList[agentIndex];
                            // An agent belongs to the group if its initial chunk and initial
                            // owner, or its current chunk and current owner, match
                            // quest.chunkTarget and the tracked owner, and neither field is 0. The
                            // zombified and non-zombified clauses test the same fields, so
                            // zombification does not change who belongs; it only decides the kill
                            // test below.
                            if ((!otherAgent.zombified && otherAgent.initialStartingChunk != 0 && otherAgent.initialOwnerID != 0 && quest.chunkTarget == otherAgent.initialStartingChunk && otherAgent.initialOwnerID == ownerID) || (!otherAgent.zombified && otherAgent.startingChunk != 0 && otherAgent.ownerID != 0 && quest.chunkTarget == otherAgent.startingChunk && otherAgent.ownerID == ownerID) || (otherAgent.zombified && otherAgent.initialStartingChunk != 0 && otherAgent.initialOwnerID != 0 && quest.chunkTarget == otherAgent.initialStartingChunk && otherAgent.initialOwnerID == ownerID) || (otherAgent.zombified && otherAgent.startingChunk != 0 && otherAgent.ownerID != 0 && quest.chunkTarget == otherAgent.startingChunk && otherAgent.ownerID == ownerID))
                            {
                                // Agents named "Bouncer", "Guard" or "Guard2", and ghosts, are
                                // skipped completely. They never keep the quest open, and their
                                // markers are left alone.
                                if (otherAgent.agentName != "Bouncer" && otherAgent.agentName != "Guard" && otherAgent.agentName != "Guard2" && !otherAgent.ghost)
                                {
                                    // Uses the same death rule as Kill: dead without a pending
                                    // resurrection and not teleporting, or zombified at any time.
                                    // Any group member that fails this test sets agentsRemaining.
                                    if ((otherAgent.dead && ((!otherAgent.resurrect || otherAgent.zombified) && !otherAgent.teleporting)) || otherAgent.zombified)
                                    {
                                        // questTrigger works as a one-shot latch on the agent, so
                                        // each defeated member's marker is destroyed once even
                                        // though this branch runs on every call.
                                        if (otherAgent.questTrigger == 0 && otherAgent.questObjectMarker != null)
                                        {
                                            otherAgent.questTrigger = 1;
                                            Debug.Log("Destroy QuestMarker for: " + otherAgent + " - " + quest.questType);
                                            Object.Destroy(otherAgent.questObjectMarker.gameObject);
                                        }
                                    }
                                    else
                                    {
                                        agentsRemaining = true;
                                    }
                                }
                            }
                            agentIndex++;
                        }
                        // While any member is still standing, the case ends without touching the
                        // status. Unlike most branches, KillAll does not re-set "Accepted" here.
                        if (agentsRemaining)
                        {
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Completed");
                        // doPlayerTally is called here. Kill, by contrast, credits the player from
                        // the last hitter, because several players can share a group kill.
                        questsScript.doPlayerTally(quest);
                        if (quest.questGiver == null)
                        {
                            questsScript.StartCompletedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "Retrieve":
                    {
                        // Retrieve: questTarget1 is the container object; the goal is to get the
                        // item named questTargetName1 into a player inventory.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        // On first evaluation, the list holds the container only if the container
                        // is in gc.objectRealList at that moment. Later calls reuse this list.
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[objectIndex] == objectReal)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        // Runs when the container is not in questObjectList and triggerPoint is
                        // still 0; the flag then blocks it from running again. The first ground
                        // item with the target name receives a quest marker.
                        if (quest.triggerPoint == 0 && !quest.questObjectList.Contains(objectReal))
                        {
                            quest.triggerPoint = 1;
                            int itemIndex = 0;
                            while (itemIndex < gc.itemList.Count)
                            {
                                Item targetItem = gc.itemList[itemIndex];
                                if (targetItem.invItem.invItemName == quest.questTargetName1)
                                {
                                    questsScript.CreateQuestMarker(targetItem, quest, "QuestTarget");
                                    // In a non-streaming world the search stops right after the
                                    // marker is placed. In a streaming world the item is also
                                    // stored in questTarget2 and the container's own marker is
                                    // removed.
                                    if (!gc.streamingWorld)
                                    {
                                        break;
                                    }
                                    quest.questTarget2 = targetItem;
                                    if (objectReal != null && objectReal.questObjectMarker != null)
                                    {
                                        Debug.Log("Destroy QuestMarker for: " + objectReal + " - " + quest.questType);
                                        Object.Destroy(objectReal.questObjectMarker.gameObject);
                                    }
                                    break;
                                }
                                itemIndex++;
                            }
                        }
                        // The local gc.playerAgent is checked first. If it holds the item, the
                        // quest completes with that player credited, whatever the game mode.
                        if (gc.playerAgent.inventory.HasItem(quest.questTargetName1))
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            quest.tookRetrieveTarget = true;
                            quest.player = gc.playerAgent;
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                                break;
                            }
                            break;
                        }
                        // In single-player, not holding the item just leaves the quest Accepted.
                        // There is no ground-marker pass in that case.
                        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            break;
                        }
                        // In coop, four-player or multiplayer mode, the first listed player
                        // holding the item completes the quest and is credited.
                        bool foundWithPlayer = false;
                        int playerIndex = 0;
                        while (playerIndex < gc.playerAgentList.Count)
                        {
                            if (gc.playerAgentList[playerIndex].inventory.HasItem(quest.questTargetName1))
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                quest.tookRetrieveTarget = true;
                                quest.player = gc.playerAgentList[playerIndex];
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                                foundWithPlayer = true;
                                break;
                            }
                            playerIndex++;
                        }
                        if (foundWithPlayer)
                        {
                            break;
                        }
                        // If nobody holds the item, it must be on the ground. The first matching
                        // ground item that has no marker yet gets one, so each call adds at most
                        // one marker.
                        questsScript.SetQuestProgress(quest, "Accepted");
                        int markerIndex = 0;
                        while (markerIndex < gc.itemList.Count)
                        {
                            Item markerItem = gc.itemList[markerIndex];
                            if (markerItem.invItem.invItemName == quest.questTargetName1 && markerItem.questObjectMarker == null)
                            {
                                questsScript.CreateQuestMarker(markerItem, quest, "QuestTarget");
                                break;
                            }
                            markerIndex++;
                        }
                        break;
                    }
                case "Deliver":
                    {
                        // Deliver: requires quest.player to be set already. The quest completes
                        // only if that player carries the item and is strictly closer than
                        // loadLevel.halfChunkSize to the quest ender. For example, with a
                        // half-chunk of 8 units, a distance of 7.9 completes and 8.0 does not.
                        if (quest.player.inventory.HasItem(quest.questTargetName1) && Vector2.Distance(quest.player.transform.position, quest.questEnder.transform.position) < loadLevel.halfChunkSize)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            break;
                        }
                        // The quest is not completed yet, so the carried or dropped item is marked
                        // as with Retrieve. A new marker goes only on the first matching ground
                        // item without one.
                        questsScript.SetQuestProgress(quest, "Accepted");
                        int itemIndex = 0;
                        while (itemIndex < gc.itemList.Count)
                        {
                            Item item = gc.itemList[itemIndex];
                            if (item.invItem.invItemName == quest.questTargetName1 && item.questObjectMarker == null)
                            {
                                questsScript.CreateQuestMarker(item, quest, "QuestTarget");
                                break;
                            }
                            itemIndex++;
                        }
                        break;
                    }
                case "KillAndRetrieve":
                    {
                        // KillAndRetrieve: the target agent carries the item. While it lives, or
                        // once triggerPoint is non-zero, the quest is in its retrieve phase.
                        Agent agent = (Agent)quest.questTarget1;
                        // The else branch runs only on the first call where the target is dead for
                        // good and triggerPoint is still 0. Setting triggerPoint there moves later
                        // calls back into this first branch.
                        if (!agent.dead || (agent.resurrect && !agent.zombified) || agent.teleporting || quest.triggerPoint != 0)
                        {
                            // The local player holding the item completes the quest and takes
                            // priority over other players.
                            if (gc.playerAgent.inventory.HasItem(quest.questTargetName1))
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                quest.tookRetrieveTarget = true;
                                quest.player = gc.playerAgent;
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                    break;
                                }
                                break;
                            }
                            else if (quest.questStatusCode != questStatusType.Failed)
                            {
                                if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
                                {
                                    questsScript.SetQuestProgress(quest, "Accepted");
                                    break;
                                }
                                // This is the same multiplayer holder search and ground-marker
                                // fallback as in Retrieve.
                                bool foundWithPlayer = false;
                                int playerIndex = 0;
                                while (playerIndex < gc.playerAgentList.Count)
                                {
                                    if (gc.playerAgentList[playerIndex].inventory.HasItem(quest.questTargetName1))
                                    {
                                        questsScript.SetQuestProgress(quest, "Completed");
                                        quest.tookRetrieveTarget = true;
                                        quest.player = gc.playerAgentList[playerIndex];
                                        if (quest.questGiver == null)
                                        {
                                            questsScript.StartCompletedCoroutine(quest);
                                        }
                                        foundWithPlayer = true;
                                        break;
                                    }
                                    playerIndex++;
                                }
                                if (foundWithPlayer)
                                {
                                    break;
                                }
                                questsScript.SetQuestProgress(quest, "Accepted");
                                int markerIndex = 0;
                                while (markerIndex < gc.itemList.Count)
                                {
                                    Item markerItem = gc.itemList[markerIndex];
                                    if (markerItem.invItem.invItemName == quest.questTargetName1 && markerItem.questObjectMarker == null)
                                    {
                                        questsScript.CreateQuestMarker(markerItem, quest, "QuestTarget");
                                        break;
                                    }
                                    markerIndex++;
                                }
                            }
                        }
                        else
                        {
                            // The target has just died. triggerPoint becomes 1 so that later calls
                            // check inventories instead of running this block again.
                            quest.triggerPoint = 1;
                            bool itemOnGround = false;
                            int itemIndex = 0;
                            // If the dropped item is on the ground, it gets a marker and the
                            // lost-item check below is skipped.
                            while (itemIndex < gc.itemList.Count)
                            {
                                Item droppedItem = gc.itemList[itemIndex];
                                if (droppedItem.invItem.invItemName == quest.questTargetName1)
                                {
                                    questsScript.CreateQuestMarker(droppedItem, quest, "QuestTarget");
                                    itemOnGround = true;
                                    break;
                                }
                                itemIndex++;
                            }
                            if (!itemOnGround)
                            {
                                // The item counts as lost only when it is neither on the ground
                                // nor in any player's inventory.
                                bool itemLost = true;
                                int holderIndex = 0;
                                while (holderIndex < gc.playerAgentList.Count)
                                {
                                    if (gc.playerAgentList[holderIndex].inventory.HasItem(quest.questTargetName1))
                                    {
                                        itemLost = false;
                                    }
                                    holderIndex++;
                                }
                                // Multiplayer gets a grace period of about three seconds, for an
                                // item that may not have replicated yet. lostItemBuffer
                                // accumulates Time.deltaTime. While it stays at or below 3,
                                // itemLost is cleared and triggerPoint goes back to 0, so the next
                                // call repeats this block. At 60 frames per second, about 181
                                // calls pass before failure.
                                if (itemLost && gc.multiplayerMode)
                                {
                                    if (quest.lostItemBuffer < 3f)
                                    {
                                        itemLost = false;
                                        quest.lostItemBuffer += Time.deltaTime;
                                        if (quest.lostItemBuffer > 3f)
                                        {
                                            itemLost = true;
                                        }
                                        else
                                        {
                                            quest.triggerPoint = 0;
                                        }
                                    }
                                }
                                // When the grace period ends, or at once outside multiplayer, the
                                // quest fails with "FailLostItem".
                                if (itemLost)
                                {
                                    questsScript.SetQuestProgress(quest, "Failed", "FailLostItem");
                                    questsScript.StartFailedCoroutine(quest);
                                }
                            }
                            // The target's marker is removed on every pass through this branch, so
                            // the player's attention shifts to the dropped item.
                            if (agent.questObjectMarker != null)
                            {
                                Debug.Log("Destroy QuestMarker for: " + agent + " - " + quest.questType);
                                Object.Destroy(agent.questObjectMarker.gameObject);
                            }
                        }
                        break;
                    }
                case "MayorQuest":
                    {
                        // MayorQuest: the target agent wears the hat item, and the quest tracks it
                        // through possession of questTargetName1.
                        Agent agent = (Agent)quest.questTarget1;
                        bool wearingMayorHat = false;
                        if (agent.inventory.equippedArmorHead != null && agent.inventory.equippedArmorHead.invItemName == "MayorHat")
                        {
                            wearingMayorHat = true;
                        }
                        // && binds tighter than ||. The first branch runs if the target is alive
                        // and still wears "MayorHat", is resurrecting and not a zombie, is
                        // teleporting, or triggerPoint is non-zero. Killing the target or taking
                        // its hat while triggerPoint is 0 sends control to the else branch.
                        if (!agent.dead && wearingMayorHat || agent.resurrect && !agent.zombified || agent.teleporting || quest.triggerPoint != 0)
                        {
                            // triggerPoint acts as a phase counter: 0 means untouched, 1 means the
                            // hat is loose, 2 means the podium is marked, and 3 means the ending
                            // has started. The < 2 test makes the podium marker appear at most
                            // once, and the same test also prevents it after phase 3.
                            if (gc.playerAgent.inventory.HasItem(quest.questTargetName1) && quest.triggerPoint < 2)
                            {
                                quest.triggerPoint = 2;
                                // Only the first object named "Podium" in gc.objectRealList is
                                // used. If there is none, no marker is created, but triggerPoint
                                // still becomes 2.
                                ObjectReal podium = null;
                                int objectIndex = 0;
                                while (objectIndex < gc.objectRealList.Count)
                                {
                                    if (gc.objectRealList[objectIndex].objectName == "Podium")
                                    {
                                        podium = gc.objectRealList[objectIndex];
                                        break;
                                    }
                                    objectIndex++;
                                }
                                // No marker is shown while a cinematic plays, and none is retried
                                // later, because triggerPoint has already moved on.
                                if (podium != null && !gc.cinematic)
                                {
                                    questsScript.CreateQuestMarker(podium, quest, "QuestTarget");
                                }
                                // Only the server in multiplayer sends the "CreatePodium" RPC,
                                // which lets clients create the podium marker on their side.
                                if (gc.serverPlayer && gc.multiplayerMode)
                                {
                                    gc.playerAgent.objectMult.CallRpcUpdateQuest("CreatePodium");
                                }
                            }
                            else if (quest.questStatusCode != questStatusType.Failed)
                            {
                                if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
                                {
                                    questsScript.SetQuestProgress(quest, "Accepted");
                                }
                                else
                                {
                                    bool foundWithPlayer = false;
                                    int playerIndex = 0;
                                    while (playerIndex < gc.playerAgentList.Count)
                                    {
                                        // This is the same podium step as above, triggered by any
                                        // player holding the hat, and it too fires only while
                                        // triggerPoint is below 2.
                                        if (gc.playerAgentList[playerIndex].inventory.HasItem(quest.questTargetName1) && quest.triggerPoint < 2)
                                        {
                                            quest.triggerPoint = 2;
                                            ObjectReal playerPodium = null;
                                            int podiumIndex = 0;
                                            while (podiumIndex < gc.objectRealList.Count)
                                            {
                                                if (gc.objectRealList[podiumIndex].objectName == "Podium")
                                                {
                                                    playerPodium = gc.objectRealList[podiumIndex];
                                                    break;
                                                }
                                                podiumIndex++;
                                            }
                                            if (playerPodium != null && !gc.cinematic)
                                            {
                                                questsScript.CreateQuestMarker(playerPodium, quest, "QuestTarget");
                                            }
                                            if (gc.serverPlayer && gc.multiplayerMode)
                                            {
                                                gc.playerAgent.objectMult.CallRpcUpdateQuest("CreatePodium");
                                            }
                                            break;
                                        }
                                        playerIndex++;
                                    }
                                    if (!foundWithPlayer)
                                    {
                                        questsScript.SetQuestProgress(quest, "Accepted");
                                        int markerIndex = 0;
                                        while (markerIndex < gc.itemList.Count)
                                        {
                                            Item markerItem = gc.itemList[markerIndex];
                                            // The fallback ground marker is also suppressed during
                                            // cinematics.
                                            if (markerItem.invItem.invItemName == quest.questTargetName1 && markerItem.questObjectMarker == null && !gc.cinematic)
                                            {
                                                questsScript.CreateQuestMarker(markerItem, quest, "QuestTarget");
                                                break;
                                            }
                                            markerIndex++;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The target lost the hat or died. The hat item is then marked on the
                            // ground if it is there, unless a cinematic is running.
                            quest.triggerPoint = 1;
                            bool itemOnGround = false;
                            int itemIndex = 0;
                            while (itemIndex < gc.itemList.Count)
                            {
                                Item droppedItem = gc.itemList[itemIndex];
                                if (droppedItem.invItem.invItemName == quest.questTargetName1 && !gc.cinematic)
                                {
                                    questsScript.CreateQuestMarker(droppedItem, quest, "QuestTarget");
                                    itemOnGround = true;
                                    break;
                                }
                                itemIndex++;
                            }
                            if (!itemOnGround)
                            {
                                bool itemLost = true;
                                int holderIndex = 0;
                                while (holderIndex < gc.playerAgentList.Count)
                                {
                                    if (gc.playerAgentList[holderIndex].inventory.HasItem(quest.questTargetName1))
                                    {
                                        itemLost = false;
                                    }
                                    holderIndex++;
                                }
                                // This is the same three-second multiplayer grace as
                                // KillAndRetrieve. Here, however, triggerPoint returns to 0 only
                                // when the target fell into a hole; otherwise later calls check
                                // inventories while the buffer keeps running.
                                if (itemLost && gc.multiplayerMode)
                                {
                                    if (quest.lostItemBuffer < 3f)
                                    {
                                        itemLost = false;
                                        quest.lostItemBuffer += Time.deltaTime;
                                        if (quest.lostItemBuffer > 3f)
                                        {
                                            itemLost = true;
                                        }
                                        else if (agent.fellInHole)
                                        {
                                            quest.triggerPoint = 0;
                                        }
                                    }
                                }
                                // The lost-hat failure uses the same "FailLostItem" reason as
                                // KillAndRetrieve.
                                if (itemLost)
                                {
                                    questsScript.SetQuestProgress(quest, "Failed", "FailLostItem");
                                    questsScript.StartFailedCoroutine(quest);
                                }
                            }
                            if (agent.questObjectMarker != null)
                            {
                                Debug.Log("Destroy QuestMarker for: " + agent + " - " + quest.questType);
                                Object.Destroy(agent.questObjectMarker.gameObject);
                            }
                        }
                        // Once gc.ending reports a non-zero state, the podium marker is removed a
                        // single time. triggerPoint 3 keeps this block from repeating and also
                        // blocks the podium from being marked again.
                        if (gc.ending.endingState != 0 && quest.triggerPoint != 3)
                        {
                            quest.triggerPoint = 3;
                            ObjectReal endPodium = null;
                            int endIndex = 0;
                            while (endIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[endIndex].objectName == "Podium")
                                {
                                    endPodium = gc.objectRealList[endIndex];
                                    break;
                                }
                                endIndex++;
                            }
                            if (endPodium != null && endPodium.questObjectMarker != null)
                            {
                                Debug.Log("Destroy QuestMarker for: " + endPodium + " - " + quest.questType);
                                Object.Destroy(endPodium.questObjectMarker.gameObject);
                            }
                            // The server tells clients to remove their podium marker too.
                            if (gc.serverPlayer && gc.multiplayerMode)
                            {
                                gc.playerAgent.objectMult.CallRpcUpdateQuest("DestroyPodium");
                            }
                        }
                        break;
                    }
                case "RetrieveDontKill":
                    {
                        // RetrieveDontKill reverses the usual targets: questTarget2 is the agent
                        // that must survive, and questTarget1 is the container object.
                        Agent agent = (Agent)quest.questTarget2;
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        // This branch tests the world list directly and keeps no questObjectList.
                        // When the container leaves gc.objectRealList, the first ground item with
                        // the target name is marked, and triggerPoint makes that happen once.
                        if (quest.triggerPoint == 0 && !gc.objectRealList.Contains(objectReal))
                        {
                            quest.triggerPoint = 1;
                            int itemIndex = 0;
                            while (itemIndex < gc.itemList.Count)
                            {
                                Item targetItem = gc.itemList[itemIndex];
                                if (targetItem.invItem.invItemName == quest.questTargetName1)
                                {
                                    questsScript.CreateQuestMarker(targetItem, quest, "QuestTarget");
                                    break;
                                }
                                itemIndex++;
                            }
                        }
                        // This branch works only while the agent is alive, resurrecting as a
                        // non-zombie, or teleporting.
                        if (!agent.dead || agent.teleporting || (agent.resurrect && !agent.zombified))
                        {
                            // Completion in this case never starts StartCompletedCoroutine,
                            // whether or not the quest has a giver.
                            if (gc.playerAgent.inventory.HasItem(quest.questTargetName1))
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                quest.tookRetrieveTarget = true;
                                quest.player = gc.playerAgent;
                                break;
                            }
                            if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                                break;
                            }
                            bool foundWithPlayer = false;
                            int playerIndex = 0;
                            while (playerIndex < gc.playerAgentList.Count)
                            {
                                if (gc.playerAgentList[playerIndex].inventory.HasItem(quest.questTargetName1))
                                {
                                    questsScript.SetQuestProgress(quest, "Completed");
                                    quest.tookRetrieveTarget = true;
                                    quest.player = gc.playerAgentList[playerIndex];
                                    foundWithPlayer = true;
                                    break;
                                }
                                playerIndex++;
                            }
                            if (foundWithPlayer)
                            {
                                break;
                            }
                            questsScript.SetQuestProgress(quest, "Accepted");
                            int markerIndex = 0;
                            while (markerIndex < gc.itemList.Count)
                            {
                                Item markerItem = gc.itemList[markerIndex];
                                if (markerItem.invItem.invItemName == quest.questTargetName1 && markerItem.questObjectMarker == null)
                                {
                                    questsScript.CreateQuestMarker(markerItem, quest, "QuestTarget");
                                    break;
                                }
                                markerIndex++;
                            }
                            break;
                        }
                        // A permanently dead agent fails the quest on every call, even if a player
                        // already holds the item, because the inventory checks are skipped
                        // completely.
                        questsScript.SetQuestProgress(quest, "Failed");
                        questsScript.StartFailedCoroutine(quest);
                        break;
                    }
                case "Destroy":
                    {
                        // Destroy: the list holds the single target object, and only if that
                        // object is in the world list the first time the quest is evaluated.
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[objectIndex] == quest.questTarget1)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        bool objectsRemaining = false;
                        int listIndex = 0;
                        // The loop body runs at most once: a non-empty list sets the quest to
                        // Accepted and ends the case. The list is never shortened here.
                        while (listIndex < quest.questObjectList.Count)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            objectsRemaining = true;
                            break;
                        }
                        if (objectsRemaining)
                        {
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Completed");
                        // Credit goes to the player who last hit the object. If the last hitter
                        // was not a player, quest.player is unchanged.
                        if (objectReal.lastHitByAgent != null)
                        {
                            for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                            {
                                if (objectReal.lastHitByAgent == gc.playerAgentList[playerIndex])
                                {
                                    quest.player = gc.playerAgentList[playerIndex];
                                }
                            }
                        }
                        if (quest.questGiver == null)
                        {
                            questsScript.StartCompletedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "DestroyAll":
                    {
                        // DestroyAll: every important object in quest.chunkTarget whose name
                        // matches the sample target is collected once. For example, three
                        // important objects with the target's name in that chunk give a list of
                        // three.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                ObjectReal candidate = gc.objectRealList[objectIndex];
                                if (quest.chunkTarget == candidate.startingChunk && candidate.objectName == objectReal.objectName && candidate.important)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        bool objectsRemaining = false;
                        int listIndex = 0;
                        // The loop only detects whether the list is non-empty. Any entry keeps the
                        // quest Accepted.
                        while (listIndex < quest.questObjectList.Count)
                        {
                            listIndex++;
                            objectsRemaining = true;
                        }
                        if (objectsRemaining)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Completed");
                        // Completion is credited through doPlayerTally rather than through a
                        // last-hitter scan.
                        questsScript.doPlayerTally(quest);
                        if (quest.questGiver == null)
                        {
                            questsScript.StartCompletedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "DestroyAndRetrieve":
                    {
                        // DestroyAndRetrieve: the objects to destroy are the ones sharing the
                        // target's objectRealID. Destroying them releases the item that must then
                        // be taken.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[objectIndex].objectRealID == objectReal.objectRealID)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        bool objectsRemaining = false;
                        // With any object still listed, the status is set to Accepted once per
                        // entry, and the inventory checks further down run instead of the
                        // ground-marker step.
                        for (int listIndex = 0; listIndex < quest.questObjectList.Count; listIndex++)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            objectsRemaining = true;
                        }
                        if (!objectsRemaining)
                        {
                            // On the first call after the list empties, the dropped item is marked
                            // and triggerPoint becomes 1. The inventory checks wait until the next
                            // call.
                            if (quest.triggerPoint == 0)
                            {
                                quest.triggerPoint = 1;
                                int itemIndex = 0;
                                while (itemIndex < gc.itemList.Count)
                                {
                                    Item targetItem = gc.itemList[itemIndex];
                                    if (targetItem.invItem.invItemName == quest.questTargetName1)
                                    {
                                        questsScript.CreateQuestMarker(targetItem, quest, "QuestTarget");
                                        // In a streaming world the ground item is also stored in
                                        // questTarget2, and the destroyed object's marker is
                                        // cleared.
                                        if (!gc.streamingWorld)
                                        {
                                            break;
                                        }
                                        quest.questTarget2 = targetItem;
                                        if (objectReal != null && objectReal.questObjectMarker != null)
                                        {
                                            Debug.Log("Destroy QuestMarker for: " + objectReal + " - " + quest.questType);
                                            Object.Destroy(objectReal.questObjectMarker.gameObject);
                                        }
                                        break;
                                    }
                                    itemIndex++;
                                }
                            }
                            else if (gc.playerAgent.inventory.HasItem(quest.questTargetName1))
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                quest.tookRetrieveTarget = true;
                                quest.player = gc.playerAgent;
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                            }
                            else if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                            }
                            else
                            {
                                bool foundWithPlayer = false;
                                int playerIndex = 0;
                                while (playerIndex < gc.playerAgentList.Count)
                                {
                                    if (gc.playerAgentList[playerIndex].inventory.HasItem(quest.questTargetName1))
                                    {
                                        questsScript.SetQuestProgress(quest, "Completed");
                                        quest.tookRetrieveTarget = true;
                                        quest.player = gc.playerAgentList[playerIndex];
                                        if (quest.questGiver == null)
                                        {
                                            questsScript.StartCompletedCoroutine(quest);
                                        }
                                        foundWithPlayer = true;
                                        break;
                                    }
                                    playerIndex++;
                                }
                                if (!foundWithPlayer)
                                {
                                    questsScript.SetQuestProgress(quest, "Accepted");
                                    int markerIndex = 0;
                                    while (markerIndex < gc.itemList.Count)
                                    {
                                        Item markerItem = gc.itemList[markerIndex];
                                        if (markerItem.invItem.invItemName == quest.questTargetName1 && markerItem.questObjectMarker == null)
                                        {
                                            questsScript.CreateQuestMarker(markerItem, quest, "QuestTarget");
                                            break;
                                        }
                                        markerIndex++;
                                    }
                                }
                            }
                        }
                        else if (gc.playerAgent.inventory.HasItem(quest.questTargetName1))
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            quest.tookRetrieveTarget = true;
                            quest.player = gc.playerAgent;
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                            }
                        }
                        else if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
                        {
                            int holderIndex = 0;
                            while (holderIndex < gc.playerAgentList.Count)
                            {
                                if (gc.playerAgentList[holderIndex].inventory.HasItem(quest.questTargetName1))
                                {
                                    questsScript.SetQuestProgress(quest, "Completed");
                                    quest.tookRetrieveTarget = true;
                                    quest.player = gc.playerAgentList[holderIndex];
                                    if (quest.questGiver == null)
                                    {
                                        questsScript.StartCompletedCoroutine(quest);
                                    }
                                    break;
                                }
                                holderIndex++;
                            }
                        }
                        break;
                    }
                case "UseObject":
                    {
                        // UseObject: the list holds the target object if it is in the world list
                        // at first evaluation.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[objectIndex].objectRealID == objectReal.objectRealID)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        // Every iteration tests the same target object, not the list entry. The
                        // list only decides whether the test runs, and an empty list leaves the
                        // status untouched.
                        for (int listIndex = 0; listIndex < quest.questObjectList.Count; listIndex++)
                        {
                            if (objectReal.usedObject)
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                // usedQuestObject on the object is taken as the player to credit.
                                quest.player = objectReal.usedQuestObject;
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                            }
                            else
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                            }
                        }
                        break;
                    }
                case "UseAll":
                    {
                        // UseAll: every object in quest.chunkTarget with the target's name is
                        // collected once, with no importance filter.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                ObjectReal candidate = gc.objectRealList[objectIndex];
                                if (quest.chunkTarget == candidate.startingChunk && candidate.objectName == objectReal.objectName)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        bool objectsRemaining = false;
                        int listIndex = 0;
                        while (listIndex < quest.questObjectList.Count)
                        {
                            // listIndex is advanced before the checks, so the break below leaves
                            // it pointing past the failed object.
                            ObjectReal questObject = quest.questObjectList[listIndex];
                            listIndex++;
                            // A single object flagged failedUseObject fails the whole quest with
                            // "FailTimeUp", credits the local player, and stops the scan.
                            if (questObject.failedUseObject)
                            {
                                objectsRemaining = true;
                                quest.player = gc.playerAgent;
                                questsScript.SetQuestProgress(quest, "Failed", "FailTimeUp");
                                questsScript.StartFailedCoroutine(quest);
                                break;
                            }
                            // An unused object keeps the quest open. For a used object, its marker
                            // is destroyed once, with questTrigger as the latch.
                            if (!questObject.usedObject)
                            {
                                objectsRemaining = true;
                            }
                            else if (questObject.questTrigger == 0 && questObject.questObjectMarker != null)
                            {
                                questObject.questTrigger = 1;
                                Debug.Log("Destroy QuestMarker for: " + questObject + " - " + quest.questType);
                                Object.Destroy(questObject.questObjectMarker.gameObject);
                            }
                        }
                        // With every object used, the quest completes and the lights of
                        // quest.chosenChunk are switched off through gc.tileInfo.
                        if (!objectsRemaining)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            questsScript.doPlayerTally(quest);
                            gc.tileInfo.TurnOffLights(quest.chosenChunk.chunkID, true);
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                                break;
                            }
                            break;
                        }
                        else if (quest.questStatusCode != questStatusType.Failed)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            break;
                        }
                        break;
                    }
                case "FreeSlave":
                    {
                        // FreeSlave: the target agent must survive and end up with no slave
                        // owners.
                        Agent agent = (Agent)quest.questTarget1;
                        bool stillFriendly = false;
                        // A permanent death fails the quest at once with "FailKilledSlave", before
                        // any completion check.
                        if (agent.dead && (!agent.resurrect || agent.zombified) && !agent.teleporting)
                        {
                            questsScript.SetQuestProgress(quest, "Failed", "FailKilledSlave");
                            questsScript.StartFailedCoroutine(quest);
                            break;
                        }
                        // The slave counts as freed when slaveOwners is empty and a former owner
                        // was recorded. An empty owner list on its own is not enough.
                        if (agent.slaveOwners.Count == 0 && agent.hasFormerSlaveOwner)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            // If the former owner was an NPC, the player who last hit that owner
                            // gets credit. If the former owner was a player, that player gets
                            // credit.
                            if (agent.formerSlaveOwner.isPlayer == 0)
                            {
                                if (agent.formerSlaveOwner.lastHitByAgent != null)
                                {
                                    int playerIndex = 0;
                                    while (playerIndex < gc.playerAgentList.Count)
                                    {
                                        if (agent.formerSlaveOwner.lastHitByAgent == gc.playerAgentList[playerIndex])
                                        {
                                            quest.player = gc.playerAgentList[playerIndex];
                                        }
                                        playerIndex++;
                                    }
                                }
                            }
                            else
                            {
                                int ownerIndex = 0;
                                while (ownerIndex < gc.playerAgentList.Count)
                                {
                                    if (agent.formerSlaveOwner == gc.playerAgentList[ownerIndex])
                                    {
                                        quest.player = gc.playerAgentList[ownerIndex];
                                    }
                                    ownerIndex++;
                                }
                            }
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                                break;
                            }
                            break;
                        }
                        // The slave's relationship to every player is checked. A hostile relation
                        // caused by recent possession is reset to Neutral with zero hate. Any
                        // other hostile relation fails the quest straight away, even if another
                        // player is still on good terms.
                        for (int relIndex = 0; relIndex < gc.playerAgentList.Count; relIndex++)
                        {
                            if (agent.relationships.GetRelCode(gc.playerAgentList[relIndex]) == relStatus.Hostile)
                            {
                                if (gc.playerAgentList[relIndex].statusEffects.recentlyPossessed)
                                {
                                    agent.relationships.SetRel(gc.playerAgentList[relIndex], "Neutral");
                                    agent.relationships.SetRelHate(gc.playerAgentList[relIndex], 0);
                                    stillFriendly = true;
                                }
                                else
                                {
                                    questsScript.SetQuestProgress(quest, "Failed", "FailSlaveHatesYou");
                                    questsScript.StartFailedCoroutine(quest);
                                }
                            }
                            else
                            {
                                stillFriendly = true;
                            }
                        }
                        // If no player is friendly, the quest fails once more with
                        // "FailSlaveHatesYou". When every player is hostile, this can come on top
                        // of failures already recorded in the loop.
                        if (stillFriendly)
                        {
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Failed", "FailSlaveHatesYou");
                        questsScript.StartFailedCoroutine(quest);
                        break;
                    }
                case "Rescue":
                    {
                        // Rescue: the target agent is a prisoner to be freed and led either to the
                        // quest giver or to an exit point.
                        Agent agent = (Agent)quest.questTarget1;
                        // This records, once, every owned agent (ownerID not 0) that started in
                        // the prisoner's chunk. The list is used later to calm police station
                        // guards.
                        if (!quest.createdLists)
                        {
                            int agentIndex = 0;
                            while (agentIndex < gc.agentList.Count)
                            {
                                Agent guardAgent = gc.agentList[agentIndex];
                                if (guardAgent.startingChunk == agent.startingChunk && guardAgent.ownerID != 0)
                                {
                                    quest.questAgentList.Add(gc.agentList[agentIndex]);
                                }
                                agentIndex++;
                            }
                            quest.createdLists = true;
                        }
                        // With a giver, the quest completes when the rescued agent is within half
                        // a chunk of the quest ender and shares its prisoner value. Otherwise the
                        // status stays Accepted.
                        if (quest.questGiver != null)
                        {
                            if (Vector2.Distance(agent.transform.position, quest.questEnder.transform.position) < loadLevel.halfChunkSize && agent.prisoner == quest.questEnder.prisoner)
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                questsScript.doPlayerTally(quest);
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                            }
                            else
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                            }
                        }
                        else if (!agent.wantsToExit)
                        {
                            if (quest.extraVar == 0)
                            {
                                if (Vector2.Distance(agent.transform.position, gc.startingPoint.tr.position) < loadLevel.halfChunkSize)
                                {
                                    agent.wantsToExit = true;
                                }
                            }
                            else if (Vector2.Distance(agent.transform.position, gc.exitPoint.tr.position) < loadLevel.halfChunkSize)
                            {
                                agent.wantsToExit = true;
                            }
                        }
                        else if (agent.reachedExit)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            questsScript.doPlayerTally(quest);
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                            }
                        }
                        else
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                        }
                        // The hand-off runs once: when the agent stops being a prisoner while the
                        // quest is Accepted. tookRetrieveTarget latches it so that later calls
                        // skip this block.
                        if (agent.prisoner == 0 && !quest.tookRetrieveTarget && quest.questStatusCode == questStatusType.Accepted)
                        {
                            Agent rescuer = gc.playerAgent;
                            if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
                            {
                                // In the multiplayer modes the player recorded as Door.freerAgent
                                // is the rescuer. Failing that, the nearest player is chosen. For
                                // example, with players 6 and 12 units away, the one 6 units away
                                // wins, because each distance is compared against the running
                                // minimum that starts at 100000.
                                bool foundFreer = false;
                                if (Door.freerAgent != null && Door.freerAgent.isPlayer > 0)
                                {
                                    rescuer = Door.freerAgent;
                                    foundFreer = true;
                                }
                                if (!foundFreer)
                                {
                                    float closestDistance = 100000f;
                                    for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                                    {
                                        float distance = Vector2.Distance(gc.playerAgentList[playerIndex].tr.position, agent.tr.position);
                                        if (distance < closestDistance)
                                        {
                                            rescuer = gc.playerAgentList[playerIndex];
                                            closestDistance = distance;
                                        }
                                    }
                                }
                            }
                            // isPlayer starting at 1 maps to playerTally slots starting at 0. For
                            // example, isPlayer 2 adds one to playerTally[1], and an NPC rescuer
                            // adds nothing.
                            if (rescuer.isPlayer > 0)
                            {
                                quest.playerTally[rescuer.isPlayer - 1]++;
                            }
                            quest.tookRetrieveTarget = true;
                            // The fail-safe coroutine is started before the agent joins the party
                            // and is set to follow the rescuer as its employer.
                            agent.relationships.StartCoroutine(agent.relationships.RescueFollowFailSafe(rescuer, quest));
                            agent.relationships.JoinParty(rescuer);
                            agent.job = "Follow";
                            agent.jobCode = jobType.Follow;
                            agent.SetEmployer(rescuer);
                            agent.SetTraversable("");
                            agent.SetFollowing(rescuer);
                            // The line the prisoner speaks depends on whether there is a giver
                            // and, without one, on extraVar.
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    agent.SayDialogue("RescueStart", true);
                                }
                                else
                                {
                                    agent.SayDialogue("RescueStart2", true);
                                }
                            }
                            else
                            {
                                agent.SayDialogue("RescueToAgent", true);
                            }
                            // The destination marker goes on gc.elevatorDown for extraVar 0, on
                            // gc.elevatorUp otherwise, or on the giver if there is one.
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    questsScript.CreateQuestMarker(gc.elevatorDown, quest, "QuestTarget");
                                }
                                else
                                {
                                    questsScript.CreateQuestMarker(gc.elevatorUp, quest, "QuestTarget");
                                }
                            }
                            else
                            {
                                questsScript.CreateQuestMarker(quest.questGiver, quest, "QuestTarget");
                            }
                            // The agent must already carry a quest marker, because its text is set
                            // without a null check. The key names the destination chosen above.
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    agent.questObjectMarker.questMarkerText.SetText("RescueMarker2");
                                }
                                else
                                {
                                    agent.questObjectMarker.questMarkerText.SetText("RescueMarker4");
                                }
                            }
                            else
                            {
                                agent.questObjectMarker.questMarkerText.SetText("RescueMarker3");
                            }
                            // In a police station, a rescuer who is an enforcer or above the law
                            // makes each guard collected earlier and the prisoner mutually
                            // Neutral, so they do not fight on the way out.
                            if (agent.startingChunkReal.description == "PoliceStation" && (rescuer.enforcer || rescuer.aboveTheLaw))
                            {
                                for (int guardIndex = 0; guardIndex < quest.questAgentList.Count; guardIndex++)
                                {
                                    Agent guardAgent = quest.questAgentList[guardIndex];
                                    guardAgent.relationships.SetRel(agent, "Neutral");
                                    agent.relationships.SetRel(guardAgent, "Neutral");
                                }
                            }
                        }
                        // A permanent death fails the quest unless the agent had already reached
                        // the exit.
                        if (agent.dead && ((!agent.resurrect || agent.zombified) && (!agent.teleporting && !agent.reachedExit)))
                        {
                            questsScript.SetQuestProgress(quest, "Failed", "FailKilledPrisoner");
                            questsScript.StartFailedCoroutine(quest);
                        }
                        // Unlike FreeSlave, a hostile player does not fail the quest on its own.
                        // The first player who is not hostile ends the scan, and the quest fails
                        // only if every player is hostile.
                        bool stillFriendly = false;
                        for (int relIndex = 0; relIndex < gc.playerAgentList.Count; relIndex++)
                        {
                            if (agent.relationships.GetRelCode(gc.playerAgentList[relIndex]) == relStatus.Hostile)
                            {
                                if (gc.playerAgentList[relIndex].statusEffects.recentlyPossessed)
                                {
                                    agent.relationships.SetRel(gc.playerAgentList[relIndex], "Neutral");
                                    agent.relationships.SetRelHate(gc.playerAgentList[relIndex], 0);
                                    stillFriendly = true;
                                }
                            }
                            else
                            {
                                stillFriendly = true;
                                break;
                            }
                        }
                        if (stillFriendly)
                        {
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Failed", "FailPrisonerHatesYou");
                        questsScript.StartFailedCoroutine(quest);
                        break;
                    }
                case "Escort":
                    {
                        // Escort follows the Rescue flow, except that the escort starts when the
                        // agent gains an employer instead of when it leaves prison.
                        Agent agent = (Agent)quest.questTarget1;
                        if (quest.questGiver != null)
                        {
                            if (Vector2.Distance(agent.transform.position, quest.questEnder.transform.position) < loadLevel.halfChunkSize && agent.prisoner == quest.questEnder.prisoner)
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                questsScript.doPlayerTally(quest);
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                            }
                            else
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                            }
                        }
                        else if (!agent.wantsToExit)
                        {
                            if (quest.extraVar == 0)
                            {
                                if (Vector2.Distance(agent.transform.position, gc.startingPoint.tr.position) < loadLevel.halfChunkSize)
                                {
                                    agent.wantsToExit = true;
                                }
                            }
                            else if (Vector2.Distance(agent.transform.position, gc.exitPoint.tr.position) < loadLevel.halfChunkSize)
                            {
                                agent.wantsToExit = true;
                            }
                        }
                        else if (agent.reachedExit)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            questsScript.doPlayerTally(quest);
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                            }
                        }
                        else
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                        }
                        if (agent.hasEmployer && !quest.tookRetrieveTarget && quest.questStatusCode == questStatusType.Accepted)
                        {
                            Agent escorter = gc.playerAgent;
                            // In the multiplayer modes the agent's employer is credited, not the
                            // local player.
                            if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
                            {
                                escorter = agent.employer;
                            }
                            if (escorter.isPlayer > 0)
                            {
                                quest.playerTally[escorter.isPlayer - 1]++;
                            }
                            quest.tookRetrieveTarget = true;
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    agent.SayDialogue("RescueStart", true);
                                }
                                else
                                {
                                    agent.SayDialogue("RescueStart2", true);
                                }
                            }
                            else
                            {
                                agent.SayDialogue("RescueToAgent", true);
                            }
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    questsScript.CreateQuestMarker(gc.elevatorDown, quest, "QuestTarget");
                                }
                                else
                                {
                                    questsScript.CreateQuestMarker(gc.elevatorUp, quest, "QuestTarget");
                                }
                            }
                            else
                            {
                                questsScript.CreateQuestMarker(quest.questGiver, quest, "QuestTarget");
                            }
                            if (quest.questGiver == null)
                            {
                                if (quest.extraVar == 0)
                                {
                                    agent.questObjectMarker.questMarkerText.SetText("RescueMarker2");
                                }
                                else
                                {
                                    agent.questObjectMarker.questMarkerText.SetText("RescueMarker4");
                                }
                            }
                            else
                            {
                                agent.questObjectMarker.questMarkerText.SetText("RescueMarker3");
                            }
                        }
                        // An escorted agent that dies for good fails the quest, unless it reached
                        // the exit first.
                        if (agent.dead && ((!agent.resurrect || agent.zombified) && (!agent.teleporting && !agent.reachedExit)))
                        {
                            questsScript.SetQuestProgress(quest, "Failed", "FailKilledEscort");
                            questsScript.StartFailedCoroutine(quest);
                        }
                        // At least one non-hostile player keeps the escort going. A hostile
                        // relation caused by possession is reset and still counts as friendly.
                        bool stillFriendly = false;
                        int relIndex = 0;
                        while (relIndex < gc.playerAgentList.Count)
                        {
                            if (agent.relationships.GetRelCode(gc.playerAgentList[relIndex]) == relStatus.Hostile)
                            {
                                if (gc.playerAgentList[relIndex].statusEffects.recentlyPossessed)
                                {
                                    agent.relationships.SetRel(gc.playerAgentList[relIndex], "Neutral");
                                    agent.relationships.SetRelHate(gc.playerAgentList[relIndex], 0);
                                    stillFriendly = true;
                                }
                            }
                            else
                            {
                                stillFriendly = true;
                                break;
                            }
                            relIndex++;
                        }
                        if (stillFriendly)
                        {
                            break;
                        }
                        questsScript.SetQuestProgress(quest, "Failed", "FailEscortHatesYou");
                        questsScript.StartFailedCoroutine(quest);
                        break;
                    }
                case "RoughUp":
                    {
                        // RoughUp: the quest completes as soon as the target's top goal is "Flee".
                        // The local player gets credit by default, replaced by the last hitter
                        // when that was a player.
                        Agent agent = (Agent)quest.questTarget1;
                        if (agent.brain.Goals.Count > 0 && agent.brain.Goals[0].goalName == "Flee")
                        {
                            quest.player = gc.playerAgent;
                            if (agent.lastHitByAgent != null)
                            {
                                for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                                {
                                    if (agent.lastHitByAgent == gc.playerAgentList[playerIndex])
                                    {
                                        quest.player = gc.playerAgentList[playerIndex];
                                    }
                                }
                            }
                            questsScript.SetQuestProgress(quest, "Completed");
                        }
                        // The death check runs after the flee check. If the target flees and dies
                        // before the same call, the quest ends as Failed, and any later call that
                        // sees the target dead also overwrites Completed with Failed.
                        if (agent.dead && (!agent.resurrect || agent.zombified) && !agent.teleporting)
                        {
                            questsScript.SetQuestProgress(quest, "Failed");
                            questsScript.StartFailedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "GiveStatusEffect":
                    {
                        // GiveStatusEffect: the quest completes as soon as the target has the
                        // effect named by questTargetName1. Credit goes first to the local player
                        // and then to the last hitting player.
                        Agent agent = (Agent)quest.questTarget1;
                        if (agent.statusEffects.hasStatusEffect(quest.questTargetName1))
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            quest.player = gc.playerAgent;
                            if (agent.lastHitByAgent != null)
                            {
                                for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
                                {
                                    if (agent.lastHitByAgent == gc.playerAgentList[playerIndex])
                                    {
                                        quest.player = gc.playerAgentList[playerIndex];
                                    }
                                }
                            }
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                            }
                        }
                        // Death fails the quest only if it is not Completed, so killing the target
                        // after it received the effect keeps the completion.
                        if (agent.dead && ((!agent.resurrect || agent.zombified) && (!agent.teleporting && quest.questStatusCode != questStatusType.Completed)))
                        {
                            questsScript.SetQuestProgress(quest, "Failed");
                            questsScript.StartFailedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "PlantItem":
                    {
                        // PlantItem: the list holds the plant location if it was in the world list
                        // on the first evaluation.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        if (!quest.createdLists)
                        {
                            int objectIndex = 0;
                            while (objectIndex < gc.objectRealList.Count)
                            {
                                if (gc.objectRealList[objectIndex].objectRealID == objectReal.objectRealID)
                                {
                                    quest.questObjectList.Add(gc.objectRealList[objectIndex]);
                                }
                                objectIndex++;
                            }
                            quest.createdLists = true;
                        }
                        bool locationExists = false;
                        int listIndex = 0;
                        // Any entry marks the location as existing, and every entry re-tests the
                        // same target object's usedObject flag.
                        while (listIndex < quest.questObjectList.Count)
                        {
                            locationExists = true;
                            if (objectReal.usedObject)
                            {
                                questsScript.SetQuestProgress(quest, "Completed");
                                quest.player = objectReal.usedQuestObject;
                                if (quest.questGiver == null)
                                {
                                    questsScript.StartCompletedCoroutine(quest);
                                }
                            }
                            else
                            {
                                questsScript.SetQuestProgress(quest, "Accepted");
                            }
                            listIndex++;
                        }
                        if (locationExists)
                        {
                            break;
                        }
                        // An empty list means the location is gone, and the quest fails with
                        // "FailPlantLocationDestroyed".
                        questsScript.SetQuestProgress(quest, "Failed", "FailPlantLocationDestroyed");
                        questsScript.StartFailedCoroutine(quest);
                        break;
                    }
                case "PrisonBreak":
                    {
                        // PrisonBreak: every unowned agent (ownerID 0) that started in the target
                        // chunk is collected once. Each is then judged on its prisoner and
                        // prisonEscape values.
                        if (!quest.createdLists)
                        {
                            int agentIndex = 0;
                            while (agentIndex < gc.agentList.Count)
                            {
                                Agent chunkAgent = gc.agentList[agentIndex];
                                if (quest.chunkTarget == chunkAgent.startingChunk && chunkAgent.ownerID == 0)
                                {
                                    quest.questAgentList.Add(gc.agentList[agentIndex]);
                                }
                                agentIndex++;
                            }
                            quest.createdLists = true;
                        }
                        bool prisonersRemaining = false;
                        bool prisonersAlive = false;
                        int prisonerIndex = 0;
                        while (prisonerIndex < quest.questAgentList.Count)
                        {
                            Agent prisonerAgent = quest.questAgentList[prisonerIndex];
                            // A prisoner or escapee who died without resurrecting or teleporting
                            // loses its marker once, latched by questTrigger.
                            if (prisonerAgent.dead && !prisonerAgent.resurrect && !prisonerAgent.teleporting && prisonerAgent.questTrigger == 0 && (prisonerAgent.prisoner > 0 || prisonerAgent.prisonEscape > 0) && prisonerAgent.questObjectMarker != null)
                            {
                                prisonerAgent.questTrigger = 1;
                                Debug.Log("Destroy QuestMarker for: " + prisonerAgent + " - " + quest.questType);
                                Object.Destroy(prisonerAgent.questObjectMarker.gameObject);
                            }
                            // An agent keeps the quest alive if it is a prisoner or escapee, has
                            // no owner, and is either alive-like or no longer imprisoned.
                            if ((!prisonerAgent.dead || prisonerAgent.resurrect || prisonerAgent.teleporting || prisonerAgent.prisoner <= 0) && (prisonerAgent.prisoner > 0 || prisonerAgent.prisonEscape > 0) && prisonerAgent.ownerID == 0)
                            {
                                prisonersAlive = true;
                            }
                            // A living, unowned agent that is still imprisoned keeps the quest
                            // open and skips the freed-prisoner handling.
                            if (prisonerAgent.prisoner > 0 && (!prisonerAgent.dead || prisonerAgent.teleporting || prisonerAgent.resurrect) && prisonerAgent.ownerID == 0)
                            {
                                prisonersRemaining = true;
                                prisonerIndex++;
                                continue;
                            }
                            // The first time a freed prisoner is seen alive-like, its quest marker
                            // gives way to a map marker, which is only spawned if it is not dead.
                            // Door.freerAgent gets one tally point if it is a player.
                            if (prisonerAgent.questTrigger == 0)
                            {
                                if (!prisonerAgent.dead || prisonerAgent.teleporting || prisonerAgent.resurrect)
                                {
                                    prisonerAgent.questTrigger = 1;
                                    if (prisonerAgent.questObjectMarker != null)
                                    {
                                        Debug.Log("Destroy QuestMarker for: " + prisonerAgent + " - " + quest.questType);
                                        Object.Destroy(prisonerAgent.questObjectMarker.gameObject);
                                    }
                                    if (!prisonerAgent.dead)
                                    {
                                        prisonerAgent.SpawnNewMapMarker();
                                    }
                                    if (Door.freerAgent != null && Door.freerAgent.isPlayer > 0)
                                    {
                                        quest.playerTally[Door.freerAgent.isPlayer - 1]++;
                                    }
                                }
                            }
                            prisonerIndex++;
                        }
                        // Outcome, for example: one prisoner still locked up and alive, one freed,
                        // one dead. prisonersAlive and prisonersRemaining are both true, so the
                        // quest stays Accepted. With no living prisoners it fails, whatever else
                        // holds.
                        if (!prisonersAlive)
                        {
                            questsScript.SetQuestProgress(quest, "Failed", "FailKilledAllPrisoners");
                            questsScript.StartFailedCoroutine(quest);
                            break;
                        }
                        if (prisonersRemaining)
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                            break;
                        }
                        // Tallies are applied before the status change here, the reverse of
                        // DestroyAll and KillAll.
                        questsScript.doPlayerTally(quest);
                        questsScript.SetQuestProgress(quest, "Completed");
                        if (quest.questGiver == null)
                        {
                            questsScript.StartCompletedCoroutine(quest);
                            break;
                        }
                        break;
                    }
                case "FindBombs":
                    {
                        // FindBombs: three containers each hold one bomb item, named by
                        // questTargetName1, questTargetName2 and questTargetName3. The quest ends
                        // when none is left in a container or on the ground.
                        ObjectReal objectReal = (ObjectReal)quest.questTarget1;
                        ObjectReal target2 = (ObjectReal)quest.questTarget2;
                        ObjectReal target3 = (ObjectReal)quest.questTarget3;
                        // The three containers are put into the list once, so each hasTarget flag
                        // below is true while its container's ID is still listed.
                        if (!quest.createdLists)
                        {
                            quest.questObjectList.Add(objectReal);
                            quest.questObjectList.Add(target2);
                            quest.questObjectList.Add(target3);
                            quest.createdLists = true;
                        }
                        // No scores are written to this array, so every entry is 0 when it is
                        // read.
                        int[] playerScores = new int[10];
                        bool hasTarget1 = false;
                        bool hasTarget2 = false;
                        bool hasTarget3 = false;
                        int listIndex = 0;
                        while (listIndex < quest.questObjectList.Count)
                        {
                            ObjectReal listedObject = quest.questObjectList[listIndex];
                            if (listedObject.objectRealID == objectReal.objectRealID)
                            {
                                hasTarget1 = true;
                            }
                            if (listedObject.objectRealID == target2.objectRealID)
                            {
                                hasTarget2 = true;
                            }
                            if (listedObject.objectRealID == target3.objectRealID)
                            {
                                hasTarget3 = true;
                            }
                            listIndex++;
                        }
                        // Each container gets its own one-shot latch (triggerPoint, triggerPoint2,
                        // triggerPoint3). When the container is unlisted or lacks its bomb, the
                        // latch fires: the shared targetItem count drops by one, a listed
                        // container loses its marker and becomes usedObject, and the first
                        // matching ground item is marked.
                        if (quest.triggerPoint == 0 && objectReal != null && (!hasTarget1 || !objectReal.objectInvDatabase.HasItem(quest.questTargetName1)))
                        {
                            quest.triggerPoint = 1;
                            // The count goes down once per container. For example, a count of 3
                            // reaches 0 after all three containers fire.
                            quest.targetItem.invItemCount--;
                            if (hasTarget1)
                            {
                                Debug.Log("Destroy QuestMarker for: " + objectReal + " - " + quest.questType);
                                // This code assumes a listed container still carries its quest
                                // marker at this point.
                                Object.Destroy(objectReal.questObjectMarker.gameObject);
                                objectReal.usedObject = true;
                            }
                            int itemIndex = 0;
                            while (itemIndex < gc.itemList.Count)
                            {
                                Item bombItem = gc.itemList[itemIndex];
                                if (bombItem.invItem.invItemName == quest.questTargetName1)
                                {
                                    questsScript.CreateQuestMarker(bombItem, quest, "QuestTarget");
                                    break;
                                }
                                itemIndex++;
                            }
                        }
                        if (quest.triggerPoint2 == 0 && target2 != null && (!hasTarget2 || !target2.objectInvDatabase.HasItem(quest.questTargetName2)))
                        {
                            quest.triggerPoint2 = 1;
                            quest.targetItem.invItemCount--;
                            if (hasTarget2)
                            {
                                Debug.Log("Destroy QuestMarker for: " + target2 + " - " + quest.questType);
                                Object.Destroy(target2.questObjectMarker.gameObject);
                                target2.usedObject = true;
                            }
                            int itemIndex2 = 0;
                            while (itemIndex2 < gc.itemList.Count)
                            {
                                Item bombItem2 = gc.itemList[itemIndex2];
                                if (bombItem2.invItem.invItemName == quest.questTargetName2)
                                {
                                    questsScript.CreateQuestMarker(bombItem2, quest, "QuestTarget");
                                    break;
                                }
                                itemIndex2++;
                            }
                        }
                        if (quest.triggerPoint3 == 0 && target3 != null && (!hasTarget3 || !target3.objectInvDatabase.HasItem(quest.questTargetName3)))
                        {
                            quest.triggerPoint3 = 1;
                            quest.targetItem.invItemCount--;
                            if (hasTarget3)
                            {
                                Debug.Log("Destroy QuestMarker for: " + target3 + " - " + quest.questType);
                                Object.Destroy(target3.questObjectMarker.gameObject);
                                target3.usedObject = true;
                            }
                            int itemIndex3 = 0;
                            while (itemIndex3 < gc.itemList.Count)
                            {
                                Item bombItem3 = gc.itemList[itemIndex3];
                                if (bombItem3.invItem.invItemName == quest.questTargetName3)
                                {
                                    questsScript.CreateQuestMarker(bombItem3, quest, "QuestTarget");
                                    break;
                                }
                                itemIndex3++;
                            }
                        }
                        // Bombs remain while any container still holds its bomb or any item in
                        // gc.itemList has one of the three names. The nested checks stop early
                        // once one is found.
                        bool bombsRemaining = false;
                        if (objectReal != null && objectReal.objectInvDatabase.HasItem(quest.questTargetName1))
                        {
                            bombsRemaining = true;
                        }
                        if (!bombsRemaining)
                        {
                            if (target2 != null && target2.objectInvDatabase.HasItem(quest.questTargetName2))
                            {
                                bombsRemaining = true;
                            }
                            if (!bombsRemaining)
                            {
                                if (target3 != null && target3.objectInvDatabase.HasItem(quest.questTargetName3))
                                {
                                    bombsRemaining = true;
                                }
                                if (!bombsRemaining)
                                {
                                    int groundIndex = 0;
                                    while (groundIndex < gc.itemList.Count)
                                    {
                                        Item groundItem = gc.itemList[groundIndex];
                                        if (groundItem.itemName == quest.questTargetName1 || groundItem.itemName == quest.questTargetName2 || groundItem.itemName == quest.questTargetName3)
                                        {
                                            bombsRemaining = true;
                                        }
                                        groundIndex++;
                                    }
                                }
                            }
                        }
                        // With every score at 0, the >= test replaces the candidate on each pass,
                        // so the last player in gc.playerAgentList is credited. A lone player is
                        // credited directly.
                        if (!bombsRemaining)
                        {
                            questsScript.SetQuestProgress(quest, "Completed");
                            quest.tookRetrieveTarget = true;
                            int bestScore = 0;
                            int playerIndex = 0;
                            while (playerIndex < gc.playerAgentList.Count)
                            {
                                if (playerScores[playerIndex] >= bestScore)
                                {
                                    quest.player = gc.playerAgentList[playerIndex];
                                    bestScore = playerScores[playerIndex];
                                }
                                playerIndex++;
                            }
                            if (quest.questGiver == null)
                            {
                                questsScript.StartCompletedCoroutine(quest);
                            }
                        }
                        else
                        {
                            questsScript.SetQuestProgress(quest, "Accepted");
                        }
                        break;
                    }
                default:
                    break;
            }
            // Runs for quests of every type, after their branch. All three failures below can be
            // recorded in one call.
            if (quest.hasQuestGiver)
            {
                // A permanently dead quest ender fails the quest.
                if (quest.questEnder.dead && (!quest.questEnder.resurrect || quest.questEnder.zombified) && !quest.questEnder.teleporting)
                {
                    questsScript.SetQuestProgress(quest, "Failed", "FailKilledQuestGiver");
                    questsScript.StartFailedCoroutine(quest);
                }
                // A permanently dead giver fails the quest only while the status code still holds
                // the enum's default value and the giver is not teleporting.
                if (quest.questGiver.dead && (!quest.questGiver.resurrect || quest.questGiver.zombified))
                {
                    if (!quest.questGiver.teleporting && quest.questStatusCode == default(questStatusType))
                    {
                        questsScript.SetQuestProgress(quest, "Failed", "FailKilledQuestGiver");
                        questsScript.StartFailedCoroutine(quest);
                    }
                }
                List<Agent> playerAgentList = gc.playerAgentList;
                bool giverFriendly = false;
                for (int playerIndex = 0; playerIndex < playerAgentList.Count; playerIndex++)
                {
                    // RelList2 is indexed by agentID, so each player's agentID must be a valid
                    // index into the giver's relationship table.
                    Relationship relationship = quest.questGiver.relationships.RelList2[playerAgentList[playerIndex].agentID];
                    // Hostile counts against the giver, and so does Annoyed with more than one
                    // strike. For example, Annoyed with 2 strikes counts as hostile, while Annoyed
                    // with 1 strike counts as friendly and ends the scan.
                    if (relationship.relTypeCode == relStatus.Hostile || (relationship.relTypeCode == relStatus.Annoyed && relationship.relStrikes > 1))
                    {
                        if (playerAgentList[playerIndex].statusEffects.recentlyPossessed)
                        {
                            quest.questGiver.relationships.SetRel(playerAgentList[playerIndex], "Neutral");
                            quest.questGiver.relationships.SetRelHate(playerAgentList[playerIndex], 0);
                            giverFriendly = true;
                        }
                    }
                    else
                    {
                        giverFriendly = true;
                        break;
                    }
                }
                // Only when no player is friendly does the quest fail with
                // "FailQuestGiverHatesYou". The check repeats on every call while that stays true.
                if (!giverFriendly)
                {
                    questsScript.SetQuestProgress(quest, "Failed", "FailQuestGiverHatesYou");
                    questsScript.StartFailedCoroutine(quest);
                }
            }
            questIndex++;
        }
    }
}
