/*
 * Registers only a name and goal code; every lifecycle method just calls the base Goal
 * implementation and adds no subgoals or behaviour of its own.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCinematic : Goal
{
	public GoalCinematic ()
	{
		goalName = "Cinematic";
		goalCode = goalType.Cinematic;
	}
	public override void Activate ()
	{
		base.Activate ();
	}
	public override void Process ()
	{
		base.Process ();
	}
	public override void Terminate ()
	{
		base.Terminate ();
	}
}
