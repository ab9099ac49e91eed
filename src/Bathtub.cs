/*
 * Sets up a pick-up-able bathtub that moves toward walls, cannot be interacted with, and is
 * destroyed by heavy hits.
 */
using UnityEngine;

public class Bathtub : ObjectReal
{
	public void SetVars()
	{
		this.noLight = true;
		this.shiftTowardWalls = true;
		this.interactable = false;
		this.damageThreshold = 30;
		this.pickUppable = true;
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
		// Any single hit of 30 or more destroys it; smaller hits go only to the base handling.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
