// Stand-in for Rewired.Data.UserDataStore (the input plug-in is not here): Save writes every player's maps
// to PlayerPrefs (a key per player, a line per map and per binding), Load puts the saved maps back.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Rewired.Data
{
	/// <summary>
	/// Unlike Rewired, where UserDataStore is an abstract component and a subclass does the
	/// PlayerPrefs saving, this class is concrete and does that work itself.
	/// </summary>
	public class UserDataStore
	{
		static string Key(Player player)
		{
			return "RewiredUserData.Player" + player.id;
		}

		public void Save()
		{
			foreach (Player player in ReInput.players.Players)
			{
				StringBuilder text = new StringBuilder();
				foreach (ControllerMap map in player.controllers.maps.AllMaps)
				{
					text.Append(map.controllerType).Append('\t').Append(map.controllerId).Append('\t').Append(map.categoryId).Append('\t').Append(map.layoutId).Append('\t').Append(map.enabled).Append('\n');
					foreach (ActionElementMap element in map.AllMaps)
					{
						text.Append('\t').Append(element.actionName).Append('\t').Append(element.elementIdentifierName).Append('\t').Append(element.elementType).Append('\n');
					}
				}
				PlayerPrefs.SetString(Key(player), text.ToString());
			}
		}

		public void Load()
		{
			foreach (Player player in ReInput.players.Players)
			{
				if (!PlayerPrefs.HasKey(Key(player)))
				{
					continue;
				}
				List<ControllerMap> saved = new List<ControllerMap>();
				foreach (string line in PlayerPrefs.GetString(Key(player)).Split('\n', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] f = line.Split('\t');
					if (f[0].Length > 0)
					{
						ControllerMap map = new ControllerMap(Enum.Parse<ControllerType>(f[0]), int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]));
						map.enabled = bool.Parse(f[4]);
						saved.Add(map);
					}
					else
					{
						saved[saved.Count - 1].AllMaps.Add(new ActionElementMap(f[1], f[2], Enum.Parse<ControllerElementType>(f[3])));
					}
				}
				player.controllers.maps.Restore(saved);
			}
		}
	}
}
