// Stand-in for the A* Pathfinding Project's Seeker, Path and SimpleSmoothModifier (the plug-in is not
// here): a path request is searched on the active graphs and handed to the callback on the next
// Update, as the plug-in does; a newer request replaces one not yet delivered.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public Vector3 startPoint;
		public Vector3 endPoint;
		public bool error;
		public string errorLog = "";
		public List<Vector3> vectorPath = new List<Vector3>();
		public List<GraphNode> path = new List<GraphNode>();

		public float GetTotalLength()
		{
			float length = 0f;
			for (int i = 1; i < vectorPath.Count; i++)
			{
				length += Vector3.Distance(vectorPath[i - 1], vectorPath[i]);
			}
			return length;
		}
	}

	public class Seeker : MonoBehaviour
	{
		public int traversableTags = -1;

		private Path pending;
		private OnPathDelegate pendingCallback;
		private GraphMask pendingMask;

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			return StartPath(start, end, callback, GraphMask.everything);
		}

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback, GraphMask graphMask)
		{
			Path p = new Path();
			p.startPoint = start;
			p.endPoint = end;
			pending = p;
			pendingCallback = callback;
			pendingMask = graphMask;
			return p;
		}

		private void Update()
		{
			if (pending == null)
			{
				return;
			}
			Path p = pending;
			OnPathDelegate callback = pendingCallback;
			pending = null;
			pendingCallback = null;
			Calculate(p, pendingMask, traversableTags);
			if (callback != null)
			{
				callback(p);
			}
		}

		private static void Calculate(Path p, GraphMask mask, int tags)
		{
			AstarPath astar = AstarPath.active;
			if (astar == null)
			{
				p.error = true;
				p.errorLog = "No AstarPath object in the scene";
				return;
			}
			GridGraph best = null;
			GraphNode startNode = null;
			GraphNode endNode = null;
			float bestDist = float.MaxValue;
			for (int i = 0; i < astar.graphs.Length; i++)
			{
				GridGraph grid = astar.graphs[i] as GridGraph;
				if (grid == null || !mask.Contains(i))
				{
					continue;
				}
				GraphNode s = grid.GetNearestWalkable(p.startPoint, tags);
				GraphNode e = grid.GetNearestWalkable(p.endPoint, tags);
				if (s == null || e == null)
				{
					continue;
				}
				float dist = (s.position - p.startPoint).sqrMagnitude;
				if (dist < bestDist)
				{
					bestDist = dist;
					best = grid;
					startNode = s;
					endNode = e;
				}
			}
			if (best == null)
			{
				p.error = true;
				p.errorLog = "Couldn't find a node close to the start or end point";
				return;
			}
			List<GraphNode> nodes = best.Search(startNode, endNode, tags);
			if (nodes == null)
			{
				p.error = true;
				p.errorLog = "No open path to the end node";
				return;
			}
			p.path = nodes;
			p.vectorPath.Clear();
			foreach (GraphNode node in nodes)
			{
				p.vectorPath.Add(node.position);
			}
			// As the plug-in's start and end modifier: from the start point to the end node, at least
			// these two points even when both lie on one node.
			p.vectorPath[0] = p.startPoint;
			if (nodes.Count > 1)
			{
				p.vectorPath[p.vectorPath.Count - 1] = endNode.position;
			}
			else
			{
				p.vectorPath.Add(endNode.position);
			}
		}
	}

	// Switched on and off by the agents; without the modifier pass the path keeps its grid corners.
	public class SimpleSmoothModifier : MonoBehaviour
	{
	}
}
