/*
 * A bed that an NPC can be bound to as its sleeper, and that updates every frame to mirror that
 * sleeper's state. SetSleeperAgent links the sleeper and withdraws the bed from agent interest.
 * ObjectUpdate then makes the bed unhittable, non-interactive and fixed in place while the sleeper
 * sleeps, and sets the sleeper's cantSleep flag once the bed is moved. Picking the bed up or
 * destroying it switches the sleeper's default goal to "Guard". Using the bed never lets anyone
 * sleep; the bed only speaks a refusal line.
 */
using UnityEngine;

public class Bed : ObjectReal
{
    public Agent sleeperAgent;
    public bool hasSleeperAgent;

    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        // The bed cannot be used at all in the HomeBase level. hasUpdate is set so that
        // ObjectUpdate runs each frame.
        shiftTowardWalls = true; faceAwayFromWallsFlipEW = true; bulletsCanPass = true; damageThreshold = 30; noLight = true; pickUppable = true; customShadow = true; if (gc.levelType == "HomeBase") { interactable = false; } hasUpdate = true; breakForAthleteQuest = true; noInterest = false; chargeSpecialDestroy = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Clears the sleeper link so a recycled bed does not keep driving a previous agent through
        // ObjectUpdate.
        sleeperAgent = null; hasSleeperAgent = false;
    }
    protected override void Awake()
    {
        base.Awake(); SetVars();
    }
    public override void RecycleAwake()
    {
        base.RecycleAwake(); SetVars();
    }
    protected override void Start()
    {
        base.Start();
        if (gc.streamingWorld == false)
        {
            // Depth rises with y so that lower beds draw in front of higher ones. For y = 0: -2 +
            // (0 + 1.28) * 100 / 100000 = -1.99872. This is skipped in a streaming world.
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, -2.00f + ((transform.position.y + 1.28f) * 100f / 100000f));
            transform.position = newPosition;
            // Puts the first child just in front of the bed on the z axis.
            transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);
        }
    }

    public void SetSleeperAgent(Agent myAgent)
    {
        // hasSleeperAgent is set only here, so ObjectUpdate reads sleeperAgent only after a
        // sleeper has been assigned through this method.
        sleeperAgent = myAgent; hasSleeperAgent = true; noInterest = true; RemoveAgentInterests();
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        Sleep();
    }
    public override void DetermineButtons()
    {
        base.DetermineButtons();
        buttons.Add("Sleep");
    }
    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        if(buttonText == "Sleep")
        {
            Sleep();
        }
        else
        {
            StopInteraction();
        }
    }
    public void Sleep()
    {
        // Sleep and the "Sleep" button always end this way: the agent says "BedWontSleep" and the
        // interaction closes.
        interactingAgent.SayDialogue("BedWontSleep");
        StopInteraction();
    }
    public override void TossObjectPickUp()
    {
        base.TossObjectPickUp();
        if (sleeperAgent != null)
        {
            // Lifting the bed turns its sleeper into a guard.
            sleeperAgent.SetDefaultGoal("Guard");
        }
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A single hit has to reach the threshold to destroy the bed. With the threshold of 30, a
        // 30-damage hit destroys it and a 29-damage hit does not.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // The destroying flag turns a second call into a no-op, so the sleeper's goal is not reset
        // twice.
        if (destroying == false)
        {
            // Only the server changes the sleeper's goal.
            if (gc.serverPlayer && sleeperAgent != null)
            {
                sleeperAgent.SetDefaultGoal("Guard");
            }
            base.DestroyMe(damagerObject);
        }
    }
    public override void ObjectUpdate()
    {
        if(hasSleeperAgent)
        {
            // While the sleeper is asleep, the bed cannot be interacted with, hit in melee or
            // picked up. All three restrictions are lifted as soon as the sleeper wakes.
            if(sleeperAgent.sleeping)
            {
                tempNoInteractions = true; tempNoMeleeHits = true; pickUppable = false;
            }
            else
            {
                tempNoInteractions = false; tempNoMeleeHits = false; pickUppable = true;
            }
            if(notInOriginalLocation)
            {
                // A bed that has been moved stops its sleeper from sleeping. This flag is only
                // ever set here and is never cleared.
                sleeperAgent.cantSleep = true;
            }
        }
        else
        {
            tempNoInteractions = false; tempNoMeleeHits = false; pickUppable = true;
        }
    }
}
