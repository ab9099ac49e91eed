/*
 * Creates a patrol point for a basic spawner, but only on the server player, and copies the
 * spawner's patrol numbers, chunk and scenario onto the new PatrolPoint. The spawner is marked
 * spawned in every case. GetInfo must run before Spawn, which reads gc and loadLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using System.IO.Compression;
using Pathfinding;
using Rewired;

public class BasicPatrolPoint : MonoBehaviour
{
    private GameController gc;
    private GameResources gr;
    public RandomSelection rnd;

    public GameObject chunkPrefab;

    public LoadLevel loadLevel;
    public TileInfo tileInfo;

    public tk2dTileMap tilemapWalls;

    public void GetInfo()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
    }

    public void Spawn(SpawnerBasic spawner, string unused, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {
        // Non-server players create nothing but still mark the spawner spawned, so the
        // spawner-list passes in BasicSpawn treat it as handled.
        if (!gc.serverPlayer)
        {
            spawner.spawned = true;
            return;
        }

        // In a streaming world the position moves 0.64 units down and left before it is used and
        // stored.
        if (gc.streamingWorld)
        {
            myPos = new Vector2(myPos.x - .64f, myPos.y - .64f);
        }

        // The object gets a fixed z of -0.7 and is parented under gc.patrolPointsNest.
        Vector3 myPosVec = new Vector3(myPos.x, myPos.y, (-7f / 10f));
        GameObject newObject = Instantiate(loadLevel.patrolPointPrefab, myPosVec, Quaternion.Euler(0, 0, 0), gc.patrolPointsNest.transform) as GameObject;
        PatrolPoint patrolPoint = newObject.GetComponent<PatrolPoint>();
        newObject.name = "PatrolPoint (" + patrolPoint.UID + ")";
        patrolPoint.patrolNum = spawner.patrolNum;
        patrolPoint.pointNum = spawner.pointNum;
        patrolPoint.startingChunk = spawner.startingChunk;
        patrolPoint.scenarioChoice = spawner.scenarioChoice;
        // startingPosition keeps the possibly shifted 2D position, without z.
        patrolPoint.startingPosition = myPos;
        spawner.spawned = true;
    }
}
