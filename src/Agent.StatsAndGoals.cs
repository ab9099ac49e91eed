/*
 * Sets up an agent's starting money, furniture seat, stats and facing, and hands its interaction
 * menu to agentInteractions. Start-of-level helpers put money into the inventory. Coroutines wait
 * on the game controller's load flags before claiming a nearby bed, chair or bar stool, or before
 * spawning a danger. Stat setters store a modifier and recompute healthMax or speedMax, and can
 * push the value through objectMult for online play. GetCurSpeed reads the speedMax cached by
 * FindSpeed, so a changed speed stat or status effect only shows up there after FindSpeed runs
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Grants starting cash: 80 with the MoneyAtLevelStart2 trait, otherwise 40. Nothing is added
	/// while restoringClientGame is set.
	/// </summary>
	public void AddMoneyAtPlayerStart()
	{
		if (!this.gc.sessionDataBig.restoringClientGame)
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = "Money";
			if (this.statusEffects.hasTrait("MoneyAtLevelStart2"))
			{
				invItem.invItemCount = 80;
			}
			else
			{
				invItem.invItemCount = 40;
			}
			invItem.ItemSetup(true);
			// On the first level a player receives the money through AddItemPlayerStart with only
			// the name and count. Every other case adds the set-up item itself.
			if (this.gc.sessionDataBig.curLevelActual == 1 && this.isPlayer != 0)
			{
				this.inventory.AddItemPlayerStart("Money", invItem.invItemCount);
				return;
			}
			// Pickup sounds are muted only around this AddItem call and turned back on right after
			// it, so the grant makes no pickup sound.
			this.inventory.DontPlayPickupSounds(true);
			this.inventory.AddItem(invItem);
			this.inventory.DontPlayPickupSounds(false);
		}
	}

	/// <summary>
	/// Adds the per-player revenue amount from session data as money. It is skipped during client
	/// restore, and while the agent is possessing or transforming or has just done so.
	/// </summary>
	public void AddRevenueAtPlayerStart()
	{
		if (!this.gc.sessionDataBig.restoringClientGame && !this.wasPossessing && !this.possessing && !this.wasTransforming && !this.transforming)
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = "Money";
			// revenueAmount is indexed by player number minus one, so player 1 reads slot 0.
			invItem.invItemCount = this.gc.sessionData.revenueAmount[this.isPlayer - 1];
			invItem.ItemSetup(true);
			if (this.gc.sessionDataBig.curLevelActual == 1 && this.isPlayer != 0)
			{
				// On level 1 a zero revenue adds nothing at all. On later levels the item is added
				// even when its count is zero.
				if (invItem.invItemCount != 0)
				{
					this.inventory.AddItemPlayerStart("Money", invItem.invItemCount);
					return;
				}
			}
			else
			{
				this.inventory.DontPlayPickupSounds(true);
				this.inventory.AddItem(invItem);
				this.inventory.DontPlayPickupSounds(false);
			}
		}
	}

	/// <summary>
	/// Waits for loadCompleteEarly, then scans the real objects in list order for a free bed, chair
	/// or bar stool. The object must be within 1.28 units with 360-degree line of sight and match
	/// on owner and prison. The scan ends at the first such object. Home base levels skip all three
	/// kinds.
	/// </summary>
	private IEnumerator SetBedAndChair()
	{
		// The default goal is captured before the wait, so the checks below use the goal the agent
		// had when the coroutine started.
		string myDefaultGoal = this.defaultGoal;
		while (!this.gc.loadCompleteEarly)
		{
			yield return null;
		}
		for (int i = 0; i < this.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = this.gc.objectRealList[i];
			if (objectReal.objectName == "Bed")
			{
				if (this.gc.levelType != "HomeBase")
				{
					Bed bed = (Bed)objectReal;
					// The agent needs a nonzero startingChunk. An agent ownerID of 0 accepts a bed
					// with any owner.
					if (bed.sleeperAgent == null && Vector2.Distance(this.tr.position, objectReal.tr.position) < 1.28f && this.movement.HasLOSObject360(objectReal) && (this.ownerID == bed.owner || this.ownerID == 0) && this.prisoner == bed.prisonObject && this.startingChunk != 0)
					{
						this.gc.Choose("NotSleep", "Sleep", new string[0]);
						// Only an agent with no default goal (empty or None) is put to sleep.
						// Either way the coroutine stops at the first qualifying bed, so such a
						// bed also ends the search for chairs.
						if ("Sleep" == "Sleep" && (myDefaultGoal == "" || myDefaultGoal == "None"))
						{
							this.SetDefaultGoal("Sleep");
							// The agent is snapped onto the furniture at z 0, and that spot
							// becomes both startingPosition and originalLocation.
							this.startingPosition = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y, 0f);
							this.originalLocation = this.startingPosition;
							this.tr.position = this.startingPosition;
							bed.SetSleeperAgent(this);
							this.chosenBed = bed;
							yield break;
						}
						yield break;
					}
				}
			}
			if (objectReal.objectName == "Chair" || objectReal.objectName == "Chair2")
			{
				if (this.gc.levelType != "HomeBase")
				{
					Chair chair = (Chair)objectReal;
					// For chairs, a starting chunk described as MovieTheater waives the owner
					// match.
					if (chair.sitterAgent == null && Vector2.Distance(this.tr.position, objectReal.tr.position) < 1.28f && this.movement.HasLOSObject360(objectReal) && (this.ownerID == chair.owner || this.ownerID == 0 || this.startingChunkRealDescription == "MovieTheater") && this.prisoner == chair.prisonObject && this.startingChunk != 0)
					{
						this.gc.Choose("NotSit", "Sit", new string[0]);
						if ("Sit" == "Sit" && (myDefaultGoal == "" || myDefaultGoal == "None" || myDefaultGoal == "ListenToJokeNPC"))
						{
							// An agent whose default goal code is ListenToJokeNPC keeps that goal
							// and only gets sitAndListenToJoke. Any other agent switches to Sit.
							if (this.defaultGoalCode == goalType.ListenToJokeNPC)
							{
								this.sitAndListenToJoke = true;
							}
							else
							{
								this.SetDefaultGoal("Sit");
							}
							this.startingPosition = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y, 0f);
							this.originalLocation = this.startingPosition;
							this.tr.position = this.startingPosition;
							string direction = objectReal.direction;
							// Compass letters map to angles with east at 0, counting
							// counterclockwise: N 90, W 180, S 270. Any other direction leaves
							// startingAngle unchanged.
							if (direction != null)
							{
								if (direction == "N")
								{
									this.startingAngle = 90;
								}
								else if (direction == "S")
								{
									this.startingAngle = 270;
								}
								else if (direction == "E")
								{
									this.startingAngle = 0;
								}
								else if (direction == "W")
								{
									this.startingAngle = 180;
								}
							}
							chair.SetSitterAgent(this);
							this.chosenChair = chair;
							this.startingDir = chair.direction;
							yield break;
						}
						yield break;
					}
				}
			}
			if (objectReal.objectName == "BarStool")
			{
				if (this.gc.levelType != "HomeBase")
				{
					// Only agents named Mayor claim bar stools. A starting chunk described as Bar
					// waives the owner match.
					if (this.agentName == "Mayor")
					{
						BarStool barStool = (BarStool)objectReal;
						if (barStool.sitterAgent == null && Vector2.Distance(this.tr.position, objectReal.tr.position) < 1.28f && this.movement.HasLOSObject360(objectReal) && (this.ownerID == barStool.owner || this.ownerID == 0 || this.startingChunkRealDescription == "Bar") && this.prisoner == barStool.prisonObject && this.startingChunk != 0)
						{
							this.gc.Choose("NotSit", "Sit", new string[0]);
							if ("Sit" == "Sit" && (myDefaultGoal == "" || myDefaultGoal == "None" || myDefaultGoal == "ListenToJokeNPC"))
							{
								if (this.defaultGoalCode == goalType.ListenToJokeNPC)
								{
									this.sitAndListenToJoke = true;
								}
								else
								{
									this.SetDefaultGoal("Sit");
								}
								this.startingPosition = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y, 0f);
								this.originalLocation = this.startingPosition;
								this.tr.position = this.startingPosition;
								string stoolDirection = objectReal.direction;
								if (stoolDirection != null)
								{
									if (stoolDirection == "N")
									{
										this.startingAngle = 90;
									}
									else if (stoolDirection == "S")
									{
										this.startingAngle = 270;
									}
									else if (stoolDirection == "E")
									{
										this.startingAngle = 0;
									}
									else if (stoolDirection == "W")
									{
										this.startingAngle = 180;
									}
								}
								barStool.SetSitterAgent(this);
								this.chosenBarStool = barStool;
								this.startingDir = barStool.direction;
								yield break;
							}
							yield break;
						}
					}
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Polls every frame until both loadComplete and didStartReal are true, then spawns a
	/// MajorMinor danger of size Huge for this agent.
	/// </summary>
	public IEnumerator SpawnDangerMajorMinorLate()
	{
		while (!this.gc.loadComplete || !this.didStartReal)
		{
			yield return null;
		}
		this.gc.spawnerMain.SpawnDanger(this, "MajorMinor", "Huge");
		yield break;
	}

	/// <summary>
	/// Unlike the method above, this always waits at least one frame. It then spawns only if
	/// hasDangerMajorMinor is still set and no danger exists yet, so a second call does not add a
	/// second danger.
	/// </summary>
	public IEnumerator SpawnDangerMajorMinorLateMoreChecks()
	{
		do
		{
			yield return null;
		}
		while (!this.gc.loadComplete || !this.didStartReal);
		if (this.hasDangerMajorMinor && this.danger == null)
		{
			this.gc.spawnerMain.SpawnDanger(this, "MajorMinor", "Huge");
		}
		yield break;
	}

	/// <summary>
	/// Only the server player changes the goal; on clients the call does nothing. The goal string,
	/// its goalType code and the integer copy on oma are updated together.
	/// </summary>
	public void SetDefaultGoal(string myGoal)
	{
		if (this.gc.serverPlayer)
		{
			this.defaultGoal = myGoal;
			this.defaultGoalCode = this.GetGoalCode(myGoal);
			this.oma.defaultGoalCode = (int)this.defaultGoalCode;
			// Under the HarmAtIntervals level feeling, a non-ghost agent given WanderFar after
			// loading also calls RetreatIndoors. This is skipped if it already retreated or is
			// escaping prison.
			if (this.gc.levelFeeling == "HarmAtIntervals" && !this.ghost && this.gc.loadComplete && myGoal == "WanderFar" && !this.retreatedIndoors && this.prisonEscape == 0)
			{
				this.RetreatIndoors();
			}
			if (myGoal == "WanderFar")
			{
				// WanderFar clears modLeashes. In a streaming world the first WanderFar records
				// the starting chunk as the wander origin, and an origin that is already nonzero
				// is kept.
				this.modLeashes = 0;
				if (this.gc.streamingWorld && this.startingChunkWander == 0)
				{
					this.startingChunkWander = this.startingChunk;
					this.startingChunkWanderReal = this.startingChunkReal;
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the code only when the name changes, which keeps previousDefaultGoal and
	/// previousDefaultGoalCode in step.
	/// </summary>
	public void SetPreviousDefaultGoal(string myGoal)
	{
		if (this.previousDefaultGoal != myGoal)
		{
			this.previousDefaultGoal = myGoal;
			this.previousDefaultGoalCode = this.GetGoalCode(myGoal);
		}
	}

	/// <summary>
	/// Maps a goal name to its goalType. An empty string and any unrecognised name both give None,
	/// so a misspelled name quietly becomes None.
	/// </summary>
	public goalType GetGoalCode(string myGoal)
	{
		switch (myGoal)
		{
		case "":
			return goalType.None;
		case "InitialGoal":
			return goalType.InitialGoal;
		case "Battle":
			return goalType.Battle;
		case "Flee":
			return goalType.Flee;
		case "FleeDanger":
			return goalType.FleeDanger;
		case "Tattle":
			return goalType.Tattle;
		case "Follow":
			return goalType.Follow;
		case "Interact":
			return goalType.Interact;
		case "WalkToExit":
			return goalType.WalkToExit;
		case "DoJob":
			return goalType.DoJob;
		case "NoiseReact":
			return goalType.NoiseReact;
		case "WaitForDangerEnd":
			return goalType.WaitForDangerEnd;
		case "Patrol":
			return goalType.Patrol;
		case "CuriousObject":
			return goalType.CuriousObject;
		case "Investigate":
			return goalType.Investigate;
		case "Wander":
			return goalType.Wander;
		case "Sleep":
			return goalType.Sleep;
		case "DoNothing":
			return goalType.DoNothing;
		case "RobotFollow":
			return goalType.RobotFollow;
		case "RobotClean":
			return goalType.RobotClean;
		case "Idle":
			return goalType.Idle;
		case "Cinematic":
			return goalType.Cinematic;
		case "Guard":
			return goalType.Guard;
		case "WanderInOwnedProperty":
			return goalType.WanderInOwnedProperty;
		case "WanderFar":
			return goalType.WanderFar;
		case "Dance":
			return goalType.Dance;
		case "Joke":
			return goalType.Joke;
		case "ListenToJokeNPC":
			return goalType.ListenToJokeNPC;
		case "Sit":
			return goalType.Sit;
		case "Steal":
			return goalType.Steal;
		case "IceSkate":
			return goalType.IceSkate;
		case "Swim":
			return goalType.Swim;
		case "Hide":
			return goalType.Hide;
		case "FindFire":
			return goalType.FindFire;
		case "Bite":
			return goalType.Bite;
		case "Cannibalize":
			return goalType.Cannibalize;
		case "GoGet":
			return goalType.GoGet;
		case "GetElectionResults":
			return goalType.GetElectionResults;
		case "CommitArson":
			return goalType.CommitArson;
		default:
			return goalType.None;
		}
	}

	/// <summary>
	/// Runs only while setInitialCategories is false; this method never sets that flag. Trait
	/// unlock categories, stat modifiers and the special ability each add votes, and the three
	/// most-voted of seven categories become category1 to category3.
	/// </summary>
	public void FindCategories()
	{
		if (this.setInitialCategories)
		{
			return;
		}
		List<string> categoryVotes = new List<string>();
		for (int i = 0; i < this.statusEffects.TraitList.Count; i++)
		{
			Trait trait = this.statusEffects.TraitList[i];
			Unlock unlock = this.gc.unlocks.GetUnlock(trait.traitName, "Trait");
			if (unlock != null)
			{
				for (int j = 0; j < unlock.categories.Count; j++)
				{
					categoryVotes.Add(unlock.categories[j]);
				}
			}
		}
		// A stat modifier of 2 adds one vote and a modifier of 3 adds two. Any other value adds
		// none.
		if (this.speedStatMod == 2)
		{
			categoryVotes.Add("Movement");
		}
		else if (this.speedStatMod == 3)
		{
			categoryVotes.Add("Movement");
			categoryVotes.Add("Movement");
		}
		if (this.strengthStatMod == 2)
		{
			categoryVotes.Add("Melee");
		}
		else if (this.strengthStatMod == 3)
		{
			categoryVotes.Add("Melee");
			categoryVotes.Add("Melee");
		}
		if (this.accuracyStatMod == 2)
		{
			categoryVotes.Add("Guns");
		}
		else if (this.accuracyStatMod == 3)
		{
			categoryVotes.Add("Guns");
			categoryVotes.Add("Guns");
		}
		if (this.enduranceStatMod == 2)
		{
			categoryVotes.Add("Defense");
		}
		else if (this.enduranceStatMod == 3)
		{
			categoryVotes.Add("Defense");
			categoryVotes.Add("Defense");
		}
		// Each listed special ability adds one vote, except StealingGlove, which adds Stealth and
		// Trade. Unlisted abilities add nothing.
		string abilityName = this.specialAbility;
		switch (abilityName)
		{
		case "InvisibleLimitedItem":
			categoryVotes.Add("Stealth");
			break;
		case "Charge":
			categoryVotes.Add("Melee");
			break;
		case "Cannibalize":
			categoryVotes.Add("Defense");
			break;
		case "Joke":
			categoryVotes.Add("Social");
			break;
		case "Handcuffs":
			categoryVotes.Add("Social");
			break;
		case "ChloroformHankie":
			categoryVotes.Add("Stealth");
			break;
		case "Lunge":
			categoryVotes.Add("Melee");
			break;
		case "Laptop":
			categoryVotes.Add("Stealth");
			break;
		case "Possess":
			categoryVotes.Add("Social");
			break;
		case "Enslave":
			categoryVotes.Add("Social");
			break;
		case "StealingGlove":
			categoryVotes.Add("Stealth");
			categoryVotes.Add("Trade");
			break;
		case "Bite":
			categoryVotes.Add("Defense");
			break;
		case "WerewolfTransform":
			categoryVotes.Add("Melee");
			break;
		case "WerewolfLunge":
			categoryVotes.Add("Melee");
			break;
		case "Toss":
			categoryVotes.Add("Melee");
			break;
		case "ZombieSpit":
			categoryVotes.Add("Social");
			break;
		case "WaterCannon":
			categoryVotes.Add("Defense");
			break;
		case "PowerSap":
			categoryVotes.Add("Defense");
			break;
		case "ProtectiveShell":
			categoryVotes.Add("Defense");
			break;
		case "Stomp":
			categoryVotes.Add("Defense");
			break;
		case "MindControl":
			categoryVotes.Add("Social");
			break;
		case "LaserGun":
			categoryVotes.Add("Guns");
			break;
		}
		List<string> categoryOrder = new List<string>();
		categoryOrder.Add("Melee");
		categoryOrder.Add("Guns");
		categoryOrder.Add("Defense");
		categoryOrder.Add("Movement");
		categoryOrder.Add("Trade");
		categoryOrder.Add("Social");
		categoryOrder.Add("Stealth");
		// Fisher-Yates shuffle: slot k swaps with a random slot from k to the end, since the int
		// overload of Random.Range excludes its upper bound. Ties between equal counts are then
		// settled at random by visit order.
		for (int k = 0; k < categoryOrder.Count; k++)
		{
			string temp = categoryOrder[k];
			int swapIndex = UnityEngine.Random.Range(k, categoryOrder.Count);
			categoryOrder[k] = categoryOrder[swapIndex];
			categoryOrder[swapIndex] = temp;
		}
		// Three ranked slots start empty with count 0. Only strictly greater counts enter, so a
		// category with zero votes never appears and a slot can stay empty.
		List<string> topCategories = new List<string>();
		List<int> topCounts = new List<int>();
		topCategories.Add("");
		topCategories.Add("");
		topCategories.Add("");
		topCounts.Add(0);
		topCounts.Add(0);
		topCounts.Add(0);
		for (int l = 0; l < 7; l++)
		{
			int count = 0;
			string category = "";
			category = categoryOrder[l];
			for (int m = 0; m < categoryVotes.Count; m++)
			{
				if (categoryVotes[m] == category)
				{
					count++;
				}
			}
			// Inserts into the top three: a new leader pushes the old first and second down one
			// place, and the old third drops out. On a tie the category visited earlier keeps its
			// place. Example: Melee 2 then Guns 3 ends as Guns 3, Melee 2.
			if (count > topCounts[0])
			{
				topCategories[2] = topCategories[1];
				topCounts[2] = topCounts[1];
				topCategories[1] = topCategories[0];
				topCounts[1] = topCounts[0];
				topCategories[0] = category;
				topCounts[0] = count;
			}
			else if (count > topCounts[1])
			{
				topCategories[2] = topCategories[1];
				topCounts[2] = topCounts[1];
				topCategories[1] = category;
				topCounts[1] = count;
			}
			else if (count > topCounts[2])
			{
				topCategories[2] = category;
				topCounts[2] = count;
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			this,
			" - ",
			topCategories[0],
			" - ",
			topCounts[0]
		}));
		Debug.Log(string.Concat(new object[]
		{
			this,
			" - ",
			topCategories[1],
			" - ",
			topCounts[1]
		}));
		Debug.Log(string.Concat(new object[]
		{
			this,
			" - ",
			topCategories[2],
			" - ",
			topCounts[2]
		}));
		this.category1 = topCategories[0];
		this.category2 = topCategories[1];
		this.category3 = topCategories[2];
	}

	public void AddDesire(string desireName)
	{
		Desire desire = new Desire();
		desire.desireName = desireName;
	}

	public void AddJob(string jobName, int jobValue)
	{
		Job job = new Job();
		job.jobName = jobName;
		job.jobValue = jobValue;
	}

	/// <summary>
	/// Overloads without doOnline only set the local value. Passing true also sends the new value
	/// through objectMult.
	/// </summary>
	public void SetStrength(int strengthNum)
	{
		this.SetStrength(strengthNum, false);
	}

	public void SetStrength(int strengthNum, bool doOnline)
	{
		this.strengthStatMod = strengthNum;
		if (doOnline)
		{
			this.objectMult.SetStrength(strengthNum);
		}
	}

	public void SetEndurance(int enduranceNum)
	{
		this.SetEndurance(enduranceNum, false);
	}

	/// <summary>
	/// healthMax is 80 plus 20 per endurance point (endurance 1 gives 100), or a fixed 3000 for the
	/// value 90. It is then scaled down for non-players and the half-endurance flags, and any of
	/// these is skipped when normalEndurance is set.
	/// </summary>
	public void SetEndurance(int enduranceNum, bool doOnline)
	{
		this.enduranceStatMod = enduranceNum;
		if (enduranceNum == 90)
		{
			this.healthMax = 3000f;
		}
		else
		{
			this.healthMax = (float)(80 + this.enduranceStatMod * 20);
		}
		// Non-player agents with no endurance flag and no mechEmpty, and possessing agents, get a
		// third of the health, rounded. EveryoneHatesYou divides by three again unless LowHealth
		// is on. Backups and the HalfHealth challenge skip this branch. Example: endurance 1 gives
		// 100, then 33.
		if (((this.isPlayer == 0 && !this.normalEndurance && !this.halfEndurance && !this.halfEndurancePlus && !this.halfEndurancePlus2 && !this.halfEndurancePlus3 && !this.mechEmpty) || (this.possessing && !this.normalEndurance)) && !this.isBackup && !this.gc.challenges.Contains("HalfHealth"))
		{
			this.healthMax = Mathf.Round(this.healthMax / 3f);
			if (this.gc.challenges.Contains("EveryoneHatesYou") && !this.gc.challenges.Contains("LowHealth"))
			{
				this.healthMax = Mathf.Round(this.healthMax / 3f);
			}
		}
		else if (this.halfEndurance && !this.normalEndurance)
		{
			// The half-endurance variants divide by 2, 1.5, 1.3 or 1.15, and only the first
			// matching flag applies. EveryoneHatesYou then halves the result, unless LowHealth is
			// on.
			this.healthMax = Mathf.Round(this.healthMax / 2f);
			if (this.gc.challenges.Contains("EveryoneHatesYou") && !this.gc.challenges.Contains("LowHealth"))
			{
				this.healthMax = Mathf.Round(this.healthMax / 2f);
			}
		}
		else if (this.halfEndurancePlus && !this.normalEndurance)
		{
			this.healthMax = Mathf.Round(this.healthMax / 1.5f);
			if (this.gc.challenges.Contains("EveryoneHatesYou") && !this.gc.challenges.Contains("LowHealth"))
			{
				this.healthMax = Mathf.Round(this.healthMax / 2f);
			}
		}
		else if (this.halfEndurancePlus2 && !this.normalEndurance)
		{
			this.healthMax = Mathf.Round(this.healthMax / 1.3f);
			if (this.gc.challenges.Contains("EveryoneHatesYou") && !this.gc.challenges.Contains("LowHealth"))
			{
				this.healthMax = Mathf.Round(this.healthMax / 2f);
			}
		}
		else if (this.halfEndurancePlus3 && !this.normalEndurance)
		{
			this.healthMax = Mathf.Round(this.healthMax / 1.15f);
			if (this.gc.challenges.Contains("EveryoneHatesYou") && !this.gc.challenges.Contains("LowHealth"))
			{
				this.healthMax = Mathf.Round(this.healthMax / 2f);
			}
		}
		// LowHealth quarters whatever value the steps above produced.
		if (this.gc.challenges.Contains("LowHealth"))
		{
			this.healthMax = Mathf.Round(this.healthMax / 4f);
		}
		// Current health is clamped down to the new maximum but never raised.
		if (this.health > this.healthMax)
		{
			this.health = this.healthMax;
		}
		// Only a local player's own health bar is refreshed, and its change animation waits for
		// loadComplete.
		if (this.isPlayer > 0 && this.localPlayer)
		{
			this.healthBar.UpdateHealthText();
			if (this.gc.loadComplete)
			{
				this.healthBar.StartChange();
			}
		}
		// ChangeHealthMax is called whether or not doOnline is set.
		this.objectMult.ChangeHealthMax();
		if (doOnline)
		{
			this.objectMult.SetEndurance(enduranceNum);
		}
	}

	/// <summary>
	/// Takes the new health value only for agents that are not the local player; the local player's
	/// health is left alone.
	/// </summary>
	public void ChangedHealth(float newVal)
	{
		if (!this.localPlayer)
		{
			this.health = newVal;
			if (this.agentHealthBar != null)
			{
				this.agentHealthBar.ChangeHealth();
			}
		}
	}

	public void SetAccuracy(int accuracyNum)
	{
		this.SetAccuracy(accuracyNum, false);
	}

	public void SetAccuracy(int accuracyNum, bool doOnline)
	{
		this.accuracyStatMod = accuracyNum;
		if (doOnline)
		{
			this.objectMult.SetAccuracy(accuracyNum);
		}
	}

	public void SetSpeed(int speedNum)
	{
		this.SetSpeed(speedNum, false);
	}

	public void SetSpeed(int speedNum, bool doOnline)
	{
		this.speedStatMod = speedNum;
		this.FindSpeed();
		if (doOnline)
		{
			this.objectMult.SetSpeed(speedNum);
		}
	}

	/// <summary>
	/// Sets health after a 0.3 second wait, refreshes the agent's health bar if it has one, and
	/// then clears settingNewHealth.
	/// </summary>
	public IEnumerator SetHealthDelay(float newAmount)
	{
		yield return new WaitForSeconds(0.3f);
		this.health = newAmount;
		if (this.agentHealthBar != null)
		{
			this.agentHealthBar.ChangeHealth();
		}
		this.settingNewHealth = false;
		yield break;
	}

	/// <summary>
	/// Base speed is 1750 plus 250 per speed point (speed 2 gives 2250), or a fixed 500 for the
	/// value 90. The final value is truncated to int and cached in speedMax.
	/// </summary>
	public int FindSpeed()
	{
		float speed;
		if (this.speedStatMod == 90)
		{
			speed = 500f;
		}
		else
		{
			speed = 1750f + (float)(this.speedStatMod * 250);
		}
		// scaledDown multiplies by 0.666 before any status effect applies.
		if (this.gc.scaledDown)
		{
			speed *= 0.666f;
		}
		// Fast gives 1.5x, or only 1.2x with roller skates, and nothing with BigCollider. Slow and
		// Withdrawal divide by 1.5 and 1.25 and stack with each other.
		if (this.statusEffects.hasStatusEffect("Fast") && !this.statusEffects.hasTrait("BigCollider"))
		{
			if (this.statusEffects.hasTrait("RollerSkates") || this.statusEffects.hasTrait("RollerSkates2"))
			{
				speed *= 1.2f;
			}
			else
			{
				speed *= 1.5f;
			}
		}
		if (this.statusEffects.hasStatusEffect("Slow"))
		{
			speed /= 1.5f;
		}
		if (this.statusEffects.hasStatusEffect("Withdrawal"))
		{
			speed /= 1.25f;
		}
		// FastWhenHealthLow adds up to 1.5x the current speed as health drops below a quarter of
		// the maximum. FastWhenHealthLow2 uses half the maximum, and only one of the two applies.
		// Example: healthMax 100, health 10, speed 2250 gives threshold 25, ratio 0.4, extra 2025,
		// total 4275.
		if (this.statusEffects.hasTrait("FastWhenHealthLow") && (!this.ghost || this.health > 0f) && !this.statusEffects.hasTrait("BigCollider"))
		{
			int lowHealthThreshold = (int)(this.healthMax / 4f);
			if (this.health <= (float)lowHealthThreshold)
			{
				float extraSpeed = this.health / (float)lowHealthThreshold;
				extraSpeed = (1f - extraSpeed) * speed * 1.5f;
				speed += extraSpeed;
			}
		}
		else if (this.statusEffects.hasTrait("FastWhenHealthLow2") && (!this.ghost || this.health > 0f) && !this.statusEffects.hasTrait("BigCollider"))
		{
			int halfHealthThreshold = (int)(this.healthMax / 2f);
			if (this.health <= (float)halfHealthThreshold)
			{
				float extraSpeed2 = this.health / (float)halfHealthThreshold;
				extraSpeed2 = (1f - extraSpeed2) * speed * 1.5f;
				speed += extraSpeed2;
			}
		}
		// Paralyzed overrides every modifier above and sets the speed to 0.
		if (this.statusEffects.hasStatusEffect("Paralyzed"))
		{
			speed = 0f;
		}
		this.speedMax = (int)speed;
		return this.speedMax;
	}

	public float GetCurSpeed()
	{
		return this.GetCurSpeed(false);
	}

	/// <summary>
	/// Converts speedMax into movement units by multiplying by 0.01, so 2250 becomes 22.5. A
	/// nonzero specialWalkSpeed replaces it while the most recent goal is WanderFar or
	/// GetElectionResults.
	/// </summary>
	public float GetCurSpeed(bool ignoreWater)
	{
		float speed = (float)this.speedMax * 0.01f;
		if (this.specialWalkSpeed != 0 && (this.mostRecentGoalCode == goalType.WanderFar || this.mostRecentGoalCode == goalType.GetElectionResults))
		{
			speed = (float)this.specialWalkSpeed * 0.01f;
		}
		// Only the first matching state applies. Tripping, the hold flags and electrocution stop
		// movement, and dizziness cuts speed to a tenth. Ice skating, being bitten and being
		// arrested set fixed speeds. Charging a lunge halves speed and charging a charge stops it.
		// Water gives 60% unless the agent is a ghost or ignoreWater is set.
		if (this.objectMultAgent._tripped)
		{
			speed = 0f;
		}
		else if (this.tempDontMove && this.isPlayer == 0)
		{
			speed = 0f;
		}
		else if (this.tempDontMoveIncludingPlayer)
		{
			speed = 0f;
		}
		else if (this.electrocuted)
		{
			speed = 0f;
		}
		else if (this.dizzy)
		{
			speed *= 0.1f;
		}
		else if (this.mostRecentGoalCode == goalType.IceSkate && this.curTileData.ice)
		{
			speed = 7f;
		}
		else if (this.hasBitingAgent || this.hasArrestingAgent)
		{
			speed = 4f;
		}
		else if (this.objectMult.chargingSpecialLunge)
		{
			speed /= 2f;
		}
		else if (this.objectMult.chargingSpecialCharge)
		{
			speed = 0f;
		}
		else if (this.objectMultAgent._underWater && !this.ghost && !ignoreWater)
		{
			speed *= 0.6f;
		}
		return speed;
	}

	/// <summary>
	/// Zombies without an employer, ghosts and mind-controlled agents are never held still. Setting
	/// the hold starts TempDontMoveTimer if none is running; clearing it stops the running timer.
	/// </summary>
	public void SetTempDontMove(bool myType)
	{
		if ((this.zombified && this.employer == null) || this.ghost || this.oma.mindControlled)
		{
			this.tempDontMove = false;
		}
		else
		{
			this.tempDontMove = myType;
		}
		if (this.tempDontMove)
		{
			// A running timer is not restarted, so repeated holds still end 8 seconds after the
			// first one.
			if (this.tempDontMoveCoroutine == null)
			{
				this.tempDontMoveCoroutine = base.StartCoroutine(this.TempDontMoveTimer());
				return;
			}
		}
		else if (this.tempDontMoveCoroutine != null)
		{
			base.StopCoroutine(this.tempDontMoveCoroutine);
			this.tempDontMoveCoroutine = null;
		}
	}

	/// <summary>
	/// Releases the hold after 8 seconds, but only once loading is complete. The handle is cleared
	/// either way, so a later hold can start a new timer.
	/// </summary>
	private IEnumerator TempDontMoveTimer()
	{
		yield return new WaitForSeconds(8f);
		if (this.gc.loadComplete)
		{
			this.SetTempDontMove(false);
		}
		this.tempDontMoveCoroutine = null;
		yield break;
	}

	/// <summary>
	/// Far interactions ignore the passed time and use 5 seconds, or 2 with a HackingTool.
	/// OperateQuickly multiplies by 0.4 and OperateSlowly by 1.75; with both, 10 seconds becomes 7.
	/// </summary>
	public float FindOperatingTime(PlayfieldObject operatingOnObject, float timeToUnlock)
	{
		if (this.interactionHelper.interactingFar)
		{
			timeToUnlock = 5f;
			if (this.interactingUsingItem != null && this.interactingUsingItem.invItemName == "HackingTool")
			{
				timeToUnlock = 2f;
			}
		}
		if (this.statusEffects.hasTrait("OperateQuickly"))
		{
			timeToUnlock *= 0.4f;
		}
		if (this.statusEffects.hasTrait("OperateSlowly"))
		{
			timeToUnlock *= 1.75f;
		}
		return timeToUnlock;
	}

	/// <summary>
	/// Sets playerDir, the eight-way facing, and influenceAngle, a code from 1 to 8 for that
	/// facing, or 0 when no direction is sent.
	/// </summary>
	public void SetImageAngle()
	{
		if (this.gc.multiplayerMode)
		{
			// In multiplayer, agents matching these conditions take their facing from the melee
			// swing, the opponent or the stored influenceAngle code. They return before the aim
			// logic below.
			if ((this.gc.serverPlayer && !this.localPlayer && this.isPlayer > 0 && !this.enraged && !this.dizzy) || (!this.gc.serverPlayer && !this.localPlayer && (this.isPlayer != 0 || !this.gun.meshRenderer.enabled || this.mostRecentGoalCode != goalType.Flee)))
			{
				if (this.melee.attackAnimPlaying)
				{
					this.playerDir = this.movement.FindAngle8Dir(this.melee.meleeContainerTr.eulerAngles.z);
					return;
				}
				if (this.combat.clientBattle && this.hasOpponent && this.oma.combatCanSee)
				{
					if (this.opponent != null)
					{
						this.movement.RotateToObject(this.opponent.go);
						this.playerDir = this.movement.FindAngle8Dir(this.tr.eulerAngles.z);
						this.agentSpriteContainer.rotation = Quaternion.identity;
						this.agentSpriteTransform.rotation = Quaternion.identity;
						this.agentItemColliderTr.rotation = Quaternion.identity;
						if (!this.gc.consoleVersion)
						{
							this.agentMouseBoxTr.rotation = Quaternion.identity;
						}
					}
				}
				else if (this.influenceAngle == 0)
				{
					this.playerDir = this.movement.FindAngle8Dir(this.tr.eulerAngles.z);
				}
				else
				{
					this.playerDir = this.movement.FindAngleFromByte(this.influenceAngle);
				}
				return;
			}
		}
		float angle = 0f;
		bool sendDirection = false;
		int dirCode = 0;
		int aimMode = 0;
		// aimMode picks the angle source: 0 body, 1 gun, 2 melee swing, 3 player charge aim, 4 NPC
		// charge angle. Later checks override earlier ones, so a melee swing beats the gun.
		if (this.gun.meshRenderer.enabled)
		{
			if (this.isPlayer > 0)
			{
				aimMode = 1;
			}
			else if (this.hasOpponent)
			{
				// If the relationship lookup for the current opponent throws, the opponent is
				// cleared and the gun is not used for aiming.
				try
				{
					if (this.relationships.GetRelationship(this.opponent).hasLOS360)
					{
						aimMode = 1;
					}
				}
				catch
				{
					this.SetOpponent(null);
				}
			}
		}
		if (this.isPlayer == 0 && !this.dead && this.gun.meshRenderer.enabled && this.mostRecentGoalCode == goalType.Flee)
		{
			aimMode = 1;
		}
		if (this.melee.attackAnimPlaying)
		{
			aimMode = 2;
		}
		else if (this.objectMult.chargingSpecialLunge || this.objectMult.chargingSpecialCharge)
		{
			if (this.isPlayer != 0)
			{
				aimMode = 3;
			}
			else
			{
				aimMode = 4;
			}
		}
		if (aimMode == 0)
		{
			angle = this.tr.eulerAngles.z;
		}
		else if (aimMode == 1)
		{
			angle = this.gun.gunContainerTr.eulerAngles.z;
			sendDirection = true;
		}
		else if (aimMode == 2)
		{
			angle = this.melee.meleeContainerTr.eulerAngles.z;
			sendDirection = true;
		}
		else if (aimMode == 3)
		{
			// A charging local player aims the melee container at the mouse when using the
			// keyboard outside trackpad mode. Otherwise it aims at the target or the aim target,
			// or along the gamepad weapon angle. A player that is not local keeps angle 0.
			PlayfieldObject aimTarget = this.movement.FindAimTarget(false, bulletStatus.None);
			if (this.isPlayer > 0 && this.localPlayer)
			{
				if (this.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
				{
					this.melee.meleeContainerMovement.RotateToMouseTrOffset(this.agentCamera.actualCamera);
				}
				else if (this.target.AttackTowardTarget())
				{
					if (aimTarget != null)
					{
						this.melee.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
					}
					else
					{
						this.melee.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.target.tr.eulerAngles.z + 90f);
					}
				}
				else if (aimTarget != null)
				{
					this.melee.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
				}
				else
				{
					this.melee.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.gun.FindWeaponAngleGamepad());
				}
				angle = this.melee.meleeContainerTr.eulerAngles.z;
				sendDirection = true;
			}
		}
		else if (aimMode == 4)
		{
			angle = this.combat.chargingAngle;
			sendDirection = true;
		}
		// Players face the object they are interacting with up close, unless hidden, or the agent
		// biting them. The biting agent wins if both apply.
		if (this.isPlayer > 0)
		{
			if (this.interactionHelper.interactionObject != null && !this.interactionHelper.interactingFar && !this.oma.hidden)
			{
				this.melee.meleeContainerMovement.RotateToObjectTr(this.interactionHelper.interactionObject);
				angle = this.melee.tr.eulerAngles.z;
				sendDirection = true;
			}
			if (this.bitingAgent != null)
			{
				this.melee.meleeContainerMovement.RotateToObjectTr(this.bitingAgent.go);
				angle = this.melee.tr.eulerAngles.z;
				sendDirection = true;
			}
		}
		// An agent being handcuffed faces away from the arresting agent: the melee angle is turned
		// by 180 degrees and the body is rotated to match.
		if (this.gettingArrestedByAgent != null && this.gettingArrestedByAgent.statusEffects.hasSpecialAbility("Handcuffs"))
		{
			this.melee.meleeContainerMovement.RotateToObjectTr(this.gettingArrestedByAgent.go);
			Vector3 eulerAngles = this.melee.tr.eulerAngles;
			this.melee.tr.eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z + 180f);
			angle = this.melee.tr.eulerAngles.z;
			sendDirection = true;
			Vector3 agentAngles = this.tr.eulerAngles;
			this.tr.eulerAngles = new Vector3(agentAngles.x, agentAngles.y, angle);
		}
		this.playerDir = this.movement.FindAngle8Dir(angle);
		// Only multiplayer with a direction to send gets a code, from 1 for N clockwise to 8 for
		// NW. Otherwise dirCode stays 0, which the remote branch above treats as using the body
		// rotation.
		if (this.gc.multiplayerMode && sendDirection)
		{
			switch (this.playerDir)
			{
			case "N":
				dirCode = 1;
				break;
			case "NE":
				dirCode = 2;
				break;
			case "E":
				dirCode = 3;
				break;
			case "SE":
				dirCode = 4;
				break;
			case "S":
				dirCode = 5;
				break;
			case "SW":
				dirCode = 6;
				break;
			case "W":
				dirCode = 7;
				break;
			case "NW":
				dirCode = 8;
				break;
			}
		}
		if (this.influenceAngle != dirCode)
		{
			this.influenceAngle = dirCode;
		}
	}

	/// <summary>
	/// An inactive agent ignores interaction. An annoyed NPC with more than one strike, or any
	/// annoyed NPC on a client, refuses unless the gang mugging or mugger traits apply. It speaks
	/// only when the other agent stands outside property the NPC owns.
	/// </summary>
	public override void Interact(Agent otherAgent)
	{
		if (!this.go.activeSelf)
		{
			return;
		}
		base.Interact(otherAgent);
		if (this.relationships.GetRelCode(this.interactingAgent) == relStatus.Annoyed && (this.relationships.GetStrikes(this.interactingAgent) > 1f || !this.gc.serverPlayer) && (this.gang != this.interactingAgent.gangMugging || this.gang == 0) && this.doingMugging != this.interactingAgent.agentID && this.isPlayer == 0 && !this.interactingAgent.statusEffects.hasTrait("Mugger") && !this.interactingAgent.statusEffects.hasTrait("Mugger2"))
		{
			if (this.gc.tileInfo.GetTileData(otherAgent.tr.position).owner != this.ownerID || this.ownerID == 0)
			{
				this.SayDialogue("AnnoyedWontTalk");
				this.gc.audioHandler.Play(this, "AgentAnnoyed");
			}
			this.StopInteraction();
			return;
		}
		// Pulls the other agent out of a box and ends its limited invisibility before the menu is
		// shown.
		otherAgent.statusEffects.TempExitBox();
		otherAgent.statusEffects.RemoveInvisibleLimited();
		if (this.interactingAgent != null)
		{
			this.ShowObjectButtons();
		}
		// The buttons and the brief stop each run only when interactingAgent is set.
		if (this.interactingAgent != null)
		{
			base.StartCoroutine(this.TemporarilyStop());
		}
	}

	/// <summary>
	/// The base buttons are determined first, then agentInteractions fills the shared buttons,
	/// extras and price lists for this agent pair.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.agentInteractions.DetermineButtons(this, this.interactingAgent, this.buttons, this.buttonsExtra, this.buttonPrices);
	}

	/// <summary>
	/// A button pressed with no price is handled as price 0.
	/// </summary>
	public override void PressedButton(string buttonText)
	{
		this.PressedButton(buttonText, 0);
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		this.agentInteractions.PressedButton(this, this.interactingAgent, buttonText, buttonPrice);
	}

	/// <summary>
	/// Raises rigidbody drag to 100 for one frame so the agent nearly halts, then restores the drag
	/// it had before.
	/// </summary>
	public IEnumerator TemporarilyStop()
	{
		float originalDrag = this.rb.drag;
		this.rb.drag = 100f;
		yield return null;
		this.rb.drag = originalDrag;
		yield break;
	}

	/// <summary>
	/// Item use on an agent is handed entirely to agentInteractions, and the base class method is
	/// not called.
	/// </summary>
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		return this.agentInteractions.UseItemOnObject(this, this.interactingAgent, item, slotNum, combineType, useOnType);
	}
}
