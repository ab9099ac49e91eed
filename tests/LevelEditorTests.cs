using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class LevelEditorTests
{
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
