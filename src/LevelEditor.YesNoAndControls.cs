/*
 * Runs the level editor's confirmation dialog, its camera and layer controls, play-testing, and
 * mouse-press handling. OpenYesNoSelection fills the dialog text for a type key and stores the
 * key, info string and button helper in yesNoType, yesNoInfo and yesNoButtonHelper;
 * PressedYesButton later dispatches on that stored key, so the dialog must be opened before either
 * answer button is pressed. PressedPlayButton saves the current chunk, level or campaign, hides
 * the editor tilemaps, restarts the game and deactivates the editor; ReturnToLevelEditor reverses
 * those flags and visuals. PressedMouseButton either starts a drag rectangle that HeldMouseButton
 * then resizes, or routes the click to tile actions.
 */
using Steamworks;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Builds the question text from the type key, appends folder paths or warnings, and decides
    /// whether the edge-warning line is shown. Any key not matched below keeps the generic text
    /// looked up under AreYouSure. Nothing is run here; the choice is only carried out when
    /// PressedYesButton reads the stored fields.
    /// </summary>
    public void OpenYesNoSelection(string myType, string myInfo, ButtonHelper myButtonHelper)
    {
        Text component = yesNoSelection.transform.Find("YesNoText").GetComponent<Text>();
        component.text = gc.nameDB.GetName("AreYouSure", "Interface");
        // Set only by the chunk-save edge scan below; it decides at the end whether the warning
        // text object is shown.
        bool flag = false;
        Text component2 = yesNoSelection.transform.Find("YesNoWarningText").GetComponent<Text>();
        if (myType == "Save")
        {
            component.text = gc.nameDB.GetName("AreYouSureSave", "Interface") + " " + this.chunkNameField.text + ".dat";
            component.text = component.text + "\n" + gc.nameDB.GetName("Help_LoadFile", "Interface");
            // Save folder root: Application.persistentDataPath, unless gc.usingMyDocuments is set
            // on a build that is not Mac, Linux or UWP, in which case it is the MyDocuments folder
            // plus gc.dataFolder. Each Extract branch below repeats this same choice.
            string str = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            // The mode flags are tested in the order level, campaign, chunk pack; if none is set
            // the editor is treated as editing a single chunk.
            if (this.levelMode)
            {
                component.text = component.text + "\n" + str + "/Levels/";
            }
            else if (this.campaignMode)
            {
                string text = "/Campaigns/";
                component.text = component.text + "\n" + str + text;
            }
            else if (this.chunkPacksMode)
            {
                string text2 = "/ChunkPacks/";
                component.text = component.text + "\n" + str + text2;
            }
            else
            {
                component.text = component.text + "\n" + str + "/Chunks/";
                // Scans filled wall tiles for one lying on the chunk's outer border. The first hit
                // sets the warning and stops the loop, so the warning shows at most once however
                // many edge walls exist.
                for (int i = 0; i < this.wallTiles.Count; i++)
                {
                    if (this.wallTiles[i].tileFilled)
                    {
                        // Border limits depend on chunk shape: shape 5 is 15 wide and 31 tall,
                        // shape 6 is 31 by 31, and every other shape is 15 by 15. For example, in
                        // shape 0 a filled wall at posX 15, posY 7 matches the east border and
                        // triggers the warning.
                        int num = 15;
                        int num2 = 15;
                        if (this.chunkShape == 5)
                        {
                            num2 = 31;
                        }
                        if (this.chunkShape == 6)
                        {
                            num = 31;
                            num2 = 31;
                        }
                        // Positions are compared with exact float equality, so only tiles placed
                        // exactly on 0 or the limit count as edge tiles.
                        if (this.wallTiles[i].posX == 0f || this.wallTiles[i].posY == 0f || this.wallTiles[i].posX == (float)num || this.wallTiles[i].posY == (float)num2)
                        {
                            flag = true;
                            component2.text = gc.nameDB.GetName("ChunkEdgeWarning", "Interface");
                            break;
                        }
                    }
                }
            }
        }
        else if (myType == "OverwriteFile")
        {
            // For OverwriteFile, myInfo holds the file name, shown with a .dat extension.
            component.text = gc.nameDB.GetName(myType, "Interface");
            component.text = component.text + "\n" + myInfo + ".dat";
        }
        else if (myType == "ExtractChunksYesNo")
        {
            component.text = gc.nameDB.GetName(myType, "Interface") + " ";
            string str2 = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            component.text = component.text + "\n" + str2 + "/Chunks/";
        }
        else if (myType == "ExtractLevelsYesNo")
        {
            component.text = gc.nameDB.GetName(myType, "Interface") + " ";
            string str3 = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str3 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            component.text = component.text + "\n" + str3 + "/Levels/";
        }
        else if (myType == "ExtractChunkPacksYesNo")
        {
            component.text = gc.nameDB.GetName(myType, "Interface") + " ";
            string str4 = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str4 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            component.text = component.text + "\n" + str4 + "/ChunkPacks/";
        }
        else if (myType == "ExtractCustomCharactersYesNo")
        {
            component.text = gc.nameDB.GetName(myType, "Interface") + " ";
            string str5 = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str5 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            // Custom characters are extracted under CloudData/Characters rather than a top-level
            // folder like the other kinds.
            component.text = component.text + "\n" + str5 + "/CloudData/Characters/";
        }
        else if (myType == "ExtractChunksPackYesNo")
        {
            // ExtractChunksPackYesNo and ExtractChunkPacksYesNo show the same ChunkPacks folder
            // but map to different extract methods in PressedYesButton.
            component.text = gc.nameDB.GetName(myType, "Interface") + " ";
            string str6 = Application.persistentDataPath;
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
            {
                str6 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            component.text = component.text + "\n" + str6 + "/ChunkPacks/";
        }
        else if (myType == "RefreshChunksYesNo" || myType == "RefreshLevelsYesNo" || myType == "RefreshCustomCharactersYesNo" || myType == "RefreshChunksPackYesNo" || myType == "RefreshChunksInLevelsYesNo" || myType == "RefreshChunksInCampaignsYesNo" || myType == "RefreshChunksInChunkPacksYesNo" || myType == "RefreshLevelsInCampaignsYesNo" || myType == "RefreshChunkPacksInCampaignsYesNo" || myType == "RefreshChunkPacksYesNo")
        {
            component.text = gc.nameDB.GetName(myType, "Interface");
        }
        else if (myType == "SubmitWorkshopContent")
        {
            // Appends to the generic AreYouSure text rather than replacing it, so this dialog
            // shows the question plus one or two warnings.
            component.text = component.text + "\n\n" + gc.nameDB.GetName("SubmitWorkshopContentWarning1", "Interface");
            // The second warning is added only when an existing published file ID is held and the
            // publish-as-new checkbox is ticked.
            if (this.curPublishedFileID != PublishedFileId_t.Invalid && this.workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>().isOn)
            {
                component.text = component.text + "\n\n" + gc.nameDB.GetName("SubmitWorkshopContentWarning2", "Interface");
            }
        }
        // The warning text object is hidden on every call where no edge wall was found, so a
        // warning from an earlier save dialog never lingers.
        if (flag)
        {
            component2.gameObject.SetActive(true);
        }
        else
        {
            component2.gameObject.SetActive(false);
        }
        // These three fields are the only link to PressedYesButton and PressedNoButton; opening
        // the dialog again overwrites them.
        this.yesNoType = myType;
        this.yesNoInfo = myInfo;
        this.yesNoButtonHelper = myButtonHelper;
        this.HideTopMenus();
        this.yesNoSelection.SetActive(true);
    }

    /// <summary>
    /// Carries out the action stored by OpenYesNoSelection. Several keys reach the same method: the
    /// three chunk-pack load keys all call PressedLoadChunkPackButton with the stored button
    /// helper, and both campaign load keys call PressedLoadCampaignButton. A key with no case does
    /// nothing but still closes the dialog and records a yes answer.
    /// </summary>
    public void PressedYesButton()
    {
        switch (this.yesNoType)
        {
            case "Save":
                this.PressedSave2();
                break;
            // After the chunks action runs, the initial shape selection panel is opened so the
            // user picks a chunk shape next.
            case "Chunks":
                this.PressedChunksButton2();
                this.initialSelection.SetActive(true);
                break;
            case "Levels":
                this.PressedLevelsButton2();
                break;
            case "Campaigns":
                this.PressedCampaignsButton2();
                break;
            case "ChunkPacks":
                this.PressedChunkPacksButton2();
                break;
            case "LoadChunkPacks":
                this.PressedLoadChunkPackButton(this.yesNoButtonHelper);
                break;
            case "LoadChunkPackDownloads":
                this.PressedLoadChunkPackButton(this.yesNoButtonHelper);
                break;
            case "LoadChunkPacksToCampaign":
                this.PressedLoadChunkPackButton(this.yesNoButtonHelper);
                break;
            case "LoadChunkFromPrefab":
                this.LoadChunkFromPrefab(this.yesNoInfo, this.yesNoButtonHelper);
                break;
            case "LoadChunkFromFile":
                this.LoadChunkFromFile(this.yesNoInfo, this.yesNoButtonHelper);
                break;
            case "LoadLevels":
                this.PressedLoadLevelButton(this.yesNoButtonHelper);
                break;
            case "LoadCampaigns":
                this.PressedLoadCampaignButton(this.yesNoButtonHelper);
                break;
            case "LoadCampaignDownloads":
                this.PressedLoadCampaignButton(this.yesNoButtonHelper);
                break;
            // The New keys drop the load menu after starting the new item; NewChunk goes straight
            // to shape selection.
            case "NewChunk":
                this.initialSelection.SetActive(true);
                this.DeactivateLoadMenu();
                break;
            case "NewLevel":
                this.PressedLevelsButton2();
                this.DeactivateLoadMenu();
                break;
            case "NewChunkPack":
                this.PressedChunkPacksButton2();
                this.DeactivateLoadMenu();
                break;
            case "NewCampaign":
                this.PressedCampaignsButton2();
                this.DeactivateLoadMenu();
                break;
            // Overwrite confirmation only restores the extra background here; PressedNoButton does
            // the same, so the background comes back whichever answer is given.
            case "OverwriteFile":
                this.extraBackground.SetActive(true);
                break;
            case "ExtractChunksYesNo":
                this.ExtractChunks();
                break;
            case "ExtractChunksPackYesNo":
                this.ExtractChunksPack();
                break;
            case "ExtractLevelsYesNo":
                this.ExtractLevels();
                break;
            case "ExtractChunkPacksYesNo":
                this.ExtractChunkPacks();
                break;
            case "ExtractCustomCharactersYesNo":
                this.ExtractCustomCharacters();
                break;
            case "RefreshChunksYesNo":
                this.RefreshChunks();
                break;
            case "RefreshChunksInLevelsYesNo":
                this.RefreshChunksInLevels();
                break;
            case "RefreshChunksInCampaignsYesNo":
                this.RefreshChunksInCampaigns();
                break;
            case "RefreshLevelsInCampaignsYesNo":
                this.RefreshLevelsInCampaigns();
                break;
            case "RefreshChunkPacksInCampaignsYesNo":
                this.RefreshChunkPacksInCampaigns();
                break;
            case "RefreshChunksInChunkPacksYesNo":
                this.RefreshChunksInChunkPacks();
                break;
            case "RefreshChunksPackYesNo":
                this.RefreshChunksPack();
                break;
            case "RefreshLevelsYesNo":
                this.RefreshLevels();
                break;
            case "RefreshChunkPacksYesNo":
                this.RefreshChunkPacks();
                break;
            case "RefreshCustomCharactersYesNo":
                this.RefreshCustomCharacters();
                break;
            case "SubmitWorkshopContent":
                this.SubmitWorkshopContent();
                break;
        }
        // recentYesNoChoice records the last answer: true here, false in PressedNoButton.
        this.recentYesNoChoice = true;
        this.yesNoSelection.SetActive(false);
    }
    /// <summary>
    /// Closes the dialog without running anything; the only type with a side effect on No is
    /// OverwriteFile. The null check guards against the dialog never having been opened.
    /// </summary>
    public void PressedNoButton()
    {
        string text = this.yesNoType;
        if (text != null && text == "OverwriteFile")
        {
            this.extraBackground.SetActive(true);
        }
        this.recentYesNoChoice = false;
        this.yesNoSelection.SetActive(false);
    }
    /// <summary>
    /// Starts a fresh chunk of the chosen shape. Name, description and special type are reset
    /// first, then myShape is parsed; text that is not an integer falls back to shape 0. The parse
    /// must come before SetInitialCameraPos, which picks its camera preset from chunkShape.
    /// </summary>
    public void PressedInitialSelectionOKButton(string myShape)
    {
        this.initialSelection.SetActive(false);
        this.ClearSelections(false);
        this.chunkName = "";
        this.chunkNameField.text = "";
        this.chunkDescription = "";
        this.chunkDescriptionField.text = "None";
        this.SetNameText(this.chunkDescriptionField, "None", "Interface");
        this.chunkSpecialTypeField.text = "0";
        this.SetNameText(this.chunkSpecialTypeField, "0", "Interface");
        try
        {
            this.chunkShape = int.Parse(myShape);
            this.chunkSpecialTypeField.text = this.chunkShape.ToString();
        }
        catch
        {
            this.chunkShape = 0;
            this.chunkSpecialTypeField.text = this.chunkShape.ToString();
        }
        this.SetNameText(this.chunkSpecialTypeField, this.chunkShape.ToString(), "Interface");
        this.CreateTiles();
        this.SetInitialCameraPos();
    }
    /// <summary>
    /// Selects, or deselects, every tile on the current layer whose tileName matches the clicked
    /// tile. The deselecting flag, set by PressedMouseButton from whether the clicked tile was
    /// already selected, chooses the direction for the whole pass. SelectTile and DeselectTile get
    /// false per tile, and UpdateInterface runs once at the end.
    /// </summary>
    public void SelectAll(LevelEditorTile selectedTile)
    {
        List<LevelEditorTile> list = null;
        string text = this.currentLayer;
        switch (text)
        {
            case "Walls":
                list = this.wallTiles;
                break;
            case "Floors":
                list = this.floorTiles;
                break;
            case "Floors2":
                list = this.floorTiles2;
                break;
            case "Floors3":
                list = this.floorTiles3;
                break;
            case "Objects":
                list = this.objectTiles;
                break;
            case "Agents":
                list = this.agentTiles;
                break;
            case "Lights":
                list = this.lightTiles;
                break;
            case "PatrolPoints":
                list = this.patrolPointTiles;
                break;
            case "Items":
                list = this.itemTiles;
                break;
            // The Level layer holds chunk tiles, so in level mode Ctrl-select works on chunks.
            case "Level":
                list = this.chunkTiles;
                break;
        }
        foreach (LevelEditorTile levelEditorTile in list)
        {
            if (levelEditorTile.tileName == selectedTile.tileName)
            {
                // Already-selected tiles are skipped when selecting, so none is added twice.
                if (!this.selectedTiles.Contains(levelEditorTile) && !this.deselecting)
                {
                    this.SelectTile(levelEditorTile, false);
                }
                else if (this.deselecting)
                {
                    this.DeselectTile(levelEditorTile, false);
                }
            }
        }
        this.UpdateInterface(false);
    }
    /// <summary>
    /// Hides all nine layer tilemaps and then shows only the one named by currentLayer. The
    /// background, divider and selection-box tilemaps are left as they are. For the Level layer, or
    /// any other name, no layer stays visible.
    /// </summary>
    public void ShowOneLayer()
    {
        this.showingOneLayer = true;
        this.tilemapFloorRenderData.SetActive(false);
        this.tilemapFloor2RenderData.SetActive(false);
        this.tilemapFloor3RenderData.SetActive(false);
        this.tilemapWallRenderData.SetActive(false);
        this.tilemapPatrolPointRenderData.SetActive(false);
        this.tilemapItemRenderData.SetActive(false);
        this.tilemapLightRenderData.SetActive(false);
        this.tilemapObjectRenderData.SetActive(false);
        this.tilemapAgentRenderData.SetActive(false);
        string text = this.currentLayer;
        switch (text)
        {
            case "Walls":
                this.tilemapWallRenderData.SetActive(true);
                break;
            case "Floors":
                this.tilemapFloorRenderData.SetActive(true);
                break;
            case "Floors2":
                this.tilemapFloor2RenderData.SetActive(true);
                break;
            case "Floors3":
                this.tilemapFloor3RenderData.SetActive(true);
                break;
            case "Objects":
                this.tilemapObjectRenderData.SetActive(true);
                break;
            case "Agents":
                this.tilemapAgentRenderData.SetActive(true);
                break;
            case "Lights":
                this.tilemapLightRenderData.SetActive(true);
                break;
            case "PatrolPoints":
                this.tilemapPatrolPointRenderData.SetActive(true);
                break;
            case "Items":
                this.tilemapItemRenderData.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Shows all nine layer tilemaps again and clears showingOneLayer; background, divider and
    /// selection box are untouched, as in ShowOneLayer.
    /// </summary>
    public void ShowAllLayers()
    {
        this.showingOneLayer = false;
        this.tilemapFloorRenderData.SetActive(true);
        this.tilemapFloor2RenderData.SetActive(true);
        this.tilemapFloor3RenderData.SetActive(true);
        this.tilemapWallRenderData.SetActive(true);
        this.tilemapPatrolPointRenderData.SetActive(true);
        this.tilemapItemRenderData.SetActive(true);
        this.tilemapLightRenderData.SetActive(true);
        this.tilemapObjectRenderData.SetActive(true);
        this.tilemapAgentRenderData.SetActive(true);
    }

    /// <summary>
    /// Moves the player agent north, up to a limit: 100 in level mode, otherwise 20 for chunk
    /// shapes 5 and 6 and 10 for the rest. The limit is tested before the step, so the final
    /// position can pass it by up to one step.
    /// </summary>
    public void ScrollN()
    {
        int num = 100;
        if (!this.levelMode)
        {
            if (this.chunkShape != 5 && this.chunkShape != 6)
            {
                num = 10;
            }
            else if (this.chunkShape == 5)
            {
                num = 20;
            }
            else if (this.chunkShape == 6)
            {
                num = 20;
            }
        }
        if (this.gc.playerAgent.tr.position.y < (float)num)
        {
            // Step size grows as zoomLevel falls: 0.1 × (2 + (1 − zoom) × 6). At zoom 1 the step
            // is 0.2; at 0.4 it is 0.1 × 5.6 = 0.56; at 0.1 it is 0.74.
            this.gc.playerAgent.tr.position = new Vector3(this.gc.playerAgent.tr.position.x, this.gc.playerAgent.tr.position.y + 0.1f * (2f + (1f - this.gc.cameraScript.zoomLevel) * 6f), this.gc.playerAgent.tr.position.z);
        }
    }
    /// <summary>
    /// Moves south while y is above 0, with the same zoom-scaled step as ScrollN, so y can end
    /// slightly below 0.
    /// </summary>
    public void ScrollS()
    {
        if (this.gc.playerAgent.tr.position.y > 0f)
        {
            this.gc.playerAgent.tr.position = new Vector3(this.gc.playerAgent.tr.position.x, this.gc.playerAgent.tr.position.y - 0.1f * (2f + (1f - this.gc.cameraScript.zoomLevel) * 6f), this.gc.playerAgent.tr.position.z);
        }
    }
    /// <summary>
    /// Moves east, up to 115 in level mode, otherwise 25 for chunk shape 6 and 15 for all other
    /// shapes, with the same zoom-scaled step and limit overshoot as ScrollN.
    /// </summary>
    public void ScrollE()
    {
        int num = 115;
        if (!this.levelMode)
        {
            if (this.chunkShape != 5 && this.chunkShape != 6)
            {
                num = 15;
            }
            else if (this.chunkShape == 5)
            {
                num = 15;
            }
            else if (this.chunkShape == 6)
            {
                num = 25;
            }
        }
        if (this.gc.playerAgent.tr.position.x < (float)num)
        {
            this.gc.playerAgent.tr.position = new Vector3(this.gc.playerAgent.tr.position.x + 0.1f * (2f + (1f - this.gc.cameraScript.zoomLevel) * 6f), this.gc.playerAgent.tr.position.y, this.gc.playerAgent.tr.position.z);
        }
    }
    /// <summary>
    /// Moves west while x is above 0, mirroring ScrollS.
    /// </summary>
    public void ScrollW()
    {
        if (this.gc.playerAgent.tr.position.x > 0f)
        {
            this.gc.playerAgent.tr.position = new Vector3(this.gc.playerAgent.tr.position.x - 0.1f * (2f + (1f - this.gc.cameraScript.zoomLevel) * 6f), this.gc.playerAgent.tr.position.y, this.gc.playerAgent.tr.position.z);
        }
    }
    /// <summary>
    /// Lowers zoomLevel by 0.1 and clamps it to 0.1 in level mode or 0.4 otherwise, which includes
    /// campaign and chunk pack modes. Example: outside level mode, 0.45 becomes 0.35 and is raised
    /// to 0.4.
    /// </summary>
    public void ZoomOut()
    {
        this.gc.cameraScript.zoomLevel -= 0.1f;
        if (this.gc.cameraScript.zoomLevel < 0.1f && this.levelMode)
        {
            this.gc.cameraScript.zoomLevel = 0.1f;
            return;
        }
        if (this.gc.cameraScript.zoomLevel < 0.4f && !this.levelMode)
        {
            this.gc.cameraScript.zoomLevel = 0.4f;
        }
    }
    /// <summary>
    /// Raises zoomLevel by 0.1, capped at 1 in every mode.
    /// </summary>
    public void ZoomIn()
    {
        this.gc.cameraScript.zoomLevel += 0.1f;
        if (this.gc.cameraScript.zoomLevel > 1f)
        {
            this.gc.cameraScript.zoomLevel = 1f;
        }
    }

    /// <summary>
    /// Saves what is being edited and restarts the game to play it. The chunk-pack list and the two
    /// chunk flags are reset first so nothing carries over from an earlier test. Campaigns and
    /// levels must pass CanSaveCampaign or CanSaveLevel, otherwise a notification is shown and
    /// nothing else happens. In chunk packs mode the method returns after that reset with nothing
    /// played.
    /// </summary>
    public void PressedPlayButton()
    {
        this.gc.loadLevel.chunkPacks.Clear();
        this.gc.sessionDataBig.useOnlyChunkPackChunks = false;
        this.gc.sessionDataBig.useCustomLevelChunks = false;
        if (this.campaignMode)
        {
            if (!this.CanSaveCampaign())
            {
                this.OpenNotification("NeedCampaignLevel");
                return;
            }
            this.gc.levelEditing = false;
            this.gc.wasLevelEditingCampaign = true;
            this.gc.customLevel = true;
            this.gc.customCampaign = true;
            this.gc.staticChunk = "";
            this.SaveCampaign(false);
            // The campaign's chunk packs are copied into loadLevel; any pack at all turns on
            // custom level chunks, and the only-pack-chunks flag follows the campaign's own
            // setting.
            for (int i = 0; i < this.curChunkPackToCampaignList.Count; i++)
            {
                this.gc.loadLevel.chunkPacks.Add(this.curChunkPackToCampaignList[i]);
            }
            this.gc.sessionDataBig.useOnlyChunkPackChunks = this.curUseOnlyChunkPacks;
            if (this.curChunkPackToCampaignList.Count > 0)
            {
                this.gc.sessionDataBig.useCustomLevelChunks = true;
            }
        }
        else if (this.levelMode)
        {
            if (!this.CanSaveLevel())
            {
                this.OpenNotification("NeedElevator");
                return;
            }
            this.gc.levelEditing = false;
            this.gc.wasLevelEditingLevel = true;
            this.gc.customLevel = true;
            this.gc.customCampaign = false;
            this.gc.staticChunk = "";
            this.gc.loadLevel.customCampaign = null;
            this.SaveLevel(false);
        }
        else if (this.chunkPacksMode)
        {
            return;
        }
        else
        {
            // An unnamed chunk is saved and played under the name Testing, and that name becomes
            // gc.staticChunk.
            if (this.chunkName == "")
            {
                this.chunkName = "Testing";
            }
            this.gc.levelEditing = false;
            this.gc.wasLevelEditingChunk = true;
            this.gc.staticChunk = this.chunkName;
            this.gc.customLevel = false;
            this.gc.customCampaign = false;
            this.gc.loadLevel.customLevel = null;
            this.gc.loadLevel.customCampaign = null;
            this.SaveChunkData(false, false);
        }
        // Character for the test run: custom character data wins if present, None maps to an empty
        // name, and any other value is passed through as the character name.
        if (this.testingCustomCharacterData != null)
        {
            this.gc.sessionDataBig.newCharacter = "Custom";
            this.gc.sessionDataBig.customData1 = this.testingCustomCharacterData;
        }
        else if (this.testingCharacter == "None")
        {
            this.gc.sessionDataBig.newCharacter = "";
        }
        else
        {
            this.gc.sessionDataBig.newCharacter = this.testingCharacter;
        }
        this.gc.wasLevelEditing = true;
        this.gc.playerAgent.go.SetActive(true);
        this.gc.mainGUI.toolbar.SetActive(true);
        // Switches the view from editing to play: game GUI and lighting on, every editor tilemap
        // off and the chunk selection boxes made transparent.
        this.gc.nonClickableGUI.GetComponent<CanvasGroup>().alpha = 1f;
        this.tilemapBackgroundRenderData.SetActive(false);
        this.tilemapFloorRenderData.SetActive(false);
        this.tilemapFloor2RenderData.SetActive(false);
        this.tilemapFloor3RenderData.SetActive(false);
        this.tilemapWallRenderData.SetActive(false);
        this.tilemapPatrolPointRenderData.SetActive(false);
        this.tilemapItemRenderData.SetActive(false);
        this.tilemapLightRenderData.SetActive(false);
        this.tilemapObjectRenderData.SetActive(false);
        this.tilemapAgentRenderData.SetActive(false);
        this.tilemapDividerRenderData.SetActive(false);
        this.tilemapSelectionBoxRenderData.SetActive(false);
        this.chunkSelectionBox.GetComponent<SpriteRenderer>().color = Color.clear;
        this.chunkSelectionBox2.GetComponent<SpriteRenderer>().color = Color.clear;
        this.HideTopMenus();
        this.gc.loadLevel.LoadChunkListBasic();
        this.gc.cameraScript.lightingSystem.enabled = true;
        this.loadingBlocker.SetActive(true);
        this.holdingLeftMouse = false;
        this.clickedOverInterface = false;
        this.usingSquare = false;
        this.holdingRightMouse = false;
        for (int j = 0; j < this.questSelectionBoxes.Count; j++)
        {
            this.questSelectionBoxes[j].SetActive(false);
        }
        // doReturnToLevelEditor is set before RestartGame(1); the editor's own object is
        // deactivated last, after all the steps above have run.
        this.gc.loadLevel.doReturnToLevelEditor = true;
        this.gc.loadLevel.RestartGame(1);
        base.gameObject.SetActive(false);
    }
    /// <summary>
    /// Undoes PressedPlayButton: clears the was-editing flags, resets gc.staticChunk to TestChunk,
    /// removes the played static chunk, turns every editor tilemap and selection box back on,
    /// clears the basic chunk list and restarts the game again with doReturnToLevelEditor set
    /// before the editor object is reactivated.
    /// </summary>
    public void ReturnToLevelEditor()
    {
        this.gc.levelEditing = true;
        this.gc.wasLevelEditingChunk = false;
        this.gc.wasLevelEditingLevel = false;
        this.gc.wasLevelEditingCampaign = false;
        this.gc.wasLevelEditing = false;
        this.gc.staticChunk = "TestChunk";
        // Transform.Find returns null when no ChunkStatic child exists, which makes .gameObject
        // throw; the empty catch lets the return go on in that case.
        try
        {
            UnityEngine.Object.Destroy(this.gc.chunksNest.transform.Find("ChunkStatic").gameObject);
        }
        catch
        {
        }
        this.tilemapBackgroundRenderData.SetActive(true);
        this.tilemapFloorRenderData.SetActive(true);
        this.tilemapFloor2RenderData.SetActive(true);
        this.tilemapFloor3RenderData.SetActive(true);
        this.tilemapWallRenderData.SetActive(true);
        this.tilemapPatrolPointRenderData.SetActive(true);
        this.tilemapItemRenderData.SetActive(true);
        this.tilemapLightRenderData.SetActive(true);
        this.tilemapObjectRenderData.SetActive(true);
        this.tilemapAgentRenderData.SetActive(true);
        this.tilemapDividerRenderData.SetActive(true);
        this.tilemapSelectionBoxRenderData.SetActive(true);
        this.chunkSelectionBox.GetComponent<SpriteRenderer>().color = Color.white;
        this.chunkSelectionBox2.GetComponent<SpriteRenderer>().color = Color.white;
        this.loadingBlocker.SetActive(true);
        for (int i = 0; i < this.questSelectionBoxes.Count; i++)
        {
            this.questSelectionBoxes[i].SetActive(true);
        }
        this.chunkLoadBasic.chunkListBasicTemp.Clear();
        this.gc.loadLevel.doReturnToLevelEditor = true;
        this.gc.loadLevel.RestartGame(1);
        base.gameObject.SetActive(true);
    }
    /// <summary>
    /// Sets camera position and zoom presets for chunk shapes 0, 5 and 6; any other shape keeps the
    /// current position and zoom.
    /// </summary>
    public void SetInitialCameraPos()
    {
        if (this.chunkShape == 0)
        {
            this.gc.playerAgent.tr.position = new Vector3(9.08f, 5.02f, this.gc.playerAgent.tr.position.z);
            this.gc.cameraScript.zoomLevel = 0.8f;
            return;
        }
        if (this.chunkShape == 5)
        {
            this.gc.playerAgent.tr.position = new Vector3(11.12f, 10.06f, this.gc.playerAgent.tr.position.z);
            this.gc.cameraScript.zoomLevel = 0.4f;
            return;
        }
        if (this.chunkShape == 6)
        {
            this.gc.playerAgent.tr.position = new Vector3(20.12f, 10.06f, this.gc.playerAgent.tr.position.z);
            this.gc.cameraScript.zoomLevel = 0.4f;
        }
    }
    /// <summary>
    /// Level mode uses its own fixed preset at the lowest zoom, 0.1; every other mode falls back to
    /// the chunk-shape presets.
    /// </summary>
    public void PositionCamera()
    {
        if (this.levelMode)
        {
            this.gc.playerAgent.tr.position = new Vector3(86.26f, 54.44f, this.gc.playerAgent.tr.position.z);
            this.gc.cameraScript.zoomLevel = 0.1f;
            return;
        }
        this.SetInitialCameraPos();
    }
    /// <summary>
    /// Toggles gc.lightingType between Full and Med and rewrites the button label; any value other
    /// than Full becomes Full.
    /// </summary>
    public void PressedLightingButton()
    {
        this.lightingButtonText.text = gc.nameDB.GetName("Lighting", "Interface") + ": ";
        if (gc.lightingType == "Full")
        {
            gc.lightingType = "Med";
            lightingButtonText.text += gc.nameDB.GetName("Medium", "Interface");
            return;
        }
        gc.lightingType = "Full";
        lightingButtonText.text += gc.nameDB.GetName("Full", "Interface");
    }
    /// <summary>
    /// Cycles gc.staticChunkDifficulty 1 → 2 → 3 → 1. A value outside 1 to 3 is left unchanged,
    /// though the label is still rewritten with it.
    /// </summary>
    public void PressedStaticChunkDifficultyButton()
    {
        if (this.gc.staticChunkDifficulty == 1)
        {
            this.gc.staticChunkDifficulty = 2;
        }
        else if (this.gc.staticChunkDifficulty == 2)
        {
            this.gc.staticChunkDifficulty = 3;
        }
        else if (this.gc.staticChunkDifficulty == 3)
        {
            this.gc.staticChunkDifficulty = 1;
        }
        this.staticChunkDifficultyText.text = gc.nameDB.GetName("Difficulty", "Interface") + ": " + this.gc.staticChunkDifficulty;
    }
    /// <summary>
    /// Handles a mouse press. It is ignored while a menu is open or has just closed. In chunk
    /// editing with the Walls or Floors interface, or in Select mode, a press other than a right
    /// click in Select mode only records the drag start for a rectangle and returns. Any other
    /// press goes to the tile under the cursor.
    /// </summary>
    public void PressedMouseButton(int buttonNum)
    {
        if (this.gc.menuGUI.genericJustClosed || this.gc.mainGUI.justOpenedClosedMenuMult || this.gc.menuGUI.onMenu)
        {
            return;
        }
        // clickedOverInterface is never cleared here; HeldMouseButton reads it to stop a rectangle
        // from starting over the interface.
        if (this.overInterface)
        {
            this.clickedOverInterface = true;
        }
        if (this.currentInterface == "Walls" || this.currentInterface == "Floors" || this.mode == "Select")
        {
            if (this.mode != "Select" || buttonNum != 1)
            {
                if (!this.levelMode && !this.campaignMode && !this.chunkPacksMode)
                {
                    // Stored in world coordinates so the rectangle start stays fixed on the map if
                    // the view moves while dragging.
                    this.squareSelectStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    return;
                }
            }
        }
        LevelEditorTile tile = this.GetTile();
        Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Presses left of or below the map, past −0.64 on either axis, hide the chunk selection
        // box and act on no tile.
        if (vector.x < -0.64f || vector.y < -0.64f)
        {
            this.chunkSelectionBox.SetActive(false);
            tile = null;
        }
        // A right click in Select mode goes on even with no tile, so RightClickAction can receive
        // null.
        if (tile != null || (this.mode == "Select" && buttonNum == 1))
        {
            if (this.levelMode)
            {
                // In level mode any action except a left-button Draw is moved to the main tile of
                // the clicked chunk, so the whole chunk is acted on. Example: clicking any tile of
                // chunk 4 in Select mode acts on the tile with chunkMainTile set and chunkID 4.
                if (tile != null && (this.mode != "Draw" || buttonNum != 0))
                {
                    for (int i = 0; i < this.chunkTiles.Count; i++)
                    {
                        if (this.chunkTiles[i].chunkMainTile && this.chunkTiles[i].chunkID == tile.chunkID)
                        {
                            tile = this.chunkTiles[i];
                            break;
                        }
                    }
                }
            }
            if (buttonNum == 0)
            {
                // Pressing on an already-selected tile in Select mode switches to deselecting,
                // which SelectAll and later held-button handling use.
                if (this.mode == "Select" && this.selectedTiles.Contains(tile))
                {
                    this.deselecting = true;
                }
                else
                {
                    this.deselecting = false;
                }
                // Left Ctrl in Select mode selects all same-named tiles and does not set
                // holdingLeftMouse, so no drag follows.
                if (this.mode == "Select" && Input.GetKey(KeyCode.LeftControl))
                {
                    this.SelectAll(tile);
                }
                else
                {
                    this.LeftClickAction(tile);
                    this.holdingLeftMouse = true;
                }
            }
            else if (buttonNum == 1)
            {
                this.RightClickAction(tile);
                this.holdingRightMouse = true;
            }
            // Top menus close on any right click, or on a left click not over the interface.
            if (!this.overInterface || buttonNum == 1)
            {
                this.HideTopMenus();
            }
        }
    }

    /// <summary>
    /// Redraws the drag rectangle while a button is held, using the same interface, mode and
    /// chunk-only conditions as PressedMouseButton, and only if the press did not start over the
    /// interface. Select mode draws squareSelect and other modes draw squareSelect2.
    /// </summary>
    public void HeldMouseButton(int buttonNum)
    {
        if (this.currentInterface == "Walls" || this.currentInterface == "Floors" || this.mode == "Select")
        {
            if (this.mode != "Select" || buttonNum != 1)
            {
                if (!this.clickedOverInterface)
                {
                    if (!this.levelMode && !this.campaignMode && !this.chunkPacksMode)
                    {
                        RectTransform rectTransform = this.squareSelect;
                        if (this.mode != "Select")
                        {
                            rectTransform = this.squareSelect2;
                        }
                        if (!rectTransform.gameObject.activeInHierarchy)
                        {
                            rectTransform.gameObject.SetActive(true);
                        }
                        this.squareSelectEnd = Input.mousePosition;
                        // The stored world start is turned back into screen space each frame, with
                        // z zeroed so the midpoint is taken in 2D.
                        Vector3 vector = Camera.main.WorldToScreenPoint(this.squareSelectStart);
                        vector.z = 0f;
                        // The rectangle is centred between start and current mouse and sized by
                        // their absolute differences, so dragging in any direction works. Example:
                        // start (100, 200) and mouse (300, 150) give centre (200, 175) and size
                        // (200, 50).
                        Vector3 b = (vector + this.squareSelectEnd) / 2f;
                        rectTransform.position = b;
                        float x = Mathf.Abs(vector.x - this.squareSelectEnd.x);
                        float y = Mathf.Abs(vector.y - this.squareSelectEnd.y);
                        rectTransform.sizeDelta = new Vector2(x, y);
                    }
                }
            }
        }
    }
}
