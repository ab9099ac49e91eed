using System;
using UnityEngine;

/// <summary>
/// A floor placer in a chunk prefab. ReadChunks reads its prison number, floor layer and
/// direction into the chunk's spawner list as a "Floor" spawner.
/// </summary>
public class SpawnerFloor : Spawner
{
    public int prison;
    public int floorLayer;
    public string direction;

    protected override void Awake()
    {
        base.Awake();
        this.spawnerType = "Floor";
    }
}
