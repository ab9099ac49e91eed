// Stand-in for the A* Pathfinding Project's AstarPath (the plug-in is not here): holds the graphs,
// scans them from the colliders in the scene and updates them where walls change.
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

	// Rechecks walkability of the nodes inside the bounds against the colliders there now.
	public void UpdateGraphs(Bounds bounds)
	{
		foreach (NavGraph graph in graphs)
		{
			graph.UpdateArea(bounds);
		}
	}
}
