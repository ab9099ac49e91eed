/*
 * Serializable job record: a name, a value defaulting to 5, and a modifier.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Job{

	public string jobName;
	public int jobValue = 5;
	public int valueMod;
}
