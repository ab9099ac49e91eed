using System.Linq;
using UnityEngine;
using Xunit;

// A thrown grenade and its blast, and the game over of a solo run: level 1 as a Soldier (who starts with grenades in hand), by keys and the pointer.
public class BlastAndGameOverTests
{
	static Agent Soldier()
	{
		Level.Start();
		// On a set seed (as the seed menu sets it): the level's agents, who may come to fight, are the same each time.
		Level.gc.sessionDataBig.userSetSeed = "GRENADE";
		Agent player = Level.Next("Soldier");
		Engine.Run(2);
		Level.Hold("MoveDownK", 0.5f);
		Level.Seconds(1f);
		Assert.Equal("Grenade", player.inventory.equippedWeapon.invItemName);
		return player;
	}

	// A grenade thrown at a spot: the pointer there, the attack key pressed.
	static void Throw(Agent player, Vector3 at)
	{
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(at);
		Level.Hold("AttackK", 0.1f);
	}

	// The pointer far to the right (the camera's helper leads the player towards it); the grenade flies its range (4 units), and
	// its blast there hurts the NPC beside it, not the thrower 4 units away nor an NPC 2.5 units off.
	[Fact]
	public void AThrownGrenadeFliesItsRangeAndItsBlastHurtsOnlyTheAgentsNearIt()
	{
		Agent player = Soldier();
		Vector3 start = player.tr.position;
		Agent near = Level.Spawn("Hobo", new Vector2(4f, 1.1f));
		Agent far = Level.Spawn("Hobo", new Vector2(4f, -2.5f));
		float nearHealth = near.health, farHealth = far.health, playerHealth = player.health;
		Throw(player, start + new Vector3(6f, 0f, 0f));
		Item grenade = Level.gc.itemList.Single(i => i.itemName == "Grenade");
		Vector3 landed = grenade.tr.position;
		for (int i = 0; i < 120 && Level.gc.explosionList.Count == 0; i++)
		{
			landed = grenade.tr.position;
			Engine.Step();
		}
		Assert.InRange(landed.x - start.x, 3.7f, 4.3f);
		Level.Seconds(1f);
		Assert.True(near.health < nearHealth, "near " + near.health);
		Assert.Equal(farHealth, far.health);
		Assert.Equal(playerHealth, player.health);
	}

	// The game-over notice, then Enter: the character select opens, a click on a character shows it, a second takes it, and
	// a new run starts on its first level with that character, its special ability shown, with no exception.
	static void WaitForGameOverAndStartANewRun(GameController gc, string character, string ability)
	{
		Assert.Empty(Level.Logged(LogType.Exception, () =>
		{
			for (int i = 0; i < 600 && !gc.mainGUI.questNotification.deathAnimationComplete; i++) Engine.Step();
			Assert.True(gc.mainGUI.questNotification.gameIsOver && gc.mainGUI.questNotification.deathAnimationComplete);
			Level.Hold("UISubmit", 0.1f);
			Assert.True(gc.mainGUI.openedCharacterSelect);
			Level.Accept(RunStepsTests.CharacterSlot(gc, character));
			Level.Seconds(1f);
		}));
		Agent player = gc.playerAgent;
		Assert.Equal(ability, player.inventory.equippedSpecialAbility.invItemName);
		Assert.NotNull(player.inventory.buffDisplay.specialAbilitySlot);
		Assert.False(gc.mainGUI.questNotification.gameIsOver);
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.Equal("Normal", gc.levelType);
		Assert.Equal(character, player.agentName);
		Assert.True(!player.dead && player.health > 0);
	}

	// Grenades thrown at the player's own feet until the player is dead.
	[Fact]
	public void APlayerKilledInASoloRunSeesTheGameOverAndEnterStartsANewRun()
	{
		Agent player = Soldier();
		for (int i = 0; i < 5 && !player.dead; i++)
		{
			Throw(player, player.tr.position + new Vector3(0.3f, 0f, 0f));
			Level.Seconds(2f);
		}
		Assert.True(player.dead);
		WaitForGameOverAndStartANewRun(Level.gc, "Doctor", "ChloroformHankie");
	}

	// The in-game menu's key opens it; its End Game button (StartNewGame, MenuGUI.SelectButton) and Yes end the game.
	[Fact]
	public void EndGameInTheInGameMenuEndsTheRunAndEnterStartsANewRun()
	{
		Agent player = Level.Playable();
		GameController gc = Level.gc;
		ScreensTests.Press("Menu");
		Assert.True(gc.menuGUI.onMenu);
		ScreensTests.Click(gc.menuGUI.PressedRestartGame);
		ScreensTests.Click(gc.menuGUI.PressedYesButton);
		Assert.True(player.dead);
		WaitForGameOverAndStartANewRun(gc, "Thief", "StealingGlove");
	}
}
