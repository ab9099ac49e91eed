/*
 * Runs the per-frame input loop of the character creation screen as a coroutine that keeps going
 * while gc.mainGUI.openedCharacterCreation is true, yielding one frame per pass. For the main
 * player agent it maps the mouse wheel onto whichever list scrollbar matches selectedSpace and
 * moves focus between the name and description fields on Tab. It also handles gamepad page jumps,
 * menu tab changes, save, load, clear, delete mode and sort. In co-op or four-player mode, another
 * agent found in gc.playerAgentList gets the same gamepad handling. A page jump sets the
 * scrollbar, waits a frame with refreshing set, then takes the new selection from the matching
 * scroller's cell view, while each pass also adds to timeOnMenu and, for the main player, to
 * twitchCountdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UI = UnityEngine.UI;
using UnityEngine.EventSystems;
using Pathfinding;
using Rewired;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

public partial class CharacterCreation : MonoBehaviour
{
	/// <summary>
	/// Must be started as a coroutine; openedCharacterCreation is checked once per pass, so input
	/// is still read on any pass that began before the menu closed.
	/// </summary>
	public IEnumerator ScrollingMenuCoroutine ()
	{
		//cycle this every frame, at the end of the loop we yield till the next frame so it'll do this till you leave character creation
		while (gc.mainGUI.openedCharacterCreation) {
			// While agent is null or canPressButtons is false, only the timers at the bottom run,
			// and the loop keeps yielding each frame so handling resumes as soon as both allow it.
			if (agent != null && canPressButtons) {
				// Only the main player agent gets mouse wheel and Tab handling; other agents drop
				// to the co-op branch further down.
				if (agent == gc.playerAgent) {
					// The wheel is read only for keyboard controllers, and selectedSpace picks
					// which of the five list scrollbars it moves; any other space ignores the
					// wheel.
					if (agent.controllerType == "Keyboard") {
						//set the scrollbar to whatever mouse scroll is up to clamped between 0 and 1
						if (Input.GetAxis ("Mouse ScrollWheel") < 0f) {
							// Each notch moves the bar by 2 / (numButtonsLoad + 1 -
							// numButtonsOnScreen), because yOffset cancels out; with 20 load
							// buttons and 10 on screen that is 2/11, about 0.18. Lowering the
							// value moves toward the end of the list, since the page jump code
							// below maps low indices to values near 1.
							if (selectedSpace == "Load") {				
								scrollBarLoad.value = Mathf.Clamp01 (scrollBarLoad.value - yOffset / ((numButtonsLoad + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarLoad.value < 0f) {
									//prevent negative scrolls because we can
									scrollBarLoad.value = 0f;
								}
							} else if (selectedSpace == "Traits") {				
								// Traits and Items use count + 2 in the divisor, so their step is
								// slightly smaller: 20 traits with 10 on screen give 2/12, about
								// 0.17 per notch.
								scrollBarTraits.value = Mathf.Clamp01 (scrollBarTraits.value - yOffset / ((numButtonsTraits + 2 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarTraits.value < 0f) {
									scrollBarTraits.value = 0f;
								}
							} else if (selectedSpace == "Items") {				
								scrollBarItems.value = Mathf.Clamp01 (scrollBarItems.value - yOffset / ((numButtonsItems + 2 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarItems.value < 0f) {
									scrollBarItems.value = 0f;
								}
							} else if (selectedSpace == "Abilities") {				
								// Abilities and BigQuest use count + 1, the same step rule as
								// Load.
								scrollBarAbilities.value = Mathf.Clamp01 (scrollBarAbilities.value - yOffset / ((numButtonsAbilities + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarAbilities.value < 0f) {
									scrollBarAbilities.value = 0f;
								}
							} else if (selectedSpace == "BigQuest") {				
								scrollBarBigQuests.value = Mathf.Clamp01 (scrollBarBigQuests.value - yOffset / ((numButtonsBigQuests + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarBigQuests.value < 0f) {
									scrollBarBigQuests.value = 0f;
								}
							}
						} else if (Input.GetAxis ("Mouse ScrollWheel") > 0f) {
							// Wheel up raises the value by the same per-list step as wheel down,
							// moving back toward the first entries, with Mathf.Clamp01 holding it
							// at most 1.
							if (selectedSpace == "Load") {				
								scrollBarLoad.value = Mathf.Clamp01 (scrollBarLoad.value + yOffset / ((numButtonsLoad + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarLoad.value > 1f) {
									//prevent overscrolls because we can
									scrollBarLoad.value = 1f;
								}
							} else if (selectedSpace == "Traits") {				
								scrollBarTraits.value = Mathf.Clamp01 (scrollBarTraits.value + yOffset / ((numButtonsTraits + 2 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarTraits.value > 1f) {
									scrollBarTraits.value = 1f;
								}
							} else if (selectedSpace == "Items") {				
								scrollBarItems.value = Mathf.Clamp01 (scrollBarItems.value + yOffset / ((numButtonsItems + 2 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarItems.value > 1f) {
									scrollBarItems.value = 1f;
								}
							} else if (selectedSpace == "Abilities") {				
								scrollBarAbilities.value = Mathf.Clamp01 (scrollBarAbilities.value + yOffset / ((numButtonsAbilities + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarAbilities.value > 1f) {
									scrollBarAbilities.value = 1f;
								}
							} else if (selectedSpace == "BigQuest") {				
								scrollBarBigQuests.value = Mathf.Clamp01 (scrollBarBigQuests.value + yOffset / ((numButtonsBigQuests + 1 - numButtonsOnScreen) * yOffset) * 2); 		
								if (scrollBarBigQuests.value > 1f) {
									scrollBarBigQuests.value = 1f;
								}
							}
						}
					}
							
					// Tab is checked for the main player whatever the controller type.
					if (Input.GetKeyDown (KeyCode.Tab)) {
						// In BasicDetails, Tab swaps focus between the name and description
						// fields; if neither field has focus, it does nothing.
						if (selectedSpace == "BasicDetails") {
							if (characterNameField.isFocused) {
								descriptionField.ActivateInputField ();
							} else if (descriptionField.isFocused) {
								characterNameField.ActivateInputField ();
							}
						}
					}

					//backing out and quitting
					if (gc.playerControl.pressButtonDown ("UICancel", agent)) {
						// The while condition is only re-checked on the next pass, so the gamepad
						// checks below still run in this same pass after the menu is hidden.
						gc.mainGUI.HideCharacterCreation ();
					}

					// Page down, page up, right menu and left menu form one else-if chain, so at
					// most one of them acts per pass, in that order of priority.
					if (agent.controllerType == "Gamepad") {                       
						//if we're tabbing left and right
						if (gc.playerControl.pressButtonDown ("UIPageDown", agent)) {
							// newButtonNum stays 0 if selectedSpace is not one of the five lists,
							// and that 0 is still written to curSelectedChild after the chain.
							int newButtonNum = 0;
							if (selectedSpace == "Load" ) {
								// Jumps ten entries forward from curSelectedButtonNum, clamped to
								// the last load index; with 8 saves and the cursor on 3, it lands
								// on 7 rather than 13.
								newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsLoad - 1);
								if (usingEfficientScroller) {
									// refreshing stays true for the whole frame the coroutine
									// waits below and is cleared only after curSelected has been
									// reassigned.
									refreshing = true;
									// Puts the target row near the middle of the view: value = 1 -
									// (newButtonNum - (numButtonsOnScreen / 2 - 1)) /
									// (numButtonsLoad - numButtonsOnScreen + 1), clamped to 0..1.
									// With 20 buttons and 10 on screen, index 5 gives 1 - 1/11,
									// about 0.91, while index 19 gives a negative result that
									// clamps to 0, the bottom.
									scrollBarLoad.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									// Waits one frame so the scroller can respond to the new
									// scrollbar value before the cell at newButtonNum is looked
									// up; the rest of this pass, timers included, resumes next
									// frame.
									yield return null;
									// The new selection is the Selectable on the cell view for the
									// target index, so that cell has to exist once the scroll has
									// been applied.
									agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
							} else if (selectedSpace == "Traits") {
								// For Traits and Items, the upper clamp is the count itself rather
								// than count minus one, so with 20 traits an index of 20 can be
								// reached.
								newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsTraits);
								if (usingEfficientScroller) {							
									refreshing = true;
									scrollBarTraits.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								// Keeps the Traits selection and index in their own fields;
								// without the efficient scroller, curSelected is not changed
								// above, so the stored Selectable is the one that was already
								// selected.
								curSelectedTraits = agent.mainGUI.curSelected;
								curSelectedChildTraits = newButtonNum;
							} else if (selectedSpace == "Items") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsItems);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarItems.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedItems = agent.mainGUI.curSelected;
								curSelectedChildItems = newButtonNum;
							} else if (selectedSpace == "Abilities") {
								// Abilities and BigQuest clamp to count minus one, like Load.
								newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsAbilities - 1);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarAbilities.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedAbilities = agent.mainGUI.curSelected;
								curSelectedChildAbilities = newButtonNum;
							} else if (selectedSpace == "BigQuest") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsBigQuests - 1);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarBigQuests.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsBigQuests - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedBigQuests = agent.mainGUI.curSelected;
								curSelectedChildBigQuests = newButtonNum;
							}
							// The shared child index follows the jump for every list, Load
							// included, although Load keeps no per-list copy of its own.
							agent.mainGUI.curSelectedChild = newButtonNum;
						} else if (gc.playerControl.pressButtonDown ("UIPageUp", agent)) {					
							int newButtonNum = 0;
							if (selectedSpace == "Load") {
								// Page up mirrors page down: ten entries back, never below index
								// 0, with the same scrollbar formula and the same one-frame wait.
								newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsLoad - 1);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarLoad.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
							} else if (selectedSpace == "Traits") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsTraits);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarTraits.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedTraits = agent.mainGUI.curSelected;
								curSelectedChildTraits = newButtonNum;
							} else if (selectedSpace == "Items") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsItems);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarItems.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedItems = agent.mainGUI.curSelected;
								curSelectedChildItems = newButtonNum;
							} else if (selectedSpace == "Abilities") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsAbilities - 1);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarAbilities.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedAbilities = agent.mainGUI.curSelected;
								curSelectedChildAbilities = newButtonNum;
							} else if (selectedSpace == "BigQuest") {
								newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsBigQuests - 1);
								if (usingEfficientScroller) {
									refreshing = true;
									scrollBarBigQuests.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsBigQuests - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

									yield return null;
									agent.mainGUI.curSelected = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
									refreshing = false;
								}
								curSelectedBigQuests = agent.mainGUI.curSelected;
								curSelectedChildBigQuests = newButtonNum;
							}
							agent.mainGUI.curSelectedChild = newButtonNum;
						} else if (gc.playerControl.pressButtonDown ("UIRightMenu", agent)) {
							// Changing menu tabs is blocked while the load menu is open.
							if (!loadMenu.gameObject.activeSelf) {
								IncreaseMenuSelector ();	
							}
						} else if (gc.playerControl.pressButtonDown ("UILeftMenu", agent)) {                     
							if (!loadMenu.gameObject.activeSelf) {
								DecreaseMenuSelector ();	                    
							}
						}
                            
						// Save and load share this guard, so neither starts while the load menu is
						// showing; if both buttons are pressed in one frame, save wins.
						if (!loadMenu.gameObject.activeSelf) {
							//save and load the character we currently have 
							if (gc.playerControl.pressButtonDown ("MenuJJ", agent)) {
								PressedSave ();
							} else if (gc.playerControl.pressButtonDown ("StatsJ", agent)) {
								PressedLoad ();
							}
						}

						//clear character
						if (gc.playerControl.pressButtonDown ("UIExtra", agent)) {
							// Clearing the character is allowed only from the editing spaces, not
							// from Load.
							if (selectedSpace == "BasicDetails" || selectedSpace == "Attributes" || selectedSpace == "Appearance" || selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest") {
								PressedClearCharacter ();
							}
						}

						//delete and sortby some shit
						if (gc.playerControl.pressButtonDown ("UIExtra2", agent)) {
							// The same button means delete mode in the Load list and sort in the
							// four content lists; in any other space it does nothing.
							if (selectedSpace == "Load") {
								ToggleDeleteMode ();
							} else if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest") {
								PressedSortBy ();
							}
						}
					}
				} else if (gc.coopMode || gc.fourPlayerMode) {
					// In co-op or four-player mode, an agent other than the main player can close
					// the screen with UICancel here.
					if (gc.playerControl.pressButtonDown ("UICancel", agent)) {
						gc.mainGUI.HideCharacterCreation ();
					}
					// The gamepad handling below runs only for the entry in gc.playerAgentList
					// that is this agent, so an agent not in the list gets only the cancel check
					// above; mouse wheel and Tab are not handled in this branch.
					for (int i = 0; i < gc.playerAgentList.Count; i++) {
						Agent otherAgent = gc.playerAgentList [i];
						if (agent == otherAgent) {
							//complete same noncoop code from top of function
							if (gc.playerControl.pressButtonDown ("UICancel", agent)) {
								gc.mainGUI.HideCharacterCreation ();
							}

							// Same gamepad rules as the main player branch, including page jumps
							// that wait a frame while refreshing is set.
							if (agent.controllerType == "Gamepad") {                       
								//if we're tabbing left and right
								if (gc.playerControl.pressButtonDown ("UIPageDown", agent)) {
									int newButtonNum = 0;
									if (selectedSpace == "Load") {
										// Clamped to 0 .. numButtonsLoad - 1, as in the main
										// player branch.
										newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsLoad - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarLoad.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
									} else if (selectedSpace == "Traits") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsTraits);
										if (usingEfficientScroller) {							
											refreshing = true;
											scrollBarTraits.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedTraits = agent.mainGUI.curSelected;
										curSelectedChildTraits = newButtonNum;
									} else if (selectedSpace == "Items") {
										// Items again clamps to numButtonsItems itself, so index
										// numButtonsItems is reachable here too.
										newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsItems);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarItems.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedItems = agent.mainGUI.curSelected;
										curSelectedChildItems = newButtonNum;
									} else if (selectedSpace == "Abilities") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsAbilities - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarAbilities.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedAbilities = agent.mainGUI.curSelected;
										curSelectedChildAbilities = newButtonNum;
									} else if (selectedSpace == "BigQuest") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum + 10, 0, (int)numButtonsBigQuests - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarBigQuests.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsBigQuests - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedBigQuests = agent.mainGUI.curSelected;
										curSelectedChildBigQuests = newButtonNum;
									}
									// The shared child index is updated even when selectedSpace
									// matched none of the lists, in which case it becomes 0.
									agent.mainGUI.curSelectedChild = newButtonNum;
								} else if (gc.playerControl.pressButtonDown ("UIPageUp", agent)) {					
									int newButtonNum = 0;
									if (selectedSpace == "Load") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsLoad - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarLoad.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
									} else if (selectedSpace == "Traits") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsTraits);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarTraits.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedTraits = agent.mainGUI.curSelected;
										curSelectedChildTraits = newButtonNum;
									} else if (selectedSpace == "Items") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsItems);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarItems.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedItems = agent.mainGUI.curSelected;
										curSelectedChildItems = newButtonNum;
									} else if (selectedSpace == "Abilities") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsAbilities - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarAbilities.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedAbilities = agent.mainGUI.curSelected;
										curSelectedChildAbilities = newButtonNum;
									} else if (selectedSpace == "BigQuest") {
										newButtonNum = Mathf.Clamp (curSelectedButtonNum - 10, 0, (int)numButtonsBigQuests - 1);
										if (usingEfficientScroller) {
											refreshing = true;
											scrollBarBigQuests.value = Mathf.Clamp01 (1 - yOffset / ((numButtonsBigQuests - numButtonsOnScreen + 1) * yOffset) * (newButtonNum - (numButtonsOnScreen / 2 - 1)));

											yield return null;
											agent.mainGUI.curSelected = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex (newButtonNum).GetComponent<Selectable> ();
											refreshing = false;
										}
										curSelectedBigQuests = agent.mainGUI.curSelected;
										curSelectedChildBigQuests = newButtonNum;
									}
									agent.mainGUI.curSelectedChild = newButtonNum;
								} else if (gc.playerControl.pressButtonDown ("UIRightMenu", agent)) {
									// Tab changes for this agent are also blocked while the load
									// menu is open.
									if (!loadMenu.gameObject.activeSelf) {
										IncreaseMenuSelector ();	
									}
								} else if (gc.playerControl.pressButtonDown ("UILeftMenu", agent)) {                     
									if (!loadMenu.gameObject.activeSelf) {
										DecreaseMenuSelector ();	                    
									}
								}
                            
								// Save and load for this agent follow the same load menu guard and
								// save-first order as for the main player.
								if (!loadMenu.gameObject.activeSelf) {
									//save and load the character we currently have 
									if (gc.playerControl.pressButtonDown ("MenuJJ", agent)) {
										PressedSave ();
									} else if (gc.playerControl.pressButtonDown ("StatsJ", agent)) {
										PressedLoad ();
									}
								}

								//clear character
								if (gc.playerControl.pressButtonDown ("UIExtra", agent)) {
									// Clear is limited to the same editing spaces as in the main
									// player branch.
									if (selectedSpace == "BasicDetails" || selectedSpace == "Attributes" || selectedSpace == "Appearance" || selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest") {
										PressedClearCharacter ();
									}
								}

								//delete and sortby some shit
								if (gc.playerControl.pressButtonDown ("UIExtra2", agent)) {
									// Delete mode in Load and sort in the content lists, as for
									// the main player.
									if (selectedSpace == "Load") {
										ToggleDeleteMode ();
									} else if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest") {
										PressedSortBy ();
									}
								}
							}
						}
					}
				}
			}
		
			// Runs on each pass regardless of agent or canPressButtons, so it keeps counting while
			// input is locked.
			timeOnMenu += Time.deltaTime;
		
			// twitchCountdown only advances while twitchCountdownOn is set and the agent is the
			// main player.
			if (twitchCountdownOn && agent == gc.playerAgent) {
				twitchCountdown += Time.deltaTime;
			}
		

			// Hands control back until the next frame, after which the while condition is checked
			// again.
			yield return null;
		}
	}
}
