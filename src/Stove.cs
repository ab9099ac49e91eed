/// <summary>
/// A wall-facing, four-direction object with no light and no interaction that can be picked up. A
/// single hit of 30 or more destroys it, and its DestroyMe3 then spawns fire at its position,
/// credited to tossedBy. The fire always spawns on the server, but on a client only when the stove
/// is not being thrown.
/// </summary>
public class Stove : ObjectReal
{
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountN = 0.4f;
		shiftAmountEW = 0.2f;
		noLight = true;
		interactable = false;
		pickUppable = true;
		damageThreshold = 30;
		customShadow = true;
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

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		if (gc.serverPlayer || !objectBeingThrown)
		{
			gc.spawnerMain.SpawnFire(tossedBy, tr.position);
		}
	}
}
