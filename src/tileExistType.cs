public enum tileExistType
{
	None,
	SameType,
	Shadow,
	ShadowOtherWall
}
