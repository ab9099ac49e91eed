/*
 * Describes one entry in a scrolling button list: the label, the menu and scrolling-button kind,
 * highlight flags and display state, links to the menus and creation screen that own the entry,
 * and the saved character, chunk, level, campaign or pack it may stand for. Entries sort
 * alphabetically by their label.
 */
using System;
using UnityEngine;

public class ButtonData : IComparable<ButtonData>  
{
    /// <summary>
    /// Runtime-only links and state are marked NonSerialized so any serializer that honours the
    /// attribute skips them.
    /// </summary>
    [System.NonSerialized] public string menuType;
	[System.NonSerialized] public string scrollingButtonType;
    [System.NonSerialized] public bool scrollingHighlighted, scrollingHighlighted2, scrollingHighlighted3, 
        scrollingHighlighted4;
    [System.NonSerialized] public Sprite highlightedSprite;
    [System.NonSerialized] public string buttonText;
    [System.NonSerialized] public MainGUI mainGUI;
    [System.NonSerialized] public WorldSpaceGUI worldSpaceGUI;
    [System.NonSerialized] public ScrollingMenu scrollingMenu;
    [System.NonSerialized] public CharacterCreation characterCreation;
    [System.NonSerialized] public Canvas canvas;
    [System.NonSerialized] public bool isActive = true;
    [System.NonSerialized] public bool hasCanvas;
    [System.NonSerialized] public bool interactable = true;
    /// <summary>
    /// canvasGroupAlpha is an int, so with its default of 1 it only ever holds whole values, and is
    /// fully opaque unless set to 0.
    /// </summary>
    [System.NonSerialized] public int canvasGroupAlpha = 1, scrollingButtonNum;
    [System.NonSerialized] public Agent agent;

    [System.NonSerialized] public SaveCharacterData saveCharacterData;
    [System.NonSerialized] public ChunkData chunkData;
    [System.NonSerialized] public LevelData levelData;
    [System.NonSerialized] public CampaignData campaignData;
    [System.NonSerialized] public ChunkPackData chunkPackData;

    /// <summary>
    /// These fields lack NonSerialized, unlike the ones above.
    /// </summary>
    public bool resizeTextForBestFit;
    public Unlock scrollingButtonUnlock;
    public InvItem scrollingButtonItem;
    public Trait scrollingButtonTrait;
    public string scrollingButtonAgentName, scrollingButtonConfigName, scrollingButtonLevelFeeling;

    /// <summary>
    /// Compares the labels with string.CompareTo, which is culture-sensitive. A null buttonText on
    /// either entry throws instead of sorting.
    /// </summary>
    public int CompareTo(ButtonData otherData)
    {
        return buttonText.CompareTo(otherData.buttonText);
    }
}
