/*
 * Models a safe that begins locked and opens by one of several routes: a combination tied to its
 * chunk, a cracking tool or buster run as a timed operation, a remote hack, being made
 * non-functional, or a hit heavy enough to destroy it. While the safe is locked, Interact shows
 * the button menu built by DetermineButtons. Once it is unlocked, Interact opens the contents and
 * grants the treasure bonus. UnlockSafe is the shared end point for every unlocking route, and
 * ObjectAction maps an incoming "Unlock" action back onto it. The locked and hackable states are
 * written to world data and read back in the same slots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class Safe : ObjectReal
{
    public Agent distributedKey;
    /// <summary>
    /// Stored in ora.bool1 rather than in a field, so reverting, saving and loading all go through
    /// this property.
    /// </summary>
    public bool locked
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    /// <summary>
    /// Called from both Awake and RecycleAwake, so fresh and recycled safes start from the same
    /// defaults, always locked.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;

        fourDirection = true;
        shiftAmountN = .36f;
        chestMoneyTier = 3;
        distributedKey = null;
        chestReal = true;
        fireProof = true;
        damageAccumulates = false;
        cantMakeFollowersAttack = true;
        // Checked per hit in DamagedObject: a single hit of 100 or more destroys the safe, and
        // smaller hits do not add up because damageAccumulates is false.
        damageThreshold = 100;
        chestType = "Treasure";

        hackable = true;
        customShadow = true;

        electronic = true;

        locked = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        // Returns a recycled safe to its locked default.
        if (!locked)
        {
            locked = true;
        }
        distributedKey = null;
    }

    public override void CheckSaveWorldData()
    {
        // A safe that was unlocked, or had hackable cleared by UnlockSafe, differs from its
        // defaults, so it is recorded through UpdateTileObject.
        if (streamingModified || !locked || !hackable)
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

        // LoadWorldData reads these same two slots in the same order, so both methods must change
        // together.
        worldData.boolList[elementPosition] = locked;
        worldData.boolList2[elementPosition] = hackable;
    }

    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);

        locked = worldData.boolList[elementPosition];
        hackable = worldData.boolList2[elementPosition];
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
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // While locked, only the menu is shown. Unlocked safes skip it and give up their contents
        // straight away.
        if (locked)
        {
            ShowObjectButtons();
        }
        else
        {
            ShowChest();
            TreasureBonus(interactingAgent);
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        // The remote hack is only offered when the safe is not broken and not temporarily blocked
        // from operating.
        if (!isBroken() && !tempNoOperating)
        {
            HackObject(agent);
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional == true)
        {
            functional = false;
        }
        // Disabling the safe also unlocks it.
        UnlockSafe();
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Up close, at most one kind of item option is offered, in priority order: combination,
        // then cracking tool, then buster. Far away, the only option is HackSafe.
        if (!interactingAgent.interactionHelper.interactingFar)
        {
            bool useItemOnObject = false;
            foreach (InvItem item in interactingAgent.inventory.InvItemList)
            {
                // A combination only counts if its chunk list includes the chunk this safe started
                // in. One button is added for each matching combination item.
                if (item.invItemName == "SafeCombination" && item.chunks.Contains(startingChunk))
                {
                    buttons.Add("UseSafeCombination");
                    buttonsExtra.Add("");
                    useItemOnObject = true;
                }
            }

            if (!useItemOnObject && interactingAgent.inventory.HasItem("SafeCrackingTool"))
            {
                buttons.Add("UseSafeCrackingTool");
                buttonsExtra.Add("");
                useItemOnObject = true;
            }

            if (!useItemOnObject && interactingAgent.inventory.HasItem("SafeBuster"))
            {
                buttons.Add("UseSafeBuster");

                // Up close, buttons and buttonsExtra are appended in pairs, so their indexes line
                // up. The buster's extra text shows its remaining count, for example " (3)".
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("SafeBuster").invItemCount + ")");
                useItemOnObject = true;
            }

            if (!useItemOnObject)
            {
                // The refusal line is spoken only when no usable item was found and the safe is
                // still locked.
                if (locked)
                {
                    interactingAgent.SayDialogue("CantOpenSafe");
                }
            }
        }
        else
        {
            buttons.Add("HackSafe");
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        if (buttonText == "Unlock")
        {
            ShowUseOn("Unlock");
        }
        else if (buttonText == "UseSafeCombination")
        {
            // The combination works instantly. UnlockSafe removes the combination key items, so no
            // count is subtracted here.
            UnlockSafe();
            ShowChest();
            TreasureBonus(interactingAgent);
        }
        else if (buttonText == "UseSafeCrackingTool")
        {
            // Tools start a 2-second "Unlocking" operation, and its outcome is handled in
            // FinishedOperating.
            StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("SafeCrackingTool"), 2f, true, "Unlocking"));
        }
        else if (buttonText == "UseSafeBuster")
        {
            StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("SafeBuster"), 2f, true, "Unlocking"));
        }
        else if (buttonText == "HackSafe")
        {
            // A hack unlocks the safe but does not open it, so its contents still require a later
            // near interaction.
            gc.audioHandler.Play(interactingAgent, "Success");
            UnlockSafe();
            StopInteraction();
        }
        else
        {
            StopInteraction();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (!noMoreObjectActions)
        {
            if (myAction == "Unlock")
            {
                UnlockSafe();
            }
        }
        // The flag is cleared after every call, so a suppression set before this call applies to
        // this one action only.
        noMoreObjectActions = false;
    }

    /// <summary>
    /// Clearing hackable along with locked stops further hacks and makes CheckSaveWorldData persist
    /// the change. A non-server player also forwards "Unlock" by network id.
    /// </summary>
    public void UnlockSafe()
    {
        DestroyKeyItem("SafeCombination");
        locked = false;
        hackable = false;

        if (!gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "Unlock");
        }
    }

    /// <summary>
    /// Returning true marks these items as usable on the safe whatever the combineType, but only
    /// "Combine" acts. The combination is matched here against specificChunk rather than a chunk
    /// list, and one is subtracted from its count.
    /// </summary>
    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        if (item.invItemName == "SafeCombination" && item.specificChunk == startingChunk)
        {
            if (combineType == "Combine")
            {
                playerInvDatabase.SubtractFromItemCount(item,1);
                UnlockSafe();
                ShowChest();
                TreasureBonus(interactingAgent);
            }
            return true;
        }
        else if (item.invItemName == "SafeBuster")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        else if (item.invItemName == "SafeCrackingTool")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // An unlocked safe never reports a usable item. A locked one reports a usable item only
        // for safe-capable items whose chunk list includes this safe's starting chunk.
        if (locked)
        {
            if (myItem.canBeUsedOnSafe)
            {
                for (int i = 0; i < myItem.chunks.Count; i++)
                {
                    if (myItem.chunks[i] == startingChunk)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public override void FinishedOperating()
    {
        // A far interaction only returns to the menu. Up close, the item that ran the operation
        // decides the outcome.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
        else
        {
            InvItem item = operatingItem;
            switch (item.invItemName)
            {
                case "SafeBuster":
                    bool subtractItem = true;
                    // The stronger trait is checked first with a base of 80 percent, the weaker
                    // one with 40. Both pass through DetermineLuck, so the final chance can differ
                    // from those bases.
                    if (operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
                    {
                        if (gc.percentChance(operatingAgent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }
                    else if (operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract"))
                    {
                        if (gc.percentChance(operatingAgent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }

                    if (subtractItem)
                    {
                        operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
                    }
                    UnlockSafe();
                    ShowChest();
                    TreasureBonus(interactingAgent);
                    operatingAgent.skillPoints.AddPoints("UnlockSafePoints");
                    break;
                // The cracking tool is never consumed here, unlike the buster.
                case "SafeCrackingTool":
                    UnlockSafe();
                    ShowChest();
                    TreasureBonus(interactingAgent);
                    operatingAgent.skillPoints.AddPoints("UnlockSafePoints");
                    break;
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A heavy enough hit removes the combination key items, destroys the safe and gives the
        // treasure to lastHitByAgent rather than to the interacting agent.
        if (damageAmount >= damageThreshold)
        {
            DestroyKeyItem("SafeCombination");
            DestroyMe(damagerObject);
            TreasureBonus(lastHitByAgent);
        }
    }
}
