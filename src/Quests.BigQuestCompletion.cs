/*
 * These checks decide whether a player agent's big quest counts as done at three scopes: the
 * current floor, the current theme of floors, and the whole run. Floor checks read the per-floor
 * counters on myPlayer.oma. Theme and run checks add running per-player totals and status strings
 * from gc.sessionData, indexed by isPlayer - 1. Many quest types reuse the floor rule for theme
 * and run, gated by standardThemeCheck or StandardRunCheck, which pass only on specific level
 * numbers. The "QuickGame" challenge shortens that schedule and lowers the counted thresholds.
 * CheckIfBigQuestFinishedElevator folds these into one yes/no, with shortcuts for some quest
 * types.
 */
using UnityEngine;
using System;

public partial class Quests : MonoBehaviour {
    /// <summary>
    /// Tries four routes in order and returns true on the first that passes. Doctor, Businessman,
    /// Firefighter and Bouncer return true here without looking at any counter. For those quests
    /// the floor rule in CheckIfBigQuestCompleteFloor is a "stay under" limit rather than a target
    /// to reach.
    /// </summary>
    public bool CheckIfBigQuestFinishedElevator(Agent myPlayer){
		if (myPlayer.bigQuest == "Doctor" || myPlayer.bigQuest == "Businessman" || myPlayer.bigQuest == "Firefighter" || myPlayer.bigQuest == "Bouncer") {
			return true;
		}
		// A zero total means this floor set no objects for these quest types, so they count as
		// finished. Cannibal is listed both here and in the next group, so it can pass by either
		// route.
		if (myPlayer.oma.bigQuestObjectCountTotal == 0) {
			if (myPlayer.bigQuest == "Gangbanger" || myPlayer.bigQuest == "GangbangerB" || myPlayer.bigQuest == "Hacker" || myPlayer.bigQuest == "Gorilla" || myPlayer.bigQuest == "Thief" || myPlayer.bigQuest == "Athlete" || myPlayer.bigQuest == "Soldier" || myPlayer.bigQuest == "Vampire" || myPlayer.bigQuest == "Cannibal" || myPlayer.bigQuest == "Assassin" || myPlayer.bigQuest == "Comedian" || myPlayer.bigQuest == "Zombie" || myPlayer.bigQuest == "RobotPlayer" || myPlayer.bigQuest == "Guard" || myPlayer.bigQuest == "MechPilot") {
				return true;
			}
		}
		// For these six quest types, a bigQuestTarget1 value of "x" alone is enough to finish,
		// whatever the counters hold.
		if (myPlayer.bigQuest == "Wrestler" || myPlayer.bigQuest == "ShapeShifter" || myPlayer.bigQuest == "Cannibal" || myPlayer.bigQuest == "Slavemaster" || myPlayer.bigQuest == "Shopkeeper" || myPlayer.bigQuest == "Scientist") {
			if (myPlayer.oma.bigQuestTarget1 == "x") {
				return true;
			}
		}
		// CanHaveBigQuest gates the final route. Quests for which BigQuestBasedOnTotal is false
		// also need a nonzero total before the floor rule is consulted. Without that, count 0 and
		// total 0 would pass the floor rule's 0 >= 0 comparison.
		if (CanHaveBigQuest(myPlayer)) {
			if (BigQuestBasedOnTotal(myPlayer) ) {
				if (CheckIfBigQuestCompleteFloor(myPlayer)) {
					return true;
				}
			} else {
				if (myPlayer.oma.bigQuestObjectCountTotal != 0) {
					if (CheckIfBigQuestCompleteFloor(myPlayer)) {
						return true;
					}
				}
			}
		}
		// Reached when no route passed, including for quest names none of the checks list.
		return false;
	}

