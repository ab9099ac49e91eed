/*
 * SelectLeft handles a "left" input on whichever menu control is currently selected, branching on
 * the GameObject name of curSelected. Most option rows call a matching PressedDecrease handler,
 * and some call a PressedIncrease handler instead. A few cases move the selection rather than
 * change a value: the yes/no NoButton jumps to the matching YesButton, and the key-binding rows
 * jump into the GamepadControls column. Character-creation rows pass their own name to
 * characterCreationScript's DecreaseAppearance or DecreaseStat. Names not listed here fall through
 * and do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// curSelected must be set before this is called, since its name is read straight away. The
	/// method reassigns curSelected for the navigation cases, which changes what the rest of
	/// MenuGUI treats as selected.
	/// </summary>
	public void SelectLeft()
	{
		// Matching is by exact scene object name, so a button renamed in the scene stops reaching
		// its handler without any error.
		switch (curSelected.name)
		{
		case "LevelHostButton":
			PressedDecreaseLevelHost();
			break;
		case "LevelLANButton":
			PressedDecreaseLevelLAN();
			break;
		case "PlayerLimitButton":
			PressedDecreasePlayerLimit();
			break;
		case "FilterButton":
			PressedDecreaseFilter();
			break;
		case "MultFilterSpecific":
			// The specific multiplayer filter only changes when none of the usingUWP, usingGDK or
			// usingUNetMatchmaking flags on gc is set; otherwise the press is ignored.
			if (!gc.usingUWP && !gc.usingGDK && !gc.usingUNetMatchmaking)
			{
				PressedIncreaseMultFilterSpecific();
			}
			break;
		case "RegionButton":
			PressedDecreaseRegion();
			break;
		case "ResolutionButton":
			PressedDecreaseResolution();
			break;
		case "FullScreenButton":
			PressedDecreaseFullScreen();
			break;
		case "MonitorNumButton":
			PressedDecreaseMonitorNum();
			break;
		case "LightingButton":
			PressedDecreaseLightingType();
			break;
		case "VSyncButton":
			PressedIncreaseVSync();
			break;
		case "SoftwareCursorButton":
			PressedIncreaseSoftwareCursor();
			break;
		case "MusicVolumeButton":
			PressedDecreaseMusicVolume();
			break;
		case "SFXVolumeButton":
			PressedDecreaseSFXVolume();
			break;
		case "SoundWhenUnfocusedButton":
			PressedIncreaseSoundWhenUnfocused();
			break;
		case "ScreenShakeButton":
			PressedDecreaseScreenShake();
			break;
		case "FreezeFrameButton":
			PressedDecreaseFreezeFrames();
			break;
		case "BloodButton":
			PressedDecreaseBloodType();
			break;
		case "AlienFXButton":
			PressedDecreaseAlienFX();
			break;
		case "FontSelectionButton":
			PressedDecreaseFontSelection();
			break;
		case "EndLevelTimerButton":
			PressedIncreaseEndLevelTimer();
			break;
		case "CoopCameraButton":
			PressedDecrease2PlayerCamera();
			break;
		case "FourPlayerCameraButton":
			PressedDecrease4PlayerCamera();
			break;
		case "DamageNumbersButton":
			PressedDecreaseDamageNumbers();
			break;
		case "ObjectGlowButton":
			PressedDecreaseObjectGlow();
			break;
		case "ShowPlayerIdentifierButton":
			PressedIncreaseShowPlayerIdentifier();
			break;
		case "ShowNPCIdentifierButton":
			PressedIncreaseShowNPCIdentifier();
			break;
		case "TimerOnButton":
			PressedIncreaseTimerOn();
			break;
		case "ProfanityFilterButton":
			PressedIncreaseProfanityFilter();
			break;
		case "MinimapButton":
			PressedDecreaseMinimap();
			break;
		case "AutoAimButton":
			PressedIncreaseAutoAim();
			break;
		case "AutoSortInventoryButton":
			PressedDecreaseAutoSortInventory();
			break;
		case "AutoEquipWeaponsButton":
			PressedIncreaseAutoEquipWeapons();
			break;
		case "PvpButton":
			PressedIncreasePvp();
			break;
		case "SlowMotionMenus1PButton":
			PressedIncreaseSlowMotionMenus();
			break;
		case "SlowMotionCinematic1PButton":
			PressedIncreaseSlowMotionCinematic();
			break;
		case "ChangeSaveSlotButton":
			PressedDecreaseSaveSlot();
			break;
		case "NoButton":
			// mouseEnteredSlot is cleared on the button being left before curSelected is
			// reassigned, because after that the old button is no longer reachable through
			// curSelected.
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// With character creation open, the prompts are checked in this order: deletePrompt,
			// savePrompt, clearCharacterPrompt, cancelPrompt. The first active one supplies the
			// YesButton. If none is active, curSelected stays on NoButton, but the move sound
			// below still plays.
			if (gc.mainGUI.openedCharacterCreation)
			{
				if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.deletePrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.savePrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.clearCharacterPrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.cancelPrompt.Find("YesButton").GetComponent<Selectable>();
				}
			}
			else
			{
				// Outside character creation, the shared yesNoScreen's YesButton becomes the
				// selection.
				curSelected = yesNoScreen.transform.Find("YesButton").GetComponent<Selectable>();
			}
			// The MenuMove sound plays here for every NoButton path, including the one where the
			// selection did not change.
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		case "PlayerNumButton":
			// This and NoButton are the only cases in this method that play MenuMove themselves.
			PressedIncreasePlayerNum();
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		case "ControllerTypeButton":
			PressedIncreaseControllerType();
			break;
		case "TrackpadModeButton":
			PressedIncreaseTrackpadMode();
			break;
		case "ChunkPackModeButton":
			PressedIncreaseChunkPackMode();
			break;
		case "CameraSpeedKeyboardButton":
			PressedDecreaseCameraSpeedKeyboard();
			break;
		case "CameraSpeedG1Button":
			PressedDecreaseCameraSpeedG1();
			break;
		case "CameraSpeedG2Button":
			PressedDecreaseCameraSpeedG2();
			break;
		case "CameraSpeedG3Button":
			PressedDecreaseCameraSpeedG3();
			break;
		case "CameraSpeedG4Button":
			PressedDecreaseCameraSpeedG4();
			break;
		case "VibrationG1Button":
			PressedDecreaseVibrationG1();
			break;
		case "VibrationG2Button":
			PressedDecreaseVibrationG2();
			break;
		case "VibrationG3Button":
			PressedDecreaseVibrationG3();
			break;
		case "VibrationG4Button":
			PressedDecreaseVibrationG4();
			break;
		case "ButtonImagesG1Button":
			PressedDecreaseButtonImagesG1();
			break;
		case "ButtonImagesG2Button":
			PressedDecreaseButtonImagesG2();
			break;
		case "ButtonImagesG3Button":
			PressedDecreaseButtonImagesG3();
			break;
		case "ButtonImagesG4Button":
			PressedDecreaseButtonImagesG4();
			break;
		case "TwitchOnButton":
			PressedIncreaseTwitchOn();
			break;
		case "TwitchVoteDurationButton":
			PressedDecreaseTwitchVoteDuration();
			break;
		case "TwitchTraitsButton":
			PressedIncreaseTwitchTraits();
			break;
		case "TwitchLevelFeelingsButton":
			PressedIncreaseTwitchLevelFeelings();
			break;
		case "TwitchRewardsButton":
			PressedIncreaseTwitchRewards();
			break;
		case "FanTranslationsOnButton":
			PressedIncreaseFanTranslationsOn();
			break;
		case "KeySelectUp":
			// Each key-binding row maps to one fixed entry under
			// controlSetupContent/GamepadControls. For example, KeySelectUp goes to KeyAttack and
			// KeySelectDown goes to KeyCancel. If a named child is missing, Transform.Find returns
			// null and the GetComponent call throws.
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyAttack").GetComponent<Selectable>();
			break;
		case "KeySelectDown":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyCancel").GetComponent<Selectable>();
			break;
		case "KeySelectLeft":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// KeySelectLeft goes to KeyInteract. The pattern is the same as above: clear the hover
			// flag, then select the fixed target.
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyInteract").GetComponent<Selectable>();
			break;
		case "KeySelectRight":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// KeySelectRight goes to KeyUseHealth.
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyUseHealth").GetComponent<Selectable>();
			break;
		case "KeySelectNext":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// KeySelectNext goes to KeyInventory, and KeySelectPrev below goes to KeyQuests.
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyInventory").GetComponent<Selectable>();
			break;
		case "KeySelectPrev":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyQuests").GetComponent<Selectable>();
			break;
		case "KeyMenuJ":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// KeyMenuJ goes to KeyStats, the last of the fixed key-binding targets.
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyStats").GetComponent<Selectable>();
			break;
		case "BodyType":
			// Appearance rows pass their own row name, unchanged, as the key to
			// DecreaseAppearance. A row renamed in the scene must keep its string in step here
			// too.
			gc.mainGUI.characterCreationScript.DecreaseAppearance("BodyType");
			break;
		case "BodyColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("BodyColor");
			break;
		case "HairType":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("HairType");
			break;
		case "HairColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("HairColor");
			break;
		case "FacialHair":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("FacialHair");
			break;
		case "SkinColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("SkinColor");
			break;
		case "LegsColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("LegsColor");
			break;
		case "EyesType":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("EyesType");
			break;
		case "EyesColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("EyesColor");
			break;
		case "StartingHeadPiece":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("StartingHeadPiece");
			break;
		case "Randomize":
			// Randomize is sent through DecreaseAppearance like the other appearance rows, not
			// through a separate call.
			gc.mainGUI.characterCreationScript.DecreaseAppearance("Randomize");
			break;
		case "Endurance":
			// The four stat rows (Endurance, Strength, Accuracy, Speed) pass their name to
			// DecreaseStat in the same way that appearance rows use DecreaseAppearance.
			gc.mainGUI.characterCreationScript.DecreaseStat("Endurance");
			break;
		case "Strength":
			gc.mainGUI.characterCreationScript.DecreaseStat("Strength");
			break;
		case "Accuracy":
			gc.mainGUI.characterCreationScript.DecreaseStat("Accuracy");
			break;
		case "Speed":
			gc.mainGUI.characterCreationScript.DecreaseStat("Speed");
			break;
		}
	}
}
