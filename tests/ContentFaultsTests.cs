// Level content that faulted in play: the Hideout's NPC, the WarZone's manholes, the home base player's face.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ContentFaultsTests
{
	// The main menu's Home Base start: the player walks about as the menu's character, its face on the health bar.
	[Fact]
	public void TheHomeBaseShowsThePlayersFace()
	{
		Agent player = null;
		Assert.Empty(Level.Logged(LogType.Exception, () =>
		{
			GameController gc = SaveFiles.FirstStart();
			Level.HomeBase(gc);
			Level.Seconds(2f);
			player = gc.playerAgent;
		}));
		Assert.Equal("Hobo", player.agentName);
		Image hair = player.healthBar.face.transform.Find("Hair").GetComponent<Image>();
		Assert.Same(GameResources.gameResources.hairDic[player.agentHitboxScript.hairType + "S"], hair.sprite);
	}

	// Level 1's NPCs (the Hideout's Hobo among them) think, and one the player punches fights back or flees and
	// talks, with no exception.
	[Fact]
	public void TheLevelsNPCsFightAndTalkWithNoException()
	{
		Assert.Empty(Level.Logged(LogType.Exception, () =>
		{
			Level.Start();
			Level.gc.sessionDataBig.userSetSeed = "FIGHT";
			Agent player = Level.Next();
			Assert.Contains(Level.gc.agentList, a => a.isPlayer == 0 && a.agentName == "Hobo" && a.startingChunkRealDescription == "Hideout");
			Agent npc = Level.Spawn("Hobo", new Vector2(0.64f, 0f));
			for (int i = 0; i < 3; i++)
			{
				Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
				Level.Hold("AttackK", 0.05f);
				Level.Seconds(0.6f);
			}
			Level.Seconds(5f);
		}));
	}

	// A level whose disaster is the war zone (the run's vote chose it, with a feeling on every level): its manholes
	// stay and open, cannibals climb out of them and soldiers come from the elevator.
	[Fact]
	public void AWarZoneLevelPlaysItsDisaster()
	{
		GameController gc = null;
		Assert.Empty(Level.Logged(LogType.Exception, () =>
		{
			Level.Start();
			gc = Level.gc;
			Level.Next();
			Level.Seconds(3f);
			gc.sessionDataBig.challenges.Add("LevelFeelingsEveryLevel");
			gc.sessionData.nextLevelFeeling = "WarZone";
			Level.Next();
			Level.Seconds(15f);
		}));
		Assert.Equal("WarZone", gc.levelFeeling);
		Assert.Contains(gc.objectRealList, o => o.objectName == "Manhole" && ((Manhole)o).opened);
		Assert.Contains(gc.agentList, a => a.warZoneOpponent && a.agentName == "Cannibal");
		Assert.Contains(gc.agentList, a => a.warZoneHero);
	}
}
