/*
 * Moves a cart straight along its facing at 10 units per second, damaging or destroying what it
 * hits, and keeps a long danger zone ahead of it that holds agents who are about to cross its
 * path. On the server, Start records the spawn position and builds the danger through SetupDanger.
 * ObjectUpdate then moves the cart, sends it back to that position when it passes an east or west
 * limit, and marks each agent in the zone to stop or move according to MustStop. Once loading
 * ends, clients ask the server for its x position through ObjectAction and apply the reply.
 */
using System.Collections.Generic;
using Pathfinding;
using System;
using System.Collections;
using UnityEngine;

public class MineCart : ObjectReal
{
    public string movementDirection;

    public bool agentsCanMove;

    public GameObject myBlocker;

    public Vector3 pathingHelperOriginalPos;

    /// <summary>
    /// Set by SetupDanger to the danger helper's world position after the helper has been shifted
    /// ahead of the cart.
    /// </summary>
    public Vector3 dangerHelperOriginalPos;

    /// <summary>
    /// Backed by the ora object rather than a plain field and written through its Network setter;
    /// ObjectUpdate sends the cart back to this point at the east and west track limits.
    /// </summary>
    public Vector3 originalPosition
    {
        get
        {
            return this.ora.vector2_1;
        }
        set
        {
            this.ora.Networkvector2_1 = value;
        }
    }

    public void SetVars()
    {
        this.shiftTowardWalls = true;
        this.faceAwayFromWalls = true;
        this.fourDirection = true;
        this.interactable = false;
        this.hazardType = "NoFlee";
        this.fireProof = true;
        this.fireDoesntDestroy = true;
        // A touch deals 30 damage. The cart itself breaks only from a single hit of 50 or more,
        // because its damage does not accumulate (see DamagedObject).
        this.hazardDamage = 30;
        this.damageOnTouch = true;
        this.damageThreshold = 50;
        this.damageAccumulates = false;
        this.noInterest = true;
        this.agentsCanMove = true;
        this.collidersDontDisappear = true;
        this.importantToClient = true;
        this.alwaysVisibleRogueVision = true;
        this.mustDestroyNotRecycle = true;
        this.movingObject = true;
        this.usingObjectColliderChild = true;
        this.ambientAudio = "MineCart";
        this.specialCaseAmbient = true;
        this.hasUpdate = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.movementDirection = "";
        // The value is written only when it is not already zero, so the network-backed setter is
        // not called needlessly.
        if (this.originalPosition != Vector3.zero)
        {
            this.originalPosition = Vector3.zero;
        }
        this.myBlocker = null;
        this.pathingHelperOriginalPos = Vector3.zero;
        this.dangerHelperOriginalPos = Vector3.zero;
        // Stops the load-wait, ambient-audio and danger coroutines, so a recycled cart does not
        // resume them.
        base.StopAllCoroutines();
        this.dangerHelper.RevertAllVars();
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
        // Both child lookups must succeed, or the GetComponent call on a missing child throws. The
        // collider's size, offset and enabled state are then kept as the original values.
        this.dangerHelper = this.tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
        this.objectCollider = this.tr.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
        this.originalBoxColliderSize = this.objectCollider.size;
        this.originalBoxColliderOffset = this.objectCollider.offset;
        this.originalBoxColliderActive = this.objectCollider.enabled;
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
        // The collider is turned back on at every reuse, whatever state it was left in.
        this.objectCollider.enabled = true;
        this.dangerHelper.RecycleAwake();
    }

    protected override void Start()
    {
        base.Start();
        if (gc.serverPlayer)
        {
            // Only the server records the spawn point, and it is stored through the ora-backed
            // property.
            this.originalPosition = this.tr.position;
        }
        // movementDirection copies the placed facing. ObjectUpdate moves by this copy, while
        // SetupDanger and MustStop read direction itself.
        this.movementDirection = this.direction;
        if (gc.serverPlayer)
        {
            // A failure is logged rather than thrown, so the rest of Start still runs.
            try
            {
                this.SetupDanger();
            }
            catch
            {
                Debug.LogError("Couldn't set up danger: " + this);
            }
        }
        if (!gc.streamingWorld)
        {
            // This runs after SetupDanger, so on non-streaming levels this 0.05 offset replaces
            // the -0.06 offset set there.
            this.objectCollider.offset = new Vector2(0f, 0.05f);
            this.objectCollider.size = new Vector2(0.4f, 0.42f);
        }
        base.StartCoroutine(this.WaitToStartAmbientAudio());
        // Clients resync their x position with the server once loading is done.
        if (!gc.serverPlayer)
        {
            base.StartCoroutine(this.RecalibratePositionAfterLoad());
        }
    }

