/*
 * Models a breakable window whose saved flags live in the shared ora record: broken, hit-once and
 * melee-pass map to its bool1 to bool3, and the helper position maps to vector2_1. Awake or
 * RecycleAwake set defaults and register the window; SpawnActions places the child WindowHelper
 * and sizes the collider by direction. Start launches SetWindowAsWall, which waits for loading
 * before marking the tile as a window wall. A hit below the threshold breaks the glass once, while
 * a hit at or above it, or a finished window cutter, goes through SpecialWindowDestroy, which
 * clears the wall tile and removes the helper.
 */
using System;
using System.Collections;
using UnityEngine;

public class Window : ObjectReal
{
	/// <summary>
	/// Kept in ora.bool1 and saved to boolList, so a reloaded window stays broken.
	/// </summary>
	public bool broken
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
	/// Set on the first breaking hit; kept in ora.bool2 and saved to boolList2.
	/// </summary>
	public bool hitWindowOnce
	{
		get
		{
			return this.ora.bool2;
		}
		set
		{
			this.ora.bool2 = value;
		}
	}

	/// <summary>
	/// Kept in ora.bool3; on non-server clients, Start copies it into meleeCanPass so a restored
	/// broken window lets melee through.
	/// </summary>
	public bool windowMeleeCanPass
	{
		get
		{
			return this.ora.bool3;
		}
		set
		{
			this.ora.bool3 = value;
		}
	}

	/// <summary>
	/// Read from vector2_1 but written through Networkvector2_1; SpawnActions stores the helper's
	/// world position here, and non-server clients move the helper back to it in Start.
	/// </summary>
	public Vector3 windowHelperPosition
	{
		get
		{
			return this.ora.vector2_1;
		}
		set
		{
			this.ora.Networkvector2_1 = value;
		}
	}

	/// <summary>
	/// Shared by Awake and RecycleAwake, so every call adds the window to windowList again;
	/// DestroyMe removes it.
	/// </summary>
	public void SetVars()
	{
		this.bulletsCanPass = true;
		this.noInterest = true;
		this.damageAccumulates = false;
		// Hits of 30 or more destroy the window outright in DamagedObject; smaller hits only break
		// it.
		this.damageThreshold = 30;
		this.windowType = "Normal";
		this.noiseHitVol = 2;
		this.strikeOnHit = true;
		this.noShadow = true;
		this.collidersDontDisappear = true;
		this.damageImmediateOnClient = true;
		this.importantToClient = true;
		this.alwaysVisibleRogueVision = true;
		// Needs a child named WindowHelper; every other method reaches the helper through this
		// field.
		this.windowHelper = base.tr.Find("WindowHelper").GetComponent<WindowHelper>();
		this.gc.windowList.Add(this);
		this.isWindow = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// The ora-backed flags are only written when they differ from their default.
		if (this.broken)
		{
			this.broken = false;
		}
		this.windowHelperDir = "";
		this.windowType = "";
		if (this.hitWindowOnce)
		{
			this.hitWindowOnce = false;
		}
		this.wallMaterial = wallMaterialType.None;
		if (this.windowHelperPosition != Vector3.zero)
		{
			this.windowHelperPosition = Vector3.zero;
		}
		// A failure while resetting the helper is logged, not rethrown, so the remaining resets
		// below still run.
		try
		{
			// In a streaming world the helper's local position is left as it is.
			if (!this.gc.streamingWorld && this.windowHelper.tr.localPosition != Vector3.zero)
			{
				this.windowHelper.tr.localPosition = Vector3.zero;
			}
			this.windowHelper.RevertAllVars();
		}
		catch
		{
			Debug.LogError("Error in RevertAllVars windowHelper: " + this + " - " + this.windowHelper);
		}
		if (this.windowMeleeCanPass)
		{
			this.windowMeleeCanPass = false;
		}
		this.reallyDestroyedWindow = false;
		this.tempNoNoise = false;
		this.specialDestroying = false;
		if (this.windowHelper != null)
		{
			this.windowHelper.name = "WindowHelper";
		}
	}

