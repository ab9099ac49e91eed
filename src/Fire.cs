/*
 * Runs one burning spot on the playfield: it catches fire on an object, agent, item or wall,
 * spreads, damages agents it touches, and burns or restores its target when it goes out. The
 * server does the lifetime countdown in UpdateFire, the spreading and the teardown of the burning
 * target. Clients wait until the synced destroying flag is set and then run DestroyMe themselves.
 * Until then they move the fire to follow the object it burns. Four synced fields live on the
 * sibling ObjectMultFire component and are reached through the properties below. Each fire adds
 * itself to the shared gc.firesList on DoEnable and removes itself on disable or teardown, and
 * DestroyMe scans that list for other fires in the same chunk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public class Fire : PlayfieldObject
{
	public Agent agent;

	public bool hasAgent;

	public int fireID;

	public int fireNetID;

	public int damage;

	/// <summary>
	/// Shared by every fire. An agent is added after it takes a contact hit, and while it is
	/// listed, touching any fire skips the damage branch.
	/// </summary>
	public static List<Agent> AgentCollisions = new List<Agent>();

	public TileInfo tileInfo;

	public GameObject burningObject;

	public bool hasBurningObject;

	public bool itemFire;

	public ObjectReal objectReal;

	/// <summary>
	/// Seconds of life left, set to 10 by DoEnable. Spreading and the refill rules in UpdateFire
	/// act once it is at or below 5.
	/// </summary>
	public float timeLeft;

	public float timeToOilSpreadBase;

	public float timeToOilSpread;

	/// <summary>
	/// Extra lives. Each time timeLeft falls to 5 while this is above zero, it is decremented and
	/// timeLeft goes back to 10. With 2, the fire lasts 5 + 5 + 10 = 20 seconds.
	/// </summary>
	public int oilFireTime;

	public bool fireHasSpread;

	public GameObject particles;

	public bool destroyingOnClient;

	public List<GameObject> objectList = new List<GameObject>();

	/// <summary>
	/// Raised by FireSpread before it spawns anything and copied onto each spawned fire. UpdateFire
	/// spreads only below 6, so a fire at 5 spreads and its children at 6 do not.
	/// </summary>
	public int generation;

	/// <summary>
	/// When false, a fire with no burning object is put out at once by UpdateFire on the server.
	/// </summary>
	public bool noObject;

	public bool mustDestroy;

	public bool agentDestroyed;

	/// <summary>
	/// Set during a level transition so DestroyMe finishes at once and ParticlesFaded does nothing.
	/// </summary>
	public bool destroyNow;

	/// <summary>
	/// Makes a client run DestroyMe only once after it sees the synced destroying flag.
	/// </summary>
	public bool clientDestroyed;

	public Transform ownCheckWallHelper;

	/// <summary>
	/// Keeps timeLeft refilled to 10 and stops two contact hits from putting the fire out.
	/// </summary>
	public bool neverGoOut;

	public PlayfieldObject pathingHelper;

	public bool canSpread;

	public PlayfieldObject sourceObject;

	/// <summary>
	/// Read by DestroyMe when it hands a chunk-sized danger on and when it resets agents'
	/// fireChunkTime.
	/// </summary>
	public bool getOut;

	public int wallOwner;

	public int wallStartingChunk;

	public bool hasSpreadOil;

	/// <summary>
	/// These four flags are set from the burning object's tag by DetermineBurningObjectType, and
	/// they choose what DestroyMe does to that object.
	/// </summary>
	public bool burningObjectAgent;

	public bool burningObjectItem;

	public bool burningObjectObjectReal;

	public bool burningObjectWall;

	public GameObject burningObjectWallGo;

	/// <summary>
	/// When set, DestroyMe restores the burning object instead of destroying it.
	/// </summary>
	public bool puttingOutFire;

	public Agent objectAgent;

	public bool hasObjectAgent;

	public TileData curTileData;

	/// <summary>
	/// Tick counter for both own-check coroutines. If both run, each increments it every 0.4
	/// seconds.
	/// </summary>
	public int numOwnChecks;

	/// <summary>
	/// Holds the four synced values. Awake must set it before DoEnable writes through the
	/// properties below.
	/// </summary>
	public ObjectMultFire objectMultFire;

	/// <summary>
	/// Reads come from ObjectMultFire, and writes go through its Network-prefixed setter, which is
	/// UNET's pattern for a synchronized field. The same holds for the next three properties.
	/// </summary>
	public NetworkInstanceId burningObjectID
	{
		get
		{
			return objectMultFire.burningObjectID;
		}
		set
		{
			objectMultFire.NetworkburningObjectID = value;
		}
	}

	public bool destroying
	{
		get
		{
			return objectMultFire.destroying;
		}
		set
		{
			objectMultFire.Networkdestroying = value;
		}
	}

	public int timesDamaged
	{
		get
		{
			return objectMultFire.timesDamaged;
		}
		set
		{
			objectMultFire.NetworktimesDamaged = value;
		}
	}

	public Vector3 fireParticlesPosition
	{
		get
		{
			return objectMultFire.fireParticlesPosition;
		}
		set
		{
			objectMultFire.NetworkfireParticlesPosition = value;
		}
	}

	/// <summary>
	/// Needs a child named "PathingHelper" that has a PlayfieldObject, and an ObjectMultFire on the
	/// same GameObject.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Fire";
		objectName = "Fire";
		pathingHelper = this.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
		playfieldObjectFire = this;
		isFire = true;
		objectMultFire = base.GetComponent<ObjectMultFire>();
	}

	public void RecycleAwakeClient()
	{
		objectNetID = base.GetComponent<NetworkIdentity>().netId;
	}

	/// <summary>
	/// On the server nothing happens here, so a server-side fire is neither reset nor added to
	/// gc.firesList by enabling it.
	/// </summary>
	private void OnEnable()
	{
		if (!gc.serverPlayer)
		{
			DoEnable();
		}
	}

	/// <summary>
	/// Returns every field to its starting value so that a reused fire keeps nothing from its last
	/// life. It then registers in gc.firesList and caches the tile under the fire. The defaults are
	/// a 10 second life, 10 damage and a 0.25 second delay before oil spreads.
	/// </summary>
	public void DoEnable()
	{
		timeLeft = 10f;
		timeToOilSpreadBase = 0.25f;
		timeToOilSpread = timeToOilSpreadBase;
		go.layer = 23;
		agent = null;
		hasAgent = false;
		fireID = 0;
		fireNetID = -1;
		damage = 10;
		generation = 0;
		timesDamaged = 0;
		objectList.Clear();
		burningObject = null;
		burningObjectID = NetworkInstanceId.Invalid;
		hasBurningObject = false;
		itemFire = false;
		fireHasSpread = false;
		destroying = false;
		destroyingOnClient = false;
		particles = null;
		gc.firesList.Add(this);
		ownCheckWallHelper = this.tr.Find("OwnCheckWallHelper").transform;
		noObject = false;
		objectReal = null;
		mustDestroy = false;
		agentDestroyed = false;
		destroyNow = false;
		danger = null;
		clientDestroyed = false;
		neverGoOut = false;
		oilFireTime = 0;
		pathingHelper.gameObject.SetActive(false);
		canSpread = true;
		sourceObject = null;
		getOut = false;
		hasSpreadOil = false;
		burningObjectAgent = false;
		burningObjectItem = false;
		burningObjectObjectReal = false;
		burningObjectWall = false;
		burningObjectWallGo = null;
		puttingOutFire = false;
		startingChunk = 0;
		startingChunkReal = null;
		hasStartingChunkReal = false;
		objectAgent = null;
		hasObjectAgent = false;
		wallOwner = -1;
		wallStartingChunk = -1;
		numOwnChecks = 0;
		curTileData = gc.tileInfo.GetTileData(tr.position);
		curPosition = tr.position;
		originalLocation = tr.position;
		if (!gc.serverPlayer)
		{
			SetParticlesAndLight();
		}
		if (!gc.serverPlayer)
		{
			// The burning object's id is only read one frame later, inside SetBurningObject.
			StartCoroutine(SetBurningObject());
		}
	}

	/// <summary>
	/// Cancels pending Invoke calls and drops the target so a disabled fire does not stay in
	/// gc.firesList.
	/// </summary>
	private void OnDisable()
	{
		gc.firesList.Remove(this);
		burningObject = null;
		hasBurningObject = false;
		CancelInvoke();
	}

	private void Start()
	{
		tileInfo = GameController.gameController.tileInfo;
		objectName = "Fire";
		if (gc.multiplayerMode)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
		}
	}

	/// <summary>
	/// Finds the local GameObject for the synced id. If the id is Invalid or not found,
	/// hasBurningObject stays false.
	/// </summary>
	private IEnumerator SetBurningObject()
	{
		yield return null;
		if (burningObjectID != NetworkInstanceId.Invalid)
		{
			burningObject = ClientScene.FindLocalObject(burningObjectID);
			if (burningObject != null)
			{
				hasBurningObject = true;
				DetermineBurningObjectType();
			}
		}
	}

	/// <summary>
	/// Checks the tags in a fixed order and sets at most one flag. It never clears flags, so it
	/// relies on DoEnable having reset them. An unknown tag leaves all four flags false.
	/// </summary>
	public void DetermineBurningObjectType()
	{
		if (burningObject.CompareTag("Agent"))
		{
			burningObjectAgent = true;
		}
		else if (burningObject.CompareTag("Item"))
		{
			burningObjectItem = true;
			gc.audioHandler.Play(this, "ObjectOnFire");
		}
		else if (burningObject.CompareTag("ObjectReal"))
		{
			burningObjectObjectReal = true;
		}
		else if (burningObject.CompareTag("Wall"))
		{
			burningObjectWall = true;
		}
	}

	/// <summary>
	/// Does nothing once destroying is set. Otherwise it expects a child "P_Fire" with a
	/// ParticleSystem.
	/// </summary>
	public void SetParticlesAndLight()
	{
		if (destroying)
		{
			return;
		}
		particles = tr.Find("P_Fire").gameObject;
		particles.GetComponent<ParticleSystem>().Play();
		gc.audioHandler.Play(this, "FirePersist");
		lightTemp = gc.spawnerMain.SpawnLightTemp(tr.position, this, "Fire");
	}

	/// <summary>
	/// Every 0.4 seconds until destroying, this calls gc.OwnCheck when there is both an agent and a
	/// burning object. For a firefighter agent, only counter values 1 to 4 of a fire still at
	/// generation 0 qualify, which is about 0.4 to 1.6 seconds after start when this coroutine runs
	/// alone.
	/// </summary>
	public IEnumerator DoOwnChecks()
	{
		while (!destroying)
		{
			if (hasBurningObject && hasAgent && (!agent.firefighter || (numOwnChecks <= 4 && generation == 0 && numOwnChecks != 0)))
			{
				gc.OwnCheck(agent, burningObject, "Fire", 0, this);
			}
			numOwnChecks++;
			yield return new WaitForSeconds(0.4f);
		}
	}

	/// <summary>
	/// Same gating as DoOwnChecks, but it needs no burning object and reports the fire's position
	/// instead.
	/// </summary>
	public IEnumerator DoOwnCheckPositions()
	{
		while (!destroying)
		{
			if (hasAgent && (!agent.firefighter || (numOwnChecks <= 4 && generation == 0 && numOwnChecks != 0)))
			{
				gc.OwnCheckPosition(agent, curPosition);
			}
			numOwnChecks++;
			yield return new WaitForSeconds(0.4f);
		}
	}

	/// <summary>
	/// Tries 12 points around the position saved at the start: left and right at 0.48, up and down
	/// at 0.48, 0.64 and 0.8, and four diagonals at 0.48 by 0.64. Each successful spawn waits one
	/// frame, so the new fires appear over several frames.
	/// </summary>
	public IEnumerator FireSpread()
	{
		Vector2 myPosition = tr.position;
		generation++;
		float spreadOffset = 0.48f;
		float spreadOffsetUp = 0.64f;
		float spreadOffsetUp2 = 0.8f;
		if (SpreadFireIfPossible(new Vector2(myPosition.x + spreadOffset, myPosition.y)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x - spreadOffset, myPosition.y)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y + spreadOffsetUp)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y + spreadOffsetUp2)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y + spreadOffset)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y - spreadOffsetUp2)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x, myPosition.y - spreadOffset)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x + spreadOffset, myPosition.y + spreadOffsetUp)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x - spreadOffset, myPosition.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x + spreadOffset, myPosition.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (SpreadFireIfPossible(new Vector2(myPosition.x - spreadOffset, myPosition.y + spreadOffsetUp)))
		{
			yield return null;
		}
	}

	/// <summary>
	/// Tries an ObjectReal first and then a wall at the point, and returns true as soon as a spawn
	/// was attempted, even if SpawnFire returned null. An object that fails its checks still lets
	/// the wall test run.
	/// </summary>
	public bool SpreadFireIfPossible(Vector2 pos)
	{
		bool flag = false;
		GameObject gameObject = tileInfo.IsOverlapping(pos, "ObjectRealSprite");
		if (gameObject != null)
		{
			// An "ExtraSprite" collider sits two levels below its ObjectReal.
			if (gameObject.name.Contains("ExtraSprite"))
			{
				gameObject = gameObject.transform.parent.gameObject;
			}
			gameObject = gameObject.transform.parent.gameObject;
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			// The object must have the same owner as the tile under this fire, a visible sprite,
			// no fire, no destruction under way, no earlier fire that destroyed it, and no
			// fireproofing.
			if (component.owner == gc.tileInfo.GetTileData(tr.position).owner && component.spr.GetComponent<MeshRenderer>().enabled && !component.destroyed && !component.destroying && component.fire == null)
			{
				if (!(component.destroyedByFire != null) && !component.fireProof)
				{
					Fire fire = gc.spawnerMain.SpawnFire(this, gameObject);
					if (fire != null)
					{
						fire.generation = generation;
					}
					flag = true;
					return true;
				}
			}
		}
		if (!flag)
		{
			GameObject gameObject2 = tileInfo.IsOverlapping(pos, "Wall");
			if (gameObject2 != null)
			{
				TileData tileData = gc.tileInfo.GetTileData(pos);
				TileData tileDataInt = gc.tileInfo.GetTileDataInt(tileData.posX + 1, tileData.posY);
				TileData tileDataInt2 = gc.tileInfo.GetTileDataInt(tileData.posX - 1, tileData.posY);
				TileData tileDataInt3 = gc.tileInfo.GetTileDataInt(tileData.posX, tileData.posY + 1);
				TileData tileDataInt4 = gc.tileInfo.GetTileDataInt(tileData.posX, tileData.posY - 1);
				// A wall only catches fire if at least one orthogonal neighbour has wallMaterial 0
				// or a destroyed wall.
				if (tileDataInt.wallMaterial == 0 || tileDataInt.destroyedWall || tileDataInt2.wallMaterial == 0 || tileDataInt2.destroyedWall || tileDataInt3.wallMaterial == 0 || tileDataInt3.destroyedWall || tileDataInt4.wallMaterial == 0 || tileDataInt4.destroyedWall)
				{
					Fire fire2 = gc.spawnerMain.SpawnFire(this, gameObject2);
					if (fire2 != null)
					{
						fire2.generation = generation;
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Passes the eight tiles 0.64 away, orthogonal and diagonal, to tileInfo.FireSpreadOil.
	/// UpdateFire calls this at most once per fire.
	/// </summary>
	public void FireSpreadOil()
	{
		Vector2 vector = tr.position;
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x, vector.y + 0.64f, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x, vector.y - 0.64f, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x + 0.64f, vector.y, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x - 0.64f, vector.y, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x + 0.64f, vector.y + 0.64f, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x + 0.64f, vector.y - 0.64f, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x - 0.64f, vector.y + 0.64f, 0f)), this);
		gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(vector.x - 0.64f, vector.y - 0.64f, 0f)), this);
	}

	/// <summary>
	/// Only the server spawns and links the agent both ways. A client gets back whatever
	/// objectAgent already holds, which is null after DoEnable.
	/// </summary>
	public Agent SpawnObjectAgent(bool isWallFire)
	{
		if (gc.serverPlayer)
		{
			Vector3 spawnPosition = tr.position;
			objectAgent = gc.spawnerMain.SpawnAgent(spawnPosition, this, "ObjectAgent", this);
			hasObjectAgent = true;
			objectAgent.hasObjectAgentFire = true;
			objectAgent.onFireServer = true;
			if (isWallFire)
			{
				objectAgent.hasWallFire = true;
			}
			objectAgent.objectAgentFire = this;
		}
		return objectAgent;
	}

	private IEnumerator SpawnObjectAgent2(Agent objectAgent)
	{
		yield return null;
		objectAgent.brainUpdate.TurnOffCollision();
	}

	/// <summary>
	/// A repeated call returns early, checked per side, except during a level transition, which
	/// stops coroutines and forces teardown at once. The steps that follow are: hand on the danger,
	/// update the chunk, deal with the burning object on the server, restore pathing, clean oil,
	/// stop the effects and kill the object agent.
	/// </summary>
	public override void DestroyMe()
	{
		if (!gc.levelTransitioning)
		{
			if (destroying && gc.serverPlayer)
			{
				return;
			}
			if (destroyingOnClient && !gc.serverPlayer)
			{
				return;
			}
		}
		else
		{
			StopAllCoroutines();
			destroyNow = true;
		}
		// A chunk-sized danger is moved onto the first other live getOut fire in the same chunk.
		// If there is none, it stays on this fire.
		if (danger != null && danger.dangerSize == "ChunkSize")
		{
			for (int i = 0; i < gc.firesList.Count; i++)
			{
				if (gc.firesList[i] != this && !gc.firesList[i].destroying && gc.firesList[i].getOut && gc.firesList[i].startingChunk == startingChunk)
				{
					danger.tr.SetParent(gc.firesList[i].tr);
					gc.firesList[i].danger = danger;
					danger.playfieldObject = gc.firesList[i];
					danger = null;
					break;
				}
			}
		}
		// When no other non-destroying fire remains in this fire's starting chunk, every agent
		// from that chunk gets fireChunkTime 15.
		if (getOut)
		{
			bool flag = false;
			for (int j = 0; j < gc.firesList.Count; j++)
			{
				if (gc.firesList[j] != this && !gc.firesList[j].destroying && gc.firesList[j].startingChunk == startingChunk)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				for (int k = 0; k < gc.agentList.Count; k++)
				{
					if (gc.agentList[k].startingChunk == startingChunk)
					{
						gc.agentList[k].fireChunkTime = 15f;
					}
				}
			}
		}
		// Set before the side effects, so a later call returns at the guard. Clients also see the
		// synced flag and run their own DestroyMe from UpdateFire.
		destroying = true;
		if (!gc.serverPlayer)
		{
			destroyingOnClient = true;
		}
		gc.audioHandler.Stop(this, "FirePersist");
		if (burningObject != null && gc.serverPlayer)
		{
			// Reparents the fire under gc.firesNest before the item or agent may be destroyed
			// below.
			if (burningObjectItem || burningObjectAgent)
			{
				tr.SetParent(gc.firesNest.transform);
			}
			if (burningObjectObjectReal || burningObjectItem || burningObjectAgent || burningObjectWall)
			{
				// For an ObjectReal there are four outcomes: putting out restores it, a Window
				// gets its own destroy, fireDoesntDestroy leaves it standing, and anything else is
				// destroyed. When an arsonist agent lit the fire, the last case gives every player
				// quest points.
				if (burningObjectObjectReal)
				{
					ObjectReal component = burningObject.transform.GetComponent<ObjectReal>();
					component.destroyedByFire = this;
					component.fire = null;
					component.ora.onFire = false;
					if (puttingOutFire)
					{
						component.destroyedByFire = null;
						component.burnt = false;
						if (component.objectAgent != null)
						{
							component.objectAgent.onFireServer = false;
							// Every agent named "Firefighter" is reset to Neutral with zero hate
							// toward the object's agent.
							for (int l = 0; l < gc.agentList.Count; l++)
							{
								if (gc.agentList[l].agentName == "Firefighter")
								{
									gc.agentList[l].relationships.SetRel(component.objectAgent, "Neutral");
									gc.agentList[l].relationships.SetRelHate(component.objectAgent, 0);
								}
							}
						}
					}
					else if (burningObject.transform.GetComponent<Window>() != null)
					{
						burningObject.transform.GetComponent<Window>().SpecialWindowDestroy(this);
					}
					else if (component.fireDoesntDestroy)
					{
						component.destroyedByFire = null;
					}
					else
					{
						component.DestroyMe();
						if (agent != null && gc.serverPlayer && agent.arsonist)
						{
							for (int m = 0; m < gc.playerAgentList.Count; m++)
							{
								gc.quests.AddBigQuestPoints(gc.playerAgentList[m], "FireDestroy");
							}
						}
					}
				}
				else if (burningObjectAgent)
				{
					burningObject.transform.GetComponent<PlayfieldObject>().destroyedByFire = this;
					burningObject.transform.GetComponent<PlayfieldObject>().fire = null;
				}
				// An item is destroyed unless the fire is being put out. An item that fell in a
				// hole is only unlinked and keeps destroyedByFire set.
				if (burningObjectItem)
				{
					burningObject.transform.GetComponent<PlayfieldObject>().fire = null;
					Item component2 = burningObject.GetComponent<Item>();
					component2.destroyedByFire = this;
					component2.fire = null;
					if (!component2.fellInHole)
					{
						if (puttingOutFire)
						{
							component2.destroyedByFire = null;
						}
						else
						{
							component2.DestroyMe();
						}
					}
				}
				else if (burningObjectWall && !puttingOutFire)
				{
					Door.freerAgent = agent;
					tileInfo.DestroyWallTileAtPosition(burningObject.transform.position.x, burningObject.transform.position.y, true, agent);
					gc.audioHandler.Play(this, "WallDestroyOnClients");
					burningObject.gameObject.layer = 1;
					gc.spawnerMain.SpawnNoise(burningObject.transform.position, 1f, null, null, agent);
					if (!burningObject.name.Contains("Border"))
					{
						gc.stats.AddDestructionQuestPoints();
					}
					if (agent != null)
					{
						if (agent.isPlayer > 0)
						{
							if (agent.localPlayer)
							{
								gc.stats.AddToStat(agent, "Destruction", 1);
							}
							else if (gc.serverPlayer)
							{
								agent.objectMult.CallRpcAddToStatInt("Destruction", 1);
							}
						}
						if (gc.serverPlayer && agent.arsonist)
						{
							for (int n = 0; n < gc.playerAgentList.Count; n++)
							{
								gc.quests.AddBigQuestPoints(gc.playerAgentList[n], "FireDestroy");
							}
						}
					}
				}
			}
		}
		// An active pathing helper resets its graph tag to 0 and reapplies it. Agents whose
		// pathing is 1 are told to repath.
		if (pathingHelper.gameObject.activeSelf)
		{
			pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
			pathingHelper.go.layer = 22;
			pathingHelper.GetComponent<GraphUpdateScene>().Apply();
			for (int num = 0; num < gc.activeBrainAgentList.Count; num++)
			{
				if (gc.activeBrainAgentList[num].pathing == 1)
				{
					gc.activeBrainAgentList[num].pathfindingAI.rePath = true;
				}
			}
		}
		// Oil under the fire is cleaned up so the burnt-out tile no longer holds it.
		if (gc.tileInfo.GetTileData(tr.position).spillOil)
		{
			gc.tileInfo.CleanUpLiquid(tr.position, "Oil");
		}
		if (particles != null)
		{
			particles.GetComponent<ParticleSystem>().Stop();
		}
		// When the light starts fading and ParticlesFaded is started, the final teardown waits for
		// it. Otherwise the fire is torn down below straight away.
		bool flag2 = false;
		if (lightTemp != null && (bool)lightTemp.gameObject && lightTemp.gameObject.activeSelf)
		{
			lightTemp.LightFade();
			try
			{
				StartCoroutine(ParticlesFaded());
				flag2 = true;
			}
			catch
			{
			}
		}
		if (objectAgent != null)
		{
			objectAgent.dead = true;
			objectAgent.onFireServer = false;
			objectAgent.DestroyMe();
			objectAgent = null;
			hasObjectAgent = false;
		}
		burningObject = null;
		hasBurningObject = false;
		if (destroyNow || !flag2)
		{
			base.DestroyMe();
			gc.firesList.Remove(this);
			CancelInvoke();
		}
	}

	/// <summary>
	/// Waits 1 second, or no time during a level transition, then finishes the teardown. It does
	/// nothing when destroyNow is set, because DestroyMe already finished.
	/// </summary>
	private IEnumerator ParticlesFaded()
	{
		if (!destroyNow)
		{
			if (!gc.levelTransitioning)
			{
				yield return new WaitForSeconds(1f);
			}
			base.DestroyMe();
			gc.firesList.Remove(this);
			CancelInvoke();
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Each agent contact is handled only by the machine that controls that agent: the server skips
	/// remote players, and clients skip any agent that is not local.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Agent") && !destroying)
		{
			Agent component = other.GetComponent<Agent>();
			try
			{
				if ((gc.serverPlayer && component.isPlayer > 0 && !component.localPlayer) || (!gc.serverPlayer && !component.localPlayer))
				{
					return;
				}
			}
			catch
			{
				Debug.LogError("Fire OnTriggerEnter Error in Agent: " + component);
			}
			try
			{
				// Living agents take the first branch. A plain corpse that is not burnt, gone,
				// resurrecting or bodyguarded, and is not a player in co-op or multiplayer, is set
				// alight instead.
				if (!component.dead || component.burnt || component.disappeared || (component.isPlayer > 0 && (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)) || component.resurrect || component.oma.bodyGuarded)
				{
					if (!AgentCollisions.Contains(component) && !component.dead && !component.ghost && !component.objectAgent && !component.hologram && !gc.cinematic)
					{
						// A Firefighter using its super special ability, or an agent with
						// FireproofSkin2, puts this fire out. A client also asks the server to do
						// so by command.
						if ((component.oma.superSpecialAbility && component.agentName == "Firefighter") || component.statusEffects.hasTrait("FireproofSkin2"))
						{
							gc.audioHandler.Play(component, "Singe");
							puttingOutFire = true;
							DestroyMe();
							if (!gc.serverPlayer)
							{
								component.objectMult.CallCmdDestroyFire(objectNetID, puttingOut: true);
							}
						}
						else
						{
							// No damage while the agent is in gc.recentlyHitAgents, and
							// gc.RecentlyHitAgent is given 0.5 seconds for it. The knockback, the
							// AgentCollisions entry and the hit count still apply.
							if (!gc.recentlyHitAgents.Contains(component))
							{
								component.Damage(this);
								gc.StartCoroutine(gc.RecentlyHitAgent(component, 0.5f));
							}
							gc.audioHandler.Play(component, "Singe");
							component.movement.KnockBackSameForEveryone(go, 75f, this);
							AgentCollisions.Add(component);
							if (objectReal != null && objectReal.objectName == "Door")
							{
								((Door)objectReal).OpenDoor(component);
							}
							gc.StartCoroutine(gc.FireAgentCollisionTimer(component));
							AddTimesDamaged(component, 1);
						}
					}
				}
				else
				{
					gc.spawnerMain.SpawnFire(component, component.go);
					component.statusEffects.ChangeHealth(0f);
				}
			}
			catch
			{
				Debug.LogError("Fire OnTriggerEnter Error in Agent 2: " + component);
			}
		}
		// Only the server handles items. An unlit flammable item gets its own fire, and one
		// already lit by another fire is simply destroyed after a second.
		if (other.CompareTag("ItemImage") && !destroying)
		{
			Item component2 = other.transform.parent.GetComponent<Item>();
			try
			{
				if (!gc.serverPlayer)
				{
					return;
				}
				if (component2.invItem.canCatchFire && !component2.destroying && component2.fire == null)
				{
					gc.spawnerMain.SpawnFire(this, component2.go, component2.tr.position, false);
					component2.StartCoroutine(component2.DestroyInSecond());
				}
				else if (component2.invItem.canCatchFire && !component2.destroying && component2.fire != this)
				{
					component2.StartCoroutine(component2.DestroyInSecond());
				}
			}
			catch
			{
				Debug.LogError("Fire OnTriggerEnter Error in Item: " + component2);
			}
		}
	}

	/// <summary>
	/// The server adds up hits, so two contacts put out any fire without neverGoOut. A client sends
	/// the count through the touching agent's command instead.
	/// </summary>
	public void AddTimesDamaged(Agent myAgent, int myTimesDamaged)
	{
		if (gc.serverPlayer)
		{
			timesDamaged += myTimesDamaged;
			if (timesDamaged >= 2 && !neverGoOut)
			{
				DestroyMe();
			}
		}
		else
		{
			myAgent.objectMult.CallCmdFireAddTimesDamaged(objectNetID, myTimesDamaged);
		}
	}

	/// <summary>
	/// Uses Time.deltaTime, so it is meant to be called every frame. A fresh server fire spreads
	/// oil at 0.25 seconds, spreads to its neighbours at 5 seconds, and goes out at 10 seconds.
	/// </summary>
	public void UpdateFire()
	{
		if (gc.serverPlayer)
		{
			// A fire whose target vanished is zeroed and destroyed, so the countdown below is
			// skipped.
			if (!hasBurningObject && !noObject)
			{
				timeLeft = 0f;
				if (!destroying)
				{
					try
					{
						DestroyMe();
					}
					catch
					{
						Debug.LogError("Fire DestroyMe Error 1: " + this + " - " + UID);
					}
				}
			}
			if (timeLeft > 0f)
			{
				if (burningObjectAgent && hasObjectAgent)
				{
					try
					{
						objectAgent.tr.position = tr.position;
					}
					catch
					{
					}
				}
				timeLeft -= Time.deltaTime;
				timeToOilSpread -= Time.deltaTime;
				// fireHasSpread is set even when generation is 6 or more, so the spread is never
				// tried again.
				if (timeLeft <= 5f && !fireHasSpread && canSpread)
				{
					try
					{
						if (generation < 6 && gc.serverPlayer)
						{
							StartCoroutine(FireSpread());
						}
						fireHasSpread = true;
					}
					catch
					{
						Debug.LogError("Fire Spread Error 1: " + this + " - " + UID);
					}
				}
				if (timeLeft <= 5f && neverGoOut)
				{
					timeLeft = 10f;
				}
				if (timeLeft <= 5f && oilFireTime > 0)
				{
					oilFireTime--;
					timeLeft = 10f;
				}
				// If DestroyMe throws, the particles are moved to the shared nest and the
				// GameObject is destroyed directly.
				if (timeLeft <= 0f && !destroying)
				{
					try
					{
						DestroyMe();
					}
					catch
					{
						Debug.LogError("Fire DestroyMe Error 2: " + this + " - " + UID);
						if (particles != null)
						{
							particles.GetComponent<ParticleSystem>().Stop();
							particles.transform.SetParent(gc.particleEffectsNest.transform);
						}
						gc.firesList.Remove(this);
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
				}
				else if (timeToOilSpread <= 0f && !hasSpreadOil)
				{
					try
					{
						// Runs once, because the else-if keeps it off the frame that destroys the
						// fire.
						timeToOilSpread = timeToOilSpreadBase;
						FireSpreadOil();
						hasSpreadOil = true;
					}
					catch
					{
						Debug.LogError("Fire Spread Error 2: " + this + " - " + UID);
						if (particles != null)
						{
							particles.GetComponent<ParticleSystem>().Stop();
							particles.transform.SetParent(gc.particleEffectsNest.transform);
						}
						gc.firesList.Remove(this);
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
				}
			}
		}
		else if (!clientDestroyed && destroying)
		{
			try
			{
				// Set first so that a failing DestroyMe is not retried every frame.
				clientDestroyed = true;
				DestroyMe();
			}
			catch
			{
				Debug.LogError("Fire DestroyMe Error 3: " + this + " - " + UID);
			}
		}
		else if (!gc.serverPlayer && !destroying && burningObject != null)
		{
			try
			{
				// Agents and items carry the fire 0.1 below their position, and other objects
				// carry it exactly at theirs.
				if (burningObjectAgent || burningObjectItem)
				{
					tr.position = new Vector3(burningObject.transform.position.x, burningObject.transform.position.y - 0.1f, burningObject.transform.position.z);
				}
				else
				{
					tr.position = burningObject.transform.position;
				}
			}
			catch
			{
				Debug.LogError("Fire Transform Error: " + this + " - " + burningObject);
			}
		}
		// Keeps the fire unrotated whatever it follows.
		if (!(tr.eulerAngles == Vector3.zero))
		{
			tr.eulerAngles = Vector3.zero;
		}
	}
}
