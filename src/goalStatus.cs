// The state of a Brain goal.

public enum goalStatus
{
	Inactive,
	Active,
	Completed,
	Failed
}
