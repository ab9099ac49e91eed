/*
 * Checks the Rewired maps that a fresh start sets up: every action name in the two lists must have
 * a key on player 1's keyboard or mouse maps or a button on player 2's gamepad map. It also checks
 * that a keyboard key remapped through the control setup menu is still bound after a restart while
 * the other actions keep their keys.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

public class KeyBindingTests
{
	// The actions the game reads from Rewired: player 1 on the keyboard and mouse, the other players on gamepads.
	static readonly string[] KeyboardActions = ("MoveLeftK MoveRightK MoveDownK MoveUpK Item1K Item2K Item3K Item4K Item5K UseHealthK InteractK InventoryK QuestsK StatsK"
		+ " AttackK SpecialAbilityK CancelK SelectPrevK SelectNextK ModifierK ExtraInfo TeleportToObjective ChatK ChatAK Interact UISubmit UISubmit2 UICancel UIExtra UIExtra2 UIPageUp UIPageDown").Split(' ');
	static readonly string[] GamepadActions = ("SelectUpJ SelectDownJ SelectLeftJ SelectRightJ SelectPrevJ SelectNextJ InteractJ CancelJ InventoryJ QuestsJ StatsJ MenuJJ SpecialAbilityJ"
		+ " MenuUpJ MenuDownJ MenuLeftJ MenuRightJ UseHealthJ AttackJ Item1J Item2J Item3J Item4J Item5J ChatAJ NextLevel UISubmit UISubmit2 UICancel UIExtra UIExtra2 UIPageUp UIPageDown"
		+ " MoveXJ MoveYJ AimXJ AimYJ AttackTriggerJ LeftTrigger UIHorizontal2 UIVertical2").Split(' ');

	static ControllerMap KeyboardMap(GameController gc)
	{
		return gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
	}

	[Fact]
	public void EveryActionTheGameReadsHasAKeyOrButton()
	{
		GameController gc = SaveFiles.FirstStart();
		Player.ControllerHelper.MapHelper maps = gc.playerControl.rewiredPlayer[0].controllers.maps;
		// An action passes if any of the three maps has an element for it: the keyboard map, the
		// mouse map in the Keyboard category, or the mouse map in category 0.
		ControllerMap[] keyboardAndMouse = { KeyboardMap(gc), maps.GetFirstMapInCategory(ControllerType.Mouse, 0, "Keyboard"), maps.GetFirstMapInCategory(ControllerType.Mouse, 0, 0) };
		foreach (string action in KeyboardActions)
			Assert.True(keyboardAndMouse.Any(m => m.GetFirstElementMapWithAction(action) != null), action + " has no key");
		// Gamepad actions are looked up on rewiredPlayer[1], the second player, not the first.
		ControllerMap gamepad = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
		foreach (string action in GamepadActions)
			Assert.True(gamepad.GetFirstElementMapWithAction(action) != null, action + " has no button");
	}

	[Fact]
	public void AKeyChangedInTheControlSetupIsBoundAfterARestart()
	{
		GameController gc = SaveFiles.FirstStart();
		Engine.Run(400);
		MenuGUI menu = gc.menuGUI;
		Assert.Equal("E", KeyboardMap(gc).GetFirstButtonMapWithAction("InteractK").elementIdentifierName);
		menu.PressedSettings();
		menu.PressedControlSetup();
		menu.PressedControlSetup2();
		// Moves InteractK on player 1's keyboard map from E to F; closing the setup before Settle
		// is expected to have saved the change.
		menu.controlMapper.Remap(gc.playerControl.rewiredPlayer[0], ControllerType.Keyboard, 0, "Keyboard", "InteractK", "F");
		menu.CloseControlSetup2();
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Engine.Run(400);
		Assert.Equal("F", KeyboardMap(gc).GetFirstButtonMapWithAction("InteractK").elementIdentifierName);
		// Interact, a separate action also bound to E, must keep its key, so only InteractK moves.
		Assert.Equal("E", KeyboardMap(gc).GetFirstButtonMapWithAction("Interact").elementIdentifierName);
	}
}
