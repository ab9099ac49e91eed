// Stand-in for the A* Pathfinding Project's AstarPath (the plug-in is not here): holds the graphs,
// scans them from the colliders in the scene and updates them where walls change (queued to the next
// Update, as the plug-in's graph updates are).
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public NavGraph[] graphs = new NavGraph[] { new GridGraph() };
	public bool scanOnStartup = true;

	private void Awake()
	{
		active = this;
		for (int i = 0; i < graphs.Length; i++)
		{
			graphs[i].graphIndex = i;
		}
		if (scanOnStartup)
		{
			Scan();
		}
	}

	private void OnDestroy()
	{
		if (active == this)
		{
			active = null;
		}
	}

	public void Scan()
	{
		foreach (NavGraph graph in graphs)
		{
			graph.Scan();
		}
	}

	private readonly System.Collections.Generic.List<Bounds> queuedUpdates = new System.Collections.Generic.List<Bounds>();

	// Queues a recheck of the nodes inside the bounds, as the plug-in does: it runs on the next Update,
	// against the colliders there then (a wall reset just before it is switched off no longer blocks).
	public void UpdateGraphs(Bounds bounds)
	{
		queuedUpdates.Add(bounds);
	}

	private void Update()
	{
		for (int i = 0; i < queuedUpdates.Count; i++)
		{
			foreach (NavGraph graph in graphs)
			{
				graph.UpdateArea(queuedUpdates[i]);
			}
		}
		queuedUpdates.Clear();
	}
}
