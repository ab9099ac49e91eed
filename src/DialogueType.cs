/*
 * Groups candidate dialogue lines by situation under one class name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets Unity serialize and edit these lists when the class is held in a serialized field.
/// </summary>
[System.Serializable]
public class DialogueType{

	public string className;

	/// <summary>
	/// Each list starts empty rather than null, so reading or adding needs no null check.
	/// </summary>
	public List<string> dialogueStartBattle = new List<string>();
	public List<string> dialogueFleeBattle = new List<string>();
	public List<string> dialogueFleeDanger = new List<string>();
	public List<string> dialogueInteract = new List<string>();
	public List<string> dialogueInteractB = new List<string>();
	public List<string> dialogueInteractC = new List<string>();
	public List<string> dialogueInteractHB = new List<string>();
	public List<string> dialogueNoiseReact = new List<string>();
	public List<string> dialogueIdle = new List<string>();
}
