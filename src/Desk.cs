/*
 * A desk that can be picked up and has four facings, lets bullets pass, and breaks outright when
 * one hit meets its damage threshold.
 */
using UnityEngine;

public class Desk : ObjectReal
{

    public void SetVars()
    {
        noLight = true;
        bulletsCanPass = true;
        interactable = false;
        pickUppable = true;
        damageThreshold = 30;
        customShadow = true;
        fourDirection = true;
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
        // Each hit is checked alone against the threshold of 30: a hit of 30 destroys the desk,
        // while two hits of 20 do not.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }


}
