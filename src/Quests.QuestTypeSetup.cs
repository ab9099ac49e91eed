/*
 * Builds a Quest record from a quest type name, a quest giver and up to three target objects, and
 * wires it into the agents, objects, chunks and quest sheet slots it refers to. SetupQuestType is
 * the core: it registers the quest in both quest lists, calms the giver's grudges and hatreds
 * around the giver's chunk, fills type-specific targets, sprites, items and owner IDs through a
 * switch, then assigns rewards, markers and a quest slot. The nine-argument form feeds it target
 * names taken from a QuestLight, one frame late, and then hands the result to ConvertToQuest.
 * SpecialCasesCheck is a separate yes/no filter on a chunk based on the current player agents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Quests : MonoBehaviour {
    /// <summary>
    /// Returns false when the chunk cannot host a quest for the current players, true otherwise. A
    /// chunk described as "PoliceStation" is rejected if any player agent is an enforcer; one
    /// described as "MilitaryOutpost" is rejected if any player agent's agentName is "Soldier".
    /// Every other description passes without looking at the players.
    /// </summary>
    public bool SpecialCasesCheck(Chunk myChunk) {
        //police station check
        if (myChunk.description == "PoliceStation") {
            // Scans every entry of gc.playerAgentList; the first match ends the method. An empty
            // player list lets the chunk pass.
            for (int i = 0; i < gc.playerAgentList.Count; i++) {
                if (gc.playerAgentList[i].enforcer) {
                    return false;
                }
            }
        }
        //military outpost check
        if (myChunk.description == "MilitaryOutpost") {
            // Compares agentName by exact string, so only an agent named exactly "Soldier" blocks
            // the outpost.
            for (int i = 0; i < gc.playerAgentList.Count; i++) {
                if (gc.playerAgentList[i].agentName == "Soldier") {
                    return false;
                }
            }
        }

        // Reached when neither description matched, or when no player agent met the condition for
        // the matched description.
        return true;
    }

    /// <summary>
    /// Coroutine form of setup that takes the preferred target names from the QuestLight instead of
    /// letting each case choose them. questNum is the index in mainQuestList of the quest that
    /// ConvertToQuest receives along with the light.
    /// </summary>
    IEnumerator SetupQuestTypeLate(string randQuestType, Agent questAgent, PlayfieldObject targetObject, PlayfieldObject targetObject2, PlayfieldObject targetObject3, bool agentQuest, QuestLight myQuestLight, int questNum) {
        // Yields once, so the setup runs on a later frame than the one that started the coroutine.
        yield return null;

        //give data to quest

        SetupQuestType(randQuestType, questAgent, targetObject, targetObject2, targetObject3, agentQuest, myQuestLight.questTargetName1, myQuestLight.questTargetName2, myQuestLight.questTargetName3);
        // The quest is read back from mainQuestList by index rather than taken from
        // SetupQuestType, which returns nothing; the pairing depends on questNum naming the entry
        // that belongs to this light.
        ConvertToQuest(myQuestLight, mainQuestList[questNum]);

        
    }

    /// <summary>
    /// Passes three empty strings, which every case below treats as "no preferred name" and
    /// replaces with a name it picks itself.
    /// </summary>
    public void SetupQuestType(string randQuestType, Agent questAgent, PlayfieldObject targetObject, PlayfieldObject targetObject2, PlayfieldObject targetObject3, bool agentQuest) {
        SetupQuestType(randQuestType, questAgent, targetObject, targetObject2, targetObject3, agentQuest, "", "", "");
    }
        

    /// <summary>
    /// The empty-string checks on questTargetName1..3 select between a caller-supplied name and one
    /// the quest code picks. targetObject2 and targetObject3 are read only by the cases that need
    /// them (RetrieveDontKill reads the second, FindBombs reads both), so other callers can pass
    /// null for them.
    /// </summary>
    public void SetupQuestType (string randQuestType, Agent questAgent, PlayfieldObject targetObject, PlayfieldObject targetObject2, PlayfieldObject targetObject3, bool agentQuest, string questTargetName1, string questTargetName2, string questTargetName3) {
        //make a new quest
        Quest myQuest = new Quest();
        // The quest is put on both lists before any setup runs, and the no-slot branch further
        // down takes it off both again.
        mainQuestList.Add(myQuest);

        unchangingQuestList.Add(myQuest);

        // The quest belongs to gc.playerAgent even when it is created for another agent through
        // agentQuest.
        myQuest.player = gc.playerAgent;

        myQuest.questType = randQuestType;
        myQuest.questFlavor = randQuestType;
        // questText is a key built from the type, e.g. "Kill" gives "QTKill".
        myQuest.questText = "QT" + randQuestType;

        myQuest.questGiver = questAgent;

        // With no giver, hasQuestGiver keeps whatever Quest starts with, and the giver-related
        // blocks below are skipped.
        if (questAgent != null) {
            myQuest.hasQuestGiver = true;
        }

        // Copies the class-level chosenChunk, so it has to be set before this method is called for
        // the quest to record its chunk.
        myQuest.chosenChunk = chosenChunk;

        if (chosenChunk != null) {
            myQuest.chosenChunkID = chosenChunk.chunkID;

            // Back-link from the chunk to the quest; a later call with the same chosenChunk
            // overwrites it.
            chosenChunk.finalQuest = myQuest;
        }

        //set individual lists
        myQuest.killedOnQuest = new bool[10];
        // These counters, like killedOnQuest above, are fresh arrays of ten entries for each
        // quest, so indexes 0 to 9 are usable.
        myQuest.angeredOnQuest = new bool[10];
        myQuest.playerTally = new int[10];
        myQuest.itemsDestroyed = new int[10];

        
        // Same condition as the questGiver check below, since questGiver was set from questAgent;
        // both blocks run together or not at all.
        if (questAgent != null) {
            //display quest giver quest stuff
            questAgent.questGiverQuest = myQuest;
            // Lets the giver show this quest when the player reaches them.
            questAgent.hasQuestGiverQuest = true;

            //make relationships neutral and messages are removed
            for (int i = 0; i < gc.playerAgentList.Count; i++) {
                Agent myAgent = gc.playerAgentList[i];
                    // Only "Annoyed" is reset; other relationships with player agents are left as
                    // they are.
                    if (questAgent.relationships.GetRel(myAgent) == "Annoyed") {
                        // Strikes are cleared before the relationship is set, so the player starts
                        // from zero strikes with the now neutral giver.
                        questAgent.relationships.SetStrikes(myAgent, 0);
                        questAgent.relationships.SetRel(myAgent, "Neutral");
                    }
            }
            
        }
        // The whole block walks gc.agentList once, and for agents in the giver's starting chunk
        // walks it again, so its cost grows with the square of the agent count.
        if (myQuest.questGiver != null) {
            //allow property to be protected, for mayor quest
            myQuest.questGiver.oma.modProtectsProperty = 0;
            // Each agent is tested by three independent checks: same chunk and owner as the giver,
            // annoyed giver, and same starting chunk.
            for (int i = 0; i < gc.agentList.Count; i++) {
                Agent myAgent = gc.agentList[i];
                //allow property to be protected, for mayor quest
                if (myAgent.startingChunk == myQuest.questGiver.startingChunk && myAgent.ownerID == myQuest.questGiver.ownerID) {
                    // An agent sharing both the giver's starting chunk and owner ID gets
                    // modProtectsProperty cleared, just like the giver.
                    myAgent.oma.modProtectsProperty = 0;
                }
                //make relationships neutral and messages are removed
                if (myQuest.questGiver.relationships.GetRel(myAgent) == "Annoyed") {
                    // Only players (isPlayer nonzero) and agents with an employer are calmed here;
                    // strikes are not cleared in this pass, unlike the player loop above.
                    if (myAgent.isPlayer != 0 || myAgent.hasEmployer == true) {
                        myQuest.questGiver.relationships.SetRel(myAgent, "Neutral");
                    }
                }
                //don't let agents from the same chunk dislike you
                if (myAgent.startingChunk == myQuest.questGiver.startingChunk) {
                    //remove secret hate
                    myAgent.hasSecretHate = false;
                    // Setting the chose and cannot flags alongside clearing hasSecretHate marks
                    // the choice as already made, so it is not rolled again for this agent.
                    myAgent.choseSecretHate = true;
                    myAgent.cannotSecretHate = true;
                    myAgent.choseRandomAligned = true;
                    // Inner pass over every agent to clear this agent's per-relationship hate
                    // flags toward each of them.
                    for (int a = 0; a < gc.agentList.Count; a++) {
                        Agent myAgent2 = gc.agentList[a];
                        // Any exception from the lookup or the writes is swallowed, so a missing
                        // relationship entry skips that pair and the loop goes on.
                        try {
                            myAgent.relationships.GetRelationship(myAgent2).secretHate = false;
                            myAgent.relationships.GetRelationship(myAgent2).mechHate = false;
                        } catch {
                        }

                        // Separate try so a failure in the hate reset above does not stop the
                        // annoyed-to-neutral step for the same pair.
                        try {
                            // Only agents that share the giver's owner ID, not the whole chunk,
                            // drop their annoyance, and only toward players or employed agents.
                            if (myAgent.ownerID == myQuest.questGiver.ownerID && myAgent.relationships.GetRel(myAgent2) == "Annoyed") {
                                if (myAgent2.isPlayer != 0 || myAgent2.hasEmployer == true) {
                                    myAgent.relationships.SetRel(myAgent2, "Neutral");
                                }
                            }
                        } catch {
                        }
                    }
                }
            }
            
        }
        // A single item object that the cases needing a target item fill in and store on the
        // quest; cases without an item leave it unused.
        InvItem questItemTemp = new InvItem();
        // Filled by the cases that look up the tile under the target, to add the tile's owner to
        // ownerIDs.
        TileData myTile = null;

        // A type with no matching case leaves targets, ender and owner data unset, and the shared
        // steps after the switch still run.
        switch (randQuestType) {
            // The giver is also the one to report back to, the target is the agent to kill, and it
            // is flagged not to flee.
            case "Kill":
                myQuest.questEnder = questAgent;
                // GetComponent<Agent> on targetObject is relied on here; the following lines
                // dereference it without a null check.
                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                targetObject.GetComponent<Agent>().wontFlee = true;
                GetQuestStartingItems(myQuest);

                try {
                    // A missing body sprite key throws inside the try and is ignored, leaving
                    // targetAgentSprite unset.
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                // For a prisoner target, ownerID becomes 255 and ownerIDs gets 255 plus the owner
                // of the tile it stands on, when that owner is nonzero. A prisoner on a tile owned
                // by 7 gives ownerIDs [255, 7].
                if (targetObject.GetComponent<Agent>().prisoner != 0) {
                    myQuest.ownerID = 255;
                    myQuest.ownerIDs.Add(255);

                    // Looks up the tile at the target's world position; a null result or owner 0
                    // adds nothing beyond 255.
                    myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                    if (myTile != null) {
                        if (myTile.owner != 0) {
                            myQuest.ownerIDs.Add(myTile.owner);
                        }
                    }
                } else {
                    // A free target uses its own ownerID for both the single ID and the list.
                    myQuest.ownerID = myQuest.questTarget1.GetComponent<Agent>().ownerID;
                    myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<Agent>().ownerID);
                }

                // Gang 0 is treated as no gang; otherwise every agent in that gang, the target
                // included, gets mustBeGuilty set.
                if (targetObject.GetComponent<Agent>().gang != 0) {
                    for (int i = 0; i < gc.agentList.Count; i++) {
                        if (gc.agentList[i].gang == targetObject.GetComponent<Agent>().gang) {
                            gc.agentList[i].oma.mustBeGuilty = true;
                        }
                    }
                }
                
                break;
            // Same as Kill but without wontFlee, the prisoner handling or the gang flagging; the
            // owner is always the target's own ownerID.
            case "KillAll":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();
                GetQuestStartingItems(myQuest);

                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }
                myQuest.ownerID = myQuest.questTarget1.GetComponent<Agent>().ownerID;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<Agent>().ownerID);
                break;
            // The target is a container flagged as questChest, and the item to retrieve is chosen
            // and placed by GetQuestRetrieveItem.
            case "Retrieve":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();

                myQuest.questTarget1.GetComponent<ObjectReal>().questChest = true;

                //which item is the quest item?
                if (questTargetName1 != "") {
                    // A preferred name is passed through; null lets GetQuestRetrieveItem pick.
                    // Either way the name stored is the one of the item it returns.
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, questTargetName1).invItemName;
                } else {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, null).invItemName;
                }

                GetQuestStartingItems(myQuest);

                // Unlike the body sprite lookups, the object sprite lookup is not wrapped in a
                // try.
                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                // questTargetName2 is the display name of the container: the supplied one, or the
                // object's own objectName.
                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                // The target item is built from the chosen name with SetupDetails(false) and
                // stored on the quest for display and checks.
                questItemTemp.invItemName = myQuest.questTargetName1;
                questItemTemp.SetupDetails(false);
                myQuest.targetItem = questItemTemp;
                
                // For object targets the owner comes from ObjectReal.owner rather than an agent's
                // ownerID.
                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);
                break;
            // The target agent is the recipient and so the quest ender; there is no questTarget1,
            // so the target flags after the switch are not set for it.
            case "Deliver":
                // With no giver the ender still exists here, but the questEnderQuest link below is
                // only made when questAgent is not null.
                myQuest.questEnder = targetObject.GetComponent<Agent>();

                GetQuestStartingItems(myQuest);

                // Starting items are already handed out above; the supplied name decides what is
                // to be delivered.
                if (questTargetName1 != "") {
                    myQuest.questTargetName1 = questTargetName1;
                } else {
                    // With no supplied name, GetQuestStartingItems is called a second time and the
                    // name of the item it returns becomes the delivery item.
                    myQuest.questTargetName1 = GetQuestStartingItems(myQuest).invItemName;
                }

                // Not in a try, so the chosen item name has to exist in gr.itemDic.
                myQuest.targetItemSprite = gr.itemDic[myQuest.questTargetName1];

                questItemTemp.invItemName = myQuest.questTargetName1;
                questItemTemp.SetupDetails(false);
                myQuest.targetItem = questItemTemp;

                break;
            // Combines Kill and Retrieve on one agent: it will not flee, and the retrieve item is
            // chosen from targetObject before starting items are given.
            case "KillAndRetrieve":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                targetObject.GetComponent<Agent>().wontFlee = true;

                //which item is the quest item?
                if (questTargetName1 != "") {
                    // The target here is an agent, so the retrieve item is placed with the agent
                    // passed as the holder.
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, questTargetName1).invItemName;
                } else {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, null).invItemName;
                }

                // Starting items come after the retrieve item is picked, so the quest item name is
                // already known to GetQuestStartingItems.
                GetQuestStartingItems(myQuest);

                //quest sprite
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }
                myQuest.targetItemSprite = gr.itemDic[myQuest.questTargetName1];

                questItemTemp.invItemName = myQuest.questTargetName1;
                questItemTemp.SetupDetails(false);
                myQuest.targetItem = questItemTemp;

                // Owner data follows the same prisoner rule as Kill.
                if (targetObject.GetComponent<Agent>().prisoner != 0) {
                    myQuest.ownerID = 255;
                    myQuest.ownerIDs.Add(255);

                    myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                    if (myTile != null) {
                        if (myTile.owner != 0) {
                            myQuest.ownerIDs.Add(myTile.owner);
                        }
                    }
                } else {
                    myQuest.ownerID = myQuest.questTarget1.GetComponent<Agent>().ownerID;
                    myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<Agent>().ownerID);
                }
                break;
            // Two targets: a questChest container holding the item (target 1) and an agent taken
            // from targetObject2 (target 2).
            case "RetrieveDontKill":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();
                myQuest.questTarget1.GetComponent<ObjectReal>().questChest = true;

                // targetObject2 must be given for this type, since its Agent component is read
                // straight away.
                myQuest.questTarget2 = targetObject2.GetComponent<Agent>();

                //which item is the quest item?
                if (questTargetName1 != "") {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, questTargetName1).invItemName;
                } else {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, null).invItemName;
                }

                GetQuestStartingItems(myQuest);

                // The container supplies the object sprite and the agent the body sprite; the
                // owner comes from the container only.
                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget2.objectName];
                } catch {
                }
                myQuest.targetItemSprite = gr.itemDic[myQuest.questTargetName1];

                questItemTemp.invItemName = myQuest.questTargetName1;
                questItemTemp.SetupDetails(false);
                myQuest.targetItem = questItemTemp;

                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);

                break;
            // The target object attracts auto-aim and is flagged importantToClient; no target item
            // is set.
            case "Destroy":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();
                // attractAutoAim is set before anything else in the case, on the same object that
                // becomes questTarget1.
                targetObject.GetComponent<ObjectReal>().attractAutoAim = true;

                GetQuestStartingItems(myQuest);
                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                // Display name follows the same fallback as Retrieve: supplied name or the
                // object's objectName.
                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);
                //this stops it being destroyed if it has guns and all that
                myQuest.questTarget1.GetComponent<ObjectReal>().importantToClient = true;

                break;
            // Like Destroy, but ownerIDs collects the owners of every object of the same name in
            // the same starting chunk.
            case "DestroyAll":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();
                targetObject.GetComponent<ObjectReal>().attractAutoAim = true;

                GetQuestStartingItems(myQuest);
                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;

                // The loop includes the target itself and adds duplicates; three same-named
                // objects owned by 4 give ownerIDs [4, 4, 4].
                for (int i = 0; i < gc.objectRealList.Count; i++) {
                    ObjectReal myObject = gc.objectRealList[i];
                    // Matching is by starting chunk and objectName only, so objects of that name
                    // in other chunks are ignored.
                    if (myQuest.questTarget1.startingChunk == myObject.startingChunk && myObject.objectName == myQuest.questTarget1.objectName) {
                        myQuest.ownerIDs.Add(myObject.owner);
                    }
                }
                //this stops it being destroyed if it has guns and all that
                myQuest.questTarget1.GetComponent<ObjectReal>().importantToClient = true;

                break;
            // The target container is a questChest holding the item; both object and item sprites
            // are looked up without a try.
            case "DestroyAndRetrieve":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();
                myQuest.questTarget1.GetComponent<ObjectReal>().questChest = true;

                //which item is the quest item?
                if (questTargetName1 != "") {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, questTargetName1).invItemName;
                } else {
                    myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, null).invItemName;
                }

                GetQuestStartingItems(myQuest);

                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];
                myQuest.targetItemSprite = gr.itemDic[myQuest.questTargetName1];

                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                questItemTemp.invItemName = myQuest.questTargetName1;
                questItemTemp.SetupDetails(false);
                myQuest.targetItem = questItemTemp;
                
                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);
                break;
            // The player must use the target object; it gets the same importantToClient flag as
            // Destroy but not attractAutoAim.
            case "UseObject":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();

                GetQuestStartingItems(myQuest);

                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);
                //this stops it being destroyed if it has guns and all that
                myQuest.questTarget1.GetComponent<ObjectReal>().importantToClient = true;
                break;
            // Group version of UseObject: ownerIDs is built the same way as in DestroyAll.
            case "UseAll":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();

                GetQuestStartingItems(myQuest);

                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                // ownerID keeps the target's owner, while the list gathers every same-named object
                // in the chunk, duplicates included.
                for (int i = 0; i < gc.objectRealList.Count; i++) {
                    ObjectReal myObject = gc.objectRealList[i];
                    if (myQuest.questTarget1.startingChunk == myObject.startingChunk && myObject.objectName == myQuest.questTarget1.objectName) {
                        myQuest.ownerIDs.Add(myObject.owner);
                    }
                }
                //this stops it being destroyed if it has guns and all that
                myQuest.questTarget1.GetComponent<ObjectReal>().importantToClient = true;


                break;
            // The target agent is made Aligned with the giver in both directions, and its secret
            // hatred is cleared.
            case "Rescue":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                GetQuestStartingItems(myQuest);

                if (questAgent != null) {
                    // Skipped when there is no giver, leaving the target's relationships as they
                    // were.
                    questAgent.relationships.SetRel((Agent)myQuest.questTarget1, "Aligned");
                    myQuest.questTarget1.GetComponent<Agent>().relationships.SetRel(questAgent, "Aligned");
                }
                
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                // Same flag set as for the giver's chunk above, applied through the target's
                // playfieldObjectAgent.
                myQuest.questTarget1.playfieldObjectAgent.hasSecretHate = false;
                myQuest.questTarget1.playfieldObjectAgent.choseSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.cannotSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.choseRandomAligned = true;

                // Clears this target's hate flags toward every agent, swallowing any exception
                // from a missing relationship.
                for (int i = 0; i < gc.agentList.Count; i++) {
                    Agent myAgent = gc.agentList[i];
                    try {
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).secretHate = false;
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).mechHate = false;
                    } catch {
                    }
                }

                // Owner data always starts at 255 here, then adds the owner of the tile the target
                // stands on when it is nonzero.
                myQuest.ownerID = 255;
                myQuest.ownerIDs.Add(255);

                myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                if (myTile != null) {
                    if (myTile.owner != 0) {
                        myQuest.ownerIDs.Add(myTile.owner);
                    }
                }

                // Half the time extraVar is set to 1; otherwise it keeps its existing value.
                if (gc.percentChance(50)) {
                    myQuest.extraVar = 1;
                }

                break;
            // Set up like Rescue, without the extraVar roll, and with the owner taken from the
            // slave's owner list instead of the tile.
            case "FreeSlave":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                GetQuestStartingItems(myQuest);

                if (questAgent != null) {
                    questAgent.relationships.SetRel((Agent)myQuest.questTarget1, "Aligned");
                    myQuest.questTarget1.GetComponent<Agent>().relationships.SetRel(questAgent, "Aligned");
                }

                //quest sprite
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                // The same secret hatred reset as Rescue is applied to the slave.
                myQuest.questTarget1.playfieldObjectAgent.hasSecretHate = false;
                myQuest.questTarget1.playfieldObjectAgent.choseSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.cannotSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.choseRandomAligned = true;

                for (int i = 0; i < gc.agentList.Count; i++) {
                    Agent myAgent = gc.agentList[i];
                    try {
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).secretHate = false;
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).mechHate = false;
                    } catch {
                    }
                }

                // 255 is always added; only the first slaveOwners entry is looked at, and its
                // ownerID is added when nonzero.
                myQuest.ownerID = 255;
                myQuest.ownerIDs.Add(255);

                //deal with different owners
                if (myQuest.questTarget1.playfieldObjectAgent != null && myQuest.questTarget1.playfieldObjectAgent.slaveOwners.Count > 0) {
                    //need to find the right slave owner
                    if (myQuest.questTarget1.playfieldObjectAgent.slaveOwners[0].ownerID != 0) {
                        // Later slave owners in the list are not added.
                        myQuest.ownerIDs.Add(myQuest.questTarget1.playfieldObjectAgent.slaveOwners[0].ownerID);
                    }
                }
                break;
            // Here questTarget1 is the giver and the ender is the agent from targetObject, so the
            // roles are the reverse of most cases.
            case "Escort":
                //the person to escort is the quest giver
                myQuest.questEnder = targetObject.GetComponent<Agent>();
                // With no giver, questTarget1 is null, and the playfieldObjectAgent lines below
                // dereference it.
                myQuest.questTarget1 = questAgent;

                GetQuestStartingItems(myQuest);

                if (questAgent != null) {
                    // questTarget1 is questAgent here, so both calls set a relationship between
                    // the giver and itself.
                    questAgent.relationships.SetRel((Agent)myQuest.questTarget1, "Aligned");
                    myQuest.questTarget1.GetComponent<Agent>().relationships.SetRel(questAgent, "Aligned");
                }

                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }
                try {
                    // The destination agent's sprite goes in targetAgent2Sprite, beside the
                    // escorted agent's sprite.
                    myQuest.targetAgent2Sprite = gr.bodyDic[myQuest.questEnder.objectName];
                } catch {
                }

                // Clears secret hatred on the escorted agent; no owner IDs are set for this type.
                myQuest.questTarget1.playfieldObjectAgent.hasSecretHate = false;
                myQuest.questTarget1.playfieldObjectAgent.choseSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.cannotSecretHate = true;
                myQuest.questTarget1.playfieldObjectAgent.choseRandomAligned = true;

                for (int i = 0; i < gc.agentList.Count; i++) {
                    Agent myAgent = gc.agentList[i];
                    try {
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).secretHate = false;
                        myQuest.questTarget1.playfieldObjectAgent.relationships.GetRelationship(myAgent).mechHate = false;
                    } catch {
                    }
                }
                break;
            // Owner data follows the Kill prisoner rule; the target is not made to stay and no
            // gang flags are set.
            case "RoughUp":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                GetQuestStartingItems(myQuest);

                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                // Prisoner targets get 255 plus the owner of the tile under them, when that owner
                // is nonzero.
                if (targetObject.GetComponent<Agent>().prisoner != 0) {
                    myQuest.ownerID = 255;
                    myQuest.ownerIDs.Add(255);

                    myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                    if (myTile != null) {
                        if (myTile.owner != 0) {
                            myQuest.ownerIDs.Add(myTile.owner);
                        }
                    }
                } else {
                    myQuest.ownerID = myQuest.questTarget1.GetComponent<Agent>().ownerID;
                    myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<Agent>().ownerID);
                }

                break;
            // questTargetName1 holds a status effect name, supplied or picked by
            // GetQuestStatusEffect, before starting items are given.
            case "GiveStatusEffect":
                myQuest.questEnder = questAgent;
                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                if (questTargetName1 != "") {
                    myQuest.questTargetName1 = questTargetName1;
                } else {
                    // Picking the effect first lets GetQuestStartingItems see the chosen effect on
                    // the quest.
                    myQuest.questTargetName1 = GetQuestStatusEffect(myQuest);
                }

                GetQuestStartingItems(myQuest);

                //quest sprite
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                if (targetObject.GetComponent<Agent>().prisoner != 0) {
                    myQuest.ownerID = 255;
                    myQuest.ownerIDs.Add(255);

                    myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                    if (myTile != null) {
                        if (myTile.owner != 0) {
                            myQuest.ownerIDs.Add(myTile.owner);
                        }
                    }
                } else {
                    myQuest.ownerID = myQuest.questTarget1.GetComponent<Agent>().ownerID;
                    myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<Agent>().ownerID);
                }

                break;
            // Sets only the object, its sprite, display name and owner; no item is named and no
            // object flags are set.
            case "PlantItem":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();

                GetQuestStartingItems(myQuest);

                myQuest.targetObjectSprite = gr.objectDic[myQuest.questTarget1.objectName];

                if (questTargetName2 != "") {
                    myQuest.questTargetName2 = questTargetName2;
                } else {
                    myQuest.questTargetName2 = myQuest.questTarget1.objectName;
                }

                // Owner comes from the object the item is to be planted in.
                myQuest.ownerID = myQuest.questTarget1.GetComponent<ObjectReal>().owner;
                myQuest.ownerIDs.Add(myQuest.questTarget1.GetComponent<ObjectReal>().owner);
                break;
            // Owner data uses 255 plus the tile owner without checking the prisoner flag, unlike
            // Kill.
            case "PrisonBreak":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();
                                
                GetQuestStartingItems(myQuest);

                //quest sprite
                try {
                    myQuest.targetAgentSprite = gr.bodyDic[myQuest.questTarget1.objectName];
                } catch {
                }

                // The tile owner under the target is what ties the quest to the jail it stands in.
                myQuest.ownerID = 255;
                myQuest.ownerIDs.Add(255);
                //find out if the target 1 is in a jail
                myTile = gc.tileInfo.GetTileData(myQuest.questTarget1.tr.position);
                if (myTile != null) {
                    if (myTile.owner != 0) {
                        myQuest.ownerIDs.Add(myTile.owner);
                    }
                }

                break;
            // Three questChest containers each get a BigBomb placed by GetQuestRetrieveItem, so
            // targetObject2 and targetObject3 must both be given.
            case "FindBombs":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<ObjectReal>();
                myQuest.questTarget1.GetComponent<ObjectReal>().questChest = true;

                // The fixed name "BigBomb" is passed, and the returned item's name is stored per
                // target slot.
                myQuest.questTargetName1 = GetQuestRetrieveItem(myQuest, targetObject, "BigBomb").invItemName;

                myQuest.questTarget2 = targetObject2.GetComponent<ObjectReal>();
                myQuest.questTarget2.GetComponent<ObjectReal>().questChest = true;

                // The second bomb's name goes in questTargetName2, so this case does not use it as
                // a display name.
                myQuest.questTargetName2 = GetQuestRetrieveItem(myQuest, targetObject2, "BigBomb").invItemName;

                myQuest.questTarget3 = targetObject3.GetComponent<ObjectReal>();
                myQuest.questTarget3.GetComponent<ObjectReal>().questChest = true;

                myQuest.questTargetName3 = GetQuestRetrieveItem(myQuest, targetObject3, "BigBomb").invItemName;

                GetQuestStartingItems(myQuest);

                questItemTemp.invItemName = "BigBomb";
                questItemTemp.SetupDetails(false);
                // One target item with count 3 stands for all three bombs.
                questItemTemp.invItemCount = 3;
                myQuest.targetItem = questItemTemp;
                //the bombs in the quest are already discovered
                myQuest.discovered = true;
                // Each container's startingChunkReal gets this quest as its finalQuest, which may
                // differ from chosenChunk.
                myQuest.questTarget1.startingChunkReal.finalQuest = myQuest;
                myQuest.questTarget2.startingChunkReal.finalQuest = myQuest;
                myQuest.questTarget3.startingChunkReal.finalQuest = myQuest;

                myQuest.ownerID = 255;
                myQuest.ownerIDs.Add(255);
                break;
            // The target is an agent, the item is a fixed "MayorHat" of count 1, and the object
            // sprite is the fixed "Podium" entry.
            case "MayorQuest":
                myQuest.questEnder = questAgent;

                myQuest.questTarget1 = targetObject.GetComponent<Agent>();

                // Set before GetQuestStartingItems, so the hat name is already on the quest when
                // starting items are chosen.
                myQuest.questTargetName1 = "MayorHat";

                // Looked up by a fixed key, not from the target, and not in a try.
                myQuest.targetObjectSprite = gr.objectDic["Podium"];

                GetQuestStartingItems(myQuest);

                questItemTemp.invItemName = "MayorHat";
                questItemTemp.SetupDetails(false);
                questItemTemp.invItemCount = 1;
                myQuest.targetItem = questItemTemp;
                //the mayor hat is already discovered
                myQuest.discovered = true;

                myQuest.ownerID = 255;
                myQuest.ownerIDs.Add(255);
                break;
        }

        // hasQuestEnder follows whatever the case set; an unmatched type leaves it unset.
        if (myQuest.questEnder != null) {
            myQuest.hasQuestEnder = true;
        }

        // Targets get hasOptionalQuest only when the quest has a giver.
        if (myQuest.questTarget1 != null && myQuest.questGiver != null) {
            myQuest.questTarget1.hasOptionalQuest = true;
        }

        if (myQuest.questTarget2 != null && myQuest.questGiver != null) {
            myQuest.questTarget2.hasOptionalQuest = true;
        }

        if (myQuest.questTarget3 != null && myQuest.questGiver != null) {
            myQuest.questTarget3.hasOptionalQuest = true;
        }

        //set endquest to questagent
        if (questAgent != null) {
            // For Deliver and Escort the ender is the agent from targetObject, so that agent, not
            // the giver, gets the ender link.
            myQuest.questEnder.questEnderQuest = myQuest;
            myQuest.questEnder.hasQuestEnderQuest = true;
        }

        if (questAgent != null) {
            // Both chunks are read through the giver and ender; this runs only when questAgent is
            // not null.
            myQuest.chunkQuestGiver = myQuest.questGiver.startingChunk;
            myQuest.chunkQuestEnder = myQuest.questEnder.startingChunk;
        }

        // chunkTarget and targetIDName come from target 1 by default.
        if (myQuest.questTarget1 != null) {
            myQuest.chunkTarget = myQuest.questTarget1.startingChunk;
            myQuest.targetIDName = myQuest.questTarget1.objectName;
        }

        if (myQuest.questTarget2 != null) {
            // A second target overrides both, so for RetrieveDontKill they describe the agent and
            // for FindBombs the second container.
            myQuest.chunkTarget = myQuest.questTarget2.startingChunk;
            myQuest.targetIDName = myQuest.questTarget2.objectName;
        }

        //no quest rewards in the tutorial
        if (gc.levelType != "Tutorial") {
            // Rewards are computed after all targets and items are set, and skipped when levelType
            // is "Tutorial".
            GetQuestRewards(myQuest);
        }

        // Markers are set up before a slot is known, so they are in place even if the quest is
        // then dropped for lack of a slot.
        SetupQuestMarkers(myQuest);
        Debug.Log("Set up quest");

        //add quest to agent
        int whichSlot = -1;

        // Player quests go through AddQuest, which returns the slot index used.
        if (!agentQuest) {
            whichSlot = AddQuest(gc.playerAgent, myQuest);
        } else {
            // Agent quests skip AddQuest and take slot 3 directly.
            whichSlot = 3;
        }

        // AddQuest returns -1 when it finds no free slot. The quest is then taken off both lists
        // and the method stops before the slot index below is read.
        if (whichSlot == -1) {
            Debug.LogError("Couldn't find quest slot");
            mainQuestList.Remove(myQuest);
            unchangingQuestList.Remove(myQuest);
            return;
        }
        // Links the quest to the matching entry of questSheet.questSlot and records the index.
        myQuest.questSlot = questSheet.questSlot[whichSlot];
        myQuest.questSlotNum = whichSlot;

        if (myQuest.questGiver != null) {
            // Giver and ender store the slot index in their oma data, while targets below store it
            // directly.
            myQuest.questGiver.oma.questNum = whichSlot;
        }

        if (myQuest.questEnder != null) {
            myQuest.questEnder.oma.questNum = whichSlot;
        }

        // A target's questNum is written only when its playfieldObjectType is "Agent" or
        // "ObjectReal".
        if (myQuest.questTarget1 != null) {
            // Targets of any other object type keep their questNum unchanged.
            if (myQuest.questTarget1.playfieldObjectType == "Agent" || myQuest.questTarget1.playfieldObjectType == "ObjectReal") {
                myQuest.questTarget1.questNum = whichSlot;
            }
        }

        if (myQuest.questTarget2 != null) {
            if (myQuest.questTarget2.playfieldObjectType == "Agent" || myQuest.questTarget2.playfieldObjectType == "ObjectReal") {
                myQuest.questTarget2.questNum = whichSlot;
            }
        }

        if (myQuest.questTarget3 != null) {
            if (myQuest.questTarget3.playfieldObjectType == "Agent" || myQuest.questTarget3.playfieldObjectType == "ObjectReal") {
                myQuest.questTarget3.questNum = whichSlot;
            }
        }


    }
}
