/*
 * Registers miscellaneous lists under the "Others" category, with "Other" as third argument, on
 * the RandomSelection component of ScriptObject. The entries are strings even where they hold
 * numbers such as "3" or "70", or the words "Yes" and "No". Two numbered families shift their
 * counts with the number: DoorIsHard1 to DoorIsHard5 give "Yes" a growing share, and TraitTier1 to
 * TraitTier5 move the largest count from "1" toward "4" and "5". As in the other fill methods, the
 * one list variable is reassigned for each block, so entry calls must stay under the
 * CreateRandomList they belong to.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomOther{
	public void fillOther(){
        //Others
        RandomSelection RandomS = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        // Always refers to the list created most recently below.
        RandomList randomList1;

        //*Others

        //AgentSecondItemChance
        randomList1 = RandomS.CreateRandomList("AgentSecondItemChance", "Others", "Other");
        // Four outcomes "0" to "3" at 5 each, a quarter apiece of the total 20.
        RandomS.CreateRandomElement(randomList1, "0", 5);
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 5);

        //AgentSecondItemChanceLower
        randomList1 = RandomS.CreateRandomList("AgentSecondItemChanceLower", "Others", "Other");
        // "0" takes 3 of 20 (15%) and "1" takes 17 of 20 (85%), with no "2" or "3" entry.
        RandomS.CreateRandomElement(randomList1, "0", 3);
        RandomS.CreateRandomElement(randomList1, "1", 17);

        //AgentThirdItemChance
        randomList1 = RandomS.CreateRandomList("AgentThirdItemChance", "Others", "Other");
        // Same counts as AgentSecondItemChance; both Object lists below repeat them too, so each
        // holds four equal quarters.
        RandomS.CreateRandomElement(randomList1, "0", 5);
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 5);

        //ObjectSecondItemChance
        randomList1 = RandomS.CreateRandomList("ObjectSecondItemChance", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "0", 5);
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 5);

        //ObjectThirdItemChance
        randomList1 = RandomS.CreateRandomList("ObjectThirdItemChance", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "0", 5);
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 5);

        //AgentMeleeDurability
        randomList1 = RandomS.CreateRandomList("AgentMeleeDurability", "Others", "Other");
        // Six values from 50 to 100 in steps of 10, each 5 of 30, a one-in-six share each.
        RandomS.CreateRandomElement(randomList1, "50", 5);
        RandomS.CreateRandomElement(randomList1, "60", 5);
        RandomS.CreateRandomElement(randomList1, "70", 5);
        RandomS.CreateRandomElement(randomList1, "80", 5);
        RandomS.CreateRandomElement(randomList1, "90", 5);
        RandomS.CreateRandomElement(randomList1, "100", 5);

        //AgentProjectileBullets
        randomList1 = RandomS.CreateRandomList("AgentProjectileBullets", "Others", "Other");
        // Four values listed from 10 down to 7, each 5 of 20, a quarter apiece.
        RandomS.CreateRandomElement(randomList1, "10", 5);
        RandomS.CreateRandomElement(randomList1, "9", 5);
        RandomS.CreateRandomElement(randomList1, "8", 5);
        RandomS.CreateRandomElement(randomList1, "7", 5);

        //DoorIsHard1
        randomList1 = RandomS.CreateRandomList("DoorIsHard1", "Others", "Other");
        // "No" and "Yes" at 5 each, an even split.
        RandomS.CreateRandomElement(randomList1, "No", 5);
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //DoorIsHard2
        randomList1 = RandomS.CreateRandomList("DoorIsHard2", "Others", "Other");
        // DoorIsHard2 to DoorIsHard4 keep "No" at 3 and raise "Yes": 5 of 8 (62.5%) here, then 7
        // of 10 (70%) and 9 of 12 (75%).
        RandomS.CreateRandomElement(randomList1, "No", 3);
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //DoorIsHard3
        randomList1 = RandomS.CreateRandomList("DoorIsHard3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "No", 3);
        RandomS.CreateRandomElement(randomList1, "Yes", 7);

        //DoorIsHard4
        randomList1 = RandomS.CreateRandomList("DoorIsHard4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "No", 3);
        RandomS.CreateRandomElement(randomList1, "Yes", 9);

        //DoorIsHard5
        randomList1 = RandomS.CreateRandomList("DoorIsHard5", "Others", "Other");
        // No "No" entry, so any draw from DoorIsHard5 gives "Yes".
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //FireSpewerSpawnChance1
        randomList1 = RandomS.CreateRandomList("FireSpewerSpawnChance1", "Others", "Other");
        // The FireSpewer, LaserEmitter, SecurityCam, SwitchFloor and Turret lists, levels 1 to 5,
        // each hold one "Yes" entry at 5, so any draw from any of these 25 lists gives "Yes".
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //FireSpewerSpawnChance2
        randomList1 = RandomS.CreateRandomList("FireSpewerSpawnChance2", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //FireSpewerSpawnChance3
        randomList1 = RandomS.CreateRandomList("FireSpewerSpawnChance3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //FireSpewerSpawnChance4
        randomList1 = RandomS.CreateRandomList("FireSpewerSpawnChance4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //FireSpewerSpawnChance5
        randomList1 = RandomS.CreateRandomList("FireSpewerSpawnChance5", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //LaserEmitterSpawnChance1
        randomList1 = RandomS.CreateRandomList("LaserEmitterSpawnChance1", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //LaserEmitterSpawnChance2
        randomList1 = RandomS.CreateRandomList("LaserEmitterSpawnChance2", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //LaserEmitterSpawnChance3
        randomList1 = RandomS.CreateRandomList("LaserEmitterSpawnChance3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //LaserEmitterSpawnChance4
        randomList1 = RandomS.CreateRandomList("LaserEmitterSpawnChance4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //LaserEmitterSpawnChance5
        randomList1 = RandomS.CreateRandomList("LaserEmitterSpawnChance5", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SecurityCamSpawnChance1
        randomList1 = RandomS.CreateRandomList("SecurityCamSpawnChance1", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SecurityCamSpawnChance2
        randomList1 = RandomS.CreateRandomList("SecurityCamSpawnChance2", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SecurityCamSpawnChance3
        randomList1 = RandomS.CreateRandomList("SecurityCamSpawnChance3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SecurityCamSpawnChance4
        randomList1 = RandomS.CreateRandomList("SecurityCamSpawnChance4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SecurityCamSpawnChance5
        randomList1 = RandomS.CreateRandomList("SecurityCamSpawnChance5", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SwitchFloorSpawnChance1
        randomList1 = RandomS.CreateRandomList("SwitchFloorSpawnChance1", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SwitchFloorSpawnChance2
        randomList1 = RandomS.CreateRandomList("SwitchFloorSpawnChance2", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SwitchFloorSpawnChance3
        randomList1 = RandomS.CreateRandomList("SwitchFloorSpawnChance3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SwitchFloorSpawnChance4
        randomList1 = RandomS.CreateRandomList("SwitchFloorSpawnChance4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //SwitchFloorSpawnChance5
        randomList1 = RandomS.CreateRandomList("SwitchFloorSpawnChance5", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TurretSpawnChance1
        randomList1 = RandomS.CreateRandomList("TurretSpawnChance1", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TurretSpawnChance2
        randomList1 = RandomS.CreateRandomList("TurretSpawnChance2", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TurretSpawnChance3
        randomList1 = RandomS.CreateRandomList("TurretSpawnChance3", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TurretSpawnChance4
        randomList1 = RandomS.CreateRandomList("TurretSpawnChance4", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TurretSpawnChance5
        randomList1 = RandomS.CreateRandomList("TurretSpawnChance5", "Others", "Other");
        RandomS.CreateRandomElement(randomList1, "Yes", 5);

        //TraitTier1
        randomList1 = RandomS.CreateRandomList("TraitTier1", "Others", "Other");
        // The counts total 100, so each reads directly as a percentage: "1" 60%, "2" 25%, "3" 10%,
        // "4" 4% and "5" 1%.
        RandomS.CreateRandomElement(randomList1, "1", 60);
        RandomS.CreateRandomElement(randomList1, "2", 25);
        RandomS.CreateRandomElement(randomList1, "3", 10);
        RandomS.CreateRandomElement(randomList1, "4", 4);
        RandomS.CreateRandomElement(randomList1, "5", 1);

        //TraitTier2
        randomList1 = RandomS.CreateRandomList("TraitTier2", "Others", "Other");
        // Total 100 with the peak moved to "2" at 40%; "1" drops to 20%.
        RandomS.CreateRandomElement(randomList1, "1", 20);
        RandomS.CreateRandomElement(randomList1, "2", 40);
        RandomS.CreateRandomElement(randomList1, "3", 25);
        RandomS.CreateRandomElement(randomList1, "4", 10);
        RandomS.CreateRandomElement(randomList1, "5", 5);

        //TraitTier3
        randomList1 = RandomS.CreateRandomList("TraitTier3", "Others", "Other");
        // Total 100, symmetric around "3" at 40%, with "2" and "4" at 25% and both ends at 5%.
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 25);
        RandomS.CreateRandomElement(randomList1, "3", 40);
        RandomS.CreateRandomElement(randomList1, "4", 25);
        RandomS.CreateRandomElement(randomList1, "5", 5);

        //TraitTier4
        randomList1 = RandomS.CreateRandomList("TraitTier4", "Others", "Other");
        // These counts total 105, so each share is count / 105: "4" at 55 is about 52%, "3" at 20
        // about 19%, "5" at 15 about 14%, "2" about 10% and "1" about 5%.
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 10);
        RandomS.CreateRandomElement(randomList1, "3", 20);
        RandomS.CreateRandomElement(randomList1, "4", 55);
        RandomS.CreateRandomElement(randomList1, "5", 15);

        //TraitTier5
        randomList1 = RandomS.CreateRandomList("TraitTier5", "Others", "Other");
        // Total 100, with "4" and "5" tied at 35% each and "1" and "2" at 5% each.
        RandomS.CreateRandomElement(randomList1, "1", 5);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 20);
        RandomS.CreateRandomElement(randomList1, "4", 35);
        RandomS.CreateRandomElement(randomList1, "5", 35);

        //TraitTierSpecial
        randomList1 = RandomS.CreateRandomList("TraitTierSpecial", "Others", "Other");
        // Total 100 with "1" at 0 of it; "4" holds 70%, "5" 15%, "3" 10% and "2" 5%.
        RandomS.CreateRandomElement(randomList1, "1", 0);
        RandomS.CreateRandomElement(randomList1, "2", 5);
        RandomS.CreateRandomElement(randomList1, "3", 10);
        RandomS.CreateRandomElement(randomList1, "4", 70);
        RandomS.CreateRandomElement(randomList1, "5", 15);

        //AttributeLevelUp
        randomList1 = RandomS.CreateRandomList("AttributeLevelUp", "Others", "Other");
        // Four attributes at 10 each, a quarter apiece of the total 40.
        RandomS.CreateRandomElement(randomList1, "Endurance", 10);
        RandomS.CreateRandomElement(randomList1, "Speed", 10);
        RandomS.CreateRandomElement(randomList1, "Melee", 10);
        RandomS.CreateRandomElement(randomList1, "Accuracy", 10);
    }
}
