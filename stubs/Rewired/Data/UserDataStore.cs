// Stand-in for Rewired.Data.UserDataStore (the input plug-in is not here): Save keeps a copy of every
// player's maps for this run, Load puts the saved copy back. Nothing is written to disk.
using System.Collections.Generic;

namespace Rewired.Data
{
	public class UserDataStore
	{
		private readonly Dictionary<int, List<ControllerMap>> saved = new Dictionary<int, List<ControllerMap>>();

		public void Save()
		{
			saved.Clear();
			foreach (Player player in ReInput.players.Players)
			{
				List<ControllerMap> copies = new List<ControllerMap>();
				foreach (ControllerMap map in player.controllers.maps.AllMaps)
				{
					copies.Add(map.Copy());
				}
				saved[player.id] = copies;
			}
		}

		public void Load()
		{
			foreach (KeyValuePair<int, List<ControllerMap>> entry in saved)
			{
				ReInput.players.GetPlayer(entry.Key).controllers.maps.Restore(entry.Value);
			}
		}
	}
}
