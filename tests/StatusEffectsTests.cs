/*
 * Each test starts level 1 with Level.Start, often spawns a Hobo 1.5 units beside the player, and
 * applies effects, traits or skill points straight through the agent's components. It then runs
 * game time with Level.Seconds and checks health, effects still held, their durations, skill
 * points and skill level.
 */
using UnityEngine;
using Xunit;

public class StatusEffectsTests
{
	// Each second an effect or a trait acts once: poison (on an agent beside the player) hurts until it runs out,
	// a regenerating trait, held once however often it is given, heals.
	[Fact]
	public void PoisonAndARegeneratingTraitActOnceASecond()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		float before = npc.health;
		npc.statusEffects.AddStatusEffect("Poisoned", 3);
		player.statusEffects.AddTrait("RegenerateHealth", true);
		player.statusEffects.AddTrait("RegenerateHealth", true);
		Assert.Single(player.statusEffects.TraitList, t => t.traitName == "RegenerateHealth");
		player.statusEffects.ChangeHealth(-10f);
		float hurt = player.health;
		Level.Seconds(2.5f);
		// After 2.5 s two whole seconds have acted, one point of healing each; a second trait
		// entry would double this.
		Assert.Equal(hurt + 2f, player.health);
		Assert.True(npc.statusEffects.hasStatusEffect("Poisoned"));
		Level.Seconds(1f);
		Assert.False(npc.statusEffects.hasStatusEffect("Poisoned"));
		// Poisoned for 3 acts on three seconds, one point each: still held at 2.5 s, gone by 3.5
		// s, 3 health lost.
		Assert.Equal(before - 3f, npc.health);
	}

	[Fact]
	public void BlockDebuffsKeepsBadEffectsOffButNotGoodOnes()
	{
		Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		npc.statusEffects.AddStatusEffect("BlockDebuffs");
		npc.statusEffects.AddStatusEffect("Slow");
		npc.statusEffects.AddStatusEffect("Fast");
		Assert.False(npc.statusEffects.hasStatusEffect("Slow"));
		Assert.True(npc.statusEffects.hasStatusEffect("Fast"));
	}

	[Fact]
	public void ATraitShortensOnlyTheBadEffects()
	{
		Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		npc.statusEffects.AddTrait("StatusEffectsShorter");
		npc.statusEffects.AddStatusEffect("Slow");
		npc.statusEffects.AddStatusEffect("Fast");
		// The trait halves the default duration for Slow, a bad effect, and leaves Fast's
		// untouched.
		Assert.Equal(StatusEffects.defaultStatusEffectTime / 2, npc.statusEffects.GetStatusEffectTime("Slow"));
		Assert.Equal(StatusEffects.defaultStatusEffectTime, npc.statusEffects.GetStatusEffectTime("Fast"));
	}

	[Fact]
	public void SkillPointsGrowWithDepthAndLevelTheCharacterUp()
	{
		Agent player = Level.Start();
		GameController gc = Level.gc;
		int points = gc.sessionData.skillPoints[1];
		int level = gc.sessionData.skillLevel[1];
		player.skillPoints.AddPoints("KillPoints");
		Level.Seconds(0.5f);
		// The award scales with depth: curLevelEndless 1 gives 1, so KillPoints adds 50; at 16 or
		// more it is 2.125, so 50 becomes 106 after the int cast.
		float depth = 1 + (Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 16) - 1) * 0.075f;
		Assert.Equal(points + (int)(50 * depth), gc.sessionData.skillPoints[1]);
		// One award worth several levels still gives one, and refills health.
		player.statusEffects.ChangeHealth(-20f);
		player.skillPoints.AddPoints("FreedSlave", 200);
		Level.Seconds(0.5f);
		Assert.Equal(level + 1, gc.sessionData.skillLevel[1]);
		Assert.Equal(player.healthMax, player.health);
	}

	// The law's own lose points for hurting the innocent, but never below the start of their level.
	[Fact]
	public void TheLawLosesPointsForInnocentsButNeverALevel()
	{
		Agent player = Level.Start();
		GameController gc = Level.gc;
		player.statusEffects.AddTrait("TheLaw", true);
		int start = gc.sessionData.skillPoints[1];
		player.skillPoints.AddPoints("FreedSlave", 1);
		Level.Seconds(0.5f);
		// The gain is measured from the pool, so the check does not depend on how the trait
		// changes this award.
		int gained = gc.sessionData.skillPoints[1] - start;
		player.skillPoints.AddPoints("KillPointsInnocent");
		Level.Seconds(0.5f);
		float depth = 1 + (Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 16) - 1) * 0.075f;
		// The loss scales like a gain: -40 at depth 1, -85 at depth 2.125, the int cast truncating
		// toward zero.
		Assert.Equal(start + gained + (int)(-40 * depth), gc.sessionData.skillPoints[1]);
		player.skillPoints.AddPoints("KillPointsInnocent");
		Level.Seconds(0.5f);
		// The second loss stops at the threshold returned for the current level minus one.
		Assert.Equal(player.skillPoints.findLevelThreshold(gc.sessionData.skillLevel[1] - 1), gc.sessionData.skillPoints[1]);
	}

	// The player's own effects and traits show on the screen's status and trait displays.
	[Fact]
	public void ThePlayersEffectsAndTraitsShowOnTheDisplays()
	{
		Agent player = Level.Start();
		player.statusEffects.AddStatusEffect("Fast");
		player.statusEffects.AddTrait("RegenerateHealth");
		// The wait lets both displays build their text pieces before they are checked.
		Level.Seconds(0.5f);
		Assert.Contains(player.statusEffects.myStatusEffectDisplay.textPieces, p => p.statusEffect != null && p.statusEffect.statusEffectName == "Fast");
		Assert.Contains(player.statusEffects.myTraitDisplay.textPieces, p => p.trait != null && p.trait.traitName == "RegenerateHealth");
	}
}
