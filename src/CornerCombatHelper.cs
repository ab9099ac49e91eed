/*
 * Sets up an ObjectReal subclass as an invisible, non-interactive marker that bullets and melee
 * pass through, applying its flags both when first created and when recycled.
 */
using UnityEngine;

public class CornerCombatHelper : ObjectReal {
	public void SetVars () {
		notRealObject = true;

		interactable = false;

		mouseable = false;

		bulletsCanPass = true;

		meleeCanPass = true;

		noInterest = true;

		noShadow = true;

		dontRecycleOrDestroy = true;

		objectName = "CornerCombatHelper";
	}

	public override void RevertAllVars () { }

	protected override void Awake () {
		base.Awake ();

		SetVars ();
	}

	/// <summary>
	/// Reapplying SetVars after the base call keeps these flags on reused instances.
	/// </summary>
	public override void RecycleAwake () {
		base.RecycleAwake ();

		SetVars ();
	}
}
