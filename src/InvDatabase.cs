/*
 * Keeps the item slots of one agent, chest or shop-like special inventory and does its item
 * bookkeeping: creating and clearing the slot list, rolling starting loot, adding items with
 * stacking, and dropping, giving, throwing, stealing, choosing and equipping weapons and armour.
 * Unity calls Awake to build the fist and money placeholders, then Start to bind per-player UI and
 * create the slots. After that, most changes go through the AddItem core overload and the
 * DestroyItem overloads, which keep InvItemList, the auto-sort list, equip state, network fields
 * and the weapon wheel in step. The GameObject tag (Agent, ObjectReal or SpecialInvDatabase)
 * decides slot counts, loot tables and which branches run. Server and client take different paths,
 * and clients forward actions through agent.objectMult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class InvDatabase : MonoBehaviour
{
	/// <summary>
	/// Shared game controller, cached in Awake. Almost every method reads global mode flags from
	/// it, such as serverPlayer, multiplayerMode, streamingWorld, loadComplete and challenges.
	/// </summary>
	private GameController gc;
	public Agent agent;
	public Transform tr;
	public GameObject go;
	public ObjectReal objectReal;
	/// <summary>
	/// The slots themselves. An empty slot holds an InvItem with a null or empty name, and every
	/// emptiness test here checks for that. For players and DummyAgent, the first playerInvSlots
	/// entries are the backpack and the next toolbarSlots entries are the toolbar, so the backpack
	/// fills first in index order.
	/// </summary>
	public List<InvItem> InvItemList = new List<InvItem>();
	/// <summary>
	/// An extra place that HasItem and FindItem search after the slots and tempSlot. DestroyItem
	/// removes the destroyed item from it, and DestroyAllItems clears it.
	/// </summary>
	public List<InvItem> failsafeItemList = new List<InvItem>();
	/// <summary>
	/// A parallel slot list used in place of InvItemList while InvSlot.autoSort is on and
	/// invInterface is set. For agents it is created with playerInvSlots + toolbarSlots entries.
	/// </summary>
	public List<InvItem> sortedItemList = new List<InvItem>();
	public List<InvItem> sortedUseItemList = new List<InvItem>();
	public List<InvItem> newUsableItemList = new List<InvItem>();
	/// <summary>
	/// Weapons offered by the weapon wheel: the fist first, then one entry per usable weapon name.
	/// UpdateWeaponList2 rebuilds it, and cycleWeapon walks through it by index.
	/// </summary>
	public List<InvItem> weaponList = new List<InvItem>();
	/// <summary>
	/// Wheel images gathered from the children of weaponSelectionGO in Start.
	/// UpdateWeaponSelectImages writes to positions 0 to 8 of this list.
	/// </summary>
	public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();
	public GameObject itemPrefab;
	public RandomSelection rnd;
	public BuffDisplay buffDisplay;
	public GameObject weaponSelectionGO;
	public bool invItemListCreated;
	public bool usableItemListCreated;
	/// <summary>
	/// Slot counts. Awake and RevertAllVars set 20 backpack, 5 toolbar, 5 NPC and 3 chest slots.
	/// CreateInventory raises playerInvSlots to 200 for another player's agent held by the server.
	/// Several toolbar calculations subtract a fixed 20, which matches the default backpack size.
	/// </summary>
	public int playerInvSlots;
	public int toolbarSlots;
	public int npcInvSlots;
	public int chestInvSlots;
	/// <summary>
	/// The weapon in hand. For agents the fist stands in when nothing else is held, so most code
	/// reads it without a null check once Awake has run.
	/// </summary>
	public InvItem equippedWeapon;
	public InvItem equippedSpecialAbility;
	/// <summary>
	/// Worn body and head armour, null when none. UnequipArmor and UnequipArmorHead fall back to
	/// these fields when they find no equipped armour in the slots.
	/// </summary>
	public InvItem equippedArmor;
	public InvItem equippedArmorHead;
	/// <summary>
	/// A permanent head piece from AddStartingHeadPiece2, kept here instead of in a slot.
	/// </summary>
	public InvItem defaultArmorHead;
	/// <summary>
	/// Holds a quest item that arrives when no slot is empty. HasItem and FindItem search it after
	/// the slots, and DestroyItem resets it to an empty InvItem.
	/// </summary>
	public InvItem tempSlot;
	/// <summary>
	/// FillAgent passes this name to AddStartingHeadPiece when it is not empty, on the random-loot
	/// path only.
	/// </summary>
	public string startingHeadPiece;
	/// <summary>
	/// These flags stop a second starting head piece or armour from being queued.
	/// NotAddingHeadPiece and NotAddingArmor clear them once loading ends, or five seconds later.
	/// </summary>
	public bool addingStartingHeadPiece;
	public bool addingStartingArmor;
	/// <summary>
	/// The slot named Money found by the last MoneyCheck, or moneyEmpty when there is none, so
	/// callers can read a money count without a null check.
	/// </summary>
	public InvItem money;
	public InvItem moneyEmpty;
	/// <summary>
	/// Built in Awake and kept outside the slots. It is weaponList's first entry and the fallback
	/// weapon on every unequip and destroy path. The item overload of SubtractFromItemCount ignores
	/// it.
	/// </summary>
	public InvItem fist;
	public InvItem mechWeapon;
	public InvInterface invInterface;
	/// <summary>
	/// The last non-TossItem weapon equipped. ThrowWeapon re-equips it after throwing a hoisted
	/// object. ChooseWeapon reads lastEquippedWeaponType so that players switch to a gun only when
	/// their last weapon was a gun.
	/// </summary>
	public InvItem lastEquippedWeapon;
	public string lastEquippedWeaponType;
	/// <summary>
	/// Set for 0.05 seconds by JustPlayedPickupTimer, so several items arriving together make one
	/// pickup sound.
	/// </summary>
	public bool justPlayedPickup;
	/// <summary>
	/// Makes CreateInventory run once per setup. RevertAllVars clears it so a recycled object
	/// builds its slots again.
	/// </summary>
	public bool createdInventory;
	/// <summary>
	/// Used in the streaming world only. The values 1 (player), 2 (NPC), 3 (chest) and 4 (special
	/// inventory) record which kind of slot list already exists, so a later CreateInventory reverts
	/// those InvItems in place instead of allocating new ones.
	/// </summary>
	public int createdInventoryInitial;
	public Text weaponSelectText;
	public bool hasPropertyDeed;
	/// <summary>
	/// Set for SpecialInvDatabase objects. Items flagged nonStackableInShop are not stacked in such
	/// an inventory.
	/// </summary>
	public bool isSpecialInventory;
	public bool filledSpecialInv;
	/// <summary>
	/// Mute flags set together by DontPlayPickupSounds. The AddItem core overload clears the first
	/// one at its end and AddItemAtEmptySlot clears the second, so a mute lasts for one add.
	/// </summary>
	public bool dontPlayPickupSound;
	public bool dontPlayPickupSound2;
	public bool justEquippedSlaveHelmet;
	/// <summary>
	/// When set, FillAgent and FillChest return at once without rolling anything.
	/// </summary>
	public bool filledChestStreaming;
	/// <summary>
	/// Only one climbing recharge runs per inventory. RechargeItemInverse stops this coroutine
	/// before starting another.
	/// </summary>
	private Coroutine rechargeItemInverseCoroutine;
	/// <summary>
	/// The first call to cycleWeapon steps down and back up once to lay out the wheel. This flag
	/// keeps that from happening again.
	/// </summary>
	public bool cycledWeapon;
	/// <summary>
	/// Merges UpdateWeaponList calls into one pending rebuild until UpdateWeaponList2 runs.
	/// </summary>
	public bool updatingWeaponList;

	/// <summary>
	/// Resets the component for reuse. In the streaming world the slot lists are kept so
	/// CreateInventory can revert their items in place; elsewhere they are emptied for a fresh
	/// build. Agents go back to the fist, other owners to no weapon, and createdInventory is
	/// cleared so the next Start builds again.
	/// </summary>
	public void RevertAllVars()
	{
		if (!gc.streamingWorld)
		{
			InvItemList.Clear();
			failsafeItemList.Clear();
			sortedItemList.Clear();
			sortedUseItemList.Clear();
			newUsableItemList.Clear();
			weaponList.Clear();
		}
		invItemListCreated = false;
		usableItemListCreated = false;
		playerInvSlots = 20;
		toolbarSlots = 5;
		npcInvSlots = 5;
		chestInvSlots = 3;
		equippedSpecialAbility = null;
		equippedArmor = null;
		equippedArmorHead = null;
		defaultArmorHead = null;
		startingHeadPiece = "";
		addingStartingHeadPiece = false;
		addingStartingArmor = false;
		invInterface = null;
		if (agent != null)
		{
			equippedWeapon = fist;
			lastEquippedWeapon = fist;
			lastEquippedWeaponType = fist.itemType;
		}
		else
		{
			equippedWeapon = null;
			lastEquippedWeapon = null;
			lastEquippedWeaponType = "";
		}
		justPlayedPickup = false;
		createdInventory = false;
		hasPropertyDeed = false;
		filledSpecialInv = false;
		dontPlayPickupSound = false;
		dontPlayPickupSound2 = false;
		updatingWeaponList = false;
		justEquippedSlaveHelmet = false;
		filledChestStreaming = false;
	}

	/// <summary>
	/// Caches references, reads the owner from the tag and builds the fist, money and tempSlot
	/// placeholders before any other method runs. Start, CreateInventory and the equip code all
	/// rely on fist existing.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;
		rnd = gc.rnd;
		// Only the Agent and ObjectReal tags set an owner here. A SpecialInvDatabase gets agent or
		// objectReal from its parent in Start.
		if (CompareTag("Agent"))
		{
			agent = GetComponent<Agent>();
		}
		else if (CompareTag("ObjectReal"))
		{
			objectReal = GetComponent<ObjectReal>();
		}
		equippedWeapon = null;
		equippedSpecialAbility = null;
		equippedArmor = null;
		equippedArmorHead = null;
		defaultArmorHead = null;
		startingHeadPiece = "";
		// The fist is a real InvItem filled in by SetupDetails, so it can be equipped, compared by
		// reference and listed in weaponList like any other weapon.
		fist = new InvItem();
		fist.invItemName = "Fist";
		fist.SetupDetails(false);
		fist.invItemCount = 1;
		equippedWeapon = fist;
		lastEquippedWeapon = fist;
		lastEquippedWeaponType = fist.itemType;
		if (agent != null)
		{
			// On the server, the networked agent state starts with the fist and with armour codes
			// of 0.
			if (gc.serverPlayer)
			{
				agent.oma.NetworkequippedWeapon = "Fist";
			}
			if (gc.serverPlayer)
			{
				agent.oma.equippedArmor = 0;
			}
			if (gc.serverPlayer)
			{
				agent.oma.equippedArmorHead = 0;
			}
		}
		weaponList.Add(fist);
		// money and moneyEmpty are the same object at this point, so the placeholder itself
		// carries the Money name and details.
		moneyEmpty = new InvItem();
		money = moneyEmpty;
		money.invItemName = "Money";
		money.SetupDetails(false);
		tempSlot = new InvItem();
		playerInvSlots = 20;
		toolbarSlots = 5;
		npcInvSlots = 5;
		chestInvSlots = 3;
	}

	/// <summary>
	/// Lets pooled objects rerun Awake's setup from outside.
	/// </summary>
	public void RecycleAwake()
	{
		Awake();
	}

	/// <summary>
	/// Local players first bind their weapon wheel UI. Then the slots are created, debug items are
	/// added outside multiplayer, special inventories are filled, and agent inventories are
	/// restored from session data. CreateInventory must run before AddAgentTestItems and
	/// FillSpecialInv, because both need slots to exist.
	/// </summary>
	private void Start()
	{
		if (CompareTag("Agent") && agent.isPlayer > 0 && agent.localPlayer)
		{
			// In coop and four-player modes each player's wheel moves under the Scaler of that
			// player's world-space GUI. If any step throws, the catch looks the wheel up by the
			// path Scaler/WeaponSelection instead.
			try
			{
				if (agent.isPlayer == 1)
				{
					weaponSelectionGO = gc.weaponSelectionGO;
				}
				else if (agent.isPlayer == 2)
				{
					weaponSelectionGO = gc.weaponSelectionGO2;
				}
				else if (agent.isPlayer == 3)
				{
					weaponSelectionGO = gc.weaponSelectionGO3;
				}
				else if (agent.isPlayer == 4)
				{
					weaponSelectionGO = gc.weaponSelectionGO4;
				}
				if (gc.coopMode || gc.fourPlayerMode)
				{
					if (agent.isPlayer == 1)
					{
						weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler"));
						weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP1Tr.gameObject.layer;
					}
					else if (agent.isPlayer == 2)
					{
						weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler"));
						weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP2Tr.gameObject.layer;
					}
					else if (gc.fourPlayerMode)
					{
						if (agent.isPlayer == 3)
						{
							weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler"));
							weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP3Tr.gameObject.layer;
						}
						else if (agent.isPlayer == 4)
						{
							weaponSelectionGO.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler"));
							weaponSelectionGO.gameObject.layer = gc.worldSpaceGUIP4Tr.gameObject.layer;
						}
					}
				}
			}
			catch
			{
				if (gc.coopMode || gc.fourPlayerMode)
				{
					if (agent.isPlayer == 1)
					{
						weaponSelectionGO = gc.weaponSelectionGO;
					}
					else if (agent.isPlayer == 2)
					{
						weaponSelectionGO = gc.weaponSelectionGO2;
					}
					else if (agent.isPlayer == 3)
					{
						weaponSelectionGO = gc.weaponSelectionGO3;
					}
					else if (agent.isPlayer == 4)
					{
						weaponSelectionGO = gc.weaponSelectionGO4;
					}
					if (agent.isPlayer == 1)
					{
						weaponSelectionGO = gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
					}
					else if (agent.isPlayer == 2)
					{
						weaponSelectionGO = gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
					}
					else if (gc.fourPlayerMode)
					{
						if (agent.isPlayer == 3)
						{
							weaponSelectionGO = gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
						}
						else if (agent.isPlayer == 4)
						{
							weaponSelectionGO = gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
						}
					}
				}
			}
			// Every child except WeaponSelectBox is a wheel image tied to this agent. The box's
			// Text child shows the equipped weapon's name, which cycleWeapon updates.
			foreach (Transform t in weaponSelectionGO.transform)
			{
				if (t.name != "WeaponSelectBox")
				{
					weaponSelectImageList.Add(t.GetComponent<WeaponSelectImage>());
					t.GetComponent<WeaponSelectImage>().agent = agent;
				}
				else
				{
					weaponSelectText = t.transform.Find("Text").GetComponent<Text>();
				}
			}
		}
		// A special inventory hangs under its owner. Either GetComponent may return null, and
		// FillSpecialInv and AddRandItem test agent before objectReal.
		if (CompareTag("SpecialInvDatabase"))
		{
			agent = tr.parent.GetComponent<Agent>();
			objectReal = tr.parent.GetComponent<ObjectReal>();
			isSpecialInventory = true;
		}
		if (!createdInventory)
		{
			CreateInventory();
		}
		if (!gc.multiplayerMode)
		{
			AddAgentTestItems();
		}
		if (CompareTag("SpecialInvDatabase") && agent != null)
		{
			FillSpecialInv();
		}
		if (agent != null && !CompareTag("SpecialInvDatabase"))
		{
			StartCoroutine(RetrieveInventory());
			SetBuffDisplayRef();
		}
	}

	public void RecycleStart()
	{
		Start();
	}

	public void RecycleStartAgent()
	{
		StartCoroutine(RetrieveInventory());
	}

	/// <summary>
	/// Restores saved items from session data. A client's agent with playerColor 1 first waits
	/// until the level loader reports the multiplayer agent created and the first level passed.
	/// Then one source is used, in this order: networked players by playerColor, local players by
	/// player number (in four-player mode only if that player was active), or NPCs carried over by
	/// npcFromPreviousLevel.
	/// </summary>
	public IEnumerator RetrieveInventory()
	{
		if (!gc.serverPlayer && agent.playerColor == 1)
		{
			while (agent.playerColor == 1 && (!gc.loadLevel.creatingMultPlayerAgent || !gc.loadLevel.passedFirstLevelClient))
			{
				yield return null;
			}
		}
		if (gc.multiplayerMode && agent.playerColor != 0 && (gc.sessionData.gotData || (gc.clientRestoringCharacter && agent == gc.playerAgent)) && gc.sessionData.filled[agent.playerColor])
		{
			gc.sessionData.RetrieveInventory(agent.playerColor, agent);
		}
		else if (agent.isPlayer > 0 && gc.sessionData.gotData && agent.localPlayer && (!gc.fourPlayerMode || gc.sessionData.fourPlayerActive[agent.isPlayer - 1]))
		{
			gc.sessionData.RetrieveInventory(agent.isPlayer, null);
		}
		else if (agent.npcFromPreviousLevel > 0)
		{
			gc.sessionData.RetrieveInventory(agent.npcFromPreviousLevel, agent);
		}
	}

	/// <summary>
	/// Finds the buff bar that shows armour icons for this player. NPCs and unmatched agents keep
	/// buffDisplay null, which is why the armour code only touches it for local players.
	/// </summary>
	public void SetBuffDisplayRef()
	{
		if (agent == gc.playerAgent)
		{
			buffDisplay = gc.nonClickableGUI.GetComponentInChildren<BuffDisplay>();
		}
		else if ((gc.coopMode || gc.fourPlayerMode) && agent == gc.playerAgent2)
		{
			buffDisplay = gc.nonClickableGUI2.GetComponentInChildren<BuffDisplay>();
		}
		else if (gc.fourPlayerMode && agent == gc.playerAgent3)
		{
			buffDisplay = gc.nonClickableGUI3.GetComponentInChildren<BuffDisplay>();
		}
		else if (gc.fourPlayerMode && agent == gc.playerAgent4)
		{
			buffDisplay = gc.nonClickableGUI4.GetComponentInChildren<BuffDisplay>();
		}
	}

	/// <summary>
	/// A debug helper for local players. debugMode gives a full kit, while debug controls or coming
	/// from a level editor give only an ItemTeleporter. HasItem keeps the teleporter from being
	/// added twice.
	/// </summary>
	public void AddAgentTestItems()
	{
		if (CompareTag("Agent") && gc.debugMode)
		{
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				AddItem("Sword", 100);
				AddItem("Silencer", 1);
				AddItem("Hypnotizer", 3);
				AddItem("FreezeRay", 100);
				AddItem("GhostBlaster", 1000);
				AddItem("Flamethrower", 1000);
				AddItem("BananaPeel", 10);
				AddItem("MolotovCocktail", 10);
				AddItem("FirstAidKit", 10);
				AddItem("Rock", 10);
				AddItem("MachineGun", 100);
				AddItem("Shotgun", 100);
				AddItem("RocketLauncher", 100);
				AddItem("ResurrectionShampoo", 100);
				AddItem("Money", 1500);
				AddItem("ShrinkRay", 10);
				AddItem("Sledgehammer", 1000);
				AddItem("FriendPhone", 1000);
				if (!HasItem("ItemTeleporter"))
				{
					AddItem("ItemTeleporter", 1);
				}
			}
		}
		else if (CompareTag("Agent") && (gc.debugControls || gc.wasLevelEditingChunk || gc.wasLevelEditingLevel || gc.wasLevelEditingCampaign) && agent.isPlayer > 0 && agent.localPlayer && !HasItem("ItemTeleporter"))
		{
			AddItem("ItemTeleporter", 1);
		}
	}

	/// <summary>
	/// Builds a slot list sized by owner: players and DummyAgent get playerInvSlots + toolbarSlots
	/// (25 by default), other agents and special inventories get npcInvSlots, and chests get
	/// chestInvSlots. Agents also get sortedItemList and sortedUseItemList at the player size. When
	/// createdInventoryInitial shows a list of the same kind already exists, its items are reverted
	/// instead of replaced. A GameObject with none of the three tags gets no slots.
	/// </summary>
	public void CreateInventory()
	{
		if (createdInventory)
		{
			return;
		}
		createdInventory = true;
		if (CompareTag("Agent"))
		{
			// The server gives other players' agents a 200-slot backpack.
			if (gc.serverPlayer && agent.playerColor != 0 && agent != gc.playerAgent)
			{
				playerInvSlots = 200;
			}
			if (agent.isPlayer > 0 || agent.name == "DummyAgent")
			{
				// A value of 1 means an earlier setup in the streaming world already built a
				// player list on this object.
				if (createdInventoryInitial == 1)
				{
					for (int m = 0; m < InvItemList.Count; m++)
					{
						InvItemList[m].RevertInvItem();
					}
				}
				else
				{
					// Clearing first keeps a rebuild from appending to the old slots.
					if (gc.streamingWorld)
					{
						InvItemList.Clear();
					}
					for (int i = 0; i < playerInvSlots + toolbarSlots; i++)
					{
						InvItemList.Add(new InvItem());
					}
					if (gc.streamingWorld)
					{
						createdInventoryInitial = 1;
					}
				}
			}
			else
			{
				// A value of 2 marks an NPC list. It is set after this branch, so the first NPC
				// build sets it too.
				if (createdInventoryInitial == 2)
				{
					for (int l = 0; l < InvItemList.Count; l++)
					{
						InvItemList[l].RevertInvItem();
					}
				}
				else
				{
					if (gc.streamingWorld)
					{
						InvItemList.Clear();
					}
					for (int k = 0; k < npcInvSlots; k++)
					{
						InvItemList.Add(new InvItem());
					}
				}
				if (gc.streamingWorld)
				{
					createdInventoryInitial = 2;
				}
			}
			// The streaming world marks the inventory created just above, so the sorted lists are made on its first setup too.
			if ((createdInventoryInitial == 1 || createdInventoryInitial == 2) && sortedItemList.Count != 0)
			{
				for (int j = 0; j < sortedItemList.Count; j++)
				{
					sortedItemList[j].RevertInvItem();
				}
				for (int i = 0; i < sortedUseItemList.Count; i++)
				{
					sortedUseItemList[i].RevertInvItem();
				}
			}
			else
			{
				if (gc.streamingWorld)
				{
					sortedItemList.Clear();
					sortedUseItemList.Clear();
				}
				for (int l = 0; l < playerInvSlots + toolbarSlots; l++)
				{
					sortedItemList.Add(new InvItem());
				}
				for (int k = 0; k < playerInvSlots + toolbarSlots; k++)
				{
					sortedUseItemList.Add(new InvItem());
				}
			}
			return;
		}
		if (CompareTag("ObjectReal"))
		{
			if (createdInventoryInitial == 3)
			{
				for (int n = 0; n < InvItemList.Count; n++)
				{
					InvItemList[n].RevertInvItem();
				}
			}
			else
			{
				if (gc.streamingWorld)
				{
					InvItemList.Clear();
				}
				for (int o = 0; o < chestInvSlots; o++)
				{
					InvItemList.Add(new InvItem());
				}
			}
			if (gc.streamingWorld)
			{
				createdInventoryInitial = 3;
			}
			return;
		}
		if (!CompareTag("SpecialInvDatabase"))
		{
			return;
		}
		if (createdInventoryInitial == 4)
		{
			for (int j = 0; j < InvItemList.Count; j++)
			{
				InvItemList[j].RevertInvItem();
			}
		}
		else
		{
			if (gc.streamingWorld)
			{
				InvItemList.Clear();
			}
			for (int i = 0; i < npcInvSlots; i++)
			{
				InvItemList.Add(new InvItem());
			}
		}
		if (gc.streamingWorld)
		{
			createdInventoryInitial = 4;
		}
	}

	/// <summary>
	/// Empties slots in place: in the streaming world their InvItems are reverted, elsewhere they
	/// are replaced. For players, items that CantDrop keeps are left unless reallyEverything is
	/// true; NPCs, chests and special inventories lose everything. An exception on any agent slot,
	/// such as an index past the end of a shorter list, just moves on to the next slot.
	/// </summary>
	public void ClearInventory(bool reallyEverything)
	{
		if (CompareTag("Agent"))
		{
			if (agent.isPlayer > 0 || agent.name == "DummyAgent")
			{
				for (int i = 0; i < playerInvSlots + toolbarSlots; i++)
				{
					try
					{
						if (!InvItemList[i].CantDrop(agent) || reallyEverything)
						{
							if (gc.streamingWorld)
							{
								InvItemList[i].RevertInvItem();
							}
							else
							{
								InvItemList[i] = new InvItem();
							}
							// The wheel refresh is requested for each cleared slot, and
							// UpdateWeaponList merges these into one rebuild.
							UpdateWeaponList();
						}
						continue;
					}
					catch
					{
						continue;
					}
				}
				return;
			}
			for (int i = 0; i < npcInvSlots; i++)
			{
				try
				{
					if (gc.streamingWorld)
					{
						InvItemList[i].RevertInvItem();
					}
					else
					{
						InvItemList[i] = new InvItem();
					}
					continue;
				}
				catch
				{
					continue;
				}
			}
			return;
		}
		if (CompareTag("ObjectReal"))
		{
			for (int i = 0; i < chestInvSlots; i++)
			{
				if (gc.streamingWorld)
				{
					InvItemList[i].RevertInvItem();
				}
				else
				{
					InvItemList[i] = new InvItem();
				}
			}
			return;
		}
		if (!CompareTag("SpecialInvDatabase"))
		{
			return;
		}
		for (int i = 0; i < npcInvSlots; i++)
		{
			if (gc.streamingWorld)
			{
				InvItemList[i].RevertInvItem();
			}
			else
			{
				InvItemList[i] = new InvItem();
			}
		}
	}

	/// <summary>
	/// Rolls an agent's starting items. filledChestStreaming and the home base skip it entirely.
	/// </summary>
	/// <summary>
	/// What a level or a streamed chunk gives an NPC it places: its items (none for a prisoner), a
	/// weapon (a bounty hunter only under the RocketLaunchers challenge) and its armour.
	/// </summary>
	public void FillPlacedAgent()
	{
		if (agent.isPlayer != 0 || agent.objectAgent)
		{
			return;
		}
		if (agent.prisoner == 0)
		{
			FillAgent();
		}
		if (!agent.bountyHunter || gc.challenges.Contains("RocketLaunchers"))
		{
			ChooseWeapon();
		}
		// Armour and head armour are chosen from what FillAgent put in the slots, so FillAgent has
		// to run before these calls.
		ChooseArmor();
		ChooseArmorHead();
	}

	/// <summary>
	/// Rolls an NPC's loot. First come keys and safe combinations for locked doors and safes its
	/// owner group controls, and a mayor badge for the mayor's clerk. Then the agent gets either a
	/// random weapon, up to three rolled items and money, or the items named in extraVarString 1 to
	/// 3. keyKeycardAdded counts what has been given so far and caps the optional extras.
	/// </summary>
	public void FillAgent()
	{
		if (filledChestStreaming)
		{
			return;
		}
		if (gc.levelType == "HomeBase")
		{
			return;
		}
		// Seeding Unity's random generator with the level seed, the level number and the object's
		// ID makes each agent roll the same loot again on reload. Streamed agents use their chunk
		// object ID instead of agentID.
		if (gc.streamingWorld)
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.agentID);
		}
		int keyKeycardAdded = 0;
		// Keys are handed out only while the level, or in the streaming world the agent's chunk,
		// is still loading, and only to owned agents that are not prisoners.
		if (agent.ownerID > 0 && agent.prisoner == 0 && (!gc.loadComplete || (gc.streamingWorld && !gc.streamingWorldController.StreamingLoaded(agent.startingChunk, agent.startingChunkReal))))
		{
			bool keyAdded = false;
			bool safeKeyAdded = false;
			for (int j = 0; j < gc.objectRealList.Count; j++)
			{
				ObjectReal curObject = gc.objectRealList[j];
				// On shape 0 levels the match is objects in the agent's chunk owned by its owner,
				// or any object in the chunk for owner 99 or a hotel clerk. On shape 2 levels any
				// object in the same sector matches.
				if ((gc.levelShape == 0 && ((curObject.owner == agent.ownerID || (agent.agentName == "Clerk" && agent.startingChunkRealDescription == "Hotel") || agent.ownerID == 99) && curObject.startingChunk == agent.startingChunk)) || (gc.levelShape == 2 && curObject.startingSector == agent.startingSector))
				{
					if (gc.levelShape == 0 && curObject.objectName == "Door")
					{
						// On shape 0 levels keys go only to prison doors, or to hotel doors for
						// the hotel clerk. Other shape 0 doors fall through to the safe check
						// below and are skipped there.
						if (curObject.prisonObject > 0 || (agent.agentName == "Clerk" && agent.startingChunkRealDescription == "Hotel"))
						{
							Door thisDoor = (Door)curObject;
							// Doors with a detonator or an extraVar of 10 get no key.
							if (thisDoor.hasDetonator || thisDoor.extraVar == 10)
							{
								continue;
							}
							// Once this agent has one key, further matching doors record it as
							// their key holder without handing out another key item.
							if (keyAdded)
							{
								thisDoor.distributedKey = agent;
								continue;
							}
							if (thisDoor.distributedKey != null || !thisDoor.locked)
							{
								continue;
							}
							bool keyAddedToScene = true;
							// A guard or bouncer gets no key when the same owner has, in this
							// chunk, a non-guard agent that is neither a prisoner nor an object
							// agent.
							if (agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
							{
								for (int l2 = 0; l2 < gc.agentList.Count; l2++)
								{
									Agent testAgent = gc.agentList[l2];
									if (testAgent != agent && testAgent.ownerID == agent.ownerID && testAgent.startingChunk == agent.startingChunk && testAgent.agentName != "Guard" && testAgent.agentName != "Guard2" && testAgent.agentName != "Bouncer" && testAgent.prisoner == 0 && !testAgent.objectAgent && (testAgent.prisoner == 0 || testAgent.prisoner != thisDoor.prisonObject))
									{
										keyAddedToScene = false;
									}
								}
							}
							if (!keyAddedToScene)
							{
								continue;
							}
							// The key stores the door's chunk and sector, plus the building
							// description as its contents, with Generic stored as GuardPost.
							InvItem newItem8 = AddItem("Key", 1);
							newItem8.specificChunk = thisDoor.startingChunk;
							newItem8.specificSector = thisDoor.startingSector;
							newItem8.chunks.Add(thisDoor.startingChunk);
							newItem8.sectors.Add(thisDoor.startingChunk);
							string curDescription3 = thisDoor.startingChunkRealDescription;
							if (curDescription3 == "Generic")
							{
								curDescription3 = "GuardPost";
							}
							newItem8.contents.Add(curDescription3);
							thisDoor.distributedKey = agent;
							keyKeycardAdded++;
							keyAdded = true;
							agent.oma.hasKey = true;
							continue;
						}
					}
					if (gc.levelShape == 2 && curObject.objectName == "Door" && curObject.prisonObject == 0)
					{
						Door thisDoor2 = (Door)curObject;
						if (keyAdded)
						{
							thisDoor2.distributedKey = agent;
						}
						else if (thisDoor2.distributedKey == null && thisDoor2.locked)
						{
							bool keyAddedToScene2 = false;
							// On shape 2 levels only agents whose chunkFunctionType is Key start
							// out eligible. A guard among them still gives way to a non-guard Key
							// agent of the same owner in the sector.
							if (agent.chunkFunctionType == "Key")
							{
								keyAddedToScene2 = true;
							}
							if (agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
							{
								for (int l2 = 0; l2 < gc.agentList.Count; l2++)
								{
									Agent testAgent2 = gc.agentList[l2];
									if (testAgent2 != agent && testAgent2.ownerID == agent.ownerID && testAgent2.startingSector == agent.startingSector && testAgent2.chunkFunctionType == "Key" && testAgent2.agentName != "Guard" && testAgent2.agentName != "Guard2" && testAgent2.agentName != "Bouncer" && !testAgent2.objectAgent && (testAgent2.prisoner == 0 || testAgent2.prisoner != thisDoor2.prisonObject))
									{
										keyAddedToScene2 = false;
									}
								}
							}
							if (keyAddedToScene2)
							{
								InvItem newItem9 = AddItem("Key", 1);
								newItem9.specificChunk = thisDoor2.startingChunk;
								newItem9.specificSector = thisDoor2.startingSector;
								newItem9.chunks.Add(thisDoor2.startingChunk);
								newItem9.sectors.Add(thisDoor2.startingChunk);
								string curDescription4 = thisDoor2.startingChunkRealDescription;
								if (curDescription4 == "Generic")
								{
									curDescription4 = "GuardPost";
								}
								newItem9.contents.Add(curDescription4);
								thisDoor2.distributedKey = agent;
								keyKeycardAdded++;
								keyAdded = true;
								agent.oma.hasKey = true;
							}
						}
					}
					else
					{
						// Safes get one SafeCombination per agent. Later matching safes only point
						// at this agent as their holder.
						if (!(curObject.objectName == "Safe"))
						{
							continue;
						}
						Safe thisSafe = (Safe)curObject;
						if (safeKeyAdded)
						{
							thisSafe.distributedKey = agent;
						}
						else
						{
							if (!(thisSafe.distributedKey == null))
							{
								continue;
							}
							bool keyAddedToScene3 = true;
							if (agent.agentName == "Guard" || agent.agentName == "Guard2" || agent.agentName == "Bouncer")
							{
								for (int l2 = 0; l2 < gc.agentList.Count; l2++)
								{
									Agent testAgent3 = gc.agentList[l2];
									if (testAgent3 != agent && testAgent3.ownerID == agent.ownerID && testAgent3.startingChunk == agent.startingChunk && testAgent3.agentName != "Guard" && testAgent3.agentName != "Guard2" && testAgent3.agentName != "Bouncer" && testAgent3.prisoner == 0 && !testAgent3.objectAgent && (testAgent3.prisoner == 0 || testAgent3.prisoner != thisSafe.prisonObject))
									{
										keyAddedToScene3 = false;
									}
								}
							}
							if (keyAddedToScene3)
							{
								InvItem newItem10 = AddItem("SafeCombination", 1);
								newItem10.specificChunk = thisSafe.startingChunk;
								newItem10.specificSector = thisSafe.startingSector;
								newItem10.chunks.Add(thisSafe.startingChunk);
								newItem10.sectors.Add(thisSafe.startingChunk);
								newItem10.contents.Add(thisSafe.startingChunkRealDescription);
								thisSafe.distributedKey = agent;
								keyKeycardAdded++;
								safeKeyAdded = true;
								agent.oma.hasSafeCombination = true;
							}
						}
					}
				}
			}
			// Agents that carry a key or a combination are flagged wontFlee.
			if (safeKeyAdded || keyAdded)
			{
				agent.wontFlee = true;
			}
		}
		// The mayor's-office clerk carries the MayorBadge, which also counts toward the item cap.
		if (agent.agentName == "Clerk" && agent.startingChunkRealDescription == "MayorOffice")
		{
			AddItem("MayorBadge", 1);
			agent.oma.hasMayorBadge = true;
			keyKeycardAdded++;
		}
		// RandomSelect returns a number as text, and 0 means the extra item is given. Agents with
		// lowerItemChance roll a different second-item table and never get a third item, because
		// thirdItemNum stays 1.
		int secondItemNum = 1;
		int thirdItemNum = 1;
		if (agent.lowerItemChance)
		{
			secondItemNum = int.Parse(rnd.RandomSelect("AgentSecondItemChanceLower", "Others"));
		}
		else
		{
			secondItemNum = int.Parse(rnd.RandomSelect("AgentSecondItemChance", "Others"));
			thirdItemNum = int.Parse(rnd.RandomSelect("AgentThirdItemChance", "Others"));
		}
		// Only when all three extraVarString fields are empty, null or Randomized does the agent
		// get random loot.
		if ((agent.extraVarString == "" || agent.extraVarString == null || agent.extraVarString == "Randomized") && (agent.extraVarString2 == "" || agent.extraVarString2 == null || agent.extraVarString2 == "Randomized") && (agent.extraVarString3 == "" || agent.extraVarString3 == null || agent.extraVarString3 == "Randomized"))
		{
			AddRandWeapon();
			keyKeycardAdded++;
			// Worked case: a plain NPC with no key gets a weapon (count 1), a second item when its
			// roll is 0 (count 2), and a third when that roll is also 0 (count 3). It then gets no
			// money, because money needs a count below 3. Ghosts always get the second item, and
			// Robots get items 1, 2 and 3 whatever the count.
			if ((secondItemNum == 0 && keyKeycardAdded < 3) || agent.agentName == "Ghost" || agent.agentName == "Robot")
			{
				AddRandItem("1");
				keyKeycardAdded++;
				if ((thirdItemNum == 0 && keyKeycardAdded < 3) || agent.agentName == "Robot")
				{
					AddRandItem("2");
					keyKeycardAdded++;
				}
				if (agent.agentName == "Robot")
				{
					AddRandItem("3");
					keyKeycardAdded++;
				}
			}
			// Robots get no money here. Ghosts get the Money add even past the cap.
			int moneyAmt = FindMoneyAmt(false);
			if ((moneyAmt != 0 && keyKeycardAdded < 3 && agent.agentName != "Robot") || agent.agentName == "Ghost")
			{
				AddItem("Money", moneyAmt);
			}
			if (startingHeadPiece != "")
			{
				AddStartingHeadPiece(startingHeadPiece);
			}
		}
		else
		{
			// With an explicit list, each named item goes through SwapWeaponTypes, so the
			// challenge rules still replace guns or melee weapons. A field set to None adds
			// nothing.
			if (agent.extraVarString != "" && agent.extraVarString != null && agent.extraVarString != "Randomized" && agent.extraVarString != "None")
			{
				string curItem = SwapWeaponTypes(agent.extraVarString);
				AddItemReal(curItem);
			}
			if (agent.extraVarString2 != "" && agent.extraVarString2 != null && agent.extraVarString2 != "Randomized" && agent.extraVarString2 != "None")
			{
				string curItem2 = SwapWeaponTypes(agent.extraVarString2);
				AddItemReal(curItem2);
			}
			if (agent.extraVarString3 != "" && agent.extraVarString3 != null && agent.extraVarString3 != "Randomized" && agent.extraVarString3 != "None")
			{
				string curItem3 = SwapWeaponTypes(agent.extraVarString3);
				AddItemReal(curItem3);
			}
		}
	}

	public void FillChest()
	{
		FillChest(false);
	}

	/// <summary>
	/// Rolls a chest's or object's contents, seeded like FillAgent so the result repeats. Clients
	/// do not roll: they add the names the server published in ora.chestItem1 to 3. On the server
	/// the order is: supply crate, mayor office evidence, tutorial lockpick, then random or
	/// extraVarString items, and finally money only when no item was placed. afterQuestAssigned
	/// skips the random items and cuts the money to two thirds.
	/// </summary>
	public void FillChest(bool afterQuestAssigned)
	{
		if (filledChestStreaming)
		{
			return;
		}
		ObjectReal myReal = GetComponent<ObjectReal>();
		if (gc.streamingWorld)
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + myReal.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + myReal.objectRealID);
		}
		if (!gc.serverPlayer)
		{
			// On a client, a chestReal with no published names is made non-interactable.
			bool itemsFilledBeforehand = false;
			if (myReal.ora.chestItem1 != "" && myReal.ora.chestItem1 != null)
			{
				AddItem(myReal.ora.chestItem1, 1);
				itemsFilledBeforehand = true;
			}
			if (myReal.ora.chestItem2 != "" && myReal.ora.chestItem2 != null)
			{
				AddItem(myReal.ora.chestItem2, 1);
				itemsFilledBeforehand = true;
			}
			if (myReal.ora.chestItem3 != "" && myReal.ora.chestItem3 != null)
			{
				AddItem(myReal.ora.chestItem3, 1);
				itemsFilledBeforehand = true;
			}
			if (!itemsFilledBeforehand && objectReal.chestReal)
			{
				objectReal.MakeChestNonInteractable();
			}
			return;
		}
		// Each roll returns text, and 0 means the next item in the chain is added. Both rolls are
		// made before the special cases below return.
		int secondItemNum = int.Parse(rnd.RandomSelect("ObjectSecondItemChance", "Others"));
		int thirdItemNum = int.Parse(rnd.RandomSelect("ObjectThirdItemChance", "Others"));
		bool itemAdded = false;
		InvItem firstItem = null;
		InvItem secondItem = null;
		InvItem thirdItem = null;
		if (myReal.objectName == "Crate" && GetComponent<Crate>().supplyCrate != "")
		{
			GetComponent<Crate>().AddSupplies();
			return;
		}
		if (myReal.startingChunkRealDescription == "MayorOffice" && (myReal.objectName == "Safe" || myReal.objectName == "ChestBasic"))
		{
			InvItem newItem = new InvItem();
			newItem.invItemName = "MayorEvidence";
			newItem.SetupDetails(false);
			AddItem(newItem);
			return;
		}
		if (gc.levelType == "Tutorial")
		{
			if (myReal.objectName == "ChestBasic")
			{
				InvItem newItem2 = new InvItem();
				newItem2.invItemName = "Lockpick";
				newItem2.invItemCount = 1;
				newItem2.SetupDetails(false);
				AddItem(newItem2);
			}
			return;
		}
		bool treasureAndStolen = false;
		// Treasure chests in a Bank or Casino skip the random items and go straight to money with
		// a treasure mark.
		if (myReal.startingChunkReal != null && myReal.chestType == "Treasure" && (myReal.startingChunkRealDescription == "Bank" || myReal.startingChunkRealDescription == "Casino"))
		{
			treasureAndStolen = true;
		}
		if ((myReal.extraVarString == "" || myReal.extraVarString == null) && (myReal.extraVarString2 == "" || myReal.extraVarString2 == null) && (myReal.extraVarString3 == "" || myReal.extraVarString3 == null))
		{
			// Each later item needs the earlier one to exist and its own roll to be 0. Items in
			// owned chests are marked stealable.
			if (!afterQuestAssigned && !treasureAndStolen)
			{
				firstItem = AddRandItem("1");
				if (myReal.owner > 0 && firstItem != null)
				{
					firstItem.stealable = true;
				}
				if (secondItemNum == 0 && firstItem != null)
				{
					secondItem = AddRandItem("2");
					if (myReal.owner > 0 && secondItem != null)
					{
						secondItem.stealable = true;
					}
					if (thirdItemNum == 0 && secondItem != null)
					{
						thirdItem = AddRandItem("3");
						if (myReal.owner > 0 && thirdItem != null)
						{
							thirdItem.stealable = true;
						}
						itemAdded = true;
					}
				}
			}
		}
		else
		{
			if (myReal.extraVarString != "" && myReal.extraVarString != null)
			{
				string curItem = SwapWeaponTypes(myReal.extraVarString);
				firstItem = AddItemReal(curItem);
				if (myReal.owner > 0)
				{
					firstItem.stealable = true;
				}
			}
			if (myReal.extraVarString2 != "" && myReal.extraVarString2 != null)
			{
				string curItem2 = SwapWeaponTypes(myReal.extraVarString2);
				secondItem = AddItemReal(curItem2);
				if (myReal.owner > 0)
				{
					secondItem.stealable = true;
				}
			}
			if (myReal.extraVarString3 != "" && myReal.extraVarString3 != null)
			{
				string curItem3 = SwapWeaponTypes(myReal.extraVarString3);
				thirdItem = AddItemReal(curItem3);
				if (myReal.owner > 0)
				{
					thirdItem.stealable = true;
				}
				itemAdded = true;
			}
		}
		// One random tag from 2 to 999998 is shared by every item from a treasure chest. TakeAll
		// sets treasureVal back to 1 when such an item is taken.
		int stolenMoneyTreasureNum = UnityEngine.Random.Range(2, 999999);
		if (myReal.chestType == "Treasure")
		{
			if (firstItem != null)
			{
				firstItem.treasureVal = stolenMoneyTreasureNum;
			}
			if (secondItem != null)
			{
				secondItem.treasureVal = stolenMoneyTreasureNum;
			}
			if (thirdItem != null)
			{
				thirdItem.treasureVal = stolenMoneyTreasureNum;
			}
		}
		// Each item records the chest's chunk and owner ID.
		if (firstItem != null)
		{
			firstItem.startingChunk = myReal.startingChunk;
			firstItem.ownerID = myReal.owner;
		}
		if (secondItem != null)
		{
			secondItem.startingChunk = myReal.startingChunk;
			secondItem.ownerID = myReal.owner;
		}
		if (thirdItem != null)
		{
			thirdItem.startingChunk = myReal.startingChunk;
			thirdItem.ownerID = myReal.owner;
		}
		// Gravestones give money only 25% of the time.
		bool moneyAllowed = true;
		if (myReal.objectName == "Gravestone" && gc.percentChance(75))
		{
			moneyAllowed = false;
		}
		if ((firstItem == null && secondItem == null && thirdItem == null) && moneyAllowed && !itemAdded)
		{
			// With afterQuestAssigned, FindMoneyAmt scales the amount to two thirds.
			int moneyAmt = FindMoneyAmt(afterQuestAssigned);
			if (moneyAmt != 0)
			{
				InvItem moneyItem = AddItem("Money", moneyAmt);
				moneyItem.startingChunk = myReal.startingChunk;
				moneyItem.ownerID = myReal.owner;
				if (myReal.owner > 0)
				{
					moneyItem.stealable = true;
				}
				if (myReal.chestType == "Treasure")
				{
					moneyItem.treasureVal = stolenMoneyTreasureNum;
				}
			}
		}
	}

	/// <summary>
	/// Fills a shop-like inventory once, guarded by filledSpecialInv. The tutorial gives a hacking
	/// tool. A LoadoutMachine gets the player's saved loadout plus random picks from the
	/// character's starting items, up to five in all. An ATMMachine gets the items stored in
	/// session data. Any other owner rolls random items from its SpecialInv table.
	/// </summary>
	public void FillSpecialInv()
	{
		if (filledSpecialInv)
		{
			return;
		}
		filledSpecialInv = true;
		if (gc.levelType == "Tutorial")
		{
			InvItem newItem = new InvItem();
			newItem.invItemName = "HackingTool";
			newItem.invItemCount = 1;
			newItem.SetupDetails(false);
			AddItem(newItem);
			return;
		}
		if (objectReal != null)
		{
			if (objectReal.objectName == "LoadoutMachine")
			{
				List<string> thisLoadout = new List<string>();
				List<string> curchar = new List<string>();
				Agent dummyAgent = gc.playerAgent;
				// The GameObject's name picks the player: SpecialInventory1 to 4 map to players 1
				// to 4 and to their loadout and starting-item lists.
				if (base.name == "SpecialInventory1")
				{
					thisLoadout = gc.sessionDataBig.loadoutsForMachine1;
					curchar = gc.sessionDataBig.characterStartingItems1;
					dummyAgent = gc.playerAgent;
				}
				else if (base.name == "SpecialInventory2")
				{
					thisLoadout = gc.sessionDataBig.loadoutsForMachine2;
					curchar = gc.sessionDataBig.characterStartingItems2;
					dummyAgent = gc.playerAgent2;
				}
				else if (base.name == "SpecialInventory3")
				{
					thisLoadout = gc.sessionDataBig.loadoutsForMachine3;
					curchar = gc.sessionDataBig.characterStartingItems3;
					dummyAgent = gc.playerAgent3;
				}
				else if (base.name == "SpecialInventory4")
				{
					thisLoadout = gc.sessionDataBig.loadoutsForMachine4;
					curchar = gc.sessionDataBig.characterStartingItems4;
					dummyAgent = gc.playerAgent4;
				}
				if (dummyAgent != null)
				{
					// maxItems starts at 5 and drops by one for each loadout item accepted,
					// leaving the rest for random starting items. For example, three accepted
					// loadout items leave two random picks, and five or more leave none.
					int maxItems = 5;
					for (int j = 0; j < thisLoadout.Count; j++)
					{
						// Money entries are skipped.
						if (!(thisLoadout[j] != "Money"))
						{
							continue;
						}
						InvItem newItem3 = new InvItem();
						newItem3.invItemName = SwapWeaponTypes(thisLoadout[j]);
						newItem3.ItemSetup(false);
						// Items that can't be dropped, permanent head pieces and items marked
						// notInLoadoutMachine are left out.
						if (!newItem3.CantDrop(dummyAgent) && !newItem3.permanentHeadPiece && !newItem3.notInLoadoutMachine)
						{
							// Weapons and armour come with their initial count and other items
							// with one. Melee weapons are then set to 200 durability.
							if (newItem3.itemType == "WeaponProjectile" || newItem3.itemType == "WeaponMelee" || newItem3.itemType == "WeaponThrown" || newItem3.isArmor || newItem3.isArmorHead)
							{
								newItem3.invItemCount = newItem3.initCount;
							}
							else
							{
								newItem3.invItemCount = 1;
							}
							InvItem addedItem = AddItem(newItem3);
							if (addedItem.itemType == "WeaponMelee")
							{
								addedItem.invItemCount = 200;
							}
							maxItems--;
						}
					}
					List<string> shuffleList = new List<string>();
					List<string> finalStartingItems = new List<string>();
					for (int i = 0; i < curchar.Count; i++)
					{
						if (curchar[i] != "Money")
						{
							shuffleList.Add(curchar[i]);
						}
					}
					// Draws without replacement from the starting items, so each name is tried at
					// most once. A rejected draw does not use up maxItems.
					while (maxItems > 0 && shuffleList.Count > 0)
					{
						string curItemType = shuffleList[UnityEngine.Random.Range(0, shuffleList.Count)];
						shuffleList.Remove(curItemType);
						InvItem newItem4 = new InvItem();
						newItem4.invItemName = curItemType;
						newItem4.ItemSetup(false);
						bool itemInLoadout = false;
						for (int l = 0; l < thisLoadout.Count; l++)
						{
							if (thisLoadout[l] == curItemType)
							{
								itemInLoadout = true;
							}
						}
						// OilContainer is allowed even when it can't be dropped. Names already in
						// the loadout are skipped.
						if ((!newItem4.CantDrop(dummyAgent) || newItem4.invItemName == "OilContainer") && !newItem4.permanentHeadPiece && !newItem4.notInLoadoutMachine && !itemInLoadout)
						{
							finalStartingItems.Add(curItemType);
							maxItems--;
						}
					}
					// The chosen names are checked again and added with the same count rules as
					// the loadout.
					for (int k = 0; k < finalStartingItems.Count; k++)
					{
						InvItem newItem5 = new InvItem();
						newItem5.invItemName = finalStartingItems[k];
						newItem5.ItemSetup(false);
						if ((!newItem5.CantDrop(dummyAgent) || newItem5.invItemName == "OilContainer") && !newItem5.permanentHeadPiece && !newItem5.notInLoadoutMachine)
						{
							if (newItem5.itemType == "WeaponProjectile" || newItem5.itemType == "WeaponMelee" || newItem5.itemType == "WeaponThrown" || newItem5.isArmor || newItem5.isArmorHead)
							{
								newItem5.invItemCount = newItem5.initCount;
							}
							else
							{
								newItem5.invItemCount = 1;
							}
							InvItem addedItem2 = AddItem(newItem5);
							if (addedItem2.itemType == "WeaponMelee")
							{
								addedItem2.invItemCount = 200;
							}
						}
					}
				}
			}
			else
			{
				if (!(objectReal.objectName == "ATMMachine"))
				{
					return;
				}
				// Each of the five stored item slots in session data is rebuilt through
				// saveGame.GetItem, and is added only when it has a name.
				if (gc.sessionDataBig.storedItem != null)
				{
					InvItem newItem6 = gc.saveGame.GetItem(gc.sessionDataBig.storedItem);
					if (newItem6 != null && newItem6.invItemName != "" && newItem6.invItemName != null)
					{
						AddItem(newItem6);
					}
				}
				if (gc.sessionDataBig.storedItem2 != null)
				{
					InvItem newItem7 = gc.saveGame.GetItem(gc.sessionDataBig.storedItem2);
					if (newItem7 != null && newItem7.invItemName != "" && newItem7.invItemName != null)
					{
						AddItem(newItem7);
					}
				}
				if (gc.sessionDataBig.storedItem3 != null)
				{
					InvItem newItem8 = gc.saveGame.GetItem(gc.sessionDataBig.storedItem3);
					if (newItem8 != null && newItem8.invItemName != "" && newItem8.invItemName != null)
					{
						AddItem(newItem8);
					}
				}
				if (gc.sessionDataBig.storedItem4 != null)
				{
					InvItem newItem9 = gc.saveGame.GetItem(gc.sessionDataBig.storedItem4);
					if (newItem9 != null && newItem9.invItemName != "" && newItem9.invItemName != null)
					{
						AddItem(newItem9);
					}
				}
				if (gc.sessionDataBig.storedItem5 == null)
				{
					return;
				}
				InvItem foundItem = gc.saveGame.GetItem(gc.sessionDataBig.storedItem5);
				if (foundItem != null && foundItem.invItemName != "" && foundItem.invItemName != null)
				{
					AddItem(foundItem);
				}
			}
			return;
		}
		// Shops roll five items, a bartender three to five, and a cloned agent two or three. The
		// upper bound of Random.Range is exclusive for integers.
		int maxItemNum = 5;
		if (agent != null)
		{
			switch (agent.agentName)
			{
			case "Bartender":
				maxItemNum = UnityEngine.Random.Range(3, 6);
				break;
			}
			if (agent.clonedAgent)
			{
				maxItemNum = UnityEngine.Random.Range(2, 4);
			}
		}
		for (int i = 0; i < maxItemNum; i++)
		{
			// Pickup sounds are muted before each rolled item, because the flags reset after every
			// add.
			DontPlayPickupSounds(true);
			AddRandItem("");
		}
	}

	/// <summary>
	/// Picks one random item name from the owner's table and adds it through AddItemReal, returning
	/// the new item or null. The table name is the owner's agent or object name followed by
	/// itemNum, or a SpecialInv table for shops. Up to 100 draws are made to find a name that is
	/// not blank, is not FreeItemVoucher, and is not already held unless the held copy allows
	/// repeats.
	/// </summary>
	public InvItem AddRandItem(string itemNum)
	{
		string randImageType = "";
		string prefix = "";
		if (CompareTag("Agent"))
		{
			prefix = agent.agentName + itemNum;
		}
		else if (CompareTag("ObjectReal"))
		{
			prefix = objectReal.objectName + itemNum;
			// A refrigerator whose chunk has an owned Cannibal, Vampire or Gorilla uses that
			// agent's refrigerator table. The first such agent in agentList decides.
			if (objectReal.objectName == "Refrigerator")
			{
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent testAgent = gc.agentList[i];
					if (testAgent.ownerID == 0 || testAgent.startingChunk != objectReal.startingChunk)
					{
						continue;
					}
					if (testAgent.agentName == "Cannibal")
					{
						prefix = "RefrigeratorCannibal" + itemNum;
						break;
					}
					if (testAgent.agentName == "Vampire")
					{
						prefix = "RefrigeratorVampire" + itemNum;
						break;
					}
					if (testAgent.agentName == "Gorilla")
					{
						prefix = "RefrigeratorGorilla" + itemNum;
						break;
					}
				}
			}
		}
		else if (CompareTag("SpecialInvDatabase"))
		{
			if (agent != null)
			{
				// Under the MoneyRewards challenge, shopkeepers use a separate table.
				if (gc.challenges.Contains("MoneyRewards"))
				{
					if (agent.agentName == "Shopkeeper")
					{
						prefix = "ShopkeeperMoneyRewardsSpecialInv";
					}
					else
					{
						prefix = agent.agentName + "SpecialInv";
					}
				}
				else
				{
					prefix = agent.agentName + "SpecialInv";
				}
			}
			else
			{
				prefix = objectReal.objectName + "SpecialInv";
			}
		}
		int loopCount = 0;
		bool itemChosen = false;
		do
		{
			try
			{
				// If RandomSelect throws, or SwapWeaponTypes removes the name, itemChosen stays
				// false and another draw is made.
				randImageType = rnd.RandomSelect(prefix, "Items");
				randImageType = SwapWeaponTypes(randImageType);
				if (randImageType != "")
				{
					itemChosen = true;
				}
			}
			catch
			{
				randImageType = "Empty";
			}
			// Any held copy of the same name rejects the draw unless that copy is marked
			// canRepeatInShop.
			foreach (InvItem curInvItem2 in InvItemList)
			{
				if (curInvItem2.invItemName == randImageType && !curInvItem2.canRepeatInShop)
				{
					itemChosen = false;
				}
			}
			if (randImageType == "FreeItemVoucher")
			{
				itemChosen = false;
			}
			loopCount++;
		}
		while (!itemChosen && loopCount < 100);
		// Reaching 100 tries sets the name to Empty, which adds nothing and returns null.
		if (loopCount == 100)
		{
			randImageType = "Empty";
		}
		if (!(randImageType == "Empty") && !(randImageType == ""))
		{
			return AddItemReal(randImageType);
		}
		return null;
	}

	/// <summary>
	/// Adds one item by name and then sets its count. Money gets an amount from FindMoneyAmt. An
	/// agent's melee weapon gets durability from the AgentMeleeDurability table, or 100 under
	/// InfiniteMeleeDurability. A shop's melee weapon gets 200. Anything else gets initCount.
	/// </summary>
	private InvItem AddItemReal(string randItem)
	{
		InvItem newInvItem = AddItem(randItem, 1);
		int itemCount = 1;
		if (newInvItem.invItemName == "Money")
		{
			itemCount = FindMoneyAmt(false);
		}
		else if (newInvItem.itemType == "WeaponMelee" && CompareTag("Agent"))
		{
			if (gc.challenges.Contains("InfiniteMeleeDurability"))
			{
				itemCount = 100;
			}
			else
			{
				itemCount = int.Parse(rnd.RandomSelect("AgentMeleeDurability", "Others"));
			}
		}
		else if (newInvItem.itemType == "WeaponMelee" && CompareTag("SpecialInvDatabase") && agent != null)
		{
			itemCount = 200;
		}
		else
		{
			itemCount = newInvItem.initCount;
		}
		newInvItem.invItemCount = itemCount;
		return newInvItem;
	}

	/// <summary>
	/// Rolls and adds a weapon for an NPC from the AgentWeapons tables, chosen by role: war zone,
	/// bounty hunter, invader (guardSequence), mech pilot target, or the agent's own name, each
	/// with the scenario difficulty appended. Cop2 and Firefighter roll twice, the second time from
	/// the difficulty-1 table. Returns the last weapon added, or null.
	/// </summary>
	public InvItem AddRandWeapon()
	{
		if (gc.levelType == "Tutorial")
		{
			return null;
		}
		int scenarioDif = 1;
		scenarioDif = ((agent.ownerID <= 0 && agent.killForQuest == null) ? gc.FindScenarioDifficulty(agent) : gc.FindScenarioDifficulty(agent));
		InvItem newInvItem = null;
		int weaponAmt = 1;
		if (agent.agentName == "Cop2" || agent.agentName == "Firefighter")
		{
			weaponAmt = 2;
		}
		for (int i = 0; i < weaponAmt; i++)
		{
			newInvItem = null;
			string randImageType = "Empty";
			if (i == 0)
			{
				if (agent.warZoneAgent)
				{
					// War-zone butler bots keep Empty and get no weapon.
					if (!agent.butlerBot)
					{
						randImageType = rnd.RandomSelect(agent.agentName + "WeaponWarZone", "AgentWeapons");
					}
				}
				else if (agent.bountyHunter)
				{
					randImageType = rnd.RandomSelect("BountyHunterWeapon" + scenarioDif, "AgentWeapons");
				}
				else if (agent.guardSequence)
				{
					randImageType = rnd.RandomSelect("InvaderWeapon" + scenarioDif, "AgentWeapons");
				}
				else if (agent.mechPilotTarget)
				{
					randImageType = rnd.RandomSelect("MechPilotTargetWeapon" + scenarioDif, "AgentWeapons");
				}
				else if (agent.agentName != "Custom")
				{
					// An agent with no table for its name and difficulty logs an error and gets
					// nothing.
					try
					{
						randImageType = rnd.RandomSelect(agent.agentName + "Weapon" + scenarioDif, "AgentWeapons");
					}
					catch
					{
						Debug.LogError("Error finding weapon for agent: " + agent + " - " + agent.agentName);
						randImageType = "Empty";
					}
				}
			}
			else
			{
				randImageType = rnd.RandomSelect(agent.agentName + "Weapon" + 1, "AgentWeapons");
			}
			randImageType = SwapWeaponTypes(randImageType);
			// The RocketLaunchers challenge overrides the roll for every agent except robots,
			// butler bots and arena battlers.
			if (gc.challenges.Contains("RocketLaunchers") && agent.agentName != "Robot" && agent.agentName != "ButlerBot" && !agent.arenaBattler)
			{
				randImageType = "RocketLauncher";
			}
			if (!(randImageType == "Empty") && !(randImageType == ""))
			{
				newInvItem = AddItem(randImageType, 1);
				int itemCount = 1;
				if (newInvItem.itemType == "WeaponMelee" && CompareTag("Agent"))
				{
					if (gc.challenges.Contains("InfiniteMeleeDurability"))
					{
						itemCount = 100;
					}
					else
					{
						itemCount = int.Parse(rnd.RandomSelect("AgentMeleeDurability", "Others"));
					}
				}
				else if (newInvItem.itemType == "WeaponProjectile" && CompareTag("Agent"))
				{
					// The bullets table gives tenths. A roll of 5 with initCountAI 20 gives
					// (int)(20 × 0.5) = 10 rounds.
					float splitAmt = (float)int.Parse(rnd.RandomSelect("AgentProjectileBullets", "Others")) / 10f;
					// The infinite-ammo challenges and war-zone agents get the full initCount
					// instead.
					if (gc.challenges.Contains("InfiniteAmmo"))
					{
						itemCount = newInvItem.initCount;
					}
					else if (gc.challenges.Contains("InfiniteAmmoNormalWeapons") && !newInvItem.Categories.Contains("NonStandardWeapons") && !newInvItem.Categories.Contains("NonStandardWeapons2"))
					{
						itemCount = newInvItem.initCount;
					}
					else if (agent.warZoneAgent)
					{
						itemCount = newInvItem.initCount;
					}
					else
					{
						itemCount = (int)((float)newInvItem.initCountAI * splitAmt);
					}
				}
				else
				{
					itemCount = newInvItem.initCount;
				}
				newInvItem.invItemCount = itemCount;
				// War-zone weapons are flagged cantDropNPC.
				if (agent.warZoneAgent)
				{
					newInvItem.cantDropNPC = true;
				}
			}
		}
		return newInvItem;
	}

	/// <summary>
	/// Turns the owner's money tier into an amount. The MoneyTier table yields a bucket from
	/// MoneyAmt0 to MoneyAmt5, and each bucket draws from a range: 1–5, 6–10, 11–25, 26–40 or
	/// 41–60. A missing table or an unknown bucket gives 0, and agents with lowerItemChance drop to
	/// 0 half the time. The result is then scaled for quests and player count.
	/// </summary>
	public int FindMoneyAmt(bool afterQuestAssigned)
	{
		string prefix = "";
		if (CompareTag("Agent"))
		{
			prefix = agent.moneyTier.ToString();
		}
		else if (CompareTag("ObjectReal"))
		{
			prefix = objectReal.chestMoneyTier.ToString();
		}
		string randMoneyAmt = "";
		try
		{
			randMoneyAmt = rnd.RandomSelect("MoneyTier" + prefix, "Items");
		}
		catch
		{
			randMoneyAmt = "MoneyAmt0";
		}
		if (agent != null && agent.lowerItemChance && gc.percentChance(50))
		{
			randMoneyAmt = "MoneyAmt0";
		}
		int moneyAmt = 0;
		switch (randMoneyAmt)
		{
		case "MoneyAmt0":
			moneyAmt = 0;
			break;
		case "MoneyAmt1":
			moneyAmt = UnityEngine.Random.Range(1, 6);
			break;
		case "MoneyAmt2":
			moneyAmt = UnityEngine.Random.Range(6, 11);
			break;
		case "MoneyAmt3":
			moneyAmt = UnityEngine.Random.Range(11, 26);
			break;
		case "MoneyAmt4":
			moneyAmt = UnityEngine.Random.Range(26, 41);
			break;
		case "MoneyAmt5":
			moneyAmt = UnityEngine.Random.Range(41, 61);
			break;
		}
		if (afterQuestAssigned)
		{
			// Two thirds, truncated: 30 becomes (int)(30 × 0.66666) = 19.
			moneyAmt = (int)((float)moneyAmt * 0.66666f);
		}
		// Player scaling comes last, so 19 with two players becomes (int)28.5 = 28.
		moneyAmt = MoneyAdjustForPlayers(moneyAmt);
		return moneyAmt;
	}

	/// <summary>
	/// Scales money by the number of entries in playerAgentList: ×1.5 for two, ×1.8 for three, ×2
	/// for four, and unchanged otherwise, then truncates. For example, 10 becomes 15 with two
	/// players and 20 with four.
	/// </summary>
	public int MoneyAdjustForPlayers(int moneyAmt)
	{
		float computedMoney = moneyAmt;
		int playerCount = 0;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			playerCount++;
		}
		if (playerCount == 2)
		{
			computedMoney *= 1.5f;
		}
		else if (playerCount == 3)
		{
			computedMoney *= 1.8f;
		}
		else if (playerCount == 4)
		{
			computedMoney *= 2f;
		}
		moneyAmt = (int)computedMoney;
		return moneyAmt;
	}

	public void PickUpItem()
	{
	}

	/// <summary>
	/// Applies the NoGuns and NoMelee challenges to an item name. An empty string means the item is
	/// removed, and several callers skip the add on that result. With both challenges, guns, melee
	/// weapons and their accessories are removed, except character-exclusive items, StealingGlove,
	/// NotRealWeapons items and water weapons. NoGuns alone maps each listed gun to a melee weapon
	/// and removes gun accessories other than BombMaker. NoMelee alone maps melee weapons to guns
	/// and removes melee accessories. Other names pass through unchanged.
	/// </summary>
	public string SwapWeaponTypes(string originalItem)
	{
		if (gc.challenges.Contains("NoGuns") && gc.challenges.Contains("NoMelee"))
		{
			InvItem newItem2 = new InvItem();
			newItem2.invItemName = originalItem;
			newItem2.SetupDetails(false);
			// Items exclusive to this character, and anything for a custom dummy character, keep
			// their name.
			if (agent != null && (newItem2.CharacterExclusiveSpecificCharacter(agent) || (agent.isDummy && agent.agentName == "Custom")))
			{
				return originalItem;
			}
			if (!(newItem2.itemType == "WeaponProjectile") && !(newItem2.itemType == "WeaponMelee") && !newItem2.Categories.Contains("GunAccessory") && !newItem2.Categories.Contains("MeleeAccessory"))
			{
				return originalItem;
			}
			if (newItem2.invItemName == "StealingGlove" || newItem2.Categories.Contains("NotRealWeapons") || newItem2.invItemName == "WaterPistol" || newItem2.invItemName == "WaterCannon")
			{
				return originalItem;
			}
			return "";
		}
		if (gc.challenges.Contains("NoGuns"))
		{
			InvItem newItem = new InvItem();
			newItem.invItemName = originalItem;
			newItem.SetupDetails(false);
			if (agent != null && (newItem.CharacterExclusiveSpecificCharacter(agent) || (agent.isDummy && agent.agentName == "Custom")))
			{
				return originalItem;
			}
			// Names not in this table go on to the accessory test below.
			switch (originalItem)
			{
			case "MachineGun":
				return "Sword";
			case "LaserGun":
				return "Sword";
			case "Pistol":
				return "BaseballBat";
			case "RocketLauncher":
				return "Sledgehammer";
			case "Shotgun":
				return "Sword";
			case "Revolver":
				return "Sword";
			case "TranquilizerGun":
				return "Knife";
			case "Taser":
				return "Knife";
			case "Flamethrower":
				return "Sledgehammer";
			case "FireExtinguisher":
				return "Sword";
			case "FreezeRay":
				return "Sword";
			case "ShrinkRay":
				return "Sword";
			case "GhostBlaster":
				return "Sword";
			case "LeafBlower":
				return "Sledgehammer";
			case "BFG":
				return "Knife";
			case "GuidedMissileLauncher":
				return "Knife";
			case "SniperRifle":
				return "Knife";
			}
			if (newItem.Categories.Contains("GunAccessory") && newItem.invItemName != "BombMaker")
			{
				return "";
			}
		}
		else if (gc.challenges.Contains("NoMelee"))
		{
			switch (originalItem)
			{
			case "Axe":
				return "Shotgun";
			case "BaseballBat":
				return "Pistol";
			case "Chainsaw":
				return "MachineGun";
			case "ChloroformHankie":
				return "Pistol";
			case "Crowbar":
				return "Pistol";
			case "PlasmaSword":
				return "Shotgun";
			case "FlamingSword":
				return "Shotgun";
			case "Handcuffs":
				return "Pistol";
			case "Knife":
				return "Pistol";
			case "PoliceBaton":
				return "Pistol";
			case "Shovel":
				return "Pistol";
			case "Sledgehammer":
				return "MachineGun";
			case "Sword":
				return "Shotgun";
			case "Wrench":
				return "Pistol";
			}
			InvItem newItem = new InvItem();
			newItem.invItemName = originalItem;
			newItem.SetupDetails(false);
			if (newItem.Categories.Contains("MeleeAccessory"))
			{
				return "";
			}
		}
		return originalItem;
	}

	/// <summary>
	/// Only agents with the TheLaw trait are affected; others get false. It looks for agents that
	/// share the given owner ID and starting chunk, both nonzero. It returns true if any of them
	/// counts as innocent toward this agent, false if such agents exist but none is innocent, and
	/// true when no such agent is found.
	/// </summary>
	public bool stoleFromInnocent(int ownerID, int startingChunk)
	{
		bool keySearch = false;
		if (agent.statusEffects.hasTrait("TheLaw"))
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent curAgent = gc.agentList[i];
				if (ownerID == curAgent.ownerID && ownerID != 0 && startingChunk == curAgent.startingChunk && startingChunk != 0)
				{
					keySearch = true;
					if (curAgent.statusEffects.IsInnocent(agent))
					{
						return true;
					}
				}
			}
			if (keySearch)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds one of a player character's starting items. On the server, remote players are skipped.
	/// On a client, any agent that is not local is skipped unless a dummy agent is active. The item
	/// is added only in Normal levels or for DummyAgent, and not for backup agents or while the
	/// agent is possessing or transforming.
	/// </summary>
	public void AddItemPlayerStart(string itemName, int itemCount = 0)
	{
		if ((gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer) || (!gc.serverPlayer && !agent.localPlayer && !gc.dummyAgent))
		{
			return;
		}
		if (((agent.isPlayer >= 1 && gc.levelType == "Normal") || agent.name == "DummyAgent") && !base.name.Contains("BackupAgent") && !agent.possessing && !agent.transforming)
		{
			itemName = SwapWeaponTypes(itemName);
			if (itemName != "Empty" && itemName != "")
			{
				InvItem newItem = AddItem(itemName, itemCount);
				newItem.startingItem = true;
				if (gc.challenges.Contains("NewCharacterEveryLevel") && newItem.CantDrop(agent) && agent.localPlayer)
				{
					newItem.justAddedForNewCharacterEveryLevel = true;
				}
				// An itemCount of 0 means the default: initCount, or 200 for a melee weapon whose
				// rewardCount is 200. An itemCount of -1 means rewardCount. Any other value keeps
				// the count given to AddItem.
				if (itemCount == 0)
				{
					if (newItem.itemType == "WeaponMelee" && newItem.rewardCount == 200)
					{
						newItem.invItemCount = 200;
					}
					else
					{
						newItem.invItemCount = newItem.initCount;
					}
				}
				else if (itemCount == -1)
				{
					newItem.invItemCount = newItem.rewardCount;
				}
				// An item that belongs in the toolbar is moved from its backpack slot to the first
				// free toolbar slot.
				if (newItem.goesInToolbar && agent.isPlayer > 0 && agent.localPlayer)
				{
					for (int i = 0; i < playerInvSlots; i++)
					{
						if (InvItemList[i] == newItem)
						{
							MoveItemToToolbar(i);
							break;
						}
					}
				}
				// The name is saved to the player's starting-item list, which FillSpecialInv later
				// reads for loadout machines.
				SaveStartingItemSessionData(itemName);
			}
		}
		// Under NewCharacterEveryLevel the name is recorded even when the add was skipped. The
		// Contains check in SaveStartingItemSessionData stops a duplicate entry.
		if (gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
		{
			SaveStartingItemSessionData(itemName);
		}
	}

	public void AddStartingHeadPiece(string itemName)
	{
		AddStartingHeadPiece(itemName, false);
	}

	/// <summary>
	/// Empty or null names do nothing. DummyAgent adds the piece at once. Then
	/// AddStartingHeadPieceWait is queued, unless a piece is already queued or the agent is
	/// possessing or transforming; mustAddHeadPiece forces the queue anyway.
	/// </summary>
	public void AddStartingHeadPiece(string itemName, bool mustAddHeadPiece)
	{
		if (itemName == "" || itemName == null)
		{
			return;
		}
		if (GetComponent<Agent>().name == "DummyAgent")
		{
			AddStartingHeadPiece2(itemName);
		}
		if ((!addingStartingHeadPiece && !agent.possessing && !agent.transforming) || mustAddHeadPiece)
		{
			addingStartingHeadPiece = true;
			StartCoroutine(AddStartingHeadPieceWait(itemName));
		}
		if (gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
		{
			SaveStartingItemSessionData(itemName);
		}
	}

	/// <summary>
	/// Waits until CreateInventory has made slots, and makes sure a local player has its buff bar
	/// before the piece is equipped.
	/// </summary>
	private IEnumerator AddStartingHeadPieceWait(string itemName)
	{
		while (InvItemList.Count == 0)
		{
			yield return null;
		}
		if (agent.localPlayer && buffDisplay == null)
		{
			SetBuffDisplayRef();
		}
		AddStartingHeadPiece2(itemName);
	}

	/// <summary>
	/// Adds and wears a starting head piece. NPCs wear it with chanceToWear percent odds, and
	/// players always do. A permanent head piece becomes defaultArmorHead instead of a slot item.
	/// Other pieces are put into slots only while loading, for DummyAgent, or for a just-spawned
	/// four-player agent, and are equipped only while loading.
	/// </summary>
	public void AddStartingHeadPiece2(string itemName)
	{
		InvItem newItem = new InvItem();
		newItem.invItemName = itemName;
		newItem.SetupDetails(false);
		// A NewCharacterEveryLevel player who has session data skips every piece that is not
		// permanent.
		if (gc.challenges.Contains("NewCharacterEveryLevel") && (agent.isPlayer != 0 || agent.playerColor != 0) && gc.sessionData.gotData && !newItem.permanentHeadPiece)
		{
			return;
		}
		if (gc.percentChance(newItem.chanceToWear) || agent.isPlayer != 0)
		{
			if (newItem.permanentHeadPiece)
			{
				defaultArmorHead = newItem;
			}
			else if (!gc.loadComplete || (gc.streamingWorld && !agent.streamingChunkLoaded) || GetComponent<Agent>().name == "DummyAgent" || (gc.fourPlayerMode && agent.justSpawnedFourPlayer))
			{
				newItem = AddItem(itemName, 1);
				newItem.invItemCount = newItem.initCount;
			}
			if (!gc.loadComplete || (gc.streamingWorld && !agent.streamingChunkLoaded))
			{
				EquipArmorHead(newItem);
			}
		}
		if (gc.serverPlayer && agent.isPlayer != 0)
		{
			// The server records the piece in the networked agent state as an integer code.
			agent.oma.startingHeadPiece = agent.oma.convertArmorHeadToInt(itemName);
		}
		SaveStartingItemSessionData(itemName);
		agent.agentHitboxScript.MustRefresh();
		agent.agentHitboxScript.UpdateAnim();
		// Clears addingStartingHeadPiece after loading ends or five seconds pass.
		StartCoroutine(NotAddingHeadPiece());
	}

	/// <summary>
	/// In the streaming world, waits for the agent's chunk to load, or five seconds if it is
	/// already loaded. Elsewhere, waits for the level to load, or five seconds once it has.
	/// </summary>
	private IEnumerator NotAddingHeadPiece()
	{
		if (gc.streamingWorld)
		{
			if (!agent.streamingChunkLoaded)
			{
				while (!agent.streamingChunkLoaded)
				{
					yield return null;
				}
			}
			else
			{
				yield return new WaitForSeconds(5f);
			}
		}
		else if (!gc.loadComplete)
		{
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(5f);
		}
		addingStartingHeadPiece = false;
	}

	/// <summary>
	/// The armour counterpart of AddStartingHeadPiece. For a NewCharacterEveryLevel player with
	/// session data it does nothing, because armour has no permanent case.
	/// </summary>
	public void AddStartingArmor(string itemName)
	{
		if (gc.challenges.Contains("NewCharacterEveryLevel") && (agent.isPlayer != 0 || agent.playerColor != 0) && gc.sessionData.gotData)
		{
			return;
		}
		if (GetComponent<Agent>().name == "DummyAgent")
		{
			AddStartingArmor2(itemName);
		}
		if (!addingStartingArmor && !agent.possessing && !agent.transforming)
		{
			addingStartingArmor = true;
			StartCoroutine(AddStartingArmorWait(itemName));
		}
		if (gc.challenges.Contains("NewCharacterEveryLevel") && agent.isPlayer != 0)
		{
			SaveStartingItemSessionData(itemName);
		}
	}

	private IEnumerator AddStartingArmorWait(string itemName)
	{
		while (InvItemList.Count == 0)
		{
			yield return null;
		}
		if (agent.localPlayer && buffDisplay == null)
		{
			SetBuffDisplayRef();
		}
		AddStartingArmor2(itemName);
	}

	/// <summary>
	/// Follows the same rules as AddStartingHeadPiece2, without the permanent-piece case. The
	/// chance roll uses chanceToWear as a percentage.
	/// </summary>
	public void AddStartingArmor2(string itemName)
	{
		InvItem newItem = new InvItem();
		newItem.invItemName = itemName;
		newItem.SetupDetails(false);
		if (gc.percentChance(newItem.chanceToWear) || agent.isPlayer != 0)
		{
			if (!gc.loadComplete || (gc.streamingWorld && !agent.streamingChunkLoaded) || GetComponent<Agent>().name == "DummyAgent" || (gc.fourPlayerMode && agent.justSpawnedFourPlayer))
			{
				newItem = AddItem(itemName, 1);
				newItem.invItemCount = newItem.initCount;
			}
			if (!gc.loadComplete || (gc.streamingWorld && !agent.streamingChunkLoaded))
			{
				EquipArmor(newItem);
			}
		}
		SaveStartingItemSessionData(itemName);
		StartCoroutine(NotAddingArmor());
	}

	/// <summary>
	/// Follows the same waiting rule as NotAddingHeadPiece, for addingStartingArmor.
	/// </summary>
	private IEnumerator NotAddingArmor()
	{
		if (gc.streamingWorld)
		{
			if (!agent.streamingChunkLoaded)
			{
				while (!agent.streamingChunkLoaded)
				{
					yield return null;
				}
			}
			else
			{
				yield return new WaitForSeconds(5f);
			}
		}
		else if (!gc.loadComplete)
		{
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(5f);
		}
		addingStartingArmor = false;
	}

	/// <summary>
	/// Appends the name to the player's characterStartingItems list once. Non-players and null
	/// lists are ignored.
	/// </summary>
	public void SaveStartingItemSessionData(string itemName)
	{
		if (agent.isPlayer == 1)
		{
			if (gc.sessionDataBig.characterStartingItems1 != null && !gc.sessionDataBig.characterStartingItems1.Contains(itemName))
			{
				gc.sessionDataBig.characterStartingItems1.Add(itemName);
			}
		}
		else if (agent.isPlayer == 2)
		{
			if (gc.sessionDataBig.characterStartingItems2 != null && !gc.sessionDataBig.characterStartingItems2.Contains(itemName))
			{
				gc.sessionDataBig.characterStartingItems2.Add(itemName);
			}
		}
		else if (agent.isPlayer == 3)
		{
			if (gc.sessionDataBig.characterStartingItems3 != null && !gc.sessionDataBig.characterStartingItems3.Contains(itemName))
			{
				gc.sessionDataBig.characterStartingItems3.Add(itemName);
			}
		}
		else if (agent.isPlayer == 4 && gc.sessionDataBig.characterStartingItems4 != null && !gc.sessionDataBig.characterStartingItems4.Contains(itemName))
		{
			gc.sessionDataBig.characterStartingItems4.Add(itemName);
		}
	}

	/// <summary>
	/// Moves the item at slotNum into the first empty toolbar slot, meaning indexes playerInvSlots
	/// to playerInvSlots + toolbarSlots − 1, and then blanks the source through DestroyItem.
	/// Returns false when the toolbar is full.
	/// </summary>
	public bool MoveItemToToolbar(int slotNum)
	{
		gc.mainGUI.invInterface.DirtySlots();
		for (int i = playerInvSlots; i < playerInvSlots + toolbarSlots; i++)
		{
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == "")
			{
				InvItemList[i] = InvItemList[slotNum];
				InvItemList[i].agent = agent;
				InvItemList[i].database = this;
				// With auto-sort, the sorted list gets the same reference in its first empty
				// toolbar slot. autoSortToolbarSlot is j − 20, so index 22 becomes toolbar
				// position 2.
				if (InvSlot.autoSort && invInterface != null)
				{
					for (int j = playerInvSlots; j < playerInvSlots + toolbarSlots; j++)
					{
						if (sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == "")
						{
							sortedItemList[j] = InvItemList[slotNum];
							sortedItemList[j].agent = agent;
							sortedItemList[j].database = this;
							sortedItemList[j].autoSortToolbarSlot = j - 20;
							break;
						}
					}
				}
				StartCoroutine(EquipItemAnim(InvItemList[i]));
				// The source slot is replaced with an empty InvItem. Passing false stops
				// DestroyItem from refilling the toolbar.
				DestroyItem(slotNum, false);
				MoneyCheck();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Money plays BuyItem; everything else plays SelectItem.
	/// </summary>
	public void PlayPickupSound(PlayfieldObject myObject, InvItem myItem)
	{
		if (myItem.invItemName == "Money")
		{
			gc.audioHandler.Play(myObject, "BuyItem");
		}
		else
		{
			gc.audioHandler.Play(myObject, "SelectItem");
		}
	}

	/// <summary>
	/// Puts the item from slotNum into a chosen toolbar slot. Quest, Combine, NonUsableTool,
	/// Passive and empty items are refused. An item already in the target slot is bumped. Without
	/// auto-sort, the bumped item goes back into the source slot when that was a toolbar slot,
	/// making a swap, or else into the first empty backpack slot. With auto-sort, only
	/// sortedItemList changes and the bumped item just loses its toolbar position.
	/// </summary>
	public void MoveItemToToolbarSlot(int slotNum, int toolbarSlotNum)
	{
		gc.mainGUI.invInterface.DirtySlots();
		InvItem bumpedUpItem = null;
		if (InvSlot.autoSort && invInterface != null)
		{
			if (!sortedItemList[slotNum].questItem && sortedItemList[slotNum].itemType != "Combine" && !sortedItemList[slotNum].Categories.Contains("NonUsableTool") && !sortedItemList[slotNum].Categories.Contains("Passive") && sortedItemList[slotNum].invItemName != "" && sortedItemList[slotNum].invItemName != null)
			{
				if (!justPlayedPickup && !dontPlayPickupSound)
				{
					PlayPickupSound(agent, sortedItemList[slotNum]);
					StartCoroutine(JustPlayedPickupTimer());
				}
				if (sortedItemList[toolbarSlotNum].invItemName != null && sortedItemList[toolbarSlotNum].invItemName != "" && sortedItemList[slotNum].invItemName != null && sortedItemList[slotNum].invItemName != "")
				{
					bumpedUpItem = sortedItemList[toolbarSlotNum];
				}
				sortedItemList[toolbarSlotNum] = sortedItemList[slotNum];
				if (bumpedUpItem != null)
				{
					bumpedUpItem.autoSortToolbarSlot = -1;
				}
				// toolbarSlotNum − 20 is the toolbar position, so slot 24 becomes position 4.
				sortedItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum - 20;
			}
		}
		else if (!InvItemList[slotNum].questItem && InvItemList[slotNum].itemType != "Combine" && !InvItemList[slotNum].Categories.Contains("NonUsableTool") && !InvItemList[slotNum].Categories.Contains("Passive") && InvItemList[slotNum].invItemName != "" && InvItemList[slotNum].invItemName != null)
		{
			if (!justPlayedPickup && !dontPlayPickupSound)
			{
				PlayPickupSound(agent, InvItemList[slotNum]);
				StartCoroutine(JustPlayedPickupTimer());
			}
			if (InvItemList[toolbarSlotNum].invItemName != null && InvItemList[toolbarSlotNum].invItemName != "" && InvItemList[slotNum].invItemName != null && InvItemList[slotNum].invItemName != "")
			{
				bumpedUpItem = InvItemList[toolbarSlotNum];
			}
			InvItemList[toolbarSlotNum] = InvItemList[slotNum];
			if (InvSlot.autoSort && invInterface != null)
			{
				if (bumpedUpItem != null)
				{
					bumpedUpItem.autoSortToolbarSlot = -1;
				}
				InvItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum - 20;
			}
			DestroyItem(slotNum, false);
		}
		// There is nothing to place back, or auto-sort has already handled it.
		if (!(bumpedUpItem != null) || InvSlot.autoSort)
		{
			return;
		}
		if (slotNum >= playerInvSlots)
		{
			InvItemList[slotNum] = bumpedUpItem;
			InvItemList[slotNum].agent = agent;
			InvItemList[slotNum].database = this;
			MoneyCheck();
			return;
		}
		for (int i = 0; i < playerInvSlots; i++)
		{
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == "")
			{
				InvItemList[i] = bumpedUpItem;
				InvItemList[i].agent = agent;
				InvItemList[i].database = this;
				MoneyCheck();
				break;
			}
		}
	}

	/// <summary>
	/// Moves a toolbar item into the first empty slot counting from index 0, clears its toolbar
	/// position, and returns whether a slot was found. In the auto-sort branch only sortedItemList
	/// changes, and if the first empty slot is itself a toolbar slot the item keeps the toolbar
	/// position j − 20.
	/// </summary>
	public bool MoveItemFromToolbar(int slotNum)
	{
		gc.mainGUI.invInterface.DirtySlots();
		bool addedItem = false;
		if (InvSlot.autoSort && invInterface != null)
		{
			for (int j = 0; j < playerInvSlots + toolbarSlots; j++)
			{
				if (sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == "")
				{
					sortedItemList[j] = sortedItemList[slotNum];
					sortedItemList[j].agent = agent;
					sortedItemList[j].database = this;
					addedItem = true;
					if (j >= 20)
					{
						sortedItemList[j].autoSortToolbarSlot = j - 20;
						break;
					}
					sortedItemList[j].autoSortToolbarSlot = -1;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < playerInvSlots + toolbarSlots; i++)
			{
				if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == "")
				{
					InvItemList[i] = InvItemList[slotNum];
					InvItemList[i].agent = agent;
					InvItemList[i].database = this;
					InvItemList[i].autoSortToolbarSlot = -1;
					DestroyItem(slotNum, false);
					MoneyCheck();
					addedItem = true;
					break;
				}
			}
		}
		return addedItem;
	}

	/// <summary>
	/// Moves every named item from otherAgent into this inventory, with pickup sounds muted and
	/// equipped cleared. Items that don't fit are dropped from otherAgent, except a SlaveHelmet:
	/// for that, this agent drops its first droppable item to make room.
	/// </summary>
	public void CopyAllFromOtherAgent(Agent otherAgent)
	{
		gc.mainGUI.invInterface.DirtySlots();
		for (int i = 0; i < otherAgent.inventory.InvItemList.Count; i++)
		{
			InvItem curInvItem = otherAgent.inventory.InvItemList[i];
			if (curInvItem == null || !(curInvItem.invItemName != "") || curInvItem.invItemName == null)
			{
				continue;
			}
			if (!agent.inventory.hasEmptySlotForItem(curInvItem) && curInvItem.invItemName == "SlaveHelmet")
			{
				for (int j = 0; j < InvItemList.Count; j++)
				{
					InvItem myInvItem = InvItemList[j];
					if (!myInvItem.CantDrop(agent))
					{
						agent.inventory.DropItem(myInvItem);
						break;
					}
				}
				DontPlayPickupSounds(true);
				curInvItem.equipped = false;
				AddItem(curInvItem);
				DontPlayPickupSounds(false);
			}
			else if (!agent.inventory.hasEmptySlotForItem(curInvItem))
			{
				otherAgent.inventory.DropItem(curInvItem);
			}
			else
			{
				DontPlayPickupSounds(true);
				curInvItem.equipped = false;
				AddItem(curInvItem);
				DontPlayPickupSounds(false);
			}
		}
	}

	/// <summary>
	/// Moves each item in the open chest's slots into the player's inventory and settles the theft.
	/// It stops at the first slot whose move fails and then returns false. An item the agent may
	/// not steal loses its stealable mark and treasure tag. For items that can have a starting
	/// owner, stealable ones add to the StoleItems stat and, unless they are quest items, to
	/// itemsActuallyStolen.
	/// </summary>
	public bool TakeAll()
	{
		bool canSteal = false;
		bool chestInventoryEmpty = false;
		int itemsActuallyStolen = 0;
		foreach (InvSlot curSlot in agent.mainGUI.invInterface.Slots)
		{
			if (!(curSlot.slotType == "Chest") || !(curSlot.item != null))
			{
				continue;
			}
			if (!curSlot.MoveFromChestToInventory())
			{
				chestInventoryEmpty = true;
				break;
			}
			// objectMult is told which item left the chest, using the parent ObjectReal of the
			// current or the previous interaction object.
			if (agent.interactionHelper.interactionObject != null)
			{
				agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), curSlot.item.invItemName);
			}
			else if (agent.interactionHelper.previousInteractionObject != null)
			{
				try
				{
					agent.objectMult.TakeItemFromChest(agent.interactionHelper.previousInteractionObject.transform.parent.GetComponent<ObjectReal>(), curSlot.item.invItemName);
				}
				catch
				{
				}
			}
			if (!curSlot.item.CanSteal(agent))
			{
				curSlot.item.stealable = false;
				curSlot.item.treasureVal = 1;
				continue;
			}
			if (curSlot.item.canHaveStartingOwner)
			{
				canSteal = true;
				if (curSlot.item.treasureVal > 1)
				{
					curSlot.item.treasureVal = 1;
				}
				if (curSlot.item.stealable)
				{
					curSlot.item.stealable = false;
					gc.stats.AddToStat(agent, "StoleItems", 1);
					if (!curSlot.item.questItem)
					{
						itemsActuallyStolen++;
					}
				}
			}
		}
		if (agent.interactionHelper.interactionObjectReal != null)
		{
			// Steal chests give skill points equal to the number of items taken, from 1 to 3, and
			// other counts give none. The points are negative when stoleFromInnocent reports an
			// innocent in the owner group.
			if (agent.interactionHelper.interactionObjectReal.chestType == "Steal")
			{
				if (stoleFromInnocent(agent.interactionHelper.interactionObjectReal.owner, agent.interactionHelper.interactionObjectReal.startingChunk))
				{
					if (itemsActuallyStolen == 1)
					{
						agent.skillPoints.AddPoints("StealPointsNegative", 1);
					}
					else if (itemsActuallyStolen == 2)
					{
						agent.skillPoints.AddPoints("StealPointsNegative", 2);
					}
					else if (itemsActuallyStolen == 3)
					{
						agent.skillPoints.AddPoints("StealPointsNegative", 3);
					}
				}
				else if (itemsActuallyStolen == 1)
				{
					agent.skillPoints.AddPoints("StealPoints", 1);
				}
				else if (itemsActuallyStolen == 2)
				{
					agent.skillPoints.AddPoints("StealPoints", 2);
				}
				else if (itemsActuallyStolen == 3)
				{
					agent.skillPoints.AddPoints("StealPoints", 3);
				}
			}
			else if (agent.interactionHelper.interactionObjectReal.chestType == "Treasure" && !agent.interactionHelper.interactionObjectReal.tookTreasure && itemsActuallyStolen > 0)
			{
				// A treasure chest gives FindTreasure the first time anything counts as stolen
				// from it.
				agent.skillPoints.AddPoints("FindTreasure", 0);
				agent.interactionHelper.interactionObjectReal.tookTreasure = true;
			}
		}
		// Taking owned items from a chest that does not allow it triggers the ownership reaction,
		// unless the agent has the NoStealPenalty trait.
		if (canSteal && itemsActuallyStolen > 0 && !invInterface.chestDatabase.gameObject.GetComponent<ObjectReal>().allowedToSteal && !agent.statusEffects.hasTrait("NoStealPenalty"))
		{
			gc.OwnCheck(agent, invInterface.chestDatabase.gameObject, "Normal", 0);
		}
		if (chestInventoryEmpty)
		{
			return false;
		}
		return true;
	}

	public bool AddItemAtEmptySlot(InvItem item, bool showAnim, bool puttingBack)
	{
		return AddItemAtEmptySlot(item, showAnim, puttingBack, 0, item.itemNetID);
	}

	/// <summary>
	/// Places an existing InvItem object into this inventory. It stacks onto a same-name stack when
	/// allowed, and otherwise uses the first empty slot. It returns true when the item was placed,
	/// and a quest item parked in tempSlot also counts. It also handles auto-sort mirroring, chest
	/// network names, pickup sounds, recharge coroutines, itemNetID and multiplayer sync.
	/// </summary>
	public bool AddItemAtEmptySlot(InvItem item, bool showAnim, bool puttingBack, int fromClientOrServer, int itemNetID)
	{
		// A quest item with no free slot is held in tempSlot instead of being refused.
		if (QuestItemCheck(item.invItemName) && !hasEmptySlot())
		{
			tempSlot = item;
			if (gc.loadComplete && !justPlayedPickup && !agent.isDummy && !dontPlayPickupSound)
			{
				if (agent != null)
				{
					PlayPickupSound(agent, item);
				}
				else if (objectReal != null)
				{
					PlayPickupSound(objectReal, item);
				}
				StartCoroutine(JustPlayedPickupTimer());
			}
			if (agent != null && gc.multiplayerMode)
			{
				item.itemNetID = itemNetID;
				if (gc.serverPlayer && gc.loadComplete)
				{
					agent.objectMult.AddItem(item, fromClientOrServer);
				}
				else if (!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
				{
					agent.objectMult.AddItem(item, fromClientOrServer);
				}
			}
			return true;
		}
		if (gc.mainGUI != null && gc.mainGUI.invInterface != null)
		{
			gc.mainGUI.invInterface.DirtySlots();
		}
		// A dropped weapon with canHaveExtraAmmo gets a one-time bonus. With maxAmmo 30 and count
		// 10, MoreAmmoInDroppedWeapons2 adds (int)(30 / 1.5) = 20 for a total of 30, and
		// MoreAmmoInDroppedWeapons adds 10 for 20. Both are clamped to maxAmmo.
		if (item.canHaveExtraAmmo && agent != null)
		{
			if (agent.statusEffects.hasTrait("MoreAmmoInDroppedWeapons2"))
			{
				item.invItemCount = Mathf.Clamp(item.invItemCount + (int)((float)item.maxAmmo / 1.5f), 0, item.maxAmmo);
			}
			else if (agent.statusEffects.hasTrait("MoreAmmoInDroppedWeapons"))
			{
				item.invItemCount = Mathf.Clamp(item.invItemCount + item.maxAmmo / 3, 0, item.maxAmmo);
			}
			item.canHaveExtraAmmo = false;
		}
		bool stackedOnExisting = false;
		bool itemAdded = false;
		// Shops keep nonStackableInShop items in separate slots.
		if ((item.stackable || item.stackableContents) && (!isSpecialInventory || !item.nonStackableInShop))
		{
			for (int k = 0; k < InvItemList.Count; k++)
			{
				if (!(InvItemList[k].invItemName == item.invItemName))
				{
					continue;
				}
				bool stacked = false;
				int fullCount = 0;
				int fullCount2 = 0;
				// fullCount and fullCount2 remember a stack or an incoming item that is already
				// above maxAmmo. They are read before maxAmmo may be raised.
				if (InvItemList[k].invItemCount > InvItemList[k].maxAmmo)
				{
					fullCount = InvItemList[k].invItemCount;
				}
				// The stack takes a larger maxAmmo, and the matching itemValue, from the incoming
				// item.
				if (InvItemList[k].maxAmmo < item.maxAmmo)
				{
					InvItemList[k].maxAmmo = item.maxAmmo;
					InvItemList[k].itemValue = item.itemValue;
				}
				if (item.invItemCount > item.maxAmmo)
				{
					fullCount2 = item.invItemCount;
				}
				if (item.stackable)
				{
					InvItemList[k].invItemCount += item.invItemCount;
					for (int j2 = 0; j2 < item.chunks.Count; j2++)
					{
						InvItemList[k].chunks.Add(item.chunks[j2]);
					}
					for (int l2 = 0; l2 < item.sectors.Count; l2++)
					{
						InvItemList[k].sectors.Add(item.sectors[l2]);
					}
					// Keys, keycards and safe combinations merge their contents without repeats,
					// so the stack keeps every place it opens.
					if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
					{
						foreach (string curContents in item.contents)
						{
							if (!InvItemList[k].contents.Contains(curContents))
							{
								InvItemList[k].contents.Add(curContents);
							}
						}
					}
					// A toolbar position from 0 to 4 carried by the incoming item moves to the
					// stack.
					if (item.autoSortToolbarSlot >= 0 && item.autoSortToolbarSlot <= 4)
					{
						InvItemList[k].autoSortToolbarSlot = item.autoSortToolbarSlot;
					}
					if (agent != null)
					{
						InvItemList[k].invInterface = agent.mainGUI.invInterface;
					}
					stacked = true;
				}
				else if (item.stackableContents && item.contents[0] == InvItemList[k].contents[0])
				{
					// Items with stackableContents stack only when their first content entries
					// match.
					InvItemList[k].invItemCount += item.invItemCount;
					for (int j2 = 0; j2 < item.chunks.Count; j2++)
					{
						InvItemList[k].chunks.Add(item.chunks[j2]);
					}
					for (int l2 = 0; l2 < item.sectors.Count; l2++)
					{
						InvItemList[k].sectors.Add(item.sectors[l2]);
					}
					if (item.autoSortToolbarSlot >= 0 && item.autoSortToolbarSlot <= 4)
					{
						InvItemList[k].autoSortToolbarSlot = item.autoSortToolbarSlot;
					}
					if (agent != null)
					{
						InvItemList[k].invInterface = agent.mainGUI.invInterface;
					}
					stacked = true;
				}
				// For weapons the merged count is settled by these rules. An over-max existing
				// count wins unless the new count is larger. Otherwise an over-max new count wins.
				// Plain sums are clamped to maxAmmo. With maxAmmo 15, 10 + 8 = 18 becomes 15,
				// while an existing 40 plus a new 8 stays 40.
				if (InvItemList[k].itemType == "WeaponProjectile" || InvItemList[k].itemType == "WeaponMelee")
				{
					if (fullCount > 0 && fullCount2 < fullCount)
					{
						InvItemList[k].invItemCount = fullCount;
					}
					else if (fullCount2 > 0)
					{
						InvItemList[k].invItemCount = fullCount2;
					}
					else if (InvItemList[k].invItemCount > InvItemList[k].maxAmmo)
					{
						InvItemList[k].invItemCount = InvItemList[k].maxAmmo;
					}
					// WaterPistol contents are not merged.
					if (InvItemList[k].invItemName != "WaterPistol")
					{
						foreach (string curContents2 in item.contents)
						{
							if (!InvItemList[k].contents.Contains(curContents2))
							{
								InvItemList[k].contents.Add(curContents2);
							}
						}
					}
				}
				if (stacked)
				{
					stackedOnExisting = true;
					itemAdded = true;
					// NPCs decide again what to wield or wear after a stack grows, unless the item
					// is being put back or this is a shop.
					if (agent != null && agent.isPlayer == 0 && gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase"))
					{
						StartCoroutine(ChooseAfterPickup(InvItemList[k]));
					}
					if (showAnim)
					{
						StartCoroutine(EquipItemAnim(InvItemList[k]));
					}
					break;
				}
			}
		}
		if (!stackedOnExisting && !itemAdded)
		{
			// Slots fill in index order, so a player's backpack fills before the toolbar.
			for (int s = 0; s < InvItemList.Count; s++)
			{
				if (InvItemList[s].invItemName == null || InvItemList[s].invItemName == "")
				{
					InvItemList[s] = item;
					InvItemList[s].agent = agent;
					if (agent != null)
					{
						InvItemList[s].invInterface = agent.mainGUI.invInterface;
					}
					InvItemList[s].database = this;
					if (InvSlot.autoSort && invInterface != null)
					{
						for (int t = 0; t < InvItemList.Count; t++)
						{
							if (sortedItemList[t].invItemName == null || sortedItemList[t].invItemName == "")
							{
								sortedItemList[t] = item;
								sortedItemList[t].agent = agent;
								sortedItemList[t].database = this;
								break;
							}
						}
					}
					itemAdded = true;
					StartCoroutine(EquipItemAnim(item));
					// Chest slots 0 to 2 are mirrored to ora.NetworkchestItem1 to 3, the names
					// FillChest reads on clients.
					if (gc.multiplayerMode && gc.serverPlayer && objectReal != null)
					{
						if (s == 0)
						{
							objectReal.ora.NetworkchestItem1 = item.invItemName;
						}
						else if (s == 1)
						{
							objectReal.ora.NetworkchestItem2 = item.invItemName;
						}
						else if (s == 2)
						{
							objectReal.ora.NetworkchestItem3 = item.invItemName;
						}
					}
					UpdateWeaponList();
					if (gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase"))
					{
						StartCoroutine(ChooseAfterPickup(InvItemList[s]));
					}
					MoneyCheck();
					break;
				}
			}
		}
		if (itemAdded && item.invItemName == "Money")
		{
			AddToMoneyCount(item);
		}
		if (item.invItemName == "PropertyDeed")
		{
			hasPropertyDeed = true;
		}
		if (item.invItemName == "OilContainer")
		{
			SwitchOilContainer();
		}
		// There is no pickup sound for dummies, for muted adds, or for NPCs and chests whose
		// streaming chunk has not loaded yet.
		bool isDummy = false;
		bool stillLoading = false;
		if (agent != null && agent.isDummy)
		{
			isDummy = true;
		}
		if (gc.streamingWorld)
		{
			if (agent != null)
			{
				if (!gc.streamingWorldController.StreamingLoaded(agent.startingChunk, agent.startingChunkReal) && agent.isPlayer == 0)
				{
					stillLoading = true;
				}
			}
			else if (objectReal != null && !gc.streamingWorldController.StreamingLoaded(objectReal.startingChunk, objectReal.startingChunkReal))
			{
				stillLoading = true;
			}
		}
		if (itemAdded && gc.loadComplete && !justPlayedPickup && !isDummy && !dontPlayPickupSound2 && !stillLoading)
		{
			if (agent != null)
			{
				PlayPickupSound(agent, item);
			}
			else if (objectReal != null)
			{
				PlayPickupSound(objectReal, item);
			}
			StartCoroutine(JustPlayedPickupTimer());
		}
		dontPlayPickupSound2 = false;
		// A recharging item starts its countdown or its climb as soon as it arrives.
		if (item.rechargeAmount > 0 && item.invItemCount > 1)
		{
			RechargeItem(item, false);
		}
		if (item.rechargeAmountInverse > 0 && item.invItemCount < item.rechargeAmountInverse)
		{
			RechargeItemInverse(item, false);
		}
		// The item takes the network ID passed in, which may differ from the one it arrived with.
		item.itemNetID = itemNetID;
		if (itemAdded && agent != null && gc.multiplayerMode)
		{
			if (gc.serverPlayer && gc.loadComplete)
			{
				agent.objectMult.AddItem(item, fromClientOrServer);
			}
			else if (!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
			{
				agent.objectMult.AddItem(item, fromClientOrServer);
			}
		}
		return itemAdded;
	}

	private IEnumerator JustPlayedPickupTimer()
	{
		justPlayedPickup = true;
		yield return new WaitForSeconds(0.05f);
		justPlayedPickup = false;
	}

	public bool hasEmptySlotForItem(InvItem item)
	{
		return hasEmptySlotForItem(item, null);
	}

	/// <summary>
	/// Reports whether item could be added. That is true for a same-name stack (with the same first
	/// content entry for stackableContents), an empty slot, or quest-item overflow. It is also true
	/// when replacingItem would leave its slot entirely: count 1, charges, a weapon or armour. Null
	/// items return false. For money that fits it also calls AddToMoneyCount, so the found-money
	/// stat may be updated here before the add.
	/// </summary>
	public bool hasEmptySlotForItem(InvItem item, InvItem replacingItem)
	{
		bool stackableMatch = false;
		bool hasSlot = false;
		if (item == null)
		{
			return false;
		}
		if (InvItemList != null)
		{
			if (item.stackable)
			{
				for (int j = 0; j < InvItemList.Count; j++)
				{
					if (InvItemList[j].invItemName == item.invItemName)
					{
						stackableMatch = true;
						hasSlot = true;
						break;
					}
				}
			}
			if (item.stackableContents)
			{
				for (int i = 0; i < InvItemList.Count; i++)
				{
					if (InvItemList[i].invItemName == item.invItemName && InvItemList[i].contents[0] == item.contents[0])
					{
						stackableMatch = true;
						hasSlot = true;
						break;
					}
				}
			}
			if (!stackableMatch)
			{
				for (int k = 0; k < InvItemList.Count; k++)
				{
					if (InvItemList[k].invItemName == null || InvItemList[k].invItemName == "")
					{
						hasSlot = true;
						break;
					}
				}
			}
			if (hasSlot && item.invItemName == "Money")
			{
				AddToMoneyCount(item);
			}
		}
		if (!hasSlot)
		{
			hasSlot = QuestItemCheck(item.invItemName);
		}
		if (!hasSlot && replacingItem != null && (replacingItem.invItemCount == 1 || replacingItem.hasCharges || replacingItem.itemType == "WeaponProjectile" || replacingItem.itemType == "WeaponMelee" || replacingItem.isArmor || replacingItem.isArmorHead))
		{
			hasSlot = true;
		}
		return hasSlot;
	}

	/// <summary>
	/// True when a main quest without a quest giver targets this item name, excluding FindBombs and
	/// MayorQuest. Such items may go into tempSlot when the slots are full.
	/// </summary>
	public bool QuestItemCheck(string itemName)
	{
		for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
		{
			Quest curQuest = gc.quests.mainQuestList[i];
			if (!curQuest.hasQuestGiver && curQuest.questTargetName1 == itemName && curQuest.questType != "FindBombs" && curQuest.questType != "MayorQuest")
			{
				return true;
			}
		}
		return false;
	}

	public bool hasEmptySlot()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == "")
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts empty slots. With 3 empty, hasEmptySlots(3) is true and hasEmptySlots(4) is false.
	/// </summary>
	public bool hasEmptySlots(int numSlots)
	{
		int emptySlots = 0;
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == "")
			{
				emptySlots++;
			}
		}
		if (emptySlots >= numSlots)
		{
			return true;
		}
		return false;
	}

	public bool isEmpty()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].invItemName != null && InvItemList[i].invItemName != "")
			{
				return false;
			}
		}
		return true;
	}

	public Item DropItem(int slotNum)
	{
		return DropItem(slotNum, false);
	}

	public Item DropItem(int slotNum, bool actionsAfterDrop)
	{
		return DropItem(InvItemList[slotNum]);
	}

	public Item DropItem(InvItem item)
	{
		return DropItem(item, false, Vector2.zero);
	}

	public Item DropItem(InvItem item, bool actionsAfterDrop)
	{
		return DropItem(item, actionsAfterDrop, Vector2.zero);
	}

	public Item DropItem(InvItem item, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		return DropItem(item, actionsAfterDrop, teleportingItemLocation, false);
	}

	/// <summary>
	/// Drops an item at the owner's feet, or at teleportingItemLocation, where Vector2.zero means
	/// no teleport. A local player must actually hold the item unless specialCaseDrop is set.
	/// Equipment is taken off first. The server spawns the world Item with up to 0.08 units of
	/// random offset. A client asks the server through objectMult and gets null back. The InvItem
	/// is then removed.
	/// </summary>
	public Item DropItem(InvItem item, bool actionsAfterDrop, Vector2 teleportingItemLocation, bool specialCaseDrop)
	{
		if (agent.localPlayer && !specialCaseDrop && !HasItem(item.invItemName))
		{
			return null;
		}
		Debug.Log("DropItem: " + item.invItemName);
		if (item.equipped && item.isWeapon)
		{
			UnequipWeapon();
		}
		if (item.equipped && item.isArmor)
		{
			UnequipArmor();
		}
		if (item.equipped && item.isArmorHead)
		{
			UnequipArmorHead();
		}
		if (agent.underBox && item.invItemName == "CardboardBox")
		{
			agent.statusEffects.ExitBox(false);
		}
		Item newItem = null;
		if (gc.serverPlayer)
		{
			Vector2 itemLoc = tr.position;
			if (teleportingItemLocation != Vector2.zero)
			{
				itemLoc = teleportingItemLocation;
			}
			Vector3 itemLocV3 = new Vector3(itemLoc.x + UnityEngine.Random.Range(0f, 0.08f), itemLoc.y + UnityEngine.Random.Range(0f, 0.08f), tr.position.z);
			// SpawnItem is passed this agent as the dropping owner.
			newItem = gc.spawnerMain.SpawnItem(itemLocV3, item, actionsAfterDrop, GetComponent<Agent>());
			if (!actionsAfterDrop)
			{
				newItem.SetCantPickUp(false);
			}
			// A teleported drop gets a spawn particle effect and a spawn sound one frame later.
			if (teleportingItemLocation != Vector2.zero)
			{
				StartCoroutine(PlaySpawnSoundLate(newItem));
				gc.spawnerMain.SpawnParticleEffect("Spawn", itemLocV3, 0f);
			}
		}
		else
		{
			agent.objectMult.DropItem(item, 0, actionsAfterDrop, teleportingItemLocation);
		}
		item.autoSortToolbarSlot = -1;
		// Setting droppingItem to true keeps DestroyItem from sending its own network destroy
		// message.
		DestroyItem(item, false, true);
		MoneyCheck();
		if (gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
		{
			newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		if (gc.serverPlayer && teleportingItemLocation == Vector2.zero)
		{
			gc.audioHandler.Play(agent, "DropItem");
		}
		// A cop bot accosting this agent is told about each ordinary drop.
		if (agent.copBotAccosting != -1 && teleportingItemLocation == Vector2.zero)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (gc.agentList[i].agentID == agent.copBotAccosting)
				{
					gc.agentList[i].agentSecurityBeams.DroppedItem(item, agent);
				}
			}
		}
		// Matching by name also catches a same-name copy that is the one in hand, which puts the
		// fist back.
		if (equippedWeapon != null && item.invItemName == equippedWeapon.invItemName)
		{
			EquipWeapon(fist);
		}
		return newItem;
	}

	private IEnumerator PlaySpawnSoundLate(Item newItem)
	{
		yield return null;
		gc.audioHandler.Play(newItem, "Spawn");
	}

	public Item DropItemAmount(InvItem item, int amount)
	{
		return DropItemAmount(item, amount, false, Vector2.zero);
	}

	public Item DropItemAmount(InvItem item, int amount, bool actionsAfterDrop)
	{
		return DropItemAmount(item, amount, actionsAfterDrop, Vector2.zero);
	}

	/// <summary>
	/// Drops part of a stack. The server spawns an Item and then replaces its InvItem with a new
	/// one holding amount. The original loses amount through SubtractFromItemCount, which removes
	/// it at zero.
	/// </summary>
	public Item DropItemAmount(InvItem item, int amount, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		Item newItem = null;
		if (gc.serverPlayer)
		{
			Vector2 itemLoc = tr.position;
			if (teleportingItemLocation != Vector2.zero)
			{
				itemLoc = teleportingItemLocation;
			}
			Vector3 itemLocV3 = new Vector3(itemLoc.x + UnityEngine.Random.Range(0f, 0.08f), itemLoc.y + UnityEngine.Random.Range(0f, 0.08f), tr.position.z);
			newItem = gc.spawnerMain.SpawnItem(itemLocV3, item, actionsAfterDrop, GetComponent<Agent>());
			if (!actionsAfterDrop)
			{
				newItem.SetCantPickUp(false);
			}
			InvItem newInvItem2 = new InvItem();
			newInvItem2.invItemName = item.invItemName;
			newInvItem2.invItemCount = amount;
			newInvItem2.contents = item.contents;
			newInvItem2.itemType = item.itemType;
			newInvItem2.isWeapon = item.isWeapon;
			newInvItem2.autoSortToolbarSlot = -1;
			newInvItem2.SetupDetails(true);
			newItem.invItem = newInvItem2;
		}
		else
		{
			agent.objectMult.DropItem(item, amount, actionsAfterDrop, teleportingItemLocation);
		}
		SubtractFromItemCount(item, amount);
		if (gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
		{
			newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		if (gc.serverPlayer && teleportingItemLocation == Vector2.zero)
		{
			gc.audioHandler.Play(agent, "DropItem");
		}
		return newItem;
	}

	/// <summary>
	/// Spawns an item that was never in the slots, as AddItemOrDrop does with an overflow. Nothing
	/// is removed from the inventory.
	/// </summary>
	public Item DropNewItem(InvItem item)
	{
		Item newItem = null;
		if (gc.serverPlayer)
		{
			Vector3 itemLoc = new Vector3(tr.position.x + UnityEngine.Random.Range(0f, 0.08f), tr.position.y + UnityEngine.Random.Range(0f, 0.08f), tr.position.z);
			newItem = gc.spawnerMain.SpawnItem(itemLoc, item);
			newItem.owner = GetComponent<Agent>();
			newItem.SetCantPickUp(false);
		}
		else
		{
			agent.objectMult.DropItem(item, 0, false, Vector2.zero);
		}
		item.autoSortToolbarSlot = -1;
		if (gc.serverPlayer && newItem.owner != null && newItem.owner.isPlayer > 0 && newItem.owner.localPlayer)
		{
			newItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		return newItem;
	}

	public void DropItemAtStart(Item myItem)
	{
		StartCoroutine(DropItemAtStart2(myItem));
	}

	/// <summary>
	/// Waits for the early load, and in the streaming world for the agent's chunk, then moves the
	/// item onto the agent.
	/// </summary>
	private IEnumerator DropItemAtStart2(Item myItem)
	{
		while (!gc.loadCompleteEarly)
		{
			yield return null;
		}
		if (gc.streamingWorld)
		{
			while (!agent.streamingChunkLoaded)
			{
				yield return null;
			}
		}
		myItem.tr.position = agent.tr.position;
	}

	/// <summary>
	/// Hands an item to otherAgent. A client also sends the action to the server and runs the local
	/// bookkeeping, but only the server adds the item to the receiver. A Cocktail given to someone
	/// this agent does not employ is applied as a drink instead of being handed over. Stackable
	/// non-weapon items without charges pass one unit; others move whole. Followers then react:
	/// they choose a new best weapon or armour, or use food and consumables.
	/// </summary>
	public void GiveItem(InvItem myItem, Agent otherAgent)
	{
		if (!gc.serverPlayer)
		{
			agent.objectMult.GiveItem(myItem, otherAgent);
		}
		InvItem myNewItem = null;
		if (myItem.equipped && myItem.isWeapon)
		{
			UnequipWeapon();
		}
		if (myItem.equipped && myItem.isArmor)
		{
			UnequipArmor();
		}
		if (myItem.equipped && myItem.isArmorHead)
		{
			UnequipArmorHead();
		}
		if (agent.underBox && myItem.invItemName == "CardboardBox")
		{
			agent.statusEffects.ExitBox(false);
		}
		// Giving a syringe identifies its contents for the giver.
		if (myItem.invItemName == "Syringe")
		{
			agent.statusEffects.IdentifySyringe(myItem.contents[0]);
		}
		if (myItem.invItemName == "Cocktail" && otherAgent.employer != agent)
		{
			if (gc.serverPlayer)
			{
				myItem.addStatusEffectFromContents(otherAgent, agent);
				gc.audioHandler.Play(otherAgent, "UseDrink");
			}
			agent.statusEffects.IdentifySyringe(myItem.contents[0]);
			SubtractFromItemCount(myItem, 1);
			agent.mainGUI.HideInventory();
		}
		else if (myItem.itemType != "WeaponProjectile" && myItem.itemType != "WeaponMelee" && !myItem.isArmor && !myItem.isArmorHead && !myItem.hasCharges && (myItem.stackable || myItem.stackableContents))
		{
			if (gc.serverPlayer)
			{
				myNewItem = otherAgent.inventory.AddItem(myItem.invItemName, 1, myItem.contents, myItem.chunks, myItem.sectors, -1, true, false, 0, myItem.itemNetID, false, "", false, 0, false, 0, 0, -1, 0, 0, false);
			}
			if (myNewItem != null)
			{
				myNewItem.autoSortToolbarSlot = -1;
			}
			SubtractFromItemCount(myItem, 1);
		}
		else
		{
			if (gc.serverPlayer)
			{
				myNewItem = otherAgent.inventory.AddItem(myItem);
			}
			DestroyItem(myItem);
		}
		MoneyCheck();
		if (!(otherAgent.employer == agent) && !(otherAgent.previousEmployer == agent) && !(otherAgent.formerEmployer == agent) && !(otherAgent.mindControlAgent == agent))
		{
			return;
		}
		if (gc.serverPlayer)
		{
			bool playPickupSound = true;
			if (myItem.isWeapon && myItem.invItemName != otherAgent.inventory.equippedWeapon.invItemName)
			{
				otherAgent.inventory.ChooseWeapon();
			}
			else if (myItem.isArmor && myItem.invItemName != otherAgent.inventory.equippedArmor.invItemName)
			{
				otherAgent.inventory.ChooseArmor();
			}
			else if (myItem.isArmorHead && myItem.invItemName != otherAgent.inventory.equippedArmorHead.invItemName)
			{
				otherAgent.inventory.ChooseArmorHead();
			}
			else if (myItem.itemType == "Food" || myItem.itemType == "Consumable")
			{
				myNewItem.UseItem();
			}
			else
			{
				// The pickup sound is skipped when an equip sound is just starting.
				for (int i = 0; i < gc.soundHelperList.Count; i++)
				{
					if ((gc.soundHelperList[i].clipName == "EquipWeapon" || gc.soundHelperList[i].clipName == "EquipArmor") && gc.soundHelperList[i].clipTicks == 0)
					{
						playPickupSound = false;
					}
				}
				if (playPickupSound && !justPlayedPickup)
				{
					PlayPickupSound(agent, myItem);
					StartCoroutine(JustPlayedPickupTimer());
				}
			}
			if (playPickupSound)
			{
				PlayPickupSound(agent, myItem);
			}
		}
	}

	public void SubtractFromItemCount(int slotNum, int amount)
	{
		SubtractFromItemCount(slotNum, amount, true);
	}

	/// <summary>
	/// Takes amount from the item in slotNum. At zero or below, the item is taken off, a cardboard
	/// box is exited, and the slot is cleared. The toolbar is refilled when toolbarMove is true and
	/// the slot was a toolbar slot.
	/// </summary>
	public void SubtractFromItemCount(int slotNum, int amount, bool toolbarMove)
	{
		gc.mainGUI.invInterface.DirtySlots();
		InvItemList[slotNum].invItemCount -= amount;
		if (InvItemList[slotNum].invItemCount >= 1)
		{
			return;
		}
		try
		{
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isWeapon)
			{
				UnequipWeapon();
				SpecificWeaponsOut(InvItemList[slotNum]);
			}
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isArmor)
			{
				UnequipArmor();
			}
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isArmorHead)
			{
				UnequipArmorHead();
			}
			if (agent.underBox && InvItemList[slotNum].invItemName == "CardboardBox")
			{
				agent.statusEffects.ExitBox(false);
			}
		}
		catch
		{
			Debug.LogError("Error in SubtractFromItemCount 1: " + InvItemList[slotNum].invItemName);
		}
		DestroyItem(slotNum, toolbarMove);
		MoneyCheck();
	}

	public void SubtractFromItemCount(InvItem invItem, int amount)
	{
		SubtractFromItemCount(invItem, amount, true);
	}

	/// <summary>
	/// Does the same for an item object. The fist and null are ignored. An equipped WaterPistol is
	/// unequipped and turned into a plain item on any subtraction, even with count left.
	/// </summary>
	public void SubtractFromItemCount(InvItem invItem, int amount, bool toolbarMove)
	{
		if (invItem == null || invItem == fist)
		{
			return;
		}
		gc.mainGUI.invInterface.DirtySlots();
		invItem.invItemCount -= amount;
		if (invItem.equipped && invItem.invItemName == "WaterPistol")
		{
			UnequipWeapon();
			SpecificWeaponsOut(invItem);
		}
		if (invItem.invItemCount >= 1)
		{
			return;
		}
		try
		{
			if (invItem.equipped && invItem.isWeapon)
			{
				UnequipWeapon();
			}
			if (invItem.equipped && invItem.isArmor)
			{
				UnequipArmor();
			}
			if (invItem.equipped && invItem.isArmorHead)
			{
				UnequipArmorHead();
			}
			if (agent != null && agent.underBox && invItem.invItemName == "CardboardBox")
			{
				agent.statusEffects.ExitBox(false);
			}
		}
		catch
		{
			Debug.LogError("Error in SubtractFromItemCount 2: " + invItem.invItemName);
		}
		DestroyItem(invItem, toolbarMove);
		MoneyCheck();
	}

	/// <summary>
	/// Side effects when particular weapons are put away. A WaterPistol loses its contents and
	/// becomes a non-weapon Combine item. A FireExtinguisher or WaterCannon sets this agent
	/// neutral, with hate 0, toward every object agent that carries fire or whose object is on
	/// fire.
	/// </summary>
	public void SpecificWeaponsOut(InvItem myItem)
	{
		string invItemName = myItem.invItemName;
		if (!(invItemName == "WaterPistol"))
		{
			if (!(invItemName == "FireExtinguisher") && !(invItemName == "WaterCannon"))
			{
				return;
			}
			for (int l = 0; l < gc.agentList.Count; l++)
			{
				Agent otherAgent2 = gc.agentList[l];
				if (otherAgent2.objectAgent)
				{
					bool relChange2 = false;
					if (otherAgent2.hasObjectAgentFire)
					{
						relChange2 = true;
					}
					else if (otherAgent2.assignedObjectReal.ora.onFire)
					{
						relChange2 = true;
					}
					if (relChange2)
					{
						agent.relationships.SetRel(otherAgent2, "Neutral");
						agent.relationships.SetRelHate(otherAgent2, 0);
					}
				}
			}
		}
		else
		{
			myItem.contents.Clear();
			myItem.itemType = "Combine";
			myItem.isWeapon = false;
		}
	}

	/// <summary>
	/// Picks what a pickpocket gets from this inventory. When playerStealing is true, quest items,
	/// the mayor badge, a safe combination, a key and an equipped helmet are preferred in that
	/// order; otherwise only ordinary items can be chosen. Among ordinary items, Money is removed
	/// when something else is there, and one item is chosen at random. testing skips
	/// MustStopOperating, which lets MoneyCheck use this call to probe for an empty pocket.
	/// </summary>
	public InvItem StealItem(bool playerStealing, bool testing)
	{
		InvItem foundItem = null;
		List<InvItem> validItems = new List<InvItem>();
		string questItem = null;
		bool stealCipher = false;
		bool stealKey = false;
		bool stealBadge = false;
		bool stealHelmet = false;
		foreach (InvItem curItem in InvItemList)
		{
			if (curItem.invItemName == "WaterPistol")
			{
				continue;
			}
			// NPC victims keep all weapons, body armour and SlaveHelmets; players keep only the
			// ones they have equipped.
			if (curItem.isWeapon && (agent.isPlayer == 0 || curItem.equipped))
			{
				continue;
			}
			if ((curItem.isArmor || curItem.invItemName == "SlaveHelmet") && (agent.isPlayer == 0 || curItem.equipped) && curItem.invItemName != "MayorBadge")
			{
				continue;
			}
			if (curItem.CharacterExclusiveSpecificCharacter(agent) || curItem.CantDrop(agent))
			{
				continue;
			}
			// Items marked thiefCantSteal are safe when this inventory belongs to a player and the
			// thief is not a player.
			if (agent.isPlayer != 0 && !playerStealing && curItem.thiefCantSteal)
			{
				continue;
			}
			if (curItem.invItemName == "MayorBadge")
			{
				if (playerStealing)
				{
					stealBadge = true;
				}
			}
			else if (curItem.questItem)
			{
				if (playerStealing)
				{
					questItem = curItem.invItemName;
				}
			}
			else if (curItem.invItemName == "SafeCombination")
			{
				if (playerStealing)
				{
					stealCipher = true;
				}
			}
			else if (curItem.invItemName == "Key")
			{
				if (playerStealing)
				{
					stealKey = true;
				}
			}
			else if (curItem.isArmorHead && curItem.equipped)
			{
				// SlaveHelmet and GasMask are not taken off the head.
				if (curItem.invItemName != "SlaveHelmet" && curItem.invItemName != "GasMask" && playerStealing)
				{
					stealHelmet = true;
				}
			}
			else if (curItem.invItemName != "" && curItem.invItemName != null)
			{
				validItems.Add(curItem);
			}
		}
		if (questItem != null)
		{
			foundItem = FindItem(questItem);
		}
		else if (stealBadge)
		{
			foundItem = FindItem("MayorBadge");
		}
		else if (stealCipher)
		{
			foundItem = FindItem("SafeCombination");
		}
		else if (stealKey)
		{
			foundItem = FindItem("Key");
		}
		else if (stealHelmet)
		{
			foundItem = equippedArmorHead;
		}
		else if (validItems.Count > 0)
		{
			if (validItems.Count > 1)
			{
				// Only the first Money entry is removed from the candidates.
				for (int i = 0; i < validItems.Count; i++)
				{
					if (validItems[i].invItemName == "Money")
					{
						validItems.Remove(validItems[i]);
						break;
					}
				}
			}
			// The chosen item is looked up again by name, so when two items share a name, the
			// first one in the slots is returned.
			string randItem = validItems[UnityEngine.Random.Range(0, validItems.Count)].invItemName;
			foundItem = FindItem(randItem);
		}
		if (!testing)
		{
			agent.MustStopOperating();
		}
		return foundItem;
	}

	/// <summary>
	/// Wears down equipped body armour (Normal) or head armour (Head). At zero the count is held at
	/// 0. Fixable armour is taken off but kept; other armour is destroyed. A break sound and status
	/// text play, and ChooseArmor or ChooseArmorHead looks for a replacement.
	/// </summary>
	public void DepleteArmor(string armorType, int amount)
	{
		InvItem curArmor = null;
		if (armorType == "Normal")
		{
			curArmor = equippedArmor;
		}
		else if (armorType == "Head")
		{
			curArmor = equippedArmorHead;
		}
		gc.mainGUI.invInterface.DirtySlots();
		curArmor.invItemCount -= amount;
		if (curArmor.invItemCount <= 0)
		{
			string invItemName2 = curArmor.invItemName;
			curArmor.invItemCount = 0;
			if (armorType == "Normal")
			{
				if (curArmor.canFix)
				{
					UnequipArmor();
				}
				else
				{
					DestroyItem(curArmor);
				}
			}
			else if (armorType == "Head")
			{
				if (curArmor.canFix)
				{
					UnequipArmorHead();
				}
				else
				{
					DestroyItem(curArmor);
				}
			}
			gc.audioHandler.Play(agent, "ArmorBreak");
			gc.spawnerMain.SpawnStatusText(agent, "OutOfArmor", curArmor.invItemName, "Item");
			if (!gc.serverPlayer && agent.isPlayer > 0)
			{
				agent.objectMultPlayfield.SpawnStatusText("OutOfArmor", curArmor.invItemName, "Item", agent.objectNetID, "", "");
			}
			if (armorType == "Normal")
			{
				// Passing the broken item's name makes the chooser take the first slot with that
				// name. EquipArmor only wears it if its count is above 0.
				ChooseArmor(invItemName2);
			}
			else if (armorType == "Head")
			{
				ChooseArmorHead(invItemName2);
			}
		}
	}

	public void DepleteMelee(int amount)
	{
		DepleteMelee(amount, equippedWeapon);
	}

	/// <summary>
	/// Wears down a melee weapon once per attack. Fist, ChloroformHankie, StealingGlove, Handcuffs,
	/// non-melee items, empty weapons and the InfiniteMeleeDurability challenge are exempt. Traits
	/// reduce the wear: 10 becomes 6 with MeleeLastLonger or 3 with MeleeLastLonger2, and Giant
	/// divides by four. So 10 with MeleeLastLonger and Giant becomes (int)1.5 = 1.
	/// </summary>
	public void DepleteMelee(int amount, InvItem myMelee)
	{
		if (gc.challenges.Contains("InfiniteMeleeDurability") || !(myMelee.invItemName != "Fist") || !(myMelee.invItemName != "ChloroformHankie") || !(myMelee.invItemName != "StealingGlove") || !(myMelee.invItemName != "Handcuffs") || agent.melee.depletedDuringThisAttack || !(myMelee.itemType == "WeaponMelee") || (myMelee.invItemCount == 0))
		{
			return;
		}
		// A client fighting an NPC in a client battle also reports the wear to the server.
		if (!gc.serverPlayer && agent.isPlayer == 0 && agent.combat.clientBattle)
		{
			gc.playerAgent.objectMult.CallCmdDepleteMelee(agent.objectNetID, amount);
		}
		float finalAmount = amount;
		if (agent.statusEffects.hasTrait("MeleeLastLonger2"))
		{
			finalAmount *= 0.3f;
		}
		else if (agent.statusEffects.hasTrait("MeleeLastLonger"))
		{
			finalAmount *= 0.6f;
		}
		if (agent.statusEffects.hasStatusEffect("Giant"))
		{
			finalAmount /= 4f;
		}
		amount = (int)finalAmount;
		gc.mainGUI.invInterface.DirtySlots();
		myMelee.invItemCount -= amount;
		// depletedDuringThisAttack blocks any further wear in this attack.
		agent.melee.depletedDuringThisAttack = true;
		agent.melee.depletedDuringThisAttackAmount = amount;
		if (myMelee.invItemCount <= 0)
		{
			myMelee.invItemCount = 0;
			gc.audioHandler.Play(agent, "MeleeWeaponBreak");
			gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", myMelee.invItemName, "Item");
			if (!gc.serverPlayer && agent.isPlayer > 0)
			{
				agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", myMelee.invItemName, "Item", agent.objectNetID, "", "");
			}
			// Both branches choose a new weapon; a weapon that can't be fixed is also destroyed.
			if (myMelee.canFix)
			{
				ChooseWeapon();
			}
			else
			{
				ChooseWeapon();
				DestroyItem(myMelee);
			}
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.OutOfMelee();
			}
		}
	}

	/// <summary>
	/// A countdown recharge. An item whose count is above 1 is cooling down and loses 1 each second
	/// until it reaches 1, which means ready. restartCount sets the count back to rechargeAmount.
	/// rechargingItem prevents two loops on one item.
	/// </summary>
	public void RechargeItem(InvItem myItem, bool restartCount)
	{
		if (!myItem.rechargingItem)
		{
			myItem.rechargingItem = true;
			if (restartCount)
			{
				myItem.invItemCount = myItem.rechargeAmount;
			}
			StartCoroutine(RechargeItem2(myItem));
		}
	}

	/// <summary>
	/// While the agent is dead, knocked out, teleporting, in a hole, finishing the level or
	/// loading, the tick is skipped but the loop keeps going. The loop ends when the count reaches
	/// 1, or when the item leaves the inventory and is not being dragged. For example,
	/// rechargeAmount 5 is ready after four ticked seconds.
	/// </summary>
	private IEnumerator RechargeItem2(InvItem myItem)
	{
		do
		{
			if (myItem.invItemCount > 1)
			{
				yield return new WaitForSeconds(1f);
				if ((!InvItemList.Contains(myItem) && agent.mainGUI.invInterface.draggedInvItem != myItem) || agent.dead || agent.FellInHole() || agent.teleporting || agent.KnockedOut() || !gc.loadComplete || agent.finishedLevel || agent.finishedLevelImmediate || agent.finishedLevelRealMult || myItem.invItemCount <= 1 || ((!InvItemList.Contains(myItem) && agent.mainGUI.invInterface.draggedInvItem != myItem) || agent.dead))
				{
					continue;
				}
				gc.mainGUI.invInterface.DirtySlots();
				myItem.invItemCount--;
				if (myItem.invItemCount == 1)
				{
					agent.statusEffects.CreateBuffText("Recharged", agent.objectNetID);
					gc.audioHandler.Play(agent, "Recharge");
				}
			}
		}
		while (myItem.invItemCount > 1 && (InvItemList.Contains(myItem) || agent.mainGUI.invInterface.draggedInvItem == myItem));
		myItem.rechargingItem = false;
	}

	/// <summary>
	/// A climbing recharge. After a two-second delay, the count rises by 1 every 0.25 seconds up to
	/// rechargeAmountInverse. Only one such coroutine runs per inventory, and a new call stops the
	/// old one first. For example, going from 0 to 8 takes about 2 + 8 × 0.25 = 4 seconds.
	/// </summary>
	public void RechargeItemInverse(InvItem myItem, bool restartCount)
	{
		if (rechargeItemInverseCoroutine != null)
		{
			StopCoroutine(rechargeItemInverseCoroutine);
			rechargeItemInverseCoroutine = null;
			myItem.rechargingItem = false;
		}
		if (!myItem.rechargingItem)
		{
			myItem.rechargingItem = true;
			if (restartCount)
			{
				myItem.invItemCount = myItem.rechargeAmount;
			}
			rechargeItemInverseCoroutine = StartCoroutine(RechargeItemInverse2(myItem));
		}
	}

	private IEnumerator RechargeItemInverse2(InvItem myItem)
	{
		yield return new WaitForSeconds(2f);
		do
		{
			// When already full, continue jumps to the loop test, which ends the loop.
			if (myItem.invItemCount >= myItem.rechargeAmountInverse)
			{
				continue;
			}
			yield return new WaitForSeconds(0.25f);
			if (!agent.dead && !agent.FellInHole() && !agent.teleporting && !agent.KnockedOut() && gc.loadComplete && !agent.finishedLevel && !agent.finishedLevelImmediate && !agent.finishedLevelRealMult && myItem.invItemCount < myItem.rechargeAmountInverse)
			{
				if (InvItemList.Contains(myItem) || agent.mainGUI.invInterface.draggedInvItem == myItem)
				{
					gc.mainGUI.invInterface.DirtySlots();
					myItem.invItemCount++;
				}
			}
		}
		while (myItem.invItemCount < myItem.rechargeAmountInverse && (InvItemList.Contains(myItem) || agent.mainGUI.invInterface.draggedInvItem == myItem));
		myItem.rechargingItem = false;
	}

	/// <summary>
	/// Sets every recharging item's count to 1 and clears its flag. The countdown loops then end at
	/// their next check.
	/// </summary>
	public void RechargeItemsFully()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			InvItem myItem = InvItemList[i];
			if (myItem.rechargingItem)
			{
				myItem.invItemCount = 1;
				myItem.rechargingItem = false;
			}
		}
	}

	/// <summary>
	/// Waits until the attack animation ends before replacing the equipped weapon, then destroys
	/// the old one unless it can be fixed.
	/// </summary>
	public IEnumerator ChooseWeaponAfterMeleeAttack()
	{
		do
		{
			yield return null;
		}
		while (agent.melee.attackAnimPlaying);
		InvItem curItem = equippedWeapon;
		if (curItem.canFix)
		{
			ChooseWeapon();
		}
		else
		{
			ChooseWeapon();
			DestroyItem(curItem);
		}
	}

	/// <summary>
	/// Throws an inventory item as a physical object toward the mouse, the target or the opponent.
	/// With gamepadChanges, one unit of the interface's thrown item is split off and thrown;
	/// otherwise the given item is spawned as it is. The thrown object goes on physics layer 19
	/// with continuous collision.
	/// </summary>
	public void ThrowItem(InvItem item, bool gamepadChanges)
	{
		if (item.equipped && item.isWeapon)
		{
			UnequipWeapon();
		}
		if (item.equipped && item.isArmor)
		{
			UnequipArmor();
		}
		if (item.equipped && item.isArmorHead)
		{
			UnequipArmorHead();
		}
		agent.agentHitboxScript.prevDir = "X";
		agent.agentHitboxScript.MustRefresh();
		Item newItem = null;
		if (gamepadChanges)
		{
			InvItem newInvItem = new InvItem();
			newInvItem.invItemName = item.invItemName;
			newInvItem.invItemCount = 1;
			newInvItem.contents = item.contents;
			newInvItem.itemType = item.itemType;
			newInvItem.isWeapon = item.isWeapon;
			newInvItem.autoSortToolbarSlot = -1;
			newInvItem.SetupDetails(true);
			SubtractFromItemCount(agent.mainGUI.invInterface.thrownItem, 1);
			newItem = gc.spawnerMain.SpawnItem(tr.position, newInvItem);
		}
		else
		{
			newItem = gc.spawnerMain.SpawnItem(tr.position, item);
		}
		MoneyCheck();
		newItem.owner = GetComponent<Agent>();
		newItem.thrower = newItem.owner;
		newItem.beingThrown = true;
		newItem.throwerReal = newItem.owner;
		newItem.canHitOwner = false;
		newItem.go.layer = 19;
		newItem.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		Movement newMovement = newItem.GetComponent<Movement>();
		if (agent.isPlayer > 0)
		{
			if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
			{
				newMovement.RotateToMouse(agent.agentCamera.actualCamera);
			}
			else
			{
				newMovement.RotateToObjectOffset(agent.target.gameObject);
			}
		}
		else if (agent.opponent != null)
		{
			newMovement.RotateToObject(agent.opponent.go);
		}
		float distance = 0f;
		if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
		{
			distance = newMovement.GetDistanceMouse(go, agent.agentCamera.actualCamera);
		}
		else
		{
			distance = Vector2.Distance(tr.position, agent.targetImage.transform.position);
		}
		// Both of the thrower's colliders are ignored so the item does not hit them as it leaves.
		Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
		Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
		newMovement.Throw(distance);
		agent.melee.Throw();
		if (agent.isPlayer > 0)
		{
			agent.interactionHelper.justThrewItem = true;
		}
		if (item.itemType == "WeaponThrown")
		{
			newItem.ThrowAsWeapon();
		}
	}

	/// <summary>
	/// Throws one unit of a thrown weapon, or a hoisted object through the TossItem pseudo-weapon.
	/// Only the server spawns and launches the Item. thrownItemName, when set, names what to spawn
	/// instead of the equipped weapon, and clientDist is the distance sent by a remote player. Each
	/// failure path destroys any half-made Item, releases the hoisted object, returns to the fist,
	/// and returns null.
	/// </summary>
	public Item ThrowWeapon(bool gamepadChanges, bool specialAbility, float clientDist, string thrownItemName)
	{
		InvItem myWeapon = null;
		if (specialAbility)
		{
			myWeapon = equippedSpecialAbility;
		}
		else
		{
			myWeapon = equippedWeapon;
		}
		if (gamepadChanges)
		{
			InvItem newInvItem2 = new InvItem();
			newInvItem2.invItemName = myWeapon.invItemName;
			newInvItem2.invItemCount = 1;
			newInvItem2.contents = myWeapon.contents;
			newInvItem2.itemType = myWeapon.itemType;
			newInvItem2.isWeapon = myWeapon.isWeapon;
			newInvItem2.autoSortToolbarSlot = -1;
			newInvItem2.SetupDetails(true);
		}
		Item newItem = null;
		int weaponThrowDist = 0;
		if (gc.serverPlayer)
		{
			if (thrownItemName != "")
			{
				InvItem item = new InvItem();
				item.invItemName = thrownItemName;
				item.invItemCount = 1;
				item.SetupDetails(true);
				try
				{
					newItem = gc.spawnerMain.SpawnItemWeapon(tr.position, item, agent.hoistingObject, GetComponent<Agent>());
					weaponThrowDist = item.throwDistance;
				}
				catch
				{
					Debug.LogError("ThrowWeapon Safeguard 3");
					EquipWeapon(fist, false);
					return null;
				}
			}
			else
			{
				if (myWeapon.invItemName == "TossItem" && agent.hoistingObject == null)
				{
					Debug.LogError("ThrowWeapon Safeguard 1");
					try
					{
						if (newItem != null)
						{
							newItem.DestroyMe();
						}
					}
					catch
					{
					}
					agent.isHoisting = false;
					EquipWeapon(fist, false);
					return null;
				}
				try
				{
					newItem = gc.spawnerMain.SpawnItemWeapon(tr.position, myWeapon, agent.hoistingObject, GetComponent<Agent>());
					weaponThrowDist = myWeapon.throwDistance;
				}
				catch
				{
					Debug.LogError("ThrowWeapon Safeguard 4");
					try
					{
						if (newItem != null)
						{
							newItem.DestroyMe();
						}
					}
					catch
					{
					}
					agent.hoistingObject = null;
					agent.isHoisting = false;
					EquipWeapon(fist, false);
					return null;
				}
			}
			try
			{
				newItem.thrower = newItem.owner;
				newItem.beingThrown = true;
				newItem.throwerReal = newItem.owner;
				newItem.canHitOwner = false;
				newItem.go.layer = 19;
				newItem.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			}
			catch
			{
				Debug.LogError("ThrowWeapon Safeguard 5");
				try
				{
					if (newItem != null)
					{
						newItem.DestroyMe();
					}
				}
				catch
				{
				}
				agent.hoistingObject = null;
				agent.isHoisting = false;
				EquipWeapon(fist, false);
				return null;
			}
		}
		bool noThrow = false;
		bool tossedObject = false;
		bool equippedOldWeapon = false;
		// The last unit shows OutOfAmmo and is removed, and an NPC arsonist's marker goes with its
		// last Molotov. With TossItem, the hoisted object is handed to the thrown Item instead,
		// and any particle system moves onto it.
		if (myWeapon.invItemCount <= 1)
		{
			if (myWeapon.invItemName != "TossItem")
			{
				gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", myWeapon.invItemName, "Item");
				if (gc.serverPlayer && agent.arsonist && myWeapon.invItemName == "MolotovCocktail" && agent.isPlayer == 0)
				{
					if (agent.nonQuestObjectMarker != null)
					{
						UnityEngine.Object.Destroy(agent.nonQuestObjectMarker.gameObject);
					}
					if (gc.multiplayerMode)
					{
						gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(agent.objectNetID);
					}
				}
				if (!gc.serverPlayer && agent.isPlayer > 0)
				{
					agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", myWeapon.invItemName, "Item", agent.objectNetID, "", "");
				}
				SubtractFromItemCount(myWeapon, 1);
				noThrow = true;
			}
			else
			{
				try
				{
					tossedObject = true;
					equippedOldWeapon = true;
					if (gc.serverPlayer)
					{
						newItem.itemObject = agent.hoistingObject;
						newItem.hasItemObject = true;
						newItem.mouseable = false;
					}
					agent.hoistingObject = null;
					agent.isHoisting = false;
					agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = gc.spawnerMain.itemsMaterial;
					agent.agentHitboxScript.heldItem2.SetSprite(gc.spawnerMain.itemSprites, agent.melee.meleeSprite.GetSpriteIdByName(myWeapon.spriteName));
					if (myWeapon.particleSystem != null && gc.serverPlayer)
					{
						Vector3 tempLocalPos = myWeapon.particleSystem.transform.localPosition;
						myWeapon.particleSystem.transform.SetParent(newItem.transform);
						myWeapon.particleSystem.transform.localPosition = tempLocalPos;
						myWeapon.particleSystem.transform.localEulerAngles = Vector3.zero;
					}
				}
				catch
				{
					Debug.LogError("ThrowWeapon Safeguard 6");
					try
					{
						if (newItem != null)
						{
							newItem.DestroyMe();
						}
					}
					catch
					{
					}
					agent.hoistingObject = null;
					agent.isHoisting = false;
					EquipWeapon(fist, false);
					return null;
				}
			}
		}
		else if (myWeapon.invItemName != "TossItem")
		{
			// A weapon with more than one unit loses one.
			SubtractFromItemCount(myWeapon, 1);
			noThrow = true;
		}
		if (gc.serverPlayer)
		{
			float distance = 0f;
			Movement newMovement = newItem.GetComponent<Movement>();
			if (agent.isPlayer > 0 && !agent.localPlayer)
			{
				newMovement.RotateToPositionOffsetTr(agent.melee.attackPosition);
				distance = clientDist;
			}
			else
			{
				if (agent.isPlayer > 0)
				{
					if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
					{
						newMovement.RotateToMouseTr(agent.agentCamera.actualCamera);
					}
					else if (agent.target.AttackTowardTarget())
					{
						newItem.transform.rotation = Quaternion.Euler(0f, 0f, agent.target.transform.eulerAngles.z);
					}
					else
					{
						newItem.transform.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
					}
				}
				else if (agent.opponent != null)
				{
					newMovement.RotateToObjectOffsetTr(agent.opponent.go);
				}
				else if (agent.oma.mindControlled)
				{
					newMovement.transform.rotation = Quaternion.Euler(0f, 0f, agent.tr.eulerAngles.z - 90f);
				}
				if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
				{
					distance = newMovement.GetDistanceMouse(go, agent.agentCamera.actualCamera);
				}
				else if (agent.isPlayer > 0)
				{
					if (agent.target.AttackTowardTarget())
					{
						distance = Vector2.Distance(tr.position, agent.targetImage.transform.position);
					}
					else
					{
						distance = weaponThrowDist;
					}
				}
				else if (agent.opponent != null)
				{
					distance = Vector2.Distance(agent.tr.position, agent.opponent.tr.position) + 2f;
				}
				else
				{
					distance = weaponThrowDist;
				}
			}
			// Distance is capped at the weapon's throwDistance, then tossed objects and
			// throwExtraDist weapons get 3 more. For example, throwDistance 8 with an opponent 10
			// away gives 12, capped to 8, and a tossed object flies 11.
			if (distance > (float)weaponThrowDist)
			{
				distance = weaponThrowDist;
			}
			if (tossedObject || myWeapon.throwExtraDist)
			{
				distance += 3f;
			}
			Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
			Physics2D.IgnoreCollision(newItem.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
			newMovement.Throw(distance);
		}
		agent.melee.Throw(noThrow, myWeapon);
		// After a toss the previous weapon is re-equipped; if that would still be TossItem, the
		// fist is used.
		if (equippedOldWeapon)
		{
			lastEquippedWeapon.equipped = false;
			EquipWeapon(lastEquippedWeapon, false);
			if (equippedWeapon.invItemName == "TossItem")
			{
				Debug.LogError("ThrowWeapon Safeguard 2");
				EquipWeapon(fist, false);
			}
		}
		return newItem;
	}

	public void DestroyItem(int slotNum)
	{
		DestroyItem(slotNum, true);
	}

	/// <summary>
	/// Removes the item in slotNum. It takes the item off, resets lastEquippedWeapon to the fist if
	/// needed, exits a cardboard box, and clears the key, combination, badge and deed flags, then
	/// puts a new empty InvItem in the slot. When toolbarMove is set and a toolbar slot was
	/// emptied, the first backpack item that belongs in the toolbar is moved up. Streaming owners
	/// are marked as changed.
	/// </summary>
	public void DestroyItem(int slotNum, bool toolbarMove)
	{
		gc.mainGUI.invInterface.DirtySlots();
		InvItem destroyedItem = InvItemList[slotNum];
		try
		{
			if (destroyedItem.equipped && destroyedItem.isWeapon)
			{
				UnequipWeapon();
			}
			if (destroyedItem.equipped && destroyedItem.isArmor)
			{
				UnequipArmor();
			}
			if (destroyedItem.equipped && destroyedItem.isArmorHead)
			{
				UnequipArmorHead();
			}
			if (lastEquippedWeapon == destroyedItem)
			{
				lastEquippedWeapon = fist;
				lastEquippedWeaponType = fist.itemType;
			}
		}
		catch
		{
			Debug.LogError("Error in DestroyItem 1");
		}
		if (agent != null && agent.underBox && destroyedItem.invItemName == "CardboardBox")
		{
			agent.statusEffects.ExitBox(false);
		}
		if (destroyedItem.invItemName == "Key")
		{
			agent.oma.hasKey = false;
		}
		if (destroyedItem.invItemName == "SafeCombination")
		{
			agent.oma.hasSafeCombination = false;
		}
		if (destroyedItem.invItemName == "MayorBadge")
		{
			agent.oma.hasMayorBadge = false;
		}
		if (destroyedItem.invItemName == "PropertyDeed")
		{
			hasPropertyDeed = false;
		}
		InvItemList[slotNum] = new InvItem();
		UpdateWeaponList();
		if (gc.multiplayerMode && gc.serverPlayer && objectReal != null)
		{
			if (slotNum == 0)
			{
				objectReal.ora.NetworkchestItem1 = "";
			}
			else if (slotNum == 1)
			{
				objectReal.ora.NetworkchestItem2 = "";
			}
			else if (slotNum == 2)
			{
				objectReal.ora.NetworkchestItem3 = "";
			}
		}
		if (toolbarMove && slotNum >= playerInvSlots && slotNum < playerInvSlots + toolbarSlots)
		{
			for (int i = 0; i < playerInvSlots; i++)
			{
				if (InvItemList[i].goesInToolbar)
				{
					MoveItemToToolbar(i);
					break;
				}
			}
		}
		MoneyCheck();
		if (gc.streamingWorld)
		{
			if (objectReal != null)
			{
				objectReal.modifiedChestStreaming = true;
			}
			else if (agent != null)
			{
				agent.modifiedChestStreaming = true;
			}
		}
	}

	public void DestroyItem(InvItem item)
	{
		DestroyItem(item, true, false);
	}

	public void DestroyItem(InvItem item, bool toolbarMove)
	{
		DestroyItem(item, toolbarMove, false);
	}

	/// <summary>
	/// Removes an item object from wherever it is: a slot matched by reference, or tempSlot. It
	/// clears the same flags as the slot version, plus the quest item flag. When droppingItem is
	/// true, the multiplayer destroy message is skipped because DropItem has already informed the
	/// network.
	/// </summary>
	public void DestroyItem(InvItem item, bool toolbarMove, bool droppingItem)
	{
		gc.mainGUI.invInterface.DirtySlots();
		if (item == null)
		{
			return;
		}
		try
		{
			if (item.equipped && item.isWeapon)
			{
				UnequipWeapon();
			}
			if (item.equipped && item.isArmor)
			{
				UnequipArmor();
			}
			if (item.equipped && item.isArmorHead)
			{
				UnequipArmorHead();
			}
			if (lastEquippedWeapon == item)
			{
				lastEquippedWeapon = fist;
				lastEquippedWeaponType = fist.itemType;
			}
		}
		catch
		{
			Debug.LogError("Error in DestroyItem 2");
		}
		if (agent != null && agent.underBox && item.invItemName == "CardboardBox")
		{
			agent.statusEffects.ExitBox(false);
		}
		if (item.invItemName == "Key" && agent != null)
		{
			agent.oma.hasKey = false;
		}
		if (item.invItemName == "SafeCombination" && agent != null)
		{
			agent.oma.hasSafeCombination = false;
		}
		if (item.invItemName == "MayorBadge")
		{
			agent.oma.hasMayorBadge = false;
		}
		if (item.questItem && agent != null)
		{
			agent.oma.hasQuestItem = false;
		}
		if (item.invItemName == "PropertyDeed")
		{
			hasPropertyDeed = false;
		}
		int slotNum = 0;
		bool tempSlotEquip = false;
		for (int j = 0; j < InvItemList.Count; j++)
		{
			if (InvItemList[j] == item)
			{
				InvItemList[j] = new InvItem();
				UpdateWeaponList();
				slotNum = j;
				break;
			}
		}
		// An item leaving tempSlot frees no toolbar slot, so the toolbar is not refilled.
		if (tempSlot == item)
		{
			tempSlot = new InvItem();
			tempSlotEquip = true;
		}
		List<InvItem> finalList = null;
		// With auto-sort, players look for toolbar items in sortedItemList.
		if (agent != null)
		{
			if (InvSlot.autoSort && agent.isPlayer > 0)
			{
				finalList = sortedItemList;
			}
			else
			{
				finalList = InvItemList;
			}
		}
		else
		{
			finalList = InvItemList;
		}
		if (gc.multiplayerMode && gc.serverPlayer && objectReal != null)
		{
			if (slotNum == 0)
			{
				objectReal.ora.NetworkchestItem1 = "";
			}
			else if (slotNum == 1)
			{
				objectReal.ora.NetworkchestItem2 = "";
			}
			else if (slotNum == 2)
			{
				objectReal.ora.NetworkchestItem3 = "";
			}
		}
		if (toolbarMove && !tempSlotEquip)
		{
			if (slotNum >= playerInvSlots && slotNum < playerInvSlots + toolbarSlots)
			{
				for (int i = 0; i < playerInvSlots; i++)
				{
					if (finalList[i].goesInToolbar)
					{
						MoveItemToToolbar(i);
						break;
					}
				}
			}
		}
		MoneyCheck();
		if (gc.multiplayer && !droppingItem && CompareTag("Agent"))
		{
			agent.objectMult.DestroyInvItem(item);
		}
		failsafeItemList.Remove(item);
		if (gc.streamingWorld)
		{
			if (objectReal != null)
			{
				objectReal.modifiedChestStreaming = true;
			}
			else if (agent != null)
			{
				agent.modifiedChestStreaming = true;
			}
		}
	}

	/// <summary>
	/// Blanks every slot and the failsafe list without unequipping anything.
	/// </summary>
	public void DestroyAllItems()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			InvItemList[i] = new InvItem();
			UpdateWeaponList();
		}
		failsafeItemList.Clear();
		if (gc.streamingWorld)
		{
			if (objectReal != null)
			{
				objectReal.modifiedChestStreaming = true;
			}
			else if (agent != null)
			{
				agent.modifiedChestStreaming = true;
			}
		}
	}

	/// <summary>
	/// Puts item in slotNum and makes this inventory its owner, overwriting whatever was there
	/// without unequipping it.
	/// </summary>
	public void ReplaceItem(InvItem item, int slotNum)
	{
		gc.mainGUI.invInterface.DirtySlots();
		InvItemList[slotNum] = item;
		InvItemList[slotNum].agent = agent;
		InvItemList[slotNum].database = this;
	}

	/// <summary>
	/// Adds countChange, which may be negative, and removes the item at 0 or below.
	/// </summary>
	public void ChangeItemCount(InvItem item, int countChange)
	{
		item.invItemCount += countChange;
		if (item.invItemCount <= 0)
		{
			DestroyItem(item);
		}
	}

	public void EquipWeapon(InvItem item)
	{
		EquipWeapon(item, true);
	}

	/// <summary>
	/// Wields item, where null means the fist. If a trait or species forbids it, the agent says
	/// why, and local players hear CantDo. Otherwise, an item that is not already equipped and has
	/// a count above 0 replaces the current weapon, syncs the network, plays the equip sound and
	/// tells the melee and gun code to refresh. Passing sfx as false keeps it silent.
	/// </summary>
	public void EquipWeapon(InvItem item, bool sfx)
	{
		if (gc.mainGUI.invInterface != null)
		{
			gc.mainGUI.invInterface.DirtySlots();
		}
		if (item == null)
		{
			item = fist;
		}
		if (item.invItemName == "Fist")
		{
			// The equip sound is skipped while an AmmoOut sound is just starting, during load, in
			// the first second after spawning, while stats are being set up, or when pickups are
			// muted.
			bool playerChangedWeaponAfterAmmoOut = true;
			for (int j = 0; j < gc.soundHelperList.Count; j++)
			{
				if (gc.soundHelperList[j].clipName == "AmmoOut" && gc.soundHelperList[j].clipTicks == 0)
				{
					playerChangedWeaponAfterAmmoOut = false;
				}
			}
			if (playerChangedWeaponAfterAmmoOut && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats && !dontPlayPickupSound)
			{
				gc.audioHandler.Play(agent, "EquipWeapon");
			}
		}
		if (!DetermineIfCanUseWeapon(item))
		{
			if (agent.statusEffects.hasTrait("CantAttack") || agent.statusEffects.hasTrait("AttacksOneDamage"))
			{
				agent.SayDialogue("CantAttack");
			}
			else if (agent.agentName == "Gorilla" || agent.agentName == "Zombie")
			{
				agent.SayDialogue("CantUseGuns");
			}
			else if (agent.agentName == "Doctor" || agent.agentName == "WerewolfB")
			{
				agent.SayDialogue("CantUseWeapons");
			}
			else if (agent.statusEffects.hasTrait("CantUseWeapons"))
			{
				agent.SayDialogue("CantUseWeapons");
			}
			else if (agent.statusEffects.hasTrait("CantUseWeapons2"))
			{
				agent.SayDialogue("CantUseWeapons2");
			}
			else if (agent.statusEffects.hasTrait("CantUseGuns"))
			{
				agent.SayDialogue("CantUseGuns");
			}
			if (agent.isPlayer != 0 && agent.localPlayer)
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
		else if (!item.equipped && item.invItemCount > 0)
		{
			// The old weapon is taken off without its own network unequip message.
			UnequipWeapon(sfx, true);
			item.equipped = true;
			// EnsureEquippedWeapon sets the equipped flag again on the next frame.
			StartCoroutine(EnsureEquippedWeapon());
			equippedWeapon = item;
			if (gc.serverPlayer)
			{
				agent.oma.NetworkequippedWeapon = item.invItemName;
			}
			bool playerChangedWeaponAfterAmmoOut2 = true;
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if (gc.soundHelperList[i].clipName == "AmmoOut" && gc.soundHelperList[i].clipTicks == 0)
				{
					playerChangedWeaponAfterAmmoOut2 = false;
				}
			}
			if (playerChangedWeaponAfterAmmoOut2 && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats && !dontPlayPickupSound)
			{
				gc.audioHandler.Play(agent, "EquipWeapon");
			}
			if (equippedWeapon != fist)
			{
				fist.equipped = false;
			}
			StartCoroutine(EquipItemAnim(item));
			// TossItem is not remembered as the last weapon, so ThrowWeapon can go back to the
			// real one.
			if (item.invItemName != "TossItem")
			{
				lastEquippedWeapon = item;
				lastEquippedWeaponType = item.itemType;
			}
			if (gc.multiplayerMode)
			{
				agent.objectMult.EquipItem(item, sfx);
			}
			agent.melee.refreshWeapon = true;
			agent.gun.holdingAttack = false;
		}
		else if (agent.isPlayer != 0 && agent.localPlayer && item != fist)
		{
			// Re-equipping the same item, or one with no count left, plays CantDo for local
			// players.
			gc.audioHandler.Play(agent, "CantDo");
		}
	}

	/// <summary>
	/// Returns true unless a trait forbids item. CantUseGuns blocks guns except NotRealWeapons
	/// items. CantUseWeapons blocks everything except the fist and NonViolent or NotRealWeapons
	/// items. CantUseWeapons2, CantAttack and AttacksOneDamage allow only the fist. A remote
	/// player's agent is always allowed here.
	/// </summary>
	public bool DetermineIfCanUseWeapon(InvItem item)
	{
		if (((item.itemType != "WeaponProjectile" || !agent.statusEffects.hasTrait("CantUseGuns") || item.Categories.Contains("NotRealWeapons")) && ((!(item.invItemName != "Fist") || item.Categories.Contains("NonViolent") || item.Categories.Contains("NotRealWeapons") || !agent.statusEffects.hasTrait("CantUseWeapons")) && ((!(item.invItemName != "Fist") || !agent.statusEffects.hasTrait("CantUseWeapons2")) && ((!(item.invItemName != "Fist") || !agent.statusEffects.hasTrait("CantAttack")) && (!(item.invItemName != "Fist") || !agent.statusEffects.hasTrait("AttacksOneDamage"))))) || ((agent.isPlayer != 0 && !agent.localPlayer))))
		{
			return true;
		}
		return false;
	}

	public void EquipArmor(InvItem item)
	{
		EquipArmor(item, true);
	}

	/// <summary>
	/// Wears body armour after taking off any current armour. The item must be non-null, not yet
	/// equipped, and have a count above 0. It applies the armour's effects through itemFunctions
	/// and shows the armour icon for a local player, and clients report the change to the server.
	/// </summary>
	public void EquipArmor(InvItem item, bool sfx)
	{
		gc.mainGUI.invInterface.DirtySlots();
		if (!(item == null) && !item.equipped && item.invItemCount > 0)
		{
			if (equippedArmor != null)
			{
				UnequipArmor(sfx, true);
			}
			item.equipped = true;
			equippedArmor = item;
			if (gc.serverPlayer)
			{
				agent.oma.equippedArmor = agent.oma.convertArmorToInt(item.invItemName);
			}
			StartCoroutine(EnsureEquippedArmor());
			// The equip sound waits while an ArmorBreak sound is just starting.
			bool playerChangedArmorAfterArmorBreak = true;
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if (gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
				{
					playerChangedArmorAfterArmorBreak = false;
				}
			}
			if (playerChangedArmorAfterArmorBreak && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats)
			{
				gc.audioHandler.Play(agent, "EquipArmor");
			}
			item.itemFunctions.EquipArmor(item, agent);
			agent.agentHitboxScript.prevDir = "";
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				buffDisplay.AddArmor("Armor");
			}
			StartCoroutine(EquipItemAnim(item));
			if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
			{
				agent.objectMult.EquipItem(item, sfx);
			}
		}
	}

	public void EquipArmorHead(InvItem item)
	{
		EquipArmorHead(item, true);
	}

	/// <summary>
	/// The head version of EquipArmor. Swapping one SlaveHelmet for another skips taking the old
	/// one off. In multiplayer, equipping a SlaveHelmet sets justEquippedSlaveHelmet for two
	/// seconds.
	/// </summary>
	public void EquipArmorHead(InvItem item, bool sfx)
	{
		// DirtySlots may throw when no interface exists, and that error is ignored.
		try
		{
			gc.mainGUI.invInterface.DirtySlots();
		}
		catch
		{
		}
		if (!(item == null) && !item.equipped && item.invItemCount > 0)
		{
			if (equippedArmorHead != null && (equippedArmorHead.invItemName != "SlaveHelmet" || item.invItemName != "SlaveHelmet"))
			{
				UnequipArmorHead(sfx, true);
			}
			item.equipped = true;
			equippedArmorHead = item;
			if (gc.serverPlayer)
			{
				agent.oma.equippedArmorHead = agent.oma.convertArmorHeadToInt(item.invItemName);
			}
			StartCoroutine(EnsureEquippedArmorHead());
			bool playerChangedArmorAfterArmorBreak = true;
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if (gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
				{
					playerChangedArmorAfterArmorBreak = false;
				}
			}
			if (playerChangedArmorAfterArmorBreak && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats)
			{
				gc.audioHandler.Play(agent, "EquipArmor");
			}
			item.itemFunctions.EquipArmor(item, agent);
			agent.agentHitboxScript.prevDir = "";
			if (agent.isPlayer > 0 && agent.localPlayer)
			{
				buffDisplay.AddArmor("ArmorHead");
			}
			StartCoroutine(EquipItemAnim(item));
			if (item.invItemName == "SlaveHelmet" && gc.multiplayerMode)
			{
				StartCoroutine(EquippingSlaveHelmet());
			}
			if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
			{
				agent.objectMult.EquipItem(item, sfx);
			}
		}
	}

	private IEnumerator EnsureEquippedWeapon()
	{
		yield return null;
		if (equippedWeapon != null)
		{
			equippedWeapon.equipped = true;
		}
	}

	private IEnumerator EnsureEquippedArmor()
	{
		yield return null;
		if (equippedArmor != null)
		{
			equippedArmor.equipped = true;
		}
	}

	private IEnumerator EnsureEquippedArmorHead()
	{
		yield return null;
		if (equippedArmorHead != null)
		{
			equippedArmorHead.equipped = true;
		}
	}

	private IEnumerator EquippingSlaveHelmet()
	{
		justEquippedSlaveHelmet = true;
		yield return new WaitForSeconds(2f);
		justEquippedSlaveHelmet = false;
	}

	public void UnequipWeapon()
	{
		UnequipWeapon(true, false);
	}

	public void UnequipWeapon(bool sfx)
	{
		UnequipWeapon(sfx, false);
	}

	/// <summary>
	/// Takes every equipped weapon in the slots off and falls back to the fist. Items owned by
	/// another agent keep their equipped flag, but the fist still replaces them as this agent's
	/// weapon. An equipped weapon being dragged in the inventory screen gets the same treatment.
	/// dontUnequipMulti skips the network unequip messages.
	/// </summary>
	public void UnequipWeapon(bool sfx, bool dontUnequipMulti)
	{
		if (gc.mainGUI.invInterface != null)
		{
			gc.mainGUI.invInterface.DirtySlots();
		}
		if (agent != null)
		{
			bool playerChangedWeaponAfterAmmoOut = true;
			for (int j = 0; j < gc.soundHelperList.Count; j++)
			{
				if (gc.soundHelperList[j].clipName == "AmmoOut" && gc.soundHelperList[j].clipTicks == 0)
				{
					playerChangedWeaponAfterAmmoOut = false;
				}
			}
			if (playerChangedWeaponAfterAmmoOut && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats && !dontPlayPickupSound)
			{
				gc.audioHandler.Play(agent, "EquipWeapon");
			}
			try
			{
				foreach (InvItem curInvItem in InvItemList)
				{
					if (curInvItem.equipped && curInvItem.isWeapon)
					{
						if (curInvItem.agent == agent)
						{
							curInvItem.equipped = false;
							if (gc.multiplayerMode && !dontUnequipMulti)
							{
								agent.objectMult.UnequipItem(curInvItem);
							}
						}
						equippedWeapon = fist;
						if (gc.serverPlayer)
						{
							agent.oma.NetworkequippedWeapon = "Fist";
						}
						// A local client also reports that it now holds the fist.
						if (!gc.serverPlayer && agent.localPlayer)
						{
							agent.objectMult.EquipItem(fist, sfx);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("UnequipWeapon Error");
			}
			agent.melee.refreshWeapon = true;
			agent.gun.holdingAttack = false;
			if (agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isWeapon)
			{
				invInterface.draggedInvItem.equipped = false;
				equippedWeapon = fist;
				if (gc.serverPlayer)
				{
					agent.oma.NetworkequippedWeapon = "Fist";
				}
				if (gc.multiplayerMode && !dontUnequipMulti)
				{
					agent.objectMult.UnequipItem(invInterface.draggedInvItem);
				}
			}
		}
	}

	public void UnequipArmor()
	{
		UnequipArmor(true, false);
	}

	public void UnequipArmor(bool sfx)
	{
		UnequipArmor(sfx, false);
	}

	/// <summary>
	/// Takes off the first equipped body armour in the slots, or equippedArmor if none is found. It
	/// removes the armour's effects and icon and syncs the change. The equipped flag is cleared
	/// only when the item belongs to this agent. An equipped armour being dragged gets the same
	/// treatment.
	/// </summary>
	public void UnequipArmor(bool sfx, bool dontUnequipMulti)
	{
		gc.mainGUI.invInterface.DirtySlots();
		if (agent != null)
		{
			InvItem armorToUnequip = null;
			foreach (InvItem curInvItem in InvItemList)
			{
				if (curInvItem.equipped && curInvItem.isArmor)
				{
					armorToUnequip = curInvItem;
					break;
				}
			}
			if (armorToUnequip == null)
			{
				armorToUnequip = equippedArmor;
			}
			if (armorToUnequip != null)
			{
				if (armorToUnequip.agent == agent)
				{
					armorToUnequip.equipped = false;
				}
				equippedArmor = null;
				if (gc.serverPlayer)
				{
					agent.oma.equippedArmor = 0;
				}
				armorToUnequip.itemFunctions.UnequipArmor(armorToUnequip, agent);
				agent.agentHitboxScript.prevDir = "";
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					buffDisplay.RemoveArmor("Armor");
				}
				bool playerChangedArmorAfterBreak = true;
				for (int i = 0; i < gc.soundHelperList.Count; i++)
				{
					if (gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
					{
						playerChangedArmorAfterBreak = false;
					}
				}
				if (playerChangedArmorAfterBreak && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats)
				{
					gc.audioHandler.Play(agent, "EquipArmor");
				}
				if (gc.multiplayerMode && !dontUnequipMulti && !gc.serverPlayer && agent.localPlayer)
				{
					agent.objectMult.UnequipItem(armorToUnequip);
				}
			}
			if (agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmor)
			{
				if (gc.multiplayerMode && !dontUnequipMulti)
				{
					agent.objectMult.UnequipItem(invInterface.draggedInvItem);
				}
				invInterface.draggedInvItem.equipped = false;
				equippedArmor = null;
				if (gc.serverPlayer)
				{
					agent.oma.equippedArmor = 0;
				}
				bool playerChangedArmorAfterBreak2 = true;
				for (int k = 0; k < gc.soundHelperList.Count; k++)
				{
					if (gc.soundHelperList[k].clipName == "ArmorBreak" && gc.soundHelperList[k].clipTicks == 0)
					{
						playerChangedArmorAfterBreak2 = false;
					}
				}
				if (playerChangedArmorAfterBreak2 && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats)
				{
					gc.audioHandler.Play(agent, "EquipArmor");
				}
				invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
				if (agent.isPlayer > 0)
				{
					buffDisplay.RemoveArmor("Armor");
				}
			}
		}
	}

	public void UnequipArmorHead()
	{
		UnequipArmorHead(true, false);
	}

	public void UnequipArmorHead(bool sfx)
	{
		UnequipArmorHead(sfx, false);
	}

	/// <summary>
	/// The head version of UnequipArmor; it also refreshes the head sprites through SetWBSprites.
	/// </summary>
	public void UnequipArmorHead(bool sfx, bool dontUnequipMulti)
	{
		gc.mainGUI.invInterface.DirtySlots();
		if (agent != null)
		{
			InvItem armorToUnequip = null;
			foreach (InvItem curInvItem in InvItemList)
			{
				if (curInvItem.equipped && curInvItem.isArmorHead)
				{
					armorToUnequip = curInvItem;
					break;
				}
			}
			if (armorToUnequip == null)
			{
				armorToUnequip = equippedArmorHead;
			}
			if (armorToUnequip != null)
			{
				if (armorToUnequip.agent == agent)
				{
					armorToUnequip.equipped = false;
				}
				equippedArmorHead = null;
				if (gc.serverPlayer)
				{
					agent.oma.equippedArmorHead = 0;
				}
				armorToUnequip.itemFunctions.UnequipArmor(armorToUnequip, agent);
				agent.agentHitboxScript.prevDir = "";
				agent.agentHitboxScript.SetWBSprites();
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					buffDisplay.RemoveArmor("ArmorHead");
				}
				bool playerChangedArmorAfterBreak = true;
				for (int k = 0; k < gc.soundHelperList.Count; k++)
				{
					if (gc.soundHelperList[k].clipName == "ArmorBreak" && gc.soundHelperList[k].clipTicks == 0)
					{
						playerChangedArmorAfterBreak = false;
					}
				}
				if (playerChangedArmorAfterBreak && gc.loadComplete && sfx && agent.timeSinceSpawn > 1f && !agent.currentlySettingUpStats)
				{
					gc.audioHandler.Play(agent, "EquipArmor");
				}
				if (gc.multiplayerMode && !dontUnequipMulti && !gc.serverPlayer && agent.localPlayer)
				{
					agent.objectMult.UnequipItem(armorToUnequip);
				}
			}
			if (agent.isPlayer > 0 && agent.localPlayer && invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmorHead)
			{
				if (gc.multiplayerMode && !dontUnequipMulti)
				{
					agent.objectMult.UnequipItem(invInterface.draggedInvItem);
				}
				invInterface.draggedInvItem.equipped = false;
				equippedArmorHead = null;
				if (gc.serverPlayer)
				{
					agent.oma.equippedArmorHead = 0;
				}
				bool playerChangedArmorAfterBreak2 = true;
				for (int i = 0; i < gc.soundHelperList.Count; i++)
				{
					if (gc.soundHelperList[i].clipName == "ArmorBreak" && gc.soundHelperList[i].clipTicks == 0)
					{
						playerChangedArmorAfterBreak2 = false;
					}
				}
				if (playerChangedArmorAfterBreak2 && gc.loadComplete && sfx)
				{
					gc.audioHandler.Play(agent, "EquipArmor");
				}
				invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
				if (agent.isPlayer > 0)
				{
					buffDisplay.RemoveArmor("ArmorHead");
				}
			}
		}
	}

	/// <summary>
	/// Plays the small equip flash over the item's inventory slot on the next frame, for local
	/// players only and only after load. Backpack slots flash only while the inventory is open. A
	/// toolbar item (slot 20 or above) also flashes at Slots[slotNum + 5] for gamepad players with
	/// the inventory closed, unless four-player mode hides the toolbar.
	/// </summary>
	public IEnumerator EquipItemAnim(InvItem item)
	{
		if (gc.loadComplete)
		{
			yield return null;
			bool showEquipIcon = true;
			if (agent == null || !agent.localPlayer)
			{
				showEquipIcon = false;
			}
			if (showEquipIcon && item.slotNum != -1)
			{
				InvSlot curSlot = agent.mainGUI.invInterface.Slots[item.slotNum];
				if (!agent.worldSpaceGUI.openedUseOn)
				{
					if (!(curSlot.slotType == "Player") || agent.mainGUI.openedInventory)
					{
						agent.gc.spawnerMain.SpawnUIAnim("EquipItem", curSlot.tr.position, curSlot.itemImage.sprite, agent.mainGUI);
					}
					if (item.slotNum >= 20 && agent.controllerType != "Keyboard" && !agent.mainGUI.openedInventory && (!gc.fourPlayerMode || !gc.mainGUI.fourPlayerNoToolbar))
					{
						InvSlot toolbarSlot = agent.mainGUI.invInterface.Slots[item.slotNum + 5];
						agent.gc.spawnerMain.SpawnUIAnim("EquipItem", toolbarSlot.tr.position, toolbarSlot.itemImage.sprite, agent.mainGUI);
					}
				}
			}
			yield break;
		}
		yield return null;
	}

	/// <summary>
	/// Lays out the weapon wheel around the equipped weapon. It acts on the first image with curPos
	/// 0 and sorts the images. The equipped weapon goes at position 4 and the following weapons at
	/// 5 to 8, then the preceding weapons at 3 down to 0, wrapping around weaponList in both
	/// directions.
	/// </summary>
	public void UpdateWeaponSelectImages()
	{
		if (!gc.loadComplete)
		{
			return;
		}
		foreach (WeaponSelectImage curWeaponSelectImage in weaponSelectImageList)
		{
			if (curWeaponSelectImage.curPos != 0)
			{
				continue;
			}
			int whichWeaponIsNow = 0;
			// If equippedWeapon is not in the list, the index ends at weaponList.Count and wraps
			// to 0 below.
			foreach (InvItem testWeapon in weaponList)
			{
				if (testWeapon == equippedWeapon)
				{
					break;
				}
				whichWeaponIsNow++;
			}
			int whichPos = 4;
			int whichWeapon2 = whichWeaponIsNow;
			weaponSelectImageList.Sort();
			// Example: weaponList is Fist, Knife, Pistol, and Pistol (index 2) is equipped.
			// Positions 4 to 8 get Pistol, Fist, Knife, Pistol, Fist, and positions 3 to 0 get
			// Knife, Fist, Pistol, Knife.
			for (int j = 0; j < 5; j++)
			{
				if (whichPos > 8)
				{
					whichPos = 0;
				}
				if (whichWeapon2 >= weaponList.Count)
				{
					whichWeapon2 = 0;
				}
				weaponSelectImageList[whichPos].item = weaponList[whichWeapon2];
				weaponSelectImageList[whichPos].SwitchImage();
				whichPos++;
				whichWeapon2++;
			}
			whichPos = 3;
			whichWeapon2 = whichWeaponIsNow - 1;
			for (int i = 8; i > 4; i--)
			{
				if (whichPos < 0)
				{
					whichPos = 8;
				}
				if (whichWeapon2 < 0)
				{
					whichWeapon2 = weaponList.Count - 1;
				}
				weaponSelectImageList[whichPos].item = weaponList[whichWeapon2];
				weaponSelectImageList[whichPos].SwitchImage();
				whichPos--;
				whichWeapon2--;
			}
			break;
		}
	}

	/// <summary>
	/// Steps to the previous weapon (Up) or the next one (Down) in weaponList, wrapping at both
	/// ends, and redraws the wheel and its name text. It waits for a running melee swing, does
	/// nothing while hoisting, and skips the step when the agent is dead or a ghost. The current
	/// index is found by matching weapon names.
	/// </summary>
	public void cycleWeapon(string type)
	{
		if (agent.isHoisting)
		{
			return;
		}
		if (agent.melee.attackAnimPlaying)
		{
			StartCoroutine(CycleWeaponAfterAttack(type));
			return;
		}
		// On the first use, a Down and then an Up land on the same weapon while laying out the
		// wheel images.
		if (!cycledWeapon)
		{
			cycledWeapon = true;
			cycleWeapon("Down");
			cycleWeapon("Up");
		}
		if (agent.dead || agent.ghost)
		{
			return;
		}
		UpdateWeaponList();
		int weaponIndex = 0;
		foreach (InvItem testWeapon in weaponList)
		{
			if (testWeapon.invItemName == equippedWeapon.invItemName)
			{
				break;
			}
			weaponIndex++;
		}
		if (type == "Up")
		{
			foreach (WeaponSelectImage curWeaponSelectImage in weaponSelectImageList)
			{
				curWeaponSelectImage.SelectUp();
			}
			// Up from index 0 wraps to the last weapon; with four weapons that is index 3.
			if (weaponIndex == 0)
			{
				try
				{
					EquipWeapon(weaponList[weaponList.Count - 1]);
				}
				catch
				{
					Debug.LogError("1 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
					gc.audioHandler.Play(agent, "EquipWeapon");
				}
			}
			else
			{
				try
				{
					EquipWeapon(weaponList[weaponIndex - 1]);
				}
				catch
				{
					Debug.LogError("2 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
					gc.audioHandler.Play(agent, "EquipWeapon");
				}
			}
			UpdateWeaponSelectImages();
		}
		if (type == "Down")
		{
			foreach (WeaponSelectImage curWeaponSelectImage2 in weaponSelectImageList)
			{
				curWeaponSelectImage2.SelectDown();
			}
			if (weaponIndex == weaponList.Count - 1)
			{
				EquipWeapon(weaponList[0]);
			}
			else
			{
				try
				{
					EquipWeapon(weaponList[weaponIndex + 1]);
				}
				catch
				{
					Debug.LogError("3 - weaponIndex: " + weaponIndex + " weaponList.Count: " + weaponList.Count);
					gc.audioHandler.Play(agent, "EquipWeapon");
				}
			}
			UpdateWeaponSelectImages();
		}
		weaponSelectText.text = equippedWeapon.invItemRealName;
		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.CycleWeapon();
		}
	}

	/// <summary>
	/// Waits for the swing to end, plus one more frame, before cycling.
	/// </summary>
	public IEnumerator CycleWeaponAfterAttack(string type)
	{
		do
		{
			yield return null;
		}
		while (agent.melee.attackAnimPlaying);
		yield return null;
		cycleWeapon(type);
	}

	/// <summary>
	/// After a pickup, decides whether to wield or wear the new item. Players do this only with
	/// autoEquipWeapons on, except for armour, which they always consider; NPCs always do. Toolbar
	/// items move up for local players and DummyAgent. A weapon is wielded only when the fist is
	/// out and no trait forbids it, and armour only when that armour slot is empty.
	/// </summary>
	public IEnumerator ChooseAfterPickup(InvItem newItem)
	{
		if (agent != null && (gc.sessionDataBig.autoEquipWeapons || agent.isPlayer == 0 || newItem.isArmor || newItem.isArmorHead))
		{
			if (newItem.goesInToolbar && ((agent.isPlayer > 0 && agent.localPlayer) || agent.name == "DummyAgent"))
			{
				for (int i = 0; i < playerInvSlots; i++)
				{
					if (InvItemList[i] == newItem)
					{
						MoveItemToToolbar(i);
						break;
					}
				}
			}
			if (newItem.isWeapon && equippedWeapon.invItemName == "Fist" && (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) && gc.loadComplete && ((newItem.itemType != "WeaponProjectile" || !agent.statusEffects.hasTrait("CantUseGuns") || newItem.Categories.Contains("NotRealWeapons")) && (!agent.statusEffects.hasTrait("CantUseWeapons") || newItem.Categories.Contains("NonViolent")) && !agent.statusEffects.hasTrait("CantUseWeapons2") && !agent.statusEffects.hasTrait("CantAttack") && !agent.statusEffects.hasTrait("AttacksOneDamage")) && ((!newItem.dontSelectNPC || agent.isPlayer != 0) && newItem.invItemCount > 0))
			{
				EquipWeapon(newItem);
			}
			else if (newItem.isArmor && equippedArmor == null && gc.loadComplete && (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) && (!newItem.dontSelectNPC || agent.isPlayer != 0))
			{
				EquipArmor(newItem);
			}
			else if (newItem.isArmorHead && equippedArmorHead == null && gc.loadComplete && (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) && (!newItem.dontSelectNPC || agent.isPlayer != 0))
			{
				EquipArmorHead(newItem);
			}
		}
		yield return null;
	}

	public void ChooseWeapon()
	{
		ChooseWeapon(false);
	}

	/// <summary>
	/// Picks the best usable weapon by hierarchy2 and equips it. A gun is preferred unless a player
	/// holds a melee weapon other than the fist, or the current weapon is NonViolent. Traits and a
	/// fist-fight challenge remove guns or melee weapons, and passing noGuns also bars violent
	/// melee weapons. Items with hierarchy2 0 are never chosen, because each pick must beat the
	/// previous best, which starts at 0.
	/// </summary>
	public void ChooseWeapon(bool noGuns)
	{
		if (agent.isPlayer > 0)
		{
			UpdateWeaponList();
		}
		InvItem bestRanged = null;
		InvItem bestMelee = null;
		float bestRangedDet = 0f;
		float bestMeleeDet = 0f;
		bool noMelee = false;
		bool bannedMelee = noGuns;
		bool bannedRanged = false;
		if (agent.statusEffects.hasTrait("CantUseGuns"))
		{
			noGuns = true;
		}
		if (agent.challengedToFight > 0)
		{
			noGuns = true;
		}
		if (agent.statusEffects.hasTrait("CantUseWeapons"))
		{
			bannedMelee = true;
			bannedRanged = true;
		}
		if (agent.statusEffects.hasTrait("CantUseWeapons2"))
		{
			noGuns = true;
			noMelee = true;
		}
		if (agent.statusEffects.hasTrait("CantAttack"))
		{
			noGuns = true;
			noMelee = true;
		}
		if (agent.statusEffects.hasTrait("AttacksOneDamage"))
		{
			noGuns = true;
			noMelee = true;
		}
		foreach (InvItem curItem in InvItemList)
		{
			// Players switch to a gun only when their last weapon was a gun.
			if (curItem.itemType == "WeaponProjectile" && curItem.hierarchy2 > bestRangedDet && (!noGuns || curItem.Categories.Contains("NotRealWeapons")) && (!bannedRanged || curItem.Categories.Contains("NonViolent")) && curItem.invItemCount > 0 && (!curItem.dontAutomaticallySelect || agent.isPlayer <= 0) && ((agent.isPlayer <= 0 || !(curItem.itemType != lastEquippedWeaponType)) && (!curItem.dontSelectNPC || agent.isPlayer != 0)))
			{
				bestRanged = curItem;
				bestRangedDet = curItem.hierarchy2;
			}
			if (curItem.itemType == "WeaponMelee" && curItem.hierarchy2 > bestMeleeDet && !noMelee && (!bannedMelee || curItem.Categories.Contains("NonViolent")) && curItem.invItemCount > 0 && (!curItem.dontAutomaticallySelect || agent.isPlayer <= 0) && (!curItem.dontSelectNPC || agent.isPlayer != 0))
			{
				bestMelee = curItem;
				bestMeleeDet = curItem.hierarchy2;
			}
		}
		if (bestRanged != null && (agent.isPlayer <= 0 || !(equippedWeapon.itemType == "WeaponMelee") || equippedWeapon == fist) && !equippedWeapon.Categories.Contains("NonViolent"))
		{
			EquipWeapon(bestRanged);
		}
		else if (bestMelee != null)
		{
			EquipWeapon(bestMelee);
		}
		else
		{
			// With no candidate, the fist is used.
			EquipWeapon(fist);
		}
	}

	public void ChooseArmor()
	{
		ChooseArmor("");
	}

	/// <summary>
	/// Wears the best body armour by hierarchy, unless an item named previousArmorName is found,
	/// which is taken at once. For example, armour rated 2 and 5 gives the 5, but passing the 2's
	/// name gives the 2.
	/// </summary>
	public void ChooseArmor(string previousArmorName)
	{
		InvItem bestDef = null;
		float bestDet = 0f;
		foreach (InvItem curItem in InvItemList)
		{
			if (curItem.invItemName == previousArmorName)
			{
				bestDef = curItem;
				break;
			}
			if (curItem.isArmor && curItem.hierarchy > bestDet && curItem.invItemCount > 0 && (!curItem.dontAutomaticallySelect || agent.isPlayer <= 0) && (!curItem.dontSelectNPC || agent.isPlayer != 0))
			{
				bestDef = curItem;
				bestDet = curItem.hierarchy;
			}
		}
		if (bestDef != null)
		{
			EquipArmor(bestDef);
		}
	}

	public void ChooseArmorHead()
	{
		ChooseArmorHead("");
	}

	/// <summary>
	/// The head version of ChooseArmor. A SlaveHelmet that is being worn is not replaced here.
	/// </summary>
	public void ChooseArmorHead(string previousArmorName)
	{
		InvItem bestDef = null;
		float bestDet = 0f;
		if (equippedArmorHead != null && equippedArmorHead.invItemName == "SlaveHelmet")
		{
			return;
		}
		foreach (InvItem curItem in InvItemList)
		{
			if (curItem.invItemName == previousArmorName)
			{
				bestDef = curItem;
				break;
			}
			if (curItem.isArmorHead && curItem.hierarchy > bestDet && curItem.invItemCount > 0 && (!curItem.dontAutomaticallySelect || agent.isPlayer <= 0) && (!curItem.dontSelectNPC || agent.isPlayer != 0))
			{
				bestDef = curItem;
				bestDet = curItem.hierarchy;
			}
		}
		if (bestDef != null)
		{
			EquipArmorHead(bestDef);
		}
	}

	/// <summary>
	/// Makes the agent heal itself. Oil-healing characters draw from an OilContainer. Others
	/// collect the food and health items their traits allow and use the one that heals the most
	/// without passing max health. Under the LowHealth challenge, if nothing fits, the item that
	/// overshoots the least is used instead. On a tie in score, a non-alcoholic item wins over an
	/// alcoholic one.
	/// </summary>
	public void ChooseHealthItem()
	{
		List<InvItem> validHealthItems = new List<InvItem>();
		foreach (InvItem curInvItem in InvItemList)
		{
			if (agent.statusEffects.hasTrait("OilRestoresHealth"))
			{
				if (!(curInvItem.invItemName == "OilContainer"))
				{
					continue;
				}
				// Oil heals 1.5 health per unit, or 3 with the stronger trait. For example, at 70
				// of 100 health and a rate of 1.5, it needs (int)(30 / 1.5) = 20 units. 50 units
				// heal fully and leave 30, while 10 units heal 15 and are used up.
				int healthLeftOff = (int)((float)agent.healthMax - agent.health);
				int bonusHealthInOil = curInvItem.invItemCount;
				float oilRestoreAmt = 1.5f;
				if (agent.statusEffects.hasTrait("OilRestoresMoreHealth") || agent.oma.superSpecialAbility)
				{
					oilRestoreAmt = 3f;
				}
				healthLeftOff = (int)((float)healthLeftOff / oilRestoreAmt);
				if (healthLeftOff <= 0)
				{
					return;
				}
				if (bonusHealthInOil > 0)
				{
					if (healthLeftOff >= bonusHealthInOil)
					{
						agent.statusEffects.ChangeHealth((float)bonusHealthInOil * oilRestoreAmt);
						curInvItem.invItemCount = 0;
					}
					else if (healthLeftOff < bonusHealthInOil)
					{
						agent.statusEffects.ChangeHealth(agent.healthMax);
						curInvItem.invItemCount -= healthLeftOff;
					}
					gc.audioHandler.Play(agent, "OilChangeHealth");
					gc.mainGUI.invInterface.DirtySlots();
				}
				return;
			}
			if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
			{
				if (curInvItem.invItemName == "BloodBag")
				{
					validHealthItems.Add(curInvItem);
				}
			}
			else if (!agent.statusEffects.hasTrait("CannibalizeRestoresHealth") || !curInvItem.Categories.Contains("Food"))
			{
				// Cannibals don't count food as healing here. Electronic agents skip food and
				// health items, and CantInteract agents use only food. Blood bags need the
				// MedicalProfessional trait, or the BloodRestoresHealth trait handled above.
				if (agent.electronic && (curInvItem.Categories.Contains("Food") || curInvItem.Categories.Contains("Health")))
				{
					continue;
				}
				if (agent.statusEffects.hasTrait("CantInteract") && curInvItem.itemType != "Food")
				{
					continue;
				}
				if (!(curInvItem.invItemName == "BloodBag") || agent.statusEffects.hasTrait("MedicalProfessional"))
				{
					if (curInvItem.itemType == "Food" || curInvItem.Categories.Contains("Health"))
					{
						validHealthItems.Add(curInvItem);
					}
				}
			}
		}
		InvItem bestItem = null;
		InvItem soonestItemToAct = null;
		int bestItemScore = 0;
		int soonestItemScore = 9999;
		if (!(agent.health != agent.healthMax))
		{
			return;
		}
		bool alcoholFound = false;
		// An agent with the Bartender big quest tries non-alcoholic items first. If any is found,
		// the general pass below is skipped.
		if (agent.bigQuest == "Bartender")
		{
			if (gc.challenges.Contains("LowHealth"))
			{
				foreach (InvItem curInvItem2 in validHealthItems)
				{
					if (!curInvItem2.Categories.Contains("Alcohol"))
					{
						int curItemScore = curInvItem2.itemFunctions.DetermineHealthChange(curInvItem2, agent);
						alcoholFound = true;
						if (agent.health <= (float)agent.healthMax - (float)curItemScore)
						{
							if (curItemScore > bestItemScore)
							{
								bestItem = curInvItem2;
								bestItemScore = curItemScore;
							}
						}
						else if (curItemScore < soonestItemScore)
						{
							soonestItemToAct = curInvItem2;
							soonestItemScore = curItemScore;
						}
					}
				}
			}
			else
			{
				foreach (InvItem curInvItem3 in validHealthItems)
				{
					if (!curInvItem3.Categories.Contains("Alcohol"))
					{
						int curItemScore2 = curInvItem3.itemFunctions.DetermineHealthChange(curInvItem3, agent);
						alcoholFound = true;
						if (agent.health <= (float)agent.healthMax - (float)curItemScore2 && curItemScore2 > bestItemScore)
						{
							bestItem = curInvItem3;
							bestItemScore = curItemScore2;
						}
					}
				}
			}
		}
		if (!alcoholFound)
		{
			if (gc.challenges.Contains("LowHealth"))
			{
				foreach (InvItem curInvItem4 in validHealthItems)
				{
					int curItemScore3 = curInvItem4.itemFunctions.DetermineHealthChange(curInvItem4, agent);
					bool skipThisItem = false;
					if (bestItemScore == curItemScore3 && bestItemScore != 0)
					{
						if (curInvItem4.Categories.Contains("Alcohol"))
						{
							skipThisItem = true;
						}
						if (bestItem != null && bestItem.Categories.Contains("Alcohol"))
						{
							bestItem = null;
							bestItemScore = 0;
						}
					}
					if (skipThisItem)
					{
						continue;
					}
					// Example: at health 60 of 100 with items healing 20, 30 and 50, the 30 is
					// best because 60 ≤ 70, while the 50 would pass max. Under LowHealth the 50
					// becomes the fallback if nothing else fits.
					if (agent.health <= (float)agent.healthMax - (float)curItemScore3)
					{
						if (curItemScore3 > bestItemScore)
						{
							bestItem = curInvItem4;
							bestItemScore = curItemScore3;
						}
					}
					else if (curItemScore3 < soonestItemScore)
					{
						soonestItemToAct = curInvItem4;
						soonestItemScore = curItemScore3;
					}
				}
			}
			else
			{
				foreach (InvItem curInvItem5 in validHealthItems)
				{
					int curItemScore4 = curInvItem5.itemFunctions.DetermineHealthChange(curInvItem5, agent);
					bool skipThisItem2 = false;
					if (bestItemScore == curItemScore4 && bestItemScore != 0)
					{
						if (curInvItem5.Categories.Contains("Alcohol"))
						{
							skipThisItem2 = true;
						}
						if (bestItem != null && bestItem.Categories.Contains("Alcohol"))
						{
							bestItem = null;
							bestItemScore = 0;
						}
					}
					if (!skipThisItem2 && agent.health <= (float)agent.healthMax - (float)curItemScore4 && curItemScore4 > bestItemScore)
					{
						bestItem = curInvItem5;
						bestItemScore = curItemScore4;
					}
				}
			}
		}
		if (bestItem != null)
		{
			gc.spawnerMain.SpawnStatusText(agent, "UseItem", bestItem.invItemName, "Item");
			bestItem.UseItem();
		}
		else if (soonestItemToAct != null)
		{
			gc.spawnerMain.SpawnStatusText(agent, "UseItem", soonestItemToAct.invItemName, "Item");
			soonestItemToAct.UseItem();
		}
	}

	/// <summary>
	/// Says InventoryFull with a CantDo sound for local players and NPCs; remote players' agents
	/// stay silent here.
	/// </summary>
	public void PlayerFullResponse(Agent myAgent)
	{
		if ((myAgent.localPlayer && myAgent.isPlayer != 0) || myAgent.isPlayer == 0)
		{
			myAgent.SayDialogue("InventoryFull");
			gc.audioHandler.Play(myAgent, "CantDo");
		}
	}

	/// <summary>
	/// Points money at the slot named Money, the last one if there are several, or at moneyEmpty.
	/// On the server it also records whether a pickpocket would find anything, using a test run of
	/// StealItem.
	/// </summary>
	public void MoneyCheck()
	{
		bool gotMoney = false;
		foreach (InvItem curInvItem in InvItemList)
		{
			if (curInvItem.invItemName == "Money")
			{
				money = curInvItem;
				gotMoney = true;
			}
		}
		if (!gotMoney)
		{
			money = moneyEmpty;
		}
		if (!(agent != null) || !gc.serverPlayer)
		{
			return;
		}
		if (StealItem(true, true) == null)
		{
			agent.objectMultAgent.emptyInventoryPickpocket = true;
		}
		else
		{
			agent.objectMultAgent.emptyInventoryPickpocket = false;
		}
	}

	/// <summary>
	/// Adds money a local player finds to the end-of-level stats, once per item. It counts only
	/// money that did not come from another player, meaning money with no holder or held by an NPC.
	/// Holding 500 or more money triggers the Businessman agent unlock.
	/// </summary>
	public void AddToMoneyCount(InvItem item)
	{
		if (!(agent != null) || item.addedToMoneyCount || !gc.loadComplete)
		{
			return;
		}
		bool addToStat = false;
		if (agent.isPlayer > 0)
		{
			if (item.agent == null)
			{
				addToStat = true;
			}
			else if (item.agent.isPlayer == 0)
			{
				addToStat = true;
			}
		}
		if (addToStat && agent.localPlayer)
		{
			gc.sessionData.endStats[agent.isPlayer].moneyFound += item.invItemCount;
			item.addedToMoneyCount = true;
		}
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			InvItem curItem = FindItem("Money");
			if (curItem != null && curItem.invItemCount >= 500)
			{
				gc.unlocks.DoUnlock("Businessman", "Agent");
			}
		}
	}

	/// <summary>
	/// Oil-healing characters carry OilContainer as a usable item tied to MechFilled; everyone else
	/// carries it as a weapon.
	/// </summary>
	public void SwitchOilContainer()
	{
		if (!(agent != null))
		{
			return;
		}
		for (int i = 0; i < InvItemList.Count; i++)
		{
			InvItem newItem = InvItemList[i];
			if (newItem.invItemName == "OilContainer")
			{
				if (agent.statusEffects.hasTrait("OilRestoresHealth"))
				{
					newItem.isWeapon = false;
					newItem.Categories.Add("Usable");
					newItem.cantDropSpecificCharacter = "MechFilled";
					newItem.characterExclusiveSpecificCharacter = "MechFilled";
				}
				else
				{
					newItem.isWeapon = true;
					newItem.Categories.Remove("Usable");
					newItem.cantDropSpecificCharacter = "";
					newItem.characterExclusiveSpecificCharacter = "";
				}
			}
		}
	}

	/// <summary>
	/// Checks the slots, then tempSlot, then failsafeItemList, matching by name.
	/// </summary>
	public bool HasItem(string itemName)
	{
		try
		{
			for (int j = 0; j < InvItemList.Count; j++)
			{
				if (InvItemList[j].invItemName == itemName)
				{
					return true;
				}
			}
		}
		catch
		{
			Debug.LogError("HasItem didn't work: " + InvItemList);
		}
		if (tempSlot.invItemName == itemName)
		{
			return true;
		}
		for (int i = 0; i < failsafeItemList.Count; i++)
		{
			if (failsafeItemList[i].invItemName == itemName)
			{
				return true;
			}
		}
		return false;
	}

	public InvItem FindItem(string itemName)
	{
		for (int j = 0; j < InvItemList.Count; j++)
		{
			if (InvItemList[j].invItemName == itemName)
			{
				return InvItemList[j];
			}
		}
		if (tempSlot.invItemName == itemName)
		{
			return tempSlot;
		}
		for (int i = 0; i < failsafeItemList.Count; i++)
		{
			if (failsafeItemList[i].invItemName == itemName)
			{
				return failsafeItemList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Matches the name plus contents. An item that has contents must hold every requested entry,
	/// while an item with no contents matches any request. tempSlot is checked by name only.
	/// </summary>
	public InvItem FindItem(string itemName, List<string> itemContents)
	{
		for (int k = 0; k < InvItemList.Count; k++)
		{
			bool contentsMatch = true;
			if (InvItemList[k].contents.Count > 0)
			{
				for (int i = 0; i < itemContents.Count; i++)
				{
					if (!InvItemList[k].contents.Contains(itemContents[i]))
					{
						contentsMatch = false;
					}
				}
			}
			if (InvItemList[k].invItemName == itemName && contentsMatch)
			{
				return InvItemList[k];
			}
		}
		if (tempSlot.invItemName == itemName)
		{
			return tempSlot;
		}
		return null;
	}

	public InvItem FindQuestItem()
	{
		foreach (InvItem curInvItem in InvItemList)
		{
			if (curInvItem.questItem)
			{
				return curInvItem;
			}
		}
		return null;
	}

	public bool HasWeapons()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].IsRealWeapon(agent))
			{
				return true;
			}
		}
		return false;
	}

	public void DropWeapons()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].IsRealWeapon(agent))
			{
				DropItem(i);
			}
		}
	}

	public bool HasDrugsAndAlcohol()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].Categories.Contains("Drugs") || InvItemList[i].Categories.Contains("Alcohol"))
			{
				return true;
			}
		}
		return false;
	}

	public bool HasNonStandardWeapons()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].Categories.Contains("NonStandardWeapons"))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sends every drug and alcohol item to the first ConfiscationCenter floor, or drops it at the
	/// agent when the level has none.
	/// </summary>
	public void TeleportDrugsAlcohol()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].Categories.Contains("Drugs") || InvItemList[i].Categories.Contains("Alcohol"))
			{
				Vector2 foundTeleportPoint = FindTeleportItemLocation();
				if (foundTeleportPoint != Vector2.zero)
				{
					DropItem(InvItemList[i], false, foundTeleportPoint);
				}
				else
				{
					DropItem(InvItemList[i]);
				}
			}
		}
	}

	public void TeleportNonStandardWeapons()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].Categories.Contains("NonStandardWeapons"))
			{
				Vector2 foundTeleportPoint = FindTeleportItemLocation();
				if (foundTeleportPoint != Vector2.zero)
				{
					DropItem(InvItemList[i], false, foundTeleportPoint);
				}
				else
				{
					DropItem(InvItemList[i]);
				}
			}
		}
	}

	/// <summary>
	/// Vector2.zero means no floor was found, the same value DropItem uses for no teleport.
	/// </summary>
	public Vector2 FindTeleportItemLocation()
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (!(gc.objectRealList[i].objectName == "EventTriggerFloor"))
			{
				continue;
			}
			EventTriggerFloor curFloor = (EventTriggerFloor)gc.objectRealList[i];
			if (curFloor.triggerType == "ConfiscationCenter")
			{
				return curFloor.tr.position;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Needs both the name and the exact count to match.
	/// </summary>
	public InvItem FindItemWithCount(string itemName, int itemCount)
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i].invItemName == itemName && InvItemList[i].invItemCount == itemCount)
			{
				return InvItemList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Queues a rebuild of the weapon wheel list for players; NPCs have none. While loading, the
	/// rebuild waits for the end of the frame, so several slot changes merge into one.
	/// </summary>
	public void UpdateWeaponList()
	{
		if (!(agent != null) || updatingWeaponList || agent.isPlayer <= 0)
		{
			return;
		}
		updatingWeaponList = true;
		StartCoroutine(UpdateWeaponList2());
	}

	/// <summary>
	/// Lists the fist, then each usable weapon name once, skipping empty weapons and any that
	/// DetermineIfCanUseWeapon rejects, then sorts with InvItem's own ordering.
	/// </summary>
	private IEnumerator UpdateWeaponList2()
	{
		if (!gc.loadComplete)
		{
			yield return new WaitForEndOfFrame();
		}
		updatingWeaponList = false;
		weaponList.Clear();
		weaponList.Add(fist);
		List<string> addedWeapons = new List<string>();
		foreach (InvItem invItem in InvItemList)
		{
			if (invItem.isWeapon && invItem.invItemCount > 0 && DetermineIfCanUseWeapon(invItem) && !addedWeapons.Contains(invItem.invItemName))
			{
				addedWeapons.Add(invItem.invItemName);
				weaponList.Add(invItem);
			}
		}
		weaponList.Sort();
		UpdateWeaponSelectImages();
	}

	/// <summary>
	/// Adds the item by name when there is room, and otherwise drops a new item at the agent.
	/// </summary>
	public void AddItemOrDrop(string itemName, int itemCount)
	{
		InvItem item = new InvItem();
		item.invItemName = itemName;
		item.invItemCount = itemCount;
		item.contents.Clear();
		item.SetupDetails(false);
		if (hasEmptySlotForItem(item))
		{
			AddItem(item);
		}
		else
		{
			DropNewItem(item);
		}
	}

	public void AddItemOrDrop(InvItem item)
	{
		AddItemOrDrop(item, 0);
	}

	public void AddItemOrDrop(InvItem item, int fromClientOrServer)
	{
		if (hasEmptySlotForItem(item))
		{
			AddItem(item, fromClientOrServer);
		}
		else
		{
			DropNewItem(item);
		}
	}

	public InvItem AddItem(InvItem item)
	{
		return AddItem(item, 0);
	}

	/// <summary>
	/// Re-adds an existing item as a copy that carries its name, count, contents, places, equip
	/// state, weapon fields, toolbar position, ammo cap and value.
	/// </summary>
	public InvItem AddItem(InvItem item, int fromClientOrServer)
	{
		return AddItem(item.invItemName, item.invItemCount, item.contents, item.chunks, item.sectors, -1, true, false, fromClientOrServer, item.itemNetID, item.equipped, item.itemType, item.isWeapon, item.tiedToItemCode, item.identifiedContents, item.specificChunk, item.specificSector, item.autoSortToolbarSlot, item.maxAmmo, item.itemValue, true);
	}

	public InvItem AddItem(InvItem item, int slotNum, bool puttingBack)
	{
		return AddItem(item.invItemName, item.invItemCount, item.contents, item.chunks, item.sectors, slotNum, true, puttingBack, 0, item.itemNetID, item.equipped, item.itemType, item.isWeapon, item.tiedToItemCode, item.identifiedContents, item.specificChunk, item.specificSector, item.autoSortToolbarSlot, item.maxAmmo, item.itemValue, true);
	}

	/// <summary>
	/// Creates a new item by name. The server numbers items from a shared counter, while a client
	/// picks a random ID from 10000 to 99999.
	/// </summary>
	public InvItem AddItem(string itemName, int itemCount)
	{
		int itemNetID = 0;
		if (gc.serverPlayer)
		{
			itemNetID = InvItem.totalInvItems++;
		}
		else if (!gc.serverPlayer)
		{
			itemNetID = UnityEngine.Random.Range(10000, 100000);
		}
		return AddItem(itemName, itemCount, null, null, null, -1, false, false, 0, itemNetID, false, "", false, 0, false, 0, 0, -1, 0, 0, false);
	}

	public void DontPlayPickupSounds(bool yesNo)
	{
		dontPlayPickupSound = yesNo;
		dontPlayPickupSound2 = yesNo;
	}

	/// <summary>
	/// The central add. It builds a fresh InvItem from the given fields, then stacks it onto a
	/// same-name stack or places it through AddItemAtEmptySlot or directly at slotNumber.
	/// Afterwards it refreshes the weapon list and money, updates flags, chooses equipment, plays
	/// sounds, starts recharges and syncs the network. Nuggets are not items: they go to the unlock
	/// counter and the call returns null. When the add merged into an existing stack, the returned
	/// object is the new one, not the stack kept in InvItemList.
	/// </summary>
	public InvItem AddItem(string itemName, int itemCount, List<string> contents, List<int> chunks, List<int> sectors, int slotNumber, bool notNew, bool puttingBack, int fromClientOrServer, int itemNetID, bool equipped, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, int autoSortToolbarSlot, int maxAmmo, int itemValue, bool itemAlreadyExists)
	{
		if (gc.mainGUI != null && gc.mainGUI.invInterface != null)
		{
			gc.mainGUI.invInterface.DirtySlots();
		}
		if (itemName == "Nugget")
		{
			gc.unlocks.AddNuggets(itemCount);
			if (gc.multiplayerMode && gc.serverPlayer)
			{
				gc.playerAgent.objectMult.CallRpcAddNuggets(itemCount);
			}
			return null;
		}
		InvItem newInvItem = new InvItem();
		newInvItem.invItemName = itemName;
		newInvItem.invItemCount = itemCount;
		if (contents != null)
		{
			newInvItem.contents = contents;
		}
		if (CompareTag("Agent"))
		{
			newInvItem.agent = agent;
		}
		else if (CompareTag("ObjectReal"))
		{
			newInvItem.objectReal = objectReal;
		}
		if (agent != null)
		{
			newInvItem.invInterface = agent.mainGUI.invInterface;
		}
		else if (objectReal != null)
		{
			newInvItem.invInterface = objectReal.mainGUI.invInterface;
		}
		newInvItem.ItemSetup(notNew);
		// A quest item with nowhere to go is parked in tempSlot and returned at once.
		if (QuestItemCheck(newInvItem.invItemName) && !hasEmptySlot())
		{
			tempSlot = newInvItem;
			if (gc.loadComplete && !justPlayedPickup && !agent.isDummy && !dontPlayPickupSound)
			{
				if (agent != null)
				{
					PlayPickupSound(agent, newInvItem);
				}
				else if (objectReal != null)
				{
					PlayPickupSound(objectReal, newInvItem);
				}
				StartCoroutine(JustPlayedPickupTimer());
			}
			if (agent != null && gc.multiplayerMode)
			{
				newInvItem.itemNetID = itemNetID;
				if (gc.serverPlayer && gc.loadComplete)
				{
					agent.objectMult.AddItem(newInvItem, fromClientOrServer);
				}
				else if (!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
				{
					agent.objectMult.AddItem(newInvItem, fromClientOrServer);
				}
			}
			return newInvItem;
		}
		// A carried maxAmmo can only raise the default, and a nonzero itemValue replaces it.
		if (maxAmmo > newInvItem.maxAmmo)
		{
			newInvItem.maxAmmo = maxAmmo;
		}
		if (itemValue != 0)
		{
			newInvItem.itemValue = itemValue;
		}
		bool itemAdded = false;
		bool itemAlreadyExists2 = false;
		InvItem changingItem = newInvItem;
		if ((newInvItem.stackable || newInvItem.stackableContents) && (!isSpecialInventory || !newInvItem.nonStackableInShop))
		{
			for (int i = 0; i < InvItemList.Count; i++)
			{
				if (!(InvItemList[i].invItemName == itemName))
				{
					continue;
				}
				itemAlreadyExists2 = false;
				int fullCount = 0;
				int fullCount2 = 0;
				if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
				{
					fullCount = InvItemList[i].invItemCount;
				}
				if (newInvItem.invItemCount > newInvItem.maxAmmo)
				{
					fullCount2 = newInvItem.invItemCount;
				}
				// Plain stackables add their count and places, plus new contents for keys,
				// keycards and combinations.
				if (newInvItem.stackable)
				{
					InvItemList[i].invItemCount += newInvItem.invItemCount;
					if (chunks != null)
					{
						for (int j = 0; j < chunks.Count; j++)
						{
							InvItemList[i].chunks.Add(chunks[j]);
						}
					}
					if (sectors != null)
					{
						for (int k = 0; k < sectors.Count; k++)
						{
							InvItemList[i].sectors.Add(sectors[k]);
						}
					}
					if (newInvItem.invItemName == "Key" || newInvItem.invItemName == "KeyCard" || newInvItem.invItemName == "SafeCombination")
					{
						foreach (string curContents in newInvItem.contents)
						{
							if (!InvItemList[i].contents.Contains(curContents))
							{
								InvItemList[i].contents.Add(curContents);
							}
						}
					}
					changingItem = InvItemList[i];
					itemAlreadyExists2 = true;
				}
				else if (newInvItem.stackableContents && (newInvItem.contents[0] == InvItemList[i].contents[0]))
				{
					InvItemList[i].invItemCount += newInvItem.invItemCount;
					if (chunks != null)
					{
						for (int j = 0; j < chunks.Count; j++)
						{
							InvItemList[i].chunks.Add(chunks[j]);
						}
					}
					if (sectors != null)
					{
						for (int k = 0; k < sectors.Count; k++)
						{
							InvItemList[i].sectors.Add(sectors[k]);
						}
					}
					changingItem = InvItemList[i];
					itemAlreadyExists2 = true;
				}
				// Weapon counts follow the same over-max rule as in AddItemAtEmptySlot.
				if (InvItemList[i].itemType == "WeaponProjectile" || InvItemList[i].itemType == "WeaponMelee")
				{
					if (fullCount > 0 && fullCount2 < fullCount)
					{
						InvItemList[i].invItemCount = fullCount;
					}
					else if (fullCount2 > 0)
					{
						InvItemList[i].invItemCount = fullCount2;
					}
					else
					{
						if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo)
						{
							InvItemList[i].invItemCount = InvItemList[i].maxAmmo;
						}
						if (InvItemList[i].invItemName != "WaterPistol")
						{
							foreach (string curContents2 in newInvItem.contents)
							{
								if (!InvItemList[i].contents.Contains(curContents2))
								{
									InvItemList[i].contents.Add(curContents2);
								}
							}
						}
					}
				}
				if (itemAlreadyExists2)
				{
					itemAdded = true;
					if (agent != null && agent.isPlayer > 0 && InvSlot.autoSort && !agent.worldSpaceGUI.openedUseOn)
					{
						StartCoroutine(EquipItemAnim(InvItemList[i]));
					}
					// When a target slot was given and differs from the stack's slot, the stack
					// moves there and its old slot is blanked.
					if (slotNumber != i && slotNumber != -1)
					{
						InvItemList[slotNumber] = InvItemList[i];
						DestroyItem(i, false);
					}
					break;
				}
			}
		}
		newInvItem.itemNetID = itemNetID;
		// itemAlreadyExists restores state the item had elsewhere, such as being equipped or
		// having identified contents.
		if (itemAlreadyExists)
		{
			newInvItem.equipped = equipped;
			newInvItem.itemType = itemType;
			newInvItem.isWeapon = isWeapon;
			newInvItem.tiedToItemCode = tiedToItemCode;
			newInvItem.identifiedContents = identifiedContents;
			newInvItem.specificChunk = specificChunk;
			newInvItem.specificSector = specificSector;
			if (chunks != null)
			{
				for (int j = 0; j < chunks.Count; j++)
				{
					newInvItem.chunks.Add(chunks[j]);
				}
			}
			if (sectors != null)
			{
				for (int k = 0; k < sectors.Count; k++)
				{
					newInvItem.sectors.Add(sectors[k]);
				}
			}
			if (newInvItem.invItemName == "Key" || newInvItem.invItemName == "KeyCard" || newInvItem.invItemName == "SafeCombination")
			{
				foreach (string curContents3 in newInvItem.contents)
				{
					if (!newInvItem.contents.Contains(curContents3))
					{
						newInvItem.contents.Add(curContents3);
					}
				}
			}
		}
		bool justAddedItem = false;
		// Runs whenever no merge happened. When slotNumber is set, the slot is overwritten
		// directly, skipping AddItemAtEmptySlot's bookkeeping.
		if (!newInvItem.stackable && !newInvItem.stackableContents || !itemAdded)
		{
			if (slotNumber == -1)
			{
				AddItemAtEmptySlot(newInvItem, true, puttingBack, fromClientOrServer, itemNetID);
				justAddedItem = true;
			}
			else
			{
				InvItemList[slotNumber] = newInvItem;
			}
		}
		UpdateWeaponList();
		MoneyCheck();
		// agent is set to null around AddToMoneyCount so the money counts as found rather than as
		// coming from a player, and is then restored.
		if (itemName == "Money" && agent != null)
		{
			newInvItem.agent = null;
			AddToMoneyCount(newInvItem);
			newInvItem.agent = agent;
		}
		if (itemName == "PropertyDeed")
		{
			hasPropertyDeed = true;
		}
		if (itemName == "OilContainer")
		{
			SwitchOilContainer();
		}
		if (gc.loadComplete && !puttingBack && !CompareTag("SpecialInvDatabase") && !itemAdded)
		{
			StartCoroutine(ChooseAfterPickup(changingItem));
		}
		if (agent != null)
		{
			bool stillLoading = false;
			if (gc.streamingWorld && !gc.streamingWorldController.StreamingLoaded(agent.startingChunk, agent.startingChunkReal))
			{
				stillLoading = true;
			}
			if (gc.loadComplete && !justPlayedPickup && !agent.isDummy && !dontPlayPickupSound && !stillLoading)
			{
				if (agent != null)
				{
					PlayPickupSound(agent, newInvItem);
				}
				else if (objectReal != null)
				{
					PlayPickupSound(objectReal, newInvItem);
				}
				StartCoroutine(JustPlayedPickupTimer());
			}
		}
		dontPlayPickupSound = false;
		if (newInvItem.rechargeAmount > 0 && newInvItem.invItemCount > 1)
		{
			RechargeItem(newInvItem, false);
		}
		if (newInvItem.rechargeAmountInverse > 0 && newInvItem.invItemCount < newInvItem.rechargeAmountInverse)
		{
			RechargeItemInverse(newInvItem, false);
		}
		// AddItemAtEmptySlot has already synced its own add, so only merges and direct slot writes
		// are sent from here.
		if (agent != null && !justAddedItem && gc.multiplayerMode)
		{
			if (gc.serverPlayer && gc.loadComplete)
			{
				agent.objectMult.AddItem(newInvItem, fromClientOrServer);
			}
			else if (!gc.serverPlayer && agent.localPlayer && gc.loadComplete && fromClientOrServer == 0)
			{
				agent.objectMult.AddItem(newInvItem, fromClientOrServer);
			}
		}
		return newInvItem;
	}
}
