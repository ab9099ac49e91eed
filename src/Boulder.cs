/*
 * A large fireproof boulder that blocks view and can't be picked up or used. Its layout is set in
 * Start, except in a streaming world. Because damage does not accumulate, only a single hit of 100
 * or more destroys it. Destruction turns off its child "BoulderWall" object.
 */
using UnityEngine;

public class Boulder : ObjectReal
{
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        // With damageAccumulates false, several weak hits never add up to the threshold of 100.
        // For example, two hits of 60 leave the boulder standing.
        interactable = false; damageThreshold = 100; damageAccumulates = false; pickUppable = false; customShadow = true; fireProof = true; lightAlpha = 64; simpleObject = true; blocksView = true; cantMakeFollowersAttack = true; alwaysVisibleRogueVision = true; noMetallicSound = true;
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
        if (gc.streamingWorld == false)
        {
            // Raises the sprite by 0.16 and fits the collider to a 0.96 by 0.32 base. The
            // streaming world skips this.
            spr.transform.localPosition = new Vector3(0f, 0.16f, 0f);
            objectCollider.offset = new Vector2(0f, 0.04f);
            objectCollider.size = new Vector2(0.96f, 0.32f);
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
        if (destroying == false)
        {
            base.DestroyMe(damagerObject);
            // The destroying guard means this Find runs only on the first destruction.
            tr.Find("BoulderWall").gameObject.SetActive(false);
        }
    }
}
