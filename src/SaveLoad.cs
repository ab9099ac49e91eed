/*
 * Saves two groups of player options and restores them into gc.sessionDataBig at startup: game
 * settings, kept per save slot, and tech settings, shared by all slots. A save waits for the end
 * of the frame and serializes with BinaryFormatter into Temp.dat. File.Replace then swaps that
 * file in so the previous file becomes a backup, and a second copy follows one second later. A
 * load reads the main file, falls back to the older backup on failure, and finally writes fresh
 * defaults and reloads them. Console, UWP and GDK builds hand loading to platform helpers, which
 * answer through ConsoleDataLoadCompleted or ConsoleDataLoadFailed.
 */
using UnityEngine;
using Rewired;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Policy;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;

public class SaveLoad : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake. Most entry points reassign it from GameController.gameController before
	/// use. SaveSettings, SaveTechSettings, LoadNormalSettingsNoFile, the two backup coroutines and
	/// the two Console callbacks read the cached value, so Awake or an earlier refresh must have
	/// run before they are called.
	/// </summary>
	GameController gc;
	/// <summary>
	/// Build names that trigger a wipe when the stored tech-settings version is one of them: both
	/// settings files are rebuilt and both saved games are invalidated. SetBuildsToBeCleared fills
	/// it; the list is empty until then.
	/// </summary>
	public List<string> buildsToBeCleared = new List<string>();

	/// <summary>
	/// Build names that force gc.playerControl.resetControls when the stored version differs from
	/// the running one. It holds every entry of buildsToBeCleared plus further builds, so some
	/// upgrades reset controls without wiping settings.
	/// </summary>
	public List<string> controlsToBeCleared = new List<string>();
	/// <summary>
	/// Counts failed attempts to write a new settings or tech settings file. LoadTechSettings2 only
	/// creates a missing tech file while this is below 5, which bounds how often a refusing disk is
	/// retried.
	/// </summary>
	public int couldNotCreateFile;

	/// <summary>
	/// Depth guard for the CreateSettingsFile to LoadSettings recursion; see the trace in
	/// CreateSettingsFile.
	/// </summary>
	public int settingsLoadTries;

	/// <summary>
	/// Same depth guard for the CreateTechSettingsFile to LoadTechSettings recursion.
	/// </summary>
	public int techSettingsLoadTries;

	/// <summary>
	/// True from a SaveSettings request until SaveSettings2 resumes at the end of the frame.
	/// Requests in that window are dropped, so several changes in one frame produce one write.
	/// </summary>
	public bool savingSettings;

	/// <summary>
	/// Same one-write-per-frame latch, used by SaveTechSettings and SaveTechSettings2.
	/// </summary>
	public bool savingTechSettings;

	/// <summary>
	/// Set by LoadSettings2 when it received a file, or on builds other than UWP and GDK as soon as
	/// it runs. On UWP and GDK a missing file leaves it as it was.
	/// </summary>
	public bool loadedSettings;

	/// <summary>
	/// Tech settings counterpart of loadedSettings, set by LoadTechSettings2 under the same rule.
	/// </summary>
	public bool loadedTechSettings;

	private void Awake()
	{
		// The singleton's sessionDataBig, platform flags and storage helpers drive every path in
		// this class.
		gc = GameController.gameController;
	}

	/// <summary>
	/// Restricts which types BinaryFormatter may create while LoadSettings2 reads the game settings
	/// file. A stream naming any other type makes BindToType throw. LoadSettings2's catch treats
	/// that like a corrupt file: it tries the backup first, then writes a fresh file.
	/// </summary>
	private sealed class SettingsDataBinder : SerializationBinder
	{
		/// <summary>
		/// Resolves the type from the assembly-qualified name stored in the stream. An unresolvable
		/// name and a disallowed type both throw, so this never returns null.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
			{
				// SerializationException propagates out of Deserialize and into the caller's
				// catch.
				throw new SerializationException("Unexpected type in settings data: " + typeName);
			}
			return type;
		}

		/// <summary>
		/// Accepts SettingsSaveData, string, primitives and enums, and recurses through array
		/// element types and the single argument of List&lt;T&gt;. For example, List&lt;int&gt;
		/// passes as List&lt;&gt; of a primitive, and int[][] passes after two array steps.
		/// Dictionary&lt;string,int&gt; fails because its generic definition is not List&lt;&gt;.
		/// </summary>
		private static bool IsAllowed(Type t)
		{
			if (t == typeof(SettingsSaveData) || t == typeof(string) || t.IsPrimitive || t.IsEnum)
			{
				return true;
			}
			if (t.IsArray)
			{
				return IsAllowed(t.GetElementType());
			}
			// Only the List<> generic definition is recognised; any other generic type is refused
			// even when its arguments would pass.
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsAllowed(t.GetGenericArguments()[0]);
		}
	}

	/// <summary>
	/// Fills the two version lists that LoadTechSettings2 checks on an upgrade. It only appends, so
	/// calling it twice duplicates entries, which Contains ignores. It must run before tech
	/// settings load, or the upgrade checks see empty lists and clear nothing.
	/// </summary>
	public void SetBuildsToBeCleared()
	{
        buildsToBeCleared.Add("IGF Alpha");
        buildsToBeCleared.Add("Alpha 2");
        buildsToBeCleared.Add("Alpha 3");
        buildsToBeCleared.Add("Alpha 4");
        buildsToBeCleared.Add("Alpha 5");
        buildsToBeCleared.Add("Alpha 6");
        buildsToBeCleared.Add("Alpha 7");
        buildsToBeCleared.Add("Alpha 8");
        buildsToBeCleared.Add("Alpha 9");
        buildsToBeCleared.Add("Alpha 10");
        buildsToBeCleared.Add("Alpha 11");
        buildsToBeCleared.Add("Alpha 12");
        buildsToBeCleared.Add("Alpha 13");
        buildsToBeCleared.Add("Alpha 14");
        buildsToBeCleared.Add("Alpha 14.9");
        buildsToBeCleared.Add("Alpha 14.91");
        buildsToBeCleared.Add("Alpha 15b1");
        buildsToBeCleared.Add("Alpha 15b2");
        buildsToBeCleared.Add("Alpha 15b3");
        buildsToBeCleared.Add("Alpha 15b4");
        buildsToBeCleared.Add("Alpha 15b5");
        buildsToBeCleared.Add("Alpha 15b6");
        buildsToBeCleared.Add("Alpha 15b7");
        buildsToBeCleared.Add("Alpha 15b8");
        buildsToBeCleared.Add("Alpha 15b9");
        buildsToBeCleared.Add("Alpha 15b10");
        buildsToBeCleared.Add("Alpha 15b11");
        buildsToBeCleared.Add("Alpha 15b12");
        buildsToBeCleared.Add("Alpha 15b13");
        buildsToBeCleared.Add("Alpha 15b14");
        buildsToBeCleared.Add("Alpha 15b15");
        buildsToBeCleared.Add("Alpha 15b16");
        buildsToBeCleared.Add("Alpha 15b17");
        buildsToBeCleared.Add("Free 16");
        buildsToBeCleared.Add("Free 19");
		buildsToBeCleared.Add("Free 28");
		buildsToBeCleared.Add("Free 31");
		buildsToBeCleared.Add("Free 36");
        buildsToBeCleared.Add("Free 55");

        // This list repeats every build above and continues with later builds. A stored version
        // from that later range therefore resets controls but keeps settings and saved games.
        controlsToBeCleared.Add("IGF Alpha");
        controlsToBeCleared.Add("Alpha 2");
        controlsToBeCleared.Add("Alpha 3");
        controlsToBeCleared.Add("Alpha 4");
        controlsToBeCleared.Add("Alpha 5");
        controlsToBeCleared.Add("Alpha 6");
        controlsToBeCleared.Add("Alpha 7");
        controlsToBeCleared.Add("Alpha 8");
		controlsToBeCleared.Add("Alpha 9");
		controlsToBeCleared.Add("Alpha 10");
		controlsToBeCleared.Add("Alpha 11");
		controlsToBeCleared.Add("Alpha 12");
		controlsToBeCleared.Add("Alpha 13");
		controlsToBeCleared.Add("Alpha 14");
		controlsToBeCleared.Add("Alpha 14.9");
		controlsToBeCleared.Add("Alpha 14.91");
		controlsToBeCleared.Add("Alpha 15b1");
		controlsToBeCleared.Add("Alpha 15b2");
		controlsToBeCleared.Add("Alpha 15b3");
		controlsToBeCleared.Add("Alpha 15b4");
		controlsToBeCleared.Add("Alpha 15b5");
		controlsToBeCleared.Add("Alpha 15b6");
		controlsToBeCleared.Add("Alpha 15b7");
		controlsToBeCleared.Add("Alpha 15b8");
		controlsToBeCleared.Add("Alpha 15b9");
		controlsToBeCleared.Add("Alpha 15b10");
		controlsToBeCleared.Add("Alpha 15b11");
		controlsToBeCleared.Add("Alpha 15b12");
		controlsToBeCleared.Add("Alpha 15b13");
		controlsToBeCleared.Add("Alpha 15b14");
		controlsToBeCleared.Add("Alpha 15b15");
		controlsToBeCleared.Add("Alpha 15b16");
		controlsToBeCleared.Add("Alpha 15b17");
		controlsToBeCleared.Add("Free 16");
        controlsToBeCleared.Add("Free 19");
		controlsToBeCleared.Add("Free 28");
		controlsToBeCleared.Add("Free 31");
		controlsToBeCleared.Add("Free 36");
        controlsToBeCleared.Add("Free 55");
        controlsToBeCleared.Add("Alpha 20");
        controlsToBeCleared.Add("Alpha 20b");
        controlsToBeCleared.Add("Alpha 20c");
        controlsToBeCleared.Add("Alpha 20d");
        controlsToBeCleared.Add("Alpha 20e");
        controlsToBeCleared.Add("Alpha 20f");
        controlsToBeCleared.Add("Alpha 20g");
        controlsToBeCleared.Add("Alpha 20h");
        controlsToBeCleared.Add("Alpha 20i");
        controlsToBeCleared.Add("Alpha 21");
        controlsToBeCleared.Add("Alpha 21b");
        controlsToBeCleared.Add("Alpha 22f");
        controlsToBeCleared.Add("Alpha 23");
        controlsToBeCleared.Add("Alpha 23b");
        controlsToBeCleared.Add("Alpha 23c");
        controlsToBeCleared.Add("Alpha 23d");
        controlsToBeCleared.Add("Alpha 23e");
        controlsToBeCleared.Add("Alpha 23f");
        controlsToBeCleared.Add("Alpha 24");
        controlsToBeCleared.Add("Alpha 24b");
        controlsToBeCleared.Add("Alpha 24c");
        controlsToBeCleared.Add("Alpha 25");
        controlsToBeCleared.Add("Alpha 25b");
        controlsToBeCleared.Add("Alpha 25c");
        controlsToBeCleared.Add("Alpha 26");
        controlsToBeCleared.Add("Alpha 27");
        controlsToBeCleared.Add("Alpha 28");
        controlsToBeCleared.Add("Alpha 28b");
        controlsToBeCleared.Add("Alpha 28c");
        controlsToBeCleared.Add("Alpha 28d");
        controlsToBeCleared.Add("Alpha 29");
        controlsToBeCleared.Add("Alpha 29b");
        controlsToBeCleared.Add("Alpha 29c");
        controlsToBeCleared.Add("Alpha 29d");
        controlsToBeCleared.Add("Alpha 29e");
        controlsToBeCleared.Add("Alpha 29f");
        controlsToBeCleared.Add("Alpha 29f1");
        controlsToBeCleared.Add("Alpha 29f2");
    }

    public void SaveSettings()
	{
		// Nothing is written while gc.debugMode is on. A request made while one is pending is
		// dropped, since SaveSettings2 reads the session values only when it runs.
		if (!savingSettings && !gc.debugMode)
		{
			savingSettings = true;
			StartCoroutine(SaveSettings2());
		}
	}

	/// <summary>
	/// Performs the save one frame step later by copying every persisted field from
	/// gc.sessionDataBig into a SettingsSaveData. Real consoles and UWP hand that object to their
	/// helper and stop. Other builds write it under CloudData with the slot prefix, keep a backup,
	/// mirror it to GDK when enabled, schedule a second backup and pass the file to
	/// gc.steamGog.CloudSave.
	/// </summary>
	public IEnumerator SaveSettings2()
	{
		// Waiting for the end of the frame lets every setting changed during this frame go out in
		// the same write.
		yield return new WaitForEndOfFrame();
		// The latch is cleared right after the wait, so a SaveSettings call during the rest of
		// this save starts another full save rather than being dropped.
		savingSettings = false;
		// Becomes false when the CloudData folder still does not exist after trying to create it,
		// and then all writing is skipped.
		bool flag = true;
		gc = GameController.gameController;
		// Data root rule shared by every method here: persistentDataPath, or MyDocuments plus
		// gc.dataFolder when usingMyDocuments is on and the build is not mac, linux or UWP.
		string str = Application.persistentDataPath;
		// Folders are prepared for every build except a real console; fakeConsole counts as a
		// desktop build here.
		if (!gc.consoleVersion || gc.fakeConsole)
		{
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
			{
				str = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
				{
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
				}
			}
			if (!Directory.Exists(str + "/CloudData/"))
			{
				Directory.CreateDirectory(str + "/CloudData/");
			}
			// The folder is checked again after CreateDirectory, so one that could not be made is
			// logged and the write is skipped instead of failing inside the try.
			if (!Directory.Exists(str + "/CloudData/"))
			{
				Debug.LogError("Could not create directory");
				flag = false;
			}
		}
		if (flag)
		{
			try
			{
				// Every field set here must also be read back in LoadSettings2 and given a default
				// in CreateSettingsFile, LoadSettingsNoFile and LoadNormalSettingsNoFile.
				// Otherwise it will not survive a load or will stay unset after a reset.
				var data = new SettingsSaveData
				{
					musicVolume = gc.sessionDataBig.musicVolume,
					SFXVolume = gc.sessionDataBig.SFXVolume,
					gameLanguage = gc.sessionDataBig.gameLanguage,
					screenShakeDisabled = gc.sessionDataBig.screenShakeDisabled,
					screenShakeHalved = gc.sessionDataBig.screenShakeHalved,
					freezeFramesDisabled = gc.sessionDataBig.freezeFramesDisabled,
					damageNumbersDisabled = gc.sessionDataBig.damageNumbersDisabled,
					objectGlowDisabled = gc.sessionDataBig.objectGlowDisabled,
					autoSortInventory = gc.sessionDataBig.autoSortInventory,
					autoAim = gc.sessionDataBig.autoAim,
					pvp = gc.sessionDataBig.pvp,
					trackpadMode = gc.sessionDataBig.trackpadMode,
					showPlayerIdentifier = gc.sessionDataBig.showPlayerIdentifier,
					noShowNPCIdentifier = gc.sessionDataBig.noShowNPCIdentifier,
					timerOn = gc.sessionDataBig.timerOn,
					profanityFilter = gc.sessionDataBig.profanityFilter,

					multLANPlayerName = gc.sessionDataBig.multLANPlayerName,
					multLANLevelSetting = gc.sessionDataBig.multLANLevelSetting,
					multInternetLevelSetting = gc.sessionDataBig.multInternetLevelSetting,
					multHostPort = gc.sessionDataBig.multHostPort,
					multIPAddress = gc.sessionDataBig.multIPAddress,
					multClientPort = gc.sessionDataBig.multClientPort,
					multGameTitle = gc.sessionDataBig.multGameTitle,
					multPassword = gc.sessionDataBig.multPassword,
					multPlayerLimit = gc.sessionDataBig.multPlayerLimit,
					multFilter = gc.sessionDataBig.multFilter,
					slowMotionMenus = gc.sessionDataBig.slowMotionMenus,
					slowMotionCinematic = gc.sessionDataBig.slowMotionCinematic,
					autoEquipWeapons = gc.sessionDataBig.autoEquipWeapons,
					bloodEnabled = gc.sessionDataBig.bloodEnabled,
					soundWhenUnfocused = gc.sessionDataBig.soundWhenUnfocused,
					alienFXEnabled = gc.sessionDataBig.alienFXEnabled,
					fontSelection = gc.sessionDataBig.fontSelection,
					endLevelTimer = gc.sessionDataBig.endLevelTimer,
					splitScreenMode = gc.sessionDataBig.splitScreenMode,
					splitScreenModeFourPlayer = gc.sessionDataBig.splitScreenModeFourPlayer,

					cameraSpeedKeyboard = gc.sessionDataBig.cameraSpeedKeyboard,
					cameraSpeedG1 = gc.sessionDataBig.cameraSpeedG1,
					cameraSpeedG2 = gc.sessionDataBig.cameraSpeedG2,
					cameraSpeedG3 = gc.sessionDataBig.cameraSpeedG3,
					cameraSpeedG4 = gc.sessionDataBig.cameraSpeedG4,

					vibrationG1 = gc.sessionDataBig.vibrationG1,
					vibrationG2 = gc.sessionDataBig.vibrationG2,
					vibrationG3 = gc.sessionDataBig.vibrationG3,
					vibrationG4 = gc.sessionDataBig.vibrationG4,

					buttonImagesG1 = gc.sessionDataBig.buttonImagesG1,
					buttonImagesG2 = gc.sessionDataBig.buttonImagesG2,
					buttonImagesG3 = gc.sessionDataBig.buttonImagesG3,
					buttonImagesG4 = gc.sessionDataBig.buttonImagesG4,

					swapMouseButtons = gc.sessionDataBig.swapMouseButtons,
					minimapSetting = gc.sessionDataBig.minimapSetting,

					twitchOn = gc.sessionDataBig.twitchOn,
					twitchName = gc.sessionDataBig.twitchName,
					twitchChannel = gc.sessionDataBig.twitchChannel,
					twitchOAuth = gc.sessionDataBig.twitchOAuth,
					twitchVoteDuration = gc.sessionDataBig.twitchVoteDuration,
					twitchTraits = gc.sessionDataBig.twitchTraits,
					twitchLevelFeelings = gc.sessionDataBig.twitchLevelFeelings,
					twitchRewards = gc.sessionDataBig.twitchRewards,
					fanTranslationsOn = gc.sessionDataBig.fanTranslationsOn,
					specialCharacterSizeFitting = gc.sessionDataBig.specialCharacterSizeFitting,
					usePolishCharacters = gc.sessionDataBig.usePolishCharacters,
					regionSetting = gc.sessionDataBig.regionSetting,

					joystickAssignments = gc.sessionDataBig.joystickAssignments,

					proTips = gc.sessionDataBig.proTips,
					earlyProTips = gc.sessionDataBig.earlyProTips,
					finishedEarlyProTips = gc.sessionDataBig.finishedEarlyProTips
				};
				// This prefix keeps each save slot's game settings in its own file; the tech
				// settings file carries no prefix.
				string myStr = gc.sessionDataBig.GetSaveSlotText();
				if (gc.consoleVersion && !gc.fakeConsole)
				{
					// The helper receives the data object and a slot-prefixed key rather than a
					// file path. The yield break after it ends the coroutine, so no local file,
					// backup or cloud copy is made on these builds.
					gc.consoleFunctions.SaveData(data, myStr + "GameSettings");
					yield break;
				}
				if (gc.usingUWP)
				{
					gc.uwpFunctions.SaveData(data, myStr + "GameSettings");
					yield break;
				}
				// Writing goes to Temp.dat first so an interrupted Serialize leaves
				// GameSettings.dat untouched; File.Replace swaps the new data in afterwards.
				BinaryFormatter binaryFormatter2 = new BinaryFormatter();
				FileStream fileStream2 = File.Create(str + "/CloudData/" + "Temp.dat");
				// File.Replace needs an existing destination, so the first save creates an empty
				// settings file for it to replace. On that first save, this empty file is what
				// moves into the backup.
				if (!File.Exists(str + "/CloudData/" + myStr + "GameSettings.dat"))
				{
					File.Create(str + "/CloudData/" + myStr + "GameSettings.dat").Close();
				}

				binaryFormatter2.Serialize(fileStream2, data);
				fileStream2.Close();
				// Replace moves the new data into GameSettings.dat and the previous contents into
				// BackupData/BackupGameSettings.dat. Trace: before saving v3 the main file holds
				// v2. Afterwards the main file holds v3, and BackupGameSettings.dat holds v2 until
				// BackupGameSettings runs.
				File.Replace(str + "/CloudData/" + "Temp.dat", str + "/CloudData/" + myStr + "GameSettings.dat", str + "/BackupData/" + myStr + "BackupGameSettings.dat");
				if (gc.usingGDK)
				{
					// GDK builds also store the same object through their helper, after the local
					// file is in place.
					gc.gdkFunctions.SaveData(data, myStr + "GameSettings", binaryFormatter2);
				}
				// Started after the Replace, so BackupGameSettings.dat already exists for the
				// coroutine's own Replace to target.
				StartCoroutine(BackupGameSettings(str, myStr, data));

				// Only the main file goes to cloud save; the BackupData copies stay local.
				gc.steamGog.CloudSave(str + "/CloudData/" + myStr + "GameSettings.dat");
			}
			catch
			{
				Debug.LogError("Couldn't save settings data!");
			}
		}
	}

	/// <summary>
	/// Runs one second after a save and writes the same data again into BackupData. Off UWP it goes
	/// through Temp.dat and File.Replace, which moves the file the main save just backed up into
	/// BackupGameSettings2.dat. Continuing the v3 trace: BackupGameSettings.dat ends as v3 and
	/// BackupGameSettings2.dat as v2, which is the file LoadSettings reads on its second try.
	/// </summary>
	IEnumerator BackupGameSettings(string myDataPath, string saveSlot, SettingsSaveData data)
	{
		yield return new WaitForSeconds(1f);
		if (gc.usingUWP)
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Create(myDataPath + "/BackupData/" + saveSlot + "BackupGameSettings.dat");
			binaryFormatter.Serialize(fileStream, data);
			fileStream.Close();
		}
		else
		{
			BinaryFormatter binaryFormatter2 = new BinaryFormatter();
			// After the wait, everything below runs without yielding. BackupTechSettings uses the
			// same BackupData/Temp.dat, and because neither coroutine yields mid-write, their
			// temporary files never interleave.
			FileStream fileStream2 = File.Create(myDataPath + "/BackupData/" + "Temp.dat");
			binaryFormatter2.Serialize(fileStream2, data);
			fileStream2.Close();
			File.Replace(myDataPath + "/BackupData/" + "Temp.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameSettings.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameSettings2.dat");
		}
	}

	/// <summary>
	/// Same as SaveTechSettings(false).
	/// </summary>
	public void SaveTechSettings()
	{
		SaveTechSettings(false);
	}

	/// <summary>
	/// Requests a tech settings save. It is skipped in debug mode, and a request made while one is
	/// waiting for the frame end is dropped.
	/// </summary>
	public void SaveTechSettings(bool firstTime)
	{
		if (!savingTechSettings && !gc.debugMode)
		{
			savingTechSettings = true;
			StartCoroutine(SaveTechSettings2(firstTime));
		}
	}

	/// <summary>
	/// Builds a TechSettingsSaveData from the session and stamps it with gc.version and the current
	/// saveSlot. This method can only raise the setup flag: when firstTime is true or the session
	/// already has it, both data and session get true, and otherwise the data keeps its default.
	/// Storage mirrors SaveSettings2, but the file is TechSettings.dat in the data root, with no
	/// slot prefix, no CloudData folder and no cloud copy.
	/// </summary>
	public IEnumerator SaveTechSettings2(bool firstTime)
	{
		yield return new WaitForEndOfFrame();
		savingTechSettings = false;
		gc = GameController.gameController;
		try
		{
			var data = new TechSettingsSaveData();
			if (firstTime || gc.sessionDataBig.setupFirstTime)
			{
				data.setupFirstTime = true;
				gc.sessionDataBig.setupFirstTime = true;
			}
			data.lightingType = gc.sessionDataBig.lightingType;
			data.vSyncEnabled = gc.sessionDataBig.vSyncEnabled;
			data.softwareCursor = gc.sessionDataBig.softwareCursor;
			data.monitorNum = gc.sessionDataBig.monitorNum;
			data.resNum = gc.sessionDataBig.resNum;
			data.fullScreen = gc.sessionDataBig.fullScreen;
			data.fullScreenMode = gc.sessionDataBig.fullScreenMode;
			data.player1Controller = gc.sessionDataBig.player1Controller;
			data.player2Controller = gc.sessionDataBig.player2Controller;
			data.player1Keyboard = gc.sessionDataBig.player1Keyboard;
			data.player1Gamepad = gc.sessionDataBig.player1Gamepad;
			data.player2Gamepad = gc.sessionDataBig.player2Gamepad;

			// LoadTechSettings2 compares this stamp with gc.version on the next start to detect an
			// upgrade.
			data.currentVersion = gc.version;
			data.saveSlot = gc.sessionDataBig.saveSlot;
			if (gc.consoleVersion && !gc.fakeConsole)
			{
				gc.consoleFunctions.SaveData(data, "TechSettings");
				yield break;
			}
			if (gc.usingUWP)
			{
				gc.uwpFunctions.SaveData(data, "TechSettings");
				yield break;
			}
			string text2 = Application.persistentDataPath;
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
			{
				text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			BinaryFormatter binaryFormatter4 = new BinaryFormatter();
			// Same temp-then-Replace pattern as the game settings save. The placeholder below
			// exists only to give File.Replace a target. The previous TechSettings.dat contents
			// become BackupData/BackupTechSettings.dat.
			FileStream fileStream4 = File.Create(text2 + "/" + "Temp.dat");
			if (!File.Exists(text2 + "/TechSettings.dat"))
			{
				File.Create(text2 + "/" + "TechSettings.dat").Close();
			}

			binaryFormatter4.Serialize(fileStream4, data);
			fileStream4.Close();
			File.Replace(text2 + "/" + "Temp.dat", text2 + "/" + "TechSettings.dat", text2 + "/BackupData/" + "BackupTechSettings.dat");
			if (gc.usingGDK)
			{
				gc.gdkFunctions.SaveData(data, "TechSettings", binaryFormatter4);
			}
			// The delayed copy rotates backups the same way: BackupTechSettings.dat receives the
			// current data, and its previous contents become BackupTechSettings2.dat.
			StartCoroutine(BackupTechSettings(text2, data));
		}
		catch
		{
			Debug.LogError("Couldn't save tech settings data!");
		}
	}

	/// <summary>
	/// Tech counterpart of BackupGameSettings, writing a second copy one second after the save.
	/// </summary>
	IEnumerator BackupTechSettings(string myDataPath, TechSettingsSaveData data)
	{
		yield return new WaitForSeconds(1f);
		if (gc.usingUWP)
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			FileStream fileStream = File.Create(myDataPath + "/BackupData/" + "BackupTechSettings.dat");
			binaryFormatter.Serialize(fileStream, data);
			fileStream.Close();
		}
		else
		{
			BinaryFormatter binaryFormatter2 = new BinaryFormatter();
			FileStream fileStream2 = File.Create(myDataPath + "/BackupData/" + "Temp.dat");
			binaryFormatter2.Serialize(fileStream2, data);
			fileStream2.Close();
			File.Replace(myDataPath + "/BackupData/" + "Temp.dat", myDataPath + "/BackupData/" + "BackupTechSettings.dat", myDataPath + "/BackupData/" + "BackupTechSettings2.dat");
		}
	}

    /// <summary>
    /// Entry point for reading the current slot's game settings. Real consoles, UWP and GDK ask
    /// their helper to load and tag the request with the purpose name "LoadSettings". The result
    /// comes back through ConsoleDataLoadCompleted or ConsoleDataLoadFailed, whose case labels must
    /// match that exact string. Other builds check the file on disk and call LoadSettings2
    /// directly.
    /// </summary>
    public void LoadSettings(bool secondTry = false)
	{
		gc = GameController.gameController;
		string myStr = gc.sessionDataBig.GetSaveSlotText();
		string text = "/CloudData/" + myStr + "GameSettings.dat";
		// The second try reads the older backup, BackupGameSettings2.dat, not
		// BackupGameSettings.dat. This path must match the one LoadSettings2 builds.
		if (secondTry)
		{
			text = "/BackupData/" + myStr + "BackupGameSettings2.dat";
        }
		if (gc.consoleVersion && !gc.fakeConsole)
        {
			gc.consoleFunctions.LoadData(myStr + "GameSettings", "LoadSettings", secondTry);
			return;
		}
		if (gc.usingUWP)
		{
			gc.uwpFunctions.LoadData(myStr + "GameSettings", "LoadSettings", secondTry);
			return;
		}
		if (gc.usingGDK)
		{
			gc.gdkFunctions.LoadData(myStr + "GameSettings", "LoadSettings", secondTry);
			return;
		}
		string text2 = Application.persistentDataPath;
		if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
		{
			text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		// Only existence is tested here; unreadable contents are handled by LoadSettings2's catch.
		if (File.Exists(text2 + text))
		{
			LoadSettings2(secondTry, true, null);
		}
		else
		{
			LoadSettings2(secondTry, false, null);
		}
	}

	/// <summary>
	/// Applies loaded game settings to gc.sessionDataBig, or recovers when there are none.
	/// foundFile false goes straight to CreateSettingsFile. Otherwise the data comes from
	/// mySaveObject on platform builds or is deserialized through SettingsDataBinder, then copied
	/// field by field. Any exception falls through to the recovery chain in the catch.
	/// </summary>
	public void LoadSettings2(bool secondTry, bool foundFile, object mySaveObject)
	{
		gc = GameController.gameController;
		string myStr = gc.sessionDataBig.GetSaveSlotText();
		// The path is rebuilt from the save slot rather than passed in, so it must stay identical
		// to the one LoadSettings checked.
		string settingsFile = "/CloudData/" + myStr + "GameSettings.dat";
		if (secondTry)
		{
			settingsFile = "/BackupData/" + myStr + "BackupGameSettings2.dat";
		}
		Debug.Log("LOADSETTINGS2: " + foundFile);
		// On UWP and GDK a missing file is not counted as loaded; on other builds reaching this
		// point is enough.
		if (foundFile || (!gc.usingUWP && !gc.usingGDK))
		{
			loadedSettings = true;
		}
		if (foundFile)
		{
			FileStream fileStream = null;

			try
			{
				SettingsSaveData settingsSaveData = null;
				// The helper's object is used for real consoles, for UWP, and whenever one is
				// supplied. Under fakeConsole the file on disk is always read instead.
				if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
				{
					Debug.Log("SET LOAD SETTINGS DATA");
					// The cast throws if the helper delivered some other type, and that lands in
					// the recovery catch like a bad file.
					settingsSaveData = (SettingsSaveData)mySaveObject;
                }
				else
                {
					string dataPath = Application.persistentDataPath;
					if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
					{
						dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
					}
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					// The binder limits what the stream may instantiate; a forbidden type throws
					// inside Deserialize and is handled as corruption.
					binaryFormatter.Binder = new SettingsDataBinder();
					fileStream = File.Open(dataPath + settingsFile, FileMode.Open);
					settingsSaveData = (SettingsSaveData)binaryFormatter.Deserialize(fileStream);
					// Closed here on success; after an exception the catch closes it before the
					// file is copied aside and the load retried.
					fileStream.Close();
				}
				gc.sessionDataBig.musicVolume = settingsSaveData.musicVolume;
				gc.sessionDataBig.SFXVolume = settingsSaveData.SFXVolume;
				gc.sessionDataBig.gameLanguage = settingsSaveData.gameLanguage;
				gc.sessionDataBig.screenShakeDisabled = settingsSaveData.screenShakeDisabled;
                try
                {
					gc.sessionDataBig.screenShakeHalved = settingsSaveData.screenShakeHalved;
				}
				catch
                {

                }
				gc.sessionDataBig.freezeFramesDisabled = settingsSaveData.freezeFramesDisabled;
				gc.sessionDataBig.damageNumbersDisabled = settingsSaveData.damageNumbersDisabled;
				gc.sessionDataBig.objectGlowDisabled = settingsSaveData.objectGlowDisabled;
				gc.sessionDataBig.autoSortInventory = settingsSaveData.autoSortInventory;
				gc.sessionDataBig.autoAim = settingsSaveData.autoAim;
				// A stored "Full" is mapped to "On", so code reading autoAim never gets "Full"
				// from a loaded file.
				if (gc.sessionDataBig.autoAim == "Full")
				{
					gc.sessionDataBig.autoAim = "On";
				}
				gc.sessionDataBig.pvp = settingsSaveData.pvp;
				gc.sessionDataBig.trackpadMode = settingsSaveData.trackpadMode;
				gc.sessionDataBig.showPlayerIdentifier = settingsSaveData.showPlayerIdentifier;
                try
                {
					gc.sessionDataBig.noShowNPCIdentifier = settingsSaveData.noShowNPCIdentifier;
				}
				catch
                {

                }
				gc.sessionDataBig.timerOn = settingsSaveData.timerOn;
                try
                {
					gc.sessionDataBig.profanityFilter = settingsSaveData.profanityFilter;
				}
				catch
                {

                }

				gc.sessionDataBig.multLANPlayerName = settingsSaveData.multLANPlayerName;
				gc.sessionDataBig.multLANLevelSetting = settingsSaveData.multLANLevelSetting;
				gc.sessionDataBig.multInternetLevelSetting = settingsSaveData.multInternetLevelSetting;
				gc.sessionDataBig.multHostPort = settingsSaveData.multHostPort;
				gc.sessionDataBig.multIPAddress = settingsSaveData.multIPAddress;
				gc.sessionDataBig.multClientPort = settingsSaveData.multClientPort;
				gc.sessionDataBig.multGameTitle = settingsSaveData.multGameTitle;
				gc.sessionDataBig.multPassword = settingsSaveData.multPassword;
				gc.sessionDataBig.multPlayerLimit = settingsSaveData.multPlayerLimit;
				gc.sessionDataBig.multFilter = settingsSaveData.multFilter;
				gc.sessionDataBig.slowMotionMenus = settingsSaveData.slowMotionMenus;
				gc.sessionDataBig.slowMotionCinematic = settingsSaveData.slowMotionCinematic;
				gc.sessionDataBig.autoEquipWeapons = settingsSaveData.autoEquipWeapons;
				gc.sessionDataBig.bloodEnabled = settingsSaveData.bloodEnabled;
				gc.sessionDataBig.soundWhenUnfocused = settingsSaveData.soundWhenUnfocused;
				gc.sessionDataBig.alienFXEnabled = settingsSaveData.alienFXEnabled;
                try
                {
					gc.sessionDataBig.fontSelection = settingsSaveData.fontSelection;
					gc.sessionDataBig.endLevelTimer = settingsSaveData.endLevelTimer;
				}
				catch
                {

                }
				gc.sessionDataBig.splitScreenMode = settingsSaveData.splitScreenMode;
				gc.sessionDataBig.splitScreenModeFourPlayer = settingsSaveData.splitScreenModeFourPlayer;
				gc.sessionDataBig.cameraSpeedKeyboard = settingsSaveData.cameraSpeedKeyboard;
				gc.sessionDataBig.cameraSpeedG1 = settingsSaveData.cameraSpeedG1;
				gc.sessionDataBig.cameraSpeedG2 = settingsSaveData.cameraSpeedG2;
				gc.sessionDataBig.cameraSpeedG3 = settingsSaveData.cameraSpeedG3;
				gc.sessionDataBig.cameraSpeedG4 = settingsSaveData.cameraSpeedG4;
				gc.sessionDataBig.vibrationG1 = settingsSaveData.vibrationG1;
				gc.sessionDataBig.vibrationG2 = settingsSaveData.vibrationG2;
				gc.sessionDataBig.vibrationG3 = settingsSaveData.vibrationG3;
				gc.sessionDataBig.vibrationG4 = settingsSaveData.vibrationG4;
				gc.sessionDataBig.buttonImagesG1 = settingsSaveData.buttonImagesG1;
				gc.sessionDataBig.buttonImagesG2 = settingsSaveData.buttonImagesG2;
				gc.sessionDataBig.buttonImagesG3 = settingsSaveData.buttonImagesG3;
				gc.sessionDataBig.buttonImagesG4 = settingsSaveData.buttonImagesG4;
				gc.sessionDataBig.swapMouseButtons = settingsSaveData.swapMouseButtons;
				gc.sessionDataBig.minimapSetting = settingsSaveData.minimapSetting;

				gc.sessionDataBig.twitchOn = settingsSaveData.twitchOn;
				gc.sessionDataBig.twitchName = settingsSaveData.twitchName;
				gc.sessionDataBig.twitchChannel = settingsSaveData.twitchChannel;
				gc.sessionDataBig.twitchOAuth = settingsSaveData.twitchOAuth;
				gc.sessionDataBig.twitchVoteDuration = settingsSaveData.twitchVoteDuration;
				gc.sessionDataBig.twitchTraits = settingsSaveData.twitchTraits;
				gc.sessionDataBig.twitchLevelFeelings = settingsSaveData.twitchLevelFeelings;
				gc.sessionDataBig.twitchRewards = settingsSaveData.twitchRewards;
				gc.sessionDataBig.fanTranslationsOn = settingsSaveData.fanTranslationsOn;
				gc.sessionDataBig.specialCharacterSizeFitting = settingsSaveData.specialCharacterSizeFitting;
				gc.sessionDataBig.usePolishCharacters = settingsSaveData.usePolishCharacters;
				gc.sessionDataBig.regionSetting = settingsSaveData.regionSetting;

				gc.sessionDataBig.joystickAssignments = settingsSaveData.joystickAssignments;

				gc.sessionDataBig.proTips = settingsSaveData.proTips;
				gc.sessionDataBig.earlyProTips = settingsSaveData.earlyProTips;
				gc.sessionDataBig.finishedEarlyProTips = settingsSaveData.finishedEarlyProTips;
			}
			catch
			{
				// Recovery chain. On the first failure in a desktop-style build, the bad file is
				// copied aside and the backup is tried. If the backup fails on a non-console
				// build, it is copied aside and replaced by a fresh defaults file. Otherwise the
				// defaults are applied in memory only. Example on desktop: a corrupt
				// GameSettings.dat leads to LoadSettings(true), and if BackupGameSettings2.dat is
				// corrupt too, CreateSettingsFile writes defaults and reloads them.
				if (!secondTry && !gc.usingUWP && (!gc.consoleVersion || gc.fakeConsole))
				{
					Debug.LogError("Failed to Load GameSettings, Trying Backup");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch { }
					// The second argument names the file being set aside; the next branch passes
					// BackupGameSettings2.dat instead.
					gc.unlocks.CopyToCorrupted(settingsFile, "GameSettings.dat", "");
					LoadSettings(true);
				}
                else if (!gc.consoleVersion && !gc.fakeConsole)
                {
					// Reached when the backup also failed on a build that is neither a console nor
					// fakeConsole. With fakeConsole set, a failed backup skips this branch and
					// ends in the in-memory defaults.
					Debug.LogError("Failed to Load GameSettings, Creating New One");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch { }
					gc.unlocks.CopyToCorrupted(settingsFile, "BackupGameSettings2.dat", "");
					CreateSettingsFile();
				}
				else
				{
					// LoadNormalSettingsNoFile sets only the game-settings fields, so tech values
					// already loaded stay in place.
					Debug.LogError("Failed to Load GameSettings, loading default settings");
					LoadNormalSettingsNoFile();
				}
			}
		}
		else
		{
			// A missing file gets a fresh defaults file, which CreateSettingsFile then loads.
			CreateSettingsFile();
		}
	}

	/// <summary>
	/// Tech counterpart of LoadSettings, using the purpose name "LoadTechSettings". The file sits
	/// directly in the data root, and the second try reads BackupData/BackupTechSettings2.dat.
	/// </summary>
	public void LoadTechSettings(bool secondTry = false)
	{
		gc = GameController.gameController;
		string text = "/TechSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/BackupTechSettings2.dat";
        }
		if (gc.consoleVersion && !gc.fakeConsole)
		{
			gc.consoleFunctions.LoadData("TechSettings", "LoadTechSettings", secondTry);
			return;
		}
		if (gc.usingUWP)
		{
			gc.uwpFunctions.LoadData("TechSettings", "LoadTechSettings", secondTry);
			return;
		}
		if (gc.usingGDK)
		{
			gc.gdkFunctions.LoadData("TechSettings", "LoadTechSettings", secondTry);
			return;
		}
		string text2 = Application.persistentDataPath;
		if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
		{
			text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		if (File.Exists(text2 + text))
		{
			LoadTechSettings2(secondTry, true, null);
		}
		else
		{
			LoadTechSettings2(secondTry, false, null);
		}
	}

	/// <summary>
	/// Applies tech settings and runs the upgrade check. Besides copying fields, it replaces a
	/// saveSlot of 0 with 1, compares the stored version with gc.version, and flags the first-run
	/// menu when setup was never completed. Failures follow the same backup-then-recreate chain as
	/// LoadSettings2. A missing file creates a new one while couldNotCreateFile is under 5 on
	/// non-console builds.
	/// </summary>
	public void LoadTechSettings2(bool secondTry, bool foundFile, object mySaveObject)
	{
		gc = GameController.gameController;
		string text = "/TechSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/BackupTechSettings2.dat";
		}

		Debug.Log("LOADTECHSETTINGS2: " + foundFile);

		if (foundFile || (!gc.usingUWP && !gc.usingGDK))
		{
			loadedTechSettings = true;
		}
		if (foundFile)
		{
			FileStream fileStream = null;
			try
			{
				TechSettingsSaveData techSettingsSaveData = null;
				if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
				{
					techSettingsSaveData = (TechSettingsSaveData)mySaveObject;
				}
				else
                {
					string text2 = Application.persistentDataPath;
					if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
					{
						text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
					}
					BinaryFormatter binaryFormatter3 = new BinaryFormatter();
					fileStream = File.Open(text2 + text, FileMode.Open);
					techSettingsSaveData = (TechSettingsSaveData)binaryFormatter3.Deserialize(fileStream);
					fileStream.Close();
				}
				gc.sessionDataBig.setupFirstTime = techSettingsSaveData.setupFirstTime;
				gc.sessionDataBig.lightingType = techSettingsSaveData.lightingType;
				gc.sessionDataBig.vSyncEnabled = techSettingsSaveData.vSyncEnabled;
                try
                {
					gc.sessionDataBig.softwareCursor = techSettingsSaveData.softwareCursor;
					// Cursor setup runs right after the flag is read, so the cursor matches the
					// loaded value.
					gc.mouseCursorSet.SetupCursors();
				}
				catch
                {

                }
				gc.sessionDataBig.monitorNum = techSettingsSaveData.monitorNum;
				gc.sessionDataBig.fullScreen = techSettingsSaveData.fullScreen;
                try
                {
					gc.sessionDataBig.fullScreenMode = techSettingsSaveData.fullScreenMode;
				}
				catch
                {
					if (gc.sessionDataBig.fullScreen)
                    {
						gc.sessionDataBig.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
					}
                    else
                    {
						gc.sessionDataBig.fullScreenMode = FullScreenMode.Windowed;
					}
                }
				// Finds the index of the current screen size in Screen.resolutions. Later matches
				// overwrite earlier ones, so when one size is listed at several refresh rates the
				// last index wins: entries 4 and 5 both matching give 5. With no match, resNum
				// keeps the value read from the file.
				Resolution[] resolutions = Screen.resolutions;
				int num2 = 0;
				foreach (Resolution resolution in resolutions)
				{
					if (resolution.width == Screen.width && resolution.height == Screen.height)
					{
						techSettingsSaveData.resNum = num2;
					}
					num2++;
				}

				gc.sessionDataBig.player1Controller = techSettingsSaveData.player1Controller;
				gc.sessionDataBig.player2Controller = techSettingsSaveData.player2Controller;
				gc.sessionDataBig.player1Keyboard = techSettingsSaveData.player1Keyboard;
				gc.sessionDataBig.player1Gamepad = techSettingsSaveData.player1Gamepad;
				gc.sessionDataBig.player2Gamepad = techSettingsSaveData.player2Gamepad;

                try
                {
					gc.sessionDataBig.saveSlot = techSettingsSaveData.saveSlot;
				}
				catch
                {
					gc.sessionDataBig.saveSlot = 1;
                }
				// A slot of 0 becomes 1, so the session always names a real slot after a load.
				if (gc.sessionDataBig.saveSlot == 0)
                {
					gc.sessionDataBig.saveSlot = 1;
				}
				// Also true when no version was stored. Any mismatch leads to a re-save, so the
				// file ends up carrying the running version.
				if (techSettingsSaveData.currentVersion != gc.version || techSettingsSaveData.currentVersion == null || techSettingsSaveData.currentVersion == "")
				{
					string thisVersion = techSettingsSaveData.currentVersion;
					// SaveTechSettings only schedules the write for the end of the frame; once it
					// runs, the next start sees matching versions and skips this block.
					SaveTechSettings();
					// A listed old build, or no recorded version, resets both settings files to
					// defaults and invalidates both saved games. CreateTechSettingsFile records
					// the running version, so its reload passes this check without repeating the
					// wipe.
					if (buildsToBeCleared.Contains(thisVersion) || thisVersion == null)
					{
						CreateSettingsFile();
						CreateTechSettingsFile();
						gc.saveGame.Invalidate(false);
						gc.saveGame.Invalidate(true);
					}
					// Checked independently of the wipe, so a build in both lists gets both
					// effects; this list covers more builds.
					if (controlsToBeCleared.Contains(thisVersion) || thisVersion == null)
					{
						gc.playerControl.resetControls = true;
					}
				}
				// An unfinished setup marks the start menu as a first startup. A
				// specialShowVersion build clears that flag instead and marks setup as done on the
				// loaded data.
				if (!techSettingsSaveData.setupFirstTime)
				{
					if (gc.specialShowVersion)
					{
						GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = false;
						techSettingsSaveData.setupFirstTime = true;
					}
					else if (gc.demoMode)
					{
						GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = true;
					}
					else
					{
						GameObject.Find("MainGUI").transform.Find("MainMenu").GetComponent<MenuGUI>().firstStartup = true;
					}
				}
			}
			catch
			{
				// Same recovery chain as LoadSettings2, except the middle branch tests only
				// consoleVersion, so fakeConsole builds also reach CreateTechSettingsFile.
				if (!secondTry && !gc.usingUWP && (!gc.consoleVersion || gc.fakeConsole))
				{
					Debug.LogError("Failed to Load TechSettings, Trying Backup");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch { }
					gc.unlocks.CopyToCorrupted(text, "TechSettings.dat", "");
					LoadTechSettings(true);
				}
                else if (!gc.consoleVersion)
                {
					Debug.LogError("Failed to Load TechSettings, Creating New One");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch { }
					gc.unlocks.CopyToCorrupted(text, "BackupTechSettings2.dat", "");
					CreateTechSettingsFile();
				}
				else
				{
					Debug.LogError("Failed to Load TechSettings, loading default settings");
					// LoadTechSettingsNoFile sets only display, cursor and slot values.
					LoadTechSettingsNoFile();
				}
			}
		}
		else if (couldNotCreateFile < 5 && (!gc.consoleVersion || gc.fakeConsole))
		{
			// Runs only while fewer than five creations have failed and the build is not a real
			// console; otherwise a missing file leaves the session as it was.
			CreateTechSettingsFile();
		}
	}

	/// <summary>
	/// Puts every game and tech setting into sessionDataBig without touching disk;
	/// CreateSettingsFile and CreateTechSettingsFile use it when writing fails. Its values must
	/// match the defaults written by those two methods, so the in-memory fallback behaves like a
	/// freshly written file. Console builds get "Med" lighting, others "Full".
	/// </summary>
	public void LoadSettingsNoFile()
	{
		Debug.LogError("LoadSettingsNoFile");
		gc = GameController.gameController;
		if (gc.consoleVersion)
		{
			gc.sessionDataBig.lightingType = "Med";
		}
		else
		{
			gc.sessionDataBig.lightingType = "Full";
		}
		gc.sessionDataBig.musicVolume = 60;
		gc.sessionDataBig.SFXVolume = 70;
		gc.sessionDataBig.gameLanguage = "";
		gc.sessionDataBig.screenShakeDisabled = false;
		gc.sessionDataBig.screenShakeHalved = false;
		gc.sessionDataBig.freezeFramesDisabled = false;
		gc.sessionDataBig.damageNumbersDisabled = false;
		gc.sessionDataBig.objectGlowDisabled = false;
		gc.sessionDataBig.autoSortInventory = true;
		gc.sessionDataBig.autoAim = "On";
		gc.sessionDataBig.pvp = true;
		gc.sessionDataBig.trackpadMode = false;
		gc.sessionDataBig.showPlayerIdentifier = false;
		gc.sessionDataBig.noShowNPCIdentifier = false;
		gc.sessionDataBig.timerOn = false;
		gc.sessionDataBig.profanityFilter = false;
		gc.sessionDataBig.multLANPlayerName = "";
		gc.sessionDataBig.multLANLevelSetting = "NewGame";
		gc.sessionDataBig.multInternetLevelSetting = "NewGame";
		gc.sessionDataBig.multHostPort = "7777";
		// The default address is probed from the network interfaces at the moment the defaults are
		// applied.
		gc.sessionDataBig.multIPAddress = FindIPAddress();
		gc.sessionDataBig.multClientPort = "7777";
		gc.sessionDataBig.multGameTitle = "";
		gc.sessionDataBig.multPassword = "";
		gc.sessionDataBig.multPlayerLimit = 4;
		// Builds flagged usingGalaxy, usingUWP or usingUWPFake default the multiplayer filter to
		// "VersionNum"; all others use "None".
		if (gc.usingGalaxy || gc.usingUWP || gc.usingUWPFake)
        {
			gc.sessionDataBig.multFilter = "VersionNum";
		}
		else
        {
			gc.sessionDataBig.multFilter = "None";
		}
		gc.sessionDataBig.slowMotionMenus = true;
		gc.sessionDataBig.slowMotionCinematic = true;
		gc.sessionDataBig.autoEquipWeapons = true;
		gc.sessionDataBig.bloodEnabled = true;
		gc.sessionDataBig.soundWhenUnfocused = false;
		gc.sessionDataBig.alienFXEnabled = true;
        try
        {
			gc.sessionDataBig.fontSelection = "NormalFont";
			gc.sessionDataBig.endLevelTimer = false;
		}
        catch
        {

        }
		gc.sessionDataBig.splitScreenMode = "FullAndSplit";
		gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
		gc.sessionDataBig.vSyncEnabled = true;
		if (gc.usingUWP)
		{
			gc.sessionDataBig.softwareCursor = true;
		}
		else
		{
			gc.sessionDataBig.softwareCursor = false;
		}
		// Runs again after softwareCursor is set, so the cursor matches the new value.
		gc.mouseCursorSet.SetupCursors();
		gc.sessionDataBig.monitorNum = 0;
		gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		gc.sessionDataBig.saveSlot = 1;
		gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		gc.sessionDataBig.vibrationG1 = 100;
		gc.sessionDataBig.vibrationG2 = 100;
		gc.sessionDataBig.vibrationG3 = 100;
		gc.sessionDataBig.vibrationG4 = 100;
		gc.sessionDataBig.buttonImagesG1 = "Recommended";
		gc.sessionDataBig.buttonImagesG2 = "Recommended";
		gc.sessionDataBig.buttonImagesG3 = "Recommended";
		gc.sessionDataBig.buttonImagesG4 = "Recommended";
		gc.sessionDataBig.swapMouseButtons = false;
		gc.sessionDataBig.minimapSetting = "AlwaysOn";
		gc.sessionDataBig.fullScreen = true;
		gc.sessionDataBig.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
		gc.sessionDataBig.twitchOn = false;
		gc.sessionDataBig.twitchName = "";
		gc.sessionDataBig.twitchChannel = "";
		gc.sessionDataBig.twitchOAuth = "";
		gc.sessionDataBig.twitchVoteDuration = 30;
		gc.sessionDataBig.twitchTraits = true;
		gc.sessionDataBig.twitchLevelFeelings = true;
		gc.sessionDataBig.twitchRewards = true;
		gc.sessionDataBig.fanTranslationsOn = false;
		gc.sessionDataBig.specialCharacterSizeFitting = false;
		gc.sessionDataBig.usePolishCharacters = false;
		gc.sessionDataBig.regionSetting = "Far";
		// Same current-resolution lookup as in LoadTechSettings2: the last matching index wins,
		// and with no match resNum is left unchanged.
		Resolution[] resolutions = Screen.resolutions;
		int num2 = 0;
		foreach (Resolution resolution in resolutions)
		{
			if (resolution.width == Screen.width && resolution.height == Screen.height)
			{
				gc.sessionDataBig.resNum = num2;
			}
			num2++;
		}

		// Five joystick assignment entries, the same list that CreateSettingsFile and
		// LoadNormalSettingsNoFile produce.
		gc.sessionDataBig.joystickAssignments = new List<int>();
		gc.sessionDataBig.joystickAssignments.Add(0);
		gc.sessionDataBig.joystickAssignments.Add(0);
		gc.sessionDataBig.joystickAssignments.Add(1);
		gc.sessionDataBig.joystickAssignments.Add(2);
		gc.sessionDataBig.joystickAssignments.Add(3);

		// The tip lists are reset to fresh empty lists rather than null.
		gc.sessionDataBig.proTips = new List<string>();
		gc.sessionDataBig.earlyProTips = new List<string>();
		gc.sessionDataBig.finishedEarlyProTips = false;
	}

	/// <summary>
	/// Applies default display, cursor and slot values only. It runs when a console build fails to
	/// read tech settings, and from CreateTechSettingsFile once its reload limit is reached.
	/// </summary>
	public void LoadTechSettingsNoFile()
	{
		Debug.LogError("LoadTechSettingsNoFile");
		gc = GameController.gameController;
		if (gc.consoleVersion)
		{
			gc.sessionDataBig.lightingType = "Med";
		}
		else
		{
			gc.sessionDataBig.lightingType = "Full";
		}
		gc.sessionDataBig.vSyncEnabled = true;
		if (gc.usingUWP)
		{
			gc.sessionDataBig.softwareCursor = true;
		}
		else
		{
			gc.sessionDataBig.softwareCursor = false;
		}
		gc.mouseCursorSet.SetupCursors();
		gc.sessionDataBig.monitorNum = 0;
		Resolution[] resolutions2 = Screen.resolutions;
		int num2 = 0;
		foreach (Resolution resolution2 in resolutions2)
		{
			if (resolution2.width == Screen.width && resolution2.height == Screen.height)
			{
				gc.sessionDataBig.resNum = num2;
			}
			num2++;
		}

		gc.sessionDataBig.fullScreen = true;
		gc.sessionDataBig.fullScreenMode = FullScreenMode.ExclusiveFullScreen;

		gc.sessionDataBig.saveSlot = 1;
    }

	/// <summary>
	/// Game-settings-only defaults in memory, used by LoadSettings2 when a console build cannot
	/// read its file. Unlike LoadSettingsNoFile it leaves tech values and the cursor alone and does
	/// not refresh gc.
	/// </summary>
	public void LoadNormalSettingsNoFile()
	{
		gc.sessionDataBig.musicVolume = 60;
		gc.sessionDataBig.SFXVolume = 70;
		gc.sessionDataBig.gameLanguage = "";
		gc.sessionDataBig.screenShakeDisabled = false;
		gc.sessionDataBig.screenShakeHalved = false;
		gc.sessionDataBig.freezeFramesDisabled = false;
		gc.sessionDataBig.damageNumbersDisabled = false;
		gc.sessionDataBig.objectGlowDisabled = false;
		gc.sessionDataBig.autoSortInventory = true;
		gc.sessionDataBig.autoAim = "On";
		gc.sessionDataBig.pvp = true;
		gc.sessionDataBig.trackpadMode = false;
		gc.sessionDataBig.showPlayerIdentifier = false;
		gc.sessionDataBig.noShowNPCIdentifier = false;
		gc.sessionDataBig.timerOn = false;
		gc.sessionDataBig.profanityFilter = false;
		gc.sessionDataBig.multLANPlayerName = "";
		gc.sessionDataBig.multLANLevelSetting = "NewGame";
		gc.sessionDataBig.multInternetLevelSetting = "NewGame";
		gc.sessionDataBig.multHostPort = "7777";
		gc.sessionDataBig.multIPAddress = FindIPAddress();
		gc.sessionDataBig.multClientPort = "7777";
		gc.sessionDataBig.multGameTitle = "";
		gc.sessionDataBig.multPassword = "";
		gc.sessionDataBig.multPlayerLimit = 4;
		if (gc.usingGalaxy || gc.usingUWP || gc.usingUWPFake)
		{
			gc.sessionDataBig.multFilter = "VersionNum";
		}
		else
		{
			gc.sessionDataBig.multFilter = "None";
		}
		gc.sessionDataBig.slowMotionMenus = true;
		gc.sessionDataBig.slowMotionCinematic = true;
		gc.sessionDataBig.autoEquipWeapons = true;
		gc.sessionDataBig.bloodEnabled = true;
		gc.sessionDataBig.soundWhenUnfocused = false;
		gc.sessionDataBig.alienFXEnabled = true;
		gc.sessionDataBig.fontSelection = "NormalFont";
		gc.sessionDataBig.endLevelTimer = false;
		gc.sessionDataBig.splitScreenMode = "FullAndSplit";
		gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
		gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		gc.sessionDataBig.vibrationG1 = 100;
		gc.sessionDataBig.vibrationG2 = 100;
		gc.sessionDataBig.vibrationG3 = 100;
		gc.sessionDataBig.vibrationG4 = 100;
		gc.sessionDataBig.buttonImagesG1 = "Recommended";
		gc.sessionDataBig.buttonImagesG2 = "Recommended";
		gc.sessionDataBig.buttonImagesG3 = "Recommended";
		gc.sessionDataBig.buttonImagesG4 = "Recommended";
		gc.sessionDataBig.swapMouseButtons = false;
		gc.sessionDataBig.minimapSetting = "AlwaysOn";
		gc.sessionDataBig.twitchOn = false;
		gc.sessionDataBig.twitchName = "";
		gc.sessionDataBig.twitchChannel = "";
		gc.sessionDataBig.twitchOAuth = "";
		gc.sessionDataBig.twitchVoteDuration = 30;
		gc.sessionDataBig.twitchTraits = true;
		gc.sessionDataBig.twitchLevelFeelings = true;
		gc.sessionDataBig.twitchRewards = true;
		gc.sessionDataBig.fanTranslationsOn = false;
		gc.sessionDataBig.specialCharacterSizeFitting = false;
		gc.sessionDataBig.usePolishCharacters = false;
		gc.sessionDataBig.regionSetting = "Far";
		gc.sessionDataBig.joystickAssignments = new List<int>();
		gc.sessionDataBig.joystickAssignments.Add(0);
		gc.sessionDataBig.joystickAssignments.Add(0);
		gc.sessionDataBig.joystickAssignments.Add(1);
		gc.sessionDataBig.joystickAssignments.Add(2);
		gc.sessionDataBig.joystickAssignments.Add(3);
		gc.sessionDataBig.proTips = new List<string>();
		gc.sessionDataBig.earlyProTips = new List<string>();
		gc.sessionDataBig.finishedEarlyProTips = false;
	}

	/// <summary>
	/// Writes a default game settings file for the current slot and loads it back. Console and UWP
	/// builds hand the data to their helper; other builds write into CloudData directly, then pass
	/// the file to cloud save and, on GDK, to the GDK helper. resetControls is raised at the end
	/// whatever the outcome.
	/// </summary>
	public void CreateSettingsFile()
	{
		Debug.Log("CREATE SETTINGS FILE");
		gc = GameController.gameController;
		if (gc.usingGDK)
		{
			// The GDK helper's loadingData flag is cleared before the new file is produced.
			gc.gdkFunctions.loadingData = false;
		}
		Debug.Log("CreateSettings -5");
		string text = Application.persistentDataPath;
		if (!gc.consoleVersion || gc.fakeConsole)
		{
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
			{
				text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
				{
					Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
				}
			}
			if (!Directory.Exists(text + "/CloudData/"))
			{
				Debug.Log("CreateSettings -4");
				Directory.CreateDirectory(text + "/CloudData/");
			}
			Debug.Log("CreateSettings -3");
			// If the folder is still missing, the in-memory defaults are applied at once.
			if (!Directory.Exists(text + "/CloudData/"))
			{
				Debug.Log("CreateSettings -2");
				Debug.LogError("Could not create directory");
				LoadSettingsNoFile();
			}
		}
		Debug.Log("CreateSettings -1");
		try
		{
			var data = new SettingsSaveData();
			data.musicVolume = 60;
			data.SFXVolume = 70;
			data.gameLanguage = "";
			data.screenShakeDisabled = false;
			data.screenShakeHalved = false;
			data.freezeFramesDisabled = false;
			data.damageNumbersDisabled = false;
			data.objectGlowDisabled = false;
			data.autoSortInventory = true;
			data.autoAim = "On";
			data.pvp = true;
			data.trackpadMode = false;
			data.showPlayerIdentifier = false;
			data.noShowNPCIdentifier = false;
			data.timerOn = false;
			data.profanityFilter = false;
			data.multLANPlayerName = "";
			data.multLANLevelSetting = "NewGame";
			data.multInternetLevelSetting = "NewGame";
			data.multHostPort = "7777";
			data.multIPAddress = FindIPAddress();
			data.multClientPort = "7777";
			data.multGameTitle = "";
			data.multPassword = "";
			data.multPlayerLimit = 4;
			if (gc.usingGalaxy || gc.usingUWP || gc.usingUWPFake)
			{
				data.multFilter = "VersionNum";
			}
			else
			{
				data.multFilter = "None";
			}
			data.slowMotionMenus = true;
			data.slowMotionCinematic = true;
			data.autoEquipWeapons = true;
			data.bloodEnabled = true;
			data.soundWhenUnfocused = false;
			data.alienFXEnabled = true;
			data.fontSelection = "NormalFont";
			data.endLevelTimer = false;
			data.splitScreenMode = "FullAndSplit";
			data.splitScreenModeFourPlayer = "Full";
			data.cameraSpeedKeyboard = 0.1f;
			data.cameraSpeedG1 = 0.025f;
			data.cameraSpeedG2 = 0.025f;
			data.cameraSpeedG3 = 0.025f;
			data.cameraSpeedG4 = 0.025f;
			data.vibrationG1 = 100;
			data.vibrationG2 = 100;
			data.vibrationG3 = 100;
			data.vibrationG4 = 100;
			data.buttonImagesG1 = "Recommended";
			data.buttonImagesG2 = "Recommended";
			data.buttonImagesG3 = "Recommended";
			data.buttonImagesG4 = "Recommended";
			data.swapMouseButtons = false;
			data.minimapSetting = "AlwaysOn";
			data.twitchOn = false;
			data.twitchName = "";
			data.twitchChannel = "";
			data.twitchOAuth = "";
			data.twitchVoteDuration = 30;
			data.twitchTraits = true;
			data.twitchLevelFeelings = true;
			data.twitchRewards = true;
			data.fanTranslationsOn = false;
			data.specialCharacterSizeFitting = false;
			data.usePolishCharacters = false;
			data.regionSetting = "Far";
			data.joystickAssignments = new List<int>();
			data.joystickAssignments.Add(0);
			data.joystickAssignments.Add(0);
			data.joystickAssignments.Add(1);
			data.joystickAssignments.Add(2);
			data.joystickAssignments.Add(3);
			string myStr = gc.sessionDataBig.GetSaveSlotText();
			// Unlike the save coroutine, this path continues to the reload after handing the data
			// to the console or UWP helper.
			if (gc.consoleVersion && !gc.fakeConsole)
			{
				gc.consoleFunctions.SaveData(data, myStr + "GameSettings");
			}
			else if (gc.usingUWP)
			{
				gc.uwpFunctions.SaveData(data, myStr + "GameSettings");
			}
			else
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// The file is created directly rather than through Temp.dat and File.Replace, so
				// whatever was there is overwritten and no backup is made.
				FileStream fileStream = File.Create(text + "/CloudData/" + myStr + "GameSettings.dat");
				binaryFormatter.Serialize(fileStream, data);
				Debug.Log("CreateSettings 3");
				fileStream.Close();
				gc.steamGog.CloudSave(text + "/CloudData/" + myStr + "GameSettings.dat");
				if (gc.usingGDK)
				{
					gc.gdkFunctions.SaveData(data, myStr + "GameSettings", binaryFormatter);
				}
				Debug.Log("CreateSettings 4");
			}
			// Recursion guard, since each reload through LoadSettings can come back here while the
			// file is missing or unreadable. Trace with a disk that never keeps the file: the
			// counter goes 0 to 1 to 2 to 3 over three nested reloads. The fourth
			// CreateSettingsFile finds 3 and applies LoadSettingsNoFile, and the reset below runs
			// as the calls unwind.
			if (settingsLoadTries < 3)
			{
				settingsLoadTries++;
				LoadSettings(false);
			}
            else
            {
				LoadSettingsNoFile();
			}
			// Reset after the nested reload returns, so a later, unrelated failure gets the full
			// three tries again.
			settingsLoadTries = 0;
		}
		catch
		{
			// A failed write falls back to the in-memory defaults and counts toward the limit
			// checked in LoadTechSettings2.
			Debug.LogError("Couldn't create new file!");
			LoadSettingsNoFile();
			couldNotCreateFile++;
		}
		// Controls are reset whenever defaults are created, including when the write failed.
		gc.playerControl.resetControls = true;
	}

	/// <summary>
	/// Tech counterpart of CreateSettingsFile. It builds defaults stamped with the running version
	/// and slot 1, stores them per platform, reloads them under techSettingsLoadTries and flags the
	/// start menu as a first startup. Unlike CreateSettingsFile, the reload step here runs even
	/// after a failed write.
	/// </summary>
	public void CreateTechSettingsFile()
	{
		gc = GameController.gameController;
		if (gc.usingGDK)
		{
			gc.gdkFunctions.loadingData = false;
		}
		try
		{
			var data = new TechSettingsSaveData();
			if (gc.consoleVersion)
			{
				data.lightingType = "Med";
			}
			else
			{
				data.lightingType = "Full";
			}
			data.vSyncEnabled = true;
			if (gc.usingUWP)
			{
				data.softwareCursor = true;
			}
			else
			{
				data.softwareCursor = false;
			}
			data.monitorNum = 0;
			data.fullScreen = true;
			data.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
			// Same resolution lookup; data.resNum stays at its default when no entry matches the
			// screen.
			Resolution[] resolutions2 = Screen.resolutions;
			int num2 = 0;
			foreach (Resolution resolution2 in resolutions2)
			{
				if (resolution2.width == Screen.width && resolution2.height == Screen.height)
				{
					data.resNum = num2;
				}
				num2++;
			}
			
			// Recording the running version lets the reload pass the upgrade check in
			// LoadTechSettings2.
			data.currentVersion = gc.version;
			data.saveSlot = 1;

			if (gc.consoleVersion && !gc.fakeConsole)
			{
				gc.consoleFunctions.SaveData(data, "TechSettings");
			}
			else if (gc.usingUWP)
			{
				gc.uwpFunctions.SaveData(data, "TechSettings");
			}
			else
			{
				string text = Application.persistentDataPath;
				if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
				{
					text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
				}
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				FileStream fileStream = File.Create(text + "/TechSettings.dat");
				binaryFormatter.Serialize(fileStream, data);
				fileStream.Close();
				if (gc.usingGDK)
				{
					gc.gdkFunctions.SaveData(data, "TechSettings", binaryFormatter);
				}
			}
		}
		catch
		{
			// A failed write applies the full in-memory defaults and adds to couldNotCreateFile.
			// The reload below still runs and can return here until techSettingsLoadTries or the
			// counter in LoadTechSettings2 stops it.
			Debug.LogError("Couldn't create new file!");
			LoadSettingsNoFile();
			couldNotCreateFile++;
		}
		if (techSettingsLoadTries < 3)
		{
			techSettingsLoadTries++;
			LoadTechSettings(false);
		}
		else
        {
			LoadTechSettingsNoFile();
		}
		// Reset after the reload returns, as in CreateSettingsFile.
		techSettingsLoadTries = 0;
		// Same first-startup choice as LoadTechSettings2 makes for an unfinished setup: off for
		// specialShowVersion, on for the demo or main menu otherwise.
		if (gc.specialShowVersion)
		{
			GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = false;
		}
		else if (gc.demoMode)
		{
			GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = true;
		}
		else
		{
			GameObject.Find("MainGUI").transform.Find("MainMenu").GetComponent<MenuGUI>().firstStartup = true;
		}
		// Controls are reset after every tech-defaults creation, independent of the write result.
		gc.playerControl.resetControls = true;
	}

	/// <summary>
	/// Waits three seconds, then loads Rewired's default joystick, keyboard and mouse maps for
	/// players 0 and 1.
	/// </summary>
	IEnumerator CreateFile2()
	{
		yield return new WaitForSeconds(3f);
		Rewired.ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
		Rewired.ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
		Rewired.ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
		Rewired.ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
		Rewired.ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
		Rewired.ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
	}

	/// <summary>
	/// Callback for the platform storage helpers when a load succeeds. purposeName is the tag given
	/// to the helper's LoadData call and selects the continuation, which receives foundFile true
	/// and the loaded object. An unknown purpose is ignored.
	/// </summary>
	public void ConsoleDataLoadCompleted(object o, string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		switch (purposeName)
		{
			case "LoadTechSettings":
				gc.saveLoad.LoadTechSettings2(secondTry, true, o);
				break;
			case "LoadSettings":
				gc.saveLoad.LoadSettings2(secondTry, true, o);
				break;
			case "LoadUnlockData":
				gc.unlocks.LoadUnlockData2(secondTry, true, o);
				break;
			case "IsValid":
				// Host is tested before client, so a name containing both strings counts as a host
				// save; other names are passed as neither.
				if (loadedFileName.Contains("SavedGameHost"))
				{
					gc.saveGame.IsValid2(true, o, true, false);
				}
				else if (loadedFileName.Contains("SavedGameClient"))
				{
					gc.saveGame.IsValid2(true, o, true, true);
				}
				else
				{
					gc.saveGame.IsValid2(true, o, false, false);
				}
				break;
			// "Load" only separates host saves from all others; client saves arrive under
			// "LoadClient".
			case "Load":
				if (loadedFileName.Contains("SavedGameHost"))
				{
					gc.saveGame.Load2(secondTry, true, o, true);
				}
				else
				{
					gc.saveGame.Load2(secondTry, true, o, false);
				}
				break;
			case "LoadClient":
				gc.saveGame.LoadClient2(secondTry, true, o);
				break;
			case "DepleteContinue":
				gc.saveGame.DepleteContinue2(true, o);
				break;
			case "LoadCharacterLight":
				// The character creation script is looked up by scene object name only when it is
				// not cached yet.
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				gc.mainGUI.characterCreationScript.LoadCharacterLight2(extraNum, secondTry, true, o);
				break;
			case "LoadCharacter":
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				gc.mainGUI.characterCreationScript.LoadCharacter2(extraString, secondTry, true, o);
				break;
			case "OpenLoad":
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				gc.mainGUI.characterCreationScript.OpenLoad2(extraNum, o);
				break;
			// The three config purposes share one loader, which receives purposeName to know which
			// config it is reading.
			case "RewardConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, true, o);
				break;
			case "TraitConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, true, o);
				break;
			case "MutatorConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, true, o);
				break;
		}
	}

	/// <summary>
	/// Failure counterpart of ConsoleDataLoadCompleted: the same purposes continue with foundFile
	/// false and a null object. LoadSettings2 and LoadTechSettings2 answer that by creating
	/// defaults.
	/// </summary>
	public void ConsoleDataLoadFailed(string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		switch (purposeName)
		{
			case "LoadTechSettings":
				gc.saveLoad.LoadTechSettings2(secondTry, false, null);
				break;
			case "LoadSettings":
				gc.saveLoad.LoadSettings2(secondTry, false, null);
				break;
			case "LoadUnlockData":
				gc.unlocks.LoadUnlockData2(secondTry, false, null);
				break;
			case "IsValid":
				if (loadedFileName.Contains("SavedGameHost"))
				{
					gc.saveGame.IsValid2(false, null, true, false);
				}
				else if (loadedFileName.Contains("SavedGameClient"))
				{
					gc.saveGame.IsValid2(false, null, true, true);
				}
				else
				{
					gc.saveGame.IsValid2(false, null, false, false);
				}
				break;
			case "Load":
				if (loadedFileName.Contains("SavedGameHost"))
				{
					gc.saveGame.Load2(secondTry, false, null, true);
				}
				else
				{
					gc.saveGame.Load2(secondTry, false, null, false);
				}
				break;
			case "LoadClient":
				gc.saveGame.LoadClient2(secondTry, false, null);
				break;
			case "DepleteContinue":
				gc.saveGame.DepleteContinue2(false, null);
				break;
			case "LoadCharacterLight":
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				// Only GDK builds forward extraNum on failure; other builds pass 0.
				if (gc.usingGDK)
				{
					gc.mainGUI.characterCreationScript.LoadCharacterLight2(extraNum, secondTry, false, null);
				}
                else
                {
					gc.mainGUI.characterCreationScript.LoadCharacterLight2(0, secondTry, false, null);
				}
				break;
			case "LoadCharacter":
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				// The requested name is not forwarded on failure; an empty string takes its place.
				gc.mainGUI.characterCreationScript.LoadCharacter2("", secondTry, false, null);
				break;
			case "OpenLoad":
				if (gc.mainGUI.characterCreationScript == null)
				{
					gc.mainGUI.characterCreationScript = GameObject.Find("CharacterCreation").GetComponent<CharacterCreation>();
				}
				if (gc.usingGDK)
				{
					gc.mainGUI.characterCreationScript.OpenLoad2(extraNum, null);
				}
				else
                {
					gc.mainGUI.characterCreationScript.OpenLoad2(0, null);
				}
				break;
			case "RewardConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, false, null);
				break;
			case "TraitConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, false, null);
				break;
			case "MutatorConfigs":
				gc.saveConfigs.LoadConfig2(purposeName, secondTry, false, null);
				break;
		}
	}

	/// <summary>
	/// Picks a LAN address for the multiplayer defaults: the first IPv4 address on a wireless or
	/// Ethernet interface whose text contains "192", otherwise the fixed fallback. The match is a
	/// substring test anywhere in the address text, and interface enumeration order decides which
	/// of several matches is returned.
	/// </summary>
	public string FindIPAddress()
	{
		string adressLan = "192.168.0.2";
		NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		foreach (NetworkInterface ni in networkInterfaces)
		{
			// Only wireless and Ethernet interfaces are scanned, so loopback and other adapter
			// types never supply the address.
			if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
			{
				IPInterfaceProperties properties = ni.GetIPProperties();
				foreach (var item2 in properties.UnicastAddresses)
				{
					// Only IPv4 is considered; IPv6 addresses on the same interface are skipped.
					if (item2.Address.AddressFamily == AddressFamily.InterNetwork)
					{
						if (item2.Address.ToString().Contains("192"))
						{
							adressLan = item2.Address.ToString();
							return adressLan;
						}
					}
				}
			}
		}
		return adressLan;
	}

	/// <summary>
	/// Returns the display label for a storage entry in the given language. The language key picks
	/// the table, and any unrecognised key falls to the English table in default. A nameType
	/// missing from the table breaks out and returns an empty string. For example, ("TechSettings",
	/// "german") gives the German label, while ("Unlocks", "english") gives an empty string.
	/// </summary>
	public string GetPS4SaveName(string nameType, string myLanguage)
    {
        switch (myLanguage)
        {
			case "english":
				switch (nameType)
                {
					case "GameUnlocks":
						return "Game Unlocks";
					case "GameSettings":
						return "Game Settings";
					case "TechSettings":
						return "Tech Settings";
					case "SavedGame":
						return "Saved Game";
					case "SavedGameHost":
						return "Host Saved Game";
					case "SavedGameClient":
						return "Client Saved Game";
				}
				break;
			case "spanish":
				switch (nameType)
                {
					case "GameUnlocks":
						return "Juego desbloqueado";
					case "GameSettings":
						return "Configuraciones de juego";
					case "TechSettings":
						return "Configuraciones tecnológicas";
					case "SavedGame":
						return "Juego guardado";
					case "SavedGameHost":
						return "Juego guardado por el anfitrión";
					case "SavedGameClient":
						return "Juego guardado por el cliente";
				}
				break;
			case "brazilian":
				switch (nameType)
                {
					case "GameUnlocks":
						return "Jogo Desbloqueia";
					case "GameSettings":
						return "Configurações do jogo";
					case "TechSettings":
						return "Configurações tecnológicas";
					case "SavedGame":
						return "Jogo salvo";
					case "SavedGameHost":
						return "Jogo salvo pelo gospedeira";
					case "SavedGameClient":
						return "Jogo salvo pelo cliente";
				}
				break;
			case "french":
				switch (nameType)
                {
					case "GameUnlocks":
						return "Déverrouillage du jeu";
					case "GameSettings":
						return "Paramètres de jeu";
					case "TechSettings":
						return "Paramètres techniques";
					case "SavedGame":
						return "Jeu sauvegardé";
					case "SavedGameHost":
						return "Hôte Sauvegardé Jeu";
					case "SavedGameClient":
						return "Jeu enregistré par le client";
				}
				break;
			case "german":
				switch (nameType)
                {
					case "GameUnlocks":
						return "Spiel schaltet sich frei";
					case "GameSettings":
						return "Spieleinstellungen";
					case "TechSettings":
						return "Tech-Einstellungen";
					case "SavedGame":
						return "Spiel gespeichert";
					case "SavedGameHost":
						return "Host Gespeichertes Spiel";
					case "SavedGameClient":
						return "Client gespeichertes Spiel";
				}
				break;
			case "russian":
				switch (nameType)
				{
					case "GameUnlocks":
						return "Игра разблокирует";
					case "GameSettings":
						return "Настройки игры";
					case "TechSettings":
						return "Технические настройкиs";
					case "SavedGame":
						return "Сохраненная игра";
					case "SavedGameHost":
						return "Хост Сохраненная игра";
					case "SavedGameClient":
						return "Клиент Сохраненная Игра";
				}
				break;
			case "schinese":
				switch (nameType)
				{
					case "GameUnlocks":
						return "游戏解锁";
					case "GameSettings":
						return "游戏设置";
					case "TechSettings":
						return "技术设置";
					case "SavedGame":
						return "保存了游戏";
					case "SavedGameHost":
						return "主持人保存的游戏";
					case "SavedGameClient":
						return "客户保存游戏";
				}
				break;
			case "koreana":
				switch (nameType)
				{
					case "GameUnlocks":
						return "게임 잠금 해제";
					case "GameSettings":
						return "게임 설정";
					case "TechSettings":
						return "기술 설정";
					case "SavedGame":
						return "저장된 게임";
					case "SavedGameHost":
						return "저장된 게임 호스트";
					case "SavedGameClient":
						return "클라이언트 저장된 게임";
				}
				break;
			// Unknown language keys land here, so every recognised nameType gets a label in any
			// language.
			default:
				switch (nameType)
				{
					case "GameUnlocks":
						return "Game Unlocks";
					case "GameSettings":
						return "Game Settings";
					case "TechSettings":
						return "Tech Settings";
					case "SavedGame":
						return "Saved Game";
					case "SavedGameHost":
						return "Host Saved Game";
					case "SavedGameClient":
						return "Client Saved Game";
				}
				break;
		}

		return "";
	}
}
