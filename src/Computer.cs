/*
 * A hackable computer that, when operated by an agent, offers a menu of remote actions over nearby
 * objects: doors, safes, security devices, gas vents, trap doors, crushers, satellite dishes, the
 * level's water, plus quest and election actions. DetermineButtons builds the menu from the state
 * of those objects and the agent's traits, and PressedButton sends each choice to an action
 * method. Each action method applies its effect directly when gc.serverPlayer is set, and
 * otherwise sends an ObjectAction request through the agent's objectMult. ObjectAction maps the
 * same action names back onto those methods. Breaking the computer switches linked groups off, and
 * ObjectUpdate drives a two-sprite animation.
 */
using System.Collections;
using UnityEngine;

public class Computer : ObjectReal
{
	/// <summary>
	/// These five "just" flags are set only on the client path of an action, right after it sends
	/// its request. While one is set, DetermineButtons hides or adjusts the matching button.
	/// JustDidAction clears all five 0.1 s later.
	/// </summary>
	private bool justOpenedDoors;

	private bool justUnlockedSafe;

	private bool justTurnedOffSecuritySystem;

	private bool justTurnedOnSecuritySystem;

	private bool justInstalledMalware;

	/// <summary>
	/// Set when OpenDoors is pressed in a Tutorial level. DetermineButtons then stops offering
	/// OpenDoors.
	/// </summary>
	public bool openedTutorialDoor;

	/// <summary>
	/// Stored in ora.bool1 rather than a field of this class. It is set only by
	/// DetermineIfCanPoison and cleared by PoisonWater, so the PoisonWater button is offered only
	/// until it is used.
	/// </summary>
	public bool canPoison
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

	/// <summary>
	/// Stored in ora.bool2. Both paths of HackElection set it, which removes the HackElection
	/// button.
	/// </summary>
	public bool electionHacked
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

	/// <summary>
	/// Set only by SetAnimationFrames, and only for computers that do not face north.
	/// </summary>
	public bool doAnimate;

	/// <summary>
	/// The two frames that AnimationSequence alternates between, looked up by sprite name in
	/// SetAnimationFrames.
	/// </summary>
	public int animateSpriteID;

	public int animateSpriteID2;

	public bool installedMalware;

	/// <summary>
	/// Seconds left before the next frame swap. AnimationSequence resets it to 0.2.
	/// </summary>
	private float animationCountdown;

	/// <summary>
	/// 0 while animateSpriteID is shown, 1 while animateSpriteID2 is shown.
	/// </summary>
	private int animationFrame;

