/*
 * A lockable loot crate that stays shut until an agent holding a crowbar spends 30 of its count to
 * pry it open, after which it shows as a chest and grants a treasure bonus. Its supply kind and
 * lock flag live in the shared object fields (ora), and a non-server player who unlocks it
 * forwards an "Unlock" object action. When a supply kind is set, the server fills the inventory
 * with a seeded random pick. For "Scientist" crates, that pick is also written to the linked
 * scientist's quest target. A crate with no supply kind starts RemoveUseObjectIfNoQuest instead.
 */
using System.Collections;

public class Crate : ObjectReal
{
	public Agent scientistForBigQuest;

	/// <summary>
	/// Reads objectString1 but writes through NetworkobjectString1; an empty string means the crate
	/// carries no supplies.
	/// </summary>
	public string supplyCrate
	{
		get
		{
			return this.ora.objectString1;
		}
		set
		{
			this.ora.NetworkobjectString1 = value;
		}
	}

	public bool locked
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	/// <summary>
	/// Shared by Awake and RecycleAwake so a fresh crate and a recycled one get the same defaults,
	/// including starting locked.
	/// </summary>
	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.chestMoneyTier = 1;
		this.chestReal = true;
		this.damageThreshold = 15;
		this.destroyableForQuest = true;
		this.pickUppable = false;
		this.customShadow = true;
		this.locked = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Writes only when the value differs, so the networked setter is not called needlessly on
		// reset.
		if (this.supplyCrate != string.Empty)
		{
			this.supplyCrate = string.Empty;
		}
		if (!this.locked)
		{
			this.locked = true;
		}
		// Drops the quest link so a recycled crate cannot fill or update a scientist from a
		// previous use.
		this.scientistForBigQuest = null;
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
		if (this.supplyCrate == string.Empty)
		{
			base.StartCoroutine(this.RemoveUseObjectIfNoQuest());
		}
		else
		{
			this.noOwnCheck = true;
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// A locked crate offers its object buttons; an unlocked one opens straight away with the
		// treasure bonus.
		if (this.locked)
		{
			this.ShowObjectButtons();
		}
		else
		{
			this.ShowChest();
			this.TreasureBonus(this.interactingAgent);
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// The crowbar button is added only while the crate is not flashing. Its extra text shows
		// the crowbar count and cost, e.g. " (90) -30".
		if (this.interactingAgent.inventory.HasItem("Crowbar"))
		{
			if (!this.startedFlashing)
			{
				this.buttons.Add("UseCrowbar");
				this.buttonsExtra.Add(string.Concat(new object[]
				{
					" (",
					this.interactingAgent.inventory.FindItem("Crowbar").invItemCount,
					") -30"
				}));
			}
		}
		else
		{
			this.interactingAgent.SayDialogue("CantOpenDoor");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "UseCrowbar")
		{
			// Starts the 2f "Opening" operation with the crowbar; FinishedOperating below handles
			// its completion.
			base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Crowbar"), 2f, true, "Opening"));
		}
		else
		{
			this.StopInteraction();
		}
	}

	public override void FinishedOperating()
	{
		string invItemName = this.operatingItem.invItemName;
		if (invItemName == "Crowbar")
		{
			// Costs 30 of the crowbar's count, e.g. 90 becomes 60, before the crate unlocks and
			// opens.
			this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 30);
			this.UnlockCrate();
			this.ShowChest();
		}
	}

