/*
 * Turns a placeholder spawner into a world item, and only on the server player; other players
 * remove the placeholder once level setup reaches startedSetupMore. spawn gets the item from the
 * object pool or instantiates the item prefab under itemsNest, attaches a new InvItem and sprite,
 * copies the spawner's ownership, chunk and scenario data onto the Item, and finally destroys the
 * spawner.
 */
using UnityEngine;
using System.Collections;

public class SpawnerItem : Spawner
{
	public int itemCount = 1;

	private void Start()
	{
		spawnerType = "Item";
		// Clients set spawned so this spawner counts as handled, and wait before removing it.
		if (!gc.serverPlayer)
		{
			spawned = true;
			StartCoroutine(WaitToDestroy());
		}
	}

	private IEnumerator WaitToDestroy()
	{
		while (!gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		Object.Destroy(base.gameObject);
	}

	public override void spawn(string itemName)
	{
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.8f);
		GameObject gameObject = null;
		if (gc.objectPools) {
			gameObject = gc.spawnerMain.SpawnItem(position, itemName).gameObject;
		} else {
			gameObject = Object.Instantiate(loadLevel.itemPrefab, position, Quaternion.Euler(0f, 0f, 0f), gc.itemsNest.transform);
		}
		Item component = gameObject.GetComponent<Item>();
		tk2dSprite component2 = gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		gameObject.name = itemName + " (" + component.UID + ")";
		InvItem invItem = new InvItem();
		invItem.invItemName = itemName;
		invItem.invItemCount = itemCount;
		// An itemCount of 0 becomes 1, so the item never starts empty.
		if (invItem.invItemCount == 0) {
			invItem.invItemCount = 1;
		}
		invItem.ItemSetup(false);
		component.invItem = invItem;
		component.itemName = itemName;
		gc.spawnerMain.SpawnItemSprite(invItem, component2, component);
		component2.transform.localPosition = Vector3.zero;
		// Owner ID is copied only for item types allowing a starting owner.
		if (component.invItem.canHaveStartingOwner) {
			component.startingOwner = ownedByID;
		}
		component.startingChunk = startingChunk;
		component.startingPosition = base.transform.position;
		component.scenarioChoice = scenarioChoice;
		component.important = important;
		component.extraVar = extraVar;
		if (gc.scaledDown) {
			component.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		// Only non-pooled items are registered with NetworkServer here.
		if (gc.multiplayerMode && !gc.objectPools) {
			UnityEngine.Networking.NetworkServer.Spawn(gameObject, gameObject.GetComponent<UnityEngine.Networking.NetworkIdentity>().assetId);
		}
		component.FakeStart();
		spawned = true;
		Object.Destroy(base.gameObject);
	}
}
