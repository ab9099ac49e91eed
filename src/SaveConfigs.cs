/*
 * Saves, lists, loads and deletes named configs, each a list of item unlock, trait or challenge
 * names. A save builds a ConfigSaveData from session data through SaveElements. It writes the data
 * through the console, UWP or GDK helpers, or serializes it to CloudData/<configType>/<name>.dat
 * and keeps backup copies. A load picks the same backend. The desktop path goes through
 * LoadConfig2, which deserializes with ConfigSaveDataBinder, retries once from the backup, and
 * hands the names to LoadElements. The configType field chooses both the folder and the kind of
 * element, so it must be set, as OpenLoadConfig does, before saving or loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class ConfigSaveData
{
	public string configName;

	public string configType;

	public List<string> activeElements = new List<string>();
}

/// <summary>
/// Limits what BinaryFormatter may create while reading configs. The type is resolved from
/// "typeName, assemblyName", and only ConfigSaveData, List&lt;string&gt; and string are returned.
/// Any other type throws SerializationException, which the catch blocks in LoadConfig2 and
/// OpenLoadConfig handle.
/// </summary>
sealed class ConfigSaveDataBinder : SerializationBinder
{
	public override System.Type BindToType(string assemblyName, string typeName)
	{
		System.Type foundType = System.Type.GetType(typeName + ", " + assemblyName);

		if (foundType == typeof(ConfigSaveData) || foundType == typeof(List<string>) || foundType == typeof(string))
		{
			return foundType;
		}

		throw new SerializationException("Unexpected type in config data: " + typeName);
	}
}

public class SaveConfigs : MonoBehaviour
{
	GameController gc;

	public string nameChosen;

	public string curDeleting;

	public string configType;

	public bool savingConfigs;

	public bool loadedConfig;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	/// <summary>
	/// Skipped while savingConfigs is true or in debug mode.
	/// </summary>
	public void SaveConfig()
	{
		if (savingConfigs == false)
		{
			if (gc.debugMode == false)
			{
				SaveConfig2();
			}
		}
	}

	public void SaveConfig2()
	{
		try
		{
			bool newSave = false;

			string myDataPath = Application.persistentDataPath;

			// The base folder is persistentDataPath. On Windows, outside UWP and when
			// usingMyDocuments is set, it is MyDocuments/<dataFolder> instead. The load, delete
			// and list methods resolve the path the same way.
			if (gc.consoleVersion == false || gc.fakeConsole)
			{
				if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
				{
					myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
				}

				if (Directory.Exists(myDataPath) == false)
				{
					Directory.CreateDirectory(myDataPath);
				}

				if (Directory.Exists(myDataPath + "/CloudData/" + configType + "/") == false)
				{
					Directory.CreateDirectory(myDataPath + "/CloudData/" + configType + "/");
				}

				// If the folder still does not exist after the create attempt, the save stops
				// without writing anything.
				if (Directory.Exists(myDataPath + "/CloudData/" + configType + "/") == false)
				{
					Debug.LogError("Could not create directory");
					return;
				}
			}

			ConfigSaveData data = new ConfigSaveData();


			data.configName = nameChosen;


			// The stored configType comes from the menu type, not from the configType field.
			// OpenLoadConfig compares it against the menu type when filtering UWP and GDK saves.
			data.configType = gc.mainGUI.scrollingMenuScript.menuType;


			SaveElements(data, 0);

			if (gc.consoleVersion && gc.fakeConsole == false)
			{
				gc.consoleFunctions.SaveData(data, "RC_" + nameChosen);
			}
			else if (gc.usingUWP == true)
			{
				gc.uwpFunctions.SaveData(data, "RC_" + nameChosen, "RC_" + nameChosen);
			}
			else
			{
				BinaryFormatter binFormatMain = new BinaryFormatter();
				FileStream fileMain = null;


				// A new name is written straight to its file. An existing one is written to
				// Temp.dat and swapped in by File.Replace, so the old file survives if serializing
				// fails partway.
				if (File.Exists(myDataPath + "/CloudData/" + configType + "/" + nameChosen + ".dat") == false)
				{
					newSave = true;
					fileMain = File.Create(myDataPath + "/CloudData/" + configType + "/" + nameChosen + ".dat");
				}
				else
				{
					if (gc.usingUWP)
					{
						fileMain = File.Create(myDataPath + "/CloudData/" + configType + "/" + nameChosen + ".dat");
					}
					else
					{
						fileMain = File.Create(myDataPath + "/CloudData/" + configType + "/Temp.dat");
					}
				}


				binFormatMain.Serialize(fileMain, data);

				fileMain.Close();


				if (newSave == false)
				{
					if (gc.usingUWP == false)
					{
						// File.Replace moves the previous version into
						// BackupData/Backup<name>.dat. One second later, BackupConfig writes the
						// new data there and pushes that previous version on to Backup<name>2.dat,
						// which LoadConfig reads on its second try.
						File.Replace(myDataPath + "/CloudData/" + configType + "/Temp.dat",
						myDataPath + "/CloudData/" + configType + "/" + nameChosen + ".dat",
						myDataPath + "/BackupData/Backup" + nameChosen + ".dat");
					}

					StartCoroutine(BackupConfig(myDataPath, nameChosen, data));
				}
				 

				gc.steamGog.CloudSave(myDataPath + "/CloudData/" + configType + "/" + nameChosen + ".dat");

				if (gc.usingGDK)
				{
					gc.gdkFunctions.SaveData(data, "RC_" + nameChosen, "RC_" + nameChosen, binFormatMain);
				}
			}
		}
		catch
		{
			Debug.LogError("Couldn't save config data!");
		}
	}

	/// <summary>
	/// On consoles, names go into the session list for configSlot, which is cleared first, and the
	/// unlock data is then saved. Elsewhere they go into data.activeElements. Reward and trait
	/// configs store only the unlocks marked notActive. Mutator configs store every current
	/// challenge.
	/// </summary>
	public void SaveElements(ConfigSaveData data, int configSlot)
	{
		if (configType == "RewardConfigs")
		{
			if (gc.consoleVersion)
			{
				gc.sessionDataBig.rewardConfigConsoleList[configSlot].Clear();
			}

			for (int i = 0; i < gc.sessionDataBig.itemUnlocks.Count; i++)
			{
				if (gc.sessionDataBig.itemUnlocks[i].notActive)
				{
					if (gc.consoleVersion == false)
					{
						data.activeElements.Add(gc.sessionDataBig.itemUnlocks[i].unlockName);
					}
					else
					{
						gc.sessionDataBig.rewardConfigConsoleList[configSlot].Add(gc.sessionDataBig.itemUnlocks[i].unlockName);
					}
				}
			}
		}
		else if (configType == "TraitConfigs")
		{
			if (gc.consoleVersion)
			{
				gc.sessionDataBig.traitConfigConsoleList[configSlot].Clear();
			}

			for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
			{
				if (gc.sessionDataBig.traitUnlocks[i].notActive)
				{
					if (gc.consoleVersion == false)
					{ 
						data.activeElements.Add(gc.sessionDataBig.traitUnlocks[i].unlockName);
					}
					else
					{
						gc.sessionDataBig.traitConfigConsoleList[configSlot].Add(gc.sessionDataBig.traitUnlocks[i].unlockName);
					}
				}
			}
		}
		else if (configType == "MutatorConfigs")
		{
			if (gc.consoleVersion)
			{
				gc.sessionDataBig.mutatorConfigConsoleList[configSlot].Clear();
			}

			for (int i = 0; i < gc.sessionDataBig.challenges.Count; i++)
			{
				if (gc.consoleVersion == false)
				{
					data.activeElements.Add(gc.sessionDataBig.challenges[i]);
				}
				else
				{
					gc.sessionDataBig.mutatorConfigConsoleList[configSlot].Add(gc.sessionDataBig.challenges[i]);
				}
			}
		}

		if (gc.consoleVersion)
		{
			gc.unlocks.SaveUnlockData();
		}
	}

	/// <summary>
	/// On consoles, loadedConfig is cleared and loading is handed to consoleFunctions with the
	/// "LoadConfig" tag. UWP and GDK hand off to their helpers. On desktop, LoadConfig2 runs
	/// directly. When secondTry is true, the file read is Backup&lt;name&gt;2.dat.
	/// </summary>
	public void LoadConfig(string configName, bool secondTry)
	{
		gc = GameController.gameController;

		string myDataPath = Application.persistentDataPath;

		if (gc.consoleVersion == false || gc.fakeConsole)
		{
			if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
			{
				myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
		}


		string myPathMain = "/CloudData/" + configType + "/" + configName + ".dat";

		if (secondTry)
		{
			myPathMain = "/BackupData/Backup" + configName + "2.dat";
		}


		if (gc.consoleVersion && gc.fakeConsole == false)
		{
			loadedConfig = false;

			gc.consoleFunctions.LoadData("RC_" + configName, "LoadConfig", secondTry);
		}
		//UWP data loading using the UWP helper library functions
		else if (gc.usingUWP == true)
		{
			gc.uwpFunctions.LoadData("RC_" + configName, gc.mainGUI.scrollingMenuScript.menuType, secondTry, 0, "", "RC_" + configName);
		}
		else if (gc.usingGDK)
		{
			gc.gdkFunctions.LoadData("RC_" + configName, gc.mainGUI.scrollingMenuScript.menuType, secondTry, 0, "", "RC_" + configName);
		}
		else
		{
			string fullPathMain = myDataPath + myPathMain;
						
			if (File.Exists(fullPathMain))
			{
				LoadConfig2(configName, secondTry, true, null);
			}
			else
			{
				// When the file is missing, LoadConfig2 still runs. It sets loadedConfig and
				// applies nothing, so the current selections stay as they are.
				LoadConfig2(configName, secondTry, false, null);
			}
		}
	}

	/// <summary>
	/// Waits one second, then writes the backup. On UWP the backup file is overwritten directly.
	/// Elsewhere the data goes through a temp file, and the older backup is kept as
	/// Backup&lt;name&gt;2.dat.
	/// </summary>
	private IEnumerator BackupConfig(string myDataPath, string nameChosen, ConfigSaveData data)
	{
		yield return new WaitForSeconds(1);


		if (gc.usingUWP == true)
		{
			BinaryFormatter binFormatMain = new BinaryFormatter();
			FileStream fileMain = File.Create(myDataPath + "/BackupData/Backup" + nameChosen + ".dat");

			binFormatMain.Serialize(fileMain, data);

			fileMain.Close();
		}
		else
		{
			BinaryFormatter binFormatMain = new BinaryFormatter();
			FileStream fileMain = File.Create(myDataPath + "/BackupData/Temp.dat");

			binFormatMain.Serialize(fileMain, data);

			fileMain.Close();

			File.Replace(myDataPath + "/BackupData/Temp.dat",
			myDataPath + "/BackupData/Backup" + nameChosen + ".dat",
			myDataPath + "/BackupData/Backup" + nameChosen + "2.dat");
		}
	}

	public void LoadConfig2 (string configName, bool secondTry, bool foundFile, object mySaveObject)
	{
		gc = GameController.gameController;

		string myDataPath = Application.persistentDataPath;

		if (gc.consoleVersion == false || gc.fakeConsole)
		{
			if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
			{
				myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
		}


		string myPathMain = "/CloudData/" + configType + "/" + configName + ".dat";

		if (secondTry)
		{
			myPathMain = "/BackupData/Backup" + configName + "2.dat";
		}


		ConfigSaveData data = null;

		loadedConfig = true;

		if (foundFile)
		{
			FileStream fileMain = null;

			try
			{
				// Data already loaded by a platform helper is used as is, unless fakeConsole
				// forces the desktop file read.
				if ((gc.consoleVersion == true || gc.usingUWP == true || mySaveObject != null) && gc.fakeConsole == false)
				{
					data = (ConfigSaveData)mySaveObject;
				}
				else
				{
					BinaryFormatter binFormatMain = new BinaryFormatter();
					binFormatMain.Binder = new ConfigSaveDataBinder();
					fileMain = File.Open(myDataPath + myPathMain, FileMode.Open);

					data = (ConfigSaveData)binFormatMain.Deserialize(fileMain);

					fileMain.Close();
				}
			}
			catch
			{
				// On a first try on desktop outside UWP, the stream is closed, the bad file is
				// copied aside by CopyToCorrupted, and LoadConfig is called again with secondTry
				// true. A failed second try only logs and copies, so at most one retry happens.
				if (secondTry == false)
				{
					if (gc.consoleVersion == false || gc.fakeConsole)
					{
						if (gc.usingUWP == false)
						{
							Debug.LogError("Failed to Load Config Data for " + configName + ", Trying Backup");

							try
							{
								if (fileMain != null)
								{
									fileMain.Close();
								}
							}
							catch
							{
							}

							gc.unlocks.CopyToCorrupted(myPathMain, configName + ".dat", "");

							LoadConfig(configName, true);
						}
						else
						{
							Debug.LogError("Failed to Load Config Data for " + configName + "!");

							try
							{
								if (fileMain != null)
								{
									fileMain.Close();
								}
							}
							catch
							{
							}

							gc.unlocks.CopyToCorrupted(myPathMain, configName + "2.dat", "");
						}
					}
					else
					{
						Debug.LogError("Failed to Load Config Data for " + configName + "!");

						try
						{
							if (fileMain != null)
							{
								fileMain.Close();
							}
						}
						catch
						{
						}

						gc.unlocks.CopyToCorrupted(myPathMain, configName + "2.dat", "");
					}
				}
				else
				{
					Debug.LogError("Failed to Load Config Data for " + configName + "!");

					try
					{
						if (fileMain != null)
						{
							fileMain.Close();
						}
					}
					catch
					{
					}

					gc.unlocks.CopyToCorrupted(myPathMain, configName + "2.dat", "");
				}
			}
		}

		// data stays null when the file was missing or could not be read. In that case no element
		// is changed.
		if (data != null)
		{
			LoadElements(data.activeElements);
		}
	}

	public void LoadElements(List<string> activeElements)
	{
		if (configType == "RewardConfigs")
		{
			// All flags are reset first, so a name in the config turns its notActive flag on only
			// if that unlock exists and is unlocked. Names that are unknown or still locked are
			// ignored.
			for (int i = 0; i < gc.sessionDataBig.itemUnlocks.Count; i++)
			{
				gc.sessionDataBig.itemUnlocks[i].notActive = false;
			}

			for (int v = 0; v < activeElements.Count; v++)
			{
				for (int i = 0; i < gc.sessionDataBig.itemUnlocks.Count; i++)
				{
					if (gc.sessionDataBig.itemUnlocks[i].unlockName == activeElements[v])
					{ 
						if (gc.sessionDataBig.itemUnlocks[i].unlocked)
						{
							gc.sessionDataBig.itemUnlocks[i].notActive = true;
						}
					}
				}
			}
		}
		else if (configType == "TraitConfigs")
		{
			for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
			{
				gc.sessionDataBig.traitUnlocks[i].notActive = false;
			}

			for (int v = 0; v < activeElements.Count; v++)
			{
				for (int i = 0; i < gc.sessionDataBig.traitUnlocks.Count; i++)
				{
					if (gc.sessionDataBig.traitUnlocks[i].unlockName == activeElements[v])
					{
						if (gc.sessionDataBig.traitUnlocks[i].unlocked)
						{
							gc.sessionDataBig.traitUnlocks[i].notActive = true;
						}
					}
				}
			}
		}
		else if (configType == "MutatorConfigs")
		{
			// Both challenge lists are rebuilt only from names that resolve to an unlocked
			// Challenge unlock.
			gc.challenges.Clear();
			gc.originalChallenges.Clear();
			for (int v = 0; v < activeElements.Count; v++)
			{
				Unlock curUnlock = gc.unlocks.GetUnlock(activeElements[v], "Challenge");

				if (curUnlock != null)
				{
					if (curUnlock.unlocked)
					{
						gc.challenges.Add(activeElements[v]);
						gc.originalChallenges.Add(activeElements[v]);
					}
				}
			}

			gc.mainGUI.characterSelectScript.RefreshSuperSpecials();

			if (gc.multiplayerMode && gc.serverPlayer)
			{
				gc.playerAgent.objectMult.SendChatAnnouncement("LoadedNewChallenges", "", "");

				gc.playerAgent.objectMult.LoadedMutators();
			}

			// The session data is pointed at the same list objects as the game controller, not at
			// copies.
			gc.sessionDataBig.challenges = gc.challenges;
			gc.sessionDataBig.originalChallenges = gc.originalChallenges;


			gc.SetDailyRunText();
		}
	}

	public void DeleteConfigData()
	{
		string name = curDeleting;


		// UWP and GDK delete the stored entry by its "RC_" key and return before any file path is
		// built.
		if (gc.usingUWP == true)
		{
			gc.uwpFunctions.DeleteIndividualDataUWP("RC_" + curDeleting);
			return;
		}
		else if (gc.usingGDK == true)
		{
			gc.gdkFunctions.DeleteIndividualDataGDK("RC_" + curDeleting, "playerSlot_" + 1);
			return;
		}


		string myDataPath1 = Application.persistentDataPath;

		if (gc.consoleVersion == false || gc.fakeConsole)
		{
			if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
			{
				myDataPath1 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
		}

		File.Delete(myDataPath1 + "/CloudData/" + configType + "/" + name + ".dat");
	}

	public List<ConfigSaveData> dataList = new List<ConfigSaveData>();

	/// <summary>
	/// Fills dataList for the config picker and sets configType, which later save, load and delete
	/// calls rely on.
	/// </summary>
	public void OpenLoadConfig(string myConfigType)
	{
		configType = myConfigType;

		if (gc.consoleVersion)
		{
			dataList.Clear();

			if (myConfigType == "RewardConfigs")
			{
				for (int i = 0; i < gc.sessionDataBig.rewardConfigConsoleList.Length; i++)
				{
					List<string> unlockList = gc.sessionDataBig.rewardConfigConsoleList[i];

					ConfigSaveData data = new ConfigSaveData();

					// Console configs are fixed slots, each named "<ConfigNum text> #n" from 1
					// upward. Their activeElements refers to the session slot list itself.
					data.configName = gc.nameDB.GetName("ConfigNum", "Interface") + " #" + (i + 1);
					data.activeElements = unlockList;

					dataList.Add(data);
				}
			}
			else if (myConfigType == "TraitConfigs")
			{
				for (int i = 0; i < gc.sessionDataBig.traitConfigConsoleList.Length; i++)
				{
					List<string> unlockList = gc.sessionDataBig.traitConfigConsoleList[i];

					ConfigSaveData data = new ConfigSaveData();

					data.configName = gc.nameDB.GetName("ConfigNum", "Interface") + " #" + (i + 1);
					data.activeElements = unlockList;

					dataList.Add(data);
				}
			}
			else if (myConfigType == "MutatorConfigs")
			{
				for (int i = 0; i < gc.sessionDataBig.mutatorConfigConsoleList.Length; i++)
				{
					List<string> unlockList = gc.sessionDataBig.mutatorConfigConsoleList[i];

					ConfigSaveData data = new ConfigSaveData();

					data.configName = gc.nameDB.GetName("ConfigNum", "Interface") + " #" + (i + 1);
					data.activeElements = unlockList;

					dataList.Add(data);
				}
			}


		}
		else
		{
			string myDataPath = Application.persistentDataPath;

			if (gc.consoleVersion == false || gc.fakeConsole)
			{
				if (gc.usingUWP == true)
				{
					dataList.Clear();
					for (int i = 0; i < gc.uwpFunctions.fileNamesMultiple.Count; i++)
					{
						// Only preloaded entries whose file name contains "RC_" and whose stored
						// configType equals the current menu type are listed.
						if (gc.uwpFunctions.fileNamesMultiple[i].Contains("RC_"))
						{
							ConfigSaveData data = (ConfigSaveData)gc.uwpFunctions.fileObjectsMultiple[i];

							if (data.configType == gc.mainGUI.scrollingMenuScript.menuType)
							{
								dataList.Add(data);
							}
						}
					}
				}
				else if (gc.usingGDK == true)
				{
					dataList.Clear();
					for (int i = 0; i < gc.gdkFunctions.fileNamesMultiple.Count; i++)
					{
						if (gc.gdkFunctions.fileNamesMultiple[i].Contains("RC_"))
						{
							ConfigSaveData data = (ConfigSaveData)gc.gdkFunctions.fileObjectsMultiple[i];

							if (data.configType == gc.mainGUI.scrollingMenuScript.menuType)
							{
								dataList.Add(data);
							}
						}
					}
				}
				else
				{
					if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
					{
						myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
					}

					if (Directory.Exists(myDataPath + "/CloudData/" + configType + "/") == false)
					{
						Directory.CreateDirectory(myDataPath + "/CloudData/" + configType + "/");
					}

					DirectoryInfo dir = new DirectoryInfo(myDataPath + "/CloudData/" + configType + "/");
					FileInfo[] info = dir.GetFiles();
					// A new list replaces the old one, and every file in the folder is
					// deserialized through the binder. A file that fails to read is logged and
					// left out, and the rest are still listed.
					dataList = new List<ConfigSaveData>();

					for (int i = 0; i < info.Length; i++)
					{
						string fileString = info[i].Name;

						if (File.Exists(myDataPath + "/CloudData/" + configType + "/" + fileString))
						{
							try
							{
								BinaryFormatter binFormatMain = new BinaryFormatter();
								binFormatMain.Binder = new ConfigSaveDataBinder();
								FileStream dat = File.Open(myDataPath + "/CloudData/" + configType + "/" + fileString, FileMode.Open);

								ConfigSaveData data = (ConfigSaveData)binFormatMain.Deserialize(dat);
								dataList.Add(data);

								dat.Close();
							}
							catch
							{
								Debug.LogError("Couldn't load config data!");
							}
						}
					}
				}
			}
		}
	}
}
