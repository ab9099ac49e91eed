/*
 * Sets up a hidden companion object for a Window that can't be interacted with or hovered, lets
 * bullets and melee through, and is exempt from recycling or destruction. Its own collider is
 * forced to 0.64 by 0.64 and its sprite's collider to zero size. Awake and RecycleAwake both run
 * this setup.
 */
using UnityEngine;

public class WindowHelper : ObjectReal
{
	public void SetVars()
	{
		base.Start();
		this.notRealObject = true;
		this.interactable = false;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.noInterest = true;
		this.noShadow = true;
		this.dontRecycleOrDestroy = true;
		BoxCollider2D component = base.GetComponent<BoxCollider2D>();
		BoxCollider2D component2 = this.objectSprite.GetComponent<BoxCollider2D>();
		if (component.size != new Vector2(0.64f, 0.64f))
		{
			component.size = new Vector2(0.64f, 0.64f);
		}
		if (component2.size != Vector2.zero)
		{
			this.objectSprite.GetComponent<BoxCollider2D>().size = Vector2.zero;
		}
	}

	public override void RevertAllVars()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	public Window window;
}
