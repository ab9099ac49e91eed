using UnityEngine;
using Xunit;

public class StatusEffectsTests
{
	[Fact]
	public void PoisonHurtsEachSecondAndRunsOut()
	{
		Agent player = Level.Start();
		float before = player.health;
		player.statusEffects.AddStatusEffect("Poisoned", 3);
		Assert.True(player.statusEffects.hasStatusEffect("Poisoned"));
		Level.Seconds(3.5f);
		Assert.False(player.statusEffects.hasStatusEffect("Poisoned"));
		Assert.Equal(before - 3f, player.health);
	}

	[Fact]
	public void BlockDebuffsKeepsBadEffectsOffButNotGoodOnes()
	{
		Agent player = Level.Start();
		player.statusEffects.AddStatusEffect("BlockDebuffs");
		player.statusEffects.AddStatusEffect("Slow");
		player.statusEffects.AddStatusEffect("Fast");
		Assert.False(player.statusEffects.hasStatusEffect("Slow"));
		Assert.True(player.statusEffects.hasStatusEffect("Fast"));
	}

	[Fact]
	public void TraitsChangeHowLongEffectsLast()
	{
		Agent player = Level.Start();
		player.statusEffects.AddTrait("StatusEffectsShorter");
		player.statusEffects.AddStatusEffect("Slow");
		player.statusEffects.AddStatusEffect("Fast");
		Assert.Equal(StatusEffects.defaultStatusEffectTime / 2, player.statusEffects.GetStatusEffectTime("Slow"));
		Assert.Equal(StatusEffects.defaultStatusEffectTime, player.statusEffects.GetStatusEffectTime("Fast"));
	}

	[Fact]
	public void ARegeneratingTraitHealsOnceASecondAndIsHeldOnce()
	{
		Agent player = Level.Start();
		player.statusEffects.AddTrait("RegenerateHealth");
		player.statusEffects.AddTrait("RegenerateHealth");
		Assert.Single(player.statusEffects.TraitList, t => t.traitName == "RegenerateHealth");
		player.statusEffects.ChangeHealth(-10f);
		float hurt = player.health;
		Level.Seconds(2.5f);
		Assert.Equal(hurt + 2f, player.health);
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
		float depth = 1 + (Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 16) - 1) * 0.075f;
		Assert.Equal(points + (int)(50 * depth), gc.sessionData.skillPoints[1]);
		// One award worth several levels still gives one, and refills health.
		player.statusEffects.ChangeHealth(-20f);
		player.skillPoints.AddPoints("FreedSlave", 200);
		Level.Seconds(0.5f);
		Assert.Equal(level + 1, gc.sessionData.skillLevel[1]);
		Assert.Equal(player.healthMax, player.health);
	}
}
