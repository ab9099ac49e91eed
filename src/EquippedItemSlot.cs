/*
 * Mirrors one equipped-item slot of an agent's HUD. It waits until the game controller reports
 * that game events have started, then binds to the owning agent's inventory database. Each time
 * LateUpdateEquippedItemSlot is called from outside, it shows the equipped weapon, armor, head
 * armor or special ability, chosen by the GameObject's name. It sets the icon and a count text
 * whose value, colour and scale depend on recharge and low-count settings. previousCount keeps the
 * last seen count between calls so that drops can be detected and flashed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquippedItemSlot : MonoBehaviour {
    GameController gc;
    public InvItem item;
    public Agent agent;
    public InvDatabase database;
    public InvInterface invInterface;
    public Image itemImage;
    public Text countText;
    public Image extraSlotImage;
    int previousCount;
    public string slotType;
    public bool flashing;

    bool realStarted;
    // Use this for initialization
    void Awake() {
        gc = GameController.gameController;
        // Children 0, 1 and 2 must be the icon, the count text and the extra button image, in that
        // order.
        itemImage = (Image)gameObject.transform.GetChild(0).GetComponent<Image>();
        countText = (Text)gameObject.transform.GetChild(1).GetComponent<Text>();
        extraSlotImage = (Image)gameObject.transform.GetChild(2).GetComponent<Image>();
    }

    void Start() {
        StartCoroutine(YieldUntilMultStart());
    }

    public void RealStartB() {
        StartCoroutine(YieldUntilMultStart());
    }

    /// <summary>
    /// Polls once per frame, so RealStart runs only after gc.gameEventsStarted is true; RealStartB
    /// starts the same wait again, so RealStart can run more than once.
    /// </summary>
    IEnumerator YieldUntilMultStart() {
        while (!gc.gameEventsStarted) {
            yield return null;
        }
        RealStart();
    }

    public void RealStart() {
        realStarted = true;
        slotType = gameObject.name;
        if (agent == null) {
            // With no agent assigned, the agent comes from the NonClickableGUI found starting two
            // parents up.
            agent = transform.parent.transform.parent.GetComponentInParent<NonClickableGUI>().agent;
        }
        database = agent.GetComponent<InvDatabase>();
        invInterface = agent.mainGUI.invInterface;

        // In demo mode with a non-keyboard controller, the special ability and weapon slots show
        // the LT and RT button hints.
        if (agent.controllerType != "Keyboard" && gc.demoMode) {
            if (slotType == "SpecialAbilitySlot") {
                extraSlotImage.gameObject.SetActive(true);
                extraSlotImage.sprite = gc.playerControl.buttonLT;
            } else if (slotType == "WeaponSlot") {
                extraSlotImage.gameObject.SetActive(true);
                extraSlotImage.sprite = gc.playerControl.buttonRT;
            }

        }
    }
    /// <summary>
    /// Shows the count in white for two frames, then red; while flashing is set, the update code
    /// leaves the colour alone.
    /// </summary>
    public IEnumerator itemCountFlash() {
        countText.color = Color.white;
        flashing = true;
        yield return null;
        yield return null;
        countText.color = Color.red;
        flashing = false;
    }

    public void MakeNotUsable() {
        itemImage.color = new Color32(255, 255, 255, 128);
    }

    public void MakeUsable() {
        itemImage.color = Color.white;
    }

    public void LateUpdateEquippedItemSlot() {
        // Until RealStart has run and found a database, the slot is left untouched.
        if (!gc.gameEventsStarted || !realStarted || database == null) {
            return;
        }
        // All slots are cleared while no weapon is equipped, including the armor and ability
        // slots.
        if (database.equippedWeapon != null) {
            if (slotType == "WeaponSlot") {
                item = database.equippedWeapon;
            } else if (slotType == "ArmorSlot") {
                item = database.equippedArmor;
            } else if (slotType == "ArmorHeadSlot") {
                item = database.equippedArmorHead;
            } else if (slotType == "SpecialAbilitySlot") {
                item = database.equippedSpecialAbility;
            }

            if (item == null) {
                if (itemImage.enabled) {
                    itemImage.enabled = false;
                }
                return;
            } else {
                if (!itemImage.enabled) {
                    itemImage.enabled = true;
                }
            }

            itemImage.sprite = item.itemIcon;

            // A count is shown only for non-Fist weapons of the three weapon types, body or head
            // armor in its own slot, and stackable special abilities; anything else hides the
            // text.
            if (slotType == "WeaponSlot" && (item.itemType == "WeaponProjectile" || item.itemType == "WeaponThrown" || item.itemType == "WeaponMelee") && item.invItemName != "Fist" || slotType == "ArmorSlot" && item.isArmor || slotType == "ArmorHeadSlot" && item.isArmorHead || slotType == "SpecialAbilitySlot" && item.stackable) {
                if (item.invItemCount != previousCount || !countText.enabled) {
                    countText.text = item.invItemCount.ToString();
                }
                if (item.noCountText) {
                    countText.text = "";
                }
                if (!countText.enabled) {
                    countText.enabled = true;
                }
                // Recharging items show one less than the stored count when it is full: with
                // rechargeAmount 3 and a count of 3, the text reads 2, and each drop in count
                // lowers the displayed number by one. A count of 1 or less hides the text.
                if (item.rechargeAmount > 0) {
                    if (item.invItemCount > 1) {
                        countText.color = Color.red;
                        countText.rectTransform.localScale = new Vector3(.2f, .2f, 1);
                        if (item.invItemCount == item.rechargeAmount && item.rechargeAmount - 1 != previousCount) {
                            countText.text = (item.rechargeAmount - 1).ToString();
                        }
                        if (item.invItemCount < previousCount && !item.noCountText) {
                            int c = int.Parse(countText.text);
                            c--;
                            countText.text = c.ToString();
                        }
                    } else if (countText.enabled) {
                        countText.enabled = false;
                    }
                } else if (item.lowCountThreshold >= item.invItemCount) {
                    if (slotType == "SpecialAbilitySlot" && item.invItemCount == 0 && item.itemType != "WeaponProjectile" && item.invItemName != "ProtectiveShell") {
                        countText.rectTransform.localScale = new Vector3(0, 0, 0);
                    } else {
                        if (!flashing) {
                            countText.color = Color.red;
                        }
                        countText.rectTransform.localScale = new Vector3(.2f, .2f, 1);
                        if (item.invItemCount < previousCount && slotType != "SpecialAbilitySlot") {
                            StartCoroutine(itemCountFlash());
                        }
                    }
                } else {
                    if (!flashing) {
                        countText.color = Color.white;
                    }
                    countText.rectTransform.localScale = new Vector3(.15f, .15f, 1);
                }
            } else {
                if (countText.enabled) {
                    countText.enabled = false;
                }
            }
            // Saved only after every comparison, so the next call compares against this call's
            // count.
            previousCount = item.invItemCount;
        } else {
            item = null;
            if (itemImage.enabled) {
                itemImage.enabled = false;
            }
            if (countText.enabled) {
                countText.enabled = false;
            }
        }
    }
}
