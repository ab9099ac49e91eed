/*
 * Sways the object along world X around where it started.
 */
using UnityEngine;

public class SimpleAnimation : MonoBehaviour
{
    public float width = 8f;
    public float speed = 1f;

    Vector3 pos;
    void Start () {
        pos = transform.position;
    }
	
	void Update () {
        // The offset stays within plus or minus width, and one full cycle takes 2π/speed seconds.
        transform.position = pos + Vector3.right * Mathf.Sin(Time.time * speed) * width;
	}
}
