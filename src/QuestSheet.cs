/*
 * Runs the quest sheet screen: Start caches the child UI parts by name, SetupInstructionText
 * builds the teleport instruction line, UpdateQuestRealTime refreshes the slots on a timer, and
 * questSheetCoroutine reads each frame's input while any player's sheet is open. The fourth quest
 * slot holds the quest that the interact and cancel buttons act on: accepting it, handing it in or
 * dropping it. openedByPlayer and lastOpenedByPlayer decide whose controls and teleport state are
 * used. Start must run first, because every other method uses gc and the cached references.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine.EventSystems;
using UnityEngine.Video;

public class QuestSheet : MonoBehaviour
{
	private GameController gc;
	public GameObject go;
	/// <summary>
	/// Filled in Start with exactly four slots; index 3 holds the quest that questSheetCoroutine
	/// accepts, completes or clears.
	/// </summary>
	public QuestSlot[] questSlot;
	public QuestSlotBig questSlotBig;
	public int numQuestSlots;
	
	public InvInterface invInterface;
	public Agent agent;
	public Quest quest;
	public Agent otherAgent;
	public Quests quests;
	public GameObject blocker;
	
	public Text questTitle;
	public Text questDescription;
	public Text questInstruction1;
	public Text questInstruction2;
	public Text questInstruction3;
	public Image questImage1;
	public Image questImage2;
	public Image questImage3;
	
	public InvSlot questInstructionItem1;
	public GameObject questInstructionItem1Go;
	public InvSlot questInstructionItem2;
	public GameObject questInstructionItem2Go;
	
	public Text questStartingItems;
	public InvSlot questStartingItem1;
	public GameObject questStartingItem1Go;
	public InvSlot questStartingItem2;
	public GameObject questStartingItem2Go;
	
	public Text questRewards;
	public InvSlot questReward1;
	public GameObject questReward1Go;
	public InvSlot questReward2;
	public GameObject questReward2Go;
	public GameObject[] slotAgent;
	public bool[] setSlotAgent;
	
	public Text questStatus;
	public Text buttonText;
	public Button questActionButton;
	public GameObject questActionButtonGo;
	
	public Quest myQuest;
	
	public Agent openedByPlayer;
	/// <summary>
	/// questSheetCoroutine reads this agent's input, so it must be set and its isPlayer must be
	/// between 1 and 4 while the coroutine runs.
	/// </summary>
	public Agent lastOpenedByPlayer;
	
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	
	public bool showIconText;
	
	public Transform instructionText;
	public Text instructionText1;
	public Text instructionText2;
	public Text instructionText3;
	public Image instructionTextImage1;
	public Image instructionTextImage2;
	public Image instructionTextImage3;
	
	
	public Transform levelNumtr;
	public Text levelNumText;
	/// <summary>
	/// Holds a status string from CanTeleport or a forced "No". Only "Yes" counts as success; any
	/// other value is used as a name-table key for the red error text.
	/// </summary>
	public string teleportMessage;
	
	public int clientsShowingQuestSheet;
	
	public List<ChooseQuestButton> chooseQuestButtonList = new List<ChooseQuestButton>();
	public bool canvasEnabled;
	
	public Transform lineObjectNest;
	
	/// <summary>
	/// Counts passes of questSheetCoroutine's loop. Closing by Menu or Cancel in multiplayer with a
	/// non-keyboard player needs this to be above zero.
	/// </summary>
	public int timeOnQuestSheet;

	/// <summary>
	/// Every lookup uses an exact child name, so a renamed or missing child makes Find return null
	/// and the following GetComponent call throw. Slot i is found as "QuestSlot" + (i + 1), so
	/// index 0 maps to QuestSlot1 and index 3 to QuestSlot4.
	/// </summary>
	void Start ()
	{
		gc = GameController.gameController;

		go = gameObject;
		numQuestSlots = 4;
		questSlot = new QuestSlot[numQuestSlots];
		for (int i=0;i<numQuestSlots;i++)
		{
			questSlot[i] = transform.Find ("QuestSlot" + (i + 1)).GetComponent <QuestSlot>();
		}
		questSlotBig = transform.Find ("QuestSlotBig").GetComponent <QuestSlotBig>();

		quests = gc.scriptObject.GetComponent <Quests>();
		invInterface = GameObject.FindGameObjectWithTag ("Inventory").GetComponent <InvInterface>();
		agent = gc.playerAgent;
		
		canvasGroup = GetComponent <CanvasGroup>();
		canvas = GetComponent <Canvas>();
		
		blocker = transform.Find ("Blocker").gameObject;
		
		instructionText = transform.Find ("InstructionText").transform;
		instructionText1 = instructionText.Find ("InstructionText1").GetComponent<Text>();
		instructionText2 = instructionText.Find ("InstructionText2").GetComponent<Text>();
		instructionText3 = instructionText.Find ("InstructionText3").GetComponent<Text>();
		instructionTextImage1 = instructionText.Find ("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = instructionText.Find ("InstructionTextImage2").GetComponent<Image>();
		instructionTextImage3 = instructionText.Find ("InstructionTextImage3").GetComponent<Image>();
		
		levelNumtr = transform.Find ("LevelNumText");
		levelNumText = levelNumtr.transform.Find ("Text").GetComponent<Text>();
		
		// For any language other than english, empty, schinese, koreana or russian, the level
		// number text moves down 30 units unless usePolishCharacters is set. For example, "french"
		// without Polish characters moves a y of 10 to -20.
		if (gc.sessionDataBig.gameLanguage != "english" && gc.sessionDataBig.gameLanguage != "" && gc.sessionDataBig.gameLanguage != "schinese" && gc.sessionDataBig.gameLanguage != "koreana" && gc.sessionDataBig.gameLanguage != "russian")
		{
			if (!gc.sessionDataBig.usePolishCharacters)
			{
				levelNumText.rectTransform.localPosition = new Vector3 (levelNumText.rectTransform.localPosition.x, levelNumText.rectTransform.localPosition.y - 30, levelNumText.rectTransform.localPosition.z);
			}
		}
		
		lineObjectNest = transform.Find ("LineObjectNest").transform;
	}
	
	/// <summary>
	/// Reads gc.playerAgent again, so agent matches the current player agent rather than the one
	/// seen at Start.
	/// </summary>
	public void StartRealB ()
	{
		agent = gc.playerAgent;
	}
	/// <summary>
	/// Decides teleportMessage first, then picks a layout: white text for "Yes", red text
	/// otherwise. openedByPlayer must be non-null unless arcade mode without split screen forces
	/// "No" outside the tutorial.
	/// </summary>
	public void SetupInstructionText ()
	{
		if (gc.arcadeMode && !gc.splitScreen)
		{
			teleportMessage = "No";
		}
		else
		{
			teleportMessage = openedByPlayer.CanTeleport (false);
		}
		
		// Hiding the line when otherAgent is set is only provisional, because the tutorial branch
		// and the "Yes" branch below can show it again.
		if (otherAgent != null)
		{
			instructionText.gameObject.SetActive (false);
		}
		else
		{
			instructionText.gameObject.SetActive (true);
		}
		
		// In the tutorial, this overrides the earlier decision: teleport is checked only during
		// the Teleport, QuickTeleport and CompleteMission parts, and only when noTeleport is
		// false.
		if (gc.levelType == "Tutorial")
		{
			if ((gc.tutorial.tutorialPart == "Teleport" || gc.tutorial.tutorialPart == "QuickTeleport" || gc.tutorial.tutorialPart == "CompleteMission") && !gc.tutorial.noTeleport)
			{
				teleportMessage = openedByPlayer.CanTeleport (false);
				instructionText.gameObject.SetActive (true);
			}
			else
			{
				teleportMessage = "No";
				instructionText.gameObject.SetActive (false);
			}
		}
		
		if (teleportMessage == "Yes")
		{
			if (openedByPlayer.controllerType == "Keyboard")
			{
				instructionText.gameObject.SetActive (true);
				instructionText1.text = gc.nameDB.GetName ("TeleportInstrKeyboard", "Interface");
				instructionText1.color = Color.white;
				instructionText2.text = "";
				instructionText3.text = "";
				
				Vector3 localPos1 = instructionText1.rectTransform.localPosition;
				Vector3 localPos2 = instructionText2.rectTransform.localPosition;
				Vector3 localPos3 = instructionText3.rectTransform.localPosition;
				instructionText1.rectTransform.localPosition = new Vector3 (0, localPos1.y, localPos1.z);
				instructionText2.rectTransform.localPosition = new Vector3 (0, localPos2.y, localPos2.z);
				instructionText3.rectTransform.localPosition = new Vector3 (0, localPos3.y, localPos3.z);
				instructionText1.rectTransform.sizeDelta = new Vector2 (1080, 70);
				instructionText1.rectTransform.localPosition = new Vector2 (0, 68);
				instructionText1.alignment = TextAnchor.UpperCenter;
				
				instructionTextImage1.enabled = false;
				instructionTextImage2.enabled = false;
				instructionTextImage3.enabled = false;
				// When a level feeling is set, its localized name is added in parentheses after a
				// "Disaster" label.
				if (gc.levelFeeling != "" && gc.levelFeeling != null)
				{
					instructionText1.text += " (" + gc.nameDB.GetName ("Disaster", "Unlock") + ": " + gc.nameDB.GetName ("LevelFeeling" + gc.levelFeeling + "_Name", "Interface") + ")";
				}
			}
			else
			{
				instructionText.gameObject.SetActive (true);
				instructionText1.text = gc.nameDB.GetName ("TeleportInstrGamepad", "Interface");
				instructionText1.color = Color.white;
				instructionText2.text = "";
				instructionText3.text = "";
				
				Vector3 localPos1 = instructionText1.rectTransform.localPosition;
				Vector3 localPos2 = instructionText2.rectTransform.localPosition;
				Vector3 localPos3 = instructionText3.rectTransform.localPosition;
				instructionText1.rectTransform.localPosition = new Vector3 (15, localPos1.y, localPos1.z);
				instructionText2.rectTransform.localPosition = new Vector3 (15, localPos2.y, localPos2.z);
				instructionText3.rectTransform.localPosition = new Vector3 (15, localPos3.y, localPos3.z);
				instructionText1.rectTransform.sizeDelta = new Vector2 (880, 70);
				instructionText1.rectTransform.localPosition = new Vector2 (46, 68);
				instructionText1.alignment = TextAnchor.UpperLeft;
				
				instructionTextImage1.enabled = true;
				instructionTextImage2.enabled = false;
				instructionTextImage3.enabled = false;
				
				
				// Player 1 reads Rewired player 0 with joystick assignment 0. Both remaining
				// branches read player 1 with assignment 1. In the else-if test, && binds before
				// ||.
				Rewired.ControllerMap controllerMap = null;
				if (openedByPlayer.isPlayer == 1)
				{
					controllerMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory (ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
				}
				else if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
				{
					controllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory (ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
				}
				else
				{
					controllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory (ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
				}
				
				List<string> buttonsPressed = new List<string> ();
				// Any exception while reading the map's elements is logged and not rethrown, so
				// the layout below still runs.
				try
				{
					if (controllerMap != null)
					{
						foreach (ActionElementMap button in controllerMap.AllMaps)
						{
							buttonsPressed.Add (button.elementIdentifierName);
						}
					}
				}
				catch
				{
					Debug.LogError ("Failed to load buttons");
				}
				// The icon is always the A-button sprite, whatever the controller map returned.
				instructionTextImage1.sprite = gc.playerControl.buttonA;
				if (gc.levelFeeling != "" && gc.levelFeeling != null)
				{
					instructionText1.text += " (" + gc.nameDB.GetName ("Disaster", "Unlock") + ": " + gc.nameDB.GetName ("LevelFeeling" + gc.levelFeeling + "_Name", "Interface") + ")";
				}
			}
		}
		else
		{
			// The failure layout is centred and red like the keyboard one, without icons. In
			// arcade mode without split screen, the line is cleared and hidden.
			if (gc.arcadeMode && !gc.splitScreen)
			{
				instructionText1.text = "";
				instructionText.gameObject.SetActive (false);
			}
			else if (teleportMessage == "CantTeleportDangerousLevel")
			{
				// The dangerous-level message adds the level feeling name in parentheses. Here it
				// is not checked for being empty.
				instructionText1.text = gc.nameDB.GetName (teleportMessage, "Interface") + " (" + gc.nameDB.GetName ("LevelFeeling" + gc.levelFeeling + "_Name", "Interface") + ")";
			}
			else
			{
				instructionText1.text = gc.nameDB.GetName (teleportMessage, "Interface");
			}
			instructionText1.color = Color.red;
			instructionText2.text = "";
			instructionText3.text = "";
			
			Vector3 localPos1 = instructionText1.rectTransform.localPosition;
			Vector3 localPos2 = instructionText2.rectTransform.localPosition;
			Vector3 localPos3 = instructionText3.rectTransform.localPosition;
			instructionText1.rectTransform.localPosition = new Vector3 (0, localPos1.y, localPos1.z);
			instructionText2.rectTransform.localPosition = new Vector3 (0, localPos2.y, localPos2.z);
			instructionText3.rectTransform.localPosition = new Vector3 (0, localPos3.y, localPos3.z);
			instructionText1.rectTransform.sizeDelta = new Vector2 (1080, 70);
			instructionText1.rectTransform.localPosition = new Vector2 (0, 68);
			instructionText1.alignment = TextAnchor.UpperCenter;
			
			instructionTextImage1.enabled = false;
			instructionTextImage2.enabled = false;
			instructionTextImage3.enabled = false;
		}
	}
	
	public bool flashingTeleportMessage;
	
	/// <summary>
	/// Shows the message in white, then FlashTeleportMessage2 turns it red again after three frames
	/// and rebuilds it. The flag keeps UpdateQuestRealTime from rebuilding the line, and so
	/// resetting its colour, during those frames.
	/// </summary>
	public void FlashTeleportMessage ()
	{
		flashingTeleportMessage = true;
		instructionText1.color = Color.white;
		StartCoroutine (FlashTeleportMessage2 ());
	}

	IEnumerator FlashTeleportMessage2 ()
	{
		yield return null;
		yield return null;
		yield return null;
		
		flashingTeleportMessage = false;
		instructionText1.color = Color.red;
		SetupInstructionText ();
	}
	
	/// <summary>
	/// Waits 0.1 s, then refreshes every 0.3 s while gc.mainGUI.openedQuestSheet is true.
	/// WaitForSeconds uses scaled time, so these waits only advance while Time.timeScale is above
	/// zero.
	/// </summary>
	public IEnumerator UpdateQuestRealTime ()
	{
		yield return new WaitForSeconds (0.1f);
		while (gc.mainGUI.openedQuestSheet)
		{
			UpdateQuest ();
			questSlotBig.GetQuestInfo();
			if (!flashingTeleportMessage)
			{
				SetupInstructionText ();
			}
			
			yield return new WaitForSeconds (0.3f);
		}
	}
	
	public void UpdateQuest ()
	{
		for (int i = 0;i < numQuestSlots;i++)
		{
			questSlot[i].UpdateQuest ();
		}
	}
	
	public void HideSlotAgent ()
	{
		for (int i=0;i<numQuestSlots;i++)
		{
			questSlot[i].HideSlotAgent ();
		}
	}
	
	/// <summary>
	/// The fake slot of the first quest slot is the selectable that gets focus, the same one Cancel
	/// returns focus to.
	/// </summary>
	public Selectable SelectActionButton ()
	{
		return questSlot[0].fakeSlot.GetComponent <Selectable>();
	}
	/// <summary>
	/// The loop runs while any of up to four players has the sheet open. If player 1's flag is set,
	/// the checks for the others are skipped. Button arrays are indexed by isPlayer - 1.
	/// </summary>
	public IEnumerator questSheetCoroutine ()
	{
		bool showQuestSheet = false;
		
		if (gc.playerAgent.mainGUI.openedQuestSheet)
		{
			showQuestSheet = true;
		}
		else
		{
			if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet)
			{
				showQuestSheet = true;
			}
			if (gc.playerAgent3 != null && gc.playerAgent3.mainGUI.openedQuestSheet)
			{
				showQuestSheet = true;
			}
			if (gc.playerAgent4 != null && gc.playerAgent4.mainGUI.openedQuestSheet)
			{
				showQuestSheet = true;
			}
		}
		
		while (showQuestSheet)
		{
			if (!gc.chatLog.chatting)
			{
				// Menu, quests, inventory and stats buttons close the sheet, but only when the
				// game is paused, or in multiplayer for a non-keyboard player after at least one
				// pass of this loop.
				if (Input.GetButtonDown ("Menu") || gc.playerControl.pressButtonDown (gc.playerControl.menuJStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer) || gc.playerControl.pressButtonDown (gc.playerControl.questsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer) || gc.playerControl.pressButtonDown (gc.playerControl.inventoryStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer) || gc.playerControl.pressButtonDown (gc.playerControl.statsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
				{
					if (Time.timeScale == 0 || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard" && timeOnQuestSheet > 0))
					{
						// The agent is saved before hiding, so the follow-up screen opens for that
						// same agent even if the field changes while hiding.
						Agent agentCopy = lastOpenedByPlayer;
						
						lastOpenedByPlayer.mainGUI.HideQuestSheet ();
						
						// After closing, an inventory or stats press opens that screen. Menu and
						// quests presses only close.
						if (gc.playerControl.pressButtonDown (gc.playerControl.inventoryStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
						{
							agentCopy.mainGUI.ShowInventory ();
						}
						if (gc.playerControl.pressButtonDown (gc.playerControl.statsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
						{
							agentCopy.mainGUI.ShowCharacterSheet ();
						}
					}
				}
				else if (gc.playerControl.pressButtonDown (gc.playerControl.cancelStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
				{
					//Need to remove blank quest.
					if (questSlot[3].quest != null)
					{
						// This runs on every Cancel press, before the focus check, so an offered
						// quest that was not accepted is dropped even when the sheet stays open.
						if (questSlot[3].quest.questStatus == "NotAccepted")
						{
							questSlot[3].quest = null;
						}
					}
					
					
					//If not hovering over fake slot, then hover over fake slot
					if (lastOpenedByPlayer.mainGUI.curSelected != questSlot[0].transform.Find ("FakeSlot").GetComponent <Selectable>())
					{
						// Cancel works in two steps. If focus is elsewhere, it hides the tooltip
						// and moves focus to the first slot's fake slot. A second press there
						// closes the sheet, using the same pause and multiplayer rule as Menu.
						gc.playerAgent.mainGUI.invInterface.HideTooltip ();
						lastOpenedByPlayer.mainGUI.curSelected = questSlot[0].fakeSlot.GetComponent <Selectable>();
					}
					else
					{
						if (Time.timeScale == 0 || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard" && timeOnQuestSheet > 0))
						{
							if (openedByPlayer != null)
							{
								openedByPlayer.mainGUI.HideQuestSheet ();
							}
							else
							{
								lastOpenedByPlayer.mainGUI.HideQuestSheet ();
							}
						}
					}
				}
				else if (gc.playerControl.pressButtonDown (gc.playerControl.interactStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
				{
					// Interact acts only on slot 4. It accepts a NotAccepted quest, or hands in a
					// Completed one whose action button is visible. Both need a paused game, or
					// multiplayer with no interface animation playing.
					if (questSlot[3].quest != null)
					{
						MainGUI questSheetMainGUI = lastOpenedByPlayer.mainGUI;
						
						//If good quest to accept, take it.
						if (questSlot[3].quest.questStatus == "NotAccepted")
						{
							if (Time.timeScale == 0 || (gc.multiplayerMode && !gc.mainGUI.interfaceAnimPlaying))
							{
								quests.AddQuest (lastOpenedByPlayer, questSlot[3].quest);
								// Adds the quest locally, tells objectMult that the quest was
								// accepted, then closes the sheet.
								lastOpenedByPlayer.objectMult.AcceptQuest ();
								
								questSheetMainGUI.HideQuestSheet ();
							}
						}
						else if (questSlot[3].quest.questStatus == "Completed")
						{
							if (questSlot[3].questActionButtonGo.activeSelf)
							{
								if (Time.timeScale == 0 || (gc.multiplayerMode && !gc.mainGUI.interfaceAnimPlaying))
								{
									// A client asks through objectMult to complete the quest,
									// while the server completes it directly. Either way the sound
									// plays and the sheet closes.
									if (!gc.serverPlayer)
									{
										lastOpenedByPlayer.objectMult.CompleteQuest ();
									}
									else
									{
										quests.CompleteQuest (lastOpenedByPlayer, questSlot[3].quest);
									}
									
									gc.audioHandler.Play (gc.playerAgent, "OpenMenu");
									
									questSheetMainGUI.HideQuestSheet ();
								}
							}
						}
					}
				}
			}
				
			// Runs every frame, even while chatting, so the level number follows gc.floorName.
			levelNumText.text = gc.floorName;
			
			// The open flags are checked again after the yield, so the loop ends on the frame
			// after every player's sheet has closed.
			yield return null;
			
			showQuestSheet = false;
			if (gc.playerAgent.mainGUI.openedQuestSheet)
			{
				showQuestSheet = true;
			}
			else
			{
				if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet)
				{
					showQuestSheet = true;
				}
				if (gc.playerAgent3 != null && gc.playerAgent3.mainGUI.openedQuestSheet)
				{
					showQuestSheet = true;
				}
				if (gc.playerAgent4 != null && gc.playerAgent4.mainGUI.openedQuestSheet)
				{
					showQuestSheet = true;
				}
			}
			
			// This counter is never reset inside this coroutine, so it keeps counting from its
			// current value each time the loop runs.
			timeOnQuestSheet += 1;
		}
	}
}
