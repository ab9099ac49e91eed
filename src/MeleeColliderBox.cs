/*
 * Forwards 2D trigger contacts to a melee hitbox; Awake finds the hitbox through the grandparent's
 * MeleeColliders and registers this box on it, so hits only work after Awake has run.
 */
using UnityEngine;

public class MeleeColliderBox : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public MeleeColliders meleeColliders;

	public MeleeHitbox meleeHitbox;

	private void Awake()
	{
		Object gameController = GameController.gameController;
		tr = ((Component)this).transform;
		// The grandparent of this transform must carry MeleeColliders, or this line throws.
		meleeColliders = ((Component)((Component)tr.parent).transform.parent).GetComponent<MeleeColliders>();
		meleeHitbox = meleeColliders.meleeHitbox;
		meleeHitbox.meleeColliderBox = this;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		GameObject hitObject = ((Component)other).gameObject;
		if (((Component)other).CompareTag("AgentSprite"))
		{
			// Colliders tagged AgentSprite are swapped for the sprite's own object before the hit
			// is passed on.
			hitObject = ((Component)other).GetComponent<AgentColliderBox>().objectSprite.go;
		}
		meleeHitbox.HitObject(hitObject, false);
	}
}
