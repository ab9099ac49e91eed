/*
 * Serializable record of a player's long-term progress: stored items, lifetime counts, unlocks,
 * high scores, custom character slots, tutorial flags and per-slot console configuration lists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BinaryFormatter needs this attribute to write and read the class, and SaveDataBinder accepts it
/// because it checks against this class's assembly.
/// </summary>
[System.Serializable]
public class UnlockSaveData {

    public InvItemLight storedItem;
    public InvItemLight storedItem2;
    public InvItemLight storedItem3;
    public InvItemLight storedItem4;
    public InvItemLight storedItem5;

    public int totalDeaths;
    public int totalWins;
    public int totalGamesPlayed;
    public int nuggets;
    public string lastDailyRun;

    public List<Unlock> unlocks = new List<Unlock>();
    public List<HighScore> highScores = new List<HighScore>();
    public List<string> customCharacterSlots = new List<string>();

    public bool finishedTutorial;
    public bool viewedReadThis;
    public string currentVersion;

    // Config Variables //
    public List<Unlock>[] loadoutList;
    /// <summary>
    /// Arrays of lists pass SaveDataBinder because IsAllowed checks the array's element type and
    /// then the list's type argument.
    /// </summary>
    public List<string>[] rewardConfigConsoleList;
    public List<string>[] traitConfigConsoleList;
    public List<string>[] mutatorConfigConsoleList;


}
