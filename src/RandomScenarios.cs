/*
 * Registers the weighted lists used for scenario draws with the RandomSelection component on the
 * "ScriptObject" object. Each CreateRandomList call makes a named list in the "Scenarios"
 * category, and the CreateRandomElement calls after it add names with integer weights to that
 * list. A weight becomes that many copies of the name in the list's shuffled draw pool, so
 * RandomSelect later returns names in proportion to their weights.
 */
using UnityEngine;
public class RandomScenarios {
    /// <summary>
    /// Must run only once against a given table: CreateRandomList registers each name with
    /// Dictionary.Add, which throws on a name already present, so a second call would fail at the
    /// first list.
    /// </summary>
    public void fillScenarios() {
        // If the scene has no object named "ScriptObject", GameObject.Find returns null and this
        // line throws before any list is built.
        RandomSelection rnd = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        RandomList rList;
        // Eleven names at weight 1 each: in the draw-and-remove mode every name comes out exactly
        // once in each run of 11 draws before the pool refills in a new random order.
        rList = rnd.CreateRandomList("LevelFeelings", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Riot", 1);
        rnd.CreateRandomElement(rList, "Killer", 1);
        rnd.CreateRandomElement(rList, "HarmAtIntervals", 1);
        rnd.CreateRandomElement(rList, "DropBombs", 1);
        rnd.CreateRandomElement(rList, "FindBombs", 1);
        rnd.CreateRandomElement(rList, "Zombies", 1);
        rnd.CreateRandomElement(rList, "Ooze", 1);
        rnd.CreateRandomElement(rList, "WarZone", 1);
        rnd.CreateRandomElement(rList, "Bounty", 1);
        rnd.CreateRandomElement(rList, "Lockdown", 1);
        rnd.CreateRandomElement(rList, "StatusEffectChange", 1);
        // With a single element every draw returns "Open"; the weight of 8 only sets how many
        // copies are used up before the pool is rebuilt.
        rList = rnd.CreateRandomList("StoreClosed", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Open", 8);
        // Equal weights of 5 give each name a one-in-three share; in the draw-and-remove mode each
        // run of 15 draws yields each name exactly five times.
        rList = rnd.CreateRandomList("AlleyAgents", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Gangbangers", 5);
        rnd.CreateRandomElement(rList, "Junkies", 5);
        rnd.CreateRandomElement(rList, "No", 5);
        // Weights 2 and 18 total 20, so "Yes" comes out 2 times in every 20 draw-and-remove draws,
        // a 10% share.
        rList = rnd.CreateRandomList("FumigatingHideout", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Yes", 2);
        rnd.CreateRandomElement(rList, "No", 18);
        // Total weight 16: each weight-5 name takes 5/16 of draws and "Scenario4" takes 1/16,
        // exactly once per pool cycle.
        rList = rnd.CreateRandomList("DrugDenAgents", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Scenario1", 5);
        rnd.CreateRandomElement(rList, "Scenario2", 5);
        rnd.CreateRandomElement(rList, "Scenario3", 5);
        rnd.CreateRandomElement(rList, "Scenario4", 1);
        // Even three-way split, 5 of 15 copies each.
        rList = rnd.CreateRandomList("ScenarioDifficulty", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        // A single-element list, so every draw yields "Scenario1".
        rList = rnd.CreateRandomList("ScenarioGeneral", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Scenario1", 5);
        // Each level below has a ScenarioDifficultyLevelN list with mixed weights, then four
        // Quest_1 to Quest_4 lists holding one name each; here weights 10 and 5 give
        // "ScenarioDifficulty1" two thirds of draws.
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 10);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        // One element of weight 1 empties the pool on every draw, and it is rebuilt with the same
        // name, so the result never varies.
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel1Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel1Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel1Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel1Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        // Same 10-to-5 split as level 1; only the quest lists change, with Quest_2 to Quest_4
        // fixed at "ScenarioDifficulty2".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 10);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel2Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel2Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel2Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel2Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        // Weights reverse to 5 and 10, so "ScenarioDifficulty2" takes two thirds of draws, and all
        // four quest lists yield it too.
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 10);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel3Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel3Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel3Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel3Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        // Back to 10 and 5 favouring "ScenarioDifficulty1", while Quest_3 and Quest_4 step up to
        // "ScenarioDifficulty3".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 10);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel4Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel4Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel4Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel4Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        // Three names at 5 each, one third apiece; Quest_1 gives "ScenarioDifficulty2" and the
        // other three "ScenarioDifficulty3".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel5", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel5Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel5Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel5Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel5Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        // Same even three-way split as level 5, with all four quest lists fixed at
        // "ScenarioDifficulty3".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel6", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel6Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel6Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel6Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel6Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        // Even split again; Quest_3 and Quest_4 are the first quest lists to yield
        // "ScenarioDifficulty4".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel7", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel7Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel7Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel7Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel7Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        // Four names at weight 5, total 20, a quarter each; Quest_1 gives "ScenarioDifficulty3"
        // and the rest "ScenarioDifficulty4".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel8", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel8Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel8Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel8Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel8Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        // Same four-way split as level 8; Quest_3 and Quest_4 are the first to yield
        // "ScenarioDifficulty5".
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel9", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel9Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel9Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel9Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel9Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 1);
        // Weights 3, 5, 5, 5 and 5 total 23, so "ScenarioDifficulty1" comes out 3 times per 23
        // draws and each other name 5 times.
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel10", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty1", 3);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty2", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty3", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 5);
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 5);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel10Quest_1", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty4", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel10Quest_2", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel10Quest_3", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 1);
        rList = rnd.CreateRandomList("ScenarioDifficultyLevel10Quest_4", "Scenarios", "");
        rnd.CreateRandomElement(rList, "ScenarioDifficulty5", 1);
        // Weights 3 and 6 total 9: "Hideout" comes out once for every two "NotHideout" draws, 3 of
        // each 9 in the draw-and-remove mode.
        rList = rnd.CreateRandomList("Level3ChunkHuge", "Scenarios", "");
        rnd.CreateRandomElement(rList, "Hideout", 3);
        rnd.CreateRandomElement(rList, "NotHideout", 6);
    }
}
