/*
 * A breakable corn stalk that cannot be interacted with. SetVars, reapplied on recycle, makes it
 * pass bullets, ignore the mouse, and break quietly with a bush sound. DamagedObject destroys it
 * on any single hit of at least 5, and the destroying check makes later destroy calls no-ops.
 */
using UnityEngine;

public class CornStalk : ObjectReal
{
	public void SetVars()
	{
		lightAlpha = 64;
		interactable = false;
		chestMoneyTier = 1;
		bulletsCanPass = true;
		damageThreshold = 5;
		canSpill = false;
		pickUppable = true;
		simpleObject = true;
		mouseable = false;
		noDestroyEffects = true;
		noDamageSound = true;
		specialDestroySound = "BushDestroy";
		noDamageNoise = true;
		noInterest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			base.DestroyMe(damagerObject);
		}
	}
}
