using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The prefabs the running game spawns hold what its code fetches from them; an object beside the
/// player is used with E, as its interaction helper's trigger finds it.
/// </summary>
public class PrefabTests
{
	static readonly List<string> faults = new List<string>();

	static PrefabTests()
	{
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) faults.Add(text); };
	}

	// The home base, or level 1 where the objects are used (at the home base the character select is open over the game).
	static Agent Start(bool playable = false)
	{
		Agent player = playable ? Level.Playable() : Level.Start();
		Level.Seconds(0.5f);
		faults.Clear();
		return player;
	}

	static void Use()
	{
		Level.Hold("InteractK", 0.1f);
		Engine.Run(2);
	}

	// Placed only while a level loads: these read the chunk they stand in when they start
	// (startingChunkReal) or wait in Awake for the early load before they have their helpers;
	// a train takes the light that only an indoor floor gives (SpawnerMain.SetLightingLater).
	static readonly string[] levelObjects = { "Elevator", "Sign", "BridgeObject", "LaserEmitter", "Laser", "FlameGrate", "SwitchFloor", "Train" };

	[Fact]
	public void EveryObjectItemAndAgentTheGameNamesSpawnsWithoutAFault()
	{
		Agent player = Start();
		GameController gc = Level.gc;
		Vector2 at = player.tr.position;
		foreach (string name in gc.gameResources.objectPrefabDic.Keys.Except(levelObjects))
		{
			Assert.Equal(name, gc.spawnerMain.spawnObjectReal(at + new Vector2(1.28f, 0f), null, name).objectName);
			Engine.Run(3);
		}
		foreach (string name in gc.gameResources.itemDic.Keys)
		{
			Item item = gc.spawnerMain.SpawnItem(at + new Vector2(0f, 1.28f), name);
			Engine.Run(2);
			Assert.Equal(name, item.itemName);
		}
		// The agent types Agent.SetupAgentStats sets up.
		foreach (string name in "Cop Guard Hobo Hologram Custom Alien Assassin Athlete Bartender Bouncer Businessman ButlerBot Cannibal Clerk Comedian Cop2 CopBot Courier Demolitionist Doctor DrugDealer Firefighter Gangbanger GangbangerB Ghost Gorilla Guard2 Hacker Mafia Mayor MechPilot MechFilled MechEmpty Musician ObjectAgent OfficeDrone ResistanceLeader Robot RobotPlayer Scientist ShapeShifter Shopkeeper Slave Slavemaster Soldier Thief UpperCruster Vampire Werewolf WerewolfB Worker Wrestler Zombie".Split(' '))
			Level.Spawn(name, new Vector2(-1.28f, 0f));
		Assert.Empty(faults);
	}

	[Fact]
	public void ADroppedItemLiesOnTheFloorAndIsPickedUpAgain()
	{
		Agent player = Start(true);
		player.inventory.AddItem("Lockpick", 3);
		Engine.Run(2);
		Level.Hold("InventoryK", 0.1f);
		Assert.True(player.mainGUI.openedInventory);
		// Shift and a click on its slot drop the whole stack.
		Input.SetKey(KeyCode.LeftShift, true);
		ItemDataTests.Click(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "Player" && s.item != null && s.item.invItemName == "Lockpick"));
		Input.SetKey(KeyCode.LeftShift, false);
		Level.Hold("InventoryK", 0.1f);
		Assert.False(player.mainGUI.openedInventory);
		Level.Seconds(1f);
		Assert.False(player.inventory.HasItem("Lockpick"));
		Item onFloor = Level.gc.itemList.Single(i => i.itemName == "Lockpick");
		Assert.True(onFloor.gameObject.activeInHierarchy);
		Assert.True(Vector2.Distance(onFloor.tr.position, player.tr.position) < 1.5f);
		Assert.Equal(3, onFloor.invItem.invItemCount);

		Use();
		Engine.Run(3);
		Assert.Equal(3, player.inventory.FindItem("Lockpick").invItemCount);
		Assert.DoesNotContain(Level.gc.itemList, i => i.itemName == "Lockpick" && i.gameObject.activeInHierarchy);
		Assert.Empty(faults);
	}

	[Fact]
	public void AChestAnATMAndAPawnShopOpenTheirMenus()
	{
		Agent player = Start(true);
		Vector2 at = (Vector2)player.tr.position + new Vector2(0.64f, 0f);
		ObjectReal chest = Level.gc.spawnerMain.spawnObjectReal(at, null, "ChestBasic");
		Engine.Run(3);
		// An empty chest does not open. The level fills its chests while it loads; filled later, the
		// chest's database (no agent) faults in the slot animation (InvDatabase.EquipItemAnim).
		chest.objectInvDatabase.AddItem("Fud", 1);
		Engine.Run(2);
		faults.Clear();
		Use();
		Assert.True(player.worldSpaceGUI.openedChest);
		Assert.True(player.mainGUI.openedInventory);
		Level.Hold("InventoryK", 0.1f);
		Assert.False(player.worldSpaceGUI.openedChest);
		chest.RemoveMe();
		Engine.Run(2);

		ObjectReal atm = Level.gc.spawnerMain.spawnObjectReal(at, null, "ATMMachine");
		Engine.Run(3);
		Use();
		Assert.Contains("StoreItem", player.worldSpaceGUI.ObjectButtonList.Select(b => b.buttonName));
		player.worldSpaceGUI.PressedButtonMouse(player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "StoreItem") + 1);
		Engine.Run(2);
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal("StoreItem", player.mainGUI.invInterface.useOnType);
		Level.Hold("InventoryK", 0.1f);
		Assert.False(player.worldSpaceGUI.openedUseOn);
		atm.RemoveMe();
		Engine.Run(2);

		ObjectReal pawnShop = Level.gc.spawnerMain.spawnObjectReal(at, null, "PawnShopMachine");
		Engine.Run(3);
		Use();
		Assert.True(player.worldSpaceGUI.openedUseOn);
		Assert.Equal("SellItem", player.mainGUI.invInterface.useOnType);
		Assert.Empty(faults);
	}

	[Fact]
	public void AnExplosionGoesOffAndIsGoneAfterItsTwoSeconds()
	{
		Agent player = Start();
		Explosion explosion = Level.gc.spawnerMain.SpawnExplosion(player, (Vector2)player.tr.position + new Vector2(1.92f, 0f), "Normal");
		Engine.Run(2);
		Assert.True(explosion.gameObject.activeInHierarchy);
		Level.Seconds(2.5f);
		Assert.True(explosion == null || !explosion.gameObject.activeInHierarchy);
		Assert.Empty(faults);
	}

	// A campfire's fire spreads around it, past the head of a killer plant beside it that snaps at the player (the
	// head, turned toward them, reaches a spot the plant's body does not cover; it is found as the plant's).
	[Fact]
	public void AFireSpreadsPastAKillerPlantSnappingAtThePlayer()
	{
		Agent player = Start(true);
		SpawnerMain spawner = Level.gc.spawnerMain;
		Vector2 at = (Vector2)player.tr.position + new Vector2(0.96f, 0.96f);
		KillerPlant plant = (KillerPlant)spawner.spawnObjectReal(at, null, "KillerPlant");
		for (int i = 0; i < 180 && !plant.snapping; i++) Engine.Step();
		Assert.True(plant.snapping);
		Campfire campfire = (Campfire)spawner.spawnObjectReal(at, null, "Campfire");
		Level.Seconds(6f);
		Assert.True(campfire.myFire.fireHasSpread);
		Assert.Empty(faults);
	}

	// The hazards whose contacts come through a trigger child (ObjectColliderChild passes them to the object) act on the
	// player they touch: on level 4, the first whose theme keeps saw blades, a mine cart and a saw blade running into the
	// player hurt them and a slime puddle under them poisons them.
	[Fact]
	public void AMineCartASawBladeAndASlimePuddleActOnThePlayerTheyTouch()
	{
		Agent player = Start(true);
		for (int i = 0; i < 3; i++) player = Level.Next();
		Level.Hold("MoveDownK", 0.5f);
		Level.Seconds(1f);
		faults.Clear();
		SpawnerMain spawner = Level.gc.spawnerMain;
		float health = player.health;
		spawner.spawnObjectReal((Vector2)player.tr.position + new Vector2(0f, 0.5f), null, "MineCart");
		Engine.Run(3);
		Assert.True(player.health < health);
		// Once the cart's hit has passed, a saw blade on the tile above the player's, as a level places it (it looks
		// for the wall its track ends at tile by tile).
		Level.Seconds(1.5f);
		health = player.health;
		spawner.spawnObjectReal(new Vector2(player.tr.position.x, Mathf.Round(player.tr.position.y / 0.64f) * 0.64f + 0.64f), null, "SawBlade");
		Level.Seconds(0.5f);
		Assert.True(player.health < health);
		spawner.spawnObjectReal(player.tr.position, null, "SlimePuddle");
		Engine.Run(3);
		Assert.True(player.statusEffects.hasStatusEffect("Poisoned"));
		Assert.Empty(faults);
	}

	// The level's music track (the ending's speech track comes from the same list).
	[Fact]
	public void TheHomeBasePlaysItsTrack()
	{
		Start();
		Assert.Same(Level.gc.sessionDataBig.musicTrackDic["Home_Base_v2"], Level.gc.musicPlayer.clip);
		Assert.True(Level.gc.sessionDataBig.musicTrackDic.ContainsKey("SpeechMain"));
	}
}
