/*
 * Runs part of the character-creation menu: stepping back through the menu tabs, adjusting four
 * stats, and cycling or randomizing appearance choices. Each tab is named by the string
 * selectedSpace, and a move shows one panel, hides the previous one and, for non-keyboard
 * controllers, restores that tab's stored focus. Stats are kept as 0-based ints, and appearance is
 * kept as strings taken from matching choice lists. After every change the code rewrites all
 * related labels and then calls CreatePointTallyText for stats or ShowSlotAgent for appearance.
 * Whether facial hair or a headpiece can be changed depends on the current hairType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Steps one tab backward around the cycle BasicDetails → BigQuest → Items → Traits → Abilities
    /// → Attributes → Appearance → BasicDetails, so BasicDetails wraps to BigQuest. If
    /// selectedSpace matches no case, no panel changes, but the sort controls, the clear button and
    /// the instructions are still updated.
    /// </summary>
    public void DecreaseMenuSelector()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        switch (selectedSpace)
        {

            case "BasicDetails":
                selectedSpace = "BigQuest";
                menuSelectorText.text = gc.nameDB.GetName("BigQuest", "Interface");
                basicDetails.gameObject.SetActive(false);
                bigQuestsMenu.gameObject.SetActive(true);
                // Refreshes the visible cells of the list panel that was just activated, so it is
                // redrawn on entry.
                scrollerControllerBigQuests.myScroller.RefreshActiveCellViews();
                // Only non-keyboard controllers get focus moved to the element stored for the new
                // tab. Keyboard users keep their current focus. This case and the Abilities,
                // Traits and Items cases write to agent.mainGUI, while the other cases write to
                // gc.menuGUI.
                if (agent.controllerType != "Keyboard")
                {
                    agent.mainGUI.curSelected = curSelectedBigQuests;
                }
                break;
            case "Appearance":
                selectedSpace = "BasicDetails";
                menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
                appearance.gameObject.SetActive(false);
                basicDetails.gameObject.SetActive(true);

                if (agent.controllerType != "Keyboard")
                {
                    gc.menuGUI.curSelected = curSelectedBasicDetails;
                }
                break;

            case "Attributes":
                selectedSpace = "Appearance";
                menuSelectorText.text = gc.nameDB.GetName("Appearance", "Interface");
                attributesMenu.gameObject.SetActive(false);
                appearance.gameObject.SetActive(true);

                if (agent.controllerType != "Keyboard")
                {
                    gc.menuGUI.curSelected = curSelectedAppearance;
                }
                break;
            case "Abilities":
                selectedSpace = "Attributes";
                menuSelectorText.text = gc.nameDB.GetName("Attributes", "Interface");
                abilitiesMenu.gameObject.SetActive(false);
                attributesMenu.gameObject.SetActive(true);

                if (agent.controllerType != "Keyboard")
                {
                    gc.menuGUI.curSelected = curSelectedAttributes;
                }
                break;
            case "Traits":
                selectedSpace = "Abilities";
                // The header key here is StartingSpecialAbility, not the tab name Abilities. The
                // Traits and Items headers use TraitUnlocks and ItemUnlocks in the same way.
                menuSelectorText.text = gc.nameDB.GetName("StartingSpecialAbility", "Interface");
                traitsMenu.gameObject.SetActive(false);
                abilitiesMenu.gameObject.SetActive(true);
                scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
                if (agent.controllerType != "Keyboard")
                {
                    agent.mainGUI.curSelected = curSelectedAbilities;
                }
                break;
            case "Items":
                selectedSpace = "Traits";
                menuSelectorText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");
                itemsMenu.gameObject.SetActive(false);
                traitsMenu.gameObject.SetActive(true);
                scrollerControllerTraits.myScroller.RefreshActiveCellViews();
                if (agent.controllerType != "Keyboard")
                {
                    agent.mainGUI.curSelected = curSelectedTraits;
                }
                break;
            case "BigQuest":
                selectedSpace = "Items";
                menuSelectorText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");
                bigQuestsMenu.gameObject.SetActive(false);
                itemsMenu.gameObject.SetActive(true);
                scrollerControllerItems.myScroller.RefreshActiveCellViews();
                if (agent.controllerType != "Keyboard")
                {
                    agent.mainGUI.curSelected = curSelectedItems;
                }
                break;


        }
        // Sorting is shown only on the four scrolling-list tabs. Any other tab, including an
        // unrecognized one, hides both sort controls.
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
        // The clear button is made visible after every backward step, whatever tab is reached.
        clearCharacterButton.gameObject.SetActive(true);
        // Runs last, after selectedSpace and the panels have been updated.
        SetInstructionText();
    }

    

    /// <summary>
    /// Raises one stat by one and caps it at maxStat. Stored values run from 0 to 3 and are shown
    /// as 1 to 4. For example, strength 3 becomes 4, is clamped back to 3, and the label still
    /// reads "4". An unknown statName changes no field but still plays the sound, rewrites the
    /// labels and recalculates the tally.
    /// </summary>
    public void IncreaseStat(string statName)
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        int maxStat = 3;
        switch (statName)
        {

            case "Endurance":
                endurance++;
                if (endurance > maxStat)
                {
                    endurance = maxStat;
                }
                break;
            case "Speed":
                speed++;
                if (speed > maxStat)
                {
                    speed = maxStat;
                }
                break;
            case "Strength":
                strength++;
                if (strength > maxStat)
                {
                    strength = maxStat;
                }
                break;
            case "Accuracy":
                accuracy++;
                if (accuracy > maxStat)
                {
                    accuracy = maxStat;
                }
                break;

        }
        // All four labels are rewritten rather than only the changed one, and each shows the
        // stored value plus one.
        enduranceTextAmount.text =  (endurance + 1).ToString();
        speedTextAmount.text =  (speed + 1).ToString();
        strengthTextAmount.text =  (strength + 1).ToString();
        accuracyTextAmount.text = (accuracy + 1).ToString();
        // Called after every stat change so the point tally follows the new values.
        CreatePointTallyText();
    }
    /// <summary>
    /// Lowers one stat by one with a floor of 0, so the lowest displayed value is "1". For example,
    /// speed 0 becomes -1 and is reset to 0. There is no upper check here because the value only
    /// goes down.
    /// </summary>
    public void DecreaseStat(string statName)
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        switch (statName)
        {

            case "Endurance":
                endurance--;
                if (endurance < 0)
                {
                    endurance = 0;
                }
                break;
            case "Speed":
                speed--;
                if (speed < 0)
                {
                    speed = 0;
                }
                break;
            case "Strength":
                strength--;
                if (strength < 0)
                {
                    strength = 0;
                }
                break;
            case "Accuracy":
                accuracy--;
                if (accuracy < 0)
                {
                    accuracy = 0;
                }
                break;

        }
        enduranceTextAmount.text = (endurance + 1).ToString();
        speedTextAmount.text = (speed + 1).ToString();
        strengthTextAmount.text = (strength + 1).ToString();
        accuracyTextAmount.text = (accuracy + 1).ToString();
        CreatePointTallyText();
    }

    /// <summary>
    /// Returns false only for the three listed head types, which blocks headpiece changes in
    /// IncreaseAppearance and DecreaseAppearance. Any other hairType, including an unknown one,
    /// returns true.
    /// </summary>
    public bool CanHaveStartingHeadpiece()
    {
        if (hairType == "RobotPlayerHead" || hairType == "ButlerBotHead" || hairType =="CopBotHead")
        {
            return false;
        }
        return true;


    }
    /// <summary>
    /// Returns false for the eight listed heads and masks, which blocks facial-hair changes in both
    /// appearance steppers.
    /// </summary>
    public bool CanHaveFacialHair()
    {
        if (hairType == "RobotHead" || hairType == "RobotPlayerHead" || hairType == "ButlerBotHead" || hairType == "AlienHead" || hairType== "WerewolfHead" || hairType=="GorillaHead" || hairType=="SlavemasterMask" || hairType=="AssassinMask")
        {
            return false;
        }
        return true;


    }

    /// <summary>
    /// Moves one appearance field to the next entry in its choice list, wrapping at the end. The
    /// gating checks look at the current hairType. Changing hairType itself is never gated, and it
    /// leaves the existing facialHair and startingHeadPiece values as they are.
    /// </summary>
    public void IncreaseAppearance(string statName)
    {

        if (statName == "StartingHeadPiece" && !CanHaveStartingHeadpiece())
        {
            // A rejected change plays CantDo and returns before the MenuMove sound, so only one
            // sound plays.
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
            return;
        }
        else if (statName == "FacialHair" && !CanHaveFacialHair())
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        // The empty list is the fallback for an unrecognized statName. In that case the second
        // switch assigns nothing, so no index is read, but the labels are still rewritten and the
        // slot agent is shown.
        List<string> appearanceChoices = new List<string>();
        string curStatName = "";
        switch (statName)
        {

            case "BodyType":
                // Each case points appearanceChoices at the field's own list, since List is a
                // reference type. Only reads follow, so the list is left unchanged.
                appearanceChoices = bodyTypes;
                curStatName = bodyType;
                break;
            case "BodyColor":
                appearanceChoices = bodyColors;
                curStatName = bodyColor;
                break;
            case "HairType":
                appearanceChoices = hairTypes;
                curStatName = hairType;
                break;
            case "HairColor":
                appearanceChoices = hairColors;
                curStatName = hairColor;
                break;
            case "FacialHair":
                appearanceChoices = facialHairTypes;
                curStatName = facialHair;
                break;
            case "SkinColor":
                appearanceChoices = skinColors;
                curStatName = skinColor;
                break;
            case "LegsColor":
                appearanceChoices = legsColors;
                curStatName = legsColor;
                break;
            case "EyesType":
                appearanceChoices = eyesTypes;
                curStatName = eyesType;
                break;
            case "EyesColor":
                appearanceChoices = eyesColors;
                curStatName = eyesColor;
                break;
            case "StartingHeadPiece":
                appearanceChoices = startingHeadPieces;
                curStatName = startingHeadPiece;
                break;

        }
        // A linear search finds the index of the current value, using the first match if the value
        // appears more than once. If the value is not in the list, the loop ends with j equal to
        // Count.
        int j = 0;
        foreach(string i in appearanceChoices)
        {
            if (i == curStatName)
            {
                break;
            }
            j++;
        }
        // Steps forward and wraps. With [A,B,C] and current C, j goes 2 → 3 and wraps to 0, giving
        // A. With a value not in the list, j goes 3 → 4 and also becomes 0. If a known field's
        // list is empty, j becomes 0 and indexing it throws.
        j++;
        if (j > appearanceChoices.Count-1)
        {
            j = 0;
        }
         // Writes the new choice back to the same field that the first switch read.
         switch (statName)
        {
            case "BodyType":
                bodyType = appearanceChoices[j];
                break;
            case "BodyColor":
                bodyColor = appearanceChoices[j];
                break;
            case "HairType":
                hairType = appearanceChoices[j];
                break;
            case "HairColor":
                hairColor = appearanceChoices[j];
                break;
            case "FacialHair":
                facialHair = appearanceChoices[j];
                break;
            case "SkinColor":
                skinColor = appearanceChoices[j];
                break;
            case "LegsColor":
                legsColor = appearanceChoices[j];
                break;
            case "EyesType":
                eyesType = appearanceChoices[j];
                break;
            case "EyesColor":
                eyesColor = appearanceChoices[j];
                break;
            case "StartingHeadPiece":
                startingHeadPiece = appearanceChoices[j];
                break;
        }
        // All ten labels are rewritten, not only the one that changed, and this happens before
        // ShowSlotAgent runs.
        bodyTypeText.text = bodyType;
        bodyColorText.text = bodyColor;
        hairTypeText.text = hairType;
        hairColorText.text = hairColor;
        facialHairText.text = facialHair;
        skinColorText.text = skinColor;
        legsColorText.text = legsColor;
        eyesTypeText.text = eyesType;
        eyesColorText.text = eyesColor;
        startingHeadPieceText.text = startingHeadPiece;
        // Runs after the fields are updated so the slot agent is shown with the new appearance.
        ShowSlotAgent();
    }
    /// <summary>
    /// Mirrors IncreaseAppearance but moves one entry backward, with the same gating, lookup and
    /// label refresh.
    /// </summary>
    public void DecreaseAppearance(string statName)
    {

        // The gating is identical to IncreaseAppearance, so a blocked category plays CantDo and
        // changes nothing.
        if (statName == "StartingHeadPiece" && !   CanHaveStartingHeadpiece())
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
            return;
        }
        else if (statName == "FacialHair" && !CanHaveFacialHair())
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
            return;
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        List<string> appearanceChoices = new List<string>();
        string curStatName="";
        switch (statName)
        {

            case "BodyType":
                appearanceChoices = bodyTypes;
                curStatName = bodyType;
                break;
            case "BodyColor":
                appearanceChoices = bodyColors;
                curStatName = bodyColor;
                break;
            case "HairType":
                appearanceChoices = hairTypes;
                curStatName = hairType;
                break;
            case "HairColor":
                appearanceChoices = hairColors;
                curStatName = hairColor;
                break;
            case "FacialHair":
                appearanceChoices = facialHairTypes;
                curStatName = facialHair;
                break;
            case "SkinColor":
                appearanceChoices = skinColors;
                curStatName = skinColor;
                break;
            case "LegsColor":
                appearanceChoices = legsColors;
                curStatName = legsColor;
                break;
            case "EyesType":
                appearanceChoices = eyesTypes;
                curStatName = eyesType;
                break;
            case "EyesColor":
                appearanceChoices = eyesColors;
                curStatName = eyesColor;
                break;
            case "StartingHeadPiece":
                appearanceChoices = startingHeadPieces;
                curStatName = startingHeadPiece;
                break;

        }
        // As in IncreaseAppearance, j is the first matching index, or Count when the current value
        // is absent.
        int j = 0;
        foreach (string i in appearanceChoices)
        {
            if (i == curStatName)
            {
                break;
            }
            j++;
        }
        // Steps back and wraps. With [A,B,C] and current A, j goes 0 → -1 and wraps to 2, giving
        // C. When the value is absent, j goes from 3 to 2, which also lands on the last entry
        // without wrapping.
        j--;
        if (j < 0)
        {
            j = appearanceChoices.Count - 1;
        }
        // The same write-back switch as in IncreaseAppearance. An unknown statName matches nothing
        // here, so no index is read.
        switch (statName)
        {
            case "BodyType":
                bodyType = appearanceChoices[j];
                break;
            case "BodyColor":
                bodyColor = appearanceChoices[j];
                break;
            case "HairType":
                hairType = appearanceChoices[j];
                break;
            case "HairColor":
                hairColor = appearanceChoices[j];
                break;
            case "FacialHair":
                facialHair = appearanceChoices[j];
                break;
            case "SkinColor":
                skinColor = appearanceChoices[j];
                break;
            case "LegsColor":
                legsColor = appearanceChoices[j];
                break;
            case "EyesType":
                eyesType = appearanceChoices[j];
                break;
            case "EyesColor":
                eyesColor = appearanceChoices[j];
                break;
            case "StartingHeadPiece":
                startingHeadPiece = appearanceChoices[j];
                break;

        }
        bodyTypeText.text = bodyType;
        bodyColorText.text = bodyColor;
        hairTypeText.text = hairType;
        hairColorText.text = hairColor;
        facialHairText.text = facialHair;
        skinColorText.text = skinColor;
        legsColorText.text = legsColor;
        eyesTypeText.text = eyesType;
        eyesColorText.text = eyesColor;
        startingHeadPieceText.text = startingHeadPiece;
        ShowSlotAgent();
    }
    /// <summary>
    /// Picks every appearance field at random and leaves the stats unchanged. The integer
    /// Random.Range excludes its upper bound, so each index falls between 0 and Count-1. Unlike the
    /// steppers, this method does not consult CanHaveFacialHair or CanHaveStartingHeadpiece, so it
    /// picks facial hair and a headpiece whatever hairType is chosen.
    /// </summary>
    public void RandomizeAppearance()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        bodyType =bodyTypes[UnityEngine.Random.Range(0, bodyTypes.Count)];
        bodyColor=bodyColors[UnityEngine.Random.Range(0, bodyColors.Count)];
        hairType=hairTypes[UnityEngine.Random.Range(0, hairTypes.Count)];
        hairColor=hairColors[UnityEngine.Random.Range(0, hairColors.Count)];
       
        // facialHair is drawn from the full list even when the hairType picked on the line above
        // would block facial-hair changes in the steppers.
        facialHair = facialHairTypes[UnityEngine.Random.Range(0, facialHairTypes.Count)];
        skinColor=skinColors[UnityEngine.Random.Range(0, skinColors.Count)];
        legsColor=legsColors[UnityEngine.Random.Range(0, legsColors.Count)];
        eyesType=eyesTypes[UnityEngine.Random.Range(0, eyesTypes.Count)];
        eyesColor=eyesColors[UnityEngine.Random.Range(0, eyesColors.Count)];
        // startingHeadPiece is likewise drawn from the full list, regardless of the hairType
        // picked above.
        startingHeadPiece = startingHeadPieces[UnityEngine.Random.Range(0, startingHeadPieces.Count)];
        // All ten labels are refreshed before ShowSlotAgent, in the same order as the two
        // steppers.
        bodyTypeText.text = bodyType;
        bodyColorText.text = bodyColor;
        hairTypeText.text = hairType;
        hairColorText.text = hairColor;
        facialHairText.text = facialHair;
        skinColorText.text = skinColor;
        legsColorText.text = legsColor;
        eyesTypeText.text = eyesType;
        eyesColorText.text = eyesColor;
        startingHeadPieceText.text = startingHeadPiece;
        ShowSlotAgent();
    }
}
