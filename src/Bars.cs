/*
 * Places prison-style bars as a wall tile that blocks movement but lets bullets through and can
 * work as a counter. StartLate waits for the chunk or level, then marks the tile as a bars wall
 * and removes a duplicate on the same spot. It picks a vertical or horizontal shape from its
 * neighbours and records the nearest agent as the counter agent, whose network id is synced so
 * clients can resolve it. Interact passes a player's use of the bars to that agent. Destroying the
 * bars clears the tile and releases linked prison doors.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class Bars : ObjectReal
{
	/// <summary>
	/// Network id of the counter agent, kept in the synced record so clients can find the same
	/// agent; Invalid means there is none.
	/// </summary>
	public NetworkInstanceId counterAgentID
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

	public void SetVars()
	{
		this.colliderSize = "Wide";
		this.noLight = true;
		this.interactable = false;
		this.bulletsCanPass = true;
		// Damage does not accumulate, and the threshold is 30.
		this.damageAccumulates = false;
		this.damageThreshold = 30;
		this.cantMakeFollowersAttack = true;
		this.fireProof = true;
		this.collidersDontDisappear = true;
		this.customShadow = true;
		this.mouseable = false;
		this.simpleObject = true;
		this.objectWall = true;
		this.noStrikesIfDestroyed = true;
		this.alwaysVisibleRogueVision = true;
		this.customShadowLate = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Recycled bars forget their counter agent.
		if (this.counterAgentID != NetworkInstanceId.Invalid)
		{
			this.counterAgentID = NetworkInstanceId.Invalid;
		}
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
		base.StartCoroutine(this.StartLate());
	}

	private IEnumerator StartLate()
	{
		// Waits for the chunk, or for level setup to reach startedSetupMore4, before reading
		// neighbouring tiles.
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadLevel.startedSetupMore4)
			{
				yield return null;
			}
		}
		this.gc.tileInfo.GetTileData(this.tr.position).wallSide = wallSideType.Bars;
		this.gc.tileInfo.GetTileData(this.tr.position).wallMaterial = wallMaterialType.Bars;
		GameObject overlappingObject = this.gc.tileInfo.IsOverlappingObject(this.tr.position, "ObjectReal", "Bars");
		bool isDuplicate = false;
		// With two sets of bars on one tile, the one that finds the other removes itself and skips
		// the rest of setup.
		if (overlappingObject != null && overlappingObject != base.gameObject)
		{
			isDuplicate = true;
			this.RemoveMe();
		}
		if (!isDuplicate)
		{
			// Shadow removal is only tried for bars not facing E or W.
			if (this.direction != "E" && this.direction != "W")
			{
				base.StartCoroutine(this.RemoveShadowNearHole());
			}
			if (!this.gc.streamingWorld)
			{
				// The checks run in order and the first match wins. Bars above or below give
				// vertical; bars left or right give horizontal, so a row stays horizontal even
				// next to a wall. Then a wall above or below, or an E/W facing, gives vertical,
				// and otherwise horizontal. Vertical means BarsNS20, a 0.24 by 0.64 collider and a
				// 0.24 lift; horizontal means 0.64 by 0.2, raised 0.02.
				if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Bars") || this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Bars"))
				{
					this.SetObjectSprite("BarsNS20");
					if (this.objectCollider.offset != Vector2.zero)
					{
						this.objectCollider.offset = Vector2.zero;
					}
					if (this.objectCollider.size != new Vector2(0.24f, 0.64f))
					{
						this.objectCollider.size = new Vector2(0.24f, 0.64f);
					}
					if (!this.gc.streamingWorld)
					{
						base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
					}
				}
				else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Bars") || this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Bars"))
				{
					this.objectCollider.offset = new Vector2(0f, 0.02f);
					if (this.objectCollider.size != new Vector2(0.64f, 0.2f))
					{
						this.objectCollider.size = new Vector2(0.64f, 0.2f);
					}
				}
				else if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "Wall") || this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "Wall"))
				{
					this.SetObjectSprite("BarsNS20");
					if (this.objectCollider.offset != Vector2.zero)
					{
						this.objectCollider.offset = Vector2.zero;
					}
					if (this.objectCollider.size != new Vector2(0.24f, 0.64f))
					{
						this.objectCollider.size = new Vector2(0.24f, 0.64f);
					}
					if (!this.gc.streamingWorld)
					{
						base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
					}
				}
				else if (this.direction == "E" || this.direction == "W")
				{
					this.SetObjectSprite("BarsNS20");
					if (this.objectCollider.offset != Vector2.zero)
					{
						this.objectCollider.offset = Vector2.zero;
					}
					if (this.objectCollider.size != new Vector2(0.24f, 0.64f))
					{
						this.objectCollider.size = new Vector2(0.24f, 0.64f);
					}
					if (!this.gc.streamingWorld)
					{
						base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
					}
				}
				else
				{
					if (this.objectCollider.offset != new Vector2(0f, 0.02f))
					{
						this.objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (this.objectCollider.size != new Vector2(0.64f, 0.2f))
					{
						this.objectCollider.size = new Vector2(0.64f, 0.2f);
					}
				}
			}
			// Records the collider shape chosen above as the starting shape.
			if (this.startingBoxColliderOffset != this.objectCollider.offset)
			{
				this.startingBoxColliderOffset = this.objectCollider.offset;
			}
			if (this.startingBoxColliderSize != this.objectCollider.size)
			{
				this.startingBoxColliderSize = this.objectCollider.size;
			}
			// The first agent within 0.74 becomes counterAgent, and its network id is stored for
			// clients.
			this.counterAgent = null;
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				if (Vector2.Distance(this.tr.position, agent.tr.position) < 0.74f)
				{
					this.counterAgent = agent;
					this.counterAgentID = agent.GetComponent<NetworkIdentity>().netId;
					break;
				}
			}
			// A client holding an id resolves the agent by polling, since that agent may not exist
			// locally yet.
			if (!this.gc.serverPlayer && this.counterAgentID != NetworkInstanceId.Invalid)
			{
				base.StartCoroutine(this.WaitForCounterAgentSpawn());
			}
			if (!this.gc.streamingWorld)
			{
				this.AdjustZ();
			}
		}
		yield break;
	}

	private IEnumerator RemoveShadowNearHole()
	{
		// Waits for the chunk, or for the whole level to finish loading, before checking the tile
		// below.
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		// Deletes the custom shadow when the tile one step below (0.64 down) is a hole.
		if (this.gc.tileInfo.GetTileData(new Vector3(this.tr.position.x, this.tr.position.y - 0.64f, 0f)).hole && this.objectShadowCustom != null)
		{
			UnityEngine.Object.Destroy(this.objectShadowCustom.gameObject);
		}
		yield break;
	}

	private IEnumerator WaitForCounterAgentSpawn()
	{
		// Looks the id up every 0.1 seconds and keeps polling for as long as the agent is missing
		// locally.
		bool counterAgentSpawned = false;
		do
		{
			GameObject gameObject = ClientScene.FindLocalObject(this.counterAgentID);
			if (gameObject != null)
			{
				this.counterAgent = gameObject.GetComponent<Agent>();
				counterAgentSpawned = true;
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (!counterAgentSpawned);
		yield break;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// The bars act as a counter. Using them always ends their own interaction. If the counter
		// agent is within 0.84 and the user may interact with it, the interaction is handed to
		// that agent as a far, counter interaction. With no counter agent, a distant one or a
		// refused check, nothing else happens.
		if (this.counterAgent != null)
		{
			if (Vector2.Distance(this.tr.position, this.counterAgent.tr.position) < 0.84f)
			{
				this.StopInteraction();
				Agent counterAgent = this.counterAgent;
				if (agent.interactionHelper.CanInteractWithAgent(counterAgent))
				{
					agent.interactionHelper.interactionObject = counterAgent.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					agent.interactionHelper.clientInteracting = true;
					counterAgent.Interact(agent);
					return;
				}
			}
			else
			{
				this.StopInteraction();
				return;
			}
		}
		else
		{
			this.StopInteraction();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of 30 or more destroys the bars.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (this.destroying)
		{
			return;
		}
		// Clears the tile's wall material and minimap cell, then destroys doors and windows beside
		// the wall.
		TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
		tileData.wallMaterial = wallMaterialType.None;
		this.gc.minimap.UpdateMiniMapTile(tileData.posX, tileData.posY);
		this.gc.tileInfo.DestroyDoorsWindowsNearWalls(this.tr.position.x, this.tr.position.y, this.lastHitByAgent);
		base.DestroyMe(damagerObject);
		// Locked doors in the same chunk linked by prisonObject are marked prisonWallDown. A door
		// not yet down with a positive prisonObject is first freed, credited to lastHitByAgent.
		for (int i = 0; i < this.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = this.gc.objectRealList[i];
			if (objectReal.objectName == "Door")
			{
				Door door = (Door)objectReal;
				if (door.locked && door.prisonDoor == this.prisonObject && door.startingChunk == this.startingChunk)
				{
					if (door.prisonObject > 0 && !door.prisonWallDown)
					{
						Door.freerAgent = this.lastHitByAgent;
						door.FreeFromPrison("Wall");
					}
					door.prisonWallDown = true;
				}
			}
		}
	}
}
