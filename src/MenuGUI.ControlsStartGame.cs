/*
 * Drives the controls-setup panel and the start or restore of a game from the menu. Changing the
 * player number or controller type rewrites the controller fields and the matching
 * `gc.sessionDataBig` fields, then rebuilds the shown key labels from the Rewired maps of the
 * selected player. A controller-type change also shifts the joystick assignments, saves input and
 * settings data, and may return to the main menu. Starting a game turns the menu's player count,
 * controller and character choices into session data, then loads the between-levels scene or runs
 * a level-end coroutine. `playerNum`, `player1Controller`, `player2Controller` and
 * `gc.sessionDataBig` are the state these methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Rewired;
using UnityEngine.SceneManagement;

public partial class MenuGUI : MonoBehaviour {

	public void SetControlText () {
		// Logs every action in category 0 with both descriptive names; it only writes to the log
		// and does not affect the labels filled in below.
		foreach (InputAction action in ReInput.mapping.ActionsInCategory(0)) {
			Debug.Log(action.positiveDescriptiveName + " - " + action.negativeDescriptiveName + " - " + action.name);
		}

		Transform keyboardControls = controlSetup.transform.Find("KeyboardControls").transform;
		Transform gamepadControls = controlSetup.transform.Find("GamepadControls").transform;

		// Only player 1 can get the keyboard panel; player 2 always gets the gamepad panel,
		// whatever controller is stored for player 2.
		if (playerNum == 1) {
			if (gc.sessionDataBig.player1Controller == "Keyboard") {
				keyboardControls.gameObject.SetActive (true);
				gamepadControls.gameObject.SetActive (false);
			} else {
				keyboardControls.gameObject.SetActive (false);
				gamepadControls.gameObject.SetActive (true);
			}
		} else {
			keyboardControls.gameObject.SetActive (false);
			gamepadControls.gameObject.SetActive (true);
		}
			

		// The branch follows the panel chosen above: keyboard labels for player 1 on keyboard,
		// `rewiredPlayer[0]` gamepad labels for player 1 on gamepad, and `rewiredPlayer[1]`
		// gamepad labels for player 2.
		if (keyboardControls.gameObject.activeSelf) {
			// Each label below takes a fixed index into `AllMaps`, so the labels depend on the
			// order of the element maps in this map; adding or reordering a binding shifts every
			// later label.
			ControllerMap keyboardControlMap = gc.playerControl.rewiredPlayer [0].controllers.maps.GetFirstMapInCategory (ControllerType.Keyboard, 0, "Keyboard");
			List<string> keyNames = new List<string> ();

			// Each ActionElementMap adds one name, so an action bound to two keys fills two slots
			// and moves all later indices.
			foreach (ActionElementMap keyMap in keyboardControlMap.AllMaps) {
				keyNames.Add (keyMap.elementIdentifierName);
			}

			// Keyboard index layout: 0 left, 1 right, 2 down, 3 up, 4–8 item slots 1–5, 9 use
			// health, 10 interact, 11 inventory, 12 quests, 13 stats; a map with fewer than 14
			// entries makes the list index throw.
			keyboardControls.Find ("KeyUp").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [3]);
			keyboardControls.Find ("KeyDown").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [2]);
			keyboardControls.Find ("KeyLeft").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [0]);
			keyboardControls.Find ("KeyRight").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [1]);
			keyboardControls.Find ("KeyInteract").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [10]);
			keyboardControls.Find ("KeyUseHealth").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [9]);
			keyboardControls.Find ("KeyInventory").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [11]);
			keyboardControls.Find ("KeyQuests").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [12]);
			keyboardControls.Find ("KeyStats").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [13]);
			keyboardControls.Find ("KeyItem1").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [4]);
			keyboardControls.Find ("KeyItem2").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [5]);
			keyboardControls.Find ("KeyItem3").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [6]);
			keyboardControls.Find ("KeyItem4").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [7]);
			keyboardControls.Find ("KeyItem5").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [8]);

			// Attack, cancel and select prev/next come from the mouse map instead, as indices 0–3;
			// the list is cleared first so these indices restart at 0.
			ControllerMap keyboardControlMapMenu = gc.playerControl.rewiredPlayer [0].controllers.maps.GetFirstMapInCategory (ControllerType.Mouse, 0, 0);
			keyNames.Clear ();

			foreach (ActionElementMap keyMap in keyboardControlMapMenu.AllMaps) {
				keyNames.Add (keyMap.elementIdentifierName);
			}

			keyboardControls.Find ("KeyAttack").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [0]);
			keyboardControls.Find ("KeyCancel").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [1]);
			keyboardControls.Find ("KeySelectPrev").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [2]);
			keyboardControls.Find ("KeySelectNext").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [3]);
		} else if (playerNum == 1) {
			// The player 1 gamepad map must hold at least 19 entries because index 18 is read;
			// indices 12–16 are not shown anywhere.
			ControllerMap gamepadControlMapPlayer1Game = gc.playerControl.rewiredPlayer [0].controllers.maps.GetFirstMapInCategory (ControllerType.Joystick, 0, 0);
			List<string> keyNames = new List<string> ();

			foreach (ActionElementMap keyMap in gamepadControlMapPlayer1Game.AllMaps) {
				keyNames.Add (keyMap.elementIdentifierName);
			}

			gamepadControls.Find ("KeyAttack").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [18]);
			gamepadControls.Find ("KeyCancel").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [7]);
			gamepadControls.Find ("KeyInteract").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [6]);
			gamepadControls.Find ("KeyUseHealth").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [17]);
			gamepadControls.Find ("KeyInventory").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [8]);
			gamepadControls.Find ("KeyQuests").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [9]);
			gamepadControls.Find ("KeyStats").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [10]);
			gamepadControls.Find ("KeySelectUp").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [0]);
			gamepadControls.Find ("KeySelectDown").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [1]);
			gamepadControls.Find ("KeySelectLeft").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [2]);
			gamepadControls.Find ("KeySelectRight").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [3]);
			gamepadControls.Find ("KeyMenuJ").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [11]);

			gamepadControls.Find ("KeySelectPrev").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [4]);
			gamepadControls.Find ("KeySelectNext").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [5]);
	
		} else {
			// Same index layout as player 1, but read from `rewiredPlayer[1]` with 1 instead of 0
			// as the second argument.
			ControllerMap gamepadControlMapPlayer2Game = gc.playerControl.rewiredPlayer [1].controllers.maps.GetFirstMapInCategory (ControllerType.Joystick, 1, 0);
			List<string> keyNames = new List<string> ();

			foreach (ActionElementMap keyMap in gamepadControlMapPlayer2Game.AllMaps) {
				keyNames.Add (keyMap.elementIdentifierName);
			}

			gamepadControls.Find ("KeyAttack").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [18]);
			gamepadControls.Find ("KeyCancel").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [7]);
			gamepadControls.Find ("KeyInteract").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [6]);
			gamepadControls.Find ("KeyUseHealth").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [17]);
			gamepadControls.Find ("KeyInventory").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [8]);
			gamepadControls.Find ("KeyQuests").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [9]);
			gamepadControls.Find ("KeyStats").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [10]);
			gamepadControls.Find ("KeySelectUp").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [0]);
			gamepadControls.Find ("KeySelectDown").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [1]);
			gamepadControls.Find ("KeySelectLeft").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [2]);
			gamepadControls.Find ("KeySelectRight").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [3]);
			gamepadControls.Find ("KeyMenuJ").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [11]);

			gamepadControls.Find ("KeySelectPrev").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [4]);
			gamepadControls.Find ("KeySelectNext").transform.Find ("Text2").GetComponent<Text> ().text = FixText (keyNames [5]);
		}
			
		// Runs after every branch: clears `changingKey`, hides the screen blocker and resets the
		// instruction text once the labels have been redrawn.
		changingKey = false;
		screenBlocker.SetActive (false);
		MousedOffInstructionText ();
	}

	/// <summary>
	/// Resets nothing itself; it sets `yesNoType` so that the yes/no screen opened next knows which
	/// question to show.
	/// </summary>
	public void PressedResetControls () {
		gc.audioHandler.PlayMust (gc.playerAgent, "OpenMenu");
		yesNoType = "ResetControlsWarning";
		OpenYesNoScreen ();
	}
		
	/// <summary>
	/// Restores default schemes but keeps player 1's current controller type. The third
	/// `ChangeKeys` argument is true here, unlike the false passed when switching type. The labels
	/// are redrawn at the end.
	/// </summary>
	public void ResetControls () {
		if (gc.sessionDataBig.player1Controller == "Keyboard") {
			player1Controller = "Keyboard";
			gc.sessionDataBig.player1Controller = "Keyboard";

			gc.playerControl.ChangeKeys (1, "Keyboard", true);

			// With player 1 on keyboard, player 2's gamepad scheme is built from `xbox1`; the
			// gamepad branch builds it from `xbox2`.
			gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox1);
			gc.playerControl.ChangeKeys (2, "Xbox", true);

		} else {
			player1Controller = "Gamepad";
			gc.sessionDataBig.player1Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox1);


			gc.sessionDataBig.player1Controller = "Gamepad";
			gc.playerControl.ChangeKeys (1, "Xbox", true);

			gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox2);
			gc.playerControl.ChangeKeys (2, "Xbox", true);
		}

		SetControlText ();
	}
		
	/// <summary>
	/// The controller-type buttons are shown only for player 1, which matches
	/// `IncreaseControllerType` changing controllers only when `playerNum` is 1.
	/// </summary>
	public void SetPlayerNumText () {
		controlSetup.transform.Find ("PlayerNumButton").transform.Find ("Text2").GetComponent<Text> ().text = "" + playerNum;

		GameObject button = controlSetup.transform.Find ("ControllerTypeButton").transform.Find ("Button").gameObject;
		GameObject button2 = controlSetup.transform.Find ("ControllerTypeButton").transform.Find ("Button2").gameObject;

		if (playerNum == 1) {
			button.SetActive (true);
			button2.SetActive (true);
		} else {
			button.SetActive (false);
			button2.SetActive (false);
		}
	}

	/// <summary>
	/// Toggles 1↔2; any value other than 1 becomes 1. The three refreshes follow in order: number
	/// label, type label, key labels.
	/// </summary>
	public void PressedIncreasePlayerNum () {
		gc.audioHandler.PlayMust (gc.playerAgent, "MenuMove");
		if (playerNum == 1) {
			playerNum = 2;
		} else {
			playerNum = 1;
		}

		SetPlayerNumText ();
		SetControllerTypeText ();
		SetControlText ();
	}

	public void SetControllerTypeText () {
		// This label is looked up under `controlSetupContent`, while the other controls-setup
		// lookups in this code use `controlSetup`.
		Text controllerTypeText = controlSetupContent.transform.Find ("ControllerTypeButton").transform.Find ("Text2").GetComponent<Text> ();

		if (playerNum == 1) {
			controllerTypeText.text = gc.nameDB.GetName(gc.sessionDataBig.player1Controller, "Interface");
		} else {
			controllerTypeText.text = gc.nameDB.GetName(gc.sessionDataBig.player2Controller, "Interface");
		}
	}

	public void PressedIncreaseControllerType () {
		gc.audioHandler.PlayMust (gc.playerAgent, "MenuMove");
		IncreaseControllerType ();
	}

	public void IncreaseControllerType () {
		Debug.Log ("INCREASE");


		// Once a game has started, or during level editing, the switch is refused with the
		// CantChangeControls notification unless `justChangedControllerType` is set.
		if (gc.sessionDataBig.startedGame || gc.levelEditing) {
			if (!justChangedControllerType) {
				if (gc.levelType == "HomeBase" && !gc.multiplayerMode) {
					notificationType = "CantChangeControls";
					OpenNotification ();
				} else {
					notificationType = "CantChangeControls";
					OpenNotification ();
				}
				return;
			}
		}

		// Only player 1's controller is toggled. For player 2 the slot reset, joystick shift,
		// saves and possible reload below still run.
		if (playerNum == 1) {
			// Keyboard→Gamepad gives both players gamepads, built from `xbox1` and `xbox2`.
			// Gamepad→Keyboard stores player 1's keyboard and gamepad schemes and leaves player 2
			// on a gamepad.
			if (gc.sessionDataBig.player1Controller == "Keyboard") {
				player1Controller = "Gamepad";
				player2Controller = "Gamepad";

				gc.sessionDataBig.player1Controller = "Gamepad";
				gc.sessionDataBig.player2Controller = "Gamepad";

				gc.sessionDataBig.player1Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox1);
				gc.playerControl.ChangeKeys (1, "Xbox", false);

				gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox2);
				gc.playerControl.ChangeKeys (2, "Xbox", false);

			} else {
				player1Controller = "Keyboard";
				player2Controller = "Gamepad";

				gc.sessionDataBig.player1Controller = "Keyboard";
				gc.sessionDataBig.player2Controller = "Gamepad";

				gc.sessionDataBig.player1Keyboard = gc.playerControl.TransferToMyScheme (gc.playerControl.keyboard);
				gc.sessionDataBig.player1Gamepad = gc.playerControl.TransferToMyScheme (gc.playerControl.xbox1);

				gc.playerControl.ChangeKeys (1, "Keyboard", false);
				gc.playerControl.ChangeKeys (2, "Xbox", false);

			} 
		}

		// Clears the hover flag on each direct child that has a MenuButtonHelper, so hover state
		// from before the switch is not carried over.
		foreach (Transform singleSlotParent in controlSetup.transform) {
			if (singleSlotParent.GetComponent<MenuButtonHelper> ()) {
				singleSlotParent.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
			}
		}

		// The joystick assignment list shifts one slot. Example: for keyboard with the tutorial
		// finished, [5,6,7,8,9] becomes [0,5,6,7,8] and the 9 is dropped. For gamepad, [0,5,6,7,8]
		// becomes [5,6,7,8,8] because slot 4 is not rewritten. The list needs at least 5 entries.
		if (player1Controller == "Keyboard") {
			if (gc.sessionDataBig.finishedTutorial) {
				gc.sessionDataBig.joystickAssignments [4] = gc.sessionDataBig.joystickAssignments [3];
				gc.sessionDataBig.joystickAssignments [3] = gc.sessionDataBig.joystickAssignments [2];
				gc.sessionDataBig.joystickAssignments [2] = gc.sessionDataBig.joystickAssignments [1];
				gc.sessionDataBig.joystickAssignments [1] = gc.sessionDataBig.joystickAssignments [0];
				gc.sessionDataBig.joystickAssignments [0] = 0;
			}
		} else {
			gc.sessionDataBig.joystickAssignments [0] = gc.sessionDataBig.joystickAssignments [1];
			gc.sessionDataBig.joystickAssignments [1] = gc.sessionDataBig.joystickAssignments [2];
			gc.sessionDataBig.joystickAssignments [2] = gc.sessionDataBig.joystickAssignments [3];
			gc.sessionDataBig.joystickAssignments [3] = gc.sessionDataBig.joystickAssignments [4];
		}

		// The flag is true only while `SetInGameControllers` runs, so that call can tell a
		// keyboard/gamepad switch from its other callers.
		gc.playerControl.changingKeyboardGamepad = true;
		gc.playerControl.SetInGameControllers ();
		gc.playerControl.changingKeyboardGamepad = false;
			
		SetInstructionText ();
		SetControllerTypeText ();

		// Persists the Rewired mappings through its user data store, then writes the settings and
		// tech-settings files.
		ReInput.userDataStore.Save ();

		gc.saveLoad.SaveSettings ();
		gc.saveLoad.SaveTechSettings ();
		// Returns to the main menu only if the tutorial is finished or this is the free version,
		// the current level is not HomeBase, and this is not the first startup.
		if (gc.sessionDataBig.finishedTutorial || gc.freeVersion) {
			if (gc.levelType != "HomeBase") {
				if (!firstStartup) {
					StartCoroutine(ChangeControllerTypeReload ());
				}
			}
		}
	}

	/// <summary>
	/// Waits one frame, then quits to the main menu with an empty reason string.
	/// </summary>
	IEnumerator JustCreatedTechSettingsReload () {
		yield return null;
		gc.loadLevel.QuitToMainMenu ("");
	}

	/// <summary>
	/// The one-frame wait lets the rest of the current frame finish before quitting to the main
	/// menu with the "ChangedControllerType" reason.
	/// </summary>
	IEnumerator ChangeControllerTypeReload () {
		yield return null;
		gc.loadLevel.QuitToMainMenu ("ChangedControllerType");
	}

	public void PressedCharSelected (string charName) {
		newCharacter = charName;

		characterSelectText1.text = newCharacter;
	}

	/// <summary>
	/// Ignored while player 2 has no controller, so the player 2 character text stays as it is.
	/// </summary>
	public void PressedCharSelected2 (string charName) {
		if (player2Controller != "None") {
			newCharacter2 = charName;

			characterSelectText2.text = newCharacter2;
		}
	}

	/// <summary>
	/// The parameter hides the `playerNum` field. Player 2 cycles None → the type player 1 isn't
	/// using → None. Toggling player 1 swaps player 2 when both would share a type. Example: P1
	/// Keyboard, P2 Gamepad becomes P1 Gamepad, P2 Keyboard.
	/// </summary>
	public void PressedControllerSelect (int playerNum) {
		if (playerNum == 2) {
			if (player2Controller == "None" && player1Controller == "Keyboard") {
				player2Controller = "Gamepad";
			} else if (player2Controller == "None" && player1Controller == "Gamepad") {
				player2Controller = "Keyboard";
			} else if (player2Controller != "None") {
				player2Controller = "None";
			}
		} else if (playerNum == 1) {
			if (player1Controller == "Keyboard") {
				player1Controller = "Gamepad";

				if (player2Controller == "Gamepad") {
					player2Controller = "Keyboard";
				}
			} else if (player1Controller == "Gamepad") {
				player1Controller = "Keyboard";

				if (player2Controller == "Keyboard") {
					player2Controller = "Gamepad";
				}
			}
		}

		controllerSelectText1.text = gc.nameDB.GetName(player1Controller, "Interface");
		controllerSelectText2.text = gc.nameDB.GetName(player2Controller, "Interface");

		// With no player 2, the character slot shows the localized "None" instead of the
		// remembered character.
		if (player2Controller == "None") {
			characterSelectText2.text = gc.nameDB.GetName("None", "Interface");
		} else {
			characterSelectText2.text = newCharacter2;
		}
	}

	/// <summary>
	/// Cycles Full → Med → None → Full; any other stored value stays unchanged.
	/// </summary>
	public void PressedLightingSelect () {
		if (lightingType == "Full") {
			lightingType = "Med";
		} else if (lightingType == "Med") {
			lightingType = "None";
		} else if (lightingType == "None") {
			lightingType = "Full";
		}

		lightingSelectText.text = gc.nameDB.GetName(lightingType, "Interface");
	}

	/// <summary>
	/// Records the game type, opens character select with the quick-start chunk-pack key, then
	/// hides the game-type panel.
	/// </summary>
	public void PressedGameTypeQuick () {
		gameTypeChunkPacks = "Quick";
		OpenCharSelect ("QuickStartCustomChunks", curCampaignData, curChunkPackData);
		gameTypeSelect.SetActive (false);
	}

	public void PressedGameTypeHomeBase () {
		gameTypeChunkPacks = "HomeBase";
		OpenCharSelect ("HomeBaseCustomChunks", curCampaignData, curChunkPackData);
		gameTypeSelect.SetActive (false);
	}
		
	public void PressedStartGame (int numPlayers) {
		// With `noSceneChangeMainMenu` set, the offline coroutine handles the start and none of
		// the setup below runs.
		if (gc.noSceneChangeMainMenu) {
			StartCoroutine (PressedStartOfflineButton (numPlayers));
		} else {



			if (!firstStartup && gc.sessionDataBig.finishedTutorial) {
				gc.audioHandler.PlayMust (gc.playerAgent, "OpenMenu");
			}

			if (numPlayers == 2) {
				// The split-screen check looks at the camera aspect ratio. For example, 1920×1080
				// gives 1.78 and passes, while 1024×768 gives 1.33 and fails. A failing aspect
				// asks for confirmation unless `okWithNoSplitScreen` is already set.
				if (gc.cameraScript.GetComponent<Camera> ().aspect < 1.7f || gc.cameraScript.GetComponent<Camera> ().aspect > 1.8f) {
					if (gc.sessionDataBig.splitScreenMode == "FullAndSplit" || gc.sessionDataBig.splitScreenMode == "Split") {
						if (!okWithNoSplitScreen) {
							yesNoType = "CantDoSplitScreen";
							OpenYesNoScreen ();
							return;
						}
					}
				}
			}

			if (numPlayers >= 3) {
				if (gc.cameraScript.GetComponent<Camera> ().aspect < 1.7f || gc.cameraScript.GetComponent<Camera> ().aspect > 1.8f) {
					if (gc.sessionDataBig.splitScreenModeFourPlayer == "Split" && !okWithNoSplitScreen) {
						yesNoType = "CantDoSplitScreen";
						OpenYesNoScreen ();
						return;
					}
				}
			}

			// 1 player sets neither mode, 2 sets coop, and 3 or more set four-player; 0 or a
			// negative count keeps the previous flags.
			if (numPlayers == 1) {
				coopMode = false;
				fourPlayerMode = false;
			} else if (numPlayers == 2) {
				coopMode = true;
				fourPlayerMode = false;
			} else if (numPlayers > 2) {
				coopMode = false;
				fourPlayerMode = true;
			}

			// In demo mode, `fourPlayerMode` is forced true and player 1 to Gamepad after either
			// branch. Only `coopMode` and, when not started, `threePlayer` keep what the branch
			// wrote.
			if (gc.demoMode) {
				if (gc.sessionDataBig.startedGame) {
					gc.sessionDataBig.coopMode = coopMode;
					gc.sessionDataBig.fourPlayerMode = fourPlayerMode;
				} else {
					gc.sessionDataBig.coopMode = false;
					gc.sessionDataBig.fourPlayerMode = false;
					gc.sessionDataBig.threePlayer = false;

					gc.sessionDataBig.player1Controller = "Keyboard";
				}

				gc.sessionDataBig.fourPlayerMode = true;
				gc.sessionDataBig.player1Controller = "Gamepad";

				gc.sessionDataBig.startedGame = true;
				gc.sessionDataBig.nextLevelType = "HomeBase";

				transform.Find ("BlackScreen").GetComponent<CanvasGroup> ().alpha = 1;
				transform.Find ("BlackScreen").GetComponent<CanvasGroup> ().blocksRaycasts = true;

				if (gc.sessionData != null) {
					Destroy (gc.sessionData.gameObject);
				}

				gc.sessionDataBig.curLevel = 0;
				Debug.Log ("CURLEVEL_4: " + gc.sessionDataBig.curLevel);
				gc.sessionDataBig.curLevelEndless = 0;
				gc.sessionDataBig.curLevelActual = 0;

				// The first demo start goes to the Attract level with two gamepads;
				// `passedAttract` then sends later starts to HomeBase.
				if (!gc.sessionDataBig.passedAttract) {
					gc.sessionDataBig.player1Controller = "Gamepad";
					gc.sessionDataBig.player2Controller = "Gamepad";
					gc.sessionDataBig.nextLevelType = "Attract";
					gc.sessionDataBig.passedAttract = true;
				}

				gc.mainGUI.proTip = gc.mainGUI.transform.Find ("ProTip").GetComponent<ProTip> ();

				// Already in Attract: the game is restarted. Otherwise the level-end pro-tip
				// coroutine runs on `gc`, so it is not tied to this menu's lifetime.
				if (gc.levelType == "Attract") {
					gc.loadLevel.RestartGame (1);
				} else {
					gc.StartCoroutine (gc.mainGUI.proTip.SetProTipLevelEnd ());
				}
			} else {
				// Debug shortcut for a single keyboard player in a game not yet started: the
				// player agent is transformed in place and the menus close, with no scene load.
				if ((gc.debugMode && !gc.sessionDataBig.startedGame) && (!this.coopMode && player1Controller == "Keyboard") && !fourPlayerMode) {
					gc.playerControl.pressedMenu [0] = true;
					gc.sessionDataBig.startedGame = true;

					gc.sessionDataBig.player1Controller = player1Controller;
					gc.sessionDataBig.player2Controller = player2Controller;

					gc.spawnerMain.TransformAgent (gc.playerAgent, newCharacter);

					CloseCharSelect ();
					CloseMainMenu ();
				} else {
					// In the normal path `startedGame` is set before the session fields are
					// filled; `threePlayer` is set only when exactly 3 players start.
					gc.sessionDataBig.startedGame = true;

					gc.sessionDataBig.coopMode = this.coopMode;	
					gc.sessionDataBig.fourPlayerMode = fourPlayerMode;

					if (numPlayers == 3) {
						gc.sessionDataBig.threePlayer = true;
					}

					// A daily run skips HomeBase and starts at level 1 on all three level
					// counters. Other runs go to HomeBase, or to Tutorial from the tutorial
					// character screen.
					if (gc.sessionDataBig.dailyRun) {
						gc.sessionDataBig.nextLevelType = "Normal";
						gc.sessionDataBig.curLevel = 1;
						Debug.Log ("CURLEVEL_18: " + gc.sessionDataBig.curLevel);
						gc.sessionDataBig.curLevelEndless = 1;
						gc.sessionDataBig.curLevelActual = 1;
					} else {
						gc.sessionDataBig.nextLevelType = "HomeBase";

						if (charSelectType == "Tutorial") {
							gc.sessionDataBig.mustSelectCharacter = false;
							gc.sessionDataBig.nextLevelType = "Tutorial";
						} else if (charSelectType.Contains ("HomeBase")) {
							gc.sessionDataBig.mustSelectCharacter = false;
						} else {
							gc.sessionDataBig.mustSelectCharacter = true;
						}
						// Default characters for all four slots are written for every non-daily
						// start, whatever was picked on the character screen.
						gc.sessionDataBig.newCharacter = "Hobo";
						gc.sessionDataBig.newCharacter2 = "Soldier";
						gc.sessionDataBig.newCharacter3 = "Gangbanger";
						gc.sessionDataBig.newCharacter4 = "Thief";
					}

					// Player 2's controller is stored as Gamepad regardless of the menu selection.
					gc.sessionDataBig.player2Controller = "Gamepad";

					blackScreen.GetComponent<CanvasGroup> ().alpha = 1;
					blackScreen.GetComponent<CanvasGroup> ().blocksRaycasts = true;

					// Destroys the existing per-level session object, if any, before the session
					// is reset and the next scene loads.
					if (gc.sessionData != null) {
						Destroy (gc.sessionData.gameObject);
					}
						
					gc.sessionDataBig.generatingFloorText = "";
					gc.sessionDataBig.ResetCharacterLooks ();

					gc.saveGame.Invalidate (false);

					// If a UWP network manager exists, it is destroyed and its static reference
					// cleared. A daily run then uses the pro-tip coroutine instead of loading
					// BetweenLevels.
					if (NetworkManagerUWP.networkManagerUWP != null) {
						Destroy (NetworkManagerUWP.networkManagerUWP.gameObject);
						NetworkManagerUWP.networkManagerUWP = null;

						if (gc.sessionDataBig.dailyRun) {
							gc.StartCoroutine (gc.mainGUI.transform.Find ("ProTip").GetComponent<ProTip> ().SetProTipLevelEnd ());
						} else {
							gc.loadLevel.LoadScene ("BetweenLevels");
						}
					} else {
						gc.loadLevel.LoadScene ("BetweenLevels");
					}
				}
			}
		}
	}

	public void RestoreGame () {
		// Set first so that the offline path sees the restore as well.
		gc.sessionDataBig.restoringGame = true;

		if (gc.noSceneChangeMainMenu) {
			StartCoroutine (PressedStartOfflineButton (-1));
		} else {
			gc.saveGame.Load (false, false);

			blackScreen.GetComponent<CanvasGroup> ().alpha = 1;
			blackScreen.GetComponent<CanvasGroup> ().blocksRaycasts = true;

			gc.sessionDataBig.generatingFloorText = "";

			StartCoroutine (RestoreGame2 ());
		}
	}

	/// <summary>
	/// On console, UWP or GDK builds this waits one frame at a time until the save reports
	/// `loadedGame`; on other builds it continues at once. The flag is then reset to false for the
	/// next load. `gc.sessionData` must be non-null at this point.
	/// </summary>
	IEnumerator RestoreGame2 () {

		while ((gc.consoleVersion || gc.usingUWP || gc.usingGDK) && !gc.saveGame.loadedGame) {
			yield return null;
		}


		gc.saveGame.loadedGame = false;

		gc.sessionDataBig.nextLevelType = "Normal";
		gc.sessionData.gotData = true;

		// The level counter is increased before `startedGame` is set, and the level-end coroutine
		// then runs on `gc`.
		gc.loadLevel.IncreaseLevel ();

		gc.sessionDataBig.startedGame = true;

		if (NetworkManagerUWP.networkManagerUWP != null) {
			Destroy (NetworkManagerUWP.networkManagerUWP.gameObject);
			NetworkManagerUWP.networkManagerUWP = null;
		}

		gc.StartCoroutine (gc.mainGUI.transform.Find ("ProTip").GetComponent<ProTip> ().SetProTipLevelEnd ());
	}
}
