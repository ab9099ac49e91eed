/*
 * Drives one projectile or particle stream for its whole life. RealAwake caches components and
 * sprite IDs once, DoEnable (or FakeSetActive when pooling) registers the bullet with gc and
 * resets per-shot state, SetupBullet gives each bulletStatus its damage, speed, sprite and, for
 * streams, a stopping point, and FixedUpdate moves it through travelForward. LateUpdateBullet
 * accumulates Time.deltaTime, so it expects one call per frame; it culls far bullets, times out
 * streams and drives the GhostBlaster beam, whose reach comes from the FindStoppingPoint raycast
 * and whose damage goes through RayHit. Because DoEnable resets bulletType to None, the type,
 * agent or objectReal must be set after it and before SetupBullet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : PlayfieldObject
{
	/// <summary>
	/// Unity's Awake defers to RealAwake, which can also be called directly before Unity runs
	/// Awake; the awoken flag makes whichever runs second do nothing.
	/// </summary>
	protected override void Awake()
	{
		if (!awoken)
		{
			RealAwake();
		}
	}

	public void RealAwake()
	{
		if (awoken)
		{
			return;
		}
		// The base Awake runs first because later lines use tr, go and gc from PlayfieldObject.
		base.Awake();
		awoken = true;
		movement = base.GetComponent<Movement>();
		// One reusable buffer for every RaycastNonAlloc in this class; a ray that crosses more
		// than 20 colliders reports only the first 20 of them.
		hitsAlloc = new RaycastHit2D[20];
		dirHelper = this.tr.Find("DirHelper").transform;
		objectName = "Bullet";
		playfieldObjectType = "Bullet";
		playfieldObjectBullet = this;
		isBullet = true;
		tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();
		// The prefab layout is assumed: child 0 carries the BulletHitbox, and child 0 of that
		// child carries the tk2dSprite.
		bulletSprite = base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		bulletSpriteTr = bulletSprite.transform;
		meshRenderer = bulletSprite.GetComponent<MeshRenderer>();
		bulletHitboxScript = base.transform.GetChild(0).GetComponent<BulletHitbox>();
		bulletCollider = this.tr.Find("BulletCollider").GetComponent<BulletCollider>();
		bulletHitboxColliderReal = bulletHitboxScript.GetComponent<CircleCollider2D>();
		if (bulletCollider != null)
		{
			bulletColliderReal = bulletCollider.GetComponent<CircleCollider2D>();
		}
		if (this.gc.scaledDown)
		{
			// In scaledDown mode the whole bullet, and so its colliders and sprite, is drawn at
			// two thirds of its normal size.
			base.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		// When pooling, both colliders start disabled so an idle pooled bullet cannot collide;
		// FakeSetActive turns them back on.
		if (this.gc.activePooling)
		{
			if (bulletHitboxColliderReal != null)
			{
				bulletHitboxColliderReal.enabled = false;
			}
			if (bulletCollider != null)
			{
				bulletColliderReal.enabled = false;
			}
		}
		// Fire bullets lose their LightTemp2 child when lighting is not Full, but only once
		// loading has finished.
		if (this.gc.lightingType != "Full" && this.gc.loadComplete && base.name.Contains("Fire"))
		{
			this.tr.Find("LightTemp2").gameObject.SetActive(false);
		}
		if (this.tr.Find("LightTemp2"))
		{
			lightTemp = this.tr.Find("LightTemp2").GetComponent<LightTemp>();
		}
		// The sprite IDs are looked up by name once here, so SetSprite later takes an int and
		// avoids a name search on every shot.
		TempAwake();
		normalBulletSpriteID = bulletSprite.GetSpriteIdByName("Bullet");
		revolverBulletSpriteID = bulletSprite.GetSpriteIdByName("RevolverBullet");
		clearBulletSpriteID = bulletSprite.GetSpriteIdByName("Clear");
		tranquilizerSpriteID = bulletSprite.GetSpriteIdByName("TranquilizerDart");
		rocketSpriteID = bulletSprite.GetSpriteIdByName("Rocket");
		taserBulletID = bulletSprite.GetSpriteIdByName("TaserBullet");
		shrinkerID = bulletSprite.GetSpriteIdByName("ShrinkerBullet");
		freezeRayID = bulletSprite.GetSpriteIdByName("FreezeRayBullet");
		laserID = bulletSprite.GetSpriteIdByName("LaserBullet");
		zombieSpitID = bulletSprite.GetSpriteIdByName("ZombieSpitBullet");
		mindControlID = bulletSprite.GetSpriteIdByName("MindControlBullet");
	}

	/// <summary>
	/// Before the level has finished loading, the object is switched on for one frame and then off
	/// again by TempAwake2. While doTempAwake is set, DoEnable returns at once, so this warm-up
	/// never registers the bullet or resets its state.
	/// </summary>
	public void TempAwake()
	{
		if (!this.gc.loadComplete)
		{
			doTempAwake = true;
			this.go.SetActive(true);
			base.StartCoroutine(TempAwake2());
		}
	}

	private IEnumerator TempAwake2()
	{
		yield return null;
		this.go.SetActive(false);
		doTempAwake = false;
		yield break;
	}

	/// <summary>
	/// Prepares a bullet for a new shot. Without pooling it also enables the colliders and
	/// registers the bullet under the next gc.bulletCount id in bulletDic and bulletList. With
	/// pooling, FakeSetActive does that registration before calling here. Every per-shot field is
	/// then reset, so values set by a caller before DoEnable are lost.
	/// </summary>
	public void DoEnable()
	{
		if (doTempAwake)
		{
			return;
		}
		if (!this.gc.activePooling)
		{
			// If either collider reference is missing, the exception is swallowed and registration
			// still runs.
			try
			{
				bulletHitboxColliderReal.enabled = true;
				bulletColliderReal.enabled = true;
			}
			catch
			{
			}
			bulletID = this.gc.bulletCount++;
			this.gc.bulletDic.Add(bulletID, this);
			this.gc.bulletList.Add(this);
		}
		// The hitbox's object list from the previous shot is cleared, so objects it recorded then
		// do not carry over to this shot.
		bulletHitboxScript.objectList.Clear();
		agent = null;
		explosionOwner = null;
		objectReal = null;
		item = null;
		cameFromCollider = null;
		// -1 marks the bullet as having no network id yet.
		bulletNetID = -1;
		belongsToUID = 0;
		damage = 0;
		damageMod = 0;
		speed = 0;
		bulletType = bulletStatus.None;
		exploding = false;
		timeSinceLaunch = 0f;
		bulletFireStopped = false;
		cameFromWeapon = "";
		gun = null;
		// Starting both timers at 100 puts them far past their 0.05 s and 0.1 s thresholds. A
		// GhostBlaster therefore deals damage and sends its aim point on its first
		// LateUpdateBullet frame instead of waiting one interval.
		timeToDamage = 100f;
		timeToSendAimPoint = 100f;
		fireParticlesStopped = false;
		statusEffect = "";
		particleStoppingPoint = Vector3.zero;
		myParticleScale = 1f;
		doingFakeHit = false;
		fakeDestroyed = false;
		playedBulletHitEffect = false;
		mustExplode = false;
		explosionFromNonLocalPlayer = false;
		rogueVisionSeen = false;
		rogueVisionInvisible = false;
		silenced = false;
		rubber = false;
		destroying = false;
		needsOnTriggerStay = false;
		didSetParticleStoppingPoint = false;
		moreAccuracy = 0;
		alteredSpeed = false;
		bulletsSpent = 0;
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// This is the pooled counterpart of DoEnable's registration. Because activePooling is on on
	/// this path, the DoEnable call at the end skips its own registration block and only resets
	/// state.
	/// </summary>
	public override void FakeSetActive()
	{
		base.FakeSetActive();
		try
		{
			bulletHitboxColliderReal.enabled = true;
			bulletColliderReal.enabled = true;
		}
		catch
		{
		}
		bulletID = this.gc.bulletCount++;
		this.gc.bulletDic.Add(bulletID, this);
		this.gc.bulletList.Add(this);
		DoEnable();
	}

	public override void FakeSetInactive()
	{
		base.FakeSetInactive();
		OnDisable();
	}

	/// <summary>
	/// Casts a ray of length 13.44 from the shooter and returns the world position of the nearest
	/// blocker, or Vector2.zero when nothing blocks. It also leaves the hit distance in
	/// stoppingPointDistance (13.44 when there is no hit) and what may be damaged in
	/// stoppingPointObject. The ray's direction depends on who controls the shooter, and agent must
	/// not be null. LateUpdateBullet uses this to size the GhostBlaster beam.
	/// </summary>
	public Vector2 FindStoppingPoint()
	{
		Vector2 direction = Vector2.zero;
		// Shooters not driven by local input: an out-of-control player aims at its opponent, a
		// remote player uses its synced holdAttackAimPoint, and a mind-controlled NPC uses its
		// facing. Other NPCs aim at the opponent on the server and at the melee attack object on a
		// client.
		if ((!agent.localPlayer || agent.outOfControl) && !agent.objectAgent)
		{
			if (agent.outOfControl && agent.isPlayer != 0)
			{
				direction = agent.opponent.tr.position - agent.tr.position;
			}
			else if (agent.isPlayer != 0)
			{
				direction = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
			else if (agent.oma.mindControlled)
			{
				// For facing-based aim, the bullet transform is rotated to the agent's angle.
				// dirHelper, a child of the bullet set 0.32 along its local up, then gives a point
				// in front, and subtracting the agent position turns that point into a direction.
				movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - agent.tr.position;
			}
			else if (this.gc.serverPlayer)
			{
				direction = agent.opponent.tr.position - agent.tr.position;
			}
			else
			{
				direction = agent.melee.attackObject.tr.position - agent.tr.position;
			}
		}
		else if (agent.controllerType == "Keyboard")
		{
			if (this.gc.sessionDataBig.trackpadMode)
			{
				movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - agent.tr.position;
			}
			else
			{
				// For mouse aim, the screen mouse position is projected through the shooter's
				// camera into world space.
				direction = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
			}
		}
		else if (agent.target.AttackTowardTarget())
		{
			direction = agent.target.tr.position - agent.tr.position;
		}
		else
		{
			tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
			dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
			direction = dirHelper.position - agent.tr.position;
		}
		int hitCount = Physics2D.RaycastNonAlloc(agent.tr.position, direction.normalized, hitsAlloc, 13.44f, myLayerMask);
		float closestDistance = 13.44f;
		Vector2 result = Vector2.zero;
		stoppingPointObject = null;
		Window window = null;
		for (int i = 0; i < hitCount; i++)
		{
			RaycastHit2D hit = hitsAlloc[i];
			bool canHit = true;
			// On the server, a ray fired for a remote player is never allowed to hit anything.
			if (this.gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0)
			{
				canHit = false;
			}
			// A wall sets the stopping point but clears stoppingPointObject, so the beam stops
			// there and damages nothing.
			if (hit.collider.CompareTag("Wall"))
			{
				if (Vector2.Distance(agent.tr.position, hit.collider.transform.position) < closestDistance)
				{
					closestDistance = hit.distance;
					result = hit.collider.transform.position;
					stoppingPointObject = null;
				}
			}
			else if (hit.collider.CompareTag("ObjectRealSprite"))
			{
				bool blocks = true;
				ObjectReal hitObject = null;
				// ExtraSprite colliders sit two levels below their ObjectReal; ordinary sprite
				// colliders sit one level below it.
				if (hit.collider.name.Contains("ExtraSprite"))
				{
					hitObject = hit.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					hitObject = hit.collider.transform.parent.GetComponent<ObjectReal>();
				}
				if (!this.gc.serverPlayer && !agent.localPlayer)
				{
					canHit = false;
				}
				// Objects bullets can pass through do not block, except a window not yet hit,
				// which blocks once and is remembered in window. For GhostBlaster, an unhit window
				// blocks only while not destroyed and is not remembered, so it is never marked as
				// hit here.
				if (hitObject.bulletsCanPass)
				{
					blocks = false;
					if (hitObject.objectName == "Window")
					{
						if (bulletType == bulletStatus.GhostBlaster)
						{
							Window windowObject = (Window)hitObject;
							if (!windowObject.hitWindowOnce && !windowObject.destroyed)
							{
								blocks = true;
							}
						}
						else
						{
							Window windowObject = (Window)hitObject;
							if (!windowObject.hitWindowOnce)
							{
								window = windowObject;
								blocks = true;
							}
						}
					}
				}
				else if (bulletType == bulletStatus.GhostBlaster && (hitObject.objectName == "Door" || hitObject.objectName == "Window") && hitObject.destroyed)
				{
					blocks = false;
				}
				if (blocks && Vector2.Distance(agent.tr.position, hit.collider.transform.position) < closestDistance)
				{
					closestDistance = hit.distance;
					result = hit.collider.transform.position;
					stoppingPointObject = hitObject;
				}
			}
			else if (hit.collider.CompareTag("AgentSprite") && hit.collider.gameObject != agent.agentSpriteTransform.gameObject)
			{
				GameObject objectSprite = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
				Agent hitAgent = objectSprite.GetComponent<ObjectSprite>().agent;
				// In multiplayer, a hit is dropped whenever the hit agent is driven by another
				// machine and this machine does not have authority over the pairing. For example,
				// a client-side NPC shot at a non-local agent is left for the other side to
				// resolve.
				if (this.gc.multiplayerMode)
				{
					if (this.gc.serverPlayer && agent.localPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
					if (this.gc.serverPlayer && agent.isPlayer == 0 && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
					if (!this.gc.serverPlayer && agent.isPlayer == 0 && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
					if (!this.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
					if (!this.gc.serverPlayer && agent.localPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
					if (!this.gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer && hitAgent.isPlayer != 0 && !hitAgent.localPlayer && hitAgent != agent)
					{
						canHit = false;
					}
				}
				// An agent blocks when bullets can't pass through it or it is a ghost, when it is
				// not the shooter, and when DontHitAlignedCheck lets it be hit.
				if ((!hitAgent.bulletsCanPass || hitAgent.ghost) && hitAgent != agent && hitAgent.DontHitAlignedCheck(agent) && Vector2.Distance(agent.tr.position, objectSprite.transform.position) < closestDistance)
				{
					closestDistance = hit.distance;
					result = objectSprite.transform.position;
					stoppingPointObject = objectSprite.GetComponent<ObjectSprite>().playFieldObject;
				}
			}
			// A hit that may not be applied keeps the distance and position it set, so the beam is
			// still drawn to it, but stoppingPointObject is cleared, so LateUpdateBullet does not
			// call RayHit on it.
			if (!canHit)
			{
				stoppingPointObject = null;
			}
		}
		// Only when the remembered window ended up as the nearest blocker is it flagged as hit and
		// passed to RayHit. Since that flag is now set, the next cast lets the ray through.
		if (window == stoppingPointObject && window != null)
		{
			window.hitWindowOnce = true;
			RayHit(window);
		}
		stoppingPointDistance = closestDistance;
		return result;
	}

	/// <summary>
	/// Finds where a stream (fire, water, extinguisher, leaf blower, research gun) should stop. It
	/// casts from the shooter, or from objectReal when there is no shooter, and only walls and
	/// objects are tested, never agents. It returns -Vector2.one instead of zero when nothing is
	/// hit. That matters because SetupBullet treats a zero particleStoppingPoint on an emitting
	/// object as not yet set, so a miss must not look like zero.
	/// </summary>
	public Vector2 FindParticleStoppingPoint()
	{
		Vector2 direction = Vector2.zero;
		if (agent == null)
		{
			if (objectReal != null)
			{
				// The compass string sets the bullet's rotation in 45-degree steps
				// counterclockwise from N (0) to NE (315). dirHelper then gives the direction from
				// the bullet's position, and the rotation is reset to 0 so the bullet itself is
				// left unturned.
				switch (objectReal.direction)
				{
				case "N":
					tr.rotation = Quaternion.Euler(0f, 0f, 0f);
					break;
				case "NW":
					tr.rotation = Quaternion.Euler(0f, 0f, 45f);
					break;
				case "W":
					tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				case "SW":
					tr.rotation = Quaternion.Euler(0f, 0f, 135f);
					break;
				case "S":
					tr.rotation = Quaternion.Euler(0f, 0f, 180f);
					break;
				case "SE":
					tr.rotation = Quaternion.Euler(0f, 0f, 225f);
					break;
				case "E":
					tr.rotation = Quaternion.Euler(0f, 0f, 270f);
					break;
				case "NE":
					tr.rotation = Quaternion.Euler(0f, 0f, 315f);
					break;
				}
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - tr.position;
				tr.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		else if ((!agent.localPlayer || agent.outOfControl) && !agent.objectAgent)
		{
			if (agent.outOfControl && agent.isPlayer != 0)
			{
				direction = agent.opponent.tr.position - agent.tr.position;
			}
			else if (agent.isPlayer != 0)
			{
				direction = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
			else if (agent.oma.mindControlled)
			{
				movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - agent.tr.position;
			}
			else if (this.gc.serverPlayer)
			{
				direction = agent.opponent.tr.position - agent.tr.position;
			}
			else
			{
				direction = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
		}
		else if (agent.controllerType == "Keyboard")
		{
			if (this.gc.sessionDataBig.trackpadMode)
			{
				movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - agent.tr.position;
			}
			else
			{
				direction = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
			}
		}
		else
		{
			// Both checks below are separate ifs. An object agent that is also a local gamepad
			// player takes its final direction from its assigned object's compass direction.
			if (agent.isPlayer > 0 && !agent.outOfControl && agent.localPlayer)
			{
				if (agent.target.AttackTowardTarget())
				{
					direction = agent.target.tr.position - agent.tr.position;
				}
				else
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
					dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
					direction = dirHelper.position - agent.tr.position;
				}
			}
			if (agent.objectAgent)
			{
				switch (agent.assignedObjectReal.direction)
				{
				case "N":
					tr.rotation = Quaternion.Euler(0f, 0f, 0f);
					break;
				case "NW":
					tr.rotation = Quaternion.Euler(0f, 0f, 45f);
					break;
				case "W":
					tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				case "SW":
					tr.rotation = Quaternion.Euler(0f, 0f, 135f);
					break;
				case "S":
					tr.rotation = Quaternion.Euler(0f, 0f, 180f);
					break;
				case "SE":
					tr.rotation = Quaternion.Euler(0f, 0f, 225f);
					break;
				case "E":
					tr.rotation = Quaternion.Euler(0f, 0f, 270f);
					break;
				case "NE":
					tr.rotation = Quaternion.Euler(0f, 0f, 315f);
					break;
				}
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				direction = dirHelper.position - tr.position;
				tr.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		// With neither an agent nor an objectReal, hitCount stays 0 and the result falls through
		// to -Vector2.one.
		int hitCount = 0;
		Vector2 origin = Vector2.zero;
		if (agent != null)
		{
			origin = agent.tr.position;
			hitCount = Physics2D.RaycastNonAlloc(origin, direction.normalized, hitsAlloc, 13.44f, myLayerMask);
		}
		else if (objectReal != null)
		{
			origin = objectReal.tr.position;
			hitCount = Physics2D.RaycastNonAlloc(origin, direction.normalized, hitsAlloc, 13.44f, myLayerMask);
		}
		float closestDistance = 13.44f;
		Vector2 result = Vector2.zero;
		stoppingPointObject = null;
		Window window = null;
		for (int i = 0; i < hitCount; i++)
		{
			RaycastHit2D hit = hitsAlloc[i];
			if (hit.collider.CompareTag("Wall"))
			{
				if (Vector2.Distance(origin, hit.collider.transform.position) < closestDistance)
				{
					closestDistance = hit.distance;
					result = hit.collider.transform.position;
					stoppingPointObject = null;
				}
			}
			else if (hit.collider.CompareTag("ObjectRealSprite"))
			{
				bool blocks = true;
				ObjectReal hitObject = null;
				if (hit.collider.name.Contains("ExtraSprite"))
				{
					hitObject = hit.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					hitObject = hit.collider.transform.parent.GetComponent<ObjectReal>();
				}
				// The emitting object never blocks its own stream.
				if (objectReal == hitObject)
				{
					blocks = false;
				}
				// Water and extinguisher streams pass every object, yet a window is set back to
				// blocking just below. In practice they stop only at walls and windows.
				if (bulletType == bulletStatus.FireExtinguisher || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
				{
					blocks = false;
				}
				if (hitObject.bulletsCanPass)
				{
					blocks = false;
					if (hitObject.objectName == "Window")
					{
						// For these stream types every window blocks, hit before or not. Other
						// types block only on a window not yet hit, which is also remembered for
						// RayHit below.
						if (bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.FireExtinguisher || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
						{
							blocks = true;
						}
						else
						{
							Window windowObject = (Window)hitObject;
							if (!windowObject.hitWindowOnce)
							{
								window = windowObject;
								blocks = true;
							}
						}
					}
				}
				if (blocks && Vector2.Distance(origin, hit.collider.transform.position) < closestDistance)
				{
					closestDistance = hit.distance;
					result = hit.collider.transform.position;
					stoppingPointObject = hitObject;
				}
			}
		}
		if (window == stoppingPointObject && window != null)
		{
			window.hitWindowOnce = true;
			RayHit(window);
		}
		stoppingPointDistance = closestDistance;
		if (result == Vector2.zero)
		{
			result = -Vector2.one;
		}
		return result;
	}

	/// <summary>
	/// Sets damage, speed, sprite and mesh visibility from bulletType, and for most stream types
	/// also particleStoppingPoint. Types with no case, including None, return unchanged, so after
	/// DoEnable they keep damage 0 and speed 0.
	/// </summary>
	public void SetupBullet()
	{
		bulletStatus status = bulletType;
		switch (status)
		{
		default:
			return;
		case bulletStatus.Normal:
			meshRenderer.enabled = true;
			damage = 5;
			speed = 17;
			return;
		case bulletStatus.Shotgun:
			meshRenderer.enabled = true;
			damage = 5;
			speed = 17;
			return;
		case bulletStatus.Revolver:
			meshRenderer.enabled = true;
			damage = 16;
			speed = 25;
			return;
		// Fire from an emitting object deals 2 and fire from a shooter deals 4. Both move at speed
		// 10.
		case bulletStatus.Fire:
			if (objectReal != null)
			{
				damage = 2;
			}
			else
			{
				damage = 4;
			}
			speed = 10;
			// For emitting objects the stopping point is computed once and stored on the object,
			// and later fire bullets from it reuse that non-zero value. The server computes it,
			// starts the spewer's danger setup and, in multiplayer, copies it into the FireSpewer
			// field. A client reads that copy when it is non-zero and otherwise computes its own.
			if (objectReal != null)
			{
				if (objectReal.particleStoppingPoint != Vector3.zero)
				{
					particleStoppingPoint = objectReal.particleStoppingPoint;
					// This break leaves the switch, which then ends; it does not lead to the
					// shooter-fired line below.
					break;
				}
				if (!didSetParticleStoppingPoint)
				{
					if (this.gc.serverPlayer)
					{
						objectReal.particleStoppingPoint = FindParticleStoppingPoint();
						objectReal.GetComponent<FireSpewer>().StartSetupDanger();
						try
						{
							if (this.gc.multiplayerMode && objectReal.objectName == "FireSpewer")
							{
								objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer = objectReal.particleStoppingPoint;
							}
						}
						catch
						{
							Debug.LogError("FireSpewer ParticleStoppingPoint Error");
						}
						particleStoppingPoint = objectReal.particleStoppingPoint;
						didSetParticleStoppingPoint = true;
						break;
					}
					if (objectReal.objectName == "FireSpewer")
					{
						try
						{
							if (objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer != Vector3.zero)
							{
								objectReal.particleStoppingPoint = objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer;
								particleStoppingPoint = objectReal.particleStoppingPoint;
							}
							else
							{
								particleStoppingPoint = FindParticleStoppingPoint();
								objectReal.GetComponent<FireSpewer>().StartSetupDanger();
							}
							didSetParticleStoppingPoint = true;
						}
						catch
						{
							Debug.LogError("FireSpewer ParticleStoppingPoint Error");
						}
					}
				}
				break;
			}
			// Fire fired by a shooter computes a new stopping point for every bullet.
			particleStoppingPoint = FindParticleStoppingPoint();
			return;
		case bulletStatus.Fireball:
			bulletSprite.SetSprite(clearBulletSpriteID);
			damage = 10;
			speed = 10;
			return;
		case bulletStatus.FireExtinguisher:
			damage = 0;
			speed = 10;
			particleStoppingPoint = FindParticleStoppingPoint();
			return;
		// Speed 0 because LateUpdateBullet pins the GhostBlaster to its shooter each frame and
		// sizes the beam there.
		case bulletStatus.GhostBlaster:
			bulletSprite.SetSprite(clearBulletSpriteID);
			damage = 3;
			speed = 0;
			return;
		case bulletStatus.Rocket:
			bulletSprite.SetSprite(rocketSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			return;
		case bulletStatus.Tranquilizer:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.Taser:
			bulletSprite.SetSprite(taserBulletID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.Dart:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.Shrink:
			bulletSprite.SetSprite(shrinkerID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			return;
		case bulletStatus.FreezeRay:
			bulletSprite.SetSprite(freezeRayID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			return;
		case bulletStatus.Laser:
			bulletSprite.SetSprite(laserID);
			meshRenderer.enabled = true;
			bool morePowerful = false;
			// Lasers deal 6 when the shooter has the LaserMorePowerful trait or its super special
			// ability, and 4 otherwise. The agent null check lets object-fired lasers fall to 4.
			if (agent != null && (agent.statusEffects.hasTrait("LaserMorePowerful") || agent.oma.superSpecialAbility))
			{
				morePowerful = true;
			}
			if (morePowerful)
			{
				damage = 6;
			}
			else
			{
				damage = 4;
			}
			speed = 20;
			return;
		// Water follows the same shared stopping-point scheme as Fire, with the FireHydrant
		// component in place of FireSpewer.
		case bulletStatus.Water:
			damage = 3;
			speed = 10;
			if (objectReal != null)
			{
				if (objectReal.particleStoppingPoint != Vector3.zero)
				{
					particleStoppingPoint = objectReal.particleStoppingPoint;
					break;
				}
				if (!didSetParticleStoppingPoint)
				{
					if (this.gc.serverPlayer)
					{
						objectReal.particleStoppingPoint = FindParticleStoppingPoint();
						try
						{
							if (this.gc.multiplayerMode && objectReal.objectName == "FireHydrant")
							{
								objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant = objectReal.particleStoppingPoint;
							}
						}
						catch
						{
							Debug.LogError("FireHydrant ParticleStoppingPoint Error");
						}
						particleStoppingPoint = objectReal.particleStoppingPoint;
						objectReal.GetComponent<FireHydrant>().StartSetupDanger();
						didSetParticleStoppingPoint = true;
						break;
					}
					if (objectReal.objectName == "FireHydrant")
					{
						try
						{
							if (objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant != Vector3.zero)
							{
								objectReal.particleStoppingPoint = objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant;
								particleStoppingPoint = objectReal.particleStoppingPoint;
							}
							else
							{
								particleStoppingPoint = FindParticleStoppingPoint();
								objectReal.GetComponent<FireHydrant>().StartSetupDanger();
							}
							didSetParticleStoppingPoint = true;
						}
						catch
						{
							Debug.LogError("FireHydrant ParticleStoppingPoint Error");
						}
					}
				}
				break;
			}
			particleStoppingPoint = FindParticleStoppingPoint();
			return;
		case bulletStatus.Water2:
			damage = 3;
			speed = 10;
			particleStoppingPoint = FindParticleStoppingPoint();
			return;
		case bulletStatus.WaterPistol:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.LeafBlower:
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.ResearchGun:
			damage = 0;
			speed = 17;
			return;
		case bulletStatus.ZombieSpit:
			bulletSprite.SetSprite(zombieSpitID);
			meshRenderer.enabled = true;
			damage = 10;
			speed = 17;
			return;
		case bulletStatus.MindControl:
			bulletSprite.SetSprite(mindControlID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			break;
		}
	}

	/// <summary>
	/// Called every FixedUpdate. Each handled type moves forward at its speed. Stream types also
	/// watch their distance to particleStoppingPoint: within 1.28 of it, the particles stop
	/// emitting and are moved under gc.particleEffectsNest at myParticleScale so what was already
	/// emitted can finish while the bullet goes, and the bullet is destroyed 0.125 s later.
	/// fireParticlesStopped makes this happen once per shot.
	/// </summary>
	private void travelForward()
	{
		bulletStatus status = bulletType;
		switch (status)
		{
		default:
			return;
		case bulletStatus.Normal:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Shotgun:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Revolver:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Fire:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool fireReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					fireReachedStop = true;
				}
				if (fireReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.Fireball:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool fireballReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					fireballReachedStop = true;
				}
				if (fireballReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.FireExtinguisher:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool extinguisherReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					extinguisherReachedStop = true;
				}
				if (extinguisherReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.Rocket:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Tranquilizer:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Taser:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Dart:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Shrink:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.FreezeRay:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Laser:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.Water:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool waterReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					waterReachedStop = true;
				}
				if (waterReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.Water2:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool water2ReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					water2ReachedStop = true;
				}
				if (water2ReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.WaterPistol:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.LeafBlower:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool leafBlowerReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					leafBlowerReachedStop = true;
				}
				if (leafBlowerReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.ResearchGun:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				bool researchReachedStop = false;
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					researchReachedStop = true;
				}
				if (researchReachedStop)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			return;
		case bulletStatus.ZombieSpit:
			movement.MoveForwardAtSpeed(speed);
			return;
		case bulletStatus.MindControl:
			movement.MoveForwardAtSpeed(speed);
			return;
		}
	}

	/// <summary>
	/// Waits stopInTime seconds and then goes through the full DestroyMe, so the stream-end
	/// handling there still runs.
	/// </summary>
	private IEnumerator StopBulletInTime(float stopInTime)
	{
		yield return new WaitForSeconds(stopInTime);
		DestroyMe();
		yield break;
	}

	/// <summary>
	/// Plays impact particles and sounds for a hit on an object sprite, wall, melee hitbox or
	/// bullet hitbox, and ignores any other tag. A fake-destroyed bullet plays nothing. Stream
	/// types get no effect here at all.
	/// </summary>
	public void BulletHitEffect(GameObject hitObject)
	{
		if (fakeDestroyed)
		{
			return;
		}
		if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("Wall") && !hitObject.CompareTag("MeleeHitbox") && !hitObject.CompareTag("BulletHitbox"))
		{
			return;
		}
		ObjectReal objectReal = null;
		if (hitObject.CompareTag("ObjectRealSprite"))
		{
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
		}
		GameObject hitEffect = null;
		if (bulletType != bulletStatus.Fire && bulletType != bulletStatus.Water && bulletType != bulletStatus.Water2 && bulletType != bulletStatus.LeafBlower && bulletType != bulletStatus.ResearchGun && bulletType != bulletStatus.FireExtinguisher)
		{
			if (bulletType == bulletStatus.Normal || bulletType == bulletStatus.Shotgun || bulletType == bulletStatus.Revolver || bulletType == bulletStatus.Laser)
			{
				if (hitObject.CompareTag("ObjectRealSprite"))
				{
					// On an object sprite, the particle effect appears only while the object is
					// being destroyed, was just damaged, or a fake hit is in progress. The sound
					// is still chosen every time.
					if (objectReal.destroying || objectReal.justDamaged || doingFakeHit)
					{
						if (bulletType == bulletStatus.Laser)
						{
							hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitLaser", tr.position, tr.eulerAngles.z);
						}
						else
						{
							hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
						}

						playedBulletHitEffect = true;
					}
					if (silenced)
					{
						this.gc.audioHandler.Play(objectReal, "SilencedBulletHitObject");
					}
					else if (objectReal.damagedAmount < objectReal.damageThreshold && !objectReal.damageAccumulates)
					{
						if (objectReal.noMetallicSound)
						{
							this.gc.audioHandler.Play(objectReal, "BulletHitWall");
						}
						else
						{
							this.gc.audioHandler.Play(objectReal, "BulletHitIndestructibleObject");
						}
					}
					else if (!objectReal.noDamageSound)
					{
						if (objectReal.specialDamageSound != string.Empty && objectReal.specialDamageSound != null)
						{
							this.gc.audioHandler.Play(objectReal, objectReal.specialDamageSound);
						}
						else
						{
							this.gc.audioHandler.Play(objectReal, "BulletHitObject");
						}
					}
				}
				else
				{
					if (bulletType == bulletStatus.Laser)
					{
						hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitLaser", tr.position, tr.eulerAngles.z);
					}
					else
					{
						hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
					}
					playedBulletHitEffect = true;
					if (silenced)
					{
						this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
					}
					else
					{
						this.gc.audioHandler.Play(this, "BulletHitWall");
					}
				}
			}
			else if (bulletType == bulletStatus.Tranquilizer)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
			}
			else if (bulletType == bulletStatus.Taser)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitTaser", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					this.gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.Dart)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					this.gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.Shrink)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitShrinkRay", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					this.gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.FreezeRay)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitFreezeRay", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					this.gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.WaterPistol)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				this.gc.audioHandler.Play(this, "SilencedBulletHitObject");
			}
			else if (bulletType == bulletStatus.Fire)
			{
				if (hitObject.CompareTag("ObjectRealSprite"))
				{
					this.gc.audioHandler.Play(objectReal, "FireHitShort");
				}
				else
				{
					this.gc.audioHandler.Play(this, "FireHitShort");
				}
			}
			else if (bulletType == bulletStatus.ZombieSpit)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitZombieSpit", tr.position, tr.eulerAngles.z);
				this.gc.audioHandler.Play(this, "BulletHitWall");
			}
			else if (bulletType == bulletStatus.MindControl)
			{
				hitEffect = this.gc.spawnerMain.SpawnParticleEffect("BulletHitMindControl", tr.position, tr.eulerAngles.z);
				this.gc.audioHandler.Play(this, "BulletHitWall");
			}
		}
		// A shooter drawn at a non-1 scale sizes the effect to that scale, for example 0.5 gives a
		// half-size effect even with BigBullets. Only at scale 1 does BigBullets double it. Object
		// agents always count as scale 1.
		if (hitEffect != null && agent != null)
		{
			float scale = 1f;
			if (!agent.objectAgent)
			{
				scale = agent.sprTr.localScale.x;
			}
			if (scale != 1f)
			{
				hitEffect.transform.localScale = new Vector3(scale, scale, scale);
			}
			else if (agent.statusEffects.hasTrait("BigBullets"))
			{
				hitEffect.transform.localScale = new Vector3(2f, 2f, 2f);
			}
		}
	}

	/// <summary>
	/// The coroutine handle is kept so StopFloorChecks can end the loop.
	/// </summary>
	public void FloorChecks()
	{
		floorCheckCoroutine = StartCoroutine(FloorChecks2());
	}

	/// <summary>
	/// For Fire and Fireball, checks the tile under the bullet every frame. Oil that is not yet
	/// burning is marked as burning and gets a ground fire at the tile's index times 0.64, so tile
	/// (10, 3) gives (6.4, 1.92). The groundFire flag makes each tile ignite once. Other types end
	/// at once.
	/// </summary>
	private IEnumerator FloorChecks2()
	{
		if (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Fireball)
		{
			while (true)
			{
				TileData tileData = this.gc.tileInfo.GetTileData(tr.position);
				if (tileData.spillOil && !tileData.groundFire)
				{
					tileData.groundFire = true;
					this.gc.spawnerMain.SpawnFire(this, new Vector3(tileData.posX * 0.64f, tileData.posY * 0.64f, 0f), true);
				}
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// Full end of a shot. The destroying flag makes repeat calls return, so explosions and
	/// splashes happen at most once per shot, and DoEnable clears the flag for the next shot. Under
	/// pooling the bullet is hidden and made non-colliding at once.
	/// </summary>
	public override void DestroyMe()
	{
		if (destroying)
		{
			return;
		}
		destroying = true;
		if (this.gc.activePooling)
		{
			meshRenderer.enabled = false;
			try
			{
				bulletHitboxColliderReal.enabled = false;
				bulletColliderReal.enabled = false;
			}
			catch
			{
			}
		}
		if ((bulletType == bulletStatus.Rocket || bulletType == bulletStatus.MindControl) && !exploding)
		{
			bool canExplode = true;
			// Unless mustExplode forces it, only the machine with authority over the shooter
			// spawns the explosion: the server for NPCs and its own player, a client only for its
			// local player, and for item-fired bullets with no agent only the server.
			if (!mustExplode)
			{
				if (agent != null)
				{
					if (this.gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
					{
						canExplode = false;
					}
					else if (!this.gc.serverPlayer && !agent.localPlayer)
					{
						canExplode = false;
					}
				}
				else if (item != null && !this.gc.serverPlayer)
				{
					canExplode = false;
				}
			}
			if (canExplode)
			{
				exploding = true;
				Explosion explosion = null;
				if (bulletType == bulletStatus.MindControl)
				{
					explosion = this.gc.spawnerMain.SpawnExplosion(this, tr.position, "MindControl", false, -1, mustExplode, false, explosionOwner);
				}
				else
				{
					explosion = this.gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal", false, -1, mustExplode, false, explosionOwner);
				}
				// The explosion takes the bullet's rotation, and its helper is moved 0.32 back
				// along the explosion's local up.
				explosion.tr.eulerAngles = tr.eulerAngles;
				explosion.explosionHelperTr.transform.Translate(Vector3.up * -0.32f, Space.Self);
				// An explosion this machine spawned for a bullet flagged
				// explosionFromNonLocalPlayer is also passed to the local player's objectMult.
				if (explosionFromNonLocalPlayer)
				{
					this.gc.playerAgent.objectMult.SpawnExplosion(explosion);
				}
			}
		}
		if (bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
		{
			// Water is spilled 0.4 behind the bullet's position along its local up, not at the
			// bullet itself.
			dirHelper.localPosition = new Vector3(0f, -0.4f, 0f);
			this.gc.tileInfo.ExpandLiquid(dirHelper.position, "Water", 0);
		}
		// Stream particles that are still emitting are stopped and detached as in travelForward,
		// so they fade out after the bullet is gone. A fake-destroyed bullet skips this because
		// FakeDestroyMe already handled its particles.
		if (particles != null && !fakeDestroyed && (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2 || bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.FireExtinguisher) && !bulletFireStopped)
		{
			bulletFireStopped = true;
			particles.GetComponent<ParticleSystem>().Stop();
			float scale = myParticleScale;
			particles.transform.SetParent(this.gc.particleEffectsNest.transform);
			particles.transform.localScale = new Vector3(scale, scale, scale);
		}
		// The oil-check loop never ends on its own, so it must be stopped before the bullet is
		// released.
		StopFloorChecks();
		base.DestroyMe();
	}

	/// <summary>
	/// Makes the bullet look gone straight away: particles are detached or stopped, lights are
	/// disabled or recycled, and the sprite is hidden. The real base DestroyMe follows 3 s later.
	/// Child lookups that may fail are each wrapped so one missing child does not skip the rest.
	/// </summary>
	public void FakeDestroyMe()
	{
		if (particles != null && particleEffectGetsDeattached && !bulletFireStopped)
		{
			bulletFireStopped = true;
			particles.GetComponent<ParticleSystem>().Stop();
			float scale = myParticleScale;
			particles.transform.SetParent(this.gc.particleEffectsNest.transform);
			particles.transform.localScale = new Vector3(scale, scale, scale);
			if (lightTemp != null)
			{
				lightTemp.fancyLightRenderer.enabled = false;
			}
		}
		if (lightTemp != null)
		{
			lightTemp.fancyLightRenderer.enabled = false;
		}
		meshRenderer.enabled = false;
		try
		{
			this.tr.Find("LightTemp(Clone)").gameObject.Recycle();
		}
		catch
		{
		}
		try
		{
			this.tr.Find("LightTemp2(Clone)").gameObject.Recycle();
		}
		catch
		{
		}
		try
		{
			particles.GetComponent<ParticleSystem>().Stop();
			tr.GetComponentInChildren<ParticleEffect>().GetComponent<ParticleSystem>().Stop();
		}
		catch
		{
		}
		// A coroutine can only be started on an active object, so an inactive bullet is only
		// hidden here and never reaches the delayed DestroyMe.
		if (this.go.activeSelf)
		{
			StartCoroutine(FakeDestroyMe2());
		}
	}

	private IEnumerator FakeDestroyMe2()
	{
		yield return new WaitForSeconds(3f);
		base.DestroyMe();
		yield break;
	}

	/// <summary>
	/// Calls the base DestroyMe directly, so this class's DestroyMe extras (explosion, water,
	/// particle detach, floor-check stop) do not run on this path.
	/// </summary>
	public IEnumerator DestroyMeLate()
	{
		yield return new WaitForSeconds(1f);
		tr.GetChild(0).GetComponent<tk2dSprite>().gameObject.SetActive(false);
		base.DestroyMe();
		yield break;
	}

	private void FixedUpdate()
	{
		// Movement runs for a pooled bullet only while fakeActive, and for an unpooled one
		// whenever Unity calls FixedUpdate.
		if (fakeActive || !this.gc.activePooling)
		{
			travelForward();
		}
	}

	/// <summary>
	/// Applies a stream or beam hit to an agent and does nothing for other objects. The parameter
	/// is cast to a local agent that shadows the field, so here agent is the victim and this.agent
	/// is the shooter.
	/// </summary>
	public void RayHit(PlayfieldObject myObject)
	{
		if (myObject.playfieldObjectType != "Agent")
		{
			return;
		}
		Agent agent = (Agent)myObject;
		if (agent.oma.hidden)
		{
			agent.statusEffects.BecomeNotHidden();
		}
		bool knockBack = false;
		bool hurt = false;
		// Ghosts, werewolves, vampires, zombies and agents under water take real damage. When the
		// shooter is not a ghost, damage is doubled for this call and knockback applies; for
		// example 3 becomes 6 for Damage and then is restored to 3.
		if (agent.ghost || agent.statusEffects.hasSpecialAbility("WerewolfTransform") || agent.agentName == "WerewolfB" || agent.agentName == "Vampire" || agent.zombified || agent.underWater)
		{
			int savedDamage = damage;
			if (!this.agent.ghost)
			{
				knockBack = true;
				damage *= 2;
			}
			agent.Damage(this);
			damage = savedDamage;
			hurt = true;
		}
		else if (agent.curTileData.spillWater)
		{
			damage = 1;
			agent.Damage(this);
			knockBack = true;
			hurt = true;
		}
		else
		{
			// Every other agent is only knocked back.
			knockBack = true;
		}
		if (knockBack)
		{
			agent.movement.KnockBackBullet(go, 15f, false, this);
			// Each knockback from a visible shooter counts in the relationship. The victim gains 5
			// hate toward the shooter once the count passes 10, or at once if the hit hurt.
			Relationship relationship = agent.relationships.GetRelationship(this.agent);
			if (!this.agent.invisible)
			{
				relationship.waterHitNumberOfTimes++;
			}
			if (relationship.waterHitNumberOfTimes > 10 || hurt)
			{
				agent.relationships.AddRelHate(this.agent, 5);
			}
			agent.SetJustHitByAgent(this.agent);
			agent.justHitByAgent2 = this.agent;
			agent.lastHitByAgent = this.agent;
		}
	}

	public void LateUpdateBullet()
	{
		// Nothing advances while the game is paused at time scale 0.
		if (Time.timeScale == 0f)
		{
			return;
		}
		bool nearAgent = true;
		Vector2 position = this.tr.position;
		// A bullet within 13 units of its shooter is never culled. Agentless bullets always go on
		// to the camera test.
		if (agent != null && Vector2.Distance(agent.curPosition, position) > 13f)
		{
			nearAgent = false;
		}
		if (!this.gc.splitScreen)
		{
			// Bullets farther than 13 from both the shooter and the camera (every split-screen
			// camera in coop or four-player mode) are released through the base DestroyMe, with
			// their floor checks stopped. In other split-screen modes no distance culling happens.
			if (!nearAgent && Vector2.Distance(this.gc.cameraScript.containerTr.position, position) > 13f)
			{
				if (this.gc.activePooling)
				{
					// Under pooling the sprite is cleared first, so the pooled object does not
					// keep showing the old bullet.
					bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
				}
				StopFloorChecks();
				base.DestroyMe();
				return;
			}
		}
		else if (!nearAgent)
		{
			if (this.gc.coopMode)
			{
				if (Vector2.Distance(this.gc.cameraScriptS1.containerTr.position, position) > 13f && Vector2.Distance(this.gc.cameraScriptS2.containerTr.position, position) > 13f)
				{
					if (this.gc.activePooling)
					{
						bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
					}
					StopFloorChecks();
					base.DestroyMe();
					return;
				}
			}
			else if (this.gc.fourPlayerMode && Vector2.Distance(this.gc.cameraScriptS1.containerTr.position, position) > 13f && Vector2.Distance(this.gc.cameraScriptS2.containerTr.position, position) > 13f && Vector2.Distance(this.gc.cameraScriptS3.containerTr.position, position) > 13f && Vector2.Distance(this.gc.cameraScriptS4.containerTr.position, position) > 13f)
			{
				if (this.gc.activePooling)
				{
					bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
				}
				StopFloorChecks();
				base.DestroyMe();
				return;
			}
		}
		// The sprite z is placed just in front of -2, shifted by height so lower sprites sit
		// nearer the camera: z = -2 + (y - 1.28) / 1000, so y = 11.28 gives -1.99.
		Vector3 spritePosition = new Vector3(position.x, position.y, -2f + (position.y - 1.28f) * 100f / 100000f);
		bulletSpriteTr.position = spritePosition;
		timeSinceLaunch += Time.deltaTime;
		// Streams expire by time: emission stops at stopTime, and the bullet is destroyed at
		// destroyTime, 0.05 s later. Defaults are 0.35/0.4 s, ResearchGun uses 0.15/0.2 s and
		// Water2 uses 0.55/0.6 s. The else-if means the stop and the destroy never happen on the
		// same frame.
		if (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2 || bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.FireExtinguisher)
		{
			float destroyTime = 0.4f;
			float stopTime = 0.35f;
			if (bulletType == bulletStatus.ResearchGun)
			{
				destroyTime = 0.2f;
				stopTime = 0.15f;
			}
			else if (bulletType == bulletStatus.Water2)
			{
				destroyTime = 0.6f;
				stopTime = 0.55f;
			}
			if (timeSinceLaunch >= stopTime && !bulletFireStopped)
			{
				bulletFireStopped = true;
				if (particles != null)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					float scale = myParticleScale;
					particles.transform.SetParent(this.gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(scale, scale, scale);
				}
			}
			else if (timeSinceLaunch >= destroyTime)
			{
				DestroyMe();
			}
		}
		else if (bulletType == bulletStatus.GhostBlaster)
		{
			// The beam is pinned to its shooter and re-aimed every frame with the same
			// control-mode rules as FindStoppingPoint. Any exception in it is logged and the
			// bullet is destroyed.
			try
			{
				tr.position = agent.tr.position;
				agent.gun.visibleTime = 4f;

				bool doDamage;
				if ((!agent.localPlayer || agent.outOfControl) && !agent.objectAgent)
				{
					if (agent.isPlayer != 0 && agent.outOfControl)
					{
						movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
					}
					else if (agent.isPlayer != 0)
					{
						Vector3 normalized = (agent.gun.holdAttackAimPoint - tr.position).normalized;
						float z = Mathf.Atan2(normalized.y, normalized.x) * 57.29578f;
						Quaternion rotation = Quaternion.Euler(0f, 0f, z - 90f);
						// Remote players' beams ease toward the synced aim point. At 60 fps the
						// slerp factor is about 1/60 * 15 = 0.25 of the remaining turn per frame.
						tr.rotation = Quaternion.Slerp(tr.rotation, rotation, Time.deltaTime * 15f);
					}
					else if (agent.oma.mindControlled)
					{
						movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
					}
					else if (this.gc.serverPlayer)
					{
						movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
					}
					else
					{
						movement.RotateToPositionOffsetTr(agent.melee.attackObject.tr.position);
					}
				}
				else if (agent.controllerType == "Keyboard")
				{
					if (this.gc.sessionDataBig.trackpadMode)
					{
						movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
					}
					else
					{
						movement.RotateToMouseTr(agent.agentCamera.actualCamera);
					}
				}
				else if (agent.target.AttackTowardTarget())
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.target.transform.eulerAngles.z);
				}
				else
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
				}
				// With a blocker, the beam is moved forward by half the hit distance and stretched
				// to that length. For distance 4: it moves 2 forward, scale y is 2, emission is
				// 600 per second and the shape length is 3.68.
				if (FindStoppingPoint() != Vector2.zero)
				{
					movement.MoveForwardTransform(stoppingPointDistance / 2f);
					tr.localScale = new Vector3(tr.localScale.x, stoppingPointDistance / 2f, tr.localScale.z);
					particles.GetComponent<ParticleSystem>().emissionRate = stoppingPointDistance * 150f;
					ParticleSystem.ShapeModule shape = particles.GetComponent<ParticleSystem>().shape;
					shape.length = stoppingPointDistance - 0.32f;
				}
				else
				{
					if ((!agent.localPlayer || agent.outOfControl) && !agent.objectAgent)
					{
						if (agent.isPlayer != 0 && agent.outOfControl)
						{
							movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
						}
						else if (agent.isPlayer != 0)
						{
							Vector3 normalized2 = (agent.gun.holdAttackAimPoint - tr.position).normalized;
							float z2 = Mathf.Atan2(normalized2.y, normalized2.x) * 57.29578f;
							Quaternion rotation2 = Quaternion.Euler(0f, 0f, z2 - 90f);
							tr.rotation = Quaternion.Slerp(tr.rotation, rotation2, Time.deltaTime * 15f);
						}
						else if (agent.oma.mindControlled)
						{
							movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
						}
						else if (this.gc.serverPlayer)
						{
							movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
						}
						else
						{
							movement.RotateToPositionOffsetTr(agent.melee.attackObject.tr.position);
						}
					}
					else if (agent.controllerType == "Keyboard")
					{
						if (this.gc.sessionDataBig.trackpadMode)
						{
							movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
						}
						else
						{
							movement.RotateToMouseTr(agent.agentCamera.actualCamera);
						}
					}
					else if (agent.target.AttackTowardTarget())
					{
						tr.rotation = Quaternion.Euler(0f, 0f, agent.target.transform.eulerAngles.z);
					}
					else
					{
						tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
					}
					// With no blocker, the beam takes the full ray range: 6.72 is half of 13.44,
					// 2015.9999 is about 13.44 * 150, and 13.12 is 13.44 - 0.32. The rotation is
					// recomputed because FindStoppingPoint may have turned the transform.
					movement.MoveForwardTransform(6.72f);
					tr.localScale = new Vector3(tr.localScale.x, 6.72f, tr.localScale.z);
					particles.GetComponent<ParticleSystem>().emissionRate = 2015.9999f;
					ParticleSystem.ShapeModule shape2 = particles.GetComponent<ParticleSystem>().shape;
					shape2.length = 13.12f;
				}
				// The particle emitter is set back to the shooter's position and then moved 0.32
				// along its own forward axis.
				particles.transform.position = agent.tr.position;
				particles.transform.Translate(Vector3.forward * 0.32f, Space.Self);
				doDamage = false;
				// Damage ticks once every 0.05 s of beam time; on a tick the target recorded by
				// FindStoppingPoint gets a RayHit.
				timeToDamage += Time.deltaTime;
				if (timeToDamage >= 0.05f)
				{
					doDamage = true;
					timeToDamage = 0f;
				}
				if (this.gc.multiplayerMode && agent.isPlayer != 0)
				{
					// In multiplayer, the owning player's aim point is sent at most every 0.1 s so
					// other machines can aim the remote beam with holdAttackAimPoint.
					timeToSendAimPoint += Time.deltaTime;
					if (timeToSendAimPoint >= 0.1f && (agent.isPlayer == 0 || agent.localPlayer) && (this.gc.serverPlayer || agent.isPlayer != 0))
					{
						Vector3 holdAttackAimPoint = Vector3.zero;
						if (agent.controllerType == "Keyboard")
						{
							if (this.gc.sessionDataBig.trackpadMode)
							{
								movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 90f);
								dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
								holdAttackAimPoint = dirHelper.position;
							}
							else
							{
								holdAttackAimPoint = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
							}
						}
						else if (agent.target.AttackTowardTarget())
						{
							holdAttackAimPoint = agent.target.tr.position;
						}
						else
						{
							tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
							dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
							holdAttackAimPoint = dirHelper.position;
						}
						agent.objectMult.SendHoldAttackAimPoint(holdAttackAimPoint);
						timeToSendAimPoint = 0f;
					}
				}
				// For the side with authority, once 0.1 s has passed since launch the hold attack
				// is stopped over the network and the bullet is destroyed. One GhostBlaster ammo
				// is subtracted only when bulletsSpent is 1 and ammo remains.
				if (timeSinceLaunch >= 0.1f && (agent.isPlayer == 0 || agent.localPlayer) && (this.gc.serverPlayer || agent.isPlayer != 0))
				{
					bulletFireStopped = true;
					agent.objectMult.StopHoldAttack();
					doDamage = false;
					if (bulletsSpent == 1 && agent.inventory.equippedWeapon.invItemName == "GhostBlaster" && agent.inventory.equippedWeapon.invItemCount > 0)
					{
						agent.gun.SubtractBullets(1, agent.inventory.equippedWeapon);
					}
					DestroyMe();
				}
				// When the gun signals stopHoldAttack, the looping sounds fade, the flag is
				// consumed and the timers reset before the same ammo rule and destroy.
				if (agent.gun.stopHoldAttack)
				{
					this.gc.audioHandler.Fade(agent, "GhostGibberFire");
					this.gc.audioHandler.Fade(agent, "GhostGibberLoop");
					agent.gun.stopHoldAttack = false;
					bulletFireStopped = true;
					timeSinceLaunch = 0f;
					timeToSendAimPoint = 0f;
					doDamage = false;
					if (bulletsSpent == 1 && agent.inventory.equippedWeapon.invItemName == "GhostBlaster" && agent.inventory.equippedWeapon.invItemCount > 0)
					{
						agent.gun.SubtractBullets(1, agent.inventory.equippedWeapon);
					}
					DestroyMe();
				}
				if (stoppingPointObject != null && doDamage)
				{
					RayHit(stoppingPointObject);
				}
			}
			catch
			{
				Debug.LogError("Ghost Gibber Error");
				DestroyMe();
			}
		}
	}

	/// <summary>
	/// The shooter, or null for bullets fired by an object or an item.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Passed to SpawnExplosion as the explosion's owner.
	/// </summary>
	public Agent explosionOwner;

	/// <summary>
	/// The emitting object for agentless bullets; FindParticleStoppingPoint casts from it and
	/// SetupBullet shares a stopping point through it.
	/// </summary>
	public ObjectReal objectReal;

	public Item item;

	public Collider2D cameFromCollider;

	/// <summary>
	/// Key in gc.bulletDic, taken from gc.bulletCount each time the bullet is registered.
	/// </summary>
	public int bulletID;

	public int bulletNetID;

	public int belongsToUID;

	public int damage;

	public int damageMod;

	public int speed;

	public float timeSinceLaunch;

	/// <summary>
	/// Seconds since the last GhostBlaster damage tick; reset to 0 on each tick.
	/// </summary>
	public float timeToDamage;

	/// <summary>
	/// Seconds since the GhostBlaster aim point was last sent.
	/// </summary>
	public float timeToSendAimPoint;

	public string cameFromWeapon;

	public InvItem gun;

	/// <summary>
	/// Scale reapplied to particles after they are moved under the effects nest.
	/// </summary>
	public float myParticleScale;

	public bool doingFakeHit;

	public bool fakeDestroyed;

	public bool playedBulletHitEffect;

	/// <summary>
	/// Forces a Rocket or MindControl explosion in DestroyMe whatever the network authority.
	/// </summary>
	public bool mustExplode;

	public bool explosionFromNonLocalPlayer;

	public bool silenced;

	public bool rubber;

	/// <summary>
	/// Set by the first DestroyMe of a shot so later calls return at once.
	/// </summary>
	public bool destroying;

	public bool needsOnTriggerStay;

	public int moreAccuracy;

	/// <summary>
	/// Marks that this shot has already worked out its shared emitter stopping point.
	/// </summary>
	public bool didSetParticleStoppingPoint;

	public bool streamBullet;

	public bool alteredSpeed;

	/// <summary>
	/// GhostBlaster ammo is subtracted on beam end only when this is exactly 1.
	/// </summary>
	public int bulletsSpent;

	/// <summary>
	/// Set once an explosion has been spawned so a Rocket or MindControl shot explodes once.
	/// </summary>
	private bool exploding;

	private string substance;

	/// <summary>
	/// The stream or beam particle object; it is detached to gc.particleEffectsNest when the stream
	/// stops.
	/// </summary>
	public GameObject particles;

	/// <summary>
	/// Set when travelForward reaches the stopping point; keeps that stop and the delayed destroy
	/// from repeating.
	/// </summary>
	public bool fireParticlesStopped;

	public string statusEffect;

	/// <summary>
	/// Where a stream's particles stop. A zero value on an emitting object means not computed yet.
	/// </summary>
	public Vector3 particleStoppingPoint;

	/// <summary>
	/// Child offset along the bullet's local up to turn a rotation into a world point.
	/// </summary>
	public Transform dirHelper;

	public Movement movement;

	public TileInfo tileInfo;

	public BulletHitbox bulletHitboxScript;

	public BulletCollider bulletCollider;

	public BoxCollider2D bulletHitbox;

	public CircleCollider2D bulletHitboxColliderReal;

	public CircleCollider2D bulletColliderReal;

	public tk2dSprite bulletSprite;

	private MeshRenderer meshRenderer;

	private Transform bulletSpriteTr;

	/// <summary>
	/// Reusable raycast result buffer of 20 entries, created in RealAwake.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;

	private int normalBulletSpriteID;

	private int revolverBulletSpriteID;

	private int clearBulletSpriteID;

	private int tranquilizerSpriteID;

	private int rocketSpriteID;

	private int taserBulletID;

	private int shrinkerID;

	private int freezeRayID;

	private int laserID;

	private int zombieSpitID;

	private int mindControlID;

	/// <summary>
	/// Set by the first RealAwake so setup runs once.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// True during the one-frame warm-up before loading completes; makes DoEnable return early.
	/// </summary>
	private bool doTempAwake;

	/// <summary>
	/// Layers tested by both stopping-point raycasts.
	/// </summary>
	public LayerMask myLayerMask;

	/// <summary>
	/// Distance to the nearest blocker, or 13.44 when none, from the last stopping-point cast.
	/// </summary>
	public float stoppingPointDistance;

	/// <summary>
	/// What the last FindStoppingPoint allows the beam to damage; null for walls, misses and hits
	/// this machine may not apply.
	/// </summary>
	public PlayfieldObject stoppingPointObject;

	/// <summary>
	/// Handle of the running FloorChecks2 loop, or null when none runs.
	/// </summary>
	private Coroutine floorCheckCoroutine;

	/// <summary>
	/// Stops the oil-ignition loop (FloorChecks2), which never ends on its own.
	/// </summary>
	private void StopFloorChecks()
	{
		if (floorCheckCoroutine != null)
		{
			StopCoroutine(floorCheckCoroutine);
			// Clearing the handle makes later calls from DestroyMe or LateUpdateBullet do nothing.
			floorCheckCoroutine = null;
		}
	}

	/// <summary>
	/// Set once a stream's particles have been stopped by timeout or destroy, so stop-and-detach
	/// runs at most once per shot.
	/// </summary>
	public bool bulletFireStopped;
}
