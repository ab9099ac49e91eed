using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Pathfinding for the streaming world: the A* object holds one grid graph per player, each
/// centred on the chunks around that player and moved as the player streams in new chunks.
/// PathfindingAI picks the graph nearest an agent by gridGraphList and uses the mask at the same
/// index in graphMaskList, so the two stay in step.
/// </summary>
public class PathStreaming : MonoBehaviour
{
	public List<GridGraph> gridGraphList = new List<GridGraph>();
	public GraphMask[] graphMaskList = new GraphMask[0];

	/// <summary>
	/// Collects the grid graphs of the current A* object and their masks. A joining client does
	/// no pathfinding of its own (the host runs the agents), so its graphs are not scanned.
	/// </summary>
	public void SetAstarGraphs(bool joiningClient)
	{
		gridGraphList.Clear();
		AstarPath astarPath = AstarPath.active;
		if (astarPath == null)
		{
			graphMaskList = new GraphMask[0];
			return;
		}
		for (int i = 0; i < astarPath.graphs.Length; i++)
		{
			GridGraph gridGraph = astarPath.graphs[i] as GridGraph;
			if (gridGraph != null)
			{
				gridGraphList.Add(gridGraph);
			}
		}
		graphMaskList = new GraphMask[gridGraphList.Count];
		for (int i = 0; i < gridGraphList.Count; i++)
		{
			graphMaskList[i] = GraphMask.FromGraph(gridGraphList[i]);
			if (!joiningClient)
			{
				gridGraphList[i].Scan();
			}
		}
	}

	/// <summary>
	/// Moves graph graphNum to be centred on graphPos and rescans it there. A number with no
	/// graph changes nothing.
	/// </summary>
	public void UpdateGraph(int graphNum, Vector3 graphPos)
	{
		GridGraph gridGraph = gridGraphList[graphNum];
		gridGraph.center = graphPos;
		gridGraph.Scan();
	}
}
