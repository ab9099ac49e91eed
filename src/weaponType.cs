// The kind of a weapon item (InvItem.weaponCode), named as the item types WeaponMelee, WeaponProjectile and WeaponThrown.

public enum weaponType
{
	WeaponMelee,
	WeaponProjectile,
	WeaponThrown
}
