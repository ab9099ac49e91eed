// A level's time (its stats and the TimeLimit mutator's clock) and the home base's intro after the tutorial.
using System.Linq;
using UnityEngine;
using Xunit;

public class ClockAndIntroTests
{
	static ObjectReal Find(GameController gc, string name) => gc.objectRealList.Find(o => o.objectName == name);

	[Fact]
	public void WalkingALevelCountsItsTimeInTheStats()
	{
		SaveFiles.FirstStart();
		// Level 1, from the start: the player has walked out of the elevator, and walks on.
		Level.Playable();
		float before = Level.gc.stats.timeTaken[1];
		Level.Hold("MoveDownK", 1f);
		Level.Hold("MoveRightK", 1f);
		Assert.True(before > 0f);
		Assert.InRange(Level.gc.stats.timeTaken[1] - before, 1.9f, 2.2f);
	}

	[Fact]
	public void WithTheTimeLimitMutatorTheClockCountsDownWhileThePlayerPlays()
	{
		// The main menu's Home Base start, where the player walks about before choosing a character.
		GameController gc = SaveFiles.FirstStart();
		Level.HomeBase(gc);
		// The player sets the mutator at the challenge setter (E, then a click on its row) and takes the elevator, by a
		// row below the machines (the player starts at one of the two elevators or at the starting point).
		Engine.Run(30);
		Vector3 setter = Find(gc, "ChallengeSetter").tr.position;
		Level.WalkTo(gc.playerAgent, new Vector2(gc.playerAgent.tr.position.x, setter.y - 1.5f));
		Level.WalkTo(gc.playerAgent, new Vector2(setter.x, setter.y - 1.5f));
		Level.WalkTo(gc.playerAgent, setter + new Vector3(0f, -0.5f, 0f));
		Level.Press("InteractK");
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Challenges", menu.menuType);
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonType == "TimeLimit");
		((ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row)).PressedScrollingMenuButtonMouse();
		Engine.Run(2);
		Level.Press("UICancel");
		Assert.Contains("TimeLimit", gc.challenges);
		Vector3 elevator = gc.objectRealList.Find(o => o.objectName == "Elevator" && o.extraVar == 0).tr.position;
		Level.WalkTo(gc.playerAgent, new Vector2(setter.x, setter.y - 1.5f));
		Level.WalkTo(gc.playerAgent, new Vector2(56f, setter.y - 1.5f));
		Level.WalkTo(gc.playerAgent, new Vector2(56f, elevator.y - 1f));
		Level.WalkTo(gc.playerAgent, elevator + new Vector3(0f, -0.5f, 0f));
		Level.Press("InteractK");
		Level.Next();
		// On level 1 the clock runs down as the player walks.
		Level.Hold("MoveDownK", 0.5f);
		float left = gc.clock.timeLeft;
		Assert.True(gc.clock.countingDown);
		Level.Hold("MoveRightK", 2f);
		Assert.InRange(left - gc.clock.timeLeft, 1.9f, 2.2f);
	}

	// The player walks up to the home base's door, opens it with E and walks on through it.
	static void WalkThroughTheDoor(GameController gc)
	{
		Vector3 door = gc.objectRealList.Find(o => o.objectName == "Door" && o.extraVar == 31).tr.position;
		Level.WalkTo(gc.playerAgent, door + new Vector3(0f, 0.8f, 0f));
		Level.Press("InteractK");
		Level.Hold("MoveDownK", 0.6f);
		Engine.Run(30);
	}

	[Fact]
	public void AfterTheTutorialTheHomeBasesDoorPlaysTheLeadersIntroOnce()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.menuGUI.FirstStartStuff();
		for (int i = 0; i < 300 && !(gc.loadComplete && gc.levelType == "Tutorial"); i++) Engine.Step();
		// The tutorial's mission done (by the quests' own completion, as TraitChoiceAndLoadoutTests ends a level) and
		// the player at its exit: the tutorial ends, and the home base follows.
		foreach (Quest q in gc.quests.mainQuestList.ToList())
			gc.quests.CompleteQuest(gc.playerAgent, q);
		Level.Seconds(2f);
		gc.exitPoint.TryToExit(gc.playerAgent);
		for (int i = 0; i < 600 && gc.loadComplete; i++) Engine.Step();
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
		Assert.Equal("HomeBase", gc.levelType);
		Engine.Run(30);
		WalkThroughTheDoor(gc);
		Assert.True(gc.cinematic);
		Assert.Equal("ResistanceLeaderIntro", gc.cinematics.currentCinematic);
		// The leader's lines go on as the player presses Interact.
		for (int i = 0; i < 200 && gc.cinematic; i++)
		{
			Level.Press("InteractK");
			Engine.Run(10);
		}
		Assert.True(gc.cinematics.playedResistanceLeaderIntro);

		// A later visit: the next start of the program, the Home Base start, the door again.
		SaveFiles.Settle();
		gc = GameStart.ToMainMenu();
		Level.HomeBase(gc);
		Engine.Run(30);
		WalkThroughTheDoor(gc);
		Assert.False(gc.cinematic);
	}
}
