/*
 * Tracks which objects, agents and items are inside the agent's interaction trigger, decides which
 * of them to highlight and act on, and carries out the interact button press. Unity's trigger
 * callbacks feed EnterRange and ExitRange, which maintain TriggerList. EnterDetails then ranks
 * that list into closestObject and closestItem and switches highlights on or off to match.
 * UpdateInteractionHelper prunes the list by distance, reads the interact key, and either starts
 * an interaction locally or sends it to the server; AfterInteract then caches the chosen target.
 * Separately, FixedUpdate uses doorStuck to keep a big, unshrunk agent from pushing into its
 * nearest door or window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Lives on a child of the agent. Awake reads the Agent from transform.parent, so the trigger
/// collider moves with its owner, and every check below reads that owner's state.
/// </summary>
public class InteractionHelper : MonoBehaviour
{

    //Our Stuff
    GameController gc;
    /// <summary>
    /// The owning agent, taken from the parent object in Awake. Distances in the ranking and the
    /// range limits are measured from its transform rather than this helper's.
    /// </summary>
    Agent agent;
    public Transform tr;
    public GameObject go;

    /// <summary>
    /// Every door or window whose sprite entered range while the agent was big and not shrunk. When
    /// the current doorStuck leaves range, ExitRange scans this list for the nearest remaining
    /// entry to take its place.
    /// </summary>
    public List<ObjectReal> doorStuckList = new List<ObjectReal>();

    /// <summary>
    /// Sprites currently in range. EnterRange never adds an object that is already present, so
    /// there are no duplicates. Entries are ObjectRealSprite, AgentSprite or ItemImage objects, and
    /// an agent's collider box is replaced by the agent's sprite before it is stored.
    /// </summary>
    public List<GameObject> TriggerList = new List<GameObject>();
    public List<GameObject> UpdatedTriggerList = new List<GameObject>();
    /// <summary>
    /// The sprite the agent is currently interacting with; null means idle. While it is set,
    /// UpdateInteractionHelper ignores new interact presses and stops the interaction once the
    /// agent moves more than 2 units away.
    /// </summary>
    public GameObject interactionObject;
    public GameObject previousInteractionObject;
    public Agent interactionAgent;
    /// <summary>
    /// Typed caches of interactionObject, filled in by AfterInteract. EnterDetails and the
    /// highlight pass reuse them so they do not have to call GetComponent again when the scanned
    /// sprite is the current target.
    /// </summary>
    public ObjectReal interactionObjectReal;
    public Item interactionItem;
    /// <summary>
    /// When true, leaving the trigger does not end the interaction, because ExitRangeStopInteract
    /// does nothing. It ends only when the agent is more than 30 units from the target on either
    /// axis.
    /// </summary>
    public bool interactingFar;
    /// <summary>
    /// When true, the interaction ends as soon as the agent is more than 1.6 units from the target
    /// on either axis.
    /// </summary>
    public bool interactingCounter;

    public BoxCollider2D boxCollider2D;

    /// <summary>
    /// Running minimum distances for the current EnterDetails scan, one for objects and agents and
    /// one for items. The value 1000 stands for "nothing chosen yet", so any candidate with a real
    /// distance below it can win.
    /// </summary>
    private float highestDistanceObject = 1000f;
    private float highestDistanceItem = 1000f;

    /// <summary>
    /// Blocks the interact press for a single UpdateInteractionHelper call; that method resets it
    /// to false at the end of every call.
    /// </summary>
    public bool justThrewItem;

    public Vector2 previousAgentPos;

    /// <summary>
    /// The GameObject whose sprite was last switched to the "Normal" highlight for this agent. It
    /// is cleared when that object leaves range or when an interaction starts.
    /// </summary>
    public GameObject highlightedObject;
    public bool clientInteracting;
    /// <summary>
    /// Zero when no request is pending. It is set to 0.1 when a client sends an interaction to the
    /// server, then grows by the frame time in each UpdateInteractionHelper call and drops back to
    /// zero once it passes 5.
    /// </summary>
    public float interactingLimbo;

    /// <summary>
    /// Scratch list that lets UpdateInteractionHelper collect distant entries while it loops over
    /// TriggerList and remove them after the loop, without altering the list mid-scan.
    /// </summary>
    List<GameObject> triggerListRemovals = new List<GameObject>();

    /// <summary>
    /// The nearest door or window in doorStuckList, measured from this helper's transform.
    /// FixedUpdate uses it to block the agent's movement. A doorStuckDist of 9999 means no door is
    /// tracked.
    /// </summary>
    public ObjectReal doorStuck = null;
    public float doorStuckDist = 9999f;

    /// <summary>
    /// True for one frame after AfterInteract runs. During that frame ExitRange keeps non-door
    /// objects in TriggerList instead of dropping them.
    /// </summary>
    public bool justStartedInteracting;

    /// <summary>
    /// Results of the last EnterDetails ranking: the agent or object, and the item, that an
    /// interact press would target. UpdateInteractionHelper tries closestItem first when both are
    /// set.
    /// </summary>
    public GameObject closestObject;
    public GameObject closestItem;

    /// <summary>
    /// Caches references once. transform.parent must carry an Agent; without one, agent stays null
    /// and the first check that reads it throws.
    /// </summary>
    void Awake()
    {

        gc = GameController.gameController;
        tr = this.transform;
        go = this.gameObject;

        boxCollider2D = this.GetComponent<BoxCollider2D>();
        agent = transform.parent.GetComponent<Agent>();

        doorStuckDist = 9999f;
    }

    /// <summary>
    /// Returns every tracking field to its starting value so the helper can be reused for a fresh
    /// agent state. Coroutines that are already running are not stopped here, so a running
    /// RefreshMe can still set doRefresh back to true for the rest of its eight frames.
    /// </summary>
    public void RevertAllVars()
    {
        TriggerList.Clear();
        UpdatedTriggerList.Clear();
        interactionObject = null;
        previousInteractionObject = null;
        interactionAgent = null;
        interactionObjectReal = null;
        interactionItem = null;
        interactingFar = false;
        interactingCounter = false;
        justThrewItem = false;
        previousAgentPos = Vector2.zero;
        highlightedObject = null;
        clientInteracting = false;
        interactingLimbo = 0;
        highestDistanceObject = 1000f;
        closestObject = null;
        highestDistanceItem = 1000f;
        closestItem = null;

        doRefresh = false;
        doorStuck = null;
        doorStuckDist = 9999f;

        doorStuckList.Clear();
    }

    /// <summary>
    /// Adds a sprite to TriggerList when it is an object, agent or item sprite, and records doors
    /// for a big agent. Nothing is recorded until gc.loadComplete is set, so objects that overlap
    /// before then are only added by a later trigger call.
    /// </summary>
    public void EnterRange(GameObject myObject)
    {
        if (!gc.loadComplete) {
            return;
        }

        // An agent's collider box is swapped for the agent's sprite object, so the same agent is
        // stored under one object however it was detected.
        if (myObject.CompareTag("AgentSprite"))
        {
            myObject = myObject.GetComponent<AgentColliderBox>().objectSprite.go;
        }

        // Duplicate check: an object that is already tracked is ignored, which also keeps
        // doorStuckList from receiving the same door twice.
        for (int i = 0; i < TriggerList.Count; i++)
        {
            if (TriggerList[i] == myObject)
            {
                return;
            }
        }
        if (myObject.CompareTag("ObjectRealSprite") || myObject.CompareTag("AgentSprite") || myObject.CompareTag("ItemImage"))
        {
            bool addMe = true;

            // The agent's own sprite is never added, and neither is any agent that is currently in
            // combat.
            if (myObject.CompareTag("AgentSprite"))
            {
                if (tr.parent.gameObject == myObject.GetComponent<ObjectSprite>().agent.go)
                {
                    addMe = false;
                }
                else if (myObject.GetComponent<ObjectSprite>().agent.inCombat)
                {
                    addMe = false;
                }
            }


            if (addMe)
            {
                TriggerList.Add(myObject);

                // Applies only to a big agent that is not shrunk. Doors and windows in range are
                // remembered, and the nearest becomes doorStuck. For example, doors entering at
                // distances 0.9 and then 0.5 leave doorStuck on the 0.5 one. A sprite that lacks
                // an ObjectSprite or an objectReal throws here, and the empty catch skips it.
                if (agent.bigCollider && !agent.shrunk && myObject.CompareTag("ObjectRealSprite")) {
                    try {
                        ObjectReal theObjectReal = myObject.GetComponent<ObjectSprite>().objectReal;
                        if (theObjectReal.isDoor || theObjectReal.isWindow) {
                            float distance = Vector2.Distance(tr.position, theObjectReal.tr.position);
                            doorStuckList.Add(theObjectReal);
                            if (distance < doorStuckDist) {
                                doorStuck = theObjectReal;
                                doorStuckDist = distance;
                            }
                        }
                    } catch {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stay events are ignored except during the eight-frame window that RefreshMe opens. During
    /// that window, objects that stayed inside the trigger get re-ranked even though no new enter
    /// event arrives for them.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (doRefresh) {
            EnterDetails(other);
        }
    }

    /// <summary>
    /// Each new overlap registers the sprite and then re-ranks the whole list.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        EnterDetails(other);
    }

    /// <summary>
    /// Registers the collider's object and then, for an eligible player, ranks TriggerList in two
    /// passes. The first pass picks closestObject from agents and objects and closestItem from
    /// items, using distance together with priority, state and line-of-sight rules. The second pass
    /// highlights the winner and switches highlights off on every other interactable entry.
    /// </summary>
    void EnterDetails(Collider2D other)
    {

        EnterRange(other.gameObject);

        // Ranking runs only for a player agent (isPlayer above zero) that is alive, not a ghost,
        // and not charging, frozen, disappeared or challenged to a fight. In any other case the
        // previous closest picks and highlights are left as they were.
        if (agent.isPlayer > 0 && !agent.dead && TriggerList.Count > 0 && !agent.ghost && !agent.chargingForward && !agent.frozen && !agent.disappeared && agent.challengedToFight == 0 && gc.loadComplete)
        {
            // The results are rebuilt from scratch on every call, so a target that no longer
            // qualifies drops out instead of lingering.
            closestObject = null;
            closestItem = null;
            highestDistanceItem = 1000f;
            highestDistanceObject = 1000f;
            // alreadyFoundNormal becomes true once a normal-priority target has been seen in this
            // pass; after that, low-priority objects and agents can no longer win. foundItem marks
            // that the currently chosen item cannot fit in the inventory, which lets a later
            // eligible object or agent replace it whatever its distance.
            bool alreadyFoundNormal = false;
            bool foundItem = false;

            for (int i = 0; i < TriggerList.Count; i++)
            {
                GameObject theGo = TriggerList[i];

                if (theGo != null)
                {

                    if (theGo.CompareTag("AgentSprite") || theGo.CompareTag("ObjectRealSprite"))
                    {
                        // Distance is measured from the agent's transform, not from this helper's.
                        float dist = Vector2.Distance(agent.tr.position, theGo.transform.position);


                        //Easier to cache something than to try and run GetComponent in every if statement
                        ObjectReal theObjectReal = null;
                        Agent theAgent = null;

                        // When set, lowPrioritySkip lets the first normal-priority target win even
                        // if it is farther away than the current best, because the distance
                        // comparison is bypassed. It is cleared again once an object passes its
                        // checks.
                        bool lowPrioritySkip = false;

                        try
                        {
                            if (theGo.CompareTag("ObjectRealSprite"))
                            {
                                // Reuses the cached component when this sprite is the current
                                // interaction target.
                                if (interactionObject == theGo && interactionObjectReal != null)
                                {
                                    theObjectReal = interactionObjectReal;
                                }
                                else
                                {
                                    //Try to get the regular Object Real. If that doesn't work, try and get the subclass of ObjectRealTemplate (Counter, etc)
                                    theObjectReal = theGo.transform.parent.GetComponent<ObjectReal>();

                                    // Some objects sit one level deeper in the hierarchy, so the
                                    // grandparent is tried whenever the parent has no ObjectReal.
                                    if (theObjectReal == null)
                                    {
                                        theObjectReal = theGo.transform.parent.transform.parent.GetComponent<ObjectReal>();
                                    }
                                }

                                // Handles the first normal-priority object in the pass. An
                                // interactable one marks the pass as having a normal target,
                                // except while the agent is mind-controlling.
                                if (!alreadyFoundNormal && !theObjectReal.lowInteractionPriority)
                                {
                                    lowPrioritySkip = true;
                                    if (theObjectReal.interactable && !agent.mindControlling)
                                    {
                                        alreadyFoundNormal = true;
                                        try
                                        {
                                            // Counters and bars count as normal targets only when
                                            // canInteractCounter accepts their attendant.
                                            // Otherwise their distance becomes 1000 so they cannot
                                            // win on distance. For example, a counter 0.6 away
                                            // with no counterAgent ends up with dist 1000 and
                                            // lowPrioritySkip false.
                                            if (theObjectReal.objectName == "Counter" || theObjectReal.objectName == "Bars")
                                            {
                                                alreadyFoundNormal = canInteractCounter(theObjectReal);
                                                lowPrioritySkip = alreadyFoundNormal;
                                                if (!alreadyFoundNormal)
                                                {
                                                    dist = 1000f;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            Debug.LogError("InteractionHelper Error 8-x " + theGo + " - " + theObjectReal);
                                        }
                                    }
                                }


                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Agent priority is recomputed on every scan and written onto the
                            // agent itself. Other players and this agent's own employees become
                            // low priority unless they are ghosts, are on a GoHere job, or are
                            // bodyguarded while this agent has the Bodyguard trait. Dead agents
                            // become low priority unless that same bodyguard exception applies.
                            if (theGo.CompareTag("AgentSprite"))
                            {
                                if (interactionAgent == theGo && interactionAgent != null)
                                {
                                    theAgent = interactionAgent;
                                }
                                else
                                {
                                    theAgent = theGo.GetComponent<ObjectSprite>().agent;
                                }

                                if ((theAgent.isPlayer != 0 || theAgent.employer == agent) && !theAgent.ghost && (!theAgent.oma.bodyGuarded || !agent.statusEffects.hasTrait("Bodyguard")) && theAgent.jobCode != jobType.GoHere)
                                {
                                    theAgent.lowInteractionPriority = true;
                                }
                                else
                                {
                                    theAgent.lowInteractionPriority = false;
                                }

                                if (theAgent.dead && (!theAgent.oma.bodyGuarded || !agent.statusEffects.hasTrait("Bodyguard")))
                                {
                                    theAgent.lowInteractionPriority = true;
                                }

                                // The first normal-priority agent claims the pass in the same way
                                // the first normal object does.
                                if (!alreadyFoundNormal && !theAgent.lowInteractionPriority)
                                {
                                    lowPrioritySkip = true;
                                    alreadyFoundNormal = true;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 2");
                        }

                        //Now that we've done all the Gets, finish prioritizing
                        if ((dist < highestDistanceObject | lowPrioritySkip | foundItem))
                        {
                            bool goodInteract = true;

                            try
                            {
                                // An object is rejected when it is not interactable, is burning,
                                // is temporarily locked, when the agent is hidden, or when it is a
                                // destroyed door or window. A hidden mesh pushes its distance to
                                // 1000, and such an object can only be chosen while nothing else
                                // has been chosen yet.
                                if (theGo.CompareTag("ObjectRealSprite") && theObjectReal != null)
                                {
                                    if (!theObjectReal.interactable || theObjectReal.fire != null || theObjectReal.tempNoInteractions)
                                    {
                                        goodInteract = false;
                                    }

                                    if (agent.oma.hidden) {
                                        goodInteract = false;
                                    }

                                    if (!theObjectReal.objectMeshRenderer.enabled)
                                    {
                                        dist = 1000f;
                                        if (closestObject != null)
                                        {
                                            goodInteract = false;
                                        }
                                    }

                                    if (theObjectReal.isWindow || theObjectReal.isDoor) {
                                        if (theObjectReal.destroyed) {
                                            goodInteract = false;
                                        }
                                    }

                                    // Once a normal target exists, a low-priority object cannot
                                    // replace it.
                                    if (alreadyFoundNormal && theObjectReal.lowInteractionPriority) {
                                        goodInteract = false;
                                    }

                                    if (goodInteract) {
                                        // Line of sight is required, except for the current
                                        // interaction target, doors and counters.
                                        if (interactionObject != theGo) {
                                            if (!agent.movement.HasLOSObject360(theObjectReal) && theObjectReal.objectName != "Door" && theObjectReal.objectName != "Counter") {
                                                goodInteract = false;
                                            }
                                        }


                                        // Clears lowPrioritySkip. A counter resets foundItem
                                        // without dropping the item, so the unfittable item stays
                                        // chosen. Any other object in this branch removes an
                                        // unfittable item from closestItem.
                                        lowPrioritySkip = false;
                                        if (theObjectReal.objectName == "Counter") {
                                            foundItem = false;
                                        }
                                        if (foundItem) {
                                            closestItem = null;
                                            foundItem = false;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 3");
                            }

                            try
                            {
                                // An agent is rejected when it is dead (unless it is bodyguarded
                                // and this agent is a Bodyguard), when it is out of line of sight
                                // and is neither the current target nor a ghost, or when it is low
                                // priority after a normal target has been found.
                                if ((theGo.CompareTag("AgentSprite") | foundItem) && theAgent != null)
                                {
                                    if (theAgent.dead && (!theAgent.oma.bodyGuarded || !agent.statusEffects.hasTrait("Bodyguard"))) {
                                        goodInteract = false;
                                    }
                                    else if (interactionAgent != theAgent && !agent.movement.HasLOSObject360(theAgent) && !theAgent.ghost) {
                                        goodInteract = false;
                                    }

                                    if (alreadyFoundNormal && theAgent.lowInteractionPriority) {
                                        goodInteract = false;
                                    }
                                }



                                // The winner records its distance as the new minimum and displaces
                                // any item that was flagged as unable to fit.
                                if (goodInteract)
                                {
                                    highestDistanceObject = dist;
                                    closestObject = theGo;

                                    if (foundItem)
                                    {
                                        closestItem = null;
                                        foundItem = false;
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 4");
                            }
                        }
                    }
                    else if (theGo.CompareTag("ItemImage"))
                    {
                        try
                        {
                            Item theItem;
                            if (interactionObject == theGo && interactionItem != null)
                            {
                                theItem = interactionItem;
                            }
                            else
                            {
                                theItem = theGo.transform.parent.GetComponent<Item>();
                            }
                            float dist = Vector2.Distance(agent.tr.position, theItem.tr.position);
                            // Quest items get distance 0, so they beat any other item in range
                            // that is not itself a quest item.
                            if (agent.inventory.QuestItemCheck(theItem.itemName)) {
                                dist = 0;
                            }
                            // Only interactable items whose inventory type is not "NonItem"
                            // qualify.
                            if (dist < highestDistanceItem && theItem.interactable && theItem.invItem.itemType != "NonItem")
                            {
                                bool goodInteract = true;

                                //Highest distance item - LOS
                                if (interactionItem != theItem && !agent.movement.HasLOSItemInteract(theItem))
                                {
                                    goodInteract = false;
                                }

                                // An item that will not fit in the inventory is chosen only if no
                                // item has been chosen yet and no normal target exists. It is then
                                // flagged through foundItem, so any eligible object or agent later
                                // in the list displaces it.
                                if (!agent.inventory.hasEmptySlotForItem(theItem.invItem))
                                {
                                    if (closestItem != null | alreadyFoundNormal)
                                    {
                                        goodInteract = false;
                                    }
                                    else
                                    {
                                        foundItem = true;
                                    }
                                }
                                else
                                {
                                    // An item that fits clears the flag, so it cannot be displaced
                                    // that way.
                                    foundItem = false;
                                }


                                if (goodInteract)
                                {
                                    highestDistanceItem = dist;
                                    closestItem = theGo;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 5");
                        }
                    }
                }
            }


            //We need to turn everything back off first so we don't have flickering on-off-on-off again as we loop through the below loop
            for (int i = 0; i < TriggerList.Count; i++)
            {
                GameObject theGo = TriggerList[i];

                if (theGo != null)
                {
                    // The chosen item gets the "Normal" highlight. curShader is indexed by
                    // isPlayer - 1, which the isPlayer > 0 guard above keeps in range. While an
                    // item interaction is cached, that cached item is highlighted instead, and
                    // only when it is not already "Normal" for this slot.
                    if (theGo == closestItem)
                    {
                        try
                        {
                            if (interactionItem != null)
                            {
                                if (agent.localPlayer && !interactionItem.cantPickUp && interactionItem.objectSprite.curShader[agent.isPlayer - 1] != "Normal")
                                {
                                    if (!gc.cinematic) {
                                        interactionItem.objectSprite.SetHighlight("Normal", agent);
                                    }
                                    highlightedObject = interactionItem.go;
                                }
                            }
                            else
                            {

                                // Items flagged cantPickUp are never highlighted. gc.cinematic
                                // suppresses the visual change, but highlightedObject is still
                                // recorded.
                                bool skipMe = false;
                                ObjectSprite theSprite = theGo.GetComponent<ObjectSprite>();
                                Item theItem = theSprite.item;
                                if (theItem != null && theItem.cantPickUp) {
                                    skipMe = true;
                                }

                                if (!skipMe) {
                                    if (!gc.cinematic) {
                                        theSprite.SetHighlight("Normal", agent);
                                    }
                                    highlightedObject = theGo;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("InteractionHelper Error 6");
                        }
                    }
                    else
                    {
                        bool goodHighlight = true;

                        // Decides whether an agent may be highlighted at all. The check is skipped
                        // only for a dead, bodyguarded agent when this agent has the Bodyguard
                        // trait. Otherwise an agent with no goals that is not mind-controlled is
                        // refused, as is one that is dead, fighting, fleeing, leaving, hostile,
                        // warning, stunned, busy, hidden or challenged.
                        if (theGo.CompareTag("AgentSprite"))
                        {
                            try {

                                Agent theAgent;
                                if (interactionAgent != null) {
                                    theAgent = interactionAgent;
                                } else {
                                    theAgent = theGo.GetComponent<ObjectSprite>().agent;
                                }

                                if (!theAgent.dead || !theAgent.oma.bodyGuarded || !agent.statusEffects.hasTrait("Bodyguard")) {
                                    if (theAgent.brain.Goals.Count > 0 | theAgent.oma.mindControlled) {
                                        // The refusal list closely follows CanInteractWithAgent,
                                        // but it lacks the Ruckus, already-interacting, commander
                                        // and living-player entries.
                                        relStatus relCode = theAgent.relationships.GetRelCode(agent);
                                        if (theAgent.dead
                                        || theAgent.mostRecentGoalCode == goalType.Battle && theAgent.questGiverQuest == null 
                                        || theAgent.mostRecentGoalCode == goalType.Flee && theAgent.questGiverQuest == null && relCode != relStatus.Aligned 
                                        || theAgent.mostRecentGoalCode == goalType.FleeDanger && theAgent.questGiverQuest == null && relCode != relStatus.Aligned 
                                        || theAgent.mostRecentGoalCode == goalType.WalkToExit 
                                        || relCode == relStatus.Hostile && theAgent.isPlayer == 0 && !theAgent.mechEmpty 
                                        || theAgent.canWarn != null && !theAgent.gangLeader && !theAgent.copBot && !agent.statusEffects.hasTrait("Mugger") && !agent.statusEffects.hasTrait("Mugger2")
                                        || theAgent.frozen
                                        || theAgent.dizzy
                                        || theAgent.electrocuted
                                        || theAgent.listeningToAgentsJoke != null
                                        || theAgent.isOperating
                                        || theAgent.disappeared
                                        || theAgent.oma.hidden
                                        || theAgent.challengedToFight != 0) {
                                            goodHighlight = false;
                                        }
                                    } else {
                                        goodHighlight = false;
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 7");
                            }
                        }

                        // The object is highlighted only when no item was chosen, so items take
                        // precedence on screen as well as on the interact press.
                        if (theGo == closestObject && closestItem == null && goodHighlight)
                        {
                            PlayfieldObject tempPlayfieldObject = null;
                            try
                            {
                                // The playfield object is resolved from the cached interaction
                                // target first, then from the sprite's parent, and finally from
                                // the sprite's own playFieldObject link.
                                if (interactionAgent != null)
                                {
                                    tempPlayfieldObject = interactionAgent;
                                }
                                else if (interactionObjectReal != null)
                                {
                                    tempPlayfieldObject = interactionObjectReal;
                                }
                                else if (interactionItem != null)
                                {
                                    tempPlayfieldObject = interactionItem;
                                }
                                else
                                {
                                    tempPlayfieldObject = theGo.transform.parent.GetComponent<PlayfieldObject>();
                                }

                                if (tempPlayfieldObject == null)
                                {
                                    tempPlayfieldObject = theGo.GetComponent<ObjectSprite>().playFieldObject;
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-1 " + theGo + " - " + tempPlayfieldObject);
                            }

                            bool canInteract = true;

                            try
                            {
                                if (tempPlayfieldObject.objectName == "Counter" || tempPlayfieldObject.objectName == "Bars")
                                {
                                    canInteract = canInteractCounter(tempPlayfieldObject);
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-2 " + theGo + " - " + tempPlayfieldObject);
                            }

                            try
                            {
                                // In co-op, four-player or online games, another player who is not
                                // a ghost is never highlighted.
                                if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
                                {
                                    Agent interactionObjectAgent = null;
                                    if (interactionAgent != null)
                                    {
                                        interactionObjectAgent = interactionAgent;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            interactionObjectAgent = theGo.GetComponent<ObjectSprite>().agent;
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    if (interactionObjectAgent != null && interactionObjectAgent.isPlayer > 0 && !interactionObjectAgent.ghost)
                                    {
                                        canInteract = false;
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-3 " + theGo + " - " + tempPlayfieldObject);
                            }

                            //Finally highlight
                            try
                            {
                                // Only a locally controlled agent shows highlights. The target
                                // must be interactable, not locked, free of any interacting agent
                                // and commander, and not already "Normal" for this player slot.
                                if (agent.localPlayer)
                                {
                                    if (tempPlayfieldObject.interactable && !tempPlayfieldObject.tempNoInteractions && canInteract && tempPlayfieldObject.interactingAgent == null && tempPlayfieldObject.objectSprite.curShader[agent.isPlayer - 1] != "Normal" && tempPlayfieldObject.commander == null && !tempPlayfieldObject.someoneInteracting)
                                    {
                                        if (!gc.cinematic) {
                                            tempPlayfieldObject.objectSprite.SetHighlight("Normal", agent);
                                        }
                                        highlightedObject = tempPlayfieldObject.go;
                                    }


                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 8-4 " + theGo + " - " + tempPlayfieldObject);
                            }
                        }
                        else
                        {
                            // Every other interactable entry is switched off for this agent. That
                            // includes a closestObject that failed the highlight checks or lost
                            // out to an item.
                            try
                            {
                                PlayfieldObject tempPlayfieldObject = null;

                                if (interactionAgent != null)
                                {
                                    tempPlayfieldObject = interactionAgent;
                                }
                                else if (interactionObjectReal != null)
                                {
                                    tempPlayfieldObject = interactionObjectReal;
                                }
                                else if (interactionItem != null)
                                {
                                    tempPlayfieldObject = interactionItem;
                                }
                                else
                                {
                                    tempPlayfieldObject = theGo.transform.parent.GetComponent<PlayfieldObject>();
                                }

                                if (tempPlayfieldObject == null)
                                {
                                    tempPlayfieldObject = theGo.GetComponent<ObjectSprite>().playFieldObject;
                                }

                                if (tempPlayfieldObject.interactable)
                                {
                                    tempPlayfieldObject.objectSprite.SetHighlight("Off", agent);
                                }
                            }
                            catch
                            {
                                Debug.LogError("InteractionHelper Error 9");
                            }
                        }

                    }
                }
                    
            }
        }
    }


    /// <summary>
    /// Decides whether a counter or bars can be used by checking its attendant, counterAgent. With
    /// no attendant, or with one at 0.84 units or more, the result is false. For example, an
    /// attendant 0.5 away who is alive, idle and calm gives true. The attendant must also not be
    /// dead, fighting, fleeing, leaving, hostile, on a Ruckus job, stunned, busy with someone, a
    /// player, or challenged to a fight.
    /// </summary>
    public bool canInteractCounter(PlayfieldObject myPlayfieldObject) {
        bool canInteract = true;
        if (myPlayfieldObject.counterAgent != null) {
            Agent A = myPlayfieldObject.counterAgent;
            if (Vector2.Distance(myPlayfieldObject.tr.position, A.tr.position) < 0.84f) {
                if (A.dead) {
                    canInteract = false;
                } else {
                    relStatus relCode = A.relationships.GetRelCode(agent);
                    if (A.mostRecentGoalCode == goalType.Battle && A.questGiverQuest == null
                                        || A.mostRecentGoalCode == goalType.Flee && A.questGiverQuest == null && relCode != relStatus.Aligned
                                        || A.mostRecentGoalCode == goalType.FleeDanger && A.questGiverQuest == null && relCode != relStatus.Aligned
                                        || A.mostRecentGoalCode == goalType.WalkToExit
                                        || relCode == relStatus.Hostile && A.isPlayer == 0 && !A.mechEmpty
                                        || A.jobCode == jobType.Ruckus
                                        || A.canWarn != null && !A.gangLeader && !A.copBot && !agent.statusEffects.hasTrait("Mugger") && !agent.statusEffects.hasTrait("Mugger2")
                                        || A.frozen
                                        || A.dizzy
                                        || A.electrocuted
                                        || A.listeningToAgentsJoke != null
                                        || A.isOperating
                                        || A.disappeared
                                        || A.interactingAgent != null
                                        || A.isPlayer > 0
                                        || A.challengedToFight != 0) {
                        canInteract = false;
                    }
                }
            } else {
                canInteract = false;
            }
        } else {
            canInteract = false;
        }
        return canInteract;
    }

    /// <summary>
    /// Removes the departing sprite from range, then opens the eight-frame refresh window so the
    /// objects still inside get re-ranked through OnTriggerStay2D. This is skipped while the agent
    /// is disappeared, inactive or being reverted; Unity cannot start a coroutine on an inactive
    /// object.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {

        GameObject myObject = other.gameObject;

        if (other.gameObject.CompareTag("AgentSprite"))
        {
            myObject = other.GetComponent<AgentColliderBox>().objectSprite.go;
        }

        ExitRange(myObject);

        if (!agent.disappeared && go.activeSelf && !agent.revertingAgent) {
            
            // A refresh that is already running is restarted rather than stacked, so the window
            // always counts from the latest exit.
            if (refreshMeCoroutine != null) {
                StopCoroutine(refreshMeCoroutine);
                refreshMeCoroutine = null;
            }

            refreshMeCoroutine = StartCoroutine(RefreshMe());
        }
    }

    Coroutine refreshMeCoroutine;

    /// <summary>
    /// Keeps doRefresh true for eight frames and then sets it back to false.
    /// </summary>
    public IEnumerator RefreshMe() {
        for (int i = 0; i < 8; i++) {
            doRefresh = true;
            yield return null;
        }
        doRefresh = false;
    }

    /// <summary>
    /// Drops a sprite from range and undoes what EnterRange and EnterDetails built for it: door
    /// tracking, the highlight, the current interaction and the closest picks. Given null, it only
    /// removes the first null entry from TriggerList.
    /// </summary>
    public void ExitRange(GameObject myObject){
        if (myObject == null) {
            TriggerList.Remove(myObject);
            return;
        }
        if (myObject.CompareTag("ObjectRealSprite") || myObject.CompareTag("AgentSprite") || myObject.CompareTag("ItemImage"))
        {

            // In the frame after an interaction starts, any object other than a door stays
            // tracked, so an exit reported during that frame does not drop it.
            if (justStartedInteracting) {
                bool stayHere = true;
                if (myObject.CompareTag("ObjectRealSprite")) {
                    try {
                        ObjectReal theObjectReal = myObject.GetComponent<ObjectSprite>().objectReal;
                        if (theObjectReal.isDoor) {
                            stayHere = false;
                        }
                    } catch {

                    }
                }
                
                if (stayHere) {
                    return;
                }
            }

            TriggerList.Remove(myObject);

            if (agent.bigCollider && !agent.shrunk && myObject.CompareTag("ObjectRealSprite")) {
                try {
                    ObjectReal theObjectReal = myObject.GetComponent<ObjectSprite>().objectReal;
                    if (theObjectReal.isDoor || theObjectReal.isWindow) {
                        doorStuckList.Remove(theObjectReal);
                        // When the tracked door leaves range, the collider radius returns to 0.24
                        // (only at a sprite scale of 1 or less), agent.doorStuck resets, and the
                        // nearest remaining door in doorStuckList takes over. For example,
                        // remaining doors at 1.2 and 0.7 make the 0.7 one the new doorStuck.
                        if (doorStuck == theObjectReal) {
                            doorStuck = null;
                            doorStuckDist = 9999f;

                            if (agent.agentSpriteTransform.localScale.x <= 1f) {
                                agent.agentCollider.radius = 0.24f;
                            }

                            agent.doorStuck = 0;

                            if (doorStuckList.Count > 0) {
                                float acceptedDist = 9999f;
                                ObjectReal acceptedDoor = null;
                                for (int i = 0; i < doorStuckList.Count; i++) {
                                    float dist = Vector2.Distance(tr.position, doorStuckList[i].tr.position);
                                    if (dist < acceptedDist) {
                                        acceptedDoor = doorStuckList[i];
                                        acceptedDist = dist;
                                    }
                                }
                                if (acceptedDoor != null) {
                                    doorStuck = acceptedDoor;
                                    doorStuckDist = acceptedDist;
                                }
                            }
                        }
                    }
                } catch {

                }
            }


            try {
                myObject.GetComponent<ObjectSprite>().SetHighlight("Off", agent);
            } catch {

            }

            // If the highlighted object is the one leaving, or if the lookup throws,
            // highlightedObject is cleared.
            try
            {
                if (myObject.GetComponent<ObjectSprite>().playFieldObject.go == highlightedObject)
                {
                    highlightedObject = null;
                }
            }
            catch
            {
                highlightedObject = null;
            }

            // Leaving range stops the current interaction. On a client, though, an agent sprite
            // leaving does not stop it; only the server stops those.
            if (interactionObject != null) {
                if (gc.serverPlayer || !myObject.CompareTag("AgentSprite")) {
                    if (myObject == interactionObject) {
                        ExitRangeStopInteract();
                    }
                }
            }

            // At most one pick is cleared, and the item is checked first.
            if (closestItem == myObject) {
                closestItem = null;
            }
            else if (closestObject == myObject) {
                closestObject = null;
            }
        }
    }

    /// <summary>
    /// Stops the current interaction unless it is a far one. The target is flagged exitingRange and
    /// told that this agent is its interacting agent for the duration of StopInteraction, after
    /// which the flag is cleared. Item targets are not handled here, and interactionObject must not
    /// be null.
    /// </summary>
    public void ExitRangeStopInteract() {
        if (!interactingFar) {
            if (interactionObject.CompareTag("ObjectRealSprite")) {
                PlayfieldObject tempPlayfieldObject = interactionObject.transform.parent.GetComponent<PlayfieldObject>();
                tempPlayfieldObject.exitingRange = true;
                tempPlayfieldObject.interactingAgent = agent;
                tempPlayfieldObject.StopInteraction();
                tempPlayfieldObject.exitingRange = false;

            }
            else if (interactionObject.CompareTag("AgentSprite")) {
                PlayfieldObject tempPlayfieldObject = interactionObject.GetComponent<ObjectSprite>().playFieldObject;
                tempPlayfieldObject.exitingRange = true;
                tempPlayfieldObject.interactingAgent = agent;
                tempPlayfieldObject.StopInteraction();
                tempPlayfieldObject.exitingRange = false;
            }
        }
    }

    /// <summary>
    /// Empties TriggerList by calling ExitRange on its first entry again and again. The foreach
    /// breaks immediately, so the list is never enumerated while ExitRange changes it. At most 50
    /// passes run, so entries that ExitRange keeps, such as those held during
    /// justStartedInteracting, cannot make it loop forever.
    /// </summary>
    public void ExitRangeAll()
    {
        for (int i = 0; TriggerList.Count > 0 && i < 50; i++)
        {
            foreach (GameObject B in TriggerList)
            {
                ExitRange(B);
                break;
            }
        }
    }

    /// <summary>
    /// The final check before starting an interaction with an agent. A ghost player that nobody is
    /// interacting with is accepted first, and so is a dead bodyguarded agent when this agent has
    /// the Bodyguard trait. Other dead agents, idle agents that have no goals and are not
    /// mind-controlled, and agents in any blocking state are refused. The language check comes
    /// last, so the "CantSpeakEnglish" line is only spoken once every other check has passed.
    /// </summary>
    public bool CanInteractWithAgent(Agent otherAgent) {
        relStatus relCode = otherAgent.relationships.GetRelCode(agent);

        if (otherAgent.isPlayer != 0 && otherAgent.ghost && otherAgent.interactingAgent == null) {
            return true;
        }
        if (otherAgent.oma.bodyGuarded && agent.statusEffects.hasTrait("Bodyguard") && otherAgent.dead) {
            return true;
        }
        if (otherAgent.dead) {
            return false;
        }
        if (otherAgent.brain.Goals.Count == 0 && !otherAgent.oma.mindControlled) {
            return false;
        }
        // A commanded agent is open only to its commander, and a living player who is not a ghost
        // is always refused.
        if (otherAgent.mostRecentGoalCode == goalType.Battle && otherAgent.questGiverQuest == null
                            || otherAgent.mostRecentGoalCode == goalType.Flee && otherAgent.questGiverQuest == null && relCode != relStatus.Aligned
                            || otherAgent.mostRecentGoalCode == goalType.FleeDanger && otherAgent.questGiverQuest == null && relCode != relStatus.Aligned
                            || otherAgent.mostRecentGoalCode == goalType.WalkToExit
                            || relCode == relStatus.Hostile && otherAgent.isPlayer == 0 && !otherAgent.mechEmpty
                            || otherAgent.jobCode == jobType.Ruckus
                            || otherAgent.canWarn != null && !otherAgent.gangLeader && !otherAgent.copBot && !agent.statusEffects.hasTrait("Mugger") && !agent.statusEffects.hasTrait("Mugger2")
                            || otherAgent.frozen
                            || otherAgent.dizzy
                            || otherAgent.electrocuted
                            || otherAgent.listeningToAgentsJoke != null
                            || otherAgent.isOperating
                            || otherAgent.disappeared
                            || otherAgent.oma.hidden 
                            || otherAgent.interactingAgent != null
                            || otherAgent.commander != null && otherAgent.commander != agent
                            || otherAgent.isPlayer > 0 && !otherAgent.ghost
                            || otherAgent.challengedToFight != 0) {
            return false;
        }
        if (!agent.CanUnderstandEachOther(otherAgent, true, true)) {
            agent.SayDialogue("CantSpeakEnglish");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Handles an interaction request from this agent and answers through
    /// objectMult.InteractSuccess or InteractFail. A target that is already in use or inactive
    /// fails at once. An item only needs to not be mid-pickup, and it reports nothing here. An
    /// object must not be destroyed or being destroyed. An agent must be alive, or bodyguarded for
    /// a Bodyguard, and must not be getting arrested or bitten.
    /// </summary>
    public void ClientInteract(PlayfieldObject myObject) {
        Debug.Log("ClientInteract: " + agent + " - " + myObject);
        if (myObject.interactingAgent == null && !myObject.someoneInteracting && myObject.go.activeSelf)
        {
            if (myObject.playfieldObjectType == "Item")
            {
                Item myItem = (Item)myObject;
                if (!myItem.pickingUp) {
                    myItem.Interact(agent);
                }
            }
            else if (myObject.playfieldObjectType == "ObjectReal")
            {
                ObjectReal myObjectReal = (ObjectReal)myObject;
                if (!myObjectReal.destroyed && !myObjectReal.destroying)
                {
                    // For a counter, the attendant must be free and must pass canInteractCounter.
                    // The attendant is then claimed for this agent together with the counter, so
                    // other requests see it as busy.
                    if (myObjectReal.counterAgent != null)
                    {
                        if (myObject.counterAgent.someoneInteracting || !canInteractCounter(myObject))
                        {
                            agent.objectMult.InteractFail(myObject);
                            return;
                        }
                        myObjectReal.counterAgent.interactingAgent = agent;
                        myObjectReal.counterAgent.someoneInteracting = true;
                    }
                    agent.objectMult.InteractSuccess(myObjectReal);

                    myObject.interactingAgent = agent;
                    myObject.someoneInteracting = true;

                    GameController.gameController.playerAgent.SetCheckUseWithItemsAgain(myObjectReal);

                    // On success the trigger box grows to 1.7 by 1.7, which keeps the target
                    // inside the trigger during the interaction.
                    boxCollider2D.size = new Vector2(1.7f, 1.7f);
                }
                else
                {
                    agent.objectMult.InteractFail(myObject);
                }
            }
            else if (myObject.playfieldObjectType == "Agent")
            {
                Agent myAgent = (Agent)myObject;
                if (!myAgent.dead || myAgent.oma.bodyGuarded && agent.statusEffects.hasTrait("Bodyguard")) {
                    if (myAgent.gettingArrestedByAgent == null && myAgent.objectMult.gettingBitByAgent == null)
                    {
                        agent.objectMult.InteractSuccess(myAgent);
                        myAgent.interactingAgent = agent;
                        myAgent.someoneInteracting = true;

                        boxCollider2D.size = new Vector2(1.7f, 1.7f);
                    }
                    else
                    {
                        agent.objectMult.InteractFail(myObject);
                    }
                } else {
                    agent.objectMult.InteractFail(myObject);
                }
            }
        }
        else
        {
            agent.objectMult.InteractFail(myObject);
        }
    }

    /// <summary>
    /// Fills the typed cache for interactionObject when none is set yet, using the same
    /// parent-then-grandparent lookup as EnterDetails. It then shows the target's name over this
    /// agent and switches the target's highlight off. When the target is an agent and otherObject
    /// is a counter or bars, that counter's highlight is cleared as well. Finally it starts the
    /// one-frame justStartedInteracting window.
    /// </summary>
    public void AfterInteract(PlayfieldObject otherObject) {
        if (interactionObject != null && interactionAgent == null && interactionObjectReal == null && interactionItem == null) {
            if (interactionObject.CompareTag("ObjectRealSprite")) {
                interactionObjectReal = interactionObject.transform.parent.GetComponent<ObjectReal>();

                if (interactionObjectReal == null) {
                    interactionObjectReal = interactionObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
            }
            else if (interactionObject.CompareTag("ItemImage")) {
                interactionItem = interactionObject.transform.parent.GetComponent<Item>();
            } 
            else if (interactionObject.CompareTag("AgentSprite")) {
                interactionAgent = interactionObject.GetComponent<ObjectSprite>().agent;
            }
        }
        

        if (interactionObjectReal != null) {
            agent.worldSpaceGUI.ShowObjectNameDisplay();
            interactionObjectReal.SetObjectNameDisplay(agent);
            interactionObjectReal.objectSprite.SetHighlight("Off", agent);
            highlightedObject = null;
        }
        else if (interactionAgent != null) {
            agent.worldSpaceGUI.ShowObjectNameDisplay();
            agent.worldSpaceGUI.objectNameDisplayText.text = interactionAgent.agentRealName;
            interactionAgent.objectSprite.SetHighlight("Off", agent);
            highlightedObject = null;

            ObjectReal otherObjectReal = null;
            if (otherObject != null) {
                otherObjectReal = otherObject.GetComponent<ObjectReal>();
            }
            if (otherObjectReal != null) {
                if (otherObjectReal.objectName == "Counter" || otherObjectReal.objectName == "Bars") {
                    otherObjectReal.objectSprite.SetHighlight("Off", agent);
                }
            }
        }

        StartCoroutine(JustInteracted());
    }

    /// <summary>
    /// Yielding null waits exactly one frame, so the flag is true only for the remainder of the
    /// current frame.
    /// </summary>
    IEnumerator JustInteracted() {
        justStartedInteracting = true;
        yield return null;
        justStartedInteracting = false;
    }

    /// <summary>
    /// Runs the player side of interaction. It stops an interaction whose target is more than 2
    /// units away, drops distant or destroyed entries from TriggerList, handles the interact press,
    /// enforces the counter and far-interaction limits, and advances the client limbo timer.
    /// </summary>
    public void UpdateInteractionHelper()
    {

        bool playerHasInteracted = false;

        if (interactionObject != null) {
            // Moving beyond 2 units stops the interaction even if no trigger exit arrived; far
            // interactions are still unaffected, because ExitRangeStopInteract ignores them.
            if (Vector2.Distance(agent.tr.position, interactionObject.transform.position) > 2f) {
                ExitRangeStopInteract();
            }
        }

        // Entries farther than 2 units are collected here and removed after the loop. Destroyed
        // objects compare equal to null under Unity's equality and are removed immediately.
        for (int i = 0; i < TriggerList.Count; i++)
        {
            if (TriggerList[i] == null) {
                TriggerList.Remove(TriggerList[i]);
            } else if (Vector2.Distance(agent.tr.position, TriggerList[i].transform.position) > 2f) {
                triggerListRemovals.Add(TriggerList[i]);
            }
        }
        for (int i = 0; i < triggerListRemovals.Count; i++) {
            TriggerList.Remove(triggerListRemovals[i]);
        }
        if (triggerListRemovals.Count > 0) {
            triggerListRemovals.Clear();
        }

        bool pressedInteract = false;

        // Interact presses are ignored while any menu, character screen, quest sheet or inventory
        // is open; a transparent inventory on a non-keyboard controller is the exception. They are
        // also ignored just after an interface closes or an item is thrown, while any interaction
        // or far interaction is active, during interface animations and during a melee swing.
        if (!gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation && !agent.mainGUI.openedQuestSheet && (agent.controllerType != "Keyboard" || agent.mainGUI.invInterface.transparentInventory || !agent.mainGUI.openedInventory) && !agent.mainGUI.invInterface.justClosedInterface && !agent.mainGUI.invInterface.justPressedInteract && !agent.mainGUI.invInterface.justClosedMainMenu && agent.mainGUI.invInterface.thrownItem == null && !agent.mainGUI.showingTarget && !justThrewItem && !gc.menuGUI.onMenu && interactionObject == null && !agent.wasInteractingFar && agent.mainGUI.interfaceAnimsPlaying == 0 && !agent.melee.attackAnimPlaying)
        {
            // A mind-controlling agent may press interact with nothing in range, because it acts
            // through the agents it controls.
            if (TriggerList.Count > 0 || agent.mindControlling)
            {
                if (!agent.dead && gc.playerControl.keyCheck(buttonType.Interact, agent))
                {
                    pressedInteract = true;

                    bool fakeInteracting = false;
                    // For each agent this one mind-controls that is not mid-swing and not a
                    // prisoner, the first door closer than 0.48, or a closed door touching its
                    // collider, gets MindControlInteract. The result of the last such call sets
                    // fakeInteracting, and that blocks the normal item and object handling below.
                    if (agent.mindControlling) {
                        for (int i = 0; i < gc.agentList.Count; i++) {
                            Agent A = gc.agentList[i];
                            if (A.oma.mindControlled && A.mindControlAgent == agent && !A.melee.attackAnimPlaying) {
                                for (int j = 0; j < gc.objectRealList.Count; j++) {
                                    if (gc.objectRealList[j].isDoor && A.prisoner == 0) {
                                        Door tempDoor = gc.objectRealList[j].GetComponent<Door>();
                                        if ((Vector2.Distance(tempDoor.tr.position, A.tr.position) < 0.48f) || (!tempDoor.open && tempDoor.objectCollider.IsTouching(A.agentCollider))) {
                                            fakeInteracting = tempDoor.MindControlInteract(agent, A);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Items are tried before objects. A client sends the request only when the
                    // item fits, and otherwise plays the inventory-full response locally; the
                    // server or a single player interacts directly. A pickup restarts the refresh
                    // window so the ranking updates once the item is gone.
                    if (closestItem != null && !fakeInteracting && !agent.mindControlling && TriggerList.Count > 0)
                    {
                        
                        PlayfieldObject tempPlayfieldObject = closestItem.transform.parent.GetComponent<PlayfieldObject>();
                        if (tempPlayfieldObject.interactingAgent == null && !tempPlayfieldObject.someoneInteracting)
                        {
                            if (gc.multiplayerMode && !gc.serverPlayer)
                            {
                                Item tempItem = (Item)tempPlayfieldObject;
                                if (agent.inventory.hasEmptySlotForItem(tempItem.invItem))
                                {
                                    Debug.Log("CmdInteract Item");
                                    agent.objectMult.CallCmdInteract(tempPlayfieldObject.objectNetID);
                                }
                                else
                                {
                                    agent.inventory.PlayerFullResponse(agent);
                                }

                            }
                            else
                            {
                                tempPlayfieldObject.Interact(agent);
                            }
                            playerHasInteracted = true;

                            if (refreshMeCoroutine != null) {
                                StopCoroutine(refreshMeCoroutine);
                                refreshMeCoroutine = null;
                            }

                            refreshMeCoroutine = StartCoroutine(RefreshMe());
                        }
                    }
                    else if (closestObject != null && !fakeInteracting && TriggerList.Count > 0)
                    {
                        //Easier to cache something than to try and run GetComponent in every if statement
                        ObjectReal theObjectReal = null;

                        // Objects are skipped while mind-controlling, but agents are still
                        // allowed.
                        if ((closestObject.CompareTag("ObjectRealSprite") && !agent.mindControlling) || closestObject.CompareTag("AgentSprite"))
                        {
                            bool canInteract = false;

                            // Pressing again on the current target does nothing, because
                            // canInteract stays false.
                            if (interactionObject == null || closestObject != interactionObject)
                            {
                                if (closestObject.CompareTag("AgentSprite"))
                                {
                                    if (closestObject.GetComponent<ObjectSprite>().playFieldObject.interactable)
                                    {
                                        canInteract = true;
                                    }
                                }
                                else
                                {
                                    if (closestObject.transform.parent.GetComponent<PlayfieldObject>().interactable)
                                    {
                                        canInteract = true;
                                    }
                                }
                            }

                            if (canInteract)
                            {
                                bool reallyCanInteract = true;

                                if (closestObject.CompareTag("AgentSprite"))
                                {
                                    Agent theAgent = closestObject.GetComponent<ObjectSprite>().agent;

                                    reallyCanInteract = CanInteractWithAgent(theAgent);
                                }
                                else if (closestObject.CompareTag("ObjectRealSprite"))
                                {

                                    theObjectReal = closestObject.transform.parent.GetComponent<ObjectReal>();

                                    if (theObjectReal == null)
                                    {
                                        theObjectReal = closestObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                                    }

                                    // An object is refused when it is busy, locked, or commanded
                                    // by another agent. Counters and bars are also refused while
                                    // any interaction is active.
                                    if (theObjectReal.someoneInteracting || theObjectReal.interactingAgent != null || theObjectReal.tempNoInteractions || theObjectReal.commander != null && theObjectReal.commander != agent || interactionObject != null && (theObjectReal.objectName == "Counter" || theObjectReal.objectName == "Bars"))
                                    {
                                        reallyCanInteract = false;
                                    }

                                }

                                // A final range limit of 1.5 units from the agent to the target's
                                // sprite.
                                if (Vector2.Distance(agent.tr.position, closestObject.transform.position) > 1.5f) {
                                    reallyCanInteract = false;
                                }
                                // While hoisting, only doors can be used.
                                if (agent.isHoisting) {
                                    reallyCanInteract = false;
                                    if (theObjectReal != null) {
                                        if (theObjectReal.objectName == "Door") {
                                            _ = (Door)theObjectReal;
                                            reallyCanInteract = true;
                                        }
                                    }
                                }
                                // An agent with the CantInteract trait can still use elevators and
                                // podiums; any other target makes it say the "CantInteract" line
                                // and refuses it.
                                if (agent.statusEffects.hasTrait("CantInteract")) {
                                    if (theObjectReal != null) {

                                        if (theObjectReal.objectName != "Elevator" && theObjectReal.objectName != "Podium") {
                                            agent.SayDialogue("CantInteract");
                                            reallyCanInteract = false;
                                        }
                                    } else {
                                        agent.SayDialogue("CantInteract");
                                        reallyCanInteract = false;
                                    }
                                }

                                if (reallyCanInteract && theObjectReal != null)
                                {
                                    if (theObjectReal.objectName == "Counter" || theObjectReal.objectName == "Bars")
                                    {
                                        reallyCanInteract = canInteractCounter(theObjectReal);
                                    }
                                }

                                if (reallyCanInteract) {

                                    

                                    if (interactionObject != null && closestObject != interactionObject) {
                                        if (interactionObject.CompareTag("AgentSprite")) {
                                            interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                                        }
                                        else {
                                            interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                                        }
                                    }
                                    
                                    // Both fields are set to the new target. From now on the gate
                                    // above stays closed while interactionObject is non-null, so
                                    // new presses are ignored.
                                    interactionObject = closestObject;
                                    previousInteractionObject = closestObject;
                                    if (agent.gun.visibleGun != null) {
                                        agent.gun.HideGun();
                                    }

                                    //Get common object stuff
                                    PlayfieldObject tempPlayfieldObject = null;
                                    if (closestObject.CompareTag("AgentSprite"))
                                    {
                                        tempPlayfieldObject = closestObject.GetComponent<ObjectSprite>().playFieldObject;
                                    }
                                    else
                                    {
                                        tempPlayfieldObject = closestObject.transform.parent.GetComponent<PlayfieldObject>();
                                    }

                                    // On a client, objects with immediateInteractions run their
                                    // local part at once and the request also goes to the server,
                                    // with interactingLimbo starting at 0.1 to mark it as pending.
                                    // Simple objects are identified to the server by position,
                                    // others by network ID.
                                    if (gc.multiplayerMode && !gc.serverPlayer && tempPlayfieldObject.immediateInteractions && !agent.gc.clientControlling) {
                                        tempPlayfieldObject.InteractImmediate(agent);

                                        interactingLimbo = 0.1f;

                                        //Send interaction to server so server can check and go ahead with the actual game mechanic
                                        if (tempPlayfieldObject.simpleObject) {
                                            agent.objectMult.CallCmdInteractSimpleObject(tempPlayfieldObject.tr.position);
                                        }
                                        else {
                                            agent.objectMult.CallCmdInteract(tempPlayfieldObject.objectNetID);
                                        }

                                        
                                    } else {
                                        

                                        // A client without immediate interactions only sends the
                                        // request and returns, so playerHasInteracted and
                                        // AfterInteract are skipped for that call.
                                        if (gc.multiplayerMode && !gc.serverPlayer && !agent.gc.clientControlling) {
                                            interactingLimbo = 0.1f;
                                            if (tempPlayfieldObject.simpleObject) {
                                                agent.objectMult.CallCmdInteractSimpleObject(tempPlayfieldObject.tr.position);
                                                return;
                                            }
                                            agent.objectMult.CallCmdInteract(tempPlayfieldObject.objectNetID);
                                            return;
                                        } else {
                                            tempPlayfieldObject.Interact(agent);
                                        }

                                        
                                    }
                                    
                                    // AfterInteract receives the ObjectReal found above, which
                                    // stays null when the target is an agent.
                                    playerHasInteracted = true;
                                    AfterInteract(theObjectReal);
                                }
                            }
                        }
                    }
                }
            }
        }

        // With a transparent inventory open on a controller, an interact press that was not used
        // turns the transparency off and sets justPressedInteract, which holds the interact gate
        // above closed while it stays set.
        if (!playerHasInteracted && agent.controllerType != "Keyboard" && agent.mainGUI.invInterface.transparentInventory && agent.mainGUI.openedInventory) {
            bool interactPress = false;
            if (pressedInteract) {
                interactPress = true;
            } else if (gc.playerControl.keyCheck(buttonType.Interact, agent)) {
                interactPress = true;
            }

            if (interactPress) {
                agent.mainGUI.invInterface.transparentInventory = false;
                agent.mainGUI.invInterface.justPressedInteract = true;
            }
        }

        
        if (interactionObject != null)
        {
            //Check if interacting counter and you move too far?
            if (interactingCounter)
            {
                // The counter range is a square, not a circle: 1.6 units on each axis. For
                // example, an offset of (1.7, 0) ends the interaction, while (1.2, 1.2) keeps it
                // even though the straight-line distance is about 1.70.
                if (agent.tr.position.x > interactionObject.transform.position.x + 1.6f | agent.tr.position.x < interactionObject.transform.position.x - 1.6f | agent.tr.position.y > interactionObject.transform.position.y + 1.6f | agent.tr.position.y < interactionObject.transform.position.y - 1.6f)
                {
                    if (interactionObject.CompareTag("AgentSprite"))
                    {
                        interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                    }
                    else
                    {
                        interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                    }
                }
            }
            //Check if interacting far (pickpocket target, car, phone, etc)  and you move too far?
            if (interactingFar)
            {
                // Far interactions use the same square test with 30 units per axis.
                if (agent.tr.position.x > interactionObject.transform.position.x + 30f | agent.tr.position.x < interactionObject.transform.position.x - 30f | agent.tr.position.y > interactionObject.transform.position.y + 30f | agent.tr.position.y < interactionObject.transform.position.y - 30f)
                {
                    if (interactionObject.CompareTag("AgentSprite"))
                    {
                        interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                    }
                    else
                    {
                        interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
                    }
                }
            }
        }

        // justThrewItem only lasts for this one call.
        justThrewItem = false;
        previousAgentPos = agent.tr.position;

        // interactingLimbo measures time since a client request. Starting at 0.1, it passes 5
        // after about 4.9 seconds of calls and then resets to 0.
        if (interactingLimbo > 0) {
            interactingLimbo += Time.deltaTime;
            if (interactingLimbo > 5f) {
                interactingLimbo = 0f;
            }
        }

    }

    /// <summary>
    /// The agent's position at the previous FixedUpdate, used to undo movement toward the door.
    /// </summary>
    Vector2 previousFixedPos;
    /// <summary>
    /// Set by RefreshMe; while it is true, OnTriggerStay2D re-runs EnterDetails.
    /// </summary>
    bool doRefresh;

    /// <summary>
    /// Keeps a big, unshrunk agent from squeezing into its tracked door or window. The door counts
    /// only when wall tiles sit 0.64 units to both sides across its facing. agent.doorStuck records
    /// which side the agent is on (N/S: 1 above, 2 below; E/W: 3 right, 4 left), and movement
    /// toward the door within 0.4 or 0.32 units is undone using previousFixedPos.
    /// </summary>
    private void FixedUpdate() {
        if (agent.bigCollider && !agent.shrunk) {
            if (doorStuck != null && agent.agentSpriteTransform.localScale.x <= 1f) {
                doorStuckDist = Vector2.Distance(tr.position, doorStuck.tr.position);

                bool valid = true;
                // A window that is not also a door counts only once it has been destroyed.
                if (!doorStuck.isDoor && doorStuck.isWindow && !doorStuck.destroyed) {
                    valid = false;
                }

                if (valid) {
                    if (doorStuck.direction == "N" || doorStuck.direction == "S") {
                        Vector3 tempLoc1 = new Vector3(doorStuck.tr.position.x + 0.64f, doorStuck.tr.position.y, doorStuck.tr.position.z);
                        Vector3 tempLoc2 = new Vector3(doorStuck.tr.position.x - 0.64f, doorStuck.tr.position.y, doorStuck.tr.position.z);
                        // Both neighbouring tiles must be wall; a door with open floor beside it
                        // does not block the agent.
                        if (!gc.tileInfo.IsOverlapping(tempLoc1, "Wall") || !gc.tileInfo.IsOverlapping(tempLoc2, "Wall")) {
                            valid = false;
                        }
                    } else {
                        Vector3 tempLoc1 = new Vector3(doorStuck.tr.position.x, doorStuck.tr.position.y + 0.64f, doorStuck.tr.position.z);
                        Vector3 tempLoc2 = new Vector3(doorStuck.tr.position.x, doorStuck.tr.position.y - 0.64f, doorStuck.tr.position.z);
                        if (!gc.tileInfo.IsOverlapping(tempLoc1, "Wall") || !gc.tileInfo.IsOverlapping(tempLoc2, "Wall")) {
                            valid = false;
                        }
                    }
                }
                
                
                
                if (valid) {

                    if (doorStuck.direction == "N" || doorStuck.direction == "S") {
                        if (agent.tr.position.y > doorStuck.tr.position.y) {
                            agent.doorStuck = 1;

                            //If agent tries moving onto door more (because character size limits are expanded to accomodate mind control) lock them here
                            if (previousFixedPos.y > agent.tr.position.y && agent.tr.position.y - doorStuck.tr.position.y < 0.4f) {
                                agent.tr.position = new Vector2(agent.tr.position.x, previousFixedPos.y);
                            }

                        } else {
                            agent.doorStuck = 2;

                            //If agent tries moving onto door more (because character size limits are expanded to accomodate mind control) lock them here
                            if (previousFixedPos.y < agent.tr.position.y && doorStuck.tr.position.y - agent.tr.position.y < 0.32f) {
                                agent.tr.position = new Vector2(agent.tr.position.x, previousFixedPos.y);
                            }
                        }
                    } else if (doorStuck.direction == "E" || doorStuck.direction == "W") {
                        if (agent.tr.position.x > doorStuck.tr.position.x) {

                            agent.doorStuck = 3;

                            //If agent tries moving onto door more (because character size limits are expanded to accomodate mind control) lock them here
                            if (previousFixedPos.x > agent.tr.position.x && agent.tr.position.x - doorStuck.tr.position.x < 0.32f) {
                                agent.tr.position = new Vector2(previousFixedPos.x, agent.tr.position.y);
                            }
                        } else {
                            agent.doorStuck = 4;

                            //If agent tries moving onto door more (because character size limits are expanded to accomodate mind control) lock them here
                            if (previousFixedPos.x < agent.tr.position.x && doorStuck.tr.position.x - agent.tr.position.x < 0.32f) {
                                agent.tr.position = new Vector2(previousFixedPos.x, agent.tr.position.y);
                            }
                        }
                    }

                    // The side flag survives only while the agent is within 0.44 units of the
                    // door. At 0.5, for example, it is reset in this same step, after the position
                    // correction above has already run. Within 0.44 with no side assigned, a melee
                    // swing snaps the agent back to its previous position.
                    float desiredRange = 0.44f;

                    if (doorStuckDist <= desiredRange && agent.doorStuck == 0) {
                        agent.doorStuck = 0;

                        if (agent.melee.attackAnimPlaying) {
                            agent.tr.position = agent.previousPosition;
                        }

                    } else if (doorStuckDist > desiredRange && agent.doorStuck != 0) {
                        agent.doorStuck = 0;
                    }
                } else {
                    // An invalid door, such as one without walls on both sides, never blocks the
                    // agent.
                    if (agent.agentCollider.radius != 0.24f || agent.doorStuck != 0) {
                        agent.doorStuck = 0;
                    }
                }

                // Beyond 1.56 units the door is dropped altogether, and doorStuck stays null until
                // ExitRange or EnterRange chooses a door again.
                if (doorStuckDist > 1.56f) {
                    agent.doorStuck = 0;
                    doorStuck = null;
                    doorStuckDist = 9999f;
                }
            } else {
                // With no tracked door, or a sprite scaled above 1, nothing blocks the agent.
                agent.doorStuck = 0;
                doorStuckDist = 9999f;
            }

            

            // Updated only in this branch, after all the checks above have read the old value.
            previousFixedPos = agent.tr.position;
        }
        else {
            // Normal-size or shrunk agents are never door-stuck.
            agent.doorStuck = 0;
        }
    }

}
