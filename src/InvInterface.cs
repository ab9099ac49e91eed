/*
 * Builds and runs one player's inventory interface. RealAwake creates every InvSlot (player grid,
 * toolbar, NPC chest, chest, use-on grid and, for the primary player, the character-select grid)
 * and wires both tooltips, and LateSetup fills localized strings one frame later. At run time slot
 * and GUI code call ShowTooltip, ShowCursorText, ShowDraggedItem and the ShowTarget family, which
 * write into shared Text and Canvas fields. LateUpdate then runs UpdateInvInterface to place the
 * cursor text and clear per-frame selection flags, and HideTarget ends targeting mode. Keyboard
 * and gamepad paths differ throughout, keyed on the agent's controllerType strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InvInterface : MonoBehaviour
{
    /// <summary>
    /// Caches the GameController singleton and its resources. Awake runs before RealAwake, which
    /// reads gamepadCursors from gr, so GameController.gameController must already be set when this
    /// component wakes.
    /// </summary>
    private void Awake()
    {
        this.gc = GameController.gameController;
        this.gr = this.gc.gameResources;
    }

    /// <summary>
    /// Does the real setup that Awake cannot, because it needs the parent MainGUI's agent. It sets
    /// isRealAwake so LateUpdate starts working, and it can run again: existing slots are destroyed
    /// and rebuilt. Slot sections are appended to Slots in a fixed order (player grid, toolbar, NPC
    /// chest, chest, use-on, character select), and the first*Slot fields record where each later
    /// section starts.
    /// </summary>
    public void RealAwake()
    {
        this.isRealAwake = true;
        // The inventory database belongs to the agent of the parent MainGUI. The NPC-chest and
        // chest slot counts below come from it, and this method writes its toolbarSlots count.
        this.database = base.transform.parent.GetComponent<MainGUI>().agent.GetComponent<InvDatabase>();
        this.cursorTextString = this.cursorText.GetComponent<Text>();
        this.cursorTextString2 = this.cursorText2.GetComponent<Text>();
        this.cursorTextString3 = this.cursorText3.GetComponent<Text>();
        this.cursorTextString4 = this.cursorText4.GetComponent<Text>();
        this.cursorTextString5 = this.cursorText5.GetComponent<Text>();
        this.cursorTextRect = this.cursorText.GetComponent<RectTransform>();
        this.cursorTextRect2 = this.cursorText2.GetComponent<RectTransform>();
        this.cursorTextRect3 = this.cursorText3.GetComponent<RectTransform>();
        this.cursorTextRect4 = this.cursorText4.GetComponent<RectTransform>();
        this.cursorTextRect5 = this.cursorText5.GetComponent<RectTransform>();
        this.cursorTextBackgroundRect = this.cursorTextBackground.GetComponent<RectTransform>();
        this.cursorTextBackgroundRect2 = this.cursorTextBackground2.GetComponent<RectTransform>();
        this.cursorTextBackgroundImage2 = this.cursorTextBackground2.GetComponent<Image>();
        this.mainGUI = base.transform.parent.GetComponent<MainGUI>();
        this.worldSpaceGUI = base.transform.parent.GetComponent<MainGUI>().agent.worldSpaceGUI;
        this.canvasGroup = base.GetComponent<CanvasGroup>();
        this.tooltipRect = this.tooltip.GetComponent<RectTransform>();
        // The three gamepad cursor sprites are indexes 0, 1 and 2 of gamepadCursors.
        // ShowDraggedItem gives a gamepad drag the first one, and ShowTooltip compares the dragged
        // image with the third to decide whether to offer the combine prompt.
        this.targetSprite = this.gr.gamepadCursors[0];
        this.target2Sprite = this.gr.gamepadCursors[1];
        this.targetHighlightSprite = this.gr.gamepadCursors[2];
        this.cursorTextHolderCanvas = this.cursorTextHolder.GetComponent<Canvas>();
        // Fixed backdrop tints, with alpha values of 200 and 124 out of 255.
        this.backgroundColorRed = new Color32(56, 0, 0, 200);
        this.backgroundColorGreen = new Color32(0, 109, 10, 124);
        // With a keyboard the five cursor-text lines are pulled to x 0 inside their holder. Each
        // keeps its own y, so the lines stay stacked.
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            this.cursorText.transform.localPosition = new Vector3(0f, this.cursorText.transform.localPosition.y, 0f);
            this.cursorText2.transform.localPosition = new Vector3(0f, this.cursorText2.transform.localPosition.y, 0f);
            this.cursorText3.transform.localPosition = new Vector3(0f, this.cursorText3.transform.localPosition.y, 0f);
            this.cursorText4.transform.localPosition = new Vector3(0f, this.cursorText4.transform.localPosition.y, 0f);
            this.cursorText5.transform.localPosition = new Vector3(0f, this.cursorText5.transform.localPosition.y, 0f);
        }
        // Transform.Find returns null when no child has that name, and reading gameObject from
        // null throws. This GUI therefore keeps its own SelectionBox if it has one. Otherwise the
        // catch takes SelectionBox2 from the shared gc.mainGUI, and in four-player mode players 3
        // and 4 take SelectionBox3 or SelectionBox4. overrideSorting is switched off only on
        // SelectionBox2.
        try
        {
            this.selectionBoxMain = this.mainGUI.transform.Find("SelectionBox").gameObject;
        }
        catch
        {
            this.selectionBoxMain = this.gc.mainGUI.transform.Find("SelectionBox2").gameObject;
            this.selectionBoxMain.GetComponent<Canvas>().overrideSorting = false;
            if (this.gc.fourPlayerMode)
            {
                if (this.mainGUI.agent.isPlayer == 3)
                {
                    this.selectionBoxMain = this.gc.mainGUI.transform.Find("SelectionBox3").gameObject;
                }
                else if (this.mainGUI.agent.isPlayer == 4)
                {
                    this.selectionBoxMain = this.gc.mainGUI.transform.Find("SelectionBox4").gameObject;
                }
            }
        }
        // All four boxes are first switched on, then trimmed by mode: single-player keeps box 1,
        // co-op keeps boxes 1 and 2, and four-player keeps all four. Each player's RealAwake
        // repeats this with the same result.
        this.gc.mainGUI.transform.Find("SelectionBox").gameObject.SetActive(true);
        this.gc.mainGUI.transform.Find("SelectionBox2").gameObject.SetActive(true);
        this.gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(true);
        this.gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(true);
        if (this.gc.coopMode)
        {
            this.gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(false);
            this.gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(false);
        }
        else if (!this.gc.fourPlayerMode)
        {
            this.gc.mainGUI.transform.Find("SelectionBox2").gameObject.SetActive(false);
            this.gc.mainGUI.transform.Find("SelectionBox3").gameObject.SetActive(false);
            this.gc.mainGUI.transform.Find("SelectionBox4").gameObject.SetActive(false);
        }
        // The world-space selection box and tooltip sit under the world-space GUI's Scaler child.
        // They are used for chest and NPC-chest slots in single-player mode, as OnSelectionBox and
        // ShowTooltip decide.
        this.selectionBoxWorldSpace = this.worldSpaceGUI.transform.Find("Scaler").transform.Find("SelectionBox").gameObject;
        this.selectionBoxCharSelect = this.gc.mainGUI.transform.Find("SelectionBoxCharSelect").gameObject;
        this.selectionBoxMainTr = this.selectionBoxMain.transform;
        this.selectionBoxWorldSpaceTr = this.selectionBoxWorldSpace.transform;
        this.selectionBoxCharSelectTr = this.selectionBoxCharSelect.transform;
        this.selectionBoxMainCanvas = this.selectionBoxMain.GetComponent<Canvas>();
        this.selectionBoxWorldSpaceCanvas = this.selectionBoxWorldSpace.GetComponent<Canvas>();
        this.selectionBoxCharSelectCanvas = this.selectionBoxCharSelect.GetComponent<Canvas>();
        this.selectionBoxMainAnimator = this.selectionBoxMain.GetComponent<Animator>();
        this.selectionBoxWorldSpaceAnimator = this.selectionBoxWorldSpace.GetComponent<Animator>();
        this.selectionBoxCharSelectAnimator = this.selectionBoxCharSelect.GetComponent<Animator>();
        this.interfaceTarget = this.gc.mainGUI.transform.Find("InterfaceTarget").GetComponent<InterfaceTarget>();
        this.tooltipWorldSpace = this.worldSpaceGUI.transform.Find("Scaler").transform.Find("Tooltip").gameObject;
        this.tooltipWorldSpace.GetComponent<Canvas>().enabled = true;
        // No drag or throw is in progress right after setup. ShowDraggedItem and PressedItemButton
        // set these later, and HideDraggedItem and HideThrownItem clear them.
        this.draggedInvItem = null;
        this.thrownItem = null;
        // A gamepad tooltip canvas stays enabled from the start and is moved on or off screen by
        // SetTooltipPosition and TooltipUpdate. A keyboard tooltip is switched on by ShowTooltip
        // and off by HideTooltip.
        if (this.mainGUI.agent.controllerType != "Keyboard")
        {
            this.tooltipCanvas.enabled = true;
        }
        this.instructionText = this.mainGUI.invContent.transform.Find("InstructionText").transform;
        this.instructionText1 = this.instructionText.Find("InstructionText1").GetComponent<Text>();
        this.instructionText2 = this.instructionText.Find("InstructionText2").GetComponent<Text>();
        this.instructionText3 = this.instructionText.Find("InstructionText3").GetComponent<Text>();
        this.instructionText4 = this.instructionText.Find("InstructionText4").GetComponent<Text>();
        // Every tooltip element is a two-entry array. Index 0 is the screen-space tooltip and
        // index 1 the world-space one. ShowTooltip writes index 1 only for chest and NPC-chest
        // slots in single-player gamepad mode.
        this.tooltipText0 = new Text[2];
        this.tooltipText1 = new Text[2];
        this.tooltipText2 = new Text[2];
        this.tooltipText3 = new Text[2];
        this.tooltipText4 = new Text[2];
        this.tooltipText5 = new Text[2];
        this.tooltipButtonImage = new Image[2];
        this.tooltipButtonImage2 = new Image[2];
        this.tooltipButtonImage3 = new Image[2];
        this.tooltipButtonImage4 = new Image[2];
        this.tooltipButtonImageCanvas = new Canvas[2];
        this.tooltipButtonImageCanvas2 = new Canvas[2];
        this.tooltipButtonImageCanvas3 = new Canvas[2];
        this.tooltipButtonImageCanvas4 = new Canvas[2];
        this.tooltipButtonImageGo = new GameObject[2];
        this.tooltipButtonImage2Go = new GameObject[2];
        this.tooltipButtonImage3Go = new GameObject[2];
        this.tooltipButtonImage4Go = new GameObject[2];
        // Children 1 to 6 of each tooltip are found by position, not by name, so the prefab's
        // order must stay: title, description, then four action lines. Child 0 is not read here.
        this.tooltipText0[0] = this.tooltip.transform.GetChild(1).GetComponent<Text>();
        this.tooltipText1[0] = this.tooltip.transform.GetChild(2).GetComponent<Text>();
        this.tooltipText2[0] = this.tooltip.transform.GetChild(3).GetComponent<Text>();
        this.tooltipText3[0] = this.tooltip.transform.GetChild(4).GetComponent<Text>();
        this.tooltipText4[0] = this.tooltip.transform.GetChild(5).GetComponent<Text>();
        this.tooltipText5[0] = this.tooltip.transform.GetChild(6).GetComponent<Text>();
        this.tooltipText0[1] = this.tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
        this.tooltipText1[1] = this.tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
        this.tooltipText2[1] = this.tooltipWorldSpace.transform.GetChild(3).GetComponent<Text>();
        this.tooltipText3[1] = this.tooltipWorldSpace.transform.GetChild(4).GetComponent<Text>();
        this.tooltipText4[1] = this.tooltipWorldSpace.transform.GetChild(5).GetComponent<Text>();
        this.tooltipText5[1] = this.tooltipWorldSpace.transform.GetChild(6).GetComponent<Text>();
        this.tooltipButtonImage[0] = this.tooltip.transform.Find("ItemActionImage").GetComponent<Image>();
        this.tooltipButtonImage[1] = this.tooltipWorldSpace.transform.Find("ItemActionImage").GetComponent<Image>();
        // The four action lines get a top-left pivot, centred text and a 450 by 48 box. They are
        // spaced 30 units apart downwards, at y -128, -158, -188 and -218.
        this.tooltipText2[0].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText3[0].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText4[0].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText5[0].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText2[1].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText3[1].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText4[1].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText5[1].rectTransform.pivot = new Vector2(0f, 1f);
        this.tooltipText2[0].alignment = TextAnchor.MiddleCenter;
        this.tooltipText3[0].alignment = TextAnchor.MiddleCenter;
        this.tooltipText4[0].alignment = TextAnchor.MiddleCenter;
        this.tooltipText5[0].alignment = TextAnchor.MiddleCenter;
        this.tooltipText2[1].alignment = TextAnchor.MiddleCenter;
        this.tooltipText3[1].alignment = TextAnchor.MiddleCenter;
        this.tooltipText4[1].alignment = TextAnchor.MiddleCenter;
        this.tooltipText5[1].alignment = TextAnchor.MiddleCenter;
        this.tooltipText2[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText3[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText4[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText5[0].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText2[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText3[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText4[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText5[1].rectTransform.sizeDelta = new Vector2(450f, 48f);
        this.tooltipText2[0].rectTransform.anchoredPosition = new Vector2(-115f, -128f);
        this.tooltipText3[0].rectTransform.anchoredPosition = new Vector2(-115f, -158f);
        this.tooltipText4[0].rectTransform.anchoredPosition = new Vector2(-115f, -188f);
        this.tooltipText5[0].rectTransform.anchoredPosition = new Vector2(-115f, -218f);
        this.tooltipText2[1].rectTransform.anchoredPosition = new Vector2(-115f, -128f);
        this.tooltipText3[1].rectTransform.anchoredPosition = new Vector2(-115f, -158f);
        this.tooltipText4[1].rectTransform.anchoredPosition = new Vector2(-115f, -188f);
        this.tooltipText5[1].rectTransform.anchoredPosition = new Vector2(-115f, -218f);
        // In shared-screen or networked modes with a keyboard, the description is made 20 units
        // shorter and raised 10 units. Every action line moves up 20 units, for example from -128
        // to -108, to close the gap.
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard" && (this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode))
        {
            this.tooltipText1[0].rectTransform.sizeDelta = new Vector2(this.tooltipText1[0].rectTransform.sizeDelta.x, this.tooltipText1[0].rectTransform.sizeDelta.y - 20f);
            this.tooltipText1[1].rectTransform.sizeDelta = new Vector2(this.tooltipText1[1].rectTransform.sizeDelta.x, this.tooltipText1[1].rectTransform.sizeDelta.y - 20f);
            this.tooltipText1[0].rectTransform.anchoredPosition = new Vector2(this.tooltipText1[0].rectTransform.anchoredPosition.x, this.tooltipText1[0].rectTransform.anchoredPosition.y + 10f);
            this.tooltipText1[1].rectTransform.anchoredPosition = new Vector2(this.tooltipText1[1].rectTransform.anchoredPosition.x, this.tooltipText1[1].rectTransform.anchoredPosition.y + 10f);
            this.tooltipText2[0].rectTransform.anchoredPosition = new Vector2(-115f, -108f);
            this.tooltipText3[0].rectTransform.anchoredPosition = new Vector2(-115f, -138f);
            this.tooltipText4[0].rectTransform.anchoredPosition = new Vector2(-115f, -168f);
            this.tooltipText5[0].rectTransform.anchoredPosition = new Vector2(-115f, -198f);
            this.tooltipText2[1].rectTransform.anchoredPosition = new Vector2(-115f, -108f);
            this.tooltipText3[1].rectTransform.anchoredPosition = new Vector2(-115f, -138f);
            this.tooltipText4[1].rectTransform.anchoredPosition = new Vector2(-115f, -168f);
            this.tooltipText5[1].rectTransform.anchoredPosition = new Vector2(-115f, -198f);
        }
        this.tooltipButtonImage[0].rectTransform.anchoredPosition = new Vector2(-115f, -138f);
        this.tooltipButtonImage[1].rectTransform.anchoredPosition = new Vector2(-115f, -138f);

        // Best-fit resizing of the description is switched off for the schinese language setting
        // or when specialCharacterSizeFitting is set, so the text keeps its set font size.
        if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.specialCharacterSizeFitting)
        {
            this.tooltipText1[0].resizeTextForBestFit = false;
            this.tooltipText1[1].resizeTextForBestFit = false;
        }
        // For a gamepad the action lines become left-aligned and move 30 units right, in both
        // tooltips. For a keyboard they get a centre pivot, which replaces the top-left pivot set
        // above, a 600 by 48 box and x 160.
        if (this.mainGUI.agent.controllerTypeSpecific != "Keyboard")
        {
            for (int i = 0; i < 2; i++)
            {
                this.tooltipText2[i].alignment = TextAnchor.UpperLeft;
                this.tooltipText2[i].transform.localPosition = new Vector3(this.tooltipText2[i].transform.localPosition.x + 30f, this.tooltipText2[i].transform.localPosition.y, this.tooltipText2[i].transform.localPosition.z);
                this.tooltipText3[i].alignment = TextAnchor.UpperLeft;
                this.tooltipText3[i].transform.localPosition = new Vector3(this.tooltipText3[i].transform.localPosition.x + 30f, this.tooltipText3[i].transform.localPosition.y, this.tooltipText3[i].transform.localPosition.z);
                this.tooltipText4[i].alignment = TextAnchor.UpperLeft;
                this.tooltipText4[i].transform.localPosition = new Vector3(this.tooltipText4[i].transform.localPosition.x + 30f, this.tooltipText4[i].transform.localPosition.y, this.tooltipText4[i].transform.localPosition.z);
                this.tooltipText5[i].alignment = TextAnchor.UpperLeft;
                this.tooltipText5[i].transform.localPosition = new Vector3(this.tooltipText5[i].transform.localPosition.x + 30f, this.tooltipText5[i].transform.localPosition.y, this.tooltipText5[i].transform.localPosition.z);
            }
        }
        else
        {
            for (int j = 0; j < 2; j++)
            {
                this.tooltipText2[j].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                this.tooltipText3[j].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                this.tooltipText4[j].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                this.tooltipText5[j].rectTransform.pivot = new Vector2(0.5f, 0.5f);
                this.tooltipText2[j].rectTransform.sizeDelta = new Vector2(600f, 48f);
                this.tooltipText3[j].rectTransform.sizeDelta = new Vector2(600f, 48f);
                this.tooltipText4[j].rectTransform.sizeDelta = new Vector2(600f, 48f);
                this.tooltipText5[j].rectTransform.sizeDelta = new Vector2(600f, 48f);
                this.tooltipText2[j].rectTransform.localPosition = new Vector2(160f, this.tooltipText2[j].rectTransform.localPosition.y);
                this.tooltipText3[j].rectTransform.localPosition = new Vector2(160f, this.tooltipText3[j].rectTransform.localPosition.y);
                this.tooltipText4[j].rectTransform.localPosition = new Vector2(160f, this.tooltipText4[j].rectTransform.localPosition.y);
                this.tooltipText5[j].rectTransform.localPosition = new Vector2(160f, this.tooltipText5[j].rectTransform.localPosition.y);
            }
        }
        this.instructionTextImage1 = this.instructionText.Find("InstructionTextImage1").GetComponent<Image>();
        this.instructionTextImage2 = this.instructionText.Find("InstructionTextImage2").GetComponent<Image>();
        this.instructionTextImage3 = this.instructionText.Find("InstructionTextImage3").GetComponent<Image>();
        this.instructionTextImage4 = this.instructionText.Find("InstructionTextImage4").GetComponent<Image>();
        // Button-icon images 2 to 4 are looked up by name in each tooltip. Their Canvas components
        // are what ShowTooltip turns on and off, one icon per action prompt.
        this.tooltipButtonImage2[0] = this.tooltip.transform.Find("ItemActionImage2").GetComponent<Image>();
        this.tooltipButtonImage3[0] = this.tooltip.transform.Find("ItemActionImage3").GetComponent<Image>();
        this.tooltipButtonImage4[0] = this.tooltip.transform.Find("ItemActionImage4").GetComponent<Image>();
        this.tooltipButtonImageCanvas[0] = this.tooltipButtonImage[0].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas2[0] = this.tooltipButtonImage2[0].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas3[0] = this.tooltipButtonImage3[0].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas4[0] = this.tooltipButtonImage4[0].GetComponent<Canvas>();
        this.tooltipButtonImageGo[0] = this.tooltipButtonImage[0].gameObject;
        this.tooltipButtonImage2Go[0] = this.tooltipButtonImage2[0].gameObject;
        this.tooltipButtonImage3Go[0] = this.tooltipButtonImage3[0].gameObject;
        this.tooltipButtonImage4Go[0] = this.tooltipButtonImage4[0].gameObject;
        this.tooltipButtonImage2[1] = this.tooltipWorldSpace.transform.Find("ItemActionImage2").GetComponent<Image>();
        this.tooltipButtonImage3[1] = this.tooltipWorldSpace.transform.Find("ItemActionImage3").GetComponent<Image>();
        this.tooltipButtonImage4[1] = this.tooltipWorldSpace.transform.Find("ItemActionImage4").GetComponent<Image>();
        this.tooltipButtonImageCanvas[1] = this.tooltipButtonImage[1].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas2[1] = this.tooltipButtonImage2[1].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas3[1] = this.tooltipButtonImage3[1].GetComponent<Canvas>();
        this.tooltipButtonImageCanvas4[1] = this.tooltipButtonImage4[1].GetComponent<Canvas>();
        this.tooltipButtonImageGo[1] = this.tooltipButtonImage[1].gameObject;
        this.tooltipButtonImage2Go[1] = this.tooltipButtonImage2[1].gameObject;
        this.tooltipButtonImage3Go[1] = this.tooltipButtonImage3[1].gameObject;
        this.tooltipButtonImage4Go[1] = this.tooltipButtonImage4[1].gameObject;
        // In four-player mode without a toolbar, the first action line and first button icon drop
        // 30 units in both tooltips.
        if (this.gc.fourPlayerMode && this.mainGUI.fourPlayerNoToolbar)
        {
            for (int k = 0; k < 2; k++)
            {
                this.tooltipText2[k].transform.localPosition = new Vector2(this.tooltipText2[k].transform.localPosition.x, this.tooltipText2[k].transform.localPosition.y - 30f);
                this.tooltipButtonImage[k].transform.localPosition = new Vector2(this.tooltipButtonImage[k].transform.localPosition.x, this.tooltipButtonImage[k].transform.localPosition.y - 30f);
            }
        }
        // This reads the same Animator as selectionBoxMainAnimator, from the same selection box
        // object.
        this.selectionBoxAnimator = this.selectionBoxMain.GetComponent<Animator>();
        // LateSetup waits one frame before it fills the instruction text and the static localized
        // names.
        base.StartCoroutine(this.LateSetup());
        // Slots from an earlier RealAwake are destroyed and removed from the main GUI's AllSlots
        // list, so a second run does not leave duplicate slots.
        for (int l = 0; l < this.Slots.Count; l++)
        {
            if (this.Slots[l] != null)
            {
                this.gc.mainGUI.AllSlots.Remove(this.Slots[l]);
                UnityEngine.Object.Destroy(this.Slots[l].gameObject);
            }
        }
        this.Slots.Clear();
        // Slots are laid out on an 80-unit grid that starts at x -128. A row of five therefore
        // spans x -128, -48, 32, 112 and 192.
        this.slotXPos = -128;
        this.slotYPos = 96;
        this.numSlotRows = 5;
        // With a keyboard, unless in four-player no-toolbar mode, the grid is four rows of five
        // starting at y 110, with a separate five-slot toolbar. Otherwise it is five rows starting
        // at y 32, and the fifth row carries toolbar labels.
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard" && (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar))
        {
            this.numSlotCols = 4;
            this.slotYPos = 110;
        }
        else
        {
            this.numSlotCols = 5;
            this.slotYPos = 32;
        }
        // These are three running counters. num is the slot's number within its section, num2 the
        // running totalSlotNumber across sections, and num3 the realTotalSlotNumber, which only
        // the player grid and the keyboard toolbar advance.
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        // The outer loop counts rows (numSlotCols of them) and the inner loop places numSlotRows
        // slots across each row. Keyboard example: rows at y 110, 30, -50 and -130, each holding
        // five slots from x -128 to 192.
        for (int m = 0; m < this.numSlotCols; m++)
        {
            for (int l = 0; l < this.numSlotRows; l++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.slots);
                gameObject.GetComponent<InvSlot>().slotNumber = num;
                gameObject.GetComponent<InvSlot>().totalSlotNumber = num2;
                gameObject.GetComponent<InvSlot>().realTotalSlotNumber = num3;
                gameObject.GetComponent<InvSlot>().slotType = "Player";
                gameObject.GetComponent<InvSlot>().slotTypePlayer = true;
                gameObject.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                // Only the gamepad layout reaches num above 19. Slots 20 to 23 get toolbar labels
                // 1 to 4 and a visible arrow, and slot 24 is skipped because 24 - 19 = 5. Arrows
                // on 20, 21 and 22 are rotated 180, 270 and 90 degrees, and slot 23 keeps the
                // prefab rotation.
                if (num > 19 && (this.mainGUI.agent.controllerTypeSpecific == "Keyboard" || num - 19 != 5))
                {
                    if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                    {
                        gameObject.transform.Find("ToolbarSlotNum").GetComponent<Text>().text = string.Concat(num - 19);
                    }
                    GameObject gameObject2 = gameObject.transform.Find("ToolbarArrowImage").gameObject;
                    if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                    {
                        gameObject2.SetActive(true);
                    }
                    else
                    {
                        gameObject2.SetActive(false);
                    }
                    if (num == 20)
                    {
                        gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                    }
                    else if (num == 21)
                    {
                        gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
                    }
                    else if (num == 22)
                    {
                        gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                    }
                }
                this.Slots.Add(gameObject.GetComponent<InvSlot>());
                this.mainGUI.AllSlots.Add(gameObject.GetComponent<InvSlot>());
                // The name gives the row and position, so the third slot of the second row becomes
                // "InvSlot (2.3)".
                gameObject.name = string.Concat(new object[]
                {
                    "InvSlot (",
                    m + 1,
                    ".",
                    l + 1,
                    ")"
                });
                // The slot is parented to the first child of this object's first child. Its canvas
                // is read from that parent.
                gameObject.transform.SetParent(base.transform.GetChild(0).transform.GetChild(0).transform);
                gameObject.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
                this.slotXPos += 80;
                // At the end of each row x goes back to -128 and y drops 80. After the fourth row
                // (m == 3), y jumps to 112, so the gamepad's fifth row, slots 20 to 24, sits above
                // the first row at y 32. The keyboard grid stops after four rows.
                if (l == this.numSlotRows - 1)
                {
                    this.slotXPos = -128;
                    this.slotYPos -= 80;
                    if (m == 3)
                    {
                        this.slotYPos = 112;
                    }
                }
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.GetComponent<InvSlot>().canvas = gameObject.transform.parent.GetComponent<Canvas>();
                num++;
                num2++;
                num3++;
            }
        }
        // Both counters step back one row of five. On keyboard num and num2 go from 20 to 15, and
        // on gamepad from 25 to 20. num3 is left alone.
        num -= this.numSlotRows;
        num2 -= this.numSlotRows;
        // Keyboard toolbar: num rises to 20, so these five slots get slotNumber 20 to 24 and
        // labels 1 to 5. totalSlotNumber runs 15 to 19 and realTotalSlotNumber 20 to 24. They form
        // one row at y 0 under the MainGUI's Toolbar child.
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard" && (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar))
        {
            num += 5;
            this.slotXPos = -128;
            this.slotYPos = 0;
            this.database.toolbarSlots = 5;
            for (int n = 0; n < this.database.toolbarSlots; n++)
            {
                GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
                gameObject3.GetComponent<InvSlot>().slotNumber = num;
                gameObject3.GetComponent<InvSlot>().totalSlotNumber = num2;
                gameObject3.GetComponent<InvSlot>().realTotalSlotNumber = num3;
                gameObject3.GetComponent<InvSlot>().slotType = "Toolbar";
                gameObject3.GetComponent<InvSlot>().slotTypeToolbar = true;
                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                {
                    gameObject3.transform.Find("ToolbarSlotNum").GetComponent<Text>().text = string.Concat(num - 19);
                }
                this.Slots.Add(gameObject3.GetComponent<InvSlot>());
                this.mainGUI.AllSlots.Add(gameObject3.GetComponent<InvSlot>());
                gameObject3.name = "ToolbarSlot (" + n + ")";
                gameObject3.transform.SetParent(this.mainGUI.transform.Find("Toolbar").transform);
                gameObject3.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
                this.slotXPos += 80;
                gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject3.GetComponent<InvSlot>().canvas = gameObject3.transform.parent.GetComponent<Canvas>();
                num++;
                num2++;
                num3++;
            }
        }
        else
        {
            // Gamepad or no-toolbar layout: some MainGUI children are hidden by name and both
            // toolbar images are made fully transparent. Five toolbar slots are then built with
            // slotNumber 20 to 24, the same numbers the fifth grid row carries.
            foreach (object obj in this.mainGUI.transform)
            {
                Transform transform = (Transform)obj;
                if (transform.gameObject.name == "InvButton" || transform.gameObject.name == "QuestButton" || transform.gameObject.name == "CharacterButton" || transform.gameObject.name == "Outline1" || transform.gameObject.name == "Outline2" || transform.gameObject.name == "Outline3")
                {
                    transform.gameObject.SetActive(false);
                }
            }
            this.mainGUI.toolbar.GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
            this.mainGUI.toolbar.transform.GetChild(0).GetComponent<Image>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
            this.database.toolbarSlots = 5;
            for (int n = 0; n < this.database.toolbarSlots; n++)
            {
                GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
                gameObject3.GetComponent<InvSlot>().slotNumber = num;
                gameObject3.GetComponent<InvSlot>().totalSlotNumber = num2;
                gameObject3.GetComponent<InvSlot>().slotType = "Toolbar";
                gameObject3.GetComponent<InvSlot>().slotTypeToolbar = true;
                gameObject3.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                GameObject gameObject2 = gameObject3.transform.Find("ToolbarArrowImage").gameObject;
                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                {
                    gameObject2.SetActive(true);
                }
                else
                {
                    gameObject2.SetActive(false);
                }
                if (num == 20)
                {
                    gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                }
                else if (num == 21)
                {
                    gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
                }
                else if (num == 22)
                {
                    gameObject2.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                }
                this.Slots.Add(gameObject3.GetComponent<InvSlot>());
                this.mainGUI.AllSlots.Add(gameObject3.GetComponent<InvSlot>());
                gameObject3.name = "ToolbarSlot (" + n + ")";
                gameObject3.transform.SetParent(this.mainGUI.transform.Find("Toolbar").transform);
                // num4 is a horizontal offset. It is 0 unless the controller is not a keyboard or
                // four-player no-toolbar mode is on. In that case it is 476 for the second co-op
                // player's GUI and 33 otherwise.
                int num4 = 0;
                if (this.mainGUI.agent.controllerType != "Keyboard" || (this.gc.fourPlayerMode && this.mainGUI.fourPlayerNoToolbar))
                {
                    if (this.gc.coopMode)
                    {
                        if (this.mainGUI.agent == this.gc.playerAgent2)
                        {
                            num4 = 476;
                        }
                        else
                        {
                            num4 = 33;
                        }
                    }
                    else
                    {
                        num4 = 33;
                    }
                }
                // Slots 0 to 3 form a diamond around x -90 + offset. With offset 33, slot 0 sits
                // at (-57, 68), slot 1 at (-137, 28), slot 2 at (23, 28) and slot 3 at (-57, -12).
                // Slot 4 is placed at x 2000.
                if (n == 0)
                {
                    gameObject3.GetComponent<RectTransform>().localPosition = new Vector3(-90 + num4, 68f, 0f);
                }
                else if (n == 1)
                {
                    gameObject3.GetComponent<RectTransform>().localPosition = new Vector3(-170 + num4, 28f, 0f);
                }
                else if (n == 2)
                {
                    gameObject3.GetComponent<RectTransform>().localPosition = new Vector3(-10 + num4, 28f, 0f);
                }
                else if (n == 3)
                {
                    gameObject3.GetComponent<RectTransform>().localPosition = new Vector3(-90 + num4, -12f, 0f);
                }
                else if (n == 4)
                {
                    gameObject3.GetComponent<RectTransform>().localPosition = new Vector3(2000f, 68f, 0f);
                }
                gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject3.GetComponent<InvSlot>().canvas = gameObject3.transform.parent.GetComponent<Canvas>();
                num++;
                num2++;
            }
        }
        // num2 gains one row of five, giving 25 on keyboard and 30 on gamepad. That equals
        // Slots.Count at this point, so the first*Slot values recorded below are also indexes into
        // Slots.
        num = 0;
        num2 += this.numSlotRows;
        this.slotXPos = -200;
        this.slotYPos = 0;
        // NPC-chest slots form one row starting at x -200, with slotNumber equal to the loop
        // index. Their canvas is read from the grandparent, the world-space NPC chest object.
        for (int o = 0; o < this.database.npcInvSlots; o++)
        {
            if (o == 0)
            {
                this.firstNPCChestSlot = num2;
            }
            GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
            gameObject4.GetComponent<InvSlot>().slotNumber = o;
            gameObject4.GetComponent<InvSlot>().totalSlotNumber = num2;
            gameObject4.GetComponent<InvSlot>().slotType = "NPCChest";
            gameObject4.GetComponent<InvSlot>().slotTypeNPCChest = true;
            this.Slots.Add(gameObject4.GetComponent<InvSlot>());
            this.mainGUI.AllSlots.Add(gameObject4.GetComponent<InvSlot>());
            gameObject4.name = "NPCSlot (" + o + ")";
            gameObject4.transform.SetParent(this.worldSpaceGUI.npcChest.transform.GetChild(0).transform);
            gameObject4.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
            this.slotXPos += 80;
            gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject4.GetComponent<InvSlot>().canvas = gameObject4.transform.parent.transform.parent.GetComponent<Canvas>();
            num++;
            num2++;
        }
        this.slotXPos = -80;
        this.slotYPos = 0;
        // Chest slots form a single row starting at x -80 under the world-space chest. They also
        // take their canvas from the grandparent.
        for (int p = 0; p < this.database.chestInvSlots; p++)
        {
            if (p == 0)
            {
                this.firstChestSlot = num2;
            }
            GameObject gameObject5 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
            gameObject5.GetComponent<InvSlot>().slotNumber = p;
            gameObject5.GetComponent<InvSlot>().totalSlotNumber = num2;
            gameObject5.GetComponent<InvSlot>().slotType = "Chest";
            gameObject5.GetComponent<InvSlot>().slotTypeChest = true;
            gameObject5.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
            this.Slots.Add(gameObject5.GetComponent<InvSlot>());
            this.mainGUI.AllSlots.Add(gameObject5.GetComponent<InvSlot>());
            gameObject5.name = "ChestSlot (" + p + ")";
            gameObject5.transform.SetParent(this.worldSpaceGUI.chest.transform.GetChild(0).transform);
            gameObject5.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
            this.slotXPos += 80;
            gameObject5.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject5.GetComponent<InvSlot>().canvas = gameObject5.transform.parent.transform.parent.GetComponent<Canvas>();
            num++;
            num2++;
        }
        // The use-on grid has the same shape as the player grid, but always starts at y 32 and
        // sits under the world-space useOn object. slotNumber restarts at 0, and totalSlotNumber
        // keeps counting.
        this.slotXPos = -128;
        this.slotYPos = 32;
        num = 0;
        for (int l = 0; l < this.numSlotCols; l++)
        {
            for (int q = 0; q < this.numSlotRows; q++)
            {
                if (l == 0 && q == 0)
                {
                    this.firstUseOnSlot = num2;
                }
                GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
                gameObject6.GetComponent<InvSlot>().slotNumber = num;
                gameObject6.GetComponent<InvSlot>().totalSlotNumber = num2;
                gameObject6.GetComponent<InvSlot>().slotType = "UseOn";
                gameObject6.GetComponent<InvSlot>().slotTypeUseOn = true;
                gameObject6.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                this.Slots.Add(gameObject6.GetComponent<InvSlot>());
                this.mainGUI.AllSlots.Add(gameObject6.GetComponent<InvSlot>());
                gameObject6.name = string.Concat(new object[]
                {
                    "UseOnSlot (",
                    l + 1,
                    ".",
                    q + 1,
                    ")"
                });
                gameObject6.transform.SetParent(this.worldSpaceGUI.useOn.transform);
                gameObject6.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
                this.slotXPos += 80;
                if (q == this.numSlotRows - 1)
                {
                    this.slotXPos = -128;
                    this.slotYPos -= 80;
                    if (l == 3)
                    {
                        this.slotYPos = 112;
                    }
                }
                gameObject6.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject6.GetComponent<InvSlot>().canvas = gameObject6.transform.parent.transform.parent.GetComponent<Canvas>();
                num++;
                num2++;
            }
        }

        // Only the primary player builds the character-select grid: six rows of eight, 48 slots.
        // FakeStart runs before the loop writes into the slotAgent array.
        if (this.mainGUI.agent == this.gc.playerAgent)
        {
            CharacterSelect component = GameObject.Find("CharacterSelectMenu").GetComponent<CharacterSelect>();
            component.FakeStart();
            this.slotXPos = -280;
            this.slotYPos = 0;
            num = 0;
            Sprite sprite = this.gr.gui[16];
            for (int seo = 0; seo < 6; seo++)
            {
                for (int cd = 0; cd < 8; cd++)
                {
                    if (seo == 0 && cd == 0)
                    {
                        this.firstCharacterSelectSlot = num2;
                    }
                    GameObject gameObject7 = UnityEngine.Object.Instantiate<GameObject>(this.slots);
                    gameObject7.GetComponent<InvSlot>().slotNumber = num;
                    gameObject7.GetComponent<InvSlot>().totalSlotNumber = num2;
                    gameObject7.GetComponent<InvSlot>().slotType = "CharacterSelect";
                    gameObject7.GetComponent<InvSlot>().slotTypeCharacterSelect = true;
                    gameObject7.transform.Find("ToolbarSlotNum").gameObject.SetActive(false);
                    gameObject7.transform.Find("InvItemIcon").gameObject.SetActive(false);
                    gameObject7.transform.Find("InvItemCount").gameObject.SetActive(false);
                    this.Slots.Add(gameObject7.GetComponent<InvSlot>());
                    this.mainGUI.AllSlots.Add(gameObject7.GetComponent<InvSlot>());
                    // In co-op and four-player modes the same slot objects are also added to the
                    // other players' Slots and AllSlots lists. A later RealAwake on those players
                    // destroys these shared slots along with its own.
                    if (this.gc.coopMode || this.gc.fourPlayerMode)
                    {
                        this.gc.playerAgent2.mainGUI.invInterface.Slots.Add(gameObject7.GetComponent<InvSlot>());
                        this.gc.playerAgent2.mainGUI.AllSlots.Add(gameObject7.GetComponent<InvSlot>());
                        if (this.gc.fourPlayerMode)
                        {
                            this.gc.playerAgent3.mainGUI.invInterface.Slots.Add(gameObject7.GetComponent<InvSlot>());
                            this.gc.playerAgent3.mainGUI.AllSlots.Add(gameObject7.GetComponent<InvSlot>());
                            this.gc.playerAgent4.mainGUI.invInterface.Slots.Add(gameObject7.GetComponent<InvSlot>());
                            this.gc.playerAgent4.mainGUI.AllSlots.Add(gameObject7.GetComponent<InvSlot>());
                        }
                    }
                    gameObject7.name = string.Concat(new object[]
                    {
                        "CharacterSelectSlot (",
                        seo + 1,
                        ".",
                        cd + 1,
                        ")"
                    });
                    gameObject7.transform.SetParent(this.mainGUI.characterSelect.transform.Find("CharacterBoxes").transform);
                    gameObject7.GetComponent<RectTransform>().localPosition = new Vector3((float)this.slotXPos, (float)this.slotYPos, 0f);
                    // Each slot gets its own instance of the slotAgent prefab at the slot's
                    // position. It is parented to the slot at unit scale and stored by slot number
                    // in CharacterSelect.slotAgent.
                    component.slotAgent[num] = UnityEngine.Object.Instantiate<GameObject>(this.slotAgent);
                    component.slotAgent[num].transform.position = gameObject7.transform.position;
                    component.slotAgent[num].transform.SetParent(gameObject7.transform);
                    component.slotAgent[num].transform.localScale = new Vector3(1f, 1f, 1f);
                    gameObject7.GetComponent<InvSlot>().canvas = gameObject7.transform.parent.transform.parent.GetComponent<Canvas>();
                    this.slotXPos += 80;
                    // After eight slots the row wraps: x returns to -280 and y drops 80, so the
                    // six rows end at y -400.
                    if (cd == 7)
                    {
                        this.slotXPos = -280;
                        this.slotYPos -= 80;
                    }
                    gameObject7.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Slots 32 to 47, the last two rows, show sprite 16 of the gui sprite list.
                    if (num >= 32)
                    {
                        gameObject7.GetComponent<InvSlot>().itemImage.sprite = sprite;
                    }
                    num++;
                    num2++;
                }
            }
        }
        // Four ItemButton entries match the four buttons ShowItemButtons can fill.
        // PressedItemButton reads them at buttonNum - 1.
        for (int r = 0; r < 4; r++)
        {
            this.ItemButtonList.Add(new ItemButton());
        }
    }

    /// <summary>
    /// Only re-reads the database, through GetComponentInParent rather than the direct parent that
    /// RealAwake uses.
    /// </summary>
    public void RealAwakeB()
    {
        this.database = base.transform.GetComponentInParent<MainGUI>().agent.GetComponent<InvDatabase>();
    }

    private void Start()
    {
    }

    public IEnumerator LateSetup()
    {
        yield return null;
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            this.instructionText1.text = this.gc.nameDB.GetName("InvInstr1", "Interface");
            this.instructionText2.text = this.gc.nameDB.GetName("InvInstr2", "Interface");
            this.instructionText3.text = "";
            this.instructionText4.text = "";
            for (int i = 0; i < 2; i++)
            {
                this.tooltipText3[i].text = "";
                this.tooltipText4[i].text = "";
                this.tooltipText5[i].text = "";
            }
            this.instructionTextImage1.gameObject.SetActive(false);
            this.instructionTextImage2.gameObject.SetActive(false);
            this.instructionTextImage3.gameObject.SetActive(false);
            this.instructionTextImage4.gameObject.SetActive(false);
        }
        else
        {
            this.instructionText1.text = this.gc.nameDB.GetName("InvInstr3", "Interface");
            this.instructionText2.text = this.gc.nameDB.GetName("InvInstr4", "Interface");
            this.instructionText3.text = this.gc.nameDB.GetName("InvInstr5", "Interface");
            this.instructionText4.text = this.gc.nameDB.GetName("InvInstr6", "Interface");
            for (int j = 0; j < 2; j++)
            {
                // In four-player no-toolbar mode the assign-to-toolbar prompt is left empty, as
                // ShowTooltip also does.
                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                {
                    this.tooltipText3[j].text = this.gc.nameDB.GetName("InvInstr5", "Interface");
                }
                else
                {
                    this.tooltipText3[j].text = "";
                }
                this.tooltipText4[j].text = this.gc.nameDB.GetName("InvInstr6", "Interface");
            }
            // Gamepad instruction lines are moved to x 0 and keep their y and z.
            Vector3 localPosition = this.instructionText1.rectTransform.localPosition;
            Vector3 localPosition2 = this.instructionText2.rectTransform.localPosition;
            Vector3 localPosition3 = this.instructionText3.rectTransform.localPosition;
            Vector3 localPosition4 = this.instructionText4.rectTransform.localPosition;
            this.instructionText1.rectTransform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
            this.instructionText2.rectTransform.localPosition = new Vector3(0f, localPosition2.y, localPosition2.z);
            this.instructionText3.rectTransform.localPosition = new Vector3(0f, localPosition3.y, localPosition3.z);
            this.instructionText4.rectTransform.localPosition = new Vector3(0f, localPosition4.y, localPosition4.z);
        }
        // These names are static, so every InvInterface shares them. Each instance's LateSetup
        // writes them again from the same nameDB. ShowCursorText and ShowTooltip read them, so
        // they stay unset until the first LateSetup has run.
        InvInterface.hatefulName = this.gc.nameDB.GetName("Hateful", "Interface");
        InvInterface.annoyedName = this.gc.nameDB.GetName("Annoyed", "Interface");
        InvInterface.friendlyName = this.gc.nameDB.GetName("Friendly", "Interface");
        InvInterface.loyalName = this.gc.nameDB.GetName("Loyal", "Interface");
        InvInterface.alignedName = this.gc.nameDB.GetName("Aligned", "Interface");
        InvInterface.submissiveName = this.gc.nameDB.GetName("Submissive", "Interface");
        InvInterface.neutralName = this.gc.nameDB.GetName("Neutral", "Interface");
        InvInterface.guiltyName = this.gc.nameDB.GetName("Guilty", "Interface");
        InvInterface.emptyName = this.gc.nameDB.GetName("Empty", "Object");
        InvInterface.innocentName = this.gc.nameDB.GetName("Innocent", "Interface");
        InvInterface.ammoName = this.gc.nameDB.GetName("Ammo", "Interface");
        InvInterface.chargeTimeName = this.gc.nameDB.GetName("ChargeTime", "Interface");
        InvInterface.timeName = this.gc.nameDB.GetName("Time", "Interface");
        InvInterface.secondsName = this.gc.nameDB.GetName("Seconds", "Interface");
        InvInterface.countName = this.gc.nameDB.GetName("Count", "Interface");
        InvInterface.infiniteName = this.gc.nameDB.GetName("Infinite", "Interface");
        InvInterface.durabilityName = this.gc.nameDB.GetName("Durability", "Interface");
        InvInterface.baseDamageName = this.gc.nameDB.GetName("BaseDamage", "Interface");
        InvInterface.addOnsName = this.gc.nameDB.GetName("AddOns", "Interface");
        InvInterface.bonusesName = this.gc.nameDB.GetName("Bonus", "Interface");
        InvInterface.contentsName = this.gc.nameDB.GetName("Contents", "Interface");
        this.clickTo = this.gc.nameDB.GetName("ClickTo", "Interface");
        this.leftClickTo = this.gc.nameDB.GetName("LeftClickTo", "Interface");
        this.rightClickTo = this.gc.nameDB.GetName("RightClickTo", "Interface");
        // The gamepad prompts are set by default. The split-drop prompt starts with three spaces.
        this.assignToToolbar = this.gc.nameDB.GetName("InvInstr5", "Interface");
        this.dropItem = this.gc.nameDB.GetName("InvInstr6", "Interface");
        this.dropSplitItem = "   " + this.gc.nameDB.GetName("InvInstr8", "Interface");
        // With a keyboard the three prompts come from different entries: toolbar from InvInstr2,
        // drop from InvInstr1 and split-drop from InvInstr9.
        if (this.mainGUI.agent.controllerTypeSpecific == "Keyboard")
        {
            this.assignToToolbar = this.gc.nameDB.GetName("InvInstr2", "Interface");
            this.dropItem = this.gc.nameDB.GetName("InvInstr1", "Interface");
            this.dropSplitItem = this.gc.nameDB.GetName("InvInstr9", "Interface");
        }
        yield break;
    }

    /// <summary>
    /// This and the following three overloads forward to the full ShowCursorText with "" for the
    /// second line, null for the object and 0 for the colour flag.
    /// </summary>
    public void ShowCursorText(string myText)
    {
        this.ShowCursorText(myText, "", null, 0);
    }

    public void ShowCursorText(string myText, string myText2)
    {
        this.ShowCursorText(myText, myText2, null, 0);
    }

    public void ShowCursorText(string myText, int specificColor)
    {
        this.ShowCursorText(myText, "", null, specificColor);
    }

    public void ShowCursorText(string myText, string myText2, PlayfieldObject myPlayfieldObject)
    {
        this.ShowCursorText(myText, myText2, myPlayfieldObject, 0);
    }

    public void ShowCursorText(string myText, string myText2, PlayfieldObject myPlayfieldObject, int specificColor)
    {
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        // Nothing is drawn after the level ends or while noCursorText is set. The previous label
        // and its agent flag are then also left as they were.
        if (this.gc.levelEnded || this.noCursorText)
        {
            return;
        }
        // The agent from the previous call loses its showingCursorText flag before any new agent
        // is marked, so at most one agent per interface carries it.
        if (this.cursorTextAgent != null)
        {
            this.cursorTextAgent.showingCursorText = false;
            this.cursorTextAgent = null;
        }
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            if (this.gc.mainGUI2.openedQuestSheet && this.gc.mainGUI2.questSheetScript.openedByPlayer == this.gc.playerAgent2)
            {
                flag = true;
            }
            if (this.gc.fourPlayerMode)
            {
                if (this.gc.mainGUI3.openedQuestSheet && this.gc.mainGUI3.questSheetScript.openedByPlayer == this.gc.playerAgent3)
                {
                    flag2 = true;
                }
                if (this.gc.mainGUI4.openedQuestSheet && this.gc.mainGUI4.questSheetScript.openedByPlayer == this.gc.playerAgent4)
                {
                    flag3 = true;
                }
            }
        }
        // The label appears only if the mouse cursor is visible, the controller is not a keyboard,
        // or another player has their own quest sheet open. Otherwise every canvas keeps its
        // previous state.
        if (Cursor.visible || this.mainGUI.agent.controllerType != "Keyboard" || flag || flag2|| flag3)
        {
            this.cursorTextCanvas.enabled = true;
            this.cursorTextString.text = myText;
            if (myPlayfieldObject != null)
            {
                // The name gets the RGB 255, 225, 0 tint for an agent with ownerID above 0, an
                // object with owner above 0, or an item whose owner agent has isPlayer 0. An item
                // with no owner or a player owner stays white.
                if (myPlayfieldObject.playfieldObjectType == "Agent")
                {
                    Agent agent = (Agent)myPlayfieldObject;
                    this.cursorTextAgent = agent;
                    this.cursorTextAgent.showingCursorText = true;
                    // In Normal levels, hovering refreshes the health bar of an agent that is
                    // damaged, alive and not the local player. Any exception is logged and the
                    // label continues.
                    if (this.gc.levelType == "Normal")
                    {
                        try
                        {
                            if (agent.health != agent.healthMax && agent.health != 0f && !agent.localPlayer)
                            {
                                agent.agentHealthBar.ChangeHealth(true, false);
                            }
                        }
                        catch
                        {
                            Debug.LogError("Error in AgentHealthBar ChangeHealth: " + agent);
                        }
                    }
                    if (agent.ownerID > 0)
                    {
                        this.cursorTextString.color = new Color32(byte.MaxValue, 225, 0, byte.MaxValue);
                    }
                    else
                    {
                        this.cursorTextString.color = Color.white;
                    }
                }
                else if (myPlayfieldObject.playfieldObjectType == "ObjectReal")
                {
                    if (((ObjectReal)myPlayfieldObject).owner > 0)
                    {
                        this.cursorTextString.color = new Color32(byte.MaxValue, 225, 0, byte.MaxValue);
                    }
                    else
                    {
                        this.cursorTextString.color = Color.white;
                    }
                }
                else if (myPlayfieldObject.playfieldObjectType == "Item")
                {
                    Item item = (Item)myPlayfieldObject;
                    if (item.owner != null)
                    {
                        if (item.owner.isPlayer == 0)
                        {
                            this.cursorTextString.color = new Color32(byte.MaxValue, 225, 0, byte.MaxValue);
                        }
                        else
                        {
                            this.cursorTextString.color = Color.white;
                        }
                    }
                    else
                    {
                        this.cursorTextString.color = Color.white;
                    }
                }
            }
            else
            {
                this.cursorTextString.color = Color.white;
            }
            if (myText2 != "" && myText2 != "\n()")
            {
                if (myText2.Contains("Hateful"))
                {
                    this.cursorTextString2.color = Color.red;
                    this.cursorTextString2.text = "\n(" + InvInterface.hatefulName + ")";
                }
                else if (myText2.Contains("Annoyed"))
                {
                    this.cursorTextString2.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                    this.cursorTextString2.text = "\n(" + InvInterface.annoyedName + ")";
                }
                else if (myText2.Contains("Friendly"))
                {
                    this.cursorTextString2.color = Color.cyan;
                    this.cursorTextString2.text = "\n(" + InvInterface.friendlyName + ")";
                }
                else if (myText2.Contains("Loyal"))
                {
                    this.cursorTextString2.color = Color.cyan;
                    this.cursorTextString2.text = "\n(" + InvInterface.loyalName + ")";
                }
                else if (myText2.Contains("Aligned"))
                {
                    this.cursorTextString2.color = Color.green;
                    this.cursorTextString2.text = "\n(" + InvInterface.alignedName + ")";
                }
                else if (myText2.Contains("Submissive"))
                {
                    this.cursorTextString2.color = Color.green;
                    this.cursorTextString2.text = "\n(" + InvInterface.submissiveName + ")";
                }
                else if (myText2.Contains("Teleport"))
                {
                    this.cursorTextString2.color = Color.red;
                    this.cursorTextString2.text = "\n" + this.gc.nameDB.GetName(myText2, "Interface");
                }
                else if (myText2.Contains("Requirement"))
                {
                    this.cursorTextString2.color = Color.red;
                    this.cursorTextString2.text = "\n(" + this.gc.nameDB.GetName(myText2, "Unlock") + ")";
                }
                else if (myText2.Contains("Steam"))
                {
                    this.cursorTextString2.color = Color.red;
                    this.cursorTextString2.text = "\n(" + this.gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2.Contains("RightClickToChangeCharacter"))
                {
                    this.cursorTextString2.color = Color.yellow;
                    this.cursorTextString2.text = "\n(" + this.gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2.Contains("OnlyPasswordProtected"))
                {
                    this.cursorTextString2.color = Color.red;
                    this.cursorTextString2.text = "\n(" + this.gc.nameDB.GetName(myText2, "Interface") + ")";
                }
                else if (myText2 != "" && myText2 != null)
                {
                    this.cursorTextString2.color = Color.white;
                    this.cursorTextString2.text = myText2;
                }

                if (this.cursorTextString2.text.Contains("E_"))
                {
                    this.cursorTextString2.color = Color.white;
                    this.cursorTextString2.text = myText2;
                }
                if (!myText2.Contains("Neutral"))
                {
                    this.cursorTextCanvas2.enabled = true;
                }
                else
                {
                    this.cursorTextCanvas2.enabled = false;
                }
            }
            else
            {
                this.cursorTextCanvas2.enabled = false;
            }
            this.cursorTextCanvas4.enabled = false;
            this.cursorTextCanvas5.enabled = false;
            bool flag4 = false;
            if (myPlayfieldObject != null && myPlayfieldObject.playfieldObjectType == "Agent")
            {
                Agent agent2 = (Agent)myPlayfieldObject;
                if (agent2.statusEffects.StatusEffectList.Count > 0 && (agent2.isPlayer == 0 || !agent2.localPlayer))
                {
                    this.cursorTextCanvas4.enabled = true;
                    this.cursorTextString4.color = Color.magenta;
                    if (this.cursorTextCanvas2.enabled)
                    {
                        this.cursorTextString4.text = "\n\n(";
                    }
                    else
                    {
                        this.cursorTextString4.text = "\n(";
                    }
                    if (agent2.statusEffects.StatusEffectList.Count > 1)
                    {
                        Text text = this.cursorTextString4;
                        text.text += this.gc.nameDB.GetName(agent2.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect");
                        this.cursorTextString4.text += "...)";
                    }
                    else
                    {
                        Text text2 = this.cursorTextString4;
                        text2.text += this.gc.nameDB.GetName(agent2.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect");
                        this.cursorTextString4.text += ")";
                    }
                }
                bool flag5 = false;
                if ((this.mainGUI.agent.enforcer || this.mainGUI.agent.bigQuest == "Cop") && !agent2.statusEffects.IsInnocent(this.mainGUI.agent) && !agent2.dead)
                {
                    flag5 = true;
                    if (this.cursorTextCanvas4.enabled)
                    {
                        this.cursorTextCanvas5.enabled = true;
                        this.cursorTextString5.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                        if (this.cursorTextCanvas2.enabled)
                        {
                            this.cursorTextString5.text = "\n\n\n(";
                        }
                        else
                        {
                            this.cursorTextString5.text = "\n\n(";
                        }
                        Text text3 = this.cursorTextString5;
                        text3.text += InvInterface.guiltyName;
                        this.cursorTextString5.text += ")";
                    }
                    else
                    {
                        this.cursorTextCanvas4.enabled = true;
                        this.cursorTextString4.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                        if (this.cursorTextCanvas2.enabled)
                        {
                            this.cursorTextString4.text = "\n\n(";
                        }
                        else
                        {
                            this.cursorTextString4.text = "\n(";
                        }
                        Text text4 = this.cursorTextString4;
                        text4.text += InvInterface.guiltyName;
                        this.cursorTextString4.text += ")";
                    }
                }
                if (this.mainGUI.agent.statusEffects.hasSpecialAbility("StealingGlove") && agent2.didPickpocket && agent2.isPlayer == 0 && agent2.objectMultAgent.emptyInventoryPickpocket)
                {
                    if (flag5)
                    {
                        if (this.cursorTextCanvas5.enabled)
                        {
                            if (this.cursorTextCanvas2.enabled)
                            {
                                Text text5 = this.cursorTextString5;
                                text5.text = text5.text + " <color=" + "white" + ">" + InvInterface.emptyName + "</color>";
                            }
                            else
                            {
                                flag4 = true;
                                Text text6 = this.cursorTextString5;
                                text6.text = text6.text + "\n<color=" + "white" + ">" + InvInterface.emptyName + "</color>";
                            }
                        }
                        else if (this.cursorTextCanvas4.enabled)
                        {
                            this.cursorTextCanvas5.enabled = true;
                            this.cursorTextString5.color = Color.white;
                            if (this.cursorTextCanvas2.enabled)
                            {
                                this.cursorTextString5.text = "\n\n\n";
                            }
                            else
                            {
                                this.cursorTextString5.text = "\n\n";
                            }
                            this.cursorTextString5.text += InvInterface.emptyName;
                        }
                    }
                    else if (this.cursorTextCanvas4.enabled)
                    {
                        this.cursorTextCanvas5.enabled = true;
                        this.cursorTextString5.color = Color.white;
                        if (this.cursorTextCanvas2.enabled)
                        {
                            this.cursorTextString5.text = "\n\n\n";
                        }
                        else
                        {
                            this.cursorTextString5.text = "\n\n";
                        }
                        this.cursorTextString5.text += InvInterface.emptyName;
                    }
                    else
                    {
                        this.cursorTextCanvas4.enabled = true;
                        this.cursorTextString4.color = Color.white;
                        if (this.cursorTextCanvas2.enabled)
                        {
                            this.cursorTextString4.text = "\n\n";
                        }
                        else
                        {
                            this.cursorTextString4.text = "\n";
                        }
                        this.cursorTextString4.text += InvInterface.emptyName;
                    }
                }
            }
            // Any non-zero specificColor gives the main line the owner tint, whatever the object
            // checks chose.
            if (specificColor != 0)
            {
                this.cursorTextString.color = new Color32(byte.MaxValue, 225, 0, byte.MaxValue);
            }
            // The first background shows only when the main line has text. HideCursorText is what
            // turns it off again.
            if (this.cursorTextString.text != "")
            {
                this.cursorTextBackgroundCanvas.enabled = true;
            }
            // The layout is rebuilt at once so rect.width reflects the text set in this call and
            // not the last frame's.
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.cursorTextRect);
            // The background sits 17 units left of the main text at y 8.
            this.cursorTextBackgroundRect.localPosition = new Vector2(this.cursorTextRect.localPosition.x - 17f, 8f);
            float num = this.cursorTextRect.rect.width;
            float num2 = 54.5f;
            if (flag4)
            {
                num2 += 44f;
            }
            if (this.cursorTextString.text.Contains("\n"))
            {
                num2 += 44f;
            }
            if (this.cursorTextCanvas2.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.cursorTextRect2);
                if (this.cursorTextRect2.rect.width > num)
                {
                    num = this.cursorTextRect2.rect.width;
                }
                num2 += 44f;
            }
            if (this.cursorTextCanvas4.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.cursorTextRect4);
                if (this.cursorTextRect4.rect.width > num)
                {
                    num = this.cursorTextRect4.rect.width;
                }
                num2 += 44f;
            }
            if (this.cursorTextCanvas5.enabled)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.cursorTextRect5);
                if (this.cursorTextRect5.rect.width > num)
                {
                    num = this.cursorTextRect5.rect.width;
                }
                num2 += 44f;
            }
            // Width is half the widest visible line plus 30, so a widest line of 300 gives 180.
            this.cursorTextBackgroundRect.sizeDelta = new Vector2(num * 0.5f + 30f, num2);
        }
    }

    public void HideCursorText()
    {
        this.cursorTextCanvas.enabled = false;
        this.cursorTextCanvas2.enabled = false;
        this.cursorTextCanvas4.enabled = false;
        this.cursorTextCanvas5.enabled = false;
        this.cursorTextBackgroundCanvas.enabled = false;
        if (this.cursorTextAgent != null)
        {
            this.cursorTextAgent.showingCursorText = false;
            this.cursorTextAgent = null;
        }
    }

    /// <summary>
    /// Returns a suffix describing an item's contents. A syringe's contents show if identified
    /// globally, through the IdentifyScience trait, or on the item. A cocktail's show only if
    /// identified on the item. Otherwise "????" appears, and an empty container gets "Empty". With
    /// isTitle the part is wrapped, so an unknown syringe gives " (????)".
    /// </summary>
    public string AddSyringeText(InvItem item, bool isTitle)
    {
        string result = "";
        if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
        {
            if (isTitle)
            {
                result += " (";
            }
            if (item.contents.Count > 0)
            {
                if (item.invItemName == "Syringe")
                {
                    if (this.gc.syringesIdentified.Contains(item.contents[0]) || this.mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || item.identifiedContents)
                    {
                        result += this.gc.nameDB.GetName(item.contents[0], "StatusEffect");
                    }
                    else
                    {
                        result += "????";
                    }
                }
                else
                {
                    if (item.identifiedContents)
                    {
                        result += this.gc.nameDB.GetName(item.contents[0], "StatusEffect");
                    }
                    else
                    {
                        result += "????";
                    }
                }
            }
            else
            {
                result += "Empty";
            }
            if (isTitle)
            {
                result += ")";
            }
        }
        // A single key, key card or safe combination with contents gets the name of the first
        // content from the Object table in brackets. The name is skipped if it contains "E_".
        if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination")
        {
            if (item.invItemCount == 1 && item.contents.Count > 0)
            {
                string name = this.gc.nameDB.GetName(item.contents[0], "Object");
                if (!name.Contains("E_"))
                {
                    result += " (";
                    result += name;
                    result += ")";
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Always wraps the result, for example " (????)". Unlike AddSyringeText it checks only the
    /// global identified list and the IdentifyScience trait, not a per-item flag.
    /// </summary>
    public string AddSyringeStatusText(string myContents)
    {
        string result = "";
        result += " (";
        if (this.gc.syringesIdentified.Contains(myContents) || this.mainGUI.agent.statusEffects.hasTrait("IdentifyScience"))
        {
            result += this.gc.nameDB.GetName(myContents, "StatusEffect");
        }
        else
        {
            result += "????";
        }
        result += ")";
        return result;
    }

    /// <summary>
    /// Returns the status effect's duration for an identified, non-empty syringe, and 0 for
    /// anything else, including cocktails. ShowTooltip treats 9999 as infinite and does not print
    /// 0.
    /// </summary>
    public int AddSyringeTime(InvItem item)
    {
        if (item.invItemName == "Syringe" && item.contents.Count > 0 && (this.gc.syringesIdentified.Contains(item.contents[0]) || this.mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || item.identifiedContents))
        {
            return this.mainGUI.agent.statusEffects.GetStatusEffectTime(item.contents[0]);
        }
        return 0;
    }

    public void ShowTooltip(Vector3 toolPosition, InvSlot invSlot)
    {
        this.ShowTooltip(toolPosition, invSlot, null);
    }

    /// <summary>
    /// Fills the tooltip for a slot, forwards an object-button hover, or clears the tooltip. For a
    /// slot it writes title and description, then action prompts and button icons by item kind.
    /// Later blocks then override them: slot type, CantDrop, a targeting or drag in progress, any
    /// open quest sheet, and blocked gameplay buttons. Because each block overwrites the earlier
    /// ones, their order decides the final prompts.
    /// </summary>
    public void ShowTooltip(Vector3 toolPosition, InvSlot invSlot, string buttonName)
    {
        InvItem item = null;
        Agent slotAgent = null;
        ObjectReal slotObject = null;
        // num picks the tooltip: 0 for the screen one and 1 for the world-space one. It becomes 1
        // only for a chest or NPC-chest slot in single-player gamepad mode, and stays 0 when
        // invSlot is null.
        int num = 0;
        if (invSlot != null)
        {
            item = invSlot.item;
            slotAgent = invSlot.slotAgent;
            slotObject = invSlot.slotObject;
            this.tooltipInvslot = invSlot;
            this.tooltipCanvas.enabled = true;
            if (this.mainGUI.agent.controllerType != "Keyboard" && !this.gc.coopMode && !this.gc.fourPlayerMode && (invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest"))
            {
                num = 1;
            }
        }
        else
        {
            if (this.mainGUI.agent.controllerType == "Keyboard")
            {
                this.tooltipCanvas.enabled = true;
            }
            this.tooltipCanvas.enabled = true;
        }
        // Gamepad baseline: only the third button icon shows. The item branches below turn the
        // others on as needed.
        if (this.mainGUI.agent.controllerType != "Keyboard")
        {
            this.tooltipButtonImageCanvas[num].enabled = false;
            this.tooltipButtonImageCanvas2[num].enabled = false;
            this.tooltipButtonImageCanvas3[num].enabled = true; 
            this.tooltipButtonImageCanvas4[num].enabled = false;
        }
        // Slots holding an agent or an object, such as character-select slots, show that entity's
        // name and description and no action prompts.
        if (slotAgent != null)
        {
            this.tooltipText0[num].text = slotAgent.agentRealName;
            this.tooltipText1[num].text = slotAgent.description;
            this.tooltipText2[num].text = "";
            this.tooltipButtonImageCanvas3[num].enabled = false; 
            this.tooltipButtonImageCanvas4[num].enabled = false;
        }
        else if (slotObject != null)
        {
            this.tooltipText0[num].text = slotObject.objectRealRealName;
            this.tooltipText1[num].text = slotObject.description;
            this.tooltipText2[num].text = "";
            this.tooltipText3[num].text = "";
            this.tooltipText4[num].text = "";
            this.tooltipText5[num].text = "";
            this.tooltipButtonImageCanvas3[num].enabled = false; 
            this.tooltipButtonImageCanvas4[num].enabled = false;
        }
        else if (invSlot != null)
        {
            // An empty slot clears every line and icon and returns at once, so none of the later
            // overrides run.
            if (item == null)
            {
                this.tooltipText0[num].text = "";
                this.tooltipText1[num].text = "";
                this.tooltipText2[num].text = "";
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
                this.tooltipButtonImageCanvas[num].enabled = false;
                this.tooltipButtonImageCanvas2[num].enabled = false;
                this.tooltipButtonImageCanvas3[num].enabled = false;
                this.tooltipButtonImageCanvas4[num].enabled = false;
                return;
            }
            this.tooltipText0[num].text = item.invItemRealName;
            this.tooltipText0[num].text += this.AddSyringeText(item, true);
            if (item.invItemDescription != null)
            {
                this.tooltipText1[num].text = item.invItemDescription;
            }
            else
            {
                this.tooltipText1[num].text = "(Description)";
            }
            // Weapons get a stat block after a blank line. Ranged weapons without recharge show
            // "Ammo: count/maxAmmo", for example 12/30, and recharging ones show the charge time
            // in seconds. Melee weapons show durability as count% plus base damage.
            if (item.isWeapon)
            {
                this.tooltipText1[num].text += "\n";
                if (item.itemType == "WeaponProjectile" && !item.noCountText)
                {
                    if (item.rechargeAmount == 0)
                    {
                        Text text = this.tooltipText1[num];
                        text.text += "\n<color=cyan>" + InvInterface.ammoName + ":</color> " +
                            item.invItemCount + "/" + item.maxAmmo;
                    }
                    else
                    {
                        Text text2 = this.tooltipText1[num];
                        text2.text += "\n<color=cyan>" + InvInterface.chargeTimeName + ":</color> " +
                                      item.rechargeAmount + " " + InvInterface.secondsName;
                    }
                }
                else if (item.itemType == "WeaponMelee")
                {
                    Text text3 = this.tooltipText1[num];
                    text3.text += "\n<color=cyan>" + InvInterface.durabilityName + ":</color> " +
                                  item.invItemCount + "%";
                    Text text4 = this.tooltipText1[num];
                    text4.text += "\n<color=cyan>" + InvInterface.baseDamageName + ":</color> " + item.meleeDamage;
                }
                else if (item.itemType == "WeaponThrown")
                {
                    Text text5 = this.tooltipText1[num];
                    text5.text += "\n<color=cyan>" + InvInterface.countName + ":</color> " + item.invItemCount;
                    // Thrown weapons show the first non-zero of throwDamage, touchDamage and
                    // otherDamage as base damage.
                    if (item.throwDamage != 0)
                    {
                        Text text6 = this.tooltipText1[num];
                        text6.text += "\n<color=cyan>" + InvInterface.baseDamageName + ":</color> " + item.throwDamage;
                    }
                    else if (item.touchDamage != 0)
                    {
                        Text text7 = this.tooltipText1[num];
                        text7.text += "\n<color=cyan>" + InvInterface.baseDamageName + ":</color> " + item.touchDamage;
                    }
                    else if (item.otherDamage != 0)
                    {
                        Text text8 = this.tooltipText1[num];
                        text8.text += "\n<color=cyan>" + InvInterface.baseDamageName + ":</color> " + item.otherDamage;
                    }
                }
                if (item.contents.Count > 0)
                {
                    // For a water pistol each content is appended to the description and also to
                    // the title, so two identified contents A and B give a title ending " (A)
                    // (B)". The identification test looks at contents[0] for every entry.
                    if (item.invItemName == "WaterPistol")
                    {
                        Text text9 = this.tooltipText1[num];
                        text9.text = text9.text + "\n<color=cyan>" + InvInterface.contentsName + ":</color>";
                        int num2 = 0;
                        foreach (string text10 in item.contents)
                        {
                            if (num2 > 0)
                            {
                                this.tooltipText1[num].text += ", ";
                            }
                            else
                            {
                                this.tooltipText1[num].text += " ";
                            }
                            if (this.gc.syringesIdentified.Contains(item.contents[0]) || this.mainGUI.agent.statusEffects.hasTrait("IdentifyScience") || item.identifiedContents)
                            {
                                string text11 = this.gc.nameDB.GetName(text10, "StatusEffect");
                                Text text12 = this.tooltipText0[num];
                                text12.text = text12.text + " (" + text11 + ")";
                                this.tooltipText1[num].text += text11;
                            }
                            else
                            {
                                this.tooltipText0[num].text += " (????)";
                                this.tooltipText1[num].text += "????";
                            }
                            num2++;
                        }
                    }
                    else
                    {
                        // Other weapons list their contents as add-ons by Item name, separated by
                        // commas after a leading space.
                        Text text13 = this.tooltipText1[num];
                        text13.text = text13.text + "\n<color=cyan>" + InvInterface.addOnsName + ":</color>";
                        int num3 = 0;
                        foreach (string name in item.contents)
                        {
                            if (num3 > 0)
                            {
                                this.tooltipText1[num].text += ", ";
                            }
                            else
                            {
                                this.tooltipText1[num].text += " ";
                            }
                            this.tooltipText1[num].text += this.gc.nameDB.GetName(name, "Item");
                            num3++;
                        }
                    }
                }
                if (item.invItemCount > 0)
                {
                    if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                    {
                        if (!item.equipped)
                        {
                            if (this.mainGUI.agent.controllerType == "Keyboard")
                            {
                                this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipEquipKey", "Interface");
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipText3[num].text = this.assignToToolbar;
                                }
                                this.tooltipText4[num].text = this.dropItem;
                                if (item.CanSplitStack())
                                {
                                    this.tooltipText5[num].text = this.dropSplitItem;
                                }
                                else
                                {
                                    this.tooltipText5[num].text = "";
                                }
                            }
                            else
                            {
                                this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipEquipJoy", "Interface");
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipText3[num].text = this.assignToToolbar;
                                }
                                this.tooltipText4[num].text = this.dropItem;
                                // On gamepad the icons follow the prompts: icon 1 for equip, icon
                                // 2 for the toolbar prompt, icon 3 for drop and icon 4 for
                                // split-drop.
                                this.tooltipButtonImageCanvas[num].enabled = true;
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipButtonImageCanvas2[num].enabled = true;
                                }
                                this.tooltipButtonImageCanvas3[num].enabled = true;
                                if (item.CanSplitStack())
                                {
                                    this.tooltipText4[num].text = this.dropSplitItem;
                                    this.tooltipButtonImageCanvas4[num].enabled = true;
                                }
                            }
                        }
                        else if (this.mainGUI.agent.controllerType == "Keyboard")
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUnEquipKey", "Interface");
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipText3[num].text = this.assignToToolbar;
                            }
                            this.tooltipText4[num].text = this.dropItem;
                            if (item.CanSplitStack())
                            {
                                this.tooltipText5[num].text = this.dropSplitItem;
                            }
                            else
                            {
                                this.tooltipText5[num].text = "";
                            }
                        }
                        else
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUnEquipJoy", "Interface");
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipText3[num].text = this.assignToToolbar;
                            }
                            this.tooltipText4[num].text = this.dropItem;
                            this.tooltipButtonImageCanvas[num].enabled = true;
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipButtonImageCanvas2[num].enabled = true;
                            }
                            this.tooltipButtonImageCanvas3[num].enabled = true;
                            if (item.CanSplitStack())
                            {
                                this.tooltipText4[num].text = this.dropSplitItem;
                                this.tooltipButtonImageCanvas4[num].enabled = true;
                            }
                        }
                    }
                    else
                    {
                        this.tooltipText2[num].text = "";
                        this.tooltipText3[num].text = "";
                        this.tooltipText4[num].text = this.dropItem;
                        if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                        {
                            this.tooltipText5[num].text = this.dropSplitItem;
                        }
                        else
                        {
                            this.tooltipText5[num].text = "";
                        }
                    }
                }
                else if (item.itemType == "WeaponProjectile")
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipWeaponNoAmmo", "Interface");
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                    {
                        this.tooltipText5[num].text = this.dropSplitItem;
                    }
                    else
                    {
                        this.tooltipText5[num].text = "";
                    }
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                }
                else if (item.itemType == "WeaponMelee")
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipWeaponRepairs", "Interface");
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                    {
                        this.tooltipText5[num].text = this.dropSplitItem;
                    }
                    else
                    {
                        this.tooltipText5[num].text = "";
                    }
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                }
            }
            else if (item.isArmor || item.isArmorHead)
            {
                if (item.contents.Count > 0)
                {
                    Text text14 = this.tooltipText1[num];
                    text14.text = text14.text + "\n\n<color=cyan>" + InvInterface.bonusesName + ":</color>";
                }
                int num4 = 0;
                foreach (string name3 in item.contents)
                {
                    if (num4 > 0)
                    {
                        this.tooltipText1[num].text += ", ";
                    }
                    else
                    {
                        this.tooltipText1[num].text += " ";
                    }
                    this.tooltipText1[num].text += this.gc.nameDB.GetName(name3, "StatusEffect");
                    num4++;
                }
                if (item.invItemCount > 0)
                {
                    if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                    {
                        if (!item.equipped)
                        {
                            if (this.mainGUI.agent.controllerType == "Keyboard")
                            {
                                this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipEquipKey", "Interface");
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipText3[num].text = this.assignToToolbar;
                                }
                                this.tooltipText4[num].text = this.dropItem;
                                if (item.CanSplitStack())
                                {
                                    this.tooltipText5[num].text = this.dropSplitItem;
                                }
                                else
                                {
                                    this.tooltipText5[num].text = "";
                                }
                            }
                            else
                            {
                                this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipEquipJoy", "Interface");
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipText3[num].text = this.assignToToolbar;
                                }
                                this.tooltipText4[num].text = this.dropItem;
                                this.tooltipButtonImageCanvas[num].enabled = true;
                                if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                                {
                                    this.tooltipButtonImageCanvas2[num].enabled = true;
                                }
                                this.tooltipButtonImageCanvas3[num].enabled = true;
                                if (item.CanSplitStack())
                                {
                                    this.tooltipText4[num].text = this.dropSplitItem;
                                    this.tooltipButtonImageCanvas4[num].enabled = true;
                                }
                            }
                        }
                        else if (this.mainGUI.agent.controllerType == "Keyboard")
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUnEquipKey", "Interface");
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipText3[num].text = this.assignToToolbar;
                            }
                            this.tooltipText4[num].text = this.dropItem;
                            if (item.CanSplitStack())
                            {
                                this.tooltipText5[num].text = this.dropSplitItem;
                            }
                            else
                            {
                                this.tooltipText5[num].text = "";
                            }
                        }
                        else
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUnEquipJoy", "Interface");
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipText3[num].text = this.assignToToolbar;
                            }
                            this.tooltipText4[num].text = this.dropItem;
                            this.tooltipButtonImageCanvas[num].enabled = true;
                            if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                            {
                                this.tooltipButtonImageCanvas2[num].enabled = true;
                            }
                            this.tooltipButtonImageCanvas3[num].enabled = true;
                            if (item.CanSplitStack())
                            {
                                this.tooltipText4[num].text = this.dropSplitItem;
                                this.tooltipButtonImageCanvas4[num].enabled = true;
                            }
                        }
                    }
                    else
                    {
                        this.tooltipText2[num].text = "";
                        this.tooltipText3[num].text = "";
                        this.tooltipText4[num].text = this.dropItem;
                        if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                        {
                            this.tooltipText5[num].text = this.dropSplitItem;
                        }
                        else
                        {
                            this.tooltipText5[num].text = "";
                        }
                    }
                }
                else
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipItemRepairs", "Interface");
                    this.tooltipText3[num].text = "";
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                }
            }
            else if (item.itemType == "Consumable" || item.Categories.Contains("Usable") || item.itemType == "Food")
            {
                // Consumables and food show a health change, from DetermineHealthChange for this
                // agent, plus any status effect and its duration. A change of -5 reads " -5
                // Health", and a duration of 9999 shows the infinite name. Syringes and cocktails
                // take their duration from AddSyringeTime.
                if (item.itemType == "Consumable" || item.itemType == "Food")
                {
                    this.tooltipText1[num].text += "\n";
                    int num5 = item.itemFunctions.DetermineHealthChange(item, this.mainGUI.agent);
                    if (num5 != 0 || (item.statusEffect != "" && item.statusEffect != null) || item.invItemName == "Syringe" || item.invItemName == "Cocktail")
                    {
                        Text text15 = this.tooltipText1[num];
                        text15.text = text15.text + "\n<color=cyan>" + InvInterface.bonusesName + ":</color>";
                    }
                    string text16 = this.AddSyringeText(item, false);
                    if (text16 != "")
                    {
                        Text text17 = this.tooltipText1[num];
                        text17.text = text17.text + " " + text16;
                    }
                    if (num5 > 0)
                    {
                        Text text18 = this.tooltipText1[num];
                        text18.text = text18.text + " +" + num5 + " " + this.gc.nameDB.GetName("Health", "Interface");
                    }
                    else if (num5 < 0)
                    {
                        Text text19 = this.tooltipText1[num];
                        text19.text = text19.text + " -" + (-num5) + " " + this.gc.nameDB.GetName("Health", "Interface");
                    }
                    if (item.statusEffect != "" && item.statusEffect != null)
                    {
                        Text text20 = this.tooltipText1[num];
                        text20.text = text20.text + " " + this.gc.nameDB.GetName(item.statusEffect, "StatusEffect");
                    }
                    if (item.statusEffect != null && item.statusEffect != "")
                    {
                        int statusEffectTime = this.mainGUI.agent.statusEffects.GetStatusEffectTime(item.statusEffect);
                        if (statusEffectTime == 9999)
                        {
                            Text text21 = this.tooltipText1[num];
                            text21.text = text21.text + "\n<color=cyan>" + InvInterface.timeName + ":</color> " +
                                          InvInterface.infiniteName;
                        }
                        else
                        {
                            Text text22 = this.tooltipText1[num];
                            text22.text += "\n<color=cyan>" + InvInterface.timeName + ":</color> " +
                                           statusEffectTime + " " + InvInterface.secondsName;
                        }
                    }
                    else if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
                    {
                        int num6 = this.AddSyringeTime(item);
                        if (num6 == 9999)
                        {
                            Text text23 = this.tooltipText1[num];
                            text23.text = text23.text + "\n<color=cyan>" + InvInterface.timeName + ":</color> " +
                                          InvInterface.infiniteName;
                        }
                        else if (num6 != 0)
                        {
                            Text text24 = this.tooltipText1[num];
                            text24.text += "\n<color=cyan>" + InvInterface.timeName + ":</color> " + num6 + " " + InvInterface.secondsName;
                        }
                    }
                }
                // Usable items get use, assign-to-toolbar and drop prompts in inventory and
                // toolbar slots, and only drop elsewhere.
                if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                {
                    if (this.mainGUI.agent.controllerType == "Keyboard")
                    {
                        this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUseKey", "Interface");
                        if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                        {
                            this.tooltipText3[num].text = this.assignToToolbar;
                        }
                        this.tooltipText4[num].text = this.dropItem;
                        if (item.CanSplitStack())
                        {
                            this.tooltipText5[num].text = this.dropSplitItem;
                        }
                        else
                        {
                            this.tooltipText5[num].text = "";
                        }
                    }
                    else
                    {
                        this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipUseJoy", "Interface");
                        if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                        {
                            this.tooltipText3[num].text = this.assignToToolbar;
                        }
                        this.tooltipText4[num].text = this.dropItem;
                        this.tooltipButtonImageCanvas[num].enabled = true;
                        if (!this.gc.fourPlayerMode || !this.mainGUI.fourPlayerNoToolbar)
                        {
                            this.tooltipButtonImageCanvas2[num].enabled = true;
                        }
                        this.tooltipButtonImageCanvas3[num].enabled = true;
                        if (item.CanSplitStack())
                        {
                            this.tooltipText4[num].text = this.dropSplitItem;
                            this.tooltipButtonImageCanvas4[num].enabled = true;
                        }
                    }
                }
                else
                {
                    this.tooltipText2[num].text = "";
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                    {
                        this.tooltipText5[num].text = this.dropSplitItem;
                    }
                    else
                    {
                        this.tooltipText5[num].text = "";
                    }
                }
            }
            else if (item.itemType == "Combine")
            {
                // Combine items offer combine instead of use, and never the toolbar prompt.
                if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar")
                {
                    if (this.mainGUI.agent.controllerType == "Keyboard")
                    {
                        this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipCombineKey", "Interface");
                        this.tooltipText3[num].text = "";
                        this.tooltipText4[num].text = this.dropItem;
                        if (item.CanSplitStack())
                        {
                            this.tooltipText5[num].text = this.dropSplitItem;
                        }
                        else
                        {
                            this.tooltipText5[num].text = "";
                        }
                    }
                    else
                    {
                        this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipCombineJoy", "Interface");
                        this.tooltipText3[num].text = "";
                        this.tooltipText4[num].text = this.dropItem;
                        this.tooltipButtonImageCanvas[num].enabled = true;
                        this.tooltipButtonImageCanvas2[num].enabled = false;
                        this.tooltipButtonImageCanvas3[num].enabled = true;
                        if (item.CanSplitStack())
                        {
                            this.tooltipText4[num].text = this.dropSplitItem;
                            this.tooltipButtonImageCanvas4[num].enabled = true;
                        }
                    }
                }
                else
                {
                    this.tooltipText2[num].text = "";
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                    {
                        this.tooltipText5[num].text = this.dropSplitItem;
                    }
                    else
                    {
                        this.tooltipText5[num].text = "";
                    }
                }
            }
            else
            {
                this.tooltipText2[num].text = "";
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = this.dropItem;
                if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                {
                    this.tooltipText5[num].text = this.dropSplitItem;
                }
                else
                {
                    this.tooltipText5[num].text = "";
                }
            }
            // Chest slots always end with only the take prompt. On gamepad only icon 1 shows,
            // whatever the item branch chose.
            if (invSlot.slotType == "Chest")
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipTakeKey", "Interface");
                }
                else
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipTakeJoy", "Interface");
                    this.tooltipButtonImageCanvas[num].enabled = true;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = false;
                    this.tooltipButtonImageCanvas4[num].enabled = false;
                }
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
            }
            else if (invSlot.slotType == "NPCChest")
            {
                // An NPC-chest item that is a quest item, money or worth 0 gets no prompts. Other
                // items offer buy, or destroy while the interacting object is an ATM machine whose
                // destroyingItem is set.
                bool flag = true;
                if (invSlot.item != null && (invSlot.item.questItem || invSlot.item.invItemName == "Money" || invSlot.item.itemValue == 0))
                {
                    flag = false;
                }
                if (flag)
                {
                    bool flag2 = false;
                    if (this.mainGUI.agent.interactionHelper.interactionObjectReal != null && this.mainGUI.agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine" && this.mainGUI.agent.interactionHelper.interactionObjectReal.GetComponent<ATMMachine>().destroyingItem)
                    {
                        flag2 = true;
                    }
                    if (this.mainGUI.agent.controllerType == "Keyboard")
                    {
                        if (flag2)
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("ClickToDestroy", "Interface");
                        }
                        else
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipBuyKey", "Interface");
                        }
                    }
                    else
                    {
                        if (flag2)
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("Destroy", "Interface");
                        }
                        else
                        {
                            this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipBuyJoy", "Interface");
                        }
                        this.tooltipButtonImageCanvas[num].enabled = true;
                        this.tooltipButtonImageCanvas2[num].enabled = false;
                        this.tooltipButtonImageCanvas3[num].enabled = false;
                        this.tooltipButtonImageCanvas4[num].enabled = false;
                    }
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = "";
                    this.tooltipText5[num].text = "";
                }
                else
                {
                    if (this.mainGUI.agent.controllerType != "Keyboard")
                    {
                        this.tooltipButtonImageCanvas[num].enabled = false;
                        this.tooltipButtonImageCanvas2[num].enabled = false;
                        this.tooltipButtonImageCanvas3[num].enabled = false; 
                        this.tooltipButtonImageCanvas4[num].enabled = false;
                    }
                    this.tooltipText2[num].text = "";
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = "";
                    this.tooltipText5[num].text = "";
                }
            }
            else if (invSlot.slotType == "UseOn" && invSlot.myImage.sprite == invSlot.invBoxCanUse)
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    this.tooltipText2[num].text = this.clickTo + " " + this.gc.nameDB.GetName(this.useOnType, "Interface");
                }
                else
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName(this.useOnType, "Interface");
                    this.tooltipButtonImageCanvas[num].enabled = true;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = true;
                    if (item.CanSplitStack())
                    {
                        this.tooltipText4[num].text = this.dropSplitItem;
                        this.tooltipButtonImageCanvas4[num].enabled = true;
                    }
                }
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = this.dropItem;
                if (this.mainGUI.agent.controllerType == "Keyboard" && item.CanSplitStack())
                {
                    this.tooltipText5[num].text = this.dropSplitItem;
                }
                else
                {
                    this.tooltipText5[num].text = "";
                }
            }
            else if (invSlot.slotType == "UseOn")
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    if (item.CanSplitStack())
                    {
                        this.tooltipText5[num].text = this.dropSplitItem;
                    }
                    else
                    {
                        this.tooltipText5[num].text = "";
                    }
                    this.tooltipButtonImageCanvas[num].enabled = false;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = false; 
                    this.tooltipButtonImageCanvas4[num].enabled = false;
                }
                else
                {
                    this.tooltipText3[num].text = "";
                    this.tooltipText4[num].text = this.dropItem;
                    this.tooltipButtonImageCanvas[num].enabled = false;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = true;
                    if (item.CanSplitStack())
                    {
                        this.tooltipText4[num].text = this.dropSplitItem;
                        this.tooltipButtonImageCanvas4[num].enabled = true;
                    }
                }
            }
            // Items this agent cannot drop lose both drop lines and their icons.
            if (item.CantDrop(this.mainGUI.agent))
            {
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
                this.tooltipButtonImageCanvas3[num].enabled = false; 
                this.tooltipButtonImageCanvas4[num].enabled = false;
            }
            // During keyboard targeting only the second combine prompt remains, and only while the
            // cursor is over a valid target (cursorHighlight).
            if (this.mainGUI.agent.controllerType == "Keyboard" && this.mainGUI.targetItem != null)
            {
                if (this.cursorHighlight)
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipCombineKey2", "Interface");
                }
                else
                {
                    this.tooltipText2[num].text = "";
                }
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
            }
            else if (this.mainGUI.agent.controllerType != "Keyboard" && this.draggedInvItem != null)
            {
                if (this.draggedItemImage.sprite == this.targetHighlightSprite)
                {
                    this.tooltipText2[num].text = this.gc.nameDB.GetName("TooltipCombineJoy", "Interface");
                    this.tooltipButtonImageCanvas[num].enabled = true;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = false;
                    this.tooltipButtonImageCanvas4[num].enabled = false;
                }
                else
                {
                    this.tooltipText2[num].text = "";
                    this.tooltipButtonImageCanvas[num].enabled = false;
                    this.tooltipButtonImageCanvas2[num].enabled = false;
                    this.tooltipButtonImageCanvas3[num].enabled = false;
                    this.tooltipButtonImageCanvas4[num].enabled = false;
                }
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
            }
            // Any open quest sheet removes the drop prompts. In co-op and four-player modes the
            // other players' GUIs are checked too.
            if (this.gc.mainGUI.openedQuestSheet)
            {
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
                this.tooltipButtonImageCanvas3[num].enabled = false; 
                this.tooltipButtonImageCanvas4[num].enabled = false;
            }
            else if (this.gc.coopMode || this.gc.fourPlayerMode)
            {
                if (this.gc.mainGUI2.openedQuestSheet)
                {
                    this.tooltipText4[num].text = "";
                    this.tooltipText5[num].text = "";
                    this.tooltipButtonImageCanvas3[num].enabled = false; 
                    this.tooltipButtonImageCanvas4[num].enabled = false;
                }
                else if (this.gc.fourPlayerMode)
                {
                    if (this.gc.mainGUI3.openedQuestSheet)
                    {
                        this.tooltipText4[num].text = "";
                        this.tooltipText5[num].text = "";
                        this.tooltipButtonImageCanvas3[num].enabled = false; 
                        this.tooltipButtonImageCanvas4[num].enabled = false;
                    }
                    else if (this.gc.mainGUI4.openedQuestSheet)
                    {
                        this.tooltipText4[num].text = "";
                        this.tooltipText5[num].text = "";
                        this.tooltipButtonImageCanvas3[num].enabled = false; 
                        this.tooltipButtonImageCanvas4[num].enabled = false;
                    }
                }
            }
            // When gameplay buttons are blocked for this player (isPlayer - 1 indexes both
            // arrays), every prompt and icon is cleared and the title and description remain.
            if (this.gc.playerControl.cantPressGameplayButtonsP[this.mainGUI.agent.isPlayer - 1] == 1 || this.gc.playerControl.cantPressGameplayButtonsPB[this.mainGUI.agent.isPlayer - 1] == 1)
            {
                this.tooltipText2[num].text = "";
                this.tooltipText3[num].text = "";
                this.tooltipText4[num].text = "";
                this.tooltipText5[num].text = "";
                this.tooltipButtonImageCanvas[num].enabled = false;
                this.tooltipButtonImageCanvas2[num].enabled = false;
                this.tooltipButtonImageCanvas3[num].enabled = false;
                this.tooltipButtonImageCanvas4[num].enabled = false;
                return;
            }
        }
        else if (buttonName != null)
        {
            string text25 = buttonName;
            if (text25 != null)
            {
                if (text25 == "ObjectButton1")
                {
                    this.worldSpaceGUI.EnteredButton(1);
                    return;
                }
                if (text25 == "ObjectButton2")
                {
                    this.worldSpaceGUI.EnteredButton(2);
                    return;
                }
                if (text25 == "ObjectButton3")
                {
                    this.worldSpaceGUI.EnteredButton(3);
                    return;
                }
                if (!(text25 == "ObjectButton4"))
                {
                    return;
                }
                this.worldSpaceGUI.EnteredButton(4);
                return;
            }
        }
        else
        {
            this.tooltipText0[num].text = "";
            this.tooltipText1[num].text = "";
            this.tooltipText2[num].text = "";
            this.tooltipText3[num].text = "";
            this.tooltipText4[num].text = "";
            this.tooltipText5[num].text = "";
            this.tooltipButtonImageCanvas[num].enabled = false;
            this.tooltipButtonImageCanvas2[num].enabled = false;
            this.tooltipButtonImageCanvas3[num].enabled = false;
            this.tooltipButtonImageCanvas4[num].enabled = false;
        }
    }

    /// <summary>
    /// Hides the tooltip when this GUI's quest sheet is open or a keyboard is used. In co-op and
    /// four-player modes it also hides when another player's quest sheet is open. A gamepad tooltip
    /// is otherwise left to SetTooltipPosition, which moves it off screen.
    /// </summary>
    public void HideTooltip()
    {
        if (this.mainGUI == null)
        {
            return;
        }
        if (this.mainGUI.openedQuestSheet || this.mainGUI.agent.controllerType == "Keyboard")
        {
            this.tooltipCanvas.enabled = false;
            if (this.tooltipWorldSpace != null)
            {
                this.tooltipWorldSpace.SetActive(false);
            }
        }
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            if (this.gc.mainGUI2.openedQuestSheet)
            {
                this.tooltipCanvas.enabled = false;
                this.tooltipWorldSpace.SetActive(false);
                return;
            }
            if (this.gc.fourPlayerMode)
            {
                if (this.gc.mainGUI3.openedQuestSheet)
                {
                    this.tooltipCanvas.enabled = false;
                    this.tooltipWorldSpace.SetActive(false);
                    return;
                }
                if (this.gc.mainGUI4.openedQuestSheet)
                {
                    this.tooltipCanvas.enabled = false;
                    this.tooltipWorldSpace.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Starts dragging an item, but only if the agent's inventory holds an item of that name. A
    /// keyboard drag shows the item icon, while a gamepad drag shows the first cursor sprite, which
    /// UpdateInvInterface snaps onto slots. An open object-button menu ends its interaction, and
    /// single-player slow-motion menus set the time scale to 0.2.
    /// </summary>
    public void ShowDraggedItem(InvItem item)
    {
        if (!this.mainGUI.agent.inventory.HasItem(item.invItemName))
        {
            return;
        }
        this.draggedItem.SetActive(true);
        this.invBackground.SetActive(true);
        if (this.mainGUI.agent.controllerType == "Keyboard")
        {
            this.draggedItemImage.sprite = item.itemIcon;
        }
        else
        {
            this.draggedItemImage.sprite = this.gr.gamepadCursors[0];
        }
        this.draggedInvItem = item;
        if (this.worldSpaceGUI.openedObjectButtons)
        {
            if (this.mainGUI.agent.interactionHelper.interactionObjectReal != null)
            {
                this.mainGUI.agent.interactionHelper.interactionObjectReal.StopInteraction();
            }
            else if (this.mainGUI.agent.interactionHelper.interactionAgent != null)
            {
                this.mainGUI.agent.interactionHelper.interactionAgent.StopInteraction();
            }
        }
        if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus)
        {
            this.gc.mainTimeScale = 0.2f;
        }
    }

    /// <summary>
    /// With a keyboard, the dragged item goes into the first empty slot, or is dropped if there is
    /// none. Both cases end the drag, set justPressedAttackOnInterface and hide the cursor label.
    /// With a gamepad the drag just ends.
    /// </summary>
    public void PutDraggedItemBack()
    {
        if (this.mainGUI.agent.controllerType == "Keyboard")
        {
            if (this.draggedInvItem != null)
            {
                if (!this.database.AddItemAtEmptySlot(this.draggedInvItem, false, true))
                {
                    this.database.DropItem(this.draggedInvItem, false, Vector2.zero, true);
                    this.HideDraggedItem();
                }
                else
                {
                    this.HideDraggedItem();
                }
                this.justPressedAttackOnInterface = true;
                this.HideCursorText();
                return;
            }
        }
        else
        {
            this.HideDraggedItem();
        }
    }

    /// <summary>
    /// Ends the drag and blanks the cursor label through ShowCursorText(""). The selected time
    /// scale comes back only if MainGUI.CanSpeedUp allows it.
    /// </summary>
    public void HideDraggedItem()
    {
        this.draggedItem.SetActive(false);
        this.invBackground.SetActive(false);
        this.draggedInvItem = null;
        this.ShowCursorText("");
        if (this.mainGUI.CanSpeedUp())
        {
            this.gc.mainTimeScale = this.gc.selectedTimeScale;
        }
    }

    public void HideThrownItem()
    {
        this.thrownItem = null;
        if (this.mainGUI.CanSpeedUp())
        {
            this.gc.mainTimeScale = this.gc.selectedTimeScale;
        }
    }

    /// <summary>
    /// Toggles targeting: choosing the item already being targeted ends targeting, with a sound
    /// unless it is a Combine item. Any other item starts targeting through the interface stored on
    /// that item.
    /// </summary>
    public void ShowOrHideTarget(InvItem item)
    {
        if (this.mainGUI.targetItem == item)
        {
            this.mainGUI.invInterface.HideTarget();
            if (item.itemType != "Combine")
            {
                this.gc.audioHandler.Play(this.mainGUI.agent, "BeginCombine");
            }
        }
        else
        {
            item.invInterface.ShowTarget(item);
        }
    }

    /// <summary>
    /// Enters targeting mode for an item. Combine items keep the inventory open, using
    /// dontHideTarget around ShowInventory so opening it does not cancel targeting. Other items
    /// hide all GUIs and use "Verb" plus the item name as the label. The target marker is placed on
    /// the agent, rotated to its facing minus 90 degrees and moved 2 units forward.
    /// </summary>
    public void ShowTarget(InvItem item)
    {
        this.showingTarget = true;
        if (item.itemType == "Combine")
        {
            this.cursorTextString3.text = this.gc.nameDB.GetName("Combine", "Interface");
            if (!this.mainGUI.openedInventory)
            {
                this.mainGUI.dontHideTarget = true;
                this.mainGUI.ShowInventory();
                this.mainGUI.dontHideTarget = false;
            }
        }
        else
        {
            this.gc.audioHandler.Play(this.mainGUI.agent, "BeginCombine");
            this.mainGUI.HideEverything();
            this.mainGUI.agent.worldSpaceGUI.HideEverything();
            this.cursorTextString3.text = this.gc.nameDB.GetName("Verb" + item.invItemName, "Interface");
        }
        this.HideThrownItem();
        this.cursorTextCanvas3.enabled = true;
        this.mainGUI.showingTarget = true;
        this.mainGUI.agent.target.tr.position = new Vector3(this.mainGUI.agent.tr.position.x, this.mainGUI.agent.tr.position.y, this.mainGUI.agent.target.tr.position.z);
        this.mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, this.mainGUI.agent.tr.eulerAngles.z - 90f);
        this.mainGUI.agent.target.movement.MoveForwardTransform(2f);
        this.mainGUI.targetItem = item;
        this.mainGUI.agent.target.targetType = "Item";
        // The current world-space interaction stops only if this agent owns it or nobody does.
        if (this.mainGUI.agent.worldSpaceGUI.intObject != null)
        {
            PlayfieldObject component = this.mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>();
            if (component.interactingAgent == this.mainGUI.agent || component.interactingAgent == null)
            {
                component.StopInteraction();
            }
        }
        // The coroutine handle is kept so HideTarget can stop the half-second refresh.
        this.targetingCoroutine = StartCoroutine(this.ShowTargetCoroutine());
        if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus)
        {
            this.gc.mainTimeScale = 0.2f;
        }
    }

    /// <summary>
    /// Enters targeting mode for an ability on an object, such as an agent order. myTargetType sets
    /// both the label and the marker's targetType, which ShowTarget2 and TargetAnywhere switch on.
    /// Unlike the item form, it always stops the current interaction.
    /// </summary>
    public void ShowTarget(PlayfieldObject myObject, string myTargetType)
    {
        this.showingTarget = true;
        this.cursorTextCanvas3.enabled = true;
        this.mainGUI.showingTarget = true;
        this.mainGUI.agent.target.tr.position = new Vector3(this.mainGUI.agent.tr.position.x, this.mainGUI.agent.tr.position.y, this.mainGUI.agent.target.tr.position.z);
        this.mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, this.mainGUI.agent.tr.eulerAngles.z - 90f);
        this.mainGUI.agent.target.movement.MoveForwardTransform(2f);
        this.mainGUI.targetObject = myObject;
        this.mainGUI.agent.target.targetType = myTargetType;
        this.cursorTextString3.text = this.gc.nameDB.GetName(myTargetType, "Interface");
        this.mainGUI.HideEverything();
        if (this.mainGUI.agent.worldSpaceGUI.intObject != null)
        {
            this.mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>().StopInteraction();
        }
        this.mainGUI.agent.worldSpaceGUI.HideEverything();
        this.targetingCoroutine = StartCoroutine(this.ShowTargetCoroutine());
        if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus)
        {
            this.gc.mainTimeScale = 0.2f;
        }
    }

    /// <summary>
    /// Refreshes target highlights every half second until showingTarget goes false.
    /// </summary>
    private IEnumerator ShowTargetCoroutine()
    {
        while (this.showingTarget)
        {
            this.ShowTarget2();
            yield return new WaitForSeconds(0.5f);
        }
        yield break;
    }

    /// <summary>
    /// Highlights valid targets for this player. Each candidate's per-player use-with flag (index
    /// isPlayer - 1) is cleared first, then Target is set wherever TargetObject accepts it. Item
    /// targeting checks every object and agent and finishes with the rogue-vision checks when the
    /// agent has them. Object targeting checks items, plus locked doors and windows for
    /// LockpickDoor, or hackable functional objects and agents for HackSomething.
    /// </summary>
    public void ShowTarget2()
    {
        if (this.mainGUI.targetItem != null)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectSprite != null)
                {
                    objectReal.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                    if (this.mainGUI.targetItem.TargetObject(objectReal, ""))
                    {
                        objectReal.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                    }
                }
            }
            for (int j = 0; j < this.gc.agentList.Count; j++)
            {
                Agent agent = this.gc.agentList[j];
                if (agent.objectSprite != null)
                {
                    agent.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                    if (this.mainGUI.targetItem.TargetObject(agent, ""))
                    {
                        agent.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                    }
                }
            }
            if (this.mainGUI.agent.hasRogueVision)
            {
                this.mainGUI.agent.brainUpdate.RogueVisionChecks();
                return;
            }
        }
        else if (this.mainGUI.targetObject != null)
        {
            for (int k = 0; k < this.gc.itemList.Count; k++)
            {
                Item item = this.gc.itemList[k];
                if (this.mainGUI.targetObject.TargetObject(item, ""))
                {
                    // Exceptions while highlighting an item are ignored, and the loop continues
                    // with the next item.
                    try
                    {
                        item.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                    }
                    catch
                    {
                    }
                }
            }
            if (this.mainGUI.agent.target.targetType == "LockpickDoor")
            {
                for (int l = 0; l < this.gc.objectRealList.Count; l++)
                {
                    ObjectReal objectReal2 = this.gc.objectRealList[l];
                    if (objectReal2.objectName == "Door" && ((Door)objectReal2).locked)
                    {
                        objectReal2.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                        if (this.mainGUI.targetObject.TargetObject(objectReal2, ""))
                        {
                            objectReal2.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                        }
                    }
                    if (objectReal2.objectName == "Window")
                    {
                        objectReal2.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                        if (this.mainGUI.targetObject.TargetObject(objectReal2, ""))
                        {
                            objectReal2.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                        }
                    }
                }
                return;
            }
            if (this.mainGUI.agent.target.targetType == "HackSomething")
            {
                for (int m = 0; m < this.gc.objectRealList.Count; m++)
                {
                    ObjectReal objectReal3 = this.gc.objectRealList[m];
                    if (objectReal3.hackable && objectReal3.functional)
                    {
                        objectReal3.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                        if (this.mainGUI.targetObject.TargetObject(objectReal3, ""))
                        {
                            objectReal3.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                        }
                    }
                }
                for (int n = 0; n < this.gc.agentList.Count; n++)
                {
                    Agent agent2 = this.gc.agentList[n];
                    // && binds before ||, so an agent qualifies if it is a hackable NPC or has any
                    // slave owner. Dead agents are excluded either way.
                    if (agent2.hackable && agent2.isPlayer == 0 || agent2.slaveOwners.Count > 0)
                    {
                        if (!agent2.dead)
                        {
                            agent2.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                            if (this.mainGUI.targetObject.TargetObject(agent2, ""))
                            {
                                agent2.objectSprite.SetHighlight("Target", this.mainGUI.agent);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves targeting mode. It does nothing if targeting is not active, so repeated calls are
    /// harmless. It clears the MainGUI target state and the commander of the target object, and
    /// stops the refresh coroutine. It removes this player's highlights from every non-object agent
    /// and every object, then restores the selected time scale if allowed.
    /// </summary>
    public void HideTarget()
    {
        if (!this.showingTarget)
        {
            return;
        }
        this.showingTarget = false;
        this.cursorTextCanvas3.enabled = false;
        this.cursorTextBackgroundCanvas2.enabled = false;
        this.mainGUI.showingTarget = false;
        this.mainGUI.targetItem = null;
        if (this.mainGUI.targetObject != null)
        {
            this.mainGUI.targetObject.commander = null;
        }
        this.mainGUI.targetObject = null;
        this.cursorHighlight = false;
        this.cursorHighlightTargetAnywhere = false;
        if (this.targetingCoroutine != null)
        {
            base.StopCoroutine(this.targetingCoroutine);
            this.targetingCoroutine = null;
        }
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent agent = this.gc.agentList[i];
            if (!agent.objectAgent)
            {
                try
                {
                    if (agent.objectSprite.bigHighlight[this.mainGUI.agent.isPlayer - 1] != "BigHighlightOff")
                    {
                        agent.objectSprite.mustRefreshColor = true;
                        agent.objectSprite.SetHighlight("BigHighlightOff", this.mainGUI.agent);
                        agent.objectSprite.mustRefreshColor = false;
                    }
                    agent.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                }
                catch
                {
                    Debug.LogError("Error Untargeting Agent: " + agent);
                    try
                    {
                        agent.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                    }
                    catch
                    {
                    }
                }
            }
        }
        for (int j = 0; j < this.gc.objectRealList.Count; j++)
        {
            ObjectReal objectReal = this.gc.objectRealList[j];
            if (objectReal.objectSprite != null)
            {
                try
                {
                    if (objectReal.objectSprite.bigHighlight[this.mainGUI.agent.isPlayer - 1] != "BigHighlightOff")
                    {
                        objectReal.objectSprite.mustRefreshColor = true;
                        objectReal.objectSprite.SetHighlight("BigHighlightOff", this.mainGUI.agent);
                        objectReal.objectSprite.mustRefreshColor = false;
                    }
                    objectReal.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                }
                catch
                {
                    Debug.LogError("Error Untargeting ObjectReal: " + objectReal);
                    try
                    {
                        objectReal.objectSprite.useWithItem2[this.mainGUI.agent.isPlayer - 1] = false;
                    }
                    catch
                    {
                    }
                }
            }
        }
        // In co-op and four-player modes, other players still targeting re-run ShowTarget2 at
        // once, so their highlights are applied again after this reset.
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            for (int k = 0; k < this.gc.playerAgentList.Count; k++)
            {
                Agent agent2 = this.gc.playerAgentList[k];
                if (agent2 != this.mainGUI.agent && agent2.mainGUI.showingTarget)
                {
                    agent2.mainGUI.invInterface.ShowTarget2();
                }
            }
        }
        // justPressedAttackOnInterface is set here and in PutDraggedItemBack.
        this.justPressedAttackOnInterface = true;
        if (this.mainGUI.CanSpeedUp())
        {
            this.gc.mainTimeScale = this.gc.selectedTimeScale;
        }
    }

    /// <summary>
    /// Handles location targets for the keyboard each frame from UpdateInvInterface. CauseRuckus
    /// needs a tile that is safe to walk; GoHere, AllGoHere and StandGuard need one that is
    /// possible to walk. A valid spot sets the highlight flags and unit marker scale, and a click
    /// carries out the order and ends targeting. The target object is cast to Agent for every one
    /// of these types.
    /// </summary>
    public void TargetAnywhere(Vector2 myPos, bool pressedButton)
    {
        this.cursorHighlightTargetObjects = true;
        if (this.mainGUI.targetObject != null)
        {
            if (this.mainGUI.agent.target.targetType == "CauseRuckus")
            {
                this.cursorHighlightTargetObjects = false;
                if (this.gc.tileInfo.SafeToWalk((Agent)this.mainGUI.targetObject, myPos))
                {
                    this.cursorHighlight = true;
                    this.cursorHighlightTargetAnywhere = true;
                    this.mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        Agent agent = (Agent)this.mainGUI.targetObject;
                        agent.agentInteractions.CauseRuckus(agent, this.mainGUI.agent, myPos);
                        this.gc.audioHandler.Play(agent, "AgentOK");
                        this.HideTarget();
                        return;
                    }
                }
                else
                {
                    this.cursorHighlight = false;
                    this.cursorHighlightTargetAnywhere = false;
                }
            }
            else if (this.mainGUI.agent.target.targetType == "GoHere" || this.mainGUI.agent.target.targetType == "AllGoHere")
            {
                this.cursorHighlightTargetObjects = false;
                if (this.gc.tileInfo.PossibleToWalk((Agent)this.mainGUI.targetObject, myPos))
                {
                    this.cursorHighlight = true;
                    this.cursorHighlightTargetAnywhere = true;
                    this.mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        // AllGoHere orders every agent this player employs or commands that can be
                        // told to stand guard and understands the player. GoHere orders only the
                        // target. Only the target plays the OK sound, and targeting ends only if
                        // at least one agent was ordered.
                        bool flag = false;
                        for (int i = 0; i < this.gc.agentList.Count; i++)
                        {
                            Agent agent2 = this.gc.agentList[i];
                            bool flag2 = false;
                            if (this.mainGUI.agent.target.targetType == "AllGoHere")
                            {
                                if (((agent2.employer != null && agent2.employer == this.mainGUI.agent) ||
                                     (agent2.commander != null && agent2.commander == this.mainGUI.agent)) &&
                                    agent2.CanCommandStandGuard(agent2, this.mainGUI.agent) &&
                                    this.mainGUI.agent.CanUnderstandEachOther(agent2, true, false))
                                {
                                    flag2 = true;
                                }
                            }
                            else if (agent2 == this.mainGUI.targetObject)
                            {
                                flag2 = true;
                            }
                            if (flag2)
                            {
                                agent2.agentInteractions.GoHere(agent2, this.mainGUI.agent, myPos);
                                if (agent2 == this.mainGUI.targetObject)
                                {
                                    this.gc.audioHandler.Play(agent2, "AgentOK");
                                }
                                flag = true;
                            }
                        }
                        if (flag)
                        {
                            this.HideTarget();
                            return;
                        }
                    }
                }
                else
                {
                    this.cursorHighlight = false;
                    this.cursorHighlightTargetAnywhere = false;
                }
            }
            else if (this.mainGUI.agent.target.targetType == "StandGuard")
            {
                this.cursorHighlightTargetObjects = false;
                if (this.gc.tileInfo.PossibleToWalk((Agent)this.mainGUI.targetObject, myPos))
                {
                    this.cursorHighlight = true;
                    this.cursorHighlightTargetAnywhere = true;
                    this.mainGUI.agent.targetImage.tr.localScale = Vector3.one;
                    if (pressedButton)
                    {
                        Agent agent3 = (Agent)this.mainGUI.targetObject;
                        agent3.agentInteractions.GoHere(agent3, this.mainGUI.agent, myPos);
                        this.gc.audioHandler.Play(agent3, "AgentOK");
                        this.HideTarget();
                        return;
                    }
                }
                else
                {
                    this.cursorHighlight = false;
                    this.cursorHighlightTargetAnywhere = false;
                }
            }
        }
    }

    /// <summary>
    /// Finds the item's index in the database by reference and opens buttons for that index, placed
    /// at the item's own slotNum. Nothing happens if the item is not in the list.
    /// </summary>
    public void ShowItemButtons(InvItem myItem)
    {
        for (int i = 0; i < this.database.InvItemList.Count; i++)
        {
            if (myItem == this.database.InvItemList[i])
            {
                this.ShowItemButtons(i, myItem.slotNum);
                break;
            }
        }
    }

    public void ShowItemButtons(int slotNum)
    {
        this.ShowItemButtons(slotNum, slotNum);
    }

    /// <summary>
    /// Fills the item-button panel. Child 0 is always shown and child 1 is the kind-specific
    /// button: equip or unequip, use, or no-use. Children 2 to 4 are Drop, Throw and Combine.
    /// ItemButtonList[i] records the action for child i + 1, so an unequipped weapon gives
    /// EquipWeapon, Drop, Throw, Combine. The panel sits on Slots[sortedSlotNum] and focus goes to
    /// child 1.
    /// </summary>
    public void ShowItemButtons(int slotNum, int sortedSlotNum)
    {
        int num = 1;
        this.itemButtonSlot = slotNum;
        this.itemButtons.SetActive(true);
        this.mainGUI.openedItemButtons = true;
        base.StartCoroutine(this.mainGUI.ShowInterfaceAnim("ItemButtons"));
        this.itemButtons.transform.GetChild(0).gameObject.SetActive(true);
        InvItem invItem = this.database.InvItemList[slotNum];
        if (invItem.isWeapon)
        {
            this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
            if (!invItem.equipped)
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Equip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "EquipWeapon";
            }
            else
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Unequip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "UnequipWeapon";
            }
            this.ItemButtonList[num - 1].slotNum = slotNum;
            num++;
        }
        else if (invItem.isArmor)
        {
            this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
            if (!invItem.equipped)
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Equip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "EquipArmor";
            }
            else
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Unequip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "UnequipArmor";
            }
            this.ItemButtonList[num - 1].slotNum = slotNum;
            num++;
        }
        else if (invItem.isArmorHead)
        {
            this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
            if (!invItem.equipped)
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Equip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "EquipArmorHead";
            }
            else
            {
                this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Unequip", "Interface");
                this.ItemButtonList[num - 1].buttonName = "UnequipArmorHead";
            }
            this.ItemButtonList[num - 1].slotNum = slotNum;
            num++;
        }
        else if (invItem.itemType == "Consumable" || invItem.Categories.Contains("Usable") || invItem.itemType == "Food")
        {
            this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
            this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Use", "Interface");
            this.ItemButtonList[num - 1].buttonName = "Use";
            this.ItemButtonList[num - 1].slotNum = slotNum;
            num++;
        }
        else
        {
            this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
            this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("NoUse", "Interface");
            this.ItemButtonList[num - 1].buttonName = "NoUse";
            this.ItemButtonList[num - 1].slotNum = slotNum;
            num++;
        }
        this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
        this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Drop", "Interface");
        this.ItemButtonList[num - 1].buttonName = "Drop";
        this.ItemButtonList[num - 1].slotNum = slotNum;
        num++;
        this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
        this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Throw", "Interface");
        this.ItemButtonList[num - 1].buttonName = "Throw";
        this.ItemButtonList[num - 1].slotNum = slotNum;
        num++;
        this.itemButtons.transform.GetChild(num).gameObject.SetActive(true);
        this.itemButtons.transform.GetChild(num).gameObject.transform.GetChild(0).GetComponent<Text>().text = this.gc.nameDB.GetName("Combine", "Interface");
        this.ItemButtonList[num - 1].buttonName = "Combine";
        this.ItemButtonList[num - 1].slotNum = slotNum;

        Vector3 position = new Vector3(this.Slots[sortedSlotNum].transform.position.x, this.Slots[sortedSlotNum].transform.position.y, this.Slots[sortedSlotNum].transform.position.z);
        this.itemButtons.transform.position = position;
        this.mainGUI.curSelected = this.itemButtons.transform.GetChild(1).GetComponent<Selectable>();
    }

    /// <summary>
    /// Closes the item-button panel. Before the level finishes loading, every child is switched off
    /// at once. Afterwards a hide animation runs, once per justClosedItemButtons flag. Focus goes
    /// back to the last selected slot, and any error doing that is ignored.
    /// </summary>
    public void HideItemButtons()
    {
        this.mainGUI.openedItemButtons = false;
        if (!this.gc.loadComplete)
        {
            IEnumerator enumerator = this.itemButtons.transform.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    object obj = enumerator.Current;
                    ((Transform)obj).gameObject.SetActive(false);
                }
            }
            finally
            {
                IDisposable disposable;
                if ((disposable = (enumerator as IDisposable)) != null)
                {
                    disposable.Dispose();
                }
            }
            this.itemButtons.SetActive(false);
        }
        else if (!this.mainGUI.justClosedItemButtons)
        {
            this.mainGUI.justClosedItemButtons = true;
            base.StartCoroutine(this.mainGUI.HideInterfaceAnim("ItemButtons"));
        }
        // The first three entries get fresh ItemButton objects, clearing their stored action.
        for (int i = 0; i < 3; i++)
        {
            this.ItemButtonList[i] = new ItemButton();
        }
        try
        {
            this.mainGUI.curSelected = this.mainGUI.lastSelectedSlot;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Runs the action stored for a 1-based button number on the item at its stored slot. Throw
    /// takes the item from the last selected slot, closes the inventory and places the target
    /// marker 2 units ahead. A failed move off the toolbar plays the full-inventory response. The
    /// panel is then closed. On gamepad without pause-on-menus justPressedInteract is set.
    /// </summary>
    public void PressedItemButton(int buttonNum)
    {
        ItemButton itemButton = this.ItemButtonList[buttonNum - 1];
        InvItem invItem = this.database.InvItemList[itemButton.slotNum];
        int slotNum = itemButton.slotNum;
        if (itemButton.buttonName == "EquipWeapon")
        {
            this.database.EquipWeapon(invItem);
            if (itemButton.slotNum < this.database.playerInvSlots &&
                (invItem.itemType != "WeaponProjectile" || !this.mainGUI.agent.statusEffects.hasTrait("CantUseGuns")) &&
                (!this.mainGUI.agent.statusEffects.hasTrait("CantUseWeapons") || invItem.Categories.Contains("NonViolent")) &&
                (!this.mainGUI.agent.statusEffects.hasTrait("CantUseWeapons2") && !this.mainGUI.agent.statusEffects.hasTrait("CantAttack")))
            {
            }
        }
        else if (itemButton.buttonName == "UnequipWeapon")
        {
            this.database.UnequipWeapon();
        }
        else if (itemButton.buttonName == "EquipArmor")
        {
            this.database.EquipArmor(invItem);
        }
        else if (itemButton.buttonName == "UnequipArmor")
        {
            this.database.UnequipArmor();
        }
        else if (itemButton.buttonName == "EquipArmorHead")
        {
            this.database.EquipArmorHead(invItem);
        }
        else if (itemButton.buttonName == "UnequipArmorHead")
        {
            this.database.UnequipArmorHead();
        }
        else if (itemButton.buttonName == "Use")
        {
            invItem.UseItem();
        }
        else if (itemButton.buttonName == "Drop")
        {
            this.database.DropItem(itemButton.slotNum);
        }
        else if (itemButton.buttonName == "Throw")
        {
            this.gc.audioHandler.Play(this.mainGUI.agent, "HideInterface");
            this.thrownItem = this.mainGUI.lastSelectedSlot.GetComponent<InvSlot>().item;
            this.mainGUI.HideInventory();
            this.mainGUI.agent.target.tr.position = new Vector3(this.mainGUI.agent.tr.position.x, this.mainGUI.agent.tr.position.y, this.mainGUI.agent.target.tr.position.z);
            this.mainGUI.agent.target.tr.rotation = Quaternion.Euler(0f, 0f, this.mainGUI.agent.tr.eulerAngles.z - 90f);
            this.mainGUI.agent.target.movement.MoveForwardTransform(2f);
        }
        else if (itemButton.buttonName == "Combine")
        {
            this.CombineItem(invItem, slotNum);
        }
        else if (itemButton.buttonName == "RemoveFromToolbar" && !this.database.MoveItemFromToolbar(itemButton.slotNum))
        {
            this.database.PlayerFullResponse(this.mainGUI.agent);
        }
        this.HideItemButtons();
        if (this.mainGUI.agent.controllerType != "Keyboard" && !this.gc.pauseOnMenus)
        {
            this.mainGUI.invInterface.justPressedInteract = true;
        }
    }

    /// <summary>
    /// Starts a combine drag. A stackable item that is not a weapon or armour is dragged as a new
    /// one-count copy, which shares the original's contents list object. Anything else is dragged
    /// as itself. ShowDraggedItem still requires the agent to hold an item of that name.
    /// </summary>
    public void CombineItem(InvItem myItem, int mySlotNum)
    {
        this.HideTooltip();
        if (myItem.itemType != "WeaponProjectile" && myItem.itemType != "WeaponMelee" && !myItem.isArmor && !myItem.isArmorHead && myItem.stackable)
        {
            InvItem invItem = new InvItem();
            invItem.invItemName = myItem.invItemName;
            invItem.invItemCount = 1;
            invItem.contents = myItem.contents;
            invItem.SetupDetails(true);
            this.ShowDraggedItem(invItem);
            return;
        }
        this.ShowDraggedItem(myItem);
        if (InvSlot.autoSort)
        {
            for (int i = 0; i < this.database.InvItemList.Count; i++)
            {
                if (myItem == this.database.InvItemList[i])
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Copies the first database item with the given ID into the first entry of Items whose name is
    /// null. Nothing changes if there is no match or no free entry.
    /// </summary>
    public void AddItem(int id)
    {
        for (int i = 0; i < this.database.InvItemList.Count; i++)
        {
            if (this.database.InvItemList[i].invItemID == id)
            {
                InvItem item = this.database.InvItemList[i];
                this.AddItemAtEmptySlot(item);
                break;
            }
        }
    }

    private void AddItemAtEmptySlot(InvItem item)
    {
        for (int i = 0; i < this.Items.Count; i++)
        {
            if (this.Items[i].invItemName == null)
            {
                this.Items[i] = item;
                break;
            }
        }
    }

    /// <summary>
    /// Keyboard click-to-drop for a drag: the name and a copy of the contents are saved first,
    /// because putting the item back ends the drag and clears draggedInvItem. The item is put back,
    /// then found again by name, or by name and contents, and dropped from the database. If it
    /// could not be found, for example because it was already dropped, nothing more is dropped.
    /// </summary>
    public void ThrowDraggedItem()
    {
        if (this.gc.playerControl.mouseButtonDown(0) && this.mainGUI.agent.controllerType == "Keyboard")
        {
            string invItemName = this.draggedInvItem.invItemName;
            List<string> list = new List<string>();
            for (int i = 0; i < this.draggedInvItem.contents.Count; i++)
            {
                list.Add(this.draggedInvItem.contents[i]);
            }
            // The SelectItem and TakeMoney sound names are added to the audio handler's
            // preventPlaying list before the put-back.
            this.gc.audioHandler.preventPlaying.Add("SelectItem");
            this.gc.audioHandler.preventPlaying.Add("TakeMoney");
            this.PutDraggedItemBack();
            InvItem invItem = this.database.FindItem(invItemName);
            if (list.Count > 0)
            {
                invItem = this.database.FindItem(invItemName, list);
            }
            if (invItem != null)
            {
                this.database.DropItem(invItem);
            }
            this.HideCursorText();
            this.HideDraggedItem();
            this.justThrewItem = true;
        }
    }

    /// <summary>
    /// Keyboard right-click handling. It returns true and sets preventRightClicks when it cancels a
    /// drag, after resetting the item's autoSortToolbarSlot to -1, or ends targeting. It returns
    /// false without acting while any quest sheet is open or time is paused.
    /// </summary>
    public bool RightClickInvInterface()
    {
        bool result = true;
        if (this.gc.mainGUI.openedQuestSheet || Time.timeScale == 0f)
        {
            result = false;
        }
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            if (this.gc.mainGUI2.openedQuestSheet)
            {
                result = false;
            }
            if (this.gc.fourPlayerMode)
            {
                if (this.gc.mainGUI3.openedQuestSheet)
                {
                    result = false;
                }
                if (this.gc.mainGUI4.openedQuestSheet)
                {
                    result = false;
                }
            }
        }
        if (result)
        {
            if (this.gc.playerControl.mouseButtonDown(1) && this.mainGUI.agent.controllerType == "Keyboard" && this.draggedItem.activeSelf)
            {
                if (this.draggedInvItem != null)
                {
                    this.draggedInvItem.autoSortToolbarSlot = -1;
                }
                this.PutDraggedItemBack();
                this.preventRightClicks = true;
                return true;
            }
            if (this.gc.playerControl.mouseButtonDown(1) && this.mainGUI.agent.controllerType == "Keyboard" && this.mainGUI.showingTarget)
            {
                this.gc.audioHandler.Play(this.mainGUI.agent, "BeginCombine");
                this.HideTarget();
                this.preventRightClicks = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the second GUI exists and its quest sheet was opened by anyone other than the
    /// primary player.
    /// </summary>
    public bool onPlayer2QuestSheet()
    {
        if (this.gc.mainGUI2 != null)
        {
            if (this.gc.mainGUI2.openedQuestSheet && this.gc.mainGUI2.questSheetScript.openedByPlayer != this.gc.playerAgent)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Waits one frame, then hides the tooltip if the database entry at the slot's number has
    /// become empty.
    /// </summary>
    public IEnumerator SwitchTooltip(InvSlot slot)
    {
        yield return null;
        if (this.database.InvItemList[slot.slotNumber].invItemName == null)
        {
            this.HideTooltip();
        }
        yield break;
    }

    /// <summary>
    /// Chooses which tooltip to show and where. Single-player gamepad chest and NPC-chest slots use
    /// the world-space tooltip, reparented to the open chest at scale 1.1, and park the screen
    /// tooltip at y -1044; otherwise the world-space one is parked there. The gamepad target y is
    /// then stored for TooltipUpdate to ease towards, and is applied at once only before loading
    /// finishes or for the Immediate yPos values.
    /// </summary>
    public void SetTooltipPosition(string yPos, string overUnder)
    {
        GameObject gameObject = this.tooltip;
        bool flag = false;
        int num = -1000;
        int num2 = -157;
        int num3 = 223;
        int num4 = 70;
        float num5 = 1f;
        // These values are the ones in use: park y -1044, high y -112 for the world-space tooltip,
        // four-player x 191 for players 2 and 4, four-player high y 28, and scale 1.1.
        num = -1044;
        num2 = -112;
        num3 = 191;
        num4 = 28;
        num5 = 1.1f;
        if (this.tooltipInvslot != null && this.mainGUI.agent.controllerType != "Keyboard" && !this.gc.coopMode && !this.gc.fourPlayerMode && (this.tooltipInvslot.slotType == "Chest" || this.tooltipInvslot.slotType == "NPCChest") && (this.worldSpaceGUI.openedChest || this.worldSpaceGUI.openedNPCChest))
        {
            gameObject = this.tooltipWorldSpace;
            if (this.tooltipInvslot.slotType == "Chest")
            {
                this.tooltipWorldSpace.transform.SetParent(this.tooltipParentChest);
            }
            else if (this.tooltipInvslot.slotType == "NPCChest")
            {
                this.tooltipWorldSpace.transform.SetParent(this.tooltipParentNPCChest);
            }
            if (this.tooltipWorldSpace.transform.localScale.x != num5)
            {
                this.tooltipWorldSpace.transform.localScale = new Vector3(num5, num5, 1f);
            }
            this.tooltipYPos = (float)num;
            this.tooltip.transform.localPosition = new Vector3(this.tooltip.transform.localPosition.x, (float)num, this.tooltip.transform.localPosition.z);
            flag = true;
        }
        if (!flag)
        {
            this.tooltipWorldSpaceYPos = (float)num;
            if (this.tooltipWorldSpace != null)
            {
                this.tooltipWorldSpace.transform.localPosition = new Vector3(this.tooltipWorldSpace.transform.localPosition.x, (float)num, this.tooltipWorldSpace.transform.localPosition.z);
            }
        }
        if (gameObject.transform.localScale.x != num5)
        {
            gameObject.transform.localScale = new Vector3(num5, num5, 1f);
        }
        if (this.mainGUI.agent.controllerTypeSpecific != "Keyboard")
        {
            int num6 = 0;
            // Low places the gamepad tooltip at the park height. In four-player mode it is x -547
            // for players 1 and 3, x 191 for players 2 and 4, and y 562 for players 1 and 2.
            if (yPos == "Low" || yPos == "LowImmediate")
            {
                if (!this.gc.fourPlayerMode)
                {
                    num6 = num;
                }
                else
                {
                    num6 = num;
                    if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 3)
                    {
                        gameObject.transform.localPosition = new Vector2(-547f, gameObject.transform.localPosition.y);
                    }
                    else
                    {
                        gameObject.transform.localPosition = new Vector2((float)num3, gameObject.transform.localPosition.y);
                    }
                    if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 2)
                    {
                        num6 = 562;
                    }
                    else if (this.mainGUI.agent.isPlayer == 3 || this.mainGUI.agent.isPlayer == 4)
                    {
                        num6 = num;
                    }
                }
            }
            else if (!this.gc.fourPlayerMode)
            {
                if (flag)
                {
                    if (this.mainGUI.agent.isPlayer == 2)
                    {
                        num6 = num2;
                    }
                    else
                    {
                        num6 = num2;
                    }
                }
                else if (this.mainGUI.agent.isPlayer == 2)
                {
                    num6 = -157;
                }
                else
                {
                    num6 = -157;
                }
            }
            else
            {
                if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 3)
                {
                    gameObject.transform.localPosition = new Vector2(-547f, gameObject.transform.localPosition.y);
                }
                else
                {
                    gameObject.transform.localPosition = new Vector2((float)num3, gameObject.transform.localPosition.y);
                }
                if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 2)
                {
                    num6 = num4;
                }
                else if (this.mainGUI.agent.isPlayer == 3 || this.mainGUI.agent.isPlayer == 4)
                {
                    num6 = -523;
                }
            }
            // Only player 1's screen tooltip is reparented: under the inventory for Under, using
            // the masked parent while a chest is open in single-player, and over it otherwise.
            if (overUnder == "Under" && gameObject == this.tooltip && this.mainGUI.agent.isPlayer == 1)
            {
                if (!this.gc.coopMode && !this.gc.fourPlayerMode && (this.mainGUI.agent.worldSpaceGUI.openedChest || this.mainGUI.agent.worldSpaceGUI.openedNPCChest))
                {
                    this.tooltip.transform.SetParent(this.tooltipParentUnderMask);
                }
                else
                {
                    this.tooltip.transform.SetParent(this.tooltipParentUnder);
                }
            }
            else if (gameObject == this.tooltip && this.mainGUI.agent.isPlayer == 1)
            {
                this.tooltip.transform.SetParent(this.tooltipParentOver);
            }
            if (!this.gc.loadComplete || yPos == "LowImmediate" || yPos == "HighImmediate")
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, (float)num6, gameObject.transform.localPosition.z);
            }
            // The stored target feeds the Lerp in TooltipUpdate, so the tooltip slides there over
            // the next frames unless it was snapped above.
            if (gameObject == this.tooltip)
            {
                this.tooltipYPos = (float)num6;
                return;
            }
            this.tooltipWorldSpaceYPos = (float)num6;
        }
    }

    /// <summary>
    /// Snaps the dragged image onto the first slot whose overSlot is set, leaving it in place when
    /// none is.
    /// </summary>
    public void SetDraggedItemPos()
    {
        for (int i = 0; i < this.Slots.Count; i++)
        {
            if (this.Slots[i].overSlot)
            {
                this.draggedItem.transform.position = this.Slots[i].tr.position;
                return;
            }
        }
    }

    /// <summary>
    /// Records where the selection box should show this frame. In single-player, non-inventory slot
    /// types such as chests use the world-space box; all others use the main box, which is not
    /// moved for character-select slots with a keyboard. UpdateInvInterface clears both flags at
    /// the end of each run, so this must be called again every frame for the box to stay.
    /// </summary>
    public void OnSelectionBox(string slotType, Vector3 pos)
    {
        if (!this.mainGUI.noInterfaceControl)
        {
            if (!this.gc.coopMode && !this.gc.fourPlayerMode && slotType != "Player" && slotType != "Toolbar" && slotType != "QuestItem" && slotType != "CharacterSelect" && slotType != "UseOn")
            {
                this.onSelectionBoxWorldSpace = true;
                this.selectionBoxWorldSpaceTr.position = pos;
                return;
            }
            this.onSelectionBoxMain = true;
            if (slotType != "CharacterSelect" || this.mainGUI.agent.controllerType != "Keyboard")
            {
                this.selectionBoxMainTr.position = pos;
                return;
            }
        }
        else
        {
            this.onSelectionBoxMain = false;
            this.onSelectionBoxWorldSpace = false;
        }
    }

    /// <summary>
    /// Runs while the inventory is open and checks the menu, quest, inventory and stats buttons
    /// each frame. They act only while time is paused: the inventory closes, and the quest or stats
    /// button then opens its sheet.
    /// </summary>
    public IEnumerator inventoryCoroutine()
    {
        bool value = false;
        if (this.mainGUI.openedInventory)
        {
            value = true;
        }
        while (value)
        {
            if (Input.GetButtonDown("Menu") || this.gc.playerControl.pressButtonDown(this.gc.playerControl.menuJStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent) || this.gc.playerControl.pressButtonDown(this.gc.playerControl.questsStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent) || this.gc.playerControl.pressButtonDown(this.gc.playerControl.inventoryStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent) || this.gc.playerControl.pressButtonDown(this.gc.playerControl.statsStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent))
            {
                if (Time.timeScale == 0f)
                {
                    this.mainGUI.HideInventory();
                    if (this.gc.playerControl.pressButtonDown(this.gc.playerControl.questsStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent))
                    {
                        this.mainGUI.ShowQuestSheet(null);
                    }
                    if (this.gc.playerControl.pressButtonDown(this.gc.playerControl.statsStr[this.mainGUI.agent.isPlayer - 1], this.mainGUI.agent))
                    {
                        this.mainGUI.ShowCharacterSheet();
                    }
                }
            }
            yield return null;
            value = false;
            if (this.mainGUI.openedInventory)
            {
                value = true;
            }
        }
        yield break;
    }

    /// <summary>
    /// Per-frame interface work, run from LateUpdate. It moves the dragged item and places the
    /// cursor label, updates the chest take-all button and drops a target that is too far away. It
    /// also feeds keyboard targeting, turns selection boxes on or off, and offers the drop label
    /// when a drag is over no slot. At the end it clears the per-frame flags.
    /// </summary>
    public void UpdateInvInterface()
    {
        if (this.draggedItem.activeSelf)
        {
            // A keyboard drag follows the mouse, and a gamepad drag snaps to the slot under
            // selection. The backdrop hides while the world-space GUI reports the pointer over an
            // interface.
            if (this.mainGUI.agent.controllerType == "Keyboard")
            {
                this.mousePosition = Input.mousePosition;
                Vector3 position = new Vector3(this.mousePosition.x, this.mousePosition.y, -1f);
                this.draggedItem.transform.position = position;
            }
            else
            {
                this.SetDraggedItemPos();
            }
            if (this.worldSpaceGUI.overInterface)
            {
                this.invBackground.SetActive(false);
            }
            else
            {
                this.invBackground.SetActive(true);
            }
        }
        // While the target label shows, the second background is sized to it: half its width plus
        // 50, 40.5 high, 25 units to its left at y 48.
        if (this.cursorTextCanvas3.enabled)
        {
            this.cursorTextBackgroundCanvas2.enabled = true;
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.cursorTextRect3);
            this.cursorTextBackgroundRect2.localPosition = new Vector2(this.cursorTextRect3.localPosition.x - 25f, 48f);
            float width = this.cursorTextRect3.rect.width;
            float num = 40.5f;
            this.cursorTextBackgroundRect2.sizeDelta = new Vector2(width * 0.5f + 50f, num);
        }
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            if (this.gc.mainGUI2.openedQuestSheet && this.gc.mainGUI2.questSheetScript.openedByPlayer == this.gc.playerAgent2)
            {
                flag = true;
            }
            if (this.gc.fourPlayerMode)
            {
                if (this.gc.mainGUI3.openedQuestSheet && this.gc.mainGUI3.questSheetScript.openedByPlayer == this.gc.playerAgent3)
                {
                    flag2 = true;
                }
                if (this.gc.mainGUI4.openedQuestSheet && this.gc.mainGUI4.questSheetScript.openedByPlayer == this.gc.playerAgent4)
                {
                    flag3 = true;
                }
            }
        }
        if (this.cursorTextCanvas.enabled || this.mainGUI.showingTarget || flag || flag2 || flag3)
        {
            // Gamepad labels, or labels during another player's quest sheet, follow the interface
            // target while a quest sheet is open. Otherwise they follow the screen point of the
            // target marker, and errors there are ignored. Keyboard labels follow the mouse.
            if (this.mainGUI.agent.controllerType != "Keyboard" || flag || flag2 || flag3)
            {
                bool flag5 = false;
                if (this.gc.mainGUI.openedQuestSheet && this.interfaceTarget != null)
                {
                    this.mousePosition = this.interfaceTarget.transform.position;
                    flag5 = true;
                }
                else if (this.gc.coopMode || this.gc.fourPlayerMode)
                {
                    if (this.gc.mainGUI2.openedQuestSheet && this.interfaceTarget != null)
                    {
                        this.mousePosition = this.interfaceTarget.transform.position;
                        flag5 = true;
                    }
                    else if (this.gc.fourPlayerMode && (this.gc.mainGUI3.openedQuestSheet || this.gc.mainGUI4.openedQuestSheet) && this.interfaceTarget != null)
                    {
                        this.mousePosition = this.interfaceTarget.transform.position;
                        flag5 = true;
                    }
                }
                if (!flag5)
                {
                    try
                    {
                        this.mousePosition = this.mainGUI.agent.agentCamera.originalCamera.WorldToScreenPoint(this.mainGUI.agent.targetImage.tr.position);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                this.mousePosition = Input.mousePosition;
            }
            float width2 = this.cursorTextRect.rect.width;
            float num2 = (float)Screen.width;
            float x;
            // The label is kept on screen against a 1920-wide reference. With a 1920-wide screen
            // and a 640-wide label it is clamped once the mouse passes x 1536, to x = 1920 - 320 -
            // 20 = 1580. Before the first activation it is never clamped.
            if (this.mousePosition.x / (float)Screen.width + width2 / 3200f <= 1f || !this.cursorTextActivatedOnce)
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    x = this.mousePosition.x + 25f;
                }
                else
                {
                    x = this.mousePosition.x;
                }
            }
            else
            {
                x = (float)Screen.width - width2 / 2f * (num2 / 1920f) - 20f;
            }
            float y;
            if ((double)(this.mousePosition.y / (float)Screen.height) <= 0.05)
            {
                y = this.mousePosition.y;
            }
            else
            {
                y = this.mousePosition.y;
            }
            this.cursorTextActivatedOnce = true;
            // The holder is placed at z 15 and drawn with sorting order 7.
            this.cursorTextHolder.position = new Vector3(x, y, 15f);
            this.cursorTextHolderCanvas.sortingOrder = 7;
        }
        this.justOpenedChest = false;
        // The take-all button reads Close when every chest entry has a null name, and TakeAll
        // otherwise. The keyboard version adds a yellow "(E)", and takeAllClose records which one
        // is shown.
        if (this.worldSpaceGUI.openedChest && this.chestDatabase != null)
        {
            bool flag6 = true;
            foreach (InvItem invItem in this.chestDatabase.InvItemList)
            {
                if (invItem.invItemName != null)
                {
                    flag6 = false;
                }
            }
            if (flag6)
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    this.worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = 
                        this.gc.nameDB.GetName("Close", "Interface") + " <color=yellow>(E)</color>";
                }
                else
                {
                    this.worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text = 
                        this.gc.nameDB.GetName("Close", "Interface");
                }
                this.worldSpaceGUI.takeAllClose = true;
            }
            else
            {
                if (this.mainGUI.agent.controllerType == "Keyboard")
                {
                    this.worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text =
                        this.gc.nameDB.GetName("TakeAll", "Interface") + " <color=yellow>(E)</color>";
                }
                else
                {
                    this.worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>().text =
                        this.gc.nameDB.GetName("TakeAll", "Interface");
                }
                this.worldSpaceGUI.takeAllClose = false;
            }
        }
        // A transparent inventory drops to 10% opacity and closes any open item-button panel.
        if (this.transparentInventory)
        {
            this.canvasGroup.alpha = 0.1f;
            if (this.mainGUI.openedItemButtons)
            {
                this.HideItemButtons();
            }
        }
        // An object or agent target more than 8 units from the player ends targeting.
        if (this.mainGUI.targetObject != null)
        {
            float num3 = Vector2.Distance(this.mainGUI.agent.tr.position, this.mainGUI.targetObject.tr.position);
            if ((this.mainGUI.targetObject.playfieldObjectType == "ObjectReal" && num3 > 8f) || (this.mainGUI.targetObject.playfieldObjectType == "Agent" && num3 > 8f))
            {
                this.HideTarget();
            }
        }
        // Keyboard targeting is checked every frame at the mouse's world position. pressedButton
        // is true on the frame the left button goes down.
        if (this.mainGUI.agent.controllerType == "Keyboard")
        {
            bool pressedButton = false;
            if (this.gc.playerControl.mouseButtonDown(0))
            {
                pressedButton = true;
            }
            this.TargetAnywhere(this.mainGUI.agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition), pressedButton);
        }
        if (this.mainGUI.agent.controllerType != "Keyboard")
        {
            this.SetDraggedItemPos();
        }
        // The main selection box shows when early loading is done, a slot asked for it this frame
        // and no interface animations are running. A gamepad must also not be dragging. The game
        // must not be over outside HomeBase, unless character select is open. No restart or
        // character creation may be under way.
        if (this.gc.loadCompleteEarly && this.onSelectionBoxMain && this.mainGUI.interfaceAnimsPlaying == 0 && (this.mainGUI.agent.controllerType == "Keyboard" || this.draggedInvItem == null) && ((!this.gc.mainGUI.questNotification.gameIsOver && !(this.gc.levelType == "HomeBase")) || this.gc.mainGUI.characterSelectScript.canvas.enabled) && !this.gc.loadLevel.restartingGame && !this.gc.mainGUI.openedCharacterCreation)
        {
            this.selectionBoxMainCanvas.enabled = true;
            this.selectionBoxMainAnimator.enabled = true;
        }
        else
        {
            this.selectionBoxMainCanvas.enabled = false;
            this.selectionBoxMainAnimator.enabled = false;
        }
        if (this.onSelectionBoxWorldSpace && this.mainGUI.interfaceAnimsPlaying == 0)
        {
            this.selectionBoxWorldSpaceCanvas.enabled = true;
            // The world-space box animation restarts only when it is not already in its
            // SelectionBoxP1 state, so it is not reset every frame.
            if (!this.selectionBoxWorldSpaceAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1"))
            {
                this.selectionBoxWorldSpaceAnimator.Play("SelectionBoxP1", -1, 0f);
            }
            this.selectionBoxWorldSpaceAnimator.enabled = true;
        }
        else
        {
            this.selectionBoxWorldSpaceCanvas.enabled = false;
            this.selectionBoxWorldSpaceAnimator.enabled = false;
        }
        // In co-op and four-player modes both boxes stay hidden while the relevant players have
        // interface animations running and a quest sheet or character select is open.
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            if ((this.gc.playerAgent.mainGUI.interfaceAnimsPlaying > 0 || this.gc.playerAgent2.mainGUI.interfaceAnimsPlaying > 0) && (this.mainGUI.questSheetScript.canvasEnabled || this.gc.mainGUI.characterSelectScript.canvas.enabled))
            {
                this.selectionBoxMainCanvas.enabled = false;
                this.selectionBoxMainAnimator.enabled = false;
                this.selectionBoxWorldSpaceCanvas.enabled = false;
                this.selectionBoxWorldSpaceAnimator.enabled = false;
            }
            else if (this.gc.fourPlayerMode && (this.gc.playerAgent.mainGUI.interfaceAnimsPlaying > 0 || this.gc.playerAgent2.mainGUI.interfaceAnimsPlaying > 0 || this.gc.playerAgent3.mainGUI.interfaceAnimsPlaying > 0 || this.gc.playerAgent4.mainGUI.interfaceAnimsPlaying > 0) && (this.mainGUI.questSheetScript.canvasEnabled || this.gc.mainGUI.characterSelectScript.canvas.enabled))
            {
                this.selectionBoxMainCanvas.enabled = false;
                this.selectionBoxMainAnimator.enabled = false;
                this.selectionBoxWorldSpaceCanvas.enabled = false;
                this.selectionBoxWorldSpaceAnimator.enabled = false;
            }
        }
        // While dragging over no slot, the label reads Drop next to the mouse, and a left click
        // goes to ThrowDraggedItem, which acts only for a keyboard.
        if (this.draggedInvItem != null)
        {
            bool flag8 = false;
            foreach (InvSlot invSlot in this.Slots)
            {
                if (invSlot.overSlot)
                {
                    flag8 = true;
                    break;
                }
            }
            if (!flag8)
            {
                this.ShowCursorText(this.gc.nameDB.GetName("Drop", "Interface"));
                this.cursorTextHolder.position = new Vector3(this.mousePosition.x + 25f, this.mousePosition.y, 15f);
                if (this.gc.playerControl.mouseButtonDown(0))
                {
                    this.ThrowDraggedItem();
                }
            }
            else
            {
                this.HideCursorText();
            }
        }
        if (!this.mainGUI.openedCharacterSelect)
        {
            this.selectionBoxCharSelectCanvas.enabled = false;
            this.selectionBoxCharSelectAnimator.enabled = false;
        }
        // These flags last one frame. Slots set them again through OnSelectionBox before the next
        // run.
        this.onSelectionBoxMain = false;
        this.onSelectionBoxWorldSpace = false;
        this.justClosedMainMenu = false;
    }

    /// <summary>
    /// Moves the enabled tooltip. num identifies which player opened this GUI's quest sheet, or 0
    /// for none. A keyboard tooltip follows the mouse with its pivot flipped past 85% of the width
    /// or 50% of the height. Other cases snap next to the interface target while a quest sheet is
    /// open, or ease towards the stored target positions.
    /// </summary>
    public void TooltipUpdate()
    {
        if (this.tooltipCanvas.enabled)
        {
            int num = 0;
            if (this.mainGUI.questSheetScript.openedByPlayer != null)
            {
                if (this.mainGUI.questSheetScript.openedByPlayer == this.gc.playerAgent)
                {
                    num = 1;
                }
                else if ((this.gc.coopMode || this.gc.fourPlayerMode) && this.mainGUI.questSheetScript.openedByPlayer == this.gc.playerAgent2)
                {
                    num = 2;
                }
                else if (this.gc.fourPlayerMode && this.mainGUI.questSheetScript.openedByPlayer == this.gc.playerAgent3)
                {
                    num = 3;
                }
                else if (this.gc.fourPlayerMode && this.mainGUI.questSheetScript.openedByPlayer == this.gc.playerAgent4)
                {
                    num = 4;
                }
            }
            if (this.mainGUI.agent.controllerType == "Keyboard" && num != 2)
            {
                this.mousePosition = Input.mousePosition;
                float x;
                int num2;
                if (this.mousePosition.x / (float)Screen.width <= 0.85f)
                {
                    x = this.mousePosition.x + 15f;
                    num2 = 0;
                }
                else
                {
                    x = this.mousePosition.x - 15f;
                    num2 = 1;
                }
                float y;
                int num3;
                if ((double)(this.mousePosition.y / (float)Screen.height) <= 0.5)
                {
                    y = this.mousePosition.y;
                    num3 = 0;
                }
                else
                {
                    y = this.mousePosition.y;
                    num3 = 1;
                }
                this.tooltipRect.pivot = new Vector2((float)num2, (float)num3);
                this.tooltip.transform.position = new Vector3(x, y, 30f);
                return;
            }
            int num4 = 223;
            num4 = 191;
            this.tooltipRect.pivot = Vector2.zero;
            // With a quest sheet open and time paused, or in multiplayer, the primary player's
            // tooltip goes 20 units right of the interface target. For player 1 the pivot flips
            // past 85% of the screen width or 35% of its height.
            if (num != 0 && (Time.timeScale == 0f || this.gc.multiplayerMode))
            {
                if (num == 1 && this.mainGUI.agent.isPlayer == 1)
                {
                    this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(this.interfaceTarget.tr.position.x + 20f, this.interfaceTarget.tr.position.y, this.interfaceTarget.tr.position.z);
                }
                else if (num == 2)
                {
                    this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(this.interfaceTarget.tr.position.x + 20f, this.interfaceTarget.tr.position.y, this.interfaceTarget.tr.position.z);
                }
                else if (num == 3)
                {
                    this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(this.interfaceTarget.tr.position.x + 20f, this.interfaceTarget.tr.position.y, this.interfaceTarget.tr.position.z);
                }
                else if (num == 4)
                {
                    this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3(this.interfaceTarget.tr.position.x + 20f, this.interfaceTarget.tr.position.y, this.interfaceTarget.tr.position.z);
                }
                if (this.mainGUI.agent.isPlayer == 1)
                {
                    int num5;
                    if (this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.x / (float)Screen.width <= 0.85f)
                    {
                        num5 = 0;
                    }
                    else
                    {
                        num5 = 1;
                    }
                    int num6;
                    if (this.gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.y / (float)Screen.height <= 0.35f)
                    {
                        num6 = 0;
                    }
                    else
                    {
                        num6 = 1;
                    }
                    this.tooltipRect.pivot = new Vector2((float)num5, (float)num6);
                    return;
                }
            }
            else if (this.mainGUI.agent.isPlayer == 1)
            {
                bool flag = false;
                if (this.mainGUI.curSelected != null && this.mainGUI.curSelected.name == "TakeAllButton")
                {
                    flag = true;
                }
                // Player 1's tooltip moves only when a slot tooltip exists or TakeAll is selected,
                // and no object buttons are open. The time condition reduces to gamepad with time
                // running.
                if ((this.tooltipInvslot != null || flag) && !this.worldSpaceGUI.openedObjectButtons)
                {
                    float num7 = -911f;
                    num7 = -928f;
                    if (this.gc.fourPlayerMode)
                    {
                        if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 3)
                        {
                            num7 = -547f;
                        }
                        else
                        {
                            num7 = (float)num4;
                        }
                    }
                    if ((this.mainGUI.agent.controllerType != "Keyboard" || Time.timeScale == 0f) && Time.timeScale != 0f)
                    {
                        // The Lerp factor 0.2 × deltaTime × 60 / timeScale keeps the easing steady
                        // when time slows. At 60 fps and time scale 1 it is 0.2. At time scale 0.2
                        // the scaled deltaTime is about 0.0033, and × 60 × 5 gives 0.2 again.
                        this.tooltip.transform.localPosition = Vector3.Lerp(new Vector3(num7, this.tooltip.transform.localPosition.y, 30f), new Vector3(num7, this.tooltipYPos, 30f), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
                        if (this.mainGUI.agent.controllerType != "Keyboard" && !this.gc.coopMode && !this.gc.fourPlayerMode)
                        {
                            this.tooltipWorldSpace.transform.localPosition = Vector3.Lerp(new Vector3(0f, this.tooltipWorldSpace.transform.localPosition.y, 30f), new Vector3(0f, this.tooltipWorldSpaceYPos, 30f), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
                            return;
                        }
                    }
                }
            }
            else if (!this.worldSpaceGUI.openedObjectButtons && Time.timeScale != 0f)
            {
                float num8 = 587f;
                num8 = 571f;
                if (this.gc.fourPlayerMode)
                {
                    if (this.mainGUI.agent.isPlayer == 1 || this.mainGUI.agent.isPlayer == 3)
                    {
                        num8 = -547f;
                    }
                    else
                    {
                        num8 = (float)num4;
                    }
                }
                this.tooltip.transform.localPosition = Vector3.Lerp(new Vector3(num8, this.tooltip.transform.localPosition.y, 30f), new Vector3(num8, this.tooltipYPos, 30f), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
            }
        }
    }

    /// <summary>
    /// Marks the slots dirty for one frame. A call while they are already dirty starts nothing new.
    /// </summary>
    public void DirtySlots()
    {
        if (!this.slotsDirty)
        {
            base.StartCoroutine(this.DirtySlots2());
        }
    }

    private IEnumerator DirtySlots2()
    {
        this.slotsDirty = true;
        yield return null;
        this.slotsDirty = false;
        yield break;
    }

    public void DirtySlotsMoreTime()
    {
        base.StartCoroutine(this.DirtySlotsMoreTime2());
    }

    /// <summary>
    /// Like DirtySlots2 but keeps the flag set for two frames. It always starts a coroutine, even
    /// if one is already running.
    /// </summary>
    private IEnumerator DirtySlotsMoreTime2()
    {
        this.slotsDirty = true;
        yield return null;
        this.slotsDirty = true;
        yield return null;
        this.slotsDirty = false;
        yield break;
    }

    /// <summary>
    /// Gamepad tooltips move in Update and keyboard tooltips in LateUpdate. Nothing runs until game
    /// events have started.
    /// </summary>
    private void Update()
    {
        if (!this.gc.gameEventsStarted)
        {
            return;
        }
        if (this.mainGUI.agent.controllerType != "Keyboard")
        {
            this.TooltipUpdate();
        }
    }

    private void LateUpdate()
    {
        // Skips everything until RealAwake has run, since the fields it fills are used here.
        if (!this.gc.gameEventsStarted || !this.isRealAwake)
        {
            return;
        }
        if (this.mainGUI.agent.controllerType == "Keyboard")
        {
            this.TooltipUpdate();
        }
        this.UpdateInvInterface();
        // Slots[0] is called each frame, so at least one slot must exist after RealAwake.
        this.Slots[0].ResetSortedItems();
    }

    public float moveSpeed = 0.1f;

    /// <summary>
    /// Every slot this interface manages, in section order. In co-op and four-player modes the
    /// primary player's character-select slots also appear in the other players' lists.
    /// </summary>
    public List<InvSlot> Slots = new List<InvSlot>();

    /// <summary>
    /// Only AddItemAtEmptySlot reads or writes this list. An entry with a null invItemName counts
    /// as free.
    /// </summary>
    public List<InvItem> Items = new List<InvItem>();

    /// <summary>
    /// Filled with four entries by RealAwake and read at index buttonNum - 1 by PressedItemButton.
    /// </summary>
    public List<ItemButton> ItemButtonList = new List<ItemButton>();

    /// <summary>
    /// Cursor for slot layout in RealAwake, reused by every section.
    /// </summary>
    private int slotXPos = -128;

    private int slotYPos = 96;

    public GameController gc;

    public GameResources gr;

    /// <summary>
    /// The slot prefab that every section instantiates. It must contain ToolbarSlotNum,
    /// ToolbarArrowImage, InvItemIcon and InvItemCount children and an InvSlot component.
    /// </summary>
    public GameObject slots;

    /// <summary>
    /// The prefab placed inside each character-select slot and stored in CharacterSelect.slotAgent.
    /// </summary>
    public GameObject slotAgent;

    public MainGUI mainGUI;

    public WorldSpaceGUI worldSpaceGUI;

    public CanvasGroup canvasGroup;

    public InvDatabase database;

    /// <summary>
    /// Read each frame to decide whether the open chest is empty.
    /// </summary>
    public InvDatabase chestDatabase;

    public InvDatabase npcChestDatabase;

    public GameObject tooltip;

    public Canvas tooltipCanvas;

    public GameObject tooltipWorldSpace;

    public Transform tooltipParentOver;

    public Transform tooltipParentUnder;

    public Transform tooltipParentUnderMask;

    public Transform tooltipParentChest;

    public Transform tooltipParentNPCChest;

    public Transform instructionText;

    public Text instructionText1;

    public Text instructionText2;

    public Text instructionText3;

    public Text instructionText4;

    /// <summary>
    /// Title Text of each tooltip; index 0 is the screen tooltip and 1 the world-space one, as in
    /// all the tooltip arrays.
    /// </summary>
    public Text[] tooltipText0;

    /// <summary>
    /// Description Text, which also receives weapon stats, contents and bonuses.
    /// </summary>
    public Text[] tooltipText1;

    /// <summary>
    /// First action prompt, such as equip, use, take or buy.
    /// </summary>
    public Text[] tooltipText2;

    /// <summary>
    /// Second action prompt, normally assign to toolbar.
    /// </summary>
    public Text[] tooltipText3;

    /// <summary>
    /// Third action prompt, normally drop; on gamepad it is replaced by the split-drop prompt when
    /// the stack can split.
    /// </summary>
    public Text[] tooltipText4;

    /// <summary>
    /// Fourth action prompt, used on keyboard for split-drop.
    /// </summary>
    public Text[] tooltipText5;

    public Image instructionTextImage1;

    public Image instructionTextImage2;

    public Image instructionTextImage3;

    public Image instructionTextImage4;

    public Image[] tooltipButtonImage;

    public Image[] tooltipButtonImage2;

    public Image[] tooltipButtonImage3;

    public Image[] tooltipButtonImage4;

    /// <summary>
    /// Icon canvases paired with the prompts on gamepad: 1 with the first action, 2 with the
    /// toolbar prompt, 3 with drop, 4 with split-drop.
    /// </summary>
    public Canvas[] tooltipButtonImageCanvas;

    public Canvas[] tooltipButtonImageCanvas2;

    public Canvas[] tooltipButtonImageCanvas3;

    public Canvas[] tooltipButtonImageCanvas4;

    public GameObject[] tooltipButtonImageGo;

    public GameObject[] tooltipButtonImage2Go;

    public GameObject[] tooltipButtonImage3Go;

    public GameObject[] tooltipButtonImage4Go;

    public RectTransform tooltipRect;

    /// <summary>
    /// Target y that TooltipUpdate eases the screen tooltip towards; written by SetTooltipPosition.
    /// </summary>
    public float tooltipYPos;

    /// <summary>
    /// Target y for the world-space tooltip, eased to only in single-player gamepad mode.
    /// </summary>
    public float tooltipWorldSpaceYPos;

    public Transform cursorTextHolder;

    public Canvas cursorTextHolderCanvas;

    public GameObject cursorText;

    public GameObject cursorText2;

    public GameObject cursorText3;

    public GameObject cursorText4;

    public GameObject cursorText5;

    public RectTransform cursorTextRect;

    public RectTransform cursorTextRect2;

    public RectTransform cursorTextRect3;

    public RectTransform cursorTextRect4;

    public RectTransform cursorTextRect5;

    public GameObject cursorTextBackground;

    public RectTransform cursorTextBackgroundRect;

    public Canvas cursorTextBackgroundCanvas;

    public GameObject cursorTextBackground2;

    public RectTransform cursorTextBackgroundRect2;

    public Image cursorTextBackgroundImage2;

    public Canvas cursorTextBackgroundCanvas2;

    public Text cursorTextString;

    public Text cursorTextString2;

    public Text cursorTextString3;

    public Text cursorTextString4;

    public Text cursorTextString5;

    /// <summary>
    /// Stays false until the label is first placed, so the first placement is never clamped to the
    /// screen edge.
    /// </summary>
    public bool cursorTextActivatedOnce;

    public Canvas cursorTextCanvas;

    public Canvas cursorTextCanvas2;

    public Canvas cursorTextCanvas3;

    public Canvas cursorTextCanvas4;

    public Canvas cursorTextCanvas5;

    public GameObject invBackground;

    public GameObject itemButtons;

    public GameObject draggedItem;

    /// <summary>
    /// For a gamepad drag this shows a cursor sprite, not the item icon, and ShowTooltip compares
    /// it with targetHighlightSprite.
    /// </summary>
    public Image draggedItemImage;

    public Canvas draggedItemCanvas;

    public Text draggedItemText;

    public Sprite targetSprite;

    public Sprite target2Sprite;

    public Sprite targetHighlightSprite;

    /// <summary>
    /// The item being dragged, or null; several checks use it to tell whether a drag is active.
    /// </summary>
    public InvItem draggedInvItem;

    /// <summary>
    /// Item picked with the Throw button, cleared by HideThrownItem.
    /// </summary>
    public InvItem thrownItem;

    public PlayfieldObject curTargetedObject;

    public int itemButtonSlot;

    /// <summary>
    /// Slot of the last ShowTooltip call, used to choose and place the tooltip.
    /// </summary>
    public InvSlot tooltipInvslot;

    public GameObject selectionBoxMain;

    public GameObject selectionBoxWorldSpace;

    public GameObject selectionBoxCharSelect;

    public Transform selectionBoxMainTr;

    public Transform selectionBoxWorldSpaceTr;

    public Transform selectionBoxCharSelectTr;

    public Canvas selectionBoxMainCanvas;

    public Canvas selectionBoxWorldSpaceCanvas;

    public Canvas selectionBoxCharSelectCanvas;

    public Animator selectionBoxMainAnimator;

    public Animator selectionBoxWorldSpaceAnimator;

    public Animator selectionBoxCharSelectAnimator;

    /// <summary>
    /// Per-frame requests from OnSelectionBox, cleared at the end of UpdateInvInterface.
    /// </summary>
    public bool onSelectionBoxMain;

    public bool onSelectionBoxWorldSpace;

    public Animator selectionBoxAnimator;

    public InterfaceTarget interfaceTarget;

    /// <summary>
    /// Interface name key for the verb shown on usable use-on slots.
    /// </summary>
    public string useOnType;

    public string clickTo;

    public string leftClickTo;

    public string rightClickTo;

    public string assignToToolbar;

    public string dropItem;

    public string dropSplitItem;

    public Color32 backgroundColorRed;

    public Color32 backgroundColorGreen;

    private ColorBlock cb;

    /// <summary>
    /// True for one or two frames after DirtySlots or DirtySlotsMoreTime.
    /// </summary>
    public bool slotsDirty;

    /// <summary>
    /// True from ShowTarget until HideTarget; it also stops the refresh coroutine's loop.
    /// </summary>
    public bool showingTarget;

    /// <summary>
    /// The agent currently marked showingCursorText by this interface, at most one.
    /// </summary>
    public Agent cursorTextAgent;

    /// <summary>
    /// While set, ShowCursorText returns without drawing.
    /// </summary>
    public bool noCursorText;

    /// <summary>
    /// Last pointer or target screen position, shared by UpdateInvInterface and TooltipUpdate.
    /// </summary>
    private Vector3 mousePosition;

    /// <summary>
    /// Despite the names, numSlotRows is the number of slots per row (5) and numSlotCols the number
    /// of rows (4 or 5).
    /// </summary>
    public int numSlotRows;

    public int numSlotCols;

    /// <summary>
    /// Index in Slots, and totalSlotNumber, of the first slot in each later section; set by
    /// RealAwake.
    /// </summary>
    public int firstChestSlot;

    public int firstNPCChestSlot;

    public int firstUseOnSlot;

    public int firstCharacterSelectSlot;

    public bool preventRightClicks;

    public bool justOpenedChest;

    public bool justClosedInterface;

    public bool justClosedMainMenu;

    public bool justPressedInteract;

    public bool justPressedInventory;

    /// <summary>
    /// Set by PutDraggedItemBack and HideTarget.
    /// </summary>
    public bool justPressedAttackOnInterface;

    /// <summary>
    /// Set after a keyboard click drops a dragged item.
    /// </summary>
    public bool justThrewItem;

    public bool transparentInventory;

    public bool gotOriginalTooltipPositions;

    /// <summary>
    /// Localized names shared by all instances and written by each LateSetup.
    /// </summary>
    public static string hatefulName;

    public static string annoyedName;

    public static string friendlyName;

    public static string loyalName;

    public static string alignedName;

    public static string submissiveName;

    public static string neutralName;

    public static string guiltyName;

    public static string emptyName;

    public static string innocentName;

    public static string ammoName;

    public static string chargeTimeName;

    public static string timeName;

    public static string secondsName;

    public static string countName;

    public static string infiniteName;

    public static string durabilityName;

    public static string baseDamageName;

    public static string addOnsName;

    public static string bonusesName;

    public static string contentsName;

    /// <summary>
    /// Set by RealAwake; LateUpdate does nothing until it is true.
    /// </summary>
    private bool isRealAwake;

    /// <summary>
    /// Handle of the ShowTargetCoroutine, stopped and cleared by HideTarget.
    /// </summary>
    private Coroutine targetingCoroutine;

    /// <summary>
    /// Set while the keyboard cursor is over a valid target; TargetAnywhere sets it for location
    /// targets.
    /// </summary>
    public bool cursorHighlight;

    public bool cursorHighlightTargetAnywhere;

    /// <summary>
    /// Reset to true by each TargetAnywhere call, and set false for location-based target types.
    /// </summary>
    public bool cursorHighlightTargetObjects;

}
