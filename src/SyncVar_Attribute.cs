/*
 * Empty marker attribute that may be applied only to fields.
 */
using System;
using UnityEngine.Networking;

[AttributeUsage(AttributeTargets.Field)]
public class SyncVar_Attribute : Attribute
{
	public SyncVar_Attribute()
	{
	}
}
