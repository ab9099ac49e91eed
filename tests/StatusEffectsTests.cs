using UnityEngine;
using Xunit;

public class StatusEffectsTests
{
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
