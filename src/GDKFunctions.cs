/*
 * Bridges the game's save, load, achievement, privilege and DLC requests to the Xbox GDK through
 * the XboxSdk component and its static Helpers. A save serializes an object with the caller's
 * BinaryFormatter and hands the bytes to Helpers.Save under a file name and a playerSlot
 * container. A load runs as a coroutine that waits for sign-in, save initialization and any load,
 * save or delete already in progress. It then records the request in the cur* fields, which
 * OnGameSaveLoaded or OnGameSaveLoadFailed read back to report to gc.saveLoad. Because those
 * fields are shared, only one load may be outstanding at a time. RealAwake must run first so that
 * gc and xboxSdk are set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xbox;
using UnityEngine;

public class GDKFunctions : MonoBehaviour {
	private GameController gc;
	public XboxSdk xboxSdk;
	public bool initializing;
	public bool loadingData;
	/// <summary>
	/// Number of files still expected in a multi-file load; OnGameSaveLoaded decrements it once for
	/// each new file name, and single-file loads wait until it is 0.
	/// </summary>
	public int loadingMultipleData;
	public bool savingData;
	public bool deletingData;
	public bool gettingContainerInfo;
	private int playerNumber;
	/// <summary>
	/// The cur* fields describe the load now in flight so the callbacks can pass them on; the next
	/// load overwrites them, which is why loads wait for loadingData to clear first.
	/// </summary>
	public string curLoadFileName;
	public string curPurposeName;
	public bool curSecondTry;
	public int curExtraNum;
	public string curExtraString;
	/// <summary>
	/// Guards RealAwake so FillAchievementList runs once; a second fill would throw on the
	/// duplicate dictionary keys.
	/// </summary>
	private bool didEstablish;
	public int gettingMuteList;
	public int gettingMultiplayerPrivilege;
	public bool gettingCommunicationsPrivilege;
	public bool checkingForDLC;

	public bool hasMultiplayerPrivilege;
	public bool hasMultiplayerPrivilegeMajorNelson;
	public bool hasCommunicationsPrivilege;

	public List<string> fileNames = new List<string>();
	/// <summary>
	/// Parallel lists: fileObjectsMultiple[i] is the object loaded from fileNamesMultiple[i].
	/// </summary>
	public List<string> fileNamesMultiple = new List<string>();
	public List<object> fileObjectsMultiple = new List<object>();
	private Dictionary<string, string> achievementList = new Dictionary<string, string>();


    public void RealAwake () {
		gc = GameController.gameController;
		// Setup only happens on GDK builds and only once; on other builds xboxSdk stays unset
		// unless SignInGDK assigns it.
		if (gc.usingGDK && !didEstablish) {
			xboxSdk = GetComponent<XboxSdk>();
			FillAchievementList ();
			didEstablish = true;
		}
	}
	
	public void SignInGDK() {
		xboxSdk = GetComponent<XboxSdk>();
	}

	//for shared data(techSettings, data about characters) we use playerSlot_1, for everything else, we use specific playerSlots for each player (0 gets lumped with 1)
	public string GetSaveSlot (string myType) {
		// Shared types always go to slot 1, and saveSlot 0 also maps to 1. The Contains checks
		// match anywhere in the name: "Ch_Bob" gives "playerSlot_1", while a non-shared type with
		// saveSlot 3 gives "playerSlot_3".
		int realSaveSlot = 0;
		if (myType == "LoadTechSettings" || myType == "TechSettings" || myType.Contains ("LoadCharacter") || myType.Contains ("Ch_") || myType.Contains ("RewardConfigs") || myType.Contains ("TraitConfigs") || myType.Contains ("MutatorConfigs") || myType.Contains ("RC_")) {
			realSaveSlot = 1;
		} else if (gc.sessionDataBig.saveSlot == 0) {
			//0 gets grouped with 1
			realSaveSlot = 1;
		} else {
			realSaveSlot = gc.sessionDataBig.saveSlot;
		}
		return "playerSlot_"+realSaveSlot;
	}
	
	public void SaveData (object saveData, string saveFileName, BinaryFormatter bf) {
		// The slot worked out here feeds only the log line; the container passed on is always the
		// one GetSaveSlot returns for the file name.
		int realSaveSlot = 0;
		if (saveFileName == "TechSettings" || saveFileName.Contains ("Ch_") || saveFileName.Contains ("RC_")) {
			realSaveSlot = 1;
		} else if (gc.sessionDataBig.saveSlot == 0) {
			//0 gets grouped with 1
			realSaveSlot = 1;
		} else {
			realSaveSlot = gc.sessionDataBig.saveSlot;
		}
		Debug.Log ("SaveDataInitial1: "+saveFileName+" - "+realSaveSlot);
		SaveData (saveData, saveFileName, GetSaveSlot (saveFileName), bf);
	}
	
	public void SaveData (object saveData, string saveFileName, string saveFileContainer, BinaryFormatter bf) {
		Debug.Log ("SaveDataInitial2: "+saveFileName+" - "+saveFileContainer);
		// While savingData is true, both load coroutines keep waiting.
		savingData = true;
		SaveDataGDK (saveData, saveFileName, saveFileContainer, bf);
	}

	public void LoadData (string myBlobName, string myPurposeName, bool secondTry) {
		// These overloads fill in 0 and "" as defaults and choose the container from the purpose
		// name, not the blob name.
		LoadData (myBlobName, myPurposeName, secondTry, 0, "", GetSaveSlot (myPurposeName));
	}

	public void LoadData (string myBlobName, string myPurposeName, bool secondTry, int myExtraNum) {
		LoadData (myBlobName, myPurposeName, secondTry, myExtraNum, "", GetSaveSlot (myPurposeName));
	}

	public void LoadData (string myBlobName, string myPurposeName, bool secondTry, string myExtraString) {
		LoadData (myBlobName, myPurposeName, secondTry, 0, myExtraString, GetSaveSlot (myPurposeName));
	}

	public void LoadData (string myBlobName, string myPurposeName, bool secondTry, int extraNum, string myExtraString) {
		LoadData (myBlobName, myPurposeName, secondTry, extraNum, myExtraString, GetSaveSlot (myPurposeName));
	}

	public void LoadData (string loadFileName, string purposeName, bool secondTry, int extraNum, string extraString, string loadFileContainer) {
        Debug.Log ("LoadDataInitial: "+loadFileName);
		// Returns at once; the data arrives later through gc.saveLoad.ConsoleDataLoadCompleted or
		// ConsoleDataLoadFailed.
		StartCoroutine (LoadDataWaitForSignIn (loadFileName, purposeName, secondTry, extraNum, extraString, loadFileContainer));
	}

	private IEnumerator LoadDataWaitForSignIn (string loadFileName, string purposeName, bool secondTry, int extraNum, string extraString, string loadFileContainer) {
		Debug.LogError ("EH: "+loadFileName+" - "+purposeName+" - "+gc.steamGog.LoggedOn().ToString()+" - "+xboxSdk.gameSaveInitialized.ToString() + " - "+loadingData.ToString()+" - "+savingData.ToString()+ " - "+gc.saveLoad.loadedTechSettings.ToString());
		// Each wait polls once per frame and has no timeout.
		while (gc.steamGog.LoggedOn() == false) {
			yield return null;
		}
		while (xboxSdk.gameSaveInitialized == false) {
			yield return null;
		}
		// A pending multi-file batch also blocks single loads, so the shared cur* fields are not
		// overwritten mid-batch.
		while (loadingData || savingData || deletingData || loadingMultipleData != 0) {
			yield return null;
		}
		// Coroutines run on the main thread, so the busy check above and this flag set happen
		// without another load slipping in between.
		loadingData = true;
		curLoadFileName = loadFileName;
		curPurposeName = purposeName;
		curSecondTry = secondTry;
		curExtraNum = extraNum;
		curExtraString = extraString;
		Debug.Log ("LoadDataWaitForSignIn: "+loadFileName+" - "+loadFileContainer);
		LoadDataGDK (loadFileName, loadFileContainer);
		yield return null;
	}

	//Load multiple files at once, for things like LoadIntelConfigs
	public void LoadMultipleData (string loadedFileName, string purposeName, string loadedFileContainer) {
		StartCoroutine (LoadMultipleDataWaitForSignIn (loadedFileName, purposeName, loadedFileContainer));
	}

	/// <summary>
	/// Only the file and purpose names are recorded, so curSecondTry, curExtraNum and
	/// curExtraString keep the values from the last single load. It does not wait on
	/// loadingMultipleData, so a batch's own counter does not block its loads.
	/// </summary>
	private IEnumerator LoadMultipleDataWaitForSignIn (string loadFileName, string purposeName, string loadFileContainer) {
		while (gc.steamGog.LoggedOn() == false) {
			yield return null;
		}
		while (xboxSdk.gameSaveInitialized == false) {
			yield return null;
		}
		while (loadingData || savingData || deletingData) {
			yield return null;
		}
		loadingData = true;
		curLoadFileName = loadFileName;
		curPurposeName = purposeName;
		Debug.Log ("LoadMultipleDataWaitForSignIn: "+loadFileName+" - "+loadFileContainer);
		LoadDataGDK (loadFileName, loadFileContainer);
		yield return null;
	}

	public void GetContainerInfo () {
		// Container info is always requested for the shared slot playerSlot_1.
		string playerName = "playerSlot_1";
		gettingContainerInfo = true;
		xboxSdk.GetContainerInfo (playerName);
	}

	public void DeleteData () {
		// Deletes the whole slot named by the session's current save slot text.
		string saveSlot = gc.sessionDataBig.GetSaveSlotText ();
		DeleteDataGDK (saveSlot);
	}

	public void SetAchievement (string achievementName) {
		// Unknown names return silently; GetAchievementId would throw KeyNotFoundException for
		// them.
		if (achievementList.ContainsKey (achievementName) == false) {
			return;
		}

		string unlockedAchievement = GetAchievementId (achievementName);
		Microsoft.Xbox.XboxSdk.Helpers.UnlockAchievement (unlockedAchievement);
	}

	public string GetAchievementId (string achievementName) {
		return achievementList [achievementName];
	}

	/// <summary>
	/// Maps game achievement names to the id strings passed to UnlockAchievement.
	/// </summary>
	private void FillAchievementList () {
		Debug.LogError ("FillAchievementList");
		achievementList.Add ("CompleteTutorial", "1");
		achievementList.Add ("CompleteAnyLevel", "2");
		achievementList.Add ("CompleteLevel1", "3");
		achievementList.Add ("CompleteLevel2", "4");
		achievementList.Add ("CompleteLevel3", "5");
		achievementList.Add ("CompleteLevel4", "6");
		achievementList.Add ("CompleteLevel5", "7");
		achievementList.Add ("Floor_Floor2", "8");
		achievementList.Add ("Floor_Floor3", "9");
		achievementList.Add ("Floor_Floor4", "10");
		achievementList.Add ("Floor_Floor5", "11");
		achievementList.Add ("Agent_GangbangerB", "12");
		achievementList.Add ("Agent_Comedian", "13");
		achievementList.Add ("Agent_Businessman", "14");
		achievementList.Add ("Agent_Shopkeeper", "15");
		achievementList.Add ("Agent_Assassin", "16");
		achievementList.Add ("Agent_Athlete", "17");
		achievementList.Add ("Agent_Bartender", "18");
		achievementList.Add ("Agent_Cop", "19");
		achievementList.Add ("Agent_Gorilla", "20");
		achievementList.Add ("Agent_Scientist", "21");
		achievementList.Add ("Agent_ShapeShifter", "22");
		achievementList.Add ("Agent_Vampire", "23");
		achievementList.Add ("Agent_Werewolf", "24");
		achievementList.Add ("Agent_Wrestler", "25");
		achievementList.Add ("Agent_Cannibal", "26");
		achievementList.Add ("Agent_Slavemaster", "27");
		achievementList.Add ("Agent_Zombie", "28");
		achievementList.Add ("Agent_Firefighter", "29");
		achievementList.Add ("KilledKillerRobot", "30");
		achievementList.Add ("FoundAlien", "31");
		achievementList.Add ("RefrigeratorRun", "32");
		achievementList.Add ("KillVampireAsWerewolf", "33");
		achievementList.Add ("FallOffLevelEdge", "34");
		achievementList.Add ("CreateCustomCharacter", "35");
		achievementList.Add ("PutResurrectionInWater", "36");
		achievementList.Add ("HaveFourStatusEffects", "37");
		achievementList.Add ("EnslaveSlavemaster", "38");
		achievementList.Add ("WinArenaFight", "39");
		achievementList.Add ("KillEveryoneInLevel", "40");
		achievementList.Add ("AskNPCLeaveLevel", "41");
		achievementList.Add ("ElectrocuteInWater", "42");
		achievementList.Add ("KillWithGravestone", "43");
		achievementList.Add ("GiveCyanideCocktail", "44");
		achievementList.Add ("CompleteLevel6", "45");
		achievementList.Add ("WinElection", "46");
		achievementList.Add ("KillMayor", "47");
		achievementList.Add ("NonViolentWin", "48");
		achievementList.Add ("BadEnding", "49");
		achievementList.Add ("CompleteAnyBigQuest", "50");
	}

	public void SaveDataGDK (object saveData, string saveFileName, string saveFileContainer, BinaryFormatter bf) {
		#pragma warning disable 168
		// Serializes fully into memory and hands over the byte array; savingData is not cleared in
		// this method.
		using (var stream = new MemoryStream()) {
			bf.Serialize (stream, saveData);
			Microsoft.Xbox.XboxSdk.Helpers.Save (stream.ToArray(), saveFileName, saveFileContainer);
			Debug.LogError ("Saved GDK Data: "+saveFileName);
		}
		#pragma warning restore
	}

	//For saving/loading
	public void LoadDataGDK (string loadFileName, string loadFileContainer) {
		Debug.LogError ("LoadDataGDK: "+loadFileName+" - "+loadFileContainer);
		// Removing and then adding the handler keeps exactly one subscription across repeated
		// loads. Delegates built from the same method and target compare equal, so -= drops the
		// earlier one.
		XboxSdk.OnGameSaveLoadedHandler m_OnGameSaveLoadedHandler = new XboxSdk.OnGameSaveLoadedHandler (OnGameSaveLoaded);
		Microsoft.Xbox.XboxSdk.Helpers.OnGameSaveLoaded -= m_OnGameSaveLoadedHandler;
		Microsoft.Xbox.XboxSdk.Helpers.OnGameSaveLoaded += m_OnGameSaveLoadedHandler;

		Microsoft.Xbox.XboxSdk.Helpers.LoadSaveData (loadFileName, loadFileContainer);
	}

	void OnGameSaveLoaded (object sender, byte[] saveData) {
		BinaryFormatter bf = new BinaryFormatter ();
		// loadingData is cleared before deserializing, so the next queued load can start even if
		// this callback returns early.
		loadingData = false;
		#pragma warning disable 168
		using (var stream = new MemoryStream(saveData))
		{
			object loadedSaveData = bf.Deserialize(stream);
			// In a batch, a new file name is appended and the counter drops, for example from 2 to
			// 1 after loading "A". The data is still forwarded below. A name already in the list
			// returns without forwarding or decrementing.
			if (loadingMultipleData > 0) {
				if (fileNamesMultiple.Contains (curLoadFileName) == false) {
					fileNamesMultiple.Add (curLoadFileName);
					fileObjectsMultiple.Add (loadedSaveData);
					loadingMultipleData--;
				} else {
					return;
				}
			}
			Debug.LogError ("Loaded GDK Data: "+curLoadFileName+ " - "+curPurposeName + " - "+curSecondTry.ToString()+" - "+curExtraNum+" - "+curExtraString+" - "+loadingMultipleData);
			gc.saveLoad.ConsoleDataLoadCompleted (loadedSaveData, curLoadFileName, curPurposeName, curSecondTry, curExtraNum, curExtraString);
		}
		#pragma warning restore
	}

	public void OnGameSaveLoadFailed () {
		Debug.LogError ("Load GDK Data Failed: "+curLoadFileName+ " - "+curPurposeName + " - "+curSecondTry.ToString()+" - "+curExtraNum+" - "+curExtraString);
		// Mirrors the success path: clears the busy flag, then reports failure with the stored
		// request details.
		loadingData = false;
		gc.saveLoad.ConsoleDataLoadFailed (curLoadFileName, curPurposeName, curSecondTry, curExtraNum, curExtraString);
	}

	public void DeleteDataGDK (string saveSlot) {
		xboxSdk.DeleteSaveData (saveSlot);
	}

	//for when deleting individual files
	public void DeleteIndividualDataGDK (string deleteFileName, string deleteFileContainer) {
		Debug.Log ("DeleteDataIndividual: "+deleteFileName+" - "+deleteFileContainer);
		// Loads wait while deletingData is true.
		deletingData = true;
		xboxSdk.DeleteIndividualSaveData (deleteFileName, deleteFileContainer);
	}

	public void CheckMultiplayerPrivilege (ulong steamID) {
		// 0 means no check is pending; setting it to 1 makes repeat calls do nothing until it
		// returns to 0.
		if (gettingMultiplayerPrivilege == 0) {
			gettingMultiplayerPrivilege = 1;
			xboxSdk.CheckMultiplayerPrivilege (steamID);
		}
	}

	public void CheckCommunicationsPrivilege (ulong steamID) {
		// Unlike CheckMultiplayerPrivilege, this method reads the flag but does not set it.
		if (gettingCommunicationsPrivilege == false) {
			xboxSdk.CheckCommunicationsPrivilege (steamID);
		}
	}

	public ulong GetUserID () {
		return xboxSdk.GetUserID ();
	}

	public void GetMuteList () {
		// Marks the mute-list request as started.
		gettingMuteList = 1;
		xboxSdk.GetMuteList ();
	}

	public void CheckForDLC () {
		// Marks the DLC check as started.
		checkingForDLC = true;
		xboxSdk.CheckForDLC ();
	}
}
