/*
 * A bush that hides agents who use it and that can be made to shake. Shaking bushes are tracked by
 * world position in gc.tileInfo.bushShakingPositions. After loading, non-server instances check
 * that list and start shaking if their position is in it. TurnOnShake and TurnOffShake keep the
 * list, the per-frame update list and the interactable flag in step. Destroying the bush on the
 * server reveals one nearby hidden agent.
 */
using System.Collections;
using UnityEngine;

public class Bush : ObjectReal
{
    /// <summary>
    /// canShake enables the shake loop. shakeOn says whether the current phase is jittering.
    /// shakeTime counts up toward waitTime, the length of the current phase.
    /// </summary>
    public bool canShake; public float shakeTime; public bool shakeOn; public float waitTime; public Transform realSpriteTr;
    // Main -> ObjectReal ->

    public void SetVars() //IMPORTANT! Add any new variables to RecycleObject
    {
        // A threshold of 5 means almost any single hit destroys the bush.
        interactable = true; chestMoneyTier = 1; bulletsCanPass = true; damageThreshold = 5; canSpill = false; pickUppable = false; simpleObject = true; mouseable = false;
        noDestroyEffects = true;
        noDamageSound = true;
        specialDestroySound = "BushDestroy"; noDamageNoise = true; chargeSpecialDestroy = true;
        noLight = true;
        lowInteractionPriority = true;
        noInterest = true;
        // Caches the child that is jittered, so that the bush's own transform stays put.
        realSpriteTr = objectSprite.transform.Find("RealSprite").transform;
    }
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        canShake = false; shakeTime = 0; shakeOn = false; waitTime = 0;
        // Resets the jittered child, so a recycled bush starts with no leftover offset or scale.
        realSpriteTr.localPosition = Vector3.zero;
        realSpriteTr.localScale = Vector3.one;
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
        // Only non-server instances run this check. They take the shake state from the shared
        // position list.
        if (!gc.serverPlayer)
        {
            StartCoroutine(ShakeCheck());
        }
    }
    IEnumerator ShakeCheck()
    {
        if (gc.streamingWorld)
        {
            // In a streaming world the wait is for this bush's chunk to finish loading; otherwise
            // it is for the whole level to finish loading.
            while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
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
        // Positions are matched by Vector3 equality, so the bush has to be at exactly the recorded
        // position.
        if (gc.tileInfo.bushShakingPositions.Contains(tr.position))
        {
            TurnOnShake();
        }
    }
    public void TurnOnShake()
    {
        // The check keeps the position list free of duplicates when this is called again.
        if (!gc.tileInfo.bushShakingPositions.Contains(tr.position))
        {
            gc.tileInfo.bushShakingPositions.Add(tr.position);
        }
        hasUpdate = true;
        canShake = true;
        // A shaking bush can't be used, so no one can hide in it while it shakes.
        interactable = false;
        gc.objectRealListUpdate.Add(this);
    }
    public void TurnOffShake()
    {
        gc.tileInfo.bushShakingPositions.Remove(tr.position);
        canShake = false;
        hasUpdate = false;
        interactable = true;
        gc.objectRealListUpdate.Remove(this);
        // Only the multiplayer server sends the stop to other players. The call passes the
        // position, since that is how bushes are identified.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.objectMult.CallRpcStopBushShaking(tr.position);
        }
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Hides the agent using this bush, then closes the interaction.
        interactingAgent.statusEffects.BecomeHidden(this);
        StopInteraction();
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
            if (gc.serverPlayer)
            {
                // Reveals only the first hidden agent within 0.64 units, then stops searching.
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent checkingAgent = gc.agentList[i];
                    if (checkingAgent.oma.hidden && Vector2.Distance(curPosition, checkingAgent.curPosition) < 0.64f)
                    {
                        checkingAgent.statusEffects.BecomeNotHidden();
                        break;
                    }
                }
            }
            base.DestroyMe(damagerObject);
        }
    }
    public override void ObjectUpdate()
    {
        // Shaking only happens while the bush is on camera, allowed to shake, and the level has
        // loaded.
        if (onCamera && canShake)
        {
            if (gc.loadComplete)
            {
                if (shakeOn)
                {
                    float diffX = 0; float diffY = 0;
                    // The jitter is skipped on a destroyed bush and while the game is paused. In
                    // those cases the sprite is placed exactly at curPosition.
                    if (destroyed == false && Time.timeScale != 0)
                    {
                        // Each frame the offset is up to ±0.08 on each axis from the bush's
                        // current position.
                        diffX = Random.Range(-0.08f, 0.08f);
                        diffY = Random.Range(-0.08f, 0.08f);
                    }
                    Vector3 newPos = new Vector3(curPosition.x + diffX, curPosition.y + diffY, tr.position.z);
                    realSpriteTr.position = newPos;

                    shakeTime += Time.deltaTime;
                    if (shakeTime > waitTime)
                    {
                        shakeOn = false;
                        shakeTime = 0;
                        // After jittering, the bush holds still for 2.0–2.5 seconds.
                        waitTime = Random.Range(2.0f, 2.5f);
                    }
                }
                else
                {
                    shakeTime += Time.deltaTime;
                    // waitTime starts at 0, so the first frame with canShake moves straight into a
                    // jitter phase. Each jitter phase lasts 0.75–1.25 seconds.
                    if (shakeTime > waitTime)
                    {
                        shakeOn = true;
                        shakeTime = 0;
                        waitTime = Random.Range(0.75f, 1.25f);
                    }
                }
            }
        }
    }
}
