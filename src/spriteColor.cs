public enum spriteColor
{
	None,
	Highlight,
	ItemHighlight,
	RedHighlight,
	Flash
}
