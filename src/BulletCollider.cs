using UnityEngine;
using System;

public class BulletCollider : MonoBehaviour {

	//Comopnents
	public GameController gc;
	public Bullet myBullet;
	
	void Awake(){
		myBullet = transform.parent.GetComponent<Bullet>();
		gc = myBullet.gc;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!myBullet.destroying && gc.loadComplete){
			CollideWithWall(other);
		}
	}

	void OnTriggerStay2D(Collider2D other){
		// First contact is handled in OnTriggerEnter2D, so repeat checks here run only for bullets
		// that ask for them.
		if (!myBullet.destroying && myBullet.needsOnTriggerStay && gc.loadComplete) {
			CollideWithWall(other);
		}
	}

	public void CollideWithWall(Collider2D other){
		if(myBullet == null){
			myBullet = transform.parent.GetComponent<Bullet>();
		}
		if(!myBullet.fakeDestroyed){
			// && binds tighter than ||, so this reads as (Wall and not GhostBlaster) or
			// (ObjectRealSprite and LeafBlower).
			if (other.CompareTag ("Wall") && myBullet.bulletType != bulletStatus.GhostBlaster || other.CompareTag ("ObjectRealSprite") && myBullet.bulletType == bulletStatus.LeafBlower) {
				Boolean canCollideWithWall = true;
				//simulate wall backface not existing
				//if wall is in front of the bullet and bullet isn't dropping fire, bullet doesn't collide
				if (other.transform.position.y > myBullet.tr.position.y && other.name.Contains ("Front") && myBullet.bulletType != bulletStatus.Fire) {
					canCollideWithWall = false;
				}

				//if bullet is a leaf blower bullet, then
				if (myBullet.bulletType == bulletStatus.LeafBlower && other.CompareTag ("ObjectRealSprite")) {

					// Anything tagged ObjectRealSprite must carry an ObjectSprite, or this throws.
					ObjectReal oo = other.GetComponent<ObjectSprite> ().objectReal;
					//first, check if this object can block view
					if (oo.blocksView) {
						//if so, should collide with this object. check for certain objects to allow through, such as open doors and
						//broken windows
						canCollideWithWall = true;
					} else {
						//if this doesn't count as having collided with a wall
						canCollideWithWall = false;
					}

					//collide for certain exceptions
					if(oo.objectName == "Door"){
						// The door and window checks run after blocksView and override its result,
						// so an open door or broken window lets the bullet through.
						if(((Door)oo).open){
							canCollideWithWall = false;
						}else{
							canCollideWithWall = true;
						}
					}
					else if(oo.objectName == "Window"){
						if(((Window)oo).broken){
							canCollideWithWall = false;
						}else{
							canCollideWithWall = true;
						}
					}
				}


				if(canCollideWithWall){
					//if hit a wall
					myBullet.BulletHitEffect (other.gameObject);


					//leave a pool of fire if this is a wood material
					//right now this uses data on the grid to determine if burns or not. So any walls not under the grid's influence will not burn.

					if (myBullet.bulletType == bulletStatus.Fire) {

						//if the wall is wood or the agent's bullets cause fire
						if (gc.tileInfo.GetTileData (other.transform.position).wallMaterial == 
						    wallMaterialType.Wood || 
						    myBullet.agent.statusEffects.hasTrait("BulletsCauseFire")) {
							gc.spawnerMain.SpawnFire (myBullet, other.gameObject);
						}
					}

					// Runs last because the hit effect and SpawnFire both use myBullet.
					myBullet.DestroyMe();
				}
			}
		}

	}
}
