using Xunit;

public class CharacterTests
{
	static CharacterCreation Creator(GameController gc) => gc.mainGUI.characterCreationScript;

	[Fact]
	public void ACreatedCharacterIsSavedInItsSlotAndLoadsBackAfterARestart()
	{
		GameController gc = SaveFiles.FirstStart();
		CharacterCreation cc = Creator(gc);
		cc.slotNumber = 2;
		cc.nameChosen = "Tester";
		cc.strength = 2;
		cc.speed = -1;
		cc.traitsChosen.Add(gc.unlocks.GetUnlock("MoreKnockingThroughWalls", "Trait"));
		cc.itemsChosen.Add(gc.unlocks.GetUnlock("Shotgun", "Item"));
		cc.SaveCharacter();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal("Tester", gc.sessionDataBig.customCharacterSlots[2]);
		cc = Creator(gc);
		cc.LoadCharacter("Tester", false);
		Assert.Equal("Tester", cc.nameChosen);
		Assert.Equal(2, cc.strength);
		Assert.Equal(-1, cc.speed);
		Assert.Equal("MoreKnockingThroughWalls", Assert.Single(cc.traitsChosen).unlockName);
		Assert.Equal("Shotgun", Assert.Single(cc.itemsChosen).unlockName);
	}

	[Fact]
	public void ACharacterPackItemIsDroppedWhenTheCharacterLoadsWithoutThePack()
	{
		GameController gc = SaveFiles.FirstStart();
		CharacterCreation cc = Creator(gc);
		cc.nameChosen = "Packed";
		cc.itemsChosen.Add(new Unlock("BombMaker", "Item", true) { dcUnlock = true });
		cc.itemsChosen.Add(gc.unlocks.GetUnlock("Shotgun", "Item"));
		cc.SaveCharacter();

		cc.LoadCharacter("Packed", false);
		Assert.False(gc.dcContent);
		Assert.Equal("Shotgun", Assert.Single(cc.itemsChosen).unlockName);
	}
}
