/*
 * Fits each counter piece to its neighbours. It checks for other counters one tile (0.64 units)
 * away on each side and picks a matching end, straight or corner sprite. It also resizes the box
 * collider and, in a streaming world, moves the object to the pool variant named after that
 * collider shape. The server then links the counter to the agent standing behind it, and clients
 * wait for that agent's network object to spawn. Interaction with the counter is passed on to that
 * agent. When a counter is destroyed, each neighbouring counter runs its sprite selection again
 * and is marked for saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;
using UnityEngine.UI;
using Rewired;

public class Counter : ObjectReal
{
	public bool setFirstSprite;
	public bool changedSprite;
	public string modifiedCounterSprite;

	/// <summary>
	/// The linked agent's network id is kept in the ora object's first id slot rather than in a
	/// field here, and writes go through its Network-prefixed setter. Invalid means no agent is
	/// linked.
	/// </summary>
	public NetworkInstanceId counterAgentID
    {
		get {return this.ora.networkInstanceId1; }
        set { this.ora.NetworknetworkInstanceId1 = value; }
    }

	/// <summary>
	/// Shared by Awake and RecycleAwake, so a fresh object and a recycled one get the same flags. A
	/// single hit needs at least 30 damage to break the counter (see DamagedObject).
	/// </summary>
	public void SetVars()
	{
		noLight = true;
		mouseable = false;
		bulletsCanPass = true;
		noInterest = true;
		damageThreshold = 30;
		customShadow = true;
		customShadowLate = true;
	}

	/// <summary>
	/// Clears the per-instance counter state so a reused object starts unlinked, with no sprite
	/// chosen and no saved sprite override. The next SetCounterSprite call is then treated as a
	/// first call again.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (counterAgentID != NetworkInstanceId.Invalid)
        {
            counterAgentID = NetworkInstanceId.Invalid;
        }
		this.setFirstSprite = false;
		this.changedSprite = false;
		this.modifiedCounterSprite = "";
	}

	/// <summary>
	/// A counter whose sprite was changed by a neighbour's destruction is written to streaming
	/// storage even if nothing else about it changed. Otherwise it uses the base class's save
	/// check.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (this.streamingModified || this.changedSprite)
		{
			this.gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	/// <summary>
	/// Stores the pool variant name in stringList, read back from the collider shape:
	/// (0,0.02)/(0.64,0.12) gives Counter, (0,0)/(0.36,0.12) gives CounterB, (0,0)/(0.36,0.64)
	/// gives CounterC, (0,-0.1)/(0.36,0.36) gives CounterD and (0,0.12)/(0.36,0.32) gives CounterE.
	/// Any other shape falls back to Counter. The exact sprite name goes in stringList2.
	/// </summary>
	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		
		// Vector2 equality in Unity is approximate, so small float drift in the collider values
		// still matches these shapes.
		if (objectCollider.offset == new Vector2(0f, 0.02f) && objectCollider.size == new Vector2(0.64f, 0.12f))
		{
			worldData.stringList[elementPosition] = "Counter";
		}
		else if (objectCollider.offset == new Vector2(0f, 0f) && objectCollider.size == new Vector2(0.36f, 0.12f))
		{
			worldData.stringList[elementPosition] = "CounterB";
		}
		else if (objectCollider.offset == new Vector2(0f, 0f) && objectCollider.size == new Vector2(0.36f, 0.64f))
		{
			worldData.stringList[elementPosition] = "CounterC";
		}
		else if (objectCollider.offset == new Vector2(0f, -0.1f) && objectCollider.size == new Vector2(0.36f, 0.36f))
		{
			worldData.stringList[elementPosition] = "CounterD";
		}
		else if (objectCollider.offset == new Vector2(0f, 0.12f) && objectCollider.size == new Vector2(0.36f, 0.32f))
		{
			worldData.stringList[elementPosition] = "CounterE";
		}
		else
		{
			worldData.stringList[elementPosition] = "Counter";
		}
		
		worldData.stringList2[elementPosition] = this.spr.CurrentSprite.name;
	}

	/// <summary>
	/// The saved sprite name becomes modifiedCounterSprite. In a streaming world, SetCounterSprite
	/// applies that name directly instead of checking neighbours again.
	/// </summary>
	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.modifiedCounterSprite = worldData.stringList2[elementPosition];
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

	/// <summary>
	/// Neighbour checks need the surrounding counters to exist. A server in a streaming world
	/// therefore waits until this object's starting chunk is loaded. Every other case, including
	/// clients, waits for the level setup flag.
	/// </summary>
	private IEnumerator StartLate()
	{
		if (gc.streamingWorld && gc.serverPlayer)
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
		// Only the server works out the sprite and the linked agent. A client sets its own sprite
		// only when it got no starting sprite from the server. It resolves the agent only if the
		// server has already sent a valid id.
		if (gc.serverPlayer)
		{
			SetCounterSprite();
			StartCoroutine(FindCounterAgent());
		}
		else
		{
			if (startingObjectSprite == "" || startingObjectSprite == null)
			{
				StartCoroutine(SetCounterDelay());
			}

			if (counterAgentID != NetworkInstanceId.Invalid)
			{
				StartCoroutine(WaitForCounterAgentSpawn());
			}
		}
	}

	/// <summary>
	/// Waits one frame and then links the first agent in gc.agentList closer than 0.74 units. That
	/// agent must have an owner id above zero, except in the Tutorial level, where any nearby agent
	/// qualifies. If none is found, counterAgent stays null and the stored id is left as it was.
	/// </summary>
	private IEnumerator FindCounterAgent()
	{
		yield return null;
		counterAgent = null;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent component = gc.agentList[i];
			if (Vector2.Distance(tr.position, component.tr.position) < 0.74f)
			{
				if (component.ownerID > 0 || gc.levelType == "Tutorial")
				{
					counterAgent = component;
					counterAgentID = component.GetComponent<NetworkIdentity>().netId;
					// Owned office drones, clerks and cops standing at a counter are given Guard
					// as their default goal.
					if ((component.agentName == "OfficeDrone" || component.agentName == "Clerk" || component.agentName == "Cop") && component.ownerID > 0)
					{
						component.SetDefaultGoal("Guard");
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Polls every 0.1 seconds until the client has a local object for the stored network id, then
	/// caches its Agent component. It keeps polling for as long as that object is missing.
	/// </summary>
	private IEnumerator WaitForCounterAgentSpawn()
	{
		bool counterAgentSpawned = false;
		while (!counterAgentSpawned)
		{
			GameObject gameObject = ClientScene.FindLocalObject(counterAgentID);
			if (gameObject != null)
			{
				this.counterAgent = gameObject.GetComponent<Agent>();
				counterAgentSpawned = true;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Passes the interaction on to the linked agent when it is within 0.84 units, slightly more
	/// than the 0.74 used to find it, so an agent that has drifted a little still counts. The
	/// counter's own interaction is stopped in every case. The forwarded call points the
	/// interaction at the agent's sprite and marks it as a far, across-the-counter interaction. If
	/// the helper refuses the agent, nothing further happens.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (counterAgent != null)
		{
			if (Vector2.Distance(tr.position, counterAgent.tr.position) < 0.84f)
			{
				StopInteraction();
				Agent component = counterAgent;
				if (agent.interactionHelper.CanInteractWithAgent(component))
				{
					agent.interactionHelper.interactionObject = component.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					agent.interactionHelper.clientInteracting = true;
					component.Interact(agent);
				}
			}
			else
			{
				StopInteraction();
			}
		}
		else
		{
			StopInteraction();
		}
	}

	/// <summary>
	/// Used by clients. In a streaming world it waits for the starting chunk. Otherwise it waits
	/// for a later setup flag than the one StartLate waits on, then picks the sprite.
	/// </summary>
	private IEnumerator SetCounterDelay()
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
			while (!gc.loadLevel.startedSetupMore4)
			{
				yield return null;
			}
		}
		SetCounterSprite();
	}

	/// <summary>
	/// Breaking needs a single hit of at least damageThreshold. Smaller hits only get the base
	/// class's damage handling and do not add up toward it. In the Tutorial level, breaking a
	/// counter also reports the break to the tutorial.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			DestroyMe(damagerObject);
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.BreakOwned();
			}
		}
	}

	/// <summary>
	/// Maps the current and target collider shapes to pool variant names, using the same table as
	/// SaveWorldData, and asks the scene pools to move this object between the two pools. A shape
	/// not in the table maps to Counter. Callers pass the collider's present values, so they must
	/// call this before overwriting the collider.
	/// </summary>
	public void RePoolObject(Vector2 originalOffset, Vector2 originalSize, Vector2 newOffset, Vector2 newSize)
	{
		string text = "Counter";
		string text2 = "Counter";
		if (originalOffset == new Vector2(0f, 0.02f) && originalSize == new Vector2(0.64f, 0.12f))
		{
			text = "Counter";
		}
		else if (originalOffset == new Vector2(0f, 0f) && originalSize == new Vector2(0.36f, 0.12f))
		{
			text = "CounterB";
		}
		else if (originalOffset == new Vector2(0f, 0f) && originalSize == new Vector2(0.36f, 0.64f))
		{
			text = "CounterC";
		}
		else if (originalOffset == new Vector2(0f, -0.1f) && originalSize == new Vector2(0.36f, 0.36f))
		{
			text = "CounterD";
		}
		else if (originalOffset == new Vector2(0f, 0.12f) && originalSize == new Vector2(0.36f, 0.32f))
		{
			text = "CounterE";
		}
		if (newOffset == new Vector2(0f, 0.02f) && newSize == new Vector2(0.64f, 0.12f))
		{
			text2 = "Counter";
		}
		else if (newOffset == new Vector2(0f, 0f) && newSize == new Vector2(0.36f, 0.12f))
		{
			text2 = "CounterB";
		}
		else if (newOffset == new Vector2(0f, 0f) && newSize == new Vector2(0.36f, 0.64f))
		{
			text2 = "CounterC";
		}
		else if (newOffset == new Vector2(0f, -0.1f) && newSize == new Vector2(0.36f, 0.36f))
		{
			text2 = "CounterD";
		}
		else if (newOffset == new Vector2(0f, 0.12f) && newSize == new Vector2(0.36f, 0.32f))
		{
			text2 = "CounterE";
		}
		gc.poolsScene.TransferObjectRealPool(this, text, text2);
	}

	/// <summary>
	/// Picks the sprite and collider from which of the four tiles 0.64 units away hold a counter.
	/// The checks run in this order: a saved sprite name, no neighbours, east plus west, north plus
	/// south, then the four corner pairs, then a single neighbour on the east, west, north or south
	/// side. The first match wins. In a streaming world, the first call only sets the sprite.
	/// Collider, position and pool changes wait until setFirstSprite is true, which happens at the
	/// end of the first call.
	/// </summary>
	public void SetCounterSprite()
	{
		if (gc.streamingWorld && this.modifiedCounterSprite != "" && this.modifiedCounterSprite != null)
		{
			this.SetObjectSprite(this.modifiedCounterSprite);
			Debug.LogError("MOD: " + this.modifiedCounterSprite);
		}
		else if (!gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && 
			!gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter") && 
			!gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter") && 
			!gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			if (this.spr.CurrentSprite.name == "CounterEW" || this.spr.CurrentSprite.name == "CounterEWEndE" || this.spr.CurrentSprite.name == "CounterEWEndW")
			{
				this.SetObjectSprite("CounterEWEndEW");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.02f))
					{
						objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (objectCollider.size != new Vector2(0.64f, 0.12f))
					{
						objectCollider.size = new Vector2(0.64f, 0.12f);
					}
				}
			}
			// Wall-end sprites get the wall version of the piece capped at both ends.
			if (this.spr.CurrentSprite.name == "CounterEWEndEWall" || this.spr.CurrentSprite.name == "CounterEWEndWWall")
			{
				this.SetObjectSprite("CounterEWEndEWWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.02f))
					{
						objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (objectCollider.size != new Vector2(0.64f, 0.12f))
					{
						objectCollider.size = new Vector2(0.64f, 0.12f);
					}
				}
			}
			else if (this.spr.CurrentSprite.name == "CounterNS" || this.spr.CurrentSprite.name == "CounterNSEndN" || this.spr.CurrentSprite.name == "CounterNSEndS")
			{
				this.SetObjectSprite("CounterNSEndNS");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.36f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0f))
					{
						objectCollider.offset = new Vector2(0f, 0f);
					}
					if (objectCollider.size != new Vector2(0.36f, 0.12f))
					{
						objectCollider.size = new Vector2(0.36f, 0.12f);
					}
				}
			}
			else if (this.spr.CurrentSprite.name == "CounterNSEndNWall" || this.spr.CurrentSprite.name == "CounterNSEndSWall")
			{
				this.SetObjectSprite("CounterNSEndNSWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.36f, 0.64f));
					}
					if (objectCollider.offset != new Vector2(0f, 0f))
					{
						objectCollider.offset = new Vector2(0f, 0f);
					}
					if (objectCollider.size != new Vector2(0.36f, 0.64f))
					{
						objectCollider.size = new Vector2(0.36f, 0.64f);
					}
				}
			}
			else
			{
				this.SetObjectSprite("CounterEWEndEW");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.02f))
					{
						objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (objectCollider.size != new Vector2(0.64f, 0.12f))
					{
						objectCollider.size = new Vector2(0.64f, 0.12f);
					}
				}
			}
			// The custom shadow takes the sprite name with "Shadow" appended, so every counter
			// sprite needs a matching shadow sprite.
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.SetSprite(this.spr.GetSpriteIdByName(this.spr.CurrentSprite.name + "Shadow"));
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterEW");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.02f))
				{
					objectCollider.offset = new Vector2(0f, 0.02f);
				}
				if (objectCollider.size != new Vector2(0.64f, 0.12f))
				{
					objectCollider.size = new Vector2(0.64f, 0.12f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterNS");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.36f, 0.64f));
				}
				if (objectCollider.offset != new Vector2(0f, 0f))
				{
					objectCollider.offset = new Vector2(0f, 0f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.64f))
				{
					objectCollider.size = new Vector2(0.36f, 0.64f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterNW");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, -0.1f), new Vector2(0.36f, 0.36f));
				}
				if (objectCollider.offset != new Vector2(0f, -0.1f))
				{
					objectCollider.offset = new Vector2(0f, -0.1f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.36f))
				{
					objectCollider.size = new Vector2(0.36f, 0.36f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterNE");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, -0.1f), new Vector2(0.36f, 0.36f));
				}
				if (objectCollider.offset != new Vector2(0f, -0.1f))
				{
					objectCollider.offset = new Vector2(0f, -0.1f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.36f))
				{
					objectCollider.size = new Vector2(0.36f, 0.36f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterSW");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.12f), new Vector2(0.36f, 0.32f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.12f))
				{
					objectCollider.offset = new Vector2(0f, 0.12f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.32f))
				{
					objectCollider.size = new Vector2(0.36f, 0.32f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterSE");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.12f), new Vector2(0.36f, 0.32f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.12f))
				{
					objectCollider.offset = new Vector2(0f, 0.12f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.32f))
				{
					objectCollider.size = new Vector2(0.36f, 0.32f);
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterEWEndW");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.02f))
				{
					objectCollider.offset = new Vector2(0f, 0.02f);
				}
				if (objectCollider.size != new Vector2(0.64f, 0.12f))
				{
					objectCollider.size = new Vector2(0.64f, 0.12f);
				}
			}
			// The sprite and collider are set before the wall test and overwritten if it succeeds.
			// Both settings use the same collider shape, so the second pool transfer maps Counter
			// to Counter.
			if (gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x - 0.48f, this.tr.position.y), "Wall"))
			{
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					this.tr.position = new Vector3(this.tr.position.x - 0.06f, this.tr.position.y, this.tr.position.z);
				}
				this.SetObjectSprite("CounterEWEndWWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.02f))
					{
						objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (objectCollider.size != new Vector2(0.64f, 0.12f))
					{
						objectCollider.size = new Vector2(0.64f, 0.12f);
					}
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterEWEndE");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.02f))
				{
					objectCollider.offset = new Vector2(0f, 0.02f);
				}
				if (objectCollider.size != new Vector2(0.64f, 0.12f))
				{
					objectCollider.size = new Vector2(0.64f, 0.12f);
				}
			}
			if (gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x + 0.48f, this.tr.position.y), "Wall"))
			{
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					this.tr.position = new Vector3(this.tr.position.x + 0.06f, this.tr.position.y, this.tr.position.z);
				}
				this.SetObjectSprite("CounterEWEndEWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.02f), new Vector2(0.64f, 0.12f));
					}
					if (objectCollider.offset != new Vector2(0f, 0.02f))
					{
						objectCollider.offset = new Vector2(0f, 0.02f);
					}
					if (objectCollider.size != new Vector2(0.64f, 0.12f))
					{
						objectCollider.size = new Vector2(0.64f, 0.12f);
					}
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterNSEndS");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0.12f), new Vector2(0.36f, 0.32f));
				}
				if (objectCollider.offset != new Vector2(0f, 0.12f))
				{
					objectCollider.offset = new Vector2(0f, 0.12f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.32f))
				{
					objectCollider.size = new Vector2(0.36f, 0.32f);
				}
			}
			if (gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "Wall"))
			{
				this.SetObjectSprite("CounterNSEndSWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.36f, 0.64f));
					}
					if (objectCollider.offset != new Vector2(0f, 0f))
					{
						objectCollider.offset = new Vector2(0f, 0f);
					}
					if (objectCollider.size != new Vector2(0.36f, 0.64f))
					{
						objectCollider.size = new Vector2(0.36f, 0.64f);
					}
				}
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			this.SetObjectSprite("CounterNSEndN");
			if (!gc.streamingWorld || this.setFirstSprite)
			{
				if (gc.streamingWorld)
				{
					RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, -0.1f), new Vector2(0.36f, 0.36f));
				}
				if (objectCollider.offset != new Vector2(0f, -0.1f))
				{
					objectCollider.offset = new Vector2(0f, -0.1f);
				}
				if (objectCollider.size != new Vector2(0.36f, 0.36f))
				{
					objectCollider.size = new Vector2(0.36f, 0.36f);
				}
			}
			if (gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "Wall"))
			{
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.06f, this.tr.position.z);
				}
				this.SetObjectSprite("CounterNSEndNWall");
				if (!gc.streamingWorld || this.setFirstSprite)
				{
					if (gc.streamingWorld)
					{
						RePoolObject(objectCollider.offset, objectCollider.size, new Vector2(0f, 0f), new Vector2(0.36f, 0.64f));
					}
					if (objectCollider.offset != new Vector2(0f, 0f))
					{
						objectCollider.offset = new Vector2(0f, 0f);
					}
					if (objectCollider.size != new Vector2(0.36f, 0.64f))
					{
						objectCollider.size = new Vector2(0.36f, 0.64f);
					}
				}
			}
		}
		if (this.setFirstSprite || (!gc.serverPlayer && gc.loadComplete) || (this.modifiedCounterSprite != "" || this.modifiedCounterSprite != null))
		{
			// The plain shadow mirrors the counter sprite itself. The custom shadow again uses the
			// "Shadow"-suffixed name.
			if (this.objectShadow != null)
			{
				this.objectShadow.SetSprite(this.spr.GetSpriteIdByName(this.spr.CurrentSprite.name));
			}
			if (this.objectShadowCustom != null)
			{
				this.objectShadowCustom.SetSprite(this.spr.GetSpriteIdByName(this.spr.CurrentSprite.name + "Shadow"));
			}
		}	
		// The collider that was just chosen becomes the starting collider. The pathfinding graph
		// update is then applied again so navigation matches the new shape.
		this.setFirstSprite = true;
		this.startingBoxColliderOffset = objectCollider.offset;
		this.startingBoxColliderSize = objectCollider.size;
		this.graphUpdateScene.Apply();
	}

	/// <summary>
	/// Replaces the base destroy step with a neighbour refresh, so the counters next to a removed
	/// piece change to end or isolated sprites.
	/// </summary>
	public override void DestroyMe3()
	{
		StartCoroutine(SetCounterSpritesAfterDestroy());
	}

	/// <summary>
	/// Yields one frame before the lookups. Each counter found on the four sides is flagged
	/// changedSprite, so CheckSaveWorldData stores its new look, and then runs its own sprite
	/// selection again.
	/// </summary>
	private IEnumerator SetCounterSpritesAfterDestroy()
	{
		yield return null;
		GameObject gameObject = gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().changedSprite = true;
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().changedSprite = true;
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().changedSprite = true;
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().changedSprite = true;
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
	}
}
