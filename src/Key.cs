/*
 * Item subtype whose UseItem override, Start and Update all have empty bodies.
 */
using UnityEngine;

public class Key : Item
{
	void Start()
	{
	}

	public override void UseItem()
	{
	}

	void Update()
	{
	}
}
