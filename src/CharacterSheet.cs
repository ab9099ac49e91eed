/*
 * Builds and shows a scrollable text panel for one agent: level and skill points, four stats,
 * status effects, special abilities and traits, with a StatsScreen copy placed beside it. Awake
 * caches the child UI references and snapshots the layout as set up in the scene. RealStart binds
 * the agent and must run before UpdateStats, because UpdateStats reads agent and statusEffects.
 * RealStart then switches to a compact four-player layout or restores the snapshot. Update
 * rebuilds the text every 30th frame while the canvas is enabled. Mouse wheel input goes through
 * DoScroll, which moves the text's anchored y between MinScroll and a MaxScroll derived from the
 * text height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using Rewired;

public class CharacterSheet : MonoBehaviour, IScrollHandler {
    private GameController gc;
    private Agent agent;
    private Text charText;
    private StatusEffects statusEffects;

    public StatsScreen statsScreen;
    public GameObject statsScreenGO;
    public Scrollbar scrollBar;
    public ScrollRect scrollRect;
    public RectTransform rectTransform;
    private Image backgroundImage;
    private Image panelEdges;
    private RectTransform TransRef;
    private ScrollRect ScrollRef;
    private RectTransform ContentRef;
    private float ScrollSpeed;
    private GameObject instructionText;
    private Text instructionText1;
    private Image instructionTextImage1;

    public Canvas canvas;
    private GameObject myStatsScreen;
    /// <summary>
    /// Lowest anchored y the text can reach in DoScroll. RealStart sets it to 395 for the normal
    /// layout and 185 for the four-player layout.
    /// </summary>
    private float MinScroll = 395;
    /// <summary>
    /// Highest anchored y the text can reach. It is only meaningful after DoScroll has recomputed
    /// it.
    /// </summary>
    private float MaxScroll;

    /// <summary>
    /// Snapshot of the scene layout taken in Awake. RealStart's non-four-player branch writes these
    /// back, so a sheet that was switched to the compact layout can return to the original one.
    /// </summary>
    private Vector2 backgroundImageSize;
    private Vector2 panelEdgesSize;
    private Vector2 rectTransformSize;
    private Vector2 rectTransformPosition;
    private Vector2 textPosition;
    private Vector2 transRefPosition;
    private Vector2 transRefSize;
    private Vector2 backgroundImagePosition;
    private Vector2 panelEdgesPosition;
    private Vector2 instructionTextPosition;

    /// <summary>
    /// Every lookup uses a fixed child name. If a child is missing, Find returns null and the
    /// chained GetComponent throws, which aborts the rest of Awake.
    /// </summary>
    void Awake () {
        canvas = GetComponent<Canvas> ();
        rectTransform = transform.Find ("ScrollView").GetComponent<RectTransform> ();
        charText = transform.Find ("ScrollView").transform.Find ("Text").GetComponent<Text> ();
        scrollBar = transform.Find ("Scrollbar").GetComponent<Scrollbar> ();
        scrollRect = transform.Find ("ScrollView").GetComponent<ScrollRect> ();
        backgroundImage = transform.Find ("Image").GetComponent<Image> ();
        panelEdges = transform.Find ("PanelEdges").GetComponent<Image> ();
        TransRef = scrollBar.GetComponent<RectTransform> ();
        ContentRef = charText.GetComponent<RectTransform> ();
        instructionText = transform.Find ("InstructionText").gameObject;
        instructionText1 = transform.Find ("InstructionText").transform.Find ("InstructionText1").GetComponent<Text> ();
        instructionTextImage1 = transform.Find ("InstructionText").transform.Find ("InstructionTextImage1").GetComponent<Image> ();

        // The snapshot has to be taken here, before RealStart changes any of these values.
        // Otherwise the restore branch would copy back the compact sizes.
        backgroundImageSize = backgroundImage.GetComponent<RectTransform> ().sizeDelta;
        panelEdgesSize = panelEdges.GetComponent<RectTransform> ().sizeDelta;
        rectTransformSize = rectTransform.sizeDelta;
        rectTransformPosition = rectTransform.localPosition;
        textPosition = rectTransform.Find ("Text").GetComponent<RectTransform> ().localPosition;

        MinScroll = 395;

        transRefPosition = TransRef.localPosition;
        transRefSize = TransRef.sizeDelta;
        backgroundImagePosition = backgroundImage.rectTransform.localPosition;
        panelEdgesPosition = panelEdges.rectTransform.localPosition;
        instructionTextPosition = instructionText.transform.localPosition;
    }

    void Start () {
        gc = GameController.gameController;
    }

    /// <summary>
    /// Can run more than once. Each call replaces the previous StatsScreen instance, so at most one
    /// copy exists under this sheet.
    /// </summary>
    public void RealStart() {
        gc = GameController.gameController;
        agent = transform.GetComponentInParent<MainGUI> ().agent;
        statusEffects = agent.GetComponent<StatusEffects> ();

        if (myStatsScreen != null) {
            Destroy (myStatsScreen);
        }
        // The copy is created as a child of this sheet at the sheet's world position and rotation.
        myStatsScreen = (GameObject)Instantiate (statsScreenGO, transform.position, transform.rotation, transform);

        // Removing the Canvas and GraphicRaycaster leaves the copy with no canvas or raycaster of
        // its own, so it is drawn as part of this sheet's canvas.
        Destroy (myStatsScreen.GetComponent<GraphicRaycaster> ());
        Destroy (myStatsScreen.GetComponent<Canvas> ());

        statsScreen = myStatsScreen.GetComponent<StatsScreen> ();
        statsScreen.agent = agent;
        statsScreen.transform.localScale = Vector3.one;
        // Scale and position are reset in local space after parenting, putting the copy at a fixed
        // offset from the sheet.
        statsScreen.transform.localPosition = new Vector3(407, 0f, 0f);

        // The instruction line and its button icon appear for every controller type except exactly
        // "Keyboard".
        if (agent.controllerTypeSpecific != "Keyboard") {
            instructionText.SetActive (true);
            instructionText1.gameObject.SetActive (true);
            instructionTextImage1.gameObject.SetActive (true);
            instructionText1.text = gc.nameDB.GetName ("CharacterSheetInstr", "Interface");
            instructionTextImage1.sprite = gc.playerControl.buttonAnalogL;
        } else {
            instructionText.SetActive(false);
            instructionText1.gameObject.SetActive (false);
            instructionTextImage1.gameObject.SetActive (false);
        }

        ScrollSpeed = 100f;

        // In four-player mode the panel, text area and scrollbar get fixed smaller sizes. The
        // braceless arcade check hides only the stats screen; everything after it runs in all
        // four-player cases.
        if (gc.fourPlayerMode) {
            if (gc.arcadeMode)
                statsScreen.gameObject.SetActive (false);
            backgroundImage.GetComponent<RectTransform> ().sizeDelta = new Vector2 (405, 432);
            panelEdges.GetComponent<RectTransform> ().sizeDelta = new Vector2 (405, 432);
            rectTransform.sizeDelta = new Vector2 (365, 370);
            rectTransform.localPosition = new Vector2 (0, 255);
            rectTransform.Find ("Text").GetComponent<RectTransform> ().localPosition = new Vector2 (0, 185);
            // This has to match the text's new local y of 185, otherwise the first DoScroll would
            // snap the text to the old 395.
            MinScroll = 185;

            // The scrollbar and both of its Background and PanelEdges children are set to the same
            // 430 height, so the bar lines up with the shorter panel.
            TransRef.localPosition = new Vector2 (TransRef.localPosition.x, 244);
            TransRef.sizeDelta = new Vector2 (TransRef.sizeDelta.x, 430);
            RectTransform backGroundRef = TransRef.Find ("Background").GetComponent<RectTransform> ();
            RectTransform edgesRef = TransRef.Find ("PanelEdges").GetComponent<RectTransform> ();
            backGroundRef.localPosition = Vector2.zero;
            backGroundRef.sizeDelta = new Vector2 (40, 430);
            edgesRef.localPosition = Vector2.zero;
            edgesRef.sizeDelta = new Vector2 (40, 430);

            backgroundImage.rectTransform.localPosition = new Vector2 (20, 246);
            panelEdges.rectTransform.localPosition = new Vector2 (20, 246);

            instructionText.transform.localPosition = new Vector2 (681.5f, -72);
        } else {
            // Restores the Awake snapshot and the 395 minimum. This undoes an earlier four-player
            // layout when the mode is turned off.
            backgroundImage.GetComponent<RectTransform> ().sizeDelta = backgroundImageSize;
            panelEdges.GetComponent<RectTransform> ().sizeDelta = panelEdgesSize;
            rectTransform.sizeDelta = rectTransformSize;
            rectTransform.localPosition = rectTransformPosition;
            rectTransform.Find ("Text").GetComponent<RectTransform> ().localPosition = textPosition;

            MinScroll = 395;

            TransRef.localPosition = transRefPosition;
            TransRef.sizeDelta = transRefSize;
            backgroundImage.rectTransform.localPosition = backgroundImagePosition;
            panelEdges.rectTransform.localPosition = panelEdgesPosition;

            instructionText.transform.localPosition = instructionTextPosition;
        }
    }

    /// <summary>
    /// Rebinds the agent without rebuilding the layout or the stats screen. statsScreen must
    /// already exist, so RealStart has to have run at least once before this.
    /// </summary>
    public void RealStartB() { //For characters who spawn after the RealStart function runs
        agent = transform.GetComponentInParent<MainGUI> ().agent;
        statusEffects = agent.GetComponent<StatusEffects> ();
        statsScreen.agent = agent;
        ResetScrollBar ();
    }

    //Has a bunch of hardcoded things in it.
    public void UpdateStats() {

        // Until game events start, the text keeps whatever it last showed.
        if (!gc.gameEventsStarted)
            return;

        // Level and points come from session data indexed by agent.isPlayer. The denominator is
        // the threshold for the current level, so the line reads, for example, "Skill Points:
        // 40/100".
        int level = gc.sessionData.skillLevel [agent.isPlayer];
        int points = gc.sessionData.skillPoints [agent.isPlayer];
        int thres = agent.skillPoints.findLevelThreshold (level);
        string agentRealName = agent.agentRealName;

        // While possessing, the shape shifter's name replaces the agent's real name.
        if (agent.possessing) {
            agentRealName = gc.nameDB.GetName ("ShapeShifter", "Agent");
        }

        // The text is rebuilt from empty on every call, so nothing from the previous refresh
        // remains.
        charText.text = "";
        charText.text += "<color=yellow>- " + gc.nameDB.GetName ("Stats", "Interface") + " - </color>\n" + agentRealName + "\n" +
            gc.nameDB.GetName ("Level", "Interface") + " " + level
            + "\n" + gc.nameDB.GetName ("SkillPoints", "Interface") + ": " + points + "/" + thres;

        // Stat mods are shown plus one out of four. For example, an enduranceStatMod of 1 displays
        // as "2/4".
        charText.text += "\n\n" + gc.nameDB.GetName ("Endurance", "Interface") + ": " + (agent.enduranceStatMod + 1) + "/4\n";
        // A trait replaces the numeric speed with the trait's name. RollerSkates is checked first,
        // so it wins if BigCollider is also present.
        if (agent.statusEffects.hasTrait ("RollerSkates") || agent.statusEffects.hasTrait ("RollerSkates2")) {
            charText.text += gc.nameDB.GetName ("Speed", "Interface") + ": " + gc.nameDB.GetName ("RollerSkates", "StatusEffect") + "\n";
        } else if (agent.statusEffects.hasTrait ("BigCollider")) {
            charText.text += gc.nameDB.GetName ("Speed", "Interface") + ": " + gc.nameDB.GetName ("BigCollider", "StatusEffect") + "\n";
        } else {
            charText.text += gc.nameDB.GetName ("Speed", "Interface") + ": " + (agent.speedStatMod + 1) + "/4\n";
        }
        // CantAttack is checked before AttacksOneDamage. The same order is used for accuracy
        // below, so both lines always show the same trait.
        if (agent.statusEffects.hasTrait ("CantAttack")) {
            charText.text += gc.nameDB.GetName ("Strength", "Interface") + ": " + gc.nameDB.GetName ("CantAttack", "StatusEffect") + "\n";
        } else if (agent.statusEffects.hasTrait ("AttacksOneDamage")) {
            charText.text += gc.nameDB.GetName ("Strength", "Interface") + ": " + gc.nameDB.GetName ("AttacksOneDamage", "StatusEffect") + "\n";
        } else {
            charText.text += gc.nameDB.GetName ("Strength", "Interface") + ": " + (agent.strengthStatMod + 1) + "/4\n";
        }
        if (agent.statusEffects.hasTrait ("CantAttack")) {
            charText.text += gc.nameDB.GetName ("Accuracy", "Interface") + ": " + gc.nameDB.GetName ("CantAttack", "StatusEffect") + "\n";
        } else if (agent.statusEffects.hasTrait ("AttacksOneDamage")) {
            charText.text += gc.nameDB.GetName ("Accuracy", "Interface") + ": " + gc.nameDB.GetName ("AttacksOneDamage", "StatusEffect") + "\n";
        } else {
            charText.text += gc.nameDB.GetName ("Accuracy", "Interface") + ": " + (agent.accuracyStatMod + 1) + "/4\n";
        }

        //Show the title of each status effect, the status effect name, then the description, clearly outlining where one status effect ends and the next begins

        //This is the actual code for listing things out
        //Status Effects

        if (statusEffects.TraitList.Count != 0 || agent.inventory.equippedSpecialAbility != null) {

            // This whole section runs only when the enclosing check passes, meaning the agent has
            // at least one trait or an equipped special ability.
            if (statusEffects.StatusEffectList.Count != 0) {
                charText.text += "\n<color=yellow>- " + gc.nameDB.GetName ("StatusEffects", "Interface") + " - </color>\n";
                foreach (StatusEffect statusEffect in statusEffects.StatusEffectList) {
                    // Each entry has two lines: the name in cyan and the description in white.
                    // Both are looked up by the same key in different name categories.
                    charText.text += "<color=cyan>" + gc.nameDB.GetName (statusEffect.statusEffectName, "StatusEffect") + "</color>\n";
                    charText.text += "<color=white>" + gc.nameDB.GetName (statusEffect.statusEffectName, "Description") + "</color>\n";
                }
            }

            //Super Special Ability //Unlocked by Best Quests
            if (agent.oma.superSpecialAbility && agent.agentName != "Custom") {
                string bqcFileName = agent.agentName; //The file names are weird and I don't wanna change the names right now, so we have to do this
                // Three agent names are mapped to a different key. Any other name is used
                // unchanged, so the lookup key becomes "BQC_" plus that name.
                if (agent.agentName == "Cop2") {
                    bqcFileName = "Cop";
                } else if (agent.agentName == "Guard2") {
                    bqcFileName = "Guard";
                } else if (agent.agentName == "UpperCruster") {
                    bqcFileName = "Hobo";
                }
                charText.text += "\n<color=yellow>- " + gc.nameDB.GetName ("SuperSpecialAbilityAllcaps", "Interface") + " - </color>\n";
                charText.text += "<color=white>" + gc.nameDB.GetName ("BQC_" + bqcFileName, "Unlock") + "</color>\n";
            }

            //Special Ability
            if (agent.inventory.equippedSpecialAbility != null) {
                charText.text += "\n<color=yellow>- " + gc.nameDB.GetName ("SpecialAbility", "Interface") + " - </color>\n";
                // The equipped special ability is listed by its invItemName, using the Item and
                // Description categories.
                charText.text += "<color=cyan>" + gc.nameDB.GetName (agent.inventory.equippedSpecialAbility.invItemName, "Item") + "</color>\n";
                charText.text += "<color=white>" + gc.nameDB.GetName (agent.inventory.equippedSpecialAbility.invItemName, "Description") + "</color>\n";
            }

            //Remove the extra traits section if no trait has been added (false positives)
            bool addedAnyTraits = false;
            // This pre-scan prints the Extra Traits header only if at least one trait was added in
            // game and is not also listed above as a status effect.
            foreach (Trait trait in statusEffects.TraitList) {
                if (trait.addedInGame == true && !statusEffects.hasStatusEffect(trait.traitName)) {
                    addedAnyTraits = true;
                    break;
                }
            }
            //Extra Traits
            if (addedAnyTraits) {
                charText.text += "\n<color=yellow>- " + gc.nameDB.GetName ("ExtraTraits", "Interface") + " - </color>\n";
                // The same two filters as the pre-scan are applied to each trait: it must have
                // been added in game and must not also be an active status effect.
                foreach (Trait trait in statusEffects.TraitList) {
                    bool ignoreTrait = false;
                    if (trait.addedInGame == false) {
                        ignoreTrait = true;
                    } 
                    if (statusEffects.hasStatusEffect(trait.traitName)) {
                        ignoreTrait = true;
                    } 
                    if (!ignoreTrait) {
                        charText.text += "<color=cyan>" + gc.nameDB.GetName (trait.traitName, "StatusEffect") + "</color>\n";
                        charText.text += "<color=white>" + gc.nameDB.GetName (trait.traitName, "Description") + "</color>\n";
                    }
                }
            }

            // This flag becomes true if any trait has addedInGame false. It is only computed while
            // possessing or transforming.
            bool hasNonStartingTrait = false;
            if (agent.possessing || agent.transforming) {
                foreach (Trait trait in statusEffects.TraitList) {
                    if (trait.addedInGame == false) {
                        hasNonStartingTrait = true;
                    }
                }
            }
            // When the agent is neither possessing nor transforming, the Starting Traits header is
            // printed even if every trait is then filtered out.
            if ((!agent.possessing && !agent.transforming) || hasNonStartingTrait) {
                //Starting Traits
                charText.text += "\n<color=yellow>- " + gc.nameDB.GetName ("StartingTraits", "Interface") + " - </color>\n";
                foreach (Trait trait in statusEffects.TraitList) {
                    bool ignoreTrait = false;
                    if (trait.addedInGame == true) {
                        ignoreTrait = true;
                        addedAnyTraits = true;
                    } 
                    // Traits that are also active status effects are skipped here, because the
                    // status effect section already lists them.
                    if (statusEffects.hasStatusEffect(trait.traitName)) {
                        ignoreTrait = true;
                    } 
                    if (!ignoreTrait) {
                        charText.text += "<color=cyan>" + gc.nameDB.GetName (trait.traitName, "StatusEffect") + "</color>\n";
                        charText.text += "<color=white>" + gc.nameDB.GetName (trait.traitName, "Description") + "</color>\n";
                    }
                }
            }
        }   
    }

    /// <summary>
    /// Only the vertical wheel delta is used.
    /// </summary>
    public void OnScroll (PointerEventData eventData) {
        Vector2 delta = eventData.scrollDelta;
        DoScroll (delta.y);
    }

    /// <summary>
    /// Moves the text by -delta × ScrollSpeed. For example, y 450 with delta 1 becomes 350, which
    /// the clamp raises to a MinScroll of 395; delta -1 from 395 gives 495, which stays unless it
    /// is above MaxScroll.
    /// </summary>
    public void DoScroll(float scrollDelta) {
        // Recomputed on every call because UpdateStats changes the text height, e.g. text 900 tall
        // in a 430 tall bar gives MinScroll + 470.
        MaxScroll = Mathf.Max (MinScroll, MinScroll + ContentRef.rect.height - TransRef.rect.height); //Update the max scroll

        // When the scrollbar value is already 0, a negative delta, which would raise y, is ignored
        // before any movement.
        if (scrollBar.value <= 0f && scrollDelta < 0f)
            return;

        ContentRef.anchoredPosition += new Vector2 (0, -scrollDelta *ScrollSpeed);

        // Clamping also resets x to 0.
        if (ContentRef.anchoredPosition.y < MinScroll) {
            ContentRef.anchoredPosition = new Vector2 (0, MinScroll);
        } else if (ContentRef.anchoredPosition.y > MaxScroll) {
            ContentRef.anchoredPosition = new Vector2 (0, MaxScroll);
        }
    }

    public void ResetScrollBar() {
        // Sets the bar to 1, the opposite end from the value 0 that DoScroll tests.
        scrollBar.value = 1;
    }

    void Update () {
        // Refreshes on frames whose count is a multiple of 30, which is twice a second at 60 fps,
        // and only while the canvas is enabled.
        if (Time.frameCount % 30 == 0 && canvas.enabled) {
            UpdateStats ();
        }
    }
}
