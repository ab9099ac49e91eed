/*
 * Handles an agent's whole-body fall and recovery: landing sounds and slip damage, clearing trip
 * state, a one-frame input lock after getting up, and turning off the fall animation.
 */
using UnityEngine;
using System.Collections;

public class WholeBody : MonoBehaviour
{
    public GameController gc;
    public Agent agent;
    public Item damagerItem;

    void Awake()
    {
    }

    public void FallOnGround()
    {
        // No damaging item means a plain charge landing, with sound only.
        if (damagerItem == null)
        {
            gc.audioHandler.Play(agent, "ChargeLand");
        }
        else
        {
            // Damage is applied only on the local player's machine for its own agent, or on the
            // server for agents whose isPlayer is 0.
            if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
            {
                agent.slippedOnBananaPeel = true;

                // otherDamageMode is set only around this Damage call and is reset right after it.
                damagerItem.otherDamageMode = true;

                agent.Damage(damagerItem);

                damagerItem.otherDamageMode = false;
            }

            if (gc.tutorial)
                gc.tutorial.BananaPeeledResistanceLeader(agent);

            gc.audioHandler.Play(agent, "SlipLand");
        }
    }

    public void GetUpFromGround()
    {
        agent.tripped = false;
        agent.trippedLocal = false;
        agent.justGotUp = true;

        if (agent.isPlayer > 0 && agent.localPlayer)
        {
            // isPlayer is 1-based here; the locks are released one frame later.
            gc.playerControl.SetCantPressGameplayButtons("Trip", 1, agent.isPlayer - 1);
            gc.playerControl.SetCantPressGameplayButtons("Charge", 1, agent.isPlayer - 1);

            StartCoroutine(GetUpFromGround2());
        }
    }

    IEnumerator GetUpFromGround2()
    {
        // Waits one frame before lifting the Trip and Charge locks.
        yield return null;

        gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
        gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
    }

    public void StopWholeBodyAnim()
    {
        agent.agentHitboxScript.wholeBodyAnim.enabled = false;
    }

    /// <summary>
    /// Unlike StopWholeBodyAnim, also deactivates the whole-body GameObject.
    /// </summary>
    public void EndFall()
    {
        agent.agentHitboxScript.wholeBodyAnim.enabled = false;
        agent.agentHitboxScript.wholeBodyGo.SetActive(false);
    }
}
