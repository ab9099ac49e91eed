/*
 * Coroutine that waits a span of real time, unaffected by Time.timeScale or pausing.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
		yield break;
	}
}
