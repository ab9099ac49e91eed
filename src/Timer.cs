/*
 * Shows a speed-run clock on a UI Text: the current level's time, then the combined run time in
 * parentheses, each as hours:minutes:seconds:hundredths. Start must run before UpdateTimer,
 * because it caches the shared GameController and the Text component. UpdateTimer does nothing
 * unless a timer is switched on and a normal level is loaded and being played outside menus,
 * transitions and the editor. It also ends the run when the level time reaches four minutes under
 * speedRunDeath. In co-op or four-player modes it slides the text toward a position picked from
 * the minimap and split-screen state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    GameController gc;
    public Transform tr;
    public Text myText;
    public bool myTimerOn;
    public bool speedRunDeath;
    /// <summary>
    /// Elapsed seconds for the current level; this class only reads it.
    /// </summary>
    public float timeTakenLevel;
    /// <summary>
    /// Makes the time-limit kill happen only once; nothing in this class clears it.
    /// </summary>
    public bool reachedTimeLimit;
    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.gameController;
        tr = transform;
        myText = GetComponent<Text>();
    }

    public void UpdateTimer()
    {
        if (gc.sessionDataBig.timerOn || myTimerOn)
        {
            if (gc.levelType == "Normal" && !gc.menuGUI.titleScreen && !gc.levelTransitioning && !gc.finishedLevel && gc.loadCompleteReally && !gc.loadLevel.restartingGame && !gc.loadLevel.switchingLevel && !gc.levelEditing)
            {
                float totalTime = gc.stats.timeTakenTotal + gc.sessionData.timeTakenTotal;
                // Hundredths come from the truncated fractional part. For 125.678 s this gives 67,
                // seconds 5, minutes 2 and hours 0, shown as 00:02:05:67. Hours wrap at 24.
                int totalHundredths = (int)((totalTime - Mathf.Floor(totalTime)) * 100f);
                int totalSeconds = (int)(totalTime % 60f);
                float totalMinutesRaw = totalTime / 60f;
                int totalMinutes = (int)(totalMinutesRaw % 60f);
                float totalHoursRaw = totalMinutesRaw / 60f;
                int totalHours = (int)(totalHoursRaw % 24f);
                string totalHoursText = totalHours.ToString("00");
                string totalMinutesText = totalMinutes.ToString("00");
                string totalSecondsText = totalSeconds.ToString("00");
                string totalHundredthsText = totalHundredths.ToString("00");

                float levelTime = timeTakenLevel;
                int levelHundredths = (int)((levelTime - Mathf.Floor(levelTime)) * 100f);
                int levelSeconds = (int)(levelTime % 60f);
                float levelMinutesRaw = levelTime / 60f;
                int levelMinutes = (int)(levelMinutesRaw % 60f);
                float levelHoursRaw = levelMinutesRaw / 60f;
                int levelHours = (int)(levelHoursRaw % 24f);
                string levelHoursText = levelHours.ToString("00");
                string levelMinutesText = levelMinutes.ToString("00");
                string levelSecondsText = levelSeconds.ToString("00");
                string levelHundredthsText = levelHundredths.ToString("00");

                // The level time comes first, then the total. They sit on one line with " | "
                // while a quest sheet is open, and on two lines otherwise.
                myText.text = levelHoursText + ":" + levelMinutesText + ":" + levelSecondsText + ":" + levelHundredthsText;
                if (gc.playerControl.SomeoneOpenedQuestSheet())
                {
                    myText.text += " | ";
                }
                else
                {
                    myText.text += "\n";
                }
                myText.text += "(" + totalHoursText + ":" + totalMinutesText + ":" + totalSecondsText + ":" + totalHundredthsText + ")";

                if (gc.mainGUI.openedCharacterSelect)
                {
                    // Blanks the text after it is built, so it stays hidden while character select
                    // is open.
                    myText.text = "";
                }

                // Matches on the formatted text, so any frame from 4:00.00 to 4:00.99 triggers it.
                // Because minutes wrap at 60, 1:04:00 also matches. Only the server player sets
                // the latch.
                if (speedRunDeath && levelMinutesText == "04" && levelSecondsText == "00" && !reachedTimeLimit)
                {
                    if (gc.serverPlayer)
                    {
                        reachedTimeLimit = true;
                        // The latch is still set when the clock has already reached zero, so no
                        // kill happens later.
                        if (gc.clock.reachedZero == false)
                        {
                            gc.playerAgent.Suicide();
                            gc.playerAgent.deathMethod = "OutOfTime";
                            gc.playerAgent.deathKiller = "Self";
                            // In multi-player modes every agent gets the out-of-time reason, not
                            // only the local one.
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

                if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (Time.timeScale > 0)
                    {
                        if (gc.mainGUI.openedMinimap)
                        {
                            if (!gc.fourPlayerMode || !gc.splitScreen)
                            {
                                if (!gc.sessionDataBig.threePlayer)
                                {
                                    if (gc.splitScreen)
                                    {
                                        // The lerp factor is 0.2 per frame at 60 fps, scaled by
                                        // 1/timeScale so slow motion doesn't slow the slide. At
                                        // timeScale 0.5 the factor is 0.4. The timeScale > 0 check
                                        // keeps this division safe.
                                        tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 0, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                                    }
                                    else
                                    {
                                        tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(275, 266, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                                    }
                                    // Returns early so the default position below does not
                                    // override the minimap position.
                                    return;
                                }
                            }
                        }

                        // This default position is used when the minimap is closed, in four-player
                        // split screen, and in three-player sessions.
                        tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 266, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
                    }
                }
            }
        }
    }
}
