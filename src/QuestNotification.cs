/*
 * Shows one on-screen banner at a time for quest and run events: mission complete or failed, level
 * start, floor clear, unlocks, the level feeling, and death. The coroutines all follow the same
 * pattern. They wait for the level-start banner and for the messageOnScreen flag to clear, then
 * fill in the texts, turn the object on, play an animator state and, outside multiplayer, freeze
 * time and block gameplay buttons. AnimationCompleted, which Update also calls when a player
 * skips, undoes that freeze. It then either chains the next banner (FloorComplete or LevelFeeling)
 * or releases the flag. In multiplayer mode most events skip the banner and send a chat
 * announcement instead. Awake stores the layout positions, and ResetElements puts them back after
 * animations move the children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Expects an Animator and a CanvasGroup on the same object, plus the named child objects that
/// Awake looks up by path.
/// </summary>
public class QuestNotification : MonoBehaviour
{
    //Misc
    private GameController gc;
    /// <summary>
    /// Cached own transform, used only by Awake for the Find lookups of the banner's children.
    /// </summary>
    private Transform tr;

    //Positions and Sizes
    [Header("Positions and Sizes")]
    public Transform textHolder;
    public Transform background;
    public Image backgroundImage;
    public Text myText;
    public Text myText2;
    /// <summary>
    /// Countdown in scaled seconds that Update decrements and that hides the banner when it crosses
    /// zero. It only counts while positive, so zero or a negative value means no timer, and it does
    /// not move while Time.timeScale is 0.
    /// </summary>
    public float textTimer;

    //Animators
    [Header("Animator")]
    public Animator animator;
    public Animator backgroundAnimator;

    //Inventory
    [Header("Inventory")]
    public Image itemImage;
    public Text rewardText;
    public Text rewardItemText;
    public Text rewardPlayerIdentifier;
    public Text itemCountText;

    //Extra Text
    public Text extraText;
    public Transform extraTextGamepad;
    public Text extraTextGamepad1;
    public Text extraTextGamepad2;
    public Image extraTextGamepadImage1;
    public Image extraTextGamepadImage2;

    //Booleans
    [Header("Booleans")]
    public bool messageOnScreen;
    /// <summary>
    /// Once true, the floor-clear banner is not chained again. It is set by the multiplayer
    /// branches and by AnimationCompleted, and Update also checks it when choosing between hiding
    /// at once and fading.
    /// </summary>
    public bool showedFloorComplete;
    /// <summary>
    /// Set by WaitForStatsScreenAnim once the stats screen animation on the main GUI has stopped
    /// after death.
    /// </summary>
    public bool deathAnimationComplete;
    /// <summary>
    /// Set by Dead just before the death banner is shown.
    /// </summary>
    public bool deathSequenceBegan;
    /// <summary>
    /// Set by the first Dead run. After that, Dead does nothing and CanDisplayNotification returns
    /// false, so later mission, failure and floor banners are dropped.
    /// </summary>
    public bool gameIsOver;
    /// <summary>
    /// Number of continues that Dead shows in the prompt text. Dead sets it to 0 at its start, and
    /// the ContinuesMode logic may replace that value.
    /// </summary>
    public int continues;
    /// <summary>
    /// Gate for the mission, failure, floor, unlock and death coroutines, which poll each frame
    /// until it is true. Only AnimationCompleted sets it, the first time it runs outside the
    /// tutorial.
    /// </summary>
    public bool showedLevelStart;
    /// <summary>
    /// True from LevelFeeling until AnimationCompleted hands off to the level feelings script.
    /// While it is true, AnimationCompleted leaves mainTimeScale untouched.
    /// </summary>
    public bool showingLevelFeeling;
    /// <summary>
    /// Set by SetCanStopAnim and cleared by AnimationCompleted. While it is true (and curAnim is
    /// not "Unlock"), Update polls the skip buttons.
    /// </summary>
    public bool canStopAnim;
    /// <summary>
    /// Dead sets this and then waits until other code clears it after the big win message. Unlock
    /// sets it with the big-quest flags.
    /// </summary>
    public bool showingWinMessage;
    /// <summary>
    /// Request flag for the big-quest message that AnimationCompleted shows when the paired
    /// "showed" flag below is still false.
    /// </summary>
    public bool showingBigQuestCompleteMessage;
    /// <summary>
    /// Guards the big-quest message so that Unlock and AnimationCompleted show it once.
    /// </summary>
    public bool showedBigQuestCompleteMessage;
    /// <summary>
    /// True while a MissionComplete, MissionFailed or Unlock coroutine is running, from its first
    /// line to its last.
    /// </summary>
    public bool showingSoon;
    /// <summary>
    /// Host-supplied continue count for clients. Awake sets it to -99, and Dead spins while it
    /// still holds -99 after requesting the count.
    /// </summary>
    public int setContinues;

    //Misc
    public GameObject blocker;
    /// <summary>
    /// Its alpha is forced to 1 whenever a banner is shown, and FadeOut lowers it to fade the
    /// banner away.
    /// </summary>
    public CanvasGroup canvasGroup;

    //Positions
    public Vector3 myTextPosition;
    /// <summary>
    /// The Vector3 fields below are layout snapshots taken in Awake, one per child that the
    /// animations move, and ResetElements copies them back.
    /// </summary>
    public Vector3 myText2Position;
    public Vector3 itemImagePosition;
    public Vector3 itemCountTextPosition;
    public Vector3 rewardTextPosition;
    public Vector3 rewardItemTextPosition;
    public Vector3 rewardPlayerIdentifierPosition;
    public Vector3 extraTextPosition;
    public Vector3 extraTextGamepad1Position;
    public Vector3 extraTextGamepad2Position;
    public Vector3 extraTextGamepadImage1Position;
    public Vector3 extraTextGamepadImage2Position;
    /// <summary>
    /// Name of the banner currently shown. Update refuses to skip "Unlock", and AnimationCompleted
    /// saves unlock data on consoles for it.
    /// </summary>
    public string curAnim;

    /// <summary>
    /// Multiplier for the extra wait in Dead when the demo is over: a value of 2 waits 0.3 × 2 =
    /// 0.6 scaled seconds before the banner queue logic runs.
    /// </summary>
    public int addTimeForNotifications;

    /// <summary>
    /// Binds the child components by path, records their start positions and hides the banner.
    /// Every lookup must succeed: a missing child makes Find return null and the following member
    /// access throws.
    /// </summary>
    private void Awake()
    {
        //MISC
        this.gc = GameController.gameController;
        // The children must be fetched before the position snapshot below, which reads their
        // transforms.
        this.tr = base.transform;
        textHolder = tr.Find("QuestNotificationTextHolder").transform;
        background = tr.Find("QuestNotificationBackground").transform;
        this.backgroundImage = this.background.GetComponent<Image>();
        myText = textHolder.Find("QuestNotificationText").GetComponent<Text>();
        myText2 = textHolder.Find("QuestNotificationText2").GetComponent<Text>();
        animator = GetComponent<Animator>();

        //Inventory
        rewardText = textHolder.Find("QuestNotificationRewardText").GetComponent<Text>();
        // Reward widgets live under the text holder, so moving the holder moves them together.
        itemImage = textHolder.Find("QuestNotificationRewardImage").GetComponent<Image>();
        itemCountText = textHolder.Find("QuestNotificationRewardCount").GetComponent<Text>();
        rewardItemText = textHolder.Find("QuestNotificationRewardItemText").GetComponent<Text>();
        rewardPlayerIdentifier = textHolder.Find("QuestNotificationRewardPlayerIdentifier").GetComponent<Text>();

        //Extra Text
        extraText = textHolder.Find("QuestNotificationExtraText").GetComponent<Text>();
        // The gamepad prompt group holds two labels and two button icons. Dead fills them in when
        // the controller is not a keyboard.
        extraTextGamepad = textHolder.Find("QuestNotificationExtraTextGamepad").transform;
        extraTextGamepad1 = extraTextGamepad.Find("Text1").GetComponent<Text>();
        extraTextGamepad2 = extraTextGamepad.Find("Text2").GetComponent<Text>();
        extraTextGamepadImage1 = extraTextGamepad.Find("Image1").GetComponent<Image>();
        extraTextGamepadImage2 = extraTextGamepad.Find("Image2").GetComponent<Image>();

        //Misc
        blocker = tr.Find("Blocker").gameObject;
        // Looked up on this object rather than a child, so the whole banner fades through one
        // alpha value.
        canvasGroup = GetComponent<CanvasGroup>();

        //Positions
        this.myTextPosition = this.myText.transform.localPosition;
        this.myText2Position = this.myText2.transform.localPosition;
        this.itemImagePosition = this.itemImage.transform.localPosition;
        this.itemCountTextPosition = this.itemCountText.transform.localPosition;
        this.rewardTextPosition = this.rewardText.transform.localPosition;
        this.rewardItemTextPosition = this.rewardItemText.transform.localPosition;
        this.rewardPlayerIdentifierPosition = this.rewardPlayerIdentifier.transform.localPosition;
        this.extraTextPosition = this.extraText.transform.localPosition;
        this.extraTextGamepad1Position = this.extraTextGamepad1.transform.localPosition;
        this.extraTextGamepad2Position = this.extraTextGamepad2.transform.localPosition;
        this.extraTextGamepadImage1Position = this.extraTextGamepadImage1.transform.localPosition;
        this.extraTextGamepadImage2Position = this.extraTextGamepadImage2.transform.localPosition;

        // -99 marks "host count not yet received" for the client wait in Dead. The object is then
        // switched off last, after every lookup, so the banner is hidden until a coroutine turns
        // it on.
        this.setContinues = -99;

        //LAST
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Decides whether a banner may appear. It returns false when the game is over, the level is
    /// not loaded or a level transition is running. Otherwise it looks at who is still alive.
    /// </summary>
    public bool CanDisplayNotification()
    {
        if (this.gameIsOver || gc.loadComplete == false || gc.levelTransitioning == true)
        {
            return false;
        }
        else if (gc.coopMode == false && gc.fourPlayerMode == false && gc.multiplayerMode == false)
        {
            // Single player: blocked only when the player is dead and neither fake-dead nor
            // resurrecting.
            if(gc.playerAgent.dead == true && gc.playerAgent.fakeDead == false && gc.playerAgent.resurrect == false)
            {
                return false;
            }
        }
        else
        {
            // Co-op, four-player or multiplayer: allowed as soon as one listed player is alive,
            // fake-dead or resurrecting and is not a ghost. For example, P1 dead as a ghost and P2
            // alive gives true at i = 1. An empty list gives false.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                if (gc.playerAgentList[i].dead == false || gc.playerAgentList[i].fakeDead == true || gc.playerAgentList[i].resurrect == true)
                {
                    if(gc.playerAgentList[i].ghost == false)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Queues and shows the "mission complete" banner with the first reward. In multiplayer mode it
    /// sends a chat announcement and sound instead, and may chain the floor-clear banner. The
    /// banner itself is shown only if CanDisplayNotification still allows it after all the waiting.
    /// </summary>
    public IEnumerator MissionComplete(InvItem reward1, InvItem reward2, Agent completedAgent, Quest myQuest)
    {
        // Cleared at the very end, after either branch finishes.
        this.showingSoon = true;

        if (gc.multiplayerMode == true)
        {
            // Waiting one frame before the announcement means a game over that happens in the same
            // frame is seen through gameIsOver.
            yield return null;
            if (this.gameIsOver == false)
            {
                // reward1 is read here without a null check, so callers in multiplayer pass a
                // reward.
                completedAgent.objectMult.SendChatAnnouncement("CompletedQuest", myQuest.questType, reward1.invItemName, reward1.invItemCount);
                gc.audioHandler.Play(completedAgent, "QuestComplete");
                // Chains the floor-clear notice once, when this completion finished the floor,
                // except in the tutorial.
                if (gc.quests.floorComplete == true && this.showedFloorComplete == false && gc.levelType != "Tutorial")
                {
                    showedFloorComplete = true;
                    // Started on the controller, so the chained coroutine does not depend on this
                    // banner's object being active. Unity does not run coroutines on inactive
                    // objects.
                    gc.StartCoroutine(gc.mainGUI.questNotification.FloorComplete());
                }
            }
        }
        else
        {
            // When the host can display, it tells the other players to show this same notification
            // through the player's network object.
            if (gc.multiplayerMode == true && gc.serverPlayer == true)
            {
                if (this.CanDisplayNotification() == true)
                {
                    gc.playerAgent.objectMult.PlayQuestNotification("MissionComplete", myQuest, completedAgent, "");
                }
            }

            // No banner may appear before the level-start banner has finished and set
            // showedLevelStart.
            while (this.showedLevelStart == false)
            {
                yield return null;
            }

            // Queue wait: the coroutine waits until the current banner releases messageOnScreen,
            // pauses 0.2 s, and checks again, for up to three rounds. This spaces out banners that
            // were queued together.
            if (this.messageOnScreen == true)
            {
                while (this.messageOnScreen == true)
                {
                    yield return null;
                }

                // WaitForSeconds runs on scaled time, so the 0.2 s pause is taken only while time
                // flows, or when a freeze frame is set or has just ended.
                if(Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (this.messageOnScreen == true)
                {
                    while (this.messageOnScreen == true)
                    {
                        yield return null;
                    }

                    if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                    {
                        yield return new WaitForSeconds(0.2f);
                    }

                    if (this.messageOnScreen == true)
                    {
                        while (this.messageOnScreen == true)
                        {
                            yield return null;
                        }

                        if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                }
            }
            else
            {
                // Claims the banner slot at once, so any coroutine started after this one sees
                // messageOnScreen and queues behind it.
                this.messageOnScreen = true;
                // If any player's quest sheet is open, the wait is a single frame. That covers
                // player 2 in co-op or four-player mode and players 3 and 4 in four-player mode.
                bool openQuestSheets = false;
                if (this.gc.mainGUI.openedQuestSheet)
                {
                    openQuestSheets = true;
                }
                if (this.gc.coopMode || this.gc.fourPlayerMode)
                {
                    if (this.gc.mainGUI2.openedQuestSheet)
                    {
                        openQuestSheets = true;
                    }
                }
                if (this.gc.fourPlayerMode)
                {
                    if (this.gc.mainGUI3.openedQuestSheet)
                    {
                        openQuestSheets = true;
                    }
                    if (this.gc.mainGUI4.openedQuestSheet)
                    {
                        openQuestSheets = true;
                    }
                }

                if (openQuestSheets == true)
                {
                    yield return null;
                }
                else if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    // An open inventory interface on any active screen shortens the pause to 0.04
                    // s. With none open, the pause is 0.2 s. As above, the pause only happens
                    // while time flows or a freeze frame is involved.
                    bool anyInInventories = false;
                    if (this.gc.mainGUI.showingInterface)
                    {
                        anyInInventories = true;
                    }
                    if (this.gc.coopMode)
                    {
                        if (this.gc.mainGUI2.showingInterface)
                        {
                            anyInInventories = true;
                        }
                        if (this.gc.fourPlayerMode)
                        {
                            if (this.gc.mainGUI3.showingInterface)
                            {
                                anyInInventories = true;
                            }
                            if (this.gc.mainGUI4.showingInterface)
                            {
                                anyInInventories = true;
                            }
                        }
                    }

                    if (anyInInventories == true)
                    {
                        yield return new WaitForSeconds(0.04f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            }

            // Holds the banner until each active player's interface animations have finished,
            // checking GUI 2 only in co-op or four-player mode and GUIs 3 and 4 only in
            // four-player mode.
            if (this.gc.mainGUI.interfaceAnimsPlaying != 0)
            {
                while (this.gc.mainGUI.interfaceAnimsPlaying != 0)
                {
                    yield return null;
                }
            }
            if (this.gc.coopMode || this.gc.fourPlayerMode)
            {
                while (this.gc.mainGUI2.interfaceAnimsPlaying != 0)
                {
                    yield return null;
                }
            }
            if (this.gc.fourPlayerMode)
            {
                while (this.gc.mainGUI3.interfaceAnimsPlaying != 0)
                {
                    yield return null;
                }
                while (this.gc.mainGUI4.interfaceAnimsPlaying != 0)
                {
                    yield return null;
                }
            }

            // Checked again after the waits, because players may have died or the level may have
            // started a transition in the meantime.
            if (CanDisplayNotification() == true)
            {
                this.messageOnScreen = true;
                this.curAnim = "MissionComplete";
                gc.mainGUI.HideExtraInfoAndMinimap();
                // Starts the text holder at x -4000 and y -42. The other banners keep x and use y
                // -67.
                this.textHolder.localPosition = new Vector3(-4000, -42, textHolder.localPosition.z);
                // Fully transparent black background for this banner.
                this.backgroundImage.color = new Color32(0, 0, 0, 0);
                // The object is activated before alpha and children are set, so everything below
                // is visible in the first shown frame.
                base.gameObject.SetActive(true);
                this.canvasGroup.alpha = 1;
                this.blocker.SetActive(true);
                this.myText.gameObject.SetActive(true);
                this.myText.text = gc.nameDB.GetName("MissionComplete", "Interface");
                this.rewardText.text = gc.nameDB.GetName("Reward", "Interface");
                this.myText2.gameObject.SetActive(false);
                this.rewardText.gameObject.SetActive(true);
                this.itemImage.gameObject.SetActive(true);

                // With a null reward1 the reward image, item text and sprite are left as the
                // previous banner set them.
                if (reward1 != null)
                {
                    this.itemImage.sprite = reward1.itemIcon;
                    this.rewardItemText.gameObject.SetActive(true);
                    this.rewardItemText.text = reward1.invItemRealName;
                    // Stackable rewards show their count in the name: a count of 3 gives "Name
                    // (3)". Counts of 1, armor, head armor and melee weapons show the bare name,
                    // and the separate count text is hidden either way.
                    if (reward1.invItemCount > 1 && reward1.isArmor == false && reward1.isArmorHead == false && reward1.itemType != "WeaponMelee")
                    {
                        this.itemCountText.gameObject.SetActive(false);
                        this.rewardItemText.text = this.rewardItemText.text + " (" + reward1.invItemCount + ")";
                    }
                    else
                    {
                        this.itemCountText.gameObject.SetActive(false);
                    }
                }

                // The player tag is hidden in single player. Online it is colored by playerColor
                // 1–4 with the unique ID. In local co-op it is colored by which player slot
                // completed the quest. Other color values leave the previous text.
                if (gc.coopMode == false && gc.fourPlayerMode == false && gc.multiplayerMode == false)
                {
                    this.rewardPlayerIdentifier.gameObject.SetActive(false);
                }
                else if (gc.multiplayerMode == true)
                {
                    this.rewardPlayerIdentifier.gameObject.SetActive(true);
                    if (completedAgent.playerColor == 1)
                    {
                        this.rewardPlayerIdentifier.text = "<color=cyan>" + completedAgent.playerUniqueID + "</color>";
                    }
                    else if (completedAgent.playerColor == 2)
                    {
                        this.rewardPlayerIdentifier.text = "<color=lime>" + completedAgent.playerUniqueID + "</color>";
                    }
                    else if (completedAgent.playerColor == 3)
                    {
                        this.rewardPlayerIdentifier.text = "<color=magenta>" + completedAgent.playerUniqueID + "</color>";
                    }
                    else if (completedAgent.playerColor == 4)
                    {
                        this.rewardPlayerIdentifier.text = "<color=orange>" + completedAgent.playerUniqueID + "</color>";
                    }
                }
                else
                {
                    this.rewardPlayerIdentifier.gameObject.SetActive(true);
                    if (completedAgent == gc.playerAgent)
                    {
                        this.rewardPlayerIdentifier.text = "<color=cyan>" + gc.nameDB.GetName("Player1", "Interface") + "</color>";
                    }
                    else if (completedAgent == gc.playerAgent2)
                    {
                        this.rewardPlayerIdentifier.text = "<color=lime>" + gc.nameDB.GetName("Player2", "Interface") + "</color>";
                    }
                    else if (completedAgent == gc.playerAgent3)
                    {
                        this.rewardPlayerIdentifier.text = "<color=magenta>" + gc.nameDB.GetName("Player3", "Interface") + "</color>";
                    }
                    else if (completedAgent == gc.playerAgent4)
                    {
                        this.rewardPlayerIdentifier.text = "<color=orange>" + gc.nameDB.GetName("Player4", "Interface") + "</color>";
                    }
                }

                this.extraText.gameObject.SetActive(false);
                this.extraTextGamepad.gameObject.SetActive(false);

                // All sounds are paused, the animation is restarted from frame 0 on layer 0, and
                // then the quest jingle is played on top.
                gc.audioHandler.PauseAllSounds();
                animator.Play("MissionComplete1", 0, 0);
                gc.audioHandler.Play(completedAgent, "QuestComplete");
                // Offline the game freezes: gameplay buttons are locked with 1 and time scale goes
                // to zero. AnimationCompleted later unlocks the buttons with 0 and restores time.
                if (gc.multiplayerMode == false)
                {
                    gc.playerControl.SetCantPressGameplayButtons("All", 1);
                    gc.SetTimeScaleZero();
                }

                // The tutorial shows only the title, moved down to y -100. AnimationCompleted
                // skips ResetElements in the tutorial, so this offset stays.
                if (this.gc.levelType == "Tutorial")
                {
                    this.myText.transform.localPosition = new Vector2(myText.transform.localPosition.x, -100f);
                    this.myText2.gameObject.SetActive(false);
                    this.rewardText.gameObject.SetActive(false);
                    this.itemImage.gameObject.SetActive(false);
                    this.itemImage.gameObject.SetActive(false);
                    this.rewardItemText.gameObject.SetActive(false);
                    this.itemCountText.gameObject.SetActive(false);
                    this.rewardItemText.text = "";
                }
            }
            else
            {
                // Releases the slot taken during the queue wait, so queued banners can proceed
                // when this one is suppressed.
                this.messageOnScreen = false;
            }
        }

        this.showingSoon = false;
    }

    /// <summary>
    /// Shows the "mission failed" banner with a localized reason as the second line. It follows the
    /// same multiplayer-announcement, host-relay and queue pattern as MissionComplete, but does not
    /// check for open sheets or inventories.
    /// </summary>
    public IEnumerator MissionFailed(string failureReason, Quest myQuest)
    {
        this.showingSoon = true;

        if (gc.multiplayerMode == true)
        {
            yield return null;
            if (gameIsOver == false)
            {
                // Announced through the local player's network object with failureReason as the
                // detail argument.
                gc.playerAgent.objectMult.SendChatAnnouncement("FailedQuest", myQuest.questType, failureReason);
                if (gc.quests.floorComplete == true && this.showedFloorComplete == false && gc.levelType != "Tutorial")
                {
                    showedFloorComplete = true;
                    gc.StartCoroutine(gc.mainGUI.questNotification.FloorComplete());
                }
            }
        }
        else
        {
            // The host relays the failure to the other players with no quest or agent, only the
            // reason.
            if (gc.multiplayerMode == true && gc.serverPlayer == true)
            {
                if (this.CanDisplayNotification() == true)
                {
                    gc.playerAgent.objectMult.PlayQuestNotification("MissionFailed", null, null, failureReason);
                }
            }

            // Failure banners also wait for the level-start banner.
            while (this.showedLevelStart == false)
            {
                yield return null;
            }

            // Same three-round queue wait as in MissionComplete.
            if (this.messageOnScreen == true)
            {
                while (this.messageOnScreen == true)
                {
                    yield return null;
                }

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (this.messageOnScreen == true)
                {
                    while (this.messageOnScreen == true)
                    {
                        yield return null;
                    }

                    if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                    {
                        yield return new WaitForSeconds(0.2f);
                    }

                    if (this.messageOnScreen == true)
                    {
                        while (this.messageOnScreen == true)
                        {
                            yield return null;
                        }

                        if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                }
            }
            else
            {
                // No banner was showing, so the slot is claimed and the coroutine pauses 0.2 s
                // when time is running.
                this.messageOnScreen = true;

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }

            // Checked again after waiting, so failures that arrive after death or game over are
            // dropped.
            if (CanDisplayNotification() == true)
            {
                this.messageOnScreen = true;
                this.curAnim = "MissionFailed";
                gc.mainGUI.HideExtraInfoAndMinimap();
                // Keeps the current x and fixes y at -67, the standard row for two-line banners.
                this.textHolder.localPosition = new Vector3(textHolder.localPosition.x, -67f, textHolder.localPosition.z);
                this.blocker.SetActive(true);
                base.gameObject.SetActive(true);
                this.canvasGroup.alpha = 1;
                this.myText.gameObject.SetActive(true);
                this.myText.text = gc.nameDB.GetName("MissionFailed", "Interface");
                this.myText2.gameObject.SetActive(true);
                // failureReason is treated as a localization key in the "Interface" table, not as
                // display text.
                myText2.text = gc.nameDB.GetName(failureReason, "Interface");
                this.rewardText.gameObject.SetActive(false);
                this.itemImage.gameObject.SetActive(false);
                this.itemCountText.gameObject.SetActive(false);
                this.rewardItemText.gameObject.SetActive(false);
                this.rewardPlayerIdentifier.gameObject.SetActive(false);
                this.extraText.gameObject.SetActive(false);
                this.extraTextGamepad.gameObject.SetActive(false);

                gc.audioHandler.PauseAllSounds();
                // Reuses the MissionComplete1 animation state, with no jingle played.
                animator.Play("MissionComplete1", 0, 0);
                if (gc.multiplayerMode == false)
                {
                    gc.playerControl.SetCantPressGameplayButtons("All", 1);
                    gc.SetTimeScaleZero();
                }
            }
            else
            {
                // Suppressed banner: the slot is released for queued banners.
                this.messageOnScreen = false;
            }
        }

        this.showingSoon = false;
    }


    /// <summary>
    /// Shows the floor name with a "Go" subtitle at the start of a level. Unlike the other banners,
    /// it neither waits for showedLevelStart nor checks CanDisplayNotification, because its
    /// completion is what sets showedLevelStart.
    /// </summary>
    public IEnumerator LevelStart()
    {
        // Only one wait round here. If a banner is showing, the coroutine waits for it to release
        // the slot and then takes over.
        if (this.messageOnScreen == true)
        {
            while (this.messageOnScreen == true)
            {
                yield return null;
            }
        }
        else
        {
            // Claims the slot, then pauses 0.2 s when time is running.
            this.messageOnScreen = true;

            if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }

        // Centers the text holder at x 0 and y -67.
        this.textHolder.localPosition = new Vector3(0, -67, textHolder.localPosition.z);
        this.messageOnScreen = true;
        this.curAnim = "LevelStart";
        base.gameObject.SetActive(true);
        this.canvasGroup.alpha = 1;
        this.myText.gameObject.SetActive(true);
        // The title comes straight from gc.floorName without a localization lookup.
        this.myText.text = gc.floorName;
        this.myText2.gameObject.SetActive(true);
        this.myText2.text = gc.nameDB.GetName("Go", "Interface");
        this.rewardText.gameObject.SetActive(false);
        this.itemImage.gameObject.SetActive(false);
        this.itemCountText.gameObject.SetActive(false);
        this.rewardItemText.gameObject.SetActive(false);
        this.rewardPlayerIdentifier.gameObject.SetActive(false);
        this.extraText.gameObject.SetActive(false);
        this.extraTextGamepad.gameObject.SetActive(false);

        // No blocker and no time freeze: the level-start banner plays over live gameplay.
        this.blocker.SetActive(false);
        animator.Play("LevelStart", 0, 0);
        gc.audioHandler.Play(gc.playerAgent, "LevelIntro");
    }

    /// <summary>
    /// Shows the floor-clear / elevator-open banner. It is chained from mission results, from
    /// AnimationCompleted or from Update. Unlike the mission banners, it does not set showingSoon.
    /// </summary>
    public IEnumerator FloorComplete()
    {
        // Multiplayer mode only sends the all-quests-complete chat announcement, and skips it once
        // the game is over.
        if (gc.multiplayerMode == true)
        {
            yield return null;
            if (gameIsOver == false)
            {
                // Sent with empty detail strings.
                gc.playerAgent.objectMult.SendChatAnnouncement("AllQuestsComplete", "", "");
            }
        }
        else
        {
            if (gc.multiplayerMode == true && gc.serverPlayer == true)
            {
                if (this.CanDisplayNotification() == true)
                {
                    gc.playerAgent.objectMult.PlayQuestNotification("FloorComplete", null, null, "");
                }
            }

            // Same gating as the mission banners: wait for level start, then queue behind the
            // current banner.
            while (this.showedLevelStart == false)
            {
                yield return null;
            }

            // Three-round queue wait, as in MissionComplete.
            if (this.messageOnScreen == true)
            {
                while (this.messageOnScreen == true)
                {
                    yield return null;
                }

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (this.messageOnScreen == true)
                {
                    while (this.messageOnScreen == true)
                    {
                        yield return null;
                    }

                    if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                    {
                        yield return new WaitForSeconds(0.2f);
                    }

                    if (this.messageOnScreen == true)
                    {
                        while (this.messageOnScreen == true)
                        {
                            yield return null;
                        }

                        if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                }
            }
            else
            {
                this.messageOnScreen = true;

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }

            // Checked again after the queue wait, and the slot is released if the banner is
            // suppressed.
            if (CanDisplayNotification() == true)
            {
                gc.mainGUI.HideExtraInfoAndMinimap();
                this.textHolder.localPosition = new Vector3(textHolder.localPosition.x, -67f, textHolder.localPosition.z);
                this.messageOnScreen = true;
                this.curAnim = "FloorComplete";
                this.blocker.SetActive(true);
                base.gameObject.SetActive(true);
                this.canvasGroup.alpha = 1;
                this.myText.gameObject.SetActive(true);
                this.myText.text = gc.nameDB.GetName("FloorClear", "Interface");
                this.myText2.gameObject.SetActive(true);
                this.myText2.text = gc.nameDB.GetName("ElevatorOpen", "Interface");
                this.rewardText.gameObject.SetActive(false);
                this.itemImage.gameObject.SetActive(false);
                this.itemCountText.gameObject.SetActive(false);
                this.rewardItemText.gameObject.SetActive(false);
                this.rewardPlayerIdentifier.gameObject.SetActive(false);
                this.extraText.gameObject.SetActive(false);
                this.extraTextGamepad.gameObject.SetActive(false);

                gc.audioHandler.PauseAllSounds();
                gc.audioHandler.Play(gc.playerAgent, "FloorClear");
                // Uses its own MissionComplete2 state after the FloorClear sound. Offline, the
                // freeze below follows.
                animator.Play("MissionComplete2", 0, 0);

                if (gc.multiplayerMode == false)
                {
                    gc.playerControl.SetCantPressGameplayButtons("All", 1);
                    gc.SetTimeScaleZero();
                }
            }
            else
            {
                // Frees the slot for the next queued banner.
                this.messageOnScreen = false;
            }
        }
    }

    /// <summary>
    /// Announces a character, challenge, big-quest or floor unlock. Multiplayer gets a colored chat
    /// line, plus the big-quest message once. Offline it waits in the queue and shows a banner
    /// without checking CanDisplayNotification. Update does not let this banner be skipped.
    /// </summary>
    public IEnumerator Unlock(string unlockType, string unlockName, Agent myAgent)
    {
        this.showingSoon = true;

        // The multiplayer path builds one rich-text chat line. An unknown unlockType leaves it
        // empty.
        if (gc.multiplayerMode == true)
        {
            yield return null;
            // Each line has the form: yellow label, then the quoted item name in white.
            string finalStr = "";
            if (unlockType == "Agent")
            {
                finalStr += "<color=yellow>" + gc.nameDB.GetName("CharacterUnlocked", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(unlockName, "Agent") + "\"</color>";
            }
            else if (unlockType == "Challenge")
            {
                finalStr += "<color=yellow>" + gc.nameDB.GetName("ChallengeUnlocked", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(unlockName, "Unlock") + "\"</color>";
            }
            else if (unlockType == "BigQuest")
            {
                // These three big-quest names are looked up under other keys: Cop2_BQ as Cop_BQ,
                // Guard2_BQ as Guard_BQ and UpperCruster_BQ as Hobo_BQ. Any other name is used
                // unchanged.
                string newName = unlockName;
                if (unlockName == "Cop2_BQ")
                {
                    newName = "Cop_BQ";
                }
                else if (unlockName == "Guard2_BQ")
                {
                    newName = "Guard_BQ";
                }
                else if (unlockName == "UpperCruster_BQ")
                {
                    newName = "Hobo_BQ";
                }

                finalStr += "<color=yellow>" + gc.nameDB.GetName("BigQuestCompleted", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(newName, "Unlock") + "\"</color>";
            }
            else if (unlockType == "Floor")
            {
                // Floor names are looked up as the unlock name with "Name" appended, in the
                // "Interface" table.
                finalStr += "<color=yellow>" + gc.nameDB.GetName("FloorUnlocked", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(unlockName + "Name", "Interface") + "\"</color>";
            }

            // Shown only to the local player, not broadcast.
            gc.playerAgent.objectMult.ShowChatMessagePersonal(finalStr);

            // Ordinary unlocks play the unlock sound. Big quests instead show the big completion
            // message once, flagged by showedBigQuestCompleteMessage.
            if (unlockType != "BigQuest")
            {
                gc.audioHandler.Play(gc.playerAgent, "BigUnlock");
            }
            else
            {
                if (unlockType == "BigQuest")
                {
                    if (this.showedBigQuestCompleteMessage == false)
                    {
                        showingBigQuestCompleteMessage = true;
                        showingWinMessage = true;

                        string bigQuestString = "";
                        // A "Custom" agent gets the first and third paragraphs. Any other agent
                        // also gets the second one in between.
                        if (gc.playerAgent.agentName == "Custom")
                        {
                            bigQuestString = gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
                        }
                        else
                        {
                            bigQuestString = gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest2", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
                        }

                        gc.mainGUI.ShowBigMessage(bigQuestString, "", "", null);
                        this.showedBigQuestCompleteMessage = true;
                        gc.audioHandler.Play(gc.playerAgent, "QuestCompleteBig");
                    }
                }
            }
        }
        else
        {
            // Offline path: wait for level start, then queue like the other banners.
            while (this.showedLevelStart == false)
            {
                yield return null;
            }

            // Three-round queue wait, with Debug.Log markers for the queue and direct paths.
            if (this.messageOnScreen == true)
            {
                Debug.Log("QUEST NOTIFICATION UNLOCK 2");
                while (this.messageOnScreen == true)
                {
                    yield return null;
                }

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (this.messageOnScreen == true)
                {
                    while (this.messageOnScreen == true)
                    {
                        yield return null;
                    }

                    if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                    {
                        yield return new WaitForSeconds(0.2f);
                    }

                    if (this.messageOnScreen == true)
                    {
                        while (this.messageOnScreen == true)
                        {
                            yield return null;
                        }

                        if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("QUEST NOTIFICATION UNLOCK 3");
                this.messageOnScreen = true;

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }

            // Offline big quests only set the request flags here. AnimationCompleted shows the big
            // message after this banner ends.
            if (unlockType == "BigQuest")
            {
                if (this.showedBigQuestCompleteMessage == false)
                {
                    showingBigQuestCompleteMessage = true;
                    showingWinMessage = true;
                }
            }

            Debug.Log("QUEST NOTIFICATION UNLOCK 4");
            // The unlock banner is always shown once it reaches this point, with no
            // CanDisplayNotification check.
            gc.mainGUI.HideExtraInfoAndMinimap();
            this.textHolder.localPosition = new Vector3(textHolder.localPosition.x, -67f, textHolder.localPosition.z);
            this.messageOnScreen = true;
            this.curAnim = "Unlock";
            this.blocker.SetActive(true);
            base.gameObject.SetActive(true);
            this.canvasGroup.alpha = 1;
            this.myText.gameObject.SetActive(true);
            this.myText2.gameObject.SetActive(true);

            // The first line is the localized label with "..." and the second line is the unlocked
            // name with "!".
            if (unlockType == "Agent")
            {
                this.myText.text = gc.nameDB.GetName("CharacterUnlocked", "Interface") + "...";
                this.myText2.text = gc.nameDB.GetName(unlockName, "Agent") + "!";
            }
            else if (unlockType == "Challenge")
            {
                this.myText.text = gc.nameDB.GetName("ChallengeUnlocked", "Interface") + "...";
                this.myText2.text = gc.nameDB.GetName(unlockName, "Unlock") + "!";
            }
            else if (unlockType == "Floor")
            {
                this.myText.text = gc.nameDB.GetName("FloorUnlocked", "Interface") + "...";
                this.myText2.text = gc.nameDB.GetName(unlockName + "Name", "Interface") + "!";
            }
            else if (unlockType == "BigQuest")
            {
                // In co-op the big-quest title is prefixed with the player's color and slot name.
                // For isPlayer 2 the title reads "<color=lime> (" + the Player2 name + ")
                // </color>" followed by the BigQuestCompleted label and "...".
                if (gc.coopMode == true || gc.fourPlayerMode == true)
                {
                    if (myAgent.isPlayer == 1)
                    {
                        this.myText.text = "<color=cyan>";
                    }
                    else if (myAgent.isPlayer == 2)
                    {
                        this.myText.text = "<color=lime>";
                    }
                    else if (myAgent.isPlayer == 3)
                    {
                        this.myText.text = "<color=magenta>";
                    }
                    else if (myAgent.isPlayer == 4)
                    {
                        this.myText.text = "<color=orange>";
                    }
                    // The Player key is built from isPlayer, so isPlayer 3 looks up "Player3".
                    this.myText.text += " (" + gc.nameDB.GetName("Player" + myAgent.isPlayer, "Interface") + ") </color>";
                }
                else
                {
                    this.myText.text = "";
                }

                // Same name remapping as the multiplayer branch.
                string newName = unlockName;
                if (unlockName == "Cop2_BQ")
                {
                    newName = "Cop_BQ";
                }
                else if (unlockName == "Guard2_BQ")
                {
                    newName = "Guard_BQ";
                }
                else if (unlockName == "UpperCruster_BQ")
                {
                    newName = "Hobo_BQ";
                }

                // Appended to the prefix, which is empty outside co-op.
                this.myText.text = this.myText.text + gc.nameDB.GetName("BigQuestCompleted", "Interface") + "...";
                this.myText2.text = gc.nameDB.GetName(newName, "Unlock") + "!";
            }

            // Only the two title lines are shown. The reward and prompt widgets are hidden.
            this.rewardText.gameObject.SetActive(false);
            this.itemImage.gameObject.SetActive(false);
            this.itemCountText.gameObject.SetActive(false);
            this.rewardItemText.gameObject.SetActive(false);
            this.rewardPlayerIdentifier.gameObject.SetActive(false);
            this.extraText.gameObject.SetActive(false);
            this.extraTextGamepad.gameObject.SetActive(false);

            gc.audioHandler.PauseAllSounds();
            // Unlocks reuse MissionComplete1. Big quests get the QuestCompleteBig sound, and other
            // unlocks get BigUnlock.
            animator.Play("MissionComplete1", 0, 0);
            if (unlockType != "BigQuest")
            {
                gc.audioHandler.Play(gc.playerAgent, "BigUnlock");
            }
            else
            {
                gc.audioHandler.Play(gc.playerAgent, "QuestCompleteBig");
            }

            // Offline freeze, undone by AnimationCompleted. Because Update ignores skips for
            // "Unlock", the animation plays out in full.
            if (gc.multiplayerMode == false)
            {
                gc.playerControl.SetCantPressGameplayButtons("All", 1);
                gc.SetTimeScaleZero();
            }
        }

        this.showingSoon = false;
    }

    /// <summary>
    /// Runs the game-over sequence once. It ends the run, settles the save and continues, waits for
    /// the banner slot, then shows "You Died" or a demo or game-over message with restart prompts
    /// that suit the controller and mode.
    /// </summary>
    public IEnumerator Dead()
    {
        Debug.Log("DEAD");

        // Death waits for the level-start banner like the other banners.
        while (this.showedLevelStart == false)
        {
            yield return null;
        }

        // gameIsOver both guards this body and blocks later banners through
        // CanDisplayNotification.
        if (this.gameIsOver == false)
        {
            this.gameIsOver = true;
            gc.mainGUI.doingInitialCharacterSelect = false;
            gc.sessionData.charactersExceed = false;
            gc.worldSpaceGUI.DestroyStartingInfo();
            gc.SetDailyRunText();
            gc.audioHandler.MusicStop();
            gc.alienFX.Death();
            // Default shown when ContinuesMode is off.
            this.continues = 0;

            // On the host in multiplayer, each currentCharacter entry is overwritten with the
            // nextCharacter entry at the same index.
            if (gc.serverPlayer == true && gc.multiplayerMode == true)
            {
                for (int i = 0; i < gc.networkManagerB.currentCharacter.Count; i++)
                {
                    gc.networkManagerB.currentCharacter[i] = gc.networkManagerB.nextCharacter[i];
                }
            }

            // Every player loses the Ghost status and is added to the dead agent list.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].statusEffects.RemoveStatusEffect("Ghost", false);
                gc.deadAgentList.Add(gc.playerAgentList[i]);
            }

            // Host-side continue accounting. A suicide with time left on the clock, or a death on
            // level 1, resets the session to 3 continues and invalidates the save, leaving
            // continues at 0.
            if (gc.challenges.Contains("ContinuesMode") == true && gc.serverPlayer == true && gc.wasLevelEditing == false)
            {
                if ((gc.playerAgent.suicided == true && gc.clock.reachedZero == false) || gc.sessionDataBig.curLevelActual == 1)
                {
                    gc.sessionData.continues = 3;

                    if (gc.consoleVersion == false)
                    {
                        gc.saveGame.Invalidate(gc.multiplayerMode);
                    }
                    else
                    {
                        gc.loadLevel.mustInvalidateSave = true;
                    }
                }
                else
                {
                    // Otherwise one continue is spent. Consoles set a flag for the level loader
                    // and compute the count locally: 2 session continues give 1.
                    if (gc.consoleVersion == true)
                    {
                        gc.loadLevel.mustDepleteContinue = true;
                        continues = gc.sessionData.continues - 1;
                    }
                    else
                    {
                        // On other platforms the save system spends the continue, the coroutine
                        // polls until it reports done, and it then clears the done flag for the
                        // next use.
                        gc.saveGame.DepleteContinue();
                        while (this.gc.saveGame.depletedContinue == false)
                        {
                            yield return null;
                        }

                        this.gc.saveGame.depletedContinue = false;
                        continues = this.gc.saveGame.continuesAfterDepletion;
                    }

                    // With no continues left (for example 1 - 1 = 0), the session count resets to
                    // 3 and the save is invalidated. The prompt then offers no continue.
                    if (continues <= 0)
                    {
                        gc.sessionData.continues = 3;

                        if (gc.consoleVersion == false)
                        {
                            gc.saveGame.Invalidate(gc.multiplayerMode);
                        }
                        else
                        {
                            gc.loadLevel.mustInvalidateSave = true;
                        }
                    }
                }

                // The resolved count is stored in setContinues, replacing the -99 marker.
                this.setContinues = continues;
            }
            else
            {
                // Without ContinuesMode, or on a non-host, the save is invalidated: directly on
                // non-console builds, or deferred to the level loader on consoles.
                if (gc.consoleVersion == false)
                {
                    gc.saveGame.Invalidate(gc.multiplayerMode);
                }
                else
                {
                    gc.loadLevel.mustInvalidateSave = true;
                }
            }

            // A client in ContinuesMode asks the host for the count and waits until setContinues
            // no longer holds -99.
            if (gc.challenges.Contains("ContinuesMode") && gc.serverPlayer == false)
            {
                gc.playerAgent.objectMult.CallCmdGetContinues();
                while (this.setContinues == -99)
                {
                    yield return null;
                }
                continues = this.setContinues;
            }

            // When the demo is over, an extra scaled wait of 0.3 s per addTimeForNotifications
            // comes first.
            if (gc.menuGUI.demoOver == true)
            {
                yield return new WaitForSeconds(0.3f * addTimeForNotifications);
            }

            // Three-round queue wait as in the other banners. If no banner was showing, the slot
            // is claimed and there is a one-second scaled pause instead.
            if (this.messageOnScreen == true)
            {
                while (this.messageOnScreen == true)
                {
                    yield return null;
                }

                if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (this.messageOnScreen == true)
                {
                    while (this.messageOnScreen == true)
                    {
                        yield return null;
                    }

                    if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                    {
                        yield return new WaitForSeconds(0.2f);
                    }

                    if (this.messageOnScreen == true)
                    {
                        while (this.messageOnScreen == true)
                        {
                            yield return null;
                        }

                        if (Time.timeScale != 0 || gc.freezeFrame != -1 || gc.justEndedFreezeFrame == true)
                        {
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                }
            }
            else
            {
                this.messageOnScreen = true;
                yield return new WaitForSeconds(1f);
            }

            // The banner is moved under the object named QuestNotificationBehindHolder, which must
            // exist in the scene.
            this.curAnim = "Dead";
            base.transform.SetParent(GameObject.Find("QuestNotificationBehindHolder").transform);
            gc.mainGUI.HideExtraInfoAndMinimap();
            this.textHolder.localPosition = new Vector3(textHolder.localPosition.x, -67f, textHolder.localPosition.z);
            this.deathSequenceBegan = true;
            // No blocker and no time freeze for death. The animation plays over the scene.
            this.blocker.SetActive(false);
            base.gameObject.SetActive(true);
            this.canvasGroup.alpha = 1;
            this.myText.gameObject.SetActive(true);
            this.myText2.gameObject.SetActive(false);
            this.rewardText.gameObject.SetActive(false);
            this.itemImage.gameObject.SetActive(false);
            this.itemCountText.gameObject.SetActive(false);
            this.rewardItemText.gameObject.SetActive(false);
            this.rewardPlayerIdentifier.gameObject.SetActive(false);

            // Demo over: a full game first shows the big win message and waits until
            // showingWinMessage is cleared. The final text then depends on demoMode, freeVersion
            // or neither.
            if (gc.menuGUI.demoOver == true)
            {
                if (this.gc.demoMode == false)
                {
                    // The banner's texts are blanked and the no-animation state is played while
                    // the big message is up.
                    showingWinMessage = true;
                    this.myText.text = "";
                    this.extraText.text = "";
                    this.extraTextGamepad1.text = "";
                    this.extraTextGamepad2.text = "";
                    animator.Play("QuestNotificationNoAnim", 0, 0);


                    string winString = "";
                    if (gc.freeVersion == true)
                    {
                        winString = gc.nameDB.GetName("CompletedAllLevelsDemo", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedAllLevelsDemo2", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedAllLevelsDemo3", "Dialogue");
                    }
                    else
                    {
                        winString = gc.nameDB.GetName("CompletedAllLevels", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedAllLevels2", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedAllLevels3", "Dialogue");
                    }


                    // Free builds use the three Demo paragraphs and full builds use the
                    // CompletedAllLevels ones.
                    gc.mainGUI.ShowBigMessage(winString, "", "", null);
                    do
                    {
                        yield return null;
                    }
                    while (showingWinMessage == true);
                }

                if (gc.demoMode == true)
                {
                    this.myText.text = "Demo Over!\nThanks For Playing!";
                }
                else if (gc.freeVersion == true)
                {
                    this.myText.text = "Demo Over!";
                }
                else
                {
                    this.myText.text = gc.nameDB.GetName("GameOver", "Interface");
                }
            }
            else
            {
                // Normal death: death and games-played totals are incremented and pushed as player
                // stats.
                this.myText.text = gc.nameDB.GetName("YouDied", "Interface");
                gc.sessionDataBig.totalDeaths++;
                gc.unlocks.SetPlayerStat("Deaths", gc.sessionDataBig.totalDeaths);
                gc.sessionDataBig.totalGamesPlayed++;
                gc.unlocks.SetPlayerStat("GamesPlayed", gc.sessionDataBig.totalGamesPlayed);
            }

            // A daily run records its seed as the last daily run.
            if (gc.sessionDataBig.dailyRun == true)
            {
                gc.sessionDataBig.lastDailyRun = gc.sessionDataBig.dailyRunSeed;
            }

            // Unlock data is saved before the prompts are built, whichever branch was taken.
            gc.unlocks.SaveUnlockData(true);

            // Keyboard prompt lines: the first matching case wins, in this order: daily run, demo,
            // free build, level editor, continues left, custom campaign, host, client. For
            // example, a host outside a custom campaign with 2 continues gets "E - Continue x2"
            // and "Q - " + the HomeBase label.
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                this.extraText.gameObject.SetActive(true);
                this.extraTextGamepad.gameObject.SetActive(false);

                // "E" and "Q" are written as literal key letters, not read from bindings.
                if (gc.sessionDataBig.dailyRun == true)
                {
                    this.extraText.text = "E - " + gc.nameDB.GetName("TryAgain", "Interface") + "\nQ - " + gc.nameDB.GetName("Menu", "Interface");
                }
                else if (gc.demoMode == true)
                {
                    this.extraText.text = "\nE - " + gc.nameDB.GetName("QuickRestart", "Interface");
                }
                else if (gc.freeVersion == true)
                {
                    this.extraText.text = "E - " + gc.nameDB.GetName("QuickRestart", "Interface") + "\nQ - " + gc.nameDB.GetName("HomeBase", "Interface") + " (" + gc.nameDB.GetName("SteamOnlyShort", "Interface") + ")";
                }
                else if (gc.wasLevelEditing == true)
                {
                    this.extraText.text = "E - " + gc.nameDB.GetName("TryAgain", "Interface") + "\nQ - " + gc.nameDB.GetName("Editor", "Interface");
                }
                else if (continues > 0)
                {
                    // Only the host can use a continue. A client sees the count with the
                    // waiting-for-host line and no key hints.
                    if (gc.serverPlayer == true)
                    {
                        if (gc.customCampaign == true)
                        {
                            this.extraText.text = "E - " + gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues + "\nQ - " + gc.nameDB.GetName("Menu", "Interface");
                        }
                        else
                        {
                            this.extraText.text = "E - " + gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues + "\nQ - " + gc.nameDB.GetName("HomeBase", "Interface");
                        }
                    }
                    else
                    {
                        // No key hints on this line, since the client cannot act.
                        this.extraText.text = gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues + "\n" + gc.nameDB.GetName("WaitingForHost", "Interface");
                    }
                }
                else if (gc.customCampaign == true)
                {
                    if (gc.usingCustomCampaignCharacters == true)
                    {
                        this.extraText.text = "E - " + gc.nameDB.GetName("TryAgain", "Interface") + "\nQ - " + gc.nameDB.GetName("Menu", "Interface");
                    }
                    else
                    {
                        this.extraText.text = "E - " + gc.nameDB.GetName("QuickRestart", "Interface") + "\nQ - " + gc.nameDB.GetName("Menu", "Interface");
                    }
                }
                else if (gc.serverPlayer == true)
                {
                    this.extraText.text = "E - " + gc.nameDB.GetName("QuickRestart", "Interface") + "\nQ - " + gc.nameDB.GetName("HomeBase", "Interface");
                }
                else
                {
                    this.extraText.text = "E - " + gc.nameDB.GetName("QuickRestart", "Interface");
                }
            }
            else
            {
                // Gamepad: label 1 goes next to the A icon and label 2 next to X (or Y on Switch),
                // with the same case order for each label.
                this.extraText.gameObject.SetActive(false);
                this.extraTextGamepad.gameObject.SetActive(true);

                // Daily runs and the level editor both offer Try Again on the first button.
                if (gc.sessionDataBig.dailyRun == true || gc.wasLevelEditing == true)
                {
                    this.extraTextGamepad1.text = gc.nameDB.GetName("TryAgain", "Interface");
                }
                else if (gc.demoMode == true)
                {
                    this.extraTextGamepad1.text = "";
                }
                else if (continues > 0)
                {
                    if (gc.serverPlayer == true)
                    {
                        this.extraTextGamepad1.text = gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues;
                    }
                    else
                    {
                        this.extraTextGamepad1.text = "";
                        this.extraText.gameObject.SetActive(true);
                        this.extraText.text = gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues + "\n" + gc.nameDB.GetName("WaitingForHost", "Interface");
                        this.extraTextGamepadImage1.gameObject.SetActive(false);
                    }
                }
                else if (gc.customCampaign == true)
                {
                    this.extraTextGamepad1.text = gc.nameDB.GetName("TryAgain", "Interface");
                }
                else
                {
                    this.extraTextGamepad1.text = gc.nameDB.GetName("QuickRestart", "Interface");
                }

                // A client with continues left gets no second action: the label is blanked and its
                // icon hidden. Label 1 was blanked above, and the waiting text appears in
                // extraText.
                if (gc.serverPlayer == false && this.continues > 0)
                {
                    this.extraTextGamepad2.text = "";
                    this.extraTextGamepadImage2.gameObject.SetActive(false);
                }
                else if (gc.sessionDataBig.dailyRun == true)
                {
                    this.extraTextGamepad2.text = gc.nameDB.GetName("Menu", "Interface");
                }
                else if (gc.demoMode == true)
                {
                    this.extraTextGamepad2.text = gc.nameDB.GetName("RestartDemoButton", "Interface");
                }
                else if (gc.freeVersion == true)
                {
                    this.extraTextGamepad2.text = gc.nameDB.GetName("HomeBase", "Interface") + " (" + gc.nameDB.GetName("SteamOnlyShort", "Interface") + ")";
                }
                else if (gc.serverPlayer == true)
                {
                    if (gc.customCampaign == true)
                    {
                        this.extraTextGamepad2.text = gc.nameDB.GetName("Menu", "Interface");
                    }
                    else
                    {
                        this.extraTextGamepad2.text = gc.nameDB.GetName("HomeBase", "Interface");
                    }
                }
                else
                {
                    this.extraTextGamepad2.text = "";
                    this.extraTextGamepadImage2.gameObject.SetActive(false);
                }

                // Button icons are taken from the player controls. Switch builds show Y for the
                // second action and other builds show X.
                this.extraTextGamepadImage1.sprite = gc.playerControl.buttonA;

                if (gc.switchVersion == true)
                {
                    this.extraTextGamepadImage2.sprite = gc.playerControl.buttonY;
                }
                else
                {
                    this.extraTextGamepadImage2.sprite = gc.playerControl.buttonX;
                }

                // In demo mode the restart action shows the A icon in the second slot, and the
                // first icon is hidden.
                if (gc.demoMode == true)
                {
                    this.extraTextGamepadImage1.gameObject.SetActive(false);
                    this.extraTextGamepadImage2.sprite = gc.playerControl.buttonA;
                }
            }

            // Root motion is turned on before the death animation. DeathAnimationCompleted then
            // runs the stats screens.
            this.animator.applyRootMotion = true;
            animator.Play("QuestNotificationDead1", 0, 0);
        }
    }

    /// <summary>
    /// Shows the level feeling text after a 0.5 s scaled delay. AnimationCompleted starts it right
    /// after the level-start banner, so it claims the slot directly, without waiting.
    /// </summary>
    public IEnumerator LevelFeeling()
    {
        // Set before the delay so queued banners wait, and so AnimationCompleted later knows to
        // start the feeling script.
        this.messageOnScreen = true;
        this.showingLevelFeeling = true;
        yield return new WaitForSeconds(0.5f);

        base.gameObject.SetActive(true);
        this.canvasGroup.alpha = 1;
        this.myText2.gameObject.SetActive(true);
        // The keys are built as "LevelFeeling" + gc.levelFeeling + "1" and "2": a feeling value F
        // reads LevelFeelingF1 and LevelFeelingF2 from the "Description" table.
        this.myText.text = gc.nameDB.GetName("LevelFeeling" + gc.levelFeeling + "1", "Description");
        this.myText2.text = gc.nameDB.GetName("LevelFeeling" + gc.levelFeeling + "2", "Description");
        this.textHolder.localPosition = new Vector3(textHolder.localPosition.x, -67f, textHolder.localPosition.z);
        this.rewardText.gameObject.SetActive(false);
        this.itemImage.gameObject.SetActive(false);
        this.itemCountText.gameObject.SetActive(false);
        this.rewardItemText.gameObject.SetActive(false);
        this.rewardPlayerIdentifier.gameObject.SetActive(false);
        this.extraText.gameObject.SetActive(false);
        this.extraTextGamepad.gameObject.SetActive(false);
        // Like LevelStart, this banner has no blocker and does not freeze time.
        this.blocker.SetActive(false);
        gc.audioHandler.Play(gc.playerAgent, "LevelWarning");
        animator.Play("LevelFeeling", 0, 0);
    }

    /// <summary>
    /// Called when a banner finishes or a player skips it. It resets layout, then either chains the
    /// next banner or releases the slot, restores time scale, sound and input, and triggers
    /// follow-ups such as the big-quest message.
    /// </summary>
    public void AnimationCompleted()
    {
        // During a level transition the banner is reset and hidden, and nothing is chained or
        // restored.
        if (gc.levelTransitioning == true)
        {
            this.ResetElements();
            this.gameObject.SetActive(false);
            return;
        }

        // Clearing this first stops Update from calling this method a second time for the same
        // banner.
        this.canStopAnim = false;

        // The tutorial keeps its custom title position, so the reset is skipped there.
        if (gc.levelType != "Tutorial")
        {
            this.ResetElements();
        }

        // When the host has a floor clear pending, the slot is released and FloorComplete runs
        // next. Time and input stay frozen for it.
        if (gc.quests.floorComplete == true && showedFloorComplete == false && gc.levelType != "Tutorial" && this.gc.serverPlayer == true)
        {
            showedFloorComplete = true;
            messageOnScreen = false;
            // Activated before StartCoroutine, since Unity refuses to start a coroutine on an
            // inactive object.
            base.gameObject.SetActive(true);
            base.StartCoroutine(gc.mainGUI.questNotification.FloorComplete());
        }
        else if (showedLevelStart == false && gc.levelType != "Tutorial")
        {
            // The first completion outside the tutorial is the level-start banner. It opens the
            // gate for queued banners, and the level feeling follows when gc.levelFeeling is set.
            showedLevelStart = true;
            messageOnScreen = false;

            // A null or empty feeling skips straight to hiding the banner.
            if (gc.levelFeeling != "" && gc.levelFeeling != null)
            {
                base.StartCoroutine(gc.mainGUI.questNotification.LevelFeeling());
            }
            else
            {
                this.blocker.SetActive(false);
                // While FadeOut runs, the object stays active: deactivating it would stop the
                // fade, and FadeOut hides the banner itself when done.
                if (fadingOut == false)
                {
                    base.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Normal end: the slot is released and everything the banner froze is undone.
            this.messageOnScreen = false;
            // Input stays locked if the level has already been finished.
            if (gc.finishedLevel == false)
            {
                gc.playerControl.SetCantPressGameplayButtons("All", 0);
            }

            // Time is restored only if it is frozen and this was not the level feeling. The new
            // mainTimeScale is 0 on the real menu, the player's selected speed when the special
            // case allows speeding up, 0.2 for offline slow-motion menus, and the selected speed
            // otherwise.
            if (UnityEngine.Time.timeScale == 0 && showingLevelFeeling == false)
            {
                if (gc.mainGUI.CanSpeedUpSpecialCase() == true)
                {
                    if (gc.menuGUI.onMenuReal == true)
                    {
                        gc.mainTimeScale = 0f;
                    }
                    else
                    {
                        gc.mainTimeScale = gc.selectedTimeScale;
                    }
                }
                else if (gc.coopMode == false && gc.fourPlayerMode == false && gc.multiplayerMode == false && gc.sessionDataBig.slowMotionMenus == true && gc.finishedLevel == false)
                {
                    gc.mainTimeScale = 0.2f;
                }
                else
                {
                    gc.mainTimeScale = gc.selectedTimeScale;
                }
                // Sounds are resumed only in this frozen case, pairing with the PauseAllSounds
                // done by the banners that freeze time.
                gc.audioHandler.UnPauseAllSounds();
            }

            // The blocker is dropped, and the object is hidden unless FadeOut is handling that.
            this.blocker.SetActive(false);
            if(fadingOut == false)
            {
                base.gameObject.SetActive(false);
            }

            // The tutorial learns that its mission banner has ended.
            if (gc.levelType == "Tutorial")
            {
                gc.tutorial.CompleteMission();
            }


            // Hands over to the level feelings script, and only after the feeling banner itself
            // has finished.
            if (showingLevelFeeling == true)
            {
                gc.levelFeelingsScript.startFeeling = true;
                this.showingLevelFeeling = false;
            }

            // If time is still frozen here, Time.timeScale is set directly to the selected speed
            // and freezeFrame goes back to -1.
            if (UnityEngine.Time.timeScale == 0)
            {
                Time.timeScale = gc.selectedTimeScale;
                gc.freezeFrame = -1;
            }

            // Shows the pending big-quest message once. The short version, paragraphs 1 and 3, is
            // used only when every local player who finished the big-quest run uses a "Custom"
            // agent.
            if (showingBigQuestCompleteMessage == true && this.showedBigQuestCompleteMessage == false)
            {
                bool showNormal = true;

                // In co-op, any local finisher with a non-Custom agent selects the long version,
                // and so does having no local finisher at all.
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    bool onePlayer = false;
                    for (int i = 0; i < gc.playerAgentList.Count; i++)
                    {
                        Agent curAgent = gc.playerAgentList[i];
                        if (curAgent.localPlayer == true && curAgent.finishedBigQuestRun == true)
                        {
                            onePlayer = true;
                            if (curAgent.agentName != "Custom")
                            {
                                showNormal = false;
                            }
                        }
                    }
                    if (onePlayer == false)
                    {
                        showNormal = false;
                    }
                }
                else
                {
                    // In single player the check is only on the main player's agent name.
                    if (gc.playerAgent.agentName != "Custom")
                    {
                        showNormal = false;
                    }
                }

                string bigQuestString = "";
                if (showNormal == true)
                {
                    bigQuestString = gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
                }
                else
                {
                    bigQuestString = gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest2", "Dialogue") + "\n\n" + gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
                }

                gc.mainGUI.ShowBigMessage(bigQuestString, "", "", null);
                this.showedBigQuestCompleteMessage = true;
            }

            // Consoles save unlock data when an unlock banner ends mid-level.
            if (curAnim == "Unlock" && gc.finishedLevel == false && gc.consoleVersion == true)
            {
                gc.unlocks.SaveUnlockData();
            }
        }
    }

    /// <summary>
    /// After the death animation, stats screens open for every local player. In four-player mode
    /// the fourth is skipped in three-player sessions, and arcade mode skips them all. Completion
    /// is then tracked.
    /// </summary>
    public void DeathAnimationCompleted()
    {
        if(gc.arcadeMode == false)
        {
            gc.playerAgent.mainGUI.ShowStatsScreen();
            if(gc.coopMode || gc.fourPlayerMode)
            {
                gc.playerAgent2.mainGUI.ShowStatsScreen();
                if(gc.fourPlayerMode)
                {
                    gc.playerAgent3.mainGUI.ShowStatsScreen();
                    // In a three-player session there is no fourth player to show stats for.
                    if(gc.sessionDataBig.threePlayer == false)
                    {
                        gc.playerAgent4.mainGUI.ShowStatsScreen();
                    }
                }
            }
        }

        // Runs on this component, which stays active during the death sequence.
        base.StartCoroutine(WaitForStatsScreenAnim());
    }

    /// <summary>
    /// Sets deathAnimationComplete once the main GUI's interface animation stops.
    /// </summary>
    private IEnumerator WaitForStatsScreenAnim()
    {
        // The do-while always waits at least one frame before the first check, so the stats
        // screens have a frame to begin animating.
        do
        {
            yield return null;
        }
        while (gc.mainGUI.interfaceAnimPlaying);

        this.deathAnimationComplete = true;
    }

    /// <summary>
    /// Allows skipping from this point on, with Update reading the flag each frame.
    /// </summary>
    public void SetCanStopAnim()
    {
        canStopAnim = true;
    }

    /// <summary>
    /// Puts every animated child back to the position recorded in Awake. The text holder and
    /// background are not touched; each banner sets the holder itself.
    /// </summary>
    public void ResetElements()
    {
        this.myText.transform.localPosition = this.myTextPosition;
        this.myText2.transform.localPosition = this.myText2Position;
        this.itemImage.transform.localPosition = this.itemImagePosition;
        this.itemCountText.transform.localPosition = this.itemCountTextPosition;
        this.rewardText.transform.localPosition = this.rewardTextPosition;
        this.rewardItemText.transform.localPosition = this.rewardItemTextPosition;
        this.rewardPlayerIdentifier.transform.localPosition = this.rewardPlayerIdentifierPosition;
        this.extraText.transform.localPosition = this.extraTextPosition;
        this.extraTextGamepad1.transform.localPosition = this.extraTextGamepad1Position;
        this.extraTextGamepad2.transform.localPosition = this.extraTextGamepad2Position;
        this.extraTextGamepadImage1.transform.localPosition = this.extraTextGamepadImage1Position;
        this.extraTextGamepadImage2.transform.localPosition = this.extraTextGamepadImage2Position;
    }

    /// <summary>
    /// True while FadeOut runs, and checked by AnimationCompleted before it hides the object.
    /// </summary>
    bool fadingOut;
    /// <summary>
    /// Fades the banner out over real time. Time.deltaTime is scaled, so dividing by timeScale
    /// cancels the scaling and alpha falls by 0.2 per 1/60 s. At 60 fps that is 5 frames from 1 to
    /// 0, at any non-zero speed.
    /// </summary>
    private IEnumerator FadeOut()
    {
        fadingOut = true;
        // Ends when alpha reaches 0, or if fadingOut is cleared early.
        while (canvasGroup.alpha > 0 && fadingOut == true)
        {
            if (UnityEngine.Time.timeScale != 0)
            {
                // At time scale 0 the fade holds still but keeps looping, which also avoids
                // dividing by zero.
                this.canvasGroup.alpha -= 0.2f * Time.deltaTime * 60f * (1 / UnityEngine.Time.timeScale);
            }

            yield return null;
        }

        // If another banner claimed the slot during the fade, the object stays active for it.
        if (this.messageOnScreen == false)
        {
            base.gameObject.SetActive(false);
        }

        // Alpha is restored to 1 so the next activation starts fully visible.
        this.canvasGroup.alpha = 1;
        fadingOut = false;
    }

    /// <summary>
    /// Each frame it runs the text timer, then, when skipping is allowed, checks whether any active
    /// local player pressed cancel, interact or attack. Keyboard player 1 may also use special
    /// ability. A skip fades or hides the banner and completes it.
    /// </summary>
    private void Update()
    {
        // Counts down only from a positive value and hides the object on the frame it reaches zero
        // or below.
        if (textTimer > 0)
        {
            textTimer -= Time.deltaTime;
            if (textTimer <= 0)
            {
                base.gameObject.SetActive(false);
            }
        }

        // Unlock banners can never be skipped.
        if (canStopAnim == true && curAnim != "Unlock")
        {
            // Local flag for this frame's input. It shadows the field of the same name;
            // AnimationCompleted clears the field.
            bool canStopAnim = false;

            // Player 1 uses Rewired player 0 with the action names from the first slot of each
            // array.
            if (gc.playerControl.rewiredPlayer[0].GetButtonDown(gc.playerControl.cancelStr[0]) || gc.playerControl.rewiredPlayer[0].GetButtonDown(gc.playerControl.interactStr[0]) || gc.playerControl.rewiredPlayer[0].GetButtonDown(gc.playerControl.attackStr[0]) || (gc.playerAgent.controllerType == "Keyboard" && gc.playerControl.rewiredPlayer[0].GetButtonDown(gc.playerControl.specialAbilityStr[0])))
            {
                canStopAnim = true;
            }

            // Players 2–4 are polled only when their mode is active, with matching indices 1–3.
            if (gc.coopMode || gc.fourPlayerMode)
            {
                if (gc.playerControl.rewiredPlayer[1].GetButtonDown(gc.playerControl.cancelStr[1]) || gc.playerControl.rewiredPlayer[1].GetButtonDown(gc.playerControl.interactStr[1]) || gc.playerControl.rewiredPlayer[1].GetButtonDown(gc.playerControl.attackStr[1]))
                {
                    canStopAnim = true;
                }

                if (gc.fourPlayerMode)
                {
                    if (gc.playerControl.rewiredPlayer[2].GetButtonDown(gc.playerControl.cancelStr[2]) || gc.playerControl.rewiredPlayer[2].GetButtonDown(gc.playerControl.interactStr[2]) || gc.playerControl.rewiredPlayer[2].GetButtonDown(gc.playerControl.attackStr[2]))
                    {
                        canStopAnim = true;
                    }
                    if (gc.playerControl.rewiredPlayer[3].GetButtonDown(gc.playerControl.cancelStr[3]) || gc.playerControl.rewiredPlayer[3].GetButtonDown(gc.playerControl.interactStr[3]) || gc.playerControl.rewiredPlayer[3].GetButtonDown(gc.playerControl.attackStr[3]))
                    {
                        canStopAnim = true;
                    }
                }
            }


            // On a skip, a pending floor clear hides the banner at once, and AnimationCompleted
            // re-enables it for FloorComplete. Otherwise the banner fades.
            if (canStopAnim == true)
            {
                if (gc.quests.floorComplete == true && showedFloorComplete == false && gc.levelType != "Tutorial")
                {
                    base.gameObject.SetActive(false);
                }
                else
                {
                    // FadeOut runs up to its first yield at once, so fadingOut is already true
                    // when AnimationCompleted checks it below.
                    StartCoroutine(FadeOut());
                }

                // Called directly, so a skip takes the same completion path as an animation that
                // played to the end.
                AnimationCompleted();

                // Records on player 1's inventory interface that the skip press was interact.
                if (gc.playerControl.rewiredPlayer[0].GetButtonDown(gc.playerControl.interactStr[0]) == true)
                {
                    gc.mainGUI.invInterface.justPressedInteract = true;
                }

                // The attack flag is set on every active player's interface for any skip,
                // whichever button was pressed.
                gc.mainGUI.invInterface.justPressedAttackOnInterface = true;

                if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (gc.playerControl.rewiredPlayer[1].GetButtonDown(gc.playerControl.interactStr[1]) == true)
                    {
                        gc.mainGUI2.invInterface.justPressedInteract = true;
                    }

                    gc.mainGUI2.invInterface.justPressedAttackOnInterface = true;

                    if (gc.fourPlayerMode)
                    {
                        if (gc.playerControl.rewiredPlayer[2].GetButtonDown(gc.playerControl.interactStr[2]) == true)
                        {
                            gc.mainGUI3.invInterface.justPressedInteract = true;
                        }

                        gc.mainGUI3.invInterface.justPressedAttackOnInterface = true;

                        if (gc.playerControl.rewiredPlayer[3].GetButtonDown(gc.playerControl.interactStr[3]) == true)
                        {
                            gc.mainGUI4.invInterface.justPressedInteract = true;
                        }

                        gc.mainGUI4.invInterface.justPressedAttackOnInterface = true;
                    }
                }
            }
        }
    }
}
