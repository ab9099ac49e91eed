/*
 * Implements a floor laser beam stretched between two LaserEmitter objects, and reports agents,
 * thrown items or melee swings that cross it to the first emitter. The emitter ids, color and
 * scale live in ora fields. In multiplayer the server writes the emitter net ids in Start, and
 * each client polls ClientScene until it has found both emitters and then sets
 * clientFoundLaserEmitters. The shape and light coroutines wait on that flag before orienting
 * themselves by the emitter's direction. Trigger hits go through TripLaser, and the 0.1 second
 * tripLaserWaiting flag ignores repeated hits within that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Laser : ObjectReal
{
    /// <summary>
    /// Reads from ora and writes through ora's Network-prefixed setter, as do the three properties
    /// below.
    /// </summary>
    public NetworkInstanceId laserEmitterID
	{
		get
		{
			return ora.networkInstanceId1;
		}
		set
		{
			ora.NetworknetworkInstanceId1 = value;
		}
	}

	public NetworkInstanceId laserEmitter2ID
	{
		get
		{
			return ora.networkInstanceId2;
		}
		set
		{
			ora.NetworknetworkInstanceId2 = value;
		}
	}

	public Color laserColor
	{
		get
		{
			return ora.color1;
		}
		set
		{
			ora.Networkcolor1 = value;
		}
	}

	public Vector3 laserScale
	{
		get
		{
			return ora.vector2_1;
		}
		set
		{
			ora.Networkvector2_1 = value;
		}
	}

	public void SetVars()
	{
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		mouseable = false;
		noInterest = true;
		noLight = true;
		noWreckage = true;
		damageAccumulates = false;
		fireProof = true;
		noDestroySound = true;
		collidersDontDisappear = true;
		ambientAudio = "LaserAmbience";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		laserEmitter = null;
		laserEmitter2 = null;
		// Each synced value is written only when it differs from its reset value, so unchanged
		// fields are not assigned again.
		if (laserEmitterID != NetworkInstanceId.Invalid)
        {
            laserEmitterID = NetworkInstanceId.Invalid;
        }
		if (laserEmitter2ID != NetworkInstanceId.Invalid)
        {
            laserEmitter2ID = NetworkInstanceId.Invalid;
        }
		if (laserScale != Vector3.zero)
        {
            laserScale = Vector3.zero;
        }
		clientFoundLaserEmitters = false;
		tripLaserWaiting = false;
		// Stops the emitter search, shape and debounce coroutines so they do not run on into the
		// recycled instance.
		StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
		lightSprite = GetComponentInChildren<Light2D.LightSprite>();
		lightSprite.Sprite = lineLight;
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				// Server side: both emitters must already be assigned here, or GetComponent on
				// null throws.
				laserEmitterID = laserEmitter.GetComponent<NetworkIdentity>().netId;
                laserEmitter2ID = laserEmitter2.GetComponent<NetworkIdentity>().netId;
				laserEmitter.laserID = objectNetID;
				laserEmitter2.laserID = objectNetID;
			}
			else
			{
				StartCoroutine(FindLaserEmitters());
				SetColor();
				// The client takes its scale from the synced laserScale and sets z to 1.
				tr.localScale = new Vector3(laserScale.x, laserScale.y, 1f);
				StartCoroutine(SetLaserLightDirectionScale());
			}
		}
		spr.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.normalObjectShaderMaterial;
		defaultShader = gc.normalShader;
		StartCoroutine(SetSizeAndShape());
		StartCoroutine(WaitForActive());
		SetTileOwner();
		StartCoroutine(WaitToStartAmbientAudio());
	}

	public IEnumerator WaitForActive()
	{
		// Checks once a second; graphUpdateScene is applied once, after the object becomes active.
		while (!activeObject)
		{
			yield return new WaitForSeconds(1f);
		}
		graphUpdateScene.Apply();
		yield break;
	}

	private IEnumerator FindLaserEmitters()
	{
		do
		{
			GameObject gameObject = ClientScene.FindLocalObject(laserEmitterID);
			if (gameObject != null)
			{
				laserEmitter = gameObject.GetComponent<LaserEmitter>();
				laserEmitter.laser = this;
			}
			gameObject = ClientScene.FindLocalObject(laserEmitter2ID);
			if (gameObject != null)
			{
				laserEmitter2 = gameObject.GetComponent<LaserEmitter>();
				laserEmitter2.laser = this;
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (!(laserEmitter != null) || !(laserEmitter2 != null));
		clientFoundLaserEmitters = true;
		yield break;
	}

	private IEnumerator SetSizeAndShape()
	{
		while (laserEmitter == null)
		{
			yield return null;
		}
		if (!gc.serverPlayer)
		{
			while (!clientFoundLaserEmitters)
			{
				yield return null;
			}
		}
		// A N or S beam turns the hitbox 90 degrees; its 1 by 0.16 size then lies vertical,
		// matching the 0.16 by 1 collider. An E or W beam keeps both horizontal.
		if (laserEmitter.direction == "N" || laserEmitter.direction == "S")
		{
			objectHitbox.transform.eulerAngles = new Vector3(objectHitbox.transform.eulerAngles.x, objectHitbox.transform.eulerAngles.y, 90f);
			objectCollider.size = new Vector2(0.16f, 1f);
			objectCollider.offset = new Vector2(0f, 0f);
			objectHitbox.size = new Vector2(1f, 0.16f);
			objectHitbox.offset = new Vector2(0f, 0f);
		}
		else
		{
			objectHitbox.transform.eulerAngles = new Vector3(objectHitbox.transform.eulerAngles.x, objectHitbox.transform.eulerAngles.y, 0f);
			objectCollider.size = new Vector2(1f, 0.16f);
			objectCollider.offset = new Vector2(0f, 0f);
			objectHitbox.size = new Vector2(1f, 0.16f);
			objectHitbox.offset = new Vector2(0f, 0f);
		}
		yield break;
	}

	private IEnumerator SetLaserLightDirectionScale()
	{
		while (laserEmitter == null)
		{
			yield return null;
		}
		if (!gc.serverPlayer)
		{
			while (!clientFoundLaserEmitters)
			{
				yield return null;
			}
		}
		if (laserEmitter.direction == "N" || laserEmitter.direction == "S")
		{
			lightSprite.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			// The light is squashed to 0.4 across the beam in either direction.
			lightSprite.transform.localScale = new Vector3(1f, 0.4f, 1f);
		}
		else
		{
			lightSprite.transform.localEulerAngles = Vector3.zero;
			lightSprite.transform.localScale = new Vector3(1f, 0.4f, 1f);
		}
		yield break;
	}

	public void SetColor()
	{
		spr.color = laserColor;
		lightSprite.Color = laserColor;
		lightSprite.mustForceUpdate = true;
		lightSprite.gameObject.SetActive(true);
		Color color = spr.color;
		// Only the sprite becomes translucent; the light keeps laserColor's alpha. For example,
		// laserColor (1,0,0,1) gives sprite (1,0,0,0.6), and that value is stored as defaultColor.
		color.a = 0.6f;
		spr.color = color;
		defaultColor = spr.color;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (tripLaserWaiting)
		{
			return;
		}
		TripLaser(other);
	}

	private IEnumerator TripLaserWait()
	{
		tripLaserWaiting = true;
		yield return new WaitForSeconds(0.1f);
		tripLaserWaiting = false;
		yield break;
	}

	public override void DestroyMe()
	{
		if (destroying)
		{
			return;
		}
		// Turns off every EventTriggerFloor whose startingChunk matches this laser's, through the
		// two negated comparisons.
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (!(objectReal.objectName != "EventTriggerFloor") && !(objectReal.startingChunk != startingChunk))
			{
				((EventTriggerFloor)objectReal).functional = false;
			}
		}
		base.DestroyMe();
	}

	public void TripLaser(Collider2D other)
	{
		if (other.CompareTag("Agent"))
		{
			// The debounce starts before any filtering, so an ignored agent still blocks other
			// trips for 0.1 seconds.
			StartCoroutine(TripLaserWait());
			Agent agent = other.GetComponent<Agent>();
			if (gc.multiplayerMode)
			{
				// The server handles non-players and its own player, and each client handles only
				// its local player, so each agent is processed on one machine.
				if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !agent.localPlayer)
				{
					return;
				}
			}
			if (!agent.ghost && !agent.objectAgent && !agent.hologram && !agent.statusEffects.hasTrait("IgnoreLasers") && !agent.statusEffects.hasTrait("DontTriggerFloorHazards") && !agent.shrunk)
			{
				laserEmitter.TripLaser(agent, false);
				return;
			}
		}
		else if (other.CompareTag("Item"))
		{
			StartCoroutine(TripLaserWait());
			// Items trip the laser only on the server or in single player.
			if (gc.multiplayerMode && !gc.serverPlayer)
			{
				return;
			}
			if (laserEmitter.securityType == "MetalDetector")
			{
				Item item = other.GetComponent<Item>();
				// The empty catch also swallows failures such as a missing invItem or owner.
				try
				{
					if (item.invItem.IsRealWeapon(item.owner))
					{
						laserEmitter.TripLaser(item.owner, true);
					}
				}
				catch
				{
				}
			}
			else
			{
				// Without a metal detector, any item trips the laser on behalf of its owner.
				laserEmitter.TripLaser(other.GetComponent<Item>().owner, true);
			}
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.ThrowItemAtTarget();
				return;
			}
		}
		else if (other.CompareTag("MeleeHitbox"))
		{
			StartCoroutine(TripLaserWait());
			Agent owner = other.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer && owner.isPlayer != 0 && !owner.localPlayer)
				{
					return;
				}
				if (!gc.serverPlayer && !owner.localPlayer)
				{
					return;
				}
			}
			// A swing counts only when its owner has line of sight to the laser, plus the same
			// exemptions as the agent branch except objectAgent and hologram.
			if (!owner.ghost && !owner.statusEffects.hasTrait("IgnoreLasers") && !owner.statusEffects.hasTrait("DontTriggerFloorHazards") && !owner.shrunk && owner.movement.HasLOSObject360(this))
			{
				laserEmitter.TripLaser(owner, false);
			}
		}
	}

	public LaserEmitter laserEmitter;

	public LaserEmitter laserEmitter2;

	public Sprite lineLight;

	/// <summary>
	/// Set only by FindLaserEmitters and cleared on revert.
	/// </summary>
	public bool clientFoundLaserEmitters;

	public bool tripLaserWaiting;
}
