/*
 * A pick-up-able plant prop that hugs walls, casts no light and cannot be interacted with. Awake
 * and RecycleAwake both reapply these settings, and one hit of 5 or more destroys it while a hit
 * of 4 does not.
 */
using UnityEngine;

public class Plant : ObjectReal
{
    public void SetVars()
    {
        shiftTowardWalls = true;
        noLight = true;
        interactable = false;
        damageThreshold = 5;
        pickUppable = true;
        customShadow = true;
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
