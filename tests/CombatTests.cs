using UnityEngine;
using Xunit;

public class CombatTests
{
	// The engine stand-in simulates no physics and sends no trigger messages: the tests call the hit code
	// (MeleeHitbox.HitObject, BulletHitbox.HitObject) with the agent's sprite the way OnTriggerEnter2D would.
	// The run starts in the home base, where a hit lands (knockback, hit by) but hurts nobody.
	[Fact]
	public void AFistSwingLandsOnTheAgentItTouchesButHurtsNobodyAtHome()
	{
		Level.Start();
		// The player has no character in the home base yet (hidden, its swing's animator inactive): an agent swings.
		Agent attacker = Level.Spawn("Slumdweller", new Vector2(-0.64f, 0f));
		Agent npc = Level.Spawn("Slumdweller", new Vector2(0.64f, 0f));
		float before = npc.health;
		attacker.melee.Attack(false);
		// Nothing lands before the swing clip's key frame (MeleeContainer.SetCanDamage) opens the hit window.
		attacker.melee.meleeHitbox.HitObject(npc.agentHitboxScript.gameObject, false);
		Assert.Null(npc.lastHitByAgent);
		Engine.Run(4);
		attacker.melee.meleeHitbox.HitObject(npc.agentHitboxScript.gameObject, false);
		Assert.Equal(attacker, npc.lastHitByAgent);
		Assert.True(npc.lastDamageVal > 0);
		Assert.Equal(before, npc.health);
	}

	[Fact]
	public void APistolShotLandsOnTheAgentItHits()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(1.5f, 0f));
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
		pistol.itemType = "WeaponProjectile";
		player.inventory.EquipWeapon(pistol);
		Assert.Equal(pistol, player.inventory.equippedWeapon);
		player.gun.Shoot(false, false, false);
		Assert.Equal(11, pistol.invItemCount);
		Bullet bullet = System.Array.Find(Object.FindObjectsOfType<Bullet>(), b => b.agent == player);
		bullet.bulletHitboxScript.HitObject(npc.agentHitboxScript.gameObject, false);
		Assert.Equal(player, npc.lastHitByAgent);
	}
}
