/*
 * A table that can be picked up and lets bullets pass. Any single hit of 30 damage or more
 * destroys it, while weaker hits only reach the base damage handling.
 */
using UnityEngine;

public class Table : ObjectReal
{
	public void SetVars()
	{
		this.noLight = true;
		this.bulletsCanPass = true;
		this.interactable = false;
		this.pickUppable = true;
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

	public Table()
	{
	}
}
