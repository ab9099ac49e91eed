/*
 * Runs one player's world-space interface: the object-button menu, the object name panel, the
 * chest and NPC-chest inventory panels, and the controls help shown at level start. Setup has a
 * set order. Awake caches the game controller. RealAwake (or the lighter RealAwakeB) takes an ID
 * from a counter shared on gc, binds the agent and finds the panels. RealStart (or RealStartB)
 * builds the twelve button slots, hides the panels and starts the starting-info coroutine. Show
 * methods set opened flags, enable canvases and start animations on the agent's MainGUI. Hide
 * methods clear those flags, and WorldSpaceGUIUpdate and WorldSpaceGUILateUpdate release stale
 * interaction references, rescale to camera zoom and place panels beside the interacted object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldSpaceGUI : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake from the static GameController.gameController; every mode flag, player agent
	/// and shared GUI root below is read through it.
	/// </summary>
	private GameController gc;

	public GameObject go;

	/// <summary>
	/// The player this GUI serves. RealAwake sets it by ID order in coop mode, and RealStart falls
	/// back to gc.playerAgent if it is still null.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Each nest is found by scene-wide name lookup in RealAwake, except objectInfoNest, which
	/// comes from the main world-space root's Scaler.
	/// </summary>
	public GameObject statusEffectTextNest;

	public GameObject talkTextNest;

	public GameObject objectInfoNest;

	public GameObject stateIndicatorNest;

	public GameObject questMarkerTextNest;

	public GameObject agentHealthBarNest;

	public GameObject operatingBarNest;

	public GameObject playerIndicatorNest;

	/// <summary>
	/// The per-player button menu taken from gc according to agent.isPlayer; its first child holds
	/// the twelve button slots, addressed by position.
	/// </summary>
	public GameObject objectButtons;

	/// <summary>
	/// Found under the chest panel's first child; ShowChest selects it so a gamepad starts on it.
	/// </summary>
	public Button takeAllButton;

	public MainGUI mainGUI;

	/// <summary>
	/// Index taken from gc.worldSpaceGUICount in RealAwake; in coop mode it decides which player
	/// agent this GUI binds to.
	/// </summary>
	public int worldSpaceGUIID;

	/// <summary>
	/// These three start as the panels under this object's Scaler, but in coop and four-player
	/// modes RealAwake redirects them to the screen-space copies under the agent's MainGUI
	/// "2Player" node.
	/// </summary>
	public GameObject chest;

	public GameObject npcChest;

	public GameObject useOn;

	/// <summary>
	/// Shared help panels under WorldSpaceGUIZoom; player 1 fills startingInfo and every other
	/// player fills startingInfo2.
	/// </summary>
	public GameObject startingInfo;

	public GameObject startingInfo2;

	public GameObject objectNameDisplay;

	public Text objectNameDisplayText;

	/// <summary>
	/// Resized every late update so the background and edges follow the width of the current name
	/// text.
	/// </summary>
	public RectTransform objectNameDisplayTextRect;

	public RectTransform objectNameDisplayBackgroundRect;

	public RectTransform objectNameDisplayPanelEdgesRect;

	public Image objectNameDisplayPanelEdgesImage;

	public Image objectNameDisplayBackgroundImage;

	public Transform tr;

	/// <summary>
	/// True while the pointer is over this GUI's panels; cleared on hide and after a button press.
	/// </summary>
	public bool overInterface;

	public bool showingInterface;

	public bool preventClicks;

	/// <summary>
	/// Anchor used by WorldSpaceGUILateUpdate to place the panels; set on each show and not cleared
	/// by the hide methods.
	/// </summary>
	public GameObject intObject;

	/// <summary>
	/// The object whose PlayfieldObject receives button presses and hovers; cleared by HideChest,
	/// HideNPCChest and WorldSpaceGUIUpdate once nothing is open.
	/// </summary>
	public GameObject interactionObject;

	/// <summary>
	/// When true, TakeAllFromChest closes the inventory without calling TakeAll.
	/// </summary>
	public bool takeAllClose;

	/// <summary>
	/// Set to 0.25 when the buttons open and counted down in WorldSpaceGUIUpdate using unscaled
	/// time.
	/// </summary>
	public float timeOnObjectButtons;

	public bool openedChest;

	public bool openedChest2;

	public bool openedNPCChest;

	public bool openedUseOn;

	public bool openedObjectButtons;

	public bool openedObjectButtons2;

	public bool openedObjectNameDisplay;

	/// <summary>
	/// One-frame guards: each hide starts its close animation only once per frame, and
	/// WorldSpaceGUILateUpdate resets all four at the end of every frame.
	/// </summary>
	public bool justClosedChest;

	public bool justClosedNPCChest;

	public bool justClosedUseOn;

	public bool justClosedObjectButtons;

	/// <summary>
	/// Read at the end of SetStartingInfo2; when set, both help panels are hidden after they have
	/// been filled.
	/// </summary>
	public bool destroyStartingInfo;

	public bool didSetStartingInfo;

	/// <summary>
	/// Set on every GUI the first time any of them shifts the help text rows, so the shift is
	/// applied only once.
	/// </summary>
	public bool didSetStartingInfoPositions;

	/// <summary>
	/// Set when this GUI's starting-info coroutine finishes; non-first players wait for
	/// gc.worldSpaceGUI's copy before running their own.
	/// </summary>
	public bool didSetStartingInfoRevert;

	public bool didSetTooltipImages;

	/// <summary>
	/// Set only for the duration of the HideObjectButtons call inside ShowNPCChest, so that
	/// switching from buttons to the NPC chest plays no close sound.
	/// </summary>
	private bool dontPlayCloseSound;

	/// <summary>
	/// Scaler transforms rescaled in WorldSpaceGUILateUpdate to cancel camera zoom; the P1 to P4
	/// and Alt roots are looked up even in single-player mode.
	/// </summary>
	public Transform worldSpaceGUIScalerTR;

	public Transform worldSpaceGUIMainScalerTR;

	public Transform worldSpaceGUIP1ScalerTR;

	public Transform worldSpaceGUIP2ScalerTR;

	public Transform worldSpaceGUIP3ScalerTR;

	public Transform worldSpaceGUIP4ScalerTR;

	public Transform worldSpaceGUIAltScalerTR;

	/// <summary>
	/// Last zoom seen, so the scalers are rewritten only when the zoom changes.
	/// </summary>
	public float previousZoomFactor;

	/// <summary>
	/// Twelve logical slots, parallel to the first child's buttons by index, holding the name and
	/// price of the button at each position.
	/// </summary>
	public List<ObjectButton> ObjectButtonList = new List<ObjectButton>();

	public List<Button> ObjectButtonRealList = new List<Button>();

	/// <summary>
	/// Runs before any Real* method; those methods depend on gc being cached here.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		go = base.gameObject;
	}

	public void RealAwake()
	{
		// Post-increment: the first GUI to run gets 0 and the next gets 1. In coop mode ID 0 binds
		// to playerAgent2 and ID 1 to playerAgent; outside coop, agent is left as it was assigned.
		worldSpaceGUIID = gc.worldSpaceGUICount++;
		if (gc.coopMode)
		{
			if (worldSpaceGUIID == 0)
			{
				agent = gc.playerAgent2;
			}
			else if (worldSpaceGUIID == 1)
			{
				agent = gc.playerAgent;
			}
			else if (worldSpaceGUIID == 2)
			{
				agent = gc.playerAgent3;
			}
			else if (worldSpaceGUIID == 3)
			{
				agent = gc.playerAgent4;
			}
		}
		Debug.Log("WorldSpaceGUI Awake: " + gc.playerAgent + " - " + gc.playerAgent2);
		// GameObject.Find searches only active objects by name, so these nests must be active in
		// the scene at this point.
		statusEffectTextNest = GameObject.Find("StatusEffectTextNest");
		talkTextNest = GameObject.Find("TalkTextNest");
		objectInfoNest = gc.worldSpaceGUIMainTr.transform.Find("Scaler").Find("ObjectInfoNest").gameObject;
		stateIndicatorNest = GameObject.Find("StateIndicatorNest");
		questMarkerTextNest = GameObject.Find("QuestMarkerTextNest");
		agentHealthBarNest = GameObject.Find("AgentHealthBarNest");
		operatingBarNest = GameObject.Find("OperatingBarNest");
		playerIndicatorNest = GameObject.Find("PlayerIndicatorNest");
		// The chest, NPC chest and use-on panels live under this object's "Scaler" child; a
		// missing child makes Find return null and the .gameObject access throw.
		chest = base.transform.Find("Scaler").transform.Find("Chest").gameObject;
		npcChest = base.transform.Find("Scaler").transform.Find("NPCChest").gameObject;
		useOn = base.transform.Find("Scaler").transform.Find("UseOn").gameObject;
		// In single-player mode the use-on panel is taken from the MainGUI's "2Player" node
		// instead, which needs agent and agent.mainGUI to be set already.
		if (!(gc.coopMode || gc.fourPlayerMode))
		{
			useOn = agent.mainGUI.transform.Find("2Player").transform.Find("UseOn").gameObject;
		}
		// Any exception in this block is discarded and setup continues; the lines after it still
		// dereference objectNameDisplay.
		try
		{
			// isPlayer values 1 to 4 pick the matching button menu and name panel held on gc; any
			// other value leaves both as they were.
			if (agent.isPlayer == 1)
			{
				objectButtons = gc.objectButtonsGO;
				objectNameDisplay = gc.objectNameDisplayGO;
			}
			else if (agent.isPlayer == 2)
			{
				objectButtons = gc.objectButtonsGO2;
				objectNameDisplay = gc.objectNameDisplayGO2;
			}
			else if (agent.isPlayer == 3)
			{
				objectButtons = gc.objectButtonsGO3;
				objectNameDisplay = gc.objectNameDisplayGO3;
			}
			else if (agent.isPlayer == 4)
			{
				objectButtons = gc.objectButtonsGO4;
				objectNameDisplay = gc.objectNameDisplayGO4;
			}
			// In split modes the two panels are moved under the owning player's Scaler and copy
			// that root's layer. Players 3 and 4 are moved only in four-player mode.
			if (gc.coopMode || gc.fourPlayerMode)
			{
				if (agent.isPlayer == 1)
				{
					objectButtons.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform);
					objectButtons.gameObject.layer = gc.worldSpaceGUIP1Tr.gameObject.layer;
					objectNameDisplay.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform);
					objectNameDisplay.gameObject.layer = gc.worldSpaceGUIP1Tr.gameObject.layer;
				}
				else if (agent.isPlayer == 2)
				{
					objectButtons.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform);
					objectButtons.gameObject.layer = gc.worldSpaceGUIP2Tr.gameObject.layer;
					objectNameDisplay.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform);
					objectNameDisplay.gameObject.layer = gc.worldSpaceGUIP2Tr.gameObject.layer;
				}
				if (gc.fourPlayerMode)
				{
					if (agent.isPlayer == 3)
					{
						objectButtons.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform);
						objectButtons.gameObject.layer = gc.worldSpaceGUIP3Tr.gameObject.layer;
						objectNameDisplay.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform);
						objectNameDisplay.gameObject.layer = gc.worldSpaceGUIP3Tr.gameObject.layer;
					}
					else if (agent.isPlayer == 4)
					{
						objectButtons.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform);
						objectButtons.gameObject.layer = gc.worldSpaceGUIP4Tr.gameObject.layer;
						objectNameDisplay.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform);
						objectNameDisplay.gameObject.layer = gc.worldSpaceGUIP4Tr.gameObject.layer;
					}
				}
			}
		}
		catch
		{
		}
		// The name text sits somewhere under the panel's first child, and its Background and
		// PanelEdges siblings are cached so LateUpdate can resize them to the text width.
		objectNameDisplayText = objectNameDisplay.transform.GetChild(0).GetComponentInChildren<Text>();
		objectNameDisplayTextRect = objectNameDisplayText.GetComponent<RectTransform>();
		objectNameDisplayBackgroundRect = objectNameDisplay.transform.GetChild(0).transform.Find("Background").GetComponent<RectTransform>();
		objectNameDisplayPanelEdgesRect = objectNameDisplay.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<RectTransform>();
		objectNameDisplayBackgroundImage = objectNameDisplay.transform.GetChild(0).transform.Find("Background").GetComponent<Image>();
		objectNameDisplayPanelEdgesImage = objectNameDisplay.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>();
		// Every one of these roots is looked up unconditionally, so gc must hold all of P1 to P4
		// and Alt even when fewer players are present.
		worldSpaceGUIScalerTR = base.transform.Find("Scaler").transform;
		worldSpaceGUIMainScalerTR = gc.worldSpaceGUIMainTr.Find("Scaler").transform;
		worldSpaceGUIP1ScalerTR = gc.worldSpaceGUIP1Tr.Find("Scaler").transform;
		worldSpaceGUIP2ScalerTR = gc.worldSpaceGUIP2Tr.Find("Scaler").transform;
		worldSpaceGUIP3ScalerTR = gc.worldSpaceGUIP3Tr.Find("Scaler").transform;
		worldSpaceGUIP4ScalerTR = gc.worldSpaceGUIP4Tr.Find("Scaler").transform;
		worldSpaceGUIAltScalerTR = gc.worldSpaceGUIAltTr.Find("Scaler").transform;
		// Player 1 always takes its special ability indicator from the P1 scaler, whatever the
		// mode.
		if (agent == gc.playerAgent)
		{
			agent.specialAbilityIndicator = worldSpaceGUIP1ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
		}
		// In split modes each player is bound to its own MainGUI. Then the world-space panels are
		// silenced and the chest, NPC chest and use-on references are swapped for the MainGUI
		// screen-space copies.
		if (gc.coopMode || gc.fourPlayerMode)
		{
			if (agent == gc.playerAgent)
			{
				agent.mainGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();
			}
			if (agent == gc.playerAgent2)
			{
				agent.mainGUI = gc.mainGUI2;
			}
			if (agent == gc.playerAgent3)
			{
				agent.mainGUI = gc.mainGUI3;
			}
			if (agent == gc.playerAgent4)
			{
				agent.mainGUI = gc.mainGUI4;
			}
			if (agent == gc.playerAgent2)
			{
				agent.specialAbilityIndicator = worldSpaceGUIP2ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
			}
			else if (agent == gc.playerAgent3)
			{
				agent.specialAbilityIndicator = worldSpaceGUIP3ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
			}
			else if (agent == gc.playerAgent4)
			{
				agent.specialAbilityIndicator = worldSpaceGUIP4ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
			}
			// Disabling the Canvas and GraphicRaycaster hides the panels and stops their clicks
			// while leaving the GameObjects active.
			chest.GetComponent<Canvas>().enabled = false;
			chest.GetComponent<GraphicRaycaster>().enabled = false;
			npcChest.GetComponent<Canvas>().enabled = false;
			npcChest.GetComponent<GraphicRaycaster>().enabled = false;
			useOn.SetActive(value: false);
			objectButtons.GetComponent<Canvas>().enabled = false;
			objectButtons.GetComponent<GraphicRaycaster>().enabled = false;
			objectNameDisplay.GetComponent<Canvas>().enabled = false;
			// From here on, chest and npcChest refer to the MainGUI copies, so every later Show
			// and Hide call acts on those.
			chest = agent.mainGUI.transform.Find("2Player").Find("Chest").gameObject;
			npcChest = agent.mainGUI.transform.Find("2Player").transform.Find("NPCChest").gameObject;
			useOn = agent.mainGUI.transform.Find("2Player").transform.Find("UseOn").gameObject;
			// Fixed local offsets per player. In coop mode only players 1 and 2 are placed;
			// four-player mode also shrinks the inner panels to 0.9 scale.
			if (gc.coopMode)
			{
				if (agent == gc.playerAgent)
				{
					chest.transform.localPosition = new Vector2(-400f, -200f);
					npcChest.transform.localPosition = new Vector2(-276f, -200f);
				}
				else if (agent == gc.playerAgent2)
				{
					chest.transform.localPosition = new Vector2(-568f, -200f);
					npcChest.transform.localPosition = new Vector2(-648f, -200f);
				}
			}
			else if (gc.fourPlayerMode)
			{
				chest.transform.Find("Chest2").transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				npcChest.transform.Find("NPCChest2").transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				if (agent == gc.playerAgent)
				{
					chest.transform.localPosition = new Vector2(-752f, 84f);
					npcChest.transform.localPosition = new Vector2(-716f, 84f);
				}
				else if (agent == gc.playerAgent2)
				{
					chest.transform.localPosition = new Vector2(-212f, 84f);
					npcChest.transform.localPosition = new Vector2(-178f, 84f);
				}
				else if (agent == gc.playerAgent3)
				{
					chest.transform.localPosition = new Vector2(-1712f, -58f);
					npcChest.transform.localPosition = new Vector2(-1676f, -106f);
				}
				else if (agent == gc.playerAgent4)
				{
					chest.transform.localPosition = new Vector2(-212f, -58f);
					npcChest.transform.localPosition = new Vector2(-178f, -106f);
				}
			}
			agent.mainGUI.transform.Find("2Player").Find("ObjectButtons").gameObject.SetActive(value: false);
			// Tints the name panel per player; player 1 keeps the prefab colours.
			if (agent.isPlayer == 2)
			{
				objectNameDisplayPanelEdgesImage.color = new Color32(77, byte.MaxValue, 122, byte.MaxValue);
				objectNameDisplayBackgroundImage.color = new Color32(0, 64, 24, 192);
			}
			else if (agent.isPlayer == 3)
			{
				objectNameDisplayPanelEdgesImage.color = new Color32(238, 77, byte.MaxValue, byte.MaxValue);
				objectNameDisplayBackgroundImage.color = new Color32(60, 0, 64, 192);
			}
			else if (agent.isPlayer == 4)
			{
				objectNameDisplayPanelEdgesImage.color = new Color32(byte.MaxValue, 206, 77, byte.MaxValue);
				objectNameDisplayBackgroundImage.color = new Color32(64, 49, 0, 192);
			}
			// The split-screen chest panels stay active and are hidden through their canvases,
			// while use-on and object buttons in "2Player" are switched off. Single-player mode
			// (below) deactivates all four because its world-space panels are used instead.
			agent.mainGUI.transform.Find("2Player").Find("Chest").gameObject.SetActive(value: true);
			agent.mainGUI.transform.Find("2Player").Find("NPCChest").gameObject.SetActive(value: true);
			agent.mainGUI.transform.Find("2Player").Find("UseOn").gameObject.SetActive(value: false);
			agent.mainGUI.transform.Find("2Player").Find("ObjectButtons").gameObject.SetActive(value: false);
		}
		else
		{
			agent.mainGUI.transform.Find("2Player").Find("Chest").gameObject.SetActive(value: false);
			agent.mainGUI.transform.Find("2Player").Find("NPCChest").gameObject.SetActive(value: false);
			agent.mainGUI.transform.Find("2Player").Find("UseOn").gameObject.SetActive(value: false);
			agent.mainGUI.transform.Find("2Player").Find("ObjectButtons").gameObject.SetActive(value: false);
		}
		// The help panels are shared by every GUI; WorldSpaceGUIZoom must be active for Find to
		// locate it.
		startingInfo = GameObject.Find("WorldSpaceGUIZoom").transform.Find("StartingInfo").gameObject;
		startingInfo2 = GameObject.Find("WorldSpaceGUIZoom").transform.Find("StartingInfo2").gameObject;
		tr = base.transform;
		// Taken from whichever chest the reference points to by now, which in split modes is the
		// MainGUI copy.
		takeAllButton = chest.transform.GetChild(0).transform.Find("TakeAllButton").GetComponent<Button>();
		// Panel edge tint for players 1, 3 and 4; player 2 keeps the prefab colour.
		if (agent.isPlayer == 1)
		{
			Color32 player1EdgeColor = new Color32(77, 159, byte.MaxValue, byte.MaxValue);
			chest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player1EdgeColor;
			npcChest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player1EdgeColor;
		}
		else if (agent.isPlayer == 3)
		{
			Color32 player3EdgeColor = new Color32(byte.MaxValue, 77, 147, byte.MaxValue);
			chest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player3EdgeColor;
			npcChest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player3EdgeColor;
		}
		else if (agent.isPlayer == 4)
		{
			Color32 player4EdgeColor = new Color32(byte.MaxValue, 199, 77, byte.MaxValue);
			chest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player4EdgeColor;
			npcChest.transform.GetChild(0).transform.Find("PanelEdges").GetComponent<Image>().color = player4EdgeColor;
		}
	}

	/// <summary>
	/// Lighter re-initialisation. It consumes another ID from the shared counter, rebinds the agent
	/// in coop mode, and reassigns the indicator and MainGUI. It relies on the scaler transforms
	/// cached by an earlier RealAwake, because it does not look them up itself.
	/// </summary>
	public void RealAwakeB()
	{
		worldSpaceGUIID = gc.worldSpaceGUICount++;
		if (gc.coopMode)
		{
			if (worldSpaceGUIID == 0)
			{
				agent = gc.playerAgent2;
			}
			else if (worldSpaceGUIID == 1)
			{
				agent = gc.playerAgent;
			}
			else if (worldSpaceGUIID == 2)
			{
				agent = gc.playerAgent3;
			}
			else if (worldSpaceGUIID == 3)
			{
				agent = gc.playerAgent4;
			}
		}
		if (agent == gc.playerAgent)
		{
			agent.specialAbilityIndicator = worldSpaceGUIP1ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
		}
		// Single-player mode stops here, after only the player 1 indicator has been set.
		if (!(gc.coopMode || gc.fourPlayerMode))
		{
			return;
		}
		if (agent == gc.playerAgent)
		{
			agent.mainGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();
		}
		if (agent == gc.playerAgent2)
		{
			agent.mainGUI = gc.mainGUI2;
		}
		if (agent == gc.playerAgent3)
		{
			agent.mainGUI = gc.mainGUI3;
		}
		if (agent == gc.playerAgent4)
		{
			agent.mainGUI = gc.mainGUI4;
		}
		if (agent == gc.playerAgent2)
		{
			agent.specialAbilityIndicator = worldSpaceGUIP2ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
		}
		else if (agent == gc.playerAgent3)
		{
			agent.specialAbilityIndicator = worldSpaceGUIP3ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
		}
		else if (agent == gc.playerAgent4)
		{
			agent.specialAbilityIndicator = worldSpaceGUIP4ScalerTR.Find("SpecialAbilityIndicator").GetComponent<SpecialAbilityIndicator>();
		}
	}

	/// <summary>
	/// Empty; setup is carried by RealStart, which callers invoke after RealAwake.
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Needs RealAwake to have run, since it uses chest, npcChest, objectButtons and the agent's
	/// MainGUI.
	/// </summary>
	public void RealStart()
	{
		if (agent == null)
		{
			agent = gc.playerAgent;
		}
		mainGUI = agent.mainGUI;
		// Gives the inventory interface the chest tooltip parents, which ShowChest and
		// ShowNPCChest later reparent the world-space tooltip under.
		mainGUI.invInterface.tooltipParentChest = chest.transform.GetChild(0).transform.Find("TooltipParentChest").transform.Find("TooltipParentChest2");
		mainGUI.invInterface.tooltipParentNPCChest = npcChest.transform.GetChild(0).transform.Find("TooltipParentNPCChest").transform.Find("TooltipParentNPCChest2");
		// Before loadComplete these hides disable canvases directly instead of animating. At this
		// point ObjectButtonList is still empty, so its reset loop does nothing.
		HideObjectButtons();
		HideObjectNameDisplay();
		// The slot count is fixed at twelve. ShowObjectButtons indexes both this list and the
		// children by position, so callers must pass at most twelve names, counting the "Done" it
		// appends.
		for (int i = 0; i < 12; i++)
		{
			ObjectButtonList.Add(new ObjectButton());
			ObjectButtonRealList.Add(objectButtons.transform.GetChild(0).transform.GetChild(i).GetComponent<Button>());
		}
		// Enabling and then hiding leaves every player's chest canvases in a known closed state.
		// The flags are false, so the hides play no close sound, and a hide for a null player
		// agent returns after the sound check.
		ShowChest();
		ShowNPCChest();
		HideChest(gc.playerAgent);
		HideNPCChest(gc.playerAgent);
		HideUseOn(gc.playerAgent);
		if (gc.coopMode || gc.fourPlayerMode)
		{
			HideChest(gc.playerAgent2);
			HideNPCChest(gc.playerAgent2);
			HideUseOn(gc.playerAgent2);
			if (gc.fourPlayerMode)
			{
				HideChest(gc.playerAgent3);
				HideNPCChest(gc.playerAgent3);
				HideUseOn(gc.playerAgent3);
				HideChest(gc.playerAgent4);
				HideNPCChest(gc.playerAgent4);
				HideUseOn(gc.playerAgent4);
			}
		}
		// For controller players the panels stop blocking raycasts, so pointer events pass through
		// them.
		if (agent.controllerTypeSpecific != "Keyboard")
		{
			chest.GetComponent<CanvasGroup>().blocksRaycasts = false;
			npcChest.GetComponent<CanvasGroup>().blocksRaycasts = false;
			useOn.GetComponent<CanvasGroup>().blocksRaycasts = false;
			objectButtons.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		SetStartingInfo();
	}

	/// <summary>
	/// Variant used with RealAwakeB: only fills in a missing agent and reruns the starting info.
	/// </summary>
	public void RealStartB()
	{
		if (agent == null)
		{
			agent = gc.playerAgent;
		}
		SetStartingInfo();
	}

	/// <summary>
	/// Pointer enter and exit hooks. HideObjectButtons and PressedButton also clear overInterface.
	/// </summary>
	public void EnterWorldSpaceGUI()
	{
		overInterface = true;
	}

	public void ExitWorldSpaceGUI()
	{
		overInterface = false;
	}

	/// <summary>
	/// If interactionObject is null or has no PlayfieldObject, the call throws and the catch forces
	/// player 1's open panels shut; a level transition forces the same. Otherwise only
	/// StopInteraction runs for player 1. Players 2 to 4 are always hidden in split modes.
	/// </summary>
	public void HideEverything()
	{
		bool hideAll = false;
		try
		{
			interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
			if (gc.levelTransitioning)
			{
				hideAll = true;
			}
		}
		catch
		{
			hideAll = true;
		}
		if (hideAll)
		{
			if (openedChest)
			{
				HideChest(gc.playerAgent);
			}
			if (openedNPCChest)
			{
				HideNPCChest(gc.playerAgent);
			}
			if (openedUseOn)
			{
				HideUseOn(gc.playerAgent);
			}
			if (openedObjectButtons)
			{
				HideObjectButtons();
			}
			if (openedObjectNameDisplay)
			{
				HideObjectNameDisplay();
			}
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			HideChest(gc.playerAgent2);
			HideNPCChest(gc.playerAgent2);
			HideUseOn(gc.playerAgent2);
			if (gc.fourPlayerMode)
			{
				HideChest(gc.playerAgent3);
				HideNPCChest(gc.playerAgent3);
				HideUseOn(gc.playerAgent3);
				HideChest(gc.playerAgent4);
				HideNPCChest(gc.playerAgent4);
				HideUseOn(gc.playerAgent4);
			}
		}
	}

	/// <summary>
	/// Hides player 1's open panels without calling StopInteraction and without touching the name
	/// display, then hides the other players' panels in split modes.
	/// </summary>
	public void HideEverything2()
	{
		if (openedChest)
		{
			HideChest(gc.playerAgent);
		}
		if (openedNPCChest)
		{
			HideNPCChest(gc.playerAgent);
		}
		if (openedUseOn)
		{
			HideUseOn(gc.playerAgent);
		}
		if (openedObjectButtons)
		{
			HideObjectButtons();
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			HideChest(gc.playerAgent2);
			HideNPCChest(gc.playerAgent2);
			HideUseOn(gc.playerAgent2);
			if (gc.fourPlayerMode)
			{
				HideChest(gc.playerAgent3);
				HideNPCChest(gc.playerAgent3);
				HideUseOn(gc.playerAgent3);
				HideChest(gc.playerAgent4);
				HideNPCChest(gc.playerAgent4);
				HideUseOn(gc.playerAgent4);
			}
		}
	}

	public void DestroyStartingInfo()
	{
		destroyStartingInfo = true;
	}

	/// <summary>
	/// Level editing, custom campaigns and streaming worlds mark the help for removal. The full
	/// coroutine runs only without loaded session data or in arcade mode; otherwise only the
	/// tooltip images are set.
	/// </summary>
	public void SetStartingInfo()
	{
		if (gc.levelEditing || gc.customCampaign || gc.streamingWorld)
		{
			destroyStartingInfo = true;
		}
		if (!gc.sessionData.gotData || gc.arcadeMode)
		{
			StartCoroutine(SetStartingInfo2());
		}
		else
		{
			SetTooltipImages();
		}
	}

	/// <summary>
	/// Waits for the early load flag. A player other than 1 also waits until gc.worldSpaceGUI has
	/// finished, so the first GUI sets the shared row positions before any other GUI reads the
	/// flag.
	/// </summary>
	private IEnumerator SetStartingInfo2()
	{
		while (!gc.loadCompleteEarly)
		{
			yield return null;
		}
		if (agent.isPlayer != 1)
		{
			while (!gc.worldSpaceGUI.didSetStartingInfoRevert)
			{
				yield return null;
			}
		}
		if (gc.customCampaign)
		{
			destroyStartingInfo = true;
		}
		// Both panels are switched on, then the branches below switch off the ones that should not
		// show.
		startingInfo.gameObject.SetActive(value: true);
		startingInfo2.gameObject.SetActive(value: true);
		GameObject infoObject;
		// Player 1 fills startingInfo; every other player fills startingInfo2. In coop and
		// four-player modes that panel stays visible only when player 1 uses a keyboard. In
		// single-player mode it is filled but hidden.
		if (agent.isPlayer == 1)
		{
			infoObject = startingInfo;
		}
		else if (gc.coopMode)
		{
			if (gc.sessionDataBig.player1Controller == "Keyboard")
			{
				infoObject = startingInfo2;
			}
			else
			{
				infoObject = startingInfo2;
				if (startingInfo != null)
				{
					startingInfo2.SetActive(value: false);
				}
			}
		}
		else if (gc.fourPlayerMode)
		{
			if (gc.sessionDataBig.player1Controller == "Keyboard")
			{
				infoObject = startingInfo2;
			}
			else if (agent.isPlayer == 2)
			{
				infoObject = startingInfo2;
				if (startingInfo != null)
				{
					startingInfo2.SetActive(value: false);
				}
			}
			else
			{
				infoObject = startingInfo2;
				startingInfo2.SetActive(value: false);
			}
		}
		else
		{
			infoObject = startingInfo2;
			startingInfo2.SetActive(value: false);
		}
		// Arcade mode hides both panels, although their contents are still filled below.
		if (gc.arcadeMode)
		{
			startingInfo.SetActive(value: false);
			startingInfo2.SetActive(value: false);
		}
		if (!gc.coopMode && !gc.fourPlayerMode && startingInfo2 != null)
		{
			startingInfo2.SetActive(value: false);
		}
		if (infoObject != null)
		{
			// Thirteen text rows and fourteen image slots are found by name; a missing child
			// throws and ends the coroutine before the completion flags are set.
			Text instructionText1 = infoObject.transform.Find("InstructionText1").GetComponent<Text>();
			Text instructionText2 = infoObject.transform.Find("InstructionText2").GetComponent<Text>();
			Text instructionText3 = infoObject.transform.Find("InstructionText3").GetComponent<Text>();
			Text instructionText4 = infoObject.transform.Find("InstructionText4").GetComponent<Text>();
			Text instructionText5 = infoObject.transform.Find("InstructionText5").GetComponent<Text>();
			Text instructionText6 = infoObject.transform.Find("InstructionText6").GetComponent<Text>();
			Text instructionText7 = infoObject.transform.Find("InstructionText7").GetComponent<Text>();
			Text instructionText8 = infoObject.transform.Find("InstructionText8").GetComponent<Text>();
			Text instructionText9 = infoObject.transform.Find("InstructionText9").GetComponent<Text>();
			Text instructionText10 = infoObject.transform.Find("InstructionText10").GetComponent<Text>();
			Text instructionText11 = infoObject.transform.Find("InstructionText11").GetComponent<Text>();
			Text instructionText12 = infoObject.transform.Find("InstructionText12").GetComponent<Text>();
			Text instructionText13 = infoObject.transform.Find("InstructionText13").GetComponent<Text>();
			Image instructionImage1 = infoObject.transform.Find("InstructionTextImage1").GetComponent<Image>();
			Image instructionImage2 = infoObject.transform.Find("InstructionTextImage2").GetComponent<Image>();
			Image instructionImage3 = infoObject.transform.Find("InstructionTextImage3").GetComponent<Image>();
			Image instructionImage4 = infoObject.transform.Find("InstructionTextImage4").GetComponent<Image>();
			Image instructionImage5 = infoObject.transform.Find("InstructionTextImage5").GetComponent<Image>();
			Image instructionImage6 = infoObject.transform.Find("InstructionTextImage6").GetComponent<Image>();
			Image instructionImage7 = infoObject.transform.Find("InstructionTextImage7").GetComponent<Image>();
			Image instructionImage8 = infoObject.transform.Find("InstructionTextImage8").GetComponent<Image>();
			Image instructionImage9 = infoObject.transform.Find("InstructionTextImage9").GetComponent<Image>();
			Image instructionImage10 = infoObject.transform.Find("InstructionTextImage10").GetComponent<Image>();
			Image instructionImage11 = infoObject.transform.Find("InstructionTextImage11").GetComponent<Image>();
			Image instructionImage12 = infoObject.transform.Find("InstructionTextImage12").GetComponent<Image>();
			Image instructionImage13 = infoObject.transform.Find("InstructionTextImage13").GetComponent<Image>();
			Image instructionImage14 = infoObject.transform.Find("InstructionTextImage14").GetComponent<Image>();
			// Controller layout: each row gets a localised label, and the images carry the button
			// glyphs.
			if (agent.controllerType != "Keyboard")
			{
				instructionText1.text = gc.nameDB.GetName("StartingMove", "Interface");
				instructionText2.text = gc.nameDB.GetName("StartingAim", "Interface");
				instructionText3.text = gc.nameDB.GetName("StartingAttack", "Interface");
				instructionText4.text = gc.nameDB.GetName("StartingSpecialAbility", "Interface");
				instructionText5.text = gc.nameDB.GetName("StartingInteract", "Interface");
				instructionText6.text = gc.nameDB.GetName("StartingInventory", "Interface");
				instructionText7.text = gc.nameDB.GetName("StartingQuests", "Interface");
				instructionText8.text = gc.nameDB.GetName("StartingCancel", "Interface");
				instructionText9.text = gc.nameDB.GetName("StartingStats", "Interface");
				instructionText10.text = gc.nameDB.GetName("StartingToolbar", "Interface");
				instructionText11.text = gc.nameDB.GetName("StartingCycle", "Interface");
				instructionText12.text = gc.nameDB.GetName("StartingExtraInfo", "Interface");
				// The last row depends on coop mode: teleport to objective in other modes,
				// teleport to the other player in coop.
				if (!gc.coopMode)
				{
					instructionText13.text = gc.nameDB.GetName("StartingTeleportToObjective", "Interface");
				}
				else
				{
					instructionText13.text = gc.nameDB.GetName("StartingTeleportToOtherPlayer", "Interface");
				}
				Vector3 position1 = instructionText1.rectTransform.localPosition;
				Vector3 position2 = instructionText2.rectTransform.localPosition;
				Vector3 position3 = instructionText3.rectTransform.localPosition;
				Vector3 position4 = instructionText4.rectTransform.localPosition;
				Vector3 position5 = instructionText5.rectTransform.localPosition;
				Vector3 position6 = instructionText6.rectTransform.localPosition;
				Vector3 position7 = instructionText7.rectTransform.localPosition;
				Vector3 position8 = instructionText8.rectTransform.localPosition;
				Vector3 position9 = instructionText9.rectTransform.localPosition;
				Vector3 position10 = instructionText10.rectTransform.localPosition;
				Vector3 position11 = instructionText11.rectTransform.localPosition;
				Vector3 position12 = instructionText12.rectTransform.localPosition;
				Vector3 position13 = instructionText13.rectTransform.localPosition;
				// One-time shift that lines every row up with row 1's x. For example, if row 1
				// sits at x = -300, rows 1 to 10, 12 and 13 move to -280 and row 11 to -240. Rows
				// 12 and 13 take row 10's z.
				if (!didSetStartingInfo && !didSetStartingInfoPositions)
				{
					instructionText1.rectTransform.localPosition = new Vector3(position1.x + 20f, position1.y, position1.z);
					instructionText2.rectTransform.localPosition = new Vector3(position1.x + 20f, position2.y, position2.z);
					instructionText3.rectTransform.localPosition = new Vector3(position1.x + 20f, position3.y, position3.z);
					instructionText4.rectTransform.localPosition = new Vector3(position1.x + 20f, position4.y, position4.z);
					instructionText5.rectTransform.localPosition = new Vector3(position1.x + 20f, position5.y, position5.z);
					instructionText6.rectTransform.localPosition = new Vector3(position1.x + 20f, position6.y, position6.z);
					instructionText7.rectTransform.localPosition = new Vector3(position1.x + 20f, position7.y, position7.z);
					instructionText8.rectTransform.localPosition = new Vector3(position1.x + 20f, position8.y, position8.z);
					instructionText9.rectTransform.localPosition = new Vector3(position1.x + 20f, position9.y, position9.z);
					instructionText10.rectTransform.localPosition = new Vector3(position1.x + 20f, position10.y, position10.z);
					instructionText11.rectTransform.localPosition = new Vector3(position1.x + 60f, position11.y, position11.z);
					instructionText12.rectTransform.localPosition = new Vector3(position1.x + 20f, position12.y, position10.z);
					instructionText13.rectTransform.localPosition = new Vector3(position1.x + 20f, position13.y, position10.z);
					// The flag is written to every GUI, and GUIs 2 to 4 are in try blocks so
					// absent ones are skipped; no later GUI repeats the shift.
					gc.worldSpaceGUI.didSetStartingInfoPositions = true;
					try
					{
						gc.worldSpaceGUI2.didSetStartingInfoPositions = true;
					}
					catch
					{
					}
					try
					{
						gc.worldSpaceGUI3.didSetStartingInfoPositions = true;
					}
					catch
					{
					}
					try
					{
						gc.worldSpaceGUI4.didSetStartingInfoPositions = true;
					}
					catch
					{
					}
				}
				if (gc.demoMode)
				{
					SetTooltipImages();
				}
				// Player 1 reads rewired player 0's "Gamepad" joystick map for joystick assignment
				// 0. Any other player reads rewired player 1's map for assignment 1, and both
				// inner branches give that same call.
				Rewired.ControllerMap controllerMap = ((agent.isPlayer != 1) ? ((!gc.debugMode || !(gc.playerAgent.controllerTypeSpecific == "Keyboard") && !(gc.sessionDataBig.player1Controller == "Keyboard")) ? gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(Rewired.ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad") : gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(Rewired.ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad")) : gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(Rewired.ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad"));
				// Element names are collected in map order; indices 6 and 7 later pick the
				// inventory instruction glyphs, so a map with fewer than eight entries throws into
				// the catch.
				List<string> buttonNames = new List<string>();
				try
				{
					if (controllerMap != null)
					{
						foreach (Rewired.ActionElementMap elementMap in controllerMap.AllMaps)
						{
							buttonNames.Add(elementMap.elementIdentifierName);
						}
						instructionImage1.sprite = gc.playerControl.buttonAnalogL;
						instructionImage2.sprite = gc.playerControl.buttonAnalogR;
						// Console builds use fixed glyphs. On Switch the X and Y glyphs trade
						// places for the inventory and quests rows.
						if (gc.consoleVersion)
						{
							instructionImage3.sprite = gc.playerControl.buttonRT;
							instructionImage4.sprite = gc.playerControl.buttonLT;
							instructionImage5.sprite = gc.playerControl.buttonA;
							instructionImage6.sprite = (gc.switchVersion ? gc.playerControl.buttonY : gc.playerControl.buttonX);
							instructionImage7.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
							instructionImage8.sprite = gc.playerControl.buttonB;
							instructionImage9.sprite = gc.playerControl.buttonBack;
							instructionImage10.sprite = gc.playerControl.buttonDPad;
							instructionImage11.sprite = gc.playerControl.buttonLB;
							instructionImage12.sprite = gc.playerControl.buttonRB;
							instructionImage13.sprite = gc.playerControl.buttonA;
							instructionImage14.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
							instructionImage3.sprite = gc.playerControl.buttonRT;
							instructionImage4.sprite = gc.playerControl.buttonLT;
							instructionImage5.sprite = gc.playerControl.buttonA;
							instructionImage6.sprite = (gc.switchVersion ? gc.playerControl.buttonY : gc.playerControl.buttonX);
							instructionImage7.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
							instructionImage8.sprite = gc.playerControl.buttonB;
							instructionImage9.sprite = gc.playerControl.buttonBack;
							instructionImage10.sprite = gc.playerControl.buttonDPad;
							instructionImage11.sprite = gc.playerControl.buttonLB;
							instructionImage12.sprite = gc.playerControl.buttonRB;
							instructionImage13.sprite = gc.playerControl.buttonA;
							instructionImage14.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
						}
						else
						{
							// Each action's glyph is looked up first by button map and then by
							// element map. When both exist, the element map result wins; an
							// unmapped action keeps the glyph already on the image.
							if (controllerMap.GetFirstButtonMapWithAction("AttackJ") != null)
							{
								instructionImage3.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("AttackJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("SpecialAbilityJ") != null)
							{
								instructionImage4.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("SpecialAbilityJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("InteractJ") != null)
							{
								instructionImage5.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("InventoryJ") != null)
							{
								instructionImage6.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("InventoryJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("QuestsJ") != null)
							{
								instructionImage7.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("CancelJ") != null)
							{
								instructionImage8.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("CancelJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("StatsJ") != null)
							{
								instructionImage9.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("StatsJ").elementIdentifierName);
							}
							instructionImage10.sprite = gc.playerControl.buttonDPad;
							if (controllerMap.GetFirstButtonMapWithAction("SelectPrevJ") != null)
							{
								instructionImage11.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("SelectPrevJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("SelectNextJ") != null)
							{
								instructionImage12.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("SelectNextJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("InteractJ") != null)
							{
								instructionImage13.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstButtonMapWithAction("QuestsJ") != null)
							{
								instructionImage14.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("AttackJ") != null)
							{
								instructionImage3.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("AttackJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("SpecialAbilityJ") != null)
							{
								instructionImage4.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("SpecialAbilityJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("InteractJ") != null)
							{
								instructionImage5.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("InteractJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("InventoryJ") != null)
							{
								instructionImage6.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("InventoryJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("QuestsJ") != null)
							{
								instructionImage7.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("QuestsJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("CancelJ") != null)
							{
								instructionImage8.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("CancelJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("StatsJ") != null)
							{
								instructionImage9.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("StatsJ").elementIdentifierName);
							}
							instructionImage10.sprite = gc.playerControl.buttonDPad;
							if (controllerMap.GetFirstElementMapWithAction("SelectPrevJ") != null)
							{
								instructionImage11.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("SelectPrevJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("SelectNextJ") != null)
							{
								instructionImage12.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("SelectNextJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("InteractJ") != null)
							{
								instructionImage13.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("InteractJ").elementIdentifierName);
							}
							if (controllerMap.GetFirstElementMapWithAction("QuestsJ") != null)
							{
								instructionImage14.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstElementMapWithAction("QuestsJ").elementIdentifierName);
							}
						}
						// The inventory interface's own instruction glyphs come from the seventh
						// and eighth map entries plus fixed D-pad and right-trigger sprites.
						mainGUI.invInterface.instructionTextImage1.sprite = gc.menuGUI.GetButtonSprite(buttonNames[6]);
						mainGUI.invInterface.instructionTextImage2.sprite = gc.menuGUI.GetButtonSprite(buttonNames[7]);
						mainGUI.invInterface.instructionTextImage3.sprite = gc.playerControl.buttonDPad;
						mainGUI.invInterface.instructionTextImage4.sprite = gc.playerControl.buttonRT;
						SetTooltipImages();
					}
					else
					{
						instructionImage1.sprite = gc.playerControl.buttonAnalogL;
						instructionImage2.sprite = gc.playerControl.buttonAnalogR;
						instructionImage3.sprite = gc.playerControl.buttonRT;
						instructionImage4.sprite = gc.playerControl.buttonLT;
						instructionImage5.sprite = gc.playerControl.buttonA;
						instructionImage6.sprite = (gc.switchVersion ? gc.playerControl.buttonY : gc.playerControl.buttonX);
						instructionImage7.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
						instructionImage8.sprite = gc.playerControl.buttonB;
						instructionImage9.sprite = gc.playerControl.buttonBack;
						instructionImage10.sprite = gc.playerControl.buttonDPad;
						instructionImage11.sprite = gc.playerControl.buttonLB;
						instructionImage12.sprite = gc.playerControl.buttonRB;
						instructionImage13.sprite = gc.playerControl.buttonA;
						instructionImage14.sprite = (gc.switchVersion ? gc.playerControl.buttonX : gc.playerControl.buttonY);
						mainGUI.invInterface.instructionTextImage1.sprite = gc.playerControl.buttonA;
						mainGUI.invInterface.instructionTextImage2.sprite = gc.playerControl.buttonB;
						mainGUI.invInterface.instructionTextImage3.sprite = gc.playerControl.buttonDPad;
						mainGUI.invInterface.instructionTextImage4.sprite = gc.playerControl.buttonRT;
						SetTooltipImages();
					}
				}
				catch
				{
					Debug.LogError("Failed to load buttons");
				}
			}
			else
			{
				// The keyboard layout always reads rewired player 0's keyboard map. Each row
				// becomes rich text "<color=yellow>KEY</color> - label", and rows whose action has
				// no binding keep their prior text.
				Rewired.ControllerMap keyMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(Rewired.ControllerType.Keyboard, 0, "Keyboard");
				List<string> keyNames = new List<string>();
				foreach (Rewired.ActionElementMap elementMap in keyMap.AllMaps)
				{
					keyNames.Add(elementMap.elementIdentifierName);
				}
				// The movement row joins the first four keyboard entries in the order 3, 2, 0, 1,
				// so the map must have at least four entries.
				instructionText1.text = "<color=yellow>" + gc.menuGUI.FixText(keyNames[3]) + ", " + gc.menuGUI.FixText(keyNames[2]) + ", " + gc.menuGUI.FixText(keyNames[0]) + ", " + gc.menuGUI.FixText(keyNames[1]) + "</color> - " + gc.nameDB.GetName("StartingMove", "Interface");
				if (keyMap.GetFirstButtonMapWithAction("InteractK") != null)
				{
					instructionText4.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingInteract", "Interface");
				}
				if (keyMap.GetFirstButtonMapWithAction("InventoryK") != null)
				{
					instructionText5.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("InventoryK").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingInventory", "Interface");
				}
				if (keyMap.GetFirstButtonMapWithAction("QuestsK") != null)
				{
					instructionText6.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("QuestsK").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingQuests", "Interface");
				}
				if (keyMap.GetFirstButtonMapWithAction("StatsK") != null)
				{
					instructionText7.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("StatsK").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingStats", "Interface");
				}
				instructionText8.text = "<color=yellow>" + gc.nameDB.GetName("StartingNums", "Interface") + "</color> - " + gc.nameDB.GetName("StartingToolbar", "Interface");
				instructionText9.text = "<color=yellow>" + gc.nameDB.GetName("StartingMouseWheel", "Interface") + "</color> - " + gc.nameDB.GetName("StartingCycle", "Interface");
				if (keyMap.GetFirstButtonMapWithAction("UseHealthK") != null)
				{
					instructionText10.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("UseHealthK").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingUseHealth", "Interface");
				}
				if (keyMap.GetFirstButtonMapWithAction("ExtraInfo") != null)
				{
					instructionText11.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("ExtraInfo").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingExtraInfo", "Interface");
				}
				if (!gc.coopMode)
				{
					if (keyMap.GetFirstButtonMapWithAction("TeleportToObjective") != null)
					{
						instructionText12.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("TeleportToObjective").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingTeleportToObjective2", "Interface");
					}
				}
				else if (keyMap.GetFirstButtonMapWithAction("TeleportToObjective") != null)
				{
					instructionText12.text = "<color=yellow>" + gc.menuGUI.FixText(keyMap.GetFirstButtonMapWithAction("TeleportToObjective").elementIdentifierName) + "</color> - " + gc.nameDB.GetName("StartingTeleportToOtherPlayer", "Interface");
				}
				// The keyboard layout uses only twelve rows, so the thirteenth is blanked.
				instructionText13.text = "";
				keyNames.Clear();
				// Attack and special ability come from the first two entries of the mouse map, run
				// through FixText twice.
				keyMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(Rewired.ControllerType.Mouse, 0, "Keyboard");
				keyNames = new List<string>();
				foreach (Rewired.ActionElementMap elementMap in keyMap.AllMaps)
				{
					keyNames.Add(elementMap.elementIdentifierName);
				}
				instructionText2.text = "<color=yellow>" + gc.menuGUI.FixText(gc.menuGUI.FixText(keyNames[0])) + "</color> - " + gc.nameDB.GetName("StartingAttack", "Interface");
				instructionText3.text = "<color=yellow>" + gc.menuGUI.FixText(gc.menuGUI.FixText(keyNames[1])) + "</color> - " + gc.nameDB.GetName("StartingSpecialAbility2", "Interface");
				// Key names are written into the text itself, so all fourteen glyph images are
				// hidden.
				instructionImage1.enabled = false;
				instructionImage2.enabled = false;
				instructionImage3.enabled = false;
				instructionImage4.enabled = false;
				instructionImage5.enabled = false;
				instructionImage6.enabled = false;
				instructionImage7.enabled = false;
				instructionImage8.enabled = false;
				instructionImage9.enabled = false;
				instructionImage10.enabled = false;
				instructionImage11.enabled = false;
				instructionImage12.enabled = false;
				instructionImage13.enabled = false;
				instructionImage14.enabled = false;
			}
		}
		// The panels are filled first and then hidden when removal was requested.
		if (destroyStartingInfo && startingInfo != null)
		{
			startingInfo.gameObject.SetActive(value: false);
			startingInfo2.gameObject.SetActive(value: false);
		}
		// didSetStartingInfoRevert releases any GUI waiting at the top of this coroutine on the
		// first GUI.
		didSetStartingInfo = true;
		didSetStartingInfoRevert = true;
	}

	/// <summary>
	/// Runs once per GUI. It writes fixed gamepad glyphs into the first two entries of each tooltip
	/// image array, so mainGUI must be bound and each array must hold at least two entries.
	/// </summary>
	public void SetTooltipImages()
	{
		if (!didSetTooltipImages)
		{
			for (int i = 0; i < 2; i++)
			{
				mainGUI.invInterface.tooltipButtonImage2[i].sprite = gc.playerControl.buttonDPad;
				mainGUI.invInterface.tooltipButtonImage3[i].sprite = gc.playerControl.buttonRT;
				mainGUI.invInterface.tooltipButtonImage4[i].sprite = gc.playerControl.buttonLT;
				mainGUI.invInterface.tooltipButtonImage[i].sprite = gc.playerControl.buttonA;
			}
			didSetTooltipImages = true;
		}
	}

	public void ShowObjectButtons(GameObject go, List<string> buttons, List<string> buttonsExtra, List<int> buttonPrices)
	{
		// An empty list ends the interaction at once and opens nothing.
		if (buttons.Count == 0)
		{
			go.GetComponent<PlayfieldObject>().StopInteraction();
			return;
		}
		// The open sound is skipped when an electronics success sound played recently.
		if (!gc.audioHandler.soundsPlayingRecently.Contains("OperatingElectronicsSuccess"))
		{
			gc.audioHandler.Play(agent, "ShowInterface");
		}
		agent.mainGUI.invInterface.HideTarget();
		if (agent.mainGUI.invInterface.draggedInvItem != null)
		{
			agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		// Names and prices from the previous menu are cleared before the new ones are written.
		foreach (ObjectButton objectButton in ObjectButtonList)
		{
			objectButton.buttonName = "";
			objectButton.buttonPrice = 0;
		}
		openedObjectButtons = true;
		openedObjectButtons2 = true;
		// Goes through agent.worldSpaceGUI, which may be another instance; the raycaster is
		// enabled only when player 1 uses a keyboard.
		agent.worldSpaceGUI.objectButtons.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			agent.worldSpaceGUI.objectButtons.GetComponent<GraphicRaycaster>().enabled = true;
		}
		ShowObjectNameDisplay();
		StartCoroutine(mainGUI.ShowInterfaceAnim("ObjectButtons"));
		StartCoroutine(mainGUI.ShowInterfaceAnim("ObjectNameDisplay"));
		// Single-player mode anchors the menu on the object; in split modes
		// WorldSpaceGUILateUpdate places it.
		if (!gc.coopMode && !gc.fourPlayerMode)
		{
			objectButtons.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 0f);
		}
		interactionObject = go;
		// "Done" is appended to the caller's own list, so the list handed in ends up modified.
		if (!buttons.Contains("Done"))
		{
			buttons.Add("Done");
		}
		int buttonIndex = 0;
		foreach (string buttonName in buttons)
		{
			GameObject buttonObject = objectButtons.transform.GetChild(0).transform.GetChild(buttonIndex).gameObject;
			ButtonHelper buttonHelper = buttonObject.GetComponent<ButtonHelper>();
			buttonObject.SetActive(value: true);
			buttonHelper.justOpened = true;
			// Edge sprites by position. With three buttons, 0 gets edgesNoBottom, 1 gets
			// edgesNoTopOrBottom and 2 gets edgesNoTop. A lone button at index 0 gets
			// edgesNoBottom.
			if (buttonIndex == 0)
			{
				buttonHelper.buttonEdgesImage.sprite = buttonHelper.edgesNoBottom;
			}
			else if (buttonIndex == buttons.Count - 1)
			{
				buttonHelper.buttonEdgesImage.sprite = buttonHelper.edgesNoTop;
			}
			else
			{
				buttonHelper.buttonEdgesImage.sprite = buttonHelper.edgesNoTopOrBottom;
			}
			Text buttonText = objectButtons.transform.GetChild(0).transform.GetChild(buttonIndex).gameObject.transform.Find("Text")
				.GetComponent<Text>();
			// Kick and Ban menus show names as given; every other menu localises them through
			// nameDB.
			if (agent.personalObjectButtonsType == "Kick" || agent.personalObjectButtonsType == "Ban")
			{
				buttonText.text = buttonName;
			}
			else
			{
				buttonText.text = gc.nameDB.GetName(buttonName, "Interface");
			}
			// Extra text is appended only for indices that buttonsExtra covers.
			if (buttonsExtra.Count > 0 && buttonIndex <= buttonsExtra.Count - 1)
			{
				buttonText.text += buttonsExtra[buttonIndex];
			}
			ObjectButtonList[buttonIndex].buttonName = buttonName;
			// A price of 0, or a missing price, adds no suffix. The code writes 6789 as " - 1 "
			// plus the localised Banana name and 6666 as " - " plus HiringVoucher; any other
			// value, such as 50, becomes " - $50". The price is stored so PressedButton forwards
			// it.
			if (buttonIndex <= buttonPrices.Count - 1 && buttonPrices[buttonIndex] != 0)
			{
				if (buttonPrices[buttonIndex] == 6789)
				{
					buttonText.text = buttonText.text + " - 1 " + gc.nameDB.GetName("Banana", "Interface");
					ObjectButtonList[buttonIndex].buttonPrice = buttonPrices[buttonIndex];
				}
				else if (buttonPrices[buttonIndex] == 6666)
				{
					buttonText.text = buttonText.text + " - " + gc.nameDB.GetName("HiringVoucher", "Interface");
					ObjectButtonList[buttonIndex].buttonPrice = buttonPrices[buttonIndex];
				}
				else
				{
					buttonText.text = buttonText.text + " - $" + buttonPrices[buttonIndex];
					ObjectButtonList[buttonIndex].buttonPrice = buttonPrices[buttonIndex];
				}
			}
			buttonIndex++;
		}
		timeOnObjectButtons = 0.25f;
		intObject = go;
		// When the target is an agent, the player's box and limited invisibility effects are
		// removed.
		if (go.GetComponent<PlayfieldObject>().playfieldObjectType == "Agent")
		{
			agent.statusEffects.TempExitBox();
			agent.statusEffects.RemoveInvisibleLimited();
		}
		// Gamepad selection starts on the first button.
		mainGUI.curSelected = objectButtons.transform.GetChild(0).transform.GetChild(0).GetComponent<Selectable>();
		mainGUI.curSelectedChild = 0;
		mainGUI.HideEverything();
	}

	public void HideObjectButtons()
	{
		// The close sound is suppressed when any listed clip sits in gc.soundHelperList with
		// clipTicks of 0.
		if (openedObjectButtons)
		{
			bool playSound = true;
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if ((gc.soundHelperList[i].clipName == "DoorKnock" || gc.soundHelperList[i].clipName == "AgentOK" || gc.soundHelperList[i].clipName == "AgentJoin" || gc.soundHelperList[i].clipName == "BuyItem" || gc.soundHelperList[i].clipName == "ShowInterface" || gc.soundHelperList[i].clipName == "RapOnWindow" || gc.soundHelperList[i].clipName == "SelectItem" || gc.soundHelperList[i].clipName == "Operating" || gc.soundHelperList[i].clipName == "AgentRevive" || gc.soundHelperList[i].clipName == "SecurityShutdown" || gc.soundHelperList[i].clipName == "Heal" || gc.soundHelperList[i].clipName == "BeginCombine" || gc.soundHelperList[i].clipName == "HighVolume" || gc.soundHelperList[i].clipName == "SellItem" || gc.soundHelperList[i].clipName == "TakeMoney" || gc.soundHelperList[i].clipName == "ToiletPurge" || gc.soundHelperList[i].clipName == "InstallMalware" || gc.soundHelperList[i].clipName == "SatelliteBroadcast" || gc.soundHelperList[i].clipName == "SatelliteAdjust" || gc.soundHelperList[i].clipName == "ToiletTeleportIn" || gc.soundHelperList[i].clipName == "SpinRecordSuccess" || gc.soundHelperList[i].clipName == "SpinRecordFail" || gc.soundHelperList[i].clipName == "ATMDeposit" || gc.soundHelperList[i].clipName == "ThrowMoneyInWell" || gc.soundHelperList[i].clipName == "ChatMessage" || gc.soundHelperList[i].clipName == "BuyItem" || gc.soundHelperList[i].clipName == "RefillWaterCannon" || gc.soundHelperList[i].clipName == "DoorOpen" || gc.soundHelperList[i].clipName == "MeleeHitAgentCutSmallClients" || gc.soundHelperList[i].clipName == "ChatCommand" || gc.soundHelperList[i].clipName == "UseSyringe" || gc.soundHelperList[i].clipName == "DeliverPackage" || gc.soundHelperList[i].clipName == "OilChangeHealth" || gc.soundHelperList[i].clipName == "EnterMech" || gc.soundHelperList[i].clipName == "Success" || gc.soundHelperList[i].clipName == "CantDo") && gc.soundHelperList[i].clipTicks == 0)
				{
					playSound = false;
				}
			}
			if (playSound && !dontPlayCloseSound)
			{
				gc.audioHandler.Play(agent, "HideInterface");
			}
		}
		openedObjectButtons = false;
		// Before loadComplete the buttons and canvas are switched off directly. After it, the
		// close animation starts at most once per frame through justClosedObjectButtons.
		if (!gc.loadComplete)
		{
			foreach (Transform item in objectButtons.transform.GetChild(0).transform)
			{
				item.gameObject.SetActive(value: false);
			}
			agent.worldSpaceGUI.objectButtons.GetComponent<Canvas>().enabled = false;
			agent.worldSpaceGUI.objectButtons.GetComponent<GraphicRaycaster>().enabled = false;
		}
		else if (!justClosedObjectButtons)
		{
			justClosedObjectButtons = true;
			StartCoroutine(mainGUI.HideInterfaceAnim("ObjectButtons"));
		}
		// Names are set to null here, whereas ShowObjectButtons resets them to an empty string.
		foreach (ObjectButton objectButton in ObjectButtonList)
		{
			objectButton.buttonName = null;
		}
		overInterface = false;
	}

	public void RefreshObjectButtons(PlayfieldObject myObject)
	{
		StartCoroutine(RefreshObjectButtons2(myObject));
	}

	/// <summary>
	/// Keeps the selected index, waits one frame, clears every button and asks the object for its
	/// buttons again. The menu reopens with the same index selected only when the object had more
	/// than two buttons before the push, or is an elevator; otherwise the interaction ends.
	/// </summary>
	public IEnumerator RefreshObjectButtons2(PlayfieldObject myObject)
	{
		int myButtonNum = mainGUI.curSelectedChild;
		yield return null;
		foreach (Transform item in objectButtons.transform.GetChild(0).transform)
		{
			item.gameObject.SetActive(value: false);
		}
		myObject.DetermineButtons();
		if (myObject.buttonsBeforePush > 2 || myObject.objectName == "Elevator")
		{
			myObject.ShowObjectButtons();
			mainGUI.curSelected = objectButtons.transform.GetChild(0).transform.GetChild(myButtonNum).GetComponent<Selectable>();
			mainGUI.curSelectedChild = myButtonNum;
		}
		else
		{
			myObject.StopInteraction();
		}
	}

	/// <summary>
	/// Idempotent: a second call while the panel is open does nothing.
	/// </summary>
	public void ShowObjectNameDisplay()
	{
		if (!openedObjectNameDisplay)
		{
			openedObjectNameDisplay = true;
			objectNameDisplay.GetComponent<Canvas>().enabled = true;
			StartCoroutine(mainGUI.ShowInterfaceAnim("ObjectNameDisplay"));
		}
	}

	/// <summary>
	/// Before loadComplete the canvas is disabled outright. When the panel is already closed after
	/// loading, the agent's lingering far and counter flags are cleared on the next frame instead.
	/// </summary>
	public void HideObjectNameDisplay()
	{
		if (!gc.loadComplete)
		{
			objectNameDisplay.GetComponent<Canvas>().enabled = false;
		}
		if (openedObjectNameDisplay || !gc.loadComplete)
		{
			openedObjectNameDisplay = false;
			if (!gc.loadComplete)
			{
				objectNameDisplay.GetComponent<Canvas>().enabled = false;
			}
			StartCoroutine(mainGUI.HideInterfaceAnim("ObjectNameDisplay"));
		}
		else
		{
			StartCoroutine(HideObjectNameDisplay2());
		}
	}

	private IEnumerator HideObjectNameDisplay2()
	{
		yield return null;
		// These flags feed the placement branches in WorldSpaceGUILateUpdate, so clearing them
		// stops the panels from following the old interaction layout.
		agent.wasInteractingCounter = false;
		agent.wasInteractingFar = false;
	}

	/// <summary>
	/// In coop mode the press runs when the left mouse button was released this frame, or when
	/// rewired player 1 did not press UISubmit this frame. Four-player mode checks rewired players
	/// 1 to 3; single-player mode always runs it.
	/// </summary>
	public void PressedButtonMouse(int buttonNum)
	{
		if (gc.coopMode)
		{
			if (Input.GetMouseButtonUp(0) || !gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit"))
			{
				PressedButton(buttonNum);
			}
		}
		else if (gc.fourPlayerMode)
		{
			if (Input.GetMouseButtonUp(0) || (!gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit") && !gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit") && !gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit")))
			{
				PressedButton(buttonNum);
			}
		}
		else
		{
			PressedButton(buttonNum);
		}
	}

	/// <summary>
	/// buttonNum is 1-based: button 1 reads ObjectButtonList[0], and 0 would throw.
	/// </summary>
	public void PressedButton(int buttonNum)
	{
		if (interactionObject != null)
		{
			// Records the object's button count before the press; RefreshObjectButtons2 uses it to
			// decide whether to reopen the menu.
			interactionObject.GetComponent<PlayfieldObject>().buttonsBeforePush = interactionObject.GetComponent<PlayfieldObject>().buttons.Count;
		}
		if (ObjectButtonList[buttonNum - 1].buttonName != "Done" && ObjectButtonList[buttonNum - 1].buttonName != "Open")
		{
			agent.statusEffects.TempExitBox();
			agent.statusEffects.RemoveInvisibleLimited();
			// For any button but Done, Open and ReadEmail, one of the item used to interact is
			// spent the first time per object; hackingToolUsed blocks a second charge. A failure
			// drops the item reference.
			if (agent.interactingUsingItem != null && interactionObject != null && agent.interactingUsingItem.invItemName != "" && ObjectButtonList[buttonNum - 1].buttonName != "ReadEmail" && !interactionObject.GetComponent<PlayfieldObject>().hackingToolUsed)
			{
				try
				{
					agent.interactingUsingItem.database.SubtractFromItemCount(agent.interactingUsingItem, 1);
					interactionObject.GetComponent<PlayfieldObject>().hackingToolUsed = true;
				}
				catch
				{
					agent.interactingUsingItem = null;
				}
			}
		}
		// Presses are ignored while a panel animation is playing. A non-zero price is passed
		// along, so the object sees the same price the label showed.
		if (!mainGUI.interfaceAnimPlaying && interactionObject != null)
		{
			if (ObjectButtonList[buttonNum - 1].buttonPrice == 0)
			{
				interactionObject.GetComponent<PlayfieldObject>().PressedButton(ObjectButtonList[buttonNum - 1].buttonName);
			}
			else
			{
				interactionObject.GetComponent<PlayfieldObject>().PressedButton(ObjectButtonList[buttonNum - 1].buttonName, ObjectButtonList[buttonNum - 1].buttonPrice);
			}
			overInterface = false;
		}
	}

	/// <summary>
	/// Forwards hover to the object by button name; it needs interactionObject to be set.
	/// </summary>
	public void EnteredButton(int buttonNum)
	{
		if (!mainGUI.interfaceAnimPlaying)
		{
			interactionObject.GetComponent<PlayfieldObject>().EnteredButton(ObjectButtonList[buttonNum - 1].buttonName);
		}
	}

	/// <summary>
	/// Parameterless versions only enable the canvas; the raycaster is turned on only when player 1
	/// uses a keyboard.
	/// </summary>
	public void ShowChest()
	{
		chest.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			chest.GetComponent<GraphicRaycaster>().enabled = true;
		}
	}

	public void ShowChest(GameObject go, InvDatabase invDatabase, Agent interactingAgent)
	{
		// Captures the helper's interaction object on entry, and writes it back near the end
		// whatever the calls in between did to it.
		GameObject interactionObject = interactingAgent.interactionHelper.interactionObject;
		// An empty inventory opens nothing: the interaction ends, the chest stops being
		// interactable and the agent says the EmptyChest line.
		if (invDatabase.isEmpty())
		{
			go.GetComponent<PlayfieldObject>().StopInteraction();
			go.GetComponent<PlayfieldObject>().MakeChestNonInteractable();
			interactingAgent.SayDialogue("EmptyChest");
			return;
		}
		openedChest2 = true;
		agent.mainGUI.invInterface.HideTarget();
		if (agent.controllerType != "Keyboard" && agent.mainGUI.invInterface.draggedInvItem != null)
		{
			agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		if (!interactingAgent.mainGUI.openedInventory)
		{
			interactingAgent.mainGUI.ShowInventory();
		}
		interactingAgent.mainGUI.invInterface.chestDatabase = invDatabase;
		if (!gc.coopMode && !gc.fourPlayerMode)
		{
			// Single-player mode starts the panel up and to the right of the object;
			// WorldSpaceGUILateUpdate repositions it each frame after that.
			chest.transform.position = new Vector3(go.transform.position.x + 1.28f, go.transform.position.y + 0.64f, 0f);
		}
		interactingAgent.mainGUI.invInterface.justOpenedChest = true;
		openedChest = true;
		chest.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			chest.GetComponent<GraphicRaycaster>().enabled = true;
		}
		StartCoroutine(mainGUI.ShowInterfaceAnim("Chest"));
		HideUseOn(interactingAgent);
		interactingAgent.mainGUI.invInterface.UpdateInvInterface();
		intObject = go;
		agent.statusEffects.TempExitBox();
		agent.statusEffects.RemoveInvisibleLimited();
		mainGUI.curSelected = takeAllButton.GetComponent<Selectable>();
		if (agent.controllerType != "Keyboard")
		{
			// Controller players get the tooltip for the first chest slot straight away.
			mainGUI.invInterface.ShowTooltip(Vector3.zero, mainGUI.invInterface.Slots[mainGUI.invInterface.firstChestSlot]);
		}
		mainGUI.invInterface.transparentInventory = false;
		interactingAgent.interactionHelper.interactionObject = interactionObject;
		// The object's parent must carry an ObjectReal, which is marked as in use by this agent.
		interactionObject.transform.parent.GetComponent<ObjectReal>().interactingAgent = interactingAgent;
		interactionObject.transform.parent.GetComponent<ObjectReal>().someoneInteracting = true;
		// In single-player mode with a controller, the world-space tooltip moves under the chest's
		// tooltip parent and starts at y -1000 before SetTooltipPosition places it.
		if (agent.controllerType != "Keyboard" && !gc.coopMode && !gc.fourPlayerMode)
		{
			mainGUI.invInterface.tooltipWorldSpace.SetActive(value: true);
			mainGUI.invInterface.tooltipWorldSpace.transform.SetParent(mainGUI.invInterface.tooltipParentChest);
			mainGUI.invInterface.tooltipWorldSpace.transform.localPosition = new Vector3(mainGUI.invInterface.tooltipWorldSpace.transform.localPosition.x, -1000f, mainGUI.invInterface.tooltipWorldSpace.transform.localPosition.z);
			mainGUI.invInterface.tooltipInvslot = mainGUI.invInterface.Slots[mainGUI.invInterface.firstChestSlot];
			mainGUI.invInterface.SetTooltipPosition("High", "Under");
		}
	}

	public void HideChest(Agent interactingAgent)
	{
		// The close sound plays only when the chest was open and none of the listed sounds played
		// recently.
		if (openedChest && !gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !gc.audioHandler.soundsPlayingRecently.Contains("SelectItem") && !gc.audioHandler.soundsPlayingRecently.Contains("TakeMoney") && !gc.audioHandler.soundsPlayingRecently.Contains("BuyItem"))
		{
			gc.audioHandler.Play(agent, "HideInterface");
		}
		// With a null agent the method returns after the sound, leaving the flags untouched.
		if (!(interactingAgent != null))
		{
			return;
		}
		// Hovered chest slots are exited first so no slot is left marked as hovered once the panel
		// closes.
		foreach (InvSlot slot in interactingAgent.mainGUI.AllSlots)
		{
			if (slot.overSlot && slot.slotType == "Chest")
			{
				slot.ExitSlot();
			}
		}
		mainGUI.curSelected = null;
		openedChest = false;
		openedChest2 = false;
		if (!gc.loadComplete)
		{
			chest.GetComponent<Canvas>().enabled = false;
			chest.GetComponent<GraphicRaycaster>().enabled = false;
		}
		else if (!justClosedChest)
		{
			justClosedChest = true;
			StartCoroutine(mainGUI.HideInterfaceAnim("Chest"));
		}
		interactionObject = null;
	}

	/// <summary>
	/// With takeAllClose set, the inventory closes without taking anything. Otherwise TakeAll runs,
	/// and a false result keeps the inventory open. justClosedInterface is set for controllers, or
	/// for a keyboard player who pressed Interact.
	/// </summary>
	public void TakeAllFromChest()
	{
		bool closeInventory = true;
		if (!takeAllClose && !agent.inventory.TakeAll())
		{
			closeInventory = false;
		}
		if (closeInventory)
		{
			mainGUI.HideInventory();
			if (agent.controllerType != "Keyboard" || (agent.controllerType == "Keyboard" && gc.playerControl.keyCheck(buttonType.Interact, agent)))
			{
				mainGUI.invInterface.justClosedInterface = true;
			}
		}
	}

	public void ShowNPCChest()
	{
		npcChest.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			npcChest.GetComponent<GraphicRaycaster>().enabled = true;
		}
	}

	public void ShowNPCChest(GameObject go, InvDatabase invDatabase, Agent interactingAgent, bool isSpecialDatabase)
	{
		// Closes the object buttons silently, because the flag suppresses their close sound for
		// this one call.
		dontPlayCloseSound = true;
		HideObjectButtons();
		dontPlayCloseSound = false;
		if (!interactingAgent.mainGUI.openedInventory)
		{
			interactingAgent.mainGUI.ShowInventory();
		}
		agent.mainGUI.invInterface.HideTarget();
		if (agent.mainGUI.invInterface.draggedInvItem != null)
		{
			agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		interactingAgent.mainGUI.invInterface.chestDatabase = invDatabase;
		if (!gc.coopMode && !gc.fourPlayerMode)
		{
			npcChest.transform.position = new Vector3(go.transform.position.x + 1.28f, go.transform.position.y + 0.64f, 0f);
		}
		interactingAgent.mainGUI.invInterface.justOpenedChest = true;
		openedNPCChest = true;
		npcChest.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			npcChest.GetComponent<GraphicRaycaster>().enabled = true;
		}
		StartCoroutine(mainGUI.ShowInterfaceAnim("NPCChest"));
		// Records whether the database is a special one, for use elsewhere through the agent.
		agent.NPCChestIsSpecial = isSpecialDatabase;
		interactingAgent.mainGUI.invInterface.UpdateInvInterface();
		intObject = go;
		agent.statusEffects.TempExitBox();
		agent.statusEffects.RemoveInvisibleLimited();
		// Selection starts on the first NPC-chest slot.
		mainGUI.curSelected = mainGUI.invInterface.Slots[mainGUI.invInterface.firstNPCChestSlot].GetComponent<Selectable>();
		mainGUI.invInterface.transparentInventory = false;
		if (agent.controllerType != "Keyboard" && !gc.coopMode && !gc.fourPlayerMode)
		{
			mainGUI.invInterface.tooltipWorldSpace.SetActive(value: true);
			mainGUI.invInterface.tooltipWorldSpace.transform.SetParent(mainGUI.invInterface.tooltipParentNPCChest);
			mainGUI.invInterface.tooltipWorldSpace.transform.localPosition = new Vector3(mainGUI.invInterface.tooltipWorldSpace.transform.localPosition.x, -1000f, mainGUI.invInterface.tooltipWorldSpace.transform.localPosition.z);
			mainGUI.invInterface.tooltipInvslot = mainGUI.invInterface.Slots[mainGUI.invInterface.firstNPCChestSlot];
			mainGUI.invInterface.SetTooltipPosition("High", "Under");
		}
	}

	/// <summary>
	/// Same order as HideChest; it also resets the agent's usingVoucher flag.
	/// </summary>
	public void HideNPCChest(Agent interactingAgent)
	{
		if (openedNPCChest && !gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			gc.audioHandler.Play(agent, "HideInterface");
		}
		if (!(interactingAgent != null))
		{
			return;
		}
		foreach (InvSlot slot in interactingAgent.mainGUI.AllSlots)
		{
			if (slot.overSlot && slot.slotType == "NPCChest")
			{
				slot.ExitSlot();
			}
		}
		mainGUI.curSelected = null;
		openedNPCChest = false;
		if (!gc.loadComplete)
		{
			npcChest.GetComponent<Canvas>().enabled = false;
			npcChest.GetComponent<GraphicRaycaster>().enabled = false;
		}
		else if (!justClosedNPCChest)
		{
			justClosedNPCChest = true;
			StartCoroutine(mainGUI.HideInterfaceAnim("NPCChest"));
		}
		interactingAgent.usingVoucher = false;
		interactionObject = null;
	}

	public void ShowUseOn(GameObject go, Agent interactingAgent, string useOnType)
	{
	}

	public void HideUseOn(Agent interactingAgent)
	{
	}

	/// <summary>
	/// Returns true when a right click closed the object buttons, for a keyboard player with the
	/// menu open and no quest sheet open on any active MainGUI. justPressedAttackOnInterface is set
	/// on gc.mainGUI, which is player 1's interface.
	/// </summary>
	public bool RightClickWorldSpaceGUI()
	{
		bool questSheetOpen = false;
		if (gc.mainGUI.openedQuestSheet)
		{
			questSheetOpen = true;
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			if (gc.mainGUI2.openedQuestSheet)
			{
				questSheetOpen = true;
			}
			if (gc.fourPlayerMode)
			{
				if (gc.mainGUI3.openedQuestSheet)
				{
					questSheetOpen = true;
				}
				if (gc.mainGUI4.openedQuestSheet)
				{
					questSheetOpen = true;
				}
			}
		}
		if (gc.playerControl.mouseButtonDown(1) && agent.controllerType == "Keyboard" && openedObjectButtons && !questSheetOpen)
		{
			gc.mainGUI.invInterface.justPressedAttackOnInterface = true;
			interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
			return true;
		}
		return false;
	}

	public void WorldSpaceGUIUpdate()
	{
		// Once no panel, menu, operating bar or big image is open, every interaction reference on
		// this GUI and the agent's helper is released, and the helper's trigger returns to 0.98
		// square.
		if (!openedObjectButtons && !openedUseOn && interactionObject != null && !openedChest && !openedNPCChest && !mainGUI.openedScrollingMenu && !mainGUI.openedScrollingMenuPersonal && !mainGUI.openedOperatingBar && !mainGUI.openedBigImage)
		{
			interactionObject = null;
			agent.interactionHelper.interactionObject = null;
			agent.interactionHelper.interactionAgent = null;
			agent.interactionHelper.interactionObjectReal = null;
			agent.interactionHelper.interactionItem = null;
			agent.interactionHelper.clientInteracting = false;
			agent.interactionHelper.boxCollider2D.size = new Vector2(0.98f, 0.98f);
			agent.interactionHelper.interactingFar = false;
			agent.interactionHelper.interactingCounter = false;
		}
		// Counts down in unscaled time. At timeScale 0.5 with deltaTime 0.01, 0.02 is subtracted.
		// While paused (timeScale 0) the timer holds.
		if (timeOnObjectButtons > 0f && Time.timeScale != 0f)
		{
			timeOnObjectButtons -= Time.deltaTime * (1f / Time.timeScale);
		}
	}

	/// <summary>
	/// Runs only after load with an agent bound. It finds an anchor, refreshes zoom scaling and
	/// places each open panel, then resets the one-frame close guards.
	/// </summary>
	public void WorldSpaceGUILateUpdate()
	{
		if (!(gc.loadComplete && agent != null))
		{
			return;
		}
		float posX = 0f;
		float posY = 0f;
		// The anchor y is the lower of the agent and object: agent at y 3 and object at y 5 gives
		// 3. Far interaction over a counter takes the agent's x; far interaction otherwise takes
		// the object's x and y; near interaction takes the object's x.
		if (intObject != null)
		{
			if (agent.tr.position.y < intObject.transform.position.y)
			{
				posY = agent.tr.position.y;
			}
			else
			{
				posY = intObject.transform.position.y;
			}
			if (agent.interactionHelper.interactingFar || agent.wasInteractingFar)
			{
				if (agent.interactionHelper.interactingCounter || agent.wasInteractingCounter)
				{
					posX = agent.tr.position.x;
				}
				else
				{
					posX = intObject.transform.position.x;
					posY = intObject.transform.position.y;
				}
			}
			else
			{
				posX = intObject.transform.position.x;
			}
		}
		float camHeight = 0f;
		float camWidth = 0f;
		float maxX = 0f;
		float minX = 0f;
		float maxY = 0f;
		float minY = 0f;
		// Shared-screen coop and four-player modes clamp panels to the camera view less a 2.5
		// margin. Orthographic size 5 with aspect 1.6 centred at the origin gives a 16 by 10 view,
		// so x lies in -5.5 to 5.5 and y in -2.5 to 2.5.
		if ((gc.coopMode || gc.fourPlayerMode) && !gc.splitScreen && (objectButtons.activeSelf || objectNameDisplay.activeSelf || agent.operatingBar.go.activeSelf || agent.playerIndicator != null))
		{
			camHeight = 2f * mainGUI.agent.agentCamera.originalCamera.orthographicSize;
			camWidth = camHeight * mainGUI.agent.agentCamera.originalCamera.aspect;
			maxX = mainGUI.agent.agentCamera.originalCamera.transform.position.x + camWidth / 2f - 2.5f;
			minX = mainGUI.agent.agentCamera.originalCamera.transform.position.x - camWidth / 2f + 2.5f;
			maxY = mainGUI.agent.agentCamera.originalCamera.transform.position.y + camHeight / 2f - 2.5f;
			minY = mainGUI.agent.agentCamera.originalCamera.transform.position.y - camHeight / 2f + 2.5f;
		}
		// Scale is 1/zoom × 0.01, so zoom 2 gives 0.005 and panels keep a steady screen size.
		if (previousZoomFactor != agent.agentCamera.actualCamera.ZoomFactor)
		{
			worldSpaceGUIScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
			if (gc.arcadeMode)
			{
				worldSpaceGUIMainScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
				worldSpaceGUIAltScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
			}
			if (agent == gc.playerAgent)
			{
				float zoomFactor = agent.agentCamera.actualCamera.ZoomFactor;
				// In split screen the main and alt scalers use a fixed zoom of 0.8 in coop and 0.6
				// in four-player mode instead of the live value.
				if (gc.splitScreen)
				{
					if (gc.coopMode)
					{
						zoomFactor = 0.8f;
					}
					else if (gc.fourPlayerMode)
					{
						zoomFactor = 0.6f;
					}
				}
				worldSpaceGUIP1ScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
				worldSpaceGUIMainScalerTR.localScale = new Vector3(1f / zoomFactor * 0.01f, 1f / zoomFactor * 0.01f, 1f);
				worldSpaceGUIAltScalerTR.localScale = new Vector3(1f / zoomFactor * 0.01f, 1f / zoomFactor * 0.01f, 1f);
			}
			else if (agent == gc.playerAgent2)
			{
				worldSpaceGUIP2ScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
			}
			else if (agent == gc.playerAgent3)
			{
				worldSpaceGUIP3ScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
			}
			else if (agent == gc.playerAgent4)
			{
				worldSpaceGUIP4ScalerTR.localScale = new Vector3(1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f / agent.agentCamera.actualCamera.ZoomFactor * 0.01f, 1f);
			}
		}
		previousZoomFactor = agent.agentCamera.actualCamera.ZoomFactor;
		// Chest panels follow the anchor only in single-player mode; split modes keep the fixed
		// positions set in RealAwake.
		if (chest.activeSelf && !gc.coopMode && !gc.fourPlayerMode && openedChest)
		{
			chest.transform.position = new Vector3(posX + 0.32f, posY - 1.48f, 0f);
		}
		if (npcChest.activeSelf && !gc.coopMode && !gc.fourPlayerMode && openedNPCChest)
		{
			npcChest.transform.position = new Vector3(posX + 1.6f, posY + -1.48f, 0f);
		}
		if (objectButtons.activeSelf)
		{
			objectButtons.transform.position = new Vector3(posX, posY - 0.72f, 0f);
			if ((gc.coopMode || gc.fourPlayerMode) && !gc.splitScreen)
			{
				// An x clamp also drops the panel by 0.48. The y limits sit at maxY + 1.44 above
				// and minY - 0.48 below.
				if (objectButtons.transform.position.x > maxX)
				{
					objectButtons.transform.position = new Vector3(maxX, objectButtons.transform.position.y - 0.48f, 0f);
				}
				else if (objectButtons.transform.position.x < minX)
				{
					objectButtons.transform.position = new Vector3(minX, objectButtons.transform.position.y - 0.48f, 0f);
				}
				if (objectButtons.transform.position.y > maxY - 0.48f + 1.92f)
				{
					objectButtons.transform.position = new Vector3(objectButtons.transform.position.x, maxY - 0.48f + 1.92f, 0f);
				}
				else if (objectButtons.transform.position.y < minY - 0.48f)
				{
					objectButtons.transform.position = new Vector3(objectButtons.transform.position.x, minY - 0.48f, 0f);
				}
			}
		}
		if (objectNameDisplay.activeSelf)
		{
			objectNameDisplay.transform.position = new Vector3(posX, posY - 0.72f, 0f);
			if ((gc.coopMode || gc.fourPlayerMode) && !gc.splitScreen)
			{
				if (objectNameDisplay.transform.position.x > maxX)
				{
					objectNameDisplay.transform.position = new Vector3(maxX, objectNameDisplay.transform.position.y - 0.48f, 0f);
				}
				else if (objectNameDisplay.transform.position.x < minX)
				{
					objectNameDisplay.transform.position = new Vector3(minX, objectNameDisplay.transform.position.y - 0.48f, 0f);
				}
				if (objectNameDisplay.transform.position.y > maxY - 0.48f + 1.92f)
				{
					objectNameDisplay.transform.position = new Vector3(objectNameDisplay.transform.position.x, maxY - 0.48f + 1.92f, 0f);
				}
				else if (objectNameDisplay.transform.position.y < minY - 0.48f)
				{
					objectNameDisplay.transform.position = new Vector3(objectNameDisplay.transform.position.x, minY - 0.48f, 0f);
				}
			}
			// The panels are half the text width plus 50: text 200 wide gives 150.
			float width = objectNameDisplayTextRect.rect.width;
			objectNameDisplayBackgroundRect.sizeDelta = new Vector2(width * 0.5f + 50f, objectNameDisplayBackgroundRect.sizeDelta.y);
			objectNameDisplayPanelEdgesRect.sizeDelta = new Vector2(width * 0.5f + 50f, objectNameDisplayPanelEdgesRect.sizeDelta.y);
		}
		if (agent.operatingBar.go.activeSelf)
		{
			agent.operatingBar.tr.position = new Vector3(posX, posY - 0.68f, 0f);
			if ((gc.coopMode || gc.fourPlayerMode) && !gc.splitScreen)
			{
				if (agent.operatingBar.tr.position.x > maxX)
				{
					agent.operatingBar.tr.position = new Vector3(maxX, agent.operatingBar.tr.position.y - 0.48f, 0f);
				}
				else if (agent.operatingBar.tr.position.x < minX)
				{
					agent.operatingBar.tr.position = new Vector3(minX, agent.operatingBar.tr.position.y - 0.48f, 0f);
				}
				if (agent.operatingBar.tr.position.y > maxY - 0.48f + 1.92f)
				{
					agent.operatingBar.tr.position = new Vector3(agent.operatingBar.tr.position.x, maxY - 0.48f + 1.92f, 0f);
				}
				else if (agent.operatingBar.tr.position.y < minY - 0.48f)
				{
					agent.operatingBar.tr.position = new Vector3(agent.operatingBar.tr.position.x, minY - 0.48f, 0f);
				}
			}
		}
		// Clearing the guards here lets each hide start its close animation again from the next
		// frame.
		justClosedChest = false;
		justClosedNPCChest = false;
		justClosedObjectButtons = false;
		justClosedUseOn = false;
	}
}
