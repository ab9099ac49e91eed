// Stand-in for Steamworks.NET's enums (Steam is not here; this is not the real service): the
// members src/ names, with Steam's values.
namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
	}

	public enum EFriendFlags
	{
		k_EFriendFlagAll = 0xFFFF,
	}

	public enum EPersonaState
	{
		k_EPersonaStateOffline = 0,
	}

	public enum ELobbyType
	{
		k_ELobbyTypePublic = 2,
	}

	public enum ELobbyDistanceFilter
	{
		k_ELobbyDistanceFilterClose = 0,
		k_ELobbyDistanceFilterFar = 2,
		k_ELobbyDistanceFilterWorldwide = 3,
	}

	public enum EWorkshopFileType
	{
		k_EWorkshopFileTypeCommunity = 0,
	}

	public enum EGamepadTextInputMode
	{
		k_EGamepadTextInputModeNormal = 0,
	}

	public enum EGamepadTextInputLineMode
	{
		k_EGamepadTextInputLineModeSingleLine = 0,
	}
}
