/*
 * Implements an agent's follower rules, shakedown and debt checks, damage handling, dialogue,
 * language checks, follower limits and player-indicator display. The follower counters scan
 * gc.agentList on every call and test each agent against the caller through the CanCommand checks.
 * Dialogue starts in LoadDialogue, which adds one DialogueType per class name to the shared
 * sessionDataBig.dialogueTypes list and fills its shuffled pools through RefreshDialogue.
 * SayDialogue then finds the pool by agentName, draws a line, refills the pool once it is empty,
 * and passes the text to Say and across the network. LoadDialogue has to run first, because
 * pool-backed types read the entry that SayDialogue finds by name. CanHaveMoreFollowers builds on
 * FindNumFollowing, and SayDialogue uses CanUnderstandEachOther.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject {
	/// <summary>
	/// Counts agents whose following field points at myAgent. An agent that myAgent has challenged
	/// to a fight is left out, so a challenged follower stops counting toward follower limits.
	/// </summary>
	public int FindNumFollowing(Agent myAgent) {
		int num = 0;
		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent agent = this.gc.agentList[i];
			if (agent.hasFollowing && agent.following == myAgent && agent.challengedToFightAgent != myAgent) {
				num++;
			}
		}

		return num;
	}

	/// <summary>
	/// True only when curAgent follows otherAgent, is Aligned, Loyal or Submissive toward them, and
	/// is not bodyguarded. The early exit tests this.zombified (the caller's state) and not
	/// curAgent's.
	/// </summary>
	public bool CanCommandAttack(Agent curAgent, Agent otherAgent) {
		relStatus relCode = curAgent.relationships.GetRelCode(otherAgent);
		if (curAgent.mustFlee && curAgent.slaveOwners.Count == 0 && !this.zombified) {
			return false;
		}

		if (curAgent.following == otherAgent &&
		    (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive) &&
		    !curAgent.oma.bodyGuarded) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts every agent in the level that passes CanCommandAttack for myAgent.
	/// </summary>
	public int FindNumFollowingCanAttack(Agent myAgent) {
		int num = 0;
		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent curAgent = this.gc.agentList[i];
			if (this.CanCommandAttack(curAgent, myAgent)) {
				num++;
			}
		}

		return num;
	}

	/// <summary>
	/// Unlike the attack check, an employer also counts here, so hired agents can be told to guard
	/// as well as followers can.
	/// </summary>
	public bool CanCommandStandGuard(Agent curAgent, Agent otherAgent) {
		relStatus relCode = curAgent.relationships.GetRelCode(otherAgent);
		return (curAgent.following == otherAgent || curAgent.employer == otherAgent) &&
		       (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive) &&
		       !curAgent.oma.bodyGuarded;
	}

	/// <summary>
	/// Counts every agent in the level that passes CanCommandStandGuard for myAgent.
	/// </summary>
	public int FindNumFollowingCanStandGuard(Agent myAgent) {
		int num = 0;
		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent curAgent = this.gc.agentList[i];
			if (this.CanCommandStandGuard(curAgent, myAgent)) {
				num++;
			}
		}

		return num;
	}

	/// <summary>
	/// Counts agents employed by myAgent whose current job is "GoHere".
	/// </summary>
	public int FindNumFollowingCanFollow(Agent myAgent) {
		int num = 0;
		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent agent = this.gc.agentList[i];
			agent.relationships.GetRel(myAgent);
			if (agent.employer == myAgent && agent.job == "GoHere") {
				num++;
			}
		}

		return num;
	}

	/// <summary>
	/// Decides whether this agent can still be shaken down. It returns false if this agent was
	/// already shaken down or a level has a mayor. It also returns false if any agent from the same
	/// starting chunk with the same owner was shaken down, ignoring owner IDs 255 and 99 and an
	/// ownerID of 0 on this agent.
	/// </summary>
	public bool CanShakeDown() {
		if (this.oma.shookDown) {
			return false;
		}

		for (int i = 0; i < this.gc.agentList.Count; i++) {
			Agent agent = this.gc.agentList[i];
			if (agent.startingChunk == this.startingChunk && agent.ownerID == this.ownerID && agent.ownerID != 255 &&
			    agent.ownerID != 99 && this.ownerID != 0 && agent.oma.shookDown) {
				return false;
			}
		}

		if (this.gc.loadLevel.LevelContainsMayor()) {
			return false;
		}

		// A DrugDealer passes the first clause even with ownerID 0. Every candidate must also be a
		// living, unzombified non-player who is not a prisoner. It must be one of the listed
		// roles, or a Mall agent with a special inventory database. Clerks in a DeportationCenter
		// are excluded.
		if ((!this.oma.shookDown && this.ownerID != 0 || this.agentName == "DrugDealer") && this.isPlayer == 0 &&
		    !this.zombified && !this.dead && this.prisoner == 0 &&
		    (this.agentName == "Shopkeeper" || this.agentName == "Bartender" ||
		     (this.agentName == "Clerk" && this.startingChunkRealDescription != "DeportationCenter") ||
		     this.agentName == "DrugDealer" || this.agentName == "Athlete" || this.agentName == "Slavemaster" ||
		     (this.startingChunkRealDescription == "Mall" && this.hasSpecialInvDatabase))) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reads the stored debt for this player slot; isPlayer is 1-based, so it must be at least 1.
	/// The multiplier grows with the debt tier, and CanBorrowMoney softens it. Example: stored 100
	/// with InDebt2 gives 150, or 120 with the trait. The int cast truncates.
	/// </summary>
	public int CalculateDebt() {
		int num = this.gc.sessionData.debtAmount[this.isPlayer - 1];
		if (this.statusEffects.hasStatusEffect("InDebt")) {
			if (this.statusEffects.hasTrait("CanBorrowMoney")) {
				num = (int) ((float) num * 1.1f);
			} else {
				num = (int) ((float) num * 1.25f);
			}
		} else if (this.statusEffects.hasStatusEffect("InDebt2")) {
			if (this.statusEffects.hasTrait("CanBorrowMoney")) {
				num = (int) ((float) num * 1.2f);
			} else {
				num = (int) ((float) num * 1.5f);
			}
		} else if (this.statusEffects.hasStatusEffect("InDebt3")) {
			if (this.statusEffects.hasTrait("CanBorrowMoney")) {
				num = (int) ((float) num * 1.3f);
			} else {
				num = (int) ((float) num * 1.75f);
			}
		}

		return num;
	}

	public override void Damage(PlayfieldObject damagerObject) {
		this.Damage(damagerObject, false);
	}

	/// <summary>
	/// Applies damage locally when it is not from a client. A FindDamage result of 9999 changes no
	/// health, and the HomeBase level type never loses health here. lastDamageVal keeps the result
	/// even when no health changes.
	/// </summary>
	public override void Damage(PlayfieldObject damagerObject, bool fromClient) {
		base.Damage(damagerObject, fromClient);
		int num = this.FindDamage(damagerObject, false, fromClient);
		this.lastDamageVal = num;
		if (num != 9999) {
			if (this.gc.levelType != "HomeBase") {
				if (!fromClient) {
					this.statusEffects.ChangeHealth((float) (-(float) num), damagerObject);
				}
			}
		}
	}

	/// <summary>
	/// Builds one DialogueType per index 0 to 66 and appends it to the shared session list, so
	/// calling it again adds duplicate entries. SayDialogue uses the first entry whose className
	/// matches.
	/// </summary>
	public void LoadDialogue() {
		for (int i = 0; i < 67; i++) {
			DialogueType dialogueType = new DialogueType();
			this.gc.sessionDataBig.dialogueTypes.Add(dialogueType);
			switch (i) {
				case 0:
					dialogueType.className = "Actor";
					break;
				case 1:
					dialogueType.className = "Alien";
					break;
				case 2:
					dialogueType.className = "Artist";
					break;
				case 3:
					dialogueType.className = "Athlete";
					break;
				case 4:
					dialogueType.className = "Bartender";
					break;
				case 5:
					dialogueType.className = "Bouncer";
					break;
				case 6:
					dialogueType.className = "Businessman";
					break;
				case 7:
					dialogueType.className = "Cannibal";
					break;
				case 8:
					dialogueType.className = "Caveman";
					break;
				case 9:
					dialogueType.className = "Celebrity";
					break;
				case 10:
					dialogueType.className = "Cop";
					break;
				case 11:
					dialogueType.className = "Cop2";
					break;
				case 12:
					dialogueType.className = "Doctor";
					break;
				case 13:
					dialogueType.className = "DrugDealer";
					break;
				case 14:
					dialogueType.className = "Farmer";
					break;
				case 15:
					dialogueType.className = "Firefighter";
					break;
				case 16:
					dialogueType.className = "Gangbanger";
					break;
				case 17:
					dialogueType.className = "GangbangerB";
					break;
				case 18:
					dialogueType.className = "Ghost";
					break;
				case 19:
					dialogueType.className = "Gorilla";
					break;
				case 20:
					dialogueType.className = "Guard";
					break;
				case 21:
					dialogueType.className = "Hacker";
					break;
				case 22:
					dialogueType.className = "Hobo";
					break;
				case 23:
					dialogueType.className = "Janitor";
					break;
				case 24:
					dialogueType.className = "Judge";
					break;
				case 25:
					dialogueType.className = "Lawyer";
					break;
				case 26:
					dialogueType.className = "Magician";
					break;
				case 27:
					dialogueType.className = "Mortician";
					break;
				case 28:
					dialogueType.className = "Musician";
					break;
				case 29:
					dialogueType.className = "OfficeDrone";
					break;
				case 30:
					dialogueType.className = "Pastor";
					break;
				case 31:
					dialogueType.className = "Pimp";
					break;
				case 32:
					dialogueType.className = "Politician";
					break;
				case 33:
					dialogueType.className = "Prostitute";
					break;
				case 34:
					dialogueType.className = "Reporter";
					break;
				case 35:
					dialogueType.className = "Robot";
					break;
				case 36:
					dialogueType.className = "Scientist";
					break;
				case 37:
					dialogueType.className = "Shopkeeper";
					break;
				case 38:
					dialogueType.className = "Slave";
					break;
				case 39:
					dialogueType.className = "Slavemaster";
					break;
				case 40:
					dialogueType.className = "Soldier";
					break;
				case 41:
					dialogueType.className = "Thief";
					break;
				case 42:
					dialogueType.className = "Vampire";
					break;
				case 43:
					dialogueType.className = "Worker";
					break;
				case 44:
					dialogueType.className = "Zombie";
					break;
				case 45:
					dialogueType.className = "Wrestler";
					break;
				case 46:
					dialogueType.className = "ShapeShifter";
					break;
				case 47:
					dialogueType.className = "Assassin";
					break;
				case 48:
					dialogueType.className = "Comedian";
					break;
				case 49:
					dialogueType.className = "Werewolf";
					break;
				case 50:
					dialogueType.className = "WerewolfB";
					break;
				case 51:
					dialogueType.className = "ResistanceLeader";
					break;
				case 52:
					dialogueType.className = "UpperCruster";
					break;
				case 53:
					dialogueType.className = "Mafia";
					break;
				case 54:
					dialogueType.className = "Clerk";
					break;
				case 55:
					dialogueType.className = "ButlerBot";
					break;
				case 56:
					dialogueType.className = "CopBot";
					break;
				case 57:
					dialogueType.className = "Cultist";
					break;
				case 58:
					dialogueType.className = "Mayor";
					break;
				case 59:
					dialogueType.className = "Guard2";
					break;
				case 60:
					dialogueType.className = "Generic";
					break;
				case 61:
					dialogueType.className = "RobotPlayer";
					break;
				case 62:
					dialogueType.className = "Courier";
					break;
				case 63:
					dialogueType.className = "MechPilot";
					break;
				case 64:
					dialogueType.className = "MechFilled";
					break;
				case 65:
					dialogueType.className = "MechEmpty";
					break;
				case 66:
					dialogueType.className = "Demolitionist";
					break;
			}

			// Fills each of the nine pool-backed categories. SayDialogue reads these same names
			// when it chooses a pool.
			this.RefreshDialogue(dialogueType, "StartBattle");
			this.RefreshDialogue(dialogueType, "FleeBattle");
			this.RefreshDialogue(dialogueType, "FleeDanger");
			this.RefreshDialogue(dialogueType, "Interact");
			this.RefreshDialogue(dialogueType, "InteractB");
			this.RefreshDialogue(dialogueType, "InteractC");
			this.RefreshDialogue(dialogueType, "InteractHB");
			this.RefreshDialogue(dialogueType, "NoiseReact");
			this.RefreshDialogue(dialogueType, "Idle");
		}
	}

	/// <summary>
	/// Appends up to nine localized lines to the named pool and then shuffles the whole pool. An
	/// unknown category name writes into a throwaway local list, so nothing is stored.
	/// </summary>
	public void RefreshDialogue(DialogueType myDialogueClass, string dialogueTypeName) {
		List<string> list = new List<string>();
		string item;
		switch (dialogueTypeName) {
			case "StartBattle":
				list = myDialogueClass.dialogueStartBattle;
				break;
			case "FleeBattle":
				list = myDialogueClass.dialogueFleeBattle;
				break;
			case "FleeDanger":
				list = myDialogueClass.dialogueFleeDanger;
				break;
			case "Interact":
				list = myDialogueClass.dialogueInteract;
				break;
			case "InteractB":
				list = myDialogueClass.dialogueInteractB;
				break;
			case "InteractC":
				list = myDialogueClass.dialogueInteractC;
				break;
			case "InteractHB":
				list = myDialogueClass.dialogueInteractHB;
				break;
			case "NoiseReact":
				list = myDialogueClass.dialogueNoiseReact;
				break;
			case "Idle":
				list = myDialogueClass.dialogueIdle;
				break;
		}

		// Keys run from className_type_1 to className_type_9. For example, Cop and Idle give
		// Cop_Idle_1 through Cop_Idle_9. Lookups that return E_NoDialog are skipped, so a class
		// may end up with fewer lines or none.
		for (int i = 1; i < 10; i++) {
			item = this.gc.nameDB.GetName(string.Concat(new object[] {
				myDialogueClass.className, "_", dialogueTypeName, "_", i
			}), "Dialogue");
			if (item != "E_NoDialog") {
				list.Add(item);
			}
		}

		// Fisher–Yates shuffle: each slot j swaps with a random slot from j to the end.
		// Random.Range with ints excludes the upper bound, so every index stays in range.
		for (int j = 0; j < list.Count; j++) {
			string value = list[j];
			int index = UnityEngine.Random.Range(j, list.Count);
			list[j] = list[index];
			list[index] = value;
		}
	}

	public string SayDialogue(string type) {
		return this.SayDialogue(false, type, false, NetworkInstanceId.Invalid);
	}

	public string SayDialogue(bool playerSayToAll, string type) {
		return this.SayDialogue(playerSayToAll, type, false, NetworkInstanceId.Invalid);
	}

	public string SayDialogue(string type, bool importantText) {
		return this.SayDialogue(false, type, importantText, NetworkInstanceId.Invalid);
	}

	public string SayDialogue(string type, bool importantText, NetworkInstanceId myNetID) {
		return this.SayDialogue(false, type, importantText, myNetID);
	}

	public string SayDialogue(bool playerSayToAll, string type, bool importantText) {
		return this.SayDialogue(playerSayToAll, type, importantText, NetworkInstanceId.Invalid);
	}

	/// <summary>
	/// The full overload, which the shorter ones forward to with defaults. It returns the text
	/// actually spoken, or an empty string when nothing was said.
	/// </summary>
	public string SayDialogue(bool playerSayToAll, string type, bool importantText, NetworkInstanceId myNetID) {
		DialogueType dialogueType = null;
		DialogueType dialogueType2 = null;

		// Finds this agent's class entry by agentName; dialogueType2 stays null if no entry
		// matches.
		for (int i = 0; i < this.gc.sessionDataBig.dialogueTypes.Count; i++) {
			dialogueType = this.gc.sessionDataBig.dialogueTypes[i];
			if (dialogueType.className == this.agentName) {
				dialogueType2 = dialogueType;
				break;
			}
		}

		// An owned agent replaces any Interact-type request with SlaveInteraction. That type has
		// no pool, so it goes through the name-lookup fallback below.
		if (this.slaveOwners.Count > 0 && type.Contains("Interact")) {
			type = "SlaveInteraction";
		}

		if (type.Contains("Teleport") && this.agentName == "WerewolfB") {
			type = "CantInteract";
		}

		// flag marks a pool-backed type, which is never looked up by name. flag2 means the random
		// chance allows speech. flag3 means this speaker may talk at all. text2 is the returned
		// text.
		int num = 0;
		string text = "";
		List<string> list = new List<string>();
		bool flag = false;
		bool flag2 = true;
		bool flag3 = true;
		string text2 = "";
		// NPCs that are Custom, Playerr or frozen stay silent, except for Joke and Laugh lines.
		if ((this.agentName == "Custom" || this.agentName == "Playerr" || this.frozen) && this.isPlayer == 0 &&
		    !type.Contains("Joke") && !type.Contains("Laugh")) {
			flag2 = false;
			flag3 = false;
		} else {
			switch (type) {
				case "StartBattle":
					// Battle start speaks only 20 percent of the time and never in the Tutorial. A
					// failed roll clears flag2 while flag stays set, so nothing is said.
					if (this.gc.percentChance(20) && this.gc.levelType != "Tutorial") {
						list = dialogueType2.dialogueStartBattle;
					} else {
						flag2 = false;
					}

					flag = true;
					break;
				case "FleeBattle": {
					int num2 = 20;
					// At this point list is still the new empty list, so this search always runs.
					// When a Generic entry exists, its flee lines are used at a 10 percent chance
					// instead of 20.
					if (list.Count == 0) {
						int j = 0;
						while (j < this.gc.sessionDataBig.dialogueTypes.Count) {
							dialogueType = this.gc.sessionDataBig.dialogueTypes[j];
							if (dialogueType.className == "Generic") {
								dialogueType2 = dialogueType;
								num2 = 10;
								break;
							} else {
								j++;
							}
						}
					}

					if (this.gc.percentChance(num2) && this.gc.levelType != "Tutorial") {
						list = dialogueType2.dialogueFleeBattle;
					} else {
						flag2 = false;
					}

					flag = true;
					break;
				}
				case "FleeDanger":
					if (this.gc.percentChance(20)) {
						list = dialogueType2.dialogueFleeDanger;
					} else {
						flag2 = false;
					}

					flag = true;
					break;
				case "Interact":
					list = dialogueType2.dialogueInteract;
					flag = true;
					break;
				case "InteractB":
					list = dialogueType2.dialogueInteractB;
					flag = true;
					break;
				case "InteractC":
					list = dialogueType2.dialogueInteractC;
					flag = true;
					break;
				case "InteractHB":
					list = dialogueType2.dialogueInteractHB;
					flag = true;
					break;
				case "NoiseReact":
					if (this.gc.percentChance(20)) {
						list = dialogueType2.dialogueNoiseReact;
					} else {
						flag2 = false;
					}

					flag = true;
					break;
				case "Idle":
					list = dialogueType2.dialogueIdle;
					flag = true;
					break;
			}
		}

		// flag4 records whether some player understands this speaker. It is only cleared for NPCs
		// who cannot speak English, outside the ending. The check runs for player 1 first and then
		// for players 2 to 4 as the mode allows.
		bool flag4 = true;
		if (this.isPlayer == 0 && this.statusEffects.hasTrait("CantSpeakEnglish") && !gc.ending.enabled) {
			flag4 = false;
			if (this.CanUnderstandEachOther(gc.playerAgent, true, false)) {
				flag4 = true;
			}

			if (!flag4) {
				if (gc.coopMode || gc.fourPlayerMode) {
					if (this.CanUnderstandEachOther(gc.playerAgent2, true, false)) {
						flag4 = true;
					}

					if (gc.fourPlayerMode) {
						if (this.CanUnderstandEachOther(gc.playerAgent3, true, false)) {
							flag4 = true;
						} else if (this.CanUnderstandEachOther(gc.playerAgent4, true, false)) {
							flag4 = true;
						}
					}
				}
			}
		}

		// Priority order: mind-control lines first, then the class's non-English line, then a
		// pooled line, and last a name lookup for types without a pool.
		if (this.oma.mindControlled) {
			text = gc.nameDB.GetName(
				gc.Choose<string>("NA_MindControlInteract", "NA_MindControlInteract2"), "Dialogue");
			text2 = text;
			this.Say(text, importantText);
		} else if (!flag4 && flag3 && flag2) {
			text = gc.nameDB.GetName(this.agentName + "_NonEnglish", "Dialogue");
			text2 = text;
			this.Say(text, importantText);
		} else if (list.Count > 0 && flag2 && flag3) {
			// Draws a line and removes it from the shared pool so it does not repeat. An emptied
			// pool is refilled and reshuffled. The draw's exclusive upper bound of Count - 1 means
			// that, with two or more lines, the last line in the pool is not drawn.
			num = UnityEngine.Random.Range(0, list.Count - 1);
			text = list[num];
			list.Remove(text);
			if (list.Count == 0) {
				this.RefreshDialogue(dialogueType2, type);
			}

			text2 = text;
			this.Say(text, importantText);
		} else if (!flag && flag3) {
			// Fallback chain for types without a pool: first agentName_type, then NA_type, and
			// finally the raw key "E_" + type spoken as is.
			text = gc.nameDB.GetName(this.agentName + "_" + type, "Dialogue");
			if (text != "E_NoDialog") {
				text2 = text;
				this.Say(text, importantText);
			} else {
				text = gc.nameDB.GetName("NA_" + type, "Dialogue");
				if (text != "E_NoDialog") {
					text2 = text;
					this.Say(text, importantText);
				} else {
					text2 = "E_" + type;
					this.Say("E_" + type, importantText);
				}
			}
		}

		// The server broadcasts NPC lines outside cinematics, or any line flagged playerSayToAll,
		// and defaults the net ID to the local player's. A client forwards the line to the server
		// only when no net ID was passed in, which is what a network-originated call would supply.
		if (this.gc.multiplayerMode) {
			if (this.gc.serverPlayer) {
				if (this.isPlayer == 0 && !this.gc.cinematic || playerSayToAll) {
					if (myNetID == NetworkInstanceId.Invalid) {
						myNetID = this.gc.playerAgent.objectNetID;
					}

					this.objectMult.CallRpcSayDialogue(type, importantText, myNetID);
				}
			} else if (myNetID == NetworkInstanceId.Invalid && !this.gc.serverPlayer &&
			           (this.isPlayer == 0 && !this.gc.cinematic || playerSayToAll)) {
				gc.playerAgent.objectMult.CallCmdSayDialogue(type, importantText, this.objectNetID);
			}
		}

		return text2;
	}

	/// <summary>
	/// Reports whether any active agent from the same chunk and owner is already talking. Owner 0
	/// only counts for MugMayor. The four warning messages return true when the current text
	/// differs from that warning, while MugMayor returns true when the text matches.
	/// </summary>
	public bool SomeoneSaying(string myMessage) {
		List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
		for (int i = 0; i < activeBrainAgentList.Count; i++) {
			Agent agent = activeBrainAgentList[i];
			if (agent.hasTalkText && agent.startingChunk == this.startingChunk && agent.ownerID == this.ownerID &&
			    (this.ownerID != 0 || myMessage == "MugMayor")) {
				switch (myMessage) {
					case "AnnoyedGetOut":
						if (agent.talkText.myText.text != agent.annoyedGetOut) {
							return true;
						}

						break;
					case "Strike1":
						if (agent.talkText.myText.text != agent.strike1) {
							return true;
						}

						break;
					case "Strike2":
						if (agent.talkText.myText.text != agent.strike2) {
							return true;
						}

						break;
					case "Strike2Owner":
						if (agent.talkText.myText.text != agent.strike2Owner) {
							return true;
						}

						break;
					case "MugMayor":
						if (agent.talkText.myText.text == agent.mugMayor) {
							return true;
						}

						break;
				}
			}
		}

		return false;
	}

	public void Say(string myMessage) {
		this.Say(myMessage, false);
	}

	/// <summary>
	/// Dead agents can still send an empty message, which spawns empty talk text. Only an empty
	/// important message from a server-side NPC is also relayed by RPC.
	/// </summary>
	public void Say(string myMessage, bool importantText) {
		if (!this.dead || myMessage == "") {
			this.gc.spawnerMain.SpawnTalkText(this, myMessage, importantText);
			if (this.gc.multiplayerMode && myMessage == "" &&
			    (this.gc.serverPlayer && this.isPlayer == 0 && importantText)) {
				this.objectMult.CallRpcSay("", importantText);
			}
		}
	}

	/// <summary>
	/// Returns false only when a language barrier exists and none of the exemptions applies.
	/// HomeBase, the ending and empty mechs always return true. Blocked hearing always returns
	/// false. A dead bodyguarded agent whose employer has the Bodyguard trait also returns true,
	/// unless it is set to resurrect.
	/// </summary>
	public bool CanUnderstandEachOther(Agent otherAgent, bool nonEnglishSpeakingCheck, bool okIfQuestGiver) {
		if (this.gc.levelType == "HomeBase" || gc.ending.enabled) {
			return true;
		}

		if (this.oma.bodyGuarded && otherAgent.statusEffects.hasTrait("Bodyguard") && this.employer == otherAgent &&
		    this.dead && !this.resurrect) {
			return true;
		}

		if (this.mechEmpty || otherAgent.mechEmpty) {
			return true;
		}

		if (this.statusEffects.hasStatusEffect("HearingBlocked")) {
			return false;
		}

		bool result = false;
		bool flag = false;
		bool flag2 = false;
		if (this.statusEffects.hasTrait("CantSpeakEnglish")) {
			flag = true;
		} else if (otherAgent.statusEffects.hasTrait("CantSpeakEnglish")) {
			flag2 = true;
		}

		// With nonEnglishSpeakingCheck set, only this agent's own CantSpeakEnglish trait creates a
		// barrier. Otherwise either side's trait counts, and this agent's trait is checked first.
		if (nonEnglishSpeakingCheck && flag) {
			result = true;
		} else if (!nonEnglishSpeakingCheck && (flag || flag2)) {
			result = true;
		}

		// Exemptions include either side speaking all languages or carrying a Translator, and both
		// being the same kind of Gorilla, Alien, Zombie, zombified agent, WerewolfB, or Custom
		// with the same real name. Mind control, a CopBot accosting either side, or both being
		// players also lift the barrier. Quest roles lift it only when okIfQuestGiver is set.
		if (result && !this.statusEffects.hasTrait("CanSpeakAllLanguages") &&
		    !otherAgent.statusEffects.hasTrait("CanSpeakAllLanguages") &&
		    !this.inventory.HasItem("Translator") && !otherAgent.inventory.HasItem("Translator") &&
		    (!(this.agentName == "Gorilla") || !(otherAgent.agentName == "Gorilla")) &&
		    (!(this.agentName == "Alien") || !(otherAgent.agentName == "Alien")) &&
		    (!(this.agentName == "Zombie") || !(otherAgent.agentName == "Zombie")) &&
		    (!this.zombified || !otherAgent.zombified) &&
		    (!(this.agentName == "WerewolfB") || !(otherAgent.agentName == "WerewolfB")) &&
		    (!(this.agentName == "Custom") || !(otherAgent.agentName == "Custom") ||
		     !(this.agentRealName == otherAgent.agentRealName)) && !this.oma.mindControlled &&
		    !otherAgent.oma.mindControlled && this.copBotAccosting != otherAgent.agentID &&
		    otherAgent.copBotAccosting != this.agentID &&
		    (this.isPlayer == 0 || otherAgent.isPlayer == 0) &&
		    !(otherAgent.questGiverQuest != null & okIfQuestGiver) &&
		    !(otherAgent.questEnderQuest != null & okIfQuestGiver) &&
		    !(this.questGiverQuest != null & okIfQuestGiver) &&
		    !(this.questEnderQuest != null & okIfQuestGiver)) {
			return false;
		}

		return true;
	}

	public bool CanHaveMoreFollowers(bool sayCantJoin) {
		return this.CanHaveMoreFollowers(sayCantJoin, false, false);
	}

	public bool CanHaveMoreFollowers(bool sayCantJoin, bool atLeastOne) {
		return this.CanHaveMoreFollowers(sayCantJoin, atLeastOne, false);
	}

	/// <summary>
	/// Base limits are one follower, three with MoreFollowers and five with ZombieArmy, and
	/// swapping raises each by one. NoFollowers blocks joining unless atLeastOne is set, in which
	/// case the base limit applies. Example: ZombieArmy with 5 followers and no swap returns false.
	/// </summary>
	public bool CanHaveMoreFollowers(bool sayCantJoin, bool atLeastOne, bool swappingFollowers) {
		bool result = false;
		int num = this.FindNumFollowing(this);
		if (swappingFollowers) {
			if (this.statusEffects.hasTrait("MoreFollowers") && num < 4) {
				result = true;
			} else if (this.statusEffects.hasTrait("ZombieArmy") && num < 6) {
				result = true;
			} else if (this.statusEffects.hasTrait("NoFollowers") && !atLeastOne) {
				result = false;
			} else if (num < 2) {
				result = true;
			}
		} else if (this.statusEffects.hasTrait("MoreFollowers") && num < 3) {
			result = true;
		} else if (this.statusEffects.hasTrait("ZombieArmy") && num < 5) {
			result = true;
		} else if (this.statusEffects.hasTrait("NoFollowers") && !atLeastOne) {
			result = false;
		} else if (num < 1) {
			result = true;
		}

		// On refusal this agent says the TooManyFollowers line, which has no pool and goes through
		// the name-lookup fallback.
		if (sayCantJoin && !result) {
			this.SayDialogue("TooManyFollowers");
		}

		return result;
	}

	/// <summary>
	/// Coroutine that shows the indicator only for a local player who has not finished the level,
	/// then hides it after displayTime seconds.
	/// </summary>
	public IEnumerator DisplayPlayerIndicator(float displayTime) {
		if (!this.finishedLevel && this.isPlayer > 0 && this.localPlayer) {
			this.playerIndicator.GetComponent<CanvasGroup>().alpha = 1f;
			this.playerIndicator.animator.enabled = true;
			this.playerIndicator.lerpAmount = this.playerIndicator.standardLerp;
			// In online multiplayer the label changes only to the revive prompt, so a healthy
			// player keeps whatever text was already set. In coop, each player's revive label
			// names the other player.
			if (this.gc.multiplayerMode) {
				if (this.ghost || this.KnockedOut()) {
					this.playerIndicator.myText.text = this.gc.nameDB.GetName("PlayerMultRevive", "Interface");
				}
			} else if (this.gc.coopMode) {
				if (this.isPlayer == 1) {
					if (this.ghost || this.KnockedOut()) {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player2Revive", "Interface");
					} else {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player1", "Interface");
					}
				} else if (this.ghost || this.KnockedOut()) {
					this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player1Revive", "Interface");
				} else {
					this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player2", "Interface");
				}
			} else if (this.gc.fourPlayerMode) {
				if (this.ghost || this.KnockedOut()) {
					this.playerIndicator.myText.text = this.gc.nameDB.GetName("PlayerMultRevive", "Interface");
				} else {
					if (this.isPlayer == 1) {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player1", "Interface");
					}

					if (this.isPlayer == 2) {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player2", "Interface");
					}

					if (this.isPlayer == 3) {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player3", "Interface");
					}

					if (this.isPlayer == 4) {
						this.playerIndicator.myText.text = this.gc.nameDB.GetName("Player4", "Interface");
					}
				}
			}

			yield return new WaitForSeconds(displayTime);
			// In coop and four-player modes, a player who is teleporting keeps the indicator
			// showing after the wait.
			if ((!this.gc.coopMode && !this.gc.fourPlayerMode) || !this.teleporting) {
				this.playerIndicator.GetComponent<CanvasGroup>().alpha = 0f;
				this.playerIndicator.animator.enabled = false;
			}
		}

		yield break;
	}
}
