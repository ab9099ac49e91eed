/*
 * Makes an arcade cabinet that cannot be used up close but can be hacked from afar to blast high
 * volume. IncreaseVolume runs the HighVolume coroutine on the server, which spawns distracting
 * noise in front of the cabinet once a second for four seconds. A client instead forwards the
 * request by network ID and marks the flag locally. The isHighVolume flag, stored in ora.bool1,
 * hides the volume button while the blast is running and is saved with the tile.
 */
using System.Collections;
using UnityEngine;

public class ArcadeGame : ObjectReal
{
	public bool isHighVolume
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
		damageThreshold = 30;
		interactable = false;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		breakForAthleteQuest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (isHighVolume)
		{
			isHighVolume = false;
		}
		// Stops a running HighVolume coroutine so a recycled cabinet does not keep spawning noise
		// or clear the flag later.
		StopAllCoroutines();
	}

	public override void CheckSaveWorldData()
	{
		// The tile is written to streaming data while the blast is running, as well as when it was
		// modified.
		if (streamingModified || isHighVolume)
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
		worldData.boolList[elementPosition] = isHighVolume;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		isHighVolume = worldData.boolList[elementPosition];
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
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		// Only a far interaction reopens the menu after hacking; close interaction is stopped at
		// once by Interact.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// Hidden while a blast is running, so the volume cannot be raised twice at once.
		if (!isHighVolume)
		{
			buttons.Add("IncreaseVolume");
		}
		if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
		{
			buttons.Add("HackExplode");
		}
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		if (buttonText == "IncreaseVolume")
		{
			IncreaseVolume();
			// Rebuilds the menu so the now-hidden volume button drops out.
			RefreshButtons();
		}
		else
		{
			StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions && myAction == "IncreaseVolume")
		{
			IncreaseVolume();
		}
		noMoreObjectActions = false;
	}

	public void IncreaseVolume()
	{
		if (gc.serverPlayer)
		{
			StartCoroutine(HighVolume());
			gc.spawnerMain.SpawnStateIndicator(this, "HighVolumeRepeating");
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseVolume");
			// The client sets the flag itself so its own menu updates without waiting for the
			// server.
			isHighVolume = true;
		}
	}

	private IEnumerator HighVolume()
	{
		isHighVolume = true;
		gc.audioHandler.Play(this, "HighVolume");
		// Four pulses one second apart. A pulse is skipped while the cabinet is broken or
		// destroyed, but the wait still runs.
		for (int i = 0; i < 4; i++)
		{
			if (functional && !destroyed)
			{
				float num = 0f;
				float num2 = 0f;
				// Offsets the noise 0.32 units toward the facing direction, in front of the
				// screen. An unset direction leaves it at the cabinet's position.
				switch (direction)
				{
				case "N":
					num2 = 0.32f;
					break;
				case "S":
					num2 = -0.32f;
					break;
				case "E":
					num = 0.32f;
					break;
				case "W":
					num = -0.32f;
					break;
				}
				gc.spawnerMain.SpawnNoise(new Vector3(tr.position.x + num, tr.position.y + num2, tr.position.z), 3f, this, "Attract").distraction = true;
			}
			yield return new WaitForSeconds(1f);
		}
		// Turns off the state indicator spawned by IncreaseVolume, if it still exists, before
		// clearing the flag.
		if ((bool)stateIndicator)
		{
			stateIndicator.StateIndicatorOff();
		}
		isHighVolume = false;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		StopInteraction();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Only a single hit at or above damageThreshold (30) destroys the cabinet.
		if ((double)damageAmount >= (double)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
