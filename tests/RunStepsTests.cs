// The steps a run takes on its own: the home base's character select, the save that Continue offers,
// the level title, the tutorial's start and the final level after the last ordinary one.
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class RunStepsTests
{
	static void ClickSlot(InvSlot slot) => Level.ClickSlot(slot);

	static void RunUntil(int frames, System.Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}

	// The fade ends in the Fader.FadedOut animation event, then the next level loads.
	static void FadeOutEnds(GameController gc)
	{
		RunUntil(600, () => gc.loadComplete == false);
		RunUntil(3000, () => gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null);
		Engine.Run(5);
	}

	// The character select at HomeBase: the first click on a character shows it, the second accepts it.
	static void Choose(GameController gc, string character)
	{
		RunUntil(300, () => gc.mainGUI.openedCharacterSelect);
		Engine.Run(10);
		InvSlot slot = CharacterSlot(gc, character);
		ClickSlot(slot);
		ClickSlot(slot);
		FadeOutEnds(gc);
	}

	// On from a cleared level, as the stats screen does once the player has left by the exit (the exit
	// opens when the level's quests are done, which play would take long to do for each floor).
	static void ClearLevel(GameController gc)
	{
		// No level is cleared within the 2 s the fader keeps from the last fade.
		RunUntil(300, () => !gc.mainGUI.fader.GetComponent<Fader>().recentlyFadedOut);
		gc.loadLevel.NextLevel();
		FadeOutEnds(gc);
	}

	internal static InvSlot CharacterSlot(GameController gc, string character)
	{
		return gc.mainGUI.characterSelectScript.slotAgent.Take(CharacterSelect.gridSlots)
			.Select(a => a.transform.parent.GetComponent<InvSlot>()).First(s => s.characterSelectType == character);
	}

	[Fact]
	public void TheHomeBaseOpensTheCharacterSelectAndTheChosenCharacterGoesOnAsThePlayer()
	{
		GameController gc = GameStart.ToLevel();
		RunUntil(300, () => gc.mainGUI.openedCharacterSelect);
		Engine.Run(10);
		Assert.True(gc.mainGUI.characterSelectScript.canvas.enabled);

		// The first click shows the character, the second accepts it, and the run leaves the home base.
		InvSlot thief = CharacterSlot(gc, "Thief");
		ClickSlot(thief);
		ClickSlot(thief);
		Assert.True(gc.mainGUI.characterSelectScript.choiceAccepted[0]);
		Assert.True(gc.loadLevel.switchingLevel);
		FadeOutEnds(gc);
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.Equal("Thief", gc.playerAgent.agentName);
		Assert.Equal("StealingGlove", gc.playerAgent.inventory.equippedSpecialAbility.invItemName);
	}

	[Fact]
	public void ARunIsSavedAsALevelIsClearedAndContinueGoesOnToTheLevelItReached()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToLevel();
		Choose(gc, "Thief");
		ClearLevel(gc);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		string seed = gc.loadLevel.randomSeedLetter;
		string[] chunks = gc.loadLevel.usedChunksThisLevelBasic.ToArray();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.Equal(2, gc.menuGUI.offlineSaveValid);
		Level.Seconds(0.5f);
		gc.menuGUI.PressedReturnToGame();
		RunUntil(3000, () => gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.Equal(seed, gc.loadLevel.randomSeedLetter);
		Assert.Equal(chunks, gc.loadLevel.usedChunksThisLevelBasic.ToArray());
		Assert.Equal("Thief", gc.playerAgent.agentName);
		Assert.Equal("StealingGlove", gc.playerAgent.inventory.equippedSpecialAbility.invItemName);
	}

	[Fact]
	public void ANewLevelShowsItsTitle()
	{
		GameController gc = GameStart.ToLevel();
		Choose(gc, "Hobo");
		Level.Seconds(0.5f);
		QuestNotification title = gc.mainGUI.questNotification;
		Assert.Equal("LevelStart", title.curAnim);
		Assert.Equal(gc.floorName, title.myText.text);
		Assert.True(title.gameObject.activeSelf);
	}

	[Fact]
	public void TheTutorialBeginsWithItsOpeningCinematic()
	{
		GameController gc = SaveFiles.FirstStart();
		// The end of the first-start wizard (after the graphics choice) goes to the tutorial.
		gc.menuGUI.FirstStartStuff();
		RunUntil(300, () => gc.loadCompleteReally && gc.levelType == "Tutorial");
		Assert.True(gc.tutorial.enabled);
		// Its steps are followed in LevelContentTests.
		Assert.Equal("Tutorial", gc.cinematics.currentCinematic);
	}

	// Chunks a player made in the level editor, in its file format.
	static void WriteChunk(string name, string description)
	{
		Directory.CreateDirectory(SaveFiles.PathOf("Chunks"));
		using (FileStream file = File.Create(SaveFiles.PathOf("Chunks/" + name + ".dat")))
			new BinaryFormatter().Serialize(file, new ChunkData { chunkName = name, description = description, functionType = "", userCreated = true });
	}

	[Fact]
	public void ClearingTheLastOrdinaryLevelLeadsToTheFinalLevelWithThePodiumParkAndTheMayor()
	{
		SaveFiles.FirstStart();
		WriteChunk("Street", "Generic");
		WriteChunk("Podium", "PodiumPark");
		WriteChunk("MayorsHouse", "MayorHouse");
		WriteChunk("CityHall", "MayorOffice");
		GameController gc = GameStart.ToLevel();
		Choose(gc, "Hobo");
		while (gc.sessionDataBig.curLevel < 16)
		{
			// No ordinary level draws the final level's chunks.
			Assert.DoesNotContain(gc.loadLevel.levelChunks, c => c.description == "PodiumPark" || c.description == "MayorHouse" || c.description == "MayorOffice");
			ClearLevel(gc);
		}
		Assert.Equal("6", gc.floorNameNum);
		string[] chunks = gc.loadLevel.levelChunks.Select(c => c.description).ToArray();
		Assert.Contains("PodiumPark", chunks);
		Assert.Contains("MayorHouse", chunks);
		Assert.Contains("MayorOffice", chunks);
		Assert.True(gc.loadLevel.LevelContainsMayor());
		// The final floor's agents are armed from its tier's weapon lists.
		Assert.Contains(gc.agentList, a => a.isPlayer == 0 && a.inventory.equippedWeapon != null && a.inventory.equippedWeapon.IsRealWeapon(a));
		// The mayor wears the hat that the podium's speech wants.
		Assert.Equal("MayorHat", gc.agentList.Find(a => a.agentName == "Mayor").inventory.equippedArmorHead.invItemName);
	}
}
