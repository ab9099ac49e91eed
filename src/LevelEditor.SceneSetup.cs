/*
 * Builds the level editor's scene wiring once, when the component starts with gc.levelEditing set.
 * It reuses or creates the root object holding the editor's tile maps, then looks up each tile map
 * layer, its render data object, every button group, panel and input field by fixed child names,
 * and stores them in fields of the partial LevelEditor class. The editor's per-session values are
 * reset, some platform-specific buttons are hidden, and every input field is registered in
 * inputFieldList. Last, it runs all of the editor's Text labels through gc.nameDB.GetName and
 * hands control to PressedCampaignsButton2, so that call sees every reference already assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

    /// <summary>
    /// Unity calls Start once, before the first Update of this component. Every lookup below is by
    /// exact name: Transform.Find returns null for a missing child, so the following .gameObject or
    /// GetComponent call then throws and the rest of setup is skipped.
    /// </summary>
    void Start() {
        // When gc.levelEditing is false the method does nothing at all, so none of the fields
        // below are assigned.
        if (gc.levelEditing == true) {
            // GameObject.Find only returns active objects. An existing, active LevelEditorTileMaps
            // root is reused, which keeps a second copy from being created. An inactive one is not
            // found, so a new copy is made from the prefab.
            if (GameObject.Find("LevelEditorTileMaps")) {
                levelEditorTileMaps = GameObject.Find("LevelEditorTileMaps");
            } else {
                levelEditorTileMaps = Instantiate(levelEditorTileMapsPrefab);
            }
            // The root may come from an inactive prefab, or from a scene object that was found, so
            // it is activated either way before its children are used.
            levelEditorTileMaps.gameObject.SetActive(true);
            // The current custom character slots, the selected Workshop item and its file name are
            // cleared on every start, so values from an earlier editing session do not carry over.
            // PublishedFileId_t.Invalid is Steamworks' marker for no published file.
            curCustomCharacterData = null;
            curCustomCharacterData2 = null;
            curCustomCharacterData3 = null;
            curCustomCharacterData4 = null;
            curPublishedFileID = Steamworks.PublishedFileId_t.Invalid;
            curPublishedFileName = "";
            testingCustomCharacterData = null;
            // Get all connected scene objects
            loadingBlocker = transform.Find("LoadingBlocker").gameObject;
            loadingBlocker.SetActive(true);
            // Twelve tk2dTileMap layers are looked up under the tile map root: background, three
            // floor layers, walls, patrol points, items, lights, objects, agents, dividers and the
            // selection box. Each one needs a child with exactly this name that carries a
            // tk2dTileMap component.
            tilemapBackground = levelEditorTileMaps.transform.Find("LevelEditorBackgroundTiles").GetComponent<tk2dTileMap>();
            tilemapFloor = levelEditorTileMaps.transform.Find("LevelEditorFloorTiles").GetComponent<tk2dTileMap>();
            tilemapFloor2 = levelEditorTileMaps.transform.Find("LevelEditorFloor2Tiles").GetComponent<tk2dTileMap>();
            tilemapFloor3 = levelEditorTileMaps.transform.Find("LevelEditorFloor3Tiles").GetComponent<tk2dTileMap>();
            tilemapWall = levelEditorTileMaps.transform.Find("LevelEditorWallTiles").GetComponent<tk2dTileMap>();
            tilemapPatrolPoint = levelEditorTileMaps.transform.Find("LevelEditorPatrolPointTiles").GetComponent<tk2dTileMap>();
            tilemapItem = levelEditorTileMaps.transform.Find("LevelEditorItemTiles").GetComponent<tk2dTileMap>();
            tilemapLight = levelEditorTileMaps.transform.Find("LevelEditorLightTiles").GetComponent<tk2dTileMap>();
            tilemapObject = levelEditorTileMaps.transform.Find("LevelEditorObjectTiles").GetComponent<tk2dTileMap>();
            tilemapAgent = levelEditorTileMaps.transform.Find("LevelEditorAgentTiles").GetComponent<tk2dTileMap>();
            tilemapDivider = levelEditorTileMaps.transform.Find("LevelEditorDividerTiles").GetComponent<tk2dTileMap>();
            tilemapSelectionBox = levelEditorTileMaps.transform.Find("LevelEditorSelectionBoxTiles").GetComponent<tk2dTileMap>();

            // Each of the twelve layers has a matching object under the same root, named after the
            // layer with " Render Data" appended. These are stored as GameObjects, not components,
            // so they can be shown or hidden apart from the map data.
            tilemapBackgroundRenderData = levelEditorTileMaps.transform.Find("LevelEditorBackgroundTiles Render Data").gameObject;
            tilemapFloorRenderData = levelEditorTileMaps.transform.Find("LevelEditorFloorTiles Render Data").gameObject;
            tilemapFloor2RenderData = levelEditorTileMaps.transform.Find("LevelEditorFloor2Tiles Render Data").gameObject;
            tilemapFloor3RenderData = levelEditorTileMaps.transform.Find("LevelEditorFloor3Tiles Render Data").gameObject;
            tilemapWallRenderData = levelEditorTileMaps.transform.Find("LevelEditorWallTiles Render Data").gameObject;
            tilemapPatrolPointRenderData = levelEditorTileMaps.transform.Find("LevelEditorPatrolPointTiles Render Data").gameObject;
            tilemapItemRenderData = levelEditorTileMaps.transform.Find("LevelEditorItemTiles Render Data").gameObject;
            tilemapLightRenderData = levelEditorTileMaps.transform.Find("LevelEditorLightTiles Render Data").gameObject;
            tilemapObjectRenderData = levelEditorTileMaps.transform.Find("LevelEditorObjectTiles Render Data").gameObject;
            tilemapAgentRenderData = levelEditorTileMaps.transform.Find("LevelEditorAgentTiles Render Data").gameObject;
            tilemapDividerRenderData = levelEditorTileMaps.transform.Find("LevelEditorDividerTiles Render Data").gameObject;
            tilemapSelectionBoxRenderData = levelEditorTileMaps.transform.Find("LevelEditorSelectionBoxTiles Render Data").gameObject;

            // Get the gameobject parents for all the interfaces
            fileButtons = transform.Find("OtherText").transform.Find("FileButtons").gameObject;
            playSettingsButtons = transform.Find("OtherText").transform.Find("PlaySettingsButtons").gameObject;
            modeButtons = transform.Find("ObjectTypeButtons").transform.Find("ModeButtons").gameObject;
            objectTypeButtons = transform.Find("ObjectTypeButtons").gameObject;
            // The four editing button groups for chunks, levels, campaigns and chunk packs all sit
            // under ObjectTypeButtons. The per-layer buttons below are children of the chunk group
            // only.
            chunkEditingButtons = objectTypeButtons.transform.Find("ChunkEditingButtons").gameObject;
            levelEditingButtons = objectTypeButtons.transform.Find("LevelEditingButtons").gameObject;
            campaignEditingButtons = objectTypeButtons.transform.Find("CampaignEditingButtons").gameObject;
            chunkPackEditingButtons = objectTypeButtons.transform.Find("ChunkPackEditingButtons").gameObject;
            wallsButton = chunkEditingButtons.transform.Find("WallsButton").gameObject;
            floorsButton = chunkEditingButtons.transform.Find("FloorsButton").gameObject;
            floors2Button = chunkEditingButtons.transform.Find("Floors2Button").gameObject;
            floors3Button = chunkEditingButtons.transform.Find("Floors3Button").gameObject;
            objectsButton = chunkEditingButtons.transform.Find("ObjectsButton").gameObject;
            agentsButton = chunkEditingButtons.transform.Find("AgentsButton").gameObject;
            lightsButton = chunkEditingButtons.transform.Find("LightsButton").gameObject;
            patrolPointsButton = chunkEditingButtons.transform.Find("PatrolPointsButton").gameObject;
            itemsButton = chunkEditingButtons.transform.Find("ItemsButton").gameObject;
            // The four mode buttons are children of ModeButtons, the same object already held in
            // modeButtons, reached here through its full path.
            chunksButton = objectTypeButtons.transform.Find("ModeButtons").transform.Find("ChunksButton").gameObject;
            levelsButton = objectTypeButtons.transform.Find("ModeButtons").transform.Find("LevelsButton").gameObject;
            campaignsButton = objectTypeButtons.transform.Find("ModeButtons").transform.Find("CampaignsButton").gameObject;
            chunkPacksButton = objectTypeButtons.transform.Find("ModeButtons").transform.Find("ChunkPacksButton").gameObject;
            campaignBackground = objectTypeButtons.transform.Find("CampaignBackground").gameObject;
            chunkPackBackground = objectTypeButtons.transform.Find("ChunkPackBackground").gameObject;
            // Both conditions must hold for the two Workshop submit buttons to be hidden. For
            // example, usingUWP true with usingUWPFake false hides them, while usingUWPFake true
            // keeps them, whatever usingUWP or usingGDK are.
            if (gc.usingUWP || gc.usingGDK) {
                if (gc.usingUWPFake == false) {
                    campaignEditingButtons.transform.Find("CampaignWorkshopSubmit").gameObject.SetActive(false);
                    chunkPackEditingButtons.transform.Find("ChunkPackWorkshopSubmit").gameObject.SetActive(false);
                }
            }
            // Each of the eight editing panels (wall, floor, object, agent, light, patrol point,
            // item and chunk) is a child of LevelEditorInterfaces. The input fields further down
            // are looked up inside these panels.
            levelEditorInterfaces = transform.Find("LevelEditorInterfaces").gameObject;
            wallInterface = levelEditorInterfaces.transform.Find("LevelEditorWallInterface").gameObject;
            floorInterface = levelEditorInterfaces.transform.Find("LevelEditorFloorInterface").gameObject;
            objectInterface = levelEditorInterfaces.transform.Find("LevelEditorObjectInterface").gameObject;
            agentInterface = levelEditorInterfaces.transform.Find("LevelEditorAgentInterface").gameObject;
            lightInterface = levelEditorInterfaces.transform.Find("LevelEditorLightInterface").gameObject;
            patrolPointInterface = levelEditorInterfaces.transform.Find("LevelEditorPatrolPointInterface").gameObject;
            itemInterface = levelEditorInterfaces.transform.Find("LevelEditorItemInterface").gameObject;
            chunkInterface = levelEditorInterfaces.transform.Find("LevelEditorChunkInterface").gameObject;
            chunkSelectionBox = transform.Find("ChunkSelectionBox").gameObject;
            // Both selection boxes are activated and then moved under gc.worldSpaceGUI's
            // transform. They have to be found before the move, because after it a Transform.Find
            // on this object no longer reaches them. SetParent keeps their world position by
            // default.
            chunkSelectionBox.SetActive(true);
            chunkSelectionBox2 = transform.Find("ChunkSelectionBox2").gameObject;
            chunkSelectionBox2.SetActive(true);
            chunkSelectionBox.transform.SetParent(gc.worldSpaceGUI.transform);
            chunkSelectionBox2.transform.SetParent(gc.worldSpaceGUI.transform);
            // Starts every session with an empty list of quest selection boxes.
            questSelectionBoxes = new List<GameObject>();
            // OverlayGUI is looked up with GameObject.Find, so it must be an active object
            // somewhere in the scene, not a child of this editor.
            squareSelect = GameObject.Find("OverlayGUI").transform.Find("SquareSelect").GetComponent<RectTransform>();
            squareSelect2 = GameObject.Find("OverlayGUI").transform.Find("SquareSelect2").GetComponent<RectTransform>();
            modeText = transform.Find("OtherText").transform.Find("ModeText").GetComponent<Text>();
            drawSelectButton = transform.Find("OtherText").transform.Find("DrawSelectButton").gameObject;
            interfaceTypeText = transform.Find("OtherText").transform.Find("InterfaceTypeText").GetComponent<Text>();
            // The interface type label starts with the entry looked up for key CampaignMode in the
            // Interface category.
            interfaceTypeText.text = gc.nameDB.GetName("CampaignMode", "Interface");
            helpScreenButtonPlay = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("HelpScreenButtonPlay").GetComponent<Button>();
            lightingButton = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("LightingButton").GetComponent<Button>();
            lightingButtonText = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("LightingButton").transform.Find("Text").GetComponent<Text>();
            levelThemeChunkButton = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("LevelThemeChunkButton").GetComponent<Button>();
            loadPrefabButton = transform.Find("OtherText").transform.Find("FileButtons").transform.Find("LoadPrefabButton").gameObject;
            staticChunkDifficultyButton = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("StaticChunkDifficultyButton").GetComponent<Button>();
            loadDownloadsButton = transform.Find("OtherText").transform.Find("FileButtons").transform.Find("LoadDownloadsButton").gameObject;
            // Unlike the Workshop submit buttons above, the downloads button is hidden whenever
            // any of the three flags is set, and that includes usingUWPFake.
            if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK) {
                loadDownloadsButton.gameObject.SetActive(false);
            }
            staticChunkDifficultyText = transform.Find("OtherText").transform.Find("PlaySettingsButtons").transform.Find("StaticChunkDifficultyButton").transform.Find("Text").GetComponent<Text>();
            playButton = transform.Find("OtherText").transform.Find("PlayButton").gameObject;
            playSettingsButton = transform.Find("OtherText").transform.Find("PlaySettingsButton").gameObject;
            helpButtonChunk = transform.Find("OtherText").transform.Find("HelpScreenButton").gameObject;
            initialSelection = transform.Find("InitialSelection").gameObject;
            chunkShapeField = initialSelection.transform.Find("ChunkShape").GetComponent<InputField>();
            chunkDescriptionField = transform.Find("OtherText").transform.Find("ChunkDescription").GetComponent<InputField>();
            chunkSpecialTypeField = transform.Find("OtherText").transform.Find("ChunkSpecialType").GetComponent<InputField>();
            chunkNameField = transform.Find("OtherText").transform.Find("ChunkName").GetComponent<InputField>();
            // inputFieldList is added to here, not created, so it must already hold a list when
            // Start runs. Across the whole method, 65 fields are added in lookup order, and that
            // order sets their order in the list.
            inputFieldList.Add(chunkDescriptionField);
            inputFieldList.Add(chunkSpecialTypeField);
            inputFieldList.Add(chunkNameField);
            levelTitleField = transform.Find("ObjectTypeButtons").transform.Find("LevelEditingButtons").transform.Find("LevelTitle").GetComponent<InputField>();
            inputFieldList.Add(levelTitleField);

            yesNoSelection = transform.Find("YesNoLevelEditor").gameObject;
            extraBackground = transform.Find("ExtraBackground").gameObject;
            notification = transform.Find("NotificationLevelEditor").gameObject;
            notificationText = notification.transform.Find("NotificationText").GetComponent<Text>();
            helpScreen = transform.Find("HelpScreenLevelEditor").gameObject;
            helpScreenText = helpScreen.transform.Find("ScrollView").transform.Find("HelpScreenText").GetComponent<Text>();
            scrollBarHelp = helpScreen.transform.Find("Scrollbar").GetComponent<Scrollbar>();
            longDescription = transform.Find("LongDescriptionLevelEditor").gameObject;
            longDescriptionText = longDescription.transform.Find("LongDescriptionText").GetComponent<Text>();
            workshopSubmission = transform.Find("WorkshopSubmission").gameObject;
            workshopSubmissionOverlay = transform.Find("WorkshopSubmissionOverlay").gameObject;

            // Other objects
            loadMenu = transform.Find("LevelEditorLoadChunk").gameObject;
            scrollBarLoad = loadMenu.transform.Find("Scrollbar").GetComponent<Scrollbar>();
            contentLoad = loadMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
            scrollerControllerLoad = loadMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            detailsTextTitleLoad = loadMenu.transform.Find("Details").transform.Find("DetailsTitle").GetComponent<Text>();
            detailsTextDescriptionLoad = loadMenu.transform.Find("Details").transform.Find("DetailsText").GetComponent<Text>();
            detailsTextImageLoad = loadMenu.transform.Find("Details").transform.Find("DetailsImage").GetComponent<Image>();
            detailsTextImageColor = loadMenu.transform.Find("Details").transform.Find("ColorImage").GetComponent<Image>();
            chunkPreviewImage = loadMenu.transform.Find("ChunkPreviewImage").gameObject;
            detailsTextTitleLoad.text = "";
            detailsTextDescriptionLoad.text = "";
            detailsTextImageLoad.enabled = false;
            detailsTextImageColor.enabled = false;
            chunkPreviewImage.SetActive(false);
            // Sets the menuType string on the load list's ScrollerController to LevelEditorLoad,
            // after its component has been found.
            scrollerControllerLoad.menuType = "LevelEditorLoad";
            loadMenuCancelButton = loadMenu.transform.Find("LoadChunkCancelButton").gameObject;
            loadMenuExtraButton = loadMenu.transform.Find("LoadChunkExtraButton").gameObject;
            loadInstructions = loadMenu.transform.Find("LevelEditorLoadInstructions").GetComponent<Text>();
            
            // Every wall field follows the same rule: the child name is the field name with a
            // capital first letter. The five fields are then added to inputFieldList.
            tileNameWall = wallInterface.transform.Find("TileNameWall").GetComponent<InputField>();
            spawnChanceWall = wallInterface.transform.Find("SpawnChanceWall").GetComponent<InputField>();
            ownedByIDWall = wallInterface.transform.Find("OwnedByIDWall").GetComponent<InputField>();
            extraVarWall = wallInterface.transform.Find("ExtraVarWall").GetComponent<InputField>();
            multipleInChunkWall = wallInterface.transform.Find("MultipleInChunkWall").GetComponent<InputField>();
            inputFieldList.Add(tileNameWall);
            inputFieldList.Add(spawnChanceWall);
            inputFieldList.Add(ownedByIDWall);
            inputFieldList.Add(extraVarWall);
            inputFieldList.Add(multipleInChunkWall);

            // The floor panel has eight fields. On top of the wall set, it adds prison, layer and
            // direction.
            tileNameFloor = floorInterface.transform.Find("TileNameFloor").GetComponent<InputField>();
            spawnChanceFloor = floorInterface.transform.Find("SpawnChanceFloor").GetComponent<InputField>();
            ownedByIDFloor = floorInterface.transform.Find("OwnedByIDFloor").GetComponent<InputField>();
            extraVarFloor = floorInterface.transform.Find("ExtraVarFloor").GetComponent<InputField>();
            multipleInChunkFloor = floorInterface.transform.Find("MultipleInChunkFloor").GetComponent<InputField>();
            prisonFloor = floorInterface.transform.Find("PrisonFloor").GetComponent<InputField>();
            layerFloor = floorInterface.transform.Find("LayerFloor").GetComponent<InputField>();
            directionFloor = floorInterface.transform.Find("DirectionFloor").GetComponent<InputField>();
            inputFieldList.Add(tileNameFloor);
            inputFieldList.Add(spawnChanceFloor);
            inputFieldList.Add(ownedByIDFloor);
            inputFieldList.Add(extraVarFloor);
            inputFieldList.Add(multipleInChunkFloor);
            inputFieldList.Add(prisonFloor); 
            inputFieldList.Add(layerFloor);
            inputFieldList.Add(directionFloor);

            // The object panel has ten fields, including three extra string fields and a
            // one-of-each-scene field.
            tileNameObject = objectInterface.transform.Find("TileNameObject").GetComponent<InputField>();
            spawnChanceObject = objectInterface.transform.Find("SpawnChanceObject").GetComponent<InputField>();
            importantObject = objectInterface.transform.Find("ImportantObject").GetComponent<InputField>();
            ownedByIDObject = objectInterface.transform.Find("OwnedByIDObject").GetComponent<InputField>();
            extraVarObject = objectInterface.transform.Find("ExtraVarObject").GetComponent<InputField>();
            extraVarStringObject = objectInterface.transform.Find("ExtraVarStringObject").GetComponent<InputField>();
            extraVarString2Object = objectInterface.transform.Find("ExtraVarString2Object").GetComponent<InputField>();
            extraVarString3Object = objectInterface.transform.Find("ExtraVarString3Object").GetComponent<InputField>();
            directionObject = objectInterface.transform.Find("DirectionObject").GetComponent<InputField>();
            oneOfEachSceneObject = objectInterface.transform.Find("OneOfEachSceneObject").GetComponent<InputField>();
            inputFieldList.Add(tileNameObject);
            inputFieldList.Add(spawnChanceObject);
            inputFieldList.Add(importantObject);
            inputFieldList.Add(ownedByIDObject);
            inputFieldList.Add(extraVarObject);
            inputFieldList.Add(extraVarStringObject);
            inputFieldList.Add(extraVarString2Object);
            inputFieldList.Add(extraVarString3Object);
            inputFieldList.Add(directionObject);
            inputFieldList.Add(oneOfEachSceneObject);

            // The agent panel has seventeen fields, the largest group added to inputFieldList.
            tileNameAgent = agentInterface.transform.Find("TileNameAgent").GetComponent<InputField>();
            spawnChanceAgent = agentInterface.transform.Find("SpawnChanceAgent").GetComponent<InputField>();
            spawnChance2Agent = agentInterface.transform.Find("SpawnChance2Agent").GetComponent<InputField>();
            spawnChance3Agent = agentInterface.transform.Find("SpawnChance3Agent").GetComponent<InputField>();
            importantAgent = agentInterface.transform.Find("ImportantAgent").GetComponent<InputField>();
            ownerIDAgent = agentInterface.transform.Find("OwnerIDAgent").GetComponent<InputField>();
            extraVarAgent = agentInterface.transform.Find("ExtraVarAgent").GetComponent<InputField>();
            // Here the field names do not follow the child names. extraVarStringAgent,
            // extraVarString2Agent and extraVarString3Agent come from ItemsAgent, ItemsAgent2 and
            // ItemsAgent3, and extraVarString4Agent comes from TalkAgent. Renaming either the
            // fields or the children must keep this pairing.
            extraVarStringAgent = agentInterface.transform.Find("ItemsAgent").GetComponent<InputField>();
            extraVarString2Agent = agentInterface.transform.Find("ItemsAgent2").GetComponent<InputField>();
            extraVarString3Agent = agentInterface.transform.Find("ItemsAgent3").GetComponent<InputField>();
            extraVarString4Agent = agentInterface.transform.Find("TalkAgent").GetComponent<InputField>();
            defaultGoalAgent = agentInterface.transform.Find("DefaultGoalAgent").GetComponent<InputField>();
            protectsPropertyAgent = agentInterface.transform.Find("ProtectsPropertyAgent").GetComponent<InputField>();
            patrolNumAgent = agentInterface.transform.Find("PatrolNumAgent").GetComponent<InputField>();
            directionAgent = agentInterface.transform.Find("DirectionAgent").GetComponent<InputField>();
            scenarioChunkAgent = agentInterface.transform.Find("ScenarioChunkAgent").GetComponent<InputField>();
            scenarioChoiceAgent = agentInterface.transform.Find("ScenarioChoiceAgent").GetComponent<InputField>();
            inputFieldList.Add(tileNameAgent);
            inputFieldList.Add(spawnChanceAgent);
            inputFieldList.Add(spawnChance2Agent);
            inputFieldList.Add(spawnChance3Agent);
            inputFieldList.Add(importantAgent);
            inputFieldList.Add(ownerIDAgent);
            inputFieldList.Add(extraVarAgent);
            inputFieldList.Add(extraVarStringAgent);
            inputFieldList.Add(extraVarString2Agent);
            inputFieldList.Add(extraVarString3Agent);
            inputFieldList.Add(extraVarString4Agent);
            inputFieldList.Add(defaultGoalAgent);
            inputFieldList.Add(protectsPropertyAgent);
            inputFieldList.Add(patrolNumAgent);
            inputFieldList.Add(directionAgent);
            inputFieldList.Add(scenarioChunkAgent);
            inputFieldList.Add(scenarioChoiceAgent);

            // The light panel has seven fields: name, spawn chance, three size fields and two
            // only-full or only-medium fields.
            tileNameLight = lightInterface.transform.Find("TileNameLight").GetComponent<InputField>();
            spawnChanceLight = lightInterface.transform.Find("SpawnChanceLight").GetComponent<InputField>();
            lightSizeLight = lightInterface.transform.Find("LightSizeLight").GetComponent<InputField>();
            lightSizeMedXLight = lightInterface.transform.Find("LightSizeMedXLight").GetComponent<InputField>();
            lightSizeMedYLight = lightInterface.transform.Find("LightSizeMedYLight").GetComponent<InputField>();
            onlyFullLight = lightInterface.transform.Find("OnlyFullLight").GetComponent<InputField>();
            onlyMedLight = lightInterface.transform.Find("OnlyMedLight").GetComponent<InputField>();
            inputFieldList.Add(tileNameLight);
            inputFieldList.Add(spawnChanceLight);
            inputFieldList.Add(lightSizeLight);
            inputFieldList.Add(lightSizeMedXLight);
            inputFieldList.Add(lightSizeMedYLight);
            inputFieldList.Add(onlyFullLight);
            inputFieldList.Add(onlyMedLight);

            // The patrol point panel has four fields. A patrol number and a point number sit next
            // to the name and spawn chance.
            tileNamePatrolPoint = patrolPointInterface.transform.Find("TileNamePatrolPoint").GetComponent<InputField>();
            spawnChancePatrolPoint = patrolPointInterface.transform.Find("SpawnChancePatrolPoint").GetComponent<InputField>();
            patrolNumPatrolPoint = patrolPointInterface.transform.Find("PatrolNumPatrolPoint").GetComponent<InputField>();
            pointNumPatrolPoint = patrolPointInterface.transform.Find("PointNumPatrolPoint").GetComponent<InputField>();
            inputFieldList.Add(tileNamePatrolPoint);
            inputFieldList.Add(spawnChancePatrolPoint);
            inputFieldList.Add(patrolNumPatrolPoint);
            inputFieldList.Add(pointNumPatrolPoint);
            
            // The item panel has four fields, including an object count.
            tileNameItem = itemInterface.transform.Find("TileNameItem").GetComponent<InputField>();
            spawnChanceItem = itemInterface.transform.Find("SpawnChanceItem").GetComponent<InputField>();
            ownedByIDItem = itemInterface.transform.Find("OwnedByIDItem").GetComponent<InputField>();
            objectCountItem = itemInterface.transform.Find("ObjectCountItem").GetComponent<InputField>();
            inputFieldList.Add(tileNameItem);
            inputFieldList.Add(spawnChanceItem);
            inputFieldList.Add(ownedByIDItem);
            inputFieldList.Add(objectCountItem);

            // The chunk panel has six input fields, which go into inputFieldList. It also has a
            // shape label and a preview image, which do not, because they are not InputFields.
            tileNameChunk = chunkInterface.transform.Find("TileNameChunk").GetComponent<InputField>();
            tileNameChunkSelect = chunkInterface.transform.Find("TileNameChunkSelect").GetComponent<InputField>();
            rotationChunk = chunkInterface.transform.Find("RotationChunk").GetComponent<InputField>();
            directionXChunk = chunkInterface.transform.Find("DirectionXChunk").GetComponent<InputField>();
            directionYChunk = chunkInterface.transform.Find("DirectionYChunk").GetComponent<InputField>();
            specificQuestChunk = chunkInterface.transform.Find("QuestChunk").GetComponent<InputField>();
            chunkShapeText = chunkInterface.transform.Find("ChunkShapeText").GetComponent<Text>();
            chunkPreviewImageEditor = chunkInterface.transform.Find("ChunkPreviewImage").gameObject;
            inputFieldList.Add(tileNameChunk);
            inputFieldList.Add(tileNameChunkSelect);
            inputFieldList.Add(rotationChunk);
            inputFieldList.Add(directionXChunk);
            inputFieldList.Add(directionYChunk);
            inputFieldList.Add(specificQuestChunk);

            // ChunkLoadBasic is found by GameObject.Find, so an active object with that name and
            // component must exist in the scene.
            chunkLoadBasic = GameObject.Find("ChunkLoadBasic").GetComponent<ChunkLoadBasic>();

            // Holds 100 saved scrollbar positions, at indices 0 to 99, each starting at 1, the top
            // of a Scrollbar's 0 to 1 range. Reading index 100 or higher throws
            // ArgumentOutOfRangeException.
            loadScrollbarPosAll = new List<float>();
            for (int i = 0; i < 100; i++) {
                loadScrollbarPosAll.Add(1);
            }

            // The testing character is set back to Hobo at each start, next to the cleared custom
            // character data above.
            testingCharacter = "Hobo";

            // Passing true includes inactive children, so hidden panels and menus get their labels
            // replaced too. Each label's current text is used as the lookup key. The two selection
            // boxes were moved off this transform earlier, so their texts are not included.
            Text[] allTexts = transform.GetComponentsInChildren<Text>(true);
            foreach (Text text in allTexts) {
                // Labels that are empty or a lone dash are left alone. This also covers the load
                // details title and description, which were cleared above.
                if (text.text != "-" && text.text != "") {
                    text.text = gc.nameDB.GetName(text.text, "Interface");
                }
            }

            // Runs after the label pass, so the text built here is not looked up again. For
            // example, if the lookup gives "Difficulty" and gc.staticChunkDifficulty is 3, the
            // label reads "Difficulty: 3".
            staticChunkDifficultyText.text = gc.nameDB.GetName("Difficulty", "Interface") + ": " + gc.staticChunkDifficulty;
            // The lighting label is built in two parts, the looked-up Lighting name and a colon,
            // then the looked-up Full name. So it starts by showing the Full setting.
            lightingButtonText.text = gc.nameDB.GetName("Lighting", "Interface") + ": ";
            lightingButtonText.text += gc.nameDB.GetName("Full", "Interface");
            // Called last, once every reference above has been assigned, so the campaign-mode
            // setup it starts can use any of them.
            PressedCampaignsButton2();
        }
    }
}
