/*
 * Picks the mouse cursor texture each frame from game state, except on console builds. Start polls
 * in a coroutine until gc.gameEventsStarted, then RealStart caches the player's GUIs and sets
 * realStarted; LateUpdatMouseCursorSet does nothing until both hold, apart from the menu fallback.
 * SetupCursors loads the textures from gr.mouseCursors indices 0, 1, 2, 3 and 5. It either uses
 * them as they are or uses scaled copies for a software cursor. SetCursor remembers curCursor so
 * the cursor is reapplied only when its type changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MouseCursorSet : MonoBehaviour
{
	public GameController gc;

	public GameResources gr;

	public bool showingInterface;

	public bool overInterface;

	public bool itemTargeting;

	public MainGUI mainGUI;

	public WorldSpaceGUI worldSpaceGUI;

	private Texture2D cursorNormal;

	private Texture2D cursorNormalRed;

	private Texture2D cursorTarget;

	private Texture2D cursorTarget2;

	private Texture2D cursorTargetHighlight;

	public string curCursor;

	public float cursorScale;

	private CursorMode cursorMode;

	private bool realStarted;

	private void Start()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		StartCoroutine(YieldUntilMultStart());
	}

	private IEnumerator YieldUntilMultStart()
	{
		while (!gc.gameEventsStarted)
		{
			yield return null;
		}
		RealStart();
	}

	public void RealStart()
	{
		realStarted = true;
		mainGUI = gc.playerAgent.mainGUI;
		worldSpaceGUI = gc.playerAgent.worldSpaceGUI;
	}

	public void SetupCursors()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		if (!gc.consoleVersion)
		{
			if (gc.sessionDataBig.softwareCursor)
			{
				cursorMode = CursorMode.ForceSoftware;
				cursorScale = 0.5f;
				// Scale is 0.5 at 1080 screen lines. At 1440 lines it is 0.5 × 1.333 ≈ 0.667, so a
				// 64-pixel-wide cursor becomes (int)42.67 = 42 pixels.
				float num = (float)Screen.currentResolution.height / 1080f;
				cursorScale *= num;
				for (int i = 0; i < 6; i++)
				{
					// This switch stores the source textures, and the second switch overwrites
					// them with the scaled copies. Index 4 matches no case, so its copy is
					// assigned to no field.
					switch (i)
					{
					case 0:
						cursorNormal = gr.mouseCursors[i];
						break;
					case 1:
						cursorTarget = gr.mouseCursors[i];
						break;
					case 2:
						cursorTarget2 = gr.mouseCursors[i];
						break;
					case 3:
						cursorTargetHighlight = gr.mouseCursors[i];
						break;
					case 5:
						cursorNormalRed = gr.mouseCursors[i];
						break;
					}
					// Bilinear is given an instantiated copy rather than the asset held in
					// gr.mouseCursors.
					Texture2D texture2D = Object.Instantiate(gr.mouseCursors[i]);
					TextureScale.Bilinear(texture2D, (int)((float)gr.mouseCursors[i].width * cursorScale), (int)((float)gr.mouseCursors[i].height * cursorScale));
					switch (i)
					{
					case 0:
						cursorNormal = texture2D;
						break;
					case 1:
						cursorTarget = texture2D;
						break;
					case 2:
						cursorTarget2 = texture2D;
						break;
					case 3:
						cursorTargetHighlight = texture2D;
						break;
					case 5:
						cursorNormalRed = texture2D;
						break;
					}
				}
			}
			else
			{
				cursorNormal = gr.mouseCursors[0];
				cursorTarget = gr.mouseCursors[1];
				cursorTarget2 = gr.mouseCursors[2];
				cursorTargetHighlight = gr.mouseCursors[3];
				cursorNormalRed = gr.mouseCursors[5];
				cursorMode = CursorMode.Auto;
				cursorScale = 1f;
			}
			// Forced because curCursor may already read "Normal" while the textures behind it have
			// just changed.
			SetCursor("Normal", forceChange: true);
		}
	}

	public void SetCursor(string cursorType)
	{
		SetCursor(cursorType, forceChange: false);
	}

	public void SetCursor(string cursorType, bool forceChange)
	{
		// Skipping an unchanged type avoids calling Cursor.SetCursor every frame. An unknown type
		// still updates curCursor but applies no texture.
		if (curCursor != cursorType || forceChange)
		{
			curCursor = cursorType;
			switch (cursorType)
			{
			case "Normal":
				Cursor.SetCursor(cursorNormal, Vector2.zero, cursorMode);
				gc.SetCursorLocked(false);
				break;
			case "NormalRed":
				Cursor.SetCursor(cursorNormalRed, Vector2.zero, cursorMode);
				gc.SetCursorLocked(false);
				break;
			case "Target":
				// The hotspot scales with the texture, for example 16,16 at scale 0.5 and 32,32 at
				// scale 1.
				Cursor.SetCursor(cursorTarget, new Vector2(32f * cursorScale, 32f * cursorScale), cursorMode);
				gc.SetCursorLocked(false);
				break;
			case "Target2":
				Cursor.SetCursor(cursorTarget2, new Vector2(32f * cursorScale, 32f * cursorScale), cursorMode);
				gc.SetCursorLocked(false);
				break;
			case "TargetHighlight":
				Cursor.SetCursor(cursorTargetHighlight, new Vector2(32f * cursorScale, 32f * cursorScale), cursorMode);
				gc.SetCursorLocked(false);
				break;
			}
		}
	}

	public void LateUpdatMouseCursorSet()
	{
		// The branch order sets priority: cinematic first, then level editing, menu, targeting,
		// and finally the interface state.
		if (gc.gameEventsStarted && realStarted && !gc.consoleVersion)
		{
			if (gc.cinematic)
			{
				SetCursor("Normal");
			}
			else if (gc.levelEditing)
			{
				if (gc.levelEditor.mode == "Draw" && !gc.levelEditor.overInterface && !gc.levelEditor.loadMenu.activeSelf && !gc.menuGUI.onMenu)
				{
					SetCursor("NormalRed");
				}
				else
				{
					SetCursor("Normal");
				}
			}
			else if (gc.menuGUI.onMenu)
			{
				SetCursor("Normal");
			}
			else if (mainGUI.showingTarget)
			{
				// The target background under the cursor text turns red without a highlight and
				// green with one, matching the cursor chosen.
				if (!mainGUI.invInterface.cursorHighlight)
				{
					SetCursor("Target2");
					mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorRed;
				}
				else
				{
					SetCursor("TargetHighlight");
					mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorGreen;
				}
			}
			else if (!mainGUI.showingInterface)
			{
				if (mainGUI.overInterface || worldSpaceGUI.overInterface || mainGUI.menuGUI.controlMapper.isOpen || mainGUI.menuGUI.controlMapper2.isOpen)
				{
					SetCursor("Normal");
				}
				else
				{
					SetCursor("Target");
				}
			}
			else
			{
				SetCursor("Normal");
			}
			// These three flags are cleared at the end of every full pass.
			showingInterface = false;
			overInterface = false;
			itemTargeting = false;
		}
		else if (!gc.consoleVersion && gc.menuGUI.onMenu)
		{
			SetCursor("Normal");
		}
	}
}
