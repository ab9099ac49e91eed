/*
 * Keeps a HUD slot in step with the agent's equipped weapon every frame: its icon, its count text
 * and a low-ammo warning. Awake caches the image and the text from children 0 and 1. Start finds
 * the agent through the parent NonClickableGUI and takes its InvDatabase. Update mirrors
 * database.equippedWeapon and hides everything when nothing is equipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class WeaponSlot : MonoBehaviour
{
    GameController gc;

    public InvItem item;

    Agent agent;
    public InvDatabase database;
    public InvInterface invInterface;

    Image itemImage;
    Text countText;
    int previousCount;

    void Awake()
    {
        // Child order matters: child 0 must hold the Image and child 1 the Text.
        itemImage = gameObject.transform.GetChild(0).GetComponent<Image>();
        countText = gameObject.transform.GetChild(1).GetComponent<Text>();
    }

    void Start()
    {
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        database = agent.GetComponent<InvDatabase>();
        invInterface = agent.mainGUI.invInterface;
    }

    /// <summary>
    /// Shows white for two frames, then red again, as a flash on each drop while the count is low.
    /// </summary>
    public IEnumerator itemCountFlash()
    {
        countText.color = Color.white;
        yield return null;
        yield return null;
        countText.color = Color.red;
    }

    void Update()
    {
        if (database.equippedWeapon != null)
        {
            item = database.equippedWeapon;

            itemImage.enabled = true;
            itemImage.sprite = item.itemIcon;

            // Only projectile, thrown and melee weapons other than Fist show a count.
            if (item.itemType == "WeaponProjectile" || item.itemType == "WeaponThrown" || item.itemType == "WeaponMelee")
            {
                if (item.invItemName != "Fist")
                {
                    // The string is rebuilt only when the count changes or the text was hidden.
                    if (item.invItemCount != previousCount || countText.enabled == false)
                        countText.text = item.invItemCount + "";

                    countText.enabled = true;

                    // At or below lowCountThreshold the count turns red and grows from scale 0.15
                    // to 0.2.
                    if (item.lowCountThreshold >= item.invItemCount)
                    {
                        countText.color = Color.red;
                        countText.GetComponent<RectTransform>().localScale = new Vector3(0.2f, 0.2f, 1f);

                        if (item.invItemCount < previousCount)
                        {
                            StartCoroutine(itemCountFlash());
                        }
                    }
                    else
                    {
                        countText.color = Color.white;
                        countText.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1f);
                    }
                }
                else
                {
                    countText.enabled = false;
                }

            }
            else
            {
                countText.enabled = false;
            }

            // Saved last so the next frame can detect a drop in the count.
            previousCount = item.invItemCount;
        }
        else
        {
            item = null;
            itemImage.enabled = false;
            countText.enabled = false;
        }
    }
}
