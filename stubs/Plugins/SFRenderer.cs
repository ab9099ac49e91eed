// Stand-in for SFSoftShadows' SFRenderer (the soft-shadow renderer is not here): keeps the extents set on it.
using UnityEngine;

public class SFRenderer : MonoBehaviour
{
	public Rect extents;
}
