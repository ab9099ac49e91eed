/*
 * Drives a floating health bar above an agent: it shows or hides the bar through the CanvasGroup
 * alpha, scales the dynamic bar horizontally to the health fraction, and keeps the bar placed over
 * the sprite. ChangeHealth marks the bar active for a timed window. If the bar is visible it
 * resizes at once; if not, it sets changeHealthWhenVisible, and UpdateAgentHealthBar resizes the
 * bar once alpha reaches 1. LateUpdateAgentHealthBar positions the bar and counts activeTime down,
 * so a recent change keeps the bar shown for defaultActiveTime seconds. The agent and
 * playfieldObject fields must be assigned before these methods run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentHealthBar : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public PlayfieldObject playfieldObject;
    public Agent agent;
    public CanvasGroup canvasGroup;
    public Canvas canvas;
    public GameObject healthBarDynamic;
    public GameObject healthBarStatic;
    public Transform dTr;
    public bool isActive;
    public float curPosY;
    public float curScale;
    public RectTransform rectTransform;
    public float activeTime;
    public float defaultActiveTime;
    public bool hasSetParent;
    public bool changeHealthWhenVisible;

    void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        healthBarStatic = transform.Find("HealthBarStatic").gameObject;
        healthBarDynamic = transform.Find("HealthBarDynamic").gameObject;
        dTr = healthBarDynamic.transform;
        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();
        rectTransform = GetComponent<RectTransform>();
        defaultActiveTime = 5f;
        curScale = 0.72f;
    }

    public void SetupStuff()
    {
        activeTime = 0f;
        isActive = false;
        dTr.localScale = Vector3.one;
        canvasGroup.alpha = 0f;
        // Alpha was just set to 0, so this call defers the resize through changeHealthWhenVisible
        // until the bar shows.
        if (agent.npcFromPreviousLevel > 0 || agent.formerPossessor != null)
        {
            ChangeHealth();
        }
    }

    public void ChangeHealth()
    {
        ChangeHealth(otherMultPlayer: false);
    }

    public void ChangeHealth(bool otherMultPlayer)
    {
        ChangeHealth(otherMultPlayer, setActiveTime: true);
    }

    /// <summary>
    /// The shorter overloads default to otherMultPlayer false and setActiveTime true. A bar whose
    /// agent has a nonzero isPlayer is skipped unless otherMultPlayer is set.
    /// </summary>
    public void ChangeHealth(bool otherMultPlayer, bool setActiveTime)
    {
        if (otherMultPlayer || agent.isPlayer == 0)
        {
            if (!agent.dead && !agent.ghost && !agent.objectAgent && !agent.hologram)
            {
                // With setActiveTime false, a positive cantShowHealthBar no longer blocks
                // activation, and activeTime keeps its value. Nothing activates in the first
                // second after load.
                if (!agent.invisible && !agent.rogueVisionInvisible && (agent.cantShowHealthBar <= 0f || !setActiveTime) && gc.timeSinceLoad > 1f)
                {
                    isActive = true;
                    agent.agentHealthBarIsActive = true;
                    if (setActiveTime)
                    {
                        activeTime = defaultActiveTime;
                    }
                }
                // The bar is still resized or flagged even when activation was blocked above.
                if (canvasGroup.alpha == 1f)
                {
                    ChangeHealthBar();
                }
                else
                {
                    changeHealthWhenVisible = true;
                }
            }
        }
    }

    public void ChangeHealthBar()
    {
        // For example, 50/100 gives 0.5. A ratio over 1 passes the clamp and is capped to 1 on the
        // next line, and negative health clamps to 0.
        float num = Mathf.Clamp((float)agent.health / (float)agent.healthMax, 0f, 1000f);
        if (num > 1f)
        {
            num = 1f;
        }
        // A zero fraction draws a full bar unless mechEmpty is set, so health 0 of 100 gives scale
        // 1 for a normal agent and 0 for an empty mech.
        if (agent.mechEmpty)
        {
            if (num <= 0f)
            {
                num = 0f;
            }
        }
        else if (num == 0f)
        {
            num = 1f;
        }
        dTr.localScale = new Vector3(num, dTr.localScale.y, dTr.localScale.z);
        changeHealthWhenVisible = false;
    }

    public void UpdateAgentHealthBar()
    {
        // Object agents, holograms, and a non-server client with clientControlling set leave the
        // alpha untouched.
        if (agent.objectAgent || agent.hologram || !gc.serverPlayer && gc.clientControlling)
        {
            return;
        }
        // The conditions are tested in order: any hiding condition wins, then object info, cursor
        // text, the activeTime window, the "Battle" or "Flee" goal, and last a "Normal" highlight
        // in either slot while health differs from healthMax.
        if ((!agent.brain.active && !agent.showingObjectInfo) || agent.dead || agent.ghost || !agent.onCamera || ((agent.invisible || agent.rogueVisionInvisible) && agent.isPlayer == 0))
        {
            isActive = false;
        }
        else if (agent.showingObjectInfo)
        {
            isActive = true;
        }
        else if (agent.showingCursorText)
        {
            isActive = true;
        }
        else if (activeTime > 0f || agent.mostRecentGoal == "Battle" || agent.mostRecentGoal == "Flee")
        {
            isActive = true;
        }
        else if (agent.objectSprite.curHighlight[0] == "Normal" && agent.health != agent.healthMax)
        {
            isActive = true;
        }
        else if (agent.objectSprite.curHighlight[1] == "Normal" && agent.health != agent.healthMax)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
        }
        // Alpha only switches between 0 and 1, which is why ChangeHealth treats alpha == 1 as
        // visible.
        if (isActive && canvasGroup.alpha == 0f)
        {
            canvasGroup.alpha = 1f;
        }
        else if (!isActive && canvasGroup.alpha == 1f)
        {
            canvasGroup.alpha = 0f;
        }
        if (canvasGroup.alpha == 1f && changeHealthWhenVisible)
        {
            ChangeHealthBar();
        }
        agent.agentHealthBarIsActive = isActive;
    }

    public void DestroyMe()
    {
        if (agent != null)
        {
            // The agent's back-reference is cleared first, so the agent stops pointing at the
            // recycled bar.
            agent.agentHealthBar = null;
        }
        base.gameObject.Recycle();
    }

    public void LateUpdateAgentHealthBar()
    {
        if (playfieldObject == null)
        {
            return;
        }
        if (agent.onCamera)
        {
            // A sprite scaled above 1 anchors x on the sprite and y on the object; otherwise the
            // two are swapped. Both add scaleX/1.6 − 0.625, which is 0 at scale 1 and 1.0 at scale
            // 2.6.
            if (playfieldObject.objectSprite.tr.localScale.x > 1f)
            {
                tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + 0.9f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f) + curPosY, -8f);
            }
            else
            {
                tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.objectSprite.tr.position.y + 0.56f + curPosY + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -8f);
            }
        }
        // The scale is written only when it differs from curScale.
        if (tr.localScale.x != curScale)
        {
            tr.localScale = new Vector3(curScale, curScale, curScale);
        }
        if (activeTime > 0f)
        {
            // activeTime can dip slightly below zero, which is harmless because readers only test
            // it against > 0.
            activeTime -= Time.deltaTime;
        }
    }
}
