using UnityEngine;
using Xunit;

// The engine stand-in's physics step, driven by keys and frames on level 1: bodies move by their velocity and stop at
// solid colliders, and triggers tell the game's scripts what they touch.
public class PhysicsTests
{
	// The mouse pointed at a spot, as a keyboard player aims.
	static void PointAt(Agent player, Vector3 at)
	{
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(at);
	}

	[Fact]
	public void HoldingDWalksThePlayerRightUntilAnNPCsBodyStopsIt()
	{
		Agent player = Level.Playable();
		Vector2 start = player.tr.position;
		Level.Hold("MoveRightK", 0.5f);
		Assert.True(player.tr.position.x > start.x + 0.5f, "player at " + player.tr.position);
		Assert.Equal(start.y, player.tr.position.y, 3);
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		Level.Hold("MoveRightK", 2f);
		Assert.InRange(npc.tr.position.x - player.tr.position.x, 0.4f, 0.8f);
	}

	// The interaction helper's trigger finds the NPC's sprite collider; E then opens the interaction.
	[Fact]
	public void EBesideAnNPCOpensItsInteraction()
	{
		Agent player = Level.Playable();
		Agent npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
		Assert.Contains(npc.agentHitboxScript.gameObject, player.interactionHelper.TriggerList);
		Level.Hold("InteractK", 0.1f);
		Assert.Equal(npc.agentHitboxScript.gameObject, player.interactionHelper.interactionObject);
		Assert.Equal(player, npc.interactingAgent);
	}

	// A gun picked up with only the fist in hand is taken in hand.
	static InvItem Equip(Agent player, string weapon, int count)
	{
		InvItem item = player.inventory.AddItem(weapon, count);
		Engine.Run(2);
		Assert.Same(item, player.inventory.equippedWeapon);
		return item;
	}

	[Fact]
	public void AShotAtAnNPCHurtsIt()
	{
		Agent player = Level.Playable();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		InvItem pistol = Equip(player, "Pistol", 12);
		float before = npc.health;
		PointAt(player, npc.tr.position);
		Level.Hold("AttackK", 0.1f);
		Level.Seconds(0.5f);
		Assert.Equal(11, pistol.invItemCount);
		Assert.Equal(player, npc.lastHitByAgent);
		Assert.True(npc.health < before);
	}

	// A rocket fired at one NPC explodes there; the blast hurts the NPC beside it, out of the rocket's path.
	[Fact]
	public void ARocketsExplosionHurtsAnAgentInItsRadius()
	{
		Agent player = Level.Playable();
		Agent target = Level.Spawn("Hobo", new Vector2(2f, 0f));
		Agent beside = Level.Spawn("Hobo", new Vector2(2f, 1.2f));
		Equip(player, "RocketLauncher", 3);
		float before = beside.health;
		PointAt(player, target.tr.position);
		Level.Hold("AttackK", 0.1f);
		Level.Seconds(1f);
		Assert.True(beside.health < before);
	}
}
