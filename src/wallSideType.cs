// The side of a wall that a door, window or bars sit on.

public enum wallSideType
{
	None,
	Front,
	Top,
	Door,
	Window,
	Bars
}
