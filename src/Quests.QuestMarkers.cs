/*
 * Places quest markers on the playfield and ties quest state to the marked targets. A marker is a
 * world-space piece parented to the target, a pair of minimap icons and, for some kinds, a
 * floating text label. SetupQuestMarkers2 is a coroutine that scans agents, objects and items for
 * quest types with many targets and calls CreateQuestMarker on each match; a client rescans once a
 * second for up to ten passes, the server runs one pass. CreateQuestMarker either instantiates
 * each piece or, in a streaming world, takes the next slot from the streaming controller's pools;
 * it links the pieces and, in some modes, starts them a frame later through StartQuestMarkers.
 * AddQuest checks inventory space for the quest's starting items, accepts the quest, sets escort
 * and rescue relationships and puts the quest in the first free quest-sheet slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class Quests : MonoBehaviour {

    /// <summary>
    /// Coroutine that finds the targets of several quest types and gives each a marker. The
    /// do/while condition makes the server run the body once, while a client repeats it every
    /// second for at most ten passes, so objects that appear on the client during that window are
    /// picked up by a later pass. cantCreateOnClient1 only gates the item search for retrieve-style
    /// quests.
    /// </summary>
    IEnumerator SetupQuestMarkers2(Quest newQuest, bool cantCreateOnClient1)
    {
        // Counts passes, not real seconds; each pass waits one second at its end, so a client
        // stops after pass 10.
        int secondsPassed = 0;
        // Objects handled in an earlier pass. Checking this list first keeps repeated passes from
        // making a second marker, setting flags again or counting a target twice in totalTargets.
        List<PlayfieldObject> dealtWithObjects = new List<PlayfieldObject>();

        do
        {
            // The item and podium searches run only on a client.
            if (!gc.serverPlayer)
            {
                // For these quest types the first item in gc.itemDic whose inventory name equals
                // questTargetName1 is marked, provided no cinematic is running and
                // cantCreateOnClient1 is true.
                if ((newQuest.questType == "Retrieve" || newQuest.questType == "KillAndRetrieve" || newQuest.questType == "FindBombs" || newQuest.questType == "DestroyAndRetrieve" || newQuest.questType == "MayorQuest") && cantCreateOnClient1)
                {
                    foreach (KeyValuePair<int, Item> entry in gc.itemDic)
                    {
                        Item item = entry.Value;
                        if (item.invItem.invItemName == newQuest.questTargetName1 && !gc.cinematic)
                        {
                            if (!dealtWithObjects.Contains(item))
                            {
                                CreateQuestMarker(item, newQuest, "QuestTarget");
                                dealtWithObjects.Add(item);
                            }
                            // The loop stops at the first matching item even when it was already
                            // dealt with, so at most one item per quest is marked, never two items
                            // with the same name.
                            break;
                        }
                    }
                }
                // Trigger point 2 of a mayor quest marks the first object named Podium in
                // gc.objectRealList; no marker is made if none exists yet, and a later client pass
                // may find it.
                if (newQuest.questType == "MayorQuest" && newQuest.triggerPoint == 2)
                {
                    ObjectReal tempObject = null;
                    for (int i = 0; i < gc.objectRealList.Count; i++)
                    {
                        if (gc.objectRealList[i].objectName == "Podium")
                        {
                            tempObject = gc.objectRealList[i];
                            break;
                        }
                    }
                    if (tempObject != null)
                    {
                        if (!dealtWithObjects.Contains(tempObject))
                        {
                            CreateQuestMarker(tempObject, newQuest, "QuestTarget");
                            dealtWithObjects.Add(tempObject);
                        }
                    }
                }
            }

            // KillAll marks every agent that started in the target chunk and shares the owner ID
            // of questTarget1, skipping bouncers, guards and ghosts; questTarget1 must be an Agent
            // or the cast throws.
            if (newQuest.questType == "KillAll")
            {
                Agent questTargetAgent;
                questTargetAgent = (Agent)newQuest.questTarget1;

                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent tempAgent = gc.agentList[i];
                    if (newQuest.chunkTarget == tempAgent.startingChunk)
                    {
                        if (tempAgent.ownerID == questTargetAgent.ownerID && tempAgent.agentName != "Bouncer" && tempAgent.agentName != "Guard" && tempAgent.agentName != "Guard2" && !tempAgent.ghost)
                        {
                            if (!dealtWithObjects.Contains(tempAgent))
                            {
                                // The server marks dead matches too, a client only living ones; an
                                // agent that already carries a quest marker keeps it and gets no
                                // second one.
                                if (gc.serverPlayer || !tempAgent.dead)
                                {
                                    if (tempAgent.questObjectMarker == null)
                                    {
                                        CreateQuestMarker(tempAgent, newQuest, "QuestTarget");
                                    }
                                }
                                // wontFlee is set and the agent recorded even when no marker was
                                // made, so a dead agent seen on a client lands in the dealt list
                                // and gets no marker in later passes either.
                                tempAgent.wontFlee = true;
                                dealtWithObjects.Add(tempAgent);
                            }
                        }
                    }
                }
            }

            // FreeSlave makes no markers here; it only stops slavemasters in the target chunk from
            // fleeing.
            if (newQuest.questType == "FreeSlave")
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent tempAgent = gc.agentList[i];
                    if (newQuest.chunkTarget == tempAgent.startingChunk)
                    {
                        if (tempAgent.agentName == "Slavemaster")
                        {
                            if (!dealtWithObjects.Contains(tempAgent))
                            {
                                tempAgent.wontFlee = true;
                                dealtWithObjects.Add(tempAgent);
                            }
                        }
                    }
                }
            }

            // UseAll marks each object in the target chunk with the same objectName as
            // questTarget1 and raises totalTargets once per newly found object. With three
            // matching objects, totalTargets grows by three on the first pass and by nothing on
            // later passes unless a new match appears.
            if (newQuest.questType == "UseAll")
            {
                ObjectReal questTargetObject;
                questTargetObject = (ObjectReal)newQuest.questTarget1;

                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ObjectReal tempObject = gc.objectRealList[i];
                    if (newQuest.chunkTarget == tempObject.startingChunk)
                    {
                        if (tempObject.objectName == questTargetObject.objectName)
                        {
                            if (!dealtWithObjects.Contains(tempObject))
                            {
                                if (tempObject.questObjectMarker == null)
                                {
                                    CreateQuestMarker(tempObject, newQuest, "QuestTarget");
                                }
                                // importantToClient and the target count are updated even when the
                                // object already had a marker.
                                tempObject.importantToClient = true;
                                newQuest.totalTargets++;
                                dealtWithObjects.Add(tempObject);
                            }
                        }
                    }
                }
            }

            // Same scan as UseAll, except that the server also marks objects already destroyed; a
            // client gives destroyed objects no marker but still counts them in totalTargets.
            if (newQuest.questType == "DestroyAll")
            {
                ObjectReal questTargetObject;
                questTargetObject = (ObjectReal)newQuest.questTarget1;

                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ObjectReal tempObject = gc.objectRealList[i];
                    if (newQuest.chunkTarget == tempObject.startingChunk)
                    {
                        if (tempObject.objectName == questTargetObject.objectName)
                        {
                            if (!dealtWithObjects.Contains(tempObject))
                            {
                                if (gc.serverPlayer || !tempObject.destroyed)
                                {
                                    if (tempObject.questObjectMarker == null)
                                    {
                                        CreateQuestMarker(tempObject, newQuest, "QuestTarget");
                                    }
                                }
                                tempObject.importantToClient = true;
                                newQuest.totalTargets++;
                                dealtWithObjects.Add(tempObject);
                            }
                        }
                    }
                }
            }

            if (newQuest.questType == "PrisonBreak")
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent tempAgent = gc.agentList[i];
                    if (newQuest.chunkTarget == tempAgent.startingChunk)
                    {
                        // Only prisoners with owner ID 0 that started in the target chunk are
                        // marked; no other agent fields are changed here.
                        if (tempAgent.prisoner > 0 && tempAgent.ownerID == 0)
                        {
                            if (!dealtWithObjects.Contains(tempAgent))
                            {
                                if (tempAgent.questObjectMarker == null)
                                {
                                    CreateQuestMarker(tempAgent, newQuest, "QuestTarget");
                                }
                                dealtWithObjects.Add(tempAgent);
                            }
                        }
                    }
                }
            }

            // The wait also happens on the server, after its single pass, so there the coroutine
            // ends one second after it starts.
            yield return new WaitForSeconds(1.0f);

            secondsPassed++;
        } while (secondsPassed < 10 && !gc.serverPlayer);
    }

    /// <summary>
    /// Overload for markers that need no home-base marker type; homeBaseMarkerType is passed as
    /// null.
    /// </summary>
    public void CreateQuestMarker(PlayfieldObject myObject, Quest newQuest, string markerType)
    {
        CreateQuestMarker(myObject, newQuest, markerType, null);

    }

    /// <summary>
    /// Builds the full marker set for myObject: a world-space QuestMarker parented to the object,
    /// two QuestMarkerSmall icons for the small and big minimap, and a QuestMarkerText for quest
    /// targets, big-quest objects and home-base markers. markerType picks the flags, the field on
    /// myObject that stores the marker and the extra setup. newQuest may be null for non-quest and
    /// home-base markers, but QuestTarget reads newQuest.questType, so it needs a quest.
    /// </summary>
    public void CreateQuestMarker(PlayfieldObject myObject, Quest newQuest, string markerType, string homeBaseMarkerType)
    {
        // The same zero vector is used as the spawn point of the world marker and of the text
        // label.
        Vector3 spawnPosition = new Vector3(0, 0, 0);

        GameObject tempQuestMarkerObject = null;
        // In a streaming world the pieces come from pools on the streaming controller: the
        // iterator is the next slot to hand out and the count is the number of pooled objects.
        // When the iterator has reached the count, a new object is instantiated and appended, so
        // the slot read next exists as long as list length and count stay in step. With count 4
        // and iterator 4, a fifth marker is made, count becomes 5, slot 4 is activated and the
        // iterator moves to 5.
        if (gc.streamingWorld)
        {
            if (gc.streamingWorldController.questMarkerIterator >= gc.streamingWorldController.questMarkerCount)
            {
                tempQuestMarkerObject = (GameObject)Instantiate(questMarkerPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), myObject.transform);
                gc.streamingWorldController.questMarkerList.Add(tempQuestMarkerObject);
                gc.streamingWorldController.questMarkerCount++;
            }
            gc.streamingWorldController.questMarkerList[gc.streamingWorldController.questMarkerIterator].SetActive(true);
            tempQuestMarkerObject = gc.streamingWorldController.questMarkerList[gc.streamingWorldController.questMarkerIterator];
            tempQuestMarkerObject.GetComponent<QuestMarker>().isDestroyStreaming = false;
            // spawnPosition is always zero here, so the second test always holds, and every
            // handed-out marker is moved to the origin and reparented under myObject, whatever it
            // was attached to before.
            if (tempQuestMarkerObject.transform.position != spawnPosition || spawnPosition == Vector3.zero)
            {
                tempQuestMarkerObject.transform.position = spawnPosition;
                tempQuestMarkerObject.transform.SetParent(myObject.transform);
            }
            gc.streamingWorldController.questMarkerIterator++;
        }
        else
        {
            // Outside a streaming world each piece is a fresh instance and no pool counters
            // change.
            tempQuestMarkerObject = (GameObject)Instantiate(questMarkerPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), myObject.transform);
        }
        // With a quest the name is markerType plus quest type, e.g. "QuestTarget (KillAll)";
        // without one, a big-quest object gets "BigQuestTarget (objectName)" and anything else
        // "markerType (objectName)".
        if (newQuest != null) {
            tempQuestMarkerObject.name = markerType + " (" + newQuest.questType + ")";
        }
        else if (myObject.isBigQuestObject && !myObject.noBigQuestMarker)
        {
            tempQuestMarkerObject.name = "BigQuestTarget (" + myObject.objectName + ")";
        }
        else {
            tempQuestMarkerObject.name = markerType + " (" + myObject.objectName + ")";
        }
        // quest stays null on markers made without a quest, such as non-quest and home-base
        // markers.
        QuestMarker questMarker = tempQuestMarkerObject.GetComponent<QuestMarker>();
        questMarker.quest = newQuest;
        
        Vector3 spawnPosition2 = new Vector3(0, 0, 0);

        GameObject tempQuestMarkerObjectSmall = null;
        GameObject tempQuestMarkerObject2Small = null;

        // Minimap icons share one pool, and each call takes two consecutive slots: the first for
        // gc.minimap, the second for gc.minimapBig. The second capacity check runs after the
        // iterator has moved, so it can add an object even when the first check did not.
        if (gc.streamingWorld)
        {
            if (gc.streamingWorldController.questMarkerSmallIterator >= gc.streamingWorldController.questMarkerSmallCount)
            {
                tempQuestMarkerObjectSmall = (GameObject)Instantiate(questMarkerSmallPrefab, spawnPosition2, Quaternion.Euler(0, 0, 0), gc.minimap.transform);
                gc.streamingWorldController.questMarkerSmallList.Add(tempQuestMarkerObjectSmall);
                gc.streamingWorldController.questMarkerSmallCount += 1;
            }
            gc.streamingWorldController.questMarkerSmallList[gc.streamingWorldController.questMarkerSmallIterator].SetActive(true);
            tempQuestMarkerObjectSmall = gc.streamingWorldController.questMarkerSmallList[gc.streamingWorldController.questMarkerSmallIterator];
            {
                if (tempQuestMarkerObjectSmall.transform.position != spawnPosition2 || spawnPosition2 == Vector3.zero)
                {
                    tempQuestMarkerObjectSmall.transform.position = spawnPosition2;
                    tempQuestMarkerObjectSmall.transform.SetParent(gc.minimap.transform);
                }
            }
            gc.streamingWorldController.questMarkerSmallIterator++;

            if (gc.streamingWorldController.questMarkerSmallIterator >= gc.streamingWorldController.questMarkerSmallCount)
            {
                tempQuestMarkerObject2Small = (GameObject)Instantiate(questMarkerSmallPrefab, spawnPosition2, Quaternion.Euler(0, 0, 0), gc.minimapBig.transform);
                gc.streamingWorldController.questMarkerSmallList.Add(tempQuestMarkerObject2Small);
                gc.streamingWorldController.questMarkerSmallCount += 1;
            }
            gc.streamingWorldController.questMarkerSmallList[gc.streamingWorldController.questMarkerSmallIterator].SetActive(true);
            tempQuestMarkerObject2Small = gc.streamingWorldController.questMarkerSmallList[gc.streamingWorldController.questMarkerSmallIterator];
            {
                if (tempQuestMarkerObject2Small.transform.position != spawnPosition2 || spawnPosition2 == Vector3.zero)
                {
                    tempQuestMarkerObject2Small.transform.position = spawnPosition2;
                    tempQuestMarkerObject2Small.transform.SetParent(gc.minimapBig.transform);
                }
            }
            gc.streamingWorldController.questMarkerSmallIterator++;
        }
        else
        {
            tempQuestMarkerObjectSmall = (GameObject)Instantiate(questMarkerSmallPrefab, spawnPosition2, Quaternion.Euler(0, 0, 0), gc.minimap.transform);
            tempQuestMarkerObject2Small = (GameObject)Instantiate(questMarkerSmallPrefab, spawnPosition2, Quaternion.Euler(0, 0, 0), gc.minimapBig.transform);
        }
        // Only the small-minimap icon loses its collider; the big-map icon keeps its
        // CircleCollider2D enabled.
        tempQuestMarkerObjectSmall.GetComponent<CircleCollider2D>().enabled = false;

        if (newQuest != null) {
            tempQuestMarkerObjectSmall.name = markerType + " (" + newQuest.questType + ")";
            tempQuestMarkerObject2Small.name = markerType + " (" + newQuest.questType + ")";
        }
        else if (myObject.isBigQuestObject && !myObject.noBigQuestMarker)
        {
            tempQuestMarkerObjectSmall.name = "BigQuestTarget (" + myObject.objectName + ")";
            tempQuestMarkerObject2Small.name = "BigQuestTarget (" + myObject.objectName + ")";
        }
        else {
            tempQuestMarkerObjectSmall.name = markerType + " (" + myObject.objectName + ")";
            tempQuestMarkerObject2Small.name = markerType + " (" + myObject.objectName + ")";
        }

        // Both icons start at unit scale; the big-map icon is rescaled just below.
        tempQuestMarkerObjectSmall.transform.localScale = new Vector3(1, 1, 1);
        tempQuestMarkerObject2Small.transform.localScale = new Vector3(1, 1, 1);

        QuestMarkerSmall questMarkerSmall = tempQuestMarkerObjectSmall.GetComponent<QuestMarkerSmall>();
        QuestMarkerSmall questMarkerSmall2 = tempQuestMarkerObject2Small.GetComponent<QuestMarkerSmall>();
        // This flag tells each icon which minimap it belongs to.
        questMarkerSmall.NetworkminimapBig = false;
        questMarkerSmall2.NetworkminimapBig = true;

        questMarkerSmall.quest = newQuest;
        questMarkerSmall2.quest = newQuest;

        // Quest icons on the big map are drawn larger: a QuestTarget icon gets scale (1.5, 1.5,
        // 1), while NonQuestObject and NonQuestAgent icons stay at (1, 1, 1).
        float sizeChange = 1.5f;
        if (markerType == "NonQuestObject" || markerType == "NonQuestAgent")
        {
            sizeChange = 1.0f;
        }
        tempQuestMarkerObject2Small.transform.localScale = new Vector3(sizeChange, sizeChange, 1);

        GameObject tempQuestMarkerTextObject = null;

        QuestMarkerText questMarkerText = null;
        if (newQuest != null)
        {
            // Debug trace of each marker made for a quest.
            Debug.Log("CREATE: " + newQuest.questType + " - " + markerType + " - " + myObject);
        }
        // Quest targets also get a text label, taken from the text pool in a streaming world, and
        // fields on the target are pointed at the quest according to its type.
        if (markerType == "QuestTarget")
        {
            if (gc.streamingWorld)
            {
                // The label pool works like the world-marker pool, with its own iterator, count
                // and list.
                if (gc.streamingWorldController.questMarkerTextIterator >= gc.streamingWorldController.questMarkerTextCount)
                {
                    tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                    gc.streamingWorldController.questMarkerTextList.Add(tempQuestMarkerTextObject);
                    gc.streamingWorldController.questMarkerTextCount += 1;
                }
                gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator].SetActive(true);
                tempQuestMarkerTextObject = gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator];
                if (tempQuestMarkerTextObject.transform.position != spawnPosition || spawnPosition == Vector3.zero)
                {
                    tempQuestMarkerTextObject.transform.position = spawnPosition;
                    tempQuestMarkerTextObject.transform.SetParent(gc.worldSpaceGUI.questMarkerTextNest.transform);
                }
                gc.streamingWorldController.questMarkerTextIterator += 1;
            }
            else { 
                tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
            }
            tempQuestMarkerTextObject.name = markerType + " (" + newQuest.questType + ")";
            questMarkerText = tempQuestMarkerTextObject.GetComponent<QuestMarkerText>();

            questMarkerText.playfieldObject = myObject;
            questMarkerText.quest = newQuest;
            questMarkerText.questMarker = questMarker;

            questMarker.questMarkerText = questMarkerText;

            // The label starts fully transparent.
            questMarkerText.canvasGroup.alpha = 0f;

            // Kill-type quests: an agent that is not itself a quest giver or ender gets
            // killForQuest, each zombified player agent is given a Hateful reaction towards it,
            // and the agent is flagged as a quest object. Non-agent targets of these types get
            // none of this.
            if (newQuest.questType == "Kill" || newQuest.questType == "KillAll" || newQuest.questType == "KillAndRetrieve" || newQuest.questType == "MayorQuest")
            {
                if (myObject.playfieldObjectType == "Agent" && myObject.GetComponent<Agent>().questGiverQuest == null && myObject.GetComponent<Agent>().questEnderQuest == null)
                {
                    Agent agent = myObject.GetComponent<Agent>();
                    agent.killForQuest = newQuest;
                    for (int i = 0; i < gc.playerAgentList.Count; i++)
                    {
                        if (gc.playerAgentList[i].zombified)
                        {
                            gc.playerAgentList[i].relationships.SetupZombieReaction("Hateful", agent);
                        }
                    }
                    agent.isQuestObject = true;
                }
            }

            // Rescue-type agents that are not quest givers or enders get rescueForQuest, the
            // rescuingForQuest flag on their oma and the quest-object flag.
            if (newQuest.questType == "Rescue" || newQuest.questType == "FreeSlave")
            {
                if (myObject.playfieldObjectType == "Agent" && myObject.GetComponent<Agent>().questGiverQuest == null && myObject.GetComponent<Agent>().questEnderQuest == null)
                {
                    myObject.GetComponent<Agent>().rescueForQuest = newQuest;
                    myObject.GetComponent<Agent>().oma.rescuingForQuest = true;
                    myObject.isQuestObject = true;
                }
            }

            if (newQuest.questType == "PrisonBreak")
            {
                myObject.isQuestObject = true;
            }

            // Destroy and DestroyAll read the ObjectReal component without checking
            // playfieldObjectType, unlike Retrieve and DestroyAndRetrieve below.
            if (newQuest.questType == "Destroy" || newQuest.questType == "DestroyAll")
            {
                myObject.GetComponent<ObjectReal>().destroyForQuest = newQuest;
                myObject.isQuestObject = true;
            }

            // For Retrieve and DestroyAndRetrieve only ObjectReal targets are tied to the quest;
            // an item target, like the one SetupQuestMarkers2 finds, gets the marker alone.
            if (newQuest.questType == "DestroyAndRetrieve")
            {
                if (myObject.playfieldObjectType == "ObjectReal")
                {
                    myObject.GetComponent<ObjectReal>().useForQuest = newQuest;
                    myObject.isQuestObject = true;
                }
            }

            if (newQuest.questType == "Retrieve")
            {
                if (myObject.playfieldObjectType == "ObjectReal")
                {
                    myObject.GetComponent<ObjectReal>().useForQuest = newQuest;
                    myObject.isQuestObject = true;
                }
            }

            // UseObject, UseAll and PlantItem set useForQuest on the ObjectReal component without
            // checking the target's type.
            if (newQuest.questType == "UseObject" || newQuest.questType == "UseAll")
            {
                myObject.GetComponent<ObjectReal>().useForQuest = newQuest;
                myObject.isQuestObject = true;
            }

            if (newQuest.questType == "PlantItem")
            {
                myObject.GetComponent<ObjectReal>().useForQuest = newQuest;
                myObject.isQuestObject = true;
            }

            // FindBombs ties the object to the quest only while the level is still loading;
            // markers made after gc.loadComplete leave useForQuest and isQuestObject as they were.
            if (newQuest.questType == "FindBombs")
            {
                if (!gc.loadComplete)
                {
                    myObject.GetComponent<ObjectReal>().useForQuest = newQuest;
                    myObject.isQuestObject = true;
                }
            }
            
            // Only QuestTarget markers go into lineQuestMarkers; giver, ender, non-quest and
            // home-base markers do not.
            newQuest.lineQuestMarkers.Add(questMarker);

            // A podium target sets the quest's chosen chunk ID to the podium's starting chunk and
            // looks up that chunk. The loop has no break, so if several chunks share the ID the
            // last one wins, and if none matches, chosenChunk keeps its earlier value.
            if (myObject.objectName == "Podium")
            {
                newQuest.chosenChunkID = myObject.startingChunk;
                for (int i = 0; i < gc.loadLevel.levelChunks.Count; i++)
                {
                    if (gc.loadLevel.levelChunks[i].chunkID == newQuest.chosenChunkID)
                    {
                        newQuest.chosenChunk = gc.loadLevel.levelChunks[i];
                    }
                }
            }
        }
        // The world marker and both icons are linked both ways, and the marker also keeps each
        // icon's Image.
        questMarker.questMarkerSmall = questMarkerSmall;
        questMarker.questMarkerSmall2 = questMarkerSmall2;
        questMarkerSmall.questMarker = questMarker;
        questMarkerSmall2.questMarker = questMarker;
        questMarker.smallImage = tempQuestMarkerObjectSmall.GetComponent<Image>();
        questMarker.smallImage2 = tempQuestMarkerObject2Small.GetComponent<Image>();

        // Icon names come from the target's display name: an agent's real name, an item's real
        // inventory name, or an object's real name. Event trigger floors are the exception and are
        // named from the name database by trigger type. Other object types leave the name unset.
        if (myObject.playfieldObjectType == "Agent")
        {
            Agent tempAgent = (Agent)myObject;
            questMarkerSmall.NetworkmarkerName = tempAgent.agentRealName;
            questMarkerSmall2.NetworkmarkerName = tempAgent.agentRealName;
        }
        else if (myObject.playfieldObjectType == "ObjectReal")
        {
            ObjectReal tempObject = (ObjectReal)myObject;
            if (tempObject.objectName == "EventTriggerFloor")
            {
                // The cast requires any object named EventTriggerFloor to be an EventTriggerFloor
                // instance.
                EventTriggerFloor tempTrigger = (EventTriggerFloor)tempObject;
                questMarkerSmall.NetworkmarkerName = gc.nameDB.GetName(tempTrigger.triggerType, "Object");
                questMarkerSmall2.NetworkmarkerName = gc.nameDB.GetName(tempTrigger.triggerType, "Object");
            }
            else
            {
                questMarkerSmall.NetworkmarkerName = tempObject.objectRealRealName;
                questMarkerSmall2.NetworkmarkerName = tempObject.objectRealRealName;

            }
        }
        else if (myObject.playfieldObjectType == "Item")
        {
            Item tempItem = (Item)myObject;
            questMarkerSmall.NetworkmarkerName = tempItem.invItem.invItemRealName;
            questMarkerSmall2.NetworkmarkerName = tempItem.invItem.invItemRealName;
        }

        // markerType can never equal both names, so at least one of these tests passes whenever a
        // non-quest marker exists. Any existing nonQuestObjectMarker is therefore handed to
        // Destroy, even when a new non-quest marker is about to replace it.
        if (markerType != "NonQuestObject" && myObject.nonQuestObjectMarker != null)
        {
            Destroy(myObject.nonQuestObjectMarker);
        }

        if (markerType != "NonQuestAgent" && myObject.nonQuestObjectMarker != null)
        {
            Destroy(myObject.nonQuestObjectMarker);
        }

        // Giver, ender and target markers are stored in questObjectMarker, non-quest markers in
        // nonQuestObjectMarker and home-base markers in homeBaseMarker; any other markerType sets
        // no flag and stores the marker nowhere.
        switch (markerType)
        {
            case "QuestGiver":
                questMarker.Networkgiver = true;
                myObject.questObjectMarker = questMarker;
                break;

            case "QuestEnder":
                questMarker.Networkender = true;
                myObject.questObjectMarker = questMarker;
                break;

            case "QuestGiverAndEnder":
                questMarker.Networkgiver = true;
                questMarker.Networkender = true;
                myObject.questObjectMarker = questMarker;
                break;

            case "QuestTarget":
                questMarker.Networktarget = true;
                myObject.questObjectMarker = questMarker;
                break;
            // A non-quest object that belongs to a big quest gets big-quest icons and its own text
            // label. The label is named from homeBaseMarkerType, which is null when the
            // three-argument overload was used, giving "BigQuestTarget ()".
            case "NonQuestObject":
                {
                    questMarker.NetworknonQuestObject = true;
                    myObject.nonQuestObjectMarker = questMarker;

                    if (myObject.isBigQuestObject && !myObject.noBigQuestMarker)
                    {
                        questMarkerSmall.bigQuest = myObject.bigQuestType;
                        questMarkerSmall2.bigQuest = myObject.bigQuestType;
                        questMarkerSmall.isBigQuest = true;
                        questMarkerSmall2.isBigQuest = true;
                        if (gc.streamingWorld)
                        {
                            if (gc.streamingWorldController.questMarkerTextIterator >= gc.streamingWorldController.questMarkerTextCount)
                            {
                                tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                                gc.streamingWorldController.questMarkerTextList.Add(tempQuestMarkerTextObject);
                                gc.streamingWorldController.questMarkerTextCount += 1;
                            }
                            gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator].SetActive(true);
                            tempQuestMarkerTextObject = gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator];
                            if (tempQuestMarkerTextObject.transform.position != spawnPosition || spawnPosition == Vector3.zero)
                            {
                                tempQuestMarkerTextObject.transform.position = spawnPosition;
                                tempQuestMarkerTextObject.transform.SetParent(gc.worldSpaceGUI.questMarkerTextNest.transform);
                            }
                            gc.streamingWorldController.questMarkerTextIterator += 1;
                        }
                        else
                        {
                            tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                        }
                        tempQuestMarkerTextObject.name = "BigQuestTarget (" + homeBaseMarkerType + ")";
                        questMarkerText = tempQuestMarkerTextObject.GetComponent<QuestMarkerText>();

                        questMarkerText.playfieldObject = myObject;
                        questMarkerText.isBigQuest = true;
                        questMarkerText.questMarker = questMarker;
                        questMarker.questMarkerText = questMarkerText;
                        questMarkerText.bigQuestType = myObject.bigQuestType;
                    }

                }
                break;
            // Same big-quest handling as for non-quest objects, with the agent flag set instead of
            // the object flag.
            case "NonQuestAgent":
                {
                    questMarker.NetworknonQuestAgent = true;
                    myObject.nonQuestObjectMarker = questMarker;

                    if (myObject.isBigQuestObject && !myObject.noBigQuestMarker)
                    {
                        questMarkerSmall.bigQuest = myObject.bigQuestType;
                        questMarkerSmall2.bigQuest = myObject.bigQuestType;
                        questMarkerSmall.isBigQuest = true;
                        questMarkerSmall2.isBigQuest = true;
                        if (gc.streamingWorld)
                        {
                            if (gc.streamingWorldController.questMarkerTextIterator >= gc.streamingWorldController.questMarkerTextCount)
                            {
                                tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                                gc.streamingWorldController.questMarkerTextList.Add(tempQuestMarkerTextObject);
                                gc.streamingWorldController.questMarkerTextCount += 1;
                            }
                            gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator].SetActive(true);
                            tempQuestMarkerTextObject = gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator];
                            if (tempQuestMarkerTextObject.transform.position != spawnPosition || spawnPosition == Vector3.zero)
                            {
                                tempQuestMarkerTextObject.transform.position = spawnPosition;
                                tempQuestMarkerTextObject.transform.SetParent(gc.worldSpaceGUI.questMarkerTextNest.transform);
                            }
                            gc.streamingWorldController.questMarkerTextIterator += 1;
                        }
                        else
                        {
                            tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                        }
                        tempQuestMarkerTextObject.name = "BigQuestTarget (" + homeBaseMarkerType + ")";
                        questMarkerText = tempQuestMarkerTextObject.GetComponent<QuestMarkerText>();

                        questMarkerText.playfieldObject = myObject;
                        questMarkerText.isBigQuest = true;
                        questMarkerText.questMarker = questMarker;
                        questMarker.questMarkerText = questMarkerText;
                        questMarkerText.bigQuestType = myObject.bigQuestType;
                    }
                    break;
                }
            // Home-base markers always get a text label, taken from the same pool as quest labels
            // in a streaming world.
            case "HomeBaseMarker":
                {
                    questMarker.isHomeBaseMarker = true;
                    questMarker.NetworkhomeBaseMarkerType = homeBaseMarkerType;
                    myObject.homeBaseMarker = questMarker;

                    if (gc.streamingWorld)
                    {
                        if (gc.streamingWorldController.questMarkerTextIterator >= gc.streamingWorldController.questMarkerTextCount)
                        {
                            tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                            gc.streamingWorldController.questMarkerTextList.Add(tempQuestMarkerTextObject);
                            gc.streamingWorldController.questMarkerTextCount += 1;
                        }
                        gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator].SetActive(true);
                        tempQuestMarkerTextObject = gc.streamingWorldController.questMarkerTextList[gc.streamingWorldController.questMarkerTextIterator];
                        if (tempQuestMarkerTextObject.transform.position != spawnPosition || spawnPosition == Vector3.zero)
                        {
                            tempQuestMarkerTextObject.transform.position = spawnPosition;
                            tempQuestMarkerTextObject.transform.SetParent(gc.worldSpaceGUI.questMarkerTextNest.transform);
                        }
                        gc.streamingWorldController.questMarkerTextIterator += 1;
                    }
                    else
                    {
                        tempQuestMarkerTextObject = (GameObject)Instantiate(questMarkerTextPrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
                    }
                    tempQuestMarkerTextObject.name = markerType + " (" + homeBaseMarkerType + ")";
                    questMarkerText = tempQuestMarkerTextObject.GetComponent<QuestMarkerText>();

                    questMarkerText.playfieldObject = myObject;
                    questMarkerText.questMarker = questMarker;
                    questMarker.questMarkerText = questMarkerText;
                }
                break;
        }
        // Pieces are started a frame later in a streaming world, or in multiplayer for quest
        // markers outside a home-base level; in every other case this method does not start them.
        if (gc.streamingWorld)
        {
            StartCoroutine(StartQuestMarkers(questMarker, questMarkerSmall, questMarkerSmall2, questMarkerText));
        }
        else if (gc.multiplayerMode && markerType != "NonQuestObject" && markerType != "NonQuestAgent" && gc.levelType != "HomeBase")
        {
            StartCoroutine(StartQuestMarkers(questMarker, questMarkerSmall, questMarkerSmall2, questMarkerText));
        }
    }

    /// <summary>
    /// Waits one frame, then calls StartReal on each piece whose reallyStarted is still false, so a
    /// piece already started is not started again.
    /// </summary>
    IEnumerator StartQuestMarkers(QuestMarker questMarker, QuestMarkerSmall questMarkerSmall, QuestMarkerSmall questMarkerSmall2, QuestMarkerText questMarkerText)
    {
        yield return null;
        // In a streaming world the marker may be null or inactive after that frame; then nothing
        // is started, including the icons and label.
        if (gc.streamingWorld)
        {
            if(questMarker != null)
            {
                if(!questMarker.gameObject.activeSelf)
                {
                    yield break;
                }
            }
            else
            {
                yield break;
            }
        }
        if (!questMarker.reallyStarted)
        {
            questMarker.StartReal();
        }
        if (!questMarkerSmall.reallyStarted)
        {
            questMarkerSmall.StartReal();
        }
        if (!questMarkerSmall2.reallyStarted)
        {
            questMarkerSmall2.StartReal();
        }
        // The label is optional: marker types without a label pass null.
        if (questMarkerText != null)
        {
            if (!questMarkerText.reallyStarted)
            {
                questMarkerText.StartReal();
            }
        }
    }

    /// <summary>
    /// Tries to give myQuest to myAgent. Returns the quest-sheet slot the quest was placed in, or
    /// -1 when the agent lacks inventory space for the starting items or no sheet slot is free.
    /// </summary>
    public int AddQuest(Agent myAgent, Quest myQuest)
    {
        // An empty slot is a non-null inventory entry whose invItemName is null; null entries are
        // not counted at all.
        int emptyItemSlots = 0;
        int requiredItemSlots = 0;
        for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
        {
            if (myAgent.inventory.InvItemList[i] != null)
            {
                if (myAgent.inventory.InvItemList[i].invItemName == null)
                {
                    emptyItemSlots++;
                }
            }
        }

        // A starting item needs a free slot unless it is stackable and the agent already holds an
        // item of that name. A stackable item already held plus a non-stackable one needs 1 slot,
        // so with 0 empty slots the quest is refused.
        if (myQuest.startingItem1 != null)
        {
            if (!myQuest.startingItem1.stackable || !myAgent.inventory.HasItem(myQuest.startingItem1.invItemName))
            {
                requiredItemSlots++;
            }
        }

        if (myQuest.startingItem2 != null)
        {
            if (!myQuest.startingItem2.stackable || !myAgent.inventory.HasItem(myQuest.startingItem2.invItemName))
            {
                requiredItemSlots++;
            }
        }

        // On refusal the agent's full-inventory response plays and the quest is not recorded.
        if (requiredItemSlots > emptyItemSlots)
        {
            myAgent.inventory.PlayerFullResponse(myAgent);
            return -1;
        }
        else
        {
            // On acceptance the quest is recorded on the agent, marked accepted in both its string
            // and enum status, and bound to this agent as its player.
            myAgent.myQuests.Add(myQuest);
            myQuest.questStatus = "Accepted";
            myQuest.questStatusCode = questStatusType.Accepted;
            myQuest.wasAccepted = true;
            gc.audioHandler.Play(myAgent, "QuestAccept");

            myQuest.player = myAgent;

            myAgent.mainGUI.HideQuestSheet();

            // A quest with a giver is passed to SetTeleportQuest on each player agent, not only
            // the accepting one.
            if (myQuest.questGiver != null)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    gc.playerAgentList[i].SetTeleportQuest(myQuest);
                }
            }

            if (myQuest.startingItem1 != null)
            {
                myAgent.inventory.AddItem(myQuest.startingItem1);
            }

            if (myQuest.startingItem2 != null)
            {
                myAgent.inventory.AddItem(myQuest.startingItem2);
            }

            // Escort targets become mutually loyal with each player they are not already Aligned
            // with, then join the accepting player's party, take that player as employer and
            // follow them; prisonEscape is reset to 0.
            if (myQuest.questType == "Escort")
            {
                Agent tempAgent;
                tempAgent = (Agent)myQuest.questTarget1;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (tempAgent.relationships.GetRel(gc.playerAgentList[i]) != "Aligned")
                    {
                        tempAgent.relationships.SetRel(gc.playerAgentList[i], "Loyal");
                        gc.playerAgentList[i].relationships.SetRel(tempAgent, "Loyal");
                    }
                }
                tempAgent.relationships.JoinParty(myQuest.player);
                tempAgent.job = "Follow";
                tempAgent.jobCode = jobType.Follow;
                tempAgent.SetEmployer(myQuest.player);
                tempAgent.SetTraversable("");
                tempAgent.SetFollowing(myQuest.player);
                tempAgent.prisonEscape = 0;
            }

            // Rescue and FreeSlave targets become mutually loyal with each non-Aligned player; for
            // FreeSlave, each other agent named Slave that started in the target's chunk becomes
            // mutually loyal with that player too.
            if (myQuest.questType == "Rescue" || myQuest.questType == "FreeSlave")
            {
                Agent tempAgent;
                tempAgent = (Agent)myQuest.questTarget1;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (tempAgent.relationships.GetRel(gc.playerAgentList[i]) != "Aligned")
                    {
                        tempAgent.relationships.SetRel(gc.playerAgentList[i], "Loyal");
                        gc.playerAgentList[i].relationships.SetRel(tempAgent, "Loyal");

                        if (myQuest.questType == "FreeSlave")
                        {
                            for (int j = 0; j < gc.agentList.Count; j++)
                            {
                                Agent tempAgent2 = gc.agentList[j];
                                if (tempAgent2.startingChunk == tempAgent.startingChunk)
                                {
                                    if (tempAgent2.agentName == "Slave")
                                    {
                                        if (tempAgent2 != tempAgent)
                                        {
                                            tempAgent2.relationships.SetRel(gc.playerAgentList[i], "Loyal");
                                            gc.playerAgentList[i].relationships.SetRel(tempAgent2, "Loyal");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The quest takes the first empty quest-sheet slot, and that index is returned.
            for (int i = 0; i < questSheet.numQuestSlots; i++)
            {
                if (questSheet.questSlot[i].myQuest == null)
                {
                    questSheet.questSlot[i].myQuest = myQuest;
                    return i;
                }
            }
        }

        // Reached only when every sheet slot is taken; the quest has already been accepted and its
        // items given by then, so -1 here does not mean that nothing changed.
        return -1;
    }
}
