using UnityEngine;
using Xunit;

public class InventoryTests
{
	[Fact]
	public void FoodHealsAndIsEatenButNotAtFullHealth()
	{
		Agent player = Level.Start();
		InvItem fud = player.inventory.AddItem("Fud", 2);
		Assert.True(player.inventory.HasItem("Fud"));
		fud.UseItem();
		Assert.Equal(2, fud.invItemCount);
		player.statusEffects.ChangeHealth(-30f);
		float hurt = player.health;
		fud.UseItem();
		Assert.Equal(hurt + fud.healthChange, player.health);
		Assert.True(fud.healthChange > 0);
		Assert.Equal(1, fud.invItemCount);
	}

	[Fact]
	public void FoodIsRefusedByACharacterThatOnlyRunsOnOil()
	{
		Agent player = Level.Start();
		InvItem fud = player.inventory.AddItem("Fud", 1);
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
		InvItem silencer = player.inventory.AddItem("Silencer", 2);
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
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
	// in, at the price the item's value makes; with too little money it is refused. E beside the shopkeeper opens
	// its interaction.
	[Fact]
	public void BuyingFromAShopkeeperTakesThePriceAndGivesTheItem()
	{
		Agent player = Level.Playable();
		Agent shopkeeper = Level.Spawn("Shopkeeper", new Vector2(0.64f, 0f));
		InvItem money = player.inventory.AddItem("Money", 1);
		Level.Hold("InteractK", 0.1f);
		Assert.Equal("BuyItem", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		shopkeeper.PressedButton("BuyItem");
		Engine.Run(2);
		InvSlot slot = player.mainGUI.invInterface.Slots.Find(s => s.slotTypeNPCChest && s.item != null && s.item.invItemName != null);
		InvItem ware = slot.item;
		int price = shopkeeper.determineMoneyCost(ware, ware.itemValue, "AgentItemSale");
		Assert.True(ware.itemValue > 0 && price > 1);
		Assert.False(slot.BuyItem());
		Assert.False(player.inventory.HasItem(ware.invItemName));
		Assert.Equal(1, money.invItemCount);
		player.inventory.AddItem("Money", 499);
		Assert.True(slot.BuyItem());
		Assert.True(player.inventory.HasItem(ware.invItemName));
		Assert.Equal(500 - price, player.inventory.money.invItemCount);
	}
}
