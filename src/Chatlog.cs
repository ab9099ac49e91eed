/*
 * Shows received chat lines, lets the local player type and send messages, and hides itself after
 * a period without activity. AddChatlogText appends a line, trims the log to 50 lines and reopens
 * the view. PlayerEntersInput sends non-empty input through the player's objectMult. Update tracks
 * input focus, blocks gameplay buttons while typing, and keeps the hide timer full while the user
 * is typing, has text pending or is scrolled up. Otherwise it counts the timer down and hides the
 * view, scrollbar and input field when it reaches zero. The scroll coroutines reapply a scrollbar
 * value over ten frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using System.Collections;

[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public class Chatlog : NetworkBehaviour, IPointerEnterHandler, IPointerExitHandler {
    public GameController gc;
    public GameObject go;
    public GameObject scrollView;
    public Text chatlogText;
    public GameObject scrollBarGo;
    public Scrollbar scrollBar;
    public GameObject inputFieldGo;
    public InputField inputField;
    /// <summary>
    /// Focus state from the previous frame. Update compares it with the current focus to detect
    /// when focus is gained or lost.
    /// </summary>
    public bool inputFieldWasFocused;
    /// <summary>
    /// Seconds left before the chat hides. Every kind of activity resets it to
    /// standardTimeUntilHide, which is 12.
    /// </summary>
    public float timeUntilHide;
    public float standardTimeUntilHide;
    public bool chatting;
    /// <summary>
    /// Set from the text generator's line count, so it counts rendered lines rather than newline
    /// characters.
    /// </summary>
    public int numLines;
    public bool overChatlog;

    // Use this for initialization
    void Awake () {
        gc = GameController.gameController;
        go = this.gameObject;
        scrollView = this.transform.Find ("ChatlogScrollView").gameObject;
        chatlogText = this.transform.Find ("ChatlogScrollView").transform.Find ("ChatlogContent").transform.Find ("ChatlogText").GetComponent<Text>();
        scrollBarGo = this.transform.Find ("ChatlogScrollbar").gameObject;
        scrollBar = this.transform.Find ("ChatlogScrollbar").GetComponent<Scrollbar> ();
        inputFieldGo = this.transform.Find ("ChatlogInput").gameObject;
        inputField = this.transform.Find ("ChatlogInput").GetComponent<InputField> ();

        standardTimeUntilHide = 12f;
        timeUntilHide = standardTimeUntilHide;

        // Console builds move the chat to a fixed y (30 on PS4, -40 on other consoles) and hide
        // the scrollbar's edges and sliding area.
        if (gc.consoleVersion) {
            if (gc.ps4Version) {
                transform.localPosition = new Vector3 (transform.localPosition.x, 30, transform.localPosition.z);
            } else {
                transform.localPosition = new Vector3 (transform.localPosition.x, -40, transform.localPosition.z);
            }
            
            scrollBar.transform.Find ("PanelEdges").gameObject.SetActive(false);
            scrollBar.transform.Find ("Sliding Area").gameObject.SetActive(false);
        }
    }

    public void OnPointerEnter (PointerEventData data) {
        overChatlog = true;
    }

    public void OnPointerExit (PointerEventData data) {
        overChatlog = false;
    }

    /// <summary>
    /// Selects the input, reopens the log scrolled to the bottom, and sets the player gun's
    /// dontAttackOneFrame flag.
    /// </summary>
    public void SelectInput() {
        inputField.Select ();
        scrollView.SetActive (true);
        scrollBar.gameObject.SetActive (true);
        StartCoroutine (ScrollToBottom());
        gc.playerAgent.gun.dontAttackOneFrame = true;
    }

    public void OpenedChatNoInput() {
        scrollView.SetActive (true);
        scrollBar.gameObject.SetActive (true);
        StartCoroutine (ScrollToBottom());
        timeUntilHide = standardTimeUntilHide;
    }

    public void PlayerEntersInput() {
        // Empty input is not sent. Clearing the selection afterwards makes Update see the field as
        // unselected, so chatting turns false.
        if (inputField.text != "") {
            gc.playerAgent.objectMult.SendChatMessage (inputField.text);
            inputField.text = "";
        }

        EventSystem.current.SetSelectedGameObject (null);
    }

    public void AddChatlogText(string newText, bool scrollToBottom) {
        chatlogText.text = chatlogText.text + "\n" + newText;
        numLines = chatlogText.cachedTextGenerator.lines.Count;

        int newLines;
        if (numLines > 50) {
            // Each pass below drops the text up to and including its first newline. For example,
            // 53 lines gives 3 passes.
            newLines = numLines - 50; //If we have 70 lines, we want to erase 20 (70 - 50), so that we don't have infinite chatlog size
            for (int i = 0; i < newLines; i++) {
                string oldText = chatlogText.text;
                string newTextCut = oldText.Substring (oldText.IndexOf ("\n") + 1);
                chatlogText.text = newTextCut;
                numLines--;
            }
        }

        scrollView.SetActive (true);
        scrollBar.gameObject.SetActive (true);
        if (scrollToBottom) {
            StartCoroutine (ScrollToBottom());
        }
        timeUntilHide = standardTimeUntilHide;
    }

    public void ResetChatlog() {
        // Any exception is swallowed, and the steps after the one that threw are skipped.
        try {
            chatlogText.text = "";
            chatting = false;
            numLines = 0;
            timeUntilHide = 0f;
            scrollView.SetActive (false);
            scrollBar.gameObject.SetActive (false);
            inputField.gameObject.SetActive (false);
        } catch {
            
        }
    }

    public IEnumerator ScrollToBottom() {
        // The value goes to 1 and then 0, so it ends at 0 even if it was already 0. It is then
        // forced back to 0 after each of the next ten frames, overriding any change made in
        // between.
        scrollBar.value = 1;
        scrollBar.value = 0;

        for (int i = 0; i < 10; i++) {
            yield return null;
            scrollBar.value = 0;
        }
    }

    public IEnumerator RetainCurrentVal() {
        // Captures the current value and writes it back after each of the next ten frames.
        float myVal = scrollBar.value;
        for (int i = 0; i < 10; i++) {
            yield return null;
            scrollBar.value = myVal;
        }
    }

    //Used to prevent console chars from triggering a chat message
    public void TextChanged() {
        // Only on Linux is the typed text passed through gc.linuxFixString.
        if (gc.linuxVersion) {
            inputField.text = gc.linuxFixString(inputField.text);
        }
    }
        
	// Update is called once per frame
	void Update () {
        // chatting is true only while the input field is the EventSystem's selected object.
        if (EventSystem.current.currentSelectedGameObject == inputFieldGo) {
            chatting = true;
        } else {
            chatting = false;
        }

        // SelectInput runs once when focus is gained. While focused, gameplay buttons stay blocked
        // under the "Chatlog" key, and the early return skips all hide logic.
        if (inputField.isFocused) {
            if (!inputFieldWasFocused) {
                SelectInput ();
            }
            inputFieldWasFocused = true;

            gc.playerControl.SetCantPressGameplayButtons ("Chatlog", 1, 0);
            timeUntilHide = standardTimeUntilHide;
            return;
        } else {
            // The block is lifted once when focus is lost, unless a cinematic is running.
            if (inputFieldWasFocused) {
                inputFieldWasFocused = false;
                if (!gc.cinematic)
                    gc.playerControl.SetCantPressGameplayButtons ("Chatlog", 0, 0);
            }
        }

        // A scrollbar value above 0 on a visible scrollbar counts as the user reading older lines,
        // which keeps the chat open.
        if (scrollBar.value > 0 && scrollBarGo.activeSelf) {
            timeUntilHide = standardTimeUntilHide;
        }

        if (inputField.text != "" && inputField.text != null) {
            timeUntilHide = standardTimeUntilHide;
        }

        if (timeUntilHide > 0) {
            // The countdown pauses while character select is open, unless character creation is
            // also open.
            if (!gc.mainGUI.openedCharacterSelect || gc.mainGUI.openedCharacterCreation)
                timeUntilHide -= Time.deltaTime;

            // The outer timeUntilHide > 0 check means the chat hides only on the frame the timer
            // crosses zero.
            if (timeUntilHide <= 0) {
                scrollView.SetActive (false);
                scrollBar.gameObject.SetActive (false);
                inputField.gameObject.SetActive (false);
            }
        }
	}
}
