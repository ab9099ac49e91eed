/*
 * Bridges the game to platform services. Request methods such as SaveData, LoadData, ChangeUser
 * and the lobby calls do nothing or return fixed defaults. The Completed, Failed and notification
 * methods pass results on to GameController subsystems: menuGUI, saveLoad, the character creation
 * script and loadLevel. Those forwarding methods read gc, which stays null until RealAwake runs,
 * so RealAwake must be called after GameController.gameController is set and before any callback
 * fires. The object survives scene loads, so one instance serves the whole session.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;
public class ConsoleFunctions : MonoBehaviour
{
	private GameController gc;

	public bool consoleInitialized;

	private void Awake()
	{
		// Keeps this component across scene loads, so callbacks that arrive after a level change
		// still find it.
		Object.DontDestroyOnLoad(base.gameObject);
	}

	public void RealAwake()
	{
		// Caches the global controller, which every forwarding method below dereferences.
		gc = GameController.gameController;
	}

	public void InitializeConsole()
	{
	}

	public void InitializeConsoleCompleted()
	{
		// Looks the start screen up by object name, so an active object named StartScreen with a
		// StartScreen component must exist when this is called.
		GameObject.Find("StartScreen").GetComponent<StartScreen>().SetConsoleInitialized();
	}

	public bool AccessVirtualKeyboard(string interfaceName, uint maxCharacterCount, string currentText)
	{
		return false;
	}

	public void DismissVirtualKeyboard()
	{
		// Always reports an uncanceled dismissal with empty text, so the menu receives no typed
		// input from here.
		bool wasCanceled = false;
		string finalString = "";
		gc.menuGUI.DismissVirtualKeyboard(wasCanceled, finalString);
	}

	public void SaveData(object saveData, string saveFileName)
	{
	}

	public void LoadData(string myBlobName, string myPurposeName, bool secondTry)
	{
		// The three short overloads fill a missing extra number with 0 and a missing extra string
		// with an empty string, then delegate to the five-argument form.
		LoadData(myBlobName, myPurposeName, secondTry, 0, "");
	}

	public void LoadData(string myBlobName, string myPurposeName, bool secondTry, int myExtraNum)
	{
		LoadData(myBlobName, myPurposeName, secondTry, myExtraNum, "");
	}

	public void LoadData(string myBlobName, string myPurposeName, bool secondTry, string myExtraString)
	{
		LoadData(myBlobName, myPurposeName, secondTry, 0, myExtraString);
	}

	public void LoadData(string loadFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
	}

	public void LoadDataCompleted(object o, string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		// Hands the loaded object back to the save system together with the file name, purpose and
		// extra values it was given.
		gc.saveLoad.ConsoleDataLoadCompleted(o, loadedFileName, purposeName, secondTry, extraNum, extraString);
	}

	public void LoadDataFailed(string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		gc.saveLoad.ConsoleDataLoadFailed(loadedFileName, purposeName, secondTry, extraNum, extraString);
	}

	public void LoadAllCharacters()
	{
	}

	public void LoadAllCharactersCompleted(List<object> objectList)
	{
		gc.mainGUI.characterCreationScript.ConsoleCharacterDirectoryLoadCompleted(objectList);
	}

	public void DeleteData(string deleteFileName)
	{
	}

	public void ChangeUser()
	{
	}

	public void ChangeUserCompleted()
	{
		gc.menuGUI.ChangedUser();
	}

	public void ChangeUserMidGame()
	{
		// Passes an empty name, since no user name is read here.
		string activeUserName = "";
		gc.menuGUI.ChangeUserMidGame(activeUserName);
	}

	public string GetUserName()
	{
		return "";
	}

	public string GetLanguage()
	{
		// The language is fixed, just as GetUserName always returns an empty string.
		return "english";
	}

	public void GamepadDisconnected()
	{
		gc.menuGUI.ControllerDisconnected();
	}

	public void SetAchievement(string achievementName)
	{
	}

	public void RemoveAchievement(string achievementName)
	{
	}

	public void SetPlayerStat(string statName, int statNum)
	{
	}

	public bool CanPlayOnline()
	{
		// Reports no online access; the lobby queries below likewise return an empty string or 0.
		return false;
	}

	public void InitializeMultiplayer()
	{
	}

	public void StartHost(string matchName, int matchSize, string matchPassword)
	{
	}

	public void MatchCreated(bool success, string extendedInfo, MatchInfo myMatchInfo)
	{
	}

	public void StartClient(string myPublicIP, string myInternalIP, ulong myGuid, NetworkID myMatchID, string externalIPv6, string localIPv6, string myPassword)
	{
	}

	public void MatchJoined(bool success, string extendedInfo, MatchInfo myMatchInfo)
	{
	}

	public void CreateLobby(int savedMatchSize)
	{
	}

	public void LobbyCreated()
	{
	}

	public void SetLobbyData(string myKey, string myVal)
	{
	}

	public void LeaveLobby()
	{
	}

	public void UnregisterLobby()
	{
	}

	public void RequestLobbyList(string regionSetting)
	{
	}

	public void GotLobbyList()
	{
	}

	public string GetLobbyData(int matchID, string dataType)
	{
		return "";
	}

	public int LobbyHasFriends(int matchID)
	{
		return 0;
	}

	public void CheckIfInvitedToMatch()
	{
	}

	public void AcceptedMatchInvite()
	{
		// Accepting an invite returns to the main menu with InvitedToMatch as the reason string.
		gc.loadLevel.QuitToMainMenu("InvitedToMatch");
	}

	public void BuyDLC()
	{
	}
}
