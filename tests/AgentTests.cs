using UnityEngine;
using Xunit;

public class AgentTests
{
	[Fact]
	public void AHiredAgentFollowsThePlayer()
	{
		Agent player = Level.Playable();
		Agent npc = WallsPathsQuestsTests.Hire("Gangbanger");
		Assert.Equal(player, npc.employer);
		Assert.Equal(player, npc.following);
		Goal goal = npc.brain.Goals[0];
		Assert.True(goal.goalName == "Follow" || npc.brain.HasGoalDeep(goal, "Follow"), "goal " + goal.goalName);
	}

	[Fact]
	public void HostilityIsSetOnlyByTheServer()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		string rel = npc.relationships.GetRel(player);
		Level.gc.serverPlayer = false;
		npc.relationships.SetRel(player, "Hateful");
		Assert.Equal(rel, npc.relationships.GetRel(player));
		Assert.DoesNotContain(player, npc.relationships.hateList);
		Level.gc.serverPlayer = true;
		npc.relationships.SetRel(player, "Hateful", true);
		Assert.Equal("Hateful", npc.relationships.GetRel(player));
		Assert.Contains(player, npc.relationships.hateList);
	}

	[Fact]
	public void AFollowerLeftBehindSetsOffAfterItsLeader()
	{
		Level.Playable();
		Agent npc = WallsPathsQuestsTests.Hire("Gangbanger");
		Level.Hold("MoveUpK", 1f);
		Goal goal = npc.brain.Goals[0];
		Assert.True(goal.goalName == "Follow" || npc.brain.HasGoalDeep(goal, "Follow"), "goal " + goal.goalName);
	}
}
