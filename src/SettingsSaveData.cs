/*
 * Serializable plain-data bag of user preferences: audio, language and font, accessibility
 * toggles, per-slot camera, vibration and button-image choices, streaming options, tip tracking
 * and multiplayer connection details. It has no logic or validation, so allowed ranges and string
 * values rest with the code that fills and reads it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SettingsSaveData
{
	public int musicVolume;

	public int SFXVolume;

	public string gameLanguage;

	public bool screenShakeDisabled;

	/// <summary>
	/// Independent of screenShakeDisabled; both flags can be true at once and nothing here decides
	/// which wins.
	/// </summary>
	public bool screenShakeHalved;

	public bool freezeFramesDisabled;

	public bool damageNumbersDisabled;

	public bool objectGlowDisabled;

	public bool autoSortInventory;

	public string autoAim;

	public bool trackpadMode;

	public bool showPlayerIdentifier;

	public bool noShowNPCIdentifier;

	public bool timerOn;

	public bool profanityFilter;

	public bool pvp;

	public bool slowMotionMenus;

	public bool slowMotionCinematic;

	public bool autoEquipWeapons;

	public bool bloodEnabled;

	public bool soundWhenUnfocused;

	public bool alienFXEnabled;

	public string fontSelection;

	public bool endLevelTimer;

	public string splitScreenMode;

	public string splitScreenModeFourPlayer;

	public float cameraSpeedKeyboard;

	/// <summary>
	/// The G1 to G4 camera, vibration and button-image fields are parallel sets of four, one value
	/// per numbered slot.
	/// </summary>
	public float cameraSpeedG1;

	public float cameraSpeedG2;

	public float cameraSpeedG3;

	public float cameraSpeedG4;

	public int vibrationG1;

	public int vibrationG2;

	public int vibrationG3;

	public int vibrationG4;

	public string buttonImagesG1;

	public string buttonImagesG2;

	public string buttonImagesG3;

	public string buttonImagesG4;

	public bool swapMouseButtons;

	public string minimapSetting;

	public bool twitchOn;

	public string twitchName;

	public string twitchChannel;

	public string twitchOAuth;

	public int twitchVoteDuration;

	public bool twitchTraits;

	public bool twitchLevelFeelings;

	public bool twitchRewards;

	public bool fanTranslationsOn;

	public bool specialCharacterSizeFitting;

	public bool usePolishCharacters;

	public string regionSetting;

	public bool finishedEarlyProTips;

	/// <summary>
	/// Starts as an empty list, not null, so a fresh instance can be appended to without a null
	/// check.
	/// </summary>
	public List<int> joystickAssignments = new List<int>();

	public List<string> earlyProTips = new List<string>();

	public List<string> proTips = new List<string>();

	public string multLANPlayerName;

	public string multLANLevelSetting;

	public string multInternetLevelSetting;

	/// <summary>
	/// Ports and the address are strings, so no numeric parsing or port-range check happens in this
	/// class.
	/// </summary>
	public string multHostPort;

	public string multIPAddress;

	public string multClientPort;

	public string multGameTitle;

	public string multPassword;

	public int multPlayerLimit;

	public string multFilter;
}
