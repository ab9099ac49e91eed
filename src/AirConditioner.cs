/*
 * Lets an agent load a syringe, a cocktail or a drug consumable into the air conditioner, so that
 * each gas vent in the same starting chunk receives that item's contents. Interact refuses when a
 * gas already exists for this chunk or when the agent carries nothing usable. Otherwise the
 * InsertItem button leads to UseItemOnObject, which starts a 2-second Operating coroutine.
 * FinishedOperating then removes one item and calls CreateGas. A non-server player instead sends
 * the item name and its first content string through objectMult, and ObjectAction rebuilds an
 * InvItem from those strings and calls CreateGas again.
 */
using System;
using UnityEngine;

public class AirConditioner : ObjectReal
{

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a recycled instance gets the same flags as a new
	/// one.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		destroyIfBetweenWalls = true;
		this.pickUppable = true;
		this.damageThreshold = 30;
		this.customShadow = true;
		breakForAthleteQuest = true;
		ambientAudio = "AirFiltrationAmbience";
	}

	/// <summary>
	/// Turns the Animator off and puts the RealSprite child back at zero offset and unit scale, so
	/// a recycled object starts from a neutral sprite.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		base.GetComponent<Animator>().enabled = false;
		this.objectSprite.transform.Find("RealSprite").transform.localPosition = new Vector3(0f, 0f, 0f);
		this.objectSprite.transform.Find("RealSprite").transform.localScale = new Vector3(1f, 1f, 1f);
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

	protected override void Start()
	{
		base.Start();
		StartCoroutine(RemoveIfNextToObject());
		StartCoroutine(WaitToStartAmbientAudio());
		AddExtraColliderWallS();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// A gas in the list with the same starting chunk means this chunk is already being gassed,
		// so the interaction ends before any button is shown.
		for (int i = 0; i < gc.gasesList.Count; i++)
		{
			Gas gas = gc.gasesList[i];
			if (startingChunk == gas.startingChunk)
			{
				interactingAgent.SayDialogue("AlreadyGassing");
				StopInteraction();
				return;
			}
		}
		if (!isBroken())
		{
			bool showButtons = false;
			// Buttons appear only if at least one inventory item passes playerHasUsableItem. An
			// inventory that holds only food with no Drugs category gets the CantUseAirConditioner
			// line instead.
			for (int j = 0; j < interactingAgent.inventory.InvItemList.Count; j++)
			{
				if (playerHasUsableItem(interactingAgent.inventory.InvItemList[j]))
				{
					showButtons = true;
					break;
				}
			}
			if (showButtons)
			{
				ShowObjectButtons();
			}
			else
			{
				interactingAgent.SayDialogue("CantUseAirConditioner");
				StopInteraction();
			}
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		buttons.Add("InsertItem");
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "InsertItem")
		{
			ShowUseOn("InsertItem");
		}
		else
		{
			StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// A true noMoreObjectActions suppresses the gas, and the flag is cleared on both paths.
		if (!noMoreObjectActions)
		{
			// myAction carries the item name and extraString the first content entry, matching
			// what the client branch of CreateGas sends. SetupDetails runs before CreateGas reads
			// itemType, Categories and statusEffect.
			InvItem item = new InvItem();
			item.invItemName = myAction;
			if (extraString != "" && extraString != null)
			{
				item.contents.Add(extraString);
			}
			item.SetupDetails(true);
			CreateGas(item);
		}
		noMoreObjectActions = false;
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Only the Combine type starts operating, but an accepted item returns true for any
		// combine type.
		if (item.invItemName == "Syringe" || item.invItemName == "Cocktail" || (item.itemType == "Consumable" && item.Categories.Contains("Drugs")))
		{
			if (combineType == "Combine")
			{
				StartCoroutine(Operating(interactingAgent, item, 2f, true, "Polluting"));
			}
			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		if (myItem.invItemName == "Syringe" || myItem.invItemName == "Cocktail" || (myItem.itemType == "Consumable" && myItem.Categories.Contains("Drugs")))
		{
			return true;
		}
		return false;
	}

	public override void FinishedOperating()
	{
		// Exactly one item is used up before the gas is made, so a stack of 3 syringes becomes 2.
		operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
		CreateGas(operatingItem);
		operatingAgent.skillPoints.AddPoints("PoisonAirPoints");
		StopInteraction();
	}

	public void CreateGas(InvItem item)
	{
		// Only the server writes into the vents. A client forwards the item and still counts the
		// Scientist unlock progress on its own side.
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal obj = gc.objectRealList[i];
				// Each GasVent in this object's starting chunk is filled, so two vents in the
				// chunk each gain one entry.
				if (!(obj.objectName == "GasVent") || !(startingChunk == obj.startingChunk))
				{
					continue;
				}
				GasVent gasVent = (GasVent)obj;
				// Syringes (any name containing Syringe) and cocktails pass contents[0], so their
				// contents must hold at least one entry. Drug consumables pass their statusEffect
				// instead.
				if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
				{
					gasVent.contents.Add(item.contents[0]);
					gasVent.syringe = item;
				}
				else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
				{
					gasVent.contents.Add(item.statusEffect);
				}
			}
			SwitchLinkOperate("GasVents", null, interactingAgent);
			gc.unlocks.DoUnlockProgress("Scientist", "Agent", 1);
		}
		else
		{
			if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
			{
				interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName, item.contents[0]);
			}
			else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
			{
				interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName);
			}
			gc.unlocks.DoUnlockProgress("Scientist", "Agent", 1);
		}
		PlayAnim("MachineOperate", interactingAgent);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of at least 30 destroys the object. Smaller hits get only the base
		// handling.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
