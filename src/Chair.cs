/*
 * A chair that an NPC can be bound to as its sitter, and that updates every frame to follow
 * whether that sitter is seated. SetSitterAgent links the sitter and withdraws the chair from
 * agent interest. While the sitter's sittingDir is not 0, ObjectUpdate blocks interaction, melee
 * hits and pickup. Picking the chair up or destroying it either cancels the sitter's
 * joke-listening or, if the sitter isn't listening to a joke, sets the sitter's default goal to
 * "Guard".
 */
using UnityEngine;

public class Chair : ObjectReal
{
    public Agent sitterAgent;
    public bool hasSitterAgent;

    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        // fourDirection lets the chair face any of four directions away from walls. hasUpdate
        // makes ObjectUpdate run every frame.
        noLight = true; shiftTowardWalls = true; faceAwayFromWalls = true; fourDirection = true; bulletsCanPass = true; interactable = false; damageThreshold = 30; pickUppable = true; customShadow = true; hasUpdate = true; breakForAthleteQuest = true; noInterest = false; chargeSpecialDestroy = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Clears the sitter link so a recycled chair does not follow an old agent.
        sitterAgent = null; hasSitterAgent = false;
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
        if(name.Contains("Chair2"))
        {
            // Objects whose name contains "Chair2" break from a single hit of 5, instead of 30.
            damageThreshold = 5;
        }
    }
    public void SetSitterAgent(Agent myAgent)
    {
        // hasSitterAgent is set only here, and ObjectUpdate reads sitterAgent only after it is
        // set.
        sitterAgent = myAgent; hasSitterAgent = true; noInterest = true; RemoveAgentInterests();
    }
    public override void TossObjectPickUp()
    {
        base.TossObjectPickUp();
        if(sitterAgent != null)
        {
            // A sitter listening to a joke just stops listening. Its goal is changed to "Guard"
            // only in the other case.
            if(sitterAgent.sitAndListenToJoke)
            {
                sitterAgent.sitAndListenToJoke = false;
            }
            else
            {
                sitterAgent.SetDefaultGoal("Guard");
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
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // The destroying guard keeps the sitter from being released twice. Only the server changes
        // the sitter's state.
        if (destroying == false)
        {
            if (gc.serverPlayer && sitterAgent != null)
            {
                if (sitterAgent.sitAndListenToJoke)
                {
                    sitterAgent.sitAndListenToJoke = false;
                }
                else
                {
                    sitterAgent.SetDefaultGoal("Guard");
                }
            }
            base.DestroyMe(damagerObject);
        }
    }
    public override void ObjectUpdate()
    {
        if (hasSitterAgent)
        {
            // A non-zero sittingDir counts as seated, and the chair is then locked in place.
            if (sitterAgent.oma.sittingDir != 0)
            {
                tempNoInteractions = true; tempNoMeleeHits = true; pickUppable = false;
            }
            else
            {
                tempNoInteractions = false; tempNoMeleeHits = false; pickUppable = true;
            }
        }
        else
        {
            tempNoInteractions = false; tempNoMeleeHits = false; pickUppable = true;
        }
    }
}
