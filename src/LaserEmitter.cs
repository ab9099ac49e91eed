/*
 * Builds a laser tripwire between two emitters. On the server, the emitter that is not the partner
 * walks tile by tile in its facing direction until it meets a blocker. It spawns a partner emitter
 * there, facing back, and saves the beam's position and scale. SetupAfterLoadComplete then picks a
 * security type and calls LaserOn, which spawns a Laser between the pair; LaserOn needs the
 * partner link, so the scan must run first. Shared state sits in the ora component, and clients
 * rebuild the links from the three network ids. Tripping, tampering, damage and destruction all
 * end in TripLaser, and clients forward it to the server as an ObjectAction.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class LaserEmitter : ObjectReal
{
	/// <summary>
	/// Kept in ora.bool1, not a field, so each emitter of the pair has its own flag. Both flags are
	/// cleared together by LaserOff and TripLaser. The setter assigns the field directly, unlike
	/// securityType and the ids.
	/// </summary>
	public bool emittingLaser
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	/// <summary>
	/// Holds "MetalDetector", "Explosive", "Noise" or "Trap", the values LaserOn and TripLaser
	/// test. Empty means no type has been chosen yet. The setter goes through the Network-prefixed
	/// property, as do the id setters below.
	/// </summary>
	public string securityType
	{
		get
		{
			return this.ora.objectString1;
		}
		set
		{
			this.ora.NetworkobjectString1 = value;
		}
	}

	//special vars
	public Laser laser;
	/// <summary>
	/// The partner spawned at the wall end. On a client the partner sets this to itself, so on both
	/// sides the field names the same emitter.
	/// </summary>
	public LaserEmitter otherLaserEmitter;
	/// <summary>
	/// The scanning emitter. A client original points this at itself, while the server original
	/// leaves it null. DestroyMe relies on that to decide whose TripLaser to call.
	/// </summary>
	public LaserEmitter originalLaserEmitter;
	/// <summary>
	/// Set on the partner by SetupLaserEmitter before the partner's Start runs. Its setup coroutine
	/// therefore skips the scan, so partners never spawn further partners.
	/// </summary>
	public bool isOtherEmitter
	{
		get
		{
			return this.ora.bool2;
		}
		set
		{
			this.ora.bool2 = value;
		}
	}
	/// <summary>
	/// True for one second after a metal detector alarm, so repeated trips in that window stay
	/// silent.
	/// </summary>
	public bool justPlayedNoise;

	/// <summary>
	/// Number of 0.64-unit steps SetupLaserEmitter walked, at most 100. SetupAfterLoadComplete also
	/// reads it, and only a beam found in fewer than 6 steps can become Explosive.
	/// </summary>
	private int stepCount = 0;

	/// <summary>
	/// Clients look this id up with ClientScene.FindLocalObject to find the Laser. The two ids
	/// below are looked up the same way to find the partner and the original.
	/// </summary>
	public NetworkInstanceId laserID
	{
		get
		{
			return this.ora.networkInstanceId1;
		}
		set
		{
			this.ora.NetworknetworkInstanceId1 = value;
		}
	}
	public NetworkInstanceId otherLaserEmitterID
	{
		get
		{
			return this.ora.networkInstanceId2;
		}
		set
		{
			this.ora.NetworknetworkInstanceId2 = value;
		}
	}
	public NetworkInstanceId originalLaserEmitterID
	{
		get
		{
			return this.ora.networkInstanceId3;
		}
		set
		{
			this.ora.NetworknetworkInstanceId3 = value;
		}
	}

	//serverside saved vars
	public Vector3 laserPosition;
	/// <summary>
	/// Together with laserPosition, computed once by SetupLaserEmitter on the server. Every LaserOn
	/// reuses them, so the beam can be respawned after being switched off.
	/// </summary>
	public Vector3 laserScale;

	/// <summary>
	/// The object blamed for the destruction, stored before DestroyMe. DestroyMe3 credits the
	/// explosion to it.
	/// </summary>
	public PlayfieldObject savedDamagerObject;

	/// <summary>
	/// Runs on both Awake and RecycleAwake, so pooled emitters get the same defaults as fresh ones,
	/// with the laser flagged as on. Special spawn chance is off only in the Tutorial level type.
	/// </summary>
	public void SetVars()
	{
		faceAwayFromWalls = true;
		shiftTowardWalls = true;
		noInterest = true;
		collidersDontDisappear = true;
		if (gc.levelType == "Tutorial")
		{
			spawnChanceSpecial = false;
		}
		else
		{
			spawnChanceSpecial = true;
		}
		damageThreshold = 5; //so the laser explodes when shot
		StartCoroutine(FindTraps());
		customShadow = true;
		customShadowLate = true;
		cantMakeFollowersAttack = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		fireProof = true;
		emittingLaser = true;
	}

	/// <summary>
	/// Clears the pairing, links and ids for reuse from the pool. securityType, isOtherEmitter and
	/// the ids are compared first, so a synced value is written only when it differs from the reset
	/// value.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (emittingLaser)
		{
			emittingLaser =  true;
		}
		laser = null;
		otherLaserEmitter = null;
		originalLaserEmitter = null;
		if (securityType != "")
		{
			securityType = "";
		}
		if (isOtherEmitter)
		{
			isOtherEmitter = false;
		}

		stepCount = 0;

		justPlayedNoise = false;

		if (laserID != NetworkInstanceId.Invalid)
		{
			laserID = NetworkInstanceId.Invalid;
		}
		if (otherLaserEmitterID != NetworkInstanceId.Invalid)
		{
			otherLaserEmitterID = NetworkInstanceId.Invalid;
		}
		if (originalLaserEmitterID != NetworkInstanceId.Invalid)
		{
			originalLaserEmitterID = NetworkInstanceId.Invalid;
		}
		savedDamagerObject = null;
	}

	/// <summary>
	/// An emitter whose laser is off is treated like a modified one and goes through
	/// UpdateTileObject, which keeps its switched-off state. Otherwise the base check runs.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (streamingModified || !emittingLaser)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
			return;
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		// The on/off state takes the bool slot at this object's element index; LoadWorldData reads
		// the same slot back.
		worldData.boolList[elementPosition] = emittingLaser;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		emittingLaser = worldData.boolList[elementPosition];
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
		StartCoroutine(SetupLaserEmitterLate());
	}

	/// <summary>
	/// Waits until the chunk has streamed in, or until level setup has begun, so the blockers the
	/// scan looks for exist. On the server, in level theme 5, an emitter with extraVar 1 whose
	/// chunk shape is not 21 removes itself. It also destroys the Bouncer agents from its chunk,
	/// and no laser is set up.
	/// </summary>
	private IEnumerator SetupLaserEmitterLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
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
		bool spawnLaser = true;
		if (gc.serverPlayer && startingChunkReal != null && gc.levelTheme == 5 && extraVar == 1 && startingChunkReal.shape != 21)
		{
			RemoveMe(); //Remove the spawning power laser emitter
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent loopAgent = gc.agentList[i];
				if (loopAgent.startingChunk == this.startingChunk && loopAgent.agentName == "Bouncer")
				{
					loopAgent.DestroyMe();
				}
			}
			spawnLaser = false;
		}
		if (spawnLaser)
		{
			if (gc.serverPlayer)
			{
				if (!isOtherEmitter) //Don't make two lasers, just one. The one that faces the furthest right
				{
					SetupLaserEmitter();
				}
				if (isOtherEmitter)
				{
					if (gc.multiplayerMode)
					{
						// In multiplayer the partner's server copy writes its own netId and the
						// original's netId onto both emitters. The partner's Start runs after the
						// original's scan has set originalLaserEmitter, so the link is ready here.
						otherLaserEmitterID = objectNetID;
						originalLaserEmitterID = originalLaserEmitter.GetComponent<NetworkIdentity>().netId;
						originalLaserEmitter.otherLaserEmitterID = otherLaserEmitterID;
						originalLaserEmitter.originalLaserEmitterID = originalLaserEmitterID;
					}
				}
				SetupPos();
			}
			else //client
			{
				// Client branch: the same links are rebuilt from the synced ids. An id that cannot
				// be found locally leaves that reference null.
				GameObject FindObject = null;
				if (!isOtherEmitter)
				{
					originalLaserEmitter = this;
					FindObject = null;
					FindObject = ClientScene.FindLocalObject(otherLaserEmitterID);
					if (FindObject != null)
					{
						otherLaserEmitter = FindObject.GetComponent<LaserEmitter>();
						otherLaserEmitter.originalLaserEmitter = this;
					}
				}
				else
				{
					otherLaserEmitter = this;
					FindObject = null;
					FindObject = ClientScene.FindLocalObject(originalLaserEmitterID);
					if (FindObject != null)
					{
						originalLaserEmitter = FindObject.GetComponent<LaserEmitter>();
						originalLaserEmitter.otherLaserEmitter = this;
					}
				}
				FindObject = null;
				FindObject = ClientScene.FindLocalObject(laserID);
				if (FindObject != null)
				{
					laser = FindObject.GetComponent<Laser>();
					// The original registers as laserEmitter and the partner as laserEmitter2, the
					// same roles LaserOn gives them on the server.
					if (!isOtherEmitter)
					{
						laser.laserEmitter = this;
					}
					else
					{
						laser.laserEmitter2 = this;
					}
				}
				if (this.startingObjectSprite == "" || this.startingObjectSprite == null)
				{ //Not server
					StartCoroutine(SetupPosDelay());
				}
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		ShowObjectButtons();
	}

	/// <summary>
	/// A remote interaction offers Deactivate. Up close with a wrench, a functional, emitting,
	/// non-flashing emitter offers tampering. The extra text shows the wrench count and a cost of
	/// 30. Without a wrench the agent only speaks a line and no button is added.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("Deactivate");
		}
		else if (interactingAgent.inventory.HasItem("Wrench"))
		{
			if (!startedFlashing && functional && emittingLaser)
			{
				buttons.Add("UseWrenchToDeactivate");
				buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
			}
		}
		else //No wrench
		{
			interactingAgent.SayDialogue("CantOperateLaserEmitter");
		}
	}

	/// <summary>
	/// Tampering does not act at once. It starts a 2 second Operating coroutine with the wrench,
	/// and FinishedOperating applies the result.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "Deactivate")
		{
			this.MakeNonFunctional(this.interactingAgent);
		}
		else if (buttonText == "UseWrenchToDeactivate")
		{
			StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
		}
		else //leave
		{
			this.StopInteraction();
		}
	}

	/// <summary>
	/// Server-side receiver for the actions clients send from UseWrenchToDeactivate and TripLaser.
	/// noMoreObjectActions is reset afterwards, so a skip applies to one call only.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			if (myAction == "UseWrenchToDeactivate")
			{
				UseWrenchToDeactivate(causerAgent);
			}
			else if (myAction == "TripLaser")
			{
				TripLaser(causerAgent, false);
			}
		}
		noMoreObjectActions = false;
	}

	public override void FinishedOperating()
	{
		string operatingItemName = this.operatingItem.invItemName;
		if (operatingItemName == "Wrench")
		{
			this.UseWrenchToDeactivate();
			this.StopInteraction();
		}
	}

	public void UseWrenchToDeactivate()
	{
		UseWrenchToDeactivate(interactingAgent);
	}

	/// <summary>
	/// The server disables the emitter, takes 30 from the wrench count and awards points. A client
	/// marks itself non-functional and non-interactable locally, then sends "UseWrenchToDeactivate"
	/// so the server runs its own branch through ObjectAction.
	/// </summary>
	private void UseWrenchToDeactivate(Agent agent)
	{
		if (gc.serverPlayer)
		{
			MakeNonFunctional(agent);
			agent.inventory.SubtractFromItemCount(agent.inventory.FindItem("Wrench"), 30);
			agent.skillPoints.AddPoints("TamperLaserEmitterPoints");
			gc.playerAgent.SetCheckUseWithItemsAgain(this); //Player check Operating with wrench again
		}
		else
		{
			functional = false;
			interactable = false;
			hackable = false;
			gc.playerAgent.SetCheckUseWithItemsAgain(this); //Player check Operating with wrench again
			agent.objectMult.ObjectAction(objectNetID, "UseWrenchToDeactivate");
		}
	}

	/// <summary>
	/// Only the original owns the beam, so a disabled emitter of either role switches off the
	/// original's laser. It also makes its counterpart non-interactable and non-hackable. This
	/// needs the pair link to be set.
	/// </summary>
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			interactable = false;
			hackable = false;
			DestroyLightReal();
		}
		if (!isOtherEmitter)
		{
			LaserOff();
			otherLaserEmitter.interactable = false;
			otherLaserEmitter.hackable = false;
		}
		else
		{
			originalLaserEmitter.LaserOff();
			originalLaserEmitter.interactable = false;
			originalLaserEmitter.hackable = false;
		}
	}

	/// <summary>
	/// Only the server's original picks the type. "Noise" is a candidate when an NPC from the same
	/// chunk, or the same nonzero sector, has the emitter's owner id. "Explosive" is a candidate
	/// when the beam is shorter than 6 steps. Outside the Tutorial, extraVar 1, 2 or 3 forces
	/// MetalDetector, Explosive or Noise. Otherwise a seeded random index picks among the
	/// candidates: with both present, Range(0, 2) yields 0 or 1.
	/// </summary>
	public void SetupAfterLoadComplete()
	{
		if (!isOtherEmitter)
		{ //This isn't the other emitter
			if (gc.serverPlayer)
			{
				List<string> possibleSecurityTypes = new List<string>();
				if (gc.levelType != "Tutorial")
				{
					for (int i = 0; i < gc.agentList.Count; i++)
					{
						if (gc.agentList[i].isPlayer == 0) //NPC
						{
							if (gc.agentList[i].startingChunk == this.startingChunk || (gc.agentList[i].startingSector == startingSector && startingSector != 0)) //In the same starting chunk
							{
								if (gc.agentList[i].ownerID == this.owner) //Is Hostile
								{
									possibleSecurityTypes.Add("Noise");
									// One matching NPC is enough; a second would only add a
									// duplicate "Noise" entry.
									break;
								}
							}
						}
					}
				}
				if (stepCount < 6)
				{
					possibleSecurityTypes.Add("Explosive");
				}

				if (gc.levelType != "Tutorial")
				{
					if (extraVar == 1)
					{
						securityType = "MetalDetector";
					}
					else if (extraVar == 2)
					{
						securityType = "Explosive";
					}
					else if (extraVar == 3)
					{
						securityType = "Noise";
					}
				}

				if (securityType == "" || securityType == null)
				{
					if (gc.streamingWorld)
					{
						// The seed combines the level seed, the endless level number and this
						// object's id. Each emitter's choice is therefore reproducible, yet
						// differs between emitters.
						UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
					}
					else
					{
						UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
					}
					// With no candidate it falls back to MetalDetector. The int overload of Range
					// returns an index in [0, Count).
					if (possibleSecurityTypes.Count == 0)
					{
						possibleSecurityTypes.Add("MetalDetector");
					}
					securityType = possibleSecurityTypes[UnityEngine.Random.Range(0, possibleSecurityTypes.Count)];
				}

				// The partner gets the same type, so TripLaser and DestroyMe3 behave alike on both
				// ends.
				otherLaserEmitter.securityType = securityType;

				if (gc.serverPlayer)
				{
					LaserOn();
				}
			}
		}
	}

	/// <summary>
	/// Client-side counterpart of the wait in SetupLaserEmitterLate. It uses loadCompleteEarly
	/// rather than startedSetupMore before placing the sprite.
	/// </summary>
	private IEnumerator SetupPosDelay()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		SetupPos();
	}

	/// <summary>
	/// East- and west-facing emitters move 0.12 units opposite to the way they face. North and
	/// south keep their position and only get their sprite.
	/// </summary>
	public void SetupPos()
	{
		if (direction == "E")
		{
            tr.position = new Vector3(tr.position.x - 0.12f, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterE");
		}
		else if (direction == "W")
		{
            tr.position = new Vector3(tr.position.x + 0.12f, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterW");
		}
		else if (direction == "N")
		{
            tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterN");
		}
		else if (direction == "S")
		{
            tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterS");
		}
	}

	/// <summary>
	/// Each step checks a point stepCount × 0.64 units along the facing direction; north adds 0.08.
	/// The first blocked point ends the scan. The partner goes on the last clear step plus an
	/// offset. Example facing east from x=10 with a blocker at step 4: partner x = 10 + 3×0.64 +
	/// 0.24 = 12.16, laserPosition x = 11.08, laser length 2.16.
	/// </summary>
	public void SetupLaserEmitter()
	{
		bool stop = false;
		while (!stop && stepCount < 100)
		{
			stepCount += 1;
			Vector2 checkPosition = Vector2.zero;
			if (direction == "E")
			{
				checkPosition = new Vector2(tr.position.x + (stepCount * 0.64f), tr.position.y);
			}
			else if (direction == "W")
			{
				checkPosition = new Vector2(tr.position.x - (stepCount * 0.64f), tr.position.y);
			}
			else if (direction == "N")
			{
				checkPosition = new Vector2(tr.position.x, tr.position.y + (stepCount * 0.64f) + 0.08f);
			}
			else if (direction == "S")
			{
				checkPosition = new Vector2(tr.position.x, tr.position.y - (stepCount * 0.64f));
			}

			//check if there is a wall there
			if (gc.tileInfo.IsOverlappingBlocker(checkPosition) != null && gc.serverPlayer)
			{
				stop = true;
				Vector2 newPosition = Vector2.zero;
				GameObject whatObject = gr.objectPrefabDic["LaserEmitter"];
				if (direction == "E")
				{
					newPosition = new Vector2(tr.position.x + ((stepCount - 1) * 0.64f) + 0.24f, tr.position.y);
				}
				else if (direction == "W")
				{
					newPosition = new Vector2(tr.position.x - ((stepCount - 1) * 0.64f) - 0.24f, tr.position.y);
				}
				else if (direction == "N")
				{
					newPosition = new Vector2(tr.position.x, tr.position.y + ((stepCount - 1) * 0.64f) + 0.08f);
				}
				else if (direction == "S")
				{
					newPosition = new Vector2(tr.position.x, tr.position.y - ((stepCount - 1) * 0.64f) - 0.08f);
				}

				// Spawned at z -0.7, then moved to the layered z computed on the next lines.
				Vector3 spawnPos = new Vector3(newPosition.x, newPosition.y, -0.7f);
				GameObject clone = null;
				if (gc.objectPools)
				{
					clone = gc.poolsScene.SpawnObjectReal("LaserEmitter", whatObject, spawnPos);
				}
				else
				{
					clone = (GameObject)Instantiate(whatObject, spawnPos, Quaternion.Euler(0f, 0f, 0f));
				}

				ObjectReal newObjectReal = clone.GetComponent<ObjectReal>();
				clone.name = "LaserEmitter (" + newObjectReal.UID + ")";
				newObjectReal.objectName = "LaserEmitter";
				newObjectReal.owner = owner;
				newObjectReal.startingChunk = startingChunk;
				newObjectReal.startingChunkReal = startingChunkReal;
				newObjectReal.startingPosition = newObjectReal.gameObject.transform.position;
				newObjectReal.gameObject.transform.parent = gc.objectRealsNest.transform;
				newObjectReal.extraVar = extraVar;

				//Order In Layer
				Vector3 orderInLayer = new Vector3(newObjectReal.gameObject.transform.position.x, newObjectReal.gameObject.transform.position.y, -2 + (newObjectReal.gameObject.transform.position.y * 100) / 100000);
				// The z set above is -2 + y/1000; for example y=5 gives -1.995. Objects higher on
				// screen therefore get a larger z.
				newObjectReal.gameObject.transform.position = orderInLayer;
				//shadow
				newObjectReal.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -0.000001f);

				// The partner copies this emitter's collider and shadow collider sizes and
				// offsets. Its starting collider values below are taken from this emitter too.
				BoxCollider2D mainCollider = this.GetComponent<BoxCollider2D>();
				BoxCollider2D mainShadowCollider = this.transform.GetChild(0).GetComponent<BoxCollider2D>();
				BoxCollider2D newBoxCollider = newObjectReal.GetComponent<BoxCollider2D>();
				BoxCollider2D newShadowBoxCollider = newObjectReal.gameObject.transform.GetChild(0).GetComponent<BoxCollider2D>();

				newBoxCollider.size = mainCollider.size;
				newBoxCollider.offset = mainCollider.offset;
				newShadowBoxCollider.size = mainShadowCollider.size;
				newShadowBoxCollider.offset = mainShadowCollider.offset;

				// For north and south, the beam centre lies halfway between the emitter and the
				// blocked point pulled back one step. Its y scale is the distance to the partner.
				// East and west measure to the partner's x instead.
				if (direction == "N")
				{
					laserPosition = new Vector3((tr.position.x + checkPosition.x) / 2f, (tr.position.y + checkPosition.y - 0.64f) / 2f, tr.position.z + 0.002f);
					laserScale = new Vector3(newObjectReal.tr.localScale.x, Vector2.Distance(tr.position, newPosition), newObjectReal.tr.localScale.z);
				}
				else if (direction == "S")
				{
					laserPosition = new Vector3((tr.position.x + checkPosition.x) / 2f, (tr.position.y + checkPosition.y + 0.64f) / 2f, tr.position.z - 0.001f);
					laserScale = new Vector3(newObjectReal.tr.localScale.x, Vector2.Distance(tr.position, newPosition), newObjectReal.tr.localScale.z);
				}
				else if (direction == "E")
				{
					laserPosition = new Vector3((tr.position.x + newPosition.x) / 2f, (tr.position.y + checkPosition.y) / 2f, tr.position.z - 0.002f);
					laserScale = new Vector3(Vector2.Distance(tr.position, newPosition), newObjectReal.tr.localScale.y, newObjectReal.tr.localScale.z);
				}
				else if (direction == "W")
				{
					laserPosition = new Vector3((tr.position.x + newPosition.x) / 2f, (tr.position.y + checkPosition.y) / 2f, tr.position.z - 0.002f);
					laserScale = new Vector3(Vector2.Distance(tr.position, newPosition), newObjectReal.tr.localScale.y, newObjectReal.tr.localScale.z);
				}

				otherLaserEmitter = clone.GetComponent<LaserEmitter>();
				otherLaserEmitter.originalLaserEmitter = this;
				otherLaserEmitter.isOtherEmitter = true;
				// The partner faces the opposite way, toward the original.
				if (direction == "N")
				{
					otherLaserEmitter.direction = "S";
				}
				else if (direction == "S")
				{
					otherLaserEmitter.direction = "N";
				}
				else if (direction == "E")
				{
					otherLaserEmitter.direction = "W";
				}
				else if (direction == "W")
				{
					otherLaserEmitter.direction = "E";
				}

				// Spawn the object on the clients
				if (gc.multiplayerMode && gc.serverPlayer)
				{
					if (gc.objectPools)
					{
						NetworkServer.Spawn(otherLaserEmitter.gameObject, otherLaserEmitter.gameObject.GetComponent<NetworkIdentity>().assetId);
					}
					else
					{
						NetworkServer.Spawn(otherLaserEmitter.gameObject);
					}
				}
				otherLaserEmitter.startingBoxColliderSize = mainCollider.size;
				otherLaserEmitter.startingBoxColliderOffset = mainCollider.offset;
				otherLaserEmitter.startingSpriteBoxColliderSize = this.objectHitbox.size;
				otherLaserEmitter.startingSpriteBoxColliderOffset = this.objectHitbox.offset;
			}
		}
	}

	public void ToggleLaser()
	{
		if (emittingLaser)
		{
			LaserOff();
		}
		else
		{
			LaserOn();
		}
	}

	/// <summary>
	/// Only an original that has a partner spawns a beam, using the saved position and scale. Both
	/// emitters are wired to the Laser. Type decides colour and the GraphUpdateScene tag: Explosive
	/// red with tag 3, Trap blue with 3, Noise yellow with 6, MetalDetector blue with 0. Only the
	/// first three also register a danger.
	/// </summary>
	public void LaserOn()
	{
		if (!isOtherEmitter && otherLaserEmitter != null)
		{
			emittingLaser = true;
			GameObject whatObject = gr.objectPrefabDic["Laser"];

			GameObject clone = null;
			if (gc.objectPools)
			{
				clone = gc.poolsScene.SpawnObjectReal("Laser", whatObject, laserPosition);
			}
			else
			{
				clone = (GameObject)Instantiate(whatObject, laserPosition, Quaternion.Euler(0f, 0f, 0f));
			}

			ObjectReal newObjectReal = clone.GetComponent<ObjectReal>();
			clone.name = "Laser (" + newObjectReal.UID + ")";
			newObjectReal.objectName = "Laser";
			newObjectReal.owner = owner;
			newObjectReal.startingChunk = startingChunk;
			newObjectReal.startingChunkReal = startingChunkReal;
			newObjectReal.startingPosition = newObjectReal.gameObject.transform.position;
			gc.spawnerMain.SetLighting(newObjectReal);
			newObjectReal.gameObject.transform.parent = gc.objectRealsNest.transform;
			newObjectReal.tr.localScale = laserScale;

			laser = newObjectReal.GetComponent<Laser>();
			laser.laserScale = laserScale;
			laser.laserEmitter = this;
			laser.laserEmitter2 = otherLaserEmitter;

			if (direction == "N" || direction == "S")
			{
				// Vertical beams turn the light sprite 90 degrees. Both orientations squash it to
				// 0.4 on y.
				laser.lightSprite.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
				laser.lightSprite.transform.localScale = new Vector3(1, 0.4f, 1);
			}
			else
			{
				laser.lightSprite.transform.localEulerAngles = Vector3.zero;
				laser.lightSprite.transform.localScale = new Vector3(1, 0.4f, 1);
			}
			if (securityType == "Explosive")
			{
				laser.laserColor = Color.red;
				laser.SetColor();
				laser.GetComponent<GraphUpdateScene>().setTag = 3; //Infected too
				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
			else if (securityType == "Trap")
			{
				laser.laserColor = Color.blue;
				laser.SetColor();
				laser.GetComponent<GraphUpdateScene>().setTag = 3; //infected
				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
			else if (securityType == "Noise")
			{
				laser.laserColor = Color.yellow;
				laser.SetColor();
				laser.GetComponent<GraphUpdateScene>().setTag = 6;
				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
			else if (securityType == "MetalDetector")
			{
				laser.laserColor = Color.blue;
				laser.SetColor();
				laser.GetComponent<GraphUpdateScene>().setTag = 0; //metal
			}

			// Spawn the object on the clients
			if (gc.multiplayerMode && gc.serverPlayer)
			{
				if (gc.objectPools)
				{
					NetworkServer.Spawn(laser.gameObject, laser.gameObject.GetComponent<NetworkIdentity>().assetId);
				}
				else
				{
					NetworkServer.Spawn(laser.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Only an original holding a laser can switch it off. Both emitters' flags are cleared before
	/// the Laser is destroyed.
	/// </summary>
	public void LaserOff()
	{
		if (!isOtherEmitter && laser != null)
		{
			emittingLaser = false;
			if (otherLaserEmitter != null && otherLaserEmitter.gameObject != null)
			{
				otherLaserEmitter.emittingLaser = false;
			}
			laser.DestroyMe();
		}
	}

	public void TripLaser(Agent myAgent, bool thrownItem)
	{
		TripLaser(myAgent, thrownItem, false);
	}

	/// <summary>
	/// Returns at once when the laser is off. On the server, a metal detector sounds its alarm when
	/// the agent carries weapons, is a non-local player, or threw an item. The agent must also come
	/// from another chunk or have a different owner id that is not 99. The alarm plays at most once
	/// per second, and only from the original. The beam itself stays on unless destroyingLaser is
	/// set.
	/// </summary>
	public void TripLaser(Agent myAgent, bool thrownItem, bool destroyingLaser)
	{
		if (emittingLaser)
		{
			if (gc.serverPlayer)
			{
				//MetalDetector
				if (securityType == "MetalDetector")
				{
					// destroyingLaser comes from DestroyMe: the alarm sounds and the beam is
					// removed whoever caused it.
					if (destroyingLaser)
					{
						gc.audioHandler.Play(laser, "TripLaser");
						gc.spawnerMain.SpawnNoise(laser.tr.position, 4, this, "Alarm", myAgent);
						if (myAgent != null)
						{
							gc.OwnCheck(myAgent, laser.gameObject, "Security");
						}
						this.emittingLaser = false;
						otherLaserEmitter.emittingLaser = false;
						laser.DestroyMe();
						graphUpdateScene.Apply();
					}

					if (myAgent != null)
					{
						if (myAgent.inventory.HasWeapons() || (!myAgent.localPlayer && myAgent.isPlayer != 0) || thrownItem)
						{ //If the player doesn't have any weapons, it doesn't setoff the laser alarm
							if ((myAgent.ownerID != this.owner && myAgent.ownerID != 99) || myAgent.startingChunk != this.startingChunk)
							{ //if owner is different, or starting chunk is different, don't do this bit
								if (startingChunkRealDescription != "Arena" || !myAgent.enforcer || myAgent.isPlayer != 0)
								{ //don't lock players in arena if it's enforcer
									if (justPlayedNoise == false && !isOtherEmitter)
									{
										StartCoroutine(JustPlayedNoise());
										gc.audioHandler.Play(laser, "TripLaser");
										gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
										gc.spawnerMain.SpawnStateIndicator(otherLaserEmitter, "HighVolume");
										gc.spawnerMain.SpawnNoise(laser.tr.position, 4, (PlayfieldObject)this, "Alarm", myAgent);
										if (myAgent != null)
										{
											gc.OwnCheck(myAgent, laser.gameObject, "Security");
										}

										// In level theme 5 an alarm spawns enforcers toward a
										// Podium, but only while no cop bot agent exists yet.
										if (gc.levelTheme == 5)
										{
											bool alreadyHasCopBot = false;
											for (int i = 0; i < gc.agentList.Count; i++)
											{
												if (gc.agentList[i].copBot)
												{
													alreadyHasCopBot = true;
												}
											}
											if (!alreadyHasCopBot)
											{
												ObjectReal findPodium = null;
												for (int i = 0; i < gc.objectRealList.Count; i++)
												{
													findPodium = gc.objectRealList[i];
													if (findPodium.objectName == "Podium")
													{
														break;
													}
												}

												gc.spawnerMain.SpawnEnforcer(myAgent, null, findPodium, "MayorTrigger", this.tr.position);
												this.Say("CopBotsReleased");
												if (!otherLaserEmitter.destroyed)
												{
													otherLaserEmitter.Say("CopBotsReleased");
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else //other
				{
					// Other types shut the beam on the first trip. The flags are cleared before
					// DestroyMe, so the nested DestroyMe → TripLaser calls stop at the
					// emittingLaser check.
					if (!isOtherEmitter)
					{
						gc.audioHandler.Play(laser, "TripLaser");
						emittingLaser = false;
						otherLaserEmitter.emittingLaser = false;
						laser.DestroyMe();
						graphUpdateScene.Apply();
					}
					if (securityType == "Explosive" && !isOtherEmitter)
					{ //Only the original from one side explodes
						// Both emitters remember the culprit so each one's DestroyMe3 can credit
						// the explosion to it.
						savedDamagerObject = myAgent;
						if (gc.serverPlayer)
						{
							otherLaserEmitter.savedDamagerObject = myAgent;
							otherLaserEmitter.DestroyMe();
						}
						this.DestroyMe();
					}
					else if (securityType == "Trap" && !isOtherEmitter)
					{
						TrapOperate(myAgent);
					}
					else if (securityType == "Noise" && !isOtherEmitter)
					{
						gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
						gc.spawnerMain.SpawnStateIndicator(otherLaserEmitter, "HighVolume");
						gc.spawnerMain.SpawnNoise(laser.tr.position, 4, this, "Alarm", myAgent);
						if (myAgent != null)
						{
							gc.OwnCheck(myAgent, laser.gameObject, "Security");
						}
					}
				}
			}
			else if (myAgent != null)
			{
				// Clients forward trips. A metal detector is forwarded only for armed agents;
				// other types clear the local flag at once.
				if (securityType == "MetalDetector")
				{
					if (myAgent.inventory.HasWeapons())
					{
						myAgent.objectMult.ObjectAction(objectNetID, "TripLaser");
					}
				}
				else
				{
					emittingLaser = false;
					myAgent.objectMult.ObjectAction(objectNetID, "TripLaser");
				}
			}
		}
	}

	private IEnumerator JustPlayedNoise()
	{
		justPlayedNoise = true;
		yield return new WaitForSeconds(1f);
		justPlayedNoise = false;
	}

	/// <summary>
	/// Damage at or above damageThreshold (5) destroys the emitter and blames the damager. A hit of
	/// 4 changes nothing here beyond the base handling.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= damageThreshold)
		{
			this.savedDamagerObject = damagerObject;
			this.DestroyMe();
		}
	}

	/// <summary>
	/// The destroying guard keeps this from running twice. A partner routes the trip through its
	/// original, which owns the laser, with destroyingLaser set.
	/// </summary>
	public override void DestroyMe()
	{
		if (!destroying)
		{
			if (originalLaserEmitter != null)
			{
				originalLaserEmitter.TripLaser(this.lastHitByAgent, false, true);
			}
			else
			{
				TripLaser(this.lastHitByAgent, false, true);
			}
			base.DestroyMe();
		}
	}

	/// <summary>
	/// spawnedExplosion limits each emitter to one explosion. Both emitters of an Explosive pair
	/// carry the type, so each spawns its own explosion on the server.
	/// </summary>
	public override void DestroyMe3()
	{
		if (securityType == "Explosive" && gc.serverPlayer && !spawnedExplosion)
		{
			spawnedExplosion = true;
			gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal", false, -1, false, this.FindMustSpawnExplosionOnClients(savedDamagerObject));
		}
	}
}
