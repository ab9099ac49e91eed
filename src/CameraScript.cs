/*
 * Drives a 2D orthographic camera that follows a player agent. One shared camera named "Camera"
 * and up to four split cameras named "CameraS1" to "CameraS4" all run this script and tell
 * themselves apart only by GameObject name. Awake caches the game controller; the game controller
 * must call RealAwake and then RealStart once its player agents exist, because Update relies on
 * the helpers, targets and sibling-camera references those methods find. Each Update places
 * cameraHelper at the point the camera should look at, chosen by a priority chain of UI and game
 * states. It then lerps containerTr toward that point, or toward the gamepad aim target, applies
 * bump offsets and eases the tk2d zoom. In co-op and four-player modes Update also switches
 * between one shared view and split viewports, and ChangeLayers moves each player's world-space
 * GUI onto the matching layers. Targeter runs gamepad aiming and cursor selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Rewired;

public class CameraScript : MonoBehaviour {
	//Semi-Private Variables
	private GameController gc;
	
	/// <summary>
	/// Multiplier on how fast shakeTime drains in ScreenShake. At 1, a shake lasts about its
	/// requested time in real seconds, because the drain is also divided by Time.timeScale.
	/// </summary>
	public float decreaseFactor = 1;
	//Public Variables
	[NonSerialized] public Movement movement;
	[NonSerialized] public MainGUI mainGUI;
	[NonSerialized] public WorldSpaceGUI worldSpaceGUI;
	/// <summary>
	/// References to the shared camera and the four split cameras, filled by RealStart from sibling
	/// containers under this object's grandparent. The S1 to S4 references are only set in co-op or
	/// four-player mode, so they stay null in single player.
	/// </summary>
	[NonSerialized] public CameraScript cameraScript;
	[NonSerialized] public CameraScript cameraScriptS1;
	[NonSerialized] public CameraScript cameraScriptS2;
	[NonSerialized] public CameraScript cameraScriptS3;
	[NonSerialized] public CameraScript cameraScriptS4;
	/// <summary>
	/// The point this camera is trying to reach. Update and Targeter move it each frame, and Update
	/// then lerps containerTr toward it (or toward the aim target, depending on controller and
	/// mode).
	/// </summary>
	[NonSerialized] public GameObject cameraHelper;
	[NonSerialized] public GameObject cameraHelperS1;
	[NonSerialized] public GameObject cameraHelperS2;
	[NonSerialized] public GameObject cameraHelperS3;
	[NonSerialized] public GameObject cameraHelperS4;
	/// <summary>
	/// Scratch object for camera bumps. Update puts it at the container, turns it toward the attack
	/// direction, moves it backward, and copies its position into containerTr.
	/// </summary>
	[NonSerialized] public GameObject bumpHelper;
	[NonSerialized] public GameObject bumpHelperS1;
	[NonSerialized] public GameObject bumpHelperS2;
	[NonSerialized] public GameObject bumpHelperS3;
	[NonSerialized] public GameObject bumpHelperS4;
	[NonSerialized] public Agent playerAgent;
	[NonSerialized] public GameObject otherObject;
	[NonSerialized] public Movement cameraHelperMovement;
	[NonSerialized] public Movement bumpHelperMovement;
	[NonSerialized] public Camera originalCamera;

	/// <summary>
	/// actualCamera.ZoomFactor is the live zoom. worldSpaceCamera copies it every frame, and
	/// originalCamera.orthographicSize is derived from it at the end of Update.
	/// </summary>
	[NonSerialized] public tk2dCamera actualCamera;
	[NonSerialized] public tk2dCamera worldSpaceCamera;
	/// <summary>
	/// containerTr is the parent that moves through the world. tr, this camera, only gets a small
	/// local offset from shakes, so following and shaking write to different transforms.
	/// </summary>
	[NonSerialized] public Transform containerTr;
	[NonSerialized] public Transform tr;
	[NonSerialized] public Transform shakeHelper;

	[NonSerialized] public GameObject go;
	[NonSerialized] public Image dividerImage;
	[NonSerialized] public Image dividerImage2;
	[NonSerialized] public Image player4Blocker;
	/// <summary>
	/// Caps how far cameraHelper is pushed from its anchor toward the mouse or an interaction
	/// object. It is set to 2 in RealAwake; split cameras use twice this during far interactions.
	/// </summary>
	private int cameraMaxDist;
	[NonSerialized] public float cameraSpeed;
	[NonSerialized] public float zoomSpeed;
	[NonSerialized] public float followSpeed = 1.0f;
	[NonSerialized] public float minZoomSpeed = 20;
	[NonSerialized] public float maxZoomSpeed = 40;
	[NonSerialized] public float maxZoomFactor = 0.6f;
	[NonSerialized] public Vector2 curPosition;
	/// <summary>
	/// Shake generation counter. Each ScreenShake run increments it and keeps its own copy, so an
	/// older shake coroutine ends as soon as a newer one starts.
	/// </summary>
	[NonSerialized] public int shakeNum;
	[NonSerialized] public Vector3 lastPosition;
	[NonSerialized] public Transform targetTr;
	[NonSerialized] public Movement targetMovement;
	[NonSerialized] public bool followTarget;
	
	/// <summary>
	/// Secondary aim point written by Targeter. For thrown items it holds the preview position.
	/// While the target cursor is shown, it holds a point pulled back toward the agent, which
	/// Update then follows.
	/// </summary>
	[NonSerialized] public Vector3 targetHelperItemPos;
	
	[NonSerialized] public Light2D.LightingSystem lightingSystem;
	
	/// <summary>
	/// Default HUD positions per player, captured by ChangeInterfaceSizes on its first call
	/// (Vector3.zero means not captured yet). They are restored whenever the four-player split
	/// layout is not in use.
	/// </summary>
	[NonSerialized] public Vector3 originalHealthBarPos1 = Vector3.zero;
	[NonSerialized] public Vector3 originalHealthBarPos2 = Vector3.zero;
	[NonSerialized] public Vector3 originalHealthBarPos3 = Vector3.zero;
	[NonSerialized] public Vector3 originalHealthBarPos4 = Vector3.zero;
	[NonSerialized] public Vector3 originalBuffDisplayPos1 = Vector3.zero;
	[NonSerialized] public Vector3 originalBuffDisplayPos2 = Vector3.zero;
	[NonSerialized] public Vector3 originalBuffDisplayPos3 = Vector3.zero;
	[NonSerialized] public Vector3 originalBuffDisplayPos4 = Vector3.zero;
	
	[NonSerialized] public AudioListener audioListener;
	
	/// <summary>
	/// While positive, Update follows at a fixed 0.1 lerp rate instead of the configured camera
	/// speed, and counts this value down by deltaTime each frame. Only its countdown is shown here.
	/// </summary>
	[NonSerialized] public float fastLerpTime = 0;
	
	/// <summary>
	/// Set by Targeter while the gamepad cursor is being moved. When the stick is released with the
	/// cursor hidden and a non-thrown weapon, the next Targeter call reverts the target once and
	/// clears this flag.
	/// </summary>
	[NonSerialized] public bool justTargetedWithGamepad;
	
	/// <summary>
	/// Per-player flags, indexed by isPlayer 1 to 4. A flag becomes true when that player's target
	/// image is within 1 unit of the agent and false while aiming. The flags decide whether the
	/// released target image fades by distance and whether the throw marker is hidden.
	/// </summary>
	[NonSerialized] public bool targetHome1;
	[NonSerialized] public bool targetHome2;
	[NonSerialized] public bool targetHome3;
	[NonSerialized] public bool targetHome4;

	
	/// <summary>
	/// Zoom that actualCamera.ZoomFactor eases toward. Lower values zoom out, because
	/// orthographicSize is 5.4 / ZoomFactor: 0.9 gives 6.0 and 0.6 gives 9.0.
	/// </summary>
	[NonSerialized] public float zoomLevel;
	[NonSerialized] public float cameraOffset = 0f;
	
	/// <summary>
	/// Only caches the controller and the fixed z depth of -10, which is used for every container
	/// and helper position below. All other setup waits for RealAwake, once the players exist.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
		cameraZPos = -10;
	}
	
	/// <summary>
	/// Resolves components and scene objects and hides the split dividers. It sets shared defaults,
	/// then configures helpers, owning agent, follow target, starting zoom and viewport rect from
	/// this object's name. A name or mode that matches no branch leaves those references unset.
	/// </summary>
	public void RealAwake () {
		gc = GameController.gameController;
		containerTr = transform.parent.transform;
		movement = gameObject.GetComponent<Movement>();
		actualCamera = gameObject.GetComponent<tk2dCamera>();
		
		worldSpaceCamera = transform.GetChild(1).GetComponent<tk2dCamera>();
		originalCamera = gameObject.GetComponent<Camera>();
		
		shakeHelper = containerTr.Find("ShakeHelper").transform;
		
		dividerImage = GameObject.Find("Divider").GetComponent<Image>();
		dividerImage2 = GameObject.Find("Divider2").GetComponent<Image>();
		player4Blocker = GameObject.Find("Player4Blocker").GetComponent<Image>();
		audioListener = gameObject.GetComponent<AudioListener>();
		
		dividerImage.enabled = false;
		dividerImage2.enabled = false;
		player4Blocker.enabled = false;
		
		targetHome1 = true;
		targetHome2 = true;
		targetHome3 = true;
		targetHome4 = true;
		
		zoomLevel = 1.0f;
		cameraOffset = 0f;
		cameraMaxDist = 2;
		cameraSpeed = 0.1f;
		
		// In co-op or four-player mode the shared camera eases its zoom at half the split cameras'
		// rate (0.05 versus 0.1 per 1/60 s frame). Update later overrides zoomSpeed on the shared
		// camera.
		if (gc.coopMode || gc.fourPlayerMode) {
			if (name != "CameraS1" && name != "CameraS2" && name != "CameraS3" && name != "CameraS4") {
				zoomSpeed = 0.05f;
			} else {
				zoomSpeed = 0.1f;
			}
		} else {
			zoomSpeed = 0.1f;
		}
		
		// The shared camera serves every local player, so each active player's agentCamera points
		// here. Player 4 is skipped when the session is three-player.
		if (name == "Camera") {
			cameraHelper = transform.parent.transform.parent.transform.Find("CameraHelper").gameObject;
			bumpHelper = transform.parent.transform.parent.transform.Find("CameraBumpHelper").gameObject;
			playerAgent = gc.playerAgent;
			
			gc.playerAgent.agentCamera = this;
			if (gc.coopMode || gc.fourPlayerMode) {
				gc.playerAgent2.agentCamera = this;
				if (gc.fourPlayerMode) {
					gc.playerAgent3.agentCamera = this;
					if (!gc.sessionDataBig.threePlayer) {
						gc.playerAgent4.agentCamera = this;
					}
				}
			}
			
			targetTr = transform.parent.transform.parent.transform.Find("Target1").transform;
			targetMovement = targetTr.GetComponent<Movement>();
		} else if (name == "CameraS1") {
			cameraHelper = transform.parent.transform.parent.transform.Find("CameraHelperS1").gameObject;
			bumpHelper = transform.parent.transform.parent.transform.Find("CameraBumpHelperS1").gameObject;
			
			playerAgent = gc.playerAgent;
			// Only an active split camera claims the agent. An inactive one would otherwise take
			// agentCamera away from the shared camera that is actually rendering.
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}

			// True unless the current mode's split setting is "Split", for example co-op with
			// "FullAndSplit". In that case the split cameras start zoomed out, to 0.8 in co-op or
			// 0.6 in four-player, so the first switch into split view does not start from full
			// zoom.
			if ((!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") && (!gc.fourPlayerMode || gc.sessionDataBig.splitScreenModeFourPlayer != "Split")) {
				if (gc.coopMode) {
					zoomLevel = 0.8f;
					actualCamera.ZoomFactor = 0.8f;
				} else if (gc.fourPlayerMode) {
					zoomLevel = 0.6f;
					actualCamera.ZoomFactor = 0.6f;
				}
			}
			
			targetTr = transform.parent.transform.parent.transform.Find("Target1").transform;
			targetMovement = targetTr.GetComponent<Movement>();
			
			// Viewports leave a 0.01 gap between panes for the divider. In four-player mode player
			// 1 gets the top-left 0.495 quadrant (y starts at 0.505); otherwise it gets the left
			// half at full height. The world-space camera gets the same rect so its GUI lines up
			// with the pane.
			if (gc.fourPlayerMode) {
				Rect newRect1 = new Rect();
				newRect1 = actualCamera.CameraSettings.rect;
				newRect1.x = 0;
				newRect1.y = 0.505f;
				newRect1.width = 0.495f;
				newRect1.height = 0.495f;
				actualCamera.CameraSettings.rect = newRect1;
				
				worldSpaceCamera.CameraSettings.rect = newRect1;
			} else {
				Rect newRect1 = new Rect();
				newRect1 = actualCamera.CameraSettings.rect;
				newRect1.x = 0;
				newRect1.y = 0;
				newRect1.width = 0.495f;
				newRect1.height = 1f;
				actualCamera.CameraSettings.rect = newRect1;
				
				worldSpaceCamera.CameraSettings.rect = newRect1;
			}
		} else if (name == "CameraS2" && (gc.coopMode || gc.fourPlayerMode)) {
			cameraHelper = transform.parent.transform.parent.transform.Find("CameraHelperS2").gameObject;
			
			bumpHelper = transform.parent.transform.parent.transform.Find("CameraBumpHelperS2").gameObject;

			playerAgent = gc.playerAgent2;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}

			if ((!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") && (!gc.fourPlayerMode || gc.sessionDataBig.splitScreenModeFourPlayer != "Split")) {
				if (gc.coopMode) {
					zoomLevel = 0.8f;
					actualCamera.ZoomFactor = 0.8f;
				} else if (gc.fourPlayerMode) {
					zoomLevel = 0.6f;
					actualCamera.ZoomFactor = 0.6f;
				}
			}
			
			targetTr = transform.parent.transform.parent.transform.Find("Target2").transform;
			targetMovement = targetTr.GetComponent<Movement>();
			
			if (gc.fourPlayerMode) {
				Rect newRect2 = new Rect();
				newRect2 = actualCamera.CameraSettings.rect;
				newRect2.x = 0.505f;
				newRect2.y = 0.505f;
				newRect2.width = 0.495f;
				newRect2.height = 0.495f;
				actualCamera.CameraSettings.rect = newRect2;
				
				worldSpaceCamera.CameraSettings.rect = newRect2;
			} else {
				Rect newRect2 = new Rect();
				newRect2 = actualCamera.CameraSettings.rect;
				newRect2.x = 0.505f;
				newRect2.y = 0;
				newRect2.width = 0.495f;
				newRect2.height = 1;
				actualCamera.CameraSettings.rect = newRect2;
				
				worldSpaceCamera.CameraSettings.rect = newRect2;
			}
		} else if (name == "CameraS3" && gc.fourPlayerMode) {
			cameraHelper = transform.parent.transform.parent.transform.Find("CameraHelperS3").gameObject;
			bumpHelper = transform.parent.transform.parent.transform.Find("CameraBumpHelperS3").gameObject;
			
			playerAgent = gc.playerAgent3;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}

			if ((!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") && (!gc.fourPlayerMode || gc.sessionDataBig.splitScreenModeFourPlayer != "Split")) {
				if (gc.coopMode) {
					zoomLevel = 0.8f;
					actualCamera.ZoomFactor = 0.8f;
				} else if (gc.fourPlayerMode) {
					zoomLevel = 0.6f;
					actualCamera.ZoomFactor = 0.6f;
				}
			}
			
			targetTr = transform.parent.transform.parent.transform.Find("Target3").transform;
			targetMovement = targetTr.GetComponent<Movement>();
			
			Rect newRect3 = new Rect();
			newRect3 = actualCamera.CameraSettings.rect;
			newRect3.x = 0;
			newRect3.y = 0f;
			newRect3.width = 0.495f;
			newRect3.height = 0.495f;
			actualCamera.CameraSettings.rect = newRect3;
			
			worldSpaceCamera.CameraSettings.rect = newRect3;
		} else if (name == "CameraS4" && gc.fourPlayerMode) {
			cameraHelper = transform.parent.transform.parent.transform.Find("CameraHelperS4").gameObject;
			bumpHelper = transform.parent.transform.parent.transform.Find("CameraBumpHelperS4").gameObject;
			
			playerAgent = gc.playerAgent4;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}
			
			if ((!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") && (!gc.fourPlayerMode || gc.sessionDataBig.splitScreenModeFourPlayer != "Split")) {
				if (gc.coopMode) {
					zoomLevel = 0.8f;
					actualCamera.ZoomFactor = 0.8f;
				} else if (gc.fourPlayerMode) {
					zoomLevel = 0.6f;
					actualCamera.ZoomFactor = 0.6f;
				}
			}
			
			targetTr = transform.parent.transform.parent.transform.Find("Target4").transform;
			targetMovement = targetTr.GetComponent<Movement>();
			
			Rect newRect4 = new Rect();
			newRect4 = actualCamera.CameraSettings.rect;
			newRect4.x = 0.505f;
			newRect4.y = 0f;
			newRect4.width = 0.495f;
			newRect4.height = 0.495f;
			actualCamera.CameraSettings.rect = newRect4;
			
			worldSpaceCamera.CameraSettings.rect = newRect4;
		}
		
		// Read after the name branches, so it needs one of them to have set cameraHelper.
		cameraHelperMovement = cameraHelper.GetComponent<Movement>();
		
		lightingSystem = GetComponent<Light2D.LightingSystem>();
		
		// lightingSystem must be fetched first, because SetLighting enables or disables it
		// directly.
		SetLighting();
	}

	/// <summary>
	/// Repeats only the agent links from RealAwake, with the same name and mode rules. It leaves
	/// helpers, zoom and viewports alone, so the links can be refreshed without redoing the layout.
	/// </summary>
	public void RealAwakeB () {
		if (name == "Camera") {
			playerAgent = gc.playerAgent;
			
			gc.playerAgent.agentCamera = this;
			if (gc.coopMode || gc.fourPlayerMode) {
				gc.playerAgent2.agentCamera = this;
				if (gc.fourPlayerMode) {
					gc.playerAgent3.agentCamera = this;
					if (!gc.sessionDataBig.threePlayer) {
						gc.playerAgent4.agentCamera = this;
					}
				}
			}
		} else if (name == "CameraS1") {
			playerAgent = gc.playerAgent;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}
		} else if (name == "CameraS2" && (gc.coopMode || gc.fourPlayerMode)) {
			playerAgent = gc.playerAgent2;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}
		} else if (name == "CameraS3" && gc.fourPlayerMode) {
			playerAgent = gc.playerAgent3;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}
		} else if (name == "CameraS4" && gc.fourPlayerMode) {
			playerAgent = gc.playerAgent4;
			if (gameObject.activeSelf) {
				playerAgent.agentCamera = this;
			}
		}
	}
	
	/// <summary>
	/// Lays out every player's HUD for the current screen mode. In four-player split view outside
	/// the title screen it shrinks the elements, shifts health bars and hides face canvases.
	/// Otherwise it restores scale 1 (0.9 for health bars) and the captured default positions for
	/// each player present in the mode.
	/// </summary>
	public void ChangeInterfaceSizes () {
		
		// Snapshot taken once, on the first call. Zero is the not-yet-captured sentinel, and the
		// restore branch below writes these absolute values back.
		if (originalHealthBarPos1 == Vector3.zero) {
			originalHealthBarPos1 = gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			originalBuffDisplayPos1 = gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
			
			if (gc.coopMode || gc.fourPlayerMode) {
				originalHealthBarPos2 = gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
				originalBuffDisplayPos2 = gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
				
				if (gc.fourPlayerMode) {
					originalHealthBarPos3 = gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
					originalBuffDisplayPos3 = gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
					
					if (!gc.sessionDataBig.threePlayer) {
						originalHealthBarPos4 = gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
						originalBuffDisplayPos4 = gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
					}
				}
			}
		}
		
		// Shrink values: 0.8 for cursor text, weapon selection, health bar, status and buff
		// displays, and 0.9 for the health-bar faces.
		if (gc.fourPlayerMode && gc.splitScreen && !gc.menuGUI.titleScreen) {
			Vector3 newScale = new Vector3(0.8f, 0.8f, 1);
			Vector3 newScaleFace = new Vector3(0.9f, 0.9f, 1);
					
			gc.minimap.SetMinimapPosition();
			
			gc.playerAgent.mainGUI.invInterface.cursorTextHolder.localScale = newScale;
			gc.playerAgent2.mainGUI.invInterface.cursorTextHolder.localScale = newScale;
			gc.playerAgent3.mainGUI.invInterface.cursorTextHolder.localScale = newScale;
			
			gc.playerAgent.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent2.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent3.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = newScale;
			
			gc.playerAgent.healthBar.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent2.healthBar.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent3.healthBar.GetComponent<RectTransform>().localScale = newScale;
			
			// Health-bar shifts are relative to the current position: left-column players (1 and
			// 3) move 70 units left and right-column players (2 and 4) move 120 right. A bar at x
			// 100 ends at 30 for player 1 and at 220 for player 2.
			Vector3 curHealthBarPos = gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(curHealthBarPos.x-70, curHealthBarPos.y, curHealthBarPos.z);
			
			curHealthBarPos = gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
			gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(curHealthBarPos.x+120, curHealthBarPos.y, curHealthBarPos.z);
			
			curHealthBarPos = gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
			gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(curHealthBarPos.x-70, curHealthBarPos.y, curHealthBarPos.z);
			
			gc.playerAgent.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent2.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent3.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = newScale;
			
			gc.playerAgent.statusEffects.myStatusEffectDisplay.SetupPosition();
			gc.playerAgent2.statusEffects.myStatusEffectDisplay.SetupPosition();
			gc.playerAgent3.statusEffects.myStatusEffectDisplay.SetupPosition();
			
			gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localScale = newScale;
			gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localScale = newScale;
			
			// Buff displays are placed absolutely per quadrant: left column at x -260, right
			// column at x 640, top row at y 100, bottom row at y -760.
			gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(-260, 100, 0);
			gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(640, 100, 0);
			gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(-260, -760, 0);
			
			gc.playerAgent.healthBar.face.GetComponent<RectTransform>().localScale = newScaleFace;
			gc.playerAgent2.healthBar.face.GetComponent<RectTransform>().localScale = newScaleFace;
			gc.playerAgent3.healthBar.face.GetComponent<RectTransform>().localScale = newScaleFace;
			
			gc.playerAgent.healthBar.face.GetComponent<Canvas>().enabled = false;
			gc.playerAgent2.healthBar.face.GetComponent<Canvas>().enabled = false;
			gc.playerAgent3.healthBar.face.GetComponent<Canvas>().enabled = false;
			
			if (!gc.sessionDataBig.threePlayer) {
				gc.playerAgent4.mainGUI.invInterface.cursorTextHolder.localScale = newScale;
				
				gc.playerAgent4.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = newScale;
				
				gc.playerAgent4.healthBar.GetComponent<RectTransform>().localScale = newScale;
				
				curHealthBarPos = gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
				gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(curHealthBarPos.x+120, curHealthBarPos.y, curHealthBarPos.z);
				
				gc.playerAgent4.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = newScale;
				
				gc.playerAgent4.statusEffects.myStatusEffectDisplay.SetupPosition();
				
				gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localScale = newScale;
				
				gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(640, -760, 0);
				
				gc.playerAgent4.healthBar.face.GetComponent<RectTransform>().localScale = newScaleFace;
				
				gc.playerAgent4.healthBar.face.GetComponent<Canvas>().enabled = false;
			}
		} else {
			// The minimap is repositioned in both layouts, before the per-player HUD values.
			gc.minimap.SetMinimapPosition();
			
			gc.playerAgent.mainGUI.invInterface.cursorTextHolder.localScale = new Vector3(1, 1, 1);
			
			gc.playerAgent.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			
			gc.playerAgent.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
			
			Vector3 curHealthBarPos = gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(originalHealthBarPos1.x, originalHealthBarPos1.y, originalHealthBarPos1.z);
			
			gc.playerAgent.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			
			gc.playerAgent.statusEffects.myStatusEffectDisplay.SetupPosition();
			
			gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			
			gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = originalBuffDisplayPos1;
			
			gc.playerAgent.healthBar.face.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			
			gc.playerAgent.healthBar.face.GetComponent<Canvas>().enabled = true;
			
			if (gc.coopMode || gc.fourPlayerMode) {
				gc.playerAgent2.mainGUI.invInterface.cursorTextHolder.localScale = new Vector3(1, 1, 1);
				
				gc.playerAgent2.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				
				gc.playerAgent2.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
				
				curHealthBarPos = gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
				gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(originalHealthBarPos2.x, originalHealthBarPos2.y, originalHealthBarPos2.z);
				
				gc.playerAgent2.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				
				gc.playerAgent2.statusEffects.myStatusEffectDisplay.SetupPosition();
				
				gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				
				gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = originalBuffDisplayPos2;
				
				gc.playerAgent2.healthBar.face.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				
				gc.playerAgent2.healthBar.face.GetComponent<Canvas>().enabled = true;
				
				if (gc.fourPlayerMode) {
					gc.playerAgent3.mainGUI.invInterface.cursorTextHolder.localScale = new Vector3(1, 1, 1);
					
					gc.playerAgent3.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
					
					gc.playerAgent3.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
					
					curHealthBarPos = gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
					gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(originalHealthBarPos3.x, originalHealthBarPos3.y, originalHealthBarPos3.z);
					
					gc.playerAgent3.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
					
					gc.playerAgent3.statusEffects.myStatusEffectDisplay.SetupPosition();
					
					gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
					
					gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = originalBuffDisplayPos3;
					
					gc.playerAgent3.healthBar.face.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
					
					gc.playerAgent3.healthBar.face.GetComponent<Canvas>().enabled = true;
					
					if (!gc.sessionDataBig.threePlayer) {
						gc.playerAgent4.mainGUI.invInterface.cursorTextHolder.localScale = new Vector3(1, 1, 1);
						
						gc.playerAgent4.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						
						gc.playerAgent4.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
						
						curHealthBarPos = gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
						gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(originalHealthBarPos4.x, originalHealthBarPos4.y, originalHealthBarPos4.z);
						
						gc.playerAgent4.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						
						gc.playerAgent4.statusEffects.myStatusEffectDisplay.SetupPosition();
						
						gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						
						gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = originalBuffDisplayPos4;
						
						gc.playerAgent4.healthBar.face.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						
						gc.playerAgent4.healthBar.face.GetComponent<Canvas>().enabled = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the layer change as a coroutine on whichever camera is active: S1 in split view,
	/// otherwise the shared camera. Unity does not run coroutines on an inactive GameObject, and
	/// Update toggles camera activity just before calling this.
	/// </summary>
	public void ChangeLayers (bool doChangeInterfaceSizes) {
		// Returns quietly if Awake has not yet cached the controller.
		if (gc == null) {
			return;
		}
		
		if (gc.splitScreen) {
			gc.cameraScriptS1.StartCoroutine(gc.cameraScriptS1.ChangeLayers2(doChangeInterfaceSizes));
		} else {
			gc.cameraScript.StartCoroutine(gc.cameraScript.ChangeLayers2(doChangeInterfaceSizes));
		}
	}
	
	/// <summary>
	/// Waits frame by frame until the level finishes loading, then puts players 1 to 4's
	/// world-space GUI (including inactive children) on layers 14 to 17 in split view, or back on
	/// Unity's UI layer 5 otherwise. Outside co-op and four-player mode it skips straight to the
	/// HUD resize, without waiting.
	/// </summary>
	IEnumerator ChangeLayers2 (bool doChangeInterfaceSizes) {
		if (gc.coopMode || gc.fourPlayerMode) {
			while (!gc.loadComplete) {
				yield return null;
			}
			
			// All four world-space GUI roots are relayered here even in co-op, while the aim
			// sprites below are only set for players present in the mode.
			if (gc.splitScreen) {
				RectTransform[] childrenIn = gc.worldSpaceGUIP1Tr.GetComponentsInChildren<RectTransform>(true);
				for (int i = 0; i < childrenIn.Length; i++) {
					RectTransform child = childrenIn[i];
					child.gameObject.layer = 14;
				}
				
				childrenIn = gc.worldSpaceGUIP2Tr.GetComponentsInChildren<RectTransform>(true);
				for (int i = 0; i < childrenIn.Length; i++) {
					RectTransform child = childrenIn[i];
					child.gameObject.layer = 15;
				}
				
				childrenIn = gc.worldSpaceGUIP3Tr.GetComponentsInChildren<RectTransform>(true);
				for (int i = 0; i < childrenIn.Length; i++) {
					RectTransform child = childrenIn[i];
					child.gameObject.layer = 16;
				}
				
				childrenIn = gc.worldSpaceGUIP4Tr.GetComponentsInChildren<RectTransform>(true);
				for (int i = 0; i < childrenIn.Length; i++) {
					RectTransform child = childrenIn[i];
					child.gameObject.layer = 17;
				}
				
				// Aim and throw-target sprites get the same per-player layer as that player's
				// world-space GUI.
				gc.playerAgent.targetImage.spr.gameObject.layer = 14;
				gc.playerAgent.targetImageThrow.spr.gameObject.layer = 14;
				gc.playerAgent2.targetImage.spr.gameObject.layer = 15;
				gc.playerAgent2.targetImageThrow.spr.gameObject.layer = 15;
				
				if (gc.fourPlayerMode) {
					gc.playerAgent3.targetImage.spr.gameObject.layer = 16;
					gc.playerAgent3.targetImageThrow.spr.gameObject.layer = 16;
					
					if (!gc.sessionDataBig.threePlayer) {
						gc.playerAgent4.targetImage.spr.gameObject.layer = 17;
						gc.playerAgent4.targetImageThrow.spr.gameObject.layer = 17;
					}
				}
			} else {
				// Shared view after a merge: everything returns to layer 5.
				ChangeLayersBack();
			}
		}
		
		if (doChangeInterfaceSizes) {
			gc.cameraScript.ChangeInterfaceSizes();
		}
	}
	
	/// <summary>
	/// Puts all four world-space GUI hierarchies, including inactive children, and the aim sprite
	/// of each player present in the mode back on layer 5.
	/// </summary>
	public void ChangeLayersBack () {
		RectTransform[] childrenIn = gc.worldSpaceGUIP1Tr.GetComponentsInChildren<RectTransform>(true);
		for (int i = 0; i < childrenIn.Length; i++) {
			RectTransform child = childrenIn[i];
			child.gameObject.layer = 5;
		}
		
		childrenIn = gc.worldSpaceGUIP2Tr.GetComponentsInChildren<RectTransform>(true);
		for (int i = 0; i < childrenIn.Length; i++) {
			RectTransform child = childrenIn[i];
			child.gameObject.layer = 5;
		}
		
		childrenIn = gc.worldSpaceGUIP3Tr.GetComponentsInChildren<RectTransform>(true);
		for (int i = 0; i < childrenIn.Length; i++) {
			RectTransform child = childrenIn[i];
			child.gameObject.layer = 5;
		}
		
		childrenIn = gc.worldSpaceGUIP4Tr.GetComponentsInChildren<RectTransform>(true);
		for (int i = 0; i < childrenIn.Length; i++) {
			RectTransform child = childrenIn[i];
			child.gameObject.layer = 5;
		}
		
		gc.playerAgent.targetImage.spr.gameObject.layer = 5;
		if (gc.coopMode || gc.fourPlayerMode) {
			gc.playerAgent2.targetImage.spr.gameObject.layer = 5;
		}
		
		if (gc.fourPlayerMode) {
			gc.playerAgent3.targetImage.spr.gameObject.layer = 5;
			
			if (!gc.sessionDataBig.threePlayer) {
				gc.playerAgent4.targetImage.spr.gameObject.layer = 5;
			}
		}
	}
	bool realStarted;
	void Start () {
	}
	
	/// <summary>
	/// Second setup stage. It needs bumpHelper from RealAwake, caches go and tr, which ScreenShake
	/// and Update use, and finds the shared and split cameras as child 0 of each sibling container
	/// under the grandparent.
	/// </summary>
	public void RealStart () {
		realStarted = true;
		go = gameObject;
		tr = transform;
		
		bumpHelperMovement = bumpHelper.GetComponent<Movement>();
		
		otherObject = gc.playerAgent.gameObject;
		
		cameraScript = transform.parent.transform.parent.transform.Find("CameraContainer").transform.GetChild(0).GetComponent<CameraScript>();
		if (gc.coopMode || gc.fourPlayerMode) {
			cameraScriptS1 = transform.parent.transform.parent.transform.Find("CameraContainerS1").transform.GetChild(0).GetComponent<CameraScript>();
			cameraScriptS2 = transform.parent.transform.parent.transform.Find("CameraContainerS2").transform.GetChild(0).GetComponent<CameraScript>();
			cameraScriptS3 = transform.parent.transform.parent.transform.Find("CameraContainerS3").transform.GetChild(0).GetComponent<CameraScript>();
			cameraScriptS4 = transform.parent.transform.parent.transform.Find("CameraContainerS4").transform.GetChild(0).GetComponent<CameraScript>();
		}
	}
	
	/// <summary>
	/// A new shake starts only if less than 0.2 of the current one remains or the new one is longer
	/// than 0.3, so a short shake cannot cut off a strong one. With 0.5 remaining, a 0.25 request
	/// is ignored, while a 0.4 request starts and supersedes the old shake through shakeNum.
	/// </summary>
	public void StartScreenShake (float time, float offset) {
		if (shakeTime < 0.2 || time > 0.3) {
			StartCoroutine(ScreenShake(time, offset));
		}
	}
	
	/// <summary>
	/// "Full" and "Med" lighting enable the Light2D system and call LoopAmbientLight(1). Any other
	/// value disables it and sets scene ambient light to white.
	/// </summary>
	public void SetLighting () {
		if (gc.lightingType == "Full" || gc.lightingType == "Med") {
			lightingSystem.enabled = true;
			lightingSystem.LoopAmbientLight(1);
		} else {
			lightingSystem.enabled = false;
			RenderSettings.ambientLight = Color.white;
		}
	}
	
	/// <summary>
	/// shakeTime is the remaining shake time and is shared by all shake coroutines. cameraZPos is
	/// the fixed camera depth set in Awake.
	/// </summary>
	public float shakeTime;
	public float cameraZPos;
	
	/// <summary>
	/// Each unpaused frame picks a random angle and uses shakeHelper to turn it into a unit vector:
	/// reset to the origin, rotate, move 1 unit along its own up. The camera's local position
	/// becomes that vector times offset * shakeTime * 0.01, so the amplitude falls linearly as
	/// shakeTime drains. Offset 20 with 0.5 remaining moves the camera 0.1 units.
	/// </summary>
	IEnumerator ScreenShake (float time, float offset) {
		if (!gc.screenShakeDisabled) {
			if (gc.loadComplete) {
				shakeTime = time;
				
				// The halved setting scales both duration and strength by 0.7.
				if (gc.screenShakeHalved) {
					shakeTime = shakeTime * 0.7f;
					offset *= 0.7f;
				}
				// Claims a new generation; the loop exits as soon as a later shake increments
				// shakeNum.
				shakeNum++;
				int myShakeNum = shakeNum;
				while (shakeTime > 0 && shakeNum == myShakeNum) {
					// Paused frames skip both movement and drain, so the shake freezes. This also
					// avoids dividing by a zero timeScale below.
					if (Time.timeScale != 0) {
						shakeHelper.localPosition = Vector2.zero;
						shakeHelper.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
						shakeHelper.Translate(Vector2.up * 1, Space.Self);
						tr.localPosition = shakeHelper.localPosition * offset * shakeTime * 0.01f;
						// The world z is forced back to cameraZPos after the local offset, so
						// shaking never changes the camera's depth.
						Vector3 newPos = new Vector3(tr.position.x, tr.position.y, cameraZPos);
						tr.position = newPos;
						// Dividing the scaled deltaTime by timeScale drains in real time during
						// slow motion. At timeScale 0.5 a deltaTime of 0.008 drains 0.016.
						shakeTime -= Time.deltaTime*decreaseFactor*(1f/Time.timeScale);
					}
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// Records a bump for Update to apply; it does nothing when screen shake is disabled.
	/// bumpTimeTotal is in 60 fps frames and is converted to seconds, so 12 becomes 0.2. The halved
	/// setting truncates the integer offset, for example 5 becomes 3.
	/// </summary>
	public void StartScreenBump (float bumpTimeTotal, int bumpOffset, Agent myAgent) {
		if (!gc.screenShakeDisabled) {
			bumping = true;
			bumpAgent = myAgent;
			
			if (gc.screenShakeHalved) {
				bumpOffset = (int)((float)bumpOffset * 0.7f);
				bumpTimeTotal *= 0.7f;
			}
			
			bumpTime = bumpTimeTotal/60;
			bumpAmount = bumpOffset;
		}
	}
	/// <summary>
	/// Bump state written by StartScreenBump and consumed by Update, which applies the bump on its
	/// next frame and then clears bumping.
	/// </summary>
	float bumpTime;
	bool bumping;
	int bumpAmount;
	Agent bumpAgent;
	
	IEnumerator ScreenBump (int bumpTime, int bumpOffset, int angle) {
		bumpAmount = bumpOffset;
		
		yield return new WaitForSeconds(0.0001f);

		yield return new WaitForSeconds(((float)bumpTime)/60f);
	}
	
	/// <summary>
	/// Per-frame gamepad aiming for one agent, called from Update. It first picks the target
	/// sprite: a held thrown item's sprite, the selection cursor (with a search for the nearest
	/// eligible agent, object or item), or the player's normal crosshair. It then reads the right
	/// stick through a dead zone and positions the target, the follow points and the target image.
	/// Finally it sets the image's visibility, the throw-arc marker, and the targetHome flags.
	/// </summary>
	public void Targeter (Agent myAgent) {
		// Scale is reset on every call; it is only enlarged to 2x below, while highlighting a
		// target object or item.
		myAgent.targetImage.tr.localScale = new Vector3(1, 1, 1);
		// Keyboard and other controller types get no handling here.
		if (myAgent.controllerType == "Gamepad") {
			if (myAgent.mainGUI.invInterface.thrownItem != null) {
				int spriteID = myAgent.targetImage.spr.GetSpriteIdByName(myAgent.mainGUI.invInterface.thrownItem.spriteName);
				myAgent.targetImage.spr.SetSprite(spriteID);
				myAgent.target.targetOffset = 1f;
			} else if (myAgent.mainGUI.showingTarget) {
				if (!myAgent.mainGUI.invInterface.cursorHighlight) {
					int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("Target2");
					myAgent.targetImage.spr.SetSprite(spriteID);
					myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorRed;
				} else {
					int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("TargetHighlight");
					myAgent.targetImage.spr.SetSprite(spriteID);
					myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorGreen;
				}
				
				myAgent.target.targetOffset = 1f;
				
				// targetObject takes precedence over targetItem; with neither set, no candidate
				// passes the filter and nothing is selected.
				bool objectSelecting = false;
				bool itemSelecting = false;
				if (myAgent.mainGUI.targetObject != null) {
					objectSelecting = true;
					if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects) {
						myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1f);
					}
				} else if (myAgent.mainGUI.targetItem != null) {
					itemSelecting = true;
					if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects) {
						myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1f);
					}
				}
				
				// The distance limit carries across the agent, object and item lists, so each
				// list's break only ends that list. A later list can still replace the choice if
				// it is closer: an agent at 0.5 is chosen, then an object at 0.3 replaces it.
				float agentDist = 100000;
				
				for (int i = 0; i < gc.agentList.Count; i++) {
					Agent hitAgent = gc.agentList[i];
					
					bool fitRequirement = false;
					
					if (objectSelecting) {
						if (myAgent.mainGUI.targetObject.TargetObject(hitAgent, "")) {
							fitRequirement = true;
						}
					} else {
						if (itemSelecting) {
							if (myAgent.mainGUI.targetItem.TargetObject(hitAgent, "")) {
								fitRequirement = true;
							}
						}
					}
					
					if (myAgent.targetImage == null) {
						fitRequirement = false;
					}
					if (hitAgent == null) {
						fitRequirement = false;
					}
					
					if (fitRequirement) {
						float curDist = Vector2.Distance(myAgent.targetImage.tr.position, hitAgent.tr.position);
						
						// A candidate counts only within 0.64 units of the target image. Eligible
						// candidates that fail this test have their highlight turned off for this
						// player.
						if (curDist < 0.64f && curDist < agentDist) {
							myAgent.target.playfieldObject = hitAgent;
							agentDist = curDist;
							break;
						} else {
							// Agents flagged objectAgent keep their highlight, since they skip the
							// reset.
							if (!hitAgent.objectAgent) {
								hitAgent.objectSprite.SetHighlight("Off", myAgent);
							}
						}
					}
				}
				
				for (int i = 0; i < gc.objectRealList.Count; i++) {
					ObjectReal hitObject = gc.objectRealList[i];
					
					bool fitRequirement = false;
					
					if (objectSelecting) {
						if (myAgent.mainGUI.targetObject.TargetObject(hitObject, "")) {
							fitRequirement = true;
						}
					} else {
						if (itemSelecting) {
							if (myAgent.mainGUI.targetItem.TargetObject(hitObject, "")) {
								fitRequirement = true;
							}
						}
					}
					
					if (myAgent.targetImage == null) {
						fitRequirement = false;
					}
					if (hitObject == null) {
						fitRequirement = false;
					}
					
					if (fitRequirement) {
						float curDist = Vector2.Distance(myAgent.targetImage.tr.position, hitObject.tr.position);
						
						if (curDist < 0.64f && curDist < agentDist) {
							myAgent.target.playfieldObject = hitObject;
							agentDist = curDist;
							break;
						} else {
							if (hitObject.objectSprite != null) {
								hitObject.objectSprite.SetHighlight("Off", myAgent);
							}
						}
					}
				}
				
				for (int i = 0; i < gc.itemList.Count; i++) {
					Item hitItem = gc.itemList[i];
					
					bool fitRequirement = false;
					
					if (objectSelecting) {
						if (myAgent.mainGUI.targetObject.TargetObject(hitItem, "")) {
							fitRequirement = true;
						}
					} else {
						if (itemSelecting) {
							if (myAgent.mainGUI.targetItem.TargetObject(hitItem, "")) {
								fitRequirement = true;
							}
						}
					}
					
					if (myAgent.targetImage == null) {
						fitRequirement = false;
					}
					if (hitItem == null) {
						fitRequirement = false;
					}
					
					if (fitRequirement) {
						float curDist = Vector2.Distance(myAgent.targetImage.tr.position, hitItem.tr.position);
						
						if (curDist < 0.64f && curDist < agentDist) {
							myAgent.target.playfieldObject = hitItem;
							agentDist = curDist;
							break;
						} else {
							hitItem.objectSprite.SetHighlight("Off", myAgent);
						}
					}
				}
			} else {
				// Plain aiming: a per-player crosshair in co-op or four-player mode, or the
				// generic one otherwise, with no forward offset.
				if (gc.coopMode || gc.fourPlayerMode) {
					if (myAgent.isPlayer == 1) {
						int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("TargetP1");
						myAgent.targetImage.spr.SetSprite(spriteID);
					} else if (myAgent.isPlayer == 2) {
						int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("TargetP2");
						myAgent.targetImage.spr.SetSprite(spriteID);
					} else if (myAgent.isPlayer == 3) {
						int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("TargetP3");
						myAgent.targetImage.spr.SetSprite(spriteID);
					} else if (myAgent.isPlayer == 4) {
						int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("TargetP4");
						myAgent.targetImage.spr.SetSprite(spriteID);
					}
				} else {
					int spriteID = myAgent.targetImage.spr.GetSpriteIdByName("Target");
					myAgent.targetImage.spr.SetSprite(spriteID);
				}
				
				myAgent.target.targetOffset = 0;
			}
			
			// A selection from the search survives only while the highlight sprite is showing; any
			// other sprite clears the selected object.
			if (myAgent.targetImage.spr.CurrentSprite.name != "TargetHighlight") {
				myAgent.target.playfieldObject = null;
			}
			
			// The helper is snapped to the agent and then pushed up to 2 units in the raw stick
			// direction. Update's later branches can still overwrite this position.
			cameraHelperMovement.SetPositionToObject(myAgent.gameObject);
			
			// Rewired players are indexed from 0, so isPlayer must be 1 to 4.
			float aimX = gc.playerControl.rewiredPlayer[myAgent.isPlayer-1].GetAxis("AimXJ");
			float aimY = gc.playerControl.rewiredPlayer[myAgent.isPlayer-1].GetAxis("AimYJ");
			
			Vector3 before = cameraHelper.transform.position;
			cameraHelper.transform.position = new Vector3(before.x + aimX * 2, before.y + aimY * 2, cameraZPos);
			
			Vector2 stickPos = new Vector2(aimX, aimY);
			followTarget = true;
			
			// Dead zone with rescaling, so output starts at 0 just past the edge and reaches 1 at
			// full tilt. A raw magnitude of 0.595 gives (0.595 - 0.19) / 0.81 = 0.5.
			float deadZone = 0.19f;
			
			float magnitude = stickPos.magnitude;
			
			if (gc.mainGUI.openedQuestSheet) {
				magnitude = 0;
			}
			
			// An open quest sheet forces magnitude to 0, which disables every aiming branch below.
			// cantPressButtons only zeroes the stick vector, while magnitude keeps its value.
			if (magnitude < deadZone || gc.playerControl.cantPressButtons) {
				stickPos = Vector2.zero;
			} else {
				stickPos = stickPos.normalized*((magnitude - deadZone)/(1f - deadZone));
			}
			
			// Atan2(x, y) measures the angle clockwise from +y; negating it suits Unity's
			// counterclockwise z rotation, so the target's up points along the stick. A stick at
			// (1, 0) gives π/2 and a rotation of -90 degrees, facing +x.
			float rad = Mathf.Atan2(stickPos.x, stickPos.y);
			
			Vector3 agentPos = myAgent.tr.position;
			float z = myAgent.target.tr.position.z;
			
			// Outside cursor mode the target is recentred on the agent every frame and pushed
			// forward again below, so its distance never accumulates.
			if (!myAgent.mainGUI.showingTarget) {
				myAgent.target.tr.position = new Vector3(agentPos.x, agentPos.y, z);
			}
			
			targetHelperItemPos = new Vector3(agentPos.x, agentPos.y, z);
			
			if (magnitude >= deadZone) {
				myAgent.target.tr.rotation = Quaternion.Euler(0, 0, -rad*Mathf.Rad2Deg);
			}
			
			if (magnitude >= deadZone) {
				myAgent.target.magnitude = magnitude;
			} else {
				myAgent.target.magnitude = 0;
			}
			
			Vector3 newPos = myAgent.target.tr.position;
			
			// Cursor mode moves the target freely at stick / 4.5 units per 1/60 s of real time,
			// clamped to 12 units in x and 9.5 in y around the agent. At full tilt and 60 fps it
			// moves about 0.22 units per frame.
			if (myAgent.mainGUI.showingTarget) {
				Vector3 oldPos = myAgent.target.tr.localPosition;
				
				// The camera follow point sits between agent and cursor: it keeps 30% of the x
				// offset and 42% of the y offset (55% and 34% in split view). A cursor 10 units
				// right of the agent gives a follow point 3 units right.
				float newPosX = (newPos.x - agentPos.x) * 0.7f;
				float newPosY = (newPos.y - agentPos.y) * 0.58f;
				
				if (gc.splitScreen) {
					newPosX = (newPos.x - agentPos.x) * 0.45f;
					newPosY = (newPos.y - agentPos.y) * 0.66f;
				}
				
				targetHelperItemPos = new Vector3(newPos.x - newPosX, newPos.y - newPosY, newPos.z);
				
				// deltaTime is 0 when paused, so the 1 / timeScale correction is only applied when
				// it cannot divide by zero.
				float frameTime = Time.deltaTime;
				if (frameTime != 0) {
					frameTime *= 1f / Time.timeScale;
				}
				
				float targetX = oldPos.x + stickPos.x / 4.5f * frameTime * 60f;
				float targetY = oldPos.y + stickPos.y / 4.5f * frameTime * 60f;
				float maxOffsetX = 12f;
				float maxOffsetY = 9.5f;
				
				if (targetX > agentPos.x + maxOffsetX) {
					targetX = agentPos.x + maxOffsetX;
				} else if (targetX < agentPos.x - maxOffsetX) {
					targetX = agentPos.x - maxOffsetX;
				}
				
				if (targetY > agentPos.y + maxOffsetY) {
					targetY = agentPos.y + maxOffsetY;
				} else if (targetY < agentPos.y - maxOffsetY) {
					targetY = agentPos.y - maxOffsetY;
				}
				
				myAgent.target.tr.position = new Vector3(targetX, targetY, newPos.z);
				
				justTargetedWithGamepad = true;
			}
			
			// Re-read because cursor mode may just have moved the target.
			newPos = myAgent.target.tr.position;
			
			bool doMove = false;
			float moveDist = 0;
			
			// With the stick active outside cursor mode, thrown weapons and held items project
			// twice from the agent. The item preview goes toward offset + magnitude * 4 and is
			// stored in targetHelperItemPos. The real target, recentred, goes toward offset +
			// magnitude * throwDistance. Other weapons only project the target toward offset +
			// magnitude * 4. Each projection eases from last frame's distance by 0.2.
			if (magnitude >= deadZone) {
				if (!myAgent.mainGUI.showingTarget) {
					if (myAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || myAgent.mainGUI.invInterface.thrownItem != null) {
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + magnitude*4, 0.2f));
						targetHelperItemPos = myAgent.target.tr.position;
						
						myAgent.target.tr.position = new Vector3(agentPos.x, agentPos.y, newPos.z);
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude*myAgent.inventory.equippedWeapon.throwDistance, 0.2f));
						
						moveDist = magnitude*myAgent.inventory.equippedWeapon.throwDistance;
						doMove = true;
					} else {
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude*4, 0.2f));
					}
				}
			} else {
				// Stick released: the projection eases back much more slowly, at 0.01. For
				// non-thrown weapons, the first such frame after gamepad cursor targeting reverts
				// the target and hides the cursor text instead.
				if (!myAgent.mainGUI.showingTarget) {
					if (myAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || myAgent.mainGUI.invInterface.thrownItem != null) {
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + magnitude*4, 0.01f));
						targetHelperItemPos = myAgent.target.tr.position;
					} else {
						if (justTargetedWithGamepad) {
							justTargetedWithGamepad = false;
							RevertTarget(myAgent);
							myAgent.mainGUI.invInterface.HideCursorText();
						} else {
							myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude*4, 0.01f));
						}
					}
				}
			}
			
			newPos = myAgent.target.tr.position;
			
			// Stored so that the next frame's eased projections start from where the target and
			// preview actually ended.
			myAgent.target.curTargetDistance = Vector2.Distance(agentPos, newPos);
			myAgent.target.curTargetDistanceItem = Vector2.Distance(agentPos, targetHelperItemPos);
			// While aiming or showing the cursor, the image is fully opaque and the player's
			// target counts as away from home. These updates are skipped while mainTimeScale is 0.
			if (magnitude >= deadZone || myAgent.mainGUI.showingTarget) {
				if (gc.mainTimeScale != 0) {
					myAgent.targetImage.alphaVal = 255;
					myAgent.targetImage.spr.color = Color.white;
					if (myAgent.isPlayer == 1) {
						targetHome1 = false;
					} else if (myAgent.isPlayer == 2) {
						targetHome2 = false;
					} else if (gc.fourPlayerMode) {
						if (myAgent.isPlayer == 3) {
							targetHome3 = false;
						} else if (myAgent.isPlayer == 4) {
							targetHome4 = false;
						}
					}
				}
			} else {
				if (gc.mainTimeScale != 0) {
					bool setTargetHome = false;
					if (myAgent.isPlayer == 1) {
						if (!targetHome1) {
							setTargetHome = true;
						}
					} else if (myAgent.isPlayer == 2) {
						if (!targetHome2) {
							setTargetHome = true;
						}
					} else if (myAgent.isPlayer == 3) {
						if (!targetHome3) {
							setTargetHome = true;
						}
					} else if (myAgent.isPlayer == 4) {
						if (!targetHome4) {
							setTargetHome = true;
						}
					}
					
					// After release, a target not yet home, or a held thrown item, fades with
					// distance: alpha = (distance + 0.8) * 100, clamped to 0 to 255, so 1.2 units
					// gives 200. Otherwise the image is hidden at once.
					if (setTargetHome || myAgent.mainGUI.invInterface.thrownItem != null) {
						myAgent.targetImage.alphaVal = Mathf.Clamp((int)((Vector2.Distance(agentPos, newPos) + 0.8f) * 100), 0, 255);
						myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
					} else {
						myAgent.targetImage.alphaVal = 0;
						myAgent.targetImage.spr.color = new Color32(255, 255, 255, 0);
					}
				}
			}
			
			// The target counts as home again once its image is within 1 unit of the agent.
			if (Vector2.Distance(agentPos, myAgent.targetImage.tr.position) < 1f) {
				if (Vector2.Distance(agentPos, myAgent.targetImage.tr.position) < 1f) {
					if (myAgent.isPlayer == 1) {
						targetHome1 = true;
					} else if (myAgent.isPlayer == 2) {
						targetHome2 = true;
					} else if (myAgent.isPlayer == 3) {
						targetHome3 = true;
					} else if (myAgent.isPlayer == 4) {
						targetHome4 = true;
					}
				}
			}
			
			// A melee weapon, with no thrown item and no cursor, places the image halfway between
			// agent and target, closer to where a swing lands.
			float weaponTargetDistX = newPos.x;
			float weaponTargetDistY = newPos.y;
			
			if (myAgent.inventory.equippedWeapon.itemType == "WeaponMelee" && myAgent.mainGUI.invInterface.thrownItem == null && !myAgent.mainGUI.showingTarget) {
				weaponTargetDistX = (newPos.x + agentPos.x)/2;
				weaponTargetDistY = (newPos.y + agentPos.y)/2;
			}
			
			// The image eases toward the aim point, or back to the agent when idle, at depth -8,
			// using 0.35 per 1/60 s of real time. The whole block is skipped while timeScale is 0,
			// which avoids dividing by zero.
			if (Time.timeScale > 0) {
				if (magnitude > deadZone || myAgent.mainGUI.showingTarget || myAgent.mainGUI.invInterface.thrownItem != null) {
					myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(weaponTargetDistX, weaponTargetDistY, -8), 0.35f*Time.deltaTime*60*(1f/Time.timeScale));
				} else {
					myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(agentPos.x, agentPos.y, -8), 0.35f*Time.deltaTime*60*(1f/Time.timeScale));
				}
				
				// For thrown, held or projectile weapons, the throw marker sits midway between
				// agent and target. It is hidden while the player's target is home or the cursor
				// is shown.
				if (myAgent.inventory.equippedWeapon.itemType == "WeaponThrown" || myAgent.mainGUI.invInterface.thrownItem != null || myAgent.inventory.equippedWeapon.itemType == "WeaponProjectile") {
					if (!myAgent.mainGUI.showingTarget) {
						myAgent.targetImageThrow.tr.position = (agentPos + newPos)/2;
						if ((myAgent.isPlayer == 1 && targetHome1) || (myAgent.isPlayer == 2 && targetHome2) || (myAgent.isPlayer == 3 && targetHome3) || (myAgent.isPlayer == 4 && targetHome4)) {
							myAgent.targetImageThrow.meshRenderer.enabled = false;
						} else {
							myAgent.targetImageThrow.meshRenderer.enabled = true;
						}
					} else {
						myAgent.targetImageThrow.meshRenderer.enabled = false;
					}
				} else {
					myAgent.targetImageThrow.meshRenderer.enabled = false;
				}
			}
			
			// Thrown weapons finally re-project the target with the throw distance clamped to 0 to
			// 12. A throwDistance of 15 at full tilt is eased toward offset + 12.
			if (doMove) {
				myAgent.target.tr.position = new Vector3(agentPos.x, agentPos.y, newPos.z);
				myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + Mathf.Clamp(moveDist, 0, 12f), 0.2f));
			}
		}
	}
	
	/// <summary>
	/// Gamepad only: snaps target and image back onto the agent, hides the image and throw marker
	/// and the cursor text, and zeroes curTargetDistance (not curTargetDistanceItem). Clearing
	/// followTarget makes Update follow cameraHelper instead of the aim target until Targeter sets
	/// it again.
	/// </summary>
	public void RevertTarget (Agent myAgent) {
		if (myAgent.controllerType == "Gamepad") {
			myAgent.target.tr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);
			
			myAgent.targetImage.transform.position = new Vector3(myAgent.target.tr.position.x, myAgent.target.tr.position.y, -8);
			
			myAgent.targetImage.alphaVal = 0;
			
			myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
			
			myAgent.target.curTargetDistance = 0;
			
			myAgent.targetImageThrow.meshRenderer.enabled = false;
			
			myAgent.mainGUI.invInterface.HideCursorText();
			
			followTarget = false;
		}
	}
	
	/// <summary>
	/// Closes player 1's quest sheet if it is open. Otherwise it checks players 2 to 4 in turn,
	/// skipping any null agent, so several of them can be closed in one call.
	/// </summary>
	public void HideQuestSheet () {
		if (gc.playerAgent.mainGUI.openedQuestSheet) {
			gc.playerAgent.mainGUI.HideQuestSheet();
		} else {
			if (gc.playerAgent2 != null) {
				if (gc.playerAgent2.mainGUI.openedQuestSheet) {
					gc.playerAgent2.mainGUI.HideQuestSheet();
				}
			}
			if (gc.playerAgent3 != null) {
				if (gc.playerAgent3.mainGUI.openedQuestSheet) {
					gc.playerAgent3.mainGUI.HideQuestSheet();
				}
			}
			if (gc.playerAgent4 != null) {
				if (gc.playerAgent4.mainGUI.openedQuestSheet) {
					gc.playerAgent4.mainGUI.HideQuestSheet();
				}
			}
		}
	}
	
	/// <summary>
	/// Per frame: aim handling, then the choice of look-at point, then split and merge decisions in
	/// multiplayer modes, then the follow lerp, the bump, bounds snapping and zoom, in that order.
	/// </summary>
	void Update () {
		// Does nothing until game events start and this camera has an agent assigned.
		if (!gc.gameEventsStarted) {
			return;
		} else if (playerAgent == null) {
			return;
		}
		
		// Targeter runs for every local gamepad player not in a menu. In split view only the
		// camera assigned to that agent runs it; in shared view the shared camera runs it for
		// everyone. Co-op ghosts are excluded, and dead players are only handled in single player.
		List<Agent> mainPlayerList = gc.playerAgentList;
		for (int i = 0; i < mainPlayerList.Count; i++) {
			Agent curAgent = mainPlayerList[i];
			if (curAgent.localPlayer) {
				// Dead co-op or four-player players that have not finished the level get their
				// target reverted instead.
				if (curAgent.controllerType == "Gamepad" && !gc.mainGUI.menuGUI.onMenu && (!gc.splitScreen || curAgent.agentCamera == this) && (!curAgent.ghost || !gc.coopMode) && (!curAgent.dead || (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode))) {
					Targeter(curAgent);
				} else {
					if (curAgent.dead) {
						if (gc.coopMode || gc.fourPlayerMode) {
							if (!curAgent.finishedLevel) {
								RevertTarget(curAgent);
							}
						}
					}
				}
			}
		}
		
		gc.playerControl.mouseButtonDown(0);
		
		// Set when both co-op players in a streaming world have just teleported; it blocks the
		// disappeared and menu branches so the camera is not pinned to one player.
		bool targetAtPlayer = false;

		if (gc.streamingWorld && gc.coopMode && gc.playerAgent.justTeleported && gc.playerAgent2.justTeleported) {
			targetAtPlayer = true;
		}
		
		// Priority chain for cameraHelper, where the first match wins: cinematic in shared view, a
		// non-local multiplayer agent, a quest sheet this player opened about another agent, far
		// interaction, near interaction, open chest, disappeared, menus or death, and finally
		// normal following.
		if (gc.cinematic && !gc.splitScreen) {
			RevertTarget(playerAgent);
			
			// Cinematics look at the cinematic focus at zoom 0.9; while the credits list is open
			// the view shifts 4.1 units left.
			cameraHelperMovement.transform.position = new Vector3(gc.cinematics.cameraFocus.position.x, gc.cinematics.cameraFocus.position.y, cameraHelperMovement.transform.position.z);
			zoomLevel = 0.9f;

			if (gc.mainGUI.openedCreditsList) {
				cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x-4.1f, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);
			}
		} else if (gc.multiplayerMode && !playerAgent.localPlayer) {
			if (playerAgent == null) {
				gc.exitPoint.SwitchCameraMult(gc.playerAgent);
			}
			
			cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
		} else if (gc.mainGUI.questSheetScript.canvasEnabled && gc.mainGUI.questSheetScript.otherAgent != null && gc.mainGUI.questSheetScript.openedByPlayer == playerAgent) {
			RevertTarget(playerAgent);
			cameraHelperMovement.SetPositionToObject(gc.mainGUI.questSheetScript.otherAgent.gameObject);
		} else {
			// The long repeated condition says this player's state may steer the camera. That
			// holds in single player or with a co-op ghost present, in four-player when
			// CanGiveCamera returns null, in split view, or once someone has finished the level.
			// Interactions also need the quest sheet closed and this side to be server or
			// client-interacting.
			if (playerAgent.interactionHelper.interactionObject != null && playerAgent.interactionHelper.interactingFar && !playerAgent.interactionHelper.interactingCounter && ((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null) && (!gc.mainGUI.questSheetScript.canvasEnabled) && (gc.serverPlayer || playerAgent.interactionHelper.clientInteracting)) {
				RevertTarget(playerAgent);
				
				// The helper sits on the object, is turned using the player as reference, and is
				// moved forward by a quarter of the player-object distance capped at 2. Split
				// cameras use half the distance capped at 4. A 6-unit gap gives 1.5 on the shared
				// camera and 3 on a split camera.
				cameraHelperMovement.SetPositionToObject(playerAgent.interactionHelper.interactionObject);
				
				cameraHelperMovement.RotateToObjectOffsetTr(playerAgent.gameObject);
				
				if (name != "Camera" && gc.splitScreen) {
					cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistance(playerAgent.gameObject, playerAgent.interactionHelper.interactionObject)/2, 0, (float)(cameraMaxDist*2)));
				} else {
					cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistance(playerAgent.gameObject, playerAgent.interactionHelper.interactionObject)/4, 0, (float)cameraMaxDist));
				}
				
				// Split cameras shift 1.5 units left (right for player 2) when object buttons are
				// closed and the player is not operating; an open big image shifts any camera.
				float offsetX = -1.5f;
				float offsetY = 0;
				
				if (playerAgent.isPlayer == 2) {
					offsetX = 1.5f;
				}
				
				if ((name != "Camera" && !playerAgent.worldSpaceGUI.openedObjectButtons && !playerAgent.isOperating) || gc.mainGUI.openedBigImage) {
					cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetX, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
				}
				
				// Split cameras zoom out during far interactions: 0.6 in co-op gives orthographic
				// size 9, and 0.4 in four-player gives about 13.5.
				if (name != "Camera" && gc.splitScreen) {
					if (gc.coopMode) {
						zoomLevel = 0.6f;
					} else if (gc.fourPlayerMode) {
						zoomLevel = 0.40000004f;
					}
				}
			} else if (playerAgent.interactionHelper.interactionObject != null && ((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null) && (!gc.mainGUI.questSheetScript.canvasEnabled) && (gc.serverPlayer || playerAgent.interactionHelper.clientInteracting)) {
				RevertTarget(playerAgent);
				
				cameraHelperMovement.SetPositionToObject(playerAgent.interactionHelper.interactionObject);
				
				float offsetX = -1.5f;
				float offsetY = 0;
				
				if (playerAgent.isPlayer == 2) {
					offsetX = 1.5f;
				}
				
				if ((name != "Camera" && !playerAgent.worldSpaceGUI.openedObjectButtons && !playerAgent.isOperating) || gc.mainGUI.openedBigImage || gc.mainGUI.openedSetSeed) {
					cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetX, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
				} else if (gc.fourPlayerMode && playerAgent.worldSpaceGUI.openedObjectButtons) {
					if (name != "Camera") {
						if (playerAgent.isPlayer == 1 || playerAgent.isPlayer == 3) {
							offsetX = -1.5f;
							offsetY = -1.5f;
						} else {
							offsetX = 1.5f;
							offsetY = -1.5f;
						}
					} else {
						offsetX = 0;
						offsetY = 0;
					}
					
					cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetX, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
				}
			} else if ((playerAgent.worldSpaceGUI.openedChest || playerAgent.worldSpaceGUI.openedNPCChest) && ((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null) && (!gc.mainGUI.questSheetScript.canvasEnabled)) {
				RevertTarget(playerAgent);
				cameraHelperMovement.SetPositionToObject(playerAgent.mainGUI.invInterface.chestDatabase.gameObject);
			} else if (playerAgent.disappeared && !playerAgent.finishedLevel && ((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null) && !targetAtPlayer) {
				RevertTarget(playerAgent);
				cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
			} else if ((playerAgent.mainGUI.openedCharacterSheet || playerAgent.mainGUI.openedInventory || playerAgent.mainGUI.openedBigImage || gc.mainGUI.openedCharacterSelect || playerAgent.mainGUI.openedCharacterCreation || playerAgent.mainGUI.openedScrollingMenu || playerAgent.mainGUI.openedScrollingMenuPersonal || playerAgent.mainGUI.openedSetSeed || playerAgent.dead || playerAgent.FellInHole() || gc.levelEditing) && ((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null) && (!gc.mainGUI.questSheetScript.canvasEnabled) && !targetAtPlayer) {
				RevertTarget(playerAgent);
				cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
				
				float offsetX = -1.5f;
				float offsetY = 0;

				float offsetXB = -4.5f;
				
				if (playerAgent.isPlayer == 1 || playerAgent.isPlayer == 3) {
					if (gc.splitScreen) {
						offsetX = 0;
						offsetXB = 0;
					}
				} else if (playerAgent.isPlayer == 2 || playerAgent.isPlayer == 4) {
					if (gc.splitScreen) {
						offsetX = 0;
						offsetXB = 0;
					} else {
						offsetX = 1.5f;
						offsetXB = 4.5f;
					}
				}
				
				if (gc.levelEditing) {
					offsetX = -1.5f;
				}
				
				if (((!gc.coopMode || gc.ghostPlayer != null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || gc.splitScreen || gc.finishedLevelPlayer != null)) {
					if (playerAgent.mainGUI.openedInventory && playerAgent.controllerType == "Gamepad") {
						cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetX, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
					} else if (playerAgent.mainGUI.openedCharacterSheet) {
						cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetXB, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
					}
				} else if (name != "Camera") {
					cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x+offsetX, cameraHelperMovement.transform.position.y+offsetY, cameraHelperMovement.transform.position.z);
				}
			} else {
				// Normal following for keyboard players: the helper is placed on the player and,
				// unless keyboard camera speed is 0 outside debug mode, pushed toward the mouse by
				// a quarter of the mouse distance capped at 2. In multiplayer with the quest sheet
				// or menu open, the target is reverted and the camera centred instead.
				if (playerAgent.controllerType == "Keyboard") {
					if (!gc.multiplayerMode || (!gc.mainGUI.openedQuestSheet && !gc.menuGUI.onMenu)) {
						cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
						if (gc.sessionDataBig.cameraSpeedKeyboard != 0 || gc.debugMode) {
							cameraHelperMovement.RotateToMouseTr(actualCamera);
							cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistanceMouse(gameObject, actualCamera)/4, 0, (float)cameraMaxDist));
						}
					} else {
						RevertTarget(playerAgent);
						cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
					}
				}
				
				// Doubles the helper's vertical offset from the player, so a helper 1 unit above
				// ends 2 above; this is skipped while this player is in a menu.
				float helperOffsetY = (cameraHelper.transform.position - playerAgent.tr.position).y * 1f;
				if (!playerAgent.mainGUI.menuGUI.onMenu) {
					cameraHelper.transform.position = new Vector3(cameraHelper.transform.position.x, cameraHelper.transform.position.y + helperOffsetY, cameraZPos);
				}
				
				// Split and merge management only runs in co-op or four-player mode and not while
				// paused.
				if (gc.coopMode || gc.fourPlayerMode) {
					if (Time.timeScale > 0) {
						int playerCount = 0;
						
						// Counts players who still need the camera: non-ghost, unfinished players,
						// or every unfinished player in four-player non-arcade mode. With one or
						// fewer, the else branch below returns to full screen.
						for (int i = 0; i < gc.playerAgentList.Count; i++) {
							Agent agentToCheck = gc.playerAgentList[i];
							
							if ((!agentToCheck.ghost && !agentToCheck.finishedLevel) || (gc.fourPlayerMode && !gc.arcadeMode && !agentToCheck.finishedLevel)) {
								playerCount++;
							}
						}
						
						if (playerCount > 1) {
							// Split thresholds (24 x, 13.5 y) are larger than merge thresholds (20
							// x, 11.5 y), so a spread between them, such as 22 in x, keeps the
							// current mode and avoids flicker.
							float closeDistSplitX = 24f;
							float closeDataSplitY = 13.5f;
							
							float farDistSplitX = 20f;
							float farDataSplitY = 11.5f;
							
							float closestDistX = 0;
							float closestDistY = 0;
							
							Vector2 avgPos = Vector2.zero;
							
							if (gc.coopMode) {
								closestDistX = Mathf.Abs(gc.playerAgent.tr.position.x - gc.playerAgent2.tr.position.x);
								closestDistY = Mathf.Abs(gc.playerAgent.tr.position.y - gc.playerAgent2.tr.position.y);
							} else if (gc.fourPlayerMode) {
								// Four-player bounding box over active players. maxPosX/Y collect
								// the smallest coordinates and minPosX/Y the largest ones; avgPos
								// is the box centre and closestDist its extent. Players at x 2, 10
								// and 6 give 2 and 10, a centre of 6 and an extent of 8.
								float maxPosX = 10000;
								float maxPosY = 10000;
								float minPosX = 0;
								float minPosY = 0;
								
								for (int i = 0; i < gc.playerAgentList.Count; i++) {
									Agent curAgent = gc.playerAgentList[i];
									if (!curAgent.ghost && !curAgent.finishedLevel && !curAgent.disappearedArcade) {
										if (curAgent.tr.position.x < maxPosX) {
											maxPosX = curAgent.tr.position.x;
										}
										
										if (curAgent.tr.position.y < maxPosY) {
											maxPosY = curAgent.tr.position.y;
										}
										
										if (curAgent.tr.position.x > minPosX) {
											minPosX = gc.playerAgentList[i].tr.position.x;
										}
										
										if (curAgent.tr.position.y > minPosY) {
											minPosY = curAgent.tr.position.y;
										}
									}
								}
								
								avgPos = new Vector2((minPosX + maxPosX)/2f, (minPosY + maxPosY)/2f);
								
								closestDistX = Mathf.Abs(maxPosX - minPosX);
								closestDistY = Mathf.Abs(maxPosY - minPosY);
							}
							
							// 2 player
							if (!gc.fourPlayerMode && gc.levelType != "HomeBase") {
								// Two-player split: in "FullAndSplit" once the spread exceeds a
								// threshold (unless noCameraSwitch is set), or at once in "Split".
								// It only applies while not yet split, and never during a restart
								// or cinematic.
								if (((closestDistX > closeDistSplitX || closestDistY > closeDataSplitY) && !gc.noCameraSwitch && !gc.splitScreen && gc.splitScreenMode == "FullAndSplit") || (gc.splitScreenMode == "Split" && !gc.splitScreen)) {
									if (!gc.loadLevel.restartingGame && !gc.cinematic) {
										cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;
										
										cameraScript.gameObject.SetActive(false);
										if (gc.playerAgent.controllerType == "Keyboard") {
											// clear mouse input
											cameraScriptS2.gameObject.SetActive(false);
											// Turning S2 off and back on is the mouse-input reset
											// noted above; a gamepad player 1 needs no reset.
											cameraScriptS2.gameObject.SetActive(true);
											
											cameraScriptS1.gameObject.SetActive(true);
										} else {
											cameraScriptS2.gameObject.SetActive(true);
											
											cameraScriptS1.gameObject.SetActive(true);
										}
										
										// Containers and helpers snap straight to their players so
										// the new panes do not lerp in from stale positions.
										cameraScriptS1.containerTr.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, cameraZPos);
										cameraScriptS2.containerTr.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, cameraZPos);
										
										cameraScriptS1.cameraHelper.transform.position = new Vector3(cameraScriptS1.containerTr.position.x, cameraScriptS1.containerTr.position.y, cameraZPos);
										cameraScriptS2.cameraHelper.transform.position = new Vector3(cameraScriptS2.containerTr.position.x, cameraScriptS2.containerTr.position.y, cameraZPos);
												
										gc.playerAgent.agentCamera = cameraScriptS1;
										gc.playerAgent2.agentCamera = cameraScriptS2;
										
										
										dividerImage.enabled = true;
										// gc.splitScreen must change before ChangeLayers, which
										// uses it to choose the now-active S1 as the coroutine
										// host.
										gc.splitScreen = true;
										ChangeLayers(true);
										
										// Lighting systems are cycled off and on so each active
										// camera's LightingSystem goes through a fresh enable.
										if (gc.lightingType == "Full" || gc.lightingType == "Med") {
											cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = false;
											cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;
											cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = true;
											cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = true;
										}
										
										HideQuestSheet();
										
										// Transition effects only run after loading: a brief
										// slowdown through SetSecondaryTimeScale(0.3, 0.55) (not
										// online), a fade, player indicators, minimap and sound.
										// CameraSwitch is only called when neither player is
										// teleporting.
										if (gc.loadComplete) {
											if (!gc.multiplayerMode) {
												gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
											}
											if (gc.streamingWorld) {
												gc.mainGUI.faderP1.GetComponent<Fader>().FadeSplit();
											} else {
												gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
											}
												
											gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(0.6f));
											gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(0.6f));
											
											gc.minimap.SetMinimapPosition();
											
											gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
											
											if (!gc.playerAgent.teleporting && !gc.playerAgent2.teleporting) {
												gc.CameraSwitch();
											}
										}
									}
								}
							}
							
							// 4 player
							if (gc.fourPlayerMode && (gc.levelType != "HomeBase") && gc.splitScreenModeFourPlayer == "Split" && !gc.splitScreen && !gc.loadLevel.restartingGame && !gc.cinematic) {
								// Four-player split has no distance test; in "Split" mode it
								// switches whenever not yet split. Player 4's camera and agent are
								// skipped for three-player sessions, and the blocker covers the
								// empty quadrant.
								cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;
								
								cameraScript.gameObject.SetActive(false);
								
								if (gc.playerAgent.controllerType == "Keyboard") {
									cameraScriptS2.gameObject.SetActive(false);
									cameraScriptS2.gameObject.SetActive(true);
									
									cameraScriptS3.gameObject.SetActive(false);
									cameraScriptS3.gameObject.SetActive(true);
									
									if (!gc.sessionDataBig.threePlayer) {
										cameraScriptS4.gameObject.SetActive(false);
										cameraScriptS4.gameObject.SetActive(true);
									}
									
									cameraScriptS1.gameObject.SetActive(true);
								} else {
									cameraScriptS2.gameObject.SetActive(true);
									
									cameraScriptS1.gameObject.SetActive(true);
									
									cameraScriptS3.gameObject.SetActive(true);
									
									if (!gc.sessionDataBig.threePlayer) {
										cameraScriptS4.gameObject.SetActive(true);
									}
								}
								
								cameraScriptS1.containerTr.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, cameraZPos);
								cameraScriptS2.containerTr.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, cameraZPos);
								cameraScriptS3.containerTr.position = new Vector3(gc.playerAgent3.tr.position.x, gc.playerAgent3.tr.position.y, cameraZPos);
								
								cameraScriptS1.cameraHelper.transform.position = new Vector3(cameraScriptS1.containerTr.position.x, cameraScriptS1.containerTr.position.y, cameraZPos);
								cameraScriptS2.cameraHelper.transform.position = new Vector3(cameraScriptS2.containerTr.position.x, cameraScriptS2.containerTr.position.y, cameraZPos);
								cameraScriptS3.cameraHelper.transform.position = new Vector3(cameraScriptS3.containerTr.position.x, cameraScriptS3.containerTr.position.y, cameraZPos);
								
								if (!gc.sessionDataBig.threePlayer) {
									cameraScriptS4.containerTr.position = new Vector3(gc.playerAgent4.tr.position.x, gc.playerAgent4.tr.position.y, cameraZPos);
									cameraScriptS4.cameraHelper.transform.position = new Vector3(cameraScriptS4.containerTr.position.x, cameraScriptS4.containerTr.position.y, cameraZPos);
								}
								
								gc.playerAgent.agentCamera = cameraScriptS1;
								gc.playerAgent2.agentCamera = cameraScriptS2;
								gc.playerAgent3.agentCamera = cameraScriptS3;
								if (!gc.sessionDataBig.threePlayer) {
									gc.playerAgent4.agentCamera = cameraScriptS4;
								}
								
								dividerImage.enabled = true;
								dividerImage2.enabled = true;
								if (gc.sessionDataBig.threePlayer) {
									player4Blocker.enabled = true;
								}
								
								gc.splitScreen = true;
								ChangeLayers(true);
								
								// All four lighting systems are cycled together, off first and
								// then on.
								if (gc.lightingType == "Full" || gc.lightingType == "Med") {
									cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = false;
									cameraScriptS3.GetComponent<Light2D.LightingSystem>().enabled = false;
									cameraScriptS4.GetComponent<Light2D.LightingSystem>().enabled = false;
									cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;
									cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = true;
									cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = true;
									cameraScriptS3.GetComponent<Light2D.LightingSystem>().enabled = true;
									cameraScriptS4.GetComponent<Light2D.LightingSystem>().enabled = true;
								}
								
								HideQuestSheet();
								
								if (gc.loadComplete) {
									if (!gc.multiplayerMode) {
										gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
									}
									if (gc.streamingWorld) {
										gc.mainGUI.faderP1.GetComponent<Fader>().FadeSplit();
									} else {
										gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
									}
										
									gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(0.6f));
									gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(0.6f));
									gc.playerAgent3.StartCoroutine(gc.playerAgent3.DisplayPlayerIndicator(0.6f));
									if (!gc.sessionDataBig.threePlayer) {
										gc.playerAgent4.StartCoroutine(gc.playerAgent4.DisplayPlayerIndicator(0.6f));
									}
									
									gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
								}
							} else if (gc.coopMode) {
								// In co-op "Full" mode or at HomeBase the view never splits;
								// player 2 is teleported to player 1 once the spread passes the
								// split threshold.
								if ((closestDistX > closeDistSplitX || closestDistY > closeDataSplitY) && (gc.splitScreenMode == "Full" || gc.levelType == "HomeBase") && !gc.cinematic) {
									gc.playerAgent2.TeleportToOtherPlayer();
									
									if (gc.loadComplete && !gc.playerAgent.teleporting) {
										if (!gc.multiplayerMode) {
											gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
										}
										gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(0.6f));
									}
								}
							} else if (gc.fourPlayerMode) {
								// Four-player full view: any living player whose screen point lies
								// outside the screen is teleported to the other player nearest the
								// group centre, ignoring players marked disappearedArcade.
								if ((gc.splitScreenModeFourPlayer == "Full" || gc.levelType == "HomeBase")) {
									if (!gc.cinematic) {
										for (int i = 0; i < gc.playerAgentList.Count; i++) {
											Agent targetAgent = gc.playerAgentList[i];
											
											bool offScreen = false;
											
											Vector3 screenDist = Vector3.zero;
											
											// Projection errors are swallowed and leave offScreen
											// false, so that player is simply not moved this
											// frame.
											try {
												screenDist = targetAgent.agentCamera.originalCamera.WorldToScreenPoint(targetAgent.tr.position);
												
												if (screenDist.x < 0 || screenDist.y < 0 || screenDist.x > Screen.width || screenDist.y > Screen.height) {
													offScreen = true;
												}
											} catch {}
											
											if (offScreen && !targetAgent.dead) {
												float closestDist = 10000;
												Agent closestPlayer = null;
												
												for (int j = 0; j < gc.playerAgentList.Count; j++) {
													Agent checkingAgent = gc.playerAgentList[j];
													if (checkingAgent != targetAgent && !checkingAgent.disappearedArcade) {
														float dist = Vector2.Distance(checkingAgent.tr.position, avgPos);
														if (dist < closestDist) {
															closestPlayer = checkingAgent;
															closestDist = dist;
														}
													}
												}
												
												if (closestPlayer != null) {
													targetAgent.TeleportToOtherPlayer(closestPlayer);
													
													if (gc.loadComplete) {
														targetAgent.StartCoroutine(targetAgent.DisplayPlayerIndicator(2f));
													}
												}
											}
										}
									}
								}
							}
							
							if (!gc.fourPlayerMode) {
								// Two-player merge: when both spreads are below the merge
								// thresholds (and switching is allowed), or during a cinematic,
								// and the mode permits a full view.
								if ((closestDistX < farDistSplitX && closestDistY < farDataSplitY && !gc.noCameraSwitch) || gc.cinematic) {
									if (gc.splitScreen && (gc.splitScreenMode == "FullAndSplit" || gc.splitScreenMode == "Full" || gc.levelType == "HomeBase" || gc.cinematic)) {
										if (!gc.loadLevel.restartingGame) {
											cameraScript.gameObject.SetActive(true);
											cameraScriptS1.gameObject.SetActive(false);
											cameraScriptS2.gameObject.SetActive(false);
											
											// The shared container and helper snap to the midpoint
											// of both players before agentCamera is handed back.
											cameraScript.containerTr.position = new Vector3((gc.playerAgent.tr.position.x+gc.playerAgent2.tr.position.x)/2f, (gc.playerAgent.tr.position.y+gc.playerAgent2.tr.position.y)/2f, cameraZPos);
											cameraScript.cameraHelper.transform.position = new Vector3(cameraScript.containerTr.position.x, cameraScript.containerTr.position.y, cameraZPos);
											
											gc.playerAgent.agentCamera = cameraScript;
											gc.playerAgent2.agentCamera = cameraScript;
											
											dividerImage.enabled = false;
											
											gc.splitScreen = false;
											ChangeLayers(true);
											
											if (gc.lightingType == "Full" || gc.lightingType == "Med") {
												cameraScript.GetComponent<Light2D.LightingSystem>().enabled = false;
												cameraScript.GetComponent<Light2D.LightingSystem>().enabled = true;
											}
											
											HideQuestSheet();
											
											if (gc.loadComplete) {
												if (!gc.multiplayerMode && !gc.cinematic) {
													gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
												}
												
												bool fadeIn = true;
												
												// In a streaming world where both players are
												// teleporting behind fully faded screens, the fader
												// states are swapped directly instead of running
												// FadeSplit.
												if (gc.streamingWorld && gc.playerAgent.teleporting && gc.playerAgent2.teleporting && gc.mainGUI.faderP1CoopReal.fadedOutStreaming && gc.mainGUI.faderP2CoopReal.fadedOutStreaming) {
													gc.mainGUI.faderP1CoopReal.FadedInStreaming();
													gc.mainGUI.faderP2CoopReal.FadedInStreaming();
													gc.mainGUI.faderP1Real.FadedOutStreaming();
													fadeIn = false;
												}
												
												if (fadeIn) {
													if (gc.streamingWorld) {
														gc.mainGUI.faderP1.GetComponent<Fader>().FadeSplit();
													} else {
														gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
													}
												}
												
												if (gc.cinematic) {
													gc.cameraScript.containerTr.position = new Vector3(gc.cameraScript.playerAgent.tr.position.x, gc.cameraScript.playerAgent.tr.position.y, cameraZPos);
												} else {
													gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(2f));
													gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(2f));
												}
												
												gc.minimap.SetMinimapPosition();
												
												gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
											}
											
											// Player indicators are placed one orthographic size
											// down and left of the shared container: size 10 at
											// (50, 40) gives (40, 30).
											gc.playerAgent.playerIndicator.tr.position = new Vector3(cameraScript.containerTr.position.x - cameraScript.originalCamera.orthographicSize, cameraScript.containerTr.position.y - cameraScript.originalCamera.orthographicSize, gc.playerAgent.playerIndicator.tr.position.z);
											gc.playerAgent2.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
										}
									}
								}
							}
							
							// Four-player merge in "Full" mode, at HomeBase or during a cinematic.
							// Outside cinematics the other players are teleported to player 1
							// first. The container snaps to the average of three or four players,
							// with z taken from this camera's helper.
							if (gc.fourPlayerMode && gc.splitScreen) {
								if ((gc.splitScreenModeFourPlayer == "Full" || gc.levelType == "HomeBase" || gc.cinematic) && !gc.loadLevel.restartingGame) {
									cameraScript.gameObject.SetActive(true);
									cameraScriptS1.gameObject.SetActive(false);
									cameraScriptS2.gameObject.SetActive(false);
									cameraScriptS3.gameObject.SetActive(false);
									cameraScriptS4.gameObject.SetActive(false);
									
									if (!gc.cinematic) {
										gc.playerAgent2.TeleportToOtherPlayer(gc.playerAgent);
										gc.playerAgent3.TeleportToOtherPlayer(gc.playerAgent);
										if (!gc.sessionDataBig.threePlayer) {
											gc.playerAgent4.TeleportToOtherPlayer(gc.playerAgent);
										}
									}
									
									if (gc.sessionDataBig.threePlayer) {
										cameraScript.containerTr.position = new Vector3((gc.playerAgent.tr.position.x+gc.playerAgent2.tr.position.x+gc.playerAgent3.tr.position.x)/3f, (gc.playerAgent.tr.position.y+gc.playerAgent2.tr.position.y+gc.playerAgent3.tr.position.y)/3f, cameraHelper.transform.position.z);
									} else {
										cameraScript.containerTr.position = new Vector3((gc.playerAgent.tr.position.x+gc.playerAgent2.tr.position.x+gc.playerAgent3.tr.position.x+gc.playerAgent4.tr.position.x)/4f, (gc.playerAgent.tr.position.y+gc.playerAgent2.tr.position.y+gc.playerAgent3.tr.position.y+gc.playerAgent4.tr.position.y)/4f, cameraHelper.transform.position.z);
									}
									cameraScript.cameraHelper.transform.position = new Vector3(cameraScript.containerTr.position.x, cameraScript.containerTr.position.y, cameraZPos);
									
									gc.playerAgent.agentCamera = cameraScript;
									gc.playerAgent2.agentCamera = cameraScript;
									gc.playerAgent3.agentCamera = cameraScript;
									if (!gc.sessionDataBig.threePlayer) {
										gc.playerAgent4.agentCamera = cameraScript;
									}
									
									dividerImage.enabled = false;
									dividerImage2.enabled = false;
									player4Blocker.enabled = false;
									
									gc.splitScreen = false;
									ChangeLayers(true);
									
									if (gc.lightingType == "Full" || gc.lightingType == "Med") {
										cameraScript.GetComponent<Light2D.LightingSystem>().enabled = false;
										cameraScript.GetComponent<Light2D.LightingSystem>().enabled = true;
									}
									
									HideQuestSheet();
									
									if (gc.loadComplete) {
										if (!gc.multiplayerMode && !gc.cinematic) {
											gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
										}
										if (gc.streamingWorld) {
											gc.mainGUI.faderP1.GetComponent<Fader>().FadeSplit();
										} else {
											gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
										}
											
										if (gc.cinematic) {
											gc.cameraScript.containerTr.position = new Vector3(gc.cameraScript.playerAgent.tr.position.x, gc.cameraScript.playerAgent.tr.position.y, cameraZPos);
										} else {
											gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(2f));
											gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(2f));
											gc.playerAgent3.StartCoroutine(gc.playerAgent3.DisplayPlayerIndicator(2f));
											if (!gc.sessionDataBig.threePlayer) {
												gc.playerAgent4.StartCoroutine(gc.playerAgent4.DisplayPlayerIndicator(2f));
											}
										}
										
										gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
									}
									
									gc.playerAgent.playerIndicator.tr.position = new Vector3(cameraScript.containerTr.position.x - cameraScript.originalCamera.orthographicSize, cameraScript.containerTr.position.y - cameraScript.originalCamera.orthographicSize, gc.playerAgent.playerIndicator.tr.position.z);
									gc.playerAgent2.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									gc.playerAgent3.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									if (!gc.sessionDataBig.threePlayer) {
										gc.playerAgent4.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									}
								}
							}
							
							// Only the shared camera sets the group zoom, and only in full view.
							if (name == "Camera" && !gc.splitScreen) {
								float targetZoomLevel = 0;
								
								if (gc.coopMode || gc.fourPlayerMode) {
									// Zoom widens with the spread: 0.9 - (dx - 2 + (dy - 0.9) * 2)
									// / 40, clamped to 0.72 to 0.9. For dx 4, dy 1.5 this gives
									// 0.82; dx 10, dy 3 computes 0.595 and clamps to 0.72.
									if (closestDistX > 2f || closestDistY > 1f) {
										if (!gc.cinematic) {
											targetZoomLevel = Mathf.Clamp(0.9f - (closestDistX - 2f + (closestDistY - 0.9f)*2)/40f, 0.72f, 0.9f);
										} else {
											targetZoomLevel = 0.9f;
										}
									} else {
										targetZoomLevel = 0.9f;
									}
								}
								
								float additionalXChange = 0;
								float additionalYChange = 0;
								
								bool leftInv = false;
								bool rightInv = false;
								
								bool topDetail = false;
								bool bottomDetail = false;
								
								// Open menus shift the shared view toward the side of the menu's
								// owner. setZoom ensures the extra 0.1 zoom-out is applied once in
								// total, however many players have menus open.
								bool setZoom = false;
								
								if (gc.playerAgent.mainGUI.openedInventory && gc.playerAgent.controllerType == "Gamepad" || gc.playerAgent.mainGUI.openedBigImage) {
									if (gc.coopMode) {
										additionalXChange -= 2f;
									}
									
									if (gc.fourPlayerMode) {
										leftInv = true;
										topDetail = true;
									}
									
									if (!setZoom) {
										targetZoomLevel -= 0.1f;
									}
									setZoom = true;
								} else if (gc.playerAgent.mainGUI.openedCharacterSheet) {
									if (gc.coopMode) {
										additionalXChange -= 4.6f;
									}
									
									if (gc.fourPlayerMode) {
										leftInv = true;
										topDetail = true;
									}
									
									if (!setZoom) {
										targetZoomLevel -= 0.1f;
									}
									setZoom = true;
								} else if (gc.playerAgent.mainGUI.openedScrollingMenuPersonal) {
									if (gc.coopMode || gc.fourPlayerMode) {
										leftInv = true;
										topDetail = true;
										
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									}
								}
								
								if (gc.playerAgent2.mainGUI.openedInventory || gc.playerAgent2.mainGUI.openedBigImage) {
									if (gc.coopMode) {
										additionalXChange += 2f;
									}
									
									if (gc.fourPlayerMode) {
										rightInv = true;
										topDetail = true;
									}
									
									if (!setZoom) {
										targetZoomLevel -= 0.1f;
									}
									setZoom = true;
								} else if (gc.playerAgent2.mainGUI.openedCharacterSheet) {
									if (gc.coopMode) {
										additionalXChange += 4.6f;
									}
									
									if (gc.fourPlayerMode) {
										rightInv = true;
										topDetail = true;
									}
									
									if (!setZoom) {
										targetZoomLevel -= 0.1f;
									}
									setZoom = true;
								} else if (gc.playerAgent2.mainGUI.openedScrollingMenuPersonal) {
									if (gc.coopMode || gc.fourPlayerMode) {
										rightInv = true;
										topDetail = true;
										
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									}
								}
								
								if (gc.fourPlayerMode) {
									if (gc.playerAgent3.mainGUI.openedInventory || gc.playerAgent3.mainGUI.openedBigImage) {
										leftInv = true;
										bottomDetail = true;
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									} else if (gc.playerAgent3.mainGUI.openedCharacterSheet) {
										leftInv = true;
										bottomDetail = true;
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									} else if (gc.playerAgent3.mainGUI.openedScrollingMenuPersonal && gc.fourPlayerMode) {
										leftInv = true;
										bottomDetail = true;
		
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									}
									
									if (gc.playerAgent4.mainGUI.openedInventory || gc.playerAgent4.mainGUI.openedBigImage) {
										rightInv = true;
										bottomDetail = true;
										
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									} else if (gc.playerAgent4.mainGUI.openedCharacterSheet) {
										rightInv = true;
										bottomDetail = true;
										
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									} else if (gc.playerAgent4.mainGUI.openedScrollingMenuPersonal && gc.fourPlayerMode) {
										rightInv = true;
										bottomDetail = true;
		
										if (!setZoom) {
											targetZoomLevel -= 0.1f;
										}
										setZoom = true;
									}
								}
								
								// Side and row flags become offsets: left -2, right +2, top row
								// +1.12, bottom row -1.12. Co-op sets the flags only for personal
								// scrolling menus, on top of its direct ±2 and ±4.6 shifts.
								if (gc.coopMode || gc.fourPlayerMode) {
									if (leftInv) {
										additionalXChange -= 2f;
									}
									
									if (rightInv) {
										additionalXChange += 2f;
									}
									
									if (topDetail) {
										additionalYChange += 1.12f;
									}
									
									if (bottomDetail) {
										additionalYChange -= 1.12f;
									}
								}
								
								// During the first 1.5 s after loading (outside debug), the
								// computed zoom is not applied and the faster 0.1 ease is kept;
								// after that, zoom follows the target at 0.05.
								if (gc.timeSinceLoad > 1.5f || gc.debugMode) {
									zoomLevel = targetZoomLevel;
									zoomSpeed = 0.05f;
								} else {
									zoomSpeed = 0.1f;
								}
								
								// The helper is recentred on the group, overriding the helper set
								// earlier in this frame.
								if (gc.coopMode) {
									cameraHelper.transform.position = new Vector3((gc.playerAgent.tr.position.x+gc.playerAgent2.tr.position.x)/2f + additionalXChange, (gc.playerAgent.tr.position.y+gc.playerAgent2.tr.position.y)/2f, cameraZPos);
								} else if (gc.fourPlayerMode) {
									cameraHelper.transform.position = new Vector3(avgPos.x + additionalXChange, avgPos.y + additionalYChange, cameraZPos);
								}
								
								// In shared view, gamepad players who are interacting or showing
								// an interface have their aim reverted.
								if (gc.playerAgent.controllerType == "Gamepad") {
									if (gc.playerAgent.interactionHelper.interactionObject != null && (gc.serverPlayer || gc.playerAgent.interactionHelper.clientInteracting) || gc.playerAgent.mainGUI.showingInterface) {
										RevertTarget(gc.playerAgent);
									}
								}
								
								if (gc.playerAgent2.controllerType == "Gamepad" && (gc.playerAgent2.interactionHelper.interactionObject != null && (gc.serverPlayer || gc.playerAgent2.interactionHelper.clientInteracting) || gc.playerAgent2.mainGUI.showingInterface)) {
									RevertTarget(gc.playerAgent2);
								}
							}
						} else if (!gc.fourPlayerMode || gc.levelType == "HomeBase" || gc.splitScreenModeFourPlayer != "Split" || gc.cinematic) {
							// Going back to full screen
							if (gc.splitScreen) {
								// With one or no active player left, full screen is restored: S1
								// and S2 are deactivated and the container moves to whichever of
								// the two players is not a ghost or finished.
								cameraScript.gameObject.SetActive(true);
								cameraScriptS1.gameObject.SetActive(false);
								cameraScriptS2.gameObject.SetActive(false);
								
								if (gc.playerAgent.ghost || gc.playerAgent.finishedLevel) {
									cameraScript.containerTr.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, cameraZPos);
								} else if (gc.playerAgent2.ghost || gc.playerAgent2.finishedLevel) {
									cameraScript.containerTr.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, cameraZPos);
								}
								
								gc.playerAgent.agentCamera = cameraScript;
								gc.playerAgent2.agentCamera = cameraScript;
								
								dividerImage.enabled = false;
								player4Blocker.enabled = false;
								
								gc.splitScreen = false;
								ChangeLayers(true);
								
								// Zoom snaps straight to about 0.5 rather than easing in; the line
								// below then retargets 0.9 so it eases back in.
								gc.cameraScript.actualCamera.ZoomFactor = 0.49999997f;

								if (gc.streamingWorld) {
									gc.mainGUI.faderP1.GetComponent<Fader>().FadeSplit();
								} else {
									gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
								}
								
								if (gc.lightingType == "Full" || gc.lightingType == "Med") {
									cameraScript.GetComponent<Light2D.LightingSystem>().enabled = false;
									cameraScript.GetComponent<Light2D.LightingSystem>().enabled = true;
								}
								
								HideQuestSheet();
							}
							
							if (name == "Camera") {
								cameraScript.zoomLevel = 0.9f;
							}
						}
						
						// Split cameras keep their default zoom, 0.8 in co-op or 0.6 in
						// four-player, unless debug controls are on.
						if (gc.splitScreen && name != "Camera" && !gc.debugControls) {
							if (gc.coopMode) {
								zoomLevel = 0.8f;
							} else if (gc.fourPlayerMode) {
								zoomLevel = 0.6f;
							}
						}
					}
				}
			}
		}
		
		// magSpeed is the gamepad follow rate taken from per-player settings. When player 1 uses
		// the keyboard, gamepad setting slots shift down one player: in four-player mode player 3
		// then uses cameraSpeedG2.
		float magSpeed = 0;
		
		// Divisor for the velocity lead: 3 by default, 2 at speed 0.025, 5 at speed 0.3. A
		// velocity of 6 in x with divisor 3 leads 2 units ahead.
		float maxMagSpeed = 3;
		
		if (playerAgent.controllerType == "Gamepad") {
			if (gc.debugMode) {
				magSpeed = 0.025f;
			} else if (!gc.fourPlayerMode) {
				if (playerAgent.isPlayer == 1) {
					magSpeed = gc.sessionDataBig.cameraSpeedG1;
				}
				
				if (gc.coopMode && playerAgent.isPlayer == 2) {
					if (gc.playerAgent.controllerType == "Keyboard") {
						magSpeed = gc.sessionDataBig.cameraSpeedG1;
					} else {
						magSpeed = gc.sessionDataBig.cameraSpeedG2;
					}
				}
			} else if (gc.fourPlayerMode) {
				if (playerAgent.isPlayer == 1) {
					magSpeed = gc.sessionDataBig.cameraSpeedG1;
				}
				
				if (playerAgent.isPlayer == 2) {
					if (gc.playerAgent.controllerType == "Keyboard") {
						magSpeed = gc.sessionDataBig.cameraSpeedG1;
					} else {
						magSpeed = gc.sessionDataBig.cameraSpeedG2;
					}
				} else if (playerAgent.isPlayer == 3) {
					if (gc.playerAgent.controllerType == "Keyboard") {
						magSpeed = gc.sessionDataBig.cameraSpeedG2;
					} else {
						magSpeed = gc.sessionDataBig.cameraSpeedG3;
					}
				} else if (playerAgent.isPlayer == 4) {
					if (gc.playerAgent.controllerType == "Keyboard") {
						magSpeed = gc.sessionDataBig.cameraSpeedG3;
					} else {
						magSpeed = gc.sessionDataBig.cameraSpeedG4;
					}
				}
			}
			
			if (magSpeed == 0.025f) {
				maxMagSpeed = 2;
			} else if (magSpeed == 0.3f) {
				maxMagSpeed = 5;
			}
		}
		
		// Helper following, at the keyboard speed setting (0 becomes 0.1) per 1/60 s frame, is
		// used for keyboard or unknown controllers and whenever followTarget is off. It is also
		// used in multiplayer shared view when no single player can take the camera. Debug mode or
		// fastLerpTime force 0.1.
		if (playerAgent.controllerType == "Keyboard" || playerAgent.controllerType == "" || playerAgent.controllerType == null || !followTarget || ((gc.coopMode || gc.fourPlayerMode) && !gc.splitScreen && (!gc.coopMode || gc.ghostPlayer == null) && (!gc.fourPlayerMode || playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() != null) && gc.finishedLevelPlayer == null)) {
			float camSpeed = gc.sessionDataBig.cameraSpeedKeyboard;

			if (camSpeed == 0) {
				camSpeed = 0.1f;
			}
			
			if (fastLerpTime > 0 || gc.debugMode) {
				containerTr.position = Vector3.Lerp(containerTr.position, cameraHelper.transform.position, 0.1f*Time.deltaTime*60);
			} else {
				containerTr.position = Vector3.Lerp(containerTr.position, cameraHelper.transform.position, camSpeed*Time.deltaTime*60);
			}
		} else {
			// Gamepad following leads toward the aim target (or the cursor follow point) plus
			// velocity / maxMagSpeed.
			if (fastLerpTime > 0) {
				containerTr.position = Vector3.Lerp(containerTr.position, new Vector3(playerAgent.target.tr.position.x + playerAgent.rb.velocity.x/maxMagSpeed, playerAgent.target.tr.position.y + playerAgent.rb.velocity.y/maxMagSpeed, cameraZPos), 0.1f*Time.deltaTime*60);
			} else {
				if (playerAgent.mainGUI.showingTarget) {
					containerTr.position = Vector3.Lerp(containerTr.position, new Vector3(targetHelperItemPos.x + playerAgent.rb.velocity.x/maxMagSpeed, targetHelperItemPos.y + playerAgent.rb.velocity.y/maxMagSpeed, cameraZPos), 0.1f*Time.deltaTime*60);
				} else {
					float lerpAmt = magSpeed;
					
					Vector3 targetPos = playerAgent.target.tr.position;
					// A gamepad speed setting of 0 follows the player instead of the aim target,
					// at a slow 0.025.
					if (lerpAmt == 0) {
						lerpAmt = 0.025f;
						
						targetPos = playerAgent.tr.position;
					}
					
					containerTr.position = Vector3.Lerp(containerTr.position, new Vector3(targetPos.x + playerAgent.rb.velocity.x/maxMagSpeed, targetPos.y + playerAgent.rb.velocity.y/maxMagSpeed, cameraZPos), lerpAmt*Time.deltaTime*60);
				}
			}
		}
		
		// A bump lasts one Update: the helper starts at the container, faces the mouse, the target
		// (when attacking toward it) or the agent's facing minus 90 degrees, and moves backward.
		// bumpAmount 10 moves the container 0.1 units back.
		if (bumping) {
			if (bumpTime > 0) {
				bumpHelperMovement.SetPositionToObject(containerTr.gameObject);
				
				if (bumpAgent.controllerType == "Keyboard") {
					bumpHelperMovement.RotateToMouseTr(actualCamera);
				} else {
					if (bumpAgent.target.AttackTowardTarget()) {
						bumpHelper.transform.rotation = Quaternion.Euler(0, 0, bumpAgent.target.transform.eulerAngles.z);
					} else {
						bumpHelper.transform.rotation = Quaternion.Euler(0, 0, bumpAgent.tr.eulerAngles.z - 90);
					}
				}
				
				bumpHelperMovement.MoveForwardTransform(-bumpAmount*0.01f);
				
				bumpTime -= Time.deltaTime;
				
				containerTr.position = new Vector3(bumpHelper.transform.position.x, bumpHelper.transform.position.y, cameraZPos);
				
				// The bump is cleared right after being applied, so decrementing bumpTime has no
				// later effect.
				bumping = false;
			} else {
				// A bump requested with no remaining time only resets the camera's local offset.
				bumping = false;
				tr.localPosition = new Vector2(0, 0);
			}
		}
		
		if (fastLerpTime > 0) {
			fastLerpTime -= Time.deltaTime;
		}
		
		// In non-streaming levels a container outside -30 to 130 on either axis snaps, along with
		// both helpers, back onto the player.
		if (containerTr.position.x < -30 || containerTr.position.x > 130 || containerTr.position.y < -30 || containerTr.position.y > 130) {
			if (!gc.streamingWorld) {
				containerTr.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
				cameraHelper.transform.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
				bumpHelper.transform.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
			}
		}
		
		// In single-player streaming worlds the camera jumps with the player after a teleport
		// instead of lerping across.
		if (gc.streamingWorld && !gc.coopMode && !gc.fourPlayerMode) {
			if (gc.playerAgent.justTeleported) {
				containerTr.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
				cameraHelper.transform.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
				bumpHelper.transform.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, cameraZPos);
			}
		}
		
		// Zoom eases toward zoomLevel at zoomSpeed per 1/60 s frame, and the world-space camera
		// copies the result.
		actualCamera.ZoomFactor = Mathf.Lerp(actualCamera.ZoomFactor, zoomLevel, zoomSpeed*Time.deltaTime*60);
		
		worldSpaceCamera.ZoomFactor = actualCamera.ZoomFactor;
		
		// Orthographic size follows the zoom: 0.9 gives 6.0 and 0.72 gives 7.5.
		originalCamera.orthographicSize = 5.4f / actualCamera.ZoomFactor;
		
		// Records the camera's final world position for this frame, dropping z.
		curPosition = (Vector2)tr.position;
	}
}
