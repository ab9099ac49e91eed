/*
 * A basket where a player plants an item required by a PlantItem quest. Interact finds a matching
 * item in the agent's inventory, moves it into the basket's own inventory and calls PlantItem.
 * PlantItem sets the shared itemPlanted flag at most once, so a basket can be planted in only once
 * per use. On the server it reports the quest use for the interacting or nearest living player. A
 * client flips the flag locally and forwards a PlantItem action for the server to repeat. In
 * HomeBase levels the basket cannot be interacted with and skips the quest-removal coroutine.
 */
using UnityEngine;

public class WasteBasket : ObjectReal
{
    /// <summary>
    /// This flag is kept in ora so it survives with the object's data. Its setter writes the field
    /// directly.
    /// </summary>
    public bool itemPlanted
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    //Sets the variables for this object
    public void SetVars()
    {
        //Shifting, rotating vars
        shiftTowardWalls = true;

        //Main object vars
        damageThreshold = 15;
        plantable = true;
        pickUppable = true;

        customShadow = true;
        // In HomeBase levels interaction stays off; on other levels interactable keeps its
        // inherited value.
        if (gc.levelType == "HomeBase")
        {
            interactable = false;
        }
    }

    //Revert vars for recycling object, also stop all couroutines
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (itemPlanted)
        {
            itemPlanted = false;
        }
    }

    //SetVars() before Start!
    protected override void Awake()
    {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    //Called when the object spawns in
    protected override void Start()
    {
        base.Start();
        if (gc.levelType != "HomeBase")
        {
            StartCoroutine(RemoveUseObjectIfNoQuest());
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        InvItem myItem = null;
        // With no quest assigned to the basket, the agent may plant the starting item of the first
        // PlantItem quest in unchangingQuestList that they carry. Otherwise only the assigned
        // quest's item is accepted.
        if (useForQuest == null)
        {
            for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
            {
                if (gc.quests.unchangingQuestList[i].questType == "PlantItem")
                {
                    Quest thisQuest = gc.quests.unchangingQuestList[i];
                    myItem = interactingAgent.inventory.FindItem(thisQuest.startingItem1.invItemName);
                    if (myItem != null)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            myItem = interactingAgent.inventory.FindItem(useForQuest.startingItem1.invItemName);
        }

        if (myItem != null)
        {
            // The interacting agent is recorded here so that determineCloserAgent keeps them
            // instead of choosing the nearest player.
            lastHitByAgent = interactingAgent;
            interactingAgent.inventory.DestroyItem(myItem);
            objectInvDatabase.AddItem(myItem);
            PlantItem(interactingAgent);
            gc.OwnCheck(interactingAgent, go, "Normal", 0);
            StopInteraction();
        }
        else
        {
            interactingAgent.SayDialogue("CantPlant");
            StopInteraction();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (!noMoreObjectActions)
        {
            if (myAction == "PlantItem")
            {
                PlantItem(causerAgent);
            }
        }
        noMoreObjectActions = false;
    }

    /// <summary>
    /// This only fills lastHitByAgent when it is empty. It starts from gc.playerAgent and then
    /// takes the nearest player that is neither a ghost nor dead. For example, if players stand 2
    /// and 5 units away and the nearer one is dead, the one at 5 is chosen. If every player is dead
    /// or a ghost, gc.playerAgent stays.
    /// </summary>
    public void determineCloserAgent()
    {
        if (lastHitByAgent == null)
        {
            float closestDist = 100000;
            lastHitByAgent = gc.playerAgent;
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                float dist = Vector2.Distance(gc.playerAgentList[i].tr.position, tr.position);
                if (dist < closestDist)
                {
                    if (!gc.playerAgentList[i].ghost && !gc.playerAgentList[i].dead)
                    {
                        closestDist = dist;
                        lastHitByAgent = gc.playerAgentList[i];
                    }
                }
            }
        }
    }

    public void PlantItem(Agent causerAgent)
    {
        // The planted flag makes planting happen once, whether the call comes from Interact or
        // from a forwarded action.
        if (!itemPlanted)
        {
            if (gc.serverPlayer)
            {
                itemPlanted = true;
                determineCloserAgent();
                UseObjectForQuest(lastHitByAgent);
                interactable = false;
                objectSprite.SetHighlight("Off");
            }
            else
            {
                // The client applies the visible state at once and leaves the quest update to the
                // server, which receives the PlantItem action.
                interactable = false;
                itemPlanted = true;
                objectSprite.SetHighlight("Off");
                causerAgent.objectMult.ObjectAction(objectNetID, "PlantItem");
            }
        }
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

}
