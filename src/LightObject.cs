/*
 * Defines a non-interactive light marker object. SetVars lets bullets and melee pass and turns off
 * shadow and interest, and RecycleAwake also clears the color and size fields so a pooled instance
 * starts blank.
 */
using UnityEngine;

public class LightObject : ObjectReal
{
	private GameObject astar;
	public string lightColor;
	public int lightSize;
	public int lightSizeMedX;
	public int lightSizeMedY;

	public void SetVars()
	{
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		noShadow = true;
		simpleObject = true;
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
		lightColor = "";
		lightSize = 0;
		lightSizeMedX = 0;
		lightSizeMedY = 0;
	}

	protected override void Start()
	{
		base.Start();
	}
}
