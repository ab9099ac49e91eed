/*
 * Creates the game's dropped and scattered objects: loose items, thrown weapons, wreckage, floor
 * decals and noises, plus hole, water and conveyor belt areas with their no-walk zones and
 * dangers. Each spawner instantiates or pool-spawns a prefab, copies data from the caller's
 * InvItem or parameters onto it, and sets sprite, scale and animation. Moving items are then
 * handed to Movement.Spill or ThrowAsWeapon, and FakeStart is called last. Several paths read
 * shared flags on gc, such as scaledDown, streamingWorld, serverPlayer and multiplayerMode, and on
 * the multiplayer server the item spawners also register the object with NetworkServer. Dangers
 * that must wait for level loading are deferred to coroutines that poll loading flags every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public partial class SpawnerMain : MonoBehaviour
{
	//This script is for spawning objects in the game

	public Item SpillItem(Vector3 itemPos, InvItem item, PlayfieldObject spillTowardObject, bool doBounce){

		// Z is flattened to 0 whatever the caller passed; only x and y of itemPos are kept.
		Vector3 newItemPos = new Vector3 (itemPos.x, itemPos.y, 0);
		Item newItem = itemPrefab.Spawn(newItemPos);

		// If DoEnable fails, the error is logged and swallowed, so the item still gets set up and
		// returned.
		try{
			newItem.DoEnable();
		}catch{
			Debug.LogError("Error in newItem DoEnable");
		}

		// The visible sprite is expected two levels down the hierarchy, at the first child of the
		// first child; a different prefab layout would throw here.
		var itemImage = newItem.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();

		newItem.tr.parent = itemTransform;

		newItem.name = item.invItemName + " (" + newItem.UID + ")";
		newItem.invItem = item;
		// The dropped InvItem itself becomes the ground item's data, so it is marked unequipped
		// and its toolbar slot is cleared to -1.
		item.equipped = false;
		item.autoSortToolbarSlot = -1;

		newItem.itemName = item.invItemName;
		newItem.objectName = item.invItemName;

		newItem.itemCount = item.invItemCount;
		// Only the first entry of contents is carried over; an empty list leaves firstContents
		// untouched.
		if (item.contents.Count > 0) {
			newItem.firstContents = item.contents[0];
		}


		if (gc.scaledDown == true) {
			newItem.transform.localScale = new Vector3 (0.66f, 0.66f, 1);
		}

		if (gc.streamingWorld == true)
		{
			newItem.streamingChunkObjectID = gc.streamingWorldController.GetStreamingChunkObjectIDScattered();
		}

		// SpawnItemSprite may change the sprite and item.shadowOffset for Money, so spriteName is
		// copied from the same InvItem only afterwards.
		SpawnItemSprite(item, itemImage, newItem);
		newItem.spriteName = newItem.invItem.spriteName;

		itemImage.transform.localPosition = Vector3.zero;

		if (doBounce == true) {
			newItem.animator.enabled = true;
			newItem.animator.Play ("ItemJump 1", -1, 0f);
		} else {
			newItem.noJump = true;
		}

		// Both branches end with justSpilled true.
		if (newItem.justSpilled == false) {
			newItem.justSpilled = true;
		}

		// Ordinary items spill with force 40. Wreckage and Giblet names get 160 and are tagged as
		// wreckage instead of being marked as real items.
		int newItemSpillForce = 40;
		if (item.invItemName == "Wreckage" || item.invItemName == "Giblet")
		{
			newItem.tag = "Wreckage";
			newItem.isWreckage = true;
			if (item.invItemName == "Giblet")
			{
				newItem.isGiblet = true;
			}
			newItemSpillForce = 160;
		} else {
			newItem.isRealItem = true;
		}
		// A non-null spillTowardObject goes in Spill's second argument, whereas SpawnWreckage
		// passes its object in the third.
		if (spillTowardObject == null) {
			newItem.GetComponent<Movement> ().Spill(newItemSpillForce, null, null);
		} else {
			newItem.GetComponent<Movement> ().Spill(newItemSpillForce, spillTowardObject.go, null);
		}

		// Only the multiplayer server registers the item on the network, using the prefab's
		// assetId, and then refreshes the player agent's object list.
		if (gc.multiplayerMode == true && gc.serverPlayer == true) {
			NetworkServer.Spawn(newItem.gameObject, newItem.GetComponent<NetworkIdentity>().assetId);
			gc.playerAgent.objectMultAgent.RefreshAll();
		}

		// FakeStart runs last, after all fields, the sprite and the movement are set.
		newItem.FakeStart();
		return newItem;

	}



	/// <summary>
	/// Applies the items material and the sprite named by item.spriteName to itemImage, then copies
	/// that sprite onto the item's highlight sprite sprH. If the highlight setup throws, a fallback
	/// sets the material separately on objectSprite, spr and sprH, logging each failure on its own,
	/// and then copies the sprite onto a child named "Highlight". Money picks its pile sprite by
	/// count at the end, overriding the sprite set at the start.
	/// </summary>
	public void SpawnItemSprite(InvItem item, tk2dSprite itemImage, Item newItem){
		itemImage.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
		// A missing sprite name is ignored, and the image keeps whatever sprite it had.
		try{
			itemImage.SetSprite(gc.spawnerMain.itemSprites, item.spriteName);
		}catch{

		}
		try{

			// Non-server peers build itemLightUp as a fresh copy of itemsMaterial with the
			// light-up shader; the field is overwritten on each call.
			if (gc.serverPlayer == false) {
				itemLightUp = Instantiate (itemsMaterial);
				itemLightUp.shader = gc.lightUpShader;
			}

			newItem.objectSprite.sprH.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
			if (gc.serverPlayer == false) {
				// On clients, the highlight is first cleared to "Clear" before it receives the
				// real sprite id.
				newItem.objectSprite.sprH.SetSprite (newItem.objectSprite.sprH.GetSpriteIdByName ("Clear"));
			}
			newItem.objectSprite.sprH.SetSprite (itemImage.spriteId);

		}catch{
			try{
				try{
					newItem.objectSprite.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
				}catch{
					Debug.LogError("Couldn't set highlight for item 1: " + newItem);
				}
				try{
					newItem.objectSprite.spr.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
				}catch{
					Debug.LogError("Couldn't set highlight for item 2: " + newItem);
				}
				try{
					newItem.objectSprite.sprH.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
				}catch{
					Debug.LogError("Couldn't set highlight for item 3: " + newItem);
				}




				newItem.objectSprite.transform.Find("Highlight").GetComponent<tk2dSprite>().SetSprite(itemImage.spriteId);
				Debug.LogError("SPAWNN");
			}catch{
				Debug.LogError("Couldn't set highlight for item 4: " + newItem);
			}
		}
		// The Money count picks a sprite and shadow offset. A count of 1 gives MoneyA and 6, 2 to
		// 5 give MoneyB and 4, and 6 to 9 give MoneyC and 4, so 7 gives MoneyC. Any other count,
		// such as 0 or 10, keeps the current sprite and only sets the offset to 3.
		if (item.invItemName == "Money") {
			if (item.invItemCount == 1) {
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyA"));
				item.shadowOffset = 6;
			} else if (item.invItemCount > 1 && item.invItemCount <= 5) {
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyB"));
				item.shadowOffset = 4;
			} else if (item.invItemCount > 5 && item.invItemCount < 10) {
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyC"));
				item.shadowOffset = 4;
			} else {
				item.shadowOffset = 3;
			}
		}

	}









	/// <summary>
	/// Spawns a single wreckage Item from wreckagePrefab. Unlike SpillItem, it is not parented
	/// under itemTransform, not given a streaming chunk ID and not registered with NetworkServer.
	/// </summary>
	public Item SpawnWreckage(Vector3 itemPos, InvItem item, PlayfieldObject sourceObject, PlayfieldObject spillAwayObject, bool burntWall){

		// Each piece gets a random depth in the range between -0.78 and -1.82, so overlapping
		// wreckage layers differently.
		Vector3 newItemPos = new Vector3 (itemPos.x, itemPos.y, Random.Range(-0.78f, -1.82f));

		if (gc.streamingWorld == true)
		{
			// In streaming worlds, depth also shifts by (y - 1.28) / 1000. At y = 3.28, z rises by
			// 0.002, so pieces further up sit slightly deeper.
			newItemPos = new Vector3(itemPos.x, itemPos.y, newItemPos.z + ((itemPos.y - 1.28f)*100 / 100000));
		}

		Item newItem = wreckagePrefab.Spawn(newItemPos);
		newItem.DoEnable();
		var itemImage = newItem.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();

		newItem.name = item.invItemName + " (" + newItem.UID + ")";
		newItem.invItem = item;
		item.equipped = false;

		newItem.itemName = item.invItemName;
		newItem.isWreckage = true;

		if (gc.scaledDown == true) {
			newItem.transform.localScale = new Vector3 (0.66f, 0.66f, 1);
		}

		// The sprite is looked up by name in the image's current collection rather than with an
		// explicit collection, as SpawnItemSprite does.
		itemImage.SetSprite(itemImage.GetSpriteIdByName(item.spriteName));
		itemImage.transform.localPosition = Vector3.zero;
		// The color is reset to white first, so a pooled piece does not keep an earlier burnt
		// tint.
		itemImage.color = Color.white;


		// A burnt source tints the piece unless the source is an Agent; burntWall tints it
		// regardless of the source.
		if ((sourceObject != null) && (sourceObject.burnt == true) && (sourceObject.playfieldObjectType != "Agent")) {
			itemImage.color = gc.burntColor;
			newItem.burnt = true;
		}

		if (burntWall == true) {
			itemImage.color = gc.burntColor;
			newItem.burnt = true;
		}

		// Any sprite name containing "Wall" plays the jump animation; all others are held with
		// ItemStop.
		if (item.spriteName.Contains("Wall")) {
			newItem.animator.enabled = true;
			newItem.animator.Play ("ItemJump 2", -1, 0f);
		} else {
			newItem.animator.Play ("ItemStop", -1, 0f);
		}

		if (newItem.justSpilled == false) {
			newItem.justSpilled = true;
		}

		newItem.source = sourceObject;

		// Integer Random.Range excludes its upper bound, so the force is 70 to 89. A non-null
		// spillAwayObject is passed as Spill's third argument.
		int newItemSpillForce = Random.Range(70, 90);
		if (spillAwayObject == null) {
			newItem.GetComponent<Movement> ().Spill(newItemSpillForce, null, null);
		} else {
			newItem.GetComponent<Movement> ().Spill(newItemSpillForce, null, spillAwayObject.go);
		}

		newItem.FakeStart();
		return newItem;

	}


	/// <summary>
	/// Builds three wall rubble sprites named base + theme + "Wreckage" + 1..3. For example, "Wood"
	/// on levelTheme 2 gives "WallWoodOutdoorWreckage1". Wall types not listed leave the base
	/// empty.
	/// </summary>
	public void SpawnWreckagePileWall(Vector3 wreckagePos, string wallType, bool burnt){
		var spriteNameToSpawn = "";
		if (wallType == "Normal") {
			spriteNameToSpawn = "WallBrick";
		} else if (wallType == "Wood") {
			spriteNameToSpawn = "WallWood";
		} else if (wallType == "Steel") {
			spriteNameToSpawn = "WallSteel";
		} else if (wallType == "Border") {
			spriteNameToSpawn = "WallBorder";
		} else if (wallType == "Cave") {
			spriteNameToSpawn = "WallCave";
		} else if (wallType == "Glass") {
			spriteNameToSpawn = "WallGlass";
		} else if (wallType == "Hedge") {
			spriteNameToSpawn = "WallHedge";
		} else if (wallType == "Bars") {
			spriteNameToSpawn = "";
		} else if (wallType == "BarbedWire") {
			spriteNameToSpawn = "";
		}

		var themeSuffix = "";

		// Cave, glass and hedge rubble take no suffix. Other walls take one from levelTheme 1 to
		// 5, while theme 0 and values outside 0..5 use none.
		if (spriteNameToSpawn == "WallCave") {
			themeSuffix = "";
		} else if (spriteNameToSpawn == "WallGlass") {
			themeSuffix = "";
		} else if (spriteNameToSpawn == "WallHedge") {
			themeSuffix = "";
		} else {

			if (gc.levelTheme == 0) {
				themeSuffix = "";
			} else if (gc.levelTheme == 1) {
				themeSuffix = "Industrial";
			} else if (gc.levelTheme == 2) {
				themeSuffix = "Outdoor";
			} else if (gc.levelTheme == 3) {
				themeSuffix = "Downtown";
			} else if (gc.levelTheme == 4) {
				themeSuffix = "Uptown";
			} else if (gc.levelTheme == 5) {
				themeSuffix = "Mayor";
			}
		}

		var wreckagesToSpawn = 3;
		for (var i = 0; i < wreckagesToSpawn; i++) {
			var spriteNameToSpawnFull = spriteNameToSpawn + themeSuffix + "Wreckage" + (i + 1);
			// Each offset is added to the previous piece's position, not the original one, so the
			// pile drifts as a random walk of up to 0.32 per axis per step; z is forced to 0.
			wreckagePos = new Vector3(wreckagePos.x + Random.Range(-0.32f, 0.32f), wreckagePos.y + Random.Range(-0.32f, 0.32f), 0);
			SpawnWreckage2 (wreckagePos, spriteNameToSpawnFull, burnt);
		}

	}
	/// <summary>
	/// Uses the same scattering as the wall pile, but with five pieces named objectType +
	/// "Wreckage" + 1..5 and no theme suffix.
	/// </summary>
	public void SpawnWreckagePileObject(Vector3 wreckagePos, string objectType, bool burnt){
		var wreckagesToSpawn = 5;
		for (var i = 0; i < wreckagesToSpawn; i++) {

			var spriteNameToSpawnFull = objectType + "Wreckage" + (i + 1);
			wreckagePos = new Vector3(wreckagePos.x + Random.Range(-0.32f, 0.32f), wreckagePos.y + Random.Range(-0.32f, 0.32f), 0);
			SpawnWreckage2 (wreckagePos, spriteNameToSpawnFull, burnt);
		}
	}
	/// <summary>
	/// Scatters five unburnt Giblet1..Giblet5 sprites, each with a BloodExplosion floor decal at
	/// the same spot.
	/// </summary>
	public void SpawnWreckagePileGibs(Vector3 wreckagePos, bool ice){
		var wreckagesToSpawn = 5;
		for (var i = 0; i < wreckagesToSpawn; i++) {

			var spriteNameToSpawnFull = "Giblet" + (i + 1);
			wreckagePos = new Vector3(wreckagePos.x + Random.Range(-0.32f, 0.32f), wreckagePos.y + Random.Range(-0.32f, 0.32f), 0);
			SpawnWreckage2 (wreckagePos, spriteNameToSpawnFull, false);
			SpawnFloorDecal (wreckagePos, "BloodExplosion");
		}
	}

	/// <summary>
	/// Wreckage2 pieces are plain sprites, not Items. Each takes this spawner's rotation, is
	/// parented under gc.wreckageNest and is tracked in gc.wreckageList2.
	/// </summary>
	public void SpawnWreckage2(Vector3 wreckagePos, string wreckageType, bool burnt){
		var wreckageToSpawn = wreckage2Prefab.Spawn(wreckagePos, tr.rotation);
		var wreckageToSpawnSprite = wreckageToSpawn.GetComponent<tk2dSprite>();	

		wreckageToSpawnSprite.SetSprite(wreckageToSpawnSprite.GetSpriteIdByName(wreckageType));
		wreckageToSpawn.transform.parent = gc.wreckageNest.transform;

		gc.wreckageList2.Add(wreckageToSpawn);
		if (burnt == true) {
			wreckageToSpawnSprite.color = gc.burntColor;
		}
	}

	/// <summary>
	/// Spawns a thrown weapon. The ground Item gets a fresh one-count InvItem built by ItemSetup
	/// from the name, while itemCount still copies the original item's count.
	/// </summary>
	public Item SpawnItemWeapon(Vector3 itemPos, InvItem item, ObjectReal objectItem, Agent owner){
		
		Vector3 newItemPos = new Vector3 (itemPos.x, itemPos.y, 0);
		Item newItem = itemPrefab.Spawn(newItemPos);
		try{
			newItem.DoEnable();
		}catch{
			Debug.LogError("Error in newItem DoEnable");
		}
		var itemImage = newItem.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		newItem.tr.parent = itemTransform;

		newItem.name = item.invItemName + " (" + newItem.UID + ")";

		newItem.owner = owner;

		// In multiplayer the owner's network ID is read, so owner must be non-null there.
		if (gc.multiplayerMode) {
			newItem.ownerID = owner.objectNetID;
		}

		var bouncingItemInvItem = new InvItem();
		bouncingItemInvItem.invItemName = item.invItemName;

		bouncingItemInvItem.invItemCount = 1;
		bouncingItemInvItem.ItemSetup(false);

		newItem.invItem = bouncingItemInvItem;
		
		newItem.itemName = item.invItemName;
		newItem.itemCount = item.invItemCount;		
		newItem.isRealItem = true;

		if (item.contents.Count > 0) {
			newItem.firstContents = item.contents[0];
		}

		if (gc.scaledDown == true) {
			newItem.transform.localScale = new Vector3 (0.66f, 0.66f, 1);
		}

		if (gc.streamingWorld == true)
		{
			newItem.streamingChunkObjectID = gc.streamingWorldController.GetStreamingChunkObjectIDScattered();
		}

		// A TossItem takes its sprite from the object sprite collection, named by
		// objectItem.objectName, so objectItem must be set in that case. Other weapons use the
		// items collection and item.spriteName.
		if (bouncingItemInvItem.invItemName == "TossItem") {
			bouncingItemInvItem.spriteName = objectItem.objectName;
			newItem.spriteName = objectItem.objectName;
			itemImage.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.objectRealsMaterial;
			itemImage.SetSprite(gc.spawnerMain.objectSprites, bouncingItemInvItem.spriteName);
		} else {
			itemImage.GetComponent<Renderer>().sharedMaterial = gc.spawnerMain.itemsMaterial;
			itemImage.SetSprite(gc.spawnerMain.itemSprites, item.spriteName);
		}




		itemImage.transform.localPosition = Vector3.zero;
		newItem.animator.Play ("ItemStop", -1, 0f);
		// Only the server starts the throw, but every peer marks the item as airborne.
		if (gc.serverPlayer == true) {
			newItem.ThrowAsWeapon();
		}
		
		newItem.airborne = true;


		if (gc.multiplayerMode && gc.serverPlayer == true) {
			NetworkServer.Spawn(newItem.gameObject, newItem.GetComponent<NetworkIdentity>().assetId);
			gc.playerAgent.objectMultAgent.RefreshAll();
		}

		newItem.FakeStart();
		return newItem;
	}
	/// <summary>
	/// Spawns a pooled floor decal and adds it to gc.floorDecalsList. Explosion, BloodExplosion and
	/// BloodExplosionGhost each pick a sprite and a rotation of 0, 90, 180 or 270 degrees, since
	/// integer Random.Range(0,4) yields 0 to 3. Any other type keeps the prefab's sprite and
	/// rotation.
	/// </summary>
	public void SpawnFloorDecal(Vector3 decalPos, string decalType){

		var spawnPosZ = new Vector3 (decalPos.x, decalPos.y, 0f);
		if (gc.streamingWorld == true)
		{
			// Uses the same streaming depth shift as SpawnWreckage: at y = 2.28, z becomes 0.001.
			spawnPosZ = new Vector3(decalPos.x, decalPos.y, spawnPosZ.z + ((decalPos.y - 1.28f)*100 / 100000));
		}

		GameObject decalToSpawn = floorDecalPrefab.Spawn(spawnPosZ);
		var decalToSpawnSprite = decalToSpawn.GetComponent<tk2dSprite>();
		
		gc.floorDecalsList.Add(decalToSpawn);

		if (decalType == "Explosion") {
			decalToSpawnSprite.SetSprite("ExplosionDecal");
			var randomRotation = Random.Range(0,4);
			decalToSpawn.transform.rotation = Quaternion.Euler(0, 0, randomRotation * 90);
		} else if (decalType == "BloodExplosion") {
			decalToSpawnSprite.SetSprite("BloodDecal");
			var randomRotation = Random.Range(0,4);
			decalToSpawn.transform.rotation = Quaternion.Euler(0, 0, randomRotation * 90);
		} else if (decalType == "BloodExplosionGhost") {
			decalToSpawnSprite.SetSprite("BloodGhostDecal");
			var randomRotation = Random.Range(0,4);
			decalToSpawn.transform.rotation = Quaternion.Euler(0, 0, randomRotation * 90);
		}
	}
	/// <summary>
	/// The shorter overloads fill searchAgentSource and targetAgent with null and dontAttract with
	/// false.
	/// </summary>
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType){
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, null, false, null);
	}
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource){
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, searchAgentSource, false, null);
	}
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource, bool dontAttract){
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, searchAgentSource, dontAttract, null);
	}
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource, bool dontAttract, Agent targetAgent){

		// A non-server peer forwards the noise through its player agent's objectMult using network
		// IDs, with NetworkInstanceId.Invalid for each null object. It then still spawns the same
		// noise locally.
		if (gc.serverPlayer == false) {

			var sourceUID = NetworkInstanceId.Invalid;
			var searchAgentSourceUID = NetworkInstanceId.Invalid;
			var targetAgentUID = NetworkInstanceId.Invalid;

			if (sourceObject != null) {
				sourceUID = sourceObject.objectNetID;
			} 

			if (searchAgentSource != null) {				
				searchAgentSourceUID = searchAgentSource.objectNetID;				
			} 

			if (targetAgent != null) {				
				targetAgentUID = targetAgent.objectNetID;				
			} 			

			gc.playerAgent.objectMult.SpawnNoise (noisePos, noiseVolume, sourceUID, noiseType, searchAgentSourceUID, dontAttract, targetAgentUID);
		}
		// The noise sits at z -5 regardless of the caller's z.
		var spawnPosZ = new Vector3 (noisePos.x, noisePos.y, -5);
		var noiseToSpawn = noisePrefab.Spawn (spawnPosZ);
		noiseToSpawn.DoEnable();
		noiseToSpawn.tr = noiseToSpawn.transform;
		noiseToSpawn.playfieldObject = sourceObject;

		if (sourceObject != null) {
			// The source position is captured at spawn time, so later movement of the source does
			// not change it.
			noiseToSpawn.playfieldObjectPos = sourceObject.tr.position;
		}

		if (searchAgentSource != null) {
			noiseToSpawn.searchAgentSource = searchAgentSource;
		}
		noiseToSpawn.dontAttract = dontAttract;

		noiseToSpawn.targetAgent = targetAgent;
		noiseToSpawn.volume = noiseVolume;
		noiseToSpawn.type = noiseType;
		noiseToSpawn.curPosition = noisePos;
		// SetupNoise runs only after every field has been assigned.
		noiseToSpawn.SetupNoise();
		return noiseToSpawn;
	}

	/// <summary>
	/// Polls each frame until the level loader has started its extra setup, then spawns the hole;
	/// the returned Hole is discarded.
	/// </summary>
	public IEnumerator SpawnHoleLate(PlayfieldObject playfieldObject, Vector3 holePos, Vector3 holeScale, Quaternion holeRot, bool spawnDanger, bool networkHole){
		while (gc.loadLevel.startedSetupMore == false) {
			yield return null;
		}
		SpawnHole (playfieldObject, holePos, holeScale, holeRot, spawnDanger, networkHole);

	}

	/// <summary>
	/// Instantiates the plain or network hole prefab and sizes its collider from holeScale in 0.64
	/// tile units. Unrotated, a scale of (3,2) gives (3*0.64-0.64, 2*0.64-0.48) = (1.28, 0.80), and
	/// a positive rotation z component swaps the x and y scales. The no-walk zone is 0.64 larger on
	/// each axis, giving (1.92, 1.44) in this example.
	/// </summary>
	public Hole SpawnHole(PlayfieldObject playfieldObject, Vector3 holePos, Vector3 holeScale, Quaternion holeRot, bool spawnDanger, bool networkHole){
		var spawnPosZ = new Vector3 (holePos.x, holePos.y, -0.7f);

		var realHolePrefab = gc.spawnerMain.holePrefab;
		if (networkHole == true) {
			realHolePrefab = gc.spawnerMain.holeNetworkPrefab;
		}
		var holeToSpawn = (GameObject)Instantiate(realHolePrefab, spawnPosZ, Quaternion.Euler(0,0,0));
		var holeScript = holeToSpawn.GetComponent<Hole>();
		var holeCollider = holeToSpawn.GetComponent<BoxCollider2D> ();

		if (holeRot.z > 0) {
			holeCollider.size = new Vector2 (holeScale.y*0.64f-(0.64f), holeScale.x*0.64f-(0.48f));
		} else {
			holeCollider.size = new Vector2 (holeScale.x*0.64f-(0.64f), holeScale.y*0.64f-(0.48f));
		}
		// The hole moves up 0.24 after sizing; the collider size does not depend on this shift.
		holeToSpawn.transform.position = new Vector3 (holeToSpawn.transform.position.x, holeToSpawn.transform.position.y + 0.24f, holeToSpawn.transform.position.z);
		holeScript.noWalkZone.size = new Vector2 (holeToSpawn.GetComponent<BoxCollider2D>().size.x + 0.64f, holeToSpawn.GetComponent<BoxCollider2D>().size.y + 0.64f);
		



		holeScript.playfieldObject = playfieldObject;

		if (spawnDanger) {
			// The danger is spawned with the default null target.
			holeScript.danger = gc.spawnerMain.SpawnDanger(holeScript, "Hole", "HoleSize");
		}

		// Only the multiplayer server spawns a network hole over the network, and in that case
		// playfieldObject must be non-null because its objectName is read.
		if (gc.multiplayerMode == true && gc.serverPlayer == true && networkHole == true) {

			holeScript.objectHoleType = playfieldObject.objectName;

			NetworkServer.Spawn(holeToSpawn);
		}

		return holeScript;
	}

	/// <summary>
	/// Instantiates water at z -0.7 and sizes its collider from waterScale plus padding. Unrotated,
	/// a scale of (3,2) gives (3*0.64+1.28, 2*0.64+0.64) = (3.2, 1.92), with the axes swapped when
	/// the rotation z component is positive. The child WaterNoWalkZone is deactivated.
	/// </summary>
	public Water SpawnWater(PlayfieldObject playfieldObject, Vector3 waterPos, Vector3 waterScale, Quaternion waterRot, bool spawnDanger, Chunk myChunk)
	{
		var spawnPosZ = new Vector3(waterPos.x, waterPos.y, -0.7f);
		var waterToSpawn = (GameObject)Instantiate(gc.spawnerMain.waterPrefab, spawnPosZ, Quaternion.Euler(0, 0, 0));
		var waterScript = waterToSpawn.GetComponent<Water>();
		var waterCollider = waterToSpawn.GetComponent<BoxCollider2D>();

		if (waterRot.z > 0)
		{
			waterCollider.size = new Vector2(waterScale.y * 0.64f + 1.28f, waterScale.x * 0.64f + 0.64f);
		}
		else
		{
			waterCollider.size = new Vector2(waterScale.x * 0.64f + 1.28f, waterScale.y * 0.64f + 0.64f);
		}
		waterToSpawn.transform.position = new Vector3(waterToSpawn.transform.position.x, waterToSpawn.transform.position.y + 0.24f, waterToSpawn.transform.position.z);
		waterToSpawn.transform.Find("WaterNoWalkZone").GetComponent<BoxCollider2D>().gameObject.SetActive(false);

		waterScript.playfieldObject = playfieldObject;

        // A null chunk leaves the starting chunk fields unset.
        if (myChunk != null)
        {
			waterScript.hasStartingChunkReal = true;
			waterScript.startingChunk = myChunk.chunkID;
			waterScript.startingChunkReal = myChunk;
		}

		return waterScript;
	}

	/// <summary>
	/// Instantiates a belt and sizes its collider as scale*0.64-0.32 per axis, swapped when the
	/// rotation z component is positive. For example, a scale of (4,1) gives a size of (2.24,
	/// 0.32).
	/// </summary>
	public ConveyorBelt SpawnConveyorBelt(PlayfieldObject playfieldObject, Vector3 beltPos, Vector3 beltScale, Quaternion beltRot, string myDir, bool spawnDanger, Chunk myChunk){
		var spawnPosZ = new Vector3 (beltPos.x, beltPos.y, -0.7f);
		var beltToSpawn = (GameObject)Instantiate(gc.spawnerMain.conveyorBeltPrefab, spawnPosZ, Quaternion.Euler(0,0,0));
		var conveyorBelt = beltToSpawn.GetComponent<ConveyorBelt>();
		var beltCollider = beltToSpawn.GetComponent<BoxCollider2D>();

		if (beltRot.z > 0) {
			beltCollider.size = new Vector2 (beltScale.y * 0.64f - 0.32f, beltScale.x * 0.64f - 0.32f);
		} else {
			beltCollider.size = new Vector2 (beltScale.x * 0.64f - 0.32f, beltScale.y * 0.64f - 0.32f);
		}

		// Bounds are taken around beltPos before the 0.24 upward shift below, so with the example
		// size, minX = x - 1.12 and minY and maxY stay centred on the unshifted position.
		conveyorBelt.minX = beltPos.x - (beltCollider.size.x / 2);
		conveyorBelt.maxX = beltPos.x + (beltCollider.size.x / 2);
		conveyorBelt.minY = beltPos.y - (beltCollider.size.y / 2);
		conveyorBelt.maxY = beltPos.y + (beltCollider.size.y / 2);

		beltToSpawn.transform.position = new Vector3 (beltToSpawn.transform.position.x, beltToSpawn.transform.position.y + 0.24f, beltToSpawn.transform.position.z);
		conveyorBelt.direction = myDir;
		
		var beltNoWalkZone = beltToSpawn.transform.Find("BeltNoWalkZone").GetComponent<BoxCollider2D>();

		// For each of N, S, E and W, the tile 0.32 beyond the belt's edge facing that direction is
		// checked. If it is dangerous or a hole, the no-walk zone becomes a 1.92-deep strip
		// spanning the belt plus 0.64, moved toward that edge by half the belt's size minus 0.96.
		// Otherwise the zone is disabled and no danger is spawned. Any other direction string
		// leaves the zone as it is in the prefab.
		TileData myBehindTileData = null;

		switch(conveyorBelt.direction){
		case "N":
			myBehindTileData = gc.tileInfo.GetTileData (new Vector3 (beltToSpawn.transform.position.x, beltToSpawn.GetComponent<BoxCollider2D>().bounds.max.y + 0.32f, 0));
			if ((myBehindTileData.dangerousToWalk == true) || (myBehindTileData.hole == true)) {
				beltNoWalkZone.size = new Vector2 (beltToSpawn.GetComponent<BoxCollider2D>().size.x + 0.64f, 1.92f);
				beltNoWalkZone.transform.position = new Vector2(beltNoWalkZone.transform.position.x, beltNoWalkZone.transform.position.y + (beltToSpawn.GetComponent<BoxCollider2D> ().size.y/2) - 0.96f);
			} else {
				beltNoWalkZone.enabled = false;
				spawnDanger = false;
			}
			break;
			
		case "S":
			myBehindTileData = gc.tileInfo.GetTileData (new Vector3 (beltToSpawn.transform.position.x, beltToSpawn.GetComponent<BoxCollider2D>().bounds.min.y - 0.32f, 0));
			if ((myBehindTileData.dangerousToWalk == true) || (myBehindTileData.hole == true)) {
				beltNoWalkZone.size = new Vector2 (beltToSpawn.GetComponent<BoxCollider2D>().size.x + 0.64f, 1.92f);
				beltNoWalkZone.transform.position = new Vector2(beltNoWalkZone.transform.position.x, beltNoWalkZone.transform.position.y - (beltToSpawn.GetComponent<BoxCollider2D> ().size.y/2) + 0.96f);
			} else {
				beltNoWalkZone.enabled = false;
				spawnDanger = false;
			}
			break;
			
		case "E":
			myBehindTileData = gc.tileInfo.GetTileData (new Vector3 (beltToSpawn.GetComponent<BoxCollider2D>().bounds.max.x + 0.32f, beltToSpawn.transform.position.y, 0));
			if ((myBehindTileData.dangerousToWalk == true) || (myBehindTileData.hole == true)) {
				beltNoWalkZone.size = new Vector2 (1.92f, beltToSpawn.GetComponent<BoxCollider2D>().size.y + 0.64f);
				beltNoWalkZone.transform.position = new Vector2(beltNoWalkZone.transform.position.x + (beltToSpawn.GetComponent<BoxCollider2D> ().size.x/2) - 0.96f, beltNoWalkZone.transform.position.y);
			} else {
				beltNoWalkZone.enabled = false;
				spawnDanger = false;
			}
			break;
			
		case "W":
			myBehindTileData = gc.tileInfo.GetTileData (new Vector3 (beltToSpawn.GetComponent<BoxCollider2D>().bounds.min.x - 0.32f, beltToSpawn.transform.position.y, 0));
			if ((myBehindTileData.dangerousToWalk == true) || (myBehindTileData.hole == true)) {
				beltNoWalkZone.size = new Vector2 (1.92f, beltToSpawn.GetComponent<BoxCollider2D>().size.y + 0.64f);
				beltNoWalkZone.transform.position = new Vector2(beltNoWalkZone.transform.position.x - (beltToSpawn.GetComponent<BoxCollider2D> ().size.x/2) + 0.96f, beltNoWalkZone.transform.position.y);
			} else {
				beltNoWalkZone.enabled = false;
				spawnDanger = false;
			}
			break;
		}

		// myChunk is read unconditionally here, so unlike in SpawnWater it must not be null.
		conveyorBelt.startingChunk = myChunk.chunkID;
		conveyorBelt.startingChunkReal = myChunk;
		conveyorBelt.startingChunkRealDescription = myChunk.description;

        // Mall belts never get a no-walk zone or a danger, whatever the tile check found.
        if (conveyorBelt.startingChunkRealDescription == "Mall")
        {
			beltNoWalkZone.enabled = false;
			spawnDanger = false;
		}



		conveyorBelt.playfieldObject = playfieldObject;
		conveyorBelt.noWalkZone = beltNoWalkZone;

		// The danger is deferred to a coroutine that waits for loading to finish.
		if (spawnDanger) {
			StartCoroutine(SpawnConveyorBeltDanger(conveyorBelt));
		}

		return conveyorBelt;
	}
	/// <summary>
	/// Waits until gc.loadComplete is true, then spawns a ConveyorBelt danger marked noFlee and
	/// stores it on the belt.
	/// </summary>
	IEnumerator SpawnConveyorBeltDanger(ConveyorBelt conveyorBelt)
	{
        while(gc.loadComplete == false)
        {
			yield return null;
		}

		var danger = gc.spawnerMain.SpawnDanger(conveyorBelt, "ConveyorBelt", "ConveyorBeltSize");
		danger.noFlee = true;
		conveyorBelt.danger = danger;
	}

	/// <summary>
	/// This overload spawns the danger with no target.
	/// </summary>
	public Danger SpawnDanger(PlayfieldObject playfieldObject, string dangerType, string dangerSize){
		return this.SpawnDanger(playfieldObject, dangerType, dangerSize, null);
	}

	/// <summary>
	/// Waits on gc.loadComplete, as the belt coroutine does, before spawning a danger with its
	/// target; the spawned Danger is not stored.
	/// </summary>
	private System.Collections.IEnumerator SpawnDangerLate(PlayfieldObject playfieldObject, string dangerType, string dangerSize, Agent dangerTarget){
		while (gc.loadComplete == false)
        {
			 yield return null;
		}
		SpawnDanger(playfieldObject, dangerType, dangerSize, dangerTarget);
	}
}
