/*
 * Gives an ObjectReal a mouse hit box. After setup, it registers itself on the object's sprite and
 * relays hover, exit and click events to it on behalf of the first player agent. Setup runs in a
 * coroutine that waits until the parent's ObjectReal is found or loading completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectMouseBox : MonoBehaviour {
	private GameController gc;
	private ObjectSprite objectSprite;
	public Transform tr;
	public BoxCollider2D mouseBoxCollider;
	public ObjectReal objectReal;

	void Awake() {
		gc = GameController.gameController;
		tr = transform;
		mouseBoxCollider = GetComponent<BoxCollider2D>();
	}

	void Start() {	
		StartCoroutine(WaitToSetup());
	}

	IEnumerator WaitToSetup() {
		// Polls once per frame. If loading finishes before the parent has an ObjectReal, the loop
		// ends and errors are logged instead.
		do {
			yield return null;
			objectReal = transform.parent.GetComponent<ObjectReal>();
		} while (objectReal == null && gc.loadCompleteReally == false);
		
		if (objectReal != null) {
			objectSprite = objectReal.objectSprite;
			objectSprite.hasObjectMouseBox = true;
			objectSprite.objectMouseBox = this;
			tr.position = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y, -9.5f);
			// On console builds the box is disabled after registering, so no mouse events reach
			// it.
			if (objectReal.gc.consoleVersion) {
				gameObject.SetActive(false);
			}
		} else {
			Debug.LogError("MouseBox Error (Parent): " + tr.parent);
			Debug.LogError("MouseBox Error (Parent's Parent): " + tr.parent.transform.parent);
		}
	}
	
	void OnMouseEnter() {
	}

	void OnMouseOver() {
		// Before setup succeeds objectSprite is null, so early mouse events are ignored.
		if (objectSprite != null) {
			objectSprite.MouseOrTargetOver(gc.playerAgent);
		}
	}

	void OnMouseExit() {
		if (objectSprite != null) {
			objectSprite.MouseOrTargetExit(gc.playerAgent);
		}
	}

	public virtual void OnMouseDown() {
		if (objectSprite != null) {
			objectSprite.OnMouseDown();
		}
	}
}
