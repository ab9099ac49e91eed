/*
 * Drives an agent's ranged weapon, from reading input to spawning and aiming projectiles.
 * GunUpdate runs each frame: it turns attack input into CheckAttack calls and counts down the
 * cooldown, visibility and spray timers. CheckAttack blocks shots while the interface or game
 * state forbids them, then calls Shoot or throws. Shoot picks per-item sounds, cooldowns and ammo
 * use, and calls spawnBullet to create, aim and report the bullets to the network. ShowGun and
 * HideGun switch the gun and arm renderers and share visibleTime with GunUpdate; GunLateUpdate
 * re-aims the visible gun through AimGun and sets its depth against the agent sprite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
	/// <summary>
	/// Resets firing, aiming and visibility state to its starting values and hides the gun.
	/// </summary>
	public void RevertAllVars()
	{
		this.visibleTime = 0f;
		this.visibleGun = null;
		this.mostRecentGunUsed = "";
		this.justSwitchedWeapon = false;
		this.holdingAttack = false;
		this.holdingAttackSpecial = false;
		this.timeSinceLastExtendedFire = 0f;
		this.timeSinceLastBulletSpawn = 0f;
		this.fleeingAndCanFire = 0f;
		// With the list empty, spawnBullet takes its bullet network ID from the bulletNetID
		// argument instead of from this list.
		this.bulletNetIDList.Clear();
		this.stopHoldAttack = false;
		this.holdAttackAimPoint = Vector3.zero;
		this.clientNPCAngle = 0;
		this.dontAttackOneFrame = false;
		this.firstShotCompleted = false;
		this.pressedFire = false;
		this.heldFire = false;
		this.shootAnimPlaying = false;
		this.usingSpecialGun = false;
		this.didSetArm2SpriteSpecial = false;
		// noRotate is raised only around this HideGun call, so HideGun leaves the agent's body
		// rotation alone here; it is lowered afterwards so later HideGun calls can rotate the body
		// again.
		this.noRotate = true;
		this.HideGun();
		this.noRotate = false;
	}

	/// <summary>
	/// Caches components by fixed hierarchy positions, so the prefab layout must match. The Agent
	/// sits five parents above this object. Child 0 holds the gun sprite, and children 1 and 2 hold
	/// the two arms. The grandparent is the gun container that AimGun rotates and Shoot animates,
	/// and the direct parent is a second container level.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		// Five parent hops up; adding or removing a level in the agent prefab would make this
		// GetComponent return null, and every later agent access would then fail.
		this.agent = base.transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Agent>();
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		this.tr = base.transform;
		this.go = base.gameObject;
		this.movement = base.GetComponent<Movement>();
		this.gunAnim = base.GetComponent<Animator>();
		// The child order matters: index 0 is the gun, 1 is arm one and 2 is arm two. The
		// renderers, sprites and transforms below all follow that order.
		this.meshRenderer = this.tr.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererArm1 = this.tr.GetChild(1).GetComponent<MeshRenderer>();
		this.meshRendererArm2 = this.tr.GetChild(2).GetComponent<MeshRenderer>();
		this.gunSprite = this.tr.GetChild(0).GetComponent<tk2dSprite>();
		this.arm1Sprite = this.tr.GetChild(1).GetComponent<tk2dSprite>();
		this.arm2Sprite = this.tr.GetChild(2).GetComponent<tk2dSprite>();
		this.gunSpriteRenderer = this.gunSprite.GetComponent<Renderer>();
		this.arm1SpriteRenderer = this.arm1Sprite.GetComponent<Renderer>();
		this.arm2SpriteRenderer = this.arm2Sprite.GetComponent<Renderer>();
		this.arm1Tr = this.arm1Sprite.transform;
		this.arm2Tr = this.arm2Sprite.transform;
		this.gunContainerAnim = this.tr.parent.transform.parent.GetComponent<Animator>();
		this.gunContainerTr = this.tr.parent.transform.parent;
		this.gunContainer2Tr = this.tr.parent;
		this.gunContainerMovement = this.tr.parent.transform.parent.GetComponent<Movement>();
	}

	/// <summary>
	/// Tints both gun arms with the agent's skin colour, sets the second arm's sprite, and hides
	/// the gun without turning the body. It then builds the shared off and light-up materials once
	/// on spawnerMain and copies references to them into this component's fields.
	/// </summary>
	private void Start()
	{
		// Reads the GUI references from the agent again, picking up values the agent may have
		// assigned after this component's Awake ran.
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.SetSprite("Arm");
		this.noRotate = true;
		this.HideGun();
		this.noRotate = false;
		// setGunMaterials makes this setup run once per spawnerMain; later guns skip it and just
		// read the stored materials.
		if (!this.gc.spawnerMain.setGunMaterials)
		{
			this.gc.spawnerMain.setGunMaterials = true;
			// These assignments copy references, so the Off materials are the spawner's own agents
			// and items materials, and setting their shader below changes those materials
			// themselves.
			this.gc.spawnerMain.gunArm1Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.gunArm2Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.gunOff = this.gc.spawnerMain.itemsMaterial;
			this.gc.spawnerMain.gunArm1Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.gunArm2Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.gunOff.shader = this.agent.defaultShader;
			// Instantiate makes separate copies, so switching the copies to the light-up shader
			// leaves the Off materials on the default shader.
			this.gc.spawnerMain.gunArm1LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunArm1Off);
			this.gc.spawnerMain.gunArm1LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.gunArm2LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunArm2Off);
			this.gc.spawnerMain.gunArm2LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.gunLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunOff);
			this.gc.spawnerMain.gunLightUp.shader = this.gc.lightUpShader;
		}
		this.arm1Off = this.gc.spawnerMain.gunArm1Off;
		this.arm2Off = this.gc.spawnerMain.gunArm2Off;
		this.gunOff = this.gc.spawnerMain.gunOff;
		this.arm1LightUp = this.gc.spawnerMain.gunArm1LightUp;
		this.arm2LightUp = this.gc.spawnerMain.gunArm2LightUp;
		this.gunLightUp = this.gc.spawnerMain.gunLightUp;
		// The thrown-item target marker is only looked up for keyboard control. With other
		// controllers it stays null, and GunUpdate's null check then skips the marker logic.
		if (this.agent.controllerTypeSpecific == "Keyboard")
		{
			this.thrownItemTarget = this.agent.worldSpaceGUI.transform.Find("Scaler").transform.Find("ThrownItemTarget").gameObject;
			this.thrownItemTargetTr = this.thrownItemTarget.transform;
			this.thrownItemTargetMovement = this.thrownItemTarget.GetComponent<Movement>();
		}
	}

	/// <summary>
	/// Convenience overload: uses -1 as the network ID and no status effect.
	/// </summary>
	private Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, bool specialAbility)
	{
		return this.spawnBullet(bulletType, myWeapon, -1, specialAbility, "");
	}

	/// <summary>
	/// Overload without a status effect; the bullet gets an empty statusEffect string.
	/// </summary>
	public Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, int bulletNetID, bool specialAbility)
	{
		return this.spawnBullet(bulletType, myWeapon, bulletNetID, specialAbility, "");
	}

	/// <summary>
	/// Spawns one bullet, or three pellets for Shotgun, at the gun position and aims them by who
	/// controls the agent: the local player (mouse, target or stick, with optional auto-aim and
	/// spread), a replicated copy (stored attack object or positions), or the authoritative NPC
	/// path (one hit-or-miss roll). Non-shotgun bullets are reported one by one through objectMult,
	/// and shotgun pellets are sent together after the loop. Returns the last bullet spawned.
	/// </summary>
	public Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, int bulletNetID, bool specialAbility, string myStatusEffect)
	{
		int bulletCount;
		if (bulletType == bulletStatus.Shotgun)
		{
			bulletCount = 3;
		}
		else
		{
			bulletCount = 1;
		}
		Bullet bullet = null;
		PlayfieldObject playfieldObject = null;
		bool hitTarget = false;
		bool aimRolled = false;
		bool sendShotgunTogether = false;
		bool silencedWeapon = false;
		bool rubberWeapon = false;
		// 999 marks "not rolled yet". The miss and spread angles are rolled once per call, so
		// every shotgun pellet shares the same offset.
		float missAngle = 999f;
		float spreadAngle = 999f;
		// Withdrawal lowers accuracy by 2 but not below 0; for example, an accuracy of 1 becomes
		// -1 and is then clamped to 0.
		int accuracy = this.agent.accuracyStatMod;
		if (this.agent.statusEffects.hasTrait("Withdrawal"))
		{
			accuracy -= 2;
			if (accuracy < 0)
			{
				accuracy = 0;
			}
		}
		if (bulletType == bulletStatus.ResearchGun)
		{
			// ResearchGun uses a fixed accuracy of 4, and the local-player auto-aim roll below
			// skips it.
			accuracy = 4;
		}
		if (myWeapon != null)
		{
			if (myWeapon.contents.Contains("Silencer"))
			{
				silencedWeapon = true;
			}
			if (myWeapon.contents.Contains("RubberBulletsMod"))
			{
				rubberWeapon = true;
			}
		}
		// Collects shotgun pellets for the grouped network send and the wall check after the loop;
		// other bullet types are not added.
		List<Bullet> list = new List<Bullet>();
		for (int i = 0; i < bulletCount; i++)
		{
			// When queued network IDs exist, pellet i takes bulletNetIDList[i]. If the index runs
			// past the list, the exception falls through to the catch, which uses bulletNetID.
			// Example: one queued ID with a shotgun gives pellet 0 the listed ID, and pellets 1
			// and 2 use the argument.
			if (this.bulletNetIDList.Count > 0)
			{
				try
				{
					bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, this.bulletNetIDList[i]);
				}
				catch
				{
					bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, bulletNetID);
				}
			}
			else
			{
				bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, bulletNetID);
			}
			bullet.gun = myWeapon;
			bullet.statusEffect = myStatusEffect;
			// accuracyBonus restarts at zero for each bullet, so the mods and traits below are
			// counted again per pellet.
			int accuracyBonus = 0;
			if (myWeapon != null)
			{
				// AccuracyMod adds 1 to the bonus and the bullet's own accuracy; for
				// non-rapid-fire guns it also takes 0.1 s off the agent's current cooldown,
				// clamped to 0.09–100.
				if (myWeapon.contents.Contains("AccuracyMod"))
				{
					accuracyBonus++;
					bullet.moreAccuracy++;
					if (!myWeapon.rapidFire)
					{
						this.agent.weaponCooldown -= 0.1f;
						this.agent.weaponCooldown = Mathf.Clamp(this.agent.weaponCooldown, 0.09f, 100f);
					}
				}
				// The Accurate trait adds 2 and, on non-rapid-fire guns, takes 0.2 s off the
				// current cooldown with the same clamp.
				if (this.agent.statusEffects.hasTrait("Accurate"))
				{
					accuracyBonus += 2;
					bullet.moreAccuracy += 2;
					if (!myWeapon.rapidFire)
					{
						this.agent.weaponCooldown -= 0.2f;
						this.agent.weaponCooldown = Mathf.Clamp(this.agent.weaponCooldown, 0.09f, 100f);
					}
				}
				if (myWeapon.contents.Contains("RubberBulletsMod") || rubberWeapon)
				{
					bullet.rubber = true;
				}
			}
			// Local, controllable player: aim comes from this machine's input.
			if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
			{
				// Resets the agent sprite rotations so the body sprite stays upright while the
				// bullet takes the aim direction.
				this.agent.agentSpriteContainer.rotation = Quaternion.identity;
				this.agent.agentSpriteTransform.rotation = Quaternion.identity;
				// Aim order: the mouse for keyboard outside trackpad mode, then the on-screen
				// target when AttackTowardTarget allows it, otherwise the gamepad stick angle less
				// 90 degrees.
				if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
				{
					bullet.movement.RotateToMouseTr(this.agent.agentCamera.actualCamera);
				}
				else if (this.agent.target.AttackTowardTarget())
				{
					bullet.tr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z);
				}
				else
				{
					bullet.tr.rotation = Quaternion.Euler(0f, 0f, this.FindWeaponAngleGamepad() - 90f);
				}
				// The auto-aim roll happens once per call, and only the first bullet searches for
				// a target. The chance is (accuracy + 1 + bonus) × 25 percent; for example,
				// accuracy 1 with no bonus gives 50, and accuracy 2 with AccuracyMod gives 100.
				if (!aimRolled && this.gc.sessionDataBig.autoAim != "Off" && bulletType != bulletStatus.ResearchGun)
				{
					int autoAimChance = (accuracy + 1 + accuracyBonus) * 25;
					if (this.gc.percentChance(autoAimChance) && i == 0)
					{
						playfieldObject = this.agent.movement.FindAimTarget(specialAbility, bulletType);
					}
					aimRolled = true;
				}
				// playfieldObject carries over between loop passes, so later shotgun pellets also
				// auto-aim at the target pellet 0 found.
				if (playfieldObject != null)
				{
					bullet.movement.AutoAim(this.agent, playfieldObject, bullet);
				}
				// Spread applies while a rapid-fire gun is held down, or when the previous bullet
				// spawned under 0.4 s ago.
				bool steadyAim = true;
				if (myWeapon != null && myWeapon.rapidFire && (this.heldFire || this.timeSinceLastBulletSpawn < 0.4f))
				{
					steadyAim = false;
				}
				if (!steadyAim)
				{
					// Spread by total accuracy: 0 or less gives about ±20 degrees, 1 gives ±10, 2
					// gives ±5, and 3 or more gives none. The integer Random.Range excludes its
					// upper bound, so ±20 means -20 to 19.
					if (spreadAngle == 999f)
					{
						if (accuracy + accuracyBonus <= 0)
						{
							spreadAngle = (float)UnityEngine.Random.Range(-20, 20);
						}
						else if (accuracy + accuracyBonus == 1)
						{
							spreadAngle = (float)UnityEngine.Random.Range(-10, 10);
						}
						else if (accuracy + accuracyBonus == 2)
						{
							spreadAngle = (float)UnityEngine.Random.Range(-5, 5);
						}
						else
						{
							spreadAngle = 0f;
						}
					}
					// Adds the spread to the bullet's current heading. Single bullets are reported
					// with that offset, while shotgun pellets only set the flag for the grouped
					// send after the loop.
					bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + spreadAngle);
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(playfieldObject, bullet, specialAbility, silencedWeapon, rubberWeapon, (int)spreadAngle);
					}
					else
					{
						sendShotgunTogether = true;
					}
				}
				else if (bulletType != bulletStatus.Shotgun)
				{
					this.agent.objectMult.MultAttackProjectile(playfieldObject, bullet, specialAbility, silencedWeapon, rubberWeapon, 0);
				}
				else
				{
					sendShotgunTogether = true;
				}
			}
			else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
			{
				// Player copies auto-aim at the stored attack object. NPC copies turn toward it
				// and, when clientNPCAngle is non-zero, auto-aim and then add that angle.
				if (this.agent.melee.attackObject != null)
				{
					if (this.agent.isPlayer > 0)
					{
						bullet.movement.AutoAim(this.agent, this.agent.melee.attackObject, bullet);
					}
					else
					{
						bullet.movement.RotateToObjectOffsetTr(this.agent.melee.attackObject.go);
						if (this.clientNPCAngle != 0)
						{
							bullet.movement.AutoAim(this.agent, this.agent.melee.attackObject, bullet);
							bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + (float)this.clientNPCAngle);
						}
					}
				}
				else if (this.agent.oma.mindControlled && this.agent.mindControlAgent == this.gc.playerAgent && !this.gc.serverPlayer)
				{
					int autoAimChance = (accuracy + 1 + accuracyBonus) * 25;
					playfieldObject = null;
					if (this.gc.percentChance(autoAimChance) && i == 0)
					{
						playfieldObject = this.agent.movement.FindAimTarget(specialAbility, bulletType);
					}
					if (playfieldObject != null)
					{
						bullet.movement.AutoAim(this.agent, playfieldObject, bullet);
					}
					else
					{
						bullet.movement.RotateToAngleTransform(this.agent.tr.eulerAngles.z - 90f);
					}
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(playfieldObject, bullet, specialAbility, silencedWeapon, rubberWeapon, (int)spreadAngle);
					}
					else
					{
						sendShotgunTogether = true;
					}
				}
				else if (bulletType == bulletStatus.Shotgun)
				{
					bullet.movement.RotateToPositionOffsetTr((Vector3)this.agent.melee.attackPositionList[i]);
				}
				else
				{
					bullet.movement.RotateToPositionOffsetTr(this.agent.melee.attackPosition);
				}
			}
			else
			{
				// Authoritative NPC path, where this machine decides hit or miss. hitChance is the
				// percent per accuracy point used in the roll below.
				int hitChance = 25;
				if (this.agent.opponent != null && !this.agent.oma.mindControlled)
				{
					bullet.movement.RotateToObjectOffsetTr(this.agent.opponent.go);
					// Shooting at a player with HardToShoot takes 2 off the bonus. HardToShoot2
					// does the same and also lowers the per-point chance from 25 to 15.
					if (this.agent.opponent.isPlayer > 0)
					{
						if (this.agent.opponent.statusEffects.hasTrait("HardToShoot"))
						{
							accuracyBonus -= 2;
						}
						else if (this.agent.opponent.statusEffects.hasTrait("HardToShoot2"))
						{
							accuracyBonus -= 2;
							hitChance = 15;
						}
					}
				}
				else if (this.agent.oma.mindControlled)
				{
					if (this.agent.melee.attackObject != null)
					{
						bullet.movement.RotateToObjectOffsetTr(this.agent.melee.attackObject.go);
						if (this.clientNPCAngle != 0)
						{
							bullet.movement.AutoAim(this.agent, this.agent.melee.attackObject, bullet);
							bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + (float)this.clientNPCAngle);
						}
					}
					else
					{
						playfieldObject = null;
						int autoAimChance = (accuracy + 1 + accuracyBonus) * 25;
						if (this.gc.percentChance(autoAimChance) && i == 0)
						{
							playfieldObject = this.agent.movement.FindAimTarget(specialAbility, bulletType);
						}
						if (playfieldObject != null)
						{
							bullet.movement.AutoAim(this.agent, playfieldObject, bullet);
						}
						else
						{
							bullet.movement.RotateToAngleTransform(this.agent.tr.eulerAngles.z - 90f);
						}
					}
				}
				else
				{
					// With no opponent and no mind control, the bullet simply follows the agent's
					// facing.
					bullet.movement.RotateToAngleTransform(this.agent.tr.eulerAngles.z);
				}
				// The hit roll happens once per call, on the first bullet, and later pellets reuse
				// hitTarget. The chance is clamp(accuracy + 1 + bonus, 1, 10) × hitChance percent;
				// for example, accuracy 1 against a plain target gives 2 × 25 = 50. An accuracy of
				// exactly 90 forces a hit, and -90 prevents one.
				if (!aimRolled)
				{
					if ((this.gc.percentChance(Mathf.Clamp(accuracy + 1 + accuracyBonus, 1, 10) * hitChance) && i == 0) || accuracy == 90)
					{
						if (accuracy != -90)
						{
							hitTarget = true;
						}
					}
					aimRolled = true;
				}
				// A hit sends the opponent as the target with zero offset.
				if (hitTarget)
				{
					playfieldObject = this.agent.opponent;
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(playfieldObject, bullet, specialAbility, silencedWeapon, rubberWeapon, 0);
					}
					else
					{
						sendShotgunTogether = true;
					}
				}
				else if (!hitTarget)
				{
					// On a miss the bullet first auto-aims at the opponent, if there is one, and
					// then turns aside by about 10 to 20 degrees. The side is a 50/50 roll, made
					// once and shared by all pellets.
					if (missAngle == 999f)
					{
						if (this.agent.opponent != null)
						{
							bullet.movement.AutoAim(this.agent, this.agent.opponent, bullet);
						}
						if (this.gc.percentChance(50))
						{
							missAngle = (float)UnityEngine.Random.Range(-10, -20);
						}
						else
						{
							missAngle = (float)UnityEngine.Random.Range(10, 20);
						}
					}
					bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + missAngle);
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(this.agent.opponent, bullet, specialAbility, silencedWeapon, rubberWeapon, (int)missAngle);
					}
					else
					{
						sendShotgunTogether = true;
					}
				}
			}
			float spread = (float)((4 - (accuracy + 1 + accuracyBonus)) * 4);
			UnityEngine.Random.Range(-spread, spread);
			// Fans the pellets around the aimed heading: pellet 0 lands within -2 to 1 degrees,
			// pellet 1 within -4 to -3, and pellet 2 within 2 to 3. The integer Range bounds are
			// exclusive at the top.
			if (bulletType == bulletStatus.Shotgun)
			{
				float shotgunAngle = bullet.tr.eulerAngles.z;
				if (i == 0)
				{
					shotgunAngle += (float)UnityEngine.Random.Range(-2, 2);
				}
				else if (i == 1)
				{
					shotgunAngle += (float)UnityEngine.Random.Range(-4, -2);
				}
				else if (i == 2)
				{
					shotgunAngle += (float)UnityEngine.Random.Range(2, 4);
				}
				bullet.movement.RotateToAngleTransform(shotgunAngle);
				list.Add(bullet);
			}
			// Starts every bullet 0.32 units ahead along its heading instead of at the gun's
			// origin.
			bullet.movement.MoveForwardTransform(0.32f);
		}
		// The grouped send takes whatever playfieldObject holds after the loop, together with all
		// pellets.
		if (bulletType == bulletStatus.Shotgun && sendShotgunTogether)
		{
			this.agent.objectMult.MultAttackProjectileMore(playfieldObject, list, silencedWeapon, rubberWeapon, specialAbility);
		}
		// For an agent whose sprite x scale is under 1, a probe 0.16 ahead of the last bullet is
		// tested against wall tiles. If it overlaps one, the shotgun pellets (or the single
		// bullet) collide with that wall's BoxCollider2D at once.
		if (this.agent.agentSpriteTransform.localScale.x < 1f)
		{
			bullet.dirHelper.localPosition = new Vector3(0f, 0.16f, 0f);
			GameObject gameObject = this.gc.tileInfo.IsOverlapping(bullet.dirHelper.position, "Wall");
			if (gameObject != null)
			{
				if (list.Count > 0)
				{
					foreach (Bullet shotgunBullet in list)
					{
						shotgunBullet.bulletCollider.CollideWithWall(gameObject.GetComponent<BoxCollider2D>());
					}
				}
				else
				{
					bullet.bulletCollider.myBullet = bullet;
					bullet.bulletCollider.CollideWithWall(gameObject.GetComponent<BoxCollider2D>());
				}
			}
		}
		// Restarting this timer is what the 0.4 s spread check reads on the next shot; GunUpdate
		// counts it back up to 1.
		this.timeSinceLastBulletSpawn = 0f;
		return bullet;
	}

	/// <summary>
	/// Spends ammo after a shot unless an early exit applies. Rechargeable items recharge instead.
	/// The InfiniteAmmo challenge spares all but the WaterPistol, and InfiniteAmmoNormalWeapons
	/// spares items outside both NonStandardWeapons categories. A firefighter's WaterCannon is
	/// spared for NPCs or during superSpecialAbility. Counts change only for the local player or,
	/// on the server, for NPCs.
	/// </summary>
	public void SubtractBullets(int numBullets, InvItem myWeapon)
	{
		if (myWeapon.rechargeAmount > 0)
		{
			this.agent.inventory.RechargeItem(myWeapon, true);
			return;
		}
		if (this.gc.challenges.Contains("InfiniteAmmo") && myWeapon.invItemName != "WaterPistol")
		{
			return;
		}
		if (this.gc.challenges.Contains("InfiniteAmmoNormalWeapons") && !myWeapon.Categories.Contains("NonStandardWeapons") && !myWeapon.Categories.Contains("NonStandardWeapons2"))
		{
			return;
		}
		if ((this.agent.oma.superSpecialAbility || this.agent.isPlayer == 0) && this.agent.firefighter && myWeapon.invItemName == "WaterCannon")
		{
			return;
		}
		// Replicated copies stop here: a non-local agent continues only when it is an NPC and this
		// machine is the server.
		if (!this.agent.localPlayer && (this.agent.isPlayer != 0 || !this.gc.serverPlayer))
		{
			return;
		}
		if (this.agent.isPlayer != 0 && this.agent.localPlayer)
		{
			// Marks the inventory slots dirty so the local player's ammo display refreshes.
			this.gc.mainGUI.invInterface.DirtySlots();
		}
		// Example: a count of 1 minus 1 bullet reaches 0, which runs the out-of-ammo handling
		// below.
		myWeapon.invItemCount -= numBullets;
		if (myWeapon.invItemCount <= 0)
		{
			// Clears both holding flags so a held rapid-fire trigger stops firing.
			this.holdingAttack = false;
			this.holdingAttackSpecial = false;
			// The out-of-ammo status text appears only for items with rechargeAmountInverse at 0;
			// a client player also sends the text over the network.
			if (myWeapon.rechargeAmountInverse == 0)
			{
				this.gc.spawnerMain.SpawnStatusText(this.agent, "OutOfAmmo", myWeapon.invItemName, "Item");
				if (!this.gc.serverPlayer && this.agent.isPlayer > 0)
				{
					this.agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", myWeapon.invItemName, "Item", this.agent.objectNetID, "", "");
				}
			}
			// A depleted special ability is hidden rather than swapped out; the empty sound
			// depends on the item.
			if (myWeapon == this.agent.inventory.equippedSpecialAbility)
			{
				if (myWeapon.rechargeAmountInverse == 0)
				{
					this.gc.audioHandler.Play(this.agent, "AmmoOut");
				}
				else if (myWeapon.invItemName == "LaserGun")
				{
					this.gc.audioHandler.Play(this.agent, "AmmoOutLaserGun");
				}
				this.HideGun();
			}
			else if (myWeapon.invItemName == "WaterPistol")
			{
				// A local player's WaterPistol stays equipped while the player is underwater on a
				// water tile that holds syringe or effect contents; otherwise the weapon is
				// swapped like any other.
				bool chooseNewWeapon = true;
				if (myWeapon.invItemName == "WaterPistol" && this.agent.isPlayer != 0 && (this.agent.localPlayer && this.agent.underWater) && this.agent.curTileData.waterReal != null && (this.agent.curTileData.waterReal.syringeContents.Count > 0 || this.agent.curTileData.waterReal.effectContents.Count > 0))
				{
					chooseNewWeapon = false;
				}
				if (chooseNewWeapon)
				{
					this.gc.audioHandler.Play(this.agent, "AmmoOut");
					this.agent.inventory.ChooseWeapon();
				}
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "AmmoOut");
				this.agent.inventory.ChooseWeapon();
			}
			// Runs in each depleted case, after any weapon swap above.
			this.agent.inventory.SpecificWeaponsOut(myWeapon);
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.OutOfBullets();
			}
		}
	}

	/// <summary>
	/// Sets agent.weaponCooldown from the weapon's base time. For non-rapid-fire guns,
	/// accuracyStatMod adds 0.2 (0 or less), 0.1 (1), nothing (2), or subtracts 0.1 (3); higher
	/// values change nothing. RateOfFireMod subtracts 0.15. Example: Revolver 0.79 at accuracy 0
	/// gives 0.99, or 0.84 with the mod. A Pistol at 0.09 with accuracy 3 and the mod gives -0.16,
	/// which the clamp raises to 0.09.
	/// </summary>
	public void SetWeaponCooldown(float cooldownTime, InvItem myWeapon)
	{
		float baseCooldown = cooldownTime;
		if (!myWeapon.rapidFire)
		{
			if (this.agent.accuracyStatMod <= 0)
			{
				cooldownTime += 0.2f;
			}
			else if (this.agent.accuracyStatMod == 1)
			{
				cooldownTime += 0.1f;
			}
			else if (this.agent.accuracyStatMod == 2)
			{
				cooldownTime += 0f;
			}
			else if (this.agent.accuracyStatMod == 3)
			{
				cooldownTime -= 0.1f;
			}
			if (myWeapon.contents.Contains("RateOfFireMod"))
			{
				cooldownTime -= 0.15f;
			}
		}
		// Callers pass the literal 0.05f, so this exact comparison matches them. Those weapons get
		// a 0.05 floor, and every other weapon floors at 0.09.
		if (baseCooldown == 0.05f)
		{
			cooldownTime = Mathf.Clamp(cooldownTime, 0.05f, 100f);
		}
		else
		{
			cooldownTime = Mathf.Clamp(cooldownTime, 0.09f, 100f);
		}
		this.agent.weaponCooldown = cooldownTime;
	}

	/// <summary>
	/// Maps the eight-direction name from FindAngle8Dir to the animator's Dir integer: SE=1, E=2,
	/// NE=3, N=4, NW=5, W=6, SW=7, S=8. Any other string gives 0.
	/// </summary>
	public int GetAimAngleString(float myAngle)
	{
		string direction = this.movement.FindAngle8Dir(myAngle);
		int result = 0;
		switch (direction)
		{
		case "S":
			result = 8;
			break;
		case "SE":
			result = 1;
			break;
		case "E":
			result = 2;
			break;
		case "NE":
			result = 3;
			break;
		case "N":
			result = 4;
			break;
		case "NW":
			result = 5;
			break;
		case "W":
			result = 6;
			break;
		case "SW":
			result = 7;
			break;
		}
		return result;
	}

	/// <summary>
	/// Points the gun container for this frame and sets the gun animator's Dir. Local players aim
	/// by input, remote players ease toward a networked angle, and NPCs ease toward their opponent
	/// or their own facing. An NPC with no ammo left switches weapon instead of aiming. Afterwards
	/// the container is mirrored and scaled for facing and agent size.
	/// </summary>
	public void AimGun()
	{
		InvItem equippedWeapon = this.agent.inventory.equippedWeapon;
		// Read before any rotation in this call. The body rotation and the left-facing flip below
		// use this start-of-call angle, not the newly aimed one.
		float containerAngle = this.gunContainerTr.eulerAngles.z;
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
			{
				this.gunContainerMovement.RotateToMouseTr(this.agent.agentCamera.actualCamera);
			}
			else if (this.agent.target.AttackTowardTarget())
			{
				this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.tr.eulerAngles.z);
				// When aiming at a target, the rigidbody is turned to the start-of-call angle plus
				// 90, and the sprites are reset upright again.
				this.agent.rb.rotation = containerAngle + 90f;
				this.agent.agentSpriteContainer.rotation = Quaternion.identity;
				this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			}
			else
			{
				this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z - 90f);
			}
			// Converts the gun's own z angle by adding 90 and wrapping once; for example, 300
			// becomes 390 and then 30.
			float aimAngle = this.tr.eulerAngles.z + 90f;
			if (aimAngle >= 360f)
			{
				aimAngle -= 360f;
			}
			int aimAngleString = this.GetAimAngleString(aimAngle);
			if (!this.agent.disappeared)
			{
				this.gunAnim.SetInteger("Dir", aimAngleString);
			}
			this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, aimAngle);
			this.agent.movement.RotateToAngle(containerAngle);
		}
		else if (this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer)
		{
			if (!this.agent.dead)
			{
				Quaternion targetRotation = Quaternion.Euler(0f, 0f, this.movement.FindAngleFromDirReverse(this.movement.FindAngleFromByte(this.agent.influenceAngle)));
				this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, targetRotation, Time.deltaTime * 15f);
			}
			int aimAngleString2 = this.GetAimAngleString(this.tr.eulerAngles.z);
			if (!this.agent.disappeared)
			{
				this.gunAnim.SetInteger("Dir", aimAngleString2);
			}
		}
		else if (equippedWeapon.invItemCount <= 0)
		{
			this.gc.audioHandler.Play(this.agent, "AmmoOut");
			this.agent.inventory.ChooseWeapon();
		}
		else
		{
			if (!this.agent.dead)
			{
				// A fleeing NPC that is in gun range and can see its target opens a one-second
				// window (fleeingAndCanFire) and turns to the opponent, or on a client to the
				// melee attack object. Once the window runs out it eases back to its body
				// rotation.
				if (this.agent.mostRecentGoalCode == goalType.Flee)
				{
					if (this.agent.oma.combatInGunRange && this.agent.oma.combatCanSee)
					{
						this.fleeingAndCanFire = 1f;
						if (this.agent.hasOpponent)
						{
							this.gunContainerMovement.RotateToObjectTr(this.agent.opponent.gameObject);
						}
						else if (this.agent.melee.attackObject != null && !this.gc.serverPlayer)
						{
							this.gunContainerMovement.RotateToObjectTr(this.agent.melee.attackObject);
						}
					}
					else if (this.fleeingAndCanFire <= 0f)
					{
						this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
					}
				}
				else if (this.agent.hasOpponent)
				{
					try
					{
						// With 360-degree line of sight, the target angle is atan2 of the
						// direction to the opponent, turned into degrees by 57.29578. Otherwise
						// the gun eases toward the body's rotation.
						if (this.agent.relationships.GetRelationship(this.agent.opponent).hasLOS360)
						{
							Vector3 normalized = (this.agent.opponent.curPosition - this.agent.curPosition).normalized;
							float opponentAngle = Mathf.Atan2(normalized.y, normalized.x) * 57.29578f;
							this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, Quaternion.Euler(0f, 0f, opponentAngle), Time.deltaTime * 15f);
						}
						else
						{
							this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
						}
					}
					catch
					{
						Debug.LogError("Opponent Rel Aim Issue: " + this.agent + " - " + this.agent.opponent);
						this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
					}
				}
				else
				{
					this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
				}
			}
			int aimAngleString3 = this.GetAimAngleString(this.tr.eulerAngles.z);
			this.gunAnim.SetInteger("Dir", aimAngleString3);
		}
		// Between 91 and 271 degrees, the container is mirrored on y.
		if (containerAngle > 91f && containerAngle < 271f)
		{
			this.gunContainerTr.localScale = new Vector3(1f, -1f, 1f);
		}
		else
		{
			this.gunContainerTr.localScale = Vector3.one;
		}
		// An agent sprite x scale inside 0.65–0.67 multiplies the container scale by
		// melee.diminutiveScale, on top of the flip.
		if (this.agent.agentSpriteTransform.localScale.x > 0.65f && this.agent.agentSpriteTransform.localScale.x < 0.67f)
		{
			Vector3 localScale = this.gunContainerTr.localScale;
			this.gunContainerTr.localScale = new Vector3(localScale.x * this.agent.melee.diminutiveScale.x, localScale.y * this.agent.melee.diminutiveScale.y, 1f);
		}
	}

	/// <summary>
	/// Overload that fires with no network ID (-1) and no status effect.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced, bool rubber)
	{
		this.Shoot(specialAbility, silenced, rubber, -1, "");
	}

	/// <summary>
	/// Overload with a network ID but no status effect.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced, bool rubber, int bulletNetID)
	{
		this.Shoot(specialAbility, silenced, rubber, bulletNetID, "");
	}

	/// <summary>
	/// Fires the equipped weapon or, when specialAbility is true, the equipped special-ability
	/// item. Each item name picks its bullet type, base cooldown, ammo use, danger, noise, screen
	/// bump, sound and vibration. After the per-item block come recoil knockback, the container
	/// shoot animation and the GunsUsed stat; firstShotCompleted is then set even if nothing fired.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		// With testMe2 set, NPCs do not fire at all.
		if (this.gc.testMe2 && this.agent.isPlayer == 0)
		{
			return;
		}
		InvItem equippedSpecialAbility;
		if (specialAbility)
		{
			equippedSpecialAbility = this.agent.inventory.equippedSpecialAbility;
		}
		else
		{
			equippedSpecialAbility = this.agent.inventory.equippedWeapon;
		}
		bool canShoot = false;
		// ShowGun only rebuilds sprites and arm visibility while the gun is hidden. Hiding it when
		// switching between the WaterCannon/LaserGun pair and other guns makes the next ShowGun
		// set up the right look.
		if (equippedSpecialAbility.invItemName == "WaterCannon" || equippedSpecialAbility.invItemName == "LaserGun")
		{
			if (this.mostRecentGunUsed != "WaterCannon" && this.mostRecentGunUsed != "LaserGun")
			{
				this.HideGun();
			}
		}
		else if ((this.mostRecentGunUsed == "WaterCannon" || this.mostRecentGunUsed == "LaserGun") && equippedSpecialAbility.invItemName != "WaterCannon" && equippedSpecialAbility.invItemName != "LaserGun")
		{
			this.HideGun();
		}
		// The looping-sound weapons below compare against the previous gun to fade other weapons'
		// loops on a switch.
		string previousGun = this.mostRecentGunUsed;
		this.mostRecentGunUsed = equippedSpecialAbility.invItemName;
		// Remote players fire whatever their local count says, because their ammo is tracked on
		// their own machine.
		if (equippedSpecialAbility.invItemCount > 0 || (!this.agent.localPlayer && this.agent.isPlayer != 0))
		{
			canShoot = true;
		}
		else if (this.agent.isPlayer > 0 && equippedSpecialAbility.rechargeAmountInverse == 0)
		{
			this.gc.audioHandler.Play(this.agent, "AmmoOut");
			this.agent.inventory.ChooseWeapon();
			Debug.Log("Out of Ammo");
		}
		if (canShoot)
		{
			this.ShowGun(equippedSpecialAbility);
			Bullet bullet = null;
			string invItemName = equippedSpecialAbility.invItemName;
			if (invItemName != null)
			{
				if (invItemName == "Pistol")
				{
					// The bullet is spawned before the cooldown is set, so the cooldown cuts in
					// spawnBullet act on the previous value. The bullet must exist before the
					// silenced and rubber flags are set below.
					bullet = this.spawnBullet(bulletStatus.Normal, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "PistolFire");
					}
					if (equippedSpecialAbility.contents.Contains("RubberBulletsMod") || rubber)
					{
						bullet.rubber = true;
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "Shotgun")
				{
					// A shotgun returns only its last pellet here, so the silenced and rubber
					// flags below land on that bullet; spawnBullet has already marked rubber on
					// all pellets from the weapon's mods.
					bullet = this.spawnBullet(bulletStatus.Shotgun, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "ShotgunFire");
					}
					if (equippedSpecialAbility.contents.Contains("RubberBulletsMod") || rubber)
					{
						bullet.rubber = true;
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
				}
				else if (invItemName == "MachineGun")
				{
					bullet = this.spawnBullet(bulletStatus.Normal, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "MachineGunFire");
					}
					if (equippedSpecialAbility.contents.Contains("RubberBulletsMod") || rubber)
					{
						bullet.rubber = true;
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "LaserGun")
				{
					// The laser is spawned as a special-ability bullet and also resets the status
					// effects' timeSinceLastShot.
					bullet = this.spawnBullet(bulletStatus.Laser, equippedSpecialAbility, bulletNetID, true);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.13f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "LaserGunFire");
					}
					if (equippedSpecialAbility.contents.Contains("RubberBulletsMod") || rubber)
					{
						bullet.rubber = true;
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					this.agent.statusEffects.timeSinceLastShot = 0f;
				}
				else if (invItemName == "Revolver")
				{
					bullet = this.spawnBullet(bulletStatus.Revolver, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.79f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "RevolverFire");
					}
					if (equippedSpecialAbility.contents.Contains("RubberBulletsMod") || rubber)
					{
						bullet.rubber = true;
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "Flamethrower")
				{
					// Looping weapons share this pattern: fade other loops on a gun switch, cut a
					// pending End sound, start Fire unless Fire or Loop is already playing, and
					// run the agent's StartedFire coroutine for the bullet type.
					Bullet fireBullet = this.spawnBullet(bulletStatus.Fire, equippedSpecialAbility, bulletNetID, false);
					bullet = fireBullet;
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					// The 0.05 base cooldown also selects the 0.05 floor in SetWeaponCooldown.
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "FlamethrowerEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "FlamethrowerEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "FlamethrowerFire") && !this.gc.audioHandler.IsPlaying(this.agent, "FlamethrowerLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "FlamethrowerFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(fireBullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "FireExtinguisher")
				{
					// Same looping pattern as the flamethrower, but it raises no danger.
					Bullet extinguisherBullet = this.spawnBullet(bulletStatus.FireExtinguisher, equippedSpecialAbility, bulletNetID, false);
					bullet = extinguisherBullet;
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "FireExtinguisherEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "FireExtinguisherEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "FireExtinguisherFire") && !this.gc.audioHandler.IsPlaying(this.agent, "FireExtinguisherLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "FireExtinguisherFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(extinguisherBullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "WaterCannon")
				{
					// Spawned as a special-ability bullet, and it uses the same looping-sound
					// pattern.
					Bullet waterBullet = this.spawnBullet(bulletStatus.Water2, equippedSpecialAbility, bulletNetID, true);
					bullet = waterBullet;
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "WaterCannonEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "WaterCannonEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "WaterCannonFire") && !this.gc.audioHandler.IsPlaying(this.agent, "WaterCannonLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "WaterCannonFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(waterBullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "GhostBlaster")
				{
					// The ghost blaster keeps a single live bullet per agent. If one already
					// exists in gc.bulletList, its launch timer is reset and it is reused; a new
					// bullet is spawned only when none is found, which also clears stopHoldAttack.
					Bullet ghostBullet = null;
					for (int i = 0; i < this.gc.bulletList.Count; i++)
					{
						if (this.gc.bulletList[i].bulletType == bulletStatus.GhostBlaster && this.gc.bulletList[i].agent == this.agent)
						{
							this.gc.bulletList[i].timeSinceLaunch = 0f;
							ghostBullet = this.gc.bulletList[i];
							break;
						}
					}
					if (ghostBullet == null)
					{
						ghostBullet = this.spawnBullet(bulletStatus.GhostBlaster, equippedSpecialAbility, bulletNetID, false);
						this.stopHoldAttack = false;
					}
					// Counts how many shots have been fed into this one bullet.
					ghostBullet.bulletsSpent++;
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "GhostGibberEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "GhostGibberEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "GhostGibberFire") && !this.gc.audioHandler.IsPlaying(this.agent, "GhostGibberLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "GhostGibberFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(ghostBullet.bulletType));
					// When hosting, the local player's ghost-blaster start is also sent to clients
					// by RPC.
					if (this.gc.multiplayerMode && this.gc.serverPlayer && this.agent.localPlayer)
					{
						this.agent.objectMult.CallRpcStartedFireGhostBlaster();
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "RocketLauncher")
				{
					bullet = this.spawnBullet(bulletStatus.Rocket, equippedSpecialAbility, bulletNetID, false);
					// Adds a temporary GunFlash light at the gun.
					this.gc.spawnerMain.SpawnLightTemp(this.tr.position, null, "GunFlash");
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 30, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "RocketLauncherFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.25f, 0.2f);
				}
				else if (invItemName == "RocketLauncherInf")
				{
					// Like the rocket launcher, but with a 2.2 s base cooldown, no danger, no
					// silencer sound swap and no vibration.
					bullet = this.spawnBullet(bulletStatus.Rocket, equippedSpecialAbility, bulletNetID, false);
					this.gc.spawnerMain.SpawnLightTemp(this.tr.position, null, "GunFlash");
					this.SetWeaponCooldown(2.2f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 30, this.agent);
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.audioHandler.Play(this.agent, "RocketLauncherFire");
				}
				else if (invItemName == "Taser")
				{
					// Where this machine decides (local player, or an NPC on the server), the
					// taser refuses to fire while its count is above 1. A local player hears the
					// fail sound. The return skips the animation and the firstShotCompleted
					// update.
					if (equippedSpecialAbility.invItemCount > 1 && (this.agent.localPlayer || (this.gc.serverPlayer && this.agent.isPlayer == 0)))
					{
						if (this.agent.localPlayer)
						{
							this.gc.audioHandler.Play(this.agent, "TaserFireFail");
						}
						return;
					}
					bullet = this.spawnBullet(bulletStatus.Taser, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "TaserFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "TranquilizerGun")
				{
					// The tranquilizer raises no danger or noise and ignores silencer handling.
					bullet = this.spawnBullet(bulletStatus.Tranquilizer, equippedSpecialAbility, bulletNetID, false);
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "TranquilizerFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "ShrinkRay")
				{
					bullet = this.spawnBullet(bulletStatus.Shrink, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "ShrinkRayFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
				}
				else if (invItemName == "FreezeRay")
				{
					bullet = this.spawnBullet(bulletStatus.FreezeRay, equippedSpecialAbility, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (equippedSpecialAbility.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "FreezeRayFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
				}
				else if (invItemName == "WaterPistol")
				{
					// The first entry of the pistol's contents becomes the bullet's status effect.
					// On a client, agents other than the local player use the effect passed in
					// bulletStatusEffect instead.
					string statusEffect = equippedSpecialAbility.contents[0];
					if (!this.gc.serverPlayer && this.agent != this.gc.playerAgent)
					{
						statusEffect = bulletStatusEffect;
					}
					bullet = this.spawnBullet(bulletStatus.WaterPistol, equippedSpecialAbility, bulletNetID, false, statusEffect);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "WaterPistolFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "LeafBlower")
				{
					Bullet leafBullet = this.spawnBullet(bulletStatus.LeafBlower, equippedSpecialAbility, bulletNetID, false);
					bullet = leafBullet;
					// Leaf blower bullets are flagged with needsOnTriggerStay, and the weapon uses
					// the looping-sound pattern.
					bullet.needsOnTriggerStay = true;
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					this.SubtractBullets(1, equippedSpecialAbility);
					if (!equippedSpecialAbility.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, null, null, this.agent);
					}
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "LeafBlowerEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "LeafBlowerEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "LeafBlowerFire") && !this.gc.audioHandler.IsPlaying(this.agent, "LeafBlowerLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "LeafBlowerFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(leafBullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "ResearchGun")
				{
					// The research gun spends no ammo and raises no danger or noise; it is also
					// flagged with needsOnTriggerStay.
					Bullet researchBullet = this.spawnBullet(bulletStatus.ResearchGun, equippedSpecialAbility, bulletNetID, false);
					bullet = researchBullet;
					bullet.needsOnTriggerStay = true;
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
					if (previousGun != equippedSpecialAbility.invItemName)
					{
						this.StopLoopingSounds();
					}
					if (this.gc.audioHandler.IsPlaying(this.agent, "ResearchGunEnd"))
					{
						this.gc.audioHandler.Stop(this.agent, "ResearchGunEnd");
					}
					if (!this.gc.audioHandler.IsPlaying(this.agent, "ResearchGunFire") && !this.gc.audioHandler.IsPlaying(this.agent, "ResearchGunLoop"))
					{
						this.gc.audioHandler.Play(this.agent, "ResearchGunFire");
					}
					this.agent.StartCoroutine(this.agent.StartedFire(researchBullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
				}
				else if (invItemName == "OilContainer")
				{
					// The oil container spawns no bullet, so bullet stays null and the knockback
					// below is skipped.
					equippedSpecialAbility.UseItem();
					this.SetWeaponCooldown(0.05f, equippedSpecialAbility);
				}
			}
			// Recoil happens when a bullet exists, the item has non-zero knockback, and either the
			// agent has KnockbackMore or the knockback is at least 30. Either KnockbackLess trait
			// cancels it. The push direction is the bullet's angle plus 270 degrees, with
			// gunKnockback as the strength.
			if (equippedSpecialAbility.gunKnockback != 0 && bullet != null && (this.agent.statusEffects.hasTrait("KnockbackMore") || equippedSpecialAbility.gunKnockback >= 30) && !this.agent.statusEffects.hasTrait("KnockbackLess") && !this.agent.statusEffects.hasTrait("KnockbackLess2"))
			{
				Quaternion quaternion = new Quaternion
				{
					eulerAngles = new Vector3(bullet.tr.eulerAngles.x, bullet.tr.eulerAngles.y, bullet.tr.eulerAngles.z + 270f)
				};
				this.agent.movement.KnockBackBullet(quaternion, (float)equippedSpecialAbility.gunKnockback, true, null);
			}
			this.gunContainerAnim.Play("", -1, 0f);
			// OilContainer and WaterCannon pick their first-shot or repeat-shot animation by
			// firstShotCompleted. LaserGun has its own forward animation, and other items restart
			// Gun-Shoot from time 0.
			if (equippedSpecialAbility.invItemName == "OilContainer")
			{
				if (!this.firstShotCompleted)
				{
					this.gunContainerAnim.Play("Item-Push");
				}
				else
				{
					this.gunContainerAnim.Play("Item-Push-2");
				}
			}
			else if (equippedSpecialAbility.invItemName == "WaterCannon")
			{
				if (!this.firstShotCompleted)
				{
					this.gunContainerAnim.Play("GunForward-1");
				}
				else
				{
					this.gunContainerAnim.Play("GunForward-2");
				}
			}
			else if (equippedSpecialAbility.invItemName == "LaserGun")
			{
				this.gunContainerAnim.Play("Gun-Shoot-Forward");
			}
			else
			{
				this.gunContainerAnim.Play("Gun-Shoot", -1, 0f);
			}
			// Stays true until stopShootAnim clears it.
			this.shootAnimPlaying = true;
			// The GunKnockback trait adds a further 300-strength push from the gun object,
			// separate from the item recoil above.
			if (this.agent.statusEffects.hasTrait("GunKnockback"))
			{
				this.agent.movement.KnockBack(this.go, 300f, null);
			}
			// Local players count a gun use unless the item is in the NotRealWeapons category.
			if (this.agent.isPlayer > 0 && this.agent.localPlayer && !equippedSpecialAbility.Categories.Contains("NotRealWeapons"))
			{
				this.gc.stats.AddToStat(this.agent, "GunsUsed", true);
			}
		}
		// Set after the first call even when nothing fired; RevertAllVars clears it.
		if (!this.firstShotCompleted)
		{
			this.firstShotCompleted = true;
		}
	}

	/// <summary>
	/// Fades both the Fire and Loop sounds of the six looping weapons. Shoot calls this when a
	/// looping weapon follows a different gun.
	/// </summary>
	public void StopLoopingSounds()
	{
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerFire");
		this.gc.audioHandler.Fade(this.agent, "FlamethrowerLoop");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberFire");
		this.gc.audioHandler.Fade(this.agent, "GhostGibberLoop");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerFire");
		this.gc.audioHandler.Fade(this.agent, "LeafBlowerLoop");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherFire");
		this.gc.audioHandler.Fade(this.agent, "FireExtinguisherLoop");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonFire");
		this.gc.audioHandler.Fade(this.agent, "WaterCannonLoop");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunFire");
		this.gc.audioHandler.Fade(this.agent, "ResearchGunLoop");
	}

	/// <summary>
	/// Clears shootAnimPlaying, which Shoot sets when it starts a shoot animation.
	/// </summary>
	public void stopShootAnim()
	{
		this.shootAnimPlaying = false;
	}

	/// <summary>
	/// Makes the gun visible. The renderers and sprites are set up only when the gun is currently
	/// hidden, and every call refreshes the 4 s visibility timer. WaterCannon and LaserGun show
	/// only the second gun arm, with a Clear gun sprite, and leave the agent's own first arm
	/// visible. Other guns show both gun arms and make both body arms transparent.
	/// </summary>
	public void ShowGun(InvItem myGun)
	{
		if (!this.meshRenderer.enabled)
		{
			bool isWaterCannon = false;
			bool isLaserGun = false;
			// A special ability with specialMeleeTexture swaps the second arm to the sprite named
			// after the item plus Melee2, tinted white. didSetArm2SpriteSpecial keeps the swap to
			// once.
			if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
			{
				if (!this.didSetArm2SpriteSpecial)
				{
					this.arm2Sprite.SetSprite(this.arm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee2"));
					this.didSetArm2SpriteSpecial = true;
				}
				if (this.arm2Sprite.color != Color.white)
				{
					this.arm2Sprite.color = Color.white;
				}
			}
			if (myGun.invItemName == "WaterCannon")
			{
				this.meshRenderer.enabled = true;
				this.meshRendererArm1.enabled = false;
				this.meshRendererArm2.enabled = true;
				isWaterCannon = true;
				this.usingSpecialGun = true;
			}
			else if (myGun.invItemName == "LaserGun")
			{
				this.meshRenderer.enabled = true;
				this.meshRendererArm1.enabled = false;
				this.meshRendererArm2.enabled = true;
				isLaserGun = true;
				this.usingSpecialGun = true;
			}
			else
			{
				this.meshRenderer.enabled = true;
				this.meshRendererArm1.enabled = true;
				this.meshRendererArm2.enabled = true;
			}
			this.gunAnim.enabled = true;
			this.gunContainerAnim.enabled = true;
			Color32 color = this.agent.agentHitboxScript.arm1.color;
			if (!isWaterCannon && !isLaserGun)
			{
				this.agent.agentHitboxScript.arm1.color = new Color32(color.r, color.g, color.b, 0);
			}
			color = this.agent.agentHitboxScript.arm2.color;
			this.agent.agentHitboxScript.arm2.color = new Color32(color.r, color.g, color.b, 0);
			if (isWaterCannon || isLaserGun)
			{
				this.gunSprite.SetSprite(this.gunSprite.GetSpriteIdByName("Clear"));
			}
			else
			{
				// The sprite is chosen by the equipped weapon's name, not by myGun.
				this.gunSprite.SetSprite(this.gunSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
			}
		}
		// GunUpdate counts this down and hides the gun at zero, or sooner if the equipped weapon
		// no longer matches visibleGun.
		this.visibleTime = 4f;
		// visibleGun records the equipped weapon even when a special ability fired, since that is
		// what GunUpdate compares against.
		this.visibleGun = this.agent.inventory.equippedWeapon;
	}

	/// <summary>
	/// Hides the gun and its arms, stops both animators and restores the body arms' alpha. While
	/// invisible, the arms take the alpha of leg1; otherwise they become fully opaque. A
	/// controllable, mobile player who has finished loading is then turned to the gun container's
	/// angle unless noRotate is set. The timer and visibleGun are cleared even if the gun was
	/// already hidden.
	/// </summary>
	public void HideGun()
	{
		if (this.meshRenderer.enabled)
		{
			this.meshRenderer.enabled = false;
			this.meshRendererArm1.enabled = false;
			this.meshRendererArm2.enabled = false;
			this.gunAnim.enabled = false;
			this.gunContainerAnim.enabled = false;
			this.usingSpecialGun = false;
			if (this.agent.invisible || this.agent.rogueVisionInvisible)
			{
				Color32 color = this.agent.agentHitboxScript.arm1.color;
				Color32 legColor = this.agent.agentHitboxScript.leg1.color;
				this.agent.agentHitboxScript.arm1.color = new Color32(color.r, color.g, color.b, legColor.a);
				color = this.agent.agentHitboxScript.arm2.color;
				this.agent.agentHitboxScript.arm2.color = new Color32(color.r, color.g, color.b, legColor.a);
			}
			else
			{
				Color32 armColor = this.agent.agentHitboxScript.arm1.color;
				this.agent.agentHitboxScript.arm1.color = new Color32(armColor.r, armColor.g, armColor.b, byte.MaxValue);
				armColor = this.agent.agentHitboxScript.arm2.color;
				this.agent.agentHitboxScript.arm2.color = new Color32(armColor.r, armColor.g, armColor.b, byte.MaxValue);
			}
			if (this.agent.isPlayer > 0 && this.gc.loadCompleteReally && !this.agent.outOfControl && !this.agent.frozen && !this.agent.underBox && !this.noRotate)
			{
				this.agent.tr.rotation = Quaternion.Euler(0f, 0f, this.gunContainerTr.eulerAngles.z);
			}
		}
		this.visibleTime = 0f;
		this.visibleGun = null;
	}

	/// <summary>
	/// Turns the player's stick into an aim angle in degrees, with 0 to the right and 90 up:
	/// straight up (0, 1) gives -0 + 90 = 90, and right (1, 0) gives -90 + 90 = 0. Inside the dead
	/// zone it returns the body's current angle.
	/// </summary>
	public float FindWeaponAngleGamepad()
	{
		float deadZone = 0.19f;
		if (this.gc.switchVersion)
		{
			deadZone = 0.22f;
		}
		// isPlayer is 1-based, so the per-player axis arrays are read at isPlayer - 1.
		float axisX = this.gc.playerControl.heldAxisX[this.agent.isPlayer - 1];
		float axisY = this.gc.playerControl.heldAxisY[this.agent.isPlayer - 1];
		Vector2 stick = new Vector2(axisX, axisY);
		if (stick.magnitude < deadZone)
		{
			stick = Vector2.zero;
		}
		else
		{
			// Rescales the stick so the dead-zone edge maps to 0; for example, magnitude 0.6 with
			// a 0.19 dead zone becomes 0.41 / 0.81 ≈ 0.506.
			stick = stick.normalized * ((stick.magnitude - deadZone) / (1f - deadZone));
		}
		if (this.agent.statusEffects.hasStatusEffect("Confused"))
		{
			stick = new Vector2(-stick.x, -stick.y);
		}
		float angle = Mathf.Atan2(stick.x, stick.y);
		// The rescaled magnitude is compared with the dead zone again, so with 0.19 the raw stick
		// must reach about 0.344 (0.19 + 0.19 × 0.81) before an angle is returned.
		if (stick.magnitude >= deadZone)
		{
			return -angle * 57.29578f + 90f;
		}
		return this.agent.tr.eulerAngles.z;
	}

	/// <summary>
	/// Coroutine that waits 0.3 s of scaled time and then tries a normal attack.
	/// </summary>
	public IEnumerator CheckAttackDelay()
	{
		yield return new WaitForSeconds(0.3f);
		this.CheckAttack(false);
		yield break;
	}

	/// <summary>
	/// Tries one attack with the weapon or special ability. Projectile weapons go to Shoot, and
	/// thrown weapons go to the inventory's ThrowWeapon. The return value reports whether input was
	/// allowed through, not whether a shot happened: it stays true when cooldown alone blocked the
	/// shot. It becomes false for interface blocking, the menu, a paused game, target mode or a
	/// dead agent.
	/// </summary>
	public bool CheckAttack(bool specialAbility)
	{
		bool result = true;
		InvItem invItem;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			// For keyboard control, hovering over either GUI blocks the attack. Target mode, open
			// object buttons, click prevention, an open interface, a held thrown or dragged item,
			// or operating block it for any controller.
			if ((this.mainGUI.overInterface || this.worldSpaceGUI.overInterface) && this.agent.controllerType == "Keyboard")
			{
				result = false;
			}
			else if (this.mainGUI.showingTarget || this.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks || this.mainGUI.showingInterface || this.mainGUI.preventClicks || this.mainGUI.invInterface.thrownItem != null || this.mainGUI.invInterface.draggedInvItem != null || this.agent.isOperating)
			{
				result = false;
			}
		}
		else if (this.agent.oma.mindControlled && this.agent.mindControlAgent.localPlayer)
		{
			Agent mindControlAgent = this.agent.mindControlAgent;
			if ((mindControlAgent.mainGUI.overInterface || mindControlAgent.worldSpaceGUI.overInterface) && mindControlAgent.controllerType == "Keyboard")
			{
				result = false;
			}
			else if (mindControlAgent.mainGUI.showingTarget || mindControlAgent.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks || mindControlAgent.mainGUI.showingInterface || mindControlAgent.mainGUI.preventClicks || mindControlAgent.mainGUI.invInterface.thrownItem != null || mindControlAgent.mainGUI.invInterface.draggedInvItem != null || mindControlAgent.isOperating)
			{
				result = false;
			}
		}
		// Firing also needs no cooldown left, no menu (except in multiplayer), no visible melee
		// weapon, and time running, or a frozen frame when freezeFrame is not -1.
		if (result && invItem != null && !this.agent.dead && this.agent.weaponCooldown <= 0f && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled)
		{
			if (invItem.itemType == "WeaponProjectile")
			{
				this.Shoot(specialAbility, false, false);
				// Attacking removes limited invisibility unless superSpecialAbility or the
				// FailedAttacksDontEndCamouflage trait applies.
				if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
				{
					this.agent.statusEffects.RemoveInvisibleLimited();
				}
			}
			else if (invItem.itemType == "WeaponThrown")
			{
				// If the throw throws an exception, the agent falls back to equipping its fist.
				try
				{
					this.agent.inventory.ThrowWeapon(true, specialAbility, 0f, "");
				}
				catch
				{
					this.agent.inventory.EquipWeapon(this.agent.inventory.fist, false);
				}
				if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
				{
					this.agent.statusEffects.RemoveInvisibleLimited();
				}
			}
			this.agent.statusEffects.ExitBox(false);
		}
		if (this.gc.mainGUI.menuGUI.onMenu || (Time.timeScale == 0f && this.gc.freezeFrame == -1f) || (this.agent.isPlayer > 0 && this.agent.mainGUI.showingTarget) || this.agent.dead)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Throws the item held in the inventory interface when no interface, menu, cooldown or
	/// operation is in the way. Non-stackable items and projectile or melee weapons are passed with
	/// false and then destroyed from the inventory; stackable ones are passed with true.
	/// justThrewItem then stops GunUpdate from starting a held rapid-fire until attack is released.
	/// </summary>
	public void ThrowItem()
	{
		if (this.mainGUI.invInterface.thrownItem != null && !this.mainGUI.overInterface && !this.worldSpaceGUI.overInterface && !this.mainGUI.showingTarget && !this.worldSpaceGUI.openedObjectButtons && !this.worldSpaceGUI.preventClicks && !this.mainGUI.showingInterface && !this.mainGUI.preventClicks && !this.agent.dead && this.agent.weaponCooldown <= 0f && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled && !this.agent.isOperating)
		{
			InvItem thrownItem = this.mainGUI.invInterface.thrownItem;
			if ((!thrownItem.stackable && !thrownItem.stackableContents) || thrownItem.itemType == "WeaponProjectile" || thrownItem.itemType == "WeaponMelee")
			{
				this.agent.inventory.ThrowItem(thrownItem, false);
				this.agent.inventory.DestroyItem(thrownItem);
			}
			else
			{
				this.agent.inventory.ThrowItem(thrownItem, true);
			}
			this.mainGUI.invInterface.justThrewItem = true;
		}
	}

	/// <summary>
	/// In target mode, combines the chosen inventory object or item with the object under the
	/// target, and plays CantDo when that fails. CantDo also plays when nothing is under the target
	/// and the cursor background is not the green colour, or when there is no target at all.
	/// </summary>
	public void TargetObject()
	{
		if (this.agent.localPlayer && this.mainGUI.showingTarget)
		{
			// Logs the targeting state for the local player. Exceptions while building the message
			// are swallowed so the log cannot stop targeting.
			try
			{
				Debug.Log(string.Concat(new object[]
				{
					"TargetObject: ",
					this.agent,
					" - ",
					this.mainGUI.overInterface.ToString(),
					" - ",
					this.worldSpaceGUI.overInterface.ToString(),
					" - ",
					this.worldSpaceGUI.openedObjectButtons.ToString(),
					" - ",
					this.worldSpaceGUI.preventClicks.ToString(),
					" - ",
					this.mainGUI.showingInterface.ToString(),
					" - ",
					this.mainGUI.preventClicks.ToString(),
					" - ",
					this.agent.weaponCooldown,
					" - ",
					this.agent.melee.meshRendererMelee.enabled.ToString(),
					" - ",
					this.agent.isOperating.ToString(),
					" - ",
					this.agent.target.playfieldObject,
					" - ",
					this.mainGUI.targetObject,
					" - ",
					this.mainGUI.targetItem
				}));
			}
			catch
			{
			}
		}
		bool blockedByInterface = false;
		// Only keyboard control is blocked by hovering over or opening the interface here.
		if (this.agent.controllerType == "Keyboard" && (this.mainGUI.overInterface || this.worldSpaceGUI.overInterface || this.mainGUI.showingInterface || this.mainGUI.preventClicks || this.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks))
		{
			blockedByInterface = true;
		}
		if (this.mainGUI.showingTarget && !blockedByInterface && !this.agent.dead && this.agent.weaponCooldown <= 0f && !this.gc.mainGUI.menuGUI.onMenu && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled && !this.agent.isOperating)
		{
			if (this.agent.target != null)
			{
				if (this.agent.target.playfieldObject != null)
				{
					if (this.mainGUI.targetObject != null)
					{
						if (!this.mainGUI.targetObject.TargetObject(this.agent.target.playfieldObject, "Combine"))
						{
							this.gc.audioHandler.Play(this.agent, "CantDo");
						}
					}
					else if (this.mainGUI.targetItem != null && !this.mainGUI.targetItem.TargetObject(this.agent.target.playfieldObject, "Combine"))
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				else if (this.agent.mainGUI.invInterface.cursorTextBackgroundImage2.color != this.agent.mainGUI.invInterface.backgroundColorGreen)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
		}
	}

	/// <summary>
	/// Per-frame input and timer step. For the local player it turns attack and special-ability
	/// presses, holds and releases into attack flags and holding state, updates the throw marker
	/// and relays attacks to mind-controlled agents. It then runs the gun and melee attack checks,
	/// throws or targets, and counts down cooldown, visibility and the other timers.
	/// </summary>
	public void GunUpdate()
	{
		bool attack = false;
		bool attackSpecial = false;
		// Cleared at the start of each call so spawnBullet sees only this frame's input.
		this.pressedFire = false;
		this.heldFire = false;
		// The server reads death from the agent's shared state, and clients read agent.dead.
		bool isDead = this.agent.oma._dead;
		if (!this.gc.serverPlayer)
		{
			isDead = this.agent.dead;
		}
		if (this.agent.isPlayer > 0 && this.agent.localPlayer)
		{
			// A fresh press attacks and, for a rapid-fire weapon with no pending throw, starts
			// holding. A release ends holding. Held fire continues only while holdingAttack is
			// set, so holding must begin with a press.
			if (this.gc.playerControl.keyCheck(buttonType.Attack, this.agent) && !this.agent.ghost)
			{
				attack = true;
				this.holdingAttack = false;
				this.pressedFire = true;
				if (this.agent.inventory.equippedWeapon.rapidFire && this.mainGUI.invInterface.thrownItem == null && !this.mainGUI.invInterface.justThrewItem)
				{
					this.holdingAttack = true;
				}
			}
			else if (this.gc.playerControl.releasedAttack[this.agent.isPlayer - 1])
			{
				this.holdingAttack = false;
				this.mainGUI.invInterface.justThrewItem = false;
			}
			else if (this.agent.inventory.equippedWeapon != null && this.agent.inventory.equippedWeapon.rapidFire && this.holdingAttack && !this.mainGUI.showingTarget && this.gc.playerControl.keyCheckHeld(buttonType.Attack, this.agent))
			{
				this.heldFire = true;
				attack = true;
			}
			// Special-ability input is read only when the equipped special ability is a weapon.
			if (this.agent.agentInvDatabase.equippedSpecialAbility != null && this.agent.agentInvDatabase.equippedSpecialAbility.isWeapon)
			{
				if (this.gc.playerControl.keyCheck(buttonType.SpecialAbility, this.agent) && !this.agent.ghost)
				{
					// Pressing with an empty projectile special ability only plays the empty
					// sound, and only when the interface would let an attack through.
					if (this.agent.agentInvDatabase.equippedSpecialAbility.invItemCount == 0 && this.agent.agentInvDatabase.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile)
					{
						if ((!this.mainGUI.overInterface && !this.worldSpaceGUI.overInterface || !(this.agent.controllerType == "Keyboard")) && (!this.mainGUI.showingTarget && !this.worldSpaceGUI.openedObjectButtons && !this.worldSpaceGUI.preventClicks && !this.mainGUI.showingInterface && !this.mainGUI.preventClicks && this.mainGUI.invInterface.thrownItem == null && this.mainGUI.invInterface.draggedInvItem == null && !this.agent.isOperating && !this.agent.dead) && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && (Time.timeScale != 0f || this.gc.freezeFrame != -1f))
						{
							this.gc.audioHandler.Play(this.agent, "LaserGunFireEmpty");
						}
					}
					else
					{
						attack = true;
						this.holdingAttackSpecial = false;
						attackSpecial = true;
						if (this.agent.agentInvDatabase.equippedSpecialAbility.rapidFire)
						{
							this.holdingAttackSpecial = true;
						}
					}
				}
				else if (this.gc.playerControl.releasedSpecialAbility[this.agent.isPlayer - 1])
				{
					if (this.holdingAttackSpecial)
					{
						this.holdingAttackSpecial = false;
						if (this.mostRecentGunUsed != "LaserGun")
						{
							this.HideGun();
						}
					}
				}
				else if (this.agent.agentInvDatabase.equippedSpecialAbility.rapidFire && this.holdingAttackSpecial && !this.mainGUI.showingTarget && this.agent.agentInvDatabase.equippedSpecialAbility.invItemCount > 0 && this.gc.playerControl.keyCheckHeld(buttonType.SpecialAbility, this.agent))
				{
					this.heldFire = true;
					attackSpecial = true;
					attack = true;
				}
			}
			if (this.thrownItemTarget != null)
			{
				// With a keyboard and a thrown weapon equipped, the target marker appears when the
				// mouse is farther than throwDistance. It is placed at the agent, turned toward
				// the mouse, moved out by throwDistance, then set back to zero rotation. In any
				// other state it is hidden.
				if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown && !this.agent.mainGUI.showingTarget && this.agent.controllerType == "Keyboard" && !isDead && !this.gc.cinematic && !this.gc.menuGUI.onMenu && Time.timeScale != 0f)
				{
					if (!this.agent.mainGUI.showingInterface && this.agent.inventory.equippedWeapon.throwDistance < Vector2.Distance(this.agent.tr.position, this.mainGUI.agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition)))
					{
						this.thrownItemTarget.SetActive(true);
						this.thrownItemTargetTr.position = this.agent.tr.position;
						this.thrownItemTargetMovement.RotateToMouseTr(this.mainGUI.agent.agentCamera.actualCamera);
						this.thrownItemTargetMovement.MoveForwardTransform(this.agent.inventory.equippedWeapon.throwDistance);
						this.thrownItemTargetTr.eulerAngles = Vector3.zero;
					}
					else if (this.thrownItemTarget.activeSelf)
					{
						this.thrownItemTarget.SetActive(false);
					}
				}
				else if (this.thrownItemTarget.activeSelf)
				{
					this.thrownItemTarget.SetActive(false);
				}
			}
			// Stomping cancels this frame's attack.
			if (this.agent.stomping || this.agent.stomping2)
			{
				attack = false;
			}
		}
		// On other players' agents in multiplayer, a special gun other than LaserGun is hidden
		// 0.06 s after ShowGun, once visibleTime drops below 3.94.
		if (this.gc.multiplayerMode && !this.agent.localPlayer && this.visibleTime < 3.94f && this.gunAnim.enabled && this.usingSpecialGun && this.mostRecentGunUsed != "LaserGun")
		{
			this.HideGun();
		}
		// GunLateUpdate clears this flag, so it blocks attacks only in the current frame.
		if (this.dontAttackOneFrame)
		{
			attack = false;
		}
		// While mind-controlling, the local player's attack input is passed on to each agent under
		// its control that is not paused. Presses always pass; holds pass only for rapid-fire
		// weapons. Melee weapons use melee.CheckAttack, and projectile and thrown weapons use
		// gun.CheckAttack.
		if (this.agent.mindControlling && this.agent.localPlayer)
		{
			bool attackInput = false;
			bool attackPressed = false;
			bool attackHeld = false;
			if (this.gc.playerControl.keyCheck(buttonType.Attack, this.agent))
			{
				attackInput = true;
				attackPressed = true;
			}
			else if (this.gc.playerControl.keyCheckHeld(buttonType.Attack, this.agent))
			{
				attackInput = true;
				attackHeld = true;
			}
			if (attackInput)
			{
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					if (agent.oma.mindControlled && agent.mindControlAgent == this.agent && !agent.relationships.MindControlPause())
					{
						InvItem equippedWeapon = agent.inventory.equippedWeapon;
						if (attackPressed || (attackHeld && agent.inventory.equippedWeapon.rapidFire))
						{
							if (equippedWeapon.weaponCode == weaponType.WeaponMelee)
							{
								agent.melee.CheckAttack(false);
							}
							else if (equippedWeapon.weaponCode == weaponType.WeaponProjectile)
							{
								agent.gun.CheckAttack(false);
							}
							else if (equippedWeapon.weaponCode == weaponType.WeaponThrown)
							{
								agent.gun.CheckAttack(false);
							}
						}
					}
				}
			}
		}
		if (attack)
		{
			// A mind-controlling agent does not attack itself. Right after a weapon switch the
			// melee check is skipped for one attack.
			if (!attackSpecial)
			{
				if (!this.agent.mindControlling)
				{
					this.CheckAttack(false);
					if (!this.justSwitchedWeapon)
					{
						this.agent.melee.CheckAttack(false);
					}
				}
			}
			else
			{
				// The melee special check runs only when CanSpecialAttack returns something and no
				// weapon switch just happened.
				this.CheckAttack(true);
				if (!this.justSwitchedWeapon && this.agent.statusEffects.CanSpecialAttack(true) != null)
				{
					this.agent.melee.CheckAttack(true);
				}
			}
			// Cleared after one attack, so the switch suppresses a single melee check.
			this.justSwitchedWeapon = false;
			if (this.mainGUI.invInterface.thrownItem != null)
			{
				this.ThrowItem();
			}
			if (this.agent.target != null)
			{
				this.TargetObject();
			}
		}
		// Counts down by frame time and can end slightly below zero; CheckAttack only needs it at
		// or below 0.
		if (this.agent.weaponCooldown > 0f)
		{
			this.agent.weaponCooldown -= Time.deltaTime;
		}
		if (this.visibleTime > 0f)
		{
			this.visibleTime -= Time.deltaTime;
			// The gun is also hidden for NPCs and out-of-control players who are not
			// mind-controlled and whose latest goal is not Battle, Flee or RobotFollow.
			if (this.visibleTime <= 0f || this.agent.inventory.equippedWeapon != this.visibleGun || ((this.agent.isPlayer == 0 || this.agent.outOfControl) && this.agent.mostRecentGoalCode != goalType.Battle && this.agent.mostRecentGoalCode != goalType.Flee && this.agent.mostRecentGoalCode != goalType.RobotFollow && !this.agent.oma.mindControlled))
			{
				this.HideGun();
			}
		}
		// Non-keyboard controllers move the interface's target point to the on-screen target each
		// frame.
		if (this.agent.target != null && this.agent.controllerType != "Keyboard")
		{
			this.mainGUI.invInterface.TargetAnywhere(this.agent.target.tr.position, attack);
		}
		// With a gamepad, Interact throws a held item and uses the target, unless the inventory or
		// object buttons were just closed.
		if (!this.agent.ghost && this.agent.controllerType != "Keyboard" && !this.mainGUI.showingInterface)
		{
			if (this.mainGUI.invInterface.thrownItem != null && this.gc.playerControl.keyCheck(buttonType.Interact, this.agent))
			{
				this.ThrowItem();
			}
			if (this.agent.target != null && !this.agent.mainGUI.showingInterface && this.gc.playerControl.keyCheck(buttonType.Interact, this.agent) && !this.agent.mainGUI.justClosedInventory && !this.agent.worldSpaceGUI.justClosedObjectButtons)
			{
				this.TargetObject();
				this.mainGUI.invInterface.TargetAnywhere(this.agent.target.tr.position, true);
			}
		}
		// These timers count up only to their caps, 5 s and 1 s, so they cannot grow without
		// limit; the flee window counts down to zero.
		if (this.timeSinceLastExtendedFire < 5f)
		{
			this.timeSinceLastExtendedFire += Time.deltaTime;
		}
		if (this.timeSinceLastBulletSpawn < 1f)
		{
			this.timeSinceLastBulletSpawn += Time.deltaTime;
		}
		if (this.fleeingAndCanFire > 0f)
		{
			this.fleeingAndCanFire -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Runs after the frame's updates. It switches this component off once the agent is dead.
	/// Otherwise, when the brain is active, the gun is visible and time is running, it re-aims and
	/// sets the gun's z by its angle. Gun angles from 22.5 to 157.5 degrees place it 0.0001 above
	/// the agent sprite's z, and other angles 0.0001 below.
	/// </summary>
	public void GunLateUpdate()
	{
		if (this.agent.objectMultAgent._dead)
		{
			base.enabled = false;
		}
		else if (this.agent.brain.active && this.meshRenderer.enabled && Time.timeScale != 0f)
		{
			this.AimGun();
			Vector3 eulerAngles = this.tr.eulerAngles;
			Vector3 position = this.tr.position;
			if (eulerAngles.z >= 22.5f && eulerAngles.z < 157.5f)
			{
				this.tr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z + 0.0001f);
			}
			else
			{
				this.tr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
			}
		}
		// Ends the one-frame attack block that GunUpdate checked.
		this.dontAttackOneFrame = false;
	}

	public Bullet bulletPrefab;

	private GameController gc;

	public Agent agent;

	public Transform tr;

	public GameObject go;

	public Movement movement;

	public MeshRenderer meshRenderer;

	public MeshRenderer meshRendererArm1;

	public MeshRenderer meshRendererArm2;

	public tk2dSprite gunSprite;

	public tk2dSprite arm1Sprite;

	public tk2dSprite arm2Sprite;

	public Renderer gunSpriteRenderer;

	public Renderer arm1SpriteRenderer;

	public Renderer arm2SpriteRenderer;

	/// <summary>
	/// Shared with other guns through spawnerMain; Start copies these references rather than making
	/// new materials.
	/// </summary>
	public Material gunOff;

	public Material arm1Off;

	public Material arm2Off;

	public Material gunLightUp;

	public Material arm1LightUp;

	public Material arm2LightUp;

	public Transform arm1Tr;

	public Transform arm2Tr;

	public MainGUI mainGUI;

	public WorldSpaceGUI worldSpaceGUI;

	public Animator gunAnim;

	public Animator gunContainerAnim;

	public Transform gunContainerTr;

	public Transform gunContainer2Tr;

	public Movement gunContainerMovement;

	public GameObject thrownItemTarget;

	public Transform thrownItemTargetTr;

	public Movement thrownItemTargetMovement;

	/// <summary>
	/// Seconds the gun stays visible. ShowGun sets it to 4, and GunUpdate counts it down and hides
	/// the gun at zero.
	/// </summary>
	public float visibleTime;

	public InvItem visibleGun;

	/// <summary>
	/// Item name of the last gun Shoot used. It decides when to hide for a look change, when to
	/// fade loops, and when a release hides the gun.
	/// </summary>
	public string mostRecentGunUsed;

	/// <summary>
	/// When set, the next attack skips the melee check; GunUpdate clears it after that attack.
	/// </summary>
	public bool justSwitchedWeapon;

	/// <summary>
	/// True while a rapid-fire normal attack started by a press is being held.
	/// </summary>
	public bool holdingAttack;

	public bool holdingAttackSpecial;

	/// <summary>
	/// GunUpdate counts this up to a 5 s cap.
	/// </summary>
	public float timeSinceLastExtendedFire;

	/// <summary>
	/// One-second window, opened by AimGun while a fleeing NPC can see its target, during which the
	/// gun keeps pointing at the target.
	/// </summary>
	public float fleeingAndCanFire;

	/// <summary>
	/// Seconds since the last spawnBullet, capped at 1; under 0.4 it adds spread.
	/// </summary>
	public float timeSinceLastBulletSpawn;

	public bool stopHoldAttack;

	public Vector3 holdAttackAimPoint;

	/// <summary>
	/// Extra angle added to replicated NPC shots when non-zero.
	/// </summary>
	public int clientNPCAngle;

	public bool dontAttackOneFrame;

	/// <summary>
	/// False until the first Shoot call; selects the first-shot animations.
	/// </summary>
	public bool firstShotCompleted;

	public bool pressedFire;

	public bool heldFire;

	public bool usingSpecialGun;

	public bool didSetArm2SpriteSpecial;

	/// <summary>
	/// Set around HideGun calls that must not turn the agent's body.
	/// </summary>
	public bool noRotate;

	public bool shootAnimPlaying;

	/// <summary>
	/// Network IDs for the next spawn's bullets, read by index per pellet; RevertAllVars empties
	/// it.
	/// </summary>
	public List<int> bulletNetIDList = new List<int>();
}
