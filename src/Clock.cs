/*
 * Runs the countdown clock shown on the HUD. StartClock picks a starting time from the level
 * feeling or the time-limit challenge, or hides the clock. On the server player, Update lowers the
 * time, publishes it as a whole number through the local agent's clockTime, and handles reaching
 * zero. Other players copy that value from the agent found by FindServerAgent. ChangeClockTime
 * formats the text, and below 32 seconds it starts clockFlash on each new second to flash the text
 * and play countdown sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Clock : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, so StartClock and Update assume Start has already run.
    /// </summary>
    GameController gc;
    public Text clockText;
    public float timeLeft;
    /// <summary>
    /// Minutes and seconds strings from the previous ChangeClockTime call, used to notice when the
    /// shown second changes.
    /// </summary>
    public string prevMinutes;
    public string prevSeconds;
    public bool flashing;
    /// <summary>
    /// Once set, the server stops lowering timeLeft and skips the zero handling.
    /// </summary>
    public bool reachedZero;
    public bool countingDown;
    public CanvasGroup canvasGroup;
    public Agent serverAgent;
    Transform tr;
    public bool startFindServerAgent;
    /// <summary>
    /// Set while clockFlash runs, so the empty-text path in ChangeClockTime does not start a second
    /// flash.
    /// </summary>
    public bool clockFlashing;

    // Use this for initialization
    void Start()
    {
        gc = GameController.gameController;
        clockText = transform.GetChild(0).GetComponent<Text>();
        canvasGroup = GetComponent<CanvasGroup>();

        tr = transform;
    }

    /// <summary>
    /// Waits for loading, then polls every frame until an agent with playerColor 1 turns up; it
    /// never finds one on the server player, where the check is skipped.
    /// </summary>
    IEnumerator FindServerAgent()
    {
        startFindServerAgent = true;
        while (!gc.loadComplete)
        {
            yield return null;
        }
        do
        {
            if (!gc.serverPlayer)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == 1)
                    {
                        serverAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            yield return null;
        } while (serverAgent == null);
        startFindServerAgent = false;
    }

    public void StartClock()
    {
        // Deactivating does not return, so the branches below still set timeLeft.
        if (gc.levelEditing)
        {
            gameObject.SetActive(false);
        }

        if (serverAgent == null && !gc.serverPlayer)
        {
            StartCoroutine(FindServerAgent());
        }
        // Both interval modes leave countingDown false and clear the text, so ChangeClockTime's
        // empty-text path starts a flash the first time it draws.
        if (gc.levelFeeling == "HarmAtIntervals")
        {
            // The .999 keeps the first frame showing 0:20 for almost a full second before it drops
            // to 0:19.
            timeLeft = 20.999f;
            countingDown = false;
            clockText.text = "";
        }
        else if (gc.levelFeeling == "FindBombs")
        {
            timeLeft = 179.999f;
            countingDown = false;
            clockText.text = "";
        }
        else if (gc.challenges.Contains("TimeLimit") && gc.levelType == "Normal")
        {
            // Only quests without a quest giver add time.
            int questCount = 0;
            for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
            {
                if (!gc.quests.unchangingQuestList[i].hasQuestGiver)
                {
                    questCount += 1;
                }
            }
            // With 3 such quests this gives 135 + 135 = 270, which the cap below cuts to 255
            // (4:15).
            timeLeft = 135 + (questCount * 45);
            countingDown = true;
        }
        else if (gc.challenges.Contains("TimeLimit2") && gc.levelType == "Normal")
        {
            int questCount = 0;
            for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
            {
                if (!gc.quests.unchangingQuestList[i].hasQuestGiver)
                {
                    questCount += 1;
                }
            }
            // With 3 such quests this gives 45 + 135 = 180 (3:00).
            timeLeft = 45 + (questCount * 45);
            countingDown = true;
        }
		else if (gc.challenges.Contains("TimeLimitQuestsGiveMoreTime") && gc.levelType == "Normal")
		{
			timeLeft = 90;
			countingDown = true;
		}
        else
        {
            gameObject.SetActive(false);
        }

        // Caps every mode at 4:15.
        if(timeLeft > 255)
        {
            timeLeft = 255;
        }
    }

    public void StopClock()
    {
        gc.playerAgent.objectMult.StopClock();
        countingDown = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// StartCoroutine runs this at once up to the first yield, so when ChangeClockTime calls it on
    /// a tick, prevSeconds still holds the second that was just left behind.
    /// </summary>
    public IEnumerator clockFlash()
    {
        clockFlashing = true;
        clockText.color = Color.white;

        int seconds = int.Parse(prevSeconds);

        // The chain plays at most one countdown sound, and order matters: FindBombs at 2 is
        // checked before its wider 2–21 range.
        if (gc.levelFeeling == "HarmAtIntervals" && seconds < 5 && seconds > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if (gc.levelFeeling == "FindBombs" && seconds == 2)
        {
            gc.audioHandler.Play(gc.playerAgent, "CountdownEnd");
        }
        else if (gc.levelFeeling == "FindBombs" && seconds < 22 && seconds > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if ((gc.levelFeeling == "FindBombs" || gc.challenges.Contains("TimeLimit") || gc.challenges.Contains("TimeLimit2") || gc.challenges.Contains("TimeLimitQuestsGiveMoreTime")) && seconds == 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "CountdownEnd");
        }
        else if (gc.challenges.Contains("TimeLimit") && gc.levelType == "Normal" && seconds < 22 && seconds > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if (gc.challenges.Contains("TimeLimit2") && gc.levelType == "Normal" && seconds < 22 && seconds > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if (gc.challenges.Contains("TimeLimitQuestsGiveMoreTime") && gc.levelType == "Normal" && seconds < 22 && seconds > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }


        // Runs apart from the chain above, so at 2 FindBombs plays both CountdownEnd and the
        // explosion.
        if (gc.levelFeeling == "FindBombs" && seconds == 2)
        {
            gc.audioHandler.Play(gc.playerAgent, "ExplodeGiant");
        }
        // The text stays white for two frames before it may turn red again.
        yield return null;
        yield return null;

        // By now ChangeClockTime has stored the new seconds. Only seconds are checked, so a flash
        // started while minutes are above zero can still turn the text red.
        if (int.Parse(prevSeconds) < 32)
        {
            clockText.color = Color.red;
        }

        clockFlashing = false;
    }

    public void AddMoreTime(int numSeconds, bool showStatusText, Agent myAgent)
    {
        // A clock at zero or below is not extended. On a non-server player the next counting
        // Update replaces timeLeft with the server agent's clockTime.
        if (timeLeft > 0)
        {
            timeLeft += numSeconds;

            clockFlashing = false;
            clockText.color = Color.white;

            ChangeClockTime();

			if (showStatusText)
			{
                StartCoroutine(AddMoreTimeStatusText(numSeconds));
            }
        }
    }

    IEnumerator AddMoreTimeStatusText(int numSeconds)
    {
        // Waits 0.3 seconds, then spawns the "+N" status text over every player agent.
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            gc.spawnerMain.SpawnStatusText(gc.playerAgentList[i], "SkillPointsUp", numSeconds.ToString(), "AddMoreTime", "");
        }
    }

    public void ChangeClockTime()
    {
        // For example, 75.4 seconds gives "1" and "15".
        string minutes = Mathf.Floor(timeLeft / 60).ToString("0");
        string seconds = Mathf.Floor(timeLeft % 60).ToString("00");


        // Flashes once per changed second while the clock is under 0:32. prevMinutes is null
        // before the first call, so this test fails before int.Parse can reach a null prevSeconds.
        if (prevMinutes == "0" && int.Parse(prevSeconds) < 32 && prevSeconds != seconds)
        {
            StartCoroutine(clockFlash());
        }
        else if (int.Parse(seconds) >= 31 || int.Parse(minutes) > 0)
        {
            clockText.color = Color.white;
        }


        // The text is drawn larger from 0:30 down.
        if (int.Parse(seconds) <= 30 && int.Parse(minutes) <= 0)
        {
            clockText.rectTransform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        else
        {
            clockText.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }


        prevMinutes = minutes;
        prevSeconds = seconds;


        if (clockText.text != "")
        {
            clockText.text = minutes + ":" + seconds;
        }
        else
        {
            // The empty-text path writes the seconds without zero padding. The next call finds
            // text present and pads them.
            clockText.text = minutes + ":" + Mathf.Floor(timeLeft % 60);

            if (!clockFlashing)
            {
                StartCoroutine(clockFlash());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (countingDown)
        {
            // Non-server players only mirror the server agent's whole-second clockTime. Until that
            // agent is found, they blank the text and skip the rest of the frame.
            if(!gc.serverPlayer)
            {
                if(serverAgent != null)
                {
                    timeLeft = serverAgent.oma.clockTime;
                }
                else
                {
                    clockText.text = "";
                    return;
                }
            }

            // Taken before this frame's decrement, and used for the zero check below. For example,
            // timeLeft 0.7 gives "0" and "00".
            string minutes = Mathf.Floor(timeLeft / 60).ToString("0");
            string seconds = Mathf.Floor(timeLeft % 60).ToString("00");

            ChangeClockTime();

            if (gc.serverPlayer)
            {
                // Truncated to whole seconds, so other players never see fractions.
                gc.playerAgent.oma.clockTime = (int)timeLeft;
            }

            bool allowTime = true;
            // In time-limit modes, time freezes when every player agent has stopTime set. That
            // includes an empty agent list, where 0 equals the count of 0.
            if (gc.levelFeeling != "FindBombs" && gc.levelFeeling != "HarmAtIntervals" && gc.serverPlayer)
            {
                int numStopTime = 0;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].stopTime)
                    {
                        numStopTime += 1;
                    }
                }
                if (numStopTime == gc.playerAgentList.Count)
                {
                    allowTime = false;
                }
            }

            if (allowTime && !reachedZero && gc.serverPlayer)
            {
                timeLeft -= Time.deltaTime;
            }

            if (minutes == "0" && seconds == "00" && !reachedZero && gc.serverPlayer)
            {
                // Each time the interval clock runs out it triggers the harm and restarts at
                // 20.999, so it keeps repeating.
                if (gc.levelFeeling == "HarmAtIntervals")
                {
                    gc.levelFeelingsScript.HarmAtInterval();
                    timeLeft = 20.999f;
                    clockText.text = minutes + ":" + 20;
                    gc.playerAgent.oma.clockTime = (int)timeLeft;
                }
                else if (gc.levelFeeling == "FindBombs")
                {
                    timeLeft = 0;
                    reachedZero = true;
                    gc.levelFeelingsScript.FindBombsExplode();
                }
                else if (gc.challenges.Contains("TimeLimit") || gc.challenges.Contains("TimeLimit2") || gc.challenges.Contains("TimeLimitQuestsGiveMoreTime"))
                {
                    timeLeft = 0;
                    reachedZero = true;
                    // Only the local player agent is killed. In coop and four-player modes, the
                    // loop only sets the death reason on every agent.
                    if (!gc.timer.reachedTimeLimit)
                    {
                        gc.playerAgent.Suicide();
                        gc.playerAgent.deathMethod = "OutOfTime";
                        gc.playerAgent.deathKiller = "Self";

                        if (gc.coopMode || gc.fourPlayerMode)
                        {
                            for (int i = 0; i < gc.playerAgentList.Count; i++)
                            {
                                gc.playerAgentList[i].deathMethod = "OutOfTime";
                                gc.playerAgentList[i].deathKiller = "Self";
                            }
                        }
                    }
                }
            }

            float addY = 0;
            // Moves the clock 40 units down while a speed-run timer or the session timer is on and
            // nobody has the quest sheet open.
            if (gc.challenges.Contains("SpeedRun") || gc.challenges.Contains("SpeedRun2") || gc.sessionDataBig.timerOn)
            {
                if (!gc.playerControl.SomeoneOpenedQuestSheet())
                {
                    addY = -40;
                }
            }

            // Skipped while time is stopped, which also keeps the lerp factor from dividing by
            // zero.
            if (Time.timeScale > 0)
            {
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    if ((gc.mainGUI.openedMinimap))
                    {
                        if (!gc.fourPlayerMode || !gc.splitScreen)
                        {
                            if (!gc.sessionDataBig.threePlayer)
                            {
                                if (gc.splitScreen)
                                {
                                    if (addY != 0)
                                    {
                                        addY -= 20;
                                    }
                                    // The factor is 0.2 per frame at 60 fps and time scale 1.
                                    // Dividing by timeScale keeps the glide just as fast in slow
                                    // motion; at scale 0.5 and 60 fps it is 0.4.
                                    tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 220 + addY, tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1 / Time.timeScale));
                                }
                                else
                                {
                                    tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(228, 464 + addY, tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1 / Time.timeScale));
                                }
                            }
                            else
                            {
                                tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 464 + addY, tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1 / Time.timeScale));
                            }
                        }
                        else
                        {
                            tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 464 + addY, tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1 / Time.timeScale));
                        }
                    }
                    else
                    {
                        tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 464 + addY, tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1 / Time.timeScale));
                    }

                }
                else
                {
                    // In single-player modes the clock jumps straight to place instead of gliding.
                    tr.localPosition = new Vector3(0, 464 + addY, tr.localPosition.z);
                }
            }
        }
    }
}
