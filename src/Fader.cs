/*
 * Drives full-screen fades and curtain transitions by playing Animator states on this object and
 * on the main GUI's curtains, and reacts when those transitions finish. Each starting method
 * (FadeIn, FadeOut, CurtainsOpen, CurtainsClose, the streaming variants) turns on the Animator and
 * Canvas and plays a state from its first frame. The completion methods (FadedIn, FadedOut,
 * FadedInStreaming, FadedOutStreaming) are not called by the other methods here; they hide the
 * fader again, hand control to level loading, or keep the cover visible. All shared state lives on
 * the GameController singleton, apart from the streaming flags and the recentlyFadedOut guard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
    private GameController gc;

    [HideInInspector]
    public Image myImage;

    [HideInInspector]
    public bool recentlyFadedOut = false;

    [HideInInspector]
    public bool fadingInStreaming = false;
    [HideInInspector]
    public bool fadingOutStreaming = false;
    [HideInInspector]
    public bool fadedOutStreaming = false;

    private void Awake()
    {
        // Reads the static controller in Awake, so the controller must already have set it by this
        // point.
        gc = GameController.gameController;

        myImage = GetComponent<Image>();
        // The object named "Fader2" starts with its Animator off and stays idle until one of the
        // fade methods turns it on again.
        if (name == "Fader2")
        {
            GetComponent<Animator>().enabled = false;
        }
    }

    public void SkipCinematic()
    {
        gc.cinematics.SkipCinematic();
    }

    public void FadeIn()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().speed = 2.5f;
        // Layer -1 plays the first state with this name on any layer, and a normalized time of 0
        // restarts it even when it is already playing.
        GetComponent<Animator>().Play("FadeIn", -1, 0.0f);

        gc.mainGUI.curtains.GetComponent<Canvas>().enabled = true;
        gc.mainGUI.curtains.GetComponent<Animator>().enabled = true;
        // The curtains open at the same time as the fade, so both overlays clear together.
        gc.mainGUI.curtains.GetComponent<Animator>().Play("CurtainsOpened", 0, 0.0f);
    }

    public void FadeOut()
    {
        // Cursor text is hidden and the letterbox sides are shown before the screen darkens.
        gc.mainGUI.invInterface.HideCursorText();

        AddLetterboxSides();

        // Marks the level as ended at the start of the fade, not when it completes.
        gc.levelEnded = true;

        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().speed = 2.5f;
        GetComponent<Animator>().Play("FadeOut", 0, 0.0f);
    }
    
    public void CurtainsOpen()
    {
        
        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().speed = 2.5f;
        // Works like FadeIn but plays the "FadeInFake" and "CurtainsOpen" states, so the curtain
        // animation sits on top of the fader.
        GetComponent<Animator>().Play("FadeInFake", -1, 0.0f);

        gc.mainGUI.curtains.GetComponent<Canvas>().enabled = true;
        gc.mainGUI.curtains.GetComponent<Animator>().enabled = true;
        gc.mainGUI.curtains.GetComponent<Animator>().Play("CurtainsOpen", 0, 0.0f);
    }

    public void CurtainsClose()
    {
        // Does the same setup as FadeOut, and also closes the curtains alongside the fader's own
        // closing state.
        gc.mainGUI.invInterface.HideCursorText();

        AddLetterboxSides();

        gc.levelEnded = true;

        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().speed = 2.5f;
        GetComponent<Animator>().Play("FadeOutFake", -1, 0.0f);

        gc.mainGUI.curtains.GetComponent<Canvas>().enabled = true;
        gc.mainGUI.curtains.GetComponent<Animator>().enabled = true;
        gc.mainGUI.curtains.GetComponent<Animator>().Play("CurtainsClose", 0, 0.0f);
    }

    public void GiantExplosionFade()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        // Does not set speed, so this fade runs at whatever speed the Animator was last given.
        GetComponent<Animator>().Play("GiantExplosionFade", 0, 0.0f);
    }

    public void FadedIn()
    {
        // Letterbox sides are removed only when RemoveLetterboxSides' own conditions hold;
        // otherwise they stay in place after the fade-in.
        RemoveLetterboxSides();

        // Turns off the main GUI's fader, which can be a different object from the one this method
        // runs on.
        gc.mainGUI.fader.GetComponent<Animator>().enabled = false;
        gc.mainGUI.fader.GetComponent<Canvas>().enabled = false;

        // Stops the fader from catching clicks, so the UI underneath responds again.
        gc.mainGUI.fader.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void FadedOut()
    {
        Debug.Log(nameof(FadedOut));

        // The guard stops a second FadedOut within two seconds from loading twice. A pending
        // return to the level editor skips the guard once and then clears itself. For example,
        // calls at 0 s and 1.5 s run only the first, unless that flag was set.
        if (!recentlyFadedOut || gc.loadLevel.doReturnToLevelEditor)
        {
            gc.loadLevel.doReturnToLevelEditor = false;
            // Starts the two-second guard window before any loading work begins.
            StartCoroutine(RecentlyFadedOut());

            AddLetterboxSides();

            gc.audioHandler.StopAllSounds();

            // On the title screen the curtains and mainTimeScale are left as they are.
            if (!gc.menuGUI.titleScreen)
            {
                gc.mainGUI.curtains.GetComponent<Animator>().enabled = true;
                gc.mainGUI.curtains.GetComponent<Canvas>().enabled = true;
                gc.mainGUI.fader.GetComponent<Animator>().Play("FadedOut", 0, 0.0f);
                gc.mainTimeScale = 1.0f;
            }
            // Only one follow-up runs, in this order of priority: restart, then continue, then
            // level switch.
            if (gc.loadLevel.restartingGame)
            {
                gc.loadLevel.RestartGame2();
            }
            else if (gc.loadLevel.continueGame)
            {
                // Runs on the controller rather than on this fader, so turning off the fader's
                // GameObject does not stop the continue sequence.
                gc.StartCoroutine(gc.loadLevel.ContinueGame2());
            }
            else if (gc.loadLevel.switchingLevel)
            {
                gc.loadLevel.LoadLevel2();
            }
        }
    }

    public IEnumerator RecentlyFadedOut()
    {
        recentlyFadedOut = true;

        // WaitForSeconds counts scaled time, so the window grows longer if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(2.0f);

        recentlyFadedOut = false;
        Debug.Log("Set RecentlyFadedOut False");
    }

    public void FadeSplit()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().Play("FadeSplit", 0, 0.0f);
    }

    public void RemoveLetterboxSides()
    {
        // Runs only on screens wider than 1.8:1 (21:9 is about 2.33 and qualifies, 16:9 is about
        // 1.78 and does not), and never while character selection is pending or open.
        if (gc.cameraScript.GetComponent<Camera>().aspect > 1.8f && !gc.sessionDataBig.mustSelectCharacter && !gc.mainGUI.openedCharacterSelect)
        {
            // Find looks up children by name, so renaming "Letterbox" or its sides makes this
            // throw.
            gc.mainGUI.transform.Find("Letterbox").transform.Find("LetterboxLeft").gameObject.SetActive(false);
            gc.mainGUI.transform.Find("Letterbox").transform.Find("LetterboxRight").gameObject.SetActive(false);

            // Turns the masking Image back on for each GUI root. The first main and non-clickable
            // roots are assumed to exist, while roots 2 to 4 are null-checked.
            gc.mainGUI.GetComponent<Mask>().enabled = true;
            gc.mainGUI.GetComponent<Image>().enabled = true;
            if (gc.mainGUI2 != null)
            {
                gc.mainGUI2.GetComponent<Mask>().enabled = true;
                gc.mainGUI2.GetComponent<Image>().enabled = true;
            }
            if (gc.mainGUI3 != null)
            {
                gc.mainGUI3.GetComponent<Mask>().enabled = true;
                gc.mainGUI3.GetComponent<Image>().enabled = true;
            }
            if (gc.mainGUI4 != null)
            {
                gc.mainGUI4.GetComponent<Mask>().enabled = true;
                gc.mainGUI4.GetComponent<Image>().enabled = true;
            }

            gc.nonClickableGUI.GetComponent<Mask>().enabled = true;
            gc.nonClickableGUI.GetComponent<Image>().enabled = true;
            if (gc.nonClickableGUI2 != null)
            {
                gc.nonClickableGUI2.GetComponent<Mask>().enabled = true;
                gc.nonClickableGUI2.GetComponent<Image>().enabled = true;
            }
            if (gc.nonClickableGUI3 != null)
            {
                gc.nonClickableGUI3.GetComponent<Mask>().enabled = true;
                gc.nonClickableGUI3.GetComponent<Image>().enabled = true;
            }
            if (gc.nonClickableGUI4 != null)
            {
                gc.nonClickableGUI4.GetComponent<Mask>().enabled = true;
                gc.nonClickableGUI4.GetComponent<Image>().enabled = true;
            }
        }
    }

    public void AddLetterboxSides()
    {
        // Undoes RemoveLetterboxSides but checks only the aspect ratio, so the sides can be added
        // and then kept when removal is skipped during character selection.
        if (gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
        {
            gc.mainGUI.transform.Find("Letterbox").transform.Find("LetterboxLeft").gameObject.SetActive(true);
            gc.mainGUI.transform.Find("Letterbox").transform.Find("LetterboxRight").gameObject.SetActive(true);

            // Turns masking off on every GUI root so the side bars are not clipped away.
            gc.mainGUI.GetComponent<Mask>().enabled = false;
            gc.mainGUI.GetComponent<Image>().enabled = false;
            if (gc.mainGUI2 != null)
            {
                gc.mainGUI2.GetComponent<Mask>().enabled = false;
                gc.mainGUI2.GetComponent<Image>().enabled = false;
            }
            if (gc.mainGUI3 != null)
            {
                gc.mainGUI3.GetComponent<Mask>().enabled = false;
                gc.mainGUI3.GetComponent<Image>().enabled = false;
            }
            if (gc.mainGUI4 != null)
            {
                gc.mainGUI4.GetComponent<Mask>().enabled = false;
                gc.mainGUI4.GetComponent<Image>().enabled = false;
            }

            gc.nonClickableGUI.GetComponent<Mask>().enabled = false;
            gc.nonClickableGUI.GetComponent<Image>().enabled = false;
            if (gc.nonClickableGUI2 != null)
            {
                gc.nonClickableGUI2.GetComponent<Mask>().enabled = false;
                gc.nonClickableGUI2.GetComponent<Image>().enabled = false;
            }
            if (gc.nonClickableGUI3 != null)
            {
                gc.nonClickableGUI3.GetComponent<Mask>().enabled = false;
                gc.nonClickableGUI3.GetComponent<Image>().enabled = false;
            }
            if (gc.nonClickableGUI4 != null)
            {
                gc.nonClickableGUI4.GetComponent<Mask>().enabled = false;
                gc.nonClickableGUI4.GetComponent<Image>().enabled = false;
            }
        }
    }

    public void Exploded()
    {
        // Only the server player acts here. Suicide runs first, and the death cause is recorded
        // only if the death sequence has not begun and the agent is not a ghost.
        if (gc.serverPlayer)
        {
            gc.playerAgent.Suicide();
            if (!gc.mainGUI.questNotification.deathSequenceBegan)
            {
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (!gc.playerAgent.ghost)
                    {
                        gc.playerAgent.deathMethod = "GiantBomb";
                        gc.playerAgent.deathKiller = "Self";
                    }
                }
                else
                {
                    if (!gc.playerAgent.ghost)
                    {
                        gc.playerAgent.deathMethod = "GiantBomb";
                        gc.playerAgent.deathKiller = "Self";
                    }
                }
            }
        }
    }
    
    private IEnumerator StopFaderAnimLate()
    {
        // Waits two seconds, then hides the main GUI fader.
        yield return new WaitForSeconds(2.0f);

        gc.mainGUI.fader.GetComponent<Animator>().enabled = false;
        gc.mainGUI.fader.GetComponent<Canvas>().enabled = false;
    }

    public void StopAnim()
    {
        // Hides the curtains right away by turning off both their Animator and their Canvas.
        gc.mainGUI.curtains.GetComponent<Animator>().enabled = false;
        gc.mainGUI.curtains.GetComponent<Canvas>().enabled = false;
    }

    private IEnumerator StopCurtainsAnimLate()
    {
        yield return new WaitForSeconds(2.0f);

        gc.mainGUI.curtains.GetComponent<Animator>().enabled = false;
        gc.mainGUI.curtains.GetComponent<Canvas>().enabled = false;
    }

    #region Streaming

    public void FadeInStreaming()
    {
        // Marks a fade-in as in progress and clears the faded-out flag, so a pending
        // FadedOutStreaming2 check does not turn the cover back on.
        fadingInStreaming = true;
        fadedOutStreaming = false;
        gc.mainGUI.invInterface.noCursorText = false;

        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        // Streaming fades run at 3.5, faster than the 2.5 used by level fades.
        GetComponent<Animator>().speed = 3.5f;
        GetComponent<Animator>().Play("FadeInStreaming", -1, 0.0f);
    }

    public void FadedInStreaming()
    {
        fadingInStreaming = false;
        // Cursor text, suppressed since FadeOutStreaming, is allowed again.
        gc.mainGUI.invInterface.noCursorText = false;
        gc.mainGUI.fader.GetComponent<Animator>().enabled = false;
        gc.mainGUI.fader.GetComponent<Canvas>().enabled = false;

        gc.mainGUI.fader.GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<Animator>().Play("FadedIn", 0, 0.0f);
    }

    public void FadeOutStreaming()
    {
        fadingOutStreaming = true;
        gc.mainGUI.invInterface.HideCursorText();
        // Keeps cursor text suppressed until FadeInStreaming or FadedInStreaming clears this flag.
        gc.mainGUI.invInterface.noCursorText = true;

        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().speed = 3.5f;
        GetComponent<Animator>().Play("FadeOutStreaming", 0, 0.0f);
    }

    public void FadedOutStreaming()
    {
        fadingOutStreaming = false;
        // Raises the faded-out flag that FadedOutStreaming2 checks one frame later.
        fadedOutStreaming = true;

        gc.mainGUI.invInterface.HideCursorText();
        gc.mainGUI.invInterface.noCursorText = true;
        
        GetComponent<Animator>().enabled = true;
        GetComponent<Canvas>().enabled = true;
        GetComponent<Animator>().Play("FadedOut", 0, 0.0f);

        // Checks the state again on the next frame rather than only on this one.
        StartCoroutine(FadedOutStreaming2());
    }

    IEnumerator FadedOutStreaming2()
    {
        // Waits one frame. If fadedOutStreaming is still set, no fade-in has started since, and
        // any Animator and Canvas turned off during that frame are turned back on to keep the
        // screen covered.
        yield return null;

        if (fadedOutStreaming)
        {
            if (!GetComponent<Animator>().enabled)
            {
                GetComponent<Animator>().enabled = true;
                GetComponent<Canvas>().enabled = true;
            }
        }
    }
    #endregion

}
