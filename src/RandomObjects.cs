/*
 * Registers the object lists under the "Objects" category, with "Objects" as third argument, on
 * the RandomSelection component of ScriptObject. Some entry names equal list names built in the
 * same call: ChestGood is created first and then added as an entry of ImportantObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomObjects{
	public void fillObjects(){
        //Objects
        RandomSelection RandomS = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        RandomList randomList1;

        //*Objects

        //ChestGood
        randomList1 = RandomS.CreateRandomList("ChestGood", "Objects", "Objects");
        // ChestBasic 15 of 20 (75%), Safe 5 of 20 (25%).
        RandomS.CreateRandomElement(randomList1, "ChestBasic", 15);
        RandomS.CreateRandomElement(randomList1, "Safe", 5);

        //ImportantObject
        randomList1 = RandomS.CreateRandomList("ImportantObject", "Objects", "Objects");
        // "ChestGood" here is the name of the list built just above; the three entries at 5 each
        // get a third apiece.
        RandomS.CreateRandomElement(randomList1, "ChestGood", 5);
        RandomS.CreateRandomElement(randomList1, "Generator", 5);
        RandomS.CreateRandomElement(randomList1, "Crate", 5);

        //ImportantObjectNoChests
        randomList1 = RandomS.CreateRandomList("ImportantObjectNoChests", "Objects", "Objects");
        // Generator alone, so any draw gives Generator.
        RandomS.CreateRandomElement(randomList1, "Generator", 5);
        
        //VendingMachine
        randomList1 = RandomS.CreateRandomList("VendingMachine", "Objects", "Objects");
        // Counts total 33: PawnShopMachine and AmmoDispenser 9 each (about 27%), SlotMachine 6
        // (about 18%), the other three 3 each (about 9%).
        RandomS.CreateRandomElement(randomList1, "PawnShopMachine", 9);
        RandomS.CreateRandomElement(randomList1, "AmmoDispenser", 9);
        RandomS.CreateRandomElement(randomList1, "CloneMachine", 3);
        RandomS.CreateRandomElement(randomList1, "SlotMachine", 6);
        RandomS.CreateRandomElement(randomList1, "CapsuleMachine", 3);
        RandomS.CreateRandomElement(randomList1, "LoadoutMachine", 3);

        //WellFountain
        randomList1 = RandomS.CreateRandomList("WellFountain", "Objects", "Objects");
        // Well and Fountain at 9 each, an even split.
        RandomS.CreateRandomElement(randomList1, "Well", 9);
        RandomS.CreateRandomElement(randomList1, "Fountain", 9);
    }
}
