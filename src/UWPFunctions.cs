//*** NOTE: USED TO HAVE UNIVERSAL WINDOWS PLATFORM FUNCTIONS - Currently used for Microsoft XBox functions ***//

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xbox.Services.ConnectedStorage;
using Microsoft.Xbox.Services.System;
using Assets.XboxIO;
using UnityEngine;


public class UWPFunctions : MonoBehaviour {

    /// <summary>
    /// Assigned in RealAwake rather than Awake, so RealAwake must run before LoadDataCompleted,
    /// LoadDataFailed or DeleteData, which read it.
    /// </summary>
    GameController gc;

    // LoadData and SaveData variables //
    public bool initializing;
    public bool loadingData; // used to wait to complete loading to return result
    public int loadingMultipleData;
    public bool savingData; // used to wait to complete saving to return result
    public bool gettingContainerInfo;
    private int playerNumber;

    public List<string> fileNames = new List<string>();
    public List<string> fileNamesMultiple = new List<string>();
    public List<object> fileObjectsMultiple = new List<object>();
    // LoadDataWaitForSignIn variables //
    private string curLoadFileName;
    private string curPurposeName;
    private bool curSecondTry;
    private int curExtraNum;
    private string curExtraString;

    // Achievement Variables //
    private Dictionary<string, string> achievementList = new Dictionary<string, string>();


    public void RealAwake()
    {
        gc = GameController.gameController;
    }

    /// <summary>
    /// Saves without a container name by forwarding an empty string.
    /// </summary>
    public void SaveData(object saveData, string saveFileName)
    {
        SaveData(saveData, saveFileName, "");
    }

    public void SaveData(object saveData, string saveFileName, string saveFileContainer)
    {
        Debug.Log("SaveDataInitial: " + saveFileName + " - " + saveFileContainer);
        // Set before the hand-off so a caller polling savingData sees the save as in progress.
        savingData = true;
        SaveDataUWP(saveData, saveFileName, saveFileContainer);
    }

    /// <summary>
    /// These overloads fill the missing arguments with 0 and empty strings and route everything to
    /// the six-argument LoadData.
    /// </summary>
    public void LoadData(string myBlobName, string myPurposeName, bool secondTry)
    {
        LoadData(myBlobName, myPurposeName, secondTry, 0, "", "");
    }

    public void LoadData(string myBlobName, string myPurposeName, bool secondTry, int myExtraNum)
    {
        LoadData(myBlobName, myPurposeName, secondTry, myExtraNum, "", "");
    }

    public void LoadData(string myBlobName, string myPurposeName, bool secondTry, string myExtraString)
    {
        LoadData(myBlobName, myPurposeName, secondTry, 0, myExtraString, "");
    }

    public void LoadData(string myBlobName, string myPurposeName, bool secondTry, int extraNum, string myExtraString)
    {
        LoadData(myBlobName, myPurposeName, secondTry, extraNum, myExtraString, "");

    }

    public void LoadData(string loadFileName, string purposeName, bool secondTry, int extraNum, string extraString, string loadFileContainer)
    {
        Debug.Log("LoadDataInitial: " + loadFileName);
        // Loading runs as a coroutine. As written, it yields one frame and returns.
        StartCoroutine(LoadDataWaitForSignIn(loadFileName, purposeName, secondTry, extraNum, extraString, loadFileContainer));
    }

    private IEnumerator LoadDataWaitForSignIn(string loadFileName, string purposeName, bool secondTry, int extraNum, string extraString, string loadFileContainer)
    {
        yield return null;
    }

    public void LoadMultipleData(string loadedFileName, string loadedFileContainer)
    {
        StartCoroutine(LoadMultipleDataWaitForSignIn(loadedFileName, loadedFileContainer));
    }

    private IEnumerator LoadMultipleDataWaitForSignIn(string loadFileName, string loadFileContainer)
    {
        yield return null;
    }

    /// <summary>
    /// Wraps the bytes in a MemoryStream and deserializes them with BinaryFormatter, using
    /// SaveDataBinder to limit which types may be built. A disallowed type raises
    /// SerializationException, and a null array raises ArgumentNullException from the MemoryStream
    /// constructor.
    /// </summary>
    public object ConvertBytesToObject(byte[] blobLoadResult)
    {
        MemoryStream ms = new MemoryStream(blobLoadResult);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new SaveDataBinder();
        return bf.Deserialize(ms);
    }

