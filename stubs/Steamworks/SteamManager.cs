// Stand-in for Steamworks.NET's SteamManager script (the Steam client is not here, and this is not
// the real service): Steam never initialises, so Initialized is always false.
public static class SteamManager
{
	public static bool Initialized
	{
		get { return false; }
	}
}
