public enum borderType
{
	None,
	All,
	E,
	EW,
	M,
	MAll,
	ME,
	MN,
	MS,
	MW,
	S,
	W
}
