/*
 * Checks that character creation writes a character to a numbered slot and to a file named after
 * it, that the character loads back into creation after a restart, and that the free version
 * refuses to open creation. Each test starts from an empty data folder through
 * SaveFiles.FirstStart, and SaveFiles.Settle lets the saves finish before GameStart restarts the
 * game.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class CharacterTests
{
	[Fact]
	public void ACreatedCharacterIsSavedInItsSlotAndItsFileAfterARestart()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		CharacterCreation cc = gc.mainGUI.characterCreationScript;
		// Slot 2 is the index checked in customCharacterSlots after the restart.
		cc.slotNumber = 2;
		cc.nameChosen = "Tester";
		cc.IncreaseStat("Strength");
		cc.IncreaseStat("Strength");
		cc.traitsChosen.Add(gc.unlocks.GetUnlock("MoreKnockingThroughWalls", "Trait"));
		cc.itemsChosen.Add(gc.unlocks.GetUnlock("Shotgun", "Item"));
		cc.SaveCharacter();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal("Tester", gc.sessionDataBig.customCharacterSlots[2]);
		SaveCharacterData data;
		// The file is read directly with BinaryFormatter, at a path built from the chosen name, so
		// the check does not go through the game's own loading.
		using (FileStream f = File.OpenRead(SaveFiles.PathOf("CloudData/Characters/Tester/Tester.dat")))
			data = (SaveCharacterData)new BinaryFormatter().Deserialize(f);
		Assert.Equal(2, data.strength);
		Assert.Equal(new[] { "MoreKnockingThroughWalls" }, data.traits);
		Assert.Equal(new[] { "Shotgun" }, data.items);
	}

	[Fact]
	public void TheFreeVersionRefusesCharacterCreation()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		gc.freeVersion = true;
		// With freeVersion set, neither the menu's flag nor the creation script's flag may turn
		// on.
		gc.mainGUI.ShowCharacterCreation(null, gc.playerAgent, 32);
		Assert.False(gc.mainGUI.openedCharacterCreation);
		Assert.False(gc.mainGUI.characterCreationScript.showingCharacterCreation);
	}

	[Fact]
	public void ASavedCharacterLoadsBackIntoCharacterCreationAfterARestart()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		// Slots on the character select screen are numbered from 32.
		gc.mainGUI.ShowCharacterCreation(null, gc.playerAgent, 33);
		CharacterCreation cc = gc.mainGUI.characterCreationScript;
		cc.nameChosen = "Loader";
		cc.IncreaseStat("Strength");
		cc.itemsChosen.Add(gc.unlocks.GetUnlock("Shotgun", "Item"));
		cc.SaveCharacter();
		SaveFiles.Settle();

		// After the restart, reopening slot 33 must bring back the name, the single Strength point
		// and the one item.
		gc = GameStart.ToLevel();
		gc.mainGUI.ShowCharacterCreation(null, gc.playerAgent, 33);
		cc = gc.mainGUI.characterCreationScript;
		Assert.True(cc.showingCharacterCreation);
		Assert.Equal("Loader", cc.nameChosen);
		Assert.Equal(1, cc.strength);
		Assert.Equal("Shotgun", Assert.Single(cc.itemsChosen).unlockName);
	}
}
