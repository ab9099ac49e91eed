/*
 * Builds the text shown in the character-creation detail panels and moves between the creation
 * menus. ShowDetails takes the highlighted button and works in two passes. The first pass decides
 * whether that unlock counts as locked and, if so, fills the matching panel with a prerequisite
 * list. The second pass fills either a saved-character summary, when the load menu is open, or the
 * full description of an item, trait, ability or big quest, and then records the button as the
 * current selection. RefreshButtonText relabels trait buttons, SetBasicDetails cleans and stores
 * the typed name, and IncreaseMenuSelector cycles the visible menu through the shared
 * selectedSpace string. All visible text comes from gc.nameDB.GetName lookups keyed by a name and
 * a category.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour {

    /// <summary>
    /// Writes the title, text, image and scroll position for the panel that matches the button's
    /// unlock type or menu type, and stores the button as the current selection. A locked unlock
    /// gets only its prerequisite list, because the later description branches check locked and
    /// skip their text.
    /// </summary>
    public void ShowDetails(ButtonHelper myButton)
    {
        // Set only by the prerequisite pass below. It stays false when the button has no
        // scrollingButtonUnlock or is not an Item, Trait, Ability or BigQuest entry.
        bool locked = false;
		if (myButton.scrollingButtonUnlock != null) { 
			// The Item, Trait and Ability tests come first, so an entry whose unlockType is Item
			// and whose menuType is BigQuest is handled as an Item.
			if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Trait" || myButton.scrollingButtonUnlock.unlockType == "Ability" || myButton.menuType == "BigQuest") {

				// A button counts as locked either when it cannot be clicked or when its label
				// contains "??".
				if (!myButton.button.interactable || myButton.myText.text.Contains ("??")) {
					locked = true;
					//prereq stuff
					if (myButton.scrollingButtonUnlock.unlockType == "Item") {
						// A locked entry hides its real name and image. Its text starts with the
						// localized "Prerequisites" header, and the loop below appends to it.
						detailsTitleItems.text = "?????";
						detailsImageItems.gameObject.SetActive (false);
						detailsTextItems.text = "<color=cyan>" + gc.nameDB.GetName ("Prerequisites", "Unlock") + "\n</color>";
					} else if (myButton.scrollingButtonUnlock.unlockType == "Trait") {
						detailsTitleTraits.text = "?????";
						detailsImageTraits.gameObject.SetActive (false);
						detailsTextTraits.text = "<color=cyan>" + gc.nameDB.GetName ("Prerequisites", "Unlock") + "\n</color>";
					} else if (myButton.scrollingButtonUnlock.unlockType == "Ability") {
						detailsTitleAbilities.text = "?????";
						detailsImageAbilities.gameObject.SetActive (false);
						detailsTextAbilities.text = "<color=cyan>" + gc.nameDB.GetName ("Prerequisites", "Unlock") + "\n</color>";
					} else if (myButton.menuType == "BigQuest") {
						detailsTitleBigQuests.text = "?????";
						detailsImageBigQuests.gameObject.SetActive (false);
						detailsTextBigQuests.text = "<color=cyan>" + gc.nameDB.GetName ("Prerequisites", "Unlock") + "\n</color>";
					}

					// Lists only the prerequisites that are not yet unlocked, one per line. A
					// prerequisite whose entry in the session unlock list has nowAvailable false
					// is shown as "?????" rather than by name. BigQuest entries add nothing here
					// and get their own line further down.
					foreach (string pr in myButton.scrollingButtonUnlock.prerequisites) {
						bool lockHiddenUnlock = false;
						if (myButton.scrollingButtonUnlock.unlockType == "Item") {
							if (gc.unlocks.IsUnlocked (pr, "Item") == false) {
								if (myButton.scrollingButtonUnlock.unlockType == "Item") {
									// If the same name appears more than once in the list, any
									// entry with nowAvailable false is enough to hide it.
									foreach (Unlock ung in gc.sessionDataBig.itemUnlocksCharacterCreation) {
										if (ung.unlockName == pr && ung.nowAvailable == false) {
											lockHiddenUnlock = true;
										}
									}
								}
								if (lockHiddenUnlock == true) {
									detailsTextItems.text += "?????\n";
								} else if (myButton.scrollingButtonUnlock.unlockType == "Item") {
									// If the Item lookup returns text containing "E_", the name is
									// looked up again under the Agent category.
									string newText = gc.nameDB.GetName (pr, "Item") + "\n";
									if (gc.nameDB.GetName (pr, "Item").Contains ("E_")) {
										newText = gc.nameDB.GetName (pr, "Agent") + "\n";
									}
									detailsTextItems.text += newText;
								}
							}
						} else if (myButton.scrollingButtonUnlock.unlockType == "Trait") {
							if (gc.unlocks.IsUnlocked (pr, "Trait") == false) {
								if (myButton.scrollingButtonUnlock.unlockType == "Trait") {
									foreach (Unlock ung in gc.sessionDataBig.traitUnlocksCharacterCreation) {
										if (ung.unlockName == pr && ung.nowAvailable == false) {
											lockHiddenUnlock = true;
										}
									}
								}
								if (lockHiddenUnlock == true) {
									detailsTextTraits.text += "?????\n";
								} else if (myButton.scrollingButtonUnlock.unlockType == "Trait") {
									// Uses the same fallback as for items, but the first lookup is
									// under the StatusEffect category.
									string newText = gc.nameDB.GetName (pr, "StatusEffect") + "\n";
									if (gc.nameDB.GetName (pr, "StatusEffect").Contains ("E_")) {
										newText = gc.nameDB.GetName (pr, "Agent") + "\n";
									}
									detailsTextTraits.text += newText;
								}
							}
						} else if (myButton.scrollingButtonUnlock.unlockType == "Ability") {
							if (gc.unlocks.IsUnlocked (pr, "Ability") == false) {
								if (myButton.scrollingButtonUnlock.unlockType == "Ability") {
									foreach (Unlock ung in gc.sessionDataBig.abilityUnlocks) {
										if (ung.unlockName == pr && ung.nowAvailable == false) {
											lockHiddenUnlock = true;
										}
									}
								}
								if (lockHiddenUnlock == true) {
									detailsTextAbilities.text += "?????\n";
								} else if (myButton.scrollingButtonUnlock.unlockType == "Ability") {
									// Ability prerequisites are always named through the Agent
									// category, with no fallback.
									detailsTextAbilities.text += gc.nameDB.GetName (pr, "Agent") + "\n";
								}
							}
						}
					}
					// A locked big quest names its own agent when that agent is not unlocked. This
					// line is added after the loop, so it ends up under the Prerequisites header.
					if (myButton.menuType == "BigQuest") {
						if (gc.unlocks.IsUnlocked (myButton.scrollingButtonUnlock.unlockName, "Agent") == false) {
							detailsTextBigQuests.text += gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, "Agent") + "\n";
						}
					}
				}
			}
		}
        // While the load menu is open, this branch replaces all the unlock-detail branches below.
        // The panel then shows a summary of the saved character attached to the button.
        if (loadMenu.gameObject.activeSelf == true)
        {
            detailsTitleLoad.text = "";
            detailsImageItems.gameObject.SetActive(false);

            // Scrolling follows the selection only for gamepad input and only when no refresh is
            // in progress.
            if (agent.controllerType == "Gamepad" && refreshing == false)
            {
                // yOffset cancels out, so value = 1 - (buttonNum - (numButtonsOnScreen/2 - 1)) /
                // (numButtonsLoad - numButtonsOnScreen + 1). For example, with 20 saves and 8 on
                // screen the offset is 3: button 3 gives 1, button 16 gives 0, and button 0 gives
                // about 1.23, which is clamped to 1.
                scrollBarLoad.value = Mathf.Clamp01( 1 - (yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1))));
            }

            detailsTextLoad.text = "";
            // Buttons without save data leave the load text empty.
            if(myButton.saveCharacterData != null)
            {
                detailsTextLoad.text += "<color=yellow>" + myButton.saveCharacterData.characterName + "</color>";
                detailsTextLoad.text += "\n\n";

                detailsTextLoad.text += "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>\n";
                // Stored stat values are shown plus one, so a stored endurance of 2 is displayed
                // as 3.
                detailsTextLoad.text += gc.nameDB.GetName("Endurance", "Interface") + ": " + (myButton.saveCharacterData.endurance + 1) + "\n";
                // A speed-overriding trait replaces the number with that trait's name.
                // Rechargeable is checked first, so it wins when both traits are present.
                if(myButton.saveCharacterData.traits.Contains("Rechargeable"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Speed", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + "\n";
                }
                else if(myButton.saveCharacterData.traits.Contains("RollerSkates"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Speed", "Interface") + ": " + gc.nameDB.GetName("RollerSkates", "StatusEffect") + "\n";
                }
                else
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Speed", "Interface") + ": " + (myButton.saveCharacterData.speed + 1) + "\n";
                }
                // Strength and accuracy follow the same pattern. The priority order is
                // Rechargeable, then CantAttack, then AttacksOneDamage, and the number is shown
                // only when none of them is present.
                if (myButton.saveCharacterData.traits.Contains("Rechargeable"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + "\n";
                }
                else if (myButton.saveCharacterData.traits.Contains("CantAttack"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("CantAttack", "StatusEffect") + "\n";
                }
                else if (myButton.saveCharacterData.traits.Contains("AttacksOneDamage"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Strength", "Interface") + ": " + gc.nameDB.GetName("AttacksOneDamage", "StatusEffect") + "\n";
                }
                else
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Strength", "Interface") + ": " + (myButton.saveCharacterData.strength + 1) + "\n";
                }
                if (myButton.saveCharacterData.traits.Contains("Rechargeable"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("Rechargeable", "StatusEffect") + "\n";
                }
                else if (myButton.saveCharacterData.traits.Contains("CantAttack"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("CantAttack", "StatusEffect") + "\n";
                }
                else if (myButton.saveCharacterData.traits.Contains("AttacksOneDamage"))
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Accuracy", "Interface") + ": " + gc.nameDB.GetName("AttacksOneDamage", "StatusEffect") + "\n";
                }
                else
                {
                    detailsTextLoad.text += gc.nameDB.GetName("Accuracy", "Interface") + ": " + (myButton.saveCharacterData.accuracy + 1) + "\n";
                }
                // A null or empty special ability skips this whole section.
                if (myButton.saveCharacterData.specialAbility != null && myButton.saveCharacterData.specialAbility != "")
                {
                    // An entry counts as unavailable when no unlock with that name exists, or when
                    // it is marked as downloadable content and gc.dcContent is false. The same
                    // test is repeated below for traits, items and the big quest.
                    bool unlockEnabled = true;
                    Unlock newUnlock = gc.unlocks.GetUnlock(myButton.saveCharacterData.specialAbility, "Ability");
                    if (newUnlock != null)
                    {
                        if (newUnlock.dcUnlock && gc.dcContent == false)
                        {
                            unlockEnabled = false;
                        }
                    }
                    else
                    {
                        unlockEnabled = false;
                    }

                    detailsTextLoad.text += "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " -</color>\n";
                    // The ability's display name is looked up under the Item category, not
                    // Ability.
                    detailsTextLoad.text += "<color=white>" + gc.nameDB.GetName(myButton.saveCharacterData.specialAbility, "Item") + "</color>\n";
                    // The red "requires DLC" note appears only once gc.dcContentReady is true.
                    // Before that, an unavailable entry is listed with no note.
                    if (unlockEnabled == false && gc.dcContentReady)
                    {
                        detailsTextLoad.text += "<color=red>(" + gc.nameDB.GetName("RequiresCharacterDLC", "Interface") + ")</color>\n";
                    }
                }
                // The section header is written only when there is at least one trait, but the
                // loop below runs either way and adds nothing for an empty list.
                if (myButton.saveCharacterData.traits.Count > 0)
                {
                    detailsTextLoad.text += "\n<color=yellow>- " + gc.nameDB.GetName("Traits", "Interface") + " -</color>\n";
                }
                foreach (string saveTrait in myButton.saveCharacterData.traits)
                {
                    bool unlockEnabled = true;
                    Unlock newUnlock = gc.unlocks.GetUnlock(saveTrait, "Trait");
                    if (newUnlock != null)
                    {
                        if (newUnlock.dcUnlock && gc.dcContent == false)
                        {
                            unlockEnabled = false;
                        }
                    }
                    else
                    {
                        unlockEnabled = false;
                    }
                    detailsTextLoad.text += gc.nameDB.GetName(saveTrait, "StatusEffect") + "\n";
                    if (unlockEnabled == false && gc.dcContentReady)
                    {
                        detailsTextLoad.text += "<color=red>(" + gc.nameDB.GetName("RequiresCharacterDLC", "Interface") + ")</color>\n";
                    }
                }
                // A blank line is always appended here, even when there are no traits.
                detailsTextLoad.text += "\n";
                if (myButton.saveCharacterData.items.Count > 0)
                {
                    detailsTextLoad.text += "\n<color=yellow>- " + gc.nameDB.GetName("StartingItems", "Interface") + " -</color>\n";
                }
                foreach (string saveItem in myButton.saveCharacterData.items)
                {
                    bool unlockEnabled = true;
                    Unlock newUnlock = gc.unlocks.GetUnlock(saveItem, "Item");
                    if (newUnlock != null)
                    {
                        if (newUnlock.dcUnlock && gc.dcContent == false)
                        {
                            unlockEnabled = false;
                        }
                    }
                    else
                    {
                        unlockEnabled = false;
                    }
                    detailsTextLoad.text += gc.nameDB.GetName(saveItem, "Item") + "\n";
                    if (unlockEnabled == false && gc.dcContentReady)
                    {
                        detailsTextLoad.text += "<color=red>(" + gc.nameDB.GetName("RequiresCharacterDLC", "Interface") + ")</color>\n";
                    }
                }
                if (myButton.saveCharacterData.bigQuest != null && myButton.saveCharacterData.bigQuest != "")
                {
                    bool unlockEnabled = true;
                    // Big quest unlocks are stored under the quest name with a "_BQ" suffix and
                    // the BigQuest category.
                    Unlock newUnlock = gc.unlocks.GetUnlock(myButton.saveCharacterData.bigQuest + "_BQ", "BigQuest");
                    if (newUnlock != null)
                    {
                        if (newUnlock.dcUnlock && gc.dcContent == false)
                        {
                            unlockEnabled = false;
                        }
                    }
                    else
                    {
                        unlockEnabled = false;
                    }

                    detailsTextLoad.text += "\n<color=yellow>- " + gc.nameDB.GetName("BigQuestCaps", "Interface") + " -</color>\n";
                    // The two Gangbanger variants also show, in brackets, the agent name stored
                    // under the quest name plus "_N".
                    if (myButton.saveCharacterData.bigQuest == "Gangbanger" || myButton.saveCharacterData.bigQuest == "GangbangerB")
                    {
                        detailsTextLoad.text += "<color=white>" + gc.nameDB.GetName(myButton.saveCharacterData.bigQuest + "_BQ", "Unlock") + "</color>";
                        detailsTextLoad.text += " (" + gc.nameDB.GetName(myButton.saveCharacterData.bigQuest + "_N", "Agent") + ")\n";
                    }
                    else
                    {
                        detailsTextLoad.text += "<color=white>" + gc.nameDB.GetName(myButton.saveCharacterData.bigQuest + "_BQ", "Unlock") + "</color>\n";
                    }
                    if (unlockEnabled == false && gc.dcContentReady)
                    {
                        detailsTextLoad.text += "<color=red>(" + gc.nameDB.GetName("RequiresCharacterDLC", "Interface") + ")</color>\n";
                    }
                }
            }
        }
        else if(myButton.scrollingButtonUnlock.unlockType == "Item")
        {
            // Skipped for locked entries, which keeps the prerequisite text written above. The
            // scroll update below still runs for them.
            if (locked == false) {
				// The title and description each use the category that the unlock itself names,
				// through unlockNameType and unlockDescriptionType.
				detailsTitleItems.text = gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
				detailsTextItems.text = "";
				// A button with scrollingHighlighted3 set gets the localized "UnlockInHomeBase"
				// line above its description.
				if (myButton.scrollingHighlighted3 == true) {
					detailsTextItems.text += "<color=cyan>" + gc.nameDB.GetName ("UnlockInHomeBase", "Unlock") + "\n</color>";
				}
				detailsTextItems.text += gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
				// Builds a comma-separated list. For example, cancellations [A, B] produce
				// "Cancels: A, B". Each name is looked up as a StatusEffect, and the Item category
				// is used instead when that result contains "E_".
				if (myButton.scrollingButtonUnlock.cancellations.Count > 0) {
					detailsTextItems.text += "\n<color=orange>" + gc.nameDB.GetName ("Cancels", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.cancellations.Count; vc++) {
						if (vc != 0) {
							detailsTextItems.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "Item");
						}
						detailsTextItems.text += newText;
					}
				}
				if (myButton.scrollingButtonUnlock.recommendations.Count > 0) {
					detailsTextItems.text += "\n<color=cyan>" + gc.nameDB.GetName ("Recommends", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.recommendations.Count; vc++) {
						if (vc != 0) {
							detailsTextItems.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "Item");
						}
						detailsTextItems.text += newText;
					}
				}
				// ClearAllItems has no picture. Every other item name must be a key in gr.itemDic,
				// because the dictionary indexer throws on a missing key.
				if (myButton.scrollingButtonUnlock.unlockName == "ClearAllItems") {
					detailsImageItems.gameObject.SetActive (false);
				} else {
					detailsImageItems.gameObject.SetActive (true);
					detailsImageItems.sprite = gr.itemDic [myButton.scrollingButtonUnlock.unlockName];
				}
			}
            if (agent.controllerType == "Gamepad" && refreshing == false)
            {
                // Uses the same mapping as the load list, but the denominator adds 2 instead of 1.
                // With 20 items and 8 on screen, button 3 maps to 1 and button 17 maps to 0.
                scrollBarItems.value = Mathf.Clamp01(1 - (yOffset / ((numButtonsItems - numButtonsOnScreen + 2) * yOffset) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1))));
            }
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
        {
            // Trait details follow the item layout, including the home-base line and the cancel
            // and recommend lists.
            if (locked == false) {
				detailsTitleTraits.text = gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
				detailsTextTraits.text = "";
				if (myButton.scrollingHighlighted3 == true) {
					detailsTextTraits.text += "<color=cyan>" + gc.nameDB.GetName ("UnlockInHomeBase", "Unlock") + "\n</color>";
				}
				detailsTextTraits.text += gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
				if (myButton.scrollingButtonUnlock.cancellations.Count > 0) {
					detailsTextTraits.text += "\n<color=orange>" + gc.nameDB.GetName ("Cancels", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.cancellations.Count; vc++) {
						if (vc != 0) {
							detailsTextTraits.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "Item");
						}
						detailsTextTraits.text += newText;
					}
				}
				if (myButton.scrollingButtonUnlock.recommendations.Count > 0) {
					detailsTextTraits.text += "\n<color=cyan>" + gc.nameDB.GetName ("Recommends", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.recommendations.Count; vc++) {
						if (vc != 0) {
							detailsTextTraits.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "Item");
						}
						detailsTextTraits.text += newText;
					}
				}
				// Trait details never show an image.
				detailsImageTraits.gameObject.SetActive (false);
			}
            if (agent.controllerType == "Gamepad" && refreshing == false)
            {
                // Like the item list, this uses the +2 denominator.
                scrollBarTraits.value = Mathf.Clamp01(1 - (yOffset / ((numButtonsTraits - numButtonsOnScreen + 2) * yOffset) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1))));
            }
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
        {
            if (locked == false) {
				detailsTitleAbilities.text = gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
				// Ability details have no home-base line. The description is written directly,
				// without first clearing the text.
				detailsTextAbilities.text = gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);
				if (myButton.scrollingButtonUnlock.cancellations.Count > 0) {
					detailsTextAbilities.text += "\n<color=orange>" + gc.nameDB.GetName ("Cancels", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.cancellations.Count; vc++) {
						if (vc != 0) {
							detailsTextAbilities.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "Item");
						}
						detailsTextAbilities.text += newText;
					}
				}
				if (myButton.scrollingButtonUnlock.recommendations.Count > 0) {
					detailsTextAbilities.text += "\n<color=cyan>" + gc.nameDB.GetName ("Recommends", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.recommendations.Count; vc++) {
						if (vc != 0) {
							detailsTextAbilities.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "Item");
						}
						detailsTextAbilities.text += newText;
					}
				}
				if (myButton.scrollingButtonUnlock.unlockName == "ClearAllItems") {
					detailsImageAbilities.gameObject.SetActive (false);
				} else {
					detailsImageAbilities.gameObject.SetActive (true);
				}
				// The sprite lookup runs for every unlocked ability, including ClearAllItems, so
				// each of those names must be a key in gr.itemDic.
				detailsImageAbilities.sprite = gr.itemDic [myButton.scrollingButtonUnlock.unlockName];
			}
            if (agent.controllerType == "Gamepad" && refreshing == false)
            {
                // Abilities use the +1 denominator, the same as the load list.
                scrollBarAbilities.value = Mathf.Clamp01(1 - (yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1))));
            }
        }
        else if (myButton.menuType == "BigQuest")
        {
            if (locked == false) {
				// Big quest titles are keyed by the quest name plus "_BQ", and their descriptions
				// by "D_" plus that key. The Gangbanger variants add the agent name to the title,
				// as in the load summary.
				detailsTitleBigQuests.text = gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName + "_BQ", "Unlock");
				if (myButton.scrollingButtonUnlock.unlockName == "Gangbanger" || myButton.scrollingButtonUnlock.unlockName == "GangbangerB") {
					detailsTitleBigQuests.text += " (" + gc.nameDB.GetName (myButton.scrollingButtonUnlock.unlockName + "_N", "Agent") + ")";
				}
				detailsTextBigQuests.text = gc.nameDB.GetName ("D_" + myButton.scrollingButtonUnlock.unlockName + "_BQ", "Unlock");
				if (myButton.scrollingButtonUnlock.cancellations.Count > 0) {
					detailsTextBigQuests.text += "\n<color=orange>" + gc.nameDB.GetName ("Cancels", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.cancellations.Count; vc++) {
						if (vc != 0) {
							detailsTextBigQuests.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.cancellations [vc], "Item");
						}
						detailsTextBigQuests.text += newText;
					}
				}
				if (myButton.scrollingButtonUnlock.recommendations.Count > 0) {
					detailsTextBigQuests.text += "\n<color=cyan>" + gc.nameDB.GetName ("Recommends", "Interface") + ": </color>";
					for (int vc = 0; vc < myButton.scrollingButtonUnlock.recommendations.Count; vc++) {
						if (vc != 0) {
							detailsTextBigQuests.text += ", ";
						}
						string newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect");
						if (gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "StatusEffect").Contains ("E_")) {
							newText = gc.nameDB.GetName (myButton.scrollingButtonUnlock.recommendations [vc], "Item");
						}
						detailsTextBigQuests.text += newText;
					}
				}
				// Big quest details never show an image.
				detailsImageBigQuests.gameObject.SetActive (false);
			}
            if (agent.controllerType == "Gamepad" && refreshing == false)
            {
                scrollBarBigQuests.value = Mathf.Clamp01(1 - (yOffset / ((numButtonsBigQuests - numButtonsOnScreen + 1) * yOffset) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1))));
            }
        }
        

        // Stored after the panel has been filled, for both locked and unlocked buttons, and also
        // in load-menu mode.
        curSelectedButtonNum = myButton.scrollingButtonNum;
        curSelectedButton = myButton;
    }

    /// <summary>
    /// Relabels a reused list button from the trait entry at buttonNum. It does this only when the
    /// Traits menu is active and leaves buttons unchanged in every other menu. It writes both the
    /// visible label and the button's stored text, so the two stay in step. buttonNum must be a
    /// valid index into smallTraitList.
    /// </summary>
    public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper, ButtonData myButtonData)
    {
        if (selectedSpace == "Traits")
        {
            myButtonHelper.myText.text = gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect");
            myButtonData.buttonText = gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect");
        }
    }

    /// <summary>
    /// Removes every symbol and punctuation character from the typed name, then stores the name and
    /// description and rebuilds the point tally.
    /// </summary>
    public void SetBasicDetails()
    {
        string oldName = characterNameField.text;
        string newName = "";
        for (int i = 0; i < oldName.Length; i++)
        {
            // Letters, digits and spaces are kept. For example, "Bob's #1!" becomes "Bobs 1".
            if (char.IsSymbol(oldName[i]) == false && char.IsPunctuation(oldName[i]) == false)
            {
                newName += oldName[i];
            }
        }
        // The cleaned name is written back into the input field, so the player sees what was
        // stored.
        characterNameField.text = newName;
        nameChosen = characterNameField.text;
        descriptionChosen = descriptionField.text;

        CreatePointTallyText();
    }

    /// <summary>
    /// Moves to the next menu in a fixed loop: BasicDetails, Appearance, Attributes, Abilities,
    /// Traits, Items, BigQuest, and back to BasicDetails. Each step hides the old panel, shows the
    /// new one, updates the header text and, for non-keyboard controllers, restores that menu's
    /// remembered selection.
    /// </summary>
    public void IncreaseMenuSelector()
    {
        // The move sound plays before the switch, even if selectedSpace matches none of the
        // branches.
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (selectedSpace == "BasicDetails")
        {
            selectedSpace = "Appearance";
            menuSelectorText.text = gc.nameDB.GetName("Appearance", "Interface");

            basicDetails.gameObject.SetActive(false);
            appearance.gameObject.SetActive(true);

            if (agent.controllerType != "Keyboard")
            {
                // The three fixed menus restore their selection through gc.menuGUI, while the four
                // scrolling lists use agent.mainGUI.
                gc.menuGUI.curSelected = curSelectedAppearance;
            }
        }
        else if (selectedSpace == "Appearance")
        {
            selectedSpace = "Attributes";
            menuSelectorText.text = gc.nameDB.GetName("Attributes", "Interface");

            appearance.gameObject.SetActive(false);
            attributesMenu.gameObject.SetActive(true);

            if (agent.controllerType != "Keyboard")
            {
                gc.menuGUI.curSelected = curSelectedAttributes;
            }
        }
        else if (selectedSpace == "Attributes")
        {
            selectedSpace = "Abilities";
            menuSelectorText.text = gc.nameDB.GetName("StartingSpecialAbility", "Interface");
            attributesMenu.gameObject.SetActive(false);
            abilitiesMenu.gameObject.SetActive(true);

            // The list's visible cells are refreshed after its panel is activated, so they show
            // current data when the list appears.
            scrollerControllerAbilities.myScroller.RefreshActiveCellViews();

            if (agent.controllerType != "Keyboard")
            {
                agent.mainGUI.curSelected = curSelectedAbilities;
            }
        }
        else if (selectedSpace == "Abilities")
        {
            selectedSpace = "Traits";
            menuSelectorText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");
            abilitiesMenu.gameObject.SetActive(false);
            traitsMenu.gameObject.SetActive(true);

            scrollerControllerTraits.myScroller.RefreshActiveCellViews();

            if (agent.controllerType != "Keyboard")
            {
                agent.mainGUI.curSelected = curSelectedTraits;
            }
        }
        else if (selectedSpace == "Traits")
        {
            selectedSpace = "Items";
            menuSelectorText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");
            traitsMenu.gameObject.SetActive(false);
            itemsMenu.gameObject.SetActive(true);

            scrollerControllerItems.myScroller.RefreshActiveCellViews();

            if (agent.controllerType != "Keyboard")
            {
                agent.mainGUI.curSelected = curSelectedItems;
            }
        }
        else if (selectedSpace == "Items")
        {
            selectedSpace = "BigQuest";
            menuSelectorText.text = gc.nameDB.GetName("BigQuest", "Interface");
            itemsMenu.gameObject.SetActive(false);
            bigQuestsMenu.gameObject.SetActive(true);

            scrollerControllerBigQuests.myScroller.RefreshActiveCellViews();

            if (agent.controllerType != "Keyboard")
            {
                agent.mainGUI.curSelected = curSelectedBigQuests;
            }
        }
        else if (selectedSpace == "BigQuest")
        {
            selectedSpace = "BasicDetails";
            menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
            bigQuestsMenu.gameObject.SetActive(false);
            basicDetails.gameObject.SetActive(true);

            if (agent.controllerType != "Keyboard")
            {
                gc.menuGUI.curSelected = curSelectedBasicDetails;
            }
        }		

        // The sort controls are shown only for the four scrolling lists.
        if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest")
        {
            sortByButton.gameObject.SetActive(true);
            sortByText.gameObject.SetActive(true);
        }
        else
        {
            sortByButton.gameObject.SetActive(false);
            sortByText.gameObject.SetActive(false);
        }
        // The clear-character button is shown after every call, whichever menu is now active.
        clearCharacterButton.gameObject.SetActive(true);

        // Called last, once selectedSpace holds the new menu.
        SetInstructionText();
    }
}
