/*
 * Moves, turns, knocks back and checks sight lines for one object that has a Rigidbody2D, and for
 * its Agent when that component is present. Awake caches the rigidbody, transform, collider,
 * PlayfieldObject and Agent. Most methods read or write rb and tr directly, and many read agent
 * fields, so they need an Agent on the same object. Most knockback entry points scale the strength
 * through FindKnockBackStrength, push an impulse, then call BouncyPhysics; the KnockBackAfter and
 * StunLockAfter coroutines later restore physics and stun state through SetPhysics. Every raycast
 * check shares the hitsAlloc buffer and the myCollider field, so each check overwrites what the
 * last one left there. PlayerMovement turns input into force and rotation and passes it to
 * mind-controlled agents through MindControlWalk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using UnityEngine.AI;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// Set from GameController.gameController in Awake. Read throughout for multiplayer flags,
    /// agent and object lists, challenges and player input arrays.
    /// </summary>
    private GameController gc;
    private Vector2 target;
    private Vector3 target2;
    /// <summary>
    /// Written by LateUpdateMovement. KnockBackItem reads another object's copy of this field to
    /// derive a push from how far that object moved since its last recorded position.
    /// </summary>
    private Vector2 prevPosition;
    /// <summary>
    /// Put back on the circle collider by KnockBackAfter when a knockback ends, unless roller
    /// skates, Slow or being under water keep a different material in place.
    /// </summary>
    public PhysicsMaterial2D normalPhysics;
    /// <summary>
    /// Put on the circle collider by BouncyPhysics while an agent is knocked back, under the same
    /// roller skate, Slow and under-water exceptions.
    /// </summary>
    public PhysicsMaterial2D bouncyPhysics;
    public PhysicsMaterial2D bouncyLightPhysics;

    private GameObject objectTarget;
    private PlayfieldObject playfieldObject;
    private Agent agent;
    /// <summary>
    /// Static, so one list is shared by every Movement. Spill keeps the last five integer angles it
    /// used here, and each new spill picks an angle that is not in the list.
    /// </summary>
    public static List<int> recentlySpilledAngles = new List<int>();

    private PathfindingAI pathfindingAI;

    private Rigidbody2D rb;
    private Transform tr;
    private CircleCollider2D myCircleCollider;
    /// <summary>
    /// Raycast mask for FindAimTarget, HasLOSPosition, HasShotLine, and HasLOSObject when
    /// includeItemsCanPass is false.
    /// </summary>
    public LayerMask myLayerMask;
    /// <summary>
    /// Used by HasLOSObject when includeItemsCanPass is true, and by the HasLOSCombat linecast.
    /// </summary>
    public LayerMask myLayerMaskItemsCanPass;
    /// <summary>
    /// Mask for the linecast checks (HasLOSObject360, HasLOSAgent360, HasLOSObjectNormal,
    /// HasLOSAgent, HasLOSObjectBehind and the HasLOSPosition360 variants). Any hit on this mask
    /// counts as blocked.
    /// </summary>
    public LayerMask myLayerMaskEfficient;
    public LayerMask myLayerMaskShotLine;
    public LayerMask myLayerMaskAimTarget;
    /// <summary>
    /// Raycast mask for HasLOSObjectInteract.
    /// </summary>
    public LayerMask myLayerMaskAllObjects;
    /// <summary>
    /// Used by HasLOSItemInteract and by the two IncludingObjects linecasts, where any hit counts
    /// as blocked.
    /// </summary>
    public LayerMask myLayerMaskAllObjectsAndDoors;
    /// <summary>
    /// Raycast mask for HasShotLineGlassWall.
    /// </summary>
    public LayerMask myLayerMaskGlassWall;
    /// <summary>
    /// One buffer of 15 entries is shared by every RaycastNonAlloc call here. A ray that crosses
    /// more colliders reports only 15 of them, and each check overwrites the previous results.
    /// </summary>
    private RaycastHit2D[] hitsAlloc;

    /// <summary>
    /// Scratch field for the collider under test inside the raycast loops. Each sight-line check
    /// overwrites it.
    /// </summary>
    private Collider2D myCollider;
    /// <summary>
    /// Tag strings compared against hit colliders. Wall, ObjectReal and AgentSprite drive the
    /// blocker rules; DangerDetector and Fire are only checked by HasShotLine.
    /// </summary>
    private string tagWall = "Wall";
    private string tagObjectReal = "ObjectReal";
    private string tagAgentSprite = "AgentSprite";
    private string tagDangerDetector = "DangerDetector";
    private string tagFire = "Fire";

    /// <summary>
    /// True only when an Agent component sits on the same GameObject. Knockback methods use it to
    /// decide whether to touch agent fields.
    /// </summary>
    public bool isAgent;

    /// <summary>
    /// Set by KnockBackBump and cleared 0.2 s later by KnockBackBumpWait. While it and
    /// continueBumping are both true, KnockBackBumpWait2 keeps re-applying the bump impulse.
    /// </summary>
    public bool knockBackBumpedRecently;
    /// <summary>
    /// Reset to false at the end of each KnockBackBump and set by ContinueBumping. The repeated
    /// bump impulse lasts only as long as something keeps this true.
    /// </summary>
    public bool continueBumping;
    /// <summary>
    /// Handle that lets a new bump stop the previous repeat loop before starting its own.
    /// </summary>
    public Coroutine knockBackBumpWait2Coroutine;
    /// <summary>
    /// Handle to the running KnockBackAfter. Each new knockback stops it and starts a new one, so
    /// only the latest strength decides when physics is restored.
    /// </summary>
    public Coroutine knockBackAfterCoroutine;
    public Coroutine stunLockCoroutine;
    /// <summary>
    /// Name last passed to SetPhysics. It is stored even when that name changes neither mass nor
    /// drag.
    /// </summary>
    public string curPhysicsType;
    /// <summary>
    /// Set for local players by StopChargingForward. StartChargingForward cancels it so that an old
    /// failsafe cannot unlock buttons during a new charge.
    /// </summary>
    public Coroutine stopChargingFailSafeCoroutine;

    /// <summary>
    /// Counts down one per DizzyMovement call. At zero or below, the dizzy direction is picked
    /// again and the countdown restarts.
    /// </summary>
    public float dizzyCountdown;
    public float EWDizzyDir;
    public float NSDizzyDir;
    /// <summary>
    /// Seconds a charge has spent nearly stationary. Above 2 s, PlayerMovement ends the charge. It
    /// is reset only by StartChargingForward.
    /// </summary>
    public float chargingForwardInPlaceTime;
    /// <summary>
    /// Agent position at the previous PlayerMovement step during a charge, used to tell whether the
    /// charge is stuck.
    /// </summary>
    public Vector3 prevChargePos;

    /// <summary>
    /// Rotation that MindControlWalk last copied onto this agent from its controller. It is reused
    /// while the controller is jumping, so the controlled agent keeps facing that way.
    /// </summary>
    public float mostRecentTargetRot;

    /// <summary>
    /// Snapshot of agent.walking taken before PlayerMovement clears it. A jump during a stomp still
    /// moves the agent if it was walking beforehand.
    /// </summary>
    public bool wasWalking;

    /// <summary>
    /// Caches components once. Later calls read rb, tr, myCircleCollider, playfieldObject and agent
    /// without looking them up again.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        rb = GetComponent<Rigidbody2D>();
        tr = transform;
        myCircleCollider = GetComponent<CircleCollider2D>();
        hitsAlloc = new RaycastHit2D[15];
        playfieldObject = GetComponent<PlayfieldObject>();
        agent = GetComponent<Agent>();

        // Objects without an Agent (items, for example) keep isAgent false. The knockback paths
        // then skip their agent-only steps.
        if (agent != null)
        {
            isAgent = true;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Returns the object to its base state: base mass and drag, and all knockback, dizzy, charge
    /// and walking fields cleared. Coroutine handles are set to null without calling StopCoroutine
    /// on them.
    /// </summary>
    public void RevertAllVars()
    {
        // ReallyNormal sets 0.5 mass and 10 drag for agents, or 1 and 5 for items, and ignores
        // every trait.
        SetPhysics("ReallyNormal");

        knockBackBumpedRecently = false;
        continueBumping = false;
        knockBackBumpWait2Coroutine = null;
        knockBackAfterCoroutine = null;
        stunLockCoroutine = null;
        stopChargingFailSafeCoroutine = null;
        dizzyCountdown = 0;
        EWDizzyDir = 0;
        NSDizzyDir = 0;
        chargingForwardInPlaceTime = 0;
        prevChargePos = Vector3.zero;
        mostRecentTargetRot = 0.0f;
        wasWalking = false;
    }

    /// <summary>
    /// Turns so local up faces the mouse (RotateToMouse subtracts 90), then moves along local up by
    /// speed times the frame time.
    /// </summary>
    public void MoveNormal(int speed, tk2dCamera myCamera)
    {
        RotateToMouse(myCamera);
        MoveForwardAtSpeed(speed);
    }
    /// <summary>
    /// Assigning a Vector2 to tr.position sets z to 0 and bypasses physics.
    /// </summary>
    public void SetPositionTransform(int x, int y)
    {
        Vector2 newPos = new Vector2(x, y);
        tr.position = newPos;
    }
    /// <summary>
    /// Moves through the rigidbody, so the position is applied during the physics step rather than
    /// at once.
    /// </summary>
    public void SetPositionRigidBody(int x, int y)
    {
        Vector2 newPos = new Vector2(x, y);
        rb.MovePosition(newPos);
    }
    /// <summary>
    /// Copies only x and y from the other object and keeps this object's own z.
    /// </summary>
    public void SetPositionToObject(GameObject otherObject)
    {
        tr.position = new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, tr.position.z);
    }
    /// <summary>
    /// Puts the object under the cursor, then forces z to -1. Any exception from the conversion is
    /// swallowed, and the object stays wherever the last completed step left it.
    /// </summary>
    public void SetPositionToMouse(tk2dCamera myCamera)
    {
        try
        {
            tr.position = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
            Vector3 newPos = new Vector3(tr.position.x, tr.position.y, -1.0f);
            tr.position = newPos;
        }
        catch
        {

        }
    }
    /// <summary>
    /// Vector2.Distance ignores z, so objects on different depth planes are measured flat.
    /// </summary>
    public float GetDistance(GameObject object1, GameObject object2)
    {
        float myDist = Vector2.Distance(object1.transform.position, object2.transform.position);
        return myDist;
    }
    public float GetDistanceMouse(GameObject object1, tk2dCamera myCamera)
    {
        float myDist = Vector2.Distance(object1.transform.position, myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition));
        return myDist;
    }
    /// <summary>
    /// Rotates Vector3.up by the transform's z angle to get local up, then moves that far in one
    /// physics step. No frame time is applied. At z = 90 the direction is (-1, 0), so
    /// MoveForwardRBExact(2) moves 2 units toward -x.
    /// </summary>
    public void MoveForwardRBExact(float distance)
    {
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized * distance;
        rb.MovePosition(rb.position + newVect2);
    }
    /// <summary>
    /// Same as MoveForwardRBExact but along local right. At z = 0 it moves toward +x.
    /// </summary>
    public void MoveForwardRBExactOffset(float distance)
    {
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
        Vector2 newVect2 = newVect.normalized * distance;
        rb.MovePosition(rb.position + newVect2);
    }
    /// <summary>
    /// Moves the transform along local up at once, with no physics. Spill relies on this to step an
    /// item 0.16 units before pushing it.
    /// </summary>
    public void MoveForwardTransform(float distance)
    {
        tr.Translate(Vector2.up * distance, Space.Self);
    }
    /// <summary>
    /// Moves along local up at speed units per second. With speed 5 and a 0.02 s frame, one call
    /// moves 0.1 units.
    /// </summary>
    public void MoveForwardAtSpeed(int speed)
    {
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized * speed;
        rb.MovePosition(rb.position + newVect2 * Time.deltaTime);
    }

    /// <summary>
    /// The GameObject and PlayfieldObject overloads forward to the Transform versions. The
    /// PlayfieldObject ones return quietly on null; the GameObject ones do not check.
    /// </summary>
    public void RotateToObject(GameObject otherObject)
    {
        RotateToObject(otherObject.transform);
    }

    public void RotateToObjectTr(GameObject otherObject)
    {
        RotateToObjectTr(otherObject.transform);
    }

    public void RotateToObject(PlayfieldObject otherObject)
    {
        if (otherObject == null)
        {
            return;
        }
        RotateToObject(otherObject.tr);
    }

    public void RotateToObjectTr(PlayfieldObject otherObject)
    {
        if (otherObject == null)
        {
            return;
        }
        RotateToObjectTr(otherObject.tr);
    }

    /// <summary>
    /// Sets rb.rotation so local right (angle 0 = +x) points at the target. A target 1 unit
    /// straight above gives Atan2(1, 0) = 90. If both positions match, Atan2(0, 0) gives 0, so the
    /// object faces +x.
    /// </summary>
    public void RotateToObject(Transform otherObjectTr)
    {
        Vector3 vectorToTarget = otherObjectTr.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
    }

    /// <summary>
    /// Same angle as RotateToObject, but written straight to the transform instead of the
    /// rigidbody.
    /// </summary>
    public void RotateToObjectTr(Transform otherObjectTr)
    {
        Vector3 vectorToTarget = otherObjectTr.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle);
    }

    /// <summary>
    /// Subtracts 90 so local up, not local right, faces the target. A target straight above gives
    /// 90 - 90 = 0.
    /// </summary>
    public void RotateToObjectOffset(GameObject otherObject)   //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = otherObject.transform.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle - 90;
    }

    public void RotateToObjectOffsetTr(GameObject otherObject)   //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = otherObject.transform.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle - 90);
    }

    /// <summary>
    /// Uses both agents' curPosLateUpdate instead of transforms, so this object must have an Agent.
    /// </summary>
    public void RotateToAgent(Agent otherAgent)   
    {
        Vector3 vectorToTarget = otherAgent.curPosLateUpdate - agent.curPosLateUpdate;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
    }

    public void RotateToAgentTr(Agent otherAgent) 
    {
        Vector3 vectorToTarget = otherAgent.curPosLateUpdate - agent.curPosLateUpdate;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle);
    }

    /// <summary>
    /// angle - 270 is the same heading as angle + 90, which points local up away from the object. A
    /// target straight above gives -180, so local up faces down.
    /// </summary>
    public void RotateAwayObjectOffset(GameObject otherObject)  //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = otherObject.transform.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle - 270;
    }
    public void RotateAwayObjectOffsetTr(GameObject otherObject)  //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = otherObject.transform.position - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle - 270);
    }
    /// <summary>
    /// Point-target versions of the same four cases: face with local right or local up, through the
    /// rigidbody or the transform.
    /// </summary>
    public void RotateToPosition(Vector3 pos)
    {
        Vector3 vectorToTarget = pos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
    }
    public void RotateToPositionTr(Vector3 pos)
    {
        Vector3 vectorToTarget = pos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle);
    }
    public void RotateToPositionOffset(Vector3 pos)    //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = pos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle - 90;
    }
    public void RotateToPositionOffsetTr(Vector3 pos)    //default rotation = 90 ~ setting to that position
    {
        Vector3 vectorToTarget = pos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle - 90);
    }
    /// <summary>
    /// Unlike the other Offset names, here the plain version subtracts 90 (local up faces the
    /// mouse). RotateToMouseOffset and RotateToMouseTrOffset below point local right at the mouse.
    /// </summary>
    public void RotateToMouse(tk2dCamera myCamera)   //default rotation = 90 ~ setting to that position
    {
        Vector3 mousePos = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 vectorToTarget = mousePos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle - 90;
    }
    public void RotateToMouseTr(tk2dCamera myCamera)   //default rotation = 90 ~ setting to that position
    {
        Vector3 mousePos = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 vectorToTarget = mousePos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle - 90);
    }
    public void RotateToMouseOffset(tk2dCamera myCamera)
    {
        Vector3 mousePos = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 vectorToTarget = mousePos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
    }
    public void RotateToMouseTrOffset(tk2dCamera myCamera)
    {
        Vector3 mousePos = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 vectorToTarget = mousePos - tr.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0, 0, angle);
    }
    /// <summary>
    /// MoveRotation turns the body during the next physics step. RotateToAngleTransform sets the
    /// transform at once.
    /// </summary>
    public void RotateToAngle(float angle)
    {
        rb.MoveRotation(angle);
    }
    public void RotateToAngleTransform(float angle)
    {
        tr.rotation = Quaternion.Euler(0, 0, angle);
    }
    /// <summary>
    /// Aims this transform (local up) at a target. For agents it leads the shot by solving when a
    /// bullet of bullet.speed meets the moving target. Shooter at the origin, target at (10, 0)
    /// moving (0, 5), bullet speed 13: a = 25 - 169 = -144, b = 0, c = 100, discriminant 57600,
    /// roots -0.833 and 0.833, so t = 0.833 and the aim point is (10, 4.17), which is 10.83 away,
    /// equal to 13 × 0.833.
    /// </summary>
    public void AutoAim(Agent myAgent, PlayfieldObject target, Bullet bullet)
    {
        Vector2 myTargetPos;

        if (target.CompareTag("Agent"))
        {
            float targetXVel = target.rb.velocity.x;
            float targetYVel = target.rb.velocity.y;
            float bulletSpeed = bullet.speed;
            // Each squared term falls back to 0 if it is NaN, so a NaN velocity or speed cannot
            // spread into the rest of the quadratic.
            float first = targetXVel * targetXVel;
            if (float.IsNaN(first))
            {
                first = 0;
            }
            float second = targetYVel * targetYVel;
            if (float.IsNaN(second))
            {
                second = 0;
            }
            float fourth = bulletSpeed * bulletSpeed;
            if (float.IsNaN(fourth))
            {
                fourth = 0;
            }
            // a = |V|² - s², the t² coefficient of |P + V t|² = (s t)², where P is the target
            // position relative to myAgent.
            float a = first + second - fourth;

            // third = 2 (V · P), the linear coefficient. seventh, just below, is |P|², the
            // constant term.
            float third = 2 * ((targetXVel * (target.tr.position.x - myAgent.tr.position.x)) + targetYVel * (target.tr.position.y - myAgent.tr.position.y));

            float fifth = (target.tr.position.x - myAgent.tr.position.x) * (target.tr.position.x - myAgent.tr.position.x);
            if (float.IsNaN(fifth))
            {
                fifth = 0;
            }
            float sixth = (target.tr.position.y - myAgent.tr.position.y) * (target.tr.position.y - myAgent.tr.position.y);
            if (float.IsNaN(sixth))
            {
                sixth = 0;
            }
            float seventh = fifth + sixth;

            float eighth = third * third;
            if (float.IsNaN(eighth))
            {
                eighth = 0;
            }
            // Discriminant. When it is negative the bullet can never catch the target, and the
            // rotation is left unchanged.
            float ninth = eighth - 4 * a * seventh;
            if (ninth >= 0)
            {
                float tenth = Mathf.Sqrt(ninth);
                if (float.IsNaN(tenth))
                {
                    tenth = 0;
                }
                float root1 = (-third + tenth) / (2 * a);
                float root2 = (-third - tenth) / (2 * a);

                // Takes the smallest positive root. If neither root is positive, bestRoot stays 0
                // and the aim point is the target's current position.
                float bestRoot = 0;
                if (root1 < root2 && root1 > 0)
                {
                    bestRoot = root1;
                }
                else if (root2 < root1 && root2 > 0)
                {
                    bestRoot = root2;
                }
                else if (root1 > 0)
                {
                    bestRoot = root1;
                }
                else if (root2 > 0)
                {
                    bestRoot = root2;
                }

                float newTargetXPos = (bestRoot * targetXVel) + target.tr.position.x;
                float newTargetYPos = (bestRoot * targetYVel) + target.tr.position.y;

                myTargetPos = new Vector2(newTargetXPos, newTargetYPos);

                Vector3 vectorToTarget2 = new Vector3(myTargetPos.x, myTargetPos.y, tr.position.z) - tr.position;
                vectorToTarget2.Normalize();

                // Rotates only when the predicted point is in line of sight. Passing myAgent as
                // originalAgent makes HasLOSPosition skip its view-cone test. On a client, agents
                // that are not the local player rotate even without sight.
                if (myAgent.movement.HasLOSPosition(myTargetPos, "Normal", myAgent, target) || (!gc.serverPlayer && !myAgent.localPlayer))
                {
                    float angle = Mathf.Atan2(vectorToTarget2.y, vectorToTarget2.x) * Mathf.Rad2Deg;
                    tr.rotation = Quaternion.Euler(0, 0, angle - 90);
                }
            }
        }
        else
        {
            // Targets without the Agent tag are aimed at directly, with no lead, and only when
            // there is line of sight.
            myTargetPos = new Vector2(target.tr.position.x, target.tr.position.y);
            Vector3 vectorToTarget = new Vector3(myTargetPos.x, myTargetPos.y, tr.position.z) - tr.position;
            vectorToTarget.Normalize();

            if (myAgent.movement.HasLOSPosition(myTargetPos, "Normal", myAgent, target))
            {
                float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
                tr.rotation = Quaternion.Euler(0, 0, angle - 90);
            }
        }
    }

    /// <summary>
    /// Picks an auto-aim target inside a cone in front of the agent. Agents and quest or
    /// attract-auto-aim objects are collected when they are in range, inside the cone and not
    /// hidden behind a nearer blocker. Then the one with the smallest aim angle wins, with hostile
    /// agents preferred. Returns null when nothing qualifies.
    /// </summary>
    public PlayfieldObject FindAimTarget(bool mustUseProjectileSpecialAbility, bulletStatus bulletType)
    {
        List<PlayfieldObject> potentialTargetList = new List<PlayfieldObject>();
        float myCone = 45;
        float myRange = 0;
        Vector3 myDir = Vector3.zero;
        bool isMelee = false;
        // Melee (anything but a projectile weapon, unless a projectile special ability is forced)
        // reaches 4 units. specialLunge widens this to 6 units and a 90° cone. Ranged aiming
        // reaches 13.44 units.
        if (agent.agentInvDatabase.equippedWeapon.itemType != "WeaponProjectile" && !mustUseProjectileSpecialAbility)
        {
            isMelee = true;
            myRange = 4;
            if (agent.melee.specialLunge)
            {
                myCone += 45.0f;
                myRange += 2.0f;
            }
        }
        if (!isMelee)
        {
            myRange = 13.44f * 1.0f;
        }


        // Picks the aim direction. AI agents and trackpad keyboard players use their facing. Mouse
        // players use the cursor. Other controllers face agent.target when it attacks toward a
        // target, otherwise the facing.
        if (agent.isPlayer == 0)
        {
            // Facing is read by moving agentHelperTr 0.32 along its local x, taking its world
            // position, and putting it back at zero. The helper is left where it was.
            agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
            myDir = agent.agentHelperTr.position - tr.position;
            myDir.Normalize();
            agent.agentHelperTr.localPosition = Vector3.zero;
        }
        else if (agent.controllerType == "Keyboard")
        {
            if (!gc.sessionDataBig.trackpadMode)
            {
                myDir = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - tr.position;
                myDir.Normalize();
            }
            else
            {
                agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
                myDir = agent.agentHelperTr.position - tr.position;
                myDir.Normalize();
                agent.agentHelperTr.localPosition = Vector3.zero;
            }
        }
        else
        {
            if (agent.target.AttackTowardTarget())
            {
                myDir = agent.target.tr.position - tr.position;
                myDir.Normalize();
            }
            else
            {
                agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
                myDir = agent.agentHelperTr.position - tr.position;
                myDir.Normalize();
                agent.agentHelperTr.localPosition = Vector3.zero;
            }
        }

        Agent otherAgent = null;
        List<Agent> agentList = gc.activeBrainAgentList;
        for (int i = 0; i < agentList.Count; i++)
        {
            otherAgent = agentList[i];
            // Reads the other agent's relationship toward this one. It is computed before the self
            // check and is reused for the melee test further down.
            relStatus rel = otherAgent.relationships.GetRelCode(agent);
            if (otherAgent != agent && otherAgent.brain.active && !otherAgent.dead && !otherAgent.oma.hidden && !otherAgent.butlerBot && !otherAgent.mechEmpty)
            {
                if (rel == relStatus.Hostile || rel == relStatus.Annoyed || rel == relStatus.Neutral)
                {
                    if (!otherAgent.ghost && !otherAgent.hologram && !otherAgent.invisible && !otherAgent.disappeared)
                    {
                        float agentDistance = Vector2.Distance(agent.tr.position, otherAgent.tr.position);
                        if (agentDistance < myRange)
                        {
                            GameObject objectSpriteGO = otherAgent.go;
                            // In multiplayer, remote players are matched through their first
                            // child's first child. The raycast hit comparison below needs that
                            // object, not the root.
                            if (gc.multiplayerMode && objectSpriteGO.CompareTag("Agent"))
                            {
                                PlayfieldObject thisPlayfieldObject = objectSpriteGO.GetComponent<PlayfieldObject>();

                                if ((gc.serverPlayer && thisPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !thisPlayfieldObject.playfieldObjectAgent.localPlayer) || !gc.serverPlayer && !thisPlayfieldObject.playfieldObjectAgent.localPlayer)
                                {
                                    objectSpriteGO = objectSpriteGO.transform.GetChild(0).transform.GetChild(0).gameObject;
                                }
                            }

                            Vector2 vectorBetween = otherAgent.tr.position - tr.position;
                            float targetAngle2 = Vector2.Angle(vectorBetween, myDir);
                            // The cone widens for close targets: bonus = clamp(60 / distance, 0,
                            // 40), and a target counts when its angle is below (cone + bonus) / 2.
                            // At 2 units the limit is (45 + 30) / 2 = 37.5°; at 10 units it is
                            // 25.5°.
                            float bonusAngle2 = Mathf.Clamp((1.0f / agentDistance) * 60.0f, 0.0f, 40.0f);


                            if (targetAngle2 < (myCone + bonusAngle2) * 0.5f)
                            {
                                int tracesHit = 0;
                                tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);

                                // First pass finds the nearest blocker: walls; doors,
                                // view-blocking objects and sturdy objects (threshold 15 or more)
                                // that bullets cannot pass; and living non-hostile agents other
                                // than the candidate. Distances use each collider's transform
                                // position, not the hit point.
                                float smallestDistance2 = 1000000;
                                for (int j = 0; j < tracesHit; j++)
                                {
                                    RaycastHit2D hit = hitsAlloc[j];
                                    myCollider = hit.collider;
                                    if (myCollider.CompareTag(tagWall))
                                    {
                                        if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                        {
                                            smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                        }
                                    }
                                    else if (myCollider.CompareTag(tagObjectReal))
                                    {
                                        ObjectReal myObject = hit.collider.GetComponent<ObjectReal>();
                                        if (myObject.objectName == "Door" || myObject.blocksView || ((myObject.damageThreshold >= 15) && !myObject.bulletsCanPass))
                                        {
                                            if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                            {
                                                smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                            }
                                        }
                                    }
                                    else if (myCollider.CompareTag(tagAgentSprite))
                                    {
                                        Agent thisAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                                        if (thisAgent.relationships.GetRelCode(agent) != relStatus.Hostile && agent != thisAgent && thisAgent != otherAgent && !thisAgent.dead)
                                        {
                                            if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                            {
                                                smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                            }
                                        }
                                    }
                                }

                                // Second pass accepts the candidate only if one of its own hits is
                                // closer than that blocker. A candidate hit by several colliders
                                // can be added to the list more than once.
                                for (int j = 0; j < tracesHit; j++)
                                {
                                    RaycastHit2D hit = hitsAlloc[j];
                                    GameObject hitObject = hit.collider.gameObject;
                                    if (hit.collider.CompareTag(tagAgentSprite))
                                    {
                                        hitObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
                                    }

                                    if (hitObject == objectSpriteGO && Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                    {
                                        if (!isMelee || rel == relStatus.Hostile || rel == relStatus.Annoyed || rel == relStatus.Neutral)
                                        {
                                            potentialTargetList.Add(otherAgent);
                                            // aimAtAngle and aimAtDistance are stored on the
                                            // candidate itself. The selection step below reads
                                            // them from there.
                                            otherAgent.aimAtAngle = targetAngle2;
                                            otherAgent.aimAtDistance = agentDistance;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        ObjectReal objectReal = null;
        // Objects are considered only for weapons that do damage, unless a projectile special
        // ability is forced; a Laser bullet type always considers them. Their range is fixed at
        // 13.44 even for melee.
        if ((!agent.agentInvDatabase.equippedWeapon.doesNoDamage && !mustUseProjectileSpecialAbility) || bulletType == bulletStatus.Laser)
        {
            List<ObjectReal> realObjectsList = gc.objectRealList;
            for (int i = 0; i < realObjectsList.Count; i++)
            {
                objectReal = realObjectsList[i];
                if (objectReal.destroyForQuest != null || objectReal.attractAutoAim)
                {
                    if (objectReal.functional && isAgent)
                    {
                        if (!isMelee || !objectReal.dontAttractMelee)
                        {
                            float agentDistance = Vector2.Distance(agent.tr.position, objectReal.tr.position);
                            if (agentDistance < 13.44f)
                            {
                                GameObject objectSpriteGO = objectReal.go;

                                Vector2 vectorBetween = objectReal.transform.position - tr.position;
                                float targetAngle2 = Vector2.Angle(vectorBetween, myDir);
                                float bonusAngle2 = Mathf.Clamp((1.0f / agentDistance) * 60.0f, 0.0f, 40.0f);

                                if (targetAngle2 < (myCone + bonusAngle2) * 0.5f)
                                {
                                    int tracesHit = 0;
                                    tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);

                                    float smallestDistance2 = 1000000;

                                    for (int j = 0; j < tracesHit; j++)
                                    {
                                        RaycastHit2D hit = hitsAlloc[j];
                                        myCollider = hit.collider;
                                        if (myCollider.CompareTag(tagWall))
                                        {
                                            if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                            {
                                                smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                            }
                                        }
                                        else if (myCollider.CompareTag(tagObjectReal))
                                        {
                                            ObjectReal myObject = hit.collider.GetComponent<ObjectReal>();
                                            if (myObject.objectName == "Door" || myObject.blocksView || ((myObject.damageThreshold >= 15) && !myObject.bulletsCanPass))
                                            {
                                                // The candidate object is left out of its own
                                                // blocker check. Otherwise its own collider, which
                                                // is often tagged ObjectReal, would always hide it.
                                                if (myObject != objectReal && Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                                {
                                                    smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                                }
                                            }
                                        }
                                        else if (myCollider.CompareTag(tagAgentSprite))
                                        {
                                            Agent thisAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                                            if (thisAgent.relationships.GetRelCode(agent) != relStatus.Hostile && agent != thisAgent && !thisAgent.dead)
                                            {
                                                if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                                {
                                                    smallestDistance2 = Vector2.Distance(tr.position, hit.collider.transform.position);
                                                }
                                            }
                                        }
                                    }

                                    for (int j = 0; j < tracesHit; j++)
                                    {
                                        RaycastHit2D hit = hitsAlloc[j];
                                        GameObject hitObject = hit.collider.gameObject;
                                        if (hit.collider.CompareTag(tagAgentSprite))
                                        {
                                            hitObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
                                        }

                                        if (hitObject == objectSpriteGO && Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance2)
                                        {
                                            potentialTargetList.Add(objectReal);
                                            objectReal.aimAtAngle = targetAngle2;
                                            objectReal.aimAtDistance = agentDistance;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Selection. Hostile agents, and agents with a kill quest, compete on aimAtAngle in
        // closestAgent. Other agents count only while no hostile has been seen. Objects are added
        // after all agents, so the first object that qualifies always replaces an agent pick;
        // after a hostile has been seen, only quest objects, objects with an objectAgent, or
        // aimAtObject objects qualify.
        if (potentialTargetList.Count > 0)
        {
            relStatus targetRelStatus = relStatus.Neutral;
            float closestObject = 10000f;
            float closestAgent = 10000f;
            float closestNeutralAgent = 10000f;
            bool onlyHitAgents = false;
            PlayfieldObject myPotentialTarget = null;
            for (int i = 0; i < potentialTargetList.Count; i++)
            {
                PlayfieldObject targetObject = potentialTargetList[i];
                if (targetObject.CompareTag("Agent"))
                {
                    Agent newAgent = (Agent)targetObject;
                    relStatus newRelStatus = newAgent.relationships.GetRelCode(agent);

                    if (newRelStatus == relStatus.Hostile)
                    {
                        targetRelStatus = relStatus.Hostile;
                    }
                    else if (newAgent.killForQuest != null)
                    {
                        // A kill-for-quest agent is treated as hostile both for the running status
                        // and for this agent's own comparison.
                        targetRelStatus = relStatus.Hostile;
                        newRelStatus = relStatus.Hostile;
                    }
                    else if (newRelStatus == relStatus.Annoyed && targetRelStatus != relStatus.Hostile)
                    {
                        targetRelStatus = relStatus.Annoyed;
                    }


                    if (newRelStatus == relStatus.Hostile)
                    {
                        if (targetObject.aimAtAngle < closestAgent)
                        {
                            closestAgent = newAgent.aimAtAngle;
                            myPotentialTarget = newAgent;
                            onlyHitAgents = false;
                        }
                    }
                    else if (newRelStatus != relStatus.Hostile && targetRelStatus != relStatus.Hostile)
                    {
                        if (!onlyHitAgents)
                        {
                            if (targetObject.aimAtAngle < closestNeutralAgent)
                            {
                                closestNeutralAgent = newAgent.aimAtAngle;
                                myPotentialTarget = newAgent;
                                onlyHitAgents = false;
                            }
                        }
                    }
                }
                else if (targetObject.CompareTag("ObjectReal"))
                {
                    ObjectReal newObjectReal = (ObjectReal)targetObject;

                    if ((targetRelStatus == relStatus.Hostile && (newObjectReal.destroyForQuest != null || newObjectReal.objectAgent != null || newObjectReal.aimAtObject)) || targetRelStatus != relStatus.Hostile)
                    {
                        if (targetObject.aimAtAngle < closestObject)
                        {
                            closestObject = targetObject.aimAtAngle;
                            myPotentialTarget = targetObject;
                            onlyHitAgents = true;
                        }
                    }
                }
            }
            return myPotentialTarget;
        }

        return null;
    }

    /// <summary>
    /// Impulse along local up of strength × 5, clamped to 5..50. Strength 4 gives 20; strength 0
    /// still gives the minimum of 5.
    /// </summary>
    public void Throw(float strength)
    {
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized;
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f, 5.0f, 50.0f), ForceMode2D.Impulse);
        // Testtt yields a single frame and does nothing else.
        StartCoroutine(Testtt());
    }

    IEnumerator Testtt()
    {
        yield return null;
    }

    /// <summary>
    /// Scatters an object with a small impulse, then restores its rotation. Only the push and any
    /// 0.16 step remain. towardObject wins when both targets are given.
    /// </summary>
    public void Spill(float strength, GameObject towardObject, GameObject awayObject)
    {
        Quaternion ogRot = tr.rotation;
        int print = 0;
        // Random.Range with ints excludes the upper bound, so angles are 0..359. The loop retries
        // until the angle differs from the five most recently used.
        do
        {
            print = Random.Range(0, 360);
        } while (recentlySpilledAngles.Contains(print));
        recentlySpilledAngles.Add(print);
        if (recentlySpilledAngles.Count > 5)
        {
            recentlySpilledAngles.RemoveAt(0);
        }


        // No targets: face the random angle. Toward: face the object (local up) and step 0.16
        // toward it.
        if (towardObject == null && awayObject == null)
        {
            RotateToAngleTransform(print);
        }
        else if (towardObject != null)
        {
            RotateToObjectOffsetTr(towardObject);
            MoveForwardTransform(0.16f);
        }
        else if (awayObject != null)
        {
            GameObject otherObject = awayObject;
            // Away from a melee hit uses the melee container's rotation minus 90. Bullets and
            // items copy their rotation. Anything else uses the random angle.
            if (awayObject.name.Contains("Melee"))
            {
                tr.rotation = awayObject.GetComponent<Melee>().meleeContainerTr.rotation;
                tr.eulerAngles = new Vector3(tr.eulerAngles.x, tr.eulerAngles.y, tr.eulerAngles.z - 90.0f);
            }
            else if (awayObject.name.Contains("Bullet") && awayObject != null)
            {
                tr.rotation = otherObject.transform.rotation;
            }
            else if (awayObject.CompareTag("Item"))
            {
                tr.rotation = otherObject.transform.rotation;
            }
            else
            {
                RotateToAngleTransform(print);
            }
            // Then turns up to 90° either way at random, steps 0.16, and replaces strength with a
            // random int in 50..119.
            RotateToAngleTransform(Random.Range(tr.eulerAngles.z - 90.0f, tr.eulerAngles.z + 90.0f));
            MoveForwardTransform(0.16f);
            strength = Random.Range(50, 120);
        }

        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized;
        // Impulse = strength × 0.05 along local up, so a strength of 100 gives 5.
        rb.AddForce(newVect2 * strength * 5.0f * 0.01f, ForceMode2D.Impulse);

        tr.rotation = ogRot;
    }

    /// <summary>
    /// Scales a knockback strength for this object, capped at 360. The trait checks are exclusive,
    /// so only the first matching trait applies, and traits are ignored on corpses that did not
    /// just die. KnockbackMore with 300 gives 450, clamped to 360. KnockbackLess with 200 gives
    /// 133.3; the BigKnockbackForAll challenge then raises it to 200.
    /// </summary>
    public float FindKnockBackStrength(float strength)
    {
        float maxStrength = 360;

        // Objects without an Agent only get clamped to 0..360.
        if (agent == null)  //non agent objects can also be knockedback, use regular limits
        {
            float regResult = Mathf.Clamp(strength, 0.0f, maxStrength);
            return regResult;
        }

        bool newDead = false;
        if (agent.dead && !agent.justDied)
        {
            newDead = true;
        }

        float giveStrength = strength;
        if (agent.statusEffects.hasTrait("KnockbackMore") && !newDead)
        {
            giveStrength = Mathf.Clamp(giveStrength * 1.5f, 0.0f, maxStrength);
        }
        else if (agent.statusEffects.hasTrait("KnockbackLess") && !newDead)
        {
            giveStrength = Mathf.Clamp(giveStrength / 1.5f, 0.0f, maxStrength);
        }
        else if (agent.statusEffects.hasTrait("KnockbackLess2") && !newDead)
        {
            giveStrength = Mathf.Clamp(giveStrength / 2.0f, 0.0f, maxStrength);
        }
        else
        {
            giveStrength = Mathf.Clamp(giveStrength, 0.0f, maxStrength);
        }

        // This challenge multiplies again after the trait step and clamps again, so KnockbackMore
        // and the challenge together give up to 2.25 times, still capped at 360.
        if (gc.challenges.Contains("BigKnockbackForAll"))
        {
            giveStrength = Mathf.Clamp(giveStrength * 1.5f, 0.0f, maxStrength);
        }

        // Disappeared agents, empty mechs and body-guarded corpses that have not fallen into a
        // hole get no knockback at all.
        if (agent.disappeared)
        {
            giveStrength = 0.0f;
        }
        if (agent.mechEmpty)
        {
            giveStrength = 0.0f;
        }

        if (agent.oma.bodyGuarded && agent.dead && !agent.fellInHole && !agent.justDied)
        {
            giveStrength = 0.0f;
        }

        return giveStrength;
    }

    /// <summary>
    /// Marks the object as recently knocked back (value 2), only in multiplayer. On the server this
    /// happens for knocks by remote players, bullets, explosions or an unknown knocker; knocks by
    /// local agents or other object types leave it alone. On a client every knock sets it.
    /// </summary>
    public void SetRecentlyKnockedBack(PlayfieldObject knockerObject)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (knockerObject != null)
                {
                    Agent knockerAgent = null;
                    if (knockerObject.playfieldObjectType == "Agent")
                    {
                        knockerAgent = (Agent)knockerObject;

                        if (knockerAgent != null && knockerAgent.isPlayer != 0 && !knockerAgent.localPlayer)
                        {
                            playfieldObject.recentlyKnockedBack = 2;
                            return;
                        }
                    }
                    else if (knockerObject.playfieldObjectType == "Bullet")
                    {
                        playfieldObject.recentlyKnockedBack = 2;
                        return;
                    }
                    else if (knockerObject.playfieldObjectType == "Explosion")
                    {
                        playfieldObject.recentlyKnockedBack = 2;
                        return;
                    }
                }
                else
                {
                    playfieldObject.recentlyKnockedBack = 2;
                    return;
                }
            }
            else
            {
                playfieldObject.recentlyKnockedBack = 2;
            }
        }
    }

    /// <summary>
    /// Pushes the object directly away from otherObject. It faces the knocker, reads the facing
    /// from rb.rotation, reverses it, and applies strength × 0.05 clamped to 0..15. Strength 100
    /// gives 5; 360 would give 18, so it is capped at 15. The saved rotation is then restored.
    /// </summary>
    public void KnockBack(GameObject otherObject, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            // knockBackFrom records where the agent stood when the knockback began.
            agent.knockBackFrom = agent.tr.position;
        }
        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        float ogRot = rb.rotation;

        RotateToObject(otherObject);
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;

        try
        {
            // The direction is read from rb.rotation, the value RotateToObject just wrote. The
            // transform-based value above is kept only if that read throws.
            newVect = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
        }
        catch
        { }

        Vector2 newVect2 = -newVect.normalized;
        SetPhysics("Normal");
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        rb.rotation = ogRot;
        // false means this is not a forward lunge, so in multiplayer a non-player agent's collider
        // is always switched on.
        TurnOnCollisionMult(false);

        BouncyPhysics(strength);
    }

    /// <summary>
    /// Same as KnockBack but skips FindKnockBackStrength, so traits, the challenge multiplier and
    /// the zero cases do not change the strength. The clamp to 15 still applies.
    /// </summary>
    public void KnockBackSameForEveryone(GameObject otherObject, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }
        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        float ogRot = rb.rotation;

        RotateToObject(otherObject);
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;

        try
        {
            newVect = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
        }
        catch
        { }

        Vector2 newVect2 = -newVect.normalized;
        SetPhysics("Normal");
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        rb.rotation = ogRot;
        TurnOnCollisionMult(false);

        BouncyPhysics(strength);
    }

    /// <summary>
    /// Charge variant: saves and restores the transform rotation instead of rb.rotation, leaves
    /// physics settings alone and does not call BouncyPhysics.
    /// </summary>
    public void KnockBackCharge(GameObject otherObject, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }
        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        Quaternion ogRot = tr.rotation;

        RotateToObject(otherObject);
        Vector3 newVect = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
        Vector2 newVect2 = -newVect.normalized;
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        tr.rotation = ogRot;

        TurnOnCollisionMult(false);
    }

    /// <summary>
    /// Pushes along the local up of the given Euler rotation. Local right rotated by z - 90 and
    /// then reversed equals local up, so rot.z = 0 pushes toward +y.
    /// </summary>
    public void KnockBackRocket(Vector3 rot, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }
        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        Quaternion ogRot = tr.rotation;

        tr.rotation = Quaternion.Euler(rot.x, rot.y, rot.z - 90.0f);
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
        Vector2 newVect2 = -newVect.normalized;
        SetPhysics("Normal");
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        
        tr.rotation = ogRot;

        TurnOnCollisionMult(false);
        BouncyPhysics(strength);
    }

    /// <summary>
    /// Pushes this object by strength times the vector from the other object's last recorded
    /// position to this object's current position. The result is neither normalized nor clamped.
    /// Other object at (0, 0) last frame, this one at (0.5, 0), strength 10: force (5, 0).
    /// otherObject must have a Movement.
    /// </summary>
    public void KnockBackItem(GameObject otherObject, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }

        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        Movement thisMovement = otherObject.GetComponent<Movement>();
        Vector2 forceVec = new Vector2(-(thisMovement.prevPosition.x - tr.position.x) * strength, -(thisMovement.prevPosition.y - tr.position.y) * strength);

        SetPhysics("Normal");
        rb.AddForce(forceVec, ForceMode2D.Impulse);

        BouncyPhysics(strength);
    }

    /// <summary>
    /// Short bump push: strength × 0.05, unclamped. It does not record knockBackFrom, does not call
    /// SetRecentlyKnockedBack and keeps the current physics settings.
    /// </summary>
    public void KnockBackBump(PlayfieldObject otherObject, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }
        }

        //bump
        knockBackBumpedRecently = true;
        playfieldObject.knockedByObject = knockerObject;
        strength = FindKnockBackStrength(strength);
        float ogRot = rb.rotation;
        RotateToObject(otherObject);
        Vector3 newVect = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
        Vector2 newVect2 = -newVect.normalized * strength * 5.0f * 0.01f;
        rb.AddForce(newVect2, ForceMode2D.Impulse);
        rb.rotation = ogRot;
        // Each bump starts its own 0.2 s timer without stopping earlier ones, so the flag clears
        // 0.2 s after the oldest bump still pending.
        StartCoroutine(KnockBackBumpWait());

        if (knockBackBumpWait2Coroutine != null)
        {
            StopCoroutine(knockBackBumpWait2Coroutine);
        }
        // The new loop runs its first check at once, while continueBumping still holds its old
        // value. The line below then clears it, so the push repeats on later physics steps only if
        // ContinueBumping is called again.
        knockBackBumpWait2Coroutine = StartCoroutine(KnockBackBumpWait2(newVect2));
        continueBumping = false;
    }

    public void ContinueBumping()
    {
        continueBumping = true;
    }

    IEnumerator KnockBackBumpWait()
    {
        yield return new WaitForSeconds(0.2f);
        knockBackBumpedRecently = false;
    }

    /// <summary>
    /// Re-applies the bump impulse every physics step while both flags stay true. At most this
    /// lasts until the 0.2 s timer clears knockBackBumpedRecently.
    /// </summary>
    IEnumerator KnockBackBumpWait2(Vector2 myForce)
    {
        while (knockBackBumpedRecently && continueBumping)
        {
            rb.AddForce(myForce, ForceMode2D.Impulse);
            yield return new WaitForFixedUpdate();
        }
    }

    //Used by bullets to check angles with objects(walls, logs, agents, etc) to calculate which direction knockback should go
    public void KnockBackBullet(GameObject otherObject, float strength, bool offset, PlayfieldObject knockerObject)
    {
        // Uses the hitting object's rotation as the push direction.
        Quaternion hitRot = otherObject.transform.rotation;
        KnockBackBullet(hitRot, strength, offset, knockerObject);
    }

    public void KnockBackBullet(Quaternion rot, float strength, bool offset, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            // When testingNewClientLerps is set, the call is logged, and the server's early return
            // for dead agents under client control is skipped.
            if (agent.testingNewClientLerps)
            {
                Debug.LogError(rot + " - " + rot.x + ", " + rot.y + ", " + rot.z + " - " + strength + " - " + offset + " - " + knockerObject + " - " + tr.position + " - " + agent.dead + " - " + agent.objectMult.clientHasControl);
            }
            else if (gc.multiplayerMode && gc.serverPlayer && agent.dead && agent.objectMult.clientHasControl)
            {
                return;
            }

            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }

        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        Quaternion ogRot = tr.rotation;
        tr.rotation = rot;

        float useAngle;
        // Without offset, the push goes along the rotation's local up; with offset it goes along
        // local right, because up rotated by -90 is right. At rot.z = 90, no offset gives (-1, 0)
        // and offset gives (0, 1).
        if (!offset)
        {
            useAngle = tr.eulerAngles.z;
        }
        else
        {
            useAngle = tr.eulerAngles.z - 90.0f;
        }
        Vector3 newVect = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized;

        if (isAgent)
        {
            SetPhysics("Normal");
        }
        else
        {
            // BouncyPhysics acts only on objects tagged Agent. Non-agents therefore get
            // KnockBackAfter from here, and for items it restores Ice or Normal one frame later.
            SetPhysics("Normal");
            if (knockBackAfterCoroutine != null)
            {
                StopCoroutine(knockBackAfterCoroutine);
            }
            knockBackAfterCoroutine = StartCoroutine(KnockBackAfter(strength));
        }
        if (isAgent && agent.testingNewClientLerps)
        {
            Debug.LogError(strength + " - " + useAngle + " - " + newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f) + " - " + agent.rb.velocity + " - " + Time.timeSinceLevelLoad);
        }
            rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        tr.rotation = ogRot;
        TurnOnCollisionMult(false);

        BouncyPhysics(strength);



        // On the server, a knock on a mind-controlled agent that is not local is sent to clients
        // with the resulting velocity, but only when the knocker is known.
        if (isAgent && gc.multiplayerMode)
        {
            if (gc.serverPlayer && agent.oma.mindControlled && !agent.localPlayer)
            {
                if (knockerObject != null)
                {
                    agent.objectMult.CallRpcKnockBack(rot, strength, offset, knockerObject.objectNetID, agent.rb.velocity);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the velocity with myVelocity instead of adding an impulse. strength only sets how
    /// long KnockBackAfter waits and is passed to BouncyPhysics.
    /// </summary>
    public void KnockbackSpecificVelocity(Vector2 myVelocity, float strength, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (gc.multiplayerMode && gc.serverPlayer && agent.dead && agent.objectMult.clientHasControl)
            {
                return;
            }

            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }
        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        if (isAgent)
        {
            SetPhysics("Normal");
        }
        else
        {
            SetPhysics("Normal");
            if (knockBackAfterCoroutine != null)
            {
                StopCoroutine(knockBackAfterCoroutine);
            }
            knockBackAfterCoroutine = StartCoroutine(KnockBackAfter(strength));
        }
        rb.velocity = myVelocity;
        TurnOnCollisionMult(false);
        BouncyPhysics(strength);
    }

    public void KnockBackSpecificAngleFromPoint(GameObject otherObject, float strength, float specificAngle, PlayfieldObject knockerObject)
    {
        Quaternion hitRot = otherObject.transform.rotation;
        KnockBackSpecificAngleFromPoint(hitRot, strength, specificAngle, knockerObject);
    }


    /// <summary>
    /// Pushes along local up of rot turned a further specificAngle. With rot.z = 0 and
    /// specificAngle = 90, the push is (-1, 0). Clamped to 15 like the other knockbacks.
    /// </summary>
    public void KnockBackSpecificAngleFromPoint(Quaternion rot, float strength, float specificAngle, PlayfieldObject knockerObject)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;
        }

        SetRecentlyKnockedBack(knockerObject);
        playfieldObject.knockedByObject = knockerObject;

        strength = FindKnockBackStrength(strength);

        Quaternion ogRot = tr.rotation;
        tr.rotation = rot;
        
        Vector3 newVect = Quaternion.AngleAxis(tr.eulerAngles.z + specificAngle, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized;
        SetPhysics("Normal");
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, 15.0f), ForceMode2D.Impulse);
        tr.rotation = ogRot;
        TurnOnCollisionMult(false);

        BouncyPhysics(strength);
    }

    /// <summary>
    /// Lunges an attacking agent forward along rot, without FindKnockBackStrength. Every path reads
    /// agent.melee, so the object needs an Agent.
    /// </summary>
    public void KnockForward(Quaternion rot, float strength, bool offset)
    {
        if (isAgent)
        {
            if (agent.disappeared)
            {
                return;
            }

            agent.knockBackFrom = agent.tr.position;

            // An agent that currently mind-controls anyone never lunges.
            if (agent.hasMindControl)
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    if (gc.agentList[i].oma.mindControlled && gc.agentList[i].mindControlAgent == agent)
                    {
                        return;
                    }
                }
            }
        }

        Quaternion ogRot = tr.rotation;
        tr.rotation = rot;

        float useAngle;
        if (!offset)
        {
            useAngle = tr.eulerAngles.z;
        }
        else
        {
            useAngle = tr.eulerAngles.z - 90.0f;
        }
        Vector3 newVect = Quaternion.AngleAxis(useAngle, Vector3.forward) * Vector3.up;
        Vector2 newVect2 = newVect.normalized;

        // The impulse is capped at 15, or at 30 with specialLunge. Strength 500 gives 25, so it is
        // cut to 15 normally but kept whole with the lunge. The lunge uses Lunge physics for 0.1
        // s.
        int maxLunge = 15;
        if (agent.melee.specialLunge)
        {
            maxLunge = 30;
            SetPhysics("Lunge");
            StartCoroutine(LungeAfter());
        }
        rb.AddForce(newVect2 * Mathf.Clamp(strength * 5.0f * 0.01f, 0.0f, maxLunge), ForceMode2D.Impulse);
        tr.rotation = ogRot;
        TurnOnCollisionMult(true);
    }

    /// <summary>
    /// Multiplayer only, for non-player agents. It turns agentCollider on unless this is a forward
    /// lunge outside a client battle. On clients a coroutine turns it off again later.
    /// </summary>
    public void TurnOnCollisionMult(bool knockingForward)
    {
        if (gc.multiplayerMode)
        {
            if (isAgent && !(agent.isPlayer > 0))
            {
                if (!knockingForward || agent.combat.clientBattle)
                {
                    agent.agentCollider.enabled = true;
                    if (!gc.serverPlayer)
                    {
                        // If the timer is already running, it is only asked to run once more, so
                        // hits close together share one timer.
                        if (agent.turnOnCollisionMult2Running)
                        {
                            agent.turnOnCollisionMult2RunAgain = true;
                            return;
                        }
                        else
                        {
                            StartCoroutine(TurnOnCollisionMult2());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 1 s, then waits again if another hit asked for that meanwhile. Hits at 0 s and 0.5 s
    /// disable the collider at 2 s. The collider stays on during a client battle.
    /// </summary>
    IEnumerator TurnOnCollisionMult2()
    {
        agent.turnOnCollisionMult2Running = true;
        do
        {
            agent.turnOnCollisionMult2RunAgain = false;
            yield return new WaitForSeconds(1.0f);

        } while (agent.turnOnCollisionMult2RunAgain);

        agent.turnOnCollisionMult2Running = false;
        if (!agent.combat.clientBattle)
        {
            agent.agentCollider.enabled = false;
        }
    }

    /// <summary>
    /// After 0.1 s of Lunge physics, switches to Ice or Normal depending on the ground.
    /// </summary>
    IEnumerator LungeAfter()
    {
        yield return new WaitForSeconds(0.1f);
        if (agent.onIce)
        {
            SetPhysics("Ice");
        }
        else
        {
            SetPhysics("Normal");
        }
    }

    /// <summary>
    /// Only for objects tagged Agent. It sets bouncy, swaps in the bouncy material (unless roller
    /// skates, Slow or under water), switches to Bouncy physics and schedules the restore.
    /// </summary>
    public void BouncyPhysics(float strength)
    {
        if (CompareTag("Agent"))
        {
            agent.bouncy = true;
            if (!agent.statusEffects.hasTrait("RollerSkates") && !agent.statusEffects.hasTrait("RollerSkates2") && !agent.statusEffects.hasStatusEffect("Slow") && !agent.underWater)
            {
                myCircleCollider.sharedMaterial = bouncyPhysics;
            }

            // The circle collider is switched off and back on. A disappeared agent's collider
            // stays off.
            myCircleCollider.enabled = false;
            if (!agent.disappeared)
            {
                myCircleCollider.enabled = true;
            }

            SetPhysics("Bouncy");
            if (knockBackAfterCoroutine != null)
            {
                StopCoroutine(knockBackAfterCoroutine);
            }
            // Restarting replaces the pending restore, so the latest knockback's strength sets the
            // wait.
            knockBackAfterCoroutine = StartCoroutine(KnockBackAfter(strength));

            // A new stun lock starts only when none is running, so hits during a stun do not
            // extend it.
            if (agent.stunLocked == 0)
            {
                stunLockCoroutine = StartCoroutine(StunLockAfter(strength));
            }
        }
    }

    /// <summary>
    /// Restores physics after a knockback. Items switch back one frame later. Agents wait strength
    /// / 300 seconds, clamped to 0.2..0.5: strength 90 waits 0.3 s, 30 waits 0.2 s, 360 waits 0.5
    /// s.
    /// </summary>
    IEnumerator KnockBackAfter(float strength)
    {
        if (playfieldObject.playfieldObjectItem != null)
        {
            yield return null;
            if (playfieldObject.playfieldObjectItem.onIce)
            {
                SetPhysics("Ice");
            }
            else
            {
                SetPhysics("Normal");
            }
            knockBackAfterCoroutine = null;
        }
        else
        {
            yield return new WaitForSeconds(Mathf.Clamp(strength / 300.0f, 0.2f, 0.5f));
            agent.bouncy = false;
            agent.pathfindingAI.rePath = true;
            if (!agent.arenaFighting)
            {
                // Arena fighters keep whatever collision detection mode they had. Everyone else
                // goes back to Discrete.
                agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
            }

            if (!agent.statusEffects.hasTrait("RollerSkates") && !agent.statusEffects.hasTrait("RollerSkates2") && !agent.statusEffects.hasStatusEffect("Slow") && !agent.underWater)
            {
                myCircleCollider.sharedMaterial = normalPhysics;
            }

            if (agent.onIce)
            {
                SetPhysics("Ice");
            }
            else
            {
                SetPhysics("Normal");
            }
            // The handle is cleared before the last wait. A new knockback arriving during that 0.3
            // s then starts a fresh restore instead of stopping this one.
            knockBackAfterCoroutine = null;
            // Remote agents (remote players on the server, any non-local agent on a client) lose
            // the circle collider after another 0.3 s. Other agents have it switched off and back
            // on unless they have disappeared.
            if ((gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0) || (!gc.serverPlayer && !agent.localPlayer))
            {
                yield return new WaitForSeconds(0.3f);
                myCircleCollider.enabled = false;
            }
            else
            {
                myCircleCollider.enabled = false;
                if (!agent.disappeared)
                {
                    myCircleCollider.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Stun goes 1 for 0.2 s, then 2 for 0.2 s, then 0: 0.4 s in total.
    /// </summary>
    IEnumerator StunLockAfter(float strength)
    {
        agent.stunLocked = 1;
        yield return new WaitForSeconds(0.2f);
        agent.stunLocked = 2;
        yield return new WaitForSeconds(0.2f);
        agent.stunLocked = 0;
    }

    /// <summary>
    /// Sets mass and drag by mode. Roller skates give 0.75 mass with 1.75 drag (RollerSkates) or
    /// 1.25 drag (RollerSkates2 or the Courier super ability). They apply unless Slow without Fast,
    /// being under water, or being dead without teleporting. Unknown names record curPhysicsType
    /// and change nothing.
    /// </summary>
    public void SetPhysics(string physicsType)
    {
        curPhysicsType = physicsType;
        //MASS of 0.5 STANDARD doesn't change in roller skate situations, special abilities, on stealth or not
        if (physicsType == "ReallyNormal")
        {
            if (playfieldObject.playfieldObjectAgent != null)
            {
                rb.mass = 0.5f;
                rb.drag = 10;
                return;
            }
            else if (playfieldObject.playfieldObjectItem != null)
            {
                rb.mass = 1.0f;
                rb.drag = 5;
                return;
            }
        }
        // Normal without skates: agents 0.5 mass and 10 drag, items 1 and 5. Only this mode also
        // drops the skate values after falling into a hole, and the first skate check excludes the
        // Courier super ability.
        if (physicsType == "Normal")
        {
            if (playfieldObject.playfieldObjectAgent != null)
            {
                if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates"))
                {
                    if (!(agent.agentName == "Courier" && agent.oma.superSpecialAbility) && (!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast")) && !playfieldObject.playfieldObjectAgent.underWater
                       && !playfieldObject.playfieldObjectAgent.fellInHole && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                    {
                        rb.mass = 0.75f;
                        rb.drag = 1.75f;
                        return;
                    }
                }

                if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2") || (agent.agentName == "Courier" && agent.oma.superSpecialAbility))
                {
                    if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast")) && !playfieldObject.playfieldObjectAgent.underWater
                        && !playfieldObject.playfieldObjectAgent.fellInHole && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                    {
                        rb.mass = 0.75f;
                        rb.drag = 1.25f;
                        return;
                    }
                }
                rb.mass = 0.5f;
                rb.drag = 10;
                return;
            }
            else if (playfieldObject.playfieldObjectItem != null)
            {
                rb.mass = 1.0f;
                rb.drag = 5;
                return;
            }
        }
        else if (physicsType == "Bouncy")
        {
            // Bouncy and Lunge read playfieldObjectAgent without a null check, so they need an
            // agent. Without skates both use 1.25 mass and 3.75 drag.
            if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates"))
            {
                if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast"))
                    && !playfieldObject.playfieldObjectAgent.underWater && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                {
                    rb.mass = 0.75f;
                    rb.drag = 1.75f;
                    return;
                }
            }
            if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2") || (agent.agentName == "Courier" && agent.oma.superSpecialAbility))
            {
                if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast")) && !playfieldObject.playfieldObjectAgent.underWater
                    && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                {
                    rb.mass = 0.75f;
                    rb.drag = 1.25f;
                    return;
                }
            }
            rb.mass = 1.25f;
            rb.drag = 3.75f;
            return;
        }
        else if (physicsType == "Lunge")
        {
            if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates"))
            {
                if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast"))
                    && !playfieldObject.playfieldObjectAgent.underWater && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                {
                    rb.mass = 0.75f;
                    rb.drag = 1.75f;
                    return;
                }
            }
            if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2") || (agent.agentName == "Courier" && agent.oma.superSpecialAbility))
            {
                if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast")) && !playfieldObject.playfieldObjectAgent.underWater
                    && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                {
                    rb.mass = 0.75f;
                    rb.drag = 1.25f;
                    return;
                }
            }
            rb.mass = 1.25f;
            rb.drag = 3.75f;
            return;
        }
        else if (physicsType == "Ice")
        {
            // Ice: agents without skates 2.5 mass and 0.7 drag, items 5 and 0.35. Low drag lets
            // them keep sliding.
            if (playfieldObject.playfieldObjectAgent != null)
            {
                if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates"))
                {
                    if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast"))
                        && !playfieldObject.playfieldObjectAgent.underWater && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                    {
                        rb.mass = 0.75f;
                        rb.drag = 1.75f;
                        return;
                    }
                }
                if (playfieldObject.playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2") || (agent.agentName == "Courier" && agent.oma.superSpecialAbility))
                {
                    if ((!agent.statusEffects.hasStatusEffect("Slow") || agent.statusEffects.hasStatusEffect("Fast")) && !playfieldObject.playfieldObjectAgent.underWater
                        && (!playfieldObject.playfieldObjectAgent.dead || playfieldObject.playfieldObjectAgent.teleporting))
                    {
                        rb.mass = 0.75f;
                        rb.drag = 1.25f;
                        return;
                    }
                }
                rb.mass = 2.5f;
                rb.drag = 0.7f;
                return;
            }
            else if (playfieldObject.playfieldObjectItem != null)
            {
                rb.mass = 5.0f;
                rb.drag = 0.35f;
                return;
            }
        }
    }

    public bool HasLOSPosition(Vector3 otherPos, string LOSType)
    {
        return (HasLOSPosition(otherPos, LOSType, null, null));
    }

    /// <summary>
    /// True when the point lies inside the view cone (measured from local right) and no blocker
    /// lies closer along the ray than the point. Blockers are walls, doors and view-blocking
    /// objects. Passing originalAgent skips the cone test. If no blocker is hit, a point beyond
    /// LOSRange still passes.
    /// </summary>
    public bool HasLOSPosition(Vector3 otherPos, string LOSType, Agent originalAgent, PlayfieldObject aimAtObject)
    {
        float myCone = agent.LOSCone;
        if (LOSType == "Normal")
        {
            myCone = agent.LOSCone;
        }
        else if (LOSType == "360")
        {
            myCone = 360f;
        }

        Vector2 vectorBetween = otherPos - tr.position;
        if (Vector2.Angle(vectorBetween, tr.right) < myCone * 0.5f || myCone == 360f || originalAgent != null)
        {
            int tracesHit = 0;
            tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);

            float smallestDistance = 1000000f;
            for (int i = 0; i < tracesHit; i++)
            {
                RaycastHit2D hit = hitsAlloc[i];
                myCollider = hit.collider;
                if (myCollider.CompareTag(tagWall))
                {
                    if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance)
                    {
                        smallestDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                    }
                }
                else if (myCollider.CompareTag(tagObjectReal))
                {
                    ObjectReal myObject = hit.collider.GetComponent<ObjectReal>();
                    if (myObject.objectName == "Door" || myObject.blocksView)
                    {
                        if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance)
                        {
                            smallestDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                        }
                    }
                }

                // Only when aiming at something do living agents block. They must not be Hateful
                // toward this agent and must be neither originalAgent nor the aim target.
                if (aimAtObject != null)
                {
                    if (myCollider.CompareTag(tagAgentSprite))
                    {
                        Agent thisAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                        if (thisAgent.relationships.GetRel(agent) != "Hateful" && originalAgent != thisAgent && thisAgent != aimAtObject && !thisAgent.dead)
                        {
                            if (Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance)
                            {
                                smallestDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                            }
                        }
                    }
                }
            }
            // Compares against collider transform positions, not hit points, so a wide wall counts
            // as near only when its centre is nearer than the point.
            if (Vector2.Distance(tr.position, otherPos) < smallestDistance)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType)
    {
        bool ignoreItemsCanPass = false, includeItemsCanPass = false;
        return HasLOSObject(myPlayfieldObject, LOSType, includeItemsCanPass, ignoreItemsCanPass);
    }

    public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType, bool includeItemsCanPass)
    {
        return HasLOSObject(myPlayfieldObject, LOSType, includeItemsCanPass, false);
    }

    /// <summary>
    /// True when the object is inside the cone and one of its own colliders is hit before the
    /// nearest blocker. Cones: 360 is all round, Behind is 225° (112.5° each side), Normal or any
    /// other string is agent.LOSCone.
    /// </summary>
    public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType, bool includeItemsCanPass, bool includeSolidWindows)
    {
        GameObject objectSpriteGO = myPlayfieldObject.gameObject;
        if (gc.multiplayerMode && objectSpriteGO.CompareTag("Agent"))
        {
            if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || !gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer)
            {
                objectSpriteGO = objectSpriteGO.transform.GetChild(0).transform.GetChild(0).gameObject;
            }
        }

        float myCone = agent.LOSCone;
        if (LOSType == "360")
        {
            myCone = 360f;
        }
        else if (LOSType == "Normal")
        {
            myCone = agent.LOSCone;
        }
        else if (LOSType == "Behind")
        {
            myCone = 225f;
        }

        Vector2 vectorBetween = myPlayfieldObject.tr.position - tr.position;
        if (Vector2.Angle(vectorBetween, tr.right) < myCone * 0.5f || myCone == 360f)
        {
            int tracesHit = 0;
            // includeItemsCanPass switches the mask and makes every ObjectReal hit a blocker, not
            // only doors and view blockers.
            if (!includeItemsCanPass)
            {
                tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
            }
            else
            {
                tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskItemsCanPass);
            }

            float smallestDistance = 1000000f;
            for (int i = 0; i < tracesHit; i++)
            {
                RaycastHit2D hit = hitsAlloc[i];
                myCollider = hit.collider;
                if (myCollider.CompareTag(tagWall))
                {
                    if (Vector2.Distance(tr.position, myCollider.transform.position) < smallestDistance)
                    {
                        smallestDistance = Vector2.Distance(tr.position, myCollider.transform.position);
                    }
                }
                else if (myCollider.CompareTag(tagObjectReal))
                {
                    ObjectReal myObject = myCollider.GetComponent<ObjectReal>();
                    // Doors and view blockers with an objectAgent do not block.
                    if (((myObject.objectName == "Door" && myObject.objectAgent == null)
                        || (myObject.blocksView && myObject.objectAgent == null)) || includeItemsCanPass)
                    {
                        if (Vector2.Distance(tr.position, myCollider.transform.position) < smallestDistance)
                        {
                            smallestDistance = Vector2.Distance(tr.position, myCollider.transform.position);
                        }
                    }

                    // includeSolidWindows lets unbroken windows block as well.
                    if (includeSolidWindows)
                    {
                        if ((myObject.objectName == "Window" && !((Window)myObject).broken))
                        {
                            if (Vector2.Distance(tr.position, myCollider.transform.position) < smallestDistance)
                            {
                                smallestDistance = Vector2.Distance(tr.position, myCollider.transform.position);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < tracesHit; i++)
            {
                RaycastHit2D hit = hitsAlloc[i];
                GameObject hitObject = hit.collider.gameObject;
                if (hit.collider.CompareTag(tagAgentSprite))
                {
                    hitObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
                }

                if (hitObject == objectSpriteGO && Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Interaction sight line, with no view cone. Only walls without an ObjectReal component block.
    /// True when a collider of the other object is hit before such a wall. The local
    /// playfieldObject hides the field of the same name.
    /// </summary>
    public bool HasLOSObjectInteract(GameObject otherGameObject)
    {
        PlayfieldObject playfieldObject = otherGameObject.GetComponent<PlayfieldObject>();
        Vector2 vectorBetween = otherGameObject.transform.position - tr.position;
        if (gc.multiplayerMode && otherGameObject.CompareTag("Agent"))
        {
            if ((gc.serverPlayer && playfieldObject.playfieldObjectAgent.isPlayer != 0 && !playfieldObject.playfieldObjectAgent.localPlayer) || !gc.serverPlayer && !playfieldObject.playfieldObjectAgent.localPlayer)
            {
                otherGameObject = otherGameObject.transform.GetChild(0).transform.GetChild(0).gameObject;
            }
        }
        
        float angleBetweenIt = Vector2.Angle(vectorBetween, tr.right);

        int tracesHit = 0;
        tracesHit = Physics2D.RaycastNonAlloc(tr.position, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskAllObjects);

        float smallestDistance = 1000000f;
        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            myCollider = hit.collider;
            if (myCollider.CompareTag(tagWall))
            {
                if (myCollider.GetComponent<ObjectReal>() == null)
                {
                    if (Vector2.Distance(tr.position, myCollider.transform.position) < smallestDistance)
                    {
                        smallestDistance = Vector2.Distance(tr.position, myCollider.transform.position);
                    }
                }
            }
        }

        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            GameObject hitObject = hit.collider.gameObject;
            if (hit.collider.CompareTag(tagAgentSprite))
            {
                hitObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
            }

            if (hitObject == otherGameObject && Vector2.Distance(tr.position, hit.collider.transform.position) < smallestDistance)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Item pickup sight line. Walls block at their transform distance. Doors, lasers, laser
    /// emitters, windows, wall objects and view blockers block at their hit point. True when the
    /// item lies nearer than all of them.
    /// </summary>
    public bool HasLOSItemInteract(Item myItem)
    {
        Vector2 myPosition = tr.position;
        Vector2 otherPosition = myItem.tr.position;
        Vector2 vectorBetween = otherPosition - myPosition;

        float angleBetweenIt = Vector2.Angle(vectorBetween, tr.right);

        int tracesHit = 0;
        tracesHit = Physics2D.RaycastNonAlloc(myPosition, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskAllObjectsAndDoors);

        float smallestDistance = 1000000f;
        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            myCollider = hit.collider;
            if (myCollider.CompareTag(tagWall))
            {
                if (Vector2.Distance(myPosition, myCollider.transform.position) < smallestDistance)
                {
                    smallestDistance = Vector2.Distance(myPosition, myCollider.transform.position);
                }
            }

            ObjectReal newObjectReal = null;
            // Laser sprites block unless the agent ignores lasers or floor hazards. Metal-detector
            // lasers block only when the item is a real weapon. Any exception while reading these
            // components is swallowed and the hit is ignored.
            if (myCollider.CompareTag("ObjectRealSprite"))
            {
                try
                {
                    ObjectReal thisObjectReal = hit.collider.GetComponent<ObjectSprite>().objectReal;
                    if (thisObjectReal.objectName == "Laser" && !agent.statusEffects.hasTrait("IgnoreLasers") && !agent.statusEffects.hasTrait("DontTriggerFloorHazards"))
                    {
                        if (thisObjectReal.GetComponent<Laser>().laserEmitter.securityType == "MetalDetector")
                        {
                            if (myItem.invItem.IsRealWeapon(agent))
                            {
                                newObjectReal = hit.collider.GetComponent<ObjectSprite>().objectReal;
                            }
                        }
                        else
                        {
                            newObjectReal = hit.collider.GetComponent<ObjectSprite>().objectReal;
                        }
                    }
                }
                catch
                {

                }
            }
            else if (myCollider.CompareTag(tagObjectReal))
            {
                newObjectReal = hit.collider.GetComponent<ObjectReal>();
            }

            if (newObjectReal != null)
            {
                if (newObjectReal.objectName == "Door" || newObjectReal.objectName == "Laser" || newObjectReal.objectName == "LaserEmitter" || newObjectReal.objectName == "Window" || newObjectReal.objectWall || newObjectReal.blocksView)
                {
                    float hitDist = Vector2.Distance(myPosition, hit.point);
                    if (hitDist < smallestDistance)
                    {
                        smallestDistance = hitDist;
                    }
                }
            }

        }
        if (Vector2.Distance(myPosition, otherPosition) < smallestDistance)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The linecast checks below report blocked as soon as anything on the given mask lies between
    /// the two points. No distance comparison is made.
    /// </summary>
    public bool HasLOSObject360(PlayfieldObject myPlayfieldObject)
    {
        if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskEfficient))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses both agents' curPosition instead of transforms.
    /// </summary>
    public bool HasLOSAgent360(Agent otherAgent)
    {
        Vector2 vectorBetween = otherAgent.tr.position - tr.position;
        if (Physics2D.Linecast(agent.curPosition, otherAgent.curPosition, myLayerMaskEfficient))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Cone test against agent.curRightAngle, then a linecast. Outside the half cone it returns
    /// false without casting.
    /// </summary>
    public bool HasLOSObjectNormal(PlayfieldObject otherObject)
    {
        Vector2 vectorBetween = otherObject.tr.position - tr.position;
        float angleBetweenIt = Vector2.Angle(vectorBetween, agent.curRightAngle);
        if (angleBetweenIt < agent.LOSCone * 0.5f)
        {
            if (Physics2D.Linecast(tr.position, otherObject.tr.position, myLayerMaskEfficient))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public bool HasLOSAgent(Agent otherAgent)
    {
        Vector2 vectorBetween = otherAgent.curPosition - agent.curPosition;
        float angleBetweenIt = Vector2.Angle(vectorBetween, agent.curRightAngle);
        if (angleBetweenIt < agent.LOSCone * 0.5f)
        {
            if (Physics2D.Linecast(agent.curPosition, otherAgent.curPosition, myLayerMaskEfficient))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public bool HasLOSObject360IncludingObjects(PlayfieldObject myPlayfieldObject)
    {
        if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskAllObjectsAndDoors))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 112.5° on each side of local right, matching the 225° Behind cone of HasLOSObject.
    /// </summary>
    public bool HasLOSObjectBehind(PlayfieldObject myPlayfieldObject)
    {
        Vector2 vectorBetween = myPlayfieldObject.tr.position - tr.position;
        float angleBetweenIt = Vector2.Angle(vectorBetween, tr.right);
        if (angleBetweenIt < 112.5f)
        {
            if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskEfficient))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as the normal cone check but with the items-can-pass mask.
    /// </summary>
    public bool HasLOSCombat(PlayfieldObject myPlayfieldObject)
    {
        Vector2 vectorBetween = myPlayfieldObject.tr.position - tr.position;
        float angleBetweenIt = Vector2.Angle(vectorBetween, tr.right);
        if (angleBetweenIt < agent.LOSCone * 0.5f)
        {
            if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskItemsCanPass))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public bool HasLOSPosition360(Vector3 otherPos)
    {
        if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient))
        {
            return false;
        }
        return true;
    }

    public bool HasLOSPosition360IncludingObjects(Vector3 otherPos)
    {
        if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskAllObjectsAndDoors))
        {
            return false;
        }
        return true;
    }

    public bool HasLOSPositionNormal(Vector3 otherPos)
    {
        Vector2 vectorBetween = otherPos - tr.position;
        float angleBetweenIt = Vector2.Angle(vectorBetween, tr.right);
        if (angleBetweenIt < agent.LOSCone * 0.5f)
        {
            if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports blocked only when all four offset points are blocked: 0.32 left, right and down, 0.4
    /// up, at z = 0. One clear line is enough to return true.
    /// </summary>
    public bool HasLOSPosition360FourDirection(Vector3 otherPos)
    {
        if (Physics2D.Linecast(tr.position, new Vector3(otherPos.x + 0.32f, otherPos.y, 0), myLayerMaskEfficient) && Physics2D.Linecast(tr.position, new Vector3(otherPos.x - 0.32f, otherPos.y, 0), myLayerMaskEfficient)
                && Physics2D.Linecast(tr.position, new Vector3(otherPos.x, otherPos.y + 0.4f, 0), myLayerMaskEfficient) && Physics2D.Linecast(tr.position, new Vector3(otherPos.x, otherPos.y - 0.32f, 0), myLayerMaskEfficient))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shot line to an object's curPosition. Blockers are walls; doors, view blockers and sturdy
    /// objects that bullets cannot pass and that have no objectAgent; agents this agent is not
    /// hostile to; and detectors of such living agents that pass DontHitAlignedCheck.
    /// </summary>
    public bool HasShotLine(PlayfieldObject myPlayfieldObject)
    {
        GameObject objectSpriteGO = myPlayfieldObject.gameObject;
        if (gc.multiplayerMode && objectSpriteGO.CompareTag("Agent"))
        {
            if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || !gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer)
            {
                objectSpriteGO = objectSpriteGO.transform.GetChild(0).transform.GetChild(0).gameObject;
            }
        }

        Vector2 myPosition = tr.position;
        Vector2 otherPosition = myPlayfieldObject.curPosition;
        Vector2 vectorBetween = otherPosition - myPosition;

        int tracesHit = 0;
        tracesHit = Physics2D.RaycastNonAlloc(myPosition, vectorBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);

        float smallestDistance = 1000000f;
        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            myCollider = hit.collider;
            if (myCollider.CompareTag(tagWall))
            {
                float distanceBetween = Vector2.Distance(myPosition, hit.collider.transform.position);
                if (distanceBetween < smallestDistance)
                {
                    smallestDistance = distanceBetween;
                }
            }
            else if (myCollider.CompareTag(tagObjectReal))
            {
                ObjectReal myObject = hit.collider.GetComponent<ObjectReal>();
                if ((myObject.objectName == "Door" || myObject.blocksView) && !myObject.hasObjectAgent || ((myObject.damageThreshold >= 15) && !myObject.hasObjectAgent && !myObject.bulletsCanPass))
                {
                    if (Vector2.Distance(myPosition, hit.collider.transform.position) < smallestDistance)
                    {
                        smallestDistance = Vector2.Distance(myPosition, hit.collider.transform.position);
                    }
                }
            }
            else if (myCollider.CompareTag(tagAgentSprite))
            {
                Agent thisAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                // Here it is this agent's relationship toward the other that decides, the reverse
                // of the check in FindAimTarget.
                if (agent.relationships.GetRelCode(thisAgent) != relStatus.Hostile && agent.agentID != thisAgent.agentID && Vector2.Distance(myPosition, hit.collider.transform.position) < smallestDistance)
                {
                    smallestDistance = Vector2.Distance(myPosition, hit.collider.transform.position);
                }
            }
            else if (myCollider.CompareTag(tagDangerDetector))
            {
                Agent thisAgent = hit.collider.transform.parent.GetComponent<Agent>();
                if (agent.relationships.GetRelCode(thisAgent) != relStatus.Hostile && agent.agentID != thisAgent.agentID && !thisAgent.dead)
                {
                    float distanceBetween = Vector2.Distance(myPosition, hit.collider.transform.position);
                    if (distanceBetween < smallestDistance && agent.DontHitAlignedCheck(thisAgent))
                    {
                        smallestDistance = distanceBetween;
                    }
                }
            }
            else if (myCollider.CompareTag(tagFire))
            {
                // A fire on the target object, hit before any blocker found so far in this loop,
                // becomes the thing that has to be hit instead. Hitting the burning object's fire
                // then counts as a clear shot.
                Fire thisFire = hit.collider.GetComponent<Fire>();
                if (thisFire.objectReal != null)
                {
                    ObjectReal thisFireObject = thisFire.objectReal;
                    if (Vector2.Distance(myPosition, hit.collider.transform.position) < smallestDistance && thisFireObject.gameObject == objectSpriteGO)
                    {
                        objectSpriteGO = thisFire.gameObject;
                    }
                }
            }
        }

        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            GameObject hitObject = hit.collider.gameObject;
            if (hit.collider.CompareTag(tagAgentSprite))
            {
                hitObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
            }

            if (hitObject == objectSpriteGO && Vector2.Distance(myPosition, hit.collider.transform.position) < smallestDistance)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasShotLineGlassWall(PlayfieldObject myPlayfieldObject)
    {
        return (HasShotLineGlassWall(myPlayfieldObject, 0.0f));
    }

    /// <summary>
    /// Returns false only when a wall whose name contains Glass is hit nearer than the target.
    /// Other walls are ignored here. Range is agent.LOSRange for agents, otherwise 10.
    /// </summary>
    public bool HasShotLineGlassWall(PlayfieldObject myPlayfieldObject, float yOffset)
    {
        GameObject objectSpriteGO = myPlayfieldObject.gameObject;
        if (gc.multiplayerMode && objectSpriteGO.CompareTag("Agent"))
        {
            if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || !gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer)
            {
                objectSpriteGO = objectSpriteGO.transform.GetChild(0).transform.GetChild(0).gameObject;
            }
        }

        Vector2 myPosition = tr.position;
        Vector2 otherPosition = myPlayfieldObject.curPosition;
        Vector2 vectorBetween = otherPosition - myPosition;

        float useLOSRange = 10.0f;
        if (isAgent)
        {
            useLOSRange = agent.LOSRange;
        }

        int tracesHit = 0;
        tracesHit = Physics2D.RaycastNonAlloc(myPosition, vectorBetween.normalized, hitsAlloc, useLOSRange, myLayerMaskGlassWall);

        float d = 0;
        // In multiplayer the target distance is measured to the matched sprite object's position,
        // otherwise to curPosition.
        if (gc.multiplayerMode)
        {
            d = Vector2.Distance(myPosition, objectSpriteGO.transform.position);
        }
        else
        {
            d = Vector2.Distance(myPosition, myPlayfieldObject.curPosition);
        }

        for (int i = 0; i < tracesHit; i++)
        {
            RaycastHit2D hit = hitsAlloc[i];
            myCollider = hit.collider;
            if (myCollider.CompareTag(tagWall))
            {
                if (Vector2.Distance(myPosition, hit.collider.transform.position) < d)
                {
                    if (myCollider.name.Contains("Glass"))
                    {
                        d = Vector2.Distance(myPosition, hit.collider.transform.position);
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Box of 24 by 15 units centred on this object (12 and 7.5 each way). The edges themselves are
    /// outside.
    /// </summary>
    public bool InVisionBounds(PlayfieldObject myPlayfieldObject)
    {
        Vector2 myPos = tr.position;
        Vector2 otherPos = myPlayfieldObject.tr.position;
        if (myPos.x - 12.0f < otherPos.x && (myPos.x + 12.0f > otherPos.x) && (myPos.y - 7.5f < otherPos.y) && (myPos.y + 7.5f > otherPos.y))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Square with 13.44 each way around the agent's curPosX and curPosY.
    /// </summary>
    public bool InVisionBoundsAgent(Agent otherAgent)
    {
        if (agent.curPosX - 13.44f < otherAgent.curPosX && (agent.curPosX + 13.44f > otherAgent.curPosX) && (agent.curPosY - 13.44f < otherAgent.curPosY) && (agent.curPosY + 13.44f > otherAgent.curPosY))
        {
            return true;
        }
        return false;
    }
    public bool InVisionBoundsPos(Vector3 myPos)
    {
        if (agent.curPosX - 13.44f < myPos.x && (agent.curPosX + 13.44f > myPos.x) && (agent.curPosY - 13.44f < myPos.y) && (agent.curPosY + 13.44f > myPos.y))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Clears every destination field, so the agent has no target position, target object or
    /// blocking door.
    /// </summary>
    public void PathStop()
    {
        agent.finalDestPosition = Vector3.zero;
        agent.previousFinalDestPosition = Vector3.zero;
        agent.finalDestObject = null;
        agent.blockedByDoor = null;
        agent.isBlockedByDoor = false;
        agent.hasFinalDestPosition = false;
        agent.hasFinalDestObject = false;
    }
    /// <summary>
    /// Starts a charge. On the server, an AI agent drops all brain goals first. The wall-destroy
    /// detector moves 0.24 forward with radius 0.24 (0.64 at sprite scale 3). The body is then
    /// turned to the charge direction.
    /// </summary>
    public void StartChargingForward()
    {
        if (agent.isPlayer == 0 && gc.serverPlayer)
        {
            if (agent.brain.Goals.Count > 0)
            {
                agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
            }
            if (agent.brain.Goals.Count > 0)
            {
                agent.brain.Goals[0].Terminate();
            }
            
            agent.brain.Goals.Clear();
        }
        // Stops a failsafe left over from the last charge, so it cannot unlock buttons during this
        // one.
        if (stopChargingFailSafeCoroutine != null)
        {
            StopCoroutine(stopChargingFailSafeCoroutine);
            stopChargingFailSafeCoroutine = null;
        }
        agent.chargingForward = true;
        chargingForwardInPlaceTime = 0f;
        prevChargePos = Vector3.zero;
        agent.wallDestroyDetector.transform.localPosition = new Vector3(0.24f, 0.0f, 0.0f);
        agent.wallDestroyDetector.circleCollider.radius = 0.24f;
        if (agent.agentSpriteTransform.localScale.x == 3.0f)
        {
            agent.wallDestroyDetector.circleCollider.radius = 0.64f;
        }

        bool attackTowardTarget = false;
        if (agent.isPlayer != 0)
        {
            if (agent.target.AttackTowardTarget())
            {
                attackTowardTarget = true;
            }
        }

        // Mouse players point local right at the cursor, and PlayerMovement pushes along local
        // right. Players attacking toward a target take its z plus 90. Everyone else uses
        // playerDir, and an unknown value gives 0 (east).
        if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
        {
            agent.movement.RotateToMouseOffset(agent.agentCamera.actualCamera);
        }
        else if (attackTowardTarget)
        {
            agent.rb.rotation = agent.target.transform.eulerAngles.z + 90f;
        }
        else
        {
            int targetAngle = 0;
            switch (agent.playerDir)
            {
                case "N":
                    targetAngle = 90;
                    break;
                case "NE":
                    targetAngle = 45;
                    break;
                case "E":
                    targetAngle = 0;
                    break;
                case "SE":
                    targetAngle = 315;
                    break;
                case "S":
                    targetAngle = 270;
                    break;
                case "SW":
                    targetAngle = 225;
                    break;
                case "W":
                    targetAngle = 180;
                    break;
                case "NW":
                    targetAngle = 135;
                    break;
            }
            agent.rb.rotation = targetAngle;
        }
        // Locks the Charge button for a local player. Arrays are indexed by isPlayer - 1.
        if (agent.isPlayer > 0 && agent.localPlayer)
        {
            gc.playerControl.SetCantPressGameplayButtons("Charge", 1, agent.isPlayer - 1);
        }
    }

    /// <summary>
    /// Ends a charge once. It restores the detector (radius 0.96, or 0.64 at scale 3), clears
    /// destroyed objects, unlocks Charge, stops the charge sound, sets layer 20 and reverts the
    /// detector. Local players also get a failsafe.
    /// </summary>
    public void StopChargingForward()
    {
        if (agent.chargingForward)
        {
            agent.chargingForward = false;
            agent.wallDestroyDetector.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            agent.wallDestroyDetector.circleCollider.radius = 0.96f;
            agent.wallDestroyDetector.destroyedObjects.Clear();
            if (agent.agentSpriteTransform.localScale.x == 3.0f)
            {
                agent.wallDestroyDetector.circleCollider.radius = 0.64f;
            }

            if (agent.isPlayer > 0 && agent.localPlayer)
            {
                gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
            }
            gc.audioHandler.StopOnClients(agent, "ChargePrepare");
            agent.go.layer = 20;
            agent.wallDestroyDetector.DisableIfPossible();
            StartCoroutine(agent.wallDestroyDetector.RevertWallDestroyDetector(true));
            if (agent.isPlayer > 0 && agent.localPlayer)
            {
                stopChargingFailSafeCoroutine = StartCoroutine(StopChargingFailSafe());
            }
        }

        //Mainly incase we are charging through the door and charge ends - just recheck charge button in case trip button waskept on
        if (agent.isPlayer > 0 && agent.localPlayer)
        {
            // Runs even when no charge was active, so a Charge lock left behind is still cleared.
            if (gc.playerControl.cantPressGameplayButtonsCharge[agent.isPlayer - 1] != 0)
            {
                gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
            }
        }
    }

    /// <summary>
    /// After 1 s, Trip is unlocked unless a new charge has started. Charge is unlocked in either
    /// case.
    /// </summary>
    private IEnumerator StopChargingFailSafe()
    {
        yield return new WaitForSeconds(1f);
        if (!agent.chargingForward)
        {
            gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
        }
        gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
    }

    /// <summary>
    /// Random drift. Every 30..89 calls the two direction components are refreshed from gc.Choose.
    /// Force is the normalized direction times the current speed. If both components are 0, there
    /// is no force and the body turns toward 0° (east).
    /// </summary>
    public void DizzyMovement()
    {
        Vector2 newVect = new Vector2(0, 0);
        dizzyCountdown -= 1;
        if (dizzyCountdown <= 0)
        {
            dizzyCountdown = Random.Range(30, 90);
            EWDizzyDir = gc.Choose(0f, 1f, -1f);
            NSDizzyDir = gc.Choose(0f, 1f, -1f);
        }
        newVect = new Vector2(EWDizzyDir, NSDizzyDir);

        if (!agent.walking)
        {
            agent.walking = true;
        }
        rb.AddForce(newVect.normalized * agent.GetCurSpeed());

        float angle = Mathf.Atan2(newVect.normalized.y, newVect.normalized.x) * Mathf.Rad2Deg;
        Quaternion rot = Quaternion.Euler(0, 0, angle);

        // Slerp by 15 times the frame time turns part of the way toward the drift direction on
        // each call.
        tr.rotation = Quaternion.Slerp(tr.rotation, rot, Time.deltaTime * 15f);
    }

    //Basically uses RB time
    public void PlayerMovement()
    {
        Vector2 newVect = Vector2.zero;

        
        // wasWalking is captured before walking is reset. During a jump or second stomp the
        // earlier value is kept.
        if (!agent.jumped && !agent.stomping2)
        {
            wasWalking = agent.walking;
        }
        if (agent.walking)
        {
            agent.walking = false;
        }
        // While charging, force goes along local right (up rotated by z - 90): 54, or 84 with the
        // super ability or FasterCharge.
        if (agent.chargingForward)
        {
            Vector3 newVect2 = Quaternion.AngleAxis(tr.eulerAngles.z - 90, Vector3.forward) * Vector3.up;
            Vector2 newVect22 = newVect2.normalized;

            if (!agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("FasterCharge"))
            {
                rb.AddForce(newVect22 * 54);
            }
            else
            {
                rb.AddForce(newVect22 * 84);
            }

            Vector3 curPos = agent.tr.position;
            agent.chargeDirection = newVect22;
            // Movement under 0.04 between calls adds the frame time. After more than 2 s in total,
            // the charge ends.
            if (Vector2.Distance(curPos, prevChargePos) < 0.04f)
            {
                chargingForwardInPlaceTime += Time.deltaTime;
            }
            if (chargingForwardInPlaceTime > 2f)
            {
                StopChargingForward();
            }
            prevChargePos = curPos;
        }

        // During a jump, input is ignored. The stored jump vector is applied (zeroed when bouncy
        // or attacking) and copied to controlled agents. A stomp keeps the agent still unless it
        // was walking.
        if (agent.jumped)
        {
            if (!agent.stomping || wasWalking)
            {
                if (agent.bouncy || agent.melee.attackAnimPlaying)
                {
                    agent.jumpSpeed = 0;
                }
                Vector2 newVect2 = agent.jumpDirection * agent.jumpSpeed;
                rb.AddForce(newVect2);

                MindControlWalk(newVect2, Vector2.zero, mostRecentTargetRot, false);
                return;
            }
        }
        if (agent.stomping || agent.stomping2)
        {
            return;
        }

        if (agent.controllerType != "Keyboard")
        {
            if (!agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet
                && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation
                && !agent.mainGUI.openedSetSeed)
            {
                float heldAxisX = gc.playerControl.heldAxisX[agent.isPlayer - 1];
                float heldAxisY = gc.playerControl.heldAxisY[agent.isPlayer - 1];

                // Stick axes under the dead zone (0.18, or 0.22 when switchVersion is set) count
                // as 0.
                float deadZone = 0.18f;
                if (gc.switchVersion)
                {
                    deadZone = 0.22f;
                }

                if (Mathf.Abs(heldAxisX) < deadZone)
                {
                    heldAxisX = 0;
                }
                if (Mathf.Abs(heldAxisY) < deadZone)
                {
                    heldAxisY = 0;
                }

                if (!gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer - 1] == 0)
                {
                    newVect = new Vector2(heldAxisX, heldAxisY);
                }
                else
                {
                    newVect = Vector2.zero;
                }

                if (newVect != Vector2.zero && !agent.walking)
                {
                    agent.walking = true;
                }

                if (newVect != Vector2.zero)
                {
                    Vector2 vectorNormalized = newVect.normalized;
                    float angle = Mathf.Atan2(vectorNormalized.y, vectorNormalized.x) * Mathf.Rad2Deg;

                    // Directions within 15° of an axis snap onto it: an angle of 80° becomes (0,
                    // 1). 40° is left as it is.
                    if (angle >= 75f && angle <= 105f)
                    {
                        newVect = new Vector2(0, 1);
                    }
                    else if (angle >= -105f && angle <= -75f)
                    {
                        newVect = new Vector2(0, -1);
                    }
                    else if (angle >= -15f && angle <= 15f)
                    {
                        newVect = new Vector2(1, 0);
                    }
                    else if (angle >= 165f || angle <= -165f)
                    {
                        newVect = new Vector2(-1, 0);
                    }

                    // doorStuck 4, 3, 2 and 1 block +x, -x, +y and -y. A blocked component shrinks
                    // to ±0.01, and because normalizing is skipped later, the push that way stays
                    // tiny.
                    if (agent.doorStuck == 4 && newVect.x > 0)
                    {
                        newVect = new Vector2(0.01f, newVect.y);
                    }
                    else if (agent.doorStuck == 3 && newVect.x < 0)
                    {
                        newVect = new Vector2(-0.01f, newVect.y);
                    }
                    else if (agent.doorStuck == 2 && newVect.y > 0)
                    {
                        newVect = new Vector2(newVect.x, 0.01f);
                    }
                    else if (agent.doorStuck == 1 && newVect.y < 0)
                    {
                        newVect = new Vector2(newVect.x, -0.01f);
                    }
                }
            }
        }
        else if (agent.controllerType == "Keyboard" && !agent.worldSpaceGUI.openedObjectButtons && !gc.mainGUI.openedCharacterSelect &&
            !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation &&
            !agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet
            && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation
            && !agent.mainGUI.openedSetSeed && !gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer - 1] == 0)
        {
            // Keyboard reads only slot 0 of the held-key arrays. Opposite keys cancel out: left
            // and right together give x = 0 and count 2, so that axis alone does not set walking.
            int horizontal2 = 0, vertical2 = 0;
            if (gc.playerControl.heldLeftK[0])
            {
                newVect -= Vector2.right;
                horizontal2++;
            }
            if (gc.playerControl.heldRightK[0])
            {
                newVect += Vector2.right;
                horizontal2++;
            }
            if (gc.playerControl.heldUpK[0])
            {
                newVect += Vector2.up;
                vertical2++;
            }
            if (gc.playerControl.heldDownK[0])
            {
                newVect -= Vector2.up;
                vertical2++;
            }

            if (agent.doorStuck == 4 && newVect.x > 0)
            {
                newVect = new Vector2(0.01f, newVect.y);
            }
            else if (agent.doorStuck == 3 && newVect.x < 0)
            {
                newVect = new Vector2(-0.01f, newVect.y);
            }
            else if (agent.doorStuck == 2 && newVect.y > 0)
            {
                newVect = new Vector2(newVect.x, 0.01f);
            }
            else if (agent.doorStuck == 1 && newVect.y < 0)
            {
                newVect = new Vector2(newVect.x, -0.01f);
            }

            if (horizontal2 == 1 || vertical2 == 1)
            {
                if (!agent.walking)
                {
                    agent.walking = true;
                }
            }
        }

        // Confusion reverses the whole input vector.
        if (agent.confused)
        {
            newVect = new Vector2(-newVect.x, -newVect.y);
        }

        // Stores the vector for a later jump or dodge. A charge uses the charge direction at speed
        // 54. Walking uses the raw input and GetCurSpeed(true), or 0 when bouncy or attacking.
        if (agent.chargingForward && !agent.jumped)
        {
            agent.jumpSpeed = 54;
            agent.jumpDirection = agent.chargeDirection;
            agent.jumpEuler = agent.tr.eulerAngles;
        }
        else if (agent.walking && !agent.jumped)
        {
            agent.jumpDirection = newVect;
            if (agent.bouncy || agent.melee.attackAnimPlaying)
            {
                agent.jumpSpeed = 0;
            }
            else
            {
                agent.jumpSpeed = agent.GetCurSpeed(true);
            }
            agent.jumpEuler = agent.tr.eulerAngles;
        }

        Vector2 newVectN = newVect.normalized;
        // With doorStuck set, the input is not normalized, so the ±0.01 component keeps its size.
        if (agent.doorStuck != 0)
        {
            newVectN = newVect;
        }

        Vector2 movementVect = Vector2.zero;
        float rotZ = 0f;
        bool giveForce = true;
        if (agent.melee.canMove && newVectN != Vector2.zero && !agent.blockWalking)
        {
            movementVect = newVectN * agent.GetCurSpeed();

            // A mind-controlling agent applies no force to itself. The force goes to the
            // controlled agents in MindControlWalk, and walking is cleared at the end.
            if (agent.mindControlling)
            {
                giveForce = false;
            }
            if (giveForce)
            {
                rb.AddForce(movementVect);
            }
        }

        if (agent.walking)
        {
            if (!agent.blockWalking)
            {
                // Walking cancels any charge. The body turns toward the input by 15 times the
                // frame time, except while attacking toward a target with the gun showing.
                StopChargingForward();
                float angle = Mathf.Atan2(newVectN.y, newVectN.x) * Mathf.Rad2Deg;
                Quaternion rot = Quaternion.Euler(0, 0, angle);

                rotZ = angle;

                if (!agent.target.AttackTowardTarget() || !agent.gun.meshRenderer.enabled)
                {
                    float newZ = Mathf.LerpAngle(rb.rotation, angle, Time.deltaTime * 15f);
                    rb.rotation = newZ;
                }
            }
            else
            {
                agent.walking = false;
            }
        }
        else
        { 
            // blockWalking lasts only until a step without walking.
            agent.blockWalking = false;
        }

        MindControlWalk(movementVect, newVectN, rotZ, true);
        if (!giveForce)
        {
            agent.walking = false;
        }
    }

    /// <summary>
    /// Copies the controller's movement onto each agent it mind-controls, unless either side is
    /// paused. useDirNormalized scales the direction by the controlled agent's own speed; otherwise
    /// the controller's force is copied as it is.
    /// </summary>
    private void MindControlWalk(Vector2 playerForce, Vector2 dirNormalized, float targetRot, bool useDirNormalized)
    {
        if (agent.hasMindControl)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent thisAgent = gc.agentList[i];
                if (thisAgent.oma.mindControlled && thisAgent.mindControlAgent == agent)
                {
                    if (agent.walking || agent.jumped || thisAgent.jumped)
                    {
                        if (!agent.relationships.MindControlPause() && !thisAgent.relationships.MindControlPause())
                        {
                            if (!thisAgent.jumped)
                            {
                                thisAgent.walking = true;
                                if (useDirNormalized)
                                {
                                    thisAgent.rb.AddForce(dirNormalized * thisAgent.GetCurSpeed());
                                }
                                else
                                {
                                    thisAgent.rb.AddForce(playerForce);
                                }

                                // While the controller jumps, a walking controlled agent keeps its
                                // last copied rotation instead of taking the new one.
                                if (!agent.jumped)
                                {
                                    thisAgent.movement.mostRecentTargetRot = targetRot;
                                    thisAgent.rb.rotation = targetRot;
                                }
                                else
                                {
                                    thisAgent.rb.rotation = thisAgent.movement.mostRecentTargetRot;
                                }
                            }
                            //Dodge or some other action jump, force them to copy angle while forcing jump
                            else
                            {
                                // A controlled agent that is jumping is pushed with the
                                // controller's jump vector and keeps its last rotation.
                                thisAgent.rb.AddForce(agent.jumpDirection * agent.jumpSpeed);
                                thisAgent.rb.rotation = thisAgent.movement.mostRecentTargetRot;
                            }
                        }
                        else
                        {
                            thisAgent.walking = false;
                        }
                    }
                    else
                    {
                        thisAgent.walking = false;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Names the 45° sector around each compass point. The input is expected in 0..360: 100 gives
    /// N, 350 gives E. Negative angles fall into E.
    /// </summary>
    public string FindAngle8Dir(float myAngle)
    {
        string myString = "";
        if (myAngle < 22.5f || myAngle >= 337.5f)
        {
            myString = "E";
        }
        else if (myAngle >= 22.5f && myAngle < 67.5f)
        {
            myString = "NE";
        }
        else if (myAngle >= 67.5f && myAngle < 112.5f)
        {
            myString = "N";
        }
        else if (myAngle >= 112.5f && myAngle < 157.5f)
        {
            myString = "NW";
        }
        else if (myAngle >= 157.5f && myAngle < 202.5f)
        {
            myString = "W";
        }
        else if (myAngle >= 202.5f && myAngle < 247.5f)
        {
            myString = "SW";
        }
        else if (myAngle >= 247.5f && myAngle < 292.5f)
        {
            myString = "S";
        }
        else if (myAngle >= 292.5f && myAngle < 337.5f)
        {
            myString = "SE";
        }
        return myString;
    }

    /// <summary>
    /// Codes 1..8 run clockwise from N. Any other value gives an empty string.
    /// </summary>
    public string FindAngleFromByte(int myAngle)
    {
        string myString = "";
        switch (myAngle)
        {
            case (1):
                myString = "N";
                break;
            case (2):
                myString = "NE";
                break;
            case (3):
                myString = "E";
                break;
            case (4):
                myString = "SE";
                break;
            case (5):
                myString = "S";
                break;
            case (6):
                myString = "SW";
                break;
            case (7):
                myString = "W";
                break;
            case (8):
                myString = "NW";
                break;
        }
        return myString;
    }

    /// <summary>
    /// Same code order as FindAngleFromByte, but as degrees with east at 0. Unknown codes give 0,
    /// the same as E.
    /// </summary>
    public float FindRotationFromByte(int myAngle)
    {
        float result = 0;
        switch (myAngle)
        {
            case (1):
                result = 90f;
                break;
            case (2):
                result = 45f;
                break;
            case (3):
                result = 0f;
                break;
            case (4):
                result = 315f;
                break;
            case (5):
                result = 270f;
                break;
            case (6):
                result = 225f;
                break;
            case (7):
                result = 180f;
                break;
            case (8):
                result = 135f;
                break;
        }
        return result;
    }

    /// <summary>
    /// Reverse of FindAngleFromByte. An unknown direction gives 0.
    /// </summary>
    public byte FindByteFromPlayerDir(string playerDir)
    {
        byte angleByte = 0;
        switch (playerDir)
        {
            case ("N"):
                angleByte = 1;
                break;
            case ("NE"):
                angleByte = 2;
                break;
            case ("E"):
                angleByte = 3;
                break;
            case ("SE"):
                angleByte = 4;
                break;
            case ("S"):
                angleByte = 5;
                break;
            case ("SW"):
                angleByte = 6;
                break;
            case ("W"):
                angleByte = 7;
                break;
            case ("NW"):
                angleByte = 8;
                break;
        }

        return angleByte;
    }

    /// <summary>
    /// Same angles as FindRotationFromByte, looked up by name. An unknown name gives 0.
    /// </summary>
    public float FindAngleFromDirReverse(string myDir)
    {
        float myAngle = 0;
        switch (myDir)
        {
            case "N":
                myAngle = 90.0f;
                break;
            case "NE":
                myAngle = 45.0f;
                break;
            case "E":
                myAngle = 0.0f;
                break;
            case "SE":
                myAngle = 315.0f;
                break;
            case "S":
                myAngle = 270.0f;
                break;
            case "SW":
                myAngle = 225.0f;
                break;
            case "W":
                myAngle = 180.0f;
                break;
            case "NW":
                myAngle = 135.0f;
                break;
        }
        return myAngle;
    }

    /// <summary>
    /// Snaps to the nearest multiple of 45 and writes it to rb.rotation: 200 gives 180, 350 gives
    /// 0.
    /// </summary>
    public float RotateToAngle8Dir(float myAngle)
    {
        float angleReturn = 0;
        if (myAngle < 22.5f || myAngle >= 337.5f)
        {
            angleReturn = 0;
        }
        else if (myAngle >= 22.5f && myAngle < 67.5f)
        {
            angleReturn = 45;
        }
        else if (myAngle >= 67.5f && myAngle < 112.5f)
        {
            angleReturn = 90;
        }
        else if (myAngle >= 112.5f && myAngle < 157.5f)
        {
            angleReturn = 135;
        }
        else if (myAngle >= 157.5f && myAngle < 202.5f)
        {
            angleReturn = 180;
        }
        else if (myAngle >= 202.5f && myAngle < 247.5f)
        {
            angleReturn = 225;
        }
        else if (myAngle >= 247.5f && myAngle < 292.5f)
        {
            angleReturn = 270;
        }
        else if (myAngle >= 292.5f && myAngle < 337.5f)
        {
            angleReturn = 315;
        }
        rb.rotation = angleReturn;
        return angleReturn;
    }

    public void LateUpdateMovement()
    {
        // Saved so that KnockBackItem, when another object is knocked, can use how far this object
        // moved since it was last recorded.
        prevPosition = tr.position;
    }
}
