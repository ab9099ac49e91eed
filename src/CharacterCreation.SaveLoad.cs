/*
 * Runs the character creator's save, load, delete and notification screens. Characters are stored
 * either as files, one folder per character under CloudData/Characters below a base path, or
 * through gc.consoleFunctions, uwpFunctions or gdkFunctions under keys prefixed "Ch_", whose
 * results arrive later through polling or callbacks. Every listing path ends in one builder that
 * turns SaveCharacterData into ButtonData rows for the load scroller. Each prompt opens the same
 * way: it stores selectedSpace and the current selectables, switches selectedSpace, and restores
 * those values when it closes. The cantPressButtons flag turns away input for the frame in which a
 * menu opens or closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Locks input, then asks the usingUWP or usingGDK helper for its file list and polls each
    /// frame until gettingContainerInfo clears. It then starts one LoadMultipleData per name
    /// containing "Ch_" and polls until loadingMultipleData falls back to zero. Results are read
    /// pairwise, so fileNamesMultiple[i] must describe fileObjectsMultiple[i]. With neither flag
    /// set, dataList stays empty and OpenLoadExtra builds an empty list. Input is re-enabled only
    /// inside OpenLoadExtra, under that method's own conditions.
    /// </summary>
    private System.Collections.IEnumerator OpenLoadAsync()
    {
        Debug.Log("OpenLoadAsync");

        // These four flags form the loading lock that OpenLoadExtra and DoLoad2 clear again.
        // blocksRaycasts on the black screen stops mouse clicks from reaching the menu underneath.
        gc.mainGUI.noInterfaceControlExternal = true;
        gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;

        gc.mainGUI.noInterfaceControl = true;
        cantPressButtons = true;

        List<SaveCharacterData> dataList = new List<SaveCharacterData>();

        if (gc.usingUWP)
        {
            // Clearing the list before GetContainerInfo means the loop below reads only names from
            // this query.
            gc.uwpFunctions.fileNames.Clear();
            gc.uwpFunctions.GetContainerInfo();
            
            while (gc.uwpFunctions.gettingContainerInfo)
            {
                yield return null;
            }

            // The result lists are emptied and the pending counter starts at zero, because the
            // wait loop below treats zero as "all loads finished".
            gc.uwpFunctions.fileNamesMultiple.Clear();
            gc.uwpFunctions.fileObjectsMultiple.Clear();
            gc.uwpFunctions.loadingMultipleData = 0;

            for (int i = 0; i < gc.uwpFunctions.fileNames.Count; i++)
            {
                // Only names containing "Ch_" count as character saves. The counter goes up once
                // per request issued, so the wait covers every request.
                if (gc.uwpFunctions.fileNames[i].Contains("Ch_"))
                {
                    gc.uwpFunctions.loadingMultipleData += 1;
                    gc.uwpFunctions.LoadMultipleData(gc.uwpFunctions.fileNames[i], gc.uwpFunctions.fileNames[i]);
                }
            }

            while (gc.uwpFunctions.loadingMultipleData > 0)
            {
                yield return null;
            }

            for (int i = 0; i < gc.uwpFunctions.fileNamesMultiple.Count; i++)
            {
                if (gc.uwpFunctions.fileNamesMultiple[i].Contains("Ch_"))
                {
                    // A stored object that is not a SaveCharacterData makes this cast throw
                    // InvalidCastException, which stops the coroutine before OpenLoadExtra runs.
                    SaveCharacterData myData = (SaveCharacterData)gc.uwpFunctions.fileObjectsMultiple[i];
                    dataList.Add(myData);
                }
            }
        }
        else if (gc.usingGDK)
        {

            // Same flow as the usingUWP branch, but LoadMultipleData here also takes the string
            // "LoadCharacterLight".
            gc.gdkFunctions.fileNames.Clear();

            
            gc.gdkFunctions.GetContainerInfo();
            while (gc.gdkFunctions.gettingContainerInfo)
            {
                yield return null;
            }

            gc.gdkFunctions.fileNamesMultiple.Clear();
            gc.gdkFunctions.fileObjectsMultiple.Clear();
            gc.gdkFunctions.loadingMultipleData = 0;
            for (int i = 0; i < gc.gdkFunctions.fileNames.Count; i++)
            {
                if (gc.gdkFunctions.fileNames[i].Contains("Ch_"))
                {
                    gc.gdkFunctions.loadingMultipleData += 1;
                    gc.gdkFunctions.LoadMultipleData(gc.gdkFunctions.fileNames[i], "LoadCharacterLight", gc.gdkFunctions.fileNames[i]);
                }

            }

            while (gc.gdkFunctions.loadingMultipleData > 0)
            {
                yield return null;
            }

            for (int i = 0; i < gc.gdkFunctions.fileNamesMultiple.Count; i++)
            {
                if (gc.gdkFunctions.fileNamesMultiple[i].Contains("Ch_"))
                {
                    SaveCharacterData myData2 = (SaveCharacterData)gc.gdkFunctions.fileObjectsMultiple[i];
                    dataList.Add(myData2);
                }
            }
        }

        // Logs the count and each name, so the result of the platform query can be checked in the
        // log.
        Debug.Log("DataList Count: " + dataList.Count);
        for (int i = 0; i < dataList.Count; i++)
        {
            Debug.Log(dataList[i].characterName);
        }

        OpenLoadExtra(dataList);
    }

    /// <summary>
    /// Waits five seconds of scaled game time, logging before and after, then builds the list from
    /// dataList exactly as OpenLoadAsync does.
    /// </summary>
    private System.Collections.IEnumerator Testt2(List<SaveCharacterData> dataList)
    {

        Debug.LogError("LOADING...");
        yield return new WaitForSeconds(5f);
        Debug.LogError("LOADED!");

        OpenLoadExtra(dataList);
    }

    /// <summary>
    /// Callback form of the listing. The objects are already loaded, so each one is cast to
    /// SaveCharacterData in order and handed on. A non-matching element throws before any button is
    /// built.
    /// </summary>
    public void ConsoleCharacterDirectoryLoadCompleted(List<object> objectList)
    {
        List<SaveCharacterData> dataList = new List<SaveCharacterData>();

        for (int i = 0; i < objectList.Count; i++)
        {
            SaveCharacterData myData = (SaveCharacterData)objectList[i];
            dataList.Add(myData);
        }

        OpenLoadExtra(dataList);
    }

    /// <summary>
    /// Rebuilds the load list from dataList. It retires the old buttonsDataLoad entries, sizes the
    /// scroll content to one row per character, creates one ButtonData per character with the
    /// character data attached, and refreshes the scroller. For example, with 7 characters and a
    /// yOffset of 60, the content height is 420, and the scrollbar is shown only if 7 exceeds
    /// numButtonsOnScreen.
    /// </summary>
    public void OpenLoadExtra(List<SaveCharacterData> dataList)
    {
        // Releases the lock set by OpenLoadAsync, but only on consoleVersion or usingUWP, and
        // never under fakeConsole.
        if ((gc.consoleVersion || gc.usingUWP))
        {
            if (!gc.fakeConsole)
            {
                gc.mainGUI.noInterfaceControlExternal = false;
                gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;

                gc.mainGUI.noInterfaceControl = false;
                cantPressButtons = false;
            }
        }

        int numChars = dataList.Count;

        if (numChars <= numButtonsOnScreen)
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
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataLoad.Clear();

        totalSizeLoad = (numChars * yOffset);
        RectTransform maskScrollListRect = contentLoad.GetComponent<RectTransform>();
        maskScrollListRect.sizeDelta = new Vector2(maskScrollListRect.rect.width, totalSizeLoad);
        // Setting the value to 1 keeps a reopened list from keeping the previous scroll position.
        scrollBarLoad.value = 1;

        StartCoroutine(MakeButtonsVisible2());

        float curHeight = -(yOffset / 2);

        openLoadCount = 0;

        for (int i = 0; i < numChars; i++)
        {
            ButtonData buttonData = new ButtonData();
            buttonData.isActive = true;
            buttonData.mainGUI = agent.mainGUI;
            buttonData.worldSpaceGUI = agent.worldSpaceGUI;
            buttonData.characterCreation = this;
            buttonData.resizeTextForBestFit = true;
            // OpenLoad2 matches on this index when it attaches asynchronously loaded data to the
            // right entry.
            buttonData.scrollingButtonNum = i;
            buttonData.agent = agent;
            buttonData.scrollingButtonUnlock = null;
            buttonData.scrollingButtonItem = null;
            buttonData.scrollingButtonTrait = null;
            buttonData.scrollingButtonAgentName = "";
            buttonData.scrollingButtonLevelFeeling = "";
            buttonData.canvasGroupAlpha = 1;
            buttonData.menuType = "Load";
            buttonsDataLoad.Add(buttonData);

            curHeight -= yOffset;

            string typeToLoad = "";

            // The label comes from the name stored inside the save data, not from a file or folder
            // name.
            typeToLoad = dataList[i].characterName;
            
            buttonData.scrollingButtonType = typeToLoad;
            buttonData.buttonText = buttonData.scrollingButtonType;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;

            buttonData.saveCharacterData = dataList[i];

        }

        // Blocks input for one frame, so the press that opened the list cannot also activate a
        // freshly built button.
        StartCoroutine(CantPressButtons());

        
        
        // RefreshMenuData(true) makes the scroller read the rebuilt buttonsDataLoad. The second
        // scroll reset runs after the refresh, so the list stays at the top once its size has
        // changed.
        scrollerControllerLoad.RefreshMenuData(true);
        scrollBarLoad.value = 1;
        
        if (usingEfficientScroller)
        {
            refreshing = true;
        }


    }

    /// <summary>
    /// Lists the subfolders of CloudData/Characters, one button per folder, with the folder name as
    /// the label. The plain file branch deserializes each character immediately. The platform
    /// branches request a load tagged "OpenLoad" with the button index, and the data is attached
    /// later through OpenLoad2. Does nothing while cantPressButtons is set.
    /// </summary>
    public void OpenLoadOld()
    {

        if (cantPressButtons)
        {
            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        loadMenu.gameObject.SetActive(true);
        // These values are what CloseLoad restores. For the one frame after DoDelete, while
        // justDeleted is set, the stored main selection is left alone, so reopening the list after
        // a delete keeps the selection from before the delete prompt.
        previousSelectedSpace = selectedSpace;
        if (!justDeleted)
        {
            previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        }

        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelectedChild = 0;
        }
        selectedSpace = "Load";

        // The base path is persistentDataPath unless this is a non-console or fakeConsole
        // Windows-style build with usingMyDocuments, in which case it is MyDocuments plus
        // dataFolder. On the non-fake console branch the folder is not created here, so
        // GetDirectories below needs it to exist already.
        String myDataPath2 = Application.persistentDataPath;
        if (!gc.consoleVersion || gc.fakeConsole)
        {
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                myDataPath2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }

            if (!Directory.Exists(myDataPath2 + "/CloudData/Characters/"))
            {
                Directory.CreateDirectory(myDataPath2 + "/CloudData/Characters/");
            }
        }


        DirectoryInfo dir = new DirectoryInfo(myDataPath2 + "/CloudData/Characters/");
        // Each character is one subfolder. Loose files directly under Characters are not counted.
        DirectoryInfo[] info = dir.GetDirectories();
        numButtonsLoad = info.Length;

        if (numButtonsLoad <= numButtonsOnScreen)
        {
            scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            scrollBarLoad.gameObject.SetActive(true);
        }

        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            buttonData.isActive = false;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }
        buttonsDataLoad.Clear();

        totalSizeLoad = (numButtonsLoad * yOffset);
        RectTransform maskScrollListRect = contentLoad.GetComponent<RectTransform>();
        maskScrollListRect.sizeDelta = new Vector2(maskScrollListRect.rect.width, totalSizeLoad);
        scrollBarLoad.value = 1;

        StartCoroutine(MakeButtonsVisible2());

        float curHeight = -(yOffset / 2);

        openLoadCount = 0;

        for (int i = 0; i < numButtonsLoad; i++)
        {
            ButtonData buttonData = new ButtonData();
            buttonData.isActive = true;
            buttonData.mainGUI = agent.mainGUI;
            buttonData.worldSpaceGUI = agent.worldSpaceGUI;
            buttonData.characterCreation = this;
            buttonData.resizeTextForBestFit = true;
            buttonData.scrollingButtonNum = i;
            buttonData.agent = agent;
            buttonData.scrollingButtonUnlock = null;
            buttonData.scrollingButtonItem = null;
            buttonData.scrollingButtonTrait = null;
            buttonData.scrollingButtonAgentName = "";
            buttonData.scrollingButtonLevelFeeling = "";
            buttonData.canvasGroupAlpha = 1;
            buttonsDataLoad.Add(buttonData);

            curHeight -= yOffset;

            string typeToLoad = info[i].Name;
            // Regex.Replace treats ".dat" as a pattern in which the dot matches any single
            // character. The result becomes both the label and the scrollingButtonType used to
            // build file paths.
            typeToLoad = System.Text.RegularExpressions.Regex.Replace(typeToLoad.ToString(), ".dat", "");
            buttonData.scrollingButtonType = typeToLoad;
            buttonData.buttonText = buttonData.scrollingButtonType;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;

            // Platform loads are asynchronous. The key is "Ch_" plus the label, and i is passed so
            // the callback can find this button again.
            if (gc.consoleVersion && !gc.fakeConsole)
            {
                gc.consoleFunctions.LoadData("Ch_" + typeToLoad, "OpenLoad", false, i);
            }
            else if (gc.usingUWP)
            {
                gc.uwpFunctions.LoadData("Ch_" + typeToLoad, "OpenLoad", false, i, "", ("Ch_" + typeToLoad));
            }
            else if (gc.usingGDK)
            {
                gc.gdkFunctions.LoadData("Ch_" + typeToLoad, "OpenLoad", false, i, "", ("Ch_" + typeToLoad));
            }
            else
            {

                SaveCharacterData testData = null;

                // If the file is missing or deserialization throws, saveCharacterData stays null
                // and an error is logged, but the button is still listed. Type lookup during
                // deserialization goes through LevelEditor.SaveDataBinder.
                if (File.Exists(myDataPath2 + "/CloudData/Characters/" + buttonData.scrollingButtonType + "/" + (buttonData.scrollingButtonType + ".dat")))
                {
                    try
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new LevelEditor.SaveDataBinder();
                        FileStream file = File.Open(myDataPath2 + "/CloudData/Characters/" + buttonData.scrollingButtonType + "/" + (buttonData.scrollingButtonType + ".dat"), FileMode.Open);
                        testData = (SaveCharacterData)bf.Deserialize(file);
                        file.Close();
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load character data!");
                    }
                }

                buttonData.saveCharacterData = testData;
            }

        }

        // With a gamepad and the efficient scroller, focus moves to the first cell so the list can
        // be used straight away. This step is skipped when there are no characters.
        if (buttonsDataLoad.Count > 0)
        {
            if (agent.controllerType == "Gamepad" && usingEfficientScroller)
            {
                agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
            }
        }

        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Receives one asynchronously loaded character for the button at buttonNum. openLoadCount is
    /// reset to 0 whenever the list is rebuilt and counts callbacks after that, so surplus
    /// callbacks are ignored. For example, with 3 buttons a fourth callback gives a count of 4,
    /// which is greater than 3, and nothing is changed. The data is assigned to the buttonsDataLoad
    /// entry whose scrollingButtonNum equals buttonNum.
    /// </summary>
    public void OpenLoad2(int buttonNum, object mySaveObject)
    {
        gc = GameController.gameController;
        String myDataPath2 = Application.persistentDataPath;
        if (!gc.consoleVersion || gc.fakeConsole)
        {
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                myDataPath2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
        }

        openLoadCount++;

        // The cell view supplies scrollingButtonType, which names the folder and file on the disk
        // branch.
        ButtonData buttonData = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(buttonNum).GetComponent<ButtonData>();

        if (openLoadCount <= buttonsDataLoad.Count)
        {
            SaveCharacterData testData = null;

            // A non-null mySaveObject is used directly even on desktop builds. Under fakeConsole
            // the file is always read from disk instead, which throws if the file is missing.
            if ((gc.consoleVersion || gc.usingUWP || mySaveObject != null) && !gc.fakeConsole)
            {
                testData = (SaveCharacterData)mySaveObject;
            }
            else
            {
                BinaryFormatter bf2 = new BinaryFormatter();
                bf2.Binder = new LevelEditor.SaveDataBinder();
                FileStream file2 = File.Open(myDataPath2 + "/CloudData/Characters/" + buttonData.scrollingButtonType + "/" + buttonData.scrollingButtonType + ".dat", FileMode.Open);
                testData = (SaveCharacterData)bf2.Deserialize(file2);
                file2.Close();
            }

            for (int i = 0; i < buttonsDataLoad.Count; i++)
            {
                if (buttonsDataLoad[i].scrollingButtonNum == buttonNum)
                {
                    buttonsDataLoad[i].saveCharacterData = testData;
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Undoes OpenLoadOld. It leaves delete mode, restores selectedSpace and both selections, and
    /// clears the hover flags on the delete and cancel buttons, so they do not appear highlighted
    /// the next time the menu opens.
    /// </summary>
    public void CloseLoad()
    {
        if (cantPressButtons)
        {
            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");

        loadMenu.gameObject.SetActive(false);
        SetDeleteMode(false);
        selectedSpace = previousSelectedSpace;

        deleteButton.mouseEnteredSlot = false;
        cancelButton2.mouseEnteredSlot = false;

        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Stores its return state in the ...Load fields, separate from the load menu's own fields, so
    /// closing the prompt returns to the load list while CloseLoad can still return to the screen
    /// before it. curDeleting holds the name that DoDelete acts on. Focus starts on NoButton.
    /// </summary>
    public void OpenDeletePrompt(String myCurDeleting)
    {
        if (cantPressButtons)
        {
            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        deletePrompt.gameObject.SetActive(true);
        previousSelectedSpaceLoad = selectedSpace;
        previousCurSelectedMainGUILoad = agent.mainGUI.curSelected;
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        selectedSpace = "DeletePrompt";
        curDeleting = myCurDeleting;

        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = null;
        }
        gc.menuGUI.curSelected = deletePrompt.Find("NoButton").GetComponent<Selectable>();

        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Reverses OpenDeletePrompt, then clears the hover flag on each MenuButtonHelper child so the
    /// prompt opens un-highlighted next time.
    /// </summary>
    public void CloseDeletePrompt()
    {
        if (cantPressButtons)
        {
            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        deletePrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpaceLoad;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUILoad;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

        StartCoroutine(CantPressButtons());

        foreach (Transform child in deletePrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
    }

    /// <summary>
    /// Holds cantPressButtons true for exactly one frame. Every guarded open/close method returns
    /// early while it is true. Because it always ends by setting the flag false, starting it also
    /// releases any lock that was set earlier.
    /// </summary>
    private System.Collections.IEnumerator CantPressButtons()
    {
        cantPressButtons = true;
        yield return null;
        cantPressButtons = false;
    }

    /// <summary>
    /// Fills the text from nameDB, using the notificationType key in the "Interface" group. The
    /// previous selectedSpace goes into the ...Load field when the load menu is open and into the
    /// general field otherwise, and CloseNotification makes the same choice to restore it. If
    /// called during the one-frame lock, the notification is not shown at all.
    /// </summary>
    public void OpenNotification(String notificationType)
    {
        if (cantPressButtons)
        {
            return;
        }

        notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(notificationType, "Interface");

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        notification.gameObject.SetActive(true);
        if (loadMenu.gameObject.activeSelf)
        {
            previousSelectedSpaceLoad = selectedSpace;
        }
        else
        {
            previousSelectedSpace = selectedSpace;
        }
        previousCurSelectedMainGUI = agent.mainGUI.curSelected;
        previousCurSelectedMenuGUI = gc.menuGUI.curSelected;
        selectedSpace = "Notification";

        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = null;
        }
        gc.menuGUI.curSelected = notification.Find("OKButton").GetComponent<Selectable>();
        StartCoroutine(CantPressButtons());
    }

    /// <summary>
    /// Restores the state saved by OpenNotification. If a workshop submission was in progress,
    /// closing the notification ends it: both branches mark it submitted and close both the
    /// submission screen and character creation, and the failure branch also clears
    /// failedWorkshopContent.
    /// </summary>
    public void CloseNotification()
    {
        if (cantPressButtons)
        {
            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        notification.gameObject.SetActive(false);
        if (loadMenu.gameObject.activeSelf)
        {
            selectedSpace = previousSelectedSpaceLoad;
        }
        else
        {
            selectedSpace = previousSelectedSpace;
        }
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

        StartCoroutine(CantPressButtons());

        if (submittingWorkshopContent)
        {
            if (failedWorkshopContent)
            {
                failedWorkshopContent = false ;

                submittingWorkshopContent = false;
                submittedWorkshopContent = true;
                CloseWorkshopSubmission();
                CloseCharacterCreation();
            }
            else
            {
                submittingWorkshopContent = false;
                submittedWorkshopContent = true;
                CloseWorkshopSubmission();
                CloseCharacterCreation();
            }
            
            
        }
    }

    /// <summary>
    /// Saves, then closes the save prompt. If SaveCharacter failed and opened a notification,
    /// selectedSpace is "Notification", so the prompt's state is left for CloseNotification and
    /// character creation stays open to show the error. On success it restores the selection, adds
    /// the slot to character select and closes creation. The unlock call runs in both cases.
    /// </summary>
    public void DoSave()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        SaveCharacter();

        savePrompt.gameObject.SetActive(false);
        if (selectedSpace != "Notification")
        {
            selectedSpace = previousSelectedSpace;
            if (agent.controllerType == "Gamepad")
            {
                agent.mainGUI.curSelected = previousCurSelectedMainGUI;
            }
            gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

            agent.mainGUI.characterSelectScript.AddCustomCharacter(slotNumber);

            openedAlready = false;
            showingCharacterCreation = false;

            foreach (Transform child in savePrompt.transform)
            {
                if (child.GetComponent<MenuButtonHelper>())
                {
                    child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }

            CloseCharacterCreation();
        }

        gc.unlocks.DoUnlockEarly("CreateCustomCharacter", "Extra");
    }

    /// <summary>
    /// Starts loading, then hands off to DoLoad2, which on platform builds waits for the load to
    /// report completion.
    /// </summary>
    public void DoLoad(String characterName)
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        LoadCharacter(characterName, false);
        StartCoroutine(DoLoad2());
    }

    /// <summary>
    /// Locks input, and on a non-fake console, usingUWP or usingGDK build polls loadedCharacter
    /// once per frame with no time limit, so input stays locked until it is set. It then refreshes
    /// the four choice scrollers so they show the loaded character. The load menu closes unless a
    /// notification is showing, in which case it stays open for CloseNotification to restore.
    /// </summary>
    private System.Collections.IEnumerator DoLoad2()
    {
        gc.mainGUI.noInterfaceControlExternal = true;
        gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;

        gc.mainGUI.noInterfaceControl = true;
        cantPressButtons = true;

        if (gc.consoleVersion || gc.usingUWP || gc.usingGDK)
        {
            if (!gc.fakeConsole)
            {
                while (!loadedCharacter)
                {
                    yield return null;
                }
            }
        }

        gc.mainGUI.noInterfaceControlExternal = false;
        gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;

        gc.mainGUI.noInterfaceControl = false;
        cantPressButtons = false;


        scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
        scrollerControllerBigQuests.myScroller.RefreshActiveCellViews();
        scrollerControllerTraits.myScroller.RefreshActiveCellViews();
        scrollerControllerItems.myScroller.RefreshActiveCellViews();

        if (!notification.gameObject.activeSelf)
        {
            loadMenu.gameObject.SetActive(false);
            selectedSpace = previousSelectedSpace;
            if (agent.controllerType == "Gamepad")
            {
                agent.mainGUI.curSelected = previousCurSelectedMainGUI;
            }
            gc.menuGUI.curSelected = previousCurSelectedMenuGUI;
        }
    }

    /// <summary>
    /// Queues the slot's current character name in removeCustomCharacters and closes the prompt and
    /// character creation. No stored file is touched here.
    /// </summary>
    public void DoClearCharacter()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        clearCharacterPrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpace;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUI;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

        removeCustomCharacters.Add(gc.sessionDataBig.customCharacterSlots[slotNumber]);

        openedAlready = false;
        showingCharacterCreation = false;

        foreach (Transform child in clearCharacterPrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        CloseCharacterCreation();
    }

    /// <summary>
    /// Deletes the data, raises justDeleted for one frame so the reopened list keeps the stored
    /// main selection, and restores focus from the ...Load field saved by OpenDeletePrompt. It then
    /// queues curDeleting for removal and rebuilds the load list.
    /// </summary>
    public void DoDelete()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        DeleteCharacterData();
        StartCoroutine(JustDeleted());
        deletePrompt.gameObject.SetActive(false);
        selectedSpace = previousSelectedSpace;
        if (agent.controllerType == "Gamepad")
        {
            agent.mainGUI.curSelected = previousCurSelectedMainGUILoad;
        }
        gc.menuGUI.curSelected = previousCurSelectedMenuGUI;

        removeCustomCharacters.Add(curDeleting);

        foreach (Transform child in deletePrompt.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        OpenLoad();
    }

    private System.Collections.IEnumerator JustDeleted()
    {
        justDeleted = true;
        yield return null;
        justDeleted = false;
    }

    /// <summary>
    /// Builds the base path and folders, copies the current choices into a new SaveCharacterData,
    /// and writes it to the storage for this build. On the file branch, a first save writes the
    /// .dat file directly. A resave writes Temp.dat and swaps it in with File.Replace, which keeps
    /// the old file as BackupData/Backup&lt;name&gt;.dat, and then starts BackupCharacter. Any
    /// exception shows CantSaveCharacterData, and the session slot changes only when nothing threw.
    /// </summary>
    public void SaveCharacter()
    {
        try
        {
            bool newAdd = false;

            String myDataPath2 = Application.persistentDataPath;
            if (!gc.consoleVersion || gc.fakeConsole)
            {
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
                {
                    myDataPath2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                }

                if (!Directory.Exists(myDataPath2))
                {
                    Directory.CreateDirectory(myDataPath2);
                }

                if (!Directory.Exists(myDataPath2 + "/CloudData/Characters/"))
                {
                    Directory.CreateDirectory(myDataPath2 + "/CloudData/Characters/");
                }   

                if (!Directory.Exists(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/"))
                {
                    Directory.CreateDirectory(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/");
                }

                if (!Directory.Exists(myDataPath2 + "/CloudData/Characters/"))
                {
                    Debug.LogError("Could not create directory");
                    OpenNotification("CantCreateFile");
                    return;
                }
            }

            // This check runs on every branch. On the non-fake console branch nothing above
            // creates the folder, so it must already exist, or the save stops here with a
            // notification.
            if (!Directory.Exists(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/"))
            {
                Debug.LogError("Could not create directory");
                OpenNotification("CantCreateCharacterFile");
                return;
            }

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;
            
            SaveCharacterData data = new SaveCharacterData();

            data.characterName = nameChosen;
            data.characterDescription = descriptionChosen;
            data.bodyType = bodyType;
            data.bodyColorName = bodyColor;
            data.hairType = hairType;
            data.hairColorName = hairColor;
            // Choices the body cannot use are stored as fixed values ("None" for facial hair, an
            // empty string for the headpiece), so a later load never restores an option that does
            // not apply.
            if (CanHaveFacialHair())
            {
                data.facialHair = facialHair;
            }
            else
            {
                data.facialHair = "None";
            }
            data.skinColorName = skinColor;
            data.legsColorName = legsColor;
            data.eyesType = eyesType;
            data.eyesColorName = eyesColor;

            if (CanHaveStartingHeadpiece())
            {
                data.startingHeadPiece = startingHeadPiece;
            }
            else
            {
                data.startingHeadPiece = "";
            }

            data.endurance = endurance;
            data.strength = strength;
            data.accuracy = accuracy;
            data.speed = speed;
            
            try
            {
                data.publishedFileID = curPublishedFileID;
            }
            catch
            {

            }

            // Only unlockName is stored for each trait and item, so loading has to look them up
            // again by name.
            foreach (Unlock traitChosen in traitsChosen)
            {
                data.traits.Add(traitChosen.unlockName);
            }
            foreach (Unlock itemChosen in itemsChosen)
            {
                data.items.Add(itemChosen.unlockName);
            }
            data.specialAbility = abilityChosen;
            data.bigQuest = bigQuestChosen;

            // Marks saves that break any limit. For example, usedPoints 12 with totalPoints 10
            // sets it, and so does an itemCount above itemLimit even when points are within
            // bounds.
            if (usedPoints > totalPoints || itemCount > itemLimit || traitCount > traitLimit)
            {
                data.exceededPoints = true;
            }
            else
            {
                data.exceededPoints = false;
            }

            // Branch order matters: non-fake console first, then usingUWP, and otherwise the file
            // path. A usingGDK build takes the file path and also writes to GDK storage at the
            // end.
            if (gc.consoleVersion && !gc.fakeConsole)
            {
                gc.consoleFunctions.SaveData(data, "Ch_" + nameChosen);
            }
            else if (gc.usingUWP)
            {
                gc.uwpFunctions.SaveData(data, "Ch_" + nameChosen, "Ch_" + nameChosen);
            }
            else
            {
                // newAdd records a first save. Only an existing character goes through Temp.dat,
                // the Replace and the delayed backup.
                if (!File.Exists(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + nameChosen + ".dat"))
                {
                    newAdd = true;
                    file = File.Create(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + nameChosen + ".dat");
                }
                else
                {
                    if (gc.usingUWP)
                    {
                        file = File.Create(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + nameChosen + ".dat");
                    }
                    else
                    {
                        file = File.Create(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + "Temp.dat");
                    }

                }

                bf.Serialize(file, data);
                file.Close();

                if (!newAdd)
                {
                    if (!gc.usingUWP)
                    {
                        File.Replace(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + "Temp.dat", myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + nameChosen + ".dat", myDataPath2 + "/BackupData/Backup" + nameChosen + ".dat");
                        
                    }

                    // Receives the same data object that was just written, so the backup matches
                    // the saved file.
                    StartCoroutine(BackupCharacter(myDataPath2, nameChosen, data));
                    
                }

                // The finished main file is handed to steamGog.CloudSave after both the first-save
                // and resave paths.
                gc.steamGog.CloudSave(myDataPath2 + "/CloudData/Characters/" + nameChosen + "/" + nameChosen + ".dat");

                if (gc.usingGDK)
                {
                    gc.gdkFunctions.SaveData(data, "Ch_" + nameChosen, "Ch_" + nameChosen, bf);
                }
            }
            
            // The slot entries are updated only after storage succeeded, so a failed save leaves
            // the session pointing at the previous data.
            gc.sessionDataBig.customCharacterSlots[slotNumber] = nameChosen;
            gc.sessionDataBig.customCharacterSlotsDetails[slotNumber] = data;

            gc.unlocks.SaveUnlockData(true);

        }
        catch
        {
            Debug.LogError("Couldn't save character data!");
            OpenNotification("CantSaveCharacterData");
        }
    }

    /// <summary>
    /// After one second of scaled time, writes data to BackupData/Temp.dat and replaces
    /// Backup&lt;name&gt;.dat with it, moving the old backup to Backup&lt;name&gt;2.dat. On a
    /// resave, SaveCharacter has just put the previous main file into Backup&lt;name&gt;.dat, so
    /// this step shifts that into ...2.dat, the file that LoadCharacterLight reads on secondTry. It
    /// runs after SaveCharacter has returned, so its exceptions are outside that method's
    /// try/catch.
    /// </summary>
    private System.Collections.IEnumerator BackupCharacter(String myDataPath, String nameChosen, SaveCharacterData data)
    {
        yield return new WaitForSeconds(1f);
        BinaryFormatter bf = new BinaryFormatter();
        if (gc.usingUWP)
        {
            FileStream file = File.Create(myDataPath + "/BackupData/Backup" + nameChosen + ".dat");
            bf.Serialize(file, data);
            file.Close();
        }
        else if (gc.usingUWP)
        {
            FileStream file = File.Create(myDataPath + "/BackupData/Backup" + nameChosen + ".dat");
            bf.Serialize(file, data);
            file.Close();
        }
        else
        {
            FileStream file = File.Create(myDataPath + "/BackupData/Temp.dat");
            bf.Serialize(file, data);
            file.Close();

            File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/Backup" + nameChosen + ".dat", myDataPath + "/BackupData/Backup" + nameChosen + "2.dat");
        }
    }

    /// <summary>
    /// Loads a slot's character without opening any menu. The slot name is read through gc before
    /// gc is reassigned, so gc must already be set. Platform branches pass "LoadCharacterLight",
    /// secondTry and slotNum on to their storage helper. The file branch only checks that the file
    /// exists and passes that result to LoadCharacterLight2 with null data. For example, a slot
    /// named Hero maps to CloudData/Characters/Hero/Hero.dat, or to BackupData/BackupHero2.dat when
    /// secondTry is set.
    /// </summary>
    public void LoadCharacterLight(int slotNum, bool secondTry)
    {
        String fileName = gc.sessionDataBig.customCharacterSlots[slotNum];

        gc = GameController.gameController;
        String myDataPath2 = Application.persistentDataPath;
        if (!gc.consoleVersion || gc.fakeConsole)
        {
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
            {
                myDataPath2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
        }

        String nameOfFile = "/CloudData/Characters/" + fileName + "/" + fileName + ".dat";
        if (secondTry)
        {
            nameOfFile = "/BackupData/Backup" + fileName + "2.dat";
        }

        if (gc.consoleVersion && !gc.fakeConsole)
        {
            gc.consoleFunctions.LoadData("Ch_" + fileName, "LoadCharacterLight", secondTry, slotNum);
        }
        else if (gc.usingUWP)
        {
            gc.uwpFunctions.LoadData("Ch_" + fileName, "LoadCharacterLight", secondTry, slotNum, "", ("Ch_" + fileName));
        }
        else if (gc.usingGDK)
        {
            gc.gdkFunctions.LoadData("Ch_" + fileName, "LoadCharacterLight", secondTry, slotNum, "", ("Ch_" + fileName));
        }
        else
        {
            // Both outcomes go to LoadCharacterLight2; the bool argument tells it whether the file
            // was found, and the data argument is null.
            if (File.Exists(myDataPath2 + nameOfFile))
            {
                LoadCharacterLight2(slotNum, secondTry, true, null);
                return;
            }
            else
            {
                LoadCharacterLight2(slotNum, secondTry, false, null);
                return;
            }
        }
    }
}
