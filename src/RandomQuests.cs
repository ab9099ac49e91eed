/*
 * Registers the quest lists under the "Quests" category with an empty third argument, one list per
 * name: DrugDealerQuests, GangbangerQuests, GangbangerBQuests and ShopkeeperQuests. All four lists
 * receive the same thirteen quest entries with a count of 3 each, so each type holds 3 of 39,
 * about 7.7%, in every list. questLists is reassigned at the head of each block, and the entries
 * that follow land in the list just created.
 */
using UnityEngine;
using UnityEngine.UI;

//This file defines all quests and their odds of spawning during quest selection

public class RandomQuests{
	public void fillQuests(){
        //      QUEST OPTIONS

        RandomSelection RandomS = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        // Refers only to the list from the latest CreateRandomList call; all four blocks reuse it.
        RandomList questLists;

        // Each share depends on the list's total: adding a fourteenth entry at 3 would lower every
        // share from 3/39 (about 7.7%) to 3/42 (about 7.1%).
        questLists = RandomS.CreateRandomList("DrugDealerQuests", "Quests", "");
        // The thirteen entries are added in the same order in every block; a count changed here
        // affects DrugDealerQuests only.
        RandomS.CreateRandomElement(questLists, "Deliver", 3);
        RandomS.CreateRandomElement(questLists, "Destroy", 3);
        RandomS.CreateRandomElement(questLists, "DestroyAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "Escort", 3);
        RandomS.CreateRandomElement(questLists, "GiveStatusEffect", 3);
        RandomS.CreateRandomElement(questLists, "Kill", 3);
        RandomS.CreateRandomElement(questLists, "KillAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "PrisonBreak", 3);
        RandomS.CreateRandomElement(questLists, "Rescue", 3);
        RandomS.CreateRandomElement(questLists, "Retrieve", 3);
        RandomS.CreateRandomElement(questLists, "RestrieveDontKill", 3);
        RandomS.CreateRandomElement(questLists, "RoughUp", 3);
        RandomS.CreateRandomElement(questLists, "UseObject", 3);


        // Same thirteen entries and counts as DrugDealerQuests; to keep the lists alike, an edit
        // must be repeated in each block.
        questLists = RandomS.CreateRandomList("GangbangerQuests", "Quests", "");
        RandomS.CreateRandomElement(questLists, "Deliver", 3);
        RandomS.CreateRandomElement(questLists, "Destroy", 3);
        RandomS.CreateRandomElement(questLists, "DestroyAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "Escort", 3);
        RandomS.CreateRandomElement(questLists, "GiveStatusEffect", 3);
        RandomS.CreateRandomElement(questLists, "Kill", 3);
        RandomS.CreateRandomElement(questLists, "KillAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "PrisonBreak", 3);
        RandomS.CreateRandomElement(questLists, "Rescue", 3);
        RandomS.CreateRandomElement(questLists, "Retrieve", 3);
        RandomS.CreateRandomElement(questLists, "RestrieveDontKill", 3);
        RandomS.CreateRandomElement(questLists, "RoughUp", 3);
        RandomS.CreateRandomElement(questLists, "UseObject", 3);


        // Another copy of the same thirteen entries at 3 each, total 39.
        questLists = RandomS.CreateRandomList("GangbangerBQuests", "Quests", "");
        RandomS.CreateRandomElement(questLists, "Deliver", 3);
        RandomS.CreateRandomElement(questLists, "Destroy", 3);
        RandomS.CreateRandomElement(questLists, "DestroyAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "Escort", 3);
        RandomS.CreateRandomElement(questLists, "GiveStatusEffect", 3);
        RandomS.CreateRandomElement(questLists, "Kill", 3);
        RandomS.CreateRandomElement(questLists, "KillAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "PrisonBreak", 3);
        RandomS.CreateRandomElement(questLists, "Rescue", 3);
        RandomS.CreateRandomElement(questLists, "Retrieve", 3);
        RandomS.CreateRandomElement(questLists, "RestrieveDontKill", 3);
        RandomS.CreateRandomElement(questLists, "RoughUp", 3);
        RandomS.CreateRandomElement(questLists, "UseObject", 3);


        // Same entries and counts again; with equal counts each type is 1 in 13.
        questLists = RandomS.CreateRandomList("ShopkeeperQuests", "Quests", "");
        RandomS.CreateRandomElement(questLists, "Deliver", 3);
        RandomS.CreateRandomElement(questLists, "Destroy", 3);
        RandomS.CreateRandomElement(questLists, "DestroyAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "Escort", 3);
        RandomS.CreateRandomElement(questLists, "GiveStatusEffect", 3);
        RandomS.CreateRandomElement(questLists, "Kill", 3);
        RandomS.CreateRandomElement(questLists, "KillAndRetrieve", 3);
        RandomS.CreateRandomElement(questLists, "PrisonBreak", 3);
        RandomS.CreateRandomElement(questLists, "Rescue", 3);
        RandomS.CreateRandomElement(questLists, "Retrieve", 3);
        RandomS.CreateRandomElement(questLists, "RestrieveDontKill", 3);
        RandomS.CreateRandomElement(questLists, "RoughUp", 3);
        RandomS.CreateRandomElement(questLists, "UseObject", 3);
    }
}
