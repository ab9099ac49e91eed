/*
 * Keeps a single persistent ChunkLoad holding the chunk prefab list and the special levels.
 * RealAwake registers the first instance and destroys any later duplicate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Pathfinding;

public class ChunkLoad : MonoBehaviour {
    public static ChunkLoad chunkLoad;
    public List<GameObject> chunkList = new List<GameObject> ();
    public GameObject homeBase;
    public GameObject tutorialLevel;
    public GameObject holeChunk;
    public GameController gc;
    
    public void RealAwake() {
        gc = GameController.gameController;

        // A duplicate's whole GameObject is destroyed; the first instance survives scene loads.
        if (chunkLoad != this && chunkLoad != null) {
            Destroy (this.gameObject);
        } else {
            chunkLoad = this;
            DontDestroyOnLoad (this.gameObject);
        }
	}
}
