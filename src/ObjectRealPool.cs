/*
 * Holds lists of GameObjects and ObjectReal instances plus an iterator index and count.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectRealPool
{
	public List<GameObject> objectGoList = new List<GameObject>();

	public List<ObjectReal> objectRealList = new List<ObjectReal>();

	public int objectIterator;

	public int objectCount;
}
