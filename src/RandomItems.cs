/*
 * Builds a set of named lists on the RandomSelection component found on the ScriptObject object,
 * by calling CreateRandomList to open a list and then CreateRandomElement to add named entries,
 * each with an integer, to it. Most lists form a family: a top-level list such as Weapon has three
 * entries named Weapon1 to Weapon3, whose integers come from the component's tier1Standard,
 * tier2Standard and tier3Standard fields, and each of those tier lists then holds item names.
 * Later lists, such as ShopkeeperSpecialInv and the RandomItemsEveryLevel lists, mix item names
 * with the names of earlier lists. Everything built is handed to the component; this class keeps
 * no state of its own.
 */
using UnityEngine;

/// <summary>
/// Has no fields, so fillItems behaves the same on any new instance; its only input is the scene
/// object it looks up.
/// </summary>
public class RandomItems
{
    /// <summary>
    /// Runs as one long sequence of create-then-add steps. Calling it again repeats every
    /// CreateRandomList call with the same names; what that does is up to RandomSelection.
    /// </summary>
    public void fillItems()
	{
		// Holds only the list most recently returned by CreateRandomList. Each CreateRandomElement
		// call below adds to whichever list this points at, so an element line moved past the next
		// CreateRandomList would end up in the wrong list.
		RandomList list6;
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// call on that null then throws before any list is made, so the object must be present and
		// active first. The component is looked up once and reused for every call after this.
		RandomSelection component = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
		// Each item list passes "Items" and "Item" as its second and third strings. MoneyTier's
		// entries name MoneyTier1 to MoneyTier3 before those lists are created below, so the order
		// of creation here need not follow the order in which names refer to one another.
		list6 = component.CreateRandomList("MoneyTier", "Items", "Item");
		// The tier numbers are read from fields on the component rather than written as literals,
		// so every top-level tiered list in this method shares one split. Changing tier1Standard
		// changes MoneyTier, ItemAny, Health, Weapon and the rest at once.
		component.CreateRandomElement(list6, "MoneyTier1", component.tier1Standard);
		component.CreateRandomElement(list6, "MoneyTier2", component.tier2Standard);
		component.CreateRandomElement(list6, "MoneyTier3", component.tier3Standard);
		// The integers here add up to 17 + 2 + 1 = 20, so MoneyAmt1 holds 17 of 20 parts,
		// MoneyAmt2 holds 2 and MoneyAmt3 holds 1.
		list6 = component.CreateRandomList("MoneyTier1", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt1", 17);
		component.CreateRandomElement(list6, "MoneyAmt2", 2);
		component.CreateRandomElement(list6, "MoneyAmt3", 1);
		// 5 + 5 + 2 = 12 parts, with MoneyAmt1 and MoneyAmt2 holding 5 each.
		list6 = component.CreateRandomList("MoneyTier10", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt1", 5);
		component.CreateRandomElement(list6, "MoneyAmt2", 5);
		component.CreateRandomElement(list6, "MoneyAmt3", 2);
		// 14 + 4 + 2 = 20 parts. This list starts at MoneyAmt2 and reaches up to MoneyAmt4.
		list6 = component.CreateRandomList("MoneyTier11", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt2", 14);
		component.CreateRandomElement(list6, "MoneyAmt3", 4);
		component.CreateRandomElement(list6, "MoneyAmt4", 2);
		list6 = component.CreateRandomList("MoneyTier12", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt2", 4);
		component.CreateRandomElement(list6, "MoneyAmt2", 14);
		component.CreateRandomElement(list6, "MoneyAmt3", 2);
		// Only two entries, 14 + 3 = 17 parts, so MoneyAmt3 holds 14 of them.
		list6 = component.CreateRandomList("MoneyTier13", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt3", 14);
		component.CreateRandomElement(list6, "MoneyAmt4", 3);
		// MoneyTier2 and MoneyTier3, which MoneyTier names, lean toward higher MoneyAmt names.
		// Here MoneyAmt3 outweighs MoneyAmt4 by 5 to 1, and in the next list MoneyAmt4 outweighs
		// MoneyAmt5 by 4 to 2.
		list6 = component.CreateRandomList("MoneyTier2", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt3", 5);
		component.CreateRandomElement(list6, "MoneyAmt4", 1);
		list6 = component.CreateRandomList("MoneyTier3", "Items", "Item");
		component.CreateRandomElement(list6, "MoneyAmt4", 4);
		component.CreateRandomElement(list6, "MoneyAmt5", 2);
		// ItemAny has the same shape as MoneyTier: three entries naming ItemTier1 to ItemTier3,
		// with the component's three tier values.
		list6 = component.CreateRandomList("ItemAny", "Items", "Item");
		component.CreateRandomElement(list6, "ItemTier1", component.tier1Standard);
		component.CreateRandomElement(list6, "ItemTier2", component.tier2Standard);
		component.CreateRandomElement(list6, "ItemTier3", component.tier3Standard);
		// Mixes list names with an item name. Health1 and Supplies1 are lists created below, while
		// Rock is not created as a list. Parts are 9 + 3 + 1 = 13, so Health1 holds 9 of 13 and
		// Rock holds 1.
		list6 = component.CreateRandomList("ItemTier1", "Items", "Item");
		component.CreateRandomElement(list6, "Health1", 9);
		component.CreateRandomElement(list6, "Supplies1", 3);
		component.CreateRandomElement(list6, "Rock", 1);
		// Five entries at 3 each, 15 parts, so each holds an equal share. WeaponMod names the flat
		// four-item list further down, not a tier of a family.
		list6 = component.CreateRandomList("ItemTier2", "Items", "Item");
		component.CreateRandomElement(list6, "Health2", 3);
		component.CreateRandomElement(list6, "Weapon2", 3);
		component.CreateRandomElement(list6, "Armor2", 3);
		component.CreateRandomElement(list6, "Supplies2", 3);
		component.CreateRandomElement(list6, "WeaponMod", 3);
		// Same shape as ItemTier2 one tier up. WeaponMod appears in both, so it is not tied to a
		// tier.
		list6 = component.CreateRandomList("ItemTier3", "Items", "Item");
		component.CreateRandomElement(list6, "Health3", 3);
		component.CreateRandomElement(list6, "Weapon3", 3);
		component.CreateRandomElement(list6, "Armor3", 3);
		component.CreateRandomElement(list6, "Supplies3", 3);
		component.CreateRandomElement(list6, "WeaponMod", 3);
		// Health starts the run of family blocks: a top-level list over Health1 to Health3,
		// followed by each tier list. Health1 to Health3 are also named from ItemTier1 to
		// ItemTier3 above, so editing a tier list here changes the list those entries name as
		// well.
		list6 = component.CreateRandomList("Health", "Items", "Item");
		component.CreateRandomElement(list6, "Health1", component.tier1Standard);
		component.CreateRandomElement(list6, "Health2", component.tier2Standard);
		component.CreateRandomElement(list6, "Health3", component.tier3Standard);
		// The Health tier lists name the Food, Medical, Drugs and Alcohol tier lists created
		// below, which gives three levels of names from ItemAny down to an item.
		list6 = component.CreateRandomList("Health1", "Items", "Item");
		component.CreateRandomElement(list6, "Food1", 3);
		component.CreateRandomElement(list6, "Drugs1", 3);
		component.CreateRandomElement(list6, "Alcohol1", 3);
		list6 = component.CreateRandomList("Health2", "Items", "Item");
		component.CreateRandomElement(list6, "Food2", 3);
		component.CreateRandomElement(list6, "Medical2", 3);
		component.CreateRandomElement(list6, "Drugs2", 3);
		component.CreateRandomElement(list6, "Alcohol2", 3);
		list6 = component.CreateRandomList("Health3", "Items", "Item");
		component.CreateRandomElement(list6, "Food3", 3);
		component.CreateRandomElement(list6, "Medical3", 3);
		component.CreateRandomElement(list6, "Drugs3", 3);
		component.CreateRandomElement(list6, "Alcohol3", 3);
		// Each Weapon tier holds the matching Gun, Melee and OneUseWeapon tier list at 3 each, an
		// even three-way split.
		list6 = component.CreateRandomList("Weapon", "Items", "Item");
		component.CreateRandomElement(list6, "Weapon1", component.tier1Standard);
		component.CreateRandomElement(list6, "Weapon2", component.tier2Standard);
		component.CreateRandomElement(list6, "Weapon3", component.tier3Standard);
		list6 = component.CreateRandomList("Weapon1", "Items", "Item");
		component.CreateRandomElement(list6, "Gun1", 3);
		component.CreateRandomElement(list6, "Melee1", 3);
		component.CreateRandomElement(list6, "OneUseWeapon1", 3);
		list6 = component.CreateRandomList("Weapon2", "Items", "Item");
		component.CreateRandomElement(list6, "Gun2", 3);
		component.CreateRandomElement(list6, "Melee2", 3);
		component.CreateRandomElement(list6, "OneUseWeapon2", 3);
		list6 = component.CreateRandomList("Weapon3", "Items", "Item");
		component.CreateRandomElement(list6, "Gun3", 3);
		component.CreateRandomElement(list6, "Melee3", 3);
		component.CreateRandomElement(list6, "OneUseWeapon3", 3);
		// The Armor tier lists hold item names directly, one or two each. CodPiece is the only
		// entry of Armor1, and it also appears in Sex2 and Sex3.
		list6 = component.CreateRandomList("Armor", "Items", "Item");
		component.CreateRandomElement(list6, "Armor1", component.tier1Standard);
		component.CreateRandomElement(list6, "Armor2", component.tier2Standard);
		component.CreateRandomElement(list6, "Armor3", component.tier3Standard);
		list6 = component.CreateRandomList("Armor1", "Items", "Item");
		component.CreateRandomElement(list6, "CodPiece", 3);
		list6 = component.CreateRandomList("Armor2", "Items", "Item");
		component.CreateRandomElement(list6, "BraceletStrength", 3);
		component.CreateRandomElement(list6, "HardHat", 3);
		list6 = component.CreateRandomList("Armor3", "Items", "Item");
		component.CreateRandomElement(list6, "BulletproofVest", 3);
		// Supplies1 to Supplies3 are named here and also from ItemTier1 to ItemTier3, so both
		// paths lead to the same tier lists.
		list6 = component.CreateRandomList("Supplies", "Items", "Item");
		component.CreateRandomElement(list6, "Supplies1", component.tier1Standard);
		component.CreateRandomElement(list6, "Supplies2", component.tier2Standard);
		component.CreateRandomElement(list6, "Supplies3", component.tier3Standard);
		// 2 + 4 + 5 + 3 + 4 = 18 parts. Science1 holds the largest share, 5 of 18. Junk names the
		// two-entry list further down rather than an item.
		list6 = component.CreateRandomList("Supplies1", "Items", "Item");
		component.CreateRandomElement(list6, "Everyday1", 2);
		component.CreateRandomElement(list6, "Tool1", 4);
		component.CreateRandomElement(list6, "Science1", 5);
		component.CreateRandomElement(list6, "Tech1", 3);
		component.CreateRandomElement(list6, "Junk", 4);
		// Three tier-2 lists at 3 each. Unlike Supplies1 and Supplies3, this one has no entry from
		// the Everyday, Sex or Weird families.
		list6 = component.CreateRandomList("Supplies2", "Items", "Item");
		component.CreateRandomElement(list6, "Tool2", 3);
		component.CreateRandomElement(list6, "Science2", 3);
		component.CreateRandomElement(list6, "Tech2", 3);
		// Five entries at 3 each. Sex3 and Weird3 name tier lists from the Sex and Weird families
		// created below.
		list6 = component.CreateRandomList("Supplies3", "Items", "Item");
		component.CreateRandomElement(list6, "Tool3", 3);
		component.CreateRandomElement(list6, "Science3", 3);
		component.CreateRandomElement(list6, "Tech3", 3);
		component.CreateRandomElement(list6, "Sex3", 3);
		component.CreateRandomElement(list6, "Weird3", 3);
		// WeaponMod is a flat list of four item names with no tier lists of its own. ItemTier2,
		// ItemTier3 and SoldierSpecialInv all name it.
		list6 = component.CreateRandomList("WeaponMod", "Items", "Item");
		component.CreateRandomElement(list6, "Silencer", 3);
		component.CreateRandomElement(list6, "AccuracyMod", 3);
		component.CreateRandomElement(list6, "AmmoCapacityMod", 3);
		component.CreateRandomElement(list6, "RateOfFireMod", 3);
		// Two item names at 3 each, an even split.
		list6 = component.CreateRandomList("Keys", "Items", "Item");
		component.CreateRandomElement(list6, "Key", 3);
		component.CreateRandomElement(list6, "KeyCard", 3);
		// Holds item names only. Rock also appears directly in ItemTier1, so this name sits in two
		// lists.
		list6 = component.CreateRandomList("Junk", "Items", "Item");
		component.CreateRandomElement(list6, "BananaPeel", 3);
		component.CreateRandomElement(list6, "Rock", 3);
		// Food is named directly by ShopkeeperSpecialInv and ClerkSpecialInv. Food1 to Food3 are
		// named by the Health tiers and by RandomItemsEveryLevelHealing.
		list6 = component.CreateRandomList("Food", "Items", "Item");
		component.CreateRandomElement(list6, "Food1", component.tier1Standard);
		component.CreateRandomElement(list6, "Food2", component.tier2Standard);
		component.CreateRandomElement(list6, "Food3", component.tier3Standard);
		list6 = component.CreateRandomList("Food1", "Items", "Item");
		component.CreateRandomElement(list6, "Banana", 3);
		component.CreateRandomElement(list6, "Fud", 3);
		list6 = component.CreateRandomList("Food2", "Items", "Item");
		component.CreateRandomElement(list6, "BaconCheeseburger", 3);
		component.CreateRandomElement(list6, "HamSandwich", 3);
		// Food2 and Food3 share BaconCheeseburger, and in Food3 it is the only entry.
		list6 = component.CreateRandomList("Food3", "Items", "Item");
		component.CreateRandomElement(list6, "BaconCheeseburger", 3);
		// Medical1 to Medical3 are also named by the Health tiers and, for Medical2, by
		// ShopkeeperSpecialInv.
		list6 = component.CreateRandomList("Medical", "Items", "Item");
		component.CreateRandomElement(list6, "Medical1", component.tier1Standard);
		component.CreateRandomElement(list6, "Medical2", component.tier2Standard);
		component.CreateRandomElement(list6, "Medical3", component.tier3Standard);
		// HamSandwich also appears in Food2. Medical2 and Medical3 each hold only FirstAidKit.
		list6 = component.CreateRandomList("Medical1", "Items", "Item");
		component.CreateRandomElement(list6, "HamSandwich", 3);
		list6 = component.CreateRandomList("Medical2", "Items", "Item");
		component.CreateRandomElement(list6, "FirstAidKit", 3);
		list6 = component.CreateRandomList("Medical3", "Items", "Item");
		component.CreateRandomElement(list6, "FirstAidKit", 3);
		// Drugs as a whole is named by DrugDealerSpecialInv, and its tier lists are also named by
		// the Health tiers.
		list6 = component.CreateRandomList("Drugs", "Items", "Item");
		component.CreateRandomElement(list6, "Drugs1", component.tier1Standard);
		component.CreateRandomElement(list6, "Drugs2", component.tier2Standard);
		component.CreateRandomElement(list6, "Drugs3", component.tier3Standard);
		// Syringe appears in Drugs1, Drugs2 and all three Science tiers. Cigarettes appears here
		// and in Everyday1 to Everyday3.
		list6 = component.CreateRandomList("Drugs1", "Items", "Item");
		component.CreateRandomElement(list6, "Syringe", 3);
		component.CreateRandomElement(list6, "Cigarettes", 3);
		list6 = component.CreateRandomList("Drugs2", "Items", "Item");
		component.CreateRandomElement(list6, "Syringe", 3);
		component.CreateRandomElement(list6, "Steroids", 3);
		component.CreateRandomElement(list6, "Cocaine", 3);
		component.CreateRandomElement(list6, "ElectroPill", 3);
		// Six item names at 3 each, 18 parts, so each holds 3.
		list6 = component.CreateRandomList("Drugs3", "Items", "Item");
		component.CreateRandomElement(list6, "CritterUpper", 3);
		component.CreateRandomElement(list6, "CyanidePill", 3);
		component.CreateRandomElement(list6, "Antidote", 3);
		component.CreateRandomElement(list6, "Giantizer", 3);
		component.CreateRandomElement(list6, "Shrinker", 3);
		component.CreateRandomElement(list6, "RagePoison", 3);
		// Alcohol's entries cover Alcohol1 and Alcohol2. Alcohol3, created below, is named by
		// Health3.
		list6 = component.CreateRandomList("Alcohol", "Items", "Item");
		component.CreateRandomElement(list6, "Alcohol1", component.tier1Standard);
		component.CreateRandomElement(list6, "Alcohol2", component.tier2Standard);
		list6 = component.CreateRandomList("Alcohol1", "Items", "Item");
		component.CreateRandomElement(list6, "Beer", 3);
		list6 = component.CreateRandomList("Alcohol2", "Items", "Item");
		component.CreateRandomElement(list6, "Whiskey", 3);
		list6 = component.CreateRandomList("Alcohol3", "Items", "Item");
		component.CreateRandomElement(list6, "Whiskey", 3);
		// The Gun tiers grow from one name in Gun1 to five in Gun2 and four in Gun3, all at 3
		// each. Gun1 to Gun3 are also named by the Weapon tiers, ShopkeeperSpecialInv,
		// SoldierSpecialInv and RandomItemsEveryLevelGun.
		list6 = component.CreateRandomList("Gun", "Items", "Item");
		component.CreateRandomElement(list6, "Gun1", component.tier1Standard);
		component.CreateRandomElement(list6, "Gun2", component.tier2Standard);
		component.CreateRandomElement(list6, "Gun3", component.tier3Standard);
		list6 = component.CreateRandomList("Gun1", "Items", "Item");
		component.CreateRandomElement(list6, "Pistol", 3);
		list6 = component.CreateRandomList("Gun2", "Items", "Item");
		component.CreateRandomElement(list6, "MachineGun", 3);
		component.CreateRandomElement(list6, "Revolver", 3);
		component.CreateRandomElement(list6, "Shotgun", 3);
		component.CreateRandomElement(list6, "TranquilizerGun", 3);
		component.CreateRandomElement(list6, "Taser", 3);
		list6 = component.CreateRandomList("Gun3", "Items", "Item");
		component.CreateRandomElement(list6, "RocketLauncher", 3);
		component.CreateRandomElement(list6, "Flamethrower", 3);
		component.CreateRandomElement(list6, "LeafBlower", 3);
		component.CreateRandomElement(list6, "FireExtinguisher", 3);
		// Melee1 to Melee3 are also named by the Weapon tiers, ShopkeeperSpecialInv and
		// RandomItemsEveryLevelMelee. Each tier holds between one and three item names at 3.
		list6 = component.CreateRandomList("Melee", "Items", "Item");
		component.CreateRandomElement(list6, "Melee1", component.tier1Standard);
		component.CreateRandomElement(list6, "Melee2", component.tier2Standard);
		component.CreateRandomElement(list6, "Melee3", component.tier3Standard);
		list6 = component.CreateRandomList("Melee1", "Items", "Item");
		component.CreateRandomElement(list6, "Knife", 3);
		component.CreateRandomElement(list6, "BaseballBat", 3);
		list6 = component.CreateRandomList("Melee2", "Items", "Item");
		component.CreateRandomElement(list6, "Axe", 3);
		component.CreateRandomElement(list6, "Crowbar", 3);
		component.CreateRandomElement(list6, "Sword", 3);
		list6 = component.CreateRandomList("Melee3", "Items", "Item");
		component.CreateRandomElement(list6, "Sledgehammer", 3);
		// OneUseWeapon1 holds five grenade names, OneUseWeapon2 holds three trap and mine names,
		// and OneUseWeapon3 holds one.
		list6 = component.CreateRandomList("OneUseWeapon", "Items", "Item");
		component.CreateRandomElement(list6, "OneUseWeapon1", component.tier1Standard);
		component.CreateRandomElement(list6, "OneUseWeapon2", component.tier2Standard);
		component.CreateRandomElement(list6, "OneUseWeapon3", component.tier3Standard);
		list6 = component.CreateRandomList("OneUseWeapon1", "Items", "Item");
		component.CreateRandomElement(list6, "GrenadeEMP", 3);
		component.CreateRandomElement(list6, "Grenade", 3);
		component.CreateRandomElement(list6, "GrenadeKnocker", 3);
		component.CreateRandomElement(list6, "GrenadeDizzy", 3);
		component.CreateRandomElement(list6, "GrenadeWarp", 3);
		// LandMine is in both OneUseWeapon2 and OneUseWeapon3, and it is the only entry of the
		// second.
		list6 = component.CreateRandomList("OneUseWeapon2", "Items", "Item");
		component.CreateRandomElement(list6, "BearTrap", 3);
		component.CreateRandomElement(list6, "ParalyzerTrap", 3);
		component.CreateRandomElement(list6, "LandMine", 3);
		list6 = component.CreateRandomList("OneUseWeapon3", "Items", "Item");
		component.CreateRandomElement(list6, "LandMine", 3);
		// Everyday has a single tier entry, Everyday1. Everyday2 and Everyday3 are created below
		// with Cigarettes as their one entry.
		list6 = component.CreateRandomList("Everyday", "Items", "Item");
		component.CreateRandomElement(list6, "Everyday1", component.tier1Standard);
		// Everyday1 is also named by Supplies1 and ShopkeeperSpecialInv.
		list6 = component.CreateRandomList("Everyday1", "Items", "Item");
		component.CreateRandomElement(list6, "CigaretteLighter", 3);
		component.CreateRandomElement(list6, "Cigarettes", 3);
		list6 = component.CreateRandomList("Everyday2", "Items", "Item");
		component.CreateRandomElement(list6, "Cigarettes", 3);
		list6 = component.CreateRandomList("Everyday3", "Items", "Item");
		component.CreateRandomElement(list6, "Cigarettes", 3);
		// The Tool tiers are also named by Supplies1 to Supplies3, and Tool1 to Tool3 by
		// ShopkeeperSpecialInv at 1 each.
		list6 = component.CreateRandomList("Tool", "Items", "Item");
		component.CreateRandomElement(list6, "Tool1", component.tier1Standard);
		component.CreateRandomElement(list6, "Tool2", component.tier2Standard);
		component.CreateRandomElement(list6, "Tool3", component.tier3Standard);
		list6 = component.CreateRandomList("Tool1", "Items", "Item");
		component.CreateRandomElement(list6, "Lockpick", 3);
		component.CreateRandomElement(list6, "SafeBuster", 3);
		component.CreateRandomElement(list6, "Wrench", 3);
		list6 = component.CreateRandomList("Tool2", "Items", "Item");
		component.CreateRandomElement(list6, "MiniFridge", 3);
		component.CreateRandomElement(list6, "FriendPhone", 3);
		component.CreateRandomElement(list6, "OilContainer", 3);
		list6 = component.CreateRandomList("Tool3", "Items", "Item");
		component.CreateRandomElement(list6, "FoodProcessor", 3);
		// Each Science tier list holds only Syringe, so all three tier names lead to the same item
		// name.
		list6 = component.CreateRandomList("Science", "Items", "Item");
		component.CreateRandomElement(list6, "Science1", component.tier1Standard);
		component.CreateRandomElement(list6, "Science2", component.tier2Standard);
		component.CreateRandomElement(list6, "Science3", component.tier3Standard);
		list6 = component.CreateRandomList("Science1", "Items", "Item");
		component.CreateRandomElement(list6, "Syringe", 3);
		list6 = component.CreateRandomList("Science2", "Items", "Item");
		component.CreateRandomElement(list6, "Syringe", 3);
		list6 = component.CreateRandomList("Science3", "Items", "Item");
		component.CreateRandomElement(list6, "Syringe", 3);
		// Tech lists two tier entries. Tech3, created below, is named by Supplies3 rather than by
		// Tech.
		list6 = component.CreateRandomList("Tech", "Items", "Item");
		component.CreateRandomElement(list6, "Tech1", component.tier1Standard);
		component.CreateRandomElement(list6, "Tech2", component.tier2Standard);
		list6 = component.CreateRandomList("Tech1", "Items", "Item");
		component.CreateRandomElement(list6, "HackingTool", 3);
		list6 = component.CreateRandomList("Tech2", "Items", "Item");
		component.CreateRandomElement(list6, "Translator", 3);
		list6 = component.CreateRandomList("Tech3", "Items", "Item");
		component.CreateRandomElement(list6, "Translator", 3);
		// Sex1 holds Condom, while Sex2 and Sex3 both hold only CodPiece.
		list6 = component.CreateRandomList("Sex", "Items", "Item");
		component.CreateRandomElement(list6, "Sex1", component.tier1Standard);
		component.CreateRandomElement(list6, "Sex2", component.tier2Standard);
		component.CreateRandomElement(list6, "Sex3", component.tier3Standard);
		list6 = component.CreateRandomList("Sex1", "Items", "Item");
		component.CreateRandomElement(list6, "Condom", 3);
		list6 = component.CreateRandomList("Sex2", "Items", "Item");
		component.CreateRandomElement(list6, "CodPiece", 3);
		list6 = component.CreateRandomList("Sex3", "Items", "Item");
		component.CreateRandomElement(list6, "CodPiece", 3);
		// Weird1 and Weird3 each hold a single entry named Empty at 9. Only Weird2 holds other
		// names, Necronomicon and BooUrn at 3 each.
		list6 = component.CreateRandomList("Weird", "Items", "Item");
		component.CreateRandomElement(list6, "Weird1", component.tier1Standard);
		component.CreateRandomElement(list6, "Weird2", component.tier2Standard);
		component.CreateRandomElement(list6, "Weird3", component.tier3Standard);
		list6 = component.CreateRandomList("Weird1", "Items", "Item");
		component.CreateRandomElement(list6, "Empty", 9);
		list6 = component.CreateRandomList("Weird2", "Items", "Item");
		component.CreateRandomElement(list6, "Necronomicon", 3);
		component.CreateRandomElement(list6, "BooUrn", 3);
		list6 = component.CreateRandomList("Weird3", "Items", "Item");
		component.CreateRandomElement(list6, "Empty", 9);
		// The three Contents lists pass "StatusEffects" and "StatusEffect" instead of the item
		// strings, and no other list here does. Their entries are status names such as Poisoned,
		// not item or list names. This one has eight entries at 3, 24 parts, 3 each.
		list6 = component.CreateRandomList("FlaskContents", "StatusEffects", "StatusEffect");
		component.CreateRandomElement(list6, "Poisoned", 3);
		component.CreateRandomElement(list6, "Drunk", 3);
		component.CreateRandomElement(list6, "Slow", 3);
		component.CreateRandomElement(list6, "Fast", 3);
		component.CreateRandomElement(list6, "Strength", 3);
		component.CreateRandomElement(list6, "Weak", 3);
		component.CreateRandomElement(list6, "Paralyzed", 3);
		component.CreateRandomElement(list6, "Accurate", 3);
		// Ten entries, 30 parts. Poisoned, Slow, Fast, Strength and Weak also appear in
		// FlaskContents.
		list6 = component.CreateRandomList("SyringeContents", "StatusEffects", "StatusEffect");
		component.CreateRandomElement(list6, "Poisoned", 3);
		component.CreateRandomElement(list6, "RegenerateHealth", 3);
		component.CreateRandomElement(list6, "Slow", 3);
		component.CreateRandomElement(list6, "Fast", 3);
		component.CreateRandomElement(list6, "Strength", 3);
		component.CreateRandomElement(list6, "Weak", 3);
		component.CreateRandomElement(list6, "Acid", 3);
		component.CreateRandomElement(list6, "Invincible", 3);
		component.CreateRandomElement(list6, "Invisible", 3);
		component.CreateRandomElement(list6, "Confused", 3);
		// Nine entries at 3, 27 parts. It shares RegenerateHealth, Invincible and Invisible with
		// SyringeContents, and Fast, Strength and Accurate with both other Contents lists.
		list6 = component.CreateRandomList("CocktailContents", "StatusEffects", "StatusEffect");
		component.CreateRandomElement(list6, "RegenerateHealth", 3);
		component.CreateRandomElement(list6, "Fast", 3);
		component.CreateRandomElement(list6, "Strength", 3);
		component.CreateRandomElement(list6, "Invincible", 3);
		component.CreateRandomElement(list6, "Invisible", 3);
		component.CreateRandomElement(list6, "Giant", 3);
		component.CreateRandomElement(list6, "Resurrection", 3);
		component.CreateRandomElement(list6, "AlwaysCrit", 3);
		component.CreateRandomElement(list6, "Accurate", 3);
		// Ten item names at 1 each, so each holds 1 of 10 parts. None of these names appears in
		// any other list here.
		list6 = component.CreateRandomList("QuestRetrieveItem", "Items", "Item");
		component.CreateRandomElement(list6, "Blueprints", 1);
		component.CreateRandomElement(list6, "Briefcase", 1);
		component.CreateRandomElement(list6, "CircuitBoard", 1);
		component.CreateRandomElement(list6, "Evidence", 1);
		component.CreateRandomElement(list6, "HardDrive", 1);
		component.CreateRandomElement(list6, "IncriminatingPhoto", 1);
		component.CreateRandomElement(list6, "MacguffinMuffin", 1);
		component.CreateRandomElement(list6, "SignedBaseball", 1);
		component.CreateRandomElement(list6, "Tooth", 1);
		component.CreateRandomElement(list6, "Will", 1);
		// Names five reward lists at 3 each, and each is created right after this one. Four of
		// them hold one item at 9, so that item is their only entry. WeaponModReward holds the
		// four WeaponMod names at 9 each, 36 parts.
		list6 = component.CreateRandomList("QuestRewardItem", "Items", "Item");
		component.CreateRandomElement(list6, "HealthReward", 3);
		component.CreateRandomElement(list6, "WeaponReward", 3);
		component.CreateRandomElement(list6, "ArmorReward", 3);
		component.CreateRandomElement(list6, "SuppliesReward", 3);
		component.CreateRandomElement(list6, "WeaponModReward", 3);
		list6 = component.CreateRandomList("HealthReward", "Items", "Item");
		component.CreateRandomElement(list6, "FirstAidKit", 9);
		list6 = component.CreateRandomList("WeaponReward", "Items", "Item");
		component.CreateRandomElement(list6, "BaseballBat", 9);
		list6 = component.CreateRandomList("ArmorReward", "Items", "Item");
		component.CreateRandomElement(list6, "BulletproofVest", 9);
		list6 = component.CreateRandomList("SuppliesReward", "Items", "Item");
		component.CreateRandomElement(list6, "HackingTool", 9);
		list6 = component.CreateRandomList("WeaponModReward", "Items", "Item");
		component.CreateRandomElement(list6, "AccuracyMod", 9);
		component.CreateRandomElement(list6, "AmmoCapacityMod", 9);
		component.CreateRandomElement(list6, "RateOfFireMod", 9);
		component.CreateRandomElement(list6, "Silencer", 9);
		// 81 entries at 1 each, so each holds 1 of 81 parts. Every entry is an item name rather
		// than the name of a list built here. RandomItemsEveryLevelTool names this list at the end
		// of the method.
		list6 = component.CreateRandomList("DefaultChallenge", "Items", "Item");
		component.CreateRandomElement(list6, "RocketLauncher", 1);
		component.CreateRandomElement(list6, "MachineGun", 1);
		component.CreateRandomElement(list6, "Revolver", 1);
		component.CreateRandomElement(list6, "Flamethrower", 1);
		component.CreateRandomElement(list6, "Shotgun", 1);
		component.CreateRandomElement(list6, "Grenade", 1);
		component.CreateRandomElement(list6, "LandMine", 1);
		component.CreateRandomElement(list6, "Sledgehammer", 1);
		component.CreateRandomElement(list6, "Sword", 1);
		component.CreateRandomElement(list6, "BulletproofVest", 1);
		component.CreateRandomElement(list6, "HardHat", 1);
		component.CreateRandomElement(list6, "GasMask", 1);
		component.CreateRandomElement(list6, "BraceletStrength", 1);
		component.CreateRandomElement(list6, "HackingTool", 1);
		component.CreateRandomElement(list6, "Lockpick", 1);
		component.CreateRandomElement(list6, "AccuracyMod", 1);
		component.CreateRandomElement(list6, "AmmoCapacityMod", 1);
		component.CreateRandomElement(list6, "RateOfFireMod", 1);
		component.CreateRandomElement(list6, "Silencer", 1);
		component.CreateRandomElement(list6, "CritterUpper", 1);
		component.CreateRandomElement(list6, "ElectroPill", 1);
		component.CreateRandomElement(list6, "Giantizer", 1);
		component.CreateRandomElement(list6, "KillerThrower", 1);
		component.CreateRandomElement(list6, "RagePoison", 1);
		component.CreateRandomElement(list6, "ResurrectionShampoo", 1);
		component.CreateRandomElement(list6, "AmmoProcessor", 1);
		component.CreateRandomElement(list6, "AmmoStealer", 1);
		component.CreateRandomElement(list6, "ArmorDurabilityDoubler", 1);
		component.CreateRandomElement(list6, "Boombox", 1);
		component.CreateRandomElement(list6, "CubeOfLampey", 1);
		component.CreateRandomElement(list6, "FoodProcessor", 1);
		component.CreateRandomElement(list6, "FourLeafClover", 1);
		component.CreateRandomElement(list6, "FreeItemVoucher", 1);
		component.CreateRandomElement(list6, "FreezeRay", 1);
		component.CreateRandomElement(list6, "Haterator", 1);
		component.CreateRandomElement(list6, "WalkieTalkie", 1);
		component.CreateRandomElement(list6, "HearingBlocker", 1);
		component.CreateRandomElement(list6, "HologramItem", 1);
		component.CreateRandomElement(list6, "Hypnotizer", 1);
		component.CreateRandomElement(list6, "Hypnotizer2", 1);
		component.CreateRandomElement(list6, "KillProfiter", 1);
		component.CreateRandomElement(list6, "MeleeDurabilityDoubler", 1);
		component.CreateRandomElement(list6, "MiniFridge", 1);
		component.CreateRandomElement(list6, "QuickEscapeTeleporter", 1);
		component.CreateRandomElement(list6, "SafeBuster", 1);
		component.CreateRandomElement(list6, "SlaveHelmetRemover", 1);
		component.CreateRandomElement(list6, "TimeBomb", 1);
		component.CreateRandomElement(list6, "ExplosiveStimulator", 1);
		component.CreateRandomElement(list6, "Fireworks", 1);
		component.CreateRandomElement(list6, "WallBypasser", 1);
		component.CreateRandomElement(list6, "BodySwapper", 1);
		component.CreateRandomElement(list6, "WindowCutter", 1);
		component.CreateRandomElement(list6, "Cologne", 1);
		component.CreateRandomElement(list6, "Shrinker", 1);
		component.CreateRandomElement(list6, "ShrinkRay", 1);
		component.CreateRandomElement(list6, "DoorDetonator", 1);
		component.CreateRandomElement(list6, "FriendPhone", 1);
		component.CreateRandomElement(list6, "MonkeyBarrel", 1);
		component.CreateRandomElement(list6, "BearTrap", 1);
		component.CreateRandomElement(list6, "CardboardBox", 1);
		component.CreateRandomElement(list6, "IdentifyWand", 1);
		component.CreateRandomElement(list6, "GhostBlaster", 1);
		component.CreateRandomElement(list6, "OilContainer", 1);
		component.CreateRandomElement(list6, "GrenadeEMP", 1);
		component.CreateRandomElement(list6, "GrenadeDizzy", 1);
		component.CreateRandomElement(list6, "GrenadeWarp", 1);
		component.CreateRandomElement(list6, "HiringVoucher", 1);
		component.CreateRandomElement(list6, "CyanidePill", 1);
		component.CreateRandomElement(list6, "Antidote", 1);
		component.CreateRandomElement(list6, "KillProfiterAmmo", 1);
		component.CreateRandomElement(list6, "KillProfiterHealth", 1);
		component.CreateRandomElement(list6, "Blindenizer", 1);
		component.CreateRandomElement(list6, "MemoryEraser", 1);
		component.CreateRandomElement(list6, "ParalyzerTrap", 1);
		component.CreateRandomElement(list6, "WaterPistol", 1);
		component.CreateRandomElement(list6, "LeafBlower", 1);
		component.CreateRandomElement(list6, "FireExtinguisher", 1);
		component.CreateRandomElement(list6, "Necronomicon", 1);
		component.CreateRandomElement(list6, "BooUrn", 1);
		component.CreateRandomElement(list6, "MolotovCocktail", 1);
		component.CreateRandomElement(list6, "Shuriken", 1);
		// 80 entries, with the same names as DefaultChallenge apart from HiringVoucher, which
		// appears only there, and with Fireworks and ExplosiveStimulator in swapped order. Nearly
		// all carry 3 rather than 1. The two lists are separate call sequences, so an edit to one
		// does not carry over to the other.
		list6 = component.CreateRandomList("ShopkeeperRewards", "Items", "Item");
		component.CreateRandomElement(list6, "RocketLauncher", 3);
		component.CreateRandomElement(list6, "MachineGun", 3);
		component.CreateRandomElement(list6, "Revolver", 3);
		component.CreateRandomElement(list6, "Flamethrower", 3);
		component.CreateRandomElement(list6, "Shotgun", 3);
		component.CreateRandomElement(list6, "Grenade", 3);
		component.CreateRandomElement(list6, "LandMine", 3);
		component.CreateRandomElement(list6, "Sledgehammer", 3);
		component.CreateRandomElement(list6, "Sword", 3);
		component.CreateRandomElement(list6, "BulletproofVest", 3);
		component.CreateRandomElement(list6, "HardHat", 3);
		component.CreateRandomElement(list6, "GasMask", 3);
		component.CreateRandomElement(list6, "BraceletStrength", 3);
		component.CreateRandomElement(list6, "HackingTool", 3);
		component.CreateRandomElement(list6, "Lockpick", 3);
		component.CreateRandomElement(list6, "AccuracyMod", 3);
		component.CreateRandomElement(list6, "AmmoCapacityMod", 3);
		component.CreateRandomElement(list6, "RateOfFireMod", 3);
		component.CreateRandomElement(list6, "Silencer", 3);
		component.CreateRandomElement(list6, "CritterUpper", 3);
		component.CreateRandomElement(list6, "ElectroPill", 3);
		component.CreateRandomElement(list6, "Giantizer", 3);
		component.CreateRandomElement(list6, "KillerThrower", 3);
		component.CreateRandomElement(list6, "RagePoison", 3);
		component.CreateRandomElement(list6, "ResurrectionShampoo", 3);
		component.CreateRandomElement(list6, "AmmoProcessor", 3);
		component.CreateRandomElement(list6, "AmmoStealer", 3);
		component.CreateRandomElement(list6, "ArmorDurabilityDoubler", 3);
		component.CreateRandomElement(list6, "Boombox", 3);
		component.CreateRandomElement(list6, "CubeOfLampey", 3);
		component.CreateRandomElement(list6, "FoodProcessor", 3);
		component.CreateRandomElement(list6, "FourLeafClover", 3);
		component.CreateRandomElement(list6, "FreeItemVoucher", 3);
		component.CreateRandomElement(list6, "FreezeRay", 3);
		component.CreateRandomElement(list6, "Haterator", 3);
		component.CreateRandomElement(list6, "WalkieTalkie", 3);
		component.CreateRandomElement(list6, "HearingBlocker", 3);
		component.CreateRandomElement(list6, "HologramItem", 3);
		component.CreateRandomElement(list6, "Hypnotizer", 3);
		component.CreateRandomElement(list6, "Hypnotizer2", 3);
		component.CreateRandomElement(list6, "KillProfiter", 3);
		component.CreateRandomElement(list6, "MeleeDurabilityDoubler", 3);
		component.CreateRandomElement(list6, "MiniFridge", 3);
		component.CreateRandomElement(list6, "QuickEscapeTeleporter", 3);
		component.CreateRandomElement(list6, "SafeBuster", 3);
		component.CreateRandomElement(list6, "SlaveHelmetRemover", 3);
		component.CreateRandomElement(list6, "TimeBomb", 3);
		component.CreateRandomElement(list6, "Fireworks", 3);
		component.CreateRandomElement(list6, "ExplosiveStimulator", 3);
		component.CreateRandomElement(list6, "WallBypasser", 3);
		component.CreateRandomElement(list6, "BodySwapper", 3);
		component.CreateRandomElement(list6, "WindowCutter", 3);
		component.CreateRandomElement(list6, "Cologne", 3);
		component.CreateRandomElement(list6, "Shrinker", 3);
		component.CreateRandomElement(list6, "ShrinkRay", 3);
		component.CreateRandomElement(list6, "DoorDetonator", 3);
		component.CreateRandomElement(list6, "FriendPhone", 3);
		component.CreateRandomElement(list6, "MonkeyBarrel", 3);
		component.CreateRandomElement(list6, "BearTrap", 3);
		component.CreateRandomElement(list6, "CardboardBox", 3);
		component.CreateRandomElement(list6, "IdentifyWand", 3);
		component.CreateRandomElement(list6, "GhostBlaster", 3);
		component.CreateRandomElement(list6, "OilContainer", 3);
		component.CreateRandomElement(list6, "GrenadeEMP", 3);
		component.CreateRandomElement(list6, "GrenadeDizzy", 3);
		component.CreateRandomElement(list6, "GrenadeWarp", 3);
		component.CreateRandomElement(list6, "CyanidePill", 3);
		component.CreateRandomElement(list6, "Antidote", 3);
		component.CreateRandomElement(list6, "KillProfiterAmmo", 3);
		component.CreateRandomElement(list6, "KillProfiterHealth", 3);
		component.CreateRandomElement(list6, "Blindenizer", 3);
		component.CreateRandomElement(list6, "MemoryEraser", 3);
		component.CreateRandomElement(list6, "ParalyzerTrap", 3);
		component.CreateRandomElement(list6, "WaterPistol", 3);
		component.CreateRandomElement(list6, "LeafBlower", 3);
		component.CreateRandomElement(list6, "FireExtinguisher", 3);
		component.CreateRandomElement(list6, "Necronomicon", 3);
		component.CreateRandomElement(list6, "BooUrn", 1);
		component.CreateRandomElement(list6, "MolotovCocktail", 3);
		component.CreateRandomElement(list6, "Shuriken", 3);
		// Mixes a top-level family list (Food) with tier lists from several families. Parts:
		// 10+5+3+2+3+2+2+2+1+2+1+1+1+1 = 36, so Food holds 10 of 36 and each Tool tier holds 1.
		list6 = component.CreateRandomList("ShopkeeperSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Food", 10);
		component.CreateRandomElement(list6, "Medical2", 5);
		component.CreateRandomElement(list6, "Gun1", 3);
		component.CreateRandomElement(list6, "Gun2", 2);
		component.CreateRandomElement(list6, "Melee1", 3);
		component.CreateRandomElement(list6, "Melee2", 2);
		component.CreateRandomElement(list6, "Armor1", 2);
		component.CreateRandomElement(list6, "Armor2", 2);
		component.CreateRandomElement(list6, "Armor3", 1);
		component.CreateRandomElement(list6, "Everyday1", 2);
		component.CreateRandomElement(list6, "Tech2", 1);
		component.CreateRandomElement(list6, "Tool1", 1);
		component.CreateRandomElement(list6, "Tool2", 1);
		component.CreateRandomElement(list6, "Tool3", 1);
		// Names the two shopkeeper lists just built: ShopkeeperSpecialInv at 5 and
		// ShopkeeperRewards at 7, 12 parts in all, so the rewards list holds 7 of 12.
		list6 = component.CreateRandomList("ShopkeeperMoneyRewardsSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "ShopkeeperSpecialInv", 5);
		component.CreateRandomElement(list6, "ShopkeeperRewards", 7);
		// DrugDealerSpecialInv and the ClerkSpecialInv list after it each hold one entry naming a
		// whole family list, Drugs and Food.
		list6 = component.CreateRandomList("DrugDealerSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Drugs", 3);
		list6 = component.CreateRandomList("ClerkSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Food", 5);
		// Alcohol and Cocktail at 3 each, 6 parts, an even split.
		list6 = component.CreateRandomList("BartenderSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Alcohol", 3);
		component.CreateRandomElement(list6, "Cocktail", 3);
		// 3 + 3 + 1 = 7 parts, so WeaponMod holds 1 of 7 and the two Gun tiers 3 each.
		list6 = component.CreateRandomList("SoldierSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Gun2", 3);
		component.CreateRandomElement(list6, "Gun3", 3);
		component.CreateRandomElement(list6, "WeaponMod", 1);
		list6 = component.CreateRandomList("GorillaSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Banana", 3);
		// Seven item names at 3 each. All of them except Crowbar, which comes from Melee2, also
		// appear in DefaultChallenge and ShopkeeperRewards.
		list6 = component.CreateRandomList("ThiefSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Crowbar", 3);
		component.CreateRandomElement(list6, "Lockpick", 3);
		component.CreateRandomElement(list6, "SafeBuster", 3);
		component.CreateRandomElement(list6, "CardboardBox", 3);
		component.CreateRandomElement(list6, "WallBypasser", 3);
		component.CreateRandomElement(list6, "WindowCutter", 3);
		component.CreateRandomElement(list6, "BodySwapper", 3);
		// 3 + 3 + 1 + 1 + 1 = 9 parts, so Cologne and Cocktail each hold 3 of 9.
		list6 = component.CreateRandomList("UpperCrusterSpecialInv", "Items", "Item");
		component.CreateRandomElement(list6, "Cologne", 3);
		component.CreateRandomElement(list6, "Cocktail", 3);
		component.CreateRandomElement(list6, "ResurrectionShampoo", 1);
		component.CreateRandomElement(list6, "BraceletStrength", 1);
		component.CreateRandomElement(list6, "FriendPhone", 1);
		// The three RandomItemsEveryLevel tier lists share the pattern 6, 4, 2 over tiers 1 to 3,
		// 12 parts: tier 1 holds half, tier 2 a third and tier 3 a sixth. These are literals, not
		// tier1Standard and the other tier fields, so changing those fields leaves these lists
		// unchanged.
		list6 = component.CreateRandomList("RandomItemsEveryLevelMelee", "Items", "Item");
		component.CreateRandomElement(list6, "Melee1", 6);
		component.CreateRandomElement(list6, "Melee2", 4);
		component.CreateRandomElement(list6, "Melee3", 2);
		list6 = component.CreateRandomList("RandomItemsEveryLevelGun", "Items", "Item");
		component.CreateRandomElement(list6, "Gun1", 6);
		component.CreateRandomElement(list6, "Gun2", 4);
		component.CreateRandomElement(list6, "Gun3", 2);
		// Despite the Healing name, the entries are the Food tier lists, not the Health tiers.
		list6 = component.CreateRandomList("RandomItemsEveryLevelHealing", "Items", "Item");
		component.CreateRandomElement(list6, "Food1", 6);
		component.CreateRandomElement(list6, "Food2", 4);
		component.CreateRandomElement(list6, "Food3", 2);
		// A single entry naming DefaultChallenge at 6, so its only entry is the 81-name list built
		// above.
		list6 = component.CreateRandomList("RandomItemsEveryLevelTool", "Items", "Item");
		component.CreateRandomElement(list6, "DefaultChallenge", 6);
		// Yes and No are plain names rather than list or item names. 10 + 20 = 30 parts, so Yes
		// holds 10 of 30, one third, and No two thirds. Changing either number shifts that ratio.
		list6 = component.CreateRandomList("MoneySpillChance", "Items", "Item");
		component.CreateRandomElement(list6, "Yes", 10);
		component.CreateRandomElement(list6, "No", 20);
	}
}
