using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEditorTests
{
	// From the main menu into the editor (the scene reloads in editing mode), then into chunk editing.
	static LevelEditor OpenChunkEditor(GameController gc)
	{
		gc.menuGUI.PressedOpenLevelEditor();
		Engine.Run(100);
		LevelEditor editor = GameController.gameController.levelEditor;
		editor.PressedChunksButton();
		editor.PressedYesButton();
		return editor;
	}

	[Fact]
	public void AChunkSavedInTheEditorLoadsBackAfterARestart()
	{
		LevelEditor editor = OpenChunkEditor(SaveFiles.FirstStart());
		editor.transform.Find("OtherText/ChunkName").GetComponent<InputField>().text = "MyChunk";
		editor.SetChunkName();
		editor.PressedSave();
		editor.PressedYesButton();
		Assert.True(File.Exists(SaveFiles.PathOf("Chunks/MyChunk.dat")));

		editor = OpenChunkEditor(GameStart.ToMainMenu());
		Assert.Equal("", editor.chunkName);
		editor.LoadData("MyChunk");
		Assert.Equal("MyChunk", editor.chunkName);
		Assert.Equal("MyChunk", editor.transform.Find("OtherText/ChunkName").GetComponent<InputField>().text);
	}

	// The editor's Play and its return each restart the game, and the fader, which acts on one fade-out in 2 s,
	// lets them through: a chunk played, the editor returned to at once (the in-game menu's restart, well within
	// 2 s of the play's fade-out) comes back and takes input again (its loading blocker gone), and Play clicked
	// then loads the chunk again, where the player walks.
	[Fact]
	public void AChunkPlayedAndReturnedFromAtOncePlaysAgain()
	{
		LevelEditor editor = OpenChunkEditor(SaveFiles.FirstStart());
		GameController gc = GameController.gameController;
		bool Loaded() => gc.loadCompleteReally && !gc.loadLevel.restartingGame;
		bool Plays() { ScreensTests.Click(editor.PressedPlayButton, 1); for (int i = 0; i < 300 && !Loaded(); i++) Engine.Step(); return Loaded() && !gc.levelEditing; }
		Assert.True(Plays());
		ReturnAtOnce(gc, editor);
		Assert.True(Plays());
		Assert.True(Walks(gc));
	}

	// The in-game menu's restart goes back to the editor at once, which takes input again (its loading blocker gone).
	internal static void ReturnAtOnce(GameController gc, LevelEditor editor)
	{
		ScreensTests.Press("Menu");
		ScreensTests.Click(gc.menuGUI.PressedRestartGame, 1);
		for (int i = 0; i < 300 && editor.loadingBlocker.activeSelf; i++) Engine.Step();
		Assert.True(gc.levelEditing && !editor.loadingBlocker.activeSelf);
	}

	// The played level's player walks by a key.
	internal static bool Walks(GameController gc)
	{
		Vector3 from = gc.playerAgent.tr.position;
		Level.Hold("MoveLeftK", 0.4f);
		return Vector2.Distance(from, gc.playerAgent.tr.position) > 0.5f;
	}

	[Fact]
	public void ACampaignWithACharacterPackCharacterIsRefusedWithoutThePack()
	{
		GameController gc = SaveFiles.FirstStart();
		Directory.CreateDirectory(SaveFiles.PathOf("Campaigns/PackRun"));
		using (FileStream file = File.Create(SaveFiles.PathOf("Campaigns/PackRun/PackRun.dat")))
			new BinaryFormatter().Serialize(file, new CampaignData { campaignName = "PackRun", character = "Bouncer" });
		gc.menuGUI.PressedLoadCampaignReal(gc.menuGUI.LoadFileCampaign("PackRun", false));
		Assert.Equal("RequiresCharacterDLC", gc.menuGUI.notificationType);
		Assert.True(gc.menuGUI.notification.activeSelf);
	}
}
