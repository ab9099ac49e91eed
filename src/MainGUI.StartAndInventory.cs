/*
 * Sets up and drives one player's screen interface: RealStart puts each listed panel into its
 * hidden starting state, wires the control-remapping objects for the first player, and lays out
 * panels directly when uiAnims is off. Opening and closing the inventory goes through
 * ShowInventory and HideInventory. They close conflicting panels or world interactions, choose the
 * slot to focus, set openedInventory, and start ShowInterfaceAnim or HideInterfaceAnim. The
 * numbered coroutines then fade the inventory or switch off its canvas. ShowUseOnInventory reuses
 * the inventory to pick an item for a world object by retagging every slot as "UseOn". Much of the
 * behaviour branches on whether the agent's controller type is "Keyboard" and on the coop or
 * four-player mode flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Falls back to gc.playerAgent when no agent was assigned, because every later step
	/// dereferences agent. It hides the panels before setting any other state.
	/// </summary>
	public void RealStart()
	{
		if (agent == null)
		{
			agent = gc.playerAgent;
		}
		HideInventory();
		HideCharacterSheet();
		HideBigImage();
		HideSetSeed();
		HideBigMessage();
		HideCreditsList();
		// In four-player mode the arcade GUI is left as it is; in every other mode it starts
		// hidden.
		if (!gc.fourPlayerMode)
		{
			HideArcadeGUI();
		}
		HideStatsScreen();
		HideCharacterSelect();
		HideScrollingMenu();
		HideScrollingMenuPersonal();
		HideCharacterCreation();
		HideDialogueBox();
		if (gc.fourPlayerMode && fourPlayerNoToolbar)
		{
			HideToolbar();
		}
		// Only the first player's instance looks up the remapping objects by name and hands them
		// to menuGUI. GameObject.Find returns null when nothing matches, and the result is
		// dereferenced at once, so ControlMapper2 (and ControlMapper off console) has to be
		// present in the scene.
		if (agent == gc.playerAgent)
		{
			controlMapper = GameObject.Find("ControlMapper");
			// On console builds the first mapper is deactivated and never given to menuGUI; the
			// second mapper is wired in both cases.
			if (!gc.consoleVersion)
			{
				controlMapperCanvas = controlMapper.transform.Find("Canvas").transform;
				menuGUI.controlMapper = controlMapper.GetComponent<Rewired.UI.ControlMapper.ControlMapper>();
				menuGUI.controlMapperCanvas = controlMapperCanvas;
			}
			else
			{
				controlMapper.gameObject.SetActive(value: false);
			}
			controlMapper2 = GameObject.Find("ControlMapper2");
			controlMapper2Canvas = controlMapper2.transform.Find("Canvas").transform;
			menuGUI.controlMapper2 = controlMapper2.GetComponent<Rewired.UI.ControlMapper.ControlMapper>();
			menuGUI.controlMapper2Canvas = controlMapper2Canvas;
		}
		invInterface.HideItemButtons();
		invInterface.itemButtons.GetComponent<CanvasGroup>().alpha = 0f;
		invInterface.database.invInterface = invInterface;
		// For any controller type other than "Keyboard", these panels stop blocking raycasts so
		// pointer hits pass through them; setSeed is the only one checked for null.
		if (agent.controllerTypeSpecific != "Keyboard")
		{
			inventory.GetComponent<CanvasGroup>().blocksRaycasts = false;
			characterSheet.GetComponent<CanvasGroup>().blocksRaycasts = false;
			bigImage.GetComponent<CanvasGroup>().blocksRaycasts = false;
			if (setSeed != null)
			{
				setSeed.GetComponent<CanvasGroup>().blocksRaycasts = false;
			}
			arcadeGUI.GetComponent<CanvasGroup>().blocksRaycasts = false;
			toolbar.GetComponent<CanvasGroup>().blocksRaycasts = false;
			invInterface.itemButtons.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		// The flag makes the two long-running coroutines start once per instance even if RealStart
		// runs again, while Start2 starts on every call. The analog coroutine gets a zero-based
		// index, so player 1 passes 0.
		if (!startedMainGUICoroutines)
		{
			StartCoroutine(TimeIndependentUpdate());
			StartCoroutine(gc.playerControl.analogNEWSUpdate(agent.isPlayer - 1));
			startedMainGUICoroutines = true;
		}
		StartCoroutine(Start2());
		targetItem = null;
		// The minimap stays open only with the "AlwaysOn" setting and one of three layouts:
		// neither coop nor four-player; coop with splitScreen set or splitScreenMode other than
		// "Split"; four-player with splitScreen, "Split" four-player mode, or threePlayer.
		// Example: coop, splitScreen false, mode "Split" fails, so the minimap animates out.
		if (gc.sessionDataBig.minimapSetting == "AlwaysOn" && ((!gc.coopMode && !gc.fourPlayerMode) || (gc.coopMode && (gc.splitScreen || gc.splitScreenMode != "Split")) || (gc.fourPlayerMode && (gc.splitScreen || gc.splitScreenModeFourPlayer == "Split" || gc.sessionDataBig.threePlayer))))
		{
			openedMinimap = true;
		}
		else
		{
			openedMinimap = false;
			StartCoroutine(HideInterfaceAnim("Minimap"));
		}
		if (!uiAnims)
		{
			RectTransform component = GetInterfaceGO("QuestSheet").GetComponent<RectTransform>();
			component.anchoredPosition = new Vector3(component.anchoredPosition.x, 0f);
			component = GetInterfaceGO("Inventory").GetComponent<RectTransform>();
			// Inventory height: outside four-player, keyboard uses -107.3 and other controllers
			// -7.3. In four-player, players 1–2 sit at 725 and players 3–4 at -7.3; any other
			// isPlayer value leaves y unchanged.
			if (!gc.fourPlayerMode)
			{
				if (agent.controllerType == "Keyboard")
				{
					component.anchoredPosition = new Vector3(component.anchoredPosition.x, -107.3f);
				}
				else
				{
					component.anchoredPosition = new Vector3(component.anchoredPosition.x, -7.3f);
				}
			}
			else if (agent.isPlayer == 1 || agent.isPlayer == 2)
			{
				component.anchoredPosition = new Vector3(component.anchoredPosition.x, 725f);
			}
			else if (agent.isPlayer == 3 || agent.isPlayer == 4)
			{
				component.anchoredPosition = new Vector3(component.anchoredPosition.x, -7.3f);
			}
			component = GetInterfaceGO("CharacterSheet").GetComponent<RectTransform>();
			// Character sheet x: players 1 and 3 go to -750. Players 2 and 4 go to 340, or to 702
			// in four-player arcade mode.
			float x = 340f;
			if (gc.fourPlayerMode && gc.arcadeMode)
			{
				x = 702f;
			}
			if (agent == gc.playerAgent || agent == gc.playerAgent3)
			{
				component.anchoredPosition = new Vector3(-750f, component.anchoredPosition.y);
			}
			else if (agent == gc.playerAgent2 || agent == gc.playerAgent4)
			{
				component.anchoredPosition = new Vector3(x, component.anchoredPosition.y);
			}
			// The personal scrolling menu is shrunk to 0.75, while every other panel below is
			// reset to unit scale.
			component = GetInterfaceGO("ScrollingMenuPersonal").GetComponent<RectTransform>();
			component.localScale = new Vector3(0.75f, 0.75f, 1f);
			component = GetInterfaceGO("CharacterSelect").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("StatsScreen").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("ItemButtons").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("BigImage").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("SetSeed").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("BigMessage").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("ScrollingMenu").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("CharacterCreation").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("Minimap").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("Chest").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("NPCChest").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("UseOn").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("ObjectButtons").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = GetInterfaceGO("ObjectNameDisplay").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Waits one frame before hiding the quest sheet, so the hide happens after the frame in which
	/// RealStart ran.
	/// </summary>
	public IEnumerator Start2()
	{
		yield return null;
		HideQuestSheet();
	}

	/// <summary>
	/// A lighter setup that only applies the agent fallback and the database back-reference; it
	/// hides no panels and starts no coroutines.
	/// </summary>
	public void RealStartB()
	{
		if (agent == null)
		{
			agent = gc.playerAgent;
		}
		invInterface.database.invInterface = invInterface;
	}

	public void OnPointerEnter(PointerEventData data)
	{
		// overInterface is set only when this object is named "MainGUI", but leaving clears it on
		// any object.
		if (base.name == "MainGUI")
		{
			overInterface = true;
		}
	}

	public void OnPointerExit(PointerEventData data)
	{
		overInterface = false;
	}

	/// <summary>
	/// Closes only the panels whose opened flag is set, then clears showingInterface; the toolbar
	/// and minimap are not touched.
	/// </summary>
	public void HideEverything()
	{
		if (openedInventory)
		{
			HideInventory();
		}
		if (openedCharacterSheet)
		{
			HideCharacterSheet();
		}
		if (openedQuestSheet)
		{
			HideQuestSheet();
		}
		if (openedBigImage)
		{
			HideBigImage();
		}
		if (openedSetSeed)
		{
			HideSetSeed();
		}
		if (openedBigMessage)
		{
			HideBigMessage();
		}
		if (openedCharacterSelect)
		{
			HideCharacterSelect();
		}
		if (openedScrollingMenu)
		{
			HideScrollingMenu();
		}
		if (openedScrollingMenuPersonal)
		{
			HideScrollingMenuPersonal();
		}
		if (openedCharacterCreation)
		{
			HideCharacterCreation();
		}
		showingInterface = false;
	}

	public void ToggleInventory()
	{
		// Ignored while the agent is dead, a ghost or hoisting, while buttons are locked, or on
		// the "HomeBase" level.
		if (!agent.dead && !agent.ghost && !gc.playerControl.cantPressButtons && !(gc.levelType == "HomeBase") && !agent.isHoisting)
		{
			if (openedInventory)
			{
				HideInventory();
			}
			else
			{
				ShowInventory();
			}
		}
	}

	public void ToggleCharacterSheet()
	{
		if (!agent.dead && !agent.ghost && !gc.playerControl.cantPressButtons && !(gc.levelType == "HomeBase"))
		{
			if (openedCharacterSheet)
			{
				HideCharacterSheet();
			}
			else
			{
				ShowCharacterSheet();
			}
		}
	}

	public void ToggleQuestSheet()
	{
		// Unlike the other toggles, a ghost may open the quest sheet, but only in a game that is
		// neither coop nor four-player.
		if (!agent.dead && (!agent.ghost || (!gc.coopMode && !gc.fourPlayerMode)) && !gc.playerControl.cantPressButtons && !(gc.levelType == "HomeBase"))
		{
			if (openedQuestSheet)
			{
				HideQuestSheet();
			}
			else
			{
				ShowQuestSheet(null);
			}
		}
	}

	public void ToggleFromButton(string myButton)
	{
		bool flag = true;
		// While the quest sheet canvas is open for player 2, 3 or 4, every button press here is
		// ignored; unknown button names also do nothing.
		if (questSheetScript.canvasEnabled && questSheetScript.openedByPlayer != null && (questSheetScript.openedByPlayer == gc.playerAgent2 || questSheetScript.openedByPlayer == gc.playerAgent3 || questSheetScript.openedByPlayer == gc.playerAgent4))
		{
			flag = false;
		}
		if (!flag)
		{
			return;
		}
		switch (myButton)
		{
		case "Inventory":
			ToggleInventory();
			break;
		case "CharacterSheet":
			ToggleCharacterSheet();
			break;
		case "QuestSheet":
			ToggleQuestSheet();
			break;
		}
	}

	public void ShowMainMenu()
	{
		// Does nothing while a pro tip is on screen. The open sound always plays on
		// gc.playerAgent, whichever instance calls it.
		if (!gc.proTip.protipOnScreen)
		{
			HideExtraInfoAndMinimap();
			menuGUI.OpenMainMenu();
			gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		}
	}

	public void HideMainMenu()
	{
		menuGUI.CloseMainMenu();
	}

	public IEnumerator JustOpenedClosedMenuYield(bool isOpen)
	{
		// The flag stays true for exactly one frame; onMenu is cleared only when the menu was
		// closed.
		justOpenedClosedMenuMult = true;
		yield return null;
		justOpenedClosedMenuMult = false;
		if (!isOpen)
		{
			menuGUI.onMenu = false;
		}
	}

	public IEnumerator ClosingMenu()
	{
		closingMenu = true;
		// WaitForSeconds uses scaled time, so this delay stretches or stalls with Time.timeScale.
		yield return new WaitForSeconds(0.1f);
		if (!menuGUI.titleScreen)
		{
			menuGUI.onMenu = false;
		}
		closingMenu = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			// This local shadows the agent field, so inside the loop agent means each listed
			// player.
			Agent agent = gc.playerAgentList[i];
			// Only local players whose helper is active and whose collider width is exactly 0.98
			// are touched. The size is set to 1.7 and back to 0.98 in the same frame, then
			// RefreshMe starts on the helper.
			if (agent.localPlayer && agent.interactionHelper.gameObject.activeSelf && agent.interactionHelper.boxCollider2D.size.x == 0.98f)
			{
				agent.interactionHelper.boxCollider2D.size = new Vector2(1.7f, 1.7f);
				agent.interactionHelper.boxCollider2D.size = new Vector2(0.98f, 0.98f);
				agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
			}
		}
	}

	public void ShowInventory()
	{
		gc.audioHandler.Play(agent, "ShowInterface");
		// With a controller, any current use-on or object-button interaction is stopped, except
		// when ShowUseOnInventory drives this call (justOpenedUseOn) or chest2 is open. Every
		// panel is then hidden.
		if (agent.controllerType != "Keyboard")
		{
			if (agent.worldSpaceGUI.openedUseOn || agent.worldSpaceGUI.openedObjectButtons)
			{
				if (!justOpenedUseOn && !agent.worldSpaceGUI.openedChest2)
				{
					agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
				}
			}
			HideEverything();
			agent.worldSpaceGUI.HideEverything2();
		}
		else
		{
			// With a keyboard, only the tooltip and four panels close, so a chest or other windows
			// can stay open beside the inventory.
			invInterface.HideTooltip();
			if (openedQuestSheet)
			{
				HideQuestSheet();
			}
			if (openedCharacterSheet)
			{
				HideCharacterSheet();
			}
			if (openedBigImage)
			{
				HideBigImage();
			}
			if (openedSetSeed)
			{
				HideSetSeed();
			}
			// When a chest was opened through object buttons, only those buttons close; otherwise
			// the interaction stops unless a use-on is being opened.
			if (agent.worldSpaceGUI.openedObjectButtons && agent.worldSpaceGUI.openedChest2)
			{
				agent.worldSpaceGUI.HideObjectButtons();
			}
			else if ((agent.worldSpaceGUI.openedUseOn || agent.worldSpaceGUI.openedObjectButtons) && !justOpenedUseOn)
			{
				agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
			}
		}
		// Callers can set dontHideTarget to keep the current target across opening.
		if (!dontHideTarget)
		{
			agent.mainGUI.invInterface.HideTarget();
		}
		if (agent.controllerType != "Keyboard" && agent.mainGUI.invInterface.draggedInvItem != null)
		{
			agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		invContent.GetComponent<Canvas>().enabled = true;
		// The raycaster is enabled based on gc.playerAgent's controller, not on this instance's
		// agent.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			invContent.GetComponent<GraphicRaycaster>().enabled = true;
		}
		invInterface.UpdateInvInterface();
		// Focus goes to lastSelectedSlot only when curSelected exists and is not TakeAllButton,
		// and that slot is not a chest slot. Otherwise it goes to lastSelectedPlayerSlot, or to
		// Slots[20] if that is null, which needs at least 21 slots.
		if (curSelected == null || curSelected.name == "TakeAllButton" || lastSelectedSlot == null)
		{
			if (lastSelectedPlayerSlot != null)
			{
				curSelected = lastSelectedPlayerSlot;
			}
			else
			{
				curSelected = invInterface.Slots[20].GetComponent<Selectable>();
			}
		}
		else if (lastSelectedSlot.GetComponent<InvSlot>().slotType == "Chest" || lastSelectedSlot.GetComponent<InvSlot>().slotType == "NPCChest")
		{
			if (lastSelectedPlayerSlot != null)
			{
				curSelected = lastSelectedPlayerSlot;
			}
			else
			{
				curSelected = invInterface.Slots[20].GetComponent<Selectable>();
			}
		}
		else
		{
			curSelected = lastSelectedSlot;
		}
		lastSelectedPlayerSlotChest = null;
		lastSelectedChestSlot = null;
		invInterface.transparentInventory = false;
		openedInventory = true;
		StartCoroutine(ShowInterfaceAnim("Inventory"));
		// Under pauseOnMenus the inventory coroutine is started on every open.
		if (gc.pauseOnMenus)
		{
			StartCoroutine(invInterface.inventoryCoroutine());
		}
		// Four-player hides the toolbar along with the health, buff, skill and status displays. A
		// single-screen controller hides only the toolbar, and a keyboard keeps it.
		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}
		else if (agent.controllerType != "Keyboard")
		{
			HideToolbar();
		}
		invInterface.SetTooltipPosition("High", "Under");
	}

	/// <summary>
	/// Each frame adds 0.15 alpha and 0.0375 scale until alpha reaches 1 or the inventory closes.
	/// From alpha 0 that takes 7 frames (0.15 × 7 = 1.05) and grows the scale by 0.2625.
	/// </summary>
	public IEnumerator ShowInventory2()
	{
		CanvasGroup myCanvasGroup = inventory.GetComponent<CanvasGroup>();
		RectTransform myRectTransform = inventory.GetComponent<RectTransform>();
		while (myCanvasGroup.alpha < 1f && openedInventory)
		{
			myRectTransform.localScale = new Vector3(myRectTransform.localScale.x + 0.0375f, myRectTransform.localScale.y + 0.0375f, 1f);
			myCanvasGroup.alpha += 0.15f;
			yield return null;
		}
		if (openedInventory)
		{
			invContent.GetComponent<Canvas>().enabled = true;
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				invContent.GetComponent<GraphicRaycaster>().enabled = true;
			}
		}
	}

	public void HideInventory()
	{
		// Closing a use-on inventory stops the interaction unless the agent is operating. A
		// non-server player also sends a stop command, which names simple objects by position and
		// others by network ID. Any exception is logged rather than thrown.
		if (agent.worldSpaceGUI.openedUseOn)
		{
			PlayfieldObject component = agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>();
			HideUseOnInventory();
			try
			{
				if (!agent.isOperating)
				{
					component.interactingAgent = agent;
					component.StopInteraction();
					if (!gc.serverPlayer)
					{
						Debug.Log("CmdStopInteract " + this);
						if (component.simpleObject)
						{
							agent.objectMult.CallCmdStopInteractSimpleObject(component.tr.position);
						}
						else
						{
							agent.objectMult.CallCmdStopInteract(component.objectNetID);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("Failed StopInteraction");
			}
		}
		Debug.Log("HideInventory Sound Debug: " + openedInventory + " - " + gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") + " - " + gc.audioHandler.soundsPlayingRecently.Contains("BeginCombine") + " - " + gc.audioHandler.soundsPlayingRecently.Contains("SelectItem") + " - " + gc.audioHandler.soundsPlayingRecently.Contains("TakeMoney") + " - " + gc.audioHandler.soundsPlayingRecently.Contains("BuyItem"));
		// The hide sound plays only if the inventory was open and none of these five sounds played
		// recently, so closing just after opening, combining, selecting, taking money or buying
		// stays silent.
		if (openedInventory && !gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !gc.audioHandler.soundsPlayingRecently.Contains("BeginCombine") && !gc.audioHandler.soundsPlayingRecently.Contains("SelectItem") && !gc.audioHandler.soundsPlayingRecently.Contains("TakeMoney") && !gc.audioHandler.soundsPlayingRecently.Contains("BuyItem"))
		{
			gc.audioHandler.Play(agent, "HideInterface");
		}
		if (agent.worldSpaceGUI.openedChest || agent.worldSpaceGUI.openedNPCChest)
		{
			if (agent.worldSpaceGUI.openedChest)
			{
				agent.worldSpaceGUI.HideChest(agent);
			}
			if (agent.worldSpaceGUI.openedNPCChest)
			{
				agent.worldSpaceGUI.HideNPCChest(agent);
			}
			// Each StopInteraction sits in its own try, so a failure on the object still lets the
			// agent call run; both failures are swallowed.
			try
			{
				invInterface.chestDatabase.objectReal.StopInteraction();
			}
			catch
			{
			}
			try
			{
				invInterface.chestDatabase.agent.StopInteraction();
			}
			catch
			{
			}
		}
		// A pending "Combine" target is cancelled and the slots are marked dirty for redraw.
		if (targetItem != null && targetItem.itemType == "Combine")
		{
			invInterface.HideTarget();
			invInterface.DirtySlots();
		}
		for (int i = 0; i < AllSlots.Count; i++)
		{
			InvSlot invSlot = AllSlots[i];
			// Player and chest slots still under the pointer get ExitSlot, so their hover state
			// does not survive the close.
			if (invSlot.overSlot && (invSlot.slotType == "Player" || invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest"))
			{
				invSlot.ExitSlot();
			}
		}
		if (openedItemButtons)
		{
			invInterface.HideItemButtons();
		}
		if (agent.controllerType != "Keyboard")
		{
			invInterface.HideTooltip();
			try
			{
				// Putting the dragged item back is attempted only for controllers, and any failure
				// is ignored.
				invInterface.PutDraggedItemBack();
			}
			catch
			{
			}
		}
		openedInventory = false;
		// The closing animation starts only while justClosedInventory is false, and the flag is
		// set here; openedInventory is cleared either way.
		if (!justClosedInventory)
		{
			justClosedInventory = true;
			StartCoroutine(HideInterfaceAnim("Inventory"));
		}
		// Four-player restores the player's displays unless the game is over; a single-screen
		// controller restores only the toolbar.
		if (gc.fourPlayerMode && !gc.mainGUI.questNotification.gameIsOver)
		{
			ShowToolbarAndOtherInfo();
		}
		else if (agent.controllerType != "Keyboard")
		{
			ShowToolbar();
		}
		invInterface.SetTooltipPosition("Low", "Under");
	}

	public IEnumerator HideInventory2()
	{
		CanvasGroup myCanvasGroup = inventory.GetComponent<CanvasGroup>();
		RectTransform myRectTransform = inventory.GetComponent<RectTransform>();
		// The reverse of ShowInventory2: from alpha 1 it takes 7 frames, and it stops early if the
		// inventory reopens. The canvas is switched off only if it is still closed at the end.
		while (myCanvasGroup.alpha > 0f && !openedInventory)
		{
			myRectTransform.localScale = new Vector3(myRectTransform.transform.localScale.x - 0.0375f, myRectTransform.transform.localScale.y - 0.0375f, 1f);
			myCanvasGroup.alpha -= 0.15f;
			yield return null;
		}
		if (!openedInventory)
		{
			invContent.GetComponent<Canvas>().enabled = false;
			invContent.GetComponent<GraphicRaycaster>().enabled = false;
		}
	}

	public IEnumerator HideInventory3()
	{
		// Waits one fade length, for example 0.25 s when interfaceFadeSpeed is 4, then disables
		// the canvas and raycaster without checking whether the inventory has reopened.
		yield return new WaitForSeconds(1f / interfaceFadeSpeed);
		invContent.GetComponent<Canvas>().enabled = false;
		invContent.GetComponent<GraphicRaycaster>().enabled = false;
	}

	public void ShowToolbar()
	{
		// The five slots are found by exact child name, and Find returns null on a mismatch, so
		// renaming a child breaks this. The Mask edges change only for a keyboard player in
		// four-player mode with fourPlayerNoToolbar.
		toolbar.transform.Find("ToolbarSlot (0)").gameObject.SetActive(value: true);
		toolbar.transform.Find("ToolbarSlot (1)").gameObject.SetActive(value: true);
		toolbar.transform.Find("ToolbarSlot (2)").gameObject.SetActive(value: true);
		toolbar.transform.Find("ToolbarSlot (3)").gameObject.SetActive(value: true);
		toolbar.transform.Find("ToolbarSlot (4)").gameObject.SetActive(value: true);
		if (agent.controllerType == "Keyboard" && gc.fourPlayerMode && fourPlayerNoToolbar)
		{
			toolbar.transform.Find("Mask").transform.Find("PanelEdges").gameObject.SetActive(value: true);
			toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").gameObject.SetActive(value: true);
		}
		toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(value: true);
	}

	public void HideToolbar()
	{
		toolbar.transform.Find("ToolbarSlot (0)").gameObject.SetActive(value: false);
		toolbar.transform.Find("ToolbarSlot (1)").gameObject.SetActive(value: false);
		toolbar.transform.Find("ToolbarSlot (2)").gameObject.SetActive(value: false);
		toolbar.transform.Find("ToolbarSlot (3)").gameObject.SetActive(value: false);
		toolbar.transform.Find("ToolbarSlot (4)").gameObject.SetActive(value: false);
		if (agent.controllerType == "Keyboard" && gc.fourPlayerMode && fourPlayerNoToolbar)
		{
			toolbar.transform.Find("Mask").transform.Find("PanelEdges").gameObject.SetActive(value: false);
			toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").gameObject.SetActive(value: false);
		}
		toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(value: false);
	}

	public void ShowToolbarAndOtherInfo()
	{
		// Skipped until loading completes, and in arcade mode until the state is "InGame". The
		// skill bar is shown only in coop.
		if (gc.loadComplete && (arcadeGUIScript.gameState == "InGame" || !gc.arcadeMode))
		{
			agent.inventory.buffDisplay.GetComponent<CanvasGroup>().alpha = 1f;
			agent.healthBar.GetComponent<CanvasGroup>().alpha = 1f;
			agent.healthBar.face.GetComponent<CanvasGroup>().alpha = 1f;
			agent.healthBar.healthText.GetComponent<CanvasGroup>().alpha = 1f;
			agent.statusEffects.myStatusEffectDisplay.go.SetActive(value: true);
			if (gc.coopMode)
			{
				agent.skillBar.GetComponent<CanvasGroup>().alpha = 1f;
				agent.skillBar.skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 1f;
				agent.skillBar.skillText.GetComponent<CanvasGroup>().alpha = 1f;
			}
		}
	}

	public void HideToolbarAndOtherInfo()
	{
		// Unlike the show path, this hides the skill bar in every mode and hides the toolbar only
		// in four-player.
		if (gc.loadComplete)
		{
			if (gc.fourPlayerMode)
			{
				HideToolbar();
			}
			agent.inventory.buffDisplay.GetComponent<CanvasGroup>().alpha = 0f;
			agent.healthBar.GetComponent<CanvasGroup>().alpha = 0f;
			agent.healthBar.face.GetComponent<CanvasGroup>().alpha = 0f;
			agent.healthBar.healthText.GetComponent<CanvasGroup>().alpha = 0f;
			agent.skillBar.GetComponent<CanvasGroup>().alpha = 0f;
			agent.skillBar.skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 0f;
			agent.skillBar.skillText.GetComponent<CanvasGroup>().alpha = 0f;
			agent.statusEffects.myStatusEffectDisplay.go.SetActive(value: false);
		}
	}

	public void ShowUseOnInventory(GameObject go, Agent interactingAgent, string useOnType)
	{
		// Set before ShowInventory so that call does not stop the interaction being opened; it is
		// not cleared here.
		justOpenedUseOn = true;
		ShowInventory();
		// Each slot keeps its type and toolbar label in the former fields, loses its toolbar
		// number, and on indices 20–24 its arrow. It is then retagged "UseOn" with the other type
		// flags cleared and linked to the target's ObjectReal.
		for (int i = 0; i < invInterface.Slots.Count; i++)
		{
			invInterface.Slots[i].formerSlotType = invInterface.Slots[i].slotType;
			invInterface.Slots[i].formerToolbarNumText = invInterface.Slots[i].toolbarNumText.text;
			if (invInterface.Slots[i].slotType == "Toolbar")
			{
				invInterface.Slots[i].tr.Find("ToolbarSlotNum").gameObject.SetActive(value: false);
			}
			if (i >= 20 && i < 25)
			{
				invInterface.Slots[i].tr.Find("ToolbarArrowImage").gameObject.SetActive(value: false);
			}
			invInterface.Slots[i].slotType = "UseOn";
			invInterface.Slots[i].slotTypeUseOn = true;
			invInterface.Slots[i].slotTypeToolbar = false;
			invInterface.Slots[i].slotTypePlayer = false;
			invInterface.Slots[i].slotTypeNPCChest = false;
			invInterface.Slots[i].slotTypeChest = false;
			invInterface.Slots[i].slotTypeCharacterSelect = false;
			invInterface.Slots[i].slotTypeUseOn = true;
			invInterface.Slots[i].objectReal = go.GetComponent<ObjectReal>();
		}
		// intObject is what HideInventory later uses to stop this interaction.
		agent.worldSpaceGUI.openedUseOn = true;
		lastUseObject = go;
		invInterface.useOnType = useOnType;
		// The refresh runs on interactingAgent's interface, which need not be this instance's.
		interactingAgent.mainGUI.invInterface.UpdateInvInterface();
		agent.worldSpaceGUI.intObject = go;
		go.GetComponent<PlayfieldObject>().interactingAgent = agent;
		go.GetComponent<PlayfieldObject>().someoneInteracting = true;
		agent.statusEffects.TempExitBox();
		agent.statusEffects.RemoveInvisibleLimited();
		// The helper is pointed at the object's sprite and at its Agent and ObjectReal components;
		// GetComponent yields null for whichever of those the object lacks.
		agent.interactionHelper.interactionObject = lastUseObject.GetComponent<PlayfieldObject>().objectSprite.gameObject;
		agent.interactionHelper.interactionAgent = lastUseObject.GetComponent<Agent>();
		agent.interactionHelper.interactionObjectReal = lastUseObject.GetComponent<ObjectReal>();
	}
}
