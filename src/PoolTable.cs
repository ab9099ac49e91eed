/*
 * A pick-up-able pool table that bullets pass through, with no light, no interaction and
 * breakForAthleteQuest set. Awake and RecycleAwake reapply these settings. A single hit of 30 or
 * more destroys it, while a hit of 29 is left to the base handling.
 */
using UnityEngine;

public class PoolTable : ObjectReal
{
    public void SetVars()
    {
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        damageThreshold = 30;
        pickUppable = true;
        customShadow = true;
        breakForAthleteQuest = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
    }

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

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
