/*
 * Drives one icon in the carousel of weapon icons shown above an agent while cycling weapons. Each
 * icon waits until gc.gameEventsStarted; then RealStart caches its components, registers it in
 * gc.weaponSelectImageList and derives its slot from its object name. SelectUp and SelectDown
 * shift an icon's curPos with wraparound and may slow game time. UpdateWeaponSelectImage eases
 * each icon toward its slot, fades it by its distance from the centre and writes its count text.
 * Only the icon with weaponSelectNum 0 moves the shared parent above the agent, runs the display
 * timer and fades the whole group, so the other icons depend on it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WeaponSelectImage : MonoBehaviour, System.IComparable<WeaponSelectImage>
{
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public Agent agent;
    public Image image;
    public Text myText;
    public InvItem item;
    public Transform parentTr;
    public CanvasGroup canvasGroup;
    public CanvasGroup parentCanvasGroup;
    public GameObject worldSpaceGUIP;
    public float offsetX;
    public int curPos;
    /// <summary>
    /// Static, so it is shared by all icons; each RealStart adds one.
    /// </summary>
    public static int weaponSelectNumTotal;
    public int weaponSelectNum;
    public bool isActive;
    /// <summary>
    /// Seconds left before the carousel deactivates; only icon 0 counts it down.
    /// </summary>
    public float timeLeft;
    public float defaultTime;
    /// <summary>
    /// Accumulates Time.timeScale once per update call, not seconds. Above 2, a hidden, inactive
    /// icon stops updating.
    /// </summary>
    public float timeActive;
    bool realStarted;

    // Use this for initialization
    void Start()
    {
        gc = GameController.gameController;
        StartCoroutine(YieldUntilMultStart());
    }

    IEnumerator YieldUntilMultStart()
    {
        while (!gc.gameEventsStarted)
        {
            yield return null;
        }

        RealStart();
    }

    public void RealStart()
    {
        realStarted = true;
        tr = transform;
        go = gameObject;
        image = GetComponent<Image>();
        gc.weaponSelectImageList.Add(this);
        myText = GetComponentInChildren<Text>();
        canvasGroup = GetComponent<CanvasGroup>();
        parentTr = tr.parent.transform;
        parentCanvasGroup = parentTr.GetComponent<CanvasGroup>();
        parentCanvasGroup.alpha = 0f;

        // Takes the parent's grandparent GameObject.
        worldSpaceGUIP = tr.parent.transform.parent.transform.parent.gameObject;

        // An object name outside WeaponSelectImage1–9 leaves weaponSelectNum at 0, which makes
        // that icon the lead icon.
        if (name == "WeaponSelectImage1")
            weaponSelectNum = 0;
        if (name == "WeaponSelectImage2")
            weaponSelectNum = 1;
        if (name == "WeaponSelectImage3")
            weaponSelectNum = 2;
        if (name == "WeaponSelectImage4")
            weaponSelectNum = 3;
        if (name == "WeaponSelectImage5")
            weaponSelectNum = 4;
        if (name == "WeaponSelectImage6")
            weaponSelectNum = 5;
        if (name == "WeaponSelectImage7")
            weaponSelectNum = 6;
        if (name == "WeaponSelectImage8")
            weaponSelectNum = 7;
        if (name == "WeaponSelectImage9")
            weaponSelectNum = 8;

        // Example: WeaponSelectImage1 gets slot 0 and curPos -3, so GetCorrectXPos gives -240.
        curPos = weaponSelectNum - 3;
        weaponSelectNumTotal += 1;
    }

    /// <summary>
    /// Orders icons by curPos, so sorting puts them left to right.
    /// </summary>
    public int CompareTo(WeaponSelectImage myWSL)
    {
        if (this.curPos > myWSL.curPos)
            return 1;
        if (this.curPos < myWSL.curPos)
            return -1;

        return 0;
    }

    public void SwitchImage()
    {
        image.sprite = item.itemIcon;
    }

    public void SelectUp()
    {
        // 0.16 equals 0.8 × 0.2, the time scale SlowTime sets when slow-motion menus apply. 0.8 is
        // used in exactly the cases where SlowTime leaves time alone.
        if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode || !(gc.sessionDataBig.slowMotionMenus))
        {
            defaultTime = 0.8f;
        }
        else
        {
            defaultTime = 0.16f;
        }
        timeLeft = defaultTime;
        SlowTime();
        isActive = true;

        // At 4 the icon wraps to -4 and snaps to x -320 at once instead of gliding across the row;
        // other steps are eased in UpdateWeaponSelectImage.
        if (curPos == 4)
        {
            curPos = -4;
            tr.localPosition = new Vector3(GetCorrectXPos(), 1.48f, 0f);
        }
        else
            curPos++;
    }

    public void SelectDown()
    {
        if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode || !(gc.sessionDataBig.slowMotionMenus))
        {
            defaultTime = 0.8f;
        }
        else
        {
            defaultTime = 0.16f;
        }
        timeLeft = defaultTime;
        SlowTime();
        isActive = true;

        if (curPos == -4)
        {
            curPos = 4;
            tr.localPosition = new Vector3(GetCorrectXPos(), 1.48f, 0f);
        }
        else
            curPos--;
    }

    public void SlowTime()
    {
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus)
            gc.mainTimeScale = 0.2f;
    }

    public void SpeedUpTime()
    {
        // Restores the selected time scale only when the agent's GUI allows it.
        if (agent.mainGUI.CanSpeedUpSpecialCase())
            gc.mainTimeScale = gc.selectedTimeScale;
    }

    public float GetCorrectXPos()
    {
        // 80 units per slot: curPos -4..4 spans x -320 to 320.
        return curPos * 80f;
    }

    public void LateUpdateWeaponSelectImage()
    {
        if (!gc.gameEventsStarted || !realStarted || !gc.loadComplete)
            return;

        if (weaponSelectNum == 0)
        {
            // Lifts the group 1.48 above the agent, plus a sprite-scale term that is 0 at scale 1
            // and 0.375 at scale 1.6.
            parentTr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 1.48f + (agent.agentSpriteTransform.localScale.x / 1.6f - 0.625f), agent.tr.position.z);
        }
    }

    public void UpdateWeaponSelectImage()
    {
        if (!gc.gameEventsStarted || !realStarted)
            return;

        if (parentCanvasGroup.alpha == 0f && !isActive && timeActive > 2f)
            return;

        if (!realStarted)
            RealStart();

        if (Time.timeScale != 0 && gc.gameEventsStarted && realStarted)
        {
            // Dividing deltaTime by timeScale undoes slow motion, so the easing speed stays the
            // same; at 60 fps the icon closes 20% of the gap each frame. The timeScale check above
            // prevents dividing by zero.
            offsetX = Mathf.Lerp(tr.localPosition.x, GetCorrectXPos(), (0.2f * (Time.deltaTime * 1f / Time.timeScale)) * 60);

            Vector3 toPos = Vector3.zero;

            toPos = new Vector3(offsetX, 0.8f, agent.tr.position.z);

            tr.localPosition = toPos;

            float fadeAmount = 0f;

            // Fewer weapons fade faster with distance. One weapon at x 80 gets alpha 1 - 80 ×
            // 0.015 = 0.88; six or more at x 240 get 1 - 240 × 0.00375 = 0.1.
            if (agent.inventory.weaponList.Count == 1)
                fadeAmount = 0.015f;
            else if (agent.inventory.weaponList.Count < 4)
                fadeAmount = 0.007f;
            else if (agent.inventory.weaponList.Count >= 4 && agent.inventory.weaponList.Count <= 5)
                fadeAmount = 0.0045f;
            else
                fadeAmount = 0.00375f;

            canvasGroup.alpha = 1f - (Mathf.Abs(tr.localPosition.x) * fadeAmount);

            if (isActive && item != null)
            {
                if (item.noCountText)
                    myText.text = "";
                else if (item.rechargeAmount > 0)
                {
                    // Rechargeable items show one less than the count, in red; a full charge shows
                    // rechargeAmount - 1 and a count of 1 shows nothing. Example: rechargeAmount 5
                    // and count 3 show "2".
                    if (item.invItemCount == item.rechargeAmount)
                    {
                        myText.text = (item.rechargeAmount - 1) + "";
                        myText.color = Color.red;
                    }
                    else if (item.invItemCount != 1)
                    {
                        myText.text = (item.invItemCount - 1) + "";
                        myText.color = Color.red;
                    }
                    else
                        myText.text = "";
                }
                else
                {
                    myText.text = item.invItemCount + "";
                    myText.color = Color.white;
                }
            }

            // The parent group, the timer and the time scale are shared, so only icon 0 handles
            // them.
            if (weaponSelectNum == 0)
            {
                if (timeLeft > 0f)
                {
                    timeLeft -= Time.deltaTime;

                    // A dead agent ends the timer at once, closing the carousel.
                    if (agent.dead)
                        timeLeft = 0f;

                    if (timeLeft <= 0f && isActive)
                    {
                        isActive = false;
                        SpeedUpTime();
                    }
                }

                if (!isActive)
                {
                    // Fades out by 0.15 per 60-fps frame of unscaled time, so slow motion does not
                    // stretch the fade; once the group is hidden, every icon is deactivated.
                    if (parentCanvasGroup.alpha > 0f)
                        parentCanvasGroup.alpha -= 0.15f * Time.unscaledDeltaTime * 60f;

                    if (parentCanvasGroup.alpha <= 0f)
                    {
                        parentCanvasGroup.alpha = 0f;

                        for (int i2 = 0; i2 < gc.weaponSelectImageList.Count; i2++)
                            gc.weaponSelectImageList[i2].isActive = false;
                    }
                }
                else
                {
                    // Fades in faster, at 0.25 per 60-fps frame of unscaled time, clamped at 1.
                    if (parentCanvasGroup.alpha < 1f)
                        parentCanvasGroup.alpha += 0.25f * Time.unscaledDeltaTime * 60f;

                    if (parentCanvasGroup.alpha > 1f)
                        parentCanvasGroup.alpha = 1f;
                }
            }

            timeActive += Time.timeScale;
        }
    }
}
