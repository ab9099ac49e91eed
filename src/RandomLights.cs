/*
 * Registers the light lists with the RandomSelection component on the scene object named
 * ScriptObject, each under the "Lights" category with an empty third argument. fillLights creates
 * a named list, then adds colour entries to it one call at a time, all with a count of 1, so
 * inside any one list each entry has the same share of the total. The one local list variable is
 * reassigned for each list, so every CreateRandomElement call has to come after the
 * CreateRandomList call of the list it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomLights{
	public void fillLights(){
        //Lights
        RandomSelection RandomS = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        // Holds only the most recently created list; each CreateRandomList below replaces it, so
        // the entry calls that follow go into that new list and never into an earlier one.
        RandomList randomList1;

        //*Lights

        //BarLight
        randomList1 = RandomS.CreateRandomList("BarLight", "Lights", "");
        // Seven entries at 1 each make a total of 7, so each colour holds 1 of 7, about 14%.
        RandomS.CreateRandomElement(randomList1, "WhiteLight",1);
        RandomS.CreateRandomElement(randomList1, "HomeLight", 1);
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);
        
        //BarMoodLight
        randomList1 = RandomS.CreateRandomList("BarMoodLight", "Lights", "");
        // The BarLight colours without WhiteLight and HomeLight: five entries at 1 each, 20%
        // apiece.
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);

        //DanceFloorLight
        randomList1 = RandomS.CreateRandomList("DanceFloorLight", "Lights", "");
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);

        //CasinoLight
        randomList1 = RandomS.CreateRandomList("CasinoLight", "Lights", "");
        // Three entries at 1 each, a third apiece.
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);

        //ShadyInteriorLight
        randomList1 = RandomS.CreateRandomList("ShadyInteriorLight", "Lights", "");
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);

        //ShadyInteriorLightLevel3
        randomList1 = RandomS.CreateRandomList("ShadyInteriorLightLevel3", "Lights", "");
        // Two entries at 1 each, an even split.
        RandomS.CreateRandomElement(randomList1, "CyanGreenLight", 1);
        RandomS.CreateRandomElement(randomList1, "GreenLight", 1);

        //HomeLightVaried
        randomList1 = RandomS.CreateRandomList("HomeLightVaried", "Lights", "");
        // A single entry, so any draw from HomeLightVaried can only give HomeLight.
        RandomS.CreateRandomElement(randomList1, "HomeLight", 1);

        //PrisonLight
        randomList1 = RandomS.CreateRandomList("PrisonLight", "Lights", "");
        // WhiteLight and LabLight at 1 each, half apiece; PoliceStationLight below adds two more
        // colours for a quarter each.
        RandomS.CreateRandomElement(randomList1, "WhiteLight", 1);
        RandomS.CreateRandomElement(randomList1, "LabLight", 1);

        //ArenaLight
        randomList1 = RandomS.CreateRandomList("ArenaLight", "Lights", "");
        RandomS.CreateRandomElement(randomList1, "PinkWhiteLight", 1);

        //PoliceStationLight
        randomList1 = RandomS.CreateRandomList("PoliceStationLight", "Lights", "");
        RandomS.CreateRandomElement(randomList1, "WhiteLight", 1);
        RandomS.CreateRandomElement(randomList1, "LabLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);

        //CaveLight
        randomList1 = RandomS.CreateRandomList("CaveLight", "Lights", "");
        // Three entries at 1 each, a third apiece.
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);
        RandomS.CreateRandomElement(randomList1, "LightBlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanGreenLight", 1);

        //MilitaryOutpostLight
        randomList1 = RandomS.CreateRandomList("MilitaryOutpostLight", "Lights", "");
        // Same five colours and counts as BarMoodLight, 20% each.
        RandomS.CreateRandomElement(randomList1, "RedLight", 1);
        RandomS.CreateRandomElement(randomList1, "PinkLight", 1);
        RandomS.CreateRandomElement(randomList1, "BlueLight", 1);
        RandomS.CreateRandomElement(randomList1, "PurpleLight", 1);
        RandomS.CreateRandomElement(randomList1, "CyanLight", 1);
    }
}
