using UnityEngine;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the program does (host's Program.Main), on a fresh engine.
/// </summary>
public static class GameStart
{
	// A new start of the program: the engine's world, the input plug-in's maps and keys and the game's static counters start empty, the random state at one seed.
	static void Fresh()
	{
		Engine.Reset();
		Random.InitState(1);
		foreach (Rewired.Player player in Rewired.ReInput.players.Players)
		{
			player.controllers.maps.AllMaps.Clear();
			// no key held or pressed: the buttons' records would count again at the new start's frame numbers
			foreach (string records in new[] { "buttons", "pressedFrame", "releasedFrame", "axes" })
				((System.Collections.IDictionary)typeof(Rewired.Player).GetField(records, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(player)).Clear();
		}
		Rewired.ReInput.userDataStore = new Rewired.Data.UserDataStore();
		foreach (System.Reflection.FieldInfo f in typeof(Unlock).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			if (f.FieldType == typeof(int)) f.SetValue(null, 0);
	}

	public static GameController ToMainMenu()
	{
		Fresh();
		Assert.Equal(0, Program.Main(new string[0]));
		return GameController.gameController;
	}

	public static GameController ToLevel()
	{
		Fresh();
		Assert.Equal(0, Program.Main(new[] { "level" }));
		return GameController.gameController;
	}

	// A start with the host's arguments, e.g. "streaming" (builds scene.txt's [streaming] rows: the streaming world switched on).
	public static GameController Start(params string[] args)
	{
		Fresh();
		Assert.Equal(0, Program.Main(args));
		return GameController.gameController;
	}
}
