/*
 * Manages a loose item or piece of wreckage on the playfield: its pickup, movement state, hazards
 * and removal, both locally and over the network. Synced state lives on objectMultItem, and the
 * wrapper properties read its fields and write through its Network setters. RealAwake caches the
 * child hierarchy once. DoEnable or FakeSetActive register the instance in gc's lists and reset
 * its state, and FakeStart rebuilds invItem on clients and sets up visuals. UpdateItem and
 * ItemLateUpdate move it between resting, airborne, underwater and iced states, collisions feed
 * TouchMe, Damage, SpecialDamage and Explode, and DestroyMe with DestroyMe2 tears it down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Item : PlayfieldObject
{
	/// <summary>
	/// Looked up in RealAwake; ItemLateUpdate and DestroyMe2 switch its physics between "Ice" and
	/// "Normal".
	/// </summary>
	public Movement movement;

	public int itemID;

	public int belongsToUID;

	/// <summary>
	/// Agent credited with explosions this item spawns, and the one whose colliders FakeStart tells
	/// physics to ignore; on clients it is resolved from the synced ownerID.
	/// </summary>
	public Agent owner;

	/// <summary>
	/// Set while the item is in flight and cleared by UpdateItem on landing; collisions use it for
	/// noise credit, aligned-target checks, strikes and ownership checks.
	/// </summary>
	public Agent thrower;

	/// <summary>
	/// While this is non-null and the item is on layer 19, UpdateItem spins the sprite on each
	/// call; it is cleared on landing along with thrower.
	/// </summary>
	public Agent throwerReal;

	/// <summary>
	/// Held for two seconds by HitCauserCoroutine.
	/// </summary>
	public Agent hitCauser;

	/// <summary>
	/// Cleared once the item slows to 0.5 or below; DetermineIfOnList keeps items whose source is a
	/// player agent off gc.weaponList and gc.moneyList.
	/// </summary>
	public PlayfieldObject source;

	/// <summary>
	/// A non-zero value makes a pickup run gc.OwnCheck. The value 888 is exempt for agents with the
	/// AboveTheLaw effect, and the NoStealPenalty trait skips the check for any value.
	/// </summary>
	public int startingOwner;

	/// <summary>
	/// Set by FallInHole; it halts the countdown timer in UpdateItem, blocks the removal flash and
	/// keeps the item off the weapon and money lists.
	/// </summary>
	public bool fellInHole;

	public int throwDamage;

	public int throwDamageMod;

	/// <summary>
	/// DestroyInSecond skips its DestroyMe call while this is true.
	/// </summary>
	public bool destroying;

	public int prisonObject;

	/// <summary>
	/// Inventory data carried by the item; on clients FakeStart builds a new one from the synced
	/// name, count and first contents.
	/// </summary>
	public InvItem invItem;

	/// <summary>
	/// Set by Interact just before DestroyMe, so DestroyMe2 skips the flash and key rescue and both
	/// recharge loops stop.
	/// </summary>
	public bool pickingUp;

	/// <summary>
	/// True while the danger's pathfinding penalty is applied; UpdateItem toggles it so the penalty
	/// exists only while the item is almost still.
	/// </summary>
	public bool dangerPenalty;

	/// <summary>
	/// On the server, UpdateItem marks the item airborne only while this is set and speed is above
	/// 4; landing clears it.
	/// </summary>
	public bool beingThrown;

	/// <summary>
	/// Penalty written to the danger's GraphUpdateScene when the item comes to rest: 0 for grenades
	/// and 100000 for the timed items armed in ActionsAfterDrop.
	/// </summary>
	public int dangerPenaltyAmount;

	public bool underwater;

	/// <summary>
	/// UpdateItem sets this on every slow-moving call and ItemLateUpdate clears it at its end, so
	/// EnterWater sees it only between those two calls.
	/// </summary>
	public bool wasAirborne;

	public bool canCleanUp;

	public bool boomboxPlaying;

	public tk2dSprite itemImage;

	public tk2dSprite itemImageReal;

	public tk2dSprite shadowImage;

	public Transform itemImageTransform;

	public Transform itemImageRealTransform;

	public Renderer shadowRenderer;

	public MeshRenderer itemMeshRenderer;

	public ItemHitbox itemHitbox;

	public CircleCollider2D itemCollider;

	public CircleCollider2D itemHitboxCollider;

	public Collider2D myCollider2D;

	public Transform spriteTr;

	public Transform spriteRealTr;

	/// <summary>
	/// Local y of the shadow as authored, cached in RealAwake and used as the base offset when
	/// UpdateItem repositions the shadow.
	/// </summary>
	public float originalShadowPos;

	public Transform shadowTr;

	public GameObject shadowGO;

	public Explosion containerExplosion;

	public string wallType;

	public Animator animator;

	public ParticleEffect attachedParticleEffect;

	public bool otherDamageMode;

	/// <summary>
	/// Set once UpdateItem has swapped resting wreckage for a wreckage2 sprite, so the swap happens
	/// only once.
	/// </summary>
	public bool turnedIntoWreckage2;

	/// <summary>
	/// Object carried by a thrown TossItem; SpecialDamage breaks it on impact, and hasItemObject
	/// mirrors whether one is set.
	/// </summary>
	public ObjectReal itemObject;

	public bool overHole;

	/// <summary>
	/// Checked by DestroyMe2, both recharge loops and the incinerator rescue; reset by DoEnable.
	/// </summary>
	public bool destroyedForReal;

	public Transform itemHelperTr;

	/// <summary>
	/// Seconds since the last reset; a grounded server-side collision plays its sound only after
	/// 0.1 s.
	/// </summary>
	public float timeSinceSpawn;

	public Tube cameFromTube;

	public GameObject depthMask;

	public bool onIce;

	public bool isRealItem;

	public bool isGiblet;

	public bool isFactoryItem;

	public bool hasItemObject;

	public TileData curTileData;

	/// <summary>
	/// Tile 0.2 units below curPosition; ItemLateUpdate compares it with curTileData to find the
	/// southern edge of water.
	/// </summary>
	public TileData curTileDataLower;

	/// <summary>
	/// Position at the last tile lookup, so UpdateItem repeats GetTileData only when the item has
	/// moved.
	/// </summary>
	public Vector2 previousPosTileDataCheck;

	/// <summary>
	/// Latched once lightTemp exists; SetLightBrightness and SetupDestroyStuff rely on it.
	/// </summary>
	public bool hasLightTemp;

	public ItemHitboxStay itemHitboxStay;

	public int timeInWall;

	/// <summary>
	/// Makes DestroyMe start DestroyMe2 only once per activation; DoEnable clears it.
	/// </summary>
	public bool destroySafeguard;

	/// <summary>
	/// Set when a client hides the item while asking the server to destroy it. OnEnable then skips
	/// DoEnable, and DestroyMe still proceeds although the object is inactive.
	/// </summary>
	public bool destroyingFromClient;

	/// <summary>
	/// Makes Explode act only once per activation.
	/// </summary>
	public bool didExplode;

	public bool dontStealFromGround;

	public bool didFakeStart;

	/// <summary>
	/// Call counter that throttles SetLightBrightness; see UpdateItem.
	/// </summary>
	public int lightBrightnessTiming;

	public bool noJump;

	/// <summary>
	/// Client-side seconds spent airborne; after 1 s UpdateItem drops the airborne flag.
	/// </summary>
	public float timeInLevelAirborne;

	/// <summary>
	/// Cooldown for the water splash sound, counted down by JustPlayedJumpIntoWater every 0.2 s.
	/// </summary>
	public int justPlayedJumpIntoWater;

	public bool streamingOutOfView;

	/// <summary>
	/// True while a streaming-world item moves faster than 0.1. When it stops, UpdateItem re-saves
	/// its tile entry and sets streamingSavePos.
	/// </summary>
	public bool streamingItemMoving;

	public Vector2 streamingSavePos;

	/// <summary>
	/// Guards RealAwake so the cached lookups run once even when Awake and a direct RealAwake call
	/// both happen.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// Set by TempAwake and cleared by DoEnable; TempAwake2 deactivates the object only if it is
	/// still set.
	/// </summary>
	private bool doTempAwake;

	/// <summary>
	/// Last alpha written by SetLightBrightness, so the light colour is rewritten only when the
	/// alpha changes.
	/// </summary>
	private int oldLightAlpha;

	/// <summary>
	/// True for 0.1 s while CantExitWater runs.
	/// </summary>
	private bool cantExitWater;

	/// <summary>
	/// Each wrapper property reads objectMultItem's field and writes through its Network-prefixed
	/// setter; objectMultItem is looked up in RealAwake.
	/// </summary>
	public string itemName
	{
		get
		{
			return this.objectMultItem.itemName;
		}
		set
		{
			this.objectMultItem.NetworkitemName = value;
		}
	}

	public bool cantPickUp
	{
		get
		{
			return this.objectMultItem.cantPickUp;
		}
		set
		{
			this.objectMultItem.NetworkcantPickUp = value;
		}
	}

	public int itemCount
	{
		get
		{
			return this.objectMultItem.itemCount;
		}
		set
		{
			this.objectMultItem.NetworkitemCount = value;
		}
	}

	public string firstContents
	{
		get
		{
			return this.objectMultItem.firstContents;
		}
		set
		{
			this.objectMultItem.NetworkfirstContents = value;
		}
	}

	public bool justSpilled
	{
		get
		{
			return this.objectMultItem.justSpilled;
		}
		set
		{
			this.objectMultItem.NetworkjustSpilled = value;
		}
	}

	public bool dangerous
	{
		get
		{
			return this.objectMultItem.dangerous;
		}
		set
		{
			this.objectMultItem.Networkdangerous = value;
		}
	}

	public bool flashingRepeatedly
	{
		get
		{
			return this.objectMultItem.flashingRepeatedly;
		}
		set
		{
			this.objectMultItem.NetworkflashingRepeatedly = value;
		}
	}

	public bool shaking
	{
		get
		{
			return this.objectMultItem.shaking;
		}
		set
		{
			this.objectMultItem.Networkshaking = value;
		}
	}

	public bool airborne
	{
		get
		{
			return this.objectMultItem.airborne;
		}
		set
		{
			this.objectMultItem.Networkairborne = value;
		}
	}

	public NetworkInstanceId ownerID
	{
		get
		{
			return this.objectMultItem.ownerID;
		}
		set
		{
			this.objectMultItem.NetworkownerID = value;
		}
	}

	public string spriteName
	{
		get
		{
			return this.objectMultItem.spriteName;
		}
		set
		{
			this.objectMultItem.NetworkspriteName = value;
		}
	}

	public bool clientActionsAfterDrop
	{
		get
		{
			return this.objectMultItem.clientActionsAfterDrop;
		}
		set
		{
			this.objectMultItem.NetworkclientActionsAfterDrop = value;
		}
	}

	public virtual void UseItem()
	{
	}

	public void DropItem()
	{
	}

	public void EquipItem()
	{
	}

	/// <summary>
	/// Unity's Awake only forwards to RealAwake, which is public and may already have run; the
	/// awoken flag keeps it from repeating.
	/// </summary>
	protected override void Awake()
	{
		if (!this.awoken)
		{
			this.RealAwake();
		}
	}

	/// <summary>
	/// Caches the child hierarchy and components and classifies the object by tag. On pooled setups
	/// it leaves colliders and physics off until activation.
	/// </summary>
	public void RealAwake()
	{
		if (this.awoken)
		{
			return;
		}
		base.Awake();
		if (!this.awoken)
		{
			this.objectSprite.Awake();
		}
		this.awoken = true;
		// The "Item" tag decides between a real item and wreckage; anything else is treated as
		// wreckage.
		if (base.CompareTag("Item"))
		{
			this.isItem = true;
			this.functional = true;
		}
		else
		{
			this.isWreckage = true;
		}
		// Child 0 holds the image, hitbox, animator, shadow and depth mask, and its own child 0 is
		// the visible sprite, so the prefab must keep this order.
		this.itemImageTransform = base.transform.GetChild(0).transform;
		this.itemImageReal = this.itemImageTransform.GetChild(0).GetComponent<tk2dSprite>();
		this.itemImageRealTransform = this.itemImageReal.GetComponent<Transform>();
		this.itemHitbox = this.itemImageTransform.GetComponent<ItemHitbox>();
		this.itemHitboxStay = this.itemHitbox.GetComponent<ItemHitboxStay>();
		this.movement = base.GetComponent<Movement>();
		this.itemCollider = base.GetComponent<CircleCollider2D>();
		// Clients start with the body collider off; UpdateItem turns it on for a client-side item
		// only while the item moves or flies.
		if (!gc.serverPlayer)
		{
			this.itemCollider.enabled = false;
		}
		this.animator = base.transform.GetChild(0).GetComponent<Animator>();
		this.itemHitboxCollider = base.transform.GetChild(0).GetComponent<CircleCollider2D>();
		this.myCollider2D = base.GetComponent<Collider2D>();
		// Turned on by EnterWater and off by ExitWater.
		this.depthMask = base.transform.GetChild(0).transform.Find("DepthMask").gameObject;
		if (base.CompareTag("Item"))
		{
			this.isRealItem = true;
		}
		if (this.isRealItem)
		{
			this.itemHelperTr = tr.Find("ItemHelper").transform;
		}
		this.spriteTr = base.transform.GetChild(0).transform;
		this.spriteRealTr = this.spriteTr.GetChild(0).transform;
		this.shadowTr = this.spriteTr.Find("Shadow").transform;
		this.shadowGO = this.spriteTr.Find("Shadow").gameObject;
		this.shadowImage = this.shadowGO.GetComponent<tk2dSprite>();
		try
		{
			this.itemMeshRenderer = this.itemHitbox.GetComponent<MeshRenderer>();
		}
		catch
		{
		}
		this.shadowRenderer = this.shadowGO.GetComponent<Renderer>();
		this.originalShadowPos = this.shadowTr.localPosition.y;
		this.playfieldObjectType = "Item";
		this.objectMultItem = base.GetComponent<ObjectMultItem>();
		this.playfieldObjectItem = this;
		this.animator.enabled = false;
		// With pooling, the object starts with colliders off and physics not simulated; DoEnable
		// or FakeSetActive turn the colliders back on when the item is used.
		if (gc.activePooling)
		{
			this.animator.enabled = false;
			this.itemCollider.enabled = false;
			this.itemHitboxCollider.enabled = false;
			this.rb.simulated = false;
			this.rb.isKinematic = true;
			this.objectSprite.GetComponent<Rigidbody2D>().simulated = false;
			this.objectSprite.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		// While a level is loading, the server also runs the one-frame activation from TempAwake.
		if (gc.serverPlayer)
		{
			this.TempAwake();
		}
	}

	/// <summary>
	/// While loading, the host activates the object for one frame and deactivates it again, unless
	/// it is spawned (DoEnable) in that frame.
	/// </summary>
	public void TempAwake()
	{
		// Does nothing once the level has finished loading.
		if (!gc.loadComplete)
		{
			this.doTempAwake = true;
			this.go.SetActive(true);
			base.StartCoroutine(this.TempAwake2());
		}
	}

	/// <summary>
	/// Waits one frame; if DoEnable ran in the meantime, the flag is clear and the object stays
	/// active.
	/// </summary>
	private IEnumerator TempAwake2()
	{
		yield return null;
		if (this.doTempAwake)
		{
			this.go.SetActive(false);
			this.doTempAwake = false;
		}
		yield break;
	}

	/// <summary>
	/// Reinitialises a pooled item that a client reuses. It resets per-use flags, reparents the
	/// item under the spawner's item transform and renames it as item name plus UID, for example
	/// "Rock (42)". It then picks a float or stop animation from the tile, resizes the colliders
	/// and finishes with FakeStart.
	/// </summary>
	public void RecycleAwakeClient()
	{
		this.objectNetID = base.GetComponent<NetworkIdentity>().netId;
		this.isItem = true;
		this.itemCollider.enabled = false;
		this.animator.enabled = false;
		this.destroyingFromClient = false;
		this.turnedIntoWreckage2 = false;
		this.boomboxPlaying = false;
		this.didExplode = false;
		this.rogueVisionSeen = false;
		this.rogueVisionInvisible = false;
		this.fellInHole = false;
		this.overHole = false;
		this.onIce = false;
		this.burnt = false;
		this.lightBrightnessTiming = 0;
		this.timeSinceSpawn = 0f;
		this.noJump = false;
		this.timeInLevelAirborne = 0f;
		this.justPlayedJumpIntoWater = 0;
		this.streamingOutOfView = false;
		this.streamingItemMoving = false;
		this.streamingSavePos = Vector2.zero;
		this.tr.parent = gc.spawnerMain.itemTransform;
		base.name = string.Concat(new object[]
		{
			this.itemName,
			" (",
			this.UID,
			")"
		});
		// Items on water float. During loading every animation starts at phase 0; afterwards each
		// starts at a random phase so later spawns do not bob together.
		if (gc.tileInfo.GetTileData(this.tr.position).water)
		{
			this.animator.enabled = true;
			if (!gc.loadComplete)
			{
				this.animator.Play("ItemFloat", -1, 0f);
			}
			else
			{
				this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
			}
		}
		else
		{
			this.animator.Play("ItemStop", -1, 0f);
		}
		CircleCollider2D bodyCollider = base.GetComponent<CircleCollider2D>();
		CircleCollider2D hitboxCollider = this.spriteTr.GetComponent<CircleCollider2D>();
		string colliderSize = this.invItem.colliderSize;
		// Any size other than "Big" gets a body radius of 0.16 and a hitbox radius of 0.32,
		// centred on the item; "Big" keeps the prefab values.
		if (colliderSize != "Big")
		{
			bodyCollider.radius = 0.16f;
			bodyCollider.offset = new Vector2(0f, 0f);
			hitboxCollider.radius = 0.32f;
			hitboxCollider.offset = new Vector2(0f, 0f);
		}
		this.FakeStart();
	}

	/// <summary>
	/// Picks the item up for agent: adds invItem to its inventory, applies steal or treasure
	/// scoring and ownership checks, then destroys the world object. Nothing happens if the object
	/// is inactive, cantPickUp is set, the item is a NonItem or it is airborne.
	/// </summary>
	public override void Interact(Agent agent)
	{
		if (!this.go.activeSelf)
		{
			return;
		}
		base.Interact(agent);
		if (!this.cantPickUp && this.invItem.itemType != "NonItem" && !this.airborne)
		{
			bool remotePlayer = false;
			bool couldNotAdd = false;
			// A player agent that is not local belongs to another peer.
			if (agent.isPlayer != 0 && !agent.localPlayer)
			{
				remotePlayer = true;
			}
			// A failed add sets couldNotAdd except on the server for a remote player, where the
			// pickup goes on. On a client, a remote player's failed add reaches the failsafe
			// branch below.
			if (!agent.inventory.AddItemAtEmptySlot(this.invItem, true, false))
			{
				if (!gc.serverPlayer || agent.isPlayer == 0 || agent.localPlayer)
				{
					couldNotAdd = true;
				}
			}
			Debug.Log(string.Concat(new string[]
			{
				"Attempted Add Item: ",
				this.invItem.invItemName,
				" - ",
				couldNotAdd.ToString(),
				" - ",
				agent.inventory.HasItem(this.invItem.invItemName).ToString()
			}));
			// A local player or NPC with a full inventory gets the full response, and the
			// interaction is cancelled with the item left on the ground.
			if (couldNotAdd && !remotePlayer)
			{
				agent.inventory.PlayerFullResponse(agent);
				this.interactingAgent = null;
				this.someoneInteracting = false;
				return;
			}
			if (couldNotAdd & remotePlayer)
			{
				Debug.LogError("Added item to failsafe list: " + this.invItem.invItemName);
				agent.inventory.failsafeItemList.Add(this.invItem);
				agent.objectMult.AddItem(this.invItem, 0);
			}
			this.invItem.agent = agent;
			this.invItem.database = agent.inventory;
			if (gc.serverPlayer)
			{
				this.invItem.ShowPickingUpText(agent);
			}
			if (this.interactingAgent.localPlayer)
			{
				// isPlayer is 1-based, so player 1 resets slot 0 of pressedInteractTime.
				gc.playerControl.pressedInteractTime[this.interactingAgent.isPlayer - 1] = 0f;
			}
			// An item the agent may not steal loses its value. Treasure above 1 pays FindTreasure
			// points (unless it is a quest item) and drops to 1. A stealable item worth 0 gives
			// steal points, negative when taken from an innocent. For example, treasureVal 5 adds
			// 5 points, calls RemoveTreasureVal(5) and stores 1, so a later pickup earns nothing
			// from these branches.
			if (!this.invItem.CanSteal(agent))
			{
				this.invItem.stealable = false;
				this.invItem.treasureVal = 0;
			}
			else if (this.invItem.treasureVal > 1)
			{
				if (!this.invItem.questItem)
				{
					agent.skillPoints.AddPoints("FindTreasure", this.invItem.treasureVal);
					agent.skillPoints.RemoveTreasureVal(this.invItem.treasureVal);
				}
				this.invItem.treasureVal = 1;
				this.invItem.stealable = false;
				gc.stats.AddToStat(agent, "StoleItems", 1);
			}
			else if (this.invItem.stealable && this.invItem.treasureVal == 0)
			{
				this.invItem.stealable = false;
				if (!this.invItem.questItem)
				{
					if (this.invItem.StealFromInnocent(agent))
					{
						agent.skillPoints.AddPoints("StealPointsNegative", 1);
					}
					else
					{
						agent.skillPoints.AddPoints("StealPoints", 1);
					}
				}
				gc.stats.AddToStat(agent, "StoleItems", 1);
			}
			// Set before DestroyMe so DestroyMe2 treats the removal as a pickup.
			this.pickingUp = true;
			if (this.startingOwner != 0)
			{
				if (this.startingOwner != 888 || !agent.statusEffects.hasStatusEffect("AboveTheLaw"))
				{
					if (!agent.statusEffects.hasTrait("NoStealPenalty"))
					{
						gc.OwnCheck(agent, this.go, "Normal", 0);
					}
				}
			}
			this.DestroyMe();
			agent.inventory.PlayPickupSound(agent, this.invItem);
		}
	}

	/// <summary>
	/// On clients an enabled real item registers itself through DoEnable, unless
	/// DestroyMeFromClient is hiding it.
	/// </summary>
	private void OnEnable()
	{
		if (!gc.serverPlayer && base.CompareTag("Item") && !this.destroyingFromClient)
		{
			this.DoEnable();
		}
	}

	/// <summary>
	/// Prepares an item for a new use. Without pooling it takes the next id from gc.itemCount
	/// (post-increment: a count of 7 gives id 7 and leaves 8) and joins itemDic and itemList, or
	/// wreckageList. On the server it then resets all per-use state. On a pooled client it
	/// registers only once loading is done or outside debug mode.
	/// </summary>
	public void DoEnable()
	{
		if (!gc.activePooling)
		{
			this.itemID = gc.itemCount++;
			if (base.CompareTag("Item"))
			{
				gc.itemDic.Add(this.itemID, this);
				gc.itemList.Add(this);
				this.itemCollider.enabled = true;
				this.itemHitboxCollider.enabled = true;
				this.isRealItem = true;
				this.fakeActive = true;
				if (this.rb.isKinematic)
				{
					this.rb.isKinematic = false;
				}
			}
			else
			{
				gc.wreckageList.Add(this);
			}
		}
		if (this.networkTransform != null)
		{
			this.networkTransform.enabled = true;
		}
		this.curPosition = this.tr.position;
		// Clearing doTempAwake keeps a pending TempAwake2 from deactivating an item that has just
		// been spawned.
		this.doTempAwake = false;
		this.destroySafeguard = false;
		this.turnedIntoWreckage2 = false;
		this.burnt = false;
		if (gc.serverPlayer)
		{
			try
			{
				base.transform.parent = gc.itemsNest.transform;
			}
			catch
			{
			}
			// Zeroes the pathfinding penalty of any danger still attached and refreshes tile
			// penalties before danger is dropped below; failures here are caught.
			try
			{
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				gc.tileInfo.RefreshPenalties(this.danger.tr.position);
			}
			catch
			{
			}
			if (!gc.activePooling)
			{
				this.itemCollider.enabled = true;
				if (this.objectSprite.itemHitbox != null)
				{
					this.objectSprite.itemHitbox.enabled = true;
				}
			}
			this.fire = null;
			this.animator.enabled = false;
			this.belongsToUID = 0;
			this.owner = null;
			this.thrower = null;
			this.throwerReal = null;
			this.source = null;
			this.startingOwner = 0;
			this.timer = -1f;
			this.cantPickUp = false;
			this.functional = true;
			this.fellInHole = false;
			this.overHole = false;
			this.itemCount = 0;
			this.throwDamage = 0;
			this.throwDamageMod = 0;
			this.pause = -50f;
			this.destroying = false;
			this.prisonObject = 0;
			this.invItem = null;
			this.canHitOwner = true;
			this.interactable = true;
			this.pickingUp = false;
			this.justSpilled = false;
			this.airborne = false;
			this.wasAirborne = false;
			this.beingThrown = false;
			this.dangerPenalty = false;
			this.otherDamageMode = false;
			this.containerExplosion = null;
			this.interactingAgent = null;
			this.someoneInteracting = false;
			this.makeObjectsHaveColliders = false;
			this.important = false;
			this.itemHitbox.item = this;
			this.hazardType = "";
			this.mouseable = true;
			this.overHole = false;
			this.itemObject = null;
			this.hasItemObject = false;
			this.destroyedForReal = false;
			this.rogueVisionSeen = false;
			this.rogueVisionInvisible = false;
			this.cameFromTube = null;
			this.onIce = false;
			this.isRealItem = false;
			this.isGiblet = false;
			this.isWreckage = false;
			this.isFactoryItem = false;
			if (this.rb.isKinematic)
			{
				this.rb.isKinematic = false;
			}
			this.rb.drag = 5f;
			this.danger = null;
			this.hasDanger = false;
			this.canCleanUp = false;
			this.boomboxPlaying = false;
			this.timeInWall = 0;
			this.destroyingFromClient = false;
			this.didExplode = false;
			this.dontStealFromGround = false;
			this.didFakeStart = false;
			this.lightBrightnessTiming = 0;
			this.timeSinceSpawn = 0f;
			this.noJump = false;
			this.timeInLevelAirborne = 0f;
			this.justPlayedJumpIntoWater = 0;
			this.streamingOutOfView = false;
			this.streamingItemMoving = false;
			this.streamingSavePos = Vector2.zero;
		}
		else if (!gc.activePooling)
		{
			if (base.CompareTag("Item"))
			{
				this.isRealItem = true;
			}
		}
		else if (gc.loadComplete || !gc.debugMode)
		{
			this.itemID = gc.itemCount++;
			if (base.CompareTag("Item"))
			{
				gc.itemDic.Add(this.itemID, this);
				gc.itemList.Add(this);
				this.itemCollider.enabled = true;
				this.itemHitboxCollider.enabled = true;
				this.isRealItem = true;
				this.fakeActive = true;
			}
			else
			{
				gc.wreckageList.Add(this);
			}
		}
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Pooled activation: registers the item under a fresh id, turns the colliders and shadow back
	/// on, then runs OnEnable so clients also go through DoEnable.
	/// </summary>
	public override void FakeSetActive()
	{
		base.FakeSetActive();
		this.itemID = gc.itemCount++;
		if (base.CompareTag("Item"))
		{
			gc.itemDic.Add(this.itemID, this);
			gc.itemList.Add(this);
		}
		else
		{
			gc.wreckageList.Add(this);
		}
		this.itemCollider.enabled = true;
		this.itemHitboxCollider.enabled = true;
		this.shadowRenderer.enabled = true;
		this.OnEnable();
	}

	public override void FakeSetInactive()
	{
		base.FakeSetInactive();
		this.OnDisable();
	}

	/// <summary>
	/// Clients run FakeStart from Unity's Start; on the server other callers run it.
	/// </summary>
	private void Start()
	{
		if (!gc.serverPlayer)
		{
			this.FakeStart();
		}
	}

	/// <summary>
	/// Finishes setup after a spawn or reuse: records the net id and attaches lighting. For real
	/// items on clients it also rebuilds invItem from the synced fields, sets sprite and animation,
	/// resolves the owner and replays drop actions. For real items the server starts the recharge
	/// loops, and both sides set the shadow and pickup state, queue list registration and hide the
	/// item if RogueVisionCheck fails.
	/// </summary>
	public void FakeStart()
	{
		this.didFakeStart = true;
		if (gc.multiplayerMode && base.CompareTag("Item"))
		{
			this.objectNetID = base.GetComponent<NetworkIdentity>().netId;
		}
		// SetLighting is asked only until a lightTemp exists; after that hasLightTemp stays true.
		if (!this.hasLightTemp)
		{
			gc.spawnerMain.SetLighting(this);
		}
		if (this.lightTemp != null)
		{
			this.hasLightTemp = true;
		}
		// BearTrapPark's light is drawn at twice the size; other items reset theirs to scale 1.
		if (this.itemName == "BearTrapPark" && this.hasLightTemp)
		{
			this.lightTemp.tr.localScale = new Vector3(2f, 2f, 1f);
		}
		else if (this.hasLightTemp)
		{
			this.lightTemp.tr.localScale = Vector3.one;
		}
		if (!base.CompareTag("Wreckage"))
		{
			if (!gc.serverPlayer)
			{
				this.invItem = new InvItem();
				this.invItem.invItemName = this.itemName;
				this.invItem.invItemCount = this.itemCount;
				// The synced first content is added only when it is non-empty and not already
				// present.
				if (this.firstContents != string.Empty && this.firstContents != null && !this.invItem.contents.Contains(this.firstContents))
				{
					this.invItem.contents.Add(this.firstContents);
				}
				this.invItem.SetupDetails(false);
				// TossItem draws the carried object's sprite from the object sprite sheet; other
				// items use SpawnItemSprite.
				if (this.invItem.invItemName == "TossItem")
				{
					this.invItem.spriteName = this.spriteName;
					this.itemImageReal.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.objectRealsMaterial;
					this.itemImageReal.SetSprite(gc.spawnerMain.objectSprites, this.invItem.spriteName);
				}
				else
				{
					gc.spawnerMain.SpawnItemSprite(this.invItem, this.itemImageReal, this);
				}
				this.itemImageTransform.localPosition = Vector3.zero;
				// A freshly spilled real item plays the jump animation unless it is underwater or
				// noJump is set. Underwater items float, at phase 0 while loading and at a random
				// phase after.
				if (this.justSpilled && base.CompareTag("Item") && !this.underwater && !this.noJump)
				{
					this.animator.enabled = true;
					this.animator.Play("ItemJump 1", -1, 0f);
				}
				else if (this.underwater)
				{
					this.animator.enabled = true;
					if (!gc.loadComplete)
					{
						this.animator.Play("ItemFloat", -1, 0f);
					}
					else
					{
						this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
					}
				}
				else
				{
					this.animator.enabled = false;
					this.itemImageRealTransform.localPosition = Vector3.zero;
				}
				this.invItem.slotNum = -1;
				if (this.dangerous && !this.invItem.dontFlash)
				{
					this.objectSprite.dangerous = true;
				}
				if (this.flashingRepeatedly)
				{
					this.objectSprite.flashingRepeatedly = true;
				}
				// ownerID arrives as a network id. If the owner object is found locally, the item
				// stops colliding with the owner's body and item colliders, which SetCanHitOwner
				// can undo.
				if (this.ownerID != NetworkInstanceId.Invalid)
				{
					GameObject ownerObject = ClientScene.FindLocalObject(this.ownerID);
					if (ownerObject != null)
					{
						this.owner = ownerObject.GetComponent<Agent>();
					}
				}
				if (this.owner != null)
				{
					Physics2D.IgnoreCollision(base.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), this.owner.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
					Physics2D.IgnoreCollision(base.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), this.owner.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
				}
				// The server's ActionsAfterDrop sets this synced flag, so clients replay the same
				// actions here.
				if (this.clientActionsAfterDrop)
				{
					this.ActionsAfterDrop();
				}
				// Calling SetCantPickUp(false) turns the glow flags on for an item that can be
				// picked up.
				if (!this.cantPickUp)
				{
					this.SetCantPickUp(false);
				}
			}
			if (base.CompareTag("Item"))
			{
				if (gc.serverPlayer && this.invItem != null)
				{
					// Items with rechargeAmount count down to 1, and inverse items count up to
					// rechargeAmountInverse, one step per second.
					if (this.invItem.rechargeAmount > 0 && this.invItem.invItemCount > 1)
					{
						this.RechargeItem();
					}
					if (this.invItem.rechargeAmountInverse > 0 && this.invItem.invItemCount < this.invItem.rechargeAmountInverse)
					{
						this.RechargeItemInverse();
					}
				}
				if (this.invItem.noShadow)
				{
					this.shadowTr.GetComponent<MeshRenderer>().enabled = false;
				}
				else
				{
					this.shadowTr.GetComponent<MeshRenderer>().enabled = true;
				}
				if (this.invItem.itemType == "NonItem")
				{
					this.SetCantPickUp(true);
				}
				// Money and weapons are considered for gc.moneyList and gc.weaponList after a
				// delay; the coroutine needs the object to be active.
				if (this.invItem.invItemName == "Money" || this.invItem.isWeapon)
				{
					if (this.go.activeSelf)
					{
						base.StartCoroutine(this.DetermineIfOnList());
					}
				}
				MeshRenderer imageRenderer = this.itemImageReal.GetComponent<MeshRenderer>();
				// An item that RogueVisionCheck rejects is hidden along with its shadow and
				// lights; otherwise the image renderer is switched back on if it was off.
				if (!this.RogueVisionCheck())
				{
					this.rogueVisionSeen = false;
					this.rogueVisionInvisible = true;
					imageRenderer.enabled = false;
					this.shadowTr.GetComponent<MeshRenderer>().enabled = false;
					if (this.lightTemp != null)
					{
						this.lightTemp.GetComponent<MeshRenderer>().enabled = false;
					}
					if (this.lightReal != null)
					{
						this.lightReal.gameObject.SetActive(false);
					}
				}
				else if (!imageRenderer.enabled)
				{
					imageRenderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Two seconds after FakeStart, adds a still-present item to gc.weaponList (real weapons that
	/// can be picked up and have a count) or gc.moneyList, without duplicates. Items dropped by a
	/// player agent or fallen into a hole are left off.
	/// </summary>
	public IEnumerator DetermineIfOnList()
	{
		yield return new WaitForSeconds(2f);
		if (this.go.activeSelf && !this.fellInHole)
		{
			bool addToList = true;
			if (this.source != null && this.source.isAgent && this.source.playfieldObjectAgent.isPlayer != 0)
			{
				addToList = false;
			}
			if (addToList)
			{
				if (this.invItem.isWeapon && !this.invItem.Categories.Contains("NotRealWeapons") && !this.invItem.Categories.Contains("NPCsCantPickUp") && this.invItem.invItemCount > 0 && !this.cantPickUp)
				{
					if (!gc.weaponList.Contains(this))
					{
						gc.weaponList.Add(this);
					}
				}
				else if (this.invItem.invItemName == "Money" && !gc.moneyList.Contains(this))
				{
					gc.moneyList.Add(this);
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Acts only while canHitOwner is false: turns collisions with the owner's collider and item
	/// collider back on. Called on every collision and when the item lands.
	/// </summary>
	public void SetCanHitOwner()
	{
		if (!this.canHitOwner)
		{
			if (this.owner != null)
			{
				Physics2D.IgnoreCollision(this.myCollider2D, this.owner.myCollider2D, false);
				Physics2D.IgnoreCollision(this.myCollider2D, this.owner.agentItemCollider, false);
			}
			this.canHitOwner = true;
		}
	}

	/// <summary>
	/// Handles a physical impact once the level is loaded and the item is a real item that is
	/// moving and not just spilled. The server makes noise and sound first, then the other
	/// collider's tag picks the handler: agent body, object, agent item collider or wall.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other)
	{
		if (!gc.loadComplete)
		{
			return;
		}
		this.SetCanHitOwner();
		if (this.rb.velocity.magnitude > 0.001f && !this.justSpilled && this.isRealItem)
		{
			Noise noise = null;
			if (gc.serverPlayer)
			{
				// Layer 19 is what UpdateItem assigns to thrown items. Their hits make a louder
				// noise and always play a sound, while grounded hits need speed above 4 and 0.1 s
				// since spawn.
				if (this.go.layer == 19)
				{
					noise = gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.thrower);
					if (this.isRealItem)
					{
						if (!other.collider.CompareTag("AgentItemCollider") || !this.invItem.noSoundOnAgentHit)
						{
							gc.audioHandler.Play(this, "ItemHitItem");
						}
						this.TouchAnything(null);
					}
				}
				else
				{
					noise = gc.spawnerMain.SpawnNoise(this.tr.position, 0f, null, null, this.thrower);
					if (this.isRealItem)
					{
						if (this.rb.velocity.magnitude > 4f && (!other.collider.CompareTag("AgentItemCollider") || !this.invItem.noSoundOnAgentHit) && this.timeSinceSpawn > 0.1f)
						{
							gc.audioHandler.Play(this, "ItemHitItem");
						}
						this.TouchAnything(null);
					}
				}
			}
			if (other.collider.CompareTag("Agent"))
			{
				Agent hitAgent = other.collider.GetComponent<Agent>();
				// The server handles agent hits for NPCs and its own local player; a client
				// handles them only for its own local player.
				if (gc.serverPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !hitAgent.localPlayer)
				{
					return;
				}
				if (!hitAgent.statusEffects.hasTrait("DontTriggerFloorHazards") && !hitAgent.jumped && !hitAgent.dead)
				{
					this.TouchMe(hitAgent, "Agent");
				}
			}
			else if (other.collider.CompareTag("ObjectReal") || other.collider.CompareTag("MovingObjectItemCollider"))
			{
				ObjectReal objectReal = null;
				if (!gc.serverPlayer)
				{
					return;
				}
				if (other.collider.CompareTag("ObjectReal"))
				{
					objectReal = other.collider.GetComponent<ObjectReal>();
				}
				else
				{
					// MovingObjectItemCollider sits on a child, so the ObjectReal is taken from
					// its parent.
					objectReal = other.collider.transform.parent.GetComponent<ObjectReal>();
				}
				if (noise != null)
				{
					noise.transform.position = objectReal.FindDamageNoisePos(objectReal.tr.position);
				}
				if (!objectReal.notRealObject)
				{
					// Reached for objects that stop bullets, and for windows even though they let
					// bullets through.
					if (!objectReal.bulletsCanPass || !(objectReal.objectName != "Window"))
					{
						this.TouchMe(objectReal, "ObjectReal");
						// Only thrown items damage the object, take damage back from solid
						// objects, and count against the thrower's ownership.
						if (this.go.layer == 19)
						{
							objectReal.Damage(this);
							if (objectReal.destroying || objectReal.justDamaged)
							{
								gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", objectReal.tr.position, this.tr.eulerAngles.z);
								if (this.thrower != null && this.thrower.isPlayer > 0 && this.thrower.localPlayer)
								{
									gc.ScreenShake(0.2f, 80f, objectReal.tr.position, this.thrower);
									gc.FreezeFrames(1);
								}
							}
							if (!objectReal.bulletsCanPass)
							{
								this.Damage(objectReal);
							}
							if (this.thrower != null)
							{
								gc.OwnCheck(this.thrower, other.gameObject, "Normal", 1);
							}
						}
					}
				}
			}
			else if (other.collider.CompareTag("AgentItemCollider"))
			{
				Agent targetAgent = other.collider.transform.parent.GetComponent<Agent>();
				if (gc.serverPlayer && targetAgent.isPlayer > 0 && !targetAgent.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !targetAgent.localPlayer)
				{
					return;
				}
				if (!targetAgent.ghost && this.invItem.itemType != "NonItem")
				{
					// canHit is false when the thrower's DontHitAlignedCheck rejects the target;
					// items with no thrower always hit.
					bool canHit = true;
					if (this.thrower != null)
					{
						canHit = this.thrower.DontHitAlignedCheck(targetAgent);
					}
					if (!targetAgent.dead && canHit)
					{
						this.TouchMe(targetAgent, "AgentItemCollider");
					}
					if (!targetAgent.dead)
					{
						if (canHit)
						{
							targetAgent.Damage(this);
						}
						if (this.isRealItem && !this.invItem.noSoundOnAgentHit)
						{
							gc.audioHandler.Play(this, "MeleeHitAgentSmallClients");
						}
						// With KillerThrower, the item explodes on the hit, or simply breaks if it
						// has no explosion.
						if (this.thrower != null && canHit && this.thrower.statusEffects.hasStatusEffect("KillerThrower"))
						{
							if (!this.Explode())
							{
								gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
								this.DestroyMeFromClient();
							}
						}
						if (!targetAgent.disappeared && !targetAgent.sleeping && targetAgent.oma.sittingDir == 0)
						{
							// The knockback is 12 when the item carries an object and 6 otherwise.
							if (this.itemObject != null)
							{
								targetAgent.movement.KnockBackItem(this.go, 12f, this);
							}
							else
							{
								targetAgent.movement.KnockBackItem(this.go, 6f, this);
							}
							gc.playerControl.Vibrate(targetAgent.isPlayer, 0.1f, 0.075f);
						}
					}
					else if (!targetAgent.disappeared && !targetAgent.sleeping && targetAgent.oma.sittingDir == 0)
					{
						// Corpses are shoved by speed/4*50, clamped to 0..150; for example, speed
						// 8 gives 100 and speed 16 is capped at 150.
						targetAgent.movement.KnockBack(this.go, Mathf.Clamp(this.rb.velocity.magnitude / 4f * 50f, 0f, 150f), targetAgent);
					}
					// Screen shake and freeze frames happen only when the target or the owner is a
					// local player, and are stronger when the hit killed the target.
					if (this.owner != null)
					{
						if (targetAgent.justDied && ((targetAgent.isPlayer > 0 && targetAgent.localPlayer) || (this.owner.isPlayer > 0 && this.owner.localPlayer)))
						{
							gc.ScreenShake(0.25f, 160f, targetAgent.tr.position, this.thrower);
							gc.FreezeFrames(2);
						}
						else if ((targetAgent.isPlayer > 0 && targetAgent.localPlayer) || (this.owner.isPlayer > 0 && this.owner.localPlayer))
						{
							gc.ScreenShake(0.2f, 80f, targetAgent.tr.position, this.thrower);
							gc.FreezeFrames(1);
						}
					}
					if (canHit)
					{
						this.Damage(targetAgent);
					}
					// An NPC other than the thrower gains a strike against a visible thrower; in
					// the tutorial a rock calls RockedResistanceLeader instead. dontHate
					// suppresses this once and is then cleared.
					if (!targetAgent.dontHate && targetAgent != this.thrower && this.thrower != null && targetAgent.isPlayer == 0)
					{
						if (gc.levelType == "Tutorial")
						{
							if (this.itemName == "Rock")
							{
								gc.tutorial.RockedResistanceLeader(targetAgent);
							}
						}
						else if (!this.thrower.invisible)
						{
							targetAgent.relationships.AddStrikes(this.thrower, 1);
						}
					}
					targetAgent.dontHate = false;
				}
			}
			else if (other.collider.CompareTag("Wall"))
			{
				if (!gc.serverPlayer)
				{
					return;
				}
				// Thrown items take damage from walls; fast items of any kind also play the hit
				// sound and call TouchAnything.
				if (this.go.layer == 19)
				{
					this.Damage(null);
				}
				if (this.rb.velocity.magnitude > 4f)
				{
					gc.audioHandler.Play(this, "ItemHitItem");
					this.TouchAnything(null);
				}
			}
		}
	}

	public override void Damage(PlayfieldObject damagerObject)
	{
		this.Damage(damagerObject, false);
	}

	/// <summary>
	/// After base damage, special items react by name. Explosive items that are armed (dangerous or
	/// flashing) blow up when hit by an explosion, fire or bullet.
	/// </summary>
	public override void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		base.Damage(damagerObject, fromClient);
		if (this.invItem.specialDamage)
		{
			this.SpecialDamage(damagerObject);
		}
		if (this.invItem.incendiaryDamage && damagerObject != null && (this.dangerous || this.objectSprite.flashingRepeatedly) && (damagerObject.CompareTag("Explosion") || damagerObject.CompareTag("Fire") || damagerObject.CompareTag("Bullet")))
		{
			this.IncendiaryDamage(damagerObject);
		}
	}

	/// <summary>
	/// Arms an item as it is thrown: clears the four glow flags, then per item name disables
	/// interaction and pickup and sets up dangers, fuses and environment tracking. Grenades get a 1
	/// s timer. The sprite's dangerous and flashing flags are then copied to the synced properties.
	/// </summary>
	public void ThrowAsWeapon()
	{
		this.objectSprite.useWithItemB[0] = false;
		this.objectSprite.useWithItemB[1] = false;
		this.objectSprite.useWithItemB[2] = false;
		this.objectSprite.useWithItemB[3] = false;
		switch (this.itemName)
		{
			case "BearTrap":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.objectSprite.dangerous = true;
				break;
			case "Grenade":
			case "GrenadeEMP":
			case "GrenadeKnocker":
			case "GrenadeDizzy":
			case "GrenadeWarp":
				this.timer = 1f;
				this.interactable = false;
				this.SetCantPickUp(true);
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Large");
				this.hasDanger = true;
				this.dangerPenaltyAmount = 0;
				this.danger.avoidInCombat = false;
				this.objectSprite.flashingRepeatedly = true;
				// makeObjectsHaveColliders goes with membership in gc.objectModifyEnvironmentList,
				// which DestroyMe2 removes.
				this.makeObjectsHaveColliders = true;
				gc.objectModifyEnvironmentList.Add(this);
				break;
			case "LandMine":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.objectSprite.dangerous = true;
				this.makeObjectsHaveColliders = true;
				gc.objectModifyEnvironmentList.Add(this);
				break;
			case "BananaPeel":
			case "ParalyzerTrap":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.objectSprite.dangerous = true;
				break;
			case "MolotovCocktail":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Large");
				this.danger.avoidInCombat = false;
				this.hasDanger = true;
				this.makeObjectsHaveColliders = true;
				gc.objectModifyEnvironmentList.Add(this);
				break;
			case "StickyMine":
			case "TripMine":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Large");
				this.hasDanger = true;
				break;
			case "TossItem":
				this.interactable = false;
				this.SetCantPickUp(true);
				break;
		}
		if (this.objectSprite.dangerous)
		{
			this.dangerous = true;
		}
		if (this.objectSprite.flashingRepeatedly)
		{
			this.flashingRepeatedly = true;
		}
	}

	/// <summary>
	/// Name-specific reactions to damage. Drugs or a syringe damaged by an air conditioner become
	/// gas, and a water pump spreads them as poison to itself and its lakes. Traps and projectiles
	/// act when the damager is an agent, a deployed boombox stops, and a TossItem breaks. Most
	/// reactions end with DestroyMeFromClient.
	/// </summary>
	public void SpecialDamage(PlayfieldObject damagerObject)
	{
		if (this.invItem.invItemName == "Syringe" || (this.invItem.itemType == "Consumable" && this.invItem.Categories.Contains("Drugs")))
		{
			if (damagerObject != null)
			{
				if (damagerObject.objectName == "AirConditioner")
				{
					((AirConditioner)damagerObject).CreateGas(this.invItem);
					gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					this.DestroyMeFromClient();
				}
				else if (damagerObject.objectName == "WaterPump")
				{
					WaterPump waterPump = (WaterPump)damagerObject;
					waterPump.SpreadPoisonStart(this.invItem, false);
					if (waterPump.lake != null)
					{
						waterPump.lake.SpreadPoisonStart(this.invItem, false, this.invItem.agent);
					}
					else if (waterPump.lakeList.Count > 0)
					{
						for (int i = 0; i < waterPump.lakeList.Count; i++)
						{
							waterPump.lakeList[i].SpreadPoisonStart(this.invItem, false, this.invItem.agent);
						}
					}
					gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					this.DestroyMeFromClient();
				}
			}
		}
		switch (this.invItem.invItemName)
		{
			case "BananaPeel":
				if (damagerObject != null && damagerObject.CompareTag("Agent"))
				{
					Agent slipAgent = (Agent)damagerObject;
					if (!slipAgent.dead && !slipAgent.sleeping && slipAgent.oma.sittingDir == 0 && !this.underwater && !slipAgent.underWater)
					{
						slipAgent.Trip(this);
						gc.audioHandler.Play(slipAgent, "Slip");
						gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
						this.DestroyMeFromClient();
					}
				}
				break;
			case "BearTrap":
			case "BearTrapPark":
				if (damagerObject != null && damagerObject.CompareTag("Agent"))
				{
					Agent trappedAgent = (Agent)damagerObject;
					// Agents are still trapped on the frame they die.
					if (!trappedAgent.dead || trappedAgent.justDied)
					{
						this.invItem.addStatusEffect(trappedAgent, this.owner);
						gc.audioHandler.Play(trappedAgent, "BearTrapSnap");
						gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
						this.DestroyMeFromClient();
					}
				}
				break;
			case "Boombox":
				// Only a deployed boombox (cantPickUp) is switched off: functional goes false,
				// which ends BoomboxPlay, and every noise in gc.noiseList made by a Boombox is
				// removed.
				if (this.cantPickUp)
				{
					this.functional = false;
					this.animator.enabled = false;
					if (this.stateIndicator != null)
					{
						this.stateIndicator.StateIndicatorOff();
					}
					for (int j = 0; j < gc.noiseList.Count; j++)
					{
						if (gc.noiseList[j].playfieldObject != null && gc.noiseList[j].playfieldObject.objectName == "Boombox")
						{
							gc.noiseList[j].DestroyMe();
						}
					}
					this.StopItemAudio();
				}
				break;
			case "LandMine":
				if (this.airborne && damagerObject != null && damagerObject.playfieldObjectType == "Agent")
				{
					this.Explode();
				}
				break;
			case "ParalyzerTrap":
				if (damagerObject != null && damagerObject.CompareTag("Agent"))
				{
					Agent paralyzedAgent = (Agent)damagerObject;
					if (!paralyzedAgent.dead || paralyzedAgent.justDied)
					{
						this.invItem.addStatusEffect(paralyzedAgent, this.owner);
						gc.audioHandler.Play(paralyzedAgent, "Paralyzer");
						gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
						if (this.owner != null && paralyzedAgent.movement.HasLOSAgent360(this.owner) && !this.owner.invisible)
						{
							paralyzedAgent.relationships.AddRelHate(this.owner, 5);
						}
						this.DestroyMeFromClient();
					}
				}
				break;
			case "Rock":
				if (damagerObject != null && damagerObject.CompareTag("Agent"))
				{
					Agent rockedAgent = (Agent)damagerObject;
					gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					// Inhuman or mech targets get yellow blood; each effect is spawned locally and
					// through the player agent's objectMultPlayfield.
					if (rockedAgent.inhuman || rockedAgent.mechFilled || rockedAgent.mechEmpty)
					{
						gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", rockedAgent.tr.position, this.tr.eulerAngles.z);
						gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHitYellow", rockedAgent.tr.position, this.tr.eulerAngles.z, false, rockedAgent);
					}
					else
					{
						gc.spawnerMain.SpawnParticleEffect("BloodHit", rockedAgent.tr.position, this.tr.eulerAngles.z);
						gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHit", rockedAgent.tr.position, this.tr.eulerAngles.z, false, rockedAgent);
					}
					this.DestroyMeFromClient();
				}
				break;
			case "Shuriken":
				if (damagerObject != null && damagerObject.CompareTag("Agent"))
				{
					Agent cutAgent = (Agent)damagerObject;
					gc.audioHandler.Play(cutAgent, "MeleeHitAgentCutSmallClients");
					gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					if (cutAgent.inhuman || cutAgent.mechFilled || cutAgent.mechEmpty)
					{
						gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", cutAgent.tr.position, this.tr.eulerAngles.z);
						gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHitYellow", cutAgent.tr.position, this.tr.eulerAngles.z, false, cutAgent);
					}
					else
					{
						gc.spawnerMain.SpawnParticleEffect("BloodHit", cutAgent.tr.position, this.tr.eulerAngles.z);
						gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHit", cutAgent.tr.position, this.tr.eulerAngles.z, false, cutAgent);
					}
					this.DestroyMeFromClient();
				}
				break;
			case "TossItem":
			{
				bool breakItem = true;
				// Hitting another item does not break a TossItem.
				if (damagerObject != null && damagerObject.CompareTag("Item"))
				{
					breakItem = false;
				}
				if (breakItem)
				{
					if (this.itemObject != null)
					{
						if (damagerObject != null && damagerObject.CompareTag("Agent"))
						{
							Agent hitAgent = (Agent)damagerObject;
							// A gravestone that kills unlocks KillWithGravestone, directly for a
							// local player thrower or by RPC for a remote player thrower in
							// multiplayer.
							if (this.itemObject.objectName == "Gravestone" && hitAgent.dead && this.thrower != null)
							{
								if (this.thrower.localPlayer && this.thrower.isPlayer != 0)
								{
									gc.unlocks.DoUnlockEarly("KillWithGravestone", "Extra");
								}
								else if (gc.multiplayerMode && this.thrower.isPlayer != 0)
								{
									this.thrower.objectMult.CallRpcUnlockEarly("KillWithGravestone", "Extra");
								}
							}
							if (this.itemObject.itemObjectStatusEffect != string.Empty && this.itemObject.itemObjectStatusEffect != null)
							{
								hitAgent.statusEffects.AddStatusEffect(this.itemObject.itemObjectStatusEffect, this.thrower);
							}
							// The DizzyB roll is made only when the Dizzy roll fails.
							if (gc.percentChance(20))
							{
								hitAgent.statusEffects.AddStatusEffect("Dizzy");
							}
							else if (gc.percentChance(5))
							{
								hitAgent.statusEffects.AddStatusEffect("DizzyB");
							}
						}
						// The carried object is moved to the impact point, destroyed, and charged
						// to the owner.
						this.itemObject.tr.position = this.tr.position;
						this.itemObject.DestroyMe(this.owner);
						gc.OwnCheck(this.owner, this.itemObject.go, "Normal", 1);
						this.itemObject = null;
						this.hasItemObject = false;
					}
					gc.spawnerMain.SpawnNoise(this.tr.position, 1f, this, null);
					this.DestroyMeFromClient();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Stops looping audio through StopOnClients: the Boombox sound for a boombox and FireworksLoop
	/// for fireworks. Nothing happens for other names or without an invItem.
	/// </summary>
	public void StopItemAudio()
	{
		if (this.invItem != null)
		{
			string invItemName = this.invItem.invItemName;
			if (invItemName != null)
			{
				if (!(invItemName == "Boombox"))
				{
					if (!(invItemName == "Fireworks"))
					{
						return;
					}
				}
				else
				{
					gc.audioHandler.StopOnClients(this, "Boombox");
					return;
				}
				gc.audioHandler.StopOnClients(this, "FireworksLoop");
			}
		}
	}

	/// <summary>
	/// Items with explosive payloads hand off to Explode, which acts only for names in its own
	/// switch.
	/// </summary>
	public void IncendiaryDamage(PlayfieldObject damagerObject)
	{
		switch (this.invItem.invItemName)
		{
			case "Grenade":
			case "GrenadeEMP":
			case "GrenadeKnocker":
			case "GrenadeDizzy":
			case "GrenadeWarp":
			case "SlaveHelmet":
			case "LandMine":
			case "RemoteBomb":
			case "MolotovCocktail":
				this.Explode();
				break;
		}
	}

	/// <summary>
	/// Called by UpdateItem when timer reaches zero. Grenades and time bombs explode, and fireworks
	/// start FireworksDisplay. A monkey barrel removes its danger, spawns three Gorilla agents near
	/// itself and is destroyed.
	/// </summary>
	public void TimeRunOut()
	{
		switch (this.invItem.invItemName)
		{
			case "Grenade":
			case "GrenadeEMP":
			case "GrenadeKnocker":
			case "GrenadeDizzy":
			case "GrenadeWarp":
			case "TimeBomb":
				this.Explode();
				break;
			case "MonkeyBarrel":
			{
				Agent gorilla = null;
				if (this.danger != null)
				{
					this.danger.DestroyMe(false);
				}
				for (int i = 0; i < 3; i++)
				{
					gorilla = gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(this.tr.position, null, 0f, 0.32f, true, false), null, "Gorilla", "MonkeyBarrel", null);
					gorilla.SpawnParticleEffect("Spawn", gorilla.tr.position, 0f);
				}
				gc.audioHandler.Play(this, "ExplodeMonkeyBarrel");
				this.DestroyMe();
				break;
			}
			case "Fireworks":
				base.StartCoroutine(this.FireworksDisplay());
				break;
		}
	}

	/// <summary>
	/// Spawns the explosion that matches the item name, credits it to owner, destroys the item and
	/// returns true. didExplode is set before the switch, so each activation explodes at most once,
	/// and a name with no explosion returns false.
	/// </summary>
	public bool Explode()
	{
		if (!this.didExplode)
		{
			this.didExplode = true;
			switch (this.itemName)
			{
				case "Grenade":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				case "GrenadeEMP":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "EMP", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				case "GrenadeKnocker":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Knocker", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				case "GrenadeDizzy":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Dizzy", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				case "GrenadeWarp":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Warp", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				case "TimeBomb":
				{
					Explosion hugeExplosion = gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Huge", false, -1, false, true);
					hugeExplosion.agent = this.owner;
					hugeExplosion.realSource = this;
					this.DestroyMeFromClient();
					return true;
				}
				case "RemoteBomb":
				{
					string explosionType = "Normal";
					// A remote bomb explodes as "Big" for owners with BigRemoteBombExplosions or a
					// Demolitionist using the super special ability.
					if (this.owner != null && (this.owner.statusEffects.hasTrait("BigRemoteBombExplosions") || (this.owner.oma.superSpecialAbility && this.owner.agentName == "Demolitionist")))
					{
						explosionType = "Big";
					}
					Explosion remoteExplosion = gc.spawnerMain.SpawnExplosion(this, this.tr.position, explosionType, false, -1, false, true);
					remoteExplosion.agent = this.owner;
					remoteExplosion.realSource = this;
					this.DestroyMeFromClient();
					return true;
				}
				case "LandMine":
				{
					Explosion mineExplosion = null;
					// For land mines, clients pass false as the last SpawnExplosion argument and
					// the server passes true.
					if (gc.serverPlayer)
					{
						mineExplosion = gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, true);
					}
					else
					{
						mineExplosion = gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, false);
					}
					mineExplosion.agent = this.owner;
					mineExplosion.realSource = this;
					this.DestroyMeFromClient();
					return true;
				}
				case "MolotovCocktail":
					gc.spawnerMain.SpawnExplosion(this, this.tr.position, "FireBomb", false, -1, false, true).agent = this.owner;
					this.DestroyMeFromClient();
					return true;
				default:
					return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Clears hitCauser after two seconds only if no newer call has replaced it; for example, a
	/// second call at 1 s keeps its agent until 3 s.
	/// </summary>
	public IEnumerator HitCauserCoroutine(Agent causerAgent)
	{
		this.hitCauser = causerAgent;
		yield return new WaitForSeconds(2f);
		if (this.hitCauser == causerAgent)
		{
			this.hitCauser = null;
		}
		yield break;
	}

	/// <summary>
	/// true clears the four glow flags; false sets them unless gc.objectGlowDisabled, in which case
	/// they are left as they were.
	/// </summary>
	public void SetCantPickUp(bool type)
	{
		this.cantPickUp = type;
		if (type)
		{
			this.objectSprite.useWithItemB[0] = false;
			this.objectSprite.useWithItemB[1] = false;
			this.objectSprite.useWithItemB[2] = false;
			this.objectSprite.useWithItemB[3] = false;
		}
		else if (!gc.objectGlowDisabled)
		{
			this.objectSprite.useWithItemB[0] = true;
			this.objectSprite.useWithItemB[1] = true;
			this.objectSprite.useWithItemB[2] = true;
			this.objectSprite.useWithItemB[3] = true;
		}
	}

	/// <summary>
	/// While functional, spawns a distracting noise of size 3 at the boombox every second;
	/// SpecialDamage clearing functional ends the loop.
	/// </summary>
	public IEnumerator BoomboxPlay()
	{
		float boomBoxTimer = 1f;
		while (this.functional)
		{
			boomBoxTimer -= Time.deltaTime;
			if (boomBoxTimer <= 0f)
			{
				gc.spawnerMain.SpawnNoise(this.tr.position, 3f, this, null).distraction = true;
				boomBoxTimer = 1f;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Fires ten rockets at random gaps of 0.3–0.6 s, so the show lasts about 3–6 s, then ends in a
	/// normal explosion and removes the item.
	/// </summary>
	public IEnumerator FireworksDisplay()
	{
		this.StopItemAudio();
		for (int i = 0; i < 10; i++)
		{
			this.FireworksFire(0, 0, null);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.6f));
		}
		Explosion explosion = gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, true);
		explosion.agent = this.owner;
		explosion.realSource = this;
		this.DestroyMeFromClient();
		yield break;
	}

	/// <summary>
	/// Spawns one rocket bullet 0.48 units out, at a random angle on the server or at the given
	/// angle on a client. In multiplayer the server then sends the angle as text with the net id
	/// and owner, so clients replay the shot through ObjectAction.
	/// </summary>
	public void FireworksFire(int bulletNetID, int bulletRotation, Agent fireworksOwner)
	{
		if (fireworksOwner != null)
		{
			this.owner = fireworksOwner;
		}
		Bullet bullet = gc.spawnerMain.SpawnBullet(this.tr.position, bulletStatus.Rocket, this);
		float rotation = 0f;
		if (gc.serverPlayer)
		{
			// The int overload of Random.Range excludes its upper bound, so the angle is a whole
			// number from 0 to 358.
			rotation = UnityEngine.Random.Range(0, 359);
		}
		else
		{
			rotation = (float)bulletRotation;
		}
		bullet.movement.RotateToAngleTransform(rotation);
		bullet.movement.MoveForwardTransform(0.48f);
		gc.audioHandler.Play(this, "FireworksFire");
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
			NetworkInstanceId causerAgentID = NetworkInstanceId.Invalid;
			if (this.owner != null)
			{
				causerAgentID = this.owner.objectNetID;
			}
			// A whole-number float such as 127 becomes "127", which ObjectAction reads back with
			// int.Parse.
			gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "FireworksFire", rotation.ToString(), (float)bulletNetID, causerAgentID);
		}
	}

	/// <summary>
	/// Replays a server FireworksFire on this peer; extraObject is dereferenced for the owner, so
	/// it must be non-null.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (myAction == "FireworksFire")
		{
			this.FireworksFire((int)extraFloat, int.Parse(extraString), extraObject.playfieldObjectAgent);
		}
	}

	/// <summary>
	/// Contact with an armed hazard outside cinematics. Banana peels pass an agent or item to their
	/// own Damage, and traps hurt an agent and then themselves. Land mines explode on any agent or
	/// item, a deployed molotov explodes, and a deployed remote bomb explodes only when struck by a
	/// melee hitbox.
	/// </summary>
	public void TouchMe(PlayfieldObject playfieldObject, string touchType)
	{
		if (this.dangerous && !gc.cinematic)
		{
			switch (this.invItem.invItemName)
			{
				case "BananaPeel":
					if (!this.airborne && this.cantPickUp && (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item"))
					{
						this.Damage(playfieldObject);
					}
					break;
				case "BearTrap":
				case "BearTrapPark":
				case "ParalyzerTrap":
					if (!this.airborne && this.cantPickUp && playfieldObject.playfieldObjectType == "Agent")
					{
						playfieldObject.Damage(this);
						this.Damage(playfieldObject);
					}
					break;
				case "LandMine":
					if (!this.airborne && (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item"))
					{
						this.Explode();
					}
					break;
				case "MolotovCocktail":
					if (!this.airborne && this.cantPickUp && (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item"))
					{
						this.Explode();
					}
					break;
				case "RemoteBomb":
					if (!this.airborne && this.cantPickUp && touchType == "MeleeHitbox" && (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item"))
					{
						// On a client the striking agent becomes the owner, so the explosion is
						// credited to it.
						if (playfieldObject.playfieldObjectType == "Agent" && !gc.serverPlayer)
						{
							this.owner = playfieldObject.playfieldObjectAgent;
						}
						this.Explode();
					}
					break;
			}
		}
	}

	/// <summary>
	/// Any contact except a window makes a deployed molotov explode.
	/// </summary>
	public void TouchAnything(PlayfieldObject playfieldObject)
	{
		if (playfieldObject != null && playfieldObject.objectName == "Window")
		{
			return;
		}
		if (!gc.cinematic)
		{
			if (this.invItem.invItemName == "MolotovCocktail" && this.cantPickUp)
			{
				this.Explode();
			}
		}
	}

	/// <summary>
	/// Called when UpdateItem sees a thrown item land away from a hole; a deployed molotov
	/// explodes.
	/// </summary>
	public void LandOnGround()
	{
		if (!gc.cinematic)
		{
			if (this.invItem.invItemName == "MolotovCocktail" && this.cantPickUp)
			{
				this.Explode();
			}
		}
	}

	/// <summary>
	/// A client sends CmdDestroyItemFromClient and hides the item, flagging destroyingFromClient;
	/// the server destroys it directly.
	/// </summary>
	public void DestroyMeFromClient()
	{
		if (!gc.serverPlayer)
		{
			Debug.Log("CmdDestroyItemFromClient " + this);
			gc.playerAgent.objectMult.CallCmdDestroyItemFromClient(this.objectNetID);
			this.destroyingFromClient = true;
			this.go.SetActive(false);
		}
		else
		{
			this.DestroyMe();
		}
	}

	/// <summary>
	/// Stops the item and starts DestroyMe2 once per activation. An item that a client has hidden
	/// is reactivated first, because a coroutine cannot start on an inactive GameObject.
	/// </summary>
	public override void DestroyMe()
	{
		this.rb.velocity = Vector2.zero;
		if (this.go.activeSelf || this.destroyingFromClient)
		{
			if (!this.destroySafeguard)
			{
				if (this.destroyingFromClient && !this.go.activeSelf)
				{
					this.go.SetActive(true);
				}
				this.destroySafeguard = true;
				base.StartCoroutine("DestroyMe2");
			}
		}
	}

	/// <summary>
	/// Tears the item down. On the server outside level changes, a key, key card or safe
	/// combination that was not picked up is rescued and respawned next to the nearest living
	/// player. Losing a quest item can fail its quest. Lists, synced flags, physics and streaming
	/// data are then cleared before the base DestroyMe.
	/// </summary>
	public IEnumerator DestroyMe2()
	{
		bool dontDestroyKeyItem = false;
		if (gc.serverPlayer && !this.pickingUp && !this.destroyedForReal && gc.loadComplete && !gc.levelTransitioning)
		{
			if (this.invItem.invItemName == "Key" || this.invItem.invItemName == "KeyCard" || this.invItem.invItemName == "SafeCombination")
			{
				dontDestroyKeyItem = true;
			}
		}
		// During a level transition, colliders go off without making the body kinematic; a rescued
		// key item skips this step.
		if (gc.levelTransitioning)
		{
			this.SetupDestroyStuff(false);
		}
		else if (!dontDestroyKeyItem)
		{
			this.SetupDestroyStuff(true);
		}
		this.animator.enabled = false;
		this.itemImageRealTransform.localPosition = Vector3.zero;
		base.CancelInvoke();
		this.StopItemAudio();
		if (this.stateIndicator != null)
		{
			this.stateIndicator.StateIndicatorOff();
		}
		this.itemHitbox.transform.localScale = Vector3.one;
		// On the server, removal by anything other than pickup, a hole or a level change flashes
		// the item for 0.05 s; wreckage and FactoryObject do not flash.
		if (!this.pickingUp && !this.fellInHole && gc.serverPlayer && !gc.levelTransitioning && !base.CompareTag("Wreckage") && this.itemName != "FactoryObject" && (gc.serverPlayer || this.cantPickUp))
		{
			this.objectSprite.Flash();
			yield return new WaitForSeconds(0.05f);
			this.objectSprite.flashTime = 0f;
			this.objectSprite.SetHighlight("Off");
		}
		// For each main quest targeting this item, the quest fails unless some player holds an
		// item of that name. FindBombs quests never fail here; they count the destruction for the
		// owning player, or player 1 when there is none.
		if (this.invItem.questItem)
		{
			if (gc.serverPlayer && !gc.levelTransitioning)
			{
				foreach (Quest quest in gc.quests.mainQuestList)
				{
					if (this.invItem.invItemName == quest.questTargetName1)
					{
						Debug.Log("Destroyed Quest Item: " + this.invItem.invItemName + " - " + quest.questType);
						bool failed = true;
						for (int i = 0; i < gc.playerAgentList.Count; i++)
						{
							Debug.Log(string.Concat(new object[]
							{
								"Checking player: ",
								gc.playerAgentList[i],
								" - ",
								gc.playerAgentList[i].inventory.InvItemList.Count
							}));
							if (gc.playerAgentList[i].inventory.HasItem(this.invItem.invItemName))
							{
								failed = false;
							}
						}
						Debug.Log("Failed? 1: " + failed.ToString());
						if (quest.questType == "FindBombs")
						{
							if (failed || !this.pickingUp)
							{
								bool counted = false;
								if (this.owner != null && this.owner.isPlayer > 0)
								{
									// isPlayer is 1-based, so player 2's count goes to index 1.
									quest.itemsDestroyed[this.owner.isPlayer - 1]++;
									counted = true;
								}
								if (!counted)
								{
									quest.itemsDestroyed[0]++;
								}
							}
							failed = false;
						}
						if (failed)
						{
							// In multiplayer the check is repeated after each of up to three
							// one-second waits, so an inventory that gains the item within about 3
							// s prevents the failure.
							if (gc.multiplayerMode)
							{
								yield return new WaitForSeconds(1f);
								for (int j = 0; j < gc.playerAgentList.Count; j++)
								{
									if (gc.playerAgentList[j].inventory.HasItem(this.invItem.invItemName))
									{
										failed = false;
									}
								}
								Debug.Log("Failed? 2: " + failed.ToString());
								if (failed)
								{
									yield return new WaitForSeconds(1f);
									for (int k = 0; k < gc.playerAgentList.Count; k++)
									{
										if (gc.playerAgentList[k].inventory.HasItem(this.invItem.invItemName))
										{
											failed = false;
										}
									}
									Debug.Log("Failed? 3: " + failed.ToString());
									if (failed)
									{
										yield return new WaitForSeconds(1f);
										for (int l = 0; l < gc.playerAgentList.Count; l++)
										{
											if (gc.playerAgentList[l].inventory.HasItem(this.invItem.invItemName))
											{
												failed = false;
											}
										}
										Debug.Log("Failed? 4: " + failed.ToString());
									}
								}
							}
							if (failed)
							{
								gc.quests.SetQuestProgress(quest, "Failed", "FailLostItem");
								gc.quests.StartFailedCoroutine(quest);
							}
						}
					}
				}
			}
		}
		if (dontDestroyKeyItem)
		{
			// Starts from gc.playerAgent, so there is a target even when every player is dead or a
			// ghost.
			float closestDistance = 1000000f;
			Agent closestAgent = gc.playerAgent;
			for (int m = 0; m < gc.playerAgentList.Count; m++)
			{
				if (Vector2.Distance(gc.playerAgentList[m].tr.position, this.tr.position) < closestDistance && !gc.playerAgentList[m].dead && !gc.playerAgentList[m].ghost)
				{
					closestAgent = gc.playerAgentList[m];
					closestDistance = Vector2.Distance(closestAgent.tr.position, this.tr.position);
				}
			}
			// The copy spawns 0.32 to 0.96 units from the chosen player and can be picked up
			// straight away.
			Item newItem = gc.spawnerMain.SpawnItem(gc.tileInfo.FindLocationNearLocation(closestAgent.tr.position, closestAgent, 0.32f, 0.96f, true, false), this.invItem);
			newItem.SetCantPickUp(false);
			gc.spawnerMain.SpawnParticleEffect("Spawn", newItem.tr.position, 0f);
			gc.audioHandler.Play(newItem, "Spawn");
			// EnableCollidersAgain turns this object's collider, hitbox and body back on after one
			// frame.
			base.StartCoroutine(this.EnableCollidersAgain());
		}
		// Undoes the registration made when the item was armed.
		if (this.makeObjectsHaveColliders)
		{
			gc.objectModifyEnvironmentList.Remove(this);
		}
		this.itemImageTransform.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
		if (this.itemHitbox != null)
		{
			this.itemHitbox.objectList.Clear();
		}
		if (this.itemHitboxStay != null)
		{
			this.itemHitboxStay.objectList.Clear();
		}
		// Synced hazard flags are cleared so no peer keeps showing the item as flashing, shaking
		// or dangerous.
		this.flashingRepeatedly = false;
		this.shaking = false;
		this.dangerous = false;
		if (this.movement != null)
		{
			this.movement.SetPhysics("Normal");
		}
		// An item in view is passed to UpdateTileItem(this, true); an item already out of view
		// only clears its flag.
		if (!this.streamingOutOfView)
		{
			gc.saveLoadStreaming.UpdateTileItem(this, true);
		}
		else
		{
			this.streamingOutOfView = false;
		}
		base.DestroyMe();
		yield break;
	}

	public IEnumerator EnableCollidersAgain()
	{
		yield return null;
		this.itemCollider.enabled = true;
		this.objectSprite.itemHitbox.enabled = true;
		this.rb.isKinematic = false;
		yield break;
	}

	/// <summary>
	/// Removes the item from collisions without deactivating it: dims the light to alpha 96, turns
	/// off the collider and hitbox, sets kinematic as asked, stops attached particles and ends an
	/// attached fire.
	/// </summary>
	public void SetupDestroyStuff(bool makeKinematic)
	{
		if (this.hasLightTemp)
		{
			Color32 color = this.lightTemp.fancyLight.Color;
			this.lightTemp.fancyLight.Color = new Color32(color.r, color.g, color.b, 96);
		}
		this.itemCollider.enabled = false;
		this.objectSprite.itemHitbox.enabled = false;
		this.rb.isKinematic = makeKinematic;
		if (this.attachedParticleEffect != null)
		{
			this.attachedParticleEffect.GetComponent<ParticleSystem>().Stop();
		}
		if (this.fire != null && !this.fire.destroying)
		{
			this.fire.tr.SetParent(gc.firesNest.transform);
			this.fire.timeLeft = 0f;
			this.fire.DestroyMe();
		}
	}

	/// <summary>
	/// Destroys the item one second later unless it is already destroying.
	/// </summary>
	public IEnumerator DestroyInSecond()
	{
		yield return new WaitForSeconds(1f);
		if (!this.destroying)
		{
			this.DestroyMe();
		}
		yield break;
	}

	/// <summary>
	/// Dims this item's light while it is on camera. Alpha starts at 96 and is lowered by on-camera
	/// items within 1.28 units, dead agents within 2 and ambient lights within 12; it is written
	/// only if it changed. The ±3.2 and ±12 box tests are cheap filters before the distance calls.
	/// </summary>
	private void SetLightBrightness()
	{
		if (this.onCamera)
		{
			Color32 color = this.lightTemp.fancyLight.Color;
			color = new Color32(color.r, color.g, color.b, 96);
			int alpha = (int)color.a;
			foreach (Item item in gc.itemList)
			{
				if (item.itemID != this.itemID && item.onCamera && this.curPosition.x - 3.2f < item.curPosition.x && this.curPosition.x + 3.2f > item.curPosition.x && this.curPosition.y - 3.2f < item.curPosition.y && this.curPosition.y + 3.2f > item.curPosition.y && Vector2.Distance(this.curPosition, item.curPosition) < 1.28f)
				{
					// A nearby item gives 96/1.2 = 80, clamped to the range 20..100.
					alpha = (int)Mathf.Clamp((float)color.a / 1.2f, 20f, 100f);
					color = this.lightTemp.fancyLight.Color;
				}
			}
			List<Agent> activeBrainAgentList = gc.activeBrainAgentList;
			for (int i = 0; i < activeBrainAgentList.Count; i++)
			{
				Agent agent = activeBrainAgentList[i];
				if (agent.dead && agent.onCamera && this.curPosition.x - 3.2f < agent.curPosX && this.curPosition.x + 3.2f > agent.curPosX && this.curPosition.y - 3.2f < agent.curPosY && this.curPosition.y + 3.2f > agent.curPosY && Vector2.Distance(this.curPosition, agent.curPosLateUpdate) < 2f)
				{
					Vector2 corpsePos = new Vector3(agent.curPosX, agent.curPosY - 0.28f);
					float corpseDistance = Vector2.Distance(this.curPosition, corpsePos);
					if (this.hasLightTemp)
					{
						color = this.lightTemp.fancyLight.Color;
					}
					// A corpse closer than 1 unit cuts alpha by the shortfall: at 0.5 units
					// corpseAlpha is 50, so an alpha of 80 becomes 80 − 50 = 30, with a floor of
					// 20.
					float corpseAlpha = Mathf.Clamp(corpseDistance * 100f, 20f, 100f);
					corpseAlpha = Mathf.Clamp((float)alpha - Mathf.Abs(corpseAlpha - 100f), 20f, 100f);
					alpha = (int)corpseAlpha;
					if (this.hasLightTemp)
					{
						color = this.lightTemp.fancyLight.Color;
					}
				}
			}
			List<LightReal> lightRealsAmbientList = gc.lightRealsAmbientList;
			for (int j = 0; j < lightRealsAmbientList.Count; j++)
			{
				LightReal lightReal = lightRealsAmbientList[j];
				if (this.curPosition.x - 12f < lightReal.curPosX && this.curPosition.x + 12f > lightReal.curPosX && this.curPosition.y - 12f < lightReal.curPosY && this.curPosition.y + 12f > lightReal.curPosY)
				{
					float lightDistance = Vector2.Distance(this.curPosition, lightReal.curPosition);
					if (lightDistance < 12f)
					{
						float lightAlpha;
						// Lights with x-scale 6 fade over 2.5 units, others over 5. At distance 1
						// from a smaller light lightAlpha is 20, so an alpha of 96 drops by 76 to
						// 20.
						if (lightReal.tr.localScale.x == 6f)
						{
							lightAlpha = Mathf.Clamp(lightDistance / 2.5f * 100f, 0f, 96f);
						}
						else
						{
							lightAlpha = Mathf.Clamp(lightDistance / 5f * 100f, 0f, 96f);
						}
						lightAlpha = Mathf.Clamp((float)alpha - Mathf.Abs(lightAlpha - 96f), 0f, 96f);
						alpha = (int)lightAlpha;
					}
				}
			}
			if (this.oldLightAlpha != alpha)
			{
				this.lightTemp.fancyLight.alphaChanged = true;
				this.oldLightAlpha = alpha;
				this.lightTemp.fancyLight.Color = new Color32(color.r, color.g, color.b, (byte)alpha);
			}
		}
	}

	/// <summary>
	/// Counts invItemCount down by one per second to 1 while the item is neither picked up nor
	/// destroyed for real; for example, 4 goes to 3, 2, 1 over three seconds. DirtySlots is called
	/// before each step.
	/// </summary>
	public void RechargeItem()
	{
		base.StartCoroutine(this.RechargeItem2());
	}

	private IEnumerator RechargeItem2()
	{
		do
		{
			if (this.invItem.invItemCount > 1)
			{
				yield return new WaitForSeconds(1f);
				if (this.invItem.invItemCount > 1 && !this.pickingUp && !this.destroyedForReal)
				{
					gc.mainGUI.invInterface.DirtySlots();
					this.invItem.invItemCount--;
				}
			}
		}
		while (this.invItem.invItemCount > 1 && !this.pickingUp && !this.destroyedForReal);
		yield break;
	}

	/// <summary>
	/// Counts invItemCount up by one per second until it reaches rechargeAmountInverse, under the
	/// same stop conditions.
	/// </summary>
	public void RechargeItemInverse()
	{
		base.StartCoroutine(this.RechargeItemInverse2());
	}

	private IEnumerator RechargeItemInverse2()
	{
		do
		{
			if (this.invItem.invItemCount < this.invItem.rechargeAmountInverse)
			{
				yield return new WaitForSeconds(1f);
				if (this.invItem.invItemCount < this.invItem.rechargeAmountInverse && !this.pickingUp && !this.destroyedForReal)
				{
					gc.mainGUI.invInterface.DirtySlots();
					this.invItem.invItemCount++;
				}
			}
		}
		while (this.invItem.invItemCount < this.invItem.rechargeAmountInverse && !this.pickingUp && !this.destroyedForReal);
		yield break;
	}

	/// <summary>
	/// Starts the fall: sends an RPC to clients in multiplayer, sets fellInHole to stop the timer,
	/// has the server nudge the item inward, removes its collisions without making it kinematic and
	/// plays the fall animation. On the server, keys and quest items are spilled out of a carried
	/// object, which is then made non-functional.
	/// </summary>
	public void FallInHole(Hole myHole)
	{
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			this.objectMultItem.CallRpcFallInHole();
		}
		this.fellInHole = true;
		if (gc.serverPlayer)
		{
			base.StartCoroutine(this.TemporarilyStopBeforeFalling(myHole));
		}
		this.SetupDestroyStuff(false);
		this.animator.enabled = true;
		this.animator.Play("ItemFall", 0, 0f);
		if (this.itemObject != null && gc.serverPlayer)
		{
			if (this.itemObject.objectInvDatabase != null)
			{
				for (int i = 0; i < this.itemObject.objectInvDatabase.InvItemList.Count; i++)
				{
					InvItem invItem = this.itemObject.objectInvDatabase.InvItemList[i];
					if (invItem.invItemName == "Key" || invItem.invItemName == "KeyCard" || invItem.invItemName == "SafeCombination" || invItem.questItem)
					{
						gc.spawnerMain.SpillItem(this.tr.position, invItem);
					}
				}
			}
			try
			{
				this.itemObject.MakeNonFunctional(null);
			}
			catch
			{
			}
		}
		// Deployed items play the small fall sound.
		if (this.cantPickUp)
		{
			gc.audioHandler.Play(this, "ItemFallInHoleSmall");
		}
		else
		{
			gc.audioHandler.Play(this, "ItemFallInHole");
		}
	}

	/// <summary>
	/// Holds the item with drag 100 for one frame and restores the drag. If the item sits beyond an
	/// edge band, it is then pushed toward the hole's middle: 200 down from the north, 20 up from
	/// the south, 50 sideways. For a hole 0.64 tall centred at y 10, an item above 10.16 is pushed
	/// down.
	/// </summary>
	public IEnumerator TemporarilyStopBeforeFalling(PlayfieldObject myHole)
	{
		float originalDrag = this.rb.drag;
		this.rb.drag = 100f;
		yield return null;
		this.rb.drag = originalDrag;
		Vector2 direction = new Vector2(0f, 0f);
		if (this.tr.position.y > myHole.tr.position.y + (myHole.GetComponent<BoxCollider2D>().size.y / 2f - 0.16f))
		{
			direction -= Vector2.up;
			this.rb.AddForce(direction.normalized * 200f);
		}
		else if (this.tr.position.y < myHole.tr.position.y - (myHole.GetComponent<BoxCollider2D>().size.y / 2f - 0.16f))
		{
			direction += Vector2.up;
			this.rb.AddForce(direction.normalized * 20f);
		}
		else if (this.tr.position.x > myHole.tr.position.x + (myHole.GetComponent<BoxCollider2D>().size.x / 2f - 0.32f))
		{
			direction -= Vector2.right;
			this.rb.AddForce(direction.normalized * 50f);
		}
		else if (this.tr.position.x < myHole.tr.position.x - (myHole.GetComponent<BoxCollider2D>().size.x / 2f - 0.32f))
		{
			direction += Vector2.right;
			this.rb.AddForce(direction.normalized * 50f);
		}
		yield break;
	}

	/// <summary>
	/// Arms an item after it is dropped. A boombox starts music and noise once. Fireworks, monkey
	/// barrels and time bombs start countdowns of 4, 4 and 10 s with a huge danger and
	/// TimeCountdown repeating every second, and a remote bomb becomes a dangerous hazard. Sprite
	/// flags are then copied to the synced properties.
	/// </summary>
	public void ActionsAfterDrop()
	{
		switch (this.itemName)
		{
			case "Boombox":
				if (this.boomboxPlaying)
				{
					break;
				}
				// Setting this synced flag makes clients run the same actions from FakeStart;
				// boomboxPlaying stops repeats.
				this.clientActionsAfterDrop = true;
				this.boomboxPlaying = true;
				gc.audioHandler.Play(this, "Boombox");
				gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
				this.animator.enabled = true;
				this.interactable = false;
				if (gc.serverPlayer)
				{
					this.SetCantPickUp(true);
					base.StartCoroutine(this.BoomboxPlay());
				}
				break;
			case "Fireworks":
				this.timer = 4f;
				this.interactable = false;
				this.SetCantPickUp(true);
				gc.audioHandler.Play(this, "UseFireworks");
				gc.audioHandler.Play(this, "FireworksLoop");
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Huge");
				this.hasDanger = true;
				this.dangerPenaltyAmount = 100000;
				this.timeCountdownClock = (int)this.timer;
				base.InvokeRepeating("TimeCountdown", 0.01f, 1f);
				break;
			case "MonkeyBarrel":
				this.timer = 4f;
				this.interactable = false;
				this.SetCantPickUp(true);
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Huge");
				this.hasDanger = true;
				this.dangerPenaltyAmount = 100000;
				this.timeCountdownClock = (int)this.timer;
				base.InvokeRepeating("TimeCountdown", 0.01f, 1f);
				this.shaking = true;
				break;
			case "TimeBomb":
				this.timer = 10f;
				this.interactable = false;
				this.SetCantPickUp(true);
				this.danger = gc.spawnerMain.SpawnDanger(this, "Major", "Huge");
				this.hasDanger = true;
				this.dangerPenaltyAmount = 100000;
				this.objectSprite.flashingRepeatedly = true;
				this.timeCountdownClock = (int)this.timer;
				base.InvokeRepeating("TimeCountdown", 0.01f, 1f);
				this.makeObjectsHaveColliders = true;
				gc.objectModifyEnvironmentList.Add(this);
				break;
			case "RemoteBomb":
				this.interactable = false;
				this.SetCantPickUp(true);
				this.objectSprite.dangerous = true;
				this.makeObjectsHaveColliders = true;
				gc.objectModifyEnvironmentList.Add(this);
				break;
		}
		if (this.objectSprite.dangerous)
		{
			this.dangerous = true;
		}
		if (this.objectSprite.flashingRepeatedly)
		{
			this.flashingRepeatedly = true;
		}
	}

	/// <summary>
	/// Steps the item once the level is loaded: refreshes tile data and uses speed to resolve
	/// landing, flight and rest. It also toggles the danger penalty, adjusts the light, counts down
	/// the timer and places the sprite and shadow.
	/// </summary>
	public void UpdateItem()
	{
		if (!gc.loadComplete)
		{
			return;
		}
		this.curPosition = this.tr.position;
		if (this.curPosition != this.previousPosTileDataCheck)
		{
			this.previousPosTileDataCheck = this.curPosition;
			this.curTileData = gc.tileInfo.GetTileData(this.curPosition);
			this.curTileDataLower = gc.tileInfo.GetTileData(new Vector3(this.curPosition.x, this.curPosition.y - 0.2f));
		}
		this.itemImageTransform.rotation = Quaternion.identity;
		float magnitude = this.rb.velocity.magnitude;
		// A thrown TossItem breaks once it is slow enough (8 or less on the server) and not over a
		// hole, unless it is on a conveyor belt.
		if (this.hasItemObject)
		{
			if ((gc.serverPlayer && magnitude <= 8f && (!this.overHole || this.curTileData.conveyorBelt)) || (!gc.serverPlayer && (!this.overHole || this.curTileData.conveyorBelt)))
			{
				this.SpecialDamage(null);
			}
		}
		else if (magnitude <= 0f && this.isWreckage && !this.go.isStatic && !this.turnedIntoWreckage2 && !this.underwater)
		{
			// Resting wreckage is swapped for a plain wreckage2 sprite that keeps the burnt
			// colour; this object is removed from the lists and recycled.
			GameObject wreckage = ObjectPoolExtensions.Spawn<GameObject>(gc.spawnerMain.wreckage2Prefab, this.itemImageReal.transform.position, this.tr.rotation);
			tk2dSprite wreckageSprite = wreckage.GetComponent<tk2dSprite>();
			wreckageSprite.SetSprite(this.itemImageReal.spriteId);
			wreckage.transform.parent = gc.wreckageNest.transform;
			gc.wreckageList2.Add(wreckage);
			if (this.burnt)
			{
				wreckageSprite.color = gc.burntColor;
			}
			gc.playfieldObjectDic.Remove(this.UID);
			gc.wreckageList.Remove(this);
			this.turnedIntoWreckage2 = true;
			ObjectPoolExtensions.Recycle<GameObject>(this.go);
		}
		else if ((gc.serverPlayer && magnitude <= 4f) || (!gc.serverPlayer && !this.airborne))
		{
			// Grounded state: on the server at speed 4 or less, on a client whenever airborne is
			// false. Leaving flight calls LandOnGround unless the item is over a hole.
			if (this.airborne)
			{
				this.airborne = false;
				if (gc.serverPlayer && !this.overHole)
				{
					this.LandOnGround();
				}
			}
			this.wasAirborne = true;
			this.beingThrown = false;
			// On the first grounded call the layer returns to 18 (21 for factory items), or to 16
			// for wreckage. Owner collisions come back, thrower data and hitbox hits are cleared,
			// and collision detection returns to Discrete.
			if ((this.isRealItem && this.go.layer != 18) || (this.isWreckage && this.go.layer != 16))
			{
				if (this.isRealItem)
				{
					if (this.isFactoryItem)
					{
						this.go.layer = 21;
					}
					else
					{
						this.go.layer = 18;
					}
					if (!this.cantPickUp)
					{
						this.SetCantPickUp(false);
					}
				}
				else if (this.isWreckage)
				{
					this.go.layer = 16;
				}
				this.SetCanHitOwner();
				this.thrower = null;
				this.throwerReal = null;
				this.itemHitbox.objectList.Clear();
				this.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
			}
			// At 0.5 or below the item is at rest; clients keep the body collider on only while
			// the item moves.
			if (magnitude <= 0.5f)
			{
				this.source = null;
				if (this.justSpilled)
				{
					this.justSpilled = false;
				}
				if (!this.isRealItem && this.itemCollider.enabled)
				{
					this.itemCollider.enabled = false;
					this.itemHitboxCollider.enabled = false;
				}
				if (!gc.serverPlayer)
				{
					this.itemCollider.enabled = false;
				}
			}
			else if (!gc.serverPlayer)
			{
				this.itemCollider.enabled = true;
			}
		}
		else if ((gc.serverPlayer && magnitude > 4f && this.beingThrown) || (!gc.serverPlayer && this.airborne))
		{
			// Flight: on the server at speed above 4 while beingThrown, on a client while airborne
			// is set. Layer 19 and continuous detection are set once, and a client drops airborne
			// after 1 s.
			if (!this.airborne)
			{
				this.airborne = true;
			}
			if (this.go.layer != 19)
			{
				this.go.layer = 19;
				this.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			}
			if (!gc.serverPlayer)
			{
				this.itemCollider.enabled = true;
				this.timeInLevelAirborne += Time.deltaTime;
				if (this.timeInLevelAirborne > 1f)
				{
					this.airborne = false;
				}
			}
		}
		// The danger's pathfinding penalty is applied while the item moves slower than 0.5, and
		// lifted with a tile refresh once it moves again.
		if (magnitude < 0.5f && !this.dangerPenalty && this.hasDanger)
		{
			try
			{
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = this.dangerPenaltyAmount;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				this.dangerPenalty = true;
			}
			catch
			{
			}
		}
		else if (magnitude >= 0.5f && this.dangerPenalty && this.hasDanger)
		{
			try
			{
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				gc.tileInfo.RefreshPenalties(this.danger.tr.position);
				this.dangerPenalty = false;
			}
			catch
			{
			}
		}
		if (this.isRealItem)
		{
			if (this.hasLightTemp)
			{
				bool nearPlayer = false;
				// The counter is reset once it passes 1, or 3 on consoles, so the check runs on
				// every second call, or every fourth on consoles: 0 checks and becomes 1, then 1
				// becomes 2 and resets.
				if (this.lightBrightnessTiming == 0)
				{
					// Only items within 13.44 units of a player update their light; players 2–4
					// are checked in coop or four-player mode.
					if (Vector2.Distance(this.curPosition, gc.playerAgent.curPosLateUpdate) < 13.44f)
					{
						nearPlayer = true;
					}
					if (gc.coopMode || gc.fourPlayerMode)
					{
						if (!nearPlayer && Vector2.Distance(this.curPosition, gc.playerAgent2.curPosLateUpdate) < 13.44f)
						{
							nearPlayer = true;
						}
						if (gc.fourPlayerMode)
						{
							if (Vector2.Distance(this.curPosition, gc.playerAgent3.curPosLateUpdate) < 13.44f)
							{
								nearPlayer = true;
							}
							if (Vector2.Distance(this.curPosition, gc.playerAgent4.curPosLateUpdate) < 13.44f)
							{
								nearPlayer = true;
							}
						}
					}
					if (nearPlayer)
					{
						this.SetLightBrightness();
					}
				}
				this.lightBrightnessTiming++;
				if ((this.lightBrightnessTiming > 1 && !gc.consoleVersion) || this.lightBrightnessTiming > 3)
				{
					this.lightBrightnessTiming = 0;
				}
			}
			if (this.recentlyKnockedBack > 0f)
			{
				this.recentlyKnockedBack -= Time.deltaTime;
			}
			// When a moving streaming item stops, its tile entry is updated with true, the save
			// position is set, and the entry is updated again with false.
			if (gc.streamingWorld)
			{
				if (magnitude > 0.1f)
				{
					this.streamingItemMoving = true;
				}
				else if (this.streamingItemMoving)
				{
					this.streamingItemMoving = false;
					gc.saveLoadStreaming.UpdateTileItem(this, true);
					this.streamingSavePos = this.tr.position;
					gc.saveLoadStreaming.UpdateTileItem(this, false);
				}
			}
		}
		// TimeRunOut fires on the call that takes timer to zero or below; the timer is frozen
		// while the item has fallen into a hole or a cinematic runs.
		if (this.timer > 0f && !this.fellInHole && !gc.cinematic)
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0f)
			{
				this.TimeRunOut();
			}
		}
		this.timeSinceSpawn += Time.deltaTime;
		// While thrown, the sprite turns by speed*20 + 270 degrees on each call; at speed 10 that
		// is 470, i.e. 110 degrees around the circle.
		if (this.go.layer == 19 && this.throwerReal != null)
		{
			this.spriteTr.rotation = Quaternion.Euler(0f, 0f, this.spriteTr.eulerAngles.z + magnitude * 20f + 270f);
		}
		else
		{
			this.spriteTr.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
		this.shadowTr.rotation = Quaternion.Euler(0f, 0f, 0f);
		// shadowOffset counts in steps of 0.04, so an offset of 2 lifts the shadow 0.08 above its
		// cached position.
		this.shadowTr.position = new Vector3(this.curPosition.x, this.curPosition.y + this.originalShadowPos + (float)this.invItem.shadowOffset * 0.04f, this.tr.position.z);
	}

	public void EnterWater()
	{
		this.EnterWater(false);
	}

	/// <summary>
	/// Puts the item in water. An airborne arrival that is not from the south plays the fall-in
	/// animation; otherwise the item floats. The shadow hides and the depth mask shows. Wreckage
	/// makes no splash, and a thrown banana peel is disarmed and can be picked up again.
	/// </summary>
	public void EnterWater(bool comingFromSouth)
	{
		this.underwater = true;
		if (this.wasAirborne && !comingFromSouth)
		{
			this.animator.enabled = true;
			this.animator.Play("ItemFallInWater", -1, 0f);
			this.shadowGO.SetActive(false);
			this.depthMask.SetActive(true);
		}
		else
		{
			this.animator.enabled = true;
			if (comingFromSouth || !gc.loadComplete)
			{
				this.animator.Play("ItemFloat", -1, 0f);
			}
			else
			{
				this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
			}
			this.shadowGO.SetActive(false);
			this.depthMask.SetActive(true);
		}
		if (!this.isWreckage)
		{
			// The splash plays only when the cooldown is 0. Each entry sets it to 2 and the
			// coroutine lowers it every 0.2 s, so repeated entries within about 0.4 s stay silent.
			if (this.justPlayedJumpIntoWater == 0)
			{
				gc.audioHandler.Play(this, "JumpIntoWater");
				this.justPlayedJumpIntoWater = 2;
				base.StartCoroutine(this.JustPlayedJumpIntoWater());
			}
			else
			{
				this.justPlayedJumpIntoWater = 2;
			}
		}
		if (this.itemName == "BananaPeel" && !this.interactable)
		{
			this.objectSprite.useWithItemB[0] = true;
			this.objectSprite.useWithItemB[1] = true;
			this.objectSprite.useWithItemB[2] = true;
			this.objectSprite.useWithItemB[3] = true;
			this.interactable = true;
			this.SetCantPickUp(false);
			this.objectSprite.dangerous = false;
			this.dangerous = false;
		}
	}

	private IEnumerator JustPlayedJumpIntoWater()
	{
		while (this.justPlayedJumpIntoWater > 0)
		{
			yield return new WaitForSeconds(0.2f);
			this.justPlayedJumpIntoWater--;
		}
		yield break;
	}

	private IEnumerator CantExitWater()
	{
		this.cantExitWater = true;
		yield return new WaitForSeconds(0.1f);
		this.cantExitWater = false;
		yield break;
	}

	public void ExitWater()
	{
		this.underwater = false;
		this.animator.enabled = false;
		this.itemImageRealTransform.localPosition = Vector3.zero;
		this.shadowGO.SetActive(true);
		this.depthMask.SetActive(false);
	}

	/// <summary>
	/// Shifts the item by myAmount now and again one frame later, 2×myAmount in total, so
	/// ItemLateUpdate's ±0.2 moves it 0.4.
	/// </summary>
	private IEnumerator ModifyYInWater(float myAmount)
	{
		this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + myAmount, this.tr.position.z);
		yield return null;
		this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + myAmount, this.tr.position.z);
		yield break;
	}

	/// <summary>
	/// Sets onCamera and returns whether any active player's view contains the item. With one
	/// player or split screen it tests a 13×8 box around each camera position; on a shared screen
	/// it tests each camera's viewport with a 0.1 margin. Player 4 is skipped in three-player
	/// sessions.
	/// </summary>
	public bool ItemOnCamera()
	{
		if (!gc.coopMode && !gc.fourPlayerMode || gc.splitScreen)
		{
			float rangeX = 13f;
			float rangeY = 8f;
			Vector2 curPosition = gc.playerAgent.agentCamera.curPosition;
			if (curPosition.x > this.curPosition.x - rangeX && curPosition.x < this.curPosition.x + rangeX && curPosition.y > this.curPosition.y - rangeY && curPosition.y < this.curPosition.y + rangeY)
			{
				this.onCamera = true;
				return true;
			}
			if (gc.coopMode || gc.fourPlayerMode)
			{
				curPosition = gc.playerAgent2.agentCamera.curPosition;
				if (curPosition.x > this.curPosition.x - rangeX && curPosition.x < this.curPosition.x + rangeX && curPosition.y > this.curPosition.y - rangeY && curPosition.y < this.curPosition.y + rangeY)
				{
					this.onCamera = true;
					return true;
				}
				if (gc.fourPlayerMode)
				{
					curPosition = gc.playerAgent3.agentCamera.curPosition;
					if (curPosition.x > this.curPosition.x - rangeX && curPosition.x < this.curPosition.x + rangeX && curPosition.y > this.curPosition.y - rangeY && curPosition.y < this.curPosition.y + rangeY)
					{
						this.onCamera = true;
						return true;
					}
					if (!gc.sessionDataBig.threePlayer)
					{
						curPosition = gc.playerAgent4.agentCamera.curPosition;
						if (curPosition.x > this.curPosition.x - rangeX && curPosition.x < this.curPosition.x + rangeX && curPosition.y > this.curPosition.y - rangeY && curPosition.y < this.curPosition.y + rangeY)
						{
							this.onCamera = true;
							return true;
						}
					}
				}
			}
		}
		else
		{
			Vector2 viewportPos = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
			if (viewportPos.x > -0.1f && viewportPos.x < 1.1f && viewportPos.y > -0.1f && viewportPos.y < 1.1f)
			{
				this.onCamera = true;
				return true;
			}
			if (gc.coopMode || gc.fourPlayerMode)
			{
				viewportPos = gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
				if (viewportPos.x > -0.1f && viewportPos.x < 1.1f && viewportPos.y > -0.1f && viewportPos.y < 1.1f)
				{
					this.onCamera = true;
					return true;
				}
				if (gc.fourPlayerMode)
				{
					viewportPos = gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
					if (viewportPos.x > -0.1f && viewportPos.x < 1.1f && viewportPos.y > -0.1f && viewportPos.y < 1.1f)
					{
						this.onCamera = true;
						return true;
					}
					if (!gc.sessionDataBig.threePlayer)
					{
						viewportPos = gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
						if (viewportPos.x > -0.1f && viewportPos.x < 1.1f && viewportPos.y > -0.1f && viewportPos.y < 1.1f)
						{
							this.onCamera = true;
							return true;
						}
					}
				}
			}
		}
		this.onCamera = false;
		return false;
	}

	/// <summary>
	/// Handles terrain after the update. The else-if chain applies one change per call, in this
	/// order: an airborne item leaves water, ice physics, the incinerator rescue, water-edge
	/// transitions, plain water entry or exit, and wreckage destroyed on holes or conveyor belts.
	/// It then sets the image position and depth and clears wasAirborne.
	/// </summary>
	public void ItemLateUpdate()
	{
		if (this.airborne)
		{
			if (this.underwater)
			{
				this.ExitWater();
			}
		}
		else if (this.curTileData.ice && !this.onIce)
		{
			this.onIce = true;
			this.movement.SetPhysics("Ice");
		}
		else if (!this.curTileData.ice && this.onIce)
		{
			this.onIce = false;
			this.movement.SetPhysics("Normal");
		}
		else if (this.curTileData.incinerator)
		{
			// On the server, a key or quest item is pulled out of the incinerator and placed
			// 0.32–0.96 units from the nearest living player, defaulting to gc.playerAgent.
			if (gc.serverPlayer && !this.pickingUp && !this.destroyedForReal && (this.invItem.invItemName == "Key" || this.invItem.invItemName == "KeyCard" || this.invItem.invItemName == "SafeCombination" || this.invItem.questItem))
			{
				float closestDistance = 1000000f;
				Agent closestAgent = gc.playerAgent;
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					if (Vector2.Distance(gc.playerAgentList[i].tr.position, this.curPosition) < closestDistance && !gc.playerAgentList[i].dead && !gc.playerAgentList[i].ghost)
					{
						closestAgent = gc.playerAgentList[i];
						closestDistance = Vector2.Distance(closestAgent.tr.position, this.curPosition);
					}
				}
				this.tr.position = gc.tileInfo.FindLocationNearLocation(closestAgent.tr.position, closestAgent, 0.32f, 0.96f, true, false);
				this.curPosition = this.tr.position;
				this.curTileData = gc.tileInfo.GetTileData(this.curPosition);
				this.rb.velocity = Vector2.zero;
				this.SetCantPickUp(false);
				gc.spawnerMain.SpawnParticleEffect("Spawn", this.curPosition, 0f);
				gc.audioHandler.Play(this, "Spawn");
			}
		}
		else if (this.underwater && this.curTileData.water && !this.curTileDataLower.water)
		{
			// Water with dry ground just below marks the south edge; crossing it, an item exits
			// with a 0.4 shift down or enters with a 0.4 shift up.
			this.ExitWater();
			if (this.go.activeSelf)
			{
				base.StartCoroutine(this.ModifyYInWater(-0.2f));
			}
		}
		else if (!this.underwater && this.curTileData.water && !this.curTileDataLower.water)
		{
			this.EnterWater(true);
			if (this.go.activeSelf)
			{
				base.StartCoroutine(this.ModifyYInWater(0.2f));
			}
		}
		else if (this.curTileData.water && !this.underwater)
		{
			this.EnterWater();
		}
		else if (!this.curTileData.water && this.underwater)
		{
			this.ExitWater();
		}
		else if (this.isWreckage && (this.curTileData.hole || this.curTileData.conveyorBelt))
		{
			this.DestroyMe();
		}
		// Real items and giblets get z = -2 + (y + offset)/1000, where the offset is -1.28
		// airborne, -0.08 underwater or shaking, and +0.16 otherwise. At y 10 on the ground z is
		// -1.98984.
		if (!this.isWreckage || this.isGiblet)
		{
			Vector3 position = Vector3.zero;
			float depthScale = 1f;
			if (this.airborne)
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y - 1.28f) * 100f / 100000f);
			}
			else if (this.underwater)
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y - 0.08f * depthScale) * 100f / 100000f);
			}
			else if (this.shaking)
			{
				float shakeX = 0f;
				float shakeY = 0f;
				// Shaking jitters the image by up to 0.04 each way, but not while time is paused.
				if (Time.timeScale != 0f)
				{
					shakeX = UnityEngine.Random.Range(-0.04f, 0.04f);
					shakeY = UnityEngine.Random.Range(-0.04f, 0.04f);
				}
				position = new Vector3(this.curPosition.x + shakeX, this.curPosition.y + 0.08f + shakeY, -2f + (this.curPosition.y - 0.08f) * 100f / 100000f);
			}
			else
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y + 0.16f * depthScale) * 100f / 100000f);
			}
			this.itemImageTransform.position = position;
		}
		this.wasAirborne = false;
	}

	/// <summary>
	/// SetCanHitOwner acts only while this is false; DoEnable resets it to true.
	/// </summary>
	public bool canHitOwner = true;

	public float pause = -50f;
}