	/// <summary>
	/// Applies the fixed object properties. Both Awake and RecycleAwake call it, so a pooled
	/// instance is set up the same way as a new one. Only the server starts the poison check, so
	/// canPoison is decided there.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		hackable = true;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
		animates = true;
		if (gc.levelType == "HomeBase")
		{
			interactable = false;
		}
		if (gc.serverPlayer)
		{
			StartCoroutine(DetermineIfCanPoison());
		}
		hasUpdate = true;
		ambientAudio = "ComputerAmbience";
	}

	/// <summary>
	/// Clears per-use state so a recycled instance starts fresh. StopAllCoroutines also ends any
	/// pending wait in StartLate, DetermineIfCanPoison or JustDidAction, so none of them can later
	/// write flags on the reused object.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		justOpenedDoors = false;
		justUnlockedSafe = false;
		justTurnedOffSecuritySystem = false;
		justTurnedOnSecuritySystem = false;
		justInstalledMalware = false;
		openedTutorialDoor = false;
		if (canPoison)
		{
			canPoison = false;
		}
		if (electionHacked)
		{
			electionHacked = false;
		}
		doAnimate = false;
		animateSpriteID = 0;
		animateSpriteID2 = 0;
		installedMalware = false;
		StopAllCoroutines();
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
		StartCoroutine(SetAnimationFrames());
		StartCoroutine(StartLate());
	}

	/// <summary>
	/// Waits until this computer's chunk has streamed in, or in a non-streaming level until
	/// gc.loadLevel.startedSetupMore. Ambient audio then starts only if the computer is still
	/// functional at that point.
	/// </summary>
	private IEnumerator StartLate()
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
		if (functional)
		{
			StartCoroutine(WaitToStartAmbientAudio());
		}
	}

	/// <summary>
	/// Waits until direction is no longer the empty string. North-facing computers never animate.
	/// East and west use their own names, and every other direction uses the plain one. For
	/// example, "E" gives "ComputerE" and "ComputerE2", and "S" gives "Computer" and "Computer2".
	/// </summary>
	private IEnumerator SetAnimationFrames()
	{
		while (direction == "")
		{
			yield return null;
		}
		if (direction != "N")
		{
			doAnimate = true;
			string text = "";
			if (direction == "E" || direction == "W")
			{
				text = direction;
			}
			animateSpriteID = spr.GetSpriteIdByName("Computer" + text);
			animateSpriteID2 = spr.GetSpriteIdByName("Computer" + text + "2");
		}
	}

	/// <summary>
	/// Waits for the chunk to load, or for gc.loadComplete in a non-streaming level. Poisoning is
	/// enabled only if the chunk description is Hideout or Factory, the level has at least one
	/// water body, and gc.levelTheme equals 2.
	/// </summary>
	private IEnumerator DetermineIfCanPoison()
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
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		if ((startingChunkRealDescription == "Hideout" || startingChunkRealDescription == "Factory") && gc.watersList.Count > 0 && gc.levelTheme == 2)
		{
			canPoison = true;
		}
	}

	/// <summary>
	/// A broken computer does nothing beyond the base interaction. Agents with the NoTechSkill
	/// trait get refusal dialogue and the interaction ends. Everyone else gets the menu, with
	/// hackingToolUsed reset.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!isBroken())
		{
			if (interactingAgent.statusEffects.hasTrait("NoTechSkill"))
			{
				interactingAgent.SayDialogue("CantUseTech");
				StopInteraction();
			}
			else
			{
				ShowObjectButtons();
				hackingToolUsed = false;
			}
		}
	}

	/// <summary>
	/// Remote operation goes through HackObject, unless the computer is broken or tempNoOperating
	/// is set.
	/// </summary>
	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken() && !tempNoOperating)
		{
			HackObject(agent);
		}
	}

	/// <summary>
	/// After a remote operation finishes, the menu appears only if the agent is still interacting
	/// from far away.
	/// </summary>
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	/// <summary>
	/// Throughout this method an object counts as nearby if it shares this computer's
	/// startingChunk, or shares its startingSector when that sector is nonzero. Sector 0 never
	/// matches by sector.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		bool flag = false;
		bool flag2 = false;
		// Looks for a nearby door that was locked and is still shut. While justOpenedDoors is set,
		// every door is skipped.
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (!(objectReal.objectName == "Door") || justOpenedDoors || (startingChunk != objectReal.startingChunk && (startingSector != objectReal.startingSector || startingSector == 0)))
			{
				continue;
			}
			Door door = (Door)objectReal;
			if (door.wasLocked)
			{
				if (!door.open)
				{
					flag = true;
				}
				else
				{
					flag2 = true;
				}
			}
		}
		if (gc.levelType == "Tutorial" && openedTutorialDoor)
		{
			flag = false;
		}
		// Offered only in the MayorOffice chunk, before the election is hacked, and only to a
		// TechExpert or while hiredHackerHacking is set.
		if (startingChunkRealDescription == "MayorOffice" && !electionHacked && (interactingAgent.statusEffects.hasTrait("TechExpert") || hiredHackerHacking))
		{
			buttons.Add("HackElection");
		}
		// Security scan, run only for a TechExpert or while hiredHackerHacking is set. The first
		// device found active adds TurnOffSecuritySystem and stops the scan with flag3 cleared, so
		// the two buttons never appear together. A device is active if a laser emitter is
		// emitting, a switch floor is off, or a camera, spewer, crusher, saw blade or flame grate
		// is functional. justTurnedOnSecuritySystem counts as active, and
		// justTurnedOffSecuritySystem suppresses both buttons. For example, an idle emitter sets
		// flag3, then a functional camera adds Off and clears flag3. Tutorial levels get neither
		// button.
		bool flag3 = false;
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal objectReal2 = gc.objectRealList[j];
			if (startingChunk != objectReal2.startingChunk && (startingSector != objectReal2.startingSector || startingSector == 0) || !interactingAgent.statusEffects.hasTrait("TechExpert") && !hiredHackerHacking)
			{
				continue;
			}
			if (objectReal2.objectName == "LaserEmitter")
			{
				if ((((LaserEmitter)objectReal2).emittingLaser || justTurnedOnSecuritySystem) && gc.levelType != "Tutorial" && !justTurnedOffSecuritySystem)
				{
					buttons.Add("TurnOffSecuritySystem");
					flag3 = false;
					break;
				}
				if (gc.levelType != "Tutorial" && !justTurnedOnSecuritySystem)
				{
					flag3 = true;
				}
				continue;
			}
			if (objectReal2.objectName == "SwitchFloor")
			{
				if ((!((SwitchFloor)objectReal2).switchOn || justTurnedOnSecuritySystem) && gc.levelType != "Tutorial" && !justTurnedOffSecuritySystem)
				{
					buttons.Add("TurnOffSecuritySystem");
					flag3 = false;
					break;
				}
				continue;
			}
			if (!(objectReal2.objectName == "SecurityCam") && !(objectReal2.objectName == "FireSpewer") && !(objectReal2.objectName == "Crusher") && !(objectReal2.objectName == "SawBlade") && !(objectReal2.objectName == "FlameGrate"))
			{
				continue;
			}
			if ((objectReal2.functional || justTurnedOnSecuritySystem) && gc.levelType != "Tutorial" && !justTurnedOffSecuritySystem)
			{
				buttons.Add("TurnOffSecuritySystem");
				flag3 = false;
				break;
			}
			if (gc.levelType != "Tutorial" && !justTurnedOnSecuritySystem)
			{
				flag3 = true;
			}
		}
		if (flag3)
		{
			buttons.Add("TurnOnSecuritySystem");
		}
		if (flag)
		{
			buttons.Add("OpenDoors");
		}
		// Offered if any nearby safe is still locked. The first match is enough.
		for (int k = 0; k < gc.objectRealList.Count; k++)
		{
			ObjectReal objectReal3 = gc.objectRealList[k];
			if (objectReal3.objectName == "Safe" && !justUnlockedSafe && (startingChunk == objectReal3.startingChunk || (startingSector == objectReal3.startingSector && startingSector != 0)) && ((Safe)objectReal3).locked)
			{
				buttons.Add("UnlockSafe");
				break;
			}
		}
		// A TechExpert or hired hacker is offered ReleaseGas for a vent that has not released gas
		// yet. Otherwise that agent is offered TurnOffGas for a constantly spewing vent that has
		// not been stopped. Other agents see only TurnOffGas. The first vent that yields a button
		// ends the loop, and vents that match neither case are passed over. Null entries are
		// skipped.
		for (int l = 0; l < gc.objectRealList.Count; l++)
		{
			ObjectReal objectReal4 = gc.objectRealList[l];
			if (!(objectReal4 != null) || !(objectReal4.objectName == "GasVent") || (startingChunk != objectReal4.startingChunk && (startingSector != objectReal4.startingSector || startingSector == 0)))
			{
				continue;
			}
			GasVent gasVent = (GasVent)objectReal4;
			if (interactingAgent.statusEffects.hasTrait("TechExpert") || hiredHackerHacking)
			{
				if (!gasVent.releasedGas)
				{
					buttons.Add("ReleaseGas");
					break;
				}
				if (gasVent.constantSpew && !gasVent.stoppedGas)
				{
					buttons.Add("TurnOffGas");
					break;
				}
			}
			else if (gasVent.constantSpew && !gasVent.stoppedGas)
			{
				buttons.Add("TurnOffGas");
				break;
			}
		}
		if (canPoison)
		{
			buttons.Add("PoisonWater");
		}
		// Trap doors and crushers each add one button for a TechExpert or hired hacker if at least
		// one nearby instance exists.
		for (int m = 0; m < gc.objectRealList.Count; m++)
		{
			ObjectReal objectReal5 = gc.objectRealList[m];
			if (objectReal5.objectName == "TrapDoor" && (startingChunk == objectReal5.startingChunk || (startingSector == objectReal5.startingSector && startingSector != 0)) && (interactingAgent.statusEffects.hasTrait("TechExpert") || hiredHackerHacking))
			{
				_ = (TrapDoor)objectReal5;
				buttons.Add("OpenTrapDoors");
				break;
			}
		}
		for (int n = 0; n < gc.objectRealList.Count; n++)
		{
			ObjectReal objectReal6 = gc.objectRealList[n];
			if (objectReal6.objectName == "Crusher" && (startingChunk == objectReal6.startingChunk || (startingSector == objectReal6.startingSector && startingSector != 0)) && (interactingAgent.statusEffects.hasTrait("TechExpert") || hiredHackerHacking))
			{
				_ = (Crusher)objectReal6;
				buttons.Add("OperateCrushers");
				break;
			}
		}
		// Only the first nearby dish is checked. Each broadcast button stays until that dish
		// records the broadcast.
		for (int num = 0; num < gc.objectRealList.Count; num++)
		{
			ObjectReal objectReal7 = gc.objectRealList[num];
			if (objectReal7.objectName == "SatelliteDish" && (startingChunk == objectReal7.startingChunk || (startingSector == objectReal7.startingSector && startingSector != 0)) && (interactingAgent.statusEffects.hasTrait("TechExpert") || hiredHackerHacking))
			{
				SatelliteDish satelliteDish = (SatelliteDish)objectReal7;
				if (!satelliteDish.broadcasted)
				{
					buttons.Add("SatelliteBroadcast");
				}
				if (!satelliteDish.broadcastedHappy)
				{
					buttons.Add("SatelliteBroadcastHappy");
					break;
				}
				break;
			}
		}
		// Offered to an agent whose big quest is Hacker while its bigQuestObjectCount is 0, in a
		// level without a mayor, and not right after a client request.
		if (interactingAgent.bigQuest == "Hacker" && interactingAgent.oma.bigQuestObjectCount == 0 && !justInstalledMalware && !gc.loadLevel.LevelContainsMayor())
		{
			buttons.Add("InstallMalware");
		}
		// ReadEmail is always offered.
		buttons.Add("ReadEmail");
		// HackExplode is offered only when interacting from far away, and only to a Hacker agent
		// with superSpecialAbility or to an agent with the HacksBlowUpObjects trait.
		if (interactingAgent.interactionHelper.interactingFar && ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects")))
		{
			buttons.Add("HackExplode");
		}
	}

	/// <summary>
	/// Each action refreshes the buttons afterwards so the menu reflects the new state. "UseOn"
	/// leaves the interaction open. Any unrecognized label ends it.
	/// </summary>
	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		switch (buttonText)
		{
		case "ReadEmail":
			interactingAgent.SayDialogue("ComputerCheckEmail");
			RefreshButtons();
			break;
		case "OpenDoors":
			OpenDoors(interactingAgent);
			RefreshButtons();
			if (gc.levelType == "Tutorial")
			{
				openedTutorialDoor = true;
				gc.tutorial.TargetSomething();
			}
			break;
		case "CloseDoors":
			CloseDoors(interactingAgent);
			RefreshButtons();
			break;
		case "PoisonWater":
			PoisonWater(interactingAgent);
			RefreshButtons();
			break;
		case "ReleaseGas":
		{
			// Refuses with dialogue if any gas object already has this computer's startingChunk.
			bool flag = false;
			for (int i = 0; i < gc.gasesList.Count; i++)
			{
				Gas gas = gc.gasesList[i];
				if (startingChunk == gas.startingChunk)
				{
					interactingAgent.SayDialogue("AlreadyGassing");
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				ReleaseGas(interactingAgent);
			}
			RefreshButtons();
			break;
		}
		case "TurnOffGas":
			TurnOffGas(interactingAgent);
			RefreshButtons();
			break;
		case "OpenTrapDoors":
			OpenTrapDoors(interactingAgent);
			RefreshButtons();
			break;
		case "OperateCrushers":
			OperateCrushers(interactingAgent);
			RefreshButtons();
			break;
		case "SatelliteBroadcast":
			SatelliteBroadcast(interactingAgent);
			RefreshButtons();
			break;
		case "SatelliteBroadcastHappy":
			SatelliteBroadcastHappy(interactingAgent);
			RefreshButtons();
			break;
		case "TurnOffSecuritySystem":
			TurnOffSecuritySystem(interactingAgent);
			RefreshButtons();
			break;
		case "TurnOnSecuritySystem":
			TurnOnSecuritySystem(interactingAgent);
			RefreshButtons();
			break;
		case "UnlockSafe":
			UnlockSafe(interactingAgent);
			RefreshButtons();
			break;
		case "InstallMalware":
			InstallMalware(interactingAgent);
			RefreshButtons();
			break;
		case "HackElection":
			HackElection(interactingAgent);
			RefreshButtons();
			break;
		case "UseOn":
			break;
		default:
			StopInteraction();
			break;
		}
	}

	/// <summary>
	/// In a tutorial, unlocks and opens the locked door closest to this computer on behalf of
	/// gc.playerAgent. The 10000 starting distance lets any nearer door win, and ties keep the
	/// earlier door. Otherwise the server sets the Doors link group Off, and a client sends the
	/// request and raises justOpenedDoors.
	/// </summary>
	public void OpenDoors(Agent causerAgent)
	{
		if (gc.levelType == "Tutorial")
		{
			float num = 10000f;
			Door door = null;
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectName == "Door")
				{
					Door door2 = (Door)gc.objectRealList[i];
					if (door2.locked)
					{
						float num2 = Vector2.Distance(tr.position, door2.tr.position);
						if (!(num2 >= num))
						{
							num = num2;
							door = door2;
						}
					}
				}
			}
			door.Unlock();
			door.OpenDoor(gc.playerAgent, remote: true);
			return;
		}
		if (gc.serverPlayer)
		{
			SwitchLinkOperate("Doors", "Off", causerAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			return;
		}
		causerAgent.objectMult.ObjectAction(objectNetID, "OpenDoors");
		justOpenedDoors = true;
		StartCoroutine(JustDidAction());
	}

	/// <summary>
	/// Server sets the Doors link group On. A client only sends the request.
	/// </summary>
	public void CloseDoors(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			SwitchLinkOperate("Doors", "On", causerAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "CloseDoors");
		}
	}

	/// <summary>
	/// The server marks every water body not already poisoned (by effect or syringe contents) as
	/// poisoned level-wide, crediting causerAgent. Water with no tiles first gets
	/// SpreadPoisonStart. canPoison is cleared on both paths.
	/// </summary>
	public void PoisonWater(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			for (int i = 0; i < gc.watersList.Count; i++)
			{
				Water water = gc.watersList[i];
				if (!water.effectContents.Contains("Poisoned") && !water.syringeContents.Contains("Poisoned"))
				{
					if (water.waterTiles.Count == 0)
					{
						water.SpreadPoisonStart(null, doClean: false, causerAgent);
					}
					water.effectContents.Add("Poisoned");
					water.poisonedWholeLevel = true;
					water.causerAgent = causerAgent;
				}
			}
			// Scans the whole floor grid, levelSizeAxis × 16 tiles per side, so an axis of 4
			// covers 64 × 64 tiles. Each tile in 688..711 is shifted by 112, so 688 becomes 800
			// and 711 becomes 823.
			for (int j = 0; j < gc.loadLevel.levelSizeAxis * 16; j++)
			{
				for (int k = 0; k < gc.loadLevel.levelSizeAxis * 16; k++)
				{
					int tile = gc.tileInfo.tilemapFloors4.GetTile(j, k, 0);
					if (tile >= 688 && tile <= 711)
					{
						gc.tileInfo.tilemapFloors4.SetTile(j, k, 0, gc.tileInfo.tilemapFloors4.GetTile(j, k, 0) + 112);
						bool flag = false;
						// changedLakeColorTiles and changedLakeColor are parallel lists. An
						// existing entry for this coordinate gets color 2 at the same index, and a
						// new coordinate appends to both lists so the indices stay aligned.
						for (int l = 0; l < gc.tileInfo.changedLakeColorTiles.Count; l++)
						{
							if (gc.tileInfo.changedLakeColorTiles[l].x == (float)j && gc.tileInfo.changedLakeColorTiles[l].y == (float)k)
							{
								gc.tileInfo.changedLakeColor[l] = 2;
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							gc.tileInfo.changedLakeColorTiles.Add(new Vector2(j, k));
							gc.tileInfo.changedLakeColor.Add(2);
						}
					}
				}
			}
			// Called after the scan, which has rebuilt the change lists and shifted the tiles.
			// Build then redraws the floor tilemap.
			gc.playerAgent.objectMult.ChangeLakeColor2();
			gc.tileInfo.tilemapFloors4.Build();
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "PoisonWater");
		}
		canPoison = false;
	}

	/// <summary>
	/// On the server, adds "Poisoned" to every vent in this exact chunk (chunk only, no sector
	/// match) and marks each one released before operating the GasVents link group. A client sends
	/// the request and marks the same vents released locally, so ReleaseGas disappears from the
	/// menu at once.
	/// </summary>
	public void ReleaseGas(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "GasVent" && startingChunk == objectReal.startingChunk)
				{
					GasVent gasVent = (GasVent)objectReal;
					gasVent.contents.Add("Poisoned");
					gasVent.releasedGas = true;
				}
			}
			SwitchLinkOperate("GasVents", null, causerAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			return;
		}
		causerAgent.objectMult.ObjectAction(objectNetID, "ReleaseGas");
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal objectReal2 = gc.objectRealList[j];
			if (objectReal2.objectName == "GasVent" && startingChunk == objectReal2.startingChunk)
			{
				((GasVent)objectReal2).releasedGas = true;
			}
		}
	}

	/// <summary>
	/// Both paths stop every vent in this exact chunk that is not already stopped. A client also
	/// forwards the request.
	/// </summary>
	public void TurnOffGas(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "GasVent" && startingChunk == objectReal.startingChunk)
				{
					GasVent gasVent = (GasVent)objectReal;
					if (!gasVent.stoppedGas)
					{
						gasVent.TurnOffGas();
					}
				}
			}
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			return;
		}
		causerAgent.objectMult.ObjectAction(objectNetID, "TurnOffGas");
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal objectReal2 = gc.objectRealList[j];
			if (objectReal2.objectName == "GasVent" && startingChunk == objectReal2.startingChunk)
			{
				GasVent gasVent2 = (GasVent)objectReal2;
				if (!gasVent2.stoppedGas)
				{
					gasVent2.TurnOffGas();
				}
			}
		}
	}

	/// <summary>
	/// Server operates the TrapDoors link group. A client only forwards the request.
	/// </summary>
	public void OpenTrapDoors(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			SwitchLinkOperate("TrapDoors", null, causerAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoors");
		}
	}

	/// <summary>
	/// Server operates the CrushersOperate link group. A client only forwards the request.
	/// </summary>
	public void OperateCrushers(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			SwitchLinkOperate("CrushersOperate", null, causerAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "OperateCrushers");
		}
	}

	/// <summary>
	/// The server broadcasts from the first nearby dish only. A client sends the request and sets
	/// broadcasted on that dish, which removes the button immediately.
	/// </summary>
	public void SatelliteBroadcast(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "SatelliteDish" && (startingChunk == objectReal.startingChunk || (startingSector == objectReal.startingSector && startingSector != 0)))
				{
					((SatelliteDish)objectReal).SatelliteBroadcast();
					break;
				}
			}
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			return;
		}
		causerAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcast");
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal objectReal2 = gc.objectRealList[j];
			if (objectReal2.objectName == "SatelliteDish" && (startingChunk == objectReal2.startingChunk || (startingSector == objectReal2.startingSector && startingSector != 0)))
			{
				((SatelliteDish)objectReal2).broadcasted = true;
				break;
			}
		}
	}

	/// <summary>
	/// Same pattern as SatelliteBroadcast, using the happy broadcast and the broadcastedHappy flag.
	/// </summary>
	public void SatelliteBroadcastHappy(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "SatelliteDish" && (startingChunk == objectReal.startingChunk || (startingSector == objectReal.startingSector && startingSector != 0)))
				{
					((SatelliteDish)objectReal).SatelliteBroadcastHappy();
					break;
				}
			}
			return;
		}
		causerAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcastHappy");
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal objectReal2 = gc.objectRealList[j];
			if (objectReal2.objectName == "SatelliteDish" && (startingChunk == objectReal2.startingChunk || (startingSector == objectReal2.startingSector && startingSector != 0)))
			{
				((SatelliteDish)objectReal2).broadcastedHappy = true;
				break;
			}
		}
	}

	/// <summary>
	/// The server plays the shutdown sound and sets eight link groups Off. A client sends the
	/// request and raises justTurnedOffSecuritySystem.
	/// </summary>
	public void TurnOffSecuritySystem(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			gc.audioHandler.Play(this, "SecurityShutdown");
			SwitchLinkOperate("LaserEmitters", "Off", causerAgent);
			SwitchLinkOperate("SecurityCams", "Off", causerAgent);
			SwitchLinkOperate("Turrets", "Off", causerAgent);
			SwitchLinkOperate("FireSpewers", "Off", causerAgent);
			SwitchLinkOperate("SwitchFloors", "Off", causerAgent);
			SwitchLinkOperate("SawBlades", "Off", interactingAgent);
			SwitchLinkOperate("Crushers", "Off", interactingAgent);
			SwitchLinkOperate("FlameGrates", "Off", interactingAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "TurnOffSecuritySystem");
			justTurnedOffSecuritySystem = true;
			StartCoroutine(JustDidAction());
		}
	}

	/// <summary>
	/// Sets the same eight link groups On that TurnOffSecuritySystem sets Off, with no sound.
	/// </summary>
	public void TurnOnSecuritySystem(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			SwitchLinkOperate("LaserEmitters", "On", causerAgent);
			SwitchLinkOperate("SecurityCams", "On", causerAgent);
			SwitchLinkOperate("Turrets", "On", causerAgent);
			SwitchLinkOperate("FireSpewers", "On", causerAgent);
			SwitchLinkOperate("SwitchFloors", "On", causerAgent);
			SwitchLinkOperate("SawBlades", "On", interactingAgent);
			SwitchLinkOperate("Crushers", "On", interactingAgent);
			SwitchLinkOperate("FlameGrates", "On", interactingAgent);
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "TurnOnSecuritySystem");
			justTurnedOnSecuritySystem = true;
			StartCoroutine(JustDidAction());
		}
	}

	/// <summary>
	/// The server unlocks every safe in this exact chunk. A client sends the request and raises
	/// justUnlockedSafe.
	/// </summary>
	public void UnlockSafe(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objectReal = gc.objectRealList[i];
				if (objectReal.objectName == "Safe" && startingChunk == objectReal.startingChunk)
				{
					((Safe)objectReal).UnlockSafe();
				}
			}
			gc.OwnCheck(causerAgent, go, "Normal", 0);
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "UnlockSafe");
			justUnlockedSafe = true;
			StartCoroutine(JustDidAction());
		}
	}

	/// <summary>
	/// The server awards quest points and plays a sound. If any cop bot exists, every cop bot's
	/// security type becomes the "Laptop" value, its beam particles are respawned, and
	/// SpawnEnforcer is called once at elevatorDown. With no cop bots, it is called twice, once at
	/// each elevator.
	/// </summary>
	public void InstallMalware(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			gc.quests.AddBigQuestPoints(causerAgent, "InstallMalware");
			gc.audioHandler.Play(this, "InstallMalware");
			bool flag = false;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (gc.agentList[i].copBot)
				{
					flag = true;
				}
			}
			if (flag)
			{
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					if (gc.agentList[j].copBot)
					{
						gc.agentList[j].oma.securityType = gc.agentList[j].oma.convertSecurityTypeToInt("Laptop");
						gc.agentList[j].agentSecurityBeams.RemoveThenSpawnParticles("");
					}
				}
				gc.spawnerMain.SpawnEnforcer(causerAgent, null, gc.elevatorDown, "InstallMalware", tr.position);
			}
			else
			{
				gc.spawnerMain.SpawnEnforcer(causerAgent, null, gc.elevatorDown, "InstallMalware", tr.position);
				gc.spawnerMain.SpawnEnforcer(causerAgent, null, gc.elevatorUp, "InstallMalware", tr.position);
			}
			Say("CopBotsDeployed");
			installedMalware = true;
		}
		else
		{
			causerAgent.objectMult.ObjectAction(objectNetID, "InstallMalware");
			justInstalledMalware = true;
			StartCoroutine(JustDidAction());
		}
	}

	/// <summary>
	/// The server adds 2 to every player agent's main election score. The client sets
	/// electionHacked before forwarding, so the button disappears immediately.
	/// </summary>
	public void HackElection(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			electionHacked = true;
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				gc.playerAgentList[i].ChangeMainElectionScore(2);
			}
		}
		else
		{
			electionHacked = true;
			causerAgent.objectMult.ObjectAction(objectNetID, "HackElection");
		}
	}

	/// <summary>
	/// Clears all five flags together, whichever action started the wait. Overlapping runs simply
	/// clear them again.
	/// </summary>
	private IEnumerator JustDidAction()
	{
		yield return new WaitForSeconds(0.1f);
		justOpenedDoors = false;
		justUnlockedSafe = false;
		justTurnedOffSecuritySystem = false;
		justTurnedOnSecuritySystem = false;
		justInstalledMalware = false;
	}

	/// <summary>
	/// Runs the named action with the sender as causer. If noMoreObjectActions is set when the base
	/// call returns, it is reset and nothing here runs. Unmatched names are ignored.
	/// </summary>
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
		case "OpenDoors":
			OpenDoors(causerAgent);
			break;
		case "CloseDoors":
			CloseDoors(causerAgent);
			break;
		case "PoisonWater":
			PoisonWater(causerAgent);
			break;
		case "ReleaseGas":
			ReleaseGas(causerAgent);
			break;
		case "TurnOffGas":
			TurnOffGas(causerAgent);
			break;
		case "OpenTrapDoors":
			OpenTrapDoors(causerAgent);
			break;
		case "OperateCrushers":
			OperateCrushers(causerAgent);
			break;
		case "SatelliteBroadcast":
			SatelliteBroadcast(causerAgent);
			break;
		case "SatelliteBroadcastHappy":
			SatelliteBroadcastHappy(causerAgent);
			break;
		case "TurnOffSecuritySystem":
			TurnOffSecuritySystem(causerAgent);
			break;
		case "TurnOnSecuritySystem":
			TurnOnSecuritySystem(causerAgent);
			break;
		case "UnlockSafe":
			UnlockSafe(causerAgent);
			break;
		case "InstallMalware":
			InstallMalware(causerAgent);
			break;
		case "HackElection":
			HackElection(causerAgent);
			break;
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// A single hit of at least damageThreshold (15) destroys the computer. Smaller hits are not
	/// summed here.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// The destroying check makes repeat calls no-ops. The server spawns an Alarm noise of radius 4
	/// at the last hitter's position, or at the computer if there is none. The alert sound plays
	/// before MakeNonFunctional clears functional, so it requires a working computer.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			base.DestroyMe(damagerObject);
			if (gc.serverPlayer)
			{
				if (lastHitByAgent != null)
				{
					gc.spawnerMain.SpawnNoise(lastHitByAgent.tr.position, 4f, this, "Alarm", lastHitByAgent);
				}
				else
				{
					gc.spawnerMain.SpawnNoise(tr.position, 4f, this, "Alarm");
				}
			}
			if (!gc.cinematic && gc.levelType != "Tutorial" && functional)
			{
				gc.audioHandler.Play(this, "SecurityCamSpot");
			}
			MakeNonFunctional(damagerObject);
		}
	}

	/// <summary>
	/// Acts only on the first call while functional. Outside tutorials it sets ten link groups Off,
	/// including Doors and Safes, which TurnOffSecuritySystem does not touch.
	/// </summary>
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			DestroyLightReal();
			gc.audioHandler.Play(this, "SecurityShutdown");
			gc.audioHandler.StopSoundsOnDeath(this);
			if (gc.levelType != "Tutorial")
			{
				SwitchLinkOperate("Doors", "Off", lastHitByAgent);
				SwitchLinkOperate("LaserEmitters", "Off", lastHitByAgent);
				SwitchLinkOperate("SecurityCams", "Off", lastHitByAgent);
				SwitchLinkOperate("Turrets", "Off", lastHitByAgent);
				SwitchLinkOperate("FireSpewers", "Off", interactingAgent);
				SwitchLinkOperate("SwitchFloors", "Off", interactingAgent);
				SwitchLinkOperate("Safes", "Off", interactingAgent);
				SwitchLinkOperate("SawBlades", "Off", interactingAgent);
				SwitchLinkOperate("Crushers", "Off", interactingAgent);
				SwitchLinkOperate("FlameGrates", "Off", interactingAgent);
			}
		}
	}

	/// <summary>
	/// Beer is claimed (returns true) for every combineType. Only "Combine" consumes it and clears
	/// functional directly, so none of MakeNonFunctional's effects run. Any other item returns
	/// false.
	/// </summary>
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (item.invItemName == "Beer")
		{
			if (combineType == "Combine")
			{
				playerInvDatabase.DestroyItem(item);
				functional = false;
				Debug.Log("You broke the computer!");
			}
			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		if (myItem.canBeUsedOnComputer && functional)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs every ObjectUpdate, but only ticks when the computer is not being destroyed, is not
	/// north-facing, is active, is in its original spot, has its shadow, and is on camera. Every
	/// 0.2 s a functional computer alternates frames: frame 0 shows ID2 and frame 1 shows ID. A
	/// non-functional one always falls back to animateSpriteID and frame 0.
	/// </summary>
	public void AnimationSequence()
	{
		if (!destroying && direction != "N" && activeObject && !notInOriginalLocation && spawnedShadow && onCamera)
		{
			animationCountdown -= Time.deltaTime;
			if (animationCountdown <= 0f)
			{
				if (animationFrame == 0 && functional)
				{
					ChangeSpriteByID(animateSpriteID2);
					animationFrame = 1;
				}
				else
				{
					ChangeSpriteByID(animateSpriteID);
					animationFrame = 0;
				}
				animationCountdown = 0.2f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		AnimationSequence();
	}
}
