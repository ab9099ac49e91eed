/*
 * Serializable record holding a Vector2 position plus two integer time values.
 */
using UnityEngine;

[System.Serializable]
public class OozeEdge
{
    public Vector2 oozeEdgePosition;
    public int oozeEdgeTime;
    public int oozeEdgeTimeLimit;
}
