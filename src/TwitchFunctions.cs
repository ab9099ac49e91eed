/*
 * Runs chat voting: viewers type numbers in a channel chat, and OnChatMessage counts at most one
 * vote per viewer per player slot into voteCount while a countdown runs. TallyVote later picks the
 * winning option for a player. NewVote shows the vote panel, resets the voter lists and starts the
 * ChangeTimer2 countdown, which signals each open scrolling menu when time runs out. Chat input is
 * ignored once timerCount reaches zero. ShowWinner and PostMessage send results back to chat, and
 * 0.1-second flags either merge or drop calls that arrive close together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TwitchChatter;


public class TwitchFunctions : MonoBehaviour
{

	/// <summary>
	/// Cached in Start and read by the other methods without null checks, so those methods depend
	/// on Start having run first.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Twenty counters in blocks of five. Player 1 uses 0-4 (chat 1-5), player 2 uses 5-9 (chat
	/// 6-10), player 3 uses 10-14 (chat 11-15) and player 4 uses 15-19 (chat 16-20). The shared
	/// menu reuses block 0-4.
	/// </summary>
	public int[] voteCount;
	/// <summary>
	/// Number of options each menu offers in the current vote. The option at position k (1-based)
	/// counts only while numOptions &gt; k-1. For example, with 3 options player 1 accepts 1-3 and
	/// player 2 accepts 6-8.
	/// </summary>
	public float numOptions;
	public GameObject twitchVote;
	public Text twitchVoteText;
	public Text twitchCountText;
    public Image twitchBackground;
	/// <summary>
	/// Seconds left in the current vote. OnChatMessage discards every message once this is zero or
	/// less.
	/// </summary>
	public int timerCount;
    /// <summary>
    /// True for 0.1 seconds after NewVote starts a vote, so repeated NewVote calls in that window
    /// do nothing.
    /// </summary>
    public bool justStartedNewVote;
    /// <summary>
    /// While true, ShowWinner appends to the current winner text and message instead of starting
    /// new ones.
    /// </summary>
    private bool justShowedWinner;
    /// <summary>
    /// Collects every winner reported within one 0.1-second window into a single chat line, which
    /// CreatedPostMessage sends.
    /// </summary>
    private string createdPostMessage;
    private string voteText;
    /// <summary>
    /// Names of viewers who already voted in this vote, one list per player. List 1 is shared by
    /// the shared menu and player 1's personal menu, so a viewer counted in one is not counted in
    /// the other.
    /// </summary>
    public List<string> voterList1 = new List<string>();
    public List<string> voterList2 = new List<string>();
    public List<string> voterList3 = new List<string>();
    public List<string> voterList4 = new List<string>();
    /// <summary>
    /// Set for 0.1 seconds after each PostMessage call, during which further posts are dropped.
    /// </summary>
    private bool justPostedMessage;
    /// <summary>
    /// Kept so NewVote can stop an older countdown first. Two running countdowns would each
    /// decrement timerCount and halve the vote time.
    /// </summary>
    private Coroutine countdownRoutine;

    void Start()
	{
        gc = GameController.gameController;

		// GameObject.Find only returns active objects, so TwitchVote must be active when the scene
		// loads. It is hidden at the end of Start. The child lookups are by name and fail with a
		// NullReferenceException if a child is renamed.
		twitchVote = GameObject.Find ("TwitchVote").gameObject;
        twitchCountText = twitchVote.transform.Find("TwitchCountText").GetComponent<Text>();
        twitchVoteText = twitchVote.transform.Find("TwitchVoteText").GetComponent<Text>();
        twitchBackground = twitchVote.transform.Find("Image").GetComponent<Image>();
        // In debug mode the listener is registered and a fixed debug account and channel are
        // joined directly, without the saved credentials.
        if (TwitchChatClient.singleton != null)
        {
            if (gc.twitchMode || gc.sessionDataBig.twitchOn)
            {
                if (gc.debugMode)
                {
                    TwitchChatClient.singleton.AddChatListener(OnChatMessage);
                    TwitchChatClient.singleton.userName = "Dratedor90";
                    TwitchChatClient.singleton.JoinChannel("dratedor90");
                    TwitchChatClient.singleton.oAuthPassword = "";
                }
            }
        }

        // Sized for four players times five options each.
        voteCount = new int[20];
        numOptions = 0;

        // Outside debug mode, sign-in happens here only when the saved name, channel and OAuth
        // token are all non-empty. Otherwise no listener is registered here and no votes arrive.
        if (gc.twitchMode || gc.sessionDataBig.twitchOn)
        {
            if (!gc.debugMode)
            {
                if (gc.sessionDataBig.twitchName != null && gc.sessionDataBig.twitchName != "" &&
                    gc.sessionDataBig.twitchChannel != null && gc.sessionDataBig.twitchChannel != "" &&
                    gc.sessionDataBig.twitchOAuth != null && gc.sessionDataBig.twitchOAuth != "")
                {
                    SignIn(gc.sessionDataBig.twitchName, gc.sessionDataBig.twitchChannel, gc.sessionDataBig.twitchOAuth);
                }
            }
        }


        // Stays hidden until NewVote shows it.
        twitchVote.SetActive(false);
        twitchVoteText.text = gc.nameDB.GetName("TwitchVote", "Interface");
    }

    /// <summary>
    /// Registers OnChatMessage and joins the channel only when a chat client exists and chat mode
    /// is on. The user name and OAuth token are assigned before JoinChannel so they are in place
    /// for the join.
    /// </summary>
    public void SignIn(string myName, string myChannel, string myOAuth)
    {
        if (TwitchChatClient.singleton != null)
        {
            if (gc.twitchMode || gc.sessionDataBig.twitchOn)
            {
                TwitchChatClient.singleton.AddChatListener(OnChatMessage);
                TwitchChatClient.singleton.userName = myName;
                TwitchChatClient.singleton.oAuthPassword = myOAuth;
                TwitchChatClient.singleton.JoinChannel(myChannel);
            }
        }
    }

    /// <summary>
    /// Starts a vote of myOptions choices per menu. It sets the duration, shows the panel, replaces
    /// any running countdown and clears every voter list so each viewer may vote again.
    /// </summary>
    public void NewVote(float myOptions)
    {
        if (!justStartedNewVote)
        {
            numOptions = myOptions;
            if (gc.debugMode)
            {
                // Debug votes last a fixed 10 seconds; otherwise the session's configured duration
                // is used.
                timerCount = 10;
            }
            else
            {
                timerCount = gc.sessionDataBig.twitchVoteDuration;
            }
            twitchVote.SetActive(true);
            twitchBackground.gameObject.SetActive(true);
            if (countdownRoutine != null)
            {
                StopCoroutine(countdownRoutine);
            }
            countdownRoutine = StartCoroutine(ChangeTimer2());
            voterList1.Clear();
            voterList2.Clear();
            voterList3.Clear();
            voterList4.Clear();
            // Together with JustStartedNewVote, this turns duplicate calls made within 0.1 seconds
            // into no-ops, for example when several menus open on the same frame.
            justStartedNewVote = true;
            StartCoroutine(JustStartedNewVote());
        }
    }

    /// <summary>
    /// Releases the NewVote guard after 0.1 seconds.
    /// </summary>
    IEnumerator JustStartedNewVote()
    {
        yield return new WaitForSeconds(.1f);
        justStartedNewVote = false;
    }

    /// <summary>
    /// Counts down in unscaled time, so it keeps running while Time.timeScale is 0. secondsTime
    /// advances by exactly one per tick instead of being reset to the current time, so frame timing
    /// adds no drift. Starting at 100.0, ticks fire on the first frames after 101.0, 102.0, and so
    /// on.
    /// </summary>
    public IEnumerator ChangeTimer2()
    {
        float secondsTime = Time.unscaledTime;
        twitchCountText.text = "" + timerCount;
        do
        {
            // Waits one frame per check, so a tick lands on the first frame past each whole
            // second.
            yield return null;
            if (Time.unscaledTime - secondsTime > 1.0f)
            {
                secondsTime++;
                timerCount--;
                twitchCountText.text = "" + timerCount;
            }
        }
        while (timerCount > 0);
        // Once the count hits zero the number is cleared, and each scrolling menu that is open is
        // told the countdown finished. Player 4 is skipped when the session is three-player.
        twitchCountText.text = "";
        if (gc.mainGUI.openedScrollingMenu)
        {
            gc.mainGUI.scrollingMenuScript.CountdownFinished();
        }
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.playerAgent.mainGUI.openedScrollingMenuPersonal)
            {
                gc.playerAgent.mainGUI.scrollingMenuPersonalScript.CountdownFinished();
            }
            if (gc.playerAgent2.mainGUI.openedScrollingMenuPersonal)
            {
                gc.playerAgent2.mainGUI.scrollingMenuPersonalScript.CountdownFinished();
            }
            if (gc.fourPlayerMode)
            {
                if (gc.playerAgent3.mainGUI.openedScrollingMenuPersonal)
                {
                    gc.playerAgent3.mainGUI.scrollingMenuPersonalScript.CountdownFinished();
                }
                if (!gc.sessionDataBig.threePlayer)
                {
                    if (gc.playerAgent4.mainGUI.openedScrollingMenuPersonal)
                    {
                        gc.playerAgent4.mainGUI.scrollingMenuPersonalScript.CountdownFinished();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first call within a 0.1-second window writes the winner header and schedules a chat
    /// post. Later calls in the same window append their winners. For example, winners for players
    /// 1 and 2 reported together become one panel line and one chat line of the form "PlayerMarker1
    /// - A | PlayerMarker2 - B".
    /// </summary>
    public void ShowWinner(string winnerName, string winnerType, int winnerPlayerNum)
    {
        if (!justShowedWinner)
        {
            // Rich-text tags colour the winner's display name yellow in the panel.
            twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n<color=yellow>" + gc.nameDB.GetName(winnerName, winnerType) + "</color>";
            createdPostMessage = "/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName("PlayerMarker" + winnerPlayerNum, "Interface") + " - " + gc.nameDB.GetName(winnerName, winnerType);
            justShowedWinner = true;
            StartCoroutine(JustShowedWinner());
            StartCoroutine(CreatedPostMessage());
        }
        else
        {
            twitchVoteText.text += ", <color=yellow>" + gc.nameDB.GetName(winnerName, winnerType) + "</color>";
            createdPostMessage +=" | " + gc.nameDB.GetName("PlayerMarker" + winnerPlayerNum, "Interface") + " - " + gc.nameDB.GetName(winnerName, winnerType);
        }
    }

    /// <summary>
    /// Ends the winner-merging window after 0.1 seconds.
    /// </summary>
    IEnumerator JustShowedWinner()
    {
        yield return new WaitForSeconds(.1f);
        justShowedWinner = false;
    }

    /// <summary>
    /// Fires after the same 0.1 seconds as JustShowedWinner, once all merged winners are in. It
    /// closes the line with " ***" and sends it through PostMessage, whose own gate drops it if
    /// another post went out in the preceding 0.1 seconds.
    /// </summary>
    IEnumerator CreatedPostMessage()
    {
        yield return new WaitForSeconds(.1f);
        createdPostMessage += " ***";
        PostMessage(createdPostMessage);

    }

    /// <summary>
    /// Sends myText to the channel directly, bypassing PostMessage's 0.1-second gate.
    /// </summary>
    public void CreateVoteText(string myText)
    {
        if (gc.twitchMode || gc.sessionDataBig.twitchOn)
        {
            TwitchChatClient.singleton.SendMessage(gc.sessionDataBig.twitchChannel, myText);
        }
    }

    /// <summary>
    /// After 0.1 seconds, posts voteText through PostMessage and then empties it.
    /// </summary>
    IEnumerator WaitToPostVoteText()
    {
        yield return new WaitForSeconds(.1f);
        Debug.Log("FINAL VOTE TEXT: " + voteText);
        PostMessage(voteText);
        voteText = "";
    }

    /// <summary>
    /// Called by the chat client for every chat line. Within each open menu the digit checks run in
    /// order and the first match wins, so one message adds at most one vote per menu. For example,
    /// "2" sent while the shared menu is open adds to voteCount[1] and refreshes that menu's button
    /// at index 1.
    /// </summary>
    void OnChatMessage(ref TwitchChatter.TwitchChatMessage msg)
    {
        Debug.Log("Received Vote: " + msg.chatMessagePlainText);

        // Messages arriving after the countdown has finished are discarded.
        if (timerCount <= 0)
        {
            return;
        }

        if (gc.mainGUI.openedScrollingMenu)
        {
            if (!voterList1.Contains(msg.userName))
            {
                ScrollingMenu scrollingMenu = gc.mainGUI.scrollingMenuScript;
                bool readMessage = false;
                // The numOptions comparison stops votes for options the current menu does not
                // have.
                if (msg.chatMessagePlainText.Contains("1") && numOptions > 0)
                {
                    readMessage = true;
                    voteCount[0]++;
                    scrollingMenu.RefreshButtonText(0, scrollingMenu.scrollerController.myScroller.GetCellViewAtDataIndex(0).GetComponent<ButtonHelper>());
                }
                else if (msg.chatMessagePlainText.Contains("2") && numOptions > 1)
                {
                    readMessage = true;
                    voteCount[1]++;
                    scrollingMenu.RefreshButtonText(1, scrollingMenu.scrollerController.myScroller.GetCellViewAtDataIndex(1).GetComponent<ButtonHelper>());
                }
                else if (msg.chatMessagePlainText.Contains("3") && numOptions > 2)
                {
                    readMessage = true;
                    voteCount[2]++;
                    scrollingMenu.RefreshButtonText(2, scrollingMenu.scrollerController.myScroller.GetCellViewAtDataIndex(2).GetComponent<ButtonHelper>());
                }
                else if (msg.chatMessagePlainText.Contains("4") && numOptions > 3)
                {
                    readMessage = true;
                    voteCount[3]++;
                    scrollingMenu.RefreshButtonText(3, scrollingMenu.scrollerController.myScroller.GetCellViewAtDataIndex(3).GetComponent<ButtonHelper>());
                }
                else if (msg.chatMessagePlainText.Contains("5") && numOptions > 4)
                {
                    readMessage = true;
                    voteCount[4]++;
                    scrollingMenu.RefreshButtonText(4, scrollingMenu.scrollerController.myScroller.GetCellViewAtDataIndex(4).GetComponent<ButtonHelper>());
                }
                // Only viewers whose message matched an option are recorded, so a chat line
                // without a valid number does not use up their vote.
                if (readMessage)
                {
                    voterList1.Add(msg.userName);
                }

                // Visible cells are refreshed even when no vote was counted.
                scrollingMenu.scrollerController.myScroller.RefreshActiveCellViews();
            }
        }

        // Personal menus exist only in coop or four-player mode. Each player reads its own block
        // of chat numbers and keeps its own voter list.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            // Player 1's personal menu shares voterList1 and voteCount 0-4 with the shared menu.
            if (gc.playerAgent.mainGUI.openedScrollingMenuPersonal)
            {
                if (!voterList1.Contains(msg.userName))
                {
                    ScrollingMenu scrollingMenuPersonal = gc.playerAgent.mainGUI.scrollingMenuPersonalScript;
                    bool readMessage = false;
                    if (msg.chatMessagePlainText.Contains("1") && numOptions > 0)
                    {
                        readMessage = true;
                        voteCount[0]++;
                        scrollingMenuPersonal.RefreshButtonText(0, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(0).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("2") && numOptions > 1)
                    {
                        readMessage = true;
                        voteCount[1]++;
                        scrollingMenuPersonal.RefreshButtonText(1, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(1).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("3") && numOptions > 2)
                    {
                        readMessage = true;
                        voteCount[2]++;
                        scrollingMenuPersonal.RefreshButtonText(2, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(2).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("4") && numOptions > 3)
                    {
                        readMessage = true;
                        voteCount[3]++;
                        scrollingMenuPersonal.RefreshButtonText(3, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(3).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("5") && numOptions > 4)
                    {
                        readMessage = true;
                        voteCount[4]++;
                        scrollingMenuPersonal.RefreshButtonText(4, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(4).GetComponent<ButtonHelper>());
                    }
                    if (readMessage)
                    {
                        voterList1.Add(msg.userName);
                    }

                    scrollingMenuPersonal.scrollerController.myScroller.RefreshActiveCellViews();
                }
            }
            // Player 2 reads chat 6-10 into voteCount 5-9 but refreshes buttons 0-4, because each
            // personal menu indexes its own options from 0.
            if (gc.playerAgent2.mainGUI.openedScrollingMenuPersonal)
            {
                if (!voterList2.Contains(msg.userName))
                {
                    ScrollingMenu scrollingMenuPersonal = gc.playerAgent2.mainGUI.scrollingMenuPersonalScript;
                    bool readMessage = false;
                    if (msg.chatMessagePlainText.Contains("6") && numOptions > 0)
                    {
                        readMessage = true;
                        voteCount[5]++;
                        scrollingMenuPersonal.RefreshButtonText(0, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(0).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("7") && numOptions > 1)
                    {
                        readMessage = true;
                        voteCount[6]++;
                        scrollingMenuPersonal.RefreshButtonText(1, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(1).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("8") && numOptions > 2)
                    {
                        readMessage = true;
                        voteCount[7]++;
                        scrollingMenuPersonal.RefreshButtonText(2, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(2).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("9") && numOptions > 3)
                    {
                        readMessage = true;
                        voteCount[8]++;
                        scrollingMenuPersonal.RefreshButtonText(3, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(3).GetComponent<ButtonHelper>());
                    }
                    else if (msg.chatMessagePlainText.Contains("10") && numOptions > 4)
                    {
                        readMessage = true;
                        voteCount[9]++;
                        scrollingMenuPersonal.RefreshButtonText(4, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(4).GetComponent<ButtonHelper>());
                    }
                    if (readMessage)
                    {
                        voterList2.Add(msg.userName);
                    }

                    scrollingMenuPersonal.scrollerController.myScroller.RefreshActiveCellViews();
                }
            }
            // Players 3 and 4 only take part in four-player mode. Player 4 is also left out when
            // the session is three-player.
            if (gc.fourPlayerMode)
            {
                if (gc.playerAgent3.mainGUI.openedScrollingMenuPersonal)
                {
                    if (!voterList3.Contains(msg.userName))
                    {
                        ScrollingMenu scrollingMenuPersonal = gc.playerAgent3.mainGUI.scrollingMenuPersonalScript;
                        bool readMessage = false; 
                        // Player 3 reads chat 11-15 into voteCount 10-14.
                        if (msg.chatMessagePlainText.Contains("11") && numOptions > 0)
                        {
                            readMessage = true;
                            voteCount[10]++;
                            scrollingMenuPersonal.RefreshButtonText(0, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(0).GetComponent<ButtonHelper>());
                        }
                        else if (msg.chatMessagePlainText.Contains("12") && numOptions > 1)
                        {
                            readMessage = true;
                            voteCount[11]++;
                            scrollingMenuPersonal.RefreshButtonText(1, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(1).GetComponent<ButtonHelper>());
                        }
                        else if (msg.chatMessagePlainText.Contains("13") && numOptions > 2)
                        {
                            readMessage = true;
                            voteCount[12]++;
                            scrollingMenuPersonal.RefreshButtonText(2, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(2).GetComponent<ButtonHelper>());
                        }
                        else if (msg.chatMessagePlainText.Contains("14") && numOptions > 3)
                        {
                            readMessage = true;
                            voteCount[13]++;
                            scrollingMenuPersonal.RefreshButtonText(3, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(3).GetComponent<ButtonHelper>());
                        }
                        else if (msg.chatMessagePlainText.Contains("15") && numOptions > 4)
                        {
                            readMessage = true;
                            voteCount[14]++;
                            scrollingMenuPersonal.RefreshButtonText(4, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(4).GetComponent<ButtonHelper>());
                        }
                        if (readMessage)
                        {
                            voterList3.Add(msg.userName);
                        }

                        scrollingMenuPersonal.scrollerController.myScroller.RefreshActiveCellViews();
                    }
                }
                if (!gc.sessionDataBig.threePlayer)
                {
                    if (gc.playerAgent4.mainGUI.openedScrollingMenuPersonal)
                    {
                        if (!voterList4.Contains(msg.userName))
                        {
                            ScrollingMenu scrollingMenuPersonal = gc.playerAgent4.mainGUI.scrollingMenuPersonalScript;
                            bool readMessage = false;
                            // Player 4 reads chat 16-20 into voteCount 15-19.
                            if (msg.chatMessagePlainText.Contains("16") && numOptions > 0)
                            {
                                readMessage = true;
                                voteCount[15]++;
                                scrollingMenuPersonal.RefreshButtonText(0, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(0).GetComponent<ButtonHelper>());
                            }
                            else if (msg.chatMessagePlainText.Contains("17") && numOptions > 1)
                            {
                                readMessage = true;
                                voteCount[16]++;
                                scrollingMenuPersonal.RefreshButtonText(1, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(1).GetComponent<ButtonHelper>());
                            }
                            else if (msg.chatMessagePlainText.Contains("18") && numOptions > 2)
                            {
                                readMessage = true;
                                voteCount[17]++;
                                scrollingMenuPersonal.RefreshButtonText(2, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(2).GetComponent<ButtonHelper>());
                            }
                            else if (msg.chatMessagePlainText.Contains("19") && numOptions > 3)
                            {
                                readMessage = true;
                                voteCount[18]++;
                                scrollingMenuPersonal.RefreshButtonText(3, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(3).GetComponent<ButtonHelper>());
                            }
                            else if (msg.chatMessagePlainText.Contains("20") && numOptions > 4)
                            {
                                readMessage = true;
                                voteCount[19]++;
                                scrollingMenuPersonal.RefreshButtonText(4, scrollingMenuPersonal.scrollerController.myScroller.GetCellViewAtDataIndex(4).GetComponent<ButtonHelper>());
                            }
                            if (readMessage)
                            {
                                voterList4.Add(msg.userName);
                            }

                            scrollingMenuPersonal.scrollerController.myScroller.RefreshActiveCellViews();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops, rather than queues, any message sent within 0.1 seconds of the previous one. The gate
    /// is set even when chat mode is off and nothing is sent.
    /// </summary>
    public void PostMessage(string myMessage)
    {
        if (!justPostedMessage)
        {
            if (gc.twitchMode || gc.sessionDataBig.twitchOn)
            {
                TwitchChatClient.singleton.SendMessage(gc.sessionDataBig.twitchChannel, myMessage);
            }

            justPostedMessage = true;
            StartCoroutine(JustPostedMessage());
        }
    }

    /// <summary>
    /// Reopens PostMessage after 0.1 seconds.
    /// </summary>
    IEnumerator JustPostedMessage()
    {
        yield return new WaitForSeconds(.1f);
        justPostedMessage = false;
    }

    /// <summary>
    /// Returns the winning option as a 0-based index within the menu, or -1 if no option in range
    /// has a vote. Example: playerNum 2 scans voteCount[5] to [9]; if voteCount[7] leads, the
    /// result is 7 - 5 = 2.
    /// </summary>
    public int TallyVote(int playerNum)
    {
        int highestChoice = -1;
        int highestNum = -1;
        // Block bounds for the player, end exclusive. For example, playerNum 3 gives 10 up to 15.
        int firstOption = (playerNum - 1) * 5;
        int lastOption = 5 + (playerNum - 1) * 5;
        // With the shared menu open in coop or four-player mode, the shared block 0-4 is scanned
        // and its raw index is returned, whatever the player number.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI.openedScrollingMenu)
            {
                firstOption = 0;
                lastOption = 5;
            }
        }
        for (int i = firstOption; i < lastOption; i++)
        {
            // Options with zero votes are skipped, so an all-zero block returns -1.
            if (voteCount[i] != 0)
            {
                if (voteCount[i] > highestNum)
                {
                    highestChoice = i;
                    highestNum = voteCount[i];
                }
                else if (voteCount[i] == highestNum)
                {
                    if (gc.percentChance(50))
                    {
                        highestChoice = i;
                    }
                }
            }
        }

        if (highestChoice == -1)
        {
            return -1;
        }

        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI.openedScrollingMenu)
            {
                return highestChoice;
            }
        }
        // Converts the absolute counter index back to the menu's own 0-based index.
        return highestChoice - ((playerNum - 1) * 5);
    }
}
