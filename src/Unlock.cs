// An unlockable: an item, trait, ability, agent, big quest, challenge (mutator), floor, loadout,
// extra, home base thing or achievement. Unlocks.cs makes them, the menus and CharacterCreation
// list them and UnlockSaveData saves them.
using System.Collections.Generic;

[System.Serializable]
public class Unlock : System.IComparable<Unlock>
{
	// How many unlocks of each kind there are; Unlocks.cs resets and counts them.
	public static int extraCount;
	public static int homeBaseCount;
	public static int agentCount;
	public static int bigQuestCount;
	public static int challengeCount;
	public static int floorCount;
	public static int traitCount;
	public static int traitCountCharacterCreation;
	public static int abilityCount;
	public static int itemCount;
	public static int itemCountCharacterCreation;
	public static int itemCountFree;
	public static int loadoutCount;
	public static int achievementCount;

	public string unlockName;
	public string unlockType;
	public bool unlocked;
	public int cost;
	public int cost2;
	public int cost3;

	// The NameDB tables that hold this unlock's name and description.
	public string unlockNameType;
	public string unlockDescriptionType;

	public List<string> prerequisites = new List<string>();
	public List<string> cancellations = new List<string>();
	public List<string> recommendations = new List<string>();
	public List<string> categories = new List<string>();
	public List<string> specialAbilities = new List<string>();
	public List<string> leadingTraits = new List<string>();
	public List<string> leadingItems = new List<string>();
	public List<string> leadingBigQuests = new List<string>();
	public List<string> progressList = new List<string>();
	public int progressCount;

	public bool isUpgrade;
	public string upgrade = "";
	public string replacing;
	public bool unavailable;
	public bool onlyInCharacterCreation;
	public bool freeItem;
	public bool cantLose;
	public bool cantSwap;
	public bool removal;
	public bool dcUnlock;
	public bool notActive;
	public bool notOnClient;
	public bool nowAvailable;

	public Unlock(string unlockName, string unlockType, bool unlocked)
		: this(unlockName, unlockType, unlocked, 0, 0, 0)
	{
	}

	public Unlock(string unlockName, string unlockType, bool unlocked, int cost, int cost2, int cost3)
	{
		this.unlockName = unlockName;
		this.unlockType = unlockType;
		this.unlocked = unlocked;
		this.cost = cost;
		this.cost2 = cost2;
		this.cost3 = cost3;
		switch (unlockType)
		{
		case "Item":
		case "Loadout":
			unlockNameType = "Item";
			unlockDescriptionType = "Description";
			break;
		case "Trait":
		case "Ability":
			unlockNameType = "StatusEffect";
			unlockDescriptionType = "Description";
			break;
		case "Agent":
			unlockNameType = "Agent";
			unlockDescriptionType = "Description";
			break;
		default:
			unlockNameType = "Unlock";
			unlockDescriptionType = "Unlock";
			break;
		}
	}

	// The menus sort their unlock lists (ScrollingMenu.SortUnlocks, CharacterCreation) by name.
	public int CompareTo(Unlock other)
	{
		return unlockName.CompareTo(other.unlockName);
	}
}
