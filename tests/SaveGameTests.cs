/*
 * Checks that a saved run is offered again at the main menu only while it should be. Each test
 * starts from SaveFiles.FirstStart and writes a save, either through gc.saveGame followed by
 * SaveFiles.Settle or directly with WriteSave. It then restarts with GameStart.ToMainMenu and
 * reads menuGUI.offlineSaveValid.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveGameTests
{
	// offlineSaveValid: 2 the menu offers to continue the saved run, 1 it does not.
	const int Offered = 2, NotOffered = 1;

	/// <summary>
	/// Writes a SaveGameData straight to the cloud save path with BinaryFormatter, bypassing
	/// gc.saveGame: only the first of the five agent names is set, the rest are empty.
	/// </summary>
	static void WriteSave(string character, bool invalidate)
	{
		SaveGameData data = new SaveGameData();
		data.agentName = new[] { character, "", "", "", "" };
		data.invalidate = invalidate;
		using (FileStream file = File.Create(SaveFiles.PathOf("CloudData/SavedGame.dat")))
			new BinaryFormatter().Serialize(file, data);
	}

	[Fact]
	public void ARunSavedInALevelIsOfferedAfterARestartAndLoadsItsCharacter()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		Agent player = gc.playerAgent;
		string character = player.agentName;
		float health = player.health;
		// player.isPlayer serves as the slot index here and in the asserts after the restart.
		gc.sessionData.Store(player.isPlayer, null, false);
		gc.saveGame.Save();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal(Offered, gc.menuGUI.offlineSaveValid);
		gc.saveGame.Load(false, false);
		Assert.True(gc.saveGame.loadedGame);
		Assert.Equal(character, gc.sessionData.agentName[player.isPlayer]);
		Assert.Equal(health, gc.sessionData.health[player.isPlayer]);
	}

	[Fact]
	public void StartingANewRunDropsTheSavedOne()
	{
		SaveFiles.FirstStart();
		WriteSave("Hobo", false);
		Assert.Equal(Offered, GameStart.ToMainMenu().menuGUI.offlineSaveValid);
		// Entering a level, with no save call, is enough to drop the offer.
		GameStart.ToLevel();

		Assert.Equal(NotOffered, GameStart.ToMainMenu().menuGUI.offlineSaveValid);
	}

	[Fact]
	public void ARunWithACharacterPackCharacterIsNotOfferedWithoutThePack()
	{
		SaveFiles.FirstStart();
		WriteSave("Bouncer", false);
		GameController gc = GameStart.ToMainMenu();
		Assert.False(gc.dcContent);
		Assert.Equal(NotOffered, gc.menuGUI.offlineSaveValid);
	}

	[Fact]
	public void ACorruptedSaveIsNotOfferedAndLoadFallsBackToTheBackup()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.sessionData.agentName[0] = "Hobo";
		// Two saves, Hobo then Wrestler: once the current file is corrupted, Load is expected to
		// come back with Hobo, the first save.
		gc.saveGame.Save();
		SaveFiles.Settle();
		gc.sessionData.agentName[0] = "Wrestler";
		gc.saveGame.Save();
		SaveFiles.Settle();
		SaveFiles.Corrupt("CloudData/SavedGame.dat");

		gc = GameStart.ToMainMenu();
		Assert.Equal(NotOffered, gc.menuGUI.offlineSaveValid);
		gc.saveGame.Load(false, false);
		Assert.True(gc.saveGame.loadedGame);
		Assert.Equal("Hobo", gc.sessionData.agentName[0]);
		// The corrupted file is set aside under Corrupted.
		Assert.True(File.Exists(SaveFiles.PathOf("Corrupted/SavedGame.dat")));
	}

	[Fact]
	public void EachContinueUsedIsTakenFromTheSavedRunAndTheLastDropsIt()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.sessionData.agentName[0] = "Hobo";
		gc.sessionData.continues = 2;
		gc.saveGame.Save();
		SaveFiles.Settle();
		// From 2 continues one depletion leaves 1, and the run is still offered; the second, made
		// on the restarted game, ends the offer.
		gc.saveGame.DepleteContinue();
		Assert.Equal(1, gc.saveGame.continuesAfterDepletion);

		gc = GameStart.ToMainMenu();
		Assert.Equal(Offered, gc.menuGUI.offlineSaveValid);
		gc.saveGame.DepleteContinue();
		SaveFiles.Settle();
		Assert.Equal(NotOffered, GameStart.ToMainMenu().menuGUI.offlineSaveValid);
	}
}
