/*
 * A large non-interactable statue with a long collider that a single hit of 30 or more destroys.
 * On Start its sprite is raised by 0.24 and its collider narrowed to a width of 0.64, keeping the
 * height. A coroutine then waits for its light object to exist and moves it up by 0.16.
 */
using System.Collections;
using UnityEngine;

public class Statue : ObjectReal
{
	public void SetVars()
	{
		interactable = false;
		damageThreshold = 30;
		colliderSize = "Long";
		pickUppable = false;
		customShadow = true;
		lightAlpha = 64;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
		objectCollider.size = new Vector2(0.64f, objectCollider.size.y);
		StartCoroutine(SetLightExtras());
	}

	private IEnumerator SetLightExtras()
	{
		// The light is created elsewhere, so this polls each frame until it appears.
		while (lightReal == null)
		{
			yield return null;
		}
		lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
