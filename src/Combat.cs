/*
 * Drives one agent's fighting decisions and movement. Each tick CombatCheck routes to
 * CombatEngage, which chases or stands and fights, or to FleeCombatEngage, which only attacks
 * while running; both roll randomized chances to swing or fire. CombatEngage stores its choices in
 * advanceRetreat, strafe and the avoidance fields, and FixedUpdateCombat later turns them into a
 * relative force. UpdateCombat counts down the cooldowns each frame and keeps rapid-fire bursts
 * and special attacks going. On multiplayer clients, ClientMelee starts a coroutine that repeats
 * the decision every 0.1 seconds and reports position and stop requests through gc.playerAgent's
 * command object. Line of sight, gun range and melee opponent count live on agent.oma and are
 * shared with other code; RevertAllVars clears all of it, and Start must have run before any range
 * test because it sets distOffset.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Rewired;

[NetworkSettings(channel = 4, sendInterval = 0.1f)]
public class Combat : MonoBehaviour {

    /// <summary>
    /// Filled in Awake from the GameController singleton and the Agent on the same GameObject;
    /// every other method reads them without a null check.
    /// </summary>
    private GameController gc;
    private Agent agent;
    /// <summary>
    /// Cached in Start; tr supplies the rotation stored in chargingAngle when a special attack
    /// begins.
    /// </summary>
    public Transform tr;
    public GameObject go;
    /// <summary>
    /// Melee-range flag with hysteresis: it turns on once the opponent is within 3 × distOffset and
    /// turns off only beyond 4 × distOffset, so an opponent near one edge does not flip it every
    /// tick.
    /// </summary>
    public bool inMeleeRange;
    /// <summary>
    /// 0 holds position, 1 pushes along local +x and 2 along local −x in FixedUpdateCombat, which
    /// the decision code uses as advance and retreat; it is applied only while pathing is 0.
    /// </summary>
    public int advanceRetreat;
    /// <summary>
    /// 0 means no sidestep, 1 pushes along local +y and 2 along local −y in FixedUpdateCombat; set
    /// by random picks and cancelled by CollideCheck when the probe point is crowded.
    /// </summary>
    public int strafe;
    /// <summary>
    /// Nearest danger flagged avoidInCombat from agent.dangersAvoid; FixedUpdateCombat turns toward
    /// it and pushes backward while hasAvoidDanger is set.
    /// </summary>
    public Danger avoidDanger;
    /// <summary>
    /// Nearest non-hostile bystander within 0.96 units; while set, melee swings from a roll are
    /// withheld and FixedUpdateCombat backs away from it.
    /// </summary>
    public Agent moveAwayFromAgent;
    /// <summary>
    /// Nearest other agent with a Battle goal within 2.4 units, tested only for agents that fail
    /// the bystander test.
    /// </summary>
    public Agent moveAwayFromInCombatAgent;
    /// <summary>
    /// The has* flags mirror whether the matching reference was found and are what
    /// FixedUpdateCombat tests, in the priority order danger, bystander, in-combat agent.
    /// </summary>
    public bool hasAvoidDanger;
    public bool hasMoveAwayFromAgent;
    public bool hasMoveAwayFromInCombatAgent;
    /// <summary>
    /// Only cleared in RevertAllVars within this class.
    /// </summary>
    public float holdingAttack;
    /// <summary>
    /// Set to 0.1 after each AI melee swing in CombatEngage and FleeCombatEngage.
    /// </summary>
    public float AIHold;
    /// <summary>
    /// Zeroed immediately before each AI melee swing.
    /// </summary>
    public int meleeStrength;
    /// <summary>
    /// Flipped at the end of each full CombatEngage pass, so the random re-rolls of
    /// forwardBackChoice and strafe that require it happen only on every second pass; on the others
    /// the earlier choice is kept.
    /// </summary>
    public bool canChangeDirection;
    /// <summary>
    /// 0 hold, 1 advance, 2 retreat; copied into advanceRetreat after all overrides.
    /// </summary>
    public int forwardBackChoice;
    /// <summary>
    /// Seconds until this agent may start another shot; set by SetPersonalCooldown after each shot
    /// and counted down in UpdateCombat.
    /// </summary>
    public float personalCooldown;
    /// <summary>
    /// Each melee cooldown above zero blocks the matching attack roll and is counted down in
    /// UpdateCombat; the *TimeStart values are per-skill durations chosen in Start.
    /// </summary>
    public float meleeJustHitCooldown;
    public float meleeJustHitTimeStart;
    public float meleeJustHitCloseCooldown;
    public float meleeJustHitCloseTimeStart;
    public float meleeJustBlockedCooldown;
    public float meleeJustBlockedTimeStart;
    /// <summary>
    /// Remaining length of the current burst; while positive, UpdateCombat fires every frame and no
    /// new shot is rolled.
    /// </summary>
    public float rapidFireTime;
    /// <summary>
    /// Seconds since a special-ability burst ended; at 0.6 the gun is hidden.
    /// </summary>
    public float rapidFireTimeAfter;
    /// <summary>
    /// Item the burst started with; the burst stops as soon as the item in hand differs from it.
    /// </summary>
    public InvItem rapidFireWeapon;
    /// <summary>
    /// specialAttackTime counts down from 1 second while AttackSpecial runs each frame;
    /// specialAttackTime2 counts up from 0 over the same period.
    /// </summary>
    public float specialAttackTime;
    public float specialAttackTime2;
    /// <summary>
    /// Base unit for every range test: 0.42624 when the game is scaled down, 0.79999995 otherwise.
    /// Worked examples below use 0.8.
    /// </summary>
    public float distOffset;
    /// <summary>
    /// Multiplier on every fire chance: 1 when the opponent holds a projectile or thrown weapon,
    /// otherwise 0.75.
    /// </summary>
    public float gunPercentMod;
    /// <summary>
    /// Set when a projectile user swapped to melee to hit an object that bullets pass through, so
    /// CombatEngage can switch weapons back once that target is gone.
    /// </summary>
    public bool choseMeleeForLowObject;
    /// <summary>
    /// Only cleared in RevertAllVars within this class.
    /// </summary>
    public Agent previousMeleeOpponent;

    //for clients
    public bool clientMelee;
    /// <summary>
    /// True while the client coroutine runs its fight branch; FixedUpdateCombat uses it on clients
    /// to decide whether to steer.
    /// </summary>
    public bool clientBattle;
    /// <summary>
    /// 360-degree line of sight to the opponent measured by ClientMelee2; on a client CombatEngage
    /// reads it in place of the relationship's check.
    /// </summary>
    public bool clientCanSee;
    /// <summary>
    /// Client copy of where the opponent was last seen; the client drops the fight when it stands
    /// within 0.4 units of it without sight.
    /// </summary>
    public Vector3 clientLastSawPosition;
    /// <summary>
    /// onSearch, clientSaysStop and canTakeDrugs are only cleared in RevertAllVars within this
    /// class.
    /// </summary>
    public bool onSearch;
    public bool clientSaysStop;
    /// <summary>
    /// The agent's z rotation captured when a special attack starts.
    /// </summary>
    public float chargingAngle;
    public bool canTakeDrugs;

    //special ability attack
    public bool usingSpecialAbilityWeapon;
    /// <summary>
    /// usingSpecialAbilityWeapon makes the firing code use the special-ability item instead of the
    /// equipped weapon; wasUsingSpecialAbilityWeapon keeps the gun shown for 0.6 seconds after such
    /// a burst ends.
    /// </summary>
    public bool wasUsingSpecialAbilityWeapon;

    /// <summary>
    /// Returns every combat field, plus the combat flags kept on agent.oma, to its default, leaving
    /// no target, cooldown, burst or special attack in progress.
    /// </summary>
    public void RevertAllVars() {
        inMeleeRange = false;
        agent.oma.combatInGunRange = false;
        advanceRetreat = 0;
        strafe = 0;
        avoidDanger = null;
        moveAwayFromAgent = null;
        moveAwayFromInCombatAgent = null;
        hasAvoidDanger = false;
        hasMoveAwayFromAgent = false;
        hasMoveAwayFromInCombatAgent = false;
        holdingAttack = 0;
        AIHold = 0;
        meleeStrength = 0;
        canChangeDirection = false;
        forwardBackChoice = 0;
        agent.oma.combatCanSee = false;
        personalCooldown = 0;
        meleeJustHitCooldown = 0;
        meleeJustHitTimeStart = 0;
        meleeJustHitCloseCooldown = 0;
        meleeJustHitCloseTimeStart = 0;
        meleeJustBlockedCooldown = 0;
        meleeJustBlockedTimeStart = 0;
        rapidFireTime = 0;
        rapidFireTimeAfter = 0;
        rapidFireWeapon = null;
        specialAttackTime = 0;
        specialAttackTime2 = 0;
        distOffset = 0;
        gunPercentMod = 0;
        choseMeleeForLowObject = false;
        agent.oma.combatMeleeOpponentNum = 0;
        previousMeleeOpponent = null;
        clientMelee = false;
        clientBattle = false;
        clientCanSee = false;
        clientLastSawPosition = Vector3.zero;
        onSearch = false;
        clientSaysStop = false;
        chargingAngle = 0;
        canTakeDrugs = false;
        agent.oma.combatTookDrugs = false;
        usingSpecialAbilityWeapon = false;
        wasUsingSpecialAbilityWeapon = false;

        // Stops every coroutine started on this component, including a running ClientMelee2; that
        // loop's after-loop cleanup is then skipped, so the flags it would reset are cleared above
        // instead.
        StopAllCoroutines();
    }

    /// <summary>
    /// Caches the controller and the Agent; tr and go wait until Start.
    /// </summary>
    void Awake() {
        gc = GameController.gameController;
        agent = GetComponent<Agent>();
    }

    /// <summary>
    /// Sets the distance unit and the per-skill melee timings; a modMeleeSkill outside 0–2 leaves
    /// the timings unchanged.
    /// </summary>
    void Start() {
        go = gameObject;
        tr = transform;

        if (gc.scaledDown == true) {
            distOffset = 0.42624f;
        } else {
            distOffset = 0.79999995f;
        }

        // Skill 0 waits longer after a close hit (0.5 against 0.3) and after a block (1.0 against
        // 0.8); skills 1 and 2 share the same values.
        if (agent.modMeleeSkill == 0) {
            meleeJustHitTimeStart = 0.5f;
            meleeJustHitCloseTimeStart = 0.5f;
            meleeJustBlockedTimeStart = 1.0f;
        } else if (agent.modMeleeSkill == 1) {
            meleeJustHitTimeStart = 0.5f;
            meleeJustHitCloseTimeStart = 0.3f;
            meleeJustBlockedTimeStart = 0.8f;
        } else if (agent.modMeleeSkill == 2) {
            meleeJustHitTimeStart = 0.5f;
            meleeJustHitCloseTimeStart = 0.3f;
            meleeJustBlockedTimeStart = 0.8f;
        }
    }

    /// <summary>
    /// Runs the Start setup again on demand, so changes to scaling or melee skill are picked up.
    /// </summary>
    public void RecycleStart() {
        Start();
    }

    //handles combat for clients
    public void ClientMelee() {
        // Runs only for non-player agents and only one loop at a time: clientMelee stays true
        // until ClientMelee2 finishes.
        if (!clientMelee && agent.isPlayer == 0) {
            clientMelee = true;

            inMeleeRange = false;

            if (agent.hasOpponent) {
                // Seeds the last-seen point with the opponent's current position so the give-up
                // test has a target from the first tick.
                clientLastSawPosition = agent.opponent.curPosLateUpdate;
            }

            StartCoroutine(ClientMelee2());

        }
    }
    
    /// <summary>
    /// Client fight loop ticking every 0.1 seconds while the agent has an opponent and is alive.
    /// With any goal but Flee it runs the full CombatEngage decision and pushes its position to the
    /// server; while fleeing it hands position back to network lerping and only rolls for a swing
    /// at an opponent in melee range.
    /// </summary>
    public IEnumerator ClientMelee2() {
        agent.SetTraversable("AttackFlee");

        do {
            // Fight branch: any goal other than Flee, or a dead agent.
            if (agent.mostRecentGoalCode != goalType.Flee || agent.dead) {
                clientBattle = true;

                TileData tData = gc.tileInfo.GetTileData(agent.tr.position);
                bool canLerpPos = true;

                if (!agent.dead) {
                    if (!agent.localPlayer) {
                        // A living non-local agent on a tile with no wall, or a destroyed one,
                        // turns network interpolation off and sends its own position; inside a
                        // wall tile the position is not sent. Dead agents and the local player
                        // skip the tile test and still send.
                        if (tData.wallMaterial == wallMaterialType.None || tData.destroyedWall) {
                            agent.networkTransform.enabled = false;
                        } else {
                            canLerpPos = false;
                        }
                    }
                }

                if (canLerpPos) {
                    // Sends this agent's position through gc.playerAgent's command object, keyed
                    // by the agent's network ID.
                    gc.playerAgent.objectMultPlayfield.CallCmdSetMultPos(agent.objectNetID, agent.curPosLateUpdate);
                }



                if (agent.hasOpponent) {
                    // Recomputed every tick so CombatEngage, which on a client reads clientCanSee,
                    // works from fresh sight.
                    clientCanSee = agent.movement.HasLOSObject360(agent.opponent);

                    CombatEngage();

                    // Give-up rule: standing within 0.4 units of where the opponent was last seen
                    // without seeing it clears the opponent locally and asks the server to stop
                    // combat.
                    if (Vector2.Distance(agent.curPosLateUpdate, clientLastSawPosition) <= .4f && clientCanSee == false) {
                        agent.SetOpponent(null);

                        gc.playerAgent.objectMultPlayfield.CallCmdStopCombat(agent.objectNetID);
                    }
                }


            } else {
                // Switching from fight to flee: the collider is disabled and position lerping is
                // restarted on the agent.
                if (clientBattle) {

                    if (!agent.dead) {
                        agent.agentCollider.enabled = false;
                    }

                    clientBattle = false;

                    if (!agent.dead) {
                        agent.StartCoroutine(agent.objectMultPlayfield.StartLerpingPosition(true));
                    }
                }

                bool jAttack = false;

                float dist = Vector2.Distance(agent.curPosLateUpdate, agent.opponent.curPosLateUpdate);

                bool canSee = agent.movement.HasLOSObject360(agent.opponent);

                // Same hysteresis as CombatEngage: with distOffset 0.8, an opponent at 3.0 units
                // counts as in range if it already was (limit 3.2) but not if it was not (limit
                // 2.4).
                if (dist > distOffset * 3f && !inMeleeRange) {
                    inMeleeRange = false;
                } else if (dist > distOffset * 4f && inMeleeRange) {
                    inMeleeRange = false;
                } else {
                    inMeleeRange = true;
                }

                // This branch runs only for a living agent with a Flee goal, so the goal and death
                // tests always pass here; a swing needs sight and melee range.
                if (((agent.mostRecentGoalCode == goalType.Battle || agent.mostRecentGoalCode == goalType.Flee) && agent.dead == false) && canSee == true && inMeleeRange == true) {
                    Agent agent2 = null;

                    Agent objectInRange = null;
                    float lowestDistObjectInRange = 1000000f;
                    bool agentInRange = false;

                    bool jCoOpCheck;
                    List<Agent> list = gc.agentList;
                    // Finds the nearest active, living, non-hostile agent within 0.96 units other
                    // than self and opponent; its presence blocks the swing below.
                    for (int i = 0; i < list.Count; i++) {
                        agent2 = list[i];
                        if (agent2.brain.active && agent2.dead == false && agent2.agentID != agent.agentID && agent2.agentID != agent.opponent.agentID) {
                            float distTest = Vector2.Distance(agent2.curPosLateUpdate, agent.curPosLateUpdate);

                            if (distTest < lowestDistObjectInRange && distTest < .96f && agent.relationships.GetRelCode(agent2) != relStatus.Hostile) {
                                objectInRange = agent2;
                                lowestDistObjectInRange = distTest;
                                agentInRange = true;
                            }
                        }
                    }

                    if (agentInRange == true) {
                        moveAwayFromAgent = objectInRange;
                        hasMoveAwayFromAgent = true;
                    } else {
                        moveAwayFromAgent = null;
                        hasMoveAwayFromAgent = false;
                    }

                    jCoOpCheck = false;


                    // Swing roll by melee skill 0/1/2: percentChance 50/65/75 against a fleeing
                    // NPC; otherwise 20/30/40 against a ranged or object opponent once the
                    // close-hit cooldown has run out; otherwise 20/30/40 once both hit and block
                    // cooldowns have run out. Any running cooldown in the chosen rule means no
                    // swing, and jCoOpCheck marks that an earlier rule already decided.
                    if (agent.opponent.isPlayer == 0 && agent.opponent.dead == false && agent.opponent.mostRecentGoalCode == goalType.Flee) {
                        if (agent.modMeleeSkill == 0) {
                            jAttack = gc.percentChance(50);
                        } else if (agent.modMeleeSkill == 1) {
                            jAttack = gc.percentChance(65);
                        } else {
                            jAttack = gc.percentChance(75);
                        }

                        jCoOpCheck = true;
                    }


                    if (agent.opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || agent.opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || agent.opponent.objectAgent == true) {
                        if (jCoOpCheck == false) {
                            if (meleeJustHitCloseCooldown <= 0) {
                                if (agent.modMeleeSkill == 0) {
                                    jAttack = gc.percentChance(20);
                                } else if (agent.modMeleeSkill == 1) {
                                    jAttack = gc.percentChance(30);
                                } else {
                                    jAttack = gc.percentChance(40);
                                }

                                jCoOpCheck = true;
                            } else {
                                jAttack = false;

                                jCoOpCheck = true;
                            }
                        }
                    }


                    if (jCoOpCheck == false) {
                        if (meleeJustBlockedCooldown <= 0 && meleeJustHitCooldown <= 0) {
                            if (agent.modMeleeSkill == 0) {
                                jAttack = gc.percentChance(20);
                            } else if (agent.modMeleeSkill == 1) {
                                jAttack = gc.percentChance(30);
                            } else {
                                jAttack = gc.percentChance(40);
                            }
                        } else {
                            jAttack = false;
                        }
                    }

                    // Vetoes after the roll: being dead, frozen or charging forward, or an
                    // opponent already being arrested or bitten.
                    if (agent.dead || agent.frozen || agent.chargingForward) {
                        jAttack = false;
                    }

                    if (agent.opponent.hasGettingArrestedByAgent || agent.opponent.hasGettingBitByAgent) {
                        jAttack = false;
                    }

                    // A stunLocked value of 1 or a recorded bystander also prevents the swing.
                    if (jAttack == true && agent.stunLocked != 1 && !moveAwayFromAgent) {
                        agent.melee.Attack(agent.opponent);
                    }
                }
            }


            // The loop condition is tested after each wait, so losing the opponent or dying ends
            // the loop at most 0.1 seconds later.
            yield return new WaitForSeconds(.1f);
        } while (agent.hasOpponent && !agent.dead);

        // Same hand-back as the fight-to-flee switch, for a loop that ended while still fighting.
        if (clientBattle) {

            if (!agent.dead) {
                agent.agentCollider.enabled = false;
            }

            clientBattle = false;

            if (!agent.dead) {
                agent.StartCoroutine(agent.objectMultPlayfield.StartLerpingPosition(true));
            }
        }

        // Clearing clientMelee lets ClientMelee start a new loop.
        clientMelee = false;
        inMeleeRange = false;


    }



    /// <summary>
    /// Per-tick entry point: a living agent with an opponent, and not being bitten or arrested,
    /// engages when inCombat is set, or fights while fleeing when inFleeCombat is set, unless the
    /// opponent is a killer robot.
    /// </summary>
    public void CombatCheck() {
        if (agent.dead == false) {
            if (agent.hasOpponent && agent.hasGettingBitByAgent == false && agent.hasGettingArrestedByAgent == false) {
                if (agent.inCombat == true && agent.opponent) {
                    CombatEngage();
                } else if (agent.inFleeCombat == true) {
                    if (agent.opponent.killerRobot == false) {
                        FleeCombatEngage();
                    }
                }
            }
        }


    }

    /// <summary>
    /// Main decision for one tick. It needs a relationship in both directions; it then settles
    /// sight, picks or swaps the weapon, and takes the melee branch or the ranged branch. Each
    /// branch chooses between pathing toward the opponent and standing still with local steering,
    /// and may attack; the steering fields it leaves are what FixedUpdateCombat applies.
    /// </summary>
    public void CombatEngage() {
        Agent otherAgent = agent.opponent;

        Relationship rel = agent.relationships.GetRelationship(otherAgent);
        Relationship rel2 = otherAgent.relationships.GetRelationship(agent);

        // If either relationship is missing nothing is decided; a missing own relationship also
        // clears the opponent at the end.
        if (rel != null && rel2 != null) {
            float dist = Vector2.Distance(agent.curPosLateUpdate, otherAgent.curPosLateUpdate);

            // On the server, an agent whose movement a client controls only stops pathing, is
            // marked in melee range and turns toward a visible opponent; the rest of the decision
            // is skipped, including the canChangeDirection toggle.
            if (gc.serverPlayer == true && agent.objectMultPlayfield.clientHasControl == true && agent.clientOutOfControl == false) {
                agent.movement.PathStop();
                agent.pathing = 0;

                inMeleeRange = true;

                if (rel.HasLOS("") == true) {
                    agent.movement.RotateToObject(agent.opponent.go);
                }

                return;
            }

            // The server and agents out of client control use the relationship's LOS check; a
            // client uses clientCanSee from ClientMelee2. The result is shared through
            // agent.oma.combatCanSee.
            if (gc.serverPlayer == true || agent.clientOutOfControl == true) {
                if (rel.HasLOS("") == true) {

                    if (agent.oma.combatCanSee == false) {
                        agent.oma.combatCanSee = true;
                    }
                } else {
                    if (agent.oma.combatCanSee == true) {
                        agent.oma.combatCanSee = false;
                    }
                }
            } else { //client
                if (clientCanSee == true) {

                    if (agent.oma.combatCanSee == false) {
                        agent.oma.combatCanSee = true;
                    }
                } else {
                    if (agent.oma.combatCanSee == true) {
                        agent.oma.combatCanSee = false;
                    }
                }
            }

            int strafeChoice = 0;

            bool jNum = false;

            // Resets gunPercentMod for this tick from the opponent's weapon before any fire roll.
            SetSawProjectileWeapon(otherAgent, rel);

            InvItem ii = agent.inventory.equippedWeapon;
            // Cleared every tick; only the firefighter fallback below sets it again.
            usingSpecialAbilityWeapon = false;

            // Without sight: path to the last known position (server or client copy), drop any
            // destination object and clear every steering field, so only path movement remains.
            if (agent.oma.combatCanSee == false) {
                if (gc.serverPlayer == true || agent.clientOutOfControl == true) {
                    agent.SetFinalDestPosition(rel.lastSawPosition);
                } else {
                    agent.SetFinalDestPosition(clientLastSawPosition);
                }

                agent.SetFinalDestObject(null);

                // A pathing value of 2 is left as it is; anything else becomes 1. The same pattern
                // recurs wherever a chase starts.
                if (agent.pathing != 2) {
                    agent.pathing = 1;
                }

                advanceRetreat = 0;
                strafe = 0;
                avoidDanger = null;
                moveAwayFromAgent = null;
                moveAwayFromInCombatAgent = null;
                hasAvoidDanger = false;
                hasMoveAwayFromAgent = false;
                hasMoveAwayFromInCombatAgent = false;

                // Against a player in control, each CornerCombatHelper object within 1.28 units of
                // that player affects the hunter: within 0.96 of the helper it stops pathing and
                // retreats, within 1.28 it only stops pathing. Zombified hunters and invisible
                // players skip this.
                if (otherAgent.isPlayer > 0 && otherAgent.outOfControl == false) {
                    ObjectReal oReal = null;

                    List<ObjectReal> list2 = gc.objectRealList;
                    for (int i = 0; i < list2.Count; i++) {
                        oReal = list2[i];
                        if (oReal.objectName == "CornerCombatHelper" && !agent.zombified && Vector2.Distance(oReal.tr.position, otherAgent.curPosLateUpdate) < .32f * 4f && !otherAgent.invisible) {
                            float dist2 = Vector2.Distance(oReal.tr.position, agent.curPosLateUpdate);

                            if (dist2 < .32f * 3f) {
                                agent.pathing = 0;
                                advanceRetreat = 2;
                            } else if (dist2 < .32f * 4f) {
                                agent.pathing = 0;
                            }
                        }
                    }
                }
            } else {

                // Object opponents set the weapon: fire is fought with a carried FireExtinguisher,
                // or with the special ability for a firefighter; otherwise a projectile user
                // facing an object that bullets pass through switches to melee and records it in
                // choseMeleeForLowObject.
                if (otherAgent.objectAgent == true) {
                    bool specialCheck = false;

                    if (otherAgent.hasObjectAgentFire == true) {
                        //pick up fire extinguisher
                        InvItem iiTest = agent.inventory.FindItem("FireExtinguisher");

                        if (iiTest != null) {
                            agent.inventory.EquipWeapon(iiTest);

                            ii = agent.inventory.equippedWeapon;
                            usingSpecialAbilityWeapon = false;

                            specialCheck = true;
                        } else if (agent.firefighter == true) {
                            ii = agent.inventory.equippedSpecialAbility;
                            usingSpecialAbilityWeapon = true;

                            specialCheck = true;
                        }
                    } else {
                        if (otherAgent.assignedObjectReal != null) {
                            if (otherAgent.assignedObjectReal.ora.onFire == true) {
                                InvItem iiTest = agent.inventory.FindItem("FireExtinguisher");
                                if (iiTest != null) {
                                    agent.inventory.EquipWeapon(iiTest);

                                    ii = agent.inventory.equippedWeapon;
                                    usingSpecialAbilityWeapon = false;

                                    specialCheck = true;
                                } else if (agent.firefighter == true) {
                                    ii = agent.inventory.equippedSpecialAbility;
                                    usingSpecialAbilityWeapon = true;

                                    specialCheck = true;
                                }
                            }

                            if (specialCheck == false) {
                                //use melee on "breakable" object
                                if (otherAgent.assignedObjectReal.bulletsCanPass == true) {
                                    if (agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile) {
                                        agent.inventory.ChooseWeapon(true); //choose melee weapon
                                        ii = agent.inventory.equippedWeapon;
                                        usingSpecialAbilityWeapon = false;

                                        choseMeleeForLowObject = true;
                                    }
                                }

                            }
                        }
                    }


                } else if (agent.inventory.equippedWeapon.dontSelectNPC == true) {
                    // The opponent is a normal agent but the equipped weapon is flagged
                    // dontSelectNPC, so another weapon is chosen.
                    agent.inventory.ChooseWeapon();

                    ii = agent.inventory.equippedWeapon;
                    usingSpecialAbilityWeapon = false;
                }

                // A client keeps its own last-seen point current while it can see the opponent.
                if (gc.serverPlayer == false && agent.clientOutOfControl == false) { //client
                    clientLastSawPosition = otherAgent.curPosLateUpdate;
                }

            }


            // Undoes the melee swap once the opponent is burning, no longer lets bullets pass, or
            // is not an object at all.
            if (choseMeleeForLowObject == true) {
                if (otherAgent.objectAgent == true) {
                    if (otherAgent.hasObjectAgentFire == true) {
                        choseMeleeForLowObject = false;
                    } else if (otherAgent.assignedObjectReal.bulletsCanPass == false) {
                        choseMeleeForLowObject = false;
                    }
                } else {
                    choseMeleeForLowObject = false;
                }

                if (choseMeleeForLowObject == false) {
                    agent.inventory.ChooseWeapon();
                }
            }

            bool gInRange = false;


            // Melee branch, only with sight and while alive.
            if (ii.weaponCode == weaponType.WeaponMelee && agent.oma.combatCanSee && !agent.dead) {

                // A fist-only fighter first looks for a weapon to pick up, except for ghosts,
                // zombified agents, agents that do not pick up weapons, killer robots and in the
                // Tutorial level.
                if (gc.weaponList.Count > 0 && ii.invItemName == "Fist" && !agent.ghost && !agent.zombified && gc.levelType != "Tutorial" && !agent.dontPickUpWeapons && !agent.killerRobot) {
                    for (int i = 0; i < gc.weaponList.Count; i++) {
                        Item weapon = gc.weaponList[i];

                        if (!weapon.fellInHole) {

                            // Guns are skipped while challengedToFight is nonzero, and thrown
                            // weapons are skipped against a player other than the server's own
                            // local player; the empty branches only exclude those items.
                            if (weapon.invItem.weaponCode == weaponType.WeaponProjectile && agent.challengedToFight != 0) {

                            } else if (weapon.invItem.weaponCode == weaponType.WeaponThrown && otherAgent.isPlayer != 0 && !(otherAgent.localPlayer && gc.serverPlayer == true)) {

                            } else if (agent.curPosX - 3f < weapon.curPosition.x
                                && agent.curPosX + 3f > weapon.curPosition.x
                                && agent.curPosY - 3f < weapon.curPosition.y
                                && agent.curPosY + 3f > weapon.curPosition.y
                                && agent.movement.HasLOSObject360(weapon)
                                && agent.inventory.DetermineIfCanUseWeapon(weapon.invItem)
                                && agent.inventory.hasEmptySlot()
                                ) {

                                // Reached for the first item in list order inside a ±3 box on both
                                // axes that is visible, usable and has a free slot; gInRange then
                                // suppresses every other movement choice below.
                                gInRange = true;

                                agent.SetFinalDestObject(weapon);
                                agent.SetFinalDestPosition(weapon.curPosition);

                                if (agent.pathing != 2) {
                                    agent.pathing = 1;
                                }

                                advanceRetreat = 0;
                                strafe = 0;
                                avoidDanger = null;
                                moveAwayFromAgent = null;
                                moveAwayFromInCombatAgent = null;
                                hasAvoidDanger = false;
                                hasMoveAwayFromAgent = false;
                                hasMoveAwayFromInCombatAgent = false;

                                // Within 0.64 units the weapon is picked up: directly on the
                                // server, through a command on a client.
                                if (Vector2.Distance(agent.curPosition, weapon.curPosition) < .32f * 2f) {

                                    if (gc.serverPlayer == true) {
                                        weapon.Interact(agent);
                                    } else {
                                        gc.playerAgent.objectMult.CallCmdNPCPickUp(agent.objectNetID, weapon.objectNetID);
                                    }
                                }

                                // Only one weapon is chased per tick.
                                break;
                            }
                        }
                    }
                }

                bool checkedMove = false;

                // An NPC or out-of-control opponent that is not hostile toward this agent, is not
                // an object and is not mind-controlled is simply chased by path; checkedMove then
                // blocks the range rules below.
                if (otherAgent.isPlayer == 0 || otherAgent.outOfControl == true) {
                    if (rel2.relTypeCode != relStatus.Hostile && otherAgent.objectAgent == false && gInRange == false && !otherAgent.oma.mindControlled) {

                        agent.SetFinalDestObject(otherAgent);
                        agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                        if (agent.pathing != 2) {
                            agent.pathing = 1;
                        }

                        advanceRetreat = 0;
                        strafe = 0;
                        avoidDanger = null;
                        moveAwayFromAgent = null;
                        moveAwayFromInCombatAgent = null;
                        hasAvoidDanger = false;
                        hasMoveAwayFromAgent = false;
                        hasMoveAwayFromInCombatAgent = false;

                        checkedMove = true;
                    }
                }

                // hasGlass is true only on levels with glass walls when
                // HasShotLineGlassWall(otherAgent) returns false; when true, the first range rule
                // below chases by path regardless of distance.
                bool hasGlass = true;
                if (gc.levelHasGlassWall) {
                    if (agent.movement.HasShotLineGlassWall(otherAgent)) {
                        hasGlass = false;
                    }
                } else {
                    hasGlass = false;
                }

                // Range rules in order, with distOffset 0.8: farther than 2.4 while not in range,
                // farther than 3.2 while in range, or no combat LOS beyond 0.8 each mean chase by
                // path; otherwise stand and fight. A weapon being fetched skips them all.
                if (((dist > distOffset * 3f && !inMeleeRange) || hasGlass) && checkedMove == false && gInRange == false) {
                    agent.SetFinalDestObject(otherAgent);
                    agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                    if (agent.pathing != 2) {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;
                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;
                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                } else if (((dist > distOffset * 4f && inMeleeRange) || hasGlass) && checkedMove == false && gInRange == false) {
                    inMeleeRange = false;

                    agent.SetFinalDestObject(otherAgent);
                    agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                    if (agent.pathing != 2) {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;
                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;
                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                } else if (((agent.movement.HasLOSCombat(otherAgent) == false && dist > distOffset) || hasGlass) && checkedMove == false && gInRange == false) {
                    inMeleeRange = false;

                    agent.SetFinalDestObject(otherAgent);
                    agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                    if (agent.pathing != 2) {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;
                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;
                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                } else if (gInRange == false) {
                    // Stand and fight: stop the path and face the opponent unless checkedMove
                    // already started a chase; the steering below is computed in either case.
                    if (checkedMove == false && gInRange == false) {
                        agent.movement.PathStop();
                        agent.pathing = 0;
                        inMeleeRange = true;

                        agent.movement.RotateToObject(otherAgent.go);
                    }


                    // Picks the nearest danger flagged avoidInCombat and starts a random sidestep
                    // if none is active; if no danger carries the flag, avoidDanger ends up null.
                    hasAvoidDanger = false;
                    if (agent.dangersAvoid.Count > 0) {
                        Danger lowestDanger = null;
                        float lowestDistDanger = 1000000f;
                        Danger danger = null;

                        List<Danger> list3 = agent.dangersAvoid;
                        for (int i = 0; i < list3.Count; i++) {
                            danger = list3[i];
                            if (danger.avoidInCombat == true) {
                                float distTest = Vector2.Distance(danger.tr.position, agent.curPosLateUpdate);

                                if (distTest < lowestDistDanger) {
                                    lowestDanger = danger;
                                    lowestDistDanger = distTest;

                                    hasAvoidDanger = true;
                                }
                            }
                        }

                        avoidDanger = lowestDanger;

                        if (hasAvoidDanger == true && strafe == 0) {
                            strafe = gc.Choose<int>(1, 2);
                        }
                    } else {
                        avoidDanger = null;
                        hasAvoidDanger = false;
                    }

                    Agent moveAwayFromAgentObject = null;
                    Agent moveAwayFromInCombatAgentObject = null;
                    float lowestDistAgentInRange = 1000000f;
                    float lowestDistAgentInCombatRange = 1000000f;
                    Agent agent2 = null;
                    bool agentInRange = false;
                    bool agentCombatInRange = false;

                    // One pass over all agents finds the nearest non-hostile bystander within 0.96
                    // and, among agents failing that test, the nearest agent with a Battle goal
                    // within 2.4.
                    List<Agent> list4 = gc.agentList;
                    for (int i = 0; i < list4.Count; i++) {
                        agent2 = list4[i];
                        if (agent2.brain.active && agent2.dead == false && agent2.agentID != agent.agentID && agent2.agentID != otherAgent.agentID) {
                            float distTest = Vector2.Distance(agent2.curPosLateUpdate, agent.curPosLateUpdate);

                            if (distTest < lowestDistAgentInRange && distTest < .96f && agent.relationships.GetRelCode(agent2) != relStatus.Hostile) {
                                moveAwayFromAgentObject = agent2;
                                lowestDistAgentInRange = distTest;

                                agentInRange = true;
                            } else if (distTest < lowestDistAgentInCombatRange && distTest < 2.4f && agent2.mostRecentGoalCode == goalType.Battle) {
                                moveAwayFromInCombatAgentObject = agent2;
                                lowestDistAgentInCombatRange = distTest;

                                agentCombatInRange = true;
                            }
                        }
                    }

                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;

                    if (agentInRange == true) {
                        moveAwayFromAgent = moveAwayFromAgentObject;
                        hasMoveAwayFromAgent = true;
                    } else {
                        moveAwayFromAgent = null;
                        hasMoveAwayFromAgent = false;
                    }

                    if (agentCombatInRange == true) {
                        moveAwayFromInCombatAgent = moveAwayFromInCombatAgentObject;
                        hasMoveAwayFromInCombatAgent = true;
                    } else {
                        moveAwayFromInCombatAgent = null;
                        hasMoveAwayFromInCombatAgent = false;
                    }

                    // While chasing a fleeing opponent, NPC neighbors that count this agent as
                    // Aligned are ignored, so they neither push this agent back nor block its
                    // swing.
                    if (hasMoveAwayFromAgent == true && agent.opponent.mostRecentGoalCode == goalType.Flee && moveAwayFromAgent.relationships.GetRelCode(agent) == relStatus.Aligned) {
                        if (moveAwayFromAgent.isPlayer == 0 || moveAwayFromAgent.outOfControl == true) {
                            moveAwayFromAgent = null;
                            hasMoveAwayFromAgent = false;
                        }
                    }

                    if (hasMoveAwayFromInCombatAgent == true && agent.opponent.mostRecentGoalCode == goalType.Flee && moveAwayFromInCombatAgent.relationships.GetRelCode(agent) == relStatus.Aligned) {
                        if (moveAwayFromInCombatAgent.isPlayer == 0 || moveAwayFromInCombatAgent.outOfControl == true) {
                            moveAwayFromInCombatAgent = null;
                            hasMoveAwayFromInCombatAgent = false;
                        }
                    }

                    // A bystander starts a sidestep on a random side if none is active.
                    if (agentInRange == true && strafe == 0) {
                        strafe = gc.Choose<int>(1, 2);
                    }

                    // Against a ranged or object opponent with no danger nearby: retreat inside
                    // distOffset, otherwise advance. Against others: retreat inside distOffset;
                    // between 1× and 3× re-roll only when canChangeDirection is set, skill 0
                    // picking from four holds and two advances, other skills from four advances
                    // and one retreat; beyond 3× advance.
                    if ((otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || otherAgent.objectAgent == true) && avoidDanger == null) {
                        if (dist < distOffset) {
                            forwardBackChoice = 2;
                        } else {
                            forwardBackChoice = 1;
                        }
                    } else {
                        if (dist < distOffset) {
                            forwardBackChoice = 2;
                        } else if (dist >= distOffset && dist < distOffset * 3f && canChangeDirection == true) {
                            if (agent.modMeleeSkill == 0) {
                                forwardBackChoice = gc.Choose<int>(0, 0, 0, 0, 1, 1);
                            } else {
                                forwardBackChoice = gc.Choose<int>(1, 1, 1, 1, 2);
                            }
                        } else if (dist >= distOffset * 3f) {
                            forwardBackChoice = 1;
                        }
                    }

                    // Overrides in order, each replacing the last: own weapon cooling down against
                    // a melee opponent gives retreat; a fleeing opponent gives advance; an object
                    // opponent gives hold inside distOffset, otherwise advance.
                    if (agent.weaponCooldown > 0 && otherAgent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile && otherAgent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown && !otherAgent.objectAgent) {
                        forwardBackChoice = 2;
                    }

                    if (otherAgent.dead == false && otherAgent.mostRecentGoalCode == goalType.Flee) {
                        forwardBackChoice = 1;
                    }

                    if (otherAgent.objectAgent == true) {
                        if (dist < distOffset) {
                            forwardBackChoice = 0;
                        } else {
                            forwardBackChoice = 1;
                        }
                    }

                    // Maps the choice straight into advanceRetreat; a value outside 0–2 would
                    // leave advanceRetreat from the last tick.
                    if (forwardBackChoice == 0) {
                        advanceRetreat = 0;
                    } else if (forwardBackChoice == 1) {
                        advanceRetreat = 1;
                    } else if (forwardBackChoice == 2) {
                        advanceRetreat = 2;
                    }



                    // Sidestepping is dropped against ranged or object opponents when nothing
                    // needs avoiding. Otherwise, on toggle ticks, an existing sidestep stops on
                    // one pick in four; a new one starts only for melee skill above 0, on one pick
                    // in five, on a random side.
                    if ((otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || otherAgent.objectAgent == true) && avoidDanger == null && moveAwayFromAgent == null && moveAwayFromInCombatAgent == null) {
                        strafe = 0;
                    } else if (strafe > 0 && canChangeDirection == true) {
                        strafeChoice = gc.Choose<int>(1, 1, 1, 0);

                        if (strafeChoice == 0) {
                            strafe = 0;
                        }
                    } else if (canChangeDirection == true) {
                        if (agent.modMeleeSkill == 0) {
                            strafeChoice = 0;
                        } else {
                            strafeChoice = gc.Choose<int>(0, 0, 0, 0, 1);
                        }

                        if (strafeChoice == 1) {
                            strafe = gc.Choose<int>(1, 2);
                        }
                    }

                    // No sidestepping while the opponent flees.
                    if (otherAgent.dead == false && otherAgent.mostRecentGoalCode == goalType.Flee) {
                        strafe = 0;
                    }

                    // May still cancel the chosen moves if the probe point overlaps another
                    // battling agent.
                    CollideCheck();

                    // A player in control is attacked from one extra distOffset: with 0.8 the
                    // swing range is 1.6 against NPCs and 2.4 against players.
                    float intruderAddition = 0;

                    if (otherAgent.isPlayer > 0 && otherAgent.outOfControl == false) {
                        intruderAddition = distOffset;
                    }

                    if (dist < distOffset * 2f + intruderAddition) {
                        bool jCoOpCheck = false;
                        bool stayWithAgent = true;
                        bool jDecision = false;


                        // Swing roll on the same scheme as the client loop, with two additions:
                        // against an object opponent, when this agent's assigned agent has an
                        // assigned object, percentChance 40/60/80 is used; and an agent with
                        // specialAbilityAttack turns a successful roll into a special attack on a
                        // further percentChance(20), or whenever one is already running.
                        if (otherAgent.isPlayer == 0 && otherAgent.dead == false && otherAgent.mostRecentGoalCode == goalType.Flee) {
                            if (agent.modMeleeSkill == 0) {
                                jNum = gc.percentChance(50);
                            } else if (agent.modMeleeSkill == 1) {
                                jNum = gc.percentChance(65);
                            } else {
                                jNum = gc.percentChance(75);
                            }

                            jCoOpCheck = true;
                        }

                        if (otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || otherAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || otherAgent.objectAgent == true) {
                            if (jCoOpCheck == false) {
                                if (meleeJustHitCloseCooldown <= 0) {

                                    if (otherAgent.objectAgent == true && agent.assignedAgent) {
                                        if (agent.assignedAgent.assignedObjectReal) {
                                            if (agent.assignedAgent.assignedObjectReal.dangerousAttackable == true) {
                                                agent.SetTraversable("AttackingDangerousObject");
                                            }

                                            if (agent.modMeleeSkill == 0) {
                                                jNum = gc.percentChance(40);
                                            } else if (agent.modMeleeSkill == 1) {
                                                jNum = gc.percentChance(60);
                                            } else {
                                                jNum = gc.percentChance(80);
                                            }

                                            jCoOpCheck = true;
                                        }
                                    }


                                    if (jCoOpCheck == false) {
                                        if (agent.modMeleeSkill == 0) {
                                            jNum = gc.percentChance(20);
                                        } else if (agent.modMeleeSkill == 1) {
                                            jNum = gc.percentChance(30);
                                        } else {
                                            jNum = gc.percentChance(40);
                                        }

                                        jCoOpCheck = true;

                                        // Also requires that no attack animation is playing, and
                                        // agents named Athlete take this path only on the server.
                                        if (agent.specialAbilityAttack && agent.zombified == false && ((jNum == true && gc.percentChance(20)) || specialAttackTime > 0) && agent.melee.attackAnimPlaying == false && (agent.agentName != "Athlete" || gc.serverPlayer == true)) {
                                            jNum = true;
                                            jDecision = true;
                                        }
                                    }
                                } else {
                                    // During the close-hit cooldown against a ranged or object
                                    // opponent the agent neither swings nor moves forward or back.
                                    jNum = false;
                                    advanceRetreat = 0;
                                    strafeChoice = 0;

                                    jCoOpCheck = true;
                                }
                            }
                        }


                        if (jCoOpCheck == false) {
                            if (meleeJustBlockedCooldown <= 0 && meleeJustHitCooldown <= 0) {
                                if (agent.modMeleeSkill == 0) {
                                    jNum = gc.percentChance(20);
                                } else if (agent.modMeleeSkill == 1) {
                                    jNum = gc.percentChance(30);
                                } else {
                                    jNum = gc.percentChance(40);
                                }

                                if (agent.specialAbilityAttack && agent.zombified == false) {
                                    if ((jNum == true && gc.percentChance(20)) || specialAttackTime > 0) {
                                        if (agent.melee.attackAnimPlaying == false) {

                                            if (agent.agentName != "Athlete" || gc.serverPlayer == true) {
                                                jNum = true;
                                                jDecision = true;
                                            }
                                        }
                                    }
                                }

                                // Against a player that is not the local one, a successful roll on
                                // this path still leads to no swing, because stayWithAgent gates
                                // the attack below.
                                if (otherAgent.isPlayer != 0 && !otherAgent.localPlayer) {
                                    stayWithAgent = false;
                                }
                            } else {
                                // Either melee cooldown still running: no swing, and stayWithAgent
                                // false also blocks the knock-back and non-hostile triggers below.
                                jNum = false;
                                jCoOpCheck = true;
                                stayWithAgent = false;
                            }
                        }

                        if (otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent) {
                            jNum = false;
                        }

                        // A bystander is kept only while DontHitAlignedCheck returns true for it;
                        // otherwise it no longer holds back the swing.
                        if (hasMoveAwayFromAgent == true) {
                            if (!agent.DontHitAlignedCheck(moveAwayFromAgent)) {
                                moveAwayFromAgent = null;
                                hasMoveAwayFromAgent = false;
                            }
                        }

                        // A swing happens on a successful roll while not stun-locked and with no
                        // bystander, whenever justKnocked is positive, or always against an NPC
                        // that is not hostile toward this agent and is not an object;
                        // stayWithAgent must hold and the level must not be Tutorial.
                        if (((jNum == true && agent.stunLocked != 1 && !moveAwayFromAgent) || agent.justKnocked > 0 || (otherAgent.isPlayer == 0 && rel2.relTypeCode != relStatus.Hostile && !otherAgent.objectAgent && agent.stunLocked != 1)) && stayWithAgent == true && gc.levelType != "Tutorial") {
                            if (jDecision == true) {
                                // A special attack starts only if none is running: it lasts 1
                                // second in UpdateCombat, faces the opponent and stores the facing
                                // angle.
                                if (specialAttackTime <= 0) {
                                    specialAttackTime = 1;
                                    specialAttackTime2 = 0;
                                    agent.movement.RotateToAgentTr(otherAgent);
                                    chargingAngle = tr.eulerAngles.z;
                                    agent.statusEffects.PressedSpecialAbility();
                                }
                            } else {
                                // A normal swing first releases any special attack in progress.
                                if (specialAttackTime > 0) {
                                    agent.statusEffects.ReleasedSpecialAbility();
                                    specialAttackTime = 0;
                                }

                                meleeStrength = 0;

                                agent.melee.Attack(otherAgent);

                                AIHold = .1f;
                            }
                        } else {
                            // No swing this tick also ends a special attack in progress.
                            if (specialAttackTime > 0) {
                                agent.statusEffects.ReleasedSpecialAbility();
                                specialAttackTime = 0;
                            }
                        }
                    }
                }
            }

            // Ranged branch, only with sight. Thresholds in distOffset units are 4/6/8/10, or
            // 3/4/5/7 for short-range weapons; with 0.8 the normal set is 3.2/4.8/6.4/8.0.
            if (ii.weaponCode == weaponType.WeaponProjectile || ii.weaponCode == weaponType.WeaponThrown) {
                if (agent.oma.combatCanSee) {
                    bool hasGlass = true;

                    // Here hasGlass depends only on HasShotLineGlassWall, without the level check
                    // used in the melee branch.
                    if (agent.movement.HasShotLineGlassWall(otherAgent)) {
                        hasGlass = false;
                    }

                    int offset1 = 4;
                    int offset2 = 6;
                    int offset3 = 8;
                    int offset4 = 10;



                    if (ii.shortRangeProjectile) {
                        offset1 = 3;
                        offset2 = 4;
                        offset3 = 5;
                        offset4 = 7;
                    }

                    // Chase by path beyond offset4 while not yet in gun range (or when hasGlass is
                    // set), or beyond offset3 once in range; the gap between them keeps
                    // combatInGunRange from flickering. Long-range weapons may still fire through
                    // ShootFar while chasing.
                    if ((dist > distOffset * offset4 && agent.oma.combatInGunRange == false) || hasGlass) {
                        agent.SetFinalDestObject(otherAgent);
                        agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                        if (agent.pathing != 2) {
                            agent.pathing = 1;
                        }

                        advanceRetreat = 0;
                        strafe = 0;
                        avoidDanger = null;
                        moveAwayFromAgent = null;
                        moveAwayFromInCombatAgent = null;
                        hasAvoidDanger = false;
                        hasMoveAwayFromAgent = false;
                        hasMoveAwayFromInCombatAgent = false;

                        if (!ii.shortRangeProjectile) {
                            ShootFar(rel, dist);
                        }
                    } else if (dist > distOffset * offset3 && agent.oma.combatInGunRange == true) {
                        agent.oma.combatInGunRange = false;

                        agent.SetFinalDestObject(otherAgent);
                        agent.SetFinalDestPosition(otherAgent.curPosLateUpdate);

                        if (agent.pathing != 2) {
                            agent.pathing = 1;
                        }

                        advanceRetreat = 0;
                        strafe = 0;
                        avoidDanger = null;
                        moveAwayFromAgent = null;
                        moveAwayFromInCombatAgent = null;
                        hasAvoidDanger = false;
                        hasMoveAwayFromAgent = false;
                        hasMoveAwayFromInCombatAgent = false;

                        if (!ii.shortRangeProjectile) {
                            ShootFar(rel, dist);
                        }
                    } else {

                        // In range: stop, mark combatInGunRange, face the opponent and steer
                        // locally.
                        agent.movement.PathStop();
                        agent.pathing = 0;
                        agent.oma.combatInGunRange = true;

                        agent.movement.RotateToObject(otherAgent.go);

                        hasAvoidDanger = false;
                        if (agent.dangersAvoid.Count > 0) {
                            bool jNum3 = false;

                            Danger lowestDanger = null;
                            float lowestDistDanger = 1000000f;
                            Danger danger = null;

                            List<Danger> list3 = agent.dangersAvoid;
                            for (int i = 0; i < list3.Count; i++) {
                                danger = list3[i];
                                if (danger.avoidInCombat == true) {
                                    float distTest = Vector2.Distance(danger.tr.position, agent.curPosLateUpdate);

                                    if (distTest < lowestDistDanger) {
                                        lowestDanger = danger;
                                        lowestDistDanger = distTest;

                                        jNum3 = true;
                                    }
                                }
                            }

                            avoidDanger = lowestDanger;

                            if (jNum3 == true && strafe == 0) {
                                strafe = gc.Choose<int>(1, 2);
                            }
                        } else {
                            avoidDanger = null;
                            hasAvoidDanger = false;
                        }

                        // By gun skill: beyond offset2 advance; between offset1 and offset2, on
                        // toggle ticks, skill 0 holds, skill 1 picks from two holds, two retreats
                        // and one advance, skill 2 from three retreats and one advance; inside
                        // offset1 skill 0 holds, skill 1 picks from two retreats and two holds,
                        // skill 2 retreats. Object opponents get hold below offset2.
                        if (dist >= distOffset * offset2) {
                            forwardBackChoice = 1;
                        } else if (dist >= distOffset * offset1 && dist < distOffset * offset2 && canChangeDirection == true) {
                            if (agent.modGunSkill == 0) {
                                forwardBackChoice = 0;
                            } else if (agent.modGunSkill == 1) {
                                forwardBackChoice = gc.Choose<int>(0, 0, 2, 2, 1);
                            } else {
                                forwardBackChoice = gc.Choose<int>(2, 2, 2, 1);
                            }

                            if (otherAgent.objectAgent == true) {
                                forwardBackChoice = 0;
                            }
                        } else if (dist < distOffset * offset1) {
                            if (agent.modGunSkill == 0) {
                                forwardBackChoice = 0;
                            } else if (agent.modGunSkill == 1) {
                                forwardBackChoice = gc.Choose<int>(2, 2, 0, 0);
                            } else {
                                forwardBackChoice = 2;
                            }

                            if (otherAgent.objectAgent == true) {
                                forwardBackChoice = 0;
                            }
                        }

                        if (forwardBackChoice == 0) {
                            advanceRetreat = 0;
                        } else if (forwardBackChoice == 1) {
                            advanceRetreat = 1;
                        } else if (forwardBackChoice == 2) {
                            advanceRetreat = 2;
                        }

                        bool noShotLine = false;

                        // A new shot is considered only when the weapon, personal and burst timers
                        // have all run out.
                        if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0) {
                            if (ii.rapidFire == true) {
                                if (agent.modGunSkill == 0) {
                                    // Rapid-fire weapons roll 25 × gunPercentMod at every skill;
                                    // others roll 25/50/75 × gunPercentMod by gun skill, truncated
                                    // to an integer. Example: skill 1 against an opponent without
                                    // a gun passes (int)(50 × 0.75) = 37 to percentChance. A skill
                                    // outside 0–2 leaves jNum false.
                                    jNum = gc.percentChance((int)(25f * gunPercentMod));
                                } else if (agent.modGunSkill == 1) {
                                    jNum = gc.percentChance((int)(25f * gunPercentMod));
                                } else if (agent.modGunSkill == 2) {
                                    jNum = gc.percentChance((int)(25f * gunPercentMod));
                                }
                            } else {
                                if (agent.modGunSkill == 0) {
                                    jNum = gc.percentChance((int)(25f * gunPercentMod));
                                } else if (agent.modGunSkill == 1) {
                                    jNum = gc.percentChance((int)(50f * gunPercentMod));
                                } else if (agent.modGunSkill == 2) {
                                    jNum = gc.percentChance((int)(75f * gunPercentMod));
                                }
                            }

                            if (otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent) {
                                jNum = false;
                            }

                            if (jNum == true && agent.stunLocked != 1) {
                                PlayfieldObject otherTarget = otherAgent;

                                // A non-burning object opponent is shot through its assigned
                                // object.
                                if (otherAgent.objectAgent == true && otherAgent.hasObjectAgentFire == false) {
                                    otherTarget = otherAgent.assignedObjectReal;
                                }

                                // Fires when there is a shot line or the target is burning, then
                                // starts the personal cooldown; without a shot line the agent
                                // sidesteps and skips the re-roll and collision check below.
                                if (agent.movement.HasShotLine(otherTarget) || otherTarget.hasObjectAgentFire == true) {
                                    if (ii.rapidFire == true) {
                                        DoRapidFire();
                                    } else {
                                        agent.gun.CheckAttack(false);
                                    }

                                    SetPersonalCooldown();
                                } else {
                                    noShotLine = true;

                                    if (strafe == 0) {
                                        strafe = gc.Choose<int>(1, 2);
                                    }
                                }
                            }
                        }

                        // Sidestep re-roll for gun users: on toggle ticks an existing sidestep
                        // stops on one pick in four; only gun skill 2 starts a new one, on one
                        // pick in four.
                        if (noShotLine == false) {
                            if (strafe > 0 && canChangeDirection == true) {
                                strafeChoice = gc.Choose<int>(1, 1, 1, 0);

                                if (strafeChoice == 0) {
                                    strafe = 0;
                                }
                            } else {
                                if (canChangeDirection == true) {
                                    if (agent.modGunSkill == 0) {
                                        strafeChoice = 0;
                                    } else if (agent.modGunSkill == 1) {
                                        strafeChoice = 0;
                                    } else {
                                        strafeChoice = gc.Choose<int>(0, 0, 0, 1);
                                    }

                                    if (strafeChoice == 1) {
                                        strafe = gc.Choose<int>(1, 2);
                                    }
                                }
                            }

                            CollideCheck();
                        }
                    }
                }


            }

            // Toggles the flag that gates the random re-rolls.
            if (canChangeDirection == false) {
                canChangeDirection = true;
            } else {
                canChangeDirection = false;
            }

        } else if (rel == null) {
            // With no relationship toward the opponent, the opponent is dropped.
            agent.SetOpponent(null);
        }
    }

    /// <summary>
    /// Fight while fleeing: no movement decisions, only attacks. Melee swings need the opponent
    /// within 1.5 × distOffset (1.2 at 0.8) with percentChance 25/40/60 by skill; guns fire within
    /// 8 × distOffset (6.4) using the same chances and target rules as CombatEngage.
    /// </summary>
    public void FleeCombatEngage() {
        Agent otherAgent = agent.opponent;

        Relationship rel = agent.relationships.GetRelationship(otherAgent);

        float dist = Vector2.Distance(agent.curPosLateUpdate, otherAgent.curPosLateUpdate);

        // Uses the 360 variant of the relationship's LOS check, unlike CombatEngage.
        if (rel.HasLOS("360")) {
            if (agent.oma.combatCanSee == false) {
                agent.oma.combatCanSee = true;
            }
        } else {
            if (agent.oma.combatCanSee == true) {
                agent.oma.combatCanSee = false;
            }
        }

        bool jNum = false;

        SetSawProjectileWeapon(otherAgent, rel);

        InvItem ii = agent.inventory.equippedWeapon;

        // The special-ability item is used if CombatEngage last set usingSpecialAbilityWeapon.
        if (usingSpecialAbilityWeapon) {
            ii = agent.inventory.equippedSpecialAbility;
        }


        if (ii.weaponCode == weaponType.WeaponMelee && agent.oma.combatCanSee) {

            if (dist < distOffset * 1.5f) {
                if (agent.modMeleeSkill == 0) {
                    jNum = gc.percentChance(25);
                } else if (agent.modMeleeSkill == 1) {
                    jNum = gc.percentChance(40);
                } else {
                    jNum = gc.percentChance(60);
                }

                if (otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent) {
                    jNum = false;
                }

                if (jNum == true && agent.stunLocked != 1 && !moveAwayFromAgent && gc.levelType != "Tutorial") {
                    meleeStrength = 0;

                    agent.melee.Attack(otherAgent);

                    AIHold = .1f;
                }
            }

            if (jNum == true && agent.stunLocked != 1 && !moveAwayFromAgent && gc.levelType != "Tutorial") {
                meleeStrength = 0;

                agent.melee.Attack(otherAgent);

                AIHold = .1f;
            }
        }

        if (ii.weaponCode == weaponType.WeaponProjectile || ii.weaponCode == weaponType.WeaponThrown) {

            if (agent.oma.combatCanSee) {
                // combatInGunRange is set or cleared purely by the 8 × distOffset limit here.
                if (dist <= distOffset * 8f) {
                    agent.oma.combatInGunRange = true;

                    if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0) {
                        if (ii.rapidFire == true) {
                            if (agent.modGunSkill == 0) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 1) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 2) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            }
                        } else {
                            if (agent.modGunSkill == 0) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 1) {
                                jNum = gc.percentChance((int)(50f * gunPercentMod));
                            } else if (agent.modGunSkill == 2) {
                                jNum = gc.percentChance((int)(75f * gunPercentMod));
                            }
                        }



                        if (otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent) {
                            jNum = false;
                        }

                        if (jNum == true && agent.stunLocked != 1) {
                            PlayfieldObject otherTarget = otherAgent;

                            if (otherAgent.objectAgent == true && otherAgent.hasObjectAgentFire == false) {
                                otherTarget = otherAgent.assignedObjectReal;
                            }


                            if (agent.movement.HasShotLine(otherTarget) || otherTarget.hasObjectAgentFire == true) {
                                if (ii.rapidFire == true) {
                                    DoRapidFire();
                                } else {
                                    agent.gun.CheckAttack(false);
                                }

                                SetPersonalCooldown();
                            }
                        }
                    }
                } else {
                    agent.oma.combatInGunRange = false;
                }
            }


        }
    }


    /// <summary>
    /// Long-range fire while CombatEngage chases: the agent may shoot only within 12, 14 or 16 ×
    /// distOffset (9.6, 11.2 or 12.8 at 0.8) for accuracyStatMod 1, 2 or 3; any other
    /// accuracyStatMod never fires. Chances and targeting match CombatEngage.
    /// </summary>
    public void ShootFar(Relationship rel, float dist) {
        Agent otherAgent = agent.opponent;

        // Refreshes combatCanSee with the 360 check, which may differ from the value CombatEngage
        // set earlier this tick.
        if (rel.HasLOS("360")) {
            if (agent.oma.combatCanSee == false) {
                agent.oma.combatCanSee = true;
            }
        } else {
            if (agent.oma.combatCanSee == true) {
                agent.oma.combatCanSee = false;
            }
        }

        bool jNum = false;

        InvItem ii = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon) {
            ii = agent.inventory.equippedSpecialAbility;
        }

        if (ii.weaponCode == weaponType.WeaponProjectile || ii.weaponCode == weaponType.WeaponThrown) {

            if (agent.oma.combatCanSee) {
                if ((agent.accuracyStatMod == 1 && dist <= distOffset * 6f * 2f) || (agent.accuracyStatMod == 2 && dist <= distOffset * 7f * 2f) || (agent.accuracyStatMod == 3 && dist <= distOffset * 8f * 2f)) {
                    agent.oma.combatInGunRange = true;

                    if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0) {
                        if (ii.rapidFire == true) {
                            if (agent.modGunSkill == 0) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 1) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 2) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            }
                        } else {
                            if (agent.modGunSkill == 0) {
                                jNum = gc.percentChance((int)(25f * gunPercentMod));
                            } else if (agent.modGunSkill == 1) {
                                jNum = gc.percentChance((int)(50f * gunPercentMod));
                            } else if (agent.modGunSkill == 2) {
                                jNum = gc.percentChance((int)(75f * gunPercentMod));
                            }
                        }



                        if (otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent) {
                            jNum = false;
                        }

                        if (jNum == true && agent.stunLocked != 1) {
                            PlayfieldObject otherTarget = otherAgent;

                            if (otherAgent.objectAgent == true && otherAgent.hasObjectAgentFire == false) {
                                otherTarget = otherAgent.assignedObjectReal;
                            }


                            if (agent.movement.HasShotLine(otherTarget) || otherTarget.hasObjectAgentFire == true) {
                                if (ii.rapidFire == true) {
                                    DoRapidFire();
                                } else {
                                    agent.gun.CheckAttack(false);
                                }

                                SetPersonalCooldown();
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Sets gunPercentMod from the opponent's weapon and marks on the relationship that the
    /// opponent was seen with a projectile or thrown weapon; this method never clears that mark. A
    /// melee opponent scales fire chances to 75%.
    /// </summary>
    public void SetSawProjectileWeapon(Agent opponent, Relationship rel) {
        gunPercentMod = 1f;

        if (opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown) {
            if (rel.sawProjectileWeapon == false) {
                rel.sawProjectileWeapon = true;
            }
        } else {
            gunPercentMod = 0.75f;
        }
    }

    /// <summary>
    /// Starts a burst with the item in hand, or the special ability, lasting a random 1–2 seconds
    /// for longerRapidFire items and 0.1–0.25 seconds otherwise; skill makes no difference, and a
    /// gun skill outside 0–2 starts no burst. UpdateCombat then fires every frame until the time
    /// runs out.
    /// </summary>
    public void DoRapidFire() {
        InvItem ii = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon) {
            ii = agent.inventory.equippedSpecialAbility;
        }

        rapidFireWeapon = ii;

        if (rapidFireWeapon.longerRapidFire) {
            if (agent.modGunSkill == 0) {
                rapidFireTime = UnityEngine.Random.Range(1f, 2f);
            } else if (agent.modGunSkill == 1) {
                rapidFireTime = UnityEngine.Random.Range(1f, 2f);
            } else if (agent.modGunSkill == 2) {
                rapidFireTime = UnityEngine.Random.Range(1f, 2f);
            }
        } else {
            if (agent.modGunSkill == 0) {
                rapidFireTime = UnityEngine.Random.Range(.1f, .25f);
            } else if (agent.modGunSkill == 1) {
                rapidFireTime = UnityEngine.Random.Range(.1f, .25f);
            } else if (agent.modGunSkill == 2) {
                rapidFireTime = UnityEngine.Random.Range(.1f, .25f);
            }
        }

    }

    /// <summary>
    /// Delay before the next shot: 1 second after any thrown weapon; for an item named
    /// RocketLauncher 1.5/1.2/0.8 by gun skill; for other guns 0.5/0.3/0.2. A skill outside 0–2
    /// leaves the previous value.
    /// </summary>
    public void SetPersonalCooldown() {
        InvItem ii = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon) {
            ii = agent.inventory.equippedSpecialAbility;
        }

        if (ii.weaponCode == weaponType.WeaponThrown) {
            personalCooldown = 1.0f;
        } else {
            if (ii.invItemName == "RocketLauncher") {
                if (agent.modGunSkill == 0) {
                    personalCooldown = 1.5f;
                } else if (agent.modGunSkill == 1) {
                    personalCooldown = 1.2f;
                } else if (agent.modGunSkill == 2) {
                    personalCooldown = 0.8f;
                }
            } else {
                if (agent.modGunSkill == 0) {
                    personalCooldown = 0.5f;
                } else if (agent.modGunSkill == 1) {
                    personalCooldown = 0.3f;
                } else if (agent.modGunSkill == 2) {
                    personalCooldown = 0.2f;
                }
            }
        }
    }

    /// <summary>
    /// Tests the chosen moves against crowding: for each active move agentHelperTr is given a fixed
    /// local offset of 0.32 on one axis, and tileInfo is asked whether the helper's position
    /// overlaps a battling agent. A crowded sidestep or retreat is cancelled.
    /// </summary>
    public void CollideCheck() {
        if (strafe == 1) {
            Vector3 posOrig = agent.agentHelperTr.position;
            agent.agentHelperTr.localPosition = new Vector3(-.32f, 0, 0);

            if (gc.tileInfo.IsOverlappingBattlingAgent(posOrig)) {
                strafe = 0;
            }
        } else if (strafe == 2) {
            agent.agentHelperTr.localPosition = new Vector3(0, -.32f, 0);

            Vector3 posOrig = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(posOrig)) {
                strafe = 0;
            }
        }

        if (advanceRetreat == 2) {
            agent.agentHelperTr.localPosition = new Vector3(0, .32f, 0);
            Vector3 posOrig = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(posOrig)) {
                advanceRetreat = 0;
            }
        } else if (advanceRetreat == 1) {
            agent.agentHelperTr.localPosition = new Vector3(.32f, 0, 0);

            Vector3 posOrig = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(posOrig)) {
                advanceRetreat = 0;
                // A crowded advance is cancelled and replaced by a random sidestep, which is not
                // probed again this tick.
                strafe = gc.Choose<int>(1, 2);
            }
        }



    }

    /// <summary>
    /// Per-frame timers and continuous actions: counts the cooldowns down by Time.deltaTime (they
    /// may end slightly below zero), keeps a burst firing, hides the gun 0.6 seconds after a
    /// special-ability burst, and drives an active special attack.
    /// </summary>
    public void UpdateCombat() {
        if (personalCooldown > 0) {
            personalCooldown -= Time.deltaTime;
        }

        if (meleeJustHitCooldown > 0) {
            meleeJustHitCooldown -= Time.deltaTime;
        }

        if (meleeJustHitCloseCooldown > 0) {
            meleeJustHitCloseCooldown -= Time.deltaTime;
        }

        if (meleeJustBlockedCooldown > 0) {
            meleeJustBlockedCooldown -= Time.deltaTime;
        }



        // A burst ends at once if the opponent is lost or dead.
        if (rapidFireTime > 0) {
            if (agent.hasOpponent) {
                if (agent.opponent.dead == false) {
                    rapidFireTime -= Time.deltaTime;

                    InvItem ii = agent.inventory.equippedWeapon;

                    // While a special-ability burst fires, the 0.6-second hide timer is held at
                    // zero.
                    if (usingSpecialAbilityWeapon) {
                        ii = agent.inventory.equippedSpecialAbility;

                        wasUsingSpecialAbilityWeapon = true;
                        rapidFireTimeAfter = 0;
                    }

                    // Fires again only while the item in hand is still the one the burst started
                    // with; switching items ends the burst.
                    if (ii == rapidFireWeapon) {
                        agent.gun.CheckAttack(usingSpecialAbilityWeapon);
                    } else {
                        rapidFireTime = 0;
                    }
                } else {
                    rapidFireTime = 0;
                }
            } else {
                rapidFireTime = 0;
            }
        }

        // After a special-ability burst, counts up to 0.6 seconds and then hides the gun once.
        if (rapidFireTime <= 0 && wasUsingSpecialAbilityWeapon && rapidFireTimeAfter < .6f) {
            rapidFireTimeAfter += Time.deltaTime;

            if (rapidFireTimeAfter >= .6f) {
                agent.gun.HideGun();
                wasUsingSpecialAbilityWeapon = false;
            }
        }


        // Calls AttackSpecial every frame while the timer runs; losing the opponent or its death
        // releases the ability and ends it early.
        if (specialAttackTime > 0) {
            if (agent.hasOpponent) {
                if (agent.opponent.dead == false) {
                    specialAttackTime -= Time.deltaTime;
                    specialAttackTime2 += Time.deltaTime;

                    agent.melee.AttackSpecial(agent.opponent);
                } else {
                    agent.statusEffects.ReleasedSpecialAbility();
                    specialAttackTime = 0;
                }
            } else {
                agent.statusEffects.ReleasedSpecialAbility();
                specialAttackTime = 0;
            }
        }
    }

    /// <summary>
    /// Places the shadow and the player marker each late update: under the sprite while jumping, at
    /// fixed local offsets otherwise, lower while under water. Skipped until loading completes and
    /// for object agents.
    /// </summary>
    public void LateUpdateCombat() {
        if (gc.loadComplete == false || agent.objectAgent == true) {
            return;
        }

        // While airborne both are placed in world space below the sprite container, 0.32 and 0.3
        // per unit of the sprite's x scale.
        if (agent.jumped == true) { //agent is flying
            agent.agentHitboxScript.shadowTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - .32f * agent.agentSpriteTransform.localScale.x, agent.agentHitboxScript.shadowTr.position.z);
            agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - .3f * agent.agentSpriteTransform.localScale.x, agent.playerIdentifierTr.position.z);
        } else { //agent is not flying
            // Assigned only when the value differs.
            if (agent.agentHitboxScript.shadowTr.localPosition.y != -.32f) {
                agent.agentHitboxScript.shadowTr.localPosition = new Vector3(0, -.32f, 0);
            }

            if (agent.underWater == true) {
                // Under water the marker sits 0.34 below the sprite, scaled only when the sprite's
                // x scale exceeds 1.
                if (agent.agentSpriteTransform.localScale.x > 1f) {
                    agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - .34f * agent.agentSpriteTransform.localScale.x, agent.playerIdentifierTr.position.z);
                } else {
                    agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - .34f, agent.playerIdentifierTr.position.z);
                }
            } else {
                // An exception while resetting the marker is logged with the agent instead of
                // being thrown.
                try {
                    if (agent.playerIdentifierTr.localPosition.y != -.3f) {
                        agent.playerIdentifierTr.localPosition = new Vector3(0, -.3f, 0);
                    }
                } catch {
                    Debug.LogError("ddsadsa " + agent);
                }
            }
        }
    }


    /// <summary>
    /// Applies the steering chosen by CombatEngage as a physics force. In multiplayer, the server
    /// or an agent out of client control only forces walking while combatMeleeOpponentNum is
    /// nonzero and applies no force; a client steers only during clientBattle and while alive.
    /// </summary>
    public void FixedUpdateCombat() {
        if (gc.multiplayerMode) {
            if (gc.serverPlayer || agent.clientOutOfControl) {
                if (agent.oma.combatMeleeOpponentNum != 0) {
                    agent.walking = true;
                    return;
                }
            }

            if (!gc.serverPlayer && !clientBattle && !agent.clientOutOfControl) {
                return;
            }

            if (!gc.serverPlayer && agent.dead) {
                return;
            }
        }

        // Steering applies only while standing (pathing 0), with an opponent and not charging
        // forward.
        if ((agent.inCombat && agent.objectMultPlayfield.clientHasControl == false) || clientBattle) {
            if (agent.pathing == 0 && agent.hasOpponent && agent.chargingForward == false) {

                Vector2 vel = Vector2.zero;
                bool forceWalk = false;

                // The velocity is built in local axes, advanceRetreat along ±x and strafe along
                // ±y; any of them, or an avoidance push, forces walking speed.
                switch (advanceRetreat) {
                    case 1:
                        vel += Vector2.right;
                        forceWalk = true;
                        break;
                    case 2:
                        vel -= Vector2.right;
                        forceWalk = true;
                        break;
                    case 0:
                        break;
                }

                switch (strafe) {
                    case 1:
                        vel += Vector2.up;
                        forceWalk = true;
                        break;
                    case 2:
                        vel -= Vector2.up;
                        forceWalk = true;
                        break;
                    case 0:
                        break;
                }

                // Only the highest-priority avoidance target is used: the agent turns toward it
                // and adds a push along local −x.
                if (hasAvoidDanger == true) {
                    agent.movement.RotateToObject(avoidDanger.go);
                    vel -= Vector2.right;
                    forceWalk = true;
                } else if (hasMoveAwayFromAgent == true) {
                    agent.movement.RotateToAgent(moveAwayFromAgent);
                    vel -= Vector2.right;
                    forceWalk = true;
                } else if (hasMoveAwayFromInCombatAgent == true) {
                    agent.movement.RotateToAgent(moveAwayFromInCombatAgent);
                    vel -= Vector2.right;
                    forceWalk = true;
                }



                // Without any steering the agent runs, except that mind-controlled agents keep
                // walking.
                if (forceWalk == true) {
                    //set speed to walk speed
                    if (agent.walking == false) {
                        agent.walking = true;
                    }
                } else {
                    //set speed to run speed
                    if (agent.walking == true && !agent.oma.mindControlled) {
                        agent.walking = false;
                    }
                }

                // Force is applied only while the melee component allows movement, and confusion
                // replaces the direction. Normalizing gives equal force for combined moves:
                // advance plus strafe (1, 1) becomes about (0.707, 0.707) times the current speed,
                // and a zero vector stays zero.
                if (agent.melee.canMove == true) {
                    if (agent.confused) {
                        vel = new Vector2(agent.pathfindingAI.confusedDir.x, agent.pathfindingAI.confusedDir.y);
                    }

                    agent.rb.AddRelativeForce(vel.normalized * agent.GetCurSpeed());
                }







                // After an avoidance push the agent turns back toward its opponent.
                if (hasAvoidDanger == true) {
                    agent.movement.RotateToAgent(agent.opponent);
                } else if (hasMoveAwayFromAgent == true) {
                    agent.movement.RotateToAgent(agent.opponent);
                } else if (hasMoveAwayFromInCombatAgent == true) {
                    agent.movement.RotateToAgent(agent.opponent);
                }
            }
        }
    }


}
