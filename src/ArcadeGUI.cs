/*
 * Runs one player slot's arcade join flow in four-player mode, as a small state machine whose
 * state is the string in gameState: PressStart, Continue, CharacterSelect or InGame. Awake caches
 * child panels and localized messages, and RealStart places the panel by slot and resets it to the
 * press-start prompt. RealStart then waits for the level load and decides whether the slot
 * resumes, goes to character select or is removed. Update polls the slot's buttons each frame to
 * move between states, and EndGame and SelectedCharacter carry a player out of and back into play.
 * All slots share gc.sessionData.fourPlayerActive, gc.playerAgentList and the camera target, so
 * adding or removing a player also hands the camera on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArcadeGUI : MonoBehaviour
{
	/// <summary>
	/// Find results are dereferenced at once, so children named PressStart, Continue and
	/// CharacterSelect (and the main GUI's PressStart) must exist.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.canvas = base.GetComponent<Canvas>();
		this.pressStartHolder = this.tr.Find("PressStart").gameObject;
		this.continueHolder = this.tr.Find("Continue").gameObject;
		this.characterSelectHolder = this.tr.Find("CharacterSelect").gameObject;
		this.pressStartText = this.pressStartHolder.transform.Find("PressStartText").GetComponent<Text>();
		this.continueText = this.continueHolder.transform.Find("ContinueText").GetComponent<Text>();
		this.continueCountText = this.continueHolder.transform.Find("ContinueCountText").GetComponent<Text>();
		// The press-start prompt is two localized strings joined by " - ".
		this.pressStartMessage = this.gc.nameDB.GetName("PressStart", "Interface") + " - " + this.gc.nameDB.GetName("ArcadeFreePlay", "Interface");
		this.waitMessage = this.gc.nameDB.GetName("ArcadeWait", "Interface");
		this.continueMessage = this.gc.nameDB.GetName("ArcadeContinue", "Interface");
		this.pressStartText.text = this.pressStartMessage;
		this.continueText.text = this.continueMessage;
		// This large prompt belongs to the main GUI; SetTextColor recolors it only for player 1 on
		// the Attract level.
		this.bigPressStartText = this.gc.mainGUI.transform.Find("PressStart").GetComponent<Text>();
		// In demo mode a player idle in game for this many seconds of real time is timed out.
		this.gameTimeOutStandard = 60f;
	}

	public void RealStart()
	{
		// Update does nothing until agent is set here, so this must run before the slot reacts to
		// input.
		this.agent = base.transform.GetComponentInParent<MainGUI>().agent;
		// isPlayer picks a screen quadrant: slots 1 and 2 share the upper row (y -115), 3 and 4
		// the lower (y -655), odd slots sit left (x -480). Any other value leaves the position
		// unchanged.
		if (this.agent.isPlayer == 1)
		{
			this.tr.localPosition = new Vector2(-480f, -115f);
			this.pressStartText.transform.localPosition = new Vector2(-174f, 140f);
		}
		if (this.agent.isPlayer == 2)
		{
			this.tr.localPosition = new Vector2(480f, -115f);
			this.pressStartText.transform.localPosition = new Vector2(156f, 140f);
		}
		if (this.agent.isPlayer == 3)
		{
			this.tr.localPosition = new Vector2(-480f, -655f);
			this.pressStartText.transform.localPosition = new Vector2(-174f, -310f);
		}
		if (this.agent.isPlayer == 4)
		{
			this.tr.localPosition = new Vector2(480f, -655f);
			this.pressStartText.transform.localPosition = new Vector2(156f, -310f);
		}
		this.CloseCharacterSelect();
		this.CloseContinue();
		this.OpenPressStart();
		// On the Attract level every slot is removed at once and the load wait is skipped.
		if (this.gc.levelType == "Attract")
		{
			this.RemovePlayer();
			return;
		}
		base.StartCoroutine(this.WaitForLoadComplete());
	}

	/// <summary>
	/// Polls once per frame until gc.loadComplete, then settles the slot's starting state.
	/// </summary>
	private IEnumerator WaitForLoadComplete()
	{
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		if (!this.gc.arcadeMode)
		{
			// Outside arcade mode the only change is dropping slot 4 in a three-player session.
			if (this.gc.sessionDataBig.threePlayer && this.agent.isPlayer == 4)
			{
				this.RemovePlayer();
				this.agent.mainGUI.HideToolbarAndOtherInfo();
			}
		}
		else
		{
			if (this.agent.isPlayer == 1)
			{
				// flag ends true only when no slot is marked active, e.g. all four
				// fourPlayerActive entries false.
				bool flag = true;
				for (int j = 0; j < this.gc.sessionData.fourPlayerActive.Length; j++)
				{
					if (this.gc.sessionData.fourPlayerActive[j])
					{
						flag = false;
					}
				}
				// Player 1 goes to character select on a fresh start with nobody active and nobody
				// having pressed start, or when player 1 pressed start on the attract screen.
				// RemovePlayer runs first to wipe the slot; OpenCharacterSelect then re-adds it to
				// playerAgentList.
				if ((flag && this.gc.sessionDataBig.fourPlayerStarted == 0) || this.gc.sessionDataBig.fourPlayerStarted == 1)
				{
					this.RemovePlayer();
					this.ClosePressStart();
					if (this.gc.arcadeMode)
					{
						this.OpenCharacterSelect();
					}
				}
				else if (this.gc.sessionData.fourPlayerActive[this.agent.isPlayer - 1])
				{
					this.ClosePressStart();
					this.StartGame();
				}
				else
				{
					this.RemovePlayer();
					this.agent.mainGUI.HideToolbarAndOtherInfo();
				}
			}
			else if (this.gc.sessionDataBig.fourPlayerStarted == this.agent.isPlayer)
			{
				this.RemovePlayer();
				this.ClosePressStart();
				this.OpenCharacterSelect();
				this.agent.mainGUI.HideToolbarAndOtherInfo();
			}
			else if (this.gc.sessionData.fourPlayerActive[this.agent.isPlayer - 1])
			{
				this.ClosePressStart();
				this.StartGame();
			}
			else
			{
				this.RemovePlayer();
				this.agent.mainGUI.HideToolbarAndOtherInfo();
			}
			// If the camera's current target can't be followed, it is passed to another usable
			// player.
			Agent agent = this.CanGiveCamera(true);
			if (agent != null)
			{
				this.gc.cameraScript.playerAgent = agent;
			}
			yield return null;
			// Clearing is held back one frame, so other slots' coroutines that resume in the same
			// frame can still read which player pressed start.
			this.gc.sessionDataBig.fourPlayerStarted = 0;
		}
		yield break;
	}

	public void OpenPressStart()
	{
		Debug.Log("OPEN PRESS START");
		if (this.gc.arcadeMode)
		{
			this.pressStartHolder.SetActive(true);
		}
		else
		{
			this.pressStartHolder.SetActive(false);
		}
		// The state becomes PressStart even when the prompt stays hidden outside arcade mode.
		this.gameState = "PressStart";
	}

	public void ClosePressStart()
	{
		this.pressStartHolder.SetActive(false);
	}

	public void OpenContinue()
	{
		Debug.Log("OPEN CONTINUE");
		this.continueHolder.SetActive(true);
		// Starting at 10.999 keeps the floored display at "10" for almost a full second; after 0.5
		// s, 10.499 still shows 10.
		this.countdownTime = 10.999f;
		this.continueCountText.text = string.Concat(10);
		this.gameState = "Continue";
	}

	public void CloseContinue()
	{
		this.continueHolder.SetActive(false);
	}

	public void OpenCharacterSelect()
	{
		this.characterSelectHolder.SetActive(true);
		// AddPlayer puts the agent back in playerAgentList, so join checks and the camera count it
		// while it picks a character.
		this.countdownTime = 0f;
		this.gameState = "CharacterSelect";
		this.AddPlayer();
		this.agent.mainGUI.ShowScrollingMenuPersonal("CharacterSelect", null);
	}

	public void CloseCharacterSelect()
	{
		this.agent.mainGUI.HideScrollingMenuPersonal();
	}

	/// <summary>
	/// Marks the slot active and restarts the idle timeout at gameTimeOutStandard (60 s).
	/// </summary>
	public void StartGame()
	{
		this.CloseCharacterSelect();
		this.gameState = "InGame";
		this.agent.disappearedArcade = false;
		this.gc.sessionData.fourPlayerActive[this.agent.isPlayer - 1] = true;
		this.agent.mainGUI.ShowToolbarAndOtherInfo();
		this.gameTimeOut = this.gameTimeOutStandard;
	}

	public void EndGame()
	{
		Debug.Log("END GAME");
		// A suicided agent takes the Dead notification path: each player's time is stopped and
		// fake death cleared, and no continue offer is opened.
		if (this.agent.suicided)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				base.StartCoroutine(this.gc.mainGUI.questNotification.Dead());
				this.gc.playerAgentList[i].stopTime = true;
				this.gc.playerAgentList[i].fakeDead = false;
				this.agent.disappearedArcade = true;
			}
		}
		else
		{
			// Traits added during play are kept in savedTraits so SelectedCharacter2 can restore
			// them if the player continues.
			for (int j = 0; j < this.agent.statusEffects.TraitList.Count; j++)
			{
				Trait trait = this.agent.statusEffects.TraitList[j];
				if (trait.addedInGame)
				{
					this.savedTraits.Add(trait);
				}
			}
			this.agent.disappearedArcade = true;
			this.gc.sessionData.fourPlayerActive[this.agent.isPlayer - 1] = false;
			this.agent.mainGUI.HideToolbarAndOtherInfo();
			this.OpenContinue();
			// The camera moves to the first usable player. This agent is skipped because
			// disappearedArcade was just set.
			for (int j = 0; j < this.gc.playerAgentList.Count; j++)
			{
				Agent agent = this.gc.playerAgentList[j];
				if (!agent.dead && !agent.ghost && !agent.disappearedArcade && !agent.finishedLevel)
				{
					this.gc.cameraScript.playerAgent = this.gc.playerAgentList[j];
					break;
				}
			}
			Agent agent2 = this.CanGiveCamera(true);
			if (agent2 != null)
			{
				this.gc.cameraScript.playerAgent = agent2;
				this.gc.cameraScript.fastLerpTime = 1f;
			}
		}
	}

	public Agent CanGiveCamera()
	{
		return this.CanGiveCamera(false);
	}

	/// <summary>
	/// A player is usable when not dead, ghost, disappeared or finished. With fromHere true and a
	/// usable camera target this returns null, meaning no change is needed. Otherwise it returns
	/// the first usable player other than this slot's agent, or null when there is none.
	/// </summary>
	public Agent CanGiveCamera(bool fromHere)
	{
		bool flag = true;
		if (this.gc.cameraScript.playerAgent != null & fromHere)
		{
			Agent playerAgent = this.gc.cameraScript.playerAgent;
			if (!playerAgent.dead && !playerAgent.ghost && !playerAgent.disappearedArcade && !playerAgent.finishedLevel)
			{
				flag = false;
			}
		}
		if (flag)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				Agent agent = this.gc.playerAgentList[i];
				if (agent != this.agent && !agent.dead && !agent.ghost && !agent.disappearedArcade && !agent.finishedLevel)
				{
					return this.gc.playerAgentList[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Idle timeout exit: plays the spawn effect and sound at the agent, hides all of its GUI,
	/// returns to the prompt and removes the player.
	/// </summary>
	public void TimedOut()
	{
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		this.gc.audioHandler.Play(this.agent, "Spawn");
		this.agent.mainGUI.HideEverything();
		this.CloseCharacterSelect();
		this.agent.mainGUI.HideToolbarAndOtherInfo();
		this.CloseContinue();
		this.OpenPressStart();
		this.RemovePlayer();
	}

	public void AddPlayer()
	{
		this.agent.inactivePlayer = false;
		// The Contains check keeps the agent from being listed twice when character select opens
		// again.
		if (!this.gc.playerAgentList.Contains(this.agent))
		{
			this.gc.playerAgentList.Add(this.agent);
		}
	}

	public void RemovePlayer()
	{
		// Wipes this slot's session progress and saved traits, so a later join starts from
		// nothing.
		this.gc.sessionData.ClearDataIndividual(this.agent.isPlayer);
		this.agent.skillPoints.levelsGained = 0;
		this.gc.sessionData.levelsGained[this.agent.isPlayer] = 0;
		this.savedTraits.Clear();
		this.agent.inactivePlayer = true;
		// The agent is hidden and marked dead and disappeared, so the usability checks in
		// CanGiveCamera and EndGame pass over it.
		this.agent.disappearedArcade = true;
		this.gc.sessionData.fourPlayerActive[this.agent.isPlayer - 1] = false;
		this.agent.SetInvisible(true);
		this.agent.statusEffects.Disappear(true);
		// The danger object is destroyed only on the server player.
		if (this.gc.serverPlayer && this.agent.danger != null)
		{
			this.agent.danger.DestroyLate();
		}
		this.agent.dead = true;
		this.gc.playerAgentList.Remove(this.agent);
		Agent agent = this.CanGiveCamera(true);
		if (agent != null)
		{
			this.gc.cameraScript.playerAgent = agent;
			this.gc.cameraScript.fastLerpTime = 1f;
		}
		Debug.Log("REMOVE PLAYER");
	}

	public void SelectedCharacter(string characterClass)
	{
		this.CloseCharacterSelect();
		Agent agent = null;
		float num = 10000f;
		// Finds the player nearest the camera, with 10000 as the starting distance. This agent is
		// in the list after AddPlayer and can be the one chosen; with an empty list the position
		// is left unchanged.
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent2 = this.gc.playerAgentList[i];
			float num2 = Vector2.Distance(this.gc.cameraScript.tr.position, agent2.tr.position);
			if (num2 < num)
			{
				num = num2;
				agent = agent2;
			}
		}
		if (agent != null)
		{
			this.agent.tr.position = this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 1.28f, true, false);
		}
		// The rebuild runs in a coroutine that waits one frame first.
		base.StartCoroutine(this.SelectedCharacter2(characterClass));
	}

	/// <summary>
	/// Resets the agent fully before turning it into characterClass: stats, effects, traits,
	/// equipment (the inventory is kept in debug mode), visibility, colliders, hitboxes and
	/// relationships. Then it restores saved traits, settles the camera and calls StartGame.
	/// </summary>
	public IEnumerator SelectedCharacter2(string characterClass)
	{
		yield return null;
		this.agent.RevertAllVars();
		this.agent.statusEffects.RemoveAllStatusEffects();
		this.agent.statusEffects.RemoveAllTraits();
		if (!this.gc.debugMode)
		{
			this.agent.inventory.ClearInventory(true);
		}
		this.agent.inventory.equippedWeapon = this.agent.inventory.fist;
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.inventory.equippedArmor = null;
		this.agent.inventory.equippedArmorHead = null;
		this.agent.inventory.defaultArmorHead = null;
		this.agent.inventory.startingHeadPiece = "";
		this.agent.inventory.buffDisplay.RemoveArmor("Armor");
		this.agent.inventory.buffDisplay.RemoveArmor("ArmorHead");
		this.agent.inventory.buffDisplay.RemoveSpecialAbility();
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.statusEffects.Reappear();
		this.agent.gun.enabled = true;
		this.agent.melee.enabled = true;
		this.agent.bulletsCanPass = false;
		this.agent.meleeCanPass = false;
		this.agent.FindSpeed();
		// An agent that fell in a hole is taken off it and its whole-body animation set to Dead
		// before it respawns.
		if (this.agent.FellInHole())
		{
			this.agent.SetOverHole(false);
			this.agent.fellInHole = false;
			this.agent.fellInHoleLocal = false;
			this.agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
		}
		this.agent.cantShowHealthBar = 1f;
		this.agent.objectSprite.SetRenderer("Off");
		this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
		if (this.agent.lightReal != null)
		{
			this.agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
		}
		this.agent.EnableColliderIfPossible();
		this.agent.EnableHitboxes(true);
		this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
		if (!this.gc.consoleVersion)
		{
			this.agent.EnableMouseboxes(true);
		}
		this.agent.disappeared = false;
		this.agent.agentSpriteTransform.gameObject.SetActive(true);
		this.agent.agentHitboxScript.shadowGO.SetActive(true);
		if (this.agent.lightReal != null)
		{
			this.agent.lightReal.gameObject.SetActive(true);
		}
		this.agent.playerIdentifier.SetActive(true);
		this.agent.interactionHelper.gameObject.SetActive(true);
		this.agent.knockedOut = false;
		this.agent.knockedOutLocal = false;
		this.gc.tileInfo.DirtyWalls();
		this.agent.agentHitboxScript.wholeBodyMode = 1;
		this.agent.StartCoroutine(this.agent.JustSpawnedFourPlayer());
		this.agent.relationships.RelList.Clear();
		this.agent.relationships.RelList2.Clear();
		// RelList2 is refilled with 150 new Relationship entries before the relationship lists are
		// reset and rebuilt.
		for (int j = 0; j < 150; j++)
		{
			this.agent.relationships.RelList2.Add(new Relationship());
		}
		this.agent.relationships.ResetAllRelationships();
		this.agent.relationships.SetupRelationshipList();
		this.agent.relationships.hateList.Clear();
		this.agent.relationships.loyalList.Clear();
		this.agent.relationships.alignedList.Clear();
		this.agent.relationships.alignedLoyalList.Clear();
		this.agent.agentHitboxScript.hasSetup = false;
		this.gc.spawnerMain.TransformAgent(this.agent, characterClass);
		this.agent.agentSpriteTransform.gameObject.SetActive(true);
		// hasSetup is cleared again right before StartSetup2 so the hitbox setup runs for the new
		// class.
		this.agent.agentHitboxScript.hasSetup = false;
		this.agent.agentHitboxScript.StartSetup2();
		this.agent.agentHitboxScript.prevDir = "";
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		this.gc.audioHandler.Play(this.agent, "Spawn");
		this.agent.StartCoroutine(this.agent.DisplayPlayerIndicator(2f));
		this.agent.playerIndicator.tr.position = new Vector3(this.agent.tr.position.x, this.agent.tr.position.y + 0.64f, 0f);
		this.agent.objectSprite.agentColorDirty = true;
		// Each saved trait the new class lacks is added and flagged addedInGame, so a later
		// EndGame saves it again. Traits the class already has are left as they are.
		for (int k = 0; k < this.savedTraits.Count; k++)
		{
			if (!this.agent.statusEffects.hasTrait(this.savedTraits[k].traitName))
			{
				this.agent.statusEffects.AddTrait(this.savedTraits[k].traitName);
				for (int l = 0; l < this.agent.statusEffects.TraitList.Count; l++)
				{
					Trait trait = this.agent.statusEffects.TraitList[l];
					if (trait.traitName == this.savedTraits[k].traitName)
					{
						trait.addedInGame = true;
					}
				}
			}
		}
		this.savedTraits.Clear();
		// The camera goes to this agent only when no other usable player can hold it.
		if (this.CanGiveCamera(true) == null)
		{
			this.gc.cameraScript.playerAgent = this.agent;
			this.gc.cameraScript.fastLerpTime = 1f;
		}
		this.StartGame();
		yield break;
	}

	/// <summary>
	/// Joining is blocked outside arcade mode, while loading, while every listed player has
	/// finished the level, while the quest sheet or a menu is open, or while any player has
	/// suicided. Example: two players with only one finished leaves flag false, so joining is
	/// allowed. A blocked check also sets the wait message.
	/// </summary>
	private bool CanJoinGame()
	{
		if (!this.gc.arcadeMode)
		{
			return false;
		}
		bool flag = true;
		bool flag2 = false;
		if (this.gc.playerAgentList.Count == 0)
		{
			flag = false;
		}
		else
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (!this.gc.playerAgentList[i].finishedLevel)
				{
					flag = false;
				}
				if (this.gc.playerAgentList[i].suicided)
				{
					flag2 = true;
				}
			}
		}
		if (!this.gc.loadComplete || flag || this.gc.mainGUI.openedQuestSheet || flag2 || this.gc.menuGUI.onMenu)
		{
			this.pressStartText.text = this.waitMessage;
			return false;
		}
		return true;
	}

	public void SetTextColor()
	{
		float num = 0f;
		// Each slot gets a fixed hue; any other slot number keeps hue 0.
		switch (this.agent.isPlayer)
		{
		case 1:
			num = 0.525f;
			break;
		case 2:
			num = 0.305f;
			break;
		case 3:
			num = 0.825f;
			break;
		case 4:
			num = 0.12f;
			break;
		}
		// Saturation pulses between 0 and 1 as (sin+1)/2, with a period of about 1.26 s (2π/5). It
		// uses real time, so it keeps pulsing while the game is paused.
		float num2 = Mathf.Sin(1f * Time.realtimeSinceStartup * 5f);
		if (this.gc.levelType == "Attract" && this.agent.isPlayer == 1)
		{
			num = 0.12f;
			this.bigPressStartText.color = HSBColor.ToColor(new HSBColor(num, 1f * ((num2 + 1f) / 2f), 1f));
		}
		this.pressStartText.color = HSBColor.ToColor(new HSBColor(num, 1f * ((num2 + 1f) / 2f), 1f));
		this.continueText.color = this.pressStartText.color;
		this.continueCountText.color = this.pressStartText.color;
	}

	private void Update()
	{
		// Nothing runs until RealStart has set agent and while the canvas is hidden.
		if (this.agent == null || !this.canvas.enabled)
		{
			return;
		}
		this.SetTextColor();
		if (this.gc.fourPlayerMode)
		{
			// In demo mode, once no players remain, player 1's panel restarts the game.
			// restartingDemo stops repeated restart calls.
			if (this.gc.demoMode && this.agent.isPlayer == 1 && this.gc.loadComplete && !this.gc.loadLevel.recentlyStartedLevel && !this.gc.levelTransitioning && !this.gc.loadLevel.restartingGame && this.gc.playerAgentList.Count == 0 && this.gc.levelType != "Attract" && !this.restartingDemo)
			{
				this.restartingDemo = true;
				this.gc.loadLevel.RestartGame(201);
			}
			if (this.gameState == "PressStart")
			{
				if (this.CanJoinGame())
				{
					this.pressStartText.text = this.pressStartMessage;
					this.canJoin = true;
					// Reads the menu button of this slot's own input player, indexed isPlayer - 1.
					if (this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButtonDown(this.gc.playerControl.menuJStr[this.agent.isPlayer - 1]))
					{
						if (this.gc.levelType == "Attract")
						{
							// On the Attract level pressing start records the slot and starts a
							// new game instead of opening character select here.
							this.gc.sessionDataBig.fourPlayerStarted = this.agent.isPlayer;
							this.gc.sessionDataBig.nextLevelType = "";
							this.gc.menuGUI.PressedStartGame(1);
							return;
						}
						this.ClosePressStart();
						this.OpenCharacterSelect();
						return;
					}
				}
				else
				{
					this.pressStartText.text = this.waitMessage;
				}
			}
			else if (this.gameState == "Continue")
			{
				if (this.CanJoinGame())
				{
					if (this.countdownTime > 0f)
					{
						if (Time.timeScale != 0f)
						{
							// Dividing by timeScale counts down in real time: at timeScale 0.5 and
							// deltaTime 0.01 it subtracts 0.02. While time is stopped the
							// countdown freezes.
							this.countdownTime -= Time.deltaTime * (1f / Time.timeScale);
						}
						// Flooring shows whole seconds, e.g. 3.7 shows "3". The countdown starts
						// at 10.999, so the % 60 never changes the value.
						this.countdownTimeSeconds = Mathf.Floor(this.countdownTime % 60f).ToString();
						this.continueCountText.text = this.countdownTimeSeconds;
						if (this.countdownTime <= 0f)
						{
							// When the countdown runs out the slot goes back to the prompt and the
							// player is removed.
							this.CloseContinue();
							this.OpenPressStart();
							this.RemovePlayer();
						}
						else if (this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButtonDown(this.gc.playerControl.menuJStr[this.agent.isPlayer - 1]) || this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButtonDown(this.gc.playerControl.interactStr[this.agent.isPlayer - 1]))
						{
							// Either the menu or the interact button accepts the continue offer.
							this.CloseContinue();
							this.OpenCharacterSelect();
						}
					}
				}
				else
				{
					this.pressStartText.text = this.waitMessage;
				}
			}
			else if (!(this.gameState == "CharacterSelect"))
			{
				// The idle timeout applies only in demo mode to a player in game who hasn't
				// finished the level.
				if (this.gameState == "InGame" && !this.agent.finishedLevel && this.gc.demoMode)
				{
					if (Time.timeScale != 0f)
					{
						this.gameTimeOut -= Time.deltaTime * (1f / Time.timeScale);
					}
					if (this.gameTimeOut <= 0f)
					{
						this.TimedOut();
					}
				}
			}
		}
	}

	public GameController gc;

	public Transform tr;

	public Agent agent;

	public Canvas canvas;

	/// <summary>
	/// Holds one of PressStart, Continue, CharacterSelect or InGame, set by the Open methods and
	/// StartGame.
	/// </summary>
	public string gameState;

	/// <summary>
	/// Seconds left on the continue countdown, counted in real time.
	/// </summary>
	private float countdownTime;

	private string countdownTimeSeconds;

	/// <summary>
	/// Seconds of real time left before TimedOut, reset by StartGame.
	/// </summary>
	public float gameTimeOut;

	public float gameTimeOutStandard;

	private bool canJoin;

	public GameObject pressStartHolder;

	public GameObject continueHolder;

	public GameObject characterSelectHolder;

	private string pressStartMessage;

	private string waitMessage;

	private string continueMessage;

	public Text pressStartText;

	public Text continueText;

	public Text continueCountText;

	public Text bigPressStartText;

	/// <summary>
	/// Traits gathered by EndGame and re-added by SelectedCharacter2, and emptied by either that
	/// method or RemovePlayer.
	/// </summary>
	public List<Trait> savedTraits = new List<Trait>();

	/// <summary>
	/// Set once a demo restart is requested, so Update doesn't request it again.
	/// </summary>
	private bool restartingDemo;
}
