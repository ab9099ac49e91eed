/*
 * Lets an agent offer another agent at an altar. The MakeOffering button opens a target picker,
 * and the chosen target comes back through ObjectAction as ChoseOffering. On the server,
 * ChoseOffering plays a lightning effect on the target, takes 20 health and counts the offering
 * against a limit of 3. Clients forward the choice by network id. offeringsMade lives in
 * ora.objectInt1 and is cleared on revert.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Altar : ObjectReal
{

	public int offeringLimit;

	public int offeringsMade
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

	public void SetVars()
	{
		this.damageThreshold = 30;
		this.pickUppable = true;
		this.customShadow = true;
		// At most three offerings per altar. PressedButton refuses once offeringsMade reaches this
		// value.
		this.offeringLimit = 3;
		this.interactable = false;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (offeringsMade != 0)
		{
			offeringsMade = 0;
		}
		base.StopAllCoroutines();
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
		this.MinimapDisplay();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// A close interaction only produces the NoReasonToUse line and stops.
		interactingAgent.SayDialogue("NoReasonToUse");
		StopInteraction();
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
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// Only a close interaction gets MakeOffering. A far interaction gets just the base
		// buttons.
		if (!interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("MakeOffering");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "MakeOffering")
		{
			// At the limit, for example after the third offering, pressing plays CantDo and ends
			// the interaction.
			if (offeringsMade >= offeringLimit)
			{
				gc.audioHandler.Play(this, "CantDo");
				StopInteraction();
				return;
			}
			interactingAgent.SayDialogue("OfferingMustBeInBuilding");
			// commander records the offering agent, and MakingOffer polls it every frame.
			commander = interactingAgent;
			interactingAgent.mainGUI.invInterface.ShowTarget(this, "MakeOffering");
			StartCoroutine(MakingOffer());
		}
		else
		{
			StopInteraction();
		}
	}

	/// <summary>
	/// Each frame while commander is set, if the commander's interaction triggers no longer include
	/// the altar's sprite, the target picker is hidden with a sound.
	/// </summary>
	IEnumerator MakingOffer()
	{
		while (commander != null)
		{
			if (!commander.interactionHelper.TriggerList.Contains(objectSprite.go))
			{
				gc.audioHandler.Play(mainGUI.agent, "BeginCombine");
				commander.mainGUI.invInterface.HideTarget();
			}
			yield return null;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (noMoreObjectActions)
		{
			noMoreObjectActions = false;
			return;
		}
		switch (myAction)
		{
		case "ChoseOffering":
			ChoseOffering(causerAgent, extraObject);
			break;
		case "LightningStrike":
			LightningStrike(causerAgent);
			break;
		}
		noMoreObjectActions = false;
	}

	public void ChoseOffering(Agent causerAgent, PlayfieldObject offeredObject)
	{
		if (gc.serverPlayer)
		{
			// The offered object is cast to Agent, so only agents can be offered. The server sends
			// a LightningStrike action under the offered agent's net id and then runs the effect
			// locally.
			Agent agent = (Agent)offeredObject;
			causerAgent.objectMult.ObjectAction(offeredObject.objectNetID, "LightningStrike");
			LightningStrike(agent);
			agent.statusEffects.ChangeHealth(-20f);
			offeringsMade++;
			gc.audioHandler.Play(this, "MakeOffering");
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "ChoseOffering", offeredObject.objectNetID);
		}
	}

	/// <summary>
	/// Only visual. It logs and shakes the screen at the target's position with the arguments 0.5
	/// and 40.
	/// </summary>
	public void LightningStrike(PlayfieldObject offeredObject)
	{
		Debug.Log("Lightning Strike");
		gc.ScreenShake(0.5f, 40f, offeredObject.tr.position, null);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of at least 30 destroys the altar.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
