/*
 * A treasure chest that shows its contents when used and gives a treasure bonus. When used, the
 * bonus goes to the agent using it. When a single hit of 30 damage or more destroys it, the bonus
 * goes to the last agent that hit it.
 */
using UnityEngine;

public class ChestBasic : ObjectReal
{
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        shiftTowardWalls = true; 
        // Money tier 2 and the "Treasure" chest type mark this as a real treasure chest.
        chestMoneyTier = 2; chestReal = true; 
        damageThreshold = 30; chestType = "Treasure"; customShadow = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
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
        MinimapDisplay();
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        ShowChest();
        // The bonus goes to the agent stored in interactingAgent during the base Interact call.
        TreasureBonus(interactingAgent);
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if(damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
            // The bonus is given after DestroyMe, to lastHitByAgent rather than to the damager
            // object.
            TreasureBonus(lastHitByAgent);
        }
    }
}
