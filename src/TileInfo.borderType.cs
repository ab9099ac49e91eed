// The piece of TileInfo that declares borderType: which sides of a tile at the level's edge get a
// border wall (TileInfo.setWallBorderN and TileLogic's border pieces).

public partial class TileInfo : UnityEngine.MonoBehaviour
{
	public enum borderType
	{
		None,
		All,
		M,
		ME,
		MW,
		E,
		W,
		EW,
		MS,
		MN,
		MAll,
		S
	}
}
