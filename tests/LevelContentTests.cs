// The level content (scene.txt's chunk prefabs, baked into ChunkLoadBasic's chunk list): the home base, the
// tutorial, the ordinary chunks with the level's start and exit, and the special chunks of the final level.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelContentTests
{
	static ObjectReal Object(GameController gc, string name)
	{
		return gc.objectRealList.Find(o => o.objectName == name);
	}

	[Fact]
	public void TheHomeBaseHoldsItsMachinesAndTheUnlockerSellsAnUnlockForNuggets()
	{
		SaveFiles.FirstStart();
		Agent player = Level.Start();
		GameController gc = Level.gc;
		Assert.Equal("HomeBase", gc.levelType);
		foreach (string machine in new[] { "Unlocker", "ChallengeSetter", "LoadoutMachine", "FreeItemMachine", "Elevator" })
			Assert.NotNull(Object(gc, machine));

		ObjectReal unlocker = Object(gc, "Unlocker");
		player.interactionHelper.interactionObject = unlocker.gameObject;
		unlocker.Interact(player);
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Items", menu.menuType);
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonUnlock != null && !b.scrollingButtonUnlock.unlocked && b.scrollingButtonUnlock.nowAvailable && b.scrollingButtonUnlock.cost > 0);
		Unlock item = menu.buttonsData[row].scrollingButtonUnlock;
		ButtonHelper button = (ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row);
		gc.sessionDataBig.nuggets = item.cost;
		button.PressedScrollingMenuButton();
		Assert.True(item.unlocked);
		Assert.Equal(0, gc.sessionDataBig.nuggets);
	}

	[Fact]
	public void LevelOneHasAgentsObjectsAndItemsAndItsQuestsWithMarkers()
	{
		Level.Start();
		Agent player = Level.Next();
		GameController gc = Level.gc;
		System.Console.WriteLine("agents " + string.Join(",", gc.agentList.Select(a => a.agentName)) + " objects " + string.Join(",", gc.objectRealList.Select(a => a.objectName)) + " items " + gc.itemList.Count + " quests " + gc.quests.numQuests + "/" + gc.quests.totalQuests);
		Assert.Contains(gc.agentList, a => a.isPlayer == 0);
		Assert.Contains(gc.objectRealList, o => o.objectName == "Elevator");
		Assert.NotEmpty(gc.itemList);
		Assert.Equal(gc.quests.totalQuests, gc.quests.numQuests);
	}

	// Presses a button for one frame, as a key press would.
	static void Press(GameController gc, string action)
	{
		gc.playerControl.rewiredPlayer[0].SetButton(action, true);
		Engine.Step();
		gc.playerControl.rewiredPlayer[0].SetButton(action, false);
		Engine.Step();
	}

	[Fact]
	public void TheTutorialsFirstStepsAdvanceAsThePlayerDoesThem()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.menuGUI.FirstStartStuff();
		for (int i = 0; i < 300 && !(gc.loadComplete && gc.levelType == "Tutorial"); i++) Engine.Step();
		Tutorial tutorial = gc.tutorial;
		Assert.Equal(2, gc.agentList.Count(a => a.agentName == "ResistanceLeader"));
		// The intro and the guide's lines go on as the player presses Interact.
		for (int i = 0; i < 400 && !(tutorial.tutorialPart == "FirstMove" && !gc.cinematic && gc.dialogueBox.finished); i++)
		{
			Press(gc, "InteractK");
			Engine.Run(10);
		}
		System.Console.WriteLine("TUT " + tutorial.tutorialPart + " cinematic " + gc.cinematic + " " + gc.playerAgent.tr.position + " cur " + gc.cinematics.currentCinematic + " fin " + gc.dialogueBox.finished + " box " + gc.dialogueBox.name + " logo " + gc.mainGUI.transform.Find("AnimatedLogo").gameObject.activeSelf + " intro " + gc.mainGUI.transform.Find("IntroText").gameObject.activeSelf + " canvas " + gc.dialogueBox.canvas.enabled + " writing " + gc.dialogueBox.writingText + " onMenu " + gc.menuGUI.onMenu + " cinPlayer " + gc.cinematics.cinematicPlayer + " mainGUIbox " + gc.mainGUI.dialogueBox.GetInstanceID() + " " + gc.dialogueBox.gameObject.GetInstanceID());
		Assert.Equal("FirstMove", tutorial.tutorialPart);
		Vector3 from = gc.playerAgent.tr.position;
		gc.playerControl.rewiredPlayer[0].SetButton("MoveUpK", true);
		for (int i = 0; i < 300 && tutorial.tutorialPart == "FirstMove"; i++) Engine.Step();
		gc.playerControl.rewiredPlayer[0].SetButton("MoveUpK", false);
		System.Console.WriteLine("TUT " + tutorial.tutorialPart + " moved " + from + " -> " + gc.playerAgent.tr.position);
		Assert.Equal("InteractDoor", tutorial.tutorialPart);
	}
}