	public void UnlockCrate()
	{
		this.locked = false;
		// The local lock flag is set either way; a non-server player also sends "Unlock" through
		// objectMult.
		if (!this.gc.serverPlayer)
		{
			this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Unlock");
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// noMoreObjectActions suppresses a single incoming action and is then cleared, so the next
		// action is handled again.
		if (!this.noMoreObjectActions && myAction == "Unlock")
		{
			this.UnlockCrate();
		}
		this.noMoreObjectActions = false;
	}

	public void AddSuppliesLate()
	{
		base.StartCoroutine(this.AddSuppliesLate2());
	}

	private IEnumerator AddSuppliesLate2()
	{
		// Waits a frame at a time until the inventory database exists, since AddSupplies writes
		// into it.
		while (this.objectInvDatabase == null)
		{
			yield return null;
		}
		this.AddSupplies();
		yield break;
	}

	public void AddSupplies()
	{
		if (this.gc.serverPlayer)
		{
			if (this.supplyCrate == "Soldier")
			{
				ArrayList arrayList = new ArrayList();
				ArrayList arrayList2 = new ArrayList();
				arrayList.Add("FirstAidKit");
				arrayList.Add("MachineGun");
				arrayList.Add("Grenade");
				arrayList.Add("RocketLauncher");
				arrayList.Add("Sledgehammer");
				arrayList.Add("BulletproofVest");
				arrayList.Add("LandMine");
				arrayList.Add("TimeBomb");
				int num = arrayList.Count;
				// The seed sums the level seed, the endless level number and the object's id, so a
				// given crate on a given level always gets the same picks. Streaming worlds use
				// the chunk object id instead.
				if (this.gc.streamingWorld)
				{
					UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
				}
				else
				{
					UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
				}
				// Starting from 8 entries, the loop runs while more than 5 remain, so it moves
				// exactly 3 distinct items into arrayList2.
				while (arrayList.Count > num - 3)
				{
					int index = UnityEngine.Random.Range(0, arrayList.Count);
					arrayList2.Add(arrayList[index]);
					arrayList.RemoveAt(index);
				}
				for (int i = 0; i < arrayList2.Count; i++)
				{
					InvItem invItem = new InvItem();
					invItem.invItemName = (string)arrayList2[i];
					invItem.SetupDetails(false);
					string text = (string)arrayList2[i];
					// Grenades and land mines come as 8, first aid kits and time bombs as 1, and
					// the rest use the item's initCount.
					switch (text)
					{
					case "FirstAidKit":
						invItem.invItemCount = 1;
						break;
					case "MachineGun":
						invItem.invItemCount = invItem.initCount;
						break;
					case "Grenade":
						invItem.invItemCount = 8;
						break;
					case "RocketLauncher":
						invItem.invItemCount = invItem.initCount;
						break;
					case "Sledgehammer":
						invItem.invItemCount = invItem.initCount;
						break;
					case "BulletproofVest":
						invItem.invItemCount = invItem.initCount;
						break;
					case "LandMine":
						invItem.invItemCount = 8;
						break;
					case "TimeBomb":
						invItem.invItemCount = 1;
						break;
					}
					this.objectInvDatabase.AddItem(invItem);
				}
			}
			else if (this.supplyCrate == "Bartender")
			{
				InvItem invItem2 = new InvItem();
				invItem2.invItemName = "CyanidePill";
				invItem2.SetupDetails(false);
				invItem2.invItemCount = 1;
				this.objectInvDatabase.AddItem(invItem2);
			}
			else if (this.supplyCrate == "Scientist")
			{
				if (this.gc.streamingWorld)
				{
					UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
				}
				else
				{
					UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + this.gc.sessionDataBig.curLevelEndless + this.objectRealID);
				}
				// Reseeded the same way as the soldier branch; "Syringe" makes up eight of the
				// twelve listed choices.
				string text2 = this.gc.Choose<string>("Syringe", "Syringe", new string[]
				{
					"Syringe",
					"Syringe",
					"Syringe",
					"Syringe",
					"Syringe",
					"Syringe",
					"Giantizer",
					"Shrinker",
					"RagePoison",
					"ElectroPill"
				});
				InvItem invItem3 = new InvItem();
				if (text2 == "Syringe")
				{
					invItem3.invItemName = "Syringe";
					invItem3.SetupDetails(false);
					invItem3.invItemCount = 1;
					// The syringe's effect goes in contents[0]; the matching loop below picks the
					// sprite whose reference has that effect.
					invItem3.contents[0] = this.gc.Choose<string>("Poisoned", "RegenerateHealth", new string[]
					{
						"Slow",
						"Fast",
						"Strength",
						"Weak",
						"Invincible",
						"Confused"
					});
					foreach (SyringeReference syringeReference in this.gc.syringeReferences)
					{
						if (syringeReference.myEffect == invItem3.contents[0])
						{
							invItem3.LoadItemSprite("Syringe" + syringeReference.myColor);
						}
					}
					// scientistForBigQuest must be assigned before a "Scientist" crate is filled,
					// because both branches write its quest target.
					this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = invItem3.contents[0];
				}
				else
				{
					invItem3.invItemName = text2;
					invItem3.SetupDetails(false);
					invItem3.invItemCount = 1;
					// Each non-syringe item is mapped to the status-effect name stored as the
					// quest target.
					if (text2 == "Giantizer")
					{
						this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Giant";
					}
					else if (text2 == "Shrinker")
					{
						this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Shrunk";
					}
					else if (text2 == "RagePoison")
					{
						this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "Enraged";
					}
					else if (text2 == "ElectroPill")
					{
						this.scientistForBigQuest.oma.NetworkbigQuestTarget2 = "ElectroTouch";
					}
				}
				this.objectInvDatabase.AddItem(invItem3);
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit of at least damageThreshold (15 from SetVars) destroys the crate; 14 damage
		// leaves it standing.
		if ((float)this.damageThreshold <= damageAmount)
		{
			this.DestroyMe(damagerObject);
		}
	}
}
