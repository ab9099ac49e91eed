/*
 * Plain data holder carrying only a desire's name, with no behavior.
 */
using UnityEngine;

public class Desire{

	public string desireName;
}
