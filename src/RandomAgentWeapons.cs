using System.Collections.Generic;

/// <summary>
/// Builds the "AgentWeapons" lists that InvDatabase and Agent draw from: per agent and tier
/// (name + "Weapon" + 1 to 5, GameController.FindScenarioDifficulty's tiers), per agent in a war
/// zone (name + "WeaponWarZone"), and the BountyHunter, Invader and MechPilotTarget weapon lists
/// and the Soldier and Worker armour lists by tier. Like RandomAgentItems it keeps no state and
/// writes into the RandomSelection of the scene, so it must run after fillAgentItems, whose
/// per-agent lists give the agent names.
/// Each kind of agent carries the weapons that its character's starting kit names (Agent.SetupStats.cs),
/// at every tier and in a war zone; a kind not in the table carries none ("Empty", which
/// InvDatabase treats as nothing to give).
/// </summary>
public class RandomAgentWeapons {
    // Agent kind or special list, then its weapons (one list for every tier, or one per tier, the last for
    // the tiers above).
    static readonly string[][] weaponTable = {
        new[] { "Assassin", "Sword" },
        new[] { "Athlete", "BaseballBat" },
        new[] { "Bouncer", "BaseballBat" },
        new[] { "Cannibal", "Axe" },
        new[] { "Clerk", "Pistol" },
        new[] { "Cop", "Pistol PoliceBaton" },
        new[] { "Cop2", "Pistol PoliceBaton" },
        new[] { "Doctor", "TranquilizerGun" },
        new[] { "Firefighter", "FireExtinguisher" },
        new[] { "Gangbanger", "Pistol Knife" },
        new[] { "GangbangerB", "Pistol Knife" },
        new[] { "Guard", "Pistol Knife" },
        new[] { "Guard2", "Pistol Knife" },
        new[] { "Hacker", "BaseballBat" },
        new[] { "Mafia", "BaseballBat" },
        new[] { "OfficeDrone", "Pistol" },
        new[] { "RobotPlayer", "Sledgehammer" },
        new[] { "Shopkeeper", "Shotgun" },
        new[] { "Slavemaster", "Taser Axe" },
        new[] { "Soldier", "MachineGun" },
        new[] { "Thief", "Crowbar" },
        new[] { "Worker", "Wrench" },
        new[] { "BountyHunterWeapon", "Pistol", "Shotgun", "MachineGun" },
        new[] { "InvaderWeapon", "Pistol", "MachineGun", "MachineGun" },
        new[] { "MechPilotTargetWeapon", "Pistol", "Pistol", "Shotgun" },
        new[] { "SoldierArmor", "SoldierHelmet" },
        new[] { "WorkerArmor", "HardHat" },
    };

    static string[] Weapons(string name, int tier) {
        foreach (string[] row in weaponTable) {
            if (row[0] == name) {
                return row[row.Length > 2 ? System.Math.Min(tier, row.Length - 1) : 1].Split(' ');
            }
        }
        return new[] { "Empty" };
    }

    public void fillAgentWeapons() {
        RandomList list;
        RandomSelection selection = UnityEngine.GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        // The agent names come from the tiered per-agent item lists ("Alien1" ... "Alien3").
        List<string> agentNames = new List<string>();
        foreach (RandomList itemList in selection.randomListTable.Values) {
            string name = itemList.rName;
            if (itemList.rCategory == "Agents" && name.Length > 1 && name.EndsWith("1")) {
                string agentName = name.Substring(0, name.Length - 1);
                if (!agentNames.Contains(agentName)) {
                    agentNames.Add(agentName);
                }
            }
        }
        // And the kinds that carry weapons but have no item lists of their own.
        for (int i = 0; i < weaponTable.Length; i++) {
            if (!weaponTable[i][0].EndsWith("Weapon") && !weaponTable[i][0].EndsWith("Armor")) {
                if (!agentNames.Contains(weaponTable[i][0])) {
                    agentNames.Add(weaponTable[i][0]);
                }
            }
        }
        // List name, then its weapons.
        Dictionary<string, string[]> lists = new Dictionary<string, string[]>();
        for (int i = 0; i < agentNames.Count; i++) {
            lists[agentNames[i] + "WeaponWarZone"] = Weapons(agentNames[i], 3);
            for (int tier = 1; tier <= 5; tier++) {
                lists[agentNames[i] + "Weapon" + tier] = Weapons(agentNames[i], tier);
            }
        }
        string[] specialLists = { "BountyHunterWeapon", "InvaderWeapon", "MechPilotTargetWeapon", "SoldierArmor", "WorkerArmor" };
        for (int i = 0; i < specialLists.Length; i++) {
            for (int tier = 1; tier <= 5; tier++) {
                lists[specialLists[i] + tier] = Weapons(specialLists[i], tier);
            }
        }
        foreach (KeyValuePair<string, string[]> listWeapons in lists) {
            if (selection.randomListTable.ContainsKey(listWeapons.Key)) {
                continue;
            }
            list = selection.CreateRandomList(listWeapons.Key, "AgentWeapons", "");
            foreach (string weapon in listWeapons.Value) {
                selection.CreateRandomElement(list, weapon, 3);
            }
        }
    }
}
