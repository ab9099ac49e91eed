using UnityEngine;
using Xunit;

public class AgentTests
{
	[Fact]
	public void AnAgentHatingThePlayerFightsOrFlees()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(1.5f, 0f));
		npc.SetJustHitByAgent(player);
		npc.relationships.AddRelHate(player, 25);
		Assert.Equal("Hateful", npc.relationships.GetRel(player));
		Level.Seconds(1f);
		string goal = npc.brain.Goals[0].goalName;
		Assert.True(goal == "Battle" || goal == "Flee", "goal " + goal);
		Assert.True(npc.opponent == player || goal == "Flee");
	}

	[Fact]
	public void AHiredAgentFollowsThePlayer()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(1.5f, 0f));
		npc.agentInteractions.HireAsProtection(npc, player);
		Level.Seconds(0.5f);
		Assert.Equal(player, npc.employer);
		Assert.Equal(player, npc.following);
		Assert.Equal("Follow", npc.job);
	}

	[Fact]
	public void RelationshipsChangeOnlyOnTheServer()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Slumdweller", new Vector2(1.5f, 0f));
		string rel = npc.relationships.GetRel(player);
		Level.gc.serverPlayer = false;
		npc.relationships.SetRel(player, "Hateful");
		Assert.Equal(rel, npc.relationships.GetRel(player));
		Level.gc.serverPlayer = true;
		npc.relationships.SetRel(player, "Hateful", true);
		Assert.Equal("Hateful", npc.relationships.GetRel(player));
	}
}
