using UnityEngine;
using Xunit;

// There is no animation or physics here: where the engine would fire the swing's animation event or
// report an overlap, the test does it (MeleeContainer.SetCanDamage; the OnTriggerEnter2D message with
// the collider touched).
public class CombatTests
{
	static Collider2D Body(Agent agent)
	{
		return agent.GetComponentInChildren<AgentColliderBox>().GetComponent<Collider2D>();
	}

	[Fact]
	public void AMeleeSwingHurtsTheAgentItLandsOnOnce()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(0.4f, 0f));
		float before = npc.health;
		player.melee.Attack(false);
		MeleeContainer swing = player.GetComponentInChildren<MeleeContainer>();
		swing.SetCanDamage();
		MeleeColliderBox box = swing.meleeColliders.GetComponentInChildren<MeleeColliderBox>();
		box.SendMessage("OnTriggerEnter2D", Body(npc));
		float after = npc.health;
		Assert.True(after < before, "health " + after);
		Assert.Equal(player, npc.lastHitByAgent);
		box.SendMessage("OnTriggerEnter2D", Body(npc));
		Assert.Equal(after, npc.health);
	}

	[Fact]
	public void ASwingBeforeItCanDamageHurtsNobody()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(0.4f, 0f));
		float before = npc.health;
		player.melee.Attack(false);
		MeleeContainer swing = player.GetComponentInChildren<MeleeContainer>();
		swing.meleeColliders.GetComponentInChildren<MeleeColliderBox>().SendMessage("OnTriggerEnter2D", Body(npc));
		Assert.Equal(before, npc.health);
	}

	[Fact]
	public void AShotHurtsTheAgentItHitsButNotTheShooter()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(2f, 0f));
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
		pistol.itemType = "WeaponProjectile";
		pistol.SetupDetails(true);
		player.inventory.EquipWeapon(pistol);
		int bullets = Level.gc.bulletList.Count;
		float before = npc.health;
		float mine = player.health;
		player.gun.Shoot(false, false, false);
		Assert.Equal(bullets + 1, Level.gc.bulletList.Count);
		Assert.Equal(11, pistol.invItemCount);
		BulletHitbox bullet = Level.gc.bulletList[bullets].GetComponentInChildren<BulletHitbox>();
		bullet.SendMessage("OnTriggerEnter2D", Body(player));
		Assert.Equal(mine, player.health);
		bullet.SendMessage("OnTriggerEnter2D", Body(npc));
		Assert.True(npc.health < before, "health " + npc.health);
	}
}
