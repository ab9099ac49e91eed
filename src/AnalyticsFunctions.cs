/*
 * Sends player statistics to Unity Analytics as custom events. SendData runs only outside debug
 * mode, with a player agent present and with co-op and four-player modes off. For the chosen
 * player it adds each counter in gc.stats to the matching one in gc.sessionData.endStats, casts
 * the total to int and packs the results into parameter dictionaries. The dataType string picks
 * the event set: "EndGame" sends four final-stat events and "EndLevel" sends two level events.
 * Each set is sent once under a shared name and once under a name prefixed with the agent's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Analytics;

public class AnalyticsFunctions : MonoBehaviour {
	private GameController gc;

	/// <summary>
	/// The GameController is cached in Awake, and SendData reads every value from it.
	/// </summary>
	void Awake(){
		gc = GameController.gameController;
	}

	/// <summary>
	/// Any dataType other than "EndGame" or "EndLevel" sends nothing but still logs "Sent
	/// Analytics!".
	/// </summary>
	public void SendData(string dataType){
		if(!gc.debugMode && gc.playerAgent != null && !gc.coopMode && !gc.fourPlayerMode){

			for(int a = 1; a < 3; a++){
				// The outer check already rules out co-op and four-player modes, so only a == 1
				// passes here and only gc.playerAgent is reported. The a == 2 branch for
				// playerAgent2 exists for those modes.
				if(gc.coopMode || gc.fourPlayerMode || a != 2){
					Agent agent = null;

					if(a == 1){
						agent = gc.playerAgent;
					}else{
						agent = gc.playerAgent2;
					}
					
					// Counts only slots whose invItemName is neither null nor empty. For example,
					// three named items among ten slots give 3. The count is used only by the
					// EndLevel events.
					int inventorySize = 0;
					foreach(InvItem item in agent.inventory.InvItemList){
						if(item.invItemName != null && item.invItemName != ""){
							inventorySize++;
						}
					}

					//Final Stats
					if(dataType == "EndGame"){
						string deathMethod = agent.deathMethod;

						//Character Stats 1
						string eventName = "A_FinalStats_1";
						var parameters = new Dictionary<string, object>();
						parameters.Add("agentName", gc.sessionData.agentName[a]);
						parameters.Add("finalFloor", gc.floorName);
						// Each total adds the gc.stats entry to the endStats entry for the same
						// player index. For example, 4 kills in gc.stats and 10 in endStats report
						// killed = 14.
						parameters.Add("timeTaken", (int)(gc.stats.timeTaken[a] + gc.sessionData.endStats[a].timeTaken));
						parameters.Add("deathMethod", deathMethod);
						parameters.Add("skillLevel", "L_" + gc.sessionData.skillLevel[a]);
						parameters.Add("killed", (int)(gc.stats.killed[a] + gc.sessionData.endStats[a].killed));
						parameters.Add("knockedOut", (int)(gc.stats.knockedOut[a] + gc.sessionData.endStats[a].knockedOut));
						parameters.Add("indirectlyKilled", (int)(gc.stats.indirectlyKilled[a] + gc.sessionData.endStats[a].indirectlyKilled));
						parameters.Add("innocentsKilled", (int)(gc.stats.innocentsKilled[a] + gc.sessionData.endStats[a].innocentsKilled));

						Analytics.CustomEvent( eventName, parameters);

						//Character Stats 2
						eventName = "A_FinalStats_2";
						parameters = new Dictionary<string, object>();
						parameters.Add("angered", (int)(gc.stats.angered[a] + gc.sessionData.endStats[a].angered));
						parameters.Add("damageTaken", (int)(gc.stats.damageTaken[a] + gc.sessionData.endStats[a].damageTaken));
						parameters.Add("stoleItems", (int)(gc.stats.stoleItems[a] + gc.sessionData.endStats[a].stoleItems));
						parameters.Add("treasuresFound", (int)(gc.stats.treasuresFound[a] + gc.sessionData.endStats[a].treasuresFound));
						parameters.Add("destruction", (int)(gc.stats.destruction[a] + gc.sessionData.endStats[a].destruction));
						parameters.Add("itemsUsed", (int)(gc.stats.itemsUsed[a] + gc.sessionData.endStats[a].itemsUsed));
						// Money is the live inventory count, not a summed stat.
						parameters.Add("money", (int)agent.inventory.money.invItemCount);
						parameters.Add("moneyFound", (int)(gc.stats.moneyFound[a] + gc.sessionData.endStats[a].moneyFound));
						parameters.Add("moneySpent", (int)(gc.stats.moneySpent[a] + gc.sessionData.endStats[a].moneySpent));
						

						Analytics.CustomEvent( eventName, parameters);

						//Per Character

						//Character Stats 1
						eventName = agent.agentName + "_FinalStats_1";
						parameters = new Dictionary<string, object>();
						parameters.Add("finalFloor", gc.floorName);
						parameters.Add("timeTaken", (int)(gc.stats.timeTaken[a] + gc.sessionData.endStats[a].timeTaken));
						parameters.Add("deathMethod", deathMethod);
						parameters.Add("skillLevel", "L_" + gc.sessionData.skillLevel[a]);
						parameters.Add("killed", (int)(gc.stats.killed[a] + gc.sessionData.endStats[a].killed));
						parameters.Add("knockedOut", (int)(gc.stats.knockedOut[a] + gc.sessionData.endStats[a].knockedOut));
						parameters.Add("indirectlyKilled", (int)(gc.stats.indirectlyKilled[a] + gc.sessionData.endStats[a].indirectlyKilled));
						parameters.Add("innocentsKilled", (int)(gc.stats.innocentsKilled[a] + gc.sessionData.endStats[a].innocentsKilled));

						Analytics.CustomEvent( eventName, parameters);

						//Character Stats 2
						eventName = agent.agentName + "_FinalStats_2";
						parameters = new Dictionary<string, object>();
						parameters.Add("angered", (int)(gc.stats.angered[a] + gc.sessionData.endStats[a].angered));
						parameters.Add("damageTaken", (int)(gc.stats.damageTaken[a] + gc.sessionData.endStats[a].damageTaken));
						parameters.Add("stoleItems", (int)(gc.stats.stoleItems[a] + gc.sessionData.endStats[a].stoleItems));
						parameters.Add("treasuresFound", (int)(gc.stats.treasuresFound[a] + gc.sessionData.endStats[a].treasuresFound));
						parameters.Add("destruction", (int)(gc.stats.destruction[a] + gc.sessionData.endStats[a].destruction));
						parameters.Add("itemsUsed", (int)(gc.stats.itemsUsed[a] + gc.sessionData.endStats[a].itemsUsed));
						parameters.Add("money", (int)agent.inventory.money.invItemCount);
						parameters.Add("moneyFound", (int)(gc.stats.moneyFound[a] + gc.sessionData.endStats[a].moneyFound));
						parameters.Add("moneySpent", (int)(gc.stats.moneySpent[a] + gc.sessionData.endStats[a].moneySpent));

						Analytics.CustomEvent( eventName, parameters);
					}
					//Level Stats
					else if(dataType == "EndLevel"){	
						string traitChosen = "";

						// The trait name comes from the last entry in TraitList, read only when
						// addedEndLevelTrait is set. It reads the last entry, so the end-of-level
						// trait must be the one most recently added. Otherwise traitChosen stays
						// empty.
						if(agent.addedEndLevelTrait){
							traitChosen = agent.statusEffects.TraitList[agent.statusEffects.TraitList.Count-1].traitName;
						}
						//Character Stats
						string eventName = "A_Level_"+gc.sessionDataBig.curLevel;
						var parameters = new Dictionary<string, object>();
						parameters.Add("skillLevel", "L_"+gc.sessionData.skillLevel[a]);
						parameters.Add("timeTaken", (int)(gc.stats.timeTaken[a] + gc.sessionData.endStats[a].timeTaken));
						parameters.Add("inventorySize", inventorySize);
						parameters.Add("traitChosen", traitChosen);
						parameters.Add("money", (int)agent.inventory.money.invItemCount);
						parameters.Add("moneyFound", (int)(gc.stats.moneyFound[a] + gc.sessionData.endStats[a].moneyFound));
						parameters.Add("moneySpent", (int)(gc.stats.moneySpent[a] + gc.sessionData.endStats[a].moneySpent));

						Analytics.CustomEvent( eventName, parameters);

						//Per Character
						eventName = agent.agentName + "_Level_"+gc.sessionDataBig.curLevel;
						parameters = new Dictionary<string, object>();
						parameters.Add("skillLevel", "L_"+gc.sessionData.skillLevel[a]);
						parameters.Add("timeTaken", (int)(gc.stats.timeTaken[a] + gc.sessionData.endStats[a].timeTaken));
						parameters.Add("inventorySize", inventorySize);
						parameters.Add("traitChosen", traitChosen);
						parameters.Add("money", (int)agent.inventory.money.invItemCount);
						parameters.Add("moneyFound", (int)(gc.stats.moneyFound[a] + gc.sessionData.endStats[a].moneyFound));
						parameters.Add("moneySpent", (int)(gc.stats.moneySpent[a] + gc.sessionData.endStats[a].moneySpent));

						Analytics.CustomEvent( eventName, parameters);
					}
					
					Debug.Log("Sent Analytics!");
				}
			}
		}
	}
}
