// The job an agent is sent to do (Agent.jobCode).

public enum jobType
{
	None,
	Attack,
	Follow,
	GetDrink,
	GetDrugs,
	GetSupplies,
	GoHere,
	HackSomething,
	LockpickDoor,
	Ruckus,
	UseATM,
	UseToilet
}
