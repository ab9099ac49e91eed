// Stand-in for Steamworks.NET's callback and call-result structs (Steam is not here; this is not
// the real service). Plain data: Steam never sends them, so they reach the game only if a test
// builds one.
namespace Steamworks
{
	public struct EncryptedAppTicketResponse_t
	{
		public EResult m_eResult;
	}

	public struct GameLobbyJoinRequested_t
	{
		public CSteamID m_steamIDLobby;
	}

	public struct GamepadTextInputDismissed_t
	{
		public bool m_bSubmitted;
	}

	public struct ItemInstalled_t
	{
		public AppId_t m_unAppID;
		public PublishedFileId_t m_nPublishedFileId;
	}

	public struct LobbyCreated_t
	{
		public EResult m_eResult;
		public ulong m_ulSteamIDLobby;
	}

	public struct LobbyDataUpdate_t
	{
		public ulong m_ulSteamIDLobby;
	}

	public struct LobbyEnter_t
	{
		public ulong m_ulSteamIDLobby;
		public uint m_EChatRoomEnterResponse;
	}

	public struct LobbyMatchList_t
	{
		public uint m_nLobbiesMatching;
	}

	public struct CreateItemResult_t
	{
		public EResult m_eResult;
		public PublishedFileId_t m_nPublishedFileId;
		public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
	}

	public struct SubmitItemUpdateResult_t
	{
		public EResult m_eResult;
	}
}
