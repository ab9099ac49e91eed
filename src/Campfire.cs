/*
 * A fireproof campfire that sits on the floor and is marked as dangerous to walk over. In Start it
 * spawns a Fire at its own position and keeps that Fire in myFire. Its state value is stored in
 * ora.objectInt1 and reset to 0 on recycling.
 */
using UnityEngine;
using Pathfinding;

public class Campfire : ObjectReal
{
    public Fire myFire;
    public int state { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject //much stuff comes from the parent class ObjectReal
    {
        // Bullets and melee both pass through it, and it casts no shadow or light of its own.
        OnFloor = true;
        interactable = false; 
        bulletsCanPass = true;
        meleeCanPass = true;
        damageAccumulates = false;
        noInterest = true;
        noLight = true;
        fireProof = true;
        damageAccumulates = false;
        noShadow = true;
        // Marks the campfire as dangerous to walk over.
        SetSDangerousToWalk(true);
        chargeSpecialDestroy = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (state != 0)
        {
            // Writes only when the value is not already 0.
            state = 0;
        }
        myFire = null;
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

        // Spawns the fire at the campfire's own position and stores it in myFire; RevertAllVars
        // clears that link on recycling.
        myFire = gc.spawnerMain.SpawnFire(this, tr.position, false, true);
        gc.tileInfo.GetTileData(tr.position);
    }
}
