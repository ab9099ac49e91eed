public enum jobType
{
	None,
	Attack,
	Follow,
	GoHere,
	GetDrink,
	GetDrugs,
	GetSupplies,
	HackSomething,
	LockpickDoor,
	Ruckus,
	UseATM,
	UseToilet
}
