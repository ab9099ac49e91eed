/*
 * A pick-uppable electronic machine that hugs walls. Interacting shows a TransformItem prompt
 * unless it is broken, and a non-quest item combined with it is destroyed while the user says the
 * machine is broken. A single hit of 30 or more destroys it, and the first MakeNonFunctional call
 * removes its light.
 */
using UnityEngine;

public class Transmogrifier : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 30;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
	}

	protected override void Start()
    {
		base.Start();
		MinimapDisplay();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!isBroken())
		{
			ShowUseOn("TransformItem");
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	/// <summary>
	/// Returns true for every non-quest item but consumes one only on Combine; quest items return
	/// false.
	/// </summary>
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (!item.questItem)
		{
			if (combineType == "Combine")
			{
				playerInvDatabase.DestroyItem(item);
				interactingAgent.Say("Looks like the machine is broken...");
				StopInteraction();
			}
			return true;
		}
		return false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
