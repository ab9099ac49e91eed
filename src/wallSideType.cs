public enum wallSideType
{
	None,
	Front,
	Top,
	Door,
	Window,
	Bars
}
