/*
 * Holds the data for one map grid cell: room number, X/Y position, fill flag, per-side exit and
 * blocked flags, an ID and two strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapChunk1 : MonoBehaviour 
{
	public int roomNum;
	public int posX;
	public int posY;
	public bool filled;
	public bool exitN;
	public bool exitS;
	public bool exitE;
	public bool exitW;
	public bool blockedN;
	public bool blockedS;
	public bool blockedE;
	public bool blockedW;
	public int chunkID;
	public string special;
	public string challenge;

	private void Start()
	{
	}
	private void Update()
	{
	}
}
