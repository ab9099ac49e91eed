/*
 * Decides what happens when a knocked-back, charging, enlarged or mind-controlled agent runs into
 * walls, breakable objects or holes. Contacts come from this trigger's enter and stay events, from
 * the sibling smaller detector, and from RaycastCollisions sweeping the path back to the knockback
 * origin, and all of them feed collided. collided compares the agent's speed with per-material
 * thresholds lowered by SetBreakModifier, then either destroys the tile or object, or stops the
 * agent and starts RevertWallDestroyDetector. The speed samples from the last two frames, the
 * revert floor and the list of objects already hit are shared between these calls, and
 * RevertAllVars returns that state to its starting values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallDestroyDetector : MonoBehaviour {

    public GameController gc;

    public Agent agent;

    public Rigidbody2D rb;

    /// <summary>
    /// Set when a wall or object stops the agent, or after the fifth broken wall; RevertAllVars
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool wallsStop;

    /// <summary>
    /// Counts walls broken at a speed above the break threshold; reaching 5 halts the agent.
    /// </summary>
    [HideInInspector]
    public int numWallsBroken;

    /// <summary>
    /// Subtracted from every speed threshold; SetBreakModifier sets it to 0, 2 or 8.
    /// </summary>
    [HideInInspector]
    public int breakSpeedModifier;

	/// <summary>
	/// RaycastCollisions overwrites this with the agent's knockback origin and uses it as the far
	/// end of the ray.
	/// </summary>
	public Vector3 previousPosition;

	public Vector3 previousPreviousPosition;

    /// <summary>
    /// Highest agent speed seen by a non-raycast wall contact in the current frame; -1 means there
    /// is no sample yet.
    /// </summary>
    public float previousMagnitude;

    /// <summary>
    /// The previousMagnitude of the last frame that had a wall contact, shifted back when a new
    /// frame's first contact arrives; -1 means none.
    /// </summary>
    public float previousPreviousMagnitude;

	/// <summary>
	/// Reused result buffer, so the sweep allocates nothing; at most 10 hits per sweep are
	/// examined.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;

	public CircleCollider2D circleCollider;

	/// <summary>
	/// Frame number of the latest non-raycast wall contact, used to tell a new frame from a repeat
	/// contact in the same frame.
	/// </summary>
	public int curFrameCount;

    /// <summary>
    /// Sibling detector collider, disabled at the end of each revert.
    /// </summary>
    public CircleCollider2D mySmallerDetectorCollider;

	/// <summary>
	/// Speed captured when a revert starts; while it is nonzero it acts as a floor for wall-contact
	/// speed and keeps another revert from starting.
	/// </summary>
	public float revertingMagnitude;

    public Vector2 agentPosColliding;

    public TileData wallColliding;

    public bool tilesDestroyed;

    public Collider2D wallCollider;

    /// <summary>
    /// Objects already damaged, so each object is hit at most once until RevertAllVars clears the
    /// list.
    /// </summary>
    public List<ObjectReal> destroyedObjects = new List<ObjectReal>();

    /// <summary>
    /// Layers the raycast sweep may hit.
    /// </summary>
    public LayerMask myLayerMask;

    /// <summary>
    /// Resets the detector state, including the -1 no-sample markers and the list of hit objects.
    /// </summary>
    public void RevertAllVars() {
        this.wallsStop = false;
        this.numWallsBroken = 0;
        this.breakSpeedModifier = 0;
		this.previousPosition = Vector3.zero;
		this.previousPreviousPosition = Vector3.zero;
        this.previousMagnitude = -1f;
		this.previousPreviousMagnitude = -1f;
		this.curFrameCount = 0;
        this.destroyedObjects.Clear();
		this.revertingMagnitude = 0f;
        this.agentPosColliding = Vector2.zero;
        this.wallColliding = null;
        this.tilesDestroyed = false;
        this.wallCollider = null;
    }

	/// <summary>
	/// Looks up the owning Agent on the parent and the sibling child named WallDestroyDetector2;
	/// the Find call returns null if that child is absent, and GetComponent on it then throws.
	/// </summary>
	private void Awake() {
        this.gc = GameController.gameController;
		this.agent = gameObject.transform.parent.GetComponent<Agent>();
		this.rb = gameObject.GetComponent<Rigidbody2D>();
		this.hitsAlloc = new RaycastHit2D[10];
		this.circleCollider = gameObject.GetComponent<CircleCollider2D>();
        this.previousMagnitude = -1f;
        this.previousPreviousMagnitude = -1f;
        this.mySmallerDetectorCollider = this.gameObject.transform.parent.transform.Find("WallDestroyDetector2").GetComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Sweeps the straight path from the agent back to where its knockback began, so walls and
    /// objects passed between physics steps are still handled, as raycast contacts.
    /// </summary>
    public void RaycastCollisions() {
		previousPosition = agent.knockBackFrom;
		// The direction points toward the knockback origin, and the ray length equals the distance
		// to it.
		Vector2 normalized = previousPosition - agent.tr.position;
		int num = Physics2D.RaycastNonAlloc(agent.tr.position, normalized.normalized, hitsAlloc, Vector2.Distance(previousPosition, agent.tr.position), (int) this.myLayerMask);
        for (int i = 0; i < num; i++) {
            RaycastHit2D raycastHit2D = this.hitsAlloc[i];
            // Only walls and objects are passed on; any other hit in the buffer is ignored.
            if (!raycastHit2D.collider.CompareTag("Wall") && !raycastHit2D.collider.CompareTag("ObjectReal")) {
                continue;
            }
            this.collided(raycastHit2D.collider, true, false);
        }
    }

	private void OnTriggerEnter2D(Collider2D other) {
		this.collided(other, false, false);
	}

	void OnTriggerStay2D(Collider2D other) {
        // While the agent's sprite is scaled to 3, only walls are reprocessed on stay; objects
        // then react only on enter.
        if (agent.agentSpriteTransform.localScale.x != 3f || other.CompareTag("Wall")) {
			this.collided (other, false, false);
		}
	}

    /// <summary>
    /// Lowers every break threshold when a player agent knocked this one with an agent at a speed
    /// above 9. The "2" trait is checked first and returns, so it gives 8 even when both traits are
    /// present. With it, normal walls break above 14; with the other trait alone, above 20.
    /// </summary>
    public void SetBreakModifier(float magnitude) {
		this.breakSpeedModifier = 0;
		if (magnitude > 9f && agent.knockedByObject != null && agent.lastHitByAgent != null && agent.knockedByObject.isAgent && agent.lastHitByAgent.isPlayer > 0) {
            if (agent.lastHitByAgent.statusEffects.hasTrait("MoreKnockingThroughWalls2")) {
                this.breakSpeedModifier = 8;
                return;
            }
            if (agent.lastHitByAgent.statusEffects.hasTrait("MoreKnockingThroughWalls")) {
                this.breakSpeedModifier = 2;
            }
        }
    }

    /// <summary>
    /// Handles one contact. isRaycast marks hits from the sweep, and isSmallerDetector marks those
    /// forwarded by WallDestroyDetector2. A plain trigger contact of this detector can only record
    /// speed or stop the agent, because breaking needs a raycast or smaller-detector contact, or an
    /// enlarged, charging or mind-controlled agent.
    /// </summary>
    public void collided(Collider2D other, bool isRaycast, bool isSmallerDetector) {
        // Taken together, the two checks ignore every player agent other than the local one, on
        // server and client alike.
        if (this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer) {
            return;
        }
        if (!this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer) {
            return;
        }
        if (!this.gc.loadComplete || this.agent.ghost) {
            return;
        }
        // An extra collider stands in for its parent, so the parent's collider is used instead;
        // the contact is dropped if the parent has none.
        if (other.CompareTag("ExtraCollider")) {
            other = other.gameObject.transform.parent.GetComponent<Collider2D>();
            if (other == null) {
                return;
            }
        }
        bool flag = false;
        // flag is set when the agent is mind-controlled by an agent with the walk-through-walls
        // trait, or by an Alien using its super special ability. Such agents break non-steel,
        // non-border walls regardless of speed.
        if (this.agent.oma.mindControlled && this.agent.mindControlAgent != null && (this.agent.mindControlAgent.statusEffects.hasTrait("MindControlledWalkThroughWalls") || this.agent.mindControlAgent.oma.superSpecialAbility && this.agent.mindControlAgent.agentName == "Alien")) {
            flag = true;
        }
        if (other.CompareTag("Wall")) {
            float num = this.agent.rb.velocity.magnitude;
            // Raycast contacts use recorded speeds, since the agent may have slowed by sweep time.
            // The older sample replaces the current speed, then the newer one wins if it is
            // higher; for example, samples of 15 then 8 give 15.
            if (isRaycast && this.previousPreviousMagnitude != -1f) {
                num = this.previousPreviousMagnitude;
            }
            if (isRaycast && this.previousMagnitude != -1f && this.previousMagnitude > num) {
                num = this.previousMagnitude;
            }
            else if (!isRaycast) {
                if (Time.frameCount == this.curFrameCount) {
                    if (num > this.previousMagnitude) {
                        this.previousMagnitude = num;
                    }
                }
                else {
                    this.curFrameCount = Time.frameCount;
                    this.previousPreviousMagnitude = this.previousMagnitude;
                    this.previousMagnitude = num;
                }
            }
            // During a revert, the speed never drops below the captured revertingMagnitude.
            if (this.revertingMagnitude > num) {
                num = this.revertingMagnitude;
            }
            this.SetBreakModifier(num);
            // On a client, non-player agents stop here unless recentlyKnockedBack exceeds 1.6 or
            // flag is set; the speed sampling above has already run.
            if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && this.agent.recentlyKnockedBack <= 1.6f && !flag) {
                return;
            }
            // In testingNewWallDestroy mode, off layer 10 and without the special states, the
            // stored wall-destroy velocity replaces the measured speed.
            if (this.agent.go.layer != 10 && this.agent.testingNewWallDestroy && this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !flag) {
                num = this.agent.curWallDestroyVelocity.magnitude;
            }
            // The code continues only if the speed beats 17 minus the modifier, or the agent is
            // enlarged, charging or flagged; otherwise nothing happens.
            if ((num > 17 - this.breakSpeedModifier || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward) || flag) {
                Vector3 position = other.transform.position;
                TileData tileData = this.gc.tileInfo.GetTileData(position);
                // By speed, Normal walls break above 22 and Wood or Glass above 17, minus the
                // modifier. This holds only if, in each of the four diagonal quadrants, at least
                // one of the three neighbouring tiles has no wall, so a wall completing a 2x2
                // block holds. It also does not apply to a player knocked by a player, while
                // testing in arena fights, or in the Tutorial. For example, speed 20 with modifier
                // 2 breaks Wood but not Normal.
                if (((tileData.wallMaterial == wallMaterialType.Normal && num > 22 - this.breakSpeedModifier || tileData.wallMaterial == wallMaterialType.Wood && num > 17 - this.breakSpeedModifier || tileData.wallMaterial == wallMaterialType.Glass && num > 17 - this.breakSpeedModifier) && ((!this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY + 1) || !this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY + 1)) && ((!this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY - 1) || !this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY - 1)) && ((!this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY + 1) || !this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY + 1)) && ((!this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY - 1) || !this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY - 1)) && ((this.agent.isPlayer <= 0 || this.agent.justHitByAgent.isPlayer <= 0) && (!this.agent.testingNewWallDestroy || !this.agent.arenaFighting) && gc.levelType != "Tutorial")))))) || (this.agent.agentSpriteTransform.localScale.x == 3f && tileData.wallMaterial != wallMaterialType.Steel || this.agent.chargingForward && ((tileData.wallMaterial != wallMaterialType.Steel || this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("ChargeMorePowerful")) && tileData.wallMaterial != wallMaterialType.Border) || flag && tileData.wallMaterial != wallMaterialType.Steel && tileData.wallMaterial != wallMaterialType.Border)) {
                    // Actual destruction needs a raycast or smaller-detector contact, or a special
                    // state; otherwise this contact does nothing further.
                    if (isRaycast || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || flag || isSmallerDetector) {
                        GameObject gameObject = other.gameObject;
                        if (this.agent.chargingForward) {
                            // Door.freerAgent is set before the tile is destroyed: to the charger
                            // itself, or else to whoever last hit the knocked agent.
                            Door.freerAgent = this.agent;
                        }
                        else {
                            Door.freerAgent = this.agent.lastHitByAgent;
                        }
                        this.gc.tileInfo.DestroyWallTileAtPosition(position.x, position.y, Vector3.zero, true, this.agent.lastHitByAgent, false, true, false, this.agent, false);
                        // In testing mode, a trigger-driven break restores the stored velocity so
                        // the agent keeps moving.
                        if (this.agent.testingNewWallDestroy && this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !flag && !isRaycast) {
                            this.agent.rb.velocity = this.agent.curWallDestroyVelocity;
                        }
                        this.tilesDestroyed = true;
                        this.gc.audioHandler.Play(this.agent, "WallDestroy");
                        if (tileData.wallMaterial == wallMaterialType.Glass) {
                            this.gc.audioHandler.Play(this.agent, "WallDestroyGlass");
                        }
                        gameObject.layer = 1;
                        // Noise is spawned only by the server, by a client with control of the
                        // agent, or by the local player.
                        if (this.gc.serverPlayer || this.agent.objectMultPlayfield.clientHasControl || (!this.gc.serverPlayer && this.agent.isPlayer != 0 && this.agent.localPlayer)) {
                            if (!this.agent.statusEffects.hasTrait("HitObjectsNoNoise")) {
                                this.gc.spawnerMain.SpawnNoise(position, 1f, null, null, this.agent);
                            }
                        }
                        if (tileData.wallMaterial != wallMaterialType.Border) {
                            this.gc.stats.AddDestructionQuestPoints();
                        }
                        if (this.agent.isPlayer > 0) {
                            this.gc.stats.AddToStat(this.agent, "Destruction", 1);
                        }
                        // Breaks by a special state are owned as Normal with a lighter shake.
                        // Knockback breaks are owned as AgentBody with a stronger shake, and they
                        // credit a player who knocked this agent with an agent.
                        if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || flag) {
                            this.gc.OwnCheck(this.agent, gameObject, "Normal", 0);
                            this.gc.ScreenShake(0.25f, 80f, this.agent.tr.position, this.agent);
                        }
                        else {
                            this.gc.OwnCheck(this.agent, gameObject, "AgentBody", 1);
                            this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                            if (this.agent.knockedByObject != null && this.agent.knockedByObject.playfieldObjectType == "Agent" && this.agent.lastHitByAgent != null && this.agent.lastHitByAgent.isPlayer > 0) {
                                this.gc.stats.AddToStat(this.agent.lastHitByAgent, "Destruction", 1);
                            }
                        }
                        // Only breaks at a speed above 17 minus the modifier count. At exactly
                        // five, the agent is halted and an immediate revert starts.
                        if (num > 17 - this.breakSpeedModifier) {
                            this.numWallsBroken++;
                        }
                        if (this.numWallsBroken == 5) {
                            this.wallsStop = true;
                            this.agent.go.layer = 20;
                            this.DisableIfPossible();
							base.StartCoroutine(this.RevertWallDestroyDetector(true));
                            return;
                        }
                    }
                }
                else if (((this.agent.agentSpriteTransform.localScale.x != 3f && !flag) || (tileData.wallMaterial == wallMaterialType.Steel && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeMorePowerful")))) {
                    // The helper transform samples the tile 0.72 behind and 0.48 ahead in the
                    // agent's local frame, and is left at the ahead position.
                    this.agent.agentHelperTr.localPosition = new Vector3(-0.72f, 0f, 0f);
                    TileData tileData2 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
                    this.agent.agentHelperTr.localPosition = new Vector3(0.48f, 0f, 0f);
                    TileData tileData3 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
                    // The agent stops if the tile behind is not an unbreakable steel or border
                    // tile, or if the tile ahead is one.
                    if (((tileData2.wallMaterial != wallMaterialType.Steel || this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("ChargeMorePowerful")) && tileData2.wallMaterial != wallMaterialType.Border) || (tileData3.wallMaterial == wallMaterialType.Steel && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeMorePowerful")) || tileData3.wallMaterial == wallMaterialType.Border) {
                        // In testing mode, a smaller-detector contact on an agent already on layer
                        // 20 leaves wallsStop untouched.
                        if (!this.agent.testingNewWallDestroy || !isSmallerDetector || this.agent.go.layer != 20) {
                            this.wallsStop = true;
                            this.agent.go.layer = 20;
                        }
                        this.DisableIfPossible();
                        // A non-immediate revert waits two frames before clearing the contact
                        // state.
                        base.StartCoroutine(this.RevertWallDestroyDetector(false));
                        if (this.agent.chargingForward) {
                            this.agent.movement.StopChargingForward();
                            this.agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
                            if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeNoTrip")) {
                                // A blocked charge knocks the agent back with 30 times its speed,
                                // for example 600 at speed 20, and trips it, unless it has the
                                // super ability or ChargeNoTrip.
                                this.agent.movement.KnockBackCharge(this.agent.agentHelperTr.gameObject, num * 30f, null);
                                this.agent.Trip(null);
                            }
                            this.gc.audioHandler.Play(this.agent, "ChargeIntoSolidWall");
                            this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, null, null, this.agent);
                            this.gc.ScreenShake(0.25f, 120f, this.agent.tr.position, this.agent);
                        }
                    }
                }
            }
        }
        else if (other.CompareTag("ObjectReal") || other.CompareTag("ObjectRealSprite")) {
			// Objects use only the current speed. ObjectRealSprite colliders lead to their
			// ObjectReal, through the grandparent for ExtraSprite children, and count only if
			// chargeSpecialDestroy is set.
			float num2 = this.agent.rb.velocity.magnitude;
            this.SetBreakModifier(num2);
			ObjectReal objectReal = other.GetComponent<ObjectReal>();
			if (other.CompareTag("ObjectRealSprite")) {
				if (other.name.Contains("ExtraSprite")) {
					objectReal = other.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else {
					objectReal = other.GetComponent<ObjectSprite>().objectReal;
				}
                if (!objectReal.chargeSpecialDestroy) {
					return;
				}
			}
			// flag2 records whether the object can be broken. Doors are judged only by being Hard.
			// Other objects cannot be broken if cantBeDestroyed is set, or if their damage
			// threshold is above 30 and does not accumulate, windows excepted.
			bool flag2 = true;
			if (objectReal.objectName == "Door") {
				if (((Door)objectReal).doorType == "Hard") {
					flag2 = false;
				}
			}
            else if (objectReal.cantBeDestroyed) {
                flag2 = false;
            }
            else if (objectReal.damageThreshold > 30 && !objectReal.damageAccumulates && objectReal.objectName != "Window") {
                flag2 = false;
            }
            // An object on the floor is always breakable unless the agent is on layer 20, and
            // ObjectCollide runs at once, before any speed check.
            if (objectReal.OnFloor && !this.agent.go.layer.Equals(20)) {
                flag2 = true;
                objectReal.ObjectCollide(this.agent, true);
            }
            if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && this.agent.recentlyKnockedBack <= 1.6f && !flag) {
                return;
            }
            if (this.agent.go.layer != 10 && this.agent.testingNewWallDestroy && this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !flag) {
                num2 = this.agent.curWallDestroyVelocity.magnitude;
            }
            if (((num2 > 17 - this.breakSpeedModifier || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward) || flag) && flag2) {
                // The contact rule is the same as for walls, plus the list guard, so the trigger,
                // the smaller detector and the sweep cannot damage one object twice.
                if ((isRaycast || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || flag || isSmallerDetector) && !this.destroyedObjects.Contains(objectReal)) {
                    this.destroyedObjects.Add(objectReal);
                    if (objectReal.damageOnTouch) {
                        this.agent.Damage(objectReal);
                    }
					// Damage is credited to the agent when it is in a special state, otherwise to
					// whoever last hit it, otherwise to the agent itself.
					if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || flag) {
						objectReal.Damage(this.agent);
                    }
					else if (this.agent.lastHitByAgent != null) {
                        objectReal.Damage(this.agent.lastHitByAgent);
                    }
                    else {
                        objectReal.Damage(this.agent);
                    }
                    // A mind-controlled agent on a client asks the server, through the local
                    // player, to destroy the object it broke.
                    if (this.agent.oma.mindControlled && (objectReal.destroyed || objectReal.destroying) && this.gc.multiplayerMode && !this.gc.serverPlayer) {
                        gc.playerAgent.objectMult.CallCmdDestroyObjectSimple(objectReal.tr.position, false);
                    }
                    if (objectReal.destroying || objectReal.justDamaged) {
                        if (!objectReal.noDestroyEffects) {
                            if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || flag) {
                                this.gc.ScreenShake(0.25f, 80f, this.agent.tr.position, this.agent);
                            }
                            else {
                                this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                            }
                        }
                        if (this.agent.testingNewWallDestroy && this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !flag && !isRaycast) {
                            this.agent.rb.velocity = this.agent.curWallDestroyVelocity;
                        }
                    }
					if (gc.serverPlayer && !objectReal.noDamageNoise && !this.agent.statusEffects.hasTrait("HitObjectsNoNoise")) {
						gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), (float)objectReal.noiseHitVol, null, null, this.agent);
                    }
                    // Ownership is judged on the agent's current speed, not on num2.
                    if (this.agent.rigidBody2D.velocity.magnitude > 17 - this.breakSpeedModifier) {
						this.gc.OwnCheck(this.agent, other.gameObject, "AgentBody", 1);
                        return;
                    }
                    this.gc.OwnCheck(this.agent, other.gameObject, "Normal", 0);
                    return;
                }
            }
            else if (this.agent.agentSpriteTransform.localScale.x != 3f && !flag && !flag2) {
                this.agent.agentHelperTr.localPosition = new Vector3(-0.72f, 0f, 0f);
                TileData tileData = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
                this.agent.agentHelperTr.localPosition = new Vector3(0.48f, 0f, 0f);
                TileData tileData2 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
                if (!this.agent.testingNewWallDestroy || !isSmallerDetector || this.agent.go.layer != 20) {
                    this.wallsStop = true;
                    this.agent.go.layer = 20;
                }
                this.DisableIfPossible();
                base.StartCoroutine(this.RevertWallDestroyDetector(false));
                if (this.agent.chargingForward) {
                    this.agent.movement.StopChargingForward();
                    this.agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
                    if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeNoTrip")) {
                        this.agent.movement.KnockBackCharge(this.agent.agentHelperTr.gameObject, num2 * 30f, null);
                        this.agent.Trip(null);
                    }
                    this.gc.audioHandler.Play(this.agent, "ChargeIntoSolidWall");
                    this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, null, null, this.agent);
                    this.gc.ScreenShake(0.25f, 120f, this.agent.tr.position, this.agent);
                }
            }
        }
        else if (other.CompareTag("Hole")) {
            // Charging into a hole that is not a conveyor belt ends the charge and reverts
            // immediately.
            if (!this.gc.tileInfo.GetTileData(other.transform.position).conveyorBelt && this.agent.chargingForward) {
                this.agent.go.layer = 20;
                this.DisableIfPossible();
                base.StartCoroutine(this.RevertWallDestroyDetector(true));
                this.agent.movement.StopChargingForward();
            }
        }
    }

    /// <summary>
    /// Re-arms the detector. The trigger collider is enabled only when the agent is not
    /// mind-controlled, and the agent gets continuous collision detection so fast movement is less
    /// likely to skip walls.
    /// </summary>
    public void EnableIfPossible() {
        if (!this.agent.oma.mindControlled) {
            this.circleCollider.enabled = true;
        }
        this.rb.simulated = true;
        this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
    }

    public void DisableIfPossible() {
    }

    /// <summary>
    /// Runs once per stop: while revertingMagnitude is nonzero, a second call does nothing. It
    /// captures the highest of the two speed samples and the current speed as the floor. It then
    /// clears the contact state and, for an agent that is neither charging nor scaled above 1,
    /// turns this detector off.
    /// </summary>
    public IEnumerator RevertWallDestroyDetector(bool isImmediate) {
        if (this.revertingMagnitude == 0f) {
            if (this.previousPreviousMagnitude > this.previousMagnitude) {
                this.revertingMagnitude = this.previousPreviousMagnitude;
            }
            else {
                this.revertingMagnitude = this.previousMagnitude;
            }
            if (this.agent.rb.velocity.magnitude > this.revertingMagnitude) {
                this.revertingMagnitude = this.agent.rb.velocity.magnitude;
            }
            // A non-immediate revert keeps the floor for two frames before clearing. An immediate
            // one clears first and waits two frames before resetting the samples.
            if (!isImmediate) {
                yield return null;
                yield return null;
            }
            this.revertingMagnitude = 0f;
            this.agentPosColliding = Vector2.zero;
            this.wallColliding = null;
            this.tilesDestroyed = false;
            this.wallCollider = null;
            // The collider is disabled either way. The body sleeps and collision detection is
            // relaxed only when the agent is not mind-controlled, and Discrete is skipped for
            // bouncy or arena-fighting agents.
            if (!this.agent.chargingForward && this.agent.agentSpriteTransform.localScale.x <= 1f) {
                this.circleCollider.enabled = false;
                if (!this.agent.oma.mindControlled) {
                    this.rb.simulated = false;
                    this.rb.Sleep();
                    if (!this.agent.bouncy && !this.agent.arenaFighting) {
                        this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
                    }
                }
            }
            if (isImmediate) {
                yield return null;
                yield return null;
            }
            // The samples return to -1 and the smaller detector is switched off.
            this.previousMagnitude = -1f;
            this.previousPreviousMagnitude = -1f;
            this.mySmallerDetectorCollider.enabled = false;
        }
        yield break;
    }
}
