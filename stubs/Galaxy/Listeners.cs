// Stand-in for GOG Galaxy's listener classes and result enums (GOG Galaxy is not here; this is not
// the real service). Galaxy never initialises, so nothing is registered and no listener is ever
// called.
using System;

namespace Galaxy.Api
{
	public enum LobbyType
	{
		LOBBY_TYPE_PUBLIC = 2,
	}

	public enum LobbyTopologyType
	{
		LOBBY_TOPOLOGY_TYPE_STAR = 2,
	}

	public enum LobbyComparisonType
	{
		LOBBY_COMPARISON_TYPE_EQUAL = 0,
	}

	public enum LobbyCreateResult
	{
		LOBBY_CREATE_RESULT_SUCCESS = 0,
		LOBBY_CREATE_RESULT_ERROR = 1,
	}

	public enum LobbyListResult
	{
		LOBBY_LIST_RESULT_SUCCESS = 0,
	}

	public enum LobbyEnterResult
	{
		LOBBY_ENTER_RESULT_SUCCESS = 0,
		LOBBY_ENTER_RESULT_DOES_NOT_EXIST = 1,
		LOBBY_ENTER_RESULT_FULL = 2,
		LOBBY_ENTER_RESULT_ERROR = 3,
	}

	/// <summary>The common part of the Global*Listener classes.</summary>
	public abstract class GalaxyListener : IDisposable
	{
		/// <summary>Nothing was registered with the (absent) service, so there is nothing to release.</summary>
		public void Dispose()
		{
		}
	}

	public abstract class IAuthListener : GalaxyListener
	{
		public enum FailureReason
		{
			FAILURE_REASON_UNDEFINED = 0,
		}

		public abstract void OnAuthSuccess();
		public abstract void OnAuthFailure(FailureReason failureReason);
		public abstract void OnAuthLost();
	}

	public abstract class GlobalAuthListener : IAuthListener
	{
	}

	public abstract class IUserStatsAndAchievementsRetrieveListener : GalaxyListener
	{
		public enum FailureReason
		{
			FAILURE_REASON_UNDEFINED = 0,
		}

		public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);
		public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason);
	}

	public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener
	{
	}

	public abstract class GlobalLobbyCreatedListener : GalaxyListener
	{
		public abstract void OnLobbyCreated(GalaxyID lobbyID, LobbyCreateResult result);
	}

	public abstract class GlobalLobbyListListener : GalaxyListener
	{
		public abstract void OnLobbyList(uint lobbyCount, LobbyListResult result);
	}

	public abstract class GlobalLobbyEnteredListener : GalaxyListener
	{
		public abstract void OnLobbyEntered(GalaxyID lobbyID, LobbyEnterResult result);
	}

	public abstract class GlobalLobbyDataListener : GalaxyListener
	{
		public abstract void OnLobbyDataUpdated(GalaxyID lobbyID, GalaxyID memberID);
	}
}
