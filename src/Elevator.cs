/*
 * An elevator object that, on the server, decides in Start whether it goes up or down and
 * registers itself as elevatorDown or elevatorUp. Outside Tutorial and HomeBase levels, it
 * activates its child StartingPoint when going down or its ExitPoint when going up. It then waits
 * for the level to load and makes sure an exit point exists. Interact branches on level type and
 * extraVar, and in normal levels only the upward elevator offers the ElevatorGoUp button. While a
 * big quest is running, the first press only switches to a second button set and warning text, and
 * the next press exits.
 */
using UnityEngine;
using System.Collections;

public class Elevator : ObjectReal {

	/// <summary>
	/// Only 0 and 1 are assigned here, and Start registers any value other than 0 as the up
	/// elevator.
	/// </summary>
	public int elevatorLocation { // 0 is going down, 1 is going up
		get { return ora.objectInt1; } set { ora.objectInt1 = value; }
	}

	/// <summary>
	/// Set by the first ElevatorGoUp press while a big quest is running. It changes the name text
	/// and makes the next press exit.
	/// </summary>
	private bool showingSecondButtonSet;

	private StartingPoint myStartingPoint;
	private ExitPoint myExitPoint;

	public void SetVars() { // RUNS WHEN GAMEOBJECT FIRST CREATED
		colliderSize = "Wide";
		damageAccumulates = false; // Does damage accumulate over time? If you have no damageThreshold, then damage always accumulates.
		damageThreshold = 100;
		cantBeDestroyed = true;
		fireProof = true;
		customShadow = true;
		importantToClient = true;
		collidersDontDisappear = true;
        // Both named children must exist, because Find returns null otherwise and the GetComponent
        // call then throws.
        myStartingPoint = tr.Find("StartingPoint").GetComponent<StartingPoint>();
		myExitPoint = tr.Find("ExitPoint").GetComponent<ExitPoint>();
	}

	public override void RevertAllVars () {
		base.RevertAllVars ();
		// A reset elevator points down and has both child points inactive until Start activates
		// one again.
		if (elevatorLocation != 0) {
			elevatorLocation = 0;
		}
		showingSecondButtonSet = false;
		myStartingPoint.RevertAllVars ();
		myExitPoint.RevertAllVars ();
		myStartingPoint.gameObject.SetActive (false);
		myExitPoint.gameObject.SetActive (false);
	}

	protected override void Awake () {
        base.Awake();
		SetVars ();
	}

	public override void RecycleAwake () {
		base.RecycleAwake ();
		SetVars ();
	}

	protected override void Start () {
		base.Start ();
		// Clients keep the value they already hold. With extraVar 1 in a normal level, the
		// elevator goes up. With extraVar 1 in HomeBase, it goes down unless the chunk shape is
		// 11.
		if (gc.serverPlayer) {
			if (startingChunkReal.shape == 11 || ((extraVar == 1) && (gc.levelType != "Tutorial" && gc.levelType != "HomeBase"))) { // 11 Elevator Dome is always pointing up
				elevatorLocation = 1;
			} else {
				elevatorLocation = 0;
			}
		}
		if (elevatorLocation == 0) {
			gc.elevatorDown = this;
		} else {
			gc.elevatorUp = this;
		}
			if (gc.levelType != "Tutorial" && gc.levelType != "HomeBase") {
				if (elevatorLocation == 0) {
					CreateStartingPoint ();
				} else if (elevatorLocation == 1) {
					CreateExitPoint ();
				}
			}
		if (extraVar == 1 && gc.levelType == "HomeBase") {
			objectRealRealName = gc.nameDB.GetName ("ElevatorLevelSkip", "Object");
		}
		// DoStart runs only on a child point that is active at this moment.
		if (myStartingPoint.gameObject.activeSelf) {
			myStartingPoint.DoStart ();
		}
		if (myExitPoint.gameObject.activeSelf) {
			myExitPoint.DoStart ();
		}
		if (gc.levelType != "Tutorial" && gc.levelType != "HomeBase") {
			StartCoroutine (CreateExitPointAtStart ());
		}
	}

