/// <summary>
/// Inert, fireproof, shadowless debris that bullets and melee pass through.
/// </summary>
public class Ash : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		damageAccumulates = false;
		fireProof = true;
		noShadow = true;
	}
}
