/*
 * Hides a named interface panel as a coroutine, sliding, shrinking or fading it depending on its
 * type and the uiAnims setting. Before animating, it may restore the game's time scale, but only
 * when no player has a menu open or an item in hand. Each animation loop checks IsInterfaceOpened
 * every frame and stops early if the panel is reopened. The panel is deactivated only if it is
 * still closed at the end. Three predicates report whether time may run at normal speed, and
 * CheckMouseOver raycasts the pointer to select buttons, enter slots and set the overInterface
 * flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	/// <summary>
	/// The interfaceType string picks the branch. interfaceAnimsPlaying is raised here and lowered
	/// only after the final yield, so a coroutine stopped early leaves the counter raised.
	/// </summary>
	public IEnumerator HideInterfaceAnim(string interfaceType) {
		interfaceAnimsPlaying++;
		GameObject thisInterfaceGO = GetInterfaceGO (interfaceType);

		CanvasGroup myCanvasGroup = thisInterfaceGO.GetComponent<CanvasGroup>();
		RectTransform myRectTransform = thisInterfaceGO.GetComponent<RectTransform>();

		// This runs when the panel's own opened flag is already false, so the hide matches a real
		// close. openedScrollingMenuPersonalSlow alone also passes, whatever the interface type.
		if ((interfaceType == "Inventory" && !openedInventory) ||
			(interfaceType == "CharacterSheet" && !openedCharacterSheet) ||
			(interfaceType == "StatsScreen" && !openedStatsScreen) ||
			(interfaceType == "BigImage" && !openedBigImage) || 
			(interfaceType == "SetSeed" && !openedSetSeed) ||
			(interfaceType == "UseOn" && !agent.worldSpaceGUI.openedUseOn) || 
			(interfaceType == "ObjectButtons" && !agent.worldSpaceGUI.openedObjectButtons) || 
			openedScrollingMenuPersonalSlow) {

			// The time scale is restored only when menus don't pause the game and this player is
			// not dragging, throwing or showing a target.
			if (!gc.pauseOnMenus && invInterface.draggedInvItem == null && invInterface.thrownItem == null && !showingTarget) {
				bool activeMenus = true;
				// Any other player with a menu open, an item dragged or thrown, or a target shown
				// clears activeMenus. For example, if player 1 closes the inventory while player 2
				// has the character sheet open, mainTimeScale stays as it is.
				if (gc.coopMode || gc.fourPlayerMode) {
					for (int i = 0; i < gc.playerAgentList.Count; i++) {
						if (agent != gc.playerAgentList[i]) {
							Agent otherAgent = gc.playerAgentList[i];

							if (otherAgent.mainGUI.openedInventory ||
								otherAgent.mainGUI.openedCharacterSheet ||
								otherAgent.mainGUI.openedBigImage ||
								otherAgent.mainGUI.openedBigMessage || 
								otherAgent.mainGUI.openedSetSeed || 
								otherAgent.mainGUI.openedStatsScreen ||
								otherAgent.worldSpaceGUI.openedUseOn || 
								otherAgent.worldSpaceGUI.openedObjectButtons ||
								(otherAgent.mainGUI.invInterface.draggedInvItem != null ||
								otherAgent.mainGUI.invInterface.thrownItem != null ||
								otherAgent.mainGUI.showingTarget)) {
								activeMenus = false;
							}
						}
					}
				}

				// Closing the inventory while a FreeItems scrolling menu is open also keeps the
				// current time scale.
				if (interfaceType == "Inventory" && openedScrollingMenu && scrollingMenuScript.menuType == "FreeItems") {
					activeMenus = false;
				}

				if (activeMenus) {
					gc.mainTimeScale = gc.selectedTimeScale;
				}
			}
		}

		// ItemButtons is the only type that leaves interfaceAnimPlaying untouched.
		if (interfaceType != "ItemButtons") {
			interfaceAnimPlaying = true;
		}

		float totalTime;
		float elapsedTime;

		// The quest sheet slides upward to its hidden y of 1150.
		if (interfaceType == "QuestSheet") {
			if (uiAnims) {
				// Before loading finishes, the sheet is snapped straight to the hidden position,
				// so the computed duration becomes 0 and the loop is skipped.
				if (!gc.loadComplete) {
					myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, 1150);
				}

				totalTime = 0.2f;
				elapsedTime = 0;

				Vector3 originalPosition = myRectTransform.anchoredPosition;
				Vector3 finalPosition = new Vector3(myRectTransform.anchoredPosition.x, 1150);

				// The duration scales with the distance left to travel. At y 0 it is the full 0.2
				// s; at y 575 it is (1150 - 575) / 1150 * 0.2 = 0.1 s.
				totalTime = (1150 - originalPosition.y) / 1150 * totalTime;

				// Pixel-perfect rendering is switched off while the panel moves and is not set
				// back within this method.
				if (gc.pixelPerfectCanvases) {
					questSheet.GetComponent<Canvas>().pixelPerfect = false;
				}

				while (elapsedTime < totalTime && !IsInterfaceOpened (interfaceType)) {
					// Time.deltaTime is divided by timeScale so the animation runs in real time
					// during slow motion; at scale 0.5 a 0.008 s frame adds 0.016. At scale 0 the
					// guard skips the division and the loop just waits.
					if (Time.timeScale != 0) {
						elapsedTime += Time.deltaTime * (1 / Time.timeScale);
					}

					// Clamping keeps the fraction at or below 1, so Lerp never overshoots the
					// target.
					if (elapsedTime > totalTime) {
						elapsedTime = totalTime;
					}

					float percentComplete = elapsedTime / totalTime;
					// Sine easing makes the motion fast at first and slow at the end: a linear 0.5
					// becomes sin(pi/4), about 0.707.
					percentComplete = Mathf.Sin(percentComplete * Mathf.PI * 0.5f);

					myRectTransform.anchoredPosition = Vector3.Lerp (originalPosition, finalPosition, percentComplete);

					yield return null;
				}

				// After a normal finish, the sheet snaps to the exact hidden y. This happens only
				// if it is still closed and loading is complete.
				if (!IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, 1150);
				}
			} else {
				// In this fade branch, elapsedTime holds the fixed 0.1 s duration and totalTime
				// the running time. Alpha falls linearly from 1 to 0.
				elapsedTime = 0.1f;

				totalTime = 0;
				while (totalTime < elapsedTime && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						totalTime += Time.deltaTime * (1 / Time.timeScale);
					}

					if (totalTime > elapsedTime) {
						totalTime = elapsedTime;
					}

					float percentComplete2 = totalTime / elapsedTime;
					percentComplete2 = Mathf.Sin(percentComplete2 * Mathf.PI * 0.5f);

					myCanvasGroup.alpha = 1 - totalTime / elapsedTime;

					yield return null;
				}

				if (!IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myCanvasGroup.alpha = 0;
				}
			}
		} else if (interfaceType == "Inventory") {
			if (uiAnims) {
				totalTime = 0.17f;
				elapsedTime = 0;
			
				Vector3 originalPosition2 = Vector3.zero;
				Vector3 initialPosition = Vector3.zero;
				Vector3 finalPosition2 = (Vector3)myRectTransform.anchoredPosition;

				// The hidden y depends on mode and controller. Keyboard uses -428 and other
				// controllers -448. In four-player mode, players 1 and 2 go up to 1145 and players
				// 3 and 4 go down to -448.
				if (!gc.fourPlayerMode) {
					if (agent.controllerType == "Keyboard") {
						originalPosition2 = new Vector3(myRectTransform.anchoredPosition.x, -428);

						if (!gc.loadComplete) {
							myRectTransform.anchoredPosition = originalPosition2;
						} else {
							// The duration scales with distance. At y -107.3 it is the full 0.17
							// s. At y -268 it is (320.7 - 160.7) / 320.7 * 0.17, about 0.085 s.
							totalTime = (320.7f + (107.3f + finalPosition2.y)) / 320.7f * totalTime;
						}
							
					} else {
						originalPosition2 = new Vector3(myRectTransform.anchoredPosition.x, -448);

						if (!gc.loadComplete) {
							myRectTransform.anchoredPosition = originalPosition2;
						} else {
							totalTime = (320.7f + (107.3f + finalPosition2.y)) / 320.7f * totalTime;
						}
					}
				} else {
					if (agent.isPlayer == 1 || agent.isPlayer == 2) {
						originalPosition2 = new Vector3(myRectTransform.anchoredPosition.x, 1145);

						if (!gc.loadComplete) {
							myRectTransform.anchoredPosition = originalPosition2;
						} else {
							// For panels that slide upward, distance is measured against 725, so a
							// panel at y 725 takes the full 0.17 s.
							totalTime = (320.7f + (725 - finalPosition2.y)) / 320.7f * totalTime;
						}

					} else if (agent.isPlayer == 3 || agent.isPlayer == 4) {
						originalPosition2 = new Vector3(myRectTransform.anchoredPosition.x, -448);

						if (!gc.loadComplete) {
							myRectTransform.anchoredPosition = originalPosition2;
						} else {
							totalTime = (320.7f + (107.3f + finalPosition2.y)) / 320.7f * totalTime;
						}
					}
				}

				if (gc.pixelPerfectCanvases) {
					invContent.GetComponent<Canvas>().pixelPerfect = false;
				}

				while (elapsedTime < totalTime && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += Time.deltaTime * (1 / Time.timeScale);
					}

					if (elapsedTime > totalTime) {
						elapsedTime = totalTime;
					}

					float percentComplete3 = elapsedTime / totalTime;
					percentComplete3 = Mathf.Sin(percentComplete3 * Mathf.PI * 0.5f);

					// The position is recorded before the move so that the same per-frame offset
					// can be added to panelEdgesK, keeping that border in step with the panel.
					initialPosition = (Vector3)myRectTransform.anchoredPosition;
					myRectTransform.anchoredPosition = Vector3.Lerp (finalPosition2, originalPosition2, percentComplete3);

					panelEdgesK.localPosition += ((Vector3)myRectTransform.anchoredPosition - initialPosition);

					// Alpha is held at 1 so the panel stays fully visible while it slides.
					myCanvasGroup.alpha = 1;

					yield return null;
				}

				// In four-player mode this final snap is applied without the IsInterfaceOpened
				// check used in the other modes.
				if (!gc.fourPlayerMode) {
					if (!IsInterfaceOpened (interfaceType)) {
						if (agent.controllerType == "Keyboard") {
							myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, -428);
						} else {
							myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, -448);
						}
					}
				} else {
					if (agent.isPlayer == 1 || agent.isPlayer == 2) {
						myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, 1145);
					} else if (agent.isPlayer == 3 || agent.isPlayer == 4) {
						myRectTransform.anchoredPosition = new Vector3(myRectTransform.anchoredPosition.x, -448);
					}
				}
			} else {
				elapsedTime = 0.1f;
				
				totalTime = 0;
				while (totalTime < elapsedTime && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						totalTime += Time.deltaTime * (1 / Time.timeScale);
					}
					
					if (totalTime > elapsedTime) {
						totalTime = elapsedTime;
					}
					
					float percentComplete2 = totalTime / elapsedTime;
					percentComplete2 = Mathf.Sin(percentComplete2 * Mathf.PI * 0.5f);
					
					myCanvasGroup.alpha = 1 - totalTime / elapsedTime;
					
					yield return null;
				}
				
				// Alpha is set to 0 here whether or not the loop ended because the panel was
				// reopened.
				myCanvasGroup.alpha = 0;
			}
		} else if (interfaceType == "CharacterSheet") {
			if (uiAnims) {
				totalTime = 0.17f;
				elapsedTime = 0;
				
				Vector3 originalPosition = (Vector3)myRectTransform.anchoredPosition;
				Vector3 finalPosition = Vector3.zero;

				float leftSideXPos = -1590;

				// In four-player arcade mode the left-side panels stop at -1180 instead of -1590.
				if (gc.fourPlayerMode && gc.arcadeMode) {
					leftSideXPos = -1180;
				}

				if (agent == gc.playerAgent || agent == gc.playerAgent3) {
					finalPosition = new Vector3(leftSideXPos, myRectTransform.anchoredPosition.y);

					if (!gc.loadComplete) {
						myRectTransform.anchoredPosition = finalPosition;
					} else {
						// From x -750 the slide takes the full 0.17 s. From x -1170 it takes (840
						// - 420) / 840 * 0.17 = 0.085 s.
						totalTime = (840 + (750 + originalPosition.x)) / 840 * totalTime;
					}
				}

				else if (agent == gc.playerAgent2 || agent == gc.playerAgent4) {
					finalPosition = new Vector3(1180, myRectTransform.anchoredPosition.y);

					if (!gc.loadComplete) {
						myRectTransform.anchoredPosition = finalPosition;
					} else {
						// This is the mirror case: from x 340 the slide takes the full 0.17 s, and
						// less as the panel nears 1180.
						totalTime = (840 + (340 - originalPosition.x)) / 840 * totalTime;
					}
				}

				if (gc.pixelPerfectCanvases) {
					characterSheet.GetComponent<Canvas>().pixelPerfect = false;
				}

				while (elapsedTime < totalTime && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += Time.deltaTime * (1 / Time.timeScale);
					}

					if (elapsedTime > totalTime) {
						elapsedTime = totalTime;
					}

					float percentComplete = elapsedTime / totalTime;
					percentComplete = Mathf.Sin(percentComplete * Mathf.PI * 0.5f);

					myRectTransform.anchoredPosition = Vector3.Lerp (originalPosition, finalPosition, percentComplete);

					myCanvasGroup.alpha = 1;

					yield return null;
				}

				if (!IsInterfaceOpened (interfaceType)) {
					if (gc.loadComplete) {
						if (agent == gc.playerAgent || agent == gc.playerAgent3) {
							myRectTransform.anchoredPosition = new Vector3(leftSideXPos, myRectTransform.anchoredPosition.y);
						} else if (agent == gc.playerAgent2 || agent == gc.playerAgent4) {
							myRectTransform.anchoredPosition = new Vector3(1180, myRectTransform.anchoredPosition.y);
						}
					}
				}
			} else {
				// Here leftSideXPos is reused as the 0.1 s fade duration, not as a position.
				float leftSideXPos = 0.1f;

				elapsedTime = 0;

				while (elapsedTime < leftSideXPos && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += Time.deltaTime * (1 / Time.timeScale);
					}
					
					if (elapsedTime > leftSideXPos) {
						elapsedTime = leftSideXPos;
					}
					
					float percentComplete2 = elapsedTime / leftSideXPos;
					percentComplete2 = Mathf.Sin(percentComplete2 * Mathf.PI * 0.5f);
					
					myCanvasGroup.alpha = 1 - elapsedTime / leftSideXPos;
					
					yield return null;
				}
				
				if (!IsInterfaceOpened (interfaceType)) {
					if (gc.loadComplete) {
						myCanvasGroup.alpha = 0;
					}
				}
			}
		} else {
			// All remaining types shrink and fade at the same time. elapsedTime holds the duration
			// and percentCompleteScale the running time.
			if (uiAnims) {
				elapsedTime = 0.1f;

				// After leaving multiplayer character select, the duration is set to 0, so the
				// panel hides at once. Clearing the flag limits this to a single hide.
				if (justClosedCharacterSelectMultiplayer && interfaceType == "CharacterSelect") {
					elapsedTime = 0;
					justClosedCharacterSelectMultiplayer = false;
				}

				float percentCompleteScale = 0;

				// Ending a game and returning to the menu also makes the hide instant.
				if (menuGUI.onMenu && menuGUI.endedGame) {
					elapsedTime = 0;
				}

				Vector3 originalPosition = myRectTransform.localScale;
				// finalPosition holds a target scale, not a position: 0.75 in general and 0.5 for
				// ScrollingMenuPersonal.
				Vector3 finalPosition = new Vector3 (0.75f, 0.75f, 1);
				
				if (interfaceType == "ScrollingMenuPersonal") {
					finalPosition = new Vector3 (0.5f, 0.5f, 1);
				} else if (interfaceType == "CharacterSelect" && !uiAnims) {
					finalPosition = new Vector3 (1f, 1f, 1);
				}
				
				// Before loading finishes, the scale is snapped to its hidden value, so no visible
				// shrink happens.
				if (!gc.loadComplete) {
					if (interfaceType == "ScrollingMenuPersonal") {
						myRectTransform.localScale = new Vector3 (0.5f, 0.5f, 1);
					} else if (interfaceType == "CharacterSelect" && !uiAnims) {
						myRectTransform.localScale = new Vector3 (1, 1, 1);
					} else {
						myRectTransform.localScale = new Vector3 (0.75f, 0.75f, 1);
					}
				}
				
				// Only the listed types have their Canvas pixelPerfect cleared. Other types keep
				// their setting.
				if (gc.pixelPerfectCanvases) {
					Canvas cnvs = null;
					
					if (interfaceType == "BigImage" || interfaceType == "SetSeed" || interfaceType == "BigMessage" || interfaceType == "CreditsList" || interfaceType == "ArcadeGUI" || interfaceType == "CharacterSelect" || interfaceType == "ScrollingMenu" || interfaceType == "ScrollingMenuPersonal" || interfaceType == "CharacterCreation" || interfaceType == "DialogueBox" || interfaceType == "Minimap") {
						cnvs = thisInterfaceGO.GetComponent<Canvas>();
					}
					
					if (cnvs != null) {
						cnvs.pixelPerfect = false;
					}
				}
				
				// With a duration of 0 the loop is never entered, which also avoids dividing by
				// zero below. The panel then jumps straight to its hidden state.
				while (elapsedTime > percentCompleteScale && !IsInterfaceOpened (interfaceType)) {

					if (Time.timeScale != 0) {
						percentCompleteScale += Time.deltaTime * (1 / Time.timeScale);
					}

					if (percentCompleteScale > elapsedTime) {
						percentCompleteScale = elapsedTime;
					}

					float percentComplete2 = percentCompleteScale / elapsedTime;
					percentComplete2 = Mathf.Sin(percentComplete2 * Mathf.PI * 0.5f);
					
					myRectTransform.localScale = Vector3.Lerp (originalPosition, finalPosition, percentComplete2);
					// Alpha falls linearly while scale is eased. Halfway through, alpha is 0.5,
					// and a panel starting at scale 1 is at about 1 - 0.25 * 0.707, roughly 0.82.
					myCanvasGroup.alpha = 1 - percentCompleteScale / elapsedTime;
					
					yield return null;
				}
				
				if (!IsInterfaceOpened (interfaceType)) {
					if (interfaceType == "ScrollingMenuPersonal") {
						myRectTransform.localScale = new Vector3 (0.5f, 0.5f, 1);
					} else if (interfaceType == "CharacterSelect" && !uiAnims) {
						myRectTransform.localScale = new Vector3 (1, 1, 1);
					} else {
						myRectTransform.localScale = new Vector3(0.75f, 0.75f, 1);
					}
					
					// Once a scrolling menu is hidden, its scroll view object is deactivated too.
					if (interfaceType == "ScrollingMenu") {
						scrollingMenuScript.scrollViewNew.gameObject.SetActive (false);
					} else if (interfaceType == "ScrollingMenuPersonal") {
						scrollingMenuPersonalScript.scrollViewNew.gameObject.SetActive (false);
					}
					
					myCanvasGroup.alpha = 0;
					
					// The object name display is emptied: its text is cleared, the text,
					// background and edge widths are set to 0, and the agent's interaction flags
					// are reset.
					if (interfaceType == "ObjectNameDisplay") {
						agent.worldSpaceGUI.objectNameDisplayText.text = "";
						agent.worldSpaceGUI.objectNameDisplayTextRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayTextRect.sizeDelta.y);
						agent.worldSpaceGUI.objectNameDisplayBackgroundRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayBackgroundRect.sizeDelta.y);
						agent.worldSpaceGUI.objectNameDisplayPanelEdgesRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayPanelEdgesRect.sizeDelta.y);
						
						agent.wasInteractingCounter = false;
						agent.wasInteractingFar = false;
					}
				}
			} else {
				// Without uiAnims only alpha fades. Before loading finishes, the scale is reset to
				// full size, or to 0.75 for ScrollingMenuPersonal.
				float thisTotalTime = 0.1f;

				if (justClosedCharacterSelectMultiplayer && interfaceType == "CharacterSelect") {
					thisTotalTime = 0;
					justClosedCharacterSelectMultiplayer = false;
				}

				elapsedTime = 0;

				if (menuGUI.onMenu && menuGUI.endedGame) {
					thisTotalTime = 0;
				}
				
				if (!gc.loadComplete) {
					if (interfaceType == "ScrollingMenuPersonal") {
						myRectTransform.localScale = new Vector3 (0.75f, 0.75f, 1);
					} else {
						myRectTransform.localScale = new Vector3 (1, 1, 1);
					}
				}

				while (thisTotalTime > elapsedTime && !IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += Time.deltaTime * (1 / Time.timeScale);
					}

					if (elapsedTime > thisTotalTime) {
						elapsedTime = thisTotalTime;
					}

					float percentComplete2 = elapsedTime / thisTotalTime;
					percentComplete2 = Mathf.Sin(percentComplete2 * Mathf.PI * 0.5f);

					myCanvasGroup.alpha = 1 - elapsedTime / thisTotalTime;

					yield return null;
				}
				
				if (!IsInterfaceOpened (interfaceType)) {
					if (interfaceType == "ScrollingMenu") {
						scrollingMenuScript.scrollViewNew.gameObject.SetActive (false);
					} else if (interfaceType == "ScrollingMenuPersonal") {
						scrollingMenuPersonalScript.scrollViewNew.gameObject.SetActive (false);
					}
					
					myCanvasGroup.alpha = 0;
					
					if (interfaceType == "ObjectNameDisplay") {
						agent.worldSpaceGUI.objectNameDisplayText.text = "";
						agent.worldSpaceGUI.objectNameDisplayTextRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayTextRect.sizeDelta.y);
						agent.worldSpaceGUI.objectNameDisplayBackgroundRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayBackgroundRect.sizeDelta.y);
						agent.worldSpaceGUI.objectNameDisplayPanelEdgesRect.sizeDelta = new Vector2 (0, agent.worldSpaceGUI.objectNameDisplayPanelEdgesRect.sizeDelta.y);
						
						agent.wasInteractingCounter = false;
						agent.wasInteractingFar = false;
					}
				}
			}
		}

		// openedObjectButtons2 is cleared after any ObjectButtons hide, even one cut short by
		// reopening.
		if (interfaceType == "ObjectButtons") {
			agent.worldSpaceGUI.openedObjectButtons2 = false;
		}

		// The panel is deactivated only if it was not reopened while the animation ran.
		if (!IsInterfaceOpened (interfaceType)) {
			SetInterfaceActive (interfaceType, false);
		}

		// The OperatingBar's alpha is set to 0 regardless of its opened state.
		if (interfaceType == "OperatingBar") {
			myCanvasGroup.alpha = 0;
		}

		invInterface.HideTooltip ();
		
		// Waiting one more frame keeps interfaceAnimPlaying true for a frame after the panel is
		// deactivated.
		yield return null;

		interfaceAnimPlaying = false;
		interfaceAnimsPlaying--;
	}

	/// <summary>
	/// Returns true only when no interface is shown, menus don't pause the game, nothing is dragged
	/// or thrown, no target is shown and the main menu is not up.
	/// </summary>
	public bool CanSpeedUp() {
		if (!showingInterface && 
		    !gc.pauseOnMenus && 
			invInterface.draggedInvItem == null && 
			invInterface.thrownItem == null && 
			!showingTarget &&
			!menuGUI.onMenu) {
			
			return true;

		}

		return false;
	}

	/// <summary>
	/// This is the same test as CanSpeedUp, but it ignores menuGUI.onMenu.
	/// </summary>
	public bool CanSpeedUpSpecialCase() {
		if (!showingInterface && 
		    !gc.pauseOnMenus && 
		    invInterface.draggedInvItem == null && 
			invInterface.thrownItem == null && 
			!showingTarget) {
			
			return true;
			
		}
		
		return false;
	}

	/// <summary>
	/// This is the same test as CanSpeedUp, but without the showingInterface check.
	/// </summary>
	public bool CanSpeedUpAfterScrollingMenu() {
		if (!gc.pauseOnMenus && 
		    invInterface.draggedInvItem == null && 
			invInterface.thrownItem == null && 
			!showingTarget &&
			!menuGUI.onMenu) {
			
			return true;
		}
		
		return false;
	}

	public void CheckMouseOver() {
		// PED and HITS are reused on every call. Clearing HITS stops hits from the previous call
		// from being read.
		PED.position = Input.mousePosition;
		HITS.Clear ();

		if (showingInterface) {
			
			// RaycastAll fills HITS in the EventSystem's sort order, nearest first, so the loop
			// below stops at the first blocking layer.
			EventSystem.current.RaycastAll(PED, HITS);
			
			bool overGUI = false;
			bool gotFirstButton = false;
			bool isEditingField = false;


			// While an input field is selected, hover handling is skipped. Otherwise the deselect
			// at the end would remove focus from the field.
			if (EventSystem.current.currentSelectedGameObject != null &&
			    EventSystem.current.currentSelectedGameObject.CompareTag ("InputField")) {

				isEditingField = true;

			}
			
			if (!isEditingField) {
				
				for (int i = 0; i < HITS.Count; i++) {
					RaycastResult curHit = HITS[i];
					GameObject curGo = curHit.gameObject;

					// A Blocker hides everything behind it from the pointer.
					if (curGo.CompareTag ("Blocker")) {
						break;
					}
					
					//for buttons
					if (curGo.CompareTag ("Button") && !gotFirstButton) {

						bool canSelect = true;

						// GetComponentInParent returns null when no such parent exists. Reading
						// .agent then throws, the exception is swallowed, and canSelect stays
						// unchanged. Buttons that belong to a non-keyboard agent's GUI are not
						// selected by the mouse.
						try {
							if (curGo.GetComponentInParent<MainGUI>().agent.controllerType != "Keyboard") {
								canSelect = false;
							}
						} catch {}


						try {
							if (curGo.GetComponentInParent<WorldSpaceGUI>().agent.controllerType != "Keyboard") {
								canSelect = false;
							}
						} catch {}


						if (canSelect) {
							curGo.GetComponent<Button> ().Select ();
							
							agent.worldSpaceGUI.overInterface = true; 
							overGUI = true;
							
							// Only the first selectable button is selected. Later buttons in HITS
							// are ignored, but slots are still handled.
							gotFirstButton = true;
						}
					}
					
					//then for inv slots
					else if (curGo.CompareTag ("InvSlot")) {
						
						// Only slots owned by a keyboard agent react to hover.
						InvSlot thisSlot = curGo.GetComponent<InvSlot> ();
						
						if (thisSlot.agent != null &&
						    thisSlot.agent.controllerType == "Keyboard") {

							//ignore the character sheet slots if you're over the player 2 quest sheet
							if (invInterface.onPlayer2QuestSheet ()) {
								// This return leaves the whole method, so the deselection at the
								// end is skipped as well.
								return;
							}
							
							thisSlot.EnteredSlot ();
							
							// Chest, NPCChest and UseOn slots mark the world-space GUI as hovered.
							// All other slots mark this GUI.
							if (thisSlot.slotType == "Chest" || thisSlot.slotType == "NPCChest" || thisSlot.slotType == "UseOn") {
								agent.worldSpaceGUI.overInterface = true;
							} else {
								overInterface = true;
							}
							
							overGUI = true;
						}
					} 
					
					//if the mouse is over an input field
					else if (curGo.CompareTag ("InputField")) {
						
						// An input field counts as GUI and ends the scan.
						overInterface = true;
						overGUI = true;
						
						break;
					} 
					
					//finally stop when you hit the background
					else if (curGo.CompareTag ("MenuBackground")) {
						break;
					}
				}

				if (gc.multiplayerMode) {
					if (EventSystem.current.currentSelectedGameObject == gc.chatLog.inputFieldGo) {
						overInterface = true;
						overGUI = true;
					}
				}
				
				
				// If nothing matched, the selection is cleared and only the world-space flag is
				// reset. This GUI's overInterface keeps its value.
				if (!overGUI) {
					EventSystem.current.SetSelectedGameObject (null);
					
					agent.worldSpaceGUI.overInterface = false; 
				}
				
			}
			
		} else {

			// With no interface shown, no raycast is done. Hover state comes instead from the
			// slots' overSlot flags, the chat log and character select.
			bool overSlot = false;

			if (invInterface != null) {
				
				for (int i = 0; i < invInterface.Slots.Count; i++) {
					if (invInterface.Slots [i].overSlot) {
						overSlot = true;
					}
				}

			}

			if (gc.chatLog.overChatlog) {
				overSlot = true;
				overInterface = true;
			}

			if (openedCharacterSelect) {
				overSlot = true;
				overInterface = true;
			}

			// Both overInterface flags are cleared only when no slot is hovered, the chat log is
			// not hovered and character select is closed. agent is checked for null first.
			if (!overSlot) {

				overInterface = false;

				if (agent != null) {
					agent.worldSpaceGUI.overInterface = false;
				}
			}
			
		}
	}
}
