/*
 * Runs a gambling machine: the player bets 5, 20 or 50, the machine's money grows by the bet, and
 * a luck-adjusted percent roll pays out double from the machine's own money. Plays are counted in
 * static fields shared by all slot machines. Once the count reaches a seeded limit of 7 to 10, the
 * server disables every slot machine unless the NoLimits challenge is active. Hacking from afar
 * can add a one-time odds bonus. Clients forward state changes as object actions, which
 * ObjectAction dispatches on the server to the same methods.
 */
using System.Collections;
using UnityEngine;

public class SlotMachine : ObjectReal
{
	/// <summary>
	/// Plays counted toward the shutdown limit; static, so one count is shared by every slot
	/// machine.
	/// </summary>
	private static int numPlays;

	/// <summary>
	/// Shutdown limit for numPlays, rolled in StartLate as 7 to 10 (Random.Range with int bounds
	/// excludes 11).
	/// </summary>
	private static int numPlaysPossible;

	/// <summary>
	/// Bonus in percentage points added to the base 48% win chance in Gamble; 0 means not yet
	/// boosted, and IncreaseSlotMachineOdds sets it to 15.
	/// </summary>
	public int advantage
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
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		damageThreshold = 30;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// The counters are static, so reverting any one machine clears them for all machines.
		numPlays = 0;
		numPlaysPossible = 0;
		if (advantage != 0)
		{
			advantage = 0;
		}
		GetComponent<Animator>().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
	}

	public override void CheckSaveWorldData()
	{
		// A machine is written to streaming save data only if it was modified, has been played or
		// was boosted.
		if (streamingModified || numPlays != 0 || advantage != 0)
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
		// LoadWorldData reads the same two slots back, so both methods must keep this pairing.
		worldData.intList[elementPosition] = numPlays;
		worldData.intList2[elementPosition] = advantage;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		numPlays = worldData.intList[elementPosition];
		advantage = worldData.intList2[elementPosition];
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
		StartCoroutine(StartLate());
	}

	private IEnumerator StartLate()
	{
		// Seeding waits until this machine's chunk has streamed in, or the whole level has loaded.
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
		// The seed depends only on the level, so every machine rolls the same limit into the
		// shared static field.
		Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless);
		numPlaysPossible = Random.Range(7, 11);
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
			// Hacking from a distance needs a working machine that is not temporarily blocked.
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
		// Brings the hack menu back after a far operation finishes.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			// The odds boost is offered only once; after it sets advantage to 15 the button
			// disappears.
			if (advantage == 0)
			{
				buttons.Add("IncreaseSlotMachineOdds");
			}
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			// Each price is added right after its button, so the two lists stay index-aligned.
			buttons.Add("Play5");
			buttonPrices.Add(5);
			buttons.Add("Play20");
			buttonPrices.Add(20);
			buttons.Add("Play50");
			buttonPrices.Add(50);
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "Play5":
			Gamble(5);
			break;
		case "Play20":
			Gamble(20);
			break;
		case "Play50":
			Gamble(50);
			break;
		case "IncreaseSlotMachineOdds":
			gc.audioHandler.Play(interactingAgent, "Success");
			IncreaseSlotMachineOdds(interactingAgent);
			StopInteraction();
			break;
		// Any other button is left to the base handling and then ends the interaction.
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
			case "IncreaseSlotMachineOdds":
				IncreaseSlotMachineOdds(causerAgent);
				break;
			case "MakeAllMachinesNonFunctional":
				MakeAllMachinesNonFunctional();
				break;
			case "IncreaseNumPlays":
				IncreaseNumPlays();
				break;
			}
		}
		// Cleared after every call so that a suppressed action does not block the next one.
		noMoreObjectActions = false;
	}

	public void IncreaseSlotMachineOdds(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			advantage = 15;
			// Agents able to blow up hacked objects keep the machine hackable so HackExplode stays
			// available; anyone else locks further hacking.
			if ((!causerAgent.oma.superSpecialAbility || !(causerAgent.agentName == "Hacker")) && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseSlotMachineOdds");
		}
	}

	public void IncreaseNumPlays()
	{
		if (gc.serverPlayer)
		{
			numPlays++;
			// With a limit of 8, the eighth play across all machines shuts every slot machine
			// down.
			if (numPlays >= numPlaysPossible && !gc.challenges.Contains("NoLimits"))
			{
				MakeAllMachinesNonFunctional();
			}
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseNumPlays");
		}
	}

	public void MakeAllMachinesNonFunctional()
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "SlotMachine")
				{
					objectReal.MakeNonFunctional(null);
				}
			}
		}
		else
		{
			// The client disables only its own copy at once, then asks the server to disable them
			// all.
			functional = false;
			interactingAgent.objectMult.ObjectAction(objectNetID, "MakeAllMachinesNonFunctional");
		}
	}

	public void Gamble(int gambleAmt)
	{
		if (!moneySuccess(gambleAmt))
		{
			StopInteraction();
			return;
		}
		// The play is counted before the roll, so a play that reaches the limit still resolves.
		IncreaseNumPlays();
		objectInvDatabase.money.invItemCount += gambleAmt;
		// Win chance: 48 plus advantage, capped at 72, then adjusted by the agent's luck. With the
		// boost, 48 + 15 = 63.
		int num = 48;
		num += advantage;
		if (num > 72)
		{
			num = 72;
		}
		num = interactingAgent.DetermineLuck(num, "SlotMachine", true);
		if (gc.percentChance(num))
		{
			// A win pays twice the bet: on a 20 bet the machine first gains 20, then pays out 40.
			interactingAgent.inventory.AddItem("Money", gambleAmt * 2);
			objectInvDatabase.SubtractFromItemCount(objectInvDatabase.money, gambleAmt * 2);
			interactingAgent.SayDialogue("SlotMachineWon");
			PlayAnim("MachineOperate", interactingAgent);
			gc.audioHandler.Play(this, "Win");
		}
		else
		{
			interactingAgent.SayDialogue("SlotMachineLost");
			gc.audioHandler.Play(this, "Fail");
		}
		StopInteraction();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
