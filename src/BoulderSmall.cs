using UnityEngine;

/// <summary>
/// A rock that can be picked up. Like Boulder, it breaks only from a single hit of 100 or more.
/// </summary>
public class BoulderSmall : ObjectReal
{
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        //blood numbers would be obscured by the big ones, so I ddn't set "tallBelow" on these which would lower them in the sorting layer
        interactable = false; damageThreshold = 100; damageAccumulates = false; pickUppable = true; customShadow = true; fireProof = true; lightAlpha = 64; cantMakeFollowersAttack = true; noMetallicSound = true;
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

        // Half of all small boulders switch to the BoulderSmall2 sprite.
        if (gc.percentChance(50))
        {
            spr.SetSprite("BoulderSmall2");
        }
        if (gc.streamingWorld == false)
        {
            // Collider is 0.4 × 0.2, raised 0.12. Hitbox is 0.56 square and centred. Applied only
            // outside streaming worlds.
            objectCollider.size = new Vector2(0.4f, 0.2f);
            objectCollider.offset = new Vector2(0, 0.12f);
            objectHitbox.size = new Vector2(0.56f, 0.56f);
            objectHitbox.offset = new Vector2(0, 0);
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
