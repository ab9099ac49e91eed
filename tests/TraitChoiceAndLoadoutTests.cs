// The level-up trait choice between a level and the next (the stats screen's next step opens the Traits
// menu, or the audience vote when Twitch is on) and the home base's loadout machine (the Loadouts menu).
using System.Linq;
using UnityEngine;
using Xunit;

public class TraitChoiceAndLoadoutTests
{
	// A click on a menu row: its button's click handler (the stand-in scroller lays no rows out to point at).
	static void Click(ButtonHelper row)
	{
		row.PressedScrollingMenuButtonMouse();
		Engine.Run(2);
	}

	static void RunUntil(int frames, System.Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}

	static ButtonHelper Row(ScrollingMenu menu, int row)
	{
		return (ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row);
	}

	// Level 1 played to its end: the level's quests done (each by the quests' own completion, which
	// gives the skill points a quest is worth; doing them by play is not what is tested here), the
	// player at the exit, and the stats screen confirmed with the submit key.
	static Agent PlayLevelOneToItsEnd(GameController gc)
	{
		Agent player = gc.playerAgent;
		foreach (Quest q in gc.quests.mainQuestList.ToList())
			gc.quests.CompleteQuest(player, q);
		Level.Seconds(2f);
		Assert.True(gc.quests.floorComplete);
		// Four missions with their bonuses (3000 points): two levels, a trait picked at each level's end.
		Assert.Equal(3, gc.sessionData.skillLevel[1]);
		Assert.Equal(2, player.skillPoints.levelsGained);
		gc.exitPoint.TryToExit(player);
		RunUntil(600, () => gc.mainGUI.openedStatsScreen);
		Assert.True(gc.mainGUI.openedStatsScreen);
		Level.Hold("UISubmit", 0.1f);
		return player;
	}

	static void NextLevelLoads(GameController gc)
	{
		RunUntil(1200, () => gc.loadComplete == false);
		RunUntil(3000, () => gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null);
		Engine.Run(5);
	}

	[Fact]
	public void APlayerWhoGainedALevelPicksATraitWithAClickAndHasItOnTheNextLevel()
	{
		SaveFiles.FirstStart();
		Level.Playable();
		GameController gc = Level.gc;
		PlayLevelOneToItsEnd(gc);
		RunUntil(120, () => gc.mainGUI.openedScrollingMenu);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Traits", menu.menuType);
		// The menu takes presses once it has shown for a moment.
		Level.Seconds(1f);
		Assert.False(gc.loadLevel.switchingLevel);
		ButtonHelper first = Row(menu, 0);
		string trait = first.scrollingButtonType;
		Click(first);
		// The second level gained: the menu offers traits again.
		Level.Seconds(1f);
		Assert.Equal("Traits", menu.menuType);
		Click(Row(menu, 0));
		NextLevelLoads(gc);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.True(gc.playerAgent.statusEffects.hasTrait(trait), trait + " not on level 2");
		Assert.Equal(0, gc.playerAgent.skillPoints.levelsGained);
	}

	[Fact]
	public void WithTwitchOnTheAudienceVotesForTheTraitAndTheRunGoesOn()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToMainMenu();
		try
		{
			// The settings' Twitch buttons: the votes on (a stream that connects nothing offline), the
			// votes for quest rewards off.
			gc.menuGUI.PressedIncreaseTwitchOn();
			gc.menuGUI.PressedIncreaseTwitchRewards();
			Assert.True(gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchTraits && !gc.sessionDataBig.twitchRewards);
			gc.menuGUI.PressedQuickStart();
			Engine.Run(5);
			gc.menuGUI.PressedStartGame(1);
			RunUntil(3000, () => gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null);
			Level.gc = gc;
			Level.Next();
			Level.Seconds(1f);
			PlayLevelOneToItsEnd(gc);
			RunUntil(120, () => gc.mainGUI.openedScrollingMenu);
			ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
			Assert.Equal("Traits", menu.menuType);
			Assert.True(menu.twitchCountdownOn);
			// A click while the vote runs picks nothing; the vote's end picks a row (none voted: a random one).
			Level.Seconds(1f);
			Click(Row(menu, 0));
			Assert.Equal(2, gc.playerAgent.skillPoints.levelsGained);
			string[] offered = Enumerable.Range(0, (int)menu.numButtons).Select(r => menu.buttonsData[r].scrollingButtonType).ToArray();
			Level.Seconds(gc.sessionDataBig.twitchVoteDuration + 1f);
			Assert.Equal(1, gc.playerAgent.skillPoints.levelsGained);
			string picked = offered.Single(t => gc.playerAgent.statusEffects.hasTrait(t));
			// The second level gained: a second vote.
			Level.Seconds(gc.sessionDataBig.twitchVoteDuration + 2f);
			Assert.Equal(0, gc.playerAgent.skillPoints.levelsGained);
			NextLevelLoads(gc);
			Assert.Equal(2, gc.sessionDataBig.curLevel);
			Assert.True(gc.playerAgent.statusEffects.hasTrait(picked));
		}
		finally
		{
			// The saved settings keep Twitch on: the next tests start without them.
			System.IO.Directory.Delete(SaveFiles.Dir, true);
		}
	}

	[Fact]
	public void AtTheHomeBaseTheLoadoutMachineSellsALoadoutForNuggetsThatTheRunStartsWith()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToMainMenu();
		Level.HomeBase(gc);
		Assert.Equal("HomeBase", gc.levelType);
		Agent player = gc.playerAgent;
		Engine.Run(30);
		ObjectReal machine = gc.objectRealList.First(o => o.objectName == "LoadoutMachine");
		Level.WalkTo(player, machine.tr.position + new Vector3(0f, -0.5f, 0f));
		Level.Press("InteractK");
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Loadouts", menu.menuType);
		Level.Seconds(1f);
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonUnlock != null && b.scrollingButtonUnlock.unlockType == "Item" && b.scrollingButtonUnlock.cost2 > 0);
		Unlock item = menu.buttonsData[row].scrollingButtonUnlock;
		// Too few nuggets: refused.
		Assert.True(gc.sessionDataBig.nuggets < item.cost2);
		Click(Row(menu, row));
		Assert.Empty(gc.sessionDataBig.loadouts1);
		// Nuggets earned (as a level-up gives them): bought.
		gc.unlocks.AddNuggets(item.cost2);
		Click(Row(menu, row));
		Assert.Equal(new[] { item.unlockName }, gc.sessionDataBig.loadouts1);
		Assert.Equal(0, gc.sessionDataBig.nuggets);
		// Closed, and on through the elevator's character select to level 1.
		Level.Press("UICancel");
		Engine.Run(30);
		ObjectReal elevator = gc.objectRealList.First(o => o.objectName == "Elevator" && o.extraVar == 0);
		Level.WalkTo(player, elevator.tr.position + new Vector3(0f, -0.5f, 0f));
		Level.Press("InteractK");
		Level.gc = gc;
		player = Level.Next();
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.NotNull(player.inventory.FindItem(item.unlockName));
	}
}
