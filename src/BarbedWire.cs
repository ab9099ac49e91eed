/*
 * Places barbed wire as a wall-like hazard that hurts agents who touch it and breaks under heavy
 * hits. After its chunk or level is ready, StartLate marks the tile as a barbed-wire wall and
 * removes a duplicate wire on the same spot. It then chooses a vertical or horizontal shape from
 * its neighbours and records the agent standing at it. Collisions call MyCollision, which decides
 * which machine may hurt an agent and throttles repeat hits. Destroying the wire clears the tile's
 * wall material and releases prison doors tied to it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class BarbedWire : ObjectReal
{
	/// <summary>
	/// Bullets pass through it, it has a hazardDamage of 5, it is fire-proof, and it cannot be
	/// clicked or interacted with.
	/// </summary>
	public void SetVars()
	{
		this.colliderSize = "Wide";
		this.noLight = true;
		this.interactable = false;
		this.bulletsCanPass = true;
		this.damageAccumulates = true;
		this.damageThreshold = 15;
		this.hazardDamage = 5;
		this.damageOnTouch = true;
		this.cantMakeFollowersAttack = true;
		this.fireProof = true;
		this.collidersDontDisappear = true;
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
		// Waits for the chunk to stream in or, in a normal level, for setup to reach
		// startedSetupMore4, so the tile queries below see their neighbours in place.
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
		// Marks the tile as a bars-style wall side with barbed-wire material; DestroyMe clears the
		// material again.
		this.gc.tileInfo.GetTileData(this.tr.position).wallSide = wallSideType.Bars;
		this.gc.tileInfo.GetTileData(this.tr.position).wallMaterial = wallMaterialType.BarbedWire;
		GameObject overlappingObject = this.gc.tileInfo.IsOverlappingObject(this.tr.position, "ObjectReal", "BarbedWire");
		bool isDuplicate = false;
		// With two wires on one tile, the one that finds the other removes itself and skips the
		// rest of setup.
		if (overlappingObject != null && overlappingObject != base.gameObject)
		{
			isDuplicate = true;
			this.RemoveMe();
		}
		if (!isDuplicate)
		{
			// Orientation is decided only in non-streaming levels by looking one tile (0.64) up
			// and down. A wall or another wire there, or an E/W facing, gives sprite
			// BarbedWireNS20 with a 0.24 by 0.64 collider lifted 0.24. Otherwise the wire stays
			// horizontal with a 0.64 by 0.2 collider raised 0.02.
			if (!this.gc.streamingWorld)
			{
				if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "Wall") || this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "Wall"))
				{
					this.SetObjectSprite("BarbedWireNS20");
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
				else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "BarbedWire") || this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "BarbedWire"))
				{
					this.SetObjectSprite("BarbedWireNS20");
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
					this.SetObjectSprite("BarbedWireNS20");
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
			this.startingBoxColliderOffset = this.objectCollider.offset;
			this.startingBoxColliderSize = this.objectCollider.size;
			// The first agent in agentList within 0.74 becomes counterAgent; if none is that
			// close, it stays null.
			this.counterAgent = null;
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				if (Vector2.Distance(this.tr.position, agent.tr.position) < 0.74f)
				{
					this.counterAgent = agent;
					break;
				}
			}
			if (!this.gc.streamingWorld)
			{
				this.AdjustZ();
			}
		}
		yield break;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Any single hit of 15 or more destroys the wire.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		this.MyCollision(collidingObject);
	}

	public void MyCollision(PlayfieldObject collidingObject)
	{
		// Each agent is handled on one machine only. A mind-controlled agent is skipped unless its
		// controller is local. Otherwise the server handles non-player agents and its own player,
		// and a client handles only its local agents.
		if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			// recentlyHitAgents, filled for 0.1 seconds after each hit, keeps the same agent from
			// being hurt on every contact frame.
			if (this.gc.recentlyHitAgents.Contains(agent))
			{
				return;
			}
			if (agent.oma.mindControlled)
			{
				if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
				{
					return;
				}
			}
			else
			{
				if (this.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
				{
					return;
				}
				if (!this.gc.serverPlayer && !agent.localPlayer)
				{
					return;
				}
			}
			// Only players and bouncy, mind-controlled or confused agents are hurt. Object,
			// vanished, ghost, dead and hologram agents are skipped. Bouncy agents take damage but
			// no knockback.
			if (!agent.objectAgent && !agent.disappeared && !agent.ghost && !agent.dead && !agent.hologram && (agent.isPlayer != 0 || agent.bouncy || agent.oma.mindControlled || agent.confused))
			{
				if (!this.gc.serverPlayer && agent.oma.mindControlled)
				{
					// On a client, a hit on a mind-controlled agent is credited to the local
					// player.
					agent.justHitByAgentClientMindControl = this.gc.playerAgent;
				}
				agent.Damage(this);
				if (!agent.bouncy)
				{
					agent.movement.KnockBack(base.gameObject, 40f, this);
				}
				this.gc.audioHandler.Play(agent, "MeleeHitAgentCutSmallClients");
				this.gc.StartCoroutine(this.gc.RecentlyHitAgent(agent, 0.1f));
				return;
			}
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
		// Every locked door in the same chunk whose prisonDoor matches this wire's prisonObject is
		// marked prisonWallDown. A door with a positive prisonObject that is not down yet is first
		// freed, credited to lastHitByAgent; the flag stops it being freed twice.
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
