/*
 * Fills the editor's details pane (a title text, a description text, a sprite image, a color
 * swatch and a chunk preview object) for whichever scrolling-menu button the caller passes in. The
 * single method branches on the shared `scrollingMenuType` field to decide what kind of list is
 * showing, then reads the button's `scrollingButtonType`, label text and `chunkData`. Display text
 * comes from `gc.nameDB`, images from the `gc.gameResources` dictionaries, and randomized entries
 * from `gc.rnd.randomListTableStatic`. Chunk-style entries also call `FillChunkPreviewWindow`, and
 * the music list writes `tempLevelMusic`. Many lookups sit inside try/catch blocks, so a failed
 * lookup hides the image or clears the description rather than throwing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Updates the details pane for one scrolling-menu button, choosing what to show from the
    /// class-level `scrollingMenuType` and the button's own data. Each case writes only the widgets
    /// it names, so anything a case leaves untouched keeps whatever the previous call set. For
    /// example, several cases set only the title, and the old description and image stay on screen.
    /// A `scrollingMenuType` that matches no case changes nothing, because the switch has no
    /// default branch.
    /// </summary>
    public void ShowDetails(ButtonHelper myButtonHelper)
        {
            // Buttons whose type contains five dashes act as list separators. For these the pane
            // is blanked (empty texts, image and swatch disabled, preview hidden) and the method
            // returns before the switch. Because of this early return, the clicked button can
            // never itself be a separator in any case below.
            if (myButtonHelper.scrollingButtonType.Contains("-----"))
            {
                detailsTextTitleLoad.text = "";
                detailsTextDescriptionLoad.text = "";
                detailsTextImageLoad.enabled = false;
                detailsTextImageColor.enabled = false;
                chunkPreviewImage.SetActive(false);
                return;
            }
            // The switch compares plain strings, so a new menu type needs an exact-match case here
            // or its buttons will leave the pane unchanged.
            switch (scrollingMenuType)
            {
                // Saved level files are shown as a chunk: the title comes from the button label,
                // the sprite and color swatch are hidden, and the chunk preview is switched on and
                // refilled from the button's `chunkData`.
                case "LoadFile":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(true);
                    // The chunk description is looked up as a key in the "Object" category. When
                    // the returned text contains "E_", the raw description is shown in its place,
                    // so an unresolved key falls back to the stored text. `name` is declared here,
                    // but its scope is the whole switch block, which is why the later cases assign
                    // it without declaring it.
                    string name = gc.nameDB.GetName(myButtonHelper.chunkData.description, "Object");
                    if (name.Contains("E_"))
                    {
                        name = myButtonHelper.chunkData.description;
                    }
                    detailsTextDescriptionLoad.text = name + "\n";
                    // Shapes 5 and 6 are the only multi-cell sizes. Every other shape value is
                    // reported as a single cell.
                    if (myButtonHelper.chunkData.shape != 5 && myButtonHelper.chunkData.shape != 6)
                    {
                        // Only a positive shape gets a second, localized type line. A shape of 0
                        // or below prints just the size.
                        if (myButtonHelper.chunkData.shape > 0)
                        {
                            // The type label key is built by string concatenation. For example,
                            // shape 3 gives the key "ChunkType3", looked up in the "Interface"
                            // category, so the description ends up as the name, then "1x1", then
                            // that label, each on its own line.
                            detailsTextDescriptionLoad.text += "1x1" + "\n" + gc.nameDB.GetName("ChunkType" + myButtonHelper.chunkData.shape, "Interface");
                        }
                        else
                        {
                            detailsTextDescriptionLoad.text += "1x1";
                        }
                    }
                    else if (myButtonHelper.chunkData.shape == 5)
                    {
                        // Shape 5 is shown as a 1x2 footprint with no type line.
                        detailsTextDescriptionLoad.text += "1x2";
                    }
                    else if (myButtonHelper.chunkData.shape == 6)
                    {
                        // Shape 6 is shown as a 2x2 footprint with no type line.
                        detailsTextDescriptionLoad.text += "2x2";
                    }
                    // The preview is filled after the text is built. It receives the same
                    // `chunkData` that produced the size line, so the text and the preview stay
                    // consistent.
                    FillChunkPreviewWindow(myButtonHelper.chunkData, false);
                    break;
                // This list type produces exactly the same name, size and preview output as
                // "LoadFile". A change to the chunk summary format has to be repeated in every
                // chunk-style case that shares this copy.
                case "LoadChunksFile":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(true);
                    // `name` is reassigned here rather than declared. A second declaration would
                    // collide with the one made in the "LoadFile" section, because both sections
                    // share the same switch scope.
                    name = gc.nameDB.GetName(myButtonHelper.chunkData.description, "Object");
                    if (name.Contains("E_"))
                    {
                        name = myButtonHelper.chunkData.description;
                    }
                    detailsTextDescriptionLoad.text = name + "\n";
                    if (myButtonHelper.chunkData.shape != 5 && myButtonHelper.chunkData.shape != 6)
                    {
                        if (myButtonHelper.chunkData.shape > 0)
                        {
                            detailsTextDescriptionLoad.text += "1x1" + "\n" + gc.nameDB.GetName("ChunkType" + myButtonHelper.chunkData.shape, "Interface");
                        }
                        else
                        {
                            detailsTextDescriptionLoad.text += "1x1";
                        }
                    }
                    else if (myButtonHelper.chunkData.shape == 5)
                    {
                        detailsTextDescriptionLoad.text += "1x2";
                    }
                    else if (myButtonHelper.chunkData.shape == 6)
                    {
                        detailsTextDescriptionLoad.text += "2x2";
                    }
                    FillChunkPreviewWindow(myButtonHelper.chunkData, false);
                    break;
                // Chunk pack entries show only their label. The description is cleared, but the
                // image, swatch and preview keep their previous state.
                case "LoadChunkPacks":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // Downloaded packs are handled the same way: label only, with the description
                // emptied.
                case "LoadChunkPackDownloads":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // Packs offered for a campaign also show only their label.
                case "LoadChunkPacksToCampaign":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // Chunks listed inside a pack use the same chunk summary and preview as saved
                // level files.
                case "LoadChunkPackChunks":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(true);
                    name = gc.nameDB.GetName(myButtonHelper.chunkData.description, "Object");
                    if (name.Contains("E_"))
                    {
                        name = myButtonHelper.chunkData.description;
                    }
                    detailsTextDescriptionLoad.text = name + "\n";
                    if (myButtonHelper.chunkData.shape != 5 && myButtonHelper.chunkData.shape != 6)
                    {
                        if (myButtonHelper.chunkData.shape > 0)
                        {
                            detailsTextDescriptionLoad.text += "1x1" + "\n" + gc.nameDB.GetName("ChunkType" + myButtonHelper.chunkData.shape, "Interface");
                        }
                        else
                        {
                            detailsTextDescriptionLoad.text += "1x1";
                        }
                    }
                    else if (myButtonHelper.chunkData.shape == 5)
                    {
                        detailsTextDescriptionLoad.text += "1x2";
                    }
                    else if (myButtonHelper.chunkData.shape == 6)
                    {
                        detailsTextDescriptionLoad.text += "2x2";
                    }
                    FillChunkPreviewWindow(myButtonHelper.chunkData, false);
                    break;
                // Prefab entries are described from their `chunkData` in the same way as saved
                // chunks.
                case "LoadPrefab":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(true);
                    name = gc.nameDB.GetName(myButtonHelper.chunkData.description, "Object");
                    if (name.Contains("E_"))
                    {
                        name = myButtonHelper.chunkData.description;
                    }
                    detailsTextDescriptionLoad.text = name + "\n";
                    if (myButtonHelper.chunkData.shape != 5 && myButtonHelper.chunkData.shape != 6)
                    {
                        if (myButtonHelper.chunkData.shape > 0)
                        {
                            detailsTextDescriptionLoad.text += "1x1" + "\n" + gc.nameDB.GetName("ChunkType" + myButtonHelper.chunkData.shape, "Interface");
                        }
                        else
                        {
                            detailsTextDescriptionLoad.text += "1x1";
                        }
                    }
                    else if (myButtonHelper.chunkData.shape == 5)
                    {
                        detailsTextDescriptionLoad.text += "1x2";
                    }
                    else if (myButtonHelper.chunkData.shape == 6)
                    {
                        detailsTextDescriptionLoad.text += "2x2";
                    }
                    FillChunkPreviewWindow(myButtonHelper.chunkData, false);
                    break;
                // This chunk picker holds two pseudo-entries, "Empty" and "Randomized", which have
                // fixed help text instead of a chunk summary. The preview is still refilled for
                // them at the end of the case.
                case "LoadChunksPrefab":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(true);
                    // The test uses `Contains`, so any button type that has "Empty" anywhere in it
                    // takes this help text, and it is checked before "Randomized".
                    if (myButtonHelper.scrollingButtonType.Contains("Empty"))
                    {
                        detailsTextDescriptionLoad.text = gc.nameDB.GetName("Help_Empty", "Interface");
                    }
                    else if (myButtonHelper.scrollingButtonType.Contains("Randomized"))
                    {
                        detailsTextDescriptionLoad.text = gc.nameDB.GetName("Help_Randomized", "Interface");
                    }
                    else
                    {
                        // Only this chunk case wraps the summary in a try. If building it throws
                        // (for instance while reading `chunkData`), the description is cleared
                        // instead and execution still reaches the preview call.
                        try
                        {
                            name = gc.nameDB.GetName(myButtonHelper.chunkData.description, "Object");
                            if (name.Contains("E_"))
                            {
                                name = myButtonHelper.chunkData.description;
                            }
                            detailsTextDescriptionLoad.text = name + "\n";
                            if (myButtonHelper.chunkData.shape != 5 && myButtonHelper.chunkData.shape != 6)
                            {
                                if (myButtonHelper.chunkData.shape > 0)
                                {
                                    detailsTextDescriptionLoad.text += "1x1" + "\n" + gc.nameDB.GetName("ChunkType" + myButtonHelper.chunkData.shape, "Interface");
                                }
                                else
                                {
                                    detailsTextDescriptionLoad.text += "1x1";
                                }
                            }
                            else if (myButtonHelper.chunkData.shape == 5)
                            {
                                detailsTextDescriptionLoad.text += "1x2";
                            }
                            else if (myButtonHelper.chunkData.shape == 6)
                            {
                                detailsTextDescriptionLoad.text += "2x2";
                            }
                        }
                        catch
                        {
                            detailsTextDescriptionLoad.text = "";
                        }
                    }
                    FillChunkPreviewWindow(myButtonHelper.chunkData, false);
                    break;
                // Object entries can name either a randomized list or a single object. The lookup
                // into the random list table decides which one applies.
                case "LoadObject":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    try //check for a level design random list with that name
                    {
                        // If no random list exists under this name and the lookup throws, control
                        // jumps to the outer catch and the object sprite is shown instead. A list
                        // that exists but is empty passes through silently, leaving the previous
                        // image and description in place.
                        if (gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList.Count > 0)
                        {
                            detailsTextTitleLoad.text = myButtonHelper.myText.text;
                            detailsTextImageLoad.enabled = false;
                            detailsTextImageColor.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            // A randomized entry is described as a localized "Randomizes" header
                            // followed by one line per element.
                            detailsTextDescriptionLoad.text = gc.nameDB.GetName("Randomizes", "Interface") + ": " + "\n";
                            try
                            {
                                // Each element name is localized in the "Object" category and
                                // falls back to its raw `rName` when the result contains "E_". If
                                // an element fails partway, the whole list text is cleared instead
                                // of being left half-filled.
                                foreach (RandomElement element in gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList)
                                {
                                    string temp = gc.nameDB.GetName(element.rName, "Object");
                                    if (temp.Contains("E_"))
                                    {
                                        temp = element.rName;
                                    }
                                    detailsTextDescriptionLoad.text += temp + "\n";
                                }
                            }
                            catch
                            {
                                detailsTextDescriptionLoad.text = "";
                            }
                        }
                    }
                    catch
                    {
                        //error handler
                        detailsTextDescriptionLoad.text = "";
                        // In the fallback, the sprite is enabled first and then looked up by the
                        // button type in `objectDic`. If that lookup throws, the image is disabled
                        // again. Each `break` inside the try/catch leaves the switch, not a loop.
                        try
                        {
                            detailsTextImageLoad.enabled = true;
                            detailsTextImageLoad.sprite = gc.gameResources.objectDic[myButtonHelper.scrollingButtonType];
                            break;
                        }
                        catch
                        {
                            detailsTextImageLoad.enabled = false;
                            break;
                        }
                    }
                    break;
                // Agent entries can name a randomized agent list, a built-in body, or a custom
                // character. The lookup below decides which one applies before any random list is
                // read.
                case "LoadAgent":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    try //check for a level design random list with that name
                    {
                        // The flag starts true, so a type found in neither form still counts as a
                        // random list, and the table lookup's catch then handles it.
                        bool sucessLookup = true;
                        // `buttonsDataLoad` is scanned in order. Reaching this button's own type
                        // first keeps the flag true, while reaching the 24-dash separator first
                        // sets it false. Only entries listed before that separator are treated as
                        // randomized lists.
                        for (int i = 0; i < buttonsDataLoad.Count; i++)
                        {
                            if (buttonsDataLoad[i].scrollingButtonType == myButtonHelper.scrollingButtonType)
                            {
                                break;
                            }
                            else if (buttonsDataLoad[i].scrollingButtonType == "------------------------")
                            {
                                sucessLookup = false;
                                break;
                            }
                        }
                        if (sucessLookup)
                        {
                            // Element names for agent lists are localized in the "Agent" category
                            // rather than "Object". The "E_" fallback to the raw `rName` still
                            // applies.
                            if (gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList.Count > 0)
                            {
                                detailsTextTitleLoad.text = myButtonHelper.myText.text;
                                detailsTextImageLoad.enabled = false;
                                detailsTextImageColor.enabled = false;
                                chunkPreviewImage.SetActive(false);
                                detailsTextDescriptionLoad.text = gc.nameDB.GetName("Randomizes", "Interface") + ": " + "\n";
                                try
                                {
                                    foreach (RandomElement element in gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList)
                                    {
                                        string temp = gc.nameDB.GetName(element.rName, "Agent");
                                        if (temp.Contains("E_"))
                                        {
                                            temp = element.rName;
                                        }
                                        detailsTextDescriptionLoad.text += temp + "\n";
                                    }
                                }
                                catch
                                {
                                    detailsTextDescriptionLoad.text = "";
                                }
                            }
                        }
                        else
                        {
                            //error handler
                            detailsTextDescriptionLoad.text = "";
                            // For a non-random agent, the sprite key is the button type with "S"
                            // appended, so a type "X" looks up "XS" in `bodyDic`.
                            try
                            {
                                detailsTextImageLoad.enabled = true;
                                detailsTextImageLoad.sprite = gc.gameResources.bodyDic[myButtonHelper.scrollingButtonType + "S"];
                                break;
                            }
                            catch
                            {
                                // When no body sprite exists under that key, `customCharacterList`
                                // is searched for a character whose `characterName` equals the
                                // button type. The matched character's `bodyType` plus "S"
                                // supplies the sprite. The image stays enabled from the earlier
                                // step.
                                try
                                {
                                    bool foundCharacter = false;
                                    for (int i = 0; i < customCharacterList.Count; i++)
                                    {
                                        if (customCharacterList[i].characterName == myButtonHelper.scrollingButtonType)
                                        {
                                            detailsTextImageLoad.sprite = gc.gameResources.bodyDic[customCharacterList[i].bodyType + "S"];
                                            foundCharacter = true;
                                            break;
                                        }
                                    }
                                    // If no custom character matches, the image is hidden so that
                                    // a stale sprite from an earlier hover is not shown.
                                    if (foundCharacter == false)
                                    {
                                        detailsTextImageLoad.enabled = false;
                                    }
                                }
                                catch
                                {
                                    detailsTextImageLoad.enabled = false;
                                    break;
                                }
                                // This `break` ends the switch once the custom-character search
                                // finishes, whether or not a sprite was found.
                                break;
                            }
                        }
                    }
                    catch
                    {
                        //error handler
                        detailsTextDescriptionLoad.text = "";
                        // Reached when the random list table lookup throws for an agent that the
                        // scan treated as a list. The pane then falls back to the same body sprite
                        // lookup ("S" suffix), without the custom-character search.
                        try
                        {
                            detailsTextImageLoad.enabled = true;
                            detailsTextImageLoad.sprite = gc.gameResources.bodyDic[myButtonHelper.scrollingButtonType + "S"];
                            break;
                        }
                        catch
                        {
                            detailsTextImageLoad.enabled = false;
                            break;
                        }
                    }
                    break;
                // Item entries show their `itemDic` sprite and a localized text from the
                // "Description" category.
                case "LoadItem":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    // The image is enabled before the lookup, and the catch disables it, so a
                    // missing sprite hides the image rather than showing the previous one.
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    // A description containing "E_" is treated as unresolved and blanked, unlike
                    // object names, which fall back to their raw key.
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // Wall entries follow the object pattern: first a randomized list check, then a
                // single sprite.
                case "LoadWall":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    try //check for a level design random list with that name
                    {
                        if (gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList.Count > 0)
                        {
                            detailsTextTitleLoad.text = myButtonHelper.myText.text;
                            detailsTextImageLoad.enabled = false;
                            detailsTextImageColor.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            detailsTextDescriptionLoad.text = gc.nameDB.GetName("Randomizes", "Interface") + ": " + "\n";
                            try
                            {
                                foreach (RandomElement element in gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList)
                                {
                                    string temp = gc.nameDB.GetName(element.rName, "Object");
                                    if (temp.Contains("E_"))
                                    {
                                        temp = element.rName;
                                    }
                                    detailsTextDescriptionLoad.text += temp + "\n";
                                }
                            }
                            catch
                            {
                                detailsTextDescriptionLoad.text = "";
                            }
                        }
                    }
                    catch
                    {
                        //error handler
                        detailsTextDescriptionLoad.text = "";
                        // The fallback tries `wallDic` first and then `objectDic`, using the same
                        // button type key. The image is disabled only when both lookups throw.
                        try
                        {
                            detailsTextImageLoad.enabled = true;
                            detailsTextImageLoad.sprite = gc.gameResources.wallDic[myButtonHelper.scrollingButtonType];
                            break;
                        }
                        catch
                        {
                            try
                            {
                                detailsTextImageLoad.enabled = true;
                                detailsTextImageLoad.sprite = gc.gameResources.objectDic[myButtonHelper.scrollingButtonType];
                                break;
                            }
                            catch
                            {
                                detailsTextImageLoad.enabled = false;
                                break;
                            }
                        }
                    }
                    break;
                // Floor entries mirror walls, with `floorDic` taking the place of `wallDic`.
                case "LoadFloor":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    try //check for a level design random list with that name
                    {
                        if (gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList.Count > 0)
                        {
                            detailsTextTitleLoad.text = myButtonHelper.myText.text;
                            detailsTextImageLoad.enabled = false;
                            detailsTextImageColor.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            detailsTextDescriptionLoad.text = gc.nameDB.GetName("Randomizes", "Interface") + ": " + "\n";
                            try
                            {
                                foreach (RandomElement element in gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList)
                                {
                                    string temp = gc.nameDB.GetName(element.rName, "Object");
                                    if (temp.Contains("E_"))
                                    {
                                        temp = element.rName;
                                    }
                                    detailsTextDescriptionLoad.text += temp + "\n";
                                }
                            }
                            catch
                            {
                                detailsTextDescriptionLoad.text = "";
                            }
                        }
                    }
                    catch
                    {
                        //error handler
                        detailsTextDescriptionLoad.text = "";
                        // The `floorDic` sprite wins, `objectDic` is the second choice, and the
                        // image is hidden when neither lookup succeeds.
                        try
                        {
                            detailsTextImageLoad.enabled = true;
                            detailsTextImageLoad.sprite = gc.gameResources.floorDic[myButtonHelper.scrollingButtonType];
                            break;
                        }
                        catch
                        {
                            try
                            {
                                detailsTextImageLoad.enabled = true;
                                detailsTextImageLoad.sprite = gc.gameResources.objectDic[myButtonHelper.scrollingButtonType];
                                break;
                            }
                            catch
                            {
                                detailsTextImageLoad.enabled = false;
                                break;
                            }
                        }
                    }
                    break;
                // Light entries show a color swatch rather than a sprite when they are not a
                // randomized list.
                case "LoadLight":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    try //check for a level design random list with that name
                    {
                        if (gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList.Count > 0)
                        {
                            detailsTextTitleLoad.text = myButtonHelper.myText.text;
                            detailsTextImageLoad.enabled = false;
                            detailsTextImageColor.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            detailsTextDescriptionLoad.text = gc.nameDB.GetName("Randomizes", "Interface") + ": " + "\n";
                            try
                            {
                                foreach (RandomElement element in gc.rnd.randomListTableStatic[myButtonHelper.scrollingButtonType].elementList)
                                {
                                    string temp = gc.nameDB.GetName(element.rName, "Object");
                                    if (temp.Contains("E_"))
                                    {
                                        temp = element.rName;
                                    }
                                    detailsTextDescriptionLoad.text += temp + "\n";
                                }
                            }
                            catch
                            {
                                detailsTextDescriptionLoad.text = "";
                            }
                        }
                    }
                    catch
                    {
                        //error handler
                        detailsTextDescriptionLoad.text = "";
                        // The sprite image and preview are hidden so that only the swatch is
                        // visible. Its color comes from `gc.spawnerMain.GetLightColor` for the
                        // button type.
                        try
                        {
                            detailsTextImageLoad.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            detailsTextImageColor.enabled = true;
                            detailsTextImageColor.color = gc.spawnerMain.GetLightColor(myButtonHelper.scrollingButtonType);
                            break;
                        }
                        catch
                        {
                            // If fetching the color throws, all three visuals are hidden, leaving
                            // just the title and the cleared description.
                            detailsTextImageLoad.enabled = false;
                            detailsTextImageColor.enabled = false;
                            chunkPreviewImage.SetActive(false);
                            break;
                        }
                    }
                    break;
                // Goal and direction entries show only their label, with the description cleared.
                case "LoadGoal":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                case "LoadDirection":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // The extra-variable pickers for doors, flame grates, laser emitters and elevators
                // also show only their label.
                case "LoadExtraVarsDoor":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                case "LoadExtraVarsFlameGrate":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                case "LoadExtraVarsLaserEmitter":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                case "LoadExtraVarsElevator":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // Chest and agent-item extra-variable pickers list items, so each one repeats the
                // "LoadItem" sprite-plus-description logic keyed by the button type.
                case "LoadExtraVarsStringChest":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // Same item display as the first chest picker: the `itemDic` sprite, plus a
                // "Description" text blanked when it contains "E_".
                case "LoadExtraVarsString2Chest":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // Same item display as the first chest picker, for the third chest variable.
                case "LoadExtraVarsString3Chest":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // The agent item pickers use the identical item sprite and description lookup.
                case "LoadExtraVarsStringAgentItems":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // Same item display as the first agent item picker.
                case "LoadExtraVarsStringAgentItems2":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // Same item display as the first agent item picker.
                case "LoadExtraVarsStringAgentItems3":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextImageLoad.enabled = true;
                    try
                    {
                        detailsTextImageLoad.sprite = gc.gameResources.itemDic[myButtonHelper.scrollingButtonType];
                    }
                    catch
                    {
                        detailsTextImageLoad.enabled = false;
                    }

                    detailsTextDescriptionLoad.text = gc.nameDB.GetName(myButtonHelper.scrollingButtonType, "Description");
                    if (detailsTextDescriptionLoad.text.Contains("E_"))
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    break;
                // The protected-property picker shows only its label and clears the description.
                case "LoadProtectsProperty":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    break;
                // Level and campaign lists clear every visual: empty description, and sprite,
                // swatch and preview all hidden. Only the title remains.
                case "LoadLevels":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(false);
                    break;
                case "LoadLevelListCampaign":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(false);
                    break;
                case "LoadCampaigns":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(false);
                    break;
                case "LoadCampaignDownloads":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = "";
                    detailsTextImageLoad.enabled = false;
                    detailsTextImageColor.enabled = false;
                    chunkPreviewImage.SetActive(false);
                    break;
                // The following option lists set only the title. The description, image, swatch
                // and preview keep whatever the last call left.
                case "LoadLevelFeatures":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadLevelThemes":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadLevelThemesChunk":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                // The "None" entry has no description. Any other disaster builds its key as
                // "LevelFeeling" plus the type plus "_Desc", looked up in the "Description"
                // category.
                case "LoadDisasters":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    if (myButtonHelper.scrollingButtonType == "None")
                    {
                        detailsTextDescriptionLoad.text = "";
                    }
                    else
                    {
                        // With no "E_" check here, the lookup's result is shown exactly as
                        // returned.
                        detailsTextDescriptionLoad.text = gc.nameDB.GetName("LevelFeeling" + myButtonHelper.scrollingButtonType + "_Desc", "Description");
                    }
                    break;
                // Besides the title, selecting a music entry stores its type in the shared
                // `tempLevelMusic` field. This is the only case that changes state outside the
                // pane's widgets.
                case "LoadMusic":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    tempLevelMusic = myButtonHelper.scrollingButtonType;
                    break;
                case "LoadDifficulty":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadRandomizeLevelContent":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadRandomizeQuests":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadAllowTeleport":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadUseOnlyChunkPacks":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                // A level mutator's description key is "D_" followed by the button type, taken
                // from the "Unlock" category.
                case "LoadMutatorsLevel":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    detailsTextDescriptionLoad.text = gc.nameDB.GetName("D_" + myButtonHelper.scrollingButtonType, "Unlock");
                    break;
                case "LoadMutatorsCampaign":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    // Campaign mutators whose type contains "NoD_" share a single description key.
                    // All other types use the "D_" prefix pattern, as level mutators do.
                    if (myButtonHelper.scrollingButtonType.Contains("NoD_"))
                    {
                        detailsTextDescriptionLoad.text = gc.nameDB.GetName("NoDisasterDescription", "Unlock");
                    }
                    else
                    {
                        detailsTextDescriptionLoad.text = gc.nameDB.GetName("D_" + myButtonHelper.scrollingButtonType, "Unlock");
                    }
                    break;
                // The character, chunk description, special type and quest lists show only their
                // label.
                case "LoadCharactersCampaign":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadCharactersCampaign2":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadCharactersCampaign3":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadCharactersCampaign4":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadCharactersTesting":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadChunkDescription":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadChunkSpecialType":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
                case "LoadQuests":
                    detailsTextTitleLoad.text = myButtonHelper.myText.text;
                    break;
            }
        }
}
