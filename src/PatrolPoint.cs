/*
 * On Start, records the spawn position as both the original and the current position and adds the
 * point to GameController's patrol point list.
 */
using UnityEngine;

public class PatrolPoint : PlayfieldObject
{
	public int patrolNum;
	public int pointNum;

	private void Start ()
	{
		this.originalLocation = this.tr.position;
		this.curPosition = this.tr.position;
		GameController.gameController.patrolPointList.Add(this);
	}
}
