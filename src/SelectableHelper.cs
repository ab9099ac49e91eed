/*
 * Tints a UI element's Image to show whether a gamepad player's menu currently has it selected.
 * Start caches the sibling components and takes the agent from the parent MainGUI, or from
 * WorldSpaceGUI if that fails. It then picks a player slot from the great-grandparent's name and
 * the game mode, and starts a coroutine that waits for that slot's agent on GameController. Update
 * recolours the Image every frame once an agent is known. While the agent is null and no wait is
 * running, Update repeats the whole lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Rewired;

public class SelectableHelper : MonoBehaviour
{
    public GameController gc;
    public Selectable selectable;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    public Agent agent;
    public Agent agent2;
    public Image image;
    public Text myText;
    public RectTransform myRect;
    public RectTransform myTextRect;
    public static float biggestSize = 0f;
    public static bool revertBiggestSize = false;
    public static float biggestSize2 = 0f;
    public static bool revertBiggestSize2 = false;
    public bool justOpened = false;
    /// <summary>
    /// Set while a WaitForPlayerAgent coroutine is polling, so Start and Update never start a
    /// second wait for the same helper.
    /// </summary>
    bool findingAgent;

    void Awake()
    {

    }

    void Start()
    {
        gc = GameController.gameController;
        selectable = GetComponent<Selectable>();
        image = GetComponent<Image>();
        myRect = GetComponent<RectTransform>();
        // GetComponentInParent includes this GameObject itself. It returns null when no such
        // component exists, which the try below relies on.
        mainGUI = GetComponentInParent<MainGUI>();
        worldSpaceGUI = GetComponentInParent<WorldSpaceGUI>();
        // If mainGUI is null, reading its agent throws and the catch falls back to the world-space
        // GUI.
        try
        {
            agent = mainGUI.agent;
        }
        catch
        {
            agent = worldSpaceGUI.agent;
        }

        if (!findingAgent)
        {
            // This needs at least three ancestors above this object. The coroutine's result
            // replaces any agent found just above. Example: a great-grandparent named "Player3"
            // with coopMode false and fourPlayerMode true starts WaitForPlayerAgent3. With
            // coopMode true, every non-"Player1" name goes to player two.
            if (transform.parent.transform.parent.transform.parent.name == "Player1")
            {
                StartCoroutine(WaitForPlayerAgent());
            }
            else if (gc.coopMode != false)
            {
                StartCoroutine(WaitForPlayerAgent2());
            }
            else if (gc.fourPlayerMode != false)
            {
                if (transform.parent.transform.parent.transform.parent.name == "Player2")
                {
                    StartCoroutine(WaitForPlayerAgent2());
                }
                else if (transform.parent.transform.parent.transform.parent.name == "Player3")
                {
                    StartCoroutine(WaitForPlayerAgent3());
                }
                else if (transform.parent.transform.parent.transform.parent.name == "Player4")
                {
                    StartCoroutine(WaitForPlayerAgent4());
                }
            }
        }
    }

    /// <summary>
    /// Polls once per frame until GameController has a player-one agent, then adopts it. The flag
    /// is set before the first yield, so it is already true when StartCoroutine returns to the
    /// caller.
    /// </summary>
    IEnumerator WaitForPlayerAgent()
    {
        findingAgent = true;
        while (gc.playerAgent == null)
            yield return null;
        agent = gc.playerAgent;
        findingAgent = false;
    }

    IEnumerator WaitForPlayerAgent2()
    {
        findingAgent = true;
        while (gc.playerAgent2 == null)
            yield return null;
        agent = gc.playerAgent2;
        findingAgent = false;
    }

    IEnumerator WaitForPlayerAgent3()
    {
        findingAgent = true;
        while (gc.playerAgent3 == null)
            yield return null;
        agent = gc.playerAgent3;
        findingAgent = false;
    }

    IEnumerator WaitForPlayerAgent4()
    {
        findingAgent = true;
        while (gc.playerAgent4 == null)
            yield return null;
        agent = gc.playerAgent4;
        findingAgent = false;
    }

    /// <summary>
    /// Only non-keyboard agents are tinted; keyboard users leave the Image colour untouched.
    /// </summary>
    void Update()
    {
        if (agent != null)
        {
            if (agent.controllerType != "Keyboard")
            {
                // This first check runs for any non-keyboard agent and reads player one's menu.
                // The blocks below run afterwards in the same frame, so for agents two to four
                // their colour replaces the one set here. When a menu has nothing selected, that
                // block leaves the colour as it was.
                if (gc.playerAgent.mainGUI.curSelected != null)
                {
                    if (gc.playerAgent.mainGUI.curSelected == selectable)
                    {
                        // A selected element shows the same colour (100,0,0) for every player. An
                        // unselected element shows a colour specific to the player whose menu is
                        // checked.
                        image.color = new Color32(100, 0, 0, 255);
                    }
                    else
                    {
                        image.color = new Color32(0, 20, 53, 255);
                    }
                }
                if (gc.coopMode != false && gc.playerAgent2 == agent)
                {
                    if (gc.playerAgent2.mainGUI.curSelected != null)
                    {
                        if (gc.playerAgent2.mainGUI.curSelected == selectable)
                        {
                            image.color = new Color32(100, 0, 0, 255);
                        }
                        else
                        {
                            image.color = new Color32(0, 36, 9, 255);
                        }
                    }
                }
                // In four-player mode the else-if chain matches the agent against slots two to
                // four in order, so only the first matching slot's menu is consulted.
                if (gc.fourPlayerMode != false)
                {
                    if (gc.playerAgent2 == agent)
                    {
                        if (gc.playerAgent2.mainGUI.curSelected != null)
                        {
                            if (gc.playerAgent2.mainGUI.curSelected == selectable)
                            {
                                image.color = new Color32(100, 0, 0, 255);
                            }
                            else
                            {
                                image.color = new Color32(0, 36, 9, 255);
                            }
                        }
                    }
                    else if (gc.playerAgent3 == agent)
                    {
                        if (gc.playerAgent3.mainGUI.curSelected != null)
                        {
                            if (gc.playerAgent3.mainGUI.curSelected == selectable)
                            {
                                image.color = new Color32(100, 0, 0, 255);
                            }
                            else
                            {
                                image.color = new Color32(53, 0, 29, 255);
                            }
                        }
                    }
                    else if (gc.playerAgent4 == agent)
                    {
                        if (gc.playerAgent4.mainGUI.curSelected != null)
                        {
                            if (gc.playerAgent4.mainGUI.curSelected == selectable)
                            {
                                image.color = new Color32(100, 0, 0, 255);
                            }
                            else
                            {
                                image.color = new Color32(53, 38, 0, 255);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With no agent yet and no wait running, the lookup from Start is repeated every
            // frame. Once a coroutine starts, findingAgent suppresses this until the coroutine
            // assigns an agent.
            if (!findingAgent)
            {
                try
                {
                    agent = mainGUI.agent;
                }
                catch
                {
                    agent = worldSpaceGUI.agent;
                }
                if (!findingAgent)
                {
                    // This uses the same slot selection as Start. If no branch matches, no
                    // coroutine starts and the lookup is tried again next frame.
                    if (transform.parent.transform.parent.transform.parent.name == "Player1")
                    {
                        StartCoroutine(WaitForPlayerAgent());
                    }
                    else if (gc.coopMode != false)
                    {
                        StartCoroutine(WaitForPlayerAgent2());
                    }
                    else if (gc.fourPlayerMode != false)
                    {
                        if (transform.parent.transform.parent.transform.parent.name == "Player2")
                        {
                            StartCoroutine(WaitForPlayerAgent2());
                        }
                        else if (transform.parent.transform.parent.transform.parent.name == "Player3")
                        {
                            StartCoroutine(WaitForPlayerAgent3());
                        }
                        else if (transform.parent.transform.parent.transform.parent.name == "Player4")
                        {
                            StartCoroutine(WaitForPlayerAgent4());
                        }
                    }
                }

            }
        }
    }
}
