/*
 * Feeds a recycling scroller from one of several button-data lists, picked by the menuType string.
 * The lists live on the parent scrolling menu, the grandparent character-creation screen, or the
 * game's level editor. RefreshMenuData registers this object as the scroller's delegate and
 * reloads it. The scroller then calls back for the row count, a fixed row height, and a pooled
 * button view filled from the list entry at each index.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class ScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public GameController gc;

    private List<ButtonData> myButtonsData;

    public EnhancedScroller myScroller;
    public ButtonHelper scrollingMenuButtonPrefab;
    public ScrollingMenu scrollingMenu;
    public CharacterCreation characterCreation;
    public string menuType;

    /// <summary>
    /// Depends on hierarchy position: the parent must hold ScrollingMenu and the grandparent
    /// CharacterCreation for the modes that read them.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        scrollingMenu = transform.parent.GetComponent<ScrollingMenu>();
        characterCreation = transform.parent.transform.parent.GetComponent<CharacterCreation>();
    }

    /// <summary>
    /// Must run after the matching list is filled, since reloading reads its count and entries at
    /// once.
    /// </summary>
    public void RefreshMenuData(bool justLoadedMenu)
    {
        myScroller.Delegate = this;

        // A freshly opened menu always starts at the top of the list, ignoring any old scrollbar
        // position.
        if (justLoadedMenu)
        {
            myScroller.ReloadData(0f);
            return;
        }
        // The scrollbar's value is flipped to get the scroller's position factor: a scrollbar
        // value of 1 gives 0, and 0.25 gives 0.75. This keeps the list where it was across a
        // reload. An unmatched menuType reloads nothing.
        switch (menuType)
        {
            case "ScrollingMenu":
                myScroller.ReloadData(1 - scrollingMenu.scrollBar.value);
                break;
            case "Load":
                myScroller.ReloadData(1 - characterCreation.scrollBarLoad.value);
                break;
            case "Traits":
                myScroller.ReloadData(1 - characterCreation.scrollBarTraits.value);
                break;
            case "Items":
                myScroller.ReloadData(1 - characterCreation.scrollBarItems.value);
                break;
            case "Abilities":
                myScroller.ReloadData(1 - characterCreation.scrollBarAbilities.value);
                break;
            case "BigQuest":
                myScroller.ReloadData(1 - characterCreation.scrollBarBigQuests.value);
                break;
            case "LevelEditorLoad":
                myScroller.ReloadData(1 - gc.levelEditor.scrollBarLoad.value);
                break;
        }			
    }

    #region EnhancedScroller Handlers	
    /// <summary>
    /// Must give the count of the same list GetCellView indexes into, or indexing will go past its
    /// end. An unmatched menuType yields an empty scroller.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        switch (menuType)
        {
            case "ScrollingMenu":
                return scrollingMenu.buttonsData.Count;
            case "Load":
                return characterCreation.buttonsDataLoad.Count;
            case "Traits":
                return characterCreation.buttonsDataTraits.Count;
            case "Items":
                return characterCreation.buttonsDataItems.Count;
            case "Abilities":
                return characterCreation.buttonsDataAbilities.Count;
            case "BigQuest":
                return characterCreation.buttonsDataBigQuests.Count;
            case "LevelEditorLoad":
                return gc.levelEditor.buttonsDataLoad.Count;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Every row is given the same 46-unit height, whatever its data index.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 46f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Takes a recycled instance of the button prefab from the scroller's pool, or a new one.
        var cellView = scroller.GetCellView(scrollingMenuButtonPrefab) as ButtonHelper;

        // An unmatched menuType returns the view without refreshing its content.
        switch (menuType)
        {
            case "ScrollingMenu":
                cellView.RefreshContent(scrollingMenu.buttonsData[dataIndex]);
                break;
            case "Load":
                cellView.RefreshContent(characterCreation.buttonsDataLoad[dataIndex]);
                break;
            case "Traits":
                cellView.RefreshContent(characterCreation.buttonsDataTraits[dataIndex]);
                break;
            case "Items":
                cellView.RefreshContent(characterCreation.buttonsDataItems[dataIndex]);
                break;
            case "Abilities":
                cellView.RefreshContent(characterCreation.buttonsDataAbilities[dataIndex]);
                break;
            case "BigQuest":
                cellView.RefreshContent(characterCreation.buttonsDataBigQuests[dataIndex]);
                break;
            case "LevelEditorLoad":
                cellView.RefreshContent(gc.levelEditor.buttonsDataLoad[dataIndex]);
                break;
        }

        return cellView;
    }
    #endregion
}
