/*
 * Menu option steppers: each Pressed handler moves one setting forward or back through a fixed
 * cycle, and a matching Set…Text method writes that setting's label into a child "Text2" of a
 * named button. Every Pressed handler first plays the "MenuMove" sound, then changes a field on
 * this menu or on gc or gc.sessionDataBig, then refreshes the label. Region and multiplayer-filter
 * changes also call gc.saveLoad.SaveSettings. The other steppers in this file only update fields.
 * The filter stepper also re-sorts and re-lays-out the matchHelpers listing. It shares
 * prevMultFilter and justFilteredReverse with the filter heading buttons, so those fields decide
 * whether the next sort is shown ascending or reversed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Rewired;
using UnityEngine.EventSystems;
using UnityEngine.Networking.Match;
using UnityEngine.Networking;
using UnityEngine.Networking.Types;
using System;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Steps matchRegion forward. Which cycle it uses depends on the gc.freeVersion, usingUWP,
    /// usingGDK and usingUNetMatchmaking flags. If any of them is set, the cycle is ClosestRegion →
    /// US → EU → AP → ClosestRegion. Otherwise it is Far → Worldwide → Close → Far.
    /// </summary>
    public void PressedIncreaseRegion()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        // A value from the other cycle, or any unlisted string, matches no branch, so matchRegion
        // stays as it is. It is still stored and saved below.
        if (gc.freeVersion || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
        {
            if (matchRegion == "ClosestRegion")
            {
                matchRegion = "US";
            }
            else if (matchRegion == "US")
            {
                matchRegion = "EU";
            }
            else if (matchRegion == "EU")
            {
                matchRegion = "AP";
            }
            else if (matchRegion == "AP")
            {
                matchRegion = "ClosestRegion";
            }
        }
        else
        {
            // Only the three distance-style values take part in this cycle. For example, "US" left
            // over from the other mode stays "US".
            if (matchRegion == "Far")
            {
                matchRegion = "Worldwide";
            }
            else if (matchRegion == "Worldwide")
            {
                matchRegion = "Close";
            }
            else if (matchRegion == "Close")
            {
                matchRegion = "Far";
            }
        }

        // The region is copied into session data before the label refresh and the save. Otherwise
        // SaveSettings would write the old region.
        gc.sessionDataBig.regionSetting = matchRegion;
        SetRegionText();
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Reverse of PressedIncreaseRegion over the same two cycles. For example, ClosestRegion → AP →
    /// EU → US → ClosestRegion, and Far → Close → Worldwide → Far.
    /// </summary>
    public void PressedDecreaseRegion()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.freeVersion || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
        {
            if (matchRegion == "ClosestRegion")
            {
                matchRegion = "AP";
            }
            else if (matchRegion == "AP")
            {
                matchRegion = "EU";
            }
            else if (matchRegion == "EU")
            {
                matchRegion = "US";
            }
            else if (matchRegion == "US")
            {
                matchRegion = "ClosestRegion";
            }
        }
        else
        {
            if (matchRegion == "Far")
            {
                matchRegion = "Close";
            }
            else if (matchRegion == "Worldwide")
            {
                matchRegion = "Far";
            }
            else if (matchRegion == "Close")
            {
                matchRegion = "Worldwide";
            }
        }

        gc.sessionDataBig.regionSetting = matchRegion;
        SetRegionText();
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Normalises multFilter, shows its label, re-sorts the match list, then stores the filter in
    /// session data and saves. Every filter stepper and heading button ends by calling this, so the
    /// sort always runs after a filter change.
    /// </summary>
    public void SetFilterText()
    {
        Text filterText = multiplayerJoinContent.transform.Find("FilterButton").transform.Find("Text2").GetComponent<Text>();
        // Null or empty is turned into "None" here. That way later code and the saved setting
        // never see an empty filter.
        if (multFilter == "" || multFilter == null)
        {
            multFilter = "None";
        }

        // "None" and "Mutators" use their own name as the lookup key. Every other filter looks up
        // its name with "Heading" appended, for example "GameName" → "GameNameHeading".
        if (multFilter == "None" || multFilter == "Mutators")
        {
            filterText.text = gc.nameDB.GetName(multFilter, "Interface");
        }
        else if (multFilter == "VersionNum")
        {
            // Under gc.usingGalaxy without UNet matchmaking, the "VersionNum" slot is labelled
            // with the "PingNumHeading" text. The value stored in multFilter stays "VersionNum".
            if (gc.usingGalaxy && !gc.usingUNetMatchmaking)
            {
                filterText.text = gc.nameDB.GetName("PingNumHeading", "Interface");
            }
            else
            {
                filterText.text = gc.nameDB.GetName(multFilter + "Heading", "Interface");
            }
        }
        else
        {
            filterText.text = gc.nameDB.GetName(multFilter + "Heading", "Interface");
        }
        // FilterMatches reads multFilter, prevMultFilter and justFilteredReverse. Callers must set
        // those fields before reaching this point.
        FilterMatches();
        gc.sessionDataBig.multFilter = multFilter;
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Sorts matchHelpers using the list's own ordering, optionally reverses it, then lays the
    /// entries out top to bottom. With "None" the sort is skipped and the current order is kept. A
    /// repeated "None" can still reverse it, through the second branch below.
    /// </summary>
    public void FilterMatches()
    {
        if (multFilter != "None")
        {
            matchHelpers.Sort();
        }
        // For "NumPlayers", "LevelName" and "Mutators", the first pass after a change of filter is
        // reversed. Repeats alternate: with prev equal to the filter, the first repeat only sets
        // the flag and leaves the ascending order, and the next repeat clears it and reverses.
        if (multFilter == "NumPlayers" || multFilter == "LevelName" || multFilter == "Mutators")
        {
            if (multFilter != prevMultFilter)
            {
                matchHelpers.Reverse();
            }
            else
            {
                if (!justFilteredReverse)
                {
                    justFilteredReverse = true;
                }
                else
                {
                    justFilteredReverse = false;
                    matchHelpers.Reverse();
                }
            }
        }
        else if (!(multFilter != prevMultFilter))
        {
            // Every other filter starts ascending when newly chosen, because no branch reverses
            // it. Repeated selection of the same filter then alternates: reversed (flag set),
            // ascending (flag cleared), reversed, and so on.
            if (!justFilteredReverse)
            {
                matchHelpers.Reverse();
                justFilteredReverse = true;
            }
            else
            {
                justFilteredReverse = false;
            }
        }

        // i counts the entries in the sorted order, so each listing's vertical position follows
        // its rank.
        int i = 0;
        foreach (MenuButtonHelper mbh in matchHelpers)
        {
            // Rows are 60 units apart, starting at matchListingYOffset. For example, with an
            // offset of 0 the third entry (i = 2) lands at y = -120, with x fixed at -20.
            mbh.transform.localPosition = new Vector2(-20f, i * -60 + matchListingYOffset);
            i++;
        }
        // Started after the positions are set, so the scrolling setup sees the final layout. The
        // argument passed is false.
        StartCoroutine(SetGameListingScrolling(false));
    }

    /// <summary>
    /// Steps the filter forward: None → PasswordProtected → (Friends, only if gc.consoleVersion) →
    /// NumPlayers → GameName → HostName. After HostName it goes to VersionNum with UNet
    /// matchmaking, otherwise to LevelName → Mutators → VersionNum, and then back to None.
    /// </summary>
    public void PressedIncreaseFilter()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        // The old filter is saved and the reverse flag cleared before the change. Because the new
        // value always differs from the old one here, FilterMatches treats each step as a fresh
        // selection.
        prevMultFilter = multFilter;
        justFilteredReverse = false;
        if (multFilter == "None" || multFilter == "" || multFilter == null)
        {
            multFilter = "PasswordProtected";
        }
        else if (multFilter == "PasswordProtected")
        {
            // Friends is entered only on console from this direction. If it is already selected on
            // any build, the next branch moves on to NumPlayers.
            if (gc.consoleVersion)
            {
                multFilter = "Friends";
            }
            else
            {
                multFilter = "NumPlayers";
            }
        }
        else if (multFilter == "Friends")
        {
            multFilter = "NumPlayers";
        }
        else if (multFilter == "NumPlayers")
        {
            multFilter = "GameName";
        }
        else if (multFilter == "GameName")
        {
            multFilter = "HostName";
        }
        else if (multFilter == "HostName")
        {
            // With UNet matchmaking, LevelName and Mutators are skipped. HostName jumps straight
            // to VersionNum.
            if (gc.usingUNetMatchmaking)
            {
                multFilter = "VersionNum";
            }
            else
            {
                multFilter = "LevelName";
            }
        }
        else if (multFilter == "LevelName")
        {
            multFilter = "Mutators";
        }
        else if (multFilter == "Mutators")
        {
            multFilter = "VersionNum";
        }
        else if (multFilter == "VersionNum")
        {
            multFilter = "None";
        }
        SetFilterText();
    }

    /// <summary>
    /// Steps the filter backward. None, empty or null → VersionNum. From there it goes to HostName
    /// under UNet matchmaking, otherwise Mutators → LevelName → HostName. Then GameName →
    /// NumPlayers → (Friends on console) → PasswordProtected → None.
    /// </summary>
    public void PressedDecreaseFilter()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        prevMultFilter = multFilter;
        justFilteredReverse = false;
        if (multFilter == "None" || multFilter == "" || multFilter == null)
        {
            multFilter = "VersionNum";
        }
        else if (multFilter == "PasswordProtected")
        {
            multFilter = "None";
        }
        else if (multFilter == "NumPlayers")
        {
            // Going backward, Friends is reached from NumPlayers only on console. Friends itself
            // always steps back to PasswordProtected.
            if (gc.consoleVersion)
            {
                multFilter = "Friends";
            }
            else
            {
                multFilter = "PasswordProtected";
            }
        }
        else if (multFilter == "Friends")
        {
            multFilter = "PasswordProtected";
        }
        else if (multFilter == "GameName")
        {
            multFilter = "NumPlayers";
        }
        else if (multFilter == "HostName")
        {
            multFilter = "GameName";
        }
        else if (multFilter == "LevelName")
        {
            multFilter = "HostName";
        }
        else if (multFilter == "Mutators")
        {
            multFilter = "LevelName";
        }
        else if (multFilter == "VersionNum")
        {
            // Mirrors the forward branch at HostName. Under UNet matchmaking, LevelName and
            // Mutators are skipped.
            if (gc.usingUNetMatchmaking)
            {
                multFilter = "HostName";
            }
            else
            {
                multFilter = "Mutators";
            }
        }
        SetFilterText();
    }

    /// <summary>
    /// Sets the filter from a clicked heading. Clicking the same heading again leaves
    /// prevMultFilter equal to multFilter, so FilterMatches flips between ascending and reversed.
    /// For example, GameName, then GameName again, then a third time gives reversed, ascending,
    /// reversed.
    /// </summary>
    public void PressedFilterHeading(string filterType)
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        // The reverse flag is cleared only when the previous two selections differ. This is
        // compared before prevMultFilter is overwritten. A run of clicks on one heading therefore
        // keeps toggling instead of restarting.
        if (prevMultFilter != multFilter)
        {
            justFilteredReverse = false;
        }
        prevMultFilter = multFilter;
        multFilter = filterType;
        SetFilterText();
    }

    /// <summary>
    /// Flips gc.musicOn and mirrors it into session data. Turning music off stops gc.musicPlayer.
    /// Turning it on calls MusicPlay. The button label text is set directly to the On/Off string
    /// instead of going through nameDB.
    /// </summary>
    public void PressedMusicSetting()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.musicOn)
        {
            gc.musicOn = false;
            gc.sessionDataBig.musicOn = false;
            gc.musicPlayer.Stop();
            transform.Find("MusicSetting").GetComponentInChildren<Text>().text = "Music: Off";
        }
        else
        {
            gc.musicOn = true;

            gc.sessionDataBig.musicOn = true;

            gc.audioHandler.MusicPlay();
            transform.Find("MusicSetting").GetComponentInChildren<Text>().text = "Music: On";
        }

    }

    /// <summary>
    /// Shows playerLimitSetting as a plain number on the host screen's PlayerLimitButton.
    /// </summary>
    public void SetPlayerLimitText()
    {
        multiplayerHostContent.transform.Find("PlayerLimitButton").transform.Find("Text2").GetComponent<Text>().text = ("" + playerLimitSetting);
    }

    /// <summary>
    /// Steps the player limit by one, held between 2 and 4. Pressing at 4 leaves it at 4 but still
    /// refreshes the label.
    /// </summary>
    public void PressedIncreasePlayerLimit()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (playerLimitSetting < 4)
        {
            playerLimitSetting++;
        }
        SetPlayerLimitText();
    }

    /// <summary>
    /// Lowers the limit by one, never below 2. The label is rewritten even when the value does not
    /// change.
    /// </summary>
    public void PressedDecreasePlayerLimit()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (playerLimitSetting > 2)
        {
            playerLimitSetting--;
        }
        SetPlayerLimitText();
    }

    /// <summary>
    /// Turns a level setting key into display text. "NewGame" shows "1" while multCampaignData
    /// exists and "1-1" otherwise. "FloorN" shows "N-1", for example "Floor3" → "3-1". Any other
    /// key, such as "HomeBase" or "ResumeSavedGame", is looked up in nameDB under "Interface".
    /// </summary>
    public void SetLevelTextGeneral(Text myText, string mySetting)
    {
        if (mySetting == "NewGame")
        {
            if (gc.sessionDataBig.multCampaignData != null)
            {
                myText.text = "1";
            }
            else
            {
                myText.text = "1-1";
            }
        }
        else if (mySetting == "Floor2")
        {
            myText.text = "2-1";
        }
        else if (mySetting == "Floor3")
        {
            myText.text = "3-1";
        }
        else if (mySetting == "Floor4")
        {
            myText.text = "4-1";
        }
        else if (mySetting == "Floor5")
        {
            myText.text = "5-1";
        }
        else
        {
            myText.text = gc.nameDB.GetName(mySetting, "Interface");
        }
    }

    /// <summary>
    /// Host-screen wrapper: writes levelSettingHost into LevelHostButton's Text2 through
    /// SetLevelTextGeneral.
    /// </summary>
    public void SetLevelTextHost()
    {
        Text num = multiplayerHostContent.transform.Find("LevelHostButton").transform.Find("Text2").GetComponent<Text>();

        SetLevelTextGeneral(num, levelSettingHost);
    }

    /// <summary>
    /// Steps levelSettingHost forward. In gc.freeVersion nothing changes, but the label is still
    /// refreshed.
    /// </summary>
    public void PressedIncreaseLevelHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (!gc.freeVersion)
        {
            // While multCampaignData exists, only NewGame and ResumeSavedGame take part. NewGame
            // moves to ResumeSavedGame only if canResumeSavedMultGame is set. Any floor or
            // HomeBase value is left as it is.
            if (gc.sessionDataBig.multCampaignData != null)
            {
                if (levelSettingHost == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingHost = "NewGame";
                    }
                    else
                    {
                        levelSettingHost = "ResumeSavedGame";
                    }
                }
                else if (levelSettingHost == "ResumeSavedGame")
                {
                    levelSettingHost = "NewGame";
                }
            }
            else
            {

                // Without campaign data, the order is NewGame → Floor2 → … → Floor5 → HomeBase →
                // (ResumeSavedGame if resumable) → NewGame. Any floor whose next floor is locked
                // jumps to HomeBase. For example, with Floor2 and Floor3 unlocked: NewGame →
                // Floor2 → Floor3 → HomeBase → NewGame.
                if (levelSettingHost == "NewGame")
                {
                    if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor2";
                    }
                    else
                    {
                        levelSettingHost = "HomeBase";
                    }
                }
                else if (levelSettingHost == "Floor2")
                {
                    if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor3";
                    }
                    else
                    {
                        levelSettingHost = "HomeBase";
                    }
                }
                else if (levelSettingHost == "Floor3")
                {
                    if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor4";
                    }
                    else
                    {
                        levelSettingHost = "HomeBase";
                    }
                }
                else if (levelSettingHost == "Floor4")
                {
                    if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor5";
                    }
                    else
                    {
                        levelSettingHost = "HomeBase";
                    }
                }
                else if (levelSettingHost == "Floor5")
                {
                    levelSettingHost = "HomeBase";
                }
                else if (levelSettingHost == "HomeBase")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingHost = "NewGame";
                    }
                    else
                    {
                        levelSettingHost = "ResumeSavedGame";
                    }
                }
                else if (levelSettingHost == "ResumeSavedGame")
                {
                    levelSettingHost = "NewGame";
                }
            }
        }
        
        SetLevelTextHost();
    }

    /// <summary>
    /// Steps levelSettingHost backward. With campaign data it toggles NewGame and ResumeSavedGame
    /// exactly like the forward handler.
    /// </summary>
    public void PressedDecreaseLevelHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (!gc.freeVersion)
        {
            if (gc.sessionDataBig.multCampaignData != null)
            {
                if (levelSettingHost == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingHost = "NewGame";
                    }
                    else
                    {
                        levelSettingHost = "ResumeSavedGame";
                    }
                }
                else if (levelSettingHost == "ResumeSavedGame")
                {
                    levelSettingHost = "NewGame";
                }
            }
            else
            {

                // Backward order is NewGame → (ResumeSavedGame if resumable) → HomeBase → highest
                // unlocked floor → lower floors → NewGame.
                if (levelSettingHost == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingHost = "HomeBase";
                    }
                    else
                    {
                        levelSettingHost = "ResumeSavedGame";
                    }
                }
                else if (levelSettingHost == "HomeBase")
                {
                    // From HomeBase the unlocks are checked from Floor5 down, so the first
                    // unlocked floor found is chosen. For example, with only Floor2 and Floor3
                    // unlocked, the next value is Floor3. With none unlocked it is NewGame.
                    if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor5";
                    }
                    else if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor4";
                    }
                    else if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor3";
                    }
                    else if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                    {
                        levelSettingHost = "Floor2";
                    }
                    else
                    {
                        levelSettingHost = "NewGame";
                    }
                }
                else if (levelSettingHost == "Floor2")
                {
                    // Stepping down between floors checks no unlocks. Each floor goes to the one
                    // below it, and Floor2 goes back to NewGame.
                    levelSettingHost = "NewGame";
                }
                else if (levelSettingHost == "Floor3")
                {
                    levelSettingHost = "Floor2";
                }
                else if (levelSettingHost == "Floor4")
                {
                    levelSettingHost = "Floor3";
                }
                else if (levelSettingHost == "Floor5")
                {
                    levelSettingHost = "Floor4";
                }
                else if (levelSettingHost == "ResumeSavedGame")
                {
                    levelSettingHost = "HomeBase";
                }
            }
        }
        SetLevelTextHost();
    }

    /// <summary>
    /// LAN-screen wrapper: writes levelSettingLAN into LevelLANButton's Text2 through
    /// SetLevelTextGeneral.
    /// </summary>
    public void SetLevelTextLAN()
    {
        Text num = multiplayerLANContent.transform.Find("LevelLANButton").transform.Find("Text2").GetComponent<Text>();

        SetLevelTextGeneral(num, levelSettingLAN);
    }

    /// <summary>
    /// Same forward cycle and unlock checks as PressedIncreaseLevelHost, applied to
    /// levelSettingLAN. Both handlers read the same canResumeSavedMultGame flag.
    /// </summary>
    public void PressedIncreaseLevelLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (!gc.freeVersion)
        {
            if (gc.sessionDataBig.multCampaignData != null)
            {
                if (levelSettingLAN == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingLAN = "NewGame";
                    }
                    else
                    {
                        levelSettingLAN = "ResumeSavedGame";
                    }
                }
                else if (levelSettingLAN == "ResumeSavedGame")
                {
                    levelSettingLAN = "NewGame";
                }
            }
            else
            {

                if (levelSettingLAN == "NewGame")
                {
                    if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor2";
                    }
                    else
                    {
                        levelSettingLAN = "HomeBase";
                    }
                }
                else if (levelSettingLAN == "Floor2")
                {
                    if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor3";
                    }
                    else
                    {
                        levelSettingLAN = "HomeBase";
                    }
                }
                else if (levelSettingLAN == "Floor3")
                {
                    if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor4";
                    }
                    else
                    {
                        levelSettingLAN = "HomeBase";
                    }
                }
                else if (levelSettingLAN == "Floor4")
                {
                    if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor5";
                    }
                    else
                    {
                        levelSettingLAN = "HomeBase";
                    }
                }
                else if (levelSettingLAN == "Floor5")
                {
                    levelSettingLAN = "HomeBase";
                }
                else if (levelSettingLAN == "HomeBase")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingLAN = "NewGame";
                    }
                    else
                    {
                        levelSettingLAN = "ResumeSavedGame";
                    }
                }
                else if (levelSettingLAN == "ResumeSavedGame")
                {
                    levelSettingLAN = "NewGame";
                }
            }
            
        }
        SetLevelTextLAN();
    }

    /// <summary>
    /// Same backward cycle as PressedDecreaseLevelHost, applied to levelSettingLAN.
    /// </summary>
    public void PressedDecreaseLevelLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (!gc.freeVersion)
        {
            if (gc.sessionDataBig.multCampaignData != null)
            {
                if (levelSettingLAN == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingLAN = "NewGame";
                    }
                    else
                    {
                        levelSettingLAN = "ResumeSavedGame";
                    }
                }
                else if (levelSettingLAN == "ResumeSavedGame")
                {
                    levelSettingLAN = "NewGame";
                }
            }
            else
            {

                if (levelSettingLAN == "NewGame")
                {
                    if (!canResumeSavedMultGame)
                    {
                        levelSettingLAN = "HomeBase";
                    }
                    else
                    {
                        levelSettingLAN = "ResumeSavedGame";
                    }
                }
                else if (levelSettingLAN == "HomeBase")
                {
                    if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor5";
                    }
                    else if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor4";
                    }
                    else if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor3";
                    }
                    else if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                    {
                        levelSettingLAN = "Floor2";
                    }
                    else
                    {
                        levelSettingLAN = "NewGame";
                    }
                }
                else if (levelSettingLAN == "Floor2")
                {
                    levelSettingLAN = "NewGame";
                }
                else if (levelSettingLAN == "Floor3")
                {
                    levelSettingLAN = "Floor2";
                }
                else if (levelSettingLAN == "Floor4")
                {
                    levelSettingLAN = "Floor3";
                }
                else if (levelSettingLAN == "Floor5")
                {
                    levelSettingLAN = "Floor4";
                }
                else if (levelSettingLAN == "ResumeSavedGame")
                {
                    levelSettingLAN = "HomeBase";
                }
            }
        }
        SetLevelTextLAN();
    }

    /// <summary>
    /// Shows the resolution at index resNum as "widthxheight", for example "1920x1080". resNum must
    /// already be a valid index into resolutions.
    /// </summary>
    public void SetResolutionText()
    {
        Text resolutionText = settingsGraphicsContent.transform.Find("ResolutionButton").transform.Find("Text2").GetComponent<Text>();
        // When the firstGraphicsSelect panel is active, its own ResolutionButton gets the text
        // instead of the regular graphics settings panel.
        if (firstGraphicsSelect.activeSelf)
        {
            resolutionText = firstGraphicsSelect.transform.Find("ResolutionButton").transform.Find("Text2").GetComponent<Text>();
        }
        resolutionText.text = resolutions[resNum].width + "x" + resolutions[resNum].height;
    }

    /// <summary>
    /// Moves resNum up and wraps it past the end. For example, with 3 resolutions, index 2 → 3 → 0.
    /// Only the index and the label change here.
    /// </summary>
    public void PressedIncreaseResolution()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        resNum++;
        if (resNum >= resolutions.Length)
        {
            resNum = 0;
        }
        SetResolutionText();
    }

    /// <summary>
    /// Moves resNum down and wraps it below zero. For example, with 3 resolutions, index 0 → -1 →
    /// 2.
    /// </summary>
    public void PressedDecreaseResolution()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        resNum--;
        if (resNum < 0)
        {
            resNum = resolutions.Length - 1;
        }
        SetResolutionText();
    }

    /// <summary>
    /// Writes the On or Off label for gc.sessionDataBig.fullScreen. It uses the same
    /// firstGraphicsSelect redirection as the resolution label.
    /// </summary>
    public void SetFullScreenText()
    {
        Text fullScreenText = settingsGraphicsContent.transform.Find("FullScreenButton").transform.Find("Text2").GetComponent<Text>();
        if (firstGraphicsSelect.activeSelf)
        {
            fullScreenText = firstGraphicsSelect.transform.Find("FullScreenButton").transform.Find("Text2").GetComponent<Text>();
        }

        if (gc.sessionDataBig.fullScreen)
        {
            fullScreenText.text = gc.nameDB.GetName("On", "Interface");
        }
        else
        {
            fullScreenText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Increase and decrease both just flip the full-screen flag, so either arrow toggles it. Only
    /// the stored flag and the label change here.
    /// </summary>
    public void PressedIncreaseFullScreen()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.fullScreen)
        {
            gc.sessionDataBig.fullScreen = false;
        }
        else
        {
            gc.sessionDataBig.fullScreen = true;
        }
        SetFullScreenText();
    }

    public void PressedDecreaseFullScreen()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.fullScreen)
        {
            gc.sessionDataBig.fullScreen = false;
        }
        else
        {
            gc.sessionDataBig.fullScreen = true;
        }
        SetFullScreenText();
    }

    /// <summary>
    /// Shows musicVol as a plain number on MusicVolumeButton.
    /// </summary>
    public void SetMusicVolText()
    {
        settingsAudioContent.transform.Find("MusicVolumeButton").transform.Find("Text2").GetComponent<Text>().text = "" + musicVol;
    }
    /// <summary>
    /// Raises music volume by 5 while it is below 100. Starting from a multiple of 5, this keeps
    /// the value within 0–100.
    /// </summary>
    public void PressedIncreaseMusicVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (musicVol < 100)
        {
            musicVol += 5;
        }

        // Both the session copy and gc.musicVolume take the new value before SetMusicVol runs. The
        // label is refreshed last.
        gc.sessionDataBig.musicVolume = musicVol;
        gc.musicVolume = musicVol;

        gc.audioHandler.SetMusicVol();
        SetMusicVolText();

    }

    /// <summary>
    /// Lowers music volume by 5 while it is above 0. The value is then pushed to both copies and to
    /// the audio handler, the same way as on increase.
    /// </summary>
    public void PressedDecreaseMusicVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (musicVol > 0)
        {
            musicVol -= 5;
        }

        gc.sessionDataBig.musicVolume = musicVol;
        gc.musicVolume = musicVol;

        gc.audioHandler.SetMusicVol();
        SetMusicVolText();
    }

    /// <summary>
    /// Shows SFXVol as a plain number on SFXVolumeButton.
    /// </summary>
    public void SetSFXVolText()
    {
        settingsAudioContent.transform.Find("SFXVolumeButton").transform.Find("Text2").GetComponent<Text>().text = "" + SFXVol;
    }

    /// <summary>
    /// Raises SFX volume in steps of 5 while it is below 100. It then stores the value in session
    /// data and on gc, and calls ChangeAllSoundVolumes.
    /// </summary>
    public void PressedIncreaseSFXVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (SFXVol < 100)
        {
            SFXVol += 5;
        }

        gc.sessionDataBig.SFXVolume = SFXVol;
        gc.SFXVolume = SFXVol;
        gc.audioHandler.ChangeAllSoundVolumes();
        SetSFXVolText();


    }

    /// <summary>
    /// Lowers SFX volume in steps of 5 while it is above 0, then applies it the same way as the
    /// increase handler.
    /// </summary>
    public void PressedDecreaseSFXVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (SFXVol > 0)
        {
            SFXVol -= 5;
        }

        gc.sessionDataBig.SFXVolume = SFXVol;
        gc.SFXVolume = SFXVol;
        gc.audioHandler.ChangeAllSoundVolumes();
        SetSFXVolText();
    }

    /// <summary>
    /// Labels the SoundWhenUnfocused button On or Off from gc.soundWhenUnfocused.
    /// </summary>
    public void SetSoundWhenUnfocusedText()
    {
        bool equals;
        Text component = settingsAudioContent.transform.Find("SoundWhenUnfocusedButton").transform.Find("Text2").GetComponent<Text>();
        equals = gc.soundWhenUnfocused;
        if (equals)
        {
            if (equals == true)
            {
                component.text = gc.nameDB.GetName("On", "Interface");
                return;
            }
        }
        else
        {
            component.text = gc.nameDB.GetName("Off", "Interface");
            return;

        }
    }

    /// <summary>
    /// Flips gc.soundWhenUnfocused and copies it into session data, so the two stay equal after
    /// each press.
    /// </summary>
    public void PressedIncreaseSoundWhenUnfocused()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.soundWhenUnfocused)
        {
            gc.soundWhenUnfocused = false;
        }
        else
        {
            gc.soundWhenUnfocused = true;
        }

        gc.sessionDataBig.soundWhenUnfocused = gc.soundWhenUnfocused;

        SetSoundWhenUnfocusedText();
    }

    /// <summary>
    /// Three states come from two flags. Disabled shows "Off" whatever the halved flag says.
    /// Otherwise halved shows "Low", and neither shows "High".
    /// </summary>
    public void SetScreenShakeText()
    {
        Text shakeText = settingsGameplayContent.transform.Find("ScreenShakeButton").transform.Find("Text2").GetComponent<Text>();
        if (gc.screenShakeDisabled)
        {
            shakeText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else
        {
            if (gc.screenShakeHalved)
            {
                shakeText.text = gc.nameDB.GetName("Low", "Interface");
            }
            else
            {
                shakeText.text = gc.nameDB.GetName("High", "Interface");
            }
        }
    }

    /// <summary>
    /// Forward cycle is Off → Low → High → Off. Each branch writes both flags, so after a press
    /// they are never both true.
    /// </summary>
    public void PressedIncreaseScreenShake()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.screenShakeDisabled)
        {
            gc.screenShakeDisabled = false;
            gc.screenShakeHalved = true;
        }
        else
        {
            if (gc.screenShakeHalved)
            {
                gc.screenShakeDisabled = false;
                gc.screenShakeHalved = false;
            }
            else
            {
                gc.screenShakeDisabled = true;
                gc.screenShakeHalved = false;
            }
        }

        // The session copies are written after both gc flags are final, so session data always
        // holds a matching pair.
        gc.sessionDataBig.screenShakeDisabled = gc.screenShakeDisabled;
        gc.sessionDataBig.screenShakeHalved = gc.screenShakeHalved;
        SetScreenShakeText();
    }

    /// <summary>
    /// Backward cycle is Off → High → Low → Off, the reverse of the increase handler.
    /// </summary>
    public void PressedDecreaseScreenShake()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.screenShakeDisabled)
        {
            gc.screenShakeDisabled = false;
            gc.screenShakeHalved = false;
        }
        else
        {
            if (gc.screenShakeHalved)
            {
                gc.screenShakeDisabled = true;
                gc.screenShakeHalved = false;
            }
            else
            {
                gc.screenShakeDisabled = false;
                gc.screenShakeHalved = true;
            }
        }

        gc.sessionDataBig.screenShakeDisabled = gc.screenShakeDisabled;
        gc.sessionDataBig.screenShakeHalved = gc.screenShakeHalved;
        SetScreenShakeText();
    }

    /// <summary>
    /// Labels the Blood button On or Off from gc.bloodEnabled.
    /// </summary>
    public void SetBloodTypeText()
    {
        bool equals;
        Text component = settingsGameplayContent.transform.Find("BloodButton").transform.Find("Text2").GetComponent<Text>();
        equals = gc.bloodEnabled;
        if (equals)
        {
            if (equals == true)
            {
                component.text = gc.nameDB.GetName("On", "Interface");
                return;
            }
        }
        else
        {
            component.text = gc.nameDB.GetName("Off", "Interface");
            return;

        }
    }

    /// <summary>
    /// Flips gc.bloodEnabled and mirrors it into session data. The decrease handler does exactly
    /// the same.
    /// </summary>
    public void PressedIncreaseBloodType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.bloodEnabled)
        {
            gc.bloodEnabled = false;
        }
        else
        {
            gc.bloodEnabled = true;
        }

        gc.sessionDataBig.bloodEnabled = gc.bloodEnabled;

        SetBloodTypeText();
    }

    public void PressedDecreaseBloodType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.bloodEnabled)
        {
            gc.bloodEnabled = false;
        }
        else
        {
            gc.bloodEnabled = true;
        }

        gc.sessionDataBig.bloodEnabled = gc.bloodEnabled;
        SetBloodTypeText();
    }

    /// <summary>
    /// Labels the AlienFX button from gc.sessionDataBig.alienFXEnabled. Unlike blood or sound, this
    /// setting has no separate copy on gc.
    /// </summary>
    public void SetAlienFXText()
    {
        bool equals;
        Text component = settingsGameplayContent.transform.Find("AlienFXButton").transform.Find("Text2").GetComponent<Text>();
        equals = gc.sessionDataBig.alienFXEnabled;
        if (equals)
        {
            if (equals == true)
            {
                component.text = gc.nameDB.GetName("On", "Interface");
                return;
            }
        }
        else
        {
            component.text = gc.nameDB.GetName("Off", "Interface");
            return;

        }
    }

    /// <summary>
    /// Toggles AlienFX in session data. InitializeAlienFX is called only on the transition to
    /// enabled. Disabling changes just the flag.
    /// </summary>
    public void PressedIncreaseAlienFX()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.alienFXEnabled)
        {
            gc.sessionDataBig.alienFXEnabled = false;
        }
        else
        {
            gc.sessionDataBig.alienFXEnabled = true;
            gc.alienFX.InitializeAlienFX();
        }

        SetAlienFXText();
    }

    public void PressedDecreaseAlienFX()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.alienFXEnabled)
        {
            gc.sessionDataBig.alienFXEnabled = false;
        }
        else
        {
            gc.sessionDataBig.alienFXEnabled = true;

            gc.alienFX.InitializeAlienFX();
        }

        SetAlienFXText();
    }

    /// <summary>
    /// Shows the font label. Any value other than the two known fonts, including null, is shown as
    /// NormalFont and written back into session data as "NormalFont".
    /// </summary>
    public void SetFontSelectionText()
    {

        Text component = settingsGameplayContent.transform.Find("FontSelectionButton").transform.Find("Text2").GetComponent<Text>();
        string text = gc.sessionDataBig.fontSelection;
        switch (text)
        {
            case "NormalFont":
            {
                component.text = gc.nameDB.GetName("NormalFont", "Interface");
                break;
            }
            case "AlternateFont":
            {
                component.text = gc.nameDB.GetName("AlternateFont", "Interface");
                break;
            }
            default:
            {
                component.text = gc.nameDB.GetName("NormalFont", "Interface");
                gc.sessionDataBig.fontSelection = "NormalFont";
                break;
            }
        }
    }



    /// <summary>
    /// Font changes are refused while gc.sessionDataBig.startedGame or gc.levelEditing is set. In
    /// that case a "CantChangeFontSelection" notification opens and nothing else changes.
    /// </summary>
    public void PressedIncreaseFontSelection()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.startedGame || gc.levelEditing)
        {
            notificationType = "CantChangeFontSelection";
            OpenNotification();
        }
        else
        {

            // This is a two-way toggle. Anything other than "NormalFont" becomes "NormalFont". The
            // local fontSelection field is then copied from session data so both agree.
            if (gc.sessionDataBig.fontSelection == "NormalFont")
            {
                gc.sessionDataBig.fontSelection = "AlternateFont";
            }
            else
            {
                gc.sessionDataBig.fontSelection = "NormalFont";
            }

            fontSelection = gc.sessionDataBig.fontSelection;
            SetFontSelectionText();
        }
    }

    /// <summary>
    /// Identical to PressedIncreaseFontSelection: the same lock check and the same two-way toggle.
    /// </summary>
    public void PressedDecreaseFontSelection()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.startedGame || gc.levelEditing)
        {
            notificationType = "CantChangeFontSelection";
            OpenNotification();
        }
        else
        {

            if (gc.sessionDataBig.fontSelection == "NormalFont")
            {
                gc.sessionDataBig.fontSelection = "AlternateFont";
            }
            else
            {
                gc.sessionDataBig.fontSelection = "NormalFont";
            }

            fontSelection = gc.sessionDataBig.fontSelection;
            SetFontSelectionText();
        }
    }

    /// <summary>
    /// Labels the EndLevelTimer button On or Off from gc.sessionDataBig.endLevelTimer.
    /// </summary>
    public void SetEndLevelTimerText()
    {
        bool equals;
        Text component = settingsGameplayContent.transform.Find("EndLevelTimerButton").transform.Find("Text2").GetComponent<Text>();
        equals = gc.sessionDataBig.endLevelTimer;
        if (equals)
        {
            if (equals == true)
            {
                component.text = gc.nameDB.GetName("On", "Interface");
                return;
            }
        }
        else
        {
            component.text = gc.nameDB.GetName("Off", "Interface");
            return;

        }
    }

    /// <summary>
    /// Flips the end-level timer flag in session data and refreshes its label.
    /// </summary>
    public void PressedIncreaseEndLevelTimer()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.endLevelTimer)
        {
            gc.sessionDataBig.endLevelTimer = false;
        }
        else
        {
            gc.sessionDataBig.endLevelTimer = true;
        }

        SetEndLevelTimerText();
    }

    /// <summary>
    /// Labels the co-op camera mode from gc.sessionDataBig.splitScreenMode. "FullAndSplit" and
    /// "Full" set their label and return. Any value outside the three known modes returns early and
    /// leaves the label unchanged.
    /// </summary>
    public void Set2PlayerCameraText()
    {
        Text component = settingsGameplayContent.transform.Find("CoopCameraButton").transform.Find("Text2").GetComponent<Text>();
        string text = gc.sessionDataBig.splitScreenMode;
        if (text != "FullAndSplit")
        {
            if (text != "Full")
            {
                if (text != "Split")
                {
                    return;
                }
            }
            else
            {
                component.text = gc.nameDB.GetName("Full", "Interface");
                return;
            }
        }
        else
        {
            component.text = gc.nameDB.GetName("FullAndSplit", "Interface");
            return;
        }

        // Only "Split" reaches this point. It is also the only mode that may reposition cameras.
        component.text = gc.nameDB.GetName("Split", "Interface");

        // In co-op, each camera container is moved to its own player's x and y at z = -10. This
        // happens on every label refresh while the mode is "Split".
        if (gc.coopMode)
        {
            gc.cameraContainerS1.transform.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, -10);
            gc.cameraContainerS2.transform.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, -10);
        }
    }

    /// <summary>
    /// Cycles splitScreenMode FullAndSplit → Full → Split → FullAndSplit. An unrecognised value
    /// stays unchanged.
    /// </summary>
    public void PressedIncrease2PlayerCamera()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (gc.sessionDataBig.splitScreenMode == "FullAndSplit")
        {
            gc.sessionDataBig.splitScreenMode = "Full";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Full")
        {
            gc.sessionDataBig.splitScreenMode = "Split";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Split")
        {
            gc.sessionDataBig.splitScreenMode = "FullAndSplit";
        }

        // gc.noCameraSwitch is cleared on every press, whether or not the mode changed, and before
        // the label refresh.
        gc.noCameraSwitch = false;
        Set2PlayerCameraText();
    }
}
