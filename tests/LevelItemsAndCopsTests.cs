// The level content of the ordinary levels: the items the chunks place on the floor, the ATM, the pawn shop
// and the cops among them, and the item a quest gives as its reward.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelItemsAndCopsTests
{
	// E, as the interact key is pressed.
	internal static void Use()
	{
		Level.Hold("InteractK", 0.1f);
		Engine.Run(2);
	}

	internal static T Nearest<T>(Agent player, System.Collections.Generic.IEnumerable<T> things) where T : Component
	{
		return things.OrderBy(t => Vector2.Distance(t.transform.position, player.tr.position)).First();
	}

	internal static ObjectReal NearestObject(Agent player, string name)
	{
		return Nearest(player, Level.gc.objectRealList.Where(x => x.objectName == name));
	}

	// The chunks' floor items are spawned while the level loads and stay on the floor: active, in the level's
	// item list; the player walks to one and takes it with E.
	[Fact]
	public void LevelOnesFloorItemsLieThereAndThePlayerTakesOne()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		GameController gc = Level.gc;
		Item[] placed = gc.itemsNest.GetComponentsInChildren<Item>(true).Where(i => i.itemName == "Money").ToArray();
		Assert.NotEmpty(placed);
		Assert.All(placed, i => Assert.True(i.gameObject.activeSelf && gc.itemList.Contains(i), i.name));
		int money = player.inventory.money.invItemCount;
		Item item = Nearest(player, placed);
		int count = item.invItem.invItemCount;
		Level.WalkTo(player, item.tr.position, 0.8f);
		Use();
		Assert.False(item.gameObject.activeSelf);
		Assert.Equal(money + count, player.inventory.money.invItemCount);
	}

	// The level's ATM: E shows its buttons, a click on the first (store an item) opens the inventory to pick
	// the item with the pointer, and the ATM keeps it for a fee, which the money on the floor pays.
	[Fact]
	public void AnATMOfTheLevelStoresTheItemThePlayerPicks()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		Level.WalkTo(player, Nearest(player, Level.gc.itemList.Where(i => i.itemName == "Money")).tr.position, 0.8f);
		Use();
		int money = player.inventory.money.invItemCount;
		ObjectReal atm = NearestObject(player, "ATMMachine");
		Level.WalkTo(player, atm.tr.position + new Vector3(0f, -0.64f, 0f));
		Use();
		// A click on the first button.
		Assert.Equal("StoreItem", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		Level.ClickButton(player.worldSpaceGUI.ObjectButtonRealList[0]);
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal("StoreItem", player.mainGUI.invInterface.useOnType);
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "UseOn" && s.item != null && s.item.invItemName == "Whiskey"));
		Assert.False(player.inventory.HasItem("Whiskey"));
		Assert.True(atm.specialInvDatabase.HasItem("Whiskey"));
		Assert.True(player.inventory.money.invItemCount < money);
	}

	// The ATM's buttons by the keys: E shows them with the first highlighted, and E again pushes it.
	[Fact]
	public void AnATMsHighlightedButtonIsPushedWithE()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		ObjectReal atm = NearestObject(player, "ATMMachine");
		Level.WalkTo(player, atm.tr.position + new Vector3(0f, -0.64f, 0f));
		Use();
		Assert.Equal("StoreItem", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		Level.Seconds(0.5f);
		Use();
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal("StoreItem", player.mainGUI.invInterface.useOnType);
	}

	// The level's pawn shop: E opens the inventory to pick what to sell with the pointer; the item goes for money.
	[Fact]
	public void APawnShopOfTheLevelBuysTheItemThePlayerPicks()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		ObjectReal shop = NearestObject(player, "PawnShopMachine");
		Level.WalkTo(player, shop.tr.position + new Vector3(0f, -0.64f, 0f));
		int money = player.inventory.money.invItemCount;
		Use();
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal("SellItem", player.mainGUI.invInterface.useOnType);
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "UseOn" && s.item != null && s.item.invItemName == "Whiskey"));
		Assert.False(player.inventory.HasItem("Whiskey"));
		Assert.True(player.inventory.money.invItemCount > money);
	}

	// The cops the level places keep the law: the one who sees the player punch someone turns on the player, one
	// far away does not.
	[Fact]
	public void ACopWhoSeesThePlayerHitSomeoneTurnsHostileAndAFarOneDoesNot()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		Agent[] cops = Level.gc.agentList.Where(a => a.agentName == "Cop").ToArray();
		Agent near = Nearest(player, cops);
		Level.WalkTo(player, (Vector2)near.tr.position + ((Vector2)(player.tr.position - near.tr.position)).normalized * 1.92f, 0.4f);
		Agent far = cops.OrderBy(c => Vector2.Distance(c.tr.position, player.tr.position)).Last();
		Assert.True(Vector2.Distance(far.tr.position, player.tr.position) > 15f);
		Agent victim = Level.Spawn("Hobo", new Vector2(-0.64f, 0f));
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(victim.tr.position);
		Level.Hold("AttackK", 0.05f);
		Level.Seconds(1f);
		Assert.Equal(player, victim.lastHitByAgent);
		Assert.Equal(relStatus.Hostile, near.relationships.GetRelCode(player));
		Assert.Equal(relStatus.Neutral, far.relationships.GetRelCode(player));
	}

	// A quest to fetch what a chest holds: the player walks to the chest, opens it with E and takes the item with
	// the pointer; the quest is done and its reward, an item, is in the inventory, at least one.
	[Fact]
	public void AFetchQuestDoneGivesItsRewardItem()
	{
		Agent player = Level.Playable("Hobo", "QG");
		Quest quest = Level.gc.quests.mainQuestList.Find(q => q.questType == "Retrieve" && q.questStatus == "Accepted" && q.questTarget1 is ChestBasic);
		string reward = quest.reward1.invItemName;
		Assert.NotEqual("Money", reward);
		Assert.False(player.inventory.HasItem(reward));
		Level.WalkTo(player, quest.questTarget1.transform.position + new Vector3(0f, 0.64f, 0f));
		Use();
		Assert.True(player.worldSpaceGUI.openedChest);
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "Chest" && s.item != null && s.item.invItemName == quest.questTargetName1));
		Level.Seconds(0.5f);
		Assert.Equal("Done", quest.questStatus);
		Assert.True(player.inventory.FindItem(reward).invItemCount >= 1);
	}
}
