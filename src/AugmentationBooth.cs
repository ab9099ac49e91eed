/*
 * Makes a booth that lets an agent on foot upgrade, remove or randomly change a trait, and that
 * can be hacked to explode from afar. PressedButton fills the shared personal scrolling menu with
 * the chosen trait list and opens it only when the list is non-empty. EnteredButton writes the
 * hovered entry's name and description into the tooltip. For random changes, UnityEngine.Random is
 * seeded from the level and the booth's ID before the list is built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AugmentationBooth : ObjectReal
{
	/// <summary>
	/// Cleared on recycle along with finalTraitList; nothing else here reads or writes either list.
	/// </summary>
	public List<string> potentialTraitList = new List<string>();

	public List<string> finalTraitList = new List<string>();

	public bool collectedPart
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

	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 30;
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
		potentialTraitList.Clear();
		finalTraitList.Clear();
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

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!isBrokenShowButtons())
		{
			// Agents inside a mech are turned away before any menu opens.
			if (interactingAgent.mechFilled)
			{
				interactingAgent.SayDialogue("CantMechUseAugmentationBooth");
				StopInteraction();
			}
			else
			{
				ShowObjectButtons();
			}
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			// A possessing agent gets no trait buttons, but the alien-part button is still
			// offered.
			if (interactingAgent.possessing)
			{
				interactingAgent.SayDialogue("CantAugmentPossessing");
			}
			else
			{
				buttons.Add("UpgradeTrait");
				buttons.Add("RemoveTrait");
				buttons.Add("ChangeTraitRandom");
			}
			ShowCollectAlienPartButton();
		}
	}

	public override void EnteredButton(string buttonText)
	{
		base.EnteredButton(buttonText);
		Text component;
		Text component2;
		Text component3;
		// Keyboard players get the screen-space tooltip and others the world-space one; both are
		// expected to have three Text children, used for name, description and a blank line.
		if (interactingAgent.controllerType == "Keyboard")
		{
			component = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(0).GetComponent<Text>();
			component2 = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(1).GetComponent<Text>();
			component3 = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(2).GetComponent<Text>();
		}
		else
		{
			component = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(0).GetComponent<Text>();
			component2 = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
			component3 = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
		}
		if (buttonText == "Done")
		{
			// The Done entry blanks all three lines.
			component.text = "";
			component2.text = "";
			component3.text = "";
		}
		else
		{
			component.text = gc.nameDB.GetName(buttonText, "StatusEffect");
			component2.text = gc.nameDB.GetName(buttonText, "Description");
			component3.text = "";
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "UpgradeTrait":
			// The menu script is shared, so its agent is set before each list is built.
			interactingAgent.mainGUI.scrollingMenuPersonalScript.agent = interactingAgent;
			interactingAgent.mainGUI.scrollingMenuPersonalScript.GetTraitsUpgradeTrait();
			if (interactingAgent.mainGUI.scrollingMenuPersonalScript.customTraitList.Count > 0)
			{
				interactingAgent.mainGUI.ShowScrollingMenuPersonal("UpgradeTrait", null);
			}
			else
			{
				interactingAgent.SayDialogue("CantUpgradeTrait");
				StopInteraction();
			}
			break;
		case "RemoveTrait":
			interactingAgent.mainGUI.scrollingMenuPersonalScript.agent = interactingAgent;
			interactingAgent.mainGUI.scrollingMenuPersonalScript.GetTraitsRemoveTrait();
			if (interactingAgent.mainGUI.scrollingMenuPersonalScript.customTraitList.Count > 0)
			{
				interactingAgent.mainGUI.ShowScrollingMenuPersonal("RemoveTrait", null);
			}
			else
			{
				interactingAgent.SayDialogue("CantRemoveTrait");
				StopInteraction();
			}
			break;
		case "ChangeTraitRandom":
			interactingAgent.mainGUI.scrollingMenuPersonalScript.agent = interactingAgent;
			if (gc.streamingWorld)
			{
				// Seeding with the level seed, the endless-level number and the booth's ID (its
				// chunk ID in streaming worlds) makes the random trait list depend on those
				// values, not on earlier random calls.
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
			}
			else
			{
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
			}
			interactingAgent.mainGUI.scrollingMenuPersonalScript.GetTraitsChangeTraitRandom();
			if (interactingAgent.mainGUI.scrollingMenuPersonalScript.customTraitList.Count > 0)
			{
				interactingAgent.mainGUI.ShowScrollingMenuPersonal("ChangeTraitRandom", null);
			}
			else
			{
				interactingAgent.SayDialogue("CantChangeTraitRandom");
				StopInteraction();
			}
			break;
		default:
			StopInteraction();
			break;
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
		// Only a single hit of at least damageThreshold (30) destroys the booth.
		if ((double)damageAmount < (double)damageThreshold)
		{
			return;
		}
		DestroyMe(damagerObject);
	}
}
