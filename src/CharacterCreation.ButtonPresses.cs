/*
 * Handles a click on a character-creation scroller button, choosing a branch by where the click
 * came from: the Load screen, or the Item, Trait, Ability or BigQuest lists. Item and Trait
 * buttons toggle entries in named lists through AddToList and RemoveFromList, so several can be
 * picked at once. Ability and BigQuest allow one pick, kept in abilityChosen or bigQuestChosen.
 * Each toggle updates the live button and its ButtonData entry in the matching buttonsData list,
 * and the visible cells are then redrawn with RefreshActiveCellViews.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// The branches are tested in order: selectedSpace first, then unlockType, then menuType.
    /// scrollingButtonNum indexes the buttonsData list of the branch taken, so it must be within
    /// that list's range.
    /// </summary>
    public void PushedButton(ButtonHelper myButton)
    {
        if (selectedSpace == "Load")
        {
            // The data entry is read before the delete or load call runs, so RefreshContent below
            // gets the entry as it was looked up at the start.
            ButtonData data = buttonsDataLoad[myButton.scrollingButtonNum];

            if (deleteMode)
            {
                OpenDeletePrompt(myButton.scrollingButtonType);
            }
            else
            {
                DoLoad(myButton.scrollingButtonType);
            }
            // Any exception from redrawing the button is swallowed, so a failed refresh never
            // stops the load or delete from completing.
            try
            {
                myButton.RefreshContent(data);
            }
            catch { }
            // Returning here skips CreatePointTallyText at the end, so a Load click never
            // recomputes the tally.
            return;
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Item")
        {
            ButtonData data = buttonsDataItems[myButton.scrollingButtonNum];
          
            // ClearAllItems is tested before the unlocked check, so it works whether or not its
            // own unlock is set. It clears only the ButtonData entries and the Items list, and the
            // refresh at the end of the branch redraws the cells.
            if (myButton.scrollingButtonType == "ClearAllItems")
            {
                foreach (ButtonData buttonData in buttonsDataItems)
                {
                    if (buttonData.scrollingHighlighted)
                    {
                        buttonData.scrollingHighlighted = false;
                        buttonData.highlightedSprite = solidObjectButton;
                        RemoveFromList("Items", buttonData.scrollingButtonType);
                    }
                }

                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
            }
            else if (!myButton.scrollingButtonUnlock.unlocked)
            {
                gc.audioHandler.PlayMust(agent, "CantDo");
            }
            else if (!myButton.scrollingHighlighted)
            {
                // DoCancellations is given the button before it is highlighted or added to the
                // list.
                DoCancellations(myButton);

                myButton.scrollingHighlighted = true;
                // A new SpriteState sets only highlightedSprite, so any other sprites on the
                // button's sprite state are left unset.
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = newSpriteState;
                AddToList("Items", myButton.scrollingButtonType);
                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");

                // The data entry mirrors the live button so that a redraw from the data shows the
                // same selection.
                data.scrollingHighlighted = true;
                data.highlightedSprite = solidObjectButtonSelected;
            }
            else
            {
                myButton.scrollingHighlighted = false;
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButton;
                myButton.button.spriteState = newSpriteState;
                RemoveFromList("Items", myButton.scrollingButtonType);
                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                data.scrollingHighlighted = false;
                data.highlightedSprite = solidObjectButton;
            }
            // Runs after every Item click, including a refused one, so the visible cells always
            // match buttonsDataItems.
            scrollerControllerItems.myScroller.RefreshActiveCellViews();
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
        {
            ButtonData data = buttonsDataTraits[myButton.scrollingButtonNum];

            if (myButton.scrollingButtonType == "ClearAllTraits")
            {
                foreach (ButtonData buttonData in buttonsDataTraits)
                {
                    if (buttonData.scrollingHighlighted)
                    {
                        buttonData.scrollingHighlighted = false;
                        buttonData.highlightedSprite = solidObjectButton;
                        RemoveFromList("Traits", buttonData.scrollingButtonType);
                    }
                }

                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
            }
            else
            {
                // A trait may be picked if it is unlocked or if at least one prerequisite is
                // unlocked as an Agent. For example, with prerequisites A and B where only B is
                // unlocked, prereqSatisfied becomes true and a locked trait can still be chosen.
                // With no prerequisites, prereqSatisfied stays false and the trait must be
                // unlocked.
                Unlock unlockThis = myButton.scrollingButtonUnlock;
                bool prereqSatisfied = false;

                foreach (string toCheck in unlockThis.prerequisites)
                {
                    if (gc.unlocks.IsUnlocked(toCheck, "Agent"))
                    {
                        prereqSatisfied = true;
                    }
                }

                if (!unlockThis.unlocked && !prereqSatisfied)
                {
                    gc.audioHandler.PlayMust(agent, "CantDo");
                }
                else if (!myButton.scrollingHighlighted)
                {
                    // As with items, DoCancellations runs before the trait is highlighted and
                    // added to the Traits list.
                    DoCancellations(myButton);

                    myButton.scrollingHighlighted = true;
                    SpriteState newSpriteState = new SpriteState();
                    newSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                    myButton.button.spriteState = newSpriteState;
                    AddToList("Traits", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    data.scrollingHighlighted = true;
                    data.highlightedSprite = solidObjectButtonSelected;
                }
                else
                {
                    myButton.scrollingHighlighted = false;
                    SpriteState newSpriteState = new SpriteState();
                    newSpriteState.highlightedSprite = myButton.solidObjectButton;
                    myButton.button.spriteState = newSpriteState;

                    RemoveFromList("Traits", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    data.scrollingHighlighted = false;
                    data.highlightedSprite = solidObjectButton;
                }
            }

            scrollerControllerTraits.myScroller.RefreshActiveCellViews();
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
        {
            ButtonData data = buttonsDataAbilities[myButton.scrollingButtonNum];

            // An ability counts as unavailable when its button is not interactable or its label
            // contains "??".
            if (!myButton.button.interactable || myButton.myText.text.Contains("??"))
            {
                gc.audioHandler.PlayMust(agent, "CantDo");
            }
            else if (!myButton.scrollingHighlighted)
            {
                DoCancellations(myButton);

                // Resetting every ability entry keeps at most one ability highlighted in the data.
                // Only the ButtonData entries are reset here; the flags and sprites of other live
                // buttons are not.
                foreach (ButtonData buttonData in buttonsDataAbilities)
                {
                    buttonData.scrollingHighlighted = false;
                    buttonData.highlightedSprite = solidObjectButton;
                }

                myButton.scrollingHighlighted = true;
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = newSpriteState;
                abilityChosen = myButton.scrollingButtonType;
                data.scrollingHighlighted = true;
                data.highlightedSprite = solidObjectButtonSelected;
                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");
            }
            else
            {
                // turn off highlight if it's already highlighted
                myButton.scrollingHighlighted = false;
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButton;
                myButton.button.spriteState = newSpriteState;

                // An empty string means no ability is chosen.
                abilityChosen = "";

                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");
                data.scrollingHighlighted = false;
                data.highlightedSprite = solidObjectButton;
                // Only deselecting redraws the button directly. Any exception is swallowed, and
                // the scroller refresh below still runs.
                try
                {
                    myButton.RefreshContent(data);
                }
                catch{}
            }

            scrollerControllerAbilities.myScroller.RefreshActiveCellViews();

        }
        else if (myButton.menuType == "BigQuest")
        {
            // This branch is chosen by menuType rather than unlockType, so a button whose
            // unlockType matched an earlier branch never gets here.
            ButtonData data = buttonsDataBigQuests[myButton.scrollingButtonNum];

            if (!myButton.button.interactable || myButton.myText.text.Contains("??"))
            {
                gc.audioHandler.PlayMust(agent, "CantDo");
            }
            else if (!myButton.scrollingHighlighted)
            {
                DoCancellations(myButton);

                // As with abilities, clearing every quest entry first leaves only the newly picked
                // quest highlighted in the data.
                foreach (ButtonData buttonData in buttonsDataBigQuests)
                {
                    buttonData.scrollingHighlighted = false;
                    buttonData.highlightedSprite = solidObjectButton;
                }


                myButton.scrollingHighlighted = true;
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = newSpriteState;
                bigQuestChosen = myButton.scrollingButtonType;
                data.scrollingHighlighted = true;
                data.highlightedSprite = solidObjectButtonSelected;
                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");

            }
            else
            {
                // turn off highlight if it's already highlighted
                myButton.scrollingHighlighted = false;
                SpriteState newSpriteState = new SpriteState();
                newSpriteState.highlightedSprite = myButton.solidObjectButton;
                myButton.button.spriteState = newSpriteState;

                // An empty string means no big quest is chosen.
                bigQuestChosen = "";

                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");
                data.scrollingHighlighted = false;
                data.highlightedSprite = solidObjectButton;
                try
                {
                    myButton.RefreshContent(data);
                }
                catch { }
            }

            scrollerControllerBigQuests.myScroller.RefreshActiveCellViews();

        }

        // Runs after every non-Load click, including refused ones, so the tally text is rebuilt
        // from the current lists and choices.
        CreatePointTallyText();
    }

    public void DoDetailsScroll(float scrollDelta)
    {
    }
}
