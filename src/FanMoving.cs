/*
 * Fan hazard that slides along one axis at 3 units per second, starting south, and reverses when
 * it hits a wall or a solid object. Every collision goes through MyCollision, which damages and
 * knocks back non-object agents and flips the direction; ObjectUpdate, enabled by hasUpdate, moves
 * it each frame while it is active. It breaks under a single hit of 30 or more.
 */
using UnityEngine;

public class FanMoving : ObjectReal
{
    private string movementDirection;

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        interactable = false;
        hazardType = "NoFlee";
        hazardDamage = 5;
        damageOnTouch = true;
        damageThreshold = 30;
        noInterest = true;
        movingObject = true;
        movementDirection = "S";
        hasUpdate = true;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        MyCollision(collidingObject);
    }

    public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideWall(collidingObject, isTrigger);
        MyCollision(null);
    }

    public void MyCollision(PlayfieldObject collidingObject)
    {
        bool flag = false;
        // A null object means a wall; a real object not lying on the floor also causes a reverse,
        // while floor objects and agents never do.
        if (collidingObject == null)
        {
            flag = true;
        }
        else if (collidingObject.CompareTag("ObjectReal"))
        {
            ObjectReal objectReal = (ObjectReal)collidingObject;
            if (!objectReal.notRealObject && !objectReal.OnFloor)
            {
                flag = true;
            }
        }
        else if (collidingObject.CompareTag("Agent"))
        {
            Agent agent = (Agent)collidingObject;
            if (!agent.objectAgent)
            {
                agent.Damage(this);
                agent.movement.KnockBack(base.gameObject, 50f, this);
            }
        }
        // Each direction maps to its opposite, so only the starting axis is ever used: from S the
        // fan goes N, then S again.
        if (flag)
        {
            if (movementDirection == "N")
            {
                movementDirection = "S";
            }
            else if (movementDirection == "S")
            {
                movementDirection = "N";
            }
            else if (movementDirection == "E")
            {
                movementDirection = "W";
            }
            else if (movementDirection == "W")
            {
                movementDirection = "E";
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= (float)damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void ObjectUpdate()
    {
        if (activeObject)
        {
            Vector2 v = new Vector2(0f, 0f);
            switch (movementDirection)
            {
                case "N":
                    v += Vector2.up;
                    break;
                case "S":
                    v -= Vector2.up;
                    break;
                case "E":
                    v += Vector2.right;
                    break;
                case "W":
                    v -= Vector2.right;
                    break;
            }
            tr.Translate(v * Time.deltaTime * 3f);
            // Depth follows height: z = -2 + y/1000, e.g. y = 50 gives z = -1.95, so sorting depth
            // tracks vertical position.
            tr.position = new Vector3(tr.position.x, tr.position.y, -2f + tr.position.y * 100f / 100000f);
        }
    }
}
