public enum pathingState
{
	NoPath,
	HasPath,
	Failed
}
