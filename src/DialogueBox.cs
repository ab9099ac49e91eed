/*
 * Drives an on-screen dialogue panel that types out a line of text, shows a portrait of the
 * speaking agent and reacts to the "continue" input. ShowText reveals the string a few characters
 * per frame while a second coroutine, started on gc, plays a crawl sound. ShowText,
 * PlayDialogueCrawlSound and Update coordinate through the shared flags writingText,
 * moveTextToEnd, interrupted and finished. A press while text is being written skips to the full
 * line, and a later press sets finished. FixedUpdate grows the portrait from zero scale after the
 * speaker changes, and CloseDialogueBox resets the speaker state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class DialogueBox : MonoBehaviour
{
    // Start is called before the first frame update

    private GameController gc;
    /// <summary>
    /// Assigned in Start from gc; supplies the body, hair, facial hair, head piece and gui sprites
    /// that ShowSlotAgent reads by string key.
    /// </summary>
    public GameResources gr;

    /// <summary>
    /// Whichever Text currently receives the crawl; ShowText points it at textNormal when a speaker
    /// is shown and at textFull for a line with no agent.
    /// </summary>
    public Text myText;
    public Text textNormal;
    public Text textFull;

    /// <summary>
    /// True from the start of the crawl until ShowText ends; Update reads it to decide whether a
    /// press skips the crawl or sets finished.
    /// </summary>
    public bool writingText;
    /// <summary>
    /// Set by Update to skip the crawl; both ShowText's loop and the sound coroutine break on it,
    /// and ShowText clears it at the end.
    /// </summary>
    public bool moveTextToEnd;

    public GameObject slotAgent;
    public GameObject bigSlot;
    public Text slotAgentText;
    /// <summary>
    /// ShowText compares the speaker against previousTalkingAgent to decide whether the portrait
    /// zooms in.
    /// </summary>
    public Agent talkingAgent;
    public Agent previousTalkingAgent;
    /// <summary>
    /// Written only here: cleared at the start of each ShowText and set by Update when the button
    /// is pressed after writing has ended.
    /// </summary>
    public bool finished;
    /// <summary>
    /// Raised by ShowText during its first wait. An earlier ShowText that is still crawling and
    /// checks the flag in that window breaks out without writing its full line.
    /// </summary>
    public bool interrupted;
    /// <summary>
    /// While true, FixedUpdate enlarges slotAgent by 0.15 per step until it reaches full size.
    /// </summary>
    public bool agentZoom;
    /// <summary>
    /// Records whether the box has been moved left for the multiplayer chat log, so Update rewrites
    /// the position only when the log's visibility changes.
    /// </summary>
    public bool chatLogShifted;

    public Canvas canvas;

    public Transform instructionText;
    public Text instructionText1;
    public Image instructionTextImage1;

    /// <summary>
    /// Started on gc, not on this component, so CloseDialogueBox's StopAllCoroutines would not
    /// reach it; it has to be stopped through this handle.
    /// </summary>
    private Coroutine dialogueCrawlSoundCoroutine;

    void Start()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        canvas = this.GetComponent<Canvas>();
        // myText and textNormal both start on the "Text" child; ShowText later reassigns myText
        // per line.
        myText = transform.Find("Text").GetComponent<Text>();
        textNormal = transform.Find("Text").GetComponent<Text>();
        textFull = transform.Find("TextFull").GetComponent<Text>();
        bigSlot = transform.Find("BigSlot").gameObject;
        slotAgent = bigSlot.transform.Find("SlotAgent").gameObject;
        slotAgentText = bigSlot.transform.Find("Text").GetComponent<Text>();

        instructionText = transform.Find("InstructionText").transform;
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();

        // Best-fit resizing is turned off on all three Text components for the "schinese" language
        // setting or when specialCharacterSizeFitting is set.
        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
        {
            myText.resizeTextForBestFit = false;
            textNormal.resizeTextForBestFit = false;
            textFull.resizeTextForBestFit = false;
        }

        // This coroutine only polls each frame until gc.playerAgent is non-null, then waits one
        // more frame; it changes no state.
        StartCoroutine(WaitForPlayerAgent());
    }

    private IEnumerator WaitForPlayerAgent()
    {
        while (gc.playerAgent == null)
        {
            yield return null;
        }

        yield return null;
    }

    public IEnumerator ShowText(Agent myAgent, string myDialog)
    {
        // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps each pause
        // near 0.015 real seconds. At timeScale 0.5 it asks for 0.0075 scaled seconds, which still
        // takes 0.015 real seconds.
        float textSpeed = 0.015f;
        interrupted = true;
        finished = false;
        yield return (new WaitForSeconds(textSpeed*Time.timeScale));
        interrupted = false;
        textNormal.text = "";
        textFull.text = "";

        // A null agent shows the line without a speaker: the portrait slot is hidden and the text
        // goes to textFull.
        if (myAgent == null)
        {
            bigSlot.SetActive(false);

            myText = textFull;
        }
        else
        {
            myText = textNormal;
            bigSlot.SetActive(true);

            talkingAgent = myAgent;
            ShowSlotAgent(myAgent);
            slotAgentText.text = talkingAgent.agentRealName;

            // The zoom starts only when a different, non-null previous speaker exists. The first
            // speaker, or the same speaker again, appears at the portrait's current scale.
            if (previousTalkingAgent != talkingAgent && previousTalkingAgent != null)
            {
                slotAgent.transform.localScale = Vector3.zero;
                agentZoom = true;
            }
        }
        writingText = true;

        dialogueCrawlSoundCoroutine = gc.StartCoroutine(PlayDialogueCrawlSound());

        // The bound is inclusive so the last pass can show Substring(0, Length), the whole string.
        for (int i = 0; i <= myDialog.Length; i++)
        {
            // steps is the number of 60 fps frames the last frame spanned, so slow frames reveal
            // more characters. With deltaTime 0.05, steps is 3; the inner loop adds 2 to i and the
            // outer loop adds 1, so 3 characters appear per pass. The i < Length test keeps
            // Substring in range.
            for (int steps = (int)Mathf.Ceil(Time.deltaTime*60f), z = 0; z < steps; z++)
            {
                myText.text = myDialog.Substring(0, i);
                if (z < steps - 1 && i < myDialog.Length)
                {
                    i++;
                }
            }

            // Leaves the loop at once when Update asked to skip or a newer ShowText raised
            // interrupted.
            if (moveTextToEnd || interrupted)
            {
                break;
            }
            yield return new WaitForSeconds(textSpeed * Time.timeScale);
        }

        // After a normal finish or a skip the full line is written; an interrupted run leaves the
        // text as it was.
        if (!interrupted)
        {
            myText.text = myDialog;
        }

        // The empty catch ignores any exception from stopping the sound coroutine.
        try
        {
            gc.StopCoroutine(dialogueCrawlSoundCoroutine);
        }
        catch
        {

        }

        moveTextToEnd = false;
        writingText = false;
         
        // After a line with a null agent, talkingAgent is already null here, so
        // previousTalkingAgent becomes null and the next speaker appears without the zoom.
        previousTalkingAgent = talkingAgent;
        talkingAgent = null;
    }

    private IEnumerator PlayDialogueCrawlSound()
    {
        // doSound alternates, so the sound plays on every other 0.02 s tick, about once per 0.04
        // real seconds.
        bool doSound = true;

        while (true)
        {
            if (doSound)
            {
                gc.audioHandler.PlayMust(gc.playerAgent, "DialogueTextCrawl");
                doSound = false;
            }
            else
            {
                doSound = true;
            }

            // Ends on a skip or an interruption; otherwise it runs until ShowText stops it through
            // the stored handle.
            if (moveTextToEnd || interrupted)
            {
                break;
            }

            yield return new WaitForSeconds(0.02f*Time.timeScale);
        }
    }

    /// <summary>
    /// The same flag and speaker reset that ShowText does at its end, so the next line compares
    /// against the last speaker.
    /// </summary>
    public void CloseDialogueBox()
    {
        moveTextToEnd = false;
        writingText = false;

        previousTalkingAgent = talkingAgent;
        talkingAgent = null;

        // Only during a level transition or a game restart are the sound and this component's
        // coroutines stopped. The sound goes first because it runs on gc, which StopAllCoroutines
        // here does not touch.
        if (gc.levelTransitioning || gc.loadLevel.restartingGame)
        {
            try
            {
                if (dialogueCrawlSoundCoroutine != null)
                {
                    gc.StopCoroutine(dialogueCrawlSoundCoroutine);
                }

                dialogueCrawlSoundCoroutine = null;
            }
            catch
            {

            }

            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Builds the speaker portrait from the agent's look. The body sprite comes from agentName +
    /// "SE", or "ShapeShifterSE" when oma.defaultSwimming is set. Skin colour tints the head and
    /// arms, and also the body when shirtless and the legs when pantsless.
    /// </summary>
    public void ShowSlotAgent(Agent myAgent)
    {
        slotAgent.gameObject.SetActive(true);

        if (myAgent.oma.defaultSwimming)
        {
            slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic["ShapeShifterSE"];
        }
        else
        {
            slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic[myAgent.agentName+"SE"];
        }

        Color32 mySkinColor = myAgent.agentHitboxScript.skinColor;

        if (myAgent.shirtless)
        {
            slotAgent.transform.Find("Body").GetComponent<Image>().color = mySkinColor;
        }
        else
        {
            slotAgent.transform.Find("Body").GetComponent<Image>().color = Color.white;
        }
        slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().color = mySkinColor;

        string agentHairType = myAgent.agentHitboxScript.hairType;
        Color32 agentHairColor = myAgent.agentHitboxScript.hairColor;

        // The hair sprite is reassigned on every call, so a replacement from an earlier head piece
        // below does not carry over.
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[agentHairType+"SE"];
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().color = agentHairColor;

        // The Image is sized from the sprite's bounds times 100; bounds of 0.32 by 0.4 give a
        // sizeDelta of 32 by 40.
        Vector2 myVector2 = new Vector2(gr.hairDic[agentHairType + "SE"].bounds.size.x * 100, gr.hairDic[agentHairType + "SE"].bounds.size.y * 100);
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = myVector2;

        string mySlotFacialHairType = myAgent.agentHitboxScript.facialHairType;

        // An empty type or "None" hides facial hair. Its colour is still set below in both cases.
        if (mySlotFacialHairType == "" || mySlotFacialHairType == "None")
        {
            slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(false);
        }
        else
        {
            slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(true);
            slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[mySlotFacialHairType + "SE"];
            
        }
        slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().color = myAgent.agentHitboxScript.facialHairColor;

        slotAgent.transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = mySkinColor;
        slotAgent.transform.Find("Arm2").GetComponent<Image>().color = mySkinColor;

        if (myAgent.pantsless)
        {
            slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = mySkinColor;
            slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = mySkinColor;
        }
        else
        {
            slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
            slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
        }

        // True when the agent's hair type is listed in the "CantShowUnderHeadPiece" random table;
        // it is used only with a head piece's cantShowHair.
        bool cantShowAnyHeadPieceHair = false;
        foreach (RandomElement myRandomElement in myAgent.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection>().randomListTableStatic["CantShowUnderHeadPiece"].elementList)
        {
            if (myRandomElement.rName == myAgent.agentHitboxScript.hairType)
            {
                cantShowAnyHeadPieceHair = true;
                break;
            }
        }

        slotAgent.transform.Find("Head").transform.Find("Hair").gameObject.SetActive(true);

        // An equipped head piece takes precedence over the default one; with neither, the
        // HeadPiece image is hidden.
        if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead == null)
        {
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(false);
        }
        else if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead != null)
        {
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[myAgent.inventory.defaultArmorHead.invItemName + "S"];
            if (myAgent.inventory.defaultArmorHead.behindHair)
            {
                // Each part moves to Body and straight back to Head. SetParent places a transform
                // last among its siblings, and later UI siblings draw on top. These five parts
                // therefore end as Head's last children in the order of the calls: Head, Eyes,
                // HeadPiece, Hair, FacialHair, which puts hair and facial hair over the head
                // piece.
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);


                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }
            else
            {
                // Same reordering, but HeadPiece goes last, so it draws over the hair and facial
                // hair.
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }
            // cantShowHairAtAll replaces the hair sprite with gr.gui[0]. Otherwise, a listed hair
            // type under a cantShowHair head piece switches to the hairType + "S_U" sprite.
            if (myAgent.inventory.defaultArmorHead.cantShowHairAtAll)
            {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
            }
            else if (cantShowAnyHeadPieceHair && myAgent.inventory.defaultArmorHead.cantShowHair)
            {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[myAgent.agentHitboxScript.hairType + "S_U"];
            }
        }
        else
        {
            // Same steps as the default head piece branch above, using the equipped item.
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[myAgent.inventory.equippedArmorHead.invItemName + "S"];

            if (myAgent.inventory.equippedArmorHead.behindHair)
            {
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);


                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);


            }
            else
            {
                
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }

            // Same hair replacement rules, taken from the equipped head piece.
            if (myAgent.inventory.equippedArmorHead.cantShowHairAtAll)
            {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
            }
            else if (cantShowAnyHeadPieceHair && myAgent.inventory.equippedArmorHead.cantShowHair)
            {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[myAgent.agentHitboxScript.hairType + "S_U"];
            }
        }
        
    }

    /// <summary>
    /// Fills the "continue" hint under the box for the cinematic player's controller type. Keyboard
    /// shows the key bound to InteractK before the localized "Continue" and hides the button image.
    /// Gamepad shows the buttonA image with "Continue".
    /// </summary>
    public void SetupInstructionText()
    {
        if (gc.cinematics.cinematicPlayer.controllerType == "Keyboard")
        {
            ControllerMap keyboardMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");

            List<string> strList = new List<string>();

            foreach (ActionElementMap myMap in keyboardMap.AllMaps)
            {
                strList.Add(myMap.elementIdentifierName);
            }

            instructionText.gameObject.SetActive(true);
           
            // Without an InteractK binding the hint text is left as it was.
            if (keyboardMap.GetFirstButtonMapWithAction("InteractK") != null)
            {
                instructionText1.text = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + " - " + gc.nameDB.GetName("Continue","Interface");
            }
            
            Vector3 origPos = instructionText1.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(-214f, origPos.y, origPos.z);
            instructionText1.alignment = TextAnchor.MiddleRight;




            instructionTextImage1.gameObject.SetActive(false);
        }
        else
        {
            ControllerMap gamepadMap;

            // isPlayer 1 reads player 0's gamepad map with joystickAssignments[0]; any other value
            // reads player 1's map with joystickAssignments[1].
            if (gc.cinematics.cinematicPlayer.isPlayer == 1)
            {
                gamepadMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
            }
            else
            {
                if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    gamepadMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
                else
                {
                    gamepadMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
            }
            
            List<string> strList = new List<string>();

            // A failure while setting the button sprite or reading the map is only logged; the
            // hint is still shown below.
            try
            {
                instructionTextImage1.sprite = gc.playerControl.buttonA;
                if (gamepadMap != null)
                {
                    foreach (ActionElementMap myMap in gamepadMap.AllMaps)
                    {
                        strList.Add(myMap.elementIdentifierName);
                    }
                }

            }
            catch
            {
                Debug.LogError("Failed to load buttons");
            }

            instructionText.gameObject.SetActive(true);
            instructionText1.text = gc.nameDB.GetName("Continue","Interface");
            Vector3 origPos = instructionText1.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(-258f, origPos.y, origPos.z);
            instructionText1.alignment = TextAnchor.MiddleRight;
            
            instructionTextImage1.gameObject.SetActive(true);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is read or moved while the canvas is hidden, so presses made then are not
        // counted.
        if (!canvas.enabled)
        {
            return;
        }



        // Input counts only during a cinematic with no menu open, and only from the player whose
        // agent is the cinematic player.
        if (gc.cinematic && !gc.menuGUI.onMenu)
        {
            if (gc.cinematics.cinematicPlayer == gc.playerAgent)
            {
                // && binds tighter than ||, so only the InteractK key is blocked while chatting.
                // InteractJ, a left click and a right click (unless cantRightClick) always count
                // for player 1.
                if ((gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractK")) && !gc.chatLog.chatting || gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractJ") || Input.GetMouseButtonDown(0) || (Input.GetMouseButtonDown(1) && !gc.playerControl.cantRightClick))
                {
                    if (writingText)
                    {
                        moveTextToEnd = true;
                    }
                    else
                    {
                        finished = true;
                    }
                }
            }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent2)
            {
                // Players 2 to 4 use only InteractJ on their own Rewired player, indices 1 to 3.
                if ((gc.playerControl.rewiredPlayer[1].GetButtonDown("InteractJ")))
                {
                    if (writingText)
                    {
                        moveTextToEnd = true;
                    }
                    else
                    {
                        finished = true;
                    }
                }
            }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent3)
            {
                if ((gc.playerControl.rewiredPlayer[2].GetButtonDown("InteractJ")))
                {
                    if (writingText)
                    {
                        moveTextToEnd = true;
                    }
                    else
                    {
                        finished = true;
                    }
                }
            }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent4)
            {
                if ((gc.playerControl.rewiredPlayer[3].GetButtonDown("InteractJ")))
                {
                    if (writingText)
                    {
                        moveTextToEnd = true;
                    }
                    else
                    {
                        finished = true;
                    }
                }
            }

            // In multiplayer the box moves to x = -306 while the chat log scroll view is visible
            // and returns to 0 when it hides.
            if (gc.multiplayerMode)
            {
                if (gc.chatLog.scrollView.activeSelf && !chatLogShifted)
                {
                    transform.localPosition = new Vector3(-306f,transform.localPosition.y,transform.localPosition.z);
                    chatLogShifted = true;
                }
                else if (!gc.chatLog.scrollView.activeSelf && chatLogShifted)
                {
                    transform.localPosition = new Vector3(0f,transform.localPosition.y,transform.localPosition.z);
                    chatLogShifted = false;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Starting from zero scale, the portrait reads 0.15, 0.30 and so on up to 0.90 after six
        // fixed steps. The seventh step gives 1.05, which is clamped to 1 and ends the zoom. The
        // zoom pauses while the canvas is hidden.
        if (agentZoom && canvas.enabled)
        {
            slotAgent.transform.localScale = new Vector3(slotAgent.transform.localScale.x + 0.15f, slotAgent.transform.localScale.y + 0.15f,1f);
            if (slotAgent.transform.localScale.x >= 1f)
            {
                slotAgent.transform.localScale = Vector3.one;
                agentZoom = false;
            }
        }
    }
}
