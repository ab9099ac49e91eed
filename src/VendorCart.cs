using UnityEngine;

public class VendorCart : ObjectReal
{
    //Chunk sync vars
    public int hacked
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    //Other object-specific vars
    public bool doAnimate;
    //Animation of sprites
    public int animateSpriteID;
    public int animateSpriteID2;

    //Sets the variables for this object
    public void SetVars()
    {
        //Shifting, rotating vars
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;

        //Main object vars
        damageThreshold = 30;
        pickUppable = false;

        customShadow = true;
        noStrikesIfDestroyed = true;
        interactable = false;
    }

    //Revert vars for recycling object, also stop all couroutines
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Resets hacked so a recycled cart doesn't keep the previous state.
        if (hacked != 0)
        {
            hacked = 0;
        }
    }

    //SetVars() before Start!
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

    //Called when the object spawns in
    protected override void Start()
    {
        base.Start();

        // The sprite raise and collider reshape apply only outside the streaming world.
        if (!gc.streamingWorld)
        {
            spr.transform.localPosition = new Vector3(0f, 0.16f, 0f);
            objectCollider.offset = new Vector2(0f, 0.04f);
            objectCollider.size = new Vector2(0.96f, 0.32f);
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A single hit of 30 or more destroys the cart; weaker hits don't accumulate here.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
            return;
        }
    }
}