    /// <summary>
    /// Switches on the quest name and applies one of three rule shapes. The first is reaching the
    /// floor's own total: count &gt;= bigQuestObjectCountTotal. The second is reaching a fixed
    /// number: Cop 10, Hacker 1, Hobo 50, Courier 4, and Mafia 2 or 3. The third is staying under a
    /// limit: Doctor below 2, Bouncer below 1, Businessman below 2, Firefighter below 3. A name not
    /// matched by any case falls out of the switch and returns false.
    /// </summary>
    public bool CheckIfBigQuestCompleteFloor(Agent myPlayer) {
		bool quickGameBool = gc.challenges.Contains("QuickGame");
		switch (myPlayer.bigQuest){
			case "Gangbanger":
				// The comparison alone passes when the total is 0, since 0 >= 0. Callers that must
				// not treat an empty floor as done check the total before calling.
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "GangbangerB":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
            case "MechPilot":
                if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal)
                {
                    return true;
                }
                break;
            case "Guard":
				// && binds tighter than ||, so this reads (count >= total && total != 0) || total
				// == 0. That is equivalent to count >= total, because a zero total also satisfies
				// the comparison.
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestObjectCountTotal == 0) {
					return true;
				}
				break;
			case "Zombie":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Cop":
				// A fixed target of 10 per floor that ignores bigQuestObjectCountTotal. For
				// example, a count of 9 fails and 10 passes.
				if (myPlayer.oma.bigQuestObjectCount >= 10) {
					return true;
				}
				break;
			case "Doctor":
				// An upper limit rather than a target: with 0 or 1 counted the floor passes, and a
				// second one makes it fail.
				if (myPlayer.oma.bigQuestObjectCount < 2) {
					return true;
				}
				break;
			case "Bouncer":
				// Without the Bodyguard trait the quest never passes, even with a count of 0. The
				// limit below is only reached when the trait is present.
				if (!myPlayer.statusEffects.hasTrait("Bodyguard")) {
					return false;
				}
				if (myPlayer.oma.bigQuestObjectCount < 1) {
					return true;
				}
				break;
			case "Businessman":
				// An agent named "Custom" must carry the Addict trait for this quest to pass at
				// all. Other agent names skip this gate.
				if (myPlayer.agentName == "Custom" && !myPlayer.statusEffects.hasTrait("Addict")) {
					return false;
				}
				if (myPlayer.oma.bigQuestObjectCount < 2) {
					return true;
				}
				break;
			case "Firefighter":
				// The floor passes with up to 2 counted; the third fails it.
				if (myPlayer.oma.bigQuestObjectCount < 3) {
					return true;
				}
				break;
			case "ShapeShifter":
				// Unlike Guard, a zero total does not pass here on its own. For example, count 0,
				// total 0 and target "y" returns false, while the same counters with target "x"
				// return true. The same rule is repeated for Wrestler, Slavemaster, Cannibal,
				// Shopkeeper and Scientist.
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
			case "Hacker":
				// Any single counted object completes the floor, regardless of the total.
				if (myPlayer.oma.bigQuestObjectCount >= 1) {
					return true;
				}
				break;
			case "Werewolf":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Demolitionist":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Bartender":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Alien":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Gorilla":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Thief":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Wrestler":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
			case "Athlete":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Comedian":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Slavemaster":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
			case "Soldier":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "RobotPlayer":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Vampire":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Hobo":
				// The highest fixed floor target: 49 fails and 50 passes.
				if (myPlayer.oma.bigQuestObjectCount >= 50) {
					return true;
				}
				break;
			case "Mafia":
				// A levelTheme of 2 lowers the floor target from 3 to 2. The theme-scope rule uses
				// the same split.
				if (gc.levelTheme == 2) {
					if (myPlayer.oma.bigQuestObjectCount >= 2) {
						return true;
					}
				} else {
					if (myPlayer.oma.bigQuestObjectCount >= 3) {
						return true;
					}
				}
				break;
			case "Courier":
				// A fixed target of 4, independent of the floor's total.
				if (myPlayer.oma.bigQuestObjectCount >= 4) {
					return true;
				}
				break;
			case "Cannibal":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
			case "Shopkeeper":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
			case "Assassin":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal) {
					return true;
				}
				break;
			case "Scientist":
				if (myPlayer.oma.bigQuestObjectCount >= myPlayer.oma.bigQuestObjectCountTotal && myPlayer.oma.bigQuestObjectCountTotal != 0 || myPlayer.oma.bigQuestTarget1 == "x") {
					return true;
				}
				break;
		}
		// Reached after a failed case or for a quest name with no case.
		return false;
	}

	/// <summary>
	/// Passes only on a theme's last level and only while the theme status still allows success.
	/// Without QuickGame that means levels 3, 6, 9, 12 and 15; with QuickGame it means 2, 4, 6, 8
	/// and 10. Level 6 therefore qualifies in both modes. isPlayer must be at least 1, because it
	/// is used as a one-based index into the session arrays.
	/// </summary>
	public bool standardThemeCheck(Agent myPlayer){
		bool quickGameBool = gc.challenges.Contains("QuickGame");
		if ((!quickGameBool && (gc.sessionDataBig.curLevel == 3 || gc.sessionDataBig.curLevel == 6 || gc.sessionDataBig.curLevel == 9 || gc.sessionDataBig.curLevel == 12 || gc.sessionDataBig.curLevel == 15)) || (quickGameBool && (gc.sessionDataBig.curLevel == 2 || gc.sessionDataBig.curLevel == 4 || gc.sessionDataBig.curLevel == 6 || gc.sessionDataBig.curLevel == 8 || gc.sessionDataBig.curLevel == 10))) {
			// Either of these two statuses blocks success even on a checkpoint level.
			if (gc.sessionData.bigQuestStatusTheme [myPlayer.isPlayer - 1] == "QuestFailed" || gc.sessionData.bigQuestStatusTheme [myPlayer.isPlayer - 1] == "QuestWaitForNextArea") {
				return false;
			}
			return true;
		}
		return false;
	}

    /// <summary>
    /// Quests that reuse the floor rule pass only when standardThemeCheck allows the current level
    /// and the floor rule also passes. Counted quests add this floor's count to bigQuestCountTheme
    /// and compare the sum to a theme threshold on any level. For Cop, Doctor, Firefighter, Hobo,
    /// Mafia and Courier, that threshold is three times the floor value normally and twice it in
    /// QuickGame; Bouncer and Businessman use their own values.
    /// </summary>
    public bool CheckIfBigQuestCompleteTheme(Agent myPlayer, bool ignoreFloor)
    {
        bool quickGameBool = gc.challenges.Contains("QuickGame");
        switch (myPlayer.bigQuest)
        {
            case "Gangbanger":
				// For total-based quests theme completion only means "floor complete on a
				// theme-end level". Nothing is summed across floors here.
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "GangbangerB":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "MechPilot":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Guard":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Zombie":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Cop":
                if (quickGameBool)
                {
					// The sum covers earlier floors of the theme plus this floor. For example, in
					// QuickGame a theme count of 15 plus 5 on this floor gives 20, which passes.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 20)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 30)
                    {
                        return true;
                    }
                }
                break;
            case "Doctor":
                if (quickGameBool)
                {
					// The "stay under" quests also require the theme status not to be
					// QuestWaitForNextArea. For example, without QuickGame, 3 from earlier floors
					// plus 2 now gives 5 < 6 and passes, while one more gives 6 and fails.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 4 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 6 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                break;
            case "Bouncer":
                // The Bodyguard gate comes before any threshold, so a player without the trait
                // fails the theme check whatever the counts are.
                if (!myPlayer.statusEffects.hasTrait("Bodyguard"))
                {
                    return false;
                }
                if (quickGameBool)
                {
					// The limit here is 3 in QuickGame and 4 otherwise, not a multiple of the
					// floor limit of 1.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 3 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 4 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                break;
            case "Businessman":
                // The same Custom/Addict gate as at floor scope is applied before the theme limits
                // of 3 in QuickGame and 4 otherwise.
                if (myPlayer.agentName == "Custom" && !myPlayer.statusEffects.hasTrait("Addict"))
                {
                    return false;
                }
                if (quickGameBool)
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 3 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 4 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                break;
            case "Firefighter":
                if (quickGameBool)
                {
					// Triple and double the floor limit of 3: up to 8 counted passes normally, and
					// up to 5 in QuickGame.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 6 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) < 9 && gc.sessionData.bigQuestStatusTheme[myPlayer.isPlayer - 1] != "QuestWaitForNextArea")
                    {
                        return true;
                    }
                }
                break;
            case "ShapeShifter":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Hacker":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Werewolf":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Demolitionist":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Bartender":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Alien":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Gorilla":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Thief":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Wrestler":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Athlete":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Comedian":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Slavemaster":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Soldier":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "RobotPlayer":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Vampire":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Hobo":
                if (quickGameBool)
                {
					// For example, in a normal game 120 from earlier floors plus 30 here reaches
					// 150 and passes, while in QuickGame 100 is already enough.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 100)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 150)
                    {
                        return true;
                    }
                }
                break;
            case "Mafia":
                if (quickGameBool)
                {
                    // The levelTheme split is kept at theme scope: QuickGame needs 4 or 6, and a
                    // normal game needs 6 or 9.
                    if (gc.levelTheme == 2)
                    {
						if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 4)
                        {
                            return true;
                        }
                    }
                    else
                    {
						if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 6)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (gc.levelTheme == 2)
                    {
						if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 6)
                        {
                            return true;
                        }
                    }
                    else
                    {
						if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 9)
                        {
                            return true;
                        }
                    }
                }
                break;
            case "Courier":
                if (quickGameBool)
                {
					// Double the floor target of 4 in QuickGame, and triple it otherwise.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 8)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountTheme[myPlayer.isPlayer - 1]) >= 12)
                    {
                        return true;
                    }
                }
                break;
            case "Cannibal":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Shopkeeper":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Assassin":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
            case "Scientist":
				if (standardThemeCheck(myPlayer)) {
					if (CheckIfBigQuestCompleteFloor (myPlayer)) {
						return true;
					}
				}
                break;
        }
        // Reached when no case passed, including for any quest name not in the switch.
        return false;
    }

	/// <summary>
	/// Passes only on the final level: 15, or 10 under QuickGame. The floor rule must also pass,
	/// and the game-scope status must not be QuestFailed, QuestWaitForNextGame or
	/// QuestStartFromBeginning. On every other level it returns false, even if the floor rule
	/// passes.
	/// </summary>
	public bool StandardRunCheck(Agent myPlayer){
		bool quickGameBool = gc.challenges.Contains("QuickGame");
		if ((gc.sessionDataBig.curLevel == 15 && !quickGameBool) || (gc.sessionDataBig.curLevel == 10 && quickGameBool)) {
			if (CheckIfBigQuestCompleteFloor (myPlayer)) {
				if (gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestFailed" || gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestWaitForNextGame" || gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestStartFromBeginning") {
					return false;
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks only the game-scope status and ignores the level number and all counters. Any status
	/// outside the three blocking ones passes, including an unset entry.
	/// </summary>
	public bool FinalFloorsRunCheck(Agent myPlayer){
		if (gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestFailed" || gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestWaitForNextGame" || gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestStartFromBeginning") {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Checks run-wide completion. A stored QuestCompleted status wins outright. Total-based quests
	/// then go through StandardRunCheck, so they can only pass on the final level. Counted quests
	/// add this floor's count to bigQuestCountGame and compare the sum to run-wide thresholds on
	/// any level.
	/// </summary>
	public bool CheckIfBigQuestCompleteRun(Agent myPlayer, bool ignoreFloor)
    {
		// Checked before the quest name is examined, so a recorded completion is returned even for
		// a quest name that has no case below.
		if (gc.sessionData.bigQuestStatusGame [myPlayer.isPlayer - 1] == "QuestCompleted") {
			return true;
		}
        bool quickGameBool = gc.challenges.Contains("QuickGame");
        switch (myPlayer.bigQuest)
        {
            case "Gangbanger":
				// These cases return false directly instead of breaking. The result matches the
				// shared return false after the switch.
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "GangbangerB":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "MechPilot":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Guard":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Zombie":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Cop":
                if (quickGameBool)
                {
					// For example, in QuickGame 95 from earlier floors plus 5 here reaches 100 and
					// passes. A normal game needs 150.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 100)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 150)
                    {
                        return true;
                    }
                }
                break;
            case "Doctor":
                if (quickGameBool)
                {
					// Run-scope limits exclude two statuses, QuestWaitForNextGame and
					// QuestStartFromBeginning, and read bigQuestCountGame instead of the theme
					// total. For example, without QuickGame 29 counted across the run still passes
					// and 30 fails.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 20 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 30 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                break;
            case "Bouncer":
                // As at floor and theme scope, the missing Bodyguard trait fails the check before
                // any count is read.
                if (!myPlayer.statusEffects.hasTrait("Bodyguard"))
                {
                    return false;
                }
                if (quickGameBool)
                {
                    // The run limit is 15 in QuickGame and 20 otherwise, with the same two
                    // excluded statuses as Doctor.
                    if (myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1] < 15 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning") )
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 20 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                break;
            case "Businessman":
                // The Custom/Addict gate repeats before run limits of 15 in QuickGame and 20
                // otherwise.
                if (myPlayer.agentName == "Custom" && !myPlayer.statusEffects.hasTrait("Addict"))
                {
                    return false;
                }
                if (quickGameBool)
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 15 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 20 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                break;
            case "Firefighter":
                if (quickGameBool)
                {
					// Up to 29 counted passes in QuickGame and up to 44 otherwise.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 30 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) < 45 && (gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestWaitForNextGame" && gc.sessionData.bigQuestStatusGame[myPlayer.isPlayer - 1] != "QuestStartFromBeginning"))
                    {
                        return true;
                    }
                }
                break;
            case "ShapeShifter":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Hacker":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Werewolf":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Demolitionist":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Bartender":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Alien":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Gorilla":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Thief":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Wrestler":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Athlete":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Comedian":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Slavemaster":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Soldier":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "RobotPlayer":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Vampire":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Hobo":
                if (quickGameBool)
                {
					// For example, 480 from earlier floors plus 20 here gives 500 and passes in
					// QuickGame. A normal game needs 750.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 500)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 750)
                    {
                        return true;
                    }
                }
                break;
            case "Mafia":
                if (quickGameBool)
                {
					// Unlike the floor and theme rules, the run threshold does not depend on
					// levelTheme: it is 28 in QuickGame and 42 otherwise.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 28)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 42)
                    {
                        return true;
                    }
                }
                break;
            case "Courier":
                if (quickGameBool)
                {
					// A run-wide target of 40 in QuickGame and 60 otherwise, summed the same way
					// as the other counted quests.
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 40)
                    {
                        return true;
                    }
                }
                else
                {
					if ((myPlayer.oma.bigQuestObjectCount + gc.sessionData.bigQuestCountGame[myPlayer.isPlayer - 1]) >= 60)
                    {
                        return true;
                    }
                }
                break;
            case "Cannibal":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Shopkeeper":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Assassin":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
            case "Scientist":
				if (StandardRunCheck(myPlayer)) {
					return true;
				}
				return false;
        }
        // Reached by counted quests that missed their threshold and by quest names with no case.
        return false;
    }
}
