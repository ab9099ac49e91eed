/*
 * Handlers for the settings menu, input hints and key rebinding. Most Pressed* handlers play a
 * menu sound and change one setting stored on gc.sessionDataBig. They then call a matching
 * Set*Text method, which finds the button's "Text2" child by name and writes either a localized
 * On/Off or a number into it. Language changes return to the main menu when on the title screen;
 * otherwise they show a "takes effect next level" notification and save settings. Two string
 * switch tables turn input names into short labels or into gamepad button sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Each press moves one step along a fixed cycle of five values, and the last entry wraps back
	/// to "Recommended". A stored value outside the cycle (for example an empty string) also resets
	/// to "Recommended", so the setting always lands on a known value.
	/// </summary>
	public void PressedDecreaseButtonImagesG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG4 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG4 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG4 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG4 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG4 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		// The label is refreshed only after the value changes, so it always shows the new choice.
		SetButtonImagesG4Text();
	}

	/// <summary>
	/// On the title screen the method returns right after asking for a return to the main menu. On
	/// that path no notification is shown and SaveSettings is not called from here. Everywhere else
	/// the change is saved after the notification opens.
	/// </summary>
	public void PressedChangeLanguage(string myLanguage)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		gc.ChangeLanguage(myLanguage);
		if (titleScreen)
		{
			gc.loadLevel.QuitToMainMenu("ChangedLanguage");
			return;
		}
		notificationType = "TakesEffectNextLevel";
		OpenNotification();
		gc.saveLoad.SaveSettings();
	}

	public void PressedIncreaseFanTranslationsOn()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		IncreaseFanTranslationsOn();
	}

	/// <summary>
	/// Flips the setting, but fetches translations only when turning it on. The rest of the work is
	/// deferred to a coroutine, so it runs on a later frame than the click.
	/// </summary>
	public void IncreaseFanTranslationsOn()
	{
		if (gc.sessionDataBig.fanTranslationsOn)
		{
			gc.sessionDataBig.fanTranslationsOn = false;
		}
		else
		{
			gc.sessionDataBig.fanTranslationsOn = true;
			gc.nameDB.GetTranslations();
		}
		StartCoroutine(IncreaseFanTranslationsOn2());
	}

	/// <summary>
	/// Runs one frame after IncreaseFanTranslationsOn. It marks a language change for the next
	/// level, then follows the same title-screen versus in-game split as PressedChangeLanguage.
	/// </summary>
	private IEnumerator IncreaseFanTranslationsOn2()
	{
		// yield return null resumes on the next frame, after the toggle and translation fetch made
		// in the caller's frame.
		yield return null;
		gc.sessionDataBig.newLanguageNextLevel = true;
		SetFanTranslationsOnText();
		if (titleScreen)
		{
			gc.loadLevel.QuitToMainMenu("ChangedLanguage");
		}
		else
		{
			notificationType = "TakesEffectNextLevel";
			OpenNotification();
			gc.saveLoad.SaveSettings();
		}
	}

	public void SetFanTranslationsOnText()
	{
		StartCoroutine(SetFanTranslationsOnText2());
	}

	/// <summary>
	/// Also waits one frame before reading the setting, so this label update runs after the
	/// coroutine that started it. The result is one extra frame of delay behind
	/// IncreaseFanTranslationsOn2.
	/// </summary>
	public IEnumerator SetFanTranslationsOnText2()
	{
		bool onValue = true;
		yield return null;
		// transform.Find returns null for a missing child, and calling .transform on that null
		// throws. Both "FanTranslationsOnButton" and its "Text2" child must exist under
		// settingsLanguagesContent.
		Text component = settingsLanguagesContent.transform.Find("FanTranslationsOnButton").transform.Find("Text2").GetComponent<Text>();
		bool fanTranslationsOn = gc.sessionDataBig.fanTranslationsOn;
		if (fanTranslationsOn)
		{
			if (fanTranslationsOn == onValue)
			{
				component.text = gc.nameDB.GetName("On", "Interface");
			}
		}
		else
		{
			component.text = gc.nameDB.GetName("Off", "Interface");
		}
		// After the label is set, all menu text is rebuilt. Unity's BroadcastMessage then calls
		// any method named ChangeLanguage on this GameObject and all its children.
		SetupMenuText();
		BroadcastMessage("ChangeLanguage");
	}

	public void PressedFanTranslationsButton()
	{
		Application.OpenURL("http://steamcommunity.com/app/YOUR_STEAM_APP_ID/discussions/");
	}

	/// <summary>
	/// Only sets the flag; nothing in this file reads or clears it.
	/// </summary>
	public void StoppedModifyingTwitchField()
	{
		stoppedModifyingTwitchField = true;
	}

	/// <summary>
	/// Same toggle-then-refresh pattern as the other boolean settings below: flip the stored bool,
	/// then rewrite its label.
	/// </summary>
	public void PressedIncreaseTwitchOn()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchOn)
		{
			gc.sessionDataBig.twitchOn = false;
		}
		else
		{
			gc.sessionDataBig.twitchOn = true;
		}
		SetTwitchOnText();
	}

	/// <summary>
	/// Looks up "TwitchOnButton"/"Text2" under settingsTwitchContent on every call, nothing cached,
	/// and writes the localized "On" or "Off" string for the current value.
	/// </summary>
	public void SetTwitchOnText()
	{
		bool onValue = true;
		Text component = settingsTwitchContent.transform.Find("TwitchOnButton").transform.Find("Text2").GetComponent<Text>();
		bool twitchOn = gc.sessionDataBig.twitchOn;
		if (twitchOn)
		{
			if (twitchOn == onValue)
			{
				component.text = gc.nameDB.GetName("On", "Interface");
			}
		}
		else
		{
			component.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	public void PressedTwitchOAuthButton()
	{
		Application.OpenURL("http://twitchapps.com/tmi");
	}

	/// <summary>
	/// Raises the value by 10 only while it is below 180, so stepping from 10 gives 20, 30 and so
	/// on up to 180, where further presses do nothing. A value that is not a multiple of 10, such
	/// as 175, would step once more to 185.
	/// </summary>
	public void PressedIncreaseTwitchVoteDuration()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchVoteDuration < 180)
		{
			gc.sessionDataBig.twitchVoteDuration += 10;
		}
		SetTwitchVoteDurationText();
	}

	/// <summary>
	/// Lowers the value by 10 only while it is above 10, so 20 goes to 10 and 10 stays at 10. The
	/// label is refreshed even when the value did not change.
	/// </summary>
	public void PressedDecreaseTwitchVoteDuration()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchVoteDuration > 10)
		{
			gc.sessionDataBig.twitchVoteDuration -= 10;
		}
		SetTwitchVoteDurationText();
	}

	public void SetTwitchVoteDurationText()
	{
		// string.Concat with one int argument yields its decimal text, so 60 shows as "60". Unlike
		// the On/Off labels, this value is not localized.
		settingsTwitchContent.transform.Find("TwitchVoteDurationButton").transform.Find("Text2").GetComponent<Text>().text = string.Concat(gc.sessionDataBig.twitchVoteDuration);
	}

	/// <summary>
	/// Toggle-and-refresh for the traits setting, using the same pattern as
	/// PressedIncreaseTwitchOn.
	/// </summary>
	public void PressedIncreaseTwitchTraits()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchTraits)
		{
			gc.sessionDataBig.twitchTraits = false;
		}
		else
		{
			gc.sessionDataBig.twitchTraits = true;
		}
		SetTwitchTraitsText();
	}

	/// <summary>
	/// Writes the localized On/Off text for the traits setting into "TwitchTraitsButton"/"Text2".
	/// </summary>
	public void SetTwitchTraitsText()
	{
		bool onValue = true;
		Text component = settingsTwitchContent.transform.Find("TwitchTraitsButton").transform.Find("Text2").GetComponent<Text>();
		bool twitchTraits = gc.sessionDataBig.twitchTraits;
		if (twitchTraits)
		{
			if (twitchTraits == onValue)
			{
				component.text = gc.nameDB.GetName("On", "Interface");
			}
		}
		else
		{
			component.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Toggle-and-refresh for the level feelings setting.
	/// </summary>
	public void PressedIncreaseTwitchLevelFeelings()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchLevelFeelings)
		{
			gc.sessionDataBig.twitchLevelFeelings = false;
		}
		else
		{
			gc.sessionDataBig.twitchLevelFeelings = true;
		}
		SetTwitchLevelFeelingsText();
	}

	public void SetTwitchLevelFeelingsText()
	{
		bool onValue = true;
		Text component = settingsTwitchContent.transform.Find("TwitchLevelFeelingsButton").transform.Find("Text2").GetComponent<Text>();
		bool twitchLevelFeelings = gc.sessionDataBig.twitchLevelFeelings;
		if (twitchLevelFeelings)
		{
			if (twitchLevelFeelings == onValue)
			{
				component.text = gc.nameDB.GetName("On", "Interface");
			}
		}
		else
		{
			component.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Toggle-and-refresh for the rewards setting.
	/// </summary>
	public void PressedIncreaseTwitchRewards()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.twitchRewards)
		{
			gc.sessionDataBig.twitchRewards = false;
		}
		else
		{
			gc.sessionDataBig.twitchRewards = true;
		}
		SetTwitchRewardsText();
	}

	public void SetTwitchRewardsText()
	{
		bool onValue = true;
		Text component = settingsTwitchContent.transform.Find("TwitchRewardsButton").transform.Find("Text2").GetComponent<Text>();
		bool twitchRewards = gc.sessionDataBig.twitchRewards;
		if (twitchRewards)
		{
			if (twitchRewards == onValue)
			{
				component.text = gc.nameDB.GetName("On", "Interface");
			}
		}
		else
		{
			component.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// While character creation is open, only the Attributes space reacts: the title comes from the
	/// key type and the description from type + "_D". "MenuSelector" is skipped. Outside character
	/// creation, the hint text comes from type + "_Instr", for example "SaveButton" becomes
	/// "SaveButton_Instr".
	/// </summary>
	public void MousedOverInstructionText(string type)
	{
		if (gc.mainGUI.openedCharacterCreation)
		{
			if (gc.mainGUI.characterCreationScript.selectedSpace == "Attributes" && type != "MenuSelector")
			{
				gc.mainGUI.characterCreationScript.detailsTitleAttributes.text = gc.nameDB.GetName(type, "Interface");
				gc.mainGUI.characterCreationScript.detailsTextAttributes.text = gc.nameDB.GetName(type + "_D", "Interface");
			}
		}
		else if ((bool)instructionText)
		{
			// On the console version the minimap button uses its own hint key instead of
			// "MinimapButton_Instr".
			if (type == "MinimapButton" && gc.consoleVersion)
			{
				instructionText.text = gc.nameDB.GetName("MinimapButtonConsole_Instr", "Interface");
			}
			else
			{
				instructionText.text = gc.nameDB.GetName(type + "_Instr", "Interface");
			}
			// Any looked-up text containing "E_" is blanked instead of shown.
			if (instructionText.text.Contains("E_"))
			{
				instructionText.text = "";
			}
		}
	}

	/// <summary>
	/// Always clears the hint first. For any controller other than "Keyboard", it then puts back
	/// the hint for curSelected, using the same key rules as MousedOverInstructionText. With a
	/// keyboard the hint stays empty.
	/// </summary>
	public void MousedOffInstructionText()
	{
		if (instructionText != null)
		{
			instructionText.text = "";
			if ((bool)instructionText && (bool)curSelected)
			{
				if (gc.playerAgent.controllerType != "Keyboard")
				{
					if (curSelected.name == "MinimapButton" && gc.consoleVersion)
					{
						instructionText.text = gc.nameDB.GetName("MinimapButtonConsole_Instr", "Interface");
					}
					else
					{
						instructionText.text = gc.nameDB.GetName(curSelected.name + "_Instr", "Interface");
					}
				}
				// The "E_" blanking also applies to the restored hint.
				if (instructionText.text.Contains("E_"))
				{
					instructionText.text = "";
				}
			}
		}
	}

	/// <summary>
	/// With player 1 set to "Gamepad" in sessionDataBig, the keys "Attack" and "UseHealth" cannot
	/// be rebound; a notification is shown instead. Every other key enters rebinding mode and shows
	/// the screen blocker.
	/// </summary>
	public void PressedChangeKey(string keyName)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if ((keyName == "Attack" || keyName == "UseHealth") && gc.sessionDataBig.player1Controller == "Gamepad")
		{
			notificationType = "CantChangeControlsSpecific";
			OpenNotification();
			return;
		}
		changingKey = true;
		screenBlocker.SetActive(true);
		// The prompt depends on playerNum and the player1Controller field, not on sessionDataBig.
		// For example, playerNum 2 with player 1 on "Keyboard" gets "ChangeButton1", while
		// playerNum 2 otherwise gets "ChangeButton2". Any other playerNum leaves the blocker text
		// unchanged.
		if (playerNum == 1 && player1Controller == "Keyboard")
		{
			screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeKey", "Interface");
		}
		else if (playerNum == 2 && player1Controller == "Keyboard")
		{
			screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
		}
		else if (playerNum == 1)
		{
			screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
		}
		else if (playerNum == 2)
		{
			screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton2", "Interface");
		}
	}

	/// <summary>
	/// Unity calls OnEnable and OnDisable when this component is enabled or disabled; both are
	/// empty here.
	/// </summary>
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Maps Unity key and axis names to short display labels. Joystick 1 and joystick 2 names map
	/// to the same labels, so "Joystick2Button0" and "Joystick1Button0" both give "A". Any name not
	/// listed is returned unchanged, for example "Space" stays "Space".
	/// </summary>
	public string FixText(string myText)
	{
		switch (myText)
		{
		case "Mouse0":
			myText = "Left Mouse";
			break;
		case "Mouse1":
			myText = "Right Mouse";
			break;
		case "Alpha1":
			myText = "1";
			break;
		case "Alpha2":
			myText = "2";
			break;
		case "Alpha3":
			myText = "3";
			break;
		case "Alpha4":
			myText = "4";
			break;
		case "Alpha5":
			myText = "5";
			break;
		case "Alpha6":
			myText = "6";
			break;
		case "Alpha7":
			myText = "7";
			break;
		case "Alpha8":
			myText = "8";
			break;
		case "Alpha9":
			myText = "9";
			break;
		case "Alpha0":
			myText = "0";
			break;
		case "Left Shoulder":
			myText = "LB";
			break;
		case "Right Shoulder":
			myText = "RB";
			break;
		case "Joy1 Axis 10+":
			myText = "RT";
			break;
		case "Joy1 Axis 9+":
			myText = "LT";
			break;
		case "Joystick1Button1":
			myText = "B";
			break;
		case "Joystick1Button0":
			myText = "A";
			break;
		case "Joystick1Button2":
			myText = "X";
			break;
		case "Joystick1Button3":
			myText = "Y";
			break;
		case "Joystick1Button6":
			myText = "Back";
			break;
		case "Joystick1Button7":
			myText = "Start";
			break;
		case "Joystick1Button4":
			myText = "LB";
			break;
		case "Joystick1Button5":
			myText = "RB";
			break;
		case "Joystick1Button8":
			myText = "Left Stick";
			break;
		case "Joystick1Button9":
			myText = "Right Stick";
			break;
		case "Joy1 Axis 7+":
			myText = "D-Pad Up";
			break;
		case "Joy1 Axis 7-":
			myText = "D-Pad Down";
			break;
		case "Joy1 Axis 6-":
			myText = "D-Pad Left";
			break;
		case "Joy1 Axis 6+":
			myText = "D-Pad Right";
			break;
		case "Joy2 Axis 10+":
			myText = "RT";
			break;
		case "Joy2 Axis 9+":
			myText = "LT";
			break;
		case "Joystick2Button1":
			myText = "B";
			break;
		case "Joystick2Button0":
			myText = "A";
			break;
		case "Joystick2Button2":
			myText = "X";
			break;
		case "Joystick2Button3":
			myText = "Y";
			break;
		case "Joystick2Button6":
			myText = "Back";
			break;
		case "Joystick2Button7":
			myText = "Start";
			break;
		case "Joystick2Button4":
			myText = "LB";
			break;
		case "Joystick2Button5":
			myText = "RB";
			break;
		case "Joystick2Button8":
			myText = "Left Stick";
			break;
		case "Joystick2Button9":
			myText = "Right Stick";
			break;
		case "Joy2 Axis 7+":
			myText = "D-Pad Up";
			break;
		case "Joy2 Axis 7-":
			myText = "D-Pad Down";
			break;
		case "Joy2 Axis 6-":
			myText = "D-Pad Left";
			break;
		case "Joy2 Axis 6+":
			myText = "D-Pad Right";
			break;
		}
		return myText;
	}

	/// <summary>
	/// gc is reassigned from the static GameController.gameController before the lookup, so this
	/// works even if gc was not yet set on this component. Many spellings of the same physical
	/// button, such as Unity joystick names and lowercase or "button"-suffixed names, map to one
	/// sprite.
	/// </summary>
	public Sprite GetButtonSprite(string myText)
	{
		gc = GameController.gameController;
		switch (myText)
		{
		case "Joy1 Axis 10+":
			return gc.playerControl.buttonRT;
		// As written, "Right Stick Y" returns the RT sprite, and "Right Stick X" below returns the
		// LT sprite.
		case "Right Stick Y":
			return gc.playerControl.buttonRT;
		case "Right Trigger +":
			return gc.playerControl.buttonRT;
		case "Joy1 Axis 9+":
			return gc.playerControl.buttonLT;
		case "Right Stick X":
			return gc.playerControl.buttonLT;
		case "Left Trigger +":
			return gc.playerControl.buttonLT;
		case "Left Trigger":
			return gc.playerControl.buttonLT;
		case "L2 button":
			return gc.playerControl.buttonLT;
		case "ZL":
			return gc.playerControl.buttonLT;
		case "ZL button":
			return gc.playerControl.buttonLT;
		case "Right Trigger":
			return gc.playerControl.buttonRT;
		case "R2 button":
			return gc.playerControl.buttonRT;
		case "ZR":
			return gc.playerControl.buttonRT;
		case "ZR button":
			return gc.playerControl.buttonRT;
		case "Joystick1Button1":
			return gc.playerControl.buttonB;
		case "B":
			return gc.playerControl.buttonB;
		case "circle button":
			return gc.playerControl.buttonB;
		case "Joystick1Button0":
			return gc.playerControl.buttonA;
		case "A":
			return gc.playerControl.buttonA;
		case "cross button":
			return gc.playerControl.buttonA;
		case "Joystick1Button2":
			return gc.playerControl.buttonX;
		case "X":
			return gc.playerControl.buttonX;
		case "square button":
			return gc.playerControl.buttonX;
		case "Joystick1Button3":
			return gc.playerControl.buttonY;
		case "Y":
			return gc.playerControl.buttonY;
		case "triangle button":
			return gc.playerControl.buttonY;
		case "Joystick1Button6":
			return gc.playerControl.buttonBack;
		case "Back":
			return gc.playerControl.buttonBack;
		case "Back button":
			return gc.playerControl.buttonBack;
		case "back":
			return gc.playerControl.buttonBack;
		case "back button":
			return gc.playerControl.buttonBack;
		case "View":
			return gc.playerControl.buttonBack;
		case "View button":
			return gc.playerControl.buttonBack;
		case "view":
			return gc.playerControl.buttonBack;
		case "view button":
			return gc.playerControl.buttonBack;
		case "minus":
			return gc.playerControl.buttonBack;
		case "Minus":
			return gc.playerControl.buttonBack;
		case "minus button":
			return gc.playerControl.buttonBack;
		case "Minus button":
			return gc.playerControl.buttonBack;
		case "touch pad button":
			return gc.playerControl.buttonBack;
		case "Joystick1Button7":
			return gc.playerControl.buttonStart;
		case "options button":
			return gc.playerControl.buttonStart;
		case "plus":
			return gc.playerControl.buttonStart;
		case "Plus":
			return gc.playerControl.buttonStart;
		case "plus button":
			return gc.playerControl.buttonStart;
		case "Plus button":
			return gc.playerControl.buttonStart;
		case "Start":
			return gc.playerControl.buttonStart;
		case "Start button":
			return gc.playerControl.buttonStart;
		case "start":
			return gc.playerControl.buttonStart;
		case "start button":
			return gc.playerControl.buttonStart;
		case "Menu":
			return gc.playerControl.buttonStart;
		case "Menu button":
			return gc.playerControl.buttonStart;
		case "menu":
			return gc.playerControl.buttonStart;
		case "menu button":
			return gc.playerControl.buttonStart;
		case "Joystick1Button4":
			return gc.playerControl.buttonLB;
		case "Left Shoulder":
			return gc.playerControl.buttonLB;
		case "L1 button":
			return gc.playerControl.buttonLB;
		case "L":
			return gc.playerControl.buttonLB;
		case "L button":
			return gc.playerControl.buttonLB;
		case "Joystick1Button5":
			return gc.playerControl.buttonRB;
		case "Right Shoulder":
			return gc.playerControl.buttonRB;
		case "R1 button":
			return gc.playerControl.buttonRB;
		case "R":
			return gc.playerControl.buttonRB;
		case "R button":
			return gc.playerControl.buttonRB;
		case "Joystick1Button8":
			return gc.playerControl.buttonAnalogL;
		case "Joystick1Button9":
			return gc.playerControl.buttonAnalogR;
		// All four directions of the directional pad, for both joysticks, share the single
		// buttonDPad sprite.
		case "Joy1 Axis 7+":
			return gc.playerControl.buttonDPad;
		case "Joy1 Axis 7-":
			return gc.playerControl.buttonDPad;
		case "Joy1 Axis 6-":
			return gc.playerControl.buttonDPad;
		case "Joy1 Axis 6+":
			return gc.playerControl.buttonDPad;
		// Joystick 2 names repeat the joystick 1 mapping, so both players get the same sprites.
		case "Joy2 Axis 10+":
			return gc.playerControl.buttonRT;
		case "Joy2 Axis 9+":
			return gc.playerControl.buttonLT;
		case "Joystick2Button1":
			return gc.playerControl.buttonB;
		case "Joystick2Button0":
			return gc.playerControl.buttonA;
		case "Joystick2Button2":
			return gc.playerControl.buttonX;
		case "Joystick2Button3":
			return gc.playerControl.buttonY;
		case "Joystick2Button6":
			return gc.playerControl.buttonBack;
		case "Joystick2Button7":
			return gc.playerControl.buttonStart;
		case "Joystick2Button4":
			return gc.playerControl.buttonLB;
		case "Joystick2Button5":
			return gc.playerControl.buttonRB;
		case "Joystick2Button8":
			return gc.playerControl.buttonAnalogL;
		case "Joystick2Button9":
			return gc.playerControl.buttonAnalogR;
		case "Joy2 Axis 7+":
			return gc.playerControl.buttonDPad;
		case "Joy2 Axis 7-":
			return gc.playerControl.buttonDPad;
		case "Joy2 Axis 6-":
			return gc.playerControl.buttonDPad;
		case "Joy2 Axis 6+":
			return gc.playerControl.buttonDPad;
		// Any name not listed, such as a keyboard key like "Space", gets buttonClear.
		default:
			return gc.playerControl.buttonClear;
		}
	}
}
