/*
 * Runs a wall-mounted security camera that sweeps back and forth, shows particle beams, and on the
 * host scans agents every 0.1 s to raise alarms or feed linked turrets. Awake and RecycleAwake
 * call SetVars to find the beam children. Start hands off to StartLate, which waits for loading,
 * sets up the beams and facing, and on the host picks securityType, collects turrets and starts
 * the MyUpdate scan. ObjectUpdate then draws the beams and rotates the camera each frame. Host and
 * clients share the networked targets, securityType, initialRotation and cameraTurningState, and
 * send each other ObjectAction messages to mirror power, targeting and beam changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecurityCam : ObjectReal
{
	/// <summary>
	/// Rebuilt from empty on every MyUpdate scan; whether it is empty picks the beam effect and
	/// decides turret registration.
	/// </summary>
	public List<Agent> agentsInView = new List<Agent>();//Only used for host
	public Agent opponent;
	public int stage;
	public float timeToNextStage;
	/// <summary>
	/// Layers whose colliders block line of sight in HasLOSObjectNormal.
	/// </summary>
	public LayerMask myLayerMaskEfficient;
	public List<Turret> turrets = new List<Turret>();
	/// <summary>
	/// Reused hit buffer for FindStoppingPoint; RaycastNonAlloc reports at most 20 hits, and any
	/// further ones along the ray are not seen.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;
	/// <summary>
	/// Set to 4 in SetVars; the children Beam0 to Beam{numBeams-1} must exist, and SetupBeams and
	/// RotateParticles also handle up to 8.
	/// </summary>
	public int numBeams;
	public bool rotatingCamera;
	/// <summary>
	/// Last scan's view state, so particles are swapped only when agentsInView changes between
	/// empty and non-empty.
	/// </summary>
	private bool agentsPreviouslyInView;
	/// <summary>
	/// Seconds until the next alarm may sound; set to 1 after an alarm, counted down per frame in
	/// ObjectUpdate, and reset to 0 when nobody is in view.
	/// </summary>
	public float countdownToNoise;
	public List<GameObject> particles = new List<GameObject>();
	public List<Transform> particlesTr = new List<Transform>();
	public List<ParticleSystem> particleSystems = new List<ParticleSystem>();
	public List<Transform> beam = new List<Transform>();
	public List<Transform> beamDirHelper = new List<Transform>();
	public List<Movement> beamMovement = new List<Movement>();
	public List<int> beamDirection = new List<int>();
	/// <summary>
	/// Agents nearer than this are not detected, and beam particles start this far from the camera.
	/// </summary>
	public float blindSpotDistance;
	/// <summary>
	/// Client copy of whether the host sees anyone, set from the RemoveThenSpawnParticles message.
	/// </summary>
	public bool spottedSomeone;
	/// <summary>
	/// Current sweep angle, written to the local z rotation by RotateCamera.
	/// </summary>
	public float zRot;
	/// <summary>
	/// Host-only timer for the 2 s pause at each end of the sweep.
	/// </summary>
	public float pauseTime;
	/// <summary>
	/// While set, beams are drawn only when rogueVisionSeen is true.
	/// </summary>
	public bool rogueVisionOn;
	public LayerMask myLayerMask;
	/// <summary>
	/// Filled in by FindStoppingPoint and read by FindParticleShape; stays 9 when nothing blocks
	/// the ray.
	/// </summary>
	public float stoppingPointDistance;
	/// <summary>
	/// Frame counter that spreads beam reshaping so one beam is updated every fourth ObjectUpdate.
	/// </summary>
	private int particleShapeTimer;

	/// <summary>
	/// Networked target filter. MyUpdate matches only "NonOwners", "Owners" and "Everyone"; any
	/// other value lets no agent pass.
	/// </summary>
	public string targets
	{
		get
		{
			return ora.objectString1;
		}
		set
		{
			ora.NetworkobjectString1 = value;
		}
	}
	/// <summary>
	/// "Turret" or "Noise", picked by the host in StartLate; it decides whether MyUpdate registers
	/// with turrets and which beam effect SpawnParticles uses.
	/// </summary>
	public string securityType
	{
		get
		{
			return ora.objectString2;
		}
		set
		{
			ora.NetworkobjectString2 = value;
		}
	}
	/// <summary>
	/// Centre of the sweep in degrees. The host records it after wall facing, and clients use it to
	/// place their own start angle.
	/// </summary>
	public float initialRotation
	{
		get
		{
			return ora.objectFloat1;
		}
		set
		{
			ora.NetworkobjectFloat1 = value;
		}
	}
	/// <summary>
	/// Sweep phase: 0 turning down, 1 pausing at the low end, 2 turning up, 3 pausing at the high
	/// end. Only the host advances it in RotateCamera.
	/// </summary>
	public int cameraTurningState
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
	/// <summary>
	/// Runs from both Awake and RecycleAwake, so a recycled camera rebuilds the beam lists that
	/// RevertAllVars cleared. Each beam child needs a BeamDirHelper child.
	/// </summary>
	public void SetVars()
	{
		numBeams = 4;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		noShadow = true;
		hackable = true;
		attachedToWall = true;
		hazardType = "NoFlee";
		timeToNextStage = 3f;
		hitsAlloc = new RaycastHit2D[20];
		damageThreshold = 15;
		blindSpotDistance = 0.96f;
		if (gc.levelType == "Tutorial")
		{
			spawnChanceSpecial = false;
		}
		else
		{
			spawnChanceSpecial = true;
		}
		// Four parallel lists, all indexed by beam number.
		for (int i = 0; i < numBeams; i++)
		{
			beam.Add(tr.Find("Beam" + i).transform);
			beamDirHelper.Add(beam[i].Find("BeamDirHelper").transform);
			beamMovement.Add(beam[i].GetComponent<Movement>());
			beamDirection.Add(0);
		}
		rotatingCamera = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		aimAtObject = true;
		attractAutoAim = true;
		hasUpdate = true;
	}

	/// <summary>
	/// Resets a camera for recycling. The networked values are written only when they differ from
	/// their defaults.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Must come before the particle lists are cleared; RemoveParticles walks those lists, so
		// clearing first would leave the effects running under the beams.
		RemoveParticles(false, false);
		opponent = null;
		stage = 0;
		agentsInView.Clear();//Only used for host
		turrets.Clear();
		particles.Clear();
		particlesTr.Clear();
		particleSystems.Clear();
		beam.Clear();
		beamDirHelper.Clear();
		beamMovement.Clear();
		beamDirection.Clear();
		if (initialRotation != 0f)
		{
			initialRotation = 0f;
		}
		if (targets != "")
		{
			targets = "";
		}
		if (securityType != "")
		{
			securityType = "";
		}
		agentsPreviouslyInView = false;
		countdownToNoise = 0f;
		spottedSomeone = false;
		if (cameraTurningState != 0)
		{
			cameraTurningState = 0;
		}
		zRot = 0f;
		pauseTime = 0f;
		rogueVisionOn = false;
		stoppingPointDistance = 0f;
		// Ends the StartLate and MyUpdate loops.
		StopAllCoroutines();
	}

	public override void CheckSaveWorldData()
	{
		// A streaming save is needed when the camera was modified or its targets differ from the
		// default "NonOwners".
		if (streamingModified || targets != "NonOwners")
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
		// Stored at the same element index that LoadWorldData reads back.
		worldData.stringList[elementPosition] = targets;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		targets = worldData.stringList[elementPosition];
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

	/// <summary>
	/// The host sets the default target filter. On a conveyor belt or hole tile the host removes
	/// the camera and never starts StartLate, while a client still continues.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if (gc.serverPlayer)
		{
			targets = "NonOwners";
		}
		TileData curTileData = gc.tileInfo.GetTileData(tr.position);
		if (curTileData.conveyorBelt || curTileData.hole)
		{
			if (gc.serverPlayer)
			{
				RemoveMe();
				return;
			}
		}
		StartCoroutine(StartLate());
	}

	/// <summary>
	/// Waits for the chunk to stream in, or for level setup to start, before reading turrets and
	/// wall tiles below.
	/// </summary>
	private IEnumerator StartLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
			{
				yield return null;
			}
			streamingChunkLoaded = true;
		}
		else
		{
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		if (!gc.streamingWorld)
		{
			objectHitbox.offset = new Vector2(0.16f, 0f);
			objectHitbox.size = new Vector2(0.8f, 0.8f);
		}
		SetupBeams();
		if (gc.serverPlayer)
		{
			securityType = "Noise";
			// A turret counts as linked if it has the same starting chunk, or the same nonzero
			// sector, and the same extraVar. The loop at 253 collects turrets with the identical
			// test, so the two conditions must stay in step.
			foreach (ObjectReal objectReal in gc.objectRealList)
			{
				if (objectReal.objectName == "Turret" && (objectReal.startingChunk == startingChunk || (objectReal.startingSector == startingSector && startingSector != 0)) && objectReal.extraVar == extraVar)
				{
					securityType = "Turret";
					break;
				}
			}
			if (gc.serverPlayer)
			{
				MakeFunctional();
			}
			StartCoroutine(SpawnObjectAgentAtStart());
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectName == "Turret" && (gc.objectRealList[i].startingChunk == startingChunk || (gc.objectRealList[i].startingSector == startingSector && startingSector != 0)) && gc.objectRealList[i].extraVar == extraVar)
				{
					turrets.Add((Turret)gc.objectRealList[i]);
				}
			}
			// Started only on the host, so only the host fills agentsInView and registers with
			// turrets.
			StartCoroutine(MyUpdate());
			// Each direction sets the base angle so that tr.right, the view axis used by
			// HasLOSObjectNormal, points away from the wall, then shifts the camera 0.16 units.
			// For N and S, a wall 0.64 to either side turns it 45° diagonally. For example, N with
			// a wall at x-0.64 gives 45° and a shift of (-0.16, -0.16).
			switch (direction)
			{
				case "N":
					tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.16f)).wallMaterial != 0)
					{
						tr.rotation = Quaternion.Euler(0f, 0f, 45f);
						tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y - 0.16f, tr.position.z);
						break;
					}
					if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.16f)).wallMaterial != 0)
					{
						tr.rotation = Quaternion.Euler(0f, 0f, 135f);
						tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y - 0.16f, tr.position.z);
						break;
					}
					tr.position = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
					break;
				case "S":
					tr.rotation = Quaternion.Euler(0f, 0f, 270f);
					if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.16f)).wallMaterial != 0)
					{
						tr.rotation = Quaternion.Euler(0f, 0f, 315f);
						tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y + 0.14f, tr.position.z);
						break;
					}
					if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.16f)).wallMaterial != 0)
					{
						tr.rotation = Quaternion.Euler(0f, 0f, 225f);
						tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y + 0.14f, tr.position.z);
						break;
					}
					tr.position = new Vector3(tr.position.x, tr.position.y + 0.14f, tr.position.z);
					break;
				case "E":
					tr.rotation = Quaternion.Euler(0f, 0f, 0f);
					tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
					break;
				case "W":
					tr.rotation = Quaternion.Euler(0f, 0f, 180f);
					tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
					break;
			}
			if (gc.serverPlayer)
			{
				// eulerAngles.z lies in 0 to 360, so later sweep limits are centre ±45 within that
				// frame.
				initialRotation = tr.eulerAngles.z;
			}
			zRot = tr.eulerAngles.z;
			if (rotatingCamera)
			{
				// The host starts at the high end with state 0, so it first sweeps down. For
				// example, N without a side wall has centre 90 and sweeps from 135 down to 45.
				tr.rotation = Quaternion.Euler(0f, 0f, initialRotation + 45f);
			}
			else
			{
				spr.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		else
		{
			// Clients start at the end the current state heads toward or waits at: low for 0 and
			// 1, high for 2 and 3. RotateCamera carries on from there.
			if (cameraTurningState == 0 || cameraTurningState == 1)
			{
				tr.eulerAngles = new Vector3(0f, 0f, initialRotation - 45f);
			}
			else
			{
				tr.eulerAngles = new Vector3(0f, 0f, initialRotation + 45f);
			}
			zRot = tr.eulerAngles.z;
		}
		// Cached after the facing shift; beam rays are cast from this point, not from tr.
		curPosition = tr.position;
		if (gc.challenges.Contains("RogueVision"))
		{
			rogueVisionOn = true;
		}
		SetTileOwner();
	}

	/// <summary>
	/// Adjacent use. Agents with NoTechSkill are refused, and others get the button menu.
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
			}
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!tempNoOperating)
		{
			HackObject(agent);
		}
	}

	/// <summary>
	/// Called when the operating bar ends. Remote use reopens the menu. A near disarm attempt rolls
	/// FindDisarmPercentage: success turns the camera off, directly on the host or by message from
	/// a client, and failure sets off the alarm.
	/// </summary>
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
		else if (operatingBarType == "TurningOffSecurityCam")
		{
			if (gc.percentChance(FindDisarmPercentage(true)))
			{
				if (gc.serverPlayer)
				{
					MakeNonFunctional(null);
				}
				else
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOff");
				}
				StopInteraction();
			}
			else
			{
				FailToDisable();
				StopInteraction();
			}
		}
	}

	/// <summary>
	/// buttons and buttonsExtra are parallel lists, so every buttons.Add has exactly one
	/// buttonsExtra.Add. " *" marks the current target filter, and a near interaction shows the
	/// disarm chance.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			if (functional)
			{
				buttons.Add("TurnCameraOff");
			}
			else
			{
				buttons.Add("TurnCameraOn");
			}
			buttonsExtra.Add("");
			buttons.Add("CamerasCaptureOwners");
			if (targets == "Owners")
			{
				buttonsExtra.Add(" *");
			}
			else
			{
				buttonsExtra.Add("");
			}
			buttons.Add("CamerasCaptureNonOwners");
			if (targets == "NonOwners")
			{
				buttonsExtra.Add(" *");
			}
			else
			{
				buttonsExtra.Add("");
			}
			buttons.Add("CamerasCaptureEveryone");
			if (targets == "Everyone")
			{
				buttonsExtra.Add(" *");
			}
			else
			{
				buttonsExtra.Add("");
			}
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
				buttonsExtra.Add("");
			}
		}
		else
		{
			buttons.Add("AttemptTurnOffSecurityCam");
			buttonsExtra.Add(" (" + FindDisarmPercentage(false) + "%)");
		}
	}

	/// <summary>
	/// The host applies each choice directly. A client applies targets and power-on locally and
	/// also sends the same action name so the host applies it. For power-off, a client only sends
	/// the message. Any button not listed ends the interaction.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
			case "TurnCameraOff":
				if (gc.serverPlayer)
				{
					MakeNonFunctional(null);
				}
				else
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOff");
				}
				RefreshButtons();
				break;
			case "TurnCameraOn":
				MakeFunctional();
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOn");
				}
				RefreshButtons();
				break;
			case "CamerasCaptureEveryone":
				targets = "Everyone";
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureEveryone");
				}
				RefreshButtons();
				break;
			case "CamerasCaptureAllies":
				targets = "Allies";
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureAllies");
				}
				RefreshButtons();
				break;
			case "CamerasCaptureEnemies":
				targets = "Enemies";
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureEnemies");
				}
				RefreshButtons();
				break;
			case "CamerasCaptureOwners":
				targets = "Owners";
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureOwners");
				}
				RefreshButtons();
				break;
			case "CamerasCaptureNonOwners":
				targets = "NonOwners";
				if (!gc.serverPlayer)
				{
					interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureNonOwners");
				}
				RefreshButtons();
				break;
			case "AttemptTurnOffSecurityCam":
				// Runs a 2 s operating bar, after which FinishedOperating makes the roll.
				StartCoroutine(Operating(interactingAgent, null, 2f, true, "TurningOffSecurityCam"));
				break;
			default:
				StopInteraction();
				break;
		}
	}

	/// <summary>
	/// Applies actions received from the other side. The particle actions set functional directly
	/// instead of calling MakeFunctional, so a client mirrors the host's beams without switching on
	/// its own.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "TurnCameraOff":
					MakeNonFunctional(null);
					break;
				case "TurnCameraOn":
					MakeFunctional();
					break;
				case "CamerasCaptureEveryone":
					targets = "Everyone";
					break;
				case "CamerasCaptureAllies":
					targets = "Allies";
					break;
				case "CamerasCaptureEnemies":
					targets = "Enemies";
					break;
				case "CamerasCaptureOwners":
					targets = "Owners";
					break;
				case "CamerasCaptureNonOwners":
					targets = "NonOwners";
					break;
				case "FailToDisable":
					FailToDisable();
					break;
				case "SpawnParticles":
					functional = true;
					SpawnParticles(false);
					break;
				case "RemoveParticles":
					functional = false;
					RemoveParticles(true, false);
					break;
				case "RemoveThenSpawnParticles":
					functional = true;
					RemoveThenSpawnParticles(extraString);
					break;
			}
		}
		// Cleared after every call, so a suppressed action affects only this one call.
		noMoreObjectActions = false;
	}

	/// <summary>
	/// On the host: locks the linked prison tiles, plays the spot sound, spawns an alarm noise of
	/// radius 4 at the interacting agent, and runs the ownership check. A client forwards the
	/// request.
	/// </summary>
	public void FailToDisable()
	{
		if (gc.serverPlayer)
		{
			ChangeDoorTags();
			if (!gc.cinematic)
			{
				gc.audioHandler.Play(this, "SecurityCamSpot");
			}
			gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
			gc.spawnerMain.SpawnNoise(interactingAgent.tr.position, 4f, this, "Alarm", interactingAgent);
			gc.OwnCheck(interactingAgent, base.gameObject, "Security", 0);
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "FailToDisable");
		}
	}

	public void ToggleFunctional()
	{
		if (functional)
		{
			MakeNonFunctional(null);
		}
		else
		{
			MakeFunctional();
		}
	}

	public void SwitchOn()
	{
		SpawnParticles(false);
	}

	/// <summary>
	/// Besides hiding the beams, it unregisters this camera from every linked turret so they stop
	/// counting it as watching.
	/// </summary>
	public void SwitchOff()
	{
		RemoveParticles(true, false);
		gc.audioHandler.Stop(this, "SecurityCamTurn");
		agentsInView.Clear();
		for (int i = 0; i < turrets.Count; i++)
		{
			turrets[i].opponent = null;
			turrets[i].camerasViewing.Remove(UID);
			turrets[i].camerasViewingReal.Remove(this);
		}
	}

	/// <summary>
	/// Acts only on an off-to-on change, so repeated calls do not respawn the beams.
	/// MakeNonFunctional mirrors this.
	/// </summary>
	public override void MakeFunctional()
	{
		base.MakeFunctional();
		if (!functional)
		{
			functional = true;
			SwitchOn();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			SwitchOff();
		}
	}

	/// <summary>
	/// Base chance is 50, or 100 with TechExpert, passed through DetermineLuck. DetermineButtons
	/// passes false for display and FinishedOperating passes true for the real roll.
	/// </summary>
	public int FindDisarmPercentage(bool doingCalculation)
	{
		if (interactingAgent.statusEffects.hasTrait("TechExpert"))
		{
			return interactingAgent.DetermineLuck(100, "SecurityCam", doingCalculation);
		}
		return interactingAgent.DetermineLuck(50, "SecurityCam", doingCalculation);
	}

	/// <summary>
	/// One hit of at least damageThreshold (15) destroys the camera; smaller hits are left to the
	/// base class.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Visible only within 25° of tr.right, a 50° cone, with no myLayerMaskEfficient collider on
	/// the line. An agent 30° off axis fails whatever the distance.
	/// </summary>
	public bool HasLOSObjectNormal(PlayfieldObject playfieldObject, float myDist)
	{
		if (Vector2.Angle(playfieldObject.tr.position - tr.position, tr.right) < 25f)
		{
			if (Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient))
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Aims along the beam by placing its helper blindSpotDistance along the beam's local y, then
	/// casts 9 units from curPosition. Walls and view blockers (a visible door, a window, or
	/// blocksView) become candidates. It returns the chosen blocker's transform position, or zero
	/// when nothing blocks the ray.
	/// </summary>
	public Vector2 FindStoppingPoint(int beamNum)
	{
		Vector2 result = Vector2.zero;
		beamDirHelper[beamNum].localPosition = new Vector3(0f, blindSpotDistance, 0f);
		result = beamDirHelper[beamNum].position - tr.position;
		int num = Physics2D.RaycastNonAlloc(curPosition, result.normalized, hitsAlloc, 9f, myLayerMask);
		float num2 = 9f;
		Vector2 result2 = Vector2.zero;
		for (int i = 0; i < num; i++)
		{
			RaycastHit2D raycastHit2D = hitsAlloc[i];
			if (raycastHit2D.collider.CompareTag("Wall"))
			{
				Vector3 position = raycastHit2D.collider.transform.position;
				// The candidate is judged by its transform's distance from curPosition against
				// num2, while num2 then stores the ray's hit distance.
				if (Vector2.Distance(curPosition, position) < num2)
				{
					num2 = raycastHit2D.distance;
					result2 = position;
				}
			}
			else
			{
				if (!raycastHit2D.collider.CompareTag("ObjectRealSprite"))
				{
					continue;
				}
				bool flag = false;
				// The sprite collider's ObjectReal sits on its parent or, failing that, its
				// grandparent.
				ObjectReal component = raycastHit2D.collider.transform.parent.GetComponent<ObjectReal>();
				if(component == null)
				{
					component = raycastHit2D.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				// A door blocks only while its mesh is rendered.
				if (component.objectName == "Door" && component.objectSprite.meshRenderer.enabled)
				{
					flag = true;
				}
				else if (component.objectName == "Window" || component.blocksView)
				{
					flag = true;
				}
				Vector3 position2 = raycastHit2D.collider.transform.position;
				if (flag && Vector2.Distance(curPosition, position2) < num2)
				{
					num2 = raycastHit2D.distance;
					result2 = position2;
				}
			}
		}
		stoppingPointDistance = num2;
		return result2;
	}

	/// <summary>
	/// A local z of 270 turns a beam's up axis onto the camera's tr.right. Beams 0 and 1 at 270∓25
	/// therefore mark the edges of the 25° sight cone. RotateParticles later overwrites these
	/// angles.
	/// </summary>
	public void SetupBeams()
	{
		beam[0].localRotation = Quaternion.Euler(0f, 0f, 245f);
		beam[1].localRotation = Quaternion.Euler(0f, 0f, 295f);
		if (numBeams == 4)
		{
			beam[2].localRotation = Quaternion.Euler(0f, 0f, 270f);
			beam[3].localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		if (numBeams == 8)
		{
			beam[4].localRotation = Quaternion.Euler(0f, 0f, 257.5f);
			beam[5].localRotation = Quaternion.Euler(0f, 0f, 282.5f);
			beam[6].localRotation = Quaternion.Euler(0f, 0f, 232.5f);
			beam[7].localRotation = Quaternion.Euler(0f, 0f, 307.5f);
		}
	}

	/// <summary>
	/// Does nothing while particles exist. ObjectUpdate calls it every frame, so beams reappear
	/// after any removal. The host broadcasts unless removingFirst, because
	/// RemoveThenSpawnParticles has already sent its own message.
	/// </summary>
	public void SpawnParticles(bool removingFirst)
	{
		if (particles.Count != 0)
		{
			return;
		}
		if (gc.serverPlayer && !removingFirst)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "SpawnParticles");
		}
		for (int i = 0; i < numBeams; i++)
		{
			GameObject gameObject = null;
			// "SecurityCamBeam2" is used while nobody is seen (empty agentsInView on the host,
			// spottedSomeone false on a client), and "SecurityCamBeam" otherwise.
			if ((gc.serverPlayer && agentsInView.Count == 0) || (!gc.serverPlayer && !spottedSomeone))
			{
				if (securityType == "Turret")
				{
					gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
				}
				else if (securityType == "Noise")
				{
					gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
				}
			}
			else
			{
				gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam", tr.position, tr.eulerAngles.z);
			}
			// Parented to the beam so it follows RotateParticles. Emission and shape length start
			// at 0 until FindParticleShape reaches this beam.
			gameObject.transform.parent = beam[i];
			gameObject.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			gameObject.transform.localRotation = Quaternion.Euler(270f, 90f, 0f);
			gameObject.transform.localScale = Vector3.one;
			ParticleSystem.EmissionModule emission = gameObject.GetComponent<ParticleSystem>().emission;
			emission.rateOverTime = 0f;
			ParticleSystem.ShapeModule shape = gameObject.GetComponent<ParticleSystem>().shape;
			shape.length = 0f;
			particles.Add(gameObject);
			particlesTr.Add(gameObject.transform);
			particleSystems.Add(gameObject.GetComponent<ParticleSystem>());
		}
	}

	/// <summary>
	/// Stops each system, and recycles it during level transitions. The host broadcasts unless a
	/// respawn follows or the level is transitioning. The loop expects numBeams entries, as
	/// SpawnParticles adds, and clearing the lists lets the next SpawnParticles build fresh ones.
	/// </summary>
	public void RemoveParticles(bool fadeParticles, bool spawningDirectlyAfter)
	{
		if (particles.Count > 0)
		{
			if (gc.serverPlayer && !spawningDirectlyAfter && !gc.levelTransitioning)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveParticles");
			}
			for (int i = 0; i < numBeams; i++)
			{
				particleSystems[i].Stop();
				if (gc.levelTransitioning)
				{
					particleSystems[i].gameObject.Recycle();
				}
				if (fadeParticles)
				{
					StartCoroutine(RemoveParticlesDelayed(particles[i]));
				}
			}
			particles.Clear();
			particlesTr.Clear();
			particleSystems.Clear();
		}
	}

	/// <summary>
	/// Swaps the beam effect when the view state changes. The host sends "Yes" or "No" from
	/// agentsInView, and the client stores it in spottedSomeone. The paired flags on the two calls
	/// below stop them sending their own messages, so clients get one message.
	/// </summary>
	public void RemoveThenSpawnParticles(string attackOrNoClient)
	{
		if (gc.serverPlayer)
		{
			if (agentsInView.Count > 0)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveThenSpawnParticles", "Yes");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveThenSpawnParticles", "No");
			}
		}
		else if (attackOrNoClient == "Yes")
		{
			spottedSomeone = true;
		}
		else
		{
			spottedSomeone = false;
		}
		RemoveParticles(false, true);
		SpawnParticles(true);
	}

	private IEnumerator RemoveParticlesDelayed(GameObject myParticles)
	{
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// After removing the tracked particles, it also stops and recycles child 1 of every beam.
	/// Exceptions, such as a beam with fewer than two children, are swallowed.
	/// </summary>
	public void RemoveAllParticles()
	{
		functional = false;
		RemoveParticles(false, false);
		for (int i = 0; i < beam.Count; i++)
		{
			try
			{
				Transform child = beam[i].GetChild(1);
				if(child != null)
				{
					ParticleSystem component = child.GetComponent<ParticleSystem>();
					component.Stop();
					component.gameObject.Recycle();
				}
			}
			catch { }
		}
	}

	/// <summary>
	/// Turns at 20° per second, so a 90° sweep takes 4.5 s and each end pause 2 s, about 13 s per
	/// full cycle. Only the host changes state. Clients move zRot in states 0 and 2, hold in 1 and
	/// 3, and take up new states through the network.
	/// </summary>
	public void RotateCamera()
	{
		Vector3 localEulerAngles = tr.localEulerAngles;
		if (cameraTurningState == 0)
		{
			zRot -= 20f * Time.deltaTime;
			if (zRot <= initialRotation - 45f)
			{
				zRot = initialRotation - 45f;
				gc.audioHandler.Stop(this, "SecurityCamTurn");
				if (gc.serverPlayer)
				{
					cameraTurningState = 1;
				}
			}
		}
		else if (cameraTurningState == 1)
		{
			if (gc.serverPlayer)
			{
				pauseTime += Time.deltaTime;
				if (pauseTime >= 2f)
				{
					pauseTime = 0f;
					if (!gc.cinematic)
					{
						gc.audioHandler.Play(this, "SecurityCamTurn");
					}
					cameraTurningState = 2;
				}
			}
		}
		else if (cameraTurningState == 2)
		{
			zRot += 20f * Time.deltaTime;
			if (zRot >= initialRotation + 45f)
			{
				zRot = initialRotation + 45f;
				gc.audioHandler.Stop(this, "SecurityCamTurn");
				if (gc.serverPlayer)
				{
					cameraTurningState = 3;
				}
			}
		}
		else if (cameraTurningState == 3 && gc.serverPlayer)
		{
			pauseTime += Time.deltaTime;
			if (pauseTime >= 2f)
			{
				pauseTime = 0f;
				if (!gc.cinematic)
				{
					gc.audioHandler.Play(this, "SecurityCamTurn");
				}
				cameraTurningState = 0;
			}
		}
		localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, zRot);
		tr.localEulerAngles = localEulerAngles;
	}

	/// <summary>
	/// Each beam swings around 270 by ±25 (50/2) at 5 rad/s, a period of about 1.26 s. Odd beams
	/// mirror even ones, with phase offsets 0, 1.5, 0.75 and 2.25 per pair. For example, when sin
	/// is 1, beam 0 is at 295 and beam 1 at 245. realtimeSinceStartup keeps the swing going
	/// regardless of time scale.
	/// </summary>
	public void RotateParticles(int i)
	{
		Transform transform = beam[i];
		Vector3 localEulerAngles = transform.localEulerAngles;
		float num = 0f;
		float num2 = 5f;
		switch (i)
		{
			case 0:
				num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup) * 50f / 2f;
				break;
			case 1:
				num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup) * 50f / 2f;
				break;
			case 2:
				num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
				break;
			case 3:
				num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
				break;
			case 4:
				num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
				break;
			case 5:
				num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
				break;
			case 6:
				num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
				break;
			case 7:
				num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
				break;
		}
		localEulerAngles = new Vector3(0f, 0f, num);
		transform.localEulerAngles = localEulerAngles;
	}

	/// <summary>
	/// Stretches a beam to its stopping point. For a blocker 4 units away: y scale 2, emission 200
	/// per second, shape length 4-0.96 = 3.04. With no blocker the full 9 units is used: scale 4.5,
	/// 450 per second, length 8.04.
	/// </summary>
	public void FindParticleShape(int i)
	{
		Transform transform = beam[i];
		GameObject gameObject = particles[i];
		Transform transform2 = particlesTr[i];
		ParticleSystem ps = particleSystems[i];
		transform.position = curPosition;
		if (FindStoppingPoint(i) != Vector2.zero)
		{
			transform.localScale = new Vector3(transform.localScale.x, stoppingPointDistance / 2f, transform.localScale.z);
			ParticleSystem.EmissionModule emission = ps.emission;
			emission.rateOverTime = stoppingPointDistance * 50f;
			ParticleSystem.ShapeModule shape = ps.shape;
			shape.length = stoppingPointDistance - blindSpotDistance;
		}
		else
		{
			transform.localScale = new Vector3(transform.localScale.x, 4.5f, transform.localScale.z);
			ParticleSystem.EmissionModule emission2 = ps.emission;
			emission2.rateOverTime = 450f;
			ParticleSystem.ShapeModule shape2 = ps.shape;
			shape2.length = 9f - blindSpotDistance;
		}
		transform2.position = transform.position;
		// Moves the particle origin blindSpotDistance along its own forward axis.
		transform2.Translate(Vector3.forward * blindSpotDistance, Space.Self);
	}

	/// <summary>
	/// Looks at doors in this chunk sharing this camera's positive prisonObject. Any locked door
	/// gets graph tag 4, applied only when it changes. If at least one is locked, every tile of
	/// that prison in this chunk is marked not opened, using the chunk's 16×16 array when
	/// streaming, or else the whole level grid.
	/// </summary>
	public void ChangeDoorTags()
	{
		bool aDoorLocked = false;
		Door door = null;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].startingChunk != startingChunk || gc.objectRealList[i].prisonObject <= 0 || gc.objectRealList[i].prisonObject != prisonObject || !(gc.objectRealList[i].objectName == "Door"))
			{
				continue;
			}
			door = (Door)gc.objectRealList[i];
			if (door.locked)
			{
				if (door.graphUpdateScene.setTag != 4)
				{
					door.graphUpdateScene.setTag = 4;
					door.graphUpdateScene.Apply();
				}
				aDoorLocked = true;
			}
		}
		if (!aDoorLocked)
		{
			return;
		}
		if (gc.streamingWorld)
		{
			TileData[,] chunkTiles = null;
			for (int j = 0; j < gc.streamingWorldController.tileArrays.Count; j++)
			{
				StreamingTileArray streamingTileArray = gc.streamingWorldController.tileArrays[j];
				if (streamingTileArray.chunkID != startingChunk)
				{
					continue;
				}
				chunkTiles = streamingTileArray.tileArray;
				for (int k = 0; k < 16; k++)
				{
					for (int l = 0; l < 16; l++)
					{
						if (chunkTiles[k, l].prison == prisonObject && chunkTiles[k, l].chunkID == startingChunk)
						{
							chunkTiles[k, l].prisonOpened = false;
						}
					}
				}
			}
			return;
		}
		for (int m = 0; m < gc.loadLevel.levelSizeAxis * 16; m++)
		{
			for (int n = 0; n < gc.loadLevel.levelSizeAxis * 16; n++)
			{
				if (gc.tileInfo.tileArray[m, n].prison == prisonObject && gc.tileInfo.tileArray[m, n].chunkID == startingChunk)
				{
					gc.tileInfo.tileArray[m, n].prisonOpened = false;
				}
			}
		}
	}

	/// <summary>
	/// Physics stays on only while the camera is active and neither destroying nor destroyed.
	/// changeStatus only records the request in simulatedRb and does not affect this choice.
	/// </summary>
	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		if (changeStatus)
		{
			simulatedRb = isSimulated;
		}
		if (activeObject && !destroying && !destroyed)
		{
			rb.simulated = true;
			objectSprite.rb.simulated = true;
			return;
		}
		rb.simulated = false;
		objectSprite.rb.simulated = false;
		rb.Sleep();
		objectSprite.rb.Sleep();
	}

	/// <summary>
	/// The destroying check stops it running twice. The alarm sounds only if the camera was on. The
	/// turret loop still unregisters when the camera was already off, since SwitchOff runs only on
	/// an on-to-off change. The noise is placed at the last hitter if known, else at the camera.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			bool flag = false;
			if (functional)
			{
				flag = true;
			}
			MakeNonFunctional(null);
			for (int i = 0; i < turrets.Count; i++)
			{
				turrets[i].opponent = null;
				turrets[i].camerasViewing.Remove(UID);
				turrets[i].camerasViewingReal.Remove(this);
			}
			RemoveParticles(true, false);
			if (flag)
			{
				if (!gc.cinematic)
				{
					gc.audioHandler.Play(this, "SecurityCamSpot");
				}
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
			}
			agentsInView.Clear();
			base.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Runs every frame. It skips cameras that are off, destroyed or in an unloaded streaming
	/// chunk, and removes beams while the camera is inactive.
	/// </summary>
	public override void ObjectUpdate()
	{
		if (!functional || destroyed || (gc.streamingWorld && !streamingChunkLoaded))
		{
			return;
		}
		if (activeObject)
		{
			if (!rogueVisionOn || rogueVisionSeen)
			{
				SpawnParticles(false);
				// Round robin: the counter reaches 4, 8 and 12 to update beams 1, 2 and 3. At 12
				// (numBeams*4-4) it resets to -1, so the next frame gives 0 and beam 0. After the
				// first pass, each beam is reshaped once every 16 frames.
				particleShapeTimer++;
				if (particleShapeTimer % 4 == 0)
				{
					int num = particleShapeTimer / 4;
					RotateParticles(num);
					FindParticleShape(num);
					if (particleShapeTimer == numBeams * 4 - 4)
					{
						particleShapeTimer = -1;
					}
				}
			}
			if (rotatingCamera)
			{
				RotateCamera();
			}
			// Counts down only while active, in frame time.
			if (countdownToNoise > 0f)
			{
				countdownToNoise -= Time.deltaTime;
			}
		}
		else
		{
			RemoveParticles(true, false);
		}
	}

	/// <summary>
	/// Host scan every 0.1 s. An agent must be alive, visible, active, not a mech shell or object
	/// agent, not under a box, and not an unowned non-player prisoner. It must also pass the target
	/// filter, stand on a floor in this chunk, be between 0.96 and 9 units away in line of sight,
	/// be on a tile whose owner matches the camera's, and lack InvisibleToCameras.
	/// </summary>
	private IEnumerator MyUpdate()
	{
		while (true)
		{
			if (functional && !destroyed && activeObject)
			{
				agentsInView.Clear();
				for (int i = 0; i < gc.activeBrainAgentList.Count; i++)
				{
					bool flag = false;
					Agent agent = gc.activeBrainAgentList[i];
					// NonOwners: ownerID is neither owner nor 99, or the agent is from another
					// chunk without a shared nonzero sector. Owners: ownerID is owner or 99, from
					// this chunk or the same nonzero sector. Everyone: no filter.
					if (agent.brain.active && !agent.invisible && !agent.ghost && !agent.objectAgent && !agent.mechEmpty && !agent.dead && (agent.prisoner <= 0 || agent.ownerID != 0 || agent.isPlayer != 0) && !agent.underBox && ((targets == "NonOwners" && ((agent.ownerID != owner && agent.ownerID != 99) || (agent.startingChunk != startingChunk && (startingSector == 0 || agent.startingSector != startingSector)))) || (targets == "Owners" && (agent.ownerID == owner || agent.ownerID == 99) && (agent.startingChunk == startingChunk || (startingSector != 0 && agent.startingSector == startingSector))) || targets == "Everyone"))
					{
						flag = true;
					}
					if (flag && agent.curTileData.chunkID == startingChunk && agent.curTileData.floorMaterial != 0)
					{
						float num = Vector2.Distance(agent.tr.position, tr.position);
						if (num > blindSpotDistance && num < 9f && HasLOSObjectNormal(agent, num) && agent.curOwnerTile == owner && !agent.statusEffects.hasTrait("InvisibleToCameras") && functional && !destroyed && !destroying)
						{
							agentsInView.Add(agent);
						}
					}
				}
				// While anyone is in view, this camera adds its UID and itself to each linked
				// turret once. When the view is empty, it removes them again.
				if (securityType == "Turret")
				{
					for (int j = 0; j < turrets.Count; j++)
					{
						if (agentsInView.Count > 0)
						{
							if (!turrets[j].camerasViewing.Contains(UID))
							{
								turrets[j].camerasViewing.Add(UID);
								turrets[j].camerasViewingReal.Add(this);
							}
						}
						else if (turrets[j].camerasViewing.Count > 0)
						{
							turrets[j].camerasViewing.Remove(UID);
							turrets[j].camerasViewingReal.Remove(this);
						}
					}
					// Each agent in view gets an alarm noise of radius 4. The countdown of 1 then
					// blocks new alarms for about a second of active frames, roughly ten scans.
					// Owner-side agents in this chunk, under Everyone or Owners, turn hateful
					// toward objectAgent.
					if (agentsInView.Count > 0 && countdownToNoise <= 0f)
					{
						for (int k = 0; k < agentsInView.Count; k++)
						{
							ChangeDoorTags();
							if (!gc.cinematic)
							{
								gc.audioHandler.Play(this, "SecurityCamSpot");
							}
							gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
							gc.spawnerMain.SpawnNoise(agentsInView[k].tr.position, 4f, this, "Alarm", agentsInView[k]);
							if ((targets == "Everyone" || targets == "Owners") && (agentsInView[k].ownerID == owner || agentsInView[k].ownerID == 99) && agentsInView[k].startingChunk == startingChunk)
							{
								agentsInView[k].relationships.SetRel(objectAgent, "Hateful");
								agentsInView[k].relationships.SetRelHate(objectAgent, 5);
							}
							countdownToNoise = 1f;
						}
					}
					else if (agentsInView.Count == 0)
					{
						// Cleared so the next sighting alarms at once.
						countdownToNoise = 0f;
					}
				}
				else if (securityType == "Noise")
				{
					if (agentsInView.Count > 0 && countdownToNoise <= 0f)
					{
						for (int l = 0; l < agentsInView.Count; l++)
						{
							ChangeDoorTags();
							if (!gc.cinematic)
							{
								gc.audioHandler.Play(this, "SecurityCamSpot");
							}
							gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
							gc.spawnerMain.SpawnNoise(agentsInView[l].tr.position, 4f, this, "Alarm", agentsInView[l]);
							if ((targets == "Everyone" || targets == "Owners") && (agentsInView[l].ownerID == owner || agentsInView[l].ownerID == 99) && agentsInView[l].startingChunk == startingChunk)
							{
								agentsInView[l].relationships.SetRel(objectAgent, "Hateful");
								agentsInView[l].relationships.SetRelHate(objectAgent, 5);
							}
							countdownToNoise = 1f;
						}
					}
					else if (agentsInView.Count == 0)
					{
						countdownToNoise = 0f;
					}
				}
				// Swaps the beam effect only when the view goes from empty to non-empty or back.
				if (!agentsPreviouslyInView && agentsInView.Count > 0)
				{
					agentsPreviouslyInView = true;
					RemoveThenSpawnParticles("");
				}
				else if (agentsPreviouslyInView && agentsInView.Count == 0)
				{
					agentsPreviouslyInView = false;
					RemoveThenSpawnParticles("");
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
