public enum wallMaterialType
{
	None,
	Normal,
	Wood,
	Steel,
	Glass,
	Bars,
	BarbedWire,
	Border,
	Door,
	DoorOpen,
	Window,
	LockdownWall
}
