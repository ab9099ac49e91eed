using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour {

	// Direction the sticks read on the last navigation pass, so a held stick moves once.
	private string gamepadNavigationDir = "None";

	// Frame of the last navigation pass; MenuGUI and CharacterCreation may both ask in one frame.
	private int gamepadNavigationFrame = -1;

	/// <summary>
	/// OK on a notification: closes it and returns to the entry that was selected before.
	/// </summary>
	public void PressedOKButton() {
		gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
		CloseNotification();
	}

	/// <summary>
	/// No on a yes/no prompt. An open character-creation prompt is closed first, as in
	/// PressedYesButton; otherwise the yes/no screen closes, which also undoes a resolution change
	/// that was not confirmed.
	/// </summary>
	public void PressedNoButton() {
		gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
		if (gc.mainGUI.openedCharacterCreation) {
			if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf) {
				gc.mainGUI.characterCreationScript.CloseDeletePrompt();
			} else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf) {
				gc.mainGUI.characterCreationScript.CloseSavePrompt();
			} else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf) {
				gc.mainGUI.characterCreationScript.CloseClearCharacterPrompt();
			} else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf) {
				gc.mainGUI.characterCreationScript.CloseCancelPrompt();
			}
			return;
		}
		CloseYesNoScreen();
	}

	/// <summary>
	/// Declines the multiplayer beta offer and closes its notification.
	/// </summary>
	public void PressedNoThanksButton() {
		gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
		CloseMultBetaNotification();
	}

	/// <summary>
	/// Steers the highlighted entry with a gamepad: a new stick or d-pad direction from any
	/// player moves the selection one step (SelectUp, SelectDown, SelectLeft, SelectRight), and
	/// UISubmit presses it (SelectButton). Player 1 submits this way only on a gamepad, since the
	/// keyboard and mouse press the buttons themselves. It acts only while a menu or character
	/// creation is open, and not while the control mapper or the virtual keyboard has the input.
	/// </summary>
	public void GamepadNavigation() {
		if (gamepadNavigationFrame == Time.frameCount) {
			return;
		}
		gamepadNavigationFrame = Time.frameCount;
		// Only an open menu or character creation is steered; in play the sticks move the agent.
		if ((!onMenu && !gc.mainGUI.openedCharacterCreation) || curSelected == null || gc.playerAgent == null || accessingVirtualKeyboard || controlMapper.isOpen || controlMapper2.isOpen) {
			gamepadNavigationDir = "None";
			return;
		}
		string dir = "None";
		bool submit = false;
		for (int i = 0; i < 4; i++) {
			if (dir == "None") {
				dir = gc.playerControl.GetAnalogNEWS(i + 1);
			}
			if (i == 0 && gc.playerAgent.controllerType == "Keyboard") {
				continue;
			}
			if (gc.playerControl.rewiredPlayer[i].GetButtonDown("UISubmit")) {
				submit = true;
			}
		}
		if (dir != gamepadNavigationDir) {
			gamepadNavigationDir = dir;
			if (dir == "N") {
				SelectUp();
			} else if (dir == "S") {
				SelectDown();
			} else if (dir == "W") {
				SelectLeft();
			} else if (dir == "E") {
				SelectRight();
			}
		}
		if (submit && curSelected != null) {
			SelectButton();
		}
	}
}
