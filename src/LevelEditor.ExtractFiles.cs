/*
 * Keeps the editor's in-memory chunk packs and custom characters in step with their files on disk,
 * and writes in-memory chunks, levels, chunk packs and characters out as .dat files. Every entry
 * point resolves the same data root, makes sure the target subfolder exists, and then either
 * deserializes matching files or starts a coroutine that serializes each item with
 * BinaryFormatter. The extract coroutines share one pattern: show extraBackground, skip reserved
 * names, ask through the yes/no dialog before replacing an existing file, and end with a
 * notification that lists what was written. The Pressed methods only open a confirmation dialog
 * under a key such as ExtractLevelsYesNo, and the work itself sits in the unprefixed methods.
 * Reads done by the two refresh methods pass through SaveDataBinder, which limits which types may
 * be rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired.UI.ControlMapper;
using UnityEngine.SceneManagement;
using System;
using Rewired;
using Rewired.Data;
using UnityEngine.Networking;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

    /// <summary>
    /// Reloads every chunk pack on disk and swaps each one into curChunkPackToCampaignList wherever
    /// the names match, so the campaign picks up edits made to the pack files. Packs in the list
    /// with no file on disk are left as they were.
    /// </summary>
    public void RefreshChunkPacks() {
        // The data root is Documents plus gc.dataFolder only on builds that use My Documents and
        // are not Mac, Linux or UWP; every other case uses Unity's persistent data path. The same
        // rule is repeated in each method below.
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/ChunkPacks/")) {
            Directory.CreateDirectory(applicationDataPath + "/ChunkPacks/");
        }
        // Checked a second time so that a folder that still does not exist after the create call
        // is logged, and the method stops before it tries to list it.
        if (!Directory.Exists(applicationDataPath + "/ChunkPacks/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        DirectoryInfo[] chunkPackDirectory = new DirectoryInfo(applicationDataPath + "/ChunkPacks/").GetDirectories();
        // Counts every subfolder, including Backup folders and folders with no .dat file, so it
        // can be larger than the number of packs that actually load.
        numButtonsLoad = chunkPackDirectory.Length;
        List<ChunkPackData> loadedChunkPacks = new List<ChunkPackData>();
        for (int i = 0; i < numButtonsLoad; i++) {
            string tempDirectoryName = ((FileSystemInfo)chunkPackDirectory[i]).Name.ToString();
            // A pack is read only from the layout Name/Name.dat; for example, the folder Forest
            // must hold Forest.dat. Any folder whose name contains Backup is skipped.
            if (!tempDirectoryName.Contains("Backup") && File.Exists(applicationDataPath + "/ChunkPacks/" + tempDirectoryName + "/" + tempDirectoryName + ".dat")) {
                try {
                    // SaveDataBinder rejects any type outside its allow-list, so a file holding
                    // other types throws here and is only logged, and the remaining folders still
                    // load.
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    FileStream file = File.Open(applicationDataPath + "/ChunkPacks/" + tempDirectoryName + "/" + tempDirectoryName + ".dat", FileMode.Open);
                    loadedChunkPacks.Add((ChunkPackData)bf.Deserialize(file));
                    file.Close();
                } catch {
                    Debug.LogError("Couldn't load chunk pack data: " + tempDirectoryName);
                }
            }
        }
        // Each name is recorded once, even when several list entries or several loaded packs share
        // it.
        List<string> refreshedChunkPacks = new List<string>();
        for (int i = 0; i < curChunkPackToCampaignList.Count; i++) {
            foreach (ChunkPackData chunkPack in loadedChunkPacks) {
                // When two loaded packs carry the same chunkPackName, the later one in folder
                // order is the one left in the slot.
                if (curChunkPackToCampaignList[i].chunkPackName == chunkPack.chunkPackName) {
                    curChunkPackToCampaignList[i] = chunkPack;
                    Debug.Log("SET: " + curChunkPackToCampaignList[i].chunkPackName);
                    if (!refreshedChunkPacks.Contains(curChunkPackToCampaignList[i].chunkPackName)) {
                        refreshedChunkPacks.Add(curChunkPackToCampaignList[i].chunkPackName);
                    }
                }
            }
        }
        // Builds a newline followed by a comma-separated list; for example, refreshed names Forest
        // and Town give "\nForest.dat, Town.dat". An empty list yields just "\n".
        string refreshedChunkPacksString = "";
        refreshedChunkPacksString += "\n";
        for (int i = 0; i < refreshedChunkPacks.Count; ++i) {
            string chunkPack = refreshedChunkPacks[i];
            refreshedChunkPacksString += chunkPack + ".dat";

            if (i != refreshedChunkPacks.Count - 1) {
                refreshedChunkPacksString += ", ";
            }
        }
        OpenNotification("RefreshedChunkPacks", refreshedChunkPacksString);
    }

    /// <summary>
    /// Only opens the confirmation dialog; nothing on disk is read here.
    /// </summary>
    public void PressedRefreshCustomCharacters() {
        OpenYesNoSelection("RefreshCustomCharactersYesNo");
    }

    /// <summary>
    /// Does the same refresh as RefreshChunkPacks, but for the four character slots
    /// curCustomCharacterData to curCustomCharacterData4, reading from
    /// CloudData/Characters/Name/Name.dat.
    /// </summary>
    public void RefreshCustomCharacters() {
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/CloudData/Characters/")) {
            Directory.CreateDirectory(applicationDataPath + "/CloudData/Characters/");
        }
        if (!Directory.Exists(applicationDataPath + "/CloudData/Characters/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        DirectoryInfo[] customCharacterDirectory = new DirectoryInfo(applicationDataPath + "/CloudData/Characters/").GetDirectories();
        numButtonsLoad = customCharacterDirectory.Length;
        List<SaveCharacterData> loadedCustomCharacterData = new List<SaveCharacterData>();
        for (int i = 0; i < numButtonsLoad; i++) {
            string tempDirectoryName = ((FileSystemInfo)customCharacterDirectory[i]).Name.ToString();
            if (!tempDirectoryName.Contains("Backup") && File.Exists(applicationDataPath + "/CloudData/Characters/" + tempDirectoryName + "/" + tempDirectoryName + ".dat")) {
                try {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new SaveDataBinder();
                    FileStream file = File.Open(applicationDataPath + "/CloudData/Characters/" + tempDirectoryName + "/" + tempDirectoryName + ".dat", FileMode.Open);
                    loadedCustomCharacterData.Add((SaveCharacterData)bf.Deserialize(file));
                    file.Close();
                } catch {
                    Debug.LogError("Couldn't load custom character data: " + tempDirectoryName);
                }
            }
        }
        List<string> refreshedCustomCharacters = new List<string>();
        // The outer loop walks the four slots by index and the inner loop tries every loaded
        // character against the name in that slot. A null slot leaves the name empty, so it can
        // never match.
        for (int i = 0; i < 4; i++) {
            foreach (SaveCharacterData loadedCustomCharacter in loadedCustomCharacterData) {
                string customCharacterName = "";
                switch (i) {
                    case 0:
                        if(curCustomCharacterData != null) {
                            customCharacterName = curCustomCharacterData.characterName;
                        }
                        break;
                    case 1:
                        if(curCustomCharacterData2 != null) {
                            customCharacterName = curCustomCharacterData2.characterName;
                        }
                        break;
                    case 2:
                        if (curCustomCharacterData3 != null) {
                            customCharacterName = curCustomCharacterData3.characterName;
                        }
                        break;
                    case 3:
                        if (curCustomCharacterData4 != null) {
                            customCharacterName = curCustomCharacterData4.characterName;
                        }
                        break;
                    default:
                        break;
                }
                // The empty and null checks stop a slot with no name from matching a loaded
                // character whose characterName is also empty.
                if (customCharacterName == loadedCustomCharacter.characterName && customCharacterName != "" && customCharacterName != null) {
                    switch (i) {
                        case 0:
                            curCustomCharacterData = loadedCustomCharacter;
                            break;
                        case 1:
                            curCustomCharacterData2 = loadedCustomCharacter;
                            break;
                        case 2:
                            curCustomCharacterData3 = loadedCustomCharacter;
                            break;
                        case 3:
                            curCustomCharacterData4 = loadedCustomCharacter;
                            break;
                        default:
                            break;
                    }
                    Debug.Log("SET: " + customCharacterName);
                    // Two slots that hold the same character are both replaced, but the name is
                    // listed in the notification only once.
                    if (!refreshedCustomCharacters.Contains(customCharacterName)) {
                        refreshedCustomCharacters.Add(customCharacterName);
                    }
                }
            }
        }
        // Formats the same way as the chunk pack notification: "\nA.dat, B.dat".
        string refreshedCustomCharactersString = "";
        refreshedCustomCharactersString += "\n";
        for (int i = 0; i < refreshedCustomCharacters.Count; ++i) {
            string chunkPack = refreshedCustomCharacters[i];
            refreshedCustomCharactersString += chunkPack + ".dat";

            if (i != refreshedCustomCharacters.Count - 1) {
                refreshedCustomCharactersString += ", ";
            }
        }
        OpenNotification("RefreshedCustomCharacters", refreshedCustomCharactersString);
    }

    public void PressedExtractChunks() {
        OpenYesNoSelection("ExtractChunksYesNo");
    }

    /// <summary>
    /// Exports the chunks of the current level, chunkDataLevelList, as single files in the Chunks
    /// folder.
    /// </summary>
    public void ExtractChunks() {
        // This is the list reference itself, so the coroutine walks the live list across frames.
        List<ChunkData> myChunkList = chunkDataLevelList;
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/Chunks/")) {
            Directory.CreateDirectory(applicationDataPath + "/Chunks/");
        }
        if (!Directory.Exists(applicationDataPath + "/Chunks/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        // The writing runs as a coroutine because an overwrite prompt has to wait over several
        // frames for the user's answer.
        StartCoroutine(ExtractChunks2(myChunkList, applicationDataPath));
    }

    public void PressedExtractChunksPack() {
        OpenYesNoSelection("ExtractChunksPackYesNo");
    }

    /// <summary>
    /// Same as ExtractChunks, but the source is the pack being edited, curChunkPackList; both write
    /// into the same flat Chunks folder.
    /// </summary>
    public void ExtractChunksPack() {
        List<ChunkData> myChunkList = curChunkPackList;

        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/Chunks/")) {
            Directory.CreateDirectory(applicationDataPath + "/Chunks/");
        }
        if (!Directory.Exists(applicationDataPath + "/Chunks/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        StartCoroutine(ExtractChunks2(myChunkList, applicationDataPath));
    }

    /// <summary>
    /// Serializes each chunk to Chunks/chunkName.dat. Chunks whose names belong to the built-in
    /// lists are skipped without any prompt or count.
    /// </summary>
    IEnumerator ExtractChunks2(List<ChunkData> myChunkList, string myDataPath) {
        extraBackground.SetActive(true);
        // Waits one frame so that extraBackground is shown before any file work starts.
        yield return null;
        List<string> extractedFiles = new List<string>();
        // Tells apart the two empty outcomes at the end: everything declined versus nothing
        // eligible.
        bool refusedExtract = false;
        foreach (ChunkData myChunk in myChunkList) {
            if (!ChunkNameUsed(myChunk.chunkName)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = null;
                bool doProceed = true;
                // A new file is created at once; an existing one is only truncated once the user
                // agrees.
                if (!File.Exists(myDataPath + "/Chunks/" + myChunk.chunkName + ".dat")) {
                    file = File.Create(myDataPath + "/Chunks/" + myChunk.chunkName + ".dat");
                 } else {
                    // The background is hidden while the dialog is open and shown again once it
                    // closes.
                    extraBackground.SetActive(false);
                    OpenYesNoSelection("OverwriteFile", myChunk.chunkName);
                    // Polls once per frame until the dialog object is inactive, then relies on
                    // recentYesNoChoice to hold the user's answer.
                    while (yesNoSelection.activeSelf) {
                        yield return null;
                    }
                    extraBackground.SetActive(true);
                    if (recentYesNoChoice) {
                        file = File.Create(myDataPath + "/Chunks/" + myChunk.chunkName + ".dat");
                    } else {
                        refusedExtract = true;
                        doProceed = false;
                    }
                    // Waits one more frame after each prompt before moving on to the next item.
                    yield return null;
                }
                // file is non-null here on both paths that leave doProceed true, because both
                // paths have just called File.Create.
                if (doProceed) {
                    bf.Serialize(file, myChunk);
                    file.Close();
                    extractedFiles.Add(myChunk.chunkName);
                }

                file = null;
            }
        }
        extraBackground.SetActive(false);
        // Zero written files gives ExtractedNoChunks when at least one overwrite was declined;
        // otherwise it gives NoChunksToExtract, which also covers an empty list or a list that
        // holds only reserved names.
        if (extractedFiles.Count == 0) {
            if (refusedExtract) {
                OpenNotification("ExtractedNoChunks");
            } else {
                OpenNotification("NoChunksToExtract");
            }
        } else {
            string extractedFilesString = "";
            extractedFilesString += "\n";
            for (int i = 0; i < extractedFiles.Count; ++i) {
                string myFileName = extractedFiles[i];
                extractedFilesString += myFileName + ".dat";

                if (i != extractedFiles.Count - 1) {
                    extractedFilesString += ", ";
                }
            }
            OpenNotification("ExtractedChunks", extractedFilesString);
        }
    }

    public void PressedExtractLevels() {
        OpenYesNoSelection("ExtractLevelsYesNo");
    }

    /// <summary>
    /// Exports curLevelList into the flat Levels folder as levelName.dat, using the same prompt
    /// flow as the chunk export.
    /// </summary>
    public void ExtractLevels() {
        List<LevelData> myLevelList = curLevelList;
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/Levels/")) {
            Directory.CreateDirectory(applicationDataPath + "/Levels/");
        }
        if (!Directory.Exists(applicationDataPath + "/Levels/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        StartCoroutine(ExtractLevels2(myLevelList, applicationDataPath));
    }

    IEnumerator ExtractLevels2(List<LevelData> myLevelList, string myDataPath) {
        extraBackground.SetActive(true);
        yield return null;
        List<string> extractedFiles = new List<string>();
        bool refusedExtract = false;
        foreach (LevelData myLevel in myLevelList) {
            // LevelNameUsed screens out only the reserved names None and Random; every other level
            // is written or prompted for.
            if (!LevelNameUsed(myLevel.levelName)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = null;
                bool doProceed = true;
                if (!File.Exists(myDataPath + "/Levels/" + myLevel.levelName + ".dat")) {
                    file = File.Create(myDataPath + "/Levels/" + myLevel.levelName + ".dat");
                } else {
                    extraBackground.SetActive(false);
                    OpenYesNoSelection("OverwriteFile", myLevel.levelName);
                    while (yesNoSelection.activeSelf) {
                        yield return null;
                    }
                    extraBackground.SetActive(true);
                    if (recentYesNoChoice) {
                        file = File.Create(myDataPath + "/Levels/" + myLevel.levelName + ".dat");
                    } else {
                        refusedExtract = true;
                        doProceed = false;
                    }
                    yield return null;
                }
                if (doProceed) {
                    bf.Serialize(file, myLevel);
                    file.Close();
                    extractedFiles.Add(myLevel.levelName);
                }

                file = null;
            }
        }
        extraBackground.SetActive(false);
        if (extractedFiles.Count == 0) {
            if (refusedExtract) {
                OpenNotification("ExtractedNoLevels");
            } else {
                OpenNotification("NoLevelsToExtract");
            }
        } else {
            string extractedFilesString = "";
            extractedFilesString += "\n";
            for (int i = 0; i < extractedFiles.Count; ++i) {
                string myFileName = extractedFiles[i];
                extractedFilesString += myFileName + ".dat";

                if (i != extractedFiles.Count - 1) {
                    extractedFilesString += ", ";
                }
            }
            OpenNotification("ExtractedLevels", extractedFilesString);
        }
    }

    public void PressedExtractChunkPacks() {
        OpenYesNoSelection("ExtractChunkPacksYesNo");
    }

    /// <summary>
    /// Exports curChunkPackToCampaignList, one subfolder per pack, in the same layout that
    /// RefreshChunkPacks reads back.
    /// </summary>
    public void ExtractChunkPacks() {
        List<ChunkPackData> myChunkPackList = curChunkPackToCampaignList;
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/ChunkPacks/")) {
            Directory.CreateDirectory(applicationDataPath + "/ChunkPacks/");
        }
        if (!Directory.Exists(applicationDataPath + "/ChunkPacks/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        StartCoroutine(ExtractChunkPacks2(myChunkPackList, applicationDataPath));
    }

    /// <summary>
    /// Unlike the chunk and level exports, no reserved-name check is made, so every pack in the
    /// list is written or prompted for.
    /// </summary>
    IEnumerator ExtractChunkPacks2(List<ChunkPackData> myChunkPackList, string myDataPath) {
        extraBackground.SetActive(true);
        yield return null;
        List<string> extractedFiles = new List<string>();
        bool refusedExtract = false;
        foreach (ChunkPackData myChunkPack in myChunkPackList) {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;
            bool doProceed = true;
            // A missing .dat triggers creation of the pack's own folder first; for example, root
            // /P and pack Forest produce /P/ChunkPacks/Forest/Forest.dat. When the file already
            // exists, its folder exists too, so the overwrite branch needs no create.
            if (!File.Exists(myDataPath + "/ChunkPacks/" + myChunkPack.chunkPackName + "/" + myChunkPack.chunkPackName + ".dat")) {
                Directory.CreateDirectory(myDataPath + "/ChunkPacks/" + myChunkPack.chunkPackName + "/");
                file = File.Create(myDataPath + "/ChunkPacks/" + myChunkPack.chunkPackName + "/" + myChunkPack.chunkPackName + ".dat");
            } else {
                extraBackground.SetActive(false);
                OpenYesNoSelection("OverwriteFile", myChunkPack.chunkPackName);
                while (yesNoSelection.activeSelf) {
                    yield return null;
                }
                extraBackground.SetActive(true);
                if (recentYesNoChoice) {
                    file = File.Create(myDataPath + "/ChunkPacks/" + myChunkPack.chunkPackName + "/" + myChunkPack.chunkPackName + ".dat");
                } else {
                    refusedExtract = true;
                    doProceed = false;
                }
                yield return null;
            }
            if (doProceed) {
                bf.Serialize(file, myChunkPack);
                file.Close();
                extractedFiles.Add(myChunkPack.chunkPackName);
            }
            
            file = null;
        }
        extraBackground.SetActive(false);
        if (extractedFiles.Count == 0) {
            if (refusedExtract) {
                OpenNotification("ExtractedNoChunkPacks");
            } else {
                OpenNotification("NoChunkPacksToExtract");
            }
        } else {
            string extractedFilesString = "";
            extractedFilesString += "\n";
            for (int i = 0; i < extractedFiles.Count; ++i) {
                string myFileName = extractedFiles[i];
                extractedFilesString += myFileName + ".dat";

                if (i != extractedFiles.Count - 1) {
                    extractedFilesString += ", ";
                }
            }
            OpenNotification("ExtractedChunkPacks", extractedFilesString);
        }
    }

    public void PressedExtractCustomCharacters() {
        OpenYesNoSelection("ExtractCustomCharactersYesNo");
    }

    /// <summary>
    /// Collects the non-null character slots in order 1 to 4; when all four are null, the coroutine
    /// ends with NoCustomCharactersToExtract.
    /// </summary>
    public void ExtractCustomCharacters() {
        List<SaveCharacterData> myCustomCharacterList = new List<SaveCharacterData>();
        if(curCustomCharacterData != null) {
            myCustomCharacterList.Add(curCustomCharacterData);
        }
        if (curCustomCharacterData2 != null) {
            myCustomCharacterList.Add(curCustomCharacterData2);
        }
        if (curCustomCharacterData3 != null) {
            myCustomCharacterList.Add(curCustomCharacterData3);
        }
        if (curCustomCharacterData4 != null) {
            myCustomCharacterList.Add(curCustomCharacterData4);
        }
        string applicationDataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP) {
            applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!Directory.Exists(applicationDataPath + "/CloudData/Characters/")) {
            Directory.CreateDirectory(applicationDataPath + "/CloudData/Characters/");
        }
        if (!Directory.Exists(applicationDataPath + "/CloudData/Characters/")) {
            Debug.LogError("Could not create directory");
            return;
        }
        StartCoroutine(ExtractCustomCharacters2(myCustomCharacterList, applicationDataPath));
    }

    /// <summary>
    /// Writes each character to CloudData/Characters/Name/Name.dat, the path that
    /// RefreshCustomCharacters reads from. Two slots holding the same characterName reach the same
    /// path, so the second one hits the overwrite prompt.
    /// </summary>
    IEnumerator ExtractCustomCharacters2(List<SaveCharacterData> myCustomCharacterList, string myDataPath) {
        extraBackground.SetActive(true);
        yield return null;
        List<string> extractedFiles = new List<string>();
        bool refusedExtract = false;
        foreach (SaveCharacterData myCustomCharacter in myCustomCharacterList) {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;
            bool doProceed = true;
            if (!File.Exists(myDataPath + "/CloudData/Characters/" + myCustomCharacter.characterName + "/" + myCustomCharacter.characterName + ".dat")) {
                Directory.CreateDirectory(myDataPath + "/CloudData/Characters/" + myCustomCharacter.characterName + "/");
                file = File.Create(myDataPath + "/CloudData/Characters/" + myCustomCharacter.characterName + "/" + myCustomCharacter.characterName + ".dat");
            } else {
                extraBackground.SetActive(false);
                OpenYesNoSelection("OverwriteFile", myCustomCharacter.characterName);
                while (yesNoSelection.activeSelf) {
                    yield return null;
                }
                extraBackground.SetActive(true);
                if (recentYesNoChoice) {
                    file = File.Create(myDataPath + "/CloudData/Characters/" + myCustomCharacter.characterName + "/" + myCustomCharacter.characterName + ".dat");
                } else {
                    refusedExtract = true;
                    doProceed = false;
                }
                yield return null;
            }
            if (doProceed) {
                bf.Serialize(file, myCustomCharacter);
                file.Close();
                extractedFiles.Add(myCustomCharacter.characterName);
            }

            file = null;
        }
        extraBackground.SetActive(false);
        if (extractedFiles.Count == 0) {
            if (refusedExtract) {
                OpenNotification("ExtractedNoCustomCharacters");
            } else {
                OpenNotification("NoCustomCharactersToExtract");
            }
        } else {
            string extractedFilesString = "";
            extractedFilesString += "\n";
            for (int i = 0; i < extractedFiles.Count; ++i) {
                string myFileName = extractedFiles[i];
                extractedFilesString += myFileName + ".dat";

                if (i != extractedFiles.Count - 1) {
                    extractedFilesString += ", ";
                }
            }
            OpenNotification("ExtractedCustomCharacters", extractedFilesString);
        }
    }

    /// <summary>
    /// Reports whether a name belongs to either built-in chunk list, chunkListBasic or
    /// chunkListBasic2; ExtractChunks2 skips such chunks so the built-in names are not written out.
    /// The check compares names exactly, is case-sensitive, and makes a linear pass over both
    /// lists.
    /// </summary>
    public bool ChunkNameUsed(string myChunkName) {
        for (int i = 0; i < chunkLoadBasic.chunkListBasic.Count; i++) {
            if (chunkLoadBasic.chunkListBasic[i].chunkName == myChunkName) {
                return true;
            }
        }
        for (int i = 0; i < chunkLoadBasic.chunkListBasic2.Count; i++) {
            if (chunkLoadBasic.chunkListBasic2[i].chunkName == myChunkName) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only for the two reserved entries None and Random, which stand for level slots
    /// that are not real levels.
    /// </summary>
    public bool LevelNameUsed(string myLevelName) {
        if(myLevelName == "None" || myLevelName == "Random") {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Controls which types BinaryFormatter may create while deserializing the refresh files; any
    /// type that fails to resolve or is not allowed throws SerializationException, which the
    /// callers catch and log.
    /// </summary>
    public class SaveDataBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            // Resolves the type from its assembly-qualified name; a null result means the type
            // could not be found, and it is rejected the same way as a type that is not allowed.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type)) {
                throw new SerializationException("Unexpected type in data: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Allows types from this game's own assembly, primitives, enums, string, decimal, DateTime
        /// and Steamworks.PublishedFileId_t, plus arrays and generics built only from those.
        /// </summary>
        private static bool IsAllowed(Type type) {
            if (type.IsArray) {
                // Arrays are judged by their element type, so int[][] is allowed by way of int[]
                // and then int.
                return IsAllowed(type.GetElementType());
            }
            if (type.Assembly == typeof(LevelEditor).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Steamworks.PublishedFileId_t)) {
                return true;
            }
            // Generics count only when they come from the same assembly as object, are not
            // delegates, sit in System or System.Collections.Generic, and have every type argument
            // allowed in turn. For example, List<int> passes, and Dictionary<string, T> passes
            // only when T does.
            if (type.IsGenericType && type.Assembly == typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type) && (type.Namespace == "System" || type.Namespace == "System.Collections.Generic")) {
                foreach (Type arg in type.GetGenericArguments()) {
                    if (!IsAllowed(arg)) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
