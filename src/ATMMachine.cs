/*
 * Runs an ATM-style machine object with several jobs. Up close it stores player items in a small
 * special inventory, lets stored items be retrieved or destroyed, takes payments for debt, cops
 * and the home quest, and drives the courier package delivery loop. From afar it can be hacked to
 * spill a seeded amount of money. Its state flags are backed by fields on ora and are written to
 * streaming world data whenever any of them differs from default. On a client, most actions set
 * local state and forward a named action through objectMult.ObjectAction, and ObjectAction replays
 * it on the server, often through the "…2" second-half methods, which do not charge money again.
 */
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ATMMachine : ObjectReal
{
	/// <summary>
	/// Set true by the DestroyItem button and false by RetrieveStoredItem just before ShowNPCChest
	/// opens the stored items. RevertAllVars clears it. Unlike the three flags below, it is not
	/// saved to world data.
	/// </summary>
	public bool destroyingItem;

	/// <summary>
	/// Backed by ora.bool1 rather than a field here. It becomes true once money has been spat out.
	/// That removes the SpitOutMoney far button and makes CheckSaveWorldData record this object.
	/// </summary>
	public bool didSpitOutMoney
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
	/// Backed by ora.bool2. It gates the DeliverPackage button in DetermineButtons, and EndDelivery
	/// clears it.
	/// </summary>
	public bool readyForDelivery
	{
		get
		{
			return ora.bool2;
		}
		set
		{
			ora.bool2 = value;
		}
	}

	/// <summary>
	/// Backed by ora.bool3. CollectPart sets it and CollectedPart reports it.
	/// </summary>
	public bool collectedPart
	{
		get
		{
			return ora.bool3;
		}
		set
		{
			ora.bool3 = value;
		}
	}

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a recycled instance gets the same base
	/// configuration as a new one. This also resets hackable to true after SpitOutMoney has cleared
	/// it.
	/// </summary>
	public void SetVars()
    {
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		// DamagedObject compares each single hit against this value. A hit of 29.9 leaves the
		// machine standing, while a hit of 30 destroys it.
		damageThreshold = 30;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		noStrikesIfDestroyed = true;
		vendingMachine = true;
	}

    /// <summary>
    /// Records the object in streaming data whenever it differs from its default: already modified,
    /// hacking disabled, or any of the three flags set. Otherwise the base class decides.
    /// </summary>
    public override void CheckSaveWorldData()
	{
		if (streamingModified || !hackable || didSpitOutMoney || readyForDelivery || collectedPart)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	/// <summary>
	/// Each flag goes to its own bool list at the same elementPosition. LoadWorldData must read
	/// back from the same lists in the same mapping, or flags would swap on reload.
	/// </summary>
	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = hackable;
		worldData.boolList2[elementPosition] = didSpitOutMoney;
		worldData.boolList3[elementPosition] = readyForDelivery;
		worldData.boolList4[elementPosition] = collectedPart;
	}

	/// <summary>
	/// Mirrors SaveWorldData list for list. It runs after base loading so these values are the ones
	/// that remain.
	/// </summary>
	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		hackable = worldData.boolList[elementPosition];
		didSpitOutMoney = worldData.boolList2[elementPosition];
		readyForDelivery = worldData.boolList3[elementPosition];
		collectedPart = worldData.boolList4[elementPosition];
	}

	/// <summary>
	/// Returns the machine to its initial state. The flags are cleared, the Animator is turned off,
	/// and the RealSprite child is put back to zero offset and unit scale. Turning the Animator off
	/// first stops it from driving that transform again after the reset.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (didSpitOutMoney)
		{
			didSpitOutMoney = false;
		}
		if (readyForDelivery)
		{
			readyForDelivery = false;
		}
		destroyingItem = false;
		if (collectedPart)
		{
			collectedPart = false;
		}
		GetComponent<Animator>().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
	}

	protected override void Awake()
    {
		base.Awake();
		SetVars();
		// The child InvDatabase is cached here once. RecycleAwake and FillWhenPossible use this
		// reference without looking it up again.
		specialInvDatabase = tr.Find("SpecialInventory").GetComponent<InvDatabase>();
	}

	/// <summary>
	/// Reuses the cached special inventory and reruns its own awake and start steps, so a recycled
	/// machine starts with refreshed storage.
	/// </summary>
	public override void RecycleAwake()
    {
		base.RecycleAwake();
		SetVars();
		specialInvDatabase.RecycleAwake();
		specialInvDatabase.RecycleStart();
	}

	protected override void Start()
	{
		base.Start();
		StartCoroutine(FillWhenPossible());
		MinimapDisplay();
		AddExtraColliderWallS();
	}

	/// <summary>
	/// Holds off filling the stored-item inventory until the world is ready. In a streaming world
	/// it waits for this object's starting chunk to finish loading; otherwise it waits for
	/// loadComplete. It then waits one more frame before filling.
	/// </summary>
	private IEnumerator FillWhenPossible()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!gc.loadComplete)
            {
				yield return null;
			}
		}
		// One extra frame after the load condition turns true, before FillSpecialInv runs.
		yield return null;
		specialInvDatabase.FillSpecialInv();
	}

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
		// The near-range button menu opens only when isBrokenShowButtons reports false.
		if (!isBrokenShowButtons())
		{
			ShowObjectButtons();
		}
	}

    /// <summary>
    /// A far interaction starts a hack, unless the machine is broken or temporarily not operating.
    /// </summary>
    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!isBroken() && !tempNoOperating)
        {
            HackObject(agent);
        }
    }

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// The functional check makes sure DestroyLightReal runs only the first time the machine
		// becomes non-functional.
		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		// After a far (hacking) operation completes, the button menu is shown again before the
		// base class finishes, so the hack options from DetermineButtons appear.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
		base.FinishedOperating();
	}

	/// <summary>
	/// Builds one of two menus. Far menu: SpitOutMoney until it has been used once, plus
	/// HackExplode for a Hacker with the super special ability or any agent with the
	/// HacksBlowUpObjects trait. Near menu: each option adds a name, a price and an extra string
	/// together, so the three lists stay aligned by index.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			if (!didSpitOutMoney)
			{
				buttons.Add("SpitOutMoney");
			}
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker")
				|| interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			// Records whether any near-range option applied. If none did, the agent says
			// NoReasonToUse.
			bool atLeastOneButton = false;
			// Offered only while a delivery is ready and the player carries an intact or a broken
			// courier package.
			if (readyForDelivery && (interactingAgent.inventory.HasItem("CourierPackage") || interactingAgent.inventory.HasItem("CourierPackageBroken")))
            {
				buttons.Add("DeliverPackage");
				buttonPrices.Add(0);
				buttonsExtra.Add("");
			}
			// Storing is unavailable in the Sandbox, SpeedRun and SpeedRun2 challenges, in custom
			// campaigns, and after level editing.
			if (!gc.challenges.Contains("Sandbox") && !gc.challenges.Contains("SpeedRun") && !gc.challenges.Contains("SpeedRun2") && !gc.customCampaign && !gc.wasLevelEditing)
            {
				buttons.Add("StoreItem");
				buttonPrices.Add(0);
				buttonsExtra.Add("");
				atLeastOneButton = true;
			}
			// Retrieving and destroying both need at least one stored item. Unlike storing, the
			// Sandbox challenge does not hide these options.
			if (!specialInvDatabase.isEmpty() && !gc.challenges.Contains("SpeedRun") && !gc.challenges.Contains("SpeedRun2") && !gc.customCampaign && !gc.wasLevelEditing)
			{
				buttons.Add("RetrieveStoredItem");
				buttonPrices.Add(0);
				buttonsExtra.Add("");
				buttons.Add("DestroyItem");
				buttonPrices.Add(0);
				buttonsExtra.Add("");
				atLeastOneButton = true;
			}
			// Any of the three debt levels shows one payment button, priced at the agent's full
			// CalculateDebt.
			if (interactingAgent.statusEffects.hasStatusEffect("InDebt") || (interactingAgent.statusEffects.hasStatusEffect("InDebt2") || interactingAgent.statusEffects.hasStatusEffect("InDebt3")))
			{
				buttons.Add("PayBackDebt");
				buttonPrices.Add(interactingAgent.CalculateDebt());
				buttonsExtra.Add("");
				atLeastOneButton = true;
			}
			if (interactingAgent.statusEffects.hasStatusEffect("OweCops1") || interactingAgent.statusEffects.hasStatusEffect("OweCops2"))
			{
				buttons.Add("PayCops");
				// When both owe effects are present, the OweCops1 price is used. Exactly one price
				// is added, which keeps the price list aligned with the button list.
				if (interactingAgent.statusEffects.hasStatusEffect("OweCops1"))
				{
					buttonPrices.Add(determineMoneyCost("PayCops1"));
				}
				else if (interactingAgent.statusEffects.hasStatusEffect("OweCops2"))
				{
					buttonPrices.Add(determineMoneyCost("PayCops2"));
				}
				buttonsExtra.Add("");
				atLeastOneButton = true;
			}
			// The home payment appears only for the Hobo big quest and only in a level without a
			// mayor.
			if (interactingAgent.bigQuest == "Hobo" && !gc.loadLevel.LevelContainsMayor())
			{
				buttons.Add("PutMoneyTowardHome");
				buttonPrices.Add(determineMoneyCost("PutMoneyTowardHome"));
				buttonsExtra.Add("");
				atLeastOneButton = true;
			}
			// ShowCollectAlienPartButton handles its own button; CanCollectAlienPart only decides
			// whether it counts toward atLeastOneButton.
			ShowCollectAlienPartButton();
			if (CanCollectAlienPart())
			{
				atLeastOneButton = true;
			}
			if (!atLeastOneButton)
			{
				interactingAgent.SayDialogue("NoReasonToUse");
			}
		}
	}

	/// <summary>
	/// StoreItem keeps the interaction open and shows the use-on picker, so the chosen item reaches
	/// UseItemOnObject. Retrieve and destroy open the chest view after setting destroyingItem.
	/// Every other option ends with StopInteraction.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
			case "StoreItem":
				ShowUseOn("StoreItem");
				Say("ATMInstruction");
				break;
			case "RetrieveStoredItem":
				destroyingItem = false;
				ShowNPCChest();
				break;
			case "DestroyItem":
				destroyingItem = true;
				ShowNPCChest();
				break;
			case "PayBackDebt":
				PayBackDebt();
				StopInteraction();
				break;
			case "PayCops":
				PayCops();
				StopInteraction();
				break;
			case "WithdrawInvestment":
				WithdrawInvestment();
				StopInteraction();
				break;
			case "FundResearch":
				FundResearch();
				StopInteraction();
				break;
			case "PutMoneyTowardHome":
				PutMoneyTowardHome();
				StopInteraction();
				break;
			case "SpitOutMoney":
				gc.audioHandler.Play(interactingAgent, "Success");
				SpitOutMoney(interactingAgent);
				StopInteraction();
				break;
			case "DeliverPackage":
				DeliverPackage(interactingAgent, false, false, 0);
				StopInteraction();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	/// <summary>
	/// Receives action names that clients forward through objectMult.ObjectAction. The "…2" names
	/// run only the second half of a payment, so money is not charged again. For the delivery
	/// results, extraFloat carries the DeliverPackage status time and is cast to int.
	/// noMoreObjectActions is reset after every call, so it suppresses only the current dispatch.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "PayBackDebt2":
					PayBackDebt2();
					break;
				case "FundResearch2":
					FundResearch2();
					break;
				case "PutMoneyTowardHome2":
					PutMoneyTowardHome2();
					break;
				case "SpitOutMoney":
					SpitOutMoney(causerAgent);
					break;
				case "DeliverPackageSuccess":
					DeliverPackage(causerAgent, true, true, (int)extraFloat);
					break;
				case "DeliverPackageSuccessBroken":
					DeliverPackage(causerAgent, true, false, (int)extraFloat);
					break;
				case "FindDeliveryAgent":
					FindDeliveryAgent(causerAgent, true, false);
					break;
				case "FindDeliveryAgentBroken":
					FindDeliveryAgent(causerAgent, true, true);
					break;
				case "DidPayCops":
					DidPayCops(causerAgent);
					break;
				case "EndDelivery":
					EndDelivery(true);
					break;
			}
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// Charges the full CalculateDebt through moneySuccess and stops if that fails. It then removes
	/// all three debt levels and zeroes the session debt entry at index isPlayer - 1 before running
	/// the shared follow-up.
	/// </summary>
	public void PayBackDebt()
	{
		if (!moneySuccess(interactingAgent.CalculateDebt()))
		{
			StopInteraction();
			return;
		}
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt2");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt3");
		gc.sessionData.debtAmount[interactingAgent.isPlayer - 1] = 0;
		PlayAnim("MachineOperate", interactingAgent);
		PayBackDebt2();
	}

	/// <summary>
	/// On the server, every agent whose gang matches the payer's gangStalking vanishes, and the
	/// payer speaks only if local. On a client, the payer speaks and forwards PayBackDebt2 so the
	/// server runs the same removal.
	/// </summary>
	public void PayBackDebt2()
    {
		if (interactingAgent.gc.serverPlayer)
		{
			if (interactingAgent.gangStalking > 0)
			{
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					if (gc.agentList[i].gang == interactingAgent.gangStalking)
					{
						gc.agentList[i].statusEffects.Vanish();
					}
				}
			}
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("PaidDebtSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("PaidDebtSelf");
			interactingAgent.objectMult.ObjectAction(objectNetID, "PayBackDebt2");
		}
	}

	/// <summary>
	/// Charges the OweCops1 price when that effect is present, otherwise the OweCops2 price. A
	/// failed charge stops the interaction. With neither effect present, nothing happens.
	/// </summary>
	public void PayCops()
	{
		if ((interactingAgent.statusEffects.hasStatusEffect("OweCops1") || interactingAgent.statusEffects.hasStatusEffect("OweCops2")))
		{
			bool success = false;
			if (interactingAgent.statusEffects.hasStatusEffect("OweCops1"))
			{
				if (!moneySuccess(determineMoneyCost("PayCops1")))
				{
					StopInteraction();
					return;
				}
				success = true;
			}
			else if (interactingAgent.statusEffects.hasStatusEffect("OweCops2"))
			{
				if (!moneySuccess(determineMoneyCost("PayCops2")))
				{
					StopInteraction();
					return;
				}
				success = true;
			}
			if (success)
			{
				DidPayCops(interactingAgent);
			}
		}
	}

	/// <summary>
	/// On the server it removes one owe-cops effect, with OweCops1 first, and plays the operate
	/// animation. It then grants AboveTheLaw to players and employed followers that the payer does
	/// not hate. Other players with the MustPayCops trait also get AboveTheLaw and have an owe-cops
	/// effect cleared. A client forwards DidPayCops and only speaks.
	/// </summary>
	public void DidPayCops(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			if (causerAgent.statusEffects.hasStatusEffect("OweCops1"))
			{
				causerAgent.statusEffects.RemoveStatusEffect("OweCops1", true, false);
			}
			else if (causerAgent.statusEffects.hasStatusEffect("OweCops2"))
			{
				causerAgent.statusEffects.RemoveStatusEffect("OweCops2", true, false);
			}
			PlayAnim("MachineOperate", causerAgent);
			causerAgent.SayDialogue("PaidDebtSelf");
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				// Players (isPlayer > 0) always pass. Non-players pass only if they have an
				// employer other than null or dummyAgent.
				if (agent.isPlayer <= 0 && (agent.employer == null || agent.employer == gc.dummyAgent))
				{
					continue;
				}
				if (causerAgent.relationships.GetRel(agent) == "Hateful")
				{
					continue;
				}
				agent.statusEffects.AddStatusEffect("AboveTheLaw", true, true);
			}
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				// Skips the payer, who was handled above, and any player without the MustPayCops
				// trait.
				if (!(gc.playerAgentList[j] != causerAgent) || !gc.playerAgentList[j].statusEffects.hasTrait("MustPayCops"))
				{
					continue;
				}
				if (!gc.playerAgentList[j].statusEffects.hasStatusEffect("AboveTheLaw"))
				{
					gc.playerAgentList[j].statusEffects.AddStatusEffect("AboveTheLaw", true, true);
				}
				if (gc.playerAgentList[j].statusEffects.hasStatusEffect("OweCops1"))
				{
					gc.playerAgentList[j].statusEffects.RemoveStatusEffect("OweCops1", true, false);
				}
				else if (gc.playerAgentList[j].statusEffects.hasStatusEffect("OweCops2"))
				{
					gc.playerAgentList[j].statusEffects.RemoveStatusEffect("OweCops2", true, false);
				}
			}
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "DidPayCops");
			causerAgent.SayDialogue("PaidDebtSelf");
		}
	}

	/// <summary>
	/// The money count is computed from the stored investment. The investment is zeroed only after
	/// confirming an empty slot, so a full inventory keeps it intact.
	/// </summary>
	public void WithdrawInvestment()
	{
		InvItem invItem = new InvItem();
		invItem.invItemName = "Money";
		invItem.ItemSetup(true);
		invItem.invItemCount = gc.FindStockMoney(gc.sessionData.investment[interactingAgent.isPlayer]);
		if (!interactingAgent.inventory.hasEmptySlotForItem(invItem))
		{
			interactingAgent.inventory.PlayerFullResponse(interactingAgent);
			return;
		}
		// Indexed by isPlayer directly, unlike the isPlayer - 1 index PayBackDebt uses for
		// debtAmount.
		gc.sessionData.investment[interactingAgent.isPlayer] = 0;
		interactingAgent.inventory.AddItem(invItem);
	}

	/// <summary>
	/// Charges the FundResearch price and stops if that fails. Otherwise it animates and hands off
	/// to FundResearch2, which adds the quest points on the server.
	/// </summary>
	public void FundResearch()
	{
		if (!moneySuccess(determineMoneyCost("FundResearch")))
		{
			StopInteraction();
			return;
		}
		PlayAnim("MachineOperate", interactingAgent);
		FundResearch2();
	}

	/// <summary>
	/// The server adds the FundResearch big quest points. A client speaks and forwards
	/// FundResearch2 so the server adds them.
	/// </summary>
	public void FundResearch2()
    {
		if (interactingAgent.gc.serverPlayer)
		{
			gc.quests.AddBigQuestPoints(interactingAgent, "FundResearch");
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("FundedResearchSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("FundedResearchSelf");
			interactingAgent.objectMult.ObjectAction(objectNetID, "FundResearch2");
		}
	}

	/// <summary>
	/// Refuses once bigQuestObjectCount reaches 100, unless the NoLimits challenge is on. The cap
	/// is checked before any money is taken.
	/// </summary>
	public void PutMoneyTowardHome()
	{
		if (interactingAgent.oma.bigQuestObjectCount >= 100 && !gc.challenges.Contains("NoLimits"))
		{
			interactingAgent.SayDialogue("CantPutMoreMoneyTowardHome");
			return;
		}
		if (!moneySuccess(determineMoneyCost("PutMoneyTowardHome")))
		{
			StopInteraction();
			return;
		}
		PlayAnim("MachineOperate", interactingAgent);
		PutMoneyTowardHome2();
	}

	/// <summary>
	/// Same server and client split as FundResearch2, adding PutMoneyTowardHome points.
	/// </summary>
	public void PutMoneyTowardHome2()
	{
		if (interactingAgent.gc.serverPlayer)
		{
			gc.quests.AddBigQuestPoints(interactingAgent, "PutMoneyTowardHome");
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("PutMoneyTowardHomeSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("PutMoneyTowardHomeSelf");
			interactingAgent.objectMult.ObjectAction(objectNetID, "PutMoneyTowardHome2");
		}
	}
	/// <summary>
	/// Returns false for items that cannot be stored: quest items, Money, zero-value items,
	/// undroppable items, or items flagged as not storable in the ATM. An eligible item with a
	/// combineType other than Combine returns true without storing. A Combine pays the storage cost
	/// through moneySuccess, moves the item into the special inventory and saves the result.
	/// </summary>
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (!item.questItem && item.invItemName != "Money" && item.itemValue != 0 && !item.CantDrop(interactingAgent) && !item.cantStoreInATMMachine)
		{
			if (combineType == "Combine")
			{
				if (moneySuccess(determineMoneyCostSelling(item, item.itemValue, "ATMMachine")))
				{
					interactingAgent.inventory.DestroyItem(item);
					gc.audioHandler.Play(interactingAgent, "BuyItem");
					if (specialInvDatabase.HasItem(item.invItemName) && item.stackable && !item.isWeapon)
					{
						specialInvDatabase.FindItem(item.invItemName);
					}
					// When storage has no room, a random slot is evicted to make space. If that
					// slot holds null, slot 0 is destroyed instead.
					if (!specialInvDatabase.hasEmptySlotForItem(item))
					{
						int num = Random.Range(0, specialInvDatabase.InvItemList.Count);
						if (specialInvDatabase.InvItemList[num] != null)
                        {
							specialInvDatabase.DestroyItem(specialInvDatabase.InvItemList[num]);
						}
						else
                        {
							specialInvDatabase.DestroyItem(specialInvDatabase.InvItemList[0]);
						}
					}
					// Normalises the stored count. A nonzero rechargeAmount stores 1. A nonzero
					// rechargeAmountInverse is checked second and overrides that with its own
					// value.
					if (item.rechargeAmount != 0)
					{
						item.invItemCount = 1;
					}
					if (item.rechargeAmountInverse != 0)
					{
						item.invItemCount = item.rechargeAmountInverse;
					}
					specialInvDatabase.AddItem(item);
					for (int i = 0; i < specialInvDatabase.InvItemList.Count; i++)
					{
						if (specialInvDatabase.InvItemList[i].invItemName == item.invItemName)
						{
							break;
						}
					}
					// Mirrors slots 0–4 into storedItem through storedItem5. With three items,
					// only the first three fields change and storedItem4 and storedItem5 keep
					// their old values; any slot past index 4 is not mirrored.
					for (int z = 0; z < specialInvDatabase.InvItemList.Count; z++)
					{
						if (z == 0)
						{
							gc.sessionDataBig.storedItem = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[z]);
						}
						else if (z == 1)
						{
							gc.sessionDataBig.storedItem2 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[z]);
						}
						else if (z == 2)
						{
							gc.sessionDataBig.storedItem3 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[z]);
						}
						else if (z == 3)
						{
							gc.sessionDataBig.storedItem4 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[z]);
						}
						else if (z == 4)
						{
							gc.sessionDataBig.storedItem5 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[z]);
						}
					}
					// Persists the mirrored stored items before the confirmation message and
					// animation.
					gc.unlocks.SaveUnlockData(true);
					Say("ATMItemStored");
					PlayAnim("MachineOperate", interactingAgent);
					StopInteraction();
					return true;
				}
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// A Hacker with the super special ability, or an agent with HacksBlowUpObjects, keeps the
	/// machine hackable; anyone else disables further hacks. The server reseeds Unity's shared
	/// Random from the level seed, the endless level number and this object's ID, so the same
	/// machine on the same level always yields the same amount.
	/// </summary>
	public void SpitOutMoney(Agent causerAgent)
    {
		if (gc.serverPlayer)
		{
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
			didSpitOutMoney = true;
			InvItem invItem2 = new InvItem();
			invItem2.invItemName = "Money";
			invItem2.ItemSetup(false);
			if (gc.streamingWorld)
			{
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
			}
			else
			{
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
			}
			// The integer overload of Random.Range excludes its upper bound, so the amount is 10
			// to 40.
			invItem2.invItemCount = Random.Range(10, 41);
			Vector3 vector = tr.position;
			// The money lands 0.16 units out on the facing side; an unrecognised direction drops
			// it at the machine's own position.
			switch (direction)
			{
				case "N":
					vector = new Vector3(tr.position.x, tr.position.y + 0.16f, tr.position.z);
					break;
				case "S":
					vector = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
					break;
				case "E":
					vector = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
					break;
				case "W":
					vector = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
					break;
			}
			Item item = gc.spawnerMain.SpillItem(vector, invItem2);
			item.startingOwner = 888;
		}
		else
		{
			// A client applies the same flag changes locally, then asks the server to spawn the
			// money through the SpitOutMoney action.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
			didSpitOutMoney = true;
			interactingAgent.objectMult.ObjectAction(objectNetID, "SpitOutMoney");
		}
	}

	/// <summary>
	/// Returns a new recipient for a courier package, or null. The limit is 6 deliveries, or 10
	/// with MoreDeliveries or as a Courier with the super special ability. Once deliveriesMade
	/// reaches the limit, the player says DeliveriesDone, and the CantDo sound plays only when
	/// doTalk is set. Candidates are searched only in levels without a mayor.
	/// </summary>
	public Agent FindDeliveryAgent(Agent myPlayer, bool doTalk, bool brokenPackage)
	{
		int packagesToBeDelivered = 6;
		if (myPlayer.statusEffects.hasTrait("MoreDeliveries") || (myPlayer.oma.superSpecialAbility && myPlayer.agentName == "Courier"))
		{
			packagesToBeDelivered = 10;
		}
		if (myPlayer.deliveriesMade >= packagesToBeDelivered)
		{
			myPlayer.SayDialogue("DeliveriesDone");
			if (doTalk)
			{
				gc.audioHandler.Play(myPlayer, "CantDo");
			}
			return null;
		}
		List<Agent> agentList = new List<Agent>();
		bool haveSomeoneActive = false;
		if (!gc.loadLevel.LevelContainsMayor())
        {
			// Search passes run with shrinking minimum distances of 25, 20 and 15. The first
			// delivery adds a fourth pass at 0. A pass scans only if earlier passes found nobody,
			// so farther agents are preferred.
			int radiumToSearch = 3;
			if (myPlayer.deliveriesMade == 0)
            {
				radiumToSearch = 4;
			}
			for (int k = 0; k < radiumToSearch; k++)
			{
				int minimumDistance = 25;
				if (k == 1)
				{
					minimumDistance = 20;
				}
				else if (k == 2)
				{
					minimumDistance = 15;
				}
				else if (k == 3)
				{
					minimumDistance = 0;
				}
				if (agentList.Count == 0)
				{
					for (int i = 0; i < gc.agentList.Count; i++)
					{
						Agent agent = gc.agentList[i];
						bool isHouse = false;
						if (agent.hasStartingChunkReal && (agent.startingChunkReal.description == "Apartments" || agent.startingChunkReal.description == "House" || agent.startingChunkReal.description == "OfficeBuilding" || agent.startingChunkReal.description == "HouseUptown" || agent.startingChunkReal.description == "Cabin" || agent.startingChunkReal.description == "MilitaryOutpost" || agent.startingChunkReal.description == "Farm" || agent.startingChunkReal.description == "Cave"))
						{
							isHouse = true;
						}
						// An agent already holding a package ends this scan. haveSomeoneActive
						// then wins over any candidates gathered.
						if (agent.oma.hasCourierPackage)
						{
							haveSomeoneActive = true;
							break;
						}
						if ((agent.agentName == "Shopkeeper" || agent.agentName == "DrugDealer" || agent.agentName == "Clerk" || agent.agentName == "Bartender" || (isHouse == true)) && (agent.hasStartingChunkReal || agent.ownerID != 0) && agent.startingChunkRealDescription != "DeportationCenter" && agent.startingChunkRealDescription != "ConfiscationCenter" && agent.defaultGoalCode != goalType.WanderFar)
						{
							relStatus rs = agent.relationships.GetRelCode(myPlayer);
							bool MetRequirement = false;
							bool MetRequirement2 = true;
							// Only the first delivery also requires the candidate to be beyond the
							// minimum distance from the player. Every delivery requires that
							// distance from this machine.
							if (myPlayer.deliveriesMade == 0)
                            {
								MetRequirement2 = Vector2.Distance(agent.tr.position, myPlayer.tr.position) > minimumDistance;
							}
							MetRequirement = Vector2.Distance(agent.tr.position, tr.position) > minimumDistance;
							// A candidate must be non-hostile, non-annoyed, alive and free. It
							// must also not have held a package earlier in this delivery run,
							// which EndDelivery resets.
							if ((agent.startingChunk != 0 || agent.ownerID != 0) && agent.oma.modProtectsProperty != 1 && agent.prisoner == 0 && !agent.isBigQuestObject && !agent.dead && rs != relStatus.Hostile && rs != relStatus.Annoyed && MetRequirement && MetRequirement2 && !agent.oma.previouslyHadCourierPackage && !agent.statusEffects.hasTrait("CantSpeakEnglish") && !agent.QuestInvolvementFull())
							{
								agentList.Add(agent);
							}
						}
					}
				}
			}
		}
		if (haveSomeoneActive)
        {
			if (myPlayer.localPlayer)
			{
				gc.audioHandler.Play(myPlayer, "CantDo");
				if (!myPlayer.statusEffects.hasStatusEffect("DeliverPackage"))
				{
					myPlayer.SayDialogue("OtherPlayerDelivering");
				}
				else
                {
					myPlayer.SayDialogue("SomeoneHasPackage");
				}
			}
		}
		else
		{
			if (agentList.Count > 0)
			{
				Agent agent;
				agent = null;
				// A client forwards the search so the server assigns the package. The server marks
				// the chosen agent, adds its map marker and quest marker, and makes the agent's
				// chunk allies friendly toward the player.
				if (!gc.serverPlayer)
				{
					if (brokenPackage)
					{
						gc.playerAgent.objectMult.ObjectAction(objectNetID, "FindDeliveryAgentBroken");
					}
					else
					{
						gc.playerAgent.objectMult.ObjectAction(objectNetID, "FindDeliveryAgent");
					}
					agent = agentList[Random.Range(0, agentList.Count)];
				}
				else
				{
					agent = agentList[Random.Range(0, agentList.Count)];
					Debug.Log("Chose Delivery Agent: " + agent);
					agent.oma.hasCourierPackage = true;
					agent.SpawnNewMapMarker();
					myPlayer.oma.NetworkbigQuestTarget1 = "x";
					if (gc.multiplayerMode)
						gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(agent.objectNetID, "Courier", false);
					agent.agentInteractions.BecomeFriendlyWithAlliesAllInChunk(agent, myPlayer);
				}
				if (myPlayer.localPlayer)
				{
					if (!brokenPackage)
					{
						gc.audioHandler.Play(myPlayer, "UseDeliveryApp");
					}
				}
				return agent;
			}
			else
			{
				// The CantDo sound is skipped while a BuyItem sound helper is active.
				bool didPlay = true;
				for (int j = 0; j < gc.soundHelperList.Count; j++)
				{
					if (gc.soundHelperList[j].clipName == "BuyItem")
					{
						didPlay = false;
						break;
					}
				}
				if (didPlay)
				{
					gc.audioHandler.Play(myPlayer, "CantDo");
				}
				myPlayer.SayDialogue("NoDeliveryNoAgentsNeed");
			}
		}
		return null;
	}

	/// <summary>
	/// The package counts as broken if a broken one is carried or if a known result says failure.
	/// Payment goes to the local player: 5 + 2 × deliveriesMade, counted before the increment, and
	/// doubled by MoreMoneyFromDeliveries or the Courier super ability. For example, 3 prior
	/// deliveries pay 11, or 22 doubled. Broken packages pay nothing.
	/// </summary>
	public void DeliverPackage(Agent causerAgent, bool knowResult, bool resultSuccess, int effectTime)
	{
		bool packageBroken = false;
		if (causerAgent.inventory.HasItem("CourierPackageBroken") || (knowResult == true && resultSuccess == false))
        {
			packageBroken = true;
        }
		if (causerAgent.inventory.HasItem("CourierPackage") || (knowResult == true && resultSuccess == true) || packageBroken == true)
		{
			int packagesToBeDelivered = 6;
			if (causerAgent.statusEffects.hasTrait("MoreDeliveries") || (causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Courier"))
			{
				packagesToBeDelivered = 10;
			}
			if (causerAgent.localPlayer)
			{
				if (nonQuestObjectMarker != null)
				{
					Destroy(nonQuestObjectMarker);
				}
				if (!packageBroken)
				{
					InvItem invItem = new InvItem();
					invItem.invItemName = "Money";
					invItem.invItemCount = 5 + causerAgent.deliveriesMade * 2;
					if (causerAgent.statusEffects.hasTrait("MoreMoneyFromDeliveries") || (causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Courier"))
					{
						invItem.invItemCount *= 2;
					}
					invItem.SetupDetails(false);
					causerAgent.inventory.AddItem(invItem);
				}
				causerAgent.courierPackageDamage = 0;
			}
			// The server clears every player's DeliverPackage status. If no time was passed in, it
			// keeps the holder's remaining time. It then asks FindDeliveryAgent for the next
			// recipient, and FindDeliveryAgent itself returns null at the limit.
			if (gc.serverPlayer)
			{
				causerAgent.deliveriesMade++;
				Agent packageOwner = interactingAgent;
				for (int j = 0; j < gc.playerAgentList.Count; j++)
                {
					if (gc.playerAgentList[j].statusEffects.hasStatusEffect("DeliverPackage"))
                    {
						packageOwner = gc.playerAgentList[j];
						if (effectTime == 0)
						{
							foreach (StatusEffect statusEffect in packageOwner.statusEffects.StatusEffectList)
							{
								if (statusEffect.statusEffectName == "DeliverPackage")
								{
									effectTime = statusEffect.curTime;
									break;
								}
							}
						}
						gc.playerAgentList[j].statusEffects.RemoveStatusEffect("DeliverPackage", false);
					}
				}
				if (!packageBroken)
				{
					gc.quests.AddBigQuestPoints(causerAgent, "DeliverPackage");
				}
				Agent agent = FindDeliveryAgent(causerAgent, false, packageBroken);
				if (agent != null && causerAgent.deliveriesMade < packagesToBeDelivered)
				{
					// The next recipient paths toward this machine and carries over the package
					// owner, the remaining time and the broken state.
					agent.pathfindingAI.FindPathDist(tr.position, packageOwner, "AtATM", effectTime, packageBroken);
					if (interactingAgent.localPlayer)
					{
						if (packageBroken)
						{
							gc.audioHandler.Play(interactingAgent, "Fail");
						}
						else
						{
							gc.audioHandler.Play(interactingAgent, "DeliverPackage");
						}
					}
				}
				else
				{
					if (interactingAgent.localPlayer)
					{
						if (packageBroken)
						{
							causerAgent.SayDialogue("DeliveryFail");
							gc.audioHandler.Play(interactingAgent, "Fail");
						}
						else
						{
							causerAgent.SayDialogue("DeliverySuccess");
							gc.audioHandler.Play(interactingAgent, "DeliverPackage");
						}
					}
					EndDelivery(true);
				}
			}
			else
			{

				// A client increments locally, reads its own remaining DeliverPackage time, and
				// sends it with the success or broken action. It then ends the delivery through
				// the EndDelivery action if no further recipient is found.
				causerAgent.deliveriesMade++;
				foreach (StatusEffect statusEffect in causerAgent.statusEffects.StatusEffectList)
				{
					if (statusEffect.statusEffectName == "DeliverPackage")
					{
						effectTime = statusEffect.curTime;
						break;
					}
				}
				if (packageBroken)
				{
					causerAgent.objectMult.ObjectAction(objectNetID, "DeliverPackageSuccessBroken", effectTime);
				}
				else
				{
					causerAgent.objectMult.ObjectAction(objectNetID, "DeliverPackageSuccess", effectTime);
				}
				if (FindDeliveryAgent(causerAgent, false, packageBroken) != null && causerAgent.deliveriesMade < packagesToBeDelivered)
				{
					if (packageBroken)
					{
						gc.audioHandler.Play(interactingAgent, "Fail");
					}
					else
					{
						gc.audioHandler.Play(interactingAgent, "DeliverPackage");
					}
				}
				else
				{
					if (packageBroken)
					{
						causerAgent.SayDialogue("DeliveryFail");
						gc.audioHandler.Play(interactingAgent, "Fail");
					}
					else
					{
						causerAgent.SayDialogue("DeliverySuccess");
						gc.audioHandler.Play(interactingAgent, "DeliverPackage");
					}
					gc.playerAgent.objectMult.ObjectAction(objectNetID, "EndDelivery");
				}
			}
		}
	}

	/// <summary>
	/// Takes the machine out of the quest object list, clears readyForDelivery and removes its
	/// marker. It also strips the package and marker from every agent holding one. When any holder
	/// existed, or when reallyEnded was passed true, previouslyHadCourierPackage is cleared on all
	/// agents, so everyone becomes eligible again for later runs.
	/// </summary>
	public void EndDelivery(bool reallyEnded)
    {
		isBigQuestObject = false;
		readyForDelivery = false;
		gc.quests.bigQuestObjectList.Remove(this);
		if (nonQuestObjectMarker != null)
		{
			Destroy(nonQuestObjectMarker);
		}
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.oma.hasCourierPackage)
			{
				reallyEnded = true;
				agent.oma.hasCourierPackage = false;
				agent.oma.previouslyHadCourierPackage = false;
				gc.quests.bigQuestObjectList.Remove(agent);
				agent.isBigQuestObject = false;
				agent.oma.NetworkbigQuestTarget1 = "x";
				if (agent.nonQuestObjectMarker != null)
				{
					agent.nonQuestObjectMarker.DestroyMe();
				}
				agent.MinimapDisplay();
				if (gc.multiplayerMode) 
					gc.playerAgent.objectMult.CallRpcRecreateQuestMarker(agent.objectNetID);
			}
		}
		if (reallyEnded)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (agent.oma.previouslyHadCourierPackage)
				{
					agent.oma.previouslyHadCourierPackage = false;
				}
			}
		}
		MinimapDisplay();
		if (gc.multiplayerMode) 
			gc.playerAgent.objectMult.CallRpcRecreateQuestMarker(objectNetID);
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

	
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Only a single hit at or above damageThreshold destroys the machine; smaller hits do not
		// add up here.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
		
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// The destroying check keeps repeated calls from running twice. On the server, destroying
		// the machine also removes the DeliverPackage status from every player.
		if (!destroying)
		{
			base.DestroyMe(damagerObject);
			if (gc.serverPlayer)
			{
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					if (gc.playerAgentList[i].statusEffects.hasStatusEffect("DeliverPackage"))
                    {
						gc.playerAgentList[i].statusEffects.RemoveStatusEffect("DeliverPackage");
					}
				}
			}
		}
	}
}