	public void CreateStartingPoint () {
        bool didAwake = true;
		// Unity runs Awake only once per object. If the child has already awoken, activating it
		// will not reinitialize it, so RecycleAwake is called instead.
		if (!myStartingPoint.didAwake) {
			didAwake = false;
		}
		myStartingPoint.gameObject.SetActive (true);
		if (didAwake) {
			myStartingPoint.RecycleAwake ();
		}
		myStartingPoint.objectName = "StartingPoint";
		// The child takes this elevator's chunk and description.
		myStartingPoint.startingChunk = startingChunk;
		myStartingPoint.startingChunkReal = startingChunkReal;
		myStartingPoint.description = description;
	}

	public void CreateExitPoint () {
        bool didAwake = true;
		if (!myExitPoint.didAwake) {
			didAwake = false;
		}
		myExitPoint.gameObject.SetActive (true);
		if (didAwake) {
			myExitPoint.RecycleAwake ();
		}
		myExitPoint.objectName = "ExitPoint";
		myExitPoint.startingChunk = startingChunk;
		myExitPoint.startingChunkReal = startingChunkReal;
		myExitPoint.description = description;
	}
	IEnumerator CreateExitPointAtStart () {
		if (gc.streamingWorld) {
			while (!gc.streamingWorldController.StreamingLoaded (startingChunk, startingChunkReal)) { // Wait for the streaming controller to say that this starting chunk has loaded in its entirety, including this elevator.
				yield return null;
			}
		} else {
			while (!gc.loadComplete) { // Chunk-based loading.
				yield return null;
			}
		}
		// An exit point is made here only if none is registered or the registered one is inactive,
		// whichever way this elevator points.
		bool createExitPointNow = false;
		if (gc.exitPoint == null) {
			createExitPointNow = true;
		} else if (!gc.exitPoint.gameObject.activeSelf) {
			createExitPointNow = true;
		}
		if (createExitPointNow) {
			CreateExitPoint ();
		}
	}

	public override void Interact (Agent agent) {
		base.Interact (agent);
		// In the tutorial, extraVar 1 exits at once, and any other elevator only speaks a line.
		if (gc.levelType == "Tutorial") {
			if (extraVar == 1) {
				gc.exitPoint.TryToExit (interactingAgent);
				StopInteraction ();
			} else {
				if (interactingAgent.statusEffects.hasTrait ("CantInteract")) {
					interactingAgent.SayDialogue ("CantInteract");
				} else {
					interactingAgent.SayDialogue ("ElevatorWontGoDown");
				}
				StopInteraction ();
			}
			return;
        }
		// In HomeBase, extraVar 1 opens the floors menu, extraVar 2 refuses, and any other value
		// opens character select.
		if (gc.levelType == "HomeBase") {
			if (extraVar == 1) {
				ShowScrollingMenu ("Floors");
				StopInteraction ();
			} else if (extraVar == 2) {
				if (interactingAgent.statusEffects.hasTrait ("CantInteract")) {
					interactingAgent.SayDialogue ("CantInteract");
				} else {
					interactingAgent.SayDialogue ("ElevatorWontGoDown");
				}
				StopInteraction ();
			} else {
				gc.mainGUI.ShowCharacterSelect ();
				StopInteraction ();
				// In multiplayer, the server announces and forces character select on the others,
				// while a client sends the request through a command.
				if (gc.multiplayerMode) {
					if (gc.serverPlayer) {
						gc.playerAgent.objectMult.SendChatAnnouncement ("WantsToGo", "", "");
						gc.playerAgent.objectMult.CallRpcForceShowCharacterSelect ();
					} else {
						gc.playerAgent.objectMult.CallCmdForceShowCharacterSelect ("");
					}
				}
			}
			return;
		}
		if (elevatorLocation == 1) { // Determine whether can exit or should show buttons.
			// The bodyguard check runs before the general exit check, and either failure ends the
			// interaction with its own line.
			if (!gc.exitPoint.DetermineIfCanBodyguardExit(interactingAgent)) {
				interactingAgent.SayDialogue ("ElevatorWontGoUpBodyguard");
				StopInteraction ();
			} else {
				if (gc.exitPoint.DetermineIfCanExit ()) {
					showingSecondButtonSet = false;
					ShowObjectButtons ();
				} else {
					interactingAgent.SayDialogue ("ElevatorWontGoUp");
					StopInteraction ();
				}
			}
        } else {
			if (interactingAgent.statusEffects.hasTrait ("CantInteract")) {
				interactingAgent.SayDialogue ("CantInteract");
			} else {
				interactingAgent.SayDialogue ("ElevatorWontGoDown");
			}
			StopInteraction ();
		}
	}
	public override void SetObjectNameDisplay (Agent myAgent) {
		if (interactingAgent != null) {
			// The text is lime LevelClear when the agent can't have or has no big quest, or has
			// finished it. It is red when BigQuestRunning is true, with a second text after the
			// first press, and orange otherwise.
			if (!gc.quests.CanHaveBigQuest (interactingAgent) || interactingAgent.bigQuest == "" || interactingAgent.bigQuest == "") {
				interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=lime>" + gc.nameDB.GetName ("LevelClear", "Interface") + "</color>";
			} else {
				if (gc.quests.CheckIfBigQuestFinishedElevator (interactingAgent)) {
					interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=lime>" + gc.nameDB.GetName ("LevelClear", "Interface") + "</color>";
				} else {
                    if (BigQuestRunning(myAgent)) {
						if (showingSecondButtonSet) {
							interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=red>" + gc.nameDB.GetName ("BigQuestIncomplete2", "Interface") + "</color>";
						} else {
							interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=red>" + gc.nameDB.GetName ("BigQuestIncomplete", "Interface") + "</color>";
						}
					} else {
						interactingAgent.worldSpaceGUI.objectNameDisplayText.text = "<color=orange>" + gc.nameDB.GetName ("BigQuestIncomplete", "Interface") + "</color>";
					}
				}
			}
		}
	}

