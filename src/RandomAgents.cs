/*
 * Registers named lists of agent names with the RandomSelection component on the scene object
 * "ScriptObject", pairing each name with an integer. fillAgents looks the component up once. Then,
 * for each list, it calls CreateRandomList and follows it with CreateRandomElement calls on the
 * RandomList it got back. One local variable holds the current list, so each group of element
 * calls has to come after its own CreateRandomList and before the next one. Every list here uses
 * category "Agents" and an empty third argument, and the class keeps no state of its own.
 */
using UnityEngine;

public class RandomAgents
{

    /// <summary>
    /// This method needs an active GameObject named "ScriptObject" in the scene. GameObject.Find
    /// only searches active objects and returns null when none matches, and the GetComponent call
    /// on that null then throws before any list is created. The method returns nothing, and calling
    /// it again repeats every call with the same list names.
    /// </summary>
    public void fillAgents()
    {
        RandomSelection RandomSelection1 = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

        // tempRandomList1 is reassigned for each list, and each CreateRandomElement call targets
        // whichever list was created most recently. Moving an element line across a
        // CreateRandomList line therefore moves that element into a different list.
        RandomList tempRandomList1 = RandomSelection1.CreateRandomList("BlueCollars", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Bouncer", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Firefighter", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Worker", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("BusinessOwners", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Shopkeeper", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Bartender", 3);

        // Creatures holds seven names at 3 each, for a total of 21. Gorilla, Vampire and Cannibal
        // come up again in the location lists below, each time with that list's own integer.
        tempRandomList1 = RandomSelection1.CreateRandomList("Creatures", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Alien", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Cannibal", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Ghost", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gorilla", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Vampire", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "WerewolfB", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Zombie", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("Entertainers", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Athlete", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Musician", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("Fighters", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Guard", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Soldier", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("GangbangerType", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gangbanger", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "GangbangerB", 3);

        // Guard is passed here and also under Fighters; each list gets the name through a call of
        // its own. A one-entry list like this one, HideoutAgentIndustrial or ArenaBattler holds
        // just that name and its 3.
        tempRandomList1 = RandomSelection1.CreateRandomList("GuardType", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Guard", 3);

        // The integers in SlumsAgent add up to 53. Hobo has the largest value at 7, DrugDealer has
        // 6 and the other eight names have 5 each.
        tempRandomList1 = RandomSelection1.CreateRandomList("SlumsAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hobo", 7);
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 6);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gangbanger", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "GangbangerB", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Thief", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Worker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Scientist", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hacker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Doctor", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 5);

        // In ParkAgent, Hobo's 7 is more than half of the list's total of 12. DrugDealer has 2,
        // and OfficeDrone, Gorilla and Vampire have 1 each.
        tempRandomList1 = RandomSelection1.CreateRandomList("ParkAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hobo", 7);
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 2);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gorilla", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Vampire", 1);

        // ParkHomeAgent and UptownHomeAgent each open with a 12, for Cannibal and UpperCruster
        // respectively. Their totals are 21 and 23, partly because UptownHomeAgent gives
        // OfficeDrone 5 where ParkHomeAgent gives it 3.
        tempRandomList1 = RandomSelection1.CreateRandomList("ParkHomeAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Cannibal", 12);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Vampire", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gorilla", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("UptownHomeAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "UpperCruster", 12);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Vampire", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Mafia", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 5);

        tempRandomList1 = RandomSelection1.CreateRandomList("CaveAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Cannibal", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gorilla", 3);

        // DowntownAgent keeps SlumsAgent's integers for DrugDealer through OfficeDrone but leaves
        // out Thief, lowers Hobo from 7 to 3 and adds UpperCruster at 10, for a total of 54.
        tempRandomList1 = RandomSelection1.CreateRandomList("DowntownAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hobo", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "UpperCruster", 10);
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 6);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gangbanger", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "GangbangerB", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Worker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Scientist", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hacker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Doctor", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 5);

        // UptownAgent gives all six of its names the same 5, for a total of 30.
        tempRandomList1 = RandomSelection1.CreateRandomList("UptownAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "UpperCruster", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Businessman", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Scientist", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Doctor", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Mafia", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 5);

        tempRandomList1 = RandomSelection1.CreateRandomList("HideoutAgent", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gangbanger", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "GangbangerB", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Thief", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("HideoutAgentIndustrial", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Worker", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("Hooligans", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gangbanger", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "GangbangerB", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hobo", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Thief", 3);

        // HooligansNoGangbangers is Hooligans without Gangbanger and GangbangerB; the three names
        // left keep their 3.
        tempRandomList1 = RandomSelection1.CreateRandomList("HooligansNoGangbangers", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hobo", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Thief", 3);

        tempRandomList1 = RandomSelection1.CreateRandomList("LawWorkers", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Cop", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Cop2", 3);

        // LabSpecimens splits its total of 10 as Gorilla 9 and Zombie 1.
        tempRandomList1 = RandomSelection1.CreateRandomList("LabSpecimens", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Gorilla", 9);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Zombie", 1);

        tempRandomList1 = RandomSelection1.CreateRandomList("WhiteCollars", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Businessman", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Doctor", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Scientist", 3);

        // Kidnapped is SlumsAgent's entries from DrugDealer onward, minus Gangbanger, GangbangerB
        // and Thief, with the same integers, for a total of 31.
        tempRandomList1 = RandomSelection1.CreateRandomList("Kidnapped", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "DrugDealer", 6);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Worker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Scientist", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hacker", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "Doctor", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "OfficeDrone", 5);

        tempRandomList1 = RandomSelection1.CreateRandomList("ArenaBattler", "Agents", "");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Wrestler", 3);
    }
}
