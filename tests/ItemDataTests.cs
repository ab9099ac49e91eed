using UnityEngine;
using Xunit;

// The item table (InvItem.SetupStats) and the agent weapon lists (RandomAgentWeapons), from the start
// on a level: items come from the game's own inventory calls with nothing set on them by hand.
public class ItemDataTests
{
	[Fact]
	public void ASyringeGivesTheEffectItHolds()
	{
		Agent player = Level.Start();
		InvItem syringe = player.inventory.AddItem("Syringe", 1);
		Assert.Single(syringe.contents);
		string effect = syringe.contents[0];
		syringe.UseItem();
		Assert.True(player.statusEffects.hasStatusEffect(effect));
		Assert.False(player.inventory.HasItem("Syringe"));
	}

	// The pistol is taken in hand as its inventory slot does (InvSlot.UseSlot: EquipWeapon) and fired as
	// the attack button's check does (Gun.CheckAttack: Shoot). The button itself is not pressed here:
	// the player's first melee swing never ends without the swing's animation event (issue 21), and
	// a pressed key reads the weapon carousel, which the scene lacks.
	[Fact]
	public void APistolInHandShootsWithAmmoThatRunsDown()
	{
		Agent player = Level.Start();
		InvItem pistol = player.inventory.AddItem("Pistol", 20);
		Engine.Run(2);
		Assert.Equal(pistol.maxAmmo, pistol.invItemCount);
		player.inventory.EquipWeapon(pistol);
		Assert.Equal(pistol, player.inventory.equippedWeapon);
		// The weapons to cycle through: the fist first, the better weapon last.
		InvItem knife = player.inventory.AddItem("Knife", 100);
		Engine.Run(2);
		Assert.Equal(new[] { player.inventory.fist, knife, pistol }, player.inventory.weaponList);
		Assert.Equal(weaponType.WeaponProjectile, pistol.weaponCode);
		player.gun.Shoot(false, false, false);
		Engine.Run(30);
		player.gun.Shoot(false, false, false);
		Assert.Equal(18, pistol.invItemCount);
	}

	// The machine's "SellItems" opens the use-on list, which needs the machine's sprite child (a prefab
	// part, issue 23): the test sells as a use-on slot does (InvSlot.UseOnSlot), through UseItemOnObject.
	[Fact]
	public void PawningAnItemPaysForIt()
	{
		Agent player = Level.Start();
		ObjectReal machine = Level.gc.spawnerMain.spawnObjectReal((Vector2)player.tr.position + new Vector2(0.64f, 0f), null, "PawnShopMachine");
		Engine.Run(5);
		InvItem knife = player.inventory.AddItem("Knife", 100);
		int pay = machine.determineMoneyCostSelling(knife, knife.itemValue, "PawnShopMachine");
		Assert.True(pay > 0);
		machine.interactingAgent = player;
		// The sale's last step plays the machine's animation, which the prefab lacks (issue 23): what it
		// throws is logged, as a click's would be.
		try { machine.UseItemOnObject(knife, knife.slotNum, "Combine", "SellItem"); }
		catch (System.NullReferenceException e) { Debug.LogException(e); }
		Assert.False(player.inventory.HasItem("Knife"));
		Assert.Equal(pay, player.inventory.money.invItemCount);
	}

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

	// The level places no agents of its own (LoadLevel), so the cop is spawned on the level and filled as a
	// level's loading fills the agents it places (StreamingWorld's chunk load: FillAgent, ChooseWeapon).
	[Fact]
	public void ACopOnALevelCarriesAWeaponAndHoldsIt()
	{
		Level.Start();
		Level.Next();
		Agent cop = Level.Spawn("Cop", new Vector2(3f, 0f));
		cop.inventory.FillAgent();
		cop.inventory.ChooseWeapon();
		InvItem weapon = cop.inventory.InvItemList.Find(i => i.IsRealWeapon(cop));
		Assert.NotNull(weapon);
		Assert.Equal(weapon, cop.inventory.equippedWeapon);
		Assert.True(weapon.invItemCount > 0);
	}
}
