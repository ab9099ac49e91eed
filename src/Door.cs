/*
 * Runs one door tile: it holds lock, open, detonator and door-type state, sets the door up after
 * the level loads, and handles agents opening, closing, knocking, unlocking, disarming and
 * breaking it. State that must persist or reach other machines lives in the shared `ora` record
 * through the properties at the top, while local setup uses the plain fields at the bottom. Spawn
 * starts with SpawnActions, which picks a variant from extraVar. Start then waits in WaitToStart
 * (and WaitForDetails on plain clients) before Start2 sets the type, damage rules, light obstacle,
 * helpers and wall tile, with several coroutines finishing once loading is done. On a machine that
 * is neither host nor controlling client, OpenDoor, CloseDoor, Lock, Unlock and the detonator
 * methods send a named action that ObjectAction dispatches on the receiving side. Prison freeing
 * counts into static fields shared by every door, and ObjectLateUpdate turns that count into skill
 * points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Light2D;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Door state is split in two: the `ora`-backed properties are what SaveWorldData,
/// CheckSaveWorldData and client setup read, while the plain fields below are rebuilt by SetVars,
/// Start2 and RevertAllVars.
/// </summary>
public class Door : ObjectReal
{
	/// <summary>
	/// Set true by Lock and PlaceDetonatorInitial and false by Unlock; saved into boolList2 by
	/// SaveWorldData.
	/// </summary>
	public bool locked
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
	/// Set alongside locked, but Unlock leaves it alone, so after an unlock it still records that
	/// the door was locked. CheckSaveWorldData, OpenDoor and CloseDoor test the pair (!locked
	/// &amp;&amp; wasLocked).
	/// </summary>
	public bool wasLocked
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
	/// Saved into boolList; Start2 and SetLightObstacleStuff use it to start a door already open,
	/// with its collider off and its light obstacle hidden.
	/// </summary>
	public bool open
	{
		get
		{
			return this.ora.bool3;
		}
		set
		{
			this.ora.bool3 = value;
		}
	}

	/// <summary>
	/// 1 once PlaceDetonatorInitial has armed the door during generation, 0 otherwise. While it is
	/// 1 the door is named "DoorArmed", Interact shows buttons instead of opening, and a failed
	/// disarm gives only a 1-second countdown instead of 10.
	/// </summary>
	public int placedDetonatorInitial
	{
		get
		{
			return this.ora.objectInt1;
		}
		set
		{
			this.ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// The getter reads objectString1 but the setter writes through NetworkobjectString1, unlike
	/// the bool properties. Values used in this class are "", "Normal", "Hard", "DoorNoEntry",
	/// "DoorAutomatic" and "DoorPanicRoom". Plain clients stay in WaitForDetails until it is
	/// non-empty.
	/// </summary>
	public string doorType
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

	/// <summary>
	/// Raised by SpawnActions for extraVar 1, 7, 9 and 10; when true, Start2 adds the door to
	/// gc.loadLevel.doorsMakeHard on the host or controlling client.
	/// </summary>
	public bool doMakeHard
	{
		get
		{
			return this.ora.bool4;
		}
		set
		{
			this.ora.bool4 = value;
		}
	}

	/// <summary>
	/// True while a detonator is attached. OpenDoor and DamagedObject explode it instead of opening
	/// or taking damage, and ObjectCollide keeps most NPCs from opening the door.
	/// </summary>
	public bool hasDetonator
	{
		get
		{
			return this.ora.bool5;
		}
		set
		{
			this.ora.bool5 = value;
		}
	}

	/// <summary>
	/// Snapshot of doorHelper's world position taken at the end of Start2. Plain clients outside
	/// the streaming world copy it back onto the helper in Start2, so their helper matches the
	/// host's. The three properties below work the same way for doorHelper2 and for both helpers'
	/// scales; only x and y of a scale are applied back, and z is forced to 1.
	/// </summary>
	public Vector3 doorHelperPosition
	{
		get
		{
			return this.ora.vector2_1;
		}
		set
		{
			this.ora.Networkvector2_1 = value;
		}
	}

	public Vector3 doorHelper2Position
	{
		get
		{
			return this.ora.vector2_2;
		}
		set
		{
			this.ora.Networkvector2_2 = value;
		}
	}

	public Vector3 doorHelperScale
	{
		get
		{
			return this.ora.vector2_3;
		}
		set
		{
			this.ora.Networkvector2_3 = value;
		}
	}

	public Vector3 doorHelper2Scale
	{
		get
		{
			return this.ora.vector2_4;
		}
		set
		{
			this.ora.Networkvector2_4 = value;
		}
	}

	/// <summary>
	/// Resets component references and behaviour flags; called from both Awake and RecycleAwake, so
	/// a pooled door gets them back on reuse.
	/// </summary>
	public void SetVars()
	{
		this.noShadow = true;
		this.noInterest = true;
		this.hasLightObstacle = true;
		// Scratch buffer for Physics2D.OverlapCircleNonAlloc in ObjectCollide; hits beyond 100 are
		// not returned.
		this.hitsAlloc = new Collider2D[100];
		this.collidersDontDisappear = true;
		// These child lookups go by name, which is why RevertAllVars renames the helpers back to
		// "DoorHelper" and "DoorHelper2".
		this.attachmentImage = this.tr.Find("AttachmentImage").GetComponent<tk2dSprite>();
		this.cornerCombatHelper = this.tr.Find("CornerCombatHelper").GetComponent<CornerCombatHelper>();
		this.doorHelper = base.transform.Find("DoorHelper").GetComponent<DoorHelper>();
		this.doorHelper2 = base.transform.Find("DoorHelper2").GetComponent<DoorHelper2>();
		this.importantToClient = true;
		this.alwaysVisibleRogueVision = true;
		this.needsObjectCollideStay = true;
		this.hasUpdate = true;
		this.hasLateUpdate = true;
		this.damageAccumulates = true;
		this.isDoor = true;
		// Start2 can stretch doorHelper to a scale of 2 on one axis, so outside the streaming
		// world both helpers are put back to unit scale here.
		if (!gc.streamingWorld && this.doorHelper.transform.localScale != Vector3.one)
		{
			this.doorHelper.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (!gc.streamingWorld && this.doorHelper2.transform.localScale != Vector3.one)
		{
			this.doorHelper2.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Returns the door to its spawn defaults for reuse from the pool. Each `ora`-backed value is
	/// written only when it differs from its default.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (this.locked)
		{
			this.locked = false;
		}
		if (this.wasLocked)
		{
			this.wasLocked = false;
		}
		if (this.open)
		{
			this.open = false;
		}
		this.outsideDoor = false;
		if (this.placedDetonatorInitial != 0)
		{
			this.placedDetonatorInitial = 0;
		}
		this.distributedKey = null;
		this.prisonDoor = 0;
		this.prisonWallDown = false;
		// -1 matches the field initializer; a negative cooldown lets Interact and ObjectCollide
		// act at once.
		this.doorCooldown = -1f;
		this.doorPaused = false;
		this.noEntryCleared = false;
		this.openAfterLoad = false;
		this.canComeIn = false;
		// The obstacle is switched back on before its reference is dropped, so a reused door does
		// not start with a hidden obstacle.
		if (this.lightObstacle != null)
		{
			this.lightObstacle.gameObject.SetActive(true);
		}
		this.lightObstacle = null;
		if (this.doorType != "")
		{
			this.doorType = "";
		}
		// These statics are shared by every door, so reverting any one door clears the pending
		// prison-freeing tally for all of them.
		Door.freerAgent = null;
		Door.playerFreed = false;
		this.openingOwnCheck = false;
		this.doorDetonatorAgent = null;
		if (this.hasDetonator)
		{
			this.hasDetonator = false;
		}
		this.hasLightObstacle = false;
		Door.freedPrisoners = 0;
		this.boughtKeyInChunk = false;
		this.doorMustBeHard = false;
		this.usedTutorialKey = false;
		if (this.doMakeHard)
		{
			this.doMakeHard = false;
		}
		this.destroyingDoor = false;
		if (this.doorHelperPosition != Vector3.zero)
		{
			this.doorHelperPosition = Vector3.zero;
		}
		if (this.doorHelper2Position != Vector3.zero)
		{
			this.doorHelper2Position = Vector3.zero;
		}
		if (this.doorHelperScale != Vector3.zero)
		{
			this.doorHelperScale = Vector3.zero;
		}
		if (this.doorHelper2Scale != Vector3.zero)
		{
			this.doorHelper2Scale = Vector3.zero;
		}
		// Each helper is reset inside its own try block: a failure is logged and the remaining
		// resets still run.
		try
		{
			if (!gc.streamingWorld)
			{
				if (this.doorHelper.tr.localScale != Vector3.one)
				{
					this.doorHelper.tr.localScale = Vector3.one;
				}
				if (this.doorHelper.tr.localPosition != Vector3.zero)
				{
					this.doorHelper.tr.localPosition = Vector3.zero;
				}
			}
			this.doorHelper.gameObject.SetActive(true);
			this.doorHelper.RevertAllVars();
		}
		catch
		{
			Debug.LogError("Error in RevertAllVars DoorHelper: " + this + " - " + this.doorHelper);
		}
		try
		{
			if (!gc.streamingWorld)
			{
				if (this.doorHelper2.tr.localScale != Vector3.one)
				{
					this.doorHelper2.tr.localScale = Vector3.one;
				}
				if (this.doorHelper2.tr.localPosition != Vector3.zero)
				{
					this.doorHelper2.tr.localPosition = Vector3.zero;
				}
			}
			this.doorHelper2.gameObject.SetActive(true);
			this.doorHelper2.RevertAllVars();
		}
		catch
		{
			Debug.LogError("Error in RevertAllVars DoorHelper2: " + this + " - " + this.doorHelper2);
		}
		try
		{
			this.cornerCombatHelper.RevertAllVars();
		}
		catch
		{
			Debug.LogError("Error in RevertAllVars cornerCombatHelper: " + this + " - " + this.cornerCombatHelper);
		}
		if (this.attachmentImage != null)
		{
			this.attachmentImage.gameObject.SetActive(false);
		}
		if (this.doorHelper != null)
		{
			// Restores the names SetVars and Start2 look up with Find.
			this.doorHelper.name = "DoorHelper";
		}
		if (this.doorHelper2 != null)
		{
			this.doorHelper2.name = "DoorHelper2";
		}
		if (base.objectHitbox != null)
		{
			base.objectHitbox.GetComponent<MeshRenderer>().enabled = true;
		}
		this.interactingImmediate = false;
		// Tag 2 is the same value OpenDoor applies and Unlock applies to closed prison doors.
		this.graphUpdateScene.setTag = 2U;
		// Also ends pending door coroutines and the InvokeRepeating("TimeCountdown") started by
		// PlaceDetonatorCountdown.
		base.StopAllCoroutines();
		base.CancelInvoke();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	/// <summary>
	/// Records this door in streaming save data whenever it differs from how generation left it:
	/// opened, unlocked after being locked, or with a generated detonator removed. Otherwise the
	/// base decides.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (this.streamingModified || this.open || (!this.locked && this.wasLocked) || (this.placedDetonatorInitial != 0 && !this.hasDetonator))
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
			return;
		}
		base.CheckSaveWorldData();
	}

	/// <summary>
	/// Writes three flags at elementPosition. LoadWorldData reads the same three lists, so the
	/// lists and their meanings must stay paired. wasLocked and placedDetonatorInitial are not
	/// written here.
	/// </summary>
	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = this.open;
		worldData.boolList2[elementPosition] = this.locked;
		worldData.boolList3[elementPosition] = this.hasDetonator;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.open = worldData.boolList[elementPosition];
		this.locked = worldData.boolList2[elementPosition];
		this.hasDetonator = worldData.boolList3[elementPosition];
		Debug.Log("LOAD: " + this + " - " + this.open.ToString());
	}

	/// <summary>
	/// A pooled door re-runs SetVars and re-awakens its helpers. Their DoStart calls are deferred a
	/// frame by SetupDoorHelperStarts.
	/// </summary>
	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
		this.doorHelper.RecycleAwake();
		this.doorHelper2.RecycleAwake();
		this.cornerCombatHelper.RecycleAwake();
		base.StartCoroutine(this.SetupDoorHelperStarts());
	}

	/// <summary>
	/// Waits one frame after RecycleAwake before starting the helpers and the corner combat helper.
	/// </summary>
	private IEnumerator SetupDoorHelperStarts()
	{
		yield return null;
		this.doorHelper.DoStart();
		this.doorHelper2.DoStart();
		this.cornerCombatHelper.DoStart();
		yield break;
	}

	/// <summary>
	/// N/S doors use a custom shadow; the real setup waits in WaitToStart until the world is
	/// loaded.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if (this.direction == "N" || this.direction == "S")
		{
			this.customShadow = true;
		}
		else
		{
			this.customShadow = false;
		}
		base.StartCoroutine(this.WaitToStart());
	}

	/// <summary>
	/// Generation-time setup. It parents and names both helpers, sizes the collider for the facing
	/// direction, then applies the extraVar variant: 1 locks and queues for hardening, 7 also
	/// forces it hard, 8 locks without hardening, 2 makes it no-entry, 3/4/5 roll lock or
	/// detonator, 9 is automatic and 10 is panic room. Finally it marks the tile's wall material.
	/// </summary>
	public void SpawnActions(Vector3 spawnPosition2, Vector3 spawnPosition3, int ownedByID, int myStartingChunk, string tempDir, int myExtraVar, BoxCollider2D boxCollider2D, tk2dTileMap tilemapWalls)
	{
		if (!gc.streamingWorld)
		{
			this.doorHelper.transform.position = spawnPosition2;
		}
		this.doorHelper.objectName = "DoorHelper";
		this.doorHelper.owner = ownedByID;
		this.doorHelper.startingChunk = myStartingChunk;
		this.doorHelper.startingPosition = base.transform.position;
		this.doorHelper.transform.SetParent(base.transform);
		if (!gc.streamingWorld)
		{
			this.doorHelper2.transform.position = spawnPosition3;
		}
		this.doorHelper2.objectName = "DoorHelper2";
		this.doorHelper2.owner = ownedByID;
		this.doorHelper2.startingChunk = myStartingChunk;
		this.doorHelper2.startingPosition = base.transform.position;
		this.doorHelper2.transform.SetParent(base.transform);
		this.doorHelper.GetComponent<DoorHelper>().door = this;
		this.doorHelper2.GetComponent<DoorHelper2>().door = this;
		this.direction = tempDir;
		// N/S doors get a wide, short collider nudged up 0.12, with the sprite raised to match.
		// W/E doors get a thin, tall collider, the whole object is raised 0.28, and the sprite
		// switches to the NS variant.
		if (tempDir == "N" || tempDir == "S")
		{
			if (!gc.streamingWorld)
			{
				boxCollider2D.size = new Vector2(0.64f, 0.4f);
				boxCollider2D.offset = new Vector2(0f, 0.12f);
				this.spr.transform.position = new Vector3(this.spr.transform.position.x, this.spr.transform.position.y + 0.12f, this.spr.transform.position.z);
			}
		}
		else if (tempDir == "W" || tempDir == "E")
		{
			if (!gc.streamingWorld)
			{
				boxCollider2D.size = new Vector2(0.24f, 0.84f);
				boxCollider2D.offset = new Vector2(0f, -0.1f);
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.28f, base.transform.position.z);
			}
			this.ChangeSprite("DoorNS");
		}
		// Cases 9 and 10 below do not test serverPlayer or clientControlling; Lock then relays the
		// request itself on other machines.
		if (myExtraVar == 1)
		{
			if (gc.serverPlayer || gc.clientControlling)
			{
				this.Lock();
				this.doMakeHard = true;
			}
		}
		else if (myExtraVar == 7)
		{
			if (gc.serverPlayer || gc.clientControlling)
			{
				this.Lock();
				this.doMakeHard = true;
				this.doorMustBeHard = true;
			}
		}
		else if (myExtraVar == 8 && (gc.serverPlayer || gc.clientControlling))
		{
			this.Lock();
			this.doMakeHard = false;
		}
		// A separate if rather than part of the chain above; only extraVar 2 reaches it.
		if (myExtraVar == 2 && (gc.serverPlayer || gc.clientControlling))
		{
			string str = "";
			if (this.direction == "E" || this.direction == "W")
			{
				str = "NS";
			}
			this.ChangeSprite("DoorNoEntry" + str);
			this.doorType = "DoorNoEntry";
		}
		if (myExtraVar == 3)
		{
			this.LockOrDetonatorOrNo();
		}
		if (myExtraVar == 4)
		{
			this.DetonatorOrNo();
		}
		if (myExtraVar == 5)
		{
			this.LockOrDetonator();
		}
		if (myExtraVar == 9)
		{
			this.Lock();
			this.doMakeHard = true;
			this.doorType = "DoorAutomatic";
			this.openAfterLoad = true;
		}
		else if (myExtraVar == 10)
		{
			this.Lock();
			this.doMakeHard = true;
			this.doorType = "DoorPanicRoom";
			this.openAfterLoad = true;
		}
		// In the streaming world a door already open marks its tile DoorOpen; otherwise the tile
		// is marked as a closed door.
		gc.tileInfo.GetTileData(this.tr.position).wallMaterialOffset = 0;
		gc.tileInfo.GetTileData(this.tr.position).wallMaterialOffsetTop = 0;
		if (gc.streamingWorld && this.open)
		{
			gc.tileInfo.GetTileData(this.tr.position).wallMaterial = wallMaterialType.DoorOpen;
			return;
		}
		gc.tileInfo.GetTileData(this.tr.position).wallMaterial = wallMaterialType.Door;
	}

	/// <summary>
	/// Streaming doors wait for their chunk to load. Other doors wait for loadCompleteEarly, and
	/// non-hosts also wait for loadComplete. Plain clients then wait for doorType in
	/// WaitForDetails; the host and controlling client go straight to Start2.
	/// </summary>
	private IEnumerator WaitToStart()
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
			if (!gc.serverPlayer)
			{
				while (!gc.loadComplete)
				{
					yield return null;
				}
			}
		}
		if (!gc.serverPlayer && !gc.clientControlling)
		{
			base.StartCoroutine(this.WaitForDetails());
		}
		else
		{
			this.Start2();
		}
		yield break;
	}

	/// <summary>
	/// Polls once per frame; if doorType stays empty or null, Start2 is not reached on this
	/// machine.
	/// </summary>
	private IEnumerator WaitForDetails()
	{
		while (this.doorType == "" || this.doorType == null)
		{
			yield return null;
		}
		this.Start2();
		yield break;
	}

	/// <summary>
	/// Main setup once loading allows. Plain clients rebuild helper transforms, name and sprite
	/// from the shared state. Every machine then settles doorType and damage rules, converts some
	/// outside doors to no-entry, marks panic-room tiles, places the light obstacle, and starts the
	/// coroutines that finish the wall, lighting and pathfinding work. Finally the helper
	/// transforms are copied back into the shared state.
	/// </summary>
	public void Start2()
	{
		if (gc.streamingWorld)
		{
			gc.loadLevel.ClearDoorWindowWalls("Door", this.tr.position.x, this.tr.position.y);
			if (gc.serverPlayer && !gc.tileInfo.doorPositions.Contains(new Vector2(this.tr.position.x, this.tr.position.y)))
			{
				gc.tileInfo.doorPositions.Add(new Vector2(this.tr.position.x, this.tr.position.y));
			}
		}
		// Places the attachment image just in front of the door sprite (0.0001 closer in z), so a
		// detonator drawn there sits on top.
		this.attachmentImage.transform.position = new Vector3(this.tr.position.x, this.tr.position.y, this.objectSprite.tr.position.z - 0.0001f);
		if (!gc.serverPlayer && !gc.clientControlling)
		{
			if (this.tr.Find("DoorHelper") != null)
			{
				this.doorHelper.GetComponent<DoorHelper>().door = this;
				if (!gc.streamingWorld)
				{
					this.doorHelper.tr.position = this.doorHelperPosition;
					this.doorHelper.tr.localScale = new Vector3(this.doorHelperScale.x, this.doorHelperScale.y, 1f);
				}
				this.doorHelper.startingChunk = this.startingChunk;
				this.doorHelper.startingChunkReal = this.startingChunkReal;
				this.doorHelper.hasStartingChunkReal = true;
			}
			if (this.tr.Find("DoorHelper2") != null)
			{
				this.doorHelper2.GetComponent<DoorHelper2>().door = this;
				if (!gc.streamingWorld)
				{
					this.doorHelper2.tr.position = this.doorHelper2Position;
					this.doorHelper2.tr.localScale = new Vector3(this.doorHelper2Scale.x, this.doorHelper2Scale.y, 1f);
				}
				this.doorHelper2.startingChunk = this.startingChunk;
				this.doorHelper2.startingChunkReal = this.startingChunkReal;
				this.doorHelper2.hasStartingChunkReal = true;
			}
			if (this.hasDetonator && !this.destroyed)
			{
				this.AddDetonatorAttachmentImage();
			}
			if (this.placedDetonatorInitial == 1)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorArmed", "Object"));
			}
			else if (this.doorType != "Hard" && this.locked)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorLocked", "Object"));
			}
			else if (this.doorType == "Hard" && this.locked)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHardLocked", "Object"));
			}
			else if (this.doorType == "Hard" && !this.locked)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHard", "Object"));
			}
			else if (this.doorType == "DoorNoEntry")
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorNoEntry", "Object"));
			}
			else if (this.doorType == "DoorAutomatic")
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHardLocked", "Object"));
			}
			else if (this.doorType == "DoorPanicRoom")
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHardLocked", "Object"));
			}
			else
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"));
			}
			// Sprite choice for plain clients. For example, with damageAccumulates true, unlocked,
			// doorType "DoorNoEntry" and direction "W", the first three tests fail, the fourth
			// gives "DoorNoEntry", and the NS suffix makes "DoorNoEntryNS".
			string doorSprite = "";
			if (!this.damageAccumulates && this.locked)
			{
				doorSprite = "DoorHardLocked";
			}
			else if (!this.damageAccumulates && !this.locked)
			{
				doorSprite = "DoorHard";
			}
			else if (this.damageAccumulates && this.locked)
			{
				doorSprite = "DoorLocked";
			}
			else if (this.doorType == "DoorNoEntry")
			{
				doorSprite = "DoorNoEntry";
			}
			else if (this.doorType == "DoorAutomatic")
			{
				doorSprite = "DoorHardLocked";
			}
			else if (this.doorType == "DoorPanicRoom")
			{
				doorSprite = "DoorHardLocked";
			}
			else if (this.damageAccumulates && !this.locked)
			{
				doorSprite = "Door";
			}
			if (this.direction == "E" || this.direction == "W")
			{
				doorSprite += "NS";
			}
			if (!this.destroyed)
			{
				this.SetObjectSprite(doorSprite);
			}
		}
		// On plain clients, or in the streaming world, a door that loaded open drops its collider
		// and hitbox renderer and lets bullets and melee pass.
		if ((!gc.serverPlayer && !gc.clientControlling) || gc.streamingWorld)
		{
			if (this.open)
			{
				base.GetComponent<BoxCollider2D>().enabled = false;
				this.objectHitbox.GetComponent<MeshRenderer>().enabled = false;
				if (this.lightObstacle == null)
				{
					this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
				}
				this.bulletsCanPass = true;
				this.meleeCanPass = true;
			}
		}
		this.distributedKey = null;
		this.doorDetonatorAgent = null;
		this.graphUpdateScene.modifyTag = true;
		if (this.doorType == "" || this.doorType == null)
		{
			this.doorType = "Normal";
		}
		// Normal and no-entry doors break at a threshold of 30; the other types use 50.
		// DamagedObject compares each hit's amount with the threshold, so a 35 hit destroys a
		// Normal door but not a Hard one.
		if (this.doorType == "Normal" || this.doorType == "DoorNoEntry")
		{
			this.damageAccumulates = true;
			this.damageThreshold = 30;
		}
		else
		{
			this.damageAccumulates = false;
			this.damageThreshold = 50;
		}
		this.DetermineIfOutsideDoor();
		// An unlocked, detonator-free Normal door facing outside in a Hideout, Factory, Greenhouse
		// or MilitaryOutpost chunk becomes a no-entry door.
		if (this.doorType == "Normal" && this.outsideDoor && ((this.startingChunkRealDescription == "Hideout" || this.startingChunkRealDescription == "Factory") || this.startingChunkRealDescription == "Greenhouse" || this.startingChunkRealDescription == "MilitaryOutpost") && !this.locked && !this.hasDetonator)
		{
			string spriteSuffix = "";
			if (this.direction == "E" || this.direction == "W")
			{
				spriteSuffix = "NS";
			}
			if (!this.destroyed)
			{
				this.SetObjectSprite("DoorNoEntry" + spriteSuffix);
			}
			this.doorType = "DoorNoEntry";
		}
		if (gc.serverPlayer || gc.clientControlling)
		{
			if (this.placedDetonatorInitial == 1)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorArmed", "Object"));
			}
			else if (this.doorType != "Hard" && this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom" && this.locked)
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorLocked", "Object"));
			}
			else if (this.doorType == "DoorNoEntry")
			{
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorNoEntry", "Object"));
				if (this.outsideDoor)
				{
					// No-entry doors facing outside get pathfinding tag 8; OpenDoor and CloseDoor
					// reapply the same tag for such doors.
					this.graphUpdateScene.setTag = 8U;
				}
			}
		}
		// Panic-room doors mark every tile in the same prison region and chunk as panicRoom.
		// Interact reads that flag from the agent's tile to decide who may open the door.
		// Streaming chunks are 16×16 arrays; otherwise the whole 160×160 tile array is scanned.
		if (this.doorType == "DoorPanicRoom")
		{
			if (gc.streamingWorld)
			{
				for (int i = 0; i < gc.streamingWorldController.tileArrays.Count; i++)
				{
					StreamingTileArray streamingTileArray = gc.streamingWorldController.tileArrays[i];
					if (streamingTileArray.chunkID == this.startingChunk)
					{
						for (int j = 0; j < 16; j++)
						{
							for (int k = 0; k < 16; k++)
							{
								TileData tile = streamingTileArray.tileArray[j, k];
								if (tile.prison == this.curTileData.prison && tile.chunkID == this.startingChunk)
								{
									tile.panicRoom = true;
								}
							}
						}
					}
				}
			}
			else
			{
				for (int l = 0; l < 160; l++)
				{
					for (int m = 0; m < 160; m++)
					{
						TileData tile = gc.tileInfo.tileArray[l, m];
						if (tile.prison == this.curTileData.prison && tile.chunkID == this.startingChunk)
						{
							tile.panicRoom = true;
						}
					}
				}
			}
		}
		this.noStrikesIfDestroyed = true;
		// The obstacle's first local position is remembered and restored on later Start2 runs. The
		// moves below shift it relative to its current position, so without the restore a recycled
		// door would drift further each time.
		this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
		if (this.lightObstacleOriginalPosition == Vector3.zero)
		{
			this.lightObstacleOriginalPosition = this.lightObstacle.transform.localPosition;
		}
		else
		{
			this.lightObstacle.transform.localPosition = this.lightObstacleOriginalPosition;
		}
		this.lightObstacle.SetActive(true);
		if (this.direction == "E" || this.direction == "W")
		{
			if (!gc.streamingWorld)
			{
				this.objectSprite.objectHitbox.size = new Vector2(0.56f, 1.04f);
			}
			// W/E doors: the obstacle is lowered 0.3, moved to 0.24 right of the door, and
			// squeezed into a tall strip.
			this.lightObstacle.transform.position = new Vector3(this.lightObstacle.transform.position.x, this.lightObstacle.transform.position.y - 0.3f, this.lightObstacle.transform.position.z);
			this.lightObstacle.transform.position = new Vector3(base.transform.position.x + 0.24f, this.lightObstacle.transform.position.y, this.lightObstacle.transform.position.z);
			this.lightObstacle.transform.localScale = new Vector3(0.4f, 1.14f, 1f);
			base.StartCoroutine(this.SetLightObstacleStuff());
		}
		else
		{
			if (!gc.streamingWorld)
			{
				this.objectSprite.objectHitbox.size = new Vector2(0.64f, 0.56f);
			}
			// N/S doors: the later scale and localPosition assignments are the ones that remain,
			// giving a (1.1, 0.2) strip at local y 0.54.
			this.lightObstacle.transform.position = new Vector3(this.lightObstacle.transform.position.x, this.lightObstacle.transform.position.y - 0.36f + 0.25f, this.lightObstacle.transform.position.z);
			this.lightObstacle.transform.localScale = new Vector3(1.5f, 1.2f, 1f);
			this.lightObstacle.transform.localScale = new Vector3(1.1f, 0.2f, 1f);
			this.lightObstacle.transform.localPosition = new Vector3(0f, 0.54f, 0f);
			base.StartCoroutine(this.SetLightObstacleStuff());
		}
		base.StartCoroutine(this.SetDoorAsWall());
		// Interior unlocked doors on a non-streaming host or controlling client stretch doorHelper
		// across both sides: it moves to doorHelper2's offset on the crossing axis and doubles on
		// that axis. For example, an N/S door gets scale (1, 2, 1).
		if (!this.outsideDoor && !this.locked && (gc.serverPlayer || gc.clientControlling) && !gc.streamingWorld)
		{
			if (this.direction == "N" || this.direction == "S")
			{
				this.doorHelper.tr.localPosition = new Vector3(0f, this.doorHelper2.tr.localPosition.y, 0f);
				this.doorHelper.tr.localScale = new Vector3(1f, 2f, 1f);
			}
			else
			{
				this.doorHelper.tr.localPosition = new Vector3(this.doorHelper2.tr.localPosition.x, 0f, 0f);
				this.doorHelper.tr.localScale = new Vector3(2f, 1f, 1f);
			}
		}
		if ((gc.serverPlayer || gc.clientControlling) && this.doorType != "Hard")
		{
			base.StartCoroutine(this.HardIfBars());
		}
		if ((gc.serverPlayer || gc.clientControlling) && this.doMakeHard && !gc.loadLevel.doorsMakeHard.Contains(this))
		{
			gc.loadLevel.doorsMakeHard.Add(this);
		}
		// Snapshots both helper transforms into the shared fields that plain clients apply in
		// Start2.
		this.doorHelperPosition = this.doorHelper.tr.position;
		this.doorHelperScale = this.doorHelper.tr.localScale;
		this.doorHelper2Position = this.doorHelper2.tr.position;
		this.doorHelper2Scale = this.doorHelper2.tr.localScale;
		// Plain open-able doors allow immediate interactions; Unlock later enables them for doors
		// that start locked.
		if (!this.locked && this.doorType != "DoorNoEntry" && !this.hasDetonator)
		{
			this.immediateInteractions = true;
		}
		base.StartCoroutine(this.GraphUpdateLate());
	}

	/// <summary>
	/// Once the world is fully loaded, applies the pathfinding tag, opens doors flagged
	/// openAfterLoad, and marks prison doors that have a non-prison tile one step (0.64) away in
	/// any of the four directions as onPrisonEdge.
	/// </summary>
	private IEnumerator GraphUpdateLate()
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
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		this.graphUpdateScene.Apply();
		if (this.openAfterLoad)
		{
			this.OpenDoor(null);
		}
		if (this.prisonObject != 0)
		{
			if (gc.tileInfo.GetTileData(new Vector3(this.tr.position.x + 0.64f, this.tr.position.y, this.tr.position.z)).prison == 0)
			{
				this.onPrisonEdge = true;
			}
			else if (gc.tileInfo.GetTileData(new Vector3(this.tr.position.x - 0.64f, this.tr.position.y, this.tr.position.z)).prison == 0)
			{
				this.onPrisonEdge = true;
			}
			else if (gc.tileInfo.GetTileData(new Vector3(this.tr.position.x, this.tr.position.y + 0.64f, this.tr.position.z)).prison == 0)
			{
				this.onPrisonEdge = true;
			}
			else if (gc.tileInfo.GetTileData(new Vector3(this.tr.position.x, this.tr.position.y - 0.64f, this.tr.position.z)).prison == 0)
			{
				this.onPrisonEdge = true;
			}
		}
		yield break;
	}

	/// <summary>
	/// Sets doorMustBeHard when a "Bars" object overlaps any of the four tiles next to the door;
	/// MakeDoorHard then treats the door as forced hard.
	/// </summary>
	public IEnumerator HardIfBars()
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
		if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Bars"))
		{
			this.doorMustBeHard = true;
		}
		yield break;
	}

	/// <summary>
	/// Once loaded, colours the obstacle sprite. If none of the four points 0.48 from the door
	/// overlaps a wall, it removes the obstacle for good and allows a normal shadow. It then hides
	/// the obstacle for one frame and shows it again only while the door is closed.
	/// </summary>
	public IEnumerator SetLightObstacleStuff()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else if (!gc.serverPlayer && !gc.clientControlling)
		{
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}
		if (this.lightObstacle != null)
		{
			this.lightObstacle.SetActive(true);
			yield return null;
			this.lightObstacle.transform.GetChild(0).GetComponent<LightObstacleSprite>().Color = new Color32(0, 0, 0, 0);
			this.lightObstacle.transform.GetChild(0).GetComponent<LightObstacleSprite>().AdditiveColor = new Color32(128, 128, 128, 79);
			Vector3 a = new Vector3(this.tr.position.x, this.tr.position.y + 0.48f, this.tr.position.z);
			Vector3 a2 = new Vector3(this.tr.position.x, this.tr.position.y - 0.48f, this.tr.position.z);
			Vector3 a3 = new Vector3(this.tr.position.x + 0.48f, this.tr.position.y, this.tr.position.z);
			Vector3 a4 = new Vector3(this.tr.position.x - 0.48f, this.tr.position.y, this.tr.position.z);
			// A free-standing door with no wall on any side blocks no light.
			if (!gc.tileInfo.IsOverlapping(a, "Wall") && !gc.tileInfo.IsOverlapping(a2, "Wall") && !gc.tileInfo.IsOverlapping(a3, "Wall") && !gc.tileInfo.IsOverlapping(a4, "Wall"))
			{
				this.lightObstacle.SetActive(false);
				this.hasLightObstacle = false;
				this.noShadow = false;
			}
			if ((this.open || this.destroyed || this.destroying) && this.hasLightObstacle && this.lightObstacle.activeSelf)
			{
				this.lightObstacle.SetActive(false);
			}
		}
		if (this.open)
		{
			gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, true);
			if (this.objectShadow != null)
			{
				this.objectShadow.gameObject.SetActive(false);
			}
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.gameObject.SetActive(false);
			}
		}
		this.lightObstacle.SetActive(false);
		yield return null;
		if (!this.open && this.hasLightObstacle)
		{
			this.lightObstacle.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// After loading, marks the door's tile as a door side and clears lone door shadows. On the
	/// streaming host it lets tileInfo choose the light obstacle; elsewhere it toggles the door
	/// tile to match open. A destroyed door instead removes the wall tile. settingDoorFirstTime
	/// brackets these calls.
	/// </summary>
	public IEnumerator SetDoorAsWall()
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
		TileData tileData = gc.tileInfo.GetTileData(this.tr.position);
		tileData.wallSide = wallSideType.Door;
		gc.tileInfo.DestroyDoorAloneShadows(tileData.posX, tileData.posY);
		gc.tileInfo.settingDoorFirstTime = true;
		if (!this.destroyed)
		{
			if (gc.streamingWorld && gc.serverPlayer)
			{
				gc.tileInfo.DetermineDoorLightObstacle(this);
			}
			else
			{
				gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, this.open);
			}
		}
		else
		{
			gc.tileInfo.DestroyWallTileAtPosition(this.tr.position.x, this.tr.position.y, false, null);
		}
		gc.tileInfo.settingDoorFirstTime = false;
		yield break;
	}

	/// <summary>
	/// Rolls whether a queued door becomes hard, seeding Unity's random generator from the level
	/// seed, the endless level number and the door's ID, so the same door in the same level gives
	/// the same result. A non-prison door in a quested chunk is forced to "No", but doorMustBeHard
	/// (tutorial, home base, extraVar 7, or bars) still wins. Automatic and panic-room doors keep
	/// their type but take the hard sprite, threshold and fireproofing.
	/// </summary>
	public void MakeDoorHard()
	{
		if (gc.serverPlayer || gc.clientControlling)
		{
			int difficulty = gc.FindScenarioDifficulty(this);
			if (gc.streamingWorld)
			{
				UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
			}
			else
			{
				UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.objectRealID);
			}
			string text = gc.rnd.RandomSelect("DoorIsHard" + difficulty, "Others");
			if (this.startingChunkReal.quested && this.prisonDoor == 0)
			{
				text = "No";
			}
			if (gc.levelType == "Tutorial" || gc.levelType == "HomeBase")
			{
				this.doorMustBeHard = true;
			}
			if (text == "Yes" || this.doorMustBeHard)
			{
				if (this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom")
				{
					this.doorType = "Hard";
				}
				this.cantMakeFollowersAttack = true;
				string text2 = "";
				if (this.direction == "E" || this.direction == "W")
				{
					text2 = "NS";
				}
				this.SetObjectSprite("DoorHardLocked" + text2);
				this.damageAccumulates = false;
				this.damageThreshold = 50;
				this.fireProof = true;
				this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHardLocked", "Object"));
			}
		}
	}

	/// <summary>
	/// Sets outsideDoor if any tile one step away is not indoors. It never clears the flag;
	/// RevertAllVars does.
	/// </summary>
	public void DetermineIfOutsideDoor()
	{
		if (!gc.tileInfo.IsIndoors(new Vector3(this.tr.position.x, this.tr.position.y + 0.64f, this.tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(this.tr.position.x, this.tr.position.y - 0.64f, this.tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(this.tr.position.x + 0.64f, this.tr.position.y, this.tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(this.tr.position.x - 0.64f, this.tr.position.y, this.tr.position.z)))
		{
			this.outsideDoor = true;
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!this.isBroken() && !this.tempNoOperating)
		{
			this.HackObject(agent);
		}
	}

	/// <summary>
	/// Decides what a near interaction does. A pending immediate interaction is consumed first. An
	/// open door closes unless it has cooldown, is blocked, or is automatic or panic room. A closed
	/// door opens, shows buttons, or refuses depending on lock, type, detonator and side, with a
	/// "CantOpenDoor" line when nothing could be done.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// InteractImmediate already ran Interact and set this flag, so the follow-up normal
		// interaction only ends the session.
		if (this.justInteractedImmediate)
		{
			this.StopInteraction();
			this.justInteractedImmediate = false;
			return;
		}
		else
		{
			if (this.open)
			{
				if (this.doorCooldown <= 0f && !this.DoorBlocked(false) && this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom")
				{
					this.CloseDoor(agent);
				}
				this.StopInteraction();
			}
			else
			{
				Agent agent2 = this.interactingAgent;
				bool flag = false;
				bool flag2 = false;
				// flag2 means the agent stands within 0.5 of doorHelper along the door's crossing
				// axis. For example, an E-facing door with doorHelper at x 5.0 and the agent at x
				// 5.3 gives |−0.3| < 0.5, so it is true.
				if (this.direction == "E" || this.direction == "W")
				{
					if (Mathf.Abs(this.doorHelper.tr.position.x - agent.tr.position.x) < 0.5f)
					{
						flag2 = true;
					}
				}
				else if (Mathf.Abs(this.doorHelper.tr.position.y - agent.tr.position.y) < 0.5f)
				{
					flag2 = true;
				}
				if (this.locked && this.placedDetonatorInitial == 0 && this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom")
				{
					// From doorHelper's side, a locked door in levelShape 0 outside the tutorial
					// and home base opens without a key.
					if (flag2 && gc.levelShape == 0 && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
					{
						if (!this.open)
						{
							if (this.doorCooldown <= 0f)
							{
								this.OpenDoor(agent);
							}
							this.StopInteraction();
						}
						else if (this.open)
						{
							if (this.doorCooldown <= 0f && !this.DoorBlocked(false))
							{
								this.CloseDoor(agent);
							}
							this.StopInteraction();
						}
					}
					else
					{
						this.ShowObjectButtons();
					}
				}
				else if (this.doorType == "DoorNoEntry")
				{
					// No-entry doors open directly from doorHelper's side, for prison objects, in
					// the tutorial and home base, or for interior doors; otherwise the player gets
					// the Open, Knock and detonator buttons.
					if ((flag2 && gc.levelShape == 0) || (this.prisonObject != 0 || gc.levelType == "Tutorial" || gc.levelType == "HomeBase" || !this.outsideDoor))
					{
						if (!this.open)
						{
							if (this.doorCooldown <= 0f)
							{
								this.OpenDoor(agent);
							}
							this.StopInteraction();
						}
						else if (this.open)
						{
							if (this.doorCooldown <= 0f && !this.DoorBlocked(false))
							{
								this.CloseDoor(agent);
							}
							this.StopInteraction();
						}
					}
					else
					{
						this.ShowObjectButtons();
					}
				}
				else if (this.doorType == "DoorAutomatic" || (this.doorType == "DoorPanicRoom" && !agent2.curTileData.panicRoom))
				{
					this.StopInteraction();
				}
				else if (this.placedDetonatorInitial == 1)
				{
					this.ShowObjectButtons();
				}
				else
				{
					if (this.doorCooldown <= 0f)
					{
						flag = true;
						this.OpenDoor(agent);
					}
					this.StopInteraction();
				}
				// buttons.Count is read after ShowObjectButtons, so the line is spoken for a
				// locked door that offered no buttons, or for an automatic or panic-room door that
				// stayed shut.
				if (((this.buttons.Count == 0 && this.locked) || (this.doorType == "DoorAutomatic" || this.doorType == "DoorPanicRoom")) && !flag && !this.open)
				{
					agent2.SayDialogue("CantOpenDoor");
				}
			}
		}
		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.InteractedDoor();
		}
	}

	/// <summary>
	/// Marks the call as immediate while Interact runs, then leaves justInteractedImmediate set so
	/// the next Interact ends the session without acting again.
	/// </summary>
	public override void InteractImmediate(Agent agent)
	{
		this.interactingImmediate = true;
		this.Interact(agent);
		this.interactingImmediate = false;
		this.justInteractedImmediate = true;
	}

	/// <summary>
	/// Builds the button list. A remote interaction offers only disarm and explode, and only on an
	/// armed door. Up close, automatic and panic-room doors offer nothing and an armed door offers
	/// only disarm. Otherwise Knock is added where allowed, and then the opening options for the
	/// door's type.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			if (this.placedDetonatorInitial != 1)
			{
				return;
			}
			this.buttons.Add("AttemptDisarmDoorDetonator");
			// The suffix shows the disarm chance computed without side effects (doingCalculation
			// false).
			this.buttonsExtra.Add(" (" + this.FindDisarmPercentage(false).ToString() + "%)");
			this.buttons.Add("HackExplode");
			this.buttonsExtra.Add("");
			return;
		}
		else if (this.doorType != "DoorAutomatic")
		{
			if (this.doorType != "DoorPanicRoom")
			{
				if (this.placedDetonatorInitial == 1 && !this.interactingAgent.isHoisting)
				{
					this.buttons.Add("AttemptDisarmDoorDetonator");
					this.buttonsExtra.Add(" (" + this.FindDisarmPercentage(false).ToString() + "%)");
					return;
				}
				if (this.doorType == "DoorNoEntry")
				{
					this.buttons.Add("Open");
					this.buttonsExtra.Add("");
				}
				// Knocking is offered only for non-prison doors in levelShape 0 with extraVar
				// other than 7, outside the tutorial and home base.
				if (this.prisonObject == 0 && gc.levelShape == 0 && this.extraVar != 7 && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
				{
					this.buttons.Add("Knock");
					this.buttonsExtra.Add("");
				}
				if (this.doorType == "DoorNoEntry" && this.interactingAgent.inventory.HasItem("DoorDetonator") && !this.hasDetonator && !this.interactingAgent.isHoisting)
				{
					this.buttons.Add("PlaceDetonator");
					this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("DoorDetonator").invItemCount + ")");
				}
				if (this.doorType != "DoorNoEntry")
				{
					bool flag = false;
					// One UseKey button is added per key or key card matching this chunk, or this
					// door's non-zero sector.
					foreach (InvItem invItem in this.interactingAgent.inventory.InvItemList)
					{
						if ((invItem.invItemName == "Key" || invItem.invItemName == "KeyCard") && (invItem.chunks.Contains(this.startingChunk) || (invItem.sectors.Contains(this.startingSector) && this.startingSector != 0)))
						{
							this.buttons.Add("UseKey");
							this.buttonsExtra.Add("");
							flag = true;
						}
					}
					// Skeleton key, lockpick and crowbar are offered only when no matching key was
					// found, and the lockpick and crowbar only after the skeleton key check also
					// failed.
					if (!flag && this.interactingAgent.inventory.HasItem("SkeletonKey"))
					{
						this.buttons.Add("UseSkeletonKey");
						this.buttonsExtra.Add("");
						flag = true;
					}
					if (!flag && this.interactingAgent.inventory.HasItem("Lockpick") && !this.interactingAgent.isHoisting)
					{
						this.buttons.Add("UseLockpick");
						this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("Lockpick").invItemCount + ")");
					}
					if (!flag && this.interactingAgent.inventory.HasItem("Crowbar") && !this.interactingAgent.isHoisting)
					{
						this.buttons.Add("UseCrowbar");
						// The "-30" suffix matches the 30 taken from the crowbar count in
						// FinishedOperating.
						this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("Crowbar").invItemCount + ") -30");
					}
					if (this.interactingAgent.inventory.HasItem("DoorDetonator") && !this.hasDetonator && !this.interactingAgent.isHoisting)
					{
						this.buttons.Add("PlaceDetonator");
						this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("DoorDetonator").invItemCount + ")");
					}
				}
			}
		}
	}

	/// <summary>
	/// Key and skeleton-key choices unlock and open at once without subtracting anything here.
	/// Lockpick, crowbar, detonator placement and near disarming run a 2-second Operating bar that
	/// ends in FinishedOperating. A remote disarm resolves at once through AttemptDisarm.
	/// </summary>
	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		switch (buttonText)
		{
		case "Knock":
			this.KnockOnDoor(this.interactingAgent);
			this.StopInteraction();
			return;
		case "Unlock":
			this.ShowUseOn("Unlock");
			return;
		case "PlaceDetonator":
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("DoorDetonator"), 2f, true, "PlacingDetonator"));
			return;
		case "UseKey":
			this.Unlock();
			this.OpenDoor(this.interactingAgent);
			this.StopInteraction();
			return;
		case "UseLockpick":
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Lockpick"), 2f, true, "Unlocking"));
			return;
		case "UseCrowbar":
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Crowbar"), 2f, true, "Unlocking"));
			return;
		case "UseSkeletonKey":
			this.Unlock();
			this.OpenDoor(this.interactingAgent);
			this.StopInteraction();
			return;
		case "Open":
			this.OpenDoor(this.interactingAgent);
			this.StopInteraction();
			return;
		case "AttemptDisarmDoorDetonator":
			if (this.interactingAgent.interactionHelper.interactingFar)
			{
				this.AttemptDisarm();
				return;
			}
			base.StartCoroutine(this.Operating(this.interactingAgent, null, 2f, true, "DisarmingDetonator"));
			return;
		default:
			this.StopInteraction();
			return;
		}
	}

	/// <summary>
	/// Receives actions relayed from other machines and runs them locally by name. The MindControl
	/// variants act for the agent carried in extraObject rather than causerAgent, and
	/// UnlockFromHost only renames the door. Dispatch is skipped while noMoreObjectActions is true,
	/// and the flag is cleared after every call, so it suppresses at most one.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			string a;
			if ((a = myAction) != null)
			{
				if (!(a == "OpenDoor"))
				{
					if (!(a == "OpenDoorMindControl"))
					{
						if (!(a == "CloseDoor"))
						{
							if (!(a == "CloseDoorMindControl"))
							{
								if (!(a == "OpenDoorClient"))
								{
									if (!(a == "CloseDoorClient"))
									{
										if (!(a == "KnockOnDoor"))
										{
											if (!(a == "Lock"))
											{
												if (!(a == "Unlock"))
												{
													if (!(a == "UnlockFromHost"))
													{
														if (!(a == "MindControlInteract"))
														{
															if (!(a == "PlaceDetonator"))
															{
																if (!(a == "PlaceDetonatorCountdown"))
																{
																	if (!(a == "Disarm"))
																	{
																		if (a == "AllowImmediateInteractions")
																		{
																			this.AllowImmediateInteractions();
																		}
																	}
																	else
																	{
																		this.Disarm();
																	}
																}
																else
																{
																	this.PlaceDetonatorCountdown(causerAgent);
																}
															}
															else
															{
																this.PlaceDetonator();
															}
														}
														else
														{
															this.MindControlInteract(causerAgent, extraObject.playfieldObjectAgent);
														}
													}
													else if (this.doorType == "Hard")
													{
														this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHard", "Object"));
													}
													else
													{
														this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"));
													}
												}
												else
												{
													this.Unlock();
												}
											}
											else
											{
												this.Lock();
											}
										}
										else
										{
											this.KnockOnDoor(causerAgent);
										}
									}
									else
									{
										this.CloseDoorClient(causerAgent);
									}
								}
								else
								{
									this.OpenDoorClient(causerAgent);
								}
							}
							else
							{
								this.CloseDoor(extraObject.playfieldObjectAgent);
							}
						}
						else
						{
							this.CloseDoor(causerAgent);
						}
					}
					else
					{
						this.OpenDoor(extraObject.playfieldObjectAgent);
					}
				}
				else
				{
					this.OpenDoor(causerAgent);
				}
			}
		}
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// Lets a mind-controlled agent use the door; returns true when it opened or closed it. A
	/// locked door opens on the host only if the agent belongs to this chunk and owner, or carries
	/// a matching key. Otherwise an agent standing outdoors knocks. A non-host forwards the request
	/// and returns false.
	/// </summary>
	public bool MindControlInteract(Agent agent, Agent otherAgent)
	{
		if (!this.open)
		{
			if (this.locked)
			{
				if (gc.serverPlayer)
				{
					bool flag = false;
					foreach (InvItem invItem in otherAgent.inventory.InvItemList)
					{
						if ((invItem.invItemName == "Key" || invItem.invItemName == "KeyCard") && (invItem.chunks.Contains(this.startingChunk) || (invItem.sectors.Contains(this.startingSector) && this.startingSector != 0)))
						{
							flag = true;
						}
					}
					if ((otherAgent.startingChunk == this.startingChunk && otherAgent.ownerID == this.owner) || flag)
					{
						otherAgent.movement.RotateToObject(base.gameObject);
						this.Unlock();
						this.OpenDoor(otherAgent);
						return true;
					}
					if (!gc.tileInfo.IsIndoors(otherAgent.tr.position))
					{
						otherAgent.movement.RotateToObject(base.gameObject);
						this.KnockOnDoor(otherAgent);
					}
				}
				else
				{
					gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "MindControlInteract", otherAgent.objectNetID);
				}
			}
			else
			{
				if (gc.serverPlayer)
				{
					otherAgent.movement.RotateToObject(base.gameObject);
				}
				this.OpenDoor(otherAgent);
				return true;
			}
		}
		else
		{
			if (gc.serverPlayer)
			{
				otherAgent.movement.RotateToObject(base.gameObject);
			}
			this.CloseDoor(otherAgent);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reseeds the same way as MakeDoorHard, then on the host arms a non-quested door when
	/// percentChance(75) fails, which is a 25% chance if percentChance(n) succeeds n% of the time.
	/// </summary>
	public void DetonatorOrNo()
	{
		if (gc.streamingWorld)
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.objectRealID);
		}
		if (!gc.percentChance(75) && !this.startingChunkReal.quested && gc.serverPlayer)
		{
			this.PlaceDetonatorInitial();
		}
	}

	/// <summary>
	/// Taking percentChance(50) as an even roll, a non-quested door on the host ends up locked and
	/// queued for hardening 25% of the time, armed 25% and untouched 50%. A quested door is left
	/// alone.
	/// </summary>
	public void LockOrDetonatorOrNo()
	{
		if (gc.streamingWorld)
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.objectRealID);
		}
		if (!gc.percentChance(50))
		{
			if (gc.percentChance(50) && !this.startingChunkReal.quested)
			{
				if (gc.serverPlayer)
				{
					this.Lock();
					if (!gc.loadLevel.doorsMakeHard.Contains(this))
					{
						gc.loadLevel.doorsMakeHard.Add(this);
						return;
					}
				}
			}
			else if (!this.startingChunkReal.quested && gc.serverPlayer)
			{
				this.PlaceDetonatorInitial();
			}
		}
	}

	/// <summary>
	/// A 75% roll locks and queues the door for hardening; otherwise it is armed. Unlike the other
	/// rolls there is no quested check.
	/// </summary>
	public void LockOrDetonator()
	{
		if (gc.streamingWorld)
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.objectRealID);
		}
		if (gc.percentChance(75))
		{
			if (gc.serverPlayer)
			{
				this.Lock();
				if (!gc.loadLevel.doorsMakeHard.Contains(this))
				{
					gc.loadLevel.doorsMakeHard.Add(this);
					return;
				}
			}
		}
		else if (gc.serverPlayer)
		{
			this.PlaceDetonatorInitial();
		}
	}

	public void ToggleLock()
	{
		if (this.locked)
		{
			this.Unlock();
			return;
		}
		this.Lock();
	}

	/// <summary>
	/// The host or controlling client sets both lock flags, applies tag 5 for prison doors or 4
	/// otherwise, picks the locked or hard-locked sprite for the direction, and turns a no-entry
	/// door Normal. Other machines send "Lock" through the interacting agent, or the local player
	/// if there is none.
	/// </summary>
	public void Lock()
	{
		if (gc.serverPlayer || gc.clientControlling)
		{
			this.locked = true;
			this.wasLocked = true;
			if (this.prisonDoor > 0)
			{
				this.graphUpdateScene.setTag = 5U;
				this.graphUpdateScene.Apply();
			}
			else
			{
				this.graphUpdateScene.setTag = 4U;
				this.graphUpdateScene.Apply();
			}
			if (this.extraVar == 9 || this.extraVar == 10 || this.doorType == "Hard")
			{
				if (this.direction == "N" || this.direction == "S")
				{
					this.SetObjectSprite("DoorHardLocked");
				}
				else if (this.direction == "E" || this.direction == "W")
				{
					this.SetObjectSprite("DoorHardLockedNS");
				}
			}
			else if (this.direction == "N" || this.direction == "S")
			{
				this.SetObjectSprite("DoorLocked");
			}
			else if (this.direction == "E" || this.direction == "W")
			{
				this.SetObjectSprite("DoorLockedNS");
			}
			if (this.doorType == "DoorNoEntry")
			{
				this.doorType = "Normal";
			}
			this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorLocked", "Object"));
			return;
		}
		if (this.interactingAgent != null)
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "Lock");
			return;
		}
		gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Lock");
	}

	/// <summary>
	/// Clears locked but keeps wasLocked. It restores sprite and name unless the door is being
	/// destroyed, broadcasts AllowImmediateInteractions, and in multiplayer the host also sends
	/// UnlockFromHost so receivers rename the door. Other machines relay "Unlock" unless the door
	/// is being destroyed.
	/// </summary>
	public void Unlock()
	{
		if (gc.serverPlayer || gc.clientControlling)
		{
			this.locked = false;
			if (this.prisonDoor > 0 && !this.open)
			{
				this.graphUpdateScene.setTag = 2U;
				this.graphUpdateScene.Apply();
			}
			// An ownership check runs 0.1 s later through delayedOwnCheck, unless a key for this
			// chunk was bought.
			if (this.interactingAgent != null && !this.boughtKeyInChunk)
			{
				base.StartCoroutine(this.delayedOwnCheck(this.interactingAgent));
			}
			if (!this.destroyingDoor)
			{
				if (this.direction == "N" || this.direction == "S")
				{
					if (this.doorType == "Hard")
					{
						this.SetObjectSprite("DoorHard");
					}
					else
					{
						this.SetObjectSprite("Door");
					}
				}
				else if (this.direction == "E" || this.direction == "W")
				{
					if (this.doorType == "Hard")
					{
						this.SetObjectSprite("DoorHardNS");
					}
					else
					{
						this.SetObjectSprite("DoorNS");
					}
				}
				if (this.doorType == "Hard")
				{
					this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"), gc.nameDB.GetName("DoorHard", "Object"));
				}
				else
				{
					this.ChangeObjectRealName(gc.nameDB.GetName(this.objectName, "Object"));
				}
			}
			gc.playerAgent.SetCheckUseWithItemsAgain(this);
			gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "AllowImmediateInteractions");
			if (gc.serverPlayer && gc.multiplayerMode)
			{
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "UnlockFromHost");
				return;
			}
		}
		else if (!this.destroyingDoor)
		{
			if (this.interactingAgent != null)
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "Unlock");
				return;
			}
			gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Unlock");
		}
	}

	public void AllowImmediateInteractions()
	{
		this.immediateInteractions = true;
	}

	/// <summary>
	/// Host only: removes the detonator and returns the door to breakable settings (threshold 30,
	/// no clock), then unlocks it unless it is a no-entry door. Clients relay "Disarm".
	/// </summary>
	public void Disarm()
	{
		if (gc.serverPlayer)
		{
			this.hasDetonator = false;
			this.placedDetonatorInitial = 0;
			this.damageAccumulates = true;
			this.canExplosiveStimulate = true;
			this.hackable = false;
			this.damageThreshold = 30;
			this.RemoveAttachmentImage();
			this.noInterest = true;
			this.timeCountdownClock = -1;
			this.RemoveAgentInterests();
			if (this.doorType != "DoorNoEntry")
			{
				this.Unlock();
				return;
			}
		}
		else
		{
			gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Disarm");
		}
	}

	/// <summary>
	/// Runs gc.OwnCheck 0.1 s after an unlock or open, then clears openingOwnCheck and marks walls
	/// dirty.
	/// </summary>
	public IEnumerator delayedOwnCheck(Agent myAgent)
	{
		yield return new WaitForSeconds(0.1f);
		gc.OwnCheck(myAgent, this.go, "Door", 0);
		this.openingOwnCheck = false;
		gc.tileInfo.DirtyWalls();
		yield break;
	}

	/// <summary>
	/// Looks for agent sprites within 0.32 of the door, ignoring the interacting agent. With
	/// npcClosing false, the first other agent found blocks. With npcClosing true, that first agent
	/// decides the result: an alive agent returns false and a dead one returns true.
	/// </summary>
	public bool DoorBlocked(bool npcClosing)
	{
		foreach (Collider2D collider2D in Physics2D.OverlapCircleAll(this.tr.position, 0.32f))
		{
			if (collider2D.CompareTag("AgentSprite"))
			{
				Agent agent = collider2D.GetComponent<AgentColliderBox>().objectSprite.agent;
				if (agent != this.interactingAgent)
				{
					if (!npcClosing)
					{
						return true;
					}
					if (!agent.dead)
					{
						return false;
					}
					return true;
				}
			}
		}
		return false;
	}

	public void OpenDoor(Agent myAgent)
	{
		this.OpenDoor(myAgent, false);
	}

	/// <summary>
	/// Opens the door locally, or forwards the request. An armed door explodes instead. Otherwise
	/// it updates flags, sound, pathfinding tag, walls, collider, shadows and light. It then
	/// handles ownership, prison release and key removal, frees agents blocked by this door, relays
	/// the result in multiplayer, and runs home-base scripting.
	/// </summary>
	public void OpenDoor(Agent myAgent, bool remote)
	{
		bool flag = false;
		if (myAgent != null && myAgent.oma.mindControlled)
		{
			flag = true;
		}
		// A plain client acts locally only when immediate interactions are on and either the local
		// player is the interacting agent or the opener is mind-controlled; otherwise it sends
		// "OpenDoor" and stops.
		if (!gc.serverPlayer && !gc.clientControlling && (!this.immediateInteractions || (!(this.interactingAgent == gc.playerAgent) && !flag)))
		{
			if (myAgent != null)
			{
				myAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoor");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoor");
			}
			this.StopInteraction();
			return;
		}
		if (this.hasDetonator)
		{
			// Opening an armed door blames the opener for the blast unless it shares the door's
			// owner ID.
			if (myAgent.ownerID != this.owner)
			{
				this.doorDetonatorAgent = myAgent;
			}
			this.DoorDetonatorExplode();
		}
		else if (!this.open && !this.destroyed)
		{
			// noEntryCleared is set when a player, or no agent, opens the door; ObjectCollide then
			// lets outside NPCs through this no-entry door.
			this.open = true;
			if (myAgent != null)
			{
				if (myAgent.isPlayer > 0)
				{
					this.noEntryCleared = true;
				}
			}
			else
			{
				this.noEntryCleared = true;
			}
			this.RemoveObjectAgent();
			if (myAgent != null)
			{
				if (myAgent.isPlayer > 0 && myAgent.localPlayer)
				{
					gc.audioHandler.Play(this, "DoorOpen");
				}
				else
				{
					bool flag3 = false;
					if (myAgent.oma.mindControlled && myAgent.mindControlAgent != null && myAgent.mindControlAgent.localPlayer)
					{
						flag3 = true;
					}
					if (flag3)
					{
						gc.audioHandler.Play(this, "DoorOpen");
					}
					else
					{
						gc.audioHandler.Play(this, "DoorOpenAI");
					}
				}
			}
			else if (gc.loadCompleteReally)
			{
				gc.audioHandler.Play(this, "DoorOpen");
			}
			if (this.graphUpdateScene.setTag != 2U)
			{
				this.graphUpdateScene.setTag = 2U;
				this.graphUpdateScene.Apply();
			}
			gc.tileInfo.DirtyWalls();
			gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, true);
			base.StartCoroutine(this.OpenDoorAnim());
			if (this.objectShadow != null)
			{
				this.objectShadow.gameObject.SetActive(false);
			}
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.gameObject.SetActive(false);
			}
			base.GetComponent<BoxCollider2D>().enabled = false;
			this.objectSprite.sprH.color = ObjectSprite.clearColor;
			this.bulletsCanPass = true;
			this.meleeCanPass = true;
			this.lowInteractionPriority = true;
			// ObjectUpdate counts this down, and Interact and ObjectCollide act only at zero or
			// below, so for example a close attempt 0.1 s after opening is ignored.
			this.doorCooldown = 0.25f;
			if (gc.serverPlayer)
			{
				gc.spawnerMain.SpawnNoise(this.tr.position, 0.2f, null, null, myAgent);
			}
			bool allFreed = false;
			if (this.prisonDoor > 0)
			{
				allFreed = true;
			}
			// Ownership checks are skipped for remote opens and when a key was bought in the
			// chunk; prison and no-entry doors also queue a delayed check.
			if (myAgent != null && !remote && !this.boughtKeyInChunk)
			{
				gc.OwnCheck(myAgent, this.go, "Door", 0);
				if (this.prisonObject > 0 || this.doorType == "DoorNoEntry")
				{
					if (this.interactingAgent != null)
					{
						base.StartCoroutine(this.delayedOwnCheck(this.interactingAgent));
						this.openingOwnCheck = true;
					}
					else if (myAgent != null && myAgent.oma.mindControlled)
					{
						base.StartCoroutine(this.delayedOwnCheck(myAgent));
						this.openingOwnCheck = true;
					}
				}
			}
			if (this.wasLocked || this.doorType == "DoorNoEntry")
			{
				if (this.outsideDoor)
				{
					this.graphUpdateScene.setTag = 8U;
					this.graphUpdateScene.Apply();
				}
			}
			// Opening a prison object frees its prisoners. freerAgent is recorded unless the
			// prison wall is already down, and the door is unlocked unless it is a panic-room door
			// (extraVar 10).
			if (this.prisonObject > 0)
			{
				if (!this.prisonWallDown)
				{
					Door.freerAgent = myAgent;
				}
				this.FreeFromPrison("Door");
				if (this.locked && this.extraVar != 10)
				{
					this.Unlock();
				}
			}
			if (gc.levelType == "Tutorial" && this.interactingAgent == gc.playerAgent && this.wasLocked)
			{
				if (this.interactingAgent.inventory.HasItem("Key") && !this.usedTutorialKey && (gc.tutorial.tutorialPart == "UseKeyOnDoor" || gc.tutorial.tutorialPart == "LoseHealth" || gc.tutorial.tutorialPart == "TranquilizeTarget"))
				{
					this.DestroyKeyItem("Key");
					gc.tutorial.UseKeyOnDoor();
					this.usedTutorialKey = true;
				}
			}
			else if (this.wasLocked && !this.locked && ((this.prisonDoor > 0 && allFreed) || this.startingChunkRealDescription == "Hotel"))
			{
				this.DestroyKeyItem("Key");
			}
			// A missing LightObstacle child makes Find throw; the exception is swallowed so the
			// open still completes.
			try
			{
				if (this.lightObstacle == null)
				{
					this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
				}
				if (this.hasLightObstacle && this.lightObstacle.activeSelf)
				{
					this.lightObstacle.SetActive(false);
				}
			}
			catch
			{
			}
			gc.tileInfo.GetTileData(this.tr.position).wallSide = wallSideType.None;
			this.StopInteraction();
			if (this.fire != null && !this.fire.destroying)
			{
				this.fire.timeLeft = 0f;
				this.fire.DestroyMe();
			}
			// Releases agents that ObjectCollide marked as blocked by this door.
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (gc.agentList[i].blockedByDoor == this)
				{
					gc.agentList[i].blockedByDoor = null;
					gc.agentList[i].isBlockedByDoor = false;
				}
			}
			// In multiplayer, a non-host that is not controlling sends OpenDoor, or
			// OpenDoorMindControl for a mind-controlled agent, to the host. The host sends
			// OpenDoorClient so other machines update visuals.
			if (gc.multiplayerMode && !gc.clientControlling)
			{
				if (!gc.serverPlayer)
				{
					if (myAgent != null)
					{
						if (myAgent.oma.mindControlled)
						{
							gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoorMindControl", myAgent.objectNetID);
						}
						else
						{
							myAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoor");
						}
					}
					else
					{
						gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoor");
					}
				}
				else if (myAgent != null)
				{
					myAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoorClient");
				}
				else
				{
					gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoorClient");
				}
			}
			if (gc.levelType == "HomeBase")
			{
				if (this.extraVar == 30)
				{
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						if (gc.agentList[j].agentName == "ResistanceLeader" && gc.agentList[j].extraVar == 30)
						{
							gc.agentList[j].Say(gc.nameDB.GetName("Tut_BathroomLine_1", "Dialogue"));
							gc.audioHandler.Play(gc.agentList[j], "AgentAnnoyed");
							gc.cinematics.wentInBathroom = true;
						}
					}
				}
				else if (this.extraVar == 31 && !gc.cinematics.playedResistanceLeaderIntro && gc.justFinishedTutorial)
				{
					gc.cinematics.ResistanceLeaderIntro();
				}
			}
		}
		// This refresh runs even when nothing opened, for example after a detonator explosion.
		for (int k = 0; k < gc.playerAgentList.Count; k++)
		{
			Agent agent = gc.playerAgentList[k];
			if (agent.localPlayer && agent.interactionHelper.gameObject.activeSelf)
			{
				agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
			}
		}
	}

	/// <summary>
	/// Visual and collision update on a receiving machine; it does not set open. Sound and tile
	/// toggle happen only while the local open flag is still false. When the host runs this, it
	/// sends OpenDoorClient on to the clients.
	/// </summary>
	public void OpenDoorClient(Agent myAgent)
	{
		if (!this.destroyed)
		{
			base.GetComponent<BoxCollider2D>().enabled = false;
			this.objectHitbox.GetComponent<MeshRenderer>().enabled = false;
			if (this.objectShadow != null)
			{
				this.objectShadow.gameObject.SetActive(false);
			}
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.gameObject.SetActive(false);
			}
			try
			{
				if (this.lightObstacle == null)
				{
					this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
				}
				if (this.hasLightObstacle && this.lightObstacle.activeSelf)
				{
					this.lightObstacle.SetActive(false);
				}
			}
			catch
			{
			}
			if (!this.open)
			{
				if (myAgent != null)
				{
					if (myAgent.isPlayer > 0 && myAgent.localPlayer)
					{
						gc.audioHandler.Play(this, "DoorOpen");
					}
					else
					{
						bool flag = false;
						if (myAgent.oma.mindControlled && myAgent.mindControlAgent != null && myAgent.mindControlAgent.localPlayer)
						{
							flag = true;
						}
						if (flag)
						{
							gc.audioHandler.Play(this, "DoorOpen");
						}
						else
						{
							gc.audioHandler.Play(this, "DoorOpenAI");
						}
					}
				}
				else
				{
					gc.audioHandler.Play(this, "DoorOpen");
				}
				gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, true);
			}
			if (gc.serverPlayer && !gc.clientControlling)
			{
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoorClient");
			}
			this.StopInteraction();
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent agent = gc.playerAgentList[i];
				if (agent.localPlayer && agent.interactionHelper.gameObject.activeSelf)
				{
					agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
				}
			}
		}
	}

	public void CloseDoor(Agent myAgent)
	{
		this.CloseDoor(myAgent, false);
	}

	/// <summary>
	/// Mirror of OpenDoor: restores collider, shadows, light obstacle and wall side. It reapplies
	/// lock tags, re-imprisons agents behind a locked prison door, and relays the result in
	/// multiplayer. A plain client without immediate permission forwards "CloseDoor" instead.
	/// </summary>
	public void CloseDoor(Agent myAgent, bool remote)
	{
		bool flag = false;
		if (myAgent != null && myAgent.oma.mindControlled)
		{
			flag = true;
		}
		if (gc.serverPlayer || gc.clientControlling || (this.immediateInteractions && (this.interactingAgent == gc.playerAgent || flag)))
		{
			if (this.open && !this.destroyed)
			{
				this.open = false;
				if (myAgent != null)
				{
					if (myAgent.isPlayer > 0 && myAgent.localPlayer)
					{
						gc.audioHandler.Play(this, "DoorClose");
					}
					else
					{
						bool flag2 = false;
						if (myAgent.oma.mindControlled && myAgent.mindControlAgent != null && myAgent.mindControlAgent.localPlayer)
						{
							flag2 = true;
						}
						if (flag2)
						{
							gc.audioHandler.Play(this, "DoorClose");
						}
						else
						{
							gc.audioHandler.Play(this, "DoorCloseAI");
						}
					}
				}
				else
				{
					gc.audioHandler.Play(this, "DoorClose");
				}
				// Tags are applied here and again in the locked block below; an unlocked,
				// never-locked door keeps the tag OpenDoor set.
				if (this.prisonDoor > 0 && this.locked)
				{
					this.graphUpdateScene.setTag = 5U;
					this.graphUpdateScene.Apply();
				}
				else if (this.locked)
				{
					this.graphUpdateScene.setTag = 4U;
					this.graphUpdateScene.Apply();
				}
				gc.tileInfo.DirtyWalls();
				base.StartCoroutine(this.CloseDoorAnim());
				if (this.objectShadow != null)
				{
					this.objectShadow.gameObject.SetActive(true);
				}
				if (this.objectShadowCustom != null)
				{
					this.objectShadowCustom.gameObject.SetActive(true);
				}
				base.GetComponent<BoxCollider2D>().enabled = true;
				this.bulletsCanPass = false;
				this.meleeCanPass = false;
				this.lowInteractionPriority = false;
				this.doorCooldown = 0.25f;
				// Only a player closing an interior door on the host makes noise.
				if (myAgent != null && myAgent.isPlayer > 0 && gc.serverPlayer && !this.outsideDoor)
				{
					gc.spawnerMain.SpawnNoise(this.tr.position, 0.2f, null, null, myAgent);
				}
				if (this.locked)
				{
					// Agents on tiles of this prison in this chunk are marked as prisoners again
					// when the locked door shuts.
					if (this.prisonObject > 0 && !this.prisonWallDown)
					{
						for (int i = 0; i < gc.agentList.Count; i++)
						{
							Agent agent = gc.agentList[i];
							TileData tileData = gc.tileInfo.GetTileData(agent.tr.position);
							if (tileData.chunkID == this.startingChunk && tileData.prison == this.prisonObject && tileData.prison > 0)
							{
								agent.prisoner = tileData.prison;
							}
						}
					}
					if (this.prisonDoor > 0)
					{
						this.graphUpdateScene.setTag = 5U;
						this.PlaceInPrison();
						this.graphUpdateScene.Apply();
					}
					else
					{
						this.graphUpdateScene.setTag = 4U;
						this.graphUpdateScene.Apply();
					}
				}
				else if (this.wasLocked || this.doorType == "DoorNoEntry")
				{
					if (this.outsideDoor)
					{
						this.graphUpdateScene.setTag = 8U;
						this.graphUpdateScene.Apply();
					}
				}
				gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, false);
				try
				{
					if (this.lightObstacle == null)
					{
						this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
					}
					if (this.hasLightObstacle && this.lightObstacle != null)
					{
						this.lightObstacle.SetActive(true);
					}
				}
				catch
				{
				}
				gc.tileInfo.GetTileData(this.tr.position).wallSide = wallSideType.Door;
				if (gc.multiplayerMode && !gc.clientControlling)
				{
					if (!gc.serverPlayer)
					{
						if (myAgent != null)
						{
							if (myAgent.oma.mindControlled)
							{
								gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoorMindControl", myAgent.objectNetID);
							}
							else
							{
								myAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoor");
							}
						}
						else
						{
							gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoor");
						}
					}
					else if (myAgent != null)
					{
						myAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoorClient");
					}
					else
					{
						gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoorClient");
					}
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent agent2 = gc.playerAgentList[j];
					if (agent2.localPlayer && agent2.interactionHelper.gameObject.activeSelf)
					{
						agent2.interactionHelper.StartCoroutine(agent2.interactionHelper.RefreshMe());
					}
				}
				return;
			}
		}
		else
		{
			if (myAgent != null)
			{
				myAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoor");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoor");
			}
			this.StopInteraction();
		}
	}

	/// <summary>
	/// Receiving-side counterpart of CloseDoor: restores collision and visuals and plays sound only
	/// if the local open flag is still set. It does not change open.
	/// </summary>
	public void CloseDoorClient(Agent myAgent)
	{
		if (!this.destroyed)
		{
			base.GetComponent<BoxCollider2D>().enabled = true;
			this.objectHitbox.GetComponent<MeshRenderer>().enabled = true;
			if (this.objectShadow != null)
			{
				this.objectShadow.gameObject.SetActive(true);
			}
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.gameObject.SetActive(true);
			}
			try
			{
				if (this.lightObstacle == null)
				{
					this.lightObstacle = this.tr.Find("LightObstacle").gameObject;
				}
				if (this.hasLightObstacle && this.lightObstacle != null)
				{
					this.lightObstacle.SetActive(true);
				}
			}
			catch
			{
			}
			if (this.open)
			{
				if (myAgent != null)
				{
					if (myAgent.isPlayer > 0 && myAgent.localPlayer)
					{
						gc.audioHandler.Play(this, "DoorClose");
					}
					else
					{
						bool flag = false;
						if (myAgent.oma.mindControlled && myAgent.mindControlAgent != null && myAgent.mindControlAgent.localPlayer)
						{
							flag = true;
						}
						if (flag)
						{
							gc.audioHandler.Play(this, "DoorClose");
						}
						else
						{
							gc.audioHandler.Play(this, "DoorCloseAI");
						}
					}
				}
				gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, false, false);
			}
			this.StopInteraction();
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent agent = gc.playerAgentList[i];
				if (agent.localPlayer && agent.interactionHelper.gameObject.activeSelf)
				{
					agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
				}
			}
		}
	}

	/// <summary>
	/// On the host it plays a knock unless the agent is already blocked by a door. It spawns a
	/// 2-radius noise at doorHelper unless a noise from doorHelper already exists, or the chunk is
	/// a music hall, dance club or bar. Clients send "KnockOnDoor" through interactingAgent.
	/// </summary>
	public void KnockOnDoor(Agent myAgent)
	{
		if (gc.serverPlayer)
		{
			if (!myAgent.blockedByDoor)
			{
				gc.audioHandler.Play(this, "DoorKnock");
			}
			bool flag = false;
			using (Dictionary<int, Noise>.Enumerator enumerator = gc.noiseDic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current.Value.playfieldObject == this.doorHelper)
					{
						flag = true;
					}
				}
			}
			if (this.startingChunkRealDescription == "MusicHall" || this.startingChunkRealDescription == "DanceClub" || this.startingChunkRealDescription == "Bar")
			{
				flag = true;
			}
			if (!flag)
			{
				gc.spawnerMain.SpawnNoise(this.doorHelper.tr.position, 2f, this.doorHelper, "DoorHelper", this.interactingAgent);
				return;
			}
		}
		else
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "KnockOnDoor");
		}
	}

	/// <summary>
	/// Re-imprisons the region numbered prisonDoor: agents on its tiles become prisoners again.
	/// Tiles of prisonObject in this chunk lose prisonOpened, and other objects and items on prison
	/// tiles take that tile's prison number.
	/// </summary>
	public void PlaceInPrison()
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			TileData tileData = gc.tileInfo.GetTileData(agent.tr.position);
			if (tileData.chunkID == this.startingChunk && tileData.prison == this.prisonDoor && tileData.prison > 0)
			{
				agent.prisoner = tileData.prison;
			}
		}
		if (gc.streamingWorld)
		{
			TileData[,] array = null;
			for (int j = 0; j < gc.streamingWorldController.tileArrays.Count; j++)
			{
				StreamingTileArray streamingTileArray = gc.streamingWorldController.tileArrays[j];
				if (streamingTileArray.chunkID == this.startingChunk)
				{
					array = streamingTileArray.tileArray;
					for (int k = 0; k < 16; k++)
					{
						for (int l = 0; l < 16; l++)
						{
							if (array[k, l].prison == this.prisonObject && array[k, l].chunkID == this.startingChunk)
							{
								array[k, l].prisonOpened = false;
							}
						}
					}
				}
			}
		}
		else
		{
			for (int m = 0; m < gc.loadLevel.levelSizeAxis * 16; m++)
			{
				for (int n = 0; n < gc.loadLevel.levelSizeAxis * 16; n++)
				{
					if (gc.tileInfo.tileArray[m, n].prison == this.prisonObject && gc.tileInfo.tileArray[m, n].chunkID == this.startingChunk)
					{
						gc.tileInfo.tileArray[m, n].prisonOpened = false;
					}
				}
			}
		}
		for (int num = 0; num < gc.objectRealList.Count; num++)
		{
			ObjectReal objectReal = gc.objectRealList[num];
			if (objectReal.startingChunk == this.startingChunk)
			{
				TileData tileData2 = gc.tileInfo.GetTileData(objectReal.tr.position);
				if (tileData2.prison > 0 && objectReal != this)
				{
					objectReal.prisonObject = tileData2.prison;
				}
			}
		}
		using (Dictionary<int, Item>.Enumerator enumerator = gc.itemDic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Item item = enumerator.Current.Value;
				if (item.startingChunk == this.startingChunk)
				{
					TileData tileData3 = gc.tileInfo.GetTileData(item.tr.position);
					if (tileData3.prison > 0)
					{
						item.prisonObject = tileData3.prison;
					}
				}
			}
		}
	}

	/// <summary>
	/// Host only: wakes every agent in the chunk, frees those imprisoned under prisonObject, clears
	/// prisonObject on matching objects and items, and marks the region's tiles prisonOpened. The
	/// streaming branch returns after its chunk arrays.
	/// </summary>
	public void FreeFromPrison(string openedType)
	{
		Debug.Log("FreeFromPrison: " + this.ToString() + " - " + this.prisonObject.ToString() + " - " + this.prisonWallDown.ToString() + " - " + this.startingChunkRealDescription);
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (agent.startingChunk == this.startingChunk)
				{
					agent.agentActive = true;
					if (agent.prisoner == this.prisonObject && agent.prisoner != 0)
					{
						this.FreeAgent(agent, false);
					}
				}
			}
			for (int j = 0; j < gc.objectRealList.Count; j++)
			{
				ObjectReal objectReal = gc.objectRealList[j];
				if (objectReal.startingChunk == this.startingChunk && objectReal.prisonObject == this.prisonObject && objectReal != this)
				{
					objectReal.prisonObject = 0;
				}
			}
			using (Dictionary<int, Item>.Enumerator enumerator = gc.itemDic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Item item = enumerator.Current.Value;
					if (item.startingChunk == this.startingChunk && item.prisonObject == this.prisonObject)
					{
						item.prisonObject = 0;
					}
				}
			}
			if (gc.streamingWorld)
			{
				TileData[,] array = null;
				for (int k = 0; k < gc.streamingWorldController.tileArrays.Count; k++)
				{
					StreamingTileArray streamingTileArray = gc.streamingWorldController.tileArrays[k];
					if (streamingTileArray.chunkID == this.startingChunk)
					{
						array = streamingTileArray.tileArray;
						for (int l = 0; l < 16; l++)
						{
							for (int m = 0; m < 16; m++)
							{
								if (array[l, m].prison == this.prisonObject && array[l, m].chunkID == this.startingChunk)
								{
									array[l, m].prisonOpened = true;
								}
							}
						}
					}
				}
				return;
			}
			for (int n = 0; n < gc.loadLevel.levelSizeAxis * 16; n++)
			{
				for (int num = 0; num < gc.loadLevel.levelSizeAxis * 16; num++)
				{
					if (gc.tileInfo.tileArray[n, num].prison == this.prisonObject && gc.tileInfo.tileArray[n, num].chunkID == this.startingChunk)
					{
						gc.tileInfo.tileArray[n, num].prisonOpened = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Frees one agent without opening the door. If no freer is set, the rescuer is recorded for
	/// 0.3 s, long enough for the freeing and the next late-update tally.
	/// </summary>
	public void FreeAgentNoOpen(Agent myAgent, Agent rescuer)
	{
		Debug.Log("FreeAgentNoOpen: " + this.ToString() + " - " + this.prisonObject.ToString() + " - " + this.prisonWallDown.ToString());
		if (Door.freerAgent == null && rescuer != null)
		{
			Door.freerAgent = rescuer;
			base.StartCoroutine(this.FreeAgentNoOpen2());
		}
		this.FreeAgent(myAgent, true);
	}

	private IEnumerator FreeAgentNoOpen2()
	{
		yield return new WaitForSeconds(0.3f);
		Door.freerAgent = null;
		yield break;
	}

	/// <summary>
	/// Only agents with ownerID 0 are fully released: they get a wander goal, may leave the level,
	/// spawn a prison danger over the chunk (unless teleporting), and add to freedPrisoners. Agents
	/// with any other owner only lose their prisoner mark.
	/// </summary>
	public void FreeAgent(Agent myAgent, bool teleporting)
	{
		if (myAgent.ownerID == 0)
		{
			myAgent.prisoner = 0;
			if (myAgent.zombified)
			{
				myAgent.startingChunk = 0;
			}
			myAgent.prisonEscape = this.prisonObject;
			myAgent.cantSleep = true;
			myAgent.agentActive = true;
			Debug.Log("Free Prisoner: " + myAgent);
			myAgent.SetDefaultGoal("WanderFar");
			myAgent.SetPreviousDefaultGoal(myAgent.defaultGoal);
			myAgent.canGoBetweenLevels = true;
			if (!teleporting)
			{
				Danger danger = gc.spawnerMain.SpawnDanger(this, "Prison", "ChunkSizePlus");
				if (danger != null)
				{
					danger.tr.position = this.startingChunkReal.transform.position;
					danger.curPosition = danger.tr.position;
				}
				if (gc.percentChance(25) && myAgent.ownerID == 0 && !myAgent.dead && !myAgent.zombified)
				{
					myAgent.SayDialogue("PrisonEscape", true);
				}
			}
			this.FreeAgentSpecialCases(myAgent, teleporting);
			if (Door.freerAgent != null)
			{
				Door.freerAgent.freedAgents.Add(myAgent);
			}
			if (gc.levelFeeling == "HarmAtIntervals")
			{
				myAgent.retreatIndoorsCheck = true;
			}
			Door.freedPrisoners++;
			return;
		}
		myAgent.prisoner = 0;
	}

	/// <summary>
	/// If no player freed the agent, a gorilla credits the nearest player (or the only player
	/// outside co-op and multiplayer); otherwise playerFreed is set. Gorillas and gangbangers join
	/// a matching player's party if they are not hostile and the player has room, and a Neutral or
	/// Friendly freed agent turns Loyal to the freer.
	/// </summary>
	public void FreeAgentSpecialCases(Agent myAgent, bool teleporting)
	{
		bool flag = false;
		if (Door.freerAgent == null)
		{
			flag = true;
		}
		else if (Door.freerAgent.isPlayer == 0)
		{
			flag = true;
		}
		if (flag)
		{
			if (myAgent.agentName == "Gorilla")
			{
				if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
				{
					Door.freerAgent = gc.playerAgent;
				}
				else
				{
					float num = 100000f;
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						float num2 = Vector2.Distance(myAgent.tr.position, gc.playerAgentList[i].tr.position);
						if (num2 < num)
						{
							Door.freerAgent = gc.playerAgentList[i];
							num = num2;
						}
					}
				}
			}
		}
		else
		{
			Door.playerFreed = true;
		}
		if (Door.freerAgent != null)
		{
			Agent agent = null;
			string rel = myAgent.relationships.GetRel(Door.freerAgent);
			if (myAgent.agentName == "Gorilla" || myAgent.agentName == "Gangbanger" || myAgent.agentName == "GangbangerB")
			{
				if ((Door.freerAgent.agentName == myAgent.agentName || (myAgent.agentName == "Gorilla" && Door.freerAgent.bigQuest == "Gorilla")) && Door.freerAgent.isPlayer > 0)
				{
					agent = Door.freerAgent;
				}
				else
				{
					float num3 = 100000f;
					for (int j = 0; j < gc.playerAgentList.Count; j++)
					{
						float num4 = Vector2.Distance(myAgent.tr.position, gc.playerAgentList[j].tr.position);
						if (myAgent.agentName == gc.playerAgentList[j].agentName && num4 < num3)
						{
							agent = gc.playerAgentList[j];
							num3 = num4;
						}
					}
				}
				if (agent != null && myAgent.relationships.GetRelCode(agent) != relStatus.Hostile)
				{
					if (Door.playerFreed && !myAgent.dead && myAgent.isPlayer == 0 && !teleporting)
					{
						myAgent.SayDialogue("Rescue");
					}
					if (agent.CanHaveMoreFollowers(false))
					{
						myAgent.relationships.JoinParty(agent);
						myAgent.job = "Follow";
						myAgent.jobCode = jobType.Follow;
						myAgent.SetFollowing(agent);
						myAgent.SetEmployer(agent);
						myAgent.SetTraversable("");
						myAgent.killsForEmployer = 0;
					}
				}
			}
			if (rel == "Neutral" || rel == "Friendly")
			{
				if (!myAgent.dead)
				{
					myAgent.relationships.SetRel(Door.freerAgent, "Loyal");
				}
			}
		}
	}

	/// <summary>
	/// Returns true to say the item applies even when combineType is not "Combine"; only the
	/// "Combine" call acts. A key must match this chunk and loses one from its count.
	/// </summary>
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (item.invItemName == "Key")
		{
			if (item.specificChunk == this.startingChunk)
			{
				if (combineType == "Combine")
				{
					this.playerInvDatabase.SubtractFromItemCount(item, 1);
					this.Unlock();
					this.OpenDoor(this.interactingAgent);
					this.StopInteraction();
				}
				return true;
			}
		}
		else if (item.invItemName == "SkeletonKey")
		{
			if (combineType == "Combine")
			{
				this.Unlock();
				this.OpenDoor(this.interactingAgent);
				this.StopInteraction();
			}
			return true;
		}
		else if (item.invItemName == "Crowbar")
		{
			if (combineType == "Combine")
			{
				base.StartCoroutine(this.Operating(this.interactingAgent, item, 2f, true, "Unlocking"));
			}
			return true;
		}
		else if (item.invItemName == "Lockpick")
		{
			if (combineType == "Combine")
			{
				base.StartCoroutine(this.Operating(this.interactingAgent, item, 2f, true, "Unlocking"));
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Items marked usable on doors count only while the door is locked; keys count when their
	/// sector is non-zero and matches, or any chunk in their list matches.
	/// </summary>
	public override bool playerHasUsableItem(InvItem myItem)
	{
		if (this.locked)
		{
			if (myItem.canBeUsedOnDoor)
			{
				return true;
			}
			if (myItem.isKey)
			{
				if (myItem.specificSector == this.startingSector && this.startingSector != 0)
				{
					return true;
				}
				for (int i = 0; i < myItem.chunks.Count; i++)
				{
					if (myItem.chunks[i] == this.startingChunk)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rolls the disarm chance with side effects on. Success disarms, opens and awards points;
	/// failure starts the countdown, 1 s for a generated detonator and 10 s otherwise.
	/// </summary>
	public void AttemptDisarm()
	{
		if (gc.percentChance(this.FindDisarmPercentage(true)))
		{
			this.Disarm();
			this.OpenDoor(this.operatingAgent);
			this.operatingAgent.skillPoints.AddPoints("DisarmDetonatorPoints");
			this.StopInteraction();
			return;
		}
		this.PlaceDetonatorCountdown(this.interactingAgent);
		this.StopInteraction();
	}

	/// <summary>
	/// Completes a 2-second operation. A remote session just reopens the buttons. A lockpick may be
	/// kept through the ThiefToolsMayNotSubtract traits (luck from 80 or 40) and then unlocks and
	/// opens. A crowbar falls through to take 30 from its count before unlocking. A placed
	/// detonator costs one and arms a 10-second countdown.
	/// </summary>
	public override void FinishedOperating()
	{
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
			return;
		}
		if (this.operatingItem == null)
		{
			if (this.operatingBarType == "DisarmingDetonator")
			{
				this.AttemptDisarm();
				return;
			}
		}
		else
		{
			string invItemName = this.operatingItem.invItemName;
			if (invItemName != null)
			{
				if (!(invItemName == "Lockpick"))
				{
					if (!(invItemName == "Crowbar"))
					{
						if (!(invItemName == "DoorDetonator"))
						{
							return;
						}
						this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 1);
						this.PlaceDetonatorCountdown(this.interactingAgent);
						this.PlaceDetonator();
						this.StopInteraction();
						return;
					}
				}
				else
				{
					bool flag = true;
					if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
					{
						if (gc.percentChance(this.operatingAgent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
						{
							flag = false;
						}
					}
					else if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract") && gc.percentChance(this.operatingAgent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
					{
						flag = false;
					}
					if (flag)
					{
						this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 1);
					}
					this.Unlock();
					this.OpenDoor(this.operatingAgent);
					this.operatingAgent.skillPoints.AddPoints("LockpickPoints");
					this.StopInteraction();
					if (gc.levelType == "Tutorial")
					{
						gc.tutorial.OpenedDoor();
					}
					return;
				}
				this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 30);
				this.Unlock();
				this.operatingAgent.skillPoints.AddPoints("LockpickPoints");
				this.OpenDoor(this.operatingAgent);
				this.StopInteraction();
				return;
			}
		}
	}

	/// <summary>
	/// Moves the agent's helper point 1.28 ahead in the agent's local x and reports whether the
	/// agent and that point lie on opposite sides of the door's crossing line. For example, a W/E
	/// door at x 10, the agent at 9.5 and the point at 10.78 gives true. The helper transform is
	/// left moved.
	/// </summary>
	public bool DoorIsInFrontOfAgent(Agent myAgent)
	{
		myAgent.agentHelperTr.localPosition = new Vector3(1.28f, 0f, 0f);
		if (this.direction == "E" || this.direction == "W")
		{
			if (myAgent.agentHelperTr.position.x > this.tr.position.x && myAgent.tr.position.x < this.tr.position.x)
			{
				return true;
			}
			if (myAgent.agentHelperTr.position.x < this.tr.position.x && myAgent.tr.position.x > this.tr.position.x)
			{
				return true;
			}
		}
		else
		{
			if (myAgent.agentHelperTr.position.y > this.tr.position.y && myAgent.tr.position.y < this.tr.position.y)
			{
				return true;
			}
			if (myAgent.agentHelperTr.position.y < this.tr.position.y && myAgent.tr.position.y > this.tr.position.y)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Arms the door during generation: locked, hackable, drawing interest, tag 5, then the usual
	/// detonator placement.
	/// </summary>
	public void PlaceDetonatorInitial()
	{
		this.placedDetonatorInitial = 1;
		this.locked = true;
		this.wasLocked = true;
		this.noInterest = false;
		this.hackable = true;
		this.graphUpdateScene.setTag = 5U;
		this.graphUpdateScene.Apply();
		this.PlaceDetonator();
	}

	/// <summary>
	/// Host only; clients relay "PlaceDetonator" through interactingAgent.
	/// </summary>
	public void PlaceDetonator()
	{
		if (gc.serverPlayer)
		{
			this.hasDetonator = true;
			this.damageAccumulates = true;
			this.canExplosiveStimulate = true;
			this.damageThreshold = 30;
			this.AddDetonatorAttachmentImage();
			return;
		}
		this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "PlaceDetonator");
	}

	/// <summary>
	/// The image sits 0.08 higher on N/S doors and 0.128 lower on W/E doors, using a separate
	/// sprite for the latter.
	/// </summary>
	public void AddDetonatorAttachmentImage()
	{
		Vector3 localPosition = this.attachmentImage.transform.localPosition;
		if (this.direction == "N" || this.direction == "S")
		{
			this.AddAttachmentImage("DoorDetonator", new Vector3(localPosition.x, localPosition.y + 0.08f, localPosition.z));
			return;
		}
		this.AddAttachmentImage("DoorDetonatorEW", new Vector3(localPosition.x, localPosition.y - 0.128f, localPosition.z));
	}

	/// <summary>
	/// On the host, blame goes to interactingAgent rather than myAgent. timeCountdownClock starts
	/// at the whole-second timer, e.g. 10, and TimeCountdown is invoked after 0.01 s and then every
	/// second.
	/// </summary>
	public void PlaceDetonatorCountdown(Agent myAgent)
	{
		if (gc.serverPlayer)
		{
			this.doorDetonatorAgent = this.interactingAgent;
			if (this.placedDetonatorInitial == 1)
			{
				this.timer = 1f;
				gc.spawnerMain.SpawnStatusText(this, "Canceled", "Failed", "Interface");
			}
			else
			{
				this.timer = 10f;
			}
			this.timeCountdownClock = (int)this.timer;
			base.InvokeRepeating("TimeCountdown", 0.01f, 1f);
			return;
		}
		myAgent.objectMult.ObjectAction(this.objectNetID, "PlaceDetonatorCountdown");
	}

	/// <summary>
	/// Base chance of 100 for TechExpert (checked first), 20 for NoTechSkill and 50 otherwise,
	/// passed through the agent's DetermineLuck.
	/// </summary>
	public int FindDisarmPercentage(bool doingCalculation)
	{
		if (this.interactingAgent.statusEffects.hasTrait("TechExpert"))
		{
			return this.interactingAgent.DetermineLuck(100, "DoorDetonator", doingCalculation);
		}
		if (this.interactingAgent.statusEffects.hasTrait("NoTechSkill"))
		{
			return this.interactingAgent.DetermineLuck(20, "DoorDetonator", doingCalculation);
		}
		return this.interactingAgent.DetermineLuck(50, "DoorDetonator", doingCalculation);
	}

	public override void countdownReachedZero()
	{
		this.DoorDetonatorExplode();
	}

	/// <summary>
	/// spawnedExplosion lets this run once. Blame falls back to lastHitByAgent. On the host it
	/// spawns a big explosion, flagged when the blamed player is remote, and destroys the door a
	/// frame later. Every machine then removes the detonator and frees the prison.
	/// </summary>
	public void DoorDetonatorExplode()
	{
		if (!this.spawnedExplosion)
		{
			this.spawnedExplosion = true;
			if (this.doorDetonatorAgent == null)
			{
				this.doorDetonatorAgent = this.lastHitByAgent;
			}
			if (gc.serverPlayer)
			{
				bool flag = false;
				if (this.doorDetonatorAgent != null && this.doorDetonatorAgent.isPlayer > 0 && !this.doorDetonatorAgent.localPlayer)
				{
					flag = true;
				}
				gc.spawnerMain.SpawnExplosion(this.doorDetonatorAgent, this.tr.position, "Big", false, -1, false, flag);
				base.StartCoroutine(this.DoorDetonatorExplode2());
			}
			this.doorDetonatorAgent = null;
			this.hasDetonator = false;
			this.canExplosiveStimulate = false;
			this.RemoveAttachmentImage();
			this.FreeFromPrison("Door");
		}
	}

	private IEnumerator DoorDetonatorExplode2()
	{
		yield return null;
		if (!this.destroyed && !this.destroying)
		{
			this.DestroyMe();
		}
		yield break;
	}

	/// <summary>
	/// Handles agents touching the door. In multiplayer each machine handles only the agents it
	/// simulates. Killer robots and butler bots smash closed doors. Pathing or fighting NPCs open
	/// an unlocked door unless no-entry, patrol or detonator rules stop them. For a locked door
	/// they need ownership, an indoor exit, or contact with a door helper; failing that they knock
	/// and are marked as blocked.
	/// </summary>
	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !agent.localPlayer)
				{
					return;
				}
			}
			if ((agent.killerRobot || agent.butlerBot) && !this.open)
			{
				this.DamagedObject(agent, 300f);
			}
			if (this.fire != null && !this.fire.destroying)
			{
				this.fire.OnTriggerEnter2D(agent.agentCollider);
			}
			else if (!agent.bouncy)
			{
				if (agent.pathing > 0 || agent.inCombat)
				{
					if ((agent.isPlayer == 0 || agent.outOfControl) && this.doorCooldown <= 0f && !this.open && !this.locked)
					{
						bool flag = true;
						if (this.doorType == "DoorNoEntry")
						{
							// An NPC from another chunk may not pass an uncleared no-entry door
							// unless it is on a job, rioting, enraged or zombified, or the door
							// lies just ahead of it.
							if (this.startingChunk != agent.startingChunk && agent.brain.Goals[0].goalName != "DoJob" && agent.brain.Goals[0].goalName != "GetElectionResults" && !this.noEntryCleared && !agent.enraged && !agent.oma.rioter && !agent.zombified)
							{
								flag = false;
								if (this.DoorIsInFrontOfAgent(agent))
								{
									flag = true;
								}
							}
						}
						// Patrolling agents open doors only in user-created chunks.
						if (agent.brain.Goals[0].goalCode == goalType.Patrol && !agent.runBackToPosition && !agent.goBackToPosition)
						{
							bool flag2 = false;
							if (agent.hasStartingChunkReal && agent.startingChunkReal.userCreated)
							{
								flag2 = true;
							}
							if (!flag2)
							{
								flag = false;
							}
						}
						if (this.hasDetonator && !agent.answeringDoor && agent.mostRecentGoal != "FleeDanger")
						{
							flag = false;
						}
						if (flag)
						{
							this.OpenDoor(agent);
							this.doorCooldown = 0.25f;
							// After opening, any DoorHelper noise at this door's helper position
							// is expired so knocking stops drawing agents.
							using (Dictionary<int, Noise>.Enumerator enumerator = gc.noiseDic.GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									KeyValuePair<int, Noise> keyValuePair = enumerator.Current;
									Noise value = keyValuePair.Value;
									if (value.type == "DoorHelper" && value.tr.position == this.doorHelper.tr.position)
									{
										value.timeLeft = 0f;
									}
								}
								return;
							}
						}
					}
					if ((agent.isPlayer == 0 || agent.outOfControl) && this.doorCooldown <= 0f && !this.open && this.locked)
					{
						bool flag3 = false;
						if (this.owner == agent.ownerID && this.startingChunk == agent.startingChunk && this.prisonWallDown)
						{
							flag3 = true;
						}
						else if (this.owner == agent.ownerID && this.startingChunk == agent.startingChunk && (agent.prisoner == 0 && this.prisonObject == 0 || (agent.prisoner == 0 && this.graphUpdateScene.setTag == 4U) || (this.prisonObject != 0 && this.prisonObject == agent.prisoner && agent.mostRecentGoal == "FleeDanger")))
						{
							flag3 = true;
						}
						if (gc.tileInfo.IsIndoors(agent.tr.position) && (this.outsideDoor && agent.prisoner == 0 && this.prisonDoor == 0) && this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom")
						{
							flag3 = true;
						}
						if (!flag3 && this.prisonObject == 0)
						{
							// Agents without another reason may still pass if a "DoorHelper"
							// collider lies within 0.08 of them, or 0.12 when shrunk or
							// diminutive; prison objects skip this test.
							float num = 0.08f;
							if (agent.shrunk)
							{
								num = 0.12f;
							}
							else if (agent.diminutive)
							{
								num = 0.12f;
							}
							int num2 = Physics2D.OverlapCircleNonAlloc(agent.tr.position, num, this.hitsAlloc);
							for (int i = 0; i < num2; i++)
							{
								if (this.hitsAlloc[i].CompareTag("DoorHelper"))
								{
									flag3 = true;
								}
							}
						}
						if (this.hasDetonator && !agent.answeringDoor && agent.mostRecentGoal != "FleeDanger")
						{
							flag3 = false;
						}
						if (this.doorType == "DoorAutomatic" || this.doorType == "DoorPanicRoom")
						{
							flag3 = false;
						}
						if (gc.levelType == "Tutorial")
						{
							flag3 = false;
						}
						if (flag3)
						{
							this.OpenDoor(agent);
							this.doorCooldown = 0.25f;
							using (Dictionary<int, Noise>.Enumerator enumerator = gc.noiseDic.GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									KeyValuePair<int, Noise> keyValuePair2 = enumerator.Current;
									Noise value2 = keyValuePair2.Value;
									if (value2.type == "DoorHelper" && value2.tr.position == this.doorHelper.tr.position)
									{
										value2.timeLeft = 0f;
									}
								}
								return;
							}
						}
						// Agents that cannot pass knock, stop pathing and record this door;
						// OpenDoor clears the record.
						if (agent.prisoner == 0 && this.prisonDoor == 0 && this.doorType != "DoorAutomatic" && this.doorType != "DoorPanicRoom" && agent.jobCode != jobType.LockpickDoor)
						{
							agent.justKnocked = 0.2f;
							this.KnockOnDoor(agent);
							if (agent.blockedByDoor == null)
							{
								agent.pathing = 0;
								agent.movement.PathStop();
								agent.blockedByDoorTime = 0.01f;
								agent.blockedByDoor = this;
								agent.isBlockedByDoor = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A walking agent that keeps touching the door re-runs ObjectCollide once the cooldown has
	/// expired.
	/// </summary>
	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideStay(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent") && this.doorCooldown <= 0f)
		{
			Agent agent = (Agent)collidingObject;
			if (agent.walking)
			{
				this.ObjectCollide(agent, false);
			}
		}
	}

	private IEnumerator OpenDoorAnim()
	{
		this.objectHitbox.GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(0.02f);
		yield break;
	}

	private IEnumerator CloseDoorAnim()
	{
		this.objectHitbox.GetComponent<MeshRenderer>().enabled = true;
		yield return new WaitForSeconds(0.02f);
		yield break;
	}

	/// <summary>
	/// An armed door explodes on any damage; otherwise one hit at or above damageThreshold destroys
	/// it.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (this.hasDetonator)
		{
			this.DoorDetonatorExplode();
			return;
		}
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// destroyingDoor is set first so the Unlock below skips its sprite and name changes. The door
	/// then frees the prison, explodes any detonator, clears the wall, may consume the key, and
	/// removes both helpers from the global object lists before the base destroys the door.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			this.destroyingDoor = true;
			bool flag = false;
			if (this.prisonDoor > 0)
			{
				flag = true;
			}
			if (this.locked && this.prisonObject > 0)
			{
				if (!this.prisonWallDown)
				{
					Door.freerAgent = this.lastHitByAgent;
				}
				this.FreeFromPrison("Door");
			}
			if (this.hasDetonator)
			{
				this.DoorDetonatorExplode();
			}
			this.Unlock();
			gc.tileInfo.ToggleDoorAtPosition(this.tr.position.x, this.tr.position.y, true, true);
			gc.tileInfo.GetTileData(this.tr.position).wallSide = wallSideType.None;
			if (this.wasLocked && !this.locked && (flag || this.startingChunkRealDescription == "Hotel"))
			{
				this.DestroyKeyItem("Key");
			}
			if (this.doorHelper != null)
			{
				gc.playfieldObjectDic.Remove(this.doorHelper.UID);
				gc.objectRealList.Remove(this.doorHelper);
				gc.objectRealListActive.Remove(this.doorHelper);
				gc.objectRealListAnimator.Remove(this.doorHelper);
				gc.objectRealListUpdate.Remove(this.doorHelper);
				this.doorHelper.gameObject.SetActive(false);
			}
			if (this.doorHelper2 != null)
			{
				gc.playfieldObjectDic.Remove(this.doorHelper2.UID);
				gc.objectRealList.Remove(this.doorHelper2);
				gc.objectRealListActive.Remove(this.doorHelper2);
				gc.objectRealListAnimator.Remove(this.doorHelper2);
				gc.objectRealListUpdate.Remove(this.doorHelper2);
				gc.objectRealListLateUpdate.Remove(this.doorHelper2);
				this.doorHelper2.gameObject.SetActive(false);
			}
			if (this.lightObstacle != null)
			{
				this.lightObstacle.gameObject.SetActive(false);
			}
			base.DestroyMe(damagerObject);
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.DestroyedDoor();
			}
		}
	}

	/// <summary>
	/// After 0.2 s, counts freed agents still alive or teleporting and awards that many
	/// FreedPrisoner points; a surviving gorilla also unlocks on the host and, in multiplayer, for
	/// all players.
	/// </summary>
	private IEnumerator FreePrisonerPointsIfNotDead(Agent myAgent, List<Agent> myFreedAgents)
	{
		yield return new WaitForSeconds(0.2f);
		int num = 0;
		for (int i = 0; i < myFreedAgents.Count; i++)
		{
			if (!myFreedAgents[i].dead || myFreedAgents[i].teleporting)
			{
				num++;
			}
			if (myFreedAgents[i].agentName == "Gorilla" && gc.serverPlayer && (!myFreedAgents[i].dead || myFreedAgents[i].teleporting))
			{
				gc.unlocks.DoUnlock("Gorilla", "Agent");
				if (gc.multiplayerMode)
				{
					gc.playerAgent.objectMult.CallRpcUnlockAll("Gorilla", "Agent");
				}
			}
		}
		if (num > 0)
		{
			myAgent.skillPoints.AddPoints("FreedPrisoner", num);
		}
		yield break;
	}

	/// <summary>
	/// Cooldown ticks only while the door is not paused.
	/// </summary>
	public override void ObjectUpdate()
	{
		if (!this.doorPaused && this.doorCooldown > 0f)
		{
			this.doorCooldown -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Every door runs this, so the first late update after a release handles the shared tally. The
	/// freed list is copied before it is cleared, and points are awarded only when a player did the
	/// freeing.
	/// </summary>
	public override void ObjectLateUpdate()
	{
		base.ObjectLateUpdate();
		if (Door.freedPrisoners > 0)
		{
			if (Door.freerAgent != null && Door.playerFreed)
			{
				// Copy taken because freedAgents is cleared below, before the coroutine reads it.
				List<Agent> list = new List<Agent>();
				for (int i = 0; i < Door.freerAgent.freedAgents.Count; i++)
				{
					list.Add(Door.freerAgent.freedAgents[i]);
				}
				base.StartCoroutine(this.FreePrisonerPointsIfNotDead(Door.freerAgent, list));
			}
			Door.freedPrisoners = 0;
			if (Door.freerAgent != null)
			{
				Door.freerAgent.freedAgents.Clear();
			}
		}
	}

	/// <summary>
	/// Declared as ObjectReal, but SetVars fetches it as a DoorHelper component and DestroyMe
	/// removes it from the global object lists.
	/// </summary>
	public ObjectReal doorHelper;

	public ObjectReal doorHelper2;

	public CornerCombatHelper cornerCombatHelper;

	public bool outsideDoor;

	public Agent distributedKey;

	/// <summary>
	/// Prison region this door re-imprisons when locked shut (PlaceInPrison); prisonObject, from
	/// the base, is the region it releases.
	/// </summary>
	public int prisonDoor;

	public bool prisonWallDown;

	public bool doorPaused;

	public bool noEntryCleared;

	public bool openAfterLoad;

	public bool canComeIn;

	public GameObject lightObstacle;

	/// <summary>
	/// Shared by every door: the agent credited for the current release. ObjectLateUpdate clears
	/// its freedAgents once the tally is taken.
	/// </summary>
	public static Agent freerAgent;

	public static bool playerFreed;

	public bool openingOwnCheck;

	public Agent doorDetonatorAgent;

	public bool hasLightObstacle;

	/// <summary>
	/// Shared count of prisoners freed since the last late update; FreeAgent increments it and
	/// ObjectLateUpdate resets it to 0.
	/// </summary>
	public static int freedPrisoners;

	public bool boughtKeyInChunk;

	/// <summary>
	/// Forces MakeDoorHard to harden the door; set by extraVar 7 and HardIfBars.
	/// </summary>
	private bool doorMustBeHard;

	private bool usedTutorialKey;

	private Collider2D[] hitsAlloc;

	private bool destroyingDoor;

	/// <summary>
	/// Zero means not recorded yet; Start2 fills it on first use.
	/// </summary>
	private Vector3 lightObstacleOriginalPosition;

	/// <summary>
	/// Seconds left before the door can be toggled again; OpenDoor and CloseDoor set it to 0.25.
	/// </summary>
	public float doorCooldown = -1f;

	private bool interactingImmediate;
}
