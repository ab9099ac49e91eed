// Stand-in for Rewired's ReInput (the input plug-in is not here): no device is attached; players,
// joysticks and actions are only what the host or a test adds, and the user data store keeps what is saved.
using System.Collections.Generic;
using Rewired.Data;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();
		public static readonly ControllerHelper controllers = new ControllerHelper();
		public static readonly MappingHelper mapping = new MappingHelper();
		public static UserDataStore userDataStore = new UserDataStore();

		public class PlayerHelper
		{
			private readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();
			private Player systemPlayer;

			public Player SystemPlayer
			{
				get
				{
					if (systemPlayer == null)
					{
						systemPlayer = new Player(9999999, "SYSTEM");
					}
					return systemPlayer;
				}
			}

			public IList<Player> Players
			{
				get { return new List<Player>(byId.Values); }
			}

			// Players are made on first request, one per id, and kept.
			public Player GetPlayer(int playerId)
			{
				if (playerId < 0)
				{
					return null;
				}
				Player player;
				if (!byId.TryGetValue(playerId, out player))
				{
					player = new Player(playerId, "Player" + playerId);
					byId[playerId] = player;
				}
				return player;
			}
		}

		public class ControllerHelper
		{
			// Attached joysticks; empty while no device is there.
			public readonly IList<Joystick> Joysticks = new List<Joystick>();

			public int joystickCount
			{
				get { return Joysticks.Count; }
			}
		}

		public class MappingHelper
		{
			public readonly List<InputAction> Actions = new List<InputAction>();

			public IEnumerable<InputAction> ActionsInCategory(int categoryId)
			{
				foreach (InputAction action in Actions)
				{
					if (action.categoryId == categoryId)
					{
						yield return action;
					}
				}
			}
		}
	}
}
