/*
 * A floor switch that, once its level or chunk has loaded, measures open floor to the nearest wall
 * in four directions and chooses the axis with less room. It then picks a trap type by level
 * theme, slides itself a random number of tiles along that axis and spawns the trap or traps
 * against a wall. The first touch by an agent or object turns it on: it retags its pathing helper,
 * swaps its sprite, plays a sound and fires its linked traps. The server reaches those traps
 * through myTraps, while clients match each object's trapSwitch against this switch's network ID.
 * The on state is stored in world data and reset by RevertAllVars for reuse.
 */
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SwitchFloor : ObjectReal
{
	/// <summary>
	/// Returns a recycled switch to its unplaced, off state. Step counts, axis and original
	/// position are zeroed and coroutines are stopped, so a pending FindPosLate or
	/// WaitForLoadCompleteEarly from the previous use never runs.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (this.switchOn)
		{
			this.switchOn = false;
		}
		this.moveNS = false;
		this.stepCountN = 0;
		this.stepCountS = 0;
		this.stepCountE = 0;
		this.stepCountW = 0;
		this.originalPosition = Vector3.zero;
		// Only the list is emptied here; the trap objects themselves are left alone.
		this.myTraps.Clear();
		base.SetObjectSprite("SwitchFloor");
		base.StopAllCoroutines();
	}

	/// <summary>
	/// A switch that is on or was changed while streaming is written through the streaming save
	/// path instead of the base handling, so its on state survives a chunk reload.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (this.streamingModified || this.switchOn)
		{
			this.gc.saveLoadStreaming.UpdateTileObject(this);
			return;
		}
		base.CheckSaveWorldData();
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		// The on flag goes into boolList at this object's element index, which is the same index
		// LoadWorldData reads it back from.
		worldData.boolList[elementPosition] = this.switchOn;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.switchOn = worldData.boolList[elementPosition];
	}

	/// <summary>
	/// Shared by Awake and RecycleAwake, so fresh and pooled instances get the same flags and start
	/// the same two coroutines.
	/// </summary>
	public void SetVars()
	{
		this.OnFloor = true;
		this.interactable = false;
		this.fireProof = true;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.noInterest = true;
		this.noLight = true;
		this.collidersDontDisappear = true;
		this.damageAccumulates = false;
		this.noShadow = true;
		base.StartCoroutine(this.FindTraps());
		this.alwaysVisibleRogueVision = true;
		// Tutorial levels turn spawnChanceSpecial off; every other level type turns it on.
		if (this.gc.levelType == "Tutorial")
		{
			this.spawnChanceSpecial = false;
		}
		else
		{
			this.spawnChanceSpecial = true;
		}
		base.StartCoroutine(this.WaitForLoadCompleteEarly());
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
		// Expects a child named PathingHelper carrying a PlayfieldObject. RecycleAwake reuses this
		// reference, so Awake must have run first.
		this.pathingHelper = this.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
		this.pathingHelper.RecycleAwake();
	}

	/// <summary>
	/// Waits until this object's chunk is streamed in, or until the level raises loadCompleteEarly,
	/// and then, on the server only, applies pathing tag 3 over the helper's area. SwitchOn later
	/// sets it back to tag 0.
	/// </summary>
	private IEnumerator WaitForLoadCompleteEarly()
	{
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		if (this.gc.serverPlayer)
		{
			this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
			this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
		}
		yield break;
	}

	protected override void Start()
	{
		base.Start();
		// Captured before FindPos moves the switch, because the step counts and the spot for a
		// single trap are both measured from this point.
		this.originalPosition = base.transform.position;
		// Only the server places the switch and spawns traps; in multiplayer, SpawnTrap
		// network-spawns the traps for clients.
		if (this.gc.serverPlayer)
		{
			base.StartCoroutine(this.FindPosLate());
		}
		// Outside the streaming world the collider becomes a thin strip, 0.4 by 0.16 and offset
		// upward by 0.2. Streaming levels keep the prefab's collider.
		if (!this.gc.streamingWorld)
		{
			this.objectCollider.offset = new Vector2(0f, 0.2f);
			this.objectCollider.size = new Vector2(0.4f, 0.16f);
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// When noMoreObjectActions is set, the SwitchOn action is skipped for this one call; the
		// flag is always cleared afterwards.
		if (!this.noMoreObjectActions && myAction == "SwitchOn")
		{
			this.SwitchOn(causerAgent);
		}
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// Waits for the chunk to stream in or for the level's startedSetupMore flag, and then runs
	/// FindPos once, so the tile data it probes is read only after that point.
	/// </summary>
	private IEnumerator FindPosLate()
	{
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		this.FindPos();
		yield break;
	}

	/// <summary>
	/// Counts tiles of 0.64 units from the current position to the first wall in the order E, W, N,
	/// S, and picks the axis with fewer total steps. For example, N=2 and S=3 (total 5) against E=4
	/// and W=4 (total 8) chooses north-south. UnityEngine.Random is first seeded from the level
	/// seed, the endless level number and the object ID, so the Random.Range slides below repeat
	/// for the same inputs.
	/// </summary>
	public void FindPos()
	{
		bool foundWall = false;
		if (this.gc.streamingWorld)
		{
			UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
		}
		// Each count ends on the wall tile itself, so a wall right next door gives 1. With no wall
		// found within 100 tiles, the count stops at 100.
		while (!foundWall && this.stepCountE < 100)
		{
			this.stepCountE++;
			Vector2 target = Vector2.zero;
			target = new Vector2(base.transform.position.x + (float)this.stepCountE * 0.64f, base.transform.position.y);
			if (this.gc.tileInfo.GetTileData(new Vector2(target.x, target.y)).wallMaterial != wallMaterialType.None)
			{
				foundWall = true;
			}
		}
		foundWall = false;
		while (!foundWall && this.stepCountW < 100)
		{
			this.stepCountW++;
			Vector2 target2 = Vector2.zero;
			target2 = new Vector2(base.transform.position.x - (float)this.stepCountW * 0.64f, base.transform.position.y);
			if (this.gc.tileInfo.GetTileData(new Vector2(target2.x, target2.y)).wallMaterial != wallMaterialType.None)
			{
				foundWall = true;
			}
		}
		foundWall = false;
		while (!foundWall && this.stepCountN < 100)
		{
			this.stepCountN++;
			Vector2 target3 = Vector2.zero;
			// The northward probe is offset an extra 0.08 upward; the other three directions use
			// the exact tile offset.
			target3 = new Vector2(base.transform.position.x, base.transform.position.y + (float)this.stepCountN * 0.64f + 0.08f);
			if (this.gc.tileInfo.GetTileData(new Vector2(target3.x, target3.y)).wallMaterial != wallMaterialType.None)
			{
				foundWall = true;
			}
		}
		foundWall = false;
		while (!foundWall && this.stepCountS < 100)
		{
			this.stepCountS++;
			Vector2 target4 = Vector2.zero;
			target4 = new Vector2(base.transform.position.x, base.transform.position.y - (float)this.stepCountS * 0.64f);
			if (this.gc.tileInfo.GetTileData(new Vector2(target4.x, target4.y)).wallMaterial != wallMaterialType.None)
			{
				foundWall = true;
			}
		}
		// Ties go to the north-south axis.
		if (this.stepCountN + this.stepCountS <= this.stepCountE + this.stepCountW)
		{
			this.moveNS = true;
		}
		else
		{
			this.moveNS = false;
		}
		string trapType;
		// In theme 1, a chosen axis with 4 or fewer total steps always gets a Crusher, and longer
		// ones pick between Crusher and SawBlade. Other themes pick among Crusher, DartTrap and
		// TrapDoor.
		if (this.gc.levelTheme == 1)
		{
			if (this.moveNS)
			{
				if (this.stepCountN + this.stepCountS <= 4)
				{
					trapType = "Crusher";
				}
				else
				{
					trapType = this.gc.Choose<string>("Crusher", "SawBlade", new string[0]);
				}
			}
			else if (this.stepCountE + this.stepCountW <= 4)
			{
				trapType = "Crusher";
			}
			else
			{
				trapType = this.gc.Choose<string>("Crusher", "SawBlade", new string[0]);
			}
		}
		else if (this.moveNS)
		{
			trapType = this.gc.Choose<string>("Crusher", "DartTrap", new string[]
			{
				"TrapDoor"
			});
		}
		else
		{
			trapType = this.gc.Choose<string>("Crusher", "DartTrap", new string[]
			{
				"TrapDoor"
			});
		}
		// Crusher and DartTrap always take the first branch, as does TrapDoor on a 50% roll. The
		// switch slides north by 0 to stepCountN-1 tiles, because integer Random.Range excludes
		// its upper bound; for example stepCountN=3 allows 0, 1 or 2 tiles. The trap then goes
		// toward the south wall.
		if (this.moveNS)
		{
			if (this.gc.percentChance(50) || trapType == "Crusher" || trapType == "DartTrap")
			{
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + (float)UnityEngine.Random.Range(0, this.stepCountN) * 0.64f, base.transform.position.z);
				this.SpawnTrap("S", trapType);
			}
			else
			{
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - (float)UnityEngine.Random.Range(0, this.stepCountS) * 0.64f, base.transform.position.z);
				this.SpawnTrap("N", trapType);
			}
		}
		else if (this.gc.percentChance(50))
		{
			base.transform.position = new Vector3(base.transform.position.x + (float)UnityEngine.Random.Range(0, this.stepCountE) * 0.64f, base.transform.position.y, base.transform.position.z);
			this.SpawnTrap("W", trapType);
		}
		else
		{
			base.transform.position = new Vector3(base.transform.position.x - (float)UnityEngine.Random.Range(0, this.stepCountW) * 0.64f, base.transform.position.y, base.transform.position.z);
			this.SpawnTrap("E", trapType);
		}
		// In theme 1, and in theme 2 when the trap is a Crusher, the switch calls RemoveMe after
		// spawning, leaving only the trap.
		if (this.gc.levelTheme == 1 || (this.gc.levelTheme == 2 && trapType == "Crusher"))
		{
			this.RemoveMe();
		}
	}

	/// <summary>
	/// TrapDoor spawns two traps 1.28 units either side of the switch's already-slid position,
	/// across the movement axis. Every other type spawns one trap measured from originalPosition
	/// onto the last open tile before the wall in myDir; for example stepCountE=4 places it 3 ×
	/// 0.64 = 1.92 units east. Each trap is linked back through myTraps and trapSwitch and given a
	/// depth from its y position.
	/// </summary>
	public void SpawnTrap(string myDir, string trapType)
	{
		int trapCount = 1;
		Vector3 spawnPos = Vector3.zero;
		Vector3 spawnPos2 = Vector3.zero;
		if (trapType == "TrapDoor")
		{
			trapCount = 2;
			if (myDir == "N" || myDir == "S")
			{
				spawnPos = new Vector3(base.transform.position.x + 1.28f, base.transform.position.y, base.transform.position.z);
				spawnPos2 = new Vector3(base.transform.position.x - 1.28f, base.transform.position.y, base.transform.position.z);
			}
			else if (myDir == "E" || myDir == "W")
			{
				spawnPos = new Vector3(base.transform.position.x, base.transform.position.y + 1.28f, base.transform.position.z);
				spawnPos2 = new Vector3(base.transform.position.x, base.transform.position.y - 1.28f, base.transform.position.z);
			}
		}
		else
		{
			switch (myDir)
			{
			case "N":
				spawnPos = new Vector3(this.originalPosition.x, this.originalPosition.y + (float)(this.stepCountN - 1) * 0.64f, this.originalPosition.z);
				break;
			case "S":
				// The south offset is 0.16 shorter than the matching offsets in the other three
				// directions.
				spawnPos = new Vector3(this.originalPosition.x, this.originalPosition.y - ((float)(this.stepCountS - 1) * 0.64f - 0.16f), this.originalPosition.z);
				break;
			case "E":
				spawnPos = new Vector3(this.originalPosition.x + (float)(this.stepCountE - 1) * 0.64f, this.originalPosition.y, this.originalPosition.z);
				break;
			case "W":
				spawnPos = new Vector3(this.originalPosition.x - (float)(this.stepCountW - 1) * 0.64f, this.originalPosition.y, this.originalPosition.z);
				break;
			}
		}
		for (int i = 0; i < trapCount; i++)
		{
			Vector3 currentPos = spawnPos;
			if (i == 1)
			{
				currentPos = spawnPos2;
			}
			GameObject prefab = this.gr.objectPrefabDic[trapType];
			GameObject trapObject = null;
			if (this.gc.objectPools)
			{
				trapObject = this.gc.poolsScene.SpawnObjectReal(trapType, prefab, currentPos);
			}
			else
			{
				trapObject = UnityEngine.Object.Instantiate<GameObject>(prefab, currentPos, Quaternion.Euler(0f, 0f, 0f));
			}
			ObjectReal trap = trapObject.GetComponent<ObjectReal>();
			trapObject.name = string.Concat(new object[]
			{
				trapType,
				" (",
				trap.UID,
				")"
			});
			trap.objectName = trapType;
			trap.owner = this.owner;
			trap.startingChunk = this.startingChunk;
			trap.startingChunkReal = this.startingChunkReal;
			trap.startingPosition = trap.transform.position;
			trap.transform.parent = this.gc.objectRealsNest.transform;
			trap.extraVar = this.extraVar;
			if (trapType == "TrapDoor")
			{
				trap.direction = myDir;
				// Trapdoors keep a reference back to this switch. The direction set here is
				// replaced a few lines below by the opposite of myDir.
				trap.GetComponent<TrapDoor>().switchFloor = this;
			}
			this.myTraps.Add(trap);
			// OperateCreatedTraps on clients finds the traps by this ID, since only the server
			// fills myTraps.
			trap.trapSwitch = this.objectNetID;
			// z becomes -2 plus y/1000, so objects higher on screen sit slightly further back; for
			// example y=10 gives z=-1.99.
			Vector3 position = new Vector3(trap.transform.position.x, trap.transform.position.y, -2f + trap.transform.position.y * 100f / 100000f);
			trap.transform.position = position;
			// Each trap faces opposite the wall it sits at: a trap at the north wall faces S, and
			// so on for the other directions.
			if (myDir == "N")
			{
				trap.direction = "S";
			}
			else if (myDir == "S")
			{
				trap.direction = "N";
			}
			else if (myDir == "E")
			{
				trap.direction = "W";
			}
			else if (myDir == "W")
			{
				trap.direction = "E";
			}
			// A wall-mounted trap flags its own tile and the two tiles at 0.64 and 1.28 units on
			// the side opposite its direction.
			if (trap.attachedToWall)
			{
				this.gc.tileInfo.GetTileData(trap.tr.position).isNearAttachedObject = true;
				if (trap.direction == "W")
				{
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x + 0.64f, trap.tr.position.y)).isNearAttachedObject = true;
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x + 1.28f, trap.tr.position.y)).isNearAttachedObject = true;
				}
				else if (trap.direction == "E")
				{
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x - 0.64f, trap.tr.position.y)).isNearAttachedObject = true;
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x - 1.28f, trap.tr.position.y)).isNearAttachedObject = true;
				}
				else if (trap.direction == "S")
				{
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x, trap.tr.position.y + 0.64f)).isNearAttachedObject = true;
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x, trap.tr.position.y + 1.28f)).isNearAttachedObject = true;
				}
				else if (trap.direction == "N")
				{
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x, trap.tr.position.y - 0.64f)).isNearAttachedObject = true;
					this.gc.tileInfo.GetTileData(new Vector2(trap.tr.position.x, trap.tr.position.y - 1.28f)).isNearAttachedObject = true;
				}
			}
			// Pooled objects are spawned with their NetworkIdentity assetId passed explicitly;
			// instantiated ones use the plain overload.
			if (this.gc.multiplayerMode && this.gc.serverPlayer)
			{
				if (this.gc.objectPools)
				{
					NetworkServer.Spawn(trap.gameObject, trap.gameObject.GetComponent<NetworkIdentity>().assetId);
				}
				else
				{
					NetworkServer.Spawn(trap.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Only the first call does anything: it applies pathing tag 0 to the helper, swaps the sprite
	/// and plays the sound, with an invalid source ID when there is no agent. It does not fire
	/// traps; OperateCreatedTraps does that.
	/// </summary>
	public void SwitchOn(Agent myAgent)
	{
		if (!this.switchOn)
		{
			this.switchOn = true;
			this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
			this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
			base.SetObjectSprite("SwitchFloorOn");
			NetworkInstanceId sourceNetID = NetworkInstanceId.Invalid;
			if (myAgent != null)
			{
				sourceNetID = myAgent.objectNetID;
			}
			this.gc.audioHandler.Play(this, "FloorTrap", sourceNetID);
		}
	}

	/// <summary>
	/// An agent already standing on the switch counts as a new touch only in the frame it lands, so
	/// landing on the switch triggers it just as walking onto it does.
	/// </summary>
	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideStay(collidingObject, isTrigger);
		if (collidingObject.isAgent && collidingObject.playfieldObjectAgent.justLandedFrame)
		{
			this.ObjectCollide(collidingObject, isTrigger);
		}
	}

	/// <summary>
	/// Only a touch while the switch is off has any effect. A non-agent object fires the traps with
	/// no causing agent.
	/// </summary>
	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (!this.switchOn)
		{
			if (collidingObject.playfieldObjectType == "Agent")
			{
				this.OperateCreatedTraps((Agent)collidingObject);
				return;
			}
			this.OperateCreatedTraps(null);
		}
	}

	/// <summary>
	/// Sends the SwitchOn action for this switch through the agent's objectMult, then turns the
	/// switch on locally. The server fires each active trap in myTraps, logging and skipping any
	/// entry whose access throws. Clients instead scan every ObjectReal for a trapSwitch equal to
	/// this switch's network ID.
	/// </summary>
	public void OperateCreatedTraps(Agent myAgent)
	{
		if (myAgent != null)
		{
			myAgent.objectMult.ObjectAction(this.objectNetID, "SwitchOn");
		}
		this.SwitchOn(myAgent);
		if (this.gc.serverPlayer)
		{
			for (int i = 0; i < this.myTraps.Count; i++)
			{
				try
				{
					if (this.myTraps[i].gameObject.activeSelf)
					{
						this.myTraps[i].Trap(myAgent);
					}
				}
				catch
				{
					Debug.LogError("OperateCreatedTraps Error (missing GameObject): " + this.myTraps[i]);
				}
			}
			return;
		}
		for (int j = 0; j < this.gc.objectRealList.Count; j++)
		{
			if (this.gc.objectRealList[j].trapSwitch == this.objectNetID)
			{
				this.gc.objectRealList[j].Trap(myAgent);
			}
		}
	}

	public SwitchFloor()
	{
	}

	/// <summary>
	/// Backed by ora.bool1; RevertAllVars, SwitchOn and the world-data methods all read and write
	/// the on state through this property.
	/// </summary>
	public bool switchOn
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
	/// True when FindPos chose the north-south axis for the slide and the trap.
	/// </summary>
	public bool moveNS;

	/// <summary>
	/// Tiles from the unslid position to the first wall, counting the wall tile itself; the count
	/// is at most 100.
	/// </summary>
	public int stepCountN;

	public int stepCountS;

	public int stepCountE;

	public int stepCountW;

	/// <summary>
	/// Position at Start, before FindPos slides the switch; SpawnTrap measures single traps from
	/// here.
	/// </summary>
	public Vector3 originalPosition;

	/// <summary>
	/// Filled only on the server by SpawnTrap; clients locate their traps through trapSwitch
	/// instead.
	/// </summary>
	public List<ObjectReal> myTraps = new List<ObjectReal>();
}
