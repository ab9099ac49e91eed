/*
 * Routes platform services through one MonoBehaviour: account state, DLC checks, lobbies,
 * achievements, cloud saves and Workshop publishing, backed by GOG Galaxy, Steam or the UWP/GDK
 * builds. Each method reads flags on the shared GameController to pick a backend, and most turn
 * backend exceptions into a log line plus a neutral result such as false, "" or 0. Workshop
 * publishing is a chain of steps. CreateItem's async result stores myFileId and hands control back
 * to the level editor or the character creation screen. StartItemUpdate then opens the update
 * handle that every SetItem method and SubmitItemUpdate require. CopyWorkshopItems copies
 * subscribed Workshop items into local folders, choosing the folder by which save type the item's
 * .dat file deserializes as.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Galaxy.Api;
using Steamworks;
using UnityEngine;

public class SteamGog : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake from the static GameController instance; every method below reads its
	/// platform flags through it.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// Pair recorded by AddRequestLobbyListStringFilter and read by RequestLobbyList; the values
	/// persist until overwritten, so later list requests reuse them.
	/// </summary>
	private string lobbyListKeyFilter;

	private string lobbyListValueFilter;

	/// <summary>
	/// Held in fields so the Steam registrations made in OnEnable stay referenced and are not
	/// garbage-collected.
	/// </summary>
	protected Callback<ItemInstalled_t> Callback_ItemInstalled;

	private CallResult<CreateItemResult_t> Callresult_createItemResult;

	private CallResult<SubmitItemUpdateResult_t> Callresult_submitItemUpdateResult;

	/// <summary>
	/// Id of the Workshop item made by the last successful CreateItem; every update step refuses to
	/// run while it equals PublishedFileId_t.Invalid.
	/// </summary>
	public PublishedFileId_t myFileId;

	/// <summary>
	/// Stays 0 until StartItemUpdate assigns it; the SetItem methods and SubmitItemUpdate drop
	/// their call while it is 0.
	/// </summary>
	private UGCUpdateHandle_t ugcUpdateHandle;

	/// <summary>
	/// Set to true by CreateItem and never reset in this class.
	/// </summary>
	public bool startedWorkshopHandlers;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	/// <summary>
	/// GOG needs the Galaxy manager fully initialized and a signed-in user, while UWP and GDK
	/// report ready without any check. Every other build defers to SteamManager.Initialized, and an
	/// exception from it counts as not initialized.
	/// </summary>
	public bool Initialized()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			if (GalaxyManager.Instance == null)
			{
				return false;
			}
			return GalaxyManager.Instance.GalaxyFullyInitialized && GalaxyInstance.User().SignedIn();
		}
		if (gc.usingUWP || gc.usingGDK)
		{
			return true;
		}
		try
		{
			return SteamManager.Initialized;
		}
		catch
		{
		}
		return false;
	}

	/// <summary>
	/// Only "CharacterPack" is recognized; any other string returns false with no checks. Platform
	/// queries run only when Initialized() is true, and a negative platform answer falls through to
	/// the file checks, so a CharacterPack.dat on disk still counts as installed.
	/// </summary>
	public bool DlcInstalled(string dlcType)
	{
		if (dlcType == "CharacterPack")
		{
			if (Initialized())
			{
				Debug.Log("Loading DLC");
				if (gc.usingGalaxy && gc.usingGog)
				{
					Debug.Log("Attempting to load DLC by checking GoG");
					try
					{
						if (GalaxyInstance.Apps().IsDlcInstalled(1138017190uL))
						{
							Debug.Log("Loaded Character Pack DLC (GoG)");
							return true;
						}
					}
					catch (GalaxyInstance.Error ex)
					{
						Debug.LogError("Error: Failed to check for DLC - " + dlcType + " - " + ex);
					}
				}
				// The UWP and GDK branches only log, so on those builds the answer comes from the
				// Steam check or the folder checks.
				if (gc.usingUWP)
				{
					Debug.Log("Attempting to load DLC by checking UWP");
				}
				else if (gc.usingGDK)
				{
					Debug.Log("Attempting to load DLC by checking GDK");
				}
				// Keys on usingSteamReal rather than usingSteam, unlike the lobby and account
				// methods.
				if (gc.sessionDataBig.usingSteamReal)
				{
					Debug.Log("Attempting to load DLC by checking Steam");
					if (SteamApps.BIsDlcInstalled(new AppId_t(1285810u)))
					{
						Debug.Log("Loaded Character Pack DLC (Steam)");
						return true;
					}
				}
			}
			// Path.GetFullPath(".") resolves to the process working directory, so this looks for
			// "Character Pack/CharacterPack.dat" beside the game.
			bool dlcFound = File.Exists(Path.GetFullPath(".") + "/Character Pack/CharacterPack.dat");
			Debug.Log("Checking folder for DLC: " + Path.GetFullPath(".") + "/Character Pack/: " + dlcFound);
			if (dlcFound)
			{
				Debug.Log("Loaded Character Pack DLC (Folder)");
				return true;
			}
			// On Mac the same file is also looked for inside two application bundle folders, in
			// that order.
			if (gc.macVersion)
			{
				dlcFound = File.Exists(Path.GetFullPath(".") + "/StreetsOfRogueMac.app/Character Pack/CharacterPack.dat");
				Debug.Log("Checking folder for DLC (Mac Special Folder 1): " + Path.GetFullPath(".") + "/StreetsOfRogueMac.app/Character Pack/: " + dlcFound);
				if (dlcFound)
				{
					Debug.Log("Loaded Character Pack DLC (Folder)");
					return true;
				}
				dlcFound = File.Exists(Path.GetFullPath(".") + "/Streets of Rogue.app/Character Pack/CharacterPack.dat");
				Debug.Log("Checking folder for DLC (Mac Special Folder 2): " + Path.GetFullPath(".") + "/Streets of Rogue.app/Character Pack/: " + dlcFound);
				if (dlcFound)
				{
					Debug.Log("Loaded Character Pack DLC (Folder)");
					return true;
				}
			}
			Debug.Log("Character Pack DLC not found");
		}
		return false;
	}

	/// <summary>
	/// Stricter than Initialized: GOG asks IsLoggedOn instead of SignedIn, UWP returns false rather
	/// than true, and GDK needs a gamer tag that is neither null nor empty.
	/// </summary>
	public bool LoggedOn()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			if (GalaxyManager.Instance == null)
			{
				return false;
			}
			return GalaxyManager.Instance.GalaxyFullyInitialized && GalaxyInstance.User().IsLoggedOn();
		}
		if (!gc.usingUWP)
		{
			if (gc.usingGDK)
			{
				if (gc.gdkFunctions.xboxSdk != null && gc.gdkFunctions.xboxSdk.myGamerTag != "" && gc.gdkFunctions.xboxSdk.myGamerTag != null)
				{
					return true;
				}
			}
			else
			{
				try
				{
					return SteamManager.Initialized;
				}
				catch
				{
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A Galaxy exception does not return here; it falls through, so a non-UWP build can still
	/// return the GDK gamer tag or the Steam name, and "" when no branch applies.
	/// </summary>
	public string GetPersonaName()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				return GalaxyInstance.Friends().GetPersonaName();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("GetPersonaName Error: " + ex);
			}
		}
		if (!gc.usingUWP)
		{
			if (gc.usingGDK)
			{
				if (gc.gdkFunctions.xboxSdk != null)
				{
					return gc.gdkFunctions.xboxSdk.myGamerTag;
				}
			}
			else if (gc.sessionDataBig.usingSteam)
			{
				return SteamFriends.GetPersonaName();
			}
		}
		return "";
	}

	/// <summary>
	/// The Galaxy branch checks usingGalaxy alone, unlike the account methods that also need
	/// usingGog. The new lobby is not returned here; it arrives through the platform's
	/// lobby-created callback.
	/// </summary>
	public void CreateLobby(int maxMembers)
	{
		if (gc.usingGalaxy)
		{
			try
			{
				GalaxyInstance.Matchmaking().CreateLobby(LobbyType.LOBBY_TYPE_PUBLIC, (uint)maxMembers, true, LobbyTopologyType.LOBBY_TOPOLOGY_TYPE_STAR);
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogWarning("CreateLobby Error: " + ex);
			}
		}
		else if (gc.sessionDataBig.usingSteam)
		{
			SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePublic, maxMembers);
		}
	}

	/// <summary>
	/// On Galaxy an id of 0 is skipped without any message, while Steam receives whatever id is
	/// passed.
	/// </summary>
	public void SetLobbyData(ulong id, string key, string val)
	{
		if (gc.usingGalaxy)
		{
			if (id != 0)
			{
				try
				{
					// The stored 64-bit real id is rebuilt into a lobby-typed GalaxyID on every
					// call.
					GalaxyInstance.Matchmaking().SetLobbyData(GalaxyID.FromRealID(GalaxyID.IDType.ID_TYPE_LOBBY, id), key, val);
				}
				catch (GalaxyInstance.Error ex)
				{
					Debug.LogError("SetLobbyData Error: " + id + " - " + key + " - " + val + " - " + ex);
				}
			}
		}
		else if (gc.sessionDataBig.usingSteam)
		{
			SteamMatchmaking.SetLobbyData(new CSteamID(id), key, val);
		}
	}

	/// <summary>
	/// Galaxy is used only when none of the UWP, fake-UWP or UNet matchmaking flags is set, and
	/// Steam only outside GDK. Any exception, or no matching branch, yields "".
	/// </summary>
	public string GetLobbyData(ulong id, string key)
	{
		if (gc.usingGalaxy && !gc.usingUWP && !gc.usingUWPFake && !gc.usingUNetMatchmaking)
		{
			try
			{
				return GalaxyInstance.Matchmaking().GetLobbyData(GalaxyID.FromRealID(GalaxyID.IDType.ID_TYPE_LOBBY, id), key);
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("GetLobbyData Error: " + id + " - " + key + " - " + ex);
			}
		}
		else if (gc.sessionDataBig.usingSteam && !gc.usingGDK)
		{
			try
			{
				return SteamMatchmaking.GetLobbyData(new CSteamID(id), key);
			}
			catch
			{
				Debug.LogError("GetLobbyData Error 2: " + id + " - " + key);
			}
		}
		return "";
	}

	/// <summary>
	/// The index refers to the results of the last RequestLobbyList; 0 means a Galaxy error or no
	/// active backend.
	/// </summary>
	public ulong GetLobbyByIndex(int indexNum)
	{
		if (gc.usingGalaxy)
		{
			try
			{
				return GalaxyInstance.Matchmaking().GetLobbyByIndex((uint)indexNum).GetRealID();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("GetLobbyDataByIndex Error: " + indexNum + " - " + ex);
			}
			return 0uL;
		}
		if (gc.sessionDataBig.usingSteam)
		{
			return SteamMatchmaking.GetLobbyByIndex(indexNum).m_SteamID;
		}
		return 0uL;
	}

	/// <summary>
	/// Every path returns 0; the lobby data arrives later through the platform's callback and is
	/// read with GetLobbyData.
	/// </summary>
	public ulong RequestLobbyData(ulong id)
	{
		if (gc.usingGalaxy)
		{
			try
			{
				GalaxyInstance.Matchmaking().RequestLobbyData(GalaxyID.FromRealID(GalaxyID.IDType.ID_TYPE_LOBBY, id));
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("RequestLobbyData Error: " + id + " - " + ex);
			}
			return 0uL;
		}
		if (gc.sessionDataBig.usingSteam)
		{
			SteamMatchmaking.RequestLobbyData(new CSteamID(id));
		}
		return 0uL;
	}

	public void LeaveLobby(ulong id)
	{
		if (gc.usingGalaxy)
		{
			try
			{
				GalaxyInstance.Matchmaking().LeaveLobby(GalaxyID.FromRealID(GalaxyID.IDType.ID_TYPE_LOBBY, id));
				return;
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("LeaveLobby Error: " + id + " - " + ex);
				return;
			}
		}
		if (gc.sessionDataBig.usingSteam)
		{
			SteamMatchmaking.LeaveLobby(new CSteamID(id));
		}
	}

	/// <summary>
	/// No SDK call is made: the pair is only recorded for the next Galaxy RequestLobbyList, and
	/// outside Galaxy the method does nothing.
	/// </summary>
	public void AddRequestLobbyListStringFilter(string key, string val)
	{
		if (gc.usingGalaxy)
		{
			try
			{
				lobbyListKeyFilter = key;
				lobbyListValueFilter = val;
				return;
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("AddRequestLobbyListStringFilter Error: " + key + " - " + val + " - " + ex);
				return;
			}
		}
	}

	/// <summary>
	/// The Galaxy request is capped at 250 results. The stored filter is added as an equality match
	/// only when both key and value are non-null and non-empty.
	/// </summary>
	public void RequestLobbyList()
	{
		if (gc.usingGalaxy)
		{
			try
			{
				GalaxyInstance.Matchmaking().AddRequestLobbyListResultCountFilter(250u);
				if (lobbyListKeyFilter != "" && lobbyListKeyFilter != null && lobbyListValueFilter != "" && lobbyListValueFilter != null)
				{
					GalaxyInstance.Matchmaking().AddRequestLobbyListStringFilter(lobbyListKeyFilter, lobbyListValueFilter, LobbyComparisonType.LOBBY_COMPARISON_TYPE_EQUAL);
				}
				GalaxyInstance.Matchmaking().RequestLobbyList();
				return;
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("RequestLobbyList Error: " + ex);
				return;
			}
		}
		if (gc.sessionDataBig.usingSteam)
		{
			// The Steam request gets no filters from this class.
			SteamMatchmaking.RequestLobbyList();
		}
	}

	/// <summary>
	/// "" means no platform language is available: a GOG error, UWP, GDK or a console build. Steam
	/// is asked only on non-console builds that use neither GOG nor UWP/GDK.
	/// </summary>
	public string GetCurrentGameLanguage()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				return GalaxyInstance.Apps().GetCurrentGameLanguage();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("GetCurrentGameLanguage Error: " + ex);
			}
			return "";
		}
		if (gc.usingUWP || gc.usingGDK)
		{
			return "";
		}
		if (!gc.consoleVersion)
		{
			return SteamApps.GetCurrentGameLanguage();
		}
		return "";
	}

	/// <summary>
	/// 0 means no id: a backend exception, a UWP build, or no active backend. Unlike
	/// GetPersonaName, a Galaxy error does not fall through to the other branches.
	/// </summary>
	public ulong GetID()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				return GalaxyInstance.User().GetGalaxyID().GetRealID();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("GetID Error: " + ex);
			}
		}
		else if (!gc.usingUWP)
		{
			if (gc.usingGDK)
			{
				try
				{
					return gc.gdkFunctions.GetUserID();
				}
				catch
				{
					Debug.LogError("Failed to GetID 2");
				}
			}
			else if (gc.sessionDataBig.usingSteam)
			{
				try
				{
					return SteamUser.GetSteamID().m_SteamID;
				}
				catch
				{
					Debug.LogError("Failed to GetID 3");
				}
			}
		}
		return 0uL;
	}

	/// <summary>
	/// On Galaxy and Steam the change is sent to the servers by StoreStats, so callers pair the
	/// two.
	/// </summary>
	public void SetAchievement(string achievementName)
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				GalaxyInstance.Stats().SetAchievement(achievementName);
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("Error: Failed to set achievement - " + achievementName + " - " + ex);
			}
		}
		else if (!gc.usingUWP)
		{
			if (gc.usingGDK)
			{
				gc.gdkFunctions.SetAchievement(achievementName);
			}
			else if (gc.sessionDataBig.usingSteam)
			{
				SteamUserStats.SetAchievement(achievementName);
			}
		}
	}

	/// <summary>
	/// GDK has no clear path here, so clearing only affects GOG and Steam.
	/// </summary>
	public void ClearAchievement(string achievementName)
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				GalaxyInstance.Stats().ClearAchievement(achievementName);
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("Error: Failed to clear achievement - " + achievementName + " - " + ex);
			}
		}
		else if (!gc.usingUWP && !gc.usingGDK && gc.sessionDataBig.usingSteam)
		{
			SteamUserStats.ClearAchievement(achievementName);
		}
	}

	public void StoreStats()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				GalaxyInstance.Stats().StoreStatsAndAchievements();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("Error: Failed to store stats - " + ex);
			}
		}
		else if (!gc.usingUWP && !gc.usingGDK && gc.sessionDataBig.usingSteam)
		{
			SteamUserStats.StoreStats();
		}
	}

	/// <summary>
	/// Only Galaxy is asked; on other backends this call does nothing.
	/// </summary>
	public void RequestUserStatsAndAchievements()
	{
		if (gc.usingGalaxy && gc.usingGog)
		{
			try
			{
				GalaxyInstance.Stats().RequestUserStatsAndAchievements();
			}
			catch (GalaxyInstance.Error ex)
			{
				Debug.LogError("RequestUserStatsAndAchievements Error: " + ex);
			}
		}
	}

	/// <summary>
	/// Returns -1 when Galaxy throws. No platform flag is checked, so the call goes to Galaxy
	/// whatever backend is active.
	/// </summary>
	public int GetPingWith(ulong id)
	{
		int result = -1;
		try
		{
			result = GalaxyInstance.Networking().GetPingWith(GalaxyID.FromRealID(GalaxyID.IDType.ID_TYPE_LOBBY, id));
		}
		catch (GalaxyInstance.Error ex)
		{
			Debug.LogError("GetPingWith Error: " + ex);
		}
		return result;
	}

	/// <summary>
	/// The connection string is "lobby_" followed by the network manager's lobby; a lobby of 42
	/// gives "lobby_42".
	/// </summary>
	public void ShowOverlayInviteDialog()
	{
		try
		{
			string connectionString = "lobby_" + gc.networkManagerB.myLobby;
			GalaxyInstance.Friends().ShowOverlayInviteDialog(connectionString);
		}
		catch (GalaxyInstance.Error ex)
		{
			Debug.LogError("ShowOverlayInviteDialog Error: " + ex);
		}
	}

	/// <summary>
	/// GOG only. The file is stored under its bare name, so "C:/saves/slot1.dat" becomes
	/// "slot1.dat", and files with the same name from different folders share one storage entry.
	/// </summary>
	public void CloudSave(string absoluteInputPath)
	{
		if (!gc.usingGalaxy || !gc.usingGog)
		{
			return;
		}
		string path = null;
		byte[] dataStream = null;
		if (File.Exists(absoluteInputPath))
		{
			path = Path.GetFileName(absoluteInputPath);
			dataStream = File.ReadAllBytes(absoluteInputPath);
		}
		else
		{
			Debug.Log("File " + absoluteInputPath + " does not exist");
			return;
		}
		try
		{
			Debug.Log("Writing file " + absoluteInputPath + " to local storage.");
			GalaxyInstance.Storage().FileWrite(path, dataStream, (uint)dataStream.Length);
		}
		catch (GalaxyInstance.Error ex)
		{
			Debug.LogWarning("Could not write file " + absoluteInputPath + " to local storage for reason: " + ex);
		}
	}

	/// <summary>
	/// Unity runs this after Awake, so gc is already set. On UWP and GDK nothing is registered and
	/// the three callback fields stay null.
	/// </summary>
	public void OnEnable()
	{
		if (gc.usingUWP || gc.usingGDK)
		{
			return;
		}
		Callback_ItemInstalled = Callback<ItemInstalled_t>.Create(OnItemInstalled);
		Callresult_createItemResult = CallResult<CreateItemResult_t>.Create(OnCreateItemResult);
		Callresult_submitItemUpdateResult = CallResult<SubmitItemUpdateResult_t>.Create(OnSubmitItemUpdateResult);
	}

	/// <summary>
	/// First publishing step; it needs Steam without GOG. When that is missing, the failure goes to
	/// the level editor while levelEditing is true, and to the character creation screen otherwise;
	/// the handlers below use the same routing.
	/// </summary>
	public void CreateItem()
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam)
		{
			if (!startedWorkshopHandlers)
			{
				startedWorkshopHandlers = true;
			}
			AppId_t nConsumerAppId = new AppId_t(512900u);
			Debug.LogError("CREATEITEM");
			SteamAPICall_t hAPICall = SteamUGC.CreateItem(nConsumerAppId, EWorkshopFileType.k_EWorkshopFileTypeCommunity);
			// Binds the async call to OnCreateItemResult, which runs later during Steam callback
			// dispatch.
			Callresult_createItemResult.Set(hAPICall);
		}
		else if (gc.levelEditing)
		{
			gc.levelEditor.WorkshopFail("NotLoggedIntoSteam");
		}
		else
		{
			gc.mainGUI.characterCreationScript.WorkshopFail("NotLoggedIntoSteam");
		}
	}

	/// <summary>
	/// On success the new id is stored first. If the user still has to accept the Workshop legal
	/// agreement, a failure is reported even though the item now exists. Otherwise the current
	/// content is saved with the id and control moves to SubmitWorkshopContent2.
	/// </summary>
	private void OnCreateItemResult(CreateItemResult_t result, bool bIOFailure)
	{
		if (result.m_eResult == EResult.k_EResultOK)
		{
			Debug.LogError("Item created -- SUCCESS!");
			myFileId = result.m_nPublishedFileId;
			if (result.m_bUserNeedsToAcceptWorkshopLegalAgreement)
			{
				Debug.LogError("m_bUserNeedsToAcceptWorkshopLegalAgreement FALSE");
				if (gc.levelEditing)
				{
					gc.levelEditor.WorkshopFail("NeedWorkshopAgreeTos");
				}
				else
				{
					gc.mainGUI.characterCreationScript.WorkshopFail("NeedWorkshopAgreeTos");
				}
			}
			else
			{
				Debug.LogError("m_bUserNeedsToAcceptWorkshopLegalAgreement TRUE");
				if (gc.levelEditing)
				{
					// The id is assigned before SaveCampaign or SaveChunkPack runs.
					gc.levelEditor.curPublishedFileID = myFileId;
					if (gc.levelEditor.campaignMode)
					{
						gc.levelEditor.SaveCampaign(saveToFile: true);
					}
					else if (gc.levelEditor.chunkPacksMode)
					{
						gc.levelEditor.SaveChunkPack(saveToFile: true);
					}
					gc.levelEditor.SubmitWorkshopContent2();
				}
				else
				{
					gc.mainGUI.characterCreationScript.curPublishedFileID = myFileId;
					gc.mainGUI.characterCreationScript.SaveCharacter();
					// The character is saved and added to the selection slot before submission
					// continues.
					gc.mainGUI.characterSelectScript.AddCustomCharacter(gc.mainGUI.characterCreationScript.slotNumber);
					gc.mainGUI.characterCreationScript.SubmitWorkshopContent2();
				}
			}
		}
		else
		{
			Debug.LogError("Item created -- failure ...");
			if (gc.levelEditing)
			{
				gc.levelEditor.WorkshopFail("GenericWorkshopFail");
			}
			else
			{
				gc.mainGUI.characterCreationScript.WorkshopFail("GenericWorkshopFail");
			}
		}
	}

	/// <summary>
	/// Needs myFileId from a successful OnCreateItemResult. It stores the update handle that the
	/// setters use, then hands control to SubmitWorkshopContent3.
	/// </summary>
	public void StartItemUpdate()
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam)
		{
			if (myFileId != PublishedFileId_t.Invalid)
			{
				AppId_t nConsumerAppId = new AppId_t(512900u);
				ugcUpdateHandle = SteamUGC.StartItemUpdate(nConsumerAppId, myFileId);
				if (gc.levelEditing)
				{
					gc.levelEditor.SubmitWorkshopContent3();
				}
				else
				{
					gc.mainGUI.characterCreationScript.SubmitWorkshopContent3();
				}
			}
			else if (gc.levelEditing)
			{
				gc.levelEditor.WorkshopFail("GenericWorkshopFail");
			}
			else
			{
				gc.mainGUI.characterCreationScript.WorkshopFail("GenericWorkshopFail");
			}
		}
		else if (gc.levelEditing)
		{
			gc.levelEditor.WorkshopFail("NotLoggedIntoSteam");
		}
		else
		{
			gc.mainGUI.characterCreationScript.WorkshopFail("NotLoggedIntoSteam");
		}
	}

	/// <summary>
	/// Does nothing and reports nothing if any guard fails. The change note is sent as an empty
	/// string.
	/// </summary>
	public void SubmitItemUpdate()
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamAPICall_t hAPICall = SteamUGC.SubmitItemUpdate(ugcUpdateHandle, "");
			Callresult_submitItemUpdateResult.Set(hAPICall);
		}
	}

	/// <summary>
	/// Success ends the chain through FinishedWorkshopSubmit; any other result reports a generic
	/// failure, routed by levelEditing as before.
	/// </summary>
	private void OnSubmitItemUpdateResult(SubmitItemUpdateResult_t result, bool bIOFailure)
	{
		if (result.m_eResult == EResult.k_EResultOK)
		{
			Debug.LogError("Item submitted -- SUCCESS!");
			if (gc.levelEditing)
			{
				gc.levelEditor.FinishedWorkshopSubmit();
			}
			else
			{
				gc.mainGUI.characterCreationScript.FinishedWorkshopSubmit();
			}
		}
		else
		{
			Debug.LogError("Item submitted -- failure ...");
			if (gc.levelEditing)
			{
				gc.levelEditor.WorkshopFail("GenericWorkshopFail");
			}
			else
			{
				gc.mainGUI.characterCreationScript.WorkshopFail("GenericWorkshopFail");
			}
		}
	}

	public void GetItemUpdateProgress()
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			ulong punBytesProcessed = 0uL;
			ulong punBytesTotal = 0uL;
			SteamUGC.GetItemUpdateProgress(ugcUpdateHandle, out punBytesProcessed, out punBytesTotal);
		}
	}

	/// <summary>
	/// Every setter from here shares this guard, so a call made before StartItemUpdate is dropped
	/// without any report.
	/// </summary>
	public void SetItemTitle(string myTitle)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.SetItemTitle(ugcUpdateHandle, myTitle);
		}
	}

	public void SetItemDescription(string myDescription)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.SetItemDescription(ugcUpdateHandle, myDescription);
		}
	}

	public void SetItemUpdateLanguage(string myLanguage)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.SetItemUpdateLanguage(ugcUpdateHandle, myLanguage);
		}
	}

	/// <summary>
	/// Only one tag is passed per call, wrapped in a one-element list.
	/// </summary>
	public void SetItemTags(string myTag)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			List<string> pTags = new List<string>();
			pTags.Add(myTag);
			SteamUGC.SetItemTags(ugcUpdateHandle, pTags);
		}
	}

	public void SetItemContent(string myFolder)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.SetItemContent(ugcUpdateHandle, myFolder);
		}
	}

	public void SetItemPreview(string myPreviewFile)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.SetItemPreview(ugcUpdateHandle, myPreviewFile);
		}
	}

	/// <summary>
	/// Uses the SDK's Add call, so each call adds another preview video instead of replacing one.
	/// </summary>
	public void SetItemPreviewVideo(string myPreviewVideo)
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam && myFileId != PublishedFileId_t.Invalid && ugcUpdateHandle.m_UGCUpdateHandle != 0)
		{
			SteamUGC.AddItemPreviewVideo(ugcUpdateHandle, myPreviewVideo);
		}
	}

	public void OpenWorkshopItemPage()
	{
		if (!gc.usingGog && gc.sessionDataBig.usingSteam)
		{
			// PublishedFileId_t prints as its numeric id, so the URL ends with the number of the
			// last created item.
			SteamFriends.ActivateGameOverlayToWebPage("steam://url/CommunityFilePage/" + myFileId);
		}
	}

	/// <summary>
	/// Needs the real Steam client (usingSteamReal) and no GOG. Any exception aborts the whole pass
	/// and leaves copiedWorkshopItems unset.
	/// </summary>
	public void CopyWorkshopItems()
	{
		if (gc.usingGog || !gc.sessionDataBig.usingSteamReal)
		{
			return;
		}
		try
		{
			uint numSubscribedItems = SteamUGC.GetNumSubscribedItems();
			PublishedFileId_t[] itemIds = new PublishedFileId_t[numSubscribedItems];
			SteamUGC.GetSubscribedItems(itemIds, numSubscribedItems);
			Debug.Log("Got Workshop Items: " + numSubscribedItems);
			// Uses Unity's persistent data path unless the My Documents option is on, which
			// applies only on desktop builds that are not Mac, Linux, UWP or GDK.
			string dataPath = Application.persistentDataPath;
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP && !gc.usingGDK)
			{
				dataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			foreach (PublishedFileId_t itemId in itemIds)
			{
				Debug.Log("Workshop File Info: " + itemId.m_PublishedFileId + " - " + SteamUGC.GetItemState(itemId));
				ulong punSizeOnDisk;
				string installFolder;
				uint punTimeStamp;
				// The install folder path is read into a buffer of up to 1024 characters.
				bool itemInstalled = SteamUGC.GetItemInstallInfo(itemId, out punSizeOnDisk, out installFolder, 1024u, out punTimeStamp);
				Debug.Log("Workshop File Info 2: " + punSizeOnDisk + " - " + installFolder + " - " + punTimeStamp);
				// Items that are not installed, or whose folder is missing, are skipped without
				// copying.
				if (!itemInstalled || string.IsNullOrEmpty(installFolder) || !Directory.Exists(installFolder))
				{
					continue;
				}
				FileInfo[] files = new DirectoryInfo(installFolder).GetFiles();
				FileInfo datFile = null;
				if (files.Length == 0)
				{
					continue;
				}
				string datName = "";
				string subFolder = "/CampaignDownloads/";
				// Only the first file whose name contains ".dat" is examined, because of the
				// break. It is tried as CampaignData, then ChunkPackData, then SaveCharacterData.
				// The first type that deserializes picks the destination folder, and if all three
				// fail subFolder becomes "".
				foreach (FileInfo file in files)
				{
					if (!file.Name.Contains(".dat"))
					{
						continue;
					}
					datName = file.Name;
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					// The binder controls how type names in the stream map to types while
					// deserializing.
					binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
					FileStream fileStream = file.OpenRead();
					try
					{
						CampaignData campaignData = (CampaignData)binaryFormatter.Deserialize(fileStream);
					}
					catch
					{
						try
						{
							// The stream is reopened because the failed attempt already advanced
							// the earlier stream.
							fileStream = file.OpenRead();
							subFolder = "/ChunkPackDownloads/";
							try
							{
								ChunkPackData chunkPackData = (ChunkPackData)binaryFormatter.Deserialize(fileStream);
							}
							catch
							{
								fileStream = file.OpenRead();
								subFolder = "/CloudData/Characters/";
								SaveCharacterData saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
							}
						}
						catch
						{
							subFolder = "";
						}
					}
					datFile = file;
					fileStream.Close();
					break;
				}
				// When no .dat file exists, subFolder keeps "/CampaignDownloads/", so that case is
				// caught by the empty datName check below instead.
				if (subFolder == "")
				{
					Debug.LogError("Couldn't figure out file type");
					continue;
				}
				if (datName == "")
				{
					Debug.LogError("Couldn't find .dat file");
					continue;
				}
				// The folder name is the file name with ".dat" removed, so "MyLevel.dat" copies
				// into CampaignDownloads/MyLevel/ for a campaign.
				datName = datFile.Name.Replace(".dat", "");
				if (!Directory.Exists(dataPath + subFolder))
				{
					Directory.CreateDirectory(dataPath + subFolder);
				}
				string targetFolder = dataPath + subFolder + datName + "/";
				if (!Directory.Exists(targetFolder))
				{
					Directory.CreateDirectory(targetFolder);
				}
				// Every top-level file in the install folder is copied, not just the .dat file.
				foreach (FileInfo file in files)
				{
					bool filesMatch = false;
					try
					{
						// For a missing target file GetLastWriteTime returns a placeholder time
						// instead of throwing, so the times differ and the file is copied.
						filesMatch = File.GetLastWriteTime(installFolder + "/" + file.Name) == File.GetLastWriteTime(targetFolder + file.Name);
					}
					catch
					{
					}
					if (!filesMatch)
					{
						File.Copy(installFolder + "/" + file.Name, targetFolder + file.Name, overwrite: true);
						Debug.Log("Copied " + installFolder + "/" + file.Name + " to " + targetFolder + file.Name);
						Debug.Log(File.GetLastWriteTime(installFolder + "/" + file.Name) + " - " + File.GetLastWriteTime(targetFolder + file.Name));
					}
					else
					{
						Debug.Log("Files Match: " + installFolder + "/" + file.Name + " and " + targetFolder + file.Name);
					}
				}
			}
			// Set only after every subscribed item has been handled without an exception.
			gc.sessionDataBig.copiedWorkshopItems = true;
		}
		catch
		{
			Debug.LogError("Error: Couldn't Copy Workshop Items");
		}
	}

	/// <summary>
	/// Only logs the installed app and item ids; the copy work is done by CopyWorkshopItems.
	/// </summary>
	private void OnItemInstalled(ItemInstalled_t pCallback)
	{
		Debug.Log("OnItemInstalled: " + pCallback.m_unAppID + " - " + pCallback.m_nPublishedFileId);
	}
}
