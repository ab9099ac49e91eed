/*
 * Builds and scrolls the end credits on a UI canvas, and labels the "scroll faster" control for
 * the active input device. Awake caches the child Text, Image and instruction widgets and the
 * text's starting height. RealStart, which needs MainGUI and GameController to be ready, fills in
 * the instruction label and the first credits text. RollCredits resets the text position and
 * starts a coroutine that moves the text up until it passes the top or the level stops being
 * playable. Update fades the canvas in while rolling, picks the scroll speed from held buttons,
 * and fades the canvas out after the roll ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class CreditsList : MonoBehaviour
{
    public GameController gc;
    public AudioClip coolClip;
    public Image myImage;
    public Text myText;
    /// <summary>
    /// Transform of the credits Text, moved upward each frame by the roll coroutine.
    /// </summary>
    public Transform textTr;
    public PlayfieldObject otherObject;
    public RectTransform rectTransform;
    public Agent agent;
    Image backgroundImage;
    Image panelEdges;
    public Transform instructionText;
    public Text instructionText1;
    public Image instructionTextImage1;
    /// <summary>
    /// Local Y of the text recorded in Awake, so every roll starts from the same place.
    /// </summary>
    public float initialTextPos;
    /// <summary>
    /// Handle of the running roll; Update treats a null handle as "no roll started yet".
    /// </summary>
    public Coroutine rollCreditsCoroutine;

    public Canvas creditsCanvas;
    public CanvasGroup creditsCanvasGroup;
    /// <summary>
    /// True while the roll loop runs; Update uses it to switch between fading in with a speed check
    /// and fading out.
    /// </summary>
    public bool rollingCredits;
    /// <summary>
    /// Scroll speed in local units per second, rewritten every rolling frame by Update (60, or 360
    /// while a button is held).
    /// </summary>
    public float textSpeed;

    /// <summary>
    /// Finds children by the exact names "Text", "Image" and "InstructionText", so renaming them in
    /// the prefab breaks this lookup; the text is cleared so nothing shows before the credits are
    /// built.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        myText = transform.Find("Text").GetComponent<Text>();
        myImage = transform.Find("Image").GetComponent<Image>();
        myText.text = "";
        textTr = myText.transform;
        initialTextPos = myText.transform.localPosition.y;
        creditsCanvas = GetComponent<Canvas>();
        creditsCanvasGroup = GetComponent<CanvasGroup>();

        instructionText = transform.Find("InstructionText").transform;
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();

    }

    /// <summary>
    /// Must run after Awake, because it reads cached widgets and asks the parent MainGUI for its
    /// agent. It chooses keyboard or gamepad wording from the player agent's controller type, then
    /// builds the credits text.
    /// </summary>
    public void RealStart()
    {
        agent = transform.GetComponentInParent<MainGUI>().agent;
        backgroundImage = transform.Find("Background").GetComponent<Image>();
        panelEdges = transform.Find("PanelEdges").GetComponent<Image>();

        if (gc.playerAgent.controllerType == "Keyboard")
        {
            // Reads the player-0 keyboard map in the "Keyboard" category to find which key is
            // bound to InteractK.
            ControllerMap controllerMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> elementList = new List<string>();
            foreach (ActionElementMap actionElementMap in controllerMap.AllMaps)
            {
                elementList.Add(actionElementMap.elementIdentifierName);
            }
            // The key name is added only when InteractK has a binding; otherwise the label keeps
            // whatever text it already had.
            if (controllerMap.GetFirstButtonMapWithAction("InteractK") != null)
            {
                instructionText1.text = gc.menuGUI.FixText(controllerMap.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + " - " + gc.nameDB.GetName("ScrollFaster", "Interface");
            }
            // The keyboard layout has no button icon, so the label moves to x = -40 and the icon
            // is hidden.
            Vector3 textPos1 = instructionText1.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(-40, textPos1.y, textPos1.z);
            instructionTextImage1.gameObject.SetActive(false);
        }
        else {
            ControllerMap controllerMap;

            // Player 1 reads its gamepad map through rewired player 0 and joystick assignment 0;
            // any other player uses rewired player 1 and assignment 1.
            if (gc.playerAgent.isPlayer == 1)
            {
                controllerMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
            }
            else
            {
                if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    controllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
                else
                {
                    controllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
            }

            List<string> elementList = new List<string>();
            // A failed map lookup is only logged, so the label is still set below and the icon
            // keeps its previous sprite.
            try
            {
                if (controllerMap != null)
                {
                    foreach (ActionElementMap actionElementMap in controllerMap.AllMaps)
                    {
                        elementList.Add(actionElementMap.elementIdentifierName);
                    }
                    if (controllerMap.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        instructionTextImage1.sprite = gc.menuGUI.GetButtonSprite(controllerMap.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
                    }
                }
            }
            catch
            {
                Debug.LogError("Failed to load buttons");
            }
            // The gamepad label carries only the localized words, and the button icon stands in
            // for the key name.
            instructionText1.text = gc.nameDB.GetName("ScrollFaster", "Interface");
            Vector3 textPos1 = instructionText1.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(0, textPos1.y, textPos1.z);
            instructionTextImage1.gameObject.SetActive(true);
        }
        myText.text = GetCreditsList();
    }

    /// <summary>
    /// Returns one rich-text string: cyan title, then lime group headings separated by three line
    /// breaks, each role heading in yellow after a blank line, and the names under it. Role titles
    /// come from nameDB in the "Interface" category, so they follow the current language, while
    /// names and group headings are literal.
    /// </summary>
    public string GetCreditsList()
    {
        string creditsList = "";
        creditsList = "<color=cyan>" + "- STREETS OF ROGUE -" + "</color>";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Robin Kessler";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Owen Talbridge";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Perry Lindqvist";

        creditsList = creditsList + "\n" + "\n" + "\n" + "<color=lime>" + "- Bramblegate Games -" + "</color>";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("CEO", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Victor Halloway";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("COO", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Dana Ostrow";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("CTO", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Felix Marren";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("CreativeDirector", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Grant Ellery";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("PublicRelationsDirector", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Irina Solvey";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("DirectorOfMarketing", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Peter Drayle";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + "Max Mayhem" + "</color>";
        creditsList = creditsList + "\n" + "Max Mayhem";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("HRAccountingDirector", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Marco Velluti";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("ExecutiveProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Nikolai Brestov";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("SeniorProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Yuri Pashenko";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("AssociateProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Jordan Pell";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("AudioProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Greta Mirren";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("VideoProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Oleg Varnin";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("PortingProducer", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Bram Oosterhuis";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("PortingDevelopers", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Jelle Dijkstra";
        creditsList = creditsList + "\n" + "Sanne Brouwer";
        creditsList = creditsList + "\n" + "Tobias Fenner";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("CommunityManagers", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Kyle Brandt";
        creditsList = creditsList + "\n" + "Artem Glinka";
        creditsList = creditsList + "\n" + "Rafael Moreira";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("QualityAssurance", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Mateo Alvarez-Crane";
        creditsList = creditsList + "\n" + "Tanya Merriweather";
        creditsList = creditsList + "\n" + "Joost Verkamp";
        creditsList = creditsList + "\n" + "Ruben Verkamp";

        creditsList = creditsList + "\n" + "\n" + "\n" + "<color=lime>" + "- Portside Interactive -" + "</color>";
        creditsList = creditsList + "\n" + "\n" + "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>";
        creditsList = creditsList + "\n" + "Molly Archer";
        creditsList = creditsList + "\n" + "Sean Doherty";
        creditsList = creditsList + "\n" + "Paolo Ricci";
        creditsList = creditsList + "\n" + "Lars Hoffstead";
        creditsList = creditsList + "\n" + "Eric Lundgren";
        creditsList = creditsList + "\n" + "Noah Pritchard";
        creditsList = creditsList + "\n" + "Caleb Stroud";
        creditsList = creditsList + "\n" + "Declan Furlong";

        // Local flag fixed to false, so only the first part of the condition below decides whether
        // the thanks section is added.
        bool modsRecognized = false;

        // The thanks section is added unless this is a console build running in a language other
        // than "english". For example, a console build set to "french" returns the list without
        // it.
        if (!(gc.consoleVersion && gc.sessionDataBig.gameLanguage != "english") || modsRecognized)
        {
            creditsList = creditsList + "\n" + "\n" + "\n" + "<color=lime>" + "- " + gc.nameDB.GetName("SpecialThanks", "Interface") + " -" + "</color>";
            creditsList = creditsList + "\n" + "\n" + "Claire, my muse";
            creditsList = creditsList + "\n" + "\n" + "Indiecade, for featuring Streets of Rogue at their GameTasting event at IndieCade 2015";
            creditsList = creditsList + "\n" + "\n" + "Indie Megabooth, for featuring Streets of Rogue at GDC 2016";
            creditsList = creditsList + "\n" + "\n" + "Taco Bell and Hank Delmore, for showing my game at TwitchCon 2016, and providing me with sustenance and brain fuel";
            creditsList = creditsList + "\n" + "\n" + "Alienware, for the fancy free laptop with blinky lights";
            creditsList = creditsList + "\n" + "\n" + "Razer, for all the fancy sleek peripherals with blinky lights";
            creditsList = creditsList + "\n" + "\n" + "GamePedia, for getting my wiki started";
            creditsList = creditsList + "\n" + "\n" + "And of course, a MASSIVE thanks to the many fans who have provided me with feedback on Streets of Rogue during its years of development.  The game could not exist without you.";

        }
        return creditsList;
    }

    /// <summary>
    /// Puts the text back at its recorded starting height before scrolling, so a second roll does
    /// not continue from where the last one stopped.
    /// </summary>
    public void RollCredits()
    {
        Debug.Log("Roll Credits");
        textTr.localPosition = new Vector3(textTr.localPosition.x, initialTextPos, textTr.localPosition.z);
        rollCreditsCoroutine = StartCoroutine(RollCredits2());
    }
    /// <summary>
    /// Waits one frame, rebuilds the text and sets alpha to 0, so Update can fade the canvas in
    /// from transparent.
    /// </summary>
    IEnumerator RollCredits2()
    {
        yield return null;
        myText.text = GetCreditsList();
        // Adds one trailing line break to the end of the text.
        myText.text += "\n";
        creditsCanvasGroup.alpha = 0;
        
        rollingCredits = true;
        RectTransform myRectTransform = textTr.GetComponent<RectTransform>();
        while (rollingCredits)
        {
            // Frame-rate independent step. At 60 units/s and 60 fps the text rises about 1 unit
            // per frame, and about 6 units while the speed is 360.
            float curTextPos = textTr.localPosition.y + (textSpeed * Time.deltaTime);
            textTr.localPosition = new Vector3(textTr.localPosition.x, curTextPos, textTr.localPosition.z);
            // The roll stops in three cases: the text's lower half-height point has passed y = 540
            // while an ending is active (for example, a 4000-high rect stops once y exceeds 2540),
            // the level is no longer loaded, or a level transition has begun. The yield runs only
            // when none of these is true, so the loop never spins within a single frame.
            if ((textTr.localPosition.y - (myRectTransform.sizeDelta.y / 2)) > 540 && gc.ending.endingState > 0 || !gc.loadComplete || gc.levelTransitioning)
            {
                rollingCredits = false;
            }
            else
            {
                yield return null;
            }
        }
        // The credits are always hidden, but CreditsFinished runs only for a roll that ended
        // normally, not one cut short by loading or a level transition.
        gc.mainGUI.HideCreditsList();
        if (gc.loadComplete && !gc.levelTransitioning)
        {
            gc.ending.CreditsFinished();
        }
    }

    /// <summary>
    /// Turns off best-fit resizing; any exception is swallowed, so a missing Text is ignored.
    /// </summary>
    public void TextResize()
    {
        try
        {
            myText.resizeTextForBestFit = false;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Lighter form of RealStart that only refreshes the agent reference.
    /// </summary>
    public void RealStartB()
    {
        agent = transform.GetComponentInParent<MainGUI>().agent;
    }

    /// <summary>
    /// Runs every frame. It asks MainGUI to show the list while the canvas is enabled and no roll
    /// has started. While rolling it fades in and sets the speed; otherwise it fades out a list
    /// that MainGUI marked as opened.
    /// </summary>
    void Update()
    {
        if (creditsCanvas.enabled && rollCreditsCoroutine == null && gc.loadComplete)
        {
            gc.mainGUI.ShowCreditsList();
        }
        if (rollingCredits)
        {
            // Adding deltaTime gives roughly a one-second fade-in, clamped at 1.
            if (creditsCanvasGroup.alpha < 1)
            {
                creditsCanvasGroup.alpha += Time.deltaTime;
                if (creditsCanvasGroup.alpha >= 1)
                {
                    creditsCanvasGroup.alpha = 1;
                }
            }
            // Any of InteractK, InteractJ or ExtraInfo held on rewired player 0 speeds the roll
            // sixfold, but not while a menu is open or chat is being typed.
            if (((gc.playerControl.rewiredPlayer[0].GetButton("InteractK") || gc.playerControl.rewiredPlayer[0].GetButton("InteractJ") || gc.playerControl.rewiredPlayer[0].GetButton("ExtraInfo")) && !(gc.menuGUI.onMenu || gc.chatLog.chatting)))
            {
                textSpeed = 360;
            }
            else
            {
                textSpeed = 60;
            }
        }
        else
        {
            if (gc.mainGUI.openedCreditsList)
            {
                if (creditsCanvasGroup.alpha > 0)
                {
                    // Fades out over about a second during normal play, but drops straight to 0
                    // when loading or transitioning so the list does not linger.
                    if (gc.loadComplete && !gc.levelTransitioning)
                    {
                        creditsCanvasGroup.alpha -= Time.deltaTime;
                    }
                    else
                    {
                        creditsCanvasGroup.alpha = 0;
                    }
                    // Once fully transparent, the opened flag is cleared and the canvas disabled,
                    // which also ends the show check at the top of Update.
                    if (creditsCanvasGroup.alpha <= 0)
                    {
                        creditsCanvasGroup.alpha = 0;
                        gc.mainGUI.openedCreditsList = false;
                        creditsCanvas.enabled = false;
                    }
                }
            }
        }
    }
}
