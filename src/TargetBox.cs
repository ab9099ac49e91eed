/*
 * Picks the object a player's target cursor points at and keeps its highlight in step. Physics
 * trigger callbacks feed CollectSprites, which gathers mouseable objects, items and other agents
 * into overObjects while the TargetImage on the same GameObject is visible enough. Each Update
 * then calls TriggerSprite, which keeps the agent's existing target or else takes the nearest
 * candidate, highlights it, and empties the list. SwitchSprite and OnTriggerExit2D remove the
 * highlight from the sprite held in curObjectSprite, and OnTriggerExit2D also clears the agent's
 * target so a new one can be chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetBox : MonoBehaviour
{
    /// <summary>
    /// Candidates gathered by trigger callbacks since the last TriggerSprite, which empties it; an
    /// object can appear twice when Enter and Stay both fire, which does not change the nearest
    /// pick.
    /// </summary>
    public List<PlayfieldObject> overObjects = new List<PlayfieldObject> { };

    public Transform tr;
    public TargetImage targetImage;

    /// <summary>
    /// Sprite currently highlighted for this player, compared by reference to decide whether the
    /// old highlight must be removed.
    /// </summary>
    public ObjectSprite curObjectSprite;

    /// <summary>
    /// Caches the transform and the TargetImage from the same GameObject; every other method
    /// dereferences targetImage.
    /// </summary>
    private void Start()
    {
        tr = transform;
        targetImage = GetComponent<TargetImage>();
    }

    /// <summary>
    /// Removes this player's highlight from curObjectSprite, choosing the exit call by tag: agent
    /// sprites get MouseExitAgent, object and item sprites MouseOrTargetExit. It leaves
    /// curObjectSprite unchanged, so callers reassign or null it themselves.
    /// </summary>
    public void SwitchSprite()
    {
        if (curObjectSprite != null)
        {
            if (curObjectSprite.CompareTag("ObjectRealSprite"))
            {
                // isPlayer - 1 selects this player's slot in targetOver, so isPlayer must be at
                // least 1; player 1 writes slot 0.
                curObjectSprite.targetOver[targetImage.agent.isPlayer - 1] = false;
                curObjectSprite.MouseOrTargetExit(targetImage.agent);
            }
            else if (curObjectSprite.CompareTag("ItemImage"))
            {
                curObjectSprite.targetOver[targetImage.agent.isPlayer - 1] = false;
                curObjectSprite.MouseOrTargetExit(targetImage.agent);
            }
            else if (curObjectSprite.CompareTag("AgentSprite"))
            {
                curObjectSprite.targetOver[targetImage.agent.isPlayer - 1] = false;
                curObjectSprite.MouseExitAgent(targetImage.agent);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        CollectSprites(other, false);
    }

    /// <summary>
    /// Collecting on Stay as well as Enter keeps an already-overlapping object on offer at every
    /// physics step, not only on first contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        CollectSprites(other, true);
    }

    /// <summary>
    /// Adds the PlayfieldObject behind a touched collider to overObjects, but only while the
    /// cursor's alphaVal is above 50 and the object qualifies for its tag.
    /// </summary>
    public void CollectSprites(Collider2D other, bool staying)
    {
        if (other.CompareTag("ObjectRealSprite"))
        {
            var or = other.GetComponent<ObjectSprite>().objectReal;
            // Objects flagged notRealObject are skipped even when mouseable.
            if (!or.notRealObject && or.mouseable && targetImage.alphaVal > 50)
            {
                overObjects.Add(or);
            }
        }
        
        else if (other.CompareTag("ItemImage"))
        {
            var i = other.GetComponent<ObjectSprite>().item;
            if (i.mouseable && targetImage.alphaVal > 50)
            {
                overObjects.Add(i);
            }
        }
        
        else if (other.CompareTag("AgentSprite"))
        {
            var aS = other.GetComponent<AgentColliderBox>().objectSprite;
            // Agent sprites are reached through AgentColliderBox; the cursor's own agent is
            // excluded so it cannot target itself, and no agent is added while the TargetImage has
            // none.
            if (targetImage.agent != null && aS != targetImage.agent.objectSprite && targetImage.alphaVal > 50)
            {
                overObjects.Add(aS.agent);
            }
        }
    }

    /// <summary>
    /// Chooses this frame's target. An existing target wins outright; otherwise the nearest
    /// candidate by 2D distance is taken, so candidates 2.0 and 0.5 units away yield the 0.5 one. A
    /// just-revived agent, or no target and no candidates, leaves the target null, and the list is
    /// emptied whichever branch ran.
    /// </summary>
    public void TriggerSprite()
    {
        if (overObjects.Count > 0 || targetImage.agent.target.playfieldObject != null)
        {
            if (!targetImage.agent.statusEffects.justRevived)
            {
                // Starting at 100000 means only candidates closer than that distance can be
                // chosen.
                float curLowestDist = 100000f;
                PlayfieldObject replacementObj = null;
                // Keeping the current target makes selection sticky: it changes only after
                // something sets it to null, such as OnTriggerExit2D or the justRevived branch.
                if (targetImage.agent.target.playfieldObject != null)
                {
                    replacementObj = targetImage.agent.target.playfieldObject;
                }
                else
                {
                    for (int i = 0; i < overObjects.Count; i++)
                    {
                        float distXZ = Vector2.Distance((Vector2)tr.position, (Vector2)overObjects[i].tr.position);
                        if (distXZ < curLowestDist)
                        {
                            curLowestDist = distXZ;
                            replacementObj = overObjects[i];
                        }
                    }
                }
                if (replacementObj.playfieldObjectType == "ObjectReal")
                {
                    ObjectSprite newObjSprt = replacementObj.objectSprite;
                    // SwitchSprite runs before curObjectSprite is reassigned so the exit reaches
                    // the old sprite; the same sprite is not exited and re-entered, though
                    // MouseOrTargetOver is still called on each pass.
                    if (newObjSprt != curObjectSprite)
                    {
                        SwitchSprite();
                    }

                    curObjectSprite = newObjSprt;
                    targetImage.agent.target.playfieldObject = replacementObj;
                    newObjSprt.targetOver[targetImage.agent.isPlayer - 1] = true;
                    newObjSprt.MouseOrTargetOver(targetImage.agent);
                }
                else if (replacementObj.playfieldObjectType == "Item")
                {
                    ObjectSprite newObjSprt = replacementObj.objectSprite;
                    if (newObjSprt != curObjectSprite)
                    {
                        SwitchSprite();
                    }

                    curObjectSprite = newObjSprt;
                    targetImage.agent.target.playfieldObject = replacementObj;
                    newObjSprt.targetOver[targetImage.agent.isPlayer - 1] = true;
                    newObjSprt.MouseOrTargetOver(targetImage.agent);
                }
                else if (replacementObj.playfieldObjectType == "Agent")
                {
                    // Agents with objectAgent set are not highlighted and the target is left as it
                    // was.
                    if (!((Agent)replacementObj).objectAgent)
                    {
                        ObjectSprite newObjSprt = replacementObj.objectSprite;
                        if (newObjSprt != curObjectSprite)
                        {
                            SwitchSprite();
                        }

                        curObjectSprite = newObjSprt;
                        targetImage.agent.target.playfieldObject = replacementObj;
                        newObjSprt.targetOver[targetImage.agent.isPlayer - 1] = true;
                        // Agents use MouseOverAgent, matching the MouseExitAgent used when they
                        // lose the highlight.
                        newObjSprt.MouseOverAgent(targetImage.agent);
                    }
                }
            }
            else
            {
                targetImage.agent.target.playfieldObject = null;
            }
        }
        else
        {
            targetImage.agent.target.playfieldObject = null;
        }
        overObjects.Clear();
    }

    /// <summary>
    /// Only the collider of the highlighted sprite matters: it loses this player's highlight, and
    /// both curObjectSprite and the agent's target are cleared so the next TriggerSprite picks
    /// afresh.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("ObjectRealSprite"))
        {
            var othObjSpr = other.GetComponent<ObjectSprite>();
            if (othObjSpr == curObjectSprite)
            {
                othObjSpr.targetOver[targetImage.agent.isPlayer - 1] = false;
                othObjSpr.MouseOrTargetExit(targetImage.agent);
                if (curObjectSprite == othObjSpr)
                {
                    curObjectSprite = null;
                    targetImage.agent.target.playfieldObject = null;
                }
            }
        }
        else if (other.CompareTag("ItemImage"))
        {
            var othObjSpr = other.GetComponent<ObjectSprite>();
            if (othObjSpr == curObjectSprite)
            {
                othObjSpr.targetOver[targetImage.agent.isPlayer - 1] = false;
                othObjSpr.MouseOrTargetExit(targetImage.agent);
                if (curObjectSprite == othObjSpr)
                {
                    curObjectSprite = null;
                    targetImage.agent.target.playfieldObject = null;
                }
            }
        }
        else if (other.CompareTag("AgentSprite"))
        {
            var aS = other.GetComponent<AgentColliderBox>().objectSprite;
            if (aS == curObjectSprite)
            {
                aS.targetOver[targetImage.agent.isPlayer - 1] = false;
                aS.MouseExitAgent(targetImage.agent);
                if (curObjectSprite == aS)
                {
                    curObjectSprite = null;
                    targetImage.agent.target.playfieldObject = null;
                }
            }
        }
    }

    private void Update()
    {
        // TriggerSprite dereferences the agent without a check, so it runs only once one is
        // assigned.
        if (targetImage.agent != null)
        {
            TriggerSprite();
        }
        // Once the cursor fades to alphaVal 50 or below no new candidates are collected, and the
        // current sprite's highlight is removed.
        if (targetImage.alphaVal <= 50 && curObjectSprite != null)
        {
            SwitchSprite();
        }
    }
}
