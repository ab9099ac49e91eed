/*
 * A wall-mounted vendor that keeps a separate special inventory for each of up to four players,
 * taken from its SpecialInventory1 to SpecialInventory4 children in Awake and filled once the
 * level or streaming chunk has loaded. Close interaction opens the inventory matching the agent's
 * player number, or the button menu when an Alien big-quest part can still be collected. Far
 * interaction goes through hacking and the far buttons. The collected-part flag lives in ora.bool1
 * and is reset in RevertAllVars along with all four inventories. A single hit of 15 or more
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class LoadoutMachine : ObjectReal
{ 
    /// <summary>
    /// Backed by ora.bool1; the other object types in this document reuse that same slot for their
    /// own flags.
    /// </summary>
    public bool collectedPart
    {
        get { return ora.bool1; }

        set { ora.bool1 = value; }
    }

    /// <summary>
    /// One inventory per player slot. OpenChestInventory picks among them by
    /// interactingAgent.isPlayer 1 to 4, and all four are filled, reverted and recycled together.
    /// </summary>
    public InvDatabase inventory1;
    public InvDatabase inventory2;
    public InvDatabase inventory3;
    public InvDatabase inventory4;


    /// <summary>
    /// Applied from both Awake and RecycleAwake, so a pooled machine gets the same flags as a new
    /// one. The wall shift and face-away flags place it against a wall, facing away from it.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        damageThreshold = 15;
        pickUppable = true;

        customShadow = true;

        electronic = true;
        canChargeRobot = true;
        canExplosiveStimulate = true;

        vendingMachine = true;
    }

    public override void RevertAllVars()
    { 
        base.RevertAllVars();

        if (collectedPart)
        {
            collectedPart = false;
        }

        // Each child inventory is reverted here so stock from a previous use does not carry into
        // the recycled machine.
        inventory1.RevertAllVars();
        inventory2.RevertAllVars();
        inventory3.RevertAllVars();
        inventory4.RevertAllVars();
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();

        // Find returns null for a missing child, and GetComponent on it then throws, so the prefab
        // needs all four SpecialInventory children.
        inventory1 = tr.Find("SpecialInventory1").GetComponent<InvDatabase>();
        inventory2 = tr.Find("SpecialInventory2").GetComponent<InvDatabase>();
        inventory3 = tr.Find("SpecialInventory3").GetComponent<InvDatabase>();
        inventory4 = tr.Find("SpecialInventory4").GetComponent<InvDatabase>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();

        // Each inventory gets RecycleAwake followed by RecycleStart, mirroring the
        // Awake-then-Start order of a new object.
        inventory1.RecycleAwake();
        inventory1.RecycleStart();
        inventory2.RecycleAwake();
        inventory2.RecycleStart();
        inventory3.RecycleAwake();
        inventory3.RecycleStart();
        inventory4.RecycleAwake();
        inventory4.RecycleStart();
    }

    protected override void Start()
    {
        base.Start();
        MinimapDisplay();

        StartCoroutine(FillWhenPossible());

        AddExtraColliderWallS();
    }

    /// <summary>
    /// Defers stocking until the world around the machine exists. In a streaming world it polls
    /// each frame until the chunk given by startingChunk and startingChunkReal is loaded; otherwise
    /// it waits for gc.loadComplete. After that it waits one more frame before filling all four
    /// inventories.
    /// </summary>
    IEnumerator FillWhenPossible()
    { 
        if (gc.streamingWorld)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadComplete == false)
            {
                yield return null;
            }
        }

        yield return null;


        inventory1.FillSpecialInv();
        inventory2.FillSpecialInv();
        inventory3.FillSpecialInv();
        inventory4.FillSpecialInv();
    }

    /// <summary>
    /// An Alien big-quest agent with fewer than 3 quest objects, standing close, on a level without
    /// a mayor gets the button menu. That menu includes the collect-part button. Every other close
    /// case goes straight to the inventory.
    /// </summary>
    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        if (isBrokenShowButtons() == false)
        {
            if (interactingAgent.bigQuest == "Alien" && interactingAgent.oma.bigQuestObjectCount < 3 && interactingAgent.interactionHelper.interactingFar == false && gc.loadLevel.LevelContainsMayor() == false)
            {
                ShowObjectButtons();
            }
            else
            {
                OpenChestInventory();
            }
        }
    }

    public void OpenChestInventory()
    {
        // At the home base the machine sells the loadouts the run starts with (the Loadouts menu).
        if (gc.levelType == "HomeBase")
        {
            ShowScrollingMenu("Loadouts");
            return;
        }
        // Player 2 always gets inventory2, and so on. An isPlayer outside 1 to 4 leaves
        // specialInvDatabase as it was. The chest then opens only if the machine is not broken.
        if (interactingAgent.isPlayer == 1)
        {
            specialInvDatabase = inventory1;
        }
        else if (interactingAgent.isPlayer == 2)
        {
            specialInvDatabase = inventory2;
        }
        else if (interactingAgent.isPlayer == 3)
        {
            specialInvDatabase = inventory3;
        }
        else if (interactingAgent.isPlayer == 4)
        {
            specialInvDatabase = inventory4;
        }

        if (isBroken() == false)
        {
            ShowNPCChest();
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        // From a distance the machine can only be hacked, and not while tempNoOperating is set.
        if (isBroken() == false && tempNoOperating == false)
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
        // When the agent operated from afar, the button menu is reopened before the base class
        // finishes the operation.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }

        base.FinishedOperating();
    }

    /// <summary>
    /// Far interaction offers only the clone button. Close interaction offers buying and, through
    /// ShowCollectAlienPartButton, the alien-part option.
    /// </summary>
    public override void DetermineButtons()
    {
        base.DetermineButtons();

        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("CloneRandomPerson");
        }
        else
        {
            buttons.Add("BuyLoadoutItems");

            ShowCollectAlienPartButton();
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "CloneSelf":

                // Because && short-circuits, moneySuccess is only evaluated when another follower
                // is allowed. The interaction ends whether or not the clone happens.
                if (interactingAgent.CanHaveMoreFollowers(true) && moneySuccess(buttonPrice))
                {
                    CloneSelf(interactingAgent);
                }

                StopInteraction();

                break;

            // Buying keeps the interaction open by moving into the inventory; any other unhandled
            // button ends it.
            case "BuyLoadoutItems":
                OpenChestInventory();
                break;

            default:
                StopInteraction();
                break;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        // noMoreObjectActions lets the base call suppress this type's handling for one call. It is
        // cleared afterward so the next action is processed normally.
        if (noMoreObjectActions == false)
        {
            if (myAction == "CloneSelf")
            {
                CloneSelf(causerAgent);
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Only a client acts here, sending CloneSelf through the interacting agent's objectMult; on
    /// the server this method does nothing.
    /// </summary>
    public void CloneSelf(Agent causerAgent)
    {
        if (gc.serverPlayer == false)
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "CloneSelf");
        }
    }

    public override void CollectPart()
    {
        base.CollectPart();

        // CollectedPart reports this flag back, and RevertAllVars clears it.
        collectedPart = true;
    }

    public override bool CollectedPart()
    {
        return collectedPart;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // A single hit at or above damageThreshold (15) destroys the machine; smaller hits only
        // get the base handling.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
