/*
 * A fireproof, hackable police box that can be disabled in two ways. Up close, an agent with a
 * Wrench runs a two-second Operating bar, and FinishedOperating then calls UseWrenchToDeactivate.
 * From a distance, a hack offers HackTeleporterParameters instead. Both actions take effect on the
 * server; a client forwards them through ObjectAction. The hacked state is written to and read
 * from the world data bool lists so it persists with streaming.
 */
using UnityEngine;

public class PoliceBox : ObjectReal
{
    /// <summary>
    /// Set once the teleporter parameters have been hacked. It forces CheckSaveWorldData to store
    /// the box, and RevertAllVars clears it for reuse.
    /// </summary>
    public bool hackedParameters;

    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        damageThreshold = 50;
        damageAccumulates = false;
        hackable = true;
        pickUppable = false;
        customShadow = true;
        electronic = true;
        fireProof = true;
        cantMakeFollowersAttack = true;
    }

    public override void CheckSaveWorldData()
    {
        // A box is stored in streaming data whenever it differs from its fresh state: modified, no
        // longer hackable, or already hacked. Otherwise the base class decides.
        if (streamingModified || hackable == false || hackedParameters == true)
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
        // Slot elementPosition of boolList and boolList2 holds this box's two flags, and
        // LoadWorldData reads them back from the same slots.
        worldData.boolList[elementPosition] = hackable;
        worldData.boolList2[elementPosition] = hackedParameters;
    }

    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);
        hackable = worldData.boolList[elementPosition];
        hackedParameters = worldData.boolList2[elementPosition];
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        hackedParameters = false;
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
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (!isBroken())
        {
            ShowObjectButtons();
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

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Light is destroyed only on the first call, while the box is still functional.
        if (functional)
        {
            functional = false;
            DestroyLightReal();

        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // A far interaction always offers the hack. A close one needs a Wrench, and the extra text
        // shows its count; for example, " (100) -20" for a count of 100 matches the 20 subtracted
        // when the wrench is used.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("HackTeleporterParameters");
        }
        else if (interactingAgent.inventory.HasItem("Wrench"))
        {
            buttons.Add("UseWrenchToDeactivate");
            buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -20");
        }
        else
        {
            interactingAgent.SayDialogue("CantOperatePoliceBox");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "UseWrenchToDeactivate":
                // The Wrench is passed as operatingItem so that FinishedOperating can tell from
                // its name which action just finished.
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
                break;
            case "HackTeleporterParameters":
                gc.audioHandler.Play(interactingAgent, "Success");
                HackTeleporterParameters(interactingAgent);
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
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case"UseWrenchToDeactivate":
                    UseWrenchToDeactivate(causerAgent);
                    break;
                case"HackTeleporterParameters":
                    HackTeleporterParameters(causerAgent);
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public override void FinishedOperating()
    {
        // Far interactions reopen the button list. For close ones, only a Wrench operation has a
        // follow-up, and any other item leaves the interaction open.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
            return;
        }
        string barType = operatingItem.invItemName;

        switch (barType)
        {
            case "Wrench":
                UseWrenchToDeactivate();
                StopInteraction();
                break;
        }
    }

    public void UseWrenchToDeactivate()
    {
        UseWrenchToDeactivate(interactingAgent);
    }

    private void UseWrenchToDeactivate(Agent agent)
    {
        // The server disables the box, takes 20 from the wrench count and awards skill points. A
        // client only marks the box non-functional locally and asks the server, whose ObjectAction
        // runs this same method for the causing agent.
        if (gc.serverPlayer)
        {
            MakeNonFunctional(agent);
            agent.inventory.SubtractFromItemCount(agent.inventory.FindItem("Wrench"), 20);
            agent.skillPoints.AddPoints("TamperPoliceBoxPoints");
            gc.playerAgent.SetCheckUseWithItemsAgain(this); //Causes this object to appear when using items
        }
        else
        {
            functional = false;
            gc.playerAgent.SetCheckUseWithItemsAgain(this); //Causes this object to appear when using items
            //Inform server
            agent.objectMult.ObjectAction(objectNetID, "UseWrenchToDeactivate");
        }
    }

    public void HackTeleporterParameters(Agent causerAgent)
    {
        // Clearing hackable prevents any further hack, and hackedParameters makes
        // CheckSaveWorldData store the box.
        if (gc.serverPlayer)
        {
            hackable = false;
            hackedParameters = true;
        }
        else
        {
            //Ask server
            interactingAgent.objectMult.ObjectAction(objectNetID, "HackTeleporterParameters");
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A single hit of 50 or more destroys the box; a hit of 49 is left to the base handling.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
