/*
 * Forwards 2D trigger contacts on an agent's collider box to the AgentHitbox two levels up the
 * hierarchy, sending enter events to HitAgent and stay events to TriggerStay.
 */
using UnityEngine;

public class AgentColliderBox : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public AgentHitbox agentHitbox;
    public ObjectSprite objectSprite;

    void Awake()
    {
        tr = transform;
        // The grandparent must carry an AgentHitbox, because the next line already dereferences
        // it.
        agentHitbox = tr.parent.parent.transform.GetComponent<AgentHitbox>();
        objectSprite = agentHitbox.transform.GetComponent<ObjectSprite>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        agentHitbox.HitAgent(other.gameObject, fromClient: false);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        agentHitbox.TriggerStay(other);
    }
}
