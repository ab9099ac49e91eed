/*
 * Drives a networked minimap icon that stands for a quest marker, a player, the starting chunk or
 * the exit. Awake caches GUI references and flags "simple" markers by object name. Start waits for
 * the player agent, then either runs StartReal directly or, on a client for a server-controlled
 * icon, first resolves the QuestMarker through the synced network id. Update does nothing until
 * StartReal sets reallyStarted. After that it places the icon from the marker's world position
 * and, on the big minimap, builds and updates a connector line to the quest sheet's color dot. The
 * pointer handlers show the name tooltip and use TeleportToMarker, which returns "Yes" or a reason
 * string, to test and perform a teleport.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

[NetworkSettings(channel = 3, sendInterval = 0.1f)]
public partial class QuestMarkerSmall : NetworkBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler
{
	// Quest Marker small for list icon or minimap icon.

	public GameController gc;
	public Quest quest; // attached to a quest here
	public QuestMarker questMarker;
	/// <summary>
	/// Written by StartReal on the multiplayer server for non-simple markers. ClientWaitToStart
	/// reads it to find the matching QuestMarker on a client.
	/// </summary>
	[SyncVar]
	NetworkInstanceId questMarkerID;
	public Image myImage;
	public Image myImageH; // highlight image, if found
	public InvInterface invInterface;
	[SyncVar]
	public string markerName; // name shown. Usually will be quest marker name or target name.
	/// <summary>
	/// Synced so a client knows which minimap to reparent to in ClientWaitToStart. It also selects
	/// the 5x position scale in Update instead of 1.5x.
	/// </summary>
	[SyncVar]
	public bool minimapBig; // If on big minimap make bigger icon
	public Transform tr;

	public bool lineExists; // Does line exist, if not then create it
	public bool showingLine; // Shows line from marker to dot on left
	public VectorLine myLine;
	public GameObject myLineObject;
	public Image myLineObjectImage;
	public RectTransform myLineObjectRectTr;
	public Transform myLineObjectTr;
	public Transform questColorIndicatorTr; // Quest dot on left


	public QuestSlot questSlot;
	public QuestSlotBig questSlotBig;
	public Text myText;    // Text object attached to this icon
	public GameObject myTextGo;
	public QuestSheet questSheet;

	public bool simpleMarker; // This is a simple /starting/ending/playermarker
	public PlayfieldObject simpleMarkerObject; // Used to get target agent or object
	public CircleCollider2D circleCollider2D;

	public bool highlighted;
	/// <summary>
	/// Gate for Update. StartReal sets it and RevertAllVars clears it.
	/// </summary>
	public bool reallyStarted;

	public Minimap minimap;

	/// <summary>
	/// When true on a non-server client, WaitToStart takes the ClientWaitToStart path. Update also
	/// uses it to choose the marker's transform over its stored objectPos.
	/// </summary>
	[SyncVar]
	public bool controlledByServer;
	public bool isBigQuest;
	public string bigQuest;

	// small quest marker line colors
	public Color orange;
	public Color redTransparent;
	public Color orangeTransparent;
	public Color cyanTransparent;
	public Color yellowTransparent;
	public Color magentaTransparent;


	/// <summary>
	/// Assumes the first child carries a Text and that mainGUI has "Inventory" and "QuestSheet"
	/// children. If one is missing, Find returns null and the chained GetComponent throws.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		invInterface = gc.mainGUI.transform.Find("Inventory").GetComponent<InvInterface>();
		myImage = GetComponent<Image>();
		tr = transform;
		circleCollider2D = GetComponent<CircleCollider2D>();
		myText = tr.GetChild(0).GetComponent<Text>();
		myTextGo = myText.gameObject;
		questSheet = gc.mainGUI.transform.Find("QuestSheet").GetComponent<QuestSheet>();

		// Simple markers are recognised only by their object name, and only those parented under
		// "MinimapBig" count as big-minimap icons here.
		if (name.Contains ("PlayerMarker") || name.Contains("StartingChunk") || name.Contains("EndingChunk")) {
			simpleMarker = true;
			if (tr.parent.name == "MinimapBig") {
				minimapBig = true;
			}
		}
		// Names are resolved locally only outside multiplayer. In coop or four-player mode the
		// bare "PlayerMarker" is looked up under "PlayerMarker1", while every other name is looked
		// up as it stands.
		if (name.Contains ("PlayerMarker")) { // gets Hooded Entity marker names
			if (gc.multiplayerMode == false) {
				if (gc.coopMode == true || gc.fourPlayerMode) {
					if (name == "PlayerMarker") {
						markerName = gc.nameDB.GetName("PlayerMarker1", "Interface");
					} else {
						markerName = gc.nameDB.GetName(name, "Interface");
					}
				} else {
					markerName = gc.nameDB.GetName(name, "Interface");
				}
			}

		}

		orange = new Color32 (253, 112, 0, 255);
		redTransparent = Color.red;
		yellowTransparent = Color.yellow;
		cyanTransparent = Color.cyan;
		magentaTransparent = Color.magenta;
		// The transparent variants keep the base hue with alpha 0.7, and ModifyLine picks one by
		// slot color.
		redTransparent = new Color (redTransparent.r, redTransparent.g, redTransparent.b, 0.7f);
		yellowTransparent = new Color (yellowTransparent.r, yellowTransparent.g, yellowTransparent.b, 0.7f);
		cyanTransparent = new Color (cyanTransparent.r, cyanTransparent.g, cyanTransparent.b, 0.7f);
		orangeTransparent = new Color (orangeTransparent.r, orangeTransparent.g, orangeTransparent.b, 0.7f);
		magentaTransparent = new Color (magentaTransparent.r, magentaTransparent.g, magentaTransparent.b, 0.7f);
	}

	/// <summary>
	/// Yields one frame at a time until gc.playerAgent exists, then picks the client or the
	/// local/server start path.
	/// </summary>
	private System.Collections.IEnumerator WaitToStart() {
		while (gc.playerAgent == null)
			yield return null;

        if (gc.serverPlayer == false && controlledByServer == true) {
			
			StartCoroutine (ClientWaitToStart ());

		} else {
			// StartReal is public and may already have run, so this check keeps it from running
			// twice. In a streaming world StartReal is not called from here at all.
			if (reallyStarted == false) {
				while (questMarker == null) {
					yield return null;
				}

				if (gc.streamingWorld == false) {
					StartReal ();
				}
			}
		}
	}
	private void Start() {
		StartCoroutine(WaitToStart());

	}

	/// <summary>
	/// Returns state to defaults so the component can be set up again. Clearing reallyStarted stops
	/// Update until StartReal runs again. gc, the cached images, the text, markerName and the
	/// colors are left as they are.
	/// </summary>
	public void RevertAllVars() {
        quest = null;
        questMarker = null;
        questMarkerID = NetworkInstanceId.Invalid;
        minimapBig = false;
        lineExists = false;
        showingLine = false;
        myLine = null;
        myLineObject = null;
        myLineObjectImage = null;
        myLineObjectRectTr = null;
        myLineObjectTr = null;
        questColorIndicatorTr = null;
        questSlot = null;
        questSlotBig = null;

        simpleMarker = false;
        simpleMarkerObject = null;

        highlighted = false;
        reallyStarted = false;
        minimap = null;
        controlledByServer = false;
        isBigQuest = false;
        bigQuest = "";
    }

    /// <summary>
    /// Polls every 0.1 s for the local object with the synced questMarkerID. It then waits until
    /// that QuestMarker has started so its quest is set before being copied. Last, it reparents the
    /// icon to the big minimap (scale 1.5) or the small one (scale 1) and calls StartReal.
    /// </summary>
    private IEnumerator ClientWaitToStart() {
	
		GameObject found = null;
		do {
			if (questMarker == null) {
				found = ClientScene.FindLocalObject (questMarkerID);
				if (found != null) {
					questMarker = found.GetComponent<QuestMarker> ();
				}
			}
			yield return new WaitForSeconds(0.1f);
		} while(questMarker == null);

		while (questMarker.reallyStarted == false)
			yield return null;


		quest = questMarker.quest;

		if (minimapBig == true) {
			tr.SetParent (gc.minimapBig.transform);
			tr.localScale = new Vector3 (1.5f, 1.5f, 1f);
		} else {
			tr.SetParent (gc.minimap.transform);
			tr.localScale = new Vector3 (1f, 1f, 1f);
		}

		StartReal ();

	}

	/// <summary>
	/// On the multiplayer server it publishes the marker's netId into the SyncVar. The catch only
	/// logs, for example when questMarker is null or has no NetworkIdentity.
	/// </summary>
	public void StartReal() {
		reallyStarted = true;
		if (gc.multiplayerMode == true && gc.serverPlayer == true && !simpleMarker) {
			try {
				questMarkerID = questMarker.GetComponent<NetworkIdentity> ().netId;
			} catch {
				Debug.LogError ("QuestMarker StartReal Error 1: " + questMarker);
			}
		}


		// Starting and ending chunk names are looked up here, while player marker names keep
		// whatever Awake set.
		if (name.Contains ("PlayerMarker") || name.Contains ("StartingChunk") || name.Contains ("EndingChunk")) {
			simpleMarker = true;
			if (!(name.Contains("PlayerMarker"))) {// dif markernames
				markerName = gc.nameDB.GetName(name, "Interface");
			}
		}

		// The "ImageH" child is fetched only for big-minimap icons, so myImageH stays unset on the
		// small minimap.
		if (minimapBig == true) {
			myImageH = transform.Find ("ImageH").GetComponent<Image> ();
		}


		try {
			minimap = tr.parent.GetComponent<Minimap> ();
		} catch {
			Debug.LogError ("QuestMarker StartReal Error 2: " + tr.parent);
		}

	}

		


	/// <summary>
	/// On the small minimap the name shows unless the icon is colored questMarker.invis. On the big
	/// minimap it shows only when no interface animation plays and the sheet opener uses a
	/// keyboard. If teleporting is allowed, it also runs a test teleport and shows the reason when
	/// the result is not "Yes".
	/// </summary>
	public void OnPointerEnter(PointerEventData data) {
		if (gc.mainGUI.interfaceAnimPlaying == false || minimapBig == false) {
			if (minimapBig == false) {
				if (questMarker != null) {
					if (myImage.color != questMarker.invis) {
						invInterface.ShowCursorText (markerName);
					}
				} else {
					invInterface.ShowCursorText (markerName);
				}
			} else if ((gc.mainGUI.questSheetScript.lastOpenedByPlayer) != null) {
				if (gc.mainGUI.questSheetScript.lastOpenedByPlayer.controllerType == "Keyboard") {

					bool pointerEnterTest = true;
					if (questMarker != null) {
						
						if (myImage.color == questMarker.invis) {
							pointerEnterTest = false;
						}
					}

					if (pointerEnterTest == true) {
						invInterface.ShowCursorText (markerName);
						if (gc.mainGUI.questSheetScript.teleportMessage == "Yes") {
							string teleportString = TeleportToMarker (gc.mainGUI.questSheetScript.lastOpenedByPlayer, true);
							if (teleportString != "Yes") {
								// this will just reflash the quest marker name, might say can't teleport
								invInterface.ShowCursorText (markerName, teleportString);
							}
						}
					}
				}
			}
		}
	}

	public void OnPointerExit(PointerEventData data) {
		invInterface.HideCursorText ();
	}

	/// <summary>
	/// Left click on the big minimap by a keyboard user. The teleport is tested first and performed
	/// only if the test returns "Yes", so a failed test just plays "CantDo". If teleportMessage is
	/// not "Yes", the sheet flashes its message instead.
	/// </summary>
	public void OnPointerDown(PointerEventData data) {
		if (data.button == PointerEventData.InputButton.Left) {
			if (minimapBig == true && gc.mainGUI.questSheetScript.lastOpenedByPlayer.controllerType == "Keyboard") {
				if (gc.mainGUI.questSheetScript.teleportMessage == "Yes") {
					// Tests and moves the player who opened the sheet.
					if (TeleportToMarker (gc.mainGUI.questSheetScript.lastOpenedByPlayer, true) == "Yes") {
						TeleportToMarker (gc.mainGUI.questSheetScript.lastOpenedByPlayer, false);
					} else {
						gc.audioHandler.Play (gc.playerAgent, "CantDo");
					}
				} else {
					gc.mainGUI.questSheetScript.FlashTeleportMessage();
					gc.audioHandler.Play (gc.playerAgent, "CantDo");
				}
			}

		}
	}

	/// <summary>
	/// With testing true, nothing moves and the result of CanTeleportToObject or
	/// "CantTeleportNoDiscoveries" is returned. With testing false, the quest sheet is hidden first
	/// and then the agent is moved. When the marker has no live object, the agent goes to a
	/// location found near objectPos.
	/// </summary>
	public string TeleportToMarker(Agent myAgent, bool testing) {
		if (testing == false) {
			myAgent.mainGUI.HideQuestSheet ();
		}
		// Markers tied to a quest, other than simple markers, require the quest to be discovered.
		if (quest != null && name != "StartingChunk" && name != "EndingChunk" && !(name.Contains("PlayerMarker"))) {
			if (quest.discovered == true) {
				if (testing == true) {
					return myAgent.CanTeleportToObject (questMarker.myObject, false);
				}
				if (questMarker.myObject != null) {
					myAgent.TeleportToObject (questMarker.myObject);
				} else {
					myAgent.Teleport (myAgent.FindTeleportLocation (questMarker.objectPos, ""));
				}
			} else {
				if (testing == true) {
					return "CantTeleportNoDiscoveries";
				} else {
					myAgent.SayDialogue ("CantTeleportNoDiscoveries");
				}
			}
		} else  if (questMarker != null) { // seen place, or target didn't disappear but might have moved
			if (questMarker.playerSeen == true) {
				if (testing == true) {
					return myAgent.CanTeleportToObject (questMarker.myObject, false);
				}
				if (questMarker.myObject != null) {
					myAgent.TeleportToObject (questMarker.myObject);
				} else {
					myAgent.Teleport (myAgent.FindTeleportLocation (questMarker.objectPos, ""));
				}
			} else {
				if (testing == true) {
					return "CantTeleportNoDiscoveries";
				} else {
					myAgent.SayDialogue ("CantTeleportNoDiscoveries");
				}
			}
		} else {
			// Fetched again here if StartReal left it null.
			if (minimap == null) {
				minimap = tr.parent.GetComponent<Minimap> ();
			}

			// Simple markers resolve their target by exact name. In multiplayer, player targets
			// come from the minimap's tracked agents and otherwise from gc. An unmatched name
			// leaves simpleMarkerObject at its previous value.
			switch (name) {
			case "PlayerMarker":
				if (gc.multiplayerMode == true) {
					simpleMarkerObject = minimap.playerMarkerAgent;
				} else {
					simpleMarkerObject = gc.playerAgent;
				}
				break;
			case "PlayerMarker2":
				if (gc.multiplayerMode == true) {
					simpleMarkerObject = minimap.playerMarker2Agent;
				} else {
					simpleMarkerObject = gc.playerAgent2;
				}
				break;
			case "PlayerMarker3":
				if (gc.multiplayerMode == true) {
					simpleMarkerObject = minimap.playerMarker3Agent;
				} else {
					simpleMarkerObject = gc.playerAgent3;
				}
				break;
			case "PlayerMarker4":
				if (gc.multiplayerMode == true) {
					simpleMarkerObject = minimap.playerMarker4Agent;
				} else {
					simpleMarkerObject = gc.playerAgent4;
				}
				break;
			case "PlayerMarker5":
				simpleMarkerObject = minimap.playerMarker5Agent;
				break;
			case "StartingChunk":
				simpleMarkerObject = gc.startingPoint;
				break;
			case "EndingChunk":
				simpleMarkerObject = gc.exitPoint;
				break;
			}

			if (testing == true) {
				return myAgent.CanTeleportToObject (simpleMarkerObject, false);
			} else {
				myAgent.TeleportToObject (simpleMarkerObject);
			}



		}
			
		// Reached only when testing is false, since every testing path returns earlier.
		return "Yes";
	}

	/// <summary>
	/// Uses the quest's own slot. Without one, ordinary markers fall back to questSlot[3] and big
	/// quests to questSheet.questSlotBig.
	/// </summary>
	public void SetupLine() {
		if (quest != null) {
			questSlot = quest.questSlot;
		}
		if (questSlot == null) {
			if (isBigQuest == false) {
				questSlot = questSheet.questSlot [3];
			} else {
				questSlotBig = questSheet.questSlotBig;

			}
		}
        
        // A line is built only when the sheet has no otherAgent or the slot is questSlot[3]. For
        // big quests the sheet opener's bigQuest must also match. Otherwise lineExists stays false
        // and Update calls this again on later frames.
        if ((questSheet.otherAgent == null || questSlot == questSheet.questSlot[3] ) && (isBigQuest == false || questSheet.lastOpenedByPlayer.bigQuest == bigQuest))
        {
            if (isBigQuest == false) {
                questColorIndicatorTr = questSlot.questColorIndicatorTr;
                // The line is parented under the sheet's lineObjectNest, not under this icon, and
                // is registered in the slot's questLineObjects.
                myLineObject = Instantiate(gc.spawnerMain.lineObjectPrefab, questSlot.questSheet.lineObjectNest);
                myLineObjectTr = myLineObject.transform;
                myLineObjectRectTr = myLineObject.GetComponent<RectTransform>();
                myLineObjectImage = myLineObject.GetComponent<Image>();
                questSlot.questLineObjects.Add(myLineObject);
            } else {
                questColorIndicatorTr = questSlotBig.questColorIndicatorTr;
                myLineObject = Instantiate(gc.spawnerMain.lineObjectPrefab, questSlotBig.questSheet.lineObjectNest);
                myLineObjectTr = myLineObject.transform;
                myLineObjectRectTr = myLineObject.GetComponent<RectTransform>();
                myLineObjectImage = myLineObject.GetComponent<Image>();
                if (questSlot != null) {
                    questSlot.questLineObjects.Add(myLineObject);
                }
            }

            lineExists = true;
        }
    }

	/// <summary>
	/// Colors the line, puts the line object midway between the icon and the color dot, sets its
	/// width from their distance, and rotates it to match. Example: dot at (0,0), icon at (100,0)
	/// gives midpoint (50,0), width 100-4=96, and direction (-1,0), so atan2 gives 180 degrees.
	/// </summary>
	public void ModifyLine() {
		// Color the line by quest slot and move quest indicator dot on left side
		if (isBigQuest == true) {
			myLineObjectImage.color = orangeTransparent;
			// Places the dot 205 units left of the slot and then aligns its y with the slot
			// background.
			questSlotBig.questColorIndicatorTr.position = new Vector3 (questSlotBig.transform.localPosition.x - 205, questSlotBig.questBackground.transform.localPosition.y, questSlotBig.questColorIndicatorTr.localPosition.z);
			questSlotBig.questColorIndicatorTr.position = new Vector3 (questSlotBig.questColorIndicatorTr.position.x, questSlotBig.questBackground.transform.position.y, questSlotBig.questColorIndicatorTr.position.z);
		} else {
			switch (questSlot.slotColor) {
			case "Red":
				myLineObjectImage.color = redTransparent;
				break;
			case "Blue":
				myLineObjectImage.color = cyanTransparent;
				break;
			case "Magenta":
				myLineObjectImage.color = magentaTransparent;
				break;
			case "Yellow":
				myLineObjectImage.color = yellowTransparent;
				questSlot.questColorIndicatorTr.localPosition = new Vector3 (questSlot.transform.localPosition.x - 205, questSlot.questBackground.transform.localPosition.y, questSlot.questColorIndicatorTr.localPosition.z);
				questSlot.questColorIndicatorTr.position = new Vector3 (questSlot.questColorIndicatorTr.position.x, questSlot.questBackground.transform.position.y, questSlot.questColorIndicatorTr.position.z);
				break;
			}
		}
		myLineObjectTr.position = new Vector2 ((questColorIndicatorTr.position.x + tr.position.x) / 2, (questColorIndicatorTr.position.y + tr.position.y) / 2);

		float distance = (questColorIndicatorTr.localPosition - tr.localPosition).magnitude;
		myLineObjectRectTr.sizeDelta = new Vector2 (distance - 4, 20);
		Vector3 difference;

		difference = myLineObjectTr.position - tr.position;
		difference.Normalize();

		float rotation_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
		myLineObjectTr.rotation = Quaternion.Euler(0f, 0f, rotation_z);
	}

	/// <summary>
	/// For ordinary markers a questSlot is also required. Clearing lineExists lets SetupLine
	/// rebuild the line later, while showingLine is left to the caller.
	/// </summary>
	public void RemoveLine() {
		// Destroy quest marker line
		if (isBigQuest == false) {
			if (questSlot != null && myLineObject != null && lineExists == true) {
				try {
					Destroy (myLineObject);
					lineExists = false;
				} catch {

				}
			}
		} else {
			if (myLineObject != null && lineExists == true) {
				try {
					Destroy (myLineObject);
					lineExists = false;
				} catch {

				}
			}
		}
	}

	/// <summary>
	/// The line lives under lineObjectNest, so destroying this icon would not remove it without
	/// this call.
	/// </summary>
	private void OnDestroy() {
		RemoveLine ();
	}


	/// <summary>
	/// Runs after StartReal only, and only while the quest sheet canvas is enabled or the icon is
	/// on the small minimap.
	/// </summary>
	public void Update() {
		if (reallyStarted == true) {
			if (gc.mainGUI.questSheetScript.canvas.enabled == true || minimapBig == false) {


				if (simpleMarker == false) {
					// World units are divided by 0.64 and scaled by mult. Example: x=6.4 on the
					// small minimap gives 6.4/0.64*1.5=15. A streaming world adds
					// streamingPos*16*mult, so streamingPos.x=2 adds 48.
					float mult = 1.5f;
					if (minimapBig == true) {
						mult = 5;
					}

					if (myImage != null && questMarker != null) {
						if (questMarker.colorInvis == true) {
							// Invisible markers are moved far off the map instead of being
							// disabled.
							myImage.rectTransform.anchoredPosition = new Vector2 (9000, 9000);
						} else if (gc.multiplayerMode == true && gc.serverPlayer == false && questMarker.myObject == null && controlledByServer == false) {
							if (gc.streamingWorld == true) {
								myImage.rectTransform.anchoredPosition = new Vector2 (questMarker.objectPos.x / 0.64f * mult + (gc.minimap.streamingPos.x * (16 * mult)), questMarker.objectPos.y / 0.64f * mult + (gc.minimap.streamingPos.y * (16 * mult)));
							} else {
								myImage.rectTransform.anchoredPosition = new Vector2 (questMarker.objectPos.x / 0.64f * mult, questMarker.objectPos.y / 0.64f * mult);
							}
						} else {
							Vector2 quantizedPos = questMarker.transform.position;
							if (gc.streamingWorld == true) {
								myImage.rectTransform.anchoredPosition = new Vector2 (quantizedPos.x / 0.64f * mult + (gc.minimap.streamingPos.x * (16 * mult)), quantizedPos.y / 0.64f * mult + (gc.minimap.streamingPos.y * (16 * mult)));
							} else {
								myImage.rectTransform.anchoredPosition = new Vector2 (quantizedPos.x / 0.64f * mult, quantizedPos.y / 0.64f * mult);
							}
						}
					}

					// Flags set when the other players' GUIs animate, so the line is only handled
					// while no interface animation plays.
					bool playingTest = false;
					bool playingTest2 = false;
					bool playingTest3 = false;

					if (gc.coopMode == true || gc.fourPlayerMode == true) {
						if (gc.mainGUI2.interfaceAnimsPlaying > 0) {
							playingTest = true;
						}
						if (gc.fourPlayerMode == true) {
							if (gc.mainGUI3.interfaceAnimsPlaying > 0) {
								playingTest2 = true;
							}
							if (gc.mainGUI4.interfaceAnimsPlaying > 0) {
								playingTest3 = true;
							}
						}
					}

					if (minimapBig == true && questMarker.target == true && quest != null && gc.loadComplete == true && gc.mainGUI.interfaceAnimsPlaying == 0 && playingTest == false && playingTest2 == false && playingTest3 == false) {
						if (lineExists == false) {
							SetupLine ();
						}
						if (lineExists == true) {
							if (isBigQuest == false) {
								if (showingLine == true && questSlot.quest != null && questSlot.questBackground.enabled == true) {
									ModifyLine ();
								}
								

								// A fading sheet (alpha below 1) or an invisible marker removes
								// the line. Otherwise showingLine turns on and ModifyLine starts
								// drawing on the next frame.
								if (questSlot.questSheet.canvasGroup.alpha != 1f || questMarker.colorInvis == true) {
									if (showingLine == true) {
										RemoveLine ();
										showingLine = false;
									}

								} else {
									showingLine = true;
								}
							} else {
								if (showingLine == true) {
									ModifyLine ();
								}

								if (questSlotBig.questSheet.canvasGroup.alpha != 1f || questMarker.colorInvis == true) {
									if (showingLine == true) {
										RemoveLine ();
										showingLine = false;
									}
								} else {
									showingLine = true;
								}
							}
						}
					} else {
						// Any player's interface animation removes the line, and SetupLine
						// rebuilds it once the animation ends.
						if (gc.mainGUI.interfaceAnimsPlaying > 0) {
							RemoveLine ();
						} else {
							if (gc.coopMode == true || gc.fourPlayerMode == true) {
								if (gc.mainGUI2.interfaceAnimsPlaying > 0) {
									RemoveLine ();
								} else if (gc.fourPlayerMode == true) {
									if (gc.mainGUI3.interfaceAnimsPlaying > 0) {
										RemoveLine ();
									} else if (gc.mainGUI4.interfaceAnimsPlaying > 0) {
										RemoveLine ();
									}
								}
							}
						}
					}


					// Icon text shows only when it is non-empty, icon text is enabled, and the
					// player who opened the sheet is not using a keyboard.
					if (minimapBig == true) {
						if (myText.text != "" && gc.mainGUI.questSheetScript.showIconText == true && gc.mainGUI.questSheetScript.openedByPlayer != null) {
							if (gc.mainGUI.questSheetScript.openedByPlayer.controllerType != "Keyboard") {
								myTextGo.SetActive (true);
							} else {
								myTextGo.SetActive (false);
							}
						} else {
							myTextGo.SetActive (false);
						}

					}

				}

				// Reset every frame on the big minimap.
				if (minimapBig == true) {
					highlighted = false;
				}
			}
		}

	}

}