    // Only lets save data types of this game and generic collections of them be restored //
    private class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the name in its stated assembly. Throwing here, instead of returning null,
        /// stops the formatter from falling back to its own type lookup for names that are unknown
        /// or not allowed.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in save data: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Recursively accepts a type. Arrays are judged by their element type. Primitives, string,
        /// decimal and DateTime pass, as does any type in the assembly that defines UnlockSaveData.
        /// Generic collections pass only when every type argument passes. For example,
        /// List&lt;Unlock&gt;[] reduces to List&lt;Unlock&gt; and then to Unlock, while
        /// Dictionary&lt;string, object&gt; fails on object.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            if (type.Assembly == typeof(UnlockSaveData).Assembly)
            {
                return true;
            }
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Passes a finished load, with all its context arguments unchanged, to gc.saveLoad.
    /// </summary>
    public void LoadDataCompleted(object o, string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
    {
        gc.saveLoad.ConsoleDataLoadCompleted(o, loadedFileName, purposeName, secondTry, extraNum, extraString);
    }

    /// <summary>
    /// Passes a failed load to gc.saveLoad with the same context arguments.
    /// </summary>
    public void LoadDataFailed(string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
    {
        gc.saveLoad.ConsoleDataLoadFailed(loadedFileName, purposeName, secondTry, extraNum, extraString);
    }

    public void DeleteData()
    {
        // The current save slot's text serves as the name of the data to delete.
        string saveFileName = gc.sessionDataBig.GetSaveSlotText();
        DeleteDataUWP(saveFileName);
    }


    public void SetAchievement(string achievementName)
    {
        // Unknown names return early, so GetAchievementId is reached only with a key that exists
        // and cannot throw KeyNotFoundException.
        if (!achievementList.ContainsKey(achievementName))
        {
            return;
        }
        GetAchievementId(achievementName);
    }

    public void ClearAchievement(string achievementName)
    {

    }

    public void CheckDLC()
    {

    }

    /// <summary>
    /// Uses the dictionary indexer, which throws KeyNotFoundException for a name that is not in the
    /// list.
    /// </summary>
    public string GetAchievementId(string achievementName)
    {
        return achievementList[achievementName];
    }

    /// <summary>
    /// Maps the game's achievement names to string IDs, 50 entries in all. Dictionary.Add rejects
    /// duplicate keys, so a second call throws ArgumentException.
    /// </summary>
    private void FillAchievementList()
    {
        Debug.LogError("FillAchievementList");
        achievementList.Add("CompleteTutorial", "1");
        achievementList.Add("CompleteAnyLevel", "2");
        achievementList.Add("CompleteLevel1", "3");
        achievementList.Add("CompleteLevel2", "4");
        achievementList.Add("CompleteLevel3", "5");
        achievementList.Add("CompleteLevel4", "6");
        achievementList.Add("CompleteLevel5", "7");
        achievementList.Add("Floor_Floor2", "8");
        achievementList.Add("Floor_Floor3", "9");
        achievementList.Add("Floor_Floor4", "10");
        achievementList.Add("Floor_Floor5", "11");
        achievementList.Add("Agent_GangbangerB", "12");
        achievementList.Add("Agent_Comedian", "13");
        achievementList.Add("Agent_Businessman", "14");
        achievementList.Add("Agent_Shopkeeper", "15");
        achievementList.Add("Agent_Assassin", "16");
        achievementList.Add("Agent_Athlete", "17");
        achievementList.Add("Agent_Bartender", "18");
        achievementList.Add("Agent_Cop", "19");
        achievementList.Add("Agent_Gorilla", "20");
        achievementList.Add("Agent_Scientist", "21");
        achievementList.Add("Agent_ShapeShifter", "22");
        achievementList.Add("Agent_Vampire", "23");
        achievementList.Add("Agent_Werewolf", "24");
        achievementList.Add("Agent_Wrestler", "25");
        achievementList.Add("Agent_Cannibal", "26");
        achievementList.Add("Agent_Slavemaster", "27");
        achievementList.Add("Agent_Zombie", "28");
        achievementList.Add("Agent_Firefighter", "29");
        achievementList.Add("KilledKillerRobot", "30");
        achievementList.Add("FoundAlien", "31");
        achievementList.Add("RefrigeratorRun", "32");
        achievementList.Add("KillVampireAsWerewolf", "33");
        achievementList.Add("FallOffLevelEdge", "34");
        achievementList.Add("CreateCustomCharacter", "35");
        achievementList.Add("PutResurrectionInWater", "36");
        achievementList.Add("HaveFourStatusEffects", "37");
        achievementList.Add("EnslaveSlavemaster", "38");
        achievementList.Add("WinArenaFight", "39");
        achievementList.Add("KillEveryoneInLevel", "40");
        achievementList.Add("AskNPCLeaveLevel", "41");
        achievementList.Add("ElectrocuteInWater", "42");
        achievementList.Add("KillWithGravestone", "43");
        achievementList.Add("GiveCyanideCocktail", "44");
        achievementList.Add("CompleteLevel6", "45");
        achievementList.Add("WinElection", "46");
        achievementList.Add("KillMayor", "47");
        achievementList.Add("NonViolentWin", "48");
        achievementList.Add("BadEnding", "49");
        achievementList.Add("CompleteAnyBigQuest", "50");
    }

    void OnDestroy()
    {

    }

    public void InitializeSaveSystem()
    {
    }


    public void SaveDataUWP(object saveData, string saveFileName, string saveFileContainer)
    {
    }

    public void LoadDataUWP(string loadedFileName, string loadedFileContainer)
    {
    }

    public void LoadMultipleDataUWP(string loadedFileName, string loadedFileContainer)
    {
    }

    public void DeleteDataUWP(string saveSlot)
    {
    }

    public void DeleteIndividualDataUWP(string myData)
    {
    }


    public void GetContainerInfo()
    {
    }

    private void LogSaveContainerInfoList(List<StorageContainerInfo> list)
    {
    }
}
