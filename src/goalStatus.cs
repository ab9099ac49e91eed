public enum goalStatus
{
	Inactive,
	Active,
	Completed,
	Failed
}
