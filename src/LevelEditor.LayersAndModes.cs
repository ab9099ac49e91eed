/*
 * Builds and resets the editor's per-layer tile grids, routes pointer input over the editor panel,
 * and switches between Draw and Select modes, layer tabs and the chunk, level and campaign editing
 * modes. CreateTiles empties the per-layer lists and calls CreateTileLayer once per layer, which
 * appends a LevelEditorTile record per cell to levelEditorTiles and to that layer's list.
 * ClearAllTiles then wipes every record and redraws the tk2d tile maps. Grid sizes depend on
 * levelMode and chunkShape, so the mode buttons set those flags before calling CreateTiles. The
 * fields mode, currentLayer, currentInterface and the holding-mouse flags are shared with the
 * editor's drawing and selection code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
    /// <summary>
    /// Rebuilds every layer from scratch. The per-layer lists are emptied first because
    /// CreateTileLayer only appends to them, and a second call would otherwise double each layer.
    /// </summary>
    public void CreateTiles() {
        wallTiles.Clear();
        floorTiles.Clear();
        floorTiles2.Clear();
        floorTiles3.Clear();
        objectTiles.Clear();
        agentTiles.Clear();
        lightTiles.Clear();
        patrolPointTiles.Clear();
        itemTiles.Clear();
        chunkTiles.Clear();
        CreateTileLayer("Walls");
        CreateTileLayer("Floors");
        CreateTileLayer("Floors2");
        CreateTileLayer("Floors3");
        CreateTileLayer("Objects");
        CreateTileLayer("Agents");
        CreateTileLayer("Lights");
        CreateTileLayer("PatrolPoints");
        CreateTileLayer("Items");
        CreateTileLayer("Level");
        // ClearAllTiles runs after every layer exists, so it resets the new records and clears
        // whatever the tile maps still show from the previous mode.
        ClearAllTiles();
        ShowAllLayers();

        // When levelMode is false the editor starts in Select mode with the Walls tab open. In
        // level mode it starts in Draw mode, ready to place chunks.
        if (!levelMode) {
            EnterSelectMode();
            PressedWallsButton();
        } else {
            if(levelMode) {            
                EnterDrawMode();
            } else if (campaignMode || chunkPacksMode) {
                EnterSelectMode();
            }
        }
        
        // Refreshes the side panel with defaults, because any earlier selection no longer refers
        // to live tiles.
        UpdateInterface(true);
    }

    /// <summary>
    /// While the pointer is over this panel, the chunk hover box is hidden so it does not show
    /// through the interface.
    /// </summary>
    public void OnPointerEnter(PointerEventData data) {
        overInterface = true;
        chunkSelectionBox.SetActive(false);
    }

    /// <summary>
    /// On leaving the panel, the tile under the cursor is read again. This is skipped only when
    /// neither levelMode nor chunk editing is active, which means campaign or chunk pack mode.
    /// </summary>
    public void OnPointerExit(PointerEventData data) {
        overInterface = false;
        if (levelMode || (!levelMode && !campaignMode && !chunkPacksMode)) {
            try {
                // Any exception from GetTile is swallowed, so leaving the panel never breaks input
                // handling.
                GetTile();
            } catch {}
        }
    }

    /// <summary>
    /// Reports whether any registered input field has keyboard focus. An empty inputFieldList gives
    /// false.
    /// </summary>
    public bool InputFieldFocused() {
        for (int i = 0; i < inputFieldList.Count; i++) {
            if (inputFieldList[i].isFocused) {
                return true;
            }
        }
        return false;
    }
        
    /// <summary>
    /// Appends one LevelEditorTile per cell of a named layer, in row-major order. Cell size and
    /// grid size depend on the layer, levelMode and chunkShape. The defaults here are the wall and
    /// floor sizes for a plain chunk.
    /// </summary>
    public void CreateTileLayer(string tileLayerName) {        
        int maxX = 16;
        int maxY = 16;
        if (levelMode) {
            maxX = 160;
            maxY = 160;
        }
        float curPosX = -128f;
        float curPosY = 0f;

        // incAmount is the spacing between cells. It drops to 40 for the fine layers below.
        float incAmount = 80f;

        GameObject newTile = levelEditorTile;

        // Objects, Agents, Lights, PatrolPoints and Items use a grid twice as fine on each axis as
        // walls and floors. For example, 32x32 against 16x16 in a plain chunk, and 320x320 against
        // 160x160 in level mode.
        if (tileLayerName != "Walls" && tileLayerName != "Floors" && tileLayerName != "Floors2" && tileLayerName != "Floors3" && tileLayerName != "Level") {
            maxX = 32;
            maxY = 32;
            incAmount = 40f;

            if (levelMode) {
                maxX = 320;
                maxY = 320;
            } else if (chunkShape == 5) {
                maxY = 64;
            } else if (chunkShape == 6) {
                maxX = 64;
                maxY = 64;
            }
        } else if (tileLayerName == "Level") {
            // The Level layer is a fixed 10 by 10 grid of chunkTiles in every mode, 100 records in
            // total.
            maxX = 10;
            maxY = 10;
        } else if (levelMode) {
            maxX = 160;
            maxY = 160;
        } else if (chunkShape == 5) {
            maxY = 32;
        } else if (chunkShape == 6) {
            maxX = 32;
            maxY = 32;
        }

        if (tileLayerName == "Objects" || tileLayerName == "Agents" || tileLayerName == "Items") {
            newTile = levelEditorTileAgentObject;
        } else if (tileLayerName == "Floors") {
            newTile = levelEditorTileFloorBottom;
        }
                        
        newTile = levelEditorTileFull;
        int curTotalNum = 0;
        for (int y = 0; y < maxY; y++) {
            for (int x = 0; x < maxX; x++) {
                // Each record is added to the shared levelEditorTiles list as well as to its
                // layer's list below.
                LevelEditorTile tileData = new LevelEditorTile();
                levelEditorTiles.Add(tileData);

                // tileType groups Floors2 and Floors3 under "Floors" so they share floor handling.
                // tileTypeSpecific keeps the exact layer name, so the two are still told apart.
                string tileType = tileLayerName;
                switch (tileLayerName) {
                    case "Walls":
                        wallTiles.Add(tileData);
                        tileData.tileMap = tilemapWall;
                        tileData.spriteCollectionData = wallSprites;
                        break;
                    case "Floors":
                        floorTiles.Add(tileData);
                        tileData.tileMap = tilemapFloor;
                        tileData.spriteCollectionData = floorSprites;
                        break;
                    case "Floors2":
                        floorTiles2.Add(tileData);
                        tileData.tileMap = tilemapFloor2;
                        tileData.spriteCollectionData = floorSprites;
                        tileType = "Floors";
                        break;
                    case "Floors3":
                        floorTiles3.Add(tileData);
                        tileData.tileMap = tilemapFloor3;
                        tileData.spriteCollectionData = floorSprites;
                        tileType = "Floors";
                        break;
                    case "Objects":
                        objectTiles.Add(tileData);
                        tileData.tileMap = tilemapObject;
                        tileData.spriteCollectionData = objectSprites;
                        break;
                    case "Agents":
                        agentTiles.Add(tileData);
                        tileData.tileMap = tilemapAgent;
                        tileData.spriteCollectionData = agentSprites;
                        break;
                    case "Lights":
                        lightTiles.Add(tileData);
                        tileData.tileMap = tilemapLight;
                        tileData.spriteCollectionData = interfaceSprites;
                        break;
                    case "PatrolPoints":
                        patrolPointTiles.Add(tileData);
                        tileData.tileMap = tilemapPatrolPoint;
                        tileData.spriteCollectionData = interfaceSprites;
                        break;
                    case "Items":
                        itemTiles.Add(tileData);
                        tileData.tileMap = tilemapItem;
                        tileData.spriteCollectionData = itemSprites;
                        break;
                    // Level tiles go only into chunkTiles. They get no tileMap or sprite
                    // collection here.
                    case "Level":
                        chunkTiles.Add(tileData);
                        break;
                }
                tileData.tileType = tileType;
                tileData.tileTypeSpecific = tileLayerName;
                // totalNum is the record's index within its layer, equal to y * maxX + x. On a
                // 16x16 layer, cell x=3, y=2 gets 2*16+3 = 35.
                tileData.totalNum = curTotalNum;
                tileData.posX = x;
                tileData.posY = y;

                // The running position moves right by one cell and returns to the left edge, one
                // row down, after the last column.
                curPosX += incAmount;
                if (x == maxX - 1) {
                    curPosX = -128f;
                    curPosY -= incAmount;
                }

                curTotalNum++;
            }
        }
    }

    /// <summary>
    /// Resets every tile record to empty defaults, clears all editor tile maps, and redraws the
    /// background and divider for the current grid size.
    /// </summary>
    public void ClearAllTiles() {
        foreach (LevelEditorTile tile in levelEditorTiles) {
            tile.tileName = "";
            tile.spawnChance = 0;
            tile.spawnChance2 = 0;
            tile.spawnChance3 = 0;
            tile.important = 0;
            tile.ownerID = 0;
            tile.ownedByID = 0;
            tile.extraVar = 0;
            tile.extraVarString = "";
            tile.extraVarString2 = "";
            tile.extraVarString3 = "";
            tile.extraVarString4 = "";
            tile.multipleInChunk = 0;
            tile.prison = 0;
            tile.floorLayer = 0;
            tile.protectsProperty = 0;
            tile.patrolNum = 0;
            tile.pointNum = 0;
            tile.objectCount = 0;
            tile.oneOfEachScene = "";
            tile.direction = "";
            tile.defaultGoal = "";
            tile.lightSize = 0;
            tile.lightSizeMedX = 0;
            tile.lightSizeMedY = 0;
            tile.onlyFull = 0;
            tile.onlyMed = 0;
            tile.rotation = 0;
            tile.directionX = 0;
            tile.directionY = 0;
            tile.specificQuest = "";
            tile.scenarioChunk = "";
            tile.scenarioChoice = "";
            tile.spawnDifficulty1 = false;
            // Only filled tiles touch their tile map, which keeps the loop cheap on the large
            // level grids. Any failure while clearing or redrawing is logged with the tile type
            // and the loop continues.
            if (tile.tileFilled) {
                tile.tileFilled = false;
                try {
                    tile.tileMap.ClearTile((int)tile.posX, (int)tile.posY, 0);
                    SetTileImage(tile);
                } catch {
                    Debug.Log("ERR: " + tile.tileType);
                }
            }
        }

        // Quests are cleared together with the tiles, so no leftover quest data outlives a reset.
        ClearQuests();

        // The sprite ids are looked up by name once, before the loops, rather than once per cell.
        int blueSpriteId = interfaceSprites.GetSpriteIdByName("SelectionBoxBlackSmall");
        int floorTileId = floorSprites.GetSpriteIdByName("Extras/3");
        int backGroundId = floorSprites.GetSpriteIdByName("GreyTile/0");
        int wallId = wallSprites.GetSpriteIdByName("NewWallsBorder/1");

        // These bounds use the wall and floor grid size for the current mode, matching
        // CreateTileLayer. Shape 5 gives a 16x32 area and shape 6 gives a 32x32 area.
        int curMaxX = 16;
        int curMaxY = 16;
        if (levelMode) {
            curMaxX = 160;
            curMaxY = 160;
        } else if (chunkShape == 5) {
            curMaxY = 32;
        } else if (chunkShape == 6) {
            curMaxX = 32;
            curMaxY = 32;
        }

        // The 160 by 160 base maps are always walked in full. Cells outside the active area get
        // the grey background with no divider, while cells inside get the floor background and the
        // divider sprite.
        for (int i = 0; i < 160; i++) {
            for (int j = 0; j < 160; j++) {
                if (i >= curMaxX || j >= curMaxY) {
                    tilemapBackground.SetTile(i, j, 0, backGroundId);
                    tilemapDivider.ClearTile(i, j, 0);
                } else {
                    tilemapBackground.SetTile(i, j, 0, floorTileId);
                    tilemapDivider.SetTile(i, j, 0, blueSpriteId);
                }
                tilemapFloor.ClearTile(i, j, 0);
                tilemapFloor2.ClearTile(i, j, 0);
                tilemapFloor3.ClearTile(i, j, 0);
                // In level mode the whole wall map is filled with the border wall sprite. Outside
                // level mode the wall map is cleared.
                if (levelMode) {
                    tilemapWall.SetTile(i, j, 0, wallId);
                } else {
                    tilemapWall.ClearTile(i, j, 0);
                }
            }
        }

        // The fine layers and the selection map span 320 by 320, twice the base grid, so they are
        // cleared over that larger range.
        for (int i = 0; i < 320; i++) {
            for (int j = 0; j < 320; j++) {
                tilemapPatrolPoint.ClearTile(i, j, 0);
                tilemapItem.ClearTile(i, j, 0);
                tilemapLight.ClearTile(i, j, 0);
                tilemapObject.ClearTile(i, j, 0);
                tilemapAgent.ClearTile(i, j, 0);
                tilemapSelectionBox.ClearTile(i, j, 0);
            }
        }

        chunkDataLevelList.Clear();

        // The tk2d tile maps redraw their edits only on Build, so every map changed above is
        // rebuilt here once, after all edits are made.
        tilemapBackground.Build();
        tilemapFloor.Build();
        tilemapFloor2.Build();
        tilemapFloor3.Build();
        tilemapWall.Build();
        tilemapPatrolPoint.Build();
        tilemapItem.Build();
        tilemapLight.Build();
        tilemapObject.Build();
        tilemapAgent.Build();
        tilemapDivider.Build();
        tilemapSelectionBox.Build();
    }

    /// <summary>
    /// A left press stops any deselect drag. It starts a held draw or drag, except when Left
    /// Control is down in Select mode, which leaves holdingLeftMouse false.
    /// </summary>
    public void OnPointerDown(PointerEventData data) {
        if (data.button == PointerEventData.InputButton.Left) {
            deselecting = false;
            if (mode != "Select" || !Input.GetKey(KeyCode.LeftControl)) {
                holdingLeftMouse = true;
            }
        } else if (data.button == PointerEventData.InputButton.Right) {
            // A right press marks the right button as held. In Select mode it also drops the whole
            // selection.
            holdingRightMouse = true;
            if (mode == "Select") {
                ClearSelections(false);
            }
        }
    }

	/// <summary>
	/// Releasing a button clears only that button's flag, so the two buttons are tracked
	/// separately.
	/// </summary>
	public void OnPointerUp(PointerEventData data) {
        if (data.button == PointerEventData.InputButton.Left) {
            holdingLeftMouse = false;
        } else if (data.button == PointerEventData.InputButton.Right) {
            holdingRightMouse = false;
        }
    }

    /// <summary>
    /// In campaign and chunk pack modes this only ever enters Draw mode. Elsewhere it toggles
    /// between Draw and Select.
    /// </summary>
    public void SwitchDrawSelect() {
        if (campaignMode || chunkPacksMode) {
            if (mode != "Draw") {
                EnterDrawMode();
            }
        } else {
            if (mode == "Draw") {
                EnterSelectMode();
            } else {
                EnterDrawMode();
            }
        }
    }

    /// <summary>
    /// The mode label is localised through nameDB, and left blank in campaign and chunk pack modes.
    /// </summary>
    public void EnterSelectMode() {
        mode = "Select";
        if(!campaignMode && !chunkPacksMode) {
            modeText.text = gc.nameDB.GetName("SelectMode", "Interface");
        } else {
            modeText.text = "";
        }
        // In level mode, Select shows the fields for naming a chunk slot and its quest. It hides
        // the placement fields and the preview, and re-reads the tile under the cursor.
        if(levelMode) {
            GetTile();
            tileNameChunkSelect.gameObject.SetActive(true);
            specificQuestChunk.gameObject.SetActive(true);
            tileNameChunk.gameObject.SetActive(false);
            directionXChunk.gameObject.SetActive(false);
            directionYChunk.gameObject.SetActive(false);
            rotationChunk.gameObject.SetActive(false);
            chunkPreviewImageEditor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Entering Draw drops any selection first, so no selection remains while drawing.
    /// </summary>
    public void EnterDrawMode() {
        ClearSelections(false);
        mode = "Draw";
        if (!campaignMode && !chunkPacksMode) {
            modeText.text = gc.nameDB.GetName("DrawMode", "Interface");
        } else {
            modeText.text = "";
        }
        // In level mode, Draw shows the chunk name, direction and rotation fields, and the preview
        // is filled from loadedChunkData.
        if(levelMode) {
            GetTile();
            tileNameChunkSelect.gameObject.SetActive(false);
            specificQuestChunk.gameObject.SetActive(false);
            tileNameChunk.gameObject.SetActive(true);
            directionXChunk.gameObject.SetActive(true);
            directionYChunk.gameObject.SetActive(true);
            rotationChunk.gameObject.SetActive(true);
            FillChunkPreviewWindow(loadedChunkData, true);
        }
    }

    /// <summary>
    /// The loop ends only because DeselectTile removes the tile from selectedTiles. Each pass takes
    /// the current first entry.
    /// </summary>
    public void ClearSelections(bool setDefaults) {
        while (selectedTiles.Count > 0) {
            DeselectTile(selectedTiles[0], false);
        }

        UpdateInterface(setDefaults);
    }

    /// <summary>
    /// Deselects and empties each selected tile. Outside level mode the cell is cleared on its own
    /// tile map. In level mode, ClearTileLevelMode handles each tile.
    /// </summary>
    public void DeleteSelections() {
        tk2dTileMap curTileMap = null;
        while (selectedTiles.Count > 0) {
            LevelEditorTile tileData = selectedTiles[0];
            DeselectTile(tileData, false);        
            tileData.tileFilled = false;
            if (!levelMode) {
                // curTileMap keeps the map of the last cleared tile, so Build runs once after the
                // loop rather than per tile. In level mode it stays null and nothing is built
                // here.
                curTileMap = tileData.tileMap;
                tileData.tileMap.ClearTile((int)tileData.posX, (int)tileData.posY, 0);
            } else {
                ClearTileLevelMode(tileData);
            }
        }
        if(curTileMap != null) {
            curTileMap.Build();
        }
        UpdateInterface(false);
    }

    /// <summary>
    /// Hides every layer panel, resets every layer button edge to blue, and hides both chunk
    /// selection boxes. The layer buttons below call this, then turn on only their own panel and
    /// paint their own edge white.
    /// </summary>
    public void DeactivateInterfaces() {
        wallInterface.SetActive(false);
        floorInterface.SetActive(false);
        objectInterface.SetActive(false);
        agentInterface.SetActive(false);
        lightInterface.SetActive(false);
        patrolPointInterface.SetActive(false);
        itemInterface.SetActive(false);
        chunkInterface.SetActive(false);

        Color deselectedColor = Color.blue;

        wallsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        floorsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        floors2Button.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        floors3Button.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        objectsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        agentsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        lightsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        patrolPointsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;
        itemsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = deselectedColor;

        chunkSelectionBox.SetActive(false);
        chunkSelectionBox2.SetActive(false);
    }

    /// <summary>
    /// The File, Play Settings and Mode menus exclude each other. Opening one hides the other two,
    /// and pressing its button again closes it.
    /// </summary>
    public void PressedFileButton() {
        if(!fileButtons.activeSelf) {
            fileButtons.SetActive(true);
            HidePlaySettingsButtons();
            HideModeButtons();
        } else {
            HideFileButtons();
        }
    }
    public void HideFileButtons() {
        fileButtons.SetActive(false);
    }

    public void PressedPlaySettingsButton() {
        if (!playSettingsButtons.activeSelf) {
            playSettingsButtons.SetActive(true);
            HideFileButtons();
            HideModeButtons();
        } else {
            HidePlaySettingsButtons();
        }
    }
    public void HidePlaySettingsButtons() {
        playSettingsButtons.SetActive(false);
    }

    public void PressedModeButton() {
        if (!modeButtons.activeSelf) {
            modeButtons.SetActive(true);
            HideFileButtons();
            HidePlaySettingsButtons();
        } else {
            HideModeButtons();
        }
    }

    public void HideModeButtons() {
        modeButtons.SetActive(false);
    }

    /// <summary>
    /// Closes all three top menus at once. The mode switches use it before rebuilding the editor.
    /// </summary>
    public void HideTopMenus() {
        HideFileButtons();
        HidePlaySettingsButtons();
        HideModeButtons();
    }

    /// <summary>
    /// Each layer button sets currentInterface, which picks the panel, and currentLayer, which
    /// picks the grid being edited. It then drops the selection, with defaults restored, because
    /// selected tiles belong to the previous layer.
    /// </summary>
    public void PressedWallsButton() {
        currentInterface = "Walls";
        currentLayer = "Walls";
        DeactivateInterfaces();
        ClearSelections(true);
        wallInterface.SetActive(true);
        wallsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    /// <summary>
    /// All three floor buttons share floorInterface and the "Floors" interface. Only the bottom
    /// floor layer shows the ownedByIDFloor field.
    /// </summary>
    public void PressedFloorsButton() {
        currentInterface = "Floors";
        currentLayer = "Floors";
        DeactivateInterfaces();
        ClearSelections(true);
        floorInterface.SetActive(true);
        ownedByIDFloor.gameObject.SetActive(true);
        floorsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedFloors2Button() {
        currentInterface = "Floors";
        currentLayer = "Floors2";
        DeactivateInterfaces();
        ClearSelections(true);
        floorInterface.SetActive(true);
        ownedByIDFloor.gameObject.SetActive(false);
        floors2Button.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedFloors3Button() {
        currentInterface = "Floors";
        currentLayer = "Floors3";
        DeactivateInterfaces();
        ClearSelections(true);
        floorInterface.SetActive(true);
        ownedByIDFloor.gameObject.SetActive(false);
        floors3Button.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedObjectsButton() {
        currentInterface = "Objects";
        currentLayer = "Objects";
        DeactivateInterfaces();
        ClearSelections(true);
        objectInterface.SetActive(true);
        objectsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedAgentsButton() {
        currentInterface = "Agents";
        currentLayer = "Agents";
        DeactivateInterfaces();
        ClearSelections(true);
        agentInterface.SetActive(true);
        agentsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedLightsButton() {
        currentInterface = "Lights";
        currentLayer = "Lights";
        DeactivateInterfaces();
        ClearSelections(true);
        lightInterface.SetActive(true);
        lightsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedPatrolPointsButton() {
        currentInterface = "PatrolPoints";
        currentLayer = "PatrolPoints";
        DeactivateInterfaces();
        ClearSelections(true);
        patrolPointInterface.SetActive(true);
        patrolPointsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }
    public void PressedItemsButton() {
        currentInterface = "Items";
        currentLayer = "Items";
        DeactivateInterfaces();
        ClearSelections(true);
        itemInterface.SetActive(true);
        itemsButton.transform.Find("ButtonEdges").GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Switching to chunk mode from level, campaign or chunk pack mode first asks for confirmation.
    /// PressedChunksButton2 then does the switch. Pressing it while already in chunk mode does
    /// nothing.
    /// </summary>
    public void PressedChunksButton() {
        if (levelMode || campaignMode || chunkPacksMode) {
            OpenYesNoSelection("Chunks");
        }
    }

    /// <summary>
    /// All three mode flags are cleared before CreateTiles, because the grid sizes there read
    /// levelMode.
    /// </summary>
    public void PressedChunksButton2() {
        levelMode = false;
        campaignMode = false;
        chunkPacksMode = false;
        ClearSelections(false);
        CreateTiles();
        HideTopMenus();
        chunkEditingButtons.SetActive(true);
        levelEditingButtons.SetActive(false);
        campaignEditingButtons.SetActive(false);
        chunkPackEditingButtons.SetActive(false);
        DeactivateLoadMenu();

        // Both chunk selection boxes get the same scale and sprite size as in level mode.
        chunkSelectionBox.transform.localScale = new Vector2(16f, 16f);
        chunkSelectionBox.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 0.64f);

        chunkSelectionBox2.transform.localScale = new Vector2(16f, 16f);
        chunkSelectionBox2.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 0.64f);

        chunkName = "";
        chunkNameField.text = "";
        levelTitle = "";
        levelTitleField.text = "";
        chunkDescription = "";
        // The description and special type fields show the default text "None" and "0". The
        // chunkDescription field itself is reset to empty.
        chunkDescriptionField.text = "None";
        SetNameText(chunkDescriptionField, "None", "Interface");
        chunkSpecialTypeField.text = "0";
        SetNameText(chunkSpecialTypeField, "0", "Interface");
        curLongDescriptionText = "";
        interfaceTypeText.text = gc.nameDB.GetName("ChunkMode", "Interface");
        drawSelectButton.SetActive(true);
        chunkDescriptionField.gameObject.SetActive(true);
        chunkSpecialTypeField.gameObject.SetActive(true);
        helpButtonChunk.SetActive(true);
        SetInitialCameraPos();
        playButton.SetActive(true);
        playSettingsButton.SetActive(true);
        loadPrefabButton.gameObject.SetActive(true);
        loadDownloadsButton.gameObject.SetActive(false);
        campaignBackground.SetActive(false);
        chunkPackBackground.SetActive(false);
        levelThemeChunkButton.gameObject.SetActive(true);
        staticChunkDifficultyButton.gameObject.SetActive(true);
        // The lighting and help buttons sit at different heights in chunk mode than in the other
        // modes, so every mode switch sets both positions.
        lightingButton.transform.localPosition = new Vector3(-154.5f, 930.7f, 0f);
        helpScreenButtonPlay.transform.localPosition = new Vector3(-154.5f, 890.7f, 0f);

        
        // Character files are read from the persistent data path. The Documents folder plus
        // dataFolder is used instead only when usingMyDocuments is set and none of the mac, linux
        // or UWP flags is set.
        string mydocpath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            mydocpath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        // The Characters folder is created when missing, so GetDirectories below never runs on a
        // missing path.
        if (!System.IO.Directory.Exists(mydocpath + "/CloudData/Characters/")) {
            System.IO.Directory.CreateDirectory(mydocpath + "/CloudData/Characters/");
        }
        DirectoryInfo[] characterDirs = new DirectoryInfo(mydocpath + "/CloudData/Characters/").GetDirectories();
        numButtonsLoad = characterDirs.Length;
        List<SaveCharacterData> CDChunkDataList = new List<SaveCharacterData>();
        for (int i = 0; i < numButtonsLoad; i++) {
            string dirName = (string)characterDirs[i].Name.ToString();
            // Folders whose name contains "Backup" are skipped. Each other folder is read only
            // when it holds a .dat file named after the folder itself.
            if (dirName.Contains("Backup") == false) {
                if (System.IO.File.Exists(mydocpath + "/CloudData/Characters/" + dirName + "/" + dirName + ".dat")) {
                    try {
                        BinaryFormatter characterBF = new BinaryFormatter();
                        // Deserialisation goes through SaveDataBinder, which controls which types
                        // the formatter may bind. A file that fails to load is logged by folder
                        // name and skipped, so one bad file does not stop the rest.
                        characterBF.Binder = new SaveDataBinder();
                        FileStream characterFile = File.Open(mydocpath + "/CloudData/Characters/" + dirName + "/" + dirName + ".dat", FileMode.Open);
                        CDChunkDataList.Add((SaveCharacterData)characterBF.Deserialize(characterFile));
                        characterFile.Close();
                    } catch {
                        Debug.LogError("Couldn't load chunks data: " + dirName);
                    }
                }
            }
        }

        // Loaded characters are merged into customCharacterList by characterName. A name already
        // present is not added again, so repeated switches into chunk mode add no duplicates.
        for (int i = 0; i < CDChunkDataList.Count; i++) {
            bool addCharacter = true;
            for (int j = 0; j < customCharacterList.Count; j++) {
                if(customCharacterList[j].characterName == CDChunkDataList[i].characterName) {
                    addCharacter = false;
                    break;
                }
            }
            if(addCharacter) {
                customCharacterList.Add(CDChunkDataList[i]);
            }
        }
    }
    /// <summary>
    /// Levels mode is entered through a confirmation prompt, and only when not already in level
    /// mode.
    /// </summary>
    public void PressedLevelsButton() {
        if (!levelMode) {
            OpenYesNoSelection("Levels");
        }
    }

    public void PressedLevelsButton2() {
        
        // chunkShape is reset before CreateTiles so the level grids use the level sizes, 160 for
        // walls and floors and 320 for the fine layers, rather than a chunk shape's sizes.
        chunkShape = 0;
        chunkShapelevelMode = 0;
        levelMode = true;
        campaignMode = false;
        chunkPacksMode = false;
        ClearSelections(false);
        CreateTiles();
        HideTopMenus();
        chunkEditingButtons.SetActive(false);
        levelEditingButtons.SetActive(true);
        campaignEditingButtons.SetActive(false);
        chunkPackEditingButtons.SetActive(false);
        DeactivateLoadMenu();
        
        chunkSelectionBox.transform.localScale = new Vector2(16f, 16f);
        chunkSelectionBox.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 0.64f);

        chunkSelectionBox2.transform.localScale = new Vector2(16f, 16f);
        chunkSelectionBox2.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 0.64f);

        chunkName = "";
        chunkNameField.text = "";
        levelTitle = "";
        levelTitleField.text = "";
        chunkDescription = "";
        chunkDescriptionField.text = "";
        SetNameText(chunkDescriptionField, "", "Object");
        chunkSpecialTypeField.text = "0";
        SetNameText(chunkSpecialTypeField, "0", "Interface");
        tileNameChunkSelect.text = "";
        specificQuestChunk.text = "None";
        SetNameText(specificQuestChunk, "None", "Interface");
        SetNameText(tileNameChunkSelect, "", "Interface");
        tileNameChunk.text = "";
        SetNameText(tileNameChunk, "", "Interface");
        rotationChunk.text = "0";
        // The preview is emptied before the checkboxes are reset, so it does not show the chunk
        // that was last loaded.
        FillChunkPreviewWindow(null, true);
        SetCheckbox(rotationChunk, "0");
        directionXChunk.text = "0";
        SetCheckbox(directionXChunk, "0");
        directionYChunk.text = "0";
        SetCheckbox(directionYChunk, "0");
        chunkDescriptionField.gameObject.SetActive(false);
        chunkSpecialTypeField.gameObject.SetActive(false);
        helpButtonChunk.SetActive(false);
        currentInterface = "Level";
        interfaceTypeText.text = gc.nameDB.GetName("LevelMode", "Interface");
        drawSelectButton.SetActive(true);
        currentLayer = "Level";
        // Features, mutators, disaster, music, difficulty and theme all return to defaults.
        // loadedChunkData is cleared so nothing stays armed for placement.
        curLevelFeatures.Clear();
        curLevelMutators.Clear();
        curLevelDisaster = "";
        curLevelMusic = "None";
        curLevelDifficulty = 0;
        curRandomizeLevelContent = false;
        curRandomizeQuests = false;
        curAllowTeleport = false;
        curLevelTheme = 0;
        loadedChunkData = null;
        chunkIDCount = 0;
        // The player agent is moved to a fixed start position and the camera is zoomed out,
        // leaving the level grid in view.
        gc.playerAgent.tr.position = new Vector3(86.26f, 54.44f, gc.playerAgent.tr.position.z);
        gc.cameraScript.zoomLevel = 0.1f;
        DeactivateInterfaces();
        playButton.SetActive(true);
        playSettingsButton.SetActive(true);
        loadPrefabButton.gameObject.SetActive(false);
        loadDownloadsButton.gameObject.SetActive(false);
        chunkInterface.SetActive(true);
        campaignBackground.SetActive(false);
        chunkPackBackground.SetActive(false);
        levelThemeChunkButton.gameObject.SetActive(false);
        staticChunkDifficultyButton.gameObject.SetActive(false);
        lightingButton.transform.localPosition = new Vector3(-154.5f, 1010.7f, 0f);
        helpScreenButtonPlay.transform.localPosition = new Vector3(-154.5f, 970.7f, 0f);

        // placingStartTiles is true only while the two start chunks are placed automatically, so
        // the placement code can tell these clicks apart from the user's.
        placingStartTiles = true;
        LevelEditorTile tileData = null;
        // Finds the chunk slot at column 4, row 1 of the 10 by 10 Level grid.
        for (int i = 0; i < chunkTiles.Count; i++) {
            if (chunkTiles[i].posX == 4 && chunkTiles[i].posY == 1) {
                tileData = chunkTiles[i];
                break;
            }
        }
        // The loop has no break, so the last chunk in chunkListBasic with shape 10 becomes the one
        // placed. When none matches, loadedChunkData stays null from the reset above.
        foreach (ChunkData chunkData in chunkLoadBasic.chunkListBasic) {
            if (chunkData.shape == 10) {
                loadedChunkData = chunkData;
                tileNameChunk.text = loadedChunkData.chunkName;
            }
        }
        // directionYChunk is read as the placement direction, so it is set before LeftClickAction
        // places the chunk, as a user's click would.
        directionYChunk.text = "1";
        LeftClickAction(tileData);

        // Finds the slot at column 4, row 8 for the second start chunk. That chunk is the last one
        // with shape 11 and is placed with directionY 0.
        for (int i = 0; i < chunkTiles.Count; i++) {
            if (chunkTiles[i].posX == 4 && chunkTiles[i].posY == 8) {
                tileData = chunkTiles[i];
                break;
            }
        }
        foreach (ChunkData chunkData in chunkLoadBasic.chunkListBasic) {
            if (chunkData.shape == 11) {
                loadedChunkData = chunkData;
                tileNameChunk.text = loadedChunkData.chunkName;
            }
        }
        directionYChunk.text = "0";
        LeftClickAction(tileData);

        // After both placements, the loaded chunk and its name field are cleared, so the user's
        // first click places nothing by default.
        loadedChunkData = null;
        tileNameChunk.text = "";
        placingStartTiles = false;
    }
	public void PressedCampaignsButton() {
        if (!campaignMode) {
            OpenYesNoSelection("Campaigns");
        }
    }

    /// <summary>
    /// Campaign mode rebuilds no tile grids. It resets the campaign data, hides the Draw/Select
    /// button and shows the campaign background.
    /// </summary>
    public void PressedCampaignsButton2() {
        campaignMode = true;
        levelMode = false;
        chunkPacksMode = false;
        ClearSelections(false);
        HideTopMenus();
        chunkEditingButtons.SetActive(false);
        levelEditingButtons.SetActive(false);
        campaignEditingButtons.SetActive(true);
        chunkPackEditingButtons.SetActive(false);
        DeactivateLoadMenu();
        chunkName = "";
        chunkNameField.text = "";
        levelTitle = "";
        levelTitleField.text = "";
        chunkDescription = "";
        chunkDescriptionField.text = "";
        SetNameText(chunkDescriptionField, "", "Object");
        chunkSpecialTypeField.text = "0";
        SetNameText(chunkSpecialTypeField, "0", "Interface");
        modeText.text = "";
        curUseOnlyChunkPacks = false;
        chunkDescriptionField.gameObject.SetActive(false);
        chunkSpecialTypeField.gameObject.SetActive(false);
        helpButtonChunk.SetActive(false);
        interfaceTypeText.text = gc.nameDB.GetName("CampaignMode", "Interface");
        drawSelectButton.SetActive(false);
        curLevelNameList.Clear();
        // curLevelNameList always holds 100 entries, each starting as "None", so level slots can
        // be addressed by index.
        for (int i = 0; i < 100; i++) {
            curLevelNameList.Add("None");
        }
        curLevelList.Clear();
        curChunkPackToCampaignList.Clear();
        curCampaignMutatorList.Clear();
        curCampaignCharacter = "";
        curCampaignCharacter2 = "";
        curCampaignCharacter3 = "";
        curCampaignCharacter4 = "";
        // The campaign starts with an invalid Steam Workshop file id, an empty published name and
        // version 0, which marks it as not yet published.
        curPublishedFileID = PublishedFileId_t.Invalid;
        curPublishedFileName = "";
        curVersionNum = 0;
        DeactivateInterfaces();
        playButton.SetActive(true);
        playSettingsButton.SetActive(true);
        loadPrefabButton.gameObject.SetActive(false);
        // The downloads button is shown only when none of the UWP, fake UWP or GDK flags is set.
        if(!gc.usingUWP && !gc.usingUWPFake && !gc.usingGDK) {
            loadDownloadsButton.gameObject.SetActive(true);
        }
        campaignBackground.SetActive(true);
        chunkPackBackground.SetActive(false);
        levelThemeChunkButton.gameObject.SetActive(false);
        staticChunkDifficultyButton.gameObject.SetActive(false);
        lightingButton.transform.localPosition = new Vector3(-154.5f, 1010.7f, 0f);
        helpScreenButtonPlay.transform.localPosition = new Vector3(-154.5f, 970.7f, 0f);
    }
}
