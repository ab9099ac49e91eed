/*
 * Runs a wall-mounted vending machine that refills projectile weapons and, for agents with an oil
 * trait, sells health. A close interaction builds a RefillGun button, plus GiveMechOil and the
 * alien-part button where they apply. Pressing RefillGun opens a use-on choice, and
 * UseItemOnObject then prices and performs the refill for the chosen item. A far interaction hacks
 * the machine, after which FinishedOperating reopens the menu so ReduceAmmoPrices or HackExplode
 * can be picked; clients forward the price cut to the server by network ID. The hacked and
 * collectedPart flags live in the shared ora record and persist through the world-data methods.
 */
using System.Collections;
using UnityEngine;

public class AmmoDispenser : ObjectReal
{
	/// <summary>
	/// Set only for south-facing machines by SetAnimationFrames; ObjectUpdate runs the sprite
	/// animation only while this is true.
	/// </summary>
	public bool doAnimate;

	/// <summary>
	/// Sprite shown on animation frame 0, and the only one shown once the machine is not
	/// functional.
	/// </summary>
	public int animateSpriteID;

	/// <summary>
	/// Sprite shown on animation frame 1.
	/// </summary>
	public int animateSpriteID2;

	/// <summary>
	/// Seconds left before the next sprite swap; AnimationSequence resets it to 0.2 after each
	/// swap.
	/// </summary>
	private float animationCountdown;

	private int animationFrame;

	/// <summary>
	/// Backed by ora.objectInt1. A value of 0 means prices are not reduced, and ReduceAmmoPrices
	/// sets it to 1.
	/// </summary>
	public int hacked
	{
		get
		{
			return ora.objectInt1;
		}
		set
		{
			ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// Backed by ora.bool1; CollectPart sets it and CollectedPart reports it.
	/// </summary>
	public bool collectedPart
	{
		get
		{
			return ora.bool1;
		}
		set
		{
			ora.bool1 = value;
		}
	}

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a pooled object that is reused gets the same
	/// configuration as a new one.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 30;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		animates = true;
		hasUpdate = true;
		vendingMachine = true;
	}

	/// <summary>
	/// Clears per-instance state before the object is recycled, then disables the Animator and
	/// restores the RealSprite child to zero offset and unit scale.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (hacked != 0)
		{
			hacked = 0;
		}
		doAnimate = false;
		animateSpriteID = 0;
		animateSpriteID2 = 0;
		if (collectedPart)
		{
			collectedPart = false;
		}
		GetComponent<Animator>().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
	}

	public override void CheckSaveWorldData()
	{
		// The tile is written to streaming data when it was modified, when it is hacked, or when
		// ReduceAmmoPrices has switched hackable off.
		if (streamingModified || hacked != 0 || !hackable)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		// hacked and hackable share the element position in separate lists; LoadWorldData reads
		// the same two slots, so the two methods must change together.
		worldData.intList[elementPosition] = hacked;
		worldData.boolList[elementPosition] = hackable;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		hacked = worldData.intList[elementPosition];
		hackable = worldData.boolList[elementPosition];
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
		MinimapDisplay();
		StartCoroutine(SetAnimationFrames());
		AddExtraColliderWallS();
	}

	private IEnumerator SetAnimationFrames()
	{
		// direction is an empty string until it is assigned, so the coroutine polls once per frame
		// and only then decides whether to animate.
		while (direction == "")
		{
			yield return null;
		}
		if (direction == "S")
		{
			doAnimate = true;
			animateSpriteID = spr.GetSpriteIdByName("AmmoDispenser");
			animateSpriteID2 = spr.GetSpriteIdByName("AmmoDispenser2");
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!isBrokenShowButtons())
		{
			bool flag = false;
			// Looks for any projectile weapon in the inventory, not only the equipped one.
			for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
			{
				if (interactingAgent.inventory.InvItemList[i].itemType == "WeaponProjectile")
				{
					flag = true;
					break;
				}
			}
			// The menu opens for agents with a projectile weapon, agents in a mech, or Alien-quest
			// agents with fewer than 3 quest objects who are close by on a level without a mayor;
			// everyone else gets a refusal line.
			if (flag || interactingAgent.mechFilled || (interactingAgent.bigQuest == "Alien" && interactingAgent.oma.bigQuestObjectCount < 3 && !interactingAgent.interactionHelper.interactingFar && !gc.loadLevel.LevelContainsMayor()))
			{
				ShowObjectButtons();
			}
			else
			{
				interactingAgent.SayDialogue("CantUseAmmoDispenser");
				StopInteraction();
			}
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

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken() && !tempNoOperating)
		{
			HackObject(agent);
		}
	}

