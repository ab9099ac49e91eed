using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using System.Linq;
using System;

#if (UNITY_EDITOR)
using UnityEditor;
#endif

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using System.Runtime.InteropServices;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public void PressedChunkButton(ButtonHelper myButtonHelper)
    {
        if (loadingPrefab == false)
        {
            if (initialSelection.activeSelf == true)
            {
                LoadChunkFromFile(myButtonHelper.chunkData.chunkName, myButtonHelper);
                initialSelection.SetActive(false);
            }
            else
            {
                OpenYesNoSelection("LoadChunkFromFile", myButtonHelper.chunkData.chunkName, myButtonHelper);
            }
        }
        else
        {
            if (initialSelection.activeSelf == true)
            {
                LoadChunkFromPrefab(myButtonHelper.chunkData.chunkName, myButtonHelper);
                initialSelection.SetActive(false);
            }
            else
            {
                OpenYesNoSelection("LoadChunkFromPrefab", myButtonHelper.chunkData.chunkName, myButtonHelper);
            }
        }
    }
    public void LoadChunkFromPrefab(string chunkName, ButtonHelper myButtonHelper)
    {
        ClearSelections(false);

        chunkShape = myButtonHelper.chunkData.shape;

        chunkSpecialTypeField.text = chunkShape.ToString();
        SetNameText(chunkSpecialTypeField, chunkShape.ToString(), "Interface");

        CreateTiles();
        LoadFromPrefab(chunkName);

        DeactivateLoadMenu();
    }
    public void LoadChunkFromFile(string chunkName, ButtonHelper myButtonHelper)
    {
        ClearSelections(false);

        chunkShape = myButtonHelper.chunkData.shape;

        chunkSpecialTypeField.text = chunkShape.ToString();
        SetNameText(chunkSpecialTypeField, chunkShape.ToString(), "Interface");

        CreateTiles();
        LoadData(chunkName);

        DeactivateLoadMenu();
    }
    public void PressedLoadLevelButton(ButtonHelper myButtonHelper)
    {
        CreateTiles();
        LevelData myData = LoadFileLevel(myButtonHelper.scrollingButtonType);
        LoadLevelData(myData.levelName, false);
        DeactivateLoadMenu();
    }
    public void PressedLoadCampaignButton(ButtonHelper myButtonHelper)
    {
        bool downloadsMenu = false;

        if (scrollingMenuType == "LoadCampaignDownloads")
        {
            downloadsMenu = true;
        }

        CampaignData myData = gc.menuGUI.LoadFileCampaign(myButtonHelper.scrollingButtonType, downloadsMenu);
        LoadCampaignData(myData.campaignName);
        DeactivateLoadMenu();
    }
    public void PressedLoadChunkPackButton(ButtonHelper myButtonHelper)
    {
        bool downloadsMenu = false;

        if (scrollingMenuType == "LoadChunkPackDownloads")
        {
            downloadsMenu = true;
        }

        ChunkPackData myData = gc.menuGUI.LoadFileChunkPack(myButtonHelper.scrollingButtonType, downloadsMenu);
        LoadChunkPack(myData.chunkPackName, false);
        DeactivateLoadMenu();
    }
    public void CreateLoadList()
    {
        ActivateLoadMenu();

        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + "/Chunks/"))
        {
            //make it
            Directory.CreateDirectory(filePath + "/Chunks/");
        }

        DirectoryInfo dir = new DirectoryInfo(filePath + "/Chunks/");
        FileInfo[] info = dir.GetFiles();
        numButtonsLoad = info.Length; //number of files in the chunk directory

        List<ChunkData> dataList = new List<ChunkData>();

        foreach (FileInfo file in info)
        {
            string myFileName = file.Name.ToString();

            if (myFileName.Contains("Backup") == false)
            {
                if (File.Exists((filePath + "/Chunks/") + myFileName))
                {
                    try
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new SaveDataBinder();
                        FileStream file2 = File.Open((filePath + "/Chunks/") + myFileName, FileMode.Open);
                        ChunkData data2 = (ChunkData)bf.Deserialize(file2);
                        file2.Close();
                        dataList.Add(data2);
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load chunks data: " + myFileName);
                    }
                }
            }
        }

        OpenLoadExtra(dataList);

        StartCoroutine(SetScrollBarPlacement());
      }
    public void CreateLoadListPrefab()
    {
        ActivateLoadMenu();

        List<ChunkData> dataList = new List<ChunkData>();

        foreach (ChunkData data in chunkLoadBasic.chunkListBasic)
        {
            if(data.description == "Lake" || data.description == "Island")
            {
                continue;
            }

            dataList.Add(data);
        }

        foreach (ChunkData data in chunkLoadBasic.chunkListBasic2)
        {
            dataList.Add(data);
        }

        numButtonsLoad = dataList.Count;

        OpenLoadExtra(dataList);

        StartCoroutine(SetScrollBarPlacement());
    }
    public int GetScrollBarNum()
    {
        int scrollBarNum = -1;

        if (scrollingMenuType == "LoadCampaigns")
        {
            scrollBarNum = 0;
        }
        else if (scrollingMenuType == "LoadLevels")
        {
            scrollBarNum = 1;
        }
        else if (scrollingMenuType == "LoadFile")
        {
            scrollBarNum = 2;
        }
        else if (scrollingMenuType == "LoadPrefab")
        {
            scrollBarNum = 3;
        }
        else if (scrollingMenuType == "LoadObject")
        {
            scrollBarNum = 4;
        }
        else if (scrollingMenuType == "LoadAgent")
        {
            scrollBarNum = 5;
        }
        else if (scrollingMenuType == "LoadWall")
        {
            scrollBarNum = 6;
        }
        else if (scrollingMenuType == "LoadFloor")
        {
            scrollBarNum = 7;
        }
        else if (scrollingMenuType == "LoadLight")
        {
            scrollBarNum = 8;
        }
        else if (scrollingMenuType == "LoadChunksPrefab")
        {
            scrollBarNum = 9;
        }
        else if (scrollingMenuType == "LoadChunksFile")
        {
            scrollBarNum = 10;
        }
        else if (scrollingMenuType == "LoadCampaignStack")
        {
            scrollBarNum = 11;
        }
        else if (scrollingMenuType == "LoadLevelListCampaign")
        {
            scrollBarNum = 12;
        }
        else if (scrollingMenuType == "LoadLevelFeatures")
        {
            scrollBarNum = 13;
        }
        else if (scrollingMenuType == "LoadLevelThemes")
        {
            scrollBarNum = 14;
        }
        else if (scrollingMenuType == "LoadLevelThemesChunk")
        {
            scrollBarNum = 15;
        }
        else if (scrollingMenuType == "LoadDisasters")
        {
            scrollBarNum = 16;
        }
        else if (scrollingMenuType == "LoadMusic")
        {
            scrollBarNum = 17;
        }
        else if (scrollingMenuType == "LoadDifficulty")
        {
            scrollBarNum = 18;
        }
        else if (scrollingMenuType == "LoadRandomizeLevelContent")
        {
            scrollBarNum = 19;
        }
        else if (scrollingMenuType == "LoadMutatorsLevel")
        {
            scrollBarNum = 20;
        }
        else if (scrollingMenuType == "LoadMutatorsCampaign")
        {
            scrollBarNum = 21;
        }
        else if (scrollingMenuType == "LoadCharactersCampaign")
        {
            scrollBarNum = 22;
        }
        else if (scrollingMenuType == "LoadCharactersCampaign2")
        {
            scrollBarNum = 23;
        }
        else if (scrollingMenuType == "LoadCharactersCampaign3")
        {
            scrollBarNum = 24;
        }
        else if (scrollingMenuType == "LoadCharactersCampaign4")
        {
            scrollBarNum = 25;
        }
        else if (scrollingMenuType == "LoadCharactersTesting")
        {
            scrollBarNum = 26;
        }
        else if (scrollingMenuType == "LoadGoal")
        {
            scrollBarNum = 27;
        }
        else if (scrollingMenuType == "LoadDirection")
        {
            scrollBarNum = 28;
        }
        else if (scrollingMenuType == "LoadProtectsProperty")
        {
            scrollBarNum = 29;
        }
        else if (scrollingMenuType == "LoadChunkDescription")
        {
            scrollBarNum = 30;
        }
        else if (scrollingMenuType == "LoadChunkSpecialType")
        {
            scrollBarNum = 31;
        }
        else if (scrollingMenuType == "LoadQuests")
        {
            scrollBarNum = 32;
        }
        else if (scrollingMenuType == "LoadChunkPacks")
        {
            scrollBarNum = 33;
        }
        else if (scrollingMenuType == "LoadChunkPackChunks")
        {
            scrollBarNum = 34;
        }
        else if (scrollingMenuType == "LoadRandomizeQuests")
        {
            scrollBarNum = 35;
        }
        else if (scrollingMenuType == "LoadCampaignDownloads")
        {
            scrollBarNum = 36;
        }
        else if (scrollingMenuType == "LoadChunkPackDownloads")
        {
            scrollBarNum = 37;
        }
        else if (scrollingMenuType == "LoadExtraVarsDoor")
        {
            scrollBarNum = 38;
        }
        else if (scrollingMenuType == "LoadExtraVarsFlameGrate")
        {
            scrollBarNum = 39;
        }
        else if (scrollingMenuType == "LoadExtraVarsLaserEmitter")
        {
            scrollBarNum = 40;
        }
        else if (scrollingMenuType == "LoadExtraVarsElevator")
        {
            scrollBarNum = 41;
        }
        else if (scrollingMenuType == "LoadAllowTeleport")
        {
            scrollBarNum = 42;
        }
        else if (scrollingMenuType == "LoadExtraVarsStringChest")
        {
            scrollBarNum = 43;
        }
        else if (scrollingMenuType == "LoadExtraVarsString2Chest")
        {
            scrollBarNum = 44;
        }
        else if (scrollingMenuType == "LoadExtraVarsString3Chest")
        {
            scrollBarNum = 45;
        }
        else if (scrollingMenuType == "LoadExtraVarsStringAgentItems")
        {
            scrollBarNum = 46;
        }
        else if (scrollingMenuType == "LoadExtraVarsStringAgentItems2")
        {
            scrollBarNum = 47;
        }
        else if (scrollingMenuType == "LoadExtraVarsStringAgentItems3")
        {
            scrollBarNum = 48;
        }
        else if (scrollingMenuType == "LoadChunkPacksToCampaign")
        {
            scrollBarNum = 49;
        }
        else if (scrollingMenuType == "LoadUseOnlyChunkPacks")
        {
            scrollBarNum = 50;
        }
        else if (scrollingMenuType == "LoadItem")
        {
            scrollBarNum = 51;
        }

        return scrollBarNum;
    }
    private IEnumerator SetScrollBarPlacement()
    {
        yield return null;

        int scrollBarNum = GetScrollBarNum();

        if (scrollBarNum == -1)
        {
            scrollBarLoad.value = 1;
        }
        else
        {
            scrollBarLoad.value = loadScrollbarPosAll[scrollBarNum];
        }
    }
    private LevelData LoadFileLevel(string fileName)
    {
        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + "/Levels/"))
        {
            //make it
            Directory.CreateDirectory(filePath + "/Levels/");
        }

        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new SaveDataBinder();
        FileStream file = File.Open((filePath + "/Levels/") + fileName + ".dat", FileMode.Open);
        LevelData data = (LevelData)bf.Deserialize(file);
        file.Close();

        return data;
    }
    public void OpenLoadChunkPack()
    {
        ActivateLoadMenu();

        string extraFolder = "/ChunkPacks/";

        if (scrollingMenuType == "LoadChunkPackDownloads")
        {
            extraFolder = "/ChunkPackDownloads/";
        }

        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + extraFolder))
        {
            //make it
            Directory.CreateDirectory(filePath + extraFolder);
        }

        DirectoryInfo dir = new DirectoryInfo(filePath + extraFolder);
        DirectoryInfo[] info = dir.GetDirectories();
        numButtonsLoad = info.Length;

        List<string> dataList = new List<string>();

        foreach (DirectoryInfo file in info)
        {
            string myFileName = file.Name.ToString();
            if (myFileName.Contains("Backup") == false)
            {
                if (Directory.Exists((filePath + extraFolder) + myFileName) && File.Exists((filePath + extraFolder) + myFileName + "/" + myFileName + ".dat"))
                {
                    try
                    {
                        dataList.Add(myFileName);
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load chunk pack data: " + myFileName);
                    }
                }
            }
        }

        StartCoroutine(SetScrollBarPlacement());

        if (dataList.Count <= 16)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            if (buttonData != null)
            {
                buttonData.isActive = false;
            }

            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        float yPos = -23f;

        float ySize = dataList.Count * 46;

        RectTransform rt = contentLoad.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, ySize);

        scrollBarLoad.value = 1f;

        StartCoroutine(MakeButtonsVisible2());

        for (int j = 0; j < dataList.Count; j++)
        {
            ButtonData newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            buttonsDataLoad.Add(newButtonData);
            yPos -= 46f;
            string scrollText = "";
            scrollText = dataList[j];
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;

            if (scrollingMenuType == "LoadChunkPacksToCampaign")
            {
                for (int k = 0; k < curChunkPackToCampaignList.Count; k++)
                {
                    if (curChunkPackToCampaignList[k].chunkPackName == newButtonData.scrollingButtonType)
                    {
                        newButtonData.scrollingHighlighted = true;
                        newButtonData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;

                        break;
                    }
                }
            }
        }

        for (int m = 0; m < buttonsDataLoad.Count; m++)
        {
            buttonsDataLoad[m].scrollingButtonNum = m;
        }

        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1f;
    }
    public void OpenLoadExtra(List<ChunkData> dataList)
    {
        if (dataList.Count <= 16)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            if (buttonData != null)
            {
                buttonData.isActive = false;
            }

            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        float yPos = -23f;

        float ySize = dataList.Count * 46;

        RectTransform rt = contentLoad.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, ySize);

        scrollBarLoad.value = 1f;

        StartCoroutine(MakeButtonsVisible2());

        List<ButtonData> updatedButtonsData = new List<ButtonData>();

        ButtonData newButtonData = null;
        string scrollText = "";

        if (levelMode && scrollingMenuType == "LoadChunksPrefab")
        {
            for (int j = 0; j < 6; j++) //add empty at the top of the list
            {
                newButtonData = new ButtonData();
                newButtonData.isActive = true;
                newButtonData.agent = gc.playerAgent;
                newButtonData.resizeTextForBestFit = true;
                buttonsDataLoad.Add(newButtonData);
                yPos -= 46f;

                switch (j)
                {
                    case 0:
                        scrollText = "Empty11";
                        break;
                    case 1:
                        scrollText = "Empty12";
                        break;
                    case 2:
                        scrollText = "Empty22";
                        break;
                    case 3:
                        scrollText = "Randomized11";
                        break;
                    case 4:
                        scrollText = "Randomized12";
                        break;
                    case 5:
                        scrollText = "Randomized22";
                        break;
                }

                newButtonData.scrollingButtonType = scrollText;
                newButtonData.buttonText = gc.nameDB.GetName(scrollText, "Object");
                newButtonData.scrollingHighlighted = false;
                newButtonData.scrollingHighlighted2 = false;
                newButtonData.scrollingHighlighted3 = false;
                newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
                newButtonData.interactable = true;
                newButtonData.chunkData = null;
            }

            newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            updatedButtonsData.Add(newButtonData);
            yPos -= 46f;

            scrollText = "------------------------";
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;
            newButtonData.chunkData = null;
        }

        for (int j = 0; j < dataList.Count; j++)
        {
            newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            updatedButtonsData.Add(newButtonData);
            yPos -= 46f;

            scrollText = dataList[j].chunkName;
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;
            newButtonData.chunkData = dataList[j];

            if (scrollingMenuType == "LoadChunksPrefab" || scrollingMenuType == "LoadPrefab")
            {
                newButtonData.buttonText = gc.nameDB.GetName(newButtonData.chunkData.description, "Object") + "_";

                if (newButtonData.chunkData.shape != 5 && newButtonData.chunkData.shape != 6)
                {
                    if (newButtonData.chunkData.shape > 0)
                    {
                        newButtonData.buttonText = newButtonData.buttonText + "1x1 (" + gc.nameDB.GetName("ChunkType" + newButtonData.chunkData.shape, "Interface") + ")" + "_";
                    }
                    else
                    {
                        newButtonData.buttonText = newButtonData.buttonText + "1x1" + "_";
                    }
                }
                else if (newButtonData.chunkData.shape == 5)
                {
                    newButtonData.buttonText = newButtonData.buttonText + "1x2" + "_";
                }
                else if (newButtonData.chunkData.shape == 6)
                {
                    newButtonData.buttonText = newButtonData.buttonText + "2x2" + "_";
                }

                int count = 0;

                for (int k = 0; k < updatedButtonsData.Count; k++)
                {
                    if (updatedButtonsData[k].scrollingButtonType != "------------------------")
                    {
                        if (newButtonData.chunkData.description == updatedButtonsData[k].chunkData.description && newButtonData.chunkData.shape == updatedButtonsData[k].chunkData.shape)
                        {
                            count++;
                        }
                    }
                }

                newButtonData.buttonText = newButtonData.buttonText + count;

                if (newButtonData.chunkData.shape == 10)
                {
                    newButtonData.buttonText = gc.nameDB.GetName("LevelStart", "Interface");
                }
                else if (newButtonData.chunkData.shape == 11)
                {
                    newButtonData.buttonText = gc.nameDB.GetName("LevelEnd", "Interface");
                }
            }
            else
            {
                newButtonData.buttonText = gc.nameDB.GetName(newButtonData.scrollingButtonType, "Object");

                if(newButtonData.buttonText.Contains("E_") == true)
                {
                    newButtonData.buttonText = newButtonData.scrollingButtonType; //some object names don't have data (E_), so we should use the file names instead (could be a mod instead)
                }
            }

            if (chunkPacksMode == true)
            {
                foreach (ChunkData data2 in curChunkPackList)
                {
                    if (data2.chunkName == newButtonData.scrollingButtonType)
                    {
                        newButtonData.scrollingHighlighted = true;
                        newButtonData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;

                        break;
                    }
                }
            }
        }

        //place the buttons in their proper spot
        buttonsDataLoad.Sort();
        updatedButtonsData.Sort();
        buttonsDataLoad.AddRange(updatedButtonsData);

        for (int j = 0; j < buttonsDataLoad.Count; j++)
        {
            buttonsDataLoad[j].scrollingButtonNum = j;
        }

        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1f;
    }
    public void OpenLoadCampaign()
    {
        ActivateLoadMenu();

        string extraFolder = "/Campaigns/";

        if (scrollingMenuType == "LoadCampaignDownloads")
        {
            extraFolder = "/CampaignDownloads/";
        }

        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + extraFolder))
        {
            //make it
            Directory.CreateDirectory(filePath + extraFolder);
        }

        DirectoryInfo dir = new DirectoryInfo(filePath + extraFolder);
        DirectoryInfo[] info = dir.GetDirectories();
        numButtonsLoad = info.Length;

        List<string> dataList = new List<string>();

        foreach (DirectoryInfo file in info)
        {
            string myFileName = file.Name.ToString();
            if (myFileName.Contains("Backup") == false)
            {
                if (Directory.Exists((filePath + extraFolder) + myFileName) && File.Exists((filePath + extraFolder) + myFileName + "/" + myFileName + ".dat"))
                {
                    try
                    {
                        dataList.Add(myFileName);
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load campaign data: " + myFileName);
                    }
                }
            }
        }

        StartCoroutine(SetScrollBarPlacement());

        if (dataList.Count <= 16)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            if (buttonData != null)
            {
                buttonData.isActive = false;
            }

            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        float yPos = -23f;

        float ySize = dataList.Count * 46;

        RectTransform rt = contentLoad.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, ySize);

        scrollBarLoad.value = 1f;

        StartCoroutine(MakeButtonsVisible2());

        for (int j = 0; j < dataList.Count; j++)
        {
            ButtonData newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            buttonsDataLoad.Add(newButtonData);
            yPos -= 46f;
            string scrollText = "";
            scrollText = dataList[j];
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;
        }

        for (int j = 0; j < buttonsDataLoad.Count; j++)
        {
            buttonsDataLoad[j].scrollingButtonNum = j;
        }

        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1f;
    }
    public void OpenLoadLevel()
    {
        ActivateLoadMenu();

        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + "/Levels/"))
        {
            //make it
            Directory.CreateDirectory(filePath + "/Levels/");
        }

        DirectoryInfo dir = new DirectoryInfo(filePath + "/Levels/");
        FileInfo[] info = dir.GetFiles();
        numButtonsLoad = info.Length; //number of files in the level directory

        List<string> dataList = new List<string>();

        foreach (FileInfo file in info)
        {
            string myFileName = file.Name.ToString();
            if (myFileName.Contains("Backup") == false)
            {
                if (File.Exists((filePath + "/Levels/") + myFileName))
                {
                    try
                    {
                        dataList.Add(myFileName.Replace(".dat", ""));
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load level data: " + myFileName);
                    }
                }
            }
        }

        StartCoroutine(SetScrollBarPlacement());

        if (dataList.Count <= 16)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            if (buttonData != null)
            {
                buttonData.isActive = false;
            }

            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        float yPos = -23f;

        float ySize = dataList.Count * 46;

        RectTransform rt = contentLoad.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, ySize);

        scrollBarLoad.value = 1f;

        StartCoroutine(MakeButtonsVisible2());

        if (scrollingMenuType == "LoadLevelListCampaign") //add a None option (used only for defining a campaign's levels
        {
            ButtonData newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            buttonsDataLoad.Add(newButtonData);
            yPos -= 46f;
            string scrollText = "";
            scrollText = "None";
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;
            newButtonData.levelData = null;

            if (curLevelNameList[curStackNum] == newButtonData.buttonText)
            {
                newButtonData.scrollingHighlighted = true;
                newButtonData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
            }
        }

        for (int j = 0; j < dataList.Count; j++)
        {
            ButtonData newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            buttonsDataLoad.Add(newButtonData);
            yPos -= 46f;
            string scrollText = "";
            scrollText = dataList[j];
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;

            if (scrollingMenuType == "LoadLevelListCampaign" && curLevelNameList[curStackNum] == newButtonData.buttonText)
            {
                newButtonData.scrollingHighlighted = true;
                newButtonData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
            }
        }

        for (int j = 0; j < buttonsDataLoad.Count; j++)
        {
            buttonsDataLoad[j].scrollingButtonNum = j;
        }

        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1f;
    }
    public void OpenLoadLevelListCampaign()
    {
        ActivateLoadMenu();

        string filePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            filePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        // Ensure there's a place to save
        if (!Directory.Exists(filePath + "/Levels/"))
        {
            //make it
            Directory.CreateDirectory(filePath + "/Levels/");
        }

        DirectoryInfo dir = new DirectoryInfo(filePath + "/Levels/");
        FileInfo[] info = dir.GetFiles();
        numButtonsLoad = info.Length; //number of files in the level directory

        List<string> dataList = new List<string>();

        foreach (FileInfo file in info)
        {
            string myFileName = file.Name.ToString();
            if (myFileName.Contains("Backup") == false)
            {
                dataList.Add(myFileName.Replace(".dat", ""));
            }
        }

        StartCoroutine(SetScrollBarPlacement());

        if (dataList.Count <= 16)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            if (buttonData != null)
            {
                buttonData.isActive = false;
            }

            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        float yPos = -23f;

        float ySize = dataList.Count * 46;

        RectTransform rt = contentLoad.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, ySize);

        scrollBarLoad.value = 1f;

        StartCoroutine(MakeButtonsVisible2());

        for (int j = 0; j < dataList.Count; j++)
        {
            ButtonData newButtonData = new ButtonData();
            newButtonData.isActive = true;
            newButtonData.agent = gc.playerAgent;
            newButtonData.resizeTextForBestFit = true;
            buttonsDataLoad.Add(newButtonData);
            yPos -= 46f;
            string scrollText = "";
            scrollText = dataList[j];
            newButtonData.scrollingButtonType = scrollText;
            newButtonData.buttonText = newButtonData.scrollingButtonType;
            newButtonData.scrollingHighlighted = false;
            newButtonData.scrollingHighlighted2 = false;
            newButtonData.scrollingHighlighted3 = false;
            newButtonData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
            newButtonData.interactable = true;
        }

        for (int j = 0; j < buttonsDataLoad.Count; j++)
        {
            buttonsDataLoad[j].scrollingButtonNum = j;
        }

        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1f;
    }
    public IEnumerator MakeButtonsVisible2()
    {
        yield return null;

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            buttonData.canvasGroupAlpha = 1;
        }

        int topNum = scrollerControllerLoad.myScroller.StartCellViewIndex;
        scrollBarLoad.value = 1;
    }
    public void LoadData(string myFileName)
    {
        // Get some file path information depending on platform
        string savePath = Application.persistentDataPath;

        if (gc.usingMyDocuments && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false)
        {
            savePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        if (!File.Exists(savePath + "/Chunks/" + myFileName + ".dat"))
        {
            myFileName = myFileName.Replace("_", " ");

            if (!File.Exists(savePath + "/Chunks/" + myFileName + ".dat"))
            {
                myFileName = myFileName.Replace(" ", "_");
            }
        }

        if (File.Exists(savePath + "/Chunks/" + myFileName + ".dat"))
        {
            ChunkData data = null;

            // Open file
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(savePath + "/Chunks/" + myFileName + ".dat", FileMode.Open);
            data = (ChunkData)bf.Deserialize(file);
            file.Close();

            LoadChunkData(data, 0, 0, true, null); //lets us know when we load a chunk from the level editor (so only visuals are showing, and layer will be switched so only that layer shows)
            SetInitialCameraPos();
        }
    }
}
