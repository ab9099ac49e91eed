// The colouring ObjectSprite puts on a sprite.

public enum spriteColor
{
	None,
	Flash,
	Highlight,
	ItemHighlight,
	RedHighlight
}
