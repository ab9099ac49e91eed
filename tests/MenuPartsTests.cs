using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus' parts from the scene, driven by their buttons from the start: custom content, the first-start choice, character creation.</summary>
public class MenuPartsTests
{
	// A button's click, as the host's Click: what it throws is logged.
	static void Click(Action pressed, int frames = 5) => ScreensTests.Click(pressed, frames);

	static bool RunUntil(int frames, Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		return done();
	}

	// A click on the row of a scrolling list that the given test picks.
	static void ClickRow(ScrollerController list, Func<ButtonHelper, bool> which)
	{
		ButtonHelper row = list.myScroller.GetComponentsInChildren<ButtonHelper>().First(which);
		Click(row.PressedScrollingMenuButtonMouse);
	}

	// From the main menu into the level editor, in the given mode (Levels, Campaigns, ChunkPacks or chunks).
	static LevelEditor OpenEditor(GameController gc, Action<LevelEditor> mode)
	{
		Click(gc.menuGUI.PressedOpenLevelEditor, 100);
		LevelEditor editor = GameController.gameController.levelEditor;
		Click(() => mode(editor));
		Click(editor.PressedYesButton);
		return editor;
	}

	static void SaveAs(LevelEditor editor, string name)
	{
		editor.transform.Find("OtherText/ChunkName").GetComponent<InputField>().text = name;
		Click(editor.SetChunkName);
		Click(editor.PressedSave);
		Click(editor.PressedYesButton);
	}

	[Fact]
	public void ACampaignSavedInTheEditorIsListedUnderLoadCampaignAndStarts()
	{
		GameController gc = SaveFiles.FirstStart();
		LevelEditor editor = OpenEditor(gc, e => e.PressedLevelsButton());
		SaveAs(editor, "CampLevel");
		Click(editor.PressedCampaignsButton);
		Click(editor.PressedYesButton);
		// The campaign's first place takes the level from the list of saved levels.
		Click(editor.PressedLoadCampaignStack);
		ClickRow(editor.scrollerControllerLoad, b => b.scrollingButtonNum == 0);
		ClickRow(editor.scrollerControllerLoad, b => b.scrollingButtonType == "CampLevel");
		SaveAs(editor, "MyCampaign");

		gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		Click(menu.PressedCustomContentMenu);
		Click(menu.PressedLoadCampaign);
		MenuButtonHelper listing = menu.campaignBrowserContent.GetComponentsInChildren<MenuButtonHelper>()
			.Single(b => b.transform.Find("CampaignName").GetComponent<Text>().text == "MyCampaign");
		Click(listing.PressedLoadCampaign);
		Click(() => menu.PressedStartGame(1));
		Assert.True(RunUntil(3000, () => gc.loadComplete && gc.playerAgent != null && gc.loadLevel.levelChunks.Count > 0));
		// The campaign leaves the character to the player: the home base's character select, then its first level,
		// the editor's: its start and exit chunks.
		Assert.Equal("HomeBase", gc.levelType);
		Level.gc = gc;
		Level.Next();
		Assert.True(gc.customCampaign);
		Assert.Equal("CampLevel", gc.loadLevel.customLevel.levelName);
		Assert.Equal(new[] { "ElevatorDown", "ElevatorUp" }, gc.loadLevel.levelChunks.Select(c => c.name).OrderBy(n => n));
	}

	[Fact]
	public void AChunkPackSavedInTheEditorIsListedAndAGameStartsWithIt()
	{
		GameController gc = SaveFiles.FirstStart();
		LevelEditor editor = OpenEditor(gc, e => e.PressedChunksButton());
		SaveAs(editor, "PackChunk");
		Click(editor.PressedChunkPacksButton);
		Click(editor.PressedYesButton);
		Click(editor.PressedLoadChunkPackChunks);
		ClickRow(editor.scrollerControllerLoad, b => b.scrollingButtonType == "PackChunk");
		SaveAs(editor, "MyPack");

		gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		Click(menu.PressedCustomContentMenu);
		Click(menu.PressedLoadChunkPack);
		MenuButtonHelper listing = menu.chunkPackBrowserContent.GetComponentsInChildren<MenuButtonHelper>()
			.Single(b => b.transform.Find("ChunkPackName").GetComponent<Text>().text == "MyPack");
		Click(listing.PressedLoadChunkPack);
		Click(menu.PressedStartChunkPackGame);
		Click(menu.PressedGameTypeQuick);
		Click(() => menu.PressedStartGame(1));
		Assert.True(RunUntil(3000, () => gc.loadComplete && gc.playerAgent != null && gc.loadLevel.levelChunks.Count > 0));
		Assert.Equal("MyPack", Assert.Single(gc.loadLevel.chunkPacks).chunkPackName);
	}