    /// <summary>
    /// Waits until the cart's starting chunk has streamed in, or until the whole level has finished
    /// loading, and then asks the server through ObjectAction to send back its position.
    /// </summary>
    private IEnumerator RecalibratePositionAfterLoad()
    {
        if (gc.streamingWorld)
        {
            while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
            {
                yield return null;
            }
        }
        else
        {
            while (!gc.loadCompleteReally)
            {
                yield return null;
            }
        }
        gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "RecalibratePosition");
        yield break;
    }

    /// <summary>
    /// On the server, answers by sending its current x. It is also called when the cart wraps in
    /// multiplayer. Only x is sent.
    /// </summary>
    public void RecalibratePosition()
    {
        if (gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "RecalibratePositionBack", this.tr.position.x);
        }
    }

    /// <summary>
    /// Servers ignore the reply; clients replace only x and keep their own y and z.
    /// </summary>
    public void RecalibratePositionBack(float newPos)
    {
        if (!gc.serverPlayer)
        {
            this.tr.position = new Vector3(newPos, this.tr.position.y, this.tr.position.z);
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // The flag is cleared after each call, so a true value suppresses the switch for this call
        // only.
        if (!this.noMoreObjectActions)
        {
            string text = myAction;
            switch (text)
            {
                case "RecalibratePosition":
                    this.RecalibratePosition();
                    break;
                case "RecalibratePositionBack":
                    this.RecalibratePositionBack(extraFloat);
                    break;
            }
        }
        this.noMoreObjectActions = false;
    }

    /// <summary>
    /// Spawns a FireSpewer danger on the helper and, for east and west carts, shapes it into a 23
    /// by 2 box ahead of the cart. N and S carts keep the spawned size and helper offset.
    /// </summary>
    public void SetupDanger()
    {
        Danger danger = gc.spawnerMain.SpawnDanger(this.dangerHelper, "FireSpewer", "Varied");
        float num = 23f;
        float y = 2f;
        if (this.direction != "N" && this.direction != "S")
        {
            if (this.direction == "E")
            {
                danger.GetComponent<BoxCollider2D>().size = new Vector2(num, y);
                // Centres the box ahead of the cart: 23/2 - 0.64 = 10.86 to the east, so it spans
                // from 0.64 behind the helper's old x to 22.36 ahead of it.
                this.dangerHelper.tr.localPosition = new Vector3(this.dangerHelper.tr.localPosition.x + num / 2f - 0.64f, this.dangerHelper.tr.localPosition.y, this.dangerHelper.tr.localPosition.z);
            }
            else if (this.direction == "W")
            {
                danger.GetComponent<BoxCollider2D>().size = new Vector2(num, y);
                // Mirror of the east case: the helper moves 10.86 to the west.
                this.dangerHelper.tr.localPosition = new Vector3(this.dangerHelper.tr.localPosition.x - num / 2f + 0.64f, this.dangerHelper.tr.localPosition.y, this.dangerHelper.tr.localPosition.z);
            }
        }
        if (!gc.streamingWorld)
        {
            this.objectCollider.offset = new Vector2(0f, -0.06f);
        }
        // UpdateDanger sets penaltyDelta to 100000 and starts spawnerMain's after-load coroutine.
        // The lines below then set it to 0 and apply the graph update.
        this.UpdateDanger();
        danger.noFlee = true;
        danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
        danger.GetComponent<GraphUpdateScene>().Apply();
        // Pathfinding penalties are refreshed at the danger's spot after the zero penalty is
        // applied, and then the tag is cleared and applied too.
        gc.tileInfo.RefreshPenalties(this.dangerHelper.danger.tr.position);
        danger.GetComponent<GraphUpdateScene>().setTag = 0;
        danger.GetComponent<GraphUpdateScene>().Apply();
        // Recorded after the helper shift. The danger is then moved onto the helper, so its stored
        // curPosition matches.
        this.dangerHelperOriginalPos = this.dangerHelper.transform.position;
        danger.tr.position = this.dangerHelper.tr.position;
        danger.curPosition = danger.tr.position;
    }

    /// <summary>
    /// Server only. Frees every agent sprite still inside the zone from the stop and temporary-run
    /// flags, clears the path penalty, refreshes tile penalties and destroys the danger.
    /// </summary>
    public void DangerOff()
    {
        if (gc.serverPlayer)
        {
            for (int i = 0; i < this.dangerHelper.danger.colliderList.Count; i++)
            {
                if (this.dangerHelper.danger.colliderList[i] != null && this.dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
                {
                    Agent agent = this.dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
                    agent.SetTempDontMove(false);
                    agent.SetTempRun(false, 0f);
                }
            }
            this.dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
            this.dangerHelper.danger.GetComponent<GraphUpdateScene>().Apply();
            gc.tileInfo.RefreshPenalties(this.dangerHelper.danger.tr.position);
            this.dangerHelper.danger.DestroyMe(false);
        }
    }

    private void UpdateDanger()
    {
        this.dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
        base.StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(this.dangerHelper.danger));
    }

    /// <summary>
    /// Returns true when the agent is more than 0.5 from the track line and its helper point lies
    /// on the other side of the cart's line, meaning the agent is about to cross. Fleeing agents
    /// and ghosts are never stopped. Example on an N/S track with cart x = 10: agent x = 9 and
    /// helper x = 10.6 gives a gap of 1 with the points on opposite sides, so the result is true.
    /// With agent x = 9.7 the gap is within 0.5, so the result is false.
    /// </summary>
    public bool MustStop(Agent myAgent)
    {
        if (myAgent.mostRecentGoal == "Flee" || myAgent.mostRecentGoal == "FleeDanger" || myAgent.ghost)
        {
            return false;
        }
        // Positions agentHelperTr for the cart's direction before its position is read below.
        this.SetMustStopAgentHelperPos(myAgent, this.direction);
        Vector3 position = myAgent.agentHelperTr.position;
        Vector3 position2 = myAgent.tr.position;
        this.curPosition = this.tr.position;
        if (this.direction == "N" || this.direction == "S")
        {
            if (this.curPosition.x - position2.x > 0.5f || this.curPosition.x - position2.x < -0.5f)
            {
                if (position.x > this.curPosition.x && position2.x < this.curPosition.x)
                {
                    return true;
                }
                if (position.x < this.curPosition.x && position2.x > this.curPosition.x)
                {
                    return true;
                }
            }
        }
        else if (this.curPosition.y - position2.y > 0.5f || this.curPosition.y - position2.y < -0.5f)
        {
            if (position.y > this.curPosition.y && position2.y < this.curPosition.y)
            {
                return true;
            }
            if (position.y < this.curPosition.y && position2.y > this.curPosition.y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets rePath on every agent whose pathing value is 1; other agents are left alone.
    /// </summary>
    public void ChangePathing()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].pathing == 1)
            {
                gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        this.MyCollision(collidingObject);
    }

    public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideWall(collidingObject, isTrigger);
        // Wall hits pass null, which MyCollision ignores.
        this.MyCollision(null);
    }

    /// <summary>
    /// Resolves a hit by tag: real objects, agents and items. Any other tag, or a null from a wall,
    /// does nothing.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {
        if (collidingObject != null)
        {
            if (collidingObject.CompareTag("ObjectReal"))
            {
                bool flag2 = true;
                ObjectReal objectReal = (ObjectReal)collidingObject;
                // Object collisions are settled only on the server.
                if (!gc.serverPlayer)
                {
                    return;
                }
                // Objects marked notRealObject are ignored. Floor objects are not smashed; the
                // collision is passed on to them instead.
                if (!objectReal.notRealObject)
                {
                    if (!objectReal.OnFloor)
                    {
                        // The obstacle is destroyed unless it cannot be destroyed or it is sturdy,
                        // meaning a threshold of 30 or more, non-accumulating damage and not a
                        // Window; in those cases the cart destroys itself instead. Example: a
                        // non-accumulating object with threshold 50 wrecks the cart, while a
                        // Window is smashed unless it is cantBeDestroyed.
                        if (objectReal.cantBeDestroyed)
                        {
                            flag2 = false;
                        }
                        else if (objectReal.damageThreshold >= 30 && !objectReal.damageAccumulates && collidingObject.objectName != "Window")
                        {
                            flag2 = false;
                        }
                        if (flag2)
                        {
                            objectReal.DestroyMeGeneric(this, null);
                        }
                        else
                        {
                            this.DestroyMeGeneric(this, null);
                        }
                    }
                    else
                    {
                        objectReal.ObjectCollide(this, false);
                    }
                }
            }
            else if (collidingObject.CompareTag("Agent"))
            {
                Agent agent = (Agent)collidingObject;
                // Picks which machine handles an agent hit. A mind-controlled agent is handled
                // where its controller is the local player, or anywhere if it has no controller.
                // Otherwise the server skips other machines' players, and a client handles only
                // its own local agent.
                if (agent.oma.mindControlled)
                {
                    if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
                    {
                        return;
                    }
                }
                else
                {
                    if (gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
                    {
                        return;
                    }
                    if (!gc.serverPlayer && !agent.localPlayer)
                    {
                        return;
                    }
                }
                // Agents already in gc.recentlyHitAgents are skipped, so continued contact does
                // not hit them on every frame.
                if (gc.recentlyHitAgents.Contains(agent))
                {
                    return;
                }
                // Object agents, disappeared agents, ghosts and holograms are never hit.
                if (!agent.objectAgent && !agent.disappeared && !agent.ghost && !agent.hologram)
                {
                    bool flag3 = false;
                    for (int i = 0; i < gc.playerAgentList.Count; i++)
                    {
                        // Hits happen only within 13.44 units of some player, or to any
                        // mind-controlled agent.
                        if (Vector2.Distance(gc.playerAgentList[i].tr.position, agent.tr.position) < 13.44f || agent.oma.mindControlled)
                        {
                            flag3 = true;
                            break;
                        }
                    }
                    if (flag3)
                    {
                        if (!gc.serverPlayer)
                        {
                            if (agent.oma.mindControlled)
                            {
                                // A client hitting a mind-controlled agent records its own player
                                // as the hitter before the damage call.
                                agent.justHitByAgentClientMindControl = gc.playerAgent;
                            }
                        }
                        agent.Damage(this);
                        agent.movement.KnockBack(base.gameObject, 200f, this);
                        gc.audioHandler.Play(agent, "TrainHitAgent");
                        // Passes 1f to gc.RecentlyHitAgent, which feeds the recentlyHitAgents
                        // check above.
                        gc.StartCoroutine(gc.RecentlyHitAgent(agent, 1f));
                    }
                }
            }
            else if (collidingObject.CompareTag("Item"))
            {
                Item item = (Item)collidingObject;
                // Items are damaged and knocked back by the server only.
                if (gc.serverPlayer)
                {
                    item.Damage(this);
                    item.movement.KnockBack(base.gameObject, 200f, this);
                    gc.audioHandler.Play(item, "TrainHitItem");
                }
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Single-hit rule: with damageThreshold 50, one hit of 60 destroys the cart, but two hits
        // of 40 do not.
        if (damageAmount >= (float)this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// Moves the cart 10 units per second along movementDirection and sets z to -2 + y/1000, so y =
    /// 5 gives z = -1.995.
    /// </summary>
    public override void ObjectUpdate()
    {
        Vector3 position = this.tr.position;
        float num = 0f;
        string text = this.movementDirection;
        // A null or unknown direction leaves the cart where it is.
        if (text != null)
        {
            if (!(text == "N"))
            {
                if (!(text == "S"))
                {
                    if (!(text == "E"))
                    {
                        if (text == "W")
                        {
                            num = position.x - Time.deltaTime * 10f;
                            this.tr.position = new Vector3(num, position.y, -2f + position.y * 100f / 100000f);
                        }
                    }
                    else
                    {
                        num = position.x + Time.deltaTime * 10f;
                        this.tr.position = new Vector3(num, position.y, -2f + position.y * 100f / 100000f);
                    }
                }
                else
                {
                    num = position.y - Time.deltaTime * 10f;
                    this.tr.position = new Vector3(position.x, num, -2f + num * 100f / 100000f);
                }
            }
            else
            {
                num = position.y + Time.deltaTime * 10f;
                this.tr.position = new Vector3(position.x, num, -2f + num * 100f / 100000f);
            }
        }
        if (this.movementDirection == "E")
        {
            // Past x = 115.2, an east cart jumps back to its spawn point, the server in
            // multiplayer sends its x through RecalibratePosition, and any fire on the cart is
            // removed.
            if (position.x >= 115.2f)
            {
                this.tr.position = this.originalPosition;
                if (gc.serverPlayer && gc.multiplayerMode)
                {
                    this.RecalibratePosition();
                }
                if (this.fire != null)
                {
                    this.fire.DestroyMe();
                }
            }
        }
        else if (this.movementDirection == "W" && position.x <= -12.799999f)
        {
            // West carts reset the same way once x reaches -12.8 or less. N and S carts have no
            // reset here.
            this.tr.position = this.originalPosition;
            if (gc.serverPlayer && gc.multiplayerMode)
            {
                this.RecalibratePosition();
            }
            if (this.fire != null)
            {
                this.fire.DestroyMe();
            }
        }
        // On each server frame, every agent sprite inside the danger zone is told to stop or to
        // move according to MustStop, so agents about to cross wait beside the track.
        if (gc.serverPlayer && !this.destroyed && !this.destroying && this.dangerHelper.danger != null)
        {
            List<GameObject> colliderList = this.dangerHelper.danger.colliderList;
            for (int i = 0; i < colliderList.Count; i++)
            {
                GameObject gameObject = colliderList[i];
                if (gameObject != null && gameObject.CompareTag("AgentSprite"))
                {
                    Agent agent = gameObject.GetComponent<ObjectSprite>().agent;
                    if (this.MustStop(agent))
                    {
                        agent.SetTempDontMove(true);
                    }
                    else
                    {
                        agent.SetTempDontMove(false);
                    }
                }
            }
            this.agentsCanMove = false;
        }
    }
}
