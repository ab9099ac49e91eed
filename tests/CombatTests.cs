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
}
