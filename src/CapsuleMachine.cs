/*
 * A capsule vending machine that sells a random item for money. Without the "NoLimits" challenge,
 * it refuses further sales after three purchases. Used up close, it offers a purchase button. Used
 * from a distance, it is hacked and offers hack buttons. hacked, numPurchases and collectedPart
 * are kept in the shared ora fields. The server is the only side that changes hacked or
 * numPurchases. A client sends an ObjectAction, which comes back through the ObjectAction switch
 * on the server. In a streaming world, any change to this state is saved into WorldDataObject
 * lists and loaded back from them.
 */
using UnityEngine;

public class CapsuleMachine : ObjectReal
{
    /// <summary>
    /// Reset to 0 on recycling; no other code here reads or writes it.
    /// </summary>
    public int normalPrice;
    public bool hacked { get { return ora.bool1; } set { ora.bool1 = value; } }
    public int numPurchases { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }
    public bool collectedPart { get { return ora.bool2; } set { ora.bool2 = value; } }
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        shiftTowardWalls = true; faceAwayFromWalls = true; shiftAmountEW = 0.2f; shiftAmountN = 0.36f; damageThreshold = 15; hackable = true; pickUppable = true; customShadow = true; electronic = true; canChargeRobot = true; canExplosiveStimulate = true; vendingMachine = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (hacked)
        {
            hacked = false;
        }
        if (numPurchases != 0)
        {
            numPurchases = 0;
        }
        normalPrice = 0;
        if (collectedPart)
        {
            collectedPart = false;
        }
        // Stops the animator and resets the sprite child, so the machine's operate animation is
        // not carried into a recycled object.
        GetComponent<Animator>().enabled = false;
        objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
        objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
    }
    public override void CheckSaveWorldData()
    {
        // Saves this machine's own tile entry once it differs from a fresh machine in any way:
        // modified, no longer hackable, hacked, or sold from. An untouched machine is left to the
        // base handling.
        if(streamingModified || !hackable || hacked || numPurchases != 0)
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
        // The same three lists and the same elementPosition are used in LoadWorldData, so the two
        // methods must stay in step. boolList holds hackable, boolList2 holds hacked, and intList
        // holds numPurchases.
        worldData.boolList[elementPosition] = hackable;
        worldData.boolList2[elementPosition] = hacked;
        worldData.intList[elementPosition] = numPurchases;
    }
    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);
        hackable = worldData.boolList[elementPosition];
        hacked = worldData.boolList2[elementPosition];
        numPurchases = worldData.intList[elementPosition];
    }
    protected override void Awake()
    {
        base.Awake(); SetVars();
    }
    public override void RecycleAwake()
    {
        base.RecycleAwake(); SetVars();
    }
    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
        AddExtraColliderWallS();
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if(isBrokenShowButtons() == false)
        {
            // A machine with 3 or more purchases says "ObjectBroken" instead of showing buttons.
            // The NoLimits challenge removes this cap.
            if(numPurchases >= 3 && gc.challenges.Contains("NoLimits") == false)
            {
                interactingAgent.SayDialogue("ObjectBroken");
                StopInteraction();
            }
            else
            {
                ShowObjectButtons();
            }
        }
    }
    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        // A far interaction starts a hack only if the machine works and is not temporarily blocked
        // from operating.
        if(isBroken() == false && tempNoOperating == false)
        {
            HackObject(agent);
        }
    }
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // The check on functional makes the light get destroyed only once, even if this is called
        // again.
        if(functional)
        {
            functional = false;
            DestroyLightReal();
        }
    }
    public override void FinishedOperating()
    {
        // After a remote operation finishes, the hack buttons are shown before the base cleanup
        // runs.
        if(interactingAgent.interactionHelper.interactingFar)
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
            if(hacked == false)
            {
                // Once hacked, the machine no longer offers the price hack.
                buttons.Add("LowerCapsuleMachinePrice");
            }
            // HackExplode is offered only to the Hacker using the super special ability, or to an
            // agent with the HacksBlowUpObjects trait.
            if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }
        else
        {
            buttons.Add("SpawnCapsuleItem");
            // The price shown comes from determineMoneyCost("CapsuleMachine"). The same call sets
            // the charge in SpawnCapsuleItem.
            buttonPrices.Add(determineMoneyCost("CapsuleMachine"));
            ShowCollectAlienPartButton();
        }
    }
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch(buttonText)
        {
            case "SpawnCapsuleItem":
                SpawnCapsuleItem();
                break;
            case "LowerCapsuleMachinePrice":
                // The success sound plays and the interaction closes on the caller's side, whether
                // or not this instance is the server.
                gc.audioHandler.Play(interactingAgent, "Success");
                LowerCapsuleMachinePrice(interactingAgent);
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
        // noMoreObjectActions is always reset after each call, so a block affects only the current
        // action.
        if (noMoreObjectActions == false)
        {
            switch (myAction)
            {
                case "LowerCapsuleMachinePrice":
                    LowerCapsuleMachinePrice(causerAgent);
                    break;
                case "IncreaseNumPurchases":
                    IncreaseNumPurchases();
                    break;
            }
        }
        noMoreObjectActions = false;
    }
    public void LowerCapsuleMachinePrice(Agent causerAgent) //this works for server and client
    {
        if (gc.serverPlayer)
        {
            hacked = true;
            // Hacking uses up hackability, except for the Hacker with the super special ability or
            // an agent with HacksBlowUpObjects. Those agents keep hackable set, so they can still
            // be offered HackExplode.
            if ((causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") == false && causerAgent.statusEffects.hasTrait("HacksBlowUpObjects") == false)
            {
                hackable = false;
            }
        }
        else
        {
            // A client only forwards the request, so hacked changes once the server applies it.
            interactingAgent.objectMult.ObjectAction(objectNetID, "LowerCapsuleMachinePrice");
        }
    }
    public void IncreaseNumPurchases()
    {
        if (gc.serverPlayer)
        {
            numPurchases++;
        }
        else
        {
            // A client forwards the increment, and the server's numPurchases becomes the saved and
            // checked count.
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseNumPurchases");
        }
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
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
    public void SpawnCapsuleItem()
    {
        // A full inventory stops the sale before any money is taken.
        if (interactingAgent.inventory.hasEmptySlot() == false)
        {
            interactingAgent.inventory.PlayerFullResponse(interactingAgent);
            StopInteraction();
        }
        else
        {
            // If moneySuccess returns false, the interaction closes and no item is given.
            if(moneySuccess(determineMoneyCost("CapsuleMachine")) == false)
            {
                StopInteraction();
                return;
            }
            InvItem newItem = new InvItem();
            int tryCount = 0;
            bool hasItemAlready = false;
            // Retries while the chosen name is empty or the agent already owns the item, up to 300
            // tries. After the last try, whatever name was chosen is used.
            while ((newItem.invItemName == "" || newItem.invItemName == null || hasItemAlready == true) && tryCount < 300)
            {
                hasItemAlready = false;
                if (gc.streamingWorld)
                {
                    // The seed is the sum of the level seed, the endless level number, this
                    // machine's ID and its purchase count. For example, 1000 + 2 + 5 + 0 = 1007,
                    // and the next purchase uses 1008. The same machine at the same count always
                    // reseeds to the same value. Streaming worlds use the chunk object ID in place
                    // of the real-object ID.
                    UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID + numPurchases);
                }
                else
                {
                    UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID + numPurchases);
                }
                newItem.invItemName = gc.randomSelection.RandomSelect("DefaultChallenge", "Items");

                if (gc.quests.ItemRemovedFromGame(newItem.invItemName))
                {
                    // An item removed from the game is blanked, so the loop condition rejects it
                    // and tries again.
                    newItem.invItemName = "";
                }
                newItem.invItemName = interactingAgent.agentInvDatabase.SwapWeaponTypes(newItem.invItemName);
                if (interactingAgent.inventory.HasItem(newItem.invItemName))
                {
                    hasItemAlready = true;
                }
                tryCount++;
            }

            newItem.ItemSetup(true);
            // The stack size is set from the item's rewardCount.
            newItem.invItemCount = newItem.rewardCount;
            newItem.ShowPickingUpText(interactingAgent);
            interactingAgent.inventory.AddItem(newItem);
            // The count goes up only after the item is added. The next purchase then gets a
            // different seed and moves closer to the three-purchase cap.
            IncreaseNumPurchases();

            PlayAnim("MachineOperate", interactingAgent);
            StopInteraction();
        }
    }
}