	public override void CheckSaveWorldData()
	{
		// A window with no changes and all three flags false uses the base handling; otherwise the
		// streaming save records this object so its flags survive.
		if (this.streamingModified || this.broken || this.hitWindowOnce || this.windowMeleeCanPass)
		{
			this.gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		// The three flags share the base data's elementPosition index, and LoadWorldData must read
		// them back from the same three lists.
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = this.broken;
		worldData.boolList2[elementPosition] = this.hitWindowOnce;
		worldData.boolList3[elementPosition] = this.windowMeleeCanPass;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		this.broken = worldData.boolList[elementPosition];
		this.hitWindowOnce = worldData.boolList2[elementPosition];
		this.windowMeleeCanPass = worldData.boolList3[elementPosition];
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		// A recycled window also reruns the helper's recycle setup and DoStart, because the helper
		// is reused together with the window.
		this.SetVars();
		this.windowHelper.RecycleAwake();
		this.windowHelper.DoStart();
	}

	protected override void Start()
	{
		base.Start();
		// On non-server clients the helper is linked back to this window, moved to the stored
		// position and given the same chunks. The sprite child is then raised 0.12 for N/S
		// windows, or left at 0 for E/W.
		if (!this.gc.serverPlayer)
		{
			if (base.tr.Find("WindowHelper") != null)
			{
				this.windowHelper.window = this;
				if (!this.gc.streamingWorld)
				{
					this.windowHelper.tr.position = this.windowHelperPosition;
				}
				this.windowHelper.startingChunk = this.startingChunk;
				this.windowHelper.startingChunkReal = this.startingChunkReal;
			}
			if (!this.gc.streamingWorld)
			{
				if (this.direction == "N" || this.direction == "S")
				{
					base.tr.GetChild(0).transform.localPosition = new Vector3(0f, 0.12f, -1E-06f);
				}
				else
				{
					base.tr.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
				}
			}
			if (this.windowMeleeCanPass)
			{
				this.meleeCanPass = true;
			}
		}
		// The coroutine runs its own waits, so it is safe to start before loading has finished.
		base.StartCoroutine(this.SetWindowAsWall());
		// Only a window in a wooden wall can burn.
		if (this.wallMaterial != wallMaterialType.Wood)
		{
			this.fireProof = true;
		}
		// E/W windows get a thinner, taller collider (0.32 by 0.84) and hitbox (0.4 by 1.04).
		if ((this.direction == "E" || this.direction == "W") && !this.gc.streamingWorld)
		{
			this.objectCollider.size = new Vector2(0.32f, 0.84f);
			this.objectSprite.objectHitbox.size = new Vector2(0.4f, 1.04f);
		}
	}

	/// <summary>
	/// Parents the helper under the window, sets both direction fields from tempDir and sizes the
	/// collider passed in. Outside streaming worlds it also moves the helper and sprite.
	/// </summary>
	public void SpawnActions(Vector3 spawnPosition2, Vector3 spawnPosition3, int ownedByID, int myStartingChunk, string tempDir, int myExtraVar, BoxCollider2D boxCollider2D, tk2dTileMap tilemapWalls)
	{
		if (!this.gc.streamingWorld)
		{
			this.windowHelper.transform.position = spawnPosition2;
		}
		this.windowHelper.objectName = "WindowHelper";
		this.windowHelper.owner = ownedByID;
		this.windowHelper.startingChunk = myStartingChunk;
		this.windowHelper.startingPosition = base.transform.position;
		this.windowHelper.transform.SetParent(base.transform);
		this.windowHelperDir = tempDir;
		this.windowHelper.window = this;
		this.direction = tempDir;
		// Captured after the helper has been moved, so the stored value is the helper's final
		// world position.
		this.windowHelperPosition = this.windowHelper.transform.position;
		if (tempDir == "N" || tempDir == "S")
		{
			if (!this.gc.streamingWorld)
			{
				// A window in a horizontal wall gets a 0.64 by 0.44 collider raised by 0.1.
				boxCollider2D.size = new Vector2(0.64f, 0.44f);
				boxCollider2D.offset = new Vector2(0f, 0.1f);
				base.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0.12f, -1E-06f);
			}
		}
		else if (tempDir == "W" || tempDir == "E")
		{
			if (!this.gc.streamingWorld)
			{
				// E/W windows get a narrow, tall collider and are shifted up by 0.28. The sprite
				// switches to WindowNS in every world mode.
				boxCollider2D.size = new Vector2(0.24f, 0.84f);
				boxCollider2D.offset = new Vector2(0f, -0.02f);
				base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.28f, base.transform.position.z);
				base.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
			}
			base.spr.SetSprite(base.spr.GetSpriteIdByName("WindowNS"));
			this.startingObjectSprite = "WindowNS";
		}
		// For a window that is already broken, only the server applies the broken sprites here.
		if (this.broken && this.gc.serverPlayer)
		{
			this.SetBrokenSprites();
		}
		// The tile's original wall material is read before the tile is marked Window. Reversing
		// these steps would store Window, and Start's wood check would then always make the window
		// fireproof.
		this.gc.tileInfo.GetTileData(base.tr.position).wallMaterialOffset = 0;
		this.gc.tileInfo.GetTileData(base.tr.position).wallMaterialOffsetTop = 0;
		this.wallMaterial = this.gc.tileInfo.GetTileData(base.tr.position).wallMaterial;
		this.gc.tileInfo.GetTileData(base.tr.position).wallMaterial = wallMaterialType.Window;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		this.ShowObjectButtons();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// Rapping is offered only when the helper's sprite is not in the agent's trigger list and
		// the agent stands outdoors.
		if (!this.interactingAgent.interactionHelper.TriggerList.Contains(this.windowHelper.tr.Find("ObjectSprite").gameObject) && !this.gc.tileInfo.IsIndoors(this.interactingAgent.tr.position, false))
		{
			this.buttons.Add("RapOnWindow");
			// Each entry in buttons needs a matching entry in buttonsExtra, even an empty one.
			this.buttonsExtra.Add("");
		}
		if (this.interactingAgent.inventory.HasItem("WindowCutter"))
		{
			this.buttons.Add("UseWindowCutter");
			this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("WindowCutter").invItemCount + ")");
		}
		// The labels match SlipThroughWindow's cost: 7 HP under LowHealth, 15 otherwise.
		if (this.broken && this.gc.levelType != "Tutorial")
		{
			this.buttons.Add("SlipThroughWindow");
			if (this.gc.challenges.Contains("LowHealth"))
			{
				this.buttonsExtra.Add(" - 7HP");
				return;
			}
			this.buttonsExtra.Add(" - 15HP");
		}
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		string text = buttonText;
		// Text that matches no case, including null, ends the interaction. The cutter starts a
		// 2-second operation that finishes in FinishedOperating.
		if (text != null)
		{
			if (text == "UseItem")
			{
				this.ShowUseOn("UseItem");
				return;
			}
			if (text == "RapOnWindow")
			{
				this.RapOnWindow();
				this.StopInteraction();
				return;
			}
			if (text == "UseWindowCutter")
			{
				base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("WindowCutter"), 2f, true, "Cutting"));
				return;
			}
			if (text == "SlipThroughWindow")
			{
				this.SlipThroughWindow(this.interactingAgent);
				return;
			}
		}
		this.StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Handles the named actions that RapOnWindow and FinishWindowCutter send through
		// objectMult.ObjectAction. The base call can set noMoreObjectActions to skip handling
		// once, and the flag is cleared afterwards either way.
		if (!this.noMoreObjectActions)
		{
			string text = myAction;
			if (text == "RapOnWindow")
			{
				this.RapOnWindow();
			}
			else if (text == "FinishWindowCutter")
			{
				this.FinishWindowCutter(causerAgent);
			}
			else if (text == "SpawnShards" && !this.broken)
			{
				// Skipped when the window is already broken on this side.
				this.SpawnShards(causerAgent);
			}
		}
		this.noMoreObjectActions = false;
	}

	public void RapOnWindow()
	{
		// The server spawns a volume-2 noise at the helper, tagged RapOnWindow, and plays the
		// sound; a client forwards the action instead.
		if (this.gc.serverPlayer)
		{
			this.gc.spawnerMain.SpawnNoise(this.windowHelper.tr.position, 2f, this.windowHelper, "WindowHelper").type2 = "RapOnWindow";
			this.gc.audioHandler.Play(this.interactingAgent, "RapOnWindow");
			return;
		}
		this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "RapOnWindow");
	}

	public void FinishWindowCutter(Agent causerAgent)
	{
		// On the server this destroys the window, makes a quiet 0.5 noise, runs the ownership
		// check and awards points. A client destroys its own copy and forwards the action, which
		// comes back here on the server through ObjectAction.
		if (this.gc.serverPlayer)
		{
			this.lastHitByAgent = causerAgent;
			this.SpecialWindowDestroy(causerAgent);
			this.gc.spawnerMain.SpawnNoise(base.tr.position, 0.5f, null, null, causerAgent);
			this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
			causerAgent.skillPoints.AddPoints("RemoveWindowPoints");
			return;
		}
		this.SpecialWindowDestroy(causerAgent);
		causerAgent.objectMult.ObjectAction(this.objectNetID, "FinishWindowCutter");
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Only the window cutter is accepted. It returns true for any combineType, but only
		// Combine starts the 2-second cut.
		if (!(item.invItemName == "WindowCutter"))
		{
			return false;
		}
		if (combineType == "Combine")
		{
			base.StartCoroutine(this.Operating(this.interactingAgent, item, 2f, true, "Cutting"));
		}
		return true;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		return myItem.canBeUsedOnWindow;
	}

	public override void FinishedOperating()
	{
		if (!(this.operatingItem.invItemName == "WindowCutter"))
		{
			return;
		}
		bool flag = true;
		// With ThiefToolsMayNotSubtract2 the cutter is kept on a luck-adjusted 80 percent chance,
		// and with only the first trait on 40 percent. The else-if stops the two from stacking.
		if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
		{
			if (this.gc.percentChance(this.operatingAgent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
			{
				flag = false;
			}
		}
		else if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract") && this.gc.percentChance(this.operatingAgent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
		{
			flag = false;
		}
		if (flag)
		{
			this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 1);
		}
		this.FinishWindowCutter(this.operatingAgent);
		this.StopInteraction();
	}

	public void SlipThroughWindow(Agent myAgent)
	{
		// An agent with BigCollider that is not shrunk can't fit, and nothing else happens.
		if (myAgent.statusEffects.hasTrait("BigCollider") && !myAgent.shrunk)
		{
			this.interactingAgent.SayDialogue("CantFit");
			this.gc.audioHandler.Play(myAgent, "CantDo");
			this.StopInteraction();
			return;
		}
		this.gc.audioHandler.Play(myAgent, "MeleeHitAgentCutSmallClients");
		this.StopInteraction();
		// Moves the agent 0.32 past the window centre, to the side opposite where it stands: along
		// x for E/W windows and along y otherwise. Its z is kept.
		if (this.direction == "E" || this.direction == "W")
		{
			if (myAgent.tr.position.x < this.tr.position.x)
			{
				myAgent.tr.position = new Vector3(this.tr.position.x + 0.32f, this.tr.position.y, myAgent.tr.position.z);
			}
			else
			{
				myAgent.tr.position = new Vector3(this.tr.position.x - 0.32f, this.tr.position.y, myAgent.tr.position.z);
			}
		}
		else if (myAgent.tr.position.y < this.tr.position.y)
		{
			myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.32f, myAgent.tr.position.z);
		}
		else
		{
			myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y - 0.32f, myAgent.tr.position.z);
		}
		// Costs 15, or 7 under LowHealth, capped so at least 1 health is left; for example, health
		// 10 with a cost of 15 takes 9. A possessing agent skips both the reduction and the cap.
		float num = 15f;
		myAgent.deathMethod = "BrokenGlass";
		if (!myAgent.possessing)
		{
			if (this.gc.challenges.Contains("LowHealth"))
			{
				num = 7f;
			}
			if (myAgent.health <= num)
			{
				num = myAgent.health - 1f;
			}
		}
		myAgent.statusEffects.ChangeHealth(-num);
		this.gc.spawnerMain.SpawnNoise(myAgent.tr.position, 0.2f, null, null, myAgent);
	}

	public IEnumerator SetWindowAsWall()
	{
		// Waits one frame at a time, until the window's chunk has streamed in or until early
		// loading has finished.
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		// In streaming worlds the wall tiles under the window are cleared, and the server records
		// the position once in the list for its orientation.
		if (this.gc.streamingWorld)
		{
			if (this.direction == "N" || this.direction == "S")
			{
				this.gc.loadLevel.ClearDoorWindowWalls("WindowNS", base.tr.position.x, base.tr.position.y);
				if (this.gc.serverPlayer && !this.gc.tileInfo.windowPositionsNS.Contains(new Vector2(base.tr.position.x, base.tr.position.y)))
				{
					this.gc.tileInfo.windowPositionsNS.Add(new Vector2(base.tr.position.x, base.tr.position.y));
				}
			}
			else
			{
				this.gc.loadLevel.ClearDoorWindowWalls("WindowEW", base.tr.position.x, base.tr.position.y);
				if (this.gc.serverPlayer && !this.gc.tileInfo.windowPositionsEW.Contains(new Vector2(base.tr.position.x, base.tr.position.y)))
				{
					this.gc.tileInfo.windowPositionsEW.Add(new Vector2(base.tr.position.x, base.tr.position.y));
				}
			}
		}
		this.gc.tileInfo.GetTileData(base.tr.position).wallSide = wallSideType.Window;
		// settingDoorFirstTime is raised only around the tile setup below.
		this.gc.tileInfo.settingDoorFirstTime = true;
		if (!this.destroyed)
		{
			// A live window is set up as a window tile, except on a streaming server, which only
			// works out the light obstacle. A window already destroyed by now has its wall tile
			// removed instead.
			if (!this.gc.streamingWorld || !this.gc.serverPlayer)
			{
				this.gc.tileInfo.SetupWindowAtPosition(base.tr.position.x, base.tr.position.y, false);
			}
			else
			{
				this.gc.tileInfo.DetermineDoorLightObstacle(this);
			}
		}
		else
		{
			this.gc.tileInfo.DestroyWallTileAtPosition(base.tr.position.x, base.tr.position.y, false, null);
		}
		this.gc.tileInfo.settingDoorFirstTime = false;
		if (this.gc.streamingWorld)
		{
			this.gc.tileInfo.GetTileData(base.tr.position).wallMaterial = wallMaterialType.None;
		}
		yield break;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		// A hit from an agent or its melee flags the hitbox. HitObjectsNoNoise on that agent, or
		// on the last hitter when no damager is given, silences noise for one frame.
		base.DamagedObject(damagerObject, damageAmount);
		if (damagerObject != null)
		{
			if (damagerObject.tag == "Agent")
			{
				Agent component = (Agent)damagerObject;
				component.melee.meleeHitbox.justHitWindow = true;
				if (component.statusEffects.hasTrait("HitObjectsNoNoise"))
				{
					base.StartCoroutine(this.TempNoNoise());
				}
			}
			if (damagerObject.tag == "Melee" && damagerObject.GetComponent<Melee>().agent.statusEffects.hasTrait("HitObjectsNoNoise"))
			{
				base.StartCoroutine(this.TempNoNoise());
			}
		}
		else if (this.lastHitByAgent != null && this.lastHitByAgent.statusEffects.hasTrait("HitObjectsNoNoise"))
		{
			base.StartCoroutine(this.TempNoNoise());
		}
		// At or above damageThreshold the window is destroyed outright, spawning shards only if it
		// was not yet broken. With the default of 30, a 30 hit destroys it and a 29 hit breaks it.
		if (damageAmount >= (float)this.damageThreshold)
		{
			if (!this.broken)
			{
				this.SpawnShards(damagerObject);
			}
			this.SpecialWindowDestroy(damagerObject);
			return;
		}
		// A smaller hit breaks the window only once; later smaller hits change nothing more here.
		if (!this.broken)
		{
			this.broken = true;
			this.meleeCanPass = true;
			this.windowMeleeCanPass = true;
			this.hitWindowOnce = true;
			this.RemoveObjectAgent();
			base.StartCoroutine(this.JustDamaged());
			// The noise at the helper needs prisonObject 0, the server, a helper and no active
			// silence.
			if (this.prisonObject == 0 && this.gc.serverPlayer && this.windowHelper != null && !this.tempNoNoise)
			{
				this.gc.spawnerMain.SpawnNoise(this.windowHelper.tr.position, 2f, this.windowHelper, "WindowHelper");
			}
			Vector2 position = this.SetBrokenSprites();
			if (this.gc.serverPlayer && !this.tempNoNoise)
			{
				this.gc.spawnerMain.SpawnNoise(position, 1f, null, null);
			}
			if (!this.dontPlayMultAudio)
			{
				this.gc.audioHandler.Play(this, "WindowDamage");
			}
			// Stops the damage sound from playing again, including from SpecialWindowDestroy.
			this.dontPlayMultAudio = true;
			this.SpawnShards(damagerObject);
			// Shards are spawned here, and the SpawnShards action is also sent through objectMult.
			this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "SpawnShards");
			// While destroying is set, DestroyMe returns at once; lowerHitVol clears it one frame
			// later.
			this.destroying = true;
			base.StartCoroutine(this.lowerHitVol());
		}
	}

	public Vector2 SetBrokenSprites()
	{
		// Picks the broken sprite from windowHelperDir and returns a point 0.64 from the window,
		// on the side opposite that direction; for example, N gives y - 0.64. An empty or unknown
		// direction leaves the sprite unchanged and returns zero.
		Vector2 result = Vector2.zero;
		this.cantMakeFollowersAttack = true;
		this.meleeCanPass = true;
		string text = this.windowHelperDir;
		if (!(text == "N"))
		{
			if (!(text == "S"))
			{
				if (!(text == "E"))
				{
					if (text == "W")
					{
						base.SetObjectSprite("WindowBrokenNS");
						result = new Vector2(base.tr.position.x + 0.64f, base.tr.position.y);
					}
				}
				else
				{
					base.SetObjectSprite("WindowBrokenNS");
					result = new Vector2(base.tr.position.x - 0.64f, base.tr.position.y);
				}
			}
			else
			{
				base.SetObjectSprite("WindowBroken");
				result = new Vector2(base.tr.position.x, base.tr.position.y + 0.64f);
			}
		}
		else
		{
			base.SetObjectSprite("WindowBroken");
			result = new Vector2(base.tr.position.x, base.tr.position.y - 0.64f);
		}
		return result;
	}

	public IEnumerator TempNoNoise()
	{
		// StartCoroutine runs this up to its first yield at once, so the DamagedObject call that
		// started it already sees the flag set.
		this.tempNoNoise = true;
		yield return null;
		this.tempNoNoise = false;
		yield break;
	}

	public void SpecialWindowDestroy(PlayfieldObject damagerObject)
	{
		// Removes the window fully: the server broadcasts the wall removal in multiplayer, the
		// tile is reset as an open window and the helper leaves every object list before being
		// destroyed. E/W windows also mark the tiles above and below as destroyedWindow.
		this.specialDestroying = true;
		Door.freerAgent = this.lastHitByAgent;
		if (!this.dontPlayMultAudio)
		{
			this.gc.audioHandler.Play(this, "WindowDamage");
		}
		this.dontPlayMultAudio = true;
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			this.gc.playerAgent.objectMult.DestroyWall(base.tr.position, base.tr.position, false, false, null);
		}
		this.gc.tileInfo.DestroyWallTileAtPosition(base.tr.position.x, base.tr.position.y, true, this.lastHitByAgent);
		this.gc.tileInfo.SetupWindowAtPosition(base.tr.position.x, base.tr.position.y, true);
		// tileData's posX and posY are reused in the RPC below.
		TileData tileData = this.gc.tileInfo.GetTileData(base.tr.position);
		tileData.wallSide = wallSideType.None;
		this.reallyDestroyedWindow = true;
		if (this.windowHelper != null)
		{
			this.gc.playfieldObjectDic.Remove(this.windowHelper.UID);
			this.gc.objectRealList.Remove(this.windowHelper);
			this.gc.objectRealListActive.Remove(this.windowHelper);
			this.gc.objectRealListAnimator.Remove(this.windowHelper);
			this.gc.objectRealListUpdate.Remove(this.windowHelper);
			this.windowHelper.DestroyMe();
		}
		this.DestroyMe(damagerObject);
		if (this.direction == "E" || this.direction == "W")
		{
			this.gc.tileInfo.GetTileData(base.tr.position).destroyedWindow = true;
			this.gc.tileInfo.GetTileData(new Vector2(base.tr.position.x, base.tr.position.y + 0.64f)).destroyedWindow = true;
			this.gc.tileInfo.GetTileData(new Vector2(base.tr.position.x, base.tr.position.y - 0.64f)).destroyedWindow = true;
			if (this.gc.serverPlayer && this.gc.multiplayerMode)
			{
				this.gc.playerAgent.objectMult.CallRpcDestroyWindow(tileData.posX, tileData.posY);
			}
		}
	}

	public override void DestroyMe()
	{
		// Returns early while destroying is set. Otherwise it unregisters the window, non-server
		// clients reset the tile as an open window, and E/W windows mark three stacked tiles as
		// destroyed.
		if (this.destroying)
		{
			return;
		}
		base.DestroyMe();
		this.gc.windowList.Remove(this);
		if (!this.gc.serverPlayer)
		{
			this.gc.tileInfo.SetupWindowAtPosition(base.tr.position.x, base.tr.position.y, true);
		}
		if (this.direction == "E" || this.direction == "W")
		{
			TileData tileData = this.gc.tileInfo.GetTileData(base.tr.position);
			this.gc.tileInfo.GetTileData(base.tr.position).destroyedWindow = true;
			this.gc.tileInfo.GetTileData(new Vector2(base.tr.position.x, base.tr.position.y + 0.64f)).destroyedWindow = true;
			this.gc.tileInfo.GetTileData(new Vector2(base.tr.position.x, base.tr.position.y - 0.64f)).destroyedWindow = true;
			if (this.gc.serverPlayer && this.gc.multiplayerMode)
			{
				this.gc.playerAgent.objectMult.CallRpcDestroyWindow(tileData.posX, tileData.posY);
			}
		}
	}

	public IEnumerator lowerHitVol()
	{
		// After one frame, later hit noise drops from volume 2 to 1 and DestroyMe works again.
		yield return null;
		this.noiseHitVol = 1;
		this.destroying = false;
		yield break;
	}

	public void SpawnShards(PlayfieldObject damagerObject)
	{
		this.meleeCanPass = true;
		// One InvItem is reused, with its sprite changed before each of nine SpawnWreckage calls
		// at the window: sprites 1 to 5, then 2 to 5 again.
		InvItem invItem = new InvItem();
		invItem.invItemName = "Wreckage";
		invItem.SetupDetails(false);
		invItem.LoadItemSprite(this.objectName + "Wreckage1");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage2");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage3");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage4");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage5");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage2");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage3");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage4");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
		invItem.LoadItemSprite(this.objectName + "Wreckage5");
		this.gc.spawnerMain.SpawnWreckage(base.tr.position, invItem, this, damagerObject, false);
	}

	/// <summary>
	/// Set to Normal by SetVars and cleared on revert.
	/// </summary>
	public string windowType;

	/// <summary>
	/// The tile's wall material from before SpawnActions marked it Window; any value except Wood
	/// makes the window fireproof.
	/// </summary>
	public wallMaterialType wallMaterial;

	/// <summary>
	/// Set by SpecialWindowDestroy and cleared on revert.
	/// </summary>
	public bool reallyDestroyedWindow;

	/// <summary>
	/// True only during the frame started by TempNoNoise.
	/// </summary>
	public bool tempNoNoise;

	public bool specialDestroying;

	public WindowHelper windowHelper;

	/// <summary>
	/// Set from the spawn direction; SetBrokenSprites chooses by this field, not by direction.
	/// </summary>
	public string windowHelperDir;
}
