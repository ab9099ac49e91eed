// The floors a run unlocks and starts at, and where a won run goes after its ending.
using System.Linq;
using UnityEngine;
using Xunit;

public class FloorsAndEndingTests
{
	static void RunUntil(int frames, System.Func<bool> done)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}

	// A level left by its exit: the stats screen's continue moves on (the exit opens when the level's quests
	// are done, which play would take long to do for each level).
	static void ClearLevel(GameController gc)
	{
		// No level is cleared within the 2 s the fader keeps from the last fade.
		RunUntil(300, () => !gc.mainGUI.fader.GetComponent<Fader>().recentlyFadedOut);
		gc.mainGUI.statsScreenScript.NextStep();
		RunUntil(600, () => gc.loadComplete == false);
		RunUntil(3000, () => gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null);
		Engine.Run(5);
	}

	// A run from the Quick Start's home base with the character, through its first levels (on the seed given, as
	// the seed menu sets it; the fresh start sets the engine's random state, which the home base's own seed and
	// the run's lists, the level feelings, draw from before that level's seed, so the final level's fight goes
	// the same way each time).
	static GameController Run(string character, int levels, string seed = "")
	{
		Level.Start();
		GameController gc = Level.gc;
		gc.sessionDataBig.userSetSeed = seed;
		Level.Next(character);
		for (int i = 0; i < levels; i++) ClearLevel(gc);
		return gc;
	}

	static void WalkTo(Agent player, Vector2 to) => Level.WalkTo(player, to);

	static void Press(GameController gc, string action) => Level.Press(action);

	[Fact]
	public void FloorOneCompletedWithFiveCharactersUnlocksFloorTwoWhereTheFloorsElevatorStartsARun()
	{
		SaveFiles.FirstStart();
		string[] characters = { "Hobo", "Thief", "Soldier", "Doctor", "Gangbanger" };
		GameController gc = null;
		foreach (string character in characters)
		{
			gc = Run(character, 2);
			Unlock floor2 = gc.unlocks.GetUnlock("Floor2", "Floor");
			// Levels 1-1 and 1-2 don't complete the floor; 1-3 does.
			Assert.DoesNotContain(character, floor2.progressList);
			ClearLevel(gc);
			Assert.Equal(4, gc.sessionDataBig.curLevel);
			Assert.Contains(character, floor2.progressList);
			Assert.Equal(character != "Gangbanger", !floor2.unlocked);
			SaveFiles.Settle();
		}

		// The main menu's Home Base start; the player walks to the Floors elevator, presses E, clicks Floor 2 and
		// takes a character.
		gc = GameStart.ToMainMenu();
		Level.HomeBase(gc);
		Engine.Run(30);
		ObjectReal floors = gc.objectRealList.Find(o => o.objectName == "Elevator" && o.extraVar == 1);
		WalkTo(gc.playerAgent, floors.tr.position + new Vector3(0f, -0.64f, 0f));
		Press(gc, "InteractK");
		Engine.Run(60);
		ScrollingMenu menu = gc.mainGUI.scrollingMenuScript;
		Assert.Equal("Floors", menu.menuType);
		int row = menu.buttonsData.FindIndex(b => b.scrollingButtonType == "Floor2");
		((ButtonHelper)menu.scrollerController.myScroller.GetCellViewAtDataIndex(row)).PressedScrollingMenuButtonMouse();
		Engine.Run(2);
		Level.gc = gc;
		Level.Next("Hobo");
		Assert.Equal("Normal", gc.levelType);
		Assert.Equal(4, gc.sessionDataBig.curLevel);
		Assert.Equal("2-1", gc.floorNameNum);
	}

	[Fact]
	public void ARunThatCompletesLevelFiveOneUnlocksQuickGame()
	{
		SaveFiles.FirstStart();
		GameController gc = Run("Hobo", 12);
		Assert.Equal("5-1", gc.floorNameNum);
		Assert.False(gc.unlocks.IsUnlocked("QuickGame", "Challenge"));
		ClearLevel(gc);
		Assert.True(gc.unlocks.IsUnlocked("QuickGame", "Challenge"));
		// The floors it went through count the Hobo toward the next ones.
		Assert.Contains("Hobo", gc.unlocks.GetUnlock("Floor5", "Floor").progressList);
	}

	// The final level's mayor, whose hat the run's last quest is about, shot by the Soldier's machine gun; his hat
	// taken to the podium, the speech's ending plays: its lines, the credits, the stats screen.
	[Fact]
	public void AfterTheEndingTheStatsScreensContinueGoesBackToTheHomeBaseAndTheRunIsNoLongerSaved()
	{
		SaveFiles.FirstStart();
		GameController gc = Run("Soldier", 15, "ENDING");
		Assert.Equal("6", gc.floorNameNum);
		Agent player = gc.playerAgent;
		Agent mayor = gc.agentList.Find(a => a.agentName == "Mayor");
		// The mouse wheel turns to the machine gun.
		for (int i = 0; i < 10 && player.inventory.equippedWeapon.invItemName != "MachineGun"; i++)
		{
			Press(gc, "SelectPrevK");
			Engine.Run(5);
		}
		// From below him, a few steps off (into him the walk stops, at point blank the shots pass him; the shots' noise
		// draws the NPCs about to where the player stands, and they stand there after); when a round misses (the way
		// there blocked), from the next side.
		Vector2 start = player.tr.position;
		Vector3[] sides = { new Vector3(0f, -4f, 0f), new Vector3(-4f, 0f, 0f), new Vector3(4f, 0f, 0f), new Vector3(0f, 4f, 0f) };
		int side = 0;
		for (int round = 0; round < 30 && !mayor.dead; round++)
		{
			float health = mayor.health;
			WalkTo(player, mayor.tr.position + sides[side]);
			Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(mayor.tr.position);
			Level.Hold("AttackK", 1f);
			if (mayor.health == health) side = (side + 1) % 4;
		}
		Level.Seconds(1f);
		// His hat falls where he dies with what he carried: E takes one at a time there; E at the podium shows its speech
		// button, which E pushes.
		Item hat = gc.itemList.Find(i => i.itemName == "MayorHat");
		for (int i = 0; i < 8 && !player.inventory.HasItem("MayorHat"); i++)
		{
			WalkTo(player, hat.tr.position);
			Press(gc, "InteractK");
			Engine.Run(10);
		}
		Assert.True(player.inventory.HasItem("MayorHat"), "player at " + player.tr.position + ", hat at " + hat.tr.position);
		// Back the way the player came: a step down, off the body, across to below the elevator it came out of, then up
		// to the podium.
		WalkTo(player, (Vector2)player.tr.position + new Vector2(0f, -0.4f));
		WalkTo(player, new Vector2(start.x, player.tr.position.y));
		WalkTo(player, gc.objectRealList.Find(o => o.objectName == "Podium").tr.position + new Vector3(0f, -0.64f, 0f));
		Press(gc, "InteractK");
		Engine.Run(30);
		Press(gc, "InteractK");
		Engine.Run(10);
		Assert.NotEqual(0, gc.ending.endingState);
		// The ending's lines go on as the player presses E; then the credits roll, and the stats screen shows.
		for (int i = 0; i < 600 && gc.ending.endingState < 2; i++)
		{
			Press(gc, "InteractK");
			Engine.Run(10);
		}
		RunUntil(20000, () => gc.finishedLevel);
		Level.Seconds(2f);
		// Enter continues.
		for (int i = 0; i < 100 && gc.loadComplete; i++)
		{
			Press(gc, "UISubmit");
			Engine.Run(10);
		}
		RunUntil(3000, () => gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null);
		Assert.Equal("HomeBase", gc.levelType);
		Assert.Equal(0, gc.sessionDataBig.curLevel);
		Assert.False(gc.sessionData.gotData);
		// A new run: the player walks to the elevator, presses E (once: the ending's last press is not kept) and
		// takes a character.
		Engine.Run(30);
		ObjectReal elevator = gc.objectRealList.Find(o => o.objectName == "Elevator" && o.extraVar == 0);
		WalkTo(gc.playerAgent, elevator.tr.position + new Vector3(0f, -0.64f, 0f));
		Press(gc, "InteractK");
		Level.Next("Hobo");
		Assert.Equal("Normal", gc.levelType);
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		// The menu offers no saved run to continue.
		gc = GameStart.ToMainMenu();
		Assert.NotEqual(2, gc.menuGUI.offlineSaveValid);
	}
}
