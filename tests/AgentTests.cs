using System.Linq;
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

	// An NPC Aligned with the player, then Loyal, then back to Aligned holds the player once in its team list, and
	// none once it turns on the player.
	[Fact]
	public void AnAlignedOrLoyalAgentIsInTheTeamListOnce()
	{
		Agent player = Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		npc.relationships.SetRel(player, "Aligned");
		npc.relationships.SetRel(player, "Loyal");
		Assert.Single(npc.relationships.alignedLoyalList, a => a == player);
		npc.relationships.SetRel(player, "Aligned");
		Assert.Single(npc.relationships.alignedLoyalList, a => a == player);
		npc.relationships.SetRel(player, "Hateful");
		Assert.DoesNotContain(player, npc.relationships.alignedLoyalList);
	}

	// A fan's first walk to the player opens tags to it (tag 6 among them) for eight seconds; then its paths are its own again.
	[Fact]
	public void AFansWideFirstWalkToThePlayerEndsAfterEightSeconds()
	{
		Level.Start();
		Agent npc = Level.Spawn("Hobo", new Vector2(1.5f, 0f));
		npc.StartCoroutine(npc.SetWalkingToPlayerFirstTime());
		npc.SetTraversable("Normal");
		Assert.Equal(64, npc.pathSeeker.traversableTags & 64);
		for (int i = 0; i < 2000 && npc.walkingToPlayerFirstTime; i++) Engine.Step();
		Assert.False(npc.walkingToPlayerFirstTime);
		Assert.Equal(0, npc.pathSeeker.traversableTags & 64);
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

	// The Hobo walks up to the nearest Neutral NPC, presses E and clicks OfferDrink: the use-on inventory lists the
	// Whiskey and gives nothing away; a click on its slot gives it, the NPC turns Friendly and the inventory closes.
	// E again, with no drink left, offers no OfferDrink.
	[Fact]
	public void TheHoboOffersItsWhiskeyToANeutralNPCByAClickOnItsSlot()
	{
		Agent player = Level.Playable();
		Agent npc = Level.gc.agentList.Where(a => a != player && a.relationships.GetRel(player) == "Neutral").OrderBy(a => Vector2.Distance(a.tr.position, player.tr.position)).First();
		Level.WalkTo(player, npc.tr.position + new Vector3(0f, -0.64f, 0f));
		LevelItemsAndCopsTests.Use();
		Level.ClickButton(player.worldSpaceGUI.ObjectButtonRealList[player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "OfferDrink")]);
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal(1, player.inventory.FindItem("Whiskey").invItemCount);
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "UseOn" && s.item != null && s.item.invItemName == "Whiskey"));
		Assert.False(player.inventory.HasItem("Whiskey"));
		Assert.Equal("Friendly", npc.relationships.GetRel(player));
		Assert.False(player.worldSpaceGUI.openedUseOn);
		Assert.False(player.mainGUI.openedInventory);
		Level.Seconds(1f);
		LevelItemsAndCopsTests.Use();
		Assert.Contains("Done", player.worldSpaceGUI.ObjectButtonList.Select(b => b.buttonName));
		Assert.DoesNotContain("OfferDrink", player.worldSpaceGUI.ObjectButtonList.Select(b => b.buttonName));
	}
}
