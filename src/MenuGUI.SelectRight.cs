/*
 * Handles a "right" input in the menus by looking at the name of the selected control and choosing
 * one of three responses: step that option's value up, move focus to a neighbouring control, or
 * change a character-creation appearance or stat. The method reads the shared curSelected field
 * and, in some cases, assigns a new control to it, so later input starts from the new selection.
 * The game controller gc supplies the platform flags, the audio handler and mainGUI's character
 * creation script.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Dispatches on the GameObject name of curSelected, which must match a case label exactly,
	/// including case. A selected control whose name is not listed gets no response, because there
	/// is no default branch. Renaming a button in the scene without changing its label here makes
	/// right presses on it do nothing.
	/// </summary>
	public void SelectRight()
	{
		// Most option cases only call their PressedIncrease handler and play no sound here, while
		// PlayerNumButton and YesButton play "MenuMove" themselves.
		switch (curSelected.name)
		{
			case "LevelHostButton":						PressedIncreaseLevelHost();					break;
			case "LevelLANButton":						PressedIncreaseLevelLAN();					break;
			case "PlayerLimitButton":					PressedIncreasePlayerLimit();				break;
			case "FilterButton":						PressedIncreaseFilter();					break;
			// The specific multiplayer filter only steps when none of the three flags usingUWP,
			// usingGDK and usingUNetMatchmaking is set. If any of them is true, the right press on
			// this control is ignored.
			case "MultFilterSpecific":					if (!gc.usingUWP && !gc.usingGDK && !gc.usingUNetMatchmaking) { PressedIncreaseMultFilterSpecific(); } break;
			case "RegionButton":						PressedIncreaseRegion();					break;
			case "ResolutionButton":					PressedIncreaseResolution();				break;
			case "FullScreenButton":					PressedIncreaseFullScreen();				break;
			case "MonitorNumButton":					PressedIncreaseMonitorNum();				break;
			case "LightingButton":						PressedIncreaseLightingType();				break;
			case "VSyncButton":							PressedIncreaseVSync();						break;
			case "SoftwareCursorButton":				PressedIncreaseSoftwareCursor();			break;
			case "MusicVolumeButton":					PressedIncreaseMusicVolume();				break;
			case "SFXVolumeButton":						PressedIncreaseSFXVolume();					break;
			case "SoundWhenUnfocusedButton":			PressedIncreaseSoundWhenUnfocused();		break;
			case "ScreenShakeButton":					PressedIncreaseScreenShake();				break;
			case "FreezeFrameButton":					PressedIncreaseFreezeFrame();				break;
			case "BloodButton":							PressedIncreaseBloodType();					break;
			case "AlienFXButton":						PressedIncreaseAlienFX();					break;
			case "FontSelectionButton":					PressedIncreaseFontSelection();				break;
			case "EndLevelTimerButton":					PressedIncreaseEndLevelTimer();				break;
			case "CoopCameraButton":					PressedIncrease2PlayerCamera();				break;
			case "FourPlayerCameraButton":				PressedIncrease4PlayerCamera();				break;
			case "DamageNumbersButton":					PressedIncreaseDamageNumbers();				break;
			case "ObjectGlowButton":					PressedIncreaseObjectGlow();				break;
			case "ShowPlayerIdentifierButton":			PressedIncreaseShowPlayerIdentifier();		break;
			case "ShowNPCIdentifierButton":				PressedIncreaseShowNPCIdentifier();			break;
			case "TimerOnButton":						PressedIncreaseTimerOn();					break;
			case "ProfanityFilterButton":				PressedIncreaseProfanityFilter();			break;
			case "MinimapButton":						PressedIncreaseMinimap();					break;
			case "AutoAimButton":						PressedIncreaseAutoAim();					break;
			case "AutoSortInventoryButton":				PressedIncreaseAutoSortInventory();			break;
			case "AutoEquipWeaponsButton":				PressedIncreaseAutoEquipWeapons();			break;
			case "PvpButton":							PressedIncreasePvp();						break;
			case "SlowMotionMenus1PButton":				PressedIncreaseSlowMotionMenus();			break;
			case "SlowMotionCinematic1PButton":			PressedIncreaseSlowMotionCinematic();		break;
			case "ChangeSaveSlotButton":				PressedIncreaseSaveSlot();					break;
			// Clears the mouse-entered mark on the button losing focus before focus moves, so the
			// old slot does not keep that mark once the selection has moved away from it.
			case "YesButton":	curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
								// When character creation is open, the No button is searched for
								// inside whichever of its prompts is showing instead of the
								// general yes/no screen.
								if (gc.mainGUI.openedCharacterCreation)
								{
									// The prompts are checked in a fixed order: delete, save,
									// clear character, cancel. Only the first active one is used,
									// so if two were active the delete prompt would win. If none
									// is active, curSelected stays on YesButton, but the move
									// sound below still plays.
									if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
									{
										curSelected = gc.mainGUI.characterCreationScript.deletePrompt.Find("NoButton").GetComponent<Selectable>();
									}
									else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
									{
										curSelected = gc.mainGUI.characterCreationScript.savePrompt.Find("NoButton").GetComponent<Selectable>();
									}
									else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
									{
										curSelected = gc.mainGUI.characterCreationScript.clearCharacterPrompt.Find("NoButton").GetComponent<Selectable>();
									}
									else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
									{
										curSelected = gc.mainGUI.characterCreationScript.cancelPrompt.Find("NoButton").GetComponent<Selectable>();
									}
								}
								else
								{
									// Outside character creation, focus moves to the child named
									// "NoButton" under yesNoScreen.
									curSelected = yesNoScreen.transform.Find("NoButton").GetComponent<Selectable>();
								}
								// The sound plays in both branches, including the case where no
								// prompt was found and focus did not move.
								gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								break;
			// This option is the only increase case that also plays the menu move sound from here.
			case "PlayerNumButton":						PressedIncreasePlayerNum();
														gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
														break;
			case "ControllerTypeButton":				PressedIncreaseControllerType();			break;
			case "TrackpadModeButton":					PressedIncreaseTrackpadMode();              break;
			case "ChunkPackModeButton":					PressedIncreaseChunkPackMode();             break;
			case "CameraSpeedKeyboardButton":			PressedIncreaseCameraSpeedKeyboard();       break;
			case "CameraSpeedG1Button":					PressedIncreaseCameraSpeedG1();             break;
			case "CameraSpeedG2Button":					PressedIncreaseCameraSpeedG2();             break;
			case "CameraSpeedG3Button":					PressedIncreaseCameraSpeedG3();             break;
			case "CameraSpeedG4Button":					PressedIncreaseCameraSpeedG4();             break;
			case "VibrationG1Button":					PressedIncreaseVibrationG1();				break;
			case "VibrationG2Button":					PressedIncreaseVibrationG2();				break;
			case "VibrationG3Button":					PressedIncreaseVibrationG3();				break;
			case "VibrationG4Button":					PressedIncreaseVibrationG4();				break;
			case "ButtonImagesG1Button":				PressedIncreaseButtonImagesG1();			break;
			case "ButtonImagesG2Button":				PressedIncreaseButtonImagesG2();			break;
			case "ButtonImagesG3Button":				PressedIncreaseButtonImagesG3();			break;
			case "ButtonImagesG4Button":				PressedIncreaseButtonImagesG4();			break;
			case "TwitchOnButton":						PressedIncreaseTwitchOn();					break;
			case "TwitchVoteDurationButton":			PressedIncreaseTwitchVoteDuration();		break;
			case "TwitchTraitsButton":					PressedIncreaseTwitchTraits();				break;
			case "TwitchLevelFeelingsButton":			PressedIncreaseTwitchLevelFeelings();		break;
			case "TwitchRewardsButton":					PressedIncreaseTwitchRewards();				break;
			case "FanTranslationsOnButton":				PressedIncreaseFanTranslationsOn();			break;
			// The key rebinding cases pair each keyboard action entry with a gamepad entry under
			// "GamepadControls": Attack with Up, Cancel with Down, Interact with Left, UseHealth
			// with Right, Inventory with Next, Quests with Prev, and Stats with MenuJ. Right
			// therefore jumps across columns instead of changing a value. Each case first clears
			// the mouse-entered mark on the old slot.
			case "KeyAttack":							curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														// The new selection is found by child names, so
														// these lookups depend on the GamepadControls
														// hierarchy keeping exactly these names.
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectUp").GetComponent<Selectable>();
														break;
			case "KeyCancel":							curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectDown").GetComponent<Selectable>();
														break;
			case "KeyInteract":							curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectLeft").GetComponent<Selectable>();
														break;
			case "KeyUseHealth":						curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectRight").GetComponent<Selectable>();
														break;
			case "KeyInventory":						curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectNext").GetComponent<Selectable>();
														break;
			case "KeyQuests":							curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectPrev").GetComponent<Selectable>();
														break;
			case "KeyStats":							curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
														curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyMenuJ").GetComponent<Selectable>();
														break;
			// The appearance cases pass their own label as the argument, so the GameObject name
			// and the key that IncreaseAppearance receives are the same string. For example,
			// selecting "HairColor" calls IncreaseAppearance("HairColor").
			case "BodyType":							gc.mainGUI.characterCreationScript.IncreaseAppearance("BodyType");				break;
			case "BodyColor":							gc.mainGUI.characterCreationScript.IncreaseAppearance("BodyColor");				break;
			case "HairType":							gc.mainGUI.characterCreationScript.IncreaseAppearance("HairType");				break;
			case "HairColor":							gc.mainGUI.characterCreationScript.IncreaseAppearance("HairColor");				break;
			case "FacialHair":							gc.mainGUI.characterCreationScript.IncreaseAppearance("FacialHair");				break;
			case "SkinColor":							gc.mainGUI.characterCreationScript.IncreaseAppearance("SkinColor");				break;
			case "LegsColor":							gc.mainGUI.characterCreationScript.IncreaseAppearance("LegsColor");				break;
			case "EyesType":							gc.mainGUI.characterCreationScript.IncreaseAppearance("EyesType");				break;
			case "EyesColor":							gc.mainGUI.characterCreationScript.IncreaseAppearance("EyesColor");				break;
			case "StartingHeadPiece":					gc.mainGUI.characterCreationScript.IncreaseAppearance("StartingHeadPiece");		break;
			// Randomize is sent through IncreaseAppearance like a normal appearance field, so
			// pressing right on it uses the same entry point as stepping one value.
			case "Randomize":							gc.mainGUI.characterCreationScript.IncreaseAppearance("Randomize");				break;
			// The four stat cases likewise forward their label to IncreaseStat. For example,
			// selecting "Speed" calls IncreaseStat("Speed").
			case "Endurance":							gc.mainGUI.characterCreationScript.IncreaseStat("Endurance");					break;
			case "Strength":							gc.mainGUI.characterCreationScript.IncreaseStat("Strength");					break;
			case "Accuracy":							gc.mainGUI.characterCreationScript.IncreaseStat("Accuracy");					break;
			case "Speed":								gc.mainGUI.characterCreationScript.IncreaseStat("Speed");						break;
		}
	}
}
