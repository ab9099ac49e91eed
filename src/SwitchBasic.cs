/*
 * Runs a one-way quest switch: once turned on it stays on. On the server, a seeded 33% roll
 * decides whether all switches in a starting chunk are countdown switches. Pressing the first
 * countdown switch starts a timer on every switch in that chunk that is not yet on. Pressing a
 * switch stops its own timer, and a timer that runs out marks that switch as a failed quest use.
 * Clients disable the switch locally and forward the toggle to the server. Only switchOn is saved
 * with world data.
 */
using System.Collections;
using UnityEngine;

public class SwitchBasic : ObjectReal
{
	/// <summary>
	/// Set once this switch's timer has started, so StartCountdown is not run on it again.
	/// </summary>
	public bool countdownSwitchToggled;

	/// <summary>
	/// Set on every switch in the chunk by whichever switch first decides the countdown, so the
	/// rest skip the roll.
	/// </summary>
	public bool setCountdown;

	public bool switchOn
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

	public bool countdownSwitch
	{
		get
		{
			return ora.bool2;
		}
		set
		{
			ora.bool2 = value;
		}
	}

	public void SetVars()
	{
		damageThreshold = 30;
		usable = true;
		customShadow = true;
		animates = true;
		pickUppable = false;
		fireProof = true;
		attractAutoAim = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (switchOn)
		{
			switchOn = false;
		}
		if (countdownSwitch)
		{
			countdownSwitch = false;
		}
		countdownSwitchToggled = false;
		setCountdown = false;
		// Stops a running Countdown so a recycled switch does not keep ticking.
		CancelInvoke();
	}

