// The level content (scene.txt's chunk prefabs, baked into ChunkLoadBasic's chunk list): the home base, the
// tutorial, the ordinary chunks with the level's start and exit, and the special chunks of the final level.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelContentTests
{
	static ObjectReal Find(GameController gc, string name)
	{
		return gc.objectRealList.Find(o => o.objectName == name);
	}

	[Fact]
	public void TheHomeBaseHoldsItsMachinesAndTheUnlockerSellsAnUnlockForNuggets()
	{
		// The main menu's Home Base start, where no character has to be chosen before the player walks about.
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToMainMenu();
		// The door's spawner gives its direction.
		Assert.DoesNotContain(Level.Logged(LogType.Error, () => Level.HomeBase(gc)), l => l.Contains("Direction Missing"));
		Agent player = gc.playerAgent;
		Assert.Equal("HomeBase", gc.levelType);
		foreach (string machine in new[] { "Unlocker", "ChallengeSetter", "LoadoutMachine", "FreeItemMachine", "Elevator" })
			Assert.NotNull(Find(gc, machine));

		// The player walks up to the unlocker and presses E; a click on an unlock's button buys it.
		Engine.Run(30);
		ObjectReal unlocker = Find(gc, "Unlocker");
		Level.WalkTo(player, unlocker.tr.position + new Vector3(0f, -0.5f, 0f));
		Level.Press("InteractK");
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Items", menu.menuType);
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonUnlock != null && !b.scrollingButtonUnlock.unlocked && b.scrollingButtonUnlock.nowAvailable && b.scrollingButtonUnlock.cost > 0);
		Unlock item = menu.buttonsData[row].scrollingButtonUnlock;
		ButtonHelper button = (ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row);
		gc.sessionDataBig.nuggets = item.cost;
		button.PressedScrollingMenuButtonMouse();
		Engine.Run(2);
		Assert.True(item.unlocked);
		Assert.Equal(0, gc.sessionDataBig.nuggets);
	}

	// The ordinary chunks give level 1 its agents, objects and items, and its quests their targets and markers.
	[Fact]
	public void LevelOneHasAgentsObjectsAndItemsAndItsQuestsWithMarkers()
	{
		Level.Start();
		Level.Next();
		GameController gc = Level.gc;
		Assert.Equal("Normal", gc.levelType);
		Assert.Contains(gc.agentList, a => a.isPlayer == 0 && a.agentName == "Shopkeeper");
		Assert.Contains(gc.objectRealList, o => o.objectName == "Generator");
		Assert.Contains(gc.objectRealList, o => o.objectName == "ChestBasic" && !o.objectInvDatabase.isEmpty());
		Assert.NotNull(gc.elevatorDown);
		Assert.NotNull(gc.elevatorUp);
		Assert.Equal(4, gc.quests.numQuests);
		Assert.Equal(4, gc.quests.mainQuestList.Count);
		Assert.All(gc.quests.mainQuestList, q => Assert.True(q.setupQuestMarkers));
		Assert.True(gc.questMarkerList.Count >= 4);
	}

	// The chunks a level is made of follow from the run's seed.
	[Fact]
	public void TheSameSeedGivesTheSameChunks()
	{
		string[] chunks = new string[2];
		for (int run = 0; run < 2; run++)
		{
			Level.Start();
			Level.gc.sessionDataBig.userSetSeed = "LEVELS";
			Level.Next();
			chunks[run] = string.Join(",", Level.gc.loadLevel.levelChunks.Select(c => c.name + "@" + c.chunkX + "," + c.chunkY));
		}
		Assert.Equal(chunks[0], chunks[1]);
		Assert.StartsWith("ElevatorDown@", chunks[0]);
		Assert.Contains("ElevatorUp@", chunks[0]);
		// An ordinary cell takes a chunk of its shape: none of the streaming world's streets of other shapes.
		Assert.All(Level.gc.loadLevel.levelChunks, c => Assert.Contains(c.shape, new[] { 0, 10, 11 }));
	}

	// The level editor's new level gets its start and exit chunks (shapes 10 and 11, each with its elevator), saves
	// and plays from the play button. The editor's player, and the level's, is the editor's test character (Hobo).
	[Fact]
	public void ALevelMadeInTheEditorSavesAndPlays()
	{
		GameController gc = SaveFiles.FirstStart();
		var thrown = Level.Logged(LogType.Exception, () => { gc.menuGUI.PressedOpenLevelEditor(); Engine.Run(100); });
		gc = GameController.gameController;
		Assert.Equal("Hobo", gc.playerAgent.agentName);
		LevelEditor editor = gc.levelEditor;
		editor.PressedLevelsButton();
		editor.PressedYesButton();
		Assert.Contains(editor.chunkTiles, t => t.tileFilled && t.tileName == "ElevatorDown");
		Assert.Contains(editor.chunkTiles, t => t.tileFilled && t.tileName == "ElevatorUp");
		editor.transform.Find("OtherText/ChunkName").GetComponent<UnityEngine.UI.InputField>().text = "MyLevel";
		editor.SetChunkName();
		editor.PressedSave();
		editor.PressedYesButton();
		Assert.True(System.IO.File.Exists(SaveFiles.PathOf("Levels/MyLevel.dat")));
		thrown.AddRange(Level.Logged(LogType.Exception, () => { editor.PressedPlayButton(); Engine.Run(300); }));
		Assert.Empty(thrown);
		Agent player = gc.playerAgent;
		Assert.True(gc.loadCompleteReally && gc.customLevel);
		Assert.Same(GameResources.gameResources.hairDic[player.agentHitboxScript.hairType + "S"], player.healthBar.face.transform.Find("Hair").GetComponent<UnityEngine.UI.Image>().sprite);
		// The player walks (the editor's hold on its hidden player ends with the level), and so it does when played
		// again after the in-game menu's restart has gone back to the editor, as soon as the editor takes input
		// (its loading blocker gone, within 2 s of the return's fade-out, which the fader lets through).
		Assert.True(LevelEditorTests.Walks(gc));
		LevelEditorTests.ReturnAtOnce(gc, editor);
		editor.PressedPlayButton();
		Engine.Run(300);
		Assert.False(gc.loadLevel.restartingGame);
		Assert.True(LevelEditorTests.Walks(gc));
	}

	// The level after the last ordinary one places the podium park and the mayor's house and office by their
	// descriptions; they bring the podium that ends the run and the mayor, whom the level's one quest is about.
	[Fact]
	public void TheLevelThatEndsTheRunHoldsThePodiumAndTheMayor()
	{
		Level.Start();
		GameController gc = Level.gc;
		Fader fader = gc.mainGUI.fader.GetComponent<Fader>();
		while (gc.sessionDataBig.curLevel < 16)
		{
			Assert.DoesNotContain(gc.objectRealList, o => o.objectName == "Podium");
			// The fader takes a fade out only 2 s after its last one.
			for (int i = 0; i < 300 && fader.recentlyFadedOut; i++) Engine.Step();
			Level.Next();
		}
		Assert.Contains(gc.objectRealList, o => o.objectName == "Podium" && o.startingChunkRealDescription == "PodiumPark");
		Agent mayor = gc.agentList.Find(a => a.agentName == "Mayor");
		Assert.Equal("MayorOffice", mayor.startingChunkRealDescription);
		Assert.True(gc.loadLevel.LevelContainsMayor());
		Assert.Equal("MayorQuest", gc.quests.oneQuest);
	}

	[Fact]
	public void TheTutorialsFirstStepsAdvanceAsThePlayerDoesThem()
	{
		GameController gc = SaveFiles.FirstStart();
		// The player takes a moment over the first start's graphics choice, which ends the wizard.
		Level.Seconds(1f);
		gc.menuGUI.FirstStartStuff();
		for (int i = 0; i < 300 && !(gc.loadComplete && gc.levelType == "Tutorial"); i++) Engine.Step();
		Tutorial tutorial = gc.tutorial;
		Agent player = gc.playerAgent;
		Assert.Equal(2, gc.agentList.Count(a => a.agentName == "ResistanceLeader"));
		// The intro and the guide's lines go on as the player presses Interact, until the guide asks for a
		// move in the small dialogue box; the player walks up.
		for (int i = 0; i < 400 && gc.dialogueBox.name != "DialogueBox2"; i++)
		{
			Level.Press("InteractK");
			Engine.Run(10);
		}
		// The guide speaks beside its portrait.
		Assert.Contains(gc.agentList, a => a.agentName == "ResistanceLeader" && a.agentRealName == gc.dialogueBox.slotAgentText.text);
		// The guide has walked up to the player to speak and stands in its way: the player steps past it, walks
		// up, and steps back in line with the door.
		Level.Hold("MoveRightK", 0.3f);
		Vector3 from = player.tr.position;
		Level.Hold("MoveUpK", 1f);
		Assert.True(Vector2.Distance(from, player.tr.position) > 2.56f);
		Assert.Equal("InteractDoor", tutorial.tutorialPart);
		Level.Hold("MoveLeftK", 0.3f);
		Level.Hold("MoveUpK", 1f);

		// The player walks to the door and uses it with E, then to the chest, whose lockpick a click on its slot takes.
		ObjectReal door = Find(gc, "Door");
		Level.WalkTo(player, door.tr.position, 0.64f);
		Level.Press("InteractK");
		Engine.Run(5);
		Assert.Equal("RetrieveFromChest", tutorial.tutorialPart);
		ObjectReal chest = Find(gc, "ChestBasic");
		Level.WalkTo(player, chest.tr.position + new Vector3(0.8f, 0f, 0f));
		Level.Press("InteractK");
		Engine.Run(5);
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotTypeChest && s.item != null && s.item.invItemName == "Lockpick"));
		Assert.True(player.inventory.HasItem("Lockpick"));
		Engine.Run(60);
		Assert.Equal("OpenDoor", tutorial.tutorialPart);
	}
}
