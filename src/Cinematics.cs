/*
 * Runs scripted cutscenes. Each public entry point finds the agents it needs in gc.agentList, sets
 * canSkip and cinematicPlayer, calls StartCinematic, records currentCinematic and starts a
 * coroutine. That coroutine moves cameraFocus between speakers and waits on dialogueBox.finished
 * before each next line. StartCinematic raises gc.cinematic, fills the control-label strings from
 * the Rewired maps or console button names, and blocks gameplay buttons for player slots 0 to 3;
 * EndCinematic clears the flag, restores the HUD and unblocks them. CinematicsUpdate starts a fade
 * when the cinematic player presses the inventory button, and SkipCinematic stops every coroutine
 * on this component, puts the scene in its end state and ends the cinematic. canSkip and
 * cinematicPlayer must be set before StartCinematic, which reads both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Rewired;

public class Cinematics : MonoBehaviour
{
    /// <summary>
    /// Cached in Start. Every other method dereferences it, so none of them can run before Start
    /// has set it.
    /// </summary>
    private GameController gc;
    public int cinematicPart;
    /// <summary>
    /// Reassigned by the cutscene coroutines to the transform of whichever agent is speaking or
    /// acting at that moment.
    /// </summary>
    public Transform cameraFocus;
    /// <summary>
    /// Set right after StartCinematic by each entry point. SkipCinematic switches on it, but only
    /// "TestCinematic" gets scene-specific cleanup; any other value goes straight to the shared
    /// ending.
    /// </summary>
    public string currentCinematic;

    /// <summary>
    /// Start defaults it to gc.playerAgent, and AboutMeSoldier and DoctorAfterTutorial replace it
    /// with the interacting agent. Its controllerType picks the label branch in StartCinematic, and
    /// its identity picks which Rewired player CinematicsUpdate listens to.
    /// </summary>
    public Agent cinematicPlayer;
    /// <summary>
    /// Decides whether StartCinematic leaves the skip prompt visible and whether CinematicsUpdate
    /// reacts to the skip button. ResistanceLeaderIntro, AboutMeSoldier and DoctorAfterTutorial set
    /// it false; TestCinematic sets it true.
    /// </summary>
    public bool canSkip;

    /// <summary>
    /// Movement key names, filled only on the keyboard path of StartCinematic. Each keeps its
    /// previous value when no button is bound to its action.
    /// </summary>
    public string upText;
    public string downText;
    public string leftText;
    public string rightText;

    /// <summary>
    /// Action labels rebuilt by StartCinematic from the keyboard map, the joystick map or fixed
    /// console names. attackText, specialAbilityText and both cycle-weapon labels are written only
    /// on the gamepad path, so keyboard players keep whatever they held before.
    /// </summary>
    public string interactText;
    public string inventoryText;
    public string questSheetText;
    public string characterSheetText;
    public string attackText;
    public string specialAbilityText;
    public string cycleWeapon1Text;
    public string cycleWeapon2Text;
    public string useHealthText;
    public string extraInfoText;
    public string quickTeleportText;

    /// <summary>
    /// When true, ResistanceLeaderIntro2 appends two extra lines after the seventeen intro lines.
    /// </summary>
    public bool wentInBathroom;

    /// <summary>
    /// Set only after the last intro line has been shown. SkipCinematic stops the coroutine before
    /// that point, so a skipped intro leaves it false.
    /// </summary>
    public bool playedResistanceLeaderIntro;
    /// <summary>
    /// Set before the cutscene starts rather than when it ends, so it is already true even if the
    /// coroutine is later stopped.
    /// </summary>
    public bool didDoctorAfterTutorial;

    // Use this for initialization
    void Start()
    {
        // The first player agent is the default cinematic player until an entry point overrides
        // it.
        gc = GameController.gameController;
        cinematicPlayer = gc.playerAgent;
    }

    public void StartCinematic()
    {
        // EndCinematic clears this flag, and CinematicsUpdate only listens for the skip button
        // while it is set.
        gc.cinematic = true;

        // The skip prompt panel is switched on here and then switched off again on either branch
        // below when canSkip is false.
        GameObject instructionsPanel = gc.mainGUI.skipCutscene.gameObject;
        instructionsPanel.SetActive(true);
        // Both child names must match exactly. Transform.Find returns null otherwise, and the
        // GetComponent call on it then throws before any labels are set.
        Text instruction1 = instructionsPanel.transform.Find("InstructionText1").GetComponent<Text>();
        Image instruction1Image = instructionsPanel.transform.Find("InstructionTextImage1").GetComponent<Image>();


        instructionsPanel.SetActive(true);
        // Only the exact string "Keyboard" takes this branch; any other controller type takes the
        // gamepad path.
        if (cinematicPlayer.controllerType == "Keyboard")
        {
            ControllerMap keyboardMap;
            // Keyboard bindings always come from Rewired player 0 and keyboard map category
            // "Keyboard", whichever agent the cinematic player is.
            keyboardMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            // Collects the element name of every binding in map order. Only index 11 is read
            // below, so the map needs at least twelve entries or the indexer throws
            // ArgumentOutOfRangeException.
            List<string> keyboardStringList = new List<string>();
            foreach (ActionElementMap aem in keyboardMap.AllMaps)
            {
                keyboardStringList.Add(aem.elementIdentifierName);
            }

            // This overrides the SetActive(true) above, so a non-skippable cutscene shows no
            // prompt at all.
            if (canSkip)
            {
                instructionsPanel.gameObject.SetActive(true);
            }
            else
            {
                instructionsPanel.gameObject.SetActive(false);
            }

            // The keyboard prompt reads as "<key> - <localized SkipCutscene>". It has no icon, so
            // the label moves to x = -40 and the image is hidden; the gamepad path uses x = 0 and
            // shows the image instead.
            instruction1.text = gc.menuGUI.FixText(keyboardStringList[11]) + " - " + gc.nameDB.GetName("SkipCutscene", "Interface");
            Vector3 labelPos = instruction1.rectTransform.localPosition;
            instruction1.rectTransform.localPosition = new Vector3(-40f, labelPos.y, labelPos.z);
            instruction1Image.gameObject.SetActive(false);

            // GetFirstButtonMapWithAction returns null when no button is mapped to the action.
            // Each lookup is checked first, so an unbound action leaves its label unchanged rather
            // than throwing.
            if (keyboardMap.GetFirstButtonMapWithAction("MoveUpK") != null)
            {
                upText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("MoveUpK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("MoveDownK") != null)
            {
                downText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("MoveDownK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("MoveLeftK") != null)
            {
                leftText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("MoveLeftK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("MoveRightK") != null)
            {
                rightText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("MoveRightK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("InteractK") != null)
            {
                interactText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("InteractK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("InventoryK") != null)
            {
                inventoryText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("InventoryK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("QuestsK") != null)
            {
                questSheetText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("QuestsK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("StatsK") != null)
            {
                characterSheetText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("StatsK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("UseHealthK") != null)
            {
                useHealthText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("UseHealthK").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("ExtraInfo") != null)
            {
                extraInfoText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("ExtraInfo").elementIdentifierName);
            }
            if (keyboardMap.GetFirstButtonMapWithAction("TeleportToObjective") != null)
            {
                quickTeleportText = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("TeleportToObjective").elementIdentifierName);
            }
        }
        else
        {
            // Stays null if the lookup below throws. Only the joystick string loop checks for
            // null; the label code further down dereferences it inside its own try block.
            ControllerMap joystickMap = null;
            try
            {
                // A cinematic player with isPlayer == 1 reads Rewired player 0 with
                // joystickAssignments[0]. Otherwise Rewired player 1 with joystickAssignments[1]
                // is used. Because && binds tighter than ||, the middle condition reads as
                // (debugMode && keyboard) || player1Controller == "Keyboard".
                if(gc.cinematics.cinematicPlayer.isPlayer == 1)
                {
                    joystickMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
                } else if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    joystickMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                } else
                {
                    joystickMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                    
                }
            } catch
            {
                // Any exception here, such as an index outside joystickAssignments, is logged and
                // execution continues with a null map.
                Debug.LogError("StartCinematic Error 1");
            }
            
            // Filled with the element name of each joystick binding when a map was found; left
            // empty otherwise.
            List<string> joystickStringList = new List<string>();

            try
            {
                if(joystickMap != null)
                {
                    foreach (ActionElementMap aem in joystickMap.AllMaps)
                    {
                        joystickStringList.Add(aem.elementIdentifierName);
                    }
                }
            }
            catch
            {
                Debug.LogError("Failed to load buttons Cinematic");
            }

            try
            {
                // The gamepad prompt shows the localized text next to its image, with no key name,
                // at x = 0.
                if (canSkip)
                {
                    instructionsPanel.gameObject.SetActive(true);
                } else
                {
                    instructionsPanel.gameObject.SetActive(false);
                }
                instruction1.text = gc.nameDB.GetName("SkipCutscene", "Interface");
                Vector3 labelPos = instruction1.rectTransform.localPosition;
                instruction1.rectTransform.localPosition = new Vector3(0f, labelPos.y, labelPos.z);
                instruction1Image.gameObject.SetActive(true);
            } catch
            {
                Debug.LogError("StartCinematic Error 2");
            }

            try
            {
                // Console builds use fixed localized names per platform instead of reading
                // bindings. Switch is checked first, then Xbox, then PS4. On each of them,
                // extraInfoText reuses the interact button and quickTeleportText reuses the
                // quest-sheet button.
                if (gc.consoleVersion)
                {
                    if (gc.switchVersion)
                    {
                        interactText = gc.nameDB.GetName("NS_A", "Interface");
                        inventoryText = gc.nameDB.GetName("NS_Y", "Interface");
                        questSheetText = gc.nameDB.GetName("NS_X", "Interface");
                        characterSheetText = gc.nameDB.GetName("NS_Minus", "Interface");
                        attackText = gc.nameDB.GetName("NS_ZR", "Interface");
                        specialAbilityText = gc.nameDB.GetName("NS_ZL", "Interface");
                        cycleWeapon1Text = gc.nameDB.GetName("NS_R", "Interface");
                        cycleWeapon2Text = gc.nameDB.GetName("NS_L", "Interface");
                        useHealthText = gc.nameDB.GetName("NS_B", "Interface");
                        extraInfoText = gc.nameDB.GetName("NS_A", "Interface");
                        quickTeleportText = gc.nameDB.GetName("NS_X", "Interface");
                    } else if (gc.xboxVersion)
                    {
                        interactText = gc.nameDB.GetName("Xbox_A", "Interface");
                        inventoryText = gc.nameDB.GetName("Xbox_X", "Interface");
                        questSheetText = gc.nameDB.GetName("Xbox_Y", "Interface");
                        characterSheetText = gc.nameDB.GetName("Xbox_View", "Interface");
                        attackText = gc.nameDB.GetName("Xbox_Right_Trigger", "Interface");
                        specialAbilityText = gc.nameDB.GetName("Xbox_Left_Trigger", "Interface");
                        cycleWeapon1Text = gc.nameDB.GetName("Xbox_Right_Shoulder", "Interface");
                        cycleWeapon2Text = gc.nameDB.GetName("Xbox_Left_Shoulder", "Interface");
                        useHealthText = gc.nameDB.GetName("Xbox_B", "Interface");
                        extraInfoText = gc.nameDB.GetName("Xbox_A", "Interface");
                        quickTeleportText = gc.nameDB.GetName("Xbox_Y", "Interface");
                    } else if (gc.ps4Version)
                    {
                        interactText = gc.nameDB.GetName("PS4_Cross", "Interface");
                        inventoryText = gc.nameDB.GetName("PS4_Square", "Interface");
                        questSheetText = gc.nameDB.GetName("PS4_Triangle", "Interface");
                        characterSheetText = gc.nameDB.GetName("PS4_TouchpadB_Button", "Interface");
                        attackText = gc.nameDB.GetName("PS4_R2", "Interface");
                        specialAbilityText = gc.nameDB.GetName("PS4_L2", "Interface");
                        cycleWeapon1Text = gc.nameDB.GetName("PS4_R1", "Interface");
                        cycleWeapon2Text = gc.nameDB.GetName("PS4_L1", "Interface");
                        useHealthText = gc.nameDB.GetName("PS4_Circle", "Interface");
                        extraInfoText = gc.nameDB.GetName("PS4_Cross", "Interface");
                        quickTeleportText = gc.nameDB.GetName("PS4_Triangle", "Interface");
                    } else
                    {
                        // A console build with none of the three platform flags reads the real
                        // joystick bindings through controlMapper.GetIdentifierName. A null
                        // joystickMap throws here, and the outer catch then leaves every later
                        // label unchanged.
                        if (joystickMap.GetFirstButtonMapWithAction("InteractJ") != null)
                        {
                            interactText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("InventoryJ") != null)
                        {
                            inventoryText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("InventoryJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("QuestsJ") != null)
                        {
                            questSheetText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("StatsJ") != null)
                        {
                            characterSheetText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("StatsJ").elementIdentifierName, false);
                        }

                        
                        // Attack and special ability come from fixed axis names rather than from
                        // the map, so rebinding those actions does not change these two labels.
                        attackText = gc.menuGUI.FixText("Joy1 Axis 10+");
                        specialAbilityText = gc.menuGUI.FixText("Joy1 Axis 9+");

                        if (joystickMap.GetFirstButtonMapWithAction("SelectNextJ") != null)
                        {
                            cycleWeapon1Text = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("SelectNextJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("SelectPrevJ") != null)
                        {
                            cycleWeapon2Text = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("SelectPrevJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("CancelJ") != null)
                        {
                            useHealthText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("CancelJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("InteractJ") != null)
                        {
                            extraInfoText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName, false);
                        }
                        if (joystickMap.GetFirstButtonMapWithAction("QuestsJ") != null)
                        {
                            quickTeleportText = gc.controlMapper.GetIdentifierName(joystickMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName, false);
                        }
                    }
                } else
                {
                    // Non-console builds resolve the same actions as the branch above, but format
                    // the names with menuGUI.FixText instead of controlMapper.
                    if (joystickMap.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        interactText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("InventoryJ") != null)
                    {
                        inventoryText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("InventoryJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        questSheetText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("StatsJ") != null)
                    {
                        characterSheetText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("StatsJ").elementIdentifierName);
                    }
                    attackText = gc.menuGUI.FixText("Joy1 Axis 10+");
                    specialAbilityText = gc.menuGUI.FixText("Joy1 Axis 9+");
                    if (joystickMap.GetFirstButtonMapWithAction("SelectNextJ") != null)
                    {
                        cycleWeapon1Text = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("SelectNextJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("SelectPrevJ") != null)
                    {
                        cycleWeapon2Text = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("SelectPrevJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("CancelJ") != null)
                    {
                        useHealthText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("CancelJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        extraInfoText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
                    }
                    if (joystickMap.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        quickTeleportText = gc.menuGUI.FixText(joystickMap.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
                    }
                }
            }
            catch
            {
                // Labels assigned before the exception keep their new values; the rest keep their
                // old ones.
                Debug.LogError("StartCinematic Error 3");
            }
        }

        // Blocks gameplay buttons for player indices 0 to 3 under the key "Cinematics" with the
        // value 1. EndCinematic releases them with the same key and the value 0.
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 0);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 1);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 2);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 3);
    }

    /// <summary>
    /// Hides player 1's HUD and world-space object buttons; player 2's too in coop or four-player
    /// mode, and players 3 and 4 in four-player mode. The minimap is hidden only in four-player
    /// "Split" mode.
    /// </summary>
    public void HideInterface()
    {
        gc.nonClickableGUI.gameObject.SetActive(false);
        gc.mainGUI.toolbar.SetActive(false);
        gc.worldSpaceGUI.HideObjectButtons();
        if (gc.coopMode || gc.fourPlayerMode)
        {
            gc.nonClickableGUI2.gameObject.SetActive(false);
            gc.mainGUI2.toolbar.SetActive(false);
            gc.worldSpaceGUI2.HideObjectButtons();
            if (gc.fourPlayerMode)
            {
                gc.nonClickableGUI3.gameObject.SetActive(false);
                gc.mainGUI3.toolbar.SetActive(false);
                gc.worldSpaceGUI3.HideObjectButtons();
                gc.nonClickableGUI4.gameObject.SetActive(false);
                gc.mainGUI4.toolbar.SetActive(false);
                gc.worldSpaceGUI4.HideObjectButtons();

                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    gc.minimap.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Restores the same HUD panels and toolbars that HideInterface hides, under the same mode
    /// checks, including the minimap in "Split" mode.
    /// </summary>
    public void ShowInterface()
    {
        gc.nonClickableGUI.gameObject.SetActive(true);
        gc.mainGUI.toolbar.SetActive(true);
        if (gc.coopMode || gc.fourPlayerMode)
        {
            gc.nonClickableGUI2.gameObject.SetActive(true);
            gc.mainGUI2.toolbar.SetActive(true);
            if (gc.fourPlayerMode)
            {
                gc.nonClickableGUI3.gameObject.SetActive(true);
                gc.mainGUI3.toolbar.SetActive(true);
                gc.nonClickableGUI4.gameObject.SetActive(true);
                gc.mainGUI4.toolbar.SetActive(true);

                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    gc.minimap.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Clears the cinematic flag and hides the skip prompt. In a "HomeBase" level the HUD is left
    /// as the cutscene left it; only the button block is lifted.
    /// </summary>
    public void EndCinematic()
    {
        gc.cinematic = false;

        gc.mainGUI.skipCutscene.SetActive(false);
        gc.mainGUI.skipCutscene.gameObject.SetActive(false);
        if (gc.levelType != "HomeBase")
        {
            gc.nonClickableGUI.gameObject.SetActive(true);
            gc.mainGUI.toolbar.SetActive(true);
            if(gc.playerAgent.controllerType == "Gamepad")
            {
                // Switching PanelEdgesJ off and back on makes Unity call OnDisable and then
                // OnEnable on its components. Player 1's panel gets this only with a gamepad;
                // players 2 to 4 always get it when their HUD is shown.
                gc.mainGUI.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                gc.mainGUI.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
            }
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.nonClickableGUI2.gameObject.SetActive(true);
                gc.mainGUI2.toolbar.SetActive(true);
                gc.mainGUI2.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                gc.mainGUI2.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
                if (gc.fourPlayerMode)
                {
                    gc.nonClickableGUI3.gameObject.SetActive(true);
                    gc.mainGUI3.toolbar.SetActive(true);
                    gc.mainGUI3.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                    gc.mainGUI3.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
                    // In a three-player session the fourth HUD stays hidden while player 3's is
                    // restored.
                    if (!gc.sessionDataBig.threePlayer)
                    {
                        gc.nonClickableGUI4.gameObject.SetActive(true);
                        gc.mainGUI4.toolbar.SetActive(true);
                        gc.mainGUI4.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                        gc.mainGUI4.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
                    }
                    if (gc.splitScreenModeFourPlayer == "Split")
                    {
                        gc.minimap.gameObject.SetActive(true);
                    }
                }
            }
        }
        // Input is released for all four indices whatever the level type.
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 0);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 1);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 2);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 3);
    }


    /// <summary>
    /// canSkip is set before StartCinematic so the prompt shows. If several agents share a name,
    /// the last match in agentList wins; with no "Doctor", TestCinematic1 throws on its first line.
    /// </summary>
    public void TestCinematic()
    {
        canSkip = true;
        StartCinematic();
        currentCinematic = "TestCinematic";
        Agent myDoctor = null;
        Agent myScientist = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = (Agent)gc.agentList[i];
            if (agent.agentName == "Doctor")
            {
                myDoctor = agent;
            }
            if (agent.agentName == "Scientist")
            {
                myScientist = agent;
            }
        }
        StartCoroutine(TestCinematic1(myDoctor, myScientist));
    }

    public IEnumerator TestCinematic1(Agent myDoctor, Agent myScientist)
    {
        cameraFocus = myDoctor.tr;
        yield return new WaitForSeconds(3);

        gc.mainGUI.ShowDialogueBox();
        // ShowText runs as a coroutine on this component, so the loop below polls finished once
        // per frame. StopAllCoroutines in SkipCinematic also stops this text coroutine.
        StartCoroutine(gc.dialogueBox.ShowText(myDoctor, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        cameraFocus = myScientist.tr;
        StartCoroutine(gc.dialogueBox.ShowText(myScientist, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }

        gc.mainGUI.HideDialogueBox();
        
        cameraFocus = myDoctor.tr;
        // A null destination object makes the agent head for the position rather than follow an
        // object; pathing = 1 sets the agent moving toward it.
        myDoctor.SetFinalDestPosition(new Vector2(15.85f, 5.03f));
        myDoctor.SetFinalDestObject(null);
        myDoctor.pathing = 1;

        // The short delay comes before walking is polled. Without it the loop could test walking
        // before the move has begun and finish at once.
        yield return new WaitForSeconds(0.1f);
        while (myDoctor.walking)
        {
            yield return null;
        }

        myDoctor.Say("Hello");
        yield return new WaitForSeconds(3);
        myDoctor.tripped = true;
        myDoctor.Say("Good Morning!");
        yield return new WaitForSeconds(3);
        // The attack comes 2 s after the turn, and the camera then follows the player for 2 s
        // before the cinematic ends.
        myDoctor.movement.RotateToObject(gc.playerAgent.gameObject);
        yield return new WaitForSeconds(2);
        myDoctor.melee.Attack(gc.playerAgent);
        cameraFocus = gc.playerAgent.tr;
        yield return new WaitForSeconds(2);
        gc.cinematics.EndCinematic();
    }

    /// <summary>
    /// The last agent named "Soldier" is used. Its interactingAgent becomes the cinematic player
    /// before StartCinematic reads it.
    /// </summary>
    public void AboutMeSoldier()
    {
        Agent mySoldier = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = (Agent)gc.agentList[i];
            if (agent.agentName == "Soldier")
            {
                mySoldier = agent;
            }
        }

        cinematicPlayer = mySoldier.interactingAgent;
        canSkip = false;
        StartCinematic();
        currentCinematic = "AboutMeSoldier";
        // StartCoroutine runs the coroutine up to its first yield immediately, so the dialogue box
        // is already shown when HideInterface runs next.
        StartCoroutine(AboutMeSoldier2(mySoldier));
        HideInterface();
    }

    /// <summary>
    /// Shows the two "Slavemaster_WontJoin" lines from the soldier, then ends the cinematic and
    /// releases the soldier's interaction.
    /// </summary>
    public IEnumerator AboutMeSoldier2(Agent mySoldier)
    {
        cameraFocus = mySoldier.tr;
        gc.mainGUI.ShowDialogueBox();
        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        
        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        gc.mainGUI.HideDialogueBox();
        gc.cinematics.EndCinematic();
        mySoldier.StopInteraction();
    }

    /// <summary>
    /// Only a "ResistanceLeader" whose extraVar is 1 qualifies. The player agent is the cinematic
    /// player here whoever started the scene.
    /// </summary>
    public void ResistanceLeaderIntro()
    {
        Agent myResistanceLeader = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = (Agent)gc.agentList[i];
            if (agent.agentName == "ResistanceLeader" && agent.extraVar == 1)
            {
                myResistanceLeader = agent;
            }
        }

        cinematicPlayer = gc.playerAgent;
        canSkip = false;
        StartCinematic();
        currentCinematic = "ResistanceLeaderIntro";
        StartCoroutine(ResistanceLeaderIntro2(myResistanceLeader));
        HideInterface();
    }

    public IEnumerator ResistanceLeaderIntro2(Agent myLeader)
    {
        // The player walks to (44.2, 33.28) while the leader talks. A separate coroutine turns the
        // player toward the leader on arrival, so the dialogue does not wait for the walk.
        gc.playerAgent.SetFinalDestPosition(new Vector2(44.2f, 33.28f));
        gc.playerAgent.SetFinalDestObject(null);
        gc.playerAgent.pathing = 1;
        StartCoroutine(PlayerWalkDuringResistanceLeaderIntro(myLeader));
        cameraFocus = myLeader.tr;

        //Some times the Dialogue Box isn't associated properly in the mainGUI script
        gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
        // gc.dialogueBox and both mainGUI references are rebound from the "DialogueBox" child
        // before ShowDialogueBox, so all three point at the same object.
        gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
        gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();

        gc.mainGUI.ShowDialogueBox();
        // Seventeen lines, Intro1 to Intro17, each started only after the previous one reports
        // finished.
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro1", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro2", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro3", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro4", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro5", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro6", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro7", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro8", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro9", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro10", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro11", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro12", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro13", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro14", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro15", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro16", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro17", "Dialogue")));
        while (!gc.dialogueBox.finished) { yield return null; }

        // Two tutorial-exit lines are added only when wentInBathroom is true.
        if (wentInBathroom)
        {
            StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("Tut_ExitTutorial_5", "Dialogue")));
            while (!gc.dialogueBox.finished) { yield return null; }
            StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("Tut_ExitTutorial_6", "Dialogue")));
            while (!gc.dialogueBox.finished) { yield return null; }
        }

        // The flag is raised before the cinematic ends, and the leader's interaction is released
        // last.
        playedResistanceLeaderIntro = true;
        gc.mainGUI.HideDialogueBox();
        gc.cinematics.EndCinematic();
        myLeader.StopInteraction();
    }

    /// <summary>
    /// Waits 0.3 s so the walk has begun before walking is polled, then waits until the player
    /// stops and turns the player toward the leader.
    /// </summary>
    private IEnumerator PlayerWalkDuringResistanceLeaderIntro(Agent myLeader)
    {
        yield return new WaitForSeconds(0.3f);
        while (gc.playerAgent.walking)
        {
            yield return null;
        }
        gc.playerAgent.movement.RotateToObject(myLeader.gameObject);
    }

    /// <summary>
    /// The interacting agent becomes the cinematic player, and the scene is a single
    /// "HB_Doctor_Intro1" line.
    /// </summary>
    public void DoctorAfterTutorial(Agent myAgent)
    {

        didDoctorAfterTutorial = true;

        cinematicPlayer = myAgent.interactingAgent;
        canSkip = false;
        StartCinematic();
        currentCinematic = "DoctorAfterTutorial";
        StartCoroutine(DoctorAfterTutorial2(myAgent));
        HideInterface();
    }

    /// <summary>
    /// Focuses on the doctor agent, shows one line, then ends the cinematic and releases the
    /// agent's interaction.
    /// </summary>
    public IEnumerator DoctorAfterTutorial2(Agent myAgent)
    {
        cameraFocus = myAgent.tr;
        gc.mainGUI.ShowDialogueBox();
        StartCoroutine(gc.dialogueBox.ShowText(myAgent, gc.nameDB.GetName("HB_Doctor_Intro1", "Dialogue")));
        while (!gc.dialogueBox.finished)
        {
            yield return null;
        }
        gc.mainGUI.HideDialogueBox();
        gc.cinematics.EndCinematic();
        myAgent.StopInteraction();
    }

    

    /// <summary>
    /// StopAllCoroutines halts the scene coroutine, every ShowText started from here and the
    /// player-walk coroutine, because all of them run on this component.
    /// </summary>
    public void SkipCinematic()
    {
        StopAllCoroutines();
        switch (currentCinematic)
        {
            // For the test scene, every agent stops pathing and loses its speech bubble. The
            // doctor is then placed where TestCinematic1 would have walked him, faced to the
            // player, and has tripped cleared.
            case "TestCinematic":
                Agent myDoctor = null;
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent agent = (Agent)gc.agentList[i];
                    if (agent.agentName == "Doctor")
                    {
                        myDoctor = agent;
                    }
                    agent.movement.PathStop();
                    if (agent.talkText != null)
                    {
                        agent.talkText.DestroyMe();
                    }
                }
                myDoctor.tr.position = new Vector3(15.85f, 5.03f, myDoctor.tr.position.z);
                myDoctor.movement.RotateToObject(gc.playerAgent.gameObject);
                myDoctor.tripped = false;

                break;
        }
        // Shared ending for every scene: the dialogue box is hidden, the camera container snaps to
        // the player's x and y while keeping its own z, and EndCinematic runs.
        gc.mainGUI.HideDialogueBox();
        gc.cameraScript.containerTr.position = new Vector3(gc.playerAgent.transform.position.x, gc.playerAgent.transform.position.y, gc.cameraScript.containerTr.position.z);
        EndCinematic();
    }

    /// <summary>
    /// Plays "FadeCutscene" from normalized time 0 at double speed. Layer -1 lets the Animator find
    /// the state by name, and repeat presses restart the fade from the beginning.
    /// </summary>
    public void CinematicFade()
    {
        gc.mainGUI.fader.GetComponent<Animator>().speed = 2f;
        gc.mainGUI.fader.GetComponent<Animator>().Play("FadeCutscene", -1, 0);
    }

    /// <summary>
    /// Acts only while a cinematic runs, no menu is open and canSkip is true. Player agent 1
    /// listens on Rewired player 0 for either inventory action; agents 2 to 4 listen on players 1
    /// to 3 for "InventoryJ" only.
    /// </summary>
    public void CinematicsUpdate()
    {
        if(gc.cinematic && !gc.menuGUI.onMenu && canSkip)
        {
            if (cinematicPlayer == gc.playerAgent)
            {
                if (gc.playerAgent.controllerType == "Keyboard")
                {
                    if (gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ"))
                    {

                        CinematicFade();
                    }
                } else
                {
                    if (gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ"))
                    {

                        CinematicFade();
                    }
                }
            } else if (cinematicPlayer == gc.playerAgent2)
            {
                // Any cinematic player that matches none of the four player agents never triggers
                // the fade.
                if (gc.playerControl.rewiredPlayer[1].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            } else if (cinematicPlayer == gc.playerAgent3)
            {
                if (gc.playerControl.rewiredPlayer[2].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            } else if (cinematicPlayer == gc.playerAgent4)
            {
                if (gc.playerControl.rewiredPlayer[3].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            }
        }
    }
}
