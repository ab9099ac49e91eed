/*
 * Collects player feedback in a UI panel and sends it, together with session details, as a single
 * GET request, then shows the result. JustOpened must run before SubmitFeedback, because it looks
 * up the child fields and buttons that the submit and status code rely on; Awake only caches the
 * controller. SubmitFeedback starts the submitForm coroutine, which locks both buttons, builds the
 * message, waits on the request, and hands the outcome to updateStatus, which unlocks the buttons
 * again. isRunning is true while that coroutine is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FeedbackForm : MonoBehaviour
{
    private GameController gc;

    public GameObject mainMenu;

    private InputField feedbackName;
    private InputField feedbackEmail;

    public InputField feedbackText;

    public Button sendButton;
    public Button closeButton;

    private Text feedbackStatus;

    private bool sent = false;

    private const string allowedChars = "ABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";
    private const string secretKey = "SECRET_KEY_PLACEHOLDER";

    private const string mailScriptURL = "http://feedback.example/MailScript.php";
    
    private SendResult uploadReturn;
    public bool isRunning = false;

    private void Awake()
    {
        gc = GameController.gameController;
    }

    void Start()
    {
    }

    public void JustOpened()
    {
        // Children are found by name, so renaming any of them leaves a null that fails on first
        // use.
        feedbackStatus = transform.Find("FeedbackStatus").GetComponent<Text>();
        feedbackName = transform.Find("FeedbackName").GetComponent<InputField>();
        feedbackEmail = transform.Find("FeedbackEmail").GetComponent<InputField>();
        feedbackText = transform.Find("Scroll View").transform.Find("Viewport").transform.Find("FeedbackInput").GetComponent<InputField>();
        sendButton = transform.Find("FeedbackSendButton").GetComponent<Button>();
        closeButton = transform.Find("FeedbackCloseButton").GetComponent<Button>();

        sendButton.interactable = true;
        feedbackStatus.text = "";

        // Resets the body field's position, size and font every time the panel opens.
        feedbackText.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        feedbackText.GetComponent<RectTransform>().sizeDelta = new Vector2(598, 367.25f);
        feedbackText.transform.Find("Placeholder").gameObject.SetActive(false);
        feedbackText.transform.Find("Text").GetComponent<Text>().fontSize = 28;
        feedbackText.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -10.0f);
    }

    public void SubmitFeedback()
    {
        StartCoroutine(submitForm());
    }

    IEnumerator submitForm()
    {
        // Set when the message body is empty, so the request is skipped and updateStatus still
        // reports the outcome.
        bool b = false;

        isRunning = true;
        sendButton.interactable = false;
        closeButton.interactable = false;

        // Only the message body is required; the name and email fields may be left empty.
        if (String.IsNullOrEmpty(feedbackText.text))
        {
            uploadReturn = SendResult.FIELDS_EMPTY;
            b = true;
        }

        if (!b)
        {
            var hash = MailUtils.getMD5("user@user.comFeedbackSECRET_KEY_PLACEHOLDER");
            var senderName = "User";
            var senderEmail = "user@user.com";
            string captcha = "";
            for (var i = 0; i < 6; i++)
            {
                var k = UnityEngine.Random.Range(0, 26);
                var c = (char)(97 + k);
                captcha += c;
            }

            string subject = "Feedback";
            string personaName = "";
            // A persona name is added only when the platform layer is in use and initialized;
            // otherwise that line of the message is blank.
            if (gc.sessionDataBig.usingSteam && gc.steamGog.Initialized())
            {
                personaName = gc.steamGog.GetPersonaName();
            }

            string agentName = "";
            if (gc.playerAgent != null)
            {
                agentName = " - " + gc.playerAgent.agentName;
            }
            string mutatorsString = "";
            // Mutators are joined with commas and none after the last one: ["A","B"] gives " -
            // Mutators: A, B". The chunk pack list below follows the same pattern.
            if (gc.sessionDataBig.challenges.Count != 0)
            {
                mutatorsString = " - Mutators: ";
                for (int i = 0; i < gc.sessionDataBig.challenges.Count; i++)
                {
                    mutatorsString += gc.sessionDataBig.challenges[i];
                    if (i < gc.sessionDataBig.challenges.Count - 1)
                    {
                        mutatorsString += ", ";
                    }
                }
            }
            string campaignsString = "";
            if (gc.loadLevel.customCampaign != null)
            {
                campaignsString = " - Campaign: " + gc.loadLevel.customCampaign.campaignName;
            }
            string chunkPacksString = "";
            if (gc.loadLevel.chunkPacks.Count != 0)
            {
                chunkPacksString = " - Chunk Packs: ";
                for (int i = 0; i < gc.loadLevel.chunkPacks.Count; i++)
                {
                    chunkPacksString += gc.loadLevel.chunkPacks[i].chunkPackName;
                    if (i < gc.loadLevel.chunkPacks.Count - 1)
                    {
                        chunkPacksString += ", ";
                    }
                }
            }
            // Multiplayer is checked before coop and four-player mode; if none apply, the label
            // stays "Single Player".
            string gameTypeString = "Single Player";
            if (gc.multiplayerMode)
            {
                if (gc.serverPlayer)
                {
                    gameTypeString = "Host";
                }
                else
                {
                    gameTypeString = "Client";
                }
            }
            else if (gc.coopMode)
            {
                gameTypeString = "Coop";
            }
            else if (gc.fourPlayerMode)
            {
                if (gc.sessionDataBig.threePlayer)
                {
                    gameTypeString = "3 Player";
                }
                else
                {
                    gameTypeString = "4 Player";
                }
            }
            string versionString = gc.version;
            if (gc.usingUWP)
            {
                versionString += "UWP";
            }
            else if (gc.usingGDK)
            {
                versionString += "GDK";
            }
            // The message is built line by line from name, email, persona, version with date and
            // platform, seed and level with agent and session extras, and game type, followed by
            // the typed text. The whole message is URL-escaped as one parameter, the subject is
            // escaped separately, and the remaining parameters are appended unescaped.
            string linkForEmail = "http://feedback.example/MailScript.php?message=" + WWW.EscapeURL(feedbackName.text + "\n" + feedbackEmail.text + "\n" + personaName + "\n\n" + versionString + " - " + gc.versionDate + " - " + Application.platform + "\n\n" + gc.loadLevel.randomSeedLetter + " - Level " + gc.sessionDataBig.curLevelEndless + agentName + mutatorsString + campaignsString + chunkPacksString + "\n" + gameTypeString + "\n\n" + feedbackText.text) + "&subject=" + WWW.EscapeURL(subject) + "&email=" + senderEmail + "&name=" + senderName + "&hash=" + hash;

            WWW www = new WWW(linkForEmail);
            // Yielding the request suspends the coroutine until it finishes. Any non-empty error
            // is reported as OTHER; otherwise the send counts as successful without the response
            // body being read.
            yield return www;
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                uploadReturn = SendResult.OTHER;
            }
            else
            {
                uploadReturn = SendResult.SUCCESSFUL;
            }
        }
        // Runs on every path, including the empty-body one, so the buttons are always unlocked in
        // some form.
        updateStatus();

        isRunning = false;
    }

    public void TextChangedName()
    {
        // On Linux builds, each field's text is passed through the controller's linuxFixString
        // whenever it changes.
        if (gc.linuxVersion)
        {
            feedbackName.text = gc.linuxFixString(feedbackName.text);
        }
    }

    public void TextChangedEmail()
    {
        if (gc.linuxVersion)
        {
            feedbackEmail.text = gc.linuxFixString(feedbackEmail.text);
        }
    }

    public void TextChangedBody()
    {
        if (gc.linuxVersion)
        {
            feedbackText.text = gc.linuxFixString(feedbackText.text);
        }
    }

    private void updateStatus()
    {
        // After a success, only Close is re-enabled and the body is cleared, so the same message
        // cannot be sent again until JustOpened re-enables Send. Every other outcome re-enables
        // both buttons and keeps the text.
        switch (uploadReturn)
        {
            case (SendResult.SUCCESSFUL):
                feedbackStatus.text = "Successfully sent";
                closeButton.interactable = true;
                feedbackText.text = "";
                break;
            case (SendResult.INVALID_EMAIL):
                feedbackStatus.text = "Invalid E-Mail";
                sendButton.interactable = true;
                closeButton.interactable = true;
                break;
            case (SendResult.CAPTCHA_NOT_MATCH):
                feedbackStatus.text = "Captcha does not match";
                sendButton.interactable = true;
                closeButton.interactable = true;
                break;
            case (SendResult.FIELDS_EMPTY):
                feedbackStatus.text = "Message field must be filled in";
                sendButton.interactable = true;
                closeButton.interactable = true;
                break;
            default:
                feedbackStatus.text = "An error has occurred";
                sendButton.interactable = true;
                closeButton.interactable = true;
                break;
        }
    }
}