	public override void FinishedOperating()
	{
		// After a far hack finishes, the menu is reopened so the hack options appear before the
		// base class ends the operation.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
		base.FinishedOperating();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			// Once hacked is 1 the price-reduction option disappears, so it can be used only once.
			if (hacked == 0)
			{
				buttons.Add("ReduceAmmoPrices");
			}
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			// Listed at price 0; the real charge is computed per weapon in UseItemOnObject.
			buttons.Add("RefillGun");
			buttonPrices.Add(0);
			if (interactingAgent.statusEffects.hasTrait("OilRestoresHealth"))
			{
				// A temporary OilContainer is built only to read its value and initCount for
				// pricing; this code never adds it to the inventory.
				InvItem invItem = new InvItem();
				invItem.invItemName = "OilContainer";
				invItem.invItemCount = 1;
				invItem.ItemSetup(false);
				float num = 1.5f;
				if (interactingAgent.statusEffects.hasTrait("OilRestoresMoreHealth") || interactingAgent.oma.superSpecialAbility)
				{
					num = 3f;
				}
				invItem.itemValue = (int)((float)invItem.itemValue / num);
				// Value of the health the agent already has. For example, with health 40 of 100,
				// initCount 20 and a reduced itemValue of 20, this gives 40, and the next line
				// prices the missing 60.
				float num2 = (float)interactingAgent.health / (float)invItem.initCount * (float)invItem.itemValue;
				int num3 = Mathf.Clamp(determineMoneyCost((int)((float)interactingAgent.healthMax / (float)invItem.initCount * (float)invItem.itemValue - num2), "AmmoDispenser"), 0, 9999);
				// At full health the price is 0, so the oil button is left out.
				if (num3 > 0)
				{
					buttons.Add("GiveMechOil");
					buttonPrices.Add(num3);
				}
			}
			ShowCollectAlienPartButton();
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "RefillGun":
			ShowUseOn("RefillGun");
			break;
		case "GiveMechOil":
			GiveMechOil();
			StopInteraction();
			break;
		case "ReduceAmmoPrices":
			gc.audioHandler.Play(interactingAgent, "Success");
			ReduceAmmoPrices(interactingAgent);
			StopInteraction();
			break;
		default:
			StopInteraction();
			break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// The base call may set noMoreObjectActions to stop handling here, and it is cleared
		// afterward so the next action is processed.
		if (!noMoreObjectActions && myAction == "ReduceAmmoPrices")
		{
			ReduceAmmoPrices(causerAgent);
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// The server applies the price cut. Agents who can HackExplode keep hackable true, so they can
	/// still hack the machine again to blow it up.
	/// </summary>
	public void ReduceAmmoPrices(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			hacked = 1;
			if ((!causerAgent.oma.superSpecialAbility || !(causerAgent.agentName == "Hacker")) && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
		}
		else
		{
			// A client forwards the action by network ID through the interacting agent, and
			// ObjectAction on the receiving side calls this method again with the causer.
			interactingAgent.objectMult.ObjectAction(objectNetID, "ReduceAmmoPrices");
		}
	}

	/// <summary>
	/// Refuses in order: no projectile weapon equipped, weapon already full, then payment failing.
	/// The magazine is filled only after payment succeeds.
	/// </summary>
	public void RefillGun(int buttonPrice)
	{
		InvItem equippedWeapon = interactingAgent.inventory.equippedWeapon;
		if (equippedWeapon.invItemName == "Fist" || equippedWeapon.itemType != "WeaponProjectile")
		{
			interactingAgent.SayDialogue("AmmoDispenserEquip");
			StopInteraction();
		}
		else if (equippedWeapon.invItemCount == equippedWeapon.maxAmmo)
		{
			interactingAgent.SayDialogue("AmmoDispenserFull");
			StopInteraction();
		}
		else if (!moneySuccess(buttonPrice))
		{
			StopInteraction();
		}
		else
		{
			equippedWeapon.invItemCount = equippedWeapon.maxAmmo;
			interactingAgent.SayDialogue("AmmoDispenserFilled");
			StopInteraction();
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Returns true for every refillable projectile weapon, even when nothing is bought, so the
		// use is treated as consumed; any other item returns false.
		if (item.itemType == "WeaponProjectile" && !item.noRefills)
		{
			if (combineType == "Combine")
			{
				// Value of the ammo still loaded. For example, with itemValue 100, maxAmmo 10 and
				// 4 rounds, num is 40, num2 prices the missing 60, num3 prices a full load, and
				// num4 is the price of one round rounded up.
				float num = (float)item.invItemCount / (float)item.maxAmmo * (float)item.itemValue;
				int num2 = Mathf.Clamp(determineMoneyCost((int)((float)item.itemValue - num), "AmmoDispenser"), 0, 9999);
				int num3 = Mathf.Clamp(determineMoneyCost(item.itemValue, "AmmoDispenser"), 0, 9999);
				int num4 = (int)Mathf.Ceil((float)num3 / (float)item.maxAmmo);
				if (item.invItemCount == item.maxAmmo)
				{
					interactingAgent.SayDialogue("AmmoDispenserFull");
					gc.audioHandler.Play(this, "CantDo");
				}
				else if (interactingAgent.inventory.money.invItemCount < num2 && interactingAgent.inventory.money.invItemCount >= num4)
				{
					float num5 = (float)interactingAgent.inventory.money.invItemCount / (float)num3;
					item.invItemCount += (int)(num5 * (float)item.maxAmmo);
					if (item.invItemCount > item.maxAmmo)
					{
						item.invItemCount = item.maxAmmo;
					}
					moneySuccess(interactingAgent.inventory.money.invItemCount);
					interactingAgent.SayDialogue("AmmoDispenserFilled");
					PlayAnim("MachineOperate", interactingAgent);
				}
				else if (moneySuccess(Mathf.Clamp(determineMoneyCost((int)((float)item.itemValue - num), "AmmoDispenser"), 0, 9999)))
				{
					item.invItemCount = item.maxAmmo;
					interactingAgent.SayDialogue("AmmoDispenserFilled");
					PlayAnim("MachineOperate", interactingAgent);
				}
			}
			return true;
		}
		return false;
	}

	public override void CollectPart()
	{
		base.CollectPart();
		collectedPart = true;
	}

	public override bool CollectedPart()
	{
		return collectedPart;
	}

	/// <summary>
	/// Uses the same oil pricing as DetermineButtons. The oil value is divided by 1.5, or by 3 with
	/// the stronger oil trait or the super special ability, which makes health cheaper.
	/// </summary>
	public void GiveMechOil()
	{
		InvItem invItem = new InvItem();
		invItem.invItemName = "OilContainer";
		invItem.invItemCount = 1;
		invItem.ItemSetup(false);
		float num = 1.5f;
		if (interactingAgent.statusEffects.hasTrait("OilRestoresMoreHealth") || interactingAgent.oma.superSpecialAbility)
		{
			num = 3f;
		}
		invItem.itemValue = (int)((float)invItem.itemValue / num);
		float num2 = (float)interactingAgent.health / (float)invItem.initCount * (float)invItem.itemValue;
		int num3 = Mathf.Clamp(determineMoneyCost((int)((float)interactingAgent.healthMax / (float)invItem.initCount * (float)invItem.itemValue - num2), "AmmoDispenser"), 0, 9999);
		int num4 = Mathf.Clamp(determineMoneyCost(invItem.itemValue, "AmmoDispenser"), 0, 9999);
		int num5 = (int)Mathf.Ceil((float)num4 / (float)invItem.maxAmmo);
		// A full-health agent is refused without being charged.
		if (interactingAgent.health == interactingAgent.healthMax)
		{
			interactingAgent.SayDialogue("AmmoDispenserFull");
			gc.audioHandler.Play(this, "CantDo");
		}
		else if (interactingAgent.inventory.money.invItemCount < num3 && interactingAgent.inventory.money.invItemCount >= num5)
		{
			float num6 = (float)interactingAgent.inventory.money.invItemCount / (float)num4;
			interactingAgent.statusEffects.ChangeHealth((int)(num6 * (float)invItem.initCount));
			moneySuccess(interactingAgent.inventory.money.invItemCount);
			interactingAgent.SayDialogue("AmmoDispenserFilled");
			PlayAnim("MachineOperate", interactingAgent);
			gc.audioHandler.Play(interactingAgent, "OilChangeHealth");
		}
		else if (moneySuccess(Mathf.Clamp(determineMoneyCost((int)((float)interactingAgent.healthMax / (float)invItem.initCount * (float)invItem.itemValue - num2), "AmmoDispenser"), 0, 9999)))
		{
			// After payment for the missing health succeeds, healthMax is passed to ChangeHealth.
			interactingAgent.statusEffects.ChangeHealth(interactingAgent.healthMax);
			interactingAgent.SayDialogue("AmmoDispenserFilled");
			PlayAnim("MachineOperate", interactingAgent);
			gc.audioHandler.Play(interactingAgent, "OilChangeHealth");
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Damage does not accumulate here; only a single hit of at least damageThreshold (30)
		// destroys the machine, so a 29-point hit leaves it standing.
		if ((double)damageAmount < (double)damageThreshold)
		{
			return;
		}
		DestroyMe(damagerObject);
	}

	public void AnimationSequence()
	{
		// While any of these conditions blocks animation, the countdown is paused, not run down.
		if (destroying || !activeObject || notInOriginalLocation || !spawnedShadow || !onCamera)
		{
			return;
		}
		animationCountdown -= Time.deltaTime;
		if (animationCountdown <= 0f)
		{
			// Only a functional machine moves to the second sprite; a broken one keeps resetting
			// to frame 0.
			if (animationFrame == 0 && functional)
			{
				ChangeSpriteByID(animateSpriteID2);
				animationFrame = 1;
			}
			else
			{
				ChangeSpriteByID(animateSpriteID);
				animationFrame = 0;
			}
			animationCountdown = 0.2f;
		}
	}

	public override void ObjectUpdate()
	{
		if (doAnimate)
		{
			AnimationSequence();
		}
	}
}
