using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using Steamworks;
#if UNITY_PS4
using UnityEngine.PS4;
using UnityEngine.Playstation;
#endif

public partial class LevelEditor : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public void SetOwnerID()
    {
        int newOwnerID = 0;
        string newOwnerIDText = "";
        switch (currentInterface)
        {
            case "Agents":
                newOwnerIDText = ownerIDAgent.text;
                break;
        }
        if (newOwnerIDText != "")
        {
            try
            {
                newOwnerID = int.Parse(newOwnerIDText);
            }
            catch { }
            if (newOwnerID < 0)
            {
                newOwnerID = 0;
                ownerIDAgent.text = "0";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.ownerID = newOwnerID;
            }
        }
    }

    #region tile setting

    public void SetExtraVar()
    {
        int newEVar = 0;
        string newEVarText = "";
        switch (currentInterface)
        {
            case "Walls":
                newEVarText = extraVarWall.text;
                break;
            case "Floors":
                newEVarText = extraVarFloor.text;
                break;
            case "Objects":
                newEVarText = extraVarObject.text;
                break;
            case "Agents":
                newEVarText = extraVarAgent.text;
                break;
        }
        if (newEVarText != "")
        {
            try
            {
                newEVar = int.Parse(newEVarText);
            }
            catch { }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.extraVar = newEVar;
            }
        }
    }

    public void SetExtraVarString()
    {
        string newEVar = "";
        string newEVarText = "";
        if (newEVarText == "None" && currentInterface == "Objects")
        {
            newEVarText = "";
        }
        else if (newEVarText == "Randomized" && currentInterface == "Agents")
        {
            newEVarText = "";
        }
        switch (currentInterface)
        {
            case "Objects":
                newEVarText = extraVarStringObject.text;
                break;
            case "Agents":
                newEVarText = extraVarStringAgent.text;
                break;
        }
        newEVar = newEVarText;
        foreach (LevelEditorTile selectedTile in selectedTiles)
        {
            selectedTile.extraVarString = newEVar;
        }
    }

    public void SetExtraVarString2()
    {
        string newEVar = "";
        string newEVarText = "";
        if (newEVarText == "None" && currentInterface == "Objects")
        {
            newEVarText = "";
        }
        else if (newEVarText == "Randomized" && currentInterface == "Agents")
        {
            newEVarText = "";
        }
        switch (currentInterface)
        {
            case "Objects":
                newEVarText = extraVarString2Object.text;
                break;
            case "Agents":
                newEVarText = extraVarString2Agent.text;
                break;
        }
        newEVar = newEVarText;
        foreach (LevelEditorTile selectedTile in selectedTiles)
        {
            selectedTile.extraVarString2 = newEVar;
        }
    }

    public void SetExtraVarString3()
    {
        string newEVar = "";
        string newEVarText = "";
        if (newEVarText == "None" && currentInterface == "Objects")
        {
            newEVarText = "";
        }
        else if (newEVarText == "Randomized" && currentInterface == "Agents")
        {
            newEVarText = "";
        }
        switch (currentInterface)
        {
            case "Objects":
                newEVarText = extraVarString3Object.text;
                break;
            case "Agents":
                newEVarText = extraVarString3Agent.text;
                break;
        }
        newEVar = newEVarText;
        foreach (LevelEditorTile selectedTile in selectedTiles)
        {
            selectedTile.extraVarString3 = newEVar;
        }
    }

    public void SetExtraVarString4()
    {
        string newEVar = "";
        string newEVarText = "";
        if (newEVarText == "Randomized" && currentInterface == "Agents")
        {
            newEVarText = "";
        }
        switch (currentInterface)
        {
            case "Agents":
                newEVarText = extraVarString4Agent.text;
                break;
        }
        newEVar = newEVarText;
        foreach (LevelEditorTile selectedTile in selectedTiles)
        {
            selectedTile.extraVarString4 = newEVar;
        }
    }

    public void SetImportant()
    {
        int newImportant = 0;
        string newImportantText = "";
        switch (currentInterface)
        {
            case "Objects":
                newImportantText = importantObject.text;
                break;
            case "Agents":
                newImportantText = importantAgent.text;
                break;
        }
        if (newImportantText != "")
        {
            newImportant = int.Parse(newImportantText);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.important = newImportant;
            }
        }
    }

    public void SetDirection()
    {
        string newDirection = "";
        string newDirectionText = "";
        switch (currentInterface)
        {
            case "Objects":
                newDirectionText = directionObject.text;
                break;
            case "Agents":
                newDirectionText = directionAgent.text;
                break;
            case "Floors":
                newDirectionText = directionFloor.text;
                break;
        }
        if (newDirectionText != "")
        {
            newDirection = newDirectionText;
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                if (newDirection == "None")
                {
                    selectedTile.direction = "";
                }
                else
                {
                    selectedTile.direction = newDirection;
                }
            }
        }
    }

    public void SetOneOfEachScene()
    {
        string newOneOfEachScene = "";
        string newEVarText = "";
        switch (currentInterface)
        {
            case "Objects":
                newEVarText = oneOfEachSceneObject.text;
                break;
        }
        if (newEVarText != "")
        {
            newOneOfEachScene = newEVarText;
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.oneOfEachScene = newOneOfEachScene;
            }
        }
    }

    public void SetMultipleInChunk()
    {
        int newMultipleInChunk = 0;
        string newEVarText = "";
        InputField myInputField = null;
        switch (currentInterface)
        {
            case "Walls":
                myInputField = multipleInChunkWall;
                newEVarText = multipleInChunkWall.text;
                break;
            case "Floors":
                myInputField = multipleInChunkFloor;
                newEVarText = multipleInChunkFloor.text;
                break;
        }
        if (newEVarText != "")
        {
            try
            {
                newMultipleInChunk = int.Parse(newEVarText);
            }
            catch { }
            if (newMultipleInChunk < 0)
            {
                newMultipleInChunk = 0;
                myInputField.text = "0";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.multipleInChunk = newMultipleInChunk;
            }
        }
    }

    public void SetPrison()
    {
        int newPrison = 0;
        string newPrisonText = "";
        switch (currentInterface)
        {
            case "Floors":
                newPrisonText = prisonFloor.text;
                break;
        }
        if (newPrisonText != "")
        {
            try
            {
                newPrison = int.Parse(newPrisonText);
            }
            catch { }
            if (newPrison < 0)
            {
                newPrison = 0;
                prisonFloor.text = "0";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.prison = newPrison;
            }
        }
    }

    public void SetFloorLayer()
    {
        int newFloorLayer = 0;
        string newFloorLayerText = "";
        switch (currentInterface)
        {
            case "Floors":
                newFloorLayerText = layerFloor.text;
                break;
        }
        if (newFloorLayerText != "")
        {
            try
            {
                newFloorLayer = int.Parse(newFloorLayerText);
            }
            catch { }
            if (newFloorLayer < 0)
            {
                newFloorLayer = 0;
                layerFloor.text = "0";
            }
            else if (newFloorLayer > 2)
            {
                newFloorLayer = 2;
                layerFloor.text = "2";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.floorLayer = newFloorLayer;
            }
        }
    }

    public void SetPatrolNum()
    {
        int newPatrolNum = 0;
        string newPatrolNumText = "";
        InputField myInputField = null;
        switch (currentInterface)
        {
            case "PatrolPoints":
                myInputField = patrolNumPatrolPoint;
                newPatrolNumText = patrolNumPatrolPoint.text;
                break;
            case "Agents":
                myInputField = patrolNumAgent;
                newPatrolNumText = patrolNumAgent.text;
                break;
        }
        if (newPatrolNumText != "")
        {
            try
            {
                newPatrolNum = int.Parse(newPatrolNumText);
            }
            catch { }
            if (currentInterface == "Agents")
            {
                //can set patrol num to 0
                if (newPatrolNum < 0)
                {
                    newPatrolNum = 0;
                    myInputField.text = "0";
                }
            }
            else
            {
                if (newPatrolNum < 1)
                {
                    newPatrolNum = 1;
                    myInputField.text = "1";
                }
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.patrolNum = newPatrolNum;
            }
        }
    }

    public void SetPointNum()
    {
        int newPointNum = 0;
        string newPointNumText = "";
        switch (currentInterface)
        {
            case "PatrolPoints":
                newPointNumText = pointNumPatrolPoint.text;
                break;
        }
        if (newPointNumText != "")
        {
            try
            {
                newPointNum = int.Parse(newPointNumText);
            }
            catch { }
            if (newPointNum < 1)
            {
                newPointNum = 1;
                pointNumPatrolPoint.text = "1";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.pointNum = newPointNum;
            }
        }
    }

    public void SetObjectCountNum()
    {
        int newObjectCount = 0;
        string newObjectCountText = "";
        switch (currentInterface)
        {
            case "Items":
                newObjectCountText = objectCountItem.text;
                break;
        }
        if (newObjectCountText != "")
        {
            try
            {
                newObjectCount = int.Parse(newObjectCountText);
            }
            catch { }
            if (newObjectCount < 1)
            {
                newObjectCount = 1;
                objectCountItem.text = "1";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.objectCount = newObjectCount;
            }
        }
    }

    public void SetDefaultGoal()
    {
        string newDefaultGoal = "";
        string newDefaultGoalText = "";
        switch (currentInterface)
        {
            case "Agents":
                newDefaultGoalText = defaultGoalAgent.text;
                break;
        }
        if (newDefaultGoalText != "")
        {
            newDefaultGoal = newDefaultGoalText;
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.defaultGoal = newDefaultGoal;
            }
        }
    }

    public void SetProtectsProperty()
    {
        int newProtectsProperty = 0;
        string newProtectsPropertyText = "";
        switch (currentInterface)
        {
            case "Agents":
                newProtectsPropertyText = protectsPropertyAgent.text;
                break;
        }
        if (newProtectsPropertyText != "")
        {
            newProtectsProperty = int.Parse(newProtectsPropertyText);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.protectsProperty = newProtectsProperty;
            }
        }
    }

    public void SetLightSize()
    {
        int newLightSize = 0;
        string newLightSizeText = "";
        switch (currentInterface)
        {
            case "Lights":
                newLightSizeText = lightSizeLight.text;
                break;
        }
        if (newLightSizeText != "")
        {
            try
            {
                newLightSize = int.Parse(newLightSizeText);
            }
            catch { }
            if (newLightSize < 1)
            {
                newLightSize = 1;
                lightSizeLight.text = "1";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.lightSize = newLightSize;
            }
        }
    }

    public void SetLightSizeMedX()
    {
        int newLightSize = 0;
        string newLightSizeText = "";
        switch (currentInterface)
        {
            case "Lights":
                newLightSizeText = lightSizeMedXLight.text;
                break;
        }
        if (newLightSizeText != "")
        {
            try
            {
                newLightSize = int.Parse(newLightSizeText);
            }
            catch { }
            if (newLightSize < 0)
            {
                newLightSize = 0;
                lightSizeMedXLight.text = "0";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.lightSizeMedX = newLightSize;
            }
        }
    }

    public void SetLightSizeMedY()
    {
        int newLightSize = 0;
        string newLightSizeText = "";
        switch (currentInterface)
        {
            case "Lights":
                newLightSizeText = lightSizeMedYLight.text;
                break;
        }
        if (newLightSizeText != "")
        {
            try
            {
                newLightSize = int.Parse(newLightSizeText);
            }
            catch { }
            if (newLightSize < 0)
            {
                newLightSize = 0;
                lightSizeMedYLight.text = "0";
            }
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.lightSizeMedY = newLightSize;
            }
        }
    }

    public void SetOnlyFull()
    {
        int newOnlyFull = 0;
        string newOnlyFullText = "";
        switch (currentInterface)
        {
            case "Lights":
                newOnlyFullText = onlyFullLight.text;
                break;
        }
        if (newOnlyFullText != "")
        {
            newOnlyFull = int.Parse(newOnlyFullText);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.onlyFull = newOnlyFull;
            }
        }
    }

    public void SetOnlyMed()
    {
        int newOnlyMed = 0;
        string newOnlyMedText = "";
        switch (currentInterface)
        {
            case "Lights":
                newOnlyMedText = onlyMedLight.text;
                break;
        }
        if (newOnlyMedText != "")
        {
            newOnlyMed = int.Parse(newOnlyMedText);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.onlyMed = newOnlyMed;
            }
        }
    }

    public void SetScenarioChunk()
    {
        string newScenarioChunk = "";
        string newScenarioChunkText = "";
        switch (currentInterface)
        {
            case "Agents":
                newScenarioChunkText = scenarioChunkAgent.text;
                break;
        }
        if (newScenarioChunkText != "")
        {
            newScenarioChunk = newScenarioChunkText;
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.scenarioChunk = newScenarioChunk;
            }
        }
    }

    public void SetScenarioChoice()
    {
        string newScenarioChoice = "";
        string newScenarioChoiceText = "";
        switch (currentInterface)
        {
            case "Agents":
                newScenarioChoiceText = scenarioChoiceAgent.text;
                break;
        }
        if (newScenarioChoiceText != "")
        {
            newScenarioChoice = newScenarioChoiceText;
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
                selectedTile.scenarioChoice = newScenarioChoice;
            }
        }
    }

    public void SetRotation()
    {
        string newRotation = rotationChunk.text;
        if (newRotation != "")
        {
            int intRotation = int.Parse(newRotation);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
            }
        }
    }

    public void SetDirectionX()
    {
        string newDirectionX = directionXChunk.text;
        if (newDirectionX != "")
        {
            int intDirectionX = int.Parse(newDirectionX);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
            }
        }
    }

    public void SetDirectionY()
    {
        string newDirectionY = directionYChunk.text;
        if (newDirectionY != "")
        {
            int intDirectionY = int.Parse(newDirectionY);
            foreach (LevelEditorTile selectedTile in selectedTiles)
            {
            }
        }
    }

    public void SetQuest()
    {
        string questName = "";
        questName = specificQuestChunk.text;
        if (questName == "None")
        {
            questName = "";
        }
        foreach (LevelEditorTile selectedTile in selectedTiles)
        {
            selectedTile.specificQuest = questName;
        }
        ClearQuests();
        SetQuests();
    }

    public void ClearQuest(LevelEditorTile myTile)
    {
        myTile.specificQuest = "";
        ClearQuests();
        SetQuests();
    }

    public void SetQuests()
    {
        foreach (LevelEditorTile myTile in chunkTiles)
        {
            if (myTile.specificQuest != "")
            {
                int tileX = (int)myTile.posX;
                int tileY = (int)myTile.posY;
                int tileShape = myTile.chunkShape;
                int tileRotation = myTile.rotation;
                GameObject newBox = (GameObject)Instantiate(questSelectionBox, gc.worldSpaceGUI.transform);
                questSelectionBoxes.Add(newBox);
                if (tileShape != 5 && tileShape != 6)
                {
                    newBox.transform.localScale = new Vector2(16f, 16f);
                    newBox.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 0.64f);
                    newBox.transform.position = new Vector2(5 + (tileX * 10.2f), 5 + (tileY * 10.2f));
                }
                else if (tileShape == 5)
                {
                    if (tileRotation == 0)
                    {
                        newBox.transform.localScale = new Vector2(16f, 16f);
                        newBox.GetComponent<SpriteRenderer>().size = new Vector2(0.64f, 1.28f);
                        newBox.transform.position = new Vector2(5 + (tileX * 10.2f), 10.2f + (tileY * 10.2f));
                    }
                    else
                    {
                        newBox.transform.localScale = new Vector2(16f, 16f);
                        newBox.GetComponent<SpriteRenderer>().size = new Vector2(1.28f, 0.64f);
                        newBox.transform.position = new Vector2(10.2f + (tileX * 10.2f), 5 + (tileY * 10.2f));
                    }
                }
                else if (tileShape == 6)
                {
                    newBox.transform.localScale = new Vector2(16f, 16f);
                    newBox.GetComponent<SpriteRenderer>().size = new Vector2(1.28f, 1.28f);
                    newBox.transform.position = new Vector2(10.2f + (tileX * 10.2f), 10.2f + (tileY * 10.2f));
                }
            }
        }
    }

    public void ClearQuests()
    {
        foreach (GameObject myBox in questSelectionBoxes)
        {
            Destroy(myBox);
        }
        questSelectionBoxes.Clear();
    }
    #endregion

    public bool CompareTiles(LevelEditorTile tile1, LevelEditorTile tile2)
    {
        if (tile1.tileFilled == tile2.tileFilled
            && tile1.tileType == tile2.tileType
            && tile1.tileName == tile2.tileName
            && tile1.spawnChance == tile2.spawnChance
            && tile1.spawnChance2 == tile2.spawnChance2
            && tile1.spawnChance3 == tile2.spawnChance3
            && tile1.important == tile2.important
            && tile1.ownedByID == tile2.ownedByID
            && tile1.ownerID == tile2.ownerID
            && tile1.extraVar == tile2.extraVar
            && tile1.extraVarString == tile2.extraVarString
            && tile1.extraVarString2 == tile2.extraVarString2
            && tile1.extraVarString3 == tile2.extraVarString3
            && tile1.extraVarString4 == tile2.extraVarString4
            && tile1.multipleInChunk == tile2.multipleInChunk
            && tile1.prison == tile2.prison
            && tile1.floorLayer == tile2.floorLayer
            && tile1.protectsProperty == tile2.protectsProperty
            && tile1.patrolNum == tile2.patrolNum
            && tile1.pointNum == tile2.pointNum
            && tile1.objectCount == tile2.objectCount
            && tile1.oneOfEachScene == tile2.oneOfEachScene
            && tile1.direction == tile2.direction
            && tile1.defaultGoal == tile2.defaultGoal
            && tile1.lightSize == tile2.lightSize
            && tile1.lightSizeMedX == tile2.lightSizeMedX
            && tile1.lightSizeMedY == tile2.lightSizeMedY
            && tile1.onlyFull == tile2.onlyFull
            && tile1.onlyMed == tile2.onlyMed
            && tile1.rotation == tile2.rotation
            && tile1.directionX == tile2.directionX
            && tile1.directionY == tile2.directionY
            && tile1.specificQuest == tile2.specificQuest
            && tile1.scenarioChunk == tile2.scenarioChunk
            && tile1.scenarioChoice == tile2.scenarioChoice
            )
        {
            return true;
        }
        return false;
    }

    public void SaveFilesToPrefab()
    {
        chunkLoadBasic = GameObject.Find("ChunkLoadBasic").GetComponent<ChunkLoadBasic>();
        List<ChunkData> curLevelChunkList = new List<ChunkData>();
        string destination = Application.persistentDataPath;
        if (!Directory.Exists(destination + "/Chunks/"))
        {
            Directory.CreateDirectory(destination + "/Chunks/");
        }

        DirectoryInfo dataDirectory = new DirectoryInfo(destination + "/Chunks/");
        FileInfo[] files = dataDirectory.GetFiles();

        numButtonsLoad = files.Length;

        for (int i = 0; i < numButtonsLoad; i++)
        {
            string fileName = files[i].Name.ToString();
            if (!fileName.Contains("Backup"))
            {
                if (File.Exists(destination + "/Chunks/" + fileName))
                {
                    try
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new SaveDataBinder();
                        FileStream file = File.Open(destination + "/Chunks/" + fileName, FileMode.Open);
                        curLevelChunkList.Add((ChunkData)bf.Deserialize(file));
                        file.Close();
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load chunks data: " + fileName);
                    }
                }
            }
        }
        for (int i = 0; i < curLevelChunkList.Count; i++)
        {
            ChunkData curChunk = curLevelChunkList[i];
            bool foundChunk = false;

            //regular chunks
            for (int j = 0; j < chunkLoadBasic.chunkListBasic.Count; j++)
            {
                ChunkData checkChunk = chunkLoadBasic.chunkListBasic[j];
                if (curChunk.chunkName == checkChunk.chunkName)
                {
                    //chunk of the same name was found, need to override it
                    chunkLoadBasic.chunkListBasic[j] = curChunk;
                    foundChunk = true;
                    Debug.Log("MODIFIED: " + curChunk.chunkName);
                    break;
                }
            }
            if (foundChunk == false)
            {
                //check other chunks (room ones)
                for (int j = 0; j < chunkLoadBasic.chunkListBasic2.Count; j++)
                {
                    ChunkData checkChunk = chunkLoadBasic.chunkListBasic2[j];
                    if (curChunk.chunkName == checkChunk.chunkName)
                    {
                        //chunk of the same name was found, need to override it
                        chunkLoadBasic.chunkListBasic2[j] = curChunk;
                        foundChunk = true;
                        Debug.Log("MODIFIED2: " + curChunk.chunkName);
                        break;
                    }
                }
            }
            if (foundChunk == false)
            {
                //check other chunks (temporary ones)
                for (int j = 0; j < chunkLoadBasic.chunkListBasicTemp.Count; j++)
                {
                    ChunkData checkChunk = chunkLoadBasic.chunkListBasicTemp[j];
                    if (curChunk.chunkName == checkChunk.chunkName)
                    {
                        //chunk of the same name was found, need to override it
                        chunkLoadBasic.chunkListBasicTemp[j] = curChunk;
                        foundChunk = true;
                        Debug.Log("MODIFIED3: " + curChunk.chunkName);
                        break;
                    }
                }
            }
            if (foundChunk == false)
            {
                chunkLoadBasic.chunkListBasic2.Add(curChunk);
                Debug.Log("ADDED: " + curChunk.chunkName);
            }
        }

    }

    public bool CheckCanSave()
    {
        if (!levelMode && !campaignMode && !chunkPacksMode)
        {
            if (ChunkNameUsed(chunkNameField.text))
            {
                OpenNotification("FileNameCantBeUsed");
                return false;
            }
        }
        else if (levelMode)
        {
            if (LevelNameUsed(chunkNameField.text))
            {
                OpenNotification("FileNameCantBeUsed");
                return false;
            }
        }

        if (chunkNameField.text == "" || chunkNameField.text == null)
        {
            OpenNotification("NeedFileName");
        }
        else
        {
            if (campaignMode && !CanSaveCampaign())
            {
                OpenNotification("NeedCampaignLevel");
            }
            else if (levelMode && !CanSaveLevel())
            {
                OpenNotification("NeedElevator");
            }
            else if (chunkPacksMode && !CanSaveChunkPack())
            {
                OpenNotification("NeedChunk");
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public void PressedSave()
    {
        if (CheckCanSave())
        {
            OpenYesNoSelection("Save");
        }
    }

    public void PressedSave2()
    {
        if (campaignMode)
        {
            SaveCampaign(true);
        }
        else if (levelMode)
        {
            SaveLevel(true);
        }
        else if (chunkPacksMode)
        {
            SaveChunkPack(true);
        }
        else
        {
            SaveChunkData(true, false);
        }
    }

    public bool CanSaveCampaign()
    {
        bool mustHaveAtLeastOne = false;
        foreach (string myString in curLevelNameList)
        {
            if (myString != "" && myString != "None")
            {
                mustHaveAtLeastOne = true;
                break;
            }
        }
        return mustHaveAtLeastOne;
    }

    public bool CanSaveLevel()
    {
        if (curRandomizeLevelContent)
        {
            return true;
        }
        for (int i = 0; i < objectTiles.Count; i++)
        {
            if (objectTiles[i].tileFilled && objectTiles[i].tileName == "Elevator" && objectTiles[i].extraVar == 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool CanSaveChunkPack()
    {
        if (curChunkPackList.Count == 0)
        {
            return false;
        }
        return true;
    }

    public void SaveCampaign(bool saveToFile)
    {
        CampaignData campaignData = new CampaignData();
        campaignData.campaignName = chunkNameField.text;
        if (campaignData.campaignName == "")
        {
            campaignData.campaignName = "TestDataCampaign";
        }
        campaignData.campaignDescription = "";
        campaignData.numLevels = 0;
        List<string> newLevelNameList = new List<string>();

        bool hasRandom = false;

        foreach (string myString in curLevelNameList)
        {
            if (myString != "" && myString != "None")
            {
                newLevelNameList.Add(myString);
            }
            if (myString == "Random")
            {
                if (!hasRandom)
                {
                    hasRandom = true;
                    bool hasRandomInList = true;
                    foreach (LevelData levelData in curLevelList)
                    {
                        if (levelData.levelName == "Random")
                        {
                            hasRandomInList = false;
                            break;
                        }
                    }
                    if (hasRandomInList)
                    {
                        LevelData newRandomLevel = new LevelData();
                        newRandomLevel.levelName = "Random";
                        curLevelList.Add(newRandomLevel);
                    }
                }
            }
        }

        campaignData.levelNameList = newLevelNameList;
        campaignData.levelList = curLevelList;
        try
        {
            campaignData.chunkPackToCampaignList = curChunkPackToCampaignList;
        }
        catch { }
        campaignData.mutatorList = curCampaignMutatorList;
        campaignData.character = curCampaignCharacter;
        campaignData.character2 = curCampaignCharacter2;
        campaignData.character3 = curCampaignCharacter3;
        campaignData.character4 = curCampaignCharacter4;
        campaignData.customCharacterData = curCustomCharacterData;
        campaignData.customCharacterData2 = curCustomCharacterData2;
        campaignData.customCharacterData3 = curCustomCharacterData3;
        campaignData.customCharacterData4 = curCustomCharacterData4;
        campaignData.publishedFileID = curPublishedFileID;
        campaignData.publishedFileName = curPublishedFileName;
        try
        {
            campaignData.useOnlyChunkPacks = curUseOnlyChunkPacks;
        }
        catch { }
        if (saveToFile)
        {
            curVersionNum++;
            campaignData.versionNum = curVersionNum;
            string destination = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                destination = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            if (!Directory.Exists(destination + "/Campaigns/"))
            {
                Directory.CreateDirectory(destination + "/Campaigns/");
            }//end Starting directory create
            if (!Directory.Exists(destination + "/Campaigns/"))
            {
                Debug.LogError("Could not create directory");
            }
            else
            {
                //create directory for this campaign
                if (!Directory.Exists(destination + "/Campaigns/" + campaignData.campaignName + "/"))
                {
                    Directory.CreateDirectory(destination + "/Campaigns/" + campaignData.campaignName + "/");
                    if (!Directory.Exists(destination + "/Campaigns/" + campaignData.campaignName + "/"))
                    {
                        Debug.LogError("Could not create directory");
                        return;
                    }
                }
                BinaryFormatter binFormatter = new BinaryFormatter();
                FileStream file = null;
                if (!File.Exists(destination + "/Campaigns/" + campaignData.campaignName + "/" + campaignData.campaignName + ".dat"))
                {
                    //no previous file, create a new one
                    file = File.Create(destination + "/Campaigns/" + campaignData.campaignName + "/" + campaignData.campaignName + ".dat");
                }
                else
                {
                    file = File.Create(destination + "/Campaigns/" + campaignData.campaignName + "/" + campaignData.campaignName + ".dat");
                }

                binFormatter.Serialize(file, campaignData);
                file.Close();
            }
        }
        else
        {
            gc.loadLevel.customCampaign = campaignData;
        }
    }

    public LevelData SaveLevel(bool saveToFile)
    {
        Debug.Log("CHUNKS:");
        for (int i = 0; i < chunkDataLevelList.Count; i++)
        {
            Debug.Log(chunkDataLevelList[i].chunkName);
        }

        for (int i = 0; i < chunkTiles.Count; i++)
        {
            if (chunkTiles[i].tileFilled)
            {
                Debug.Log("SAVE FILLED: " + chunkTiles[i].posX + " - " + chunkTiles[i].posY + " - " + chunkTiles[i].directionX);
            }
        }
        
        LevelData levelData = new LevelData();
        levelData.levelName = chunkNameField.text;
        levelData.levelTitle = levelTitleField.text;
        if (levelData.levelName == "")
        {
            levelData.levelName = "TestData";
        }

        List<LevelEditorTileChunk> newChunkTiles = new List<LevelEditorTileChunk>();
        foreach (LevelEditorTile chunkTile in chunkTiles)
        {
            LevelEditorTileChunk newTile = new LevelEditorTileChunk();
            newTile.tileName = chunkTile.tileName;
            newTile.chunkID = chunkTile.chunkID;
            newTile.rotation = chunkTile.rotation;
            newTile.directionX = chunkTile.directionX;
            newTile.directionY = chunkTile.directionY;
            newTile.specificQuest = chunkTile.specificQuest;
            newTile.chunkMainTile = chunkTile.chunkMainTile;
            newTile.chunkShape = chunkTile.chunkShape;
            try
            {
                newTile.description = chunkTile.description;
            }
            catch { }
            newTile.posX = chunkTile.posX;
            newTile.posY = chunkTile.posY;
            newTile.tileFilled = chunkTile.tileFilled;
            newChunkTiles.Add(newTile);
        }
        levelData.chunkTiles = newChunkTiles;
        List<ChunkData> newChunkDataLevelList = new List<ChunkData>();
        for (int i = 0; i < chunkDataLevelList.Count; i++)
        {
            if (!ChunkNameUsed(chunkDataLevelList[i].chunkName))
            {
                newChunkDataLevelList.Add(chunkDataLevelList[i]);
            }
        }
        levelData.chunkList = newChunkDataLevelList;
        levelData.levelFeatures = curLevelFeatures;
        levelData.levelMutators = curLevelMutators;
        levelData.levelDisaster = curLevelDisaster;
        if (curLevelMusic == "")
        {
            curLevelMusic = "None";
        }

        levelData.levelDifficulty = curLevelDifficulty;
        levelData.randomizeLevelContent = curRandomizeLevelContent;
        levelData.randomizeQuests = curRandomizeQuests;
        levelData.allowTeleport = curAllowTeleport;
        levelData.levelMusic = curLevelMusic;
        levelData.levelTheme = curLevelTheme;
        if (saveToFile)
        {
            string destination = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                destination = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            if (!Directory.Exists(destination + "/Levels/"))
            {
                Directory.CreateDirectory(destination + "/Levels/");
            }//end Starting directory create
            if (!Directory.Exists(destination + "/Levels/"))
            {
                Debug.LogError("Could not create directory");
                return null;
            }
            else
            {
                BinaryFormatter binFormatter = new BinaryFormatter();
                FileStream file = null;
                if (!File.Exists(destination + "/Levels/" + levelData.levelName + ".dat"))
                {
                    //no previous file, create a new one
                    file = File.Create(destination + "/Levels/" + levelData.levelName + ".dat");
                }
                else
                {
                    file = File.Create(destination + "/Levels/" + levelData.levelName + ".dat");
                }

                binFormatter.Serialize(file, levelData);
                file.Close();
            }
        }
        else
        {
            gc.loadLevel.customLevel = levelData;
        }
        return levelData;
    }
}
