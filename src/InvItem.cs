// An inventory item: what an InvDatabase (an agent's or object's inventory) holds in its slots,
// what an Item on the floor carries, and what shops, quests and saves hand around. Callers make
// one with `new InvItem()`, set invItemName (and often invItemCount and contents) and call
// SetupDetails or ItemSetup, which fill in the details that follow from the name.
using System.Collections.Generic;
using UnityEngine;

public class InvItem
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
	// databases, the sprite, the weapon code that goes with the item type, and the inventory it
	// sits in. notNew: the item is a copy of one that existed (split off a stack, thrown, cloned,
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
		else if (itemType == "WeaponMelee" || itemType == "WeaponProjectile")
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
