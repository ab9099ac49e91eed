// The buttons of the player controls that PlayerControl reads.

public enum buttonType
{
	Attack,
	Interact,
	Inventory,
	SpecialAbility,
	UseHealth,
	Quests,
	Stats,
	Cancel
}
