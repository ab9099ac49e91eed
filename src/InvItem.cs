// An inventory item: what an InvDatabase (an agent's or object's inventory) holds in its slots,
// what an Item on the floor carries, and what shops, quests and saves hand around. Callers make
// one with `new InvItem()`, set invItemName (and often invItemCount and contents) and call
// SetupDetails or ItemSetup, which fill in the details that follow from the name.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvItem : System.IComparable<InvItem>
{
	// Hands out itemNetIDs on the server (InvDatabase.AddItem).
	public static int totalInvItems;

	public int accuracyMod;
	public bool addedToMoneyCount;
	public Agent agent;
	public string armorDepletionType;
	public int autoSortToolbarSlot;
	public bool behindHair;
	public bool canBeUsedOnComputer;
	public bool canBeUsedOnDoor;
	public bool canBeUsedOnSafe;
	public bool canBeUsedOnWindow;
	public bool canCatchFire;
	public bool canFix;
	public bool canHaveExtraAmmo;
	public bool canHaveStartingOwner;
	public bool canRepeatInShop;
	public bool cantBeCloned;
	public bool cantDrop;
	public bool cantDropNPC;
	public string cantDropSpecificCharacter;
	public bool cantShowHair;
	public bool cantShowHairAtAll;
	public bool cantStoreInATMMachine;
	public List<string> Categories;
	public int chanceToWear;
	public bool characterExclusive;
	public string characterExclusiveSpecificCharacter;
	public List<int> chunks;
	public string colliderSize;
	public List<string> contents;
	public InvDatabase database;
	public bool destroyAtLevelEnd;
	public bool doesNoDamage;
	public bool dontAutomaticallySelect;
	public bool dontFlash;
	public bool dontSelectNPC;
	public bool doSpill;
	public int enduranceMod;
	public bool equipped;
	public bool goesInToolbar;
	public int gunKnockback;
	public bool hasCharges;
	public float healthChange;
	public float hierarchy;
	public float hierarchy2;
	public string hitSoundType;
	public bool identifiedContents;
	public bool incendiaryDamage;
	public int initCount;
	public float initCountAI;
	public InvInterface invInterface;
	public int invItemCount;
	public string invItemDescription;
	public int invItemID;
	public string invItemName;
	public string invItemRealName;
	public bool isArmor;
	public bool isArmorHead;
	public bool isKey;
	public bool isSafeCombination;
	public bool isWeapon;
	public ItemFunctions itemFunctions;
	public UnityEngine.Sprite itemIcon;
	public int itemNetID;
	public string itemType;
	public int itemValue;
	public bool justAddedForNewCharacterEveryLevel;
	public bool longerRapidFire;
	public int lowCountThreshold;
	public int maxAmmo;
	public float meleeDamage;
	public bool meleeNoHit;
	public bool noCountText;
	public bool nonLethal;
	public bool nonStackableInShop;
	public bool noRefills;
	public bool noShadow;
	public bool noSoundOnAgentHit;
	public bool notInLoadoutMachine;
	public ObjectReal objectReal;
	public float otherDamage;
	public int ownerID;
	public GameObject particleSystem;
	public bool permanentHeadPiece;
	public bool questItem;
	public bool questItemCanBuy;
	public bool rapidFire;
	public bool reactOnTouch;
	public int rechargeAmount;
	public int rechargeAmountInverse;
	public bool rechargingItem;
	public int rewardCount;
	public List<int> sectors;
	public int shadowOffset;
	public bool shortRangeProjectile;
	public int slotNum;
	public bool specialDamage;
	public bool specialMeleeTexture;
	public int specificChunk;
	public int specificSector;
	public int speedMod;
	public string spriteName;
	public bool stackable;
	public bool stackableContents;
	public int startingChunk;
	public bool startingItem;
	public string statusEffect;
	public bool stealable;
	public int strengthMod;
	public bool thiefCantSteal;
	public int throwDamage;
	public int throwDistance;
	public bool throwExtraDist;
	public int tiedToItemCode;
	public float touchDamage;
	public int treasureVal;
	public bool used;
	public weaponType weaponCode;
	public bool weaponToBeLoaded;

	public InvItem()
	{
		itemFunctions = new ItemFunctions();
		ResetFields();
	}

	// Back to an empty slot: every field as a new InvItem has it. InvDatabase reverts its slots
	// instead of making new ones when it rebuilds an inventory.
	public void RevertInvItem()
	{
		agent = null;
		database = null;
		invInterface = null;
		objectReal = null;
		particleSystem = null;
		itemIcon = null;
		ResetFields();
	}

	private void ResetFields()
	{
		accuracyMod = 0;
		addedToMoneyCount = false;
		armorDepletionType = null;
		autoSortToolbarSlot = -1;
		behindHair = false;
		canBeUsedOnComputer = false;
		canBeUsedOnDoor = false;
		canBeUsedOnSafe = false;
		canBeUsedOnWindow = false;
		canCatchFire = false;
		canFix = false;
		canHaveExtraAmmo = false;
		canHaveStartingOwner = false;
		canRepeatInShop = false;
		cantBeCloned = false;
		cantDrop = false;
		cantDropNPC = false;
		cantDropSpecificCharacter = null;
		cantShowHair = false;
		cantShowHairAtAll = false;
		cantStoreInATMMachine = false;
		Categories = new List<string>();
		chanceToWear = 0;
		characterExclusive = false;
		characterExclusiveSpecificCharacter = null;
		chunks = new List<int>();
		colliderSize = null;
		contents = new List<string>();
		destroyAtLevelEnd = false;
		doesNoDamage = false;
		dontAutomaticallySelect = false;
		dontFlash = false;
		dontSelectNPC = false;
		doSpill = false;
		enduranceMod = 0;
		equipped = false;
		goesInToolbar = false;
		gunKnockback = 0;
		hasCharges = false;
		healthChange = 0;
		hierarchy = 0;
		hierarchy2 = 0;
		hitSoundType = null;
		identifiedContents = false;
		incendiaryDamage = false;
		initCount = 0;
		initCountAI = 0;
		invItemCount = 0;
		invItemDescription = null;
		invItemID = 0;
		invItemName = null;
		invItemRealName = null;
		isArmor = false;
		isArmorHead = false;
		isKey = false;
		isSafeCombination = false;
		isWeapon = false;
		itemNetID = 0;
		itemType = null;
		itemValue = 0;
		justAddedForNewCharacterEveryLevel = false;
		longerRapidFire = false;
		lowCountThreshold = 0;
		maxAmmo = 0;
		meleeDamage = 0;
		meleeNoHit = false;
		noCountText = false;
		nonLethal = false;
		nonStackableInShop = false;
		noRefills = false;
		noShadow = false;
		noSoundOnAgentHit = false;
		notInLoadoutMachine = false;
		otherDamage = 0;
		ownerID = 0;
		permanentHeadPiece = false;
		questItem = false;
		questItemCanBuy = false;
		rapidFire = false;
		reactOnTouch = false;
		rechargeAmount = 0;
		rechargeAmountInverse = 0;
		rechargingItem = false;
		rewardCount = 0;
		sectors = new List<int>();
		shadowOffset = 0;
		shortRangeProjectile = false;
		slotNum = 0;
		specialDamage = false;
		specialMeleeTexture = false;
		specificChunk = 0;
		specificSector = 0;
		speedMod = 0;
		spriteName = null;
		stackable = false;
		stackableContents = false;
		startingChunk = 0;
		startingItem = false;
		statusEffect = null;
		stealable = false;
		strengthMod = 0;
		thiefCantSteal = false;
		throwDamage = 0;
		throwDistance = 0;
		throwExtraDist = false;
		tiedToItemCode = 0;
		touchDamage = 0;
		treasureVal = 0;
		used = false;
		weaponCode = weaponType.WeaponMelee;
		weaponToBeLoaded = false;
	}

	public void SetupDetails()
	{
		SetupDetails(false);
	}

	// Fills in what follows from invItemName: the shown name and description from the name
	// databases, the sprite, the item's stats, the weapon code that goes with the item type, and
	// the inventory it sits in. notNew: the item is a copy of one that existed (split off a stack, thrown, cloned,
	// sent over the network) and keeps the sprite it was given; a new item shows its own.
	public void SetupDetails(bool notNew)
	{
		GameController gc = GameController.gameController;
		if (itemFunctions == null)
		{
			itemFunctions = new ItemFunctions();
		}
		if (contents == null)
		{
			contents = new List<string>();
		}
		if (string.IsNullOrEmpty(invItemName))
		{
			return;
		}
		if (gc != null && gc.nameDB != null)
		{
			invItemRealName = gc.nameDB.GetName(invItemName, "Item");
			invItemDescription = gc.nameDB.GetName(invItemName, "Description");
		}
		else
		{
			invItemRealName = invItemName;
		}
		if (!notNew || string.IsNullOrEmpty(spriteName))
		{
			spriteName = invItemName;
		}
		LoadItemSprite(spriteName);
		SetupStats(notNew);
		switch (itemType)
		{
		case "WeaponMelee":
			weaponCode = weaponType.WeaponMelee;
			isWeapon = true;
			break;
		case "WeaponProjectile":
			weaponCode = weaponType.WeaponProjectile;
			isWeapon = true;
			break;
		case "WeaponThrown":
			weaponCode = weaponType.WeaponThrown;
			isWeapon = true;
			break;
		}
		// With no count of its own a new item starts with what the caller gave it.
		if (initCount == 0)
		{
			initCount = Mathf.Max(invItemCount, 1);
		}
		if (database == null)
		{
			if (agent != null)
			{
				database = agent.inventory;
			}
			else if (objectReal != null)
			{
				database = objectReal.GetComponent<InvDatabase>();
			}
		}
	}

	// The item table: for each item the code handles, its type, its value (what shops, pawning
	// and the machines price from), the count a new one comes with, whether it stacks, the
	// categories the code filters on, and what else the code reads of it. A copy keeps the type
	// its caller gave it (a filled water pistol is a gun). Syringes, cocktails and flasks come new
	// with an effect drawn from their contents list.
	private void SetupStats(bool notNew)
	{
		switch (invItemName)
		{
		case "Money": Row("", 1, 1, true, "Passive"); break;
		// Food and health: healthChange is what DetermineHealthChange starts from.
		case "Fud": Row("Food", 8, 1, true, "Food"); healthChange = 15; break;
		case "Banana": Row("Food", 10, 1, true, "Food"); healthChange = 20; break;
		case "HotFud": Row("Food", 15, 1, true, "Food"); healthChange = 30; break;
		case "HamSandwich": Row("Food", 20, 1, true, "Food"); healthChange = 35; break;
		case "BaconCheeseburger": Row("Food", 30, 1, true, "Food"); healthChange = 50; break;
		case "Beer": Row("Food", 10, 1, true, "Alcohol"); healthChange = 10; canBeUsedOnComputer = true; break;
		case "Whiskey": Row("Food", 25, 1, true, "Alcohol"); healthChange = 25; break;
		case "Cocktail": Row("Consumable", 40, 1, false, "Alcohol"); stackableContents = true; break;
		case "FirstAidKit": Row("Consumable", 40, 1, true, "Health"); healthChange = 60; break;
		case "BloodBag": Row("Consumable", 20, 1, true, "Health"); healthChange = 40; break;
		// Drugs and the like: statusEffect is what using one gives.
		case "Syringe": Row("Consumable", 25, 1, false, "Drugs"); stackableContents = true; break;
		case "Cigarettes": Row("Consumable", 10, 1, true, "Drugs"); statusEffect = "Nicotine"; break;
		case "Cocaine": Row("Consumable", 25, 1, true, "Drugs"); statusEffect = "Fast"; break;
		case "Steroids": Row("Consumable", 25, 1, true, "Drugs"); statusEffect = "Strength"; break;
		case "ElectroPill": Row("Consumable", 20, 1, true, "Drugs"); statusEffect = "ElectroTouch"; break;
		case "CritterUpper": Row("Consumable", 30, 1, true, "Drugs"); statusEffect = "AlwaysCrit"; break;
		case "CyanidePill": Row("Consumable", 25, 1, true, "Drugs"); statusEffect = "Cyanide"; break;
		case "Antidote": Row("Consumable", 20, 1, true, "Drugs"); statusEffect = "BlockDebuffs"; break;
		case "Giantizer": Row("Consumable", 40, 1, true, "Drugs"); statusEffect = "Giant"; break;
		case "Shrinker": Row("Consumable", 40, 1, true, "Drugs"); statusEffect = "Shrunk"; break;
		case "RagePoison": Row("Consumable", 30, 1, true, "Drugs"); statusEffect = "Enraged"; break;
		case "KillerThrower": Row("Consumable", 30, 1, true); statusEffect = "KillerThrower"; break;
		case "ResurrectionShampoo": Row("Consumable", 60, 1, true); statusEffect = "Resurrection"; break;
		case "Cologne": Row("Consumable", 20, 1, true); statusEffect = "NiceSmelling"; break;
		// Guns: value, full load, rapid fire.
		case "Pistol": Gun(60, 20, false); break;
		case "Revolver": Gun(80, 12, false); break;
		case "Shotgun": Gun(100, 12, false); break;
		case "MachineGun": Gun(120, 60, true); break;
		case "SniperRifle": Gun(120, 8, false); break;
		case "RocketLauncher": Gun(200, 6, false); break;
		case "GuidedMissileLauncher": Gun(250, 4, false, "NonStandardWeapons"); break;
		case "BFG": Gun(300, 5, false, "NonStandardWeapons"); break;
		case "Flamethrower": Gun(150, 100, true, "NonStandardWeapons"); break;
		case "FreezeRay": Gun(120, 10, false, "NonStandardWeapons"); break;
		case "ShrinkRay": Gun(120, 10, false, "NonStandardWeapons"); break;
		case "GhostBlaster": Gun(150, 100, true, "NonStandardWeapons"); break;
		case "LeafBlower": Gun(60, 100, true, "NonStandardWeapons"); break;
		case "LaserGun": Gun(100, 20, false, "NonStandardWeapons"); break;
		case "TranquilizerGun": Gun(80, 8, false, "NonViolent"); break;
		case "Taser": Gun(50, 10, false); break;
		case "FireExtinguisher": Gun(40, 100, true, "NotRealWeapons", "NonViolent", "NonStandardWeapons"); break;
		case "WaterCannon": Gun(50, 100, true, "NotRealWeapons", "NonViolent", "NonStandardWeapons"); break;
		case "ResearchGun": Gun(50, 20, false, "NotRealWeapons", "NonViolent", "NonStandardWeapons"); break;
		// Empty it combines with a drug and becomes a gun of 5 shots (ItemFunctions.AddToWaterPistol).
		case "WaterPistol": Row("Combine", 30, 1, false, "NotRealWeapons", "NonViolent", "NonStandardWeapons"); maxAmmo = 5; break;
		// Melee weapons: value, damage.
		case "Fist": Melee(0, 10); break;
		case "Knife": Melee(30, 15); break;
		case "BaseballBat": Melee(30, 15); break;
		case "PoliceBaton": Melee(30, 12); break;
		case "Wrench": Melee(30, 12); break;
		case "Shovel": Melee(30, 15); break;
		case "Crowbar": Melee(40, 15); canBeUsedOnDoor = true; break;
		case "KnockerMelee": Melee(50, 10); break;
		case "Blowtorch": Melee(60, 20); break;
		case "Jackhammer": Melee(60, 20); break;
		case "Axe": Melee(60, 25); break;
		case "Sword": Melee(80, 25); break;
		case "Sledgehammer": Melee(90, 30); break;
		case "FlamingSword": Melee(120, 30); break;
		case "Chainsaw": Melee(120, 35); break;
		case "PlasmaSword": Melee(150, 35); break;
		case "ChloroformHankie": Melee(40, 0, "NonViolent"); break;
		case "Handcuffs": Melee(30, 0, "NonViolent", "NotRealWeapons"); break;
		case "StealingGlove": Melee(50, 0, "NonViolent", "NotRealWeapons"); break;
		// Thrown weapons: value, count, damage on a hit.
		case "Rock": Thrown(2, 1, 10); break;
		case "BananaPeel": Thrown(3, 1, 0); break;
		case "Shuriken": Thrown(20, 10, 15); break;
		case "Grenade": Thrown(30, 3, 0); break;
		case "GrenadeEMP": Thrown(30, 3, 0); break;
		case "GrenadeKnocker": Thrown(30, 3, 0); break;
		case "GrenadeDizzy": Thrown(30, 3, 0); break;
		case "GrenadeWarp": Thrown(30, 3, 0); break;
		case "MolotovCocktail": Thrown(30, 3, 0); break;
		case "LandMine": Thrown(40, 3, 0); break;
		case "StickyMine": Thrown(40, 3, 0); break;
		case "TripMine": Thrown(40, 3, 0); break;
		case "BearTrap": Thrown(30, 1, 0); break;
		case "BearTrapPark": Thrown(30, 1, 0); break;
		case "ParalyzerTrap": Thrown(40, 1, 0); break;
		// Armor: value, head or body, what wears it down, the effect it gives while worn.
		case "BulletproofVest": Armor(60, false, "Bullet", "ResistBullets"); break;
		case "FireproofSuit": Armor(50, false, "Fire", "ResistFire"); break;
		case "CodPiece": Armor(20, false, "Everything", null); break;
		case "BraceletStrength": Armor(40, false, "MeleeAttack", null); strengthMod = 1; break;
		case "MoodRing": Armor(20, false, "Everything", null); break;
		case "GasMask": Armor(30, true, "Everything", "ResistGas"); break;
		case "HardHat": Armor(25, true, "Everything", null); break;
		case "SoldierHelmet": Armor(40, true, "Everything", null); break;
		case "SlaveHelmet": Armor(0, true, "Everything", null); break;
		case "MayorHat": Armor(0, true, "Everything", null); break;
		// Combined onto another item.
		case "Silencer": Row("Combine", 40, 1, true, "GunAccessory"); break;
		case "AccuracyMod": Row("Combine", 50, 1, true, "GunAccessory"); break;
		case "AmmoCapacityMod": Row("Combine", 50, 1, true, "GunAccessory"); break;
		case "RateOfFireMod": Row("Combine", 50, 1, true, "GunAccessory"); break;
		case "RubberBulletsMod": Row("Combine", 40, 1, true, "GunAccessory"); break;
		case "AmmoProcessor": Row("Combine", 60, 1, false, "GunAccessory"); break;
		case "BombMaker": Row("Combine", 60, 1, false, "GunAccessory"); break;
		case "MeleeDurabilityDoubler": Row("Combine", 40, 1, true, "MeleeAccessory"); break;
		case "ArmorDurabilityDoubler": Row("Combine", 40, 1, true); break;
		case "FoodProcessor": Row("Combine", 50, 1, false); break;
		case "PortableSellOMatic": Row("Combine", 60, 1, false); break;
		case "IdentifyWand": Row("Combine", 40, 1, false); break;
		case "DrinkMixer": Row("Combine", 40, 1, false); break;
		// Used from the inventory (ItemFunctions.UseItem).
		case "AmmoStealer": Row("Tool", 50, 1, true, "Usable", "GunAccessory"); break;
		case "TimeBomb": Row("Tool", 50, 1, true, "Usable", "Bomb"); break;
		case "RemoteBomb": Row("Tool", 40, 1, true, "Usable", "Bomb"); break;
		case "Flask": Row("Tool", 20, 1, false, "Usable"); break;
		case "OilContainer": Row("Tool", 30, 50, false, "Usable"); maxAmmo = 50; break;
		case "CardboardBox": Row("Tool", 30, 1, false, "Usable"); break;
		case "CigaretteLighter": Row("Tool", 5, 1, false, "Usable"); break;
		case "Newspaper": Row("Tool", 2, 1, true, "Usable"); break;
		case "Note": Row("Tool", 0, 1, true, "Usable"); break;
		case "Fireworks": Row("Tool", 20, 1, true, "Usable"); break;
		case "Boombox": Row("Tool", 30, 1, true, "Usable"); break;
		case "HearingBlocker": Row("Tool", 30, 1, true, "Usable"); break;
		case "Depossessor": Row("Tool", 30, 1, true, "Usable"); break;
		case "BodyVanisher": Row("Tool", 40, 1, true, "Usable"); break;
		case "BooUrn": Row("Tool", 40, 1, true, "Usable"); break;
		case "HackingTool": Row("Tool", 40, 1, true, "Usable"); break;
		case "Haterator": Row("Tool", 40, 1, true, "Usable"); break;
		case "HologramItem": Row("Tool", 40, 1, true, "Usable"); break;
		case "MonkeyBarrel": Row("Tool", 40, 1, true, "Usable"); break;
		case "RemoteControl": Row("Tool", 40, 1, true, "Usable"); break;
		case "SlaveHelmetRemover": Row("Tool", 40, 1, true, "Usable"); break;
		case "WalkieTalkie": Row("Tool", 40, 1, true, "Usable"); break;
		case "Hypnotizer": Row("Tool", 50, 1, true, "Usable"); break;
		case "ExplosiveStimulator": Row("Tool", 50, 1, true, "Usable"); break;
		case "QuickEscapeTeleporter": Row("Tool", 50, 1, true, "Usable"); break;
		case "WallBypasser": Row("Tool", 50, 1, true, "Usable"); break;
		case "BodySwapper": Row("Tool", 60, 1, true, "Usable"); break;
		case "Blindenizer": Row("Tool", 60, 1, true, "Usable"); break;
		case "FriendPhone": Row("Tool", 60, 1, true, "Usable"); break;
		case "Laptop": Row("Tool", 60, 1, false, "Usable"); break;
		case "MemoryEraser": Row("Tool", 60, 1, true, "Usable"); break;
		case "Necronomicon": Row("Tool", 60, 1, false, "Usable"); break;
		case "Teleporter": Row("Tool", 60, 1, false, "Usable"); break;
		case "WarpZoner": Row("Tool", 60, 1, true, "Usable"); break;
		case "Hypnotizer2": Row("Tool", 80, 1, true, "Usable"); break;
		case "DeliveryApp": Row("Tool", 0, 1, false, "Usable"); break;
		case "ItemTeleporter": Row("Tool", 0, 1, false, "Usable"); break;
		case "MechTransformItem": Row("Tool", 0, 1, false, "Usable"); break;
		case "SlaveHelmetRemote": Row("Tool", 0, 1, false, "Usable"); break;
		case "BombTrigger": Row("Tool", 0, 1, false, "Usable"); break;
		// Held and used on what they fit (doors, windows, safes), or just held.
		case "Key": Row("Tool", 0, 1, true, "NonUsableTool"); isKey = true; break;
		case "KeyCard": Row("Tool", 0, 1, true, "NonUsableTool"); isKey = true; break;
		case "SafeCombination": Row("Tool", 0, 1, true, "NonUsableTool"); isSafeCombination = true; canBeUsedOnSafe = true; break;
		case "SkeletonKey": Row("Tool", 60, 1, false, "NonUsableTool"); canBeUsedOnDoor = true; break;
		case "WindowCutter": Row("Tool", 30, 1, false, "NonUsableTool"); canBeUsedOnWindow = true; break;
		case "Lockpick": Row("Tool", 30, 1, true, "NonUsableTool"); break;
		case "SafeBuster": Row("Tool", 50, 1, true, "NonUsableTool"); break;
		case "SafeCrackingTool": Row("Tool", 40, 1, false, "NonUsableTool"); break;
		case "Saw": Row("Tool", 20, 1, false, "NonUsableTool"); break;
		case "DoorDetonator": Row("Tool", 30, 1, true, "NonUsableTool"); break;
		case "HiringVoucher": Row("Tool", 50, 1, true, "NonUsableTool"); break;
		case "FreeItemVoucher": Row("Tool", 0, 1, true, "NonUsableTool"); break;
		case "PropertyDeed": Row("Tool", 0, 1, false, "NonUsableTool"); break;
		case "MayorBadge": Row("Tool", 0, 1, false, "NonUsableTool"); break;
		case "BigBomb": Row("Tool", 0, 1, false, "NonUsableTool", "Bomb"); break;
		case "MiniFridge": Row("Tool", 40, 1, false, "Passive"); break;
		case "Translator": Row("Tool", 40, 1, false, "Passive"); break;
		case "FourLeafClover": Row("Tool", 50, 1, false, "Passive"); break;
		case "CubeOfLampey": Row("Tool", 60, 1, false, "Passive"); break;
		case "KillProfiter": Row("Tool", 60, 1, false, "Passive"); break;
		case "KillProfiterAmmo": Row("Tool", 60, 1, false, "Passive"); break;
		case "KillProfiterHealth": Row("Tool", 60, 1, false, "Passive"); break;
		// What quests send one to fetch or deliver.
		case "Blueprints": case "Briefcase": case "CircuitBoard": case "Evidence": case "HardDrive": case "IncriminatingPhoto":
		case "MacguffinMuffin": case "SignedBaseball": case "Tooth": case "Will": case "CourierPackage": case "CourierPackageBroken": case "MayorEvidence":
			Row("", 0, 1, false); break;
		}
		GameController gc = GameController.gameController;
		if (!notNew && contents.Count == 0 && gc != null && gc.rnd != null && gc.rnd.randomListTable.ContainsKey(invItemName + "Contents"))
		{
			contents.Add(gc.rnd.RandomSelect(invItemName + "Contents", "StatusEffects"));
		}
	}

	// A row of the table; a type the item already has is kept. Every item in the table spills
	// from a container that breaks (ObjectReal) and counts among what an agent carries (Quests).
	private void Row(string type, int value, int count, bool stacks, params string[] categories)
	{
		if (string.IsNullOrEmpty(itemType))
		{
			itemType = type;
		}
		itemValue = value;
		initCount = count;
		// A quest's reward, a capsule or a loadout hands the item out as a new one is.
		rewardCount = count;
		stackable = stacks;
		Categories = new List<string>(categories);
		doSpill = true;
		// What a key of the toolbar uses: weapons and the things used up or used from the inventory.
		goesInToolbar = type.StartsWith("Weapon") || type == "Food" || type == "Consumable" || Categories.Contains("Usable");
	}

	// A gun's count is its ammo: it comes full, NPCs get a share of initCountAI, and the better
	// gun is the one chosen (hierarchy2).
	private void Gun(int value, int ammo, bool rapid, params string[] categories)
	{
		Row("WeaponProjectile", value, ammo, true, categories);
		maxAmmo = ammo;
		initCountAI = ammo;
		rapidFire = rapid;
		hierarchy2 = value;
	}

	// A melee weapon's count is its durability, 100 when new.
	private void Melee(int value, int damage, params string[] categories)
	{
		Row("WeaponMelee", value, 100, false, categories);
		meleeDamage = damage;
		hierarchy2 = value;
	}

	private void Thrown(int value, int count, int damage)
	{
		Row("WeaponThrown", value, count, true);
		throwDamage = damage;
		throwDistance = 4;
	}

	// Armor's count is its durability, 100 when new, worn down by the damage armorDepletionType
	// names; effect is the status effect it gives while worn (its first contents).
	private void Armor(int value, bool head, string depletion, string effect)
	{
		Row("Wearable", value, 100, false);
		// An agent that starts with the piece wears it (InvDatabase.AddStartingArmor2).
		chanceToWear = 100;
		isArmor = !head;
		isArmorHead = head;
		armorDepletionType = depletion;
		hierarchy = value;
		if (effect != null && contents.Count == 0)
		{
			contents.Add(effect);
		}
	}

	public void ItemSetup()
	{
		ItemSetup(false);
	}

	// Sets up an item that goes into an inventory (InvDatabase.AddItem and the machines that hand
	// items out): its details, and the inventory screen of the agent that holds it.
	public void ItemSetup(bool notNew)
	{
		SetupDetails(notNew);
		if (agent != null && invInterface == null && agent.mainGUI != null)
		{
			invInterface = agent.mainGUI.invInterface;
		}
	}

	public void LoadItemSprite(string mySpriteName)
	{
		spriteName = mySpriteName;
		GameController gc = GameController.gameController;
		Sprite sprite;
		if (gc != null && gc.gameResources != null && mySpriteName != null && gc.gameResources.itemDic.TryGetValue(mySpriteName, out sprite))
		{
			itemIcon = sprite;
		}
	}

	// The weapon list (InvDatabase.UpdateWeaponList2) sorts by rank: the fist (0) first, the
	// better weapons after.
	public int CompareTo(InvItem other)
	{
		return hierarchy2.CompareTo(other.hierarchy2);
	}

	// Half a stack can be dropped when there are at least two in it.
	public bool CanSplitStack()
	{
		return stackable && invItemCount > 1;
	}

	public bool CantDrop(Agent myAgent)
	{
		if (myAgent == null)
		{
			return cantDrop;
		}
		if (cantDropNPC && myAgent.isPlayer == 0)
		{
			return true;
		}
		return CantDrop(myAgent.agentName);
	}

	public bool CantDrop(string agentName)
	{
		if (cantDrop)
		{
			return true;
		}
		return !string.IsNullOrEmpty(cantDropSpecificCharacter) && cantDropSpecificCharacter == agentName;
	}

	// The item belongs to this one character (a starting item only it may carry).
	public bool CharacterExclusiveSpecificCharacter(Agent myAgent)
	{
		return myAgent != null && CharacterExclusiveSpecificCharacter(myAgent.agentName);
	}

	public bool CharacterExclusiveSpecificCharacter(string agentName)
	{
		return characterExclusive && !string.IsNullOrEmpty(characterExclusiveSpecificCharacter) && characterExclusiveSpecificCharacter == agentName;
	}

	// Taking the item counts as stealing: it is marked stealable and the taker is not its owner.
	public bool CanSteal(Agent myAgent)
	{
		if (!stealable || myAgent == null)
		{
			return false;
		}
		return !(ownerID != 0 && ownerID == myAgent.ownerID && startingChunk == myAgent.startingChunk);
	}

	public bool StealFromInnocent(Agent myAgent)
	{
		return myAgent.inventory.stoleFromInnocent(ownerID, startingChunk);
	}

	// A weapon that counts as one (for cops, weapon checks and drops): not the fist, not one of
	// the NotRealWeapons.
	public bool IsRealWeapon(Agent myAgent)
	{
		if (invItemName == null || invItemName == "Fist")
		{
			return false;
		}
		if (itemType != "WeaponMelee" && itemType != "WeaponProjectile" && itemType != "WeaponThrown")
		{
			return false;
		}
		return !Categories.Contains("NotRealWeapons");
	}

	public void UseItem()
	{
		itemFunctions.UseItem(this, agent);
	}

	// A toolbar key on this item: weapons and armor are equipped or put away, anything else used.
	public void OperateItem()
	{
		if (invItemName == null || agent == null)
		{
			return;
		}
		InvDatabase inv = database != null ? database : agent.inventory;
		if (isArmor)
		{
			if (equipped)
			{
				inv.UnequipArmor();
			}
			else
			{
				inv.EquipArmor(this);
			}
		}
		else if (isArmorHead)
		{
			if (equipped)
			{
				inv.UnequipArmorHead();
			}
			else
			{
				inv.EquipArmorHead(this);
			}
		}
		else if (isWeapon)
		{
			if (equipped)
			{
				inv.UnequipWeapon();
			}
			else
			{
				inv.EquipWeapon(this);
			}
		}
		else
		{
			UseItem();
		}
	}

	public bool TargetObject(PlayfieldObject otherObject, string combineType)
	{
		return itemFunctions.TargetObject(this, agent, otherObject, combineType);
	}

	public bool CombineItems(InvItem otherItem, int slotNum, string combineType, Agent myAgent)
	{
		return itemFunctions.CombineItems(this, myAgent, otherItem, slotNum, combineType);
	}

	public void ShowPickingUpText(Agent myAgent)
	{
		GameController.gameController.spawnerMain.SpawnStatusText(myAgent, "ItemPickup", invItemName, "Item");
	}

	// The item's own effect (a trap's, a weapon's) put on an agent.
	public void addStatusEffect(Agent myAgent, Agent causingAgent)
	{
		if (!string.IsNullOrEmpty(statusEffect))
		{
			myAgent.statusEffects.AddStatusEffect(statusEffect, causingAgent);
		}
	}

	// What the item holds (a cocktail's or syringe's effect) put on an agent.
	public void addStatusEffectFromContents(Agent myAgent, Agent causingAgent)
	{
		for (int i = 0; i < contents.Count; i++)
		{
			myAgent.statusEffects.AddStatusEffect(contents[i], causingAgent);
		}
	}
}
