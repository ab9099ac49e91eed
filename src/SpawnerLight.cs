/*
 * Places a LightReal for a placeholder on the server player, while other players remove the
 * placeholder after setup reaches startedSetupMore. spawn drops the placeholder when onlyFull or
 * onlyMed rules out the current lightingType. Otherwise it reads the chunk's mirroring and
 * rotation to choose the Med light's X and Y sizes. Under Full or Med lighting it then
 * instantiates the LightReal prefab and passes its details to spawnerMain.
 */
using UnityEngine;
using System.Collections;

public class SpawnerLight : Spawner
{
	public int lightSize;
	public int lightSizeMedX;
	public int lightSizeMedY;
	public bool onlyFull;
	public bool onlyMed;

	protected override void Awake()
	{
		base.Awake();
		spawnerType = "Light";
		if (!gc.serverPlayer)
		{
			spawned = true;
			StartCoroutine(WaitToDestroy());
		}
	}

	private IEnumerator WaitToDestroy()
	{
		while (!gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		Object.Destroy(base.gameObject);
	}

	public override void spawn(string lightRealName)
	{
		// For example, an onlyFull light under Med lighting is marked spawned and destroyed
		// without creating a light.
		if ((gc.lightingType == "Med" && onlyFull) || (gc.lightingType == "Full" && onlyMed))
		{
			spawned = true;
			Object.Destroy(base.gameObject);
		}
		else
		{
			// When the direct parent has no Chunk, the grandparent's is used.
			Chunk chunk = base.transform.parent.GetComponent<Chunk>();
			if (chunk == null)
			{
				chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			Vector3 spawnPos = new Vector3(base.transform.position.x, base.transform.position.y, -0.5f);
			GameObject gameObject = null;
			// Med sizes are adjusted only when both are nonzero.
			if (gc.lightingType == "Med" && lightSizeMedX != 0 && lightSizeMedY != 0)
			{
				string text = "N";
				if (chunk.chunkDirX == "Reverse" && !skipRotations)
				{
					switch (text)
					{
					case "N":
						text = "N";
						break;
					case "S":
						text = "S";
						break;
					case "E":
						text = "W";
						break;
					case "W":
						text = "E";
						break;
					}
				}
				if (chunk.chunkDirY == "Reverse" && !skipRotations)
				{
					switch (text)
					{
					case "N":
						text = "S";
						break;
					case "S":
						text = "N";
						break;
					case "E":
						text = "E";
						break;
					case "W":
						text = "W";
						break;
					}
				}
				if (chunk.chunkRotate == 1 && !skipRotations)
				{
					switch (text)
					{
					case "N":
						text = "W";
						break;
					case "S":
						text = "E";
						break;
					case "E":
						text = "N";
						break;
					case "W":
						text = "S";
						break;
					}
				}
				// Starting from N, X mirroring keeps N and Y mirroring gives S, so only
				// chunkRotate 1 reaches E or W and swaps the sizes.
				if (text == "E" || text == "W")
				{
					int num = lightSizeMedX;
					lightSizeMedX = lightSizeMedY;
					lightSizeMedY = num;
				}
			}
			// Under other lighting types no light is created, but the spawner is still removed.
			if (gc.lightingType == "Full" || gc.lightingType == "Med")
			{
				gameObject = Object.Instantiate(gc.spawnerMain.lightReal2Prefab, spawnPos, Quaternion.Euler(0f, 0f, 0f));
				LightReal lightReal = gameObject.GetComponent<LightReal>();
				gc.spawnerMain.SetLightRealDetails(lightReal, gameObject, startingChunk, chunk, lightSize, lightSizeMedX, lightSizeMedY, lightRealName);
			}
			spawned = true;
			Object.Destroy(base.gameObject);
		}
	}
}
