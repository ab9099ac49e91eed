public enum weaponType
{
	WeaponMelee,
	WeaponProjectile,
	WeaponThrown
}
