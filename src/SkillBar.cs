/*
 * Shows one agent's skill progress: a fill bar scaled horizontally to the share of points earned
 * between the previous and current level thresholds, a "points/threshold" label, a level number,
 * and floating "+N" texts played one at a time. Setup is split into steps: Awake caches the
 * controller and resources, RealAwake finds the child UI and registers with the agent, and
 * RealStart or RealStartB set the bar at once. After StartChange, the bar eases toward its target
 * each fixed step, or on UpdateSkillBar when time is slowed. Floating texts are queued by
 * StartAnim and advanced by TextAnimationEnded when the animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillBar : MonoBehaviour {

    /// <summary>
    /// Taken from the static GameController.gameController, and used for session data, name lookup,
    /// the four-player flag and hosting coroutines.
    /// </summary>
    GameController gc;
    public GameResources gr;
    public Agent agent;
    public GameObject face;
    public Text skillText;
    public Text skillBarDynamicText;
    public Text skillBarLevelNum;
    /// <summary>
    /// Set by StartChange and cleared by SkillBarChange once the bar scale is within 0.001 of its
    /// target.
    /// </summary>
    public bool skillBarChanging = false;
    public bool skillBar2Changing = false;
    public Image skillBarStaticImage;
    public Color skillBarStaticColor;
    public GameObject skillBarDynamic;
    public Image skillBarDynamicImage;
    public Color skillBarDynamicColor;
    public GameObject skillBarDynamic2;
    public Image skillBarDynamic2Image;
    public Color skillBarDynamic2Color;
    /// <summary>
    /// Parallel lists whose index 0 is the entry now animating, so a nonzero count means a floating
    /// text is already playing.
    /// </summary>
    public List<string> DynamicTextQueue = new List<string>();
    public List<Color32> ColorQueue = new List<Color32>();
    public Transform dTr;
    public Transform dTr2;
    public float skillBar2ChangeTime;
    public Sprite skillBarYellowSprite;
    public Sprite skillBarOrangeSprite;
    public Sprite skillBarRedSprite;
    public Animator animator;
    public GameObject dynamicTextHolder;
    /// <summary>
    /// While true, UpdateStuff skips easing, which holds the bar still during a level-up flash.
    /// </summary>
    public bool noChanges = false;

    void Awake() {

        gc = GameController.gameController;
        gr = gc.gameResources;

    }

    /// <summary>
    /// Depends on Awake having set gr, because the three sprites are read from gr.gui by index.
    /// </summary>
    public void RealAwake() {
        gc = GameController.gameController;
        skillBarStaticImage = transform.Find("SkillBarStatic").GetComponent<Image>();
        skillBarStaticColor = skillBarStaticImage.color;

        skillBarDynamic = transform.Find("SkillBarDynamic").gameObject;
        skillBarDynamicImage = transform.Find("SkillBarDynamic").GetComponent<Image>();
        skillBarDynamicColor = skillBarDynamicImage.color;
        dTr = skillBarDynamic.transform;

        skillText = transform.Find("SkillBarText").GetComponent<Text>();
        skillBarLevelNum = transform.parent.transform.Find("SkillBarLevelNum").GetComponent<Text>();
        skillBarDynamicText = transform.Find("SkillBarDynamicTextHolder").transform.Find("SkillBarDynamicText").transform.Find("Text").GetComponent<Text>();
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        face = transform.GetChild(0).gameObject;

		agent.skillBar = this;

        skillBarYellowSprite = gr.gui[50];
        skillBarOrangeSprite = gr.gui[1];
        skillBarRedSprite = gr.gui[49];

        dynamicTextHolder = transform.Find("SkillBarDynamicTextHolder").gameObject;
        animator = dynamicTextHolder.transform.Find("SkillBarDynamicText").GetComponent<Animator>();

        // For players 2 and 4 the floating text is right-aligned and its holders are moved,
        // mirroring the layout of players 1 and 3.
        if (agent.isPlayer == 2) {
            skillBarDynamicText.alignment = TextAnchor.UpperRight;
            Transform tempTr = skillBarDynamicText.transform.parent.transform.parent.transform;
            tempTr.localPosition = new Vector3(-202.1f, tempTr.localPosition.y, tempTr.localPosition.z);

            tempTr = skillBarDynamicText.transform.parent.transform;
            tempTr.localPosition = new Vector3(245f, tempTr.localPosition.y, tempTr.localPosition.z);
        }

        if (agent.isPlayer == 4) {
            skillBarDynamicText.alignment = TextAnchor.UpperRight;
            Transform tempTr = skillBarDynamicText.transform.parent.transform.parent.transform;
            tempTr.localPosition = new Vector3(-202.1f, tempTr.localPosition.y, tempTr.localPosition.z);

            tempTr = skillBarDynamicText.transform.parent.transform;
            tempTr.localPosition = new Vector3(245f, tempTr.localPosition.y, tempTr.localPosition.z);
        }


        // In four-player mode the bar, level number and label are hidden through CanvasGroup alpha
        // rather than being deactivated.
        if (gc.fourPlayerMode == true) {
            GetComponent<CanvasGroup>().alpha = 0f;
            skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 0f;
            skillText.GetComponent<CanvasGroup>().alpha = 0f;
        } else {
            GetComponent<CanvasGroup>().alpha = 1f;
            skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 1f;
            skillText.GetComponent<CanvasGroup>().alpha = 1f;
        }

	}

    

    /// <summary>
    /// Only re-registers this bar with the agent and finds no UI, so RealAwake must have run
    /// before.
    /// </summary>
    public void RealAwakeB() {
        agent.skillBar = this;
    }


	void Start () {
	}

    public void RealStart() {
        SetSkillBar();

        UpdateSkillText();
    }

    /// <summary>
    /// Same as RealStart plus one easing step toward the current target.
    /// </summary>
    public void RealStartB() {
        SetSkillBar();

        UpdateSkillText();

        SkillBarChange();
    }


    /// <summary>
    /// A level-up sets noChanges first, so the bar does not ease until the flash coroutine clears
    /// it.
    /// </summary>
    public void StartChange(bool newLevel) {

        if (newLevel) {
            noChanges = true;
        }

        skillBarChanging = true;
        // The coroutine runs on the GameController, so its lifetime follows that object rather
        // than this bar.
        gc.StartCoroutine(SkillBarFlash(newLevel));

    }


    /// <summary>
    /// Shows white for one frame, then normal. On a level-up it repeats 15 more times, about 30
    /// frames, before releasing noChanges.
    /// </summary>
    public IEnumerator SkillBarFlash(bool newLevel) {

        SetBarWhite();
        yield return null;
        SetBarNormal();

        if (newLevel == true) {
            for (int i =0; i < 15; i++) {
                yield return null;
                SetBarWhite();
                yield return null;
                SetBarNormal();
            }

            noChanges = false;
        }

        
    }


    /// <summary>
    /// With the sprites set to null, the images draw as solid white rectangles.
    /// </summary>
    public void SetBarWhite() {
        skillBarStaticImage.sprite = null;
        skillBarDynamicImage.sprite = null;

        skillBarStaticImage.color = Color.white;
        skillBarDynamicImage.color = Color.white;
    }

    /// <summary>
    /// Restores the colours saved in RealAwake and swaps the sprites back in.
    /// </summary>
    public void SetBarNormal() {
        skillBarStaticImage.color = skillBarStaticColor;
        skillBarDynamicImage.color = skillBarDynamicColor;

        skillBarStaticImage.sprite = skillBarRedSprite;
        skillBarDynamicImage.sprite = skillBarYellowSprite;
    }

	public void UpdateSkillText(){

		int levelNum = gc.sessionData.skillLevel[agent.isPlayer];
        int pointsNum = gc.sessionData.skillPoints[agent.isPlayer];
        int levelThreshold = agent.skillPoints.findLevelThreshold(levelNum);
        // Reads, for example, "<localized SkillPoints>: 150/200", with both numbers indexed by
        // agent.isPlayer.
        skillText.text = gc.nameDB.GetName("SkillPoints", "Interface") + ": " + pointsNum + "/" + levelThreshold;
        skillBarLevelNum.text = "" + levelNum;
	}

    public void StartAnim(int myPoints, string pointsType, Color32 myColor) {

        string myString = gc.nameDB.GetName(pointsType, "Interface");

        // Zero and positive values get an explicit plus sign. Negative values already carry a
        // minus, for example "-5".
        if (myPoints >= 0) {
            myString = myString + " +" + myPoints;
        } else {
            myString = myString + " " + myPoints;
        }


        // An empty queue means nothing is playing, so the text is shown and started at once.
        // Otherwise it waits for TextAnimationEnded.
        if (DynamicTextQueue.Count == 0) {
            DynamicTextQueue.Add(myString);
            ColorQueue.Add(myColor);
            skillBarDynamicText.text = myString;
            skillBarDynamicText.color = myColor;
            animator.enabled = true;

            bool playTransparentSkills = false;

            if ((agent.isPlayer == 1 || agent.isPlayer == 3) && playTransparentSkills == false) {
                animator.Play("SkillPoints", -1, 0.0f);
            } else if ((agent.isPlayer == 2 || agent.isPlayer == 4) && playTransparentSkills == false) {
                animator.Play("SkillPoints2", -1, 0.0f);
            }


        } else {
            DynamicTextQueue.Add(myString);
            ColorQueue.Add(myColor);
        }
    }

    /// <summary>
    /// Called through SkillBarDynamicText.EndText when a floating-text animation finishes. It drops
    /// the finished head, then plays the next entry or stops.
    /// </summary>
    public void TextAnimationEnded() {
        if (DynamicTextQueue.Count > 0) {
            DynamicTextQueue.RemoveAt(0);
        }

        if (ColorQueue.Count > 0) {
            ColorQueue.RemoveAt(0);
        }


        if (DynamicTextQueue.Count > 0) {
            skillBarDynamicText.text = DynamicTextQueue[0];
            skillBarDynamicText.color = ColorQueue[0];


            bool playTransparentSkills = false;

            if ((agent.isPlayer == 1 || agent.isPlayer == 3) && playTransparentSkills == false) {
                animator.Play("SkillPoints", -1, 0.0f);
            } else if ((agent.isPlayer == 2 || agent.isPlayer == 4) && playTransparentSkills == false) {
                animator.Play("SkillPoints2", -1, 0.0f);
            }
        } else {
            // Disabling the animator and clearing the text leaves nothing visible until the next
            // StartAnim.
            animator.enabled = false;
            skillBarDynamicText.text = "";
        }
    }


    public void SetSkillBar() {
            int levelNum = gc.sessionData.skillLevel[agent.isPlayer];
            int pointsNum = gc.sessionData.skillPoints[agent.isPlayer];
            int levelThreshold = agent.skillPoints.findLevelThreshold(levelNum);
            int levelThresholdPast = agent.skillPoints.findLevelThreshold(levelNum -1);
            

            // For example, thresholds of 100 (previous) and 200 (current) with 150 points give
            // (150-100)/(200-100) = 0.5.
            float newLevel = (float)(pointsNum - levelThresholdPast) / (float)(levelThreshold - levelThresholdPast);


            // Sets the fill immediately, without easing.
            dTr.localScale = new Vector3(newLevel, dTr.localScale.y, dTr.localScale.z);


    }

    public void SkillBarChange() {
        int levelNum = gc.sessionData.skillLevel[agent.isPlayer];
        int pointsNum = gc.sessionData.skillPoints[agent.isPlayer];
        int levelThreshold = agent.skillPoints.findLevelThreshold(levelNum);
        int levelThresholdPast = agent.skillPoints.findLevelThreshold(levelNum - 1);


        float newLevel = (float)(pointsNum - levelThresholdPast) / (float)(levelThreshold - levelThresholdPast);


        // Each call moves 20% of the remaining distance. For example, from 0.2 toward 0.5 gives
        // 0.26, then 0.308.
        float lerpSkillBar = Mathf.Lerp(dTr.localScale.x, (newLevel * 1f), 0.2f);
        dTr.localScale = new Vector3(lerpSkillBar, dTr.localScale.y, dTr.localScale.z);

        if (dTr.localScale.x <= (newLevel * 1f) + 0.001f && dTr.localScale.x >= ((newLevel * 1f) - 0.001f)) {
            skillBarChanging = false;
        }

        // Clamped after easing, so a negative target leaves the bar at zero width.
        if (dTr.localScale.x < 0f) {
            dTr.localScale = new Vector3(0f, dTr.localScale.y, dTr.localScale.z);
        }

    }




    /// <summary>
    /// Easing runs only after game events have started, with no flash in progress and a change
    /// pending.
    /// </summary>
    public void UpdateStuff() {

        if (noChanges == false) {
            if (gc.gameEventsStarted == true) {
                if (skillBarChanging == true) {
                    SkillBarChange();
                }
            }
        }


        

    }

    /// <summary>
    /// Handles easing while time is slowed to 0.2 or below. FixedUpdate covers the complementary
    /// case, so only one path advances the bar at a time.
    /// </summary>
    public void UpdateSkillBar() {
        if (Time.timeScale <= 0.2f) {
            UpdateStuff();
        }
    }

    void FixedUpdate() {
        if (Time.timeScale > 0.2f) {
            UpdateStuff();
        }
    }
}
