/*
 * Draws the character-creation preview of a custom character and runs the save, load, clear and
 * cancel prompts. ShowSlotAgent resets a dummy agent, has its hitbox script turn the stored color
 * names into colors, and paints those colors and sprites onto the Body, Head, Arms and Legs
 * children of slotAgent. Each prompt's Open method stores selectedSpace and both menus' current
 * selections in the previous* fields, then sets selectedSpace to the prompt's name. The matching
 * Close method restores them, so the saved state holds one level only. All prompt methods do
 * nothing while cantPressButtons is set and start the CantPressButtons coroutine at the end;
 * CheckCanSave and PressedLoad read selectedSpace to refuse work while a prompt is showing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public partial class CharacterCreation : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the preview from the creation fields (bodyType, hairType, facialHair, eyesType,
	/// startingHeadPiece and the color-name strings). The dummy agent is emptied first so nothing
	/// equipped during an earlier redraw carries over, and it then serves as the place where color
	/// names are converted and the starting head piece is added.
	/// </summary>
	public void ShowSlotAgent()
    {
		string characterType;
		// With characterType fixed at "Custom", the eye choice below takes eyesType, and the
		// Wrestler, ShapeShifter, Cannibal and Zombie checks compare against this value.
		characterType = "Custom";
		dummyAgent.agentHitboxScript.canHaveFacialHair = false;
		dummyAgent.inventory.DestroyAllItems();
		dummyAgent.inventory.startingHeadPiece = "";
		dummyAgent.inventory.equippedSpecialAbility = null;
		dummyAgent.inventory.defaultArmorHead = null;
		dummyAgent.inventory.equippedArmor = null;
		dummyAgent.inventory.equippedArmorHead = null;
		dummyAgent.agentName = "Custom";
		slotAgent.gameObject.SetActive(true);
		slotAgent.transform.parent.GetComponent<InvSlot>().characterSelectType = characterType;
		string bodyTypeString;
		bodyTypeString = bodyType;
		
		//Set body
		Vector2 newBodyScale;
		newBodyScale = Vector2.zero;

        // Body types containing "G_" are looked up in bodyGDic and all others in bodyDic, in both
        // cases under the name plus "S"; for example "G_A" reads bodyGDic["G_AS"]. A missing key
        // throws KeyNotFoundException and stops the redraw.
        if (bodyTypeString.Contains("G_"))
        {
			slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyGDic[bodyTypeString + "S"];
			// The sprite's bounds are multiplied by 100 to give the UI size; for example bounds of
			// 0.64 by 0.32 give a sizeDelta of 64 by 32.
			newBodyScale = new Vector2(gr.bodyGDic[bodyTypeString + "S"].bounds.size.x * 100, gr.bodyGDic[bodyTypeString + "S"].bounds.size.y * 100);
		}
        else
        {
			slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic[bodyTypeString + "S"];
			newBodyScale = new Vector2(gr.bodyDic[bodyTypeString + "S"].bounds.size.x * 100, gr.bodyDic[bodyTypeString + "S"].bounds.size.y * 100);
		}
		

		slotAgent.transform.Find("Body").GetComponent<RectTransform>().sizeDelta = newBodyScale;
		
		//Get colors
		dummyAgent.agentHitboxScript.GetColorFromString(skinColor, "Skin");
		Color32 skinColorTemp = dummyAgent.agentHitboxScript.skinColor;

		// Whichever color this branch picks is replaced by the body color assigned just below.
		if (characterType == "Wrestler" || characterType == "ShapeShifter")
		{
			slotAgent.transform.Find("Body").GetComponent<Image>().color = skinColorTemp;
		}
        else
        {
			slotAgent.transform.Find("Body").GetComponent<Image>().color = Color.white;
		}
		
		dummyAgent.agentHitboxScript.GetColorFromString(bodyColor, "Body");
		Color32 bodyColorTemp = dummyAgent.agentHitboxScript.bodyColor;
		slotAgent.transform.Find("Body").GetComponent<Image>().color = dummyAgent.agentHitboxScript.bodyColor;

		slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().color = skinColorTemp;

		string hairTypeString;
		hairTypeString = hairType;

		bool isHood;
		bool isFullMask;
		Color32 hairColorTemp;
		isHood = false;
		isFullMask = false;
		hairColorTemp = Color.white;

		// Converts the hair color name so the facial hair below can copy both the name and the
		// color, keeping beard and hair the same shade.
		dummyAgent.agentHitboxScript.GetColorFromString(hairColor, "Hair");
		Color32 derivedHairColor = dummyAgent.agentHitboxScript.hairColor;

		dummyAgent.agentHitboxScript.facialHairColorName = dummyAgent.agentHitboxScript.hairColorName;
		dummyAgent.agentHitboxScript.facialHairColor = dummyAgent.agentHitboxScript.hairColor;

		// A hair style listed in NotHairStyles is a headwear style. Hoodie, AssassinMask and
		// SlavemasterMask count as hoods, and any other listed style counts as a full mask.
		foreach (RandomElement randomElem in gc.rnd.randomListTableStatic["NotHairStyles"].elementList)
		{
			if (randomElem.rName == hairTypeString)
            {
				hairColorTemp = AgentHitbox.white;

                if (randomElem.rName == "Hoodie" || randomElem.rName == "AssassinMask" || randomElem.rName == "SlavemasterMask")
                {
					isHood = true;
					break;
				}
               
                isFullMask = true;
				break;
			}
		}

		// Hoods are tinted with the body color and every other style with the hair color. For
		// example, "Hoodie" gives a hair image in the body color, while a full mask or ordinary
		// hair gets the derived hair color.
		if (isHood)
		{
			hairColorTemp = bodyColorTemp;
		}
        else
        {
			hairColorTemp = derivedHairColor;
		}

		//Set hair
        if (isFullMask)
        {
			// Full masks hide the Head and Eyes images. Other styles set them active again,
			// because the same slot objects are reused on every redraw.
			slotAgent.transform.Find("Head").transform.Find("Head").gameObject.SetActive(false);
			slotAgent.transform.Find("Head").transform.Find("Eyes").gameObject.SetActive(false);
        }
        else
        {
			slotAgent.transform.Find("Head").transform.Find("Head").gameObject.SetActive(true);
			slotAgent.transform.Find("Head").transform.Find("Eyes").gameObject.SetActive(true);
		}

		// The hair sprite uses the key hairType plus "S" and is sized with the same ×100 rule as
		// the body.
		slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[hairTypeString + "S"];
		slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().color = hairColorTemp;
		Vector2 newHairScale;
		newHairScale = new Vector2(gr.hairDic[hairTypeString + "S"].bounds.size.x * 100, gr.hairDic[hairTypeString + "S"].bounds.size.y * 100);	
		slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = newHairScale;

		//Set facial hair
		string facialHairTypeString;
		facialHairTypeString = facialHair;

		// When CanHaveFacialHair is false the choice is forced to "None". An empty or "None" value
		// hides the image, and any other value selects the sprite facialHair plus "S".
		if (!CanHaveFacialHair())
        {
			facialHairTypeString = "None";
		}

		if (facialHairTypeString == "" || facialHairTypeString == "None")
        {
			slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(false);
		}
        else
        {
			slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(true);
			slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[facialHairTypeString + "S"];
		}

		// The color is applied even when the image is hidden, so it is already correct if the
		// image is shown again.
		slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().color = dummyAgent.agentHitboxScript.facialHairColor;

		//Set arms
		slotAgent.transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = skinColorTemp;
		slotAgent.transform.Find("Arms").transform.Find("Arm2").GetComponent<Image>().color = skinColorTemp;
		
		//Set legs
		if (characterType == "ShapeShifter")
        {
			// ShapeShifter legs take the skin color. All other types convert legsColor first and
			// use that.
			slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = skinColorTemp;
			slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = skinColorTemp;
		}
        else
        {
			dummyAgent.agentHitboxScript.GetColorFromString(legsColor, "Legs");
			slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = dummyAgent.agentHitboxScript.legsColor;
			slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = dummyAgent.agentHitboxScript.legsColor;
		}

		//Set eyes
		dummyAgent.agentHitboxScript.GetColorFromString(eyesColor, "Eyes");
		// The eye color is set here, before the eye sprite is chosen.
		slotAgent.transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().color = dummyAgent.agentHitboxScript.eyesColor;

		string eyeName;
		eyeName = "Eyes";

		if (characterType == "Custom")
		{
			eyeName = eyesType;
		}
        else if (characterType == "Cannibal")
		{
			eyeName = "EyesCannibal";
		}
		else if (characterType == "Zombie")
		{
			eyeName = "EyesZombie";
		}

		// Only the cannibal eyes also swap the head sprite, to "HeadCannibal". Every other choice
		// uses "Head", and the eye sprite key is eyeName plus "S".
		if (eyeName == "EyesCannibal")
        {
			slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["HeadCannibal"];
			slotAgent.transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesCannibalS"];
        }
		else if (eyeName == "EyesZombie")
        {
			slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
			slotAgent.transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesZombieS"];
		}
        else
        {
			slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
			slotAgent.transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic[eyeName + "S"];
		}

		//Set headpiece


		bool cantShowHairAtAll;
		cantShowHairAtAll = false;

		// This local flag records whether the hair style is listed in CantShowUnderHeadPiece. It
		// differs from the head piece's own cantShowHairAtAll field, which is tested further down.
		foreach (RandomElement randomElem in dummyAgent.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection>().randomListTableStatic["CantShowUnderHeadPiece"].elementList)
		{
			if (randomElem.rName == hairTypeString)
			{
				cantShowHairAtAll = true;
				break;
			}
		}
		// Hair is shown and the head piece hidden by default, which clears any state left by an
		// earlier redraw before the head piece is decided.
		slotAgent.transform.Find("Head").transform.Find("Hair").gameObject.SetActive(true);
		slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(false);

		string startingHeadPieceTemp;
		startingHeadPieceTemp = startingHeadPiece;

		// When CanHaveStartingHeadpiece is false the choice is cleared. A null or empty value adds
		// nothing to the dummy's inventory.
		if (!CanHaveStartingHeadpiece())
        {
			startingHeadPieceTemp = "";
		}

		if (startingHeadPieceTemp != "" && startingHeadPieceTemp != null)
		{
			dummyAgent.agentInvDatabase.AddStartingHeadPiece(startingHeadPieceTemp);
		}

		// defaultArmorHead was set to null at the start of this method, so any value here comes
		// from work done since then, such as the AddStartingHeadPiece call.
		InvItem agentHeadPiece = dummyAgent.inventory.defaultArmorHead;

		if (dummyAgent.inventory.equippedArmorHead == null && agentHeadPiece != null)
		{
			slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
			slotAgent.transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[agentHeadPiece.invItemName + "S"];

			// SetParent makes the moved object the last child of its new parent, and a later UI
			// sibling draws on top. Moving each part to Body and back puts it at the end of Head's
			// children, so the order of the pairs sets the stacking order. With a behind-hair
			// piece the order is Head, Eyes, HeadPiece, Hair, FacialHair, so hair covers the
			// piece. Otherwise, and always with full masks, HeadPiece moves last and draws over
			// the hair.
			if (agentHeadPiece.behindHair && !isFullMask)
			{
				slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);
			}
            else
            {
				slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);

				slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
				slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);
			}

			// A head piece flagged cantShowHairAtAll replaces the hair sprite with gr.gui[0].
			// Otherwise, when the hair is in CantShowUnderHeadPiece and the piece sets
			// cantShowHair, the hair uses the key hairType plus "S_U".
			if (agentHeadPiece.cantShowHairAtAll)
			{
				slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
			}
			else if (cantShowHairAtAll && agentHeadPiece.cantShowHair)
			{
				slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[hairTypeString + "S_U"];
			}
		}

		//Set features
		dummyAgent.agentHitboxScript.SetupFeatures();

		// Converts the hair color name again after SetupFeatures, which leaves the hitbox script's
		// hairColor set from the hairColor field.
		dummyAgent.agentHitboxScript.GetColorFromString(hairColor, "Hair");
		Color32 tempHairColor;
		tempHairColor = dummyAgent.agentHitboxScript.hairColor;

		Color32 hairSpriteColor;
		hairSpriteColor = tempHairColor;
	}

	/// <summary>
	/// Returns true only when no prompt or notification is open, the name is not empty, the name is
	/// not in slotAgentTypesComplete, and no other slot holds the name. Every failure except an
	/// open prompt shows a notification.
	/// </summary>
	public bool CheckCanSave()
	{
		bool canSave;
		canSave = true;

		// The name and description fields are copied before any check, so the chosen values are
		// current even when saving is refused.
		nameChosen = characterNameField.text;
		descriptionChosen = descriptionField.text;

        if (selectedSpace == "Notification" || selectedSpace == "SavePrompt" || selectedSpace == "DeletePrompt" || selectedSpace == "CancelPrompt" || selectedSpace == "ClearCharacterPrompt" || selectedSpace == "WorkshopSubmitPrompt")
        {
			canSave = false;
		}
        else if (nameChosen == "" || nameChosen == null)
        {
			OpenNotification("CharacterCreationNoName");
			canSave = false;
		}
		else if (gc.mainGUI.characterSelectScript.slotAgentTypesComplete.Contains(nameChosen))
		{
			OpenNotification("CharacterCreationNameTaken");
			canSave = false;
		}
		else
		{
			//Check if we already have a character with the same name
			for (int i = 32; i <= 47; i++)
			{
				// Indices 32 to 47 map to slotNumber 0 to 15, so the slot being edited is skipped.
				// For example, when slotNumber is 3, index 35 is not compared.
				if (gc.mainGUI.characterSelectScript.slotAgent[i].transform.parent.GetComponent<InvSlot>().characterSelectType == nameChosen && i - 32 != slotNumber)
				{
					OpenNotification("CharacterCreationHasSlot");
					canSave = false;
				}
			}
		}

		return canSave;
	}

	/// <summary>
	/// When CheckCanSave fails it has already shown the reason, so a failed check just leaves the
	/// screen unchanged.
	/// </summary>
	public void PressedSave()
	{
		if (CheckCanSave())
        {
			OpenSavePrompt();
		}
	}

	public void PressedLoad()
	{
		// Loading is refused while a prompt or notification is open, and always on console builds.
		if (selectedSpace == "Notification" || selectedSpace == "SavePrompt" || selectedSpace == "DeletePrompt" || selectedSpace == "CancelPrompt" || selectedSpace == "ClearCharacterPrompt" || selectedSpace == "WorkshopSubmitPrompt" || gc.consoleVersion)
        {
			return;
        }
		OpenLoad();
    }

	public void PressedImport()
    {
	}

	/// <summary>
	/// Flips sortByName and rebuilds the screen through OpenCharacterCreation(true), with
	/// justPressedSortBy set beforehand. On a gamepad the cursor for the list in focus is reset to
	/// its first entry, because the order of entries changes.
	/// </summary>
	public void PressedSortBy()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (sortByName)
        {
			sortByName = false;
		}
        else
        {
			sortByName = true;
		}

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelectedChild = 0;

			if (selectedSpace == "Abilities")
			{
				curSelectedChildAbilities = 0;
			}

			if (selectedSpace == "BigQuest")
			{
				curSelectedChildBigQuests = 0;
			}

			if (selectedSpace == "Traits")
			{
				curSelectedChildTraits = 0;
			}

			if (selectedSpace == "Items")
			{
				curSelectedChildItems = 0;
			}
		}
		justPressedSortBy = true;
		OpenCharacterCreation(true);
    }

	/// <summary>
	/// Waits one frame, then makes the cell view at data index 0 of each scroller the current
	/// selectable for its list.
	/// </summary>
	IEnumerator SortBySelectableWait()
	{
		yield return null;

		curSelectedAbilities = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
		curSelectedBigQuests = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
		curSelectedTraits = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
		curSelectedItems = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
	}

	public void PressedClearCharacter()
	{
		// Ignored while justOpened is set, so a press carried over from opening the screen does
		// not raise the prompt.
		if (justOpened)
        {
			return;
		}
		OpenClearCharacterPrompt();
	}

	/// <summary>
	/// Prompt text comes from nameDB. After the shared state is saved, menu focus starts on
	/// NoButton, so confirming without moving selects No.
	/// </summary>
	public void OpenCancelPrompt()
	{
		if (cantPressButtons)
        {
			return;
		}

		cancelPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptCancelCharacter", "Interface");

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		cancelPrompt.gameObject.SetActive(true);
		previousSelectedSpace = selectedSpace;
		previousCurSelectedMainGUI = agent.mainGUI.curSelected;
		previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
		selectedSpace = "CancelPrompt";

		if (agent.controllerType == "Gamepad")
		{
			// On a gamepad the main GUI selection is cleared, leaving the prompt's button as the
			// only selection.
			agent.mainGUI.curSelected = null;
		}
		gc.menuGUI.curSelected = cancelPrompt.Find("NoButton").GetComponent<Selectable>();

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Restores the state saved by OpenCancelPrompt. It also clears mouseEnteredSlot on the
	/// prompt's buttons so hover state is not shown the next time the prompt opens.
	/// </summary>
	public void CloseCancelPrompt()
	{
		if (cantPressButtons)
		{
			return;
		}

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		cancelPrompt.gameObject.SetActive(false);
		selectedSpace = previousSelectedSpace;

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelected = previousCurSelectedMainGUI;
		}
		gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

		foreach (Transform newChild in cancelPrompt.transform)
		{
			if (newChild.GetComponent<MenuButtonHelper>())
			{
				newChild.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Works like OpenCancelPrompt, but console builds get their own prompt text.
	/// </summary>
	public void OpenSavePrompt()
	{
		if (cantPressButtons)
		{
			return;
		}

		if (gc.consoleVersion)
        {
			savePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptSaveCharacterConsole", "Interface");
		}
        else
        {
			savePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptSaveCharacter", "Interface");
		}
		
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		savePrompt.gameObject.SetActive(true);
		previousSelectedSpace = selectedSpace;
		previousCurSelectedMainGUI = agent.mainGUI.curSelected;
		previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
		selectedSpace = "SavePrompt";

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelected = null;
		}
		gc.menuGUI.curSelected = savePrompt.Find("NoButton").GetComponent<Selectable>();

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Works like CloseCancelPrompt, restoring the state saved by OpenSavePrompt.
	/// </summary>
	public void CloseSavePrompt()
	{
		if (cantPressButtons)
		{
			return;
		}

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		savePrompt.gameObject.SetActive(false);
		selectedSpace = previousSelectedSpace;

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelected = previousCurSelectedMainGUI;
		}
		gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

		foreach (Transform newChild in savePrompt.transform)
		{
			if (newChild.GetComponent<MenuButtonHelper>())
			{
				newChild.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Works like OpenSavePrompt, including the console text variant.
	/// </summary>
	public void OpenClearCharacterPrompt()
	{
		if (cantPressButtons)
		{
			return;
		}

		if (gc.consoleVersion)
		{
			clearCharacterPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptClearCharacterConsole", "Interface");
		}
		else
		{
			clearCharacterPrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptClearCharacter", "Interface");
		}

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		clearCharacterPrompt.gameObject.SetActive(true);
		previousSelectedSpace = selectedSpace;
		previousCurSelectedMainGUI = agent.mainGUI.curSelected;
		previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
		selectedSpace = "ClearCharacterPrompt";

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelected = null;
		}
		gc.menuGUI.curSelected = clearCharacterPrompt.Find("NoButton").GetComponent<Selectable>();

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Works like CloseCancelPrompt, restoring the state saved by OpenClearCharacterPrompt.
	/// </summary>
	public void CloseClearCharacterPrompt()
	{
		if (cantPressButtons)
		{
			return;
		}

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		clearCharacterPrompt.gameObject.SetActive(false);
		selectedSpace = previousSelectedSpace;

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelected = previousCurSelectedMainGUI;
		}
		gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

		foreach (Transform newChild in clearCharacterPrompt.transform)
		{
			if (newChild.GetComponent<MenuButtonHelper>())
			{
				newChild.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}

		StartCoroutine(CantPressButtons());
	}

	/// <summary>
	/// Shows the load menu and gathers saved characters in one of three ways: through
	/// consoleFunctions on real consoles, through the OpenLoadAsync coroutine on UWP or GDK, or by
	/// reading files directly.
	/// </summary>
	public void OpenLoad()
	{
		if (cantPressButtons)
		{
			return;
		}

		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		loadMenu.gameObject.SetActive(true);
		previousSelectedSpace = selectedSpace;

		// After a deletion the earlier main GUI selection is kept instead of being overwritten
		// with the current one.
		if (!justDeleted)
		{
			previousCurSelectedMainGUI = agent.mainGUI.curSelected;
		}
		previousCurSelectedMenuGUI = gc.menuGUI.curSelected;

		if (agent.controllerType == "Gamepad")
		{
			agent.mainGUI.curSelectedChild = 0;
		}

		selectedSpace = "Load";
		string playerFileName;
		playerFileName = Application.persistentDataPath;

		if (gc.consoleVersion && !gc.fakeConsole)
		{
			// On real consoles interface input is blocked and cantPressButtons is set before
			// LoadAllCharacters is called. No list is built here and OpenLoadExtra is not called
			// on this path.
			gc.mainGUI.noInterfaceControlExternal = true;
			gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
			gc.mainGUI.noInterfaceControl = true;
			cantPressButtons = true;
			gc.consoleFunctions.LoadAllCharacters();
		}
		else if (gc.usingUWP || gc.usingGDK)
		{
			StartCoroutine(OpenLoadAsync());
		}
		else
		{
			// The root is the user's Documents folder plus dataFolder when usingMyDocuments is set
			// on builds that are not Mac, Linux or UWP. Otherwise it stays persistentDataPath.
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
			{
				playerFileName = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			// The folder is created when it is missing, so GetDirectories returns an empty array
			// and the loop runs zero times.
			if (!Directory.Exists(playerFileName + "/" + "CloudData/Characters" + "/"))
			{
				Directory.CreateDirectory(playerFileName + "/" + "CloudData/Characters" + "/");
			}

			DirectoryInfo info = new DirectoryInfo(playerFileName + "/" + "CloudData/Characters" + "/");
			DirectoryInfo[] saveCharacterInfo = info.GetDirectories();

			// Counts every subfolder, whether or not it holds a save. The loop compares its int
			// counter against this float.
			numButtonsLoad = (float)saveCharacterInfo.Length;

			List<SaveCharacterData> theCharactersLoaded = new List<SaveCharacterData>();

			for (int i = 0; i < numButtonsLoad; i++)
			{
				string characterName = saveCharacterInfo[i].Name.ToString();
				// Saves follow the pattern Characters/<name>/<name>.dat; a folder "Bob" must
				// contain "Bob.dat". Folders without that file are skipped, so the list can be
				// shorter than numButtonsLoad.
				if (File.Exists(playerFileName + "/" + "CloudData/Characters" + "/" + characterName + "/" + characterName + ".dat"))
				{
					try
					{
						BinaryFormatter binFormat = new BinaryFormatter();
						// The binder is consulted by BinaryFormatter to map stored type names to
						// types during Deserialize.
						binFormat.Binder = new LevelEditor.SaveDataBinder();
						FileStream fileStream = File.Open(playerFileName + "/" + "CloudData/Characters" + "/" + characterName + "/" + characterName + ".dat", FileMode.Open);
						theCharactersLoaded.Add((SaveCharacterData)binFormat.Deserialize(fileStream));
						fileStream.Close();
					}
					catch
					{
						// A file that fails to open or deserialize is logged and left out, and the
						// remaining saves still load.
						Debug.LogError("Couldn't load character data!");
					}
				}
			}
			// Only successfully loaded characters are passed on to OpenLoadExtra.
			OpenLoadExtra(theCharactersLoaded);
		}
	}
}
