/*
 * Carries inventory changes for one networked agent between the host and clients, using UNet
 * Commands and ClientRpcs. Wrappers flatten an InvItem into parallel arrays of simple values. The
 * receiving method rebuilds the item with ReCreateItem before applying it to agent.inventory. A
 * wrapper sends a Command when it runs on a client and a ClientRpc when it runs on the host. Most
 * Rpc receivers skip the host and the owning local player, so the change lands only on the other
 * clients. Equips are batched to the end of the frame, and strength and accuracy changes on backup
 * agents are routed through the agent returned by GetFromBackupAgent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Rebuilds and adds the item on every client except the host. When fromClient is set, the
	/// client whose agent is localPlayer is also skipped. The item's agent and database links are
	/// set only after AddItemOrDrop has received it.
	/// </summary>
	[ClientRpc]
	public void RpcAddItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool fromClient, bool canHaveExtraAmmo)
	{
		if (!gc.serverPlayer && (!fromClient || !agent.localPlayer))
		{
			InvItem invItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
			Debug.Log(agent + " ADD ITEM " + invItem.invItemName + " (" + invItem.itemNetID + ")");
			agent.inventory.AddItemOrDrop(invItem, 2);
			invItem.agent = agent;
			invItem.database = agent.inventory;
		}
	}

	
	/// <summary>
	/// Flattens the item into three ten-slot arrays and asks the server to hand it to otherAgent.
	/// Contents, sectors and chunks may each hold at most ten entries, and unused slots stay null
	/// or zero. The full stack count is sent as both amountAfterDrop and itemCount, and notNew is
	/// always true.
	/// </summary>
	public void GiveItem(InvItem invItem, Agent otherAgent)
	{
		string[] array = new string[10];
		int[] array2 = new int[10];
		int[] array3 = new int[10];
		int num = 0;
		foreach (string content in invItem.contents)
		{
			array[num] = content;
			num++;
		}
		num = 0;
		foreach (int sector in invItem.sectors)
		{
			array2[num] = sector;
			num++;
		}
		num = 0;
		foreach (int chunk in invItem.chunks)
		{
			array3[num] = chunk;
			num++;
		}
		int itemCount = invItem.invItemCount;
		Debug.Log("CmdGiveItem (Client): " + invItem.itemNetID + " - " + invItem.invItemName + " - " + itemCount);
		// Chunks travel in array3 and sectors in array2, so chunks come before sectors here,
		// matching CmdGiveItem's parameter order.
		CmdGiveItem(itemCount, invItem.itemNetID, invItem.invItemName, invItem.invItemCount, array, array3, array2, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, otherAgent.objectNetID, invItem.canHaveExtraAmmo);
	}

	
	/// <summary>
	/// Server side: looks up the receiving agent by network ID and does nothing if it no longer
	/// resolves. Otherwise it rebuilds the item and lets this agent's inventory give it to that
	/// agent.
	/// </summary>
	[Command]
	public void CmdGiveItem(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, NetworkInstanceId otherAgentID, bool canHaveExtraAmmo)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
		if ((bool)gameObject)
		{
			Agent component = gameObject.GetComponent<Agent>();
			InvItem invItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
			Debug.Log("CmdGiveItem " + itemName);
			agent.inventory.GiveItem(invItem, component);
		}
	}

	
	/// <summary>
	/// Moves stoleItemCount of the item from this agent to otherAgent, sending a Command from a
	/// client or a ClientRpc from the host. The whole stack is serialized, and the receiver
	/// overwrites the copy's count with stoleItemCount.
	/// </summary>
	public void TakeItemFromPlayer(InvItem invItem, int stoleItemCount, Agent otherAgent)
	{
		string[] array = new string[10];
		int[] array2 = new int[10];
		int[] array3 = new int[10];
		int num = 0;
		foreach (string content in invItem.contents)
		{
			array[num] = content;
			num++;
		}
		num = 0;
		foreach (int sector in invItem.sectors)
		{
			array2[num] = sector;
			num++;
		}
		num = 0;
		foreach (int chunk in invItem.chunks)
		{
			array3[num] = chunk;
			num++;
		}
		int num2 = invItem.invItemCount;
		if (!gc.serverPlayer)
		{
			Debug.Log("CmdTakeItemFromPlayer: " + invItem.itemNetID + " - " + invItem.invItemName + " - " + num2);
			CmdTakeItemFromPlayer(num2, invItem.itemNetID, invItem.invItemName, invItem.invItemCount, array, array3, array2, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, otherAgent.objectNetID, stoleItemCount, invItem.canHaveExtraAmmo);
		}
		else
		{
			RpcTakeItemFromPlayer(num2, invItem.itemNetID, invItem.invItemName, invItem.invItemCount, array, array3, array2, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, otherAgent.objectNetID, stoleItemCount, invItem.canHaveExtraAmmo);
		}
	}

	
	[Command]
	public void CmdTakeItemFromPlayer(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, NetworkInstanceId otherAgentID, int stoleItemCount, bool canHaveExtraAmmo)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentID);
		if ((bool)otherAgentObject)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();
			InvItem stolenItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
			// Example: a stack of 5 with stoleItemCount 2 adds a copy with a count of 2 to
			// otherAgent. It then subtracts 2 from the first item here named itemName, leaving 3.
			stolenItem.invItemCount = stoleItemCount;
			stolenItem.ShowPickingUpText(otherAgent);
			otherAgent.inventory.AddItem(stolenItem);
			agent.inventory.SubtractFromItemCount(agent.inventory.FindItem(itemName), stoleItemCount);
			// Only non-player victims react: they are marked as being stolen from by this agent
			// and turned Hateful. The extra hate of 5 is added only when they were not Hateful
			// already, so repeated thefts do not stack it.
			if (otherAgent.isPlayer == 0)
			{
				otherAgent.SetStealingFromAgent(agent);
				if (otherAgent.relationships.GetRel(agent) != "Hateful")
				{
					otherAgent.relationships.SetRel(agent, "Hateful");
					otherAgent.relationships.AddRelHate(agent, 5);
				}
			}
		}
	}

	
	/// <summary>
	/// Failed steal: the victim reacts as in a successful theft but no item moves. Unlike the
	/// success path, there is no isPlayer check, so player agents react too.
	/// </summary>
	[Command]
	public void CmdTakeItemFromPlayerFail(NetworkInstanceId otherAgentID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
		if ((bool)gameObject)
		{
			Agent component = gameObject.GetComponent<Agent>();
			component.SetStealingFromAgent(agent);
			if (component.relationships.GetRel(agent) != "Hateful")
			{
				component.relationships.SetRel(agent, "Hateful");
				component.relationships.AddRelHate(agent, 5);
			}
		}
	}

	
	[ClientRpc]
	public void RpcTakeItemFromPlayer(int amountAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, NetworkInstanceId otherAgentID, int stoleItemCount, bool canHaveExtraAmmo)
	{
		// Non-host clients apply the full transfer and the victim's reaction.
		if (!gc.serverPlayer)
		{
			GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentID);
			if ((bool)otherAgentObject)
			{
				Agent otherAgent = otherAgentObject.GetComponent<Agent>();
				InvItem stolenItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
				stolenItem.invItemCount = stoleItemCount;
				stolenItem.ShowPickingUpText(otherAgent);
				otherAgent.inventory.AddItem(stolenItem);
				agent.inventory.SubtractFromItemCount(agent.inventory.FindItem(itemName), stoleItemCount);
				if (otherAgent.isPlayer == 0)
				{
					otherAgent.SetStealingFromAgent(agent);
					if (otherAgent.relationships.GetRel(agent) != "Hateful")
					{
						otherAgent.relationships.SetRel(agent, "Hateful");
						otherAgent.relationships.AddRelHate(agent, 5);
					}
				}
			}
		}
		else
		{
			// On the host this branch only rebuilds the item to show the pickup text over
			// otherAgent. No inventory or relationship change is made here.
			GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentID);
			if ((bool)otherAgentObject)
			{
				Agent otherAgent = otherAgentObject.GetComponent<Agent>();
				InvItem stolenItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
				stolenItem.invItemCount = stoleItemCount;
				stolenItem.ShowPickingUpText(otherAgent);
			}
		}
	}

	
	/// <summary>
	/// amountAfterDrop is the count that remains, computed before sending; for example, dropping 2
	/// from a stack of 5 sends 3. An amountToDrop of 0 is read by CmdDropItem as dropping the whole
	/// stack.
	/// </summary>
	public void DropItem(InvItem invItem, int amountToDrop, bool actionsAfterDrop, Vector2 teleportingItemLocation)
	{
		string[] array = new string[10];
		int[] array2 = new int[10];
		int[] array3 = new int[10];
		int num = 0;
		foreach (string content in invItem.contents)
		{
			array[num] = content;
			num++;
		}
		num = 0;
		foreach (int sector in invItem.sectors)
		{
			array2[num] = sector;
			num++;
		}
		num = 0;
		foreach (int chunk in invItem.chunks)
		{
			array3[num] = chunk;
			num++;
		}
		int num2 = invItem.invItemCount - amountToDrop;
		Debug.Log("CmdDropItem (Client): " + invItem.itemNetID + " - " + invItem.invItemName + " - " + amountToDrop + " - " + num2);
		CmdDropItem(amountToDrop, num2, actionsAfterDrop, invItem.itemNetID, invItem.invItemName, invItem.invItemCount, array, array3, array2, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, teleportingItemLocation, invItem.canHaveExtraAmmo);
	}

	
	[Command]
	public void CmdDropItem(int amountToDrop, int amountAfterDrop, bool actionsAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, Vector2 teleportingItemLocation, bool canHaveExtraAmmo)
	{
		InvItem invItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
		Item item = null;
		Debug.Log("CmdDropItem");
		// Zero means drop everything: the inventory entry with this itemNetID is destroyed, then
		// the rebuilt copy is dropped.
		if (amountToDrop == 0)
		{
			DestroyItem(itemNetID);
			item = agent.inventory.DropItem(invItem, actionsAfterDrop, teleportingItemLocation);
			Debug.Log("Item: " + itemNetID + " - " + item.itemName);
		}
		else
		{
			// Partial drop: the entry is removed only when nothing would remain. Dropping 5 from a
			// count of 5 gives 0, so the entry is destroyed before DropItemAmount runs. Dropping 2
			// leaves 3, and the entry stays.
			if (amountAfterDrop <= 0)
			{
				DestroyItem(itemNetID);
			}
			item = agent.inventory.DropItemAmount(invItem, amountToDrop, actionsAfterDrop, teleportingItemLocation);
			Debug.Log("Item: " + itemNetID + " - " + item.itemName + " - " + amountToDrop);
		}
	}

	
	/// <summary>
	/// Sends the whole item for the server to spill on the ground by the agent, using the same
	/// ten-slot flattening as GiveItem.
	/// </summary>
	public void SpillItem(InvItem invItem)
	{
		string[] array = new string[10];
		int[] array2 = new int[10];
		int[] array3 = new int[10];
		int num = 0;
		foreach (string content in invItem.contents)
		{
			array[num] = content;
			num++;
		}
		num = 0;
		foreach (int sector in invItem.sectors)
		{
			array2[num] = sector;
			num++;
		}
		num = 0;
		foreach (int chunk in invItem.chunks)
		{
			array3[num] = chunk;
			num++;
		}
		Debug.Log("CmdDropItem (Client): " + invItem.itemNetID + " - " + invItem.invItemName);
		CmdSpillItem(invItem.itemNetID, invItem.invItemName, invItem.invItemCount, array, array3, array2, invItem.slotNum, true, false, invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector, invItem.canHaveExtraAmmo);
	}

	
	/// <summary>
	/// Batches up to 25 items into one Command as parallel per-field arrays. Sectors and chunks use
	/// a stride of ten, so item i owns slots i*10 to i*10+9; for example, item 2 uses slots 20 to
	/// 29. Only the first three contents of each item are sent, in three separate string arrays.
	/// Slots past invItemList.Count keep their default values.
	/// </summary>
	public void SpillMultipleItems(List<InvItem> invItemList)
	{
		int[] array = new int[25];
		string[] array2 = new string[25];
		int[] array3 = new int[25];
		int[] array4 = new int[25];
		string[] array5 = new string[25];
		bool[] array6 = new bool[25];
		int[] array7 = new int[25];
		bool[] array8 = new bool[25];
		int[] array9 = new int[25];
		int[] array10 = new int[25];
		bool[] array11 = new bool[25];
		string[] array12 = new string[25];
		string[] array13 = new string[25];
		string[] array14 = new string[25];
		// 250 slots, which is 25 items times ten entries each.
		int[] array15 = new int[250];
		int[] array16 = new int[250];
		for (int i = 0; i < invItemList.Count; i++)
		{
			int num = 0;
			num = 0;
			foreach (int sector in invItemList[i].sectors)
			{
				array15[i * 10 + num] = sector;
				num++;
			}
			num = 0;
			foreach (int chunk in invItemList[i].chunks)
			{
				array16[i * 10 + num] = chunk;
				num++;
			}
			if (invItemList[i].contents.Count > 0)
			{
				array12[i] = invItemList[i].contents[0];
			}
			if (invItemList[i].contents.Count > 1)
			{
				array13[i] = invItemList[i].contents[1];
			}
			if (invItemList[i].contents.Count > 2)
			{
				array14[i] = invItemList[i].contents[2];
			}
			array[i] = invItemList[i].itemNetID;
			array2[i] = invItemList[i].invItemName;
			array3[i] = invItemList[i].invItemCount;
			array4[i] = invItemList[i].slotNum;
			array5[i] = invItemList[i].itemType;
			array6[i] = invItemList[i].isWeapon;
			array7[i] = invItemList[i].tiedToItemCode;
			array8[i] = invItemList[i].identifiedContents;
			array9[i] = invItemList[i].specificChunk;
			array10[i] = invItemList[i].specificSector;
			array11[i] = invItemList[i].canHaveExtraAmmo;
		}
		// The chunk array (array16) is passed before the sector array (array15), matching the
		// parameter order.
		CmdSpillMultipleItems(array, array2, array3, array12, array13, array14, array16, array15, array4, true, false, array5, array6, array7, array8, array9, array10, array11);
	}

	
	[Command]
	public void CmdSpillItem(int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector, bool canHaveExtraAmmo)
	{
		InvItem invItem = ReCreateItem(itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector, canHaveExtraAmmo);
		Debug.Log("CmdSpillItem " + itemName);
		// The inventory entry with this net ID is removed first and unconditionally, even when the
		// name check or CantDrop later stops the spawn.
		DestroyItem(itemNetID);
		Vector2 vector = agent.tr.position;
		// After a fall into a hole the current position is not used; a spot near
		// mostRecentLandPos2 is looked up instead.
		if (agent.FellInHole())
		{
			vector = gc.tileInfo.FindLocationNearLocation(agent.mostRecentLandPos2, null, 0.96f, 1.6f, false, false);
		}
		// Nothing spawns for an empty or null name, or when CantDrop holds for this agent. A
		// spawned item is made able to be picked up and records this agent as its source.
		if (invItem.invItemName != "" && invItem.invItemName != null && !invItem.CantDrop(agent))
		{
			Item item = gc.spawnerMain.SpillItem(vector, invItem);
			item.SetCantPickUp(false);
			item.source = agent;
		}
	}

	
	/// <summary>
	/// Loops over the full length of itemNetID, which is 25 when sent by SpillMultipleItems. Unused
	/// slots therefore arrive with null names and are filtered by the name check below. The
	/// ReCreateItem overload taking i gets the whole stride-ten chunk and sector arrays, while
	/// contents are rebuilt from the three per-item strings.
	/// </summary>
	[Command]
	public void CmdSpillMultipleItems(int[] itemNetID, string[] itemName, int[] itemCount, string[] contentsArray, string[] contentsArray2, string[] contentsArray3, int[] chunksArray, int[] sectorsArray, int[] slotNumber, bool notNew, bool puttingBack, string[] itemType, bool[] isWeapon, int[] tiedToItemCode, bool[] identifiedContents, int[] specificChunk, int[] specificSector, bool[] canHaveExtraAmmo)
	{
		for (int i = 0; i < itemNetID.Length; i++)
		{
			string[] contentsArray4 = new string[3] { contentsArray[i], contentsArray2[i], contentsArray3[i] };
			InvItem invItem = ReCreateItem(i, itemNetID[i], itemName[i], itemCount[i], contentsArray4, chunksArray, sectorsArray, slotNumber[i], notNew, puttingBack, itemType[i], isWeapon[i], tiedToItemCode[i], identifiedContents[i], specificChunk[i], specificSector[i], canHaveExtraAmmo[i]);
			DestroyItem(itemNetID[i]);
			Vector2 vector = agent.tr.position;
			if (agent.FellInHole())
			{
				vector = gc.tileInfo.FindLocationNearLocation(agent.mostRecentLandPos2, null, 0.96f, 1.6f, false, false);
			}
			if (invItem.invItemName != "" && invItem.invItemName != null && !invItem.CantDrop(agent))
			{
				Item item = gc.spawnerMain.SpillItem(vector, invItem);
				item.SetCantPickUp(false);
				item.source = agent;
				// Only batched spills mark their spawned items with dontStealFromGround.
				item.dontStealFromGround = true;
			}
		}
	}

	
	/// <summary>
	/// Does nothing in single player. The host broadcasts the removal, and a client sends it to the
	/// server only for its local player's agent.
	/// </summary>
	public void DestroyInvItem(InvItem myItem)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			RpcDestroyInvItem(myItem.itemNetID);
		}
		else if (agent.localPlayer)
		{
			CmdDestroyInvItem(myItem.itemNetID);
		}
	}

	/// <summary>
	/// Removes only the first inventory entry whose itemNetID matches, then stops. A missing
	/// inventory or list, or no match, leaves everything unchanged.
	/// </summary>
	public void DestroyItem(int itemNetID)
	{
		if (!(agent.inventory != null) || agent.inventory.InvItemList == null)
		{
			return;
		}
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID)
			{
				agent.inventory.DestroyItem(agent.inventory.InvItemList[i]);
				break;
			}
		}
	}

	
	[Command]
	public void CmdDestroyInvItem(int itemNetID)
	{
		DestroyItem(itemNetID);
	}

	
	[ClientRpc]
	public void RpcDestroyInvItem(int itemNetID)
	{
		// Skipped on the host and on the owning client.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			DestroyItem(itemNetID);
		}
	}

	
	/// <summary>
	/// Same routing as DestroyInvItem, but the receivers match by name instead of net ID.
	/// </summary>
	public void DestroyInvItemByName(InvItem myItem)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			RpcDestroyInvItemByName(myItem.invItemName);
		}
		else if (agent.localPlayer)
		{
			CmdDestroyInvItemByName(myItem.invItemName);
		}
	}

	
	[Command]
	public void CmdDestroyInvItemByName(string invItemName)
	{
		// flag ensures only the first entry with this name is destroyed; later duplicates are kept
		// even though the loop keeps running.
		bool flag = false;
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			InvItem invItem = agent.inventory.InvItemList[i];
			if (invItem.invItemName == invItemName && !flag)
			{
				flag = true;
				agent.inventory.DestroyItem(invItem);
			}
		}
	}

	
	[ClientRpc]
	public void RpcDestroyInvItemByName(string invItemName)
	{
		// The host does not apply the Rpc.
		if (gc.serverPlayer)
		{
			return;
		}
		bool flag = false;
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			InvItem invItem = agent.inventory.InvItemList[i];
			if (invItem.invItemName == invItemName && !flag)
			{
				flag = true;
				agent.inventory.DestroyItem(invItem);
			}
		}
	}

	
	/// <summary>
	/// Equip requests are collected per frame. The first call in a frame, seen while all three
	/// pending slots are null, starts EquipItemB; later calls overwrite the pending slot of their
	/// category, so only the last weapon, armor and head armor are sent. equipSfx is shared, so the
	/// last call's sound choice applies to the whole batch. Sound is forced off until loading is
	/// complete.
	/// </summary>
	public void EquipItem(InvItem invItem, bool sfx)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		equipSfx = sfx;
		if (!gc.loadComplete)
		{
			equipSfx = false;
		}
		// This check runs before the slot is filled, so an item of none of the three categories
		// still starts the coroutine but leaves nothing pending.
		if (endOfFrameWeapon == null && endOfFrameArmor == null && endOfFrameArmorHead == null)
		{
			StartCoroutine(EquipItemB());
		}
		if (invItem.isWeapon)
		{
			endOfFrameWeapon = invItem;
		}
		else if (invItem.isArmor)
		{
			endOfFrameArmor = invItem;
		}
		else if (invItem.isArmorHead)
		{
			endOfFrameArmorHead = invItem;
		}
	}

	
	/// <summary>
	/// Waits for the end of the frame, then sends the weapon, the armor and the head armor in that
	/// order. It clears the slots afterwards, so the next EquipItem call starts a new batch.
	/// </summary>
	private IEnumerator EquipItemB()
	{
		yield return new WaitForEndOfFrame();
		if (endOfFrameWeapon != null)
		{
			EquipItemC(endOfFrameWeapon);
		}
		if (endOfFrameArmor != null)
		{
			EquipItemC(endOfFrameArmor);
		}
		if (endOfFrameArmorHead != null)
		{
			EquipItemC(endOfFrameArmorHead);
		}
		endOfFrameWeapon = null;
		endOfFrameArmor = null;
		endOfFrameArmorHead = null;
	}

	
	/// <summary>
	/// TossItem is never sent by this path. Items without contents send only their name. Otherwise
	/// up to ten content strings are copied into a fixed array, and the remaining slots stay null.
	/// </summary>
	public void EquipItemC(InvItem invItem)
	{
		if (invItem.invItemName == "TossItem")
		{
			return;
		}
		if (invItem.contents.Count == 0)
		{
			if (gc.serverPlayer)
			{
				// The host broadcasts for its own agent at any time, but for other agents only
				// after loading is complete.
				if (agent.localPlayer || gc.loadComplete)
				{
					RpcEquipItem(invItem.invItemName, equipSfx);
				}
			}
			else if (agent.localPlayer)
			{
				CmdEquipItem(invItem.invItemName, equipSfx);
			}
			return;
		}
		string[] array = new string[10];
		int num = 0;
		foreach (string content in invItem.contents)
		{
			array[num] = content;
			num++;
		}
		if (gc.serverPlayer)
		{
			RpcEquipItemWithContent(invItem.invItemName, array, equipSfx);
		}
		else if (agent.localPlayer)
		{
			Debug.Log("CmdEquipItemWithContents " + invItem.invItemName + " - " + agent);
			CmdEquipItemWithContent(invItem.invItemName, array, equipSfx);
		}
	}

	/// <summary>
	/// Builds a fresh copy from the name rather than using an inventory entry, with a count of
	/// 1000. Null and empty content entries, such as unused slots of the ten-slot array, are
	/// dropped before SetupDetails runs.
	/// </summary>
	public void EquipItem2(string itemName, string[] itemContent, string spriteName, NetworkInstanceId hoistingObjectID, bool sfx)
	{
		InvItem invItem = new InvItem();
		invItem.invItemName = itemName;
		invItem.invItemCount = 1000;
		if (itemContent != null)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < itemContent.Length; i++)
			{
				if (itemContent[i] != "" && itemContent[i] != null)
				{
					list.Add(itemContent[i]);
				}
			}
			invItem.contents = list;
		}
		invItem.SetupDetails(false);
		// The sprite override is applied after SetupDetails, so it takes precedence over anything
		// that call sets.
		if (spriteName != null && spriteName != "")
		{
			invItem.spriteName = spriteName;
		}
		// A valid hoisting ID puts the agent into the hoisting state with the found object. An ID
		// that no longer resolves is ignored.
		if (hoistingObjectID != NetworkInstanceId.Invalid)
		{
			GameObject gameObject = NetworkServer.FindLocalObject(hoistingObjectID);
			if ((bool)gameObject)
			{
				agent.hoistingObject = gameObject.GetComponent<ObjectReal>();
				agent.isHoisting = true;
			}
		}
		// WaterPistol is forced to be a projectile weapon with a count of 100, whatever
		// SetupDetails decided.
		if (invItem.invItemName == "WaterPistol")
		{
			invItem.itemType = "WeaponProjectile";
			invItem.isWeapon = true;
			invItem.invItemCount = 100;
		}
		// Only one slot is equipped: weapon takes precedence over armor, and armor over head
		// armor.
		if (invItem.isWeapon)
		{
			agent.inventory.EquipWeapon(invItem, sfx);
		}
		else if (invItem.isArmor)
		{
			agent.inventory.EquipArmor(invItem, sfx);
		}
		else if (invItem.isArmorHead)
		{
			agent.inventory.EquipArmorHead(invItem, sfx);
		}
	}

	
	/// <summary>
	/// Applies melee depletion on the server to the agent named by agentID, which need not be this
	/// object's agent. An ID that does not resolve is ignored.
	/// </summary>
	[Command]
	public void CmdDepleteMelee(NetworkInstanceId agentID, int amount)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if ((bool)gameObject)
		{
			Agent component = gameObject.GetComponent<Agent>();
			component.inventory.DepleteMelee(amount);
		}
	}

	/// <summary>
	/// Resends the equipped weapon of every other player agent, through that agent's own objectMult
	/// and without sound. Weapons without contents are skipped. The local variable agent shadows
	/// the field, hence the comparison with this.agent.
	/// </summary>
	public void LoadEquippedWeaponContent()
	{
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent agent = gc.playerAgentList[i];
			if (!(agent == this.agent) && agent.inventory.equippedWeapon != null && agent.inventory.equippedWeapon.contents.Count > 0)
			{
				string[] array = new string[10];
				int num = 0;
				foreach (string content in agent.inventory.equippedWeapon.contents)
				{
					array[num] = content;
					num++;
				}
				agent.objectMult.RpcEquipItemWithContent(agent.inventory.equippedWeapon.invItemName, array, false);
			}
		}
	}

	
	[Command]
	public void CmdEquipItem(string itemName, bool sfx)
	{
		// Server side of a name-only equip: no contents, no sprite override and no hoisted object.
		EquipItem2(itemName, null, "", NetworkInstanceId.Invalid, sfx);
	}

	
	[ClientRpc]
	public void RpcEquipItem(string itemName, bool sfx)
	{
		// Skipped on the host and on the owning client.
		if (!gc.serverPlayer && !base.isLocalPlayer)
		{
			EquipItem2(itemName, null, "", NetworkInstanceId.Invalid, sfx);
		}
	}

	
	[Command]
	public void CmdEquipItemWithContent(string itemName, string[] itemContent, bool sfx)
	{
		EquipItem2(itemName, itemContent, "", NetworkInstanceId.Invalid, sfx);
	}

	[ClientRpc]
	public void RpcEquipItemWithContent(string itemName, string[] itemContent, bool sfx)
	{
		if (!gc.serverPlayer && !base.isLocalPlayer)
		{
			EquipItem2(itemName, itemContent, "", NetworkInstanceId.Invalid, sfx);
		}
	}

	
	/// <summary>
	/// Toss items always equip with sound and may carry a sprite override and a hoisted object.
	/// </summary>
	[Command]
	public void CmdEquipTossItem(string itemName, string spriteName, NetworkInstanceId hoistingObjectID)
	{
		EquipItem2(itemName, null, spriteName, hoistingObjectID, true);
	}

	
	[ClientRpc]
	public void RpcEquipTossItem(string itemName, string spriteName, NetworkInstanceId hoistingObjectID)
	{
		if (!gc.serverPlayer && !base.isLocalPlayer)
		{
			EquipItem2(itemName, null, spriteName, hoistingObjectID, true);
		}
	}

	
	/// <summary>
	/// Only armor and head armor are unequipped over the network; any other item sends nothing.
	/// </summary>
	public void UnequipItem(InvItem invItem)
	{
		if (gc.serverPlayer)
		{
			if (invItem.isArmor)
			{
				RpcUnequipArmor();
			}
			else if (invItem.isArmorHead)
			{
				RpcUnequipArmorHead();
			}
		}
		else if (agent.localPlayer)
		{
			if (invItem.isArmor)
			{
				CmdUnequipArmor();
			}
			else if (invItem.isArmorHead)
			{
				CmdUnequipArmorHead();
			}
		}
	}

	
	[Command]
	public void CmdUnequipArmor()
	{
		agent.inventory.UnequipArmor();
	}

	
	[ClientRpc]
	public void RpcUnequipArmor()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.inventory.UnequipArmor();
		}
	}

	
	[Command]
	public void CmdUnequipArmorHead()
	{
		agent.inventory.UnequipArmorHead();
	}

	
	[ClientRpc]
	public void RpcUnequipArmorHead()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.inventory.UnequipArmorHead();
		}
	}

	
	[ClientRpc]
	public void RpcIdentifySyringe(string myEffect)
	{
		// Only the client that owns this agent identifies the syringe effect.
		if (agent.localPlayer)
		{
			agent.statusEffects.IdentifySyringe(myEffect);
		}
	}

	/// <summary>
	/// Same gating as EquipItemC: the host broadcasts for other agents only after loading, and a
	/// client sends only for its local player.
	/// </summary>
	public void HideGun()
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				if (agent.localPlayer || gc.loadComplete)
				{
					RpcHideGun();
				}
			}
			else if (agent.localPlayer)
			{
				CmdHideGun();
			}
		}
	}

	
	[Command]
	public void CmdHideGun()
	{
		agent.gun.HideGun();
	}

	
	[ClientRpc]
	public void RpcHideGun()
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.gun.HideGun();
		}
	}

	
	[ClientRpc]
	public void RpcFillWaterPistol(string myStatusEffect)
	{
		// Runs only on the owning client, and only when the WaterPistol found by name is not
		// currently flagged as a weapon.
		if (agent.localPlayer)
		{
			InvItem invItem = agent.inventory.FindItem("WaterPistol");
			if (invItem != null && !invItem.isWeapon)
			{
				invItem.itemFunctions.AddToWaterPistol(invItem, agent, myStatusEffect, true, true);
			}
		}
	}

	
	[ClientRpc]
	public void RpcDestroyExtraLight()
	{
		// Every non-host client destroys its own copy of the agent's extra light, if one exists.
		if (!gc.serverPlayer && agent.extraLight != null)
		{
			Object.Destroy(agent.extraLight);
		}
	}

	/// <summary>
	/// A backup agent forwards the change through the agent from GetFromBackupAgent, using that
	/// agent's backup Rpc or Command. Any exception there is swallowed and the change is dropped.
	/// Otherwise the host broadcasts RpcSetStrength without changing its own agent here, and a
	/// client asks the server through CmdSetStrength.
	/// </summary>
	public void SetStrength(int strengthNum)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (agent.isBackup)
		{
			try
			{
				Agent fromBackupAgent = GetFromBackupAgent();
				if (gc.serverPlayer)
				{
					fromBackupAgent.objectMult.RpcSetStrengthBackup(strengthNum);
				}
				else
				{
					fromBackupAgent.objectMult.CmdSetStrengthBackup(strengthNum);
				}
				return;
			}
			catch
			{
				return;
			}
		}
		if (gc.serverPlayer)
		{
			RpcSetStrength(strengthNum);
		}
		else
		{
			CmdSetStrength(strengthNum);
		}
	}

	
	[ClientRpc]
	public void RpcSetStrength(int strengthNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetStrength(strengthNum);
		}
	}

	
	[Command]
	public void CmdSetStrength(int strengthNum)
	{
		// Applies the change on the server, then relays it to the other clients. The Rpc skips the
		// host and the owning client.
		agent.SetStrength(strengthNum);
		RpcSetStrength(strengthNum);
	}

	
	[ClientRpc]
	public void RpcSetStrengthBackup(int strengthNum)
	{
		// Applies the change to GetBackupAgent() on non-host clients that do not own this agent.
		// Exceptions are ignored.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			try
			{
				GetBackupAgent().SetStrength(strengthNum);
			}
			catch
			{
			}
		}
	}

	
	[Command]
	public void CmdSetStrengthBackup(int strengthNum)
	{
		// The relay Rpc goes out only if the server-side change succeeded, because both calls
		// share one try block.
		try
		{
			GetBackupAgent().SetStrength(strengthNum);
			RpcSetStrengthBackup(strengthNum);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same routing as SetStrength, applied to accuracy.
	/// </summary>
	public void SetAccuracy(int accuracyNum)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (agent.isBackup)
		{
			try
			{
				Agent fromBackupAgent = GetFromBackupAgent();
				if (gc.serverPlayer)
				{
					fromBackupAgent.objectMult.RpcSetAccuracyBackup(accuracyNum);
				}
				else
				{
					fromBackupAgent.objectMult.CmdSetAccuracyBackup(accuracyNum);
				}
				return;
			}
			catch
			{
				return;
			}
		}
		if (gc.serverPlayer)
		{
			RpcSetAccuracy(accuracyNum);
		}
		else
		{
			CmdSetAccuracy(accuracyNum);
		}
	}

	
	[ClientRpc]
	public void RpcSetAccuracy(int accuracyNum)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			agent.SetAccuracy(accuracyNum);
		}
	}
}
