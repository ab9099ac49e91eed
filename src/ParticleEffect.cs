/*
 * Watches a pooled particle effect every frame. It can hold the effect's rotation fixed, and once
 * the system has finished it either moves under the object it is attached to or leaves
 * GameController's effect list and goes back to the pool. Disabling or destroying the component
 * also takes it off that list.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour
{
	public GameController gc;
	public GameObject go;
	public Transform tr;
	public ParticleSystem ps;
	public bool hasAttachedToObject;
	public PlayfieldObject attachedToObject;
	public Transform attachedToObjectTr;
	public bool hasParent;
	public bool canRotate;

	private void Awake ()
	{
		this.gc = GameController.gameController;
		this.go = base.gameObject;
		this.tr = base.transform;
		this.ps = base.GetComponent<ParticleSystem>();
		this.canRotate = false;
		this.hasParent = false;
	}

	private void OnEnable ()
	{
	}

	private void OnDisable ()
	{
		this.gc.particleEffectsList.Remove(this);
	}

	private void OnDestroy ()
	{
		this.gc.particleEffectsList.Remove(this);
	}

	private void Start ()
	{
	}

	private void Update ()
	{
		// A parented effect that may not rotate has its world rotation reset every frame, so
		// turning by the parent does not carry over.
		if (this.hasParent && !this.canRotate)
		{
			this.tr.rotation = Quaternion.identity;
		}
		// Effects named P_Fire or P_Gas are never moved or recycled here, even after IsAlive turns
		// false.
		if (!this.ps.IsAlive() && base.name != "P_Fire" && base.name != "P_Gas")
		{
			if (this.hasAttachedToObject && this.attachedToObjectTr != null && this.attachedToObject != null)
			{
				// If the attached object is gone, the effect is recycled in the else branch
				// instead, as it is if the reparenting throws.
				try
				{
					// The finished effect stays alive as a child of the attached object, and that
					// object is flagged as having an effect attached.
					this.tr.SetParent(this.attachedToObjectTr);
					this.attachedToObject.particleEffectAttached = true;
				}
				catch
				{
					this.gc.particleEffectsList.Remove(this);
					this.go.Recycle();
				}
			}
			else
			{
				this.gc.particleEffectsList.Remove(this);
				this.go.Recycle();
			}
		}
	}
}
