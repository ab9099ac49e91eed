/*
 * Builds chunk records from the editor's tile grid and stores them in memory or in binary files,
 * and wires the editor's load, new, cancel and picker buttons to the matching menus. SaveChunkData
 * first merges runs of identical wall and floor tiles into rectangular spawners. It then adds one
 * spawner per other filled tile, using FillSpawner to copy tile settings. Finally it saves the
 * result to chunkLoadBasic lists or to a .dat file. The button handlers mostly record a
 * scrollingMenuType tag before opening a list, and PressedCancelLoad and PressedExtraLoad later
 * branch on that tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    //SAVE STUFF
    public ChunkData SaveChunkData(bool saveToFile, bool saveToPrefab)
    {
        //Use this for saving the Chunks

        ChunkData tempChunkData = new ChunkData();

        // The chunk's record name comes from chunkName, so saving twice under the same name
        // replaces the same list entry or file.
        tempChunkData.chunkName = chunkName;

        // An empty name falls back to "TestData", so unnamed chunks all overwrite one another.
        if (chunkName == "")
        {
            tempChunkData.chunkName = "TestData";
        }

        tempChunkData.shape = chunkShape;
        tempChunkData.description = chunkDescription;
        tempChunkData.functionType = "";
        tempChunkData.userCreated = true;

        // Size in tiles; chunkHeightW is the row stride used to step from one row to the next in
        // the flat tile lists.
        int chunkWidth = 16;
        int chunkHeight = 16;
        int chunkHeightW = 16;

        // Half the chunk's pixel extent at 64 units per tile (16 * 64 / 2 = 480), subtracted so
        // positions are measured from the chunk centre.
        int chunkStartXOffSet = 480;
        int chunkStartYOffSet = 480;

        // Correction terms applied only to the larger shapes; they are zero for the default 16x16
        // shape.
        int addTo2X = 0;
        int addToExitX = 0;
        int addTo2Y = 0;
        int addToExitY = 0;

        if (chunkShape == 5)
        {
            //vertical 
            chunkWidth = 16;
            // Shape 5 is twice as tall, so only the Y offset doubles to 960 while X stays at 480.
            chunkHeight = 32;
            chunkHeightW = 16;
            chunkStartYOffSet *= 2;
            addTo2Y = 1;
            addToExitY = -1;

        }
        else if (chunkShape == 6)
        {
            //large square
            chunkWidth = 32;
            // Shape 6 doubles both axes, giving 960 for both offsets and a one-tile correction on
            // X and Y.
            chunkHeight = 32;
            chunkHeightW = 32;
            chunkStartXOffSet *= 2;
            chunkStartYOffSet *= 2;
            addTo2X = 1;
            addTo2Y = 1;
            addToExitX = -1;
            addToExitY = -1;
        }


        // Number of cells in each flat list, e.g. 256 for 16x16 and 1024 for 32x32; it bounds
        // every index used below.
        int allTilesTotal = chunkWidth * chunkHeight;

       // Group numbers are reset on every tile so earlier saves cannot leave cells marked as
       // already merged.
       foreach (LevelEditorTile tile in levelEditorTiles)
        {
            //Clear current grouping
            tile.groupNum = 0;
        }

        // Each of the four wall and floor layers is grouped on its own, and each layer restarts
        // group numbering at 1.
        for (int lists = 0; lists < 4; lists++)
        {
            List<LevelEditorTile> curLevelEditorTiles = new List<LevelEditorTile>();
            switch(lists)
            {
                case 0:
                    curLevelEditorTiles = wallTiles;
                    break;
                case 1:
                    curLevelEditorTiles = floorTiles;
                    break;
                case 2:
                    curLevelEditorTiles = floorTiles2;
                    break;
                case 3:
                    curLevelEditorTiles = floorTiles3;
                    break;
            }

            // Counts the rectangles found in this layer; each new rectangle gets the next number,
            // and 0 means the tile is not yet grouped.
            int groupListNum = 0;

            bool groupsLeft = true;

            // Each pass claims one rectangle; the layer ends when no ungrouped filled tile
            // remains, or after 500 passes.
            for (int loops = 0; groupsLeft == true && loops < 500; loops++)
            {
                bool foundTileWithGroup = false;
                LevelEditorTile myFirstTile = null;
                float myPosXGroup = 0; //Use our first tile to find our senond tile
                // Scans in list order, so the seed is the first ungrouped filled tile, which is
                // the top-left corner of the next rectangle.
                foreach (LevelEditorTile curTile in curLevelEditorTiles)
                {
                    if (foundTileWithGroup == false && curTile.groupNum == 0)
                    {
                        // A tile qualifies if it has a name, or if it is a patrol point even
                        // without a name, and it must also be filled.
                        if (curTile.tileName != "" || curTile.tileType == "PatrolPoints")
                        {
                            if (curTile.tileFilled == true)
                            {
                                myFirstTile = curTile;
                                myPosXGroup = curTile.posX;
                                foundTileWithGroup = true;
                                groupListNum++;
                                curTile.groupNum = groupListNum;
                                break;
                            }
                        }
                    }
                }


                // The seed is grown right along its row, then downward row by row, into one
                // rectangle.
                if (foundTileWithGroup == true)
                {
                    int scaleX = 1;
                    int scaleY = 1;

                    int tileEndBoundary = 0;

                    // Walks right from the seed's own index, since totalNum is used as the tile's
                    // position in the list.
                    for (int p = myFirstTile.totalNum + 1; p < allTilesTotal; p++)
                    {
                        // tileEndBoundary ends as the index just past the run. For example, seed 3
                        // with matching tiles 4 and 5 and a different tile 6 gives a boundary of
                        // 6, scaleX 3 and myPosXGroup 5.
                        LevelEditorTile curTile = curLevelEditorTiles[p];

                        //EndOfLine
                        if (curTile.posY != myFirstTile.posY)
                        {
                            // A change of posY means the run reached the end of the row, so the
                            // rectangle cannot wrap onto the next line.
                            tileEndBoundary = p;
                            break;
                        }

                        // A tile already claimed by another rectangle also stops the run, because
                        // groups never overlap.
                        if (curTile.groupNum == 0)
                        {
                            if (CompareTiles(curTile, myFirstTile) == true)
                            {
                                curTile.groupNum = groupListNum;
                                scaleX++;
                                myPosXGroup++;
                            }
                            else
                            {
                                tileEndBoundary = p;
                                break;
                            }
                        }
                        else
                        {
                            tileEndBoundary = p;
                            break;
                        }
                    }

                    //Start the second row down
                    int startAt = myFirstTile.totalNum;
                    // The span [startAt, endAt) covers the columns of the first run; each step
                    // below moves it down one row by adding the stride.
                    int endAt = tileEndBoundary;
                    float myPosYGroup = myFirstTile.posY; //Use our first tile to find our senond tile

                    bool anotherRow = true;
                    // A row is only added if every cell in the same columns matches the seed and
                    // is still ungrouped; the first mismatch ends the rectangle.
                    for (int nextRows = 0; anotherRow == true && nextRows < 100; nextRows++)
                    {
                        // With stride 16, the span 3..6 becomes 19..22, which is the same three
                        // columns one row lower.
                        startAt += chunkHeightW;
                        endAt += chunkHeightW;

                        if (startAt < allTilesTotal)
                        {

                            // This check pass claims nothing; cells are marked only after the
                            // whole row has passed, so a partial row never joins the group.
                            for (int q = startAt; q < endAt; q++)
                            {
                                LevelEditorTile curTile2 = curLevelEditorTiles[q];
                                //Check if the next row is the same as the first
                                if (CompareTiles(curTile2, myFirstTile) == true && curTile2.groupNum == 0)
                                {

                                }
                                else
                                {
                                    anotherRow = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            anotherRow = false;
                        }

                        //Add a new row for this spawner
                        if (anotherRow == true)
                        {
                            // The accepted row's cells get this group number, so later seeds and
                            // later rows skip them.
                            for (int r = startAt; r < endAt; r++)
                            {
                                curLevelEditorTiles[r].groupNum = groupListNum;
                            }
                            scaleY++;
                            myPosYGroup++;
                        }
                    }

                    // One spawner stands for the whole rectangle and takes its settings from the
                    // seed tile.
                    SpawnerBasic tempSpawner = new SpawnerBasic();

                    tempSpawner = FillSpawner(tempSpawner, myFirstTile);
                    // The midpoint of the first and last column and row places the spawner at the
                    // rectangle's centre, e.g. columns 3 to 5 give 4.
                    tempSpawner.simplePosX = (myFirstTile.posX + myPosXGroup) / 2;
                    tempSpawner.simplePosY = (myFirstTile.posY + myPosYGroup) / 2;
                    // Converts the tile centre to world units at 64 per tile, e.g. 4 * 64 - 480 =
                    // -224 in a 16x16 chunk.
                    tempSpawner.myPosX = (tempSpawner.simplePosX) * 64 - chunkStartXOffSet + addToExitX;
                    tempSpawner.myPosY = (tempSpawner.simplePosY) * 64 - chunkStartYOffSet + addToExitY;
                    tempSpawner.myScaleX = scaleX;
                    tempSpawner.myScaleY = scaleY;
                    // The tile bounds of the rectangle are kept as whole numbers alongside the
                    // scaled size.
                    tempSpawner.leftPos = (int)myFirstTile.posX;
                    tempSpawner.rightPos = (int)myPosXGroup;
                    tempSpawner.topPos = (int)myFirstTile.posY;
                    tempSpawner.bottomPos = (int)myPosYGroup;

                    tempChunkData.spawnerList.Add(tempSpawner);
                }
                else
                {
                    // No seed was found, so every qualifying tile in this layer is grouped and the
                    // loop stops.
                    groupsLeft = false;
                }
            }

        }

        //Loop through each tile
        foreach (LevelEditorTile curTile in levelEditorTiles)
        {
            // Tiles of any type other than "Walls" and "Floors" are not merged; each filled one
            // becomes its own spawner.
            if (curTile.tileType != "Walls" && curTile.tileType != "Floors")
            {
                if (curTile.tileName != "" || curTile.tileType == "PatrolPoints")
                {
                    if (curTile.tileFilled == true)
                    {
                        SpawnerBasic tempSpawner = new SpawnerBasic();

                        tempSpawner = FillSpawner(tempSpawner, curTile);
                        // Here coordinates are multiplied by 32 rather than 64. For a 16x16 chunk,
                        // posX 10 gives 10 * 64 / 2 - 480 = -160. For shape 6 the term becomes (x
                        // + 1 - 2) * 32 - 960.
                        tempSpawner.myPosX = (tempSpawner.simplePosX + addTo2X + addToExitX * 2)  * 64 / 2 - chunkStartXOffSet;
                        tempSpawner.myPosY = (tempSpawner.simplePosY + addTo2Y + addToExitY * 2) * 64 / 2 - chunkStartYOffSet;
                        
                        tempChunkData.spawnerList.Add(tempSpawner);
                    }
                }
            }
        }

        // Custom character definitions travel with the chunk when a spawner uses that name; a
        // definition is added once for every matching spawner.
        for (int l = 0; l < customCharacterList.Count; l++)
        {
            for (int ll = 0; ll < tempChunkData.spawnerList.Count; ll++)
            {
                if (customCharacterList[l].characterName == tempChunkData.spawnerList[ll].spawnerName)
                {
                    tempChunkData.customCharacterList.Add(customCharacterList[l]);
                }
            }
        }

        //This is the save to file part
        if (saveToFile == false)
        {
            // Without a file save, the chunk goes to an in-memory list: chunkListBasic2 for prefab
            // saves, chunkListBasicTemp otherwise.
            if (saveToPrefab == true)
            {
                bool alreadyInList = false;
                // Matching is by name, so an entry with the same name is replaced in place and the
                // list keeps one entry per name.
                for (int curNum = 0; curNum < chunkLoadBasic.chunkListBasic2.Count; curNum++)
                {
                    if (chunkLoadBasic.chunkListBasic2[curNum].chunkName == tempChunkData.chunkName)
                    {
                        chunkLoadBasic.chunkListBasic2[curNum] = tempChunkData;
                        alreadyInList = true;
                        break;
                    }
                }

                // A new name is appended at the end.
                if (alreadyInList == false)
                {
                    chunkLoadBasic.chunkListBasic2.Add(tempChunkData);
                }
            }
            else
            {
                //Save to the Temp Prefab List Instead of chunkListBasic2
                bool alreadyInList = false;
                // The temp list follows the same replace-or-append rule as chunkListBasic2.
                for (int curNum = 0; curNum < chunkLoadBasic.chunkListBasicTemp.Count; curNum++)
                {
                    if (chunkLoadBasic.chunkListBasicTemp[curNum].chunkName == tempChunkData.chunkName)
                    {
                        chunkLoadBasic.chunkListBasicTemp[curNum] = tempChunkData;
                        alreadyInList = true;
                        break;
                    }
                }

                if (alreadyInList == false)
                {
                    chunkLoadBasic.chunkListBasicTemp.Add(tempChunkData);
                }
            }
        }
        else
        {
            // The default folder is the platform's persistent data path.
            string saveLocation = Application.persistentDataPath;
            // The Documents folder is used only when usingMyDocuments is set and the build is not
            // Mac, Linux or UWP.
            if (gc.usingMyDocuments == true && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
            {
                saveLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            // The Chunks folder is created on demand.
            if (!Directory.Exists(saveLocation + "/Chunks/"))
            {
                Directory.CreateDirectory(saveLocation + "/Chunks/");
            }

            // The second check catches a folder that still does not exist after creation; the
            // method then returns null instead of the chunk.
            if (!Directory.Exists(saveLocation + "/Chunks/"))
            {
                Debug.LogError("Could not create directory");
                return null;
            }

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;

            // Both branches call File.Create, which creates a new file or empties an existing one,
            // so an old file with this name is overwritten.
            if (!File.Exists(saveLocation + "/Chunks/" + tempChunkData.chunkName + ".dat"))
            {
                file = File.Create(saveLocation + "/Chunks/" + tempChunkData.chunkName + ".dat");
            }
            else
            {
                file = File.Create(saveLocation + "/Chunks/" + tempChunkData.chunkName + ".dat");
            }
            // The whole ChunkData graph is written with BinaryFormatter, so ChunkData and
            // everything it holds must be serializable.
            bf.Serialize(file, tempChunkData);
            file.Close();
        }

        // The built chunk is returned whichever target was used, so callers can use it even when
        // nothing was stored.
        return tempChunkData;
    }

    /// <summary>
    /// Packages the current chunk list with its publishing details into a ChunkPackData, and writes
    /// it to a file only when saveToFile is true.
    /// </summary>
    public ChunkPackData SaveChunkPack(bool saveToFile)
    {
        //Use this for saving the Chunks

        ChunkPackData tempChunkPackData = new ChunkPackData();

        // The pack name is read from the name field, and an empty field falls back to
        // "TestDataChunkPack".
        tempChunkPackData.chunkPackName = chunkNameField.text;

        if(tempChunkPackData.chunkPackName == "")
        {
            tempChunkPackData.chunkPackName = "TestDataChunkPack";
        }

        tempChunkPackData.chunkPackDescription = "";
        // The pack holds the list currently selected in the editor, built by the
        // LoadChunkPackChunks branch of PressedExtraLoad.
        tempChunkPackData.chunkList = curChunkPackList;
        

        tempChunkPackData.publishedFileID = curPublishedFileID;
        tempChunkPackData.publishedFileName = curPublishedFileName;

        // The version number goes up on every call, including calls that do not write a file.
        curVersionNum++;
        tempChunkPackData.versionNum = curVersionNum;
        
        //This is the save to file part
        if (saveToFile == true)
        {
            // The folder choice follows the same rule as chunk saves.
            string saveLocation = Application.persistentDataPath;
            if (gc.usingMyDocuments == true && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
            {
                saveLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            if (!Directory.Exists(saveLocation + "/ChunkPacks/"))
            {
                Directory.CreateDirectory(saveLocation + "/ChunkPacks/");
            }

            if (!Directory.Exists(saveLocation + "/ChunkPacks/"))
            {
                Debug.LogError("Could not create directory");
                return null;
            }

            // Each pack gets its own subfolder named after the pack, and a failed creation returns
            // null.
            if (!Directory.Exists(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/"))
            {
                Directory.CreateDirectory(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/");

                if (!Directory.Exists(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/"))
                {
                    Debug.LogError("Could not create directory");
                    return null;
                }
            }

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;

            // The file path is ChunkPacks/<name>/<name>.dat, and File.Create overwrites any
            // earlier save of the same pack.
            if (!File.Exists(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/" + tempChunkPackData.chunkPackName + ".dat"))
            {
                file = File.Create(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/" + tempChunkPackData.chunkPackName + ".dat");
            }
            else
            {
                file = File.Create(saveLocation + "/ChunkPacks/" + tempChunkPackData.chunkPackName + "/" + tempChunkPackData.chunkPackName + ".dat");
            }
            bf.Serialize(file, tempChunkPackData);
            file.Close();
        }

        return tempChunkPackData;
    }

    /// <summary>
    /// Copies one tile's settings onto the given spawner and returns that same instance, so callers
    /// can assign the result back or ignore it.
    /// </summary>
    public SpawnerBasic FillSpawner(SpawnerBasic mySpawner, LevelEditorTile myTile)
    {
        mySpawner.spawnerName = myTile.tileName;
        mySpawner.levelEditorSpawner = true;
        mySpawner.totalNum = myTile.totalNum;
        mySpawner.simplePosX = myTile.posX;
        mySpawner.simplePosY = myTile.posY;
        // Scale starts at 1; SaveChunkData overwrites it for merged rectangles.
        mySpawner.myScaleX = 1;
        mySpawner.myScaleY = 1;
        mySpawner.spawnChance = myTile.spawnChance;
        mySpawner.spawnChance2 = myTile.spawnChance2;
        mySpawner.spawnChance3 = myTile.spawnChance3;
        // Integer flags on the tile become booleans, and only the value 1 counts as true.
        if (myTile.important == 1)
        {
            mySpawner.important = true;
        }
        else
        {
            mySpawner.important = false;
        }

        mySpawner.ownerID = myTile.ownerID;
        mySpawner.ownedByID = myTile.ownedByID;
        mySpawner.extraVar = myTile.extraVar;
        // If reading these fields throws, the exception is swallowed and the spawner keeps
        // whatever values it already had.
        try
        {
            mySpawner.extraVarString = myTile.extraVarString;
            mySpawner.extraVarString2 = myTile.extraVarString2;
            mySpawner.extraVarString3 = myTile.extraVarString3;
            mySpawner.extraVarString4 = myTile.extraVarString4;
        }
        catch
        {

        }
        mySpawner.multipleInChunk = myTile.multipleInChunk;
        mySpawner.prison = myTile.prison;
        mySpawner.floorLayer = myTile.floorLayer;
        mySpawner.protectsProperty = myTile.protectsProperty;
        mySpawner.patrolNum = myTile.patrolNum;
        mySpawner.pointNum = myTile.pointNum;
        // The tile's objectCount becomes the spawner's itemCount, with the same
        // swallow-on-exception rule.
        try
        {
            mySpawner.itemCount = myTile.objectCount;
        }
        catch
        {

        }

        mySpawner.oneOfEachScene = myTile.oneOfEachScene;
        mySpawner.direction = myTile.direction;
        mySpawner.defaultGoal = myTile.defaultGoal;
        mySpawner.lightSize = myTile.lightSize;
        mySpawner.lightSizeMedX = myTile.lightSizeMedX;
        mySpawner.lightSizeMedY = myTile.lightSizeMedY;
        if (myTile.onlyFull == 1)
        {
            mySpawner.onlyFull = true;
        }
        else
        {
            mySpawner.onlyFull = false;
        }

        if (myTile.onlyMed == 1)
        {
            mySpawner.onlyMed = true;
        }
        else
        {
            mySpawner.onlyMed = false;
        }

        // Plural tile types map to singular spawner types; any other type leaves spawnerType
        // unchanged.
        switch (myTile.tileType)
        {
            case "Walls":
                mySpawner.spawnerType = "Wall";
                break;
            case "Floors":
                mySpawner.spawnerType = "Floor";
                break;
            case "Objects":
                mySpawner.spawnerType = "Object";
                break;
            case "Agents":
                mySpawner.spawnerType = "Agent";
                break;
            case "Lights":
                mySpawner.spawnerType = "Light";
                break;
            case "PatrolPoints":
                mySpawner.spawnerType = "PatrolPoint";
                break;
            case "Items":
                mySpawner.spawnerType = "Item";
                break;
        }

        return mySpawner;
    }

    //LOAD STUFF
    public void LoadFromPrefab(string myChunkName)
    {
        //Go through each prefab and load the one we are looking for
        List<ChunkData> tempChunkList = new List<ChunkData>();
        // The search runs over chunkListBasic, then chunkListBasic2, then chunkListBasicTemp, so
        // on a shared name the earlier list wins.
        foreach (ChunkData curChunk in chunkLoadBasic.chunkListBasic)
        {
            tempChunkList.Add(curChunk);
        }
        foreach (ChunkData curChunk in chunkLoadBasic.chunkListBasic2)
        {
            tempChunkList.Add(curChunk);
        }
        foreach (ChunkData curChunk in chunkLoadBasic.chunkListBasicTemp)
        {
            tempChunkList.Add(curChunk);
        }

        // Only the first name match is loaded, and a name with no match does nothing.
        for (int curNum = 0; curNum < tempChunkList.Count; curNum++)
        {
            if (tempChunkList[curNum].chunkName == myChunkName)
            {
                // The chunk is loaded with zero offsets and a true flag, and the camera is reset
                // afterwards so it fits the loaded chunk.
                LoadChunkData(tempChunkList[curNum], 0, 0, true, null);
                //Move camera to middle and check if chunk is bigger
                SetInitialCameraPos();
                break;
            }
        }
    }

    /// <summary>
    /// The mode check order is campaign, then level, then chunk pack, and chunk editing is the
    /// fallback; the chosen prompt key tells the yes/no dialog what to reset.
    /// </summary>
    public void PressedNewButton()
    {
        // Clearing loadingPrefab means a later load list is treated as a file load, not a prefab
        // load.
        loadingPrefab = false;

        if (campaignMode == true)
        {
            OpenYesNoSelection("NewCampaign");
        }
        else if (levelMode == true)
        {
            OpenYesNoSelection("NewLevel");
        }
        else if (chunkPacksMode == true)
        {
            OpenYesNoSelection("NewChunkPack");
        }
        else
        {
            OpenYesNoSelection("NewChunk");
        }
    }

    /// <summary>
    /// Each branch sets scrollingMenuType before opening its list; PressedCancelLoad and
    /// PressedExtraLoad read that tag later.
    /// </summary>
    public void PressedLoad()
    {
        loadingPrefab = false;

        if (campaignMode == true)
        {
            scrollingMenuType = "LoadCampaigns";
            OpenLoadCampaign();
        }
        else if (levelMode == true)
        {
            scrollingMenuType = "LoadLevels";
            OpenLoadLevel();
        }
        else if (chunkPacksMode == true)
        {
            scrollingMenuType = "LoadChunkPacks";
            OpenLoadChunkPack();
        }
        else
        {
            scrollingMenuType = "LoadFile";
            CreateLoadList();
        }
    }

    /// <summary>
    /// loadingPrefab is set even when the mode check below blocks the list, so the flag may be true
    /// with no menu open.
    /// </summary>
    public void PressedLoadPrefab()
    {
        loadingPrefab = true;

        // Prefab loading is only offered while editing a single chunk.
        if (levelMode == false && campaignMode == false && chunkPacksMode == false)
        {
            scrollingMenuType = "LoadPrefab";
            CreateLoadListPrefab();
        }
    }

    /// <summary>
    /// Each handler below sets a distinct menu tag and opens the matching builder. Several builders
    /// are shared between tags, so the tag alone tells the shared list which field or context a
    /// choice belongs to.
    /// </summary>
    public void PressedLoadObjects()
    {
        scrollingMenuType = "LoadObject";
        CreateObjectList();
    }

    public void PressedLoadAgents()
    {
        scrollingMenuType = "LoadAgent";
        CreateAgentList();
    }

    public void PressedLoadItems()
    {
        scrollingMenuType = "LoadItem";
        CreateItemList();
    }

    public void PressedLoadWalls()
    {
        scrollingMenuType = "LoadWall";
        CreateWallList();
    }

    public void PressedLoadFloors()
    {
        scrollingMenuType = "LoadFloor";
        CreateFloorList();
    }

    public void PressedLoadLights()
    {
        scrollingMenuType = "LoadLight";
        CreateLightList();
    }

    /// <summary>
    /// This and the two handlers below reuse the chunk prefab and file lists under their own tags,
    /// for picking chunks into other structures rather than opening them.
    /// </summary>
    public void PressedLoadChunksPrefab()
    {
        scrollingMenuType = "LoadChunksPrefab";
        CreateLoadListPrefab();
    }

    public void PressedLoadChunksFile()
    {
        scrollingMenuType = "LoadChunksFile";
        CreateLoadList();
    }

    public void PressedLoadLevels()
    {
        scrollingMenuType = "LoadLevels";
        OpenLoadLevel();
    }

    public void PressedLoadCampaignStack()
    {
        scrollingMenuType = "LoadCampaignStack";
        CreateCampaignStack();
    }
    public void PressedLoadLevelListCampaign()
    {
        scrollingMenuType = "LoadLevelListCampaign";
        OpenLoadLevelListCampaign();
    }

    public void PressedLoadChunkPackChunks()
    {
        scrollingMenuType = "LoadChunkPackChunks";
        CreateLoadList();
    }

    public void PressedLoadCampaigns()
    {
        scrollingMenuType = "LoadCampaigns";
        OpenLoadCampaign();
    }

    /// <summary>
    /// Downloads open in the campaign list in campaign mode and in the chunk pack list in every
    /// other mode.
    /// </summary>
    public void PressedLoadDownloads()
    {
        if (campaignMode == true)
        {
            scrollingMenuType = "LoadCampaignDownloads";
            OpenLoadCampaign();
        }
        else
        {
            scrollingMenuType = "LoadChunkPackDownloads";
            OpenLoadChunkPack();
        }
    }

    public void PressedLoadChunkPackDownloads()
    {
        scrollingMenuType = "LoadChunkPackDownloads";
        OpenLoadChunkPack();
    }
    

    public void PressedLoadLevelFeatures()
    {
        scrollingMenuType = "LoadLevelFeatures";
        CreateLevelFeatureList();
    }

    public void PressedLoadLevelThemes()
    {
        scrollingMenuType = "LoadLevelThemes";
        CreateLevelThemeList();
    }

    /// <summary>
    /// Shares CreateLevelThemeList with PressedLoadLevelThemes; the separate tag marks a theme
    /// picked for a chunk.
    /// </summary>
    public void PressedLoadLevelThemesChunk()
    {
        scrollingMenuType = "LoadLevelThemesChunk";
        CreateLevelThemeList();
    }

    public void PressedLoadDisasters()
    {
        scrollingMenuType = "LoadDisasters";
        CreateDisasterList();
    }


    public void PressedLoadMusic()
    {
        scrollingMenuType = "LoadMusic";
        CreateMusicList();
    }


    public void PressedLoadDifficulty()
    {
        scrollingMenuType = "LoadDifficulty";
        CreateDifficultyList();
    }

    public void PressedLoadQuests()
    {
        scrollingMenuType = "LoadQuests";
        CreateQuestList();
    }

    public void PressedRandomizeLevelContentList()
    {
        scrollingMenuType = "LoadRandomizeLevelContent";
        CreateRandomizeLevelContentList();
    }

    public void PressedRandomizeQuests()
    {
        scrollingMenuType = "LoadRandomizeQuests";
        CreateRandomizeQuestsList();
    }

    public void PressedAllowTeleport()
    {
        scrollingMenuType = "LoadAllowTeleport";
        CreateAllowTeleportList();
    }

    public void PressedUseOnlyChunkPacks()
    {
        scrollingMenuType = "LoadUseOnlyChunkPacks";
        CreateUseOnlyChunkPacksList();
    }

    public void PressedLoadMutatorsLevel()
    {
        scrollingMenuType = "LoadMutatorsLevel";
        CreateMutatorListLevel();
    }

    public void PressedLoadMutatorsCampaign()
    {
        scrollingMenuType = "LoadMutatorsCampaign";
        CreateMutatorListCampaign();
    }

    /// <summary>
    /// The four campaign slots and the testing slot all use CreateCharacterList and differ only by
    /// tag.
    /// </summary>
    public void PressedLoadCharactersCampaign()
    {
        scrollingMenuType = "LoadCharactersCampaign";
        CreateCharacterList();
    }

    public void PressedLoadCharactersCampaign2()
    {
        scrollingMenuType = "LoadCharactersCampaign2";
        CreateCharacterList();
    }

    public void PressedLoadCharactersCampaign3()
    {
        scrollingMenuType = "LoadCharactersCampaign3";
        CreateCharacterList();
    }

    public void PressedLoadCharactersCampaign4()
    {
        scrollingMenuType = "LoadCharactersCampaign4";
        CreateCharacterList();
    }

    public void PressedLoadCharactersTesting()
    {
        scrollingMenuType = "LoadCharactersTesting";
        CreateCharacterList();
    }

    public void PressedLoadGoalList()
    {
        scrollingMenuType = "LoadGoal";
        CreateGoalList();
    }

    public void PressedLoadDirectionList()
    {
        scrollingMenuType = "LoadDirection";
        CreateDirectionList();
    }

    /// <summary>
    /// The list depends on the selected object name; names other than these four open nothing.
    /// </summary>
    public void PressedLoadExtraVarList()
    {
        switch (tileNameObject.text)
        {
            case "Door":
                scrollingMenuType = "LoadExtraVarsDoor";
                CreateExtraVarsDoorList();
                break;

            case "FlameGrate":
                scrollingMenuType = "LoadExtraVarsFlameGrate";
                CreateExtraVarsFlameGrateList();
                break;

            case "LaserEmitter":
                scrollingMenuType = "LoadExtraVarsLaserEmitter";
                CreateExtraVarsLaserEmitterList();
                break;

            case "Elevator":
                scrollingMenuType = "LoadExtraVarsElevator";
                CreateExtraVarsElevatorList();
                break;
        }
    }

    /// <summary>
    /// In the object interface chests and safes share one tag, and a sign opens a long text editor
    /// instead of a list.
    /// </summary>
    public void PressedLoadExtraVarStringList()
    {
        switch(currentInterface)
        {
            case "Objects":
                switch (tileNameObject.text)
                {
                    case "ChestBasic":
                        scrollingMenuType = "LoadExtraVarsStringChest";
                        CreateExtraVarsStringChestList();
                        break;

                    case "Safe":
                        scrollingMenuType = "LoadExtraVarsStringChest";
                        CreateExtraVarsStringChestList();
                        break;

                    case "Sign":
                        OpenLongDescription("Sign");
                        break;
                }
                break;
            // Agents reuse the chest list builder, but under an agent tag that is separate from
            // the chest tag.
            case "Agents":
                scrollingMenuType = "LoadExtraVarsStringAgentItems";
                CreateExtraVarsStringChestList();
                break;
        }
    }

    /// <summary>
    /// This handler and the next follow the same pattern for the second and third string fields,
    /// each with its own tags.
    /// </summary>
    public void PressedLoadExtraVarString2List()
    {
        switch (currentInterface)
        {
            case "Objects":
                switch (tileNameObject.text)
                {
                    case "ChestBasic":
                        scrollingMenuType = "LoadExtraVarsString2Chest";
                        CreateExtraVarsStringChestList();
                        break;

                    case "Safe":
                        scrollingMenuType = "LoadExtraVarsString2Chest";
                        CreateExtraVarsStringChestList();
                        break;
                }
                break;
            case "Agents":
                scrollingMenuType = "LoadExtraVarsStringAgentItems2";
                CreateExtraVarsStringChestList();
                break;
        }
    }

    public void PressedLoadExtraVarString3List()
    {
        switch (currentInterface)
        {
            case "Objects":
                switch (tileNameObject.text)
                {
                    case "ChestBasic":
                        scrollingMenuType = "LoadExtraVarsString3Chest";
                        CreateExtraVarsStringChestList();
                        break;

                    case "Safe":
                        scrollingMenuType = "LoadExtraVarsString3Chest";
                        CreateExtraVarsStringChestList();
                        break;
                }
                break;
            case "Agents":
                scrollingMenuType = "LoadExtraVarsStringAgentItems3";
                CreateExtraVarsStringChestList();
                break;
        }
    }

    /// <summary>
    /// The fourth string field always opens the agent dialogue text editor, whatever tile or
    /// interface is selected.
    /// </summary>
    public void PressedLoadExtraVarString4List()
    {
        OpenLongDescription("AgentTalk");
    }

    public void PressedLoadProtectsProperty()
    {
        scrollingMenuType = "LoadProtectsProperty";
        CreateProtectsPropertyList();
    }

    public void PressedChunkDescriptionButton()
    {
        scrollingMenuType = "LoadChunkDescription";
        CreateChunkDescriptionList();
    }

    /// <summary>
    /// Shapes 5 and 6 are rejected with a notification, so special types can only be set on the
    /// default chunk size.
    /// </summary>
    public void PressedChunkSpecialTypeButton()
    {
        if (chunkShape == 5 || chunkShape == 6)
        {
            OpenNotification("SpecialChunksMustBe11");
        }
        else
        {
            scrollingMenuType = "LoadChunkSpecialType";
            CreateChunkSpecialTypeList();
        }
    }

    /// <summary>
    /// Cancelling the campaign's level list returns to the campaign stack; every other list closes
    /// the load menu.
    /// </summary>
    public void PressedCancelLoad()
    {
        if(scrollingMenuType == "LoadLevelListCampaign")
        {
            PressedLoadCampaignStack();
        }
        else
        {
            DeactivateLoadMenu();
        }
    }

    public void PressedLoadChunkPacksToCampaign()
    {
        scrollingMenuType = "LoadChunkPacksToCampaign";
        OpenLoadChunkPack();
    }

    /// <summary>
    /// The meaning of the load menu's extra button depends on the open list: in the open and load
    /// lists it starts a new item.
    /// </summary>
    public void PressedExtraLoad()
    {
        switch (scrollingMenuType)
        {
            case "LoadCampaigns":
                PressedNewButton();
                break;

            case "LoadCampaignDownloads":
                PressedNewButton();
                break;

            case "LoadLevels":
                PressedNewButton();
                break;

            case "LoadFile":
                PressedNewButton();
                break;

            case "LoadPrefab":
                PressedNewButton();
                break;

            // This branch works as a reset button, replacing the chosen level features with the
            // defaults for the current theme.
            case "LoadLevelFeatures":
                List<string> tempThemeList = new List<string>();

                // Themes 0 to 5 each have a default feature list; any other value leaves the list
                // empty, which clears every feature.
                switch (curLevelTheme)
                {
                    case 0:
                        tempThemeList = CreateLevelFeatureListSlums();
                        break;

                    case 1:
                        tempThemeList = CreateLevelFeatureListIndustrial();
                        break;

                    case 2:
                        tempThemeList = CreateLevelFeatureListPark();
                        break;

                    case 3:
                        tempThemeList = CreateLevelFeatureListDowntown();
                        break;

                    case 4:
                        tempThemeList = CreateLevelFeatureListUptown();
                        break;

                    case 5:
                        tempThemeList = CreateLevelFeatureListMayorVillage();
                        break;
                }

                // Highlights are cleared first, so after this branch exactly the buttons in the
                // theme list are marked.
                curLevelFeatures.Clear();
                foreach (ButtonData curButton in buttonsDataLoad)
                {
                    curButton.scrollingHighlighted = false;
                }

                // A button is highlighted and its type added once for each matching entry in the
                // theme list.
                foreach (ButtonData curButton in buttonsDataLoad)
                {
                    foreach (string curFeatureType in tempThemeList)
                    {
                        if (curButton.scrollingButtonType == curFeatureType)
                        {
                            curButton.scrollingHighlighted = true;
                            curButton.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                            curLevelFeatures.Add(curFeatureType);
                        }
                    }
                }

                // The scroller is refreshed so the visible cells show the new highlight state.
                scrollerControllerLoad.RefreshMenuData(true);
                scrollerControllerLoad.myScroller.RefreshActiveCellViews();
                break;

            // Previews the chosen track unless the choice is "None"; the name must be a key in
            // musicTrackDic.
            case "LoadMusic":
                if (curLevelMusic != "None")
                {
                    gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic[curLevelMusic];
                    gc.audioHandler.MusicPlay();
                }
                break;

            // This branch selects every chunk in the list: the pack is emptied and then refilled
            // with each button's chunk in list order.
            case "LoadChunkPackChunks":
                //Clear our chunk pack
                curChunkPackList.Clear();
                foreach (ButtonData curButton in buttonsDataLoad)
                {
                    curButton.scrollingHighlighted = false;
                }

                // Every button ends up highlighted, replacing the cleared state set just above.
                foreach (ButtonData curButton in buttonsDataLoad)
                {
                    curButton.scrollingHighlighted = true;
                    curButton.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                    curChunkPackList.Add(curButton.chunkData);
                }

                scrollerControllerLoad.RefreshMenuData(true);
                scrollerControllerLoad.myScroller.RefreshActiveCellViews();
                break;
        }
    }
}
