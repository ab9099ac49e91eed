/*
 * Forwards 2D collision and trigger events from a child collider to the ObjectReal on its parent,
 * or on its grandparent if the parent has none. Each call passes a flag saying whether the event
 * came from a trigger.
 */
using UnityEngine;

public class ObjectColliderChild : MonoBehaviour {
	private ObjectReal myObjectReal;

	void Awake()
	{
		myObjectReal = transform.parent.GetComponent<ObjectReal>();
		if (myObjectReal == null && transform.parent.transform.parent != null)
		{
			myObjectReal = transform.parent.transform.parent.GetComponent<ObjectReal>();
		}
	}

	void OnCollisionEnter2D(Collision2D other) {
		// Collision enters are dropped while the ObjectReal reports usingObjectColliderChild.
		// Stays, exits and all trigger events are always forwarded.
		if(!myObjectReal.usingObjectColliderChild) {
			myObjectReal.CollisionEnter(other.collider, false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		myObjectReal.CollisionEnter(other, true);
	}
	
	void OnCollisionStay2D(Collision2D other) {
		myObjectReal.CollisionStay(other.collider, false);
	}
	
	void OnTriggerStay2D(Collider2D other) {
		myObjectReal.CollisionStay(other, true);
	}
	
	void OnCollisionExit2D(Collision2D other) {
		myObjectReal.CollisionExit(other.collider, false);
	}
	
	void OnTriggerExit2D(Collider2D other) {
		myObjectReal.CollisionExit(other, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
