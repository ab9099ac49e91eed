// Stand-in for the A* Pathfinding Project's GraphUpdateScene (the plug-in is not here): Apply sets the
// tag and adds the penalty on every node that the object's collider covers.
using UnityEngine;

namespace Pathfinding
{
	public class GraphUpdateScene : MonoBehaviour
	{
		public bool modifyTag;
		public uint setTag;
		public int penaltyDelta;
		public bool updatePhysics;

		public Bounds GetBounds()
		{
			Collider2D collider = GetComponent<Collider2D>();
			if (collider != null)
			{
				return collider.bounds;
			}
			return new Bounds(transform.position, Vector3.zero);
		}

		public void Apply()
		{
			AstarPath astar = AstarPath.active;
			if (astar == null)
			{
				return;
			}
			Bounds bounds = GetBounds();
			if (updatePhysics)
			{
				astar.UpdateGraphs(bounds);
			}
			foreach (NavGraph graph in astar.graphs)
			{
				GridGraph grid = graph as GridGraph;
				if (grid == null)
				{
					continue;
				}
				foreach (GraphNode node in grid.NodesInBounds(bounds))
				{
					if (modifyTag)
					{
						node.Tag = setTag;
					}
					long penalty = (long)node.Penalty + penaltyDelta;
					node.Penalty = (uint)(penalty < 0 ? 0 : penalty);
				}
			}
		}
	}
}
