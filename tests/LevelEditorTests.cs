using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class LevelEditorTests
{
	static CampaignData SavedCampaign(GameController gc, string name, string character)
	{
		CampaignData data = new CampaignData { campaignName = name, character = character };
		Directory.CreateDirectory(SaveFiles.PathOf("Campaigns/" + name));
		using (FileStream file = File.Create(SaveFiles.PathOf("Campaigns/" + name + "/" + name + ".dat")))
			new BinaryFormatter().Serialize(file, data);
		return gc.menuGUI.LoadFileCampaign(name, false);
	}

	[Fact]
	public void ACampaignWithACharacterPackCharacterIsRefusedWithoutThePack()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.menuGUI.PressedLoadCampaignReal(SavedCampaign(gc, "PackRun", "Bouncer"));
		Assert.Equal("RequiresCharacterDLC", gc.menuGUI.notificationType);
		Assert.True(gc.menuGUI.notification.activeSelf);
	}
}
