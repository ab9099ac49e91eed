/*
 * A bridge piece whose sprite depends on which way it faces and on whether canals have holes. The
 * server reads the direction from its starting chunk's name and stores it in the shared ora flags.
 * Clients wait until hasDir is set and loading is done, then pick the same sprite from facingNS.
 * hasDir therefore acts as the signal that a direction has been decided.
 */
using System.Collections;
using UnityEngine;

public class BridgeObject : ObjectReal
{
    /// <summary>
    /// Both properties are stored in ora's bool1 and bool2 rather than in fields of this class.
    /// </summary>
    public bool hasDir { get { return ora.bool1; } set { ora.bool1 = value; } }
    public bool facingNS { get { return ora.bool2; } set { ora.bool2 = value; } }
    // Main -> ObjectReal ->

    private tk2dSprite mySprite;

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        notRealObject = true;
        // Bridges are destroyed rather than recycled.
        mustDestroyNotRecycle = true;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        mySprite = null;
        // Each flag is written only when it is set, so ora is left untouched when it already holds
        // false.
        if(hasDir)
        {
            hasDir = false;
        }
        if(facingNS)
        {
            facingNS = false;
        }
    }
    protected override void Awake()
    {
        base.Awake(); SetVars(); mySprite = GetComponent<tk2dSprite>();
    }
    public override void RecycleAwake()
    {
        base.RecycleAwake(); SetVars();
    }
    protected override void Start()
    {
        base.Start();
        if (gc.serverPlayer)
        {
            // A starting chunk whose name contains "NS" gets the north-south sprite, or the holed
            // variant when gc.canalHoles is set. Any other chunk gets the plain "B_Bridge" sprite.
            if (startingChunkReal.name.Contains("NS"))
            {
                if (gc.canalHoles)
                {
                    mySprite.SetSprite("B_BridgeHoleNS");
                }
                else
                {
                    mySprite.SetSprite("B_BridgeNS");
                }
                facingNS = true;
            }
            else
            {
                mySprite.SetSprite("B_Bridge");
            }
            hasDir = true;
        }
        else
        {
            StartCoroutine(StartInASec());
        }
    }
    IEnumerator StartInASec()
    {
        // Waits until the server's direction has arrived and the level has loaded, checking once
        // per frame.
        while (hasDir == false || gc.loadComplete == false)
        {
            yield return null;
        }
        if (facingNS)
        {
            if (gc.canalHoles)
            {
                mySprite.SetSprite("B_BridgeHoleNS");
            }
            else
            {
                mySprite.SetSprite("B_BridgeNS");
            }
        }
        else
        {
            mySprite.SetSprite("B_Bridge");
        }
    }
}
