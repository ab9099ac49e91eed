// The kind of a fired bullet (Bullet.bulletType), which decides its damage and what it hits.

public enum bulletStatus
{
	None,
	Normal,
	Revolver,
	Shotgun,
	Laser,
	Rocket,
	Dart,
	Tranquilizer,
	Taser,
	Fire,
	Fireball,
	FireExtinguisher,
	FreezeRay,
	GhostBlaster,
	LeafBlower,
	MindControl,
	ResearchGun,
	Shrink,
	Water,
	Water2,
	WaterPistol,
	ZombieSpit
}
