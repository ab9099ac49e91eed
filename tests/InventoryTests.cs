using UnityEngine;
using Xunit;

public class InventoryTests
{
	// The item catalog is not in src/ (InvItem.SetupDetails fills names and sprites only): the tests
	// give an item the details the catalog would.
	static InvItem Give(Agent agent, string name, int count, string itemType)
	{
		InvItem item = agent.inventory.AddItem(name, count);
		item.itemType = itemType;
		return item;
	}

	[Fact]
	public void FoodHealsAndIsEatenButNotAtFullHealth()
	{
		Agent player = Level.Start();
		InvItem fud = Give(player, "Fud", 2, "Food");
		fud.healthChange = 15;
		Assert.True(player.inventory.HasItem("Fud"));
		fud.UseItem();
		Assert.Equal(2, fud.invItemCount);
		player.statusEffects.ChangeHealth(-30f);
		float hurt = player.health;
		fud.UseItem();
		Assert.Equal(hurt + 15f, player.health);
		Assert.Equal(1, fud.invItemCount);
	}

	[Fact]
	public void FoodIsRefusedByACharacterThatOnlyRunsOnOil()
	{
		Agent player = Level.Start();
		InvItem fud = Give(player, "Fud", 1, "Food");
		fud.healthChange = 15;
		player.statusEffects.AddTrait("OilRestoresHealth", true);
		player.statusEffects.ChangeHealth(-30f);
		float hurt = player.health;
		fud.UseItem();
		Assert.Equal(hurt, player.health);
		Assert.Equal(1, fud.invItemCount);
	}

	[Fact]
	public void ASilencerFitsAGunOnce()
	{
		Agent player = Level.Start();
		InvItem silencer = Give(player, "Silencer", 2, "Combine");
		InvItem pistol = Give(player, "Pistol", 12, "WeaponProjectile");
		Assert.True(silencer.CombineItems(pistol, 0, "", player));
		Assert.DoesNotContain("Silencer", pistol.contents);
		Assert.True(silencer.CombineItems(pistol, 0, "Combine", player));
		Assert.Contains("Silencer", pistol.contents);
		Assert.Equal(1, silencer.invItemCount);
		Assert.False(silencer.CombineItems(pistol, 0, "", player));
	}

	[Fact]
	public void ANuggetGoesToTheUnlocksNotTheInventory()
	{
		Agent player = Level.Start();
		int nuggets = Level.gc.sessionDataBig.nuggets;
		Assert.Null(player.inventory.AddItem("Nugget", 2));
		Assert.False(player.inventory.HasItem("Nugget"));
		Assert.Equal(Mathf.Min(nuggets + 2, 99), Level.gc.sessionDataBig.nuggets);
	}

	// A shopkeeper offers its stock through the "BuyItem" button and sells from the shop slot an item shows
	// in. E beside the shopkeeper opens its interaction. Prices are the catalog's: the test sets one.
	[Fact]
	public void BuyingFromAShopkeeperTakesThePriceAndGivesTheItem()
	{
		Agent player = Level.Playable();
		Agent shopkeeper = Level.Spawn("Shopkeeper", new Vector2(0.64f, 0f));
		InvItem money = player.inventory.AddItem("Money", 500);
		Level.Hold("InteractK", 0.1f);
		Assert.Equal("BuyItem", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		shopkeeper.PressedButton("BuyItem");
		Engine.Run(2);
		InvSlot slot = player.mainGUI.invInterface.Slots.Find(s => s.slotTypeNPCChest && s.item != null && s.item.invItemName != null);
		string ware = slot.item.invItemName;
		slot.item.itemValue = 30;
		Assert.False(player.inventory.HasItem(ware));
		Assert.True(slot.BuyItem());
		Assert.True(player.inventory.HasItem(ware));
		Assert.True(money.invItemCount < 500);
	}
}
