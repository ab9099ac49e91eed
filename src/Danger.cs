/*
 * Marks an area as dangerous to agents and keeps the bookkeeping on both sides: each agent's
 * dangers, dangersAvoid and dangerRels lists, and this object's colliderList and objectList.
 * Trigger enter and exit events, or the manual EnterRangeAgent and ExitRangeAgent calls, add and
 * remove those links. Objects are pooled: RealAwake runs once per instance, DoEnable wipes all
 * per-use fields when an instance is reused, and DestroyMe removes every link, from the global
 * danger lists and from each agent, before recycling. UpdateDanger counts down an optional
 * lifetime, and DestroyLate also clears the pathfinding penalty the area applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// One agent's record of a danger it has entered, with a flag for whether it has been seen.
/// </summary>
[Serializable]
public class DangerRel
{
    public Danger myDanger;
    public bool seen;
}

public class Danger : MonoBehaviour
{
    public PlayfieldObject playfieldObject;

    public string dangerType;
    public dangerStatus dangerTypeCode;
    public string dangerSize;
    public dangerSizeType dangerSizeCode;
    public bool noFlee;
    public bool avoidInCombat;
    public int dangerHate;
    public int prison;
    public int startingChunk;
    /// <summary>
    /// Lifetime in seconds; UpdateDanger counts down only when this is above 0, so the default -1
    /// means no expiry.
    /// </summary>
    public float timer = -1;
    public List<GameObject> objectList = new List<GameObject>();
    public bool fakeActive;
    public bool destroying;
    public bool destroyingLate;

    public bool usingBox;
    public bool usingCircle;

    public GameController gc;
    public Transform tr;
    public GameObject go;

    public ObjectReal objectReal;
    public Agent agent;
    public Item item;
    public Vector2 curPosition;
    public List<Agent> dangerTargets = new List<Agent>();
    public Collider2D dangerCollider;
    public List<GameObject> colliderList = new List<GameObject>();
    GraphUpdateScene graphUpdateScene;
    public float dangerRadius;
    public float dangerHalfWidth = 0;
    public float dangerHalfHeight = 0;
    /// <summary>
    /// Makes RealAwake idempotent, so it can be called early by other code and again by Unity's
    /// Awake.
    /// </summary>
    private bool awoken;
    /// <summary>
    /// True during the one-frame activation at load time, and DoEnable is ignored while it is set.
    /// </summary>
    bool doTempAwake;

    void Awake()
    {
        if (!awoken)
        {
            RealAwake();
        }
    }

    /// <summary>
    /// With pooling active the collider starts disabled, so pooled instances do not raise triggers
    /// until DoEnable or FakeSetActive turns it on.
    /// </summary>
    public void RealAwake()
    {
        if (awoken)
        {
            return;
        }
        awoken = true;
        gc = GameController.gameController;
        tr = this.transform;
        go = this.gameObject;
        dangerCollider = GetComponent<Collider2D>();
        graphUpdateScene = GetComponent<GraphUpdateScene>();
        if (gc.activePooling)
        {
            dangerCollider.enabled = false;
        }

        TempAwake();
    }
    /// <summary>
    /// During loading the object is briefly activated and then, one frame later, deactivated again,
    /// unless dangerSize is "HoleSize" at that point.
    /// </summary>
    public void TempAwake()
    {
        if (!gc.loadComplete)
        {
            doTempAwake = true;
            go.SetActive(true);
            StartCoroutine(TempAwake2());
        }
    }
    IEnumerator TempAwake2()
    {
        yield return null;
        if (dangerSize != "HoleSize")
        {
            go.SetActive(false);
            doTempAwake = false;
        }
    }
    /// <summary>
    /// Resets every per-use field to its default, so a recycled instance carries no type, owner,
    /// targets or lists from its last use. Callers must set the type, size and timer after this
    /// call, since it clears them.
    /// </summary>
    public void DoEnable()
    {
        if (doTempAwake)
        {
            return;
        }
        // Registers itself only when pooling is off.
        if (!gc.activePooling)
        {
            gc.dangerList.Add(this);
        }
        if (dangerCollider != null)
        {
            dangerCollider.enabled = true;
        }

        dangerType = "";
        dangerTypeCode = dangerStatus.None;
        dangerSize = "";
        dangerSizeCode = dangerSizeType.None;
        noFlee = false;
        avoidInCombat = true;
        dangerHate = 0;
        prison = 0;
        startingChunk = 0;
        timer = -1;
        objectList.Clear();
        playfieldObject = null;
        objectReal = null;
        agent = null;
        item = null;
        dangerTargets.Clear();
        colliderList.Clear();
        destroying = false;
        destroyingLate = false;
        dangerRadius = 0;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Pooled "activation" that registers the danger and enables its collider without touching the
    /// GameObject's active state.
    /// </summary>
    public void FakeSetActive()
    {
        fakeActive = true;
        gc.dangerList.Add(this);
        if (dangerCollider != null)
        {
            dangerCollider.enabled = true;
        }
        DoEnable();
    }

    /// <summary>
    /// Setting destroying makes a later DestroyMe skip recycling, unless a level transition is in
    /// progress.
    /// </summary>
    public void FakeSetInactive()
    {
        fakeActive = false;
        destroying = true;
        OnDisable();
    }

    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        EnterRange(other);
    }
    /// <summary>
    /// Multiplayer clients return early, so only the server or a single-player game records who is
    /// in range. An agent is added once, guarded by its dangers list. Major and Hole dangers are
    /// also put on the agent's avoid list and in objectList, while FireSpewer and SawBlade start a
    /// temporary run with different values.
    /// </summary>
    public void EnterRange(Collider2D objectCollider)
    {
        if (objectCollider.CompareTag("AgentSprite"))
        {
            GameObject sprite = objectCollider.GetComponent<AgentColliderBox>().objectSprite.go;
            Agent otherAgent = sprite.GetComponent<ObjectSprite>().agent;
            if (gc.multiplayerMode && !gc.serverPlayer)
            {
                return;
            }
            if (!otherAgent.dangers.Contains(this))
            {
                otherAgent.dangers.Add(this);
                colliderList.Add(sprite);
                DangerRel temp2 = new DangerRel();
                temp2.myDanger = this;
                otherAgent.dangerRels.Add(temp2);
                if (dangerType == "Major" || dangerType == "Hole")
                {
                    if (!otherAgent.dangersAvoid.Contains(this))
                    {
                        otherAgent.dangersAvoid.Add(this);
                    }
                }
                if (dangerType == "Major" || dangerType == "Hole")
                {
                    if (!objectList.Contains(sprite))
                    {
                        objectList.Add(sprite);
                    }
                }
                if (dangerType == "FireSpewer")
                {
                    otherAgent.SetTempRun(true, 0);
                }
                if (dangerType == "SawBlade")
                {
                    otherAgent.SetTempRun(true, 1.2f);
                }
            }
        }
        else if (objectCollider.CompareTag("ObjectReal"))
        {
            GameObject objectParent = objectCollider.gameObject;
            if (gc.multiplayerMode && !gc.serverPlayer)
            {
                return;
            }
            // Objects are recorded only if this danger belongs to a playfield object with a
            // rigidbody moving at speed 10 or less, and only once each.
            if (playfieldObject != null && playfieldObject.rb != null && !objectList.Contains(objectParent))
            {
                if (playfieldObject.rb.velocity.magnitude <= 10)
                {
                    objectList.Add(objectParent);
                    colliderList.Add(objectCollider.gameObject);
                    if (agent != null && dangerType == "Major")
                    {
                        gc.OwnCheck(agent, objectParent, "Normal", 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the agent from dangers and dangersAvoid and releases any temporary run or hold set
    /// for spewer and saw dangers; dangerRels entries are removed in DestroyMe.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("AgentSprite"))
        {
            GameObject sprite = other.GetComponent<AgentColliderBox>().objectSprite.go;
            Agent otherAgent = sprite.GetComponent<ObjectSprite>().agent;
            if (otherAgent.dangers.Contains(this))
            {
                otherAgent.dangers.Remove(this);
            }
            if (otherAgent.dangersAvoid.Contains(this))
            {
                otherAgent.dangersAvoid.Remove(this);
            }
            colliderList.Remove(sprite);
            if (dangerType == "FireSpewer")
            {
                otherAgent.SetTempDontMove(false);
                otherAgent.SetTempRun(false, 0);
            }
            if (dangerType == "SawBlade")
            {
                otherAgent.SetTempDontMove(false);
            }
        }
        else if (other.CompareTag("ObjectReal"))
        {
            colliderList.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// Manual entry with no collider: it links only dangers and dangerRels, not dangersAvoid,
    /// colliderList or any movement state.
    /// </summary>
    public void EnterRangeAgent(Agent otherAgent)
    {
        if (!otherAgent.dangers.Contains(this))
        {
            otherAgent.dangers.Add(this);
            DangerRel temp2 = new DangerRel();
            temp2.myDanger = this;
            otherAgent.dangerRels.Add(temp2);
        }
    }

    public void ExitRangeAgent(Agent otherAgent)
    {
        if (otherAgent.dangers.Contains(this))
        {
            otherAgent.dangers.Remove(this);
        }
    }

    /// <summary>
    /// Reparents to the dangers container first, and starts the delayed removal only if the object
    /// is active, since coroutines cannot start on inactive objects.
    /// </summary>
    public void DestroyLate()
    {
        tr.SetParent(gc.dangersNest.transform);
        if (go.activeSelf)
        {
            StartCoroutine(DestroyLate2());
        }
    }
    /// <summary>
    /// The destroyingLate guard makes repeated DestroyLate calls remove the object only once, after
    /// 0.1 seconds. The area's graph penalty is zeroed and applied, and tile penalties at this
    /// position are refreshed, so paths stop avoiding it.
    /// </summary>
    IEnumerator DestroyLate2()
    {
        if (!destroyingLate)
        {
            destroyingLate = true;
            yield return new WaitForSeconds(0.1f);
            if (dangerCollider != null)
            {
                graphUpdateScene.penaltyDelta = 0;
                graphUpdateScene.Apply();
            }
            gc.tileInfo.RefreshPenalties(tr.position);
            DestroyMe(false);
        }
    }

    /// <summary>
    /// Unlinks the danger from the global lists and from every agent. It also clears the holds on
    /// anything still in colliderList and detaches it from its owner. Recycling is skipped when
    /// noRecycle is passed or destroying was set, but a level transition always recycles.
    /// </summary>
    public void DestroyMe(bool noRecycle)
    {
        gc.dangerList.Remove(this);
        gc.dangerListNoCollider.Remove(this);
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent otherAgent = gc.agentList[i];
            if (otherAgent.dangers.Contains(this))
            {
                otherAgent.dangers.Remove(this);
            }
            if (otherAgent.dangersAvoid.Contains(this))
            {
                otherAgent.dangersAvoid.Remove(this);
            }
            // Every relation to this danger is removed.
            otherAgent.dangerRels.RemoveAll(rel => rel.myDanger == this);
        }
        for (int i = 0; i < colliderList.Count; i++)
        {
            // colliderList can also hold plain objects without an ObjectSprite; those throw here
            // and the empty catch skips them.
            try
            {
                Agent otherAgent = colliderList[i].GetComponent<ObjectSprite>().agent;
                if (otherAgent != null)
                {
                    otherAgent.SetTempDontMove(false);
                }
            }
            catch
            {

            }
        }
        // The owner's link is cleared only if it still points at this danger, so a newer danger on
        // the same object stays attached.
        if (playfieldObject != null && playfieldObject.danger == this)
        {
            playfieldObject.danger = null;
            playfieldObject.hasDanger = false;
        }
        if (gc.activePooling)
        {
            dangerCollider.enabled = false;
        }
        if ((!noRecycle && !destroying) || gc.levelTransitioning)
        {
            go.Recycle();
        }
    }

    /// <summary>
    /// Expected to be called once per frame. For example, timer 0.5 with frames of 0.2 s goes 0.3,
    /// then 0.1, then -0.1, and the danger is destroyed on the third call.
    /// </summary>
    public void UpdateDanger()
    {
        if (timer > 0)
        {
            timer = timer - Time.deltaTime;
            if (timer <= 0)
            {
                DestroyMe(false);
            }
        }
    }

}
