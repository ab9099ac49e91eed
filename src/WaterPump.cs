/*
 * Lets an agent pour a syringe, cocktail or drug consumable into the pump so that its effects
 * spread into linked water. On Start the pump queues coroutines that wait for the level, or its
 * streaming chunk, to finish loading. One of them removes the pump when nearby water already holds
 * effects, and another links the pump to the waters of its starting chunk. Interaction runs
 * Interact, then the InsertItem button, then UseItemOnObject, which starts a timed operation.
 * FinishedOperating then consumes one item: the server spreads it into lake or lakeList, while
 * other players forward it through objectMult, and ObjectAction rebuilds the item from those
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterPump : ObjectReal
{
	/// <summary>
	/// When set, this is the only water that receives pollution; lakeList is used only while this
	/// is null.
	/// </summary>
	public Water lake;

	/// <summary>
	/// Shared by Awake and RecycleAwake, so fresh and pooled pumps start with the same flags and a
	/// damage threshold of 30.
	/// </summary>
	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.destroyIfBetweenWalls = true;
		this.pickUppable = true;
		this.damageThreshold = 30;
		this.customShadow = true;
	}

	/// <summary>
	/// Prepares the pump for reuse from the pool: it drops water links, disables the animator,
	/// restores the RealSprite child's position and scale, and stops pending load-wait coroutines
	/// so they cannot act on the recycled object.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.lake = null;
		this.lakeList.Clear();
		base.GetComponent<Animator>().enabled = false;
		this.objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		this.objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
		base.StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		base.StartCoroutine(this.RemoveIfNextToObject());
		// The poison-lake check runs only on the server and only for level theme 2.
		if (this.gc.levelTheme == 2 && this.gc.serverPlayer)
		{
			base.StartCoroutine(this.RemoveIfNearPoisonLake());
		}
		// flag marks a pump placed in a user-created chunk, which links to pools whatever the
		// theme.
		bool flag = false;
		if (this.startingChunkReal != null && this.startingChunkReal.userCreated)
		{
			flag = true;
		}
		if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5 || flag)
		{
			base.StartCoroutine(this.FindPools());
		}
	}

	/// <summary>
	/// Samples nine points, the pump position and its neighbours offset by 0.64 on each axis, and
	/// removes the pump if water at any point has at least one entry in effectContents.
	/// </summary>
	private IEnumerator RemoveIfNearPoisonLake()
	{
		// Both branches wait one frame at a time until the world is ready, because tile data read
		// earlier might not yet include water.
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		// Set after the first removal so that later points skip RemoveMe. Each test looks up its
		// tile twice, once for the null check and once for the count.
		bool hasDestroyed = false;
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y + 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y + 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y - 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y - 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y + 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y + 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		if (this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y - 0.64f)).waterReal != null && !hasDestroyed && this.gc.tileInfo.GetTileData(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y - 0.64f)).waterReal.effectContents.Count > 0)
		{
			this.RemoveMe();
			hasDestroyed = true;
		}
		yield break;
	}

	/// <summary>
	/// Links every water in gc.watersList whose startingChunk matches this pump's, or every water
	/// when gc.wasLevelEditingChunk is set, and gives each one a back-reference to this pump.
	/// </summary>
	private IEnumerator FindPools()
	{
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		for (int i = 0; i < this.gc.watersList.Count; i++)
		{
			if (this.gc.watersList[i].startingChunk == this.startingChunk || this.gc.wasLevelEditingChunk)
			{
				this.lakeList.Add(this.gc.watersList[i]);
				this.gc.watersList[i].waterPump = this;
			}
		}
		yield break;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// A broken pump shows nothing. Otherwise buttons appear only if some inventory item passes
		// playerHasUsableItem; if none does, the agent speaks a refusal line and the interaction
		// ends.
		if (!this.isBroken())
		{
			bool flag = false;
			for (int i = 0; i < this.interactingAgent.inventory.InvItemList.Count; i++)
			{
				if (this.playerHasUsableItem(this.interactingAgent.inventory.InvItemList[i]))
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				this.ShowObjectButtons();
			}
			else
			{
				this.interactingAgent.SayDialogue("CantUseAirConditioner");
				this.StopInteraction();
			}
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.buttons.Add("InsertItem");
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		// Any button other than InsertItem ends the interaction.
		if (buttonText == "InsertItem")
		{
			this.ShowUseOn("InsertItem");
		}
		else
		{
			this.StopInteraction();
		}
	}

	/// <summary>
	/// Rebuilds an item from the values FinishedOperating passes through objectMult.ObjectAction:
	/// myAction is the item name and extraString, when non-empty, becomes its single content entry.
	/// The item goes to lake, or to each entry of lakeList, and then the pump animates.
	/// noMoreObjectActions is reset afterwards, so it suppresses only one call.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = myAction;
			if (extraString != "" && extraString != null)
			{
				invItem.contents.Add(extraString);
			}
			invItem.SetupDetails(true);
			if (this.lake != null)
			{
				this.lake.SpreadPoisonStart(invItem, false, causerAgent);
			}
			else if (this.lakeList.Count > 0)
			{
				for (int i = 0; i < this.lakeList.Count; i++)
				{
					this.lakeList[i].SpreadPoisonStart(invItem, false, causerAgent);
				}
			}
			this.SpreadPoisonStart(invItem, false);
		}
		this.noMoreObjectActions = false;
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Uses the same item test as playerHasUsableItem. Only the Combine type starts the
		// 2-second operation, but true is returned for any matching item.
		if (item.invItemName == "Syringe" || item.invItemName == "Cocktail" || (item.itemType == "Consumable" && item.Categories.Contains("Drugs")))
		{
			if (combineType == "Combine")
			{
				base.StartCoroutine(this.Operating(this.interactingAgent, item, 2f, true, "PollutingWater"));
			}
			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		return myItem.invItemName == "Syringe" || myItem.invItemName == "Cocktail" || (myItem.itemType == "Consumable" && myItem.Categories.Contains("Drugs"));
	}

	public override void FinishedOperating()
	{
		// One unit is removed before anything else. The server then spreads the item directly,
		// while other players send its name, plus the first content entry for syringes and
		// cocktails, through objectMult.
		this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 1);
		if (this.operatingItem.invItemName == "ResurrectionShampoo" && this.operatingAgent.localPlayer)
		{
			this.gc.unlocks.DoUnlockEarly("PutResurrectionInWater", "Extra");
		}
		if (this.gc.serverPlayer)
		{
			if (this.lake != null)
			{
				this.lake.SpreadPoisonStart(this.operatingItem, false, this.operatingAgent);
			}
			else if (this.lakeList.Count > 0)
			{
				for (int i = 0; i < this.lakeList.Count; i++)
				{
					this.lakeList[i].SpreadPoisonStart(this.operatingItem, false, this.operatingAgent);
				}
				// Only on the lakeList path, a chunk-sized Water danger is spawned and moved to
				// the starting chunk's position; lakeList[0] exists because Count is above zero in
				// this branch.
				Danger danger = this.gc.spawnerMain.SpawnDanger(this.lakeList[0], "Water", "ChunkSize");
				danger.tr.position = this.startingChunkReal.transform.position;
				danger.curPosition = danger.tr.position;
			}
		}
		else if (this.operatingItem.invItemName.Contains("Syringe") || this.operatingItem.invItemName == "Cocktail")
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, this.operatingItem.invItemName, this.operatingItem.contents[0]);
		}
		else if (this.operatingItem.itemType == "Consumable" && this.operatingItem.Categories.Contains("Drugs"))
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, this.operatingItem.invItemName);
		}
		this.SpreadPoisonStart(this.operatingItem, false);
		this.gc.audioHandler.Play(this, "PolluteWater");
		this.StopInteraction();
	}

	/// <summary>
	/// Local visual only: plays the operating animation whenever an item is given.
	/// </summary>
	public void SpreadPoisonStart(InvItem item, bool doClean)
	{
		if (item != null)
		{
			this.PlayAnim("MachineOperate", this.interactingAgent);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit of at least damageThreshold (30) destroys the pump outright.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Waters linked by FindPools; they receive pollution only when lake is null.
	/// </summary>
	public List<Water> lakeList = new List<Water>();
}