	public override void DetermineButtons () {
		base.DetermineButtons ();
		// ElevatorGoUp is added after whatever buttons the base class adds.
		buttons.Add ("ElevatorGoUp");
	}

	public override void PressedButton (string buttonText) {
		base.PressedButton (buttonText);
		switch (buttonText) {
        case "StartTutorial":
			gc.challenges.Clear();
			gc.SetDailyRunText();
			gc.sessionDataBig.coopMode = false;
			gc.sessionDataBig.fourPlayerMode = false;
			gc.sessionDataBig.threePlayer = false;
			gc.sessionDataBig.newCharacter = "Hobo";
			gc.loadLevel.RestartGame (101);
                break;
		case "ElevatorGoUp":
			Agent myAgent = interactingAgent;
			// The first press during a running big quest only shows the second button set. Any
			// later press, or any press with no running quest, exits through the exit point.
			if (BigQuestRunning (myAgent) && !showingSecondButtonSet) {
				showingSecondButtonSet = true;
                RefreshButtons();
				SetObjectNameDisplay (myAgent);
			} else {
				StopInteraction ();
				gc.exitPoint.TryToExit (myAgent);
				// Clears the interact flag on the agent's inventory interface after exiting.
				myAgent.mainGUI.invInterface.justPressedInteract = false;
			}
			break;
		default:
			StopInteraction ();
			break;
		}
	}
	public bool BigQuestRunning (Agent myAgent) {
		// Returns true only when none of the exclusions hold. The quest status must not be failed,
		// waiting or restarting, the object count must not be 255, and curLevelEndless must be
		// above 1. The quest name must not be one of the seven listed or empty, and the quest must
		// be allowed and unfinished. For example, curLevelEndless 1 returns false. isPlayer must
		// be at least 1, since it indexes the status array at isPlayer - 1.
		return (!(gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestFailed" || gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestWaitForNextGame" || gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1] == "QuestStartFromBeginning" || myAgent.oma.bigQuestObjectCountTotal == 255 || gc.sessionDataBig.curLevelEndless <= 1 || myAgent.bigQuest == "Cop" || myAgent.bigQuest == "Doctor" || myAgent.bigQuest == "Businessman" || myAgent.bigQuest == "Hobo" || myAgent.bigQuest == "Firefighter" || myAgent.bigQuest == "Mafia" || myAgent.bigQuest == "Courier" || myAgent.bigQuest == "" || myAgent.bigQuest == null || !gc.quests.CanHaveBigQuest (myAgent) || gc.quests.CheckIfBigQuestFinishedElevator (myAgent)));
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount) {
		base.DamagedObject (damagerObject, damageAmount);
		// With damageThreshold 100, one hit of 100 marks the elevator non-functional, while 99.9
		// does not change that here.
		if (damageAmount >= damageThreshold) {
			functional = false;
		}
	}
}
