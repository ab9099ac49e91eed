// The state of a quest (Quest.questStatusCode); a new quest is not accepted yet.

public enum questStatusType
{
	NotAccepted,
	Accepted,
	Completed,
	Done,
	Failed,
	None
}
