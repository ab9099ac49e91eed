/*
 * Serializable data holder storing one integer health value for a player.
 */
using System;
using UnityEngine;

[Serializable]
internal class PlayerSaveData
{
	public PlayerSaveData()
	{
	}

	public int health;
}
