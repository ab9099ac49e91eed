/*
 * Opens and closes one player's full-screen panels (character sheet, quest sheet, big image, big
 * message, set-seed, arcade, stats and credits) and the held-button overlay of minimap plus object
 * info. Most Show methods play "ShowInterface", call HideEverything, enable the panel's Canvas,
 * set its opened flag and start ShowInterfaceAnim. The GraphicRaycaster is enabled only when
 * player one's controller is "Keyboard". Most Hide methods clear the flag, call StopInteraction on
 * the object that opened the panel, and start HideInterfaceAnim only if the panel's justClosed
 * flag is not already set; they then set that flag themselves. In coop and four-player modes,
 * state is shared across gc.mainGUI to gc.mainGUI4, the player agents and the playerControl arrays
 * indexed 0 to 3, and the minimap always lives on gc.mainGUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Puts every inventory slot back from "use on" picking to the type saved in formerSlotType and
	/// formerToolbarNumText, then decides what lastUseObject keeps interacting with. The former*
	/// fields are read without checks, so they must have been filled before this runs.
	/// </summary>
	public void HideUseOnInventory()
	{
		for (var i = 0; i < invInterface.Slots.Count; i++)
		{
			invInterface.Slots[i].slotType = invInterface.Slots[i].formerSlotType;
			invInterface.Slots[i].toolbarNumText.text = invInterface.Slots[i].formerToolbarNumText;

			// Turns the saved type string back into its boolean flag. Any unknown string,
			// including an empty one, falls through to the Player flag.
			if (invInterface.Slots[i].formerSlotType == "Toolbar")
			{
				invInterface.Slots[i].slotTypeToolbar = true;
			}
			else if (invInterface.Slots[i].formerSlotType == "Player")
			{
				invInterface.Slots[i].slotTypePlayer = true;
			}
			else if (invInterface.Slots[i].formerSlotType == "NPCChest")
			{
				invInterface.Slots[i].slotTypeNPCChest = true;
			}
			else if (invInterface.Slots[i].formerSlotType == "Chest")
			{
				invInterface.Slots[i].slotTypeChest = true;
			}
			else if (invInterface.Slots[i].formerSlotType == "CharacterSelect")
			{
				invInterface.Slots[i].slotTypeCharacterSelect = true;
			}
			else if (invInterface.Slots[i].formerSlotType == "QuestItem")
			{
				invInterface.Slots[i].slotTypeQuestItem = true;
			}
			else
			{
				invInterface.Slots[i].slotTypePlayer = true;
			}

			// Cleared for every slot, whatever its former type, so no slot can still be picked as
			// a use-on target.
			invInterface.Slots[i].slotTypeUseOn = false;

			// Former toolbar slots show their number label again only for keyboard users. For
			// other slots with a controller, indices 20 to 23 (i >= 20 and i < 24) re-show the
			// child named "ToolbarArrowImage" instead.
			if (invInterface.Slots[i].formerSlotType == "Toolbar")
			{
				if (agent.controllerType == "Keyboard")
				{
					invInterface.Slots[i].toolbarNumText.gameObject.SetActive(true);
				}
			}
			else
			{
				if (agent.controllerType != "Keyboard" && (i >= 20 && i < 24))
				{
					invInterface.Slots[i].tr.Find("ToolbarArrowImage").gameObject.SetActive(true);
				}
			}

			invInterface.Slots[i].previousPrice = -1;

			// Slots now typed Player always end with the number label hidden.
			if (invInterface.Slots[i].slotType == "Player")
			{
				invInterface.Slots[i].toolbarNumText.gameObject.SetActive(false);
			}
		}

		agent.worldSpaceGUI.openedUseOn = false;
		agent.worldSpaceGUI.interactionObject = null;
		invInterface.justPressedAttackOnInterface = true;

		// If the agent is still operating, lastUseObject keeps this agent as its interactor and
		// the helper targets its sprite. Otherwise every interaction link is cleared and the name
		// display is hidden. lastUseObject must carry a PlayfieldObject, because each GetComponent
		// result is used directly.
		if (agent.isOperating)
		{
			lastUseObject.GetComponent<PlayfieldObject>().interactingAgent = agent;
			lastUseObject.GetComponent<PlayfieldObject>().someoneInteracting = true;
			agent.interactionHelper.interactionObject = lastUseObject.GetComponent<PlayfieldObject>().objectSprite.gameObject;
		}
		else
		{
			lastUseObject.GetComponent<PlayfieldObject>().interactingAgent = null;
			lastUseObject.GetComponent<PlayfieldObject>().someoneInteracting = false;
			agent.interactionHelper.interactionObject = null;
			agent.interactionHelper.interactionAgent = null;
			agent.interactionHelper.interactionObjectReal = null;
			agent.interactionHelper.clientInteracting = false;

			agent.worldSpaceGUI.HideObjectNameDisplay();
		}

		// Runs once, after all slots have changed, so the inventory redraws from the restored
		// state.
		gc.mainGUI.invInterface.DirtySlots();
	}

	public void ShowCharacterSheet()
	{
		gc.audioHandler.Play(agent, "ShowInterface");

		HideEverything();
		agent.worldSpaceGUI.HideEverything();

		characterSheet.GetComponent<Canvas>().enabled = true;

		// Checks gc.playerAgent, not this agent, so in shared play the raycaster depends on player
		// one's device.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			characterSheet.GetComponent<GraphicRaycaster>().enabled = true;
		}
			
		characterSheetScript.scrollRect.enabled = true;
		// statsScreen can be null, so its scroll rect is enabled only when it exists.
		if (characterSheetScript.statsScreen != null)
		{
			characterSheetScript.statsScreen.scrollRect.enabled = true;
		}
		characterSheetScript.UpdateStats();

		openedCharacterSheet = true;
		characterSheetScript.scrollBar.size = 0.333f;

		// In four-player mode the toolbar stays hidden while the sheet is open. HideCharacterSheet
		// brings it back unless questNotification.gameIsOver is set.
		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}

		StartCoroutine(ShowInterfaceAnim("CharacterSheet"));
	}
		
	/// <summary>
	/// Can be called when the sheet is already closed: the sound and the tutorial notice need
	/// openedCharacterSheet, but the flag reset and the four-player toolbar restore do not.
	/// </summary>
	public void HideCharacterSheet()
	{
		if (openedCharacterSheet)
		{
			// The hide sound is skipped while "ShowInterface" is in soundsPlayingRecently, so a
			// quick open and close does not play both sounds.
			if (!gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
			{
				gc.audioHandler.Play(agent, "HideInterface");
			}
		}

		if (gc.levelType == "Tutorial")
		{
			if (openedCharacterSheet)
			{
				gc.tutorial.OpenedInterface("CharacterSheet");
			}
		}

		openedCharacterSheet = false;

		if (gc.fourPlayerMode)
		{
			if (!gc.mainGUI.questNotification.gameIsOver)
			{
				ShowToolbarAndOtherInfo();
			}
		}

		// This method sets justClosedCharacterSheet but never clears it, so repeated calls start
		// only one hide animation until other code resets the flag.
		if (!justClosedCharacterSheet)
		{
			justClosedCharacterSheet = true;
			StartCoroutine(HideInterfaceAnim("CharacterSheet"));
		}
	}
		
	public void ShowQuestSheet(Agent questGiver)
	{
		// In single-player the sheet does not open while showingSoon is set. In multiplayer it
		// opens anyway.
		if (gc.mainGUI.questNotification.showingSoon)
		{
			if (!gc.multiplayerMode)
			{
				return;
			}
		}
		
		// A null questGiver closes everything, including the world-space GUI. With a giver, only
		// the inventory, character sheet and big image close, and the giver is stored so
		// HideQuestSheet can stop its interaction.
		if (questGiver == null)
		{
			HideEverything();
			agent.worldSpaceGUI.HideEverything();
		}
		else
		{
			HideInventory();
			HideCharacterSheet();
			HideBigImage();
			questSheetScript.otherAgent = questGiver;
		}

		questSheetScript.canvas.enabled = true;
		questSheetScript.canvasEnabled = true;
		questSheetScript.timeOnQuestSheet = 0;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			questSheetScript.GetComponent<GraphicRaycaster>().enabled = true;
		}

		// openedByPlayer marks the owner. Once loading is complete, HideQuestSheet returns early
		// for any other agent.
		questSheetScript.openedByPlayer = agent;
		questSheetScript.lastOpenedByPlayer = agent;

		questSheetScript.questSlotBig.GetQuestInfo();
		questSheetScript.SetupInstructionText();
		questSheetScript.UpdateQuest();

		if (gc.multiplayerMode)
		{
			// Only multiplayer starts the real-time quest update coroutine on the sheet.
			questSheetScript.StartCoroutine(questSheetScript.UpdateQuestRealTime());
		}

		// The fourth quest slot (index 3) sits at x 681 in both cases. Its y is 87 when
		// agent.bigQuest is empty or null, and -270 otherwise.
		if (agent.bigQuest == "" || agent.bigQuest == null)
		{
			questSheetScript.questSlot[3].GetComponent<RectTransform>().localPosition = new Vector2(681f, 87);
		}
		else
		{
			questSheetScript.questSlot[3].GetComponent<RectTransform>().localPosition = new Vector2(681, -270);
		}

		curSelected = questSheetScript.SelectActionButton();

		invInterface.HideTarget();

		// Keyboard users get their dragged item put back and the cursor text hidden. Controller
		// users get the thrown-item display hidden.
		if (agent.controllerType == "Keyboard")
		{
			invInterface.PutDraggedItemBack();
			invInterface.HideCursorText();
		}
		else
		{
			invInterface.HideThrownItem();
		}

		// The quest sheet replaces the minimap, so the flag is cleared and the minimap hide
		// animation starts alongside the sheet's show animation.
		openedQuestSheet = true;
		openedMinimap = false;

		StartCoroutine(ShowInterfaceAnim("QuestSheet"));
		StartCoroutine(HideInterfaceAnim("Minimap"));
		
		StartCoroutine(questSheetScript.questSheetCoroutine());

		// Local controller players get the interface target and its update coroutine. If player
		// one uses the keyboard in coop or four-player mode, the mouse cursor is also hidden.
		if (agent.controllerType != "Keyboard")
		{
			if (agent.localPlayer)
			{			
				if (gc.playerAgent.controllerType == "Keyboard")
				{
					if (gc.coopMode || gc.fourPlayerMode)
					{
						gc.SetCursorVisible(false);
					}
				}

				invInterface.interfaceTarget.gameObject.SetActive(true);
				StartCoroutine(invInterface.interfaceTarget.UpdateCoroutine());
			}
		}

		HideExtraInfoAndMinimap();

		// A client that is not the server tells the server the sheet opened, but only after
		// loading has completed.
		if (!gc.serverPlayer)
		{
			if (gc.loadComplete)
			{
				agent.objectMult.CallCmdOpenQuestSheet();
			}
		}
	
		gc.mainGUI.invInterface.DirtySlots();

	}

	/// <summary>
	/// Does nothing during character creation or selection. Otherwise it shows the minimap on every
	/// call. Object info is spawned and the tutorial told on the first call, and later calls while
	/// it is open only re-spawn object info.
	/// </summary>
	public void HeldExtraInfo()
	{
		if (openedCharacterCreation || openedCharacterSelect)
		{
			return;
		}

		ShowMinimap();

		if (!openedExtraInfo)
		{
			var nowOpen = true;
		
			// On a shared screen, object info opens only if no other player already has it open.
			// This GUI's own flag is false in this branch. For example, if player two has it open
			// and player one holds the button, player one gets just the minimap.
			if (gc.coopMode || gc.fourPlayerMode)
			{
                if (!gc.splitScreen)
                {
                    if (gc.playerAgent.mainGUI.openedExtraInfo || gc.playerAgent2.mainGUI.openedExtraInfo)
                    {
                        nowOpen = false;
                    }

                    if (gc.fourPlayerMode)
                    {
                        if (gc.playerAgent3.mainGUI.openedExtraInfo || gc.playerAgent4.mainGUI.openedExtraInfo)
                        {
                            nowOpen = false;
                        }
                    }
                }
			}

			if (nowOpen)
			{
				openedExtraInfo = true;		
				gc.spawnerMain.SpawnAllObjectInfo(agent);
				gc.tutorial.OpenedInterface("ObjectInfo");
			}
		}
		else
		{
			gc.spawnerMain.SpawnAllObjectInfo(agent);
		}
	}

	/// <summary>
	/// Works on gc.mainGUI, because the minimap is shared. It opens unless the setting is
	/// "AlwaysOn". Even with "AlwaysOn" it opens in shared-screen coop (not split-screen, and not
	/// "Split" mode without a ghost player) or in shared-screen four-player without threePlayer. It
	/// never opens in "HomeBase" levels.
	/// </summary>
	public void ShowMinimap()
	{
		if (!gc.mainGUI.openedMinimap)
		{
			if (gc.sessionDataBig.minimapSetting != "AlwaysOn" || (gc.coopMode && !gc.splitScreen && !(gc.splitScreenMode == "Split" && gc.ghostPlayer == null) || 
				(gc.fourPlayerMode && !gc.sessionDataBig.threePlayer
					&& !gc.splitScreen && !(gc.splitScreenModeFourPlayer == "Split" && gc.ghostPlayer == null))))
			{
				if (gc.levelType != "HomeBase")
				{
					gc.mainGUI.openedMinimap = true;
					gc.minimap.go.SetActive(true);

					gc.mainGUI.StartCoroutine(gc.mainGUI.ShowInterfaceAnim("Minimap"));
				}
			}
		}
	}

	/// <summary>
	/// Uses the same layout gate as ShowMinimap, then looks for reasons to keep the minimap open.
	/// It hides only when nowHide is still true.
	/// </summary>
	public void HideMinimap(bool teleportClose)
	{
		if (gc.mainGUI.openedMinimap)
		{
			if (gc.sessionDataBig.minimapSetting != "AlwaysOn" || (gc.coopMode && !gc.splitScreen && !(gc.splitScreenMode == "Split" && gc.ghostPlayer == null) || 
				(gc.fourPlayerMode && !gc.sessionDataBig.threePlayer && !gc.splitScreen && !(gc.splitScreenModeFourPlayer == "Split" && gc.ghostPlayer == null))))
			{	
				var nowHide = true;
				
				// On a shared screen, any player still holding a button keeps it open. Player
				// one's keyboard is read through pressedExtraInfo; controllers are read through
				// rewiredPlayer[n].GetButton(interactStr[n]). For example, if player two still
				// holds interact when player one releases, nowHide becomes false.
				if (gc.coopMode || gc.fourPlayerMode)
				{
                    if (!gc.splitScreen)
                    {
                        if (gc.playerAgent.controllerType == "Keyboard")
                        {
                            if (gc.playerControl.pressedExtraInfo)
                            {
                                nowHide = false;
                            }
                        }
                        else
                        {					
                            if (gc.playerControl.rewiredPlayer[0].GetButton(gc.playerControl.interactStr[0]))
                            {
                                nowHide = false;
                            }
                        }

                        if (gc.playerControl.rewiredPlayer[1].GetButton(gc.playerControl.interactStr[1]))
                        {
                            nowHide = false;
                        }

                        if (gc.fourPlayerMode)
                        {
                            if (gc.playerControl.rewiredPlayer[2].GetButton(gc.playerControl.interactStr[2]))
                            {
                                nowHide = false;
                            }

                            if (gc.playerControl.rewiredPlayer[3].GetButton(gc.playerControl.interactStr[3]))
                            {
                                nowHide = false;
                            }
                        }
                    }
				}

				// When closing for a teleport, any GUI with openedExtraInfo set also keeps the
				// minimap open.
				if (teleportClose)
				{
					if (gc.mainGUI.openedExtraInfo)
					{
						nowHide = false;
					}

					if (gc.coopMode || gc.fourPlayerMode)
					{		
						if (gc.mainGUI2.openedExtraInfo)
						{
							nowHide = false;
						}

						if (gc.fourPlayerMode)
						{
							if (gc.mainGUI3.openedExtraInfo)
							{
								nowHide = false;
							}

							if (gc.mainGUI4.openedExtraInfo)
							{
								nowHide = false;
							}
						}
					}
				}

				if (nowHide)
				{
					gc.mainGUI.openedMinimap = false;

					gc.mainGUI.StartCoroutine(gc.mainGUI.HideInterfaceAnim("Minimap"));
				}
			}
		}		
	}

	/// <summary>
	/// Passes false so that only held buttons can keep the minimap open. After that, this agent's
	/// object info is removed if it was open.
	/// </summary>
	public void ReleasedExtraInfo()
	{
		HideMinimap(false);

		if (openedExtraInfo)
		{
			openedExtraInfo = false;
			gc.spawnerMain.RemoveAllObjectInfo(agent);
		}
	}

	public void HideExtraInfoAndMinimap()
	{
		// Skipped entirely in solo play with the "AlwaysOn" setting. Otherwise it closes extra
		// info for every GUI and zeroes pressedInteractTime for players one and two, plus three
		// and four in four-player mode.
		if (gc.sessionDataBig.minimapSetting != "AlwaysOn" || gc.coopMode || gc.fourPlayerMode)
		{
			gc.mainGUI.openedExtraInfo = false;

			if (gc.mainGUI2 != null)
			{
				gc.mainGUI2.openedExtraInfo = false;
			}

			gc.playerControl.pressedInteractTime[0] = 0;
			gc.playerControl.pressedInteractTime[1] = 0;

			// The minimap closes only when both conditions hold. For coop, the screen must not be
			// split-screen, and not "Split" mode without a ghost player. For four-player,
			// threePlayer, split-screen and "Split" must all be off. In solo play both conditions
			// are true.
			if (!gc.coopMode || (!gc.splitScreen && (gc.splitScreenMode != "Split" || gc.ghostPlayer != null)))
			{
				if (!gc.fourPlayerMode || (!gc.sessionDataBig.threePlayer && !gc.splitScreen && gc.splitScreenModeFourPlayer != "Split"))
				{
					gc.mainGUI.openedMinimap = false;
					gc.mainGUI.StartCoroutine(HideInterfaceAnim("Minimap"));
				}
			}

			gc.spawnerMain.RemoveAllObjectInfo(gc.playerAgent);
			gc.spawnerMain.RemoveAllObjectInfo(gc.playerAgent2);

			if (gc.fourPlayerMode)
			{
				if (gc.mainGUI3 != null)
				{
					gc.mainGUI3.openedExtraInfo = false;
				}

				if (gc.mainGUI4 != null)
				{
					gc.mainGUI4.openedExtraInfo = false;
				}

				gc.playerControl.pressedInteractTime[2] = 0;
				gc.playerControl.pressedInteractTime[3] = 0;

				gc.spawnerMain.RemoveAllObjectInfo(gc.playerAgent3);
				gc.spawnerMain.RemoveAllObjectInfo(gc.playerAgent4);
			}
		}
	}

	public void HideQuestSheet()
	{
		// Before loading completes, any agent can close the sheet. After that, only the owner
		// recorded in openedByPlayer can.
		if (questSheetScript.openedByPlayer != agent)
		{
			if (gc.loadComplete)
			{
				return;
			}
		}

		if (openedQuestSheet)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				gc.SetCursorVisible(true);
			}
		}

		if (gc.levelType == "Tutorial")
		{
			if (openedQuestSheet)
			{	
				gc.tutorial.OpenedInterface("QuestSheet");
			}
		}
			
		// After loading, selection returns to the first quest slot's fakeSlot. Player one's
		// tooltip moves "HighImmediate" if their inventory is open, and "LowImmediate" otherwise.
		if (gc.loadComplete)
		{
			if (openedQuestSheet)
			{
				curSelected = questSheetScript.questSlot[0].fakeSlot.GetComponent<Selectable>();
							
				if (!gc.playerAgent.mainGUI.openedInventory)
				{
					gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Under");
				}
				else
				{
					gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("HighImmediate", "Under");
				}
			}
		}

		// Any exception from StopInteraction is ignored, and otherAgent then keeps its value.
		if (questSheetScript.otherAgent != null)
		{
			try
			{
				questSheetScript.otherAgent.StopInteraction();
				questSheetScript.otherAgent = null;
			}
			catch
			{
			}
		}

		// A QuestItem slot still under the pointer gets ExitSlot, so its hover state does not
		// outlast the sheet.
		for (var i = 0; i < AllSlots.Count; i++)
		{
			var thisSlot = AllSlots[i];

			if (thisSlot.overSlot)
			{
				if (thisSlot.slotType == "QuestItem")
				{
					thisSlot.ExitSlot();
				}				
			}
		}

		questSheetScript.openedByPlayer = null;

		invInterface.HideCursorText();
		invInterface.HideTooltip();

		// Players two and up (isPlayer > 1) also hide player one's tooltip in shared play.
		if (gc.coopMode || gc.fourPlayerMode)
		{
			if (agent.isPlayer > 1)
			{
				gc.playerAgent.mainGUI.invInterface.HideTooltip();
			}
		}

		openedQuestSheet = false;

		// With "AlwaysOn", the minimap flag and GameObject come back at once in solo play, coop
		// split-screen, and four-player split-screen, "Split" mode or threePlayer.
		if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
		{
			if (!gc.coopMode && !gc.fourPlayerMode || (gc.coopMode && gc.splitScreen || (gc.fourPlayerMode && (gc.splitScreen || gc.splitScreenModeFourPlayer == "Split" || (gc.sessionDataBig.threePlayer)))))
			{
				openedMinimap = true;
				gc.minimap.go.SetActive(true);
			}
		}

		if (agent.controllerType != "Keyboard")
		{
			invInterface.interfaceTarget.gameObject.SetActive(false);
		}

		if (!justClosedQuestSheet)
		{
			justClosedQuestSheet = true;
			StartCoroutine(HideInterfaceAnim("QuestSheet"));
		
			if (gc.loadComplete)
			{
				// Runs only while questSheetScript.canvasEnabled is still set.
				if (questSheetScript.canvasEnabled)
				{
					if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
					{
						if (!gc.coopMode && !gc.fourPlayerMode || 
                            (gc.coopMode && (gc.splitScreen || gc.splitScreenMode != "Split") ||
                                (gc.fourPlayerMode && (gc.splitScreen || gc.splitScreenModeFourPlayer == "Split" || (gc.sessionDataBig.threePlayer)))))
						{
							StartCoroutine(ShowInterfaceAnim("Minimap"));
						}
					}

					// Cleared when another player's GUI reports one of the listed open menus or
					// item states. The loop runs only in coop and four-player modes.
					var eitherOpenInventory = true;

					if (gc.coopMode || gc.fourPlayerMode)
					{
						foreach (var otherPlayer in gc.playerAgentList)
						{
							var otherAgent = otherPlayer;
						
							if (otherAgent != agent)
							{
								if (otherAgent.mainGUI.openedInventory || otherAgent.mainGUI.openedCharacterSheet || 
									otherAgent.mainGUI.openedBigImage || otherAgent.mainGUI.openedStatsScreen || otherAgent.worldSpaceGUI.openedUseOn || 
									otherAgent.worldSpaceGUI.openedObjectButtons || (otherAgent.mainGUI.invInterface.draggedInvItem != null) && (otherAgent.mainGUI.invInterface.thrownItem != null) && !otherAgent.mainGUI.showingTarget)
								{
									eitherOpenInventory = false;
								}
							}
						}
					}
				
					if (eitherOpenInventory)
					{
						gc.mainTimeScale = gc.selectedTimeScale;
					}
					else
					{
						if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
						{
							gc.mainTimeScale = 0.2f;
						}
						else
						{
							gc.mainTimeScale = gc.selectedTimeScale;
						}
					}
				
					// Sounds are resumed only outside multiplayer.
					if (!gc.multiplayerMode)
					{
						gc.audioHandler.UnPauseAllSounds();
					}
				}
			}

			// Gameplay control comes back through the coroutine below, not in this method.
			StartCoroutine(ReturnFromTimescaleZero());
		}
	}

	/// <summary>
	/// Waits 0.1 seconds, then yields each frame until loadCompleteEarly is set, and only then
	/// clears noGameplayControl for player one and, by mode, players two to four.
	/// </summary>
	public IEnumerator ReturnFromTimescaleZero()
	{
		yield return new WaitForSeconds(0.1f);

		if (!gc.loadCompleteEarly)
		{
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}

		gc.playerAgent.mainGUI.noGameplayControl = false;
		if (gc.coopMode || gc.fourPlayerMode)
		{
			gc.playerAgent2.mainGUI.noGameplayControl = false;

			if (gc.fourPlayerMode)
			{
				gc.playerAgent3.mainGUI.noGameplayControl = false;
				gc.playerAgent4.mainGUI.noGameplayControl = false;
			}
		}
	}

	public void ShowBigImage(string textName, string imageName, string special,
		PlayfieldObject otherObject)
	{
		gc.audioHandler.Play(agent, "ShowInterface");

		HideEverything();

		// otherObject must not be null, because it is dereferenced here. The world-space GUI is
		// hidden only when the object belongs to a player agent (isPlayer != 0).
		if (otherObject.playfieldObjectAgent != null)
		{
			if (otherObject.playfieldObjectAgent.isPlayer != 0)
			{
				agent.worldSpaceGUI.HideEverything();
			}
		}

		bigImage.GetComponent<Canvas>().enabled = true;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			bigImage.GetComponent<GraphicRaycaster>().enabled = true;
		}

		bigImageScript.myText.text = textName;
		
		// Any non-empty imageName only shows the image object. An empty one hides it and resets
		// its sprite to gr.gui[0].
		if (imageName != "")
		{
			bigImageScript.myImage.gameObject.SetActive(true);
		}
		else
		{
			bigImageScript.myImage.gameObject.SetActive(false);
			bigImageScript.myImage.sprite = gr.gui[0];
		}

		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}

		bigImageScript.otherObject = otherObject;
		openedBigImage = true;

		StartCoroutine(ShowInterfaceAnim("BigImage"));
	}

	/// <summary>
	/// Follows the same close pattern as HideCharacterSheet. The four-player toolbar comes back
	/// only if the image was open.
	/// </summary>
	public void HideBigImage()
	{
		if (openedBigImage)
		{
			if (!gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
			{
				gc.audioHandler.Play(agent, "HideInterface");
			}
		}

		if (bigImageScript.otherObject != null)
		{
			try
			{
				bigImageScript.otherObject.StopInteraction();
				bigImageScript.otherObject = null;
			}
			catch
			{
			}
		}

		if (gc.fourPlayerMode)
		{
			if (openedBigImage)
			{
				ShowToolbarAndOtherInfo();
			}
		}

		openedBigImage = false;

		if (!justClosedBigImage)
		{
			justClosedBigImage = true;
			StartCoroutine(HideInterfaceAnim("BigImage"));
		}
	}

	public void ShowSetSeed(PlayfieldObject otherObject)
	{
		gc.audioHandler.Play(agent, "ShowInterface");

		HideEverything();
		// Only the object buttons are hidden here, not the whole world-space GUI.
		agent.worldSpaceGUI.HideObjectButtons();

		setSeedScript.otherObject = otherObject;

		setSeed.GetComponent<Canvas>().enabled = true;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			setSeed.GetComponent<GraphicRaycaster>().enabled = true;
		}

		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}

		openedSetSeed = true;

		// The field is pre-filled with the current seed and focused before its coroutine and the
		// show animation start.
		setSeedScript.setSeedInputField.text = gc.sessionDataBig.userSetSeed;

		setSeedScript.setSeedInputField.Select();

		StartCoroutine(setSeedScript.SetSeedCoroutine());
		StartCoroutine(ShowInterfaceAnim("SetSeed"));
	}

	/// <summary>
	/// Returns at once if setSeed is null. The typed seed is lowercased before it is compared and
	/// stored.
	/// </summary>
	public void HideSetSeed()
	{
		if (setSeed == null)
		{
			return;
		}

		var newSeed = setSeedScript.setSeedInputField.text.ToLower();

		if (gc.sessionDataBig.userSetSeed != newSeed)
		{
			gc.sessionDataBig.userSetSeed = newSeed;

			// Only the server in multiplayer announces the change: "RemovedSeed" when the new seed
			// is empty or null, and "AddedSeed" with the seed otherwise.
			if (gc.multiplayerMode && gc.serverPlayer)
			{
				if (gc.sessionDataBig.userSetSeed == "" || gc.sessionDataBig.userSetSeed == null)
				{
					agent.objectMult.SendChatAnnouncement("RemovedSeed", "", "");
				}
				else
				{					
					agent.objectMult.SendChatAnnouncement("AddedSeed", gc.sessionDataBig.userSetSeed, "");
				}
			}
		}

		// Runs on every close, whether or not the seed changed.
		gc.SetDailyRunText();

		if (setSeedScript.otherObject != null)
		{
			setSeedScript.otherObject.StopInteraction();
		}

		if (openedSetSeed)
		{
			if (!gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
			{
				gc.audioHandler.Play(agent, "HideInterface");
			}
		}

		if (setSeedScript.otherObject != null)
		{
			try
			{
				setSeedScript.otherObject.StopInteraction();
				setSeedScript.otherObject = null;
			}
			catch
			{
			}
		}

		if (gc.fourPlayerMode)
		{
			if (openedSetSeed)
			{
				ShowToolbarAndOtherInfo();
			}
		}

		openedSetSeed = false;

		if (!justClosedSetSeed)
		{
			justClosedSetSeed = true;
			StartCoroutine(HideInterfaceAnim("SetSeed"));
		}
	}

	public void ShowBigMessage(string textName, string imageName, string special,
		PlayfieldObject otherObject)
	{
		gc.audioHandler.Play(agent, "ShowInterface");
		HideEverything();
		agent.worldSpaceGUI.HideEverything();

		bigMessage.GetComponent<Canvas>().enabled = true;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			bigMessage.GetComponent<GraphicRaycaster>().enabled = true;
		}

		bigMessageScript.myText.text = textName;
		
		// Same image rule as ShowBigImage. Unlike ShowBigImage, the world-space GUI is always
		// hidden here.
		if (imageName != "")
		{
			bigMessageScript.myImage.gameObject.SetActive(true);
		}
		else
		{
			bigMessageScript.myImage.gameObject.SetActive(false);
			bigMessageScript.myImage.sprite = gr.gui[0];
		}

		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}

		bigMessageScript.otherObject = otherObject;
		openedBigMessage = true;

		StartCoroutine(ShowInterfaceAnim("BigMessage"));
	}

	public void HideBigMessage()
	{
		if (openedBigMessage)
		{
			if (!gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
			{
				gc.audioHandler.Play(agent, "HideInterface");
			}
		}

		if (bigMessageScript.otherObject != null)
		{
			try
			{
				bigMessageScript.otherObject.StopInteraction();
				bigMessageScript.otherObject = null;
			}
			catch
			{
			}
		}

		if (gc.fourPlayerMode)
		{
			if (openedBigMessage)
			{
				ShowToolbarAndOtherInfo();
			}
		}

		openedBigMessage = false;

		// Closing the message also clears showingBigQuestCompleteMessage on player one's quest
		// notification.
		gc.mainGUI.questNotification.showingBigQuestCompleteMessage = false;

		if (!justClosedBigMessage)
		{
			justClosedBigMessage = true;
			StartCoroutine(HideInterfaceAnim("BigMessage"));
		}
	}

	/// <summary>
	/// Unlike the other panels, this does not call HideEverything or play a sound.
	/// </summary>
	public void ShowCreditsList()
	{
		creditsListScript.creditsCanvas.enabled = true;
		openedCreditsList = true;
		creditsListScript.RollCredits();

		StartCoroutine(ShowInterfaceAnim("CreditsList"));
	}

	/// <summary>
	/// Stops the stored roll coroutine if there is one and clears rollingCredits.
	/// </summary>
	public void HideCreditsList()
	{
		if (creditsListScript.rollCreditsCoroutine != null)
		{
			StopCoroutine(creditsListScript.rollCreditsCoroutine);
		}
		creditsListScript.rollingCredits = false;
	}

	/// <summary>
	/// Shows instantly, with no sound and no animation coroutine.
	/// </summary>
	public void ShowArcadeGUI(string textName, string imageName, string special,
		PlayfieldObject otherObject)
	{
		HideEverything();
		agent.worldSpaceGUI.HideEverything();

		arcadeGUI.GetComponent<Canvas>().enabled = true;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			arcadeGUI.GetComponent<GraphicRaycaster>().enabled = true;
		}

		openedArcadeGUI = true;
	}

	/// <summary>
	/// Disables the canvas and raycaster directly rather than through HideInterfaceAnim.
	/// </summary>
	public void HideArcadeGUI()
	{
		arcadeGUI.GetComponent<Canvas>().enabled = false;
		arcadeGUI.GetComponent<GraphicRaycaster>().enabled = false;
		openedArcadeGUI = false;

		if (!justClosedArcadeGUI)
		{
			justClosedArcadeGUI = true;
		}
	}

	/// <summary>
	/// Blocks gameplay buttons both before and after the one-second wait. gc.finishedLevel is only
	/// ever set to true here, never cleared.
	/// </summary>
	public IEnumerator ShowStatsScreenDelayed()
	{
		HideEverything();

		gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);

		yield return new WaitForSeconds(1f);

		if (agent.finishedLevel)
		{
			gc.finishedLevel = true;
		}

		gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
		ShowStatsScreen();
	}

	public void ShowStatsScreen()
	{
		statsScreen.GetComponent<Canvas>().enabled = true;

		if (gc.playerAgent.controllerType == "Keyboard")
		{
			statsScreen.GetComponent<GraphicRaycaster>().enabled = true;
		}

		statsScreenScript.scrollRect.enabled = true;
		// The GameObject is activated as well as the canvas, in case it was inactive.
		statsScreen.SetActive(true);
		openedStatsScreen = true;

		if (gc.fourPlayerMode)
		{
			HideToolbarAndOtherInfo();
		}

		StartCoroutine(ShowInterfaceAnim("StatsScreen"));
	}

	public void HideStatsScreen()
	{
		openedStatsScreen = false;

		if (gc.fourPlayerMode)
		{
			// In four-player mode the toolbar is restored even if the stats screen was not open.
			ShowToolbarAndOtherInfo();
		}

		StartCoroutine(HideInterfaceAnim("StatsScreen"));
	}

	/// <summary>
	/// Waits frame by frame, first for randomness to load and then for every character-select slot.
	/// SetupCharacters2 runs only after both are ready.
	/// </summary>
	public IEnumerator SetupCharacters()
	{
		while (!gc.rnd.loadedRandomness)
		{
			yield return null;
		}
			
		while (!characterSelectScript.allSlotsLoaded)
		{
			yield return null;
		}

		characterSelectScript.SetupCharacters2();
	}

	public void RemoveQuestNotificationEndGame()
	{
		// Hides this GUI's quest notification and the stats screen of every active player by
		// setting CanvasGroup alpha to 0.
		questNotification.GetComponent<CanvasGroup>().alpha = 0;

		gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;

		if (gc.coopMode || gc.fourPlayerMode)
		{
			gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
			if (gc.fourPlayerMode)
			{
				gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
				gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
			}
		}
	}

	public void ReturnQuestNotificationEndGame()
	{
		questNotification.GetComponent<CanvasGroup>().alpha = 1;

		// The stats screens become visible again only once this notification's death animation has
		// completed. The notification itself is always restored.
		if (questNotification.deathAnimationComplete)
		{
			gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
		}

		if (gc.coopMode || gc.fourPlayerMode)
		{
            if (questNotification.deathAnimationComplete)
            {
                gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
                if (gc.fourPlayerMode)
                {
                    gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
                    gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
                }
            }
		}
	}
        
	public void ShowCharacterSelect()
	{
		// Returns if the screen is already open, so the opening coroutine never runs twice at
		// once.
		if (openedCharacterSelect)
		{
			return;
		}

		StartCoroutine(ShowCharacterSelect1());
	}
}
