/*
 * Runs a machine that copies items handed to it and spawns agents beside itself: either a copy of
 * the user, for a fee, or, through a remote hack, a person picked by seeded random. Its counters
 * and flags live in the shared ora fields, so the world-data methods save and restore them and
 * RevertAllVars clears them. DetermineButtons offers different choices for far and near
 * interaction, and PressedButton routes the pick. Agent spawning runs only on the server: a client
 * sends an object action by network ID, which ObjectAction replays. Item cloning runs in
 * UseItemOnObject, where a client keeps its own count and reports each success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloneMachine : ObjectReal
{
    //do not save
    public int itemsClonedClient = 0;
    /// <summary>
    /// Set in SetVars to 3, or 999999 when the NoLimits challenge is active.
    /// </summary>
    public int itemLimit;

    /// <summary>
    /// Backed by ora.objectInt1 rather than a field, as are the three properties below;
    /// SaveWorldData writes it to intList.
    /// </summary>
    public int itemsCloned
    {
        set { ora.objectInt1 = value; }
        get { return ora.objectInt1; }
    }

    public int peopleCloned
    {
        set { ora.objectInt2 = value; }
        get { return ora.objectInt2; }
    }

    public bool hacked
    {
        set { ora.bool1 = value; }
        get { return ora.bool1; }
    }

    public bool collectedPart
    {
        set { ora.bool2 = value; }
        get { return ora.bool2; }
    }

    /// <summary>
    /// Called from both Awake and RecycleAwake, so a recycled machine is set up again and the
    /// NoLimits check is redone each time.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        damageThreshold = 15;
        hackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
        canChargeRobot = true;
        canExplosiveStimulate = true;
        itemLimit = 3;
        if (gc.challenges.Contains("NoLimits"))
        {
            itemLimit = 999999;
        }
        vendingMachine = true;
    }

    /// <summary>
    /// Each ora-backed value is written only when it differs from its default. The client counter
    /// is cleared, the animator is turned off and the RealSprite child gets identity local position
    /// and scale.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (itemsCloned != 0)
        {
            itemsCloned = 0;
        }
        itemsClonedClient = 0;
        if (peopleCloned != 0)
        {
            peopleCloned = 0;
        }
        if (hacked)
        {
            hacked = false;
        }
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
        // Any difference from a fresh machine makes it stored as a tile object: streaming edits,
        // lost hackability, a hack or any nonzero count. Otherwise the base class decides.
        if (streamingModified || !hackable || hacked || itemsCloned != 0 || peopleCloned != 0)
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
        // Slot layout must match LoadWorldData: boolList hackable, boolList2 hacked, intList
        // items, intList2 people. collectedPart and itemsClonedClient are not written here.
        base.SaveWorldData(worldData, elementPosition);
        worldData.boolList[elementPosition] = hackable;
        worldData.boolList2[elementPosition] = hacked;
        worldData.intList[elementPosition] = itemsCloned;
        worldData.intList2[elementPosition] = peopleCloned;
    }

    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);
        hackable = worldData.boolList[elementPosition];
        hacked = worldData.boolList2[elementPosition];
        itemsCloned = worldData.intList[elementPosition];
        peopleCloned = worldData.intList2[elementPosition];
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
        AddExtraColliderWallS();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Near interaction opens the button menu unless the broken check says otherwise.
        if (!isBrokenShowButtons())
        {
            ShowObjectButtons();
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        // Far interaction starts a hack instead; FinishedOperating then shows the far button set.
        if (!isBroken() && !tempNoOperating)
        {
            HackObject(agent);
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

    public override void FinishedOperating()
    {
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
            // The random-person option disappears once hacked is set by CloneRandomPerson.
            if (!hacked)
            {
                buttons.Add("CloneRandomPerson");
            }
            // && binds tighter than ||, so this means (super ability and named Hacker) or the
            // HacksBlowUpObjects trait.
            if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }
        else
        {
            // CloneItem is listed free because the price is charged per item in UseItemOnObject.
            buttons.Add("CloneItem");
            buttonPrices.Add(0);
            buttons.Add("CloneSelf");
            buttonPrices.Add(determineMoneyCost("CloneMachineAgent"));
            ShowCollectAlienPartButton();
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText)
        {
            case "CloneItem":
                // Uses the ora-backed count; a client's value may lag until the server's
                // IncreaseItemsCloned update arrives.
                if (itemsCloned >= itemLimit)
                {
                    interactingAgent.SayDialogue("CloneMachineOut");
                    gc.audioHandler.Play(this, "CantDo");
                    StopInteraction();
                }
                else
                {
                    itemsClonedClient = itemsCloned;
                    ShowUseOn("CloneItem");
                }
                break;
            case "CloneSelf":
                // Short-circuit means money is taken only when the follower check passes; the
                // interaction stops either way.
                if (interactingAgent.CanHaveMoreFollowers(true) && moneySuccess(buttonPrice))
                {
                    CloneSelf(interactingAgent);
                }
                StopInteraction();
                break;
            case "CloneRandomPerson":
                bool allowDuplicateFollower = false;
                // A hired hacker may bring back a follower the agent already has.
                if (hiredHackerHacking)
                {
                    allowDuplicateFollower = true;
                }
                if (interactingAgent.CanHaveMoreFollowers(true,false,allowDuplicateFollower))
                {
                    CloneRandomPerson(interactingAgent);
                }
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
        // Runs only while noMoreObjectActions is false; the flag is reset afterward whatever
        // happened. IncreaseItemsCloned comes from clients after a local item clone.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "CloneSelf":
                    CloneSelf(causerAgent);
                    break;
                case "CloneRandomPerson":
                    CloneRandomPerson(causerAgent);
                    break;
                case "IncreaseItemsCloned":
                    itemsCloned += 1;
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public void CloneSelf(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            ClonePerson("Self", causerAgent);
        }
        else
        {
            // The client forwards through interactingAgent's network object, not causerAgent's,
            // and the server replays it in ObjectAction.
            interactingAgent.objectMult.ObjectAction(objectNetID, "CloneSelf");
        }
    }

    public void CloneRandomPerson(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            ClonePerson("Random",causerAgent);
            // Ends the machine's hackability unless the causer is a Hacker with the super ability
            // or has HacksBlowUpObjects. For example, a plain Hacker without the ability makes it
            // unhackable.
            if (!causerAgent.oma.superSpecialAbility || causerAgent.agentName != "Hacker")
            {
                if (!causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
                {
                    hackable = false;
                }
            }
            // Set on every random clone, which removes the CloneRandomPerson button.
            hacked = true;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "CloneRandomPerson");
        }
    }

    public void ClonePerson(string personType, Agent causerAgent)
    {
        // Looks one tile (0.64 units) away in the order S, N, E, W and takes the first spot with
        // no wall. If all four have walls, cloneSpot remains Vector3.zero.
        Vector3 cloneSpot = Vector3.zero;
        Vector3 cloneSpotS = new Vector3(tr.position.x, tr.position.y - 0.64f, tr.position.z);
        Vector3 cloneSpotN = new Vector3(tr.position.x, tr.position.y + 0.64f, tr.position.z);
        Vector3 cloneSpotE = new Vector3(tr.position.x + 0.64f, tr.position.y, tr.position.z);
        Vector3 cloneSpotW = new Vector3(tr.position.x - 0.64f, tr.position.y, tr.position.z);
        TileData tileDataS = gc.tileInfo.GetTileData(cloneSpotS);
        TileData tileDataN = gc.tileInfo.GetTileData(cloneSpotN);
        TileData tileDataE = gc.tileInfo.GetTileData(cloneSpotE);
        TileData tileDataW = gc.tileInfo.GetTileData(cloneSpotW);
        if (tileDataS.wallMaterial == wallMaterialType.None)
        {
            cloneSpot = cloneSpotS;
        }
        else if (tileDataN.wallMaterial == wallMaterialType.None)
        {
            cloneSpot = cloneSpotN;
        }
        else if (tileDataE.wallMaterial == wallMaterialType.None)
        {
            cloneSpot = cloneSpotE;
        }
        else if (tileDataW.wallMaterial == wallMaterialType.None)
        {
            cloneSpot = cloneSpotW;
        }
        // A self clone copies the causer's agent name.
        string spawnAgentName = causerAgent.agentName;
        // A mech pilot's clone is the agent in the mech, not the mech.
        if (causerAgent.mechFilled)
        {
            //clone person inside of mech
            spawnAgentName = causerAgent.statusEffects.agentInMech;
        }
        // Random clones ignore the causer's name and pick from the 34 names below.
        if (personType == "Random")
        {
            List<string> nameList = new List<string>();
            nameList.Add("Soldier");
            nameList.Add("Shopkeeper");
            nameList.Add("Gangbanger");
            nameList.Add("GangbangerB");
            nameList.Add("Hobo");
            nameList.Add("Thief");
            nameList.Add("DrugDealer");
            nameList.Add("Bartender");
            nameList.Add("Hacker");
            nameList.Add("Doctor");
            nameList.Add("Scientist");
            nameList.Add("OfficeDrone");
            nameList.Add("Guard");
            nameList.Add("Bouncer");
            nameList.Add("Slavemaster");
            nameList.Add("Worker");
            nameList.Add("Gorilla");
            nameList.Add("Cop");
            nameList.Add("Vampire");
            nameList.Add("Athlete");
            nameList.Add("Assassin");
            nameList.Add("Comedian");
            nameList.Add("Wrestler");
            nameList.Add("Businessman");
            nameList.Add("WerewolfB");
            nameList.Add("Cannibal");
            nameList.Add("Zombie");
            nameList.Add("UpperCruster");
            nameList.Add("Mafia");
            nameList.Add("Cop2");
            nameList.Add("Guard2");
            nameList.Add("Musician");
            nameList.Add("Clerk");
            nameList.Add("Firefighter");
            //pick random person name, based on clone count
            if (gc.streamingWorld)
            {
                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID + peopleCloned);
            }
            else
            {
                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID + peopleCloned);
            }
            // Range with integer bounds excludes the upper one, giving indices 0 to 33.
            spawnAgentName = nameList[UnityEngine.Random.Range(0, nameList.Count)];
            peopleCloned += 1;
        }
        // The spawn passes "CloneMachine" and causerAgent along with the chosen name and spot;
        // self clones do not raise peopleCloned.
        gc.spawnerMain.SpawnAgent(cloneSpot, this, spawnAgentName, "CloneMachine", causerAgent);
        PlayAnim("MachineOperate", causerAgent);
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
        // Any single hit of 15 or more, the damageThreshold from SetVars, destroys the machine.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override bool UseItemOnObject(InvItem item,int slotNum, string combineType, string useOnType)
    {
        // Quest items, worthless items, items marked cantBeCloned, melee and projectile weapons
        // and items with charges return false. Eligible items return true even when no clone is
        // made.
        if (!item.questItem && item.itemValue > 0 && !item.cantBeCloned && item.itemType != "WeaponProjectile" && item.itemType != "WeaponMelee" && !item.hasCharges)
        {
            if (combineType == "Combine")
            {
                // Each side checks its own counter: the server itemsCloned, a client
                // itemsClonedClient. With the default limit of 3, a fourth attempt is refused.
                if (gc.serverPlayer && itemsCloned >= itemLimit || !gc.serverPlayer && itemsClonedClient >= itemLimit)
                {
                    //at limit
                    interactingAgent.SayDialogue("CloneMachineOut");
                    gc.audioHandler.Play(this, "CantDo");
                }
                else if (!interactingAgent.inventory.hasEmptySlotForItem(item))
                {
                    interactingAgent.inventory.PlayerFullResponse(interactingAgent);
                }
                else if (moneySuccess(determineMoneyCost(item, item.itemValue, "CloneMachineItem")))
                {
                    //success
                    InvItem newItem = new InvItem();
                    newItem.invItemName = item.invItemName;
                    // Armor keeps the source invItemCount; every other item is cloned as a stack
                    // of one.
                    if (item.isArmor || item.isArmorHead)
                    {
                        newItem.invItemCount = item.invItemCount;
                    }
                    else
                    {
                        newItem.invItemCount = 1;
                    }
                    newItem.contents = item.contents;
                    newItem.identifiedContents = item.identifiedContents;
                    newItem.ItemSetup(true);
                    interactingAgent.inventory.AddItem(newItem);
                    interactingAgent.SayDialogue("CloneMachineItem");
                    PlayAnim("MachineOperate", interactingAgent);
                    // Both counters rise so the local limit check stays current, and a client also
                    // tells the server so its saved itemsCloned advances.
                    itemsCloned += 1;
                    itemsClonedClient += 1;
                    if (!gc.serverPlayer)
                    {
                        interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseItemsCloned");
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

}
