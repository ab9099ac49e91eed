/*
 * Opens and closes four interfaces for one player's MainGUI: character select, the shared
 * scrolling menu, the per-player personal scrolling menu and character creation. Each Show path
 * hides other interfaces, enables the screen's canvas, raycaster and scroll views, and sets the
 * matching opened flag on every active player's MainGUI (mainGUI2 in coop, mainGUI3 and mainGUI4
 * in four-player mode). Each Hide path clears those flags and uses a justClosed flag so the close
 * animation, sound and time-scale restore start only once. Coroutines poll a flag each frame
 * (setup done, client data loaded, platform storage read) before going on. HideCharacterSelect can
 * start InitialCharacterSelect when a character must still be chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Coroutine that opens character select once the select script reports didSetupCharacters2. It
	/// clears other interfaces, resets selection on every MainGUI, shows one player panel per
	/// active player and then starts the open animation.
	/// </summary>
	private IEnumerator ShowCharacterSelect1()
	{
		// Polls once per frame; nothing below runs until setup finishes, so the screen never opens
		// while the flag stays false.
		while (!this.characterSelectScript.didSetupCharacters2)
		{
			yield return null;
		}
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.HideLocalCoopStuff();
		// On a client, player 0's earlier choice is unaccepted with both flags false before the
		// screen is shown.
		if (!this.gc.serverPlayer)
		{
			this.characterSelectScript.UnAcceptChoice(0, false, false);
		}
		// Runs alongside the rest of this method and raises justOpened only for the frame in which
		// the screen opens.
		base.StartCoroutine(this.ShowCharacterSelect2());
		// Per-player HUD hiding follows the player count: coop hides 1 and 2, four-player hides 1
		// to 3, and 4 as well unless threePlayer. A three-player game hides 1, 2 and 3 only.
		this.gc.nonClickableGUI.gameObject.SetActive(false);
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.nonClickableGUI2.gameObject.SetActive(false);
			if (this.gc.fourPlayerMode)
			{
				this.gc.nonClickableGUI3.gameObject.SetActive(false);
				if (!this.gc.sessionDataBig.threePlayer)
				{
					this.gc.nonClickableGUI4.gameObject.SetActive(false);
				}
			}
		}
		// HideCharacterSelect shows the nugget display again when it closes the screen in
		// HomeBase.
		if (this.gc.levelType == "HomeBase")
		{
			this.gc.nuggetDisplay.gameObject.SetActive(false);
		}
		this.agent.mainGUI.invInterface.HideTarget();
		// An item still being dragged is put back before the inventory is covered.
		if (this.agent.mainGUI.invInterface.draggedInvItem != null)
		{
			this.agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		this.RemoveQuestNotificationEndGame();
		this.agent.worldSpaceGUI.HideEverything();
		this.characterSelectScript.canvas.enabled = true;
		// Mouse raycasting is only enabled when gc.playerAgent uses the keyboard; for any other
		// controller the accept button is hidden below.
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.characterSelect.GetComponent<GraphicRaycaster>().enabled = true;
		}
		// In four-player mode mainGUI4 is flagged even in a three-player game, unlike the panels
		// and HUD handling.
		this.gc.mainGUI.openedCharacterSelect = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedCharacterSelect = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedCharacterSelect = true;
				this.gc.mainGUI4.openedCharacterSelect = true;
			}
		}
		// The reset is guarded by null checks, not by the game mode, so any MainGUI that exists
		// gets it.
		this.curSelectedChild = 0;
		if (this.gc.mainGUI2 != null)
		{
			this.gc.mainGUI2.curSelectedChild = 0;
		}
		if (this.gc.mainGUI3 != null)
		{
			this.gc.mainGUI3.curSelectedChild = 0;
		}
		if (this.gc.mainGUI4 != null)
		{
			this.gc.mainGUI4.curSelectedChild = 0;
		}
		if (this.gc.playerAgent.controllerType != "Keyboard")
		{
			this.characterSelectScript.acceptButton.SetActive(false);
		}
		// Panels: solo shows only player 1, coop adds player 2, four-player adds 3, and 4 unless
		// threePlayer.
		if (!this.gc.coopMode && !this.gc.fourPlayerMode)
		{
			this.characterSelectScript.player2Tr.gameObject.SetActive(false);
			this.characterSelectScript.player3Tr.gameObject.SetActive(false);
			this.characterSelectScript.player4Tr.gameObject.SetActive(false);
		}
		else if (this.gc.coopMode)
		{
			this.characterSelectScript.player2Tr.gameObject.SetActive(true);
			this.characterSelectScript.player3Tr.gameObject.SetActive(false);
			this.characterSelectScript.player4Tr.gameObject.SetActive(false);
		}
		else if (this.gc.fourPlayerMode && this.gc.sessionDataBig.threePlayer)
		{
			this.characterSelectScript.player2Tr.gameObject.SetActive(true);
			this.characterSelectScript.player3Tr.gameObject.SetActive(true);
			this.characterSelectScript.player4Tr.gameObject.SetActive(false);
		}
		else if (this.gc.fourPlayerMode && !this.gc.sessionDataBig.threePlayer)
		{
			this.characterSelectScript.player2Tr.gameObject.SetActive(true);
			this.characterSelectScript.player3Tr.gameObject.SetActive(true);
			this.characterSelectScript.player4Tr.gameObject.SetActive(true);
		}
		// All four accept boxes start hidden, so no choice shows as accepted when the screen
		// opens.
		this.characterSelectScript.acceptBox1.SetActive(false);
		this.characterSelectScript.acceptBox2.SetActive(false);
		this.characterSelectScript.acceptBox3.SetActive(false);
		this.characterSelectScript.acceptBox4.SetActive(false);
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.characterSelectScript.characterSelectSelectables1.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		this.characterSelectScript.SelectInitialAgent();
		// The black background is removed unless an initial select is running or a forced pick
		// applies. Example: curLevel 0 in HomeBase with mustSelectCharacter true gives false on
		// both sides of the OR, so the background stays.
		if (((this.gc.sessionDataBig.curLevel != 0 && this.gc.levelType != "HomeBase") || (!this.gc.alphasMode && !this.gc.sessionDataBig.mustSelectCharacter)) && !this.doingInitialCharacterSelect)
		{
			GameObject gameObject = this.characterSelectScript.transform.Find("BlackBackground").gameObject;
			if (gameObject.activeSelf)
			{
				gameObject.SetActive(false);
			}
		}
		base.StartCoroutine(this.ShowInterfaceAnim("CharacterSelect"));
		yield break;
	}

	/// <summary>
	/// justOpened is true for the opening frame; the yield resumes on the next frame and clears it.
	/// </summary>
	private IEnumerator ShowCharacterSelect2()
	{
		this.characterSelectScript.justOpened = true;
		yield return null;
		this.characterSelectScript.justOpened = false;
		yield break;
	}

	/// <summary>
	/// Closes with announcing on, so the hide sound and HUD restore can run.
	/// </summary>
	public void HideCharacterSelect()
	{
		this.HideCharacterSelect(true);
	}

	/// <summary>
	/// Three stages: restore the HUD if the screen was open and announcing; close the screen and
	/// unaccept every player's choice when the condition allows it; then start
	/// InitialCharacterSelect if a character still has to be picked.
	/// </summary>
	public void HideCharacterSelect(bool doAnnounce)
	{
		// The HUD restore mirrors ShowCharacterSelect1: outside HomeBase the per-player
		// non-clickable GUIs return, in HomeBase the nugget display does.
		if (this.openedCharacterSelect && !this.menuGUI.onMenu && doAnnounce)
		{
			if (this.gc.levelType != "HomeBase")
			{
				this.gc.audioHandler.Play(this.agent, "HideInterface");
				this.gc.nonClickableGUI.gameObject.SetActive(true);
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					this.gc.nonClickableGUI2.gameObject.SetActive(true);
					if (this.gc.fourPlayerMode)
					{
						this.gc.nonClickableGUI3.gameObject.SetActive(true);
						if (!this.gc.sessionDataBig.threePlayer)
						{
							this.gc.nonClickableGUI4.gameObject.SetActive(true);
						}
					}
				}
			}
			else
			{
				this.gc.nuggetDisplay.gameObject.SetActive(true);
			}
		}
		// The screen closes if loading has not completed early, or if no forced pick applies
		// outside initial select. After load in HomeBase with alphasMode or mustSelectCharacter,
		// or during initial select, it stays open.
		if (!this.gc.loadCompleteEarly || (((!this.gc.alphasMode && !this.gc.sessionDataBig.mustSelectCharacter) || this.gc.levelType != "HomeBase") && !this.doingInitialCharacterSelect))
		{
			// Only player 1's MainGUI closes the screen, and it clears the flags and choices for
			// every player, using the same player-count pattern as the HUD.
			if (this.agent.isPlayer == 1)
			{
				this.ReturnQuestNotificationEndGame();
				this.gc.mainGUI.openedCharacterSelect = false;
				this.characterSelectScript.UnAcceptChoice(0, doAnnounce, false);
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					this.characterSelectScript.UnAcceptChoice(1, doAnnounce);
					if (this.gc.fourPlayerMode)
					{
						this.characterSelectScript.UnAcceptChoice(2, doAnnounce);
						if (!this.gc.sessionDataBig.threePlayer)
						{
							this.characterSelectScript.UnAcceptChoice(3, doAnnounce);
						}
					}
				}
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					this.gc.mainGUI2.openedCharacterSelect = false;
					if (this.gc.fourPlayerMode)
					{
						this.gc.mainGUI3.openedCharacterSelect = false;
						this.gc.mainGUI4.openedCharacterSelect = false;
					}
				}
				// Only the first close while justClosedCharacterSelect is false starts the
				// animation and sound; this method sets the flag and never clears it.
				if (!this.justClosedCharacterSelect)
				{
					this.justClosedCharacterSelect = true;
					base.StartCoroutine(this.HideInterfaceAnim("CharacterSelect"));
					this.gc.audioHandler.Play(this.agent, "HideInterface");
				}
			}
		}
		// elevatorLevel is reset in HomeBase on every call, including calls that leave the screen
		// open.
		if (this.gc.levelType == "HomeBase")
		{
			this.gc.sessionDataBig.elevatorLevel = -1;
		}
		// The initial select starts only for player 1, outside an initial select, before early
		// load completes and while the game is running. It also needs a forced pick in HomeBase,
		// or multiplayer with no newCharacter yet.
		if (!this.doingInitialCharacterSelect && !this.gc.loadCompleteEarly && this.agent.isPlayer == 1 && !this.questNotification.gameIsOver && ((this.gc.alphasMode || this.gc.sessionDataBig.mustSelectCharacter) && this.gc.levelType == "HomeBase" || (this.gc.multiplayerMode && (this.gc.sessionDataBig.newCharacter == "" || this.gc.sessionDataBig.newCharacter == null))))
		{
			// Multiplayer first tries to reuse the name stored in agentName at the loaded player
			// colour, with index 1 when the colour is 0. loadedPlayerColor 3 reads agentName[3]; a
			// non-empty name is copied and the coroutine is skipped.
			if (this.gc.multiplayerMode && (this.gc.sessionDataBig.newCharacter == "" || this.gc.sessionDataBig.newCharacter == null))
			{
				int num = 1;
				if (this.gc.loadedPlayerColor != 0)
				{
					num = this.gc.loadedPlayerColor;
				}
				if (this.gc.sessionData.agentName[num] != "" && this.gc.sessionData.agentName[num] != null)
				{
					this.gc.sessionDataBig.newCharacter = this.gc.sessionData.agentName[num];
					return;
				}
			}
			base.StartCoroutine(this.InitialCharacterSelect());
		}
	}

	/// <summary>
	/// Hides the agent, waits for client data and early load, then waits for the menu to close. It
	/// then opens character select, or in multiplayer HomeBase gives the player a fixed character
	/// based on colour.
	/// </summary>
	public IEnumerator InitialCharacterSelect()
	{
		Debug.Log("InitialCharacterSelect");
		this.agent.SetInvisible(true);
		this.agent.statusEffects.Disappear(true);
		// The flag is raised only in multiplayer outside HomeBase while the game is running; the
		// later branch test depends on it.
		if (this.gc.multiplayerMode && this.gc.levelType != "HomeBase" && !this.questNotification.gameIsOver)
		{
			this.doingInitialCharacterSelect = true;
		}
		// The value is taken before any waiting, so a change made while waiting does not affect
		// this run.
		bool doingClientRestoringCharacter = this.gc.clientRestoringCharacter;
		// Clients wait until loadedClientData is set; the server goes on at once.
		if (!this.gc.serverPlayer)
		{
			while (!this.gc.loadedClientData)
			{
				yield return null;
			}
		}
		bool flag = true;
		// A successful restore skips everything else. The fail flag is cleared on every run, so
		// each run starts with it false.
		if (doingClientRestoringCharacter && !this.gc.clientRestoringCharacterFail)
		{
			this.doingInitialCharacterSelect = false;
			flag = false;
		}
		this.gc.clientRestoringCharacterFail = false;
		if (flag)
		{
			while (!this.gc.loadCompleteEarly)
			{
				yield return null;
			}
			// In multiplayer outside HomeBase the selection continues only when
			// doingInitialCharacterSelect is set, which is not the case after the game has ended.
			if (!this.gc.multiplayerMode || this.doingInitialCharacterSelect || this.gc.levelType == "HomeBase")
			{
				Debug.Log("InitialCharacterSelect2");
				// do-while waits at least one frame, then keeps waiting while the menu object is
				// active.
				do
				{
					yield return null;
				}
				while (this.gc.mainGUI.menuGUI.gameObject.activeSelf);
				Debug.Log("InitialCharacterSelect3 " + this.gc.levelType);
				if (this.gc.multiplayerMode && this.gc.levelType != "HomeBase")
				{
					this.gc.mainGUI.fader.GetComponent<Fader>().FadeIn();
				}
				this.gc.mainGUI.proTip.gameObject.SetActive(false);
				this.gc.mainGUI.proTip.ClearProTip();
				if (this.gc.multiplayerMode)
				{
					this.gc.playerAgent.objectMult.ShowChatCommand("Welcome");
				}
				// Every case except multiplayer HomeBase opens the select screen; that case uses
				// the fixed assignment below.
				if (!this.gc.multiplayerMode || !(this.gc.levelType == "HomeBase"))
				{
					this.ShowCharacterSelect();
				}
				if (this.gc.multiplayerMode && this.gc.levelType == "HomeBase")
				{
					this.agent.statusEffects.Reappear();
					// Colours 1 to 4 map to fixed characters; any other colour leaves newCharacter
					// as it was before the transform.
					if (this.agent.playerColor == 1)
					{
						this.gc.sessionDataBig.newCharacter = "Hobo";
					}
					else if (this.agent.playerColor == 2)
					{
						this.gc.sessionDataBig.newCharacter = "Soldier";
					}
					else if (this.agent.playerColor == 3)
					{
						this.gc.sessionDataBig.newCharacter = "Gangbanger";
					}
					else if (this.agent.playerColor == 4)
					{
						this.gc.sessionDataBig.newCharacter = "Thief";
					}
					this.gc.spawnerMain.TransformAgent(this.agent, this.gc.sessionDataBig.newCharacter);
					// The hitbox is set up again after the transform: hasSetup is cleared,
					// StartSetup2 runs and prevDir is emptied.
					this.agent.agentHitboxScript.hasSetup = false;
					this.agent.agentHitboxScript.StartSetup2();
					this.agent.agentHitboxScript.prevDir = "";
					// Curtains and fader are forced to the faded-out state; clients then run
					// SetupMore5 and ask the server to check the HomeBase selection.
					this.gc.mainGUI.curtains.SetActive(true);
					this.gc.mainGUI.fader.SetActive(true);
					this.gc.mainGUI.fader.GetComponent<Animator>().Play("FadedOut", 0, 0f);
					if (!this.gc.serverPlayer)
					{
						this.gc.loadLevel.SetupMore5();
					}
					this.agent.objectMult.CharacterSelected(this.gc.sessionDataBig.newCharacter);
					this.doingInitialCharacterSelect = false;
					if (!this.gc.serverPlayer)
					{
						this.gc.playerAgent.objectMult.CallCmdCheckIfOnHomeBaseCharacterSelect();
					}
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Opens the shared scrolling menu for a menu type. It fills the script's fields, flags every
	/// active player's MainGUI and opens at once, except config menus on UWP or GDK, which load
	/// storage first.
	/// </summary>
	public void ShowScrollingMenu(string type, PlayfieldObject otherObject, Agent myAgent)
	{
		Debug.Log("Show Scrolling Menu " + type);
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.HideLocalCoopStuff();
		this.scrollingMenu.GetComponent<Canvas>().enabled = true;
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.scrollingMenu.GetComponent<GraphicRaycaster>().enabled = true;
		}
		this.scrollingMenuScript.scrollView.enabled = true;
		if (this.scrollingMenuScript.scrollViewDetails != null)
		{
			this.scrollingMenuScript.scrollViewDetails.enabled = true;
		}
		this.scrollingMenuScript.agent = this.agent;
		this.scrollingMenuScript.otherObject = otherObject;
		this.scrollingMenuScript.menuType = type;
		// This later assignment wins, so the script's agent ends up as myAgent.
		this.scrollingMenuScript.agent = myAgent;
		this.openedScrollingMenu = true;
		this.gc.mainGUI.openedScrollingMenu = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedScrollingMenu = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedScrollingMenu = true;
				this.gc.mainGUI4.openedScrollingMenu = true;
			}
		}
		this.curSelectedChild = 0;
		// Example: "TraitConfigs" on GDK goes to ShowScrollingMenuAsync, and the return skips the
		// immediate open below.
		if ((this.gc.usingUWP || this.gc.usingGDK) && (type == "RewardConfigs" || type == "TraitConfigs" || type == "MutatorConfigs"))
		{
			base.StartCoroutine(this.ShowScrollingMenuAsync(type, otherObject, myAgent));
			return;
		}
		this.scrollingMenuScript.OpenScrollingMenu();
		base.StartCoroutine(this.ShowInterfaceAnim("ScrollingMenu"));
		base.StartCoroutine(this.scrollingMenuScript.ScrollingMenuCoroutine());
		this.HideExtraInfoAndMinimap();
		// FreeItems in single player slows mainTimeScale to 0.2; HideScrollingMenu restores
		// selectedTimeScale for that menu type.
		if (type == "FreeItems" && !this.gc.multiplayerMode)
		{
			this.gc.mainTimeScale = 0.2f;
		}
	}

	/// <summary>
	/// Blocks interface control and raycasts through the black screen while save storage is read,
	/// then runs the same open steps as ShowScrollingMenu and lifts the block.
	/// </summary>
	private IEnumerator ShowScrollingMenuAsync(string type, PlayfieldObject otherObject, Agent myAgent)
	{
		this.gc.mainGUI.noInterfaceControlExternal = true;
		this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
		this.gc.mainGUI.noInterfaceControl = true;
		if (this.gc.usingUWP)
		{
			// Reads the container listing, then waits each frame until gettingContainerInfo
			// clears.
			this.gc.uwpFunctions.fileNames.Clear();
			this.gc.uwpFunctions.GetContainerInfo();
			while (this.gc.uwpFunctions.gettingContainerInfo)
			{
				yield return null;
			}
			this.gc.uwpFunctions.fileNamesMultiple.Clear();
			this.gc.uwpFunctions.fileObjectsMultiple.Clear();
			this.gc.uwpFunctions.loadingMultipleData = 0;
			// Each file whose name contains "RC_" raises the counter before its load starts. With
			// 3 matches the counter becomes 3, and the loop below waits until it falls to zero.
			for (int i = 0; i < this.gc.uwpFunctions.fileNames.Count; i++)
			{
				if (this.gc.uwpFunctions.fileNames[i].Contains("RC_"))
				{
					this.gc.uwpFunctions.loadingMultipleData++;
					this.gc.uwpFunctions.LoadMultipleData(this.gc.uwpFunctions.fileNames[i], this.gc.uwpFunctions.fileNames[i]);
				}
			}
			while (this.gc.uwpFunctions.loadingMultipleData > 0)
			{
				yield return null;
			}
		}
		else if (this.gc.usingGDK)
		{
			this.gc.gdkFunctions.fileNames.Clear();
			this.gc.gdkFunctions.GetContainerInfo();
			while (this.gc.gdkFunctions.gettingContainerInfo)
			{
				yield return null;
			}
			this.gc.gdkFunctions.fileNamesMultiple.Clear();
			this.gc.gdkFunctions.fileObjectsMultiple.Clear();
			this.gc.gdkFunctions.loadingMultipleData = 0;
			for (int j = 0; j < this.gc.gdkFunctions.fileNames.Count; j++)
			{
				if (this.gc.gdkFunctions.fileNames[j].Contains("RC_"))
				{
					this.gc.gdkFunctions.loadingMultipleData++;
					// The GDK load also gets the type with "Light" appended, for example
					// "RewardConfigsLight".
					this.gc.gdkFunctions.LoadMultipleData(this.gc.gdkFunctions.fileNames[j], type + "Light", this.gc.gdkFunctions.fileNames[j]);
				}
			}
			while (this.gc.gdkFunctions.loadingMultipleData > 0)
			{
				yield return null;
			}
		}
		this.scrollingMenuScript.OpenScrollingMenu();
		base.StartCoroutine(this.ShowInterfaceAnim("ScrollingMenu"));
		base.StartCoroutine(this.scrollingMenuScript.ScrollingMenuCoroutine());
		this.HideExtraInfoAndMinimap();
		if (type == "FreeItems" && !this.gc.multiplayerMode)
		{
			this.gc.mainTimeScale = 0.2f;
		}
		// justPressedInteract is cleared before control returns, then the three blocking flags are
		// released.
		myAgent.mainGUI.invInterface.justPressedInteract = false;
		this.gc.mainGUI.noInterfaceControlExternal = false;
		this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;
		this.gc.mainGUI.noInterfaceControl = false;
		yield break;
	}

	/// <summary>
	/// The hide sound is skipped when ShowInterface, BuyItem or AddTrait is in
	/// soundsPlayingRecently.
	/// </summary>
	public void HideScrollingMenu()
	{
		if (this.openedScrollingMenu && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !this.gc.audioHandler.soundsPlayingRecently.Contains("BuyItem") && !this.gc.audioHandler.soundsPlayingRecently.Contains("AddTrait"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		// The time scale is restored for FreeItems whatever the multiplayer state.
		if (this.scrollingMenuScript.menuType == "FreeItems")
		{
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
		}
		if (this.scrollingMenuScript.otherObject != null)
		{
			// Any exception from StopInteraction is swallowed; otherObject then stays set, since
			// it is cleared after the call.
			try
			{
				this.scrollingMenuScript.otherObject.StopInteraction();
				this.scrollingMenuScript.otherObject = null;
			}
			catch
			{
			}
		}
		this.gc.mainGUI.openedScrollingMenu = false;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedScrollingMenu = false;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedScrollingMenu = false;
				this.gc.mainGUI4.openedScrollingMenu = false;
			}
		}
		// The first close while justClosedScrollingMenu is false closes the script and starts the
		// hide animation and ReturnFromTimescaleZero. While a level is running and loaded, it also
		// resets the gameplay-button lock.
		if (!this.justClosedScrollingMenu)
		{
			this.justClosedScrollingMenu = true;
			this.scrollingMenuScript.CloseScrollingMenu();
			base.StartCoroutine(this.HideInterfaceAnim("ScrollingMenu"));
			base.StartCoroutine(this.ReturnFromTimescaleZero());
			if (!this.gc.finishedLevel && this.gc.loadCompleteEarly)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
		}
	}

	/// <summary>
	/// Trait menus (UpgradeTrait, RemoveTrait, ChangeTraitRandom) hide only this agent's object
	/// buttons and leave the other interfaces open; other types hide everything.
	/// </summary>
	public void ShowScrollingMenuPersonal(string type, PlayfieldObject otherObject)
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		if (type == "UpgradeTrait" || type == "RemoveTrait" || type == "ChangeTraitRandom")
		{
			this.agent.worldSpaceGUI.HideObjectButtons();
		}
		else
		{
			this.HideEverything();
		}
		this.scrollingMenuPersonal.GetComponent<Canvas>().enabled = true;
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.scrollingMenuPersonal.GetComponent<GraphicRaycaster>().enabled = true;
		}
		this.scrollingMenuPersonalScript.scrollView.enabled = true;
		this.scrollingMenuPersonalScript.scrollViewDetails.enabled = true;
		this.scrollingMenuPersonalScript.otherObject = otherObject;
		this.scrollingMenuPersonalScript.menuType = type;
		this.scrollingMenuPersonalScript.agent = this.agent;
		this.openedScrollingMenuPersonal = true;
		this.curSelectedChild = 0;
		this.scrollingMenuPersonalScript.OpenScrollingMenu();
		base.StartCoroutine(this.ShowInterfaceAnim("ScrollingMenuPersonal"));
		// In coop or four-player mode the toolbar is hidden while the menu is open;
		// HideScrollingMenuPersonal shows it again.
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.HideToolbarAndOtherInfo();
		}
		base.StartCoroutine(this.scrollingMenuPersonalScript.ScrollingMenuCoroutine());
		// In HomeBase the first player's nugget display is raised to sorting order 2 while the
		// menu is open, and set back to 0 on hide.
		if (this.gc.levelType == "HomeBase" && this.agent == this.gc.playerAgent)
		{
			this.gc.nuggetDisplay.GetComponent<Canvas>().sortingOrder = 2;
		}
		// Trait menus slow time to 0.2 only in solo play with slowMotionMenus set, and mark
		// openedScrollingMenuPersonalSlow; otherwise time goes back to selectedTimeScale.
		if (type == "UpgradeTrait" || type == "RemoveTrait" || type == "ChangeTraitRandom")
		{
			if (this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode || !this.gc.sessionDataBig.slowMotionMenus)
			{
				this.gc.mainTimeScale = this.gc.selectedTimeScale;
				return;
			}
			this.gc.mainTimeScale = 0.2f;
			this.openedScrollingMenuPersonalSlow = true;
		}
	}

	/// <summary>
	/// Besides undoing the open, this also stops the agent's current interactionHelper object. It
	/// brings the toolbar back in coop, and in four-player mode outside HomeBase while the game is
	/// running.
	/// </summary>
	public void HideScrollingMenuPersonal()
	{
		if (this.openedScrollingMenuPersonal && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !this.gc.audioHandler.soundsPlayingRecently.Contains("BuyItem") && !this.gc.audioHandler.soundsPlayingRecently.Contains("AddTrait"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		// Exceptions are swallowed here as in HideScrollingMenu.
		if (this.scrollingMenuPersonalScript.otherObject != null)
		{
			try
			{
				this.scrollingMenuPersonalScript.otherObject.StopInteraction();
				this.scrollingMenuPersonalScript.otherObject = null;
			}
			catch
			{
			}
		}
		if (this.agent.interactionHelper.interactionObjectReal != null)
		{
			this.agent.interactionHelper.interactionObjectReal.StopInteraction();
		}
		if (this.gc.coopMode)
		{
			this.ShowToolbarAndOtherInfo();
		}
		this.openedScrollingMenuPersonal = false;
		// Guarded like the shared menu, so the close animation and time-scale restore start once.
		if (!this.justClosedScrollingMenuPersonal)
		{
			this.justClosedScrollingMenuPersonal = true;
			this.scrollingMenuPersonalScript.CloseScrollingMenu();
			base.StartCoroutine(this.HideInterfaceAnim("ScrollingMenuPersonal"));
			base.StartCoroutine(this.ReturnFromTimescaleZero());
			if (!this.gc.finishedLevel && this.gc.loadCompleteEarly)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
		}
		if (this.gc.levelType == "HomeBase" && this.agent == this.gc.playerAgent)
		{
			this.gc.nuggetDisplay.GetComponent<Canvas>().sortingOrder = 0;
		}
		if (this.gc.fourPlayerMode && !this.gc.mainGUI.questNotification.gameIsOver && this.gc.levelType != "HomeBase")
		{
			this.ShowToolbarAndOtherInfo();
		}
		// The slow flag is cleared on every call, whether or not the menu was open.
		this.openedScrollingMenuPersonalSlow = false;
	}

	/// <summary>
	/// Closes the personal menu and world-space GUI of every player in playerAgentList, this one
	/// included.
	/// </summary>
	public void HideLocalCoopStuff()
	{
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			this.gc.playerAgentList[i].mainGUI.HideScrollingMenuPersonal();
			this.gc.playerAgentList[i].worldSpaceGUI.HideEverything();
		}
	}

	/// <summary>
	/// In the free version only the CantDo sound plays. Otherwise each player's curSelected is
	/// saved, the stored slot is slotNumber minus 32 (35 becomes 3), flags are set and the screen
	/// is shown by ShowCharacterCreation2.
	/// </summary>
	public void ShowCharacterCreation(PlayfieldObject otherObject, Agent myAgent, int slotNumber)
	{
		if (this.gc.freeVersion)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo");
			return;
		}
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			this.gc.playerAgentList[i].mainGUI.previousCurSelectedCharSelect = this.gc.playerAgentList[i].mainGUI.curSelected;
		}
		this.openedCharacterCreation = true;
		this.characterCreation.GetComponent<GraphicRaycaster>().enabled = true;
		this.characterCreationScript.scrollViewLoad.enabled = true;
		this.characterCreationScript.scrollViewTraits.enabled = true;
		this.characterCreationScript.scrollViewItems.enabled = true;
		this.characterCreationScript.scrollViewAbilities.enabled = true;
		this.characterCreationScript.scrollViewBigQuests.enabled = true;
		this.characterCreationScript.agent = this.agent;
		this.characterCreationScript.otherObject = otherObject;
		this.characterCreationScript.agent = myAgent;
		this.characterCreationScript.slotNumber = slotNumber - 32;
		this.RemoveQuestNotificationEndGame();
		this.gc.mainGUI.openedCharacterCreation = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedCharacterCreation = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedCharacterCreation = true;
				this.gc.mainGUI4.openedCharacterCreation = true;
			}
		}
		this.curSelectedChild = 0;
		this.characterCreationScript.OpenCharacterCreation();
		base.StartCoroutine(this.ShowCharacterCreation2(otherObject, myAgent, slotNumber));
	}

	/// <summary>
	/// Blocks input while a console, UWP or GDK build (not fakeConsole) waits each frame for
	/// loadedCharacter; other builds go on at once.
	/// </summary>
	private IEnumerator ShowCharacterCreation2(PlayfieldObject otherObject, Agent myAgent, int slotNumber)
	{
		this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
		this.gc.mainGUI.noInterfaceControl = true;
		if ((this.gc.consoleVersion || this.gc.usingUWP || this.gc.usingGDK) && !this.gc.fakeConsole)
		{
			while (!this.characterCreationScript.loadedCharacter)
			{
				yield return null;
			}
		}
		this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;
		this.gc.mainGUI.noInterfaceControl = false;
		this.gc.audioHandler.PlayMust(this.agent, "ShowInterface");
		this.characterCreation.GetComponent<Canvas>().enabled = true;
		// loadedCharacter is set true here on every platform, including those that did not wait
		// for it.
		this.characterCreationScript.loadedCharacter = true;
		this.characterCreation.GetComponent<Canvas>().enabled = true;
		this.characterCreation.GetComponent<GraphicRaycaster>().enabled = true;
		this.characterCreationScript.scrollViewLoad.enabled = true;
		this.characterCreationScript.scrollViewTraits.enabled = true;
		this.characterCreationScript.scrollViewItems.enabled = true;
		this.characterCreationScript.scrollViewAbilities.enabled = true;
		this.characterCreationScript.scrollViewBigQuests.enabled = true;
		base.StartCoroutine(this.characterCreationScript.ScrollingMenuCoroutine());
		this.HideExtraInfoAndMinimap();
		this.gc.SetCursorVisible(true);
		yield break;
	}

	/// <summary>
	/// Works as a back action, for player 1 only. An open sub-panel such as "SavePrompt" is closed
	/// on its own and the screen stays. An unsubmitted creation closes the workshop prompt or
	/// submission or opens the cancel prompt. Only otherwise is the whole screen closed.
	/// </summary>
	public void HideCharacterCreation()
	{
		if (this.agent.isPlayer != 1)
		{
			return;
		}
		if (this.characterCreationScript.selectedSpace == "Load")
		{
			this.characterCreationScript.CloseLoad();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "CancelPrompt")
		{
			this.characterCreationScript.CloseCancelPrompt();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "SavePrompt")
		{
			this.characterCreationScript.CloseSavePrompt();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "WorkshopSubmitPrompt")
		{
			this.characterCreationScript.CloseWorkshopSubmitPrompt();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "ClearCharacterPrompt")
		{
			this.characterCreationScript.CloseClearCharacterPrompt();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "DeletePrompt")
		{
			this.characterCreationScript.CloseDeletePrompt();
			return;
		}
		if (this.characterCreationScript.selectedSpace == "Notification")
		{
			this.characterCreationScript.CloseNotification();
			return;
		}
		// While workshop content is being submitted this returns without doing anything.
		if (this.characterCreationScript.showingCharacterCreation && !this.characterCreationScript.submittedWorkshopContent)
		{
			if (!this.characterCreationScript.submittingWorkshopContent)
			{
				if (this.characterCreationScript.workshopSubmission.activeSelf)
				{
					if (this.characterCreationScript.workshopSubmitPrompt.gameObject.activeSelf)
					{
						this.characterCreationScript.CloseWorkshopSubmitPrompt();
						return;
					}
					this.characterCreationScript.CloseWorkshopSubmission();
					return;
				}
				else
				{
					this.characterCreationScript.OpenCancelPrompt();
				}
			}
			return;
		}
		// The hide sound is skipped if ShowInterface or OpenMenu is in soundsPlayingRecently.
		if (this.openedCharacterCreation && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !this.gc.audioHandler.soundsPlayingRecently.Contains("OpenMenu"))
		{
			this.gc.audioHandler.PlayMust(this.agent, "HideInterface");
		}
		if (this.characterCreationScript.otherObject != null)
		{
			try
			{
				this.characterCreationScript.otherObject.StopInteraction();
				this.characterCreationScript.otherObject = null;
			}
			catch
			{
			}
		}
		this.gc.mainGUI.openedCharacterCreation = false;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedCharacterCreation = false;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedCharacterCreation = false;
				this.gc.mainGUI4.openedCharacterCreation = false;
			}
		}
		// The first close while justClosedCharacterCreation is false disables the canvas,
		// raycaster and every scroll view, then restores the time scale and the gameplay-button
		// lock.
		if (!this.justClosedCharacterCreation)
		{
			this.justClosedCharacterCreation = true;
			this.characterCreation.GetComponent<Canvas>().enabled = false;
			this.characterCreation.GetComponent<GraphicRaycaster>().enabled = false;
			this.characterCreationScript.scrollViewLoad.enabled = false;
			this.characterCreationScript.scrollViewTraits.enabled = false;
			this.characterCreationScript.scrollViewItems.enabled = false;
			this.characterCreationScript.scrollViewAbilities.enabled = false;
			this.characterCreationScript.scrollViewBigQuests.enabled = false;
			// In multiplayer with character select still open, the chat log is reopened without
			// input.
			if (this.gc.multiplayerMode && this.openedCharacterSelect)
			{
				this.gc.chatLog.OpenedChatNoInput();
			}
			base.StartCoroutine(this.ReturnFromTimescaleZero());
			if (!this.gc.finishedLevel && this.gc.loadCompleteEarly)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
		}
		// ShowCharacterCreation2 made the cursor visible; after load it is hidden again when
		// gc.playerAgent does not use the keyboard.
		if (this.gc.playerAgent != null && this.gc.loadComplete && this.gc.playerAgent.controllerType != "Keyboard")
		{
			this.gc.SetCursorVisible(false);
		}
	}
}
