/*
 * A trash-can container that hugs walls and opens its chest at money tier 1 when used, except in
 * HomeBase, where it can't be interacted with. Any single hit of 5 or more destroys it. Start runs
 * RemoveIfNextToObject and adds an extra south wall collider.
 */
using Pathfinding;
using UnityEngine;

public class TrashCan : ObjectReal
{
	GameObject astar;

	public void SetVars()
	{
		shiftTowardWalls = true;
		destroyIfBetweenWalls = true;
		chestMoneyTier = 1;
		chestReal = true;
		damageThreshold = 5;
		pickUppable = true;
		customShadow = true;

		if (gc.levelType == "HomeBase")
			interactable = false;

		itemObjectStatusEffect = "Poisoned";
		breakForAthleteQuest = true;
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
		StartCoroutine(RemoveIfNextToObject());
		AddExtraColliderWallS();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		ShowChest();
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
