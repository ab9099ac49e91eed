using System.Linq;
using UnityEngine;
using Xunit;

// The item table (InvItem.SetupStats) and the agent weapon lists (RandomAgentWeapons), from the start
// on a level: items come from the game's own inventory calls with nothing set on them by hand.
public class ItemDataTests
{
	[Fact]
	public void ASyringeGivesTheEffectItHolds()
	{
		Agent player = Level.Playable();
		InvItem syringe = player.inventory.AddItem("Syringe", 1);
		Engine.Run(2);
		Assert.Single(syringe.contents);
		string effect = syringe.contents[0];
		Level.Hold(ToolbarKey(player, syringe), 0.05f);
		Assert.True(player.statusEffects.hasStatusEffect(effect));
		Assert.False(player.inventory.HasItem("Syringe"));
	}

	// A weapon is taken in hand with its toolbar key (the number over its slot); the pistol fires with the attack button.
	[Fact]
	public void APistolInHandShootsWithAmmoThatRunsDown()
	{
		Agent player = Level.Playable();
		InvItem pistol = player.inventory.AddItem("Pistol", 20);
		Engine.Run(2);
		Assert.Equal(pistol.maxAmmo, pistol.invItemCount);
		// The weapons to cycle through: the fist first, the better weapon last.
		InvItem knife = player.inventory.AddItem("Knife", 100);
		Engine.Run(2);
		Assert.True(new[] { player.inventory.fist, knife, pistol }.SequenceEqual(player.inventory.weaponList));
		Level.Hold(ToolbarKey(player, knife), 0.05f);
		Assert.Same(knife, player.inventory.equippedWeapon);
		Level.Hold(ToolbarKey(player, pistol), 0.05f);
		Assert.Same(pistol, player.inventory.equippedWeapon);
		Assert.Equal(weaponType.WeaponProjectile, pistol.weaponCode);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(0.5f);
		Level.Hold("AttackK", 0.05f);
		Assert.Equal(18, pistol.invItemCount);
	}

	// The key of the toolbar slot an item shows in (Item1K for the first).
	internal static string ToolbarKey(Agent player, InvItem item)
	{
		return "Item" + (player.inventory.sortedItemList.IndexOf(item, player.inventory.playerInvSlots) - player.inventory.playerInvSlots + 1) + "K";
	}

	// E at the machine opens the list of what it buys; a click on the knife's slot sells it.
	[Fact]
	public void PawningAnItemPaysForIt()
	{
		Agent player = Level.Playable();
		ObjectReal machine = Level.gc.spawnerMain.spawnObjectReal((Vector2)player.tr.position + new Vector2(0.64f, 0f), null, "PawnShopMachine");
		Engine.Run(5);
		InvItem knife = player.inventory.AddItem("Knife", 100);
		int pay = machine.determineMoneyCostSelling(knife, knife.itemValue, "PawnShopMachine");
		Assert.True(pay > 0);
		Level.Hold("InteractK", 0.1f);
		Assert.Equal("SellItem", player.mainGUI.invInterface.useOnType);
		Click(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "UseOn" && s.item != null && s.item.invItemName == "Knife"));
		Assert.False(player.inventory.HasItem("Knife"));
		Assert.Equal(pay, player.inventory.money.invItemCount);
	}

	internal static void Click(InvSlot slot) => Level.ClickSlot(slot);

	// Auto-sort is on in a new profile: every item held has its place in the sorted inventory.
	[Fact]
	public void TheSortedInventoryListsWhatThePlayerHolds()
	{
		Agent player = Level.Start();
		string[] held = { "Banana", "Pistol", "Knife", "Silencer", "Syringe", "Lockpick", "BulletproofVest", "Rock", "FourLeafClover" };
		foreach (string name in held)
		{
			player.inventory.AddItem(name, 1);
		}
		Engine.Run(5);
		Assert.True(InvSlot.autoSort);
		foreach (string name in held)
		{
			Assert.Contains(player.inventory.sortedItemList, i => i.invItemName == name);
		}
	}

	// The agents a level places get their items and weapons as it loads (LoadLevel.SetupMore3).
	[Fact]
	public void TheAgentsALevelPlacesCarryWeaponsAndHoldThem()
	{
		Level.Start();
		Level.Next();
		Agent npc = Level.gc.agentList.Find(a => a.isPlayer == 0 && a.inventory.InvItemList.Exists(i => i.IsRealWeapon(a)));
		Assert.NotNull(npc);
		InvItem weapon = npc.inventory.InvItemList.Find(i => i.IsRealWeapon(npc));
		Assert.Same(weapon, npc.inventory.equippedWeapon);
		Assert.True(weapon.invItemCount > 0);
	}
}
