using Xunit;

public class CharacterTests
{
	[Fact]
	public void TheFreeVersionRefusesCharacterCreation()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		gc.freeVersion = true;
		gc.mainGUI.ShowCharacterCreation(null, gc.playerAgent, 32);
		Assert.False(gc.mainGUI.openedCharacterCreation);
		Assert.False(gc.mainGUI.characterCreationScript.showingCharacterCreation);
	}
}
