/*
 * A podium that cannot be destroyed and that starts the ending cinematics when a speech is made
 * from it. Interacting opens a button list, and DetermineButtons adds MakeSpeech only for the
 * right agents. Pressing the button calls MakeSpeech, which dresses the local speaker and
 * announces the win in multiplayer. The server then starts the ending itself, while a client
 * relays the action through ObjectAction and starts its own client cinematics.
 */
using UnityEngine;

public class Podium : ObjectReal
{
    /// <summary>
    /// Found in Awake as the child named CameraFocus, so the prefab must contain a child with that
    /// name.
    /// </summary>
    public Transform cameraFocus;

    /// <summary>
    /// The later assignment of 100 is the damageThreshold value that remains.
    /// </summary>
    public void SetVars()
    {
        damageThreshold = 30;
        damageAccumulates = false;
        damageThreshold = 100;
        cantBeDestroyed = true;
        fireProof = true;
        customShadow = true;
        importantToClient = true;
        noMetallicSound = true;
        collidersDontDisappear = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        StopAllCoroutines();
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
        cameraFocus = tr.Find("CameraFocus").transform;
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
        if (!isBroken())
        {
            ShowObjectButtons();
        }
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
            return;
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        bool meetsValidSpeechCondition = false;

        // An agent qualifies by carrying a MayorHat anywhere in its inventory, not only by wearing
        // it, or whenever either debug flag is set. Otherwise the list gets no speech entry and
        // the agent says CantMakeSpeech.
        if (interactingAgent.inventory.HasItem("MayorHat") || gc.debugMode || gc.debugControls)
        {
            buttons.Add("MakeSpeech");
            meetsValidSpeechCondition = true;

        }
        if (!meetsValidSpeechCondition)
        {
            interactingAgent.SayDialogue("CantMakeSpeech");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        // MakeSpeech returns before StopInteraction, so only other buttons end the interaction
        // here.
        if (buttonText == "MakeSpeech")
        {
            MakeSpeech(interactingAgent);
            return;
        }

        StopInteraction();
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // The flag is checked and then always cleared, so setting it suppresses only this one
        // call.
        if (!noMoreObjectActions)
        {
            if (myAction == "MakeSpeech")
            {
                MakeSpeech(causerAgent);
            }
        }
        noMoreObjectActions = false;
    }

    public void MakeSpeech(Agent speechAgent)
    {
        // Only the speaker's own machine changes equipment. It equips a MayorHat from inventory
        // unless one is already worn, and unequips any weapon other than Fist.
        if (speechAgent.localPlayer)
        {
            bool equipHat = true;
            if (speechAgent.inventory.equippedArmorHead != null && speechAgent.inventory.equippedArmorHead.invItemName == "MayorHat")
            {
                equipHat = false;
            }
            if (equipHat)
            {
                var mayorHat = speechAgent.inventory.FindItem("MayorHat");
                if (mayorHat != null)
                {
                    speechAgent.inventory.EquipArmorHead(mayorHat);
                }
            }
            if (speechAgent.inventory.equippedWeapon.invItemName != "Fist")
            {
                speechAgent.inventory.UnequipWeapon();
            }
        }

        if (speechAgent.localPlayer && gc.multiplayerMode)
        {
            speechAgent.objectMult.SendChatAnnouncement("WonGame", speechAgent.playerUniqueID, "");
        }
        
        // On a client, the MakeSpeech request is sent to the server, and the server's ObjectAction
        // turns it back into this method with the same agent.
        if (gc.serverPlayer)
        {
            Agent causerAgentFinal = speechAgent;
            gc.ending.enabled = true;
            // A possessing speaker is first depossessed with any Depossessor found, and the
            // Depossess ability is sent out before the cinematics start.
            if (speechAgent.possessing)
            {
                if (gc.serverPlayer)
                {
                    speechAgent.statusEffects.DepossessStart(speechAgent.inventory.FindItem("Depossessor"), false);
                    speechAgent.objectMult.SpecialAbility("Depossess", null);
                }
                else if (!speechAgent.possessingChanging)
                {
                    speechAgent.objectMult.SpecialAbility("DepossessStart", null);
                    speechAgent.possessingChanging = true;
                }
            }
            gc.ending.StartCinematics(causerAgentFinal);
        }
        else
        {

            speechAgent.objectMult.ObjectAction(objectNetID, "MakeSpeech");
            gc.ending.StartCinematicsClient(speechAgent);
        }

    }
}
