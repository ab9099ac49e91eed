// Stand-in for Steamworks.NET's service classes SteamUser, SteamFriends, SteamApps, SteamMatchmaking,
// SteamUGC, SteamUserStats and SteamUtils. Steam is not here and this is not the real service: no
// user is signed in, no friends, no DLC owned, no lobbies, no workshop items, no achievements kept.
// A call that would ask Steam for something answers the way Steam does when it fails: false, an
// empty string, a Nil id, or a call handle that never completes.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUser
	{
		public static CSteamID GetSteamID()
		{
			return CSteamID.Nil;
		}

		public static SteamAPICall_t RequestEncryptedAppTicket(byte[] pDataToInclude, int cbDataToInclude)
		{
			return SteamAPICall_t.Invalid;
		}

		public static bool GetEncryptedAppTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
		{
			pcbTicket = 0u;
			return false;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return "";
		}

		public static int GetFriendCount(EFriendFlags iFriendFlags)
		{
			return 0;
		}

		public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags)
		{
			return CSteamID.Nil;
		}

		public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend)
		{
			return EPersonaState.k_EPersonaStateOffline;
		}

		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return "";
		}

		public static bool InviteUserToGame(CSteamID steamIDFriend, string pchConnectString)
		{
			return false;
		}

		/// <summary>No overlay: nothing opens.</summary>
		public static void ActivateGameOverlay(string pchDialog)
		{
		}

		/// <summary>No overlay: nothing opens.</summary>
		public static void ActivateGameOverlayToWebPage(string pchURL)
		{
		}
	}

	public static class SteamApps
	{
		public static bool BIsDlcInstalled(AppId_t appID)
		{
			return false;
		}

		public static string GetCurrentGameLanguage()
		{
			return "";
		}
	}

	public static class SteamMatchmaking
	{
		/// <summary>Applies to the next lobby list request, which finds nothing.</summary>
		public static void AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter eLobbyDistanceFilter)
		{
		}

		public static SteamAPICall_t RequestLobbyList()
		{
			return SteamAPICall_t.Invalid;
		}

		public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
		{
			return SteamAPICall_t.Invalid;
		}

		public static CSteamID GetLobbyByIndex(int iLobby)
		{
			return CSteamID.Nil;
		}

		public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
		{
			return "";
		}

		public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
		{
			return false;
		}

		public static bool RequestLobbyData(CSteamID steamIDLobby)
		{
			return false;
		}

		/// <summary>No lobby was entered, so there is none to leave.</summary>
		public static void LeaveLobby(CSteamID steamIDLobby)
		{
		}
	}

	public static class SteamUGC
	{
		public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
		{
			return SteamAPICall_t.Invalid;
		}

		/// <summary>No update starts: the handle is 0, which SteamGog reads as none.</summary>
		public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
		{
			return default(UGCUpdateHandle_t);
		}

		public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle)
		{
			return false;
		}

		public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription)
		{
			return false;
		}

		public static bool SetItemUpdateLanguage(UGCUpdateHandle_t handle, string pchLanguage)
		{
			return false;
		}

		public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags)
		{
			return false;
		}

		public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder)
		{
			return false;
		}

		public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile)
		{
			return false;
		}

		public static bool AddItemPreviewVideo(UGCUpdateHandle_t handle, string pszVideoID)
		{
			return false;
		}

		public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
		{
			return SteamAPICall_t.Invalid;
		}

		public static void GetItemUpdateProgress(UGCUpdateHandle_t handle, out ulong punBytesProcessed, out ulong punBytesTotal)
		{
			punBytesProcessed = 0uL;
			punBytesTotal = 0uL;
		}

		public static uint GetNumSubscribedItems()
		{
			return 0u;
		}

		public static uint GetSubscribedItems(PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
		{
			return 0u;
		}

		/// <summary>No state flags: the item is not subscribed, installed or downloading.</summary>
		public static uint GetItemState(PublishedFileId_t nPublishedFileID)
		{
			return 0u;
		}

		public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
		{
			punSizeOnDisk = 0uL;
			pchFolder = null;
			punTimeStamp = 0u;
			return false;
		}
	}

	public static class SteamUserStats
	{
		public static bool SetAchievement(string pchName)
		{
			return false;
		}

		public static bool ClearAchievement(string pchName)
		{
			return false;
		}

		public static bool StoreStats()
		{
			return false;
		}
	}

	public static class SteamUtils
	{
		/// <summary>No app is running under Steam: the invalid app id 0.</summary>
		public static AppId_t GetAppID()
		{
			return new AppId_t(0u);
		}

		/// <summary>No Big Picture keyboard: it does not open.</summary>
		public static bool ShowGamepadTextInput(EGamepadTextInputMode eInputMode, EGamepadTextInputLineMode eLineInputMode, string pchDescription, uint unCharMax, string pchExistingText)
		{
			return false;
		}

		public static uint GetEnteredGamepadTextLength()
		{
			return 0u;
		}

		public static bool GetEnteredGamepadTextInput(out string pchText, uint cchText)
		{
			pchText = "";
			return false;
		}
	}
}
