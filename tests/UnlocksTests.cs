/*
 * Checks nugget and unlock bookkeeping through gc.unlocks: what survives a restart, the 99 cap,
 * the free version, the character pack, corrupted and version-marked files, mutator configs,
 * deletion, and buying an item in a level. Restart tests call SaveFiles.Settle after the changes
 * and then read the values back through GameStart.ToMainMenu.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class UnlocksTests
{
	[Fact]
	public void NuggetsAndUnlocksEarnedAreThereAfterARestart()
	{
		GameController gc = SaveFiles.FirstStart();
		int nuggets = gc.sessionDataBig.nuggets;
		Assert.False(gc.unlocks.IsUnlocked("Floor2", "Floor"));
		gc.unlocks.AddNuggets(3);
		gc.unlocks.DoUnlock("Floor2", "Floor");
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal(nuggets + 3, gc.sessionDataBig.nuggets);
		Assert.True(gc.unlocks.IsUnlocked("Floor2", "Floor"));
		// Floor3 stays locked: only the named unlock was recorded.
		Assert.False(gc.unlocks.IsUnlocked("Floor3", "Floor"));
	}

	[Fact]
	public void NuggetsStopAt99()
	{
		GameController gc = SaveFiles.FirstStart();
		// Adding 150 at a first start ends at exactly 99.
		gc.unlocks.AddNuggets(150);
		Assert.Equal(99, gc.sessionDataBig.nuggets);
	}

	[Fact]
	public void TheFreeVersionEarnsNoUnlocks()
	{
		GameController gc = SaveFiles.FirstStart();
		// Set after start, the free-version flag alone makes DoUnlock leave Floor2 locked.
		gc.freeVersion = true;
		gc.unlocks.DoUnlock("Floor2", "Floor");
		Assert.False(gc.unlocks.IsUnlocked("Floor2", "Floor"));
	}

	[Fact]
	public void WithoutTheCharacterPackItsCharactersAreNotOffered()
	{
		GameController gc = SaveFiles.FirstStart();
		Assert.False(gc.dcContent);
		// Without dcContent the pack character Bouncer is not available, while Wrestler is.
		Assert.False(gc.unlocks.HasUnlock("Bouncer", "Agent"));
		Assert.True(gc.unlocks.HasUnlock("Wrestler", "Agent"));
	}

	[Fact]
	public void ACorruptedUnlocksFileIsSetAsideAndTheBackupIsLoaded()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.unlocks.AddNuggets(3);
		SaveFiles.Settle();
		gc.unlocks.AddNuggets(4);
		SaveFiles.Settle();
		// Two saves of 3 and then 4 nuggets: from 0 the count reads 3, then 7, so before is 3, the
		// value the backup is expected to hold once the current file is corrupted.
		int before = gc.sessionDataBig.nuggets - 4;
		SaveFiles.Corrupt("CloudData/GameUnlocks.dat");

		gc = GameStart.ToMainMenu();
		Assert.Equal(before, gc.sessionDataBig.nuggets);
		Assert.True(File.Exists(SaveFiles.PathOf("Corrupted/GameUnlocks.dat")));
	}

	[Fact]
	public void UnlocksSavedByABuildMarkedForClearingStartOverButNuggetsStay()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.unlocks.AddNuggets(3);
		gc.unlocks.DoUnlock("Floor2", "Floor");
		SaveFiles.Settle();
		string file = SaveFiles.PathOf("CloudData/GameUnlocks.dat");
		UnlockSaveData data;
		using (FileStream f = File.OpenRead(file)) data = (UnlockSaveData)new BinaryFormatter().Deserialize(f);
		// The saved file is rewritten with its version marker set to Alpha 2; after the restart
		// Floor2 is locked again while the 3 nuggets remain, which assumes a first start with
		// none.
		data.currentVersion = "Alpha 2";
		using (FileStream f = File.Create(file)) new BinaryFormatter().Serialize(f, data);

		gc = GameStart.ToMainMenu();
		Assert.False(gc.unlocks.IsUnlocked("Floor2", "Floor"));
		Assert.Equal(3, gc.sessionDataBig.nuggets);
	}

	[Fact]
	public void AMutatorConfigLoadsBackOnlyTheMutatorsThatAreUnlocked()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		// One mutator unlocked and one not, so the load can show what is filtered out.
		Assert.True(gc.unlocks.IsUnlocked("NoGuns", "Challenge"));
		Assert.False(gc.unlocks.IsUnlocked("TimeLimit2", "Challenge"));
		SaveConfigs configs = gc.saveConfigs;
		configs.configType = "MutatorConfigs";
		configs.nameChosen = "Mine";
		gc.sessionDataBig.challenges.Add("NoGuns");
		gc.sessionDataBig.challenges.Add("TimeLimit2");
		configs.SaveConfig();
		gc.sessionDataBig.challenges.Clear();

		// Both mutators were saved into the config Mine and the list was cleared; loading it back
		// puts only NoGuns into gc.challenges.
		configs.LoadConfig("Mine", false);
		Assert.Equal(new[] { "NoGuns" }, gc.challenges);
	}

	[Fact]
	public void DeletingSaveDataWipesProgressAndTheSavedRun()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.unlocks.AddNuggets(3);
		gc.unlocks.DoUnlock("Floor2", "Floor");
		gc.sessionData.agentName[0] = "Hobo";
		gc.saveGame.Save();
		SaveFiles.Settle();
		gc.unlocks.DeleteUnlockData();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal(0, gc.sessionDataBig.nuggets);
		Assert.False(gc.unlocks.IsUnlocked("Floor2", "Floor"));
		// 1 is the not-offered value: the saved run is gone along with the nuggets and unlocks.
		Assert.Equal(1, gc.menuGUI.offlineSaveValid);
	}

	[Fact]
	public void AnItemUnlockIsBoughtWithNuggetsOnlyWhenThereAreEnough()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		gc.mainGUI.ShowScrollingMenu("Items", null, gc.playerAgent);
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		// Picks the first row whose unlock is not owned, is available now and costs something.
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonUnlock != null && !b.scrollingButtonUnlock.unlocked && b.scrollingButtonUnlock.nowAvailable && b.scrollingButtonUnlock.cost > 0);
		Unlock item = menu.buttonsData[row].scrollingButtonUnlock;
		ButtonHelper button = (ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row);
		// One nugget short, for example 4 for a cost of 5: the press unlocks nothing and takes
		// nothing.
		gc.sessionDataBig.nuggets = item.cost - 1;
		button.PressedScrollingMenuButton();
		Assert.False(item.unlocked);
		Assert.Equal(item.cost - 1, gc.sessionDataBig.nuggets);

		// With exactly the cost, the press unlocks the item and spends every nugget, leaving 0.
		gc.sessionDataBig.nuggets = item.cost;
		button.PressedScrollingMenuButton();
		Assert.True(item.unlocked);
		Assert.Equal(0, gc.sessionDataBig.nuggets);
	}
}

