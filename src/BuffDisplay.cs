/*
 * Shows an agent's extra equipped-item slots (a special ability and up to one armor and one
 * head-armor slot) as a row next to its HUD, and positions that row each frame. Awake finds the
 * weapon and money slots among the children and saves the panel's starting local position.
 * RealStart then takes the agent from the parent NonClickableGUI, and RealStartB passes that agent
 * to every slot. Add and remove calls create or destroy slot objects in myBuffs, which
 * LateUpdateBuffDisplay walks to lay the slots out. Layout does nothing until RealStart has set
 * realStarted and the game controller reports that game events have started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BuffDisplay : MonoBehaviour
{
    GameController gc;
    public Agent agent;
    public GameObject equippedItemSlotPrefab;

    public GameObject myArmorSlot;
    public GameObject myArmorHeadSlot;

    public GameObject mySpecialAbilitySlot;
    public EquippedItemSlot specialAbilitySlot;
    public bool hasSpecialAbility;

    public EquippedItemSlot weaponSlot;
    public MoneySlot moneySlot;

    /// <summary>
    /// myBuffs sets the on-screen order, since LateUpdateBuffDisplay places slots by list index;
    /// myArmors holds only the armor slots, so RealStartB and the duplicate check in AddArmor can
    /// reach them.
    /// </summary>
    public List<GameObject> myBuffs = new List<GameObject>();
    public List<EquippedItemSlot> myArmors = new List<EquippedItemSlot>();

    public int slotsFilled;

    /// <summary>
    /// RealStart puts the panel back to this position before it applies the four-player offset, so
    /// calling it more than once does not add another 48-unit shift each time.
    /// </summary>
    public Vector3 originalPos;
    bool realStarted;

    void Awake()
    {
        gc = GameController.gameController;
        weaponSlot = transform.Find("WeaponSlot").GetComponent<EquippedItemSlot>();
        moneySlot = transform.Find("MoneySlot").GetComponent<MoneySlot>();
        originalPos = transform.localPosition;
    }

    void Start()
    {

    }

    /// <summary>
    /// In four-player mode, players 1 and 2 are moved up 48 units and players 3 and 4 down 48; any
    /// other isPlayer value keeps the original position.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        agent = GetComponentInParent<NonClickableGUI>().agent;
        transform.localPosition = originalPos;
        if (gc.fourPlayerMode)
        {
            if (agent.isPlayer == 1 || agent.isPlayer == 2)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + 48);
            }
            else if (agent.isPlayer == 3 || agent.isPlayer == 4)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - 48);
            }
        }
    }

    /// <summary>
    /// Relies on agent having been set by RealStart; the special ability slot is handled only if
    /// AddSpecialAbility has created it.
    /// </summary>
    public void RealStartB()
    {
        if (specialAbilitySlot != null)
        {
            specialAbilitySlot.agent = agent;
            specialAbilitySlot.RealStartB();
        }

        weaponSlot.agent = agent;
        weaponSlot.RealStartB();
        moneySlot.agent = agent;
        moneySlot.RealStartB();

        for (int i = 0; i < myArmors.Count; i++)
        {
            
            myArmors[i].agent = agent;
            myArmors[i].RealStartB();
                
        }
    }

    /// <summary>
    /// Creates the slot only when none exists, so repeated calls add nothing. It is spawned at
    /// (100,100) and reparented; its real place comes from LateUpdateBuffDisplay. The image is
    /// hidden and the count text cleared so the slot starts blank.
    /// </summary>
    public void AddSpecialAbility()
    {
        if (specialAbilitySlot == null)
        {

            Vector2 startPos = new Vector2(100, 100);
            GameObject newEquippedItemSlot = Instantiate(equippedItemSlotPrefab, startPos, transform.rotation);
            newEquippedItemSlot.name = "SpecialAbilitySlot";

            mySpecialAbilitySlot = newEquippedItemSlot;

            specialAbilitySlot = mySpecialAbilitySlot.GetComponent<EquippedItemSlot>();

            hasSpecialAbility = true;

            newEquippedItemSlot.transform.SetParent(this.transform);
            newEquippedItemSlot.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            specialAbilitySlot.itemImage.enabled = false;
            specialAbilitySlot.countText.text = "";

            slotsFilled++;
            myBuffs.Add(newEquippedItemSlot);
        }
    }

    public void RemoveSpecialAbility()
    {
        slotsFilled--;
        hasSpecialAbility = false;

        // Taken out of myBuffs before it is destroyed, so the layout loop never reaches the
        // destroyed object.
        myBuffs.Remove(mySpecialAbilitySlot);
        Destroy(mySpecialAbilitySlot);
        specialAbilitySlot = null;
    }

    /// <summary>
    /// Does nothing in the HomeBase level, or when myArmors already holds a slot of the requested
    /// type, so this path adds at most one slot per armor type. Before loading completes, creation
    /// is put off by one frame.
    /// </summary>
    public void AddArmor(string armorType)
    {
        if (gc.levelType == "HomeBase")
        {
            return;
        }

        for (int i = 0; i < myArmors.Count; i++)
        {
            if (myArmors[i].slotType == "ArmorSlot")
            {
                if (armorType == "Armor")
                {
                    return;
                }
            }
            else if (myArmors[i].slotType == "ArmorHeadSlot")
            {
                if (armorType == "ArmorHead")
                {
                    return;
                }
            }
        }

        if (!gc.loadComplete)
        {
            StartCoroutine(AddArmorWait(armorType));
        }
        else
        {
            AddArmor2(armorType);
        }
    }

    public IEnumerator AddArmorWait(string armorType)
    {
        // Waits a single frame and then creates the slot, whether or not loading has finished by
        // then.
        yield return null;

        AddArmor2(armorType);
    }

    public void AddArmor2(string armorType)
    {
        Vector2 startPos = new Vector2(100, 100);
        GameObject newEquippedItemSlot = Instantiate(equippedItemSlotPrefab, startPos, transform.rotation);

        // The name and the myArmorSlot or myArmorHeadSlot field link the slot to RemoveArmor,
        // which finds it through these fields.
        switch (armorType)
        {
            case "Armor":
                newEquippedItemSlot.name = "ArmorSlot";
                myArmorSlot = newEquippedItemSlot;
                break;
            case "ArmorHead":
                newEquippedItemSlot.name = "ArmorHeadSlot";
                myArmorHeadSlot = newEquippedItemSlot;
                break;
        }

        myArmors.Add(newEquippedItemSlot.GetComponent<EquippedItemSlot>());
        newEquippedItemSlot.transform.SetParent(this.transform);
        newEquippedItemSlot.transform.localScale = new Vector3(0.9f, 0.9f, 1f);

        slotsFilled++;
        myBuffs.Add(newEquippedItemSlot);
    }

    public void RemoveArmor(string armorType)
    {
        // Each branch removes the slot from both lists before Destroy and does nothing when that
        // type has no slot.
        switch (armorType)
        {
            case "Armor":
                if (myArmorSlot != null)
                {
                    myBuffs.Remove(myArmorSlot);
                    myArmors.Remove(myArmorSlot.GetComponent<EquippedItemSlot>());
                    Destroy(myArmorSlot);
                }
                    break;
            case "ArmorHead":
                if (myArmorHeadSlot != null)
                {
                    myBuffs.Remove(myArmorHeadSlot);
                    myArmors.Remove(myArmorHeadSlot.GetComponent<EquippedItemSlot>());
                    Destroy(myArmorHeadSlot);
                }
                break;
        }

        slotsFilled++;
    }

    public void AddStatusEffect()
    {
        slotsFilled--;
    }

    public void RemoveStatusEffect()
    {
        slotsFilled--;
    }

    /// <summary>
    /// Places each slot 80 units apart on one row, since currentSlotPosY stays 0. Player 1 starts
    /// at index 2 and counts up: with -814, the first slot lands at x = -654 and the second at
    /// -574, both at y = 434. Player 2 starts at -1 and counts down: 253 - 80 = 173, then 93.
    /// Players 3 and 4 share the origins of 1 and 2; their vertical split comes from the offset
    /// RealStart applies to this parent transform.
    /// </summary>
    public void LateUpdateBuffDisplay()
    {
        if (!gc.gameEventsStarted || !realStarted)
        {
            return;
        }

        float xPos = 0;
        float yPos = 0;

        if (agent.isPlayer == 1)
        {
            xPos = -814;
            yPos = 434;
        }
        else if (agent.isPlayer == 2)
        {
            xPos = 253;
            yPos = 434;
        }
        else if (agent.isPlayer == 3)
        {
            xPos = -814;
            yPos = 434;
        }
        else if (agent.isPlayer == 4)
        {
            xPos = 253;
            yPos = 434;
        }

        int currentSlotPos = 2;
        int currentSlotPosY = 0;

        if (agent.isPlayer == 1 || agent.isPlayer == 3)
        {
            for (int i = 0; i < myBuffs.Count; i++)
            {
                myBuffs[i].transform.localPosition = new Vector2(xPos + (currentSlotPos * 80), yPos + (currentSlotPosY * 80));
                currentSlotPos++;
            }
        }
        else if (agent.isPlayer == 2 || agent.isPlayer == 4)
        {
            currentSlotPos = -1;

            for (int i = 0; i < myBuffs.Count; i++)
            {
                myBuffs[i].transform.localPosition = new Vector2(xPos + (currentSlotPos * 80), yPos + (currentSlotPosY * 80));
                currentSlotPos--;
            }
        }
    }
}
