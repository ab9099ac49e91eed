public enum floorMaterialType
{
	None,
	Normal
}
