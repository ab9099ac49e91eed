/*
 * Declares a private Text field; Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour
{
    Text myText;
    void Start()
    {
    }
    void Update()
    {

    }
}
