/*
 * Spawns one projectile of a given bulletStatus type at a world position and wires it to the
 * playfield object that fired it. The method first sorts the source into agent, item or other
 * object and, for agents, picks a size factor from the sprite scale and the BigBullets trait. That
 * factor chooses among big, medium, small and normal prefab variants for the type. Owner, collider
 * and weapon name are copied onto the bullet before SetupBullet runs. A particle effect is then
 * found, reused or spawned, parented and attached. Last, RogueVision decides whether the bullet's
 * renderer, lights and particles are shown.
 */
using System;
using Pathfinding;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Rewired;
 
public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// Returns the spawned bullet, never null on a normal path. bulletNetID is stored on it
	/// unchanged. myPlayfieldObject decides ownership; without it none of the owner flags are set.
	/// </summary>
	public Bullet SpawnBullet(Vector3 bulletPos, bulletStatus bulletType, PlayfieldObject myPlayfieldObject, int bulletNetID)
	{
		Bullet bullet = null;
		Agent agent = null;
		Item item = null;
		ObjectReal objectReal = null;
		// flag marks an agent source, flag2 an item source; neither set means the source is
		// treated as an ObjectReal.
		bool flag = false;
		bool flag2 = false;
		// flag3 marks an agent whose sprite transform has the one scale that must not get small
		// bullets.
		bool flag3 = false;
		// Size factor, one of 1, 3, 2 or 0.333333. It picks the prefab variant and later scales
		// the particle effects. Sources that are not agents keep 1.
		float num = 1f;

		if (myPlayfieldObject != null)
		{
			if (myPlayfieldObject.playfieldObjectType == "Agent")
			{
				flag = true;
				agent = myPlayfieldObject.playfieldObjectAgent;
				// Sizing reads sprTr's x scale, but the flag3 test below reads
				// agentSpriteTransform instead.
				float x = agent.sprTr.localScale.x;
				// A narrow window around 0.66 rather than an exact compare, so float rounding in
				// the stored scale still matches.
				if (agent.agentSpriteTransform.localScale.x > 0.65f && agent.agentSpriteTransform.localScale.x < 0.67f)
				{
					flag3 = true;
				}
				// Worked cases: x = 1.5 gives 3 (big); x = 0.5 with flag3 false gives 0.333333
				// (small); x = 0.66 with flag3 true skips the small case and falls to the trait
				// check; x = 1 gives 2 with BigBullets, else 1. Size outranks the trait, so a big
				// agent with BigBullets still gets 3.
				if (x > 1f)
				{
					num = 3f;
				}
				else if (x < 1f && !flag3)
				{
					num = 0.333333f;
				}
				else if (agent.statusEffects.hasTrait("BigBullets"))
				{
					num = 2f;
				}
				else
				{
					num = 1f;
				}
			}
			// This is a separate if, not an else-if, so an Agent source also lands in the else
			// branch and objectReal is read from it. Because flag is checked first later on, that
			// value goes unused for agents.
			if (myPlayfieldObject.playfieldObjectType == "Item")
			{
				flag2 = true;
				item = myPlayfieldObject.playfieldObjectItem;
			}
			else
			{
				objectReal = myPlayfieldObject.playfieldObjectReal;
			}
		}
		// Each case maps num to a prefab variant: 3 picks _B, 2 picks _M, 0.333333 picks _S, and
		// anything else the plain prefab. Exact float equality works here because num only ever
		// holds these same literals. streamBullet is set per type and stays true only for the
		// spray kinds: Water, Water2, FireExtinguisher, LeafBlower, ResearchGun and Fire.
		switch (bulletType)
		{
		case bulletStatus.Normal:
			if (num == 3f)
			{
				bullet = bulletNormalPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletNormalPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletNormalPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletNormalPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Shotgun:
			if (num == 3f)
			{
				bullet = bulletShotgunPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletShotgunPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletShotgunPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletShotgunPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Revolver:
			if (num == 3f)
			{
				bullet = bulletRevolverPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletRevolverPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletRevolverPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletRevolverPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Water:
			if (num == 3f)
			{
				bullet = bulletWaterPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletWaterPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletWaterPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletWaterPrefab.Spawn(bulletPos);
			}
			// Stream type: the bullet is flagged as part of a continuous spray rather than a
			// single shot.
			bullet.streamBullet = true;
			break;
		case bulletStatus.Water2:
			if (num == 3f)
			{
				bullet = bulletWater2Prefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletWater2Prefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletWater2Prefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletWater2Prefab.Spawn(bulletPos);
			}
			bullet.streamBullet = true;
			break;
		case bulletStatus.FireExtinguisher:
			if (num == 3f)
			{
				bullet = bulletFireExtinguisherPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletFireExtinguisherPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletFireExtinguisherPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletFireExtinguisherPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = true;
			break;
		case bulletStatus.LeafBlower:
			if (num == 3f)
			{
				bullet = bulletLeafBlowerPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletLeafBlowerPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletLeafBlowerPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletLeafBlowerPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = true;
			break;
		case bulletStatus.ResearchGun:
			if (num == 3f)
			{
				bullet = bulletResearchGunPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletResearchGunPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletResearchGunPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletResearchGunPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = true;
			break;
		case bulletStatus.Fire:
			if (num == 3f)
			{
				bullet = bulletFirePrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletFirePrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletFirePrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletFirePrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = true;
			break;
		case bulletStatus.Taser:
			if (num == 3f)
			{
				bullet = bulletTaserPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletTaserPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletTaserPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletTaserPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.WaterPistol:
			if (num == 3f)
			{
				bullet = bulletWaterPistolPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletWaterPistolPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletWaterPistolPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletWaterPistolPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.FreezeRay:
			if (num == 3f)
			{
				bullet = bulletFreezeRayPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletFreezeRayPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletFreezeRayPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletFreezeRayPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Laser:
			if (num == 3f)
			{
				bullet = bulletLaserPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletLaserPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletLaserPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletLaserPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Shrink:
			if (num == 3f)
			{
				bullet = bulletShrinkPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletShrinkPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletShrinkPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletShrinkPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.ZombieSpit:
			if (num == 3f)
			{
				bullet = bulletZombieSpitPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletZombieSpitPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletZombieSpitPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletZombieSpitPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.MindControl:
			if (num == 3f)
			{
				bullet = bulletMindControlPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletMindControlPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletMindControlPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletMindControlPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Rocket:
			if (num == 3f)
			{
				bullet = bulletRocketPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletRocketPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletRocketPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletRocketPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		case bulletStatus.Tranquilizer:
			if (num == 3f)
			{
				bullet = bulletTranquilizerPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletTranquilizerPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletTranquilizerPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletTranquilizerPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		// Dart has no prefabs of its own and reuses the Tranquilizer set in every size.
		case bulletStatus.Dart:
			if (num == 3f)
			{
				bullet = bulletTranquilizerPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletTranquilizerPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletTranquilizerPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletTranquilizerPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		// GhostBlaster has one prefab and ignores the size factor. Its particle setup below also
		// forces unit scale.
		case bulletStatus.GhostBlaster:
			bullet = bulletGhostBlasterPrefab.Spawn(bulletPos);
			bullet.streamBullet = false;
			break;
		// Any type without a case, including Fireball, uses the generic bullet prefabs.
		default:
			if (num == 3f)
			{
				bullet = bulletPrefab_B.Spawn(bulletPos);
			}
			else if (num == 2f)
			{
				bullet = bulletPrefab_M.Spawn(bulletPos);
			}
			else if (num == 0.333333f)
			{
				bullet = bulletPrefab_S.Spawn(bulletPos);
			}
			else
			{
				bullet = bulletPrefab.Spawn(bulletPos);
			}
			bullet.streamBullet = false;
			break;
		}
		// Enabled first, then stamped with type, sprite and network id. The owner fields below and
		// the particle code after them rely on these being set.
		bullet.DoEnable();
		bullet.bulletType = bulletType;
		bullet.spr = bullet.bulletSprite;
		bullet.bulletNetID = bulletNetID;
		// Ownership sets who the bullet belongs to, which collider it came from and the weapon
		// name it reports.
		if (flag)
		{
			bullet.agent = agent;
			bullet.cameFromCollider = agent.agentColliderNormal;
			// These three types are fired by a special ability, so the name comes from
			// equippedSpecialAbility; every other agent shot reads equippedWeapon.
			if (bullet.bulletType == bulletStatus.Water2 || bullet.bulletType == bulletStatus.ZombieSpit || bullet.bulletType == bulletStatus.Laser)
			{
				bullet.cameFromWeapon = agent.inventory.equippedSpecialAbility.invItemName;
			}
			else
			{
				bullet.cameFromWeapon = agent.inventory.equippedWeapon.invItemName;
			}
		}
		else if (flag2)
		{
			// Items record the item and pass item.owner as explosionOwner. The weapon name is the
			// object's name, not an inventory name.
			bullet.item = item;
			bullet.explosionOwner = item.owner;
			bullet.cameFromCollider = item.itemHitboxCollider;
			bullet.cameFromWeapon = myPlayfieldObject.objectName;
		}
		else
		{
			// An ObjectReal that carries an agent also sets bullet.agent. That agent is what the
			// RogueVision check at the end looks at.
			bullet.objectReal = objectReal;
			bullet.cameFromCollider = objectReal.objectHitbox;
			bullet.cameFromWeapon = myPlayfieldObject.objectName;
			if (objectReal.hasObjectAgent)
			{
				bullet.agent = objectReal.objectAgent;
			}
		}
		// SetupBullet runs after the owner fields are filled and before any particles are
		// attached. The per-type blocks below depend on the bullet's transform and any particles
		// it already holds.
		bullet.SetupBullet();
		// The spray types share a three-step fallback driven by exceptions. First they try a child
		// named after the effect on the bullet; if Find returns null, .gameObject throws. Next
		// they try the bullet's existing particles, which throws if those are null. Last they
		// spawn a fresh effect and parent it. Each step puts the effect 0.16 units up the bullet's
		// local y.
		if (bulletType == bulletStatus.Fire)
		{
			GameObject gameObject = null;
			try
			{
				gameObject = bullet.tr.Find("P_Flamethrower").gameObject;
				gameObject.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject = bullet.particles;
					gameObject.transform.SetParent(bullet.tr);
					gameObject.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject = this.SpawnParticleEffect("Flamethrower", bulletPos, bullet.tr.eulerAngles.z);
					gameObject.transform.SetParent(bullet.tr);
					gameObject.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject.transform.localEulerAngles = Vector3.zero;
				}
			}
			// flag here and agent != null in the later blocks are the same test, because agent is
			// only assigned when flag is set.
			if (flag)
			{
				bullet.myParticleScale = num;
				// The flame effect takes the same size factor as the bullet, so a big agent (num
				// 3) gets a flame three times larger.
				gameObject.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject;
			bullet.FloorChecks();
			// The ParticleEffect is told to follow this bullet's transform, then started.
			// particleEffectGetsDeattached flags the effect to be handled separately from the
			// bullet.
			ParticleEffect component = bullet.particles.GetComponent<ParticleEffect>();
			component.hasAttachedToObject = true;
			component.attachedToObject = bullet;
			component.attachedToObjectTr = bullet.tr;
			component.ps.Play();
			bullet.particleEffectGetsDeattached = true;
			// Lights are optional: a missing lightTemp or renderer throws, and the empty catch
			// lets the spawn go on without a light.
			try
			{
				bullet.lightTemp.fancyLightRenderer.enabled = true;
			}
			catch
			{
			}
		}
		else if (bulletType == bulletStatus.Water)
		{
			GameObject gameObject2 = null;
			try
			{
				// Water and Water2 look for the same P_WaterSpray child and spawn the same
				// WaterSpray effect as their last fallback.
				gameObject2 = bullet.tr.Find("P_WaterSpray").gameObject;
				gameObject2.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject2 = bullet.particles;
					gameObject2.transform.SetParent(bullet.tr);
					gameObject2.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject2.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject2 = this.SpawnParticleEffect("WaterSpray", bulletPos, bullet.tr.eulerAngles.z);
					gameObject2.transform.SetParent(bullet.tr);
					gameObject2.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject2.transform.localEulerAngles = Vector3.zero;
				}
			}
			if (agent != null)
			{
				bullet.myParticleScale = num;
				gameObject2.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject2;
			bullet.FloorChecks();
			ParticleEffect component2 = bullet.particles.GetComponent<ParticleEffect>();
			component2.hasAttachedToObject = true;
			component2.attachedToObject = bullet;
			component2.attachedToObjectTr = bullet.tr;
			component2.ps.Play();
			bullet.particleEffectGetsDeattached = true;
		}
		else if (bulletType == bulletStatus.Water2)
		{
			GameObject gameObject3 = null;
			try
			{
				gameObject3 = bullet.tr.Find("P_WaterSpray").gameObject;
				gameObject3.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject3 = bullet.particles;
					gameObject3.transform.SetParent(bullet.tr);
					gameObject3.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject3.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject3 = this.SpawnParticleEffect("WaterSpray", bulletPos, bullet.tr.eulerAngles.z);
					gameObject3.transform.SetParent(bullet.tr);
					gameObject3.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject3.transform.localEulerAngles = Vector3.zero;
				}
			}
			if (agent != null)
			{
				bullet.myParticleScale = num;
				gameObject3.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject3;
			bullet.FloorChecks();
			ParticleEffect component3 = bullet.particles.GetComponent<ParticleEffect>();
			component3.hasAttachedToObject = true;
			component3.attachedToObject = bullet;
			component3.attachedToObjectTr = bullet.tr;
			component3.ps.Play();
			bullet.particleEffectGetsDeattached = true;
		}
		else if (bulletType == bulletStatus.FireExtinguisher)
		{
			GameObject gameObject4 = null;
			try
			{
				// Same fallback chain as Fire, with the FireExtinguisher effect name.
				gameObject4 = bullet.tr.Find("P_FireExtinguisher").gameObject;
				gameObject4.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject4 = bullet.particles;
					gameObject4.transform.SetParent(bullet.tr);
					gameObject4.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject4.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject4 = this.SpawnParticleEffect("FireExtinguisher", bulletPos, bullet.tr.eulerAngles.z);
					gameObject4.transform.SetParent(bullet.tr);
					gameObject4.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject4.transform.localEulerAngles = Vector3.zero;
				}
			}
			if (agent != null)
			{
				bullet.myParticleScale = num;
				gameObject4.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject4;
			bullet.FloorChecks();
			ParticleEffect component4 = bullet.particles.GetComponent<ParticleEffect>();
			component4.hasAttachedToObject = true;
			component4.attachedToObject = bullet;
			component4.attachedToObjectTr = bullet.tr;
			component4.ps.Play();
			bullet.particleEffectGetsDeattached = true;
		}
		else if (bulletType == bulletStatus.Fireball)
		{
			// Fireball skips the lookup and reuse steps and always spawns a new Flamethrower
			// effect. It also never sets up a ParticleEffect or the detach flag.
			GameObject gameObject5 = this.SpawnParticleEffect("Flamethrower", bulletPos, bullet.tr.eulerAngles.z);
			gameObject5.transform.SetParent(bullet.tr);
			gameObject5.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			if (agent != null)
			{
				bullet.myParticleScale = num;
				gameObject5.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject5;
			bullet.FloorChecks();
		}
		else if (bulletType == bulletStatus.LeafBlower)
		{
			GameObject gameObject6 = null;
			try
			{
				gameObject6 = bullet.tr.Find("P_LeafBlower").gameObject;
				gameObject6.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject6 = bullet.particles;
					gameObject6.transform.SetParent(bullet.tr);
					gameObject6.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject6.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject6 = this.SpawnParticleEffect("LeafBlower", bulletPos, bullet.tr.eulerAngles.z);
					gameObject6.transform.SetParent(bullet.tr);
					gameObject6.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject6.transform.localEulerAngles = Vector3.zero;
				}
			}
			if (agent != null)
			{
				// The leaf blower effect is scaled to three times the size factor. A normal agent
				// (num 1) gets 3, a BigBullets agent 6 and a big agent 9. Unlike the other spray
				// blocks, this one does not call FloorChecks.
				bullet.myParticleScale = num * 3f;
				gameObject6.transform.localScale = new Vector3(num * 3f, num * 3f, num * 3f);
			}
			bullet.particles = gameObject6;
			ParticleEffect component5 = bullet.particles.GetComponent<ParticleEffect>();
			component5.hasAttachedToObject = true;
			component5.attachedToObject = bullet;
			component5.attachedToObjectTr = bullet.tr;
			component5.ps.Play();
			bullet.particleEffectGetsDeattached = true;
		}
		else if (bulletType == bulletStatus.ResearchGun)
		{
			GameObject gameObject7 = null;
			try
			{
				// Same fallback chain as Fire, with the ResearchGun effect name.
				gameObject7 = bullet.tr.Find("P_ResearchGun").gameObject;
				gameObject7.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				try
				{
					gameObject7 = bullet.particles;
					gameObject7.transform.SetParent(bullet.tr);
					gameObject7.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject7.transform.localEulerAngles = Vector3.zero;
				}
				catch
				{
					gameObject7 = this.SpawnParticleEffect("ResearchGun", bulletPos, bullet.tr.eulerAngles.z);
					gameObject7.transform.SetParent(bullet.tr);
					gameObject7.transform.localPosition = new Vector3(0f, 0.16f, 0f);
					gameObject7.transform.localEulerAngles = Vector3.zero;
				}
			}
			if (agent != null)
			{
				bullet.myParticleScale = num;
				gameObject7.transform.localScale = new Vector3(num, num, num);
			}
			bullet.particles = gameObject7;
			bullet.FloorChecks();
			ParticleEffect component6 = bullet.particles.GetComponent<ParticleEffect>();
			component6.hasAttachedToObject = true;
			component6.attachedToObject = bullet;
			component6.attachedToObjectTr = bullet.tr;
			component6.ps.Play();
			bullet.particleEffectGetsDeattached = true;
		}
		else if (bulletType == bulletStatus.GhostBlaster)
		{
			GameObject gameObject8 = null;
			try
			{
				// GhostBlaster first reuses a P_BulletTrail child and, failing that, spawns its
				// own trail effect. It has no step that reuses the existing particles.
				gameObject8 = bullet.tr.Find("P_BulletTrail").gameObject;
				gameObject8.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			}
			catch
			{
				gameObject8 = this.SpawnParticleEffect("BulletTrailGhostBlaster", bulletPos, bullet.tr.eulerAngles.z);
				gameObject8.transform.SetParent(bullet.tr);
			}
			gameObject8.transform.localPosition = new Vector3(0f, 0.16f, 0f);
			// The transform is fixed whichever path supplied the trail. The bullet itself is
			// forced to unit scale, so a big agent's ghost shot is the same size as anyone else's.
			gameObject8.transform.localRotation = Quaternion.Euler(270f, 90f, 0f);
			gameObject8.transform.localScale = Vector3.one;
			bullet.tr.localScale = Vector3.one;
			bullet.myParticleScale = 1f;
			// Zero emission and zero shape length mean the trail system emits nothing by itself.
			gameObject8.GetComponent<ParticleSystem>().emissionRate = 0f;
			ParticleSystem.ShapeModule shape = gameObject8.GetComponent<ParticleSystem>().shape;
			shape.length = 0f;
			bullet.particles = gameObject8;
		}
		else
		{
			// All other types get a trail placed 0.32 units behind the bullet (negative local y)
			// and scaled by num. The first choice is always a generic P_BulletTrail child.
			GameObject gameObject9 = null;
			try
			{
				gameObject9 = bullet.tr.Find("P_BulletTrail").gameObject;
				gameObject9.transform.localPosition = new Vector3(0f, -0.32f, 0f);
				gameObject9.transform.localScale = new Vector3(num, num, num);
			}
			catch
			{
				try
				{
					// If the bullet holds no particles yet, the type picks a named trail child.
					// For example, Taser looks up P_BulletTrailTaser, and Dart and WaterPistol
					// share P_BulletTrailTranquilizer. Types not listed fall back to
					// P_BulletTrail.
					if (bullet.particles == null)
					{
						string text = "BulletTrail";
						if (bulletType == bulletStatus.Tranquilizer)
						{
							text = "BulletTrailTranquilizer";
						}
						else if (bulletType == bulletStatus.Taser)
						{
							text = "BulletTrailTaser";
						}
						else if (bulletType == bulletStatus.Dart)
						{
							text = "BulletTrailTranquilizer";
						}
						else if (bulletType == bulletStatus.WaterPistol)
						{
							text = "BulletTrailTranquilizer";
						}
						else if (bulletType == bulletStatus.Shrink)
						{
							text = "BulletTrailShrinkRay";
						}
						else if (bulletType == bulletStatus.FreezeRay)
						{
							text = "BulletTrailFreezeRay";
						}
						else if (bulletType == bulletStatus.Laser)
						{
							text = "BulletTrailLaser";
						}
						else if (bulletType == bulletStatus.Fire)
						{
							text = "BulletTrailClear";
						}
						// A new if chain starts here, so these checks run even when one above
						// already matched. They only override text for Water, Fireball, ZombieSpit
						// and MindControl.
						if (bulletType == bulletStatus.Water)
						{
							text = "BulletTrailClear";
						}
						else if (bulletType == bulletStatus.Fireball)
						{
							text = "BulletTrailClear";
						}
						else if (bulletType == bulletStatus.ZombieSpit)
						{
							text = "BulletTrailZombieSpit";
						}
						else if (bulletType == bulletStatus.MindControl)
						{
							text = "BulletTrailMindControl";
						}
						// If this child is missing, .gameObject throws and control goes to the
						// spawn fallback below.
						gameObject9 = bullet.tr.Find("P_" + text).gameObject;
					}
					else
					{
						gameObject9 = bullet.particles;
					}
					gameObject9.transform.SetParent(bullet.tr);
					gameObject9.transform.localPosition = new Vector3(0f, -0.32f, 0f);
					gameObject9.transform.localEulerAngles = Vector3.zero;
					gameObject9.transform.localScale = new Vector3(num, num, num);
				}
				catch
				{
					// The last resort builds the same name as above and spawns that particle
					// effect fresh instead of looking for a child.
					string text2 = "BulletTrail";
					if (bulletType == bulletStatus.Tranquilizer)
					{
						text2 = "BulletTrailTranquilizer";
					}
					else if (bulletType == bulletStatus.Taser)
					{
						text2 = "BulletTrailTaser";
					}
					else if (bulletType == bulletStatus.Dart)
					{
						text2 = "BulletTrailTranquilizer";
					}
					else if (bulletType == bulletStatus.WaterPistol)
					{
						text2 = "BulletTrailTranquilizer";
					}
					else if (bulletType == bulletStatus.Shrink)
					{
						text2 = "BulletTrailShrinkRay";
					}
					else if (bulletType == bulletStatus.FreezeRay)
					{
						text2 = "BulletTrailFreezeRay";
					}
					else if (bulletType == bulletStatus.Laser)
					{
						text2 = "BulletTrailLaser";
					}
					else if (bulletType == bulletStatus.Fire)
					{
						text2 = "BulletTrailClear";
					}
					if (bulletType == bulletStatus.Water)
					{
						text2 = "BulletTrailClear";
					}
					else if (bulletType == bulletStatus.Fireball)
					{
						text2 = "BulletTrailClear";
					}
					else if (bulletType == bulletStatus.ZombieSpit)
					{
						text2 = "BulletTrailZombieSpit";
					}
					else if (bulletType == bulletStatus.MindControl)
					{
						text2 = "BulletTrailMindControl";
					}
					gameObject9 = this.SpawnParticleEffect(text2, bulletPos, bullet.tr.eulerAngles.z);
					gameObject9.transform.SetParent(bullet.tr);
					gameObject9.transform.localPosition = new Vector3(0f, -0.32f, 0f);
					gameObject9.transform.localEulerAngles = Vector3.zero;
					gameObject9.transform.localScale = new Vector3(num, num, num);
				}
			}
			// Types other than the three plain gun kinds and Laser get their trail attached and
			// played, plus the fancy light with bulletChanges. They do not set
			// particleEffectGetsDeattached.
			if (bulletType != bulletStatus.Normal && bulletType != bulletStatus.Shotgun && bulletType != bulletStatus.Revolver && bulletType != bulletStatus.Laser)
			{
				gameObject9.transform.SetParent(bullet.tr);
				gameObject9.transform.localPosition = new Vector3(0f, -0.32f, 0f);
				bullet.particles = gameObject9;
				ParticleEffect component7 = bullet.particles.GetComponent<ParticleEffect>();
				component7.hasAttachedToObject = true;
				component7.attachedToObject = bullet;
				component7.attachedToObjectTr = bullet.tr;
				component7.ps.Play();
				try
				{
					bullet.lightTemp.fancyLightRenderer.enabled = true;
					bullet.lightTemp.fancyLight.bulletChanges = true;
				}
				catch
				{
				}
			}
			else if (bulletType == bulletStatus.Laser)
			{
				// Laser keeps the trail object but never sets up or plays a ParticleEffect. It
				// only turns on its light.
				try
				{
					bullet.lightTemp.fancyLightRenderer.enabled = true;
					bullet.lightTemp.fancyLight.bulletChanges = true;
				}
				catch
				{
				}
			}
			else
			{
				// Normal, Shotgun and Revolver attach and play the trail and set the detach flag.
				// A missing light here is logged as an error rather than skipped without a
				// message.
				bullet.particles = gameObject9;
				ParticleEffect component8 = bullet.particles.GetComponent<ParticleEffect>();
				component8.hasAttachedToObject = true;
				component8.attachedToObject = bullet;
				component8.attachedToObjectTr = bullet.tr;
				component8.ps.Play();
				bullet.particleEffectGetsDeattached = true;
				try
				{
					bullet.lightTemp.fancyLightRenderer.enabled = true;
					bullet.lightTemp.fancyLight.bulletChanges = true;
				}
				catch
				{
					Debug.LogError("Bullet has no LightTemp: " + bullet);
				}
			}
			// Reassigned for every branch, so bullet.particles always points at the trail chosen
			// above, the Laser case included.
			bullet.particles = gameObject9;
		}
		// Visibility pass. It works on the bullet sprite's MeshRenderer, the LightFancy child
		// renderer, the real light and the particle object.
		MeshRenderer component9 = bullet.spr.GetComponent<MeshRenderer>();
		// Under the RogueVision challenge, a bullet shows or hides everything according to its
		// owner agent's rogueVisionInvisible flag. A bullet with no agent, such as one fired from
		// an item, is left as it is.
		if (gc.challenges.Contains("RogueVision"))
		{
			if (bullet.agent != null)
			{
				if (!bullet.agent.rogueVisionInvisible)
				{
					component9.enabled = true;
					if (bullet.lightTemp != null)
					{
						bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
					}
					if (bullet.lightReal != null)
					{
						bullet.lightReal.gameObject.SetActive(true);
					}
					if (bullet.particles != null)
					{
						bullet.particles.gameObject.SetActive(true);
					}
				}
				else
				{
					component9.enabled = false;
					if (bullet.lightTemp != null)
					{
						bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
					}
					if (bullet.lightReal != null)
					{
						bullet.lightReal.gameObject.SetActive(false);
					}
					if (bullet.particles != null)
					{
						bullet.particles.gameObject.SetActive(false);
					}
				}
			}
		}
		else if (!component9.enabled)
		{
			component9.enabled = true;
			if (bullet.lightTemp != null)
			{
				bullet.lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = true;
			}
			if (bullet.lightReal != null)
			{
				bullet.lightReal.gameObject.SetActive(true);
			}
			if (bullet.particles != null)
			{
				bullet.particles.gameObject.SetActive(true);
			}
		}
		// The caller gets the bullet fully set up, with its particles parented and, for most
		// types, already playing.
		return bullet;
	}
}
