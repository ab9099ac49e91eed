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
