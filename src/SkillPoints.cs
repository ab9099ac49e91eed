/*
 * Awards and removes experience points for player agents. AddPoints drops awards for non-players,
 * after game over and during level transitions. In multiplayer it either forwards the award over
 * an RPC or drops it, then starts the AddPointsLate coroutine. That coroutine waits, turns the
 * points type string into a base value and scales it by traits and by the endless level number. It
 * adds the result to gc.sessionData.skillPoints, indexed by agent.isPlayer, and compares the total
 * with findLevelThreshold to raise gc.sessionData.skillLevel. A level-up plays effects, may grant
 * nuggets and a stat bump, restores health and sets justGainedLevel for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class SkillPoints : MonoBehaviour {
	
	private GameController gc;
	private Agent agent;
	
	/// <summary>
	/// Counts level-ups made through this component; RevertAllVars resets it to 0.
	/// </summary>
	public int levelsGained;
	/// <summary>
	/// True for about 0.1 seconds after each level-up, cleared by CancelJustGainedLevel.
	/// </summary>
	public bool justGainedLevel;
	
	void Awake () {
		gc = GameController.gameController;
		agent = GetComponent<Agent> ();
	}
	
	public void RevertAllVars () {
		levelsGained = 0;
		justGainedLevel = false;
	}

	/// <summary>
	/// Single-argument form passes extraNum 1, so count-scaled types such as FreedSlave or Joke
	/// award one unit.
	/// </summary>
	public void AddPoints (string pointsType) {
		AddPoints(pointsType, 1);
	}

	public void AddPoints (string pointsType, int extraNum) {
		// isPlayer above 0 marks a player agent; the same value indexes the per-player arrays in
		// gc.sessionData further on.
		if (agent.isPlayer > 0 && !gc.mainGUI.questNotification.gameIsOver && !gc.levelTransitioning) {
			if (gc.multiplayerMode) {
				// The server hands awards for agents it does not control to an RPC instead of
				// applying them here. A client ignores awards for agents it does not control, and
				// ignores all awards during the initial character select.
				if (gc.serverPlayer && !agent.localPlayer) {
					agent.objectMult.CallRpcAddSkillPoints(pointsType, extraNum);
					return;
				}
				if (!gc.serverPlayer && !agent.localPlayer) {
					return;
				}
				if (!gc.serverPlayer && gc.mainGUI.doingInitialCharacterSelect) {
					return;
				}
			}
			StartCoroutine(AddPointsLate(pointsType, extraNum));
		}
	}

	/// <summary>
	/// Destruction and fire-extinguish awards wait one frame and every other type waits 0.3
	/// seconds. In single player a paused game (timeScale 0) also delays the award until it is
	/// unpaused, plus 0.2 seconds.
	/// </summary>
	public IEnumerator AddPointsLate (string pointsType, int extraNum) {
		if (pointsType == "DestructionPoints" || pointsType == "DestructionPoints2" || pointsType == "FireExtinguishPoints") {
			yield return null;
		}
		else {
			yield return new WaitForSeconds(0.3f);
		}
		if (Time.timeScale == 0 && !gc.multiplayerMode) {
			while (Time.timeScale == 0) {
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
		}
		int pointsWorth = 0;
		bool specialSound = false;
		// Types with no case here leave pointsWorth at 0, which skips everything after the switch,
		// so no award and no display happen.
		switch (pointsType) {
		case "KillPoints":
			pointsWorth = 50;
			break;
		case "KillPointsInnocent":
			// Innocent variants punish agents with the TheLaw trait unless superSpecialAbility is
			// active. LessArrestXPLoss halves the penalty (-20 instead of -40) and NoArrestXPLoss
			// removes it; all other agents get +10. LessArrestXPLoss is tested first, so it wins
			// when both traits are present.
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = -20;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility) {
				pointsWorth = -40;
			}
			else {
				pointsWorth = 10;
			}
			break;
		case "KnockOutPoints":
			pointsWorth = 75;
			break;
		case "KnockOutPointsInnocent":
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = -20;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility) {
				pointsWorth = -40;
			}
			else {
				pointsWorth = 10;
			}
			break;
		case "KillPointsRival":
			pointsWorth = 150;
			break;
		case "KnockOutPointsRival":
			pointsWorth = 150;
			break;
		case "ArrestedPoints":
			pointsWorth = 100;
			break;
		case "ArrestedPointsInnocent":
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = -40;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility) {
				pointsWorth = -80;
			}
			else {
				pointsWorth = 10;
			}
			break;
		case "IndirectlyKill":
			pointsWorth = 30;
			break;
		case "IndirectlyKillInnocent":
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = -15;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility) {
				pointsWorth = -30;
			}
			else {
				pointsWorth = 10;
			}
			break;
		case "IndirectlyKillRival":
			pointsWorth = 90;
			break;
		case "FindTreasure":
			pointsWorth = 100;
			gc.stats.AddToStat(agent, "TreasuresFound", 1);
			break;
		case "FreedSlave":
			// Scales with the number freed, so extraNum 3 gives 150. Counts above 1 switch the
			// type to the plural key, which is then used as the display key.
			pointsWorth = 50 * extraNum;
			if (extraNum > 1) {
				pointsType = "FreedSlaves";
			}
			break;
		case "FreedPrisoner":
			pointsWorth = 20 * extraNum;
			if (extraNum > 1) {
				pointsType = "FreedPrisoners";
			}
			break;
		case "Enslaved":
			pointsWorth = 30;
			break;
		case "Joke":
			pointsWorth = 30 * extraNum;
			break;
		case "StealPoints":
			// Only extraNum 1 to 3 give points; any other value leaves 0 and the award is dropped.
			if (extraNum == 1) {
				pointsWorth = 10;
			}
			else if (extraNum == 2) {
				pointsWorth = 20;
			}
			else if (extraNum == 3) {
				pointsWorth = 30;
			}
			break;
		case "StealPointsNegative":
			// Same penalty pattern as the innocent cases, but the NoStealPenalty trait skips every
			// penalty branch and falls through to the positive values.
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				if (extraNum == 1) {
					pointsWorth = -5;
				}
				else if (extraNum == 2) {
					pointsWorth = -10;
				}
				else if (extraNum == 3) {
					pointsWorth = -15;
				}
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				if (extraNum == 1) {
					pointsWorth = -10;
				}
				else if (extraNum == 2) {
					pointsWorth = -20;
				}
				else if (extraNum == 3) {
					pointsWorth = -30;
				}
			}
			else {
				if (extraNum == 1) {
					pointsWorth = 10;
				}
				else if (extraNum == 2) {
					pointsWorth = 20;
				}
				else if (extraNum == 3) {
					pointsWorth = 30;
				}
			}
			break;
		case "PickpocketPoints":
			if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("LessArrestXPLoss") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				pointsWorth = -10;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && agent.statusEffects.hasTrait("NoArrestXPLoss") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				pointsWorth = 0;
			}
			else if (agent.statusEffects.hasTrait("TheLaw") && !agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("NoStealPenalty")) {
				pointsWorth = -15;
			}
			else {
				pointsWorth = 15;
			}
			break;
		case "LockpickPoints":
			pointsWorth = 20;
			break;
		case "UnlockSafePoints":
			pointsWorth = 20;
			break;
		case "DisarmDetonatorPoints":
			pointsWorth = 20;
			break;
		case "HackPoints":
			pointsWorth = 20;
			break;
		case "RemoveWindowPoints":
			pointsWorth = 20;
			break;
		case "PoisonAirPoints":
			pointsWorth = 20;
			break;
		case "TamperGeneratorPoints":
			pointsWorth = 20;
			break;
		case "TamperPoliceBoxPoints":
			pointsWorth = 20;
			break;
		case "TamperLaserEmitterPoints":
			pointsWorth = 20;
			break;
		case "TamperSatelliteDishPoints":
			pointsWorth = 20;
			break;
		case "RemoveSlaveHelmetPoints":
			pointsWorth = 20;
			break;
		// specialSound marks these small, frequent awards so they count toward points but never
		// trigger the skill bar or status text display.
		case "DestructionPoints":
			pointsWorth = 1;
			specialSound = true;
			break;
		case "DestructionPoints2":
			pointsWorth = 2;
			specialSound = true;
			break;
		case "FireExtinguishPoints":
			pointsWorth = 5;
			specialSound = true;
			break;
		case "ShakedownPoints":
			pointsWorth = 100;
			break;
		case "ShakedownFailPoints":
			pointsWorth = -100;
			break;
		case "WonElectionPoints":
			pointsWorth = 1000;
			break;
		case "NotAlertedBonus":
			pointsWorth = 100;
			break;
		case "NoKillBonus":
			pointsWorth = 100;
			break;
		case "CompleteMission":
			// Every extraNum from 1 to 5 gives 300; any other value leaves 0 and no award.
			if (extraNum == 1) {
				pointsWorth = 300;
			}
			else if (extraNum == 2) {
				pointsWorth = 300;
			}
			else if (extraNum == 3) {
				pointsWorth = 300;
			}
			else if (extraNum == 4) {
				pointsWorth = 300;
			}
			else if (extraNum == 5) {
				pointsWorth = 300;
			}
			break;
		case "CompleteMissionReduced":
			if (extraNum == 1) {
				pointsWorth = 150;
			}
			else if (extraNum == 2) {
				pointsWorth = 150;
			}
			else if (extraNum == 3) {
				pointsWorth = 150;
			}
			else if (extraNum == 4) {
				pointsWorth = 150;
			}
			else if (extraNum == 5) {
				pointsWorth = 150;
			}
			break;
		case "CompleteMissionFindBombs":
			pointsWorth = 700;
			break;
		case "TwoPlayerWinner1":
			pointsWorth = 200;
			break;
		case "TwoPlayerWinner2":
			pointsWorth = 200;
			break;
		case "Destruction":
			pointsWorth = 200;
			break;
		case "NoDestruction":
			pointsWorth = 200;
			break;
		case "StoleLots":
			pointsWorth = 200;
			break;
		case "OnlyFists":
			pointsWorth = 200;
			break;
		case "NoGuns":
			pointsWorth = 200;
			break;
		case "NoAngerLevel":
			pointsWorth = 100;
			break;
		case "NoKillLevel":
			pointsWorth = 100;
			break;
		case "Massacre":
			pointsWorth = 100;
			break;
		case "ManySleeping":
			pointsWorth = 100;
			break;
		case "TimeBonus":
			pointsWorth = 100;
			break;
		case "NoDamageTaken":
			pointsWorth = 100;
			break;
		case "ElectabilityBonus":
			pointsWorth = 100;
			break;
		case "KilledRobot":
			pointsWorth = 1000;
			break;
		case "BigQuestBonusFloor":
			pointsWorth = 300;
			break;
		case "BigQuestBonusSlums":
			pointsWorth = 500;
			break;
		case "BigQuestBonusIndustrial":
			pointsWorth = 500;
			break;
		case "BigQuestBonusPark":
			pointsWorth = 500;
			break;
		case "BigQuestBonusDowntown":
			pointsWorth = 500;
			break;
		case "BigQuestBonusUptown":
			pointsWorth = 500;
			break;
		case "BigQuestBonusGame":
			pointsWorth = 1000;
			break;
		}
		if (pointsWorth != 0) {
			if (pointsWorth > 0) {
				// Trait multipliers apply only to gains and stack, truncating after each step: 50
				// becomes 65 with MoreSkillPoints, then 97 with MoreSkillPoints2 as well.
				if (agent.statusEffects.hasTrait("MoreSkillPoints")) {
					pointsWorth = (int)(pointsWorth * 1.3f);
				}
				if (agent.statusEffects.hasTrait("MoreSkillPoints2")) {
					pointsWorth = (int)(pointsWorth * 1.5f);
				}
			}
			// Level scaling multiplies by 1 + (clampNum - 1) * 0.075, with the endless level
			// clamped to 1..16, so the cap is 2.125 at level 16. QuickGame uses a 0.1125 step
			// clamped to 11, which reaches the same 2.125. For example, 50 points at level 9
			// becomes about 80 before truncation to int.
			float addPoints = 0.075f;
			int clampNum = Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 16);
			if (gc.sessionDataBig.challenges.Contains("QuickGame")) {
				addPoints *= 1.5f;
				clampNum = Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 11);
			}
			pointsWorth = (int)(pointsWorth * (1 + ((clampNum - 1) * addPoints)));
			gc.sessionData.skillPoints[agent.isPlayer] += pointsWorth;
			Color32 yellowColor;
			// A loss is shown in red, and the total is floored at the threshold of the level below
			// the current one. This keeps a loss from taking the player under the points at which
			// the current level was reached; at level 1 the floor is findLevelThreshold(0), which
			// is 0.
			if (pointsWorth < 0) {
				yellowColor = new Color32(255, 0, 0, 255);
				if (gc.sessionData.skillPoints[agent.isPlayer] < findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer] - 1)) {
					gc.sessionData.skillPoints[agent.isPlayer] = findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer] - 1);
				}
			}
			else {
				yellowColor = new Color32(255, 216, 0, 255);
			}
			// A single if, so one award raises at most one level even when it crosses several
			// thresholds; the next award that passes this check raises the next.
			if (gc.sessionData.skillPoints[agent.isPlayer] >= findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer])) {
				gc.audioHandler.Play(agent, "LevelUp");
				if (agent.isPlayer == 1) {
					gc.alienFX.GainLevel();
				}
				gc.sessionData.skillLevel[agent.isPlayer]++;
				levelsGained++;
				gc.sessionData.levelsGained[agent.isPlayer]++;
				justGainedLevel = true;
				StartCoroutine(CancelJustGainedLevel());
				// When unlocks are allowed a level-up grants nuggets: 2 with MoreSkillPoints2,
				// otherwise 3.
				if (gc.unlocks.CanDoUnlocks()) {
					if (agent.statusEffects.hasTrait("MoreSkillPoints2")) {
						gc.unlocks.AddNuggets(2);
						gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlower", "Nuggets", "Item", "Add2Nuggets", "");
					}
					else {
						gc.unlocks.AddNuggets(3);
						gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlower", "Nuggets", "Item", "Add3Nuggets", "");
					}
				}
				agent.objectMult.SendChatAnnouncement("LevelUp", gc.sessionData.skillLevel[agent.isPlayer].ToString(), "");
				if (agent.localPlayer) {
					// Resets the skill bar fill to zero width on the x axis for the local player,
					// since the new level starts empty.
					agent.skillBar.dTr.localScale = new Vector3(0, agent.skillBar.dTr.localScale.y, agent.skillBar.dTr.localScale.z);
				}
				if (!agent.finishedLevel) {
					gc.spawnerMain.SpawnStatusText(agent, "LevelUp", "LevelUp", "Interface");
				}
				// On every even new level this trait raises one random stat that is not yet at 3.
				// A possessing or transforming agent routes the bump to the matching backup agent,
				// chosen by isPlayer in single player and by playerColor in multiplayer.
				if (agent.statusEffects.hasTrait("IncreaseStatEvery2Levels")) {
					Agent agentHere = agent;
					if (agent.possessing || agent.transforming) {
						if (!gc.multiplayerMode) {
							if (agent.isPlayer == 1) {
								agentHere = gc.backupAgent1;
							}
							if (agent.isPlayer == 2) {
								agentHere = gc.backupAgent2;
							}
							if (agent.isPlayer == 3) {
								agentHere = gc.backupAgent3;
							}
							if (agent.isPlayer == 4) {
								agentHere = gc.backupAgent4;
							}
						}
						else {
							if (agent.playerColor == 1) {
								agentHere = gc.backupAgent1;
							}
							if (agent.playerColor == 2) {
								agentHere = gc.backupAgent2;
							}
							if (agent.playerColor == 3) {
								agentHere = gc.backupAgent3;
							}
							if (agent.playerColor == 4) {
								agentHere = gc.backupAgent4;
							}
						}
					}
					if (gc.sessionData.skillLevel[agent.isPlayer] % 2 == 0) {
						// This guard ensures at least one stat is below 3; without it the reroll
						// loop below could never end. If all four are at 3, no stat changes.
						if (agentHere.strengthStatMod != 3 || agentHere.enduranceStatMod != 3 || agentHere.accuracyStatMod != 3 || agentHere.speedStatMod != 3) {
							string statChoice;
							bool properStat = false;
							do {
								statChoice = gc.Choose ("Strength", "Endurance", "Accuracy", "Speed");
								properStat = true;
								if (statChoice == "Strength" && agentHere.strengthStatMod == 3) {
									properStat = false;
								}
								else if (statChoice == "Endurance" && agentHere.enduranceStatMod == 3) {
									properStat = false;
								}
								else if (statChoice == "Accuracy" && agentHere.accuracyStatMod == 3) {
									properStat = false;
								}
								else if (statChoice == "Speed" && agentHere.speedStatMod == 3) {
									properStat = false;
								}
							}
							while (!properStat);
							switch (statChoice) {
							case "Strength":
								agentHere.SetStrength(agentHere.strengthStatMod + 1, true);
								gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Strength", "BuffSpecial", "");
								break;
							case "Endurance":
								agentHere.SetEndurance(agentHere.enduranceStatMod + 1, true);
								gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Endurance", "BuffSpecial", "");
								break;
							case "Accuracy":
								agentHere.SetAccuracy(agentHere.accuracyStatMod + 1, true);
								gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Accuracy", "BuffSpecial", "");
								break;
							case "Speed":
								agentHere.SetSpeed(agentHere.speedStatMod + 1, true);
								gc.spawnerMain.SpawnStatusText(agent, "BuffSpecial", "Speed", "BuffSpecial", "");
								break;
							}
						}
					}
				}
				// Level-up restores full health to a living agent. A possessing agent heals its
				// backup agent instead and shows a status text. A dead agent, or any agent once
				// the demo is over, only gets fullHealthAfterResurrect set.
				if (agent.health > 0 && !gc.menuGUI.demoOver) {
					if (agent.possessing) {
						if (!gc.multiplayerMode) {
							if (agent.isPlayer == 1) {
								gc.backupAgent1.health = gc.backupAgent1.healthMax;
							}
							if (agent.isPlayer == 2) {
								gc.backupAgent2.health = gc.backupAgent2.healthMax;
							}
							if (agent.isPlayer == 3) {
								gc.backupAgent3.health = gc.backupAgent3.healthMax;
							}
							if (agent.isPlayer == 4) {
								gc.backupAgent4.health = gc.backupAgent4.healthMax;
							}
						}
						else {
							if (agent.playerColor == 1) {
								gc.backupAgent1.health = gc.backupAgent1.healthMax;
							}
							if (agent.playerColor == 2) {
								gc.backupAgent2.health = gc.backupAgent2.healthMax;
							}
							if (agent.playerColor == 3) {
								gc.backupAgent3.health = gc.backupAgent3.healthMax;
							}
							if (agent.playerColor == 4) {
								gc.backupAgent4.health = gc.backupAgent4.healthMax;
							}
						}
						gc.spawnerMain.SpawnStatusText(agent, "HealthUpSlower", "FullHealth", "StatusEffect");
					}
					else {
						agent.statusEffects.ChangeHealth(agent.healthMax);
					}
				}
				else {
					agent.fullHealthAfterResurrect = true;
				}
				if (agent.localPlayer && !specialSound) {
					// Four-player mode shows the award as status text; otherwise the skill bar
					// animates, with StartChange(true) marking a level-up.
					if (gc.fourPlayerMode) {
						SpawnSkillPointsStatusText(pointsType, pointsWorth);
					}
					else {
						agent.skillBar.StartChange(true);
						agent.skillBar.StartAnim(pointsWorth, pointsType, yellowColor);
					}
				}
				if (agent.completingBigQuestLevel) {
					gc.quests.SpawnBigQuestCompletedText2(agent, true);
				}
				else if (agent.failingBigQuestLevel) {
					gc.quests.SpawnBigQuestFailedText2(agent, true);
				}
			}
			else if (agent.localPlayer && !specialSound) {
				if (gc.fourPlayerMode) {
					SpawnSkillPointsStatusText(pointsType, pointsWorth);
					if (agent.completingBigQuestLevel) {
						gc.quests.SpawnBigQuestCompletedText2(agent, false);
					}
					else if (agent.failingBigQuestLevel) {
						gc.quests.SpawnBigQuestFailedText2(agent, false);
					}
				}
				else {
					agent.skillBar.StartChange(false);
					agent.skillBar.StartAnim(pointsWorth, pointsType, yellowColor);
				}
			}
			// Refreshes the skill text after any nonzero award for the local player, including the
			// specialSound ones that skip the animation.
			if (agent.localPlayer) {
				agent.skillBar.UpdateSkillText();
			}
		}
	}

	/// <summary>
	/// Waits 0.1 seconds before clearing, so code that reads justGainedLevel sees it as true during
	/// that window.
	/// </summary>
	IEnumerator CancelJustGainedLevel () {
		yield return new WaitForSeconds (0.1f);
		justGainedLevel = false;
	}

	/// <summary>
	/// Looks up the display name for the points type and spawns an up or a down status text; zero
	/// counts as up. The name plus signed points string is logged only for non-negative amounts.
	/// </summary>
	public void SpawnSkillPointsStatusText (string pointsType, int myPoints) {
		string myString = gc.nameDB.GetName(pointsType, "Interface");
		if (myPoints >= 0) {
			myString += " +" + myPoints;
			gc.spawnerMain.SpawnStatusText(agent, "SkillPointsUp", pointsType, "SkillPointsUp", myPoints.ToString());
			Debug.Log(myString);
		}
		else {
			myString += " " + myPoints;
			gc.spawnerMain.SpawnStatusText(agent, "SkillPointsDown", pointsType, "SkillPointsDown", myPoints.ToString());
		}
	}

	/// <summary>
	/// Thresholds grow as triangular numbers: with the base of 1000, level 1 needs 1000 points,
	/// level 2 needs 3000 and level 3 needs 6000. QuickGame lowers the base to 800.
	/// </summary>
	public int findLevelThreshold (int skillLevel) {
		int baseThreshold = 1000;
		if (gc.sessionDataBig.challenges.Contains("QuickGame")) {
			baseThreshold = 800;
		}
		return baseThreshold * (skillLevel*(skillLevel + 1) / 2);
	}

	/// <summary>
	/// Sets treasureVal to 1 on every item in gc.itemList and every chest inventory item whose
	/// treasureVal equals the argument; matching items in other places are untouched.
	/// </summary>
	public void RemoveTreasureVal (int treasureVal) {
		for (int i = 0; i < gc.itemList.Count; i++) {
			if (gc.itemList[i].invItem.treasureVal == treasureVal) {
				gc.itemList[i].invItem.treasureVal = 1;
			}
		}
		for (int i = 0; i < gc.chestList.Count; i++) {
			for (int j = 0; j < gc.chestList[i].objectInvDatabase.InvItemList.Count; j++) {
				if (gc.chestList[i].objectInvDatabase.InvItemList[j].treasureVal == treasureVal) {
					gc.chestList[i].objectInvDatabase.InvItemList[j].treasureVal = 1;
				}
			}
		}
	}

}
