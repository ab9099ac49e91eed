/*
 * A long, view-blocking billboard that can't be picked up or used and is always visible in rogue
 * vision. Start moves its sprite and narrows its collider. A coroutine then waits for the
 * billboard's light to exist before lifting it. A single hit of 30 damage or more destroys the
 * billboard, which also turns off its child "TreeWall" object.
 */
using UnityEngine;

public class Billboard : ObjectReal
{
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        interactable = false; chestMoneyTier = 1; damageThreshold = 30; canSpill = false; colliderSize = "Long"; pickUppable = false; customShadow = true; lightAlpha = 64; blocksView = true; alwaysVisibleRogueVision = true; breakForAthleteQuest = true;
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
        // Raises the sprite by 0.24 and narrows the collider to 0.64 wide, keeping its height.
        spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
        objectCollider.size = new Vector2(0.64f, objectCollider.size.y);
        // lightReal can still be null at Start, so the light adjustment runs in a coroutine.
        StartCoroutine(SetLightExtras());
    }
    System.Collections.IEnumerator SetLightExtras()
    {
        while (lightReal == null)
        {
            // Checks again once per frame until a light is assigned.
            yield return null;
        }
        //the ones on edge show light wrong so moving them up a tiny bit
        lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if(damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (destroying == false)
        {
            base.DestroyMe(damagerObject);
            // Runs after base destruction. It disables the "TreeWall" child so that object no
            // longer stays behind after the billboard is destroyed.
            tr.Find("TreeWall").gameObject.SetActive(false);
        }
    }
}
