/*
 * Caches the Agent component from its parent transform at Start.
 */
using UnityEngine;

public class DangerDetector : MonoBehaviour
{
    public Agent agent;

    void Start()
    {
        agent = transform.parent.GetComponent<Agent>();
    }
}
