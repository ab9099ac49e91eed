/*
 * A Unity component that only stores a scenarioChunk string; Start is empty.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scenario : MonoBehaviour {  
    public string scenarioChunk;

    void Start () {
        
    }
}
