/*
 * Holds a table of rows built from ten string cells each, and finds rows by the rowIds enum, whose
 * declaration order is also their list position. AddRowGeneric appends one row per call, so the
 * row at index i is the one that the rowIds member with value i retrieves, and Clear resets the
 * list so a new load starts at index 0 again. The four lookups turn either a rowIds value or its
 * name into an int and index Rows directly. When a name does not parse or the index falls outside
 * the loaded rows, they log through Unity's Debug.LogError and return null instead of throwing.
 * rowNames repeats the member names as strings in the same order.
 */
namespace Google2u
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Overrides AddRowGeneric and Clear from Google2uComponentBase. GetGenRow returns rows as
    /// IGoogle2uRow, while GetRow returns the concrete UnlockNameDBRow; both pairs use the same
    /// path of parsing or casting, then indexing Rows.
    /// </summary>
    public class UnlockNameDB : Google2uComponentBase, IGoogle2uDB
    {
        /// <summary>
        /// Builds one UnlockNameDBRow from the first ten cells, in their given order, and appends
        /// it. If input has fewer than ten cells, the List indexer throws
        /// ArgumentOutOfRangeException, which is not caught here, so no row is added. Cells after
        /// index 9 are ignored.
        /// </summary>
        public override void AddRowGeneric(List<string> input)
        {
            // A row's position in Rows is its call order: the first row added becomes index 0,
            // which rowIds.UnlockedNewCharacter retrieves. Rows must therefore arrive in rowIds
            // declaration order, or every lookup returns a different row than its id names.
            this.Rows.Add(new UnlockNameDBRow(input[0], input[1], input[2], input[3], input[4], input[5], input[6], input[7], input[8], input[9]));
        }

        /// <summary>
        /// Empties Rows so the next load fills indexes from 0. Without this, a second load would be
        /// appended after the first, and lookups would keep returning the first load's rows,
        /// because ids only reach indexes 0 to 391.
        /// </summary>
        public override void Clear()
        {
            this.Rows.Clear();
        }

        /// <summary>
        /// Resolves a row from the text of a rowIds member. Enum.Parse is called without
        /// ignoreCase, so "NoGuns" yields 5 and returns Rows[5], while "noguns" fails. A numeric
        /// string such as "5" also parses and reaches the same row.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            // Stays null unless the indexing below succeeds, so every caught failure ends in a
            // null return rather than an exception.
            IGoogle2uRow result = null;
            try
            {
                // Two failures reach the catch. Enum.Parse throws ArgumentException for an unknown
                // name and ArgumentNullException for null. The Rows indexer throws
                // ArgumentOutOfRangeException when the parsed value is at or past Rows.Count. Both
                // of these derive from ArgumentException. Enum.Parse returns object, and the (int)
                // cast unboxes it to the member's value.
                result = this.Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (System.ArgumentException)
            {
                // Because the same catch also covers an unloaded index, this message is logged for
                // a valid name too. For example, "testunlock" parses to 391, and with only 100
                // rows loaded the indexer throws, which lands here.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return result;
        }

        /// <summary>
        /// Indexes Rows by the enum's integer value without parsing any name, so the range check is
        /// the only failure that is handled.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow result = null;
            try
            {
                // For example, rowIds.LowHealth casts to 7 and returns the eighth row added. A
                // value cast from an int outside 0 to Rows.Count - 1, including any negative
                // value, throws ArgumentOutOfRangeException and lands in the catch.
                result = this.Rows[(int)in_RowID];
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                // Logs the id and the exception message, then falls through and returns null.
                // Exception types other than ArgumentOutOfRangeException are not caught and reach
                // the caller.
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }

            return result;
        }

        /// <summary>
        /// Same lookup as GetGenRow(rowIds), but typed as UnlockNameDBRow so callers get the
        /// concrete row without a cast. On a missing index it logs and returns null.
        /// </summary>
        public UnlockNameDBRow GetRow(rowIds in_RowID)
        {
            UnlockNameDBRow result = null;
            try
            {
                // The int value of in_RowID is the row's position, so the result depends on rows
                // having been added in declaration order.
                result = this.Rows[(int)in_RowID];
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }

            return result;
        }

        /// <summary>
        /// Typed counterpart of GetGenRow(string), with the same case-sensitive parse,
        /// numeric-string acceptance and null return on failure.
        /// </summary>
        public UnlockNameDBRow GetRow(string in_RowString)
        {
            UnlockNameDBRow result = null;
            try
            {
                // Parsing comes first inside the expression, so a name that fails to parse never
                // touches Rows. A name that parses but lies past the loaded rows fails at the
                // indexer instead.
                result = this.Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (System.ArgumentException)
            {
                // Reached both for names outside rowIds and for valid names whose value has no
                // loaded row yet, since ArgumentOutOfRangeException is an ArgumentException.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return result;
        }

        /// <summary>
        /// Lists the rowIds member names as strings in declaration order, so an id's integer value
        /// indexes its own name. For example, rowNames[5] is "NoGuns" and rowIds.NoGuns is 5.
        /// Adding, removing or reordering an enum member without the same change here shifts every
        /// later name against its id.
        /// </summary>
        public string[] rowNames = { "UnlockedNewCharacter", "UnlockedNewLoadoutItem", "UnlockedNewReward", "UnlockedNewMutator", "UnlockedNewFloor", "NoGuns", "NoMelee", "LowHealth", "EveryoneHatesYou", "TimeLimit", "TimeLimit2", "TimeLimitQuestsGiveMoreTime", "SpeedUp", "NoLevelFeelings", "OnlyMoneyRewards", "NewCharacterEveryLevel", "Sandbox", "Endless", "CreateAMutator", "D_NoGuns", "D_NoMelee", "D_LowHealth", "D_EveryoneHatesYou", "D_TimeLimit", "D_TimeLimit2", "D_TimeLimitQuestsGiveMoreTime", "D_SpeedUp", "D_NoLevelFeelings", "D_OnlyMoneyRewards", "D_NewCharacterEveryLevel", "D_Sandbox", "D_Endless", "D_CreateAMutator", "CompleteAFloor", "D_CompleteAFloor", "CompleteLevel1", "D_CompleteLevel1", "CompleteLevel2", "D_CompleteLevel2", "CompleteLevel3", "D_CompleteLevel3", "CompleteLevel4", "D_CompleteLevel4", "CompleteLevel5", "D_CompleteLevel5", "UnlockInvestmentBanker", "UnlockWerewolf", "UnlockBartender", "UnlockAssassin", "UnlockWrestler", "UnlockCop", "UnlockShopkeeper", "UnlockGangbangerB", "UnlockComedian", "UnlockZombie", "UnlockEveryoneHatesYou", "UnlockTimeLimit2", "UnlockSpeedUp", "UnlockOnlyMoneyRewards", "UnlockFloor2", "UnlockFloor3", "UnlockFloor4", "UnlockFloor5", "Unlocked", "CompleteGame", "CompleteGameWith", "CompleteAllAvailableFloors", "CompleteAnyFloor", "CompleteLevel", "Spend", "Find", "ReachSkillLevel", "ReachFloor", "Achieve", "Characters", "KillingEveryone", "WithoutKillingAnyone", "WithoutAlertingAnyone", "WithinTimeLimit", "UsingOnlyFists", "WithoutTakingDamage", "TryAllChallenges", "D_TryAllChallenges", "CompleteTutorial", "D_CompleteTutorial", "KilledNoOneLevel", "D_KilledNoOneLevel", "KilledEveryoneLevel", "D_KilledEveryoneLevel", "KillGhost", "D_KillGhost", "Prerequisites", "ClickForRequirements", "RocketLaunchers", "D_RocketLaunchers", "RogueVision", "D_RogueVision", "Unlock", "InSingleGame", "FreeFromCage", "Destroy", "Purchase", "Kill", "Drink", "Poison", "CurrentProgress", "KillYourself", "KillWith", "KillWithYourselfIncluded", "MakeEveryoneHateYou", "AlcoholicBeverages", "WithoutKilling", "WithoutAlerting", "CompleteAnyFloorWith", "CompleteFloor1With", "CompleteFloor2With", "CompleteFloor3With", "CompleteFloor4With", "CompleteFloor5With", "CompleteFloor1", "CompleteFloor2", "CompleteFloor3", "CompleteFloor4", "CompleteFloor5", "ClearAll", "D_ClearAll", "LevelFeelingsEveryLevel", "D_LevelFeelingsEveryLevel", "RealisticMode", "D_RealisticMode", "UnlockInHomeBase", "NonCustomCharacters", "ZombieMutator", "D_ZombieMutator", "NoSlums", "NoIndustrial", "NoPark", "NoDowntown", "NoUptown", "D_NoSlums", "D_NoIndustrial", "D_NoPark", "D_NoDowntown", "D_NoUptown", "RandomLevelThemes", "D_RandomLevelThemes", "ExplodingBodies", "D_ExplodingBodies", "NoCops", "D_NoCops", "FullHealth", "D_FullHealth", "InfiniteMeleeDurability", "D_InfiniteMeleeDurability", "InfiniteAmmo", "D_InfiniteAmmo", "InfiniteAmmoNormalWeapons", "D_InfiniteAmmoNormalWeapons", "RandomMutators", "D_RandomMutators", "ContinuesMode", "D_ContinuesMode", "MixedUpLevels", "D_MixedUpLevels", "QuickGame", "D_QuickGame", "CompleteBigQuest", "Gangbanger_BQ", "D_Gangbanger_BQ", "D2_Gangbanger_BQ", "Zombie_BQ", "D_Zombie_BQ", "D2_Zombie_BQ", "Cop_BQ", "D_Cop_BQ", "D2_Cop_BQ", "Doctor_BQ", "D_Doctor_BQ", "D2_Doctor_BQ", "Businessman_BQ", "D_Businessman_BQ", "D2_Businessman_BQ", "ShapeShifter_BQ", "D_ShapeShifter_BQ", "D2_ShapeShifter_BQ", "Hacker_BQ", "D_Hacker_BQ", "D2_Hacker_BQ", "Werewolf_BQ", "D_Werewolf_BQ", "D2_Werewolf_BQ", "NoDisasterDescription", "Bartender_BQ", "D_Bartender_BQ", "D2_Bartender_BQ", "Gorilla_BQ", "D_Gorilla_BQ", "D2_Gorilla_BQ", "Thief_BQ", "D_Thief_BQ", "D2_Thief_BQ", "Wrestler_BQ", "D_Wrestler_BQ", "D2_Wrestler_BQ", "Athlete_BQ", "D_Athlete_BQ", "D2_Athlete_BQ", "Comedian_BQ", "D_Comedian_BQ", "D2_Comedian_BQ", "Slavemaster_BQ", "D_Slavemaster_BQ", "D2_Slavemaster_BQ", "Soldier_BQ", "D_Soldier_BQ", "D2_Soldier_BQ", "Vampire_BQ", "D_Vampire_BQ", "D2_Vampire_BQ", "Cannibal_BQ", "D_Cannibal_BQ", "D2_Cannibal_BQ", "Shopkeeper_BQ", "D_Shopkeeper_BQ", "D2_Shopkeeper_BQ", "Hobo_BQ", "D_Hobo_BQ", "D2_Hobo_BQ", "GangbangerB_BQ", "D_GangbangerB_BQ", "D2_GangbangerB_BQ", "Assassin_BQ", "D_Assassin_BQ", "D2_Assassin_BQ", "Scientist_BQ", "D_Scientist_BQ", "D2_Scientist_BQ", "Firefighter_BQ", "D_Firefighter_BQ", "D2_Firefighter_BQ", "BQC_Hobo", "BQC_Shopkeeper", "BQC_Gangbanger", "BQC_GangbangerB", "BQC_Zombie", "BQC_Cop", "BQC_Doctor", "BQC_Businessman", "BQC_ShapeShifter", "BQC_Hacker", "BQC_Werewolf", "BQC_Bartender", "BQC_Gorilla", "BQC_Thief", "BQC_Wrestler", "BQC_Athlete", "BQC_Comedian", "BQC_Slavemaster", "BQC_Soldier", "BQC_Cannibal", "BQC_Vampire", "BQC_Assassin", "BQC_Scientist", "BQC_WerewolfB", "BQC_Firefighter", "NoCustomCharacters", "D_NoCustomCharacters", "ZombiesWelcome", "D_ZombiesWelcome", "SupercopsReplaceCops", "D_SupercopsReplaceCops", "MoneyRewards", "D_MoneyRewards", "GorillaTown", "D_GorillaTown", "ManyWerewolf", "D_ManyWerewolf", "MeleeCombatLegal", "D_MeleeCombatLegal", "HighCost", "D_HighCost", "AssassinsEveryLevel", "D_AssassinsEveryLevel", "DoctorsMoreImportant", "D_DoctorsMoreImportant", "BigKnockbackForAll", "D_BigKnockbackForAll", "NoCowards", "D_NoCowards", "CannibalsDontAttack", "D_CannibalsDontAttack", "SuperSpecialCharacters", "D_SuperSpecialCharacters", "SpeedRun", "D_SpeedRun", "NoLimits", "D_NoLimits", "KilledKillerRobot", "D_KilledKillerRobot", "FoundAlien", "D_FoundAlien", "RefrigeratorRun", "D_RefrigeratorRun", "KillVampireAsWerewolf", "D_KillVampireAsWerewolf", "FallOffLevelEdge", "D_FallOffLevelEdge", "CreateCustomCharacter", "D_CreateCustomCharacter", "PutResurrectionInWater", "D_PutResurrectionInWater", "HaveFourStatusEffects", "D_HaveFourStatusEffects", "EnslaveSlavemaster", "D_EnslaveSlavemaster", "WinArenaFight", "D_WinArenaFight", "KillEveryoneInLevel", "D_KillEveryoneInLevel", "AskNPCLeaveLevel", "D_AskNPCLeaveLevel", "ElectrocuteInWater", "D_ElectrocuteInWater", "KillWithGravestone", "D_KillWithGravestone", "GiveCyanideCocktail", "D_GiveCyanideCocktail", "CompleteLevel6", "D_CompleteLevel6", "WinElection", "D_WinElection", "KillMayor", "D_KillMayor", "NonViolentWin", "D_NonViolentWin", "BadEnding", "D_BadEnding", "CompleteAnyBigQuest", "D_CompleteAnyBigQuest", "NonOverpoweredCharacters", "Extinguish", "Disaster", "NoCops_Chinese", "D_NoCops_Chinese", "D2_Cannibal_BQ_Chinese", "D_Businessman_BQ_Chinese", "BQC_Cannibal_Chinese", "CannibalsDontAttack_Chinese", "D_CannibalsDontAttack_Chinese", "ReRollLoadouts", "D_ReRollLoadouts", "SpeedRun2", "D_SpeedRun2", "SlowDown", "D_SlowDown", "HalfHealth", "D_HalfHealth", "Mafia_BQ", "D_Mafia_BQ", "D2_Mafia_BQ", "BQC_Mafia", "HireMafiaElection", "RobotPlayer_BQ", "D_RobotPlayer_BQ", "D2_RobotPlayer_BQ", "BQC_RobotPlayer", "Bouncer_BQ", "D_Bouncer_BQ", "D2_Bouncer_BQ", "BQC_Bouncer", "Courier_BQ", "D_Courier_BQ", "D2_Courier_BQ", "BQC_Courier", "Guard_BQ", "D_Guard_BQ", "D2_Guard_BQ", "BQC_Guard", "Alien_BQ", "D_Alien_BQ", "D2_Alien_BQ", "BQC_Alien", "Demolitionist_BQ", "D_Demolitionist_BQ", "D2_Demolitionist_BQ", "BQC_Demolitionist", "MechPilot_BQ", "D_MechPilot_BQ", "D2_MechPilot_BQ", "BQC_MechPilot", "BQC_MechFilled", "testunlock" 
        };

        /// <summary>
        /// Backing list for every lookup, starting empty. Its index is the key shared with rowIds,
        /// and it is public, so code outside this class can also add, remove or reorder rows and
        /// change what each id returns.
        /// </summary>
        public List<UnlockNameDBRow> Rows = new List<UnlockNameDBRow>();

        /// <summary>
        /// Declared without explicit values, so members are numbered from 0 upward by one in the
        /// order written, giving values 0 to 391. Those values are used directly as Rows indexes,
        /// so inserting a member anywhere but the end shifts every following member onto a
        /// different row.
        /// </summary>
        public enum rowIds
        {
            /// <summary>
            /// First member, value 0, paired with Rows[0] and rowNames[0].
            /// </summary>
            UnlockedNewCharacter,
            UnlockedNewLoadoutItem,
            UnlockedNewReward,
            UnlockedNewMutator,
            UnlockedNewFloor,
            /// <summary>
            /// Value 5, the value the string lookups reach for "NoGuns" or "5".
            /// </summary>
            NoGuns,
            NoMelee,
            /// <summary>
            /// Value 7, so rowIds.LowHealth retrieves the eighth row added.
            /// </summary>
            LowHealth,
            EveryoneHatesYou,
            TimeLimit,
            TimeLimit2,
            TimeLimitQuestsGiveMoreTime,
            SpeedUp,
            NoLevelFeelings,
            OnlyMoneyRewards,
            NewCharacterEveryLevel,
            Sandbox,
            Endless,
            CreateAMutator,
            D_NoGuns,
            D_NoMelee,
            D_LowHealth,
            D_EveryoneHatesYou,
            D_TimeLimit,
            D_TimeLimit2,
            D_TimeLimitQuestsGiveMoreTime,
            D_SpeedUp,
            D_NoLevelFeelings,
            D_OnlyMoneyRewards,
            D_NewCharacterEveryLevel,
            D_Sandbox,
            D_Endless,
            D_CreateAMutator,
            CompleteAFloor,
            D_CompleteAFloor,
            CompleteLevel1,
            D_CompleteLevel1,
            CompleteLevel2,
            D_CompleteLevel2,
            CompleteLevel3,
            D_CompleteLevel3,
            CompleteLevel4,
            D_CompleteLevel4,
            CompleteLevel5,
            D_CompleteLevel5,
            UnlockInvestmentBanker,
            UnlockWerewolf,
            UnlockBartender,
            UnlockAssassin,
            UnlockWrestler,
            UnlockCop,
            UnlockShopkeeper,
            UnlockGangbangerB,
            UnlockComedian,
            UnlockZombie,
            UnlockEveryoneHatesYou,
            UnlockTimeLimit2,
            UnlockSpeedUp,
            UnlockOnlyMoneyRewards,
            UnlockFloor2,
            UnlockFloor3,
            UnlockFloor4,
            UnlockFloor5,
            Unlocked,
            CompleteGame,
            CompleteGameWith,
            CompleteAllAvailableFloors,
            CompleteAnyFloor,
            CompleteLevel,
            Spend,
            Find,
            ReachSkillLevel,
            ReachFloor,
            Achieve,
            Characters,
            KillingEveryone,
            WithoutKillingAnyone,
            WithoutAlertingAnyone,
            WithinTimeLimit,
            UsingOnlyFists,
            WithoutTakingDamage,
            TryAllChallenges,
            D_TryAllChallenges,
            CompleteTutorial,
            D_CompleteTutorial,
            KilledNoOneLevel,
            D_KilledNoOneLevel,
            KilledEveryoneLevel,
            D_KilledEveryoneLevel,
            KillGhost,
            D_KillGhost,
            Prerequisites,
            ClickForRequirements,
            RocketLaunchers,
            D_RocketLaunchers,
            RogueVision,
            D_RogueVision,
            Unlock,
            InSingleGame,
            FreeFromCage,
            Destroy,
            Purchase,
            Kill,
            Drink,
            Poison,
            CurrentProgress,
            KillYourself,
            KillWith,
            KillWithYourselfIncluded,
            MakeEveryoneHateYou,
            AlcoholicBeverages,
            WithoutKilling,
            WithoutAlerting,
            CompleteAnyFloorWith,
            CompleteFloor1With,
            CompleteFloor2With,
            CompleteFloor3With,
            CompleteFloor4With,
            CompleteFloor5With,
            CompleteFloor1,
            CompleteFloor2,
            CompleteFloor3,
            CompleteFloor4,
            CompleteFloor5,
            ClearAll,
            D_ClearAll,
            LevelFeelingsEveryLevel,
            D_LevelFeelingsEveryLevel,
            RealisticMode,
            D_RealisticMode,
            UnlockInHomeBase,
            NonCustomCharacters,
            ZombieMutator,
            D_ZombieMutator,
            NoSlums,
            NoIndustrial,
            NoPark,
            NoDowntown,
            NoUptown,
            D_NoSlums,
            D_NoIndustrial,
            D_NoPark,
            D_NoDowntown,
            D_NoUptown,
            RandomLevelThemes,
            D_RandomLevelThemes,
            ExplodingBodies,
            D_ExplodingBodies,
            NoCops,
            D_NoCops,
            FullHealth,
            D_FullHealth,
            InfiniteMeleeDurability,
            D_InfiniteMeleeDurability,
            InfiniteAmmo,
            D_InfiniteAmmo,
            InfiniteAmmoNormalWeapons,
            D_InfiniteAmmoNormalWeapons,
            RandomMutators,
            D_RandomMutators,
            ContinuesMode,
            D_ContinuesMode,
            MixedUpLevels,
            D_MixedUpLevels,
            QuickGame,
            D_QuickGame,
            CompleteBigQuest,
            /// <summary>
            /// Value 167, the start of the runs that mostly group three members per name: plain,
            /// then D_, then D2_.
            /// </summary>
            Gangbanger_BQ,
            D_Gangbanger_BQ,
            D2_Gangbanger_BQ,
            Zombie_BQ,
            D_Zombie_BQ,
            D2_Zombie_BQ,
            Cop_BQ,
            D_Cop_BQ,
            D2_Cop_BQ,
            Doctor_BQ,
            D_Doctor_BQ,
            D2_Doctor_BQ,
            Businessman_BQ,
            D_Businessman_BQ,
            D2_Businessman_BQ,
            ShapeShifter_BQ,
            D_ShapeShifter_BQ,
            D2_ShapeShifter_BQ,
            Hacker_BQ,
            D_Hacker_BQ,
            D2_Hacker_BQ,
            Werewolf_BQ,
            D_Werewolf_BQ,
            D2_Werewolf_BQ,
            /// <summary>
            /// Sits between the Werewolf and Bartender groups with value 191; removing or moving it
            /// would change the value of every member after it by one.
            /// </summary>
            NoDisasterDescription,
            Bartender_BQ,
            D_Bartender_BQ,
            D2_Bartender_BQ,
            Gorilla_BQ,
            D_Gorilla_BQ,
            D2_Gorilla_BQ,
            Thief_BQ,
            D_Thief_BQ,
            D2_Thief_BQ,
            Wrestler_BQ,
            D_Wrestler_BQ,
            D2_Wrestler_BQ,
            Athlete_BQ,
            D_Athlete_BQ,
            D2_Athlete_BQ,
            Comedian_BQ,
            D_Comedian_BQ,
            D2_Comedian_BQ,
            Slavemaster_BQ,
            D_Slavemaster_BQ,
            D2_Slavemaster_BQ,
            Soldier_BQ,
            D_Soldier_BQ,
            D2_Soldier_BQ,
            Vampire_BQ,
            D_Vampire_BQ,
            D2_Vampire_BQ,
            Cannibal_BQ,
            D_Cannibal_BQ,
            D2_Cannibal_BQ,
            Shopkeeper_BQ,
            D_Shopkeeper_BQ,
            D2_Shopkeeper_BQ,
            Hobo_BQ,
            D_Hobo_BQ,
            D2_Hobo_BQ,
            GangbangerB_BQ,
            D_GangbangerB_BQ,
            D2_GangbangerB_BQ,
            Assassin_BQ,
            D_Assassin_BQ,
            D2_Assassin_BQ,
            Scientist_BQ,
            D_Scientist_BQ,
            D2_Scientist_BQ,
            Firefighter_BQ,
            D_Firefighter_BQ,
            D2_Firefighter_BQ,
            /// <summary>
            /// Value 240, the start of the BQC_ run, which continues through BQC_Firefighter at
            /// 264.
            /// </summary>
            BQC_Hobo,
            BQC_Shopkeeper,
            BQC_Gangbanger,
            BQC_GangbangerB,
            BQC_Zombie,
            BQC_Cop,
            BQC_Doctor,
            BQC_Businessman,
            BQC_ShapeShifter,
            BQC_Hacker,
            BQC_Werewolf,
            BQC_Bartender,
            BQC_Gorilla,
            BQC_Thief,
            BQC_Wrestler,
            BQC_Athlete,
            BQC_Comedian,
            BQC_Slavemaster,
            BQC_Soldier,
            BQC_Cannibal,
            BQC_Vampire,
            BQC_Assassin,
            BQC_Scientist,
            BQC_WerewolfB,
            BQC_Firefighter,
            NoCustomCharacters,
            D_NoCustomCharacters,
            ZombiesWelcome,
            D_ZombiesWelcome,
            SupercopsReplaceCops,
            D_SupercopsReplaceCops,
            MoneyRewards,
            D_MoneyRewards,
            GorillaTown,
            D_GorillaTown,
            ManyWerewolf,
            D_ManyWerewolf,
            MeleeCombatLegal,
            D_MeleeCombatLegal,
            HighCost,
            D_HighCost,
            AssassinsEveryLevel,
            D_AssassinsEveryLevel,
            DoctorsMoreImportant,
            D_DoctorsMoreImportant,
            BigKnockbackForAll,
            D_BigKnockbackForAll,
            NoCowards,
            D_NoCowards,
            CannibalsDontAttack,
            D_CannibalsDontAttack,
            SuperSpecialCharacters,
            D_SuperSpecialCharacters,
            SpeedRun,
            D_SpeedRun,
            NoLimits,
            D_NoLimits,
            KilledKillerRobot,
            D_KilledKillerRobot,
            FoundAlien,
            D_FoundAlien,
            RefrigeratorRun,
            D_RefrigeratorRun,
            KillVampireAsWerewolf,
            D_KillVampireAsWerewolf,
            FallOffLevelEdge,
            D_FallOffLevelEdge,
            CreateCustomCharacter,
            D_CreateCustomCharacter,
            PutResurrectionInWater,
            D_PutResurrectionInWater,
            HaveFourStatusEffects,
            D_HaveFourStatusEffects,
            EnslaveSlavemaster,
            D_EnslaveSlavemaster,
            WinArenaFight,
            D_WinArenaFight,
            KillEveryoneInLevel,
            D_KillEveryoneInLevel,
            AskNPCLeaveLevel,
            D_AskNPCLeaveLevel,
            ElectrocuteInWater,
            D_ElectrocuteInWater,
            KillWithGravestone,
            D_KillWithGravestone,
            GiveCyanideCocktail,
            D_GiveCyanideCocktail,
            CompleteLevel6,
            D_CompleteLevel6,
            WinElection,
            D_WinElection,
            KillMayor,
            D_KillMayor,
            NonViolentWin,
            D_NonViolentWin,
            BadEnding,
            D_BadEnding,
            CompleteAnyBigQuest,
            D_CompleteAnyBigQuest,
            NonOverpoweredCharacters,
            Extinguish,
            Disaster,
            /// <summary>
            /// Value 342, the start of several members ending in _Chinese. Each still maps to its
            /// own row like any other member.
            /// </summary>
            NoCops_Chinese,
            D_NoCops_Chinese,
            D2_Cannibal_BQ_Chinese,
            D_Businessman_BQ_Chinese,
            BQC_Cannibal_Chinese,
            CannibalsDontAttack_Chinese,
            D_CannibalsDontAttack_Chinese,
            ReRollLoadouts,
            D_ReRollLoadouts,
            SpeedRun2,
            D_SpeedRun2,
            SlowDown,
            D_SlowDown,
            HalfHealth,
            D_HalfHealth,
            Mafia_BQ,
            D_Mafia_BQ,
            D2_Mafia_BQ,
            BQC_Mafia,
            HireMafiaElection,
            RobotPlayer_BQ,
            D_RobotPlayer_BQ,
            D2_RobotPlayer_BQ,
            BQC_RobotPlayer,
            Bouncer_BQ,
            D_Bouncer_BQ,
            D2_Bouncer_BQ,
            BQC_Bouncer,
            Courier_BQ,
            D_Courier_BQ,
            D2_Courier_BQ,
            BQC_Courier,
            Guard_BQ,
            D_Guard_BQ,
            D2_Guard_BQ,
            BQC_Guard,
            Alien_BQ,
            D_Alien_BQ,
            D2_Alien_BQ,
            BQC_Alien,
            Demolitionist_BQ,
            D_Demolitionist_BQ,
            D2_Demolitionist_BQ,
            BQC_Demolitionist,
            MechPilot_BQ,
            D_MechPilot_BQ,
            D2_MechPilot_BQ,
            BQC_MechPilot,
            BQC_MechFilled,
            /// <summary>
            /// Last member, value 391. Rows needs at least 392 entries for every id to resolve, and
            /// lookups past the loaded count log and return null.
            /// </summary>
            testunlock
        }

    }
}
