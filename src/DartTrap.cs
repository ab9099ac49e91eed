/*
 * A wall-mounted trap that spawns a dart bullet aimed along its facing direction whenever it is
 * operated, whether by being triggered, by a networked FireDart action or by a timed loop. Operate
 * starts a local shot with no network ID yet. FireDart spawns and turns the dart, plays its sound
 * and, in multiplayer, settles the dart's network ID and relays the shot through the object
 * multiplayer channel. Relayed shots come back in through ObjectAction carrying the sender's ID
 * and are not sent again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class DartTrap : ObjectReal
{

    /// <summary>
    /// Sets up a non-interactive, wall-attached object that bullets and melee pass through; Awake
    /// and RecycleAwake both call it, so pooled instances get the same settings.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = .2f;
        shiftAmountN = .36f;
        noInterest = true;
        attachedToWall = true;
        noWreckage = true;
        fireProof = true;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        OnFloor = true;
        noLight = true;
        fireProof = true;
        interactable = false;
        damageThreshold = 15;
        cantMakeFollowersAttack = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Stops FireAtIntervals and any other running coroutine so a recycled trap does not keep
        // firing.
        StopAllCoroutines();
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

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {

        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        // The flag is read after the base call and then cleared, so it only blocks the action for
        // this one call.
        if (noMoreObjectActions == false)
        {
            if (myAction == "FireDart")
            {
                // The dart's network ID arrives as the float argument; canSendCmd is false so a
                // received shot is not relayed again.
                FireDart((int)extraFloat, causerAgent, false);
            }
        }
        noMoreObjectActions = false;
    }

    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);

        Operate(myAgent);
    }

    IEnumerator FireAtIntervals()
    {

        // Waits one frame at a time until the trap's chunk is loaded in a streaming world, or the
        // level finishes loading otherwise, before the once-per-second firing loop starts.
        if (gc.streamingWorld)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadComplete == false)
            {
                yield return null;
            }
        }

        while (functional)
        {
            Operate(null);

            yield return new WaitForSeconds(1);
        }
    }

    public void FireDart(int bulletNetID, Agent myAgent, bool canSendCmd)
    {
        if (gc.multiplayerMode)
        {
            //we probably got this info from the server or local player, ignore the info
            if (gc.playerAgent == myAgent && myAgent != null)
            {
                return;
            }
        }

        Debug.Log("FireDart");
        Bullet newBullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Dart, this);


        // Rotation about Z follows the facing: N 0, W 90, S 180, E 270; any other direction keeps
        // the spawn rotation.
        if (direction == "N")
        {
            newBullet.tr.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (direction == "S")
        {
            newBullet.tr.eulerAngles = new Vector3(0, 0, 180);
        }
        else if (direction == "E")
        {
            newBullet.tr.eulerAngles = new Vector3(0, 0, 270);
        }
        else if (direction == "W")
        {
            newBullet.tr.eulerAngles = new Vector3(0, 0, 90);
        }

        newBullet.movement.MoveForwardTransform(-.16f);

        gc.audioHandler.Play(this, "TranquilizerFire");

        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {

                Debug.Log("Do RpcFireDart");

                // Integer Random.Range excludes its maximum, so generated IDs run from 0 to 9999;
                // an ID of -1 marks a shot started on this machine.
                if (bulletNetID == -1)
                {
                    newBullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
                }
                else
                {
                    newBullet.bulletNetID = bulletNetID;
                }

                // Relays through the causer's channel when there is one, otherwise through the
                // local player's, since trap-triggered shots pass a null causer.
                if (myAgent != null)
                {
                    myAgent.objectMult.ObjectAction(objectNetID, "FireDart", "", (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                }
                else
                {
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "FireDart", "", (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                }
            }
            else
            {
                if (canSendCmd)
                {

                    // A client only makes an ID and sends the action for a locally started shot; a
                    // shot that already has an ID just adopts it.
                    if (bulletNetID == -1)
                    {

                        Debug.Log("Do CmdFireDart");

                        newBullet.bulletNetID = UnityEngine.Random.Range(0, 10000);


                        gc.playerAgent.objectMult.ObjectAction(objectNetID, "FireDart", "", (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                    }
                    else
                    {
                        newBullet.bulletNetID = bulletNetID;
                    }
                }
                else
                {
                    newBullet.bulletNetID = bulletNetID;
                }
            }


        }
    }

    public void Operate(Agent myAgent)
    {
        if (destroyed == false)
        {
            // Passes -1 and canSendCmd true so the shot gets a new ID and is relayed; a destroyed
            // trap does not fire.
            FireDart(-1, null, true);
        }
    }
}
