/*
 * A table with the Huge collider size that bullets pass through. Any single hit of at least 30
 * damage destroys it outright, while weaker hits only reach the base damage handling.
 */
using UnityEngine;

public class TableBig : ObjectReal
{
	public void SetVars()
	{
		this.colliderSize = "Huge";
		this.noLight = true;
		this.bulletsCanPass = true;
		this.interactable = false;
		this.damageThreshold = 30;
		this.customShadow = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if ((float)this.damageThreshold <= damageAmount)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public TableBig()
	{
	}
}
