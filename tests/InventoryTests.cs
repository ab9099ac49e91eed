using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	// Food is eaten with its toolbar key.
	[Fact]
	public void FoodHealsAndIsEatenButNotAtFullHealth()
	{
		Agent player = Level.Playable();
		InvItem fud = player.inventory.AddItem("Fud", 2);
		Engine.Run(2);
		string key = ItemDataTests.ToolbarKey(player, fud);
		Level.Hold(key, 0.05f);
		Assert.Equal(2, fud.invItemCount);
		player.statusEffects.ChangeHealth(-30f);
		float hurt = player.health;
		Level.Hold(key, 0.05f);
		Assert.Equal(hurt + fud.healthChange, player.health);
		Assert.True(fud.healthChange > 0);
		Assert.Equal(1, fud.invItemCount);
	}

	[Fact]
	public void FoodIsRefusedByACharacterThatOnlyRunsOnOil()
	{
		Agent player = Level.Playable();
		InvItem fud = player.inventory.AddItem("Fud", 1);
		player.statusEffects.AddTrait("OilRestoresHealth", true);
		player.statusEffects.ChangeHealth(-30f);
		Engine.Run(2);
		float hurt = player.health;
		Level.Hold(ItemDataTests.ToolbarKey(player, fud), 0.05f);
		Assert.Equal(hurt, player.health);
		Assert.Equal(1, fud.invItemCount);
	}

	// A teleporter used with its toolbar key in the middle of the home base (the main menu's Home Base start), where
	// no spot lies 20 or more away, is used up and takes the player somewhere on the level. The key is pressed on a
	// task waited on for a minute, so a use that never ends fails.
	[Fact]
	public async Task ATeleporterUsedInTheSmallHomeBaseIsUsedUpAndLeavesThePlayerOnTheLevel()
	{
		Agent player = Level.HomeBase(SaveFiles.FirstStart());
		Engine.Run(30);
		Level.WalkTo(player, new Vector2(55f, 53f));
		InvItem teleporter = player.inventory.AddItem("Teleporter", 2);
		Engine.Run(2);
		string key = ItemDataTests.ToolbarKey(player, teleporter);
		Task use = Task.Run(() => Level.Hold(key, 0.05f));
		Assert.True(await Task.WhenAny(use, Task.Delay(60000)) == use, "the teleporter's use never ended");
		Level.Seconds(1f);
		Assert.Equal(1, teleporter.invItemCount);
		Vector2 at = player.tr.position;
		float size = Level.gc.loadLevel.levelSizePixels;
		Assert.True(at.x > 0f && at.y > 0f && at.x < size && at.y < size, "the player is off the level at " + at);
		Assert.False(Level.gc.tileInfo.WallExist(Level.gc.tileInfo.GetTileData(at)));
	}

	// In the open inventory a right click on the silencer takes it up to fit, and a click on the pistol fits it;
	// a second silencer does not fit the same pistol.
	[Fact]
	public void ASilencerFitsAGunOnce()
	{
		Agent player = Level.Playable();
		InvItem silencer = player.inventory.AddItem("Silencer", 2);
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
		Engine.Run(2);
		Level.Hold("InventoryK", 0.1f);
		for (int i = 0; i < 2; i++)
		{
			Level.ClickSlot(Slot(player, "Silencer"), 1);
			Level.ClickSlot(Slot(player, "Pistol"));
		}
		Assert.Equal(new[] { "Silencer" }, pistol.contents.ToArray());
		Assert.Equal(1, silencer.invItemCount);
	}

	static InvSlot Slot(Agent player, string item)
	{
		return player.mainGUI.invInterface.Slots.Find(s => (s.slotType == "Player" || s.slotType == "Toolbar") && s.item != null && s.item.invItemName == item);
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

	// E beside a shopkeeper opens its interaction; its "BuyItem" button shows its stock, and a click on an item's
	// shop slot buys it at the price the item's value makes; with too little money it is refused.
	[Fact]
	public void BuyingFromAShopkeeperTakesThePriceAndGivesTheItem()
	{
		Agent player = Level.Playable();
		Agent shopkeeper = Level.Spawn("Shopkeeper", new Vector2(0.64f, 0f));
		InvItem money = player.inventory.AddItem("Money", 1);
		Level.Hold("InteractK", 0.1f);
		Assert.Equal("BuyItem", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		player.worldSpaceGUI.PressedButtonMouse(1);
		Engine.Run(2);
		InvSlot slot = player.mainGUI.invInterface.Slots.Find(s => s.slotTypeNPCChest && s.item != null && s.item.invItemName != null);
		InvItem ware = slot.item;
		int price = shopkeeper.determineMoneyCost(ware, ware.itemValue, "AgentItemSale");
		Assert.True(ware.itemValue > 0 && price > 1);
		ItemDataTests.Click(slot);
		Assert.False(player.inventory.HasItem(ware.invItemName));
		Assert.Equal(1, money.invItemCount);
		player.inventory.AddItem("Money", 499);
		ItemDataTests.Click(slot);
		Assert.True(player.inventory.HasItem(ware.invItemName));
		Assert.Equal(500 - price, player.inventory.money.invItemCount);
	}
}
