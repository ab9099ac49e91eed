// What TileInfo finds next to a tile when it picks wall and shadow pieces.

public enum tileExistType
{
	None,
	SameType,
	Shadow,
	ShadowOtherWall
}
