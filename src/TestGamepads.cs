/*
 * Binds the right Xbox trigger to the SelectLeft action through cInput, applies the same binding
 * again after five seconds, and logs each press.
 */
using System.Collections;
using UnityEngine;

public class TestGamepads : MonoBehaviour
{
    void Start()
    {
        cInput.Clear();
        cInput.SetKey("SelectLeft", Keys.Xbox1TriggerRight);
        StartCoroutine(testy());
    }

    IEnumerator testy()
    {
        // The coroutine waits five seconds before repeating the binding.
        yield return new WaitForSeconds(5f);
        cInput.Clear();
        cInput.SetKey("SelectLeft", Keys.Xbox1TriggerRight);
    }

    void Update()
    {
        if( cInput.GetButtonDown("SelectLeft") )
        {
            Debug.Log("HERE");
        }
    }
}
