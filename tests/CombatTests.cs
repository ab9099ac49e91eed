using UnityEngine;
using Xunit;

public class CombatTests
{
	// A fist swing (the left mouse button, aimed at the NPC) lands through the swing's trigger colliders, which are
	// on only once the swing animation's key frame (MeleeContainer.SetCanDamage) opens its hit window.
	[Fact]
	public void AFistSwingLandsOnTheAgentItTouchesOnceTheSwingCanHurt()
	{
		Agent player = Level.Playable();
		Agent npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
		float before = npc.health;
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
		Level.Hold("AttackK", 0.05f);
		Engine.Run(10);
		Assert.Equal(player, npc.lastHitByAgent);
		Assert.True(npc.lastDamageVal > 0);
		Assert.True(npc.health < before);
	}

	// The Soldier's grenades (in hand at the start) by their toolbar key (the number over their slot): put away for the fist,
	// taken in hand again, thrown by the attack key (one fewer held, one flying), put away again as a melee weapon is.
	[Fact]
	public void AGrenadeIsTakenInHandAndPutAwayByItsToolbarKey()
	{
		Agent player = Level.Playable("Soldier");
		InvItem grenade = player.inventory.equippedWeapon;
		Assert.Equal("Grenade", grenade.invItemName);
		string key = ItemDataTests.ToolbarKey(player, grenade);
		Level.Hold(key, 0.05f);
		Assert.Same(player.inventory.fist, player.inventory.equippedWeapon);
		Level.Hold(key, 0.05f);
		Assert.Same(grenade, player.inventory.equippedWeapon);
		int count = grenade.invItemCount;
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(player.tr.position + new Vector3(6f, 0f, 0f));
		Level.Hold("AttackK", 0.1f);
		Assert.Equal(count - 1, grenade.invItemCount);
		Assert.Contains(Level.gc.itemList, i => i.itemName == "Grenade");
		Level.Hold(key, 0.05f);
		Assert.Same(player.inventory.fist, player.inventory.equippedWeapon);
	}

	// The Soldier's machine gun held by the attack key (aimed at the floor beside him) fires a round each cooldown for
	// as long as it is held, and no more once let go; a short press fires one.
	[Fact]
	public void AMachineGunHeldByTheAttackKeyFiresUntilLetGo()
	{
		Agent player = DeathTests.Playable("Soldier", "KR", "MachineGun");
		InvItem gun = player.inventory.equippedWeapon;
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(player.tr.position + new Vector3(0f, -3f, 0f));
		int count = gun.invItemCount;
		Level.Hold("AttackK", 1f);
		Assert.True(count - gun.invItemCount > 5, $"{count - gun.invItemCount} rounds");
		count = gun.invItemCount;
		Level.Seconds(1f);
		Assert.Equal(count, gun.invItemCount);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(1f);
		Assert.Equal(count - 1, gun.invItemCount);
	}

	// A knife that can be fixed, worn to its last point (taken in hand as it is picked up), is worn out by a stab at an
	// NPC: it stays in the inventory and the fist is taken in hand.
	[Fact]
	public void AFixableMeleeWeaponWornOutByAHitIsKept()
	{
		Agent player = Level.Playable();
		InvItem knife = player.inventory.AddItem("Knife", 1);
		knife.canFix = true;
		Engine.Run(2);
		Assert.Same(knife, player.inventory.equippedWeapon);
		Agent npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
		float before = npc.health;
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(0.6f);
		Assert.True(npc.health < before);
		Assert.Equal(0, knife.invItemCount);
		Assert.Contains(knife, player.inventory.InvItemList);
		Assert.Same(player.inventory.fist, player.inventory.equippedWeapon);
	}

	// A punch knocks a MechPilot (who takes more knockback) into a wall beside it: with the knock-through-walls trait the
	// speed that walls break at is lowered, and once the upgraded trait is added too, lowered further.
	[Fact]
	public void TheUpgradedKnockThroughWallsTraitLowersTheWallBreakSpeedFurther()
	{
		Agent player = Level.Playable("Gangbanger");
		Vector2 c = new Vector2((int)((player.tr.position.x + 0.32f) / 0.64f) * 0.64f, (int)((player.tr.position.y + 0.32f) / 0.64f) * 0.64f);
		for (int dy = -2; dy <= 2; dy++)
			foreach (float dx in new[] { -1.92f, 1.92f })
				Level.gc.tileInfo.BuildWallTileAtPosition(c.x + dx, c.y + dy * 0.64f, wallMaterialType.Normal);
		Engine.Run(3);
		int[] lowered = new int[2];
		string[] traits = { "MoreKnockingThroughWalls", "MoreKnockingThroughWalls2" };
		for (int t = 0; t < 2; t++)
		{
			player.statusEffects.AddTrait(traits[t], true);
			Agent npc = Level.Spawn("MechPilot", new Vector2(t == 0 ? 0.64f : -0.64f, 0f));
			Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
			Level.Hold("AttackK", 0.05f);
			Level.Seconds(0.2f);
			lowered[t] = npc.wallDestroyDetector.breakSpeedModifier;
		}
		Assert.True(lowered[0] > 0 && lowered[1] > lowered[0], string.Join(", ", lowered));
	}
}
