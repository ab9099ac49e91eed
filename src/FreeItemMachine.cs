/*
 * Sets up a fixed, wall-facing machine that cannot be destroyed or burned and that opens the
 * "FreeItems" scrolling menu when used. Unless debug mode is on or the version string contains
 * "special", the machine waits until loading completes and then removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeItemMachine : ObjectReal 
{
	protected override void Awake ()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageAccumulates = false;
		damageThreshold = 100;
		cantBeDestroyed = true;
		fireProof = true;

		if (!gc.debugMode && !gc.version.Contains("special"))
		{
			StartCoroutine (RemoveIfNotDebugMode());
		}
	}

	IEnumerator RemoveIfNotDebugMode ()
	{
		// Yields at least one frame, then keeps waiting until `gc.loadComplete` is set, so removal
		// happens only after level setup.
		do
		{
			yield return null;
		} while (gc.loadComplete == false);

		RemoveMe ();
	}

	protected override void Start ()
	{
		base.Start ();

		MinimapDisplay ();
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);

		ShowScrollingMenu ("FreeItems");
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{	
		base.DamagedObject (damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe (damagerObject);
		}
	}
}
