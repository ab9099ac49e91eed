using UnityEngine;
using Xunit;

/// <summary>What a death gives the player who killed and leaves on the floor (StatusEffects.Die), from the start by keys and the pointer.</summary>
public class DeathTests
{
	// Level 1 as the character given on the seed given (as the seed menu sets it), out of the elevator, the weapon
	// given in hand (the mouse wheel turns to it).
	internal static Agent Playable(string character, string seed, string weapon)
	{
		Agent player = Level.Playable(character, seed);
		for (int i = 0; i < 8 && player.inventory.equippedWeapon.invItemName != weapon; i++)
			Level.Hold("SelectNextK", 0.05f);
		Assert.Equal(weapon, player.inventory.equippedWeapon.invItemName);
		return player;
	}

	// Clicks at the agent (the left button) until it is dead.
	static void Kill(Agent player, Agent npc)
	{
		for (int i = 0; i < 30 && !npc.dead; i++)
		{
			Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
			Level.Hold("AttackK", 0.05f);
			Level.Seconds(0.6f);
		}
		Assert.True(npc.dead);
	}

	// A Blahd, whom the Gangbanger's trait hates, knifed to death: the kill is counted, and a rival's points given.
	[Fact]
	public void AGangbangerWhoKnifesABlahdCountsTheKillAndGetsARivalsPoints()
	{
		Agent player = Playable("Gangbanger", "A", "Knife");
		GameController gc = Level.gc;
		Agent npc = Level.Spawn("GangbangerB", new Vector2(-0.64f, 0f));
		int killed = gc.stats.killed[1], xp = gc.sessionData.skillPoints[1];
		Kill(player, npc);
		Level.Seconds(0.5f);
		Assert.Equal(player, npc.killedByAgent);
		Assert.Equal(killed + 1, gc.stats.killed[1]);
		Assert.Equal(xp + 150, gc.sessionData.skillPoints[1]);
	}

	// The level's KillAndRetrieve target shot dead from beside: the kill counts (hostile from the first shot, it is no
	// innocent), its items lie where it fell, and the quest's item taken there with E ends the quest Done.
	[Fact]
	public void AKillAndRetrieveTargetShotDeadSpillsItsItemsAndTakingTheOneSoughtEndsTheQuest()
	{
		Agent player = Playable("Soldier", "KR", "MachineGun");
		GameController gc = Level.gc;
		Quest quest = gc.quests.mainQuestList.Find(q => q.questType == "KillAndRetrieve");
		Agent npc = (Agent)quest.questTarget1;
		Assert.True(npc.inventory.HasItem(quest.questTargetName1));
		Level.WalkTo(player, npc.tr.position + new Vector3(2.5f, 0f, 0f));
		int killed = gc.stats.killed[1], xp = gc.sessionData.skillPoints[1];
		int carried = npc.inventory.InvItemList.FindAll(i => i.invItemName != null && i.doSpill).Count;
		Kill(player, npc);
		Vector2 fell = npc.tr.position;
		Level.Seconds(1f);
		Assert.Equal(killed + 1, gc.stats.killed[1]);
		Assert.Equal(xp + 50, gc.sessionData.skillPoints[1]);
		Assert.False(npc.inventory.HasItem(quest.questTargetName1));
		Assert.Equal(carried, gc.itemList.FindAll(i => i.gameObject.activeSelf && Vector2.Distance(i.tr.position, fell) < 3f).Count);
		Item item = gc.itemList.Find(i => i.itemName == quest.questTargetName1);
		Assert.True(Vector2.Distance(item.tr.position, fell) < 3f);
		Assert.Equal("Accepted", quest.questStatus);
		// E takes one item at a time where they lie together.
		for (int i = 0; i < 4 && item.gameObject.activeSelf; i++)
		{
			Level.WalkTo(player, item.tr.position);
			Level.Hold("InteractK", 0.1f);
			Level.Seconds(0.5f);
		}
		Assert.False(item.gameObject.activeSelf);
		Assert.Equal("Done", quest.questStatus);
	}
}
