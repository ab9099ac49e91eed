/*
 * Holds two public strings, myEffect and myColor, in a serializable object.
 */
using System;
using Rewired;
using UnityEngine;

[Serializable]
public class SyringeReference
{
	public string myEffect;
	public string myColor;

	public SyringeReference()
	{
	}
}
