/*
 * Drives per-frame menu navigation for one player's interface, with one coroutine-driven path for
 * keyboard and one for gamepad. TimeIndependentUpdate loops once per frame, sends keyboard players
 * to CheckMouseOver and KeyboardNav, and sends gamepad players to GamepadNav unless interface
 * control is blocked. GamepadNav moves curSelected with findSelectable for each d-pad direction
 * and copies the result into character creation. It also refreshes inventory tooltips and drag
 * sprites, and scrolls sheets and menus. The alreadyPressing and alreadyPressing2 flags, updated
 * at the end of GamepadNav, gate the next frame's direction handling. MainGUIUpdate derives
 * showingInterface and closes interfaces on an outside click, and MainGUILateUpdate clears the
 * one-frame justClosed flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired.UI.ControlMapper;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public List<InvSlot> AllSlots = new List<InvSlot>();

	private float interfaceFadeSpeed = 1f;

	/// <summary>
	/// Runs from TimeIndependentUpdate only for a gamepad player with interface control. The four
	/// directions are tested with separate ifs, not else-ifs, so more than one can act in a frame
	/// if dPadDir reports several. Selection moves and tooltips need curSelected to be non-null,
	/// but the scrolling blocks and the stick-latch bookkeeping at the end run regardless.
	/// </summary>
	public void GamepadNav()
	{
		if (curSelected != null)
		{
			if (dPadDir("N"))
			{
				// A press while the inventory is transparent only makes it opaque again; the
				// selection does not move on that press.
				if (invInterface.transparentInventory == true)
				{
					invInterface.transparentInventory = false;
				}
				else if ((openedQuestSheet == true && alreadyPressing == true && alreadyPressing2 == false) || (alreadyPressing == false && alreadyPressing2 == false))
				{
					// Reached only when no stick hold is latched, or when the quest sheet is open
					// and only the first latch is set. Moves are then limited to menus this agent
					// owns, or to an unaccepted character-select choice.
					if (openedInventory == true
						|| agent.worldSpaceGUI.openedObjectButtons == true
						|| agent.worldSpaceGUI.openedUseOn == true
						|| openedScrollingMenu == true && scrollingMenuScript.agent == agent
						|| openedCharacterCreation == true && characterCreationScript.agent == agent
						|| openedScrollingMenuPersonal == true && scrollingMenuPersonalScript.agent == agent
						|| openedCharacterSelect == true && characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
					{
						// Movement is blocked in three cases: the character-select personal menu
						// is open with MenuUpJ held (that combination scrolls its details panel
						// further down instead), a scrolling menu is animating, or character
						// creation is on the BasicDetails, Attributes or Appearance page.
						if ((openedScrollingMenuPersonal == false || gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuUpJ") == false || scrollingMenuPersonalScript.menuType != "CharacterSelect")
							&& (openedScrollingMenuPersonal == false && openedScrollingMenu == false || interfaceAnimPlaying == false)
							&& (openedCharacterCreation == false || (characterCreationScript.agent == agent && characterCreationScript.selectedSpace != "BasicDetails" && characterCreationScript.selectedSpace != "Attributes" && characterCreationScript.selectedSpace != "Appearance")))
						{
							// If findSelectable throws, curSelected is left unchanged. The
							// exception is only logged, never rethrown.
							try
							{
								Selectable selectableN = findSelectable("N");
								// The move sound plays only when the target differs from the
								// current selection.
								if (curSelected != selectableN)
								{
									gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								}
								if (curSelected != selectableN)
								{
									gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								}
								curSelected = selectableN;
								// Copies the new selection into the field for whichever
								// character-creation page is open.
								CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error N");
							}
						}
					}
					if (curSelected != null)
					{
						if (openedCharacterCreation == false)
						{
							if (openedCharacterSelect == true)
							{
								// In character select, landing on a slot rebuilds the preview
								// agent for that slot's characterSelectType. It also restarts
								// SlotAgentUp from time 0 on layer 0, on every accepted press even
								// if the selection did not change.
								if (curSelected.GetComponent<InvSlot>() != null)
								{
									if (characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
									{
										characterSelectScript.SetupSlotAgent(48, curSelected.GetComponent<InvSlot>().characterSelectType, agent);
										characterSelectScript.slotAgentAnimator[agent.isPlayer - 1].Play("SlotAgentUp", 0, 0);
									}
								}
							}
						}
					}
				}
			}
			// Same flow as N, with MenuDownJ as the held button that defers to details scrolling.
			if (dPadDir("S"))
			{
				if (invInterface.transparentInventory == true)
				{
					invInterface.transparentInventory = false;
				}
				else if ((openedQuestSheet == true && alreadyPressing == true && alreadyPressing2 == false) || (alreadyPressing == false && alreadyPressing2 == false))
				{
					if (openedInventory == true
						|| agent.worldSpaceGUI.openedObjectButtons == true
						|| agent.worldSpaceGUI.openedUseOn == true
						|| openedScrollingMenu == true && scrollingMenuScript.agent == agent
						|| openedCharacterCreation == true && characterCreationScript.agent == agent
						|| openedScrollingMenuPersonal == true && scrollingMenuPersonalScript.agent == agent
						|| openedCharacterSelect == true && characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
					{
						if ((openedScrollingMenuPersonal == false || gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuDownJ") == false || scrollingMenuPersonalScript.menuType != "CharacterSelect")
							&& (openedScrollingMenuPersonal == false && openedScrollingMenu == false || interfaceAnimPlaying == false)
							&& (openedCharacterCreation == false || (characterCreationScript.agent == agent && characterCreationScript.selectedSpace != "BasicDetails" && characterCreationScript.selectedSpace != "Attributes" && characterCreationScript.selectedSpace != "Appearance")))
						{
							try
							{
								Selectable selectableS = findSelectable("S");
								if (curSelected != selectableS)
								{
									gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								}
								curSelected = selectableS;
								CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error S");
							}
						}
					}
					invInterface.transparentInventory = false;
					if (curSelected != null)
					{
						if (openedCharacterCreation == false)
						{
							if (openedCharacterSelect == true)
							{
								if (curSelected.GetComponent<InvSlot>() != null)
								{
									if (characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
									{
										characterSelectScript.SetupSlotAgent(48, curSelected.GetComponent<InvSlot>().characterSelectType, agent);
										characterSelectScript.slotAgentAnimator[agent.isPlayer - 1].Play("SlotAgentUp", 0, 0);
									}
								}
							}
						}
					}
				}
			}
			// Horizontal moves have a narrower gate than N and S: scrolling menus and character
			// creation are missing from the list, so on their own they only take vertical moves
			// here.
			if (dPadDir("W"))
			{
				if (invInterface.transparentInventory == true)
				{
					invInterface.transparentInventory = false;
				}
				else if ((openedQuestSheet == true && alreadyPressing == true && alreadyPressing2 == false) || (alreadyPressing == false && alreadyPressing2 == false))
				{
					if (openedInventory == true
						|| agent.worldSpaceGUI.openedObjectButtons == true
						|| agent.worldSpaceGUI.openedUseOn == true
						|| openedCharacterSelect == true && characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
					{
						// With character creation open, horizontal moves are allowed only on the
						// cancel, save and delete prompts.
						if ((openedCharacterCreation == false || (characterCreationScript.agent == agent && characterCreationScript.selectedSpace != "BasicDetails" && characterCreationScript.selectedSpace != "Attributes" && characterCreationScript.selectedSpace != "Appearance"))
							&& (openedCharacterCreation == false || characterCreationScript.selectedSpace == "CancelPrompt" || characterCreationScript.selectedSpace == "SavePrompt" || characterCreationScript.selectedSpace == "DeletePrompt"))
						{
							try
							{
								Selectable selectableW = findSelectable("W");
								if (curSelected != selectableW)
								{
									gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								}
								curSelected = selectableW;
								CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error W");
							}
						}
					}
					invInterface.transparentInventory = false;
					if (curSelected != null)
					{
						if (openedCharacterCreation == false)
						{
							if (openedCharacterSelect == true)
							{
								if (curSelected.GetComponent<InvSlot>() != null)
								{
									if (characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
									{
										characterSelectScript.SetupSlotAgent(48, curSelected.GetComponent<InvSlot>().characterSelectType, agent);
										characterSelectScript.slotAgentAnimator[agent.isPlayer - 1].Play("SlotAgentUp", 0, 0);
									}
								}
							}
						}
					}
				}
			}
			// Same as W, in the opposite direction.
			if (dPadDir("E"))
			{
				if (invInterface.transparentInventory == true)
				{
					invInterface.transparentInventory = false;
				}
				else if ((openedQuestSheet == true && alreadyPressing == true && alreadyPressing2 == false) || (alreadyPressing == false && alreadyPressing2 == false))
				{
					if (openedInventory == true
						|| agent.worldSpaceGUI.openedObjectButtons == true
						|| agent.worldSpaceGUI.openedUseOn == true
						|| openedCharacterSelect == true && characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
					{
						if ((openedCharacterCreation == false || (characterCreationScript.agent == agent && characterCreationScript.selectedSpace != "BasicDetails" && characterCreationScript.selectedSpace != "Attributes" && characterCreationScript.selectedSpace != "Appearance"))
							&& (openedCharacterCreation == false || characterCreationScript.selectedSpace == "CancelPrompt" || characterCreationScript.selectedSpace == "SavePrompt" || characterCreationScript.selectedSpace == "DeletePrompt"))
						{
							try
							{
								Selectable selectableE = findSelectable("E");
								if (curSelected != selectableE)
								{
									gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
								}
								curSelected = selectableE;
								CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error E");
							}
						}
					}
					invInterface.transparentInventory = false;
					if (curSelected != null)
					{
						if (openedCharacterCreation == false)
						{
							if (openedCharacterSelect == true)
							{
								if (curSelected.GetComponent<InvSlot>() != null)
								{
									if (characterSelectScript.choiceAccepted[agent.isPlayer - 1] == false)
									{
										characterSelectScript.SetupSlotAgent(48, curSelected.GetComponent<InvSlot>().characterSelectType, agent);
										characterSelectScript.slotAgentAnimator[agent.isPlayer - 1].Play("SlotAgentUp", 0, 0);
									}
								}
							}
						}
					}
				}
			}
			// On inventory and use-on screens, the tooltip and drag cursor are refreshed every
			// frame for whatever is now selected.
			if (openedInventory == true || agent.worldSpaceGUI.openedUseOn == true)
			{
				if (curSelected.CompareTag("InvSlot"))
				{
					InvSlot invSlot = curSelected.GetComponent<InvSlot>();
					// Remembers the last selected slot, plus the last slot per kind; a player slot
					// is stored in both player fields.
					lastSelectedSlot = curSelected;
					if (invSlot.slotType == "Player")
					{
						lastSelectedPlayerSlot = curSelected;
						lastSelectedPlayerSlotChest = curSelected;
					}
					else if (invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest")
					{
						lastSelectedChestSlot = curSelected;
					}
					// If the slot or its item is missing, the catch still shows the tooltip for
					// non-keyboard controllers and hides it for keyboard.
					try
					{
						if (invSlot != null)
							invInterface.SetTooltipPosition("High", "Under");
						// An empty item name marks an empty slot, which hides the tooltip.
						if (invSlot.item.invItemName != "")
						{
							invSlot.invInterface.ShowTooltip(Vector3.zero, invSlot);
						}
						else
						{
							invInterface.HideTooltip();
						}
					}
					catch
					{
						if (agent.controllerType != "Keyboard")
						{
							invSlot.invInterface.ShowTooltip(Vector3.zero, invSlot);
						}
						else
						{
							invInterface.HideTooltip();
						}
					}
					// While a gamepad player drags an item, the result of CombineItems against
					// this slot's item picks the drag cursor: the highlight sprite on true,
					// target2Sprite otherwise.
					if (invInterface.draggedInvItem != null && invSlot.item != null && agent.controllerType != "Keyboard")
					{
						if (invInterface.draggedInvItem.CombineItems(invSlot.item, invSlot.slotNumber, "", agent) == true)
						{
							invInterface.draggedItemImage.sprite = invInterface.targetHighlightSprite;
						}
						else
						{
							invInterface.draggedItemImage.sprite = invInterface.target2Sprite;
						}
					}
					else
					{
						invInterface.draggedItemImage.sprite = invInterface.target2Sprite;
					}
				}
				else if (openedItemButtons == true)
				{
					// Item buttons are not slots, so the tooltip stays on lastSelectedSlot.
					InvSlot invSlot = lastSelectedSlot.GetComponent<InvSlot>();
					invSlot.invInterface.ShowTooltip(Vector3.zero, invSlot);
				}
				else
				{
					invInterface.HideTooltip();
				}
			}
		}
		// Character sheet scrolling uses -1 for S and +1 for N. In four-player mode it also needs
		// a non-zero UIVertical2 axis, and the next block scrolls the embedded stats screen only
		// while MenuDownJ or MenuUpJ is held.
		if (openedCharacterSheet == true)
		{
			if (gc.fourPlayerMode == false)
			{
				if (dPadDir("S"))
				{
					characterSheetScript.DoScroll(-1);
				}
				else if (dPadDir("N"))
				{
					characterSheetScript.DoScroll(1);
				}
			}
			else if (gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetAxis("UIVertical2") != 0)
			{
				if (dPadDir("S"))
				{
					characterSheetScript.DoScroll(-1);
				}
				else if (dPadDir("N"))
				{
					characterSheetScript.DoScroll(1);
				}
			}
		}
		if (openedCharacterSheet == true && gc.fourPlayerMode == true)
		{
			if (dPadDir("S") && gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuDownJ") == true)
			{
				characterSheetScript.statsScreen.DoScroll(-1);
			}
			else if (dPadDir("N") && gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuUpJ") == true)
			{
				characterSheetScript.statsScreen.DoScroll(1);
			}
		}
		if (openedStatsScreen == true && gc.fourPlayerMode == true)
		{
			// The four-player stats screen scrolls only once the level is finished or the game is
			// over.
			if (gc.finishedLevel == true || gc.mainGUI.questNotification.gameIsOver == true)
			{
				if (dPadDir("S"))
				{
					statsScreenScript.DoScroll(-1);
				}
				else if (dPadDir("N"))
				{
					statsScreenScript.DoScroll(1);
				}
			}
		}
		if (openedScrollingMenuPersonal == true)
		{
			if (scrollingMenuPersonalScript.menuType == "CharacterSelect")
			{
				if (dPadDir("S") && gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuDownJ") == true)
				{
					scrollingMenuPersonalScript.DoDetailsScroll(-1);
				}
				else if (dPadDir("N") && gc.playerControl.rewiredPlayer[agent.isPlayer - 1].GetButton("MenuUpJ") == true)
				{
					scrollingMenuPersonalScript.DoDetailsScroll(1);
				}
			}
		}

		// Latch trace: with no owned menu open, a cardinal stick sets alreadyPressing at the end
		// of the frame. If a menu opens while the stick stays held, the next frame's moves are
		// blocked and alreadyPressing2 becomes true, which keeps both latches. Moves stay blocked
		// until GetAnalogNEWS returns something other than N, S, E or W, which clears both.
		if (alreadyPressing == true)
		{
			string analogNEWS = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
			if (analogNEWS == "N" || analogNEWS == "S" || analogNEWS == "E" || analogNEWS == "W")
				alreadyPressing2 = true;
			else
			{
				alreadyPressing = false;
				alreadyPressing2 = false;
			}
		}
		else
		{
			alreadyPressing2 = false;
		}
		// The same menu set as the movement gate, negated. Outside those menus the first latch
		// simply follows the stick each frame; inside them it is kept while the second latch
		// holds.
		if (openedInventory == false
			&& agent.worldSpaceGUI.openedObjectButtons == false
			&& agent.worldSpaceGUI.openedUseOn == false
			&& (openedScrollingMenu == false || scrollingMenuScript.agent != agent)
			&& (openedCharacterCreation == false || characterCreationScript.agent != agent)
			&& (openedScrollingMenuPersonal == false || scrollingMenuPersonalScript.agent != agent)
			&& (openedCharacterSelect == false || characterSelectScript.choiceAccepted[agent.isPlayer - 1] == true))
		{
			string analogNEWS = gc.playerControl.GetAnalogNEWS(agent.isPlayer);
			if (analogNEWS == "N" || analogNEWS == "S" || analogNEWS == "E" || analogNEWS == "W")
			{
				alreadyPressing = true;
			}
			else
			{
				alreadyPressing = false;
			}
		}
		else
		{
			if (alreadyPressing2 == false)
			{
				alreadyPressing = false;
			}
		}
	}
	/// <summary>
	/// Stores curSelected for the Traits, Items, Abilities and BigQuest pages only. The
	/// BasicDetails, Appearance and Attributes branches, and any other page name, change nothing.
	/// </summary>
	public void CharacterCreationCurSelected()
	{
		if (openedCharacterCreation == true)
		{
			if (characterCreationScript.selectedSpace == "BasicDetails")
			{
			}
			else if (characterCreationScript.selectedSpace == "Appearance")
			{
			}
			else if (characterCreationScript.selectedSpace == "Attributes")
			{
			}
			else if (characterCreationScript.selectedSpace == "Traits")
			{
				characterCreationScript.curSelectedTraits = curSelected;
			}
			else if (characterCreationScript.selectedSpace == "Items")
			{
				characterCreationScript.curSelectedItems = curSelected;
			}
			else if (characterCreationScript.selectedSpace == "Abilities")
			{
				characterCreationScript.curSelectedAbilities = curSelected;
			}
			else if (characterCreationScript.selectedSpace == "BigQuest")
			{
				characterCreationScript.curSelectedBigQuests = curSelected;
			}
		}
	}
	/// <summary>
	/// Loops forever, resuming each frame through yield return null. That resume is not affected by
	/// Time.timeScale, so menus keep working while the game runs at timeScale 0.
	/// </summary>
	public IEnumerator TimeIndependentUpdate()
	{
		while (1 == 1)
		{
			// Input is ignored during level transitions and until loading has completed.
			if (gc.levelTransitioning == false && gc.loadCompleteEarly == true)
			{

				if (agent.controllerType == "Keyboard")
				{
					CheckMouseOver();
					KeyboardNav();
				}
				else if (agent.controllerType == "Gamepad")
				{
					if (openedCharacterCreation == true)
						CheckMouseOver();
					// noInterfaceControl is recomputed from scratch each frame. In co-op and
					// four-player mode, a gamepad player loses control while another player has
					// the quest sheet open; players 3 and 4 are checked only in four-player mode.
					if (gc.coopMode == true || gc.fourPlayerMode == true)
					{
						if (gc.playerAgent.mainGUI.openedQuestSheet == true && agent != gc.playerAgent)
						{
							noInterfaceControl = true;
						}
						else if (gc.playerAgent2.mainGUI.openedQuestSheet == true && agent != gc.playerAgent2)
						{
							noInterfaceControl = true;
						}
						else if (gc.fourPlayerMode == true)
						{
							if (gc.playerAgent3.mainGUI.openedQuestSheet == true && agent != gc.playerAgent3)
							{
								noInterfaceControl = true;
							}
							else if (gc.playerAgent4.mainGUI.openedQuestSheet == true && agent != gc.playerAgent4)
							{
								noInterfaceControl = true;
							}
							else
							{
								noInterfaceControl = false;
							}
						}
						else
						{
							noInterfaceControl = false;
						}
					}
					else
					{
						noInterfaceControl = false;
					}
					// A visible quest notification while paused also blocks control, unless the
					// character-select canvas is showing.
					if (gc.mainGUI.questNotification.isActiveAndEnabled == true &&
						characterSelectScript.canvas.enabled == false && Time.timeScale == 0)
					{
						noInterfaceControl = true;
					}
					if (openedCharacterCreation == true && characterCreationScript.refreshing == true)
					{
						noInterfaceControl = true;
					}
					// Both flags must be false; noInterfaceControlExternal is not changed in this
					// method.
					if (noInterfaceControl == false && noInterfaceControlExternal == false)
					{
						GamepadNav();
					}
				}
			}
			yield return null;
		}
	}
	public PointerEventData PED = new PointerEventData(EventSystem.current);
	public List<RaycastResult> HITS = new List<RaycastResult>();
	/// <summary>
	/// Does nothing until game events have started. showingInterface is true while any of the
	/// listed screen or world-space interfaces is open, and is forced false while the main menu is
	/// shown.
	/// </summary>
	public void MainGUIUpdate()
	{
		if (gc.gameEventsStarted == false)
		{
			return;
		}
		if (openedInventory == true || openedCharacterSheet == true || openedStatsScreen == true || openedQuestSheet == true
			|| openedBigImage == true || openedSetSeed == true || openedBigMessage == true || openedCharacterSelect == true
			|| openedScrollingMenu == true || openedScrollingMenuPersonal == true || openedCharacterCreation == true
			|| agent.worldSpaceGUI.openedChest == true || agent.worldSpaceGUI.openedNPCChest == true || agent.worldSpaceGUI.openedUseOn == true
			|| agent.worldSpaceGUI.openedObjectButtons == true)
		{
			showingInterface = true;
		}
		else
		{
			showingInterface = false;
		}
		if (menuGUI.onMenu == true)
		{
			showingInterface = false;
		}
		// A keyboard click outside every interface closes both the screen and world-space
		// interfaces. preventClicks then blocks a repeat on the next frame, and any frame where
		// the condition fails clears it.
		if ((gc.playerControl.mouseButtonDown(0) && agent.controllerType == "Keyboard")
			&& showingInterface == true && overInterface == false && agent.worldSpaceGUI.overInterface == false
			&& preventClicks == false && gc.playerControl.applicationJustFocused == false)
		{
			HideEverything();
			agent.worldSpaceGUI.HideEverything();
			preventClicks = true;
			invInterface.justPressedAttackOnInterface = true;
		}
		else
		{
			preventClicks = false;
		}
		// A gamepad player on the take-all button sees the tooltip of the first chest slot,
		// refreshed each frame.
		if (curSelected != null && curSelected.name == "TakeAllButton" && agent.controllerType != "Keyboard")
		{
			invInterface.ShowTooltip(Vector3.zero, invInterface.Slots[invInterface.firstChestSlot]);
		}
	}
	/// <summary>
	/// Clears the one-frame flags, so a flag set during a frame reads true only until this runs.
	/// </summary>
	public void MainGUILateUpdate()
	{
		justClosedInventory = false;
		justClosedQuestSheet = false;
		justClosedCharacterSheet = false;
		justClosedItemButtons = false;
		justClosedBigImage = false;
		justClosedSetSeed = false;
		justClosedBigMessage = false;
		justClosedArcadeGUI = false;
		justClosedCharacterSelect = false;
		justClosedScrollingMenu = false;
		justClosedScrollingMenuPersonal = false;
		justClosedCharacterCreation = false;
		justClosedDialogueBox = false;
		justClosedMinimap = false;
		justOpenedUseOn = false;
	}
}
