using UnityEngine;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the program does (host's Program.Main), on a fresh engine.
/// </summary>
public static class GameStart
{
	public static GameController ToMainMenu()
	{
		Engine.Reset();
		Assert.Equal(0, Program.Main(new string[0]));
		return GameController.gameController;
	}

	public static GameController ToLevel()
	{
		Engine.Reset();
		Assert.Equal(0, Program.Main(new[] { "level" }));
		return GameController.gameController;
	}
}
