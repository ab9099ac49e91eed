/*
 * Drives one quest panel on the quest sheet. Start looks up the panel's child widgets by name and
 * registers its six quest item slots with the shared slot list. It also builds two agent portraits
 * and then resets them. UpdateQuest picks the quest to show: the other agent's giver or ender
 * quest when the sheet shows another agent and this slot has no quest of its own, otherwise
 * myQuest. It then fills in the instructions, target slots, portraits (through SetupSlotAgent),
 * reward, status and action button. PushedButton accepts, completes or removes that quest
 * depending on its status. Start must run before RealStartB, UpdateQuest or HideSlotAgent, because
 * they all use the references it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

/// <summary>
/// Sits on a direct child of the QuestSheet object. Sibling panels are compared through
/// questSheet.questSlot, where the quests of indices 0 to 3 get red, blue, purple and yellow
/// styling.
/// </summary>
public class QuestSlot : MonoBehaviour
{
    /// <summary>
    /// Copied from the static GameController.gameController in Start. The other game-wide
    /// references (gr, quests, agent) are read through it, so it is assigned before them.
    /// </summary>
    private GameController gc;
    public GameResources gr;
    public GameObject go;
    public InvInterface invInterface;
    /// <summary>
    /// On each UpdateQuest that has a quest, every button in this list is hidden while the sheet
    /// shows another agent and shown otherwise.
    /// </summary>
    public List<ChooseQuestButton> chooseQuestButtonList = new List<ChooseQuestButton>();
    public Agent agent;
    /// <summary>
    /// The quest currently displayed and acted on by PushedButton. Start and RealStartB reset it to
    /// null, and UpdateQuest reassigns it.
    /// </summary>
    public Quest quest;
	public Quests quests;
    public Image questBackground;
    public Image questColorIndicator;
    public Transform questColorIndicatorTr;
    public CanvasGroup canvasGroup;
    public Image panelEdges;
    public Text questTitle;
    public Text questDescription;
    public Text questInstruction1;
    public Text questInstruction2;
    public Text questInstruction3;
    public Image questImage1;
    public Image questImage2;
    public Image questImage3;
    /// <summary>
    /// Looked up from the "FakeSlot" child in Start. It is not put into invSlots or AllSlots like
    /// the six quest item slots.
    /// </summary>
    public InvSlot fakeSlot;
    public InvSlot questInstructionItem1;
    public GameObject questInstructionItem1Go;
    public InvSlot questInstructionItem2;
    public GameObject questInstructionItem2Go;
    public Text questStartingItems;
    public InvSlot questStartingItem1;
    public GameObject questStartingItem1Go;
    public InvSlot questStartingItem2;
    public GameObject questStartingItem2Go;
    public Text questRewards;
    public InvSlot questReward1;
    public GameObject questReward1Go;
    public InvSlot questReward2;
    public GameObject questReward2Go;
    /// <summary>
    /// Two portrait objects built from invInterface.slotAgent. Index 0 sits under questImage1 and
    /// pairs with questInstructionItem1; index 1 sits under questImage2 and pairs with
    /// questInstructionItem2.
    /// </summary>
    public GameObject[] slotAgent;
    /// <summary>
    /// When setSlotAgent[n] is true, portrait n is already built and SetupSlotAgent skips it. Only
    /// HideSlotAgent sets these flags back to false.
    /// </summary>
    public bool[] setSlotAgent;
    public Text questStatus;
    public Text buttonText;
    public Button questActionButton;
    public List<VectorLine> questLines = new List<VectorLine>();
    public Image questActionButtonImage;
    public GameObject questActionButtonGo;
    public GameObject questActionButtonReplacementTextGo;
    public Text questActionButtonReplacementText;
    public Text instructionText;
    public Text optionalText;
    public List<InvSlot> invSlots = new List<InvSlot>();
    public List<GameObject> questLineObjects = new List<GameObject>();
    /// <summary>
    /// The player's own quest for this panel. When it is non-null, UpdateQuest shows it instead of
    /// any quest held by the other agent.
    /// </summary>
    public Quest myQuest;
    public QuestSheet questSheet;
    public Material lineMaterial;
    public Texture lineTexture;
    /// <summary>
    /// Set to "Red", "Blue", "Magenta" or "Yellow" the first time UpdateQuest gives the color
    /// indicator a sprite, and left unchanged after that.
    /// </summary>
    public string slotColor;
    /// <summary>
    /// Panel tints assigned in Start. Each has alpha 180 out of 255, so the panel stays partly
    /// see-through.
    /// </summary>
    public Color32 blueBackground;
    public Color32 purpleBackground;
    public Color32 redBackground;
    public Color32 yellowBackground;
    public Color32 orangeBackground;

    void Start()
    {
        // gc has to be set first, because gr, quests and agent below are all read from it.
        gc = GameController.gameController;
		gr = gc.gameResources;
        go = this.gameObject;
        quests = gc.scriptObject.GetComponent<Quests>();
        // Takes the sheet from the direct parent. If this panel is not a direct child of a
        // QuestSheet, questSheet is null and the LineObjectNest lookup a few steps later throws.
        questSheet = gameObject.transform.parent.GetComponent<QuestSheet>();
        // If no object carries the "Inventory" tag, FindGameObjectWithTag returns null and the
        // GetComponent call throws.
        invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();
        agent = gc.playerAgent;
        quest = null;
        myQuest = null;
        questBackground = this.transform.Find("QuestBackground").GetComponent<Image>();
        questColorIndicator = this.transform.Find("QuestColorIndicator").GetComponent<Image>();
        questColorIndicatorTr = questColorIndicator.transform;
        // Moves the color indicator out of the panel into the sheet's LineObjectNest. After this,
        // transform.Find("QuestColorIndicator") on the panel can no longer reach it, so the cached
        // questColorIndicator field is the only handle to it.
        questColorIndicatorTr.SetParent(questSheet.transform.Find("LineObjectNest"));
        canvasGroup = this.GetComponent<CanvasGroup>();
        questTitle = this.transform.Find("QuestTitle").GetComponent<Text>();
        questDescription = this.transform.Find("QuestDescription").GetComponent<Text>();
        fakeSlot = transform.Find("FakeSlot").GetComponent<InvSlot>();
        panelEdges = this.transform.Find("PanelEdges").GetComponent<Image>();
        questInstruction1 = this.transform.Find("QuestInstruction1").GetComponent<Text>();
        questInstruction2 = this.transform.Find("QuestInstruction2").GetComponent<Text>();
        questInstruction3 = this.transform.Find("QuestInstruction3").GetComponent<Text>();
        questImage1 = transform.Find("QuestImage1").GetComponent<Image>();
        questImage2 = transform.Find("QuestImage2").GetComponent<Image>();
        questImage3 = transform.Find("QuestImage3").GetComponent<Image>();

        // Each of the six quest item slots is set up the same way: found by child name, added to
        // the local invSlots list and to mainGUI.AllSlots, and marked as a "QuestItem" slot
        // through both the string and the bool flag.
        questInstructionItem1 = transform.Find("QuestInstructionItem1").GetComponent<InvSlot>();
        invSlots.Add(questInstructionItem1);
		gc.mainGUI.AllSlots.Add(questInstructionItem1);
        // The GameObject is cached apart from the InvSlot. UpdateQuest shows and hides whole slots
        // with SetActive, while the InvSlot reference carries the item, object and agent data.
        questInstructionItem1Go = this.transform.Find("QuestInstructionItem1").gameObject;
        questInstructionItem1.slotType = "QuestItem";
        questInstructionItem1.slotTypeQuestItem = true;
        questInstructionItem2 = this.transform.Find("QuestInstructionItem2").GetComponent<InvSlot>();
        invSlots.Add(questInstructionItem2);
		gc.mainGUI.AllSlots.Add(questInstructionItem2);
        questInstructionItem2Go = this.transform.Find("QuestInstructionItem2").gameObject;
        questInstructionItem2.slotType = "QuestItem";
        questInstructionItem2.slotTypeQuestItem = true;

        optionalText = this.transform.Find("OptionalText").GetComponent<Text>();
        questStartingItems = this.transform.Find("QuestStartingItems").GetComponent<Text>();
        questStartingItem1 = transform.Find("QuestStartingItem1").GetComponent<InvSlot>();
        invSlots.Add(questStartingItem1);
		gc.mainGUI.AllSlots.Add(questStartingItem1);
        questStartingItem1Go = this.transform.Find("QuestStartingItem1").gameObject;
        questStartingItem1.slotType = "QuestItem";
        questStartingItem1.slotTypeQuestItem = true;
        questStartingItem2 = transform.Find("QuestStartingItem2").GetComponent<InvSlot>();
        invSlots.Add(questStartingItem2);
		gc.mainGUI.AllSlots.Add(questStartingItem2);
        questStartingItem2Go = this.transform.Find("QuestStartingItem2").gameObject;
        questStartingItem2.slotType = "QuestItem";
        questStartingItem2.slotTypeQuestItem = true;

        questRewards = this.transform.Find("QuestRewards").GetComponent<Text>();
        questReward1 = this.transform.Find("QuestReward1").GetComponent<InvSlot>();
        invSlots.Add(questReward1);
		gc.mainGUI.AllSlots.Add(questReward1);
        questReward1Go = this.transform.Find("QuestReward1").gameObject;
        questReward1.slotType = "QuestItem";
        questReward1.slotTypeQuestItem = true;
        questReward2 = this.transform.Find("QuestReward2").GetComponent<InvSlot>();
        invSlots.Add(questReward2);
		gc.mainGUI.AllSlots.Add(questReward2);
        questReward2Go = this.transform.Find("QuestReward2").gameObject;
        questReward2.slotType = "QuestItem";
        questReward2.slotTypeQuestItem = true;

        questStatus = this.transform.Find("QuestStatus").GetComponent<Text>();
        // Takes the label as the first child of QuestActionButton, so the button's child order
        // must keep the Text component first.
        buttonText = this.transform.Find("QuestActionButton").transform.GetChild(0).GetComponent<Text>();
        questActionButton = this.transform.Find("QuestActionButton").GetComponent<Button>();
        questActionButtonGo = this.transform.Find("QuestActionButton").gameObject;
        questActionButtonImage = questActionButtonGo.transform.Find("ButtonImage").GetComponent<Image>();
        questActionButtonReplacementTextGo = this.transform.Find("QuestActionButtonReplacementText").gameObject;
        questActionButtonReplacementText = questActionButtonReplacementTextGo.GetComponent<Text>();
        // Starts hidden. UpdateQuest shows it in place of the action button only when a completed
        // retrieve-type quest is missing its item.
        questActionButtonReplacementTextGo.SetActive(false);

        // Dark tints with low color values (36 of 255) and alpha 180. The exact values are what
        // UpdateQuest applies to questBackground.
        blueBackground = new Color32(0, 36, 36, 180);
        purpleBackground = new Color32(36, 0, 36, 180);
        redBackground = new Color32(36, 0, 0, 180);
        yellowBackground = new Color32(36, 36, 0, 180);
        orangeBackground = new Color32(36, 36, 0, 180);
        
        // Both arrays have length two. Any index other than 0 or 1 passed to SetupSlotAgent throws
        // IndexOutOfRangeException.
        slotAgent = new GameObject[2];
        setSlotAgent = new bool[2];

        //Set headers
        questRewards.text = gc.nameDB.GetName("Reward", "Interface");
        // Only the panel object named "QuestSlot4" keeps its optional header text. On every other
        // panel the text object is deactivated here.
        if (this.name == "QuestSlot4")
        {
            optionalText.text = gc.nameDB.GetName("Optional", "Interface");
        }
        else
        {
            optionalText.gameObject.SetActive(false);
        }

        //Set agent portraits
        slotAgent[0] = Instantiate(invInterface.slotAgent, questImage1.transform);
        slotAgent[0].transform.position = questImage1.transform.position;
        slotAgent[0].transform.localScale = new Vector3 (1, 1, 1);
        slotAgent[0].gameObject.SetActive(true);

        // The second portrait gets the same placement under questImage2.
        slotAgent[1] = Instantiate(invInterface.slotAgent, questImage2.transform);
        slotAgent[1].transform.position = questImage2.transform.position;
        slotAgent[1].transform.localScale = new Vector3(1, 1, 1);
        slotAgent[1].gameObject.SetActive(true);

        //Return the slot agents to the default IDLE state
        HideSlotAgent();
    }

    /// <summary>
    /// Resets the per-game state without searching the children again, so Start must have run
    /// first. The rewards header is rewritten because a MayorQuest display replaces it with the
    /// speech label, and UpdateQuest itself never sets it back.
    /// </summary>
    public void RealStartB()
    {
        agent = gc.playerAgent;
        quest = null;
        myQuest = null;
        HideSlotAgent();
        questRewards.text = gc.nameDB.GetName("Reward", "Interface");
    }

    /// <summary>
    /// Rebuilds the whole panel from questSheet.otherAgent, myQuest and the quest's type and
    /// status. It is called repeatedly and changes many widgets in place, so anything a branch does
    /// not touch (for example a sprite left on questImage1 by an earlier quest) stays as the last
    /// call left it.
    /// </summary>
    public void UpdateQuest()
    {
        // First alpha pass: own quests are dimmed to 0.25 while the sheet shows another agent.
        // quest still holds the value from the previous call here, because it is only reassigned
        // further down.
        if (questSheet.otherAgent != null && myQuest != null)
        {
            canvasGroup.alpha = 0.25f;
        }
        else
        {
            canvasGroup.alpha = 1;
        }

        // Slot 3's quest is kept fully opaque in this pass, again judged with the quest from the
        // previous call.
        if (quest != null && quest == questSheet.questSlot[3].quest)
        {
            canvasGroup.alpha = 1;
        }

        bool hasQuest;

        // Viewing another agent with no own quest: its giver quest wins over its ender quest. If
        // both are null, quest keeps whatever it held before, and hasQuest is still set to true.
        if (questSheet.otherAgent != null && myQuest == null)
        {
            if (questSheet.otherAgent.questGiverQuest != null)
            {
                quest = questSheet.otherAgent.questGiverQuest;
            }
            else if (questSheet.otherAgent.questEnderQuest != null)
            {
                quest = questSheet.otherAgent.questEnderQuest;
            }
            
            hasQuest = true;
        }
        else if (myQuest != null)
        {
            quest = myQuest;
			
			hasQuest = true;
        }
        else
        {
            hasQuest = false;
        }

        // Final alpha decision, made with the freshly chosen quest. It overrides the passes above.
        // Example: the sheet shows another agent and quest is slot 1's Accepted quest, so alpha
        // ends at 0.25. Slot 3's quest with status Accepted ends at 1.
        if (quest != null)
        {
            if (quest.questStatus == "Done" || quest.questStatus == "Failed" || (quest != questSheet.questSlot[3].quest && questSheet.otherAgent != null))
            {
                canvasGroup.alpha = 0.25f;
            }
            else
            {
                canvasGroup.alpha = 1;
            }
        }

        // Runs only while the indicator has no sprite and loading is complete, so each panel's
        // color is fixed once. The quest is matched by reference against the sheet's four panels,
        // and each match selects its own minimapImages entry, edge color and background tint.
        if (questColorIndicator.sprite == null && gc.loadComplete && quest != null)
        {
            if (quest == questSheet.questSlot[0].quest) //Red
            {
                questColorIndicator.sprite = gr.minimapImages[6];
                slotColor = "Red";
                panelEdges.color = Color.red;
                questBackground.color = redBackground;
            }
            else if (quest == questSheet.questSlot[1].quest) //Blue
            {
                questColorIndicator.sprite = gr.minimapImages[8];
                slotColor = "Blue";
                panelEdges.color = Color.cyan;
                questBackground.color = blueBackground;
            }
            else if (quest == questSheet.questSlot[2].quest) //Purple
            {
                questColorIndicator.sprite = gr.minimapImages[9];
                slotColor = "Magenta";
                panelEdges.color = Color.magenta;
                questBackground.color = purpleBackground;
            }
            else if (quest == questSheet.questSlot[3].quest) //Yellow
            {
                questColorIndicator.sprite = gr.minimapImages[7];
                // For the yellow panel the indicator's local x is mirrored once (for example 40
                // becomes -40). Because the sprite is now set, later calls skip this block and the
                // flip does not repeat.
                questColorIndicator.transform.localPosition = new Vector3(-questColorIndicator.transform.localPosition.x, questColorIndicator.transform.localPosition.y, questColorIndicator.transform.localPosition.z);
                slotColor = "Yellow";
                panelEdges.color = Color.yellow;
                questBackground.color = yellowBackground;
            }
        }

        // Quest present: all panel frames are turned on, then the instruction layout is chosen by
        // quest type.
        if (hasQuest)
        {
            questBackground.enabled = true;
            panelEdges.enabled = true;
            questColorIndicator.enabled = true;
            questTitle.text = "DESCRIPTION:\n";

            // Restores the optional header when slot 3's quest is shown. The no-quest branch
            // clears this text.
            if (quest == questSheet.questSlot[3].quest)
            {
                optionalText.text = gc.nameDB.GetName("Optional", "Interface");
            }

            // Each case sets the instruction labels, picks which of the three instruction texts
            // and three images are enabled, and shows or hides the two instruction slot objects.
            // SetupSlotAgent(0) binds questTarget1 as a portrait in the first slot.
            // SetupSlotAgent(1) binds a type-dependent agent in the second slot. A type not listed
            // here leaves these widgets as the last call set them.
            switch (quest.questType)
            {
                // Agent target: its portrait goes in the first slot and the second slot is hidden.
                // FreeSlave, Rescue and RoughUp below use the same layout with their own labels.
                case "Kill":
                    questInstruction1.text = gc.nameDB.GetName("Kill", "Interface") + ":";
                    questInstructionItem1.item = null;
                    SetupSlotAgent(0);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Text-only instruction with no colon. Both target slots are hidden.
                case "KillAll":
                    questInstruction1.text = gc.nameDB.GetName("KillAll", "Interface");
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(false);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // The item goes in the first slot and the object it comes from goes in the second,
                // with that object's sprite on questImage2. The (ObjectReal) cast throws
                // InvalidCastException if questTarget1 holds another type; a null passes through.
                case "Retrieve":
                    questInstruction1.text = gc.nameDB.GetName("Retrieve", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("From", "Interface") + ":";
                    questInstructionItem1.item = quest.targetItem;
                    questImage2.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem2.slotObjectType = "Object";
                    questInstructionItem2.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = true;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;

                // The item goes in the first slot. SetupSlotAgent(1) shows quest.questEnder, the
                // recipient, in the second.
                case "Deliver":
                    questInstruction1.text = gc.nameDB.GetName("Deliver", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("To", "Interface") + ":";
                    questInstructionItem1.item = quest.targetItem;
                    SetupSlotAgent(1);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Uses the Retrieve labels, but the second slot is a portrait. SetupSlotAgent has
                // an explicit case here that shows questTarget1 rather than the default
                // questTarget2.
                case "KillAndRetrieve":
                    questInstruction1.text = gc.nameDB.GetName("Retrieve", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("From", "Interface") + ":";
                    questInstructionItem1.item = quest.targetItem;
                    questInstructionItem1.slotObjectType = "Item";
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    SetupSlotAgent(1);
                    questInstructionItem2.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;

                // The second instruction is a plain "don't kill" label. The second slot is hidden,
                // so only the item is shown.
                case "RetrieveDontKill":
                    questInstruction1.text = gc.nameDB.GetName("Retrieve", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("DontKill", "Interface");
                    questInstructionItem1.item = quest.targetItem;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // The object target is bound to the first slot and its sprite is put on
                // questImage1. The same cast rule as Retrieve applies to questTarget1.
                case "Destroy":
                    questInstruction1.text = gc.nameDB.GetName("Destroy", "Interface") + ":";
                    questImage1.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem1.slotObjectType = "Object";
                    questInstructionItem2.slotObject = null;
                    questInstructionItem1.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = true;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    break;

                // Same layout as Destroy; only the label differs.
                case "DestroyAll":
                    questInstruction1.text = gc.nameDB.GetName("DestroyAll", "Interface") + ":";
                    questImage1.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem1.slotObjectType = "Object";
                    questInstructionItem2.slotObject = null;
                    questInstructionItem1.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = true;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    break;

                // The object to destroy goes in the first slot and the item to bring back in the
                // second. Both slots stay visible.
                case "DestroyAndRetrieve":
                    questInstruction1.text = gc.nameDB.GetName("Destroy", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("Retrieve", "Interface") + ":";
                    questImage1.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem1.slotObjectType = "Object";
                    questInstructionItem2.slotObject = null;
                    questInstructionItem1.item = null;
                    questInstructionItem2.item = quest.targetItem;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = true;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;

                // Same object-target layout as Destroy, with the use label. UseAll below differs
                // only in its label.
                case "UseObject":
                    questInstruction1.text = gc.nameDB.GetName("UseObject", "Interface") + ":";
                    questImage1.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem1.slotObjectType = "Object";
                    questInstructionItem2.slotObject = null;
                    questInstructionItem1.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = true;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    break;

                case "UseAll":
                    questInstruction1.text = gc.nameDB.GetName("UseAll", "Interface") + ":";
                    questImage1.sprite = quest.targetObjectSprite;
                    questInstructionItem1.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem1.slotObjectType = "Object";
                    questInstructionItem2.slotObject = null;
                    questInstructionItem1.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = true;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    break;

                // Agent-target layout identical to Kill, labeled for freeing a slave.
                case "FreeSlave":
                    questInstruction1.text = gc.nameDB.GetName("FreeSlave", "Interface") + ":";
                    questInstructionItem1.item = null;
                    SetupSlotAgent(0);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Agent-target layout identical to Kill, labeled for a rescue.
                case "Rescue":
                    questInstruction1.text = gc.nameDB.GetName("Rescue", "Interface") + ":";
                    questInstructionItem1.item = null;
                    SetupSlotAgent(0);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // The only case with two portraits: questTarget1 in the first slot and, through
                // the Escort branch of SetupSlotAgent, questEnder in the second.
                case "Escort":
                    questInstruction1.text = gc.nameDB.GetName("Escort", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("To", "Interface") + ":";
                    questInstructionItem1.item = null;
                    questInstructionItem2.item = null;
                    SetupSlotAgent(0);
                    SetupSlotAgent(1);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Agent-target layout identical to Kill, labeled for roughing up.
                case "RoughUp":
                    questInstruction1.text = gc.nameDB.GetName("RoughUp", "Interface") + ":";
                    questInstructionItem1.item = null;
                    SetupSlotAgent(0);
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // The second line joins the "With" label, three line breaks, and the effect name
                // looked up under questTargetName1 plus "_B" in the "StatusEffect" category. The
                // line breaks push the name below the label. The item the player is handed
                // (startingItem1) fills the second slot.
                case "GiveStatusEffect":
                    questInstruction1.text = gc.nameDB.GetName("GiveStatusEffect", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("With", "Interface") + ": \n\n\n" + gc.nameDB.GetName(quest.questTargetName1 + "_B", "StatusEffect");
                    questInstructionItem1.item = null;
                    SetupSlotAgent(0);
                    questInstructionItem2.item = quest.startingItem1;
                    questInstructionItem2.slotObjectType = "Item";
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;

                // The item the player starts with goes in the first slot, and the object to plant
                // it in goes in the second, with that object's sprite on questImage2.
                case "PlantItem":
                    questInstruction1.text = gc.nameDB.GetName("PlantItem", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("In", "Interface") + ":";
                    questInstructionItem1.item = quest.startingItem1;
                    questInstructionItem1.slotObjectType = "Item";
                    questInstructionItem1.slotObject = null;
                    questImage2.sprite = quest.targetObjectSprite;
                    questInstructionItem2.slotObject = (ObjectReal)quest.questTarget1;
                    questInstructionItem2.slotObjectType = "Object";
                    questInstructionItem2.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = true;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;

                // Text-only instruction like KillAll. Both target slots are hidden.
                case "PrisonBreak":
                    questInstruction1.text = gc.nameDB.GetName("PrisonBreak", "Interface");
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(false);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Shows targetItem in the first slot and hides the second.
                case "FindBombs":
                    questInstruction1.text = gc.nameDB.GetName("FindBombs", "Interface") + ":";
                    questInstructionItem1.item = quest.targetItem;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = false;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = false;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(false);
                    }
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    break;

                // Retrieve-style layout with a portrait of questTarget1. It also replaces the
                // rewards header with the speech label and shows the "Podium" object sprite on
                // questImage3. objectDic throws KeyNotFoundException if "Podium" is absent.
                case "MayorQuest":
                    questInstruction1.text = gc.nameDB.GetName("Retrieve", "Interface") + ":";
                    questInstruction2.text = gc.nameDB.GetName("From", "Interface") + ":";
                    questRewards.text = gc.nameDB.GetName("GiveSpeech", "Interface") + ":";
                    questInstructionItem1.item = quest.targetItem;
                    questInstructionItem1.slotObjectType = "Item";
                    questInstructionItem1.slotObject = null;
                    questInstructionItem2.slotObject = null;
                    SetupSlotAgent(1);
                    questImage3.sprite = gr.objectDic["Podium"];
                    questInstructionItem2.item = null;
                    questInstruction1.enabled = true;
                    questInstruction2.enabled = true;
                    questInstruction3.enabled = false;
                    questImage1.enabled = false;
                    questImage2.enabled = false;
                    questImage3.enabled = true;
                    if (!questInstructionItem1Go.activeSelf)
                    {
                        questInstructionItem1Go.SetActive(true);
                    }
                    if (!questInstructionItem2Go.activeSelf)
                    {
                        questInstructionItem2Go.SetActive(true);
                    }
                    break;
            }

            // SetNativeSize sizes the image to its sprite. A result exactly 128 wide is shrunk to
            // 64 by 64; any other size is kept. Example: a 128 by 128 sprite shows at 64 by 64,
            // while a 64 by 32 sprite stays at 64 by 32. With no sprite, gr.gui[0] is assigned
            // instead.
            if (questImage1.sprite != null)
            {
                questImage1.SetNativeSize();
                if (questImage1.rectTransform.sizeDelta.x == 128)
                {
                    questImage1.rectTransform.sizeDelta = new Vector2(64, 64);
                }
            }
            else
            {
                questImage1.sprite = gr.gui[0];
            }
            // Same sizing rule for the second image.
            if (questImage2.sprite != null)
            {
                questImage2.SetNativeSize();
                if (questImage2.rectTransform.sizeDelta.x == 128)
                {
                    questImage2.rectTransform.sizeDelta = new Vector2(64, 64);
                }
            }
            else
            {
                questImage2.sprite = gr.gui[0];
            }
            if (questImage3 == null)
            {
                questImage3.sprite = gr.gui[0];
            }

            // MayorQuest shows no reward item. Its reward line is the speech label set in the
            // switch.
            if (quest.questType == "MayorQuest")
            {
                questReward1.item = null;
            }
            else
            {
                // Copies the quest's first reward into the reward slot. The header and the slot
                // are then shown or hidden together.
                questReward1.item = quest.reward1;
                if (questReward1 != null)
                {
                    questRewards.enabled = true;
                    if (!questReward1Go.activeSelf)
                    {
                        questReward1Go.SetActive(true);
                    }
                }
                else
                {
                    questRewards.enabled = false;
                    if (questReward1Go.activeSelf)
                    {
                        questReward1Go.SetActive(false);
                    }
                }
            }
            
            // Turns the status text, action button and plain label back to their default state
            // before the status branches below hide parts of them again.
            questStatus.enabled = true;
            questActionButton.enabled = true;
            if (!questActionButtonGo.activeSelf)
            {
                questActionButtonGo.SetActive(true);
            }
            if (questActionButtonReplacementTextGo.activeSelf)
            {
                questActionButtonReplacementTextGo.SetActive(false);
            }
            // Keyboard players see no button icon; the "(E)" suffix added at the end stands in for
            // it. Any other controller shows playerControl.buttonA. If openedByPlayer is null, the
            // icon is left as it was.
            if (questSheet.openedByPlayer != null)
            {
                if (questSheet.openedByPlayer.controllerType == "Keyboard")
                {
                    if (questActionButtonImage.gameObject.activeSelf)
                    {
                        questActionButtonImage.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!questActionButtonImage.gameObject.activeSelf)
                    {
                        questActionButtonImage.gameObject.SetActive(true);
                    }
                    questActionButtonImage.sprite = gc.playerControl.buttonA;
                }
            }

            foreach (ChooseQuestButton questButton in chooseQuestButtonList)
            {
                if (questSheet.otherAgent != null)
                {
                    if (questButton.go.activeSelf)
                    {
                        questButton.go.SetActive(false);
                    }
                }
                else
                {
                    if (!questButton.go.activeSelf)
                    {
                        questButton.go.SetActive(true);
                    }
                }
            }

            // NotAccepted: the button offers acceptance. Slot 3's quest shows an empty status
            // instead of the not-accepted text.
            if (quest.questStatus == "NotAccepted")
            {
                if (quest == questSheet.questSlot[3].quest)
                {
                    questStatus.text = "";
                }
                else
                {
                    questStatus.text = gc.nameDB.GetName("QuestNotAccepted", "Interface");
                }
                
                buttonText.text = gc.nameDB.GetName("QuestButtonAccept", "Interface");
            }
            else if (quest.questStatus == "Accepted")
            {
                // Accepted: the status text depends on quest.discovered. The action button is
                // hidden because there is nothing to press yet.
                if (!quest.discovered)
                {
                    questStatus.text = gc.nameDB.GetName("QuestUndiscovered", "Interface");
                }
                else
                {
                    questStatus.text = gc.nameDB.GetName("QuestAccepted", "Interface");
                }

                if (questActionButtonGo.activeSelf)
                {
                    questActionButtonGo.SetActive(false);
                }
            }
            else if (quest.questStatus == "Done")
            {
                // Done shows a lime status and no button.
                questStatus.text = "<color=lime>" + gc.nameDB.GetName("QuestDone", "Interface") + "</color>";

                if (questActionButtonGo.activeSelf)
                {
                    questActionButtonGo.SetActive(false);
                }
            }
            else if (quest.questStatus == "Completed")
            {
                // Completed: while another agent is shown, slot 3's quest gets an empty status and
                // other quests show the lime completed text.
                if (quest == questSheet.questSlot[3].quest && questSheet.otherAgent != null)
                {
                    questStatus.text = "";
                }
                else
                {
                    questStatus.text = "<color=lime>" + gc.nameDB.GetName("QuestCompleted", "Interface") + "</color>";
                }
                
                if (questSheet.otherAgent != null)
                {
                    // Retrieve-type quests can only be handed in if the opening player's inventory
                    // holds an item with targetItem's invItemName. Example: a Completed Retrieve
                    // quest, the sheet open on the quest giver, item not carried. The button is
                    // hidden and the red "don't have item" text takes its place.
                    if ((quest.questType == "Retrieve" || quest.questType == "DestroyAndRetrieve" || quest.questType == "KillAndRetrieve" || quest.questType == "RetrieveDontKill" || quest.questType == "MayorQuest") &&
                        !questSheet.openedByPlayer.inventory.HasItem(quest.targetItem.invItemName))
                    {
                        if (questActionButtonGo.activeSelf)
                        {
                            questActionButtonGo.SetActive(false);
                        }
                        if (!questActionButtonReplacementTextGo.activeSelf)
                        {
                            questActionButtonReplacementTextGo.SetActive(true);
                        }
                        questActionButtonReplacementText.text = "<color=red>" + gc.nameDB.GetName("QuestDontHaveItem", "Interface") + "</color>";
                    }
                    else
                    {
                        buttonText.text = gc.nameDB.GetName("QuestButtonComplete", "Interface");
                    }
                }
                else
                {
                    // Completed but with no other agent on the sheet: there is nobody to hand in
                    // to, so the button is hidden.
                    if (questActionButtonGo.activeSelf)
                    {
                        questActionButtonGo.SetActive(false);
                    }
                }
            }
            else if (quest.questStatus == "Failed")
            {
                // Failed shows red status text. The button is hidden, although its label is set to
                // the cancel text.
                questStatus.text = "<color=red>" + gc.nameDB.GetName("QuestFailed", "Interface") + "</color>";
                buttonText.text = gc.nameDB.GetName("QuestButtonCancel", "Interface");
                if (questActionButtonGo.activeSelf)
                {
                    questActionButtonGo.SetActive(false);
                }
            }

            // Keyboard users get a yellow "(E)" after the button label, appended on each call
            // where the check passes.
            if (questSheet.openedByPlayer != null && questSheet.openedByPlayer.controllerType == "Keyboard")
            {
                buttonText.text = buttonText.text + " <color=yellow>(E)</color>";
            }
        }
        else
        {
            // No quest to show: every widget is hidden, the title shows the "NoQuests" text, and
            // the portraits and slot bindings are reset through HideSlotAgent.
            questTitle.text = gc.nameDB.GetName("NoQuests", "Interface");
            optionalText.text = "";
            questBackground.enabled = false;
            panelEdges.enabled = false;
            questColorIndicator.enabled = false;
            questInstruction1.enabled = false;
            questInstruction2.enabled = false;
            questInstruction3.enabled = false;
            questImage1.enabled = false;
            questImage2.enabled = false;
            questImage3.enabled = false;
            if (questInstructionItem1Go.activeSelf)
            {
                questInstructionItem1Go.SetActive(false);
            }
            if (questInstructionItem2Go.activeSelf)
            {
                questInstructionItem2Go.SetActive(false);
            }
            questStartingItems.enabled = false;
            if (questStartingItem1Go.activeSelf)
            {
                questStartingItem1Go.SetActive(false);
            }
            if (questStartingItem2Go.activeSelf)
            {
                questStartingItem2Go.SetActive(false);
            }
            questRewards.enabled = false;
            if (questReward1Go.activeSelf)
            {
                questReward1Go.SetActive(false);
            }
            if (questReward2Go.activeSelf)
            {
                questReward2Go.SetActive(false);
            }
            questStatus.enabled = false;
            if (questActionButtonGo.activeSelf)
            {
                questActionButtonGo.SetActive(false);
            }

            HideSlotAgent();
        }
    }

    /// <summary>
    /// Builds portrait n from the target agent's body, hair, facial hair, clothing colors and
    /// headgear. Because of the setSlotAgent guard, repeated UpdateQuest calls build each portrait
    /// only once until HideSlotAgent clears it. quest must be non-null, since it is read without a
    /// check.
    /// </summary>
    public void SetupSlotAgent(int n)
    {
        if (setSlotAgent[n] == false)
        {
            Agent target = null;
            // Slot 0 always shows questTarget1. The (Agent) cast throws if questTarget1 is another
            // non-null type.
            if (n == 0)
            {
                questInstructionItem1.slotAgent = (Agent)quest.questTarget1;
                questInstructionItem1.slotObjectType = "Agent";
                target = (Agent)quest.questTarget1;
            }
            else if (n == 1)
            {
                // Slot 1 chooses by quest type: questEnder for Deliver and Escort; questTarget1
                // for GiveStatusEffect, KillAndRetrieve and MayorQuest; questTarget2 for any other
                // type.
                switch (quest.questType)
                {
                    case "Deliver":
                        target = quest.questEnder;
                        questInstructionItem2.slotAgent = quest.questEnder;
                        questInstructionItem2.slotObjectType = "Agent";
                        break;
                    case "Escort":
                        questInstructionItem2.slotAgent = quest.questEnder;
                        questInstructionItem2.slotObjectType = "Agent";
                        target = quest.questEnder;
                        break;
                    case "GiveStatusEffect":
                        questInstructionItem2.slotAgent = (Agent)quest.questTarget1;
                        questInstructionItem2.slotObjectType = "Agent";
                        target = (Agent)quest.questTarget1;
                        break;
                    case "KillAndRetrieve":
                        questInstructionItem2.slotAgent = (Agent)quest.questTarget1;
                        questInstructionItem2.slotObjectType = "Agent";
                        target = (Agent)quest.questTarget1;
                        break;
                    case "MayorQuest":
                        questInstructionItem2.slotAgent = (Agent)quest.questTarget1;
                        questInstructionItem2.slotObjectType = "Agent";
                        target = (Agent)quest.questTarget1;
                        break;
                    default:
                        questInstructionItem2.slotAgent = (Agent)quest.questTarget2;
                        questInstructionItem2.slotObjectType = "Agent";
                        target = (Agent)quest.questTarget2;
                        break;
                }
            }

            // The slot's agent binding above is already set before the sprite lookup. A failure
            // below hides the portrait but leaves that binding in place.
            slotAgent[n].gameObject.SetActive(true);
            // Any exception here, such as a null target or a missing bodyDic key, deactivates the
            // portrait and returns with setSlotAgent[n] still false. The next UpdateQuest call
            // then tries again.
            try
            {
                // Agents whose oma has defaultSwimming get the "ShapeShifterS" body. All others
                // use their agentName plus "S" as the key.
                if (target.oma.defaultSwimming)
                {
                    slotAgent[n].transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic["ShapeShifterS"];
                }
                else
                {
                    slotAgent[n].transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic[target.agentName + "S"];
                }
            }
            catch
            {
                slotAgent[n].gameObject.SetActive(false);
                return;
            }
            slotAgent[n].transform.Find("Body").GetComponent<Image>().color = target.agentHitboxScript.bodyColor;
            // Decides the final body tint: skin color when shirtless, plain white otherwise.
            if (target.shirtless)
            {
                slotAgent[n].transform.Find("Body").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
            }
            else
            {
                slotAgent[n].transform.Find("Body").GetComponent<Image>().color = Color.white;
            }
            slotAgent[n].transform.Find("Head").transform.Find("Head").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
            slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[target.agentHitboxScript.hairType + "S"];
            slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().color = target.agentHitboxScript.hairColor;
            // Converts the hair sprite's bounds to UI size by multiplying by 100. Example: bounds
            // of 0.32 by 0.2 give a 32 by 20 rect.
            Vector2 hairScale = new Vector2(gr.hairDic[target.agentHitboxScript.hairType + "S"].bounds.size.x * 100, gr.hairDic[target.agentHitboxScript.hairType + "S"].bounds.size.y * 100);
            slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = hairScale;
            // An empty or "None" facial hair type hides that part. Otherwise the sprite keyed by
            // the type plus "S" is used. The color is applied in both cases.
            if (target.agentHitboxScript.facialHairType == "" || target.agentHitboxScript.facialHairType == "None")
            {
                slotAgent[n].transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(false);
            }
            else
            {
                slotAgent[n].transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(true);
                slotAgent[n].transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[target.agentHitboxScript.facialHairType + "S"];
            }
            slotAgent[n].transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().color = target.agentHitboxScript.facialHairColor;
            slotAgent[n].transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
            slotAgent[n].transform.Find("Arms").transform.Find("Arm2").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
            // Pantsless agents get skin-colored legs; otherwise both legs take legsColor.
            if (target.pantsless)
            {
                slotAgent[n].transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
                slotAgent[n].transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = target.agentHitboxScript.skinColor;
            }
            else
            {
                slotAgent[n].transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = target.agentHitboxScript.legsColor;
                slotAgent[n].transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = target.agentHitboxScript.legsColor;
            }
            slotAgent[n].transform.Find("Head").transform.Find("Eyes").GetComponent<Image>().color = target.agentHitboxScript.eyesColor;
            // shartLocks becomes true when the agent's hair type is listed in the
            // "CantShowUnderHeadPiece" random list. Headgear marked cantShowHair then swaps the
            // hair to its "S_U" variant.
            bool shartLocks = false;
            foreach (RandomElement e in target.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection>().randomListTableStatic["CantShowUnderHeadPiece"].elementList)
            {
                if (e.rName == target.agentHitboxScript.hairType)
                {
                    shartLocks = true;
                    break;
                }
            }

            // Hair is re-enabled on every build, so a previous portrait cannot leave it hidden.
            slotAgent[n].transform.Find("Head").transform.Find("Hair").gameObject.SetActive(true);
            // An equipped head piece wins over the default one. With neither, the HeadPiece image
            // is hidden.
            if (target.inventory.equippedArmorHead == null && target.inventory.defaultArmorHead == null)
            {
                slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(false);
            }
            else if (target.inventory.equippedArmorHead == null && target.inventory.defaultArmorHead != null)
            {
                slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
                slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[target.inventory.defaultArmorHead.invItemName + "S"];
                if (target.inventory.defaultArmorHead.behindHair)
                {
                    // SetParent appends a child as the last sibling, so each move to Body and back
                    // to Head pushes that part to the end of Head's children. UI draws later
                    // siblings on top, and the resulting order is Head, Eyes, HeadPiece, Hair,
                    // FacialHair: the head piece sits behind the hair.
                    slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                }
                else
                {
                    // Same reordering, but HeadPiece is moved last, giving Head, Eyes, Hair,
                    // FacialHair, HeadPiece, so the head piece is drawn over everything.
                    slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                }

                // Headgear that hides all hair replaces the hair sprite with gr.gui[0]. Otherwise,
                // listed hair under cantShowHair headgear uses the "S_U" sprite. In any other case
                // the hair set earlier stays.
                if (target.inventory.defaultArmorHead.cantShowHairAtAll)
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
                }
                else if (shartLocks && target.inventory.defaultArmorHead.cantShowHair)
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[target.agentHitboxScript.hairType + "S_U"];
                }
            }
            else
            {
                // Equipped head piece: the same sprite, ordering and hair rules as the
                // default-piece branch, read from equippedArmorHead.
                slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
                slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[target.inventory.equippedArmorHead.invItemName + "S"];
                if (target.inventory.equippedArmorHead.behindHair)
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                }
                else
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                    slotAgent[n].transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Body").transform);
                    slotAgent[n].transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent[n].transform.Find("Head").transform);
                }

                if (target.inventory.equippedArmorHead.cantShowHairAtAll)
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
                }
                else if (shartLocks && target.inventory.equippedArmorHead.cantShowHair)
                {
                    slotAgent[n].transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[target.agentHitboxScript.hairType + "S_U"];
                }
            }

            // Marks the portrait as built only after every part succeeded. The early return from
            // the catch skips this line.
            setSlotAgent[n] = true;
        }
    }
    
    /// <summary>
    /// Clears both portraits and their flags and unbinds the agent, object and object type on both
    /// instruction slots. Both slots then receive one shared new InvItem instance. Start,
    /// RealStartB, UpdateQuest's no-quest branch and PushedButton's Failed branch all call it.
    /// </summary>
    public void HideSlotAgent()
    {
        setSlotAgent[0] = false;
        slotAgent[0].gameObject.SetActive(false);
        questInstructionItem1.slotAgent = null;
        questInstructionItem1.slotObject = null;
        questInstructionItem1.slotObjectType = "";
        setSlotAgent[1] = false;
        slotAgent[1].gameObject.SetActive(false);
        questInstructionItem2.slotAgent = null;
        questInstructionItem2.slotObject = null;
        questInstructionItem2.slotObjectType = "";
        InvItem emptyItem = new InvItem();
        questInstructionItem1.item = emptyItem;
        questInstructionItem2.item = emptyItem;
    }

    /// <summary>
    /// Shows a tooltip 300 units up and right of its anchor for the named slot, and replaces the
    /// initial "Test" cursor text with that item's name. An unmatched type leaves "Test" on screen.
    /// quest and the matching item must be non-null, or reading invItemName throws.
    /// </summary>
    public void MousedOver(string type)
    {
        invInterface.ShowCursorText("Test");
        Vector3 tooltipOffset = new Vector3(300, 300, 0);

        if (type == "StartingItem1")
        {
            invInterface.ShowTooltip(tooltipOffset, questStartingItem1);
            invInterface.ShowCursorText(quest.startingItem1.invItemName);
        }
        else if (type == "StartingItem2")
        {
            invInterface.ShowTooltip(tooltipOffset, questStartingItem2);
            invInterface.ShowCursorText(quest.startingItem2.invItemName);
        }
        else if (type == "Reward1")
        {
            invInterface.ShowTooltip(tooltipOffset, questReward1);
            invInterface.ShowCursorText(quest.reward1.invItemName);
        }
        else if (type == "Reward2")
        {
            invInterface.ShowTooltip(tooltipOffset, questReward2);
            invInterface.ShowCursorText(quest.reward2.invItemName);
        }
    }

    /// <summary>
    /// Hides only the cursor text. Nothing here hides the tooltip shown by MousedOver.
    /// </summary>
    public void MousedOff()
    {
        invInterface.HideCursorText();
    }

    /// <summary>
    /// Acts on the displayed quest by its status. The Accepted and Done statuses do nothing here.
    /// lastOpenedByPlayer is read without a check in the accept and complete branches and in the
    /// closing check.
    /// </summary>
    public void PushedButton()
    {
        if (quest != null)
        {
            if (quest.questStatus == "NotAccepted")
            {
                // Accepting: the quest is added for the player who last opened the sheet, the
                // accept is passed on through that player's objectMult, and the sheet is then
                // closed.
                quests.AddQuest(questSheet.lastOpenedByPlayer, quest);
                questSheet.lastOpenedByPlayer.objectMult.AcceptQuest();
                if (questSheet.lastOpenedByPlayer != null)
                {
                    questSheet.lastOpenedByPlayer.mainGUI.HideQuestSheet();
                }
            }
            else if (quest.questStatus == "Completed")
            {
                // A non-server player sends completion through objectMult and closes the sheet.
                // The server completes the quest directly for quest.player and leaves the sheet
                // open. Both paths play the "OpenMenu" sound for gc.playerAgent.
                if (!gc.serverPlayer)
                {
                    questSheet.lastOpenedByPlayer.objectMult.CompleteQuest();
                    questSheet.lastOpenedByPlayer.mainGUI.HideQuestSheet();
                    gc.audioHandler.Play(gc.playerAgent, "OpenMenu");
                }
                else
                {
                    quests.CompleteQuest(quest.player, quest);
                    gc.audioHandler.Play(gc.playerAgent, "OpenMenu");
                }
            }
            else if (quest.questStatus == "Failed")
            {
                // Failed quests are removed from quest.player and the portraits are cleared
                // straight away.
                quests.RemoveQuest(quest.player, quest);
                HideSlotAgent();
            }

            // Sets justClosedInterface for any non-keyboard controller. For keyboard players it is
            // set only when the Interact key check passes for lastOpenedByPlayer.
            if (questSheet.lastOpenedByPlayer.controllerType != "Keyboard" || (questSheet.lastOpenedByPlayer.controllerType == "Keyboard" && gc.playerControl.keyCheck(buttonType.Interact, questSheet.lastOpenedByPlayer)))
            {
                questSheet.lastOpenedByPlayer.mainGUI.invInterface.justClosedInterface = true;
            }
        }
    }
}
