/*
 * On start, sets the sibling SFRenderer's extents to x -1..1 and y -1.5..1.
 */
using UnityEngine;

public class ExtendShadows : MonoBehaviour
{
    void Start () {
        GetComponent<SFRenderer>().extents = Rect.MinMaxRect(-1f, -1.5f, 1f, 1f);   
	}
}
