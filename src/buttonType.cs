public enum buttonType
{
	Attack,
	Interact,
	Inventory,
	Cancel,
	Quests,
	SpecialAbility,
	Stats,
	UseHealth
}
