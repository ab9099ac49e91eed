/*
 * Drives the title-screen logo intro: the logo shrinks from triple size and shakes, then rises to
 * its resting spot while the surrounding menu elements fade in and slide to fixed positions. Start
 * caches the menu transforms from GameController.gameController and decides whether the intro runs
 * at all. LogoAnimation2 either plays it or skips it. The intro's end and FinishAnimationConsole
 * both lead to FinishAnimation2, which starts one coroutine per element plus a cover fade. The
 * public finishedAnimation flag is false while the intro plays and true once the final layout is
 * being applied.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogoMenu : MonoBehaviour
{
	private void Start()
	{
		gc = GameController.gameController;
		tr = GetComponent<RectTransform>();
		logoBlockerTr = gc.menuGUI.transform.Find("LogoBlocker").transform;
		creditsTr = gc.menuGUI.transform.Find("Credits").transform;
		veltaToLogoTr = gc.menuGUI.transform.Find("veltaToLogo").transform;
		followButtonsTr = gc.menuGUI.transform.Find("FollowButtons").transform;
		copyrightTr = gc.menuGUI.transform.Find("CopyrightText").transform;
		versionNumberTr = gc.versionText2.transform;
		instructionTextTr = gc.menuGUI.transform.Find("InstructionText").transform;
		mainButtonsCover = gc.menuGUI.transform.Find("MainButtonsCover").GetComponent<Image>();
		// The intro plays only when the session has not started a game and the logo animation
		// setting is on. Otherwise the cover stops blocking clicks and every element keeps its
		// scene layout.
		if (!gc.sessionDataBig.startedGame && gc.logoAnimationOn)
		{
			LogoAnimation();
			return;
		}
		mainButtonsCover.raycastTarget = false;
		finishedAnimation = true;
	}

	public void LogoAnimation()
	{
		StartCoroutine(LogoAnimation2());
	}

	private IEnumerator LogoAnimation2()
	{
		// The blocker hides the menu while this polls, once per frame, until the menu GUI reports
		// it is on the menu.
		logoBlockerTr.gameObject.SetActive(true);
		while (!gc.menuGUI.onMenu)
		{
			yield return null;
		}
		bool flag = true;
		// Debug mode, or an intro already played this session, jumps straight to the finished
		// state. Title music track 23 starts here only when none of the no-title-music, debug or
		// level-editing flags is set.
		if (gc.debugMode || gc.sessionDataBig.playedLogoMenuAnimation)
		{
			logoBlockerTr.gameObject.SetActive(false);
			gc.proTip.ClearProTip();
			finishedAnimation = true;
			mainButtonsCover.raycastTarget = false;
			if (!gc.menuGUI.noTitleMusic && !gc.debugMode && !gc.levelEditing && !gc.wasLevelEditing)
			{
				gc.musicPlayer.clip = gc.audioHandler.musicTrackRealList[23];
				gc.audioHandler.MusicPlay();
				gc.menuGUI.FadeIn();
			}
			flag = false;
		}
		else
		{
			versionNumberTr.localPosition = new Vector3(-552f, -545f, 0f);
			// Recording the play here sends any later menu entry in the same session down the skip
			// branch.
			gc.sessionDataBig.playedLogoMenuAnimation = true;
		}
		if (flag)
		{
			gc.SetCursorVisible(false);
			gc.hideCursor = true;
			gc.proTip.ClearProTip();
			yield return new WaitForSeconds(0.5f);
			// When gc.usingGalaxy is set, the wait before the logo appears totals 2 s instead of
			// 0.5 s.
			if (gc.usingGalaxy)
			{
				yield return new WaitForSeconds(1.5f);
			}
			finishedAnimation = false;
			gc.audioHandler.PlayMust(gc.playerAgent, "TitleScreenLogo");
			logoBlockerTr.gameObject.SetActive(false);
			// Every element is reset to an off-screen or hidden start so the Move coroutines have
			// somewhere to slide from. The opaque cover, with raycastTarget on, blocks the main
			// buttons until RevealMainButtons clears it.
			tr.localScale = new Vector3(3f, 3f, 1f);
			tr.localPosition = new Vector3(0f, 0f, 0f);
			creditsTr.GetComponent<CanvasGroup>().alpha = 0f;
			veltaToLogoTr.GetComponent<CanvasGroup>().alpha = 0f;
			followButtonsTr.GetComponent<CanvasGroup>().alpha = 0f;
			copyrightTr.GetComponent<CanvasGroup>().alpha = 0f;
			versionNumberTr.GetComponent<CanvasGroup>().alpha = 0f;
			instructionTextTr.GetComponent<CanvasGroup>().alpha = 0f;
			creditsTr.localPosition = new Vector3(540f, -50f, 0f);
			instructionTextTr.localPosition = new Vector3(540f, -50f, 0f);
			veltaToLogoTr.localPosition = new Vector3(1174f, -362f, 0f);
			followButtonsTr.localPosition = new Vector3(-1296f, -99f, 0f);
			copyrightTr.localPosition = new Vector3(1270f, -523f, 0f);
			versionNumberTr.localPosition = new Vector3(-552f, -545f, 0f);
			instructionTextTr.localPosition = new Vector3(-1020f, -480f, 0f);
			mainButtonsCover.color = new Color32(0, 0, 0, byte.MaxValue);
			mainButtonsCover.raycastTarget = true;
			float scaleTime = 0.5f;
			// Scale is 1 + 4 × the remaining time, so it is 3 at 0.5 s (matching the reset above)
			// and nears 1 as time runs out. The assignment after the loop removes the last frame's
			// leftover.
			while (scaleTime > 0f)
			{
				tr.localScale = new Vector3(1f + scaleTime * 4f, 1f + scaleTime * 4f, 1f);
				scaleTime -= Time.deltaTime;
				yield return null;
			}
			tr.localScale = new Vector3(1f, 1f, 1f);
			float shakeTime = 0.75f;
			float decreaseFactor = 1f;
			// Offsets are random in [0, 30·t] horizontally and [0, 20·t] vertically, so at most
			// 22.5 and 15 at the start, shrinking to zero. The timer only advances while timeScale
			// is non-zero, so pausing freezes the shake instead of ending it.
			while (shakeTime > 0f)
			{
				if (Time.timeScale != 0f)
				{
					tr.localPosition = new Vector3(UnityEngine.Random.Range(0f, shakeTime * 30f), 0f + UnityEngine.Random.Range(0f, shakeTime * 20f), 0f);
					shakeTime -= Time.deltaTime * decreaseFactor;
				}
				yield return null;
			}
			tr.localPosition = new Vector3(0f, 0f, 0f);
			yield return new WaitForSeconds(0.5f);
			gc.musicPlayer.clip = gc.audioHandler.musicTrackRealList[23];
			gc.audioHandler.MusicPlay();
			FinishAnimation();
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}

	private IEnumerator MoveMainMenu()
	{
		yield return null;
	}

	private IEnumerator MoveCredits()
	{
		while (creditsTr.localPosition.x > 1f)
		{
			// At 60 fps each frame closes 0.2 of the remaining gap, and deltaTime × 60 scales that
			// for other frame rates. Mathf.Lerp clamps the factor at 1. Since this approach never
			// quite reaches 0, the loop stops within 1 unit and snaps.
			float x = Mathf.Lerp(creditsTr.localPosition.x, 0f, 0.2f * Time.deltaTime * 60f);
			creditsTr.localPosition = new Vector3(x, -50f, 0f);
			yield return null;
		}
		creditsTr.localPosition = new Vector3(0f, -50f, 0f);
		yield break;
	}

	private IEnumerator MoveVeltaToLogo()
	{
		// Same approach as MoveCredits: it heads for 634 and stops once within 1 unit.
		while (veltaToLogoTr.localPosition.x > 635f)
		{
			float x = Mathf.Lerp(veltaToLogoTr.localPosition.x, 634f, 0.2f * Time.deltaTime * 60f);
			veltaToLogoTr.localPosition = new Vector3(x, -362f, 0f);
			yield return null;
		}
		veltaToLogoTr.localPosition = new Vector3(634f, -362f, 0f);
		yield break;
	}

	private IEnumerator MoveFollowButtons()
	{
		// The follow buttons start to the left of their target, so the test is less-than. The loop
		// stops within 1 unit of -656.
		while (followButtonsTr.localPosition.x < -657f)
		{
			float x = Mathf.Lerp(followButtonsTr.localPosition.x, -656f, 0.2f * Time.deltaTime * 60f);
			followButtonsTr.localPosition = new Vector3(x, -99f, 0f);
			yield return null;
		}
		followButtonsTr.localPosition = new Vector3(-656f, -99f, 0f);
		yield break;
	}

	private IEnumerator MoveVersionNumber()
	{
		// This aims at -26 but stops once past -13, then snaps to -26. The y changes from the -545
		// start to -552 on the first frame.
		while (versionNumberTr.localPosition.x < -13f)
		{
			float x = Mathf.Lerp(versionNumberTr.localPosition.x, -26f, 0.2f * Time.deltaTime * 60f);
			versionNumberTr.localPosition = new Vector3(x, -552f, 0f);
			yield return null;
		}
		versionNumberTr.localPosition = new Vector3(-26f, -552f, 0f);
		yield break;
	}

	private IEnumerator MoveInstructionText()
	{
		// It starts at -1020 and approaches -630 from the left, snapping once within 1 unit.
		while (instructionTextTr.localPosition.x < -631f)
		{
			float x = Mathf.Lerp(instructionTextTr.localPosition.x, -630f, 0.2f * Time.deltaTime * 60f);
			instructionTextTr.localPosition = new Vector3(x, -480f, 0f);
			yield return null;
		}
		instructionTextTr.localPosition = new Vector3(-630f, -480f, 0f);
		yield break;
	}

	private IEnumerator MoveCopyright()
	{
		// It starts at 1270 and approaches 928 from the right, snapping once within 1 unit.
		while (copyrightTr.localPosition.x > 929f)
		{
			float x = Mathf.Lerp(copyrightTr.localPosition.x, 928f, 0.2f * Time.deltaTime * 60f);
			copyrightTr.localPosition = new Vector3(x, -523f, 0f);
			yield return null;
		}
		copyrightTr.localPosition = new Vector3(928f, -523f, 0f);
		yield break;
	}

	private IEnumerator RevealMainButtons()
	{
		// Alpha is kept as a 0–255 float (255, 204, 163.2… at 60 fps) and truncated by the byte
		// cast. Once it is 1 or below, the cover is made fully transparent.
		float myColor = 255f;
		while (myColor > 1f)
		{
			myColor = Mathf.Lerp(myColor, 0f, 0.2f * Time.deltaTime * 60f);
			mainButtonsCover.color = new Color32(0, 0, 0, (byte)myColor);
			yield return null;
		}
		mainButtonsCover.color = new Color32(0, 0, 0, 0);
		yield break;
	}

	public IEnumerator RevealPressInteract()
	{
		// The prompt fades in at 2 per second of unscaled time, so in about half a second even
		// while paused. The final assignment removes any overshoot above 1.
		CanvasGroup myCanvasGroup = gc.menuGUI.pressInteractConsole.GetComponent<CanvasGroup>();
		gc.menuGUI.pressInteractConsole.SetActive(true);
		myCanvasGroup.alpha = 0f;
		while (myCanvasGroup.alpha < 1f)
		{
			myCanvasGroup.alpha += 2f * Time.unscaledDeltaTime;
			yield return null;
		}
		myCanvasGroup.alpha = 1f;
		yield break;
	}

	public void FinishAnimationConsole()
	{
		// The console prompt is hidden and the open sound played before the shared finish.
		gc.menuGUI.pressInteractConsole.SetActive(false);
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		FinishAnimation();
	}

	public void FinishAnimation()
	{
		StartCoroutine(FinishAnimation2());
	}

	private IEnumerator FinishAnimation2()
	{
		// The flag, click-through cover, cursor and alphas are all set in the first frame. The
		// element coroutines then run in parallel while this one raises the logo toward y 284,
		// stopping within 1 unit and snapping.
		finishedAnimation = true;
		mainButtonsCover.raycastTarget = false;
		gc.SetCursorVisible(true);
		gc.hideCursor = false;
		creditsTr.GetComponent<CanvasGroup>().alpha = 1f;
		veltaToLogoTr.GetComponent<CanvasGroup>().alpha = 1f;
		followButtonsTr.GetComponent<CanvasGroup>().alpha = 1f;
		copyrightTr.GetComponent<CanvasGroup>().alpha = 1f;
		versionNumberTr.GetComponent<CanvasGroup>().alpha = 1f;
		instructionTextTr.GetComponent<CanvasGroup>().alpha = 1f;
		StartCoroutine(MoveMainMenu());
		StartCoroutine(MoveCredits());
		StartCoroutine(MoveVeltaToLogo());
		StartCoroutine(MoveFollowButtons());
		StartCoroutine(MoveCopyright());
		StartCoroutine(MoveVersionNumber());
		StartCoroutine(MoveInstructionText());
		StartCoroutine(RevealMainButtons());
		while (tr.localPosition.y < 283f)
		{
			float y = Mathf.Lerp(tr.localPosition.y, 284f, 0.2f * Time.deltaTime * 60f);
			tr.localPosition = new Vector3(0f, y, 0f);
			yield return null;
		}
		tr.localPosition = new Vector3(0f, 284f, 0f);
		yield break;
	}

	private GameController gc;

	private Transform tr;

	private Transform logoBlockerTr;

	private Transform creditsTr;

	private Transform veltaToLogoTr;

	private Transform followButtonsTr;

	private Transform copyrightTr;

	private Transform versionNumberTr;

	private Transform instructionTextTr;

	private Image mainButtonsCover;

	[NonSerialized]
	public bool finishedAnimation;
}
