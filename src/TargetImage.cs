/*
 * Holds a target cursor's visibility value, its owning agent and cached sprite parts, which
 * TargetBox reads.
 */
using UnityEngine;

public class TargetImage : MonoBehaviour
{
    public int alphaVal;
    public tk2dSprite spr;
    public Transform tr;
    public Agent agent;
    public MeshRenderer meshRenderer;

    private void Awake()
    {
        tr = transform;
        // Assumes the first child carries a tk2dSprite, whose MeshRenderer is cached next.
        spr = tr.GetChild(0).GetComponent<tk2dSprite>();
        meshRenderer = spr.GetComponent<MeshRenderer>();
    }

    private void Start()
    {
    }
}
