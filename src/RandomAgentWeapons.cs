using System.Collections.Generic;

/// <summary>
/// Builds the "AgentWeapons" lists that InvDatabase and Agent draw from: per agent and tier
/// (name + "Weapon" + 1 to 3), per agent in a war zone (name + "WeaponWarZone"), and the
/// BountyHunter, Invader and MechPilotTarget weapon lists and the Soldier and Worker armour
/// lists by tier. Like RandomAgentItems it keeps no state and writes into the RandomSelection
/// of the scene, so it must run after fillAgentItems, whose per-agent lists give the agent names.
/// Which weapon each agent carries is table data that is not in the code; every list here holds
/// only "Empty" (no weapon), which InvDatabase treats as nothing to give.
/// </summary>
public class RandomAgentWeapons {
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
        List<string> listNames = new List<string>();
        for (int i = 0; i < agentNames.Count; i++) {
            listNames.Add(agentNames[i] + "WeaponWarZone");
            for (int tier = 1; tier <= 3; tier++) {
                listNames.Add(agentNames[i] + "Weapon" + tier);
            }
        }
        string[] specialLists = { "BountyHunterWeapon", "InvaderWeapon", "MechPilotTargetWeapon", "SoldierArmor", "WorkerArmor" };
        for (int i = 0; i < specialLists.Length; i++) {
            for (int tier = 1; tier <= 3; tier++) {
                listNames.Add(specialLists[i] + tier);
            }
        }
        for (int i = 0; i < listNames.Count; i++) {
            if (selection.randomListTable.ContainsKey(listNames[i])) {
                continue;
            }
            list = selection.CreateRandomList(listNames[i], "AgentWeapons", "");
            selection.CreateRandomElement(list, "Empty", 3);
        }
    }
}
