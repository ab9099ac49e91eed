/*
 * Checks that settings survive restarts of the game and recover from damaged files. SaveFiles
 * wipes, damages and reads the persistent data folder. Each test saves settings and calls Settle
 * so the end-of-frame write and its delayed backup finish. It then damages or edits files and
 * starts again at the main menu to check what loaded. Unreadable files are expected to end up
 * under a Corrupted folder.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's data folder between starts of the game: wiped, damaged, looked into.</summary>
public static class SaveFiles
{
	// The host keeps the data under its base directory (Application.persistentDataPath).
	public static string Dir => Path.Combine(AppContext.BaseDirectory, "PersistentData");

	public static string PathOf(string name) => Path.Combine(Dir, name);

	/// <summary>First start on a machine: no data folder at all.</summary>
	public static GameController FirstStart()
	{
		// The recursive delete also removes backups and the Corrupted folder left by earlier
		// tests, so each test starts from defaults.
		if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
		return GameStart.ToMainMenu();
	}

	/// <summary>Runs frames until the saves written at the end of a frame and their backups (1-1.5 s later) are done.</summary>
	public static void Settle() => Engine.Run(150);

	/// <summary>
	/// Eight arbitrary bytes that the binary formatter cannot read as a save, which forces the
	/// load's failure path.
	/// </summary>
	public static void Corrupt(string name) => File.WriteAllBytes(PathOf(name), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
}

public class MenuAndSettingsTests
{
	[Fact]
	public void ACorruptedSettingsFileIsSetAsideAndTheBackupIsLoaded()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.sessionDataBig.musicVolume = 11;
		gc.saveLoad.SaveSettings();
		SaveFiles.Settle();
		gc.sessionDataBig.musicVolume = 22;
		gc.saveLoad.SaveSettings();
		SaveFiles.Settle();
		// With the main file unreadable, the restart must fall back to a backup; the assertion
		// expects 11 from it, not the last saved 22.
		SaveFiles.Corrupt("CloudData/GameSettings.dat");

		gc = GameStart.ToMainMenu();
		Assert.Equal(11, gc.sessionDataBig.musicVolume);
		Assert.True(File.Exists(SaveFiles.PathOf("Corrupted/GameSettings.dat")));
	}

	[Fact]
	public void WhenSettingsAndTheirBackupAreBothCorruptedDefaultsAreWrittenAfresh()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.sessionDataBig.musicVolume = 11;
		gc.saveLoad.SaveSettings();
		SaveFiles.Settle();
		// The game settings and tech settings are both damaged, each along with its backup, so no
		// file can supply a value.
		SaveFiles.Corrupt("CloudData/GameSettings.dat");
		SaveFiles.Corrupt("BackupData/BackupGameSettings2.dat");
		SaveFiles.Corrupt("TechSettings.dat");
		SaveFiles.Corrupt("BackupData/BackupTechSettings2.dat");

		gc = GameStart.ToMainMenu();
		// The test expects 60 as the default music volume.
		Assert.Equal(60, gc.sessionDataBig.musicVolume);
		// A second restart after settling shows the defaults were written back as readable files,
		// not only held in memory.
		SaveFiles.Settle();
		gc = GameStart.ToMainMenu();
		Assert.Equal(60, gc.sessionDataBig.musicVolume);
		Assert.True(File.Exists(SaveFiles.PathOf("Corrupted/BackupTechSettings2.dat")));
	}

	[Fact]
	public void SettingsFromABuildMarkedForClearingAreReset()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.sessionDataBig.musicVolume = 11;
		gc.saveLoad.SaveSettings();
		SaveFiles.Settle();
		string file = SaveFiles.PathOf("TechSettings.dat");
		TechSettingsSaveData data;
		// The file is read and rewritten with the same formatter, so only the version string
		// differs from a real save.
		using (FileStream f = File.OpenRead(file)) data = (TechSettingsSaveData)new BinaryFormatter().Deserialize(f);
		data.currentVersion = "Alpha 2";
		using (FileStream f = File.Create(file)) new BinaryFormatter().Serialize(f, data);

		gc = GameStart.ToMainMenu();
		Assert.Equal(60, gc.sessionDataBig.musicVolume);
	}

	[Fact]
	public void AGameplaySettingChangedInTheSettingsMenuIsThereAfterARestart()
	{
		GameController gc = SaveFiles.FirstStart();
		// Only a toggle is checked, so the test records the starting value instead of assuming
		// one.
		bool freezeFrames = gc.sessionDataBig.freezeFramesDisabled;
		MenuGUI menu = gc.menuGUI;
		menu.PressedSettings();
		menu.PressedSettingsGameplay();
		menu.PressedIncreaseFreezeFrame();
		menu.CloseSettingsGameplay();
		menu.CloseSettings();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal(!freezeFrames, gc.sessionDataBig.freezeFramesDisabled);
	}

	[Fact]
	public void TheSoftwareCursorSettingShowsOnWhenItIsSwitchedOn()
	{
		GameController gc = SaveFiles.FirstStart();
		MenuGUI menu = gc.menuGUI;
		menu.PressedSettings();
		menu.PressedSettingsGraphics();
		Text label = menu.settingsGraphicsContent.transform.Find("SoftwareCursorButton/Text2").GetComponent<Text>();
		Assert.False(gc.sessionDataBig.softwareCursor);
		// Labels are compared through nameDB, so the check holds in any interface language.
		Assert.Equal(gc.nameDB.GetName("Off", "Interface"), label.text);
		menu.PressedIncreaseSoftwareCursor();
		Assert.True(gc.sessionDataBig.softwareCursor);
		Assert.Equal(gc.nameDB.GetName("On", "Interface"), label.text);
	}
}