	// The first start shows the graphics choice, its answer starts the tutorial, which the player skips from the menu;
	// the next start opens on the main menu alone, and the settings' graphics page shows the full screen mode.
	[Fact]
	public void TheGraphicsChoiceIsShownOnlyAtTheFirstStartAndTheSettingsShowFullScreen()
	{
		GameController gc = SaveFiles.FirstStart();
		MenuGUI menu = gc.menuGUI;
		Assert.True(menu.firstGraphicsSelect.activeSelf);
		Click(menu.CloseFirstGraphicsSelect);
		Click(menu.PressedYesButton);
		Assert.True(RunUntil(600, () => gc.levelType == "Tutorial" && gc.loadComplete));
		Click(menu.PressedRestartGame);
		Click(menu.PressedYesButton);
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		menu = gc.menuGUI;
		Assert.False(menu.firstGraphicsSelect.activeSelf);
		Click(menu.PressedSettings);
		Click(menu.PressedSettingsGraphics);
		Text fullScreen = menu.settingsGraphicsContent.transform.Find("FullScreenButton/Text2").GetComponent<Text>();
		Assert.Equal(gc.nameDB.GetName(gc.sessionDataBig.fullScreen ? "On" : "Off", "Interface"), fullScreen.text);
		Assert.NotEqual("", fullScreen.text);
	}

	// The home base's character select, open as the player arrives; the given slot's button.
	static InvSlot CharacterSlot(GameController gc, int number)
	{
		Assert.True(RunUntil(300, () => gc.mainGUI.openedCharacterSelect));
		Engine.Run(10);
		return gc.mainGUI.characterSelectScript.slotAgent[number].transform.parent.GetComponent<InvSlot>();
	}

	// The rows a list shows of unlocks that can be picked.
	static ButtonHelper[] Pickable(ScrollerController list)
	{
		return list.myScroller.GetComponentsInChildren<ButtonHelper>()
			.Where(b => b.scrollingButtonUnlock != null && b.scrollingButtonUnlock.unlocked && !b.scrollingButtonType.StartsWith("ClearAll")).ToArray();
	}

	// A custom character's slot opens character creation; two traits and an item are picked on their lists and the
	// character is saved. After a restart the slot holds it, and a right click on it opens it with what was picked.
	[Fact]
	public void TraitsAndAnItemPickedInCharacterCreationAreSavedAndThereAfterARestart()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		Level.ClickSlot(CharacterSlot(gc, 32));
		CharacterCreation cc = gc.mainGUI.characterCreationScript;
		Assert.True(cc.showingCharacterCreation);
		cc.characterNameField.text = "Picker";
		Click(cc.SetBasicDetails);
		while (cc.selectedSpace != "Traits") Click(cc.IncreaseMenuSelector);
		Level.Seconds(1f);
		ButtonHelper[] traits = Pickable(cc.scrollerControllerTraits);
		Click(traits[0].PressedScrollingMenuButtonMouse);
		Click(traits[1].PressedScrollingMenuButtonMouse);
		Click(cc.IncreaseMenuSelector);
		ButtonHelper[] items = Pickable(cc.scrollerControllerItems);
		Click(items[0].PressedScrollingMenuButtonMouse);
		string[] traitNames = cc.traitsChosen.Select(u => u.unlockName).ToArray();
		string[] itemNames = cc.itemsChosen.Select(u => u.unlockName).ToArray();
		Assert.Equal(2, traitNames.Length);
		Assert.Single(itemNames);
		Click(cc.PressedSave);
		Click(gc.menuGUI.PressedYesButton);
		SaveFiles.Settle();

		gc = GameStart.ToLevel();
		InvSlot slot = CharacterSlot(gc, 32);
		Assert.Equal("Picker", slot.characterSelectType);
		Level.ClickSlot(slot, 1);
		cc = gc.mainGUI.characterCreationScript;
		Assert.True(cc.showingCharacterCreation);
		Assert.Equal(traitNames, cc.traitsChosen.Select(u => u.unlockName));
		Assert.Equal(itemNames, cc.itemsChosen.Select(u => u.unlockName));
	}
}
