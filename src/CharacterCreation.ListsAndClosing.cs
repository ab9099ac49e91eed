/*
 * Builds the display state of scrolling-list buttons for items, traits, abilities and big quests
 * from Unlock records, and closes the character-creation screen. Each Setup method works out
 * availability from the unlock's prerequisites through gc.unlocks.IsUnlocked and may set
 * nowAvailable. It then gives the button one of several looks: hidden "?????" in red, named in
 * red, selected, or normal. It also stores the Unlock on the button. CloseAll closes whichever
 * prompt selectedSpace names and then goes through CloseFromCancelPrompt into
 * CloseCharacterCreation, which resets selection, hides every panel and starts coroutines that
 * finish the cleanup a frame later. SetInstructionText lays out the on-screen control hints for
 * keyboard or controller input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Availability starts true and is only recomputed while nowAvailable is false. Each
	/// prerequisite is checked in order: a missing "Item" unlock sets it false, and an unlocked
	/// "Agent" sets it true, so the last matching prerequisite wins. With prerequisites [agentA
	/// unlocked, itemB locked] the result is false, and in the reverse order it is true.
	/// </summary>
	public void SetupItems(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool available = true;
		if (!myUnlock.nowAvailable)
		{
			// Tracks whether any prerequisite was an unlocked agent, so that availability granted
			// that way is not written back as nowAvailable and is re-evaluated on every call.
			bool unlockedByAgent = false;
			foreach (string id in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(id, "Item"))
				{
					available = false;
				}
				if (this.gc.unlocks.IsUnlocked(id, "Agent"))
				{
					available = true;
					// An agent prerequisite also marks the unlock itself as unlocked, which lets
					// it skip the locked-red branch below.
					myUnlock.unlocked = true;
					unlockedByAgent = true;
				}
			}
			// Availability is persisted only when it came from item prerequisites alone; needSave
			// signals that unlock data changed and should be written.
			if (available && !unlockedByAgent)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		// The agent check is repeated outside the nowAvailable block because that block is skipped
		// once availability has been stored.
		bool agentPrerequisiteUnlocked = false;
		foreach (string id2 in myUnlock.prerequisites)
		{
			if (this.gc.unlocks.IsUnlocked(id2, "Agent"))
			{
				agentPrerequisiteUnlocked = true;
			}
		}
		// The branches are tried in order, so a hidden item is never shown as locked or selected,
		// and a locked one is never shown as selected.
		if (!available)
		{
			// Unavailable entries hide their real name but stay interactable, so they can still be
			// focused in the list.
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked && !agentPrerequisiteUnlocked)
		{
			// Available but locked, with no agent prerequisite: the real name is shown in red,
			// without a cost.
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (this.HasUnlock("Items", myButtonData.scrollingButtonType))
		{
			// Reached when HasUnlock reports this entry for the "Items" category. A temporary
			// InvItem is filled in only to read its rewardCount, armor flags and itemType for the
			// label.
			InvItem invItem = new InvItem();
			invItem.invItemName = myUnlock.unlockName;
			invItem.SetupDetails(false);
			// The clear-all entry shows only its name and no cost.
			if (myUnlock.unlockName == "ClearAllItems")
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			}
			else if (invItem.rewardCount != 1 && !invItem.isArmor && !invItem.isArmorHead && invItem.itemType != "WeaponMelee")
			{
				// The quantity is shown only for stacks other than 1 that are not body armor,
				// headgear or melee weapons. For example, rewardCount 3 with cost3 5 gives "Name
				// (3) | <color=orange>5</color>".
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" (",
					invItem.rewardCount,
					") | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			else
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			// Selected look; interactable is left at whatever value the button already had.
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
		}
		else
		{
			// Same label rules as the selected branch; only the highlight flags and sprite differ.
			InvItem invItem2 = new InvItem();
			invItem2.invItemName = myUnlock.unlockName;
			invItem2.SetupDetails(false);
			if (myUnlock.unlockName == "ClearAllItems")
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			}
			else if (invItem2.rewardCount != 1 && !invItem2.isArmor && !invItem2.isArmorHead && invItem2.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" (",
					invItem2.rewardCount,
					") | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			else
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
					" | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Works like SetupItems, but prerequisites are checked in the "Trait" category and names come
	/// from "StatusEffect". Here an unlocked agent prerequisite does not mark the unlock as
	/// unlocked.
	/// </summary>
	public void SetupTraits(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool available = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string id in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(id, "Trait"))
				{
					available = false;
				}
				if (this.gc.unlocks.IsUnlocked(id, "Agent"))
				{
					available = true;
				}
			}
			// Unlike items, availability is persisted here even when an agent prerequisite granted
			// it.
			if (available)
			{
				myUnlock.nowAvailable = true;
				this.needSave = true;
			}
		}
		bool agentPrerequisiteUnlocked = false;
		foreach (string id2 in myUnlock.prerequisites)
		{
			if (this.gc.unlocks.IsUnlocked(id2, "Agent"))
			{
				agentPrerequisiteUnlocked = true;
			}
		}
		if (!available)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked && !agentPrerequisiteUnlocked)
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (this.HasUnlock("Traits", myButtonData.scrollingButtonType))
		{
			// The clear-all entry shows only its name.
			if (myUnlock.unlockName == "ClearAllTraits")
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			}
			else if (myUnlock.cost3 < 0)
			{
				// A negative cost3 is tinted lime and any other value orange; for example, -2
				// gives "Name | <color=lime>-2</color>".
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect"),
					" | <color=lime>",
					myUnlock.cost3,
					"</color>"
				});
			}
			else
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect"),
					" | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
		}
		else
		{
			// Label rules match the selected branch; only the highlight and sprite differ.
			if (myUnlock.unlockName == "ClearAllTraits")
			{
				myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			}
			else if (myUnlock.cost3 < 0)
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect"),
					" | <color=lime>",
					myUnlock.cost3,
					"</color>"
				});
			}
			else
			{
				myButtonData.buttonText = string.Concat(new object[]
				{
					this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect"),
					" | <color=orange>",
					myUnlock.cost3,
					"</color>"
				});
			}
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Every prerequisite must be an unlocked agent; an empty prerequisite list leaves the ability
	/// available. nowAvailable is set but needSave is not, and there is no locked-red state, so an
	/// available ability is either selected or normal.
	/// </summary>
	public void SetupAbilities(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool available = true;
		if (!myUnlock.nowAvailable)
		{
			foreach (string id in myUnlock.prerequisites)
			{
				if (!this.gc.unlocks.IsUnlocked(id, "Agent"))
				{
					available = false;
				}
			}
			if (available)
			{
				myUnlock.nowAvailable = true;
			}
		}
		if (!available)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (this.abilityChosen == myButtonData.scrollingButtonType)
		{
			myButtonData.buttonText = string.Concat(new object[]
			{
				this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
				" | <color=orange>",
				myUnlock.cost3,
				"</color>"
			});
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
		}
		else
		{
			myButtonData.buttonText = string.Concat(new object[]
			{
				this.gc.nameDB.GetName(myUnlock.unlockName, "Item"),
				" | <color=orange>",
				myUnlock.cost3,
				"</color>"
			});
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Availability depends only on whether an agent with the unlock's own name is unlocked;
	/// prerequisites are not consulted. nowAvailable is set on every call that finds it available
	/// and is never cleared here.
	/// </summary>
	public void SetupBigQuests(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool available = true;
		if (!this.gc.unlocks.IsUnlocked(myUnlock.unlockName, "Agent"))
		{
			available = false;
		}
		if (available)
		{
			myUnlock.nowAvailable = true;
		}
		if (!available)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = this.solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (this.bigQuestChosen == myButtonData.scrollingButtonType)
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Agent");
			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButtonSelected;
		}
		else
		{
			myButtonData.buttonText = this.gc.nameDB.GetName(myUnlock.unlockName, "Agent");
			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = this.solidObjectButton;
			myButtonData.interactable = true;
		}
		myButtonData.scrollingButtonUnlock = myUnlock;
	}

	/// <summary>
	/// Turns off showingCharacterCreation and clears hover state on the cancel prompt before the
	/// full close, so its buttons do not come back highlighted.
	/// </summary>
	public void CloseFromCancelPrompt()
	{
		this.showingCharacterCreation = false;
		// Enumerating a Transform visits only its direct children, so nested buttons keep their
		// hover flag.
		foreach (object childObject in this.cancelPrompt.transform)
		{
			Transform child = (Transform)childObject;
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		this.CloseCharacterCreation();
	}

	/// <summary>
	/// Resets every list's selection index to 0 so the next open starts at the top entry.
	/// </summary>
	public void CloseCharacterCreation()
	{
		this.agent.mainGUI.curSelectedChild = 0;
		this.curSelectedChildAbilities = 0;
		this.curSelectedChildTraits = 0;
		this.curSelectedChildItems = 0;
		this.curSelectedChildBigQuests = 0;
		// The scrollers are refreshed and their scroll bars reset to 1f only in efficient-scroller
		// mode.
		if (this.usingEfficientScroller)
		{
			this.scrollerControllerTraits.RefreshMenuData(true);
			this.scrollerControllerItems.RefreshMenuData(true);
			this.scrollerControllerAbilities.RefreshMenuData(true);
			this.scrollerControllerBigQuests.RefreshMenuData(true);
			this.scrollBarTraits.value = 1f;
			this.scrollBarItems.value = 1f;
			this.scrollBarAbilities.value = 1f;
			this.scrollBarBigQuests.value = 1f;
		}
		// Hover flags are cleared on the details, appearance and attribute panels for the same
		// reason as in CloseFromCancelPrompt.
		foreach (object childObject in this.basicDetails.transform)
		{
			Transform child = (Transform)childObject;
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		foreach (object childObject2 in this.appearance.transform)
		{
			Transform child2 = (Transform)childObject2;
			if (child2.GetComponent<MenuButtonHelper>())
			{
				child2.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		foreach (object childObject3 in this.attributesMenu.transform)
		{
			Transform child3 = (Transform)childObject3;
			if (child3.GetComponent<MenuButtonHelper>())
			{
				child3.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		this.basicDetails.gameObject.SetActive(false);
		this.appearance.gameObject.SetActive(false);
		this.savePrompt.gameObject.SetActive(false);
		this.workshopSubmitPrompt.gameObject.SetActive(false);
		this.clearCharacterPrompt.gameObject.SetActive(false);
		this.cancelPrompt.gameObject.SetActive(false);
		this.notification.gameObject.SetActive(false);
		this.deletePrompt.gameObject.SetActive(false);
		this.attributesMenu.gameObject.SetActive(false);
		this.loadMenu.gameObject.SetActive(false);
		this.traitsMenu.gameObject.SetActive(false);
		this.itemsMenu.gameObject.SetActive(false);
		this.abilitiesMenu.gameObject.SetActive(false);
		this.bigQuestsMenu.gameObject.SetActive(false);
		this.cancelPrompt.gameObject.SetActive(false);
		// Both coroutines are started on other MonoBehaviours (the character select script and
		// mainGUI) rather than this one, so they keep running even if the panels hidden here are
		// inactive.
		this.gc.mainGUI.characterSelectScript.StartCoroutine(this.JustClosedYield());
		// Clearing selectedSpace means a later CloseAll matches no prompt.
		this.selectedSpace = "";
		this.gc.mainGUI.HideCharacterCreation();
		// The previous selection is restored a frame later, after HideCharacterCreation has run.
		this.gc.mainGUI.StartCoroutine(this.SetPreviousCurSelectedChars());
	}

	/// <summary>
	/// Closes whichever prompt selectedSpace names, through gc.mainGUI.characterCreationScript,
	/// then runs the normal cancel close. The names are distinct strings, so at most one prompt
	/// close runs, and an unmatched or empty selectedSpace goes straight to the close.
	/// </summary>
	public void CloseAll()
	{
		if (this.selectedSpace == "CancelPrompt")
		{
			this.gc.mainGUI.characterCreationScript.CloseCancelPrompt();
		}
		if (this.selectedSpace == "SavePrompt")
		{
			this.gc.mainGUI.characterCreationScript.CloseSavePrompt();
		}
		if (this.selectedSpace == "WorkshopSubmitPrompt")
		{
			this.gc.mainGUI.characterCreationScript.CloseWorkshopSubmitPrompt();
		}
		if (this.selectedSpace == "ClearCharacterPrompt")
		{
			this.gc.mainGUI.characterCreationScript.CloseClearCharacterPrompt();
		}
		if (this.selectedSpace == "DeletePrompt")
		{
			this.gc.mainGUI.characterCreationScript.CloseDeletePrompt();
		}
		if (this.selectedSpace == "Notification")
		{
			this.gc.mainGUI.characterCreationScript.CloseNotification();
		}
		if (this.selectedSpace == "Load")
		{
			this.gc.mainGUI.characterCreationScript.CloseLoad();
		}
		this.CloseFromCancelPrompt();
	}

	/// <summary>
	/// Waits one frame, then hands control selection back to the character select screen for local
	/// players not on keyboard.
	/// </summary>
	private IEnumerator SetPreviousCurSelectedChars()
	{
		yield return null;
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			// Keyboard players are skipped, so their selection is not restored from
			// previousCurSelectedCharSelect.
			if (this.gc.playerAgentList[i].localPlayer && this.gc.playerAgentList[i].controllerType != "Keyboard")
			{
				this.gc.playerAgentList[i].mainGUI.curSelected = this.gc.playerAgentList[i].mainGUI.previousCurSelectedCharSelect;
			}
		}
		// Custom characters queued in removeCustomCharacters are removed now. Unlock data is saved
		// once, and only if at least one was removed.
		bool updateUnlocks = false;
		using (List<string>.Enumerator enumerator = this.removeCustomCharacters.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string charFolderName = enumerator.Current;
				this.gc.mainGUI.characterSelectScript.RemoveCustomCharacter(charFolderName);
				updateUnlocks = true;
			}
		}
		if (updateUnlocks)
		{
			this.gc.unlocks.SaveUnlockData(true);
		}
		// The queue is emptied so the same characters are not removed again on the next close.
		this.removeCustomCharacters.Clear();
		yield break;
	}

	/// <summary>
	/// Keyboard input blanks the hint texts, hides every hint and button glyph, and returns early.
	/// Controller input widens and moves the hint texts, shows scroll hints only inside the four
	/// list spaces, and assigns the controller glyph to each button.
	/// </summary>
	public void SetInstructionText()
	{
		this.instructionTextMain.text = this.gc.nameDB.GetName("ItemsInstr", "Interface");
		// These sprites are assigned before the keyboard check, so they are in place even though
		// keyboard mode hides the images.
		this.instructionTextImage2.sprite = this.gc.playerControl.buttonA;
		this.instructionTextImage3.sprite = this.gc.playerControl.buttonRT;
		this.instructionTextImage4.sprite = this.gc.playerControl.buttonLT;
		if (this.agent.controllerTypeSpecific == "Keyboard")
		{
			this.instructionText1.text = "";
			this.instructionText2.text = "";
			this.instructionText3.text = "";
			this.instructionTextImage1.gameObject.SetActive(false);
			this.instructionTextImage2.gameObject.SetActive(false);
			this.instructionTextImage3.gameObject.SetActive(false);
			this.instructionTextImage4.gameObject.SetActive(false);
			this.instructionTextImageLB.gameObject.SetActive(false);
			this.instructionTextImageRB.gameObject.SetActive(false);
			this.saveCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.deleteButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.sortByButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.clearCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.cancelButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.cancelButton2.transform.Find("ButtonImage").gameObject.SetActive(false);
			this.loadButton.transform.Find("ButtonImage").gameObject.SetActive(false);
			return;
		}
		this.instructionText1.text = "";
		Vector2 sizeDelta = this.instructionText1.rectTransform.sizeDelta;
		Vector2 sizeDelta2 = this.instructionText2.rectTransform.sizeDelta;
		Vector2 sizeDelta3 = this.instructionText3.rectTransform.sizeDelta;
		Vector3 localPosition = this.instructionText1.rectTransform.localPosition;
		Vector3 localPosition2 = this.instructionText2.rectTransform.localPosition;
		Vector3 localPosition3 = this.instructionText3.rectTransform.localPosition;
		// Each text is widened to 390 and moved to x 310, keeping its own height and y/z position.
		// Assigning the Vector3 to sizeDelta converts it to a Vector2 and drops z.
		this.instructionText1.rectTransform.sizeDelta = new Vector3(390f, sizeDelta.y);
		this.instructionText2.rectTransform.sizeDelta = new Vector3(390f, sizeDelta2.y);
		this.instructionText3.rectTransform.sizeDelta = new Vector3(390f, sizeDelta3.y);
		this.instructionText1.rectTransform.localPosition = new Vector3(310f, localPosition.y, localPosition.z);
		this.instructionText2.rectTransform.localPosition = new Vector3(310f, localPosition2.y, localPosition2.z);
		this.instructionText3.rectTransform.localPosition = new Vector3(310f, localPosition3.y, localPosition3.z);
		this.instructionTextImage1.gameObject.SetActive(false);
		this.instructionTextImage2.gameObject.SetActive(false);
		// The scroll hints use "BigQuest" rather than "BigQuests", so they appear only when
		// selectedSpace holds exactly these four strings.
		if (this.selectedSpace == "Traits" || this.selectedSpace == "Items" || this.selectedSpace == "Abilities" || this.selectedSpace == "BigQuest")
		{
			this.instructionText2.text = this.gc.nameDB.GetName("ScrollingInstr4", "Interface");
			this.instructionText3.text = this.gc.nameDB.GetName("ScrollingInstr5", "Interface");
			this.instructionTextImage2.gameObject.SetActive(true);
			this.instructionTextImage3.gameObject.SetActive(true);
			this.instructionTextImage4.gameObject.SetActive(true);
		}
		else
		{
			this.instructionText2.text = "";
			this.instructionText3.text = "";
			this.instructionTextImage2.gameObject.SetActive(false);
			this.instructionTextImage3.gameObject.SetActive(false);
			this.instructionTextImage4.gameObject.SetActive(false);
		}
		this.instructionTextImageLB.gameObject.SetActive(true);
		this.instructionTextImageRB.gameObject.SetActive(true);
		this.saveCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.deleteButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.sortByButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.clearCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.cancelButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.cancelButton2.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.loadButton.transform.Find("ButtonImage").gameObject.SetActive(true);
		this.saveCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonStart;
		// On Switch the X and Y glyphs are swapped: delete and sort show X and clear shows Y,
		// while other platforms show Y for delete and sort and X for clear.
		if (this.gc.switchVersion)
		{
			this.deleteButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonX;
			this.sortByButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonX;
			this.clearCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonY;
		}
		else
		{
			this.deleteButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonY;
			this.sortByButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonY;
			this.clearCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonX;
		}
		this.cancelButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonB;
		this.cancelButton2.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonB;
		this.loadButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = this.gc.playerControl.buttonBack;
		this.instructionTextImageLB.sprite = this.gc.playerControl.buttonLB;
		this.instructionTextImageRB.sprite = this.gc.playerControl.buttonRB;
		// The basic-details hint text and its A-button glyph are shown only when consoleVersion is
		// set; otherwise they are left as they are.
		if (this.gc.consoleVersion)
		{
			this.basicDetails.transform.Find("InstructionTextBasicDetails").gameObject.SetActive(true);
			this.basicDetails.transform.Find("InstructionTextBasicDetailsImage1").gameObject.SetActive(true);
			this.basicDetails.transform.Find("InstructionTextBasicDetails").GetComponent<Text>().text = this.gc.nameDB.GetName("SetBasicDetails", "Interface");
			this.basicDetails.transform.Find("InstructionTextBasicDetailsImage1").GetComponent<Image>().sprite = this.gc.playerControl.buttonA;
		}
	}
}
