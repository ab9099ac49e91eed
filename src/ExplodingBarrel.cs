/*
 * Explosive barrel destroyed by any single hit of at least 5 damage; on the server it spawns one
 * Normal explosion credited to whoever destroyed it. DestroyMe stores the damager only on the
 * first destroy call, and DestroyMe3 reads it later, so the explosion keeps the original attacker,
 * while spawnedExplosion prevents a second spawn.
 */
using UnityEngine;

public class ExplodingBarrel : ObjectReal
{
    private PlayfieldObject savedDamagerObject;

    public void SetVars()
    {
        shiftTowardWalls = true;
        interactable = false;
        damageThreshold = 5;
        noDestroySound = true;
        pickUppable = true;
        customShadow = true;
        dontDestroyImmediateOnClient = true;
        aimAtObject = true;
        attractAutoAim = true;
        canExplosiveStimulate = true;
        dontAttractMelee = true;
        breakForAthleteQuest = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Cleared on revert so the barrel doesn't keep an earlier damager.
        savedDamagerObject = null;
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

    protected override void Start()
    {
        base.Start();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // The threshold applies per hit: two hits of 3 don't destroy it, one hit of 5 does.
        if (damageAmount >= (float)damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (!destroying)
        {
            savedDamagerObject = damagerObject;
            base.DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe3()
    {
        if (gc.serverPlayer && !spawnedExplosion)
        {
            spawnedExplosion = true;
            gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal", false, -1, false, FindMustSpawnExplosionOnClients(savedDamagerObject));
        }
    }
}
