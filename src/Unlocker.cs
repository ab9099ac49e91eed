/*
 * Wall-hugging object that faces one of four directions, appears on the minimap once started,
 * opens the Items scrolling menu when used, and is destroyed by any single hit of at least 15
 * damage.
 */
using UnityEngine;

public class Unlocker : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        damageThreshold = 15;
    }

    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        ShowScrollingMenu("Items");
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
