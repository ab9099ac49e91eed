/*
 * Serializable record pairing a GameObject with its 2D position and box collider.
 */
using System;
using UnityEngine;

[Serializable]
public class ColliderInfo
{
	public GameObject go;

	public Vector2 pos;

	public BoxCollider2D collider;
}
