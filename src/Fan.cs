/*
 * Stationary fan hazard that damages and knocks back any agent touching it, registers a Major
 * danger on Start, and breaks under a single hit of at least 30 damage.
 */
using UnityEngine;

public class Fan : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        interactable = false;
        hazardType = "NoFlee";
        hazardDamage = 5;
        damageOnTouch = true;
        damageThreshold = 30;
    }

    protected override void Start()
    {
        base.Start();
        gc.spawnerMain.SpawnDanger(this, "Major", "Normal");
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        if (!collidingObject.CompareTag("Agent"))
        {
            return;
        }
        Agent agent = (Agent)collidingObject;
        agent.Damage(this);
        // Knockback strength 50 pushes the agent away from the fan's game object after the damage
        // is applied.
        agent.movement.KnockBack(base.gameObject, 50f, this);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= (float)damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
