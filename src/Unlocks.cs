/*
 * Keeps the persistent catalog of unlockable content in gc.sessionDataBig.unlocks and moves it to
 * and from storage. LoadUnlockData and LoadUnlockData2 read a saved UnlockSaveData and stage its
 * entries in tempUnlocks. LoadInitialUnlocks then rebuilds the catalog in code, keeping each saved
 * entry's unlocked flag and progress but reapplying code-defined costs and relations, and sorts
 * the result into per-type lists and static counts. Gameplay calls DoUnlock or DoUnlockProgress,
 * which mark entries, raise notifications and achievements, and schedule SaveUnlockData.
 * SaveUnlockData writes through a temp file and rotates backups. Every unlock and every
 * achievement grant first passes CanDoUnlocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using XGamingRuntime;

/// <summary>
/// A MonoBehaviour so it can run coroutines for deferred saves, delayed backups and waits on the
/// achievement service. Most state lives in gc.sessionDataBig; this component holds only the staged
/// tempUnlocks, the version lists and a few guard flags.
/// </summary>
public class Unlocks : MonoBehaviour
{
	/// <summary>
	/// Caches the GameController singleton and fixes the thresholds that UnlockProgressCompleted
	/// tests and GetSpecialUnlockInfo prints. The load, save and copy paths read
	/// GameController.gameController again themselves rather than relying on this cached value.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.gangbangerUnlockAmount = 10;
		this.gravestoneUnlockAmount = 20;
		this.fireUnlockAmount = 5;
		this.bartenderUnlockAmount = 10;
		this.slavemasterUnlockAmount = 4;
		this.werewolfUnlockAmount = 10;
	}

	/// <summary>
	/// Zeroes every static per-type counter on Unlock, including the character-creation and
	/// free-item counts. PostDeleteData calls this before the session objects are destroyed, so the
	/// next catalog build counts from zero.
	/// </summary>
	public void ResetStaticVars()
	{
		Unlock.extraCount = 0;
		Unlock.homeBaseCount = 0;
		Unlock.agentCount = 0;
		Unlock.bigQuestCount = 0;
		Unlock.challengeCount = 0;
		Unlock.floorCount = 0;
		Unlock.traitCount = 0;
		Unlock.traitCountCharacterCreation = 0;
		Unlock.abilityCount = 0;
		Unlock.itemCount = 0;
		Unlock.itemCountCharacterCreation = 0;
		Unlock.itemCountFree = 0;
		Unlock.loadoutCount = 0;
		Unlock.achievementCount = 0;
	}

	/// <summary>
	/// Grants an achievement only while CanDoUnlocks holds, so custom levels, sandbox, free or demo
	/// builds and over-budget custom characters never award one. Consoles go through
	/// consoleFunctions and skip steamGog entirely. On other builds a call made before steamGog is
	/// initialized is silently dropped; SetInitialAchievements2 later re-sends every unlocked
	/// Agent, Floor and Extra achievement, which covers that gap.
	/// </summary>
	public void SetAchievement(string achievementName)
	{
		if (this.CanDoUnlocks())
		{
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.SetAchievement(achievementName);
				return;
			}
			// Each single grant is committed at once with StoreStats. Batch callers avoid a commit
			// per item by using ClearAchievementLight and storing once at the end.
			if (this.gc.steamGog.Initialized())
			{
				this.gc.steamGog.SetAchievement(achievementName);
				this.gc.steamGog.StoreStats();
			}
		}
	}

	/// <summary>
	/// Unlike SetAchievement, clearing is not gated by CanDoUnlocks. The non-console path also
	/// requires sessionDataBig.usingSteam and commits immediately with StoreStats.
	/// </summary>
	public void ClearAchievement(string achievementName)
	{
		if (this.gc.consoleVersion)
		{
			this.gc.consoleFunctions.RemoveAchievement(achievementName);
			return;
		}
		if (this.gc.sessionDataBig.usingSteam && this.gc.steamGog.Initialized())
		{
			this.gc.steamGog.ClearAchievement(achievementName);
			this.gc.steamGog.StoreStats();
		}
	}

	/// <summary>
	/// Clears without committing, so many clears can share one StoreStats afterwards. It checks
	/// only steamGog.Initialized, not usingSteam.
	/// </summary>
	public void ClearAchievementLight(string achievementName)
	{
		if (this.gc.consoleVersion)
		{
			this.gc.consoleFunctions.RemoveAchievement(achievementName);
			return;
		}
		if (this.gc.steamGog.Initialized())
		{
			this.gc.steamGog.ClearAchievement(achievementName);
		}
	}

	/// <summary>
	/// Clears every achievement name this class can grant. That covers the Extra names and the
	/// Floor_ and Agent_ names, which are built as type, underscore, name, the same format DoUnlock
	/// and SetInitialAchievements2 send. Each name goes through the Light variant, and everything
	/// is committed once at the end.
	/// </summary>
	public void ClearAllAchievements()
	{
		this.ClearAchievementLight("CompleteAnyLevel");
		this.ClearAchievementLight("CompleteLevel1");
		this.ClearAchievementLight("CompleteLevel2");
		this.ClearAchievementLight("CompleteLevel3");
		this.ClearAchievementLight("CompleteLevel4");
		this.ClearAchievementLight("CompleteLevel5");
		this.ClearAchievementLight("CompleteLevel6");
		this.ClearAchievementLight("WinElection");
		this.ClearAchievementLight("KillMayor");
		this.ClearAchievementLight("NonViolentWin");
		this.ClearAchievementLight("BadEnding");
		this.ClearAchievementLight("CompleteAnyBigQuest");
		this.ClearAchievementLight("Floor_Floor2");
		this.ClearAchievementLight("Floor_Floor3");
		this.ClearAchievementLight("Floor_Floor4");
		this.ClearAchievementLight("Floor_Floor5");
		this.ClearAchievementLight("CompleteTutorial");
		this.ClearAchievementLight("Agent_GangbangerB");
		this.ClearAchievementLight("Agent_Zombie");
		this.ClearAchievementLight("Agent_Comedian");
		this.ClearAchievementLight("Agent_Businessman");
		this.ClearAchievementLight("Agent_Shopkeeper");
		this.ClearAchievementLight("Agent_Assassin");
		this.ClearAchievementLight("Agent_Athlete");
		this.ClearAchievementLight("Agent_Bartender");
		this.ClearAchievementLight("Agent_Cop");
		this.ClearAchievementLight("Agent_Gorilla");
		this.ClearAchievementLight("Agent_Scientist");
		this.ClearAchievementLight("Agent_ShapeShifter");
		this.ClearAchievementLight("Agent_Vampire");
		this.ClearAchievementLight("Agent_Werewolf");
		this.ClearAchievementLight("Agent_Wrestler");
		this.ClearAchievementLight("Agent_Cannibal");
		this.ClearAchievementLight("Agent_Slavemaster");
		this.ClearAchievementLight("Agent_Firefighter");
		this.ClearAchievementLight("Agent_Mafia");
		this.ClearAchievementLight("Agent_RobotPlayer");
		// Only releaseReady builds clear this second group of Extra names.
		if (this.gc.releaseReady)
		{
			this.ClearAchievementLight("KilledKillerRobot");
			this.ClearAchievementLight("FoundAlien");
			this.ClearAchievementLight("RefrigeratorRun");
			this.ClearAchievementLight("KillVampireAsWerewolf");
			this.ClearAchievementLight("FallOffLevelEdge");
			this.ClearAchievementLight("CreateCustomCharacter");
			this.ClearAchievementLight("PutResurrectionInWater");
			this.ClearAchievementLight("HaveFourStatusEffects");
			this.ClearAchievementLight("EnslaveSlavemaster");
			this.ClearAchievementLight("WinArenaFight");
			this.ClearAchievementLight("KillEveryoneInLevel");
			this.ClearAchievementLight("AskNPCLeaveLevel");
			this.ClearAchievementLight("KillWithGravestone");
			this.ClearAchievementLight("GiveCyanideCocktail");
			this.ClearAchievementLight("ElectrocuteInWater");
		}
		// A single commit for the whole batch, under the same conditions ClearAchievement uses for
		// its own commit.
		if (!this.gc.consoleVersion && this.gc.sessionDataBig.usingSteam && this.gc.steamGog.Initialized())
		{
			this.gc.steamGog.StoreStats();
		}
	}

	/// <summary>
	/// Forwards a stat only on consoles; on every other build this does nothing.
	/// </summary>
	public void SetPlayerStat(string statName, int statNum)
	{
		if (this.gc.consoleVersion)
		{
			this.gc.consoleFunctions.SetPlayerStat(statName, statNum);
		}
	}

	/// <summary>
	/// Drops the unlock unless releaseReady is set. LoadInitialUnlocks registers some entries only
	/// under that flag, and DoUnlock on a pair that was never registered finds no match and does
	/// nothing.
	/// </summary>
	public void DoUnlockEarly(string unlockName, string unlockType)
	{
		if (this.gc.releaseReady)
		{
			this.DoUnlock(unlockName, unlockType);
		}
	}

	/// <summary>
	/// Same wrapper as DoUnlockEarly, gated on dcContent, the flag that controls the dcUnlock
	/// entries in LoadInitialUnlocks.
	/// </summary>
	public void DoUnlockEarly2(string unlockName, string unlockType)
	{
		if (this.gc.dcContent)
		{
			this.DoUnlock(unlockName, unlockType);
		}
	}

	/// <summary>
	/// Progress counterpart of DoUnlockEarly2: the count is added only in dcContent builds.
	/// </summary>
	public void DoUnlockProgressEarly(string unlockName, string unlockType, int progressCountAddition)
	{
		if (this.gc.dcContent)
		{
			this.DoUnlockProgress(unlockName, unlockType, progressCountAddition);
		}
	}

	/// <summary>
	/// Finds the entry by exact, case-sensitive name and type. On the first unlock it sets unlocked
	/// and runs the side effects: notification, character-select refresh, NewCharacterEveryLevel
	/// progress, reward queues, console achievement and a save. A pair that is not in the catalog
	/// matches nothing. Calling again for an entry that is already unlocked skips all of that, but
	/// on non-console builds it still re-sends the achievement.
	/// </summary>
	public void DoUnlock(string unlockName, string unlockType)
	{
		if (this.CanDoUnlocks())
		{
			for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
			{
				if (this.gc.sessionDataBig.unlocks[i].unlockName == unlockName && this.gc.sessionDataBig.unlocks[i].unlockType == unlockType)
				{
					// Side effects run only when the flag changes from false to true, so repeated
					// triggers from gameplay do not queue rewards or notifications twice.
					if (!this.gc.sessionDataBig.unlocks[i].unlocked)
					{
						this.gc.sessionDataBig.unlocks[i].unlocked = true;
						// Only Agent, Challenge and Floor unlocks show a notification, and only
						// once loading has completed; unlocks made during loading change the data
						// silently.
						if (this.gc.sessionDataBig.unlocks[i].unlockType == "Agent" || this.gc.sessionDataBig.unlocks[i].unlockType == "Challenge" || this.gc.sessionDataBig.unlocks[i].unlockType == "Floor")
						{
							if (this.gc.loadComplete)
							{
								MainGUI mainGUI = this.gc.mainGUI;
								// questNotification.addTimeForNotifications goes up by one for
								// each unlock notification started here; nothing in this class
								// lowers it.
								int addTimeForNotifications = mainGUI.questNotification.addTimeForNotifications;
								mainGUI.questNotification.addTimeForNotifications = addTimeForNotifications + 1;
								Debug.Log("QUEST NOTIFICATION UNLOCK " + unlockName + " - " + unlockType);
								// The notification coroutine runs on this component, so destroying
								// it stops any notification still in progress.
								base.StartCoroutine(this.gc.mainGUI.questNotification.Unlock(this.gc.sessionDataBig.unlocks[i].unlockType, this.gc.sessionDataBig.unlocks[i].unlockName, null));
							}
						}
						// Agent unlocks refresh the character-select screen once loading is
						// complete, but ResetCharSelect and the progress step always run.
						if (this.gc.sessionDataBig.unlocks[i].unlockType == "Agent")
						{
							if (this.gc.loadComplete)
							{
								this.gc.mainGUI.characterSelectScript.UnlockAgent(unlockName);
							}
							// Each new agent adds 1 toward NewCharacterEveryLevel. That call
							// reenters DoUnlock for the challenge when its count reaches 5, so the
							// fifth agent unlocked also unlocks the challenge in the same call
							// chain.
							this.DoUnlockProgress("NewCharacterEveryLevel", "Challenge", 1);
							this.gc.sessionDataBig.ResetCharSelect();
						}
						// Traits and items are queued by name so they can be presented later;
						// other types are not queued.
						if (unlockType == "Trait")
						{
							this.gc.sessionDataBig.newTraitQueue.Add(unlockName);
						}
						else if (unlockType == "Item")
						{
							this.gc.sessionDataBig.newRewardQueue.Add(unlockName);
						}
						// Consoles grant the achievement here, inside the first-time block. The
						// code after this block breaks out of the loop on consoles, so a repeated
						// console trigger never re-sends.
						if (this.gc.consoleVersion && (unlockType == "Agent" || unlockType == "Floor"))
						{
							this.SetAchievement(unlockType + "_" + unlockName);
						}
						else if (this.gc.consoleVersion && unlockType == "Extra")
						{
							this.SetAchievement(unlockName);
						}
						// Multiplayer saves through the overload that also writes on consoles.
						// Single-player passes consoleCheck true, so on consoles nothing is
						// written for a single-player unlock here.
						if (this.gc.multiplayerMode)
						{
							this.SaveUnlockData();
						}
						else
						{
							this.SaveUnlockData(true);
						}
					}
					// Everything below runs for any match, whether it was just unlocked or already
					// unlocked.
					if (this.gc.consoleVersion)
					{
						break;
					}
					// Non-console builds re-send the achievement on every call. Agent and Floor
					// names get the type and an underscore in front, e.g.
					// DoUnlock("Zombie","Agent") sends Agent_Zombie and DoUnlock("Floor2","Floor")
					// sends Floor_Floor2. Returning ends the search at the first match.
					if (unlockType == "Agent" || unlockType == "Floor")
					{
						this.SetAchievement(unlockType + "_" + unlockName);
						return;
					}
					// Any type other than Agent, Floor or Extra just leaves the loop without an
					// achievement.
					if (!(unlockType == "Extra"))
					{
						break;
					}
					// Extra entries send their bare name, e.g. CompleteTutorial.
					this.SetAchievement(unlockName);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Records one named item toward progress and leaves the count unchanged; because the list is
	/// de-duplicated below, the same item only counts once.
	/// </summary>
	public void DoUnlockProgress(string unlockName, string unlockType, string progressItem)
	{
		this.DoUnlockProgress(unlockName, unlockType, progressItem, 0);
	}

	/// <summary>
	/// Adds to the numeric counter; the empty item string sends the call to the count branch of the
	/// four-argument overload.
	/// </summary>
	public void DoUnlockProgress(string unlockName, string unlockType, int progressCountAddition)
	{
		this.DoUnlockProgress(unlockName, unlockType, "", progressCountAddition);
	}

	/// <summary>
	/// Advances progress on a still-locked entry and unlocks it once UnlockProgressCompleted
	/// agrees; entries that are already unlocked ignore further progress. An empty progressItem
	/// selects count mode, any other string list mode. Example: three
	/// DoUnlockProgress("Cop","Agent",1) calls take progressCount from 0 to 1, 2 and then 3, which
	/// meets the threshold of 3, so DoUnlock runs and saves.
	/// </summary>
	public void DoUnlockProgress(string unlockName, string unlockType, string progressItem, int progressCountAddition)
	{
		if (this.CanDoUnlocks())
		{
			for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
			{
				// The match requires !unlocked, so once DoUnlock sets the flag, later calls skip
				// the entry, including further iterations of this same loop.
				if (this.gc.sessionDataBig.unlocks[i].unlockName == unlockName && this.gc.sessionDataBig.unlocks[i].unlockType == unlockType && !this.gc.sessionDataBig.unlocks[i].unlocked)
				{
					if (progressItem == "")
					{
						Unlock unlock = this.gc.sessionDataBig.unlocks[i];
						int progressCount = unlock.progressCount;
						// No clamp is applied: the count can go past the threshold, and a negative
						// addition lowers it.
						unlock.progressCount = progressCount + progressCountAddition;
					}
					else if (!this.gc.sessionDataBig.unlocks[i].progressList.Contains(progressItem))
					{
						// Each distinct item is stored once, so thresholds on progressList.Count,
						// such as 5 for ShapeShifter and for Floor2 to Floor5, count distinct
						// names.
						this.gc.sessionDataBig.unlocks[i].progressList.Add(progressItem);
					}
					// On completion DoUnlock saves by itself; otherwise a save is scheduled here
					// with consoleCheck true, so consoles skip it.
					if (this.UnlockProgressCompleted(this.gc.sessionDataBig.unlocks[i]))
					{
						this.DoUnlock(unlockName, unlockType);
					}
					else
					{
						this.SaveUnlockData(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// True when, outside the home base, any player agent has custom character data flagged
	/// exceededPoints. Agents without custom data never count, and in HomeBase the result is always
	/// false.
	/// </summary>
	public bool CharactersExceed()
	{
		if (this.gc.levelType != "HomeBase")
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (this.gc.playerAgentList[i].customCharacterData != null && this.gc.playerAgentList[i].customCharacterData.exceededPoints)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Every one of these must hold: HomeBase or no over-budget characters; neither the free
	/// version nor demo mode; not editing, not having edited, and not playing any custom level,
	/// random level or campaign; the Sandbox challenge absent unless in HomeBase; and no daily run
	/// whose lastDailyRun equals the current dailyRunSeed. Example: a daily run with dailyRunSeed
	/// equal to lastDailyRun returns false, so neither unlocks nor achievements are granted.
	/// </summary>
	public bool CanDoUnlocks()
	{
		return (this.gc.levelType == "HomeBase" || !this.CharactersExceed()) && (!this.gc.freeVersion && !this.gc.demoMode) && (!this.gc.levelEditing && !this.gc.wasLevelEditing && !this.gc.customLevel && !this.gc.customRandomLevel && !this.gc.customCampaign) && ((!this.gc.challenges.Contains("Sandbox") || this.gc.levelType == "HomeBase") && (!this.gc.sessionDataBig.dailyRun || !(this.gc.sessionDataBig.lastDailyRun == this.gc.sessionDataBig.dailyRunSeed)));
	}

	/// <summary>
	/// Returns true for seven fixed names whatever the type. These are the names LoadInitialUnlocks
	/// registers as dcUnlock agents, so the check passes even in builds that skip those entries.
	/// Otherwise it returns the unlocked flag of the first exact name and type match, and false
	/// when there is none.
	/// </summary>
	public bool IsUnlocked(string unlockName, string unlockType)
	{
		if (unlockName == "Bouncer" || unlockName == "Courier" || unlockName == "Alien" || unlockName == "Guard" || unlockName == "Guard2" || unlockName == "Demolitionist" || unlockName == "MechPilot")
		{
			return true;
		}
		for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
		{
			if (this.gc.sessionDataBig.unlocks[i].unlockName == unlockName && this.gc.sessionDataBig.unlocks[i].unlockType == unlockType)
			{
				return this.gc.sessionDataBig.unlocks[i].unlocked;
			}
		}
		return false;
	}

	/// <summary>
	/// Like IsUnlocked but without the fixed names, and also false when the entry is marked
	/// notActive.
	/// </summary>
	public bool IsUnlockedAndActive(string unlockName, string unlockType)
	{
		for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
		{
			if (this.gc.sessionDataBig.unlocks[i].unlockName == unlockName && this.gc.sessionDataBig.unlocks[i].unlockType == unlockType)
			{
				return this.gc.sessionDataBig.unlocks[i].unlocked && !this.gc.sessionDataBig.unlocks[i].notActive;
			}
		}
		return false;
	}

	/// <summary>
	/// Tests only that the pair is registered and ignores its unlocked flag. This matters because
	/// some entries exist only under releaseReady, dcContent or chineseVersion.
	/// </summary>
	public bool HasUnlock(string unlockName, string unlockType)
	{
		for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
		{
			if (this.gc.sessionDataBig.unlocks[i].unlockName == unlockName && this.gc.sessionDataBig.unlocks[i].unlockType == unlockType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Big quests are stored as the agent name plus _BQ with type BigQuest, e.g. Cop becomes
	/// Cop_BQ. Cop2_BQ, and Guard2_BQ with dcContent, start completed.
	/// </summary>
	public bool isBigQuestCompleted(string agentName)
	{
		return this.IsUnlocked(agentName + "_BQ", "BigQuest");
	}

	/// <summary>
	/// A plain save that also writes on consoles; callers that must not write on consoles use
	/// SaveUnlockData(true).
	/// </summary>
	public void SaveUnlockData()
	{
		this.SaveUnlockData(false);
	}

	/// <summary>
	/// Coalesces requests. While a save coroutine is pending, further calls are ignored, and debug
	/// mode never saves. The pending coroutine reads the data when it runs, so changes made in the
	/// same frame before it fires are included in that write.
	/// </summary>
	public void SaveUnlockData(bool consoleCheck)
	{
		// consoleCheck lets single-player paths skip console writes while multiplayer and
		// version-upgrade saves still go through.
		if (consoleCheck && this.gc.consoleVersion)
		{
			return;
		}
		if (!this.savingUnlockData && !this.gc.debugMode)
		{
			this.savingUnlockData = true;
			base.StartCoroutine(this.SaveUnlockData2());
		}
	}

	/// <summary>
	/// Runs one frame late, then copies the session fields into an UnlockSaveData and writes it to
	/// the platform store. On desktop it goes to CloudData through a temp file with rotated
	/// backups. Any exception in the body is caught and logged; a failure before File.Replace
	/// leaves the previous main file as it was.
	/// </summary>
	public IEnumerator SaveUnlockData2()
	{
		// Waiting for the end of the frame lets every unlock made in the current frame go out in
		// one write.
		yield return new WaitForEndOfFrame();
		// Cleared before the write, so a request that arrives during this save starts a new save
		// instead of being lost.
		this.savingUnlockData = false;
		try
		{
			bool flag = true;
			// The default location is Unity's persistentDataPath. Windows builds with
			// usingMyDocuments use a folder under My Documents instead, created here if missing.
			string myDataPath = Application.persistentDataPath;
			if (!this.gc.consoleVersion || this.gc.fakeConsole)
			{
				if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP && !this.gc.usingUWP)
				{
					myDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
					if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder + "/"))
					{
						Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder + "/");
					}
				}
				// CloudData is created on demand. If it still does not exist afterwards, flag is
				// cleared and nothing is written; the error is only logged.
				if (!Directory.Exists(myDataPath + "/CloudData/"))
				{
					Directory.CreateDirectory(myDataPath + "/CloudData/");
				}
				if (!Directory.Exists(myDataPath + "/CloudData/"))
				{
					Debug.LogError("Could not create directory");
					flag = false;
				}
			}
			if (flag)
			{
				this.gc = GameController.gameController;
				// The set of persisted fields. LoadUnlockData2 restores the same set, and its
				// fresh-save path repeats this block, so a new persisted field needs adding in all
				// three places.
				UnlockSaveData unlockSaveData = new UnlockSaveData();
				unlockSaveData.unlocks = this.gc.sessionDataBig.unlocks;
				unlockSaveData.highScores = this.gc.sessionDataBig.highScores;
				unlockSaveData.customCharacterSlots = this.gc.sessionDataBig.customCharacterSlots;
				// The stored items and totalGamesPlayed each sit in their own try, so an exception
				// there skips only that group and not the whole save.
				try
				{
					unlockSaveData.storedItem = this.gc.sessionDataBig.storedItem;
				}
				catch
				{
				}
				try
				{
					unlockSaveData.storedItem2 = this.gc.sessionDataBig.storedItem2;
					unlockSaveData.storedItem3 = this.gc.sessionDataBig.storedItem3;
					unlockSaveData.storedItem4 = this.gc.sessionDataBig.storedItem4;
					unlockSaveData.storedItem5 = this.gc.sessionDataBig.storedItem5;
				}
				catch
				{
				}
				unlockSaveData.totalDeaths = this.gc.sessionDataBig.totalDeaths;
				unlockSaveData.totalWins = this.gc.sessionDataBig.totalWins;
				try
				{
					unlockSaveData.totalGamesPlayed = this.gc.sessionDataBig.totalGamesPlayed;
				}
				catch
				{
				}
				unlockSaveData.nuggets = this.gc.sessionDataBig.nuggets;
				unlockSaveData.lastDailyRun = this.gc.sessionDataBig.lastDailyRun;
				unlockSaveData.finishedTutorial = this.gc.sessionDataBig.finishedTutorial;
				unlockSaveData.viewedReadThis = this.gc.sessionDataBig.viewedReadThis;
				// currentVersion is what LoadUnlockData2 compares with gc.version to decide
				// whether to clear, reset abilities or resave.
				unlockSaveData.currentVersion = this.gc.version;
				try
				{
					// The array always has 30 slots. Each source slot becomes a new list holding
					// the same Unlock objects, and null source slots become empty lists. A source
					// array longer than 30 throws, the remaining slots are skipped, and the error
					// is logged.
					unlockSaveData.loadoutList = new List<Unlock>[30];
					for (int i = 0; i < this.gc.sessionDataBig.loadoutList.Length; i++)
					{
						unlockSaveData.loadoutList[i] = new List<Unlock>();
						if (this.gc.sessionDataBig.loadoutList[i] != null)
						{
							for (int j = 0; j < this.gc.sessionDataBig.loadoutList[i].Count; j++)
							{
								Unlock unlock = this.gc.sessionDataBig.loadoutList[i][j];
								unlockSaveData.loadoutList[i].Add(unlock);
							}
						}
					}
				}
				catch
				{
					Debug.LogError("LoadoutList Save Error");
				}
				// Consoles also persist three arrays of ten string lists, copied the same way with
				// null slots turned into empty lists.
				if (this.gc.consoleVersion)
				{
					try
					{
						unlockSaveData.rewardConfigConsoleList = new List<string>[10];
						unlockSaveData.traitConfigConsoleList = new List<string>[10];
						unlockSaveData.mutatorConfigConsoleList = new List<string>[10];
						for (int k = 0; k < this.gc.sessionDataBig.rewardConfigConsoleList.Length; k++)
						{
							unlockSaveData.rewardConfigConsoleList[k] = new List<string>();
							if (this.gc.sessionDataBig.rewardConfigConsoleList[k] != null)
							{
								for (int l = 0; l < this.gc.sessionDataBig.rewardConfigConsoleList[k].Count; l++)
								{
									string item = this.gc.sessionDataBig.rewardConfigConsoleList[k][l];
									unlockSaveData.rewardConfigConsoleList[k].Add(item);
								}
							}
						}
						for (int m = 0; m < this.gc.sessionDataBig.traitConfigConsoleList.Length; m++)
						{
							unlockSaveData.traitConfigConsoleList[m] = new List<string>();
							if (this.gc.sessionDataBig.traitConfigConsoleList[m] != null)
							{
								for (int n = 0; n < this.gc.sessionDataBig.traitConfigConsoleList[m].Count; n++)
								{
									string item2 = this.gc.sessionDataBig.traitConfigConsoleList[m][n];
									unlockSaveData.traitConfigConsoleList[m].Add(item2);
								}
							}
						}
						for (int num = 0; num < this.gc.sessionDataBig.mutatorConfigConsoleList.Length; num++)
						{
							unlockSaveData.mutatorConfigConsoleList[num] = new List<string>();
							if (this.gc.sessionDataBig.mutatorConfigConsoleList[num] != null)
							{
								for (int i3 = 0; i3 < this.gc.sessionDataBig.mutatorConfigConsoleList[num].Count; i3++)
								{
									string item3 = this.gc.sessionDataBig.mutatorConfigConsoleList[num][i3];
									unlockSaveData.mutatorConfigConsoleList[num].Add(item3);
								}
							}
						}
					}
					catch
					{
						Debug.LogError("ConfigList Save Error");
					}
				}
				Debug.Log("SAVE UNLOCK DATA");
				// The slot text goes in front of every file name, which keeps each save slot's
				// files apart.
				string myString = this.gc.sessionDataBig.GetSaveSlotText();
				// Real consoles and UWP hand the object to their platform saver and stop;
				// fakeConsole builds fall through to the desktop file path.
				if (this.gc.consoleVersion && !this.gc.fakeConsole)
				{
					this.gc.consoleFunctions.SaveData(unlockSaveData, myString + "GameUnlocks");
					yield break;
				}
				if (this.gc.usingUWP)
				{
					this.gc.uwpFunctions.SaveData(unlockSaveData, myString + "GameUnlocks");
					yield break;
				}
				// Desktop write: serialize to Temp.dat, then swap it in with File.Replace.
				// File.Replace needs an existing destination, so an empty GameUnlocks file is
				// created when there is none yet.
				BinaryFormatter bf2 = new BinaryFormatter();
				FileStream fileStream2 = File.Create(myDataPath + "/CloudData/Temp.dat");
				if (!File.Exists(myDataPath + "/CloudData/" + myString + "GameUnlocks.dat"))
				{
					File.Create(myDataPath + "/CloudData/" + myString + "GameUnlocks.dat").Close();
				}
				// Serialization happens after the placeholder exists and before the stream is
				// closed, so the temp file is complete when it is swapped in.
				bf2.Serialize(fileStream2, unlockSaveData);
				fileStream2.Close();
				// File.Replace puts the new data in GameUnlocks.dat, moves the old main file to
				// BackupData as BackupGameUnlocks.dat and removes Temp.dat. Trace: saves A then B
				// leave main = B and BackupGameUnlocks = A until BackupGameUnlocks runs.
				File.Replace(myDataPath + "/CloudData/Temp.dat", myDataPath + "/CloudData/" + myString + "GameUnlocks.dat", myDataPath + "/BackupData/" + myString + "BackupGameUnlocks.dat");
				// GDK builds also pass the data to gdkFunctions after the local file is written.
				if (this.gc.usingGDK)
				{
					this.gc.gdkFunctions.SaveData(unlockSaveData, myString + "GameUnlocks", bf2);
				}
				// Backup rotation is delayed 1.5 seconds and runs in its own coroutine with the
				// same snapshot object.
				base.StartCoroutine(this.BackupGameUnlocks(myDataPath, myString, unlockSaveData));
				// The newly written main file is handed to steamGog for cloud upload on every
				// desktop save.
				this.gc.steamGog.CloudSave(myDataPath + "/CloudData/" + myString + "GameUnlocks.dat");
			}
		}
		catch
		{
			// Any failure in path setup, copying or writing ends here; nothing is retried.
			Debug.LogError("Couldn't save unlock data!");
		}
		yield break;
	}

	/// <summary>
	/// After 1.5 seconds, writes the same snapshot as the current backup and moves the older backup
	/// down one place. Continuing the trace with main = B and BackupGameUnlocks = A: B goes to
	/// Temp.dat and replaces the backup, leaving BackupGameUnlocks = B and BackupGameUnlocks2 = A.
	/// So BackupGameUnlocks2 holds the save before the latest one, and LoadUnlockData reads it on
	/// its second try.
	/// </summary>
	private IEnumerator BackupGameUnlocks(string myDataPath, string saveSlot, UnlockSaveData data)
	{
		yield return new WaitForSeconds(1.5f);
		// The UWP branch overwrites the backup in place, with no second generation.
		if (this.gc.usingUWP)
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fileStream = File.Create(myDataPath + "/BackupData/" + saveSlot + "BackupGameUnlocks.dat");
			bf.Serialize(fileStream, data);
			fileStream.Close();
		}
		else
		{
			BinaryFormatter bf2 = new BinaryFormatter();
			FileStream fileStream2 = File.Create(myDataPath + "/BackupData/Temp.dat");
			bf2.Serialize(fileStream2, data);
			fileStream2.Close();
			File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameUnlocks.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameUnlocks2.dat");
		}
		yield break;
	}

	/// <summary>
	/// Fills the version lists that LoadUnlockData2 checks against the saved currentVersion. A save
	/// from a buildsToBeCleared version loses all its unlock entries; a save from a
	/// resetCertainAbilities version has its default-locked abilities locked again. Both lists must
	/// be filled before a load for these checks to apply. A second call only duplicates entries,
	/// which Contains ignores.
	/// </summary>
	public void SetBuildsToBeCleared()
	{
		this.buildsToBeCleared.Add("IGF Alpha");
		this.buildsToBeCleared.Add("Alpha 2");
		this.buildsToBeCleared.Add("Alpha 3");
		this.buildsToBeCleared.Add("Alpha 4");
		this.buildsToBeCleared.Add("Alpha 5");
		this.buildsToBeCleared.Add("Alpha 6");
		this.buildsToBeCleared.Add("Alpha 7");
		this.buildsToBeCleared.Add("Alpha 8");
		this.buildsToBeCleared.Add("Alpha 9");
		this.buildsToBeCleared.Add("Alpha 10");
		this.buildsToBeCleared.Add("Alpha 11");
		this.buildsToBeCleared.Add("Alpha 12");
		this.buildsToBeCleared.Add("Alpha 13");
		this.buildsToBeCleared.Add("Alpha 14");
		this.buildsToBeCleared.Add("Alpha 14.9");
		this.buildsToBeCleared.Add("Alpha 14.91");
		this.buildsToBeCleared.Add("Alpha 15b1");
		this.buildsToBeCleared.Add("Alpha 15b2");
		this.buildsToBeCleared.Add("Alpha 15b3");
		this.buildsToBeCleared.Add("Alpha 15b4");
		this.buildsToBeCleared.Add("Alpha 15b5");
		this.buildsToBeCleared.Add("Alpha 15b6");
		this.buildsToBeCleared.Add("Alpha 15b7");
		this.buildsToBeCleared.Add("Alpha 15b8");
		this.buildsToBeCleared.Add("Alpha 15b9");
		this.buildsToBeCleared.Add("Alpha 15b10");
		this.buildsToBeCleared.Add("Alpha 15b11");
		this.buildsToBeCleared.Add("Alpha 15b12");
		this.buildsToBeCleared.Add("Alpha 15b13");
		this.buildsToBeCleared.Add("Alpha 15b14");
		this.buildsToBeCleared.Add("Alpha 15b15");
		this.buildsToBeCleared.Add("Free 16");
		this.buildsToBeCleared.Add("Free 19");
		this.buildsToBeCleared.Add("Free 28");
		this.buildsToBeCleared.Add("Free 31");
		this.buildsToBeCleared.Add("Free 36");
		this.buildsToBeCleared.Add("Free 55");
		// Saves from these versions keep their unlocks except for Ability entries, which go
		// through doResetCertainAbilities in AddUnlock.
		this.resetCertainAbilities.Add("Alpha 29");
		this.resetCertainAbilities.Add("Alpha 29b");
		this.resetCertainAbilities.Add("Alpha 29c");
		this.resetCertainAbilities.Add("Alpha 29d");
		this.resetCertainAbilities.Add("Alpha 29e");
		this.resetCertainAbilities.Add("Alpha 29f");
		this.resetCertainAbilities.Add("Alpha 29f1");
		this.resetCertainAbilities.Add("Alpha 29f2");
		this.resetCertainAbilities.Add("Alpha 29f3");
		this.resetCertainAbilities.Add("Alpha 29f4");
		this.resetCertainAbilities.Add("Alpha 29g");
		this.resetCertainAbilities.Add("Alpha 29g1");
		this.resetCertainAbilities.Add("Alpha 29g2");
		this.resetCertainAbilities.Add("Alpha 29g3");
		this.resetCertainAbilities.Add("Alpha 29g4");
	}

	/// <summary>
	/// Starts a load. The first try reads CloudData/&lt;slot&gt;GameUnlocks.dat; with secondTry it
	/// reads BackupData/&lt;slot&gt;BackupGameUnlocks2.dat. Console, UWP and GDK builds pass the
	/// name, the callback name and secondTry to their platform loader. Desktop only checks that the
	/// file exists and hands that result to LoadUnlockData2, which reads the file and handles
	/// recovery.
	/// </summary>
	public void LoadUnlockData(bool secondTry = false)
	{
		this.gc = GameController.gameController;
		string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
		string str = "/CloudData/" + saveSlotText + "GameUnlocks.dat";
		if (secondTry)
		{
			str = "/BackupData/" + saveSlotText + "BackupGameUnlocks2.dat";
		}
		// Only real consoles delegate; fakeConsole uses the desktop file path.
		if (this.gc.consoleVersion && !this.gc.fakeConsole)
		{
			this.gc.consoleFunctions.LoadData(saveSlotText + "GameUnlocks", "LoadUnlockData", secondTry);
			return;
		}
		if (this.gc.usingUWP)
		{
			this.gc.uwpFunctions.LoadData(saveSlotText + "GameUnlocks", "LoadUnlockData", secondTry);
			return;
		}
		if (this.gc.usingGDK)
		{
			this.gc.gdkFunctions.LoadData(saveSlotText + "GameUnlocks", "LoadUnlockData", secondTry);
			return;
		}
		// The same folder rule as SaveUnlockData2, so load and save agree on where the files are.
		string path = Application.persistentDataPath;
		if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		if (File.Exists(path + str))
		{
			this.LoadUnlockData2(secondTry, true, null);
			return;
		}
		this.LoadUnlockData2(secondTry, false, null);
	}

	/// <summary>
	/// Reads or receives saved data, stages the unlocks in tempUnlocks, applies the version rules,
	/// restores the other fields and rebuilds the catalog through LoadInitialUnlocks. mySaveObject
	/// carries data already loaded by a platform loader; desktop passes null and reads the file
	/// here. Failures fall back from the main file to the backup, and from the backup to a fresh
	/// default save.
	/// </summary>
	public void LoadUnlockData2(bool secondTry, bool foundFile, object mySaveObject)
	{
		this.gc = GameController.gameController;
		string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
		string str = "/CloudData/" + saveSlotText + "GameUnlocks.dat";
		if (secondTry)
		{
			str = "/BackupData/" + saveSlotText + "BackupGameUnlocks2.dat";
		}
		// Set before anything can fail, so it is true even when only defaults end up loaded.
		this.gc.sessionDataBig.loadedUnlockData = true;
		if (foundFile)
		{
			FileStream fileStream = null;
			try
			{
				UnlockSaveData unlockSaveData = null;
				// Desktop and fakeConsole read the file here. Real consoles, UWP, and any call
				// that supplies mySaveObject cast that object instead.
				if (!(this.gc.consoleVersion || this.gc.usingUWP || mySaveObject != null) || this.gc.fakeConsole)
				{
					string path = Application.persistentDataPath;
					if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
					{
						path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
					}
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					fileStream = File.Open(path + str, FileMode.Open);
					unlockSaveData = (UnlockSaveData)binaryFormatter.Deserialize(fileStream);
					fileStream.Close();
				}
				else
				{
					unlockSaveData = (UnlockSaveData)mySaveObject;
				}
				// Saved entries wait in tempUnlocks until LoadInitialUnlocks merges them.
				// AddUnlock takes the unlocked flag and progress from them; costs and relations
				// come from code.
				this.tempUnlocks = unlockSaveData.unlocks;
				string currentVersion = unlockSaveData.currentVersion;
				if (currentVersion != this.gc.version)
				{
					// A save from a listed old version, or one with no version at all, drops every
					// saved unlock, so the catalog is rebuilt at defaults. Example: a save stamped
					// Alpha 5 loses every unlock, but because it has a version, scores, nuggets
					// and the other fields below are still restored.
					if (this.buildsToBeCleared.Contains(currentVersion) || currentVersion == null)
					{
						this.tempUnlocks.Clear();
					}
				}
				// Ability relocking is requested only for listed versions. Nothing in this class
				// clears the flag, so it stays set for the life of this component.
				if (currentVersion != this.gc.version && this.resetCertainAbilities.Contains(currentVersion))
				{
					this.doResetCertainAbilities = true;
				}
				// A null version skips every restore below and leaves the session defaults in
				// place.
				if (currentVersion != null)
				{
					this.gc.sessionDataBig.highScores = unlockSaveData.highScores;
					this.gc.sessionDataBig.customCharacterSlots = unlockSaveData.customCharacterSlots;
					// Missing slots become 16 empty slots, each with an empty details entry; an
					// 8-slot save is padded to 16. Any other count is kept as loaded.
					if (this.gc.sessionDataBig.customCharacterSlots == null)
					{
						this.gc.sessionDataBig.customCharacterSlots = new List<string>();
						this.gc.sessionDataBig.customCharacterSlotsDetails = new List<SaveCharacterData>();
						for (int i = 0; i < 16; i++)
						{
							this.gc.sessionDataBig.customCharacterSlots.Add("");
							this.gc.sessionDataBig.customCharacterSlotsDetails.Add(new SaveCharacterData());
						}
					}
					else if (this.gc.sessionDataBig.customCharacterSlots.Count == 8)
					{
						// Padding appends to the existing customCharacterSlotsDetails, which must
						// already exist; the two lists end up the same length only if it already
						// held 8 entries.
						for (int j = 0; j < 8; j++)
						{
							this.gc.sessionDataBig.customCharacterSlots.Add("");
							this.gc.sessionDataBig.customCharacterSlotsDetails.Add(new SaveCharacterData());
						}
					}
					// Each optional field is restored in its own try, so one failure does not stop
					// the rest.
					try
					{
						this.gc.sessionDataBig.storedItem = unlockSaveData.storedItem;
					}
					catch
					{
					}
					try
					{
						this.gc.sessionDataBig.storedItem2 = unlockSaveData.storedItem2;
						this.gc.sessionDataBig.storedItem3 = unlockSaveData.storedItem3;
						this.gc.sessionDataBig.storedItem4 = unlockSaveData.storedItem4;
						this.gc.sessionDataBig.storedItem5 = unlockSaveData.storedItem5;
					}
					catch
					{
					}
					this.gc.sessionDataBig.totalDeaths = unlockSaveData.totalDeaths;
					this.gc.sessionDataBig.totalWins = unlockSaveData.totalWins;
					try
					{
						this.gc.sessionDataBig.totalGamesPlayed = unlockSaveData.totalGamesPlayed;
					}
					catch
					{
					}
					this.gc.sessionDataBig.nuggets = unlockSaveData.nuggets;
					this.gc.sessionDataBig.lastDailyRun = unlockSaveData.lastDailyRun;
					// specialShowVersion builds always mark the tutorial finished, whatever was
					// saved.
					if (this.gc.specialShowVersion)
					{
						this.gc.sessionDataBig.finishedTutorial = true;
					}
					else
					{
						this.gc.sessionDataBig.finishedTutorial = unlockSaveData.finishedTutorial;
					}
					this.gc.sessionDataBig.viewedReadThis = unlockSaveData.viewedReadThis;
					// Each saved loadout slot becomes a new list in the matching session slot, and
					// null saved slots become empty lists. An index past the end of the session
					// array throws and is logged, leaving the later slots as they were.
					try
					{
						for (int k = 0; k < unlockSaveData.loadoutList.Length; k++)
						{
							this.gc.sessionDataBig.loadoutList[k] = new List<Unlock>();
							if (unlockSaveData.loadoutList[k] != null)
							{
								for (int l = 0; l < unlockSaveData.loadoutList[k].Count; l++)
								{
									Unlock unlock = unlockSaveData.loadoutList[k][l];
									this.gc.sessionDataBig.loadoutList[k].Add(unlock);
								}
							}
						}
					}
					catch
					{
						Debug.LogError("LoadoutList Load Error");
					}
					// Console config lists are restored only on console builds, mirroring the
					// save.
					if (this.gc.consoleVersion)
					{
						try
						{
							for (int m = 0; m < unlockSaveData.rewardConfigConsoleList.Length; m++)
							{
								this.gc.sessionDataBig.rewardConfigConsoleList[m] = new List<string>();
								if (unlockSaveData.rewardConfigConsoleList[m] != null)
								{
									for (int n = 0; n < unlockSaveData.rewardConfigConsoleList[m].Count; n++)
									{
										string item = unlockSaveData.rewardConfigConsoleList[m][n];
										this.gc.sessionDataBig.rewardConfigConsoleList[m].Add(item);
									}
								}
							}
							for (int num = 0; num < unlockSaveData.traitConfigConsoleList.Length; num++)
							{
								this.gc.sessionDataBig.traitConfigConsoleList[num] = new List<string>();
								if (unlockSaveData.traitConfigConsoleList[num] != null)
								{
									for (int i2 = 0; i2 < unlockSaveData.traitConfigConsoleList[num].Count; i2++)
									{
										string item2 = unlockSaveData.traitConfigConsoleList[num][i2];
										this.gc.sessionDataBig.traitConfigConsoleList[num].Add(item2);
									}
								}
							}
							for (int i3 = 0; i3 < unlockSaveData.mutatorConfigConsoleList.Length; i3++)
							{
								this.gc.sessionDataBig.mutatorConfigConsoleList[i3] = new List<string>();
								if (unlockSaveData.mutatorConfigConsoleList[i3] != null)
								{
									for (int i4 = 0; i4 < unlockSaveData.mutatorConfigConsoleList[i3].Count; i4++)
									{
										string item3 = unlockSaveData.mutatorConfigConsoleList[i3][i4];
										this.gc.sessionDataBig.mutatorConfigConsoleList[i3].Add(item3);
									}
								}
							}
						}
						catch
						{
							Debug.LogError("ConfigList Load Error");
						}
					}
					// Nuggets are capped at 99 on load, the same ceiling AddNuggets enforces.
					if (this.gc.sessionDataBig.nuggets > 99)
					{
						this.gc.sessionDataBig.nuggets = 99;
					}
				}
				// Merges tempUnlocks into the code-defined catalog. If this component has already
				// built the catalog, the call returns at once and the staged entries are not
				// merged.
				this.LoadInitialUnlocks();
				// A save from any other version is rewritten at once, stamped with gc.version, so
				// the version rules above apply only once per upgrade. This save also runs on
				// consoles.
				if (currentVersion != this.gc.version)
				{
					this.SaveUnlockData();
				}
			}
			catch
			{
				// First failure on a file-based build (desktop or fakeConsole, not UWP): close the
				// stream, keep the bad main file in Corrupted, then load the backup.
				if (!secondTry && !this.gc.usingUWP && (!this.gc.consoleVersion || this.gc.fakeConsole))
				{
					Debug.LogError("Failed to Load GameUnlocks, Trying Backup");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch
					{
					}
					// Trace: a corrupt GameUnlocks.dat is copied or moved to
					// Corrupted/<slot>GameUnlocks.dat, then LoadUnlockData(true) reads
					// BackupGameUnlocks2.dat through this same method.
					this.CopyToCorrupted(str, "GameUnlocks.dat", saveSlotText);
					this.LoadUnlockData(true);
					return;
				}
				// The backup failed too, or this platform has no retry: set the backup file aside
				// and fall back to defaults.
				Debug.LogError("Couldn't load unlock data!");
				try
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
				catch
				{
				}
				this.CopyToCorrupted(str, "BackupGameUnlocks2.dat", saveSlotText);
				// tempUnlocks keeps whatever was assigned before the failure. If the exception
				// came after staging, those saved entries are still merged; if it came before,
				// defaults are used.
				this.LoadInitialUnlocks();
			}
			return;
		}
		// Missing main file on a file-based build: try the backup first. Trace on desktop: no main
		// file, so LoadUnlockData(true) is called; when BackupGameUnlocks2.dat is also missing,
		// that call comes back here with secondTry set and falls through to the default save
		// below.
		if (!secondTry && !this.gc.usingUWP && (!this.gc.consoleVersion || this.gc.fakeConsole))
		{
			Debug.Log("Failed to Load GameUnlocks (File Not Found), Trying Backup");
			this.LoadUnlockData(true);
			return;
		}
		// Nothing to load: build defaults, write them as a new main file and reload that file.
		try
		{
			UnlockSaveData unlockSaveData2 = new UnlockSaveData();
			// tempUnlocks is still empty here, so every entry starts at its code default.
			this.LoadInitialUnlocks();
			unlockSaveData2.unlocks = this.gc.sessionDataBig.unlocks;
			unlockSaveData2.highScores = this.gc.sessionDataBig.highScores;
			unlockSaveData2.customCharacterSlots = this.gc.sessionDataBig.customCharacterSlots;
			try
			{
				unlockSaveData2.storedItem = this.gc.sessionDataBig.storedItem;
			}
			catch
			{
			}
			try
			{
				unlockSaveData2.storedItem2 = this.gc.sessionDataBig.storedItem2;
				unlockSaveData2.storedItem3 = this.gc.sessionDataBig.storedItem3;
				unlockSaveData2.storedItem4 = this.gc.sessionDataBig.storedItem4;
				unlockSaveData2.storedItem5 = this.gc.sessionDataBig.storedItem5;
			}
			catch
			{
			}
			unlockSaveData2.totalDeaths = this.gc.sessionDataBig.totalDeaths;
			unlockSaveData2.totalWins = this.gc.sessionDataBig.totalWins;
			try
			{
				unlockSaveData2.totalGamesPlayed = this.gc.sessionDataBig.totalGamesPlayed;
			}
			catch
			{
			}
			unlockSaveData2.nuggets = this.gc.sessionDataBig.nuggets;
			unlockSaveData2.lastDailyRun = this.gc.sessionDataBig.lastDailyRun;
			unlockSaveData2.finishedTutorial = this.gc.sessionDataBig.finishedTutorial;
			unlockSaveData2.viewedReadThis = this.gc.sessionDataBig.viewedReadThis;
			unlockSaveData2.currentVersion = this.gc.version;
			try
			{
				unlockSaveData2.loadoutList = new List<Unlock>[30];
				for (int l2 = 0; l2 < this.gc.sessionDataBig.loadoutList.Length; l2++)
				{
					unlockSaveData2.loadoutList[l2] = new List<Unlock>();
					if (this.gc.sessionDataBig.loadoutList[l2] != null)
					{
						for (int l3 = 0; l3 < this.gc.sessionDataBig.loadoutList[l2].Count; l3++)
						{
							Unlock unlock2 = this.gc.sessionDataBig.loadoutList[l2][l3];
							unlockSaveData2.loadoutList[l2].Add(unlock2);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("LoadoutList Save Error 2");
			}
			if (this.gc.consoleVersion)
			{
				try
				{
					unlockSaveData2.rewardConfigConsoleList = new List<string>[10];
					for (int l4 = 0; l4 < this.gc.sessionDataBig.rewardConfigConsoleList.Length; l4++)
					{
						unlockSaveData2.rewardConfigConsoleList[l4] = new List<string>();
						if (this.gc.sessionDataBig.rewardConfigConsoleList[l4] != null)
						{
							for (int l5 = 0; l5 < this.gc.sessionDataBig.rewardConfigConsoleList[l4].Count; l5++)
							{
								string item4 = this.gc.sessionDataBig.rewardConfigConsoleList[l4][l5];
								unlockSaveData2.rewardConfigConsoleList[l4].Add(item4);
							}
						}
					}
					unlockSaveData2.traitConfigConsoleList = new List<string>[10];
					for (int l6 = 0; l6 < this.gc.sessionDataBig.traitConfigConsoleList.Length; l6++)
					{
						unlockSaveData2.traitConfigConsoleList[l6] = new List<string>();
						if (this.gc.sessionDataBig.traitConfigConsoleList[l6] != null)
						{
							for (int l7 = 0; l7 < this.gc.sessionDataBig.traitConfigConsoleList[l6].Count; l7++)
							{
								string item5 = this.gc.sessionDataBig.traitConfigConsoleList[l6][l7];
								unlockSaveData2.traitConfigConsoleList[l6].Add(item5);
							}
						}
					}
					unlockSaveData2.mutatorConfigConsoleList = new List<string>[10];
					for (int l8 = 0; l8 < this.gc.sessionDataBig.mutatorConfigConsoleList.Length; l8++)
					{
						unlockSaveData2.mutatorConfigConsoleList[l8] = new List<string>();
						if (this.gc.sessionDataBig.mutatorConfigConsoleList[l8] != null)
						{
							for (int l9 = 0; l9 < this.gc.sessionDataBig.mutatorConfigConsoleList[l8].Count; l9++)
							{
								string item6 = this.gc.sessionDataBig.mutatorConfigConsoleList[l8][l9];
								unlockSaveData2.mutatorConfigConsoleList[l8].Add(item6);
							}
						}
					}
				}
				catch
				{
					Debug.LogError("ConfigList Save Error 2");
				}
			}
			// The same platform split as SaveUnlockData2, but the desktop write goes straight to
			// GameUnlocks.dat, with no temp file, backup rotation or cloud upload.
			if (this.gc.consoleVersion && !this.gc.fakeConsole)
			{
				this.gc.consoleFunctions.SaveData(unlockSaveData2, saveSlotText + "GameUnlocks");
			}
			else if (this.gc.usingUWP)
			{
				this.gc.uwpFunctions.SaveData(unlockSaveData2, saveSlotText + "GameUnlocks");
			}
			else
			{
				string path2 = Application.persistentDataPath;
				if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
				{
					path2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				}
				BinaryFormatter binaryFormatter2 = new BinaryFormatter();
				// File.Create overwrites any existing file of that name.
				FileStream fileStream2 = File.Create(path2 + "/CloudData/" + saveSlotText + "GameUnlocks.dat");
				binaryFormatter2.Serialize(fileStream2, unlockSaveData2);
				fileStream2.Close();
				if (this.gc.usingGDK)
				{
					this.gc.gdkFunctions.SaveData(unlockSaveData2, saveSlotText + "GameUnlocks", binaryFormatter2);
				}
			}
			// Reloads the file just written so the normal path runs. LoadInitialUnlocks has
			// already run, so the reload skips its rebuild and mainly restores the saved fields.
			// If the write threw, the catch below runs instead and the reload does not happen.
			this.LoadUnlockData(false);
		}
		catch
		{
			// Last resort: log and build defaults. If the catalog was already built above, this
			// call does nothing.
			Debug.LogError("Couldn't load unlock data!");
			this.LoadInitialUnlocks();
		}
	}

	/// <summary>
	/// Keeps a file that failed to load as Corrupted/&lt;saveSlot&gt;&lt;myFileNameOnly&gt;;
	/// myFileName is its path relative to the data folder. The first time, the file is copied and
	/// stays in place. When a copy already exists, File.Replace moves the bad file into that name,
	/// which removes it from its original folder, and pushes the older copy to
	/// &lt;saveSlot&gt;2-&lt;myFileNameOnly&gt;. UWP builds skip both, and any failure is only
	/// logged.
	/// </summary>
	public void CopyToCorrupted(string myFileName, string myFileNameOnly, string saveSlot)
	{
		this.gc = GameController.gameController;
		try
		{
			string path = Application.persistentDataPath;
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
			{
				path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
			}
			// The Corrupted folder is created on first use, next to CloudData and BackupData.
			if (!Directory.Exists(path + "/Corrupted/"))
			{
				Directory.CreateDirectory(path + "/Corrupted/");
			}
			if (File.Exists(path + "/Corrupted/" + saveSlot + myFileNameOnly))
			{
				if (!this.gc.usingUWP)
				{
					File.Replace(path + myFileName, path + "/Corrupted/" + saveSlot + myFileNameOnly, path + "/Corrupted/" + saveSlot + "2-" + myFileNameOnly);
				}
			}
			else if (!this.gc.usingUWP)
			{
				File.Copy(path + myFileName, path + "/Corrupted/" + saveSlot + myFileNameOnly);
			}
		}
		catch
		{
			Debug.LogError(string.Concat(new string[]
			{
				"Failed to copy to Corrupted folder: ",
				myFileName,
				" - ",
				myFileNameOnly,
				" - ",
				saveSlot
			}));
		}
	}

	/// <summary>
	/// Erases the slot's persistent data on the active platform, then tears the session down
	/// through PostDeleteData. Desktop deletes the unlock file, the solo, host and client
	/// saved-game files, and every backup of them; copies in Corrupted are left alone. UWP and GDK
	/// delete through calls that take no slot name.
	/// </summary>
	public void DeleteUnlockData()
	{
		string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
		if (this.gc.consoleVersion && !this.gc.fakeConsole)
		{
			this.gc.consoleFunctions.DeleteData(saveSlotText + "GameUnlocks");
		}
		else if (this.gc.usingUWP)
		{
			this.gc.uwpFunctions.DeleteData();
		}
		else if (this.gc.usingGDK)
		{
			this.gc.gdkFunctions.DeleteData();
		}
		else
		{
			string path = Application.persistentDataPath;
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
			{
				path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
			}
			File.Delete(path + "/CloudData/" + saveSlotText + "GameUnlocks.dat");
			File.Delete(path + "/CloudData/" + saveSlotText + "SavedGame.dat");
			File.Delete(path + "/CloudData/" + saveSlotText + "SavedGameHost.dat");
			File.Delete(path + "/CloudData/" + saveSlotText + "SavedGameClient.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupGameUnlocks.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupGameUnlocks2.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGame.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGame2.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGameHost.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGameHost2.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGameClient.dat");
			File.Delete(path + "/BackupData/" + saveSlotText + "BackupSavedGameClient2.dat");
		}
		this.PostDeleteData();
	}

	/// <summary>
	/// Resets the statics, marks the session unloaded, clears the static SessionDataBig reference
	/// and destroys both session objects before returning to the main menu. gc still holds its own
	/// reference to sessionDataBig, so the Destroy calls work after the static is nulled. Unity
	/// destroys objects at the end of the frame, so they still exist while QuitToMainMenu runs.
	/// </summary>
	public void PostDeleteData()
	{
		this.ResetStaticVars();
		this.gc.sessionDataBig.loaded = false;
		SessionDataBig.sessionDataBig = null;
		UnityEngine.Object.Destroy(this.gc.sessionDataBig.gameObject);
		UnityEngine.Object.Destroy(this.gc.sessionData.gameObject);
		this.gc.loadLevel.QuitToMainMenu("DeleteUnlockData");
	}

	/// <summary>
	/// Registers by name with zero costs and no prebuilt object.
	/// </summary>
	public Unlock AddUnlock(string myName, string myType, bool isUnlocked)
	{
		return this.AddUnlock(myName, myType, isUnlocked, 0, 0, 0, null);
	}

	/// <summary>
	/// Registers a prebuilt Unlock and passes its own costs along, so a matching saved entry
	/// receives the code-defined costs. The prebuilt object is stored only when no saved entry
	/// matches.
	/// </summary>
	public Unlock AddUnlock(Unlock myUnlock)
	{
		return this.AddUnlock(myUnlock.unlockName, myUnlock.unlockType, myUnlock.unlocked, myUnlock.cost, myUnlock.cost2, myUnlock.cost3, myUnlock);
	}

	/// <summary>
	/// Adds one catalog entry to sessionDataBig.unlocks, preferring a saved entry from tempUnlocks
	/// with the same name and type. A saved match keeps its unlocked flag and progress but has its
	/// relation lists emptied, upgrade blanked and costs overwritten, so relations come from code
	/// on every load. The returned object is the one stored, so edits the caller makes afterwards
	/// land in the catalog.
	/// </summary>
	public Unlock AddUnlock(string myName, string myType, bool isUnlocked, int myCost, int myCost2, int myCost3, Unlock createdUnlock)
	{
		bool flag = true;
		Unlock unlock = null;
		// Every matching saved entry is added, so duplicate name and type pairs in tempUnlocks all
		// end up in the catalog, and the last one is returned.
		for (int i = 0; i < this.tempUnlocks.Count; i++)
		{
			if (this.tempUnlocks[i].unlockName == myName && this.tempUnlocks[i].unlockType == myType)
			{
				// Older saved entries can lack these five lists. Clearing a null list throws, and
				// the catch replaces all five with empty lists.
				try
				{
					this.tempUnlocks[i].categories.Clear();
					this.tempUnlocks[i].specialAbilities.Clear();
					this.tempUnlocks[i].leadingTraits.Clear();
					this.tempUnlocks[i].leadingItems.Clear();
					this.tempUnlocks[i].leadingBigQuests.Clear();
				}
				catch
				{
					this.tempUnlocks[i].categories = new List<string>();
					this.tempUnlocks[i].specialAbilities = new List<string>();
					this.tempUnlocks[i].leadingTraits = new List<string>();
					this.tempUnlocks[i].leadingItems = new List<string>();
					this.tempUnlocks[i].leadingBigQuests = new List<string>();
				}
				// prerequisites and cancellations are cleared without a null check, so they must
				// exist on every saved entry; recommendations gets its own check.
				this.tempUnlocks[i].prerequisites.Clear();
				this.tempUnlocks[i].cancellations.Clear();
				if (this.tempUnlocks[i].recommendations != null)
				{
					this.tempUnlocks[i].recommendations.Clear();
				}
				else
				{
					this.tempUnlocks[i].recommendations = new List<string>();
				}
				this.tempUnlocks[i].upgrade = "";
				this.tempUnlocks[i].cost = myCost;
				this.tempUnlocks[i].cost2 = myCost2;
				this.tempUnlocks[i].cost3 = myCost3;
				// With doResetCertainAbilities set, an Ability whose code default is locked is
				// locked again whatever the save says. Example: after loading a save from Alpha
				// 29c, an unlocked Bite becomes locked, while ChloroformHankie, unlocked by
				// default, stays unlocked.
				if (this.tempUnlocks[i].unlockType == "Ability" && this.doResetCertainAbilities && !isUnlocked)
				{
					this.tempUnlocks[i].unlocked = false;
				}
				else if (isUnlocked)
				{
					// A code default of unlocked always wins. A default of locked keeps the saved
					// flag, so the player's unlocks survive.
					this.tempUnlocks[i].unlocked = true;
				}
				// Flags such as unavailable, onlyInCharacterCreation, isUpgrade, freeItem or
				// dcUnlock are not touched on a saved entry. They keep their saved values unless
				// the caller assigns them after this returns.
				unlock = this.tempUnlocks[i];
				this.gc.sessionDataBig.unlocks.Add(unlock);
				flag = false;
			}
		}
		// No saved match: the caller's prebuilt object, with its constructor costs, is stored as
		// it is.
		if (createdUnlock != null & flag)
		{
			unlock = createdUnlock;
			this.gc.sessionDataBig.unlocks.Add(unlock);
		}
		else if (flag)
		{
			// The name-only path builds a new entry from the given defaults.
			unlock = new Unlock(myName, myType, isUnlocked, myCost, myCost2, myCost3);
			this.gc.sessionDataBig.unlocks.Add(unlock);
		}
		return unlock;
	}

	/// <summary>
	/// Returns the first catalog entry with this name and type, or null. Callers must check for
	/// null on names that exist only in some builds.
	/// </summary>
	public Unlock GetUnlock(string unlockName, string unlockType)
	{
		foreach (Unlock result in this.gc.sessionDataBig.unlocks)
		{
			if (result.unlockName == unlockName && result.unlockType == unlockType)
			{
				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds, clamps at 99, then schedules a save that consoles skip. Example: 95 plus 10 gives 105,
	/// which is clamped to 99.
	/// </summary>
	public void AddNuggets(int numNuggets)
	{
		this.gc.sessionDataBig.nuggets += numNuggets;
		if (this.gc.sessionDataBig.nuggets > 99)
		{
			this.gc.sessionDataBig.nuggets = 99;
		}
		this.gc.unlocks.SaveUnlockData(true);
	}

	/// <summary>
	/// Subtracts with no clamp and schedules the same console-skipping save.
	/// </summary>
	public void SubtractNuggets(int numNuggets)
	{
		this.gc.sessionDataBig.nuggets -= numNuggets;
		this.gc.unlocks.SaveUnlockData(true);
	}

	/// <summary>
	/// Polls every 0.1 seconds until steamGog reports initialized, waits another 0.1 seconds, then
	/// syncs achievements. There is no timeout.
	/// </summary>
	private IEnumerator WaitToSetInitialAchievements()
	{
		while (!this.gc.steamGog.Initialized())
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
		this.SetInitialAchievements();
		yield break;
	}

	/// <summary>
	/// Builds the whole catalog in a fixed order, merges staged saved entries through AddUnlock,
	/// then sorts entries into per-type lists with static counts and syncs achievements. The
	/// loadedInitialUnlocks guard makes it run once per component, so later calls, including the
	/// load fallbacks, return without rebuilding. Build flags decide membership: releaseReady adds
	/// challenges; dcContent adds agents, big quests, abilities, traits, an item and extra
	/// cancellations; chineseVersion drops BloodyMess.
	/// </summary>
	public void LoadInitialUnlocks()
	{
		if (this.loadedInitialUnlocks)
		{
			return;
		}
		this.loadedInitialUnlocks = true;
		this.gc = GameController.gameController;
		// The list is emptied first and AddUnlock refills it only with entries named below, so
		// saved entries not named here drop out of the catalog.
		this.gc.sessionDataBig.unlocks.Clear();
		// Extra entries carry no costs; DoUnlock and SetInitialAchievements2 use their names
		// directly as achievement names.
		this.AddUnlock("CompleteTutorial", "Extra", false);
		this.AddUnlock("CompleteAnyLevel", "Extra", false);
		this.AddUnlock("CompleteLevel1", "Extra", false);
		this.AddUnlock("CompleteLevel2", "Extra", false);
		this.AddUnlock("CompleteLevel3", "Extra", false);
		this.AddUnlock("CompleteLevel4", "Extra", false);
		this.AddUnlock("CompleteLevel5", "Extra", false);
		this.AddUnlock("CompleteLevel6", "Extra", false);
		this.AddUnlock("WinElection", "Extra", false);
		this.AddUnlock("KillMayor", "Extra", false);
		this.AddUnlock("NonViolentWin", "Extra", false);
		this.AddUnlock("BadEnding", "Extra", false);
		this.AddUnlock("CompleteAnyBigQuest", "Extra", false);
		// Floor1 starts unlocked. Floor2 to Floor5 unlock through progress lists of 5 distinct
		// names in UnlockProgressCompleted.
		this.AddUnlock("Floor1", "Floor", true);
		this.AddUnlock("Floor2", "Floor", false);
		this.AddUnlock("Floor3", "Floor", false);
		this.AddUnlock("Floor4", "Floor", false);
		this.AddUnlock("Floor5", "Floor", false);
		this.AddUnlock("KilledKillerRobot", "Extra", false);
		this.AddUnlock("FoundAlien", "Extra", false);
		this.AddUnlock("RefrigeratorRun", "Extra", false);
		this.AddUnlock("KillVampireAsWerewolf", "Extra", false);
		this.AddUnlock("FallOffLevelEdge", "Extra", false);
		this.AddUnlock("CreateCustomCharacter", "Extra", false);
		this.AddUnlock("PutResurrectionInWater", "Extra", false);
		this.AddUnlock("HaveFourStatusEffects", "Extra", false);
		this.AddUnlock("EnslaveSlavemaster", "Extra", false);
		this.AddUnlock("WinArenaFight", "Extra", false);
		this.AddUnlock("KillEveryoneInLevel", "Extra", false);
		this.AddUnlock("AskNPCLeaveLevel", "Extra", false);
		this.AddUnlock("KillWithGravestone", "Extra", false);
		this.AddUnlock("GiveCyanideCocktail", "Extra", false);
		this.AddUnlock("ElectrocuteInWater", "Extra", false);
		// ShootingGallery is the only HomeBase entry and starts unlocked.
		this.AddUnlock("ShootingGallery", "HomeBase", true);
		// Challenges are built as Unlock objects and passed through AddUnlock(Unlock), which
		// stores either this object or the saved one. Cancellations must go on the returned
		// reference, not on challenge.
		Unlock challenge = new Unlock("NoGuns", "Challenge", true);
		Unlock unlock = this.AddUnlock(challenge);
		// Cancellations name entries that exclude this one. They are stored per entry, so each
		// side of an exclusion lists the other separately; e.g. NoGuns cancels InfiniteAmmo here,
		// and InfiniteAmmo cancels NoGuns further down.
		unlock.cancellations.Add("RocketLaunchers");
		unlock.cancellations.Add("InfiniteAmmo");
		unlock.cancellations.Add("InfiniteAmmoNormalWeapons");
		challenge = new Unlock("NoMelee", "Challenge", true);
		this.AddUnlock(challenge).cancellations.Add("InfiniteMeleeDurability");
		challenge = new Unlock("LowHealth", "Challenge", true);
		this.AddUnlock(challenge).cancellations.Add("HalfHealth");
		challenge = new Unlock("EveryoneHatesYou", "Challenge", true);
		this.AddUnlock(challenge);
		// The three time-limit challenges each cancel the other two, which makes them exclusive as
		// a group.
		challenge = new Unlock("TimeLimit", "Challenge", true);
		Unlock unlock2 = this.AddUnlock(challenge);
		unlock2.cancellations.Add("TimeLimit2");
		unlock2.cancellations.Add("TimeLimitQuestsGiveMoreTime");
		challenge = new Unlock("TimeLimit2", "Challenge", false);
		Unlock unlock3 = this.AddUnlock(challenge);
		unlock3.cancellations.Add("TimeLimit");
		unlock3.cancellations.Add("TimeLimitQuestsGiveMoreTime");
		challenge = new Unlock("TimeLimitQuestsGiveMoreTime", "Challenge", false);
		Unlock unlock4 = this.AddUnlock(challenge);
		unlock4.cancellations.Add("TimeLimit");
		unlock4.cancellations.Add("TimeLimit2");
		challenge = new Unlock("SpeedUp", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("SlowDown", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("NoLevelFeelings", "Challenge", true);
		this.AddUnlock(challenge).cancellations.Add("LevelFeelingsEveryLevel");
		challenge = new Unlock("LevelFeelingsEveryLevel", "Challenge", true);
		this.AddUnlock(challenge).cancellations.Add("NoLevelFeelings");
		// NewCharacterEveryLevel starts locked and unlocks by progress: each agent DoUnlock adds
		// 1, and a count of 5 completes it.
		challenge = new Unlock("NewCharacterEveryLevel", "Challenge", false);
		this.AddUnlock(challenge).cancellations.Add("SuperSpecialCharacters");
		challenge = new Unlock("RocketLaunchers", "Challenge", false);
		Unlock unlock5 = this.AddUnlock(challenge);
		unlock5.cancellations.Add("NoMelee");
		unlock5.cancellations.Add("NoGuns");
		challenge = new Unlock("ZombieMutator", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("RogueVision", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("ExplodingBodies", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("NoCops", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("FullHealth", "Challenge", true);
		this.AddUnlock(challenge).cancellations.Add("HalfHealth");
		challenge = new Unlock("HalfHealth", "Challenge", true);
		Unlock unlock6 = this.AddUnlock(challenge);
		unlock6.cancellations.Add("LowHealth");
		unlock6.cancellations.Add("FullHealth");
		challenge = new Unlock("InfiniteMeleeDurability", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("InfiniteAmmo", "Challenge", true);
		Unlock unlock7 = this.AddUnlock(challenge);
		unlock7.cancellations.Add("NoGuns");
		unlock7.cancellations.Add("InfiniteAmmoNormalWeapons");
		challenge = new Unlock("InfiniteAmmoNormalWeapons", "Challenge", true);
		Unlock unlock8 = this.AddUnlock(challenge);
		unlock8.cancellations.Add("NoGuns");
		unlock8.cancellations.Add("InfiniteAmmo");
		challenge = new Unlock("RandomMutators", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("RandomLevelThemes", "Challenge", false);
		this.AddUnlock(challenge);
		challenge = new Unlock("MixedUpLevels", "Challenge", false);
		this.AddUnlock(challenge);
		challenge = new Unlock("NoLimits", "Challenge", true);
		this.AddUnlock(challenge);
		challenge = new Unlock("QuickGame", "Challenge", false);
		// From here to SpeedRun2 the challenges are flagged unavailable. In this class only the
		// Trait and Item bucketing reads that flag, so these still go into challengeUnlocks.
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("ContinuesMode", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoSlums", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoIndustrial", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoPark", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoDowntown", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoUptown", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("Endless", "Challenge", false);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("Sandbox", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_HarmAtIntervals", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_DropBombs", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Ooze", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_WarZone", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_StatusEffectChange", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Zombies", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_FindBombs", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Lockdown", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Riot", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Killer", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoD_Bounty", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("NoCustomCharacters", "Challenge", true);
		this.AddUnlock(challenge).unavailable = true;
		challenge = new Unlock("SuperSpecialCharacters", "Challenge", true);
		Unlock unlock9 = this.AddUnlock(challenge);
		unlock9.cancellations.Add("NewCharacterEveryLevel");
		unlock9.unavailable = true;
		challenge = new Unlock("SpeedRun", "Challenge", true);
		Unlock unlock10 = this.AddUnlock(challenge);
		unlock10.cancellations.Add("SpeedRun2");
		unlock10.unavailable = true;
		challenge = new Unlock("SpeedRun2", "Challenge", true);
		Unlock unlock11 = this.AddUnlock(challenge);
		unlock11.cancellations.Add("SpeedRun");
		unlock11.unavailable = true;
		// Challenges registered only in releaseReady builds. ManyWerewolf unlocks when its
		// progress reaches werewolfUnlockAmount, 10.
		if (this.gc.releaseReady)
		{
			challenge = new Unlock("ZombiesWelcome", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("SupercopsReplaceCops", "Challenge", false);
			this.AddUnlock(challenge);
			challenge = new Unlock("MoneyRewards", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("GorillaTown", "Challenge", false);
			this.AddUnlock(challenge).unavailable = true;
			challenge = new Unlock("ManyWerewolf", "Challenge", false);
			this.AddUnlock(challenge);
			challenge = new Unlock("HighCost", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("AssassinsEveryLevel", "Challenge", false);
			this.AddUnlock(challenge);
			challenge = new Unlock("DoctorsMoreImportant", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("BigKnockbackForAll", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("NoCowards", "Challenge", true);
			this.AddUnlock(challenge);
			challenge = new Unlock("CannibalsDontAttack", "Challenge", true);
			this.AddUnlock(challenge);
		}
		// Agent entries, all with zero costs. The ones created unlocked are the starting
		// characters, the same names SetInitialAchievements2 leaves out of the achievement sync.
		challenge = new Unlock("Assassin", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("InvisibleLimited");
		challenge = new Unlock("Athlete", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Bartender", "Agent", false, 0, 0, 0);
		Unlock unlock12 = this.AddUnlock(challenge);
		// Recommendations link an agent to suggested trait, ability or item names; Bartender, for
		// example, points to the ServeDrinks trait and the DrinkMixer item.
		unlock12.recommendations.Add("ServeDrinks");
		unlock12.recommendations.Add("DrinkMixer");
		challenge = new Unlock("Businessman", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Addict");
		challenge = new Unlock("Cannibal", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Cannibalize");
		challenge = new Unlock("Comedian", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Joke");
		challenge = new Unlock("Cop", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Handcuffs");
		challenge = new Unlock("Cop2", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Doctor", "Agent", true, 0, 0, 0);
		Unlock unlock13 = this.AddUnlock(challenge);
		unlock13.recommendations.Add("ChloroformHankie");
		unlock13.recommendations.Add("TranquilizerGun");
		challenge = new Unlock("Gangbanger", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("GangbangerB", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Gorilla", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Hacker", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Laptop");
		challenge = new Unlock("Hobo", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("UpperCruster", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Scientist", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("ShapeShifter", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Possess");
		challenge = new Unlock("Shopkeeper", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("PortableSellOMatic");
		challenge = new Unlock("Slavemaster", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Enslave");
		challenge = new Unlock("Soldier", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Thief", "Agent", true, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Vampire", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("WerewolfAwareness");
		challenge = new Unlock("Werewolf", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("WerewolfTransform");
		challenge = new Unlock("Wrestler", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		challenge = new Unlock("Zombie", "Agent", false, 0, 0, 0);
		Unlock unlock14 = this.AddUnlock(challenge);
		unlock14.recommendations.Add("Zombify");
		unlock14.recommendations.Add("ZombieSpit");
		challenge = new Unlock("Firefighter", "Agent", false, 0, 0, 0);
		Unlock unlock15 = this.AddUnlock(challenge);
		unlock15.recommendations.Add("WaterCannon");
		unlock15.recommendations.Add("FireExtinguisher");
		challenge = new Unlock("Mafia", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge).recommendations.Add("Shakedowner");
		challenge = new Unlock("RobotPlayer", "Agent", false, 0, 0, 0);
		this.AddUnlock(challenge);
		// dcContent agents start unlocked and are flagged dcUnlock; IsUnlocked reports these seven
		// names as unlocked even in builds that skip this block.
		if (this.gc.dcContent)
		{
			challenge = new Unlock("Bouncer", "Agent", true, 0, 0, 0);
			Unlock unlock16 = this.AddUnlock(challenge);
			unlock16.recommendations.Add("Bodyguard");
			unlock16.dcUnlock = true;
			challenge = new Unlock("Courier", "Agent", true, 0, 0, 0);
			Unlock unlock17 = this.AddUnlock(challenge);
			unlock17.recommendations.Add("RollerSkates");
			unlock17.dcUnlock = true;
			challenge = new Unlock("Alien", "Agent", true, 0, 0, 0);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Guard", "Agent", true, 0, 0, 0);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Guard2", "Agent", true, 0, 0, 0);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Demolitionist", "Agent", true, 0, 0, 0);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("MechPilot", "Agent", true, 0, 0, 0);
			this.AddUnlock(challenge).dcUnlock = true;
		}
		// Big quests follow the <agent>_BQ pattern that isBigQuestCompleted builds; Cop2_BQ starts
		// completed.
		this.AddUnlock("Assassin_BQ", "BigQuest", false);
		this.AddUnlock("Athlete_BQ", "BigQuest", false);
		this.AddUnlock("Bartender_BQ", "BigQuest", false);
		this.AddUnlock("Businessman_BQ", "BigQuest", false);
		this.AddUnlock("Cannibal_BQ", "BigQuest", false);
		this.AddUnlock("Comedian_BQ", "BigQuest", false);
		this.AddUnlock("Cop_BQ", "BigQuest", false);
		this.AddUnlock("Cop2_BQ", "BigQuest", true);
		this.AddUnlock("Doctor_BQ", "BigQuest", false);
		this.AddUnlock("Gangbanger_BQ", "BigQuest", false);
		this.AddUnlock("GangbangerB_BQ", "BigQuest", false);
		this.AddUnlock("Gorilla_BQ", "BigQuest", false);
		this.AddUnlock("Hacker_BQ", "BigQuest", false);
		this.AddUnlock("Hobo_BQ", "BigQuest", false);
		this.AddUnlock("Scientist_BQ", "BigQuest", false);
		this.AddUnlock("ShapeShifter_BQ", "BigQuest", false);
		this.AddUnlock("Shopkeeper_BQ", "BigQuest", false);
		this.AddUnlock("Slavemaster_BQ", "BigQuest", false);
		this.AddUnlock("Soldier_BQ", "BigQuest", false);
		this.AddUnlock("Thief_BQ", "BigQuest", false);
		this.AddUnlock("Vampire_BQ", "BigQuest", false);
		this.AddUnlock("Werewolf_BQ", "BigQuest", false);
		this.AddUnlock("Wrestler_BQ", "BigQuest", false);
		this.AddUnlock("Zombie_BQ", "BigQuest", false);
		this.AddUnlock("Firefighter_BQ", "BigQuest", false);
		this.AddUnlock("Mafia_BQ", "BigQuest", false);
		this.AddUnlock("RobotPlayer_BQ", "BigQuest", false);
		if (this.gc.dcContent)
		{
			challenge = new Unlock("Bouncer_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Courier_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Guard_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Guard2_BQ", "BigQuest", true);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Demolitionist_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("MechPilot_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
			challenge = new Unlock("Alien_BQ", "BigQuest", false);
			this.AddUnlock(challenge).dcUnlock = true;
		}
		// Cost values used below. num to num5 (2, 5, 7, 10, 15) appear as the first cost. num6 to
		// num10 (2, 3, 5, 7, 10) and num11 to num18 (2, 3, 5, 7, 10, 12, 16, 20) appear as the
		// third cost of traits and abilities, and num6 to num10 also as the second cost of items.
		int num = 2;
		int num2 = 5;
		int num3 = 7;
		int num4 = 10;
		int num5 = 15;
		int num6 = 2;
		int num7 = 3;
		int num8 = 5;
		int num9 = 7;
		int num10 = 10;
		int num11 = 2;
		int num12 = 3;
		int num13 = 5;
		int num14 = 7;
		int num15 = 10;
		int num16 = 12;
		int num17 = 16;
		int num18 = 20;
		// Negative third costs for drawback traits. The sequence skips -7, so tierM7 is -8, tierM8
		// is -9 and tierM9 is -10.
		int tierM = -1;
		int tierM2 = -2;
		int tierM3 = -3;
		int tierM4 = -4;
		int tierM5 = -5;
		int tierM6 = -6;
		int tierM7 = -8;
		int tierM8 = -9;
		int tierM9 = -10;
		// Positive third costs for items, 1 to 5.
		int tierP = 1;
		int tierP2 = 2;
		int tierP3 = 3;
		int tierP4 = 4;
		int tierP5 = 5;
		// Abilities: constructor arguments four to six fill cost, cost2 and cost3, here 0, 0 and
		// num15 (10). A prerequisite names the agent the ability belongs to; Bite requires
		// Vampire.
		challenge = new Unlock("Bite", "Ability", false, 0, 0, num15);
		Unlock unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Vampire");
		unlock18.cancellations.Add("CannibalizeRestoresHealth");
		unlock18.cancellations.Add("Electronic");
		challenge = new Unlock("Cannibalize", "Ability", false, 0, 0, num17);
		// unlock18 is reused for every ability and must be reassigned from each AddUnlock before
		// its lists are edited, or the previous entry would be changed instead.
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Cannibal");
		unlock18.cancellations.Add("BloodRestoresHealth");
		unlock18.cancellations.Add("Electronic");
		unlock18.cancellations.Add("BloodyMess");
		// OilRestoresHealth exists only with dcContent, so cancellations that name it are added
		// under the same flag, here and on several traits below.
		if (this.gc.dcContent)
		{
			unlock18.cancellations.Add("OilRestoresHealth");
		}
		challenge = new Unlock("Charge", "Ability", false, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Athlete");
		if (this.gc.dcContent)
		{
			unlock18.cancellations.Add("RollerSkates");
		}
		challenge = new Unlock("WaterCannon", "Ability", false, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Firefighter");
		// ChloroformHankie and StealingGlove have no prerequisite and start unlocked; Laptop and
		// PowerSap also start unlocked.
		challenge = new Unlock("ChloroformHankie", "Ability", true, 0, 0, num16);
		this.AddUnlock(challenge);
		challenge = new Unlock("WerewolfTransform", "Ability", false, 0, 0, num18);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Werewolf");
		challenge = new Unlock("Possess", "Ability", false, 0, 0, num18);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("ShapeShifter");
		challenge = new Unlock("Enslave", "Ability", false, 0, 0, num15);
		unlock18 = this.AddUnlock(challenge);
		unlock18.recommendations.Add("Taser");
		unlock18.recommendations.Add("SlaveHelmetRemote");
		unlock18.prerequisites.Add("Slavemaster");
		challenge = new Unlock("Handcuffs", "Ability", false, 0, 0, num15);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Cop");
		challenge = new Unlock("InvisibleLimitedItem", "Ability", false, 0, 0, num14);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Assassin");
		challenge = new Unlock("Joke", "Ability", false, 0, 0, num14);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Comedian");
		challenge = new Unlock("Laptop", "Ability", true, 0, 0, num14);
		unlock18 = this.AddUnlock(challenge);
		unlock18.cancellations.Add("NoTechSkill");
		challenge = new Unlock("Lunge", "Ability", false, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Gorilla");
		challenge = new Unlock("StealingGlove", "Ability", true, 0, 0, num13);
		this.AddUnlock(challenge);
		challenge = new Unlock("Toss", "Ability", false, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Wrestler");
		unlock18.cancellations.Add("Diminutive");
		unlock18.cancellations.Add("CantUseWeapons2");
		if (this.gc.dcContent)
		{
			unlock18.cancellations.Add("AttacksOneDamage");
		}
		challenge = new Unlock("ZombieSpit", "Ability", false, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("Zombie");
		challenge = new Unlock("PowerSap", "Ability", true, 0, 0, num13);
		unlock18 = this.AddUnlock(challenge);
		unlock18.prerequisites.Add("RobotPlayer");
		unlock18.recommendations.Add("Rechargeable");
		unlock18.recommendations.Add("Electronic");
		if (this.gc.dcContent)
		{
			// dcContent abilities start unlocked, are flagged dcUnlock and each require their
			// dcContent agent.
			challenge = new Unlock("Stomp", "Ability", true, 0, 0, num14);
			unlock18 = this.AddUnlock(challenge);
			unlock18.prerequisites.Add("Bouncer");
			unlock18.dcUnlock = true;
			challenge = new Unlock("MechTransform", "Ability", true, 0, 0, num17);
			unlock18 = this.AddUnlock(challenge);
			unlock18.recommendations.Add("OilContainer");
			unlock18.prerequisites.Add("MechPilot");
			unlock18.dcUnlock = true;
			challenge = new Unlock("MindControl", "Ability", true, 0, 0, num18);
			unlock18 = this.AddUnlock(challenge);
			unlock18.prerequisites.Add("Alien");
			unlock18.dcUnlock = true;
		}
		// Traits: the first cost comes from num to num5 and the third from the num values or, for
		// drawbacks, the negative tiers; cost2 is 0 on every trait. MoreKnockingThroughWalls
		// starts unlocked with cost3 2.
		challenge = new Unlock("MoreKnockingThroughWalls", "Trait", true, 0, 0, num6);
		Unlock unlock19 = this.AddUnlock(challenge);
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.categories.Add("Melee");
		// upgrade names the follow-up entry. Follow-ups carry isUpgrade and are mostly
		// unavailable, which keeps them out of the trait buckets built at the end.
		unlock19.upgrade = "MoreKnockingThroughWalls2";
		challenge = new Unlock("MoreKnockingThroughWalls2", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// BloodyMess is registered only when chineseVersion is false.
		if (!this.gc.chineseVersion)
		{
			challenge = new Unlock("BloodyMess", "Trait", true, 0, 0, num6);
			unlock19 = this.AddUnlock(challenge);
			unlock19.cancellations.Add("Cannibalize");
			unlock19.cancellations.Add("CannibalizeRestoresHealth");
			unlock19.onlyInCharacterCreation = true;
		}
		// Worked values: DontHitAligned gets cost 2 (num), cost2 0 and cost3 2 (num6).
		// DontHitOwnKind below gets cost 5 and cost3 3 and requires DontHitAligned, so trait
		// prerequisites can name other traits as well as agents.
		challenge = new Unlock("DontHitAligned", "Trait", false, num, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Social");
		challenge = new Unlock("DontHitOwnKind", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("DontHitAligned");
		unlock19.categories.Add("Social");
		challenge = new Unlock("KnockbackLess", "Trait", false, num, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("KnockbackMore");
		unlock19.cancellations.Add("KnockbackLess2");
		unlock19.cancellations.Add("ResistBulletsTrait");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Movement");
		challenge = new Unlock("KnockbackLess2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Werewolf");
		unlock19.cancellations.Add("KnockbackMore");
		unlock19.cancellations.Add("KnockbackLess");
		unlock19.cancellations.Add("ResistBulletsTrait");
		// onlyInCharacterCreation sends a trait to the character-creation bucket only.
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Movement");
		challenge = new Unlock("IncreasedCritChance", "Trait", false, num, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.upgrade = "IncreasedCritChance2";
		challenge = new Unlock("IncreasedCritChance2", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// IncreasedCritChance, then ChanceToSlowEnemies, then FastWhenHealthLow, then
		// MoreDamageWhenHealthLow form a chain, each requiring the one before; the upgrade
		// variants repeat the same prerequisite.
		challenge = new Unlock("ChanceToSlowEnemies", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("IncreasedCritChance");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.upgrade = "ChanceToSlowEnemies2";
		challenge = new Unlock("ChanceToSlowEnemies2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("IncreasedCritChance");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("FastWhenHealthLow", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ChanceToSlowEnemies");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("RollerSkates");
			unlock19.cancellations.Add("BigCollider");
		}
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Movement");
		unlock19.upgrade = "FastWhenHealthLow2";
		challenge = new Unlock("FastWhenHealthLow2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ChanceToSlowEnemies");
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Movement");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MoreDamageWhenHealthLow", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("FastWhenHealthLow");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.upgrade = "MoreDamageWhenHealthLow2";
		challenge = new Unlock("MoreDamageWhenHealthLow2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("FastWhenHealthLow");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("ChanceAttacksDoZeroDamage", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		// Explicit unavailable = false assignments matter for saved entries, whose flags AddUnlock
		// leaves untouched.
		unlock19.unavailable = false;
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "ChanceAttacksDoZeroDamage2";
		challenge = new Unlock("ChanceAttacksDoZeroDamage2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("AttacksDamageAttacker", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ChanceAttacksDoZeroDamage");
		unlock19.unavailable = false;
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "AttacksDamageAttacker2";
		challenge = new Unlock("AttacksDamageAttacker2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("Backstabber", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Stealth");
		// FastMelee starts unlocked but is unavailable and marked removal, so it never reaches a
		// trait bucket.
		challenge = new Unlock("FastMelee", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.unavailable = true;
		unlock19.removal = true;
		challenge = new Unlock("FastMelee2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		unlock19.removal = true;
		// ChanceToKnockWeapons names KnockWeapons both as its upgrade and as a cancellation, so an
		// upgrade link can point to a differently named entry.
		challenge = new Unlock("ChanceToKnockWeapons", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("KnockWeapons");
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "KnockWeapons";
		challenge = new Unlock("StrongFists", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("AttacksOneDamage");
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "StrongFists2";
		challenge = new Unlock("StrongFists2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("AttacksOneDamage");
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MeleeLastLonger", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "MeleeLastLonger2";
		challenge = new Unlock("MeleeLastLonger2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("LongLunge", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MeleeLastLonger");
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "LongLunge2";
		challenge = new Unlock("LongLunge2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MeleeLastLonger");
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MeleeMobility", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("LongLunge");
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "MeleeMobility2";
		challenge = new Unlock("MeleeMobility2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("LongLunge");
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MeleeDestroysBullets", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.unavailable = true;
		unlock19.removal = true;
		challenge = new Unlock("CauseBiggerKnockback", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		challenge = new Unlock("BlocksSometimesHit", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "BlocksSometimesHit2";
		challenge = new Unlock("BlocksSometimesHit2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MeleeHoldDeflectsBullets", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "MeleeHoldDeflectsBullets2";
		unlock19.unavailable = true;
		unlock19.removal = true;
		challenge = new Unlock("MeleeHoldDeflectsBullets2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		unlock19.removal = true;
		// MeleeDestroysWalls is the one trait whose upgrade has the same third cost as its base,
		// num15 (10).
		challenge = new Unlock("MeleeDestroysWalls", "Trait", false, num5, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.upgrade = "MeleeDestroysWalls2";
		challenge = new Unlock("MeleeDestroysWalls2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("HardToShoot", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Movement");
		unlock19.upgrade = "HardToShoot2";
		challenge = new Unlock("HardToShoot2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Movement");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("FireproofSkin", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Firefighter");
		unlock19.categories.Add("Defense");
		unlock19.onlyInCharacterCreation = true;
		unlock19.upgrade = "FireproofSkin2";
		challenge = new Unlock("FireproofSkin2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Firefighter");
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("BigBullets", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		challenge = new Unlock("ExplosionsDontDamageCauser", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Defense");
		unlock19.unavailable = false;
		challenge = new Unlock("ExplosionsBreakEverything", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ExplosionsDontDamageCauser");
		unlock19.categories.Add("Guns");
		unlock19.unavailable = false;
		challenge = new Unlock("MoreAmmoInDroppedWeapons", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Trade");
		unlock19.unavailable = false;
		unlock19.upgrade = "MoreAmmoInDroppedWeapons2";
		challenge = new Unlock("MoreAmmoInDroppedWeapons2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("ReloadWeaponsNewLevel", "Trait", false, num4, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MoreAmmoInDroppedWeapons");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Trade");
		unlock19.unavailable = false;
		unlock19.upgrade = "ReloadWeaponsNewLevel2";
		challenge = new Unlock("ReloadWeaponsNewLevel2", "Trait", false, num5, 0, num16);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MoreAmmoInDroppedWeapons");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("BulletsCauseFire", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		unlock19.unavailable = false;
		// The prerequisite names an entry defined just after this one; order does not matter
		// because links are plain names.
		challenge = new Unlock("BulletsPassThroughObjects", "Trait", false, num5, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("BulletsDestroyOtherBullets");
		unlock19.categories.Add("Guns");
		unlock19.unavailable = false;
		challenge = new Unlock("BulletsDestroyOtherBullets", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Guns");
		unlock19.unavailable = false;
		challenge = new Unlock("OperateQuickly", "Trait", true, 0, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("OperateSlowly");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("OperateSecretly", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("OperateQuickly");
		unlock19.categories.Add("Stealth");
		unlock19.unavailable = false;
		challenge = new Unlock("DontTriggerFloorHazards", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Stealth");
		// IgnoreLasers stores replacing = DontTriggerFloorHazards along with removal; this class
		// keeps those values but does not read them.
		challenge = new Unlock("IgnoreLasers", "Trait", false, num, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("DontTriggerFloorHazards");
		unlock19.categories.Add("Stealth");
		unlock19.unavailable = true;
		unlock19.replacing = "DontTriggerFloorHazards";
		unlock19.removal = true;
		challenge = new Unlock("HardToSeeFromDistance", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Stealth");
		unlock19.upgrade = "HardToSeeFromDistance2";
		challenge = new Unlock("HardToSeeFromDistance2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Stealth");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("NoOwnCheckOnBreak", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		challenge = new Unlock("NoStealPenalty", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("NoOwnCheckOnBreak");
		unlock19.categories.Add("Social");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("SleepKiller", "Trait", false, num2, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Stealth");
		unlock19.unavailable = true;
		unlock19.removal = true;
		challenge = new Unlock("TeleportAnytime", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = false;
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("CantTeleport");
		}
		unlock19.categories.Add("Movement");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("HitObjectsNoNoise", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = false;
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("ThiefToolsMayNotSubtract", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = false;
		unlock19.categories.Add("Trade");
		unlock19.categories.Add("Stealth");
		unlock19.upgrade = "ThiefToolsMayNotSubtract2";
		challenge = new Unlock("ThiefToolsMayNotSubtract2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.categories.Add("Stealth");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// GoodTrader and its upgrade both start unlocked and both cancel BadTrader.
		challenge = new Unlock("GoodTrader", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("BadTrader");
		unlock19.categories.Add("Trade");
		unlock19.upgrade = "GoodTrader2";
		challenge = new Unlock("GoodTrader2", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("BadTrader");
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("LowCostJobs", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("GoodTrader");
		unlock19.cancellations.Add("NoFollowers");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "LowCostJobs2";
		challenge = new Unlock("LowCostJobs2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("GoodTrader");
		unlock19.cancellations.Add("NoFollowers");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("FollowersExtraHealth", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		unlock19.upgrade = "FollowersExtraHealth2";
		challenge = new Unlock("FollowersExtraHealth2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MedicalProfessional", "Trait", false, num3, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Trade");
		challenge = new Unlock("RegenerateHealthWhenLow", "Trait", false, num4, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MedicalProfessional");
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "RegenerateHealthWhenLow2";
		challenge = new Unlock("RegenerateHealthWhenLow2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MedicalProfessional");
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("RegenerateHealthFaster", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "RegenerateHealthFaster2";
		unlock19.unavailable = true;
		unlock19.removal = true;
		challenge = new Unlock("ScareEnemiesEasier", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "ScareEnemiesEasier2";
		challenge = new Unlock("ScareEnemiesEasier2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MoreFollowers", "Trait", false, num, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("NoFollowers");
		unlock19.cancellations.Add("ZombieArmy");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "ZombieArmy";
		// ZombieArmy is MoreFollowers's upgrade and a Zombie-only trait. It is isUpgrade but not
		// unavailable, so it still goes into the character-creation bucket.
		challenge = new Unlock("ZombieArmy", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.cancellations.Add("NoFollowers");
		unlock19.cancellations.Add("MoreFollowers");
		unlock19.onlyInCharacterCreation = true;
		unlock19.isUpgrade = true;
		unlock19.categories.Add("Social");
		challenge = new Unlock("StartWithFollowers", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MoreFollowers");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "StartWithFollowers2";
		challenge = new Unlock("StartWithFollowers2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MoreFollowers");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("GenericAgentsAligned", "Trait", false, num4, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("StartWithFollowers");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("TheLaw");
		unlock19.categories.Add("Social");
		// RandomPeopleAligned requires GenericAgentsAligned, which requires StartWithFollowers,
		// which requires MoreFollowers.
		challenge = new Unlock("RandomPeopleAligned", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("GenericAgentsAligned");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("TheLaw");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "RandomPeopleAligned2";
		unlock19.unavailable = false;
		challenge = new Unlock("RandomPeopleAligned2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("StartWithFollowers");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("TheLaw");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MoreFollowersLessDamageToPlayer", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "MoreFollowersLessDamageToPlayer2";
		unlock19.unavailable = false;
		challenge = new Unlock("MoreFollowersLessDamageToPlayer2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MoreFollowersCauseMoreDamage", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("MoreFollowersLessDamageToPlayer");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "MoreFollowersCauseMoreDamage2";
		unlock19.unavailable = false;
		challenge = new Unlock("MoreFollowersCauseMoreDamage2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("AgentsFollowToNextLevel", "Trait", false, num, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		unlock19.unavailable = false;
		challenge = new Unlock("HealthItemsGiveFollowersExtraHealth", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("FollowersExtraHealth");
		unlock19.categories.Add("Social");
		unlock19.upgrade = "HealthItemsGiveFollowersExtraHealth2";
		unlock19.unavailable = false;
		challenge = new Unlock("HealthItemsGiveFollowersExtraHealth2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("CannibalsNeutral", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Social");
		unlock19.unavailable = false;
		challenge = new Unlock("MafiaAligned", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("CannibalsNeutral");
		unlock19.categories.Add("Social");
		unlock19.unavailable = false;
		challenge = new Unlock("IdentifyScience", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		challenge = new Unlock("StatusEffectsLonger", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "StatusEffectsLonger2";
		challenge = new Unlock("StatusEffectsLonger2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("Shakedowner", "Trait", false, num5, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Mafia");
		unlock19.categories.Add("Social");
		unlock19.onlyInCharacterCreation = true;
		unlock19.upgrade = "Shakedowner2";
		challenge = new Unlock("Shakedowner2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Mafia");
		unlock19.categories.Add("Social");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("Mugger", "Trait", false, num5, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Mafia");
		unlock19.categories.Add("Social");
		unlock19.cancellations.Add("Suspicious");
		unlock19.onlyInCharacterCreation = true;
		unlock19.upgrade = "Mugger2";
		challenge = new Unlock("Mugger2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Mafia");
		unlock19.categories.Add("Social");
		unlock19.cancellations.Add("Suspicious");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// MustPayCops has a negative third cost (tierM9, -10) plus cantLose and cantSwap, flags
		// shared by other agent-bound traits such as Rechargeable, Electronic and Addict.
		challenge = new Unlock("MustPayCops", "Trait", false, 0, 0, tierM9);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Mafia");
		unlock19.categories.Add("Social");
		unlock19.categories.Add("Negative");
		unlock19.cancellations.Add("TheLaw");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		challenge = new Unlock("Rechargeable", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("RobotPlayer");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Movement");
		unlock19.cancellations.Add("Addict");
		unlock19.recommendations.Add("PowerSap");
		unlock19.onlyInCharacterCreation = true;
		unlock19.upgrade = "Rechargeable2";
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		challenge = new Unlock("Rechargeable2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("RobotPlayer");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Movement");
		unlock19.cancellations.Add("Addict");
		unlock19.recommendations.Add("PowerSap");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		// Electronic and the health-restoring traits (BloodRestoresHealth,
		// CannibalizeRestoresHealth, BananaLover, and OilRestoresHealth with dcContent) cancel one
		// another, each listing the others on its own entry.
		challenge = new Unlock("Electronic", "Trait", false, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("RobotPlayer");
		unlock19.categories.Add("Defense");
		unlock19.recommendations.Add("PowerSap");
		unlock19.cancellations.Add("BloodRestoresHealth");
		unlock19.cancellations.Add("CannibalizeRestoresHealth");
		unlock19.cancellations.Add("BananaLover");
		unlock19.cancellations.Add("Bite");
		unlock19.cancellations.Add("Cannibalize");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("OilRestoresHealth");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		// Traits tied to an ability through specialAbilities are registered unavailable, so they
		// never enter a trait bucket; the link is stored only as data.
		challenge = new Unlock("MoreHealthFromPowerSap", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("PowerSap");
		unlock19.unavailable = true;
		challenge = new Unlock("MoreDamagePowerSap", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("PowerSap");
		unlock19.unavailable = true;
		// dcContent traits; all are flagged dcUnlock except CantTeleport.
		if (this.gc.dcContent)
		{
			challenge = new Unlock("Bodyguard", "Trait", true, 0, 0, tierM8);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("Bouncer");
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Social");
			unlock19.categories.Add("Defense");
			unlock19.cancellations.Add("NoFollowers");
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.onlyInCharacterCreation = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("RollerSkates", "Trait", true, 0, 0, num15);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("Courier");
			unlock19.cancellations.Add("BigCollider");
			unlock19.cancellations.Add("FastWhenHealthLow");
			unlock19.cancellations.Add("Charge");
			unlock19.categories.Add("Movement");
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.onlyInCharacterCreation = true;
			unlock19.upgrade = "RollerSkates2";
			unlock19.dcUnlock = true;
			challenge = new Unlock("RollerSkates2", "Trait", true, 0, 0, num16);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("Courier");
			unlock19.cancellations.Add("BigCollider");
			unlock19.categories.Add("Movement");
			unlock19.isUpgrade = true;
			unlock19.unavailable = true;
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.onlyInCharacterCreation = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("OwnersNotHostile", "Trait", true, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("Guard");
			unlock19.cancellations.Add("EveryoneHatesZombie");
			unlock19.categories.Add("Social");
			unlock19.dcUnlock = true;
			challenge = new Unlock("OilRestoresHealth", "Trait", true, 0, 0, tierM4);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("MechPilot");
			unlock19.cancellations.Add("Cannibalize");
			unlock19.cancellations.Add("CannibalizeRestoresHealth");
			unlock19.cancellations.Add("BloodRestoresHealth");
			unlock19.cancellations.Add("Bite");
			unlock19.cancellations.Add("BananaLover");
			unlock19.cancellations.Add("Electronic");
			unlock19.recommendations.Add("OilContainer");
			unlock19.onlyInCharacterCreation = true;
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Defense");
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("BigCollider", "Trait", true, 0, 0, tierM6);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("MechPilot");
			unlock19.cancellations.Add("RollerSkates");
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Movement");
			unlock19.onlyInCharacterCreation = true;
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("CantTeleport", "Trait", true, 0, 0, tierM6);
			unlock19 = this.AddUnlock(challenge);
			unlock19.cancellations.Add("TeleportAnytime");
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Movement");
			unlock19.onlyInCharacterCreation = true;
			// AttacksOneDamage cancels the weapon-restriction and melee-strength traits, and those
			// entries add AttacksOneDamage to their own cancellations only under dcContent.
			challenge = new Unlock("AttacksOneDamage", "Trait", true, 0, 0, tierM7);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("Alien");
			unlock19.cancellations.Add("CantUseGuns");
			unlock19.cancellations.Add("CantUseWeapons");
			unlock19.cancellations.Add("CantUseWeapons2");
			unlock19.cancellations.Add("StrongFists");
			unlock19.cancellations.Add("Toss");
			unlock19.cancellations.Add("MoreKnockingThroughWalls");
			unlock19.cancellations.Add("CauseBiggerKnockback");
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Melee");
			unlock19.categories.Add("Guns");
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.onlyInCharacterCreation = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MechHateTrait", "Trait", true, 0, 0, tierM5);
			unlock19 = this.AddUnlock(challenge);
			unlock19.prerequisites.Add("MechPilot");
			unlock19.cancellations.Add("HatesCrepes");
			unlock19.cancellations.Add("HatesBlahds");
			unlock19.cancellations.Add("EveryoneHatesZombie");
			unlock19.onlyInCharacterCreation = true;
			unlock19.categories.Add("Negative");
			unlock19.categories.Add("Social");
			unlock19.cantLose = true;
			unlock19.cantSwap = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("StompLessDamage", "Trait", false, 0, 0, num13);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("Stomp");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("StompDamagesAgents", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("Stomp");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("BiggerStompRadius", "Trait", false, 0, 0, num7);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("Stomp");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			// leadingTraits, leadingBigQuests and leadingItems link a trait to a trait, big quest
			// or item name, the same way specialAbilities links one to an ability.
			challenge = new Unlock("MusicianTakesLessHealth", "Trait", false, 0, 0, num13);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingTraits.Add("Bodyguard");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MoreMoneyFromDeliveries", "Trait", false, 0, 0, num13);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingBigQuests.Add("Courier");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MoreTimeForDeliveries", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingBigQuests.Add("Courier");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("LowerCostRemoteBombs", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingItems.Add("RemoteBomb");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("BigRemoteBombExplosions", "Trait", false, 0, 0, num15);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingItems.Add("RemoteBomb");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("NPCsDontNoticeRemoteBombs", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.leadingItems.Add("RemoteBomb");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("LaserMorePowerful", "Trait", false, 0, 0, num15);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MechTransform");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("LaserGunChargesFaster", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MechTransform");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("OilRestoresMoreHealth", "Trait", false, 0, 0, num14);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MechTransform");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("BiggerMindControlRadius", "Trait", false, 0, 0, num7);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MindControl");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MindControlledDamageMore", "Trait", false, 0, 0, num13);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MindControl");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MindControlledResistDamage", "Trait", false, 0, 0, num13);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MindControl");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
			challenge = new Unlock("MindControlledWalkThroughWalls", "Trait", false, 0, 0, num15);
			unlock19 = this.AddUnlock(challenge);
			unlock19.specialAbilities.Add("MindControl");
			unlock19.unavailable = true;
			unlock19.dcUnlock = true;
		}
		// The remaining general traits follow; MapFilled starts unlocked with cost3 2 and no
		// relations.
		challenge = new Unlock("MapFilled", "Trait", true, 0, 0, num6);
		this.AddUnlock(challenge);
		// MoreSkillPoints and MoreSkillPoints2 cancel each other and also form an upgrade pair.
		challenge = new Unlock("MoreSkillPoints", "Trait", false, num4, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("MoreSkillPoints2");
		unlock19.upgrade = "MoreSkillPoints2";
		// CantUseWeapons, CantUseGuns and CantUseWeapons2 each cancel the other two.
		challenge = new Unlock("CantUseWeapons", "Trait", true, 0, 0, tierM4);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("CantUseGuns");
		unlock19.cancellations.Add("CantUseWeapons2");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		challenge = new Unlock("HatesGorilla", "Trait", true, 0, 0, tierM2);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("HatesCrepes", "Trait", false, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("GangbangerB");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("MechHateTrait");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("HatesBlahds", "Trait", true, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("EveryoneHatesZombie");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("MechHateTrait");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("IncreaseStatEvery2Levels", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.onlyInCharacterCreation = true;
		challenge = new Unlock("KnockbackMore", "Trait", true, 0, 0, tierM);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("KnockbackLess");
		unlock19.cancellations.Add("KnockbackLess2");
		unlock19.cancellations.Add("ResistBulletsTrait");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Movement");
		challenge = new Unlock("MoreSkillPoints2", "Trait", true, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("MoreSkillPoints");
		unlock19.isUpgrade = true;
		unlock19.onlyInCharacterCreation = true;
		challenge = new Unlock("MoreTraitChoices", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.onlyInCharacterCreation = true;
		unlock19.upgrade = "MoreTraitChoices2";
		challenge = new Unlock("MoreTraitChoices2", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.onlyInCharacterCreation = true;
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("Suspicious", "Trait", true, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.cancellations.Add("Likeable");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("Mugger");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("TechExpert", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.cancellations.Add("NoTechSkill");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("HonorAmongThieves", "Trait", true, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		unlock19.categories.Add("Stealth");
		unlock19.upgrade = "HonorAmongThieves2";
		challenge = new Unlock("HonorAmongThieves2", "Trait", true, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		unlock19.categories.Add("Stealth");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// Negative agent traits use tierM values as cost3; BadTrader has -2 and requires Athlete.
		challenge = new Unlock("BadTrader", "Trait", false, 0, 0, tierM2);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Athlete");
		unlock19.cancellations.Add("GoodTrader");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Trade");
		challenge = new Unlock("DestructionXP", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Athlete");
		unlock19.onlyInCharacterCreation = true;
		challenge = new Unlock("FireExtinguishXP", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Firefighter");
		unlock19.onlyInCharacterCreation = true;
		challenge = new Unlock("NoTechSkill", "Trait", false, 0, 0, tierM);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Athlete");
		unlock19.cancellations.Add("TechExpert");
		unlock19.cancellations.Add("Laptop");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("Loud", "Trait", false, 0, 0, tierM2);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Athlete");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("ServeDrinks", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Bartender");
		unlock19.recommendations.Add("DrinkMixer");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		challenge = new Unlock("CanBorrowMoney", "Trait", false, 0, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Businessman");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Trade");
		challenge = new Unlock("ChanceFreeShopItem", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.upgrade = "ChanceFreeShopItem2";
		unlock19.unavailable = false;
		challenge = new Unlock("ChanceFreeShopItem2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("MoneyAtLevelStart", "Trait", false, num3, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.upgrade = "MoneyAtLevelStart2";
		unlock19.unavailable = false;
		challenge = new Unlock("MoneyAtLevelStart2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("VendorsDropShopItem", "Trait", false, num2, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ChanceFreeShopItem");
		unlock19.categories.Add("Trade");
		unlock19.upgrade = "VendorsDropShopItem2";
		unlock19.unavailable = false;
		challenge = new Unlock("VendorsDropShopItem2", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("CannibalizeRestoresHealth", "Trait", false, 0, 0, tierM5);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Cannibal");
		unlock19.cancellations.Add("Bite");
		unlock19.cancellations.Add("BloodRestoresHealth");
		unlock19.cancellations.Add("BloodyMess");
		unlock19.cancellations.Add("BananaLover");
		unlock19.cancellations.Add("Electronic");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("OilRestoresHealth");
		}
		unlock19.recommendations.Add("Cannibalize");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("NoFollowers", "Trait", false, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Cannibal");
		unlock19.cancellations.Add("Bodyguard");
		unlock19.cancellations.Add("MoreFollowers");
		unlock19.cancellations.Add("ZombieArmy");
		unlock19.cancellations.Add("LowCostJobs");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		// TheLaw requires Cop and cancels the aligned-people traits, Naked and MustPayCops, each
		// of which lists TheLaw in return.
		challenge = new Unlock("TheLaw", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Cop");
		unlock19.cancellations.Add("GenericAgentsAligned");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("RandomPeopleAligned");
		unlock19.cancellations.Add("MustPayCops");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		challenge = new Unlock("CantSpeakEnglish", "Trait", false, 0, 0, tierM4);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.cancellations.Add("Translator");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("CantUseGuns", "Trait", false, 0, 0, tierM3);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.cancellations.Add("CantUseWeapons");
		unlock19.cancellations.Add("CantUseWeapons2");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Guns");
		challenge = new Unlock("HatesScientist", "Trait", false, 0, 0, tierM2);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("BananaLover", "Trait", false, 0, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.cancellations.Add("BloodRestoresHealth");
		unlock19.cancellations.Add("CannibalizeRestoresHealth");
		unlock19.cancellations.Add("Electronic");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("OilRestoresHealth");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Trade");
		unlock19.upgrade = "BananaLover2";
		challenge = new Unlock("BananaLover2", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Defense");
		unlock19.categories.Add("Trade");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// Naked cancels every other likeability trait and TheLaw, and each of them lists Naked
		// back.
		challenge = new Unlock("Naked", "Trait", false, 0, 0, tierM5);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ShapeShifter");
		unlock19.cancellations.Add("Suspicious");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.cancellations.Add("Likeable");
		unlock19.cancellations.Add("TheLaw");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("MustPayCops");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("Diminutive", "Trait", false, 0, 0, tierM4);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("ShapeShifter");
		unlock19.cancellations.Add("Toss");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Defense");
		challenge = new Unlock("ArtOfTheDeal", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Shopkeeper");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Trade");
		challenge = new Unlock("OperateSlowly", "Trait", false, 0, 0, tierM);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Slavemaster");
		unlock19.cancellations.Add("OperateQuickly");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("BloodRestoresHealth", "Trait", false, 0, 0, tierM4);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Vampire");
		unlock19.cancellations.Add("Cannibalize");
		unlock19.cancellations.Add("CannibalizeRestoresHealth");
		unlock19.cancellations.Add("BananaLover");
		unlock19.cancellations.Add("Electronic");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("OilRestoresHealth");
		}
		unlock19.recommendations.Add("Bite");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Defense");
		challenge = new Unlock("InvisibleToCameras", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Vampire");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Stealth");
		challenge = new Unlock("Bloodlust", "Trait", false, 0, 0, num17);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Werewolf");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "Bloodlust2";
		challenge = new Unlock("Bloodlust2", "Trait", false, 0, 0, num17);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Werewolf");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("CantUseWeapons2", "Trait", false, 0, 0, tierM5);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Werewolf");
		unlock19.cancellations.Add("Toss");
		unlock19.cancellations.Add("CantUseGuns");
		unlock19.cancellations.Add("CantUseWeapons");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("AttacksOneDamage");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Guns");
		challenge = new Unlock("ResistBulletsTrait", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.cancellations.Add("KnockbackMore");
		unlock19.cancellations.Add("KnockbackLess");
		unlock19.cancellations.Add("KnockbackLess2");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "ResistBulletsTrait2";
		challenge = new Unlock("ResistBulletsTrait2", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.cancellations.Add("KnockbackMore");
		unlock19.cancellations.Add("KnockbackLess");
		unlock19.cancellations.Add("KnockbackLess2");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// KnockWeapons is isUpgrade but available and character-creation only, so it goes into the
		// character-creation bucket even though it is the upgrade of ChanceToKnockWeapons.
		challenge = new Unlock("KnockWeapons", "Trait", false, 0, 0, num15);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Werewolf");
		unlock19.cancellations.Add("ChanceToKnockWeapons");
		unlock19.onlyInCharacterCreation = true;
		unlock19.isUpgrade = true;
		unlock19.categories.Add("Melee");
		challenge = new Unlock("Zombify", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		challenge = new Unlock("FleshFeast", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Defense");
		unlock19.upgrade = "FleshFeast2";
		challenge = new Unlock("FleshFeast2", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Melee");
		unlock19.categories.Add("Defense");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		// EveryoneHatesZombie has the longest cancellation list, excluding the other hate,
		// likeability and aligned-people traits; dcContent adds two more.
		challenge = new Unlock("EveryoneHatesZombie", "Trait", false, 0, 0, tierM9);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Zombie");
		unlock19.cancellations.Add("GenericAgentsAligned");
		unlock19.cancellations.Add("HatesBlahds");
		unlock19.cancellations.Add("HatesCrepes");
		unlock19.cancellations.Add("HatesGorilla");
		unlock19.cancellations.Add("HatesScientist");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("Likeable");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.cancellations.Add("Suspicious");
		unlock19.cancellations.Add("RandomPeopleSecretHate");
		unlock19.cancellations.Add("RandomPeopleAligned");
		unlock19.cancellations.Add("MustPayCops");
		if (this.gc.dcContent)
		{
			unlock19.cancellations.Add("OwnersNotHostile");
			unlock19.cancellations.Add("MechHateTrait");
		}
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("RandomPeopleSecretHate", "Trait", false, 0, 0, tierM7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Slavemaster");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("Unlikeable", "Trait", false, 0, 0, tierM6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Gorilla");
		unlock19.cancellations.Add("Likeable");
		unlock19.cancellations.Add("Suspicious");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("NoFollowers");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Social");
		challenge = new Unlock("Likeable", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Bartender");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("Suspicious");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		challenge = new Unlock("FightsFires", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Firefighter");
		unlock19.cancellations.Add("Unlikeable");
		unlock19.cancellations.Add("Naked");
		unlock19.cancellations.Add("Suspicious");
		unlock19.cancellations.Add("EveryoneHatesZombie");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Social");
		// Addict and Rechargeable cancel each other; both carry cantLose and cantSwap.
		challenge = new Unlock("Addict", "Trait", false, 0, 0, tierM5);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Businessman");
		unlock19.onlyInCharacterCreation = true;
		unlock19.categories.Add("Negative");
		unlock19.categories.Add("Defense");
		unlock19.cancellations.Add("Rechargeable");
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		challenge = new Unlock("WerewolfAwareness", "Trait", false, 0, 0, num6);
		unlock19 = this.AddUnlock(challenge);
		unlock19.prerequisites.Add("Vampire");
		unlock19.onlyInCharacterCreation = true;
		unlock19.cantLose = true;
		unlock19.cantSwap = true;
		challenge = new Unlock("BumpsDontEndCamouflage", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("InvisibleLimitedItem");
		unlock19.unavailable = true;
		challenge = new Unlock("FailedAttacksDontEndCamouflage", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("InvisibleLimitedItem");
		unlock19.unavailable = true;
		challenge = new Unlock("FasterCharge", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Charge");
		unlock19.unavailable = true;
		challenge = new Unlock("ChargeMorePowerful", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Charge");
		unlock19.unavailable = true;
		challenge = new Unlock("ChargeNoTrip", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Charge");
		unlock19.unavailable = true;
		challenge = new Unlock("ChargeNoHealthLoss", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Charge");
		unlock19.unavailable = true;
		challenge = new Unlock("CannibalizeFaster", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Cannibalize");
		unlock19.unavailable = true;
		challenge = new Unlock("CannibalizeMoreHealth", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Cannibalize");
		unlock19.unavailable = true;
		challenge = new Unlock("CannibalizeNoAnnoy", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Cannibalize");
		unlock19.unavailable = true;
		challenge = new Unlock("JokesNeverCauseHate", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Joke");
		unlock19.unavailable = true;
		// JokesMoreSuccessful upgrades to JokesAlwaysSuccessful; both are unavailable, as are all
		// ability-linked traits.
		challenge = new Unlock("JokesMoreSuccessful", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Joke");
		unlock19.upgrade = "JokesAlwaysSuccessful";
		unlock19.unavailable = true;
		challenge = new Unlock("JokesAlwaysSuccessful", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Joke");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("LessArrestXPLoss", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Handcuffs");
		unlock19.upgrade = "NoArrestXPLoss";
		unlock19.unavailable = true;
		challenge = new Unlock("NoArrestXPLoss", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Handcuffs");
		unlock19.isUpgrade = true;
		unlock19.unavailable = true;
		challenge = new Unlock("FasterLunge", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Lunge");
		unlock19.unavailable = true;
		challenge = new Unlock("HackImmediate", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Laptop");
		unlock19.unavailable = true;
		challenge = new Unlock("HackingMakesNoSound", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Laptop");
		unlock19.unavailable = true;
		challenge = new Unlock("HacksBlowUpObjects", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Laptop");
		unlock19.unavailable = true;
		challenge = new Unlock("PossessShorterCooldown", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Possess");
		unlock19.unavailable = true;
		challenge = new Unlock("NoDepossessHealthLoss", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Possess");
		unlock19.unavailable = true;
		challenge = new Unlock("NoPossessHate", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Possess");
		unlock19.unavailable = true;
		challenge = new Unlock("SlavesDontMutiny", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Enslave");
		unlock19.unavailable = true;
		challenge = new Unlock("BiggerSlaveHelmetExplosions", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Enslave");
		unlock19.unavailable = true;
		challenge = new Unlock("LegalEnslavement", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Enslave");
		unlock19.unavailable = true;
		challenge = new Unlock("AgentsDontSeePickpocket", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("StealingGlove");
		unlock19.unavailable = true;
		challenge = new Unlock("BiteFaster", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Bite");
		unlock19.unavailable = true;
		challenge = new Unlock("BiteGainMoreHealth", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Bite");
		unlock19.unavailable = true;
		challenge = new Unlock("BiteNoAnnoy", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Bite");
		unlock19.unavailable = true;
		challenge = new Unlock("BiteFullHealth", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("Bite");
		unlock19.unavailable = true;
		challenge = new Unlock("WerewolfLastLonger", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("WerewolfTransform");
		unlock19.unavailable = true;
		challenge = new Unlock("WerewolfShorterCooldown", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("WerewolfTransform");
		unlock19.unavailable = true;
		challenge = new Unlock("WerewolfNoDizzy", "Trait", false, 0, 0, num14);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("WerewolfTransform");
		unlock19.unavailable = true;
		challenge = new Unlock("FasterZombieSpitCharge", "Trait", false, 0, 0, num7);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("ZombieSpit");
		unlock19.unavailable = true;
		challenge = new Unlock("NoZombieSpitHealthLoss", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("ZombieSpit");
		unlock19.unavailable = true;
		challenge = new Unlock("NoChloroformCooldown", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("ChloroformHankie");
		unlock19.unavailable = true;
		// ZombiesStronger and ZombiesFaster link both to the ZombieSpit ability and to the Zombify
		// trait.
		challenge = new Unlock("ZombiesStronger", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("ZombieSpit");
		unlock19.leadingTraits.Add("Zombify");
		unlock19.unavailable = true;
		challenge = new Unlock("ZombiesFaster", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("ZombieSpit");
		unlock19.leadingTraits.Add("Zombify");
		unlock19.unavailable = true;
		challenge = new Unlock("StrongerWaterCannon", "Trait", false, 0, 0, num13);
		unlock19 = this.AddUnlock(challenge);
		unlock19.specialAbilities.Add("WaterCannon");
		unlock19.unavailable = true;
		// Four stat traits with all costs 0, registered unavailable.
		challenge = new Unlock("EnduranceTrait", "Trait", false, 0, 0, 0);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = true;
		challenge = new Unlock("SpeedTrait", "Trait", false, 0, 0, 0);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = true;
		challenge = new Unlock("StrengthTrait", "Trait", false, 0, 0, 0);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = true;
		challenge = new Unlock("AccuracyTrait", "Trait", false, 0, 0, 0);
		unlock19 = this.AddUnlock(challenge);
		unlock19.unavailable = true;
		// The only Achievement-type entries; they end up in achievementUnlocks.
		this.AddUnlock("DidSomethingCool", "Achievement", false);
		this.AddUnlock("DidSomethingCool2", "Achievement", false);
		// Items: cost, cost2 and cost3 come from num to num5, num6 to num10 and tierP to tierP5.
		// Example: MachineGun gets 10, 7 and 4 and starts locked; Shotgun starts unlocked with 0,
		// 3 and 3.
		Unlock item = new Unlock("Shotgun", "Item", true, 0, num7, tierP3);
		this.AddUnlock(item);
		item = new Unlock("MachineGun", "Item", false, num4, num9, tierP4);
		this.AddUnlock(item);
		item = new Unlock("Revolver", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		// Item prerequisites name other items; LandMine and MolotovCocktail each list two,
		// GrenadeEMP and GrenadeDizzy.
		unlock19.prerequisites.Add("MachineGun");
		item = new Unlock("RocketLauncher", "Item", false, num5, num10, tierP5);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("MachineGun");
		item = new Unlock("Flamethrower", "Item", false, num4, num9, tierP4);
		this.AddUnlock(item);
		item = new Unlock("FireExtinguisher", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("LeafBlower", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("ShrinkRay", "Item", false, num3, num8, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("LeafBlower");
		item = new Unlock("WaterPistol", "Item", false, num4, num9, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("ShrinkRay");
		item = new Unlock("Grenade", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("GrenadeEMP", "Item", false, num, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("GrenadeDizzy", "Item", false, num2, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("GrenadeWarp", "Item", false, num2, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("LandMine", "Item", false, num3, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("GrenadeEMP");
		unlock19.prerequisites.Add("GrenadeDizzy");
		item = new Unlock("MolotovCocktail", "Item", false, num3, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("GrenadeEMP");
		unlock19.prerequisites.Add("GrenadeDizzy");
		item = new Unlock("ParalyzerTrap", "Item", false, num, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("BearTrap", "Item", false, num3, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("ParalyzerTrap");
		item = new Unlock("DoorDetonator", "Item", true, 0, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("OilContainer", "Item", false, num4, num9, tierP3);
		this.AddUnlock(item);
		item = new Unlock("TimeBomb", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("DoorDetonator");
		item = new Unlock("ExplosiveStimulator", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("TimeBomb");
		item = new Unlock("Fireworks", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("TimeBomb");
		item = new Unlock("Sword", "Item", true, 0, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("Sledgehammer", "Item", false, num3, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Sword");
		item = new Unlock("BraceletStrength", "Item", false, num4, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Sledgehammer");
		item = new Unlock("MeleeDurabilityDoubler", "Item", false, num2, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("HardHat", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("GasMask", "Item", false, num3, num8, tierP2);
		this.AddUnlock(item);
		item = new Unlock("BulletproofVest", "Item", false, num4, num8, tierP2);
		this.AddUnlock(item);
		item = new Unlock("ArmorDurabilityDoubler", "Item", false, num2, num7, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("MeleeDurabilityDoubler");
		item = new Unlock("Lockpick", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("HackingTool", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("Silencer", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("AccuracyMod", "Item", false, num, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Silencer");
		item = new Unlock("RateOfFireMod", "Item", false, num, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("AccuracyMod");
		item = new Unlock("AmmoCapacityMod", "Item", false, num2, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("AccuracyMod");
		item = new Unlock("IdentifyWand", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("CritterUpper", "Item", true, 0, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("ElectroPill", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("Giantizer", "Item", false, num3, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("ElectroPill");
		item = new Unlock("Shrinker", "Item", false, num3, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Giantizer");
		item = new Unlock("KillerThrower", "Item", false, num3, num8, tierP2);
		this.AddUnlock(item);
		item = new Unlock("RagePoison", "Item", false, num3, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Giantizer");
		item = new Unlock("CyanidePill", "Item", false, num4, num9, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("KillerThrower");
		unlock19.prerequisites.Add("RagePoison");
		item = new Unlock("Cologne", "Item", false, num3, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("Antidote", "Item", false, num4, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("FourLeafClover", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("CubeOfLampey", "Item", false, num3, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("AmmoStealer", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("AmmoProcessor", "Item", false, num3, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("AmmoStealer");
		item = new Unlock("KillProfiterAmmo", "Item", false, num4, num9, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("AmmoProcessor");
		unlock19.prerequisites.Add("AmmoStealer");
		item = new Unlock("MiniFridge", "Item", true, 0, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("FoodProcessor", "Item", false, num3, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("KillProfiterHealth", "Item", false, num4, num9, tierP5);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("FoodProcessor");
		item = new Unlock("QuickEscapeTeleporter", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		// ResurrectionShampoo requires both QuickEscapeTeleporter and KillProfiterHealth, and
		// KillProfiterHealth requires FoodProcessor.
		item = new Unlock("ResurrectionShampoo", "Item", false, num5, num9, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("QuickEscapeTeleporter");
		unlock19.prerequisites.Add("KillProfiterHealth");
		item = new Unlock("CardboardBox", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("HologramItem", "Item", false, num, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("WindowCutter", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("HearingBlocker", "Item", false, num2, num7, tierP);
		this.AddUnlock(item);
		item = new Unlock("Blindenizer", "Item", false, num3, num7, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("HearingBlocker");
		item = new Unlock("MemoryEraser", "Item", false, num3, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Blindenizer");
		item = new Unlock("WallBypasser", "Item", false, num3, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("HologramItem");
		item = new Unlock("BodySwapper", "Item", false, num4, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("WallBypasser");
		item = new Unlock("SafeBuster", "Item", false, num3, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("WindowCutter");
		item = new Unlock("SlaveHelmetRemover", "Item", false, num, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("SkeletonKey", "Item", false, num4, num9, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("WallBypasser");
		unlock19.prerequisites.Add("WindowCutter");
		item = new Unlock("FreeItemVoucher", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("HiringVoucher", "Item", false, num2, num7, tierP2);
		this.AddUnlock(item);
		item = new Unlock("KillProfiter", "Item", false, num3, num8, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("HiringVoucher");
		item = new Unlock("Boombox", "Item", true, 0, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("Hypnotizer", "Item", false, num, num6, tierP);
		this.AddUnlock(item);
		item = new Unlock("Hypnotizer2", "Item", false, num2, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Hypnotizer");
		item = new Unlock("Haterator", "Item", false, num3, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Hypnotizer2");
		item = new Unlock("WalkieTalkie", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Haterator");
		item = new Unlock("FriendPhone", "Item", false, num5, num9, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Boombox");
		item = new Unlock("Necronomicon", "Item", false, num4, num8, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("FriendPhone");
		item = new Unlock("BooUrn", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Necronomicon");
		item = new Unlock("MonkeyBarrel", "Item", false, num4, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("FriendPhone");
		item = new Unlock("FreezeRay", "Item", true, 0, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("GhostBlaster", "Item", true, 0, num8, tierP3);
		this.AddUnlock(item);
		item = new Unlock("Shuriken", "Item", true, 0, num7, tierP2);
		this.AddUnlock(item);
		// Money starts unlocked, is character-creation only and is not marked freeItem here, so it
		// goes only into itemUnlocksCharacterCreation.
		item = new Unlock("Money", "Item", true, num5, num10, tierP5);
		unlock19 = this.AddUnlock(item);
		unlock19.onlyInCharacterCreation = true;
		// freeItem together with onlyInCharacterCreation puts an item into both the free list and
		// the character-creation list.
		item = new Unlock("BaconCheeseburger", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("HamSandwich", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Banana", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Whiskey", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Beer", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Rock", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Fud", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("BloodBag", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		// Syringe, and RemoteBomb further down, are free items marked unavailable, which sends
		// them only to freeItemUnlocks.
		item = new Unlock("Syringe", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.unavailable = true;
		item = new Unlock("FirstAidKit", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("CodPiece", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("SoldierHelmet", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("BaseballBat", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Wrench", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Axe", "Item", true, 0, num7, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Crowbar", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Cigarettes", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("CigaretteLighter", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Cocaine", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Steroids", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Knife", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Pistol", "Item", true, 0, num7, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("PoliceBaton", "Item", true, 0, num6, tierP);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("TranquilizerGun", "Item", true, 0, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Taser", "Item", true, 0, num8, tierP4);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("SafeCrackingTool", "Item", true, 0, num8, tierP3);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("Translator", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		// The Translator item cancels the CantSpeakEnglish trait, so cancellation lists can name
		// entries of another type.
		unlock19.cancellations.Add("CantSpeakEnglish");
		item = new Unlock("FireproofSuit", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("PortableSellOMatic", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("RemoteBomb", "Item", true, 0, num7, tierP2);
		unlock19 = this.AddUnlock(item);
		unlock19.freeItem = true;
		unlock19.unavailable = true;
		// Agent-specific starter items: locked, cost3 num11 (2), with an agent prerequisite and a
		// recommendation back to that agent's trait or ability.
		item = new Unlock("DrinkMixer", "Item", false, 0, 0, num11);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Bartender");
		unlock19.recommendations.Add("ServeDrinks");
		unlock19.onlyInCharacterCreation = true;
		item = new Unlock("SlaveHelmetRemote", "Item", false, 0, 0, num11);
		unlock19 = this.AddUnlock(item);
		unlock19.prerequisites.Add("Slavemaster");
		unlock19.recommendations.Add("Enslave");
		unlock19.recommendations.Add("Taser");
		unlock19.onlyInCharacterCreation = true;
		// BombMaker exists only in dcContent builds and is free and character-creation only.
		if (this.gc.dcContent)
		{
			item = new Unlock("BombMaker", "Item", true, 0, num9, tierP4);
			unlock19 = this.AddUnlock(item);
			unlock19.onlyInCharacterCreation = true;
			unlock19.freeItem = true;
			unlock19.dcUnlock = true;
		}
		// Bucketing: every per-type list is emptied and refilled from the rebuilt catalog, so the
		// lists match exactly the entries added above.
		GameController.gameController.sessionDataBig.extraUnlocks.Clear();
		GameController.gameController.sessionDataBig.agentUnlocks.Clear();
		GameController.gameController.sessionDataBig.homeBaseUnlocks.Clear();
		GameController.gameController.sessionDataBig.bigQuestUnlocks.Clear();
		GameController.gameController.sessionDataBig.challengeUnlocks.Clear();
		GameController.gameController.sessionDataBig.floorUnlocks.Clear();
		GameController.gameController.sessionDataBig.traitUnlocks.Clear();
		GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Clear();
		GameController.gameController.sessionDataBig.abilityUnlocks.Clear();
		GameController.gameController.sessionDataBig.itemUnlocks.Clear();
		GameController.gameController.sessionDataBig.freeItemUnlocks.Clear();
		GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Clear();
		GameController.gameController.sessionDataBig.loadoutUnlocks.Clear();
		GameController.gameController.sessionDataBig.achievementUnlocks.Clear();
		// The per-type counts restart at zero here; traitCountCharacterCreation,
		// itemCountCharacterCreation and itemCountFree are zeroed in ResetStaticVars instead.
		Unlock.extraCount = 0;
		Unlock.homeBaseCount = 0;
		Unlock.agentCount = 0;
		Unlock.bigQuestCount = 0;
		Unlock.challengeCount = 0;
		Unlock.floorCount = 0;
		Unlock.traitCount = 0;
		Unlock.abilityCount = 0;
		Unlock.itemCount = 0;
		Unlock.loadoutCount = 0;
		Unlock.achievementCount = 0;
		// Entries are bucketed in catalog order. No Loadout entry is registered above, so
		// loadoutUnlocks and loadoutCount stay empty after this pass.
		for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
		{
			string unlockType = this.gc.sessionDataBig.unlocks[i].unlockType;
			switch (unlockType)
			{
			case "Extra":
				GameController.gameController.sessionDataBig.extraUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.extraCount++;
				break;
			case "HomeBase":
				GameController.gameController.sessionDataBig.homeBaseUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.homeBaseCount++;
				break;
			case "Agent":
				GameController.gameController.sessionDataBig.agentUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.agentCount++;
				break;
			case "BigQuest":
				GameController.gameController.sessionDataBig.bigQuestUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.bigQuestCount++;
				break;
			case "Challenge":
				GameController.gameController.sessionDataBig.challengeUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.challengeCount++;
				break;
			case "Floor":
				GameController.gameController.sessionDataBig.floorUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.floorCount++;
				break;
			// Unavailable traits go nowhere. Available ones go to the character-creation list, and
			// to the general list as well unless onlyInCharacterCreation is set. Example:
			// Backstabber goes into both, ServeDrinks only into character creation,
			// IncreasedCritChance2 into neither.
			case "Trait":
				if (!this.gc.sessionDataBig.unlocks[i].unavailable)
				{
					if (this.gc.sessionDataBig.unlocks[i].onlyInCharacterCreation)
					{
						GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Add(this.gc.sessionDataBig.unlocks[i]);
						Unlock.traitCountCharacterCreation++;
					}
					else
					{
						GameController.gameController.sessionDataBig.traitUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
						GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Add(this.gc.sessionDataBig.unlocks[i]);
						Unlock.traitCount++;
						Unlock.traitCountCharacterCreation++;
					}
				}
				break;
			// Abilities are bucketed whatever their unavailable flag.
			case "Ability":
				GameController.gameController.sessionDataBig.abilityUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.abilityCount++;
				break;
			case "Item":
				// Item routing, tested in order: unavailable free items to the free list only
				// (Syringe); free character-creation items to free and character creation
				// (Banana); other character-creation items to character creation only (Money,
				// DrinkMixer); everything else to all three lists (Shotgun).
				if (this.gc.sessionDataBig.unlocks[i].unavailable && this.gc.sessionDataBig.unlocks[i].freeItem)
				{
					GameController.gameController.sessionDataBig.freeItemUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
					Unlock.itemCountFree++;
				}
				else if (this.gc.sessionDataBig.unlocks[i].onlyInCharacterCreation && this.gc.sessionDataBig.unlocks[i].freeItem)
				{
					GameController.gameController.sessionDataBig.freeItemUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
					GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(this.gc.sessionDataBig.unlocks[i]);
					Unlock.itemCountFree++;
					Unlock.itemCountCharacterCreation++;
				}
				else if (this.gc.sessionDataBig.unlocks[i].onlyInCharacterCreation)
				{
					GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(this.gc.sessionDataBig.unlocks[i]);
					Unlock.itemCountCharacterCreation++;
				}
				else
				{
					GameController.gameController.sessionDataBig.itemUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
					GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(this.gc.sessionDataBig.unlocks[i]);
					GameController.gameController.sessionDataBig.freeItemUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
					Unlock.itemCount++;
					Unlock.itemCountCharacterCreation++;
					Unlock.itemCountFree++;
				}
				break;
			case "Loadout":
				GameController.gameController.sessionDataBig.loadoutUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.loadoutCount++;
				break;
			case "Achievement":
				GameController.gameController.sessionDataBig.achievementUnlocks.Add(this.gc.sessionDataBig.unlocks[i]);
				Unlock.achievementCount++;
				break;
			}
		}
		// Achievement sync: consoles sync at once. Other builds sync now if steamGog is ready, or
		// poll until it is. Non-console debug builds skip the sync.
		if (this.gc.consoleVersion)
		{
			this.SetInitialAchievements();
			return;
		}
		if (!this.gc.debugMode)
		{
			if (this.gc.steamGog.Initialized())
			{
				this.SetInitialAchievements();
				return;
			}
			base.StartCoroutine(this.WaitToSetInitialAchievements());
		}
	}

	/// <summary>
	/// Non-Gog builds sync at once; Gog builds first request the user's stats and wait for
	/// retrievedUserStatsAndAchievementsGog.
	/// </summary>
	public void SetInitialAchievements()
	{
		if (!this.gc.usingGog)
		{
			this.SetInitialAchievements2();
			return;
		}
		this.gc.steamGog.RequestUserStatsAndAchievements();
		base.StartCoroutine(this.WaitForAchievementRequest());
	}

	/// <summary>
	/// This class only reads the flag; the loop checks it every 0.1 seconds and never times out.
	/// </summary>
	private IEnumerator WaitForAchievementRequest()
	{
		while (!this.retrievedUserStatsAndAchievementsGog)
		{
			yield return new WaitForSeconds(0.1f);
		}
		this.SetInitialAchievements2();
		yield break;
	}

	/// <summary>
	/// Re-sends an achievement for every unlocked Agent, Floor or Extra entry so the platform
	/// matches saved progress, skipping entries that start unlocked. GDK builds skip the sync
	/// entirely. Each grant still goes through SetAchievement and its CanDoUnlocks gate, so a
	/// session where unlocks are blocked sends nothing.
	/// </summary>
	public void SetInitialAchievements2()
	{
		if (!this.gc.usingGDK)
		{
			for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
			{
				if (this.gc.sessionDataBig.unlocks[i].unlocked)
				{
					if (this.gc.sessionDataBig.unlocks[i].unlockType == "Agent" || this.gc.sessionDataBig.unlocks[i].unlockType == "Floor")
					{
						string unlockName = this.gc.sessionDataBig.unlocks[i].unlockName;
						// The names left out here start unlocked in LoadInitialUnlocks and have no
						// Agent_ or Floor_ name in ClearAllAchievements.
						if (unlockName != "Cop2" && unlockName != "Doctor" && unlockName != "Gangbanger" && unlockName != "Hacker" && unlockName != "Hobo" && unlockName != "UpperCruster" && unlockName != "Soldier" && unlockName != "Thief" && unlockName != "Floor1" && unlockName != "Guard2" && unlockName != "Bouncer" && unlockName != "Courier" && unlockName != "Guard" && unlockName != "Demolitionist" && unlockName != "MechPilot" && unlockName != "Alien")
						{
							this.SetAchievement(this.gc.sessionDataBig.unlocks[i].unlockType + "_" + this.gc.sessionDataBig.unlocks[i].unlockName);
						}
					}
					else if (this.gc.sessionDataBig.unlocks[i].unlockType == "Extra")
					{
						this.SetAchievement(this.gc.sessionDataBig.unlocks[i].unlockName);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps an entry name to its completion test. Counting goals compare progressCount with a fixed
	/// number or one of the Awake amounts; distinct-name goals compare progressList.Count. Unlisted
	/// names always return false, so progress on them accumulates but never unlocks. Example:
	/// Shopkeeper completes once progressCount reaches 1500, Slavemaster at
	/// slavemasterUnlockAmount, which is 4. The numbers must match the text GetSpecialUnlockInfo
	/// shows.
	/// </summary>
	public bool UnlockProgressCompleted(Unlock myUnlock)
	{
		string unlockName = myUnlock.unlockName;
		switch (unlockName)
		{
		case "NewCharacterEveryLevel":
			return myUnlock.progressCount >= 5;
		case "ManyWerewolf":
			return myUnlock.progressCount >= this.werewolfUnlockAmount;
		case "Cop":
			return myUnlock.progressCount >= 3;
		case "Scientist":
			return myUnlock.progressCount >= 5;
		// Bouncer completes at a count of 5 but has no case in GetSpecialUnlockInfo, which returns
		// an empty string for it.
		case "Bouncer":
			return myUnlock.progressCount >= 5;
		// ShapeShifter and Floor2 to Floor5 count distinct names in progressList, not
		// progressCount.
		case "ShapeShifter":
			return myUnlock.progressList.Count >= 5;
		case "Shopkeeper":
			return myUnlock.progressCount >= 1500;
		case "Slavemaster":
			return myUnlock.progressCount >= this.slavemasterUnlockAmount;
		case "Floor2":
			return myUnlock.progressList.Count >= 5;
		case "Floor3":
			return myUnlock.progressList.Count >= 5;
		case "Floor4":
			return myUnlock.progressList.Count >= 5;
		case "Floor5":
			return myUnlock.progressList.Count >= 5;
		}
		return false;
	}

	public string GetSpecialUnlockInfo(string unlockName, Unlock myUnlock)
	{
		string text = "";
		string unlockName2 = unlockName;
		int i;
		switch (unlockName2)
		{
		case "Endless":
			text = this.gc.nameDB.GetName("CompleteGame", "Unlock");
			break;
		case "EveryoneHatesYou":
			text = this.gc.nameDB.GetName("MakeEveryoneHateYou", "Unlock");
			break;
		case "NewCharacterEveryLevel":
			text = this.gc.nameDB.GetName("Unlock", "Unlock") + " " + this.gc.nameDB.GetName("Characters", "Unlock");
			// The 5 here is hard-coded to match UnlockProgressCompleted.
			text = text + " x5\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 5";
			break;
		case "RocketLaunchers":
			text = this.gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + this.gc.nameDB.GetName("NoMelee", "Unlock");
			break;
		case "TimeLimit2":
			text = this.gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + this.gc.nameDB.GetName("TimeLimit", "Unlock");
			break;
		case "TimeLimitQuestsGiveMoreTime":
			text = this.gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + ":\n" + this.gc.nameDB.GetName("TimeLimit", "Unlock");
			break;
		case "RandomLevelThemes":
			text = this.gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + this.gc.nameDB.GetName("Floor", "Interface") + " 5-2";
			break;
		case "MixedUpLevels":
			text = this.gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + this.gc.nameDB.GetName("Floor", "Interface") + " 4-2";
			break;
		case "QuickGame":
			text = this.gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + this.gc.nameDB.GetName("Floor", "Interface") + " 5-1";
			break;
		case "GorillaTown":
			text = this.gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + this.gc.nameDB.GetName("Gorilla", "Agent");
			break;
		// Uses werewolfUnlockAmount for both the target and the progress line, so the text stays
		// in step with the test.
		case "ManyWerewolf":
			text = string.Concat(new object[]
			{
				this.gc.nameDB.GetName("Kill", "Interface"),
				"\n",
				this.gc.nameDB.GetName("Werewolf", "Agent"),
				" x",
				this.werewolfUnlockAmount
			});
			text = text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / " + this.werewolfUnlockAmount;
			break;
		case "AssassinsEveryLevel":
			text = this.gc.nameDB.GetName("Kill", "Interface") + " " + this.gc.nameDB.GetName("Assassin", "Agent");
			break;
		case "SupercopsReplaceCops":
			text = this.gc.nameDB.GetName("UseObject", "Interface") + " " + this.gc.nameDB.GetName("AlarmButton", "Object");
			break;
		case "NoSlums":
			text = this.gc.nameDB.GetName("CompleteFloor1", "Unlock");
			break;
		case "NoIndustrial":
			text = this.gc.nameDB.GetName("CompleteFloor2", "Unlock");
			break;
		case "NoPark":
			text = this.gc.nameDB.GetName("CompleteFloor3", "Unlock");
			break;
		case "NoDowntown":
			text = this.gc.nameDB.GetName("CompleteFloor4", "Unlock");
			break;
		case "NoUptown":
			text = this.gc.nameDB.GetName("CompleteFloor5", "Unlock");
			break;
		case "Assassin":
			text = this.gc.nameDB.GetName("CompleteAnyFloor", "Unlock") + "\n" + this.gc.nameDB.GetName("WithoutKillingAnyone", "Unlock") + "\n" + this.gc.nameDB.GetName("WithoutAlertingAnyone", "Unlock");
			break;
		case "Athlete":
			text = this.gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n" + this.gc.nameDB.GetName("StatsDestruction", "Interface") + " 75";
			break;
		// Bartender, Firefighter, GangbangerB and Vampire show single-game counts from the Awake
		// amounts (10, 5, 10 and 20); none of them has a case in UnlockProgressCompleted.
		case "Bartender":
			text = string.Concat(new object[]
			{
				this.gc.nameDB.GetName("Drink", "Unlock"),
				"\n",
				this.gc.nameDB.GetName("AlcoholicBeverages", "Unlock"),
				" x",
				this.bartenderUnlockAmount,
				"\n",
				this.gc.nameDB.GetName("InSingleGame", "Unlock")
			});
			break;
		case "Businessman":
			text = this.gc.nameDB.GetName("Find", "Unlock") + ":\n$500\n" + this.gc.nameDB.GetName("InSingleGame", "Unlock");
			break;
		case "Cannibal":
			text = this.gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n20 " + this.gc.nameDB.GetName("StatsKilled", "Interface");
			break;
		case "Comedian":
			text = this.gc.nameDB.GetName("KillWithYourselfIncluded", "Unlock") + " " + this.gc.nameDB.GetName("BananaPeel", "Item");
			break;
		case "Cop":
			text = this.gc.nameDB.GetName("Bribe", "Interface") + " " + this.gc.nameDB.GetName("Cop", "Agent") + " x3";
			// The 3 matches the Cop threshold in UnlockProgressCompleted.
			text = text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 3";
			break;
		case "Firefighter":
			text = string.Concat(new object[]
			{
				this.gc.nameDB.GetName("Extinguish", "Unlock"),
				"\n",
				this.gc.nameDB.GetName("Fire", "Object"),
				" x",
				this.fireUnlockAmount,
				"\n",
				this.gc.nameDB.GetName("WithFireExtinguisher", "Interface"),
				"\n",
				this.gc.nameDB.GetName("InSingleGame", "Unlock")
			});
			break;
		case "GangbangerB":
			text = string.Concat(new object[]
			{
				this.gc.nameDB.GetName("Kill", "Interface"),
				"\n",
				this.gc.nameDB.GetName("Gangbanger", "Agent"),
				" x",
				this.gangbangerUnlockAmount,
				"\n",
				this.gc.nameDB.GetName("InSingleGame", "Unlock")
			});
			break;
		case "Gorilla":
			text = this.gc.nameDB.GetName("FreeFromCage", "Unlock");
			break;
		case "Mafia":
			text = this.gc.nameDB.GetName("HireMafiaElection", "Unlock");
			break;
		case "RobotPlayer":
			text = this.gc.nameDB.GetName("VerbHackingTool", "Interface") + " " + this.gc.nameDB.GetName("CopBot", "Agent") + "/" + this.gc.nameDB.GetName("Robot", "Agent");
			break;
		case "Scientist":
			text = this.gc.nameDB.GetName("Poison", "Unlock") + "\n" + this.gc.nameDB.GetName("AirConditioner", "Object") + " x5";
			text = text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 5";
			break;
		// Lists each distinct agent recorded so far under the count, using its localized Agent
		// name.
		case "ShapeShifter":
		{
			text = this.gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n5 " + this.gc.nameDB.GetName("NonCustomCharacters", "Unlock");
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n\n<color=cyan>",
				this.gc.nameDB.GetName("CurrentProgress", "Unlock"),
				"</color>\n",
				myUnlock.progressList.Count,
				" / 5"
			});
			i = 0;
			while (i < myUnlock.progressList.Count)
			{
				text = text + "\n" + this.gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				i++;
			}
			break;
		}
		case "Shopkeeper":
			text = this.gc.nameDB.GetName("Spend", "Unlock") + " $1500";
			// The dollar sign is added to both the progress and the target, e.g. $400 / $1500.
			text = text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n$" + myUnlock.progressCount + " / $1500";
			break;
		case "Slavemaster":
			text = this.gc.nameDB.GetName("Purchase", "Unlock") + "\n" + this.gc.nameDB.GetName("Slave", "Agent") + " x" + this.slavemasterUnlockAmount;
			text = text + "\n\n<color=cyan>" + this.gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / " + this.slavemasterUnlockAmount;
			break;
		case "Vampire":
			text = string.Concat(new object[]
			{
				this.gc.nameDB.GetName("Destroy", "Unlock"),
				"\n",
				this.gc.nameDB.GetName("Gravestone", "Object"),
				" x",
				this.gravestoneUnlockAmount,
				"\n",
				this.gc.nameDB.GetName("InSingleGame", "Unlock")
			});
			break;
		case "Werewolf":
			text = this.gc.nameDB.GetName("D_KillGhost", "Unlock");
			break;
		case "Wrestler":
			text = this.gc.nameDB.GetName("CompleteFloor1", "Unlock") + "\n" + this.gc.nameDB.GetName("UsingOnlyFists", "Unlock");
			break;
		case "Zombie":
			text = this.gc.nameDB.GetName("CompleteFloor1With", "Unlock") + "\n" + this.gc.nameDB.GetName("Vampire", "Agent");
			break;
		// The Floor cases list the names recorded so far. When the lookup returns a string
		// containing E_, the raw stored name is shown instead.
		case "Floor2":
		{
			text = this.gc.nameDB.GetName("CompleteFloor1With", "Unlock") + "\n5 " + this.gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n\n<color=cyan>",
				this.gc.nameDB.GetName("CurrentProgress", "Unlock"),
				"</color>\n",
				myUnlock.progressList.Count,
				" / 5"
			});
			i = 0;
			while (i < myUnlock.progressList.Count)
			{
				string text3 = this.gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				if (text3.Contains("E_"))
				{
					text3 = myUnlock.progressList[i];
				}
				text = text + "\n" + text3;
				i++;
			}
			break;
		}
		// Same layout as Floor2 with a CompleteFloor2With lead-in; the pattern continues through
		// Floor5, one floor higher each time.
		case "Floor3":
		{
			text = this.gc.nameDB.GetName("CompleteFloor2With", "Unlock") + "\n5 " + this.gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n\n<color=cyan>",
				this.gc.nameDB.GetName("CurrentProgress", "Unlock"),
				"</color>\n",
				myUnlock.progressList.Count,
				" / 5"
			});
			i = 0;
			while (i < myUnlock.progressList.Count)
			{
				string text3 = this.gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				if (text3.Contains("E_"))
				{
					text3 = myUnlock.progressList[i];
				}
				text = text + "\n" + text3;
				i++;
			}
			break;
		}
		case "Floor4":
		{
			text = this.gc.nameDB.GetName("CompleteFloor3With", "Unlock") + "\n5 " + this.gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n\n<color=cyan>",
				this.gc.nameDB.GetName("CurrentProgress", "Unlock"),
				"</color>\n",
				myUnlock.progressList.Count,
				" / 5"
			});
			i = 0;
			while (i < myUnlock.progressList.Count)
			{
				string text3 = this.gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				if (text3.Contains("E_"))
				{
					text3 = myUnlock.progressList[i];
				}
				text = text + "\n" + text3;
				i++;
			}
			break;
		}
		case "Floor5":
		{
			text = this.gc.nameDB.GetName("CompleteFloor4With", "Unlock") + "\n5 " + this.gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
			string text2 = text;
			text = string.Concat(new object[]
			{
				text2,
				"\n\n<color=cyan>",
				this.gc.nameDB.GetName("CurrentProgress", "Unlock"),
				"</color>\n",
				myUnlock.progressList.Count,
				" / 5"
			});
			i = 0;
			while (i < myUnlock.progressList.Count)
			{
				string text3 = this.gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				if (text3.Contains("E_"))
				{
					text3 = myUnlock.progressList[i];
				}
				text = text + "\n" + text3;
				i++;
			}
			break;
		}
		}
		return text;
	}

	/// <summary>
	/// Marks every catalog entry unlocked, building the catalog first when it is empty. It does not
	/// save, notify, queue rewards or send achievements, so the change persists only if a later
	/// save runs.
	/// </summary>
	public void UnlockEverything()
	{
		if (this.gc.sessionDataBig.unlocks.Count == 0)
		{
			this.LoadInitialUnlocks();
		}
		for (int i = 0; i < this.gc.sessionDataBig.unlocks.Count; i++)
		{
			this.gc.sessionDataBig.unlocks[i].unlocked = true;
		}
	}

	/// <summary>
	/// Display name of a challenge. Names containing NoD_ have every NoD_ removed and are shown as
	/// Remove - followed by the matching level feeling's name, e.g. NoD_Riot looks up
	/// LevelFeelingRiot_Name. Other names use their own Unlock key.
	/// </summary>
	public string GetChallengeName(string unlockName)
	{
		this.gc = GameController.gameController;
		if (unlockName.Contains("NoD_"))
		{
			string input = Regex.Replace(unlockName, "NoD_", "");
			return this.gc.nameDB.GetName("Remove", "Interface") + " - " + this.gc.nameDB.GetName("LevelFeeling" + input + "_Name", "Interface");
		}
		return this.gc.nameDB.GetName(unlockName, "Unlock");
	}

	/// <summary>
	/// Saved versions whose unlocks are wiped on load; filled by SetBuildsToBeCleared.
	/// </summary>
	public List<string> buildsToBeCleared = new List<string>();

	/// <summary>
	/// Saved versions that cause default-locked abilities to be locked again on load.
	/// </summary>
	public List<string> resetCertainAbilities = new List<string>();

	/// <summary>
	/// Cached controller; the load, save, copy and build methods set it again from
	/// GameController.gameController before use.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Unlocks read from the save and staged for AddUnlock to merge; emptied when the saved version
	/// requires clearing.
	/// </summary>
	public List<Unlock> tempUnlocks = new List<Unlock>();

	/// <summary>
	/// Set by LoadUnlockData2 and read by AddUnlock; nothing in this class clears it.
	/// </summary>
	private bool doResetCertainAbilities;

	/// <summary>
	/// Polled by WaitForAchievementRequest; this class never sets it.
	/// </summary>
	public bool retrievedUserStatsAndAchievementsGog;

	/// <summary>
	/// GangbangerB kill target shown by GetSpecialUnlockInfo; set to 10 in Awake.
	/// </summary>
	public int gangbangerUnlockAmount;

	/// <summary>
	/// Vampire gravestone target shown by GetSpecialUnlockInfo; set to 20 in Awake.
	/// </summary>
	public int gravestoneUnlockAmount;

	/// <summary>
	/// Firefighter fire target shown by GetSpecialUnlockInfo; set to 5 in Awake.
	/// </summary>
	public int fireUnlockAmount;

	/// <summary>
	/// Bartender drink target shown by GetSpecialUnlockInfo; set to 10 in Awake.
	/// </summary>
	public int bartenderUnlockAmount;

	/// <summary>
	/// Slavemaster threshold used by both UnlockProgressCompleted and the requirement text; set to
	/// 4 in Awake.
	/// </summary>
	public int slavemasterUnlockAmount;

	/// <summary>
	/// ManyWerewolf threshold used by both UnlockProgressCompleted and the requirement text; set to
	/// 10 in Awake.
	/// </summary>
	public int werewolfUnlockAmount;

	/// <summary>
	/// True from a save request until its coroutine resumes after the end of the frame; blocks a
	/// second coroutine in the meantime.
	/// </summary>
	public bool savingUnlockData;

	/// <summary>
	/// Once set, LoadInitialUnlocks returns at once. Nothing in this class resets it, so the
	/// catalog is built once per component.
	/// </summary>
	private bool loadedInitialUnlocks;
}
