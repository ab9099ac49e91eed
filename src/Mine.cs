/*
 * An invisible floor mine (its sprite is set to Clear) that arms when an agent touches or lands on
 * it, counts down, then explodes. The server plays the arming sound and runs Countdown every 0.5
 * seconds from 3. A client only marks itself set off and forwards SetOff to the server. When the
 * count passes zero the mine destroys itself, and DestroyMe3 spawns the explosion once on the
 * server, using the damager saved in DestroyMe. setOff lives in ora.bool1, so the mine triggers
 * once until reverted.
 */
using UnityEngine;

public class Mine : ObjectReal
{
    /// <summary>
    /// Kept from DestroyMe so DestroyMe3, which takes no parameter, can pass the damager to the
    /// explosion.
    /// </summary>
    private PlayfieldObject savedDamagerObject;

    public bool setOff
    {
        get { return ora.bool1; }

        set { ora.bool1 = value; }
    }

    public void SetVars()
    { 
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

        electronic = true;
        canExplosiveStimulate = true;

        dontDestroyImmediateOnClient = true;

        hasUpdate = true;

        mouseable = false;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        if (setOff == true)
        {
            setOff = false;
        }

        savedDamagerObject = null;

        // Cancels a running Countdown so a recycled mine cannot explode.
        CancelInvoke();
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

        spr.SetSprite("Clear");
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        if (functional)
        {
            functional = false;

            DestroyLightReal();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (noMoreObjectActions == false)
        {
            if (myAction == "SetOff")
            {
                SetOff();
            }
        }

        noMoreObjectActions = false;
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
            // The first destroy stops the armed sound and stores the damager; later calls while
            // destroying do nothing.
            savedDamagerObject = damagerObject;
            gc.audioHandler.Stop(this, "ArmedMine");

            base.DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe3()
    {
        // spawnedExplosion prevents a second explosion if DestroyMe3 runs again.
        if (gc.serverPlayer && spawnedExplosion == false)
        {
            spawnedExplosion = true;

            gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal", false, -1, false, FindMustSpawnExplosionOnClients(savedDamagerObject));
        }
    }

    public void SetOff()
    {
        if (gc.serverPlayer)
        {
            gc.audioHandler.Play(this, "ArmedMine");

            setOff = true;

            timer = 3f;
            timeCountdownClock = (int)timer;

            // Traced from timeCountdownClock = 3: ticks at about 0.01, 0.51 and 1.01 seconds show
            // 3, 2 and 1. The tick at 1.51 shows nothing at 0, drops the count to -1 and destroys
            // the mine.
            InvokeRepeating("Countdown", 0.01f, 0.5f);
        }
        else
        {
            setOff = true;
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "SetOff");
        }
    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideStay(collidingObject, isTrigger);

        // An agent already standing on the mine only triggers it in the frame it lands.
        if (collidingObject.isAgent && collidingObject.playfieldObjectAgent.justLandedFrame == true)
        {
            ObjectCollide(collidingObject, isTrigger);
        }
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);

        // setOff stops repeated contacts from restarting the countdown.
        if (setOff == false)
        {
            SetOff();
        }
    }

    public void Countdown()
    {
        string countdownText = "" + timeCountdownClock;

        if (timeCountdownClock > 0)
        {
            gc.spawnerMain.SpawnStatusText(this, "Countdown", countdownText);
        }

        timeCountdownClock -= 1;

        // The repeat also stops if the mine is already destroyed. The destroy call is skipped
        // while loading is incomplete or a level transition is in progress.
        if (timeCountdownClock == -1 || destroyed == true)
        {
            CancelInvoke();

            if (gc.loadComplete && gc.levelTransitioning == false)
            {
                DestroyMe(savedDamagerObject);
            }
        }
    }

    public override void ObjectUpdate()
    {
        // timer runs down from 3 by frame time, separately from timeCountdownClock, which decides
        // when the mine explodes.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
    }
}