	public override void CheckSaveWorldData()
	{
		// Switched-on switches are saved, so they load already on.
		if (streamingModified || switchOn)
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
		worldData.boolList[elementPosition] = switchOn;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		switchOn = worldData.boolList[elementPosition];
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
		if (gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
		{
			StartCoroutine(RemoveUseObjectIfNoQuest());
		}
		if (gc.serverPlayer)
		{
			StartCoroutine(DecideCountdown());
		}
		StartCoroutine(WaitForQuest());
	}

	private IEnumerator DecideCountdown()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
            {
				yield return null;
			}
		}
		else
        {
			while (!gc.loadLevel.startedSetupMore)
            {
				yield return null;
			}
        }
		if (setCountdown)
		{
			yield break;
		}
		if (gc.streamingWorld)
		{
			// The seed adds a per-object ID, so switches in different chunks roll independently
			// but reproducibly.
			Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
		}
		else
		{
			Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
		}
		if (gc.percentChance(33))
		{
			countdownSwitch = true;
		}
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			// Only switches sharing this switch's starting chunk are updated, this switch
			// included.
			if (!(objectReal.objectName == "SwitchBasic") || objectReal.startingChunk != startingChunk)
			{
				continue;
			}
			SwitchBasic switchBasic = (SwitchBasic)objectReal;
			switchBasic.setCountdown = true;
			switchBasic.countdownSwitch = countdownSwitch;
			if (countdownSwitch)
			{
				switchBasic.SetObjectSprite("SwitchBasic2");
			}
		}
	}

	private IEnumerator WaitForQuest()
	{
		// Stops waiting when a quest is attached, or when the switch is destroyed or its object
		// deactivated.
		while (useForQuest == null && !destroyed && go.activeSelf)
		{
			yield return null;
		}
		if (useForQuest != null && countdownSwitch)
		{
			// Countdown switches show their SwitchBasic2 art as the quest target sprite.
			useForQuest.targetObjectSprite = gr.objectDic["SwitchBasic2"];
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		lastHitByAgent = interactingAgent;
		ToggleSwitch();
		StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
			case "ToggleSwitch":
				ToggleSwitch();
				break;
			case "TurnOffAttractAutoAim":
				attractAutoAim = false;
				break;
			}
		}
		noMoreObjectActions = false;
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Item"))
		{
			// Any colliding object tagged Item flips the switch and credits the item's owner.
			lastHitByAgent = collidingObject.GetComponent<Item>().owner;
			ToggleSwitch();
		}
	}

	public void determineCloserAgent()
	{
		// Keeps an agent that is already recorded; only otherwise looks for the nearest player.
		if (!(lastHitByAgent == null))
		{
			return;
		}
		float num = 100000f;
		// Falls back to gc.playerAgent, then picks the closest player that is neither a ghost nor
		// dead. With players at distances 3 and 7, the one at 3 is credited.
		lastHitByAgent = gc.playerAgent;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			float num2 = Vector2.Distance(gc.playerAgentList[i].tr.position, tr.position);
			if (num2 < num && !gc.playerAgentList[i].ghost && !gc.playerAgentList[i].dead)
			{
				num = num2;
				lastHitByAgent = gc.playerAgentList[i];
			}
		}
	}

	public void ToggleSwitch()
	{
		attractAutoAim = false;
		if (switchOn)
		{
			// Already on: toggling again does nothing, which makes the switch one-way.
			return;
		}
		if (gc.serverPlayer)
		{
			switchOn = true;
			if (gc.multiplayerMode)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "TurnOffAttractAutoAim");
			}
			determineCloserAgent();
			UseObjectForQuest(lastHitByAgent);
			interactable = false;
			objectSprite.SetHighlight("Off");
			DestroyLightReal();
			gc.OwnCheck(lastHitByAgent, go, "Normal", 0);
			if (!destroyed || destroying)
			{
				if (countdownSwitch)
				{
					SetObjectSprite("SwitchBasic2Off");
				}
				else
				{
					SetObjectSprite("SwitchBasicOff");
				}
				gc.audioHandler.Play(this, "ClickButton");
			}
			if (!countdownSwitch)
			{
				return;
			}
			// Only the first pressed switch in a chunk starts timers; the others already have
			// countdownSwitchToggled set. This switch is already on, so the loop skips it.
			if (!countdownSwitchToggled)
			{
				gc.spawnerMain.SpawnStatusText(this, "Countdown", "SwitchCountdownStart", "Interface");
				for (int i = 0; i < gc.objectRealList.Count; i++)
				{
					ObjectReal objectReal = gc.objectRealList[i];
					if (!(objectReal.objectName == "SwitchBasic") || objectReal.startingChunk != startingChunk || objectReal.destroyed || objectReal.destroying)
					{
						continue;
					}
					SwitchBasic switchBasic = (SwitchBasic)objectReal;
					if (!switchBasic.countdownSwitchToggled && !switchBasic.switchOn)
					{
						switchBasic.StartCountdown();
					}
				}
			}
			// Stops this switch's own timer, so pressing a switch during the countdown saves it.
			CancelInvoke();
		}
		else
		{
			objectSprite.SetHighlight("Off");
			interactable = false;
			interactingAgent.objectMult.ObjectAction(objectNetID, "ToggleSwitch");
		}
	}

	public void StartCountdown()
	{
		timeCountdownClock = (int)timer;
		// A non-positive timer defaults to 20 seconds.
		if (timeCountdownClock <= 0)
		{
			timer = 20f;
			timeCountdownClock = 20;
		}
		countdownSwitchToggled = true;
		// Ticks once a second, starting almost at once.
		InvokeRepeating("Countdown", 0.01f, 1f);
	}

	public void Countdown()
	{
		// Cinematics skip the tick entirely, pausing the clock.
		if (gc.cinematic)
		{
			return;
		}
		string status = string.Concat(timeCountdownClock);
		if (timeCountdownClock > 0 && !destroyed && !destroying)
		{
			gc.spawnerMain.SpawnStatusText(this, "Countdown", status);
		}
		// With 20, ticks show 20 down to 1. The tick after "1" brings the clock to -1, which stops
		// the timer and fails the switch.
		timeCountdownClock--;
		if (timeCountdownClock == -1 || destroyed)
		{
			CancelInvoke();
		}
		// Failure applies only while the level is loaded and not transitioning.
		if (timeCountdownClock == -1 && gc.loadComplete && !gc.levelTransitioning)
		{
			failedUseObject = true;
			interactable = false;
			objectSprite.SetHighlight("Off");
			// Forcing the switch on makes later toggles do nothing.
			switchOn = true;
			DestroyLightReal();
			if (!destroyed || destroying)
			{
				SetObjectSprite("SwitchBasic2Off");
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any damage flips the switch, and a hit of 30 or more also destroys it.
		ToggleSwitch();
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
