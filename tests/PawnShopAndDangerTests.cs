// Issue 45's last parts: a level change with dangers around.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PawnShopAndDangerTests
{
	// The player punches level 1's nearest cop: the fight spawns its dangers by the fighters. Level 1 is left
	// while they fight; its agents go with it (their colliders inside the dangers' circles), and no danger's
	// exit message throws.
	[Fact]
	public void ALevelLeftDuringAFightChangesWithNoDangerException()
	{
		List<string> faults = new List<string>();
		Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) faults.Add(text + stack); };
		Application.logMessageReceived += log;
		Agent player = Level.Playable("Hobo", "ITEMS");
		Agent cop = LevelItemsAndCopsTests.Nearest(player, Level.gc.agentList.Where(a => a.agentName == "Cop"));
		Level.WalkTo(player, cop.tr.position + new Vector3(0f, 0.64f, 0f));
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(cop.tr.position);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(1f);
		Assert.Contains(Level.gc.dangerList, d => d.dangerType == "ReallyMinor");
		Level.Next();
		Application.logMessageReceived -= log;
		Assert.Equal(2, Level.gc.sessionDataBig.curLevel);
		Assert.Empty(faults);
	}
}
