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
}
