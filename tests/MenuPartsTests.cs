using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus' parts from the scene, driven by their buttons from the start: custom content, the first-start choice, character creation.</summary>
public class MenuPartsTests
{
	// A button's click, as the host's Click: what it throws is logged.
	static void Click(Action pressed, int frames = 5)
	{
		try { pressed(); }
		catch (Exception e) { Debug.LogException(e); }
		Engine.Run(frames);
	}

	static bool RunUntil(int frames, Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		return done();
	}

	// A click on the row of a scrolling list whose text is the given one.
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
		Assert.True(gc.customCampaign);
		Assert.Equal("CampLevel", gc.loadLevel.customLevel.levelName);
	}
}
