/*
 * Turns a patrol point marker into a PatrolPoint under gc.patrolPointsNest, copying its patrol and
 * point numbers, chunk, scenario and position, then destroys the marker. On machines other than
 * the server, the marker is marked spawned at once and removed only after
 * loadLevel.startedSetupMore becomes true.
 */
using System.Collections;
using UnityEngine;
public class SpawnerPatrolPoint : Spawner
{
	public int patrolNum;

	public int pointNum;

	protected override void Awake()
	{
		base.Awake();
		spawnerType = "PatrolPoint";
		if (!gc.serverPlayer)
		{
			spawned = true;
			StartCoroutine(WaitToDestroy());
		}
	}

	private IEnumerator WaitToDestroy()
	{
		// Checks once per frame until the flag is set.
		while (!gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		Object.Destroy(base.gameObject);
	}

	public override void spawn(string unused)
	{
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
		GameObject gameObject = Object.Instantiate(loadLevel.patrolPointPrefab, position, Quaternion.Euler(0f, 0f, 0f), gc.patrolPointsNest.transform);
		PatrolPoint component = gameObject.GetComponent<PatrolPoint>();
		gameObject.name = "PatrolPoint (" + component.UID + ")";
		component.patrolNum = patrolNum;
		component.pointNum = pointNum;
		component.startingChunk = startingChunk;
		component.scenarioChoice = scenarioChoice;
		component.startingPosition = base.transform.position;
		spawned = true;
		Object.Destroy(base.gameObject);
	}
}
