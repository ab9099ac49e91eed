/*
 * Picks a level-wide random event, keeps its name in gc.levelFeeling and runs it.
 * StartLevelFeelings decides whether the current level gets an event: from a custom level, from a
 * queued name, or from a random draw in GetLevelFeeling that is filtered by challenges and player
 * characters. It then does the one-time setup for that event, such as clearing outdoor agents,
 * spawning enemies or mines, or hiring bounty hunters. Separately, Awake or RealAwakeB starts a
 * waiting coroutine that, once startFeeling is true and the game is unpaused, starts the ongoing
 * part: a clock countdown, repeating bomb drops, spreading ooze, a war-zone spawn loop or timed
 * status changes. Most of the ongoing parts run only on the server. The two pulse coroutines tint
 * the floor cover and the ambient light for the visual effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFeelings : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; every other method reads game state through it, so none of them can run
    /// before Awake.
    /// </summary>
    private GameController gc;

    /// <summary>
    /// Gate for StartAfterNotification, which polls it once per frame. Nothing in this class sets
    /// it.
    /// </summary>
    public bool startFeeling;

    /// <summary>
    /// Guard against queuing two waiting coroutines. It is set when one is queued and cleared once
    /// that coroutine gets past its waits, so RealAwakeB can queue another one later.
    /// </summary>
    public bool awoken;

    /// <summary>
    /// Looked up by name in Awake, which replaces any value assigned beforehand. Both pulse
    /// coroutines recolour it and change its sorting order.
    /// </summary>
    public tk2dSprite floorCover;

    /// <summary>
    /// Set by PlayGiantBombAnimation; nothing in this class clears it.
    /// </summary>
    public bool giantBombsExploded;

    private void Awake()
    {
        this.gc = GameController.gameController;
        // The coroutine is started before the floor-cover lookup below, so it is already queued
        // even if that lookup throws.
        if (!this.awoken)
        {
            this.awoken = true;
            this.StartCoroutine(this.StartAfterNotification());
        }
        // GameObject.Find returns null when no active object has this name, and GetComponent on
        // that null throws, which ends Awake at this line.
        this.floorCover = GameObject.Find("FloorCover").GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// Re-arms the same wait-then-start coroutine as Awake. It does nothing while an earlier one is
    /// still waiting, because awoken is still true.
    /// </summary>
    public void RealAwakeB()
    {
        if (!this.awoken)
        {
            this.awoken = true;
            this.StartCoroutine(this.StartAfterNotification());
        }
    }

    private IEnumerator StartAfterNotification()
    {
        // Waits one frame at a time until some other code sets startFeeling.
        while (!this.startFeeling)
        {
            yield return null;
        }
        // A paused game (timeScale 0) holds back the start. Once unpaused, the ongoing effects
        // begin on the next frame.
        while (Time.timeScale == 0f)
        {
            yield return null;
        }
        // Cleared here, before dispatch, so a later RealAwakeB call can queue a fresh run for the
        // next level.
        this.awoken = false;
        // HarmAtIntervals and FindBombs only turn on the clock countdown and do so on every
        // machine. DropBombs, Ooze, WarZone and StatusEffectChange start only where serverPlayer
        // is true, so a client with DropBombs does nothing here.
        if (this.gc.levelFeeling == "HarmAtIntervals")
        {
            this.gc.clock.countingDown = true;
        }
        else if (this.gc.levelFeeling == "DropBombs" && this.gc.serverPlayer)
        {
            // Invoked by method name: first drop after 2 seconds, then one every 5 seconds.
            // Renaming DropBomb would break this without a compile error.
            this.InvokeRepeating("DropBomb", 2f, 5f);
        }
        else if (this.gc.levelFeeling == "FindBombs")
        {
            this.gc.clock.countingDown = true;
        }
        else if (this.gc.levelFeeling == "Ooze" && this.gc.serverPlayer)
        {
            this.StartCoroutine(this.Ooze());
        }
        else if (this.gc.levelFeeling == "WarZone" && this.gc.serverPlayer)
        {
            this.StartCoroutine(this.WarZone());
        }
        else if (this.gc.levelFeeling == "StatusEffectChange" && this.gc.serverPlayer)
        {
            this.StartCoroutine(this.StatusEffectChange());
        }
        // Logs the chosen name, which may be empty when the level has no event.
        Debug.Log(this.gc.levelFeeling);
        yield break;
    }

    /// <summary>
    /// Returns a scenario name drawn at random and checked against every veto below, or "" when no
    /// draw passes or the level contains a mayor.
    /// </summary>
    public string GetLevelFeeling()
    {
        // This version string skips the draw entirely and returns one fixed scenario.
        if (this.gc.version == "Alpha E3")
        {
            return "PlanetOfApes";
        }
        if (this.gc.loadLevel.LevelContainsMayor())
        {
            return "";
        }
        string str = "";
        bool flag = false;
        // At most 200 draws. flag marks the current draw as accepted, and the check at the top of
        // the loop stops the loop on the iteration after an accepted draw.
        for (int i = 0; i < 200; i++)
        {
            if (flag)
            {
                break;
            }
            // Draws one entry from the "LevelFeelings" table.
            str = this.gc.rnd.RandomSelect("LevelFeelings", "Scenarios");
            System.DateTime.UtcNow.ToUniversalTime();
            // Each draw starts out accepted; any rule below can veto it by clearing flag, and no
            // rule sets it back except the newCraig branch at the end.
            flag = true;
            // A challenge named "NoD_" plus the scenario disables it; for example, "NoD_Zombies"
            // vetoes a Zombies draw.
            if (this.gc.challenges.Contains("NoD_" + str))
            {
                flag = false;
            }
            // On theme 0, FindBombs is allowed only when the LevelFeelingsEveryLevel challenge is
            // on.
            if (this.gc.levelTheme == 0 && !this.gc.challenges.Contains("LevelFeelingsEveryLevel") && str == "FindBombs")
            {
                flag = false;
            }
            // Theme 2 excludes HarmAtIntervals and Lockdown.
            if (this.gc.levelTheme == 2 && (str == "HarmAtIntervals" || str == "Lockdown"))
            {
                flag = false;
            }
            // A level that already has lockdown walls cannot get FindBombs.
            if (this.gc.loadLevel.hasLockdownWalls && str == "FindBombs")
            {
                flag = false;
            }
            // Any of the three time-limit challenges excludes FindBombs and HarmAtIntervals, the
            // two scenarios that turn on the clock countdown.
            if ((this.gc.challenges.Contains("TimeLimit") || this.gc.challenges.Contains("TimeLimit2") || this.gc.challenges.Contains("TimeLimitQuestsGiveMoreTime")) && (str == "FindBombs" || str == "HarmAtIntervals"))
            {
                flag = false;
            }
            // Zombie challenges exclude the Zombies scenario.
            if ((this.gc.challenges.Contains("ZombieMutator") || this.gc.challenges.Contains("ZombiesWelcome")) && str == "Zombies")
            {
                flag = false;
            }
            if (this.gc.challenges.Contains("CannibalsDontAttack") && str == "WarZone")
            {
                flag = false;
            }
            if (this.gc.challenges.Contains("Sandbox") && str == "FindBombs")
            {
                flag = false;
            }
            // The per-scenario checks below look at current player agents and, when this machine
            // is the multiplayer server, at the queued nextCharacter entries. A match on either
            // vetoes the draw.
            if (str == "WarZone")
            {
                for (int j = 0; j < this.gc.playerAgentList.Count; j++)
                {
                    Agent agent = this.gc.playerAgentList[j];
                    if (agent.agentName == "Cannibal" || agent.bigQuest == "Bouncer")
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && (this.gc.networkManagerB.nextCharacter.Contains("Cannibal") || this.gc.networkManagerB.nextCharacter.Contains("Bouncer")))
                {
                    flag = false;
                }
                // Demo mode never accepts WarZone.
                if (this.gc.demoMode)
                {
                    flag = false;
                }
            }
            if (str == "Lockdown")
            {
                for (int k = 0; k < this.gc.playerAgentList.Count; k++)
                {
                    Agent agent2 = this.gc.playerAgentList[k];
                    // Lockdown is vetoed if any player is law enforcement, a mech, must pay cops,
                    // can mech-transform, or has the Courier, Guard or Bouncer big quest.
                    if (agent2.agentName == "Cop" || agent2.enforcer || agent2.agentName == "MechPilot" || agent2.statusEffects.hasTrait("MustPayCops") || agent2.statusEffects.hasSpecialAbility("MechTransform") || agent2.bigQuest == "Courier" || agent2.bigQuest == "Guard" || agent2.bigQuest == "Bouncer")
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && (this.gc.networkManagerB.nextCharacter.Contains("Cop") || this.gc.networkManagerB.nextCharacter.Contains("Courier") || this.gc.networkManagerB.nextCharacter.Contains("Guard") || this.gc.networkManagerB.nextCharacter.Contains("MechPilot") || this.gc.networkManagerB.nextCharacter.Contains("Bouncer")))
                {
                    flag = false;
                }
            }
            if (str == "DropBombs")
            {
                for (int l = 0; l < this.gc.playerAgentList.Count; l++)
                {
                    // A player with the Alien big quest vetoes DropBombs.
                    if (this.gc.playerAgentList[l].bigQuest == "Alien")
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && this.gc.networkManagerB.nextCharacter.Contains("Alien"))
                {
                    flag = false;
                }
            }
            if (str == "Ooze")
            {
                for (int m = 0; m < this.gc.playerAgentList.Count; m++)
                {
                    Agent agent3 = this.gc.playerAgentList[m];
                    // Courier, Guard and Bouncer quests veto Ooze.
                    if (agent3.bigQuest == "Courier" || agent3.bigQuest == "Guard" || agent3.bigQuest == "Bouncer")
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && (this.gc.networkManagerB.nextCharacter.Contains("Courier") || this.gc.networkManagerB.nextCharacter.Contains("Guard") || this.gc.networkManagerB.nextCharacter.Contains("Bouncer")))
                {
                    flag = false;
                }
            }
            if (str == "Bounty")
            {
                for (int n = 0; n < this.gc.playerAgentList.Count; n++)
                {
                    Agent agent4 = this.gc.playerAgentList[n];
                    // Bounty is vetoed by these agent names and by the three traits checked next.
                    if (agent4.agentName == "ShapeShifter" || agent4.agentName == "Slavemaster" || agent4.agentName == "Zombie")
                    {
                        flag = false;
                    }
                    if (agent4.statusEffects.hasTrait("EveryoneHatesZombie") || agent4.statusEffects.hasTrait("Naked") || agent4.statusEffects.hasTrait("RandomPeopleSecretHate"))
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && (this.gc.networkManagerB.nextCharacter.Contains("ShapeShifter") || this.gc.networkManagerB.nextCharacter.Contains("Slavemaster") || this.gc.networkManagerB.nextCharacter.Contains("Zombie")))
                {
                    flag = false;
                }
            }
            if (str == "HarmAtIntervals")
            {
                for (int num = 0; num < this.gc.playerAgentList.Count; num++)
                {
                    Agent agent5 = this.gc.playerAgentList[num];
                    // Inhuman players and Courier players veto HarmAtIntervals.
                    if (agent5.inhuman || agent5.bigQuest == "Courier")
                    {
                        flag = false;
                    }
                }
                if (this.gc.multiplayerMode && this.gc.serverPlayer && this.gc.networkManagerB.nextCharacter.Contains("Courier"))
                {
                    flag = false;
                }
            }
            if (str == "StatusEffectChange")
            {
                // For StatusEffectChange, only current player agents are checked, not
                // nextCharacter.
                for (int num3 = 0; num3 < this.gc.playerAgentList.Count; num3++)
                {
                    Agent agent7 = this.gc.playerAgentList[num3];
                    if (agent7.inhuman || agent7.bigQuest == "Courier")
                    {
                        flag = false;
                    }
                }
            }
            // When newCraig is set, flag is forced true whatever the rules above decided, so the
            // first draw is always returned. On endless levels 2 and 3 that draw is replaced with
            // StatusEffectChange.
            if (this.gc.audioHandler.newCraig)
            {
                if (this.gc.sessionDataBig.curLevelEndless == 2 || this.gc.sessionDataBig.curLevelEndless == 3)
                {
                    str = "StatusEffectChange";
                }
                flag = true;
            }
        }
        // Reached with flag false only when all 200 draws were vetoed; in that case the last draw
        // is discarded.
        if (!flag)
        {
            str = "";
        }
        return str;
    }

    /// <summary>
    /// Returns true when the number of challenges whose name contains "NoD_" equals the number of
    /// entries in the LevelFeelings table. For example, 12 entries and 12 such challenges give
    /// true. Only the counts are compared, not which names they are.
    /// </summary>
    public bool CanceledAllLevelFeelings()
    {
        int num = 0;
        for (int i = 0; i < this.gc.challenges.Count; i++)
        {
            if (this.gc.challenges[i].Contains("NoD_"))
            {
                num++;
            }
        }
        return num == this.gc.rnd.randomListTableStatic["LevelFeelings"].elementList.Count;
    }

    /// <summary>
    /// Predicts whether a level will get an event. num is the level being asked about and num2 is
    /// the level before it. The main-game rule (num2 of 2, 5, 8, 11 or 14) therefore lines up with
    /// levels 3, 6, 9, 12 and 15.
    /// </summary>
    public bool DoesNextLevelHaveFeeling(bool alreadyNextLevel)
    {
        int num = 0;
        int num2 = 0;
        // With alreadyNextLevel false, the session counters still hold the current level, so the
        // asked level is one higher. For example, curLevel 5 gives num 6 and num2 5, and 5 is in
        // the main-game list, so the answer is true.
        if (!alreadyNextLevel)
        {
            if (this.gc.challenges.Contains("Endless"))
            {
                num = this.gc.sessionDataBig.curLevelEndless + 1;
                num2 = this.gc.sessionDataBig.curLevelEndless;
            }
            else
            {
                num = this.gc.sessionDataBig.curLevel + 1;
                num2 = this.gc.sessionDataBig.curLevel;
            }
        }
        else if (this.gc.challenges.Contains("Endless"))
        {
            // With alreadyNextLevel true, the counters already point at the asked level. For
            // example, curLevelEndless 9 gives num 9 and num2 8.
            num = this.gc.sessionDataBig.curLevelEndless;
            num2 = this.gc.sessionDataBig.curLevelEndless - 1;
        }
        else
        {
            num = this.gc.sessionDataBig.curLevel;
            num2 = this.gc.sessionDataBig.curLevel - 1;
        }
        // This challenge answers yes for every level before any counter is looked at.
        if (this.gc.challenges.Contains("LevelFeelingsEveryLevel"))
        {
            return true;
        }
        if (this.gc.challenges.Contains("Endless"))
        {
            // Endless mode uses num: quick games fire on multiples of 4 and other games on
            // multiples of 3. For example, curLevelEndless 8 with alreadyNextLevel false gives num
            // 9, and 9 % 3 is 0, so the answer is true.
            if (this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame)
            {
                if (num % 4 == 0)
                {
                    return true;
                }
            }
            else if (num % 3 == 0)
            {
                return true;
            }
        }
        else if (this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame)
        {
            // Quick games outside endless mode fire only when num2 is 4 or 8.
            if (num2 == 4 || num2 == 8)
            {
                return true;
            }
        }
        else if (num2 == 2 || num2 == 5 || num2 == 8 || num2 == 11 || num2 == 14)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs in two phases. The first chooses gc.levelFeeling when it is still empty. The second
    /// does the one-time setup for whatever name it then holds. The outer try means any exception
    /// skips the rest of the setup and logs only a generic message.
    /// </summary>
    public void StartLevelFeelings()
    {
        try
        {
            // No event at all when it is disabled by challenge, when every scenario is cancelled
            // through NoD_ challenges, or in one-time-version mode.
            if (this.gc.challenges.Contains("NoLevelFeelings") || this.CanceledAllLevelFeelings() || this.gc.oneTimeVersion)
            {
                return;
            }
            if (this.gc.customLevel)
            {
                // Custom levels take their disaster field directly, at any level number and
                // replacing any earlier value. "None" maps to no event.
                if (this.gc.loadLevel.customLevel.levelDisaster == "None")
                {
                    this.gc.levelFeeling = "";
                }
                else
                {
                    this.gc.levelFeeling = this.gc.loadLevel.customLevel.levelDisaster;
                }
            }
            else if (this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame)
            {
                // Quick games: non-endless games fire on curLevel 4, 8 or 10, endless games on
                // curLevelEndless divisible by 4, and every level with LevelFeelingsEveryLevel. A
                // feeling that is already set is kept.
                if (((!this.gc.sessionDataBig.challenges.Contains("Endless") && (this.gc.sessionDataBig.curLevel == 4 || this.gc.sessionDataBig.curLevel == 8 || this.gc.sessionDataBig.curLevel == 10)) || (this.gc.sessionDataBig.challenges.Contains("Endless") && this.gc.sessionDataBig.curLevelEndless % 4 == 0) || this.gc.sessionDataBig.challenges.Contains("LevelFeelingsEveryLevel")) && (this.gc.levelFeeling == "" || this.gc.levelFeeling == null))
                {
                    // A queued feeling takes priority over a fresh draw and is cleared once used,
                    // so it applies to a single level only.
                    if (this.gc.sessionData.nextLevelFeeling != "" && this.gc.sessionData.nextLevelFeeling != null)
                    {
                        this.gc.levelFeeling = this.gc.sessionData.nextLevelFeeling;
                        this.gc.sessionData.nextLevelFeeling = "";
                    }
                    else
                    {
                        this.gc.levelFeeling = this.GetLevelFeeling();
                    }
                }
            }
            else if (((this.gc.sessionDataBig.curLevel == 3 || this.gc.sessionDataBig.curLevel == 6 || this.gc.sessionDataBig.curLevel == 9 || this.gc.sessionDataBig.curLevel == 12 || this.gc.sessionDataBig.curLevel == 15) || (this.gc.sessionDataBig.challenges.Contains("Endless") && this.gc.sessionDataBig.curLevel % 3 == 0) || this.gc.sessionDataBig.challenges.Contains("LevelFeelingsEveryLevel")) && (this.gc.levelFeeling == "" || this.gc.levelFeeling == null))
            {
                // This is the normal-game branch. It fires on curLevel 3, 6, 9, 12 or 15, on any
                // curLevel divisible by 3 when Endless is on, or on every level with
                // LevelFeelingsEveryLevel, and only when no feeling is set yet. A queued feeling
                // again wins over a draw.
                if (this.gc.sessionData.nextLevelFeeling != "" && this.gc.sessionData.nextLevelFeeling != null)
                {
                    this.gc.levelFeeling = this.gc.sessionData.nextLevelFeeling;
                    this.gc.sessionData.nextLevelFeeling = "";
                }
                else
                {
                    this.gc.levelFeeling = this.GetLevelFeeling();
                }
            }
            // The setup below keys only on the current value, so a feeling set before this call
            // still gets its setup. Each branch has its own try so that an error is logged with
            // the feeling's name.
            if (this.gc.levelFeeling == "Lockdown")
            {
                try
                {
                    // Sets the lockdown flag, then removes outdoor agents except enforcers,
                    // soldiers and ghosts; agents on pool or park floor are removed even so.
                    this.gc.policeLockdown = true;
                    this.RemoveOutdoorAgents("Lockdown");
                    for (int i = 0; i < this.gc.agentList.Count; i++)
                    {
                        Agent agent = this.gc.agentList[i];
                        // Agents with an owner guard property with mode 2 (unless a mode is
                        // already set) and raise vigilance from 1 to 2. They also become friendly
                        // toward unowned indoor agents from their own starting chunk that are
                        // currently Neutral or Annoyed. This pairwise loop costs agents squared.
                        if (agent.ownerID > 0)
                        {
                            if (agent.oma.modProtectsProperty == 0)
                            {
                                agent.oma.modProtectsProperty = 2;
                            }
                            if (agent.modVigilant == 1)
                            {
                                agent.modVigilant = 2;
                            }
                            for (int j = 0; j < this.gc.agentList.Count; j++)
                            {
                                Agent agent2 = this.gc.agentList[j];
                                string rel = agent.relationships.GetRel(agent2);
                                if (agent.startingChunk == agent2.startingChunk && this.gc.tileInfo.IsIndoors(agent2.tr.position) && agent2.ownerID == 0 && (rel == "Neutral" || rel == "Annoyed"))
                                {
                                    agent.relationships.SetRel(agent2, "Friendly");
                                }
                            }
                        }
                        // This runs after the owner block, so an owned cop ends with protection
                        // mode 1 rather than 2.
                        if (agent.agentName == "Cop" || agent.agentName == "Cop2")
                        {
                            agent.oma.modProtectsProperty = 1;
                        }
                    }
                    // The doors are locked later by a coroutine, because the door objects are only
                    // read once loading completes.
                    this.StartCoroutine(this.LockDoors());
                }
                catch
                {
                    Debug.LogError("Error in StartLevelFeelings: Lockdown");
                }
            }
            else if (this.gc.levelFeeling == "Riot")
            {
                this.Riot();
            }
            else if (this.gc.levelFeeling == "Zombies")
            {
                try
                {
                    // Random.Range with integers excludes the upper bound, so 25 to 35 zombies are
                    // spawned.
                    int num = UnityEngine.Random.Range(25, 36);
                    for (int k = 0; k < num; k++)
                    {
                        Vector2 a = Vector2.zero;
                        int num2 = 0;
                        // Up to 200 tries for a spot that is non-zero and at least 20 units from
                        // the local player; a zero vector is treated as a failed search. If every
                        // try fails, the last non-zero candidate is still used even when it is
                        // closer than 20.
                        do
                        {
                            a = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                            if (a != Vector2.zero && Vector2.Distance(a, this.gc.playerAgent.tr.position) >= 20f)
                            {
                                break;
                            }
                            num2++;
                        }
                        while (num2 < 200);
                        if (a != Vector2.zero)
                        {
                            string agentName = "Zombie";
                            Agent agent3 = this.gc.spawnerMain.SpawnAgent(a, null, agentName);
                            agent3.movement.RotateToAngleTransform((float)UnityEngine.Random.Range(0, 360));
                            agent3.lowerItemChance = true;
                            // The spawned zombie loses its marker object at once.
                            UnityEngine.Object.Destroy(agent3.nonQuestObjectMarker);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error in StartLevelFeelings: Zombies");
                }
            }
            else if (this.gc.levelFeeling == "Killer")
            {
                try
                {
                    Vector2 vector = Vector2.zero;
                    int num3 = 0;
                    // The required distance starts at 40 and drops to 20 after 100 tries, with at
                    // most 300 tries. The robot is spawned at the last candidate whatever it is.
                    int num4 = 40;
                    do
                    {
                        vector = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                        num3++;
                        if (num3 > 100)
                        {
                            num4 = 20;
                        }
                        if (vector != Vector2.zero && Vector2.Distance(vector, this.gc.playerAgent.tr.position) >= (float)num4)
                        {
                            break;
                        }
                    }
                    while (num3 < 300);
                    this.gc.spawnerMain.SpawnAgent(vector, null, "Robot");
                }
                catch
                {
                    Debug.LogError("Error in StartLevelFeelings: Killer");
                }
            }
            else if (this.gc.levelFeeling == "PlanetOfApes")
            {
                try
                {
                    // Re-rolls skin, hair and facial hair for every agent, based on its agent
                    // name.
                    for (int l = 0; l < this.gc.agentList.Count; l++)
                    {
                        Agent agent4 = this.gc.agentList[l];
                        agent4.agentHitboxScript.chooseSkinColor(agent4.agentName);
                        agent4.agentHitboxScript.chooseHairType(agent4.agentName);
                        agent4.agentHitboxScript.chooseHairColor(agent4.agentName, false);
                        agent4.agentHitboxScript.chooseFacialHairType(agent4.agentName);
                    }
                    // A fixed map position. The gorilla is a giant with 1000 health, speed 0 and
                    // an idle goal, and it and every player hate each other at level 5.
                    Vector2 position = new Vector2(47.41f, 59.1f);
                    Agent agent5 = this.gc.spawnerMain.SpawnAgent(position, null, "Gorilla");
                    agent5.movement.RotateToAngleTransform(270f);
                    agent5.statusEffects.AddTrait("ActualGiant");
                    agent5.statusEffects.AddStatusEffect("Giant");
                    agent5.healthMax = 1000;
                    agent5.health = 1000f;
                    agent5.SetSpeed(0);
                    agent5.SetDefaultGoal("Idle");
                    for (int m = 0; m < this.gc.playerAgentList.Count; m++)
                    {
                        agent5.relationships.SetRelHate(this.gc.playerAgentList[m], 5);
                        this.gc.playerAgentList[m].relationships.SetRelHate(agent5, 5);
                    }
                }
                catch
                {
                    Debug.LogError("Error in StartLevelFeelings: PlanetOfApes");
                }
            }
            else if (this.gc.levelFeeling == "Bounty")
            {
                try
                {
                    // The number of bounty hunters is 16 scaled by level size and truncated; for
                    // example, a modifier of 1.5 gives 24.
                    int num5 = (int)(16f * this.gc.loadLevel.levelSizeModifier);
                    List<Agent> list = new List<Agent>();
                    for (int n = 0; n < this.gc.agentList.Count; n++)
                    {
                        Agent agent6 = this.gc.agentList[n];
                        // Candidates are non-player, non-quest, unguarded agents outside prison
                        // and gangs, and not on the excluded name and flag lists.
                        if (agent6.isPlayer == 0 && !agent6.QuestInvolvementFull() && agent6.oma.modProtectsProperty != 1 && this.gc.tileInfo.GetTileData(agent6.tr.position).prison == 0 && !agent6.ghost && agent6.gang == 0 && agent6.agentName != "UpperCruster" && agent6.agentName != "ButlerBot" && agent6.agentName != "CopBot" && agent6.agentName != "RobotPlayer" && agent6.agentName != "Alien" && !agent6.enforcer && !agent6.cantBeBountyHunter && !agent6.arenaBattler && (agent6.agentName != "Slavemaster" || (agent6.agentName != "Slavemaster" && !agent6.statusEffects.hasSpecialAbility("Enslave") && agent6.agentName != "Slave")))
                        {
                            // A candidate is dropped if it is hostile to any player. Shop-type
                            // agents are dropped for a player with the Bodyguard trait, and every
                            // agent sharing their non-zero starting chunk and owner is then
                            // flagged cantBeBountyHunter.
                            bool flag = true;
                            for (int num6 = 0; num6 < this.gc.playerAgentList.Count; num6++)
                            {
                                Agent agent7 = this.gc.playerAgentList[num6];
                                if (agent6.relationships.GetRelCode(agent7) == relStatus.Hostile)
                                {
                                    flag = false;
                                }
                                if (agent7.statusEffects.hasTrait("Bodyguard") && (agent6.agentName == "Shopkeeper" || agent6.agentName == "DrugDealer" || agent6.agentName == "Bartender"))
                                {
                                    flag = false;
                                    for (int num7 = 0; num7 < this.gc.agentList.Count; num7++)
                                    {
                                        Agent agent8 = this.gc.agentList[num7];
                                        if (agent8.startingChunk == agent6.startingChunk && agent8.ownerID == agent6.ownerID && agent8.startingChunk != 0)
                                        {
                                            agent8.cantBeBountyHunter = true;
                                        }
                                    }
                                }
                            }
                            if (flag)
                            {
                                list.Add(agent6);
                            }
                        }
                    }
                    // Those flags can be set after an agent was already added, so flagged entries
                    // are purged here. The scan restarts after each removal because Remove shifts
                    // the later indexes.
                    bool flag2 = true;
                    do
                    {
                        flag2 = true;
                        for (int num8 = 0; num8 < list.Count; num8++)
                        {
                            if (list[num8].cantBeBountyHunter)
                            {
                                list.Remove(list[num8]);
                                flag2 = false;
                                break;
                            }
                        }
                    }
                    while (!flag2);
                    // Fewer eligible agents than wanted lowers the count instead of repeating
                    // picks.
                    if (list.Count < num5)
                    {
                        num5 = list.Count;
                    }
                    for (int num9 = 0; num9 < num5; num9++)
                    {
                        // Each pick is removed from the list so that no agent is chosen twice.
                        Agent agent9 = list[UnityEngine.Random.Range(0, list.Count)];
                        agent9.bountyHunter = true;
                        list.Remove(agent9);
                        // Pickup sounds are muted while the random weapon is added, and the fist
                        // is equipped so the new weapon stays in the inventory without being held.
                        agent9.inventory.DontPlayPickupSounds(true);
                        InvItem invItem = agent9.inventory.AddRandWeapon();
                        agent9.inventory.EquipWeapon(agent9.inventory.fist);
                        agent9.inventory.DontPlayPickupSounds(false);
                        if (invItem != null)
                        {
                            if (invItem.itemType == "WeaponProjectile")
                            {
                                // Hunters whose added weapon is a projectile weapon are flagged
                                // separately from melee ones.
                                agent9.bountyHunterProjectileWeapon = true;
                            }
                        }
                        for (int num10 = 0; num10 < this.gc.playerAgentList.Count; num10++)
                        {
                            // Each hunter secretly hates every player.
                            agent9.relationships.SetSecretHate(this.gc.playerAgentList[num10], true);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error in StartLevelFeelings: Bounty");
                }
            }
            else if (this.gc.levelFeeling == "HarmAtIntervals")
            {
                // The only setup for HarmAtIntervals is clearing outdoor agents; the damage itself
                // comes from HarmAtInterval.
                this.RemoveOutdoorAgents("HarmAtIntervals");
            }
            else if (this.gc.levelFeeling != "DropBombs")
            {
                // DropBombs needs no setup here; its bombs start from StartAfterNotification.
                if (this.gc.levelFeeling == "FindBombs")
                {
                    // FindBombs becomes the level's single quest.
                    this.gc.quests.oneQuest = "FindBombs";
                }
                else if (this.gc.levelFeeling == "Mines")
                {
                    try
                    {
                        // 50 to 59 mines scaled by level size and truncated; for example, 55 with
                        // a modifier of 0.8 gives 44.
                        int num11 = (int)((float)UnityEngine.Random.Range(50, 60) * this.gc.loadLevel.levelSizeModifier);
                        for (int num12 = 0; num12 < num11; num12++)
                        {
                            Vector2 a2 = Vector2.zero;
                            int num13 = 0;
                            // The first pass tries up to 100 spots found with argument 1f, each
                            // non-zero and at least 5 units from the player.
                            do
                            {
                                a2 = this.gc.tileInfo.FindRandLocationGeneral(1f);
                                num13++;
                                if (a2 != Vector2.zero && Vector2.Distance(a2, this.gc.playerAgent.tr.position) >= 5f)
                                {
                                    break;
                                }
                            }
                            while (num13 < 100);
                            num13 = 0;
                            if (a2 == Vector2.zero)
                            {
                                // Only when the first pass ends on a zero vector does a second
                                // pass with the default search run, for up to 50 tries. The mine
                                // is placed at whatever the last try returned.
                                do
                                {
                                    a2 = this.gc.tileInfo.FindRandLocationGeneral();
                                    num13++;
                                    if (a2 != Vector2.zero && Vector2.Distance(a2, this.gc.playerAgent.tr.position) >= 5f)
                                    {
                                        break;
                                    }
                                }
                                while (num13 < 50);
                            }
                            this.gc.spawnerMain.spawnObjectReal(a2, null, "Mine");
                        }
                    }
                    catch
                    {
                        Debug.LogError("Error in StartLevelFeelings: Mines");
                    }
                }
                else if (this.gc.levelFeeling == "WarZone")
                {
                    this.RemoveOutdoorAgents("WarZone");
                }
            }
        }
        catch
        {
            Debug.LogError("Error in StartLevelFeelings");
        }
    }

    /// <summary>
    /// Waits for loadComplete and then one more frame before locking every door flagged as an
    /// outside door. Objects named "Door" are cast to Door.
    /// </summary>
    private IEnumerator LockDoors()
    {
        while (!this.gc.loadComplete)
        {
            yield return null;
        }
        yield return null;
        for (int i = 0; i < this.gc.objectRealList.Count; i++)
        {
            ObjectReal objectReal = this.gc.objectRealList[i];
            if (objectReal.objectName == "Door")
            {
                Door door = (Door)objectReal;
                if (door.outsideDoor)
                {
                    door.Lock();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Destroys non-player agents that are outdoors, except enforcers (Lockdown only), soldiers and
    /// ghosts. Pool or park floor in either floor layer forces removal even for those exceptions.
    /// Agents that stay lose every interest whose object is outdoors.
    /// </summary>
    public void RemoveOutdoorAgents(string removalType)
    {
        List<Agent> list = new List<Agent>();
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent agent = this.gc.agentList[i];
            if (agent.isPlayer == 0)
            {
                bool flag = true;
                if (this.gc.tileInfo.IsIndoors(agent.tr.position, false))
                {
                    flag = false;
                }
                if (removalType == "Lockdown" && agent.enforcer)
                {
                    flag = false;
                }
                if (agent.agentName == "Soldier")
                {
                    flag = false;
                }
                if (agent.ghost)
                {
                    flag = false;
                }
                TileData tileData = this.gc.tileInfo.GetTileData(agent.tr.position);
                if (tileData.floorMaterial == floorMaterialType.Pool || tileData.floorMaterial == floorMaterialType.CityParkFloor || tileData.floorMaterial3 == floorMaterialType.Pool || tileData.floorMaterial3 == floorMaterialType.CityParkFloor)
                {
                    flag = true;
                }
                if (flag)
                {
                    list.Add(agent);
                }
                else
                {
                    bool flag2 = false;
                    // Removes one outdoor interest, then starts the foreach again, because
                    // changing a collection inside its own foreach throws.
                    while (!flag2)
                    {
                        flag2 = true;
                        foreach (Interest i2 in agent.interests)
                        {
                            if (!this.gc.tileInfo.IsIndoors(i2.playfieldObject.tr.position))
                            {
                                agent.interests.Remove(i2);
                                flag2 = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Uses the same remove-then-restart pattern to destroy the marked agents one at a time. An
        // empty list runs the body once and does nothing.
        do
        {
            foreach (Agent agent2 in list)
            {
                list.Remove(agent2);
                agent2.DestroyMe();
                break;
            }
        }
        while (list.Count > 0);
    }

    /// <summary>
    /// Spawns 35 rioters, each at a spot found with up to 200 tries that is non-zero and at least
    /// 20 units from the player. It then schedules Riot2 to turn the outdoor population hostile.
    /// </summary>
    public void Riot()
    {
        UnityEngine.Random.Range(30, 41);
        for (int i = 0; i < 35; i++)
        {
            Vector2 a = Vector2.zero;
            int num = 0;
            do
            {
                a = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                if (a != Vector2.zero && Vector2.Distance(a, this.gc.playerAgent.tr.position) >= 20f)
                {
                    break;
                }
                num++;
            }
            while (num < 200);
            if (a != Vector2.zero)
            {
                string agentName;
                do
                {
                    // Re-rolls from the slums agent table until the name is neither empty nor
                    // OfficeDrone.
                    agentName = this.gc.rnd.RandomSelect("SlumsAgent", "Agents");
                }
                while (agentName == "" || agentName == "OfficeDrone");
                Agent agent = this.gc.spawnerMain.SpawnAgent(a, null, agentName);
                agent.movement.RotateToAngleTransform((float)UnityEngine.Random.Range(0, 360));
                agent.lowerItemChance = true;
                agent.oma.rioter = true;
                UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
            }
        }
        // Invoked by name 0.1 seconds later; by then agentList includes these spawns, so they are
        // processed too.
        base.Invoke("Riot2", 0.1f);
    }

    /// <summary>
    /// Every outdoor agent that is unowned, not a player and not an enforcer becomes hateful
    /// (current, hate level 5 and initial relation) toward each other agent it sees as Neutral,
    /// Annoyed or Friendly. Slaves are skipped as haters, and target traits spare Hobo, Mafia and
    /// Cannibal haters respectively. Any agent outdoors, players included, also runs at all times.
    /// </summary>
    public void Riot2()
    {
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent agent = this.gc.agentList[i];
            if (agent.ownerID == 0 && agent.isPlayer == 0 && !this.gc.tileInfo.IsIndoors(agent.tr.position) && !agent.enforcer)
            {
                for (int j = 0; j < this.gc.agentList.Count; j++)
                {
                    Agent agent2 = this.gc.agentList[j];
                    string rel = agent.relationships.GetRel(agent2);
                    if (agent2 != agent && (rel == "Neutral" || rel == "Annoyed" || rel == "Friendly") && agent.agentName != "Slave" && (!agent2.statusEffects.hasTrait("GenericAgentsAligned") || !(agent.agentName == "Hobo")) && (!agent2.statusEffects.hasTrait("MafiaAligned") || !(agent.agentName == "Mafia")) && (!agent2.statusEffects.hasTrait("CannibalsNeutral") || !(agent.agentName == "Cannibal")))
                    {
                        agent.relationships.SetRel(agent2, "Hateful");
                        agent.relationships.SetRelHate(agent2, 5);
                        agent.relationships.SetRelInitial(agent2, "Hateful");
                    }
                }
                agent.oma.rioter = true;
                UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
            }
            if (!this.gc.tileInfo.IsIndoors(agent.tr.position))
            {
                agent.alwaysRun = true;
            }
        }
    }

    /// <summary>
    /// Sends level-feeling event 0 through the player's network object, then plays the pulse
    /// locally. StatusEffectChange uses event 1.
    /// </summary>
    public void HarmAtInterval()
    {
        this.gc.playerAgent.objectMult.LevelFeelingEvent(0);
        this.StartCoroutine(this.HarmAtIntervalEffect());
    }

    /// <summary>
    /// Alpha rises by 40 per fixed step and reaches the 255 clamp on the 7th step (40 times 7 is
    /// 280). At that peak, 20 damage is dealt once. Alpha then falls by 6 per step, which takes 43
    /// steps to reach 0 and end the coroutine.
    /// </summary>
    public IEnumerator HarmAtIntervalEffect()
    {
        // Sorting order -5 here, while the status-change pulse uses 0.
        this.floorCover.GetComponent<tk2dSprite>().SortingOrder = -5;
        float myAlpha = 0f;
        byte b1 = 0;
        byte b2 = 0;
        this.gc.audioHandler.Play(this.gc.playerAgent, "RadiationBlast");
        int part2 = 0;
        for (;;)
        {
            if (part2 == 0)
            {
                myAlpha += 40f;
                if (myAlpha >= 255f)
                {
                    myAlpha = 255f;
                    int num = part2;
                    part2 = num + 1;
                    for (int i = 0; i < this.gc.agentList.Count; i++)
                    {
                        Agent agent = this.gc.agentList[i];
                        // Damages agents that are outdoors and still active in the level: not
                        // hidden unless a player, and not inhuman. Remote players are never hit,
                        // and a non-server machine hits only its local player, so each agent takes
                        // damage on one machine.
                        if (!this.gc.tileInfo.IsIndoors(agent.tr.position, false) && !agent.finishedLevel && !agent.reachedExit && !agent.objectAgent && !agent.ghost && !agent.inhuman && (!agent.oma.hidden || agent.isPlayer != 0) && !agent.fellInHole && (!this.gc.mainGUI.questNotification.gameIsOver || !agent.disappeared) && (agent.isPlayer == 0 || agent.localPlayer) && (this.gc.serverPlayer || agent.localPlayer))
                        {
                            agent.deathMethod = "RadiationBlast";
                            agent.deathKiller = "Nature";
                            agent.statusEffects.ChangeHealth(-20f);
                        }
                    }
                }
            }
            else if (part2 == 1)
            {
                myAlpha -= 6f;
                if (myAlpha < 0f)
                {
                    myAlpha = 0f;
                }
            }
            else
            {
                int num = part2;
                part2 = num + 1;
            }
            // The floor tint alpha is two-thirds of myAlpha, 170 at the peak. At that peak the sky
            // colour becomes pure green and the ambient intensity 3.55.
            b1 = (byte)(myAlpha / 1.5f);
            b2 = (byte)myAlpha;
            this.floorCover.color = new Color32(9, byte.MaxValue, 33, b1);
            RenderSettings.ambientSkyColor = new Color32((byte)(byte.MaxValue - b2), byte.MaxValue, (byte)(byte.MaxValue - b2), byte.MaxValue);
            RenderSettings.ambientIntensity = 1f + myAlpha / 100f;
            yield return new WaitForFixedUpdate();
            // Checked after the wait, so the frame with alpha 0 is drawn before the coroutine
            // ends.
            if (myAlpha == 0f)
            {
                break;
            }
        }
        yield break;
    }

    /// <summary>
    /// Targets a random player who is alive (or faking death), not a ghost and not finished. With
    /// no such player nothing drops.
    /// </summary>
    public void DropBomb()
    {
        Agent agent = null;
        bool flag = true;
        List<Agent> list = new List<Agent>();
        for (int i = 0; i < this.gc.playerAgentList.Count; i++)
        {
            if (!this.gc.playerAgentList[i].dead || this.gc.playerAgentList[i].fakeDead)
            {
                if (!this.gc.playerAgentList[i].ghost)
                {
                    if (!this.gc.playerAgentList[i].finishedLevel)
                    {
                        list.Add(this.gc.playerAgentList[i]);
                    }
                }
            }
        }
        if (list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            agent = list[index];
            flag = false;
        }
        if (!flag)
        {
            // The drop spot is found near the chosen player rather than exactly on them.
            Vector3 pos = this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 3.84f, false, false);
            BombFalling bombFalling = this.gc.spawnerMain.SpawnBombFalling(pos, "Normal");
            // The bomb's fall runs as a coroutine on this component, so it stops if this object is
            // destroyed.
            this.StartCoroutine(bombFalling.DropBomb());
        }
    }

    /// <summary>
    /// Explodes each of the first quest's three targets that still holds a BigBomb. Any exception,
    /// for example when the player has no quest, silently skips the remaining targets, but the
    /// screen effect and fade below still play.
    /// </summary>
    public void FindBombsExplode()
    {
        try
        {
            if (this.gc.playerAgent.myQuests[0].questTarget1 != null && this.gc.playerAgent.myQuests[0].questTarget1.objectInvDatabase.HasItem("BigBomb"))
            {
                this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget1, this.gc.playerAgent.myQuests[0].questTarget1.tr.position, "Ridiculous");
            }
            if (this.gc.playerAgent.myQuests[0].questTarget2 != null && this.gc.playerAgent.myQuests[0].questTarget2.objectInvDatabase.HasItem("BigBomb"))
            {
                this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget2, this.gc.playerAgent.myQuests[0].questTarget2.tr.position, "Ridiculous");
            }
            if (this.gc.playerAgent.myQuests[0].questTarget3 != null && this.gc.playerAgent.myQuests[0].questTarget3.objectInvDatabase.HasItem("BigBomb"))
            {
                this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget3, this.gc.playerAgent.myQuests[0].questTarget3.tr.position, "Ridiculous");
            }
        }
        catch
        {
        }
        this.PlayGiantBombAnimation();
        this.gc.playerAgent.objectMult.SpawnScreenEffect("GiantExplosion");
    }

    public void PlayGiantBombAnimation()
    {
        // Marks the bombs as exploded, starts the fade, and stops all current and 3D sounds.
        this.giantBombsExploded = true;
        this.gc.mainGUI.fader2.GetComponent<Fader>().GiantExplosionFade();
        this.gc.audioHandler.StopAllSounds();
        this.gc.stopThreeDSounds = true;
    }

    private IEnumerator Ooze()
    {
        // The ooze starts 1.28 units below the starting point. The spill is added as an edge, the
        // liquid tilemap is rebuilt and an ooze explosion is spawned.
        Vector2 originPosition = new Vector2(this.gc.startingPoint.tr.position.x, this.gc.startingPoint.tr.position.y - 1.28f);
        OozeEdge oozeEdge = new OozeEdge();
        oozeEdge.oozeEdgePosition = originPosition;
        this.gc.tileInfo.oozeEdges.Add(oozeEdge);
        this.gc.tileInfo.SpillOoze(originPosition);
        this.gc.tileInfo.tilemapLiquid.Build();
        this.gc.spawnerMain.SpawnExplosion(null, new Vector3(originPosition.x, originPosition.y, 0f), "Ooze", false, -1, false, false);
        yield return new WaitForSeconds(1f);
        // Never ends. Each spread waits 0.35 to 0.75 seconds, minus 0.02 per edge, clamped to at
        // least 0.1. For example, a roll of 0.5 with 10 edges waits 0.3, and with 30 edges it
        // waits 0.1.
        for (;;)
        {
            this.gc.tileInfo.ExpandOoze();
            float num = UnityEngine.Random.Range(0.35f, 0.75f);
            num -= (float)this.gc.tileInfo.oozeEdges.Count * 0.02f;
            num = Mathf.Clamp(num, 0.1f, 10f);
            yield return new WaitForSeconds(num);
        }
    }

    /// <summary>
    /// Soldiers arrive at three spots 0.64 units below the down elevator, and cannibals at random
    /// manholes. Each round counts both sides, may call butler bots, spawns batches, and then waits
    /// 6 or 7 seconds.
    /// </summary>
    private IEnumerator WarZone()
    {
        int butlerBots = 0;
        Vector3 elevatorPos1 = new Vector3(this.gc.elevatorDown.tr.position.x, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 elevatorPos1_2 = new Vector3(this.gc.elevatorDown.tr.position.x - 0.64f, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 elevatorPos1_3 = new Vector3(this.gc.elevatorDown.tr.position.x + 0.64f, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 elevatorPos2 = new Vector3(this.gc.elevatorUp.tr.position.x, this.gc.elevatorUp.tr.position.y - 0.64f, this.gc.elevatorUp.tr.position.z);
        List<Manhole> manholeList = new List<Manhole>();
        for (int i = 0; i < this.gc.objectRealList.Count; i++)
        {
            if (this.gc.objectRealList[i].objectName == "Manhole")
            {
                manholeList.Add(this.gc.objectRealList[i].GetComponent<Manhole>());
            }
        }
        for (;;)
        {
            int soldiers = 0;
            int opponentCount = 0;
            int deadAgentCount = 0;
            int floorItemsCount = 0;
            int soldiersAtLocation = 0;
            int opponentsAtLocation = 0;
            bool flag = false;
            for (int mqc = 0; mqc < this.gc.quests.mainQuestList.Count; mqc++)
            {
                Quest quest = this.gc.quests.mainQuestList[mqc];
                if (quest.questGiver == null && quest.questStatus != "Done" && quest.questStatus != "Failed")
                {
                    flag = true;
                }
            }
            flag = true;
            // Counts live war-zone soldiers and cannibals, and how many of them are within 14
            // units of their reference points, plus outdoor corpses that did not fall or
            // disappear.
            for (int j = 0; j < this.gc.agentList.Count; j++)
            {
                Agent agent = this.gc.agentList[j];
                if (agent.agentName == "Soldier" && !agent.dead && agent.warZoneAgent)
                {
                    soldiers++;
                    if (Vector2.Distance(agent.curPosition, elevatorPos2) < 14f)
                    {
                        soldiersAtLocation++;
                    }
                }
                else if (agent.agentName == "Cannibal" && !agent.dead && agent.warZoneAgent)
                {
                    opponentCount++;
                    if (Vector2.Distance(agent.curPosition, elevatorPos1) < 14f)
                    {
                        opponentsAtLocation++;
                    }
                }
                if (agent.dead && !agent.FellInHole() && !agent.disappeared && !this.gc.tileInfo.IsIndoors(agent.curPosition, false))
                {
                    deadAgentCount++;
                }
            }
            for (int j = 0; j < this.gc.itemList.Count; j++)
            {
                Item item = this.gc.itemList[j];
                // Counts outdoor items that are cleanable, not quest items, keys or safe
                // combinations, and have existed for more than 3 seconds.
                if (item.timeSinceSpawn > 3f && !item.fellInHole && !item.pickingUp && !item.destroyedForReal && !item.invItem.questItem && item.invItem.invItemName != "Key" && item.invItem.invItemName != "SafeCombination" && !this.gc.tileInfo.IsIndoors(item.curPosition, false) && item.canCleanUp)
                {
                    floorItemsCount++;
                }
            }
            // Butler bots are added in tiers by corpse or item count. The first trigger spawns two
            // bots (0 to 2), the next ones bring the total to 3 and then 4, and after 4 none are
            // added.
            if (((deadAgentCount >= 10 || floorItemsCount > 10) && butlerBots == 0) || ((deadAgentCount >= 20 || floorItemsCount >= 20) && butlerBots == 1) || ((deadAgentCount >= 30 || floorItemsCount >= 30) && butlerBots == 2) || ((deadAgentCount >= 40 || floorItemsCount >= 40) && butlerBots == 3))
            {
                if (butlerBots == 0)
                {
                    this.gc.spawnerMain.SpawnButlerBot();
                    butlerBots++;
                }
                this.gc.spawnerMain.SpawnButlerBot();
                butlerBots++;
            }
            // Each side gets a batch of 1 to 3, or none when at least 2 of either side are already
            // near their reference point.
            int num2 = UnityEngine.Random.Range(1, 4);
            if (soldiersAtLocation >= 2 || opponentsAtLocation >= 2)
            {
                num2 = 0;
            }
            int num3 = num2;
            int numOpponents = num2;
            if (num2 != 0)
            {
                // A side trailing by more than 8 gets a full batch of 3; for example, 12 cannibals
                // against 3 soldiers gives the soldiers 3.
                if (opponentCount > soldiers && Mathf.Abs(opponentCount - soldiers) > 8)
                {
                    num3 = 3;
                }
                if (soldiers > opponentCount && Mathf.Abs(soldiers - opponentCount) > 8)
                {
                    numOpponents = 3;
                }
            }
            string agentName = "";
            if (flag || opponentCount > 0)
            {
                agentName = "Soldier";
                // Soldiers stop spawning at 16 alive. Each batch gets a new gang number, and gang
                // membership is linked both ways with every agent already in that gang.
                if (soldiers < 16)
                {
                    Agent.gangCount++;
                    for (int k = 0; k < num3; k++)
                    {
                        Vector3 pos2 = elevatorPos1;
                        // Batch members 0, 1 and 2 take the centre, left and right spots.
                        if (k == 0)
                        {
                            pos2 = elevatorPos1;
                        }
                        if (k == 1)
                        {
                            pos2 = elevatorPos1_2;
                        }
                        if (k == 2)
                        {
                            pos2 = elevatorPos1_3;
                        }
                        Agent agent2 = this.gc.spawnerMain.SpawnAgent(pos2, null, agentName, "WarZoneHero", null);
                        agent2.warZoneAgent = true;
                        agent2.warZoneHero = true;
                        agent2.losCheckAtIntervals = false;
                        agent2.SetDefaultGoal("WanderFar");
                        agent2.gang = Agent.gangCount;
                        for (int l = 0; l < this.gc.agentList.Count; l++)
                        {
                            if (this.gc.agentList[l].gang == agent2.gang)
                            {
                                this.gc.agentList[l].gangMembers.Add(agent2);
                                if (!agent2.gangMembers.Contains(this.gc.agentList[l]))
                                {
                                    agent2.gangMembers.Add(this.gc.agentList[l]);
                                }
                            }
                        }
                        agent2.inventory.DontPlayPickupSounds(true);
                        agent2.inventory.AddRandWeapon();
                        agent2.inventory.DontPlayPickupSounds(false);
                        agent2.brainUpdate.activeNextUpdate = true;
                    }
                }
            }
            // Waits one frame between the soldier batch and the cannibal batch.
            yield return null;
            // Cannibals stop spawning at 16 alive; they riot and raise no enforcer alert.
            if (flag && opponentCount < 16)
            {
                agentName = "Cannibal";
                Agent.gangCount++;
                for (int m = 0; m < numOpponents; m++)
                {
                    Vector3 opponentPos = elevatorPos2;
                    Manhole manhole = manholeList[UnityEngine.Random.Range(0, manholeList.Count)];
                    opponentPos = manhole.curPosition;
                    Agent agent3 = this.gc.spawnerMain.SpawnAgent(opponentPos, null, agentName, "WarZoneOpponent", null);
                    agent3.warZoneAgent = true;
                    agent3.warZoneOpponent = true;
                    agent3.losCheckAtIntervals = false;
                    agent3.oma.rioter = true;
                    agent3.noEnforcerAlert = true;
                    agent3.SetDefaultGoal("WanderFar");
                    agent3.gang = Agent.gangCount;
                    for (int n = 0; n < this.gc.agentList.Count; n++)
                    {
                        if (this.gc.agentList[n].gang == agent3.gang)
                        {
                            this.gc.agentList[n].gangMembers.Add(agent3);
                            if (!agent3.gangMembers.Contains(this.gc.agentList[n]))
                            {
                                agent3.gangMembers.Add(this.gc.agentList[n]);
                            }
                        }
                    }
                    agent3.inventory.DontPlayPickupSounds(true);
                    agent3.inventory.AddRandWeapon();
                    agent3.inventory.DontPlayPickupSounds(false);
                    agent3.brainUpdate.activeNextUpdate = true;
                    // Off camera in single player, the cannibal is moved one tile (0.64) beside
                    // the manhole in one of four directions. Otherwise it jumps out along one of
                    // eight directions, 3 units straight or 1.5 on each axis diagonally.
                    if (!agent3.AgentOnCamera() && !this.gc.multiplayerMode)
                    {
                        Vector2 pos3 = Vector2.zero;
                        int num4 = UnityEngine.Random.Range(0, 4);
                        if (num4 == 0)
                        {
                            pos3 = new Vector2(manhole.curPosition.x + 0.64f, manhole.curPosition.y);
                        }
                        if (num4 == 1)
                        {
                            pos3 = new Vector2(manhole.curPosition.x - 0.64f, manhole.curPosition.y);
                        }
                        if (num4 == 2)
                        {
                            pos3 = new Vector2(manhole.curPosition.x, manhole.curPosition.y + 0.64f);
                        }
                        if (num4 == 3)
                        {
                            pos3 = new Vector2(manhole.curPosition.x, manhole.curPosition.y - 0.64f);
                        }
                        agent3.tr.position = pos3;
                    }
                    else
                    {
                        Vector2 jumpDirectionChange = Vector2.zero;
                        int num5 = UnityEngine.Random.Range(0, 8);
                        if (num5 == 0)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x + 3f, manhole.curPosition.y);
                        }
                        if (num5 == 1)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x - 3f, manhole.curPosition.y);
                        }
                        if (num5 == 2)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x, manhole.curPosition.y + 3f);
                        }
                        if (num5 == 3)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x, manhole.curPosition.y - 3f);
                        }
                        if (num5 == 4)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x + 1.5f, manhole.curPosition.y + 1.5f);
                        }
                        if (num5 == 5)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x - 1.5f, manhole.curPosition.y - 1.5f);
                        }
                        if (num5 == 6)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x + 1.5f, manhole.curPosition.y - 1.5f);
                        }
                        if (num5 == 7)
                        {
                            jumpDirectionChange = new Vector2(manhole.curPosition.x - 1.5f, manhole.curPosition.y + 1.5f);
                        }
                        agent3.jumpDirection = jumpDirectionChange - manhole.curPosition;
                        agent3.jumpSpeed = 8f;
                        agent3.pathing = 1;
                        agent3.Jump();
                    }
                }
            }
            yield return new WaitForSeconds((float)UnityEngine.Random.Range(6, 8));
        }
    }

    /// <summary>
    /// Every 10 seconds, sends event 1, plays the pulse and gives each active agent a random status
    /// effect with 10 as the second argument. The effect is never the same as that agent's previous
    /// one. Non-players can get paralysis and freezing, while players draw from a list that has
    /// Giant and KillerThrower instead.
    /// </summary>
    private IEnumerator StatusEffectChange()
    {
        for (;;)
        {
            this.gc.playerAgent.objectMult.LevelFeelingEvent(1);
            this.StartCoroutine(this.StatusEffectChangeEffect());
            for (int j = 0; j < this.gc.agentList.Count; j++)
            {
                Agent agent = this.gc.agentList[j];
                if (!agent.dead && !agent.ghost && !agent.disappeared && !agent.teleporting && !agent.finishedLevel && !agent.reachedExit && !agent.FellInHole() && !agent.fakeDead && !agent.objectAgent && (!agent.oma.hidden || agent.isPlayer != 0))
                {
                    string str = "";
                    if (agent.isPlayer == 0)
                    {
                        for (;;)
                        {
                            str = this.gc.Choose<string>("Slow", "Fast", new string[]
                            {
                                "Strength",
                                "Weak",
                                "Paralyzed",
                                "Accurate",
                                "RegenerateHealth",
                                "Confused",
                                "Shrunk",
                                "AlwaysCrit",
                                "Invincible",
                                "Invisible",
                                "Resurrection",
                                "Dizzy",
                                "BadVision",
                                "ElectroTouch",
                                "HearingBlocked",
                                "Frozen"
                            });
                            // The draw repeats until it differs from the previous effect; with
                            // several options the loop ends.
                            if (str != agent.previousStatusEffectChange)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        bool flag;
                        for (;;)
                        {
                            flag = true;
                            str = this.gc.Choose<string>("Slow", "Fast", new string[]
                            {
                                "Strength",
                                "Weak",
                                "Accurate",
                                "RegenerateHealth",
                                "Confused",
                                "Giant",
                                "AlwaysCrit",
                                "Invincible",
                                "Invisible",
                                "Resurrection",
                                "Dizzy",
                                "ElectroTouch",
                                "KillerThrower"
                            });
                            if ((agent.shapeShifter || agent.originalWerewolf) && (str == "IncreaseAllStats" || str == "DecreaseAllStats"))
                            {
                                flag = false;
                            }
                            // A Courier player never gets Dizzy.
                            if (agent.bigQuest == "Courier" && str == "Dizzy")
                            {
                                flag = false;
                            }
                            if (str != agent.previousStatusEffectChange && flag)
                            {
                                break;
                            }
                        }
                    }
                    agent.statusEffects.AddStatusEffect(str, 10);
                    agent.previousStatusEffectChange = str;
                }
            }
            yield return new WaitForSeconds(10f);
        }
    }

    /// <summary>
    /// Uses the same rise and fall timing as the radiation pulse, but in magenta, with sorting
    /// order 0 and no damage. At the peak the sky colour is pure magenta.
    /// </summary>
    public IEnumerator StatusEffectChangeEffect()
    {
        this.floorCover.GetComponent<tk2dSprite>().SortingOrder = 0;
        float myAlpha = 0f;
        byte b1 = 0;
        byte b2 = 0;
        this.gc.audioHandler.Play(this.gc.playerAgent, "StatusEffectShift");
        int part2 = 0;
        for (;;)
        {
            if (part2 == 0)
            {
                myAlpha += 40f;
                if (myAlpha >= 255f)
                {
                    myAlpha = 255f;
                    int num = part2;
                    part2 = num + 1;
                }
            }
            else if (part2 == 1)
            {
                myAlpha -= 6f;
                if (myAlpha < 0f)
                {
                    myAlpha = 0f;
                }
            }
            else
            {
                int num = part2;
                part2 = num + 1;
            }
            b1 = (byte)(myAlpha / 1.5f);
            b2 = (byte)myAlpha;
            this.floorCover.color = new Color32(byte.MaxValue, 0, byte.MaxValue, b1);
            RenderSettings.ambientSkyColor = new Color32(byte.MaxValue, (byte)(byte.MaxValue - b2), byte.MaxValue, byte.MaxValue);
            RenderSettings.ambientIntensity = 1f + myAlpha / 100f;
            yield return new WaitForFixedUpdate();
            if (myAlpha == 0f)
            {
                break;
            }
        }
        yield break;
    }

    /// <summary>
    /// Clears the feeling; in multiplayer the change is also sent to the others through an RPC.
    /// </summary>
    public void EndLevelFeeling()
    {
        this.gc.levelFeeling = "";
        if (this.gc.multiplayerMode)
        {
            this.gc.playerAgent.objectMult.CallRpcEndLevelFeeling();
        }
    }
}
