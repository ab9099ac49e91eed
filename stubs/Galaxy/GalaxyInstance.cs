// Stand-in for GOG Galaxy's Galaxy.Api.GalaxyInstance and its interfaces IUser, IApps, IFriends,
// IMatchmaking, INetworking, IStats and IStorage (GOG Galaxy is not here; this is not the real
// service). Galaxy never initialises: Init and every interface accessor throw GalaxyInstance.Error,
// which is how the real SDK fails and what the callers catch.
using System;

namespace Galaxy.Api
{
	public class InitParams
	{
		public string clientID;
		public string clientSecret;

		public InitParams(string clientID, string clientSecret)
		{
			this.clientID = clientID;
			this.clientSecret = clientSecret;
		}
	}

	public static class GalaxyInstance
	{
		public class Error : Exception
		{
			public Error(string message) : base(message)
			{
			}
		}

		private static Error NotInitialized()
		{
			return new Error("GOG Galaxy is not initialised: the Galaxy service is not here");
		}

		public static void Init(InitParams initParams)
		{
			throw NotInitialized();
		}

		/// <summary>Nothing was initialised, so no callbacks wait to be dispatched.</summary>
		public static void ProcessData()
		{
		}

		/// <summary>Nothing was initialised, so there is nothing to shut down.</summary>
		public static void Shutdown(bool unloadModule)
		{
		}

		public static IUser User()
		{
			throw NotInitialized();
		}

		public static IApps Apps()
		{
			throw NotInitialized();
		}

		public static IFriends Friends()
		{
			throw NotInitialized();
		}

		public static IMatchmaking Matchmaking()
		{
			throw NotInitialized();
		}

		public static INetworking Networking()
		{
			throw NotInitialized();
		}

		public static IStats Stats()
		{
			throw NotInitialized();
		}

		public static IStorage Storage()
		{
			throw NotInitialized();
		}
	}

	public abstract class IUser
	{
		public abstract bool SignedIn();
		public abstract bool IsLoggedOn();
		public abstract GalaxyID GetGalaxyID();
		public abstract void SignInGalaxy();
		public abstract void SignInSteam(byte[] steamAppTicket, uint steamAppTicketSize, string personaName);
	}

	public abstract class IApps
	{
		public abstract bool IsDlcInstalled(ulong productID);
		public abstract string GetCurrentGameLanguage();
	}

	public abstract class IFriends
	{
		public abstract string GetPersonaName();
		public abstract void ShowOverlayInviteDialog(string connectionString);
	}

	public abstract class IMatchmaking
	{
		public abstract void CreateLobby(LobbyType lobbyType, uint maxMembers, bool joinable, LobbyTopologyType lobbyTopologyType);
		public abstract void AddRequestLobbyListResultCountFilter(uint limit);
		public abstract void AddRequestLobbyListStringFilter(string keyToMatch, string valueToMatch, LobbyComparisonType comparisonType);
		public abstract void RequestLobbyList();
		public abstract GalaxyID GetLobbyByIndex(uint index);
		public abstract void RequestLobbyData(GalaxyID lobbyID);
		public abstract string GetLobbyData(GalaxyID lobbyID, string key);
		public abstract void SetLobbyData(GalaxyID lobbyID, string key, string value);
		public abstract void LeaveLobby(GalaxyID lobbyID);
	}

	public abstract class INetworking
	{
		public abstract int GetPingWith(GalaxyID galaxyID);
	}

	public abstract class IStats
	{
		public abstract void RequestUserStatsAndAchievements();
		public abstract void SetAchievement(string name);
		public abstract void ClearAchievement(string name);
		public abstract void StoreStatsAndAchievements();
	}

	public abstract class IStorage
	{
		public abstract void FileWrite(string fileName, byte[] data, uint dataSize);
	}
}
