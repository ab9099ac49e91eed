/*
 * Builds a large message panel with a Continue prompt that matches the player's input device.
 * Awake caches the main text, image and instruction children. RealStart reads the agent from the
 * parent MainGUI and finds the background and edges. On keyboard it writes the key bound to
 * InteractK into the prompt and hides the button icon. On other devices it picks a Rewired gamepad
 * map, shows the buttonA sprite and writes only the localized Continue word. Best-fit text sizing
 * is then turned off for Simplified Chinese or when special character fitting is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Rewired;

public class BigMessage : MonoBehaviour
{
    public GameController gc;
    public Image myImage;
    public Text myText;
    public PlayfieldObject otherObject;
    public RectTransform rectTransform;
    public Agent agent;
    Image backgroundImage;
    Image panelEdges;
    public Transform instructionText;
    public Text instructionText1;
    public Image instructionTextImage1;

    void Awake()
    {
        gc = GameController.gameController;
        myText = transform.Find("Text").GetComponent<Text>();
        myImage = transform.Find("Image").GetComponent<Image>();

        myText.text = "";

        instructionText = transform.Find("InstructionText").transform;
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();
    }

    public void RealStart()
    {
        agent = transform.GetComponentInParent<MainGUI>().agent;

        backgroundImage = transform.Find("Background").GetComponent<Image>();
        panelEdges = transform.Find("PanelEdges").GetComponent<Image>();

        if (gc.playerAgent.controllerType == "Keyboard")
        {
            // The keyboard map is read from rewiredPlayer[0], layout 0, category Keyboard. A null
            // map here would throw on the loop below.
            ControllerMap map = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> bindings = new List<string>();

            foreach (ActionElementMap aem in map.AllMaps)
            {
                bindings.Add(aem.elementIdentifierName);
            }

            instructionText.gameObject.SetActive(true);

            // If no key is bound to InteractK, instructionText1 keeps whatever text it already
            // had.
            if (map.GetFirstButtonMapWithAction("InteractK") != null)
            {
                // For example, if InteractK is bound to a key, FixText turns the key name into
                // display form and " - " plus the localized Continue word is added after it.
                instructionText1.text = gc.menuGUI.FixText(map.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + " - " + gc.nameDB.GetName("Continue", "Interface");
            }

            Vector3 tempVector;
            tempVector = instructionText1.rectTransform.localPosition;
            // The keyboard prompt is moved to x -40, while the gamepad prompt sits at x 0 with its
            // icon shown.
            instructionText1.rectTransform.localPosition = new Vector3(-40f, tempVector.y, tempVector.z);

            instructionTextImage1.gameObject.SetActive(false);
        }
        else
        {
            ControllerMap mapJ;

            // Player 1 reads rewiredPlayer[0] with joystickAssignments[0]. Every other player
            // reads rewiredPlayer[1] with joystickAssignments[1].
            if (gc.playerAgent.isPlayer == 1)
            {
                mapJ = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
            }
            else
            {
                if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard")
                {
                    mapJ = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
                else if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    mapJ = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
                else
                {
                    mapJ = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                }
            }

            List<string> bindingsJ = new List<string>();

            // A failure while setting the sprite or reading bindings is only logged, so the prompt
            // is still shown and the text is still set below. A null mapJ simply skips the loop.
            try
            {
                instructionTextImage1.sprite = gc.playerControl.buttonA;

                if (mapJ != null)
                {
                    foreach (ActionElementMap aem in mapJ.AllMaps)
                    {
                        bindingsJ.Add(aem.elementIdentifierName);
                    }
                }
            }
            catch
            {
                Debug.LogError("Failed to load buttons");
            }

            instructionText.gameObject.SetActive(true);

            // On a gamepad the button icon shows which button to press, so the text carries only
            // the word.
            instructionText1.text = gc.nameDB.GetName("Continue", "Interface");

            var tempVector = instructionText1.rectTransform.localPosition;
            instructionText1.rectTransform.localPosition = new Vector3(0f, tempVector.y, tempVector.z);

            instructionTextImage1.gameObject.SetActive(true);
        }

        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
        {
            TextResize();
        }
    }

    /// <summary>
    /// Any exception is swallowed, so calling this before myText is assigned does nothing instead
    /// of failing.
    /// </summary>
    public void TextResize()
    {
        try
        {
            myText.resizeTextForBestFit = false;
        }
        catch { }
    }

    /// <summary>
    /// Use this instead of RealStart when only the agent needs updating and the prompt setup should
    /// stay as it is.
    /// </summary>
    public void RealStartB()
    {
        agent = transform.GetComponentInParent<MainGUI>().agent;
    }
}
