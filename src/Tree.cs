/*
 * A view-blocking scenery tree that is destroyed by a single hit of 30 or more, which also
 * disables its TreeWall child. In non-streaming worlds Start raises the sprite 0.24 and narrows
 * the collider to 0.64 wide, and SetLightExtras waits until the light exists, then raises it 0.16.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tree : ObjectReal
{
	public void SetVars()
	{
		interactable = false;
		chestMoneyTier = 1;
		damageThreshold = 30;
		canSpill = false;
		colliderSize = "Long";
		pickUppable = false;
		customShadow = true;
		lightAlpha = 64;
		blocksView = true;
		alwaysVisibleRogueVision = true;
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
		if (!gc.streamingWorld)
		{
			spr.transform.localPosition = new Vector3(0f, 0.24f, 0f);
			objectCollider.size = new Vector2(0.64f, objectCollider.size.y);
		}
		StartCoroutine(SetLightExtras());
	}

	IEnumerator SetLightExtras()
    {
		while (lightReal == null) yield return null;
		lightReal.tr.position = new Vector3(lightReal.tr.position.x, lightReal.tr.position.y + 0.16f, lightReal.tr.position.z);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// The destroying guard skips repeat calls. The TreeWall child must exist, or Find returns
		// null and the SetActive call throws.
		if (!destroying)
        {
			base.DestroyMe(damagerObject);
			tr.Find("TreeWall").gameObject.SetActive(false);
		}
	}
}
