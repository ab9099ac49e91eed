/*
 * Holds a table of localized item names. Each ItemNameDBRow stores nine trimmed language strings,
 * and ItemNameDB keeps a list of those rows addressed through the rowIds enumeration. Rows are
 * appended one at a time by AddRowGeneric from lists of ten strings and emptied by Clear, so the
 * list order is the order the rows were added in. Every lookup turns an enum value or an enum name
 * into an integer and indexes straight into Rows, so it only finds the intended item when row n
 * was added n-th to match enum value n. A failed lookup logs through Unity's Debug.LogError and
 * returns null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
    /// <summary>
    /// Marked Serializable so its public language fields can be written out by Unity's serializer.
    /// A row is read by column position (0 to 8), by field name, or through the public fields
    /// directly.
    /// </summary>
    [System.Serializable]
    public class ItemNameDBRow:IGoogle2uRow
    {
        public string _English;
        public string _Translation;
        public string _Spanish;
        public string _Chinese;
        public string _German;
        public string _Brazilian;
        public string _French;
        public string _Russian;
        public string _Korean;

        /// <summary>
        /// Every language argument is trimmed before it is stored, so " Banana " becomes "Banana".
        /// A null argument makes Trim throw a NullReferenceException, and no row is built.
        /// </summary>
        public ItemNameDBRow(	string __STRING_ID,
					string __English,
					string __Translation,
					string __Spanish,
					string __Chinese,
					string __German,
					string __Brazilian,
					string __French,
					string __Russian,
					string __Korean
					)
        {
             _English = __English.Trim();
             _Translation = __Translation.Trim();
             _Spanish = __Spanish.Trim();
             _Chinese = __Chinese.Trim();
             _German = __German.Trim();
             _Brazilian = __Brazilian.Trim();
             _French = __French.Trim();
             _Russian = __Russian.Trim();
             _Korean = __Korean.Trim();
        }

        /// <summary>
        /// Fixed at 9, the number of language columns, so valid indexer positions run from 0 to
        /// Length - 1.
        /// </summary>
        public int Length { get { return 9; } }

        /// <summary>
        /// Read-only indexer that forwards to GetStringDataByIndex. For example, row[3] gives the
        /// Chinese column, and any position outside 0 to 8 gives an empty string.
        /// </summary>
        public string this[int i]
        {
            get
            {
                return GetStringDataByIndex(i);
            }
        }

        public string GetStringDataByIndex(int index)
        {
            string returnString = string.Empty;
            // The position order is English, Translation, Spanish, Chinese, German, Brazilian,
            // French, Russian, Korean, which matches the constructor's parameter order after the
            // id. An index with no case, such as -1 or 9, leaves returnString at string.Empty.
            switch (index)
            {
                case 0: 
                    returnString = _English.ToString();
                    break;
                case 1: 
                    returnString = _Translation.ToString();
                    break;
                case 2: 
                    returnString = _Spanish.ToString();
                    break;
                case 3: 
                    returnString = _Chinese.ToString();
                    break;
                case 4: 
                    returnString = _German.ToString();
                    break;
                case 5: 
                    returnString = _Brazilian.ToString();
                    break;
                case 6: 
                    returnString = _French.ToString();
                    break;
                case 7: 
                    returnString = _Russian.ToString();
                    break;
                case 8: 
                    returnString = _Korean.ToString();
                    break;
            }
            return returnString;
        }

        /// <summary>
        /// Looks up a column by its field name, including the leading underscore. The switch
        /// compares exactly, so "_English" matches but "English" or "_english" returns an empty
        /// string.
        /// </summary>
        public string GetStringData(string colID){
            string returnString = string.Empty;
            switch (colID)
            {
	                case "_English": 
						returnString = _English.ToString();
						break;
	                case "_Translation": 
						returnString = _Translation.ToString();
						break;
	                case "_Spanish": 
						returnString = _Spanish.ToString();
						break;
	                case "_Chinese": 
						returnString = _Chinese.ToString();
						break;
	                case "_German": 
						returnString = _German.ToString();
						break;
	                case "_Brazilian": 
						returnString = _Brazilian.ToString();
						break;
	                case "_French": 
						returnString = _French.ToString();
						break;
	                case "_Russian": 
						returnString = _Russian.ToString();
						break;
	                case "_Korean": 
						returnString = _Korean.ToString();
						break;
            }
            return returnString;
        }

        /// <summary>
        /// Builds a debug line of every column in position order, each as {name : value} followed
        /// by a space, e.g. "{_English : Banana} {_Translation : ...} ", ending with a trailing
        /// space.
        /// </summary>
        public override string ToString(){
            string returnString = string.Empty;

            returnString += "{_English : " + _English.ToString() + "} ";
            returnString += "{_Translation : " + _Translation.ToString() + "} ";
            returnString += "{_Spanish : " + _Spanish.ToString() + "} ";
            returnString += "{_Chinese : " + _Chinese.ToString() + "} ";
            returnString += "{_German : " + _German.ToString() + "} ";
            returnString += "{_Brazilian : " + _Brazilian.ToString() + "} ";
            returnString += "{_French : " + _French.ToString() + "} ";
            returnString += "{_Russian : " + _Russian.ToString() + "} ";
            returnString += "{_Korean : " + _Korean.ToString() + "} ";
            return returnString;
        }
    }
    

    

    /// <summary>
    /// Component holding the item name table. Each rowIds member names a row, and that member's
    /// numeric value is the row's index in Rows.
    /// </summary>
    public class ItemNameDB:Google2uComponentBase,IGoogle2uDB
    {

        /// <summary>
        /// Lists the row names as strings in the same order as the rowIds members, so rowNames[n]
        /// spells the member whose value is n.
        /// </summary>
        public string[] rowNames = new string[]{    
				"Money", 
				"BaconCheeseburger", 
				"Banana", 
				"Beer", 
				"FirstAidKit", 
				"HamSandwich", 
				"Whiskey", 
				"Cigarettes", 
				"Cocaine", 
				"Flask", 
				"Steroids", 
				"Syringe", 
				"BalletShoes", 
				"BraceletStrength", 
				"BulletproofVest", 
				"CodPiece", 
				"FireproofSuit", 
				"GasMask", 
				"MoodRing", 
				"SlaveHelmet", 
				"SoldierHelmet", 
				"HardHat", 
				"Note", 
				"Newspaper", 
				"Map", 
				"BananaPeel", 
				"Rag", 
				"Rock", 
				"CigaretteLighter", 
				"Crowbar", 
				"OilContainer", 
				"GrapplingHook", 
				"HackingTool", 
				"ItemTeleporter", 
				"Jackhammer", 
				"Key", 
				"KeyCard", 
				"Laptop", 
				"Lockpick", 
				"MagicLamp", 
				"Matches", 
				"MindReaderDevice", 
				"MiniFridge", 
				"RemoteControl", 
				"Rope", 
				"SafeCombination", 
				"SafeCrackingTool", 
				"Saw", 
				"Shovel", 
				"Teleporter", 
				"Translator", 
				"VisionDetector", 
				"VoodooDoll", 
				"Wrench", 
				"ZombieReanimator", 
				"AccuracyMod", 
				"Silencer", 
				"BFG", 
				"FireExtinguisher", 
				"Flamethrower", 
				"FreezeRay", 
				"GuidedMissileLauncher", 
				"LeafBlower", 
				"MachineGun", 
				"Pistol", 
				"RocketLauncher", 
				"Shotgun", 
				"SniperRifle", 
				"WaterPistol", 
				"Axe", 
				"BaseballBat", 
				"Blowtorch", 
				"Chainsaw", 
				"Fist", 
				"Knife", 
				"KnockerMelee", 
				"PoliceBaton", 
				"Sledgehammer", 
				"Sword", 
				"FlamingSword",
				"DartPoison", 
				"Grenade", 
				"GrenadeEMP", 
				"GrenadeKnocker", 
				"GrenadeDizzy", 
				"LandMine", 
				"MolotovCocktail", 
				"StickyMine", 
				"TripMine", 
				"SlaveHelmetRemote", 
				"RagePoison", 
				"HologramItem", 
				"SkeletonKey", 
				"ResurrectionShampoo", 
				"TimeBomb", 
				"QuickEscapeTeleporter", 
				"WindowCutter", 
				"ChloroformHankie", 
				"TranquilizerGun", 
				"FoodProcessor", 
				"AmmoProcessor", 
				"Boombox", 
				"WarpZoner", 
				"PropertyDeed", 
				"WallBypasser", 
				"HearingBlocker", 
				"LaserBlazer", 
				"SlaveHelmetRemover", 
				"ArmorDurabilityDoubler", 
				"MeleeDurabilityDoubler", 
				"CritterUpper", 
				"ElectroPill", 
				"Giantizer", 
				"FourLeafClover", 
				"FiveLeafClover", 
				"SixLeafClover", 
				"Hypnotizer", 
				"Hypnotizer2", 
				"Haterator",
				"StealingGlove",
				"FreeItemVoucher",
				"KillProfiter",
				"PowerDrill",
				"KillerThrower",
				"CubeOfLampey",
				"AmmoStealer",
				"Empty",
				"AugmentationCanister",
				"SafeBuster",
				"CircuitBoard",
				"HardDrive",
				"Tooth",
				"Will",
				"Blueprints",
				"Evidence",
				"IncriminatingPhoto",
				"SignedBaseball",
				"MacguffinMuffin",
				"Briefcase",
				"Cologne",
				"Shrinker",
				"ShrinkRay",
				"BodyVanisher",
				"DoorDetonator",
				"FriendPhone",
				"BearTrap",
				"CardboardBox",
				"IdentifyWand",
				"BigBomb",
				"Lunge",
				"WerewolfLunge",
				"Handcuffs",
				"GhostBlaster",
				"Charge",
				"Bite",
				"Cocktail",
				"DrinkMixer",
				"PortableSellOMatic",
				"Joke",
				"InvisibleLimitedItem",
				"Possess",
				"Depossessor",
				"Toss",
				"Shuriken",
				"PlasmaSword",
				"Necronomicon",
				"ForceField",
				"HiringVoucher",
				"CyanidePill",
				"KillProfiterAmmo",
				"KillProfiterHealth",
				"Blindenizer",
				"ParalyzerTrap",
				"WerewolfTransform",
				"TwitchMystery",
				"AcidSpit",
				"Nugget",
				"Nuggets",
				"StreetCred",
				"StreetCreds",
				"TopHat",
				"TutorialAbility",
				"XRaySpecs",
				"ClearAllItems",
				"BearTrapPark",
				"Cannibalize",
				"Fud",
				"Taser",
				"Enslave",
				"ZombieSpit",
				"MayorHat",
				"MayorBadge",
				"ResearchGun",
				"HotFud",
				"MayorEvidence",
				"WaterCannon",
				"ReRollLoadouts",
				"MonkeyBarrel",
				"AmmoCapacityMod",
				"RateOfFireMod",
				"BodySwapper",
				"ExplosiveStimulator",
				"Fireworks",
				"WalkieTalkie",
				"MemoryEraser",
				"GrenadeWarp",
				"BloodBag",
                "RubberBulletsMod",
                "Antidote",
                "BooUrn",
                "Revolver",
                "PoliceBaton_Chinese",
                "SlaveHelmet_Chinese",
                "SlaveHelmetRemote_Chinese",
                "Cigarettes_Chinese",
                "Syringe_Chinese",
                "CigaretteLighter_Chinese",
                "Cannibalize_Chinese",
                "Enslave_Chinese",
                "ZombieSpit_Chinese",
				"PowerSap",
				"BodyguardTether",
				"BloodTransfusionKit",
				"Stomp",
				"DeliveryApp",
				"CourierPackage",
				"CourierPackageBroken",
				"MindControl",
				"BombMaker",
				"BombTrigger",
				"RemoteBomb",
				"LaserGun",
				"MechTransform",
				"MechTransformItem",
				"testitem"
        };
        /// <summary>
        /// Members take implicit values counting up from 0 (Money is 0, BaconCheeseburger 1, Banana
        /// 2), and every lookup uses that value as a list index. Inserting or reordering a member
        /// shifts the value of each member after it. Rows content and rowNames then have to be
        /// reordered to match, or lookups return the wrong item.
        /// </summary>
        public enum rowIds
        {
				Money, 
				BaconCheeseburger, 
				Banana, 
				Beer, 
				FirstAidKit, 
				HamSandwich, 
				Whiskey, 
				Cigarettes, 
				Cocaine, 
				Flask, 
				Steroids, 
				Syringe, 
				BalletShoes, 
				BraceletStrength, 
				BulletproofVest, 
				CodPiece, 
				FireproofSuit, 
				GasMask, 
				MoodRing, 
				SlaveHelmet, 
				SoldierHelmet, 
				HardHat, 
				Note, 
				Newspaper, 
				Map, 
				BananaPeel, 
				Rag, 
				Rock, 
				CigaretteLighter, 
				Crowbar, 
				OilContainer, 
				GrapplingHook, 
				HackingTool, 
				ItemTeleporter, 
				Jackhammer, 
				Key, 
				KeyCard, 
				Laptop, 
				Lockpick, 
				MagicLamp, 
				Matches, 
				MindReaderDevice, 
				MiniFridge, 
				RemoteControl, 
				Rope, 
				SafeCombination, 
				SafeCrackingTool, 
				Saw, 
				Shovel, 
				Teleporter, 
				Translator, 
				VisionDetector, 
				VoodooDoll, 
				Wrench, 
				ZombieReanimator, 
				AccuracyMod, 
				Silencer, 
				BFG, 
				FireExtinguisher, 
				Flamethrower, 
				FreezeRay, 
				GuidedMissileLauncher, 
				LeafBlower, 
				MachineGun, 
				Pistol, 
				RocketLauncher, 
				Shotgun, 
				SniperRifle, 
				WaterPistol, 
				Axe, 
				BaseballBat, 
				Blowtorch, 
				Chainsaw, 
				Fist, 
				Knife, 
				KnockerMelee, 
				PoliceBaton, 
				Sledgehammer, 
				Sword, 
				FlamingSword, 
				DartPoison, 
				Grenade, 
				GrenadeEMP, 
				GrenadeKnocker, 
				GrenadeDizzy, 
				LandMine, 
				MolotovCocktail, 
				StickyMine, 
				TripMine, 
				SlaveHelmetRemote, 
				RagePoison, 
				HologramItem, 
				SkeletonKey, 
				ResurrectionShampoo, 
				TimeBomb, 
				QuickEscapeTeleporter, 
				WindowCutter, 
				ChloroformHankie, 
				TranquilizerGun, 
				FoodProcessor, 
				AmmoProcessor, 
				Boombox, 
				WarpZoner, 
				PropertyDeed, 
				WallBypasser, 
				HearingBlocker, 
				LaserBlazer, 
				SlaveHelmetRemover, 
				ArmorDurabilityDoubler, 
				MeleeDurabilityDoubler, 
				CritterUpper, 
				ElectroPill, 
				Giantizer, 
				FourLeafClover, 
				FiveLeafClover, 
				SixLeafClover, 
				Hypnotizer, 
				Hypnotizer2, 
				Haterator,
				StealingGlove,
				FreeItemVoucher,
				KillProfiter,
				PowerDrill,
				KillerThrower,
				CubeOfLampey,
				AmmoStealer,
				Empty,
				AugmentationCanister,
				SafeBuster,
				CircuitBoard,
				HardDrive,
				Tooth,
				Will,
				Blueprints,
				Evidence,
				IncriminatingPhoto,
				SignedBaseball,
				MacguffinMuffin,
				Briefcase,
				Cologne,
				Shrinker,
				ShrinkRay,
				BodyVanisher,
				DoorDetonator,
				FriendPhone,
				BearTrap,
				CardboardBox,
				IdentifyWand,
				BigBomb,
				Lunge,
				WerewolfLunge,
				Handcuffs,
				GhostBlaster,
				Charge,
				Bite,
				Cocktail,
				DrinkMixer,
				PortableSellOMatic,
				Joke,
				InvisibleLimitedItem,
				Possess,
				Depossessor,
				Toss,
				Shuriken,
				PlasmaSword,
				Necronomicon,
				ForceField,
				HiringVoucher,
				CyanidePill,
				KillProfiterAmmo,
				KillProfiterHealth,
				Blindenizer,
				ParalyzerTrap,
				WerewolfTransform,
				TwitchMystery,
				AcidSpit,
				Nugget,
				Nuggets,
				StreetCred,
				StreetCreds,
				TopHat,
				TutorialAbility,
				XRaySpecs,
				ClearAllItems,
				BearTrapPark,
				Cannibalize,
				Fud,
				Taser,
				Enslave,
				ZombieSpit,
				MayorHat,
				MayorBadge,
				ResearchGun,
				HotFud,
				MayorEvidence,
				WaterCannon,
				ReRollLoadouts,
				MonkeyBarrel,
				AmmoCapacityMod,
				RateOfFireMod,
				BodySwapper,
				ExplosiveStimulator,
				Fireworks,
				WalkieTalkie,
				MemoryEraser,
				GrenadeWarp,
				BloodBag,
                RubberBulletsMod,
                Antidote,
                BooUrn,
                Revolver,
                PoliceBaton_Chinese,
                SlaveHelmet_Chinese,
                SlaveHelmetRemote_Chinese,
                Cigarettes_Chinese,
                Syringe_Chinese,
                CigaretteLighter_Chinese,
                Cannibalize_Chinese,
                Enslave_Chinese,
                ZombieSpit_Chinese,
				PowerSap,
				BodyguardTether,
				BloodTransfusionKit,
				Stomp,
				DeliveryApp,
				CourierPackage,
				CourierPackageBroken,
				MindControl,
				BombMaker,
				BombTrigger,
				RemoteBomb,
				LaserGun,
				MechTransform,
				MechTransformItem,
				testitem
        };
        /// <summary>
        /// Filled by AddRowGeneric in call order, and position n is expected to hold the row for
        /// rowIds value n. It starts empty, so every lookup logs an error and returns null until
        /// rows are added.
        /// </summary>
        public List<ItemNameDBRow> Rows = new List<ItemNameDBRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // Expects at least ten entries: input[0] is passed as the string id, and input[1]
            // through input[9] fill English through Korean in that order. A shorter list makes the
            // List indexer throw ArgumentOutOfRangeException, which is not caught here, and
            // nothing is added.
            Rows.Add(new ItemNameDBRow(input[0], input[1], input[2], input[3], input[4], input[5], input[6], input[7], input[8], input[9]));

        }

        public override void Clear()
        {
            // Empties Rows. After this, lookups log errors and return null until AddRowGeneric
            // refills the list.
            Rows.Clear();
        }

        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow returnRow = null;
            try
            {
                // Enum.Parse maps the name to its member value, and the cast turns that into the
                // list index: "Banana" gives 2 and returns Rows[2]. This overload matches
                // case-sensitively, and it also accepts a numeric string such as "2".
                returnRow = Rows[(int) System.Enum.Parse(typeof (rowIds), in_RowString)];

            }
            catch (System.ArgumentException )
            {
                // An unknown name, a null string (ArgumentNullException) and an index past the end
                // of Rows (ArgumentOutOfRangeException) all derive from ArgumentException. Each of
                // them reaches this catch and logs this same message before null is returned.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return returnRow;
        }

        /// <summary>
        /// Precondition: Rows must already hold a row at (int)in_RowID, meaning Rows.Count is
        /// greater than that value; otherwise the lookup is logged and null is returned.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow returnRow = null;
            try
            {
                // The enum value is used directly as the index. A value cast from an out-of-range
                // integer, such as (rowIds)(-1), also ends in the catch below.
                returnRow = Rows[(int)in_RowID];
            }
            catch (System.ArgumentOutOfRangeException err)
            {
                Debug.LogError(in_RowID +  " not found: " + err.Message);
            }
            return returnRow;
        }

        /// <summary>
        /// Same lookup as GetGenRow(rowIds), but typed as ItemNameDBRow so callers can read the
        /// language fields without casting. It has the same precondition on Rows.Count, and a
        /// missing row is logged and null is returned.
        /// </summary>
        public ItemNameDBRow GetRow(rowIds in_RowID)
        {
            ItemNameDBRow returnRow = null;
            try
            {
                returnRow = Rows[(int)in_RowID];
            }
            catch (System.ArgumentOutOfRangeException err)
            {
                Debug.LogError(in_RowID +  " not found: " + err.Message);
            }
            return returnRow;
        }

        public ItemNameDBRow GetRow(string in_RowString)
        {
            ItemNameDBRow returnRow = null;
            try
            {
                // Parses the name into rowIds and indexes Rows, so GetRow("Money") returns
                // Rows[0]. An unknown name, null, or a name whose row has not been added yet is
                // caught below, logged, and yields null.
                returnRow = Rows[(int)  System.Enum.Parse(typeof(rowIds),in_RowString)];
            }
            catch (System.ArgumentException )
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return returnRow;
        }
    }
    
    
}
