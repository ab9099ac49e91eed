using UnityEngine;
using Xunit;

/// <summary>Swings, guns, the level's agents' brains and the Thief's ability, from the start by keys and the pointer.</summary>
public class MeleeAndBrainTests
{
	// Level 1 as the given character (one the home base's select offers unlocked), out of the elevator; on the seed
	// given, as the seed menu sets it (the agents then act the same way each time).
	static Agent Playable(string character, string seed = "") => Level.Playable(character, seed);

	// A click at a spot (the left button).
	static void Click(Agent player, Vector3 at)
	{
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(at);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(0.6f);
	}

	// Each swing ends (the clip's stopMeleeAnim) so the next one starts, and the wheel switches weapons after it.
	// The two punches go to two agents, one on each side (one that was hit is knocked off, then runs).
	[Fact]
	public void APlayerPunchesTwiceThenWheelsToThePistolAndShootsUntilItIsEmpty()
	{
		Agent player = Playable("Gangbanger", "PISTOL");
		Assert.Equal("Fist", player.inventory.equippedWeapon.invItemName);
		Agent npc = Level.Spawn("Hobo", new Vector2(-0.64f, 0f));
		float before = npc.health;
		Click(player, npc.tr.position);
		Assert.True(npc.health < before, "first punch");
		npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
		before = npc.health;
		Click(player, npc.tr.position);
		Assert.True(npc.health < before, "second punch");
		for (int i = 0; i < 5 && player.inventory.equippedWeapon.invItemName != "Pistol"; i++)
			Level.Hold("SelectNextK", 0.05f);
		InvItem pistol = player.inventory.equippedWeapon;
		Assert.Equal("Pistol", pistol.invItemName);
		int ammo = pistol.invItemCount;
		before = npc.health;
		Click(player, npc.tr.position);
		Assert.Equal(ammo - 1, pistol.invItemCount);
		for (int i = 0; i < ammo && npc.health == before; i++)
			Click(player, npc.tr.position);
		Assert.True(npc.health < before, "shot");
		for (int i = 0; i < ammo && !npc.dead; i++)
			Click(player, npc.tr.position);
		Assert.True(npc.dead);
		Vector3 spot = npc.tr.position;
		for (int i = 0; i < ammo && pistol.invItemCount > 0; i++)
			Click(player, spot);
		Assert.Equal(0, pistol.invItemCount);
		// The empty gun is put away for another weapon; a click at an agent out of reach hurts nothing.
		Assert.NotEqual(pistol, player.inventory.equippedWeapon);
		Agent other = Level.Spawn("Hobo", new Vector2(0f, 3f));
		float health = other.health;
		Click(player, other.tr.position);
		Assert.Equal(0, pistol.invItemCount);
		Assert.Equal(health, other.health);
	}

	// The agents the level places think from the start, as those the spawner or the streaming world places.
	[Fact]
	public void TheAgentsALevelPlacesStartTheirBrains()
	{
		Playable("Hobo", "FIGHT");
		Assert.Contains(Level.gc.agentList, a => a.isPlayer == 0);
		Assert.All(Level.gc.agentList, a => Assert.True(a.brainUpdate.startedBrain, a.agentName));
	}

	// A fighter's combat tick (Combat.CombatCheck) runs with its brain: it closes in and swings.
	[Fact]
	public void APunchedGangbangerComesForThePlayerAndHitsHim()
	{
		Agent player = Playable("Hobo", "FIGHT");
		Agent npc = Level.Spawn("Gangbanger", new Vector2(0.64f, 0f));
		Click(player, npc.tr.position);
		Assert.Equal("Hateful", npc.relationships.GetRel(player));
		float away = Vector2.Distance(player.tr.position, npc.tr.position);
		Assert.True(away > 1.5f, "knocked back to " + npc.tr.position);
		float health = player.health;
		float nearest = away;
		for (int i = 0; i < 50 && player.health == health; i++)
		{
			Engine.Run(6);
			nearest = Mathf.Min(nearest, Vector2.Distance(player.tr.position, npc.tr.position));
		}
		Assert.True(nearest < away, "came from " + away + " to " + nearest);
		Assert.True(player.health < health);
		Assert.Equal(npc, player.lastHitByAgent);
	}

	// An armed fighter's shot check (Movement.HasShotLine) sees its target on the agents' layer past its own
	// colliders: a punched Gangbanger draws its pistol and shoots.
	[Fact]
	public void APunchedGangbangerShootsThePlayerWithItsPistol()
	{
		Agent player = Playable("Hobo", "FIGHT");
		Agent npc = Level.Spawn("Gangbanger", new Vector2(0.64f, 0f));
		InvItem pistol = npc.inventory.AddItem("Pistol", 10);
		int ammo = pistol.invItemCount;
		Click(player, npc.tr.position);
		for (int i = 0; i < 50 && pistol.invItemCount == ammo; i++)
			Engine.Run(6);
		Assert.True(pistol.invItemCount < ammo, "ammo " + pistol.invItemCount + " of " + ammo);
	}

	// The Thief's ability (the right button or its key) swings the stealing glove at the agent pointed at,
	// which takes an item from it.
	[Fact]
	public void TheThiefStealsWithItsAbility()
	{
		Agent player = Playable("Thief", "FIGHT");
		Assert.Equal("StealingGlove", player.inventory.equippedSpecialAbility.invItemName);
		Agent npc = Level.Spawn("Shopkeeper", new Vector2(0.64f, 0f));
		npc.inventory.AddItem("Banana", 1);
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
		Level.Hold("SpecialAbilityK", 0.05f);
		Level.Seconds(0.6f);
		Assert.Null(npc.inventory.FindItem("Banana"));
		Assert.NotNull(player.inventory.FindItem("Banana"));
		Assert.True(npc.didPickpocket);
	}

	// A swing's end frees E again (InteractionHelper waits for Melee.attackAnimPlaying to clear).
	[Fact]
	public void AfterASwingETalksToTheNPCBeside()
	{
		Agent player = Playable("Hobo", "FIGHT");
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(player.tr.position + new Vector3(0f, -2f, 0f));
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(0.6f);
		Agent npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
		Level.Hold("InteractK", 0.1f);
		Assert.Equal(player, npc.interactingAgent);
	}
}
