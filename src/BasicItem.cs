/*
 * Creates a single item at a spawner's position, only on the host or in single player; clients
 * just mark the spawner as spawned. The item comes from the object pool or from a fresh prefab,
 * gets an InvItem built from the spawner's name and count, and copies the spawner's ownership,
 * chunk and scenario fields before FakeStart runs.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BasicItem : MonoBehaviour
{
    GameController gc;
    GameResources gr;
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

    public void Spawn(SpawnerBasic spawner, string itemName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {
        if (!gc.serverPlayer)
        {
            spawner.spawned = true;
            return;
        }

        if (gc.streamingWorld)
        {
            // In a streaming world the position is moved one tile down and left, the same shift
            // BasicLight applies.
            myPos = new Vector2(myPos.x - 0.64f, myPos.y - 0.64f);
        }

        Vector3 newPos = new Vector3(myPos.x, myPos.y, -0.8f);
        GameObject newItem = null;

        if (gc.objectPools)
        {
            newItem = gc.spawnerMain.SpawnItem(newPos, itemName).gameObject;
        }
        else
        {
            newItem = Instantiate(loadLevel.itemPrefab, newPos, Quaternion.Euler(0, 0, 0), gc.itemsNest.transform);
        }

        Item thisItem = newItem.GetComponent<Item>();
        // The sprite sits on the first child of the first child; SpawnItemSprite draws into it,
        // and it is then recentred on the item.
        tk2dSprite sprite = newItem.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        newItem.name = itemName + " (" + thisItem.UID + ")";
        InvItem thisInvItem = new InvItem();
        thisInvItem.invItemName = itemName;
        thisInvItem.invItemCount = spawner.itemCount;

        // A count of 0 is raised to 1.
        if (thisInvItem.invItemCount == 0)
        {
            thisInvItem.invItemCount = 1;
        }
        thisInvItem.ItemSetup(false);
        thisItem.invItem = thisInvItem;
        thisItem.itemName = itemName;
        gc.spawnerMain.SpawnItemSprite(thisInvItem, sprite, thisItem);
        sprite.transform.localPosition = Vector3.zero;

        if (thisItem.invItem.canHaveStartingOwner)
        {
            thisItem.startingOwner = spawner.ownedByID;
        }

        thisItem.startingChunk = spawner.startingChunk;
        thisItem.startingPosition = myPos;
        thisItem.scenarioChoice = spawner.scenarioChoice;
        thisItem.important = spawner.important;
        thisItem.extraVar = spawner.extraVar;

        if (gc.scaledDown)
        {
            thisItem.tr.localScale = new Vector3(0.66f, 0.66f, 1);
        }

        //This spawner is only for host/singleplayer, so only use mirrors for clients
        if (gc.multiplayerMode == true)
        {
            // Only items that are not pooled are registered with NetworkServer.Spawn here.
            if (gc.objectPools)
            {

            }
            else
            {
                NetworkServer.Spawn(newItem);
            }
        }

        // FakeStart runs after all the fields above have been set.
        thisItem.FakeStart();
        spawner.spawned = true;
    }
}
