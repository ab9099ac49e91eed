/*
 * Shows one agent's status effects or traits as a stacked list of text pieces on the HUD.
 * AddDisplayPiece spawns a piece off to the side, and Update slides it into its row.
 * RemoveDisplayPiece only flags a piece as done; Update then slides it back out and recycles it.
 * RefreshStatusEffectText rewrites each piece's coloured text. SetupPosition sets the layout from
 * player number, four-player split-screen mode and whether the object is named "TraitDisplay".
 * RealStart must run first, because it sets agent, statusEffects and the realStarted flag that
 * Update checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO.Compression;
using UnityEngine.Events;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System;

/// <summary>
/// One line of the list, holding either a status effect or a trait; isTrait says which of the two
/// fields is set.
/// </summary>
[System.Serializable]
public class StatusEffectDisplayPiece
{
    public GameObject go;
    public StatusEffect statusEffect;
    public Trait trait;
    public Text myText;
    public Transform tr;
    /// <summary>
    /// Set by RemoveDisplayPiece; Update then moves the piece back toward pieceXPosition and
    /// recycles it once it is within 20 units of that x.
    /// </summary>
    public bool isDone;
    public bool isTrait;
}

public class StatusEffectDisplay : MonoBehaviour
{
    private GameController gc;
    public Transform tr;
    public GameObject go;
    public CanvasGroup canvasGroup;

    public Text statusEffectText;
    public Text countText;

    public Agent agent;
    public StatusEffects statusEffects;

    public List<StatusEffectDisplayPiece> textPieces = new List<StatusEffectDisplayPiece>();
    
    /// <summary>
    /// Local position captured in Awake before any layout. For players 1 to 4, SetupPosition builds
    /// from this value, so calling it again does not stack offsets.
    /// </summary>
    public Vector3 realOriginalPosition;
    /// <summary>
    /// originalPosition is the resting position worked out by SetupPosition; modPosition is where
    /// the panel moves while the inventory is open.
    /// </summary>
    public Vector3 originalPosition;
    public Vector3 modPosition;
    /// <summary>
    /// pieceXPosition is the off-side x where pieces spawn and where done pieces return;
    /// pieceXPosition2 is the x where active pieces rest. The row y is pieceYPosition minus row
    /// number times pieceYSeparation.
    /// </summary>
    public float pieceXPosition;
    public float pieceXPosition2;
    public float pieceYPosition;
    public float pieceYSeparation;

    /// <summary>
    /// Update does nothing until RealStart sets this, because agent and statusEffects are still
    /// unset before then.
    /// </summary>
    private bool realStarted = false;
    
    void Awake ()
    {
        gc = GameController.gameController;
        tr = transform;
        go = gameObject;
        canvasGroup = GetComponent<CanvasGroup>();
        // The first child's Text is used only by RefreshStatusEffectTextOld and for right
        // alignment in SetupPosition.
        statusEffectText = transform.GetChild(0).GetComponent<Text>();
        realOriginalPosition = tr.localPosition;
    }

	//the order all this is executed in is so screwy
	void Start () 
	{
        gc = GameController.gameController;
    }

    /// <summary>
    /// The agent comes from the nearest NonClickableGUI parent, so this object must sit under one
    /// that has its agent assigned.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;

        statusEffects = agent.GetComponent<StatusEffects>();
        gameObject.SetActive(true);
        SetupPosition();

        StartCoroutine(Start2());
    }

    /// <summary>
    /// Assigns agent and statusEffects but not realStarted or the layout, so Update stays idle
    /// after this alone. The final agent is the StatusEffects component's own agent field.
    /// </summary>
    public void RealStartB ()
    {
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;

        statusEffects = agent.GetComponent<StatusEffects>();
        agent = statusEffects.agent;
    }

    /// <summary>
    /// Assigning a Vector2 to localPosition sets z to 0. Example: player 2 in four-player split
    /// mode with realOriginalPosition (0,0,5) ends at (80,80,0).
    /// </summary>
    public void SetupPosition ()
    {
        if (gc.fourPlayerMode)
        {
            if (agent.isPlayer == 1 || agent.isPlayer == 2)
            {
                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    if (agent.isPlayer == 1)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x - 20, realOriginalPosition.y + 80);
                    }
                    else if (agent.isPlayer == 2)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x + 80, realOriginalPosition.y + 80);
                    }
                }
                else
                {
                    tr.localPosition = new Vector2(realOriginalPosition.x, realOriginalPosition.y + 30);
                }
            }
            else if (agent.isPlayer == 3 || agent.isPlayer == 4)
            {
                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    if (agent.isPlayer == 3)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x - 20, realOriginalPosition.y - 50);
                    }
                    else if (agent.isPlayer == 4)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x + 80, realOriginalPosition.y - 50);
                    }
                }
                else
                {
                    tr.localPosition = new Vector2(realOriginalPosition.x, realOriginalPosition.y - 30);
                }
            }
        }
        else
        {
            tr.localPosition = realOriginalPosition;
        }

        // Players 1 and 3 use the left side: pieces enter at x -490 and rest at 15. Players 2 and
        // 4 use the right side: they enter at 535 and rest at 30, with the mask shifted 60 to the
        // right.
        if (agent.isPlayer == 1 || agent.isPlayer == 3)
        {
            pieceXPosition = -490;
            pieceXPosition2 = 15;
        }
        else if (agent.isPlayer == 2 || agent.isPlayer == 4)
        {
            pieceXPosition = 535;
            pieceXPosition2 = 30;
            tr.Find("Mask").transform.localPosition = new Vector3(60, 0, 0);
        }

        // Separation sets the direction of the rows. The normal layout gives 115 - 40n, so the
        // third row is at -5, going down. Trait display gives -396 + 30n, going up. Players 3 and
        // 4 in four-player mode give 45 + 40n, also going up. If none of these branches match, the
        // previous values stay.
        if (name == "TraitDisplay")
        {
            pieceYPosition = -396;
            pieceYSeparation = -30;
        }
        else if (!gc.fourPlayerMode)
        {
            pieceYPosition = 115;
            pieceYSeparation = 40;
        }
        else if (agent.isPlayer == 1 || agent.isPlayer == 2)
        {
            pieceYPosition = 115;
            pieceYSeparation = 40;
        }
        else if (agent.isPlayer == 3 || agent.isPlayer == 4)
        {
            pieceYPosition = 45;
            pieceYSeparation = -40;
        }

        if (name == "TraitDisplay" && agent.controllerTypeSpecific != "Keyboard")
        {
            // Done before originalPosition is captured, so the 66-unit lift becomes part of the
            // resting position.
            tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y + 66, tr.localPosition.z);
        }

        originalPosition = tr.localPosition;

        // Player 1's two trait cases reach the same height. With a controller the offset is +66
        // then -150, a net -84 from the base. With a keyboard there is no lift, and the offset is
        // -84 directly.
        if (name == "TraitDisplay")
        {
            if (agent.isPlayer == 1)
            {
                if (agent.controllerTypeSpecific != "Keyboard")
                {
                    modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 150, originalPosition.z);
                }
                else
                {
                    modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 84, originalPosition.z);
                }
            }
            else
            {
                modPosition = new Vector3(originalPosition.x - 380, originalPosition.y - 150, originalPosition.z);
            }

        }
        else
        {
            // Status panels move 380 toward the screen centre and 60 down while the inventory is
            // open.
            if (agent.isPlayer == 1 || agent.isPlayer == 3)
            {
                modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 60, originalPosition.z);
            }
            else if (agent.isPlayer == 2 || agent.isPlayer == 4)
            {
                modPosition = new Vector3(originalPosition.x - 380, originalPosition.y - 60, originalPosition.z);
            }
        }

        if (agent.isPlayer == 2 || agent.isPlayer == 4)
        {
            statusEffectText.alignment = TextAnchor.UpperRight;
        }
    }

    /// <summary>
    /// Waits one frame before the first text refresh.
    /// </summary>
    IEnumerator Start2 ()
    {
        yield return null;
        RefreshStatusEffectText();
    }

    /// <summary>
    /// If both arguments are non-null, the status effect branch wins and the piece is not a trait.
    /// Traits are ignored entirely in four-player mode.
    /// </summary>
    public void AddDisplayPiece (StatusEffect myStatusEffect, Trait myTrait)
    {
        if (myTrait != null && gc.fourPlayerMode)
        {
            return;
        }

        //check for 12 or more
        if (textPieces.Count >= 12)
        {
            return;
        }

        // Only pieces that are not done block a duplicate name. An effect re-added while its old
        // piece slides out gets a second piece.
        if (myStatusEffect != null)
        {
            for (int i = 0; i < textPieces.Count; i++)
            {
                if (myStatusEffect.statusEffectName == textPieces[i].statusEffect.statusEffectName && !textPieces[i].isDone)
                {
                    return;
                }
            }
        }

        if (myTrait != null)
        {
            for (int i = 0; i < textPieces.Count; i++)
            {
                if (myTrait.traitName == textPieces[i].trait.traitName && !textPieces[i].isDone)
                {
                    return;
                }
            }
        }

        // The piece is spawned at the panel's world position and then reparented under Mask. Its
        // local position is then overwritten with the off-side x and a row equal to the new list
        // count. Example: the first piece for player 1 in the normal layout starts at (-490, 75),
        // and Update slides it to x 15.
        GameObject go1 = gc.spawnerMain.statusEffectDisplayPiecePrefab.Spawn(tr.position, tr.rotation);
        StatusEffectDisplayPiece myPiece = new StatusEffectDisplayPiece();
        myPiece.go = go1;
        myPiece.myText = go1.GetComponent<Text>();
        myPiece.tr = go1.GetComponent<Transform>();
        myPiece.tr.SetParent(tr.Find("Mask").transform);
        textPieces.Add(myPiece);
        myPiece.tr.localPosition = new Vector3(pieceXPosition, pieceYPosition + (textPieces.Count * -pieceYSeparation), 0);
        myPiece.tr.localScale = new Vector3(0.5f, 0.5f, 1);
        if (gc.changeFont)
        {
            gc.SetFont(myPiece.myText);
        }

        if (myStatusEffect != null)
        {
            // Status effects use 80-point text anchored at the top. Traits below use 60-point text
            // anchored at the bottom, each aligned toward their own side of the screen.
            myPiece.isTrait = false;
            myPiece.statusEffect = myStatusEffect;
            myPiece.trait = null;
            myPiece.myText.fontSize = 80;
            myPiece.myText.resizeTextMaxSize = 80;

            if (agent.isPlayer == 1 || agent.isPlayer == 3)
            {
                myPiece.myText.alignment = TextAnchor.UpperLeft;
            }
            else if (agent.isPlayer == 2 || agent.isPlayer == 4)
            {
                myPiece.myText.alignment = TextAnchor.UpperRight;
            }
        }
        else
        {
            myPiece.isTrait = true;
            myPiece.trait = myTrait;
            myPiece.statusEffect = null;
            myPiece.myText.fontSize = 60;
            myPiece.myText.resizeTextMaxSize = 60;

            if (agent.isPlayer == 1 || agent.isPlayer == 3)
            {
                myPiece.myText.alignment = TextAnchor.LowerLeft;
            }
            else if (agent.isPlayer == 2 || agent.isPlayer == 4)
            {
                myPiece.myText.alignment = TextAnchor.LowerRight;
            }
        }
    }

    //this only works if the exact same status effect name is being used for a piece
    public void RemoveDisplayPiece (StatusEffect myStatusEffect, Trait myTrait)
    {
        // Matches a piece by the same object or by name, and marks only the first match that is
        // not yet done. The piece stays in textPieces until Update recycles it.
        if (myTrait != null && gc.fourPlayerMode)
        {
            return;
        }

        for (int i = 0; i < textPieces.Count; i++)
        {
            if (myStatusEffect != null)
            {
                if (textPieces[i].statusEffect == myStatusEffect || textPieces[i].statusEffect.statusEffectName == myStatusEffect.statusEffectName)
                {
                    //if this isn't done yet, do it, and don't check for trait
                    if (!textPieces[i].isDone)
                    {
                        textPieces[i].isDone = true;
                        break;
                    }
                }
            }
            else if (myTrait != null)
            {
                if (textPieces[i].trait == myTrait || textPieces[i].trait.traitName == myTrait.traitName)
                {
                    //if this isn't done yet, do it
                    if (!textPieces[i].isDone)
                    {
                        textPieces[i].isDone = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the piece from the list and returns its object through Recycle, the counterpart of
    /// the Spawn call in AddDisplayPiece.
    /// </summary>
    public void DestroyDisplayPiece(StatusEffectDisplayPiece myPiece)
    {
        textPieces.Remove(myPiece);
        myPiece.go.Recycle();
    }

    public void DestroyAllDisplayPieces ()
    {
        // Always takes index 0, so the loop works while the list shrinks under it.
        while (textPieces.Count > 0)
        {
            DestroyDisplayPiece(textPieces[0]);
        }
    }

    /// <summary>
    /// Also counts done pieces that are still sliding out. The null checks let trait and status
    /// pieces share one loop.
    /// </summary>
    public bool HasPiece (string pieceName)
    {
        for (int i = 0; i < textPieces.Count; i++)
        {
            if (textPieces[i].statusEffect != null && textPieces[i].statusEffect.statusEffectName == pieceName)
            {
                return true;
            }

            if (textPieces[i].trait != null && textPieces[i].trait.traitName == pieceName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each text is cleared first, so in the HomeBase level every piece stays blank.
    /// </summary>
    public void RefreshStatusEffectText()
    {
        //write all status effect names
        for (int i = 0; i < textPieces.Count; i++)
        {
            string oldString = textPieces[i].myText.text;

            textPieces[i].myText.text = "";

            if (gc.levelType == "HomeBase")
            {
                continue;
            }

            if (!textPieces[i].isTrait)
            {
                StatusEffect s = textPieces[i].statusEffect;

                // The text is rebuilt only when the time has changed or the effect was never
                // shown; otherwise the previous string is put back. prevTime is not updated here.
                if (s.prevTime != s.curTime || !s.onDisplay)
                {
                    string realName = gc.nameDB.GetName(s.statusEffectName, "StatusEffect");
                    textPieces[i].myText.text += "<color=magenta>" + realName;
                    // The shown number is curTime + 1. curTime 9 shows a red "10", while curTime
                    // 10 shows a white "11". Infinite effects show no number, only the empty
                    // colour tag.
                    if (s.curTime >= 10)
                    {
                        textPieces[i].myText.text += " </color><color=white>";
                    }
                    else
                    {
                        textPieces[i].myText.text += " </color><color=red>";
                    }
                    if (s.infiniteTime)
                    {
                        textPieces[i].myText.text += "</color>";
                    }
                    else
                    {
                        textPieces[i].myText.text += (s.curTime + 1) + "</color>";
                    }

                    if (s.statusEffectName.Contains("InDebt"))
                    {
                        textPieces[i].myText.text += " <color=white>$" + agent.CalculateDebt() + "</color>";
                    }
                    else if (s.statusEffectName == "Revenue")
                    {
                        // Revenue is stored per player with a zero-based index, so player 1 reads
                        // index 0.
                        textPieces[i].myText.text += " <color=white>$" + gc.sessionData.revenueAmount[agent.isPlayer - 1] + "</color>";
                    }
                    else    //let this show up on the person's side that has to pay the fees
                    if (s.statusEffectName == "OweCops1")
                    {
                        textPieces[i].myText.text += " <color=white>$" + agent.determineMoneyCost("PayCops1") + "</color>";
                    }
                    else    //let this show up on the person's side that has to pay the fees
                    if (s.statusEffectName == "OweCops2")
                    {
                        textPieces[i].myText.text += " <color=white>$" + agent.determineMoneyCost("PayCops2") + "</color>";
                    }

                    s.onDisplay = true;
                }
                else
                {
                    textPieces[i].myText.text = oldString;
                }
            }
            else
            {
                Trait t = textPieces[i].trait;

                // A trait is hidden if it was not added during play, or if a status effect with
                // the same name is active.
                bool dontShow = false;

                if (!t.addedInGame)
                {
                    dontShow = true;
                }

                if (statusEffects.hasStatusEffect(t.traitName))
                {
                    dontShow = true;
                }

                if (!dontShow)
                {
                    string realName = gc.nameDB.GetName(t.traitName, "StatusEffect");
                    textPieces[i].myText.text += "<color=cyan>" + realName + "</color>";
                }
            }
        }
    }

    /// <summary>
    /// Writes every entry into the single statusEffectText, one per line, choosing effects or
    /// traits by the object's name. Unlike the piece version, entries whose time hasn't changed
    /// since they were shown are dropped rather than restored.
    /// </summary>
    public void RefreshStatusEffectTextOld ()
    {

        statusEffectText.text = "";

        //write all trait names
        if (gc.levelType == "HomeBase")
        {
            return;
        }

        if (gameObject.name == "StatusEffectDisplay")
        {
            foreach (StatusEffect s in statusEffects.StatusEffectList)
            {
                if (s.prevTime != s.curTime || !s.onDisplay)
                {
                    string realName = gc.nameDB.GetName(s.statusEffectName, "StatusEffect");
                    statusEffectText.text += "<color=magenta>" + realName;
                    if (s.curTime >= 10)
                    {
                        statusEffectText.text += " </color><color=white>";
                    }
                    else
                    {
                        statusEffectText.text += " </color><color=red>";
                    }
                    if (s.infiniteTime)
                    {
                        statusEffectText.text += "</color>" + "\n";
                    }
                    else
                    {
                        statusEffectText.text += (s.curTime + 1) + "</color>" + "\n";
                    }

                    s.onDisplay = true;
                }
            }
        }
        else
        {
            foreach (Trait t in statusEffects.TraitList)
            {
                bool dontShow = false;

                if (!t.addedInGame)
                {
                    dontShow = true;
                }

                if (statusEffects.hasStatusEffect(t.traitName))
                {
                    dontShow = true;
                }

                if (!dontShow)
                {
                    string realName = gc.nameDB.GetName(t.traitName, "StatusEffect");
                    statusEffectText.text += "<color=cyan>" + realName + "</color>" + "\n";
                }
            }
        }
    }
    
    void Update ()
    {
        // timeScale 0 is excluded here, which also keeps the 1/timeScale factor below from
        // dividing by zero.
        if (Time.timeScale != 0 && gc.gameEventsStarted && realStarted)
        {
            //if this is a ChestGUI, don't move it over
            bool chest = false;

            // While a chest is open and the selected control is TakeAllButton or a chest slot, the
            // panel stays at its resting position.
            if (agent.worldSpaceGUI.openedChest || agent.worldSpaceGUI.openedNPCChest)
            {
                if (agent.mainGUI.curSelected != null)
                {
                    if (agent.mainGUI.curSelected.name == "TakeAllButton")
                    {
                        chest = true;
                    }
                    else
                    {
                        InvSlot slot = agent.mainGUI.curSelected.GetComponent<InvSlot>();

                        if (slot != null)
                        {
                            if (slot.slotType == "Chest" || slot.slotType == "NPCChest")
                            {
                                chest = true;
                            }
                        }
                    }
                }
            }

            // In four-player mode the panel never moves to modPosition.
            if (agent.mainGUI.openedInventory && !chest && !gc.fourPlayerMode)
            {
                if (agent.mainGUI.uiAnims)
                {
                    if (name == "TraitDisplay")
                    {
                        // The lerp factor is 0.2 × deltaTime × 60 / timeScale. At 60 fps and
                        // timeScale 1 it is 0.2 per frame, and dividing by timeScale keeps the
                        // slide speed in real time when the game is slowed.
                        tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                    }
                    else
                    {
                        // The status panel moves aside only for non-keyboard controllers and only
                        // with more than one piece. This check reads controllerType, not
                        // controllerTypeSpecific.
                        if (agent.controllerType != "Keyboard" && textPieces.Count > 1)
                        {
                            tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                        }
                    }
                }
                else
                {
                    if (name == "TraitDisplay")
                    {
                        tr.localPosition = modPosition;
                    }
                    else
                    {
                        if (agent.controllerType != "Keyboard" && textPieces.Count > 1)
                        {
                            tr.localPosition = modPosition;
                        }
                    }
                }
            }
            else
            {
                if (agent.mainGUI.uiAnims)
                {
                    tr.localPosition = Vector3.Lerp(tr.localPosition, originalPosition, 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                }
                else
                {
                    tr.localPosition = originalPosition;
                }
            }

            // Alpha 0 hides the whole panel while the character sheet or the big image is open.
            if (agent.mainGUI.openedCharacterSheet || agent.mainGUI.openedBigImage)
            {
                canvasGroup.alpha = 0;
            }
            else
            {
                canvasGroup.alpha = 1;
            }

            //move the textpieces
            for (int i = 0; i < textPieces.Count; i++)
            {
                if (!textPieces[i].isDone)
                {
                    //move this down
                    if (agent.mainGUI.uiAnims)
                    {
                        textPieces[i].tr.localPosition = Vector3.Lerp(textPieces[i].tr.localPosition, new Vector3(pieceXPosition2, pieceYPosition + ((i + 1) * -pieceYSeparation), 0), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                    }
                    else
                    {
                        textPieces[i].tr.localPosition = new Vector3(pieceXPosition2, pieceYPosition + ((i + 1) * -pieceYSeparation), 0);
                    }
                }
                else
                {
                    //move this down
                    if (agent.mainGUI.uiAnims)
                    {
                        textPieces[i].tr.localPosition = Vector3.Lerp(textPieces[i].tr.localPosition, new Vector3(pieceXPosition, pieceYPosition + ((i + 1) * -pieceYSeparation), 0), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                    }
                    else
                    {
                        textPieces[i].tr.localPosition = new Vector3(pieceXPosition, pieceYPosition + ((i + 1) * -pieceYSeparation), 0);
                    }

                    //destroy this if it is far off screen
                    if (agent.isPlayer == 1 || agent.isPlayer == 3)
                    {
                        // For player 1, a done piece is recycled once its x is below -470, within
                        // 20 units of -490. After a removal, the piece that shifts into index i is
                        // skipped until the next frame.
                        if (textPieces[i].tr.localPosition.x < pieceXPosition + 20)
                        {
                            DestroyDisplayPiece(textPieces[i]);
                            continue;
                        }
                    }
                    else if (agent.isPlayer == 2 || agent.isPlayer == 4)
                    {
                        if (textPieces[i].tr.localPosition.x > pieceXPosition - 20)
                        {
                            DestroyDisplayPiece(textPieces[i]);
                            continue;
                        }
                    }
                }
            }
        }
    }
}
