/*
 * Keeps one chunk-data holder alive across scene loads, hands saving to a ReadChunks component on
 * the same GameObject, and compares chunk names with the scene's ChunkLoad list. RealAwake must be
 * called to register the instance.
 */
using Pathfinding;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChunkLoadBasic : MonoBehaviour
{
	public List<ChunkData> chunkListBasic = new List<ChunkData>();
	public List<ChunkData> chunkListBasic2 = new List<ChunkData>();
	public List<ChunkData> chunkListBasicTemp = new List<ChunkData>();

	public static ChunkLoadBasic chunkLoadBasic;
	public GameObject homeBase;
	public GameObject tutorialLevel;
	public GameObject holeChunk;

	public GameController gc;
	public void RealAwake()
	{
		gc = GameController.gameController;

		// A later copy destroys its own GameObject and returns before DontDestroyOnLoad, so only
		// the first registered instance persists.
		if (chunkLoadBasic != this && chunkLoadBasic != null)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			chunkLoadBasic = this;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	public void SaveAllChunks()
	{
		GetComponent<ReadChunks>().SaveAllChunksInPrefab();
		Debug.LogError("SAVE ALL");
		return;
	}

	//Find any chunks in ChunkLoad.cs that aren't in ChunkLoadBasic.cs
	public void FindDiscrepancies()
	{
		ChunkLoad cl = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
		List<string> names = new List<string>();
		List<string> namesBasic = new List<string>();
		List<string> discrepancies = new List<string>();

		for (int i = 0; i < cl.chunkList.Count; i++)
		{
			// Each extra copy of a name is logged and skipped, so every name is compared once
			// below.
			if (names.Contains(cl.chunkList[i].name))
			{
				Debug.LogError("Included twice: "+ cl.chunkList[i].name);
				continue;
			}
			names.Add(cl.chunkList[i].name);
		}

		for (int i = 0; i < chunkListBasic.Count; i++)
		{
			namesBasic.Add(chunkListBasic[i].chunkName);
		}

		for (int i = 0; i < names.Count; i++)
		{
			// Matching is one-way: names only in chunkListBasic are never reported.
			if (!namesBasic.Contains(names[i]))
			{
				discrepancies.Add(names[i]);
			}
		}

		// Every result goes through Debug.LogError, the empty case included.
		if (discrepancies.Count == 0)
		{
			Debug.LogError("No discrepancies!");
			return;
		}

		for (int i = 0; i < discrepancies.Count; i++)
		{
			Debug.LogError(discrepancies[i]);
		}

		return;
	}

}
