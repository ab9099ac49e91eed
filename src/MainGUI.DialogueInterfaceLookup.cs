/*
 * Opens and closes the dialogue box and gives string-keyed lookups over every interface this GUI
 * manages. ShowDialogueBox and HideDialogueBox set the openedDialogueBox flag on the shared GUI
 * references kept by gc, so split-screen GUIs agree that a dialogue is up. The three lookup
 * methods switch on the same set of interface names: GetInterfaceGO returns the GameObject,
 * IsInterfaceOpened returns its opened flag, and SetInterfaceActive toggles its Canvas and input.
 * A new interface needs a case in all three switches. An unknown name gives null, false or no
 * effect.
 */
using System;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Networking.Match;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    
    //  ------------  Specific Interface Functions  ------------
    public void ShowDialogueBox () {
        // Returns early if this GUI already counts the box as open, so a repeated call plays no
        // sound, keeps the current text and does not restart the show animation.
        if (openedDialogueBox) {
            return;
        }
        gc.audioHandler.Play (agent, "ShowInterface");
        // Outside the tutorial every other interface is hidden first, so the dialogue box is shown
        // alone. In the tutorial the other elements stay visible and the instruction text below is
        // not set up.
        if (gc.levelType != "Tutorial") {
            HideEverything ();
        }
        dialogueBox.GetComponent <Canvas> ().enabled = true;
        // The raycaster is turned on only for a keyboard player. For other controller types its
        // current state is left as it is.
        if (gc.playerAgent.controllerType == "Keyboard") {
            dialogueBox.GetComponent <GraphicRaycaster> ().enabled = true;
        }
        
        // Both text fields are blanked before the box appears, so text left over from an earlier
        // dialogue is not drawn while it animates in.
        dialogueBoxScript.textNormal.text = "";
        dialogueBoxScript.textFull.text = "";
        if (gc.levelType != "Tutorial") {
            dialogueBoxScript.SetupInstructionText ();
        }

        // The flag is set on this instance and also on every GUI that gc tracks. Co-op alone sets
        // it on the second GUI, and four-player mode also sets it on the third and fourth. Those
        // references must exist in those modes.
        openedDialogueBox = true;
        gc.mainGUI.openedDialogueBox = true;
        if (gc.coopMode || gc.fourPlayerMode) {
            gc.mainGUI2.openedDialogueBox = true;
            if (gc.fourPlayerMode) {
                gc.mainGUI3.openedDialogueBox = true;
                gc.mainGUI4.openedDialogueBox = true;
            }
        }
        
        // The selection is reset on every GUI that exists, checked by null rather than by mode
        // flags, so navigation starts from the first child.
        curSelectedChild = 0;
        if (gc.mainGUI2 != null)
            gc.mainGUI2.curSelectedChild = 0;
        if (gc.mainGUI3 != null)
            gc.mainGUI3.curSelectedChild = 0;
        if (gc.mainGUI4 != null)
            gc.mainGUI4.curSelectedChild = 0;
        
        // The show animation starts only after the flags and selection are set.
        StartCoroutine (ShowInterfaceAnim ("DialogueBox"));

        HideExtraInfoAndMinimap ();
    }
    
    public void HideDialogueBox () {
        // The hide sound plays only if the box was open and a show sound has not played recently,
        // so opening and closing in the same moment do not both sound. It also stays silent during
        // a game restart or a level transition.
        if (openedDialogueBox && !gc.audioHandler.soundsPlayingRecently.Contains ("ShowInterface") && !gc.loadLevel.restartingGame && !gc.levelTransitioning) {
            gc.audioHandler.Play (agent, "HideInterface");
        }

        // Only the instance named "MainGUI" goes on to close the box. On any other instance this
        // method can at most play the sound. The flags are cleared through gc's references, not
        // through this instance's own field.
        if (name == "MainGUI") {
            gc.mainGUI.openedDialogueBox = false;
            if (gc.coopMode || gc.fourPlayerMode) {
                gc.mainGUI2.openedDialogueBox = false;
                if (gc.fourPlayerMode) {
                    gc.mainGUI3.openedDialogueBox = false;
                    gc.mainGUI4.openedDialogueBox = false;
                }
            }
            
            // justClosedDialogueBox acts as a latch. The first call sets it, closes the dialogue
            // and animates. While it stays true, later calls skip all of this.
            if (!justClosedDialogueBox) {
                justClosedDialogueBox = true;
                if (name == "MainGUI") {
                    dialogueBoxScript.CloseDialogueBox ();
                }

                // During a restart or level transition there is no animation. The box is set
                // straight to invisible (alpha 0) at 0.75 scale, and the method returns.
                if (gc.loadLevel.restartingGame || gc.levelTransitioning) {
                    dialogueBox.GetComponent <CanvasGroup> ().alpha = 0;
                    dialogueBox.GetComponent <RectTransform> ().localScale = new Vector3 (0.75f, 0.75f, 1);
                    return;
                }
                StartCoroutine (HideInterfaceAnim ("DialogueBox"));
            }
        }
    }
    
    //------------  General Functions  ------------
    
    public GameObject GetInterfaceGO (string interfaceType) {
        // Maps an interface name to its GameObject. Inventory returns the InvContent child found
        // under Mask, not the inventory root. Minimap comes from gc. Chest, NPCChest, UseOn,
        // ObjectButtons and ObjectNameDisplay come from the agent's world-space GUI, and
        // OperatingBar from the agent's operating bar. Any other name returns null.
        switch (interfaceType) {
            case "Inventory":
                return inventory.transform.Find ("Mask").transform.Find ("InvContent").gameObject;            
            case "QuestSheet":
                return questSheet.gameObject;            
            case "CharacterSheet":
                return characterSheet.gameObject;
            case "StatsScreen":
                return statsScreen.gameObject;
            case "ItemButtons":
                return invInterface.itemButtons.gameObject;
            case "BigImage":
                return bigImage.gameObject;
            case "SetSeed":
                return setSeed.gameObject;
            case "BigMessage":
                return bigMessage.gameObject;
            case "CreditsList":
                return creditsList.gameObject;
            case "ArcadeGUI":
                return arcadeGUI.gameObject;
            case "CharacterSelect":
                return characterSelect.gameObject;
            case "ScrollingMenu":
                return scrollingMenu.gameObject;
            case "ScrollingMenuPersonal":
                return scrollingMenuPersonal.gameObject;
            case "CharacterCreation":
                return characterCreation.gameObject;
            case "DialogueBox":
                return dialogueBox.gameObject;
            case "Minimap":
                return gc.minimap.gameObject;
            case "Chest":
                return agent.worldSpaceGUI.chest;
            case "NPCChest":
                return agent.worldSpaceGUI.npcChest;
            case "UseOn":
                return agent.worldSpaceGUI.useOn;
            case "ObjectButtons":
                return agent.worldSpaceGUI.objectButtons;
            case "ObjectNameDisplay":
                return agent.worldSpaceGUI.objectNameDisplay;
            case "OperatingBar":
                return agent.operatingBar.go;
            default:
                return null;
        }
    }

    /// <summary>
    /// Reads the opened flag for an interface name. The world-space interfaces read their flags
    /// from agent.worldSpaceGUI. OperatingBar reads this GUI's own flag, even though its object
    /// belongs to the agent. Unknown names count as closed.
    /// </summary>
    public bool IsInterfaceOpened (string interfaceType) {
        switch (interfaceType) {
            case "Inventory":
                return openedInventory;         
            case "QuestSheet":
                return openedQuestSheet;         
            case "CharacterSheet":
                return openedCharacterSheet;
            case "StatsScreen":
                return openedStatsScreen;
            case "ItemButtons":
                return openedItemButtons;
            case "BigImage":
                return openedBigImage;
            case "SetSeed":
                return openedSetSeed;
            case "BigMessage":
                return openedBigMessage;
            case "CreditsList":
                return openedCreditsList;
            case "ArcadeGUI":
                return openedArcadeGUI;
            case "CharacterSelect":
                return openedCharacterSelect;
            case "ScrollingMenu":
                return openedScrollingMenu;
            case "ScrollingMenuPersonal":
                return openedScrollingMenuPersonal;
            case "CharacterCreation":
                return openedCharacterCreation;
            case "DialogueBox":
                return openedDialogueBox;
            case "Minimap":
                return openedMinimap;
            case "Chest":
                return agent.worldSpaceGUI.openedChest;
            case "NPCChest":
                return agent.worldSpaceGUI.openedNPCChest;
            case "UseOn":
                return agent.worldSpaceGUI.openedUseOn;
            case "ObjectButtons":
                return agent.worldSpaceGUI.openedObjectButtons;
            case "ObjectNameDisplay":
                return agent.worldSpaceGUI.openedObjectNameDisplay;
            case "OperatingBar":
                return openedOperatingBar;
            default:
                return false;
        }
    }

    /// <summary>
    /// Shows or hides an interface without changing any opened flag. In most cases the Canvas
    /// follows active. The GraphicRaycaster is switched on only for a keyboard player but is always
    /// switched off on hide. For example, with a gamepad player, active true enables just the
    /// canvas, and active false disables both.
    /// </summary>
    public void SetInterfaceActive (string interfaceType, bool active) {
        switch (interfaceType) {
            case "Inventory":
                // Works on the invContent field directly, while GetInterfaceGO looks the object up
                // by path under inventory.
                invContent.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    invContent.GetComponent <GraphicRaycaster> ().enabled = active; 
                }
                
                break;     
            case "QuestSheet":
                questSheetScript.canvas.enabled = active;
                // The quest sheet also stores the state in its own canvasEnabled field, alongside
                // the canvas itself.
                questSheetScript.canvasEnabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    questSheetScript.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;        
            case "CharacterSheet":
                characterSheet.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    characterSheet.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                // The scroll rect, and the nested stats screen's scroll rect when one is set,
                // follow the canvas state.
                characterSheetScript.scrollRect.enabled = active;
                if (characterSheetScript.statsScreen != null) {
                    characterSheetScript.statsScreen.scrollRect.enabled = active;
                }
                break;
            case "StatsScreen":
                statsScreen.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    statsScreen.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                statsScreenScript.scrollRect.enabled = active;
                break;
            case "ItemButtons":
                // ItemButtons is toggled with SetActive rather than a Canvas. On hide, each
                // child's Canvas is also disabled. Showing does not enable the child canvases
                // again, so they must be enabled elsewhere.
                invInterface.itemButtons.SetActive (active);
                if (!active) {
                    foreach (Transform trans in invInterface.itemButtons.transform) {
                        trans.gameObject.GetComponent <Canvas> ().enabled = false;
                    }
                }
                break;
            case "BigImage":
                bigImage.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    bigImage.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "SetSeed":
                setSeed.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    setSeed.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "BigMessage":
                bigMessage.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    bigMessage.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                break;
            case "CreditsList":
                // The credits list has no raycaster toggle, only its canvas.
                creditsList.GetComponent <Canvas> ().enabled = active;
                break;
            case "ArcadeGUI":
                arcadeGUI.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    arcadeGUI.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "CharacterSelect":
                characterSelectScript.canvas.enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    characterSelect.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "ScrollingMenu":
                scrollingMenu.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    scrollingMenu.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                // The scroll view is disabled with the canvas, so a hidden menu does not keep
                // scrolling.
                scrollingMenuScript.scrollView.enabled = active;
                break;
            case "ScrollingMenuPersonal":
                scrollingMenuPersonal.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    scrollingMenuPersonal.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                // The personal menu has two scroll views, the list and the details, and both
                // follow active.
                scrollingMenuPersonalScript.scrollView.enabled = active;
                scrollingMenuPersonalScript.scrollViewDetails.enabled = active;
                break;
            case "CharacterCreation":
                characterCreation.GetComponent <Canvas> ().enabled = active;
                // Character creation toggles its raycaster for every controller type, not only
                // keyboard. Its five scroll views follow the same state.
                characterCreation.GetComponent <GraphicRaycaster> ().enabled = active;
                characterCreationScript.scrollViewLoad.enabled = active;
                characterCreationScript.scrollViewTraits.enabled = active;
                characterCreationScript.scrollViewItems.enabled = active;
                characterCreationScript.scrollViewAbilities.enabled = active;
                characterCreationScript.scrollViewBigQuests.enabled = active;
                break;
            case "DialogueBox":
                dialogueBox.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    dialogueBox.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "Minimap":
                gc.minimap.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    gc.minimap.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "Chest":
                agent.worldSpaceGUI.chest.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    agent.worldSpaceGUI.chest.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "NPCChest":
                agent.worldSpaceGUI.npcChest.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    agent.worldSpaceGUI.npcChest.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                
                break;
            case "UseOn":
                // UseOn switches its whole GameObject rather than a canvas.
                agent.worldSpaceGUI.useOn.SetActive (active);
                break;
            case "ObjectButtons":
                agent.worldSpaceGUI.objectButtons.GetComponent <Canvas> ().enabled = active;
                if (gc.playerAgent.controllerType == "Keyboard" || !active) {
                    agent.worldSpaceGUI.objectButtons.GetComponent <GraphicRaycaster> ().enabled = active;
                }
                // On hide, every child of the object buttons' first child is deactivated. Showing
                // does not reactivate them.
                if (!active) {
                    foreach (Transform trans in agent.worldSpaceGUI.objectButtons.transform.GetChild (0).transform) {
                        trans.gameObject.SetActive (false);
                    }
                }
                break;
            case "ObjectNameDisplay":
                // The name display and the operating bar change only their canvas and never touch
                // input.
                agent.worldSpaceGUI.objectNameDisplay.GetComponent <Canvas> ().enabled = active;
                break;
            case "OperatingBar":
                agent.operatingBar.go.GetComponent <Canvas> ().enabled = active;
                break;
            // An unrecognised name is ignored silently.
            default:
                break;
        }
    }
    
}
