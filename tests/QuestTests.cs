using UnityEngine;
using Xunit;

public class QuestTests
{
	[Fact]
	public void ALevelHasQuestsAndCompletingOnePaysAndClosesIt()
	{
		Agent player = Level.Start();
		GameController gc = Level.gc;
		Assert.NotEmpty(gc.quests.mainQuestList);
		Quest quest = gc.quests.mainQuestList[0];
		Assert.False(string.IsNullOrEmpty(quest.questType));
		int points = gc.sessionData.skillPoints[1];
		gc.quests.CompleteQuest(player, quest);
		Level.Seconds(0.6f);
		Assert.Equal("Done", quest.questStatus);
		Assert.DoesNotContain(quest, gc.quests.mainQuestList);
		Assert.True(gc.sessionData.skillPoints[1] > points);
		if (quest.reward1 != null)
			Assert.True(player.inventory.HasItem(quest.reward1.invItemName));
	}
}
