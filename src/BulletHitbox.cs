/*
 * Resolves what happens when a bullet's trigger collider touches something: walls, objects,
 * agents, items, fires, melee hitboxes and other bullets. The trigger callbacks sort each contact
 * by tag and pass walls to CollideWithWall and other targets to HitObject. HitObject skips repeat
 * contacts through objectList, decides whether the hit is only visual (myBullet.doingFakeHit) in a
 * multiplayer session, and then applies effects by bullet type. Agent consequences are handled in
 * HitAftermath. The bullet is ended through DestroyBullet, which calls FakeHit or DestroyMe. On a
 * client, the bullet's owner forwards each real hit to the host through the CallCmd methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Behaviour for the hitbox child of a Bullet. Most state it acts on lives in myBullet:
/// doingFakeHit, fakeDestroyed, destroying, bulletType and agent. Only objectList and the raycast
/// buffer are held here.
/// </summary>
public class BulletHitbox : MonoBehaviour
{
    /// <summary>
    /// Copied from myBullet in Awake. It is not looked up independently.
    /// </summary>
    public GameController gc;
    /// <summary>
    /// Must be on this object's direct parent. Awake reads it from transform.parent, and every
    /// other method goes through it.
    /// </summary>
    public Bullet myBullet;
    public TileInfo tileInfo;
    /// <summary>
    /// Objects already handled by HitObject for this bullet. Entries are added in HitObject and
    /// never removed in this class, so a given object passes the dedupe check in HitObject only
    /// once per bullet.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();
    /// <summary>
    /// Fixed buffer for Physics2D.RaycastNonAlloc. It is sized to 20 in Awake, so any hits beyond
    /// the first 20 along the ray are not seen by HasLOSBullet.
    /// </summary>
    private RaycastHit2D[] hitsAlloc;
    /// <summary>
    /// Layers the line-of-sight ray in HasLOSBullet can hit. Only hits tagged Wall among them
    /// affect the result.
    /// </summary>
    public LayerMask myLayerMask;

    void Awake()
    {
        // The next two lines read fields of myBullet. The parent must therefore carry a Bullet
        // component, or they fail.
        myBullet = transform.parent.GetComponent<Bullet>();
        tileInfo = myBullet.tileInfo;
        gc = myBullet.gc;
        // The buffer is allocated once per hitbox so that each line-of-sight check reuses it
        // instead of allocating a new array.
        hitsAlloc = new RaycastHit2D[20];
    }

    /// <summary>
    /// Returns true when no Wall-tagged collider found along the ray is closer to the bullet than
    /// the target is. The ray starts at the helper position, points toward the target, and reaches
    /// 13.44 units. Distances are measured to each wall's transform position, not to the ray's hit
    /// point. For example, with a wall centre 0.5 units away and the target 1.2 units away, the
    /// result is false. If no walls are hit, magnitude stays at 1,000,000, so the result is true
    /// even for a target beyond the ray's reach.
    /// </summary>
    public bool HasLOSBullet(PlayfieldObject playfieldObject)
    {
        // Places the helper 0.16 units down its local y axis before its world position is read.
        // The ray origin therefore depends on the bullet's current rotation.
        myBullet.dirHelper.localPosition = new Vector3(0.00f, -0.16f, 0.00f);
        Vector3 bulletPos = myBullet.dirHelper.transform.position; //Use the helper object for a better line of sight check as we should be looking at the center of the bullet instead of the wall that it has perhaps just hit
        Vector2 direction = playfieldObject.transform.position - bulletPos;

        // numHits is at most 20, the buffer length. The direction is normalized, so the 13.44
        // distance is in world units.
        int numHits = Physics2D.RaycastNonAlloc(bulletPos, direction.normalized, hitsAlloc, 13.44f, myLayerMask);
        // Starts at a very large value so that, when no wall is found, any target distance below
        // it counts as visible.
        float magnitude = 1000000f;

        for(int i = 0; i < numHits; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];

            // Non-wall hits are ignored, so objects on myLayerMask that are not tagged Wall never
            // block the check.
            if(hit.collider.CompareTag("Wall"))
            {
                // Keeps the smallest centre-to-bullet distance among the wall hits. That distance
                // is the cutoff the target distance is compared with.
                if (Vector2.Distance(bulletPos, hit.collider.transform.position) < magnitude)
                {
                    magnitude = Vector2.Distance(bulletPos, hit.collider.transform.position);
                }
            }
        }

        // Leaves the helper at 0.32 units down its local y axis after the check, whatever it was
        // before the call.
        myBullet.dirHelper.localPosition = new Vector3(0.00f, -0.32f, 0.00f);

        // The comparison is strict, so a target exactly as far away as the nearest wall centre
        // counts as blocked.
        if (Vector2.Distance(playfieldObject.tr.position, bulletPos) < magnitude)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Handles first contact only, and does nothing once myBullet.destroying is set. The branches
    /// are checked in order, so the first matching tag wins. Bullet-on-bullet contact is considered
    /// only after gc.loadComplete is set, and only when none of the earlier tags matched.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(myBullet.destroying == false)
        {
            // LeafBlower bullets skip this branch. In this class their wall handling comes only
            // from OnTriggerStay2D, which never passes them a Wall collider.
            if (other.CompareTag("Wall") && myBullet.bulletType != bulletStatus.LeafBlower)
            {
                CollideWithWall(other);
            }
            else if (other.CompareTag("AgentSprite") && other != myBullet.cameFromCollider)
            {
                // HitObject receives the agent's sprite object from the AgentColliderBox, not the
                // collider's own object. Dedupe and tag checks in HitObject then run against that
                // sprite object.
                HitObject(other.GetComponent<AgentColliderBox>().objectSprite.go, false);
            }
            else if ((other.CompareTag("ObjectRealSprite") || other.CompareTag("ItemImage") || other.CompareTag("Fire") || other.CompareTag("MeleeHitbox")))
            {
                // Prevents a bullet from hitting the collider it was fired from. The same guard is
                // applied to agent sprites above.
                if(other != myBullet.cameFromCollider)
                {
                    HitObject(other.gameObject, false);
                }
            }
            else if(gc.loadComplete)
            {
                // Non-stream bullets react to any other bullet hitbox. Stream bullets react only
                // in the single case handled in the else branch.
                if (myBullet.streamBullet == false)
                {
                    if(other.CompareTag("BulletHitbox"))
                    {
                        HitObject(other.gameObject, false);
                    }
                }
                else
                {
                    // A Fire stream bullet meets another bullet only when that bullet is Water,
                    // Water2 or FireExtinguisher. Every other pairing is ignored here.
                    if (myBullet.bulletType == bulletStatus.Fire && other.CompareTag("BulletHitbox"))
                    {
                        // Reads the other bullet through its own BulletHitbox component, which
                        // holds that bullet's Bullet reference.
                        Bullet otherBullet = other.GetComponent<BulletHitbox>().myBullet;
                        if (otherBullet.bulletType == bulletStatus.Water || otherBullet.bulletType == bulletStatus.Water2 || otherBullet.bulletType == bulletStatus.FireExtinguisher)
                        {
                            HitObject(other.gameObject, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on every physics step while the colliders overlap. CollideWithWall filters by tag
    /// itself, so most non-wall contacts do nothing there.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (myBullet.destroying == false)
        {
            // LeafBlower bullets reach CollideWithWall only with non-wall colliders. That method
            // handles them only for ObjectRealSprite contacts, letting blockers such as closed
            // doors stop the stream.
            if(myBullet.bulletType == bulletStatus.LeafBlower)
            {
                if (!other.CompareTag("Wall"))
                {
                    CollideWithWall(other);
                }
            }
            else
            {
                // Other bullet types pass every overlapping collider through. A bullet still
                // overlapping a wall on a later step is therefore ended there too.
                CollideWithWall(other);
            }
        }
    }

    /// <summary>
    /// The single exit used by HitObject to end a bullet. A fake hit only plays the visual removal
    /// through FakeHit, while a real hit calls DestroyMe.
    /// </summary>
    public void DestroyBullet(GameObject hitObject)
    {
        // doingFakeHit is set earlier in the same HitObject call, so which path runs depends on
        // the decisions made for this particular contact.
        if (myBullet.doingFakeHit)
        {
            FakeHit(hitObject);
        }
        else
        {
            myBullet.DestroyMe();
        }
    }

    /// <summary>
    /// Runs at most once per bullet, guarded by fakeDestroyed. It calls FakeDestroyMe and may flash
    /// the hit sprite as feedback, without applying any damage itself.
    /// </summary>
    public void FakeHit(GameObject hitObject)
    {
        if (myBullet.fakeDestroyed == false)
        {
            myBullet.FakeDestroyMe();
            // Set after FakeDestroyMe. Later calls to this method, and the fakeDestroyed checks in
            // HitObject and CollideWithWall, then stop early.
            myBullet.fakeDestroyed = true;
            if (hitObject.CompareTag("ObjectRealSprite"))
            {
                ObjectReal orTarget = null;
                // Sprites named with ExtraSprite sit two levels below their ObjectReal. Other
                // object sprites reach theirs through ObjectSprite.objectReal.
                if (hitObject.name.Contains("ExtraSprite"))
                {
                    orTarget = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
                else
                {
                    orTarget = hitObject.GetComponent<ObjectSprite>().objectReal;
                }
                // Objects without damageAccumulates never flash. Those that have it flash unless
                // the bullet is a water type, or a Fire or Fireball bullet hitting a fireproof
                // object or one that fire does not damage.
                if (orTarget.damageAccumulates)
                {
                    if (myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher && !((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball) && (orTarget.fireProof || orTarget.fireDoesntDamage)))
                    {
                        hitObject.GetComponent<ObjectSprite>().Flash();
                    }
                }
            }
            else if (hitObject.CompareTag("AgentSprite"))
            {
                // Agents flash for every bullet type except Water, Water2 and FireExtinguisher.
                if (myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
                {
                    hitObject.GetComponent<ObjectSprite>().Flash();
                }
            }
        }
    }

    /// <summary>
    /// Applies the effects of a bullet hit on an agent, choosing one branch by bullet type. The
    /// else-if order matters. A corpse hit by Fire or Fireball, or by any bullet whose owner passes
    /// CanCauseFire, takes the burning branch. A living agent hit by Fire or Fireball falls through
    /// to the final damage branch. bulletPlayerNum and bulletLocalPlayer come from HitObject and
    /// decide whether local screen feedback plays.
    /// </summary>
    public void HitAftermath(Agent agent, int bulletPlayerNum, bool bulletLocalPlayer, bool fromClient)
    {
        // Cinematic sequences skip every consequence, including damage.
        if (gc.cinematic)
        {
            return;
        }

        // Starts true and is cleared only when both agents are players (isPlayer nonzero) and
        // gc.pvp is off. It gates the status-effect parts of the Tranquilizer, Taser, Dart,
        // Shrink, FreezeRay, WaterPistol and ZombieSpit branches. Screen shake and vibration in
        // those branches still run.
        bool mayBeHostile = true;
        bool firesCaused = false;
        if (myBullet.agent != null && agent != null)
        {
            if (agent.isPlayer != 0 && myBullet.agent.isPlayer != 0 && !gc.pvp)
            {
                mayBeHostile = false;
            }
        }
        // firesCaused is computed only when the bullet has an owner. CanCauseFire reads the
        // owner's traits without checking for null.
        if(myBullet.agent != null)
        {
            if (CanCauseFire())
            {
                firesCaused = true;
            }
        }

        if ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || firesCaused) && agent.dead == true)
        {
            // Burns the corpse only for a real hit on the host. The corpse must not already be
            // burnt or disappeared, and must not be set to resurrect or be body-guarded. It must
            // also be an NPC (isPlayer at or below zero), unless none of the coop, four-player or
            // multiplayer modes is on.
            if (!myBullet.doingFakeHit && gc.serverPlayer && !agent.burnt && !agent.disappeared && (agent.isPlayer <= 0 || (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)) && (!agent.resurrect && !agent.oma.bodyGuarded))
            {
                gc.spawnerMain.SpawnFire(agent, agent.go);
                // Called with zero right after the fire spawns. This branch never calls Damage on
                // the agent.
                agent.statusEffects.ChangeHealth(0);
            }
        }
        else if (myBullet.bulletType == bulletStatus.Water)
        {
            if (!myBullet.doingFakeHit)
            {
                // Plain Water pushes with strength 7 and records the owner as the agent who last
                // hit the target, through three separate fields.
                agent.movement.KnockBackBullet(myBullet.go, 7f, false, myBullet);
                agent.SetTempRun(true, 1f);
                agent.SetJustHitByAgent(myBullet.agent);
                agent.justHitByAgent2 = myBullet.agent;
                agent.lastHitByAgent = myBullet.agent;

                // A player with the WaterCannon ability regains one charge per hit, capped at
                // initCount. For example, 3 of 5 becomes 4, while 5 of 5 stays at 5.
                if (agent.isPlayer != 0 && agent.statusEffects.hasSpecialAbility("WaterCannon"))
                {
                    InvItem ab = agent.inventory.equippedSpecialAbility;
                    if (ab.invItemCount < ab.initCount)
                    {
                        ab.invItemCount += 1;
                    }
                }

                // Only copBot, killerRobot or electronic agents take damage from water, and only
                // while alive. Off the host, the agent must also still have health.
                if((agent.copBot || agent.killerRobot || agent.electronic) && (gc.serverPlayer || agent.health > 0) && !agent.dead)
                    agent.Damage(myBullet, fromClient);
            }
        }
        else if (myBullet.bulletType == bulletStatus.Water2)
        {
            if (!myBullet.doingFakeHit)
            {
                if (!agent.dead)
                {
                    // Stronger water means the owner has superSpecialAbility or the
                    // StrongerWaterCannon trait. It lowers the anger threshold and raises
                    // knockback from 30 to 150.
                    bool strongerWater = false;
                    if (myBullet.agent != null)
                    {
                        if (myBullet.agent.oma.superSpecialAbility || myBullet.agent.statusEffects.hasTrait("StrongerWaterCannon"))
                        {
                            strongerWater = true;
                        }
                    }

                    // Relationship changes, noise and DirtyWalls happen only on the host.
                    // Knockback and the later steps run on every peer that processes the hit.
                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.isPlayer != 0)
                        {
                            Relationship rel = agent.relationships.GetRelationship(myBullet.agent);
                            if (myBullet.agent.invisible == false)
                            {
                                // Hits from an invisible owner are not counted. They can still
                                // trigger the hostile reaction below if the target is hidden.
                                rel.waterHitNumberOfTimes += 1;
                            }
                            // Normal water angers the target on the 21st counted hit, and stronger
                            // water on the 6th. The counter is not reset here, so each counted hit
                            // beyond the threshold adds hate again. A hidden target is revealed on
                            // the first hit.
                            if (rel.waterHitNumberOfTimes > 20 || (strongerWater == true && rel.waterHitNumberOfTimes > 5) || agent.oma.hidden)
                            {
                                if (agent.oma.hidden)
                                {
                                    agent.statusEffects.BecomeNotHidden();
                                }
                                if (myBullet.agent.invisible == false)
                                {
                                    agent.relationships.AddRelHate(myBullet.agent, 5);
                                    // The alert uses the value 7.4, the same value passed by most
                                    // other branches of this method.
                                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                                }
                            }
                        }

                        // The noise is spawned at a position the agent derives from this hitbox's
                        // position. It is then rotated to match the bullet and moved 0.32 units
                        // back along its own up axis.
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                        // Several host-side hit branches call DirtyWalls after the reaction.
                        gc.tileInfo.DirtyWalls();
                    }

                    // The owner check above decides the strength, so a bullet with no owner always
                    // uses 30.
                    if (strongerWater)
                    {
                        agent.movement.KnockBackBullet(myBullet.go, 150f, false, myBullet);
                    }
                    else
                    {
                        agent.movement.KnockBackBullet(myBullet.go, 30f, false, myBullet);
                    }
                    // Unlike plain Water, this branch does not call SetJustHitByAgent. It only
                    // sets the two attribution fields.
                    agent.justHitByAgent2 = myBullet.agent;
                    agent.lastHitByAgent = myBullet.agent;

                    // Same charge refill rule as plain Water: one charge per hit, capped at
                    // initCount.
                    if (agent.isPlayer != 0 && agent.statusEffects.hasSpecialAbility("WaterCannon"))
                    {
                        InvItem ab = agent.inventory.equippedSpecialAbility;
                        if (ab.invItemCount < ab.initCount)
                        {
                            ab.invItemCount += 1;
                        }
                    }

                    // Same damage rule as plain Water: only copBot, killerRobot or electronic
                    // agents, while alive.
                    if ((agent.copBot || agent.killerRobot || agent.electronic) && (gc.serverPlayer || agent.health > 0) && !agent.dead)
                        agent.Damage(myBullet, fromClient);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
        {
            // FireExtinguisher mirrors Water2's host-side reaction. The anger threshold is fixed
            // at more than 20 counted hits, knockback is 7, and there is no ability refill and no
            // damage.
            if(!myBullet.doingFakeHit)
            {
                if (!agent.dead)
                {
                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.isPlayer != 0)
                        {
                            Relationship rel = agent.relationships.GetRelationship(myBullet.agent);
                            if (myBullet.agent.invisible == false)
                            {
                                rel.waterHitNumberOfTimes += 1;
                            }
                            // There is no stronger variant here, so the 21st counted hit from a
                            // visible player owner is the first to add hate. A hidden target is
                            // revealed on the first hit.
                            if (rel.waterHitNumberOfTimes > 20 || agent.oma.hidden)
                            {
                                if (agent.oma.hidden)
                                {
                                    agent.statusEffects.BecomeNotHidden();
                                }
                                if (myBullet.agent.invisible == false)
                                {
                                    agent.relationships.AddRelHate(myBullet.agent, 5);
                                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                                }
                            }
                        }

                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                        gc.tileInfo.DirtyWalls();
                    }

                    // Applied on every peer that processes a real hit, after the host-only
                    // reaction above.
                    agent.movement.KnockBackBullet(myBullet.go, 7f, false, myBullet);
                    agent.justHitByAgent2 = myBullet.agent;
                    agent.lastHitByAgent = myBullet.agent;
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.Tranquilizer)
        {
            // The Tranquilizer branch applies "Tranquilized" to the target. The host also turns
            // the target toward a visible owner it can see and adds hate. Feedback runs on every
            // peer.
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        // Applied on the host, or on the peer where the target is the local
                        // player, so a client still applies the effect to its own player.
                        agent.statusEffects.AddStatusEffect("Tranquilized");
                    }

                    if (gc.serverPlayer)
                    {
                        // tranqer is set even when the owner is null. The line-of-sight and
                        // visibility checks below gate only the turn and the hate.
                        agent.tranqer = myBullet.agent;
                        if (agent.movement.HasLOSObjectNormal(myBullet.agent) && myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.movement.RotateToPosition(myBullet.agent.curPosLateUpdate);
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }
                        // Noise is made only when HurtFriendCheck on the owner returns true for
                        // this target. Other branches spawn noise unconditionally.
                        if (myBullet.agent != null && myBullet.agent.relationships.HurtFriendCheck(agent))
                        {
                            GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                            noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                            noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                        }
                        gc.tileInfo.DirtyWalls();
                    }
                }

                // Screen shake with strength 0.20 and 80 is applied for every real hit of this
                // type, hostile or not.
                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                // A freeze frame plays only when the local player is involved: either the target
                // is a local player, or the bullet came from a player (bulletPlayerNum above zero)
                // owned locally.
                if((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                // This branch passes 0 to EnforcerAlertAttack instead of the 7.4 used by most
                // others. The call is skipped when either agent is a killerRobot.
                if (!myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 0f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.Taser)
        {
            // The Taser branch applies "Electrocuted" with the owner recorded as its cause. The
            // host also adds hate toward a visible owner and makes noise.
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        agent.statusEffects.AddStatusEffectSpecial("Electrocuted", myBullet.agent, myBullet.agent, true);
                    }

                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }
                        gc.tileInfo.DirtyWalls();
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                // The enforcer alert is also skipped for a Slavemaster owner with
                // superSpecialAbility, and for an owner with the LegalEnslavement trait.
                if (!myBullet.agent.killerRobot && !agent.killerRobot && !(myBullet.agent.agentName == "Slavemaster" && myBullet.agent.oma.superSpecialAbility) && !myBullet.agent.statusEffects.hasTrait("LegalEnslavement"))
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.Dart)
        {
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        // Bullets fired by an object seed Unity's global random generator before
                        // the effect is picked. The seed is the level's seed plus the endless
                        // level number plus the object's id, which is the streaming chunk id in
                        // streaming worlds and objectRealID otherwise. The same object on the same
                        // level therefore gives the same effect.
                        if (myBullet.objectReal != null)
                        {
                            if (gc.streamingWorld)
                            {
                                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + myBullet.objectReal.streamingChunkObjectID);
                            }
                            else
                            {
                                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + myBullet.objectReal.objectRealID);
                            }
                        }
                        // Agent-fired darts leave the generator unseeded here, so their effect
                        // comes from the current random state.
                        agent.statusEffects.GiveRandomDartStatusEffect();
                    }

                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null)
                        {
                            // Inside the owner null check, unlike Tranquilizer. Darts fired by
                            // objects set no tranqer.
                            agent.tranqer = myBullet.agent;
                            if (agent.movement.HasLOSObjectNormal(myBullet.agent) && myBullet.agent.invisible == false)
                            {
                                agent.relationships.AddRelHate(myBullet.agent, 5);
                            }
                            if (myBullet.agent != null && myBullet.agent.relationships.HurtFriendCheck(agent))
                            {
                                GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                                noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                                noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                            }
                        }
                        gc.tileInfo.DirtyWalls();
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                // Split into two conditions. The bullet-owner case also requires myBullet.agent to
                // be non-null.
                if (agent.isPlayer > 0 && agent.localPlayer)
                {
                    gc.FreezeFrames(1);
                }
                else if (myBullet.agent != null && bulletPlayerNum > 0 && bulletLocalPlayer)
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);

                // Checks both agents for null before the alert, and passes 0 like Tranquilizer.
                if(agent != null && myBullet.agent != null && !myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 0f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.Shrink)
        {
            // The Shrink branch applies "Shrunk". Its reaction and feedback have the same shape as
            // Taser's, without the Taser-specific alert exceptions.
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        agent.statusEffects.AddStatusEffect("Shrunk");
                    }

                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }
                        gc.tileInfo.DirtyWalls();
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                if (!myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.FreezeRay)
        {
            // The FreezeRay branch applies "Frozen". The host also runs HurtFriendCheck with true
            // and spawns a different noise from the others.
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        agent.statusEffects.AddStatusEffect("Frozen");
                    }

                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }
                        // Called with true and with its result ignored, unlike the Tranquilizer
                        // and Dart branches, which use the result to decide on noise.
                        myBullet.agent.relationships.HurtFriendCheck(agent, true);
                        gc.tileInfo.DirtyWalls();
                        // Spawns noise with volume 1 and the target passed as an argument, and no
                        // hit-type string, instead of the "BulletHitAgent" form used elsewhere.
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 1, agent, null, myBullet.agent).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                if (!myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.WaterPistol)
        {
            // The WaterPistol branch applies whatever status effect the bullet carries. It then
            // calls IdentifySyringe on the owner with that effect.
            if (!myBullet.doingFakeHit)
            {
                if (mayBeHostile)
                {
                    //Status effect
                    if (gc.serverPlayer || agent.localPlayer)
                    {
                        agent.statusEffects.AddStatusEffectSpecial(myBullet.statusEffect, myBullet.agent, myBullet.agent, true);
                        myBullet.agent.statusEffects.IdentifySyringe(myBullet.statusEffect);
                    }

                    if (gc.serverPlayer)
                    {
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                        gc.tileInfo.DirtyWalls();
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                // The enforcer alert is raised only when the carried effect is not positive, so a
                // helpful effect does not draw enforcers.
                if (!myBullet.agent.killerRobot && !agent.killerRobot && myBullet.agent.statusEffects.isPositiveStatusEffect(myBullet.statusEffect) == false)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.LeafBlower)
        {
            // LeafBlower is not gated by mayBeHostile. It adds hate and noise on the host, reveals
            // hidden targets on every peer, and pushes with strength 200, the largest push in this
            // method.
            if (!myBullet.doingFakeHit)
            {
                if (gc.serverPlayer)
                {
                    if (myBullet.agent != null && myBullet.agent.invisible == false)
                    {
                        agent.relationships.AddRelHate(myBullet.agent, 5);
                    }

                    GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                    noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                    noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                    gc.tileInfo.DirtyWalls();
                }
                if (agent.oma.hidden)
                {
                    agent.statusEffects.BecomeNotHidden();
                }
                agent.movement.KnockBackBullet(myBullet.go, 200f, false, myBullet);
                agent.SetJustHitByAgent(myBullet.agent);
                agent.justHitByAgent2 = myBullet.agent;
                agent.lastHitByAgent = myBullet.agent;
                if (!myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.ResearchGun)
        {
            // The ResearchGun branch has two parts. First, on the host only, an owner with
            // superSpecialAbility or the ResearchGunStatusEffects trait gives one random bad
            // status effect per target. Second, research progress is counted on the owner's
            // machine. Unlike other branches, neither part checks doingFakeHit.
            if (gc.serverPlayer)
            {
                if (myBullet.agent.oma.superSpecialAbility || myBullet.agent.statusEffects.hasTrait("ResearchGunStatusEffects"))
                {
                    //Status effect, not actual then point, this is for server player only
                    if (gc.serverPlayer && agent.researchedStatusEffect == false)
                    {
                        // Set before the effect is applied, so each agent receives at most one
                        // research status effect across all bullets.
                        agent.researchedStatusEffect = true;
                        if (myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }

                        agent.statusEffects.AddStatusEffectSpecial(agent.statusEffects.ChooseRandomBadStatusEffect(), myBullet.agent, myBullet.agent, true);

                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                        gc.tileInfo.DirtyWalls();
                    }
                }
            }

            // Progress counts only when all of these hold: the hit is real, the owner is local,
            // and the target's name matches the owner's bigQuestTarget1. The owner's
            // bigQuestObjectCount must also be zero, and the target must carry the status effect
            // named by bigQuestTarget2.
            if (!myBullet.doingFakeHit && myBullet.agent.localPlayer && agent.researchedFully == false && myBullet.agent.localPlayer && agent.agentName == myBullet.agent.oma.bigQuestTarget1 && myBullet.agent.oma.bigQuestObjectCount == 0 && agent.statusEffects.hasStatusEffect(myBullet.agent.oma.bigQuestTarget2))
            {
                agent.researchedAmount += 1;
                // The check is strictly greater than 15, so the 16th qualifying hit completes the
                // research. After that, researchedFully blocks further counting.
                if (agent.researchedAmount > 15)
                {
                    agent.researchedFully = true;
                    // The host awards quest points directly. A client sends the award through its
                    // own player's command.
                    if (gc.serverPlayer)
                    {
                        gc.quests.AddBigQuestPoints(myBullet.agent, agent, "Research");
                    }
                    else
                    {
                        gc.playerAgent.objectMult.CallCmdAddBigQuestPoints("Research");
                    }
                    gc.spawnerMain.SpawnStatusText(agent, "ItemPickup", "Researched", "Interface");
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.ZombieSpit)
        {
            if (!myBullet.doingFakeHit)
            {
                // ZombieSpit applies the ZombieSpirit effect, then applies damage while the host
                // runs it or the target still has health. It finishes with host-side reaction and
                // feedback like the Shrink branch.
                if (mayBeHostile)
                {
                    //Status effect
                    if (agent.agentName == "Alien" && myBullet.agent != null)
                    {
                        // An Alien target hit by an owned bullet only shows "NoEffect" text
                        // instead of receiving the effect. Damage below still applies.
                        agent.statusEffects.CreateBuffText("NoEffect", agent.objectMult.IsFromClient());
                    }
                    else
                    {
                        // Applied locally only to NPCs that are not body-guarded and not already
                        // zombified, and only when the hit was not reported by a client.
                        // zombieWhenDead marks the agent to rise after death.
                        if ((gc.serverPlayer || agent.localPlayer) && agent.isPlayer == 0 && !agent.oma.bodyGuarded && !agent.zombified && fromClient == false)
                        {
                            agent.statusEffects.AddStatusEffect("ZombieSpirit", true, myBullet.agent);
                            agent.zombieWhenDead = true;
                        }
                        else if (!gc.serverPlayer && agent.isPlayer == 0 && myBullet.agent != null && myBullet.agent.isPlayer != 0)
                        {
                            // A client whose player-owned bullet hits an NPC asks the host to
                            // apply the effect, since this peer does not apply it itself.
                            gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC(agent.objectNetID, "ZombieSpirit", myBullet.agent.objectNetID, true);
                        }
                    }

                    //Damage
                    if (gc.serverPlayer || agent.health > 0)
                        agent.Damage(myBullet, fromClient);

                    if (gc.serverPlayer)
                    {
                        if (myBullet.agent != null && myBullet.agent.invisible == false)
                        {
                            agent.relationships.AddRelHate(myBullet.agent, 5);
                        }
                        gc.tileInfo.DirtyWalls();
                        GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                        noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                        noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
                    }
                }

                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
                {
                    gc.FreezeFrames(1);
                }
                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.10f);
                if (!myBullet.agent.killerRobot && !agent.killerRobot)
                {
                    gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
                }
            }
        }
        else if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || myBullet.bulletType == bulletStatus.Revolver || myBullet.bulletType == bulletStatus.Laser)
        {
            // Firearm, Fire and Fireball hits on a living agent deal damage on the host, or on any
            // peer while the target still has health.
            if (gc.serverPlayer || agent.health > 0)
                agent.Damage(myBullet, fromClient);

            // Knockback is skipped if the target just died, if tickEndDamage is nonzero, if the
            // hit was reported by a client, or if the target has KnockbackLess2.
            if (!agent.justDied && agent.tickEndDamage == 0 && fromClient == false && !agent.statusEffects.hasTrait("KnockbackLess2"))
            {
                // The base strength is 30. ResistBulletsTrait lowers it to 10, and
                // CauseBiggerKnockback on the owner doubles the result. Both together give 10 × 2
                // = 20, and the owner trait alone gives 60.
                int knockbackStrength = 30;
                if (agent.statusEffects.hasTrait("ResistBulletsTrait"))
                {
                    knockbackStrength = 10;
                }
                if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("CauseBiggerKnockback"))
                {
                    knockbackStrength *= 2;
                }
                agent.movement.KnockBackBullet(myBullet.go, knockbackStrength, false, myBullet);
            }

            if (gc.serverPlayer)
            {
                GameObject noiseObject = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0, null, "BulletHitAgent", myBullet.agent, true).gameObject;
                noiseObject.transform.eulerAngles = myBullet.tr.eulerAngles;
                noiseObject.transform.Translate((Vector3.up * -0.32f), Space.Self);
            }

            // Extra shake (0.25, 160) and a freeze frame on a kill, when either the victim is a
            // local player or the bullet came from a locally owned player.
            if (agent.justDied && agent.tickEndDamage == 0)
            {
                bool playerAdded = false;
                if (agent.isPlayer > 0 && agent.localPlayer)
                {
                    playerAdded = true;
                }
                else if (myBullet.agent != null && bulletPlayerNum > 0 && bulletLocalPlayer)
                {
                    playerAdded = true;
                }
                if (playerAdded)
                {
                    gc.ScreenShake(0.25f, 160, myBullet.tr.position, myBullet.agent);
                    gc.FreezeFrames(1);
                }
            }

            //Screen shake and freezeframes
            bool shotPlayer = false;
            // shotPlayer repeats the local-owner test from above. FollowerAlert runs for every
            // owned bullet, whether or not it killed.
            if (myBullet.agent != null)
            {
                if (bulletPlayerNum > 0 && bulletLocalPlayer)
                {
                    shotPlayer = true;
                }
                myBullet.agent.relationships.FollowerAlert(agent);
            }

            if (agent.justDied && ((agent.isPlayer > 0 && agent.localPlayer) || shotPlayer) && agent.tickEndDamage == 0)
            {
                gc.ScreenShake(0.25f, 160, myBullet.tr.position, myBullet.agent);
                gc.FreezeFrames(1);
            }
            else if (agent.isPlayer > 0 && agent.localPlayer && agent.tickEndDamage == 0)
            {
                // A local player who was hit but not killed gets a 0.20 shake. Fire and the water
                // types skip the freeze frame.
                gc.ScreenShake(0.20f, 80, myBullet.tr.position, agent);
                if (myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
                {
                    gc.FreezeFrames(1);
                }
            }
            else if (myBullet.agent != null && bulletPlayerNum > 0 && agent.localPlayer && agent.tickEndDamage == 0)
            {
                // A lighter 0.10 shake and FreezeFrames(0), used when the bullet came from a
                // player and the target is local without being a player agent.
                gc.ScreenShake(0.10f, 80, myBullet.tr.position, agent);
                if (myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
                {
                    gc.FreezeFrames(0);
                }
            }

            if (gc.levelType == "Tutorial")
            {
                // In the tutorial, every hit of this group is also reported to the tutorial as a
                // shot on the target.
                gc.tutorial.ShootTarget(agent);
            }
        }
    }

    /// <summary>
    /// Linear search of objectList by reference. A MeleeHitbox tag is first swapped for its melee
    /// hitbox's GameObject, so the comparison is made against that object.
    /// </summary>
    public bool ObjectListContains(GameObject hitObject)
    {
        bool contains = false;

        //Use meleeHitbox instead of its colliderbox because colliderbox is deactivated right after attacking
        if (hitObject.CompareTag("MeleeHitbox"))
        {
            hitObject = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.gameObject;
        }

        for (int i = 0; i < objectList.Count; i++)
        {
            if (objectList[i] == hitObject)
            {
                contains = true;
                break;
            }
        }

        return contains;
    }

    public void HitObject(GameObject hitObject, bool fromClient)
    {
        // Cleared at the start of every call. Every fake-hit decision below applies to this
        // contact only.
        myBullet.doingFakeHit = false;

        // The owner counts as local either when it is the local player, or when this peer is a
        // client and the owner is mind-controlled by gc.playerAgent.
        bool localPlayerOwner = false;
        int bulletPlayerNum = 0;
        if (myBullet.agent != null)
        {
            if (myBullet.agent.localPlayer || ((gc.serverPlayer == false && myBullet.agent.mindControlAgent == gc.playerAgent)))
            {
                localPlayerOwner = true;
            }
            // bulletPlayerNum is 0 for unowned bullets. Otherwise it is the owner's isPlayer,
            // forced to -1 when the owner is mind-controlled by an agent other than
            // gc.playerAgent. Later checks treat -1 as a player-fired bullet, because they test
            // for nonzero.
            bulletPlayerNum = myBullet.agent.isPlayer;
            if (myBullet.agent.mindControlAgent != null && myBullet.agent.mindControlAgent != gc.playerAgent)
            {
                bulletPlayerNum = -1;
            }
        }

        // A hit reported by a client on an agent runs HitAftermath immediately. This happens
        // before the fakeDestroyed and dedupe checks, so it takes effect even if this bullet
        // already hit that agent locally.
        if (fromClient == true && hitObject.CompareTag("AgentSprite"))
        {
            Agent agentTarget = hitObject.GetComponent<ObjectSprite>().agent;
            HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
        }

        if (myBullet.fakeDestroyed)
        {
            return;
        }

        // On a multiplayer host, a bullet fired by a remote player is handled by that player's own
        // machine. Contacts with tags outside the four listed are dropped. The others become fake
        // hits, with these exceptions: the owner itself, a local player hit by a remote player's
        // bullet, and bullet-on-bullet contacts other than water types.
        if (gc.multiplayerMode && gc.serverPlayer == true && localPlayerOwner == false && bulletPlayerNum != 0 && fromClient == false)
        {
            bool causeFakeHit = true;
            if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("AgentSprite") && !hitObject.CompareTag("ItemImage") && !hitObject.CompareTag("BulletHitbox"))
            {
                // Returns before the object is added to objectList, so the same object can be
                // processed again on a later contact.
                return;
            }
            else if (hitObject.CompareTag("AgentSprite"))
            {
                if (hitObject.GetComponent<ObjectSprite>().agent == myBullet.agent)
                {
                    causeFakeHit = false;
                }
                else if (hitObject.GetComponent<ObjectSprite>().agent.localPlayer == true)
                {
                    if (bulletPlayerNum != 0 && localPlayerOwner == false)
                    {
                        causeFakeHit = false;
                    }
                }
            }
            else if (hitObject.CompareTag("BulletHitbox"))
            {
                if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
                {
                    causeFakeHit = true;
                }
                else
                {
                    causeFakeHit = false;
                }
            }

            if (causeFakeHit == true)
            {
                myBullet.doingFakeHit = true;
            }
        }

        // Every path from here on has registered the object. A second contact with the same object
        // from this bullet stops here.
        if (ObjectListContains(hitObject))
        {
            return;
        }
        else
        {
            objectList.Add(hitObject); //Do this so a bullet doesn't hit an object without its flag being true
        }

        // GhostBlaster bullets register the contact and do nothing more.
        if (myBullet.bulletType != bulletStatus.GhostBlaster)
        {
            // Object sprites are skipped here for LeafBlower and ResearchGun. LeafBlower meets
            // objects through CollideWithWall instead.
            if (hitObject.CompareTag("ObjectRealSprite") && myBullet.bulletType != bulletStatus.LeafBlower && myBullet.bulletType != bulletStatus.ResearchGun)
            {
                ObjectReal orTarget = null;
                if (hitObject.name.Contains("ExtraSprite"))
                {
                    orTarget = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
                else
                {
                    orTarget = hitObject.GetComponent<ObjectSprite>().objectReal;
                }

                // A client only shows visuals for bullets it does not own. The owner's machine and
                // the host apply the real hit.
                if (gc.serverPlayer == false && localPlayerOwner == false)
                {
                    myBullet.doingFakeHit = true;
                }

                // The object must be visible to the bullet, or be a door or a window, and must
                // have its mesh renderer enabled. The object that fired the bullet is never hit.
                if ((HasLOSBullet(orTarget) || orTarget.isDoor || orTarget.isWindow) && orTarget.spr.GetComponent<MeshRenderer>().enabled == true && orTarget != myBullet.objectReal)
                {
                    bool hitFillerWindow = false;
                    if (orTarget.objectName == "Window")
                    {
                        Window ow = (Window)orTarget;
                        // Only the first qualifying hit on a window counts. Afterwards
                        // hitWindowOnce stays true and later bullets skip this block.
                        if (ow.hitWindowOnce == false)
                        {
                            bool shouldDestroyBullet2 = true;
                            // BulletsPassThroughObjects keeps the bullet alive unless it is a
                            // Rocket or MindControl bullet.
                            if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket && myBullet.bulletType != bulletStatus.MindControl)
                            {
                                shouldDestroyBullet2 = false;
                            }

                            // Each listed non-damaging type plays its hit effect and ends the
                            // bullet at the window. None of them set hitWindowOnce.
                            if (myBullet.bulletType == bulletStatus.Tranquilizer)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.Taser)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.Dart)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.Shrink)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.FreezeRay)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.WaterPistol)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.Water2)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.LeafBlower)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.ResearchGun)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.bulletType == bulletStatus.ZombieSpit)
                            {
                                myBullet.BulletHitEffect(hitObject);
                                if (shouldDestroyBullet2 == true)
                                {
                                    DestroyBullet(hitObject);
                                }
                            }
                            else if (myBullet.doingFakeHit == false)
                            {
                                // Other types, on a real hit, mark the window so the collision
                                // below runs even if the window lets bullets pass. Plain Water
                                // reaches this branch because it is not listed above.
                                hitFillerWindow = true;
                                ow.hitWindowOnce = true;
                            }
                        }
                    }

                    // canCollide is false for objects that bullets pass through, unless this is
                    // the first window hit. onFire stays true for those objects only when the
                    // bullet is Fire. So a Fire bullet still hits a pass-through object, while
                    // other types fly through it.
                    bool canCollide = true;
                    bool onFire = true;
                    if (orTarget.bulletsCanPass == true && hitFillerWindow == false)
                    {
                        canCollide = false;
                    }
                    if (orTarget.bulletsCanPass == true && myBullet.bulletType != bulletStatus.Fire)
                    {
                        onFire = false;
                    }
                    // The collision block applies only to real objects that are not on the floor,
                    // and only when one of the two flags above allows it.
                    if((orTarget.notRealObject == false && orTarget.OnFloor == false) && (canCollide == true || onFire == true))
                    {
                        // Non-damaging types play their hit effect, and the host calls
                        // DamagedObject with null and zero instead of Damage.
                        if (myBullet.bulletType == bulletStatus.Tranquilizer)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Taser)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Dart)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Shrink)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.FreezeRay)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.WaterPistol)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Water)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Water2)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.LeafBlower)
                        {
                            // LeafBlower and ResearchGun play only the hit effect in this chain.
                            myBullet.BulletHitEffect(hitObject);
                        }
                        else if (myBullet.bulletType == bulletStatus.ResearchGun)
                        {
                            myBullet.BulletHitEffect(hitObject);
                        }
                        else if (myBullet.bulletType == bulletStatus.ZombieSpit)
                        {
                            myBullet.BulletHitEffect(hitObject);
                            if (gc.serverPlayer)
                            {
                                orTarget.DamagedObject(null, 0);
                            }
                        }
                        else if (myBullet.bulletType != bulletStatus.Fire || !orTarget.fireDoesntDamage)
                        {
                            // Only real hits damage the object, make noise and record ownership.
                            // The hit effect below still plays on fake hits.
                            if (myBullet.doingFakeHit == false)
                            {
                                orTarget.Damage(myBullet, fromClient);

                                // Noise needs a gun on the bullet, an object that makes damage
                                // noise, and a gun not named TranquilizerGun. The noise is flagged
                                // as made by a bullet.
                                if(myBullet.gun != null && !orTarget.noDamageNoise && myBullet.gun.invItemName != "TranquilizerGun")
                                {
                                    gc.spawnerMain.SpawnNoise(orTarget.FindDamageNoisePos(orTarget.tr.position), orTarget.noiseHitVol, null, null, myBullet.agent, true).bulletMadeNoise = true;
                                }

                                if (myBullet.agent != null)
                                {
                                    // Fire bullets pass 1 to OwnCheck for fireproof objects and 0
                                    // otherwise. Shotgun pellets skip OwnCheck, and the first
                                    // pellet in a tick is stored on the object as tickEndBullet.
                                    // All other types pass 1.
                                    if (myBullet.bulletType == bulletStatus.Fire)
                                    {
                                        if (orTarget.fireProof)
                                        {
                                            gc.OwnCheck(myBullet.agent, hitObject, "Normal", 1);
                                        }
                                        else
                                        {
                                            gc.OwnCheck(myBullet.agent, hitObject, "Normal", 0);
                                        }
                                    }
                                    else if (myBullet.bulletType == bulletStatus.Shotgun)
                                    {
                                        if (orTarget.shotgunHitsThisTick == false)
                                        {
                                            orTarget.shotgunHitsThisTick = true;
                                            orTarget.tickEndBullet = myBullet;
                                        }
                                    }
                                    else
                                    {
                                        gc.OwnCheck(myBullet.agent, hitObject, "Normal", 1);
                                    }
                                }

                                // A locally owned player bullet shakes the screen when the object
                                // was damaged or destroyed. A freeze frame plays only on
                                // destruction, and only if the object has destroy effects.
                                if (orTarget.destroying || orTarget.justDamaged)
                                {
                                    if (myBullet.agent != null && bulletPlayerNum != 0 && localPlayerOwner == true)
                                    {
                                        gc.ScreenShake(0.2f, 80, myBullet.tr.position, myBullet.agent);
                                        if (orTarget.destroying && !orTarget.noDestroyEffects)
                                        {
                                            gc.FreezeFrames(1);
                                        }
                                    }
                                }
                                if (orTarget.destroying)
                                {
                                    // A non-fireproof object destroyed by Fire or Fireball is
                                    // marked burnt.
                                    if (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
                                    {
                                        if (orTarget.fireProof == false)
                                        {
                                            orTarget.burnt = true;
                                        }
                                    }
                                }
                            }
                            myBullet.BulletHitEffect(hitObject);
                        }
                    }

                    // Only solid objects can start a fire here, spawn the firearm particle, and
                    // possibly end the bullet.
                    if(orTarget.bulletsCanPass == false)
                    {
                        if (myBullet.doingFakeHit == false)
                        {
                            bool firesCaused = false;
                            if(myBullet.agent != null)
                            {
                                if(CanCauseFire())
                                {
                                    firesCaused = true;
                                }
                            }
                            // Starts a fire only when the object is not fireproof and is not
                            // already on fire.
                            if ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || firesCaused) && orTarget.fireProof == false && orTarget.ora.onFire == false)
                            {
                                gc.spawnerMain.SpawnFire(myBullet, orTarget.gameObject);
                            }
                        }

                        if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Revolver || myBullet.bulletType == bulletStatus.Laser)
                        {
                            // The particle is skipped when the bullet was already fake-destroyed,
                            // or when Bullet has already played its hit effect.
                            if(myBullet.fakeDestroyed == false && myBullet.playedBulletHitEffect == false)
                            {
                                if (myBullet.bulletType == bulletStatus.Laser)
                                {
                                    gc.spawnerMain.SpawnParticleEffect("BulletHitLaser", myBullet.tr.position, myBullet.tr.eulerAngles.z);
                                }
                                else
                                {
                                    gc.spawnerMain.SpawnParticleEffect("BulletHit", myBullet.tr.position, myBullet.tr.eulerAngles.z);
                                }
                            }
                        }

                        // The bullet is ended by default. With BulletsPassThroughObjects it
                        // continues only through objects with damageAccumulates, and never as a
                        // Rocket or MindControl bullet.
                        bool shouldDestroyBullet = true;
                        if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket && myBullet.bulletType != bulletStatus.MindControl && orTarget.damageAccumulates)
                        {
                            shouldDestroyBullet = false;
                        }

                        // Water, Water2 and FireExtinguisher keep flowing past solid objects other
                        // than doors and windows. A stream that hits a crate continues, while one
                        // that hits a door stops.
                        if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
                        {
                            if(orTarget.objectName != "Door" && orTarget.objectName != "Window")
                            {
                                shouldDestroyBullet = false;
                            }
                        }

                        if (shouldDestroyBullet == true)
                        {
                            DestroyBullet(hitObject);
                        }
                    }

                    if (myBullet.doingFakeHit == false)
                    {
                        // Runs even for pass-through objects when the bullet is Fire, because
                        // onFire stays true for Fire. A Fire bullet can therefore ignite an object
                        // it flies through.
                        if (onFire == true)
                        {
                            bool firesCaused = false;
                            if (myBullet.agent != null)
                            {
                                if (CanCauseFire())
                                {
                                    firesCaused = true;
                                }
                            }
                            if ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || firesCaused) && orTarget.fireProof == false && orTarget.ora.onFire == false)
                            {
                                gc.spawnerMain.SpawnFire(myBullet, orTarget.gameObject);
                            }
                        }
                    }

                    // Water types and FreezeRay extinguish the object. StopFireInObject is used
                    // when the object can burn internally. Otherwise a fire attached to the object
                    // goes through PutOutFire.
                    if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.FreezeRay)
                    {
                        if (orTarget.canStartFireInObject == true)
                        {
                            orTarget.StopFireInObject(myBullet.agent);
                        }
                        else if (orTarget.fire != null)
                        {
                            PutOutFire(orTarget.fire, localPlayerOwner);
                        }
                    }

                    // A client that owns the bullet reports the hit to the host. It uses the
                    // player command when the owner is the local player, and the NPC variant,
                    // carrying the owner's net id, for mind-controlled owners.
                    if (gc.serverPlayer == false && localPlayerOwner == true)
                    {
                        if (myBullet.agent.localPlayer)
                        {
                            myBullet.agent.objectMult.CallCmdBulletHitObjectReal(orTarget.objectNetID, myBullet.bulletNetID);
                        }
                        else
                        {
                            gc.playerAgent.objectMult.CallCmdBulletHitObjectRealNPC(myBullet.agent.objectNetID, orTarget.objectNetID, myBullet.bulletNetID);
                        }
                    }
                }
            }
            else if (hitObject.CompareTag("AgentSprite"))
            {
                Agent agentTarget = hitObject.GetComponent<ObjectSprite>().agent;
                // The target must be visible to the bullet, not a ghost, and not fallen into a
                // hole. It must also block bullets, unless the bullet is Fire, a water type,
                // LeafBlower or ResearchGun.
                if (HasLOSBullet(agentTarget) && (!agentTarget.bulletsCanPass || (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Water  || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.LeafBlower || myBullet.bulletType == bulletStatus.ResearchGun)) && (!agentTarget.ghost && !agentTarget.fellInHole))
                {
                    //This is done twice basically to allow for bullet friendly fire
                    bool hitfriendly = true;
                    // Unowned bullets and ResearchGun always count as hitting. Otherwise the
                    // owner's DontHitAlignedCheck decides, given the bullet type and its status
                    // effect.
                    if (myBullet.agent != null && myBullet.bulletType != bulletStatus.ResearchGun)
                    {
                        hitfriendly = myBullet.agent.DontHitAlignedCheck(agentTarget, myBullet.bulletType, myBullet.statusEffect);
                    }

                    // A bullet never hits its own owner.
                    if (agentTarget != myBullet.agent && hitfriendly == true)
                    {
                        // These multiplayer rules turn the hit into a fake hit whenever another
                        // peer is responsible for applying it. Typical cases are a remote player's
                        // target, or an NPC bullet hitting a non-local agent on a client. On a
                        // single machine none of them apply.
                        if (gc.multiplayerMode)
                        {
                            if (gc.serverPlayer == true && localPlayerOwner == true)
                            {
                                //Don't precisely hit non bullet agents on their own, causes duplications
                                if (agentTarget.isPlayer > 0 && agentTarget.localPlayer == false && agentTarget != myBullet.agent)
                                {
                                    // A host-owned bullet hitting a remote player is only shown,
                                    // and the remote player's machine applies the hit.
                                    myBullet.doingFakeHit = true;
                                }
                            }
                            if (gc.serverPlayer == true && bulletPlayerNum == 0)
                            {
                                //Non bullet agent bullet, fake hit other bullet agents
                                if (agentTarget.isPlayer > 0 && agentTarget.localPlayer == false && agentTarget != myBullet.agent)
                                {
                                    // The same rule for NPC bullets on the host: remote players
                                    // apply NPC hits on themselves.
                                    myBullet.doingFakeHit = true;
                                }
                            }

                            if (myBullet.agent != null)
                            {
                                //Local player does separately because we get mindControlAgent
                                if (gc.serverPlayer == false && bulletPlayerNum == 0 && agentTarget.localPlayer == false && myBullet.agent.mindControlAgent != gc.playerAgent && agentTarget != myBullet.agent)
                                {
                                    // On a client, NPC bullets hitting anything other than the
                                    // local player, or an agent the local player mind-controls,
                                    // are shown only.
                                    myBullet.doingFakeHit = true;
                                }
                                // On a client, bullets from other players hitting agents that are
                                // not local are shown only.
                                if (gc.serverPlayer == false && bulletPlayerNum != 0 && localPlayerOwner == false && agentTarget.localPlayer == false && myBullet.agent.mindControlAgent != gc.playerAgent && agentTarget != myBullet.agent)
                                {
                                    myBullet.doingFakeHit = true;
                                }
                                // On a client, the local owner's bullet hitting another remote
                                // player is shown only.
                                if (gc.serverPlayer == false && localPlayerOwner == true && agentTarget.isPlayer > 0 && agentTarget.localPlayer == false && myBullet.agent.mindControlAgent != gc.playerAgent && agentTarget != myBullet.agent)
                                {
                                    myBullet.doingFakeHit = true;
                                }
                                // Overlaps the rule above for player targets. It also covers
                                // non-player targets with negative isPlayer.
                                if (gc.serverPlayer == false && bulletPlayerNum != 0 && localPlayerOwner == false && agentTarget.isPlayer != 0 && agentTarget.localPlayer == false && myBullet.agent.mindControlAgent != gc.playerAgent && agentTarget != myBullet.agent)
                                {
                                    myBullet.doingFakeHit = true;
                                }
                            }
                        }

                        // Rockets and MindControl bullets record their rotation on a real hit.
                        // They must explode when the target is the local player on the host, or
                        // the local player on a client hit by a bullet it does not own. The third
                        // case is a remote player hit on the host by another remote player's
                        // bullet.
                        if (myBullet.bulletType == bulletStatus.Rocket || myBullet.bulletType == bulletStatus.MindControl)
                        {
                            if (myBullet.doingFakeHit == false)
                            {
                                agentTarget.hitByRocket = new Vector3(myBullet.tr.eulerAngles.x, myBullet.tr.eulerAngles.y, myBullet.tr.eulerAngles.z);
                                if (gc.serverPlayer == true && agentTarget.localPlayer == true)
                                {
                                    myBullet.mustExplode = true;
                                }
                                else if (gc.serverPlayer == false && agentTarget.localPlayer == true && localPlayerOwner == false)
                                {
                                    myBullet.mustExplode = true;
                                    // Flags that the explosion was triggered on the victim's
                                    // client rather than the owner's.
                                    myBullet.explosionFromNonLocalPlayer = true;
                                }
                                else if (gc.serverPlayer == true && agentTarget.localPlayer == false && agentTarget.isPlayer != 0 && localPlayerOwner == false && bulletPlayerNum != 0)
                                {
                                    myBullet.mustExplode = true;
                                }
                            }
                        }

                        // Set when a melee weapon deflects the bullet. A deflected hit skips
                        // HitAftermath, the hit sound, blood and the client report below.
                        bool particleSpawned = false;
                        //Particle effects done in Bullet.cs
                        if ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.Fireball) && agentTarget.dead)
                        {
                            // Each branch in this chain requires a real hit not reported by a
                            // client, because client-reported hits already ran HitAftermath at the
                            // top of the method.
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Tranquilizer)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            // The hit sound plays unless the bullet was fake-destroyed, so a fake
                            // hit still plays audio the first time.
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "TranquilizerHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Taser)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "TaserHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Dart)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "TranquilizerHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Shrink)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "BulletHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.FreezeRay)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                // A target immune to status effects plays the normal bullet sound
                                // instead of the freeze sound.
                                if (agentTarget.preventStatusEffects)
                                {
                                    gc.audioHandler.Play(agentTarget, "BulletHitAgent");
                                }
                                else
                                {
                                    gc.audioHandler.Play(agentTarget, "Freeze");
                                }
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.WaterPistol)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "WaterPistolHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.LeafBlower)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.ResearchGun)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Water2)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.ZombieSpit)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                            }
                            if (myBullet.fakeDestroyed == false)
                            {
                                gc.audioHandler.Play(agentTarget, "BulletHitAgent");
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.Fireball || myBullet.bulletType == bulletStatus.Revolver || myBullet.bulletType == bulletStatus.Laser)
                        {
                            if (myBullet.doingFakeHit == false && fromClient == false)
                            {
                                // A target with MeleeHoldDeflectsBullets holding a melee weapon
                                // other than the fist loses 5 melee durability on every real hit.
                                // Only if it can see the bullet is the hit deflected. Otherwise it
                                // still takes the hit.
                                if (agentTarget.statusEffects.hasTrait("MeleeHoldDeflectsBullets") && (agentTarget.inventory.equippedWeapon != agentTarget.inventory.fist && agentTarget.inventory.equippedWeapon.weaponCode == weaponType.WeaponMelee))
                                {
                                    agentTarget.inventory.DepleteMelee(5);

                                    if (agentTarget.movement.HasLOSPositionNormal(myBullet.tr.position))
                                    {
                                        // A deflection shows the hit particle at the target and a
                                        // blade or blunt melee sound, chosen by the weapon's
                                        // hitSoundType.
                                        particleSpawned = true;
                                        if (myBullet.bulletType == bulletStatus.Laser)
                                        {
                                            gc.spawnerMain.SpawnParticleEffect("BulletHitLaser", agentTarget.tr.position, myBullet.tr.eulerAngles.z);
                                        }
                                        else
                                        {
                                            gc.spawnerMain.SpawnParticleEffect("BulletHit", agentTarget.tr.position, myBullet.tr.eulerAngles.z);
                                        }
                                        if (agentTarget.inventory.equippedWeapon.hitSoundType == "Cut")
                                        {
                                            gc.audioHandler.Play(agentTarget, "MeleeHitMeleeBlade");
                                        }
                                        else
                                        {
                                            gc.audioHandler.Play(agentTarget, "MeleeHitMelee");
                                        }
                                    }
                                }

                                if (!particleSpawned)
                                {
                                    HitAftermath(agentTarget, bulletPlayerNum, localPlayerOwner, fromClient);
                                }
                            }
                            // Fire and FireExtinguisher share FireHitShort. Water and Water2 share
                            // WaterHit. Fireball and all remaining types have their own sounds.
                            if (myBullet.fakeDestroyed == false && !particleSpawned)
                            {
                                if (myBullet.bulletType == bulletStatus.Fire)
                                {
                                    gc.audioHandler.Play(agentTarget, "FireHitShort");
                                }
                                else if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2)
                                {
                                    gc.audioHandler.Play(agentTarget, "WaterHit");
                                }
                                else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
                                {
                                    gc.audioHandler.Play(agentTarget, "FireHitShort");
                                }
                                else if (myBullet.bulletType == bulletStatus.Fireball)
                                {
                                    gc.audioHandler.Play(agentTarget, "FireballHitAgent");
                                }
                                else
                                {
                                    gc.audioHandler.Play(agentTarget, "BulletHitAgent");
                                }
                            }
                        }

                        if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Revolver || myBullet.bulletType == bulletStatus.Laser)
                        {
                            // Blood appears only for firearm bullets when the damage is applied
                            // now (tickEndDamage is zero) and the hit was not deflected. Inhuman
                            // and mech targets get the yellow variant.
                            if (agentTarget.tickEndDamage == 0)
                            {
                                if (myBullet.fakeDestroyed == false && !particleSpawned)
                                {
                                    //Must check dead in Particle.cs
                                    if(agentTarget.inhuman || agentTarget.mechFilled || agentTarget.mechEmpty)
                                    {
                                        gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agentTarget.tr.position, myBullet.tr.eulerAngles.z);
                                    }
                                    else
                                    {
                                        gc.spawnerMain.SpawnParticleEffect("BloodHit", agentTarget.tr.position, myBullet.tr.eulerAngles.z);
                                    }
                                }
                            }
                        }

                        // Fire passes through agents. FireExtinguisher and Water2 pass through
                        // corpses, and ResearchGun passes through everyone. Every other type ends
                        // here, unless the owner has BulletsPassThroughObjects and the bullet is
                        // not a Rocket or MindControl bullet.
                        if (myBullet.bulletType != bulletStatus.Fire)
                        {
                            if (!(agentTarget.dead && (myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.Water2)))
                            {
                                if (myBullet.bulletType != bulletStatus.ResearchGun)
                                {
                                    bool shouldDestroyBullet = true;
                                    if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket && myBullet.bulletType != bulletStatus.MindControl)
                                    {
                                        shouldDestroyBullet = false;
                                    }

                                    if (shouldDestroyBullet == true)
                                    {
                                        DestroyBullet(hitObject);
                                    }
                                }
                            }
                        }

                        // A client owning a real, undeflected hit reports it to the host. It sends
                        // the target's position and velocity, plus a point ahead of the bullet
                        // that gives the direction.
                        if (gc.serverPlayer == false && localPlayerOwner == true && myBullet.doingFakeHit == false && !particleSpawned)
                        {
                            if (myBullet.bulletType != bulletStatus.ResearchGun)
                            {
                                // Every type except ResearchGun calls TempDisableNetworkTransform
                                // on the target. It is called before the report is sent.
                                myBullet.agent.objectMultPlayfield.TempDisableNetworkTransform(agentTarget);
                            }
                            myBullet.dirHelper.localPosition = Vector3.zero;
                            // The point is taken 10 units along the helper's local y axis. The
                            // helper is then reset to local zero, which HasLOSBullet does not
                            // expect to rely on.
                            myBullet.dirHelper.localPosition = new Vector3(0, 10, 0);

                            Vector3 bulletPos2 = myBullet.dirHelper.position;
                            myBullet.dirHelper.localPosition = Vector3.zero;

                            // Extra force starts at 30 and is cleared for Fire on corpses, for
                            // non-firearm types, for KnockbackLess2 targets and for Shotgun
                            // pellets. On a kill it becomes 30 times the last damage magnitude, so
                            // a last damage of -4 gives 120. CauseBiggerKnockback then doubles the
                            // result.
                            int extraForce = 30;
                            if (agentTarget.dead && myBullet.bulletType == bulletStatus.Fire)
                            {
                                extraForce = 0;
                            }
                            else if (myBullet.bulletType != bulletStatus.Normal && myBullet.bulletType != bulletStatus.Shotgun && myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Fireball && myBullet.bulletType != bulletStatus.Revolver && myBullet.bulletType != bulletStatus.Laser)
                            {
                                extraForce = 0;
                            }
                            else if (agentTarget.statusEffects.hasTrait("KnockbackLess2"))
                            {
                                extraForce = 0;
                            }
                            else if (myBullet.bulletType == bulletStatus.Shotgun)
                            {
                                extraForce = 0;
                            }
                            else if(myBullet.bulletType == bulletStatus.ResearchGun)
                            {
                                extraForce = 0;
                            }
                            else if (agentTarget.justDied == true)
                            {
                                extraForce = Mathf.Abs(agentTarget.lastDamageVal) * 30;
                            }
                            if (myBullet.agent.statusEffects.hasTrait("CauseBiggerKnockback"))
                            {
                                extraForce *= 2;
                            }

                            // The local player's bullets use its own command. Bullets from a
                            // mind-controlled NPC go through gc.playerAgent with the NPC's net id.
                            if (myBullet.agent.localPlayer == true)
                            {
                                myBullet.agent.objectMult.CallCmdBulletHitAgent(agentTarget.objectNetID, myBullet.bulletNetID, bulletPos2, extraForce, agentTarget.tr.position, agentTarget.rb.velocity);
                            }
                            else
                            {
                                gc.playerAgent.objectMult.CallCmdBulletHitAgentNPC(myBullet.agent.objectNetID, agentTarget.objectNetID, myBullet.bulletNetID, bulletPos2, extraForce, agentTarget.tr.position, agentTarget.rb.velocity);
                            }
                        }
                    }
                }
            }
            else if (hitObject.CompareTag("ItemImage"))
            {
                Item itTarget = hitObject.GetComponent<ItemHitbox>().item;
                // Items react only to LeafBlower, or to Fire, Fireball or ResearchGun when the
                // item can catch fire. ResearchGun changes nothing locally but is still reported
                // by a client owner.
                if (myBullet.bulletType == bulletStatus.LeafBlower || ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || myBullet.bulletType == bulletStatus.ResearchGun) && itTarget.invItem.canCatchFire))
                {
                    if (gc.serverPlayer == false && localPlayerOwner == false)
                    {
                        myBullet.doingFakeHit = true;
                    }

                    if (myBullet.doingFakeHit == false)
                    {
                        if (myBullet.bulletType == bulletStatus.LeafBlower)
                        {
                            // Items with a starting owner trigger an ownership check. Unowned
                            // items skip it.
                            if (itTarget.startingOwner != 0)
                            {
                                gc.OwnCheck(myBullet.agent, itTarget.go, "Normal", 1);
                            }
                            // The LeafBlower makes its owner the item's thrower and starts the
                            // item's hit-causer coroutine. The item is pushed with strength 200
                            // only if the bullet can see it.
                            itTarget.thrower = myBullet.agent;
                            itTarget.StartCoroutine(itTarget.HitCauserCoroutine(myBullet.agent));
                            if (HasLOSBullet(itTarget))
                            {
                                itTarget.movement.KnockBackBullet(myBullet.go, 200f, false, myBullet);
                            }
                        }
                        else if (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
                        {
                            if (itTarget.invItem.canCatchFire)
                            {
                                if (itTarget.startingOwner != 0)
                                {
                                    gc.OwnCheck(myBullet.agent, itTarget.go, "Normal", 1);
                                }
                                // Already burnt items are not set on fire again.
                                if (itTarget.burnt == false)
                                {
                                    gc.spawnerMain.SpawnFire(myBullet, itTarget.go, itTarget.tr.position, true);
                                }
                            }
                        }
                    }

                    if (gc.serverPlayer == false && localPlayerOwner == true)
                    {
                        if (myBullet.agent.localPlayer)
                        {
                            myBullet.agent.objectMult.CallCmdBulletHitItem(itTarget.objectNetID, myBullet.bulletNetID);
                        }
                        else
                        {
                            gc.playerAgent.objectMult.CallCmdBulletHitItemNPC(myBullet.agent.objectNetID, itTarget.objectNetID, myBullet.bulletNetID);
                        }
                    }
                }
            }
            else if (hitObject.CompareTag("Fire"))
            {
                // Fire objects are put out only by water types and FreezeRay. Other bullets pass
                // through fires without effect here.
                if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.FreezeRay)
                {
                    PutOutFire(hitObject.GetComponent<Fire>(), localPlayerOwner);
                }
            }
            else if (hitObject.CompareTag("MeleeHitbox"))
            {
                // The bullet is destroyed only if the wielder of the melee hitbox has the
                // MeleeDestroysBullets trait.
                if (hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent.statusEffects.hasTrait("MeleeDestroysBullets"))
                {
                    myBullet.BulletHitEffect(hitObject);
                    DestroyBullet(hitObject);
                }
            }
            else if (hitObject.CompareTag("BulletHitbox"))
            {
                Bullet bulletTarget = hitObject.GetComponent<BulletHitbox>().myBullet;
                if (myBullet.streamBullet == false)
                {
                    // Bullets whose owner has BulletsDestroyOtherBullets destroy other non-stream
                    // bullets from a different owner. This bullet is destroyed as well, unless it
                    // is a Rocket and the other bullet's owner lacks the trait.
                    if(myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsDestroyOtherBullets") && myBullet.agent != bulletTarget.agent && bulletTarget.streamBullet == false)
                    {
                        bool bulletTarget2Yes = false;
                        if(bulletTarget.agent != null && bulletTarget.agent.statusEffects.hasTrait("BulletsDestroyOtherBullets"))
                        {
                            bulletTarget2Yes = true;
                        }
                        if (!(myBullet.bulletType == bulletStatus.Rocket && bulletTarget2Yes == false))
                        {
                            myBullet.BulletHitEffect(hitObject);
                            DestroyBullet(hitObject);
                        }
                        // The other bullet is always destroyed, with this hitbox's object passed
                        // as the thing it hit.
                        bulletTarget.BulletHitEffect(gameObject);
                        bulletTarget.bulletHitboxScript.DestroyBullet(gameObject);
                    }
                }
                else if(myBullet.bulletType == bulletStatus.LeafBlower)
                {
                    // A LeafBlower stream halves a foreign non-stream bullet's speed once, for
                    // example 10 to 5. alteredSpeed stops it from halving again.
                    if(bulletTarget.alteredSpeed == false && myBullet.agent != bulletTarget.agent && bulletTarget.streamBullet == false)
                    {
                        bulletTarget.speed = bulletTarget.speed / 2;
                        bulletTarget.alteredSpeed = true;
                    }
                }
                else if(myBullet.bulletType == bulletStatus.Water2)
                {
                    // A Water2 stream destroys a foreign bullet when its owner has stronger water,
                    // or when the other bullet is Fire or Fireball.
                    if(myBullet.agent.statusEffects.hasTrait("StrongerWaterCannon") || myBullet.agent.oma.superSpecialAbility || bulletTarget.bulletType == bulletStatus.Fire || bulletTarget.bulletType == bulletStatus.Fireball)
                    {
                        if(myBullet.agent != bulletTarget.agent)
                        {
                            bulletTarget.BulletHitEffect(gameObject);
                            bulletTarget.bulletHitboxScript.DestroyBullet(gameObject);
                        }
                    }
                }

                // The next three blocks repeat the checks from the other bullet's side. When this
                // bullet is the one reported, it suffers what it would have suffered had the other
                // bullet's hitbox reported the contact.
                if (bulletTarget.bulletType == bulletStatus.Water2)
                {
                    if (bulletTarget.agent.statusEffects.hasTrait("StrongerWaterCannon") || bulletTarget.agent.oma.superSpecialAbility || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
                    {
                        if (bulletTarget.agent != myBullet.agent)
                        {
                            myBullet.BulletHitEffect(gameObject);
                            myBullet.bulletHitboxScript.DestroyBullet(gameObject);
                        }
                    }
                }

                // Plain Water and FireExtinguisher destroy Fire and Fireball bullets, regardless
                // of owner.
                if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.FireExtinguisher)
                {
                    if (bulletTarget.bulletType == bulletStatus.Fire || bulletTarget.bulletType == bulletStatus.Fireball)
                    {
                        bulletTarget.BulletHitEffect(gameObject);
                        bulletTarget.bulletHitboxScript.DestroyBullet(gameObject);
                    }
                }

                if(bulletTarget.bulletType == bulletStatus.Water || bulletTarget.bulletType == bulletStatus.FireExtinguisher)
                {
                    if (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
                    {
                        myBullet.BulletHitEffect(gameObject);
                        myBullet.bulletHitboxScript.DestroyBullet(gameObject);
                    }
                }

                if (bulletTarget.bulletType == bulletStatus.LeafBlower)
                {
                    if (myBullet.alteredSpeed == false && myBullet.agent != bulletTarget.agent && bulletTarget.streamBullet == false)
                    {
                        myBullet.speed = myBullet.speed / 2;
                        myBullet.alteredSpeed = true;
                    }
                }
            }
        }
    }

    public bool CanCauseFire()
    {
        // Requires myBullet.agent to be set. Every caller in this class checks it first. The trait
        // has no effect on LeafBlower, ResearchGun and the three water types.
        if(myBullet.agent.statusEffects.hasTrait("BulletsCauseFire") && myBullet.bulletType != bulletStatus.LeafBlower && myBullet.bulletType != bulletStatus.ResearchGun && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Puts out one fire, updating the extinguish stats of the local owner when the fire was still
    /// active. bulletLocalPlayer decides whether this peer reports the action to the host or only
    /// shows it.
    /// </summary>
    public void PutOutFire(Fire myFire, bool bulletLocalPlayer)
    {
        if (myFire != null)
        {
            // On a client, a bullet owned elsewhere marks the hit as fake. The fire is still
            // removed locally below.
            if(gc.serverPlayer == false && bulletLocalPlayer == false)
            {
                myBullet.doingFakeHit = true;
            }

            if (myFire.puttingOutFire == false && myFire.destroying == false && myBullet.agent != null)
            {
                if (myBullet.agent.localPlayer == true)
                {
                    // The count is kept per player number. The Firefighter unlock fires when the
                    // count equals fireUnlockAmount exactly, so it triggers once rather than on
                    // every later fire.
                    gc.sessionData.firesExtinguished[myBullet.agent.isPlayer] += 1;
                    if (gc.sessionData.firesExtinguished[myBullet.agent.isPlayer] == gc.unlocks.fireUnlockAmount)
                    {
                        gc.unlocks.DoUnlock("Firefighter", "Agent");
                    }
                    // Extinguish XP requires the FireExtinguishXP trait and a spreading, non-item
                    // fire that the owner did not start.
                    if (myFire.agent != myBullet.agent && myFire.itemFire == false && myFire.canSpread == true)
                    {
                        if (myBullet.agent.statusEffects.hasTrait("FireExtinguishXP"))
                        {
                            myBullet.agent.skillPoints.AddPoints("FireExtinguishPoints");
                        }
                    }
                }
            }

            // Set before DestroyMe, so a second bullet reaching this fire afterwards skips the
            // stats above.
            myFire.puttingOutFire = true;
            bool destroyingOnClient = false;
            // Records whether the fire was not yet being destroyed on the client before DestroyMe
            // runs. That decides whether this peer must still tell the host.
            if(myFire.destroyingOnClient == false)
            {
                destroyingOnClient = true;
            }
            myFire.DestroyMe();

            // Only a client that owns the bullet reports, and only for a fire it was the first to
            // remove. Each removal is therefore sent to the host once.
            if (gc.serverPlayer == false && bulletLocalPlayer == true && destroyingOnClient == true)
            {
                if (myBullet.agent.localPlayer)
                {
                    myBullet.agent.objectMult.CallCmdBulletHitFire(myFire.objectNetID, myBullet.bulletNetID);
                }
                else
                {
                    gc.playerAgent.objectMult.CallCmdBulletHitFireNPC(myBullet.agent.objectNetID, myFire.objectNetID, myBullet.bulletNetID);
                }
            }
        }
    }

    /// <summary>
    /// Stops a bullet at solid geometry. It acts on Wall contacts, except for GhostBlaster, and on
    /// object sprites for LeafBlower bullets. It ends the bullet with DestroyMe directly, so this
    /// path never goes through FakeHit.
    /// </summary>
    public void CollideWithWall(Collider2D other)
    {
        // Does nothing after a fake destruction. Calls from OnTriggerStay2D on later steps then
        // change nothing.
        if (myBullet.fakeDestroyed == false)
        {
            if ((other.CompareTag("Wall") && myBullet.bulletType != bulletStatus.GhostBlaster) || (other.CompareTag("ObjectRealSprite") && myBullet.bulletType == bulletStatus.LeafBlower))
            {
                bool makeHitPos = true;
                // Wall pieces named "Front" above the bullet do not stop it, except for Fire,
                // Revolver and Laser bullets.
                if (other.transform.position.y > myBullet.tr.position.y && other.name.Contains("Front") && myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Revolver && myBullet.bulletType != bulletStatus.Laser)
                {
                    makeHitPos = false;
                }

                // For the LeafBlower, only objects that block view stop the stream, with two
                // exceptions. Doors stop it only when closed, and windows only when unbroken.
                if(myBullet.bulletType == bulletStatus.LeafBlower && other.CompareTag("ObjectRealSprite"))
                {
                    ObjectReal ort = other.GetComponent<ObjectSprite>().objectReal;
                    if(ort.blocksView == true)
                    {
                        makeHitPos = true;
                    }
                    else
                    {
                        makeHitPos = false;
                    }
                    //Doors and windows should work differently
                    if (ort.objectName == "Door")
                    {
                        Door doorTarget = (Door)ort;
                        if (doorTarget.open == true)
                        {
                            makeHitPos = false;
                        }
                        else
                        {
                            makeHitPos = true;
                        }
                    }
                    else if (ort.objectName == "Window")
                    {
                        Window windowTarget = (Window)ort;
                        if (windowTarget.broken == true)
                        {
                            makeHitPos = false;
                        }
                        else
                        {
                            makeHitPos = true;
                        }
                    }
                }

                if (makeHitPos == true)
                {
                    // The hit effect plays before any fire changes, using the wall or object that
                    // stopped the bullet.
                    myBullet.BulletHitEffect(other.gameObject);
                    bool firesCaused = false;
                    if (myBullet.agent != null)
                    {
                        if (CanCauseFire())
                        {
                            firesCaused = true;
                        }
                    }
                    // Fire bullets, and owners whose bullets cause fire, ignite wood walls. This
                    // happens on the host, or on a peer where the owner is not the local player.
                    if (myBullet.bulletType == bulletStatus.Fire || firesCaused)
                    {
                        if (gc.tileInfo.GetTileData(other.transform.position).wallMaterial == wallMaterialType.Wood)
                        {
                            if (gc.serverPlayer == true || myBullet.agent.localPlayer == false)
                            {
                                gc.spawnerMain.SpawnFire(myBullet, other.gameObject);
                            }
                        }
                    }
                    // Water types and FreezeRay put out every fire in gc.firesList that is burning
                    // this wood wall, passing true so each removal may be reported to the host.
                    if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.FreezeRay)
                    {
                        if (gc.tileInfo.GetTileData(other.transform.position).wallMaterial == wallMaterialType.Wood)
                        {
                            for (int i = 0; i < gc.firesList.Count; i++)
                            {
                                if (gc.firesList[i].burningObjectWallGo == other.gameObject)
                                {
                                    //Always use true for this variable because there cannot be fires here if it is off the client's screen
                                    PutOutFire(gc.firesList[i], true);
                                }
                            }
                        }
                    }
                    // Ends the bullet on every wall-stopping path, after any fires have been
                    // started or put out.
                    myBullet.DestroyMe();
                }
            }
        }
    }
}
