/*
 * Hackable vending object that buys items from the interacting agent for money until its earnings
 * reach a cap that grows with the endless level. The hacked flag and the earnings live in the
 * shared ora fields, and SaveWorldData and LoadWorldData write and read them together with
 * hackable. Close interaction goes through SellItems, which checks the cap and opens an item
 * prompt; UseItemOnObject then pays for the chosen item. Far interaction hacks the machine, which
 * raises later payouts by half. On clients a local copy of the earnings drives the cap check and
 * is sent to the server through the SetMoneyEarned object action after each sale.
 */
using UnityEngine;

public class PawnShopMachine : ObjectReal {
	/// <summary>
	/// Nonzero once prices were raised by a far-range hack; SaveWorldData writes it to intList.
	/// </summary>
	public int hacked{
		get {
			return ora.objectInt1;
		}
		set {
			ora.objectInt1 = value;
		}
	}

    /// <summary>
    /// Client copy of the earnings, used for the cap check when this player is not the server.
    /// SellItems copies it from moneyEarned, and each sale sends it back.
    /// </summary>
    public float moneyEarnedClient;
	public float moneyEarned{
		get {
			return ora.objectFloat1;
		}
		set {
            ora.objectFloat1 = value;
        }
	}

	/// <summary>
	/// Set in SetVars from the endless level, or to 999999 under the NoLimits challenge.
	/// </summary>
	public int moneyLimit;

	/// <summary>
	/// Set by CollectPart and returned by CollectedPart.
	/// </summary>
	public bool collectedPart{
		get {
			return ora.bool1;
		}
		set {
			ora.bool1 = value;
		}
	}

	public void SetVars(){
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = .2f;
		shiftAmountN = .36f;
	    damageThreshold = 15;
	    hackable = true;
	    pickUppable = true;
	    customShadow = true;
	    electronic = true;
	    canChargeRobot = true;
        canExplosiveStimulate = true;

		// The cap rises 5% per level above 1, with the level clamped to 1..15. Example: level 5
		// gives 1 + 4*0.05 = 1.2, so the cap is 240*1.2 = 288. Level 20 clamps to 15, giving 1.7
		// and a cap of 408.
		int tempInt = Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 15);
		float tempMoneyMult = 1 + ((tempInt - 1) * 0.05f);
		moneyLimit = (int)(240 * tempMoneyMult);

		if (gc.challenges.Contains ("NoLimits")) {
			moneyLimit = 999999;
		}

