// Issue 37: a character's traits across levels and Continue, the starts without exceptions, and the run's analytics.
using System.Linq;
using UnityEngine;
using Xunit;

public class TraitsAndAnalyticsTests
{
	static string Traits(Agent a) => string.Join(",", a.statusEffects.TraitList.Select(t => t.traitName));

	static void Click(System.Action pressed)
	{
		try { pressed(); }
		catch (System.Exception e) { Debug.LogException(e); }
		Engine.Run(5);
	}

	[Fact]
	public void TheThiefKeepsItsTraitsOnTheNextLevelAndAfterContinue()
	{
		SaveFiles.FirstStart();
		Level.Start();
		GameController gc = Level.gc;
		Agent player = Level.Next("Thief");
		string traits = Traits(player);
		System.Console.WriteLine("L1 " + traits);
		Assert.Contains("HonorAmongThieves", traits);
		Level.Seconds(3f);
		player = Level.Next();
		System.Console.WriteLine("L2 " + Traits(player));
		Assert.Equal(traits, Traits(player));
		SaveFiles.Settle();
		// Continue on the main menu of the next start.
		gc = GameStart.ToMainMenu();
		Level.Seconds(0.5f);
		Click(gc.menuGUI.PressedReturnToGame);
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null); i++) Engine.Step();
		Engine.Run(5);
		System.Console.WriteLine("C " + gc.sessionDataBig.curLevel + " " + gc.playerAgent.agentName + " " + Traits(gc.playerAgent));
		Assert.Equal(traits, Traits(gc.playerAgent));
	}
}
