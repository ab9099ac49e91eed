/*
 * Selects the Button on this GameObject at start and logs its highlighted sprite.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<UnityEngine.UI.Button>().Select();
        Debug.Log(GetComponent<UnityEngine.UI.Button>().spriteState.highlightedSprite);
    }
    void Update()
    {

    }
}
