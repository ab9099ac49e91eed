/*
 * Registers the item lists that objects draw from, each under the "Items" category with "Object"
 * as third argument, on the RandomSelection component of ScriptObject. Each object has numbered
 * lists: the 1 variants use fixed counts, while the 2 and 3 variants take their Empty count from
 * RandomS.emptyStandard2 and RandomS.emptyStandard3, some with 3 added. Those two fields are read
 * as values during this call, so they must be set before fillObjectItems runs, and changing them
 * afterwards leaves the counts already passed unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//This file defines the item pools used in objects.

public class RandomObjectItems{
	public void fillObjectItems(){
        //Objects Item Selection
        RandomList randomList1;
        // GameObject.Find returns null when no active object is named ScriptObject, and
        // GetComponent on that null throws a NullReferenceException.
        RandomSelection RandomS = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

        //*Objects Item Selection

        //ChestBasic1
        randomList1 = RandomS.CreateRandomList("ChestBasic1", "Items", "Object");
        // ItemTier2 gets 6 of 9 and ItemTier3 3 of 9, two to one, with no Empty entry.
        RandomS.CreateRandomElement(randomList1, "ItemTier2", 6);
        RandomS.CreateRandomElement(randomList1, "ItemTier3", 3);

        //ChestBasic2
        randomList1 = RandomS.CreateRandomList("ChestBasic2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // The non-Empty part of 10 is split two to one and rounded to nearest; e.g. emptyStandard2
        // = 3 leaves 7, giving Round(4.67) = 5 and Round(2.33) = 2, so the total is 3 + 5 + 2 =
        // 10. For a whole-number emptyStandard2 the two parts are whole thirds that never land on
        // .5, and their rounded values add back to 10 - emptyStandard2.
        RandomS.CreateRandomElement(randomList1, "ItemTier2", (int)Mathf.Round((10 - RandomS.emptyStandard2) * 2f / 3));
        RandomS.CreateRandomElement(randomList1, "ItemTier3", (int)Mathf.Round((10 - RandomS.emptyStandard2) * 1f / 3));

        //ChestBasic3
        randomList1 = RandomS.CreateRandomList("ChestBasic3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        // Same split as ChestBasic2 but driven by emptyStandard3; e.g. emptyStandard3 = 5 leaves
        // 5, giving Round(3.33) = 3 and Round(1.67) = 2, total 10.
        RandomS.CreateRandomElement(randomList1, "ItemTier2", (int)Mathf.Round((10 - RandomS.emptyStandard3) * 2f / 3));
        RandomS.CreateRandomElement(randomList1, "ItemTier3", (int)Mathf.Round((10 - RandomS.emptyStandard3) * 1f / 3));

        //Fountain1
        randomList1 = RandomS.CreateRandomList("Fountain1", "Items", "Object");
        // Money is the only entry, so its count of 3 is the whole total and any draw gives Money.
        RandomS.CreateRandomElement(randomList1, "Money", 3);

        //Fountain2
        randomList1 = RandomS.CreateRandomList("Fountain2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // Money takes the rest of 10, so Empty holds emptyStandard2 out of 10; with 4 that is 40%
        // Empty and 60% Money.
        RandomS.CreateRandomElement(randomList1, "Money", 10-RandomS.emptyStandard2);

        //Fountain3
        randomList1 = RandomS.CreateRandomList("Fountain3", "Items", "Object");
        // Empty is the only entry, so any draw from Fountain3 gives Empty.
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);

        //Refrigerator1
        randomList1 = RandomS.CreateRandomList("Refrigerator1", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Food", 3);

        //Refrigerator2
        randomList1 = RandomS.CreateRandomList("Refrigerator2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // Same Empty-plus-remainder pattern as Fountain2, with the total fixed at 10.
        RandomS.CreateRandomElement(randomList1, "Food", 10 - RandomS.emptyStandard2);

        //Refrigerator3
        randomList1 = RandomS.CreateRandomList("Refrigerator3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        // Here the Empty share is emptyStandard3 out of 10.
        RandomS.CreateRandomElement(randomList1, "Food", 10 - RandomS.emptyStandard3);

        
        //RefrigeratorCannibal1
        randomList1 = RandomS.CreateRandomList("RefrigeratorCannibal1", "Items", "Object");
        // Alcohol alone, so any draw from this list gives Alcohol.
        RandomS.CreateRandomElement(randomList1, "Alcohol", 3);

        //RefrigeratorCannibal2
        randomList1 = RandomS.CreateRandomList("RefrigeratorCannibal2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // Empty emptyStandard2 of 10, Alcohol the rest.
        RandomS.CreateRandomElement(randomList1, "Alcohol", 10 - RandomS.emptyStandard2);

        //RefrigeratorCannibal3
        randomList1 = RandomS.CreateRandomList("RefrigeratorCannibal3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        RandomS.CreateRandomElement(randomList1, "Alcohol", 10 - RandomS.emptyStandard3);


        //RefrigeratorVampire1
        randomList1 = RandomS.CreateRandomList("RefrigeratorVampire1", "Items", "Object");
        // The three RefrigeratorVampire lists hold only an Empty entry, so their counts don't
        // change what a draw gives.
        RandomS.CreateRandomElement(randomList1, "Empty", 3);

        //RefrigeratorVampire2
        randomList1 = RandomS.CreateRandomList("RefrigeratorVampire2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);

        //RefrigeratorVampire3
        randomList1 = RandomS.CreateRandomList("RefrigeratorVampire3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);

        
        //RefrigeratorGorilla1
        randomList1 = RandomS.CreateRandomList("RefrigeratorGorilla1", "Items", "Object");
        // Banana alone, so any draw gives Banana.
        RandomS.CreateRandomElement(randomList1, "Banana", 3);

        //RefrigeratorGorilla2
        randomList1 = RandomS.CreateRandomList("RefrigeratorGorilla2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // Empty emptyStandard2 of 10, Banana the rest.
        RandomS.CreateRandomElement(randomList1, "Banana", 10 - RandomS.emptyStandard2);

        //RefrigeratorGorilla3
        randomList1 = RandomS.CreateRandomList("RefrigeratorGorilla3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        RandomS.CreateRandomElement(randomList1, "Banana", 10 - RandomS.emptyStandard3);
        
        
        //Safe1
        randomList1 = RandomS.CreateRandomList("Safe1", "Items", "Object");
        // ItemTier3 alone, so any draw gives ItemTier3.
        RandomS.CreateRandomElement(randomList1, "ItemTier3", 3);

        //Safe2
        randomList1 = RandomS.CreateRandomList("Safe2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);
        // Empty emptyStandard2 of 10, ItemTier3 the rest.
        RandomS.CreateRandomElement(randomList1, "ItemTier3", 10 - RandomS.emptyStandard2);

        //Safe3
        randomList1 = RandomS.CreateRandomList("Safe3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        RandomS.CreateRandomElement(randomList1, "ItemTier3", 10 - RandomS.emptyStandard3);

        //SlotMachine1
        randomList1 = RandomS.CreateRandomList("SlotMachine1", "Items", "Object");
        // The three SlotMachine lists hold only Empty, like the RefrigeratorVampire ones.
        RandomS.CreateRandomElement(randomList1, "Empty", 3);

        //SlotMachine2
        randomList1 = RandomS.CreateRandomList("SlotMachine2", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2);

        //SlotMachine3
        randomList1 = RandomS.CreateRandomList("SlotMachine3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3);
        
        //TrashCan1
        randomList1 = RandomS.CreateRandomList("TrashCan1", "Items", "Object");
        // Empty 4 of 10 (40%), ItemTier1 6 of 10 (60%).
        RandomS.CreateRandomElement(randomList1, "Empty", 4);
        RandomS.CreateRandomElement(randomList1, "ItemTier1", 6);

        //TrashCan2
        randomList1 = RandomS.CreateRandomList("TrashCan2", "Items", "Object");
        // The added 3 raises Empty's count to emptyStandard2 + 3, but as the only entry it still
        // makes up the whole list.
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2+3);

        //TrashCan3
        randomList1 = RandomS.CreateRandomList("TrashCan3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3 + 3);

        //Lamp1
        randomList1 = RandomS.CreateRandomList("Lamp1", "Items", "Object");
        // Empty 8 of 11 (about 73%), ItemTier1 3 of 11 (about 27%).
        RandomS.CreateRandomElement(randomList1, "Empty", 8);
        RandomS.CreateRandomElement(randomList1, "ItemTier1", 3);

        //Lamp2
        randomList1 = RandomS.CreateRandomList("Lamp2", "Items", "Object");
        // Only Empty, so the + 3 changes no share.
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2 + 3);

        //Lamp3
        randomList1 = RandomS.CreateRandomList("Lamp3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3 + 3);
        
        //VendorCart1
        randomList1 = RandomS.CreateRandomList("VendorCart1", "Items", "Object");
        // Food and Alcohol at 3 each, an even split.
        RandomS.CreateRandomElement(randomList1, "Food", 3);
        RandomS.CreateRandomElement(randomList1, "Alcohol", 3);

        //VendorCart2
        randomList1 = RandomS.CreateRandomList("VendorCart2", "Items", "Object");
        // Only Empty; the 2 and 3 variants here hold no Food or Alcohol entry.
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard2 + 3);

        //VendorCart3
        randomList1 = RandomS.CreateRandomList("VendorCart3", "Items", "Object");
        RandomS.CreateRandomElement(randomList1, "Empty", RandomS.emptyStandard3 + 3);
    }
}
