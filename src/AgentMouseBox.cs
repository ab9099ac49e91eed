/*
 * Forwards mouse hover, exit and click events from a 2D box collider to the sprite of the agent
 * two levels up. At start it moves its parent to the agent's x and y at a fixed depth, and hides
 * it on console builds.
 */
using UnityEngine;

public class AgentMouseBox : MonoBehaviour
{
    ObjectSprite objectSprite;
    [HideInInspector]
    public Transform tr;
    [HideInInspector]
    public Transform parentTr;
    [HideInInspector]
    public BoxCollider2D mouseBoxCollider;
    [HideInInspector]
    public Agent agent;


    void Awake()
    {
        tr = transform;
        parentTr = tr.parent;
        mouseBoxCollider = GetComponent<BoxCollider2D>();
    }

    // Use this for initialization
    void Start()
    {
        agent = transform.parent.transform.parent.GetComponent<Agent>();
        objectSprite = agent.objectSprite;
        // Only x and y follow the agent; z is fixed at -9.5, or -10.5 in the debug case below.
        parentTr.position = new Vector3(agent.tr.position.x, agent.tr.position.y, -9.5f);
        if (agent.name == "Playerr2" && GameController.gameController.debugMode)
        {
            parentTr.position = new Vector3(agent.tr.position.x, agent.tr.position.y, -10.5f);
        }

        if (agent.gc.consoleVersion)
        {
            // Deactivating the parent also disables this collider, so no mouse callbacks fire.
            parentTr.gameObject.SetActive(false);
        }

    }

    void OnMouseEnter()
    {
    }

    /// <summary>
    /// Unity calls this every frame while the cursor stays over the collider, so MouseOverAgent
    /// repeats each frame.
    /// </summary>
    void OnMouseOver()
    {
        objectSprite.MouseOverAgent();
    }

    void OnMouseExit()
    {
        objectSprite.MouseExitAgent();
    }

    /// <summary>
    /// Public and virtual so subclasses can override click handling.
    /// </summary>
    public virtual void OnMouseDown()
    {
        objectSprite.MouseDownAgent();
    }
}