		vendingMachine = true;
	}

	public override void RevertAllVars(){
		base.RevertAllVars ();
		// Returns the saved and client state to defaults for reuse, then disables the animator and
		// resets the RealSprite child's position and scale.
		if (hacked != 0) {
			hacked = 0;
		}
	    if (moneyEarned != 0) {
	        moneyEarned = 0;
	    }
        moneyEarnedClient = 0;
		if (collectedPart) {
			collectedPart = false;
		}

		GetComponent<Animator> ().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
	}

	public override void CheckSaveWorldData () {
	    // Any departure from the defaults (hacked, hacking disabled, or money earned) makes the
	    // object write its own streaming entry instead of taking the base path.
	    if (streamingModified || hacked != 0 || hackable == false || moneyEarned != 0) {
            gc.saveLoadStreaming.UpdateTileObject(this);
            return;
	    }
        base.CheckSaveWorldData();
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition){
		base.SaveWorldData(worldData, elementPosition);
		worldData.intList [elementPosition] = hacked;
		worldData.boolList [elementPosition] = hackable;
		// Earnings are stored truncated to an int.
		worldData.intList2[elementPosition] = (int)moneyEarned;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition){
		base.LoadWorldData (worldData, elementPosition);
		hacked = worldData.intList [elementPosition];
		hackable = worldData.boolList[elementPosition];
		moneyEarned = worldData.intList2 [elementPosition];
	}

	/// <summary>
	/// Both first creation and RecycleAwake run SetVars, so the flags and the cap are recomputed
	/// for the current level.
	/// </summary>
	protected override void Awake(){
		base.Awake ();

		SetVars ();
	}

	public override void RecycleAwake(){
		base.RecycleAwake ();

		SetVars ();
	}

	protected override void Start(){
		base.Start ();

		MinimapDisplay ();
		AddExtraColliderWallS ();
	}

	public override void Interact(Agent agent) {
		base.Interact (agent);

		if (isBrokenShowButtons()) {
			return;
		}

		// An agent on the Alien big quest with fewer than 3 quest objects, standing close, on a
		// level without a mayor, gets the button menu instead of going straight to selling.
		// DetermineButtons adds SellItems and the alien-part button at close range.
		if (interactingAgent.bigQuest == "Alien" && interactingAgent.oma.bigQuestObjectCount < 3 && !interactingAgent.interactionHelper.interactingFar && !gc.loadLevel.LevelContainsMayor ()) {
			ShowObjectButtons ();
		} else {
			SellItems ();
		}
	}

	public void SellItems () {
		if (isBroken ()) {
			return;
		}
		
		// Uses the earnings held on this instance; UseItemOnObject repeats the check per sale.
		if (moneyEarned >= moneyLimit) {
			interactingAgent.SayDialogue("PawnShopMachineOut");
			gc.audioHandler.Play(this, "CantDo");
			StopInteraction ();

			return;
		}

        // Copies the current earnings into the client field before the item prompt opens, so that
        // UseItemOnObject can check the cap on clients.
        moneyEarnedClient = moneyEarned;
		ShowUseOn ("SellItem");
	}
		
	public override void InteractFar(Agent agent) {
		base.InteractFar (agent);

		if (isBroken () || tempNoOperating) {
			return;
		}

		HackObject (agent);
	}
	
	public override void MakeNonFunctional (PlayfieldObject damagerObject) {
		base.MakeNonFunctional (damagerObject);
		// The light is destroyed only on the first switch to non-functional.
		if (functional == true) {
			functional = false;

			DestroyLightReal ();
		}
	}

	public override void FinishedOperating () {
		// After a far (hacking) operation finishes, the buttons reopen so the hack options can be
		// picked.
		if (interactingAgent.interactionHelper.interactingFar) {
			ShowObjectButtons ();
		}

		base.FinishedOperating ();
	}

	public override void DetermineButtons(){
		base.DetermineButtons ();
		if (interactingAgent.interactionHelper.interactingFar) {
			// The price hack is offered only while not yet hacked. HackExplode is offered only to
			// the Hacker with its super ability or to agents with the HacksBlowUpObjects trait.
			if (hacked == 0) {
				buttons.Add ("IncreasePawnShopMachinePrices");
			}
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {
				buttons.Add ("HackExplode");
			}
		} else {
            buttons.Add("SellItems");
            ShowCollectAlienPartButton();
        }
	}

	public override void PressedButton(string buttonText, int buttonPrice){
		base.PressedButton (buttonText, buttonPrice);

		switch (buttonText) {
		//add extra buttons for this object in here
		case "IncreasePawnShopMachinePrices":
			gc.audioHandler.Play (interactingAgent, "Success");
			IncreasePawnShopMachinePrices (interactingAgent);

			StopInteraction ();
			break;
		case "SellItems":
			SellItems ();
			break;
		default:
			StopInteraction ();
			break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject){
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent, extraObject);

		// The base call can set noMoreObjectActions to skip this object's handling. It is cleared
		// afterwards so the next action runs normally.
		if (!noMoreObjectActions) {


			switch (myAction) {
			case "IncreasePawnShopMachinePrices":
				IncreasePawnShopMachinePrices (causerAgent);
				break;
			case "SetMoneyEarned":
				// A client sends its running total here after each sale, and it overwrites the
				// stored earnings.
				moneyEarned = extraFloat;
				break;
			}
		}
		noMoreObjectActions = false;
	}

	public void IncreasePawnShopMachinePrices(Agent causerAgent){
		// The server applies the hack directly. A client forwards it as an object action, which
		// ObjectAction handles by calling this method again.
		if (gc.serverPlayer) {
			hacked = 1;
			// Hackers with the super ability or the explode trait leave hackable unchanged; any
			// other agent disables further hacking.
			if ((causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") || causerAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {

			} else {
				hackable = false;
			}
		} else {
			interactingAgent.objectMult.ObjectAction (objectNetID, "IncreasePawnShopMachinePrices");
		}
	}

	public override void CollectPart(){
		base.CollectPart ();
		collectedPart = true;
	}
	public override bool CollectedPart(){
		return collectedPart;
	}

	//take damage
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount){
		base.DamagedObject (damagerObject, damageAmount);

		// A single hit of at least 15 destroys the machine; smaller hits get only the base
		// handling.
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType){
		// Only non-quest, droppable items with a nonzero value other than money qualify. The
		// method returns true for any such item whatever the combineType, and false otherwise.
		if (!item.questItem && item.invItemName != "Money" && item.itemValue != 0 && !item.CantDrop(interactingAgent)) {
			switch (combineType) {
			case "Combine":

                // The server checks its stored earnings, a client its local copy. The check comes
                // before payment, so the sale that crosses the cap is still paid in full.
                if ((gc.serverPlayer && moneyEarned >= moneyLimit) || (!gc.serverPlayer && moneyEarnedClient >= moneyLimit)) {
					interactingAgent.SayDialogue("PawnShopMachineOut");
					gc.audioHandler.Play(this, "CantDo");
				} else {
					int moneyCost = determineMoneyCostSelling(item, item.itemValue, "PawnShopMachine");

					// Hacked machines pay 50% more, truncated: a price of 25 becomes 37.
					if (hacked == 1) {
						moneyCost = (int)(moneyCost * 1.5f);
					}

					InvItem newItem = new InvItem ();
					newItem.invItemName = "Money";
					newItem.invItemCount = moneyCost;
					newItem.ItemSetup (true);

					// The sale goes ahead only if the money fits in the inventory; otherwise the
					// item is kept and the full-inventory response plays.
					if (interactingAgent.inventory.hasEmptySlotForItem (newItem)) {

						// Armor, items with charges and non-thrown weapons are removed whole;
						// other items lose one from their count.
						if (item.isArmor || item.isArmorHead || item.hasCharges || (item.isWeapon && item.itemType != "WeaponThrown")) {
							interactingAgent.inventory.DestroyItem (item);
						} else {
							interactingAgent.inventory.SubtractFromItemCount (item, 1);
						}

						interactingAgent.inventory.AddItem (newItem);
						gc.audioHandler.Play (interactingAgent, "BuyItem");
						interactingAgent.SayDialogue ("PawnShopMachineItem");
						PlayAnim ("MachineOperate", interactingAgent);
						moneyEarned += moneyCost;
                        moneyEarnedClient += moneyCost;
                        if(!gc.serverPlayer) {
                            interactingAgent.objectMult.ObjectAction(objectNetID, "SetMoneyEarned", moneyEarnedClient);
                        }
					} else {
						interactingAgent.inventory.PlayerFullResponse (interactingAgent);
					}
				}

				break;
			}
				return true;
		}

		return false;
	}
}
