/*
 * A breakable bench that cannot be interacted with but can be picked up. A single hit of 30 damage
 * or more destroys it.
 */
using UnityEngine;

public class Bench : ObjectReal
{
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        noLight = true; bulletsCanPass = true; interactable = false; damageThreshold = 30; pickUppable = true; customShadow = true; breakForAthleteQuest = true; chargeSpecialDestroy = true;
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
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Only the damage of this one hit is compared with the threshold of 30.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
