/*
 * Handles a click on a button in the level editor's scrolling load menu, choosing what to do from
 * scrollingMenuType, the string that says which list the menu is showing. Most branches copy the
 * button's scrollingButtonType, or a numeric code mapped from it, into an editor input field,
 * relabel that field through SetNameText, and close the menu with DeactivateLoadMenu. Multi-select
 * lists instead toggle the button's highlight, store it in buttonsDataLoad at the button's index,
 * and add or remove an entry in a current list. Chunk and campaign branches pull data from
 * chunkLoadBasic, from disk or from other loaders, and every click that is not a separator ends
 * with a refresh of the scroller's visible cells.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Handles one scrolling-menu click. myButtonHelper carries the clicked button's type string,
    /// its index into buttonsDataLoad (scrollingButtonNum), its highlight state and, for chunk
    /// lists, its ChunkData. scrollingMenuType must be set before the click, because it alone picks
    /// the branch. A value that matches no case changes nothing except the final refresh.
    /// </summary>
    public void PressedScrollingMenuButton(ButtonHelper myButtonHelper)
    {
        // Any button whose type contains five dashes is a separator row. The early return leaves
        // all state unchanged and also skips the scroller refresh at the end.
        if (myButtonHelper.scrollingButtonType.Contains("-----"))
        {
            return;
        }
        switch (this.scrollingMenuType)
        {
            // File and prefab entries both go to PressedChunkButton, so these two lists share one
            // handler.
            case "LoadFile":
                this.PressedChunkButton(myButtonHelper);
                break;
            case "LoadPrefab":
                this.PressedChunkButton(myButtonHelper);
                break;
            case "LoadObject":
                // Picking an object resets its extra values first: extraVarObject goes back to 0
                // and string slots 2 and 3 are cleared. The first string slot is cleared for every
                // object except Sign, so its previous value survives when Sign is chosen. The
                // blocks below then show only the fields the chosen object uses.
                this.tileNameObject.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameObject, myButtonHelper.scrollingButtonType, "Object");
                this.extraVarObject.text = "0";
                if (myButtonHelper.scrollingButtonType != "Sign")
                {
                    this.extraVarStringObject.text = "";
                }
                this.extraVarString2Object.text = "";
                this.extraVarString3Object.text = "";
                // Door, FlameGrate, LaserEmitter and Elevator use a numeric variant in
                // extraVarObject, which the LoadExtraVars branches further down fill in. These
                // objects use none of the string slots.
                if (myButtonHelper.scrollingButtonType == "Door" || myButtonHelper.scrollingButtonType == "FlameGrate" || myButtonHelper.scrollingButtonType == "LaserEmitter" || myButtonHelper.scrollingButtonType == "Elevator")
                {
                    this.extraVarObject.gameObject.SetActive(true);
                    this.SetNameText(this.extraVarObject, this.extraVarObject.text, "Interface");
                    this.extraVarStringObject.gameObject.SetActive(false);
                    this.extraVarString2Object.gameObject.SetActive(false);
                    this.extraVarString3Object.gameObject.SetActive(false);
                }
                else if (myButtonHelper.scrollingButtonType == "ChestBasic" || myButtonHelper.scrollingButtonType == "Safe")
                {
                    // ChestBasic and Safe use all three string slots as item names, which is why
                    // each slot gets the Item label category. They have no numeric variant.
                    this.extraVarObject.gameObject.SetActive(false);
                    this.extraVarStringObject.gameObject.SetActive(true);
                    this.SetNameText(this.extraVarStringObject, this.extraVarStringObject.text, "Item");
                    this.extraVarString2Object.gameObject.SetActive(true);
                    this.SetNameText(this.extraVarString2Object, this.extraVarString2Object.text, "Item");
                    this.extraVarString3Object.gameObject.SetActive(true);
                    this.SetNameText(this.extraVarString3Object, this.extraVarString3Object.text, "Item");
                }
                else if (myButtonHelper.scrollingButtonType == "Sign")
                {
                    // Sign uses only the first string slot, labelled as interface text.
                    this.extraVarObject.gameObject.SetActive(false);
                    this.extraVarStringObject.gameObject.SetActive(true);
                    this.SetNameText(this.extraVarStringObject, this.extraVarStringObject.text, "Interface");
                    this.extraVarString2Object.gameObject.SetActive(false);
                    this.extraVarString3Object.gameObject.SetActive(false);
                }
                else
                {
                    // Any other object hides all four extra fields. Their text was already reset
                    // above, so hidden fields carry no stale values.
                    this.extraVarObject.gameObject.SetActive(false);
                    this.extraVarStringObject.gameObject.SetActive(false);
                    this.extraVarString2Object.gameObject.SetActive(false);
                    this.extraVarString3Object.gameObject.SetActive(false);
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadAgent":
                // The agent, item, wall, floor, light and goal pickers below all follow one
                // pattern. Each copies the raw label into its name field, sets the label category
                // and closes the menu.
                this.tileNameAgent.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameAgent, myButtonHelper.scrollingButtonType, "Agent");
                this.DeactivateLoadMenu();
                break;
            case "LoadItem":
                this.tileNameItem.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameItem, myButtonHelper.scrollingButtonType, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadWall":
                this.tileNameWall.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameWall, myButtonHelper.scrollingButtonType, "Object");
                this.DeactivateLoadMenu();
                break;
            case "LoadFloor":
                this.tileNameFloor.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameFloor, myButtonHelper.scrollingButtonType, "Object");
                this.DeactivateLoadMenu();
                // Only ConveyorBelt floors show the direction field, and it starts blank. For any
                // other floor the field is hidden, but its text is left as it was.
                if (myButtonHelper.scrollingButtonType == "ConveyorBelt")
                {
                    this.directionFloor.gameObject.SetActive(true);
                    this.directionFloor.text = "";
                    this.SetNameText(this.directionFloor, this.directionFloor.text, "Interface");
                }
                else
                {
                    this.directionFloor.gameObject.SetActive(false);
                }
                break;
            case "LoadLight":
                this.tileNameLight.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameLight, myButtonHelper.scrollingButtonType, "Object");
                this.DeactivateLoadMenu();
                break;
            case "LoadGoal":
                // The goal picker writes into the agent's default goal field rather than a tile
                // name field.
                this.defaultGoalAgent.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.defaultGoalAgent, myButtonHelper.scrollingButtonType, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadDirection":
                // One direction picker serves three editors, and currentInterface decides which
                // field gets the result. Any value other than Objects or Floors sends the result
                // to the agent direction field.
                if (this.currentInterface == "Objects")
                {
                    switch (myButtonHelper.scrollingButtonType)
                    {
                        // Compass names are shortened to one letter, so East stores E. Both an
                        // empty type and None store the word None. Any unlisted type, such as
                        // NorthEast, stores an empty string.
                        case "North":
                            this.directionObject.text = "N";
                            break;
                        case "South":
                            this.directionObject.text = "S";
                            break;
                        case "East":
                            this.directionObject.text = "E";
                            break;
                        case "West":
                            this.directionObject.text = "W";
                            break;
                        case "":
                            this.directionObject.text = "None";
                            break;
                        case "None":
                            this.directionObject.text = "None";
                            break;
                        default:
                            this.directionObject.text = "";
                            break;
                    }
                    this.SetNameText(this.directionObject, this.directionObject.text, "Interface");
                    this.DeactivateLoadMenu();
                }
                else if (this.currentInterface == "Floors")
                {
                    // Same mapping as the object branch, written to the floor direction field.
                    switch (myButtonHelper.scrollingButtonType)
                    {
                        case "North":
                            this.directionFloor.text = "N";
                            break;
                        case "South":
                            this.directionFloor.text = "S";
                            break;
                        case "East":
                            this.directionFloor.text = "E";
                            break;
                        case "West":
                            this.directionFloor.text = "W";
                            break;
                        case "":
                            this.directionFloor.text = "None";
                            break;
                        case "None":
                            this.directionFloor.text = "None";
                            break;
                        default:
                            this.directionFloor.text = "";
                            break;
                    }
                    this.SetNameText(this.directionFloor, this.directionFloor.text, "Interface");
                    this.DeactivateLoadMenu();
                }
                else
                {
                    // Same mapping again, written to the agent direction field. This branch also
                    // runs for any currentInterface that is neither Objects nor Floors.
                    switch (myButtonHelper.scrollingButtonType)
                    {
                        case "North":
                            this.directionAgent.text = "N";
                            break;
                        case "South":
                            this.directionAgent.text = "S";
                            break;
                        case "East":
                            this.directionAgent.text = "E";
                            break;
                        case "West":
                            this.directionAgent.text = "W";
                            break;
                        case "":
                            this.directionAgent.text = "None";
                            break;
                        case "None":
                            this.directionAgent.text = "None";
                            break;
                        default:
                            this.directionAgent.text = "";
                            break;
                    }
                    this.SetNameText(this.directionAgent, this.directionAgent.text, "Interface");
                    this.DeactivateLoadMenu();
                }
                break;
            case "LoadExtraVarsDoor":
                // Each door variant becomes a numeric code stored as text in extraVarObject. The
                // codes do not follow label order (LockedNormal is 8, LockedSteel is 7), and no
                // label here produces 6. An unknown label falls back to 0, the same as Normal.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "Normal":
                        this.extraVarObject.text = "0";
                        break;
                    case "LockedMaterialRandom":
                        this.extraVarObject.text = "1";
                        break;
                    case "LockedNormal":
                        this.extraVarObject.text = "8";
                        break;
                    case "LockedSteel":
                        this.extraVarObject.text = "7";
                        break;
                    case "DoorNoEntry":
                        this.extraVarObject.text = "2";
                        break;
                    case "LockDetonatorNoRandom":
                        this.extraVarObject.text = "3";
                        break;
                    case "DetonatorRandom":
                        this.extraVarObject.text = "4";
                        break;
                    case "LockDetonator":
                        this.extraVarObject.text = "5";
                        break;
                    case "Arena":
                        this.extraVarObject.text = "9";
                        break;
                    case "PanicRoom":
                        this.extraVarObject.text = "10";
                        break;
                    default:
                        this.extraVarObject.text = "0";
                        break;
                }
                this.SetNameText(this.extraVarObject, this.extraVarObject.text, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsFlameGrate":
                // Intermittent and unknown labels both give 0; only Constant gives 1.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "Intermittent":
                        this.extraVarObject.text = "0";
                        break;
                    case "Constant":
                        this.extraVarObject.text = "1";
                        break;
                    default:
                        this.extraVarObject.text = "0";
                        break;
                }
                this.SetNameText(this.extraVarObject, this.extraVarObject.text, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsLaserEmitter":
                // The four laser variants map to 0 through 3 in the order listed. An unknown label
                // gives 0.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "Normal":
                        this.extraVarObject.text = "0";
                        break;
                    case "WeaponDetector":
                        this.extraVarObject.text = "1";
                        break;
                    case "Explosive":
                        this.extraVarObject.text = "2";
                        break;
                    case "Alarm":
                        this.extraVarObject.text = "3";
                        break;
                    default:
                        this.extraVarObject.text = "0";
                        break;
                }
                this.SetNameText(this.extraVarObject, this.extraVarObject.text, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsElevator":
                // LevelStart and unknown labels give 0; LevelEnd gives 1.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "LevelStart":
                        this.extraVarObject.text = "0";
                        break;
                    case "LevelEnd":
                        this.extraVarObject.text = "1";
                        break;
                    default:
                        this.extraVarObject.text = "0";
                        break;
                }
                this.SetNameText(this.extraVarObject, this.extraVarObject.text, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsStringChest":
                // A None pick is stored as an empty string and any other label as the item name
                // itself. The next two branches do the same for chest slots 2 and 3.
                string chestItem = myButtonHelper.scrollingButtonType;
                if (chestItem == "None")
                {
                    chestItem = "";
                }
                this.extraVarStringObject.text = chestItem;
                this.SetNameText(this.extraVarStringObject, this.extraVarStringObject.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsString2Chest":
                string chestItem2 = myButtonHelper.scrollingButtonType;
                if (chestItem2 == "None")
                {
                    chestItem2 = "";
                }
                this.extraVarString2Object.text = chestItem2;
                this.SetNameText(this.extraVarString2Object, this.extraVarString2Object.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsString3Chest":
                string chestItem3 = myButtonHelper.scrollingButtonType;
                if (chestItem3 == "None")
                {
                    chestItem3 = "";
                }
                this.extraVarString3Object.text = chestItem3;
                this.SetNameText(this.extraVarString3Object, this.extraVarString3Object.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsStringAgentItems":
                // In agent item slots, the Randomized entry is stored as an empty string and any
                // other label as the item name. The branches for slots 2 and 3 repeat this with
                // their own fields.
                string agentItem = myButtonHelper.scrollingButtonType;
                if (agentItem == "Randomized")
                {
                    agentItem = "";
                }
                this.extraVarStringAgent.text = agentItem;
                this.SetNameText(this.extraVarStringAgent, this.extraVarStringAgent.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsStringAgentItems2":
                string agentItem2 = myButtonHelper.scrollingButtonType;
                if (agentItem2 == "Randomized")
                {
                    agentItem2 = "";
                }
                this.extraVarString2Agent.text = agentItem2;
                this.SetNameText(this.extraVarString2Agent, this.extraVarString2Agent.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadExtraVarsStringAgentItems3":
                string agentItem3 = myButtonHelper.scrollingButtonType;
                if (agentItem3 == "Randomized")
                {
                    agentItem3 = "";
                }
                this.extraVarString3Agent.text = agentItem3;
                this.SetNameText(this.extraVarString3Agent, this.extraVarString3Agent.text, "Item");
                this.DeactivateLoadMenu();
                break;
            case "LoadProtectsProperty":
                // None and unknown labels give 0, Hostile gives 1 and Annoyed gives 2, stored as
                // text.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "None":
                        this.protectsPropertyAgent.text = "0";
                        break;
                    case "Hostile":
                        this.protectsPropertyAgent.text = "1";
                        break;
                    case "Annoyed":
                        this.protectsPropertyAgent.text = "2";
                        break;
                    default:
                        this.protectsPropertyAgent.text = "0";
                        break;
                }
                this.SetNameText(this.protectsPropertyAgent, this.protectsPropertyAgent.text, "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadChunksPrefab":
                // The field keeps the raw chunk name, but its label is set from the button's
                // displayed text, which can differ from scrollingButtonType.
                this.tileNameChunk.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameChunk, myButtonHelper.myText.text, "Interface");
                // Merges chunkLoadBasic's three lists into one, in the order basic, basic2, temp.
                // A name found in an earlier list therefore wins over the same name in a later
                // one.
                List<ChunkData> allChunks = new List<ChunkData>();
                foreach (ChunkData chunk in this.chunkLoadBasic.chunkListBasic)
                {
                    allChunks.Add(chunk);
                }
                foreach (ChunkData chunk in this.chunkLoadBasic.chunkListBasic2)
                {
                    allChunks.Add(chunk);
                }
                foreach (ChunkData chunk in this.chunkLoadBasic.chunkListBasicTemp)
                {
                    allChunks.Add(chunk);
                }
                // The built-in Empty and Randomized entries set the shape mode directly: the 11
                // pair gives 0, 12 gives 5 and 22 gives 6. They clear loadedChunkData and hide the
                // preview, since no chunk data exists for them.
                if (this.tileNameChunk.text == "Empty11" || this.tileNameChunk.text == "Randomized11")
                {
                    this.chunkShapelevelMode = 0;
                    this.loadedChunkData = null;
                    this.chunkPreviewImageEditor.gameObject.SetActive(false);
                }
                else if (this.tileNameChunk.text == "Empty12" || this.tileNameChunk.text == "Randomized12")
                {
                    this.chunkShapelevelMode = 5;
                    this.loadedChunkData = null;
                    this.chunkPreviewImageEditor.gameObject.SetActive(false);
                }
                else if (this.tileNameChunk.text == "Empty22" || this.tileNameChunk.text == "Randomized22")
                {
                    this.chunkShapelevelMode = 6;
                    this.loadedChunkData = null;
                    this.chunkPreviewImageEditor.gameObject.SetActive(false);
                }
                else
                {
                    // Linear search by chunk name. The first match sets the shape mode and
                    // loadedChunkData, and fills the preview window only when levelMode is set. If
                    // nothing matches, chunkShapelevelMode and loadedChunkData keep their previous
                    // values, but the preview image is still shown.
                    for (int i = 0; i < allChunks.Count; i++)
                    {
                        if (allChunks[i].chunkName == myButtonHelper.scrollingButtonType)
                        {
                            this.chunkShapelevelMode = allChunks[i].shape;
                            this.loadedChunkData = allChunks[i];
                            if (this.levelMode)
                            {
                                this.FillChunkPreviewWindow(allChunks[i], true);
                            }
                            break;
                        }
                    }
                    this.chunkPreviewImageEditor.gameObject.SetActive(true);
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadChunksFile":
                this.tileNameChunk.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.tileNameChunk, myButtonHelper.myText.text, "Interface");
                // Chunk files are looked up as dataPath/Chunks/name.dat. The base is Unity's
                // persistentDataPath unless the game is set to use My Documents on a build that is
                // not mac, linux or UWP. In that case the base is the Documents folder plus
                // gc.dataFolder.
                string dataPath = Application.persistentDataPath;
                if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
                {
                    dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
                }
                // If the file is missing, the path is retried with underscores turned into spaces.
                // If that also fails, spaces are turned back into underscores. When neither form
                // exists, the branch only closes the menu and leaves loadedChunkData and the shape
                // mode unchanged.
                if (!File.Exists(string.Concat(new string[]
                {
                    dataPath,
                    "/Chunks/",
                    myButtonHelper.scrollingButtonType,
                    ".dat"
                })))
                {
                    dataPath = dataPath.Replace("_", " ");
                    if (!File.Exists(string.Concat(new string[]
                    {
                        dataPath,
                        "/Chunks/",
                        myButtonHelper.scrollingButtonType,
                        ".dat"
                    })))
                    {
                        dataPath = dataPath.Replace(" ", "_");
                    }
                }
                if (File.Exists(string.Concat(new string[]
                {
                    dataPath,
                    "/Chunks/",
                    myButtonHelper.scrollingButtonType,
                    ".dat"
                })))
                {
                    ChunkData fileChunkData = null;
                    // The stream is deserialized with SaveDataBinder as the formatter's binder and
                    // cast to ChunkData; the cast throws if the file holds another type. Shape and
                    // data are taken from the result, and the preview is filled only in levelMode.
                    // The stream is closed afterwards.
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream fileStream = File.Open(string.Concat(new string[]
                    {
                        dataPath,
                        "/Chunks/",
                        myButtonHelper.scrollingButtonType,
                        ".dat"
                    }), FileMode.Open);
                    fileChunkData = (ChunkData)binaryFormatter.Deserialize(fileStream);
                    this.chunkShapelevelMode = fileChunkData.shape;
                    this.loadedChunkData = fileChunkData;
                    if (this.levelMode)
                    {
                        this.FillChunkPreviewWindow(fileChunkData, true);
                    }
                    fileStream.Close();
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadLevels":
                // Loading levels, campaigns and chunk packs, local or downloaded, is not done
                // here. The button is passed to OpenYesNoSelection, with the menu type as its key.
                this.OpenYesNoSelection("LoadLevels", myButtonHelper);
                break;
            case "LoadCampaignStack":
                // Picking a campaign stack slot switches the menu to the level list and stores the
                // slot index in curStackNum for the LoadLevelListCampaign branch. Both values are
                // set before OpenLoadLevel runs.
                this.scrollingMenuType = "LoadLevelListCampaign";
                this.curStackNum = myButtonHelper.scrollingButtonNum;
                this.OpenLoadLevel();
                break;
            case "LoadLevelListCampaign":
                // When a slot is cleared, or changed from one named level to another, the old
                // level's LevelData is dropped from curLevelList. This happens only if no other
                // slot uses that name. For example, with names [A, B, A], changing slot 0 from A
                // to C counts A twice, so A's data stays for slot 2.
                if (myButtonHelper.scrollingButtonType == "None" || (myButtonHelper.scrollingButtonType != this.curLevelNameList[this.curStackNum] && this.curLevelNameList[this.curStackNum] != "None"))
                {
                    int levelNameCount = 0;
                    foreach (string levelName in this.curLevelNameList)
                    {
                        if (levelName == this.curLevelNameList[this.curStackNum])
                        {
                            levelNameCount++;
                        }
                    }
                    if (levelNameCount <= 1)
                    {
                        // Only the first LevelData with the old name is removed. The break is
                        // required because the list is modified inside its own foreach.
                        foreach (LevelData levelData in this.curLevelList)
                        {
                            if (levelData.levelName == this.curLevelNameList[this.curStackNum])
                            {
                                this.curLevelList.Remove(levelData);
                                break;
                            }
                        }
                    }
                }
                // Real level picks are loaded from file and passed by name to LoadLevelData. None
                // and Random are stored only as names in the slot.
                if (myButtonHelper.scrollingButtonType != "None" && myButtonHelper.scrollingButtonType != "Random")
                {
                    LevelData loadedLevel = this.LoadFileLevel(myButtonHelper.scrollingButtonType);
                    this.LoadLevelData(loadedLevel.levelName, true);
                }
                // The slot takes the new name, and the menu goes back to the stack view, which
                // CreateCampaignStack rebuilds from curLevelNameList.
                this.curLevelNameList[this.curStackNum] = myButtonHelper.scrollingButtonType;
                this.scrollingMenuType = "LoadCampaignStack";
                this.CreateCampaignStack();
                break;
            case "LoadCampaigns":
                this.OpenYesNoSelection("LoadCampaigns", myButtonHelper);
                break;
            case "LoadCampaignDownloads":
                this.OpenYesNoSelection("LoadCampaignDownloads", myButtonHelper);
                break;
            case "LoadChunkPacks":
                this.OpenYesNoSelection("LoadChunkPacks", myButtonHelper);
                break;
            case "LoadChunkPackDownloads":
                this.OpenYesNoSelection("LoadChunkPackDownloads", myButtonHelper);
                break;
            case "LoadChunkPacksToCampaign":
                // Chunk pack selection is a toggle. The first click highlights the button, loads
                // the pack through menuGUI and LoadChunkPack, and records the highlight in
                // buttonsDataLoad at the button's index as well as on the button. A second click
                // restores the normal sprite and removes the first entry in
                // curChunkPackToCampaignList with that pack name.
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    ChunkPackData chunkPackData = this.gc.menuGUI.LoadFileChunkPack(myButtonHelper.scrollingButtonType, false);
                    this.LoadChunkPack(chunkPackData.chunkPackName, true);
                    ButtonData packButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    packButtonData.scrollingHighlighted = true;
                    packButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    int j = 0;
                    while (j < this.curChunkPackToCampaignList.Count)
                    {
                        if (this.curChunkPackToCampaignList[j].chunkPackName == myButtonHelper.scrollingButtonType)
                        {
                            this.curChunkPackToCampaignList.Remove(this.curChunkPackToCampaignList[j]);
                            break;
                        }
                        j++;
                    }
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                }
                break;
            case "LoadChunkPackChunks":
                // Chunk toggles add the button's ChunkData to curChunkPackList when selected.
                // Deselecting removes the first entry with the same chunkName, then also calls
                // Remove with the button's own ChunkData object.
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    this.curChunkPackList.Add(myButtonHelper.chunkData);
                    ButtonData chunkButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    chunkButtonData.scrollingHighlighted = true;
                    chunkButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    int k = 0;
                    while (k < this.curChunkPackList.Count)
                    {
                        if (this.curChunkPackList[k].chunkName == myButtonHelper.chunkData.chunkName)
                        {
                            this.curChunkPackList.Remove(this.curChunkPackList[k]);
                            break;
                        }
                        k++;
                    }
                    this.curChunkPackList.Remove(myButtonHelper.chunkData);
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                }
                break;
            case "LoadLevelFeatures":
                // Feature toggles add or remove the type name in curLevelFeatures. Adding does not
                // check for an existing entry, and Remove drops only the first match.
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    this.curLevelFeatures.Add(myButtonHelper.scrollingButtonType);
                    ButtonData featureButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    featureButtonData.scrollingHighlighted = true;
                    featureButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    this.curLevelFeatures.Remove(myButtonHelper.scrollingButtonType);
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                }
                break;
            case "LoadLevelThemes":
                // Themes map to 0 through 5 in the order listed. Unlike the other mappings, an
                // unknown label leaves curLevelTheme as it was instead of resetting it to 0. The
                // chunk variant below uses the same table.
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "Slums":
                        this.curLevelTheme = 0;
                        break;
                    case "Industrial":
                        this.curLevelTheme = 1;
                        break;
                    case "Park":
                        this.curLevelTheme = 2;
                        break;
                    case "Downtown":
                        this.curLevelTheme = 3;
                        break;
                    case "Uptown":
                        this.curLevelTheme = 4;
                        break;
                    case "MayorVillage":
                        this.curLevelTheme = 5;
                        break;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadLevelThemesChunk":
                switch (myButtonHelper.scrollingButtonType)
                {
                    case "Slums":
                        this.curLevelTheme = 0;
                        break;
                    case "Industrial":
                        this.curLevelTheme = 1;
                        break;
                    case "Park":
                        this.curLevelTheme = 2;
                        break;
                    case "Downtown":
                        this.curLevelTheme = 3;
                        break;
                    case "Uptown":
                        this.curLevelTheme = 4;
                        break;
                    case "MayorVillage":
                        this.curLevelTheme = 5;
                        break;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadDisasters":
                // The disaster is stored as its raw label name.
                this.curLevelDisaster = myButtonHelper.scrollingButtonType;
                this.DeactivateLoadMenu();
                break;
            case "LoadMusic":
                // Music behaves as a toggle on one entry. Selecting stores the name in
                // curLevelMusic, closes the menu and rebuilds the list with CreateMusicList.
                // Clicking the highlighted entry again sets the music to None, stops playback
                // through the audio handler and leaves the menu open.
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    ButtonData musicButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    musicButtonData.scrollingHighlighted = true;
                    musicButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                    this.curLevelMusic = myButtonHelper.scrollingButtonType;
                    this.DeactivateLoadMenu();
                    this.CreateMusicList();
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                    this.curLevelMusic = "None";
                    this.gc.audioHandler.MusicStop();
                }
                break;
            case "LoadDifficulty":
                // A label such as Difficulty3 becomes 3: the word is stripped and the rest is
                // parsed. int.Parse throws if anything non-numeric remains. A label without the
                // word gives 0.
                if (myButtonHelper.scrollingButtonType.Contains("Difficulty"))
                {
                    string difficultyNumber = myButtonHelper.scrollingButtonType.Replace("Difficulty", "");
                    this.curLevelDifficulty = int.Parse(difficultyNumber);
                }
                else
                {
                    this.curLevelDifficulty = 0;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadRandomizeLevelContent":
                // Only the YesButton type counts as yes; any other label stores false.
                // LoadRandomizeQuests and LoadUseOnlyChunkPacks below follow the same rule.
                if (myButtonHelper.scrollingButtonType == "YesButton")
                {
                    this.curRandomizeLevelContent = true;
                }
                else
                {
                    this.curRandomizeLevelContent = false;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadRandomizeQuests":
                if (myButtonHelper.scrollingButtonType == "YesButton")
                {
                    this.curRandomizeQuests = true;
                }
                else
                {
                    this.curRandomizeQuests = false;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadAllowTeleport":
                // This flag holds the opposite of the answer. YesButton sets curAllowTeleport to
                // false, and any other label sets it to true.
                if (myButtonHelper.scrollingButtonType == "YesButton")
                {
                    this.curAllowTeleport = false;
                }
                else
                {
                    this.curAllowTeleport = true;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadUseOnlyChunkPacks":
                if (myButtonHelper.scrollingButtonType == "YesButton")
                {
                    this.curUseOnlyChunkPacks = true;
                }
                else
                {
                    this.curUseOnlyChunkPacks = false;
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadMutatorsLevel":
                // Mutator toggles work like the feature toggles, adding or removing the name in
                // curLevelMutators. The campaign branch below does the same with
                // curCampaignMutatorList.
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    this.curLevelMutators.Add(myButtonHelper.scrollingButtonType);
                    ButtonData levelMutatorButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    levelMutatorButtonData.scrollingHighlighted = true;
                    levelMutatorButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    this.curLevelMutators.Remove(myButtonHelper.scrollingButtonType);
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                }
                break;
            case "LoadMutatorsCampaign":
                if (!myButtonHelper.scrollingHighlighted)
                {
                    myButtonHelper.scrollingHighlighted = true;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButtonSelected
                    };
                    this.curCampaignMutatorList.Add(myButtonHelper.scrollingButtonType);
                    ButtonData campaignMutatorButtonData = this.buttonsDataLoad[myButtonHelper.scrollingButtonNum];
                    campaignMutatorButtonData.scrollingHighlighted = true;
                    campaignMutatorButtonData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
                }
                else
                {
                    myButtonHelper.scrollingHighlighted = false;
                    myButtonHelper.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButtonHelper.solidObjectButton
                    };
                    this.curCampaignMutatorList.Remove(myButtonHelper.scrollingButtonType);
                    this.buttonsDataLoad[myButtonHelper.scrollingButtonNum].scrollingHighlighted = false;
                }
                break;
            case "LoadCharactersCampaign":
                // Stores the chosen character name and sets curCustomCharacterData to the matching
                // entry in customCharacterList. The data is reset to null first, so a name with no
                // custom entry does not keep an earlier pick. The loop has no break, so with
                // duplicate names the last match wins. Slots 2 to 4 and the testing character
                // repeat this with their own fields.
                this.curCampaignCharacter = myButtonHelper.scrollingButtonType;
                this.curCustomCharacterData = null;
                for (int i = 0; i < this.customCharacterList.Count; i++)
                {
                    if (this.customCharacterList[i].characterName == this.curCampaignCharacter)
                    {
                        this.curCustomCharacterData = this.customCharacterList[i];
                    }
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadCharactersCampaign2":
                this.curCampaignCharacter2 = myButtonHelper.scrollingButtonType;
                this.curCustomCharacterData2 = null;
                for (int i = 0; i < this.customCharacterList.Count; i++)
                {
                    if (this.customCharacterList[i].characterName == this.curCampaignCharacter2)
                    {
                        this.curCustomCharacterData2 = this.customCharacterList[i];
                    }
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadCharactersCampaign3":
                this.curCampaignCharacter3 = myButtonHelper.scrollingButtonType;
                this.curCustomCharacterData3 = null;
                for (int i = 0; i < this.customCharacterList.Count; i++)
                {
                    if (this.customCharacterList[i].characterName == this.curCampaignCharacter3)
                    {
                        this.curCustomCharacterData3 = this.customCharacterList[i];
                    }
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadCharactersCampaign4":
                this.curCampaignCharacter4 = myButtonHelper.scrollingButtonType;
                this.curCustomCharacterData4 = null;
                for (int i = 0; i < this.customCharacterList.Count; i++)
                {
                    if (this.customCharacterList[i].characterName == this.curCampaignCharacter4)
                    {
                        this.curCustomCharacterData4 = this.customCharacterList[i];
                    }
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadCharactersTesting":
                this.testingCharacter = myButtonHelper.scrollingButtonType;
                this.testingCustomCharacterData = null;
                for (int i = 0; i < this.customCharacterList.Count; i++)
                {
                    if (this.customCharacterList[i].characterName == this.testingCharacter)
                    {
                        this.testingCustomCharacterData = this.customCharacterList[i];
                    }
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadChunkDescription":
                this.chunkDescriptionField.text = myButtonHelper.scrollingButtonType;
                // The field always receives the raw type. A None pick is labelled as interface
                // text; any other description is labelled as an object name.
                if (myButtonHelper.scrollingButtonType == "None")
                {
                    this.SetNameText(this.chunkDescriptionField, myButtonHelper.scrollingButtonType, "Interface");
                }
                else
                {
                    this.SetNameText(this.chunkDescriptionField, myButtonHelper.scrollingButtonType, "Object");
                }
                this.DeactivateLoadMenu();
                break;
            case "LoadChunkSpecialType":
                // None gives 0. A label such as ChunkType2 becomes 2 once the prefix is stripped,
                // and int.Parse throws if the rest is not a number. The result goes into
                // chunkShape, which is a separate field from the chunkShapelevelMode set by chunk
                // loading above.
                int chunkType = 0;
                if (myButtonHelper.scrollingButtonType != "None")
                {
                    chunkType = int.Parse(myButtonHelper.scrollingButtonType.Replace("ChunkType", ""));
                }
                this.chunkShape = chunkType;
                this.chunkSpecialTypeField.text = this.chunkShape.ToString();
                this.SetNameText(this.chunkSpecialTypeField, this.chunkShape.ToString(), "Interface");
                this.DeactivateLoadMenu();
                break;
            case "LoadQuests":
                // The quest label is copied unchanged into the specific quest field.
                this.specificQuestChunk.text = myButtonHelper.scrollingButtonType;
                this.SetNameText(this.specificQuestChunk, myButtonHelper.scrollingButtonType, "Interface");
                this.DeactivateLoadMenu();
                break;
        }
        // Runs after every branch, including menu types that match no case. It redraws the visible
        // cells so highlight changes stored in buttonsDataLoad show up.
        this.scrollerControllerLoad.myScroller.RefreshActiveCellViews();
    }
}
