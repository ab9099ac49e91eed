public enum questStatusType
{
	None,
	NotAccepted,
	Accepted,
	Completed,
	Done,
	Failed
}
