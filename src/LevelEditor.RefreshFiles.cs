/*
 * Keeps saved editor content in step with what is open in the editor, and switches the editor into
 * chunk pack mode. The Refresh*In* methods push the chunk, level or chunk pack being edited out
 * into saved level, campaign and chunk pack files. They match entries by name against the text of
 * chunkNameField, reading every candidate file first and then rewriting only the matches.
 * RefreshChunks, RefreshChunksPack and RefreshLevels work the other way: they read saved chunk or
 * level files back into the editor's in-memory lists, and write nothing to disk. Each action has a
 * Pressed* method that only opens a yes/no selection, and each action ends with OpenNotification
 * listing the names it changed. All of them overwrite the shared numButtonsLoad field with the
 * count of files or folders they scanned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Asks for confirmation only when the editor is not already in chunk pack mode, so pressing
    /// the button again while in that mode does nothing.
    /// </summary>
    public void PressedChunkPacksButton()
    {
        if (!chunkPacksMode)
        {
            OpenYesNoSelection("ChunkPacks");
        }
    }

    /// <summary>
    /// Performs the switch into chunk pack mode. Exactly one of the three mode flags ends up true.
    /// It then hides or shows panels and resets every name, description and publishing field, so
    /// nothing from the previous chunk, level or campaign carries over.
    /// </summary>
    public void PressedChunkPacksButton2()
    {
        campaignMode = false;
        levelMode = false;
        chunkPacksMode = true;
        ClearSelections(setDefaults: false);
        HideTopMenus();
        chunkEditingButtons.SetActive(value: false);
        levelEditingButtons.SetActive(value: false);
        campaignEditingButtons.SetActive(value: false);
        // Of the four editing button groups, only the chunk pack group stays visible.
        chunkPackEditingButtons.SetActive(value: true);
        DeactivateLoadMenu();
        // Each text value is cleared both in its backing field and in its input field, so the
        // stored value and the displayed value stay in step.
        chunkName = "";
        chunkNameField.text = "";
        levelTitle = "";
        levelTitleField.text = "";
        chunkDescription = "";
        chunkDescriptionField.text = "";
        SetNameText(chunkDescriptionField, "", "Object");
        // The special type field is reset to "0" rather than left empty, matching the label text
        // set on the next line.
        chunkSpecialTypeField.text = "0";
        SetNameText(chunkSpecialTypeField, "0", "Interface");
        modeText.text = "";
        chunkDescriptionField.gameObject.SetActive(value: false);
        chunkSpecialTypeField.gameObject.SetActive(value: false);
        helpButtonChunk.SetActive(value: false);
        interfaceTypeText.text = gc.nameDB.GetName("ChunkPackMode", "Interface");
        drawSelectButton.SetActive(value: false);
        // Empties the pack being built and detaches any Steam Workshop item.
        // PublishedFileId_t.Invalid is the Steamworks value for "no published item", and the
        // version number goes back to 0.
        curChunkPackList.Clear();
        curPublishedFileID = PublishedFileId_t.Invalid;
        curPublishedFileName = "";
        curVersionNum = 0;
        DeactivateInterfaces();
        playButton.SetActive(value: false);
        playSettingsButton.SetActive(value: false);
        loadPrefabButton.gameObject.SetActive(value: false);
        // The downloads loader button is shown only outside UWP, simulated UWP and GDK builds; in
        // those builds this method leaves the button's state unchanged.
        if (!gc.usingUWP && !gc.usingUWPFake && !gc.usingGDK)
        {
            loadDownloadsButton.gameObject.SetActive(value: true);
        }
        campaignBackground.SetActive(value: false);
        chunkPackBackground.SetActive(value: true);
        levelThemeChunkButton.gameObject.SetActive(value: false);
        staticChunkDifficultyButton.gameObject.SetActive(value: false);
        // Moves the lighting and play-help buttons to fixed local positions, one 40 units above
        // the other, for the chunk pack layout.
        lightingButton.transform.localPosition = new Vector3(-154.5f, 1010.7f, 0f);
        helpScreenButtonPlay.transform.localPosition = new Vector3(-154.5f, 970.7f, 0f);
    }

    /// <summary>
    /// Only opens the confirmation; no file is touched here.
    /// </summary>
    public void PressedRefreshChunksInLevels()
    {
        OpenYesNoSelection("RefreshChunksInLevelsYesNo");
    }

    /// <summary>
    /// Writes the chunk currently being edited into every saved level file that contains a chunk
    /// whose name equals chunkNameField's text. If CheckCanSave returns false, nothing is read or
    /// written and no notification is shown.
    /// </summary>
    public void RefreshChunksInLevels()
    {
        if (CheckCanSave())
        {
            // The chunk data is built once, with both save flags false, so every matching entry in
            // every level receives this same ChunkData object.
            ChunkData newChunk = SaveChunkData(saveToFile: false, saveToPrefab: false);
            string path = Application.persistentDataPath;
            // Data root rule used by every method here: with usingMyDocuments set on a build that
            // is not Mac, Linux or UWP, files live under Documents plus gc.dataFolder; otherwise
            // they live under Unity's persistentDataPath.
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            // The folder is created if needed and then checked again. If it still does not exist,
            // the error is logged and the method returns before any file is read.
            if (!Directory.Exists(path + "/Levels/"))
            {
                Directory.CreateDirectory(path + "/Levels/");
            }
            if (!Directory.Exists(path + "/Levels/"))
            {
                Debug.LogError("Could not create directory");
                return;
            }
            FileInfo[] info = new DirectoryInfo(path + "/Levels/").GetFiles();
            // numButtonsLoad is overwritten with the number of files and serves as the loop bound,
            // so any other code that reads it later sees this count.
            numButtonsLoad = info.Length;
            List<LevelData> levelDataList = new List<LevelData>();
            List<string> foundFilePaths = new List<string>();
            List<string> foundLevelNames = new List<string>();
            List<LevelData> foundLevelList = new List<LevelData>();
            for (int num = 0; (float)num < numButtonsLoad; num++)
            {
                string name = info[num].Name.ToString();
                // Skips any file whose name contains "Backup" (a case-sensitive match), as well as
                // any file that disappeared after the directory was listed.
                if (name.Contains("Backup") || !File.Exists(path + "/Levels/" + name))
                {
                    continue;
                }
                // Read pass: each level file is deserialized completely. A file that fails to open
                // or fails to cast to LevelData is logged and skipped, and the scan continues with
                // the next file.
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream serializationStream = File.Open(path + "/Levels/" + name, FileMode.Open);
                    LevelData levelData = (LevelData)binaryFormatter.Deserialize(serializationStream);
                    // Because of the break, each level file is recorded at most once.
                    // foundFilePaths and foundLevelList are always appended together, so the same
                    // index refers to the same level in both lists.
                    for (int i = 0; i < levelData.chunkList.Count; i++)
                    {
                        if (levelData.chunkList[i].chunkName == chunkNameField.text)
                        {
                            foundFilePaths.Add(path + "/Levels/" + name);
                            foundLevelList.Add(levelData);
                            break;
                        }
                    }
                    serializationStream.Close();
                }
                catch
                {
                    Debug.LogError("Couldn't load level data: " + name);
                }
            }
            // The write pass starts only after every file has been read, and it rewrites only
            // files that had a match. File.Create empties the existing file before Serialize
            // writes the updated level into it.
            for (int j = 0; j < foundFilePaths.Count; j++)
            {
                try
                {
                    BinaryFormatter binaryFormatter2 = new BinaryFormatter();
                    FileStream serializationStream2 = File.Create(foundFilePaths[j]);
                    // Replaces every chunk with the matching name in this level, not only the
                    // first one found during the read pass.
                    for (int k = 0; k < foundLevelList[j].chunkList.Count; k++)
                    {
                        if (foundLevelList[j].chunkList[k].chunkName == chunkNameField.text)
                        {
                            foundLevelList[j].chunkList[k] = newChunk;
                        }
                    }
                    binaryFormatter2.Serialize(serializationStream2, foundLevelList[j]);
                    serializationStream2.Close();
                    Debug.Log("SET: " + foundLevelList[j].levelName);
                    // The names come from levelName inside the data, not from the file name. Two
                    // files can therefore report the same name, and the list keeps each name once.
                    if (!foundLevelNames.Contains(foundLevelList[j].levelName))
                    {
                        foundLevelNames.Add(foundLevelList[j].levelName);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't refresh: " + foundFilePaths[j]);
                }
            }
            // The notification text is a newline followed by each name with ".dat" appended,
            // separated by commas. For example, levels "Cave" and "Lake" give "\nCave.dat,
            // Lake.dat", and no matches give just "\n".
            string content = "";
            content += "\n";
            for (int l = 0; l < foundLevelNames.Count; l++)
            {
                string text = foundLevelNames[l];
                content = content + text + ".dat";
                if (l != foundLevelNames.Count - 1)
                {
                    content += ", ";
                }
            }
            OpenNotification("RefreshedChunksInLevels", content);
        }
    }

    public void PressedRefreshChunksInCampaigns()
    {
        OpenYesNoSelection("RefreshChunksInCampaignsYesNo");
    }

    /// <summary>
    /// Uses the same two-pass scheme as RefreshChunksInLevels, but searches every level inside
    /// every campaign. Each campaign is a subfolder of Campaigns that holds a file with the
    /// folder's name plus ".dat". No work is done unless CheckCanSave passes.
    /// </summary>
    public void RefreshChunksInCampaigns()
    {
        if (CheckCanSave())
        {
            // One ChunkData, built in memory without saving, replaces every match in every
            // campaign.
            ChunkData newChunk = SaveChunkData(saveToFile: false, saveToPrefab: false);
            new List<CampaignData>();
            List<string> foundFilePaths = new List<string>();
            List<string> foundCampaignNames = new List<string>();
            List<CampaignData> foundCampaignList = new List<CampaignData>();
            string text = "/Campaigns/";
            string text2 = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            // Unlike the Levels and Chunks scans, there is no second existence check after the
            // folder is created.
            if (!Directory.Exists(text2 + text))
            {
                Directory.CreateDirectory(text2 + text);
            }
            // Campaigns are found by listing subfolders, not files.
            DirectoryInfo[] directories = new DirectoryInfo(text2 + text).GetDirectories();
            numButtonsLoad = directories.Length;
            List<string> list = new List<string>();
            for (int num = 0; (float)num < numButtonsLoad; num++)
            {
                string name = directories[num].Name.ToString();
                // Skips a folder whose name contains "Backup" or that lacks its data file. For
                // example, folder "Tour" is read only if "Campaigns/Tour/Tour.dat" exists.
                if (name.Contains("Backup") || !Directory.Exists(text2 + text + name) || !File.Exists(text2 + text + name + "/" + name + ".dat"))
                {
                    continue;
                }
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream serializationStream = File.Open(text2 + text + name + "/" + name + ".dat", FileMode.Open);
                    CampaignData campaignData = (CampaignData)binaryFormatter.Deserialize(serializationStream);
                    // The break leaves only the inner chunk loop. A campaign whose chunk appears
                    // in three of its levels is therefore added three times, and all three entries
                    // point to the same campaign object and path.
                    for (int i = 0; i < campaignData.levelList.Count; i++)
                    {
                        LevelData levelData = campaignData.levelList[i];
                        for (int j = 0; j < levelData.chunkList.Count; j++)
                        {
                            if (levelData.chunkList[j].chunkName == chunkNameField.text)
                            {
                                foundFilePaths.Add(text2 + text + name + "/" + name + ".dat");
                                foundCampaignList.Add(campaignData);
                                break;
                            }
                        }
                    }
                    serializationStream.Close();
                    list.Add(name);
                }
                catch
                {
                    Debug.LogError("Couldn't load campaign data: " + name);
                }
            }
            for (int k = 0; k < foundFilePaths.Count; k++)
            {
                try
                {
                    BinaryFormatter binaryFormatter2 = new BinaryFormatter();
                    Debug.LogError(foundFilePaths[k]);
                    FileStream serializationStream2 = File.Create(foundFilePaths[k]);
                    // Every level in the campaign is checked. The replacement is made in
                    // levelData2.chunkList, which is the list the campaign object holds, so it
                    // appears in what gets serialized. Repeated entries for one campaign rewrite
                    // the same file with the same updated content.
                    for (int l = 0; l < foundCampaignList[k].levelList.Count; l++)
                    {
                        LevelData levelData2 = foundCampaignList[k].levelList[l];
                        for (int m = 0; m < levelData2.chunkList.Count; m++)
                        {
                            if (levelData2.chunkList[m].chunkName == chunkNameField.text)
                            {
                                levelData2.chunkList[m] = newChunk;
                            }
                        }
                    }
                    binaryFormatter2.Serialize(serializationStream2, foundCampaignList[k]);
                    serializationStream2.Close();
                    Debug.Log("SET: " + foundCampaignList[k].campaignName);
                    // Deduplication here means a campaign that was recorded several times still
                    // appears once in the notification.
                    if (!foundCampaignNames.Contains(foundCampaignList[k].campaignName))
                    {
                        foundCampaignNames.Add(foundCampaignList[k].campaignName);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't refresh: " + foundFilePaths[k]);
                }
            }
            // Builds the same "\nName.dat, Name.dat" text as the level refresh, using campaignName
            // values.
            string content = "";
            content += "\n";
            for (int n = 0; n < foundCampaignNames.Count; n++)
            {
                string text3 = foundCampaignNames[n];
                content = content + text3 + ".dat";
                if (n != foundCampaignNames.Count - 1)
                {
                    content += ", ";
                }
            }
            OpenNotification("RefreshedChunksInCampaigns", content);
        }
    }

    public void PressedRefreshChunksInChunkPacks()
    {
        OpenYesNoSelection("RefreshChunksInChunkPacksYesNo");
    }

    /// <summary>
    /// Writes the chunk currently being edited into every chunk pack under ChunkPacks that holds a
    /// chunk with the name in chunkNameField. Each pack is read from &lt;name&gt;/&lt;name&gt;.dat
    /// in its own folder, and nothing happens if CheckCanSave fails.
    /// </summary>
    public void RefreshChunksInChunkPacks()
    {
        if (CheckCanSave())
        {
            ChunkData newChunk = SaveChunkData(saveToFile: false, saveToPrefab: false);
            List<string> foundFilePaths = new List<string>();
            List<string> foundChunkPackNames = new List<string>();
            List<ChunkPackData> foundChunkPackList = new List<ChunkPackData>();
            string packFolder = "/ChunkPacks/";
            string dataPath = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            if (!Directory.Exists(dataPath + packFolder))
            {
                Directory.CreateDirectory(dataPath + packFolder);
            }
            DirectoryInfo[] directories = new DirectoryInfo(dataPath + packFolder).GetDirectories();
            numButtonsLoad = directories.Length;
            List<string> loadedPackNames = new List<string>();
            for (int dirIndex = 0; dirIndex < numButtonsLoad; dirIndex++)
            {
                string name = directories[dirIndex].Name.ToString();
                // Applies the same folder filter as the campaign scan: no "Backup" in the name,
                // and the folder must contain a .dat file with its own name.
                if (name.Contains("Backup") || !Directory.Exists(dataPath + packFolder + name) || !File.Exists(dataPath + packFolder + name + "/" + name + ".dat"))
                {
                    continue;
                }
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream serializationStream = File.Open(dataPath + packFolder + name + "/" + name + ".dat", FileMode.Open);
                    ChunkPackData chunkPackData = (ChunkPackData)binaryFormatter.Deserialize(serializationStream);
                    // Only the first match is needed to mark a pack for rewriting, so each pack
                    // path is recorded once.
                    for (int i = 0; i < chunkPackData.chunkList.Count; i++)
                    {
                        if (chunkPackData.chunkList[i].chunkName == chunkNameField.text)
                        {
                            foundFilePaths.Add(dataPath + packFolder + name + "/" + name + ".dat");
                            foundChunkPackList.Add(chunkPackData);
                            break;
                        }
                    }
                    serializationStream.Close();
                    loadedPackNames.Add(name);
                }
                catch
                {
                    Debug.LogError("Couldn't load chunk pack data: " + name);
                }
            }
            for (int j = 0; j < foundFilePaths.Count; j++)
            {
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    Debug.LogError(foundFilePaths[j]);
                    FileStream serializationStream = File.Create(foundFilePaths[j]);
                    // Every entry in the pack with the matching name is replaced by the same new
                    // ChunkData.
                    for (int k = 0; k < foundChunkPackList[j].chunkList.Count; k++)
                    {
                        if (foundChunkPackList[j].chunkList[k].chunkName == chunkNameField.text)
                        {
                            foundChunkPackList[j].chunkList[k] = newChunk;
                        }
                    }
                    binaryFormatter.Serialize(serializationStream, foundChunkPackList[j]);
                    serializationStream.Close();
                    Debug.Log("SET: " + foundChunkPackList[j].chunkPackName);
                    if (!foundChunkPackNames.Contains(foundChunkPackList[j].chunkPackName))
                    {
                        foundChunkPackNames.Add(foundChunkPackList[j].chunkPackName);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't refresh: " + foundFilePaths[j]);
                }
            }
            // The notification lists chunkPackName values from inside the data, each with ".dat"
            // appended.
            string content = "";
            content += "\n";
            for (int l = 0; l < foundChunkPackNames.Count; l++)
            {
                string packName = foundChunkPackNames[l];
                content = content + packName + ".dat";
                if (l != foundChunkPackNames.Count - 1)
                {
                    content += ", ";
                }
            }
            OpenNotification("RefreshedChunksInChunkPacks", content);
        }
    }

    public void PressedRefreshLevelsInCampaigns()
    {
        OpenYesNoSelection("RefreshLevelsInCampaignsYesNo");
    }

    /// <summary>
    /// Writes the level currently being edited into every campaign whose level list holds a level
    /// with the same name. The name compared against levelName is the text of chunkNameField, so
    /// that field must hold the level's name for any match to occur.
    /// </summary>
    public void RefreshLevelsInCampaigns()
    {
        if (CheckCanSave())
        {
            // The level is built in memory with saveToFile false; the result replaces each
            // matching level entry wholesale, including all of its chunks.
            LevelData newLevel = SaveLevel(saveToFile: false);
            new List<CampaignData>();
            List<string> foundFilePaths = new List<string>();
            List<string> foundCampaignNames = new List<string>();
            List<CampaignData> foundCampaignList = new List<CampaignData>();
            string text = "/Campaigns/";
            string text2 = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            if (!Directory.Exists(text2 + text))
            {
                Directory.CreateDirectory(text2 + text);
            }
            DirectoryInfo[] directories = new DirectoryInfo(text2 + text).GetDirectories();
            numButtonsLoad = directories.Length;
            List<string> list = new List<string>();
            for (int num = 0; (float)num < numButtonsLoad; num++)
            {
                string name = directories[num].Name.ToString();
                if (name.Contains("Backup") || !Directory.Exists(text2 + text + name) || !File.Exists(text2 + text + name + "/" + name + ".dat"))
                {
                    continue;
                }
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream serializationStream = File.Open(text2 + text + name + "/" + name + ".dat", FileMode.Open);
                    CampaignData campaignData = (CampaignData)binaryFormatter.Deserialize(serializationStream);
                    for (int i = 0; i < campaignData.levelList.Count; i++)
                    {
                        // Here the break leaves the level loop itself, so each campaign is
                        // recorded at most once.
                        if (campaignData.levelList[i].levelName == chunkNameField.text)
                        {
                            foundFilePaths.Add(text2 + text + name + "/" + name + ".dat");
                            foundCampaignList.Add(campaignData);
                            break;
                        }
                    }
                    serializationStream.Close();
                    list.Add(name);
                }
                catch
                {
                    Debug.LogError("Couldn't load campaign data: " + name);
                }
            }
            for (int j = 0; j < foundFilePaths.Count; j++)
            {
                try
                {
                    BinaryFormatter binaryFormatter2 = new BinaryFormatter();
                    Debug.LogError(foundFilePaths[j]);
                    FileStream serializationStream2 = File.Create(foundFilePaths[j]);
                    // Replaces every level in the campaign whose levelName matches, not just the
                    // first.
                    for (int k = 0; k < foundCampaignList[j].levelList.Count; k++)
                    {
                        if (foundCampaignList[j].levelList[k].levelName == chunkNameField.text)
                        {
                            foundCampaignList[j].levelList[k] = newLevel;
                        }
                    }
                    binaryFormatter2.Serialize(serializationStream2, foundCampaignList[j]);
                    serializationStream2.Close();
                    Debug.Log("SET: " + foundCampaignList[j].campaignName);
                    if (!foundCampaignNames.Contains(foundCampaignList[j].campaignName))
                    {
                        foundCampaignNames.Add(foundCampaignList[j].campaignName);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't refresh: " + foundFilePaths[j]);
                }
            }
            string content = "";
            content += "\n";
            for (int l = 0; l < foundCampaignNames.Count; l++)
            {
                string text3 = foundCampaignNames[l];
                content = content + text3 + ".dat";
                if (l != foundCampaignNames.Count - 1)
                {
                    content += ", ";
                }
            }
            OpenNotification("RefreshedLevelsInCampaigns", content);
        }
    }

    public void PressedRefreshChunkPacksInCampaigns()
    {
        OpenYesNoSelection("RefreshChunkPacksInCampaignsYesNo");
    }

    /// <summary>
    /// Writes the chunk pack currently being edited into every campaign's chunkPackToCampaignList
    /// entries whose chunkPackName equals the text in chunkNameField. Nothing runs unless
    /// CheckCanSave passes.
    /// </summary>
    public void RefreshChunkPacksInCampaigns()
    {
        if (CheckCanSave())
        {
            // The pack is built in memory with saveToFile false, and this one object replaces all
            // matches.
            ChunkPackData newChunkPack = SaveChunkPack(saveToFile: false);
            new List<CampaignData>();
            List<string> foundFilePaths = new List<string>();
            List<string> foundCampaignNames = new List<string>();
            List<CampaignData> foundCampaignList = new List<CampaignData>();
            string text = "/Campaigns/";
            string text2 = Application.persistentDataPath;
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
            if (!Directory.Exists(text2 + text))
            {
                Directory.CreateDirectory(text2 + text);
            }
            DirectoryInfo[] directories = new DirectoryInfo(text2 + text).GetDirectories();
            numButtonsLoad = directories.Length;
            List<string> list = new List<string>();
            for (int num = 0; (float)num < numButtonsLoad; num++)
            {
                string name = directories[num].Name.ToString();
                if (name.Contains("Backup") || !Directory.Exists(text2 + text + name) || !File.Exists(text2 + text + name + "/" + name + ".dat"))
                {
                    continue;
                }
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream serializationStream = File.Open(text2 + text + name + "/" + name + ".dat", FileMode.Open);
                    CampaignData campaignData = (CampaignData)binaryFormatter.Deserialize(serializationStream);
                    // One matching pack entry is enough to mark the campaign, and the break keeps
                    // it to one record.
                    for (int i = 0; i < campaignData.chunkPackToCampaignList.Count; i++)
                    {
                        if (campaignData.chunkPackToCampaignList[i].chunkPackName == chunkNameField.text)
                        {
                            foundFilePaths.Add(text2 + text + name + "/" + name + ".dat");
                            foundCampaignList.Add(campaignData);
                            break;
                        }
                    }
                    serializationStream.Close();
                    list.Add(name);
                }
                catch
                {
                    Debug.LogError("Couldn't load campaign data: " + name);
                }
            }
            for (int j = 0; j < foundFilePaths.Count; j++)
            {
                try
                {
                    BinaryFormatter binaryFormatter2 = new BinaryFormatter();
                    Debug.LogError(foundFilePaths[j]);
                    FileStream serializationStream2 = File.Create(foundFilePaths[j]);
                    // All entries in the campaign with the matching pack name are replaced, then
                    // the whole campaign is serialized back to its own .dat path.
                    for (int k = 0; k < foundCampaignList[j].chunkPackToCampaignList.Count; k++)
                    {
                        if (foundCampaignList[j].chunkPackToCampaignList[k].chunkPackName == chunkNameField.text)
                        {
                            foundCampaignList[j].chunkPackToCampaignList[k] = newChunkPack;
                        }
                    }
                    binaryFormatter2.Serialize(serializationStream2, foundCampaignList[j]);
                    serializationStream2.Close();
                    Debug.Log("SET: " + foundCampaignList[j].campaignName);
                    if (!foundCampaignNames.Contains(foundCampaignList[j].campaignName))
                    {
                        foundCampaignNames.Add(foundCampaignList[j].campaignName);
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't refresh: " + foundFilePaths[j]);
                }
            }
            string content = "";
            content += "\n";
            for (int l = 0; l < foundCampaignNames.Count; l++)
            {
                string text3 = foundCampaignNames[l];
                content = content + text3 + ".dat";
                if (l != foundCampaignNames.Count - 1)
                {
                    content += ", ";
                }
            }
            OpenNotification("RefreshedChunkPacksInCampaigns", content);
        }
    }

    /// <summary>
    /// Confirmation only for reloading the level's chunks from disk.
    /// </summary>
    public void PressedRefreshChunks()
    {
        OpenYesNoSelection("RefreshChunksYesNo");
    }

    /// <summary>
    /// Confirmation only for reloading the chunk pack's chunks from disk.
    /// </summary>
    public void PressedRefreshChunksPack()
    {
        OpenYesNoSelection("RefreshChunksPackYesNo");
    }

    /// <summary>
    /// Works in the opposite direction from the push methods: it reads every chunk file in Chunks,
    /// replaces same-named entries in chunkDataLevelList, and redraws the placed chunk tiles. It
    /// writes no files and is not gated by CheckCanSave.
    /// </summary>
    public void RefreshChunks()
    {
        string path = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(path + "/Chunks/"))
        {
            Directory.CreateDirectory(path + "/Chunks/");
        }
        // If the Chunks folder cannot be created, the method returns before touching the level's
        // lists or tiles.
        if (!Directory.Exists(path + "/Chunks/"))
        {
            Debug.LogError("Could not create directory");
            return;
        }
        FileInfo[] info = new DirectoryInfo(path + "/Chunks/").GetFiles();
        numButtonsLoad = info.Length;
        List<ChunkData> chunkDataList = new List<ChunkData>();
        for (int num = 0; (float)num < numButtonsLoad; num++)
        {
            string name = info[num].Name.ToString();
            if (name.Contains("Backup") || !File.Exists(path + "/Chunks/" + name))
            {
                continue;
            }
            // Each readable chunk file is deserialized into chunkDataList. Failures are logged and
            // skipped, so one bad file does not stop the reload.
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();
                FileStream serializationStream = File.Open(path + "/Chunks/" + name, FileMode.Open);
                chunkDataList.Add((ChunkData)binaryFormatter.Deserialize(serializationStream));
                serializationStream.Close();
            }
            catch
            {
                Debug.LogError("Couldn't load chunk data: " + name);
            }
        }
        List<string> list = new List<string>();
        // Each level entry is assigned from every loaded chunk with the same name, in turn. If two
        // files share a chunkName, the last one in the directory listing is the one kept.
        for (int i = 0; i < chunkDataLevelList.Count; i++)
        {
            foreach (ChunkData item in chunkDataList)
            {
                if (chunkDataLevelList[i].chunkName == item.chunkName)
                {
                    chunkDataLevelList[i] = item;
                    Debug.Log("SET: " + chunkDataLevelList[i].chunkName);
                    if (!list.Contains(chunkDataLevelList[i].chunkName))
                    {
                        list.Add(chunkDataLevelList[i].chunkName);
                    }
                }
            }
        }
        // Redraws every placed chunk tile except the Empty and Randomized placeholders in their
        // 11, 12 and 22 variants.
        foreach (LevelEditorTile chunkTile in chunkTiles)
        {
            if (!(chunkTile.tileName == "Empty11") && !(chunkTile.tileName == "Randomized11") && !(chunkTile.tileName == "Empty12") && !(chunkTile.tileName == "Randomized12") && !(chunkTile.tileName == "Empty22") && !(chunkTile.tileName == "Randomized22"))
            {
                bool flag = false;
                // Only tiles with chunkMainTile set trigger a load. Built-in chunks take
                // precedence: chunkListBasic is searched first, then chunkListBasic2, and
                // chunkDataLevelList only if neither matched. A level chunk with the same name as
                // a built-in one is therefore drawn from the built-in data.
                for (int j = 0; j < chunkLoadBasic.chunkListBasic.Count; j++)
                {
                    if (chunkLoadBasic.chunkListBasic[j].chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
                    {
                        // doBuildAll is false so that each load skips the full rebuild; the tiles
                        // are rebuilt once after the loop.
                        LoadChunkData(chunkLoadBasic.chunkListBasic[j], (int)chunkTile.posX, (int)chunkTile.posY, doBuildAll: false, chunkTile);
                        Debug.Log("REFRESHED: " + chunkTile.tileName);
                        flag = true;
                    }
                }
                if (!flag)
                {
                    for (int k = 0; k < chunkLoadBasic.chunkListBasic2.Count; k++)
                    {
                        if (chunkLoadBasic.chunkListBasic2[k].chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
                        {
                            LoadChunkData(chunkLoadBasic.chunkListBasic2[k], (int)chunkTile.posX, (int)chunkTile.posY, doBuildAll: false, chunkTile);
                            flag = true;
                        }
                    }
                }
                // A tile already drawn from a built-in list skips the level list entirely.
                if (flag)
                {
                    continue;
                }
                // By this point, chunkDataLevelList holds the entries just refreshed from disk, so
                // the tile is drawn with the file's current contents.
                foreach (ChunkData chunkDataLevel in chunkDataLevelList)
                {
                    if (chunkDataLevel.chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
                    {
                        Debug.Log("REFRESHED: " + chunkDataLevel.chunkName + " - " + chunkTile.posX + " - " + chunkTile.posY);
                        LoadChunkData(chunkDataLevel, (int)chunkTile.posX, (int)chunkTile.posY, doBuildAll: false, chunkTile);
                    }
                }
            }
        }
        // A single rebuild after all the loads, instead of one per tile.
        BuildAllTiles();
        // The notification names the level chunk entries that were replaced, for example
        // "\nBridge.dat", whether or not any tile used them.
        string content = "";
        content += "\n";
        for (int l = 0; l < list.Count; l++)
        {
            string text = list[l];
            content = content + text + ".dat";
            if (l != list.Count - 1)
            {
                content += ", ";
            }
        }
        OpenNotification("RefreshedChunks", content);
    }

    /// <summary>
    /// Reads the Chunks folder the same way RefreshChunks does, but only replaces same-named
    /// entries in curChunkPackList. No tiles are redrawn, nothing is rebuilt and nothing is written
    /// to disk.
    /// </summary>
    public void RefreshChunksPack()
    {
        string path = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(path + "/Chunks/"))
        {
            Directory.CreateDirectory(path + "/Chunks/");
        }
        if (!Directory.Exists(path + "/Chunks/"))
        {
            Debug.LogError("Could not create directory");
            return;
        }
        FileInfo[] info = new DirectoryInfo(path + "/Chunks/").GetFiles();
        numButtonsLoad = info.Length;
        List<ChunkData> chunkDataList = new List<ChunkData>();
        for (int num = 0; (float)num < numButtonsLoad; num++)
        {
            string name = info[num].Name.ToString();
            if (name.Contains("Backup") || !File.Exists(path + "/Chunks/" + name))
            {
                continue;
            }
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();
                FileStream serializationStream = File.Open(path + "/Chunks/" + name, FileMode.Open);
                chunkDataList.Add((ChunkData)binaryFormatter.Deserialize(serializationStream));
                serializationStream.Close();
            }
            catch
            {
                Debug.LogError("Couldn't load chunk data: " + name);
            }
        }
        List<string> list = new List<string>();
        // If several chunk files share a name, the last one in the listing is the value left in
        // the pack list.
        for (int i = 0; i < curChunkPackList.Count; i++)
        {
            foreach (ChunkData item in chunkDataList)
            {
                if (curChunkPackList[i].chunkName == item.chunkName)
                {
                    curChunkPackList[i] = item;
                    Debug.Log("SET: " + curChunkPackList[i].chunkName);
                    if (!list.Contains(curChunkPackList[i].chunkName))
                    {
                        list.Add(curChunkPackList[i].chunkName);
                    }
                }
            }
        }
        string content = "";
        content += "\n";
        for (int j = 0; j < list.Count; j++)
        {
            string text = list[j];
            content = content + text + ".dat";
            if (j != list.Count - 1)
            {
                content += ", ";
            }
        }
        // Uses the same notification key as RefreshChunks, so both show the same message with
        // their own list of names.
        OpenNotification("RefreshedChunks", content);
    }

    /// <summary>
    /// Confirmation only for reloading the current levels from disk.
    /// </summary>
    public void PressedRefreshLevels()
    {
        OpenYesNoSelection("RefreshLevelsYesNo");
    }

    /// <summary>
    /// Reads every level file in Levels and replaces each entry in curLevelList whose levelName
    /// matches a file's levelName. Only the in-memory list changes; no files are written.
    /// </summary>
    public void RefreshLevels()
    {
        string path = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(path + "/Levels/"))
        {
            Directory.CreateDirectory(path + "/Levels/");
        }
        // Returns with a logged error if the Levels folder still does not exist after the attempt
        // to create it.
        if (!Directory.Exists(path + "/Levels/"))
        {
            Debug.LogError("Could not create directory");
            return;
        }
        FileInfo[] info = new DirectoryInfo(path + "/Levels/").GetFiles();
        numButtonsLoad = info.Length;
        List<LevelData> levelDataList = new List<LevelData>();
        for (int num = 0; (float)num < numButtonsLoad; num++)
        {
            string name = info[num].Name.ToString();
            if (name.Contains("Backup") || !File.Exists(path + "/Levels/" + name))
            {
                continue;
            }
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();
                FileStream serializationStream = File.Open(path + "/Levels/" + name, FileMode.Open);
                levelDataList.Add((LevelData)binaryFormatter.Deserialize(serializationStream));
                serializationStream.Close();
            }
            catch
            {
                Debug.LogError("Couldn't load level data: " + name);
            }
        }
        List<string> list = new List<string>();
        // Every loaded level with the same levelName is assigned in turn, so the last match in the
        // file listing wins. Each replaced name is listed once.
        for (int i = 0; i < curLevelList.Count; i++)
        {
            foreach (LevelData item in levelDataList)
            {
                if (curLevelList[i].levelName == item.levelName)
                {
                    curLevelList[i] = item;
                    Debug.Log("SET: " + curLevelList[i].levelName);
                    if (!list.Contains(curLevelList[i].levelName))
                    {
                        list.Add(curLevelList[i].levelName);
                    }
                }
            }
        }
        string content = "";
        content += "\n";
        for (int j = 0; j < list.Count; j++)
        {
            string text = list[j];
            content = content + text + ".dat";
            if (j != list.Count - 1)
            {
                content += ", ";
            }
        }
        // The notification lists the replaced level names, each with ".dat" appended, after a
        // leading newline.
        OpenNotification("RefreshedLevels", content);
    }

    /// <summary>
    /// Only opens the confirmation keyed "RefreshChunkPacksYesNo"; no data is read or changed here.
    /// </summary>
    public void PressedRefreshChunkPacks()
    {
        OpenYesNoSelection("RefreshChunkPacksYesNo");
    }
}
