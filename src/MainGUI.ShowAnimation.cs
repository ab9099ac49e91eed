/*
 * Runs the opening animation of one named GUI panel as a Unity coroutine, frame by frame, and then
 * applies what opening that panel means for the game. Each kind of panel has its own motion: the
 * quest sheet slides down, the inventory slides vertically, the character sheet slides sideways
 * toward its player's side, and other panels scale and fade in; with uiAnims off they only fade.
 * Every loop advances on unscaled time, eases with a sine curve and stops early once
 * IsInterfaceOpened reports the panel closed. After the motion it marks the panel active, and for
 * the quest sheet, the reward menu and several other menus it pauses or slows time and locks
 * gameplay controls. interfaceAnimsPlaying and interfaceAnimPlaying record that an animation is in
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Collections;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	/// <summary>
	/// Must be started as a coroutine. interfaceType selects both the GameObject, through
	/// GetInterfaceGO, and the branch below; a name not listed falls to the scale-and-fade branch.
	/// </summary>
	public IEnumerator ShowInterfaceAnim (string interfaceType) {
		// Raised here and lowered on the last line, so it counts animations still running. A panel
		// closed mid-animation only ends its loop early and still reaches the decrement.
		interfaceAnimsPlaying++;
		GameObject interfaceGO = GetInterfaceGO (interfaceType);
		CanvasGroup myCanvasGroup = interfaceGO.GetComponent<CanvasGroup> ();
		RectTransform myRectTransform = interfaceGO.GetComponent<RectTransform> ();
		Canvas myCanvas = null;
		// ItemButtons leave the single busy flag alone, and the Minimap never clears it at the
		// end.
		if (interfaceType != "ItemButtons") {
			interfaceAnimPlaying = true;
		}
		// Starts the operating bar small and invisible so the scale-and-fade branch below grows it
		// in from nothing.
		if (interfaceType == "OperatingBar") {
			myRectTransform.localScale = new Vector3 (0.75f, 0.75f, 1f);
			myCanvasGroup.alpha = 0;
		}
		float elapsedTime;
		float totalTime;
		if (interfaceType == "QuestSheet") {
			if (uiAnims) {
				// Before loading is done the sheet is parked off-screen at 1150, so the slide
				// covers the whole distance.
				if (gc.loadComplete == false) {
					myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, 1150);
				}
				totalTime = 0.2f;
				elapsedTime = 0;
				Vector3 originalPosition = myRectTransform.anchoredPosition;
				Vector3 finalPosition = new Vector3 (myRectTransform.anchoredPosition.x, 0);
				// Reduces to originalPosition.y / 1150 * 0.2, so the duration scales with the
				// distance left: from 1150 it takes 0.2 s, from 575 it takes 0.1 s, and from 0 the
				// loop does not run at all.
				totalTime = ((1150 - (1150 - originalPosition.y)) / (1150)) * totalTime;
				if (gc.pixelPerfectCanvases == true) {
					myCanvas = questSheet.GetComponent<Canvas> ();
					// Pixel-perfect is switched off for the motion and set back to true after the
					// loop.
					if (myCanvas.pixelPerfect == true) {
						myCanvas.overridePixelPerfect = true;
						myCanvas.pixelPerfect = false;
					}
				}
				while (elapsedTime < totalTime && IsInterfaceOpened (interfaceType)) {
					try {
						if (Time.timeScale != 0) {
							// Dividing by timeScale turns scaled deltaTime back into real time, so
							// the slide keeps its speed under slow motion. While timeScale is zero
							// no time is added, and the loop waits frame by frame until the scale
							// changes or the panel closes.
							elapsedTime += (Time.deltaTime * (1 / Time.timeScale));
						}
						// Clamping makes t reach exactly 1 on the last frame, so the panel lands
						// on its target.
						if (elapsedTime > totalTime) {
							elapsedTime = totalTime;
						}
						float t = ((elapsedTime / totalTime));
						// Sine easing moves fast at first and slows at the end; t = 0.5 maps to
						// about 0.71 of the way.
						t = Mathf.Sin (t * Mathf.PI * 0.5f);
						myRectTransform.anchoredPosition = Vector3.Lerp (originalPosition, finalPosition, t);
					} catch {
						Debug.LogError ("QUEST SHEET ISSUE");
						elapsedTime = totalTime;
						myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, 0);
					}
					yield return null;
				}
				if (gc.pixelPerfectCanvases == true) {
					myCanvas.pixelPerfect = true;
				}
				// Snaps to the exact target only if the sheet is still open; a closed sheet stays
				// wherever it stopped.
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, 0);
				}
			}
			else {
				// In the fade branches the two names swap roles: elapsedTime holds the 0.1 s
				// duration and totalTime counts up.
				elapsedTime = 0.1f;
				totalTime = 0;
				myCanvasGroup.alpha = 0;
				while (totalTime < elapsedTime && IsInterfaceOpened (interfaceType)) {
					try {
						if (Time.timeScale != 0) {
							totalTime += (Time.deltaTime * (1 / Time.timeScale));
						}
						if (totalTime > elapsedTime) {
							totalTime = elapsedTime;
						}
						float t = ((totalTime / elapsedTime));
						t = Mathf.Sin (t * Mathf.PI * 0.5f);
						// Alpha follows the linear ratio and reaches 1 after 0.1 s of real time.
						myCanvasGroup.alpha = totalTime / elapsedTime;
					} catch {
						Debug.LogError ("QUEST SHEET ISSUE");
						totalTime = elapsedTime;
						myCanvasGroup.alpha = 1;
					}
					yield return null;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myCanvasGroup.alpha = 1;
				}
			}
		}
		else if (interfaceType == "Inventory") {
			if (uiAnims) {
				totalTime = 0.17f;
				elapsedTime = 0;
				Vector3 lastPosition = Vector3.zero;
				Vector3 originalPosition = myRectTransform.anchoredPosition;
				Vector3 finalPosition = Vector3.zero;
				if (gc.fourPlayerMode == false) {
					if (agent.controllerType == "Keyboard") {
						finalPosition = new Vector3 (myRectTransform.anchoredPosition.x, -107.3f);
						// Reduces to -(y + 107.3) / 320.7 * 0.17. A panel 320.7 units below its
						// target, at y = -428, takes 0.17 s; one already at or above -107.3 gets
						// zero or negative time and does not move.
						totalTime = -((320.7f - (320.7f - (originalPosition.y + 107.3f))) / 320.7f) * totalTime;
					}
					else {
						finalPosition = new Vector3 (myRectTransform.anchoredPosition.x, -7.3f);
						totalTime = -((320.7f - (320.7f - (originalPosition.y + 107.3f))) / 320.7f) * totalTime;
					}
				}
				else {
					if (agent.isPlayer == 1 || agent.isPlayer == 2) {
						finalPosition = new Vector3 (myRectTransform.anchoredPosition.x, 725);
						// Reduces to (y - 725) / 320.7 * 0.17, so for players one and two the
						// panel slides down from above; a start at 1045.7 takes 0.17 s.
						totalTime = -((320.7f - (320.7f + (originalPosition.y - 725))) / 320.7f) * totalTime;
					}
					else if (agent.isPlayer == 3 || agent.isPlayer == 4) {
						finalPosition = new Vector3 (myRectTransform.anchoredPosition.x, -7.3f);
						totalTime = -((320.7f - (320.7f - (originalPosition.y + 107.3f))) / 320.7f) * totalTime;
					}
				}
				if (gc.pixelPerfectCanvases == true) {
					myCanvas = invContent.GetComponent<Canvas> ();
					if (myCanvas.pixelPerfect == true) {
						myCanvas.overridePixelPerfect = true;
						myCanvas.pixelPerfect = false;
					}
				}
				while (elapsedTime < totalTime && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (elapsedTime > totalTime) {
						elapsedTime = totalTime;
					}
					float t = ((elapsedTime / totalTime));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					// The panel edges are shifted by the panel's per-frame change, so they move
					// with it without needing their own start and end points.
					lastPosition = myRectTransform.anchoredPosition;
					myRectTransform.anchoredPosition = Vector3.Lerp (originalPosition, finalPosition, t);
					panelEdgesK.localPosition += (Vector3)myRectTransform.anchoredPosition - lastPosition;

					// Alpha is held at 1 while sliding, so a panel left faded out still shows.
					myCanvasGroup.alpha = 1;
					yield return null;
				}
				if (gc.pixelPerfectCanvases == true) {
					myCanvas.pixelPerfect = true;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					if (gc.fourPlayerMode == false) {
						if (agent.controllerType == "Keyboard") {
							myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, -107.3f);
						}
						else {
							myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, -7.3f);
						}
					}
					else {
						if (agent.isPlayer == 1 || agent.isPlayer == 2) {
							myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, 725);
						}
						else if (agent.isPlayer == 3 || agent.isPlayer == 4) {
							myRectTransform.anchoredPosition = new Vector3 (myRectTransform.anchoredPosition.x, -7.3f);
						}
					}
				}
			}
			else {
				elapsedTime = 0.1f;
				totalTime = 0;
				while (totalTime < elapsedTime && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						totalTime += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (totalTime > elapsedTime) {
						totalTime = elapsedTime;
					}
					float t = ((totalTime / elapsedTime));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					myCanvasGroup.alpha = totalTime / elapsedTime;
					yield return null;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myCanvasGroup.alpha = 1;
				}
			}
		}
		else if (interfaceType == "CharacterSheet") {
			if (uiAnims) {
				totalTime = 0.17f;
				elapsedTime = 0;
				Vector3 originalPosition = myRectTransform.anchoredPosition;
				Vector3 finalPosition = Vector3.zero;
				float rightSideXPos = 340f;
				// The right-hand target moves further out only when four-player and arcade modes
				// are both on.
				if (gc.fourPlayerMode == true && gc.arcadeMode == true) {
					rightSideXPos = 702f;
				}
				if (agent == gc.playerAgent || agent == gc.playerAgent3) {
					finalPosition = new Vector3 (-750, myRectTransform.anchoredPosition.y);
					// Players one and three slide left to -750. The time is -(x + 750) / 840 *
					// 0.17, so a start at -1590 takes 0.17 s.
					totalTime = -((840 - (840 - (originalPosition.x + 750))) / 840) * totalTime;

				}
				else if (agent == gc.playerAgent2 || agent == gc.playerAgent4) {
					finalPosition = new Vector3 (rightSideXPos, myRectTransform.anchoredPosition.y);
					// Players two and four slide right. The time is (x - rightSideXPos) / 840 *
					// 0.17, so with the target at 340 a start at 1180 takes 0.17 s. For any other
					// agent finalPosition stays zero and totalTime stays 0.17.
					totalTime = ((840 - (840 - (originalPosition.x - rightSideXPos))) / 840) * totalTime;

				}
				if (gc.pixelPerfectCanvases == true) {
					myCanvas = characterSheet.GetComponent<Canvas> ();
					if (myCanvas.pixelPerfect == true) {
						myCanvas.overridePixelPerfect = true;
						myCanvas.pixelPerfect = false;
					}
				}
				while (elapsedTime < totalTime && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (elapsedTime > totalTime) {
						elapsedTime = totalTime;
					}
					float t = ((elapsedTime / totalTime));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					myRectTransform.anchoredPosition = Vector3.Lerp (originalPosition, finalPosition, t);
					myCanvasGroup.alpha = 1;
					yield return null;

				}
				if (gc.pixelPerfectCanvases == true) {
					myCanvas.pixelPerfect = true;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					if (agent == gc.playerAgent || agent == gc.playerAgent3) {
						myRectTransform.anchoredPosition = new Vector3 (-750, myRectTransform.anchoredPosition.y);
					}
					else if (agent == gc.playerAgent2 || agent == gc.playerAgent4) {
						myRectTransform.anchoredPosition = new Vector3 (rightSideXPos, myRectTransform.anchoredPosition.y);
					}
				}
			}
			else {
				float totalTimeTarget = 0.1f;
				elapsedTime = 0;
				while (elapsedTime < totalTimeTarget && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (elapsedTime > totalTimeTarget) {
						elapsedTime = totalTimeTarget;
					}
					float t = ((elapsedTime / totalTimeTarget));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					myCanvasGroup.alpha = elapsedTime / totalTimeTarget;
					yield return null;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadComplete) {
					myCanvasGroup.alpha = 1;
				}
			}
		}
		else if (interfaceType == "CreditsList") {

		}
		else {
			if (uiAnims) {
				// Before early loading completes the panel starts shrunk: half size for the
				// personal scrolling menu, three quarters for the rest.
				if (gc.loadCompleteEarly == false) {
					if (interfaceType == "ScrollingMenuPersonal") {
						myRectTransform.localScale = new Vector3 (0.5f, 0.5f, 1f);
					}
					else if (interfaceType == "CharacterSelect" && !uiAnims) {
						myRectTransform.localScale = new Vector3 (1f, 1f, 1f);
					}
					else {
						myRectTransform.localScale = new Vector3 (0.75f, 0.75f, 1f);
					}
				}
				elapsedTime = 0.1f;
				float totalTimeTarget = 0;
				// The names are reversed here: finalPosition holds the starting scale and
				// originalPosition the target scale, which is normally full size.
				Vector3 finalPosition = myRectTransform.localScale;
				Vector3 originalPosition = Vector3.one;
				// In four-player split screen these elements settle at 0.8 scale, and a
				// three-player minimap settles at 2.
				if (gc.fourPlayerMode == true && gc.splitScreen == true) {
					if (interfaceType == "OperatingBar" || interfaceType == "ObjectNameDisplay" || interfaceType == "ObjectButtons") {
						originalPosition = new Vector3 (.8f, .8f, 1f);
					}
				}
				if (gc.fourPlayerMode == true && gc.splitScreen == true && gc.sessionDataBig.threePlayer == true && interfaceType == "Minimap") {
					originalPosition = new Vector3 (2, 2, 1f);
				}
				if (interfaceType == "Minimap") {
					// The minimap's Canvas is enabled before animating so it is drawn during the
					// fade.
					interfaceGO.GetComponent<Canvas> ().enabled = true;
				}
				if (gc.pixelPerfectCanvases == true) {
					// Only these panels fetch a Canvas to toggle. For the others myCanvas stays
					// null, and the null checks skip the pixel-perfect steps.
					if (interfaceType == "BigImage" || interfaceType == "SetSeed" || interfaceType == "BigMessage" || interfaceType == "CreditsList"
					                               || interfaceType == "ArcadeGUI" || interfaceType == "CharacterSelect" || interfaceType == "ScrollingMenu" 
					|| interfaceType == "ScrollingMenuPersonal" || interfaceType == "CharacterCreation" || interfaceType == "DialogueBox" || interfaceType == "Minimap") {
						myCanvas = interfaceGO.GetComponent<Canvas> ();
					}
					if (myCanvas != null && myCanvas.pixelPerfect == true) {
						myCanvas.overridePixelPerfect = true;
						myCanvas.pixelPerfect = false;
					}
				}
				while (totalTimeTarget < elapsedTime && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						totalTimeTarget += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (totalTimeTarget > elapsedTime) {
						totalTimeTarget = elapsedTime;
					}
					float t = ((totalTimeTarget / elapsedTime));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					if (interfaceType == "ScrollingMenuPersonal") {
						// The personal scrolling menu grows to 0.75 rather than to the shared
						// target.
						myRectTransform.localScale = Vector3.Lerp (finalPosition, new Vector3 (0.75f, 0.75f, 1f), t);
					}
					else {
						myRectTransform.localScale = Vector3.Lerp (finalPosition, originalPosition, t);
					}
					myCanvasGroup.alpha = totalTimeTarget / elapsedTime;
					yield return null;
				}
				if (gc.pixelPerfectCanvases == true && myCanvas != null) {
					myCanvas.pixelPerfect = true;
				}
				// This branch waits on loadCompleteEarly, while the slides wait on loadComplete.
				if (IsInterfaceOpened (interfaceType) && gc.loadCompleteEarly) {
					if (interfaceType == "ScrollingMenuPersonal") {
						myRectTransform.localScale = new Vector3 (0.75f, 0.75f, 1f);
					}
					else {
						myRectTransform.localScale = originalPosition;
					}
					myCanvasGroup.alpha = 1;
				}
			}
			else {
				float totalTimeTarget = 0.1f;
				elapsedTime = 0;
				if (interfaceType == "Minimap") {
					interfaceGO.GetComponent<Canvas> ().enabled = true;
				}
				while (elapsedTime < totalTimeTarget && IsInterfaceOpened (interfaceType)) {
					if (Time.timeScale != 0) {
						elapsedTime += (Time.deltaTime * (1 / Time.timeScale));
					}
					if (elapsedTime > totalTimeTarget) {
						elapsedTime = totalTimeTarget;
					}
					float t = ((elapsedTime / totalTimeTarget));
					t = Mathf.Sin (t * Mathf.PI * 0.5f);
					myCanvasGroup.alpha = elapsedTime / totalTimeTarget;
					yield return null;
				}
				if (IsInterfaceOpened (interfaceType) && gc.loadCompleteEarly) {
					myCanvasGroup.alpha = 1;
				}
			}
		}
		// Every branch reaches this point, including CreditsList, which has no animation. A panel
		// closed in the meantime is not marked active.
		if (IsInterfaceOpened (interfaceType)) {
			SetInterfaceActive (interfaceType, true);
		}
		if (interfaceType != "Minimap") {
			interfaceAnimPlaying = false;
		}
		if (interfaceType == "CharacterSelect") {
			// Character select picks its first agent only after the panel has appeared; in
			// multiplayer the chat log is also opened without input focus.
			characterSelectScript.SelectInitialAgent ();
			if (gc.multiplayerMode) {
				gc.chatLog.OpenedChatNoInput ();
			}
		}
		// The quest sheet stops play once it is fully shown: outside multiplayer, sounds pause,
		// each local player loses gameplay control and the time scale goes to zero. Tooltips are
		// hidden and repositioned on player one's GUI whichever player opened the sheet; for
		// player one, this GUI's own inventory interface is used.
		if (interfaceType == "QuestSheet" && openedQuestSheet == true) {
			if (gc.multiplayerMode == false) {
				gc.audioHandler.PauseAllSounds ();
				gc.playerAgent.mainGUI.noGameplayControl = true;
				if (gc.coopMode == true || gc.fourPlayerMode == true) {
					gc.playerAgent2.mainGUI.noGameplayControl = true;
					if (gc.fourPlayerMode == true) {
						gc.playerAgent3.mainGUI.noGameplayControl = true;
						gc.playerAgent4.mainGUI.noGameplayControl = true;
					}
				}
				gc.SetTimeScaleZero ();
				gc.playerControl.cantPressGameplayButtons = 1;
			}
			gc.playerAgent.mainGUI.invInterface.tooltipCanvas.enabled = false;
			if (questSheetScript.openedByPlayer == gc.playerAgent) {
				invInterface.SetTooltipPosition ("LowImmediate", "Over");
			}
			else if (questSheetScript.openedByPlayer == gc.playerAgent2) {
				gc.playerAgent.mainGUI.invInterface.SetTooltipPosition ("LowImmediate", "Over");
			}
			else if (questSheetScript.openedByPlayer == gc.playerAgent3) {
				gc.playerAgent.mainGUI.invInterface.SetTooltipPosition ("LowImmediate", "Over");
			}
			else if (questSheetScript.openedByPlayer == gc.playerAgent4) {
				gc.playerAgent.mainGUI.invInterface.SetTooltipPosition ("LowImmediate", "Over");
			}
		}
		// The rewards menu locks every local player's gameplay input. Time stops only outside
		// multiplayer, while the button lock applies in either case.
		if (interfaceType == "ScrollingMenu" && openedScrollingMenu == true && scrollingMenuScript.menuType == "Rewards") {
			gc.playerAgent.mainGUI.noGameplayControl = true;
			gc.playerControl.SetCantPressGameplayButtons ("All", 1, 0);
			if (gc.coopMode == true || gc.fourPlayerMode == true) {
				gc.playerAgent2.mainGUI.noGameplayControl = true;
				if (gc.fourPlayerMode == true) {
					gc.playerAgent3.mainGUI.noGameplayControl = true;
					gc.playerAgent4.mainGUI.noGameplayControl = true;
				}
			}
			if (gc.multiplayerMode == false) {
				gc.SetTimeScaleZero ();
			}
			gc.playerControl.cantPressGameplayButtons = 1;
			gc.playerAgent.mainGUI.invInterface.tooltipCanvas.enabled = false;
		}
		// && binds tighter than ||, so each name is paired with its own opened flag, and
		// openedScrollingMenuPersonalSlow alone triggers this block for any interfaceType.
		if (interfaceType == "Inventory" && openedInventory == true || (interfaceType == "CharacterSheet" && openedCharacterSheet == true) ||
		    (interfaceType == "BigImage" && openedBigImage == true) || (interfaceType == "SetSeed" && openedSetSeed == true) || (interfaceType == "UseOn" && agent.worldSpaceGUI.openedUseOn == true) || 
		    (interfaceType == "ObjectButtons" && agent.worldSpaceGUI.openedObjectButtons == true) || openedScrollingMenuPersonalSlow == true) {
			// With pauseOnMenus off, time runs at 0.2 only in single-player with slow-motion menus
			// enabled, and only when the agent is not interacting from afar or is interacting at a
			// counter. Otherwise the selected time scale is restored.
			if (gc.pauseOnMenus == false) {
				if (gc.coopMode == false && gc.fourPlayerMode == false && gc.multiplayerMode == false && gc.sessionDataBig.slowMotionMenus == true) {
					if (agent.interactionHelper.interactingFar == false || agent.interactionHelper.interactingCounter == true) {
						gc.mainTimeScale = 0.2f;
					}
					else {
						gc.mainTimeScale = gc.selectedTimeScale;
					}
				}
				else {
					gc.mainTimeScale = gc.selectedTimeScale;
				}
			}
		}
		interfaceAnimsPlaying--;
	}
}
